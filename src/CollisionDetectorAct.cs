using UnityEngine;

/// <summary>
/// 碰撞检测: passes the physics messages that Unity sends to the sheep's GameObject on to the
/// entity's collision and trigger events, where BaseCollisionAct steps listen. It passes nothing
/// before Initialize or after UnInitialize.
/// </summary>
public class CollisionDetectorAct : MonoBehaviour, IInitializeAct, IUnInitializeAct
{
    private SheepActorEntity _ownerSheepActorEntity;

    public void Initialize(IEntity entity)
    {
        _ownerSheepActorEntity = (SheepActorEntity)entity;
    }

    public void UnInitialize()
    {
        _ownerSheepActorEntity = null;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (_ownerSheepActorEntity != null && _ownerSheepActorEntity.OnCollisionEnterEvents != null)
        {
            _ownerSheepActorEntity.OnCollisionEnterEvents(collision);
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (_ownerSheepActorEntity != null && _ownerSheepActorEntity.OnCollisionExitEvents != null)
        {
            _ownerSheepActorEntity.OnCollisionExitEvents(collision);
        }
    }

    private void OnTriggerEnter(Collider otherCollider)
    {
        if (_ownerSheepActorEntity != null && _ownerSheepActorEntity.OnTriggerEnterEvents != null)
        {
            _ownerSheepActorEntity.OnTriggerEnterEvents(otherCollider);
        }
    }

    private void OnTriggerExit(Collider otherCollider)
    {
        if (_ownerSheepActorEntity != null && _ownerSheepActorEntity.OnTriggerExitEvents != null)
        {
            _ownerSheepActorEntity.OnTriggerExitEvents(otherCollider);
        }
    }
}
