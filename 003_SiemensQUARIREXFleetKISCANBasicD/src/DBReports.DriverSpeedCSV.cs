/*
 * Builds a one-row-per-second driver speed table for CSV download. A first query reads per-minute
 * records that carry sixty speed columns, for the chosen drivers and date range. A second query
 * fills KT_DRIVER_SPEED in the caller's dataset, but its rows are then cleared, so only its column
 * layout is kept. Each per-minute record is then expanded into sixty rows. When bSelectInd is
 * false, a KT_SPEED_SUMMARY table is added listing employed drivers with no speed data. Returns 0
 * on success, or -1 after logging any exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Drawing.Printing;
using System.Windows.Forms;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBReports
	{
		/*
		 * This function is used to get the 1 second based driver speed for the download CSV
		 */
		
		public int GetDrvSpeedCSV (string strStDate,
			string strEdDate,
			string strSiteGroup,
			string strSiteCode,
			string[] strDrvCodeSelected,
			bool bSelectInd,
			ref DataSet dsDrvSpeedProtocol)
		{
			try
			{
				// Starts as null, which C# concatenation treats as empty, so {"A1","O'B"} becomes
				// 'A1','O''B' for the IN list.
				string strDrvCode = null;
				int i = 0;
				for(i=0; i<strDrvCodeSelected.Length; i++)
				{
					// Single quotes are doubled so each code stays inside its SQL string literal.
					strDrvCode = strDrvCode + "'"+ strDrvCodeSelected[i].Replace("'","''") +"'";
					if(i != strDrvCodeSelected.Length-1)
						strDrvCode += ",";
				}

				SqlConnection objDBcon = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strSql;
				// Clear empties the rows of every table already in the caller's dataset but keeps
				// the tables.
				dsDrvSpeedProtocol.Clear();
				DataSet dsTempDrvSpeedProtocol = new DataSet();
			
				// Result columns 0 to 7 are names, ids, date, time and driver code, and columns 8
				// to 67 are KF_SPEED1 to KF_SPEED60. KF_DATE is cut to its mm/dd/yyyy day (style
				// 101), so the BETWEEN keeps both end days whole. DateTime.Parse throws on an
				// unreadable date, which ends in -1.
				strSql = "select c.KF_SUR_NM, c.KF_FOR_NM, c.KF_DRV_ID_NO,b.KF_VEH_ID_NO,b.KF_VEH_REG_NO,a.KF_DATE,a.KF_TIME,c.KF_DRV_CODE,a.KF_SPEED1,KF_SPEED2,KF_SPEED3,KF_SPEED4,KF_SPEED5,KF_SPEED6,KF_SPEED7,KF_SPEED8,KF_SPEED9,KF_SPEED10,KF_SPEED11,KF_SPEED12,KF_SPEED13,KF_SPEED14,KF_SPEED15,KF_SPEED16,KF_SPEED17,KF_SPEED18,KF_SPEED19,KF_SPEED20,KF_SPEED21,KF_SPEED22,KF_SPEED23,KF_SPEED24,KF_SPEED25,KF_SPEED26,KF_SPEED27,KF_SPEED28,KF_SPEED29,KF_SPEED30,"+
					" KF_SPEED31,KF_SPEED32,KF_SPEED33,KF_SPEED34,KF_SPEED35,KF_SPEED36,KF_SPEED37,KF_SPEED38,KF_SPEED39,KF_SPEED40,KF_SPEED41,KF_SPEED42,KF_SPEED43,KF_SPEED44,KF_SPEED45,KF_SPEED46,KF_SPEED47,KF_SPEED48,KF_SPEED49,KF_SPEED50,KF_SPEED51,KF_SPEED52,KF_SPEED53,KF_SPEED54,KF_SPEED55,KF_SPEED56,KF_SPEED57,KF_SPEED58,KF_SPEED59,KF_SPEED60"+
					" from KT_SPEED_DRIVER a, KT_VEHICLE b, KT_DRIVER c where a.KF_VEH_CODE= b.KF_VEH_CODE and a.KF_DRV_CODE = c.KF_DRV_CODE " +
					" and c.KF_DRV_CODE IN ("+ strDrvCode +") and convert(datetime,convert(char(10),a.KF_DATE ,101),101) " +
					" between convert(datetime,'"+ DateTime.Parse(strStDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+ 
					DateTime.Parse(strEdDate).ToString("MM/dd/yyyy")+"',101)";

				//Added For Preferences
				string DriverRef = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
				// If the setting matches neither text, no ORDER BY is added and row order is left
				// to the server.
				if(DriverRef.Equals("Driver Code,Surname forename Order by reference"))
				{
					strSql += " order by c.KF_DRV_ID_NO, c.KF_SUR_NM, c.KF_FOR_NM,a.KF_DATE,a.KF_TIME";   
				}
				else if(DriverRef.Equals("Name,Driver Code  Order By Surname, Forname"))
				{
					strSql += " order by c.KF_SUR_NM, c.KF_FOR_NM, c.KF_DRV_ID_NO,a.KF_DATE,a.KF_TIME";
				}
				
				SqlDataAdapter objDataAdapter = new SqlDataAdapter(strSql, objDBcon);
				objDataAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout; 
				objDataAdapter.Fill(dsTempDrvSpeedProtocol, "KT_SPEED_DRIVER");
				
				// This query has no date filter. Multiplying by 5/18 converts km/h to m/s, so 90
				// becomes 25. For one second of driving, that figure is also the metres covered,
				// hence the same value under DistanceM.
				string strSql1 = "select c.KF_SUR_NM, c.KF_FOR_NM, c.KF_DRV_ID_NO,b.KF_VEH_ID_NO,b.KF_VEH_REG_NO,a.KF_DATE,a.KF_TIME,a.KF_SPEED1 as KF_SPEED, round(cast(a.KF_SPEED1 as FLOAT) * 5 / 18 ,5)  AS KF_SPEEDMSEC, round(CAST(a.KF_SPEED1 AS FLOAT) * 5/18,5) AS DistanceM,c.KF_DRV_CODE from KT_SPEED_DRIVER a, KT_VEHICLE b, KT_DRIVER c where a.KF_VEH_CODE= b.KF_VEH_CODE and a.KF_DRV_CODE = c.KF_DRV_CODE  and c.KF_DRV_CODE IN ("+ strDrvCode +")";
				
				SqlDataAdapter objDataAdapter1 = new SqlDataAdapter(strSql1, objDBcon);
				objDataAdapter1.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout; 
				objDataAdapter1.Fill(dsDrvSpeedProtocol, "KT_DRIVER_SPEED");

				int firstrealspeed = 0;

				DataTable dataTableKT_DRIVER_SPEED = dsDrvSpeedProtocol.Tables["KT_DRIVER_SPEED"];
				// Only the rows go; the columns from the query remain for NewRow below.
				dsDrvSpeedProtocol.Tables["KT_DRIVER_SPEED"].Rows.Clear();	
				
				for(i=0; i<dsTempDrvSpeedProtocol.Tables["KT_SPEED_DRIVER"].Rows.Count; i++)
				{
					firstrealspeed = 0;
					// j runs over the sixty speed columns, while firstrealspeed counts the
					// matching second, from 0 to 59.
					for(int j=8; j<68; j++)
					{
						DataRow myRow = dataTableKT_DRIVER_SPEED.NewRow();
						myRow.BeginEdit();
						myRow["KF_SUR_NM"] = dsTempDrvSpeedProtocol.Tables["KT_SPEED_DRIVER"].Rows[i][0].ToString().Replace("'","''");
						myRow["KF_FOR_NM"] = dsTempDrvSpeedProtocol.Tables["KT_SPEED_DRIVER"].Rows[i][1].ToString().Replace("'","''");
						myRow["KF_DRV_ID_NO"] = dsTempDrvSpeedProtocol.Tables["KT_SPEED_DRIVER"].Rows[i][2].ToString().Replace("'","''");
						myRow["KF_VEH_ID_NO"] = dsTempDrvSpeedProtocol.Tables["KT_SPEED_DRIVER"].Rows[i][3].ToString().Replace("'","''");
						myRow["KF_VEH_REG_NO"] = dsTempDrvSpeedProtocol.Tables["KT_SPEED_DRIVER"].Rows[i][4].ToString().Replace("'","''");
						myRow["KF_DATE"] = dsTempDrvSpeedProtocol.Tables["KT_SPEED_DRIVER"].Rows[i][5];
						// Gives a per-second time value: with KF_TIME 125 and j = 10,
						// firstrealspeed is 2, giving 125 * 60 + 2 = 7502.
						myRow["KF_TIME"] = Convert.ToInt32(dsTempDrvSpeedProtocol.Tables["KT_SPEED_DRIVER"].Rows[i][6]) * 60 + firstrealspeed; 
						myRow["KF_SPEED"] = dsTempDrvSpeedProtocol.Tables["KT_SPEED_DRIVER"].Rows[i][j];
						myRow["KF_SPEEDMSEC"] = Math.Round((Convert.ToDouble(dsTempDrvSpeedProtocol.Tables["KT_SPEED_DRIVER"].Rows[i][j]) * 5/18),5);
						myRow["DistanceM"] = Math.Round((Convert.ToDouble(dsTempDrvSpeedProtocol.Tables["KT_SPEED_DRIVER"].Rows[i][j]) * 5/18),5);
						myRow["KF_DRV_CODE"] = dsTempDrvSpeedProtocol.Tables["KT_SPEED_DRIVER"].Rows[i][7];               				
						myRow.EndEdit();
						dsDrvSpeedProtocol.Tables[0].Rows.Add(myRow);
						firstrealspeed++;
					}
				}
				// Marks the built rows as unchanged, so the dataset reports no pending changes.
				dsDrvSpeedProtocol.AcceptChanges();

				string strSqlSummary = null;
				// A non-numeric strSiteCode throws here, before the summary step. The parsed
				// integer is written straight into the SQL text.
				int intSiteGroupCode = Convert.ToInt32(strSiteCode);
				if(!bSelectInd)
				{
					// "S" filters drivers by KF_SITE_CODE; any other value filters by group
					// membership in KT_DRIVER_CONFIG_GROUP. Both queries list drivers with no
					// speed rows in the range whose hiring-to-leaving span overlaps it. They are
					// not limited to the selected driver codes.
					if(strSiteGroup =="S")					
						strSqlSummary = "select DISTINCT a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO from KT_DRIVER a " +
							" where a.KF_DRV_CODE NOT IN (Select p.KF_DRV_CODE from KT_SPEED_DRIVER p where " +
							" convert(datetime,p.KF_DATE,101) between convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + 
							"',101) and convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + 
							"',101)) AND convert(datetime,convert(char(10),a.KF_HIRING_DT ,101),101) <= convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + 
							"',101) and convert(datetime,convert(char(10),a.KF_LEAVING_DT ,101),101) >= convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + 
							"',101) and a.KF_SITE_CODE =  " + intSiteGroupCode + " ";
					else
						strSqlSummary = "select DISTINCT a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO from KT_DRIVER a, KT_DRIVER_CONFIG_GROUP e " +
							" where  a.KF_DRV_CODE = e.KF_DRV_CODE  and  a.KF_DRV_CODE NOT IN (Select p.KF_DRV_CODE from KT_SPEED_DRIVER p where " +
							" convert(datetime,p.KF_DATE,101) between convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + 
							"',101) and convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + 
							"',101)) AND convert(datetime,convert(char(10),a.KF_HIRING_DT ,101),101) <= convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + 
							"',101) and convert(datetime,convert(char(10),a.KF_LEAVING_DT ,101),101) >= convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + 
							"',101) and  e.KF_GROUP_ID =  " + intSiteGroupCode + " ";

					
					// Uses the same preference text as the main query, so the summary sorts the
					// same way.
					if(DriverRef.Equals("Driver Code,Surname forename Order by reference"))
					{
						strSqlSummary += " order by a.KF_DRV_ID_NO, a.KF_SUR_NM, a.KF_FOR_NM";  
					}
					else if(DriverRef.Equals("Name,Driver Code  Order By Surname, Forname"))
					{
						strSqlSummary += " order by a.KF_SUR_NM,a.KF_FOR_NM, a.KF_DRV_ID_NO";
					}

					SqlDataAdapter objDataAdapterSummary = new SqlDataAdapter(strSqlSummary, objDBcon);
					objDataAdapterSummary.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout; 
					objDataAdapterSummary.Fill(dsDrvSpeedProtocol, "KT_SPEED_SUMMARY");
				}
				return 0;
			}
			catch(Exception e)
			{
				// The caller's dataset may already hold partly filled tables when -1 is returned.
				Logger.GetInstance().Log("Error: " + e.Message, "GetDrvSpeedCSV", "DBReports.cs");
				return -1;
			}
		}
	}
}
