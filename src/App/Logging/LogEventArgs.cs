using System;

namespace App.Logging
{
    /// <summary>
    /// Clase LogEventArgs
    /// </summary>
	public class LogEventArgs : EventArgs
	{
		string _loggerName;
		LogLevel _logLevel;
		string _text;
		Exception _exception = null;
		object[] _arguments;

        /// <summary>
        /// Constructor para clase LogEventArgs
        /// </summary>
		internal LogEventArgs(string loggerName, LogLevel logLevel, string text, params object[] arguments)
		{
			_loggerName = loggerName;
			_logLevel = logLevel;
			_text = text;
			_arguments = arguments;

			if (arguments != null && arguments.Length == 1)
			{
				Exception e = arguments[0] as Exception;

				if (e != null)
					_exception = e;
			}
		}

		public LogLevel LogLevel
		{
			get
			{
				return _logLevel;
			}
		}
		
        public string LoggerName
		{
			get
			{
				return _loggerName;
			}
		}

        /// <summary>
        /// Propiedad para obtener el texto del log
        /// </summary>
		public string Text
		{
			get
			{
				return _text;
			}
		}

        /// <summary>
        /// Propiedad para obtener el formato del texto
        /// </summary>
		public string FormattedText
		{
			get
			{
				if (_arguments != null && _arguments.Length > 0)
					return string.Format(_text, _arguments);
				else
					return _text;
			}
		}

        /// <summary>
        /// Propiedad para controlar errores del log
        /// </summary>
		public Exception Exception
		{
			get
			{
				return _exception;
			}
		}

        /// <summary>
        /// Propiedad para obtener los parámetros del log
        /// </summary>
		public object[] Arguments
		{
			get
			{
				return _arguments;
			}
		}
	}
}
