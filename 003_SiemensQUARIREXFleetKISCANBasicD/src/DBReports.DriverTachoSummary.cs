/*
 * Builds and runs the SQL behind two driver reports, filling a caller-supplied DataSet and
 * returning 0 on success or -1 after logging any exception. GetDriverTachoSummary picks one of
 * three queries by report type, scales odometer values to the configured distance unit, appends an
 * ordering taken from the driver-reference setting, and then localises unknown locations in the
 * filled rows. FillLAPDataset fills two tables with the same date and driver filter: activity rows
 * and the distinct drivers owning them. Both methods put the driver codes into the SQL as numbered
 * placeholders through GetDriverCodeFilter. AddDriverCodeParameters binds the matching values, and
 * the two must be called with the same array.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Layer provides a collection of resources for getting the data required for the Reports screen
	/// </summary>
	public partial class DBReports
	{
		/// <summary>
		/// Returns a DataSet containing the driver tacho summary details.
		/// </summary>
		/// <param name="strStDate">Start date.</param>
		/// <param name="strEdDate">End date.</param>
		/// <param name="strDrvCode">Driver code.</param>
		/// <param name="strRptType">Report type: Activity, chart or reading date.</param>
		/// <param name="ds">Dataset which will contain the driver tacho summary details.</param>
		/// <returns>0 if success or -1 if fail.</returns>
		public int GetDriverTachoSummary(string strStDate, string strEdDate, string[] strDrvCode, string strRptType,ref DataSet ds)
		{		
			try
			{
				string strSQL=null;
				// The placeholder list must come from the same array later passed to
				// AddDriverCodeParameters, or names and values will not line up.
				string strDrvCodeFilter=GetDriverCodeFilter(strDrvCode);
		
				string distUnit="0";
				string distance=Convert.ToString(Globals.GetInstance().Settings["Distance"]);
				// Only the exact setting "Km" keeps raw odometer values (factor 1). Any other
				// value scales by 0.62137, so a reading of 100 becomes 62.137.
				if(distance == "Km")
				{
					distUnit="1";
				}
				else
				{
					distUnit="0.62137";
				}

				SqlConnection myConnection=DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

				// Report type is compared with localised resource strings, so the caller must pass
				// the text for the current culture. If no branch matches, strSQL stays null and
				// the order-by append and Fill work on that.
				if(strRptType.Equals(ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture)))
				{
					// Groups activity rows per chart and day. STODO on the chart's first day is
					// the start odometer. On later days it is the finish odometer minus that day's
					// driving time (type 1, split flag 0 or 2) times distance per driving unit,
					// which is (fn-st)/total driving, with 0 treated as 1. FNODO mirrors this from
					// the start odometer. Example: st=1000, fn=1300, total driving 600, day
					// driving 200 gives a rate of 0.5, a later-day STODO of floor(1300-100)=1200,
					// and a first-day FNODO of floor(1000+100)=1100, before the unit factor. A -1
					// reading yields -1 unscaled.
					strSQL="SELECT a.KF_CHART_CODE " +
						", MAX(a.KF_ACT_ST_DT) AS ACTSTDT, "+
						"(SELECT MIN(KF_ACT_ST_TM) FROM KT_CHART_Activity e WHERE e.KF_CHART_CODE = a.KF_CHART_CODE AND e.KF_ACT_ST_DT = a.KF_ACT_ST_DT) AS ACTSTTM, "+
						"(SELECT MAX(KF_ACT_ST_TM+KF_ACT_DUR) FROM KT_CHART_Activity e WHERE e.KF_CHART_CODE = a.KF_CHART_CODE AND e.KF_ACT_ST_DT = a.KF_ACT_ST_DT and e.kf_split_flag IN (0, 2)) AS ACTFTTM,"+
						" CASE a.kf_act_st_dt WHEN c.kf_chart_st_dt THEN (Convert(float(8),b.kf_st_odo)*(Replace('"+distUnit+"',',','.'))) "+
						"	ELSE (case when(b.kf_st_odo = -1 OR b.kf_fn_odo = -1) then(-1) "+
						"		else(Convert(float(8),(convert(int,floor(b.kf_fn_odo-ISNULL((select sum(e.kf_act_dur) from KT_CHART_ACTIVITY e where e.kf_chart_code=b.kf_chart_code and e.kf_act_st_dt=a.kf_act_st_dt and e.KF_ACT_TYPE=1 and e.KF_SPLIT_FLAG IN (0,2)),0)* (convert(float,(b.kf_fn_odo - b.kf_st_odo)) / (Select ISNULL((CASE cc.kf_tot_driving WHEN 0 THEN 1 ELSE cc.kf_tot_driving END),1) FROM KT_CHART_CENTER cc WHERE cc.kf_chart_code=b.kf_chart_code))))))*(Replace('"+distUnit+"',',','.'))) end) "+
						" END AS STODO,case when(c.kf_chart_st_dt = c.kf_chart_fn_dt) then(Convert(float(8),b.kf_fn_odo)*(Replace('"+distUnit+"',',','.'))) "+
						"	else(CASE a.kf_act_st_dt WHEN c.kf_chart_st_dt THEN (case when(b.kf_st_odo = -1 OR b.kf_fn_odo = -1) then(-1) "+
						"		else(Convert(float(8),(convert(integer,floor(b.kf_st_odo + ISNULL((select sum(e.kf_act_dur) from KT_CHART_ACTIVITY e where e.kf_chart_code=b.kf_chart_code and e.kf_act_st_dt=a.kf_act_st_dt and e.KF_ACT_TYPE=1 and e.KF_SPLIT_FLAG IN (0,2)),0)* (convert(float,(b.kf_fn_odo - b.kf_st_odo)) / (Select ISNULL((CASE cc.kf_tot_driving WHEN 0 THEN 1 ELSE cc.kf_tot_driving END),1) FROM KT_CHART_CENTER cc WHERE cc.kf_chart_code=b.kf_chart_code ))))))*(Replace('"+distUnit+"',',','.'))) end) "+
						"	ELSE (Convert(float(8),b.kf_fn_odo)*(Replace('"+distUnit+"',',','.'))) end) "+
						" END AS FNODO, dbo.GetOvernightStLoc(a.kf_act_st_dt,a.kf_chart_code) AS STLOC, dbo.GetOvernightFnLoc(a.kf_act_st_dt,a.kf_chart_code) AS FNLOC, b.KF_COMMENT AS COMMENT, d.KF_FOR_NM AS FORENAME " +
						",d.KF_SUR_NM AS SURNAME,d.KF_DRV_ID_NO as DRVIDNO,d.KF_DRV_CODE as DRVCODE,f.KF_VEH_REG_NO AS VEHREGNO FROM KT_CHART_ACTIVITY a INNER JOIN KT_CHART_CENTER b ON a.KF_CHART_CODE = b.KF_CHART_CODE"+
						" INNER JOIN KT_CHART_DRIVER_VEHICLE c ON a.KF_CHART_CODE = c.KF_CHART_CODE"+
						"  INNER JOIN KT_DRIVER d ON c.KF_DRV_CODE = d.KF_DRV_CODE LEFT OUTER JOIN KT_VEHICLE f ON c.KF_VEH_CODE = f.KF_VEH_CODE " +
						"where convert(datetime,convert(char(10),a.KF_ACT_ST_DT ,101),101) between convert(datetime,'"+DateTime.Parse(strStDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(strEdDate).ToString("MM/dd/yyyy")+"',101) " +
						"and d.KF_DRV_CODE IN ("+ strDrvCodeFilter + ") GROUP BY a.KF_CHART_CODE, b.KF_CHART_CODE,c.KF_CHART_ST_DT,c.KF_CHART_FN_DT,a.KF_ACT_ST_DT, b.KF_ST_ODO, b.KF_FN_ODO, b.KF_ST_LOC, b.KF_FN_LOC, b.KF_COMMENT,d.KF_DRV_ID_NO,d.KF_DRV_CODE,d.KF_FOR_NM,d.KF_SUR_NM, f.KF_VEH_REG_NO";
				}
				else if (strRptType.Equals(ResourceHandler.GetValue("DateOfChart.True",Globals.GetInstance().Culture)))
				{
					// Chart-date mode returns one row per chart whose start date falls in the
					// range, using the chart's own times and odometers with no per-day split.
					strSQL = "SELECT c.KF_CHART_CODE,c.KF_CHART_ST_DT AS ACTSTDT,c.KF_CHART_ST_TM AS ACTSTTM,c.KF_CHART_FN_TM AS ACTFTTM, Convert(float(8),b.KF_ST_ODO)*(Replace('"+distUnit+"',',','.')) AS STODO, Convert(float(8),b.KF_FN_ODO)*(Replace('"+distUnit+"',',','.')) AS FNODO, b.KF_ST_LOC AS STLOC, b.KF_FN_LOC AS FNLOC, b.KF_COMMENT AS COMMENT, d.KF_FOR_NM AS FORENAME " +
						",d.KF_SUR_NM AS SURNAME, d.KF_DRV_ID_NO AS DRVIDNO, d.KF_DRV_CODE AS DRVCODE, f.KF_VEH_REG_NO AS VEHREGNO FROM KT_CHART_DRIVER_VEHICLE c INNER JOIN KT_CHART_CENTER b ON c.KF_CHART_CODE = b.KF_CHART_CODE INNER JOIN KT_DRIVER d ON c.KF_DRV_CODE = d.KF_DRV_CODE " +
						"LEFT OUTER JOIN KT_VEHICLE f ON c.KF_VEH_CODE = f.KF_VEH_CODE where convert(datetime,convert(char(10),c.KF_CHART_ST_DT,101),101) between convert(datetime,'"+DateTime.Parse(strStDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(strEdDate).ToString("MM/dd/yyyy")+"',101) and d.KF_DRV_CODE IN ("+ strDrvCodeFilter + ")";
				}
				else if (strRptType.Equals(ResourceHandler.GetValue("ReadingDate.True",Globals.GetInstance().Culture)))
				{
					// Same columns as chart-date mode, but filtered on the chart reading date
					// instead of the chart start date.
					strSQL = "SELECT c.KF_CHART_CODE,c.KF_CHART_ST_DT AS ACTSTDT,c.KF_CHART_ST_TM AS ACTSTTM,c.KF_CHART_FN_TM AS ACTFTTM, Convert(float(8),b.KF_ST_ODO)*(Replace('"+distUnit+"',',','.')) AS STODO,Convert(float(8),b.KF_FN_ODO)*(Replace('"+distUnit+"',',','.')) AS FNODO, b.KF_ST_LOC AS STLOC, b.KF_FN_LOC AS FNLOC, b.KF_COMMENT AS COMMENT, d.KF_FOR_NM AS FORENAME " +
						",d.KF_SUR_NM AS SURNAME, d.KF_DRV_ID_NO AS DRVIDNO, d.KF_DRV_CODE AS DRVCODE, f.KF_VEH_REG_NO AS VEHREGNO FROM KT_CHART_DRIVER_VEHICLE c INNER JOIN KT_CHART_CENTER b ON c.KF_CHART_CODE = b.KF_CHART_CODE INNER JOIN KT_DRIVER d ON c.KF_DRV_CODE = d.KF_DRV_CODE " +
						"LEFT OUTER JOIN KT_VEHICLE f ON c.KF_VEH_CODE = f.KF_VEH_CODE where convert(datetime,convert(char(10),b.KF_CHART_READ_DATE ,101),101) between convert(datetime,'"+DateTime.Parse(strStDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(strEdDate).ToString("MM/dd/yyyy")+"',101) and d.KF_DRV_CODE IN ("+ strDrvCodeFilter + ")";
					
				}

				// The stored setting is turned into a resource key and resolved for the current
				// culture before comparing. If neither known value matches, no ORDER BY is added
				// and row order is left to the server.
				string driverReferenceName=ResourceHandler.GetValue("DriverReferenceName."+Globals.GetInstance().Settings["DriverReferenceName"].ToString(),Globals.GetInstance().Culture);

				if(driverReferenceName.Equals(ResourceHandler.GetValue("DriverReferenceName.Driver Code,Surname forename Order by reference",Globals.GetInstance().Culture)))
				{
					strSQL = strSQL+" order by d.KF_DRV_ID_NO,d.KF_SUR_NM,d.KF_FOR_NM,ACTSTDT,ACTSTTM";
				}

				else if(driverReferenceName.Equals(ResourceHandler.GetValue("DriverReferenceName.Name,Driver Code  Order By Surname, Forname",Globals.GetInstance().Culture)))
				{
					strSQL = strSQL+" order by d.KF_SUR_NM,d.KF_FOR_NM,d.KF_DRV_ID_NO,ACTSTDT,ACTSTTM";
				}

				

				// Turned off so that constraints already defined on the caller's DataSet do not
				// make Fill throw on these rows.
				ds.EnforceConstraints = false;

				SqlDataAdapter dad = new SqlDataAdapter(strSQL,myConnection);
				// Binds one value per @drvCodeN placeholder written into the IN list.
				AddDriverCodeParameters(dad.SelectCommand.Parameters, strDrvCode);
				dad.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;

				// Adds to, or creates, the DrvTachoSummary table. Fill opens and closes the
				// connection itself if it is closed.
				dad.Fill(ds,"DrvTachoSummary");
				
				// Replacement text for locations stored as the literal "UNKNOWN", taken from the
				// current culture's resources.
				string overSpeed = ResourceHandler.GetValue("OverSpeed.Unknown",Globals.GetInstance().Culture);
				
				//to replace UNKNOWN LOCATION String with language dependent string
				for(int counter = 0;counter < ds.Tables["DrvTachoSummary"].Rows.Count;counter++)
				{
					// Checks both STLOC and FNLOC on every row. In activity-date mode these come
					// from the GetOvernight functions, in the other modes from the chart columns.
					if(ds.Tables["DrvTachoSummary"].Rows[counter]["STLOC"].ToString()=="UNKNOWN")
						ds.Tables["DrvTachoSummary"].Rows[counter]["STLOC"] = overSpeed;
					
					if(ds.Tables["DrvTachoSummary"].Rows[counter]["FNLOC"].ToString()=="UNKNOWN")
						ds.Tables["DrvTachoSummary"].Rows[counter]["FNLOC"] = overSpeed;
				}

				// 0 signals success; callers read the data from ds.
				return 0;
			}
			catch(Exception e)
			{
				// Only the message is logged. ds may already hold a partly filled table when -1 is
				// returned.
				Logger.GetInstance().Log("Error : "+e.Message,"GetDriverTachoSummary", "DBReports.cs");
				return -1;
			}
		}

		/// <summary>
		/// Returns a DataSet containing the work activity log.
		/// </summary>
		/// <param name="strStartDate">Start date.</param>
		/// <param name="strEndDate">End date.</param>
		/// <param name="strDrvCode">Driver code.</param>
		/// <param name="ds">Dataset which will contain the work activity log.</param>
		/// <returns>0 if success or -1 if fail.</returns>
		public int FillLAPDataset(string strStartDate,string strEndDate,string[] strDrvCode, ref DataSet ds)
		{
			
			// Fills KT_CHART_ACTIVITY and KT_DRIVER in ds. If the second query fails, the first
			// table stays filled and -1 is returned.
			try
			{
				string driverCodeCondition=GetDriverCodeFilter(strDrvCode);
		
				SqlConnection myConnection=DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

				string strSQL;
				// Dates are parsed with the current culture and sent as MM/dd/yyyy to match SQL
				// style 101. KF_ACT_ST_DT is stripped to its date part, so all activities on the
				// end date count. Rows with activity type 5 or split flags other than 0 and 2 are
				// excluded.
				strSQL=	"select b.KF_DRV_CODE, a.KF_ACT_ST_DT, a.KF_ACT_TYPE, a.KF_ACT_ST_TM, "+
						"a.KF_ACT_DUR, c.KF_DRV_ID_NO, c.KF_SUR_NM, c.KF_FOR_NM from KT_CHART_ACTIVITY a, "+
						"KT_CHART_DRIVER_VEHICLE b, KT_DRIVER c where a.KF_CHART_CODE=b.KF_CHART_CODE AND "+
						"b.KF_DRV_CODE = c.KF_DRV_CODE AND convert(datetime,convert(char(10),a.KF_ACT_ST_DT,101),101) "+
						"between convert(datetime,'"+DateTime.Parse(strStartDate).ToString("MM/dd/yyyy")+"',101) "+
						"and convert(datetime,'"+DateTime.Parse(strEndDate).ToString("MM/dd/yyyy")+"',101) " +
						"AND b.KF_DRV_CODE IN (" + driverCodeCondition + 
						") AND a.KF_SPLIT_FLAG IN (0,2) AND a.KF_ACT_TYPE <> '5'";
					
				
				// Unlike the tacho summary, the raw setting is compared with fixed English text
				// rather than a resource lookup.
				string driverReferenceName=Globals.GetInstance().Settings["DriverReferenceName"].ToString();

				if(driverReferenceName.Equals("Driver Code,Surname forename Order by reference"))
				{
					strSQL = strSQL+" order by c.KF_DRV_ID_NO, c.KF_SUR_NM, c.KF_FOR_NM, a.KF_ACT_ST_DT, a.KF_ACT_ST_TM";
				}

				else if(driverReferenceName.Equals("Name,Driver Code  Order By Surname, Forname"))
				{
					strSQL = strSQL+" order by c.KF_SUR_NM, c.KF_FOR_NM, c.KF_DRV_ID_NO, a.KF_ACT_ST_DT, a.KF_ACT_ST_TM";
				}

				SqlDataAdapter dad = new SqlDataAdapter(strSQL,myConnection);
				AddDriverCodeParameters(dad.SelectCommand.Parameters, strDrvCode);
				dad.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;
				// Activity rows land in the KT_CHART_ACTIVITY table of ds.
				dad.Fill(ds,"KT_CHART_ACTIVITY");
				
				// Uses the same join and filter as the activity query, so KT_DRIVER lists exactly
				// the drivers who have rows in KT_CHART_ACTIVITY.
				strSQL="select distinct c.KF_DRV_CODE, c.KF_DRV_ID_NO, c.KF_SUR_NM, c.KF_FOR_NM "+ 
						"from KT_CHART_ACTIVITY a, KT_CHART_DRIVER_VEHICLE b, KT_DRIVER c where "+
						"a.KF_CHART_CODE=b.KF_CHART_CODE AND b.KF_DRV_CODE = c.KF_DRV_CODE AND "+
						"convert(datetime,convert(char(10),a.KF_ACT_ST_DT,101),101) "+
						"between convert(datetime,'"+DateTime.Parse(strStartDate).ToString("MM/dd/yyyy")+"',101) "+
						"and convert(datetime,'"+DateTime.Parse(strEndDate).ToString("MM/dd/yyyy")+"',101) AND "+
						"b.KF_DRV_CODE IN (" + driverCodeCondition + 
						") AND a.KF_SPLIT_FLAG IN (0,2) AND a.KF_ACT_TYPE <> '5'";
                
				// The driver list is ordered the same way as the activity rows, minus the date and
				// time keys.
				if(driverReferenceName.Equals("Driver Code,Surname forename Order by reference"))
				{
					strSQL = strSQL+" order by c.KF_DRV_ID_NO, c.KF_SUR_NM, c.KF_FOR_NM";
				}

				else if(driverReferenceName.Equals("Name,Driver Code  Order By Surname, Forname"))
				{
					strSQL = strSQL+" order by c.KF_SUR_NM, c.KF_FOR_NM, c.KF_DRV_ID_NO";
				}

				// A new adapter means a new command, so the driver-code parameters are bound
				// again.
				dad = new SqlDataAdapter(strSQL,myConnection);
				AddDriverCodeParameters(dad.SelectCommand.Parameters, strDrvCode);
				dad.Fill(ds,"KT_DRIVER");

				return 0;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error: "+e.Message,"FillLAPDataset", "DBReports.cs");
				return -1;
			}
		}

		private static string GetDriverCodeFilter(string[] strDrvCode)
		{
			string filter=null;
			for(int i=0;i<strDrvCode.Length;i++)
			{
				filter += "@drvCode"+i;
				if(i!=strDrvCode.Length-1)
				{
					filter += ",";
				}
			}
			return filter;
		}

		private static void AddDriverCodeParameters(SqlParameterCollection parameters, string[] strDrvCode)
		{
			for(int i=0;i<strDrvCode.Length;i++)
			{
				parameters.AddWithValue("@drvCode"+i, (object)strDrvCode[i] ?? DBNull.Value);
			}
		}
	}
}
