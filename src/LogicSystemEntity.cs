/*
 * Base class for non-MonoBehaviour logic systems that own a state machine. Initialize builds the
 * machine once, adds the subclass's states and initializes it. The three update hooks forward only
 * when the machine exists and IsEnable is true, and UnInitialize exits the machine.
 */
using StateMachine;
using UnityEngine;

/// <summary>
/// 逻辑系统基类
/// </summary>
public abstract class LogicSystemEntity : ISystemEntity
{
    /// <summary>
    /// 内部状态机
    /// </summary>
    public EntityMachine InternalEntityMachine { get; private set; }
    
    /// <summary>
    /// 是否可激活状态
    /// </summary>
    public bool IsEnable { get; set; }

    /// <summary>
    /// 子系统拥有的状态
    /// </summary>
    public virtual void AddSystemStates()
    {
    }

    public virtual void Initialize(IEntity entity = null)
    {
        // The null check makes repeated Initialize calls add the states only once.
        if (InternalEntityMachine == null)
        {
            InternalEntityMachine = new EntityMachine(this);
            //状态初始化
            AddSystemStates();
            InternalEntityMachine.Initialize();
        }
    }

    public virtual void OnLateUpdate()
    {
        if (InternalEntityMachine != null && IsEnable)
        {
            InternalEntityMachine.LateUpdate();
        }
    }

    public virtual void OnFixedUpdate()
    {
        if (InternalEntityMachine != null && IsEnable)
        {
            InternalEntityMachine.FixedUpdate();
        }
    }

    public virtual void OnUpdate()
    {
        if (InternalEntityMachine != null && IsEnable)
        {
            InternalEntityMachine.Update();
        }
    }

    public virtual void UnInitialize()
    {
        if (InternalEntityMachine != null)
        {
            // The machine is exited but its reference is kept, so a later Initialize neither
            // creates a new machine nor adds the states again.
            InternalEntityMachine.Exit();
        }
    }
}
