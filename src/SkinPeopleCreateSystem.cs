/*
 * Builds and hands out the selectable head characters. Initialize creates and then destroys all
 * entities in each People1001–1012 context, and finds the birth point and AI point path by tag. It
 * creates one head per SkinPeople2001–2012 context, parked at (1000, 1000, 1000) and keyed by that
 * context's CharacterId, then listens for select and start messages and builds a shared effect
 * pool. A select message moves the chosen head to the birth point and anchors the camera on it. A
 * start message hands that head, plus up to seven unused heads as AI, to RuntimeData and sets
 * their move states. The IsUse flag on each head marks which heads are taken.
 */
using System.Collections.Generic;
using DataBase;
using UnityEngine;

public class SkinPeopleCreateSystem : LogicSystemEntity
{
    public GameObject BirthPoint;

    /// <summary>
    /// Parking spot for heads that are not in play; the same coordinates are also written literally
    /// elsewhere in this class.
    /// </summary>
    public Vector3 InitVector3 = new Vector3(1000f, 1000f, 1000f);

    public PointPath AIPoint;

    /// <summary>
    /// Static, so every instance shares it, and each Initialize call replaces it.
    /// </summary>
    public static Umbrace.Unity.PurePool.GameObjectPool EffectGoPool;

    /// <summary>
    /// Replaced wholesale in Initialize; the key is the character id that a select message carries.
    /// </summary>
    public Dictionary<int, HeadSheepActorEntity> _AllHeadSheepActorEntities =
        new Dictionary<int, HeadSheepActorEntity>();

    public HeadSheepActorEntity CurSelectPlayer;

