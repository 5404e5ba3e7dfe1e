/*
 * Computes an arrive steering force that pulls a SheepActorEntity toward Target and exposes a
 * weight through ISteering. Initialize must run before Force; it copies MaxSpeed and IsPlanar from
 * the entity and sets the weight to 1 and SlowDownDistance to 8, overwriting inspector values.
 * Force returns zero when there is no target, and the gizmo draws the slow-down radius around the
 * target.
 */
using Core;
using UnityEngine;

public class SteeringForArrive : MonoBehaviour, IInitializeAct, ISteering
{
    [Header("减速距离")]
    public float SlowDownDistance;
    [Header("目标点")]
    public GameObject Target;
    Vector3 _desiredVelocity;
    SheepActorEntity _sheepActorEntity;
    public float MaxSpeed;

    [Header("是否是二维平面")]
    public bool IsPlanar = true;
  
    [Header("权重")]
    float _weight;


    public void Initialize(IEntity entity)
    {
        _sheepActorEntity = (SheepActorEntity)entity;
        MaxSpeed = _sheepActorEntity.MaxSpeed;
        IsPlanar = _sheepActorEntity.IsPlanar;
        _weight = 1;
        SlowDownDistance = 8;
    }

    public float Weight 
    { 
        get { return _weight; }
        set { _weight = value; }        
    }

    public virtual Vector3 Force()
    {
        if (Target == null)
        {
            return Vector3.zero;
        }

        Vector3 dir = Target.transform.position - transform.position ;
        if (IsPlanar)
        {
            // Dropping the height difference makes both the distance and the direction horizontal.
            dir.y = 0;
        }

        Vector3 desiredVelocity, force;
        //将要达到的速度， 印象降低力
        var dis = dir.magnitude;
        // Outside the slow-down radius the desired velocity is full speed toward the target. For
        // example, dir (10,0,0), MaxSpeed 5 and velocity (2,0,0) give a desired velocity of
        // (5,0,0) and a force of (3,0,0).
        if (dis > SlowDownDistance)
        {
            desiredVelocity = dir.normalized * MaxSpeed;
            force = desiredVelocity - _sheepActorEntity.Velocity;
        }
        else
        {
            desiredVelocity = dir- _sheepActorEntity.Velocity;
            force = desiredVelocity - _sheepActorEntity.Velocity;
        }
        return force;
    }

    void OnDrawGizmos()
    {
        if (Target != null)
        {
            Gizmos.DrawWireSphere(Target.transform.position, SlowDownDistance);
        }

    }

}
