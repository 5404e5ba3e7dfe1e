/*
 * Adds up a push away from each neighbour the sibling Radar last found and returns the total as a
 * weighted ISteering force. Initialize must run first to fetch the Radar. Force reads Radar's most
 * recent list, so its result can trail actual positions by up to one check interval.
 */
using Core;
using UnityEngine;

public class SteeringForSeparation : MonoBehaviour, ISteering, IInitializeAct
{
    public Radar Radar;
    float _weight;
    public float ComfortDistance = 3;
    public float MultiplierInsideComfortDistance = 5;

    public float Weight
    {
        get { return _weight; }
        set { _weight = value; }
    }

    public void Initialize(IEntity entity)
    {
        Radar = GetComponent<Radar>();
        _weight = 1;
    }

    public Vector3 Force()
    {
        Vector3 steeringForce = new Vector3(0, 0, 0);
        for (int i = 0; i < Radar.Neighbors.Count; i++)
        {
            var item = Radar.Neighbors[i];
            // Null entries and this object itself are skipped, because Radar's list can hold
            // either.
            if (item != null && item != this.gameObject)
            {
                Vector3 toAgent = this.transform.position - item.transform.position;
                float length = toAgent.magnitude;
                // The push has a magnitude of 1/length, so a neighbour 2 units away contributes
                // 0.5, which becomes 2.5 inside the comfort distance of 3. A neighbour 4 units
                // away contributes 0.25.
                Vector3 force = toAgent.normalized / length;
                if (length < ComfortDistance)
                {
                    // Scales this neighbour's push only.
                    force *= MultiplierInsideComfortDistance;
                }
                steeringForce += force;
            }

        }

        return steeringForce;
    }

}
