/*
 * Saves report settings and tachograph types to the company SQL Server database, with each method
 * returning an int status where 0 means success. The three report-setting savers share one
 * pattern. Each loads all KT_PARAM_SETTINGS rows of one parameter group for the given operator
 * into a DataSet, checks a date carried in the VOReportSetting against a stored KF_UPDATE_DATE,
 * edits named rows in memory, and then lets SqlCommandBuilder-generated commands write the changed
 * rows back. The DR and Inf savers both work on group '8', and the VR saver works on group '11'.
 * SaveTachographType instead inserts one row inside an explicit transaction. Every method takes
 * its connection from the DBConn singleton, logs failures through Logger and stamps rows with
 * Globals.UserCode.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Data.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBSettings
	{
		#region SaveReportSettingDR
		/// <summary>
		/// Writes the driver-report values of voReportSetting into the group '8' rows owned by
		/// strUserID. It returns 0 when saved and -262 when the chart date doesn't match the stored
		/// update date or any non-SQL exception occurs. On a SqlException it returns the server's
		/// error number. Every edit is made in memory before Update runs, so a failed lookup ends
		/// the method before anything reaches the database.
		/// </summary>
		public int SaveReportSettingDR(string strUserID,VOReportSetting voReportSetting)
		{	
			try 
			{
				DataTable dtblTableData ; 
				DataRow drTableRow;
                // Every method here uses this same connection name pair. Fill opens the connection
                // if it is closed and restores its prior state afterwards.
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

				string strSQLQuery ="SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,";
					strSQLQuery += "a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a ";
					strSQLQuery += "WHERE a.KF_OPER_CODE = @OperCode";
					// The parameter code is a literal in the SQL, while the operator code goes
					// through @OperCode. Only this group's rows are loaded, so only they can be
					// found and updated below.
					strSQLQuery += " AND a.KF_PARAM_CODE = '8'";

				SqlDataAdapter sqlAdapProject = new SqlDataAdapter(strSQLQuery,dbConn);
				// A null user ID is sent as an empty string, so the query still runs and only
				// matches rows whose operator code is empty.
				sqlAdapProject.SelectCommand.Parameters.AddWithValue("@OperCode", strUserID ?? string.Empty);

				DataSet dsData = new DataSet();
                sqlAdapProject.Fill(dsData, "KT_PARAM_SETTINGS");
                // FillSchema after Fill adds the source table's primary key to the already filled
                // table. Rows.Find below needs that key and throws without it, and the command
                // builder needs it to generate UPDATE statements.
                sqlAdapProject.FillSchema(dsData, SchemaType.Source, "KT_PARAM_SETTINGS");

				dtblTableData = new DataTable();
				// dtblTableData refers to the table inside dsData, so edits made through it are
				// what Update later sends.
				dtblTableData = dsData.Tables["KT_PARAM_SETTINGS"];
				
				// The update date is read from the first returned row. An empty result makes
				// Rows[0] throw, and the general catch turns that into -262.
				string strUpdateDate = dsData.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString();

				// Convert.ToDateTime parses the text with the current culture. A DBNull value
				// becomes an empty string here, which throws FormatException and ends in -262.
				DateTime aUpdateDate = Convert.ToDateTime(strUpdateDate);

				//check for date is same as that in KT_PARAM_SETTINGS
				int iTemp = voReportSetting.dtDateOfChart.CompareTo(aUpdateDate);

				// CompareTo is exact to the tick, so the caller's dtDateOfChart must equal the
				// stored date. For example, 10:15:00 against a stored 10:15:01 gives a non-zero
				// result, and the method returns -262 before any row is edited.
				if(iTemp != 0) //means not the same
				{
					return -262;
				}
				
				//Fill in the data in datacolumns for KT_PARAM_SETTINGS
				
					//check for the keys 
					object[] objKeys = new Object[3];
					
					// Find takes key values in primary-key column order: parameter code, parameter
					// name, operator code. The same array is reused for every lookup below, and
					// mostly only the name changes.
					objKeys[0] = "8";
					objKeys[1] = "ActivityDateDR";
					objKeys[2] = strUserID;

					// Find returns null when no row has this key. BeginEdit on the next line then
					// throws, and the method returns -262 without saving anything.
					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					// Assigning to a column marks the row Modified, and that state is what makes
					// Update emit an UPDATE for it.
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.ActivityDateDR;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					// Each edited row is restamped with the current time, so a later save has to
					// supply the new stored date to pass the date check.
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					objKeys[0] = "8";
					objKeys[1] = "DateOfChart";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.DateOfChartDR;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					objKeys[0] = "8";
					objKeys[1] = "ReadingDate";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.ReadingDateDR;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					objKeys[0] = "8";
					// The name must match the stored KF_PARAM_NAME text for Find to locate the
					// row.
					objKeys[1] = "DCADowlloadReminder";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.ReminderDR;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 1
					objKeys[0] = "8";
					// The Period, Available, Driving, Passive, From, Resting, To and Val rows come
					// in sets of three, one per period 1 to 3. Each row is fed from the matching
					// numbered property of voReportSetting.
					objKeys[1] = "Period1";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Period1;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 2
					objKeys[0] = "8";
					objKeys[1] = "Period2";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Period2;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 3
					objKeys[0] = "8";
					objKeys[1] = "Period3";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Period3;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 1 available
					objKeys[0] = "8";
					objKeys[1] = "Period1Available";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Available1;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 2 available
					objKeys[0] = "8";
					objKeys[1] = "Period2Available";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Available2;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 3 available
					objKeys[0] = "8";
					objKeys[1] = "Period3Available";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Available3;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 1 driving
					objKeys[0] = "8";
					objKeys[1] = "Period1Driving";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Driving1;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 2 driving
					objKeys[0] = "8";
					objKeys[1] = "Period2Driving";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Driving2;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 3 driving
					objKeys[0] = "8";
					objKeys[1] = "Period3Driving";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Driving3;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 1 passive
					objKeys[0] = "8";
					objKeys[1] = "Period1Passive";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Passive1;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 2 passive
					objKeys[0] = "8";
					objKeys[1] = "Period2Passive";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Passive2;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 3 passive
					objKeys[0] = "8";
					objKeys[1] = "Period3Passive";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Passive3;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 1 time from
					objKeys[0] = "8";
					objKeys[1] = "Period1From";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.TimeFrom1;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 2 time from
					objKeys[0] = "8";
					objKeys[1] = "Period2From";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.TimeFrom2;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 3 time from
					objKeys[0] = "8";
					objKeys[1] = "Period3From";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.TimeFrom3;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 1 resting
					objKeys[0] = "8";
					objKeys[1] = "Period1Resting";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Resting1;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();
					
					//period 2 resting
					objKeys[0] = "8";
					objKeys[1] = "Period2Resting";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Resting2;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 3 resting
					objKeys[0] = "8";
					objKeys[1] = "Period3Resting";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Resting3;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 1 time to
					objKeys[0] = "8";
					objKeys[1] = "Period1To";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.TimeTo1;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 2 time to
					objKeys[0] = "8";
					objKeys[1] = "Period2To";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.TimeTo2;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//period 3 time to
					objKeys[0] = "8";
					objKeys[1] = "Period3To";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.TimeTo3;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

                    objKeys[0] = "8";
                    // The three Val rows follow the same per-period pattern as the blocks above.
                    objKeys[1] = "Period1Val";
                    objKeys[2] = strUserID;

                    drTableRow = dtblTableData.Rows.Find(objKeys);

                    drTableRow.BeginEdit();
                    drTableRow["KF_PARAM_VALUE"] = voReportSetting.Period1Val;
                    drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
                    drTableRow.EndEdit();

                    objKeys[0] = "8";
                    objKeys[1] = "Period2Val";
                    objKeys[2] = strUserID;

                    drTableRow = dtblTableData.Rows.Find(objKeys);

                    drTableRow.BeginEdit();
                    drTableRow["KF_PARAM_VALUE"] = voReportSetting.Period2Val;
                    drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
                    drTableRow.EndEdit();

                    objKeys[0] = "8";
                    objKeys[1] = "Period3Val";
                    objKeys[2] = strUserID;

                    drTableRow = dtblTableData.Rows.Find(objKeys);

                    drTableRow.BeginEdit();
                    drTableRow["KF_PARAM_VALUE"] = voReportSetting.Period3Val;
                    drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
                    drTableRow.EndEdit();

                    objKeys[0] = "8";
                    // This is the last row edited in group '8' by this method. Any further setting
                    // row for this report has to be edited before the Update below to be saved.
                    objKeys[1] = "LicencePassport";
                    objKeys[2] = strUserID;

                    drTableRow = dtblTableData.Rows.Find(objKeys);

                    drTableRow.BeginEdit();
                    drTableRow["KF_PARAM_VALUE"] = voReportSetting.LicencePassport;
                    drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
                    drTableRow.EndEdit();

                    // Creating the builder is enough. It attaches to the adapter and supplies
                    // UPDATE commands derived from the SELECT and the primary key when Update
                    // runs.
                    SqlCommandBuilder sqlCmdBldPrj = new SqlCommandBuilder(sqlAdapProject);
                    // Update sends one UPDATE per modified row and leaves loaded but unedited rows
                    // alone. No transaction is opened here, so rows sent before a failing one stay
                    // written. An UPDATE that matches no row raises DBConcurrencyException, which
                    // the general catch turns into -262.
                    sqlAdapProject.Update(dsData, "KT_PARAM_SETTINGS");

					return 0;
			}
			catch(SqlException sqlexc)
			{
                // SQL errors are logged and the server error number is returned, so callers
                // receive a positive value distinct from 0 and the negative codes.
                Logger.GetInstance().Log("Error :" + sqlexc.Message, "SaveReportSettingDR", "DBSettings");
				return sqlexc.Number;
			}
			catch(Exception exc)
			{
                Logger.GetInstance().Log("Error :" + exc.Message, "SaveReportSettingDR", "DBSettings");
				// Every other failure shares -262 with the date mismatch, including a missing row,
				// an empty result, an unparsable date and a concurrency conflict.
				return -262;
			}
		}

		#endregion

		#region SaveReportSettingVR
		/// <summary>
		/// Saves the vehicle-report settings into parameter group '11' for strUserID. It uses the
		/// same load, date check, edit and Update sequence as SaveReportSettingDR, with the same
		/// return codes.
		/// </summary>
		public int SaveReportSettingVR(string strUserID,VOReportSetting voReportSetting)
		{	
			try 
			{
				DataTable dtblTableData ; 
				DataRow drTableRow;
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

				string strSQLQuery ="SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,";
				strSQLQuery += "a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a ";
				strSQLQuery += "WHERE a.KF_OPER_CODE = @OperCode";
				// Group '11' is loaded here, so the keys below must use "11" as their first value.
				strSQLQuery += " AND a.KF_PARAM_CODE = '11'";
									
				SqlDataAdapter sqlAdapProject = new SqlDataAdapter(strSQLQuery,dbConn);
				sqlAdapProject.SelectCommand.Parameters.AddWithValue("@OperCode", strUserID ?? string.Empty);
				DataSet dsData = new DataSet();

                sqlAdapProject.Fill(dsData, "KT_PARAM_SETTINGS");
                // As in the DR save, FillSchema supplies the primary key that Find and the command
                // builder need.
                sqlAdapProject.FillSchema(dsData, SchemaType.Source, "KT_PARAM_SETTINGS");

				dtblTableData = new DataTable();
				dtblTableData = dsData.Tables["KT_PARAM_SETTINGS"];
				
				// The date check runs against the first returned row of group '11', so it depends
				// only on this group's stamps.
				DateTime aUpdateDate = Convert.ToDateTime(dsData.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString());

				//check for date is same as that in KT_PARAM_SETTINGS
				int iTemp = voReportSetting.dtDateOfChart.CompareTo(aUpdateDate);

				if(iTemp != 0) //means not the same
				{
					// A mismatch returns before any edit, leaving the group unchanged.
					return -262;
				}

				object[] objKeys = new Object[3];
				
				//Fill in the data in datacolumns for KT_PARAM_SETTINGS
				//chart date
				objKeys[0] = "11";
				// Five rows are edited in this group: chart date, read date, reminder, reminder
				// months/days and activity date. A missing one ends in -262 before anything is
				// written.
				objKeys[1] = "VehChartDate";
				objKeys[2] = strUserID;
			
				drTableRow = dtblTableData.Rows.Find(objKeys);
				
				drTableRow.BeginEdit();
				drTableRow["KF_PARAM_VALUE"] = voReportSetting.DateOfChartVR;
				drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
				drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
				drTableRow.EndEdit();

				//reading date
				objKeys[0] = "11";
				objKeys[1] = "VehReadDate";
				objKeys[2] = strUserID;
			
				drTableRow = dtblTableData.Rows.Find(objKeys);
				
				drTableRow.BeginEdit();
				drTableRow["KF_PARAM_VALUE"] = voReportSetting.ReadingDateVR;
				drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
				drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
				drTableRow.EndEdit();

				//reminder
				objKeys[0] = "11";
				// The key name must match the stored KF_PARAM_NAME text, just as it is written
				// here.
				objKeys[1] = "VUDOwnloadReminder";
				objKeys[2] = strUserID;
			
				drTableRow = dtblTableData.Rows.Find(objKeys);
				
				drTableRow.BeginEdit();
				drTableRow["KF_PARAM_VALUE"] = voReportSetting.ReminderVR;
				drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
				drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
				drTableRow.EndEdit();

				//VU Downlaod reminder
				objKeys[0] = "11";
				objKeys[1] = "VUDownloadReminderMonthsDays";
				objKeys[2] = strUserID;
			
				drTableRow = dtblTableData.Rows.Find(objKeys);
				
				drTableRow.BeginEdit();
				// The months/days reminder value is written as given; no conversion or range check
				// is applied here.
				drTableRow["KF_PARAM_VALUE"] = voReportSetting.VUDownloadReminderMonthsDays;
				drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
				drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
				drTableRow.EndEdit();

				//activity date
				objKeys[0] = "11";
				objKeys[1] = "ActivityDateVR";
				objKeys[2] = strUserID;
			
				drTableRow = dtblTableData.Rows.Find(objKeys);
				
				drTableRow.BeginEdit();
				drTableRow["KF_PARAM_VALUE"] = voReportSetting.ActivityDateVR;
				drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
				drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
				drTableRow.EndEdit();
				
				// The builder attaches to the adapter so that Update has UPDATE commands for the
				// five edited rows.
				SqlCommandBuilder sqlCmdBldPrj = new SqlCommandBuilder(sqlAdapProject);
                sqlAdapProject.Update(dsData, "KT_PARAM_SETTINGS");

				return 0;
			}
			catch(SqlException sqlexc)
			{
                Logger.GetInstance().Log("Error :" + sqlexc.Message, "SaveReportSettingVR", "DBSettings");
				// The server error number is passed straight back to the caller, as in the other
				// savers.
				return sqlexc.Number;
			}
			catch(Exception exc)
			{
                Logger.GetInstance().Log("Error :" + exc.Message, "SaveReportSettingVR", "DBSettings");
				// Any other failure becomes -262, the same code as a date mismatch.
				return -262;
			}
		}

		#endregion

		#region SaveReportSettingInf
		/// <summary>
		/// Saves the information settings into the same group '8' rows that SaveReportSettingDR
		/// loads: exceptions, driver letter language, article number and seriousness indicator. It
		/// uses the same return codes.
		/// </summary>
		public int SaveReportSettingInf(string strUserID,VOReportSetting voReportSetting)
		{	
			try 
			{
				DataTable dtblTableData ; 
				DataRow drTableRow;
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

				string strSQLQuery ="SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,";
					strSQLQuery += "a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a ";
					strSQLQuery += "WHERE a.KF_OPER_CODE = @OperCode";
					strSQLQuery += " AND a.KF_PARAM_CODE = '8'";

				SqlDataAdapter sqlAdapProject = new SqlDataAdapter(strSQLQuery,dbConn);
				// A null user ID is sent as an empty string, as in the other savers.
				sqlAdapProject.SelectCommand.Parameters.AddWithValue("@OperCode", strUserID ?? string.Empty);

				DataSet dsData = new DataSet();
                sqlAdapProject.Fill(dsData, "KT_PARAM_SETTINGS");
                // FillSchema again supplies the primary key that Rows.Find needs.
                sqlAdapProject.FillSchema(dsData, SchemaType.Source, "KT_PARAM_SETTINGS");

				dtblTableData = new DataTable();
				dtblTableData = dsData.Tables["KT_PARAM_SETTINGS"];
				
				// Unlike the other two savers, this one takes the compared date from the fifth
				// returned row (index 4). The group therefore needs at least five rows for this
				// operator, or the indexer throws and -262 is returned.
				string strUpdateDate = dsData.Tables["KT_PARAM_SETTINGS"].Rows[4]["KF_UPDATE_DATE"].ToString();

				DateTime aUpdateDate = Convert.ToDateTime(strUpdateDate);

				//check for date is same as that in KT_PARAM_SETTINGS
				int iTemp = voReportSetting.dtDateOfChart.CompareTo(aUpdateDate);

				if(iTemp != 0) //means not the same
				{
					// A mismatch returns before any row is touched.
					return -262;
				}

				//Fill in the data in datacolumns for KT_PARAM_SETTINGS
				//exceptions
					
					//check for the keys 
					object[] objKeys = new Object[3];
					
					// The keys follow the same three-part order as in the DR save, with code "8"
					// because the rows are shared with that group.
					objKeys[0] = "8";
					objKeys[1] = "Exceptions";
					objKeys[2] = strUserID;

					// If the Exceptions row is absent, Find returns null, BeginEdit throws and the
					// general catch returns -262.
					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					// Each of the four rows receives one voReportSetting property and a fresh
					// update user and date.
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.Exceptions;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//driver letter language
					objKeys[0] = "8";
					objKeys[1] = "DriverLetterLanguage";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.DrvLetter;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//article number
					objKeys[0] = "8";
					objKeys[1] = "ArticleNo";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.ArticleNo;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					//seriousness indicator
					objKeys[0] = "8";
					objKeys[1] = "SeriousnessInd";
					objKeys[2] = strUserID;

					drTableRow = dtblTableData.Rows.Find(objKeys);
					
					drTableRow.BeginEdit();
					drTableRow["KF_PARAM_VALUE"] = voReportSetting.SeriousnessInd;
					drTableRow["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
					drTableRow["KF_UPDATE_DATE"] = DateTime.Now;
					drTableRow.EndEdit();

					// The builder supplies UPDATE commands for the four edited rows.
					SqlCommandBuilder sqlCmdBldPrj = new SqlCommandBuilder(sqlAdapProject);
                    // Only the four rows edited above are Modified, so only they are written back.
                    sqlAdapProject.Update(dsData, "KT_PARAM_SETTINGS");
												
					return 0;
			}
			catch(SqlException sqlexc)
			{
                Logger.GetInstance().Log("Error :" + sqlexc.Message, "SaveReportSettingInf", "DBSettings");
				// The SQL error number goes back to the caller unchanged.
				return sqlexc.Number;
			}
			catch(Exception exc)
			{
                Logger.GetInstance().Log("Error :" + exc.Message, "SaveReportSettingInf", "DBSettings");
				// All other failures share -262 with the date mismatch.
				return -262;
			}
		}

		#endregion
        
        #region SaveTachographType
        /// <summary>
        /// Inserts one tachograph type built from inVOTachType into kt_tachograph_types inside a
        /// transaction. It returns 0 on success, -205 for SQL Server error 547, a constraint
        /// conflict such as a foreign key or check, and -173 for any other failure or when the
        /// insert doesn't affect exactly one row. inVOTachType is passed by ref but only read here.
        /// </summary>
        public int SaveTachographType(ref VOTachographType inVOTachType)
        {

            // The transaction is declared outside the try so both catch blocks can roll it back.
            // It stays null if getting the connection or starting the transaction fails, and then
            // no rollback is attempted.
            SqlTransaction objTrans = null;
            try
            {
                SqlConnection Conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // BeginTransaction needs an already open connection. The command below must carry
                // this transaction, because SqlClient refuses to run a command on a connection
                // with a pending local transaction unless the command is enlisted in it.
                objTrans = Conn.BeginTransaction();

                string strKTTachInsert = "insert into kt_tachograph_types("
                                        + "KF_TCO_TYPE, "
                                        + "KF_MIN_DIST_FROM_CENTRE, "
                                        + "KF_MAX_DIST_FROM_CENTRE,"
                                        + "KF_MIN_CONSUMPTION,"
                                        + "KF_MAX_CONSUMPTION,"
                                        + "KF_CONSUMPTION,"
                                        + "KF_MIN_DIST_FOR_MODES,"
                                        + "KF_MAX_DIST_FOR_MODES,"
                                        + "KF_DRIVING_WIDTH,"
                                        + "KF_ACTIVE_WIDTH,"
                                        + "KF_PASSIVE_WIDTH,"
                                        + "KF_REST_WIDTH,"
                                        + "KF_SOURCE,"
                                        + "KF_UPDATE_DATE,"
                                        + "KF_UPDATE_USER) values("
                                        + "@TCOName,"
                                        + "@TCOMinDist,"
                                        + "@TCOMaxDist,"
                                        + "@TCOMinCons,"
                                        + "@TCOMaxCons,"
                                        + "@TCOCons,"
                                        + "@TCOMinMode,"
                                        + "@TCOMaxMode,"
                                        + "@TCODriving,"
                                        + "@TCOActive,"
                                        + "@TCOPassive,"
                                        + "@TCORest,"
                                        + "@TCOSource,"
                                        + "@TCODate,"
                                        + "@TCOUser"
                                        + ")";
                            
                // Only the SQL text with its placeholders is logged; parameter values are not part
                // of the logged string.
                Logger.GetInstance().Log("Query = " + strKTTachInsert, "SaveTachographType", "DBSettings");
                SqlCommand objCommand = new SqlCommand();
                objCommand.Transaction = objTrans;
                objCommand.CommandText = strKTTachInsert;
                // Taking the connection from the transaction ensures the command runs on the
                // connection the transaction belongs to.
                objCommand.Connection = objTrans.Connection;
                // Each value object property binds to its matching placeholder by name, so the
                // order of Add calls doesn't matter.
                objCommand.Parameters.Add(new SqlParameter("@TCOName", inVOTachType.TachTypeName ));
                objCommand.Parameters.Add(new SqlParameter("@TCOMinDist", inVOTachType.TachTypeMinDist ));
                objCommand.Parameters.Add(new SqlParameter("@TCOMaxDist", inVOTachType.TachTypeMaxDist ));
                objCommand.Parameters.Add(new SqlParameter("@TCOMinCons", inVOTachType.TachTypeMinCons ));
                objCommand.Parameters.Add(new SqlParameter("@TCOMaxCons", inVOTachType.TachTypeMaxCons ));
                objCommand.Parameters.Add(new SqlParameter("@TCOCons", inVOTachType.TachTypeConsumption ));
                objCommand.Parameters.Add(new SqlParameter("@TCOMinMode", inVOTachType.TachTypeMinMode ));
                objCommand.Parameters.Add(new SqlParameter("@TCOMaxMode", inVOTachType.TachTypeMaxMode ));
                objCommand.Parameters.Add(new SqlParameter("@TCODriving", inVOTachType.TachTypeDriving ));
                objCommand.Parameters.Add(new SqlParameter("@TCOActive", inVOTachType.TachTypeActive ));
                objCommand.Parameters.Add(new SqlParameter("@TCOPassive", inVOTachType.TachTypePassive ));
                objCommand.Parameters.Add(new SqlParameter("@TCORest", inVOTachType.TachTypeRest ));
                // KF_SOURCE is fixed to "M" for every row this method inserts. The date and user
                // come from the clock and Globals.UserCode rather than from the value object.
                objCommand.Parameters.Add(new SqlParameter("@TCOSource", "M" ));
                objCommand.Parameters.Add(new SqlParameter("@TCODate", DateTime.Now));
                objCommand.Parameters.Add(new SqlParameter("@TCOUser", Globals.UserCode));

                int iRetVal2 = 0;

                // ExecuteNonQuery returns the number of rows the INSERT affected.
                iRetVal2 = objCommand.ExecuteNonQuery();

                // A single-row INSERT normally reports 1. Any other count is treated as failure
                // and the transaction is rolled back.
                if (iRetVal2 == 1)
                {
                    objTrans.Commit();
                    return 0;
                }
                else
                {
                    objTrans.Rollback();
                    // -173 is also the code used for non-constraint SQL errors and other
                    // exceptions below.
                    return -173;
                }
            }
            catch (SqlException sqlexc)
            {
                // The rollback undoes any partial work before the error is mapped to a return
                // code.
                if (objTrans != null)
                    objTrans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlexc.Message, "SaveTachographType", "DBSettings");
                // 547 is SQL Server's constraint-conflict error. It is mapped to its own code,
                // -205, so callers can tell it apart, and all other SQL errors become -173.
                if(sqlexc.Number == 547) 
                    return -205;
                return -173;
            }
            catch (Exception exc)
            {
                // Non-SQL failures also roll back when a transaction was started, then return
                // -173.
                if (objTrans != null)
                    objTrans.Rollback();
                Logger.GetInstance().Log("Error : " + exc.Message, "SaveTachographType", "DBSettings");
                return -173;
            }
        }
        #endregion
		}
		
}
