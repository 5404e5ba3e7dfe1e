/*
 * Creates the GameObject pool for character 1010 from the resource that character's definition
 * names.
 */
using Core;
using UnityEngine;
using DataBase;
using Umbrace.Unity.PurePool;

public class People1010Context : Context<People1010Entity, PlayerCharacterDefine, People1010Context>
{
    public int CharacterId = 1010;
    public override void InitializeGoPool()
    {
        // The lookup comes first because the pool's Source needs ObjectData.ResID. The pool
        // prefills 200 objects on start, caps at 500 and is kept across scene loads.
        ObjectData = GameKernel.GetBinData().GetPlayerCharacterDefineById(CharacterId);
        var gameObjectPoolManager = (GameObjectPoolManager.Instance);

        var settings = new GameObjectPoolSettings
        {
            Source = GameKernel.GetResourceMgr().LoadResSyncMemory(ObjectData.ResID),
            InitialSize = 200,
            MaximumSize = 500,
            InitialiseOnStart = true,
            DontDestroyOnLoad = true
        };

        GoPool = gameObjectPoolManager.CreatePool(settings, GameObjectPoolManager.Instance.gameObject, true, "People1010Pool", null, null);
    }
}
