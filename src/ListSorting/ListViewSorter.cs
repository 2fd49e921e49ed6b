using System;
using System.Collections;
using System.Globalization;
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

		/// <summary>The comparer of each column, used on the columns' texts; null for the numeric sort.</summary>
		private IComparer[] comparers;

		/// <summary>
		/// Sorts the list by the clicked column with that column's comparer; a second click on the
		/// same column reverses the order.
		/// </summary>
		public ListViewSorter(ListView list, Type[] comparerTypes, int column, SortOrder order) : this(column, order)
		{
			comparers = new IComparer[comparerTypes.Length];
			for (int i = 0; i < comparerTypes.Length; i++)
				comparers[i] = (IComparer)Activator.CreateInstance(comparerTypes[i]);
			list.ListViewItemSorter = this;
			list.ColumnClick += OnColumnClick;
		}

		private void OnColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (e.Column == sortColumn)
				sortOrder = sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
			else
			{
				sortColumn = e.Column;
				sortOrder = SortOrder.Ascending;
			}
			((ListView)sender).Sort();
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

			if (comparers != null)
			{
				int result = comparers[sortColumn].Compare(((ListViewItem)x).SubItems[sortColumn].Text, ((ListViewItem)y).SubItems[sortColumn].Text);
				return sortOrder == SortOrder.Ascending ? result : -result;
			}

			decimal xx;
			decimal yy;
			string notNumber = @"[^\d" + Regex.Escape(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) + "-]";

			// The sign, digits and decimal point of each text; a text that is no number counts as 0
			Decimal.TryParse(Regex.Replace(((ListViewItem)x).SubItems[sortColumn].Text, notNumber, ""), NumberStyles.Number, NumberFormatInfo.CurrentInfo, out xx);
			Decimal.TryParse(Regex.Replace(((ListViewItem)y).SubItems[sortColumn].Text, notNumber, ""), NumberStyles.Number, NumberFormatInfo.CurrentInfo, out yy);

			return sortOrder == SortOrder.Ascending ? xx.CompareTo(yy) : yy.CompareTo(xx);
		}
	}
}
