/*
 * Orders ListView rows when a column is sorted, comparing the cells of the one column and
 * direction given at construction. Compare picks the comparison by column index: decimals for
 * columns 10, 11, 12 and 14, item image indexes for column 0, dates for column 3 and text for the
 * rest.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	internal class ListViewItemComparer : IComparer
	{
		private int col;
		private SortOrder order;
		public ListViewItemComparer()
		{
			col = 1; // default is 2nd column
			order = SortOrder.Ascending; // default ascending
		}
		public ListViewItemComparer( int column, SortOrder order )
		{
			col = column;
			this.order = order;
		}
		public int Compare(object x, object y)
		{
			int returnVal= -1;
			if( col == 10 || col == 11 || col == 12 || col ==14 )	//For Numeric Columns
			{
				string strTXT1 = ((ListViewItem)x).SubItems[col].Text;
				// An empty numeric cell counts as 0, so an empty cell against "5" compares 0 with
				// 5 and sorts first when ascending.
				if (((ListViewItem)x).SubItems[col].Text == "") strTXT1 = "0";
				string strTXT2 = ((ListViewItem)y).SubItems[col].Text;
				if (((ListViewItem)y).SubItems[col].Text == "") strTXT2 = "0";
				returnVal = Decimal.Compare(Convert.ToDecimal(strTXT1),Convert.ToDecimal(strTXT2));
			}
			else if( col == 0)
			{
				returnVal = Decimal.Compare(Convert.ToDecimal(((ListViewItem)x).ImageIndex), Convert.ToDecimal(((ListViewItem)y).ImageIndex));
			}
			else if( col == 3 )	//For Date Column
			{
				string strTXT1 = ((ListViewItem)x).SubItems[col].Text;
				// An empty date cell is treated as today's date, so it sorts among current dates
				// rather than first or last.
				if (((ListViewItem)x).SubItems[col].Text == "") strTXT1 = DateTime.Now.ToShortDateString();
				string strTXT2 = ((ListViewItem)y).SubItems[col].Text;
				if (((ListViewItem)y).SubItems[col].Text == "") strTXT2 = DateTime.Now.ToShortDateString();
				returnVal = DateTime.Compare(CommonFunctions.StringToDate(strTXT1),CommonFunctions.StringToDate(strTXT2));
			}
			else if( col == 5)
				returnVal = String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
			else	//Do string Comparison Default
				returnVal = String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
			// Negating reverses the order, so a result of 1 becomes -1.
			if( order == SortOrder.Descending )	//If Descending
				returnVal *= -1;
			return returnVal;
		}
	}
}
