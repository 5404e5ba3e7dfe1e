/*
 * Holds until the Q key goes down, then switches the machine to AutoMoveAndTurnByJoyState.
 */
using StateMachine;
using UnityEngine;

public class WaitForMoveState:EntityState
{
    private CollisionDetectorAct _collisionDetectorAct;
    private SheepActorEntity _sheepActorEntity;

    public override void  Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity)entity;
        _collisionDetectorAct= GetAct<CollisionDetectorAct>(_sheepActorEntity.gameObject);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // GetKeyDown is true only in the frame the key is pressed, so the change happens once per
        // press.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Machine.ChangeState<AutoMoveAndTurnByJoyState>();
        }
    }
}
