/*
 * Declares a native key-value store for ints, floats and strings. Getters take a default value,
 * and each setter and deleteKey carries a flush flag, while flush can also be called on its own.
 */
namespace ixdador
{
    using System.Runtime.InteropServices;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    internal class GamePreferences_native {
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern int ixdador_GamePreferences_getInt(string key, int defaultValue);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GamePreferences_setInt(string key, int value, bool flush);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern float ixdador_GamePreferences_getFloat(string key, float defaultValue);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GamePreferences_setFloat(string key, float value, bool flush);
        /// <summary>
        /// getString also takes a Utils.CreateStringDelegate, whose implementation returns its
        /// argument unchanged.
        /// </summary>
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern string ixdador_GamePreferences_getString
            (string key, string defaultValue, Utils.CreateStringDelegate stringDelegate);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GamePreferences_setString(string key, string value, bool flush);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GamePreferences_flush();
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern bool ixdador_GamePreferences_hasKey(string key);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_GamePreferences_deleteKey(string key, bool flush);
    }
}
