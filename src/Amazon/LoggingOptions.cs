using System;
namespace Amazon
{
    /// <summary>
    /// Enumeration of the targets that log messages are written to.
    /// </summary>
    [Flags]
    public enum LoggingOptions
    {
        /// <summary>
        /// No logging
        /// </summary>
        None,
        /// <summary>
        /// Log4Net
        /// </summary>
        Log4Net,
        /// <summary>
        /// System.Diagnostics
        /// </summary>
        SystemDiagnostics,
        /// <summary>
        /// Unity's logging system, Debug.Log*
        /// </summary>
        UnityLogger
    }
}
