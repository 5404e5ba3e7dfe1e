/*
 * Idle state: the animator is looked up once in Initialize, and each Enter fires its OnIdle
 * trigger. DestorySelfState switches a dead head sheep into this state.
 */
using StateMachine;
using UnityEngine;
using UnityEngine.AI;

public class NoneState : EntityState
{
    private Animator _animator;

    private SheepActorEntity _sheepActorEntity;

    private SphereCollider _sphereCollider;

    private  NavMeshAgent _navMeshAgent;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity)entity;
        if (_animator == null)
        {
            _animator = _sheepActorEntity.GetComponentInChildren<Animator>();
        }
    }

    public override void Enter()
    {
        base.Enter();
        _animator.SetTrigger("OnIdle");
    }
}
