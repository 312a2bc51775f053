//using directives
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    //Class to update the Process flag in KT_DOWNLOAD_FILES to 'E' for conflicting Files else 'A'
    public partial class DBImportWizard
    {
        //Member Variables for DataAdapters
        public SqlDataAdapter m_daFileList;
        /// <summary>
        /// Each query step in GetListOfMatchingDrivers assigns a new adapter here, so after a call
        /// it holds the adapter of the last query that ran; m_daFileList is replaced the same way
        /// on each GetConflictDetails call.
        /// </summary>
        public SqlDataAdapter m_daMatchDrv;

        //Function to update the Process flag in KT_DOWNLOAD_FILES to 'A' for Valid Files
        public int UpdateFileProcessFlag(int inintDownloadID, DateTime inUpdateDate)
        {
            // Returns 0 when the flag was rewritten or needed no change, and -605 when the update
            // touched no row or any exception was raised; the stored update date comes from the
            // server's GetDate(), not from inUpdateDate.
            try
            {
                SqlConnection m_sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Column 0 is the current KF_PROCESS_FLAG and column 1 is KF_FILE_FORMAT; the code
                // keeps the file format in mStrOldProcessFlag and picks the new flag from the pair
                // of values.
                String mStrSQL = "SELECT KF_PROCESS_FLAG,KF_FILE_FORMAT FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + inintDownloadID;
                Logger.GetInstance().Log("Query = " + mStrSQL, "UpdateFileProcessFlag", "DBImportWizard");
                String mStrProcessFlag = null;
                String mStrOldProcessFlag = null;
                String mStrNewProcessFlag = null;
                SqlCommand mCmd = new SqlCommand(mStrSQL, m_sqlConn);
                SqlDataReader mReader = mCmd.ExecuteReader();
                if (mReader.HasRows)
                {
                    // If several rows share the download ID, the loop keeps only the values of the
                    // last row read.
                    while (mReader.Read())
                    {
                        mStrProcessFlag = mReader[0].ToString();
                        mStrOldProcessFlag = mReader[1].ToString();
                    }
                }
                // The reader is closed before the update command runs on the same connection,
                // because a connection without multiple active result sets cannot run a second
                // command while a reader is open.
                mReader.Close();

                //Code Changed to handle multiple dump 
                if (mStrOldProcessFlag.ToUpper(CultureInfo.InvariantCulture) == "E")  //Export file
                {
                    // For export-format files only a current flag of N moves, to E; any other flag
                    // leaves mStrNewProcessFlag null, so nothing is written. All comparisons go
                    // through ToUpper, so lower-case values match too.
                    if (mStrProcessFlag.ToUpper(CultureInfo.InvariantCulture) == "N")
                        mStrNewProcessFlag = "E";
                }
                else if (mStrOldProcessFlag.ToUpper(CultureInfo.InvariantCulture) == "B")  // Bulk file
                {
                    // For bulk-format files the new flag depends on both the current flag and
                    // ImportWizardType, as traced in the branches below; with a file format other
                    // than E or B the flag never changes.
                    if (mStrProcessFlag.ToUpper(CultureInfo.InvariantCulture) == "E")
                    {
                        // A bulk file already at E is promoted to B by an A-type wizard, while any
                        // other wizard type writes E again, leaving the stored value the same.
                        if (Globals.GetInstance().ImportWizardType == "A")
                            mStrNewProcessFlag = "B";
                        else
                            mStrNewProcessFlag = "E";
                    }
                    else if (mStrProcessFlag.ToUpper(CultureInfo.InvariantCulture) == "N")
                    {
                        // A new bulk file at N takes the wizard type as its flag when that type is
                        // A or E; any other type leaves the flag unset and skips the update.
                        if (Globals.GetInstance().ImportWizardType == "A")
                            mStrNewProcessFlag = "A";
                        else if (Globals.GetInstance().ImportWizardType == "E")
                            mStrNewProcessFlag = "E";
                    }
                    else if (mStrProcessFlag.ToUpper(CultureInfo.InvariantCulture) == "A")
                    {
                        // A bulk file at A becomes B when the E-type wizard runs, so a file
                        // handled by both wizards ends at B whichever ran first: E then A gives N
                        // to E to B, and A then E gives N to A to B.
                        if (Globals.GetInstance().ImportWizardType == "E")
                            mStrNewProcessFlag = "B";
                        else
                            mStrNewProcessFlag = "A";
                    }
                }
                //End of Code changed 

                //To check whether the ProcessFlag has changed Or Not.
                if (mStrNewProcessFlag != null)
                {
                    // The update also stamps KF_UPDATE_USER with Globals.UserCode through a
                    // parameter and KF_UPDATE_DATE with the database server's clock.
                    String mStrSQLUpdate = "UPDATE KT_DOWNLOAD_FILES " +
                                           "SET KF_PROCESS_FLAG = '" + mStrNewProcessFlag + "', " +
                                           "KF_UPDATE_USER = @UpdateUser," +
                                           "KF_UPDATE_DATE = GetDate() " +
                                           "WHERE KF_DOWNLOAD_ID = " + inintDownloadID;
                    Logger.GetInstance().Log("Query = " + mStrSQLUpdate, "UpdateFileProcessFlag", "DBImportWizard");
                    SqlCommand mCmdUpdate = new SqlCommand(mStrSQLUpdate, m_sqlConn);
                    mCmdUpdate.Parameters.AddWithValue("@UpdateUser", Globals.UserCode);
                    int mNumOfRows;
                    mNumOfRows = mCmdUpdate.ExecuteNonQuery();

                    // Zero affected rows, as when no row with this download ID exists any more, is
                    // reported with the same -605 used for exceptions.
                    if (mNumOfRows > 0)
                        return 0;
                    else
                        return -605;
                }
                else
                {
                    // No transition applies, so the row is left untouched and the call still
                    // counts as success.
                    return 0;
                }

            }
            catch (SqlException exceptionObj)
            {
                // Both exception kinds log the message with the method and class names and return
                // the same -605, so the return code does not tell SQL failures apart from others.
                Logger.GetInstance().Log("Error : " + exceptionObj.Message, "UpdateFileProcessFlag", "DBImportWizard");
                return -605;
            }
            catch (Exception exceptionObj)
            {
                Logger.GetInstance().Log("Error : " + exceptionObj.Message, "UpdateFileProcessFlag", "DBImportWizard");
                return -605;
            }
        }

        //Function to fetch the Conflict resolution info from Import_Audit_Log into a dataset
        public int GetConflictDetails(int inintDownloadID, ref DataSet inConflictList)
        {
            // Fills the caller's DataSet with one row per audit-log entry of the download, each
            // carrying the download's update date as DownloadUpdateDate; returns 0 on success and
            // -606 on any exception, such as a null DataSet.
            try
            {
                SqlConnection m_sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // The inner join drops audit rows whose download ID has no KT_DOWNLOAD_FILES row,
                // and the descending sort puts the highest message codes first.
                String mStrSQL = "SELECT ILG.KF_DATA_SOURCE,ILG.KF_MESSAGE_CODE,ILG.KF_MESSAGE_DESC,ILG.KF_MESSAGE_TYPE,ILG.KF_DATA_STREAM,ILG.KF_RESOLUTION_EXIST,ILG.KF_RESOLUTION_FORM,ILG.KF_IMPORT_ID,DF.kf_Update_Date as DownloadUpdateDate " +
                                 "from KT_IMPORT_AUDITLOG ILG,KT_DOWNLOAD_FILES DF " +
                                 "WHERE ILG.KF_DOWNLOAD_ID = DF.KF_DOWNLOAD_ID " +
                                 "AND ILG.KF_DOWNLOAD_ID = " + inintDownloadID + " ORDER BY ILG.KF_MESSAGE_CODE DESC";
                Logger.GetInstance().Log("Query = " + mStrSQL, "GetConflictDetails", "DBImportWizard");
                SqlCommand mCmd = new SqlCommand(mStrSQL, m_sqlConn);
                mCmd.CommandType = CommandType.Text;
                mCmd.CommandText = mStrSQL;
                m_daFileList = new SqlDataAdapter(mStrSQL, m_sqlConn);
                // Fill adds rows to an existing KT_IMPORT_AUDITLOG table in the DataSet, so rows
                // left from an earlier call stay unless the caller clears them first.
                m_daFileList.Fill(inConflictList, "KT_IMPORT_AUDITLOG");
                return 0;
            }
            catch (SqlException exceptionObj)
            {
                Logger.GetInstance().Log("Error : " + exceptionObj.Message, "GetConflictDetails", "DBImportWizard");
                return -606;
            }
            catch (Exception exceptionObj)
            {
                Logger.GetInstance().Log("Error : " + exceptionObj.Message, "GetConflictDetails", "DBImportWizard");
                return -606;
            }
        }//End of Function
        //Function to fetch the matching drivers into a dataset , based on the Card number and Issue state and Holder SRN and holder FRN.
        public int GetListOfMatchingDrivers(String instrCardNumber, String instrHolderSRN, String instrHolderFRN, String instrIssueState, int inintMessageCode, int m_intChartCode, ref DataSet dsMatchingDrivers)
        {
            // Matching runs as a cascade that stops at the first step returning rows: card number
            // with issue state, then exact surname, then the first two surname letters, then every
            // driver; message code 202 bypasses the cascade. Returns 0 on success and -607 on any
            // exception.
            try
            {
                SqlConnection m_sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Message code 202 lists every driver hired on or before Globals'
                // MinimumChartStartDate, regardless of card or name, with DISTINCT removing
                // duplicate rows.
                if (inintMessageCode == 202)
                {
                    String mStrsqlNoCard;
                    //Code Added for date format to solve issues in Non English platform
                    DateTime mSqlDateTime;
                    mSqlDateTime = Globals.GetInstance().MinimumChartStartDate;
                    // The round trip through the short date string drops the time of day, so a
                    // start value of 14:30 on some day compares as midnight of that day.
                    mSqlDateTime = DateTime.Parse(mSqlDateTime.ToShortDateString());
                    // The date is written as dd/MM/yyyy and SQL conversion style 103 reads the
                    // same day/month/year order, so day and month are read in the order they were
                    // written.
                    mStrsqlNoCard = "SELECT DISTINCT dr.KF_TTL,dr.KF_SUR_NM,dr.KF_FOR_NM,dr.KF_DRV_ID_NO,dr.KF_DOB,ds.KF_SITE_NAME,dr.KF_SITE_CODE,dr.KF_DRV_CODE " +
                                    "FROM KT_DRIVER dr,KT_SITES ds WHERE (dr.KF_SITE_CODE=ds.KF_SITE_CODE) " +
                                    "AND  convert(datetime,dr.KF_HIRING_DT,103) <= (convert(datetime,' " +
                                    mSqlDateTime.ToString("dd/MM/yyyy") + "',103))";

                    //Modified for driver  referencing purpose by DFCC team
                    String mStrDriverReferenceName;
                    mStrDriverReferenceName = System.Convert.ToString(Globals.GetInstance().Settings["DriverReferenceName"]).Trim();
                    // Only these two exact setting values add an ORDER BY; any other value,
                    // including an empty one, leaves the row order to the server. The same block
                    // is repeated before each query below.
                    if (mStrDriverReferenceName.Equals("Driver Code,Surname forename Order by reference"))
                        mStrsqlNoCard = mStrsqlNoCard + " ORDER BY KF_DRV_ID_NO ASC";
                    else if (mStrDriverReferenceName.Equals("Name,Driver Code  Order By Surname, Forname"))
                        mStrsqlNoCard = mStrsqlNoCard + " ORDER BY KF_SUR_NM ASC,KF_FOR_NM ASC";

                    Logger.GetInstance().Log("Query = " + mStrsqlNoCard, "GetListOfMatchingDrivers", "DBImportWizard");

                    m_daMatchDrv = new SqlDataAdapter(mStrsqlNoCard, m_sqlConn);
                    m_daMatchDrv.Fill(dsMatchingDrivers, "KT_DRIVER");

                    return 0;//No card number cases added for Message code 202
                }
                // Only the first 14 characters of the card number are compared with the short card
                // number column, so cards that differ only after the fourteenth character match
                // the same drivers.
                String mStrCardNumber = instrCardNumber.Substring(0, 14);
                String mStrsql = "SELECT dr.KF_TTL,dr.KF_SUR_NM,dr.KF_FOR_NM,dr.KF_DRV_ID_NO,dr.KF_DOB,ds.KF_SITE_NAME,dr.KF_SITE_CODE, dr.KF_DRV_CODE " +
                                 "FROM KT_DRIVER dr,KT_DRIVER_CARD dc,KT_SITES ds WHERE dc.KF_DRV_CODE=dr.KF_DRV_CODE " +
                                 "AND (dc.KF_DRIVERCARD_SHRTNO = @CardNumber AND dc.KF_ISSUE_STATE = @IssueState) " +
                                 "AND dr.KF_SITE_CODE=ds.KF_SITE_CODE";

                String mStrDriverReferenceName2;
                mStrDriverReferenceName2 = System.Convert.ToString(Globals.GetInstance().Settings["DriverReferenceName"]).Trim();
                if (mStrDriverReferenceName2.Equals("Driver Code,Surname forename Order by reference"))
                    mStrsql = mStrsql + " ORDER BY KF_DRV_ID_NO ASC";
                else if (mStrDriverReferenceName2.Equals("Name,Driver Code  Order By Surname, Forname"))
                    mStrsql = mStrsql + " ORDER BY KF_SUR_NM ASC,KF_FOR_NM ASC";

                Logger.GetInstance().Log("Query = " + mStrsql, "GetListOfMatchingDrivers", "DBImportWizard");

                m_daMatchDrv = new SqlDataAdapter(mStrsql, m_sqlConn);
                m_daMatchDrv.SelectCommand.Parameters.AddWithValue("@CardNumber", mStrCardNumber);
                // A null issue state is sent as an empty string, because a parameter whose value
                // is null is not sent at all and the query would fail.
                m_daMatchDrv.SelectCommand.Parameters.AddWithValue("@IssueState", instrIssueState ?? String.Empty);
                m_daMatchDrv.Fill(dsMatchingDrivers, "KT_DRIVER");

                // Row counts are read from Tables[0], so the caller's DataSet should arrive empty
                // or with KT_DRIVER as its first table; leftover rows from an earlier call would
                // stop the fallbacks from running.
                if (dsMatchingDrivers.Tables[0].Rows.Count == 0)
                {
                    // A null or empty surname skips both name searches and falls through to the
                    // full driver list.
                    if (!String.IsNullOrEmpty(instrHolderSRN))
                    {
                        String mStrsql1;
                        // The fallback queries return KF_DRV_CODE but no KF_DRV_ID_NO; since the
                        // first Fill already created the table's columns, rows from these steps
                        // leave KF_DRV_ID_NO as DBNull.
                        mStrsql1 = "SELECT dr.KF_TTL,dr.KF_SUR_NM,dr.KF_FOR_NM,dr.KF_DRV_CODE,dr.KF_DOB,ds.KF_SITE_NAME,dr.KF_SITE_CODE " +
                                "FROM KT_DRIVER dr,KT_SITES ds WHERE (dr.KF_SUR_NM = @HolderSurname) AND (dr.KF_SITE_CODE=ds.KF_SITE_CODE)";

                        String mStrDriverReferenceName;
                        mStrDriverReferenceName = System.Convert.ToString(Globals.GetInstance().Settings["DriverReferenceName"]).Trim();
                        if (mStrDriverReferenceName.Equals("Driver Code,Surname forename Order by reference"))
                            mStrsql1 = mStrsql1 + " ORDER BY KF_DRV_ID_NO ASC";
                        else if (mStrDriverReferenceName.Equals("Name,Driver Code  Order By Surname, Forname"))
                            mStrsql1 = mStrsql1 + " ORDER BY KF_SUR_NM ASC,KF_FOR_NM ASC";

                        Logger.GetInstance().Log("Query = " + mStrsql1, "GetListOfMatchingDrivers", "DBImportWizard");

                        m_daMatchDrv = new SqlDataAdapter(mStrsql1, m_sqlConn);
                        m_daMatchDrv.SelectCommand.Parameters.AddWithValue("@HolderSurname", instrHolderSRN);
                        m_daMatchDrv.Fill(dsMatchingDrivers, "KT_DRIVER");
                        if (dsMatchingDrivers.Tables[0].Rows.Count == 0)//Code Changed 25-10-2005 for drivers not getting listed even though any driver with the same surname or first two characters 
                        {
                            // Surnames longer than two characters are cut to their first two, so
                            // "Abcd" becomes the pattern "Ab%", while "Ab" or "A" are used whole
                            // as "Ab%" and "A%".
                            String mStrFirstTwoCharacters = instrHolderSRN.Length > 2 ? instrHolderSRN.Substring(0, 2) : instrHolderSRN;
                            String mStrsqlFirstTwoChar = "SELECT dr.KF_TTL,dr.KF_SUR_NM,dr.KF_FOR_NM,dr.KF_DRV_CODE,dr.KF_DOB,ds.KF_SITE_NAME,dr.KF_SITE_CODE " +
                                                         "FROM KT_DRIVER dr,KT_SITES ds WHERE (dr.KF_SUR_NM LIKE @SurnamePrefix) AND (dr.KF_SITE_CODE=ds.KF_SITE_CODE)";

                            String mStrDriverReferenceName1;
                            mStrDriverReferenceName1 = System.Convert.ToString(Globals.GetInstance().Settings["DriverReferenceName"]).Trim();
                            if (mStrDriverReferenceName1.Equals("Driver Code,Surname forename Order by reference"))
                                mStrsqlFirstTwoChar = mStrsqlFirstTwoChar + " ORDER BY KF_DRV_ID_NO ASC";
                            else if (mStrDriverReferenceName1.Equals("Name,Driver Code  Order By Surname, Forname"))
                                mStrsqlFirstTwoChar = mStrsqlFirstTwoChar + " ORDER BY KF_SUR_NM ASC,KF_FOR_NM ASC";

                            Logger.GetInstance().Log("Query = " + mStrsqlFirstTwoChar, "GetListOfMatchingDrivers", "DBImportWizard");

                            m_daMatchDrv = new SqlDataAdapter(mStrsqlFirstTwoChar, m_sqlConn);
                            m_daMatchDrv.SelectCommand.Parameters.AddWithValue("@SurnamePrefix", mStrFirstTwoCharacters + "%");
                            m_daMatchDrv.Fill(dsMatchingDrivers, "KT_DRIVER");
                        }
                    }
                    // This last step also runs when the surname was empty, so without message code
                    // 202 every driver is returned whenever nothing narrower matched.
                    if (dsMatchingDrivers.Tables[0].Rows.Count == 0)
                    {
                        String mStrsql3;
                        mStrsql3 = "SELECT dr.KF_TTL,dr.KF_SUR_NM,dr.KF_FOR_NM,dr.KF_DRV_CODE,dr.KF_DOB,ds.KF_SITE_NAME,dr.KF_SITE_CODE " +
                                "FROM KT_DRIVER dr,KT_SITES ds WHERE (dr.KF_SITE_CODE=ds.KF_SITE_CODE)";


                        String mStrDriverReferenceName3;
                        mStrDriverReferenceName3 = System.Convert.ToString(Globals.GetInstance().Settings["DriverReferenceName"]).Trim();
                        if (mStrDriverReferenceName3.Equals("Driver Code,Surname forename Order by reference"))
                            mStrsql3 = mStrsql3 + " ORDER BY KF_DRV_ID_NO ASC";
                        else if (mStrDriverReferenceName3.Equals("Name,Driver Code  Order By Surname, Forname"))
                            mStrsql3 = mStrsql3 + " ORDER BY KF_SUR_NM ASC,KF_FOR_NM ASC";

                        Logger.GetInstance().Log("Query = " + mStrsql3, "GetListOfMatchingDrivers", "DBImportWizard");

                        m_daMatchDrv = new SqlDataAdapter(mStrsql3, m_sqlConn);
                        // Every step inner-joins drivers to sites, so a driver whose site code has
                        // no KT_SITES row never appears in any list.
                        m_daMatchDrv.Fill(dsMatchingDrivers, "KT_DRIVER");
                    }
                }
                // Success is reported even when every step found no rows, so an empty KT_DRIVER
                // table is a possible result of a 0 return.
                return 0;
            }
            catch (SqlException exceptionObj)
            {
                Logger.GetInstance().Log("Error : " + exceptionObj.Message, "GetListOfMatchingDrivers", "DBImportWizard");
                // Any exception ends here with -607, and whatever rows earlier steps had already
                // filled stay in the DataSet.
                return -607;
            }
            catch (Exception exceptionObj)
            {
                Logger.GetInstance().Log("Error : " + exceptionObj.Message, "GetListOfMatchingDrivers", "DBImportWizard");
                return -607;
            }
        }
    }//End of Class
}//End of Namespace
