/*
 * Builds a daily vehicle speed report into a DataSet the caller passes in, by running several SQL
 * queries and then reworking the loaded rows in memory. The main query fills KT_VEHICLE_SPEED with
 * speed records for the chosen registrations and date range. Settings choose whether it uses the
 * average, maximum or minimum speed column. Two more queries load the sixty deceleration columns
 * and the distinct vehicle/driver pairs; scanning these overwrites CountFormula,
 * KF_DECLERATION_SPEED and CountFormula1 in the main table. GetMinutesVehicle then receives the
 * filled set, and when bSelectInd is false a KT_SPEED_SUMMARY table lists vehicles with no speed
 * records for a site or group.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Summary description for DBReports.
	/// </summary>
	public partial class DBReports
	{
		#region Constructors

		#endregion

		#region Data Access Methods
		#region Vehicle Speed Protocol Enhanced
		/// <summary>
		/// Method to fill Vehicle Speed Protocols
		/// </summary>
		/// <param name="strStDate">Start date</param>
		/// <param name="strEdDate">End date</param>
		/// <param name="rptType">Report On Date/Vehicle</param>
		/// <param name="strVehRegCode">Vehicle Code Array</param>
		/// <param name="strSiteGroup">Site/Group</param>		
		/// <param name="strSiteName">Site Value</param>
		/// <param name="bSelectInd">Selected Or New</param>
		/// <param name="dsVehSpeedProtocol">Dataset with vehicle speed protocol</param>
		/// <returns>0 if successful, -1 otherwise</returns>
		public int GetDailyVehicleSpeedProtocol(string strStDate,string strEdDate,string rptType, 
                                                    string[] strVehRegCode,string strSiteGroup, 
                                                    string strSiteName,bool bSelectInd,ref DataSet dsVehSpeedProtocol)
		{
			// Any exception, such as an unparsable date string or a failing query, ends in the
			// catch and returns -1. Tables already filled into dsVehSpeedProtocol by then stay in
			// it.
			try
			{
                // Unit factor: 1 for km/h, 0.621 for any other unit setting. It scales the
                // deceleration and harsh-brake values returned to the caller.
                double dResult=0;                
                // Only two exact values of this setting add an ORDER BY to the queries below; any
                // other value leaves the rows unordered.
                string strVehDisp = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();  //For displaying Vehicle Registration Mark
                System.String strVehReg=""; 
                int i = 0;              
                // Joins the registrations into a quoted, comma-separated list for the SQL IN
                // clauses, doubling single quotes. For example, {"AB1","O'K"} becomes
                // 'AB1','O''K'. An empty array leaves strVehReg empty.
                for(i=0;i<strVehRegCode.Length;i++)
                {
                      // A null element concatenates as nothing, so it becomes '' and matches an
                      // empty registration.
                      strVehReg = strVehReg + "'" + (strVehRegCode[i] == null ? null : strVehRegCode[i].Replace("'", "''")) + "'";
                      if(i!=(strVehRegCode.Length-1))
                        strVehReg = strVehReg +","; 
                }
                
                string strSpeedpara = null;            
                string strMinmaxbasedOn = null;
                string strSpeedFilter = null;
                
                // These flags are checked in a fixed order of precedence: average first, then
                // maximum, then minimum.
                bool bVehSpeedPAvg = Convert.ToBoolean(Globals.GetInstance().Settings["VehSpeedPAvg"]);
                bool bVehSpeedPMax = Convert.ToBoolean(Globals.GetInstance().Settings["VehSpeedPMax"]);
                bool bVehSpeedPMin  =  Convert.ToBoolean(Globals.GetInstance().Settings["VehSpeedPMin"]);                

                // Average wins when its flag is set, even if the others are set too. The minimum
                // column is used whenever neither average nor maximum is set, whatever
                // VehSpeedPMin holds. strSpeedpara starts with a comma because it is appended
                // directly into both the SELECT and the GROUP BY lists.
                if(bVehSpeedPAvg) //Check Avg
                {
                    strSpeedpara = ",a.KF_AVG_SPEED";                    
			        // Passed as a quoted string literal to the dbo.GetVehSpeedmintime/maxtime
			        // functions, not as a column reference.
			        strMinmaxbasedOn = "e.KF_AVG_SPEED";                    
                    // Drops rows whose chosen speed column is zero from the main query only; the
                    // deceleration queries below keep them.
                    strSpeedFilter = "a.KF_AVG_SPEED <> 0";                    
                }

                else if(bVehSpeedPMax) //Check Max
                {
                    strSpeedpara = ",a.KF_MAX_SPEED";                  
			        strMinmaxbasedOn = "e.KF_MAX_SPEED";                    
                    strSpeedFilter = "a.KF_MAX_SPEED <> 0";                    
                }
                else //Default it will be Min
                {
                    strSpeedpara = ",a.KF_MIN_SPEED";                  
			        strMinmaxbasedOn = "e.KF_MIN_SPEED";                   
                    strSpeedFilter = "a.KF_MIN_SPEED <> 0";
                }

				// One connection serves every adapter in this method. SqlDataAdapter.Fill opens a
				// closed connection itself and closes it again afterwards.
				SqlConnection connSql = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");		
                string strQry = null;
                string strUnit = Convert.ToString(Globals.GetInstance().Settings["Speed"]);
                
                // The comparison is exact and case-sensitive, so any other spelling or an empty
                // setting selects the mph factor.
                if(strUnit == "Km/hr")
                {
                    dResult=1;                    
                }
                else //mph
                {
                    dResult= 0.621;                    
                }

                // dResult is embedded as a quoted string, and Replace turns a comma decimal
                // separator into a dot so SQL can cast it. For example, 0.621 formatted under a
                // comma culture gives '0,621', which becomes '0.621'. Each KF_DATE is cut to its
                // date part before the BETWEEN, so both end days are included in full. Authorized
                // speed comes from the equipment row with no end date and defaults to 0.
                // CountFormula1 and CountFormula start as the total row count of KT_SPEED_VEHICLE.
                // They are overwritten below for rows that match.
                strQry = "SELECT a.KF_SPEED_ID, a.KF_VEH_CODE, a.KF_DRV_CODE, a.KF_DATE, a.KF_TIME " + strSpeedpara + " AS KF_SPEED," +
                			"Cast((a.KF_DECLERATION_1) as float(8))*(Replace('" + dResult + "',',','.')) AS KF_DECLERATION_SPEED, b.KF_VEH_ID_NO, b.KF_VEH_REG_NO, b.KF_VEH_REG_DATE," +
                            "Cast(isnull(b.KF_HARSHBRK_BORDER,0) as float(8))*(Replace('" + dResult + "',',','.')) AS KF_HARSHBRK_BORDER, c.KF_DRV_ID_NO, ISNULL(c.KF_FOR_NM, " +
                			"'UNKNOWN') AS KF_FOR_NM, ISNULL(c.KF_SUR_NM, 'UNKNOWN') AS KF_SUR_NM," +
                            "  isnull((select L.KF_AUTHORIZED_SPEED from KT_VEHICLE c1 Left Outer Join KT_VEHICLE_EQUIPMENT L1  ON L1.KF_VEH_CODE = c1.KF_VEH_CODE , KT_VEHICLE_DTCO_DETAILS L  where L1.KF_END_DATE is null  and  L.KF_DTCO_ID= L1.KF_DTCO_ID and  c1.KF_VEH_CODE = a.KF_VEH_CODE),0 ) as  KF_AUTHORIZED_SPEED, " +
						
                            " dbo.GetVehSpeedmintime(a.KF_DATE, a.KF_DRV_CODE,a.KF_VEH_CODE,'" + strMinmaxbasedOn + "')as MinTime ," +
                            " dbo.GetVehSpeedmaxtime(a.KF_DATE, a.KF_DRV_CODE,a.KF_VEH_CODE,'" + strMinmaxbasedOn +"') as MaxTime" +
                            ",(SELECT COUNT(a1.KF_SPEED_ID) FROM KT_SPEED_VEHICLE a1  " +
                            " ) AS CountFormula1" +
                            "," +
                            "(SELECT COUNT(a1.KF_SPEED_ID) FROM KT_SPEED_VEHICLE a1) AS CountFormula " +
                            "FROM KT_SPEED_VEHICLE a " +
                            " INNER JOIN KT_VEHICLE b ON a.KF_VEH_CODE = b.KF_VEH_CODE " +                           
                            " LEFT OUTER JOIN KT_DRIVER c ON a.KF_DRV_CODE = c.KF_DRV_CODE " +
                            "WHERE (b.KF_VEH_REG_NO IN (N" + strVehReg + ")) " +
                            "AND (CONVERT(datetime, CONVERT(char(10), a.KF_DATE, 101), 101) BETWEEN convert(datetime," + "'" +
                            DateTime.Parse(strStDate).ToString("MM/dd/yyyy") +  "',101) and convert(datetime," + "'" + 
                            DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) and " +  strSpeedFilter + 
                            " GROUP BY a.KF_SPEED_ID, a.KF_VEH_CODE, a.KF_DRV_CODE, a.KF_DATE, a.KF_TIME " + strSpeedpara + 
                            " , b.KF_VEH_ID_NO, b.KF_VEH_REG_NO, b.KF_VEH_REG_DATE, b.KF_HARSHBRK_BORDER, c.KF_DRV_ID_NO, c.KF_FOR_NM, c.KF_SUR_NM, b.KF_VEH_CODE,a.KF_DECLERATION_1";
                            
                            // Sorts by registration first or by vehicle code first; within a
                            // vehicle, rows follow driver, date and time.
                            if (strVehDisp.Equals("Registration Mark,Order by Registration Mark"))
                            {                               
                                strQry = strQry + " order by b.KF_VEH_REG_NO,b.KF_VEH_CODE,a.KF_DRV_CODE,a.kf_date,a.KF_TIME";
                            }
                            else if (strVehDisp.Equals("Vehicle Code, Registration Number Order By Code"))
                            {                                
                                strQry = strQry + " order by b.KF_VEH_CODE,b.KF_VEH_REG_NO,a.KF_DRV_CODE,a.kf_date,a.KF_TIME";
                           }
                            SqlDataAdapter mySqlDataAdapter = new SqlDataAdapter(strQry, connSql);
                			// Constraint checking is switched off so that rows breaking
                			// constraints already defined on the caller's DataSet do not make Fill
                			// throw.
                			dsVehSpeedProtocol.EnforceConstraints = false;
                            mySqlDataAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                            // The computed columns KF_DECLERATION_SPEED, CountFormula and
                            // CountFormula1 are loaded here and replaced in the loops below.
                            mySqlDataAdapter.Fill(dsVehSpeedProtocol,"KT_VEHICLE_SPEED");

                            DataSet dsSpeedSummary = new DataSet();
                            
                			// Uses the same vehicles and days as the main query but has no speed
                			// filter. Column positions matter to the loops: 0 is the vehicle code,
                			// 1 the driver code, 2 the date, and 3 to 62 hold KF_DECLERATION_1 to
                			// KF_DECLERATION_60.
                			strQry = "SELECT   a.KF_VEH_CODE, a.KF_DRV_CODE, a.KF_DATE,KF_DECLERATION_1,KF_DECLERATION_2,KF_DECLERATION_3,KF_DECLERATION_4,KF_DECLERATION_5,KF_DECLERATION_6,KF_DECLERATION_7,KF_DECLERATION_8,KF_DECLERATION_9,KF_DECLERATION_10,KF_DECLERATION_11,KF_DECLERATION_12,KF_DECLERATION_13,KF_DECLERATION_14,KF_DECLERATION_15,KF_DECLERATION_16,KF_DECLERATION_17,KF_DECLERATION_18,KF_DECLERATION_19,KF_DECLERATION_20,KF_DECLERATION_21,KF_DECLERATION_22,KF_DECLERATION_23,KF_DECLERATION_24,KF_DECLERATION_25,KF_DECLERATION_26,KF_DECLERATION_27,KF_DECLERATION_28,KF_DECLERATION_29,KF_DECLERATION_30,KF_DECLERATION_31,KF_DECLERATION_32,KF_DECLERATION_33,KF_DECLERATION_34,KF_DECLERATION_35,KF_DECLERATION_36,KF_DECLERATION_37,KF_DECLERATION_38,KF_DECLERATION_39,KF_DECLERATION_40,KF_DECLERATION_41,KF_DECLERATION_42,KF_DECLERATION_43,KF_DECLERATION_44,KF_DECLERATION_45,KF_DECLERATION_46,KF_DECLERATION_47,KF_DECLERATION_48,KF_DECLERATION_49,KF_DECLERATION_50,KF_DECLERATION_51,KF_DECLERATION_52,KF_DECLERATION_53,KF_DECLERATION_54,KF_DECLERATION_55,KF_DECLERATION_56,KF_DECLERATION_57,KF_DECLERATION_58,KF_DECLERATION_59,KF_DECLERATION_60 ,"+ " isnull(b.KF_HARSHBRK_BORDER,0) AS KF_HARSHBRK_BORDER FROM KT_SPEED_Vehicle a INNER JOIN KT_VEHICLE b ON a.KF_VEH_CODE = b.KF_VEH_CODE  WHERE (b.KF_VEH_REG_NO IN (N" + strVehReg + ")) AND  (CONVERT(datetime, CONVERT(char(10), a.KF_DATE, 101), 101) BETWEEN convert(datetime," + "'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") +  "',101) and convert(datetime," + "'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101))"; 
                			SqlDataAdapter mySqlDataAdapterSpeedSummary = new SqlDataAdapter(strQry, connSql);
                			mySqlDataAdapterSpeedSummary.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                			mySqlDataAdapterSpeedSummary.Fill(dsSpeedSummary,"KT_Vehicle_summary");
                
                			// Each distinct vehicle/driver pair drives one pass of the loops
                			// below. The join and filters match the summary query, so every pair
                			// has at least one summary row.
                			strQry = "SELECT distinct   a.KF_VEH_CODE,a.KF_DRV_CODE  FROM KT_SPEED_Vehicle a,KT_VEHICLE b  WHERE b.KF_VEH_CODE  = a.KF_VEH_CODE and (b.KF_VEH_REG_NO IN (N" + strVehReg + ")) AND  (CONVERT(datetime, CONVERT(char(10), a.KF_DATE, 101), 101) BETWEEN convert(datetime," + "'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") +  "',101) and convert(datetime," + "'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101))" ;
                			SqlDataAdapter mySqlDataAdapterSpeedTemp = new SqlDataAdapter(strQry, connSql);
                			mySqlDataAdapterSpeedTemp.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                			mySqlDataAdapterSpeedTemp.Fill(dsSpeedSummary,"KT_Vehicle_Temp"); 
                			
                			// A single view is reused, with its RowFilter replaced on each pass.
                			DataView dVehSpeed=new DataView(dsSpeedSummary.Tables["KT_Vehicle_summary"]);
                            for (i = 0; i < dsSpeedSummary.Tables["KT_Vehicle_Temp"].Rows.Count; i++)
                			{
                				// A null driver needs "is null", because an equality filter never
                				// matches a null value.
                				if(dsSpeedSummary.Tables["KT_Vehicle_Temp"].Rows[i]["KF_DRV_CODE"] == DBNull.Value)
                					dVehSpeed.RowFilter = 	"KF_DRV_CODE is null and  KF_VEH_CODE = '" + dsSpeedSummary.Tables["KT_Vehicle_Temp"].Rows[i]["KF_VEH_CODE"].ToString() + "'" ;
                				else
                					dVehSpeed.RowFilter = 	"KF_DRV_CODE = '" + dsSpeedSummary.Tables["KT_Vehicle_Temp"].Rows[i]["KF_DRV_CODE"] + "' and  KF_VEH_CODE = '" + dsSpeedSummary.Tables["KT_Vehicle_Temp"].Rows[i]["KF_VEH_CODE"] + "'" ;
                                int iSpdHarshCnt = 0;
                				// The minimum starts at KF_DECLERATION_1 of the first filtered
                				// row. This is safe to read because each pair has at least one
                				// summary row.
                				int iMinSpdValue = Convert.ToInt32(dVehSpeed[0][3]); 
                				// Scans all sixty deceleration columns of every row for this
                				// vehicle and driver.
                				for (int countrow = 0; countrow < dVehSpeed.Count; countrow++)
                				{
                					for (int ic = 3; ic < 63; ic++)
                					{
                                        // A value counts as harsh braking when it lies below the
                                        // negated border. With border 7, a value of -8 counts and
                                        // -6 does not. The comparison uses raw values, before the
                                        // unit factor.
                                        if (Convert.ToDouble(dVehSpeed[countrow][ic]) < -1 * Convert.ToDouble(dVehSpeed[countrow]["KF_HARSHBRK_BORDER"].ToString()))
                						{
                							iSpdHarshCnt = iSpdHarshCnt + 1;
                						}
                						// Tracks the lowest deceleration value across all rows and
                						// columns for the pair.
                						if (iMinSpdValue > Convert.ToInt32(dVehSpeed[countrow][ic].ToString()))
                						{
                							iMinSpdValue = Convert.ToInt32(dVehSpeed[countrow][ic].ToString());
                						}	
                					}
                				}
                				// Writes the pair's results into every main row with the same
                				// vehicle and driver. Both codes are compared as strings, so a
                				// null driver ("") matches main rows whose driver is null. For
                				// example, a minimum of -12 in mph stores -12 * 0.621 = -7.452.
                				for (int j = 0; j < dsVehSpeedProtocol.Tables["KT_VEHICLE_SPEED"].Rows.Count; j++)
                				{                                    
                					if(dVehSpeed[0][0].ToString().Equals(dsVehSpeedProtocol.Tables["KT_VEHICLE_SPEED"].Rows[j]["KF_Veh_CODE"].ToString()) & dVehSpeed[0][1].ToString().Equals(dsVehSpeedProtocol.Tables["KT_VEHICLE_SPEED"].Rows[j]["KF_Drv_CODE"].ToString())) 
                					{
                						dsVehSpeedProtocol.Tables["KT_VEHICLE_SPEED"].Rows[j]["CountFormula"] = iSpdHarshCnt;
                						dsVehSpeedProtocol.Tables["KT_VEHICLE_SPEED"].Rows[j]["KF_DECLERATION_SPEED"] = Convert.ToDouble(iMinSpdValue*dResult);
                						 
                					}                                    
                				}
                			}
                			// This pass works per vehicle. It filters only on the vehicle code, so
                			// its count includes every driver of that vehicle. A vehicle with
                			// several drivers is recounted once per pair, giving the same total
                			// each time.
                			for (i = 0; i < dsSpeedSummary.Tables["KT_Vehicle_Temp"].Rows.Count; i++)
                			{
                				dVehSpeed.RowFilter = 	"KF_VEH_CODE = '" + dsSpeedSummary.Tables["KT_Vehicle_Temp"].Rows[i][0] + "'" ;
                                int iSpdHarshCnt1 = 0;
                				for (int countrow = 0; countrow < dVehSpeed.Count; countrow++)
                				{
                					// Applies the same harsh-braking test as above, over the
                					// vehicle's rows for all drivers.
                					for (int ic = 3; ic < 63; ic++)
                					{
                                        if (Convert.ToDouble(dVehSpeed[countrow][ic]) < -1 * Convert.ToDouble(dVehSpeed[countrow]["KF_HARSHBRK_BORDER"].ToString()))
                						{
                							iSpdHarshCnt1 = iSpdHarshCnt1 + 1;
                						}	
                					}
                				}
                				for (int j = 0; j < dsVehSpeedProtocol.Tables["KT_VEHICLE_SPEED"].Rows.Count; j++)
                				{
                					// Stores the per-vehicle total in CountFormula1 of each main
                					// row for that vehicle.
                					if (dVehSpeed[0][0].Equals(dsVehSpeedProtocol.Tables["KT_VEHICLE_SPEED"].Rows[j]["KF_VEH_CODE"])) 
                					{
                						dsVehSpeedProtocol.Tables["KT_VEHICLE_SPEED"].Rows[j]["CountFormula1"] = iSpdHarshCnt1; 
                					}
                				}
                			}                
                			// Marks the overwritten values as unchanged, so the table carries no
                			// pending modifications forward.
                			dsVehSpeedProtocol.Tables["KT_VEHICLE_SPEED"].AcceptChanges();
                
                			//Display the Minutes
                			GetMinutesVehicle(ref dsVehSpeedProtocol);
                
                			//Summary - Select only those vehicles who do not have records.
                			if(!bSelectInd)
                			{
                				// "S" compares the value against the vehicle's KF_SITE_CODE. "V"
                				// compares it against KF_GROUP_ID through KT_VEHICLE_CONFIG_GROUP.
                				if(strSiteGroup=="S")
                				{
                					// Lists vehicles with no speed record in the range. It keeps
                					// only vehicles bought by the end date, or with no purchase
                					// date, and not disposed of before the start date, or with no
                					// disposal date.
                					strQry = "select DISTINCT a.KF_VEH_REG_NO, a.KF_VEH_ID_NO from KT_VEHICLE a where a.KF_VEH_CODE NOT IN (Select b.KF_VEH_CODE from KT_SPEED_VEHICLE b where convert(datetime,b.KF_DATE,101) between convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) AND (a.KF_PURCHASE_DATE IS NULL or convert(datetime,convert(char(10),a.KF_PURCHASE_DATE, 101),101) <= convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) and (a.KF_DISPOSAL_DATE IS NULL or convert(datetime,convert(char(10),a.KF_DISPOSAL_DATE, 101),101) >= convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") +  "',101)) AND a.KF_SITE_CODE = @SiteName";
                				}
                				else if(strSiteGroup=="V")
                				{
                					strQry = "select DISTINCT a.KF_VEH_REG_NO, a.KF_VEH_ID_NO from KT_VEHICLE a, KT_VEHICLE_CONFIG_GROUP e where a.KF_VEH_CODE = e.KF_VEH_CODE  and a.KF_VEH_CODE NOT IN (Select b.KF_VEH_CODE from KT_SPEED_VEHICLE b where convert(datetime,b.KF_DATE,101) between convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") +  "',101) and convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) AND (a.KF_PURCHASE_DATE IS NULL or convert(datetime,convert(char(10),a.KF_PURCHASE_DATE, 101),101) <= convert(datetime,'" + DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") +  "',101)) and (a.KF_DISPOSAL_DATE IS NULL or convert(datetime,convert(char(10),a.KF_DISPOSAL_DATE, 101),101) >= convert(datetime,'" + DateTime.Parse(strStDate).ToString("MM/dd/yyyy") +  "',101)) AND e.KF_GROUP_ID = @SiteName";
                				}
                				// Orders the summary with the same display setting used for the
                				// main query.
                				if (strVehDisp.Equals("Registration Mark,Order by Registration Mark"))
                				{
                					strQry = strQry + " order by a.KF_VEH_REG_NO,a.KF_VEH_ID_NO";
                				}
                				else if (strVehDisp.Equals("Vehicle Code, Registration Number Order By Code"))
                				{	
                					strQry = strQry + " order by a.KF_VEH_ID_NO,a.KF_VEH_REG_NO";				
                				}							
                				mySqlDataAdapter = new SqlDataAdapter(strQry, connSql);
                				// The site or group value is the only parameter in the query. A
                				// null becomes DBNull, which an equality comparison does not
                				// match, so no vehicles are returned.
                				mySqlDataAdapter.SelectCommand.Parameters.AddWithValue("@SiteName", (object)strSiteName ?? DBNull.Value);
                				dsVehSpeedProtocol.EnforceConstraints = false;
                				mySqlDataAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                				// The summary rows go into their own KT_SPEED_SUMMARY table,
                				// beside KT_VEHICLE_SPEED.
                				mySqlDataAdapter.Fill(dsVehSpeedProtocol,"KT_SPEED_SUMMARY");
                			}
                            // Success is reported as 0; the results are left in
                            // dsVehSpeedProtocol.
                            return 0;
			}
			catch(Exception se)
			{
				// Only the exception message is logged; the caller sees just the -1 result.
				Logger.GetInstance().Log("Error: " + se.Message,"GetDailyVehicleSpeedProtocol","DBReports.cs");
				return -1;
			}				
		}
		#endregion
		#endregion
	}
}
