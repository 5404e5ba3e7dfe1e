// Stand-in for the MonoSingleton<T> base (a MonoBehaviour singleton package): finds or makes the one component of T.
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    /// <summary>
    /// The live T found in the loaded scenes, or else a new GameObject named after T holding one,
    /// kept across scene loads. OnSingletonInit runs once, when a component becomes the instance.
    /// A destroyed instance (Unity's == null) is found or made again on the next access.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                T found = FindObjectOfType<T>();
                if (found == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    found = go.AddComponent<T>();
                }
                _instance = found;
                _instance.OnSingletonInit();
            }
            return _instance;
        }
    }

    public virtual void OnSingletonInit()
    {
    }

    protected virtual void OnDestroy()
    {
        if (ReferenceEquals(_instance, this))
        {
            _instance = null;
        }
    }
}
