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
	/// Business object for the DriverPlanner operations: each method creates DBDriverPlanner and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// </summary>
	public class BODriverPlanner
	{
		public int AddActivitySetupEvent(string strEventName, string strAttestation, string strAbbreviation, string strEventType)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.AddActivitySetupEvent(strEventName, strAttestation, strAbbreviation, strEventType);
		}

		public int AddEvent(int iEventCode, string strStartDate, int iStartTime, string strEndDate, int iEndTime, string strComment, int iDrvCode, ref string strHiringDate, ref string strLeavingDate)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.AddEvent(iEventCode, strStartDate, iStartTime, strEndDate, iEndTime, strComment, iDrvCode, ref strHiringDate, ref strLeavingDate);
		}

		public bool CheckEventDriver(int iEventCode)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.CheckEventDriver(iEventCode);
		}

		public int CheckExistingEvents(string strStartDate, int iStartTime, string strEndDate, int iEndTime, int iDrvCode, string strEventCode)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.CheckExistingEvents(strStartDate, iStartTime, strEndDate, iEndTime, iDrvCode, strEventCode);
		}

		public int CheckHoursLawRunDriverPlanner(int iDrvCode, ref string strDriverForename, ref string strDriverSurname)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.CheckHoursLawRunDriverPlanner(iDrvCode, ref strDriverForename, ref strDriverSurname);
		}

		public int DeleteActivitySetupEvent(int iEventCode)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.DeleteActivitySetupEvent(iEventCode);
		}

		public int DeleteEvents(string strEventCode, int updationFlag)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.DeleteEvents(strEventCode, updationFlag);
		}

		public int DeleteStatHoliday(int iStatHoliday)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.DeleteStatHoliday(iStatHoliday);
		}

		public int GetAttestationUsage(ref DataSet dsAttestationUsage)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.GetAttestationUsage(ref dsAttestationUsage);
		}

		public int GetCalendarEvents(string strDrvCode, string strSiteCode, string strStartDate, string strEndDate, ref DataSet dsDrvEvents)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.GetCalendarEvents(strDrvCode, strSiteCode, strStartDate, strEndDate, ref dsDrvEvents);
		}

		public int GetDriverEvents(int iDrvCode, string strStartDate, string strEndDate, ref DataSet dsDrvEvents)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.GetDriverEvents(iDrvCode, strStartDate, strEndDate, ref dsDrvEvents);
		}

		public int GetEventList(ref DataSet dsEventList)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.GetEventList(ref dsEventList);
		}

		public int GetEventType(ref DataSet dsEventType)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.GetEventType(ref dsEventType);
		}

		public int GetEventTypeAll(ref DataSet dsEventType)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.GetEventTypeAll(ref dsEventType);
		}

		public int GetEvents(ref DataSet dsEventList)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.GetEvents(ref dsEventList);
		}

		public int GetSelectedEvent(string strEventCode, ref DataSet dsDrvEvents)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.GetSelectedEvent(strEventCode, ref dsDrvEvents);
		}

		public byte[] GetSiteWorkingDays(int iSiteCode)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.GetSiteWorkingDays(iSiteCode);
		}

		public int GetStatHolidayList(ref DataSet dsStatHolidayList)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.GetStatHolidayList(ref dsStatHolidayList);
		}

		public int ModifyActivitySetupEvent(int iEventCode, string strEventName, string strAbbreviation, string strAttestation, string strEventType, int iStandard, String strUpdateDate)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.ModifyActivitySetupEvent(iEventCode, strEventName, strAbbreviation, strAttestation, strEventType, iStandard, strUpdateDate);
		}

		public int ModifyEvent(int iEventCode, string strStartDate, int iStartTime, string strEndDate, int iEndTime, string strComment, string strDrvEventCode, DateTime dtUpdateDate, ref string strHiringDate, ref string strLeavingDate)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.ModifyEvent(iEventCode, strStartDate, iStartTime, strEndDate, iEndTime, strComment, strDrvEventCode, dtUpdateDate, ref strHiringDate, ref strLeavingDate);
		}

		public int UpdateFlagOrNot(string strStartDate, int iStartTime, string strEndDate, int iEndTime, int iDrvCode)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.UpdateFlagOrNot(strStartDate, iStartTime, strEndDate, iEndTime, iDrvCode);
		}
	}
}
