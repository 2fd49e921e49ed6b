using System;
using System.Collections;

namespace ListSorting
{
	/// <summary>
	/// Compares two column texts alphabetically, ignoring case.
	/// </summary>
	public class IgnoreCaseComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return String.Compare((string)x, (string)y, StringComparison.CurrentCultureIgnoreCase);
		}
	}

	/// <summary>
	/// Compares two column texts as numbers; a text that is no number counts as 0.
	/// </summary>
	public class DoubleComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			double first, second;
			Double.TryParse((string)x, out first);
			Double.TryParse((string)y, out second);
			return first.CompareTo(second);
		}
	}
}
