/*
 * Saves one operator's archive settings, which are stored as name/value rows in KT_PARAM_SETTINGS.
 * There is one method per option group: vehicle-unit overview options (code '20'), driver-card
 * retrieval options (code '19') and vehicle-unit retrieval options (code '20'). Each method loads
 * the operator's rows for one code into a DataSet and adds the source schema so rows can be found
 * by key. It then compares a timestamp held by the caller with a stored update date and stops with
 * -613 on mismatch. Otherwise it edits the named rows in memory and writes them back through a
 * generated update command. Results are 0 on success, the SQL Server error number for a
 * SqlException, and -262 for any other exception, each logged under the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
public partial class DBSettings
{
		#region UpdateOptions
		/// <summary>
		/// Writes the vehicle-unit overview options from voVUArchiveOptions into the code '20' rows
		/// of operator strUserId. Every named row must already exist, because rows are only edited
		/// and none is added.
		/// </summary>
		public int SaveVehicleUnitArchiveOptionsOver(string strUserId, VOVUArchiveOptions voVUArchiveOptions)
		{
			try
			{
				DataTable dtParamSettings;
				DataRow drParamSettings;
				// The adapter's Fill and Update open this connection when it is closed and return
				// it to its earlier state, so nothing here opens or closes it.
				SqlConnection cnn_sql = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				// The select lists every column the generated update needs, including the key
				// columns, so SqlCommandBuilder can build an UPDATE from it.
				String sqlQuery="SELECT KF_PARAM_CODE,KF_PARAM_NAME,KF_PARAM_VALUE,KF_OPER_CODE,KF_UPDATE_USER,KF_UPDATE_DATE FROM KT_PARAM_SETTINGS " +
					" WHERE  KF_PARAM_CODE = '20' AND KF_OPER_CODE = @OperCode ";
				SqlDataAdapter ParamSettingsAdapter = new SqlDataAdapter(sqlQuery,cnn_sql);
				// A null operator becomes DBNull, and "= NULL" matches no row. The empty result
				// then makes the Rows[0] read below throw, and the method returns -262.
				ParamSettingsAdapter.SelectCommand.Parameters.AddWithValue("@OperCode", (object)strUserId ?? DBNull.Value);
				DataSet tempParamSettings = new DataSet();

				// Fill loads the data and FillSchema then adds the source primary key to the same
				// table. Without that key, Rows.Find below would throw because the table would
				// have no primary key.
				ParamSettingsAdapter.Fill(tempParamSettings,"KT_PARAM_SETTINGS");
				ParamSettingsAdapter.FillSchema(tempParamSettings,SchemaType.Source,"KT_PARAM_SETTINGS");
				
				dtParamSettings = new DataTable();
				dtParamSettings = tempParamSettings.Tables["KT_PARAM_SETTINGS"];

				// The stored date goes through ToString and back, which keeps whole seconds only.
				// So the caller's dtVUAOpt must match the stored value to the second with no
				// fractional part. The row checked is the first returned, and no ORDER BY sets
				// which row that is.
				DateTime dtUpdateDate = Convert.ToDateTime(tempParamSettings.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString());
       
				// The timestamp check is made before any edit. If it fails, nothing is written and
				// the loaded DataSet is simply dropped.
				if(voVUArchiveOptions.dtVUAOpt.CompareTo(dtUpdateDate) !=0)
				{
					// For example, suppose the caller read the options at one time and another
					// save later rewrote the row's KF_UPDATE_DATE with DateTime.Now. CompareTo is
					// then non-zero, and the caller gets -613 instead of overwriting the newer
					// values.
					return -613;
				}


				object [] objParamSettingsID;

				// Find takes one value per primary-key column, in the key's column order. Here
				// that is code, parameter name and operator. Slot 1 is then reused for each
				// parameter name below.
				objParamSettingsID= new object[3];
				objParamSettingsID[0] = "20";
				objParamSettingsID[1] = "VUArchVUSerialNoOver";
				objParamSettingsID[2] = strUserId;

				// Find returns null when no row has this key. BeginEdit then throws, the general
				// catch returns -262, and none of the edits made so far is saved.
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.VUSerialNumberOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				// Each edited row gets a new DateTime.Now stamp. Later saves compare against these
				// stored dates, so a caller has to reload before saving again.
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchDownloadDateOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.DownloadDateTimeOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchStatusActivityDataOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] =   voVUArchiveOptions.StatusActivityDataOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchFirstActivityOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.FirstActivityOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchLastActivityOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.LastActivityOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				// This block edits the same VUArchLastActivityOver row with the same value again,
				// so the row holds the same data after it.
				objParamSettingsID[1] = "VUArchLastActivityOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.LastActivityOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchStatusSpeedDataOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.StatusSpeedDataOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchStatusEventsFaultsDataOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.StatusEventsAndFaultsDataOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchStatusTechDataOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.StatusTechnicalDataOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchFileSizeOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.FileSizeOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchFileNameOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.FileNameOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchCommentOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.CommentOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchSpeedStartOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.SpeedStartOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchSpeedEndOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.SpeedEndOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchLastEventOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.LastEventOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchLastFaultOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.LastFaultOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "VUArchArchiveDateOver";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.ArchiveDateTimeOver;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				// Creating the builder attaches it to the adapter, so Update on the next line can
				// produce UPDATE commands from the select query.
				SqlCommandBuilder objComdBuilder = new SqlCommandBuilder(ParamSettingsAdapter);
				// Update sends only rows whose state changed to Modified during the edits above.
				// Rows read but not edited are left as they are.
				ParamSettingsAdapter.Update(tempParamSettings, "KT_PARAM_SETTINGS");

				return 0;
			}
			catch(SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error :"+SQLExp.Message,"SaveVehicleUnitArchiveOptionsOver","DBSettings");
				// Database errors return their SQL Server error number, which lets the caller tell
				// them apart from -613 and -262.
				return SQLExp.Number;
				
			}
			catch(Exception exp)
			{  
				Logger.GetInstance().Log("Error :"+exp.Message,"SaveVehicleUnitArchiveOptionsOver","DBSettings");
				// All other exceptions, such as a missing row, a null Find result or an unparsable
				// date, are logged and reported as -262.
				return -262; 
			}
		}

		/// <summary>
		/// Writes the two driver-card retrieval options of voDCArchiveOptions into operator
		/// strUserId's code '19' rows. It checks dtDCAOpt against a stored update date first, using
		/// the same load and compare steps as the overview save.
		/// </summary>
		public int SaveDriverCardArchiveOptionsRetr(string strUserId, VODCArchiveOptions voDCArchiveOptions)
		{
			try
			{
				DataTable dtParamSettings;
				DataRow drParamSettings;
				SqlConnection cnn_sql = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				String sqlQuery="SELECT KF_PARAM_CODE,KF_PARAM_NAME,KF_PARAM_VALUE,KF_OPER_CODE,KF_UPDATE_USER,KF_UPDATE_DATE FROM" +
					" KT_PARAM_SETTINGS WHERE  KF_PARAM_CODE = '19' AND KF_OPER_CODE = @OperCode ";;
				SqlDataAdapter ParamSettingsAdapter = new SqlDataAdapter(sqlQuery,cnn_sql);
				ParamSettingsAdapter.SelectCommand.Parameters.AddWithValue("@OperCode", (object)strUserId ?? DBNull.Value);
				DataSet tempParamSettings = new DataSet();

				ParamSettingsAdapter.Fill(tempParamSettings,"KT_PARAM_SETTINGS");
				// The schema read after the data gives the table its primary key, which the
				// Rows.Find calls below need.
				ParamSettingsAdapter.FillSchema(tempParamSettings,SchemaType.Source,"KT_PARAM_SETTINGS");
				
				dtParamSettings = new DataTable();
				dtParamSettings = tempParamSettings.Tables["KT_PARAM_SETTINGS"];

				// The check reads the row at index 21 of the result, so the operator needs at
				// least 22 code '19' rows. With fewer, the index throws and the method returns
				// -262. Without an ORDER BY, the row order comes from the server.
				DateTime dtUpdateDate = Convert.ToDateTime(tempParamSettings.Tables["KT_PARAM_SETTINGS"].Rows[21]["KF_UPDATE_DATE"].ToString());
       
				// A differing value, including one that differs only in fractional seconds,
				// returns -613 before any row is edited.
				if(voDCArchiveOptions.dtDCAOpt.CompareTo(dtUpdateDate) !=0)
				{
					return -613;
				}
				
				object [] objParamSettingsID;

				objParamSettingsID= new object[3];
				// The key array carries code '19' here. If it did not match the code in the WHERE
				// clause, Find could not locate the loaded rows and would return null.
				objParamSettingsID[0] = "19";
				objParamSettingsID[1] = "DCArchPromptForArchDelRetr";
				objParamSettingsID[2] = strUserId;
				// Both rows must exist. If the second is missing, the first edit is dropped too,
				// because Update runs only after both edits.
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] =  voDCArchiveOptions.PromptForArchiveDelRetr;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				objParamSettingsID[1] = "DCArchTargetDirRetr";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voDCArchiveOptions.TargetDirectoryRetr;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				// The builder is created after the edits and before Update. Update needs it
				// because the adapter here has no UpdateCommand of its own.
				SqlCommandBuilder objComdBuilder = new SqlCommandBuilder(ParamSettingsAdapter);
				ParamSettingsAdapter.Update(tempParamSettings, "KT_PARAM_SETTINGS");
				
				return 0;
			}
			catch(SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error :"+SQLExp.Message,"SaveDriverCardArchiveOptionsRetr","DBSettings");
				return SQLExp.Number;
			}
			catch(Exception exp)
			{  
				Logger.GetInstance().Log("Error :"+exp.Message,"SaveDriverCardArchiveOptionsRetr","DBSettings");
				return -262; 
			}
		}

		/// <summary>
		/// Writes the two vehicle-unit retrieval options of voVUArchiveOptions into operator
		/// strUserId's code '20' rows. It loads the same row set as
		/// SaveVehicleUnitArchiveOptionsOver but checks a different row's update date.
		/// </summary>
		public int SaveVehicleUnitArchiveOptionsRetr(string strUserId, VOVUArchiveOptions voVUArchiveOptions)
		{
			try
			{
				DataTable dtParamSettings;
				DataRow drParamSettings;
				SqlConnection cnn_sql = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				String sqlQuery="SELECT KF_PARAM_CODE,KF_PARAM_NAME,KF_PARAM_VALUE,KF_OPER_CODE,KF_UPDATE_USER,KF_UPDATE_DATE FROM" +
					" KT_PARAM_SETTINGS WHERE  KF_PARAM_CODE = '20' AND KF_OPER_CODE = @OperCode ";;
				SqlDataAdapter ParamSettingsAdapter = new SqlDataAdapter(sqlQuery,cnn_sql);
				ParamSettingsAdapter.SelectCommand.Parameters.AddWithValue("@OperCode", (object)strUserId ?? DBNull.Value);
				DataSet tempParamSettings = new DataSet();

				ParamSettingsAdapter.Fill(tempParamSettings,"KT_PARAM_SETTINGS");
				ParamSettingsAdapter.FillSchema(tempParamSettings,SchemaType.Source,"KT_PARAM_SETTINGS");
				
				dtParamSettings = new DataTable();
				dtParamSettings = tempParamSettings.Tables["KT_PARAM_SETTINGS"];

				// The update date is taken from the row at index 16, so at least 17 rows must be
				// returned. The value goes through a string, which drops fractional seconds, so
				// dtVUAOpt must carry none to compare equal.
				DateTime dtUpdateDate = Convert.ToDateTime(tempParamSettings.Tables["KT_PARAM_SETTINGS"].Rows[16]["KF_UPDATE_DATE"].ToString());
       
				if(voVUArchiveOptions.dtVUAOpt.CompareTo(dtUpdateDate) !=0)
				{
					return -613;
				}


				object [] objParamSettingsID;

				objParamSettingsID= new object[3];
				objParamSettingsID[0] = "20";
				// The key order again follows the table's primary key: code '20', parameter name,
				// then operator.
				objParamSettingsID[1] = "VUArchTargetDirRetr";
				objParamSettingsID[2] = strUserId;
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.TargetDirectoryRetr;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();


				// Only slot 1 changes, so the code and operator from the first lookup are used
				// again for this row.
				objParamSettingsID[1] = "VUArchPromptForArchDelRetr";
				drParamSettings = dtParamSettings.Rows.Find(objParamSettingsID);
				drParamSettings.BeginEdit();
				drParamSettings["KF_PARAM_VALUE"] = voVUArchiveOptions.PromptForArchiveDelRetr;
				drParamSettings["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''"); ;
				drParamSettings["KF_UPDATE_DATE"] = DateTime.Now;
				drParamSettings.EndEdit();

				SqlCommandBuilder objComdBuilder = new SqlCommandBuilder(ParamSettingsAdapter);
				// Both edited rows go to the database in the same Update call. The method returns
				// 0 only if that call completes without throwing.
				ParamSettingsAdapter.Update(tempParamSettings, "KT_PARAM_SETTINGS");
				
				return 0;
			}
			catch(SqlException SQLExp)
			{
				Logger.GetInstance().Log("Error :"+SQLExp.Message,"SaveVehicleUnitArchiveOptionsRetr","DBSettings");
				return SQLExp.Number;
			}
			catch(Exception exp)
			{  
				Logger.GetInstance().Log("Error :"+exp.Message,"SaveVehicleUnitArchiveOptionsRetr","DBSettings");
				return -262; 
			}
		}


		#endregion
}
}
