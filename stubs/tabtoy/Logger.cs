// Stand-in for tabtoy's C# runtime Logger and LogLevel (tabtoy table exporter): table errors go to standard error.
using System;

namespace tabtoy
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warnning,
        Error,
    }

    public class Logger
    {
        /// <summary>
        /// Writes "tabtoy [Error] " and the formatted message as one line to standard error.
        /// </summary>
        public void ErrorLine(string format, params object[] args)
        {
            Console.Error.WriteLine("tabtoy [Error] " + string.Format(format, args));
        }
    }
}
