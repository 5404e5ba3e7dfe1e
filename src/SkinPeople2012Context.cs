/*
 * Creates the GameObject pool for character 2012: fetches its PlayerCharacterDefine, loads that
 * resource synchronously by ResID, and registers a pool starting at one instance, capped at two,
 * kept across scene loads.
 */
using UnityEngine;
using DataBase;
using Umbrace.Unity.PurePool;
public class SkinPeople2012Context : Context<SkinPeople2012Entity, PlayerCharacterDefine, SkinPeople2012Context>
{
    public int CharacterId = 2012;

    public override void InitializeGoPool()
    {
        // Must come first, because the settings' Source reads ObjectData.ResID.
        ObjectData = GameKernel.GetBinData().GetPlayerCharacterDefineById(CharacterId);


        var _pManager = GameObjectPoolManager.Instance;
        var _poolSettings = new GameObjectPoolSettings
        {
            Source = GameKernel.GetResourceMgr().LoadResSyncMemory(ObjectData.ResID),
            InitialSize = 1,
            MaximumSize = 2,
            InitialiseOnStart = true,
            DontDestroyOnLoad = true
        };
        GoPool = _pManager.CreatePool(_poolSettings, GameObjectPoolManager.Instance.gameObject, true, "SKinPeople2012SheepPool");
    }

}
