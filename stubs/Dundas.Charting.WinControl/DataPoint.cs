// Stand-in for the charting control's DataPoint (Dundas.Charting.WinControl.DataPoint): an X
// value (a date is kept as its OLE automation number) and Y values; an empty point marks a gap.
namespace Dundas.Charting.WinControl
{
	public class DataPoint
	{
		private double m_dXValue;
		private double[] m_dYValues;
		private bool m_bEmpty;

		public DataPoint(double xValue, double yValue)
		{
			m_dXValue = xValue;
			m_dYValues = new double[] { yValue };
		}

		public double XValue { get { return m_dXValue; } set { m_dXValue = value; } }
		public double[] YValues { get { return m_dYValues; } set { m_dYValues = value; } }
		public bool Empty { get { return m_bEmpty; } set { m_bEmpty = value; } }
	}
}
