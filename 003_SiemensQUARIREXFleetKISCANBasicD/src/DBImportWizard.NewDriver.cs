/*
 * Saves a driver created during an import, and can also read the offending-chart rows for one
 * chart code into a three-table DataSet. SaveNewDriver first checks that the download file's
 * update date still matches the caller's value. If it does, it runs every write in one
 * transaction: the driver row, a driver-card row, the DC file detail and download file updates,
 * and the audit-log resolution. All of these statements share one connection and one SqlCommand,
 * whose parameters are cleared between statements. The result is a status code (0, -1, -614, -615
 * or -609), and failures are logged rather than thrown.
 */
#region Namespaces
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using VOIWDriverVehicleChart = Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOIWDriverVehicleChart;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Globalization;
#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBImportWizard
    {
        #region Class Methods

        /// <summary>
        /// Loads the driver/vehicle, center and activity rows of one offending chart in a single
        /// round trip and returns them as one DataSet.
        /// </summary>
        private DataSet GetOffendingChartDetails(int inintChartCode)
        {
            DataSet objDSOffendingChart = new DataSet();

            try
            {
                // The connection comes from the shared DBConn instance and is used as returned; it
                // is neither opened nor closed here.
                SqlConnection objSQLConn = DBConn.GetInstance().GetConnection(ApplicationConstants.SQLCONNSTR_COMPANYDB, ApplicationConstants.SQLFLAG);

                objDSOffendingChart = new DataSet();
                // Three SELECTs run as one batch, each filtered on the same chart code, which is
                // appended as integer text. Style 103 in convert reads the stored date strings as
                // dd/mm/yyyy, so "05/03/2020" becomes 5 March 2020.
                string strSQLQueryOffendChartDetails = "SELECT KF_CHART_CODE,KF_VEH_CODE,KF_EQUIP_TYPE_CODE,convert(datetime, KF_CHART_ST_DT,103),KF_CHART_ST_TM,convert(datetime,KF_CHART_FN_DT,103),KF_CHART_FN_TM,KF_CHART_DAT_SC,KF_SOURCE_VU,KF_DOWNLOAD_ID,KF_DRV_CODE,KF_CHART_MDF,convert(datetime,KF_CHART_MDF_DT,103),KF_CHART_MDF_TM FROM KT_OFFENDCHART_DRIVER_VEHICLE WHERE KF_CHART_CODE = " + inintChartCode.ToString() +
                ";SELECT KF_CHART_CODE, KF_ST_LOC, KF_FN_LOC, KF_ST_ODO,KF_FN_ODO,KF_DRV_DST, KF_TOT_DRIVING,convert(datetime,KF_CHART_READ_DATE,103),KF_CHART_READ_TM,KF_COMMENT FROM KT_OFFENDCHART_CENTER WHERE KF_CHART_CODE =" +
                inintChartCode.ToString() + " " +
                ";SELECT KF_CHART_CODE,KF_ACT_TYPE,convert(datetime,KF_ACT_ST_DT,103), KF_ACT_ST_TM,KF_ACT_DUR,KF_SPLIT_FLAG,KF_SLOT,KF_DRIVING_STATUS,KF_CARD_STATUS FROM KT_OFFENDCHART_ACTIVITY WHERE KF_CHART_CODE =" +
                inintChartCode.ToString();

                SqlDataAdapter objSQLDAOffendChart = new SqlDataAdapter(strSQLQueryOffendChartDetails, objSQLConn);

                // Maps the batch's first, second and third result sets, named by
                // ApplicationConstants.TABLE, TABLE1 and TABLE2, onto the offending-chart table
                // names that callers look up.
                objSQLDAOffendChart.TableMappings.Add(ApplicationConstants.TABLE, ApplicationConstants.OFFENDING_CHART_DRIVER_VEHICLE_TABLENAME);
                objSQLDAOffendChart.TableMappings.Add(ApplicationConstants.TABLE1, ApplicationConstants.OFFENDING_CHART_CENTER_TABLENAME);
                objSQLDAOffendChart.TableMappings.Add(ApplicationConstants.TABLE2, ApplicationConstants.OFFENDING_CHART_ACTIVITY_TABLENAME);

                // Fill creates one DataTable per result set, in batch order, under the mapped
                // names.
                objSQLDAOffendChart.Fill(objDSOffendingChart);

                return objDSOffendingChart;
            }
            catch (Exception objExceptionDBLayer)
            {
                // On any error the failure is logged and the DataSet is still returned, so the
                // caller gets an empty or partly filled DataSet instead of an exception.
                Logger.GetInstance().Log("Update Fails for assign driver " + objExceptionDBLayer.Message, "GetOffendingChartDetails", "DBImportWizard.cs");
                return objDSOffendingChart;
            }
        }
        #endregion

        #region Save New Driver Methods

        /// <summary>
        /// Returns 0 after commit, -1 after rollback when a statement reports a negative row count,
        /// and -614 when the download file has changed since the caller read it. It returns -615 on
        /// a duplicate primary key and -609 on any other error. The '~'-separated data stream
        /// supplies the card fields, and their positions depend on the file source.
        /// </summary>
        public int SaveNewDriver(VOIWDriverVehicleChart.VOIWDriver inobjVODriver, string instrDataStream, int inintDownloadID, string instrFileSource, DateTime indtCurUpdateDate, int inintImportID, int inintMessageCode)
        {
            SqlConnection objSQLConn = DBConn.GetInstance().GetConnection(ApplicationConstants.SQLCONNSTR_COMPANYDB, ApplicationConstants.SQLFLAG);
            // Stays null until the transaction begins, so the catch blocks roll back only when a
            // transaction exists.
            SqlTransaction objSQLTrans = null;
            string strQuery = null;
            // Holds KF_IS_RUSSIAN_FILE of the download. It is written as a literal into the
            // KF_IS_RUSSIAN_CARD column of both card inserts.
            int intVUVersion = 0;
            try
            {
                string strSQLQuery = "SELECT KF_UPDATE_DATE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
                Logger.GetInstance().Log(ApplicationConstants.QUERY + strSQLQuery, ApplicationConstants.SAVE_NEW_DRIVER, ApplicationConstants.DBIMPORTWIZARD_CLASSNAME);
                SqlCommand objCheckSQLCommand = new SqlCommand(strSQLQuery, objSQLConn);
                // ExecuteScalar yields null when no row matches, and Convert.ToString turns that
                // into an empty string. Convert.ToDateTime then throws, so a missing download ends
                // in the general catch with -609 and no rollback.
                string strOldUpdatedDate = Convert.ToString(objCheckSQLCommand.ExecuteScalar());

                // Optimistic check: writes go ahead only if the stored update date equals
                // indtCurUpdateDate. Any difference, even in seconds, returns -614.
                if (Convert.ToDateTime(strOldUpdatedDate) == indtCurUpdateDate)
                {
                    string strSQLVUVersion = "SELECT KF_IS_RUSSIAN_FILE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
                    SqlCommand objSQLVUVersion = new SqlCommand(strSQLVUVersion, objSQLConn);
                    intVUVersion = Convert.ToInt32(objSQLVUVersion.ExecuteScalar());
                    bool blnIsSuccess = true;
                    // Field positions differ by source. For "DC", index 1 is the card number and
                    // indexes 2 to 17 follow. For other sources, the card number is at index 2 and
                    // the holder names are at 4 and 5.
                    string[] arrstrDataStream = instrDataStream.Split('~');
                    // The body runs once: every failure path breaks with blnIsSuccess false, and
                    // the success path breaks at the end. The loop only gives the steps a common
                    // exit to the commit or rollback below.
                    while (true)
                    {
                        // Every statement below is enlisted in this transaction, so a failure at
                        // any step undoes the driver insert as well.
                        objSQLTrans = objSQLConn.BeginTransaction();

                        //Make sure that the surname has maximum length 35
                        if (Convert.ToString(inobjVODriver.Surname).Length > 35)
                        {
                            // Names longer than 35 characters are cut to their first 35 before
                            // insertion, and the truncated value is written back to the caller's
                            // object. The same value is later used for the DC file detail update.
                            inobjVODriver.Surname = Convert.ToString(inobjVODriver.Surname).Substring(0, 35);
                        }

                        //Make sure that the forename has maximum length 35
                        if (Convert.ToString(inobjVODriver.Forename).Length > 35)
                        {
                            inobjVODriver.Forename = Convert.ToString(inobjVODriver.Forename).Substring(0, 35);
                        }
                        // Four insert variants come from two choices: an explicit leaving date or
                        // none, and a reference (KF_DRV_ID_NO) or none.
                        if (inobjVODriver.FinishDate != string.Empty)
                        {
                            if (inobjVODriver.Reference.Trim() == "")
                            {
                                // KF_RM_CD is always inserted as 0, and the site-valid-from and
                                // update dates come from the server clock.
                                strQuery = "INSERT INTO KT_DRIVER(" +
                                        "KF_DRV_CODE,KF_TTL,KF_FOR_NM,KF_SUR_NM,KF_RM_CD,KF_SITE_CODE,KF_SITE_VALID_FROM,KF_HIRING_DT,KF_LEAVING_DT,KF_UPDATE_USER,KF_UPDATE_DATE" +
                                        ") VALUES(" +
                            "@DriverCode,@Title,@Forename,@Surname,0,@SiteCode,GetDate(),@HiringDate,@LeavingDate,@UpdateUser,GetDate())";
                            }
                            else
                            {
                                strQuery = "INSERT INTO KT_DRIVER(" +
                                       "KF_DRV_CODE,KF_TTL,KF_FOR_NM,KF_SUR_NM,KF_RM_CD,KF_DRV_ID_NO,KF_SITE_CODE,KF_SITE_VALID_FROM,KF_HIRING_DT,KF_LEAVING_DT,KF_UPDATE_USER,KF_UPDATE_DATE" +
                                       ") VALUES(" +
                           "@DriverCode,@Title,@Forename,@Surname,0,@Reference,@SiteCode,GetDate(),@HiringDate,@LeavingDate,@UpdateUser,GetDate())";
                            }
                        }
                        else
                        {
                            if (inobjVODriver.Reference.Trim() == "")
                            {
                                // Without a finish date, KF_LEAVING_DT is set to the fixed date
                                // 31/12/2078, parsed with style 103.
                                strQuery = "INSERT INTO KT_DRIVER(" +
                                        "KF_DRV_CODE,KF_TTL,KF_FOR_NM,KF_SUR_NM,KF_RM_CD,KF_SITE_CODE,KF_SITE_VALID_FROM,KF_HIRING_DT,KF_LEAVING_DT,KF_UPDATE_USER,KF_UPDATE_DATE" +
                                        ") VALUES(" +
                            "@DriverCode,@Title,@Forename,@Surname,0,@SiteCode,GetDate(),@HiringDate,convert(datetime,'31/12/2078',103),@UpdateUser,GetDate())";
                            }
                            else
                            {
                                strQuery = "INSERT INTO KT_DRIVER(" +
                   "KF_DRV_CODE,KF_TTL,KF_FOR_NM,KF_SUR_NM,KF_RM_CD,KF_DRV_ID_NO,KF_SITE_CODE,KF_SITE_VALID_FROM,KF_HIRING_DT,KF_LEAVING_DT,KF_UPDATE_USER,KF_UPDATE_DATE" +
                   ") VALUES(" +
              "@DriverCode,@Title,@Forename,@Surname,0,@Reference,@SiteCode,GetDate(),@HiringDate,convert(datetime,'31/12/2078',103),@UpdateUser,GetDate())";
                            }
                        }

                        Logger.GetInstance().Log(ApplicationConstants.QUERY + strQuery, ApplicationConstants.SAVE_NEW_DRIVER, ApplicationConstants.DBIMPORTWIZARD_CLASSNAME);
                        SqlCommand objSQLCommand = new SqlCommand();
                        objSQLCommand.Transaction = objSQLTrans;
                        objSQLCommand.CommandText = strQuery;
                        objSQLCommand.Connection = objSQLConn;
                        // @Reference is added in every case, but only the variants that name
                        // KF_DRV_ID_NO use it.
                        objSQLCommand.Parameters.AddWithValue("@DriverCode", inobjVODriver.DriverCode);
                        objSQLCommand.Parameters.AddWithValue("@Title", inobjVODriver.Title ?? string.Empty);
                        objSQLCommand.Parameters.AddWithValue("@Forename", inobjVODriver.Forename);
                        objSQLCommand.Parameters.AddWithValue("@Surname", inobjVODriver.Surname);
                        objSQLCommand.Parameters.AddWithValue("@Reference", inobjVODriver.Reference);
                        objSQLCommand.Parameters.AddWithValue("@SiteCode", inobjVODriver.AssignedSite);
                        // .Date drops any time part, so the hiring date is stored at midnight.
                        objSQLCommand.Parameters.AddWithValue("@HiringDate", CommonFunctions.StringToDate(inobjVODriver.StartDate).Date);
                        if (inobjVODriver.FinishDate != string.Empty)
                        {
                            // @LeavingDate is added only when a finish date exists, matching the
                            // variants that reference it.
                            objSQLCommand.Parameters.AddWithValue("@LeavingDate", CommonFunctions.StringToDate(inobjVODriver.FinishDate).Date);
                        }
                        objSQLCommand.Parameters.AddWithValue("@UpdateUser", Globals.UserCode);
                        int intResult = objSQLCommand.ExecuteNonQuery();

                        // A negative row count is treated as failure and leads to rollback and -1.
                        if (intResult < 0)
                        {
                            blnIsSuccess = false;
                            break;
                        }

                        // Only a source of exactly "DC" inserts the full card record. The VALUES
                        // list is built piece by piece: each blank date field adds a literal null
                        // in its column position, and each filled one adds a parameter.
                        if (instrFileSource == "DC")
                        {
                            strQuery = "INSERT INTO KT_DRIVER_CARD(KF_DRIVERCARD_NO,KF_DRIVERCARD_SHRTNO,KF_ISSUE_STATE,KF_HOLDER_SURNAME,KF_HOLDER_FIRSTNAME,KF_HOLDER_BIRTHDATE,KF_VRN_LASTUSED,KF_ISSUE_DATE,KF_ISSUE_AUTHORITY,KF_VERSION_NO,KF_START_DATE,KF_EXPIRY_DATE,KF_EVENTSTYPE_NO,KF_FAULTSTYPE_NO,KF_ACTIVITY_LENGTH,KF_LAST_DOWNLOAD,KF_PLACERECORDS_NO,KF_VEHICLERECORD_NO,KF_DRV_CODE,KF_UPDATE_USER,KF_UPDATE_DATE,KF_IS_RUSSIAN_CARD)VALUES(" +
                                      "@CardNo,@CardShortNo,@IssueState,@HolderSurname,@HolderFirstname";
                            // The same command is reused, so the driver parameters are cleared
                            // first to avoid clashing with the card parameters, some of which
                            // share names.
                            objSQLCommand.Parameters.Clear();
                            objSQLCommand.Parameters.AddWithValue("@CardNo", arrstrDataStream[1]);
                            // The short number is the first 14 characters of the card number. A
                            // card number shorter than 14 throws, and the method returns -609
                            // after rollback.
                            objSQLCommand.Parameters.AddWithValue("@CardShortNo", arrstrDataStream[1].Substring(0, 14));
                            objSQLCommand.Parameters.AddWithValue("@IssueState", arrstrDataStream[2]);
                            objSQLCommand.Parameters.AddWithValue("@HolderSurname", arrstrDataStream[3]);
                            objSQLCommand.Parameters.AddWithValue("@HolderFirstname", arrstrDataStream[4]);

                            // A blank birth date adds ",null,@VrnLastUsed", so KF_HOLDER_BIRTHDATE
                            // is stored as null and no @BirthDate parameter is added.
                            if (arrstrDataStream[5].Trim() == string.Empty)
                                strQuery += ",null,@VrnLastUsed";
                            else
                            {
                                // The birth date is parsed as day/month/year. For example,
                                // "05/03/1980" splits into 5, 3 and 1980, giving 5 March 1980.
                                // Parts that are not numbers, or that do not form a valid date,
                                // throw and end in -609.
                                string[] dateParts = arrstrDataStream[5].Split('/');
                                const int DAY = 0;
                                const int MONTH = 1;
                                const int YEAR = 2;
                                int iDay = Convert.ToInt32(dateParts[DAY]);
                                int iMonth = Convert.ToInt32(dateParts[MONTH]);
                                int iYear = Convert.ToInt32(dateParts[YEAR]);
                                DateTime objDTIM = new DateTime(iYear, iMonth, iDay);
                                DateTime objDTThresholdPointTime = new DateTime(1755, 1, 1);
                                DateTime objDTBirthDate;
                                // Any date before 1 January 1755 is replaced with 1 January 1900.
                                // For example, 01/01/0001 is stored as 1900-01-01.
                                if (objDTIM < objDTThresholdPointTime)
                                {
                                    objDTBirthDate = new DateTime(1900, 1, 1);
                                }
                                else
                                {
                                    objDTBirthDate = objDTIM;
                                }
                                strQuery = strQuery + ",@BirthDate,@VrnLastUsed";
                                objSQLCommand.Parameters.AddWithValue("@BirthDate", objDTBirthDate);
                            }
                            objSQLCommand.Parameters.AddWithValue("@VrnLastUsed", arrstrDataStream[6]);

                            // The issue date follows the same blank-to-null pattern, and the issue
                            // authority and version parameters come right after it in column
                            // order.
                            if (arrstrDataStream[7].Trim() == string.Empty)
                                strQuery += ",null,@IssueAuthority,@VersionNo";
                            else
                            {
                                strQuery = strQuery + ",@IssueDate,@IssueAuthority,@VersionNo";
                                // Convert.ToDateTime parses with the current culture, unlike the
                                // explicit day/month/year split used for the birth date.
                                objSQLCommand.Parameters.AddWithValue("@IssueDate", Convert.ToDateTime(arrstrDataStream[7]));
                            }
                            objSQLCommand.Parameters.AddWithValue("@IssueAuthority", arrstrDataStream[8]);
                            objSQLCommand.Parameters.AddWithValue("@VersionNo", arrstrDataStream[9]);

                            if (arrstrDataStream[10].Trim() == string.Empty)
                                strQuery += ",null";
                            else
                            {
                                strQuery = strQuery + ",@StartDate";
                                objSQLCommand.Parameters.AddWithValue("@StartDate", Convert.ToDateTime(arrstrDataStream[10]));
                            }

                            if (arrstrDataStream[11].Trim() == string.Empty)
                                strQuery += ",null,@EventsTypeNo,@FaultsTypeNo,@ActivityLength";
                            else
                            {
                                strQuery = strQuery + ",@ExpiryDate,@EventsTypeNo,@FaultsTypeNo,@ActivityLength";
                                objSQLCommand.Parameters.AddWithValue("@ExpiryDate", Convert.ToDateTime(arrstrDataStream[11]));
                            }
                            objSQLCommand.Parameters.AddWithValue("@EventsTypeNo", arrstrDataStream[12]);
                            objSQLCommand.Parameters.AddWithValue("@FaultsTypeNo", arrstrDataStream[13]);
                            objSQLCommand.Parameters.AddWithValue("@ActivityLength", arrstrDataStream[14]);

                            // The trailing comma in both branches leaves the list ready for the
                            // place-records parameter appended next.
                            if (arrstrDataStream[15].Trim() == string.Empty)
                                strQuery += ",null,";
                            else
                            {
                                strQuery = strQuery + ",@LastDownload,";
                                objSQLCommand.Parameters.AddWithValue("@LastDownload", Convert.ToDateTime(arrstrDataStream[15]));
                            }

                            // This closes the VALUES list in the same order as the column list:
                            // place records, vehicle records, driver code, user, server date, then
                            // intVUVersion as a literal.
                            strQuery = strQuery + "@PlaceRecordsNo,@VehicleRecordNo,@DriverCode,@UpdateUser,GetDate()," + intVUVersion.ToString() + ")";
                            objSQLCommand.Parameters.AddWithValue("@PlaceRecordsNo", arrstrDataStream[16]);
                            objSQLCommand.Parameters.AddWithValue("@VehicleRecordNo", arrstrDataStream[17]);
                            objSQLCommand.Parameters.AddWithValue("@DriverCode", inobjVODriver.DriverCode);
                            objSQLCommand.Parameters.AddWithValue("@UpdateUser", Globals.UserCode);

                            objSQLCommand.CommandText = strQuery;

                            Logger.GetInstance().Log(ApplicationConstants.QUERY + objSQLCommand.CommandText, "AssignDriver", "DBImportWizard");
                            intResult = objSQLCommand.ExecuteNonQuery();

                            //store driver card details
                            if (intResult < 0)
                            {
                                blnIsSuccess = false;
                                break;
                            }
                        }

                        if (inintMessageCode != 202 && instrFileSource != "DC")
                        {
                            objSQLCommand.CommandText = "INSERT INTO KT_DRIVER_CARD(KF_DRIVERCARD_NO,KF_DRIVERCARD_SHRTNO,KF_ISSUE_STATE,KF_HOLDER_SURNAME,KF_HOLDER_FIRSTNAME,KF_DRV_CODE,KF_UPDATE_USER,KF_UPDATE_DATE,KF_IS_RUSSIAN_CARD)VALUES(" +
                                                         "@CardNo,@CardShortNo,@IssueState,@HolderSurname,@HolderFirstname,@DriverCode,@UpdateUser,GetDate()," + intVUVersion.ToString() + ")";
                            objSQLCommand.Parameters.Clear();
                            objSQLCommand.Parameters.AddWithValue("@CardNo", arrstrDataStream[2]);
                            objSQLCommand.Parameters.AddWithValue("@CardShortNo", arrstrDataStream[2].Substring(0, 14));
                            objSQLCommand.Parameters.AddWithValue("@IssueState", arrstrDataStream[3]);
                            objSQLCommand.Parameters.AddWithValue("@HolderSurname", arrstrDataStream[4]);
                            objSQLCommand.Parameters.AddWithValue("@HolderFirstname", arrstrDataStream[5]);
                            objSQLCommand.Parameters.AddWithValue("@DriverCode", inobjVODriver.DriverCode);
                            objSQLCommand.Parameters.AddWithValue("@UpdateUser", Globals.UserCode);

                            Logger.GetInstance().Log(ApplicationConstants.QUERY + objSQLCommand.CommandText, "AssignDriver", "DBImportWizard");
                            intResult = objSQLCommand.ExecuteNonQuery();

                            //store driver card details
                            if (intResult < 0)
                            {
                                blnIsSuccess = false;
                                break;
                            }
                        }

                        // Links the DC file detail of this download to the new driver, the
                        // driver's names and the site.
                        if (instrFileSource.ToUpper(CultureInfo.InvariantCulture) == "DC")
                        {
                            objSQLCommand.CommandText = "UPDATE KT_DCFILE_DETAIL SET KF_FOR_NM =@Forename,KF_SUR_NM = @Surname, KF_DRV_CODE = @DriverCode" +
                                ",KF_SITE_CODE = @SiteCode,KF_UPDATE_USER = @UpdateUser" +
                                ",KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
                            objSQLCommand.Parameters.Clear();
                            objSQLCommand.Parameters.AddWithValue("@Forename", inobjVODriver.Forename);
                            objSQLCommand.Parameters.AddWithValue("@Surname", inobjVODriver.Surname);
                            objSQLCommand.Parameters.AddWithValue("@DriverCode", inobjVODriver.DriverCode);
                            objSQLCommand.Parameters.AddWithValue("@SiteCode", inobjVODriver.AssignedSite);
                            objSQLCommand.Parameters.AddWithValue("@UpdateUser", Globals.UserCode);

                            Logger.GetInstance().Log(ApplicationConstants.QUERY + objSQLCommand.CommandText, "AssignDriver", "DBImportWizard");
                            intResult = objSQLCommand.ExecuteNonQuery();

                            if (intResult < 0)
                            {
                                blnIsSuccess = false;
                                break;
                            }
                        }

                        // Message code 202 skips the download-file site update, the audit-log
                        // resolution and the validation-status update.
                        if (inintMessageCode != 202)
                        {
                            if (instrFileSource.ToUpper(CultureInfo.InvariantCulture) == "DC")
                            {
                                // For DC sources, the download file takes the driver's assigned
                                // site.
                                objSQLCommand.CommandText = "UPDATE KT_DOWNLOAD_FILES SET KF_SITE_CODE = @SiteCode" +
                                ",KF_UPDATE_USER = @UpdateUser,KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
                                objSQLCommand.Parameters.Clear();
                                objSQLCommand.Parameters.AddWithValue("@SiteCode", inobjVODriver.AssignedSite);
                                objSQLCommand.Parameters.AddWithValue("@UpdateUser", Globals.UserCode);
                                Logger.GetInstance().Log(ApplicationConstants.QUERY + objSQLCommand.CommandText, "AssignDriver", "DBImportWizard");
                                intResult = objSQLCommand.ExecuteNonQuery();
                                if (intResult < 0)
                                {
                                    blnIsSuccess = false;
                                    break;
                                }
                            }

                            // Marks this import's audit entry for the download as Resolved. The
                            // user code is written into the SQL text with single quotes doubled.
                            objSQLCommand.CommandText = "UPDATE KT_IMPORT_AUDITLOG SET KF_MESSAGE_TYPE = " + "'Resolved',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'", "''") + "',KF_UPDATE_DATE = GetDate()" +
                             " WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString() + " AND KF_IMPORT_ID = " + inintImportID.ToString();
                            Logger.GetInstance().Log(ApplicationConstants.QUERY + objSQLCommand.CommandText, "AssignDriver", "DBImportWizard");
                            intResult = objSQLCommand.ExecuteNonQuery();
                            if (intResult < 0)
                            {
                                blnIsSuccess = false;
                                break;
                            }
                            // Counts the audit entries of the download still marked as conflicts,
                            // comparing case-insensitively through UPPER.
                            objSQLCommand.CommandText = "SELECT COUNT(*) from KT_IMPORT_AUDITLOG WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString() + " AND UPPER(KF_MESSAGE_TYPE) = 'CONFLICT'";
                            Logger.GetInstance().Log(ApplicationConstants.QUERY + objSQLCommand.CommandText, "AssignDriver", "DBImportWizard");
                            int intResolved = Convert.ToInt32(objSQLCommand.ExecuteScalar());

                            // Only when no conflicts remain is the whole download file marked
                            // Resolved. For example, two conflicts before this import and one
                            // resolved here leave a count of 1, so the status stays unchanged.
                            if (intResolved == 0)
                            {
                                objSQLCommand.CommandText = "UPDATE KT_DOWNLOAD_FILES SET KF_VALIDATION_STATUS = " + "'Resolved',KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'", "''")
                                + "',KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + inintDownloadID.ToString();
                                Logger.GetInstance().Log(ApplicationConstants.QUERY + objSQLCommand.CommandText, "AssignDriver", "DBImportWizard");
                                intResult = objSQLCommand.ExecuteNonQuery();
                            }
                        }

                        // This checks the most recent non-query result, which is the validation
                        // update or, if it was skipped, the audit-log update.
                        if (intResult < 0)
                        {
                            blnIsSuccess = false;
                            break;
                        }
                        // Reached only on success; it ends the single pass so the transaction can
                        // commit.
                        if (blnIsSuccess) break;
                    }
                    if (blnIsSuccess)
                    {
                        objSQLTrans.Commit();
                        return 0;
                    }
                    else
                    {
                        objSQLTrans.Rollback();
                        return -1;
                    }
                }
                else
                {
                    // No transaction was started on this path, so nothing needs rolling back.
                    return -614;
                }
            }
            catch (SqlException objSQLException)
            {
                // SQL errors roll back any open transaction. A duplicate primary key, such as an
                // existing driver code or card number, maps to -615, and any other SQL error maps
                // to -609.
                Logger.GetInstance().Log("Error : " + objSQLException.Message, ApplicationConstants.SAVE_NEW_DRIVER, ApplicationConstants.DBIMPORTWIZARD_CLASSNAME);
                if (objSQLTrans != null)
                    objSQLTrans.Rollback();
                if (objSQLException.Number == ApplicationConstants.DUPLICATE_PRIMARY_KEY_VIOLATION_ERROR)
                    return -615;
                else
                    return -609;
            }
            catch (Exception objDBLayerException)
            {
                // Other failures, such as a short data stream, a bad date or a short card number,
                // also roll back and return -609.
                Logger.GetInstance().Log("Error : " + objDBLayerException.Message, ApplicationConstants.SAVE_NEW_DRIVER, ApplicationConstants.DBIMPORTWIZARD_CLASSNAME);
                if (objSQLTrans != null)
                    objSQLTrans.Rollback();
                return -609;
            }
        }
        #endregion
    }
}
