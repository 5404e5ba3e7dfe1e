/*
 * Configures this actor at data initialization as a flock sheep with tag "FlockSheep" and
 * FlockResId 1001.
 */
using UnityEngine;

public class People1001Entity : FlockSheepActorEntity
{
    
    
    public People1001Entity()
    {
        
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1001;
    }
}
