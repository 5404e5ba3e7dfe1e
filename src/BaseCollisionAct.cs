/*
 * Base component that gets the owning sheep entity's collision and trigger callbacks through that
 * entity's events. Initialize casts the entity to SheepActorEntity and subscribes the six virtual
 * handlers, and UnInitialize removes them. Subclasses override only the handlers they need.
 */
using UnityEngine;

public class BaseCollisionAct : MonoBehaviour, IInitializeAct, IUnInitializeAct
{
    protected SheepActorEntity SheepActorEntity;

    public virtual void Initialize(IEntity entity)
    {
        // The cast throws InvalidCastException if the entity is not a SheepActorEntity.
        SheepActorEntity = (SheepActorEntity)entity;
        RegisterCollisionEvents();
    }

    protected virtual void RegisterCollisionEvents()
    {
        // Calling Initialize twice subscribes each handler twice, so every event then calls it
        // twice, and each UnInitialize removes only one copy.
        SheepActorEntity.OnCollisionEnterEvents += OnCollisionEnter;
        SheepActorEntity.OnCollisionStayEvents += OnCollisionStay;
        SheepActorEntity.OnCollisionExitEvents += OnCollisionExit;

        SheepActorEntity.OnTriggerEnterEvents += OnTriggerEnter;
        SheepActorEntity.OnTriggerStayEvents += OnTriggerStay;
        SheepActorEntity.OnTriggerExitEvents += OnTriggerExit;
    }

    protected virtual void UnRegisterCollisionEvents()
    {
        SheepActorEntity.OnCollisionEnterEvents -= OnCollisionEnter;
        SheepActorEntity.OnCollisionStayEvents -= OnCollisionStay;
        SheepActorEntity.OnCollisionExitEvents -= OnCollisionExit;

        SheepActorEntity.OnTriggerEnterEvents -= OnTriggerEnter;
        SheepActorEntity.OnTriggerStayEvents -= OnTriggerStay;
        SheepActorEntity.OnTriggerExitEvents -= OnTriggerExit;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {

    }

    public virtual void OnCollisionStay(Collision collision)
    {

    }

    public virtual void OnCollisionExit(Collision collision)
    {

    }

    public virtual void OnTriggerEnter(Collider otherCollider)
    {

    }

    public virtual void OnTriggerStay(Collider otherCollider)
    {

    }

    public virtual void OnTriggerExit(Collider otherCollider)
    {

    }

    /// <summary>
    /// Until this runs, the entity's events keep a reference to this component and keep calling it.
    /// </summary>
    public virtual void UnInitialize()
    {
        UnRegisterCollisionEvents();
    }
}
