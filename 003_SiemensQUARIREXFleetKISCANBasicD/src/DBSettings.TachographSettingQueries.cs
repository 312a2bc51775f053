/*
 * Reads per-operator parameter rows from KT_PARAM_SETTINGS into a fresh DataSet under that table
 * name. Each method builds a parameterised SELECT on a connection from the DBConn singleton and
 * fills the caller's ref DataSet. It returns 0 on success, the SqlException number on a database
 * error, or -260 on any other exception, logging the message either way.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBSettings
	{
		/// <summary>
		/// The ref DataSet is replaced only once the try reaches the new DataSet line, so an
		/// exception before that leaves the caller's object untouched.
		/// </summary>
		public int GetTachographSetting(string strUserId,ref DataSet dsDefaultValues)
		{
			try
			{     
				string strQuery;
				SqlConnection oMsAccConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				// The join keeps only codes 5, 6 and 7 whose KT_APP_PARAM level is 'U'.
				strQuery="SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a,KT_APP_PARAM b WHERE a.KF_PARAM_CODE = b.KF_PARAM_CODE " +"AND a.KF_OPER_CODE = @OperCode " + "AND b.KF_PARAM_LEVEL = 'U' AND (a.KF_PARAM_CODE=5 OR a.KF_PARAM_CODE=6 OR a.KF_PARAM_CODE=7)";
				SqlDataAdapter oMsAccDA = new SqlDataAdapter(strQuery,oMsAccConn);  
				oMsAccDA = new SqlDataAdapter(strQuery,oMsAccConn);  
				// A null user id is sent as an empty string.
				oMsAccDA.SelectCommand.Parameters.AddWithValue("@OperCode", strUserId ?? string.Empty);
				dsDefaultValues = new DataSet();             
				// FillSchema loads column types and keys from the source before Fill adds rows
				// into the same named table.
				oMsAccDA.FillSchema(dsDefaultValues, SchemaType.Source,"KT_PARAM_SETTINGS");
				oMsAccDA.Fill(dsDefaultValues,"KT_PARAM_SETTINGS");
				return 0;
			}
			catch(SqlException oMsAccExc)
			{
				Common.Logger.GetInstance().Log("Error :"+ oMsAccExc.Message,"GetTachographSetting","DBSettings");
				return oMsAccExc.Number;
			}
			catch(Exception oExc)
			{
				Common.Logger.GetInstance().Log("Error :"+ oExc.Message,"GetTachographSetting","DBSettings");
				return -260;
			}
		}
		
		public int GetApplyToChartSetting(string strUserId,ref DataSet dsDefaultValues)
		{
			try
			{     
				string strQuery;
				SqlConnection oMsAccConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				// Unlike the query above, this one has no level join, matches codes 15 and 7, and
				// also returns KF_OPER_CODE.
				strQuery="SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a "+"WHERE (a.KF_PARAM_CODE = '15' OR a.KF_PARAM_CODE = '7') " +"AND a.KF_OPER_CODE = @OperCode" ;
				SqlDataAdapter oMsAccDA = new SqlDataAdapter(strQuery,oMsAccConn);  
				oMsAccDA = new SqlDataAdapter(strQuery,oMsAccConn);  
				oMsAccDA.SelectCommand.Parameters.AddWithValue("@OperCode", strUserId ?? string.Empty);
				dsDefaultValues = new DataSet();             
				oMsAccDA.FillSchema(dsDefaultValues, SchemaType.Source,"KT_PARAM_SETTINGS");
				oMsAccDA.Fill(dsDefaultValues,"KT_PARAM_SETTINGS");
				return 0;
			}
			catch(SqlException oMsAccExc)
			{
				Common.Logger.GetInstance().Log("Error :"+ oMsAccExc.Message,"GetApplyToChartSetting","DBSettings");
				// The database error number goes back to the caller, so the caller must treat any
				// nonzero result as a failure.
				return oMsAccExc.Number;
			}
			catch(Exception oExc)
			{
				Common.Logger.GetInstance().Log("Error :"+ oExc.Message,"GetApplyToChartSetting","DBSettings");
				return -260;
			}
		}
	}
}
