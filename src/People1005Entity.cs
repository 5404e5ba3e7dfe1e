/*
 * Configures this actor at data initialization as a flock sheep with tag "FlockSheep" and
 * FlockResId 1005, and holds a public velocity vector and its magnitude.
 */
using UnityEngine;
using UnityEngine.AI;

public class People1005Entity : FlockSheepActorEntity
{
    public Vector3 CurrentAgentVelocity;
    public float CurrentAgentVelocityMagnitude;
    
    public People1005Entity()
    {
        
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1005;
    }
}
