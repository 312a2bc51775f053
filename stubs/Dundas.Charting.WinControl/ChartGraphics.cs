// Stand-in for the charting control's ChartGraphics (Dundas.Charting.WinControl.ChartGraphics): the drawing surface handed to paint handlers.
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class ChartGraphics
	{
		private Graphics m_Graphics;

		public Graphics Graphics
		{
			get { return m_Graphics; }
			set { m_Graphics = value; }
		}
	}
}
