using UnityEngine;

namespace ixdador
{
    /// <summary>
    /// Crash reporting over CrashApi_native. init, called by SdkLoader.init, reports every exception
    /// that Unity logs.
    /// </summary>
    public class CrashApi
    {
        // Category of a report that comes from a C# exception.
        public const int CATEGORY_CSHARP = 4;

        private static bool s_initialized = false;

        public static void init()
        {
            // SdkLoader.init may run more than once; the log handler is added only the first time.
            if (s_initialized)
            {
                return;
            }
            s_initialized = true;
            Application.logMessageReceived += OnLogMessageReceived;
        }

        private static void OnLogMessageReceived(string condition, string stackTrace, LogType type)
        {
            if (type != LogType.Exception)
            {
                return;
            }

            // Unity logs an exception as "Type: message".
            string exceptionType = condition;
            string message = string.Empty;
            int colon = condition == null ? -1 : condition.IndexOf(": ");
            if (colon >= 0)
            {
                exceptionType = condition.Substring(0, colon);
                message = condition.Substring(colon + 2);
            }
            reportException(CATEGORY_CSHARP, exceptionType, message, stackTrace);
        }

        public static void reportException(int category, string type, string msg, string traceback)
        {
            CrashApi_native.ixdador_CrashApi_reportException(category, type, msg, traceback);
        }
    }
}
