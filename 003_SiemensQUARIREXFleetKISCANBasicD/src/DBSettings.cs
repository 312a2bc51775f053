/*
 * Loads and saves parameter settings rows held in KT_PARAM_SETTINGS, KT_APP_PARAM_SETTINGS and
 * KT_APP_PARAM, and reads rows from KT_TACHOGRAPH_TYPES. Each method takes a connection from the
 * DBConn singleton under the same two keys, runs one SELECT through a SqlDataAdapter and fills a
 * DataSet, which most methods return through a ref parameter. Every method returns 0 on success.
 * On failure it logs through the Logger singleton and returns either the SqlException number or a
 * fixed negative code of its own. The two save methods first load the rows into memory, then edit
 * them and write the changes back through a SqlCommandBuilder. Both read the shared Globals
 * operator or user code, so that code must be set before they are called.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Database methods related to the Server Settings and User Settings.
	/// </summary>
	public partial class DBSettings
	{
		/// <summary>
		/// This method is for getting Report Settings based upon User Id.
		/// </summary>
		/// <param name="strUserId">User Id</param>
		/// <param name="dsUniqueValues">User Defined Values</param>	
		/// <returns>ErrorCode</returns>
		public int GetReportSetting(string strUserId,ref DataSet dsUniqueValues)
		{			
			// A SqlException returns the server's error number so the caller can tell database
			// errors apart. Any other exception returns -252.
			try
			{
				// The connection is passed to the adapter unopened; Fill opens it and closes it
				// again when it finds it closed.
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// Only parameter codes 8 and 11 are read, for the given operator code.
				string strQuery = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_UPDATE_USER,"  
					+"a.KF_UPDATE_DATE "
					+"FROM KT_PARAM_SETTINGS a "
					+"WHERE (a.KF_PARAM_CODE = '8' OR a.KF_PARAM_CODE = '11') " 
					+" AND " 
					+" a.KF_OPER_CODE = @UserId ";
				SqlDataAdapter da = new SqlDataAdapter(strQuery,conn);				
				// A null id is bound as an empty string, because ADO.NET does not send a parameter
				// whose value is null and the query would then fail.
				da.SelectCommand.Parameters.AddWithValue("@UserId", strUserId ?? string.Empty);
				dsUniqueValues = new DataSet();
				da.Fill(dsUniqueValues,"KT_PARAM_SETTINGS");
				// FillSchema runs after Fill and adds the source table's key and column rules to
				// the filled table, so callers can look rows up with Rows.Find.
				da.FillSchema(dsUniqueValues,SchemaType.Source,"KT_PARAM_SETTINGS");
				return 0;
			}
			catch (SqlException e)
			{
				Logger.GetInstance().Log("fail to load values of report settings","GetReportSetting","DBSettings"); 
				// The log text here is fixed and does not carry the exception message, unlike the
				// generic branch below.
				return e.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"GetReportSetting","DBSettings");
				return -252;
			}
		}

        /// <summary>
        /// Reads the rows for parameter code 19 that belong to the given operator code. Like
        /// GetReportSetting it returns 0, the SqlException number, or -252.
        /// </summary>
        public int GetDriverCardArchiveOptions(string strUserId, ref DataSet dsUniqueValues)
        {
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                // Code 19 is the only difference from GetVehicleUnitArchiveOptions, which reads
                // code 20 with the same columns and filter.
                string strQuery = "SELECT KF_PARAM_CODE, KF_PARAM_NAME, KF_PARAM_VALUE, KF_UPDATE_USER, KF_UPDATE_DATE FROM KT_PARAM_SETTINGS WHERE (KF_PARAM_CODE = 19) AND KF_OPER_CODE = @UserId ";
                SqlDataAdapter da = new SqlDataAdapter(strQuery, conn);
                da.SelectCommand.Parameters.AddWithValue("@UserId", strUserId ?? string.Empty);
                dsUniqueValues = new DataSet();
                da.Fill(dsUniqueValues,"KT_PARAM_SETTINGS");
                da.FillSchema(dsUniqueValues, SchemaType.Source, "KT_PARAM_SETTINGS");
                return 0;
            }
            catch (SqlException e)
            {
                Logger.GetInstance().Log("fail to load values of DCArchiveOptions settings", "GetDriverCardArchiveOptions", "DBSettings");
                return e.Number;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error :" + e.Message, "GetDriverCardArchiveOptions", "DBSettings");
                return -252;
            }
        }

        /// <summary>
        /// Reads the rows for parameter code 20 that belong to the given operator code. The return
        /// codes are the same as in GetDriverCardArchiveOptions.
        /// </summary>
        public int GetVehicleUnitArchiveOptions(string strUserId, ref DataSet dsUniqueValues)
        {
            try
            {
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string strQuery = "SELECT KF_PARAM_CODE, KF_PARAM_NAME, KF_PARAM_VALUE, KF_UPDATE_USER, KF_UPDATE_DATE FROM KT_PARAM_SETTINGS WHERE (KF_PARAM_CODE = 20) AND KF_OPER_CODE = @UserId ";
                SqlDataAdapter da = new SqlDataAdapter(strQuery, conn);
                da.SelectCommand.Parameters.AddWithValue("@UserId", strUserId ?? string.Empty);
                dsUniqueValues = new DataSet();
                da.Fill(dsUniqueValues, "KT_PARAM_SETTINGS");
                da.FillSchema(dsUniqueValues, SchemaType.Source, "KT_PARAM_SETTINGS");
                return 0;
            }
            catch (SqlException e)
            {
                Logger.GetInstance().Log("fail to load values of VehicleUnitArchiveOptions settings", "GetVehicleUnitArchiveOptions", "DBSettings");
                return e.Number;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Error :" + e.Message, "GetVehicleUnitArchiveOptions", "DBSettings");
                return -252;
            }
        }

		/// <summary>
		/// to get the data for the TISWebSetting
		/// </summary>
		/// <param name="strUserID">UserID</param>
		/// <param name="dsUniqueValues">DataSet Returned</param>
		/// <returns>Int</returns>
		public int GetTISWebSetting(string strUserID, ref DataSet dsUniqueValues)
		{
			// Returns 0, the SqlException number, or -251 for any other failure.
			try
			{
                SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// The join keeps only those of the user's settings whose parameter is marked with
				// level 'U' in KT_APP_PARAM. Unlike the report query, this one also returns
				// KF_OPER_CODE.
				string strQuery="SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,"
					+"a.KF_UPDATE_USER,a.KF_UPDATE_DATE "
					+"FROM KT_PARAM_SETTINGS a,KT_APP_PARAM b "
					+"WHERE a.KF_PARAM_CODE = b.KF_PARAM_CODE " 
					+"AND "
					+"a.KF_OPER_CODE = @UserId "
					+"AND "
					+"b.KF_PARAM_LEVEL = 'U'";

				SqlDataAdapter da = new SqlDataAdapter(strQuery,conn);				
				da.SelectCommand.Parameters.AddWithValue("@UserId", strUserID ?? string.Empty);
				dsUniqueValues = new DataSet();
				da.Fill(dsUniqueValues,"KT_PARAM_SETTINGS");
				da.FillSchema(dsUniqueValues,SchemaType.Source,"KT_PARAM_SETTINGS");
				return 0;
			}
			catch(SqlException e)
			{
				Logger.GetInstance().Log("TIS Web Query Problem","GetTISWebSetting","DBSettings"); 
				return e.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"GetTISWebSetting","DBSettings");
				return -251;
			}
		}//End of control feGetTISWebSetting
		/// <summary>
		/// Reads the name/value pairs for user-level parameter 9 from KT_APP_PARAM_SETTINGS. The
		/// query takes no parameters, so every call returns the same rows. It logs under the
		/// GetTISWebSetting name and uses the same -251 code.
		/// </summary>
		public int GetTISWebSettingMultiple(string strCompanyId,ref DataSet dsMultipleValues)
		{
			try
			{
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string strQuery = "SELECT a.KF_PARAM_NAME,a.KF_PARAM_VALUE FROM KT_APP_PARAM_SETTINGS a,KT_APP_PARAM b " 
					+"WHERE a.KF_PARAM_CODE = b.KF_PARAM_CODE "
					+"AND b.KF_PARAM_LEVEL = 'U' and b.KF_PARAM_CODE = '9'";

				SqlDataAdapter da = new SqlDataAdapter(strQuery,conn);				
				dsMultipleValues = new DataSet();
				da.Fill(dsMultipleValues,"KT_APP_PARAM_SETTINGS");
				da.FillSchema(dsMultipleValues,SchemaType.Source,"KT_APP_PARAM_SETTINGS");
				return 0;
			}
			catch(SqlException e)
			{
				Logger.GetInstance().Log("TIS Web Query Problem","GetTISWebSetting","DBSettings"); 
				return e.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"GetTISWebSetting","DBSettings");
				return -251;
			}
		}
		/// <summary>
		/// Loads every KT_PARAM_SETTINGS row for the current operator together with the rows stored
		/// under operator code 0, with all columns. It adds no schema, so the table has no primary
		/// key.
		/// </summary>
		public int GetCurrentSettings(ref DataSet dsCurrentValues)
		{
			try
			{
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strQuery = "SELECT * FROM KT_PARAM_SETTINGS where KF_OPER_CODE= @OperCode OR KF_OPER_CODE = 0";
				SqlDataAdapter da = new SqlDataAdapter(strQuery,conn);												
				// Globals.OperCode must be set before this call. Rows under operator code 0 come
				// back whatever its value is.
				da.SelectCommand.Parameters.AddWithValue("@OperCode", Globals.OperCode);
				dsCurrentValues = new DataSet();
				da.Fill(dsCurrentValues,"KT_PARAM_SETTINGS");				
				return 0;
			}
			catch(System.Data.SqlClient.SqlException e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"GetCurrentSettings","DBSettings");
				return e.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"GetCurrentSettings","DBSettings");
				return -253;
			}
		}
		/// <summary>
		/// The Hashtable maps parameter names to new values, and each value is stored as its string
		/// form. Returns 0, the SqlException number, or -264.
		/// </summary>
		public int SaveCurrentSettings(Hashtable arrSettings)
		{
			SqlConnection conn = null;
			SqlDataAdapter da = null;
			DataSet myDataSet = null;
			DataTable dtTableToUpdate = null;
			DataRow dr = null;

			try
			{
				conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
								
				myDataSet = new DataSet();
                // This is the same selection as GetCurrentSettings: the operator's own rows plus
                // the rows under code 0.
                string strQuery = "SELECT * FROM KT_PARAM_SETTINGS where KF_OPER_CODE= @OperCode OR KF_OPER_CODE = 0";
				da=new SqlDataAdapter(strQuery,conn);
				da.SelectCommand.Parameters.AddWithValue("@OperCode", Globals.OperCode);
				da.Fill(myDataSet,"KT_PARAM_SETTINGS");
				// FillSchema is needed for the column definitions. The key it loads is replaced a
				// few lines below.
				da.FillSchema(myDataSet, SchemaType.Source, "KT_PARAM_SETTINGS");
				DataColumn[] keyColumns = new DataColumn[2];
				Object[] keyValues = new Object[2];
				dtTableToUpdate = myDataSet.Tables["KT_PARAM_SETTINGS"];
				keyColumns[0] = dtTableToUpdate.Columns["KF_PARAM_NAME"];
				keyColumns[1] = dtTableToUpdate.Columns["KF_OPER_CODE"];
				// The key is replaced with the parameter name and the operator code. When a name
				// exists under the user's code and under 0, the user's row is updated.
				dtTableToUpdate.PrimaryKey = keyColumns;
				// A name that is found under neither the operator's code nor 0 is skipped without
				// an error, so an empty or unknown table leaves the database unchanged.
				foreach (DictionaryEntry myDE in arrSettings) 
				{
					// The same keyValues array is reused for every entry. The second slot is reset
					// to the operator code each time, which undoes the "0" written on an earlier
					// miss.
					keyValues[0] = myDE.Key;
					keyValues[1] = Globals.OperCode;
					dr = dtTableToUpdate.Rows.Find(keyValues);
					if (dr == null)
					{
						// On the fallback the row stored under code 0 is edited. Saving therefore
						// changes the value that every operator without a row of their own reads.
						keyValues[1] = "0";
						dr = dtTableToUpdate.Rows.Find(keyValues);
					}
					if (dr != null)
					{
						dr.BeginEdit();
						// For example, a Hashtable entry of true is stored as "True", and one of 5
						// as "5".
						dr["KF_PARAM_VALUE"] = Convert.ToString(myDE.Value);
						dr.EndEdit();
					}
				}
				if (da != null) 
				{
					// The command builder derives UPDATE statements from the adapter's SELECT and
					// the table's key. Update then sends only the rows whose state changed, so
					// entries that matched no row cause no statement.
					SqlCommandBuilder dscb = new SqlCommandBuilder(da);
					da.Update(myDataSet,"KT_PARAM_SETTINGS");
					dscb.Dispose();
				}
				return 0;

			}
			catch(SqlException e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"SaveCurrentSettings","DBSettings");
				return e.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"SaveCurrentSettings","DBSettings");
				return -264;
			}
		}

		/// <summary>
		/// This method is for getting Company Setting.
		/// </summary>
		/// <param name="strCompanyId">Company Id</param>
		/// <param name="dsMultiValues">Company Setting Result</param>
		/// <returns>ErrorCode</returns>
		public int GetCompanySetting(string strCompanyId, ref DataSet dsMultiValues)
		{
			try
			{
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// Reads all name/value pairs for parameter code 1 from KT_APP_PARAM_SETTINGS. The
				// query takes no parameters, so every call returns the same rows. Returns -254 on
				// a non-SQL failure.
				string strQuery = "SELECT a.KF_PARAM_NAME,a.KF_PARAM_VALUE FROM KT_APP_PARAM_SETTINGS a WHERE a.kf_param_code  = 1";
				SqlDataAdapter da = new SqlDataAdapter(strQuery,conn);
				da=new SqlDataAdapter(strQuery,conn);
				dsMultiValues = new DataSet();
				da.Fill(dsMultiValues,"KT_APP_PARAM_SETTINGS");
				return 0;
			}
			catch (SqlException e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"GetCompanySetting","DBSettings"); 
				return e.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"GetCompanySetting","DBSettings");
				return -254;
			}
		}
		/// <summary>
		/// This method is for getting Company Default Setting.
		/// </summary>
		/// <param name="strCompanyId">Company Id</param>
		/// <param name="dsDefaultValues">Company Default Setting Result</param>
		/// <returns>ErrorCode</returns>
		public int GetCompanyDefaultSetting(string strCompanyId, ref DataSet dsDefaultValues)
		{
			try
			{
				
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// Joins the settings to KT_APP_PARAM and keeps every row whose parameter has level
				// 'C', for all operators.
				string strQuery = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE "
					+"FROM KT_PARAM_SETTINGS a,KT_APP_PARAM b WHERE a.KF_PARAM_CODE = b.KF_PARAM_CODE AND b.KF_PARAM_LEVEL = 'C'";
				   
				SqlDataAdapter da = new SqlDataAdapter(strQuery,conn);
				da=new SqlDataAdapter(strQuery,conn);
				dsDefaultValues = new DataSet();
				// Here FillSchema runs before Fill, so the key is already in place when the rows
				// arrive. Returns -255 on a non-SQL failure.
				da.FillSchema(dsDefaultValues,SchemaType.Source,"KT_PARAM_SETTINGS");
				da.Fill(dsDefaultValues,"KT_PARAM_SETTINGS");
				return 0;
			}
			catch (SqlException e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"GetCompanyDefaultSetting","DBSettingss"); 
				return e.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"GetCompanyDefaultSetting","DBSettings");
				return -255;
			}
		}
		/// <summary>
		/// This method is for saving the Company Setting.
		/// </summary>
		/// <param name="strCompanyId">Company Id</param>
		/// <param name="voCompanySetting">Company Setting</param>
		/// <returns>ErrorCode</returns>
		public int SaveCompanySetting(string strCompanyId, VOGeneralCompanySetting voCompanySetting)
		{
			try
			{
				// Writes the nine company values onto the rows of parameter code 1 stored under
				// operator code 0, each found by the three key values code, name and "0". It
				// stamps each row with the current user and time, then saves all of them with one
				// adapter Update.
				System.Data.DataRow DataRow1;

				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strQuery = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a where a.KF_PARAM_CODE = 1";
				
				SqlDataAdapter da=new SqlDataAdapter(strQuery,conn);
				DataSet myDataSet=new DataSet();
				da.Fill(myDataSet,"KT_PARAM_SETTINGS");
				da.FillSchema(myDataSet,SchemaType.Source,"KT_PARAM_SETTINGS");
				System.Data.DataTable dtCompanySettings = myDataSet.Tables["KT_PARAM_SETTINGS"];
				// Rows.Find needs one value for each primary key column that FillSchema loaded, in
				// the key's column order. A row that is missing gives null, and the next line then
				// throws a NullReferenceException, which is turned into -256.
				Object[] objCurrency = { "1", "CurrencyUnit", "0" };
				DataRow1=dtCompanySettings.Rows.Find(objCurrency);
				string updateDateCur = DataRow1["KF_UPDATE_DATE"].ToString(); 
				DateTime dtCurrentCur= System.Convert.ToDateTime(updateDateCur);
				DataRow1.BeginEdit();
				
				// The caller's CurrencyUnit timestamp must equal the date stored in the database.
				// If another save has changed that row since the caller read it, -256 is returned
				// and nothing is written. Only the CurrencyUnit row is checked this way.
				if(voCompanySetting.dtCurrencyUnit.CompareTo(dtCurrentCur)!=0)
				{
					return -256;
				}
				DataRow1["KF_PARAM_VALUE"]=voCompanySetting.CurrencyUnit;
				// Quotes in the user code are doubled before the code is stored in KF_UPDATE_USER.
				DataRow1["KF_UPDATE_USER"]=Globals.UserCode.Replace("'","''");
				// Each edited row gets its own DateTime.Now. The next successful call must
				// therefore pass this new CurrencyUnit date to get past the check above.
				DataRow1["KF_UPDATE_DATE"]=DateTime.Now;
				DataRow1.EndEdit();
				string updateDateDec = myDataSet.Tables["KT_PARAM_SETTINGS"].Rows[1]["KF_UPDATE_DATE"].ToString(); 
				DateTime dtCurrentDec= System.Convert.ToDateTime(updateDateCur);

				Object[] objNumOfDec = { "1", "NumberOfDecimals", "0" };
				DataRow1=dtCompanySettings.Rows.Find(objNumOfDec);
				
				DataRow1.BeginEdit();
				DataRow1["KF_PARAM_VALUE"]=voCompanySetting.NumberOfDecimal;
				DataRow1["KF_UPDATE_USER"]=Globals.UserCode.Replace("'","''");
				DataRow1["KF_UPDATE_DATE"]=DateTime.Now;
				DataRow1.EndEdit();
				
				Object[] objDecSym = { "1", "DecimalSymbol", "0" };
				DataRow1=dtCompanySettings.Rows.Find(objDecSym);

				string updateDateDecSym = myDataSet.Tables["KT_PARAM_SETTINGS"].Rows[2]["KF_UPDATE_DATE"].ToString(); 
				DateTime dtCurrentDecSym= System.Convert.ToDateTime(updateDateDecSym);
				DataRow1.BeginEdit();
				
				DataRow1["KF_PARAM_VALUE"]=voCompanySetting.DecimalSymbol;
				DataRow1["KF_UPDATE_USER"]=Globals.UserCode.Replace("'","''");
				DataRow1["KF_UPDATE_DATE"]=DateTime.Now;
				DataRow1.EndEdit();
			        
				
				
				Object[] objDistance = { "1", "Distance", "0" };
				DataRow1=dtCompanySettings.Rows.Find(objDistance);
				string updateDateDis = myDataSet.Tables["KT_PARAM_SETTINGS"].Rows[3]["KF_UPDATE_DATE"].ToString(); 
				DateTime dtCurrentDis= System.Convert.ToDateTime(updateDateDis);
				DataRow1.BeginEdit();
				
				DataRow1["KF_PARAM_VALUE"]=voCompanySetting.Distance;
				DataRow1["KF_UPDATE_USER"]=Globals.UserCode.Replace("'","''");
				DataRow1["KF_UPDATE_DATE"]=DateTime.Now;
				DataRow1.EndEdit();
				Object[] objSpeed = { "1", "Speed", "0" };
				DataRow1=dtCompanySettings.Rows.Find(objSpeed);
				DataRow1.BeginEdit();
				
				DataRow1["KF_PARAM_VALUE"]=voCompanySetting.Speed;
				DataRow1["KF_UPDATE_USER"]=Globals.UserCode.Replace("'","''");
				DataRow1["KF_UPDATE_DATE"]=DateTime.Now;
				DataRow1.EndEdit();
				Object[] objVolume = { "1", "Volume", "0" };
				DataRow1=dtCompanySettings.Rows.Find(objVolume);
				DataRow1.BeginEdit();
				
				DataRow1["KF_PARAM_VALUE"]=voCompanySetting.Volume;
				DataRow1["KF_UPDATE_USER"]=Globals.UserCode.Replace("'","''");
				DataRow1["KF_UPDATE_DATE"]=DateTime.Now;
				DataRow1.EndEdit();
				Object[] objConsumption = { "1", "Consumption", "0" };
				DataRow1=dtCompanySettings.Rows.Find(objConsumption);
				DataRow1.BeginEdit();
				
				DataRow1["KF_PARAM_VALUE"]=voCompanySetting.Consumption;
				DataRow1["KF_UPDATE_USER"]=Globals.UserCode.Replace("'","''");
				DataRow1["KF_UPDATE_DATE"]=DateTime.Now;
				DataRow1.EndEdit();
				Object[] objValidDays = { "1", "ValidDays", "0" };
				DataRow1=dtCompanySettings.Rows.Find(objValidDays);
				DataRow1.BeginEdit();
				
				DataRow1["KF_PARAM_VALUE"]=voCompanySetting.ValidityDays;
				DataRow1["KF_UPDATE_USER"]=Globals.UserCode.Replace("'","''");
				DataRow1["KF_UPDATE_DATE"]=DateTime.Now;
				DataRow1.EndEdit();

				Object[] objMaxLength = { "1", "MaxLength", "0" };
				DataRow1=dtCompanySettings.Rows.Find(objMaxLength);
				DataRow1.BeginEdit();
				
				DataRow1["KF_PARAM_VALUE"]=voCompanySetting.MaxLength;
				DataRow1["KF_UPDATE_USER"]=Globals.UserCode.Replace("'","''");
				DataRow1["KF_UPDATE_DATE"]=DateTime.Now;
				DataRow1.EndEdit();

				// All nine edited rows are sent in one Update call.
				SqlCommandBuilder projCmdBuild= new SqlCommandBuilder(da);
				da.Update(myDataSet,"KT_PARAM_SETTINGS");
				return 0;
			}
			catch (SqlException e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"SaveCompanySetting","DBSettings"); 
				return e.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"SaveCompanySetting","DBSettings");
				// This code is the same one the timestamp check returns, so a caller cannot use it
				// to tell a concurrent change from other failures.
				return -256;
			}
		}
		/// <summary>
		/// This method is for getting User Setting.
		/// </summary>
		/// <param name="strUserID">User Id</param>
		/// <param name="dsMultiValues">User Setting</param>
		/// <returns>ErrorCode</returns>
		public int GetUserSetting(string strUserID,ref DataSet dsMultiValues)
		{
			try
			{
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// Reads the name/value pairs for parameter codes 2, 3 and 4, sorted by name. The
				// user id does not enter the query. Returns -257 on a non-SQL failure.
				string strQuery = "SELECT KF_PARAM_NAME, KF_PARAM_VALUE FROM KT_APP_PARAM_SETTINGS " 
					+" WHERE KF_PARAM_CODE ='2' OR KF_PARAM_CODE ='3' OR KF_PARAM_CODE ='4' " 
                    + " order by KF_PARAM_NAME";

				SqlDataAdapter da = new SqlDataAdapter(strQuery,conn);
				da=new SqlDataAdapter(strQuery,conn);
				dsMultiValues= new DataSet();
				da.Fill(dsMultiValues,"KT_APP_PARAM_SETTINGS");
				return 0;
			}
			catch (SqlException e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"GetUserSetting","DBSettings"); 
				return e.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"GetUserSetting","DBSettings");
				return -257;
			}
		}
		
		/// <summary>
		/// This method is for getting User Default Setting based upon User Id.
		/// </summary>
		/// <param name="strUserID">User Id</param>
		/// <param name="dsDefaultValues">User Default Setting</param>
		/// <returns>ErrorCode</returns>
		public int GetUserDefaultSetting(string strUserID, ref DataSet dsDefaultValues)
		{
			try
			{				
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// Reads the given operator's rows for codes 2, 3 and 4, with the same
				// null-to-empty binding as the other user queries. Returns -258 on a non-SQL
				// failure.
				string strQuery = "SELECT KF_PARAM_CODE, KF_PARAM_NAME, KF_PARAM_VALUE, KF_OPER_CODE, "
					+"KF_UPDATE_USER, KF_UPDATE_DATE FROM KT_PARAM_SETTINGS WHERE (KF_PARAM_CODE = '2' OR " 
					+"KF_PARAM_CODE = '3' OR KF_PARAM_CODE = '4') AND KF_OPER_CODE = @UserId";

				   
				SqlDataAdapter da = new SqlDataAdapter(strQuery,conn);
				da=new SqlDataAdapter(strQuery,conn);
				da.SelectCommand.Parameters.AddWithValue("@UserId", strUserID ?? string.Empty);
				dsDefaultValues = new DataSet();
				// FillSchema first sets up the key, so the rows from Fill land in a keyed table
				// that can be searched with Rows.Find.
				da.FillSchema(dsDefaultValues,SchemaType.Source,"KT_PARAM_SETTINGS");
				da.Fill(dsDefaultValues,"KT_PARAM_SETTINGS");
				return 0;
			}
			catch (SqlException e)
			{
                Logger.GetInstance().Log("Error :"+e.Message,"GetUserDefaultSetting","DBSettings");
				return e.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error :"+e.Message,"GetUserDefaultSetting","DBSettings");
				return -258;
			}
		}

		/// <summary>
		/// to get the types of Tacho
		/// </summary>
		public int GetTachographTypeList(ref DataSet dsFillList)
		{
			try
			{
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// The caller must pass an existing DataSet. A null one throws, which is caught and
				// turned into -186. Clear empties it so the rows from earlier calls are not kept.
				dsFillList.Clear();
				// "order by 2" sorts by the table's second column, whichever column that is.
				string strQuery = "Select * from KT_TACHOGRAPH_TYPES order by 2";
				Logger.GetInstance().Log("Query = "+strQuery,"dsFillList","DBSettings");
						
				SqlDataAdapter da = new SqlDataAdapter(strQuery,conn);				
				da.Fill(dsFillList,"KT_TACHOGRAPH_TYPES");

				return 0;
			}
			catch(SqlException e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"GetTachographTypeList","DBSettings"); 
				// Both failure branches return -186, so the SQL error number is not passed on
				// here.
				return -186;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"GetTachographTypeList","DBSettings"); 
				return -186;
			}
		}


		/// <summary>
		/// to get the date Stamp of tacho
		/// </summary>
		public int GetTCOTimeStamp(string TCOId,ref DataSet dSetTachList)
		{
			try
			{
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// Reads only the update date of the tachograph type with the given id, which a
				// caller can compare with a date it read earlier.
				string strQuery = "SELECT KF_UPDATE_DATE from KT_TACHOGRAPH_TYPES where KF_TCO_ID = @TCOId";
				Logger.GetInstance().Log("Query = "+strQuery,"GetTachographList","DBMaster");
				SqlDataAdapter da = new SqlDataAdapter(strQuery,conn);				
				da.SelectCommand.Parameters.AddWithValue("@TCOId", TCOId ?? string.Empty);
				// The caller's DataSet is not cleared first, so calling twice with the same
				// DataSet adds the rows a second time.
				da.Fill(dSetTachList,"KT_TACHOGRAPH_TYPES");

				return 0;
			}
			catch(SqlException e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"GetTachographList","DBMaster"); 
				// Every failure returns -161, whether it is a SQL error or not.
				return -161;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"GetTachographList","DBMaster"); 
				return -161;
			}
		}

	}//end of class DBSettings
}//end of namespace
