/*
 * Declares native crash-reporting calls: printing logs with an int priority, setting a user scene
 * tag, and reporting exceptions, where reportException2 adds a flag for quitting the program.
 */
namespace ixdador
{
    using System;
    using System.Runtime.InteropServices;
    using UnityEngine;

    internal class CrashApi_native {
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_CrashApi_printLog(int priority, String text);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_CrashApi_setUserSceneTag(String userSceneTag);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_CrashApi_reportException(int category, String type, String msg, String traceback);
        [DllImport(Utils.IXDADOR_LIB)]
        internal static extern void ixdador_CrashApi_reportException2(int category, String type, String msg, String traceback, Boolean quitProgram);

    }
}
