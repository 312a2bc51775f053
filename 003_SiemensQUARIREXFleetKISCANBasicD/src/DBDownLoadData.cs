/*
 * Reads and writes download settings and file records in the company database. Settings are rows
 * of KT_PARAM_SETTINGS and KT_APP_PARAM_SETTINGS, and file records go to KT_DOWNLOAD_FILES,
 * KT_TEMP_DOWNLOAD_FILES and a stored procedure. Every method gets its connection from the shared
 * DBConn instance by key name: CompanyDBSQL, or AdminDBSQL for the account query. No method opens
 * or closes that connection, so commands that execute directly need it open already, while data
 * adapters open and close it themselves when it is closed. Errors are caught, logged through
 * Logger and turned into return values (an SQL error number, a fixed negative code, false or a
 * fallback date), so callers must check results instead of catching. The command fields are
 * overwritten by each call, so one instance holds only the last call's commands.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
 

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Summary description for DBDownLoadData.
	/// </summary>
	public class DBDownLoadData
	{
		/// <summary>
		/// Insert command rebuilt by each insert method and bound to the transaction that method
		/// uses.
		/// </summary>
		private SqlCommand				m_command = null;
		/// <summary>
		/// Command for scalar lookups and the identity read. Each method that uses it replaces it,
		/// so after a call it holds only the last command built.
		/// </summary>
		private SqlCommand				m_commandSQL = null;
		private string					m_UpdateQuerySummmery;
		/// <summary>
		/// Row count of the last insert. A value above zero is what lets an insert commit or report
		/// success.
		/// </summary>
		private int						m_iRetExecuteQry;

		public DBDownLoadData()
		{
		}
		/// <summary>
		/// Loads the code '16' parameter rows with operator code '0' into a new DataSet given back
		/// through dsDownSetVal, as table KT_PARAM_SETTINGS. Returns 0 on success, the SqlException
		/// number on a database error, or -602 on any other error.
		/// </summary>
		public int GetDownloadOption(String strUserID, ref DataSet dsDownSetVal)
		{
			try
			{
				SqlConnection conSQl = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				String strSelQry = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a WHERE a.KF_PARAM_CODE = '16' AND a.KF_OPER_CODE = '0'";
				
				SqlDataAdapter adpGetDownData = new SqlDataAdapter (strSelQry,conSQl);
				// Whatever set the caller passed in is replaced before filling. If the fill then
				// fails, the caller keeps this new, possibly empty set rather than its own.
				dsDownSetVal = new DataSet();

				// FillSchema runs before Fill so the table carries the source's key and column
				// constraints, not just the column names.
				adpGetDownData.FillSchema(dsDownSetVal, SchemaType.Source, "KT_PARAM_SETTINGS");
				adpGetDownData.Fill(dsDownSetVal,"KT_PARAM_SETTINGS");

				return 0;
			}
			catch(SqlException sqlEx)
			{
				Logger.GetInstance().Log("Error :" + sqlEx.Message, "GetDownloadOption","DBDownLoadData");
				return sqlEx.Number;
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message,"GetDownloadOption","DBDownLoadData");
				return -602;
			}
		}
		/// <summary>
		/// Reads the timezone, timezone offset and clock-adjust flag of the current account from
		/// the admin database into the caller's DataSet as table KT_ACCOUNT. The set is not
		/// replaced, so it must exist: a null set makes Fill throw, which ends in the general catch
		/// and -310. A second call on the same set appends the rows again, because no key is
		/// loaded.
		/// </summary>
		public int GetCompanyDetails(ref System.Data.DataSet dataset)
		{
			Logger.GetInstance().Log("Enter Function","GetCompanyDetails","DBDownloadData.cs");
			
			try
			{
				SqlConnection conAdminSQl = DBConn.GetInstance().GetConnection("AdminDBSQL","SQLFlag");
				String sqlQry = "SELECT KF_TIMEZONE,KF_TIMEZONE_OFFSET,KF_ADJUST_CLOCK FROM KT_ACCOUNT where KF_ACCOUNT_ID = @AccountId;";
				SqlDataAdapter dtabadapter = new SqlDataAdapter(sqlQry, conAdminSQl);
				// The account id is sent as a string parameter built from Globals.AccountId, so
				// the value never becomes part of the query text.
				dtabadapter.SelectCommand.Parameters.AddWithValue("@AccountId", Convert.ToString(Globals.AccountId));
				dtabadapter.Fill(dataset, "KT_ACCOUNT");
				return 0; 
			}
			catch(SqlException sqlEx)
			{
				Logger.GetInstance().Log("Error : " + sqlEx.Message,"GetCompanyDetails","DBUtilities.cs");
				return sqlEx.Number;
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message,"GetCompanyDetails","DBUtilities.cs");
				return -310;
			}
		}

        /// <summary>
        /// Returns the highest internal file name recorded for an original file name, skipping rows
        /// marked 'deleted'. Rows with a null archive status still count. MAX compares text, so
        /// 'A9' ranks above 'A10'. With no matching row, MAX yields NULL and Convert.ToString turns
        /// the resulting DBNull into an empty string. Errors also come back as text, either the
        /// SqlException number or "-611", so callers must tell these apart from real names.
        /// </summary>
        public string GetInternalfilename(string originalfilename)
        {
            try
            {
                SqlConnection conSql = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

                string strQry = "select max(KF_INTERNAL_FILENAME)from KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME = @OriginalFileName AND (KF_ARCHIVE_STATUS <> 'deleted' OR KF_ARCHIVE_STATUS IS NULL)";

                m_commandSQL = new SqlCommand(strQry, conSql);
                m_commandSQL.CommandType = CommandType.Text;
                m_commandSQL.CommandText = strQry;
                // ToParamValue turns a null name into an empty string, because a parameter added
                // with a null value counts as not supplied and the command would fail.
                m_commandSQL.Parameters.AddWithValue("@OriginalFileName", ToParamValue(originalfilename));
                return Convert.ToString(m_commandSQL.ExecuteScalar());
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error :" + sqlEx.Message, "GetInternalfilename", "DBDownLoadData");
                return sqlEx.Number.ToString();
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "GetInternalfilename", "DBDownLoadData");
                return "-611";
            }
        }

        /// <summary>
        /// Picks a settings name from the mode and file source, reads that setting's KF_PARAM_VALUE
        /// and converts it to bool. Convert.ToBoolean of a missing row (null) gives false, and a
        /// text other than "True" or "False" throws, is logged and also gives false. So false
        /// covers off, missing and failed alike.
        /// </summary>
        public bool GetProcessOption(string instrmodsub, string instrfilesource)
        {
            try
            {
                string strprocessflag = null;
                // The tests run in order, so "B" or "E" with "DC" or "VU" is matched first, and
                // "SV" reaches the last test whatever the mode is. For example, "E" with "VU"
                // selects VUProcNewVUAuto, and "B" with "SV" selects SVProcNewSVAuto.
                if (instrmodsub == "B" && instrfilesource == "DC")
                    strprocessflag = "ArchDCProcNewDCAuto";
                else if (instrmodsub == "B" && instrfilesource == "VU")
                    strprocessflag = "ArchVUProcNewVUAuto";
                else if (instrmodsub == "E" && instrfilesource == "DC")
                    strprocessflag = "DCProcNewDCAuto";
                else if (instrmodsub == "E" && instrfilesource == "VU")
                    strprocessflag = "VUProcNewVUAuto";
                else if (instrfilesource == "SV")
                    strprocessflag = "SVProcNewSVAuto";

                // When no test matched, strprocessflag stays null and concatenation treats it as
                // empty, so the query searches for an empty name and normally finds no row,
                // returning false.
                SqlConnection connSQL = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQry = "select KF_PARAM_VALUE from KT_PARAM_SETTINGS where KF_PARAM_NAME = '" + strprocessflag + "'";

                m_commandSQL = new SqlCommand(strQry, connSQL);
                m_commandSQL.CommandType = CommandType.Text;
                m_commandSQL.CommandText = strQry;
                return Convert.ToBoolean(m_commandSQL.ExecuteScalar());
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error :" + sqlEx.Message, "GetProcessOption", "DBDownLoadData");
                return false;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "GetProcessOption", "DBDownLoadData");
                return false;
            }
        }



		/// <summary>
		/// Inserts one KT_DOWNLOAD_FILES row in its own transaction, committing on success (returns
		/// 0) and rolling back on any failure (returns -610). arrFileInfo is positional and read by
		/// AddFileInfoParameters: at least 15 entries are needed. A shorter array throws inside the
		/// try, which is caught and rolled back.
		/// </summary>
		public int InsertFileInfo(params string[] arrFileInfo)
		{
			SqlTransaction myTrans = null;
			try
			{
				 string	strQuery = ""; 

				SqlConnection conSQl = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// BeginTransaction needs the shared connection to be open. It makes the insert
				// all-or-nothing, so a failure after this point leaves no partial row.
				myTrans = conSQl.BeginTransaction();
				
				m_command = new SqlCommand();
				m_command.Transaction = myTrans;
				// Taking the connection from the transaction keeps the command and the transaction
				// on the same connection, which SqlCommand requires before it will execute.
				m_command.Connection = myTrans.Connection;

				// Style 120 means the create and last-modify dates must arrive as text like
				// yyyy-mm-dd hh:mi:ss. The site code is stored as null and the file source as the
				// literal 'DOWNLOADKEY', while the IFS date and update date come from the server
				// clock.
				strQuery = "insert into KT_DOWNLOAD_FILES(KF_SITE_CODE,KF_DATA_SOURCE,KF_ORIGINAL_FILENAME,KF_INTERNAL_FILENAME,KF_FILE_SIZE,KF_FILE_FORMAT,KF_FILE_CREATEDATE,KF_FILE_LASTMODIFYDATE,KF_FILE_SOURCE,KF_FILE_IFSDATE,KF_TRANSFER_COMMENT,KF_PROCESS_FLAG,KF_EVAL_SETTINGS,KF_UPDATE_DATE,KF_UPDATE_USER) values (null,@DataSource,@OriginalFileName,@InternalFileName,@FileSize,@FileFormat,Convert(datetime,@CreateDate,120), Convert(datetime,@LastModifyDate,120),'DOWNLOADKEY',Convert(datetime,getdate(),120),@TransferComment,@ProcessFlag,@EvalSettings,GetDate(),@UpdateUser)";
				Logger.GetInstance().Log("Query = " + strQuery,"InsertFileInfo","DBDownloadData");
				m_command.CommandText = strQuery;
				AddFileInfoParameters(m_command, arrFileInfo);
				m_iRetExecuteQry = m_command.ExecuteNonQuery();

				// An insert that reports zero rows is treated like a failure: it is rolled back
				// and gets the same -610 as an exception.
				if(m_iRetExecuteQry > 0)
				{
					myTrans.Commit();
					return 0;
				}
				else
				{
					myTrans.Rollback();
					Logger.GetInstance().Log("Query = " + strQuery,"InsertFileInfo","DBDownloadData");
					return -610;
				}
				
			}
			catch(SqlException sqlEx)
			{
				// myTrans is still null if the failure came while getting the connection or
				// starting the transaction, and then there is nothing to roll back.
				if(myTrans != null)
					myTrans.Rollback();
				Logger.GetInstance().Log("Error : " + sqlEx.Message, "InsertFileInfo","DBDownloadData");
				return -610;
			}
			catch(Exception ex)
			{
				if(myTrans != null)
					myTrans.Rollback();
				Logger.GetInstance().Log("Error : " + ex.Message, "InsertFileInfo","DBMaster");
				return -610;
			}

		}


       
        /// <summary>
        /// Stores the given bytes as a new KT_TEMP_DOWNLOAD_FILES row and returns the identity
        /// value generated for it, or -610 on failure. A null array throws at .Length inside the
        /// try, so it is rolled back and reported as -610 like any other error.
        /// </summary>
        public int InsertFileInfoDB(Byte[] bytearrBinaryFile)
        {
            SqlTransaction m_myTrans = null;
            string query;
            try
            {
                
                SqlConnection conSQl = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                 m_myTrans = conSQl.BeginTransaction();
          
                m_command = new SqlCommand();
                m_command.Transaction = m_myTrans;
                m_command.Connection = m_myTrans.Connection;
                query = "INSERT INTO KT_TEMP_DOWNLOAD_FILES(KF_DOWNLOAD_FILE) VALUES(@KF_DOWNLOAD_FILE)";
                Logger.GetInstance().Log("Query = query for kt_temp_download_files", "InsertFileInfoDB", "DBDownloadData");
  
                m_command.CommandText = query;
                // The parameter is typed as Image and sized to the array length, so the whole
                // buffer goes to the server as one binary value.
                m_command.Parameters.Add("@KF_DOWNLOAD_FILE",SqlDbType.Image,bytearrBinaryFile.Length).Value = bytearrBinaryFile;
                m_iRetExecuteQry = m_command.ExecuteNonQuery();
               
               
                if(m_iRetExecuteQry > 0)
                {
                    // @@IDENTITY gives the last identity value generated on this connection, which
                    // here is the row just inserted. It is read on the same transaction before
                    // Commit, so the insert and the read form one unit.
                    query = "SELECT @@Identity";
                    m_commandSQL = new SqlCommand(query, conSQl);
                    m_commandSQL.Transaction = m_myTrans;
                    m_commandSQL.Connection  = m_myTrans.Connection;
                    m_commandSQL.CommandType = CommandType.Text;
                    m_commandSQL.CommandText = query;
                    // @@IDENTITY comes back as a decimal-typed numeric, hence the conversion to
                    // int. The transaction is committed only after the value has been read.
                    int ret = Convert.ToInt32(m_commandSQL.ExecuteScalar());
                    m_myTrans.Commit();
                    return ret;
                }
                else
                {
                    m_myTrans.Rollback();
                    Logger.GetInstance().Log("Query = Add file in Temp table", "InsertFileInfo", "DBDownloadData");
                    return -610;
                }
            }
            catch (SqlException sqlEx)
            {
                if (m_myTrans != null)
                    m_myTrans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "InsertFileInfo", "DBDownloadData");
                return -610;
            }
            catch (Exception ex)
            {
                if (m_myTrans != null)
                    m_myTrans.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "InsertFileInfo", "DBMaster");
                return -610;
            }
        }


        public int InsertFileInIFS(string[] arrFileInfo, int iFileIdInserted)
        {
            SqlCommand sqlcmdDownloadData = null;

            try
            {
                Logger.GetInstance().Log("Getting Connection", "InsertFileInIFS", "DBDownloadData.cs");
                SqlConnection conSQl = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // The positions differ from InsertFileInfo. Here index 0 is the file type, 1 the
                // previous name, 2 the internal name, 3 the size, 4 the format, 6 the comment, 7
                // the process flag, 12 the user, 13 the last-modified date, 14 the eval settings
                // and 15 the original name. So the array needs 16 entries.
                sqlcmdDownloadData = new SqlCommand("SP_WriteBinaryFileToIFS", conSQl);
                sqlcmdDownloadData.CommandType = CommandType.StoredProcedure;

                // Size and eval settings are converted before any parameter is added. A
                // non-numeric value therefore fails before the procedure runs and ends in the
                // general catch with -1.
                int iFileSize = Convert.ToInt32(arrFileInfo[3]);
                string strFileSource = "DOWNLOADKEY";
                int iEvalSet = Convert.ToInt32(arrFileInfo[14]);

                sqlcmdDownloadData.Parameters.Add("@FileType", SqlDbType.NVarChar);
                sqlcmdDownloadData.Parameters["@FileType"].Value = arrFileInfo[0];
                sqlcmdDownloadData.Parameters["@FileType"].Direction = ParameterDirection.Input;

                sqlcmdDownloadData.Parameters.Add("@OrginalFileName", SqlDbType.NVarChar);
                sqlcmdDownloadData.Parameters["@OrginalFileName"].Value = arrFileInfo[15];
                sqlcmdDownloadData.Parameters["@OrginalFileName"].Direction = ParameterDirection.Input;

                sqlcmdDownloadData.Parameters.Add("@PrevFileName", SqlDbType.NVarChar);
                sqlcmdDownloadData.Parameters["@PrevFileName"].Value = arrFileInfo[1];
                sqlcmdDownloadData.Parameters["@PrevFileName"].Direction = ParameterDirection.Input;

                sqlcmdDownloadData.Parameters.Add("@InternalFileName", SqlDbType.NVarChar);
                sqlcmdDownloadData.Parameters["@InternalFileName"].Value = arrFileInfo[2];
                sqlcmdDownloadData.Parameters["@InternalFileName"].Direction = ParameterDirection.Input;

                sqlcmdDownloadData.Parameters.Add("@FileSize", SqlDbType.Int);
                sqlcmdDownloadData.Parameters["@FileSize"].Value = iFileSize;
                sqlcmdDownloadData.Parameters["@FileSize"].Direction = ParameterDirection.Input;

                sqlcmdDownloadData.Parameters.Add("@FileFormat", SqlDbType.Char);
                sqlcmdDownloadData.Parameters["@FileFormat"].Value = arrFileInfo[4];
                sqlcmdDownloadData.Parameters["@FileFormat"].Direction = ParameterDirection.Input;

                sqlcmdDownloadData.Parameters.Add("@LastModifiedDate", SqlDbType.NVarChar);
                sqlcmdDownloadData.Parameters["@LastModifiedDate"].Value = arrFileInfo[13];
                sqlcmdDownloadData.Parameters["@LastModifiedDate"].Direction = ParameterDirection.Input;

                sqlcmdDownloadData.Parameters.Add("@FileSource", SqlDbType.NVarChar);
                sqlcmdDownloadData.Parameters["@FileSource"].Value = strFileSource;
                sqlcmdDownloadData.Parameters["@FileSource"].Direction = ParameterDirection.Input;

                sqlcmdDownloadData.Parameters.Add("@TransferComment", SqlDbType.NVarChar);
                sqlcmdDownloadData.Parameters["@TransferComment"].Value = arrFileInfo[6];
                sqlcmdDownloadData.Parameters["@TransferComment"].Direction = ParameterDirection.Input;

                sqlcmdDownloadData.Parameters.Add("@ProcessFlag", SqlDbType.Char);
                sqlcmdDownloadData.Parameters["@ProcessFlag"].Value = arrFileInfo[7];
                sqlcmdDownloadData.Parameters["@ProcessFlag"].Direction = ParameterDirection.Input;

                sqlcmdDownloadData.Parameters.Add("@EvaluationSettings", SqlDbType.Int);
                sqlcmdDownloadData.Parameters["@EvaluationSettings"].Value = arrFileInfo[14];
                sqlcmdDownloadData.Parameters["@EvaluationSettings"].Direction = ParameterDirection.Input;

                sqlcmdDownloadData.Parameters.Add("@UpdateUser", SqlDbType.NVarChar);
                sqlcmdDownloadData.Parameters["@UpdateUser"].Value = arrFileInfo[12].Replace("'", "''");
                sqlcmdDownloadData.Parameters["@UpdateUser"].Direction = ParameterDirection.Input;

                sqlcmdDownloadData.Parameters.Add("@TempFileID", SqlDbType.Int);
                sqlcmdDownloadData.Parameters["@TempFileID"].Value = iFileIdInserted;
                sqlcmdDownloadData.Parameters["@TempFileID"].Direction = ParameterDirection.Input;

                // The output parameters are read back only after ExecuteNonQuery. @ErrorMessage is
                // given a size of 1000 because string output parameters need an explicit size to
                // receive a value.
                sqlcmdDownloadData.Parameters.Add("@DownloadID", SqlDbType.Int);
                sqlcmdDownloadData.Parameters["@DownloadID"].Direction = ParameterDirection.Output;

                sqlcmdDownloadData.Parameters.Add("@ErrorMessage", SqlDbType.NVarChar, 1000);
                sqlcmdDownloadData.Parameters["@ErrorMessage"].Direction = ParameterDirection.Output;

                sqlcmdDownloadData.ExecuteNonQuery();

                // If the procedure leaves @DownloadID unset, its value is DBNull, Convert.ToInt32
                // throws InvalidCastException, and the method returns -1.
                int iDownloadIDInserted = Convert.ToInt32(sqlcmdDownloadData.Parameters["@DownloadID"].Value);
                string strError = Convert.ToString(sqlcmdDownloadData.Parameters["@ErrorMessage"].Value);
                // The error text is logged on every call, even when it is empty.
                Logger.GetInstance().Log(strError, "InsertFileInIFS", "DBDownloadData");

                return iDownloadIDInserted;

            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log(sqlEx.Message, "InsertFileInIFS", "DBDownloadData");
                Exception innerException = sqlEx.InnerException;

                // Follows the whole inner-exception chain so that each nested message gets its own
                // log entry, not just the outermost one.
                while (innerException != null)
                {
                    Logger.GetInstance().Log(innerException.Message, "InsertFileInIFS", "DBDownloadData");

                    innerException = innerException.InnerException;
                }
                return sqlEx.Number;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log(ex.Message, "InsertFileInIFS", "DBDownloadData");
                Exception innerException = ex.InnerException;

                while (innerException != null)
                {
                    Logger.GetInstance().Log(innerException.Message, "InsertFileInIFS", "DBDownloadData");

                    innerException = innerException.InnerException;
                }
                return -1;
            }
            finally
            {
                // The command is disposed on every path, including errors. The shared connection
                // itself is left as it was for other methods.
                if (sqlcmdDownloadData != null)
                {
                    sqlcmdDownloadData.Dispose();
                }
            }
        }

    	/// <summary>
		/// This function get the filepath name from KT_PARAM_SETTINGS
		/// </summary>
        public string GetFilePath(string Filepath)
        {
					
            try
            {
                SqlConnection conSQl = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");    
                
                // Reads the ReadSource setting, the same row that SaveDownOptTrans writes. Returns
                // an empty string when the row is missing, the SqlException number as text, or
                // "-607".
                string strQry = "select KF_PARAM_VALUE from KT_PARAM_SETTINGS where KF_PARAM_NAME = 'ReadSource'";
                    
                m_commandSQL = new SqlCommand(strQry,conSQl);
                m_commandSQL.CommandType = CommandType.Text;

                m_commandSQL.CommandText = strQry;
                return Convert.ToString(m_commandSQL.ExecuteScalar());
            }
            catch(SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error :" + sqlEx.Message, "GetFilePath", "DBDownLoadData");
                return sqlEx.Number.ToString();
            }
            catch(Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message,"GetFilePath" , "DBDownLoadData");
                return "-607";
            }
        }

		/// <summary>
		/// Appends the code '16' rows of KT_APP_PARAM_SETTINGS to the caller's DataSet. Unlike
		/// GetDownloadOption, the set is not replaced, so it must be non-null. Without FillSchema
		/// no key is set, so repeated calls on one set add duplicate rows.
		/// </summary>
		public int GetDownloadMulVal(String strUserID,ref DataSet dsDownMulVal)
		{
			try
			{
				SqlConnection conSql = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				
				String strSelQry = "SELECT KF_PARAM_NAME,KF_PARAM_VALUE FROM KT_APP_PARAM_SETTINGS WHERE   KF_PARAM_CODE = '16'";
				
				SqlDataAdapter adpGetDownMulVal = new SqlDataAdapter (strSelQry,conSql);

				adpGetDownMulVal.Fill(dsDownMulVal,"KT_APP_PARAM_SETTINGS");

				return 0 ;
			}
			catch(SqlException sqlEx)
			{
				Logger.GetInstance().Log("Error :" + sqlEx.Message,"GetDownloadMulVal","DBSettings");
				return sqlEx.Number;
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message,"GetDownloadMulVal","DBSettings");
				return -602;
			}
		}
		/// <summary>
		/// Saves six download settings with an optimistic check. It reloads every code '16' row
		/// with its key and compares the caller's voDownOpt.dtDownOpt with the first row's
		/// KF_UPDATE_DATE. If they differ it returns -604 and writes nothing. If they match, it
		/// sets each of the six rows' value, user and date, then writes the changes back through a
		/// generated UPDATE.
		/// </summary>
		public int SaveDownOptDC(String strUserID, VODownLoadOptions voDownOpt)
		{
			try
			{
				DataTable dtDownOpt;
				DataRow myDatarow;
				SqlConnection conSql = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				
				String strSelQry = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a WHERE a.KF_PARAM_CODE = '16'";
				
				SqlDataAdapter adpGetDownload = new SqlDataAdapter (strSelQry,conSql);
				DataSet dsDownOpt = new DataSet();
				adpGetDownload.FillSchema(dsDownOpt,SchemaType.Source,"KT_PARAM_SETTINGS");
				adpGetDownload.Fill(dsDownOpt,"KT_PARAM_SETTINGS");
				dtDownOpt = new DataTable();
				dtDownOpt = dsDownOpt.Tables["KT_PARAM_SETTINGS"];
				// Going through ToString keeps whole seconds only. The caller's timestamp must
				// therefore equal the stored time with no fraction, or CompareTo is non-zero. An
				// empty result throws at Rows[0] and ends as -604.
				DateTime dtOldOpt = Convert.ToDateTime(dsDownOpt.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString());

				// For example, if another save changed the first row's date after the caller read
				// it, the two times differ and the method returns -604. The general catch also
				// returns -604, so the code alone does not tell a conflict from a failure.
				if(voDownOpt.dtDownOpt.CompareTo(dtOldOpt) != 0)
				{
					return -604;
				}
				else
				{
					// Find uses the key that FillSchema loaded, so the three values must follow
					// the key columns' order. If a named row is missing, Find returns null and
					// BeginEdit throws, which ends as -604 before any row is sent to the server.
					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","AccArchReg","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.AccArchReg;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");	
					myDatarow["KF_UPDATE_DATE"] =DateTime.Now;	
					myDatarow.EndEdit();

					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","DownControlAct","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.EvalFormatDLCtrlActivities;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");	
					myDatarow["KF_UPDATE_DATE"] =DateTime.Now;	
					myDatarow.EndEdit();

					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","DownEvents","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.EvalFormatDLEvents;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");
					myDatarow["KF_UPDATE_DATE"] =DateTime.Now;	
					myDatarow.EndEdit();

					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","DownFaults","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.EvalFormatDLFaults;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");		
					myDatarow["KF_UPDATE_DATE"] =DateTime.Now;	
					myDatarow.EndEdit();
					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","Evaluation","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.Evaluation;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");	
					myDatarow["KF_UPDATE_DATE"] =DateTime.Now;	
					myDatarow.EndEdit();

					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","PromptDownFormt","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.PrompDownFmt;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");	
					myDatarow["KF_UPDATE_DATE"] =DateTime.Now;	
					myDatarow.EndEdit();
					
					// Creating the builder attaches generated INSERT, UPDATE and DELETE commands
					// to the adapter, and that is enough even though the variable is never read
					// again. Update then sends only the edited rows. Generated updates match on
					// the original values, so a row changed by someone else since the fill raises
					// a concurrency error, which the general catch turns into -604.
					SqlCommandBuilder objSqlCmdBldr = new SqlCommandBuilder(adpGetDownload);
					adpGetDownload.Update(dsDownOpt,"KT_PARAM_SETTINGS");

					return 0;
				}
			}
			catch(SqlException sqlEx)
			{
				Logger.GetInstance().Log("Error :" + sqlEx.Message,"SaveDownOptDC","DBSettings");
				return sqlEx.Number;
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message,"SaveDownOptDC","DBSettings");
				return -604;
			}
		}

		/// <summary>
		/// Saves seven transfer settings using the same pattern as SaveDownOptDC: reload with key,
		/// timestamp check, edit the rows by name, then write back through the command builder. A
		/// timestamp mismatch returns -604 and writes nothing.
		/// </summary>
		public int SaveDownOptTrans(String strUserID,VODownLoadOptions voDownOpt)
		{
			try
			{
				DataTable dtDownOpt;
				DataRow myDatarow;
				SqlConnection conSql = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				
				String strSelQry = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a WHERE  a.KF_PARAM_CODE = '16'";
				
				SqlDataAdapter adpGetDownload = new SqlDataAdapter (strSelQry,conSql);
				
				DataSet dsDownOptOld = new DataSet();
				
				adpGetDownload.FillSchema(dsDownOptOld,SchemaType.Source,"KT_PARAM_SETTINGS");
				adpGetDownload.Fill(dsDownOptOld,"KT_PARAM_SETTINGS");

				// The timestamp check here reads the second row. A result with fewer than two rows
				// throws IndexOutOfRangeException and returns -604.
				DateTime dtOldOpt = Convert.ToDateTime(dsDownOptOld.Tables["KT_PARAM_SETTINGS"].Rows[1]["KF_UPDATE_DATE"].ToString());

				if(voDownOpt.dtDownOpt.CompareTo(dtOldOpt) != 0)
				{
					return -604;
				}
				else
				{
					dtDownOpt = new DataTable();
					dtDownOpt = dsDownOptOld.Tables["KT_PARAM_SETTINGS"];

					// Each Find must hit an existing row. A missing name gives null, BeginEdit
					// throws, and nothing is written because Update has not run yet.
					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","dcCmbFileSfx","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.DCFileSuffixValue;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");
				    myDatarow["KF_UPDATE_DATE"] = DateTime.Now;	
					myDatarow.EndEdit();

					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","DeleteFile","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.DeleteFileFromSource;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");		
					myDatarow["KF_UPDATE_DATE"] = DateTime.Now;	
					myDatarow.EndEdit();

					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","ReadSource","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.ReadSource;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");	
					myDatarow["KF_UPDATE_DATE"] = DateTime.Now;	
					myDatarow.EndEdit();

					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","svCmbFileSfx","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.SVFileSuffixValue;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");	
					myDatarow["KF_UPDATE_DATE"] =DateTime.Now;	
					myDatarow.EndEdit();

					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","svTransDownFile","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.SVTransferDLFile;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");		
					myDatarow["KF_UPDATE_DATE"] =DateTime.Now;	
					myDatarow.EndEdit();

					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","vuCmbFileSfx","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.VUFileSuffixValue;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");		
					myDatarow["KF_UPDATE_DATE"] =DateTime.Now;	
					myDatarow.EndEdit();

					myDatarow = dtDownOpt.Rows.Find(new object[]  {"16","vuTransDownFIle","0"});
					myDatarow.BeginEdit();
					myDatarow["KF_PARAM_VALUE"] = voDownOpt.VUTransferDLFile;	
					myDatarow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");		
					myDatarow["KF_UPDATE_DATE"] =DateTime.Now;	
					myDatarow.EndEdit();
					
					// As in SaveDownOptDC, the builder supplies the UPDATE commands and Update
					// sends only the rows edited above.
					SqlCommandBuilder objSqlCmdBldr = new SqlCommandBuilder(adpGetDownload);
					adpGetDownload.Update(dsDownOptOld,"KT_PARAM_SETTINGS");

					return 0;
				}
			}
			catch(SqlException sqlEx)
			{
				Logger.GetInstance().Log("Error :" + sqlEx.Message,"SaveDownOptTrans" ,"DBSettings");
				return sqlEx.Number;
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error :" + ex.Message,"SaveDownOptTrans" ,"DBSettings");
				return -604;
			}
		}
		/// <summary>
		/// Reads the first code-1 setting whose name contains MinDate and parses it as
		/// year-month-day separated by dashes. Any failure, whether database, missing row or bad
		/// text, returns the fixed fallback date from the catch blocks instead of throwing.
		/// </summary>
		public DateTime GetDBMinDownloadDate()
		{
			#region "Membbers"
			SqlConnection conSQl;
			string strQry;
			string strRetValue;
			#endregion

			#region "Using Statements"
            string[] arr_strRetValue;
			#endregion
			DateTime dtRet;

			try
			{
				#region "Variable Initializations"
				conSQl = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				strQry = "SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_CODE=1 AND KF_PARAM_NAME LIKE '%MinDate%'";
				#endregion

				#region "Flow of function"
				m_commandSQL = new SqlCommand(strQry, conSQl);
				m_commandSQL.CommandType = CommandType.Text;
				// A missing row gives an empty string here. Split then yields one empty part, and
				// Convert.ToInt32 throws, so the fallback is used.
				strRetValue = Convert.ToString(m_commandSQL.ExecuteScalar());

				// Only the first three parts are read, as year, month and day in that order. Extra
				// dash-separated parts are ignored, while fewer than three parts, non-numeric
				// parts or an impossible day all throw and fall back.
				arr_strRetValue = (strRetValue).Split('-');
				dtRet = new DateTime(Convert.ToInt32(arr_strRetValue[0]), Convert.ToInt32(arr_strRetValue[1]), Convert.ToInt32(arr_strRetValue[2]));
				#endregion

				return dtRet;
			}
			catch (SqlException sqlEx)
			{
				Logger.GetInstance().Log("Error :" + sqlEx.Message, "GetDBMinDownloadDate", "DBDownLoadData");
				dtRet = new DateTime(2005, 1, 1);
				return dtRet;
			}
			catch (Exception ex)
			{
				dtRet = new DateTime(2005, 1, 1);
				Logger.GetInstance().Log("Error :" + ex.Message, "GetDBMinDownloadDate", "DBDownLoadData");
				return dtRet;
			}
		}

        /// <summary>
        /// Same lookup as GetInternalfilename, except that rows are matched on KF_PREV_FILENAME
        /// instead of the original file name. It returns the same empty string, error number text
        /// or "-611".
        /// </summary>
        public string GetInternalfilenameNew(string originalfilename)
        {
            try
            {
                SqlConnection conSql = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

                string strQry = "select max(KF_INTERNAL_FILENAME)from KT_DOWNLOAD_FILES WHERE KF_PREV_FILENAME = @PrevFileName AND (KF_ARCHIVE_STATUS <> 'deleted' OR KF_ARCHIVE_STATUS IS NULL)";

                m_commandSQL = new SqlCommand(strQry, conSql);
                m_commandSQL.CommandType = CommandType.Text;
                m_commandSQL.CommandText = strQry;
                m_commandSQL.Parameters.AddWithValue("@PrevFileName", ToParamValue(originalfilename));
                return Convert.ToString(m_commandSQL.ExecuteScalar());
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error :" + sqlEx.Message, "GetInternalfilenameNew", "DBDownLoadData");
                return sqlEx.Number.ToString();
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "GetInternalfilenameNew", "DBDownLoadData");
                return "-611";
            }
        }

		/// <summary>
		/// Same lookup as GetInternalfilename, but run inside the caller's transaction. SqlCommand
		/// refuses to execute on a connection with a pending local transaction unless that
		/// transaction is set, so this overload is the one to use while such a transaction is open.
		/// </summary>
		public string GetInternalfilename(string originalfilename ,ref SqlTransaction sqlTrans)
        {
            try
            {
                SqlConnection conSQl = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

                string strQry = "select max(KF_INTERNAL_FILENAME)from KT_DOWNLOAD_FILES WHERE KF_ORIGINAL_FILENAME = @OriginalFileName AND (KF_ARCHIVE_STATUS <> 'deleted' OR KF_ARCHIVE_STATUS IS NULL)";

                m_commandSQL = new SqlCommand(strQry, conSQl);
				// If sqlTrans is null or belongs to another connection while a transaction is
				// pending, ExecuteScalar throws InvalidOperationException and the method returns
				// "-611".
				m_commandSQL.Transaction = sqlTrans;
                m_commandSQL.CommandType = CommandType.Text;
                m_commandSQL.CommandText = strQry;
                m_commandSQL.Parameters.AddWithValue("@OriginalFileName", ToParamValue(originalfilename));
                return Convert.ToString(m_commandSQL.ExecuteScalar());
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error :" + sqlEx.Message, "GetInternalfilename", "DBDownLoadData");
                return sqlEx.Number.ToString();
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "GetInternalfilename", "DBDownLoadData");
                return "-611";
            }
		}

		/// <summary>
		/// Inserts the same KT_DOWNLOAD_FILES row as the other overload, but inside the caller's
		/// transaction, and neither commits nor rolls back. Returns 1 on success, unlike the other
		/// overload's 0, and -610 on failure without logging the exception. The caller decides
		/// whether to commit.
		/// </summary>
		public int InsertFileInfo(string[] arrFileInfo,ref SqlTransaction sqlTrans)
		{
			
				

			try
			{

				 string	strQuery = ""; 

				SqlConnection conSQl = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				
				m_command = new SqlCommand();
					m_command.Transaction = sqlTrans;
						// The command takes its connection from sqlTrans, not from conSQl. A null
						// sqlTrans throws here and returns -610.
						m_command.Connection = sqlTrans.Connection;

				strQuery = "insert into KT_DOWNLOAD_FILES(KF_SITE_CODE,KF_DATA_SOURCE,KF_ORIGINAL_FILENAME,KF_INTERNAL_FILENAME,KF_FILE_SIZE,KF_FILE_FORMAT,KF_FILE_CREATEDATE,KF_FILE_LASTMODIFYDATE,KF_FILE_SOURCE,KF_FILE_IFSDATE,KF_TRANSFER_COMMENT,KF_PROCESS_FLAG,KF_EVAL_SETTINGS,KF_UPDATE_DATE,KF_UPDATE_USER) values (null,@DataSource,@OriginalFileName,@InternalFileName,@FileSize,@FileFormat,Convert(datetime,@CreateDate,120), Convert(datetime,@LastModifyDate,120),'DOWNLOADKEY',Convert(datetime,getdate(),120),@TransferComment,@ProcessFlag,@EvalSettings,GetDate(),@UpdateUser)";
				Logger.GetInstance().Log("Query = " + strQuery,"InsertFileInfo","DBDownloadData");
				m_command.CommandText = strQuery;
				AddFileInfoParameters(m_command, arrFileInfo);
				m_iRetExecuteQry = m_command.ExecuteNonQuery();

				if(m_iRetExecuteQry > 0)
				{
					return 1;
				}
				else
				{
					return -610;
				}
				
			}
			catch(SqlException )
			{
				return -610;
			}
			catch(Exception )
			{
				return -610;
			}

		}

		/// <summary>
		/// Binds the positional arrFileInfo entries to the insert's named parameters. Both
		/// InsertFileInfo overloads use it, so the index layout stays the same for both. Text
		/// entries go through ToParamValue. Index 14 is converted to int, so non-numeric text
		/// throws FormatException, while a null entry becomes 0. A null at index 12 throws
		/// NullReferenceException.
		/// </summary>
		private static void AddFileInfoParameters(SqlCommand command, string[] arrFileInfo)
		{
			command.Parameters.AddWithValue("@DataSource", ToParamValue(arrFileInfo[0]));
			command.Parameters.AddWithValue("@OriginalFileName", ToParamValue(arrFileInfo[1]));
			command.Parameters.AddWithValue("@InternalFileName", ToParamValue(arrFileInfo[2]));
			command.Parameters.AddWithValue("@FileSize", ToParamValue(arrFileInfo[3]));
			command.Parameters.AddWithValue("@FileFormat", ToParamValue(arrFileInfo[4]));
			command.Parameters.AddWithValue("@CreateDate", ToParamValue(arrFileInfo[5]));
			command.Parameters.AddWithValue("@LastModifyDate", ToParamValue(arrFileInfo[13]));
			command.Parameters.AddWithValue("@TransferComment", ToParamValue(arrFileInfo[6]));
			command.Parameters.AddWithValue("@ProcessFlag", ToParamValue(arrFileInfo[7]));
			command.Parameters.AddWithValue("@EvalSettings", Convert.ToInt32(arrFileInfo[14]));
			command.Parameters.AddWithValue("@UpdateUser", arrFileInfo[12].Replace("'","''").Replace("''","'"));
		}

		/// <summary>
		/// Maps null to an empty string so that AddWithValue always supplies a value. For a numeric
		/// or date column, that empty string then fails on the server rather than storing NULL.
		/// </summary>
		private static object ToParamValue(string value)
		{
			return value ?? string.Empty;
		}
	}
}
