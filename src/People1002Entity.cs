/*
 * Configures this actor at data initialization as a flock sheep, tagged "FlockSheep", with flock
 * resource id 1002.
 */
using UnityEngine;
using UnityEngine.AI;

public class People1002Entity : FlockSheepActorEntity
{

    
    
    public People1002Entity()
    {
        
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FlockSheep;
        tag = "FlockSheep";
        FlockResId = 1002;
    }
}
