/*
 * Writes log lines and exceptions to a file that is opened for appending when the logger is built.
 * Every call to Log writes and flushes at once. After Close, Log output goes to the console
 * instead. Calls to Log and Close lock on the instance, so a write cannot overlap a close.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;


namespace App.Logging
{
    public class FileLogger : LogWriterBase
    {
        protected TextWriter writer;
        protected FileStream fileStream;
        private String fileName;
        protected bool isClosed = false;

        public FileLogger(string file)
        {
            // The path is made absolute now, so a later change of the current directory does not
            // move the log.
            this.fileName = new FileInfo(file).FullName;
            OpenFile();
        }
        protected void OpenFile()
        {
            // Append creates a missing file and keeps existing content. ReadWrite sharing lets
            // other readers and writers open the file meanwhile.
            fileStream = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            writer = TextWriter.Synchronized(new StreamWriter(fileStream));
            isClosed = false;
        }

        public string FileName
        {
            get { return fileName; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void Log(string s)
        {
            if (isClosed)
            {
                Console.WriteLine(s);
            }
            else
            {
                writer.WriteLine(s);
                // Flushing each line puts it in the file at once, not when the buffer fills.
                writer.Flush();
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void Log(Exception e)
        {
            if (isClosed)
            {
                // The console fallback prints only the type and message, not the stack trace.
                Console.WriteLine(e.GetType().FullName + ": " + e.Message);
            }
            else
            {
                writer.WriteLine(e.GetType().FullName + ": " + e.Message);
                writer.WriteLine(e.StackTrace);
                writer.Flush();
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void Close()
        {
            isClosed = true;
            writer.Flush();
            // This closes the wrapped StreamWriter and, with it, the file stream.
            writer.Close();
            writer = null;
            fileStream = null;
        }
    }
}
