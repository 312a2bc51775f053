/*
 * Reads and updates import-wizard data in the company SQL Server database through connections from
 * DBConn. Most methods catch exceptions, log them, and return a negative status code or null
 * instead of throwing. ShiftOffendingChart resolves one offending chart inside a single
 * transaction: a concurrency check on the download record, three helper calls that share a DataSet
 * and the transaction, an audit entry, deletion of the offending row, and status updates. The
 * other methods are independent queries or updates. GetIWSummaryCounts and GetCommonFileList both
 * assign the m_daFileList adapter field, so each call replaces the adapter left by the other.
 */
using System; 
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Windows.Forms;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer {
     // Descrition: This class is used to read and Write the Data in Database related to Import Wizard
		
	public partial class DBImportWizard
	{
        /// <summary>
        /// Returns 0 after committing. It returns -632 when the download's update date no longer
        /// matches dtCurrDate, -635 when ShiftChart returns it, and -630 for any other failure,
        /// each after a rollback. On every path inside the try block, the method itself ends the
        /// transaction with Commit or Rollback, so a transaction passed in through intransSQL is
        /// finished when the call returns. The offending-chart dates and times are passed unchanged
        /// to GetOffendingChartDetailsGraph.
        /// </summary>
        public int ShiftOffendingChart(int iChartCodeOffending,int iDownloadID,int iImportID,DateTime dtCurrDate,int iShiftDuration,string strShftDirection,
                                        ref SqlTransaction intransSQL,string strOffendChrtStartDate,int intChartStartTime,string strOffendChrtEndDate,int intChartEndTime,
                                        bool inblnIsShiftReqd)
        {            
            // A transaction is opened here only when none is supplied, and outside the try block,
            // so failing to get a connection or begin the transaction reaches the caller instead
            // of becoming -630.
            SqlTransaction sqlTransaction = null;
            if(intransSQL == null)
            {
                SqlConnection sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");                                
                sqlTransaction = sqlConn.BeginTransaction();
            }
            else
                sqlTransaction = intransSQL;
            try
            {
                //check for concurrency
                string ConcurStr = @"SELECT KF_UPDATE_DATE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + iDownloadID;
                // One command object is reused for every later statement; it must carry the
                // transaction because ADO.NET rejects commands on a connection with a pending
                // local transaction unless they enlist in it.
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Transaction = sqlTransaction;
                sqlCommand.Connection = sqlTransaction.Connection;
                sqlCommand.CommandText = ConcurStr;
                Logger.GetInstance().Log(sqlCommand.CommandText,"ShiftOffendingChart","DBImportWizard.cs");
                // If no download row matches, ExecuteScalar returns null and ToString throws, so
                // the catch block rolls back and returns -630.
                DateTime dtConDate = Convert.ToDateTime(sqlCommand.ExecuteScalar().ToString());
                // Optimistic concurrency: dtCurrDate is expected to be the KF_UPDATE_DATE the
                // caller read earlier, and any later change to that row makes them differ, so
                // nothing is written and -632 is returned.
                if(dtCurrDate != dtConDate)
                {
                    if (sqlTransaction != null) sqlTransaction.Rollback();
                    return -632;
                }
                
                DataSet dsChartDetails = new DataSet();
                
                Logger.GetInstance().Log("Calling GetOffendingChartDetailsGraph","ShiftOffendingChart", "DBImportWizard.cs");
                // The helper fills dsChartDetails and receives the shared transaction by
                // reference; any non-zero result ends in a rollback with -630.
                int iReturn = GetOffendingChartDetailsGraph(iChartCodeOffending,ref dsChartDetails,ref sqlTransaction,strOffendChrtStartDate,intChartStartTime,strOffendChrtEndDate,intChartEndTime);
                
                if(iReturn == 0)
                {
                    // When no shift is required, iReturn keeps the 0 from the previous step, so
                    // the transfer below still runs on the data set as loaded.
                    if(inblnIsShiftReqd)
                    {
                        Logger.GetInstance().Log("Calling ShiftChart ","ShiftOffendingChart","DBImportWizard.cs");
                        iReturn = ShiftChart(iChartCodeOffending,iShiftDuration,strShftDirection,"Offending",ref dsChartDetails,ref sqlTransaction);
                    }
                    if(iReturn == 0)
                    {
                        Logger.GetInstance().Log("Calling TransferOffendingChartData ","ShiftOffendingChart","DBImportWizard.cs");
                        // The transfer works on the same DataSet that the earlier steps filled or
                        // shifted; a non-zero result rolls back with -630.
                        iReturn = TransferOffendingChartData(iChartCodeOffending,ref dsChartDetails,ref sqlTransaction);                        
                        if(iReturn == 0)
                        {
                            // Seconds since midnight for the audit time column, e.g. 14:05:30
                            // gives 14*3600 + 5*60 + 30 = 50730.
                            long currtime = DateTime.Now.Hour * 3600 +  DateTime.Now.Minute * 60 + DateTime.Now.Second;
                            sqlCommand.CommandText = "select kf_audit_desc from KT_CHART_AUDIT_TYPES where kf_audit_code =5";
                            Logger.GetInstance().Log(sqlCommand.CommandText,"ShiftExistingChart","DBImportWizard.cs");
                            string AuditStr = Convert.ToString(sqlCommand.ExecuteScalar());

                            sqlCommand.CommandText = "select KF_CHART_OFS_PD from KT_CHART_DRIVER_VEHICLE where KF_CHART_CODE ="+iChartCodeOffending+"";

                            Logger.GetInstance().Log(sqlCommand.CommandText,"ShiftExistingChart","DBImportWizard.cs");
                            object objOffDirection = sqlCommand.ExecuteScalar();
                            // ExecuteScalar gives DBNull for a NULL column and null when no chart
                            // row exists; Convert.ToInt32 maps null to 0, so both cases end as 0
                            // and no audit row is written.
                            int iOffDirection = (objOffDirection == DBNull.Value) ? 0 : Convert.ToInt32(objOffDirection);
                            if(iOffDirection != 0 )
                            {
                                // Today's date is sent as dd/MM/yyyy and converted with SQL Server
                                // style 103, which reads that day-first layout whatever the
                                // server's language setting. Every "X" in the audit text becomes
                                // the offset, e.g. an offset of 2 turns "X" into "2". Quotes in
                                // the user code are doubled to keep them inside the N'' literal.
                                sqlCommand.CommandText = 
                                    "insert into KT_CHART_AUDIT (KF_CHART_CODE, KF_OPER_DATE, KF_OPER_TM, KF_OPER_DESC, KF_UPDATE_USER) " +
                                    "values (" + iChartCodeOffending + ",convert(datetime,'" + DateTime.Now.Date.ToString("dd/MM/yyyy")  + "',103), " + currtime +", '"+AuditStr.Replace("X",iOffDirection.ToString()) +"', N'" + Globals.UserCode.Replace("'","''") + "')";
                                
                                Logger.GetInstance().Log(sqlCommand.CommandText,"ShiftExistingChart","DBImportWizard.cs");

                                // The insert's row count is not checked; iReturn is overwritten by
                                // the delete below.
                                iReturn =  sqlCommand.ExecuteNonQuery();
                            }                            
                            
                            string strQry = "delete from KT_OFFENDCHART_DRIVER_VEHICLE where KF_CHART_CODE = " + iChartCodeOffending;
                            sqlCommand.CommandText = strQry;
                            Logger.GetInstance().Log(sqlCommand.CommandText,"ShiftOffendingChart","DBImportWizard.cs");
                            // The delete must remove at least one row; otherwise everything done
                            // in this transaction, including the transfer and audit entry, is
                            // rolled back with -630.
                            iReturn = sqlCommand.ExecuteNonQuery();
                            if (iReturn > 0) 
                            {
                                // Marks this download's import audit-log entry as Resolved and
                                // stamps the user and server time.
                                sqlCommand.CommandText = 
                                    @"UPDATE KT_IMPORT_AUDITLOG SET KF_MESSAGE_TYPE = 'Resolved'," +
                                    @"KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "'," +
                                    @"KF_UPDATE_DATE = GetDate() " +                
                                    @"WHERE KF_DOWNLOAD_ID = " + iDownloadID + " AND KF_IMPORT_ID = " + iImportID;

                                Logger.GetInstance().Log(sqlCommand.CommandText,"ShiftOffendingChart","DBImportWizard.cs");
                                iReturn = sqlCommand.ExecuteNonQuery();

                                // For an UPDATE, ExecuteNonQuery returns the number of rows
                                // changed, so this test also passes when no audit-log entry
                                // matched.
                                if (iReturn >= 0)
                                {
                                    // Counts conflicts still open for the whole download,
                                    // case-insensitively. Only when none remain is the file's
                                    // evaluation status set to Success; otherwise the commit
                                    // leaves that status unchanged.
                                    sqlCommand.CommandText = 
                                        @"SELECT COUNT(*) from KT_IMPORT_AUDITLOG " +
                                        @"WHERE KF_DOWNLOAD_ID = " + iDownloadID + " AND UPPER(KF_MESSAGE_TYPE) = 'CONFLICT'";
                                    Logger.GetInstance().Log(sqlCommand.CommandText,"ShiftOffendingChart","DBImportWizard.cs");
                                    int iCount = Convert.ToInt32(sqlCommand.ExecuteScalar());
                                    if (iCount == 0)
                                    {
                                        sqlCommand.CommandText = 
                                            @"UPDATE KT_DOWNLOAD_FILES SET KF_EVALUATION_STATUS = 'Success'," +
                                            @"KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + "'," +
                                            @"KF_UPDATE_DATE = GetDate() " +
                                            @"WHERE KF_DOWNLOAD_ID = " + iDownloadID;
                                        Logger.GetInstance().Log(sqlCommand.CommandText,"ShiftOffendingChart","DBImportWizard.cs");
                                        iReturn = sqlCommand.ExecuteNonQuery();
                                        if (iReturn >= 0)
                                        {
                                            sqlTransaction.Commit();
                                            return 0;
                                        }
                                        else
                                        {
                                            sqlTransaction.Rollback(); 
                                            return -630;
                                        }
                                    }
                                    else
                                    {
                                        sqlTransaction.Commit();
                                        return 0;
                                    }
                                }
                                else
                                {
                                    sqlTransaction.Rollback();
                                    return -630;
                                }
                            }
                            else
                            {
                                sqlTransaction.Rollback();
                                return -630;
                            }
                        }
                        else
                        {
                            sqlTransaction.Rollback();                            
                            return -630;
                        }
                    }
                    else if (iReturn == -635)
                    {
                        // ShiftChart's -635 is passed through unchanged so the caller can tell it
                        // apart from the general -630.
                        sqlTransaction.Rollback();
                        return -635;
                    }
                    else
                    {
                        sqlTransaction.Rollback();
                        return -630;
                    }
                }
                else
                {
                    sqlTransaction.Rollback();
                    return -630;
                }
            }
            catch(Exception ex)
            {
                // Any exception in the try block, including one thrown inside the helper calls,
                // ends here with a rollback and -630.
                Logger.GetInstance().Log("Error: "+ ex.Message, "ShiftOffendingChart","DBImportWizard");
                if (sqlTransaction != null) sqlTransaction.Rollback();
                return -630;
            }
        }
        // Method to check for the Conflict type
        public int CheckConflictType(int inintDownloadID)
		{
			// SqlConnection for DB transaction
			SqlConnection sqlConnection;
            
			try
			{
				sqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// Counts the download's Conflict or Error rows, matched case-insensitively. It
				// excludes rows whose KF_MESSAGE_CODE equals the CASE value: 100 for source DC,
				// 200 for VU, 0 otherwise. A DC row with code 100 is skipped, but a VU row with
				// code 100 is counted. Rows with a NULL code are also dropped, because the <> test
				// is unknown for NULL.
				string strSelectQuery = @"SELECT COUNT(KF_DOWNLOAD_ID) FROM KT_IMPORT_AUDITLOG " + 
                    @"WHERE (KF_DOWNLOAD_ID = " + inintDownloadID.ToString() + @") AND (upper(KF_MESSAGE_TYPE) = upper('Conflict') or " +
                    @"(upper(KF_MESSAGE_TYPE) = upper('Error'))) " +
                    @"AND (KF_MESSAGE_CODE <>(case when(KF_DATA_SOURCE ='DC') then(100) else(case when(KF_DATA_SOURCE = 'VU') then(200) else(0) end) end))";
				
				Logger.GetInstance().Log("Query = " + strSelectQuery, "CheckConflictType","DBImportWizard");				
				SqlCommand sqlCommand = new SqlCommand(strSelectQuery,sqlConnection);                
 
				// Callers get a count of 0 or more, or -624 on failure. Convert.ToInt16 throws
				// OverflowException above 32767, which the general catch also turns into -624.
				return Convert.ToInt16(sqlCommand.ExecuteScalar());
			}
			catch (SqlException dbexpSQLDB)
			{
				Logger.GetInstance().Log("Error : " + dbexpSQLDB.Message, "CheckConflictType", "DBImportWizard");				
				return -624;
			}
			
			catch (Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message, "CheckConflictType", "DBImportWizard");				
				return -624;
			}
			
		}

        /// <summary>
        /// Returns surname and forename joined by a comma with no space. There is no try/catch, so
        /// connection and query errors reach the caller.
        /// </summary>
        public string GetDriverName(int inintDriverCode)
        {
            SqlConnection sqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
            SqlCommand sqlCommand ;
            string strQry = "SELECT KF_SUR_NM + ',' + KF_FOR_NM FROM KT_DRIVER WHERE KF_DRV_CODE = " + inintDriverCode.ToString();            
            sqlCommand = new SqlCommand(strQry,sqlConnection);
            sqlCommand.CommandType = CommandType.Text;
            sqlCommand.CommandText = strQry;                                
            return Convert.ToString(sqlCommand.ExecuteScalar());
        }

        public int GetTISServiceStatus()
        {
            SqlCommand sqlCommand = null;
            try
            {
                // SqlConnection for DB transaction
                SqlConnection sqlConnection;
            
                Logger.GetInstance().Log("Getting Connection","GetTISServiceStatus","DBImportWizard.cs");
                sqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                sqlCommand= new SqlCommand("SP_TISServiceStatus",sqlConnection);
                
                sqlCommand.CommandType = CommandType.StoredProcedure;
                
                SqlParameter retStatusCode = sqlCommand.Parameters.Add("@RetStatusCode",SqlDbType.Int);
                retStatusCode.Direction = ParameterDirection.Output;
                
                
                sqlCommand.ExecuteNonQuery();
                // If the procedure leaves the output NULL, Value is DBNull and Convert.ToInt32
                // throws InvalidCastException, which the general catch turns into -1.
                return Convert.ToInt32(sqlCommand.Parameters["@RetStatusCode"].Value);
            }
            catch (SqlException dbexpSQLDB)
            {
                Logger.GetInstance().Log(dbexpSQLDB.Message, "GetTISServiceStatus","DBImportWizard");
                Exception exp = dbexpSQLDB.InnerException;
                while (exp != null)
                {
                    Logger.GetInstance().Log(exp.Message, "GetTISServiceStatus","DBImportWizard");
                    exp = exp.InnerException;
                }
                return dbexpSQLDB.Number;
            }
            catch(Exception exp)
            {
                Logger.GetInstance().Log(exp.Message, "GetTISServiceStatus","DBImportWizard");
                Exception exp1 = exp.InnerException;
                while (exp1 != null)
                {
                    Logger.GetInstance().Log(exp1.Message, "GetTISServiceStatus","DBImportWizard");
                    exp1 = exp1.InnerException;
                }
                return -1;
            }
            finally
            {
                // Only the command is disposed; this method does not close the connection.
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
        }
		/// <summary>
		/// this method get the import wizard summary counts for inSiteCode.
		///  returns count of Parse failure files, Multiple files and conflict files.
		/// </summary>
		/// <param name="inSiteCode">Site Code to filter files</param>
		/// <returns>dataset containing required counts</returns>
		public DataSet GetIWSummaryCounts(int inSiteCode)
		{
			SqlCommand sqlCommandDB;            
			DataSet data = new DataSet();
			try
			{
				SqlConnection sqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                
                // Every selected column depends only on a.kf_data_source, so the GROUP BY yields
                // several identical rows per source and DISTINCT collapses them to one row per
                // data source. Each correlated subquery keeps rows whose KF_SITE_CODE equals
                // inSiteCode or is NULL, so files without a site count for every site. The "<>
                // value OR IS NULL" pairs are needed because comparing NULL is unknown in SQL and
                // would drop rows with no status or flag.
                string strSelectQuery = @"select distinct " +
                    @"a.kf_data_source," + //DataSource
                    @"(select Count(*)  from kt_download_files where UPPER(kf_parse_status) = 'FAILURE' and " +
                    @"(kf_data_source = a.kf_data_source) and (kf_archive_deleted <> 'B' OR kf_archive_deleted is null) and (KF_SITE_CODE = " + inSiteCode + " OR KF_SITE_CODE IS NULL)) as ParseFailCount," + //parse count
                    @"(select Count(*) from kt_download_files where " +
                    @"(UPPER(kf_validation_status) = 'CONFLICT' or UPPER(kf_evaluation_status)='CONFLICT' or UPPER(kf_archive_status)='CONFLICT') and (kf_data_source = a.kf_data_source) and (kf_archive_deleted <> 'B' OR " +
                    @"kf_archive_deleted is null) and (KF_SITE_CODE = " + inSiteCode + " OR KF_SITE_CODE IS NULL) and (UPPER(kf_archive_status) <> 'DELETED' or kf_archive_status is null))as EvalConflictCount ," + //multiple file count
                    @"(select Count(*) from kt_download_files where kf_parse_status is null and (kf_archive_deleted <> 'B' OR kf_archive_deleted is null) and (kf_data_source = a.kf_data_source) and (KF_SITE_CODE = " + inSiteCode + " OR KF_SITE_CODE IS NULL )) as NewFileCount," + //newly downloaded count
                    @"(select max(kf_evaluation_date) as Max_Evaluation_date from kt_download_files where (kf_data_source = a.kf_data_source) and (KF_SITE_CODE = " + inSiteCode + " OR KF_SITE_CODE IS NULL ) and (UPPER(kf_archive_status) <> 'DELETED' or kf_archive_status is null)) as LastEvaluationDate,"+//last evaluation Date
                    @"(select min(kf_file_ifsdate) as Min_IFS_Date from kt_download_files where (kf_data_source = a.kf_data_source) and ((kf_archive_deleted <> 'E' "+
                        @"and kf_archive_deleted <> 'B') OR kf_archive_deleted is null) and (UPPER(kf_evaluation_status) <> 'SUCCESS' or kf_evaluation_status is null) and " +
                    @"(UPPER(kf_Evaluation_status) <> 'DELETED' or kf_Evaluation_status is null) and (UPPER(kf_Evaluation_status) <> 'FAILURE' or kf_Evaluation_status is null) and " +                        
                    @"(UPPER(kf_evaluation_status) <> 'FAILURE' or kf_evaluation_status is null) and (UPPER(kf_validation_status) <> 'FAILURE' or kf_validation_status is null) and (UPPER(kf_parse_status) <> 'FAILURE'" +
                        @" or kf_parse_status is null) and  (UPPER(kf_parse_status) <> 'ERROR' or kf_parse_status is null) and (UPPER(kf_evaluation_status) <> 'ERROR' " +
                        @"or kf_evaluation_status is null) and (UPPER(kf_validation_status) <> 'ERROR' or kf_validation_status is null) and (KF_SITE_CODE = " + inSiteCode + " OR KF_SITE_CODE IS NULL )) as EvalOldestFileDate,"+//Min if date to be used to find the oldest file awaiting evaluation
                    @"(select max(kf_archive_date) as Max_Archive_date from kt_download_files where kf_data_source = a.kf_data_source and  kf_file_format='B' and (KF_SITE_CODE = " + inSiteCode + " OR KF_SITE_CODE IS NULL ) and (UPPER(kf_archive_status) <> 'DELETED' or kf_archive_status is null)) as LastArchiveDate,"+//last archive Date
                    @"(select min(kf_file_ifsdate) as Min_IFS_Date from kt_download_files where (kf_data_source = a.kf_data_source) and (kf_file_format='B') and ((kf_archive_deleted <> 'A' AND kf_archive_deleted <> 'B') OR kf_archive_deleted IS NULL)"+
                        @" and (UPPER(kf_archive_status) <> 'SUCCESS' or kf_archive_status is null) and (UPPER(kf_archive_status) <> 'DUPLICATE' or kf_archive_status is null) and (UPPER(kf_archive_status) <> 'DELETED' or kf_archive_status is null) " +
                        @"and (UPPER(kf_archive_status) <> 'FAILURE' or kf_archive_status is null) and" +
                        @"(UPPER(kf_archive_status) <> 'FAILURE' or kf_archive_status is null)  and (UPPER(kf_validation_status) <> 'FAILURE' or kf_validation_status is null) and (UPPER(kf_parse_status) <> 'FAILURE' or kf_parse_status is null)  " +
                        @"and  (UPPER(kf_parse_status) <> 'ERROR' or kf_parse_status is null) and (UPPER(kf_archive_status) <> 'ERROR' or kf_archive_status is null) and (UPPER(kf_validation_status) <> 'ERROR' or kf_validation_status is null) and " +
                        @"(KF_SITE_CODE = " + inSiteCode + " OR KF_SITE_CODE IS NULL )) as ArchOldestFileDate " +
                    @"from kt_download_files a WHERE (KF_SITE_CODE = " + inSiteCode + " OR KF_SITE_CODE IS NULL ) group by kf_data_source , kf_parse_status,kf_file_ifsdate,kf_evaluation_date";

				// EvalOldestFileDate is the smallest kf_file_ifsdate among files not evaluated
				// successfully and not deleted, failed or errored in any stage. ArchOldestFileDate
				// does the same for archive processing of format 'B' files. Either is NULL when no
				// file passes its filters.
				Logger.GetInstance().Log("Query = " + strSelectQuery, "GetIWSummaryCounts", "DBImportWizard");				
				sqlCommandDB = new SqlCommand(strSelectQuery,sqlConnection);
				sqlCommandDB.CommandType = CommandType.Text;
				sqlCommandDB.CommandText = strSelectQuery;                                
				// The adapter is stored in m_daFileList, replacing whatever adapter an earlier
				// call here or in GetCommonFileList left there.
				m_daFileList = new SqlDataAdapter(strSelectQuery,sqlConnection);				
				// Rows go into a table named KT_DOWNLOAD_FILES in a new DataSet; on any error null
				// is returned instead, so callers must test for null.
				m_daFileList.Fill(data,"KT_DOWNLOAD_FILES");		
				return data;
			}
				         
			catch (SqlException dbexpSQLDB)
			{
				Logger.GetInstance().Log("Error : " + dbexpSQLDB.Message, "GetIWSummaryCounts", "DBImportWizard");				
				return null;
			}
			
			catch (Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message, "GetIWSummaryCounts", "DBImportWizard");				
				return null;
			}
		}
        

		/// <summary>
		/// Gets the list of downloaded files for the Specified Download file Source
		/// (Driver Card/Vehicle Unit/other) and site code.
		/// </summary>
		/// <returns>retrun an int  for success(0) or failure(-601) after operation</returns>
		public int GetCommonFileList(string instrFileSource,string instrSiteCode, 
           ref DataSet inFiles,ref bool blnSuccessOption)
		{
            
			// Returns 0 with inFiles refilled, or -601 on any error. blnSuccessOption receives the
			// KF_PARAM_SETTINGS value for DCIncludSucc, VUIncludSucc or SVIncludSucc, depending on
			// the source.
			string strSelectQuery = null;
			
			try
			{
				SqlConnection sqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				
				// Any source other than "DC" or "VU", including null, takes the SV branch; the
				// comparison is case-sensitive.
				if (instrFileSource == "DC")
				{
                    string sqlQuery = "SELECT KF_PARAM_VALUE from KT_PARAM_SETTINGS WHERE KF_PARAM_NAME='DCIncludSucc'";
                    SqlCommand sqlCommandSucShow = new SqlCommand(sqlQuery,sqlConnection);
                    sqlCommandSucShow.CommandType = CommandType.Text;
                    sqlCommandSucShow.CommandText = sqlQuery;                                
                    // A missing setting row converts to false; a value that does not convert to a
                    // boolean throws and is reported as -601.
                    blnSuccessOption = Convert.ToBoolean(sqlCommandSucShow.ExecuteScalar());
                    // LEFT JOINs keep download rows without card-detail or driver rows, showing
                    // those columns as NULL. Rows are ordered newest last-download first, with
                    // ties broken by download id. For DC and VU the setting only goes back to the
                    // caller.
                    strSelectQuery = @"SELECT dr.KF_SUR_NM,dr.KF_FOR_NM,dc.KF_DRIVERCARD_NO,df.KF_ORIGINAL_FILENAME,dc.KF_LASTDOWNLOAD_DATE," + 
                        @"dc.KF_FIRSTACTIVITYDATE,dc.KF_LAST_ACTIVITYDATE,df.KF_EVALUATION_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID," +
                        @"df.KF_UPDATE_DATE,df.KF_FILE_FORMAT,df.KF_ARCHIVE_STATUS,df.KF_PROCESS_FLAG,df.KF_ARCHIVE_DELETED,df.KF_FILE_IFSDATE, dc.KF_SITE_CODE,KF_IS_RUSSIAN_FILE " + 
						@"FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_DCFILE_DETAIL dc ON df.KF_DOWNLOAD_ID = dc.KF_DOWNLOAD_ID " +
						@"LEFT JOIN KT_DRIVER dr ON dc.KF_DRV_CODE = dr.KF_DRV_CODE " +
                        @"WHERE (df.KF_DATA_SOURCE = 'DC') AND (UPPER(df.KF_ARCHIVE_STATUS) <> 'DELETED' OR df.KF_ARCHIVE_STATUS is null) AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_ARCHIVE_DELETED IS NULL OR df.KF_ARCHIVE_DELETED <> 'B') " +
						@"ORDER BY dc.KF_LASTDOWNLOAD_DATE desc,df.KF_DOWNLOAD_ID";
				}
				else if (instrFileSource == "VU")
				{
                    string sqlQuery = "SELECT KF_PARAM_VALUE from KT_PARAM_SETTINGS WHERE KF_PARAM_NAME='VUIncludSucc'";
                    SqlCommand sqlCommandSucShow = new SqlCommand(sqlQuery,sqlConnection);
                    sqlCommandSucShow.CommandType = CommandType.Text;
                    sqlCommandSucShow.CommandText = sqlQuery;                                
                    blnSuccessOption = Convert.ToBoolean(sqlCommandSucShow.ExecuteScalar());
                    strSelectQuery = @"SELECT vu.KF_VEH_REG_NO, df.KF_ORIGINAL_FILENAME,vu.KF_LASTDOWNLOAD_DATE," +
                        @"vu.KF_SPEED_BLOCK,vu.KF_EVENTFAULT_BLOCK,vu.KF_ACTIVITY_BLOCK,df.KF_EVALUATION_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE,df.KF_FILE_FORMAT,df.KF_ARCHIVE_STATUS,df.KF_PROCESS_FLAG,df.KF_ARCHIVE_DELETED,df.KF_FILE_IFSDATE, vu.KF_SITE_CODE,KF_IS_RUSSIAN_FILE " +
                        @"FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_VUFILE_DETAIL vu ON df.KF_DOWNLOAD_ID = vu.KF_DOWNLOAD_ID where df.KF_DATA_SOURCE = 'VU' AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_ARCHIVE_DELETED IS NULL OR df.KF_ARCHIVE_DELETED <> 'B') " +
                        @"AND (UPPER(df.KF_ARCHIVE_STATUS) <> 'DELETED' OR df.KF_ARCHIVE_STATUS is null) ORDER BY vu.KF_LASTDOWNLOAD_DATE desc ";
				}
				else
				{
                    string sqlQuery = "SELECT KF_PARAM_VALUE from KT_PARAM_SETTINGS WHERE KF_PARAM_NAME='SVIncludSucc'";
                    SqlCommand sqlCommandSucShow = new SqlCommand(sqlQuery,sqlConnection);
                    sqlCommandSucShow.CommandType = CommandType.Text;
                    sqlCommandSucShow.CommandText = sqlQuery;                                
                    blnSuccessOption = Convert.ToBoolean(sqlCommandSucShow.ExecuteScalar());
                    // Only for SV does the setting change the query: when false, files with
                    // evaluation status SUCCESS are excluded. Both variants list only format 'E'
                    // files.
                    if(blnSuccessOption)
                    {
                        strSelectQuery = @"SELECT sv.KF_VEH_REG_NO,df.KF_ORIGINAL_FILENAME,sv.KF_LASTDOWNLOAD_DATE,df.KF_EVALUATION_STATUS,df.KF_PARSE_STATUS," +
                            @"df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE,df.KF_FILE_FORMAT,df.KF_PROCESS_FLAG,KF_FILE_IFSDATE,KF_IS_RUSSIAN_FILE " +
                            @"FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_SVFILE_DETAIL sv ON df.KF_DOWNLOAD_ID = sv.KF_DOWNLOAD_ID where df.KF_DATA_SOURCE = 'SV' AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_FILE_FORMAT = 'E') " +
                            @"ORDER BY sv.KF_LASTDOWNLOAD_DATE desc";
                    }
                    else
                        strSelectQuery = @"SELECT sv.KF_VEH_REG_NO,df.KF_ORIGINAL_FILENAME,sv.KF_LASTDOWNLOAD_DATE,df.KF_EVALUATION_STATUS,df.KF_PARSE_STATUS,df.KF_VALIDATION_STATUS,df.KF_DOWNLOAD_ID,df.KF_UPDATE_DATE,df.KF_FILE_FORMAT,df.KF_PROCESS_FLAG,KF_FILE_IFSDATE,KF_IS_RUSSIAN_FILE " +
                            @"FROM KT_DOWNLOAD_FILES df LEFT JOIN KT_SVFILE_DETAIL sv ON df.KF_DOWNLOAD_ID = sv.KF_DOWNLOAD_ID where df.KF_DATA_SOURCE = 'SV' AND (df.KF_SITE_CODE = @SiteCode OR df.KF_SITE_CODE IS NULL) AND (df.KF_FILE_FORMAT = 'E') and (UPPER(df.KF_EVALUATION_STATUS) <> 'SUCCESS' or df.KF_EVALUATION_STATUS is null) " +
                            @"ORDER BY sv.KF_LASTDOWNLOAD_DATE desc";
				}
				
				Logger.GetInstance().Log("Query = " + strSelectQuery, "GetFilesList", "DBImportWizard");				
				m_daFileList = new SqlDataAdapter(strSelectQuery,sqlConnection);
				// The site code is bound as the @SiteCode parameter. The queries also match a NULL
				// KF_SITE_CODE, so files without a site appear under every site.
				m_daFileList.SelectCommand.Parameters.AddWithValue("@SiteCode", instrSiteCode);
				// Clear empties every table already in the caller's DataSet, so the list is
				// replaced rather than appended to. A null inFiles throws here and yields -601.
				inFiles.Clear();
				m_daFileList.Fill(inFiles,"KT_DOWNLOAD_FILES");
				return 0;
            }
				         
			catch (SqlException dbexpSQLDB)
			{
				Logger.GetInstance().Log("Error : " + dbexpSQLDB.Message, "GetFilesList", "DBImportWizard");				
				return -601;
			}
			
			catch (Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message, "GetFilesList", "DBImportWizard");				
				return -601;
			}
		}
        /// <summary>
        /// Merges a requested process flag into the file's current one and writes the result. For
        /// format B, an N file takes the requested flag, E added to A or A added to E gives B, and
        /// a request for B always gives B. For format E, only an N file changes, to E, whether E or
        /// B was requested. Any other combination writes nothing and returns 0.
        /// </summary>
        public int UpdateFileProcessFlag(int inintDownloadID,string strOrgProcessFlag,string strNewProcessFlag,string strFileFormat)
        {
            string strProcessFlag = null;
            try
            {
                // Example: format B, current A, requested E matches the A case in the E branch and
                // sets strProcessFlag to B.
                if (strFileFormat == "B")
                {
                    if (strNewProcessFlag == "E")
                    {
                        if (strOrgProcessFlag == "N")
                        {
                            strProcessFlag = "E";
                        }
                        if (strOrgProcessFlag == "A")
                        {
                            strProcessFlag = "B";
                        }
                    }
                    else if (strNewProcessFlag == "A")
                    {
                        if (strOrgProcessFlag == "N")
                        {
                            strProcessFlag = "A";
                        }
                        if (strOrgProcessFlag == "E")
                        {
                            strProcessFlag = "B";
                        }
                    }
                    else if (strNewProcessFlag == "B")
                    {
                        if (strOrgProcessFlag == "N")
                        {
                            strProcessFlag = "B";
                        }
                        if (strOrgProcessFlag == "E")
                        {
                            strProcessFlag = "B";
                        }
                        if (strOrgProcessFlag == "A")
                        {
                            strProcessFlag = "B";
                        }
                    } 
                 }
                else if(strFileFormat == "E") 
                 {
                    if (strNewProcessFlag == "E")
                    {
                        if(strOrgProcessFlag == "N")
                            strProcessFlag = "E";
                    }
                    else if (strNewProcessFlag == "B")
                    {
                        if(strOrgProcessFlag == "N")
                            strProcessFlag = "E";
                    }
                 }
                        
                // On success, the number of updated rows is returned (1 or more). That is distinct
                // from 0 for no change and from -605, returned when no row has this download id or
                // a database error occurs.
                if(strProcessFlag != null)
                {
                    SqlConnection sqlConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                    string strSelectQuery =  @"UPDATE KT_DOWNLOAD_FILES SET KF_PROCESS_FLAG = N'" + strProcessFlag + @"', " +
                        @"KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'","''") + @"'," +
                        @"KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = "+Convert.ToString(inintDownloadID);
				    Logger.GetInstance().Log("Query = " + strSelectQuery, "UpdateFileProcessFlag", "DBImportWizard");				
                    SqlCommand sqlCommandDB = new SqlCommand(strSelectQuery,sqlConnection);
				    int intAffectedRows = sqlCommandDB.ExecuteNonQuery();
				    if(intAffectedRows > 0)
				    {						
					    return intAffectedRows;
				    }
				    else
					    return -605;
                }
                else
                {
                    return 0;
                }
            }
				         
			catch (SqlException dbexpSQLDB)
			{
				Logger.GetInstance().Log("Error : " + dbexpSQLDB.Message, "UpdateFileProcessFlag", "DBImportWizard");				
				return -605;
			}
			
			catch (Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message, "UpdateFileProcessFlag", "DBImportWizard");				
				return -605;
			}
        }
	}
}
