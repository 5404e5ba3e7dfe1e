// Stand-in for the Singleton<T> base (a plain-class singleton package): one lazily made instance per type.
using System;
using UnityEngine;

public class Singleton<T> where T : Singleton<T>
{
    private static T _instance;

    /// <summary>
    /// Made on first access (a non-public parameterless constructor is allowed), then
    /// OnSingletonInit runs once. Cleared by EngineHost.Reset.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)Activator.CreateInstance(typeof(T), true);
                EngineHost.OnReset -= ClearInstance;
                EngineHost.OnReset += ClearInstance;
                _instance.OnSingletonInit();
            }
            return _instance;
        }
    }

    public virtual void OnSingletonInit()
    {
    }

    private static void ClearInstance()
    {
        _instance = null;
    }
}
