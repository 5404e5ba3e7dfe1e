/*
 * Configures this actor at data initialization as a flock sheep with tag "FlockSheep" and
 * FlockResId 1012.
 */
using UnityEngine;
using UnityEngine.AI;

public class People1012Entity : FlockSheepActorEntity
{
    
    
    public People1012Entity()
    {
        
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1012;
    }
}
