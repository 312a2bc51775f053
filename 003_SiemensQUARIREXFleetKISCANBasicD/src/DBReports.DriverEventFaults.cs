/*
 * Builds and runs the SQL for the driver event and fault report, filling a caller-supplied DataSet
 * with fault rows in table KT_CHART_FAULTS and, unless suppressed, a list of drivers with no
 * faults in table KT_DRIVER. The selected driver codes are bound as @DrvCodeN parameters. The
 * period bounds, site code and group id are written into the SQL text. strDateFormat picks one of
 * three ways to place a fault in the period: by event time, by chart start date, or by chart read
 * date. Each way builds its own pair of queries. Application settings choose the sort order and
 * whether out-of-scope and port-operation events are appended through UNION ALL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Windows.Forms;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBReports
	{
		/// <summary>
		/// Returns 0 after both fills succeed and -1 after logging any exception. If the second
		/// fill is the one that fails, rows already loaded into the DataSet stay there. The DataSet
		/// must already exist, since Fill loads into it and does not create it. Rows are appended
		/// to any existing KT_CHART_FAULTS or KT_DRIVER table. iSiteCode is read as a site code
		/// when strSiteGroup is "S" and as a group id otherwise. When bSelectInd is true, only the
		/// fault query runs.
		/// </summary>
		public int GetDrvEventFaultReport( string startDate,string endDate,string strDateFormat, 
			string[] strDrvCode, string strSiteGroup, int iSiteCode,bool bSelectInd, ref DataSet dsDrvEvntFault) 
		{
			try
			{
				// Produces one placeholder per code, with commas only between entries. For three
				// codes the result is "@DrvCode0,@DrvCode1,@DrvCode2". The same text is reused in
				// every IN list below, and the matching values are bound in the loops near the
				// end.
				string strDrvCodes = null;
				for(int i=0; i < strDrvCode.Length; i++)
				{
					strDrvCodes += "@DrvCode" + i;
					if(i != (strDrvCode.Length - 1))
					{
						strDrvCodes += ",";
					}
				}
				// Round-trips the input through DateTime and back to a string in the current
				// culture. The many DateTime.Parse calls below therefore read it back in that same
				// culture before reformatting it as MM/dd/yyyy for SQL style 101.
				startDate = Convert.ToString(System.Convert.ToDateTime(startDate));
				// Moves the end bound to midnight after the chosen end day. The inclusive BETWEEN
				// comparisons below, all against midnight values, then take in events at any time
				// on that last day.
				endDate = Convert.ToString(System.Convert.ToDateTime(endDate).AddDays(1));
				

				// The same connection is handed to both adapters. SqlDataAdapter.Fill opens a
				// closed connection itself and closes it again afterwards.
				SqlConnection sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				String strSQL = null;
				String strSQLView = null;
				// The two exact setting values tested below decide the ORDER BY. Any other value
				// leaves both queries unsorted.
				String strFormat= Globals.GetInstance().Settings["DriverReferenceName"].ToString();	
				// Only the exact string "1" enables the appended out-of-scope and port-operation
				// rows in the event-time mode.
				String strShowVessel = Globals.GetInstance().Settings["OutofScopeFerryOperations"].ToString();
				// Event-time mode. A fault belongs to the period when its event start and end both
				// fall between midnight of the start day and midnight after the end day. Durations
				// here are in seconds.
				if(strDateFormat.Equals(ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture)))
				{
					// For faults of category code 1, the end date, end time and duration are
					// blanked to NULL, an empty string and 0. Every other fault gets its hh:mi:ss
					// times from style 108 and a duration from datediff in seconds.
					strSQL=" select b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM, c.KF_EVENT_START_DT AS KF_CHART_ST_DT,"+
							"convert(char(8),convert(char(8),c.KF_EVENT_START_DT,108),108) AS ChartStTm,"+
							"(case when(d.KF_FAULT_CAT_CODE = 1) then(null) else (c.KF_EVENT_END_DT) end) AS KF_CHART_ED_DT,"+											
							"(case when(d.KF_FAULT_CAT_CODE = 1) then('') else convert(char(8),convert(char(8),c.KF_EVENT_END_DT,108),108)End) AS ChartEdTm, "+
						    "(case when(d.KF_FAULT_CAT_CODE = 1) then(0) else datediff(s,c.KF_EVENT_START_DT,c.KF_EVENT_END_DT )end ) as Duration,";
					// For codes other than 1, the description becomes description plus ':' plus
					// event category. Each Dur* column is a correlated sum, over the same driver's
					// category-code-2 events wholly inside the period, of seconds spent in one
					// named event category. A missing sum becomes 0.
					strSQL+=" IsNull(dbo.GetVehRegNo(c.KF_VEH_CODE),'') VehRegNo,d.KF_FAULT_ID,"+									
							"(case when(d.KF_FAULT_CAT_CODE = 1) then(d.KF_FAULT_DESC) else (d.KF_FAULT_DESC) "+
							" + ':' + (d.KF_EVENT_CATEGORY ) end) AS KF_FAULT_DESC, "+						
							" ISNULL(d.KF_EVENT_CATEGORY,'') KF_EVENT_CATEGORY, c.KF_DRV_CODE,"+
							"IsNull((select sum(datediff(s,c1.KF_EVENT_START_DT,c1.KF_EVENT_END_DT )) "+
							"from KT_CHART_FAULTS c1, KT_CHART_FAULT_DEF d1, KT_DRIVER b1 "+
							"where b1.KF_DRV_CODE=c.KF_DRV_CODE and d1.KF_EVENT_CATEGORY = 'General events' "+
							"and c1.KF_DRV_CODE = b1.KF_DRV_CODE "+
							"AND  c1.KF_FAULT_ID=d1.KF_FAULT_ID and c1.KF_DRV_CODE = c.KF_DRV_CODE and "+
							" convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) "+
							"and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) "+
							" and  d1.KF_FAULT_CAT_CODE = 2 ),0) as DurGen, "+
							
							"IsNull((select sum(datediff(s,c1.KF_EVENT_START_DT,c1.KF_EVENT_END_DT )) "+
							"from KT_CHART_FAULTS c1, KT_CHART_FAULT_DEF d1, KT_DRIVER b1 where b1.KF_DRV_CODE=c.KF_DRV_CODE "+
							" and d1.KF_EVENT_CATEGORY = 'Vehicle unit related security breach attempt events' "+
							"and c1.KF_DRV_CODE = b1.KF_DRV_CODE "+
							"AND  c1.KF_FAULT_ID=d1.KF_FAULT_ID and c1.KF_DRV_CODE = c.KF_DRV_CODE and d1.KF_FAULT_CAT_CODE = 2 "+
							"AND convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) "+
							"and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)), 0) as DurVehUnit,";
					// The sensor and recording-equipment sums use the same period and
					// category-code-2 filters as the general and vehicle-unit sums. Only the
					// category name in each subquery differs.
					strSQL+= " IsNull((select sum(datediff(s,c1.KF_EVENT_START_DT,c1.KF_EVENT_END_DT )) "+
							"from KT_CHART_FAULTS c1, KT_CHART_FAULT_DEF d1, KT_DRIVER b1 where b1.KF_DRV_CODE=c.KF_DRV_CODE"+
							" and d1.KF_EVENT_CATEGORY = 'Sensor related security breach attempt events' "+
							"and c1.KF_DRV_CODE = b1.KF_DRV_CODE "+
							"AND c1.KF_FAULT_ID=d1.KF_FAULT_ID and c1.KF_DRV_CODE = c.KF_DRV_CODE and d1.KF_FAULT_CAT_CODE = 2 "+
							"AND convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) "+
							"and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)),0) as DurSensor, "+
							"IsNull((select sum(datediff(s,c1.KF_EVENT_START_DT,c1.KF_EVENT_END_DT )) "+
							"from KT_CHART_FAULTS c1, KT_CHART_FAULT_DEF d1, KT_DRIVER b1 where b1.KF_DRV_CODE=c.KF_DRV_CODE "+
							"and d1.KF_EVENT_CATEGORY = 'Recording equipment faults' and c1.KF_DRV_CODE = b1.KF_DRV_CODE "+
							"AND  c1.KF_FAULT_ID=d1.KF_FAULT_ID and c1.KF_DRV_CODE = c.KF_DRV_CODE and d1.KF_FAULT_CAT_CODE = 2 "+
							"AND convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) "+
							"and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)),0) as DurRecording,";
					// The card-fault sum closes the list of per-category totals. Every fault row
					// of a driver carries the same five totals.
					strSQL+= " IsNull((select sum(datediff(s,c1.KF_EVENT_START_DT,c1.KF_EVENT_END_DT )) "+
							"from KT_CHART_FAULTS c1, KT_CHART_FAULT_DEF d1, KT_DRIVER b1 where b1.KF_DRV_CODE=c.KF_DRV_CODE "+
							"and d1.KF_EVENT_CATEGORY = 'Card faults' and c1.KF_DRV_CODE = b1.KF_DRV_CODE "+
							"AND  c1.KF_FAULT_ID=d1.KF_FAULT_ID and c1.KF_DRV_CODE = c.KF_DRV_CODE and "+
							"d1.KF_FAULT_CAT_CODE = 2 "+
							"AND convert(datetime,convert(datetime,c1.KF_EVENT_START_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) "+
							"and convert(datetime,convert(datetime,c1.KF_EVENT_END_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)),0) as DurCard ";
					
					// Zeros fill the three out-of-scope columns, so this branch has the same 21
					// columns in the same positions as the UNION ALL branch below. UNION ALL
					// matches columns by position.
					strSQL+= ",0 DurBegin, 0 DurEnd, 0 DurPort ";
                                                                               													
					// Restricts the rows to the selected drivers. The GROUP BY lists every
					// non-aggregated column plus the raw start and end times and the chart code,
					// so only rows that match on all of these are merged into one.
					strSQL+= " from KT_DRIVER b, KT_CHART_FAULTS c, KT_CHART_FAULT_DEF d where c.KF_DRV_CODE = b.KF_DRV_CODE "+
							 "AND c.KF_FAULT_ID=d.KF_FAULT_ID AND b.KF_DRV_CODE IN ("+strDrvCodes+") "+
							 "AND convert(datetime,convert(datetime,c.KF_EVENT_START_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)  "+
							 "and convert(datetime,convert(datetime,c.KF_EVENT_END_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)  "+
							 "group by b.KF_SUR_NM,c.KF_FAULT_ID, "+
                             "b.KF_FOR_NM, b.KF_DRV_ID_NO,"+
							 "d.KF_FAULT_ID, d.KF_FAULT_DESC,"+
							 "c.KF_EVENT_START_DT, c.KF_EVENT_START_TM, d.KF_FAULT_CAT_CODE, c.KF_EVENT_END_DT,"+
							 "c.KF_VEH_CODE, c.KF_EVENT_END_TM,"+
							 "d.KF_EVENT_CATEGORY,"+
							 "c.KF_DRV_CODE,c.KF_CHART_CODE ";

					// The appended rows come from KT_SPECIFIC_EVENTS, not from the fault tables.
					// They flow into the same KT_CHART_FAULTS result table.
					if(strShowVessel.Equals("1"))
					{
						// UNION ALL keeps duplicates and does not collapse identical rows from the
						// two branches.
						strSQL += " UNION ALL ";
                        // The CASE turns EventType into both a short KF_FAULT_ID code and a fixed
                        // description. Duration stays in seconds to match the first branch. The
                        // five fault-category sums are zero, and only the three out-of-scope
                        // duration columns come from the derived table.
                        strSQL += " SELECT b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM,  c.KF_START_TIME AS KF_CHART_ST_DT, " +
                                "convert(char(8),convert(char(8),c.KF_START_TIME,108),108) AS ChartStTm, " +
                                "c.KF_END_TIME AS KF_CHART_ED_DT, " +
                                "convert(char(8),convert(char(8),c.KF_END_TIME,108),108) ChartEdTm, " +
                                "ISNULL(datediff(s,c.KF_START_TIME,c.KF_END_TIME ),0) as Duration, " +
                                "IsNull(dbo.GetVehRegNo(c.KF_VEH_CODE),'') VehRegNo, " +
                                "CASE WHEN C.EventType = 'BO' THEN 'BO' WHEN C.EventType = 'EO' THEN 'EO' WHEN C.EventType = 'PO' THEN 'PO' END " +
                                "KF_FAULT_ID,CASE WHEN C.EventType = 'BO' THEN 'Begin-Out of Scope' WHEN C.EventType = 'EO' THEN 'End-Out of Scope' WHEN C.EventType = 'PO' THEN 'Port Operations' END KF_FAULT_DESC, " +
                                "C.KF_EVENT_CATEGORY,C.KF_DRV_CODE, 0 DurGen, 0 DurVehUnit, 0 DurSensor, 0 DurRecording, 0 DurCard ,C.DurBegin, C.DurEnd,C.DurPort  " +
							    "FROM KT_DRIVER b, KT_VEHICLE d,  ";
						// The derived table stacks three kinds of specific event into one shape.
						// Each row is labelled with EventType.
						strSQL +=" ( ";
						// BO rows are condition-type-1 records picked by start time. The end time
						// is forced to NULL, so the outer Duration becomes 0 through ISNULL and
						// the end columns come out NULL.
						strSQL += "  SELECT 'BO'EventType ,KF_SPECEVENT_ID,KF_CONDITION_TYPE,KF_DRV_CODE, KF_VEH_CODE, KF_START_TIME, NULL KF_END_TIME,'BO'KF_EVENT_CATEGORY,ISNULL(datediff(s,KF_START_TIME,NULL),0)DurBegin,0 DurEnd, 0 DurPort FROM KT_SPECIFIC_EVENTS "+
							" WHERE KF_START_TIME >=convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)"+
							" AND KF_START_TIME <= convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) "+ 
							" AND KF_DRV_CODE IN ("+strDrvCodes+") AND KF_CONDITION_TYPE =1 "; 
												

						// A condition-type-1 record whose start and end both fall in the period
						// appears twice: once as BO and once as EO.
						strSQL+="  UNION ALL ";
						// EO rows carry the record's end time in the KF_START_TIME column. In the
						// report, that end time is therefore shown as the row's start date and
						// time, and the end stays NULL.
						strSQL += "  SELECT 'EO'EventType ,KF_SPECEVENT_ID,KF_CONDITION_TYPE,KF_DRV_CODE, KF_VEH_CODE, KF_END_TIME KF_START_TIME, NULL KF_END_TIME,'EO'KF_EVENT_CATEGORY, 0 DurBegin,ISNULL(datediff(s,KF_END_TIME,NULL),0)DurEnd, 0 DurPort FROM KT_SPECIFIC_EVENTS "+
							" WHERE KF_END_TIME >=convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)"+
							" AND KF_END_TIME <= convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) "+ 
							" AND KF_DRV_CODE IN ("+strDrvCodes+") AND KF_CONDITION_TYPE =1 "; 

						// Port operations come from condition type 3 and keep both their start and
						// end times, so their Duration is real.
						strSQL+="  UNION ALL ";
						// A port operation is included only when it starts on or after the start
						// bound and ends on or before the end bound.
						strSQL += " SELECT 'PO'EventType ,KF_SPECEVENT_ID,KF_CONDITION_TYPE,KF_DRV_CODE, KF_VEH_CODE, KF_START_TIME, KF_END_TIME,'PO'KF_EVENT_CATEGORY, 0 DurBegin,0 DurEnd, 0 DurPort FROM KT_SPECIFIC_EVENTS "+
							" WHERE KF_START_TIME >=convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)"+
							" AND KF_END_TIME <= convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) "+ 
							" AND KF_DRV_CODE IN ("+strDrvCodes+") AND KF_CONDITION_TYPE =3 "; 

						// The alias C is used for the derived table in the outer select and WHERE
						// clause.
						strSQL+= " )C  ";
						// The join to KT_VEHICLE drops any specific event whose vehicle code has
						// no vehicle row. The IN list repeats the driver filter already applied
						// inside each part.
						strSQL+=  " WHERE c.KF_DRV_CODE = b.KF_DRV_CODE AND c.KF_VEH_CODE=d.KF_VEH_CODE "+
								  "AND C.KF_DRV_CODE IN ("+strDrvCodes+")  ";
					}
					// The no-fault driver list in this mode is not limited to the selected driver
					// codes. It covers the whole site or group, and a driver counts as having a
					// fault if any chart-fault event of theirs starts in the period.
					if(strSiteGroup=="S")
					{
						// Lists drivers employed for part of the period, hired by its end and
						// leaving on or after its start, who have no chart fault starting in it. A
						// null KF_LEAVING_DT counts as still employed.
						strSQLView = "select dr.KF_SUR_NM, dr.KF_FOR_NM,dr.KF_DRV_ID_NO from KT_DRIVER dr where convert(datetime,convert(char(10),dr.KF_HIRING_DT,101),101) <= convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) "+ 
							"AND (dr.KF_LEAVING_DT IS NULL OR convert(datetime,convert(char(10),dr.KF_LEAVING_DT,101),101) >= convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)) "+
							" and dr.KF_DRV_CODE NOT IN (select b.KF_DRV_CODE from  KT_DRIVER b, KT_CHART_FAULTS c "+
							" where b.KF_DRV_CODE = c.KF_DRV_CODE AND convert(datetime,convert(datetime,c.KF_EVENT_START_DT),101) "+
							" between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) "+
							" and dr.KF_SITE_CODE = "+iSiteCode;
					}
					else
					{
						// Same rule as the site branch, but membership comes from a join to
						// KT_DRIVER_CONFIG_GROUP on group id iSiteCode. A driver linked to that
						// group more than once would be listed once per link.
						strSQLView = "select dr.KF_SUR_NM, dr.KF_FOR_NM,dr.KF_DRV_ID_NO from KT_DRIVER dr, KT_DRIVER_CONFIG_GROUP s where dr.KF_DRV_CODE = s.KF_DRV_CODE AND "+
							" convert(datetime,convert(char(10),dr.KF_HIRING_DT,101),101) <= convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) "+ 
							" AND (dr.KF_LEAVING_DT IS NULL OR convert(datetime,convert(char(10),dr.KF_LEAVING_DT,101),101) >= convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)) "+
							" and dr.KF_DRV_CODE NOT IN (select b.KF_DRV_CODE from  KT_DRIVER b, KT_CHART_FAULTS c "+
							" where b.KF_DRV_CODE = c.KF_DRV_CODE AND convert(datetime,convert(datetime,c.KF_EVENT_START_DT),101) "+
							" between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) "+
							" and s.KF_GROUP_ID = "+iSiteCode;
					}
					// The comparison is exact, including the setting text's spacing. Each branch
					// sorts the fault rows and the driver list the same way: by reference first
					// here, or by name first in the next branch.
					if(strFormat.Equals("Driver Code,Surname forename Order by reference"))
					{
						// This ORDER BY follows the UNION ALL when that branch was appended, so it
						// sorts the combined rows.
						strSQL+=" order by KF_DRV_ID_NO,c.KF_DRV_CODE,KF_CHART_ST_DT,KF_SUR_NM, KF_FOR_NM,d.KF_FAULT_ID,VehRegNo, ChartStTm";
						strSQLView += " order by dr.KF_DRV_ID_NO, dr.KF_SUR_NM, dr.KF_FOR_NM";
					}
					else if(strFormat.Equals("Name,Driver Code  Order By Surname, Forname"))
					{
						// Name-first order. Surname, then forename, then reference number, then
						// chart start.
						strSQL+=" order by KF_SUR_NM, KF_FOR_NM,KF_DRV_ID_NO,KF_CHART_ST_DT,c.KF_DRV_CODE,d.KF_FAULT_ID,VehRegNo, ChartStTm";
						strSQLView += " order by  dr.KF_SUR_NM, dr.KF_FOR_NM, dr.KF_DRV_ID_NO";
					}

				}

				// Chart-date mode. A fault belongs to the period when the chart it sits on starts
				// in the period, whatever the event's own times. Times are stored as minutes since
				// midnight, and durations are in minutes.
				if(strDateFormat.Equals(ResourceHandler.GetValue("DateOfChart.True",Globals.GetInstance().Culture)))
				{
					// Shared period filter for the correlated category sums, applied to the inner
					// chart alias a1.
					string strChartPeriod = " AND convert(datetime,convert(datetime,a1.KF_CHART_ST_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)";
					// For category code 1, the start shown is the chart's own start, not the
					// event's. A stored start of 545 minutes gives hours 545/60 = 9 and minutes
					// 545%60 = 5, each passed through dbo.TwoDigitNumber and joined with ':'.
					// Duration is end minus start when both dates match. Otherwise it is (1440 -
					// start) + end, so a start of 1380 with an end of 60 yields 120 minutes.
					// Unlike event-time mode, category-code-1 rows keep this duration.
					strSQL="select b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM, "+
						"(case when(d.KF_FAULT_CAT_CODE = 1) then (a.KF_CHART_ST_DT) else(c.KF_EVENT_START_DT) end) KF_CHART_ST_DT,"+
						"(case when(d.KF_FAULT_CAT_CODE = 1) then(CAST(dbo.TwoDigitNumber(a.KF_CHART_ST_TM / 60) AS varchar) + ':' +"+
							"CAST(dbo.TwoDigitNumber(a.KF_CHART_ST_TM % 60) AS varchar)) else(cast(cast(dbo.twodigitnumber(c.KF_EVENT_START_TM/60) as varchar) +"+
							"':' + cast(dbo.twodigitnumber(c.KF_EVENT_START_TM%60) as varchar) as varchar)) end) AS ChartStTm,"+
						"(case when(d.KF_FAULT_CAT_CODE = 1) then(null) else (c.KF_EVENT_END_DT) end) AS KF_CHART_ED_DT," +
						"(case when(d.KF_FAULT_CAT_CODE = 1) then('') else (cast(cast(dbo.twodigitnumber(c.KF_EVENT_END_TM/60) as varchar) +"+
							"':' + cast(dbo.twodigitnumber(c.KF_EVENT_END_TM%60) as varchar) as varchar)) end) AS ChartEdTm,"+
						"(case when(KF_EVENT_START_DT = KF_EVENT_END_DT) then(KF_EVENT_END_TM-KF_EVENT_START_TM) else"+
							"((1440-KF_EVENT_START_TM)+KF_EVENT_END_TM) end) as Duration,"+
						"dbo.GetVehRegNo(a.KF_VEH_CODE) VehRegNo,"+
						"d.KF_FAULT_DESC, ISNULL(d.KF_EVENT_CATEGORY,'') KF_EVENT_CATEGORY, a.KF_DRV_CODE,"+
						"ISNULL((select sum(case when(KF_EVENT_START_DT = KF_EVENT_END_DT) then(KF_EVENT_END_TM-KF_EVENT_START_TM) "+
							"else((1440-KF_EVENT_START_TM)+KF_EVENT_END_TM) end) from KT_CHART_DRIVER_VEHICLE a1,KT_CHART_FAULTS c1, "+
							"KT_CHART_FAULT_DEF d1, KT_DRIVER b1 where b1.KF_DRV_CODE=a.KF_DRV_CODE "+
							"and d1.KF_EVENT_CATEGORY = 'General events' and a1.KF_DRV_CODE = b1.KF_DRV_CODE "+
							"AND a1.KF_CHART_CODE = c1.KF_CHART_CODE AND c1.KF_FAULT_ID=d1.KF_FAULT_ID"+strChartPeriod+"),0) as DurGen,";
					// The category sums in this mode total the charts of the driver that start
					// in the chosen period.
					strSQL+="IsNull((select sum(case when(KF_EVENT_START_DT = KF_EVENT_END_DT) then(KF_EVENT_END_TM-KF_EVENT_START_TM)"+
							" else((1440-KF_EVENT_START_TM)+KF_EVENT_END_TM) end) from KT_CHART_DRIVER_VEHICLE a1,KT_CHART_FAULTS c1, "+
							"KT_CHART_FAULT_DEF d1, KT_DRIVER b1 where b1.KF_DRV_CODE=a.KF_DRV_CODE "+
							" and d1.KF_EVENT_CATEGORY = 'Vehicle unit related security breach attempt events' and a1.KF_DRV_CODE = b1.KF_DRV_CODE "+
							"AND a1.KF_CHART_CODE = c1.KF_CHART_CODE AND c1.KF_FAULT_ID=d1.KF_FAULT_ID"+strChartPeriod+"), 0) as DurVehUnit,"+
							"IsNull((select sum(case when(KF_EVENT_START_DT = KF_EVENT_END_DT) then(KF_EVENT_END_TM-KF_EVENT_START_TM) "+
							"else((1440-KF_EVENT_START_TM)+KF_EVENT_END_TM) end) from KT_CHART_DRIVER_VEHICLE a1,KT_CHART_FAULTS c1, "+
							"KT_CHART_FAULT_DEF d1, KT_DRIVER b1 where b1.KF_DRV_CODE=a.KF_DRV_CODE and d1.KF_EVENT_CATEGORY = 'Sensor"+
							" related security breach attempt events' and a1.KF_DRV_CODE = b1.KF_DRV_CODE AND a1.KF_CHART_CODE = c1.KF_CHART_CODE "+
							"AND c1.KF_FAULT_ID=d1.KF_FAULT_ID"+strChartPeriod+"),0) as DurSensor, "+
							"IsNull((select sum(case when(KF_EVENT_START_DT = KF_EVENT_END_DT) then(KF_EVENT_END_TM-KF_EVENT_START_TM) "+
							"else((1440-KF_EVENT_START_TM)+KF_EVENT_END_TM) end) from KT_CHART_DRIVER_VEHICLE a1,KT_CHART_FAULTS c1, "+
							"KT_CHART_FAULT_DEF d1, KT_DRIVER b1 where b1.KF_DRV_CODE=a.KF_DRV_CODE and d1.KF_EVENT_CATEGORY = "+
							"'Recording equipment faults' and a1.KF_DRV_CODE = b1.KF_DRV_CODE AND a1.KF_CHART_CODE = c1.KF_CHART_CODE "+
							"AND c1.KF_FAULT_ID=d1.KF_FAULT_ID"+strChartPeriod+"),0) as DurRecording,";
					// The card sum ends the column list. The main FROM reaches faults through the
					// driver's charts by chart code and keeps only charts of the selected drivers
					// that start in the period.
					strSQL+="IsNull((select sum(case when(KF_EVENT_START_DT = KF_EVENT_END_DT) then(KF_EVENT_END_TM-KF_EVENT_START_TM) "+
							"else((1440-KF_EVENT_START_TM)+KF_EVENT_END_TM) end) from KT_CHART_DRIVER_VEHICLE a1,KT_CHART_FAULTS c1, "+
							"KT_CHART_FAULT_DEF d1, KT_DRIVER b1 where b1.KF_DRV_CODE=a.KF_DRV_CODE and d1.KF_EVENT_CATEGORY = "+
							"'Card faults' and a1.KF_DRV_CODE = b1.KF_DRV_CODE AND a1.KF_CHART_CODE = c1.KF_CHART_CODE AND "+
							"c1.KF_FAULT_ID=d1.KF_FAULT_ID"+strChartPeriod+"),0) as DurCard "+
                            "from KT_CHART_DRIVER_VEHICLE a, KT_DRIVER b, KT_CHART_FAULTS c, KT_CHART_FAULT_DEF d where a.KF_DRV_CODE = b.KF_DRV_CODE "+
						"AND a.KF_CHART_CODE = c.KF_CHART_CODE AND c.KF_FAULT_ID=d.KF_FAULT_ID AND b.KF_DRV_CODE IN ("+strDrvCodes+") "+
						"AND convert(datetime,convert(datetime,a.KF_CHART_ST_DT),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)";
					// Lists selected drivers who were employed during the period and have no fault
					// on a chart starting in it. A NULL hiring date counts as hired, and a NULL
					// leaving date counts as still employed. The trailing condition limits the
					// list to the site or group picked by strSiteGroup.
					strSQLView = "select dr.KF_DRV_ID_NO, dr.KF_SUR_NM, dr.KF_FOR_NM from KT_DRIVER dr "+
						"where (dr.KF_HIRING_DT IS NULL OR dr.KF_HIRING_DT <= convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) "+ 
						"AND (dr.KF_LEAVING_DT IS NULL OR (convert(datetime,convert(char(10),dr.KF_LEAVING_DT,101),101) >= "+
						"convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101))) and dr.KF_DRV_CODE NOT IN (select"+
						" b.KF_DRV_CODE from KT_CHART_DRIVER_VEHICLE a, KT_DRIVER b, KT_CHART_FAULTS c, KT_CHART_FAULT_DEF d where "+
						"a.KF_DRV_CODE = b.KF_DRV_CODE AND a.KF_CHART_CODE = c.KF_CHART_CODE AND c.KF_FAULT_ID=d.KF_FAULT_ID "+
						"AND b.KF_DRV_CODE IN ("+strDrvCodes+") AND convert(datetime,convert(datetime,a.KF_CHART_ST_DT),101) between "+
						"convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) "+
						"AND dr.KF_DRV_CODE IN ("+strDrvCodes+")"+(strSiteGroup=="S" ? " and dr.KF_SITE_CODE = "+iSiteCode :
						" and dr.KF_DRV_CODE IN (select s.KF_DRV_CODE from KT_DRIVER_CONFIG_GROUP s where s.KF_GROUP_ID = "+iSiteCode+")");
					// Sorts by chart start date and minute within each driver. The driver list
					// uses the same order as in event-time mode.
					if(strFormat.Equals("Driver Code,Surname forename Order by reference"))
					{
						strSQL+=" order by b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM, a.KF_CHART_ST_DT, a.KF_CHART_ST_TM";
						strSQLView += " order by dr.KF_DRV_ID_NO, dr.KF_SUR_NM, dr.KF_FOR_NM";
					}
					else if(strFormat.Equals("Name,Driver Code  Order By Surname, Forname"))
					{
						// Name-first variant of the same sort.
						strSQL+=" order by b.KF_SUR_NM, b.KF_FOR_NM, b.KF_DRV_ID_NO, a.KF_CHART_ST_DT, a.KF_CHART_ST_TM";
						strSQLView += " order by  dr.KF_SUR_NM, dr.KF_FOR_NM, dr.KF_DRV_ID_NO";
					}
				}

				// Read-date mode. A fault belongs to the period when its chart was read in the
				// period, according to KT_CHART_CENTER. Times and durations use the same minute
				// arithmetic as chart-date mode.
				if(strDateFormat.Equals(ResourceHandler.GetValue("ReadingDate.True",Globals.GetInstance().Culture)))
				{
					// The category sums count only the driver's charts whose code has a read date
					// in the period. The check is an IN subquery, so no extra join is needed
					// inside each sum.
					string strReadPeriod = " AND a1.KF_CHART_CODE IN (select e1.KF_CHART_CODE from KT_CHART_CENTER e1 where convert(datetime,convert(datetime,e1.KF_CHART_READ_DATE),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101))";
					// The column list mirrors chart-date mode, including the category-code-1
					// switch to the chart start and the 1440-minute wrap for events that end on a
					// later date.
					strSQL="select b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM, (case when(d.KF_FAULT_CAT_CODE = 1) then (a.KF_CHART_ST_DT) else"+
						"(c.KF_EVENT_START_DT) end) KF_CHART_ST_DT, (case when(d.KF_FAULT_CAT_CODE = 1) then(CAST(dbo.TwoDigitNumber(a.KF_CHART_ST_TM / 60) "+
						"AS varchar) + ':' + CAST(dbo.TwoDigitNumber(a.KF_CHART_ST_TM % 60) AS varchar)) else(cast(cast(dbo.twodigitnumber(c.KF_EVENT_START_TM/60)"+
						"as varchar) + ':' + cast(dbo.twodigitnumber(c.KF_EVENT_START_TM%60) as varchar) as varchar)) end) AS ChartStTm, "+
						"(case when(d.KF_FAULT_CAT_CODE = 1) then(null) else (c.KF_EVENT_END_DT) end) AS KF_CHART_ED_DT,"+
						" (case when(d.KF_FAULT_CAT_CODE = 1) then('') else (cast(cast(dbo.twodigitnumber(c.KF_EVENT_END_TM/60) as varchar) + ':' "+
						"+ cast(dbo.twodigitnumber(c.KF_EVENT_END_TM%60) as varchar) as varchar)) end) AS ChartEdTm, (case when(KF_EVENT_START_DT = "+
						"KF_EVENT_END_DT) then(KF_EVENT_END_TM-KF_EVENT_START_TM) else((1440-KF_EVENT_START_TM)+KF_EVENT_END_TM) end) "+
						"as Duration, dbo.GetVehRegNo(a.KF_VEH_CODE) VehRegNo, d.KF_FAULT_DESC, ISNULL(d.KF_EVENT_CATEGORY,'') KF_EVENT_CATEGORY, "+
						"a.KF_DRV_CODE, ISNULL((select sum(case when(KF_EVENT_START_DT = KF_EVENT_END_DT) then(KF_EVENT_END_TM-KF_EVENT_START_TM) else"+
						"((1440-KF_EVENT_START_TM)+KF_EVENT_END_TM) end) from KT_CHART_DRIVER_VEHICLE a1,KT_CHART_FAULTS c1, KT_CHART_FAULT_DEF d1, "+
						"KT_DRIVER b1 where b1.KF_DRV_CODE=a.KF_DRV_CODE and d1.KF_EVENT_CATEGORY = 'General events' and a1.KF_DRV_CODE = b1.KF_DRV_CODE "+
						"AND a1.KF_CHART_CODE = c1.KF_CHART_CODE AND c1.KF_FAULT_ID=d1.KF_FAULT_ID"+strReadPeriod+"),0) as DurGen,";
					// The vehicle-unit, sensor and recording sums differ from the general sum only
					// in the category name. All of them use the read-date filter above.
					strSQL+= "IsNull((select sum(case when(KF_EVENT_START_DT = KF_EVENT_END_DT) then(KF_EVENT_END_TM-KF_EVENT_START_TM) else"+
						"((1440-KF_EVENT_START_TM)+KF_EVENT_END_TM) end) from KT_CHART_DRIVER_VEHICLE a1,KT_CHART_FAULTS c1, KT_CHART_FAULT_DEF d1,"+
						" KT_DRIVER b1 where b1.KF_DRV_CODE=a.KF_DRV_CODE  and d1.KF_EVENT_CATEGORY = 'Vehicle unit related security breach attempt"+
						" events' and a1.KF_DRV_CODE = b1.KF_DRV_CODE AND a1.KF_CHART_CODE = c1.KF_CHART_CODE AND c1.KF_FAULT_ID=d1.KF_FAULT_ID"+strReadPeriod+"), 0) as DurVehUnit,"+
						"IsNull((select sum(case when(KF_EVENT_START_DT = KF_EVENT_END_DT) then(KF_EVENT_END_TM-KF_EVENT_START_TM) else "+
						"((1440-KF_EVENT_START_TM)+KF_EVENT_END_TM) end) from KT_CHART_DRIVER_VEHICLE a1,KT_CHART_FAULTS c1, KT_CHART_FAULT_DEF d1,"+
						" KT_DRIVER b1 where b1.KF_DRV_CODE=a.KF_DRV_CODE and d1.KF_EVENT_CATEGORY = 'Sensor related security breach attempt events'"+
						" and a1.KF_DRV_CODE = b1.KF_DRV_CODE AND a1.KF_CHART_CODE = c1.KF_CHART_CODE AND c1.KF_FAULT_ID=d1.KF_FAULT_ID"+strReadPeriod+"),0) as DurSensor, "+
						"IsNull((select sum(case when(KF_EVENT_START_DT = KF_EVENT_END_DT) then(KF_EVENT_END_TM-KF_EVENT_START_TM) else"+
						"((1440-KF_EVENT_START_TM)+KF_EVENT_END_TM) end) from KT_CHART_DRIVER_VEHICLE a1,KT_CHART_FAULTS c1, KT_CHART_FAULT_DEF d1, "+
						"KT_DRIVER b1 where b1.KF_DRV_CODE=a.KF_DRV_CODE and d1.KF_EVENT_CATEGORY = 'Recording equipment faults' and "+
						"a1.KF_DRV_CODE = b1.KF_DRV_CODE AND a1.KF_CHART_CODE = c1.KF_CHART_CODE AND c1.KF_FAULT_ID=d1.KF_FAULT_ID"+strReadPeriod+"),0) "+
						"as DurRecording,";
					// The main query joins KT_CHART_CENTER directly and filters on its read date.
					// A chart with several read rows in the period can therefore yield repeated
					// fault rows.
					strSQL+= "IsNull((select sum(case when(KF_EVENT_START_DT = KF_EVENT_END_DT) then(KF_EVENT_END_TM-KF_EVENT_START_TM) else "+
						"((1440-KF_EVENT_START_TM)+KF_EVENT_END_TM) end) from KT_CHART_DRIVER_VEHICLE a1,KT_CHART_FAULTS c1, KT_CHART_FAULT_DEF d1,"+
						" KT_DRIVER b1 where b1.KF_DRV_CODE=a.KF_DRV_CODE and d1.KF_EVENT_CATEGORY = 'Card faults' and a1.KF_DRV_CODE = b1.KF_DRV_CODE "+
						"AND a1.KF_CHART_CODE = c1.KF_CHART_CODE AND c1.KF_FAULT_ID=d1.KF_FAULT_ID"+strReadPeriod+"),0) as DurCard "+
						"from KT_CHART_DRIVER_VEHICLE a, KT_DRIVER b, KT_CHART_FAULTS c, KT_CHART_FAULT_DEF d, KT_CHART_CENTER e "+
						"where a.KF_DRV_CODE = b.KF_DRV_CODE AND a.KF_CHART_CODE = c.KF_CHART_CODE AND c.KF_FAULT_ID = d.KF_FAULT_ID "+
						"AND a.KF_CHART_CODE = e.KF_CHART_CODE AND b.KF_DRV_CODE IN ("+strDrvCodes+") AND convert(datetime,convert(datetime,"+
						"e.KF_CHART_READ_DATE),101) between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and "+
						"convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)";
					// Same driver-list rules as chart-date mode. The difference is that having a
					// fault now means having one on a chart read in the period.
					strSQLView = "select dr.KF_DRV_ID_NO, dr.KF_SUR_NM, dr.KF_FOR_NM from KT_DRIVER dr "+
						"where (dr.KF_HIRING_DT IS NULL OR dr.KF_HIRING_DT <= convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) "+ 
						"AND (dr.KF_LEAVING_DT IS NULL OR (convert(datetime,convert(char(10),dr.KF_LEAVING_DT,101),101) >= "+
						"convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101))) and dr.KF_DRV_CODE NOT IN (select"+
						" b.KF_DRV_CODE from KT_CHART_DRIVER_VEHICLE a, KT_DRIVER b, KT_CHART_FAULTS c, KT_CHART_FAULT_DEF d, KT_CHART_CENTER e "+
						"where a.KF_DRV_CODE = b.KF_DRV_CODE AND a.KF_CHART_CODE = e.KF_CHART_CODE AND a.KF_CHART_CODE = c.KF_CHART_CODE "+
						"AND c.KF_FAULT_ID=d.KF_FAULT_ID AND b.KF_DRV_CODE IN ("+strDrvCodes+") AND convert(datetime,convert(datetime,e.KF_CHART_READ_DATE),101)"+
						" between convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) "+
						"AND dr.KF_DRV_CODE IN ("+strDrvCodes+")"+(strSiteGroup=="S" ? " and dr.KF_SITE_CODE = "+iSiteCode :
						" and dr.KF_DRV_CODE IN (select s.KF_DRV_CODE from KT_DRIVER_CONFIG_GROUP s where s.KF_GROUP_ID = "+iSiteCode+")");
					// Sort choices match chart-date mode.
					if(strFormat.Equals("Driver Code,Surname forename Order by reference"))
					{
						strSQL+=" order by b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM, a.KF_CHART_ST_DT, a.KF_CHART_ST_TM";
						strSQLView += " order by dr.KF_DRV_ID_NO, dr.KF_SUR_NM, dr.KF_FOR_NM";
					}
					else if(strFormat.Equals("Name,Driver Code  Order By Surname, Forname"))
					{
						// Name-first variant, identical to the chart-date sort.
						strSQL+=" order by b.KF_SUR_NM, b.KF_FOR_NM, b.KF_DRV_ID_NO, a.KF_CHART_ST_DT, a.KF_CHART_ST_TM";
						strSQLView += " order by  dr.KF_SUR_NM, dr.KF_FOR_NM, dr.KF_DRV_ID_NO";
					}
				}				

				// Only the @DrvCodeN placeholders are parameters. Dates, site code and group id
				// are already part of the command text.
				SqlDataAdapter sqlAdap = new SqlDataAdapter(strSQL,sqlConn);
				for(int i=0; i < strDrvCode.Length; i++)
				{
					// A null entry in the code array is bound as DBNull.Value. Because IN compares
					// with '=', that entry matches no driver.
					sqlAdap.SelectCommand.Parameters.AddWithValue("@DrvCode" + i, (object)strDrvCode[i] ?? DBNull.Value);
				}
				// Turned off before filling, so constraints already defined on the caller's
				// DataSet don't reject loaded rows.
				dsDrvEvntFault.EnforceConstraints = false;
				// Only the fault query gets the configured timeout. The driver-list adapter
				// created below keeps the default command timeout.
				sqlAdap.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
				sqlAdap.Fill(dsDrvEvntFault,"KT_CHART_FAULTS");
				// The driver list is loaded only when bSelectInd is false.
				if(!bSelectInd)
				{
					// A new adapter is needed because the SQL text differs. Its command starts
					// with no parameters, so they are bound again.
					sqlAdap = new SqlDataAdapter(strSQLView,sqlConn);
					// The event-time driver list has no @DrvCode placeholders, but the values are
					// bound here in every mode all the same.
					for(int i=0; i < strDrvCode.Length; i++)
					{
						sqlAdap.SelectCommand.Parameters.AddWithValue("@DrvCode" + i, (object)strDrvCode[i] ?? DBNull.Value);
					}
					// The drivers go into a separate KT_DRIVER table in the same DataSet, next to
					// the fault rows.
					sqlAdap.Fill(dsDrvEvntFault,"KT_DRIVER");
				}
				// Returns 0 once both fills complete without an exception.
				return 0;
			}
			catch(Exception exp)
			{
				// Only the exception message is logged. The caller sees just the -1 return value.
				Logger.GetInstance().Log("Error: "+exp.Message,"GetDrvLstEventFaultReport","DBReports.cs");
				return -1;
			}
		}
	}
}
