using System;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace ListSorting
{
	/// <summary>
	/// This class is an implementation of the 'IComparer' interface.
	/// </summary>
	public class ListViewSorter : IComparer
	{
		/// <summary>Specifies the column to be sorted</summary>
		private int sortColumn;

		public bool SortEnabled { get; set; }

		/// <summary>Specifies the order in which to sort (i.e. 'Ascending').</summary>
		private SortOrder sortOrder = SortOrder.Ascending;

        public ListViewSorter()
        {
            sortColumn = 0;
            SortEnabled = true;
        }

		public ListViewSorter(int column, SortOrder order)
		{
			sortColumn = column;
            SortEnabled = true;
			sortOrder = order;
		}

		/// <summary>
		/// Numeric comparer for ListView columns
		/// </summary>
		int IComparer.Compare(Object x, Object y)
		{
			if (SortEnabled == false) return 0;
			if (((ListViewItem)x).SubItems.Count <= sortColumn)
				return sortOrder == SortOrder.Ascending ? 1 : -1;

			if (((ListViewItem)y).SubItems.Count <= sortColumn)
				return sortOrder == SortOrder.Ascending ? -1 : 1;

			long xx;
			long yy;

			try
			{
				xx = Convert.ToInt64(Regex.Replace(((ListViewItem)x).SubItems[sortColumn].Text, @"[^\d]", ""));
				yy = Convert.ToInt64(Regex.Replace(((ListViewItem)y).SubItems[sortColumn].Text, @"[^\d]", ""));
			}
            catch
            {
                return 0;
            }

			return sortOrder == SortOrder.Ascending ? xx.CompareTo(yy) : yy.CompareTo(xx);
		}
	}
}
