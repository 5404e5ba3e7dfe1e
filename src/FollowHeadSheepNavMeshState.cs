/*
 * Makes a flock sheep follow its head sheep on the NavMesh. Enter puts the sheep at its stored
 * spawn transform, returns that record to the shared pool, turns on the agent, collider and
 * assimilation, and sends the sheep toward a random point near the head sheep. OnUpdate then keeps
 * re-targeting the head sheep's current position and feeds the agent's speed to the Animator, and
 * Exit turns these off.
 */
using UnityEngine;
using StateMachine;
using UnityEngine.AI;

public class FollowHeadSheepNavMeshState : EntityState
{
    Animator _animator;
    SphereCollider _sphereCollider;
    FlockSheepAssimilation _assimilationAct;
    NavMeshAgent _navMeshAgent;
    FlockSheepActorEntity _sheepActorEntity;
    Transform _targetPoint;

    float time;
    bool isLookAt = true;
    float IntervalTime = 0.15f;
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (FlockSheepActorEntity)entity;
        _navMeshAgent = GetAct<NavMeshAgent>( _sheepActorEntity.gameObject);
        _assimilationAct = GetAct<FlockSheepAssimilation>(_sheepActorEntity.gameObject);
        _sphereCollider = GetAct<SphereCollider>(_sheepActorEntity.gameObject);
        _animator = _sheepActorEntity.GetComponentInChildren<Animator>();
        _navMeshAgent.speed = _sheepActorEntity.ObjectData.Speed;
        _navMeshAgent.acceleration = _sheepActorEntity.ObjectData.Acceleration;
    }

    public override void Enter()
    {
        base.Enter();

        _sheepActorEntity.transform.position = _sheepActorEntity.bornTrInfo.Pos;
        _sheepActorEntity.transform.eulerAngles= _sheepActorEntity.bornTrInfo.Rotate;
        // The spawn record goes back to the pool only after its position and rotation have been
        // copied onto the transform.
        SheepActorEntity.TrInfoObjPool.Push(_sheepActorEntity.bornTrInfo);



        _navMeshAgent.enabled=true;
        _sphereCollider.enabled = true;
        _assimilationAct.Initialize(_sheepActorEntity);
        _animator.SetTrigger("OnMove");
        _navMeshAgent.SetDestination(GetPosition());
    }
    private Vector3 GetPosition()
    {
        // The half-width of the scatter square grows with flock size. FlockNum 3 gives a range of
        // 60, so x and z are drawn within 60 units of the head sheep, while y keeps its height.
        float range = (_sheepActorEntity.HeadSheepActorEntity.FlockNum * 20f);
        return new Vector3(Random.Range(_sheepActorEntity.HeadSheepActorEntity.transform.position.x - range, _sheepActorEntity.HeadSheepActorEntity.transform.position.x + range),
            _sheepActorEntity.HeadSheepActorEntity.transform.position.y,
            Random.Range(_sheepActorEntity.HeadSheepActorEntity.transform.position.z - range, _sheepActorEntity.HeadSheepActorEntity.transform.position.z + range));
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
        // The destination is refreshed only once the accumulated frame time passes IntervalTime
        // (0.15 s). Enter does not reset time, so a value left from an earlier run carries over.
        if (time > IntervalTime)
        {
            _navMeshAgent.SetDestination(_sheepActorEntity.HeadSheepActorEntity.transform.position);
            time = 0;
        }
        else
        {
            time += Time.deltaTime;
        }
        if (_animator != null)
        {
            _animator.SetFloat("Speed", _navMeshAgent.velocity.magnitude);
        }
    }
    public override void Exit()
    {
        base.Exit();
        _navMeshAgent.enabled=false;
        _sphereCollider.enabled = false;
        _assimilationAct.UnInitialize();
    }
}
