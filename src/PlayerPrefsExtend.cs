using UnityEngine;

/// <summary>
/// Keeps whole objects in PlayerPrefs, each as a JSON string under its key.
/// </summary>
public static class PlayerPrefsExtend
{
    /// <summary>
    /// Writes obj's public fields as JSON under key and saves PlayerPrefs at once.
    /// </summary>
    public static void Save(string key, object obj)
    {
        PlayerPrefs.SetString(key, JsonUtility.ToJson(obj));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The object saved under key, or null (default) when nothing is saved there.
    /// </summary>
    public static T GetValue<T>(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return default(T);
        }
        return JsonUtility.FromJson<T>(PlayerPrefs.GetString(key));
    }
}
