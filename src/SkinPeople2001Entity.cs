/*
 * A sheepdog head sheep that spawns People1001Entity followers through the People1001Context
 * singleton and counts them. While it is in the joystick-driven state, it sends a camera zoom
 * message for each new follower. Its state machine starts in NoneState. Stopping returns it to
 * NoneState and disables every entity in that context. Destroying removes all entities in that
 * context and also resets IsUse, IsDie and FlockNum.
 */
using DataBase;
using UnityEngine;

/// <summary>
/// 牧羊犬
/// </summary>
public class SkinPeople2001Entity : HeadSheepActorEntity
{
    #region 初始化相关

    public override void AddActorEntityStates()
    {
        base.AddActorEntityStates();
        InternalEntityMachine.AddState<NoneState>();
        InternalEntityMachine.AddState<AutoMoveAndTurnByJoyState>();
        InternalEntityMachine.AddState<AiMoveState>();
        InternalEntityMachine.AddState<DestorySelfState>();
        InternalEntityMachine.SetInitialState<NoneState>();
    }
    
    public override FlockSheepActorEntity CreateFlockSheepActorEntity(TrInfo trInfo)
    {
        // The follower is placed at the given position and rotation. The TrInfo is then pushed
        // back to its pool, so callers should treat it as handed over after this call.
        FlockSheepActorEntity flockSheepActorEntity = Context<People1001Entity, PlayerCharacterDefine, People1001Context>
            .Instance.CreateEntity(trInfo.Pos, trInfo.Rotate);
        
        flockSheepActorEntity.HeadSheepActorEntity = this;
        
        SheepActorEntity.TrInfoObjPool.Push(trInfo);

        FlockNum += 1;

        if (InternalEntityMachine.IsCurrentState<AutoMoveAndTurnByJoyState>())
        {
            // For example, after the third follower FlockNum is 3, and 3 is sent as the message
            // data with 0f as the final argument.
            MessageDispatcher.SendMessage(this, "CameraCtrl_ZoomOnFlock", FlockNum, 0f);
        }
        
        return flockSheepActorEntity;
    }

    public override void StopHeadSheepActorEntity()
    {
        InternalEntityMachine.ChangeState<NoneState>();
        
        SheepActorEntity[] sheepActorEntities =
            Context<People1001Entity, PlayerCharacterDefine, People1001Context>.Instance.GetEntities();

        for (int i = 0; i < sheepActorEntities.Length; i++)
        {
            // This loops over every entity the context returns, not only followers created by this
            // instance.
            sheepActorEntities[i].IsEnable = false;
        }
    }

    public override void DestoryAllSheepActorEntity()
    {
        Context<People1001Entity, PlayerCharacterDefine, People1001Context>.Instance.DestroyAllEntities();
        
        InternalEntityMachine.ChangeState<NoneState>();

        IsUse = false;
        IsDie = false;
        FlockNum = 0;
    }

    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.HeadSheep;
        tag = "HeadSheep";
        FlockResId = 2001;
        TargetGo = transform.Find("Target").gameObject;
    }

    #endregion
}
