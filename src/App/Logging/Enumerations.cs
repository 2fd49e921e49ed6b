/*
 * Converts log level text and codes into LogLevelCode values or into shared LogLevel instances,
 * each pairing a code with an upper-case name. Both text lookups upper-case their input, so
 * matching ignores case. Unknown text gives Info from ParseLevel but null from LogLevel.Parse.
 * FromValue maps a code back to its shared instance.
 */
using System;
using System.Linq;

namespace App.Logging
{
	/// <summary>
	/// Parses log level names.
	/// </summary>
	public class LevelParser
	{
		/// <summary>
		/// Translate a textual description of a log level into a value from the LogLevelCode enumeration.
		/// </summary>
		/// <param name="logLevel">The log level as text</param>
		/// <returns>The corresponding LogLevelCode value</returns>
		public static LogLevelCode ParseLevel(string logLevel)
		{
			// Upper-casing both sides makes the match case-insensitive, so "warn" and "WARN" both
			// return LogLevelCode.Warn. The argument must not be null.
			string logLevelUpper = logLevel.ToUpper();

			// Each check compares against an enum member's own name, so the accepted text follows
			// the LogLevelCode member names. Text matching none of them falls through to Info.
			if( logLevelUpper == LogLevelCode.Off.ToString().ToUpper() ){
				return LogLevelCode.Off;
			}

			if( logLevelUpper == LogLevelCode.Fatal.ToString().ToUpper() ){
				return LogLevelCode.Fatal;
			}

			if( logLevelUpper == LogLevelCode.Error.ToString().ToUpper() ){
			    return LogLevelCode.Error;
			} 

			if( logLevelUpper == LogLevelCode.Warn.ToString().ToUpper() ){
			    return LogLevelCode.Warn;
			} 

			if( logLevelUpper == LogLevelCode.Info.ToString().ToUpper() ){
			    return LogLevelCode.Info;
		    } 

			if( logLevelUpper == LogLevelCode.Debug.ToString().ToUpper() ){
			    return LogLevelCode.Debug;
			} 

			if( logLevelUpper == LogLevelCode.All.ToString().ToUpper() ){
			    return LogLevelCode.All;
			} 

		    // Default is INFO
		    return LogLevelCode.Info;
		}
    }

	/// <summary>
	/// Log level type, made of a level code and a display name.
	/// Only the predefined static instances exist.
	/// </summary>
	public class LogLevel
    {
		/// <summary>
		/// These names are both the switch labels in Parse and the text that ToString returns, so
		/// Parse(x.ToString()) gives back x for each of the seven instances.
		/// </summary>
		private const string OFF_NAME  = "OFF";
		private const string FATAL_NAME = "FATAL";
	    private const string ERROR_NAME = "ERROR";
	    private const string WARN_NAME  = "WARN";
	    private const string INFO_NAME  = "INFO";
	    private const string DEBUG_NAME = "DEBUG";
	    private const string ALL_NAME  = "ALL";

		/// <summary>
		/// The constructor is private, so these seven fields are the only instances. Parse and
		/// FromValue hand them out, so levels can be compared by reference.
		/// </summary>
		public static LogLevel Off   = new LogLevel(LogLevelCode.Off,   LogLevel.OFF_NAME);
		public static LogLevel Fatal = new LogLevel(LogLevelCode.Fatal, LogLevel.FATAL_NAME);
		public static LogLevel Error = new LogLevel(LogLevelCode.Error, LogLevel.ERROR_NAME);
		public static LogLevel Warn  = new LogLevel(LogLevelCode.Warn,  LogLevel.WARN_NAME);
		public static LogLevel Info  = new LogLevel(LogLevelCode.Info,  LogLevel.INFO_NAME);
		public static LogLevel Debug = new LogLevel(LogLevelCode.Debug, LogLevel.DEBUG_NAME);
		public static LogLevel All   = new LogLevel(LogLevelCode.All,  LogLevel.ALL_NAME);


		public LogLevelCode GetLevel()
		{
			return this.logLevel;
		}

		private LogLevel(LogLevelCode logLevel, string name)
		{
		    this.logLevel = logLevel;
		    this.name     = name;
		}

		/// <summary>
		/// The result follows the numeric order of the LogLevelCode values, and equal levels give
		/// true. other must not be null, which matters because Parse can return null.
		/// </summary>
		public bool IsAtLeast(LogLevel other)
		{
		    LogLevelCode thisLevel  = this.logLevel;
		    LogLevelCode otherLevel = other.logLevel;

		    if( thisLevel >= otherLevel )
		    {
		        return true;
		    }
		    else
		    {
		        return false;
		    }
		}

    public static LogLevel Parse(string logLevel)
		{
			// For example, "debug" becomes "DEBUG", matches DEBUG_NAME and returns Debug.
			string logLevelUpper = logLevel.ToUpper();

			switch( logLevelUpper )
			{
			case LogLevel.OFF_NAME:
			    return LogLevel.Off;

			case LogLevel.FATAL_NAME:
			    return LogLevel.Fatal;

			case LogLevel.ERROR_NAME:
			    return LogLevel.Error;

			case LogLevel.WARN_NAME:
			    return LogLevel.Warn;

			case LogLevel.INFO_NAME:
			    return LogLevel.Info;

			case LogLevel.DEBUG_NAME:
			    return LogLevel.Debug;

			case LogLevel.ALL_NAME:
			    return LogLevel.All;

			default:
			    // Unknown names have no level
			    return null;
			}
		}

		public static LogLevel FromValue(LogLevelCode logLevel)
		{
			switch( logLevel )
			{
		    case LogLevelCode.Off:
			    return LogLevel.Off;

		    case LogLevelCode.Fatal:
			    return LogLevel.Fatal;

			case LogLevelCode.Error:
			    return LogLevel.Error;

			case LogLevelCode.Warn:
			    return LogLevel.Warn;

			case LogLevelCode.Info:
			    return LogLevel.Info;

			case LogLevelCode.Debug:
			    return LogLevel.Debug;

			case LogLevelCode.All:
			    return LogLevel.All;

			// Reached only for a code outside the seven named members, such as an integer cast to
			// LogLevelCode.
			default:
			    // Default is OFF
			    return LogLevel.Off;
			}
		}

		public override string ToString()
		{
			return this.name;
		}

	    private LogLevelCode logLevel = LogLevelCode.Off;
	    private string name;
    }
}
