using System;
using System.Security.Permissions;

namespace Jalrono.Util {
    /// <summary>
    /// Application exception class intended for alerting envent handlers that the bug 
    /// report was unsuccesful for the logging framework.
    /// </summary>
    [Serializable]
    public class BugReportSubmitException : SystemException {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The error message being passed to the application.</param>
        public BugReportSubmitException(string message) : base(message) { }
    }
}
