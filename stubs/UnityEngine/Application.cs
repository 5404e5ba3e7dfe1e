// Stand-in for UnityEngine.Application, Screen and QualitySettings (Unity engine): fixed values, Quit tells the host.

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null)
            {
                handler(condition, stackTrace, type);
            }
        }
    }

    /// <summary>
    /// Always reports 1080x1920, where Unity reports the real screen or window size.
    /// </summary>
    public static class Screen
    {
        public const int DefaultWidth = 1080;
        public const int DefaultHeight = 1920;

        public static int width
        {
            get { return DefaultWidth; }
        }

        public static int height
        {
            get { return DefaultHeight; }
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
