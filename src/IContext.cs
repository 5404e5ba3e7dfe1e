using UnityEngine;

/// <summary>
/// A Context without its entity and data types: the live entity count and clearing them.
/// </summary>
public interface IContext
{
    int Count { get; }

    void DestroyAllEntities();

    void Reset();
}

/// <summary>
/// A Context that makes TEntity objects, each carrying the shared TObjectData.
/// </summary>
public interface IContext<TEntity, TObjectData>
    where TEntity : IActorEntity<TObjectData>
    where TObjectData : class, new()
{
    TObjectData ObjectData { get; set; }

    TEntity CreateEntity(Vector3 pos, Vector3 rotate);

    bool HasEntity(TEntity entity);

    TEntity[] GetEntities();
}
