/*
 * Appends each error as one timestamped line to log.txt beside the program. The lock keeps
 * concurrent writers in this process from interleaving lines, and the two-argument overload joins
 * message and detail with a space.
 */
using System;
using System.IO;

namespace MyLog.Log4
{
    /// <summary>
    /// 把错误追加到程序所在目录下的 log.txt
    /// </summary>
    public static class Log
    {
        private static readonly string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");
        private static readonly object logLock = new object();

        public static void Error(string message)
        {
            lock (logLock)
            {
                File.AppendAllText(logPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ERROR " + message + Environment.NewLine);
            }
        }

        public static void Error(string message, string detail)
        {
            Error(message + " " + detail);
        }
    }
}
