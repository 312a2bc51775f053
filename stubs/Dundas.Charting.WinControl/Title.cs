// Stand-in for the charting control's Title (Dundas.Charting.WinControl.Title): a title drawn above the chart.
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class Title
	{
		private Color m_BackColor;
		private Color m_Color = Color.Black;
		private Font m_Font;
		private string m_strName = "";
		private string m_strText = "";

		public Color BackColor
		{
			get { return m_BackColor; }
			set { m_BackColor = value; }
		}

		public Color Color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public Font Font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}

		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public string Text
		{
			get { return m_strText; }
			set { m_strText = value; }
		}
	}
}
