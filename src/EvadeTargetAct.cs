using UnityEngine;

/// <summary>
/// Steers away from where the head sheep is heading: flees the leader's position predicted
/// ahead by the time needed to reach it. While IsEnable is false (SteeringEvadeLeader switches
/// it) or there is no leader, the force is zero.
/// </summary>
public class EvadeTargetAct : Steering
{
    private SheepActorEntity _ownerSheepActorEntity;
    private float _maxSpeed;
    private bool _isPlanar;

    public bool IsEnable { get; set; }

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _ownerSheepActorEntity = (SheepActorEntity)entity;
        _maxSpeed = _ownerSheepActorEntity.MaxSpeed;
        _isPlanar = _ownerSheepActorEntity.IsPlanar;
        IsEnable = false;
    }

    public override Vector3 Force()
    {
        HeadSheepActorEntity leader = _ownerSheepActorEntity.HeadSheepActorEntity;
        if (!IsEnable || leader == null)
        {
            return Vector3.zero;
        }

        Vector3 toLeader = leader.transform.position - transform.position;
        // The nearer the leader and the slower both move, the shorter the look-ahead.
        float speeds = _maxSpeed + leader.Velocity.magnitude;
        float lookAheadTime = speeds > 0 ? toLeader.magnitude / speeds : 0f;
        Vector3 predicted = leader.transform.position + leader.Velocity * lookAheadTime;

        Vector3 away = transform.position - predicted;
        if (_isPlanar)
        {
            away.y = 0;
        }
        Vector3 desiredVelocity = away.normalized * _maxSpeed;
        return desiredVelocity - _ownerSheepActorEntity.Velocity;
    }
}
