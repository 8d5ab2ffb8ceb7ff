// Stand-in for UnityEngine.Debug, ILogger and Logger (engine host, not rebuilt): messages go to Host.LogWriter
// and to Application.logMessageReceived; Debug.logger.logEnabled = false silences them. Drawing calls draw nothing.
using System;

namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        void Log(LogType logType, object message);
        void Log(object message);
        void LogFormat(LogType logType, string format, params object[] args);
        void LogException(Exception exception);
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;

        public LogType filterLogType { get; set; } = LogType.Log;

        public void Log(object message) { Log(LogType.Log, message); }

        public void Log(LogType logType, object message)
        {
            if (!logEnabled || (logType != LogType.Exception && logType > filterLogType)) return;
            string text = message == null ? "Null" : message.ToString();
            Host.LogWriter?.WriteLine(logType == LogType.Log ? text : logType + ": " + text);
            Application.RaiseLogMessage(text, logType == LogType.Exception ? (message as Exception)?.StackTrace ?? "" : "", logType);
        }

        public void LogFormat(LogType logType, string format, params object[] args) { Log(logType, string.Format(format, args)); }

        public void LogException(Exception exception) { Log(LogType.Exception, exception); }
    }

    public static class Debug
    {
        static readonly Logger s_Logger = new Logger();

        public static ILogger logger { get { return s_Logger; } }

        /// <summary>
        /// Fixed true in this stub, whereas Unity reports false in a player built without the
        /// development option.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { s_Logger.Log(LogType.Log, message); }

        /// <summary>
        /// The context object is ignored here; Unity uses it to link the message to that object in
        /// the Editor.
        /// </summary>
        public static void Log(object message, Object context) { s_Logger.Log(LogType.Log, message); }

        public static void LogFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Log, format, args); }

        public static void LogWarning(object message) { s_Logger.Log(LogType.Warning, message); }

        public static void LogWarning(object message, Object context) { s_Logger.Log(LogType.Warning, message); }

        public static void LogWarningFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Warning, format, args); }

        public static void LogError(object message) { s_Logger.Log(LogType.Error, message); }

        public static void LogError(object message, Object context) { s_Logger.Log(LogType.Error, message); }

        public static void LogErrorFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Error, format, args); }

        public static void LogException(Exception exception) { s_Logger.LogException(exception); }

        public static void LogException(Exception exception, Object context) { s_Logger.LogException(exception); }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
