/*
 * Configures this actor at data initialization as a flock sheep with tag "FlockSheep" and
 * FlockResId 1010.
 */
using UnityEngine;
using UnityEngine.AI;

public class People1010Entity : FlockSheepActorEntity
{
    
    
    public People1010Entity()
    {
        
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1010;
    }
}
