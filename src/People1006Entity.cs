/*
 * Configures this actor at data initialization as a flock sheep with tag "FlockSheep" and
 * FlockResId 1006.
 */
using UnityEngine;
using UnityEngine.AI;

public class People1006Entity : FlockSheepActorEntity
{
    
    
    public People1006Entity()
    {
        
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1006;
    }
}
