/*
 * Configures this actor at data initialization as a flock sheep with tag "FlockSheep" and
 * FlockResId 1004.
 */
using UnityEngine;
using UnityEngine.AI;

public class People1004Entity : FlockSheepActorEntity
{
    
    public People1004Entity()
    {
        
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1004;
    }
}
