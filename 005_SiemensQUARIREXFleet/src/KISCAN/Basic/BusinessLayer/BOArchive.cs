/*
 * The class holds no fields, so each call stands alone and no order of calls is needed; a new
 * DBArchive is made for each call. Arguments, including arrays and date strings, reach the data
 * layer as given, with no checks or parsing here.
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
	/// Business object for the Archive operations: each method creates DBArchive and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// </summary>
	public class BOArchive
	{
		/// <summary>
		/// Unlike the other methods, this returns the data layer's byte array itself instead of an
		/// int code.
		/// </summary>
		public byte[] GetBinaryFile(string[] arrFileList)
		{
			DBArchive dbCall = new DBArchive();
			return dbCall.GetBinaryFile(arrFileList);
		}

		/// <summary>
		/// The month, site and driver name stay strings here; any conversion is left to DBArchive.
		/// </summary>
		public int GetDCAOverview(string strMonth, string strSite, string strDrvnm, ref System.Data.DataSet dataSet)
		{
			DBArchive dbCall = new DBArchive();
			return dbCall.GetDCAOverview(strMonth, strSite, strDrvnm, ref dataSet);
		}

		public int GetDCASummary(string strMonth, string strSite, ref System.Data.DataSet dataSet)
		{
			DBArchive dbCall = new DBArchive();
			return dbCall.GetDCASummary(strMonth, strSite, ref dataSet);
		}

		/// <summary>
		/// The data set comes first in this method and in GetVUFilelist, but last in the overview
		/// and summary calls, so positional calls must follow each signature.
		/// </summary>
		public int GetDCFilelist(ref System.Data.DataSet dsFilelist, string[] arrDriverList, string startDate, string endDate)
		{
			DBArchive dbCall = new DBArchive();
			return dbCall.GetDCFilelist(ref dsFilelist, arrDriverList, startDate, endDate);
		}

		public int GetParentid()
		{
			DBArchive dbCall = new DBArchive();
			return dbCall.GetParentid();
		}

		/// <summary>
		/// Both flags and the target path go to DBArchive unchanged; this class itself neither
		/// deletes nor copies files.
		/// </summary>
		public int GetRetrivalFile(string[] arrFileList, bool IsDeleteArcFile, string strTargetPath, bool IsForEvaluation)
		{
			DBArchive dbCall = new DBArchive();
			return dbCall.GetRetrivalFile(arrFileList, IsDeleteArcFile, strTargetPath, IsForEvaluation);
		}

		public int GetVUAOverview(string strMonth, string strSite, string strVeh, ref System.Data.DataSet dataSet)
		{
			DBArchive dbCall = new DBArchive();
			return dbCall.GetVUAOverview(strMonth, strSite, strVeh, ref dataSet);
		}

		public int GetVUASummary(string strMonth, string strSite, ref System.Data.DataSet dataSet)
		{
			DBArchive dbCall = new DBArchive();
			return dbCall.GetVUASummary(strMonth, strSite, ref dataSet);
		}

		public int GetVUFilelist(ref System.Data.DataSet dsFilelist, string[] arrVehicleList, string startDate, string endDate)
		{
			DBArchive dbCall = new DBArchive();
			return dbCall.GetVUFilelist(ref dsFilelist, arrVehicleList, startDate, endDate);
		}

		public int GetVehicleList(string strSiteCode, ref System.Data.DataSet dsVehiclelist, string startDate, string endDate)
		{
			DBArchive dbCall = new DBArchive();
			return dbCall.GetVehicleList(strSiteCode, ref dsVehiclelist, startDate, endDate);
		}

		/// <summary>
		/// Both the download ID and the lock status are strings, passed on without being checked.
		/// </summary>
		public int UpdateLockstatus(string strDownloadID, string strLockstatus)
		{
			DBArchive dbCall = new DBArchive();
			return dbCall.UpdateLockstatus(strDownloadID, strLockstatus);
		}
	}
}
