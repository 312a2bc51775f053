// Stand-in for the charting control's AxisScrollBar (Dundas.Charting.WinControl.AxisScrollBar): the scroll bar of an axis (kept, not drawn).
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class AxisScrollBar
	{
		private Color m_BackColor;
		private Color m_ButtonColor;
		private Color m_LineColor;

		public Color BackColor
		{
			get { return m_BackColor; }
			set { m_BackColor = value; }
		}

		public Color ButtonColor
		{
			get { return m_ButtonColor; }
			set { m_ButtonColor = value; }
		}

		public Color LineColor
		{
			get { return m_LineColor; }
			set { m_LineColor = value; }
		}
	}
}
