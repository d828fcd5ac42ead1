namespace Amazon
{
    /// <summary>
    /// Enumeration for the log format of Metrics.
    /// Applies to all targets in Debug.xxx(String, Object...)
    /// in a particular format
    /// </summary>
    public enum LogMetricsFormatOption
    {
        /// <summary>
        /// Metrics logging in standard mode
        /// </summary>
        Standard,
        /// <summary>
        /// Metrics logging in JSON format
        /// </summary>
        JSON
    }
}
