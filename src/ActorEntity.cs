/*
 * Defines the generic actor contract and a MonoBehaviour base class that gives each actor its own
 * EntityMachine. OnCreate initializes data, creates the machine, lets subclasses add states, then
 * initializes the machine. The update hooks forward to the machine only while IsEnable is true.
 * Destroy raises OnDestroyEntity so listeners can dispose of the actor.
 */
using StateMachine;
using UnityEngine;

/// <summary>
/// 行为实体的接口
/// </summary>
public interface IActorEntity<TObjectData> : IActorEntity, IEntity where TObjectData : class, new()
{
    event ActorEntityEvent OnDestroyEntity;

    TObjectData ObjectData { get; set; }
    
    bool IsEnable { get; set; }
}

/// <summary>
/// 行为实体的基类
/// </summary>
public abstract class ActorEntity<TObjectData> : MonoBehaviour, IActorEntity<TObjectData> where TObjectData : class,new()
{
    public EntityMachine InternalEntityMachine { get; private set; }

    public event ActorEntityEvent OnDestroyEntity;

    public bool IsEnable { get; set; }

    /// <summary>
    /// 每个ActorEntity都会持有自己的数据
    /// </summary>
    public TObjectData ObjectData { get; set; }

    /// <summary>
    /// 这里可以添加ActorEntity下的子状态
    /// </summary>
    public virtual void AddActorEntityStates()
    {

    }

    public  void OnCreate()
    {
        // The order matters: data first, then the machine, then the subclass states, then
        // Initialize. If OnUpdate runs before OnCreate while IsEnable is true, it dereferences a
        // null InternalEntityMachine.
        OnCreateDataInitialize();
        
        //添加状态机
        InternalEntityMachine = new EntityMachine(this);

        AddActorEntityStates();
        InternalEntityMachine.Initialize();
    }

    /// <summary>
    /// 将需要初始化的字段在此进行初始化
    /// </summary>
    public virtual void OnCreateDataInitialize()
    {
    }

    /// <summary>
    /// 初始化一些参数
    /// </summary>
    public virtual void Initialize(IEntity entity = null)
    {
    }

    public virtual void UnInitialize()
    {
        // Clearing the event drops every subscriber, so a later Destroy call notifies no one until
        // listeners subscribe again.
        OnDestroyEntity = null;
    }

    public virtual void OnUpdate()
    {
        // IsEnable starts false, so the machine does not tick until Reactivate runs or a caller
        // sets the flag.
        if (IsEnable)
        {
            InternalEntityMachine.Update();
        }
    }

    public virtual void OnLateUpdate()
    {
        if (IsEnable)
        {
            InternalEntityMachine.LateUpdate();
        }
    }

    public virtual void OnFixedUpdate()
    {
        if (IsEnable)
        {
            InternalEntityMachine.FixedUpdate();
        }
    }

    public void Reactivate()
    {
        IsEnable = true;
    }

    public virtual void OnActorAcquire()
    {

    }

    public virtual void OnActorRelease()
    {

    }

    public void Destroy()
    {
        // Destroy only notifies subscribers; it neither calls UnInitialize nor touches the
        // GameObject itself.
        if (OnDestroyEntity != null)
        {
            OnDestroyEntity(this);
        }
    }
}
