namespace Amazon
{
    /// <summary>
    /// Enumeration controlling when a response that generated an error is logged.
    /// </summary>
    public enum ResponseLoggingOption
    {
        /// <summary>
        /// Never log errors
        /// </summary>
        Never,
        /// <summary>
        /// Log errors on errors
        /// </summary>
        OnError,
        /// <summary>
        /// Log errors on every instance of a given response
        /// </summary>
        Always
    }
}
