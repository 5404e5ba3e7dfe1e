/*
 * A free sheep with resource id 1000 and the tag FreeSheep. On acquire it enters
 * FindTargetPointAndMoveState, and on release it parks its state machine in NoneState with the
 * recycling flag set.
 */
using DataBase;
using UnityEngine;

public class People1000Entity : SheepActorEntity
{
    #region 状态机初始化和生命周期相关

    public override void AddActorEntityStates()
    {
        base.AddActorEntityStates();
        InternalEntityMachine.AddState<PeopleInitDataState>();
        InternalEntityMachine.AddState<NoneState>();
        InternalEntityMachine.AddState<FindTargetPointAndMoveState>();
        InternalEntityMachine.AddState<DestorySelfState>();
        InternalEntityMachine.SetInitialState<PeopleInitDataState>();
    }
    
    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.FreeSheep;
        tag = "FreeSheep";

        FlockResId = 1000;
    }
    
    public override void OnActorAcquire()
    {
        base.OnActorAcquire();
        
        IsRecycling = false;
        InternalEntityMachine.ChangeState<FindTargetPointAndMoveState>();
    }

    public override void OnActorRelease()
    {
        base.OnActorRelease();
     
        IsRecycling = true;
        // Moving to NoneState on release takes the entity out of its move state while it sits in
        // the pool.
        InternalEntityMachine.ChangeState<NoneState>();
    }

    #endregion
}
