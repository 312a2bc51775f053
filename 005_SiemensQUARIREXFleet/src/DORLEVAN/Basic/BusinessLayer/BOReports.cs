/*
 * Extends the KISCAN reports object with three daily driver queries that share one twelve-argument
 * signature. Each builds its own DBReports, so nothing is kept between calls and they can be
 * called in any order. The int that comes back is DBReports' code, unchanged here.
 */
using System;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
namespace Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer
{
	/// <summary>
	/// The DORLEVAN screens' business object: the same operations as KISCAN's, on the same data layer;
	/// the daily driver reports fill the caller's set (ref).
	/// </summary>
	public class BOReports : Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOReports
	{
		/// <summary>
		/// The arrays, flags and date strings pass through unchecked and in the same order
		/// DBReports takes them, so a change of signature there must be made here too.
		/// </summary>
		public int GetDailyDriverActivityProtocol(string strSiteID, string m_strType, int iDisp, string startDate, string endDate, string[] strDriverName, string[] strDriverDate, string[] strDriverChartCode, string[] strDriverIdNumber, string strActivityDate, bool IntFlag, bool bSelectInd, ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDailyDriverActivityProtocol(strSiteID, m_strType, iDisp, startDate, endDate, strDriverName, strDriverDate, strDriverChartCode, strDriverIdNumber, strActivityDate, IntFlag, bSelectInd, ref dataSet);
		}

		/// <summary>
		/// Because dataSet is passed by ref, whatever set DBReports leaves in it is what the caller
		/// sees, whether that is the one passed in or a new one.
		/// </summary>
		public int GetDailyDriverDateOfChart(string strSiteID, string m_strType, int iDisp, string startDate, string endDate, string[] strDriverName, string[] strDriverDate, string[] strDriverChartCode, string[] strDriverIdNumber, string strActivityDate, bool IntFlag, bool bSelectInd, ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDailyDriverDateOfChart(strSiteID, m_strType, iDisp, startDate, endDate, strDriverName, strDriverDate, strDriverChartCode, strDriverIdNumber, strActivityDate, IntFlag, bSelectInd, ref dataSet);
		}

		/// <summary>
		/// The arguments match the two methods above; only the DBReports method called differs.
		/// </summary>
		public int GetDailyDriverReadingDate(string strSiteID, string m_strType, int iDisp, string startDate, string endDate, string[] strDriverName, string[] strDriverDate, string[] strDriverChartCode, string[] strDriverIdNumber, string strActivityDate, bool IntFlag, bool bSelectInd, ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDailyDriverReadingDate(strSiteID, m_strType, iDisp, startDate, endDate, strDriverName, strDriverDate, strDriverChartCode, strDriverIdNumber, strActivityDate, IntFlag, bSelectInd, ref dataSet);
		}
	}
}
