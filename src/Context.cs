/*
 * A per-type singleton component that spawns pooled entities, tracks the live ones and forwards
 * Unity's per-frame callbacks to them. CreateEntity takes a GameObject from GoPool, whose acquire
 * event attaches and prepares the entity component, then records the entity and subscribes to its
 * destroy event. When an entity is destroyed, OnDestroyEntity removes it and queues it, and the
 * next Update returns its GameObject to the pool. The live list and a lazily rebuilt array
 * snapshot of it are shared by every loop; any add or remove voids the snapshot.
 */
using Umbrace.Unity.PurePool;
using System.Collections.Generic;
using UnityEngine;

public class Context<TEntity, TObjectData, TContext> : MonoBehaviour, IContext<TEntity, TObjectData>, IContext
    where TEntity : MonoBehaviour, IActorEntity<TObjectData>
    where TObjectData : class, new()
    where TContext : MonoBehaviour, IContext
{
    /// <summary>
    /// Static fields are per closed generic type, so each TContext gets its own lazily created
    /// instance.
    /// </summary>
    private static TContext _instance;
    private GameObjectPool _goPool;
    private List<TEntity> _entities = new List<TEntity>();
    /// <summary>
    /// Removed entities wait here until the next Update hands their GameObjects back to the pool.
    /// </summary>
    private List<TEntity> _waitToReleaseEntity = new List<TEntity>();
    /// <summary>
    /// Null means stale; GetEntities rebuilds it on demand.
    /// </summary>
    private TEntity[] _entitiesCache;
    /// <summary>
    /// One delegate instance is kept so the same one is added to every entity's event.
    /// </summary>
    private ActorEntityEvent _cachedDestroyActorEntity;

    public static TContext Instance
    {
        get
        {
            // Unity's null check also matches a destroyed object, so a fresh host is built if the
            // old one was destroyed.
            if(_instance == null)
            {
                var go = new GameObject(typeof(TContext).Name);
                _instance = go.AddComponent<TContext>();
                DontDestroyOnLoad(go);
            }

            return _instance;
        }
    }

    public int Count {
        get
        {
            return _entities.Count;
        }
    }

    public GameObjectPool GoPool
    {
        get
        {
            return _goPool;
        }
        set
        {
            _goPool = value;
            _goPool.ObjectAcquiredEvent.AddListener(OnObjectAcquire);
            _cachedDestroyActorEntity = OnDestroyEntity;
        }
    }

    public virtual void InitializeGoPool()
    {

    }

    /// <summary>
    /// Reused pool objects already carry the component, so OnCreate and the ObjectData assignment
    /// happen once per GameObject, while OnActorAcquire runs on every acquire.
    /// </summary>
    private void OnObjectAcquire(GameObject go)
    {
        TEntity entity = go.GetComponent<TEntity>();
        if(!entity)
        {
            entity = go.AddComponent<TEntity>();
            entity.ObjectData = ObjectData;
            entity.OnCreate();
        }
        entity.OnActorAcquire();
    }

    public TEntity CreateEntity(Vector3 pos, Vector3 rotate)
    {
        if(_goPool == null)
        {
            // The base version does nothing, so GoPool must already be assigned or be assigned by
            // an override here.
            InitializeGoPool();
        }
        var go = _goPool.Acquire();
        go.transform.position = pos;
        go.transform.eulerAngles = rotate;
        // Relies on OnObjectAcquire having added the component during Acquire.
        TEntity entity = go.GetComponent<TEntity>();
        _entities.Add(entity);
        _entitiesCache = null;
        entity.OnDestroyEntity += _cachedDestroyActorEntity;
        return entity;
    }

    public TObjectData ObjectData
    {
        get;
        set;
    }

    public void DestroyAllEntities()
    {
        TEntity[] entities = GetEntities();
        for(int i=0;i<entities.Length;++i)
        {
            // Iterates a snapshot because each Destroy can remove entries from the list through
            // OnDestroyEntity.
            entities[i].Destroy();
        }
        _entities.Clear();
    }

    public bool HasEntity(TEntity entity)
    {
        return _entities.Contains(entity);
    }

    /// <summary>
    /// Repeated calls with no add or remove return the same array, so callers share it and must not
    /// change it.
    /// </summary>
    public TEntity[] GetEntities()
    {
        if(_entitiesCache == null)
        {
            _entitiesCache = new TEntity[_entities.Count];
            _entities.CopyTo(_entitiesCache);
        }
        return _entitiesCache;
    }

    private void OnDestroyEntity(IActorEntity entity)
    {
        TEntity tEntity = (TEntity)entity;
        bool isSucc = _entities.Remove(tEntity);
        // An entity not in the list, for example one destroyed twice, is logged and not queued
        // again.
        if(!isSucc)
        {
            Debug.LogError("实体移除失败,集合中未包含该实体");
            return;
        }
        _entitiesCache = null;
        entity.OnActorRelease();
        _waitToReleaseEntity.Add(tEntity);

        tEntity.UnInitialize();
    }

    public void Reset()
    {
        DestroyAllEntities();
    }

    protected virtual void Update()
    {
        if(_entities.Count > 0)
        {
            // A snapshot, so an entity destroyed during the loop does not shift the next one out.
            TEntity[] entities = GetEntities();
            for(int i=0;i<entities.Length;++i)
            {
                entities[i].OnUpdate();
            }
        }
        // Each queued entity gets one last OnUpdate before its GameObject goes back to the pool;
        // the queue is then emptied.
        if(_waitToReleaseEntity.Count > 0)
        {
            for(int i=0;i<_waitToReleaseEntity.Count;++i)
            {
                _waitToReleaseEntity[i].OnUpdate();
                _goPool.Release(_waitToReleaseEntity[i].gameObject);
            }
            _waitToReleaseEntity.Clear();
        }
    }

    protected virtual void FixedUpdate()
    {
        if(_entities.Count > 0)
        {
            TEntity[] entities = GetEntities();
            for(int i=0;i<entities.Length;++i)
            {
                entities[i].OnFixedUpdate();
            }
        }
    }

    protected virtual void LateUpdate()
    {
        if(_entities.Count > 0)
        {
            TEntity[] entities = GetEntities();
            for(int i=0;i<entities.Length;++i)
            {
                entities[i].OnLateUpdate();
            }
        }
    }
}
