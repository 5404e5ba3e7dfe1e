using UnityEngine;

/// <summary>
/// 资源管理: loads prefabs, UI forms, assets and table files from Resources. Bound first by
/// GameKernel, so the other services can load through it.
/// </summary>
public class ResourceMgr : IInitializeable
{
    public void Initialize()
    {
        Debug.Log("ResourceMgr initialized.");
    }

    /// <summary>
    /// The prefab of a resource id, by the path that DataConfig_ResConfig gives it. The prefab
    /// itself is returned, not a copy, so it can serve as a pool's source. Null if the id or the
    /// prefab is missing.
    /// </summary>
    public GameObject LoadResSyncMemory(int resId)
    {
        DataBase.ResConfigDefine resConfig = GameKernel.GetBinData().GetResConfigById(resId);
        if (resConfig == null)
        {
            Debug.LogError("ResourceMgr: no ResConfig for id " + resId);
            return null;
        }

        GameObject prefab = Resources.Load<GameObject>(resConfig.Path);
        if (prefab == null)
        {
            Debug.LogError("ResourceMgr: no prefab at " + resConfig.Path + " for id " + resId);
        }
        return prefab;
    }

    /// <summary>
    /// A new instance of a UI form, by the path that DataConfig_UIPath gives the form id. Null if
    /// the id or the prefab is missing.
    /// </summary>
    public GameObject LoadUiSync(int formId)
    {
        DataBase.UIPathDefine uiPath = GameKernel.GetBinData().GetUiPathById(formId);
        if (uiPath == null)
        {
            Debug.LogError("ResourceMgr: no UIPath for form id " + formId);
            return null;
        }

        GameObject prefab = Resources.Load<GameObject>(uiPath.Path);
        if (prefab == null)
        {
            Debug.LogError("ResourceMgr: no UI prefab at " + uiPath.Path + " for form id " + formId);
            return null;
        }
        return Object.Instantiate(prefab);
    }

    /// <summary>
    /// Any asset under Resources by its path (without extension); null if missing.
    /// </summary>
    public T LoadNormalObjSync<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    /// <summary>
    /// The bytes of a table or config file under Resources. Resources paths carry no extension,
    /// so ext only names the file in the error. Null if missing.
    /// </summary>
    public byte[] LoadConfigFile(string path, string ext)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(path);
        if (textAsset == null)
        {
            Debug.LogError("ResourceMgr: no config file " + path + "." + ext);
            return null;
        }
        return textAsset.bytes;
    }
}
