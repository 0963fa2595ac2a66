/*
 * Extension methods that let any object log through the static Logging class, passing typeof(T) as
 * the source type. T is the compile-time type at the call site, so a sender held in an object
 * variable logs under object, not its runtime type. The sender itself is never read, so a null
 * sender still reaches Logging.
 */
#region Using Directives

using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Diagnostics
{
    public static class LoggingExtension
    {
        public static void TraceCritical<T>(this T sender, Exception error)
        {
            Logging.TraceCritical(typeof(T), error);
        }

        public static void TraceDebug<T>(this T sender, string message, params object[] args)
        {
            Logging.TraceDebug(typeof(T), message, args);
        }

        public static void TraceError<T>(this T sender, string format, params object[] args)
        {
            Logging.TraceError(typeof(T), format, args);
        }

        public static void TraceError<T>(this T sender, Exception error)
        {
            Logging.TraceError(typeof(T), error);
        }

        public static void TraceInformation<T>(this T sender, string format, params object[] args)
        {
            Logging.TraceInformation(typeof(T), format, args);
        }

        public static void TraceWarning<T>(this T sender, string format, params object[] args)
        {
            Logging.TraceWarning(typeof(T), format, args);
        }
    }
}
