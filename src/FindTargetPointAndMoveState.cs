/*
 * Makes a free sheep wander. Enter enables its agent, collider and assimilation and picks a random
 * heading. OnUpdate moves it forward along that heading at its data speed, and a looping timer
 * picks a new heading every 5 seconds until Exit clears it.
 */
using StateMachine;
using Timers;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class FindTargetPointAndMoveState : EntityState
{
    private SphereCollider _sphereCollider;

    private FreeSheepAssimilation _assimilationAct;

    private NavMeshAgent _navMeshAgent;

    private SheepActorEntity _sheepActorEntity;

    private float _moveSpeed = 2f;

    private float times = 5f;

    private int _changeRotationTime;

    private float startTime;

    private Animator _animator;

    public override void Initialize(IEntity entity)
    {
        _sheepActorEntity = (SheepActorEntity)entity;
        _navMeshAgent = GetAct<NavMeshAgent>(_sheepActorEntity.gameObject);
        _sphereCollider = GetAct<SphereCollider>(_sheepActorEntity.gameObject);
        _assimilationAct = GetAct<FreeSheepAssimilation>(_sheepActorEntity.gameObject);
        // Both the translate speed and the agent speed come from ObjectData, replacing the default
        // of 2.
        _moveSpeed = _sheepActorEntity.ObjectData.Speed;
        _navMeshAgent.speed = _sheepActorEntity.ObjectData.Speed;
        _animator = _sheepActorEntity.GetComponentInChildren<Animator>(); 
    }

    public override void Enter()
    {
        _navMeshAgent.enabled = true;
        _sphereCollider.enabled = true;
        _assimilationAct.Initialize(_sheepActorEntity);

        // The integer overload of Random.Range excludes 360, which gives whole-degree headings
        // from 0 to 359.
        _sheepActorEntity.transform.rotation = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
        _animator.SetTrigger("OnMove");
        // The loop timer starts on each Enter, since Exit clears it.
        MonoSingleton<TimersManager>.Instance.SetLoopableTimer(this, times, ChangeMoveRotate);
    }

    public override void OnUpdate()
    {
        // Movement is in local space, so the sheep goes where it faces.
        _sheepActorEntity.transform.Translate(Vector3.forward * Time.deltaTime * _moveSpeed);
        if (_animator != null)
        {
            _animator.SetFloat("Speed", _moveSpeed);
        }
    }
    private void ChangeMoveRotate()
    {
        _sheepActorEntity.transform.rotation = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
    }

    public override void Exit()
    {
        // Cleared by its callback, which matches the loopable timer set in Enter.
        MonoSingleton<TimersManager>.Instance.ClearTimer(ChangeMoveRotate);
        _navMeshAgent.enabled = false;
        _sphereCollider.enabled = false;
        _assimilationAct.UnInitialize();
    }
}
