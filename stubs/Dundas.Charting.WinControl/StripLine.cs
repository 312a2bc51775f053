// Stand-in for the charting control's StripLine (Dundas.Charting.WinControl.StripLine): a line across the chart at IntervalOffset on its axis, with a title.
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class StripLine
	{
		private Color m_BorderColor = Color.Red;
		private double m_dIntervalOffset;
		private string m_strTitle = "";
		private StringAlignment m_TitleAlignment;
		private Font m_TitleFont;
		private StringAlignment m_TitleLineAlignment;

		public Color BorderColor
		{
			get { return m_BorderColor; }
			set { m_BorderColor = value; }
		}

		public double IntervalOffset
		{
			get { return m_dIntervalOffset; }
			set { m_dIntervalOffset = value; }
		}

		public string Title
		{
			get { return m_strTitle; }
			set { m_strTitle = value; }
		}

		public StringAlignment TitleAlignment
		{
			get { return m_TitleAlignment; }
			set { m_TitleAlignment = value; }
		}

		public Font TitleFont
		{
			get { return m_TitleFont; }
			set { m_TitleFont = value; }
		}

		public StringAlignment TitleLineAlignment
		{
			get { return m_TitleLineAlignment; }
			set { m_TitleLineAlignment = value; }
		}
	}
}
