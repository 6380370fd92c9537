/*
 * Logging contract: named loggers for debug and formatted warning messages, and a factory that
 * makes them by name.
 */
namespace DraneTro.Logging
{
    public interface ILog
    {
        void Debug(object message);
        void DebugFormat(string format, params object[] args);
        void WarnFormat(string format, params object[] args);
    }

    public interface ILoggerFactory
    {
        ILog GetLogger(string name);
    }
}
