/*
 * Holds one chart's values in five fields behind plain get/set properties. Nothing is computed or
 * checked, so a new instance reads 0, 0.0 and DateTime.MinValue until each value is set.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// One tachograph chart of a driver as listed on the chart screen.
	/// </summary>
	public class VOChart
	{
		private int m_iChartCode;
		private DateTime m_dtChartDate;
		/// <summary>
		/// ChartTime is a double kept apart from ChartDate, so setting one leaves the other
		/// unchanged.
		/// </summary>
		private double m_dChartTime;
		private int m_iReadingDevice;
		private int m_iSourceDC;

		public int ChartCode
		{
			get { return m_iChartCode; }
			set { m_iChartCode = value; }
		}

		public DateTime ChartDate
		{
			get { return m_dtChartDate; }
			set { m_dtChartDate = value; }
		}

		public double ChartTime
		{
			get { return m_dChartTime; }
			set { m_dChartTime = value; }
		}

		public int ReadingDevice
		{
			get { return m_iReadingDevice; }
			set { m_iReadingDevice = value; }
		}

		public int SourceDC
		{
			get { return m_iSourceDC; }
			set { m_iSourceDC = value; }
		}
	}
}
