/*
 * Configures this actor at data initialization as a flock sheep with tag "FlockSheep" and
 * FlockResId 1009.
 */
using UnityEngine;
using UnityEngine.AI;
public class People1009Entity : FlockSheepActorEntity
{
    public People1009Entity()
    {
        
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1009;
    }
}
