/*
 * Sends an AI head sheep around the NavMesh toward randomly chosen child transforms of the scene
 * object named AiHeadSheepPoints. Initialize caches the agent, collider, assimilation component
 * and child Animator, and applies speed and acceleration from ObjectData. Enter switches movement
 * on and picks the first target, each fixed tick re-targets on arrival, and Exit switches movement
 * off.
 */
using UnityEngine;
using StateMachine;
using UnityEngine.AI;

public class AiMoveState : EntityState
{
    NavMeshAgent _navMeshAgent;

    HeadSheepActorEntity _aiHeadSheepActorEntity;
    HeadSheepAssimilation _assimilationAct;
    Transform aiHeadSheepPoints;

    int pointNum;
    int _lastNum;

    Transform targetPoint;

    SphereCollider _sphereCollider;
    Animator _animator;
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _aiHeadSheepActorEntity = (HeadSheepActorEntity)entity;
        _navMeshAgent = GetAct<NavMeshAgent>(_aiHeadSheepActorEntity.gameObject);
        _sphereCollider = GetAct<SphereCollider>(_aiHeadSheepActorEntity.gameObject);
        _assimilationAct = GetAct<HeadSheepAssimilation>(_aiHeadSheepActorEntity.gameObject);
        aiHeadSheepPoints = GameObject.Find("AiHeadSheepPoints").transform;

        _navMeshAgent.speed= _aiHeadSheepActorEntity.ObjectData.Speed;
        _navMeshAgent.acceleration = _aiHeadSheepActorEntity.ObjectData.Acceleration;
        _animator = _aiHeadSheepActorEntity.GetComponentInChildren<Animator>();
    }

    public override void Enter()
    {
        base.Enter();
        _navMeshAgent.enabled = true;
        _sphereCollider.enabled = true;
        _animator.SetTrigger("OnMove");
        _assimilationAct.Initialize(_aiHeadSheepActorEntity);
        // The point count is read on each Enter and reused by OnFixedUpdate. Integer Random.Range
        // excludes its upper bound, so with 4 children the index runs from 0 to 3.
        pointNum = aiHeadSheepPoints.childCount;
        targetPoint = aiHeadSheepPoints.GetChild(UnityEngine.Random.Range(0, pointNum));
        _navMeshAgent.SetDestination(targetPoint.position);
    }

    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
        // Within 1 unit the target counts as reached, and a new random point is picked, which may
        // be the same point again.
        if(Vector3.Distance(_aiHeadSheepActorEntity.transform.position,targetPoint.position)<1f)
        {
            targetPoint = aiHeadSheepPoints.GetChild(UnityEngine.Random.Range(0, pointNum));
            _navMeshAgent.SetDestination(targetPoint.position);
        }
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
        if (_animator != null)
        {
            // Feeds the agent's current speed to the Animator each frame.
            _animator.SetFloat("Speed", _navMeshAgent.velocity.magnitude);
        }
    }
    public override void Exit()
    {
        base.Exit();
        _assimilationAct.UnInitialize();
        _navMeshAgent.enabled = false;
        _sphereCollider.enabled= false;
        _assimilationAct.UnInitialize();
    }
}
