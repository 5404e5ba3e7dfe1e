/*
 * Base component for acts whose subclasses must implement Initialize with the entity.
 */
using UnityEngine;

public abstract class InitializeAct : MonoBehaviour, IInitializeAct
{
    public abstract void Initialize(IEntity entity);
}
