namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Figures of the main screen: numbers of vehicles, drivers and charts and the dates of the
	/// newest and oldest chart, as text.
	/// </summary>
	public class VOMainScreen
	{
		private int m_iNoOfVehicles;
		private int m_iNoOfDrivers;
		private int m_iNoOfCharts;
		private string m_strNewestChartFrom;
		private string m_strOldestChartFrom;

		public int GetNoOfVehicles()
		{
			return m_iNoOfVehicles;
		}

		public void SetNoOfVehicles(int inNoOfVehicles)
		{
			m_iNoOfVehicles = inNoOfVehicles;
		}

		public int GetNoOfDrivers()
		{
			return m_iNoOfDrivers;
		}

		public void SetNoOfDrivers(int inNoOfDrivers)
		{
			m_iNoOfDrivers = inNoOfDrivers;
		}

		public int GetNoOfCharts()
		{
			return m_iNoOfCharts;
		}

		public void SetNoOfCharts(int inNoOfCharts)
		{
			m_iNoOfCharts = inNoOfCharts;
		}

		public string GetNewestChartFrom()
		{
			return m_strNewestChartFrom;
		}

		public void SetNewestChartFrom(string inNewestChartFrom)
		{
			m_strNewestChartFrom = inNewestChartFrom;
		}

		public string GetOldestChartFrom()
		{
			return m_strOldestChartFrom;
		}

		public void SetOldestChartFrom(string inOldestChartFrom)
		{
			m_strOldestChartFrom = inOldestChartFrom;
		}
	}
}
