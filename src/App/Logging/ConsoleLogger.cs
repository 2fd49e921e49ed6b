/*
 * Writes log text and exception details to the process's standard output through one StreamWriter,
 * flushing after every write so output shows at once; Close only flushes and leaves the writer
 * open.
 */
using System;
using System.IO;

namespace App.Logging
{
    public class ConsoleLogger : LoggerStandard
    {
        #region local variables
        private readonly StreamWriter mWriter;
        #endregion

        public ConsoleLogger()
        {
            // Wrap the OpenStandardOutput stream, and force writing to the output immediately
            mWriter = new StreamWriter(System.Console.OpenStandardOutput());
        }

        #region Logging
        public virtual void Log(string logData)
        {
            mWriter.WriteLine(logData);
            mWriter.Flush();
        }
        public virtual void Log(Exception data)
        {
            // An exception is written as its full type name and message on one line, then its
            // stack trace on the next.
            mWriter.WriteLine(data.GetType().FullName + " thrown! " + data.Message);
            mWriter.WriteLine(data.StackTrace);
            mWriter.Flush();
        }
        #endregion

        public virtual void Close()
        {
            mWriter.Flush();
        }
    }
}
