// Stand-in for the charting control's Grid (Dundas.Charting.WinControl.Grid): the grid lines of an axis.
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class Grid
	{
		private double m_dInterval;
		private double m_dIntervalOffset;
		private DateTimeIntervalType m_IntervalOffsetType;
		private DateTimeIntervalType m_IntervalType;
		/// <summary>
		/// Lines start Gainsboro here; a Dundas grid's lines start black.
		/// </summary>
		private Color m_LineColor = Color.Gainsboro;
		private bool m_bDisabled;
		private ChartDashStyle m_LineStyle;

		public double Interval
		{
			get { return m_dInterval; }
			set { m_dInterval = value; }
		}

		public double IntervalOffset
		{
			get { return m_dIntervalOffset; }
			set { m_dIntervalOffset = value; }
		}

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

		public Color LineColor
		{
			get { return m_LineColor; }
			set { m_LineColor = value; }
		}

		public bool Disabled
		{
			get { return m_bDisabled; }
			set { m_bDisabled = value; }
		}

		public ChartDashStyle LineStyle
		{
			get { return m_LineStyle; }
			set { m_LineStyle = value; }
		}
	}
}
