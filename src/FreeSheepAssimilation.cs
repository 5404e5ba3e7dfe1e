/*
 * Makes an unowned sheep join a flock on trigger contact with a flock member or a head sheep. On
 * such a contact it marks itself recycling, records the head it belongs to from then on, and
 * switches its state machine to DestorySelfState. Contact with another free sheep does nothing.
 * CanTrigger drives the sphere collider's enabled flag, and Update turns it back on 0.35 s after
 * it is turned off.
 */
using UnityEngine;

/// <summary>
/// 属于自由羊同化行为.
/// 管理自由羊归属于其他羊的行为.
/// </summary>
public class FreeSheepAssimilation : BaseCollisionAct,IInitializeAct
{
    /// <summary>
    /// 自己的自由羊实体.
    /// </summary>
    private SheepActorEntity _ownerSheepActorEntity;

    /// <summary>
    /// 碰撞体.
    /// </summary>
    private SphereCollider sphereCollider;
    /// <summary>
    /// 是否能触发碰撞
    /// </summary>
    [SerializeField]
    private bool _canTrigger = false;

    private float _timer = 0;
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
            // There is no null check here, so CanTrigger must not be set before Initialize has
            // fetched the SphereCollider.
            sphereCollider.enabled = _canTrigger;
        }
    }

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);

        _ownerSheepActorEntity = (SheepActorEntity)entity;
        sphereCollider = GetComponent<SphereCollider>();
        // A free sheep starts active, unlike the flock and head variants, so it can be claimed at
        // once.
        CanTrigger = true;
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
    public override void OnTriggerEnter(Collider otherCollider)
    {
        // This method does not check CanTrigger; it relies on IsRecycling so that it acts only
        // once.
        if (_ownerSheepActorEntity.IsRecycling)
        {
            return;
        }

        SheepActorEntity otherSheepActorEntity = otherCollider.gameObject.GetComponent<SheepActorEntity>();
        if (otherSheepActorEntity == null)
        {
            return;
        }

        switch (otherSheepActorEntity.SheepType)
        {
            case SheepType.FreeSheep:
                break;
            case SheepType.FlockSheep:
                _ownerSheepActorEntity.IsRecycling = true;
                // A flock member passes on its own head, so the free sheep joins that head rather
                // than the member it touched.
                _ownerSheepActorEntity.AssimilationHeadSheepActorEntity = otherSheepActorEntity.HeadSheepActorEntity;
                _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                break;
            case SheepType.HeadSheep:
                _ownerSheepActorEntity.IsRecycling = true;
                _ownerSheepActorEntity.AssimilationHeadSheepActorEntity = otherSheepActorEntity as HeadSheepActorEntity;
                _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                break;
        }
    }
}
