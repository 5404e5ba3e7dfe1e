/*
 * Runs a head sheep whose followers live in People1003Context. Each call to
 * CreateFlockSheepActorEntity consumes a pooled TrInfo, spawns one follower tied to this head and
 * bumps FlockNum. StopHeadSheepActorEntity parks the head in NoneState and disables the followers.
 * DestoryAllSheepActorEntity destroys them and resets IsUse, IsDie and FlockNum.
 */
using UnityEngine;

/// <summary>
/// 羊角2003
/// </summary>
public class SkinPeople2003Entity : HeadSheepActorEntity
{

    public SkinPeople2003Entity() : base()
    {
    }

    /// <summary>
    /// 初始化Entity状态
    /// </summary>
    public override void AddActorEntityStates()
    {
        // The base registrations run before these, and NoneState is the start state, so the head
        // does nothing until another state is chosen.
        base.AddActorEntityStates();
        InternalEntityMachine.AddState<NoneState>();
        InternalEntityMachine.AddState<AutoMoveAndTurnByJoyState>();
        InternalEntityMachine.AddState<AiMoveState>();
        InternalEntityMachine.AddState<DestorySelfState>();
        InternalEntityMachine.SetInitialState<NoneState>();
    }

    /// <summary>
    /// 获取产生跟随绵羊
    /// </summary>
    public override FlockSheepActorEntity CreateFlockSheepActorEntity(TrInfo trInfo)
    {
        FlockSheepActorEntity flockSheepActorEntity =
            People1003Context.Instance.CreateEntity(trInfo.Pos, trInfo.Rotate);
        // trInfo has already been read by CreateEntity, so handing it back to the pool below is
        // safe for the new follower.
        flockSheepActorEntity.HeadSheepActorEntity = this;
        //回收位置信息实例
        TrInfoObjPool.Push(trInfo);
        // Incremented before sending, so the camera receives the size including this follower: 7
        // becomes 8. In AiMoveState or NoneState no zoom message goes out.
        this.FlockNum++;
        if (this.InternalEntityMachine.IsCurrentState<AutoMoveAndTurnByJoyState>())
        {
            MessageDispatcher.SendMessage(this, "CameraCtrl_ZoomOnFlock", FlockNum, 0);
        }
        return flockSheepActorEntity;
    }
    /// <summary>
    /// 数据初始化，派生类实现具体初始化过程。
    /// </summary>
    public override void OnCreateDataInitialize()
    {
        SheepType = SheepType.HeadSheep;
        tag = "HeadSheep";
        FlockResId = 2003;
        // Throws if there is no child called Target, since Find returns null.
        TargetGo = transform.Find("Target").gameObject;
    }

    /// <summary>
    /// 停止绵羊
    /// </summary>
    public override void StopHeadSheepActorEntity()
    {
        this.InternalEntityMachine.ChangeState<NoneState>();
        var flockSheeps = People1003Context.Instance.GetEntities();
        for (int i = 0; i < flockSheeps.Length; i++)
        {
            // An empty entity array leaves the loop doing nothing. Followers stay alive, and the
            // count is kept.
            flockSheeps[i].IsEnable = false;
        }
    }

    /// <summary>
    /// 销毁所有的绵羊
    /// </summary>
    public override void DestoryAllSheepActorEntity()
    {
        People1003Context.Instance.DestroyAllEntities();
        this.InternalEntityMachine.ChangeState<NoneState>();
        IsUse = false;
        IsDie = false;
        // Zeroed so the next follower created starts the count again at 1.
        FlockNum = 0;
    }
}
