/// <summary>
/// A Context without its entity and data types.
/// </summary>
public interface IContext
{
}

/// <summary>
/// A Context that makes TEntity objects, each carrying the shared TObjectData.
/// </summary>
public interface IContext<TEntity, TObjectData>
    where TEntity : IActorEntity<TObjectData>
    where TObjectData : class, new()
{
}
