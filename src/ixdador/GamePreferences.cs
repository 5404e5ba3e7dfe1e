using UnityEngine;

namespace ixdador
{
    /// <summary>
    /// Static wrappers over a native key/value store. Values persist across sessions once they are
    /// flushed.
    /// </summary>
    public class GamePreferences
    {
        /// <summary>
        /// 获取整型map值
        /// </summary>
        /// <param name = "key">.</param>
        /// <param name = "defaultValue">获取不到时返回该默认值.</param>
        public static int getInt(string key, int defaultValue = 0)
        {
            return GamePreferences_native.ixdador_GamePreferences_getInt(key, defaultValue);
        }
        /// <summary>
        /// 存储整型map值
        /// </summary>
        /// <param name = "key">.</param>
        /// <param name = "flush">是否立即写入.</param>
        public static void setInt(string key, int value, bool flush = true)
        {
            GamePreferences_native.ixdador_GamePreferences_setInt(key, value, flush);
        }
        /// <summary>
        /// 获取浮点型map值
        /// </summary>
        /// <param name = "key">.</param>
        /// <param name = "defaultValue">获取不到时返回该默认值.</param>
        public static float getFloat(string key, float defaultValue = 0)
        {
            return GamePreferences_native.ixdador_GamePreferences_getFloat(key, defaultValue);
        }
        /// <summary>
        /// 存储浮点型map值
        /// </summary>
        /// <param name = "key">.</param>
        /// <param name = "flush">是否立即写入.</param>
        public static void setFloat(string key, float value, bool flush = true)
        {
            GamePreferences_native.ixdador_GamePreferences_setFloat(key, value, flush);
        }
        /// <summary>
        /// 获取字符型map值
        /// </summary>
        /// <param name = "key">.</param>
        /// <param name = "defaultValue">获取不到时返回该默认值.</param>
        public static string getString(string key, string defaultValue = "")
        {
            // The native side builds the managed string through Utils.createStringDelegate rather
            // than through a fixed-size buffer, so there is no length cap here.
            var value = GamePreferences_native.ixdador_GamePreferences_getString(key, defaultValue, Utils.createStringDelegate);
            return value;
        }
        /// <summary>
        /// 存储字符型map值
        /// </summary>
        /// <param name = "key">.</param>
        /// <param name = "flush">是否立即写入.</param>
        public static void setString(string key, string value, bool flush = true)
        {
            GamePreferences_native.ixdador_GamePreferences_setString(key, value, flush);
        }
        /// <summary>
        /// 保存缓存的数据，用于主动保存
        /// </summary>
        public static void flush()
        {
            GamePreferences_native.ixdador_GamePreferences_flush();
        }
        /// <summary>
        /// 是否存在key的值
        /// </summary>
        /// <param name = "key">.</param>
        public static bool hasKey(string key)
        {
            return GamePreferences_native.ixdador_GamePreferences_hasKey(key);
        }
        /// <summary>
        /// 删除key值
        /// </summary>
        /// <param name = "key">.</param>
        /// <param name = "flush">是否立即写入.</param>
        public static void deleteKey(string key, bool flush = true)
        {
            GamePreferences_native.ixdador_GamePreferences_deleteKey(key, flush);
        }

    }
}