    public override void Initialize(IEntity entity = null)
    {
        InitPeople();
        // Both tagged objects must be in the loaded scene: FindGameObjectWithTag returns null when
        // none exists, and the GetComponent call below would then throw.
        BirthPoint = GameObject.FindGameObjectWithTag("BirthPoint");
        AIPoint = GameObject.FindGameObjectWithTag("AiPoint").GetComponent<PointPath>();
        // Creates one head per skin context, each at the parking spot with zero rotation. Two
        // contexts sharing a CharacterId would make the collection initializer's Add throw
        // ArgumentException.
        _AllHeadSheepActorEntities = new Dictionary<int, HeadSheepActorEntity>()
        {
            {
                Context<SkinPeople2001Entity, PlayerCharacterDefine, SkinPeople2001Context>.Instance.CharacterId,
                (HeadSheepActorEntity) Context<SkinPeople2001Entity, PlayerCharacterDefine, SkinPeople2001Context>
                    .Instance
                    .CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero)
            },
            {
                Context<SkinPeople2002Entity, PlayerCharacterDefine, SkinPeople2002Context>.Instance.CharacterId,
                (HeadSheepActorEntity) Context<SkinPeople2002Entity, PlayerCharacterDefine, SkinPeople2002Context>
                    .Instance
                    .CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero)
            },
            {
                Context<SkinPeople2003Entity, PlayerCharacterDefine, SkinPeople2003Context>.Instance.CharacterId,
                (HeadSheepActorEntity) Context<SkinPeople2003Entity, PlayerCharacterDefine, SkinPeople2003Context>
                    .Instance
                    .CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero)
            },
            {
                Context<SkinPeople2004Entity, PlayerCharacterDefine, SkinPeople2004Context>.Instance.CharacterId,
                (HeadSheepActorEntity) Context<SkinPeople2004Entity, PlayerCharacterDefine, SkinPeople2004Context>
                    .Instance
                    .CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero)
            },
            {
                Context<SkinPeople2005Entity, PlayerCharacterDefine, SkinPeople2005Context>.Instance.CharacterId,
                (HeadSheepActorEntity) Context<SkinPeople2005Entity, PlayerCharacterDefine, SkinPeople2005Context>
                    .Instance
                    .CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero)
            },
            {
                Context<SkinPeople2006Entity, PlayerCharacterDefine, SkinPeople2006Context>.Instance.CharacterId,
                (HeadSheepActorEntity) Context<SkinPeople2006Entity, PlayerCharacterDefine, SkinPeople2006Context>
                    .Instance
                    .CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero)
            },
            {
                Context<SkinPeople2007Entity, PlayerCharacterDefine, SkinPeople2007Context>.Instance.CharacterId,
                (HeadSheepActorEntity) Context<SkinPeople2007Entity, PlayerCharacterDefine, SkinPeople2007Context>
                    .Instance
                    .CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero)
            },
            {
                Context<SkinPeople2008Entity, PlayerCharacterDefine, SkinPeople2008Context>.Instance.CharacterId,
                (HeadSheepActorEntity) Context<SkinPeople2008Entity, PlayerCharacterDefine, SkinPeople2008Context>
                    .Instance
                    .CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero)
            },
            {
                Context<SkinPeople2009Entity, PlayerCharacterDefine, SkinPeople2009Context>.Instance.CharacterId,
                (HeadSheepActorEntity) Context<SkinPeople2009Entity, PlayerCharacterDefine, SkinPeople2009Context>
                    .Instance
                    .CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero)
            },
            {
                Context<SkinPeople2010Entity, PlayerCharacterDefine, SkinPeople2010Context>.Instance.CharacterId,
                (HeadSheepActorEntity) Context<SkinPeople2010Entity, PlayerCharacterDefine, SkinPeople2010Context>
                    .Instance
                    .CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero)
            },
            {
                Context<SkinPeople2011Entity, PlayerCharacterDefine, SkinPeople2011Context>.Instance.CharacterId,
                (HeadSheepActorEntity) Context<SkinPeople2011Entity, PlayerCharacterDefine, SkinPeople2011Context>
                    .Instance
                    .CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero)
            },
            {
                Context<SkinPeople2012Entity, PlayerCharacterDefine, SkinPeople2012Context>.Instance.CharacterId,
                (HeadSheepActorEntity) Context<SkinPeople2012Entity, PlayerCharacterDefine, SkinPeople2012Context>
                    .Instance
                    .CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero)
            }
        };
        // A select message must come before a start message, because StartRoleMove works on
        // CurSelectPlayer.
        MessageDispatcher.AddListener("SkinPeopleCrateSystem_SelectPlayerRole",
            CreateRoleToBirthPointById, true);
        MessageDispatcher.AddListener("SkinPeopleCrateSystem_StartPlayerRole", StartRoleMove, true);

        // Pool of the "tonghua" effect prefab loaded from Resources: 100 objects are made when the
        // pool starts, it grows to at most 200, and it is kept across scene loads.
        var settings = new Umbrace.Unity.PurePool.GameObjectPoolSettings
        {
            Source = Resources.Load<GameObject>("Prefabs/Effect/tonghua"),
            InitialSize = 100,
            MaximumSize = 200,
            InitialiseOnStart = true,
            DontDestroyOnLoad = true
        };
        // The pool is created under the pool manager's own object and stored in the static field,
        // so other code reaches it through SkinPeopleCreateSystem.EffectGoPool.
        EffectGoPool = Umbrace.Unity.PurePool.GameObjectPoolManager.Instance.CreatePool(settings,
            Umbrace.Unity.PurePool.GameObjectPoolManager.Instance.gameObject, true, "EffectPool");
    }


    /// <summary>
    /// For each of People1001–1012, one entity is created at the parking spot and then every entity
    /// of that context is destroyed, so each context ends empty after having made one instance.
    /// </summary>
    private void InitPeople()
    {
        Context<People1001Entity, PlayerCharacterDefine, People1001Context>.Instance.CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero);
        Context<People1001Entity, PlayerCharacterDefine, People1001Context>.Instance.DestroyAllEntities();
        Context<People1002Entity, PlayerCharacterDefine, People1002Context>.Instance.CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero);
        Context<People1002Entity, PlayerCharacterDefine, People1002Context>.Instance.DestroyAllEntities();
        Context<People1003Entity, PlayerCharacterDefine, People1003Context>.Instance.CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero);
        Context<People1003Entity, PlayerCharacterDefine, People1003Context>.Instance.DestroyAllEntities();
        Context<People1004Entity, PlayerCharacterDefine, People1004Context>.Instance.CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero);
        Context<People1004Entity, PlayerCharacterDefine, People1004Context>.Instance.DestroyAllEntities();
        
        Context<People1005Entity, PlayerCharacterDefine, People1005Context>.Instance.CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero);
        Context<People1005Entity, PlayerCharacterDefine, People1005Context>.Instance.DestroyAllEntities();
        Context<People1006Entity, PlayerCharacterDefine, People1006Context>.Instance.CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero);
        Context<People1006Entity, PlayerCharacterDefine, People1006Context>.Instance.DestroyAllEntities();
        Context<People1007Entity, PlayerCharacterDefine, People1007Context>.Instance.CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero);
        Context<People1007Entity, PlayerCharacterDefine, People1007Context>.Instance.DestroyAllEntities();
        Context<People1008Entity, PlayerCharacterDefine, People1008Context>.Instance.CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero);
        Context<People1008Entity, PlayerCharacterDefine, People1008Context>.Instance.DestroyAllEntities();
        
        Context<People1009Entity, PlayerCharacterDefine, People1009Context>.Instance.CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero);
        Context<People1009Entity, PlayerCharacterDefine, People1009Context>.Instance.DestroyAllEntities();
        Context<People1010Entity, PlayerCharacterDefine, People1010Context>.Instance.CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero);
        Context<People1010Entity, PlayerCharacterDefine, People1010Context>.Instance.DestroyAllEntities();
        Context<People1011Entity, PlayerCharacterDefine, People1011Context>.Instance.CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero);
        Context<People1011Entity, PlayerCharacterDefine, People1011Context>.Instance.DestroyAllEntities();
        Context<People1012Entity, PlayerCharacterDefine, People1012Context>.Instance.CreateEntity(new Vector3(1000f, 1000f, 1000f), Vector3.zero);
        Context<People1012Entity, PlayerCharacterDefine, People1012Context>.Instance.DestroyAllEntities();
    }


    /// <summary>
    /// Returns null for an id with no head, since TryGetValue leaves the out value at its default.
    /// </summary>
    public HeadSheepActorEntity GetHeadSheepActorEntityById(int id)
    {
        _AllHeadSheepActorEntities.TryGetValue(id, out var entity);
        return entity;
    }

    private void CreateRoleToBirthPointById(IMessage message)
    {
        // message.Data must be a boxed int; any other type makes this cast throw.
        var roleId = (int) message.Data;
        // The previous head is disabled, freed by clearing IsUse so StartRoleMove can take it as
        // AI, and parked off the field.
        if (CurSelectPlayer != null)
        {
            CurSelectPlayer.IsEnable = false;
            CurSelectPlayer.IsUse = false;

            CurSelectPlayer.transform.position = InitVector3;
        }

        // An unknown id yields null here and the next line throws, so the id must be one of the
        // CharacterId keys. Selecting the same id again parks the head and then brings it straight
        // back.
        CurSelectPlayer = GetHeadSheepActorEntityById(roleId);
        CurSelectPlayer.transform.position = BirthPoint.transform.position;
        CurSelectPlayer.transform.rotation = BirthPoint.transform.rotation;
        CurSelectPlayer.IsEnable = true;
        // Setting IsUse to true keeps this head out of the AI pick in StartRoleMove.
        CurSelectPlayer.IsUse = true;

        // Points the camera rig's follow anchor and x-ray target at the new head.
        MonoSingleton<CameraCtrl>.Instance.SetPlayerAnchor(CurSelectPlayer.transform);
    }

    /// <summary>
    /// Handles the start message by rebuilding RuntimeData's opponent list from scratch around the
    /// current selection, so a select message must have set CurSelectPlayer first.
    /// </summary>
    private void StartRoleMove(IMessage message)
    {
        for(var i = 0; i < Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Count; i++) 
        {
        // Old opponents are parked and their rotation reset before the list is emptied; they keep
        // their IsUse flag. One the player has since chosen as their head stays at the birth point.
        if (Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i] == CurSelectPlayer) continue;
        Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].transform.position = new Vector3(1000f, 1000f, 1000f);
        Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].transform.rotation = Quaternion.identity;
        }
       
        // The list is emptied before the player is registered and new opponents are picked, so
        // only heads chosen below end up in it.
        Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Clear();
        CurSelectPlayer.InternalEntityMachine.ChangeState<AutoMoveAndTurnByJoyState>();

        // The name comes from the stored player data; RuntimeData's rank rows later copy it as
        // PlayerName.
        CurSelectPlayer.SheepName = GameKernel.GetDataCenter().PlayerData.userName;

        // RuntimeData reads this head for the player's rank row and for stopping and destroying
        // flocks.
        Singleton<RuntimeData>.Instance.PlayerHeadSheepActorEntity = CurSelectPlayer;

        // autoNames and AIPoint.PointList must each have at least as many entries as opponents
        // picked, which is at most maxAiCount.
        var autoNames = OwnUtility.GetAutoNames();
        var maxAiCount = 7;
        var aiCount = 0;

        foreach (var kvp in _AllHeadSheepActorEntities)
        {
            // Only heads with IsUse false are picked, which leaves out the selected player; the
            // dictionary's enumeration order decides which free heads are taken.
            if (!kvp.Value.IsUse)
            {
                kvp.Value.IsUse = true;
                // The name and the spawn point share an index: the first opponent gets
                // autoNames[0] and PointList[0], because aiCount is incremented before the point
                // is read with aiCount - 1.
                kvp.Value.SheepName = autoNames[aiCount];
                aiCount++;
                kvp.Value.transform.position = AIPoint.PointList[aiCount - 1].position;
                kvp.Value.IsEnable = true;
                Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Add(kvp.Value);
                // With all 12 heads free except the player's, 11 are candidates, so the loop stops
                // here after the seventh opponent.
                if (maxAiCount == aiCount)
                {
                    break;
                }
            }
        }

        // AI states are set only after every opponent has been named and placed.
        for (var i = 0; i < Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities.Count; i++)
        {
            Singleton<RuntimeData>.Instance.OtherHeadSheepActorEntities[i].InternalEntityMachine
                .ChangeState<AiMoveState>();
        }
    }

    private void EndRoleMove(IMessage message)
    {
    }

    private void StopRoleMove(IMessage message)
    {
    }
}
