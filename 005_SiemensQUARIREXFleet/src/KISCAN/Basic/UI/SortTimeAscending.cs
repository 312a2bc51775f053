using System;
using System.Collections;
using System.Windows.Forms;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Orders ListViewItem objects ascending by the date-time text in one subitem column.
	/// </summary>
	public class SortTimeAscending : IComparer
	{
		/// <summary>
		/// Column 0 is the item's own text.
		/// </summary>
		private int _colNum = 0;

		public SortTimeAscending(int colNum)
		{
			_colNum = colNum;
		}

		public SortTimeAscending()
		{
		}

		public void SetCoulmn(int colNum)
		{
			_colNum = colNum;
		}
		public int Compare(object x, object y)
		{
			ListViewItem lvit1 = (ListViewItem)x;
			ListViewItem lvit2 = (ListViewItem)y;

			// DateTime.Parse uses the current culture and throws on unparsable text; a column
			// index past the subitems throws too.
			DateTime t1 = DateTime.Parse(lvit1.SubItems[_colNum].Text);
			DateTime t2 = DateTime.Parse(lvit2.SubItems[_colNum].Text);

			if (t1 < t2)
				return -1;
			else if (t1 > t2)
				return 1;
			return 0;
		}

	}
}
