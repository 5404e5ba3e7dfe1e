/*
 * Configures this actor at data initialization as a flock sheep with tag "FlockSheep" and
 * FlockResId 1007.
 */
using UnityEngine;
using UnityEngine.AI;

public class People1007Entity : FlockSheepActorEntity
{
    
    
    public People1007Entity()
    {
        
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1007;
    }
}
