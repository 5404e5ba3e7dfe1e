/*
 * Copies speed and acceleration from the sheep's data into its navigation agent on every Enter, so
 * data changed between entries takes effect the next time.
 */
using StateMachine;
using UnityEngine;
using UnityEngine.AI;

public class PeopleInitDataState : EntityState
{
    private SheepActorEntity _sheepActorEntity;

    private NavMeshAgent _navMeshAgent;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity)entity;
        _navMeshAgent = GetAct<NavMeshAgent>(_sheepActorEntity.gameObject);
    }

    public override void Enter()
    {
        base.Enter();
        _navMeshAgent.speed = _sheepActorEntity.ObjectData.Speed;
        _navMeshAgent.acceleration = _sheepActorEntity.ObjectData.Acceleration;
    }
}
