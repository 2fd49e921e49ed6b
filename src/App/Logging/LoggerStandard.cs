using System;

namespace App.Logging
{
    /// <summary>
    /// An appender: where a Logger writes its messages.
    /// </summary>
    public interface LoggerStandard
    {
        void Log(string logData);
        void Log(Exception data);
        void Close();
    }

    /// <summary>
    /// The appender type under the name the file appenders use.
    /// </summary>
    public interface LogWriterBase : LoggerStandard
    {
    }
}
