/*
 * Writes log lines through the base file logger and rolls the file over once it grows past
 * MaxFileSize. Each Log call counts the characters it writes. After BUFFER_SIZE characters,
 * RollOver resets that count and LimitFileSize compares the real stream length with the limit; the
 * constructors run the same check when the file is opened. CreateNewFile closes the file, shifts
 * the numbered backups up by one and reopens a fresh file under the same name.
 */
using System;
using System.Text;
using System.IO;

namespace App.Logging
{
	public class RollingFileAppender : FileLogger
	{
		private const long DEFAULT_MAX_FILE_SIZE = 10*1024*1024;
		private const int BUFFER_SIZE = 5120;

		/// <summary>
		/// Counts characters, not bytes, written since the last size check; line terminators are
		/// not included.
		/// </summary>
		private int _currentFileLength = 0;
		private long _maxFileSize = DEFAULT_MAX_FILE_SIZE;
		private int _maxSizeRollBackups = 1;

		public RollingFileAppender(string filename, long maxFileSize) : base(filename)
		{
			_maxFileSize = maxFileSize;
			LimitFileSize();
		}

		public RollingFileAppender(string filename) : base(filename)
		{
			LimitFileSize();
		}

		public int MaxSizeRollBackups
		{
			get
			{
				return _maxSizeRollBackups;
			}
			set
			{
				if (value >= 0)
					_maxSizeRollBackups = value;
				else
					_maxSizeRollBackups = 0;
			}
		}

		public long MaxFileSize
		{
			get
			{
				return _maxFileSize;
			}
			set
			{
				_maxFileSize = value;
			}
		}

		private void RollOver()
		{
			// The size is checked only after about BUFFER_SIZE characters, so a file may pass
			// MaxFileSize by up to that much before it rolls.
			if (_currentFileLength >= BUFFER_SIZE)
			{
				_currentFileLength = 0;

				LimitFileSize();
			}
		}

		private void LimitFileSize()
		{
			try
			{
				if (fileStream.Length > MaxFileSize)
				{
					CreateNewFile();
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("" + e.Message + "(");
			}
		}

		private void CreateNewFile()
		{
			Close();

			FileInfo file = new FileInfo(FileName);

			//  If maxBackups <= 0, then there is no file renaming to be done.
			FileInfo target;

			if (_maxSizeRollBackups > 0)
			{
				// roll over backup file name
				target = new FileInfo(FileName + "." + _maxSizeRollBackups);

				// roll over if needed backup files
				if (target.Exists)
					target.Delete();

				// move others
				int next_index;
				// With 3 backups, name.3 was deleted above; then name.2 becomes name.3 and name.1
				// becomes name.2, which frees name.1 for the current file.
				for (
					next_index = _maxSizeRollBackups - 1;
					next_index >= 1;
					next_index--)
				{
					FileInfo currFile =
						new FileInfo(FileName + "." + next_index);
					if (currFile.Exists)
						currFile.MoveTo(FileName + "." + (next_index + 1));
				}

				file.MoveTo(FileName + "." + 1);
			}
			else
			{
				file.Delete();
			}

			OpenFile();
		}

		public override void Log(string msg)
		{
			lock (this)
			{
				if (!isClosed)
				{
					RollOver();
					writer.WriteLine(msg);
					_currentFileLength += msg.Length;
					writer.Flush();
				}
				else
				{
					System.Console.WriteLine(msg);
				}
			}
		}

		public override void Log(Exception ex)
		{
			StringBuilder text = new StringBuilder(ex.GetType().FullName);
			text.Append(":").Append(ex.Message);

			lock (this)
			{
				if (!isClosed)
				{
					RollOver();
					string strS = text.ToString();
					writer.WriteLine(strS);
					_currentFileLength += strS.Length;
					// StackTrace is null for an exception that was never thrown.
					strS = ex.StackTrace ?? string.Empty;
					writer.WriteLine(strS);
					_currentFileLength += strS.Length;
					writer.Flush();
				}
				else
				{
					System.Console.WriteLine(text.ToString());
				}
			}
		}
	}
}
