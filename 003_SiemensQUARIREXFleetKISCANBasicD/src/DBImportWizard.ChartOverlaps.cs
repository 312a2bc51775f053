/*
 * Database routines of an import wizard: removing or marking a download's rows, choosing a driver
 * start date, saving then assigning a driver, testing a download for a conflict, and measuring how
 * far a chart must move to clear the driver's other charts. DeleteDownloadFile reads the global
 * ProcessSelected and the row's archive marker to choose between deleting and re-marking, inside
 * one transaction. Each outer overlap method turns minute-of-day times into DateTimes, runs its
 * scan on the chart as given, moved back and moved forward, and then picks a signed adjustment.
 * Failures are logged and become negative codes, false or a default date.
 */
#region NAMESPACES
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using VOIWDriverVehicleChart = Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOIWDriverVehicleChart;
using System.Windows.Forms;
#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBImportWizard
    {
        /// <summary>
        /// Removes a download and the rows tied to it, or for format "B" only rewrites its archive
        /// marker. Returns 0 after commit, -1 when a step reports a negative count and the
        /// transaction is rolled back, and -622 when the stored update date differs from
        /// indtUpdateDate or when any exception is caught. The date check runs before the
        /// transaction starts, so a mismatch returns without touching any row.
        /// </summary>
        public int DeleteDownloadFile(int inintDownloadID, string instrFileType, string instrFileFormat, DateTime indtUpdateDate)
        {
            SqlConnection objSqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
            SqlTransaction objTrans = null;

            // Local marker to write into KF_ARCHIVE_DELETED; it shares its name with the Globals
            // property but is a separate variable. It stays null when no combination below
            // matches, and null means no marker update is written.
            string ProcessSelected = null;
            try
            {
                #region Validation
                // Update-date guard: the caller passes the KF_UPDATE_DATE it last read, and the
                // delete goes ahead only if the row still carries that value, so a row changed
                // since then is left alone and -622 is returned.
                string strSQL = "SELECT KF_UPDATE_DATE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strSQL, "SaveNewVehicle", "DBImportWizard");
                SqlCommand objSqlCmd = new SqlCommand(strSQL, objSqlConn);
                // The scalar goes through a string and back to DateTime, so the comparison is at
                // the precision of that string form; a missing row or a NULL date gives a string
                // that does not convert, which lands in the catch and returns -622.
                string strDBUpdateDate = Convert.ToString(objSqlCmd.ExecuteScalar());
                if (Convert.ToDateTime(strDBUpdateDate) == indtUpdateDate)
                {
                    int count = 0;
                    bool blnResult = true;
                    // The routes through this body leave the loop by break, after which blnResult
                    // chooses commit or rollback below.
                    while (true)
                    {
                        // The transaction starts here, and the command is bound to it and its
                        // connection, so every delete and update below commits or rolls back as
                        // one unit.
                        objTrans = objSqlConn.BeginTransaction();
                        objSqlCmd = new SqlCommand();
                        objSqlCmd.Transaction = objTrans;
                        objSqlCmd.Connection = objTrans.Connection;
                        string strQuery = "";
                        // Upper-casing with the invariant culture lets "sv" match as well as "SV".
                        if (instrFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "SV" && Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().ProcessSelected != "A")
                        {
                            // To delete the service file detail. Archive-only runs keep it, as they
                            // keep the download row or only mark it.
                            strQuery = "DELETE FROM KT_SVFILE_DETAIL WHERE KF_DOWNLOAD_ID =" + inintDownloadID.ToString();
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strQuery, "DeleteDownloadFile", "DBImportWizard");
                            objSqlCmd.CommandText = strQuery;
                            count = objSqlCmd.ExecuteNonQuery();
                        }
                        // This if part if there is atleast one delete fails, no chance for further deleteion

                        if (count < 0)
                        {
                            blnResult = false;
                            break;
                        }
                        #region KT_OFFENDCHART_DRIVER_VEHICLE

                        // Offending-chart rows are removed only for VU or DC files and only when
                        // the global process is "E" or "B"; other process values keep them.
                        if (instrFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "VU" || instrFileType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "DC")
                        {
                            if(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().ProcessSelected == "E" || Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().ProcessSelected == "B")
                            {
                            // The count fixes how many passes the loop below makes; 0 skips it.
                            objSqlCmd.CommandText = "SELECT count(KF_CHART_CODE) FROM KT_OFFENDCHART_DRIVER_VEHICLE WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + objSqlCmd.CommandText, "DeleteDownloadFile", "DBImportWizard");
                            int iOffCount = Convert.ToInt32(objSqlCmd.ExecuteScalar());
                            if (iOffCount > 0)
                            {
                                for (int i = 0; i < iOffCount; i++)
                                {
                                    // ExecuteScalar returns the first chart code of the download
                                    // in whatever order the rows come back; because each pass
                                    // deletes that code's driver-vehicle rows, the next pass reads
                                    // a different code. Example: three rows with three codes give
                                    // three passes, each removing one code. If rows share a code,
                                    // one pass deletes them all, later passes find no row, the
                                    // null scalar converts to 0 and the pass is skipped.
                                    objSqlCmd.CommandText = "SELECT KF_CHART_CODE FROM KT_OFFENDCHART_DRIVER_VEHICLE WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
                                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + objSqlCmd.CommandText, "DeleteDownloadFile", "DBImportWizard");
                                    int iChrtCode = Convert.ToInt32(objSqlCmd.ExecuteScalar());
                                    if (iChrtCode > 0)
                                    {
                                        // Center and activity rows of the chart code go first; the
                                        // driver-vehicle row goes last because it is the row the
                                        // select above reads, so deleting it is what moves the
                                        // loop on to the next code.
                                        strQuery = "DELETE FROM KT_OFFENDCHART_CENTER WHERE KF_CHART_CODE =" + iChrtCode.ToString();
                                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strQuery, "DeleteDownloadFile", "DBImportWizard");
                                        objSqlCmd.CommandText = strQuery;
                                        count = objSqlCmd.ExecuteNonQuery();

                                        if (count < 0)
                                        {
                                            blnResult = false;
                                            // This break leaves only the for loop; blnResult stays
                                            // false for the steps after it.
                                            break;
                                        }

                                        strQuery = "DELETE FROM KT_OFFENDCHART_ACTIVITY WHERE KF_CHART_CODE =" + iChrtCode.ToString();
                                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strQuery, "DeleteDownloadFile", "DBImportWizard");
                                        objSqlCmd.CommandText = strQuery;
                                        count = objSqlCmd.ExecuteNonQuery();

                                        if (count < 0)
                                        {
                                            blnResult = false;
                                            break;
                                        }
                                        strQuery = "DELETE FROM KT_OFFENDCHART_DRIVER_VEHICLE WHERE KF_CHART_CODE =" + iChrtCode.ToString();
                                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strQuery, "DeleteDownloadFile", "DBImportWizard");
                                        objSqlCmd.CommandText = strQuery;
                                        count = objSqlCmd.ExecuteNonQuery();

                                        if (count < 0)
                                        {
                                            blnResult = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            }
                        }
                        #endregion
                        #region KT_DOWNLOAD_FILES - Delete

                        // For format "B" the download row is not deleted: its KF_ARCHIVE_DELETED
                        // marker is combined with the global process to form a new marker.
                        if (instrFileFormat == "B")
                        {
                            strQuery = "SELECT KF_ARCHIVE_DELETED FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strQuery, "DeleteDownloadFile", "DBImportWizard");
                            objSqlCmd.CommandText = strQuery;
                            string strArchImp = Convert.ToString(objSqlCmd.ExecuteScalar());

                            // Combination table: global "E" with an empty marker gives "E" and
                            // with "A" gives "B"; global "A" with empty gives "A" and with "E"
                            // gives "B"; global "B" with empty, "E" or "A" gives "B". Example: a
                            // row marked "A" seen under process "E" becomes "B". Any other pair,
                            // such as "E" with "E", leaves the local null.
                            if (Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().ProcessSelected == "E")
                            {
                                if (strArchImp == "")
                                {
                                    ProcessSelected = "E";

                                }
                                if (strArchImp == "A")
                                {
                                    ProcessSelected = "B";
                                    
                                }
                            }
                            else if (Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().ProcessSelected == "A")
                            {
                                if (strArchImp == "")
                                {
                                    ProcessSelected = "A";
                                }
                                if (strArchImp == "E")
                                {
                                    ProcessSelected = "B";
                                }
                            
                            }
                            else if (Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().ProcessSelected == "B")
                            {
                                if (strArchImp == "")
                                {
                                    ProcessSelected = "B";
                                }
                                if (strArchImp == "E")
                                {
                                    ProcessSelected = "B";
                                }
                                if (strArchImp == "A")
                                {
                                    ProcessSelected = "B";
                                }
                            }

                            if(ProcessSelected!= null)
                            {
                            // Writes the new marker with the server's GetDate() as update date and
                            // the global user code, whose single quotes are doubled so the value
                            // stays inside its string literal.
                            strQuery = "UPDATE KT_DOWNLOAD_FILES SET KF_ARCHIVE_DELETED= N'" + ProcessSelected + "',KF_UPDATE_DATE = GetDate(),KF_UPDATE_USER = N'" + Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.UserCode.Replace("'", "''") + "' WHERE KF_DOWNLOAD_ID=" + inintDownloadID.ToString();
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strQuery, "DeleteDownloadFile", "DBImportWizard");
                            objSqlCmd.CommandText = strQuery;
                            count = objSqlCmd.ExecuteNonQuery();
                            if (count < 0)
                            {
                                blnResult = false;
                                break;
                            }
                            // A successful update leaves the loop with blnResult true, which leads
                            // to commit.
                            if (blnResult)
                            { break; }
                            }
                            else
                            {
                                // No new marker: nothing is written here, and the loop ends as a
                                // success, so any deletes already done in this pass are committed.
                                blnResult = true;
                                break;
                            }
                        }
                        else
                        {
                            // Other formats delete the download outright when the global process
                            // is "E", "B" or empty; under "A" nothing more is removed.
                            if (Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().ProcessSelected == "E" || Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().ProcessSelected == "B" || Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().ProcessSelected == "")
                            {

                            // Audit-log rows naming the download are removed before the download
                            // row itself.
                            strQuery = "DELETE FROM KT_IMPORT_AUDITLOG WHERE KF_DOWNLOAD_ID =" + inintDownloadID.ToString();
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strQuery, "DeleteDownloadFile", "DBImportWizard");
                            objSqlCmd.CommandText = strQuery;
                            count = objSqlCmd.ExecuteNonQuery();
                            if (count < 0)
                            {
                                blnResult = false;
                                break;
                            }

                            strQuery = "DELETE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID =" + inintDownloadID.ToString();
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strQuery, "DeleteDownloadFile", "DBImportWizard");
                            objSqlCmd.CommandText = strQuery;
                            count = objSqlCmd.ExecuteNonQuery();
                            if (count < 0)
                            {
                                blnResult = false;
                                break;
                            }
                            if (blnResult)
                            { break; }

                        }
                        else
                        {
                            // Process "A" on a format other than "B" reaches here; the SV and
                            // offending-chart steps were skipped for "A", so nothing has changed
                            // and the transaction commits empty.
                            blnResult = true;
                            break;
                        }
                        }
                        #endregion

                    }

                    // true commits every step of the pass; false rolls all of them back.
                    if (blnResult == true)
                    {
                        objTrans.Commit();
                        return 0;
                    }
                    else
                    {
                        objTrans.Rollback();
                        return -1;
                    }

                }
                else
                {
                    // Same -622 as the catch blocks, so the caller cannot tell a changed row from
                    // an exception by the code alone.
                    return -622;
                }

                #endregion

            }
            catch (SqlException odbcSqlExp)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Deleting download file fails " + odbcSqlExp.Message, "DeleteDonwloadFile",
                 "DBImportWizard.cs");
                // objTrans is null when the failure came before BeginTransaction, as in the
                // update-date query, and then there is nothing to roll back.
                if (objTrans != null)
                    objTrans.Rollback();
                return -622;
            }
            catch (Exception e)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Deleting download file fails " + e.Message, "DeleteDonwloadFile",
                    "DBImportWizard.cs");
                if (objTrans != null)
                    objTrans.Rollback();
                return -622;
            }
        }
        
        /// <summary>
        /// Chooses a driver start date from the detail table of the file type: DC uses the first
        /// activity date, then field 10 of the '~'-separated data stream, then the last download
        /// date; VU uses the first activity date, then the last download date minus 90 days; SV
        /// uses the last download date minus 90 days. Any other file type, a NULL value or a caught
        /// exception returns the default below.
        /// </summary>
        public DateTime GetDriverStartDate(string strFileType, int intDownloadID, string strDataStream)
        {
            string strSQL = "";
            string[] a_sdata;
            string strdat = strDataStream;
            // Default result: 100000 ticks, a hundredth of a second after DateTime.MinValue;
            // callers get it when no date is found or on error.
            DateTime dtDate = new DateTime(100000);

            // The split runs outside the try, so a null strDataStream throws out of the method
            // instead of returning the default.
            a_sdata = strdat.Split('~');

            try
            {
                SqlConnection objSqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                SqlCommand objSqlCmd = new SqlCommand();
                objSqlCmd.Connection = objSqlConn;

                if (strFileType == "DC")
                {
                    strSQL = "SELECT KF_FIRSTACTIVITYDATE FROM KT_DCFILE_DETAIL WHERE KF_DOWNLOAD_ID = " + intDownloadID.ToString();
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strSQL, "GetDriverStartDate", "DBImportWizard");
                    objSqlCmd.CommandText = strSQL;
                    // DBNull.Value means the row exists with a NULL date; no row at all gives
                    // null, which passes the test below and which Convert.ToDateTime turns into
                    // DateTime.MinValue.
                    object objFirstActivityDate = objSqlCmd.ExecuteScalar();

                    // A NULL first activity date moves on to the data stream; a stream with fewer
                    // than eleven '~' fields throws at field 10 and the catch returns the default.
                    if (objFirstActivityDate != DBNull.Value)
                    {
                        dtDate = Convert.ToDateTime(objFirstActivityDate);
                    }
                    else
                    {
                        
                            // DC fallback when the first activity date is NULL: the date carried
                            // in the data stream, field 10 (the card's start date).
                            if(a_sdata[10].Trim() != string.Empty)
                                dtDate = Convert.ToDateTime(a_sdata[10]);
                            // An empty field 10 falls back to the last download date.
                            else
                            {
                                // Fallback for an empty field 10; unlike VU and SV, the DC last
                                // download date is used as it is, with no 90-day step back.
                                strSQL = "SELECT KF_LASTDOWNLOAD_DATE FROM KT_DCFILE_DETAIL WHERE KF_DOWNLOAD_ID = " + intDownloadID.ToString();
                                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strSQL, "GetDriverStartDate", "DBImportWizard");
                                objSqlCmd.CommandText = strSQL;
                                object objLastDownloadDate = objSqlCmd.ExecuteScalar();

                                if (objLastDownloadDate != DBNull.Value)
                                {
                                    dtDate = Convert.ToDateTime(objLastDownloadDate);

                                }
                        }

                }
                }
                else if (strFileType == "VU")
                {
                    strSQL = "SELECT KF_FIRST_ACTIVITYDATE FROM KT_VUFILE_DETAIL WHERE KF_DOWNLOAD_ID = " + intDownloadID.ToString();
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strSQL, "GetDriverStartDate", "DBImportWizard");
                    objSqlCmd.CommandText = strSQL;
                    object objFirstActivityDate = objSqlCmd.ExecuteScalar();

                    if (objFirstActivityDate != DBNull.Value)
                    {
                        dtDate = Convert.ToDateTime(objFirstActivityDate);
                    }
                    else
                    {
                        strSQL = "SELECT KF_LASTDOWNLOAD_DATE FROM KT_VUFILE_DETAIL WHERE KF_DOWNLOAD_ID = " + intDownloadID.ToString();
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strSQL, "GetDriverStartDate", "DBImportWizard");
                        objSqlCmd.CommandText = strSQL;
                        object objLastDownloadDate = objSqlCmd.ExecuteScalar();

                        if (objLastDownloadDate != DBNull.Value)
                        {
                            // Steps back 90 days from the last download: a last download on day D
                            // gives day D minus 90 at the same time of day.
                            dtDate = ((Convert.ToDateTime(objLastDownloadDate))).AddDays(-90);

                        }
                    }

                }
                else if (strFileType == "SV")
                {
                    // No first activity date is read for SV; only the last download date, stepped
                    // back 90 days as for VU, is used.
                    strSQL = "SELECT KF_LASTDOWNLOAD_DATE FROM KT_SVFILE_DETAIL WHERE KF_DOWNLOAD_ID = " + intDownloadID.ToString();
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strSQL, "GetDriverStartDate", "DBImportWizard");
                    objSqlCmd.CommandText = strSQL;
                    object objLastDownloadDate = objSqlCmd.ExecuteScalar();

                    if (objLastDownloadDate != DBNull.Value)
                    {
                        dtDate = (Convert.ToDateTime(objLastDownloadDate)).AddDays(-90);
                    }
                }

                return dtDate;
            }
            catch (SqlException sqlExp)
            {
                // Errors are logged and return dtDate, which still holds the default because each
                // assignment above is the last step of its branch.
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Deleting download file fails " + sqlExp.Message, "GetDriverStartDate",
                 "DBImportWizard.cs");
                return dtDate;
            }
            catch (Exception e)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Deleting download file fails " + e.Message, "GetDriverStartDate",
                    "DBImportWizard.cs");
                return dtDate;
            }
        }

        /// <summary>
        /// Saves a new driver and, only when that returns 0, assigns it with AssignDriver using the
        /// driver's code and assigned site converted to int, the names and a final argument of 1.
        /// Returns the non-zero result of SaveNewDriver if there is one, else the result of
        /// AssignDriver, and -614 when an exception is caught, including a code or site value that
        /// cannot convert to int.
        /// </summary>
        public int SaveAssignDriver(VOIWDriverVehicleChart.VOIWDriver inobjVODriver, string instrDataStream, int inintDownloadID, string instrFileSource, DateTime indtCurUpdateDate, int inintImportID, int inintMessageCode)
        {
            try
            {
                int res = 0;
                
                res = SaveNewDriver(inobjVODriver, instrDataStream, inintDownloadID, instrFileSource, indtCurUpdateDate, inintImportID, inintMessageCode);
                if (res == 0)
                
                    res = AssignDriver(instrDataStream, Convert.ToInt32(inobjVODriver.DriverCode), Convert.ToInt32(inobjVODriver.AssignedSite), inintDownloadID, instrFileSource, indtCurUpdateDate, inintImportID, inintMessageCode, inobjVODriver.Forename, inobjVODriver.Surname, 1);
                else
                    return res;

                return res;
            }
            catch (Exception exp)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Assign/Add driver fails - " + exp.Message, "SaveAssignDriver", "DBImportWizard.cs");
                return -614;
            }
        }

        public int CheckSecondaryConflict(string Arch_Eval,string strDownloadId)
        {
            try
            {
                SqlConnection objSqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSQL = null;

                // A row matches only if its archive marker is neither "A" nor "B" or is NULL, its
                // archive status is neither SUCCESS nor DELETED in any case or is NULL, its
                // validation status is CONFLICT, and the audit log holds a Conflict message for it
                // whose code depends on the source: 200 for DC, 100 for VU, 0 otherwise.
                // isnull(...,0) makes a missing audit row fail the 0 <> test.
                strSQL = "Select 1 from KT_DOWNLOAD_FILES c where kf_download_id = @DownloadId" + 
                    " and ((kf_archive_deleted <> 'A' AND kf_archive_deleted <> 'B') OR kf_archive_deleted IS NULL) and ((UPPER(kf_archive_status) <> 'SUCCESS' and UPPER(kf_archive_status) <> 'DELETED') or kf_archive_status is null) " +
                    "AND (upper(KF_VALIDATION_STATUS)=upper('CONFLICT')) " +
                    "AND ( 0 <> isnull((SELECT top 1 a.KF_DOWNLOAD_ID FROM KT_IMPORT_AUDITLOG a WHERE a.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID AND upper(KF_MESSAGE_TYPE) = upper('Conflict') " +
                    "AND KF_MESSAGE_CODE = (case when(a.KF_DATA_SOURCE ='DC') then (200) else(case when(a.KF_DATA_SOURCE = 'VU') then(100) else(0) end) end)),0))";

                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Query = " + strSQL, "GetEvalImportWizardMainSummary", "DBImportWizard");
                SqlCommand objSqlCmd = objSqlConn.CreateCommand();
                objSqlCmd.CommandText = strSQL;
                // A null download id is sent as an empty-string parameter rather than as NULL.
                objSqlCmd.Parameters.AddWithValue("@DownloadId", strDownloadId ?? "");
                // No matching row gives a null scalar, which Convert.ToInt32 turns into 0, so the
                // method returns 0; a match returns 1, and any exception returns -601.
                int intRetVal = Convert.ToInt32(objSqlCmd.ExecuteScalar());
                if (intRetVal == 1)
                    return intRetVal;
                else
                    return 0;
            }
            catch (SqlException odbcSqlExp)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + odbcSqlExp.Message , "GetArchImportWizardMainSummary", "DBImportWizard");
                return -601;

            }
            catch (Exception exp)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + exp.Message, "GetArchImportWizardMainSummary", "DBImportWizard");

                return -601;
            }
        }

        /*
         The below method CheckOverlapWithOtherCharts checks for feasability of Adjustment and gives information about amount of adjustment needed. The adjustment information
         retured is in minutes.
         The below method CheckOverlap is called twice,
         1) Actual chart timimgs passed to this method
         2) Forward shifted Charts are passed to this method - In this case if the 'Return value from CheckOverlap in variables 1. iForwardShift and 2. iReverseShift' corresponds to
         > 0 value, then Charts are to be adjusted in Forward direction.
         The below method CheckOverlap is called again,
         3) Reverse shifted Charts are passed to this method - In this case if the 'Return value from CheckOverlap in variables 1. iForwardShift and 2. iReverseShift' corresponds to
         > 0 value, then Charts are to be adjusted in Reverse direction.  
         */

        public bool CheckOverlapWithOtherCharts(int iChartCode, string strDrvCode, DateTime dtStartDate, int iStartTime, DateTime dtEndDate, int iEndTime, SqlTransaction sqlTrans, bool bAutoAdjustOption, int iAutoAdjustVal, ref int iAdjustReq)
        {
            // Returns true with iAdjustReq set to a signed minute shift that clears the driver's
            // other charts: positive moves the chart later, negative earlier, 0 means it already
            // fits. iStartTime and iEndTime are minutes from midnight. With bAutoAdjustOption a
            // shift up to iAutoAdjustVal minutes is accepted, forward first; without it only a
            // zero shift is. Returns false, leaving iAdjustReq unchanged, when no accepted shift
            // exists or an exception is caught.
            try
            {
                int iForwardTime = 0;
                int iReverseTime = 0;

                int iForwardShift = 0;
                int iReverseShift = 0;

                // Splits minutes into hour and minute: 750 gives 12:30. Values from 1440 to 1499
                // give hour 24, which becomes hour 0 of the next day, so 1440 is the midnight that
                // ends dtStartDate.
                int hh = iStartTime / 60;
                int mm = iStartTime % 60;

                bool bAdjustReverse = false;
                bool bAdjustForward = false;

                if (hh == 24)
                {
                    dtStartDate = dtStartDate.AddDays(1);
                    hh = 0;
                }

                // Only the date part of dtStartDate is kept; an hour above 24, from 1500 minutes
                // on, makes this constructor throw and the method return false.
                DateTime dtChartStDt = new DateTime(dtStartDate.Year, dtStartDate.Month, dtStartDate.Day, hh, mm, 0);

                hh = iEndTime / 60;
                mm = iEndTime % 60;

                if (hh == 24)
                {
                    dtEndDate = dtEndDate.AddDays(1);
                    hh = 0;
                }

                DateTime dtChartEdDt = new DateTime(dtEndDate.Year, dtEndDate.Month, dtEndDate.Day, hh, mm, 0);

                // First scan: how far the chart as given must move back (iReverseShift) or forward
                // (iForwardShift) to clear every overlapping chart.
                CheckOverlap(iChartCode, strDrvCode, dtChartStDt, dtChartEdDt, sqlTrans, ref iForwardShift, ref iReverseShift);

                // The first results are kept here because the trial scans below overwrite the ref
                // values.
                iForwardTime = iForwardShift;
                iReverseTime = iReverseShift;
                TimeSpan tsForward = new TimeSpan(0, 0, iForwardTime, 0);
                TimeSpan tsReverse = new TimeSpan(0, 0, iReverseTime, 0);
                //Check Reverse Shift
                DateTime dtT = dtChartStDt.Subtract(tsReverse);
                // Trial earlier position: if the chart moved back by iReverseTime overlaps
                // nothing, both results come back 0. A shift of 0 repeats the original interval,
                // so that trial passes only when the original already fits.
                DateTime dtT1 = dtChartEdDt.Subtract(tsReverse);
                CheckOverlap(iChartCode, strDrvCode, dtT, dtT1, sqlTrans, ref iForwardShift, ref iReverseShift);
                if (iForwardShift == 0 && iReverseShift == 0)
                    bAdjustReverse = true;
                else
                    bAdjustReverse = false;
                //Check Forward Shift
                dtT = dtChartStDt.Add(tsForward);
                // Trial later position, judged the same way; this scan overwrites the reverse
                // trial's ref results, which have already been read.
                dtT1 = dtChartEdDt.Add(tsForward);
                CheckOverlap(iChartCode, strDrvCode, dtT, dtT1, sqlTrans, ref iForwardShift, ref iReverseShift);
                if (iForwardShift == 0 && iReverseShift == 0)
                    bAdjustForward = true;
                else
                    bAdjustForward = false;

                // Worked case: chart 10:00-12:00 against another at 11:30-14:00 gives reverse 30,
                // forward 0. Moving back to 09:30-11:30 only touches the other, so bAdjustReverse
                // is true; the forward trial repeats the original and fails. With auto adjust and
                // a limit of 30 or more the result is -30; with a limit of 15, or without auto
                // adjust, it is false.
                if (!bAdjustReverse && !bAdjustForward)
                {
                    return false;
                }
                else if (bAdjustForward)//Adjusting in forward is possible
                {
                    // Forward is preferred: when both directions clear and both fit the limit, the
                    // forward minutes are returned.
                    if (bAutoAdjustOption && iForwardTime <= iAutoAdjustVal)
                    {
                        iAdjustReq = iForwardTime;
                        return true;
                    }
                    else if (bAdjustReverse)
                    {
                        // Forward exceeds the limit or auto adjust is off, so the reverse shift is
                        // tried under the same rules.
                        if (bAutoAdjustOption && iReverseTime <= iAutoAdjustVal)
                        {
                            iAdjustReq = -iReverseTime;
                            return true;
                        }
                        else if (!bAutoAdjustOption && iReverseTime == 0)
                        {
                            // Without auto adjust only a zero shift succeeds, meaning the chart
                            // already overlapped nothing, and iAdjustReq becomes 0.
                            iAdjustReq = iReverseTime;
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        // Only forward clears, and it either exceeds the limit or auto adjust is
                        // off: success only for a zero shift.
                        if (!bAutoAdjustOption && iForwardTime == 0)
                        {
                            iAdjustReq = iForwardTime;
                            return true;
                        }
                        else
                            return false;
                    }

                }
                else
                {
                    // In this branch reverse is the only direction that clears.
                    if (bAutoAdjustOption && iReverseTime <= iAutoAdjustVal)
                    {
                        iAdjustReq = -iReverseTime;
                        return true;
                    }
                    else if (bAdjustForward)
                    {
                        if (bAutoAdjustOption && iForwardTime <= iAutoAdjustVal)
                        {
                            iAdjustReq = iForwardTime;
                            return true;
                        }
                        else if (!bAutoAdjustOption && iForwardTime == 0)
                        {
                            iAdjustReq = iForwardTime;
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        // Without auto adjust a zero reverse shift means no overlap and returns 0;
                        // anything else is false.
                        if (!bAutoAdjustOption && iReverseTime == 0)
                        {
                            iAdjustReq = iReverseTime;
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
            catch (Exception e)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + e.Message , "CheckOverlapWithOtherCharts","DBImportWizard");
                return false;
            }
        }


        /// <summary>
        /// Scans the driver's charts that start on the day before, the day of or the day after
        /// dtChartStDt, skipping iChartCode itself, and returns through the ref values the largest
        /// forward and reverse shifts, in whole minutes, needed to clear them. Both come back 0
        /// when nothing overlaps. On an exception it logs and leaves both ref values as they were
        /// passed in.
        /// </summary>
        public void CheckOverlap(int iChartCode, string strDrvCode, DateTime dtChartStDt, DateTime dtChartEdDt, SqlTransaction sqlTrans, ref int iForwardShift, ref int iReverseShift)
        {
            try
            {
                // The query runs on the caller's transaction and its connection, so it sees rows
                // that transaction has written but not yet committed.
                SqlConnection cnx = sqlTrans.Connection;
                // Date window: for a chart starting on day D the query keeps charts whose start
                // date is strictly after D-2 and strictly before D+2, so days D-1, D and D+1. Each
                // bound is turned into a string and parsed back before being formatted
                // day/month/year to match style 103 in the query.
                string dt = Convert.ToString(dtChartStDt.Subtract(new TimeSpan(2, 0, 0, 0)));
                string dt1 = Convert.ToString(dtChartStDt.AddDays(2));
                string strQuery = "SELECT KF_CHART_CODE, STARTDATETIME, FINISHDATETIME FROM V_CHARTSUMMARY WHERE KF_DRV_CODE = @DrvCode" +
                    " AND CONVERT(DATETIME,CONVERT(varchar,KF_CHART_ST_DT,103),103) > CONVERT(DATETIME,'" + System.DateTime.Parse(dt).ToString("dd/MM/yyyy") +
                    "',103) AND CONVERT(DATETIME,CONVERT(varchar,KF_CHART_ST_DT,103),103) < CONVERT(DATETIME,'" + System.DateTime.Parse(dt1).ToString("dd/MM/yyyy") + "',103)";
                SqlDataAdapter da = new SqlDataAdapter(strQuery, cnx);
                DataSet ds = new DataSet();
                da.SelectCommand.Transaction = sqlTrans;
                da.SelectCommand.Parameters.AddWithValue("@DrvCode", strDrvCode);
                da.Fill(ds, "V_CHARTSUMMARY");

                TimeSpan tsTempTimeSpan = new TimeSpan();
                int iTempTime = 0;
                int iMaxForwardShift = 0;
                int iMaxReverseShift = 0;
                // Four overlap cases are tested per row; a row can match more than one, and each
                // maximum keeps only the largest value over all rows. Intervals that only touch,
                // such as 08:00-10:00 against 10:00-12:00, match no case.
                for (int i = 0; i < ds.Tables["V_CHARTSUMMARY"].Rows.Count; i++)
                {
                    if (iChartCode == Convert.ToInt32(ds.Tables["V_CHARTSUMMARY"].Rows[i]["KF_CHART_CODE"]))
                        continue;

                    // A NULL start or finish cannot convert and ends the scan in the catch.
                    DateTime dtDBTempST = Convert.ToDateTime(ds.Tables["V_CHARTSUMMARY"].Rows[i]["STARTDATETIME"]);
                    DateTime dtDBTempED = Convert.ToDateTime(ds.Tables["V_CHARTSUMMARY"].Rows[i]["FINISHDATETIME"]);

                    // Case 1, the other chart starts inside this one: moving back by end minus
                    // other start clears it. Chart 10:00-12:00 against 11:30-14:00 gives 30.
                    if (dtChartEdDt > dtDBTempST && dtChartStDt < dtDBTempST)
                    {
                        tsTempTimeSpan = dtChartEdDt.Subtract(dtDBTempST);
                        // Convert.ToInt32 rounds TotalMinutes to the nearest whole minute, ties to
                        // even.
                        iTempTime = Convert.ToInt32(tsTempTimeSpan.TotalMinutes);

                        if (iTempTime > iMaxReverseShift)
                            iMaxReverseShift = iTempTime;
                    }
                    // Case 2, the other chart ends inside this one: moving forward by other end
                    // minus start clears it. Chart 10:00-12:00 against 08:00-11:00 gives 60.
                    if (dtChartStDt < dtDBTempED && dtChartEdDt > dtDBTempED )
                    {
                        tsTempTimeSpan = dtDBTempED.Subtract(dtChartStDt);
                        iTempTime = Convert.ToInt32(tsTempTimeSpan.TotalMinutes);
                        if (iTempTime > iMaxForwardShift)
                            iMaxForwardShift = iTempTime;

                    }
                    // Case 3, this chart covers the other: both distances are recorded. Chart
                    // 10:00-12:00 against 10:30-11:00 gives reverse 90 and forward 60.
                    if (dtChartEdDt >= dtDBTempED  && dtChartStDt <= dtDBTempST)
                    {
                        tsTempTimeSpan = dtChartEdDt.Subtract(dtDBTempST);
                        iTempTime = Convert.ToInt32(tsTempTimeSpan.TotalMinutes);

                        if (iTempTime > iMaxReverseShift)
                            iMaxReverseShift = iTempTime;

                        tsTempTimeSpan = dtDBTempED.Subtract(dtChartStDt);
                        iTempTime = Convert.ToInt32(tsTempTimeSpan.TotalMinutes);
                        if (iTempTime > iMaxForwardShift)
                            iMaxForwardShift = iTempTime;

                    }
                    // Case 4, this chart lies inside the other, with the same formulas. Chart
                    // 11:00-12:00 against 10:00-14:00 gives reverse 120 and forward 180.
                    if (dtChartEdDt <= dtDBTempED && dtChartStDt >= dtDBTempST)
                    {
                        tsTempTimeSpan = dtChartEdDt.Subtract(dtDBTempST);
                        iTempTime = Convert.ToInt32(tsTempTimeSpan.TotalMinutes);
                        if (iTempTime > iMaxReverseShift)
                            iMaxReverseShift = iTempTime;

                        tsTempTimeSpan = dtDBTempED.Subtract(dtChartStDt);
                        iTempTime = Convert.ToInt32(tsTempTimeSpan.TotalMinutes);
                        if (iTempTime > iMaxForwardShift)
                            iMaxForwardShift = iTempTime;
                    }
                }

                // The caller subtracts the returned iReverseShift and adds the returned
                // iForwardShift.
                iForwardShift = iMaxForwardShift;
                iReverseShift = iMaxReverseShift;
            }
            catch (Exception e)
            {
                // Both ref values keep what the caller passed, so a failed first scan reads as no
                // overlap.
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + e.Message, "CheckOverlap", "DBImportWizard");
            }
        }

       /*
        ***************************************************************   This section added for overalap events for DC    ********************************************************
        */
        public bool CheckEventOverlapWithOtherCharts(int iChartCode, string strDrvCode, DateTime dtStartDate, int iStartTime, DateTime dtEndDate, int iEndTime, SqlTransaction sqlTrans, bool bAutoAdjustOption, int iAutoAdjustVal, ref int iAdjustReq)
        {
            // Same decision as CheckOverlapWithOtherCharts, with the same signed iAdjustReq,
            // minute-of-day handling and forward-first rule, but every scan goes through
            // CheckOverlapEvents.
            try
            {
                int iForwardTime = 0;
                int iReverseTime = 0;

                int iForwardShift = 0;
                int iReverseShift = 0;

                int hh = iStartTime / 60;
                int mm = iStartTime % 60;

                bool bAdjustReverse = false;
                bool bAdjustForward = false;

                if (hh == 24)
                {
                    dtStartDate = dtStartDate.AddDays(1);
                    hh = 0;
                }

                DateTime dtChartStDt = new DateTime(dtStartDate.Year, dtStartDate.Month, dtStartDate.Day, hh, mm, 0);

                hh = iEndTime / 60;
                mm = iEndTime % 60;

                if (hh == 24)
                {
                    dtEndDate = dtEndDate.AddDays(1);
                    hh = 0;
                }

                DateTime dtChartEdDt = new DateTime(dtEndDate.Year, dtEndDate.Month, dtEndDate.Day, hh, mm, 0);

                // First scan gives the shifts the chart needs as given; the two trial scans that
                // follow test the chart moved back and moved forward by those amounts.
                CheckOverlapEvents(iChartCode, strDrvCode, dtChartStDt, dtChartEdDt, sqlTrans, ref iForwardShift, ref iReverseShift);

                iForwardTime = iForwardShift;
                iReverseTime = iReverseShift;
                TimeSpan tsForward = new TimeSpan(0, 0, iForwardTime, 0);
                TimeSpan tsReverse = new TimeSpan(0, 0, iReverseTime, 0);
                //Check Reverse Shift
                DateTime dtT = dtChartStDt.Subtract(tsReverse);
                DateTime dtT1 = dtChartEdDt.Subtract(tsReverse);
                CheckOverlapEvents(iChartCode, strDrvCode, dtT, dtT1, sqlTrans, ref iForwardShift, ref iReverseShift);
                if (iForwardShift == 0 && iReverseShift == 0)
                    bAdjustReverse = true;
                else
                    bAdjustReverse = false;
                //Check Forward Shift
                dtT = dtChartStDt.Add(tsForward);
                dtT1 = dtChartEdDt.Add(tsForward);
                CheckOverlapEvents(iChartCode, strDrvCode, dtT, dtT1, sqlTrans, ref iForwardShift, ref iReverseShift);
                if (iForwardShift == 0 && iReverseShift == 0)
                    bAdjustForward = true;
                else
                    bAdjustForward = false;

                if (!bAdjustReverse && !bAdjustForward)
                {
                    return false;
                }
                else if (bAdjustForward)//Adjusting in forward is possible
                {
                    if (bAutoAdjustOption && iForwardTime <= iAutoAdjustVal)
                    {
                        iAdjustReq = iForwardTime;
                        return true;
                    }
                    else if (bAdjustReverse)
                    {
                        if (bAutoAdjustOption && iReverseTime <= iAutoAdjustVal)
                        {
                            iAdjustReq = -iReverseTime;
                            return true;
                        }
                        else if (!bAutoAdjustOption && iReverseTime == 0)
                        {
                            iAdjustReq = iReverseTime;
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        if (!bAutoAdjustOption && iForwardTime == 0)
                        {
                            iAdjustReq = iForwardTime;
                            return true;
                        }
                        else
                            return false;
                    }

                }
                else
                {
                    if (bAutoAdjustOption && iReverseTime <= iAutoAdjustVal)
                    {
                        iAdjustReq = -iReverseTime;
                        return true;
                    }
                    else if (bAdjustForward)
                    {
                        if (bAutoAdjustOption && iForwardTime <= iAutoAdjustVal)
                        {
                            iAdjustReq = iForwardTime;
                            return true;
                        }
                        else if (!bAutoAdjustOption && iForwardTime == 0)
                        {
                            iAdjustReq = iForwardTime;
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        if (!bAutoAdjustOption && iReverseTime == 0)
                        {
                            iAdjustReq = iReverseTime;
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
            catch (Exception e)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + e.Message, "CheckOverlapWithOtherCharts", "DBImportWizard");
                return false;
            }
        }

        /// <summary>
        /// Same window, four cases and largest-minutes result as CheckOverlap, run on the caller's
        /// transaction. Unlike CheckOverlap, no row is skipped by chart code, so a row carrying
        /// iChartCode is measured like any other chart.
        /// </summary>
        public void CheckOverlapEvents(int iChartCode, string strDrvCode, DateTime dtChartStDt, DateTime dtChartEdDt, SqlTransaction sqlTrans, ref int iForwardShift, ref int iReverseShift)
        {
            try
            {
                SqlConnection cnx = sqlTrans.Connection;
                string dt = Convert.ToString(dtChartStDt.Subtract(new TimeSpan(2, 0, 0, 0)));
                string dt1 = Convert.ToString(dtChartStDt.AddDays(2));
                string strQuery = "SELECT KF_CHART_CODE, STARTDATETIME, FINISHDATETIME FROM V_CHARTSUMMARY WHERE KF_DRV_CODE = @DrvCode" +
                    " AND CONVERT(DATETIME,CONVERT(varchar,KF_CHART_ST_DT,103),103) > CONVERT(DATETIME,'" + System.DateTime.Parse(dt).ToString("dd/MM/yyyy") +
                    "',103) AND CONVERT(DATETIME,CONVERT(varchar,KF_CHART_ST_DT,103),103) < CONVERT(DATETIME,'" + System.DateTime.Parse(dt1).ToString("dd/MM/yyyy") + "',103)";
                SqlDataAdapter da = new SqlDataAdapter(strQuery, cnx);
                DataSet ds = new DataSet();
                da.SelectCommand.Transaction = sqlTrans;
                da.SelectCommand.Parameters.AddWithValue("@DrvCode", strDrvCode);
                da.Fill(ds, "V_CHARTSUMMARY");

                TimeSpan tsTempTimeSpan = new TimeSpan();
                int iTempTime = 0;
                int iMaxForwardShift = 0;
                int iMaxReverseShift = 0;
                for (int i = 0; i < ds.Tables["V_CHARTSUMMARY"].Rows.Count; i++)
                {
                    DateTime dtDBTempST = Convert.ToDateTime(ds.Tables["V_CHARTSUMMARY"].Rows[i]["STARTDATETIME"]);
                    DateTime dtDBTempED = Convert.ToDateTime(ds.Tables["V_CHARTSUMMARY"].Rows[i]["FINISHDATETIME"]);

                    // Convert.ToDateTime on a value that is already a DateTime returns it
                    // unchanged, so these tests match those in CheckOverlap.
                    if (dtChartEdDt > Convert.ToDateTime(dtDBTempST) && dtChartStDt < Convert.ToDateTime(dtDBTempST))
                    {
                        tsTempTimeSpan = dtChartEdDt.Subtract(dtDBTempST);
                        iTempTime = Convert.ToInt32(tsTempTimeSpan.TotalMinutes);

                        if (iTempTime > iMaxReverseShift)
                            iMaxReverseShift = iTempTime;
                    }
                    if (dtChartStDt < Convert.ToDateTime(dtDBTempED) && dtChartEdDt > Convert.ToDateTime(dtDBTempED))
                    {
                        tsTempTimeSpan = dtDBTempED.Subtract(dtChartStDt);
                        iTempTime = Convert.ToInt32(tsTempTimeSpan.TotalMinutes);
                        if (iTempTime > iMaxForwardShift)
                            iMaxForwardShift = iTempTime;

                    }
                    if (dtChartEdDt >= Convert.ToDateTime(dtDBTempED) && dtChartStDt <= Convert.ToDateTime(dtDBTempST))
                    {
                        tsTempTimeSpan = dtChartEdDt.Subtract(dtDBTempST);
                        iTempTime = Convert.ToInt32(tsTempTimeSpan.TotalMinutes);

                        if (iTempTime > iMaxReverseShift)
                            iMaxReverseShift = iTempTime;

                        tsTempTimeSpan = dtDBTempED.Subtract(dtChartStDt);
                        iTempTime = Convert.ToInt32(tsTempTimeSpan.TotalMinutes);
                        if (iTempTime > iMaxForwardShift)
                            iMaxForwardShift = iTempTime;

                    }
                    if (dtChartEdDt <= Convert.ToDateTime(dtDBTempED) && dtChartStDt >= Convert.ToDateTime(dtDBTempST))
                    {
                        tsTempTimeSpan = dtChartEdDt.Subtract(dtDBTempST);
                        iTempTime = Convert.ToInt32(tsTempTimeSpan.TotalMinutes);
                        if (iTempTime > iMaxReverseShift)
                            iMaxReverseShift = iTempTime;

                        tsTempTimeSpan = dtDBTempED.Subtract(dtChartStDt);
                        iTempTime = Convert.ToInt32(tsTempTimeSpan.TotalMinutes);
                        if (iTempTime > iMaxForwardShift)
                            iMaxForwardShift = iTempTime;
                    }
                }

                // As in CheckOverlap, the caller subtracts the returned iReverseShift and adds
                // the returned iForwardShift.
                iForwardShift = iMaxForwardShift;
                iReverseShift = iMaxReverseShift;
            }
            catch (Exception e)
            {
                // An exception leaves both ref values as passed, so the caller reads the previous
                // scan's results or its own zeros.
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + e.Message, "CheckOverlap", "DBImportWizard");
            }
        }
    }
}
