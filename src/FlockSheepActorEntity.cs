/*
 * Defines a follower sheep. Its state machine starts in PeopleInitDataState, and each time the
 * entity is taken from the pool it switches to following its head sheep over the nav mesh. Release
 * marks it disabled and recyclable.
 */
using DataBase;
using UnityEngine;

public class FlockSheepActorEntity : SheepActorEntity
{
    //出生点位置
    public TrInfo bornTrInfo;

    #region 初始化和生命周期相关

    public override void AddActorEntityStates()
    {
        base.AddActorEntityStates();
        InternalEntityMachine.AddState<PeopleInitDataState>();
        InternalEntityMachine.AddState<NoneState>();
        InternalEntityMachine.AddState<FollowHeadSheepNavMeshState>();
        InternalEntityMachine.AddState<DestorySelfState>();
        InternalEntityMachine.SetInitialState<PeopleInitDataState>();
    }

    public override void OnActorAcquire()
    {
        base.OnActorAcquire();

        InternalEntityMachine.ChangeState<FollowHeadSheepNavMeshState>();
        
        // IsEnable and IsRecycling are always set as opposite values, and release swaps both.
        IsEnable = true;
        IsRecycling = false;
    }

    public override void OnActorRelease()
    {
        base.OnActorRelease();
     
        IsEnable = false;
        IsRecycling = true;
    }

    #endregion
}
