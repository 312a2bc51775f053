// Stand-in for the charting control's paint event data (Dundas.Charting.WinControl.ChartPaintEventArgs).
namespace Dundas.Charting.WinControl
{
	public class ChartPaintEventArgs : System.EventArgs
	{
		private ChartGraphics m_ChartGraphics;

		public ChartPaintEventArgs(ChartGraphics chartGraphics)
		{
			m_ChartGraphics = chartGraphics;
		}

		public ChartGraphics ChartGraphics
		{
			get { return m_ChartGraphics; }
		}
	}
}
