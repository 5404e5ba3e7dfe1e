// Stand-in for UnityEngine.Debug (Unity engine): Log to standard output, errors and exceptions to standard error.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Has no Assert member (value 1) here, unlike Unity's LogType.
    /// </summary>
    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        internal static void Write(LogType type, string message, string stackTrace)
        {
            string line = message;
            if (type == LogType.Log)
            {
                Console.Out.WriteLine(line);
            }
            else if (type == LogType.Warning)
            {
                Console.Out.WriteLine("Warning: " + line);
            }
            else
            {
                Console.Error.WriteLine((type == LogType.Exception ? "Exception: " : "Error: ") + line);
            }
            Application.RaiseLog(message, stackTrace ?? "", type);
        }

        private static string Format(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message) { Write(LogType.Log, Format(message), null); }
        public static void LogWarning(object message) { Write(LogType.Warning, Format(message), null); }
        public static void LogError(object message) { Write(LogType.Error, Format(message), null); }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
            if (exception.StackTrace != null)
            {
                Console.Error.WriteLine(exception.StackTrace);
            }
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        /// <summary>
        /// Draws nothing here, unlike Unity, which shows the line in the Editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
