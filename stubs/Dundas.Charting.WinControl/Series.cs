// Stand-in for the charting control's Series (Dundas.Charting.WinControl.Series): a named line of
// points with its colour, width and legend settings.
using System.Drawing;

namespace Dundas.Charting.WinControl
{
	public class Series
	{
		private string m_strName;
		/// <summary>
		/// Starts as Line here, the only value given; a Dundas series starts as Column.
		/// </summary>
		private SeriesChartType m_Type;
		private Color m_Color = Color.Empty;
		private bool m_bShowInLegend = true;
		private DataPointAttributes m_EmptyPointStyle = new DataPointAttributes();
		private string m_strToolTip = "";
		private int m_iBorderWidth = 1;
		/// <summary>
		/// Starts as Time here; a Dundas series starts as Auto.
		/// </summary>
		private ChartValueTypes m_XValueType;
		private DataPointCollection m_Points = new DataPointCollection();
		private string m_strLegendToolTip = "";

		public Series(string name)
		{
			m_strName = name;
		}

		public string Name { get { return m_strName; } set { m_strName = value; } }
		public SeriesChartType Type { get { return m_Type; } set { m_Type = value; } }
		public Color Color { get { return m_Color; } set { m_Color = value; } }
		public bool ShowInLegend { get { return m_bShowInLegend; } set { m_bShowInLegend = value; } }
		public DataPointAttributes EmptyPointStyle { get { return m_EmptyPointStyle; } set { m_EmptyPointStyle = value; } }
		public string ToolTip { get { return m_strToolTip; } set { m_strToolTip = value; } }
		public int BorderWidth { get { return m_iBorderWidth; } set { m_iBorderWidth = value; } }
		public ChartValueTypes XValueType { get { return m_XValueType; } set { m_XValueType = value; } }
		public DataPointCollection Points { get { return m_Points; } }
		public string LegendToolTip { get { return m_strLegendToolTip; } set { m_strLegendToolTip = value; } }
	}
}
