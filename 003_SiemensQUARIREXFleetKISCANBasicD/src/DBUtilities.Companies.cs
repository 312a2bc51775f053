/*
 * Reads and updates administration and company data in SQL Server through ADO.NET data adapters
 * and commands, for screens that show module keys, accounts, companies, languages, drivers,
 * vehicles and sites. Each method asks the DBConn singleton for a connection, by the key
 * "AdminDBSQL" or "CompanyDBSQL", and most fill a DataSet under a fixed table name. Most methods
 * catch failures and report them as an integer. The admin-side methods return 0 on success and a
 * negative code or SqlException.Number on failure, while the driver, vehicle and site readers
 * return 1 on success and 0 on failure. DeleteCompanyDetails is the only method that uses a
 * transaction: it removes sessions, logins and the account row together, working through the
 * shared fields m_dCol, m_dColIndex and m_commandSQL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBUtilities
	{		

		#region Public Methods

		#region Revokation Key

		/// <summary>
		/// Gets the Vehicle Revokation Key Screen details from database
		/// </summary>
		/// <param name="index">Module Code for which revokation key is generated</param>
		/// <param name="dsRevokeScreen">Dataset which contains revokation screen details</param>
		/// <returns>Integer specifying the execution status: 0 Success; Any other value Failure</returns>
		public int RevokeKey(string index,ref DataSet dsRevokeScreen)
		{
			try
			{
				SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

				string sqlstr = "SELECT KF_MODULE_ID,KF_MODULE_NAME," +
					"KF_SOFTWARE_NUMBER,KF_SOFTWARE_KEY FROM KT_MODULE WHERE KF_MODULE_ID = @ModuleID";
				SqlDataAdapter da = new SqlDataAdapter(sqlstr, sqlConn);
				// A null module code is sent as an empty string rather than DBNull. A query that
				// matches nothing is not an error: the table gets its columns but no rows, and 0
				// is still returned.
				da.SelectCommand.Parameters.AddWithValue("@ModuleID", index ?? string.Empty);
				// Fill opens the connection itself when it is closed and closes it afterwards, and
				// leaves an already open connection open. Rows are appended to any KT_MODULE table
				// the caller's dataset already holds, so two calls on one dataset without a
				// primary key give duplicate rows.
				da.Fill(dsRevokeScreen,"KT_MODULE");

				return 0;
			}
			catch(SqlException sqlex)
			{
				Logger.GetInstance().Log("Error :" + sqlex.Message,"GetSoftwareNumber","DBUtilities.cs");
				// SqlException.Number is returned as it is, and its sign varies by error, so
				// callers can only rely on non-zero meaning failure; the catch-all below uses -323
				// to mark this method's other failures.
				return sqlex.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :" + e.Message,"SaveConfirmationDetails","DBUtilities.cs");
				return -323;
			}
		}

		#endregion

		#region Timestamp reset
        /// <summary>
        /// Gets the software key, revocation key and enabled flag of a specified feature
        /// </summary>
        /// <param name="index">module code whose details are required</param>
        /// <param name="dsKeyScreen">Dataset containing the data</param>
        /// <returns>Integer specifying the execution status: 0 Success; Any other value Failure</returns>
        public int GetSatusDetails(string index, ref DataSet dsKeyScreen)
        {
            try
            {
                SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                // Only the key columns and the enabled flag are read, not the module id, so the
                // caller must already know which module the row belongs to.
                string sqlstr = "SELECT KF_SOFTWARE_KEY,KF_REVOCATION_KEY," +
                    "KF_ENABLED_FLAG FROM KT_MODULE WHERE KF_MODULE_ID = @ModuleID";
                SqlDataAdapter da = new SqlDataAdapter(sqlstr, sqlConn);
                da.SelectCommand.Parameters.AddWithValue("@ModuleID", index ?? string.Empty);
                da.Fill(dsKeyScreen, "KT_MODULE");

                return 0;
            }
            catch (SqlException sqlex)
            {
                Logger.GetInstance().Log("Error :" + sqlex.Message, "GetSoftwareNumber", "DBUtilities.cs");
                return sqlex.Number;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error :" + e.Message, "SaveConfirmationDetails", "DBUtilities.cs");
                // -324 marks a non-SQL failure of this method, as -323, -325, -326 and -327 do for
                // its neighbours.
                return -324;
            }
        }
		#endregion
		#region Confirmation Key
		/// <summary>
		/// Gets the confirmation key of a specified feature
		/// </summary>
		/// <param name="index">Module code whose details are required</param>
		/// <param name="dsConfirmScreen">Dataset containing the data</param>
		/// <returns>Integer specifying the execution status: 0 Success; Any other value Failure</returns>
		public int ConfirmationKey(string index,ref DataSet dsConfirmScreen)
		{
			try
			{
				SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

				// Same filter as RevokeKey, plus the revocation and confirmation keys.
				// SaveConfirmationDetails selects this exact column list before it writes a new
				// confirmation key back.
				string sqlstr = "SELECT KF_MODULE_ID,KF_MODULE_NAME," +
					"KF_SOFTWARE_NUMBER,KF_SOFTWARE_KEY,KF_REVOCATION_KEY," +
					"KF_REV_CONFIRM_KEY FROM KT_MODULE WHERE KF_MODULE_ID = @ModuleID";
				SqlDataAdapter da = new SqlDataAdapter(sqlstr, sqlConn);
				da.SelectCommand.Parameters.AddWithValue("@ModuleID", index ?? string.Empty);
				da.Fill(dsConfirmScreen, "KT_MODULE");

				return 0;
			}
			catch(SqlException sqlex)
			{
				Logger.GetInstance().Log("Error :" + sqlex.Message,"GetSoftwareNumber","DBUtilities.cs");
				return sqlex.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :" + e.Message,"SaveConfirmationDetails","DBUtilities.cs");
				return -325;
			}
		}

		/// <summary>
		/// Saves the given confirmation key for specified module
		/// </summary>
		/// <param name="m_index">Module for which confirmation key has to be entered</param>
		/// <param name="strConfirm">Confirmation key</param>
		/// <returns>Integer specifying the execution status: 0 Success; Any other value Failure</returns>
		public int SaveConfirmationDetails(string m_index, string strConfirm)
		{
			try
			{
				SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

				// The select must include KF_MODULE_ID, the key column that Rows.Find uses below,
				// because SqlCommandBuilder derives its UPDATE statement and WHERE clause from
				// this SELECT.
				string strSelect="SELECT KF_MODULE_ID,KF_MODULE_NAME," +
					"KF_SOFTWARE_NUMBER,KF_SOFTWARE_KEY,KF_REVOCATION_KEY," +
					"KF_REV_CONFIRM_KEY FROM KT_MODULE WHERE KF_MODULE_ID = @ModuleID";
				SqlDataAdapter daSelect = new SqlDataAdapter(strSelect,sqlConn);
				daSelect.SelectCommand.Parameters.AddWithValue("@ModuleID", m_index ?? string.Empty);
				DataSet dsConfirmScreen = new DataSet();
				
				daSelect.Fill(dsConfirmScreen,"KT_MODULE");
				// FillSchema after Fill adds the source primary key to the already filled table.
				// Without it, Rows.Find throws MissingPrimaryKeyException, which the general catch
				// reports as -326.
				daSelect.FillSchema(dsConfirmScreen,SchemaType.Source, "KT_MODULE");

				DataTable confirmationTable = new DataTable();
				confirmationTable = dsConfirmScreen.Tables["KT_MODULE"];

				DataRow selRow;
				// Find looks the row up by its primary key value. When no module has that id it
				// returns null, the BeginEdit call then throws NullReferenceException, and -326 is
				// returned without any write to the database.
				selRow = confirmationTable.Rows.Find(m_index); 
				selRow.BeginEdit();
				selRow["KF_REV_CONFIRM_KEY"] = strConfirm;
				selRow.EndEdit();

				// The builder attaches itself to daSelect when it is constructed, so this
				// otherwise unread variable is what supplies the UPDATE command. It must exist
				// before Update is called.
				SqlCommandBuilder cmdBuilder = new SqlCommandBuilder(daSelect);
				// Update sends only the rows whose state is Modified, here the one row found
				// above. The builder's default check compares the original selected values, so a
				// row changed by someone else since the Fill raises DBConcurrencyException,
				// returned as -326.
				daSelect.Update(dsConfirmScreen,"KT_MODULE");

				return 0;
			}
			catch(SqlException sqlex)
			{
				Logger.GetInstance().Log("Error :" + sqlex.Message,"GetSoftwareNumber","DBUtilities.cs");
				return sqlex.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :" + e.Message,"SaveConfirmationDetails","DBUtilities.cs");
				return -326;
			}
		}
		#endregion

		#region Account
		/// <summary>
		/// Gets the account details from database
		/// </summary>
		/// <param name="index">Not used; all accounts are read</param>
		/// <param name="ds">Dataset in which details are stored</param>
		/// <returns>Integer specifying the execution status: 0 Success; Any other value Failure</returns>
		public int GetAccountDetails(string index,ref DataSet ds)
		{
			try
			{
				SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				string strSQL = "SELECT * FROM KT_ACCOUNT";
				SqlDataAdapter dAdapter=new SqlDataAdapter(strSQL,sqlConn);
				// The ref parameter is replaced with a new DataSet, so the caller's variable
				// points to a fresh object afterwards. The index argument is ignored, and every
				// column of every KT_ACCOUNT row is read.
				ds= new DataSet();
				dAdapter.Fill(ds,"KT_ACCOUNT");
				return 0;
			}
			catch(SqlException sqlex)
			{
				Logger.GetInstance().Log("Error :" + sqlex.Message,"GetSoftwareNumber","DBUtilities.cs");
				return sqlex.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :" + e.Message,"SaveConfirmationDetails","DBUtilities.cs");
				// -327 is shared with GetPathNull, so the code alone cannot tell which of the two
				// failed.
				return -327;
			}
		}

		/// <summary>
		/// Reads KF_FILE_PATH for one language code into a new DataSet under KT_LANGUAGE; a null
		/// code is sent as an empty string. An unknown code gives an empty table, and a NULL path
		/// gives a row holding DBNull, so callers must check for both.
		/// </summary>
		public int GetPathNull(string strLanguageCode,ref DataSet ds)
		{
			try
			{
				SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				string strSQL = "Select KF_FILE_PATH from KT_LANGUAGE WHERE KF_LANG_CODE = @LangCode";
				SqlDataAdapter dAdapter=new SqlDataAdapter(strSQL,sqlConn);
				dAdapter.SelectCommand.Parameters.AddWithValue("@LangCode", strLanguageCode ?? string.Empty);
				ds= new DataSet();
				dAdapter.Fill(ds,"KT_LANGUAGE");
				return 0;
			}
			catch(SqlException sqlex)
			{
				Logger.GetInstance().Log("Error :" + sqlex.Message,"GetSoftwareNumber","DBUtilities.cs");
				return sqlex.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :" + e.Message,"SaveConfirmationDetails","DBUtilities.cs");
				return -327;
			}
		}
		#endregion

		#region Company
		/// <summary>
		/// Gets the list of existing companies.
		/// </summary>
		/// <returns>Integer specifying the execution status: 0 Success; Any other value Failure</returns>
		public int GetCompanyList(ref DataSet dsCompanyList)
		{
			try
			{	
				SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

				// dsCompanyList must already exist. Clear empties the rows of every table but
				// keeps the tables and columns, so the Fill refills KT_ACCOUNT instead of adding
				// to stale rows. A null dataset throws inside the try and returns -152.
				dsCompanyList.Clear();

				// Aliases such as CompanyCode, CompanyID and DBName are the names other code
				// reads; DeleteCompanyDetails looks up CompanyID and DBName in this table, so
				// renaming an alias breaks it. The last column is a scalar subquery into the
				// TISOffice database, evaluated for each account row. If it matched more than one
				// row, SQL Server would raise an error and -152 would be returned.
				string strSQLQuery = "SELECT KF_COMPANY_CODE as CompanyCode "+ 
										",KF_ACCOUNT_DESC AS Description"+
										",KF_REMIND_AFTER as RemindAfter"+
										", KF_NO_STORAGE_MONTHS AS StorageMnths"+
										", KF_DB_NAME AS DBName"+
										",KF_ADDRESS_LINE1 AS ADDRESS1"+
										",KF_CITY AS City"+
										",KF_ACCOUNT_ID AS CompanyID"+
										",KF_ADDRESS_LINE2 AS ADDRESS2"+
										", KF_POST_CODE AS PostalCode"+
										", KF_EMAIL_ID AS EMailID"+
										", KF_PHONE_NO AS PhoneNo"+
										", KF_FAX_NO AS FaxNo"+
										",KF_CONTACT as Contact"+
										", KF_DB_SERVER AS DBServer"+
										",KF_DB_USER AS DBUser"+
										",KF_DB_Password AS DBPwd"+ 
										",KF_DB_NAME AS DBName" +
                                        ",KF_UPDATE_USER as UpdateUser" +
                                        ",KF_UPDATE_DATE AS UpdateDate" +
                                        ",KF_SOURCE as Source" +
                                        ", KF_COUNTRY_CODE" +
                                        ", KF_TIMEZONE" +
                                        ", KF_ADJUST_CLOCK" +
                                        ", KF_VU_IFSDAYS" +
                                        ", KF_DC_IFSDAYS" +
                                        ", KF_SV_IFSDAYS" +
                                        ", KF_VU_ARCHIVEMONTHS" +
                                        ", KF_DC_ARCHIVEMONTHS" +
                                        ", KF_SITE_CODE" +
                                        ", (SELECT KF_PARAM_VALUE FROM TISOffice.dbo.KT_PARAM_SETTINGS WHERE KF_PARAM_CODE = '1' AND KF_PARAM_NAME = 'GCRunTime') KF_DELETE_EXPIRED_DATA " +
                "from KT_ACCOUNT";

				Logger.GetInstance().Log("Query = " + strSQLQuery, "GetCompanyList", "DBUtilities");

				SqlDataAdapter dAdapter = new SqlDataAdapter(strSQLQuery, sqlConn);
                // Rows arrive in server order. The next statement sorts only the DefaultView, by
                // CompanyCode ascending; DataColumn.ToString returns the column name when no
                // expression is set. Rows keeps the fill order, which is the order
                // DeleteCompanyDetails indexes with gridRowIndex.
                dAdapter.Fill(dsCompanyList, "KT_ACCOUNT");
		
				// Sorting requirement for manage company: 30th April 2006
				dsCompanyList.Tables["KT_ACCOUNT"].DefaultView.Sort = dsCompanyList.Tables["KT_ACCOUNT"].Columns["CompanyCode"].ToString();

				return 0;
			}
			catch(SqlException sqlex)
			{
				Logger.GetInstance().Log("Error : " + sqlex.Message,"GetCompanyList", "DBUtilities");
				// SQL and other failures both return -152, the code GetDBList and
				// GetLanguageListCombo also use, so the server's error number appears only in the
				// log.
				return -152;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error : " + e.Message,"GetCompanyList", "DBUtilities");
				return -152;
			}		
		}

		/// <summary>
		/// Reads kf_update_date for one account, matching KF_ACCOUNT_ID against the CompanyCode
		/// argument, which is sent as a string parameter. The dataset is not cleared, so rows
		/// already in its KT_ACCOUNT table stay; a fresh dataset is needed to get only this one
		/// value.
		/// </summary>
		public int GetCompanyDetTimeStamp(string CompanyCode, ref DataSet dSetCoList)
		{
			try
			{	
				SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				string strSQLQuery = "SELECT kf_update_date from KT_ACCOUNT where KF_ACCOUNT_ID = @AccountID";				
				Logger.GetInstance().Log("Query = " + strSQLQuery, "GetCompanyList", "DBUtilities");

				SqlDataAdapter dAdapter = new SqlDataAdapter(strSQLQuery, sqlConn);
				dAdapter.SelectCommand.Parameters.AddWithValue("@AccountID", CompanyCode ?? string.Empty);
				dAdapter.Fill(dSetCoList, "KT_ACCOUNT");
		
				return 0;
			}
			catch(SqlException sqlex)
			{
				Logger.GetInstance().Log("Error : " + sqlex.Message,"GetCompanyDetTimeStamp", "DBUtilities");
				return -161;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error : " + e.Message,"GetCompanyDetTimeStamp", "DBUtilities");
				return -161;
			}		
		}

		/// <summary>
		/// Gets the list of existing DBs in the server that are not yet assigned to a company
		/// </summary>
		/// <returns>Integer specifying the execution status: 0 Success; Any other value Failure</returns>
		public int GetDBList(ref DataSet dsCompanyList)
		{
			try
			{	
				SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

				dsCompanyList.Clear();
			
				// Lists the names in master.dbo.sysdatabases owned by the login TISOffice. It
				// leaves out the catalog named in m_strAdminDBCatalog, every database already
				// stored as some account's kf_db_name, and dbid 1 to 4, which SQL Server uses for
				// its system databases. COLLATE database_default lets the name comparisons run
				// when the collations of master and TISAdminDB differ.
				string strSQLQuery =   "SELECT DISTINCT name AS DBName " +
										"FROM master.dbo.sysdatabases " +
										"WHERE (SUSER_SNAME(SID) COLLATE database_default = 'TISOffice') " +
										"AND (name COLLATE database_default NOT IN ('" + m_strAdminDBCatalog +"')) " +
										"AND (name COLLATE database_default NOT IN (SELECT kf_db_name FROM TISAdminDB.dbo.kt_account)) " +
										" AND (dbid > 4) "+
										"ORDER BY name";

				Logger.GetInstance().Log("Query = " + strSQLQuery, "GetCompanyList", "DBUtilities");

				SqlDataAdapter dAdapter = new SqlDataAdapter(strSQLQuery, sqlConn);
				// The single DBName column goes into a table named KT_ACCOUNT. If the dataset
				// already has a KT_ACCOUNT table with more columns, Clear keeps those columns and
				// these rows leave them null.
				dAdapter.Fill(dsCompanyList, "KT_ACCOUNT");
		
				return 0;
			}
			catch(SqlException sqlex)
			{
				Logger.GetInstance().Log("Error : " + sqlex.Message,"GetCompanyList", "DBUtilities");
				return -152;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error : " + e.Message,"GetCompanyList", "DBUtilities");
				return -152;
			}		
		}






		/// <summary>
		/// Gets the list of languages.
		/// </summary>
		/// <returns>Integer specifying the execution status: 0 Success; Any other value Failure</returns>
		public int GetLanguageListCombo(ref DataSet dsLanguageList)
		{
			try
			{	
				SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

				dsLanguageList.Clear();

				// Only languages with a non-null file path are listed. DISTINCT collapses repeated
				// description and code pairs, and ORDER BY 1 sorts by the first selected column,
				// LangDesc.
				string strSQLQuery =  "SELECT DISTINCT kf_lang_desc as LangDesc,kf_lang_code AS LangCode FROM KT_LANGUAGE where kf_file_path is not null order by 1";

				Logger.GetInstance().Log("Query = " + strSQLQuery, "GetLanguageList", "DBUtilities");

				SqlDataAdapter dAdapter = new SqlDataAdapter(strSQLQuery, sqlConn);
				dAdapter.Fill(dsLanguageList, "KT_LANGUAGE");

				return 0;
			}
			catch(SqlException sqlex)
			{
				Logger.GetInstance().Log("Error : " + sqlex.Message,"GetLanguageListCombo", "DBUtilities");
				return -152;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error : " + e.Message,"GetLanguageListCombo", "DBUtilities");
				return -152;
			}		
		}

        #endregion

		#region Module

		/// <summary>
		/// Updates the software (dongle) number of all modules except module 1.
		/// </summary>
		/// <param name="ModuleID">Not used</param>
		/// <param name="strDogNumber">String containing dongle key</param>
		/// <returns>Integer specifying the execution status: 0 Success; Any other value Failure</returns>
		public int UpdateDongleNumber(string ModuleID, string strDogNumber)
		{
			// This method has no try/catch, so any failure reaches the caller, and 0 means only
			// that the update ran. ExecuteNonQuery, unlike Fill, does not open the connection, so
			// the connection from GetConnection must already be open.
			SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

			// ModuleID is ignored. Every module except KF_MODULE_ID 1 gets the same software
			// number, and the count of affected rows is discarded.
			string strSQLQuery =  "UPDATE KT_MODULE set KF_SOFTWARE_NUMBER= @DogNumber where KF_MODULE_ID <> 1";
			SqlCommand sqlCommand = new SqlCommand(strSQLQuery,sqlConn);
			sqlCommand.Parameters.AddWithValue("@DogNumber", strDogNumber ?? string.Empty);
			sqlCommand.ExecuteNonQuery();
			return 0;
		}
		#endregion

		#region Users

		/// <summary>
		/// Gets the maximum allowable users for a specified module
		/// </summary>
		/// <param name="Users">Maximum users in string format</param>
		/// <returns>Integer specifying the execution status: 0 Success; Any other value Failure</returns>
		public int MaxUsersCompany(ref string Users)
		{
			// This method has no exception handling, so database errors reach the caller. Only
			// module 2 is read, and only when its KF_ENABLED_FLAG is 'Y'.
			SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
			
			string strSQLQuery =  "SELECT KF_MAX_USERS,KF_SOFTWARE_KEY,KF_REVOCATION_KEY,KF_REV_CONFIRM_KEY "+
				"FROM KT_MODULE WHERE KF_MODULE_ID =2 AND KF_ENABLED_FLAG = 'Y'";
			SqlDataAdapter dataAdapter = new SqlDataAdapter(strSQLQuery,sqlConn);
			
			DataSet dsModule=new DataSet();
			dataAdapter.Fill(dsModule,"KT_MODULE");
			// When module 2 is missing or not enabled, -1 is returned and Users keeps the value
			// the caller passed in. A NULL KF_MAX_USERS becomes an empty string through
			// DBNull.ToString and still returns 0. The key columns are selected but not read.
			if(dsModule.Tables["KT_MODULE"].Rows.Count!=0)
			{
				Users=dsModule.Tables["KT_MODULE"].Rows[0]["KF_MAX_USERS"].ToString();
				return 0;
			}
			else
			{
				return -1;
			}
		}
		#endregion

		#region Updations

		#region Company

		/// <summary>
		/// Deletes the specified account details and the corresponding users
		/// </summary>
		/// <param name="gridRowIndex">Row index of account details which has to be deleted</param>
		/// <param name="dSetCompanyList">Dataset that contains all accounts</param>
		/// <returns>Integer specifying the execution status: 0 Success; Any other value Failure</returns>
		public int DeleteCompanyDetails(int gridRowIndex, ref DataSet dSetCompanyList)
		{		

			// tx stays null until BeginTransaction succeeds; the catch blocks test it to decide
			// whether to roll back. Failures before that point return -171 with nothing to undo.
			SqlTransaction tx = null;
			int retVal = 0;
		
			try
			{
				SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
			
				// Get the Account ID.
                m_dCol = dSetCompanyList.Tables["KT_ACCOUNT"].Columns["CompanyID"];
				// The ordinal of the CompanyID column is kept in the shared field m_dColIndex and
				// used with ItemArray throughout. The table must be the one GetCompanyList fills,
				// because it is found through the aliases CompanyID and DBName.
				m_dColIndex = m_dCol.Ordinal;

				//Get the operator codes of the company's users
				string strSelect="select kf_oper_code from KT_LOGIN_DETAILS where kf_account_id = @AccountID";
				DataSet dsLogin = new DataSet();
				SqlDataAdapter dAdapter = new SqlDataAdapter(strSelect,sqlConn);
				// gridRowIndex indexes Rows in fill order, not the sorted DefaultView, and an
				// index out of range throws and returns -171. The operator codes read here are
				// used below to remove those users' session rows.
				dAdapter.SelectCommand.Parameters.AddWithValue("@AccountID", dSetCompanyList.Tables["KT_ACCOUNT"].Rows[gridRowIndex].ItemArray[(int) m_dColIndex].ToString());
				dAdapter.Fill(dsLogin,"KT_LOGIN_DETAILS");
				
				//Drop the param settings
				string strDBName=dSetCompanyList.Tables["KT_ACCOUNT"].Rows[gridRowIndex]["DBName"].ToString();
				// Only when CheckDBCreated returns non-zero for the company's database are the
				// parameter settings of the users in dsLogin removed. That work runs before the
				// transaction starts, so a later rollback here does not undo it, and a negative
				// result returns at once.
				if(CheckDBCreated(strDBName)!=0)
				{
					retVal = DeleteParamSettings(dsLogin,dSetCompanyList.Tables["KT_ACCOUNT"].Rows[gridRowIndex].ItemArray[(int) m_dColIndex].ToString());
					if(retVal < 0)
					{
						return retVal;
					}
					// The connection is opened here on this branch so that BeginTransaction finds
					// it open; when CheckDBCreated returns 0, it must already be open as
					// GetConnection returns it.
					sqlConn.Open();
				}

				// Start the transaction.
			
				tx = sqlConn.BeginTransaction();

				// m_commandSQL is a field, so this command is shared instance state. It must carry
				// tx, because SqlClient will not run a command on a connection with a pending
				// local transaction unless the command is enlisted in it.
				m_commandSQL = new SqlCommand();
				m_commandSQL.Transaction = tx;

				m_commandSQL.Connection = tx.Connection;

                // Session rows are deleted one operator code at a time, with the parameters
                // cleared each time so that only the current @OperCode is sent. ExecuteNonQuery
                // returns the number of deleted rows, so a user with no sessions is not an error;
                // only a negative count sets -173 and stops the loop.
                for (int count=0; count < dsLogin.Tables["KT_LOGIN_DETAILS"].Rows.Count;count++)
                {
                    m_commandSQL.CommandText = "delete from KT_SESSION_INFO where kf_oper_code = @OperCode";
                    Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "DeleteCompanyDetails", "DBUtilities");
                    m_commandSQL.Parameters.Clear();
                    m_commandSQL.Parameters.Add(new SqlParameter("@OperCode", dsLogin.Tables["KT_LOGIN_DETAILS"].Rows[count]["kf_oper_code"]));
                    retVal = m_commandSQL.ExecuteNonQuery();

                    if (retVal < 0)
                    {
                        retVal = -173;
                        break;
                    }
                }
                if (retVal >= 0)
                {
                                        


                    m_commandSQL.CommandText = "delete from KT_LOGIN_DETAILS where kf_account_id = @AccountID";
                    Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "DeleteUSers", "DBUtilities");
                    m_commandSQL.Connection = tx.Connection;
                    // Convert.ToInt32 sends the account id as an int. A CompanyID value that is
                    // not numeric throws FormatException, which rolls back and returns -171.
                    m_commandSQL.Parameters.Add(new SqlParameter("@AccountID", Convert.ToInt32(dSetCompanyList.Tables["KT_ACCOUNT"].Rows[gridRowIndex].ItemArray[(int)m_dColIndex].ToString())));
                    retVal = m_commandSQL.ExecuteNonQuery();

                    if (retVal >= 0)
                    {
                        // A fresh command, again enlisted in tx, is built for the account row, so
                        // parameters added to the previous command do not carry over.
                        m_commandSQL = new SqlCommand();
                        m_commandSQL.Transaction = tx;
                        m_commandSQL.CommandText = "delete from KT_ACCOUNT where KF_ACCOUNT_ID = @AccountID";
                        m_commandSQL.Connection = tx.Connection;

                        // The deletion is logged with Globals.UserCode before the delete runs, so
                        // the entry is written even if the delete then fails.
                        Logger.GetInstance().Log("Company with Company ID = " + Convert.ToInt32(dSetCompanyList.Tables["KT_ACCOUNT"].Rows[gridRowIndex].ItemArray[(int)m_dColIndex].ToString()) + " deleted by " + Globals.UserCode, "DeleteDrvGrp", "DBUtilities");


                        m_commandSQL.Parameters.Clear();
                        m_commandSQL.Parameters.Add(new SqlParameter("@AccountID", Convert.ToInt32(dSetCompanyList.Tables["KT_ACCOUNT"].Rows[gridRowIndex].ItemArray[(int)m_dColIndex].ToString())));
                        retVal = m_commandSQL.ExecuteNonQuery();

                        // Exactly one deleted KT_ACCOUNT row means success. The DataRow is
                        // deleted, and AcceptChanges removes it from the table instead of leaving
                        // it in the Deleted state; then the transaction commits. For example,
                        // deleting gridRowIndex 2 from five rows leaves four, and the old rows 3
                        // and 4 move to indexes 2 and 3.
                        if (retVal == 1)
                        {
                            DataRow r;
                            r = dSetCompanyList.Tables["KT_ACCOUNT"].Rows[gridRowIndex];
                            r.Delete();
                            dSetCompanyList.Tables["KT_ACCOUNT"].AcceptChanges();

                            tx.Commit();

                            //update site count after company deletion
                            if (CheckDBCreated(strDBName) != 0)
                            {
                                // The site count is updated only after the commit, and only when
                                // CheckDBCreated is again non-zero for the company's database, so
                                // this step is outside the transaction.
                                DBGlobals dbg = new DBGlobals();
                                dbg.UpdateSiteCountOnCompanyDelete(strDBName);
                            }
                            return 0;
                        }
                        else if (retVal == 0)
                        {
                            // Zero deleted rows means no account had that id, which returns -200;
                            // any other count returns -162. Both roll back the session and login
                            // deletes done so far.
                            tx.Rollback();
                            return -200;
                        }
                        else
                        {
                            tx.Rollback();
                            return -162;
                        }
                    }
                    else
                    {
                        // A negative count from the login delete rolls back and returns -171.
                        tx.Rollback();
                        return -171;
                    }
                }
                else
                {
                    // This branch is reached when the session loop set -173. The rollback undoes
                    // the session deletes already done, and -171 is returned.
                    tx.Rollback();
                    return -171;
                }
			}
			catch(SqlException sqlex)
			{
				// Every SQL or other failure maps to -171 after any started transaction is rolled
				// back; the original message is only logged.
				if (tx != null)
				{
					tx.Rollback();
				}
				Logger.GetInstance().Log("Error : " + sqlex.Message,"DeleteCompanyDetails", "DBUtilities");
				return -171;
			}

			catch(Exception e)
			{
				if (tx != null)
				{
					if (tx != null) tx.Rollback();
				}
				Logger.GetInstance().Log("Error : " + e.Message,"DeleteCompanyDetails", "DBUtilities");
				return -171;
			}
		}		
        #endregion

		#endregion

        #region static data


        /// <summary>
        /// Reads every driver from the company database. The inner join to KT_SITES by site code
        /// leaves out drivers whose site code has no match, and the left join to KT_VEHICLE keeps
        /// drivers without a vehicle, with a null registration number. Unlike the admin methods,
        /// success returns 1 and any failure, SQL errors included, returns 0.
        /// </summary>
        public int GetDriver(ref DataSet dsGetDriver)
        {
            Logger.GetInstance().Log("Enter Function", "GetDriver", "DBUtilities.cs");
            try
            {

                SqlConnection sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // The dataset must not be null. Clear drops rows from any earlier fill, so the
                // table holds only this read.
                dsGetDriver.Clear();

                string strSQLQuery = "SELECT     a.KF_DRV_ID_NO, a.KF_TTL, a.KF_FOR_NM, a.KF_SUR_NM, a.KF_MAIDEN_NM, b.KF_SITE_NAME, c.KF_VEH_REG_NO, " +
                                        "a.KF_HIRING_DT,a.KF_LEAVING_DT, a.KF_TRANSPORT_TYPE, a.KF_TXT, a.KF_ADDRESS_LINE1, a.KF_ADDRESS_LINE2, a.KF_STREET, " +
                                        "a.KF_POST_CODE, a.KF_CITY, a.KF_EMAIL_ID, a.KF_PHONE_NO, a.KF_NATIONAL_INS_NO, a.KF_NATIONALITY, a.KF_DOB, " +
                                        "a.KF_MAR_STATUS, a.KF_BIRTHPLACE,a.KF_NO_CHILDREN, a.KF_NATIVE_COUNTRY " +
                                        "FROM KT_DRIVER a INNER JOIN KT_SITES b ON a.KF_SITE_CODE = b.KF_SITE_CODE " +
                                        "LEFT OUTER JOIN KT_VEHICLE c ON a.KF_VEH_CODE = c.KF_VEH_CODE ";

                Logger.GetInstance().Log("Query = " + strSQLQuery, "GetDriver", "DBUtilities");

                SqlDataAdapter dAdapter = new SqlDataAdapter(strSQLQuery, sqlConn);
                dAdapter.Fill(dsGetDriver, "KT_DRIVER");

                return 1;
            }

            catch (Exception e)
            {
                Logger.GetInstance().Log("Error : " + e.Message, "GetDriver", "DBUtilities");
                return 0;
            }

        }

        /// <summary>
        /// Reads all vehicles with their site name. The inner join leaves out vehicles whose site
        /// code has no KT_SITES row. It returns 1 on success and 0 on any failure, like GetDriver
        /// and GetSite.
        /// </summary>
        public int GetVehicle(ref DataSet dsGetVehicle)
        {
            Logger.GetInstance().Log("Enter Function", "GetVehicle", "DBUtilities.cs");
            try
            {

                SqlConnection sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                dsGetVehicle.Clear();

                string strSQLQuery = "SELECT  a.KF_VEH_ID_NO,a.KF_VEH_REG_NO,a.KF_VEH_REG_DATE,a.KF_VEH_MAKE,a.KF_VEH_MODEL,a.KF_VIN,a.KF_LAST_ODOMETER_ENTRY,a.KF_LAST_ODOMETER_DATE,b.KF_SITE_NAME,a.KF_VEH_TYPE,a.KF_TXT " +
                                        "FROM KT_VEHICLE a INNER JOIN KT_SITES b ON a.KF_SITE_CODE = b.KF_SITE_CODE";
                                        

                Logger.GetInstance().Log("Query = " + strSQLQuery, "GetVehicle", "DBUtilities");

                SqlDataAdapter dAdapter = new SqlDataAdapter(strSQLQuery, sqlConn);
                dAdapter.Fill(dsGetVehicle, "KT_VEHICLE");

                return 1;
            }

            catch (Exception e)
            {
                Logger.GetInstance().Log("Error : " + e.Message, "GetVehicle", "DBUtilities");
                return 0;
            }

        }

        /// <summary>
        /// Reads every KT_SITES row, with no joins, into the KT_SITES table, using the same clear,
        /// fill and 1-or-0 result pattern as GetDriver.
        /// </summary>
        public int GetSite(ref DataSet dsGetSite)
        {
            Logger.GetInstance().Log("Enter Function", "GetSite", "DBUtilities.cs");
            try
            {

                SqlConnection sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                dsGetSite.Clear();

                string strSQLQuery = "SELECT  KF_SITE_ID,KF_SITE_NAME,KF_WORKING_DAYS,KF_ADDRESS_LINE1,KF_ADDRESS_LINE2,KF_POST_CODE,KF_CITY,KF_EMAIL_ID,KF_PHONE_NO,KF_FAX_NO,KF_CONTACT,KF_TXT " +
                                        "FROM KT_SITES";
                                       

                Logger.GetInstance().Log("Query = " + strSQLQuery, "GetDriver", "DBUtilities");

                SqlDataAdapter dAdapter = new SqlDataAdapter(strSQLQuery, sqlConn);
                dAdapter.Fill(dsGetSite, "KT_SITES");

                return 1;
            }

            catch (Exception e)
            {
                Logger.GetInstance().Log("Error : " + e.Message, "GetSite", "DBUtilities");
                return 0;
            }

        }

        #endregion

		#endregion
        
    }
}
