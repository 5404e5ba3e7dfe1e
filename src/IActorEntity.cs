/// <summary>
/// Raised with the entity that asks to be destroyed; its Context takes it out and pools it.
/// </summary>
public delegate void ActorEntityEvent(IActorEntity entity);

/// <summary>
/// 行为实体的接口 without its data type: the calls a Context makes on the entities it pools.
/// </summary>
public interface IActorEntity : IEntity
{
    /// <summary>
    /// Called once per GameObject, when the pool first hands it out.
    /// </summary>
    void OnCreate();

    /// <summary>
    /// Called each time the pool hands the GameObject out.
    /// </summary>
    void OnActorAcquire();

    /// <summary>
    /// Called when the entity leaves its Context, before it goes back to the pool.
    /// </summary>
    void OnActorRelease();

    /// <summary>
    /// Asks the owner to destroy this entity (raises OnDestroyEntity).
    /// </summary>
    void Destroy();
}
