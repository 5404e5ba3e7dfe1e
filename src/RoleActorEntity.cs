/*
 * Adds to the actor base the movement state that derived actors share: the current Velocity, a
 * MaxSpeed limit and a planar-movement flag. It also adds public delegate fields for collision and
 * trigger callbacks, which this class declares but never invokes.
 */
using FMOD;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// 角色行为的实体类 具体使用的实体类继承该类
/// </summary>
/// <typeparam name="TObjectData">对应配置表的格式</typeparam>
public abstract class RoleActorEntity<TObjectData> : ActorEntity<TObjectData> where TObjectData :class,new()
{
    #region 回调的事件

    public delegate void CollisionDelegate(Collision collision);

    public delegate void TriggerDelegate(Collider otherCollider);

    /// <summary>
    /// These are plain delegate fields rather than events, so any holder can overwrite or invoke
    /// them; use += to add a handler without replacing the others.
    /// </summary>
    public CollisionDelegate OnCollisionEnterEvents;

    public CollisionDelegate OnCollisionStayEvents;

    public CollisionDelegate OnCollisionExitEvents;

    public TriggerDelegate OnTriggerEnterEvents;

    public TriggerDelegate OnTriggerStayEvents;

    public TriggerDelegate OnTriggerExitEvents;
    #endregion

    /// <summary>
    /// 当前速度
    /// </summary>
    public Vector3 Velocity;

    /// <summary>
    /// 最大速度
    /// </summary>
    public float MaxSpeed = 10f;

    /// <summary>
    /// 是否只能在平面上移动
    /// </summary>
    public bool IsPlanar = true;
}
