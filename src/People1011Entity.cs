/*
 * Configures this actor at data initialization as a flock sheep with tag "FlockSheep" and
 * FlockResId 1011.
 */
using UnityEngine;
using UnityEngine.AI;

public class People1011Entity : FlockSheepActorEntity
{
    
    
    public People1011Entity()
    {
        
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1011;
    }
}
