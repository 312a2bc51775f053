using System;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
namespace Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer
{
	/// <summary>
	/// The DORLEVAN chart screen's business object: the KISCAN operations, the site and driver
	/// lists through out arrays, and the chart list as value objects built from the data layer's rows.
	/// </summary>
	public class BOTachograph : Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOTachograph
	{
		public int GetCardStatus(int iChartCode, out DataSet dsChartDrivingDetails)
		{
			DBTachograph dbCall = new DBTachograph();
			dsChartDrivingDetails = new DataSet();
			return dbCall.GetCardStatus(iChartCode, ref dsChartDrivingDetails);
		}

		public int GetLastModifiedTimeOfChart(int chartcode, out DataSet ds)
		{
			DBTachograph dbCall = new DBTachograph();
			ds = new DataSet();
			return dbCall.GetLastModifiedTimeOfChart(chartcode, ref ds);
		}

		public int GetSiteList(out VOSiteTag[] out_arrSites, string p_strOrderBy)
		{
			out_arrSites = new VOSiteTag[0];
			return GetSiteList(ref out_arrSites, p_strOrderBy);
		}

		public int GetDriverList(long p_lSiteCode, out VODriverTag[] out_arrDrivers, string p_strOrderBy)
		{
			out_arrDrivers = new VODriverTag[0];
			return GetDriverList(p_lSiteCode, ref out_arrDrivers, p_strOrderBy);
		}

		/// <summary>
		/// The driver's charts of the evaluation month, one VOChart each: the chart's start date
		/// and time (minutes), its reading device (KF_CHART_DAT_SC) and whether it came from a
		/// driver card (KF_SOURCE_DC, 1 or "Y").
		/// </summary>
		public int GetChartList(DateTime p_dtEvalMonth, long p_lDriverCode, out VOChart[] out_arrCharts)
		{
			DBTachograph dbCall = new DBTachograph();
			DataSet dsCharts = new DataSet();
			out_arrCharts = new VOChart[0];
			int nResult = dbCall.GetChartList(ref dsCharts, p_dtEvalMonth, p_lDriverCode);
			if (nResult != 1 || dsCharts.Tables.Count == 0)
				return nResult;
			DataRowCollection rows = dsCharts.Tables[0].Rows;
			out_arrCharts = new VOChart[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				out_arrCharts[i] = new VOChart();
				out_arrCharts[i].ChartCode = Convert.ToInt32(rows[i]["KF_CHART_CODE"]);
				out_arrCharts[i].ChartDate = Convert.ToDateTime(rows[i]["KF_CHART_ST_DT"]);
				out_arrCharts[i].ChartTime = Convert.ToDouble(rows[i]["KF_CHART_ST_TM"]);
				out_arrCharts[i].ReadingDevice = Convert.ToInt32(rows[i]["KF_CHART_DAT_SC"]);
				string strSourceDC = Convert.ToString(rows[i]["KF_SOURCE_DC"]).Trim();
				out_arrCharts[i].SourceDC = (strSourceDC == "1" || strSourceDC.ToUpper() == "Y") ? 1 : 0;
			}
			return 0;
		}
	}
}
