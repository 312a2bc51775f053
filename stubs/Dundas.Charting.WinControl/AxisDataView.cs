// Stand-in for the charting control's AxisDataView (Dundas.Charting.WinControl.AxisDataView): the zoomed view of an axis; NaN shows the whole axis.
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class AxisDataView
	{
		private double m_dSize = double.NaN;
		private double m_dPosition = double.NaN;

		public double Size
		{
			get { return m_dSize; }
			set { m_dSize = value; }
		}

		public double Position
		{
			get { return m_dPosition; }
			set { m_dPosition = value; }
		}
	}
}
