using DG.Tweening;
using FMOD.Studio;
using FMODUnity;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Responsible for play fmx sound in the project.
/// You can write your file path as a variable in the class body.
/// </summary>
public class AudioMgr : IInitializeable
{
    #region bus path
    public const string BUS_MUSIC = "bus:/Music";
    public const string BUS_SFX = "bus:/SFX";
    public const string BUS_UI = "bus:/UI";
    #endregion

    /// <summary>
    /// When call method StartAudioEvent(), add the event instance to the list for managing it.
    /// </summary>
    List<EventInstance> eventList;

    /// <summary>
    /// Clear the former position of the listener.
    /// </summary>
    Vector3 listenerPos;

    /// <summary>
    /// Play a fmod event on a specific position.
    /// </summary>
    /// <param name="eventPath">Event path in fmx studio.</param>
    /// <param name="position">Position of the event.</param>

    public void PlayAudioOneShot(string eventPath,Vector3 position = new Vector3())
    {
        // 将2D事件映射到3D坐标
        RuntimeManager.PlayOneShot(eventPath,position);
    }

    /// <summary>
    /// One-shots are not added to eventList, so ReleaseAllEvents cannot stop them; only
    /// PauseAllEvents reaches them.
    /// </summary>
    public void PlayAudioOneShotAttached(string eventPath,GameObject gameObject)
    {
        RuntimeManager.PlayOneShotAttached(eventPath, gameObject);
    }

    /// <summary>
    ///  Call fmod event instance start() method on a specific position.
    /// </summary>
    /// <param name="eventPath">Event path in fmx studio.</param>
    /// <param name="position">Position of the event.</param> 
    /// 在一个特定的坐标上开始播放音频
    public void StartAudioEvent(string eventPath, Vector3 position = new Vector3())
    {
        EventInstance eventInstance;

        // 创建事件文件位置的实例
        eventInstance = RuntimeManager.CreateInstance(eventPath);

        // The position is set before start so the event begins sounding there; the default
        // argument places it at the world origin.
        eventInstance.set3DAttributes(RuntimeUtils.To3DAttributes(position));

        // 开始播放
        eventInstance.start();

        // 添加到管理数组
        eventList.Add(eventInstance);

    }

    /// <summary>
    /// Call fmod event instance start() method and use it while the station of gameobject is always changing.
    /// </summary>
    /// <param name="eventPath">Event path in fmx studio.</param>
    /// <param name="gameObject">The event will be attached on this gameobject.</param>
    /// 在一个物体上开始播放音频
    public void StartAudioEventAttached(string eventPath, GameObject gameObject)
    {
        EventInstance eventInstance;

        // 创建事件文件位置的实例
        eventInstance = RuntimeManager.CreateInstance(eventPath);

        // 绑定音频物体到Instance
        RuntimeManager.AttachInstanceToGameObject(eventInstance, gameObject.transform, gameObject.GetComponent<Rigidbody>());

        // 开始播放
        eventInstance.start();

        eventList.Add(eventInstance);
    }

    /// <summary>
    /// 暂停/播放所有音效
    /// </summary>
    /// <param name="paused"></param>
    public void PauseAllEvents(bool paused)
    {
        // The empty-list check only logs; the pause still applies to every FMOD event, including
        // one-shots outside the list.
        if (eventList.Count == 0)
            Debug.Log("[AudioMgr]There is no event to pause.");
        RuntimeManager.PauseAllEvents(paused);
    }

    /// <summary>
    /// 暂停/播放包含某个事件的总线
    /// </summary>
    /// <param name="busPath"></param>
    /// <param name="paused"></param>
    /// BUS_MUSIC,BUS_SFX,BUS_UI
    public void PauseAudioBus(string busPath, bool paused)
    {
        // Expects a full bus path such as the BUS_ constants above.
        var bus = RuntimeManager.GetBus(busPath);
        bus.setPaused(paused);
    }

    /// <summary>
    /// 手动停止并释放管理器中的所有事件
    /// </summary>
    public void ReleaseAllEvents()
    {
        if (eventList.Count == 0)
            Debug.Log("[AudioMgr]There is no event to release.");
        // 停止在管理器上绑定的所有事件
        for (int i = 0; i < eventList.Count; i++)
        {
            // In FMOD, release is deferred until the instance stops, so calling stop afterwards
            // still fades the sound out before it is freed.
            eventList[i].release();
            eventList[i].stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        }
        eventList.Clear();
    }
    /// <summary>
    /// 设置全局音量
    /// </summary>
    /// <param name="volume"></param>
    public void SetGlobalSfxVolume(float volume)
    {
        // The VCA path is fixed here; the volume is a linear gain where 0 is silent and 1 is full
        // level.
        var vca = FMODUnity.RuntimeManager.GetVCA("vca:/SFX");
        vca.setVolume(volume);
    }

    /// <summary>
    /// 设置全局音量
    /// </summary>
    /// <param name="volume"></param>
    public void SetGlobalMusicVolume(float volume)
    {
        var vca = FMODUnity.RuntimeManager.GetVCA("vca:/Music");
        vca.setVolume(volume);
    }

    #region IInitializeable implementation

    /// <summary>
    /// Initialize the manager.
    /// </summary>
    public void Initialize()
    {
        // eventList exists only after this call; the Start, Pause and Release methods throw on a
        // null list if used earlier.
        eventList = new List<EventInstance>();
        Debug.Log("AudioMgr initialized.");
    }

    /// <summary>
    /// Destroy the manager.
    /// </summary>
    public void UnInitialize()
    {
    }

    #endregion
}
