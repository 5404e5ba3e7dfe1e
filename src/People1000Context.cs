/*
 * Creates the object pool for character 1000 by looking up its definition, loading its resource
 * synchronously and registering the pool.
 */
using DataBase;
using Umbrace.Unity.PurePool;

/// <summary>
/// 上下文类：路人甲。
/// 管理路人甲的资源路径，Game游戏对象池等。
/// </summary>
public class People1000Context : Context<People1000Entity, PlayerCharacterDefine, People1000Context>
{
    public int CharacterId = 1000;
    public People1000Context()
    {
    }

    public override void InitializeGoPool()
    {
        // Must run before the pool is built, because the pool's source reads ObjectData.ResID.
        this.ObjectData = GameKernel.GetBinData().GetPlayerCharacterDefineById( CharacterId );
        // Pool settings: 300 initial instances, maximum 1000, kept across scene loads.
        GoPool = GameObjectPoolManager.Instance.CreatePool( new GameObjectPoolSettings {
            Source = GameKernel.GetResourceMgr().LoadResSyncMemory( ObjectData.ResID ),
            InitialSize = 300,
            MaximumSize = 1000,
            InitialiseOnStart = true,
            DontDestroyOnLoad = true,
        },GameObjectPoolManager.Instance.gameObject, true, "People1000SheepPool" );
    }
}
