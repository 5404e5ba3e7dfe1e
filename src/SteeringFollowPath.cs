/*
 * Steers an AI sheep through WayPoints in order and slows it to a stop at the last one. Force
 * returns the desired velocity minus the entity's current velocity, aiming at the current waypoint
 * at full speed. It moves on to the next waypoint once within one unit. At the last waypoint it
 * switches to an arrival force inside SlowDownDistance.
 */
using UnityEngine;

public class SteeringFollowPath : Steering
{
    public float SlowDownDistance;
    /// <summary>
    /// Every slot must hold a GameObject, because Initialize reads slot 0 and Force later reads
    /// each slot in turn.
    /// </summary>
    public GameObject[] WayPoints = new GameObject[4];

    private Transform target;
    private int currentNode = 0;
    private float _arriveDistance;
    private float _sqrArriveDistance;
    private int _numberOfNodes;

    private Vector3 _force;
    private Vector3 _desiredVelocity;
    private AiSheepActorEntity _aiSheepActorEntity;
    private float _maxSpeed;
    private bool _isPlanar;
    private Transform _tr;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);

        _aiSheepActorEntity = (AiSheepActorEntity)entity;
        // Cached once, so resizing WayPoints after Initialize is not seen.
        _numberOfNodes = WayPoints.Length;
        _maxSpeed = _aiSheepActorEntity.MaxSpeed;
        _isPlanar = _aiSheepActorEntity.IsPlanar;
        _tr = transform;

        currentNode = 0;
        target = WayPoints[currentNode].transform;

        _arriveDistance = 1f;
        _sqrArriveDistance = _arriveDistance * _arriveDistance;
    }

    public override Vector3 Force()
    {
        _force = new Vector3(0, 0, 0);
        Vector3 wantToGo = target.position - _tr.position;
        if (_isPlanar)
        {
            wantToGo.y = 0;
        }

        // The last node is never passed, which keeps currentNode inside the array.
        if (currentNode == _numberOfNodes - 1)
        {
            if (wantToGo.magnitude > SlowDownDistance)
            {
                _desiredVelocity = wantToGo.normalized * _maxSpeed;
                _force = _desiredVelocity - _aiSheepActorEntity.Velocity;
            }
            else
            {
                // Inside SlowDownDistance the force works out to wantToGo minus twice the
                // velocity. For example, 2 units away with velocity (1,0,0) toward the target
                // gives (2-1-1,0,0), which is zero.
                _desiredVelocity = wantToGo - _aiSheepActorEntity.Velocity;
                _force = _desiredVelocity - _aiSheepActorEntity.Velocity;
            }
        }
        else
        {
            // The switch happens after wantToGo was computed for the old waypoint, so the new
            // target first affects the force on the next call.
            if (wantToGo.sqrMagnitude < _sqrArriveDistance)
            {
                currentNode++;
                target = WayPoints[currentNode].transform;
            }

            _desiredVelocity = (wantToGo.normalized) * _maxSpeed;
            _force = _desiredVelocity - _aiSheepActorEntity.Velocity;
        }
        return _force;
    }
}
