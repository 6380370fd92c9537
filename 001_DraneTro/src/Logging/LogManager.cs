/*
 * Hands out named loggers that defer to whichever factory LogManager holds when they are called.
 * Each Log keeps the factory it last saw and the logger that factory gave it. It asks for a new
 * logger only when the static factory changes.
 */
using System;

namespace DraneTro.Logging
{
    /// <summary>
    /// Loggers write through the factory set when they log, so loggers made before the factory
    /// was set use it too; with no factory they write nothing.
    /// </summary>
    public static class LogManager
    {
        public static ILoggerFactory factory { get; set; }

        /// <summary>
        /// Uses Type.Name, the short name without namespace, so same-named types in different
        /// namespaces get the same logger name.
        /// </summary>
        public static ILog GetLogger(Type type)
        {
            return GetLogger(type.Name);
        }

        public static ILog GetLogger(string name)
        {
            return new Log(name);
        }

        private sealed class Log : ILog
        {
            private readonly string m_name;
            private ILoggerFactory m_factory;
            private ILog m_log;

            public Log(string name)
            {
                m_name = name;
            }

            public void Debug(object message)
            {
                var log = GetLog();
                if (log != null) log.Debug(message);
            }

            public void DebugFormat(string format, params object[] args)
            {
                var log = GetLog();
                if (log != null) log.DebugFormat(format, args);
            }

            public void WarnFormat(string format, params object[] args)
            {
                var log = GetLog();
                if (log != null) log.WarnFormat(format, args);
            }

            private ILog GetLog()
            {
                // Compares references on every call, so replacing the factory or setting it to
                // null rebuilds or clears the cached logger on the next message, while setting the
                // same factory again keeps it.
                if (m_factory != factory)
                {
                    m_factory = factory;
                    m_log = m_factory == null ? null : m_factory.GetLogger(m_name);
                }
                return m_log;
            }
        }
    }
}
