/*
 * Decides whether a head sheep gives up and merges into another flock after a trigger contact. A
 * head can be absorbed only when it has no followers (FlockNum of zero or less) and the other
 * side's head has a larger FlockNum. In that case it marks itself recycling, records the winning
 * head and enters DestorySelfState. When it is the larger side, it only pauses its trigger for the
 * 0.35 s cooldown that Update counts down. The sphere collider's enabled flag follows CanTrigger
 * throughout.
 */
using UnityEngine;

/// <summary>
/// 头羊会化行为.
/// 管理头羊归属于其他头羊的行为.
/// </summary>
public class HeadSheepAssimilation : BaseCollisionAct,IInitializeAct
{
    /// <summary>
    /// 自己的头羊实体.
    /// </summary>
    private HeadSheepActorEntity _ownerSheepActorEntity;
    /// <summary>
    /// 碰撞体.
    /// </summary>
    private SphereCollider sphereCollider = null;
    /// <summary>
    /// 是否能触发碰撞
    /// </summary>
    [SerializeField]                    
    private bool _canTrigger = false;
    /// <summary>
    /// 时间戳.
    /// </summary>
    private float _timer = 0;
    /// <summary>
    /// Cooldown in seconds; _timer must exceed it before the trigger is turned back on.
    /// </summary>
    private float IntervalTime = 0.35f;

    public bool CanTrigger
    {
        get
        {
            return _canTrigger;
        }
        set
        {
            _canTrigger = value;
            if (sphereCollider != null)
            {
                sphereCollider.enabled = _canTrigger;
            }
        }
    }

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);

        _ownerSheepActorEntity = ( HeadSheepActorEntity )entity;
        sphereCollider = GetComponent<SphereCollider>();
        // Starts disabled, so a head ignores contacts during its first cooldown.
        CanTrigger = false;
        // Clearing IsRecycling here lets an entity that was recycled earlier react to contacts
        // again after it is initialized anew.
        _ownerSheepActorEntity.IsRecycling = false;
    }

    /// <summary>
    /// 间隔时间结束器
    /// </summary>
    private void Update()
    {
        if (!CanTrigger)
        {
            if (_timer > IntervalTime)
            {
                _timer = 0;
                CanTrigger = true;
            }
            else
            {
                _timer += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// 激活触发碰撞体后触发.
    /// </summary>
    /// <param name="otherCollider">Other collider.</param>
    public override void OnTriggerEnter( Collider otherCollider)
    {
        if (!CanTrigger)
        {
            return;
        }
        // A head already committed to merging ignores every later contact.
        if (_ownerSheepActorEntity.IsRecycling)
        {
            return;
        }

        SheepActorEntity otherSheepActorEntity = otherCollider.gameObject.GetComponent<SheepActorEntity>();
        if (otherSheepActorEntity == null)
        {
            return;
        }

        // Skips sheep whose head is this one, so a head never reacts to its own followers.
        if (_ownerSheepActorEntity == otherSheepActorEntity.HeadSheepActorEntity)
        {
            return;
        }
        switch (otherSheepActorEntity.SheepType)
        {
            case SheepType.FreeSheep:
                // Touching a free sheep only pauses this head's trigger.
                CanTrigger = false;
                break;
            case SheepType.FlockSheep:
                // Example: own FlockNum 0 against a head with 3 merges; own 2 against 3 does
                // nothing, because this head still has followers; own 5 against 3 only pauses the
                // trigger.
                if (otherSheepActorEntity.HeadSheepActorEntity.FlockNum > _ownerSheepActorEntity.FlockNum && _ownerSheepActorEntity.FlockNum <= 0)
                {
                    // IsRecycling is set before the state change, so later contacts return early.
                    _ownerSheepActorEntity.IsRecycling = true;
                    _ownerSheepActorEntity.AssimilationHeadSheepActorEntity = otherSheepActorEntity.HeadSheepActorEntity;
                    _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                }
                else if (otherSheepActorEntity.HeadSheepActorEntity.FlockNum < _ownerSheepActorEntity.FlockNum)
                {
                    CanTrigger = false;
                }
                break;
            case SheepType.HeadSheep:
                // The as cast yields null for any type other than HeadSheepActorEntity.
                HeadSheepActorEntity otherHead = otherSheepActorEntity as HeadSheepActorEntity;
                if (otherHead.FlockNum > _ownerSheepActorEntity.FlockNum && _ownerSheepActorEntity.FlockNum <= 0)
                {
                    _ownerSheepActorEntity.IsRecycling = true;
                    _ownerSheepActorEntity.AssimilationHeadSheepActorEntity = otherSheepActorEntity as HeadSheepActorEntity;
                    _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                }
                else if (otherHead.FlockNum < _ownerSheepActorEntity.FlockNum)
                {
                    CanTrigger = false;
                }
                break;
        }
    }
}
