/*
 * Routes every public trace call through Write, which formats the message, maps the LogType to a
 * TraceEventType and passes it to one shared listener. The listener is built lazily and cached
 * together with the type it was built from. Each write rereads the configured logger type, so
 * changing that setting replaces the listener on the next entry. Writing and listener replacement
 * both run under the one lock object.
 */
#region Using Directives

using System;
using System.Diagnostics;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Diagnostics
{
    /// <summary>
    /// Writes log entries through the TraceListener type named by the logging settings
    /// (LoggingSettings.LoggerType); without one, entries of level Information and above go to the
    /// standard error stream.
    /// </summary>
    public static class Logging
    {
        private static readonly object _syncLock = new object();
        private static TraceListener _listener;
        private static Type _listenerType;

        public static void TraceCritical(Type type, Exception error)
        {
            Write(type, LogType.Critical, "{0}", new object[] { error });
        }

        public static void TraceDebug(Type type, string format, params object[] args)
        {
            Write(type, LogType.Debug, format, args);
        }

        public static void TraceError(Type type, string format, params object[] args)
        {
            Write(type, LogType.Error, format, args);
        }

        public static void TraceError(Type type, Exception error)
        {
            Write(type, LogType.Error, "{0}", new object[] { error });
        }

        public static void TraceInformation(Type type, string format, params object[] args)
        {
            Write(type, LogType.Information, format, args);
        }

        public static void TraceWarning(Type type, string format, params object[] args)
        {
            Write(type, LogType.Warning, format, args);
        }

        private static void Write(Type type, LogType level, string format, object[] args)
        {
            // Formatting is skipped when there are no arguments, so a message such as "rate {0}"
            // logged without args is written literally instead of throwing a FormatException.
            string message = args == null || args.Length == 0 ? format : string.Format(format, args);
            // Lookup, replacement and the write share one lock, so a listener is not disposed
            // while another thread is writing to it.
            lock (_syncLock)
            {
                var listener = GetListener();
                // The source name is the caller type's full name, or empty when no type is given;
                // the event id is always 0.
                listener.TraceEvent(new TraceEventCache(), type == null ? string.Empty : type.FullName, GetEventType(level), 0, message);
                // Flushing after each entry keeps the output current.
                listener.Flush();
            }
        }

        private static TraceListener GetListener()
        {
            Type loggerType = null;
            // A missing application, configuration or logging section leaves loggerType null,
            // which selects the console listener.
            if (Application.Current != null && Application.Current.Configuration != null && Application.Current.Configuration.Logging != null)
            {
                loggerType = Application.Current.Configuration.Logging.LoggerType;
            }

            // Comparing with the cached type rebuilds the listener only when the configured type
            // differs, including a change to or from null.
            if (_listener == null || _listenerType != loggerType)
            {
                if (_listener != null)
                {
                    _listener.Dispose();
                }
                if (loggerType != null)
                {
                    // The configured type needs a public parameterless constructor and must derive
                    // from TraceListener, or this throws.
                    _listener = (TraceListener)Activator.CreateInstance(loggerType);
                }
                else
                {
                    // The true argument sends output to standard error; the Information filter
                    // drops Verbose entries, which is where Debug entries end up.
                    _listener = new ConsoleTraceListener(true);
                    _listener.Filter = new EventTypeFilter(SourceLevels.Information);
                }
                _listenerType = loggerType;
            }
            return _listener;
        }

        private static TraceEventType GetEventType(LogType level)
        {
            switch (level)
            {
                case LogType.Critical:
                    return TraceEventType.Critical;
                case LogType.Error:
                    return TraceEventType.Error;
                case LogType.Warning:
                    return TraceEventType.Warning;
                case LogType.Information:
                    return TraceEventType.Information;
                // Debug, and any value outside the enum, become Verbose.
                default:
                    return TraceEventType.Verbose;
            }
        }
    }
}
