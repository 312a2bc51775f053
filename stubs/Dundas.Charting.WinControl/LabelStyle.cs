// Stand-in for the charting control's LabelStyle (Dundas.Charting.WinControl.LabelStyle): the labels of an axis; Format is the .NET format the labels are written with.
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class LabelStyle
	{
		private Font m_Font;
		private string m_strFormat = "";
		private double m_dInterval;
		private double m_dIntervalOffset;
		private DateTimeIntervalType m_IntervalOffsetType;
		private DateTimeIntervalType m_IntervalType;

		public Font Font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}

		public string Format
		{
			get { return m_strFormat; }
			set { m_strFormat = value; }
		}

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
	}
}
