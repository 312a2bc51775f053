/*
 * Reads and writes a driver planner's data in SQL Server: event definitions with localized names,
 * planned driver events, statutory holidays per site, and the list of sites a user may see. Each
 * method that touches the database gets its connection from
 * DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag"), and the code calls
 * BeginTransaction and ExecuteScalar on it directly, so that connection is expected to come back
 * open. Most methods catch every exception, log it through Logger and report the outcome as an
 * int, where 0 is success and negative values mark failures. Adding, modifying or deleting a
 * driver event then marks the driver's analysis row in KT_INF_ANL_PARAM through
 * SetFlagHourLawEngine or SetFlagHourLawEngineDelete. Event times in KT_DP_EVENTS are minutes
 * after midnight, while the analysis window times are seconds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    /// <summary>
    /// Holds no fields, so instances carry no state between calls; session data such as culture,
    /// current operation, user code, operator code and the selected driver is read from Globals at
    /// call time.
    /// </summary>
    public class DBDriverPlanner
    {
        public DBDriverPlanner()
        {
        }

        /// <summary>
        /// Fills dsEventList with one table, KT_DP_EVENTS's definition table KT_DP_DEFEVENTS,
        /// holding each selectable event definition except those whose type is 'Statutory'. The
        /// returned KF_EVENT_NAME is the abbreviation plus a space plus a display name. Returns 0
        /// on success and -1 after logging any exception.
        /// </summary>
        public int GetEventList(ref DataSet dsEventList)
        {
            try
            {
                // The eleven display names are looked up for the session culture before the query
                // runs, because the query swaps them in for the stored English names of the
                // built-in definitions.
                string strWorkingDay = ResourceHandler.GetValue("Events.Working Day", Globals.GetInstance().Culture);
                string strTraining = ResourceHandler.GetValue("Events.Training", Globals.GetInstance().Culture);
                string strTachographChart = ResourceHandler.GetValue("Events.Tachograph Chart", Globals.GetInstance().Culture);
                string strDailyRestCompensation = ResourceHandler.GetValue("Events.Daily Rest Compensation", Globals.GetInstance().Culture);
                string strWeeklyRestCompensation = ResourceHandler.GetValue("Events.Weekly Rest Compensation", Globals.GetInstance().Culture);
                string strPersonalHoliday = ResourceHandler.GetValue("Events.Personal Holiday", Globals.GetInstance().Culture);
                string strStatutoryHolidays = ResourceHandler.GetValue("Events.Statutory Holidays", Globals.GetInstance().Culture);
                string strNonWorkingDay = ResourceHandler.GetValue("Events.Non-Working Day", Globals.GetInstance().Culture);
                string strSickness = ResourceHandler.GetValue("Events.Sickness", Globals.GetInstance().Culture);
                string strAbsentWithoutLeave = ResourceHandler.GetValue("Events.Absent Without Leave", Globals.GetInstance().Culture);
                string strParentalLeave = ResourceHandler.GetValue("Events.Parental Leave", Globals.GetInstance().Culture);

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // The CASE only applies to rows with KF_STANDARD = 0, which are the built-in
                // definitions (AddActivitySetupEvent stores 1 for the ones users add). For
                // example, a built-in row with abbreviation "WD" and name 'Working Day' becomes
                // "WD " followed by the localized text, while a user-added row keeps its stored
                // name after the abbreviation.
                string strQuery = "select KF_EVENT_ID, " +
                                    "(KF_ABBREVIATION + ' ' + " +
                                    "(case " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Working Day') then(@WorkingDay) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Training') then(@Training) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Tachograph Chart') then(@TachographChart) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Daily Rest Compensation') then(@DailyRestCompensation) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Weekly Rest Compensation') then(@WeeklyRestCompensation) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Personal Holiday') then(@PersonalHoliday) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Statutory Holidays') then(@StatutoryHolidays) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Non-Working Day') then(@NonWorkingDay) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Sickness') then(@Sickness) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Absent Without Leave') then(@AbsentWithoutLeave) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Parental Leave') then(@ParentalLeave) " +
                                    "else(KF_EVENT_NAME) end)) as KF_EVENT_NAME, KF_STANDARD from " +
                                    "KT_DP_DEFEVENTS where KF_EVENT_TYPE <> 'Statutory'";

                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                // A SqlParameter whose Value is null is sent as not supplied and makes the command
                // fail, so a missing resource is replaced by an empty string; the row then shows
                // only the abbreviation and a trailing space.
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@WorkingDay", strWorkingDay ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@Training", strTraining ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@TachographChart", strTachographChart ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@DailyRestCompensation", strDailyRestCompensation ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@WeeklyRestCompensation", strWeeklyRestCompensation ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@PersonalHoliday", strPersonalHoliday ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@StatutoryHolidays", strStatutoryHolidays ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@NonWorkingDay", strNonWorkingDay ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@Sickness", strSickness ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@AbsentWithoutLeave", strAbsentWithoutLeave ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@ParentalLeave", strParentalLeave ?? ""));
                // Fill adds the rows into the caller's DataSet under this table name; calling
                // again with the same DataSet and no primary key on the table appends a second
                // copy of the rows.
                sqlAdap.Fill(dsEventList, "KT_DP_DEFEVENTS");

                return 0;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "GetEventList", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Reports whether the proposed period of driver iDrvCode clashes with anything already
        /// recorded. Returns 0 when free, 1 when a planned event or a tachograph chart overlaps, 2
        /// when a statutory holiday of the driver's site falls inside the dates, and -1 after
        /// logging an exception. Dates are parsed with DateTime.Parse under the current culture;
        /// times are minutes after midnight.
        /// </summary>
        public int CheckExistingEvents(string strStartDate, int iStartTime, string strEndDate, int iEndTime, int iDrvCode, string strEventCode)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                //Checking if the driver events exist

                string strQuery = null;
                // The query depends on Globals' CurrentOperation: when adding, every event of the
                // driver counts; when modifying, the event being edited (strEventCode) is left out
                // so it cannot clash with itself.
                if(Globals.GetInstance().CurrentOperation == "Add")
                {
                    // Two periods overlap when the existing one starts before the new end and ends
                    // after the new start, with equal dates settled by comparing times, bounds
                    // included. Example: new event 03/10 08:00 (480) to 12:00 (720); an existing
                    // event ending 03/10 at 480 matches because its end date equals the new start
                    // date and 480 >= 480, so touching periods count as a clash.
                    strQuery = "select * from KT_DP_EVENTS where " +
                        "((convert(datetime, KF_START_DATE, 101) < convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101)) " +
                        "OR (convert(datetime, KF_START_DATE, 101) = convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101) and KF_START_TIME <= " + iEndTime + ")) " +
                        "and ((convert(datetime, KF_END_DATE, 101) > convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101)) " +
                        "OR (convert(datetime, KF_END_DATE, 101) = convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101) and KF_END_TIME >= " + iStartTime + ")) " +
                        "and KF_DRV_CODE = " + iDrvCode;
                }
                else if(Globals.GetInstance().CurrentOperation == "Modify")
                {
                    // Same overlap test as the Add branch, plus the exclusion of the edited row
                    // through the @DrvEventCode parameter.
                    strQuery = "select * from KT_DP_EVENTS where " +
                        "((convert(datetime, KF_START_DATE, 101) < convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101)) " +
                        "OR (convert(datetime, KF_START_DATE, 101) = convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101) and KF_START_TIME <= " + iEndTime + ")) " +
                        "and ((convert(datetime, KF_END_DATE, 101) > convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101)) " +
                        "OR (convert(datetime, KF_END_DATE, 101) = convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101) and KF_END_TIME >= " + iStartTime + ")) " +
                        "and KF_DRV_CODE = " + iDrvCode + " and KF_DRIVER_EVENT_ID <> @DrvEventCode";
                }
                
                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                // The parameter is attached in both branches; the Add query does not reference it.
                // A null strEventCode is sent as DBNull so the parameter still has a value.
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@DrvEventCode", (object)strEventCode ?? DBNull.Value));
                DataSet dsExisting = new DataSet();
                sqlAdap.Fill(dsExisting, "KT_DP_EVENTS");

                // The three checks run in order and each later query runs only when the earlier
                // one found nothing, so the return value names the first kind of clash found, not
                // all of them.
                if (dsExisting.Tables["KT_DP_EVENTS"].Rows.Count == 0)
                {
                    //Checking if the driver chart exist

                    strQuery = "select * from KT_CHART_DRIVER_VEHICLE where " +
                        "((convert(datetime, KF_CHART_ST_DT, 101) < convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101)) " +
                        "OR (convert(datetime, KF_CHART_ST_DT, 101) = convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101) and KF_CHART_ST_TM <= " + iEndTime + ")) " +
                        "and ((convert(datetime, KF_CHART_FN_DT, 101) > convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101)) " +
                        "OR (convert(datetime, KF_CHART_FN_DT, 101) = convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101) and KF_CHART_FN_TM >= " + iStartTime + ")) " +
                        "and KF_DRV_CODE = " + iDrvCode;

                    // Charts are checked with the same boundary rule, using the chart's start and
                    // finish date and time columns, and are added to the same DataSet under their
                    // own table name.
                    sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                    sqlAdap.Fill(dsExisting, "KT_CHART_DRIVER_VEHICLE");

                    if (dsExisting.Tables["KT_CHART_DRIVER_VEHICLE"].Rows.Count == 0)
                    {
                        //Checking if the stat holidays exist

                        strQuery = "select a.KF_STATHOLIDAY_ID from KT_DP_STATHOLIDAY a, KT_DRIVER b where a.KF_SITE_CODE = b.KF_SITE_CODE and " +
                            "convert(datetime, a.KF_DATE, 101) between convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101) and " +
                            "convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101) and b.KF_DRV_CODE = " + iDrvCode;

                        // Holidays belong to sites, so the driver row is joined on KF_SITE_CODE to
                        // find the driver's site; any holiday date between the start and end
                        // dates, both inclusive and compared by date only, gives return value 2.
                        sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                        sqlAdap.Fill(dsExisting, "KT_DP_STATHOLIDAY");

                        if (dsExisting.Tables["KT_DP_STATHOLIDAY"].Rows.Count == 0)
                        {
                            return 0;
                        }
                        else
                            return 2;
                    }
                    else
                        return 1;
                }
                else
                    return 1;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "CheckExistingEvents", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Inserts one planned event for driver iDrvCode after checking that the period lies inside
        /// the driver's employment. Returns 0 on success, -4 when the driver is not available (with
        /// strHiringDate and strLeavingDate filled for the message), and -1 on a failed insert or
        /// any logged exception.
        /// </summary>
        public int AddEvent(int iEventCode, string strStartDate, int iStartTime, string strEndDate, int iEndTime, string strComment, int iDrvCode, ref string strHiringDate, ref string strLeavingDate)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                //Checking for Driver Availability Period

                string strQuery = "select KF_DRV_CODE, KF_HIRING_DT, KF_LEAVING_DT from KT_DRIVER where KF_DRV_CODE = "
                    + iDrvCode + " and ((KF_HIRING_DT IS NULL or convert(datetime, KF_HIRING_DT, 101) > convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101)) " +
                    "OR (KF_LEAVING_DT IS NOT NULL and convert(datetime, KF_LEAVING_DT, 101) < convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101)))";

                // A row comes back only when the driver is not available: the hiring date is
                // missing or after the event start, or a leaving date exists and is before the
                // event end. Example: hiring date 01/05 and an event starting 01/03 returns the
                // driver row, so the method answers -4.
                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                DataSet dsAvailabilityCheck = new DataSet();
                sqlAdap.Fill(dsAvailabilityCheck, "KT_DRIVER");

                // The dates are formatted by CommonFunctions.DateToString; an empty strLeavingDate
                // means the driver has no leaving date.
                if (dsAvailabilityCheck.Tables["KT_DRIVER"].Rows.Count > 0)
                {
                    strHiringDate = CommonFunctions.DateToString(Convert.ToDateTime(dsAvailabilityCheck.Tables["KT_DRIVER"].Rows[0]["KF_HIRING_DT"]));
                    strLeavingDate = (dsAvailabilityCheck.Tables["KT_DRIVER"].Rows[0]["KF_LEAVING_DT"] == DBNull.Value) ? "" : CommonFunctions.DateToString(Convert.ToDateTime(dsAvailabilityCheck.Tables["KT_DRIVER"].Rows[0]["KF_LEAVING_DT"]));
                    return -4;
                }
                else
                {
                    // KF_UPDATE_DATE is set by the server's getdate(), and that value is what
                    // ModifyEvent later compares to detect concurrent edits.
                    strQuery = "insert into KT_DP_EVENTS (KF_EVENT_ID, KF_DRV_CODE, KF_START_DATE, KF_START_TIME, KF_END_DATE, KF_END_TIME, KF_COMMENT, KF_UPDATE_USER, KF_UPDATE_DATE) " +
                    "values (@EventID, @DrvCode, @StartDate, @StartTime, @EndDate, @EndTime, @Comment, @User, getdate())";

                    // The single insert runs inside its own transaction so that a result of zero
                    // rows can be rolled back rather than left open.
                    SqlTransaction sqlTran = sqlCon.BeginTransaction();
                    SqlCommand sqlCom = sqlTran.Connection.CreateCommand();
                    sqlCom.Transaction = sqlTran;
                    sqlCom.CommandText = strQuery;

                    sqlCom.Parameters.Add(new SqlParameter("@EventID", iEventCode));
                    sqlCom.Parameters.Add(new SqlParameter("@DrvCode", iDrvCode));
                    sqlCom.Parameters.Add(new SqlParameter("@StartDate", CommonFunctions.StringToDate(strStartDate)));
                    sqlCom.Parameters.Add(new SqlParameter("@StartTime", iStartTime));
                    sqlCom.Parameters.Add(new SqlParameter("@EndDate", CommonFunctions.StringToDate(strEndDate)));
                    sqlCom.Parameters.Add(new SqlParameter("@EndTime", iEndTime));
                    sqlCom.Parameters.Add(new SqlParameter("@Comment", strComment));
                    sqlCom.Parameters.Add(new SqlParameter("@User", Globals.UserCode));

                    int iStatus = sqlCom.ExecuteNonQuery();
                    if (iStatus > 0)
                    {
                        // The commit happens before the flag update, so the flag runs outside the
                        // insert's transaction; SetFlagHourLawEngine catches and logs its own
                        // errors, so a failure there does not undo the insert or change the return
                        // value of 0.
                        sqlTran.Commit();
                        sqlCom.Dispose();
                        //Setting the FLAG_HOUR_LAW_ENGINE to 1
                        SetFlagHourLawEngine(strStartDate, iStartTime, strEndDate, iEndTime, iDrvCode);
                        return 0;
                    }
                    else
                    {
                        sqlTran.Rollback();
                        sqlCom.Dispose();
                        return -1;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "AddEvent", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Fills dsDrvEvents with the planned events of driver iDrvCode that touch the date range,
        /// joined to their definitions for a display name. Returns 0 or, after logging an
        /// exception, -1.
        /// </summary>
        public int GetDriverEvents(int iDrvCode, string strStartDate, string strEndDate, ref DataSet dsDrvEvents)
        {
            try
            {
                string strWorkingDay = ResourceHandler.GetValue("Events.Working Day", Globals.GetInstance().Culture);
                string strTraining = ResourceHandler.GetValue("Events.Training", Globals.GetInstance().Culture);
                string strTachographChart = ResourceHandler.GetValue("Events.Tachograph Chart", Globals.GetInstance().Culture);
                string strDailyRestCompensation = ResourceHandler.GetValue("Events.Daily Rest Compensation", Globals.GetInstance().Culture);
                string strWeeklyRestCompensation = ResourceHandler.GetValue("Events.Weekly Rest Compensation", Globals.GetInstance().Culture);
                string strPersonalHoliday = ResourceHandler.GetValue("Events.Personal Holiday", Globals.GetInstance().Culture);
                string strStatutoryHolidays = ResourceHandler.GetValue("Events.Statutory Holidays", Globals.GetInstance().Culture);
                string strNonWorkingDay = ResourceHandler.GetValue("Events.Non-Working Day", Globals.GetInstance().Culture);
                string strSickness = ResourceHandler.GetValue("Events.Sickness", Globals.GetInstance().Culture);
                string strAbsentWithoutLeave = ResourceHandler.GetValue("Events.Absent Without Leave", Globals.GetInstance().Culture);
                string strParentalLeave = ResourceHandler.GetValue("Events.Parental Leave", Globals.GetInstance().Culture);

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Stored minutes are split into hours (value/60) and minutes (value%60), each
                // passed through dbo.TwoDigitNumber and joined with a colon; 545 gives 9 and 5.
                // The display name is the abbreviation plus the localized name for built-in rows
                // and the stored name otherwise. The range test keeps events starting on or before
                // the end date and ending on or after the start date, by date only.
                string strQuery = "select a.KF_START_DATE, " +
                                "cast(dbo.TwoDigitNumber(a.KF_START_TIME/60) as varchar) + ':' + cast(dbo.TwoDigitNumber(a.KF_START_TIME%60) as varchar) as KF_START_TIME, " +
                                "a.KF_END_DATE, " +
                                "cast(dbo.TwoDigitNumber(a.KF_END_TIME/60) as varchar) + ':' + cast(dbo.TwoDigitNumber(a.KF_END_TIME%60) as varchar) as KF_END_TIME, " +
                                "(case " +
                                "when(b.KF_STANDARD = 0 and b.KF_EVENT_NAME = 'Working Day') then(b.KF_ABBREVIATION + ' ' + @WorkingDay) " +
                                "when(b.KF_STANDARD = 0 and b.KF_EVENT_NAME = 'Training') then(b.KF_ABBREVIATION + ' ' + @Training) " +
                                "when(b.KF_STANDARD = 0 and b.KF_EVENT_NAME = 'Tachograph Chart') then(b.KF_ABBREVIATION + ' ' + @TachographChart) " +
                                "when(b.KF_STANDARD = 0 and b.KF_EVENT_NAME = 'Daily Rest Compensation') then(b.KF_ABBREVIATION + ' ' + @DailyRestCompensation) " +
                                "when(b.KF_STANDARD = 0 and b.KF_EVENT_NAME = 'Weekly Rest Compensation') then(b.KF_ABBREVIATION + ' ' + @WeeklyRestCompensation) " +
                                "when(b.KF_STANDARD = 0 and b.KF_EVENT_NAME = 'Personal Holiday') then(b.KF_ABBREVIATION + ' ' + @PersonalHoliday) " +
                                "when(b.KF_STANDARD = 0 and b.KF_EVENT_NAME = 'Statutory Holidays') then(b.KF_ABBREVIATION + ' ' + @StatutoryHolidays) " +
                                "when(b.KF_STANDARD = 0 and b.KF_EVENT_NAME = 'Non-Working Day') then(b.KF_ABBREVIATION + ' ' + @NonWorkingDay) " +
                                "when(b.KF_STANDARD = 0 and b.KF_EVENT_NAME = 'Sickness') then(b.KF_ABBREVIATION + ' ' + @Sickness) " +
                                "when(b.KF_STANDARD = 0 and b.KF_EVENT_NAME = 'Absent Without Leave') then(b.KF_ABBREVIATION + ' ' + @AbsentWithoutLeave) " +
                                "when(b.KF_STANDARD = 0 and b.KF_EVENT_NAME = 'Parental Leave') then(b.KF_ABBREVIATION + ' ' + @ParentalLeave) " +
                                "else(b.KF_ABBREVIATION + ' ' + b.KF_EVENT_NAME) end) as KF_EVENT_NAME, b.KF_ABBREVIATION, b.KF_STANDARD, a.KF_DRIVER_EVENT_ID from KT_DP_EVENTS a, KT_DP_DEFEVENTS b where " +
                                    "a.KF_EVENT_ID = b.KF_EVENT_ID and" +
                                    " a.KF_DRV_CODE = " + iDrvCode + " and convert(datetime, a.KF_START_DATE, 101) <= convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101) and " +
                                    "convert(datetime, a.KF_END_DATE, 101) >= convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101) " +
                                    "order by KF_START_DATE, KF_START_TIME";

                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                // As in GetEventList, each missing resource text is sent as an empty string so the
                // parameter is always supplied.
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@WorkingDay", strWorkingDay ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@Training", strTraining ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@TachographChart", strTachographChart ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@DailyRestCompensation", strDailyRestCompensation ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@WeeklyRestCompensation", strWeeklyRestCompensation ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@PersonalHoliday", strPersonalHoliday ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@StatutoryHolidays", strStatutoryHolidays ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@NonWorkingDay", strNonWorkingDay ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@Sickness", strSickness ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@AbsentWithoutLeave", strAbsentWithoutLeave ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@ParentalLeave", strParentalLeave ?? ""));
                sqlAdap.Fill(dsDrvEvents, "KT_DP_EVENTS");

                return 0;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "GetDriverEvents", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Deletes one or more planned events, given as a comma-separated list of ids, together
        /// with their KT_INF_WORK_REF rows, in one transaction. Returns 0 when at least one event
        /// row was deleted, otherwise -1; with updationFlag equal to 1 the session driver's
        /// analysis flag is set afterwards.
        /// </summary>
        public int DeleteEvents(string strEventCode, int updationFlag)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                SqlTransaction sqlTran = sqlCon.BeginTransaction();
                SqlCommand sqlCom = sqlTran.Connection.CreateCommand();
                sqlCom.Transaction = sqlTran;

                // The id parameters are added to sqlCom once and stay attached when CommandText is
                // changed, so both deletes use the same @EventId0, @EventId1 and so on.
                string strIdList = AddEventIdParameters(sqlCom, strEventCode);
                string strQuery = "delete from KT_INF_WORK_REF where KF_DRIVER_EVENT_ID in (" + strIdList + ")";
                sqlCom.CommandText = strQuery;
                int iResult = sqlCom.ExecuteNonQuery();
                // Referencing rows are deleted first; zero deleted rows are accepted here because
                // an event need not have any, whereas the event delete below must remove at least
                // one row or everything is rolled back.
                if (iResult >= 0)
                {
                    strQuery = "delete from KT_DP_EVENTS where KF_DRIVER_EVENT_ID in (" + strIdList + ")";
                    sqlCom.CommandText = strQuery;
                    iResult = sqlCom.ExecuteNonQuery();
                    if (iResult > 0)
                    {
                        // The commit precedes the flag update, so the deletions stay in place
                        // whatever the flag update does.
                        sqlTran.Commit();
                        sqlCom.Dispose();
                        if (updationFlag == 1)
                        {
                            // The driver whose flag is set comes from the session's "Driver"
                            // entry, not from the deleted rows.
                            int iDrvCode = Convert.ToInt32(Globals.GetInstance().SessionInfo["Driver"]);
                            //Setting the FLAG_HOUR_LAW_ENGINE to 1
                            SetFlagHourLawEngineDelete(iDrvCode);
                        }
                        return 0;
                    }
                    else
                    {
                        sqlTran.Rollback();
                        sqlCom.Dispose();
                        return -1;
                    }
                }
                else
                {
                    sqlTran.Rollback();
                    sqlCom.Dispose();
                    return -1;
                }

            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "DeleteEvents", "DBDriverPlanner");
                return -1;
            }
        }

        private static string AddEventIdParameters(SqlCommand sqlCom, string strEventCodes)
        {
            string[] strParts = (strEventCodes ?? "").Split(',');
            string[] strNames = new string[strParts.Length];
            for (int i = 0; i < strParts.Length; i++)
            {
                // Spaces are trimmed before single quotes, so quoted ids such as '12' are
                // accepted. A null or empty list splits into one empty part, and long.Parse then
                // throws FormatException, which reaches the caller's catch.
                long lId = long.Parse(strParts[i].Trim().Trim('\''));
                strNames[i] = "@EventId" + i;
                sqlCom.Parameters.Add(new SqlParameter(strNames[i], lId));
            }
            return string.Join(", ", strNames);
        }

        /// <summary>
        /// Fills dsDrvEvents with the single planned event whose KF_DRIVER_EVENT_ID is
        /// strEventCode, with times formatted as in GetDriverEvents. Its KF_UPDATE_DATE matters:
        /// ModifyEvent rejects an edit with -3 unless the dtUpdateDate it receives matches the
        /// stored value. Returns 0, or -1 after logging.
        /// </summary>
        public int GetSelectedEvent(string strEventCode, ref DataSet dsDrvEvents)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "select KF_START_DATE, " +
                                "cast(dbo.TwoDigitNumber(KF_START_TIME/60) as varchar) + ':' + cast(dbo.TwoDigitNumber(KF_START_TIME%60) as varchar) as KF_START_TIME, " +
                                "KF_END_DATE, " +
                                "cast(dbo.TwoDigitNumber(KF_END_TIME/60) as varchar) + ':' + cast(dbo.TwoDigitNumber(KF_END_TIME%60) as varchar) as KF_END_TIME, " +
                                "KF_COMMENT, KF_EVENT_ID, KF_UPDATE_DATE from KT_DP_EVENTS where KF_DRIVER_EVENT_ID = @DrvEventCode";

                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@DrvEventCode", strEventCode));
                sqlAdap.Fill(dsDrvEvents, "KT_DP_EVENTS");

                return 0;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "GetSelectedEvent", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Updates one planned event using an optimistic concurrency check. Returns 0 on success,
        /// -4 when the new period falls outside the driver's employment (out strings filled), -2
        /// when the event row no longer exists or the update touches no row, -3 when the stored
        /// update date differs from dtUpdateDate, and -1 otherwise or after logging an exception.
        /// </summary>
        public int ModifyEvent(int iEventCode, string strStartDate, int iStartTime, string strEndDate, int iEndTime, string strComment,
                                string strDrvEventCode, DateTime dtUpdateDate, ref string strHiringDate, ref string strLeavingDate)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                //Checking for Driver Availability Period

                string strQuery = "select KF_DRV_CODE, KF_HIRING_DT, KF_LEAVING_DT from KT_DRIVER where KF_DRV_CODE = " +
                                    "(select KF_DRV_CODE from KT_DP_EVENTS where KF_DRIVER_EVENT_ID = @DrvEventCode)" +
                                    " and ((KF_HIRING_DT IS NULL or convert(datetime, KF_HIRING_DT, 101) > convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101)) " +
                                    "OR (KF_LEAVING_DT IS NOT NULL and convert(datetime, KF_LEAVING_DT, 101) < convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101)))";

                // The availability test is the one in AddEvent, but the driver is found through
                // the stored event row, so the edited event's driver is checked without a driver
                // code being passed in.
                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@DrvEventCode", strDrvEventCode));
                DataSet dsAvailabilityCheck = new DataSet();
                sqlAdap.Fill(dsAvailabilityCheck, "KT_DRIVER");

                if (dsAvailabilityCheck.Tables["KT_DRIVER"].Rows.Count > 0)
                {
                    strHiringDate = CommonFunctions.DateToString(Convert.ToDateTime(dsAvailabilityCheck.Tables["KT_DRIVER"].Rows[0]["KF_HIRING_DT"]));
                    strLeavingDate = (dsAvailabilityCheck.Tables["KT_DRIVER"].Rows[0]["KF_LEAVING_DT"] == DBNull.Value) ? "" : CommonFunctions.DateToString(Convert.ToDateTime(dsAvailabilityCheck.Tables["KT_DRIVER"].Rows[0]["KF_LEAVING_DT"]));
                    return -4;
                }
                else
                {
                    // The stored update date is read outside any transaction, before the update
                    // starts.
                    SqlCommand sqlCom = sqlCon.CreateCommand();
                    sqlCom.CommandText = "select KF_UPDATE_DATE from KT_DP_EVENTS where KF_DRIVER_EVENT_ID = @DrvEventCode";
                    sqlCom.Parameters.Add(new SqlParameter("@DrvEventCode", strDrvEventCode));
                    string strTime = Convert.ToString(sqlCom.ExecuteScalar());
                    // Both a missing row (null scalar) and a NULL column convert to an empty
                    // string, and DBNull.Value.ToString() is also empty, so either case gives -2.
                    if (strTime == "" || strTime == System.DBNull.Value.ToString())
                    {
                        return -2;
                    }
                    else
                    {
                        // Both sides pass through a string in the current culture's default
                        // format, which drops fractions of a second; 10:15:30.457 and 10:15:30 are
                        // therefore equal, so the check works at one-second resolution.
                        if (Convert.ToDateTime(dtUpdateDate.ToString()) != Convert.ToDateTime(strTime))
                        {
                            return -3;
                        }

                        strQuery = "update KT_DP_EVENTS set KF_EVENT_ID = @EventCode, KF_START_DATE = @StartDate, KF_START_TIME = @StartTime, " +
                                    "KF_END_DATE = @EndDate, KF_END_TIME = @EndTime, KF_COMMENT = @Comment, KF_UPDATE_USER = @User, KF_UPDATE_DATE = getdate() " +
                                    "where KF_DRIVER_EVENT_ID = @DrvEventCode";
                        // The update runs in its own transaction so that an unexpected row count
                        // can be rolled back.
                        SqlTransaction sqlTran = sqlCon.BeginTransaction();
                        sqlCom = sqlTran.Connection.CreateCommand();
                        sqlCom.Transaction = sqlTran;
                        sqlCom.CommandText = strQuery;

                        sqlCom.Parameters.Add(new SqlParameter("@EventCode", iEventCode));
                        sqlCom.Parameters.Add(new SqlParameter("@StartDate", CommonFunctions.StringToDate(strStartDate)));
                        sqlCom.Parameters.Add(new SqlParameter("@StartTime", iStartTime));
                        sqlCom.Parameters.Add(new SqlParameter("@EndDate", CommonFunctions.StringToDate(strEndDate)));
                        sqlCom.Parameters.Add(new SqlParameter("@EndTime", iEndTime));
                        sqlCom.Parameters.Add(new SqlParameter("@Comment", strComment));
                        sqlCom.Parameters.Add(new SqlParameter("@User", Globals.UserCode));
                        sqlCom.Parameters.Add(new SqlParameter("@DrvEventCode", strDrvEventCode));

                        int iStatus = sqlCom.ExecuteNonQuery();
                        // Exactly one row is the only committed outcome; zero rows means the event
                        // vanished after the read (-2), and any other count is rolled back as -1.
                        if (iStatus == 1)
                        {
                            sqlTran.Commit();
                            sqlCom.Dispose();
                            // The flag uses the session's "Driver" entry as driver code, and the
                            // new period is what the analysis window is tested against.
                            int iDrvCode = Convert.ToInt32(Globals.GetInstance().SessionInfo["Driver"]);
                            //Setting the FLAG_HOUR_LAW_ENGINE to 1
                            SetFlagHourLawEngine(strStartDate, iStartTime, strEndDate, iEndTime, iDrvCode);
                            return 0;
                        }
                        else if (iStatus == 0)
                        {
                            sqlTran.Rollback();
                            sqlCom.Dispose();
                            return -2;
                        }
                        else
                        {
                            sqlTran.Rollback();
                            sqlCom.Dispose();
                            return -1;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "ModifyEvent", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// KF_WORKING_DAYS must fit in a byte (0 to 255), otherwise Convert.ToByte throws. This
        /// method catches nothing. A missing site row gives a null scalar, and a null cell gives
        /// DBNull; both are read as 0, no working days.
        /// </summary>
        public byte[] GetSiteWorkingDays(int iSiteCode)
        {
            //Getting the site working days
            SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
            string strQuery = "select KF_WORKING_DAYS from KT_SITES where KF_SITE_CODE = " + iSiteCode;
            SqlCommand sqlCom = sqlCon.CreateCommand();
            sqlCom.CommandText = strQuery;
            object objWorkingDays = sqlCom.ExecuteScalar();
            int iWorkingDays = (objWorkingDays == DBNull.Value) ? 0 : Convert.ToInt32(objWorkingDays);

            byte[] bWorkingDays = CommonFunctions.ByteToBits(Convert.ToByte(iWorkingDays));

            return bWorkingDays;
        }

        /// <summary>
        /// Fills dsDrvEvents with all calendar entries in the date range: the driver's planned
        /// events and tachograph charts when strDrvCode is not empty, then the statutory holidays
        /// of site strSiteCode. All three queries fill the same table name, so their rows are
        /// appended to one table and their column names line up. Returns 0, or -1 after logging.
        /// </summary>
        public int GetCalendarEvents(string strDrvCode, string strSiteCode, string strStartDate, string strEndDate, ref DataSet dsDrvEvents)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                //DRIVER ACTIVTIES - START

                if (strDrvCode != "")
                {
                    // START_TIME keeps the raw minutes next to the formatted KF_START_TIME, which
                    // makes numeric sorting or comparison by start possible. Events are kept when
                    // they start on or before the end date and end on or after the start date,
                    // compared by date only.
                    string strQuery = "select a.KF_START_DATE, " +
                                    "cast(dbo.TwoDigitNumber(a.KF_START_TIME/60) as varchar) + ':' + cast(dbo.TwoDigitNumber(a.KF_START_TIME%60) as varchar) as KF_START_TIME, " +
                                    "a.KF_START_TIME as START_TIME, a.KF_END_DATE, " +
                                    "cast(dbo.TwoDigitNumber(a.KF_END_TIME/60) as varchar) + ':' + cast(dbo.TwoDigitNumber(a.KF_END_TIME%60) as varchar) as KF_END_TIME, b.KF_ABBREVIATION, b.KF_EVENT_TYPE, " +
                                    "b.KF_EVENT_NAME, b.KF_STANDARD from KT_DP_EVENTS a, KT_DP_DEFEVENTS b where a.KF_EVENT_ID = b.KF_EVENT_ID and " +
                                    "convert(datetime, a.KF_START_DATE, 101) <= convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101) and " +
                                    "convert(datetime, a.KF_END_DATE, 101) >= convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101) and a.KF_DRV_CODE = @DrvCode";

                    SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                    sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@DrvCode", strDrvCode));
                    sqlAdap.Fill(dsDrvEvents, "KT_DP_EVENTS");

                    // Chart rows are shaped like event rows: the chart's start and finish become
                    // KF_START_DATE and KF_END_DATE, the abbreviation and type come from the
                    // definition row with KF_EVENT_ID 3, the name is fixed to 'Tachograph Chart',
                    // and KF_STANDARD is a bit 0.
                    strQuery = "select a.KF_CHART_ST_DT as KF_START_DATE, " +
                                    "cast(dbo.TwoDigitNumber(a.KF_CHART_ST_TM/60) as varchar) + ':' + cast(dbo.TwoDigitNumber(a.KF_CHART_ST_TM%60) as varchar) as KF_START_TIME, " +
                                    "a.KF_CHART_ST_TM as START_TIME, a.KF_CHART_FN_DT as KF_END_DATE, " +
                                    "cast(dbo.TwoDigitNumber(a.KF_CHART_FN_TM/60) as varchar) + ':' + cast(dbo.TwoDigitNumber(a.KF_CHART_FN_TM%60) as varchar) as KF_END_TIME, " +
                                    "(select KF_ABBREVIATION from KT_DP_DEFEVENTS where KF_EVENT_ID = 3) as KF_ABBREVIATION, " +
                                    "(select KF_EVENT_TYPE from KT_DP_DEFEVENTS where KF_EVENT_ID = 3) KF_EVENT_TYPE, " +
                                    "'Tachograph Chart' as KF_EVENT_NAME, " +
                                    "cast('0' as bit) as KF_STANDARD from KT_CHART_DRIVER_VEHICLE a " +
                                    "where convert(datetime, a.KF_CHART_ST_DT, 101) <= convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101) and " +
                                    "convert(datetime, a.KF_CHART_FN_DT, 101) >= convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101) and a.KF_DRV_CODE = @DrvCode";

                    sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                    sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@DrvCode", strDrvCode));
                    sqlAdap.Fill(dsDrvEvents, "KT_DP_EVENTS");
                }

                // Each holiday becomes a whole-day row from '00:00' to '23:59' on its KF_DATE,
                // with abbreviation and type from the definition row with KF_EVENT_ID 7. When
                // strDrvCode is empty this is the only Fill, so these columns alone define the
                // table, START_TIME included.
                string strQuery2 = "select KF_DATE as KF_START_DATE, " +
                            "'00:00' as KF_START_TIME, " +
                            "'0' as START_TIME, " +
                            "KF_DATE as KF_END_DATE, " +
                            "'23:59' as KF_END_TIME, " +
                            "(select KF_ABBREVIATION from KT_DP_DEFEVENTS where KF_EVENT_ID = 7) as KF_ABBREVIATION, " +
                            "(select KF_EVENT_TYPE from KT_DP_DEFEVENTS where KF_EVENT_ID = 7) as KF_EVENT_TYPE, " +
                            "'Statutory Holidays' as KF_EVENT_NAME, " +
                            "cast('0' as bit) as KF_STANDARD from KT_DP_STATHOLIDAY " +
                            "where convert(datetime, KF_DATE, 101) between convert(datetime, '" + DateTime.Parse(strStartDate).ToString("MM/dd/yyyy") + "', 101) and convert(datetime, '" + DateTime.Parse(strEndDate).ToString("MM/dd/yyyy") + "', 101) " +
                            "and KF_SITE_CODE = @SiteCode";

                SqlDataAdapter sqlAdap2 = new SqlDataAdapter(strQuery2, sqlCon);
                // The site code is passed as a string parameter; the holiday dates must lie
                // between the start and end dates, both inclusive.
                sqlAdap2.SelectCommand.Parameters.Add(new SqlParameter("@SiteCode", strSiteCode));
                sqlAdap2.Fill(dsDrvEvents, "KT_DP_EVENTS");

                return 0;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "GetCalendarEvents", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Fills dsEventType with the configured 'EventType' values except 'Driving' and
        /// 'Statutory'. Returns 0, or -1 after logging.
        /// </summary>
        public int GetEventType(ref DataSet dsEventType)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQuery = "select KF_PARAM_VALUE from KT_APP_PARAM_SETTINGS where KF_PARAM_NAME = 'EventType' and KF_PARAM_VALUE NOT IN ('Driving', 'Statutory')";

                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                sqlAdap.Fill(dsEventType, "KT_APP_PARAM_SETTINGS");

                return 0;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "GetEventType", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Fills dsEventType with every configured 'EventType' value, without the exclusions
        /// GetEventType applies. Returns 0, or -1 after logging.
        /// </summary>
        public int GetEventTypeAll(ref DataSet dsEventType)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQuery = "select KF_PARAM_VALUE from KT_APP_PARAM_SETTINGS where KF_PARAM_NAME = 'EventType'";

                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                sqlAdap.Fill(dsEventType, "KT_APP_PARAM_SETTINGS");

                return 0;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "GetEventTypeAll", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Fills dsEventList with every event definition, statutory ones included, translating
        /// three columns for the session culture: the name of built-in rows, the attestation value,
        /// and the event type. Returns 0, or -1 after logging.
        /// </summary>
        public int GetEvents(ref DataSet dsEventList)
        {
            try
            {
                string strWorkingDay = ResourceHandler.GetValue("Events.Working Day", Globals.GetInstance().Culture);
                string strTraining = ResourceHandler.GetValue("Events.Training", Globals.GetInstance().Culture);
                string strTachographChart = ResourceHandler.GetValue("Events.Tachograph Chart", Globals.GetInstance().Culture);
                string strDailyRestCompensation = ResourceHandler.GetValue("Events.Daily Rest Compensation", Globals.GetInstance().Culture);
                string strWeeklyRestCompensation = ResourceHandler.GetValue("Events.Weekly Rest Compensation", Globals.GetInstance().Culture);
                string strPersonalHoliday = ResourceHandler.GetValue("Events.Personal Holiday", Globals.GetInstance().Culture);
                string strStatutoryHolidays = ResourceHandler.GetValue("Events.Statutory Holidays", Globals.GetInstance().Culture);
                string strNonWorkingDay = ResourceHandler.GetValue("Events.Non-Working Day", Globals.GetInstance().Culture);
                string strSickness = ResourceHandler.GetValue("Events.Sickness", Globals.GetInstance().Culture);
                string strAbsentWithoutLeave = ResourceHandler.GetValue("Events.Absent Without Leave", Globals.GetInstance().Culture);
                string strParentalLeave = ResourceHandler.GetValue("Events.Parental Leave", Globals.GetInstance().Culture);
                // Besides the eleven event names, five event-type texts and six attestation texts
                // are looked up; each gets its own SQL parameter below.
                string strEventTypeWorking = ResourceHandler.GetValue("EventType.Working", Globals.GetInstance().Culture);
                string strEventTypeDriving = ResourceHandler.GetValue("EventType.Driving", Globals.GetInstance().Culture);
                string strEventTypeRest = ResourceHandler.GetValue("EventType.Rest", Globals.GetInstance().Culture);
                string strEventTypeSickness = ResourceHandler.GetValue("EventType.Sickness", Globals.GetInstance().Culture);
                string strEventTypeStatutory = ResourceHandler.GetValue("EventType.Statutory", Globals.GetInstance().Culture);
                string strClassOutOf = ResourceHandler.GetValue("AttestationUsage.OutOf561/2006orAETR", Globals.GetInstance().Culture);
                string strClassPerformedOwn = ResourceHandler.GetValue("AttestationUsage.PerformedOtherWorkThanDriving", Globals.GetInstance().Culture);
                string strClassWasAvailable = ResourceHandler.GetValue("AttestationUsage.WasAvailable", Globals.GetInstance().Culture);
                string strClassWasOnAnnual = ResourceHandler.GetValue("AttestationUsage.WasOnAnnualLeave", Globals.GetInstance().Culture);
                string strClassWasOnLeave = ResourceHandler.GetValue("AttestationUsage.WasOnLeaveOrRest", Globals.GetInstance().Culture);
                string strClassWasOnSickLeave = ResourceHandler.GetValue("AttestationUsage.WasOnSickLeave", Globals.GetInstance().Culture);

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Unlike GetEventList, the name is not prefixed with the abbreviation, which is
                // returned as its own column. An attestation not in the list is returned as
                // stored, and NULL becomes an empty string. The event-type CASE has no ELSE, so a
                // type outside the five names comes back as NULL. KF_UPDATE_DATE is returned for
                // ModifyActivitySetupEvent's concurrency check.
                string strQuery = "select KF_EVENT_ID, " +
                                    "(case " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Working Day') then(@WorkingDay) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Training') then(@Training) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Tachograph Chart') then(@TachographChart) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Daily Rest Compensation') then(@DailyRestCompensation) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Weekly Rest Compensation') then(@WeeklyRestCompensation) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Personal Holiday') then(@PersonalHoliday) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Statutory Holidays') then(@StatutoryHolidays) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Non-Working Day') then(@NonWorkingDay) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Sickness') then(@Sickness) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Absent Without Leave') then(@AbsentWithoutLeave) " +
                                    "when(KF_STANDARD = 0 and KF_EVENT_NAME = 'Parental Leave') then(@ParentalLeave) " +
                                    "else(KF_EVENT_NAME) end) as KF_EVENT_NAME, " +
                                    " (CASE WHEN(KF_ATTESTATION = 'OutOf561/2006orAETR') THEN(@ClassOutOf) " +
                                    " WHEN(KF_ATTESTATION = 'PerformedOtherWorkThanDriving') THEN(@ClassPerformedOwn) " +
                                    " WHEN(KF_ATTESTATION = 'WasAvailable') THEN(@ClassWasAvailable) " +
                                    " WHEN(KF_ATTESTATION = 'WasOnAnnualLeave') THEN(@ClassWasOnAnnual) " +
                                    " WHEN(KF_ATTESTATION = 'WasOnLeaveOrRest') THEN(@ClassWasOnLeave) " +
                                    " WHEN(KF_ATTESTATION = 'WasOnSickLeave') THEN(@ClassWasOnSickLeave) " +
                                    "ELSE(ISNULL(KF_ATTESTATION,'')) END) AS KF_ATTESTATION, " +
                                    "KF_ABBREVIATION, " +
                                    "(case " +
                                    "when(KF_EVENT_TYPE = 'Working') then(@EventTypeWorking) " +
                                    "when(KF_EVENT_TYPE = 'Driving') then(@EventTypeDriving) " +
                                    "when(KF_EVENT_TYPE = 'Rest') then(@EventTypeRest) " +
                                    "when(KF_EVENT_TYPE = 'Statutory') then(@EventTypeStatutory) " +
                                    "when(KF_EVENT_TYPE = 'Sickness') then(@EventTypeSickness)" +
                                    "end) as KF_EVENT_TYPE, " +
                                    "KF_STANDARD, " +
                                    "KF_UPDATE_DATE from KT_DP_DEFEVENTS ";
               
                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                // As in the other lookups, null resource texts are sent as empty strings so every
                // parameter has a value.
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@WorkingDay", strWorkingDay ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@Training", strTraining ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@TachographChart", strTachographChart ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@DailyRestCompensation", strDailyRestCompensation ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@WeeklyRestCompensation", strWeeklyRestCompensation ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@PersonalHoliday", strPersonalHoliday ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@StatutoryHolidays", strStatutoryHolidays ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@NonWorkingDay", strNonWorkingDay ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@Sickness", strSickness ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@AbsentWithoutLeave", strAbsentWithoutLeave ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@ParentalLeave", strParentalLeave ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@ClassOutOf", strClassOutOf ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@ClassPerformedOwn", strClassPerformedOwn ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@ClassWasAvailable", strClassWasAvailable ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@ClassWasOnAnnual", strClassWasOnAnnual ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@ClassWasOnLeave", strClassWasOnLeave ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@ClassWasOnSickLeave", strClassWasOnSickLeave ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@EventTypeWorking", strEventTypeWorking ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@EventTypeDriving", strEventTypeDriving ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@EventTypeRest", strEventTypeRest ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@EventTypeStatutory", strEventTypeStatutory ?? ""));
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@EventTypeSickness", strEventTypeSickness ?? ""));
                sqlAdap.Fill(dsEventList, "KT_DP_DEFEVENTS");

                return 0;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "GetEvents", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Fills dsStatHolidayList with statutory holidays and their site names, ordered by date,
        /// restricted to the user's sites unless the user category is "CMG". KF_DAY is returned
        /// empty for the caller to fill. Returns 0, or -1 after logging.
        /// </summary>
        public int GetStatHolidayList(ref DataSet dsStatHolidayList)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQuery = null;
                // Users of category "CMG" see every site's holidays; others see only sites linked
                // to their operator code in KT_USER_SITES.
                if(Globals.UserCategory == "CMG")
                {
                    strQuery = "select a.KF_STATHOLIDAY_ID, a.KF_DATE, '' as KF_DAY, b.KF_SITE_NAME from KT_DP_STATHOLIDAY a, KT_SITES b where a.KF_SITE_CODE = b.KF_SITE_CODE order by a.KF_DATE asc";
                }
                else
                {
                    strQuery = "select a.KF_STATHOLIDAY_ID, a.KF_DATE, '' as KF_DAY, b.KF_SITE_NAME from KT_DP_STATHOLIDAY a, KT_SITES b, KT_USER_SITES c where a.KF_SITE_CODE = b.KF_SITE_CODE and b.KF_SITE_CODE = c.KF_SITE_CODE and c.KF_OPER_CODE = @OperCode order by a.KF_DATE asc";
                }
                

                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                // The operator code parameter is added in both branches; the "CMG" query does not
                // reference it.
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@OperCode", Convert.ToString(Globals.OperCode)));
                // After the Fill, the view sort is set from the column's ToString, which is its
                // column name, so DefaultView sorts by KF_DATE ascending; the rows in the table
                // itself are in the order the query returned.
                sqlAdap.Fill(dsStatHolidayList, "KT_DP_STATHOLIDAY");

                //Sorting by date 
                dsStatHolidayList.Tables["KT_DP_STATHOLIDAY"].DefaultView.Sort = dsStatHolidayList.Tables["KT_DP_STATHOLIDAY"].Columns["KF_DATE"].ToString();

                return 0;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "GetStatHolidayList", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Deletes one statutory holiday by id. A row count of zero still returns 0, so deleting an
        /// id that does not exist is reported as success; -1 follows only a logged exception.
        /// </summary>
        public int DeleteStatHoliday(int iStatHoliday)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "delete from KT_DP_STATHOLIDAY where KF_STATHOLIDAY_ID = " + iStatHoliday;
                SqlCommand sqlCom = sqlCon.CreateCommand();
                sqlCom.CommandText = strQuery;
                int iResult = sqlCom.ExecuteNonQuery();
                if (iResult >= 0)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "DeleteStatHoliday", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Fills dsSiteList with site codes and names, restricted as in GetStatHolidayList for
        /// users not of category "CMG", and ordered according to the "SiteDisplay" setting. Returns
        /// 0, or -1 after logging.
        /// </summary>
        public int GetSiteList(ref DataSet dsSiteList)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQuery = null;
                if(Globals.UserCategory == "CMG")
                {
                    strQuery = "select a.KF_SITE_CODE, a.KF_SITE_NAME from KT_SITES a";
                }
                else
                {
                    strQuery = "select a.KF_SITE_CODE, a.KF_SITE_NAME from KT_SITES a, KT_USER_SITES b where a.KF_SITE_CODE = b.KF_SITE_CODE and b.KF_OPER_CODE = @OperCode";
                }

                // The setting is trimmed and compared exactly, case included; a value matching
                // none of the three strings leaves the query without ORDER BY.
                String strDisplay = Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]).Trim();

                if (strDisplay.Equals("City,Site Code order by city"))
                    strQuery += " ORDER BY a.KF_CITY";
                else if (strDisplay.Equals("Site Name, Site code order by site name"))
                    strQuery += " ORDER BY a.KF_SITE_NAME";
                else if (strDisplay.Equals("Site code order by site code"))
                    strQuery += " ORDER BY a.KF_SITE_ID";

                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                // As in GetStatHolidayList, the parameter is attached even when the "CMG" query
                // does not use it.
                sqlAdap.SelectCommand.Parameters.Add(new SqlParameter("@OperCode", Convert.ToString(Globals.OperCode)));
                sqlAdap.Fill(dsSiteList, "KT_SITES");

                return 0;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "GetSiteList", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Inserts one statutory holiday per day from strStartDate to strEndDate, both inclusive,
        /// for one site or, when iSiteCode is 0, for every site GetSiteList returns to the current
        /// user. All inserts share one transaction, so either all days are stored or none. Returns
        /// 0 on success, -2 when a date already has a holiday for a site, and -1 otherwise or after
        /// logging.
        /// </summary>
        public int AddStatHoliday(int iSiteCode, string strStartDate, string strEndDate)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = null;
                int iResult = 0, iExisting = 0;
                bool bResult = false, bStatus = false;

                if (iSiteCode == 0) //For all sites
                {
                    DataSet dsAllSiteList = new DataSet();
                    // The site list follows the user's access and the "SiteDisplay" ordering, so
                    // "all sites" means the sites this user can see.
                    GetSiteList(ref dsAllSiteList);

                    // One transaction covers every site and day; each new command is enlisted in
                    // it, so the existence checks also see rows inserted earlier in the same call.
                    SqlTransaction sqlTran = sqlCon.BeginTransaction();
                    SqlCommand sqlCom = sqlTran.Connection.CreateCommand();
                    sqlCom.Transaction = sqlTran;

                    // The outer loop walks sites and stops at the first site whose days did not
                    // all succeed, leaving bStatus false.
                    for (int i = 0; i < dsAllSiteList.Tables["KT_SITES"].Rows.Count; i++)
                    {
                        //Finding the difference between 2 days
                        TimeSpan ts = Convert.ToDateTime(strEndDate).Subtract(Convert.ToDateTime(strStartDate));

                        // ts.Days is the whole number of days between the dates, and j runs from 0
                        // to it inclusive. Example: 01/03 to 01/05 gives Days = 2, so three dates
                        // are inserted. If the end is before the start, Days is negative, no day
                        // runs, bStatus stays false and the call returns -1.
                        for (int j = 0; j <= ts.Days; j++)
                        {
                            sqlCom = sqlTran.Connection.CreateCommand();
                            sqlCom.Transaction = sqlTran;
                            sqlCom.CommandText = "select KF_STATHOLIDAY_ID from KT_DP_STATHOLIDAY where KF_SITE_CODE = '" +
                                dsAllSiteList.Tables["KT_SITES"].Rows[i]["KF_SITE_CODE"].ToString() +
                                "' and convert(datetime, KF_DATE, 101) = convert(datetime, '" + Convert.ToDateTime(strStartDate).AddDays(j).ToString("MM/dd/yyyy") + "', 101)";
                            // ExecuteScalar returns null when no holiday exists and
                            // Convert.ToInt32(null) is 0, so a non-zero value means the date is
                            // already taken for this site.
                            iExisting = Convert.ToInt32(sqlCom.ExecuteScalar());
                            if (iExisting != 0)
                            {
                                // An existing date ends the whole operation: bResult marks that
                                // case so the rollback below returns -2 instead of -1.
                                bStatus = false;
                                bResult = true;
                                break;
                            }
                            else
                            {
                                sqlCom = sqlTran.Connection.CreateCommand();
                                sqlCom.Transaction = sqlTran;
                                strQuery = "insert into KT_DP_STATHOLIDAY(KF_DATE, KF_SITE_CODE, KF_UPDATE_USER, KF_UPDATE_DATE) " +
                                    "values(@Date, @SiteCode, @User, getdate())";
                                sqlCom.CommandText = strQuery;
                                sqlCom.Parameters.Add(new SqlParameter("@Date", Convert.ToDateTime(strStartDate).AddDays(j)));
                                sqlCom.Parameters.Add(new SqlParameter("@SiteCode", dsAllSiteList.Tables["KT_SITES"].Rows[i]["KF_SITE_CODE"]));
                                sqlCom.Parameters.Add(new SqlParameter("@User", Globals.UserCode));

                                iResult = sqlCom.ExecuteNonQuery();
                                if (iResult > 0)
                                {
                                    bStatus = true;
                                }
                                else
                                {
                                    bStatus = false;
                                    break;
                                }
                            }
                        }
                        // Once a site has failed, later sites are skipped; the rollback below then
                        // undoes the holidays stored for earlier sites as well.
                        if (!bStatus)
                        {
                            break;
                        }
                    }
                    //End of Site Loop
                    if (bStatus)
                    {
                        sqlTran.Commit();
                        return 0;
                    }
                    else
                    {
                        // After the rollback, bResult tells apart a date that already existed (-2)
                        // from an insert that affected no row or a range that produced no day
                        // (-1).
                        sqlTran.Rollback();
                        if (bResult)
                            return -2;
                        else
                            return -1;
                    }
                }
                else //For single site
                {
                    // The single-site branch repeats the all-sites day loop for iSiteCode only,
                    // with the same transaction and return rules.
                    SqlTransaction sqlTran = sqlCon.BeginTransaction();
                    SqlCommand sqlCom = sqlTran.Connection.CreateCommand();
                    sqlCom.Transaction = sqlTran;
                    //Finding the difference between 2 days
                    TimeSpan ts = Convert.ToDateTime(strEndDate).Subtract(Convert.ToDateTime(strStartDate));

                    // Same inclusive day count as above: i runs from 0 to ts.Days, one insert per
                    // date.
                    for (int i = 0; i <= ts.Days; i++)
                    {

                        sqlCom = sqlTran.Connection.CreateCommand();
                        sqlCom.Transaction = sqlTran;
                        sqlCom.CommandText = "select KF_STATHOLIDAY_ID from KT_DP_STATHOLIDAY where KF_SITE_CODE = '" +
                            iSiteCode.ToString() + 
                            "' and convert(datetime, KF_DATE, 101) = convert(datetime, '" + Convert.ToDateTime(strStartDate).AddDays(i).ToString("MM/dd/yyyy") + "', 101)";
                        // As in the all-sites branch, a non-zero id means this date already has a
                        // holiday for the site and stops the loop.
                        iExisting = Convert.ToInt32(sqlCom.ExecuteScalar());
                        if (iExisting != 0)
                        {
                            bStatus = false;
                            bResult = true;
                            break;
                        }
                        else
                        {
                            sqlCom = sqlTran.Connection.CreateCommand();
                            sqlCom.Transaction = sqlTran;
                            strQuery = "insert into KT_DP_STATHOLIDAY(KF_DATE, KF_SITE_CODE, KF_UPDATE_USER, KF_UPDATE_DATE) " +
                                "values(@Date, @SiteCode, @User, getdate())";
                            sqlCom.CommandText = strQuery;
                            sqlCom.Parameters.Add(new SqlParameter("@Date", Convert.ToDateTime(strStartDate).AddDays(i)));
                            sqlCom.Parameters.Add(new SqlParameter("@SiteCode", iSiteCode));
                            sqlCom.Parameters.Add(new SqlParameter("@User", Globals.UserCode));

                            iResult = sqlCom.ExecuteNonQuery();
                            if (iResult > 0)
                            {
                                bStatus = true;
                            }
                            else
                            {
                                bStatus = false;
                                break;
                            }
                        }
                    }
                    // bStatus reflects only the last day processed, which is true only when the
                    // loop ran to its end with every insert affecting a row.
                    if (bStatus)
                    {
                        sqlTran.Commit();
                        return 0;
                    }
                    else
                    {
                        sqlTran.Rollback();
                        if (bResult)
                            return -2;
                        else
                            return -1;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "AddStatHoliday", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Deletes one event definition by id. As with DeleteStatHoliday, zero deleted rows still
        /// return 0; -1 follows only a logged exception. CheckEventDriver can tell beforehand
        /// whether planned events use the definition.
        /// </summary>
        public int DeleteActivitySetupEvent(int iEventCode)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "delete from KT_DP_DEFEVENTS where KF_EVENT_ID = " + iEventCode;
                SqlCommand sqlCom = sqlCon.CreateCommand();
                sqlCom.CommandText = strQuery;
                int iResult = sqlCom.ExecuteNonQuery();
                if (iResult >= 0)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "DeleteActivitySetupEvent", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Returns true when at least one planned event uses definition iEventCode. Errors are
        /// logged and also return false, so false covers both "unused" and "could not check".
        /// </summary>
        public bool CheckEventDriver(int iEventCode)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "select * from KT_DP_EVENTS where KF_EVENT_ID = " + iEventCode;

                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                DataSet dsResult = new DataSet();
                sqlAdap.Fill(dsResult, "KT_DP_EVENTS");

                if (dsResult.Tables["KT_DP_EVENTS"].Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "CheckEventDriver", "DBDriverPlanner");
                return false;
            }
        }

        /// <summary>
        /// Inserts a new event definition in its own transaction and returns 0 when one row was
        /// added, otherwise -1. Name, attestation and abbreviation are trimmed, so a null for any
        /// of them throws and, after logging, gives -1; the event type is stored as given.
        /// </summary>
        public int AddActivitySetupEvent(string strEventName, string strAttestation, string strAbbreviation, string strEventType)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = "insert into KT_DP_DEFEVENTS(KF_EVENT_NAME, KF_ATTESTATION , KF_ABBREVIATION, KF_EVENT_TYPE, KF_STANDARD, KF_UPDATE_USER, KF_UPDATE_DATE) " +
                    "values(@EventName, @AttestationUsage, @Abbreviation, @EventType, @Standard, @User, getdate())";

                SqlTransaction sqlTran = sqlCon.BeginTransaction();
                SqlCommand sqlCom = sqlCon.CreateCommand();
                sqlCom.Transaction = sqlTran;
                sqlCom.CommandText = strQuery;
                sqlCom.Parameters.Add(new SqlParameter("@EventName", strEventName.Trim()));
                sqlCom.Parameters.Add(new SqlParameter("@AttestationUsage", strAttestation.Trim()));
                sqlCom.Parameters.Add(new SqlParameter("@Abbreviation", strAbbreviation.Trim()));
                sqlCom.Parameters.Add(new SqlParameter("@EventType", strEventType));
                // New definitions are stored with KF_STANDARD 1, which keeps them out of the
                // translated branch of the name CASE expressions and lets ModifyActivitySetupEvent
                // change all their fields.
                sqlCom.Parameters.Add(new SqlParameter("@Standard", "1"));
                sqlCom.Parameters.Add(new SqlParameter("@User", Globals.UserCode));

                int iResult = sqlCom.ExecuteNonQuery();
                if (iResult == 1)
                {
                    sqlTran.Commit();
                    sqlCom.Dispose();
                    return 0;
                }
                else
                {
                    sqlTran.Rollback();
                    sqlCom.Dispose();
                    return -1;
                }
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "AddActivitySetupEvent", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Updates an event definition after an optimistic concurrency check on KF_UPDATE_DATE.
        /// Returns 0 on success, -3 when the row is missing or its update date is NULL, -2 when
        /// strUpdateDate differs from the stored date, and -1 when the update does not affect
        /// exactly one row or an exception is logged. These two codes are the reverse of
        /// ModifyEvent's -2 and -3.
        /// </summary>
        public int ModifyActivitySetupEvent(int iEventCode, string strEventName, string strAbbreviation, string strAttestation, string strEventType, int iStandard, String strUpdateDate)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                SqlCommand sqlCom = sqlCon.CreateCommand();
                // The stored update date is read before the transaction begins and converted to a
                // string in the current culture's default format.
                sqlCom.CommandText = "select KF_UPDATE_DATE from KT_DP_DEFEVENTS where KF_EVENT_ID = " + iEventCode;
                string strUpdateDateDB = Convert.ToString(sqlCom.ExecuteScalar());
                // A missing row and a NULL column both convert to an empty string here.
                if (strUpdateDateDB == "" || strUpdateDateDB == System.DBNull.Value.ToString())
                {
                    return -3;
                }
                else
                {
                    // Both values are parsed from strings, so precision is whatever the strings
                    // hold; a stored value read back through the same format compares equal to its
                    // own string.
                    if (Convert.ToDateTime(strUpdateDate) != Convert.ToDateTime(strUpdateDateDB))
                    {
                        return -2;
                    }

                    SqlTransaction sqlTran = sqlCon.BeginTransaction();

                    if (iStandard == 0) //Standard Event - allow only the abbreviation and class fields to be changed
                    {
                        sqlCom = sqlCon.CreateCommand();
                        sqlCom.Transaction = sqlTran;
                        sqlCom.CommandText = "update KT_DP_DEFEVENTS set KF_ABBREVIATION = @Abbreviation, KF_ATTESTATION = @Attestation, KF_UPDATE_USER = @User, KF_UPDATE_DATE = getdate() " +
                            "where KF_EVENT_ID = @EventCode";

                        sqlCom.Parameters.Add(new SqlParameter("@Attestation", strAttestation.Trim()));
                        sqlCom.Parameters.Add(new SqlParameter("@Abbreviation", strAbbreviation.Trim()));
                        sqlCom.Parameters.Add(new SqlParameter("@EventCode", iEventCode));
                        sqlCom.Parameters.Add(new SqlParameter("@User", Globals.UserCode));
                    }
                    else
                    {
                        // User-added definitions may also change name and event type; the event
                        // type is stored untrimmed while the other texts are trimmed.
                        sqlCom = sqlCon.CreateCommand();
                        sqlCom.Transaction = sqlTran;
                        sqlCom.CommandText = "update KT_DP_DEFEVENTS set KF_EVENT_NAME = @EventName, KF_ABBREVIATION = @Abbreviation, KF_ATTESTATION = @Attestation, " +
                            "KF_EVENT_TYPE = @EventType, KF_UPDATE_USER = @User, KF_UPDATE_DATE = getdate() where KF_EVENT_ID = @EventCode";

                        sqlCom.Parameters.Add(new SqlParameter("@Attestation", strAttestation.Trim()));
                        sqlCom.Parameters.Add(new SqlParameter("@EventName", strEventName.Trim()));
                        sqlCom.Parameters.Add(new SqlParameter("@Abbreviation", strAbbreviation.Trim()));
                        sqlCom.Parameters.Add(new SqlParameter("@EventType", strEventType));
                        sqlCom.Parameters.Add(new SqlParameter("@EventCode", iEventCode));
                        sqlCom.Parameters.Add(new SqlParameter("@User", Globals.UserCode));
                    }

                    int iResult = sqlCom.ExecuteNonQuery();
                    // Exactly one changed row commits; any other count rolls back and returns -1.
                    if (iResult == 1)
                    {
                        sqlTran.Commit();
                        sqlCom.Dispose();
                        return 0;
                    }
                    else
                    {
                        sqlTran.Rollback();
                        sqlCom.Dispose();
                        return -1;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "ModifyActivitySetupEvent", "DBDriverPlanner");
                return -1;
            }
        }

        /// <summary>
        /// Sets KF_DT_MDF to 1 for driver iDrvCode when the event period overlaps the driver's
        /// analysis window. Nothing is returned: when there is not exactly one analysis row with
        /// KF_ANL_RL 5 or 3 nothing happens, and every exception is caught and logged.
        /// </summary>
        public void SetFlagHourLawEngine(string strStartDate, int iStartTime, string strEndDate, int iEndTime, int iDrvCode)
        {
            try
            {
                int iTime;
                int iHr;
                int iMin;
                int iSec;

                DateTime dtActStartDate = Convert.ToDateTime(strStartDate);
                int iActStartTime = Convert.ToInt32(iStartTime);

                DateTime dtActEndDate = Convert.ToDateTime(strEndDate);
                int iActEndTime = Convert.ToInt32(iEndTime);

                // Event times are minutes after midnight; 545 becomes 9 hours and 5 minutes. A
                // time of 1440 or more gives an hour of 24 or more, which the DateTime constructor
                // rejects with an exception that ends up logged.
                iHr = iActStartTime/60;
                iMin = iActStartTime % 60;
                DateTime dtActSt = new DateTime(dtActStartDate.Year, dtActStartDate.Month, dtActStartDate.Day, iHr, iMin, 0);

                iHr = iActEndTime / 60;
                iMin = iActEndTime % 60;
                DateTime dtActEn = new DateTime(dtActEndDate.Year, dtActEndDate.Month, dtActEndDate.Day, iHr, iMin, 0);

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQuery = "SELECT KF_AP_ST_DT,KF_AP_ST_TM,KF_AP_FN_DT,KF_AP_FN_TM FROM " +
                "KT_INF_ANL_PARAM WHERE (KF_ANL_RL = 5 OR KF_ANL_RL = 3) " +
                "AND KF_DRV_CODE = " + iDrvCode;

                SqlDataAdapter sqlAdap = null;
                DataSet dsAnlParam = new DataSet();
                sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                sqlAdap.Fill(dsAnlParam, "KT_INF_ANL_PARAM");
                // Exactly one analysis row must match; zero or several rows leave the flag
                // untouched.
                if (dsAnlParam.Tables["KT_INF_ANL_PARAM"].Rows.Count == 1)
                {
                    DateTime dtdtStDate = Convert.ToDateTime(dsAnlParam.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_DT"]);
                    int iSttime = Convert.ToInt32(dsAnlParam.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_TM"]);
                    DateTime dtdtEnDate = Convert.ToDateTime(dsAnlParam.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_DT"]);
                    int iEntime = Convert.ToInt32(dsAnlParam.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_TM"]);

                    // Analysis window times are seconds after midnight, split into hours, minutes
                    // and seconds. Example: 33330 s gives 555 minutes, so 9 h 15 min, and 30 s,
                    // which is 09:15:30.
                    iTime = iSttime / 60;
                    iHr = iTime / 60;
                    iMin = iTime % 60;
                    iSec = iSttime % 60;
                    DateTime dtSt = new DateTime(dtdtStDate.Year, dtdtStDate.Month, dtdtStDate.Day, iHr, iMin, iSec);

                    iTime = iEntime / 60;
                    iHr = iTime / 60;
                    iMin = iTime % 60;
                    iSec = iEntime % 60;
                    DateTime dtEn = new DateTime(dtdtEnDate.Year, dtdtEnDate.Month, dtdtEnDate.Day, iHr, iMin, iSec);
                    
                    // A flag is raised only when the event's period overlaps the analysis
                    // window, bounds included.
                    if(dtActSt <= dtEn && dtActEn >= dtSt)
                    {
                        // The flag update runs in its own transaction so that an unexpected row
                        // count can be undone.
                        SqlTransaction sqlTran = sqlCon.BeginTransaction();
                        SqlCommand sqlCom = sqlTran.Connection.CreateCommand();
                        sqlCom.Transaction = sqlTran;

                        //Modifying the semaphore flag to indicate the hours law engine to process the work downloaded
                        sqlCom.CommandText = " UPDATE KT_INF_ANL_PARAM SET KF_DT_MDF = 1 WHERE KF_DRV_CODE = @DrvCode ";
                        sqlCom.Parameters.Add(new SqlParameter("@DrvCode", iDrvCode));
                        int iStatus = sqlCom.ExecuteNonQuery();
                        // The update matches every KT_INF_ANL_PARAM row of the driver, whatever
                        // its KF_ANL_RL; it is committed only when exactly one row changed,
                        // otherwise rolled back and logged.
                        if (iStatus == 1)
                        {
                            sqlTran.Commit();
                            sqlCom.Dispose();
                        }
                        else
                        {
                            sqlTran.Rollback();
                            sqlCom.Dispose();
                            Logger.GetInstance().Log("Error: Faliure in updation", "SetFlagHourLawEngine", "DBImportWizard");
                        }
                    }

                }
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "SetFlagHourLawEngine", "DBImportWizard");
            }
        }

        /// <summary>
        /// Sets KF_DT_MDF to 1 for the driver without any window test. It has no handler of its
        /// own, so exceptions from the connection or the update propagate to the caller. As in
        /// SetFlagHourLawEngine, only a change to exactly one row is committed.
        /// </summary>
        public void SetFlagHourLawEngineDelete(int iDrvCode)
        {
            SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
            SqlTransaction sqlTran = sqlCon.BeginTransaction();
            SqlCommand sqlCom = sqlTran.Connection.CreateCommand();
            sqlCom.Transaction = sqlTran;
            sqlCom.CommandText = " UPDATE KT_INF_ANL_PARAM SET KF_DT_MDF = 1 WHERE KF_DRV_CODE = @DrvCode ";
            sqlCom.Parameters.Add(new SqlParameter("@DrvCode", iDrvCode));
            int iStatus = sqlCom.ExecuteNonQuery();
            if (iStatus == 1)
            {
                sqlTran.Commit();
                sqlCom.Dispose();
            }
            else
            {
                sqlTran.Rollback();
                sqlCom.Dispose();
                Logger.GetInstance().Log("Error: Faliure in updation", "SetFlagHourLawEngine", "DBImportWizard");
            }

        }

        /// <summary>
        /// Applies the same window test as SetFlagHourLawEngine without writing anything. Returns 1
        /// when the event's period overlaps the analysis window, 0 when it does not or when
        /// there is not exactly one analysis row, and -1 on error.
        /// </summary>
        public int UpdateFlagOrNot(string strStartDate, int iStartTime, string strEndDate, int iEndTime, int iDrvCode)
        {
            try
            {
                int iTime;
                int iHr;
                int iMin;
                int iSec;

                // The parsing and time splitting below are those of SetFlagHourLawEngine: event
                // times in minutes, analysis times in seconds, with the same out-of-range hour
                // leading to the logged -1.
                DateTime dtActStartDate = Convert.ToDateTime(strStartDate);
                int iActStartTime = Convert.ToInt32(iStartTime);

                DateTime dtActEndDate = Convert.ToDateTime(strEndDate);
                int iActEndTime = Convert.ToInt32(iEndTime);

                iHr = iActStartTime / 60;
                iMin = iActStartTime % 60;
                DateTime dtActSt = new DateTime(dtActStartDate.Year, dtActStartDate.Month, dtActStartDate.Day, iHr, iMin, 0);

                iHr = iActEndTime / 60;
                iMin = iActEndTime % 60;
                DateTime dtActEn = new DateTime(dtActEndDate.Year, dtActEndDate.Month, dtActEndDate.Day, iHr, iMin, 0);

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQuery = "SELECT KF_AP_ST_DT,KF_AP_ST_TM,KF_AP_FN_DT,KF_AP_FN_TM FROM " +
                "KT_INF_ANL_PARAM WHERE (KF_ANL_RL = 5 OR KF_ANL_RL = 3) " +
                "AND KF_DRV_CODE = " + iDrvCode;

                SqlDataAdapter sqlAdap = null;
                DataSet dsAnlParam = new DataSet();
                sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                sqlAdap.Fill(dsAnlParam, "KT_INF_ANL_PARAM");
                // Only a single analysis row with KF_ANL_RL 5 or 3 is tested; otherwise the answer
                // is 0.
                if (dsAnlParam.Tables["KT_INF_ANL_PARAM"].Rows.Count == 1)
                {
                    DateTime dtdtStDate = Convert.ToDateTime(dsAnlParam.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_DT"]);
                    int iSttime = Convert.ToInt32(dsAnlParam.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_ST_TM"]);
                    DateTime dtdtEnDate = Convert.ToDateTime(dsAnlParam.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_DT"]);
                    int iEntime = Convert.ToInt32(dsAnlParam.Tables["KT_INF_ANL_PARAM"].Rows[0]["KF_AP_FN_TM"]);

                    iTime = iSttime / 60;
                    iHr = iTime / 60;
                    iMin = iTime % 60;
                    iSec = iSttime % 60;
                    DateTime dtSt = new DateTime(dtdtStDate.Year, dtdtStDate.Month, dtdtStDate.Day, iHr, iMin, iSec);

                    iTime = iEntime / 60;
                    iHr = iTime / 60;
                    iMin = iTime % 60;
                    iSec = iEntime % 60;
                    DateTime dtEn = new DateTime(dtdtEnDate.Year, dtdtEnDate.Month, dtdtEnDate.Day, iHr, iMin, iSec);

                    if (dtActSt <= dtEn && dtActEn >= dtSt)
                    {
                        return 1;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "SetFlagHourLawEngine", "DBImportWizard");
                return -1;
            }
        }

        /// <summary>
        /// Returns 1 and fills the driver's forename and surname when the driver has an analysis
        /// row with KF_ANL_STATUS 2 and KF_ANL_RL 3 or 5, 0 when there is none, and -1 after
        /// logging an exception.
        /// </summary>
        public int CheckHoursLawRunDriverPlanner(int iDrvCode, ref string strDriverForename, ref string strDriverSurname)  
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = " SELECT KF_ANL_ID FROM KT_INF_ANL_PARAM WHERE KF_ANL_STATUS = 2 and KF_ANL_RL IN (3,5) AND KF_DRV_CODE = " + iDrvCode;
                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                DataSet dsAnlParam = new DataSet();
                sqlAdap.Fill(dsAnlParam, "KT_INF_ANL_PARAM");
                int iRetVal = dsAnlParam.Tables["KT_INF_ANL_PARAM"].Rows.Count;
                if (iRetVal == 0)
                {
                    return 0;
                }
                else
                {
                    //Fetch Driver Name
                    strQuery = "SELECT KF_FOR_NM,KF_SUR_NM FROM KT_DRIVER WHERE KF_DRV_CODE = " + iDrvCode;
                    sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                    // The driver row is filled into the same DataSet under its own table name; if
                    // no driver row exists, Rows[0] throws and the method returns -1 instead of 1.
                    sqlAdap.Fill(dsAnlParam, "KT_DRIVER");
                    strDriverForename = Convert.ToString(dsAnlParam.Tables["KT_DRIVER"].Rows[0]["KF_FOR_NM"]);
                    strDriverSurname = Convert.ToString(dsAnlParam.Tables["KT_DRIVER"].Rows[0]["KF_SUR_NM"]);

                    return 1;
                }
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "CheckHoursLawRun", "DBMaster");
                return -1;
            }
        }

        /// <summary>
        /// Fills dsAttestationUsage with the configured 'AttestationUsage' values preceded by one
        /// empty value, and adds a KF_PARAM_TEXT column holding each value's localized text.
        /// Returns 0, or -1 after logging; calling it twice with the same DataSet fails when adding
        /// the column again.
        /// </summary>
        public int GetAttestationUsage(ref DataSet dsAttestationUsage)
        {
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // UNION ALL adds a row with an empty KF_PARAM_VALUE, which gives the list a blank
                // choice.
                string strQuery = "SELECT '' KF_PARAM_VALUE UNION ALL SELECT KF_PARAM_VALUE FROM KT_APP_PARAM_SETTINGS WHERE KF_PARAM_NAME = 'AttestationUsage' ";
                SqlDataAdapter sqlAdap = new SqlDataAdapter(strQuery, sqlCon);
                sqlAdap.Fill(dsAttestationUsage, "KT_APP_PARAM_SETTINGS");

                if (dsAttestationUsage.Tables.Count > 0)
                {
                    if (dsAttestationUsage.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count > 0)
                    {
                        // The text column is added after the Fill, so it is not part of the query
                        // and is filled row by row below.
                        DataColumn col = new DataColumn("KF_PARAM_TEXT", System.Type.GetType("System.String"));
                        dsAttestationUsage.Tables["KT_APP_PARAM_SETTINGS"].Columns.Add(col);

                        foreach (DataRow dr in dsAttestationUsage.Tables["KT_APP_PARAM_SETTINGS"].Rows)
                        {

                            // Blank values keep a blank text; every other value is looked up under
                            // "AttestationUsage." plus its trimmed value, the same keys GetEvents
                            // uses for the translated attestation.
                            if (string.IsNullOrEmpty(dr["KF_PARAM_VALUE"].ToString().Trim()))
                                dr["KF_PARAM_TEXT"] = "";
                            else
                                dr["KF_PARAM_TEXT"] = ResourceHandler.GetValue("AttestationUsage." + dr["KF_PARAM_VALUE"].ToString().Trim(), Globals.GetInstance().Culture);
                        }

                    }
                }

                // AcceptChanges marks the rows as unchanged, so the texts written into
                // KF_PARAM_TEXT do not count as pending edits on the DataSet.
                dsAttestationUsage.AcceptChanges();

                return 0;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error: " + e.Message, "GetAttestationUsage", "DBDriverPlanner");
                return -1;
            }

        }
    }
}
