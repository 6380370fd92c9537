/*
 * Builds loggers that write to the Unity console, filtered by the factory's logType flags. Each
 * logger holds its factory and reads logType on every message. Changing the level later therefore
 * also affects loggers that were already handed out.
 */
using System;

namespace DraneTro.Logging.Unity
{
    /// <summary>
    /// Loggers writing through the engine's Debug log, "[name] message", for the levels in logType.
    /// </summary>
    public class UnityLoggerFactory : ILoggerFactory
    {
        [Flags]
        public enum LogType
        {
            None = 0,
            Debug = 1,
            Warn = 2,
            Everything = Debug | Warn
        }

        public LogType logType { get; set; }

        public UnityLoggerFactory()
        {
            // Only warnings by default; debug output needs Debug or Everything set.
            logType = LogType.Warn;
        }

        public ILog GetLogger(string name)
        {
            return new UnityLog(this, name);
        }

        private sealed class UnityLog : ILog
        {
            private readonly UnityLoggerFactory m_factory;
            private readonly string m_name;

            public UnityLog(UnityLoggerFactory factory, string name)
            {
                m_factory = factory;
                m_name = name;
            }

            public void Debug(object message)
            {
                if ((m_factory.logType & LogType.Debug) != 0) UnityEngine.Debug.Log("[" + m_name + "] " + message);
            }

            public void DebugFormat(string format, params object[] args)
            {
                // Goes through Debug so the same level check and name prefix apply; the string is
                // formatted even when Debug output is off.
                Debug(string.Format(format, args));
            }

            public void WarnFormat(string format, params object[] args)
            {
                // Unlike DebugFormat, formats only when the Warn flag is set.
                if ((m_factory.logType & LogType.Warn) != 0) UnityEngine.Debug.LogWarning("[" + m_name + "] " + string.Format(format, args));
            }
        }
    }
}
