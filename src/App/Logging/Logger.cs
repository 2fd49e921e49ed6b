/*
 * Sends named log messages to a shared set of appenders. GetLogger makes a new logger on each
 * call, but the level and the appender list are static, so every logger shares one threshold and
 * one set of destinations. Log drops messages the level rejects, builds one line from the local
 * time, level, name and text, then writes that line to each appender.
 */
using System;
using System.Collections.Generic;

namespace App.Logging
{
    /// <summary>
    /// A named logger. Every logger writes to the appenders added with AddAppender, when the
    /// level set in Level lets the message through.
    /// </summary>
    public class Logger
    {
        private static readonly List<LoggerStandard> appenders = new List<LoggerStandard>();
        private static LogLevel level = LogLevel.Info;
        private readonly string name;

        private Logger(string name)
        {
            this.name = name;
        }

        public static LogLevel Level
        {
            get { return level; }
            set { level = value; }
        }

        public static Logger GetLogger(string name)
        {
            return new Logger(name);
        }

        public static void AddAppender(LoggerStandard appender)
        {
            lock (appenders)
            {
                appenders.Add(appender);
            }
        }

        public void Debug(string text)
        {
            Log(LogLevel.Debug, text);
        }

        public void Warn(string text)
        {
            Log(LogLevel.Warn, text);
        }

        private void Log(LogLevel messageLevel, string text)
        {
            if (!level.IsAtLeast(messageLevel))
                return;

            LogEventArgs e = new LogEventArgs(name, messageLevel, text, null);
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + e.LogLevel + " [" + e.LoggerName + "] " + e.FormattedText;
            // AddAppender takes the same lock, so a concurrent add can't change the list mid-loop,
            // which would make the foreach throw.
            lock (appenders)
            {
                foreach (LoggerStandard appender in appenders)
                    appender.Log(line);
            }
        }
    }
}
