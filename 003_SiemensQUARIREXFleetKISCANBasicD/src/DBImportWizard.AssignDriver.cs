/*
 * Resolves one pending import conflict by assigning a driver to downloaded data, with all writes
 * made in one SQL transaction. It first checks that the download row's update date still matches
 * the caller's copy. It then branches on the message code. For a 202 conflict it attaches, merges
 * or deletes the offending chart, runs duplicate and overlap handling, and may log a new 300/301
 * conflict or shift the chart. For other codes it may create a driver card from the '~'-separated
 * data stream and stamps driver and site onto the download. Except when the chart is shifted, both
 * branches then mark the audit-log row resolved and update the download status once no conflicts
 * remain.
 */
#region
using System;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Globalization;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBImportWizard
	{ 
		/// <summary>
		/// Assigns driver
		/// </summary>
		/// <param name="instrDatastream">Data stream</param>
		/// <param name="inintDriverCode">Driver code</param>
		/// <param name="inintSiteCode">Site code</param>
		/// <param name="inintDownloadID">Download ID</param>
		/// <param name="instrFileSource">File source</param>
		/// <param name="indtCurUpdateDate">Current update date</param>
		/// <param name="inintImportID">Import ID</param>
		/// <param name="inintMessageCode">Message Code</param>
		/// <param name="instrForename">Foename</param>
		/// <param name="instrSurname">Surname</param>
		/// <param name="inintResolveNo">Resolve number</param>
		/// <returns>Success or Failure</returns>
		public int AssignDriver(string instrDatastream,int inintDriverCode,int inintSiteCode,int inintDownloadID,string instrFileSource,DateTime indtCurUpdateDate,int inintImportID,int inintMessageCode,string instrForename,string instrSurname,int inintResolveNo)
		{
			const string strModuleName = "AssignDriver";
			// Holds the ShiftOffendingChart result, which is returned only when the transaction
			// has already been completed (see the Connection check below the loop).
			int intReturn = 0;
			// Set to true when the offending chart is merged into an existing chart of the same
			// driver rather than reassigned; a true value skips the overlap checks.
			bool blnSuccess = false;
			// Chart code of the offending chart, taken from field 2 of the data stream in the 202
			// branch.
			int intOffChartFlag = 0;

			// Rows of the offending chart, loaded only for a 202 conflict resolved with option 1;
			// columns 3 to 6 are read later as start date, start time, finish date and finish
			// time.
			DataSet dsOffChartConflictnDtls = null;
			SqlConnection dbConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
			// Cleared only when the chart starts before the driver's hiring date, so that a
			// rollback returns HIRING_DATE instead of -1.
			bool blnReturn = true;
			// Stays null until the concurrency check passes, so the outer catch rolls back only a
			// transaction that was actually begun.
			SqlTransaction sqlTransact = null;
			try
			{
			// Fields of the '~'-separated data stream; which index holds which value depends on
			// the file source and message code.
			string[] strArrChuncks = instrDatastream.Split(new Char[]{'~'});

			// Only resolve option 1 of a 202 conflict needs the offending chart's dates, so the
			// lookup is skipped for option 2 and for other codes.
			if ((inintMessageCode == 202) && (inintResolveNo == 1))
			{
				dsOffChartConflictnDtls   = GetOffendingChartDetails(Convert.ToInt32(strArrChuncks[2]));
			}
			
			int intResult = 0;	
			// Optimistic concurrency check: the stored update date must equal the one the caller
			// read, otherwise another user changed the download in the meantime.
			string strSelect = "SELECT KF_UPDATE_DATE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + inintDownloadID;
			Logger.GetInstance().Log("Query = "+ strSelect,strModuleName,"DBImportWizard");
			SqlCommand sqlCmd = new SqlCommand (strSelect, dbConnection); 
			string dtCurrentDate = Convert.ToString(sqlCmd.ExecuteScalar());

			// A mismatch skips all writes and returns concurrency_Problem from the else branch at
			// the end.
			if (Convert.ToDateTime(dtCurrentDate) == indtCurUpdateDate)
			{
				// The flag is read before the transaction starts and is later written into
				// KF_IS_RUSSIAN_CARD of a new driver card.
				string strSelect1 = "SELECT KF_IS_RUSSIAN_FILE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + inintDownloadID;
				SqlCommand sqlCmd1 = new SqlCommand (strSelect1, dbConnection); 
				int intRussian= Convert.ToInt32(sqlCmd1.ExecuteScalar());
				// All statements after this point are bound to this transaction, and it is
				// committed or rolled back only after the loop.
				sqlTransact = dbConnection.BeginTransaction();

				bool blnStatus = true;
				SqlCommand strSqlCmd = null;
				// The loop is a block that every step leaves with break; a failing step sets
				// blnStatus to false first, and the code after the loop uses blnStatus to choose
				// between commit and rollback.
				while(true)
				{
				    if(inintMessageCode == 202)
				    {
				        // Field 2 of a 202 data stream is the offending chart's code, and every
				        // statement below keys on it.
				        intOffChartFlag = Convert.ToInt32(strArrChuncks[2]);
					    strSqlCmd = new SqlCommand();
					    strSqlCmd.Transaction = sqlTransact;
					    strSqlCmd.Connection = sqlTransact.Connection;
					    // whenever a 202 conflict comes it will attribute for same date ,but if atleast a record for the driver already exist it will throw a sql exeptionerror that it cannot allow duplicate chart entried in KT_CHART_DRIVER_VEHICLE
					    //so we check for the same condition and get that chart code and update the details against the offending chart coming from file.
					    // and delete the offeding charts record.
					    if (dsOffChartConflictnDtls != null && dsOffChartConflictnDtls.Tables[0].Rows.Count >0 && inintResolveNo == 1)
					    {
					        // This block tries to give the offending chart to the driver. A
					        // duplicate-key SqlException, where the driver already has a chart
					        // with the same key, is handled in the catch by merging instead.
					        try
					        {
					            strSqlCmd = new SqlCommand();
					            strSqlCmd.Transaction = sqlTransact;
					            strSqlCmd.Connection = sqlTransact.Connection;
					            // Finds another chart of this driver whose start and finish date
					            // and time all equal those of the offending chart, which means the
					            // chart is already stored for the driver.
					            strSqlCmd.CommandText = "Select kf_chart_code from KT_CHART_DRIVER_VEHICLE where kf_chart_st_dt = " +
					                                    "(select kf_chart_st_dt from KT_OFFENDCHART_DRIVER_VEHICLE " +
					                                    "where KF_CHART_CODE = " + intOffChartFlag + ") " +
					                                    "and kf_chart_st_tm = " +
					                                    "(select kf_chart_st_tm from KT_OFFENDCHART_DRIVER_VEHICLE " +
					                                    "where KF_CHART_CODE = " + intOffChartFlag + ") " +
					                                    "and kf_chart_fn_dt = " +
					                                    "(select kf_chart_fn_dt from KT_OFFENDCHART_DRIVER_VEHICLE " +
					                                    "where KF_CHART_CODE = " + intOffChartFlag + ") " +
					                                    "and kf_chart_fn_tm = " +
					                                    "(select kf_chart_fn_tm from KT_OFFENDCHART_DRIVER_VEHICLE " +
					                                    "where KF_CHART_CODE = " + intOffChartFlag + ") " +
					                                    "and kf_chart_code <> " + intOffChartFlag + " and kf_drv_code = " +
					                                    inintDriverCode;
					            string strSearchDriverchart = Convert.ToString(strSqlCmd.ExecuteScalar());

					            // Convert.ToString turns a missing row into an empty string, so
					            // both checks together mean "a matching chart exists".
					            if (strSearchDriverchart != "" && strSearchDriverchart != null)
					            {
					                strSqlCmd = new SqlCommand();
					                strSqlCmd.Transaction = sqlTransact;
					                strSqlCmd.Connection = sqlTransact.Connection;
					                // The offending copy is dropped only while it has no driver
					                // yet, because its data already exists under the matching
					                // chart.
					                strSqlCmd.CommandText =
					                    "Delete from KT_OFFENDCHART_DRIVER_VEHICLE where KF_DRV_CODE is null and KF_CHART_CODE = " +
					                    intOffChartFlag;
					                intResult = strSqlCmd.ExecuteNonQuery();
					                if (intResult < 0)
					                {
					                    blnStatus = false;
					                    break;
					                }
					                strSqlCmd = new SqlCommand();
					                strSqlCmd.Transaction = sqlTransact;
					                strSqlCmd.Connection = sqlTransact.Connection;
					                // Rewrites field 2 of the data stream to the existing chart's
					                // code and rejoins the fields with '~'; for example "a~b~17~c"
					                // with matching chart 42 becomes "a~b~42~c".
					                strArrChuncks = instrDatastream.Split(new Char[] {'~'});
					                strArrChuncks[2] = strSearchDriverchart.ToString();
					                instrDatastream = "";
					                int Count = 0;
					                for (Count = 0; Count < strArrChuncks.Length - 1; Count++)
					                {
					                    instrDatastream += strArrChuncks[Count] + "~";
					                }
					                instrDatastream += strArrChuncks[Count].ToString();

					                // Stores the rewritten stream on this download's 202 audit row
					                // for the given import ID, with quotes doubled for the SQL
					                // literal.
					                strSqlCmd.CommandText = "update KT_Import_AuditLog set KF_DATA_STREAM = '" +
					                                        instrDatastream.Replace("'","''") + "' where kf_download_id= " +
					                                        inintDownloadID +
					                                        " and kf_message_code = 202 and KF_IMPORT_ID=" +
					                                        inintImportID;

					                intResult = strSqlCmd.ExecuteNonQuery();
					                blnSuccess = true;
					            }
					            // No duplicate was found, so the offending chart itself is
					            // assigned to the driver; a duplicate key raised here goes to the
					            // catch below.
					            if (!blnSuccess)
					            {
					                // Reuses the command from the lookup above, which is still
					                // bound to the transaction.
					                strSqlCmd.CommandText = "UPDATE KT_OFFENDCHART_DRIVER_VEHICLE SET KF_DRV_CODE = " +
					                                        inintDriverCode + " WHERE KF_CHART_CODE = " + intOffChartFlag;

					                Logger.GetInstance().Log(
					                    "Query = " + strSqlCmd.CommandText, strModuleName, "DBImportWizard");
					                intResult = strSqlCmd.ExecuteNonQuery();

					                if (intResult < 0)
					                {
					                    blnStatus = false;
					                    break;
					                }
					            }
					        }
					        catch (SqlException SQLExc)
					        {
					            // Any SqlException other than a duplicate primary key is rethrown
					            // to the outer catch, which rolls back and returns updateFailed.
					            if (SQLExc.Number == ApplicationConstants.DUPLICATE_PRIMARY_KEY_VIOLATION_ERROR)
					            {
					                strSqlCmd = new SqlCommand();
					                strSqlCmd.Transaction = sqlTransact;
					                strSqlCmd.Connection = sqlTransact.Connection;
					                // Same date and time match as the lookup above, but run
					                // against the offending chart table to find the row whose key
					                // clashed.
					                strSqlCmd.CommandText = "Select kf_chart_code from KT_OFFENDCHART_DRIVER_VEHICLE where kf_chart_st_dt = " +
					                                        "(select kf_chart_st_dt from KT_OFFENDCHART_DRIVER_VEHICLE " +
					                                        "where KF_CHART_CODE = " + intOffChartFlag + ") " +
					                                        "and kf_chart_st_tm = " +
					                                        "(select kf_chart_st_tm from KT_OFFENDCHART_DRIVER_VEHICLE " +
					                                        "where KF_CHART_CODE = " + intOffChartFlag + ") " +
					                                        "and kf_chart_fn_dt = " +
					                                        "(select kf_chart_fn_dt from KT_OFFENDCHART_DRIVER_VEHICLE " +
					                                        "where KF_CHART_CODE = " + intOffChartFlag + ") " +
					                                        "and kf_chart_fn_tm = " +
					                                        "(select kf_chart_fn_tm from KT_OFFENDCHART_DRIVER_VEHICLE " +
					                                        "where KF_CHART_CODE = " + intOffChartFlag + ") " +
					                                        "and kf_chart_code <> " + intOffChartFlag +
					                                        " and kf_drv_code = " + inintDriverCode;
					                // Unlike the lookup in the try block, this call assumes a row
					                // is found: ToString on a null scalar throws into the outer
					                // catch.
					                string strSearchDriverchart = strSqlCmd.ExecuteScalar().ToString();

					                strSqlCmd = new SqlCommand();

					                strSqlCmd.Transaction = sqlTransact;
					                strSqlCmd.Connection = sqlTransact.Connection;
					                // Same merge as in the try block: drop the driverless
					                // offending copy, then rewrite field 2 of the stream and the
					                // 202 audit row.
					                strSqlCmd.CommandText = "Delete from KT_OFFENDCHART_DRIVER_VEHICLE where KF_DRV_CODE is null and KF_CHART_CODE = " + intOffChartFlag;
					                intResult = strSqlCmd.ExecuteNonQuery();
					                if(intResult < 0)
					                {
					                    blnStatus = false;
					                    break;
					                }

					                strSqlCmd = new SqlCommand();
					                strSqlCmd.Transaction = sqlTransact;
					                strSqlCmd.Connection = sqlTransact.Connection;
					                strArrChuncks = instrDatastream.Split(new Char[] {'~'});
					                strArrChuncks[2] = strSearchDriverchart.ToString();
					                instrDatastream = "";
					                int Count = 0;
					                for (Count = 0; Count < strArrChuncks.Length - 1; Count++)
					                {
					                    instrDatastream += strArrChuncks[Count] + "~";
					                }
					                instrDatastream += strArrChuncks[Count].ToString();

					                strSqlCmd.CommandText = "update KT_Import_AuditLog set KF_DATA_STREAM = '" + instrDatastream.Replace("'","''") + "' where kf_download_id= " + inintDownloadID + " and kf_message_code = 202  and KF_IMPORT_ID=" + inintImportID;

					                intResult = strSqlCmd.ExecuteNonQuery();
					                blnSuccess = true;
					            }
					            else
					                throw;
					        }
					        // Stores the driver on the instance field for later use by other
					        // members of this class.
					        m_intVU202DriverCode = inintDriverCode;
					        strSqlCmd.CommandText =
					            "SELECT KF_HIRING_DT FROM KT_DRIVER WHERE KF_DRV_CODE = " +
					            inintDriverCode;

					        Logger.GetInstance().Log("Query = " + strSqlCmd.CommandText, strModuleName,
					                                 "DBImportWizard");
					        // Needed for the rule that a chart may not start before the driver was
					        // hired.
					        DateTime dtDrvHirDt = Convert.ToDateTime(strSqlCmd.ExecuteScalar());

					        // Column 3 is the chart start date; for example a chart starting 1
					        // March with a hiring date of 15 March sets blnReturn to false and
					        // ends in a rollback returning HIRING_DATE.
					        if (Convert.ToDateTime(dsOffChartConflictnDtls.Tables[0].Rows[0][3].ToString()) < dtDrvHirDt)
					        {
					            blnReturn = false;
					            blnStatus = false;
					            break;
					        }

					        strSqlCmd.CommandText =
					            "SELECT KF_SITE_CODE FROM KT_DRIVER WHERE KF_DRV_CODE = " +
					            inintDriverCode;
					        Logger.GetInstance().Log("Query = " + strSqlCmd.CommandText, strModuleName, "DBImportWizard");
					        // Replaces the caller's site code with the driver's own site.
					        inintSiteCode = Convert.ToInt32(strSqlCmd.ExecuteScalar());

					        bool blnOverlapStatus = false;
					        int intCntrlChart = 0;
					        // Auto-adjust settings are passed to the overlap check, which may
					        // return a shift value in intCntrlChart.
					        bool blnAutoAdjust = Convert.ToBoolean(Globals.GetInstance().Settings["DCAutoAdjChart"]);
					        int intAutoAdjustValue = Convert.ToInt32(Globals.GetInstance().Settings["DCAutoAdjChartval"].ToString());
					        // Chart period from the offending chart's row: columns 3 and 4 are the
					        // start date and time, columns 5 and 6 the finish date and time.
					        DateTime dtFromDate = Convert.ToDateTime(dsOffChartConflictnDtls.Tables[0].Rows[0][3]);
					        int intFromTime = Convert.ToInt32(dsOffChartConflictnDtls.Tables[0].Rows[0][4].ToString());
					        DateTime dtToDate = Convert.ToDateTime(dsOffChartConflictnDtls.Tables[0].Rows[0][5]);
					        int intToTime = Convert.ToInt32(dsOffChartConflictnDtls.Tables[0].Rows[0][6].ToString());

					        Logger.GetInstance().Log("Calling the overlap checking dll", strModuleName, "DBImportWizard");
					        // Runs for both outcomes, whether the chart was merged or reassigned,
					        // before any overlap handling.
					        DeleteDuplicateCharts(inintDriverCode, dtFromDate, dtToDate, intFromTime, intToTime, sqlTransact, inintDownloadID);
					        // Overlap handling runs only when the offending chart was reassigned
					        // rather than merged into an existing chart.
					        if (!blnSuccess)
					        {
					            try
					            {
					                // A true result means the chart overlaps another chart and can
					                // be shifted; intCntrlChart receives the shift value.
					                blnOverlapStatus = CheckOverlapWithOtherCharts(intOffChartFlag, inintDriverCode.ToString(), dtFromDate, intFromTime,
					                                                               dtToDate, intToTime, strSqlCmd.Transaction, blnAutoAdjust,
					                                                               intAutoAdjustValue, ref intCntrlChart);
					                Logger.GetInstance().Log(
					                    "The overlap checking dll was called successfully and blnIsShiftPossible = " + blnOverlapStatus.ToString() +
					                    "and shift val =" + intCntrlChart.ToString(), strModuleName, "DBImportWizard");
					            }
					            catch (Exception ex)
					            {
					                // A failure is only logged and leaves blnOverlapStatus false,
					                // so processing continues as if no shift were possible.
					                Logger.GetInstance().Log("The overlap checking dll could not be called because " + ex.Message, strModuleName, "DBImportWizard");
					            }

					            // For example, a chart from day D at start time 600 to day D at
					            // finish time 900 matches events that end after D (or on D at 600
					            // or later) and start before D (or on D at 900 or earlier).
					            DataSet ds = new DataSet();
					            // This finds the earliest driver event that ends at or after the
					            // chart start and starts no later than the chart's finish time.
					            // The end bound uses the chart's start date and the start bound its finish date.
					            string strQuery = "select KF_DRIVER_EVENT_ID as KF_CHART_CODE from KT_DP_EVENTS a where KF_DRIVER_EVENT_ID = " +
					                       "(select TOP 1 a2.KF_DRIVER_EVENT_ID from KT_DP_EVENTS a2 where a2.KF_DRV_CODE = '" +
					                       inintDriverCode + "' and " +
					                       "(convert(datetime,a2.KF_END_DATE,101) > convert(datetime,'" +
					                       CommonFunctions.StringToDate(dtFromDate.ToShortDateString()).ToString("MM/dd/yyyy") + "',101) or " +
					                       "(convert(datetime,a2.KF_END_DATE,101) = convert(datetime,'" +
					                       CommonFunctions.StringToDate(dtFromDate.ToShortDateString()).ToString("MM/dd/yyyy") +
					                       "',101) and a2.KF_END_TIME >= " + intFromTime + ")) " +
					                       "and (convert(datetime,a2.KF_START_DATE,101) < convert(datetime,'" +
					                       CommonFunctions.StringToDate(dtToDate.ToShortDateString()).ToString("MM/dd/yyyy") + "',101) or " +
					                       " (convert(datetime,a2.KF_START_DATE,101) = convert(datetime,'" +
					                       CommonFunctions.StringToDate(dtToDate.ToShortDateString()).ToString("MM/dd/yyyy") +
					                       "',101) and a2.KF_START_TIME <= " + intToTime + ")) order by " +
					                       "a2.KF_START_DATE, a2.KF_START_TIME)";
					            DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
					            strSqlCmd.CommandText = strQuery;
					            strSqlCmd.Transaction = sqlTransact;
					            strSqlCmd.Connection = sqlTransact.Connection;
					            SqlDataAdapter sqlda = new SqlDataAdapter(strSqlCmd);
					            sqlda.Fill(ds, "KT_DP_EVENTS");
					            bool blnEvntExist = false;
					            // An overlapping driver event overrides the chart overlap result,
					            // so the chart is never shifted when events clash.
					            if (ds.Tables["KT_DP_EVENTS"].Rows.Count > 0)
					            {
					                blnEvntExist = true;
					                blnOverlapStatus = false;
					            }
					            else
					                blnEvntExist = false;

					            // A new conflict is logged instead of shifting: code 300 when no
					            // event overlaps, 301 when one does, both pointing at the
					            // UIChartConflict resolution form.
					            if (!blnOverlapStatus) //for events only
					            {
					                if (!blnEvntExist)
					                {
					                    strSqlCmd.CommandText =
					                        @"INSERT INTO KT_IMPORT_AUDITLOG(KF_DOWNLOAD_ID,KF_DATA_SOURCE,KF_MESSAGE_CODE,KF_MESSAGE_DESC,KF_MESSAGE_TYPE,KF_DATA_STREAM,KF_RESOLUTION_EXIST,KF_RESOLUTION_FORM,KF_UPDATE_DATE,KF_UPDATE_USER) VALUES(" +
					                        inintDownloadID + ",'VU',300,'Chart overlap','Conflict',N'" + instrDatastream.Replace("'", "''") +
					                        "','Y','UIChartConflict',GetDate(),N'" +
					                        Globals.UserCode.Replace("'", "''") + "')";
					                }
					                else
					                {
					                    strSqlCmd.CommandText =
					                        @"INSERT INTO KT_IMPORT_AUDITLOG(KF_DOWNLOAD_ID,KF_DATA_SOURCE,KF_MESSAGE_CODE,KF_MESSAGE_DESC,KF_MESSAGE_TYPE,KF_DATA_STREAM,KF_RESOLUTION_EXIST,KF_RESOLUTION_FORM,KF_UPDATE_DATE,KF_UPDATE_USER) VALUES(" +
					                        inintDownloadID + ",'VU',301,'Chart overlap','Conflict',N'" + instrDatastream.Replace("'", "''") +
					                        "','Y','UIChartConflict',GetDate(),N'" +
					                        Globals.UserCode.Replace("'", "''") + "')";
					                }

					                Logger.GetInstance().Log(
					                    "Query = " + strSqlCmd.CommandText, strModuleName, "DBImportWizard");
					                intResult = strSqlCmd.ExecuteNonQuery();
					                if (intResult < 0)
					                {
					                    blnStatus = false;
					                    break;
					                }
					            }
					            else //for conflicting charts
					            {
					                string strConflictStatus = null;
					                // A non-negative shift value selects the "Later" text and a
					                // negative value the "Earlier" text, both looked up for the
					                // current culture.
					                if (intCntrlChart >= 0)
					                    strConflictStatus = ResourceHandler.GetValue("ChartConflict.Later",
					                                                                 Globals.GetInstance().Culture);
					                else
					                    strConflictStatus = ResourceHandler.GetValue("ChartConflict.Earlier",
					                                                                 Globals.GetInstance().Culture);

					                // Dates are passed on as the row's string form, with times
					                // re-read from columns 4 and 6.
					                string strFromDate = dsOffChartConflictnDtls.Tables[0].Rows[0][3].ToString();
					                intFromTime = Convert.ToInt32(dsOffChartConflictnDtls.Tables[0].Rows[0][4].ToString());
					                string strToDate = dsOffChartConflictnDtls.Tables[0].Rows[0][5].ToString();
					                intToTime = Convert.ToInt32(dsOffChartConflictnDtls.Tables[0].Rows[0][6].ToString());
					                Logger.GetInstance().Log(
					                    "Shifting the offending chart - Calling the ShiftOffendingChart function", strModuleName,
					                    "DBImportWizard");
					                strFileType = "VU";
					                // The transaction is passed by ref, so the callee may complete
					                // it; the Connection check after the loop covers that case.
					                intResult = ShiftOffendingChart(intOffChartFlag, inintDownloadID, inintImportID,
					                                                indtCurUpdateDate, intCntrlChart, strConflictStatus,
					                                                ref sqlTransact, strFromDate, intFromTime, strToDate,
					                                                intToTime,true);
					                // On success the loop is left before the audit-log updates
					                // below, so this path does not mark the 202 row resolved here.
					                if (intResult == 0)
					                {
					                    intReturn = intResult;
					                    Logger.GetInstance().Log(
					                        "Called the ShiftOffendingChart function and it executed successfully", strModuleName,
					                        "DBImportWizard");
					                    blnStatus = true;
					                    break;
					                }
					                else
					                {
					                    // A non-zero result is returned only if the transaction
					                    // was already completed, otherwise the rollback path
					                    // returns -1.
					                    intReturn = intResult;
					                    Logger.GetInstance().Log("Called the ShiftOffendingChart function and it failed", strModuleName, "DBImportWizard");
					                    blnStatus = false;
					                    break;
					                }
					            }
					        }
					    }
					    else if (inintResolveNo == 2) //for deleting Conflicting charts
					    {
					        // Resolve option 2 discards the offending chart, deleting its activity
					        // and center rows before the chart row itself.
					        strSqlCmd.CommandText = "DELETE FROM KT_OFFENDCHART_ACTIVITY WHERE KF_CHART_CODE = " + intOffChartFlag;
					        Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					        intResult = strSqlCmd.ExecuteNonQuery();
					        if(intResult < 0)
					        {
					            blnStatus = false;
					            break;
					        }

					        strSqlCmd.CommandText = "DELETE FROM KT_OFFENDCHART_CENTER WHERE KF_CHART_CODE = " + intOffChartFlag;
					        Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					        intResult = strSqlCmd.ExecuteNonQuery();
					        if(intResult < 0)
					        {
					        	blnStatus = false;
					            break;
					        }
					        
					        strSqlCmd.CommandText = "DELETE FROM KT_OFFENDCHART_DRIVER_VEHICLE WHERE KF_CHART_CODE = " + intOffChartFlag;
					        Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					        intResult = strSqlCmd.ExecuteNonQuery();
					        if(intResult < 0)
					        {
					        	blnStatus = false;
					            break;
					        }
					    }
					    
					    // Marks this import's audit row resolved and records which resolve option
					    // was used.
					    strSqlCmd.CommandText = "UPDATE KT_IMPORT_AUDITLOG SET KF_MESSAGE_TYPE = 'Resolved',KF_UPDATE_USER = '" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate(),KF_RESOLVE_ACTION = " + inintResolveNo + " WHERE KF_DOWNLOAD_ID = " + inintDownloadID + " AND KF_IMPORT_ID = " + inintImportID;
					    Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					    intResult = strSqlCmd.ExecuteNonQuery();
					    if(intResult < 0)
					    {
					        blnStatus = false;
					        break;
					    }

					    // Counts the download's remaining conflicts case-insensitively; only when
					    // none are left is the file's evaluation status set to Success.
					    strSqlCmd.CommandText = "SELECT COUNT(*) from KT_IMPORT_AUDITLOG WHERE KF_DOWNLOAD_ID = " + inintDownloadID + " AND UPPER(KF_MESSAGE_TYPE) = 'CONFLICT'";
					    Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					    int intCount = Convert.ToInt32(strSqlCmd.ExecuteScalar());
					    if(intCount == 0)
					    {
					        strSqlCmd.CommandText = "UPDATE KT_DOWNLOAD_FILES SET KF_EVALUATION_STATUS = 'Success',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = "  + inintDownloadID;
					        Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					        intResult = strSqlCmd.ExecuteNonQuery();
					        if(intResult < 0)
					        {
					            blnStatus = false;
					            break;
					        }
					    }
					            
					    // Catches a negative result from the last statement run, including the
					    // status update above.
					    if(intResult < 0)
					    {
					        blnStatus = false;
					        break;
					    }
					    // Every path that sets blnStatus to false breaks before reaching this
					    // point, so this line always leaves the loop.
					    if(blnStatus)
					        break;
					    else continue;
                        
				    }
					else // for non 202 conflicts
					{
					    strSqlCmd = new SqlCommand();
					    strSqlCmd.Transaction = sqlTransact;
					    strSqlCmd.Connection = sqlTransact.Connection;

					    // Option 1 for a driver card file creates a card row from the stream:
					    // field 1 is the card number, whose first 14 characters are stored as the
					    // short number, so it must have at least 14 characters.
					    if(instrFileSource == "DC" && inintResolveNo == 1)
					    {
					        string strVersionStart = null;
					        string strTimeSeperator = null;
					        // Fields map in column order: 2 issue state, 3 surname, 4 forename, 5
					        // birth date, 6 last VRN, 7 issue date, 8 authority, 9 version, 10
					        // start, 11 expiry, 12 to 14 counts, 15 last download, 16 and 17
					        // record numbers.
					        strSqlCmd.CommandText = "INSERT INTO KT_DRIVER_CARD(KF_DRIVERCARD_NO,KF_DRIVERCARD_SHRTNO,KF_ISSUE_STATE,KF_HOLDER_SURNAME,KF_HOLDER_FIRSTNAME,KF_HOLDER_BIRTHDATE,KF_VRN_LASTUSED,KF_ISSUE_DATE,KF_ISSUE_AUTHORITY,KF_VERSION_NO,KF_START_DATE,KF_EXPIRY_DATE,KF_EVENTSTYPE_NO,KF_FAULTSTYPE_NO,KF_ACTIVITY_LENGTH,KF_LAST_DOWNLOAD,KF_PLACERECORDS_NO,KF_VEHICLERECORD_NO,KF_DRV_CODE,KF_UPDATE_USER,KF_UPDATE_DATE,KF_IS_RUSSIAN_CARD)"+
					            @"VALUES(N'" + strArrChuncks[1].ToString().Replace("'","''") + "',N'" + strArrChuncks[1].Substring(0,14).Replace("'","''") + "','" + strArrChuncks[2].ToString().Replace("'","''") + "',N'"  +
					            strArrChuncks[3].ToString().Replace("'","''") + "',N'" + strArrChuncks[4].ToString().Replace("'","''");

					        // An empty birth date is stored as null; otherwise it is parsed by SQL
					        // Server with style 103 (day/month/year).
					        if (strArrChuncks[5].Trim() == string.Empty)
					            strSqlCmd.CommandText =strSqlCmd.CommandText+ "',null,'" + strArrChuncks[6].ToString().Replace("'","''");
					        else
					            strSqlCmd.CommandText = strSqlCmd.CommandText + "',convert(datetime,'" + strArrChuncks[5].Replace("'","''") + "',103),'" + strArrChuncks[6].ToString().Replace("'","''");


					        // The issue, start, expiry and last-download fields are reformatted on
					        // the client, each stored as null when blank.
					        if (strArrChuncks[7].Trim() == string.Empty)
					            strSqlCmd.CommandText = strSqlCmd.CommandText +"',null,N'"+ strArrChuncks[8].ToString().Replace("'","''") + "',N'" + strArrChuncks[9].ToString().Replace("'","''");
					        else
					        {
					            // The date is rebuilt as "yyyy/MM/dd HH:mm:ss" with the culture's
					            // time separator forced to ':' so that style 120 can parse it on
					            // any locale.
					            strVersionStart =  Convert.ToDateTime(strArrChuncks[7]).ToString("yyyy/MM/dd");
					            strTimeSeperator = System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator;
					            strVersionStart = strVersionStart + " " + Convert.ToDateTime(strArrChuncks[7]).ToString("HH:mm:ss").Replace(strTimeSeperator,":");
					            strSqlCmd.CommandText = strSqlCmd.CommandText+ "',convert(datetime,'" + strVersionStart + "',120),N'" + strArrChuncks[8].ToString().Replace("'","''") + "',N'" + strArrChuncks[9].ToString().Replace("'","''");
					        }
					    

					        if (strArrChuncks[10].Trim() == string.Empty)
					            strSqlCmd.CommandText = strSqlCmd.CommandText +"',null";
					        else
					        {
					            strVersionStart =  Convert.ToDateTime(strArrChuncks[10]).ToString("yyyy/MM/dd");
					            strTimeSeperator = System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator;
					            strVersionStart = strVersionStart + " " + Convert.ToDateTime(strArrChuncks[10]).ToString("HH:mm:ss").Replace(strTimeSeperator,":");
					            strSqlCmd.CommandText = strSqlCmd.CommandText+ "',convert(datetime,'" + strVersionStart + "',120)";
					        }

					        // These count fields are sent as parameters rather than literals, and
					        // the parameters are cleared after execution so the shared command can
					        // be reused.
					        strSqlCmd.Parameters.AddWithValue("@EventsTypeNo", strArrChuncks[12].ToString());
					        strSqlCmd.Parameters.AddWithValue("@FaultsTypeNo", strArrChuncks[13].ToString());
					        strSqlCmd.Parameters.AddWithValue("@ActivityLength", strArrChuncks[14].ToString());
					        strSqlCmd.Parameters.AddWithValue("@PlaceRecordsNo", strArrChuncks[16]);
					        strSqlCmd.Parameters.AddWithValue("@VehicleRecordNo", strArrChuncks[17]);

					        // The expiry field closes the block that began with the last-used VRN
					        // and is followed by the three count parameters, so the SQL text must
					        // keep this exact order.
					        if (strArrChuncks[11].Trim() == string.Empty)
					            strSqlCmd.CommandText = strSqlCmd.CommandText +",null,@EventsTypeNo,@FaultsTypeNo,@ActivityLength";
					        else
					        {
					            strVersionStart =  Convert.ToDateTime(strArrChuncks[11]).ToString("yyyy/MM/dd");
					            strTimeSeperator = System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator;
					            strVersionStart = strVersionStart + " " + Convert.ToDateTime(strArrChuncks[11]).ToString("HH:mm:ss").Replace(strTimeSeperator,":");
					            strSqlCmd.CommandText = strSqlCmd.CommandText+ ",convert(datetime,'" + strVersionStart + "',120),@EventsTypeNo,@FaultsTypeNo,@ActivityLength";
					        }

					        if (strArrChuncks[15].Trim() == string.Empty)
					            strSqlCmd.CommandText = strSqlCmd.CommandText +",null,";
					        else
					        {
					            strVersionStart =  Convert.ToDateTime(strArrChuncks[15]).ToString("yyyy/MM/dd");
					            strTimeSeperator = System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator;
					            strVersionStart = strVersionStart + " " + Convert.ToDateTime(strArrChuncks[15]).ToString("HH:mm:ss").Replace(strTimeSeperator,":");
					            strSqlCmd.CommandText = strSqlCmd.CommandText+ ",convert(datetime,'" + strVersionStart + "',120),";
					        }

					        // Ends the VALUES list with the record numbers, driver, user, current
					        // date and the Russian flag read before the transaction.
					        strSqlCmd.CommandText  = strSqlCmd.CommandText + "@PlaceRecordsNo,@VehicleRecordNo," + inintDriverCode + ",N'" + 
					            Globals.UserCode.Replace("'","''") + "',GetDate()," + intRussian + ")";
					        Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					        intResult = strSqlCmd.ExecuteNonQuery();
					        strSqlCmd.Parameters.Clear();
					        if(intResult < 0)
					        {
					            blnStatus = false;
					            break;
					        }
					    }
					    else if(((instrFileSource == "VU") || (instrFileSource == "SV")) && inintResolveNo == 1)
					    {
					        // For vehicle unit or SV files the card data is in fields 2 to 5
					        // (number, issue state, surname, forename) and only identity columns
					        // are filled; field 2 must also have at least 14 characters.
					        strSqlCmd.CommandText = "INSERT INTO KT_DRIVER_CARD(KF_DRIVERCARD_NO,KF_DRIVERCARD_SHRTNO,KF_ISSUE_STATE,KF_HOLDER_SURNAME,KF_HOLDER_FIRSTNAME,KF_DRV_CODE,KF_UPDATE_USER,KF_UPDATE_DATE,KF_IS_RUSSIAN_CARD)"+
					            @"VALUES(N'" + strArrChuncks[2].ToString().Replace("'","''") + "',N'" + strArrChuncks[2].Substring(0,14).Replace("'","''") + "',N'" + strArrChuncks[3].ToString().Replace("'","''") + "',N'"  +
					            strArrChuncks[4].ToString().Replace("'","''") + "',N'" + strArrChuncks[5].ToString().Replace("'","''") + "'," + inintDriverCode + ",N'" + Globals.UserCode.Replace("'","''") + "',GetDate(),"+intRussian + ")";
					        Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					        intResult = strSqlCmd.ExecuteNonQuery();
							
					        if(intResult < 0)
					        {
					            blnStatus = false;
					            break;
					        }
					    }
					    
					    // Unlike the insert check above, this source comparison ignores case.
					    if(instrFileSource.ToUpper(CultureInfo.InvariantCulture) == "DC" && inintResolveNo == 1)
					    {
					        // Writes the assigned driver's names, code and site onto the driver
					        // card file's detail row.
					        strSqlCmd.CommandText = "UPDATE KT_DCFILE_DETAIL SET KF_FOR_NM = N'" + instrForename.Replace("'","''") + "',KF_SUR_NM = N'" + instrSurname.Replace("'","''") + "',KF_DRV_CODE = " + inintDriverCode + ",KF_SITE_CODE = " + inintSiteCode + ",KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID;
					        Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					        intResult = strSqlCmd.ExecuteNonQuery();
					        if(intResult < 0)
					        {
					            blnStatus = false;
					            break;
					        }
					    }

					        // Runs for every non-202 resolution, whatever the file source or
					        // resolve option.
					        strSqlCmd.CommandText = "UPDATE KT_DOWNLOAD_FILES SET KF_SITE_CODE = " + inintSiteCode + ",KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = "  + inintDownloadID;
					        Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					        intResult = strSqlCmd.ExecuteNonQuery();
					        if(intResult < 0)
					        {
					            blnStatus = false;
					            break;
					        }
					        // Same resolution stamp as in the 202 branch, but the user code is
					        // written as a Unicode literal here.
					        strSqlCmd.CommandText = "UPDATE KT_IMPORT_AUDITLOG SET KF_MESSAGE_TYPE = 'Resolved',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate(),KF_RESOLVE_ACTION = " + inintResolveNo + " WHERE KF_DOWNLOAD_ID = " + inintDownloadID + " AND KF_IMPORT_ID = " + inintImportID;
					        Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					        intResult = strSqlCmd.ExecuteNonQuery();
					        if(intResult < 0)
					        {
					            blnStatus = false;
					            break;
					        }

					        strSqlCmd.CommandText = "SELECT COUNT(*) from KT_IMPORT_AUDITLOG WHERE KF_DOWNLOAD_ID = " + inintDownloadID + " AND UPPER(KF_MESSAGE_TYPE) = 'CONFLICT'";
					        Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					        int intCount = Convert.ToInt32(strSqlCmd.ExecuteScalar());
					        // For non-202 conflicts the final status goes to KF_VALIDATION_STATUS,
					        // not to the evaluation status set in the 202 branch.
					        if(intCount == 0)
					        {
					            strSqlCmd.CommandText = "UPDATE KT_DOWNLOAD_FILES SET KF_VALIDATION_STATUS = 'Resolved',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = "  + inintDownloadID;
					            Logger.GetInstance().Log("Query = "+ strSqlCmd.CommandText,strModuleName,"DBImportWizard");
					            intResult = strSqlCmd.ExecuteNonQuery();
					        }
					            
					        // Checks the result of the last statement run, which is the audit
					        // update if the status update was skipped.
					        if(intResult < 0)
					        {
					            blnStatus = false;
					            break;
					        }
					        if(blnStatus)
					            break;
					        else continue;
					    }
				}

				// SqlTransaction.Connection becomes null once the transaction has been committed
				// or rolled back, for example by a callee that received it by ref; the method then
				// returns that callee's result unchanged.
				if(sqlTransact.Connection != null)
				{
					if(blnStatus)
					{
					    sqlTransact.Commit();
					    return 0;
					}
					else
					{
					    sqlTransact.Rollback();
					    // blnReturn is false only after the hiring-date check, which maps this
					    // rollback to a dedicated error code.
					    if(blnReturn)
					        return -1;
					    else
					    {
					        Logger.GetInstance().Log("Hiring date of driver should be less than chart start date. ", strModuleName, "DBImportWizard.cs");
					        return (int)ErrorCodes.HIRING_DATE;
					    }
					}
				}
				else
				    return intReturn;
			}
			else
			{
				// No transaction was started here, so nothing needs to be rolled back.
				Logger.GetInstance().Log("Assign driver fails due to concurrency problem ", strModuleName, "DBImportWizard.cs");
				return (int)ErrorCodes.concurrency_Problem;
			}

			}
			catch(Exception e)
			{
				// Any exception, including a rethrown SqlException, rolls back the transaction if
				// one was begun and returns updateFailed.
				Logger.GetInstance().Log("Update Fails for assign driver - "+e.Message,strModuleName,"DBImportWizard.cs");
				if (sqlTransact != null)
					sqlTransact.Rollback();
                dsOffChartConflictnDtls = null; 
			return (int)ErrorCodes.updateFailed;
			}
		
		}
	}
}
