/*
 * Configures this actor at data initialization as a flock sheep with tag "FlockSheep" and
 * FlockResId 1003.
 */
using UnityEngine;
using UnityEngine.AI;

public class People1003Entity : FlockSheepActorEntity
{
    
    
    public People1003Entity()
    {
        
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1003;
    }
}
