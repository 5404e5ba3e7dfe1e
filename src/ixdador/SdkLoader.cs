/*
 * Starts the SDK in order: ThreadUtil.init first, then the native loader, then CrashApi.init. init
 * must run on Unity's main thread, because ThreadUtil.init creates a GameObject.
 */
namespace ixdador
{
    using System.Runtime.InteropServices;
    using UnityEngine;

    public class SdkLoader
    {
        // 初始化SDK Loader
        [DllImport(Utils.IXDADOR_LIB)]
        private static extern void ixdador_SdkLoader_init();

        [DllImport(Utils.IXDADOR_LIB)]
        private static extern void ixdador_SdkLoader_addSearchPath(string path);

        public static void init()
        {
            ThreadUtil.init();
            ixdador_SdkLoader_init();
            CrashApi.init();
        }
    }
}
