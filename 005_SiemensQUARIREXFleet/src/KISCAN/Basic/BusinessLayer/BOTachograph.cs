/*
 * Passes tachograph, chart and report queries from the screens to DBTachograph, creating a new
 * DBTachograph on every call so no state is kept between calls. Most methods hand back the DB
 * layer's code and ref results as they are. The site and driver lists are instead turned from
 * DataSet rows into value-object arrays, and there the DB layer's success code 1 is reported to
 * the caller as 0.
 */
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
	/// The site and driver lists are handed back as value objects.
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

		public int GetChartTypeSettings(ref DataSet inDataSet)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.GetChartTypeSettings(ref inDataSet);
		}

		public string GetCurrentLanguageCode(int iOperCode)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.GetCurrentLanguageCode(iOperCode);
		}

		/// <summary>
		/// The reader comes from the DB layer and is passed on unread; this method does not close
		/// it.
		/// </summary>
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

		public int GetTachographTypeSettings(ref DataSet inDataSet)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.GetTachographTypeSettings(ref inDataSet);
		}

		public bool HasTable(string inTableName, ref long rows)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.HasTable(inTableName, ref rows);
		}

		public int GetCardStatus(int iChartCode, ref DataSet dsChartDrivingDetails)
		{
			DBTachograph dbCall = new DBTachograph();
			return dbCall.GetCardStatus(iChartCode, ref dsChartDrivingDetails);
		}

		/// <summary>The sites the operator may see, one VOSiteTag each (KF_SITE_CODE).</summary>
		public int GetSiteList(ref VOSiteTag[] p_arrSites, string p_strOrderBy)
		{
			DBTachograph dbCall = new DBTachograph();
			DataSet dsSites = new DataSet();
			int nResult = dbCall.GetSiteList(ref dsSites, p_strOrderBy);
			// On any other code, or when no table came back, that code is returned as is and
			// p_arrSites keeps whatever the caller passed in, so a 1 with no table reaches the
			// caller as 1.
			if (nResult != 1 || dsSites.Tables.Count == 0)
				return nResult;
			DataRowCollection rows = dsSites.Tables[0].Rows;
			// Zero rows give an empty array and a return of 0. Only KF_SITE_CODE is copied; a
			// DBNull there makes Convert.ToInt32 throw, and nothing here catches it.
			p_arrSites = new VOSiteTag[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				p_arrSites[i] = new VOSiteTag();
				p_arrSites[i].SiteCode = Convert.ToInt32(rows[i]["KF_SITE_CODE"]);
			}
			// This 0 is the translated success: for example, DB code 1 with three rows yields
			// three tags and a return of 0.
			return 0;
		}

		/// <summary>The drivers of the site, one VODriverTag each.</summary>
		public int GetDriverList(long p_lSiteCode, ref VODriverTag[] p_arrDrivers, string p_strOrderBy)
		{
			DBTachograph dbCall = new DBTachograph();
			DataSet dsDrivers = new DataSet();
			int nResult = dbCall.GetDriverList(ref dsDrivers, p_lSiteCode, p_strOrderBy);
			// Same rule as GetSiteList: a failed call or a missing table returns the DB code and
			// leaves p_arrDrivers untouched.
			if (nResult != 1 || dsDrivers.Tables.Count == 0)
				return nResult;
			DataRowCollection rows = dsDrivers.Tables[0].Rows;
			p_arrDrivers = new VODriverTag[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				p_arrDrivers[i] = new VODriverTag();
				p_arrDrivers[i].DriverCode = Convert.ToInt32(rows[i]["KF_DRV_CODE"]);
				// Convert.ToString turns a DBNull number or name into an empty string, so a driver
				// without a forename still gets a tag; only a DBNull KF_DRV_CODE throws.
				p_arrDrivers[i].Reference = Convert.ToString(rows[i]["KF_DRV_ID_NO"]);
				p_arrDrivers[i].ForeName = Convert.ToString(rows[i]["KF_FOR_NM"]);
				p_arrDrivers[i].SurName = Convert.ToString(rows[i]["KF_SUR_NM"]);
			}
			return 0;
		}
	}
}
