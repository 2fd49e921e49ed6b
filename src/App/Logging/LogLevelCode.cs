namespace App.Logging
{
    /// <summary>
    /// Log level codes, from the fewest messages to the most; LogLevel.IsAtLeast compares them in
    /// this order.
    /// </summary>
    public enum LogLevelCode
    {
        Off,
        Fatal,
        Error,
        Warn,
        Info,
        Debug,
        All
    }
}
