/*
 * Base steering behaviour: Initialize resets Weight to 1 and turns steering off, and Force returns
 * zero unless a subclass overrides it.
 */
using UnityEngine;

public abstract class Steering : MonoBehaviour, IInitializeAct, ISteering
{
    public bool IsEnabledSteer { get; set; }
    public float Weight { get; set; }

    public virtual void Initialize(IEntity entity)
    {
        Weight = 1.0f;
        IsEnabledSteer = false;
    }

    public virtual Vector3 Force()
    {
        return new Vector3(0.0f, 0.0f, 0.0f);
    }
}
