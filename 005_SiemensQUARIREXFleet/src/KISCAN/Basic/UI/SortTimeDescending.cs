/*
 * Orders ListView rows by a date held as text in one column, latest first.
 */
using System;
using System.Windows.Forms;
using System.Collections;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public class SortTimeDescending : IComparer
	{
		private int _colNum = 0;
		//Default column NUM is 0

		//Default constructor
		public SortTimeDescending()
		{
		}

		public SortTimeDescending(int colNum)
		{
			_colNum = colNum;
		}

		public void SetCoulmn(int colNum)
		{
			_colNum = colNum;
		}

		public int Compare(object x, object y)
		{
			// cast incoming objects to ListViewItems
			ListViewItem itemX = (ListViewItem) x;
			ListViewItem itemY = (ListViewItem) y;

			System.DateTime firstDate, secondDate;
			// Both texts are parsed with Convert.ToDateTime in the current culture, and text that
			// does not parse throws. A later x returns -1, so it sorts ahead of y.
			firstDate = System.Convert.ToDateTime(itemX.SubItems[_colNum].Text);
			secondDate = System.Convert.ToDateTime(itemY.SubItems[_colNum].Text);
			
			if(firstDate > secondDate)
				return -1;
			else if(firstDate < secondDate)
				return 1;
			else
				return 0;
		}
	}
}
