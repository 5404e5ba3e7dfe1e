/*
 * Configures this actor at data initialization as a flock sheep with tag "FlockSheep" and
 * FlockResId 1008.
 */
using UnityEngine;
using UnityEngine.AI;

public class People1008Entity : FlockSheepActorEntity
{
    
    
    public People1008Entity()
    {
        
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1008;
    }
}
