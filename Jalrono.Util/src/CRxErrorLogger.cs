/*
 * Routes the program's log messages to a single log4net logger at five levels, from debug to
 * fatal. Format overloads pass a composite format string and its arguments to log4net's formatting
 * calls. Exception overloads log the exception's message with the exception attached.
 */
using System;

namespace Jalrono.Util
{
    /// <summary>
    /// The framework's logging front end over log4net. Inside this namespace "log4net" names
    /// Jalrono.Util.log4net, so the library itself is reached through global::.
    /// </summary>
    public static class CRxErrorLogger
    {
        /// <summary>
        /// The logger is named after this class, so every entry shows Jalrono.Util.CRxErrorLogger
        /// rather than the calling class.
        /// </summary>
        private static readonly global::log4net.ILog Log = global::log4net.LogManager.GetLogger(typeof(CRxErrorLogger));

        public static void Debug(string format, params object[] args)
        {
            Log.DebugFormat(format, args);
        }

        public static void Info(string format, params object[] args)
        {
            Log.InfoFormat(format, args);
        }

        public static void Warn(string format, params object[] args)
        {
            Log.WarnFormat(format, args);
        }

        public static void Warn(Exception ex)
        {
            // A null ex throws NullReferenceException when Message is read.
            Log.Warn(ex.Message, ex);
        }

        public static void Error(string format, params object[] args)
        {
            Log.ErrorFormat(format, args);
        }

        public static void Error(Exception ex)
        {
            Log.Error(ex.Message, ex);
        }

        public static void Fatal(string format, params object[] args)
        {
            Log.FatalFormat(format, args);
        }
    }
}
