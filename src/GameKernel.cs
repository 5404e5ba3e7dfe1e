/*
 * Creates the game's services, fixes their order and drives their lifecycle from a single object
 * that survives scene loads. Create builds the host and calls DoCreate, which binds ResourceMgr,
 * DataCenter and AudioMgr into a ServiceContainer and builds one ordered list for each of the
 * initialize, update, late update and fixed update interfaces. It then calls Initialize on each
 * service in list order, and Unity's frame callbacks walk the other lists. Static getters read
 * services from the container, caching the three managers and ResBinData in static fields.
 */
using ixdador;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏Service
/// </summary>
public sealed class GameKernel : MonoBehaviour
{
    /// <summary>
    /// Set only by Create; every getter below returns null until then.
    /// </summary>
    public static GameKernel Instance = null;

    private const string GameKernelGoName = "GameKernel";

    private static ResourceMgr _resourceMgr;
    private static AudioMgr _audioMgr;
    private static DataCenter _dataCenter;
    private static ResBinData _resBinData;

    // Ordered initializeable service
    IList<IInitializeable> _orderedInitializeableList = new List<IInitializeable>();

    // Ordered updateable service
    IList<IUpdateable> _orderedUpdateableList = new List<IUpdateable>();

    // Ordered lateupdateable service
    IList<ILateUpdateable> _orderedLateUpdateableList = new List<ILateUpdateable>();

    // Ordered dixedUpdateable service
    IList<IFixedUpdateable> _orderedFixedUpdateableList = new List<IFixedUpdateable>();

    /// <summary>
    /// Holds the bound service instances that every ordered list is built from.
    /// </summary>
    readonly ServiceContainer _serviceContainer = new ServiceContainer();


    //service创建顺序
    readonly List<System.Type> _inializeablesOrder = new List<System.Type>();
    /// <summary>
    /// Types listed in these lists come first in the matching ordered list; any other service
    /// follows.
    /// </summary>
    readonly List<System.Type> _updateablesOrder = new List<System.Type>();
    readonly List<System.Type> _lateupdateablesOrder = new List<System.Type>();
    readonly List<System.Type> _fixedupdateablesOrder = new List<System.Type>();

    /// <summary>
	/// 执行Service Start
	/// </summary>
	private void DoCreate()
    {

        //加载顺序:Resource => Data => Audio

        CreateAllService();

        // The lists must be built before the Initialize loop below reads the first one.
        SortServiceInOrder(_inializeablesOrder, ref _orderedInitializeableList);
        SortServiceInOrder(_updateablesOrder, ref _orderedUpdateableList);
        SortServiceInOrder(_lateupdateablesOrder, ref _orderedLateUpdateableList);
        SortServiceInOrder(_fixedupdateablesOrder, ref _orderedFixedUpdateableList);

        /// call initializeable first by order
        for (int i = 0; i < _orderedInitializeableList.Count; i++)
        {
            _orderedInitializeableList[i].Initialize();
        }

        RegisterEvent();
    }

    void CreateAllService()
    {
        IServiceLocator sl = _serviceContainer;
        sl.BindService(new ResourceMgr());
        sl.BindService(new DataCenter());
        sl.BindService(new AudioMgr());
    }


    /// <summary>
    /// First adds the listed types in order, throwing if one is not bound or does not implement T,
    /// since the as cast yields null in both cases. Then it appends every other bound service that
    /// implements T, in container order, with Contains preventing duplicates. For example, with the
    /// order list [AudioMgr] and T set to IInitializeable, AudioMgr comes first, followed by any
    /// other bound services that implement IInitializeable. A service that does not implement T is
    /// simply left out.
    /// </summary>
    private void SortServiceInOrder<T>(IList<System.Type> orderList, ref IList<T> resList) where T : class
    {
        resList.Clear();
        foreach (System.Type type in orderList)
        {
            T service = _serviceContainer.GetService(type) as T;
            if (service != null)
            {
                resList.Add(service);
            }
            else
            {
                throw new System.Exception(
                    string.Format("TypeError in specified service order list: {0} is not of type {1}", type, typeof(T))
                    );
            }
        }

        foreach (object serviceInstance in _serviceContainer.AllServices)
        {
            T service = serviceInstance as T;
            if (service != null && !resList.Contains(service))
            {
                resList.Add(service);
            }
        }
    }

    void RegisterEvent()
    { }

    void UnRegisterEvent()
    { }

    void Update()
    {
        /// call update
        for (int i = 0; i < _orderedUpdateableList.Count; i++)
        {
            _orderedUpdateableList[i].Update();
        }

        // The exit prompt opens only when GameApi.isExitGame returns true, and the game quits only
        // if the callback confirms.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("退出游戏");

            bool bCondition = GameApi.isExitGame();

            if (bCondition)
            {
                GameApi.openExitGame((isConfirmExit) =>
                {
                    if (isConfirmExit)
                    {
                        Application.Quit();
                    }
                });
            }
        }
    }

    void LateUpdate()
    {
        /// call lateupdate
        for (int i = 0; i < _orderedLateUpdateableList.Count; i++)
        {
            _orderedLateUpdateableList[i].LateUpdate();
        }
    }

    void FixedUpdate()
    {
        /// call fixedupdate
        for (int i = 0; i < _orderedFixedUpdateableList.Count; i++)
        {
            _orderedFixedUpdateableList[i].FixedUpdate();
        }
    }

    void OnApplicationQuit()
    {
    }

    /// <summary>
    /// 创建Service
    /// </summary>
    public static void Create()
    {
        // The SDK's main-thread dispatcher and crash reports start with the game, on the main thread.
        SdkLoader.init();
        Instance = new GameObject(GameKernelGoName).AddComponent<GameKernel>();
        DontDestroyOnLoad(Instance.gameObject);
        Instance.DoCreate();
    }

    public static Coroutine StartMonoCoroutine(IEnumerator routine)
    {
        // Returns null when no kernel exists, so callers must handle a null coroutine.
        if (Instance)
        {
            return Instance.StartCoroutine(routine);
        }
        return null;
    }
    public static void StopMonoCoroutine(Coroutine routine)
    {
        if (Instance)
        {
            Instance.StopCoroutine(routine);
        }
    }

    #region 各种service获取接口
    /// <summary>
    /// Unlike the typed getters below, this result is not cached, so the container is queried on
    /// every call.
    /// </summary>
    public static T Get<T>() where T : class
    {
        if (Instance == null) { return default(T); }
        return Instance._serviceContainer.GetService<T>();
    }

    public static ResourceMgr GetResourceMgr()
    {
        if (Instance == null) { return null; }
        // A successful lookup is cached; a null result is looked up again on the next call.
        return (_resourceMgr == null) ? _resourceMgr = Instance._serviceContainer.GetService<ResourceMgr>() : _resourceMgr;
    }

    public static AudioMgr GetAudioMgr()
    {
        if (Instance == null) { return null; };
        return (_audioMgr == null) ? _audioMgr = Instance._serviceContainer.GetService<AudioMgr>() : _audioMgr;
    }

    public static DataCenter GetDataCenter()
    {
        if (Instance == null) { return null; }
        return (_dataCenter == null) ? _dataCenter = Instance._serviceContainer.GetService<DataCenter>() : _dataCenter;
    }

    public static ResBinData GetBinData()
    {
        if (Instance == null) { return null; }
        // Goes through DataCenter's own lazy build, so both the DataCenter and its ResBinData are
        // created on first use.
        return (_resBinData == null) ? _resBinData = GetDataCenter().GetResBinData() : _resBinData;
    }
    #endregion


}
