#if UNITY_EDITOR
using System.Diagnostics;
using UnityEditor;
#endif


namespace tabtoy
{
    public class LogTarget
    {
        public virtual void WriteLog(LogLevel level, string msg)
        {
            
        }

        public static string LevelToString(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Debug:
                    return "tabtoy [Debug] ";
                case LogLevel.Info:
                    return "tabtoy [Info] ";
                case LogLevel.Warnning:
                    return "tabtoy [Warn] ";
                case LogLevel.Error:
                    return "tabtoy [Error] ";
            }

            return "tabtoy [Unknown] ";
		}
	}

    public class DebuggerTarget : LogTarget
    {
        public override void WriteLog(LogLevel level, string msg)
        {
        }
    }


}
