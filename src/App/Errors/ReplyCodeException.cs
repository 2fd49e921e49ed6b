/*
 * Exception that can carry a numeric reply code, which stays -1 unless a constructor supplies one;
 * Message adds the code to the base text only when it is positive.
 */
using System;

namespace App.Errors
{
	public class ReplyCodeException : ApplicationException
	{
		private int replyCode = -1;

		public int ReplyCode
		{
			get
			{
				return replyCode;
			}
		}

		public override string Message
		{
			get
			{
				// Zero and the -1 default both return the base message unchanged.
				if (replyCode > 0)
				{
					return base.Message + Strings.bof("") + replyCode + Strings.bof("(");
				}
				return base.Message;
			}
		}


		public ReplyCodeException(string message)
			: base(message)
		{
		}

		public ReplyCodeException(string message, Exception inner)
			: base(message, inner)
		{
		}

		public ReplyCodeException(string message, string replyCode)
			: base(message)
		{
			// A non-numeric string such as "abc" throws FormatException, so the code falls back to
			// -1.
			try
			{
				this.replyCode = Int32.Parse(replyCode);
			}
			catch (FormatException)
			{
				this.replyCode = -1;
			}
		}

		public ReplyCodeException(string message, int replyCode)
			: base(message)
		{
			this.replyCode = replyCode;
		}

	}
}
