// Stand-in for the charting control's chart-area cursor (Dundas.Charting.WinControl): the cursor of a chart area (kept, not drawn).
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class AreaCursor
	{
		private DateTimeIntervalType m_IntervalOffsetType;
		private DateTimeIntervalType m_IntervalType;
		private bool m_bUserEnabled;
		private bool m_bUserSelection;

		public DateTimeIntervalType IntervalOffsetType
		{
			get { return m_IntervalOffsetType; }
			set { m_IntervalOffsetType = value; }
		}

		public DateTimeIntervalType IntervalType
		{
			get { return m_IntervalType; }
			set { m_IntervalType = value; }
		}

		public bool UserEnabled
		{
			get { return m_bUserEnabled; }
			set { m_bUserEnabled = value; }
		}

		public bool UserSelection
		{
			get { return m_bUserSelection; }
			set { m_bUserSelection = value; }
		}
	}
}
