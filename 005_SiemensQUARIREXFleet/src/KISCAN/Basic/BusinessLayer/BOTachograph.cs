using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
	/// <summary>
	/// Business object for the Tachograph operations: each method creates DBTachograph and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// </summary>
	public class BOTachograph
	{
		public bool CheckChartForDeletion(int chartcode)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.CheckChartForDeletion(chartcode);
		}

		public int CheckConcurrencyForFleetSummary(string strMonth, string strSite, ref DataSet inDataSet, int driverid)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.CheckConcurrencyForFleetSummary(strMonth, strSite, ref inDataSet, driverid);
		}

		public int CheckSiteDeleted(int sitecode)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.CheckSiteDeleted(sitecode);
		}

		public int DisplayShiftValue(int iChartCode)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.DisplayShiftValue(iChartCode);
		}

		public string GetCurrentLanguageCode(int iOperCode)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.GetCurrentLanguageCode(iOperCode);
		}

		public int GetDriverOverview(string strDriverNumber, string strMonth, string strSite, ref SqlDataReader dataReader)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.GetDriverOverview(strDriverNumber, strMonth, strSite, ref dataReader);
		}

		public int GetFleetSummary(string strMonth, string strSite, ref SqlDataReader dataReader, ref DataTable objDataTable)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.GetFleetSummary(strMonth, strSite, ref dataReader, ref objDataTable);
		}

		public int GetCardStatus(int iChartCode, ref DataSet dsChartDrivingDetails)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.GetCardStatus(iChartCode, ref dsChartDrivingDetails);
		}
	}
}
