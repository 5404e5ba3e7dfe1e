/*
 * Holds the native library name that every DllImport uses and a string delegate that returns its
 * input; the static field keeps that delegate referenced.
 */
namespace ixdador
{
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class Utils
    {
        public const string IXDADOR_LIB = "ixdador";

        private static string CreateString(string cString)
        {
            return cString;
        }

        // ***定义接口指针
        internal delegate string CreateStringDelegate(string str);
        internal static CreateStringDelegate createStringDelegate = CreateString;
    }
}
