/*
 * Lets a follower sheep in a flock be absorbed into a larger flock when its sphere trigger touches
 * another sheep. The sphere collider's enabled flag mirrors CanTrigger, so turning the flag off
 * stops contacts, and Update turns it back on after a 0.35 s cooldown. OnTriggerEnter compares the
 * FlockNum of the two heads: if the other head's flock is larger, this sheep marks itself
 * recycling, records the winning head and enters DestorySelfState; if its own head's flock is
 * larger, it only pauses its trigger. Initialize must run before any contact, because it caches
 * the owner entity and the collider.
 */
using UnityEngine;

/// <summary>
/// 群羊同化.
/// </summary>
public class FlockSheepAssimilation : BaseCollisionAct,IInitializeAct
{

    /// <summary>
    /// 自己的 lockActorEntity.
    /// </summary>
    private FlockSheepActorEntity _ownerSheepActorEntity = null;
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
    /// Seconds counted while CanTrigger is false; reset to zero each time the trigger is turned
    /// back on.
    /// </summary>
    private float _timer = 0;

    /// <summary>
    /// Cooldown length in seconds; Update turns the trigger back on once _timer is strictly greater
    /// than this.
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
            // The null check lets the property be set before Initialize has fetched the collider.
            if (sphereCollider != null)
            {
                sphereCollider.enabled = _canTrigger;
            }
        }
    }

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);

        _ownerSheepActorEntity = (FlockSheepActorEntity)entity;
        sphereCollider = GetComponent<SphereCollider>();
        // Starts disabled, so a new flock sheep ignores contacts during its first cooldown.
        CanTrigger = false;
    }

    /// <summary>
    /// 间隔时间结束器
    /// </summary>
    private void Update()
    {
        if (!CanTrigger)
        {
            // With 0.1 s frames, _timer reads 0.1, 0.2, 0.3 and then 0.4 after four frames; the
            // fifth frame sees 0.4 > 0.35 and turns the trigger on, so the pause lasts one frame
            // longer than the interval.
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

        // Once this sheep is being destroyed, later contacts are ignored.
        if (_ownerSheepActorEntity.IsRecycling)
        {
            return;
        }

        SheepActorEntity otherSheepActorEntity = otherCollider.gameObject.GetComponent<SheepActorEntity>();
        if (otherSheepActorEntity == null)
        {
            return;
        }

        // Two sheep under the same head belong to one flock and never absorb each other.
        if (_ownerSheepActorEntity.HeadSheepActorEntity == otherSheepActorEntity.HeadSheepActorEntity)
        {
            return;
        }
        switch (otherSheepActorEntity.SheepType)
        {
            case SheepType.FreeSheep:
                // Touching a free sheep only starts a cooldown on this side.
                CanTrigger = false;
                break;
            // Equal counts change nothing and leave the trigger on; the HeadSheep case below
            // repeats the comparison using that head's own FlockNum.
            case SheepType.FlockSheep:
                // 头羊多的取得话语权.
                if (otherSheepActorEntity.HeadSheepActorEntity.FlockNum > _ownerSheepActorEntity.HeadSheepActorEntity.FlockNum)
                {
                    // IsRecycling is set before the state change, so any further contacts return
                    // early.
                    _ownerSheepActorEntity.IsRecycling = true;
                    _ownerSheepActorEntity.AssimilationHeadSheepActorEntity = otherSheepActorEntity.HeadSheepActorEntity;
                    _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                }
                else if (otherSheepActorEntity.HeadSheepActorEntity.FlockNum < _ownerSheepActorEntity.HeadSheepActorEntity.FlockNum)
                {
                    CanTrigger = false;
                }
                break;
            case SheepType.HeadSheep:
                HeadSheepActorEntity otherHead = otherSheepActorEntity as HeadSheepActorEntity;
                if (otherHead.FlockNum > _ownerSheepActorEntity.HeadSheepActorEntity.FlockNum)
                {
                    _ownerSheepActorEntity.IsRecycling = true;
                    _ownerSheepActorEntity.AssimilationHeadSheepActorEntity = otherHead;
                    _ownerSheepActorEntity.InternalEntityMachine.ChangeState<DestorySelfState>();
                }
                else if (otherHead.FlockNum < _ownerSheepActorEntity.HeadSheepActorEntity.FlockNum)
                {
                    CanTrigger = false;
                }
                break;
        }
    }
  
}
