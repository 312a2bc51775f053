/*
 * Carries the driver planner's requests to DBDriverPlanner: activity set-up, driver events,
 * statutory holidays and hours-law checks. It builds one data-layer object per call and keeps no
 * state between calls. Most methods return the data layer's code unchanged. GetCalendarEvents also
 * reshapes the data layer's event rows into one row per calendar day, clipped to the requested
 * period, and hands the result back as a DataView.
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
	/// Business object for the DriverPlanner operations: each method creates DBDriverPlanner and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// The planner calendar gets the period's events as one row per day.
	/// </summary>
	public class BODriverPlanner
	{
		public int AddActivitySetupEvent(string strEventName, string strAttestation, string strAbbreviation, string strEventType)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			return dbCall.AddActivitySetupEvent(strEventName, strAttestation, strAbbreviation, strEventType);
		}

		/// <summary>
		/// The hiring and leaving dates are passed by ref, so whatever the data layer writes into
		/// them reaches the caller.
		/// </summary>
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

		/// <summary>
		/// As in AddEvent, the hiring and leaving dates come back by ref, and the update date goes
		/// through unchanged.
		/// </summary>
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

		/// <summary>
		/// The planner calendar's view: the data layer's events, charts and statutory holidays of
		/// the period, each spread over its days as one row per day (KF_EVENT_DATE) within the
		/// period, with its type, abbreviation (KF_EVENT_DESC) and name. Returns the data layer's
		/// code.
		/// </summary>
		public int GetCalendarEvents(string p_strDrvCode, string p_strSiteCode, string p_strStartDate, string p_strEndDate, ref DataView p_dvEvents)
		{
			DBDriverPlanner dbCall = new DBDriverPlanner();
			// The data layer fills this fresh DataSet, and the caller's view is never read.
			DataSet dsEvents = new DataSet();
			int nResult = dbCall.GetCalendarEvents(p_strDrvCode, p_strSiteCode, p_strStartDate, p_strEndDate, ref dsEvents);
			// The day table is built even when the data layer fails, so the caller always gets a
			// view with these six columns, empty on failure.
			DataTable dtDays = new DataTable("KT_DP_EVENT_DAYS");
			dtDays.Columns.Add("KF_EVENT_DATE", typeof(DateTime));
			dtDays.Columns.Add("KF_EVENT_TYPE", typeof(string));
			dtDays.Columns.Add("KF_EVENT_DESC", typeof(string));
			dtDays.Columns.Add("KF_EVENT_NAME", typeof(string));
			// The driver name and card number columns are always filled with empty strings here.
			dtDays.Columns.Add("KF_EVENT_DRIVER_NAME_TEXT", typeof(string));
			dtDays.Columns.Add("KF_EVENT_DRIVER_CARD_NUM", typeof(string));
			// Rows are spread only when the code is zero and the KT_DP_EVENTS table exists.
			// Otherwise the empty view goes back with the data layer's code.
			if (nResult == 0 && dsEvents.Tables["KT_DP_EVENTS"] != null)
			{
				// DateTime.Parse follows the current culture and throws on text it cannot read.
				// The time of day is dropped so that whole days compare.
				DateTime dtFrom = DateTime.Parse(p_strStartDate).Date;
				DateTime dtTo = DateTime.Parse(p_strEndDate).Date;
				foreach (DataRow row in dsEvents.Tables["KT_DP_EVENTS"].Rows)
				{
					// Events missing either end date give no rows.
					if (row["KF_START_DATE"] == DBNull.Value || row["KF_END_DATE"] == DBNull.Value)
						continue;
					// Start and end are cut to midnight, so an event that ends part way through a
					// day still covers that day.
					DateTime dtStart = Convert.ToDateTime(row["KF_START_DATE"]).Date;
					DateTime dtEnd = Convert.ToDateTime(row["KF_END_DATE"]).Date;
					// The first day is the later of event start and period start, and the last is
					// the earlier of event end and period end. For example, period days 1 to 10
					// with event days -2 to 3 yield days 1, 2 and 3. An event wholly outside the
					// period, or one that ends before it starts, yields none.
					for (DateTime dtDay = (dtStart < dtFrom ? dtFrom : dtStart); dtDay <= dtEnd && dtDay <= dtTo; dtDay = dtDay.AddDays(1))
						dtDays.Rows.Add(new object[] { dtDay, Convert.ToString(row["KF_EVENT_TYPE"]), Convert.ToString(row["KF_ABBREVIATION"]), Convert.ToString(row["KF_EVENT_NAME"]), "", "" });
				}
			}
			// The default view has no sort or filter, so rows come in event order, then day order
			// within each event.
			p_dvEvents = dtDays.DefaultView;
			return nResult;
		}
	}
}
