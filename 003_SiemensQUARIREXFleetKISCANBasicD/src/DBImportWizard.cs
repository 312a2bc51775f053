/*
 * Queries KT_DOWNLOAD_FILES and its detail tables for one site to build summary counts by data
 * source and lists of files, for an archive view (format B) and an evaluation view (formats B and
 * E). Each method takes a connection from DBConn, builds fixed SQL text with the site code bound
 * as @SiteCode, logs the text, and hands rows back through a ref reader, a ref DataSet or a
 * returned DataSet. The list methods first read a flag from KT_PARAM_SETTINGS that picks one of
 * two query texts. The list methods and the evaluation summary each replace the shared
 * m_daFileList adapter, so it holds whichever adapter ran last. Failures are logged and turned
 * into -601, or into a DataSet that was never filled, rather than thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBImportWizard
    {
       
        int m_intVU202DriverCode = 0;
        string strFileType = "DC";
        private string m_sXMLFormat = "";

        #region " Constructor "

        /// <summary>
        /// Constructor
        /// </summary>
        public DBImportWizard()
        {
        }

        #endregion

        /// <summary>
        /// Returns 0 with dataReader set to the open result, or -601 after logging any exception,
        /// leaving dataReader as it was passed in. Per source, ParseFailCount counts parse FAILURE
        /// files and NewFileCount counts files never parsed. LastEvaluationDate is the latest
        /// kf_archive_date among files not archived as DELETED. OldestFileDate is the earliest IFS
        /// date among files with no SUCCESS, DELETED or FAILURE archive status and no failed
        /// evaluation, validation or parse. The reader is not closed here, so the caller owns it.
        /// </summary>
        public int GetArchImportWizardMainSummary(string inSiteCode, ref SqlDataReader dataReader)
        {
            // In the query below, EvalConflictCount also needs a KT_IMPORT_AUDITLOG row of type
            // Conflict. Inside that subquery the alias a names the audit table, so the CASE reads
            // the audit row's KF_DATA_SOURCE: DC needs code 100, VU needs 200, anything else 0.
            // ISNULL turns no match into 0, which the 0<> test rejects, while a match returns its
            // download id (e.g. 57), which passes. More than one matching audit row makes SQL
            // Server raise an error, which ends in -601.
            try
            {
                SqlConnection mySqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // Every selected column except kf_data_source is a subquery keyed only on that
                // source, so the extra GROUP BY columns still give identical rows per source and
                // DISTINCT folds them into one. For example, DC files at three IFS dates plus VU
                // files at two give two rows. SV is excluded and only format B counts. Each flag
                // or status test pairs <> with OR ... IS NULL, because <> on NULL is unknown and
                // would drop unflagged files. Rows with a NULL site code count for every site.
                string strQuery = "select distinct a.kf_data_source," +
                    "(select Count(*) from kt_download_files where UPPER(kf_parse_status) = 'FAILURE' and kf_data_source = a.kf_data_source and " +
                    " kf_file_format='B' and ((kf_archive_deleted <> 'A' AND kf_archive_deleted <> 'B') OR kf_archive_deleted IS NULL) and (KF_SITE_CODE = @SiteCode OR KF_SITE_CODE IS NULL)) as ParseFailCount," +
                    "(Select count(KF_DOWNLOAD_ID) from KT_DOWNLOAD_FILES c where (kf_data_source = a.kf_data_source) and(KF_FILE_FORMAT = 'B') and " +
                    "((kf_archive_deleted <> 'A' AND kf_archive_deleted <> 'B') OR kf_archive_deleted IS NULL) and " +
                    "(c.KF_SITE_CODE = @SiteCode OR c.KF_SITE_CODE IS NULL) and " +
                    "((UPPER(kf_archive_status) <> 'SUCCESS' and UPPER(kf_archive_status) <> 'DELETED') or kf_archive_status is null) AND (upper(KF_VALIDATION_STATUS)=upper('CONFLICT')) AND"+
                    " (0<> isnull((SELECT a.KF_DOWNLOAD_ID FROM KT_IMPORT_AUDITLOG a WHERE a.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID AND upper(KF_MESSAGE_TYPE) = upper('Conflict') AND "+
                    "KF_MESSAGE_CODE =(case when(a.KF_DATA_SOURCE ='DC') then(100) else(case when(a.KF_DATA_SOURCE = 'VU') then(200) else(0) end) end)),0)))as EvalConflictCount,"+
                    "(select Count(*) from kt_download_files where kf_parse_status is null and " +
                    " kf_data_source = a.kf_data_source and kf_file_format='B' and ((kf_archive_deleted <> 'A' AND kf_archive_deleted <> 'B') OR kf_archive_deleted IS NULL) and (KF_SITE_CODE = @SiteCode OR KF_SITE_CODE IS NULL)) as NewFileCount," +
                    "(select" +
                    " max(kf_archive_date) as Max_Archive_date from kt_download_files where kf_data_source = " +
                    " a.kf_data_source and  kf_file_format='B' and (KF_SITE_CODE = @SiteCode OR KF_SITE_CODE IS NULL ) "+
                        "and (UPPER(kf_archive_status) <> 'DELETED' or kf_archive_status is null)) as LastEvaluationDate," +
                        "(select min(kf_file_ifsdate) as Min_IFS_Date from kt_download_files where" +
                        " (kf_data_source = a.kf_data_source) and (kf_file_format='B') and ((kf_archive_deleted <> 'A' AND kf_archive_deleted <> 'B') OR kf_archive_deleted IS NULL) and" +
                        " (UPPER(kf_archive_status) <> 'SUCCESS' or kf_archive_status is null) and (UPPER(kf_archive_status) <> 'DELETED' or kf_archive_status is null) and" +
                        " (UPPER(kf_archive_status) <> 'FAILURE' or kf_archive_status is null) and (UPPER(kf_evaluation_status) <> 'FAILURE' or kf_evaluation_status is null) " +
                        " and (UPPER(kf_validation_status) <> 'FAILURE' or kf_validation_status is null) and (UPPER(kf_parse_status) <> 'FAILURE' or kf_parse_status is null) and" +
                        " (KF_SITE_CODE = @SiteCode OR KF_SITE_CODE IS NULL )) as OldestFileDate"  +
                        " from kt_download_files a " 
                        +" WHERE (KF_SITE_CODE = @SiteCode OR KF_SITE_CODE IS NULL ) and KF_DATA_SOURCE != 'SV' and " +
                        "( kf_file_format='B') " +
                        "group by kf_data_source , kf_parse_status,kf_file_ifsdate,kf_evaluation_date";

                Logger.GetInstance().Log("Query = " + strQuery, "GetEvalImportWizardMainSummary", "DBImportWizard");
                
                // One parameter value serves all six @SiteCode references in the text. A null
                // inSiteCode leaves the parameter with no value, which SQL Server rejects, ending
                // in -601.
                SqlCommand myCommand = mySqlConnection.CreateCommand();
                myCommand.CommandText = strQuery;
                myCommand.Parameters.AddWithValue("@SiteCode", inSiteCode);

                // The query runs here, so server errors during execution are caught by the
                // SqlException handler below.
                dataReader = myCommand.ExecuteReader();
                
                return 0;
            }
            catch (SqlException se)
            {
                Logger.GetInstance().Log("Error : " + se.Message, "GetArchImportWizardMainSummary", "DBImportWizard");
                // Both handlers return the same -601, so a caller can tell a SQL error from any
                // other failure only through the log.
                return -601;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error : " + e.Message, "GetArchImportWizardMainSummary", "DBImportWizard");
                return -601;
            }
        }

        /// <summary>
        /// Fills the KT_DOWNLOAD_FILES table of inFiles with the archive-view list for DC or VU at
        /// one site and returns 0, or -601 after logging. inFiles is not cleared first, so unless
        /// that table has a primary key, repeat calls add duplicate rows. Any other source leaves
        /// strQuery null, so the adapter has no command text and Fill throws, ending in -601. A
        /// null inFiles ends the same way.
        /// </summary>
        public int GetArchiveFilesList(string instrFileSource, string instrSiteCode, ref DataSet inFiles)
        {
            string strQuery = null;

            try
            {
                SqlConnection mySqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                if (instrFileSource == "DC")
                {
                    String includeArchive = "SELECT KF_PARAM_VALUE from KT_PARAM_SETTINGS WHERE KF_PARAM_NAME='IncludeArchiveDC'";
                    SqlCommand myCommand1 = new SqlCommand(includeArchive, mySqlConnection);
                    myCommand1.CommandType = CommandType.Text;
                    myCommand1.CommandText = includeArchive;


                    // ExecuteScalar yields the first column of the first row. Convert.ToBoolean
                    // turns a missing row (null) into false, parses text such as "True" or
                    // "false", and throws on other text or DBNull, which ends in -601.
                    bool IsChecked = Convert.ToBoolean(myCommand1.ExecuteScalar());

                    // When true, files with archive status SUCCESS stay in the list; the false
                    // text drops them. Both texts drop files with deleted flag A or B or archive
                    // status DELETED. Both sort newest last download first, breaking ties by
                    // download id, and SQL Server puts NULLs last in a descending sort, so files
                    // with no DC detail row sit at the bottom.
                    if (IsChecked)
                    {
                        strQuery = "SELECT dr.KF_SUR_NM,dr.KF_FOR_NM,dc.KF_DRIVERCARD_NO,df.KF_ORIGINAL_FILENAME,dc.KF_LASTDOWNLOAD_DATE," +
                            "dc.KF_FIRSTACTIVITYDATE,dc.KF_LAST_ACTIVITYDATE,df.KF_ARCHIVE_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE" +
                            ",df.KF_FILE_FORMAT,df.KF_PROCESS_FLAG,df.KF_EVALUATION_STATUS,df.KF_ARCHIVE_DELETED"
                            + " FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_DCFILE_DETAIL dc ON df.KF_DOWNLOAD_ID = dc.KF_DOWNLOAD_ID LEFT JOIN KT_DRIVER dr ON dc.KF_DRV_CODE = dr.KF_DRV_CODE"
                            + " WHERE (df.KF_ARCHIVE_DELETED <> 'A' AND df.KF_ARCHIVE_DELETED <> 'B' " +
                            "OR df.KF_ARCHIVE_DELETED is null) AND (df.KF_DATA_SOURCE = 'DC') AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_FILE_FORMAT = 'B') " +
                            "AND (UPPER(df.KF_ARCHIVE_STATUS) <> 'DELETED' " +
                            "OR df.KF_ARCHIVE_STATUS is null) " +
                            "ORDER BY dc.KF_LASTDOWNLOAD_DATE desc,df.KF_DOWNLOAD_ID ";
                    }
                    else
                    {
                        // Same columns and joins as the text above; only the archive-status test
                        // here also rejects SUCCESS.
                        strQuery = "SELECT dr.KF_SUR_NM,dr.KF_FOR_NM,dc.KF_DRIVERCARD_NO,df.KF_ORIGINAL_FILENAME,dc.KF_LASTDOWNLOAD_DATE," +
                                "dc.KF_FIRSTACTIVITYDATE,dc.KF_LAST_ACTIVITYDATE,df.KF_ARCHIVE_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE" +
                                ",df.KF_FILE_FORMAT,df.KF_PROCESS_FLAG,df.KF_EVALUATION_STATUS,df.KF_ARCHIVE_DELETED"
                                + " FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_DCFILE_DETAIL dc ON df.KF_DOWNLOAD_ID = dc.KF_DOWNLOAD_ID LEFT JOIN KT_DRIVER dr ON dc.KF_DRV_CODE = dr.KF_DRV_CODE"
                                + " WHERE (df.KF_ARCHIVE_DELETED <> 'A' AND df.KF_ARCHIVE_DELETED <> 'B' " +
                              "OR df.KF_ARCHIVE_DELETED is null) AND (df.KF_DATA_SOURCE = 'DC') AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_FILE_FORMAT = 'B') " +
                                "AND (UPPER(df.KF_ARCHIVE_STATUS) <> 'SUCCESS' AND UPPER(df.KF_ARCHIVE_STATUS) <> 'DELETED' " +
                                "OR df.KF_ARCHIVE_STATUS is null) " +
                                "ORDER BY dc.KF_LASTDOWNLOAD_DATE desc,df.KF_DOWNLOAD_ID ";
                    }
                }
                else if (instrFileSource == "VU")
                {
                    // Same pattern for VU, with the IncludeArchiveVU flag and a join to
                    // KT_VUFILE_DETAIL in place of the card and driver tables. KF_ARCHIVE_STATUS
                    // is selected twice, so Fill names the second column KF_ARCHIVE_STATUS1. The
                    // sort has no tie-breaker, so rows with equal download dates come back in no
                    // fixed order.
                    String includeArchive = "SELECT KF_PARAM_VALUE from KT_PARAM_SETTINGS WHERE KF_PARAM_NAME='IncludeArchiveVU'";
                    SqlCommand myCommand1 = new SqlCommand(includeArchive, mySqlConnection);
                    myCommand1.CommandType = CommandType.Text;
                    myCommand1.CommandText = includeArchive;


                    bool IsChecked = Convert.ToBoolean(myCommand1.ExecuteScalar());
                    if (IsChecked)
                    {


                        strQuery = "SELECT vu.KF_VEH_REG_NO, df.KF_ORIGINAL_FILENAME,vu.KF_LASTDOWNLOAD_DATE,vu.KF_SPEED_BLOCK,vu.KF_EVENTFAULT_BLOCK,vu.KF_ACTIVITY_BLOCK," +
                                "df.KF_ARCHIVE_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE," +
                                "df.KF_FILE_FORMAT,df.KF_PROCESS_FLAG,df.KF_ARCHIVE_STATUS,df.KF_EVALUATION_STATUS,df.KF_ARCHIVE_DELETED" +
                                " FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_VUFILE_DETAIL vu ON df.KF_DOWNLOAD_ID = vu.KF_DOWNLOAD_ID " +
                                "where (df.KF_ARCHIVE_DELETED <> 'A' AND df.KF_ARCHIVE_DELETED <> 'B' " +
                                "OR df.KF_ARCHIVE_DELETED is null) AND df.KF_DATA_SOURCE = 'VU' AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_FILE_FORMAT = 'B') " +
                                "AND (UPPER(df.KF_ARCHIVE_STATUS) <> 'DELETED' " +
                                "OR df.KF_ARCHIVE_STATUS is null) " +
                                "ORDER BY vu.KF_LASTDOWNLOAD_DATE desc";
                    }
                    else
                    {
                        strQuery = "SELECT vu.KF_VEH_REG_NO, df.KF_ORIGINAL_FILENAME,vu.KF_LASTDOWNLOAD_DATE,vu.KF_SPEED_BLOCK,vu.KF_EVENTFAULT_BLOCK,vu.KF_ACTIVITY_BLOCK," +
                                "df.KF_ARCHIVE_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE," +
                                "df.KF_FILE_FORMAT,df.KF_PROCESS_FLAG,df.KF_ARCHIVE_STATUS,df.KF_EVALUATION_STATUS,df.KF_ARCHIVE_DELETED" +
                                " FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_VUFILE_DETAIL vu ON df.KF_DOWNLOAD_ID = vu.KF_DOWNLOAD_ID " +
                                "where (df.KF_ARCHIVE_DELETED <> 'A' AND df.KF_ARCHIVE_DELETED <> 'B' " +
                                "OR df.KF_ARCHIVE_DELETED is null) AND df.KF_DATA_SOURCE = 'VU' AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_FILE_FORMAT = 'B') " +
                                "AND (UPPER(df.KF_ARCHIVE_STATUS) <> 'SUCCESS' AND UPPER(df.KF_ARCHIVE_STATUS) <> 'DELETED' " +
                                "OR df.KF_ARCHIVE_STATUS is null) " +
                                "ORDER BY vu.KF_LASTDOWNLOAD_DATE desc";

                    }
                }

                Logger.GetInstance().Log("Query = " + strQuery, "GetFilesList", "DBImportWizard");

                // Fill opens the connection if it is closed and returns it to that state
                // afterwards. It creates the KT_DOWNLOAD_FILES table in inFiles if the table is
                // absent.
                m_daFileList = new SqlDataAdapter(strQuery, mySqlConnection);
                m_daFileList.SelectCommand.Parameters.AddWithValue("@SiteCode", instrSiteCode);

                m_daFileList.Fill(inFiles, "KT_DOWNLOAD_FILES");


                return 0;
            }
            catch (SqlException se)
            {
                Logger.GetInstance().Log("Error : " + se.Message, "GetFilesList", "DBImportWizard");
                return -601;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error : " + e.Message, "GetFilesList", "DBImportWizard");
                return -601;
            }
        }

        /// <summary>
        /// Evaluation-view counterpart of the archive summary. It returns a new DataSet whose
        /// KT_DOWNLOAD_FILES table holds one row per data source, SV included. It never returns an
        /// error code: on any exception it logs and returns the same DataSet, which has no
        /// KT_DOWNLOAD_FILES table when the failure came before Fill. A null inSiteCode fails at
        /// ToString and gives that empty result.
        /// </summary>
        public DataSet GetEvalImportWizardMainSummary(string inSiteCode)
        {
            DataSet ds = new DataSet();
            try
            {
                SqlCommand myCommand;
                SqlConnection mySqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // Same shape as the archive summary, but deleted flags E and B are excluded in
                // place of A and B. EvalConflictCount takes validation or evaluation CONFLICT with
                // no audit check. LastEvaluationDate is the latest kf_evaluation_date.
                // OldestFileDate is the earliest IFS date among files whose evaluation is not
                // SUCCESS, DELETED, FAILURE or ERROR and whose parse and validation are not
                // FAILURE or ERROR. Only the outer WHERE tests format, so the counts cover files
                // of every format for each source.
                string strQuery = "select distinct a.kf_data_source," +
                    "(select"+ 
                    " Count(*) " +
                    " from kt_download_files where " +
                    "UPPER(kf_parse_status) = 'FAILURE' and (kf_data_source = a.kf_data_source) and ((kf_archive_deleted <> 'E' AND kf_archive_deleted <> 'B') OR kf_archive_deleted is null)" +
                     " and (KF_SITE_CODE = @SiteCode OR KF_SITE_CODE IS NULL) " +
                    ") as ParseFailCount," +
                    "(select" +
                    " Count(*)" +
                    " from kt_download_files where " +
                    "(UPPER(kf_validation_status) = 'CONFLICT' or UPPER(kf_evaluation_status)='CONFLICT') and (kf_data_source = a.kf_data_source)" +
                    " and ((kf_archive_deleted <> 'E' AND kf_archive_deleted <> 'B') OR kf_archive_deleted is null) and (KF_SITE_CODE = @SiteCode OR KF_SITE_CODE IS NULL) and (UPPER(kf_archive_status) <> 'DELETED' or kf_archive_status is null)" 
                    + ")as EvalConflictCount ," +
                    "(select " +
                    "Count(*) " +
                    "from kt_download_files where " +
                    "kf_parse_status is null and ((kf_archive_deleted <> 'E' AND kf_archive_deleted <> 'B') OR kf_archive_deleted is null) and" +
                    " (kf_data_source = a.kf_data_source) and (KF_SITE_CODE = @SiteCode OR KF_SITE_CODE IS NULL)" 
                    + ") as NewFileCount," +
                    "(select " +
                     "max(kf_evaluation_date) as Max_Evaluation_date " +
                     "from kt_download_files where " +
                     "(kf_data_source = a.kf_data_source) and (KF_SITE_CODE = @SiteCode OR KF_SITE_CODE IS NULL ) and (UPPER(kf_archive_status) <> 'DELETED' or kf_archive_status is null)" 
                    + ") as LastEvaluationDate," +
                    "(select" +
                    " min(kf_file_ifsdate) as Min_IFS_Date" +
                    " from kt_download_files where" +
                    " (kf_data_source = a.kf_data_source) and ((kf_archive_deleted <> 'E' AND kf_archive_deleted <> 'B') OR kf_archive_deleted is null) and " +
                    "(UPPER(kf_evaluation_status) <> 'SUCCESS' or kf_evaluation_status is null) and " +
                    "(UPPER(kf_evaluation_status) <> 'DELETED' or kf_evaluation_status is null) and " +
                    "(UPPER(kf_evaluation_status) <> 'FAILURE' or kf_evaluation_status is null) and " +
                    "(UPPER(kf_validation_status) <> 'FAILURE' or kf_validation_status is null) and " +
                    "(UPPER(kf_parse_status) <> 'FAILURE' or kf_parse_status is null) and " +
                    "(UPPER(kf_parse_status) <> 'ERROR' or kf_parse_status is null) and " +
                    "(UPPER(kf_evaluation_status) <> 'ERROR' or kf_evaluation_status is null) and " +
                    "(UPPER(kf_validation_status) <> 'ERROR' or kf_validation_status is null) and " +
                    "(KF_SITE_CODE = @SiteCode OR KF_SITE_CODE IS NULL )" +
                    ") as OldestFileDate" +
                    " from kt_download_files a " +
                    "WHERE (KF_SITE_CODE = @SiteCode OR KF_SITE_CODE IS NULL ) and " +
                    "( kf_file_format='E' or kf_file_format='B') " +
                    "group by kf_data_source , kf_parse_status,kf_file_ifsdate,kf_evaluation_date";

                Logger.GetInstance().Log("Query = " + strQuery, "GetEvalImportWizardMainSummary", "DBImportWizard");

                myCommand = new SqlCommand(strQuery, mySqlConnection);
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = strQuery;

                // The adapter builds its own SelectCommand from the same text and connection. The
                // parameter is added to that command, which is the one Fill runs.
                m_daFileList = new SqlDataAdapter(strQuery, mySqlConnection);
                m_daFileList.SelectCommand.Parameters.AddWithValue("@SiteCode", inSiteCode.ToString());
                m_daFileList.Fill(ds, "KT_DOWNLOAD_FILES");

                return ds;
            }
            catch (SqlException se)
            {
                Logger.GetInstance().Log("Error : " + se.Message, "GetEvalImportWizardMainSummary", "DBImportWizard");
                return ds;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error : " + e.Message, "GetEvalImportWizardMainSummary", "DBImportWizard");
                return ds;
            }
        }

        /// <summary>
        /// Clears inFiles, fills its KT_DOWNLOAD_FILES table with the evaluation-view list for one
        /// source at one site, and returns 0, or -601 after logging. DC and VU cover formats B and
        /// E. Any other value, null included, takes the SV branch, which covers format E only and
        /// has no deleted-flag filter. Each branch reads its own IncludSucc flag, converted as in
        /// GetArchiveFilesList, to decide whether files with evaluation SUCCESS stay listed.
        /// </summary>
        public int GetFilesList(string instrFileSource,string instrSiteCode, ref DataSet inFiles)
        {
            string strQuery = null;
            
            try
            {
                SqlConnection mySqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                if (instrFileSource == "DC")
                {
                    String includeSucc = "SELECT KF_PARAM_VALUE from KT_PARAM_SETTINGS WHERE KF_PARAM_NAME='DCIncludSucc'";
                    SqlCommand myCommand1 = new SqlCommand(includeSucc, mySqlConnection);
                    myCommand1.CommandType = CommandType.Text;
                    myCommand1.CommandText = includeSucc;


                    bool IsChecked = Convert.ToBoolean(myCommand1.ExecuteScalar());

                    // When true, files with deleted flag E or B are dropped and names come from
                    // KT_DRIVER. When false, evaluation SUCCESS is dropped too, the name columns
                    // come from KT_DCFILE_DETAIL, and KT_DRIVER is not joined.
                    if (IsChecked)
                    {
                        strQuery = "SELECT dr.KF_SUR_NM,dr.KF_FOR_NM,dc.KF_DRIVERCARD_NO,df.KF_ORIGINAL_FILENAME,dc.KF_LASTDOWNLOAD_DATE," +
                            "dc.KF_FIRSTACTIVITYDATE,dc.KF_LAST_ACTIVITYDATE,df.KF_EVALUATION_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE" +
                            ",df.KF_FILE_FORMAT,df.KF_ARCHIVE_STATUS,df.KF_PROCESS_FLAG,df.KF_ARCHIVE_DELETED,df.KF_FILE_IFSDATE,KF_IS_RUSSIAN_FILE"
                            + " FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_DCFILE_DETAIL dc ON df.KF_DOWNLOAD_ID = dc.KF_DOWNLOAD_ID LEFT JOIN KT_DRIVER dr ON dc.KF_DRV_CODE = dr.KF_DRV_CODE "
                            + "WHERE (df.KF_DATA_SOURCE = 'DC') AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_FILE_FORMAT = 'B' or df.KF_FILE_FORMAT = 'E')" +
                            " AND (df.KF_ARCHIVE_DELETED IS NULL OR (df.KF_ARCHIVE_DELETED <> 'E' AND df.KF_ARCHIVE_DELETED <> 'B'))" +
                            " ORDER BY dc.KF_LASTDOWNLOAD_DATE desc,df.KF_DOWNLOAD_ID";
                    }
                    else
                    {
                        strQuery = "SELECT dc.KF_SUR_NM,dc.KF_FOR_NM,dc.KF_DRIVERCARD_NO,df.KF_ORIGINAL_FILENAME,dc.KF_LASTDOWNLOAD_DATE," +
                            "dc.KF_FIRSTACTIVITYDATE,dc.KF_LAST_ACTIVITYDATE,df.KF_EVALUATION_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE" +
                            ",df.KF_FILE_FORMAT,df.KF_ARCHIVE_STATUS,df.KF_PROCESS_FLAG,df.KF_ARCHIVE_DELETED,df.KF_FILE_IFSDATE,KF_IS_RUSSIAN_FILE"
                            + " FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_DCFILE_DETAIL dc ON df.KF_DOWNLOAD_ID = dc.KF_DOWNLOAD_ID "
                            + "where df.KF_DATA_SOURCE = 'DC' AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_FILE_FORMAT = 'B' or df.KF_FILE_FORMAT = 'E') " +
                            " AND (df.KF_ARCHIVE_DELETED IS NULL OR (df.KF_ARCHIVE_DELETED <> 'E' AND df.KF_ARCHIVE_DELETED <> 'B')) AND (UPPER(KF_EVALUATION_STATUS) <> 'SUCCESS' OR KF_EVALUATION_STATUS IS NULL)" +
                            " ORDER BY dc.KF_LASTDOWNLOAD_DATE desc,df.KF_DOWNLOAD_ID ";
                    }
                }
                else if (instrFileSource == "VU")
                {
                    // The two VU texts differ only in the SUCCESS test. Files with no VU detail
                    // row sort last, and rows sharing a download date have no fixed order.
                    String includeSucc = "SELECT KF_PARAM_VALUE from KT_PARAM_SETTINGS WHERE KF_PARAM_NAME='VUIncludSucc'";
                    SqlCommand myCommand1 = new SqlCommand(includeSucc, mySqlConnection);
                    myCommand1.CommandType = CommandType.Text;
                    myCommand1.CommandText = includeSucc;


                    bool IsChecked = Convert.ToBoolean(myCommand1.ExecuteScalar());
                    if (IsChecked)
                    {


                        strQuery = "SELECT vu.KF_VEH_REG_NO, df.KF_ORIGINAL_FILENAME,vu.KF_LASTDOWNLOAD_DATE,vu.KF_SPEED_BLOCK,vu.KF_EVENTFAULT_BLOCK,vu.KF_ACTIVITY_BLOCK," +
                                "df.KF_EVALUATION_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE," +
                                "df.KF_FILE_FORMAT,df.KF_ARCHIVE_STATUS,df.KF_PROCESS_FLAG,df.KF_ARCHIVE_DELETED,df.KF_FILE_IFSDATE,KF_IS_RUSSIAN_FILE"
                            + " FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_VUFILE_DETAIL vu ON df.KF_DOWNLOAD_ID = vu.KF_DOWNLOAD_ID "
                            + "where df.KF_DATA_SOURCE = 'VU' AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_FILE_FORMAT = 'B' or df.KF_FILE_FORMAT = 'E')" +
                            " AND (df.KF_ARCHIVE_DELETED IS NULL OR (df.KF_ARCHIVE_DELETED <> 'E' AND df.KF_ARCHIVE_DELETED <> 'B'))" +
                            " ORDER BY vu.KF_LASTDOWNLOAD_DATE desc ";
                    }
                    else
                    {
                        strQuery = "SELECT vu.KF_VEH_REG_NO, df.KF_ORIGINAL_FILENAME,vu.KF_LASTDOWNLOAD_DATE,vu.KF_SPEED_BLOCK,vu.KF_EVENTFAULT_BLOCK,vu.KF_ACTIVITY_BLOCK," +
                               "df.KF_EVALUATION_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE," +
                               "df.KF_FILE_FORMAT,df.KF_ARCHIVE_STATUS,df.KF_PROCESS_FLAG,df.KF_ARCHIVE_DELETED,df.KF_FILE_IFSDATE,KF_IS_RUSSIAN_FILE"
                            + " FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_VUFILE_DETAIL vu ON df.KF_DOWNLOAD_ID = vu.KF_DOWNLOAD_ID "
                            + "where df.KF_DATA_SOURCE = 'VU' AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_FILE_FORMAT = 'B' or df.KF_FILE_FORMAT = 'E')" +
                            " AND (df.KF_ARCHIVE_DELETED IS NULL OR (df.KF_ARCHIVE_DELETED <> 'E' AND df.KF_ARCHIVE_DELETED <> 'B')) AND (UPPER(df.KF_EVALUATION_STATUS) <> 'SUCCESS' OR df.KF_EVALUATION_STATUS IS NULL)" +
                            " ORDER BY vu.KF_LASTDOWNLOAD_DATE desc";

                    }
                }
                else
                {
                    // This branch takes every source other than DC or VU, so an unknown source
                    // yields the SV list, driven by the SVIncludSucc flag, rather than an error.
                    String includeSucc = "SELECT KF_PARAM_VALUE from KT_PARAM_SETTINGS WHERE KF_PARAM_NAME='SVIncludSucc'";
                    SqlCommand myCommand1 = new SqlCommand(includeSucc, mySqlConnection);
                    myCommand1.CommandType = CommandType.Text;
                    myCommand1.CommandText = includeSucc;


                    bool IsChecked = Convert.ToBoolean(myCommand1.ExecuteScalar());
                    if (IsChecked)
                    {
                        // SV rows carry fewer columns: no archive status, no deleted flag and no
                        // speed, event or activity blocks.
                        strQuery = "SELECT sv.KF_VEH_REG_NO,df.KF_ORIGINAL_FILENAME,sv.KF_LASTDOWNLOAD_DATE," +
                             "df.KF_EVALUATION_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE" +
                             ",df.KF_FILE_FORMAT,df.KF_PROCESS_FLAG,df.KF_FILE_IFSDATE,KF_IS_RUSSIAN_FILE"
                         + " FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_SVFILE_DETAIL sv ON df.KF_DOWNLOAD_ID = sv.KF_DOWNLOAD_ID "
                         + "where df.KF_DATA_SOURCE = 'SV' AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_FILE_FORMAT = 'E') " +
                         "ORDER BY sv.KF_LASTDOWNLOAD_DATE desc";
                    }
                    else
                    {
                        strQuery = "SELECT sv.KF_VEH_REG_NO,df.KF_ORIGINAL_FILENAME,sv.KF_LASTDOWNLOAD_DATE," +
                            "df.KF_EVALUATION_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE" +
                            ",df.KF_FILE_FORMAT,df.KF_PROCESS_FLAG,df.KF_FILE_IFSDATE,KF_IS_RUSSIAN_FILE"
                        + " FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_SVFILE_DETAIL sv ON df.KF_DOWNLOAD_ID = sv.KF_DOWNLOAD_ID "
                        + "where df.KF_DATA_SOURCE = 'SV' AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_FILE_FORMAT = 'E') and (UPPER(df.KF_EVALUATION_STATUS) <> 'SUCCESS' or df.KF_EVALUATION_STATUS is null)" +
                        " ORDER BY sv.KF_LASTDOWNLOAD_DATE desc";

                    }

                }
                Logger.GetInstance().Log("Query = " + strQuery, "GetFilesList", "DBImportWizard");

                m_daFileList = new SqlDataAdapter(strQuery, mySqlConnection);
                m_daFileList.SelectCommand.Parameters.AddWithValue("@SiteCode", instrSiteCode);
                // Clear empties the rows of every table in inFiles, not only KT_DOWNLOAD_FILES, so
                // the fill replaces the previous list rather than appending to it. A null inFiles
                // throws here and returns -601.
                inFiles.Clear();
                m_daFileList.Fill(inFiles, "KT_DOWNLOAD_FILES");


                return 0;
            }
            catch (SqlException se)
            {
                Logger.GetInstance().Log("Error : " + se.Message, "GetFilesList", "DBImportWizard");
                return -601;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error : " + e.Message, "GetFilesList", "DBImportWizard");
                return -601;
            }
        }
    }

}
