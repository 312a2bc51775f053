/*
 * Builds the driver speed protocol report for a set of driver codes and a date range into the
 * caller's DataSet. A main query fills KT_DRIVER_SPEED with speed rows joined to vehicle and
 * driver data. Two helper queries then load the sixty deceleration readings per record and the
 * distinct driver/vehicle pairs into a separate DataSet, and the harsh-braking counts and lowest
 * deceleration computed from them are written back over placeholder columns. All queries share one
 * connection, and the first three share one driver-code placeholder list. GetMinutesDriver then
 * processes the filled set, and a last query lists employed drivers without speed records for a
 * site or group.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {
        /// <summary>
        /// This gets the report on driver speed protocol.
        /// </summary>

        public int GetDriverSpeedProtocol(String startDate, String endDate, String strDateFormat, String[] strDrvCode,String strSiteGroup,String strSiteName,bool bSelectType, ref DataSet dsDrvSpeedProtocol)
        {
            // Every step sits inside one try, so a failure at any point logs the message and
            // returns -1, leaving any tables already filled in the caller's DataSet.
            try
            {
                // Unit factor applied inside the SQL and to the computed lowest deceleration: 1
                // for kilometres, 0.621 otherwise.
                double Speed;
                string strDrvCodeNew = null;

                // Builds one named placeholder per driver code, e.g. two codes give
                // "@drvCode0,@drvCode1". The same list is spliced into the IN clause of three
                // queries, each followed by AddDriverCodeParameters with the same array. An empty
                // array leaves the list null, which concatenates as nothing.
                for(int intIndex=0;intIndex<strDrvCode.Length;intIndex++)
                {
                    strDrvCodeNew=strDrvCodeNew + "@drvCode" + intIndex;
                    if(intIndex!=strDrvCode.Length -1)
                    {
                        strDrvCodeNew = strDrvCodeNew + ",";
                    }
                }
                // Three fragments for the chosen speed column: a select-list item with its leading
                // comma (reused in GROUP BY), the column name passed as text to the scalar time
                // functions, and a filter that drops zero readings.
                String strSpeedRange;
                String strSpeedRange1;
                String strSpeedRange2;
                bool blnAvgSpeed = Convert.ToBoolean(Globals.GetInstance().Settings["SpeedPAvg"]);
                bool blnMaxSpeed = Convert.ToBoolean(Globals.GetInstance().Settings["SpeedPMax"]);
                bool blnMinSpeed = Convert.ToBoolean(Globals.GetInstance().Settings["SpeedPMin"]);
                // Average wins over maximum when both settings are true; minimum is used when
                // neither is.
                if (blnAvgSpeed)
                {
                    strSpeedRange = ",a.KF_AVG_SPEED";
                    strSpeedRange1 = "e.KF_AVG_SPEED";
                    strSpeedRange2 = "a.KF_AVG_SPEED <> 0";

                }
                else if (blnMaxSpeed)
                {
                    strSpeedRange = ",a.KF_MAX_SPEED";
                    strSpeedRange1 = "e.KF_MAX_SPEED";
                    strSpeedRange2 = "a.KF_MAX_SPEED <> 0";
                }
                else
                {
                    strSpeedRange = ",a.KF_MIN_SPEED";
                    strSpeedRange1 = "e.KF_MIN_SPEED";
                    strSpeedRange2 = "a.KF_MIN_SPEED <> 0";
                }
                SqlConnection asc = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string comm = null;
                string strgettingUnit = Convert.ToString(Globals.GetInstance().Settings["Speed"]);
                // Only the exact text "Km/hr" keeps values unscaled; any other unit setting
                // applies the 0.621 factor.
                if (strgettingUnit == "Km/hr")
                {
                    Speed = 1;
                }
                else
                {
                    Speed = 0.621;
                }
                
                // Chooses the ORDER BY of both the report query and the no-records query; any text
                // other than the two compared strings adds no ORDER BY at all.
                string   strDriverRelerence = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
                

                // Speed is concatenated as text, and under a culture with a decimal comma it
                // renders as "0,621"; the SQL Replace turns it into '0.621' so the multiplication
                // parses. KF_DECLERATION_SPEED and CountFormula1 are only initial values and are
                // overwritten per driver/vehicle pair below. Dates compare as whole days: KF_DATE
                // is cut to its date through style 101, and BETWEEN includes both ends. The
                // authorized speed comes from the equipment row with a null end date, defaulting
                // to 0.
                comm = "SELECT a.KF_SPEED_ID, a.KF_DRV_CODE, a.KF_VEH_CODE, a.KF_DATE, a.KF_TIME "
                + strSpeedRange + " AS KF_SPEED,CAST(a.KF_Decleration_1 as float(8))*(Replace('" + Speed + "',',','.')) as KF_DECLERATION_SPEED"
                + ",MinTime= isnull(dbo.DrvSpeedMinTime(a.KF_VEH_CODE, a.KF_DRV_CODE, a.KF_DATE, '" + strSpeedRange1
                + "'),0) , MaxTime= isnull(dbo.DrvSpeedMaxTime(a.KF_VEH_CODE, a.KF_DRV_CODE, a.KF_DATE, '" + strSpeedRange1 + "'),0) , "
                + " c.KF_DRV_ID_NO, c.KF_FOR_NM, c.KF_SUR_NM, b.KF_VEH_ID_NO, b.KF_VEH_REG_NO, b.KF_VEH_REG_DATE,"
                +"isnull((select L.KF_AUTHORIZED_SPEED from KT_VEHICLE c1 Left Outer Join KT_VEHICLE_EQUIPMENT L1 "
                +" ON L1.KF_VEH_CODE = c1.KF_VEH_CODE , KT_VEHICLE_DTCO_DETAILS L "
                +" where L1.KF_END_DATE is null  and  L.KF_DTCO_ID= L1.KF_DTCO_ID and  c1.KF_VEH_CODE = a.KF_VEH_CODE),0 ) as "
                +" KF_AUTHORIZED_SPEED, Cast(isnull(b.KF_HARSHBRK_BORDER,0) as float(8))*(Replace('" + Speed + "',',','.')) AS KF_HARSHBRK_BORDER,"
                +"(SELECT COUNT(KF_SPEED_ID) FROM KT_SPEED_DRIVER) AS CountFormula1 "
                + "FROM KT_SPEED_DRIVER a INNER JOIN KT_VEHICLE b ON b.KF_VEH_CODE = a.KF_VEH_CODE "
                + "INNER JOIN KT_DRIVER c ON a.KF_DRV_CODE = c.KF_DRV_CODE "
                + " WHERE (c.KF_DRV_CODE IN (" + strDrvCodeNew + ")) AND "
                + " (CONVERT(datetime, CONVERT(char(10), a.KF_DATE, 101), 101) BETWEEN convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) and " + strSpeedRange2
                + " GROUP BY  a.KF_SPEED_ID,a.KF_DRV_CODE,a.KF_VEH_CODE,a.KF_DATE, a.KF_TIME "
                + strSpeedRange + ",  b.KF_VEH_ID_NO, b.KF_VEH_REG_NO, b.KF_VEH_REG_DATE,"
                + "c.KF_DRV_ID_NO,c.KF_FOR_NM,c.KF_SUR_NM, b.KF_HARSHBRK_BORDER,a.KF_Decleration_1 ";
                

                
                // Reference ordering sorts by driver ID number first, name ordering by surname
                // first; both then sort by vehicle, date and time.
                if (strDriverRelerence.Equals("Driver Code,Surname forename Order by reference"))
                {
                    comm = comm + " order by c.KF_DRV_ID_NO,c.KF_SUR_NM, c.KF_FOR_NM, a.KF_VEH_CODE,a.KF_DATE, a.KF_TIME";
                }
                else if (strDriverRelerence.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    comm = comm + " order by c.KF_SUR_NM, c.KF_FOR_NM, c.KF_DRV_ID_NO, a.KF_VEH_CODE,a.KF_DATE, a.KF_TIME";
                }
               

                
                SqlDataAdapter objSDA = new SqlDataAdapter(comm, asc);
                AddDriverCodeParameters(objSDA.SelectCommand, strDrvCode);
                // Constraints are switched off before filling so rows that clash with keys or
                // constraints already defined on the caller's DataSet still load.
                dsDrvSpeedProtocol.EnforceConstraints = false;
                objSDA.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                objSDA.Fill(dsDrvSpeedProtocol, "KT_DRIVER_SPEED");


                
             
                DataSet dsDrvSpeedProtocolNew = new DataSet();
                // Reads the raw deceleration columns with the unscaled harsh-braking border, so
                // the comparisons below run in stored units. Column order matters: 0 driver, 1
                // vehicle, 2 date, 3 to 62 the sixty readings, 63 the border, matching the k range
                // of the loops.
                String strOverAccSummary = "SELECT   a.KF_DRV_CODE, a.KF_VEH_CODE, a.KF_DATE,KF_DECLERATION_1,KF_DECLERATION_2,KF_DECLERATION_3,KF_DECLERATION_4,KF_DECLERATION_5,KF_DECLERATION_6,KF_DECLERATION_7,KF_DECLERATION_8,KF_DECLERATION_9,KF_DECLERATION_10,KF_DECLERATION_11,KF_DECLERATION_12,KF_DECLERATION_13,KF_DECLERATION_14,KF_DECLERATION_15,KF_DECLERATION_16,KF_DECLERATION_17,KF_DECLERATION_18,KF_DECLERATION_19,KF_DECLERATION_20,KF_DECLERATION_21,KF_DECLERATION_22,KF_DECLERATION_23,KF_DECLERATION_24,KF_DECLERATION_25,KF_DECLERATION_26,KF_DECLERATION_27,KF_DECLERATION_28,KF_DECLERATION_29,KF_DECLERATION_30,KF_DECLERATION_31,KF_DECLERATION_32,KF_DECLERATION_33,KF_DECLERATION_34,KF_DECLERATION_35,KF_DECLERATION_36,KF_DECLERATION_37,KF_DECLERATION_38,KF_DECLERATION_39,KF_DECLERATION_40,KF_DECLERATION_41,KF_DECLERATION_42,KF_DECLERATION_43,KF_DECLERATION_44,KF_DECLERATION_45,KF_DECLERATION_46,KF_DECLERATION_47,KF_DECLERATION_48,KF_DECLERATION_49,KF_DECLERATION_50,KF_DECLERATION_51,KF_DECLERATION_52,KF_DECLERATION_53,KF_DECLERATION_54,KF_DECLERATION_55,KF_DECLERATION_56,KF_DECLERATION_57,KF_DECLERATION_58,KF_DECLERATION_59,KF_DECLERATION_60 ," +
                    " isnull(b.KF_HARSHBRK_BORDER,0) AS KF_HARSHBRK_BORDER" +
                    " FROM KT_SPEED_DRIVER a INNER JOIN KT_VEHICLE b ON b.KF_VEH_CODE = a.KF_VEH_CODE " +
                        " WHERE (a.KF_DRV_CODE IN (" + strDrvCodeNew + ")) AND " +
                        " (CONVERT(datetime, CONVERT(char(10), a.KF_DATE, 101), 101) BETWEEN convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))";
                SqlDataAdapter objSDANew = new SqlDataAdapter(strOverAccSummary, asc);
                AddDriverCodeParameters(objSDANew.SelectCommand, strDrvCode);
                dsDrvSpeedProtocol.EnforceConstraints = false;
                objSDANew.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                objSDANew.Fill(dsDrvSpeedProtocolNew, "KT_DRIVER_summary");

                // Distinct driver/vehicle pairs in the range drive both passes below, one
                // iteration per pair.
                string strTemp = "SELECT distinct  a.KF_DRV_CODE, a.KF_VEH_CODE FROM KT_SPEED_DRIVER a " +
                        " WHERE (a.KF_DRV_CODE IN (" + strDrvCodeNew + ")) AND " +
                        " (CONVERT(datetime, CONVERT(char(10), a.KF_DATE, 101), 101) BETWEEN convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))";
                SqlDataAdapter objSDANew1 = new SqlDataAdapter(strTemp, asc);
                AddDriverCodeParameters(objSDANew1.SelectCommand, strDrvCode);
                dsDrvSpeedProtocol.EnforceConstraints = false;
                objSDANew1.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                objSDANew1.Fill(dsDrvSpeedProtocolNew, "KT_DRIVER_Temp");

                // One view serves both passes; each iteration replaces its RowFilter.
                DataView dsDrvSpeedProtocolCount = new DataView(dsDrvSpeedProtocolNew.Tables["KT_DRIVER_summary"]);

                
                // For each pair, a reading counts as harsh braking when it is below the negated
                // border, and the lowest reading across all the pair's records is tracked.
                // Example: border 8 and readings -3, -9, -12 give a count of 2 and a lowest value
                // of -12, written as -7.452 with the 0.621 factor. A border of "0" skips the
                // counting but not the minimum.
                for (int i = 0; i < dsDrvSpeedProtocolNew.Tables["KT_DRIVER_Temp"].Rows.Count; i++)
                {
                    dsDrvSpeedProtocolCount.RowFilter = "KF_DRV_CODE = '" + dsDrvSpeedProtocolNew.Tables["KT_DRIVER_Temp"].Rows[i][0] + "' and  KF_VEH_CODE = '" + dsDrvSpeedProtocolNew.Tables["KT_DRIVER_Temp"].Rows[i][1] + "'";
                    int intOverSpeedCount = 0;
                    // Seeded from the first filtered row's first reading, so the filtered view
                    // needs at least one row for the pair; values pass through Convert.ToInt32,
                    // which rounds fractions.
                    double decMaxSpeed = Convert.ToInt32(dsDrvSpeedProtocolCount[0][3]); // Lowest deceleration value of all records in the summary
                    for (int j = 0; j < dsDrvSpeedProtocolCount.Count; j++)
                    {
                        for (int k = 3; k < 63; k++)
                        {
                            if (dsDrvSpeedProtocolCount[j]["KF_HARSHBRK_BORDER"].ToString() != "0")
                            {
                                if (Convert.ToDouble(dsDrvSpeedProtocolCount[j][k]) < -(Convert.ToDouble(dsDrvSpeedProtocolCount[j]["KF_HARSHBRK_BORDER"].ToString())))
                                {
                                    intOverSpeedCount = intOverSpeedCount + 1;
                                }
                            }
                            if (decMaxSpeed > Convert.ToInt32(dsDrvSpeedProtocolCount[j][k].ToString()))
                            {
                                decMaxSpeed = Convert.ToInt32(dsDrvSpeedProtocolCount[j][k].ToString());
                            }
                        }
                    }
                    // Copies the pair's count and scaled lowest value onto every main-report row
                    // with the same driver and vehicle codes; the non-short-circuit & evaluates
                    // both comparisons.
                    for (int A = 0; A < dsDrvSpeedProtocol.Tables["KT_DRIVER_SPEED"].Rows.Count; A++)
                    {
                        if (dsDrvSpeedProtocolCount[0][0].Equals(dsDrvSpeedProtocol.Tables["KT_DRIVER_SPEED"].Rows[A]["KF_DRV_CODE"])
                            & dsDrvSpeedProtocolCount[0][1].Equals(dsDrvSpeedProtocol.Tables["KT_DRIVER_SPEED"].Rows[A]["KF_VEH_CODE"]))
                        {
                            dsDrvSpeedProtocol.Tables["KT_DRIVER_SPEED"].Rows[A]["CountFormula1"] = intOverSpeedCount;
                            dsDrvSpeedProtocol.Tables["KT_DRIVER_SPEED"].Rows[A]["KF_DECLERATION_SPEED"] = Convert.ToDouble(decMaxSpeed * Speed);
                        }
                    }
                }                   

                // Second pass filters by driver only, so CountFormula holds a count spanning all
                // of that driver's vehicles. A driver with several vehicles appears once per pair
                // in the distinct list and gets the same total written each time, stored as a
                // string.
                for (int i = 0; i < dsDrvSpeedProtocolNew.Tables["KT_DRIVER_Temp"].Rows.Count; i++)
                {
                    dsDrvSpeedProtocolCount.RowFilter = "KF_DRV_CODE = '" + dsDrvSpeedProtocolNew.Tables["KT_DRIVER_Temp"].Rows[i][0] + "'";
                    int intOverSpeedCount = 0;

                    for (int j = 0; j < dsDrvSpeedProtocolCount.Count; j++)
                    {
                        for (int k = 3; k < 63; k++)
                        {

                            if (dsDrvSpeedProtocolCount[j]["KF_HARSHBRK_BORDER"].ToString() != "0") {
                                if (Convert.ToDouble(dsDrvSpeedProtocolCount[j][k]) < -(Convert.ToDouble(dsDrvSpeedProtocolCount[j]["KF_HARSHBRK_BORDER"].ToString()))) {
                                    intOverSpeedCount = intOverSpeedCount + 1;
                                }
                            }
                        }
                    }

                    for (int A = 0; A < dsDrvSpeedProtocol.Tables["KT_DRIVER_SPEED"].Rows.Count; A++)
                    {
                        if (dsDrvSpeedProtocolCount[0][0].Equals(dsDrvSpeedProtocol.Tables["KT_DRIVER_SPEED"].Rows[A]["KF_DRV_CODE"]))
                        {
                            dsDrvSpeedProtocol.Tables["KT_DRIVER_SPEED"].Rows[A]["CountFormula"] = intOverSpeedCount.ToString();
                        }
                    }
                }

                // Marks the rows edited above as unchanged before the set goes to
                // GetMinutesDriver.
                dsDrvSpeedProtocol.AcceptChanges();


                GetMinutesDriver(ref dsDrvSpeedProtocol);

                
                // Getting Drivers with no records
                if (strSiteGroup == "S")
                {
                    // With "S" the site name is matched against the driver's site code; any other
                    // value matches it as a configuration group id. Both queries return drivers
                    // hired by the end date and leaving on or after the start date who have no
                    // speed record in the range; that subquery is not limited to the chosen driver
                    // codes.
                    comm = "select DISTINCT a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO from KT_DRIVER a where a.KF_DRV_CODE NOT IN " +
                        "(Select p.KF_DRV_CODE from KT_SPEED_DRIVER p where convert(datetime,p.KF_DATE,101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) " +
                        "AND convert(datetime,convert(char(10),a.KF_HIRING_DT ,101),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and " +
                        "convert(datetime,convert(char(10),a.KF_LEAVING_DT ,101),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and a.KF_SITE_CODE = @siteName ";
                }
                else
                {
                    comm = "select DISTINCT a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO from KT_DRIVER a, KT_DRIVER_CONFIG_GROUP e " +
                        "where a.KF_DRV_CODE = e.KF_DRV_CODE  and  a.KF_DRV_CODE NOT IN (Select p.KF_DRV_CODE from KT_SPEED_DRIVER p where convert(datetime,p.KF_DATE,101) between convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) " +
                        "AND convert(datetime,convert(char(10),a.KF_HIRING_DT ,101),101) <= convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101) and " +
                        "convert(datetime,convert(char(10),a.KF_LEAVING_DT ,101),101) >= convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) and  e.KF_GROUP_id = @siteName ";
                }
                
                // Same ordering choice as the main report, keyed on the same setting text.
                if (strDriverRelerence.Equals("Driver Code,Surname forename Order by reference"))
                {
                    comm = comm + " order by a.KF_DRV_ID_NO, a.KF_SUR_NM, a.KF_FOR_NM";
                }
                else if (strDriverRelerence.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    comm = comm + " order by a.KF_SUR_NM,a.KF_FOR_NM, a.KF_DRV_ID_NO";
                }
               

                // When bSelectType is true this call does not fill the no-records table.
                if (!bSelectType)
                {
                    objSDA = new SqlDataAdapter(comm, asc);
                    objSDA.SelectCommand.Parameters.AddWithValue("@siteName", strSiteName);
                    dsDrvSpeedProtocol.EnforceConstraints = false;
                    objSDA.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                    objSDA.Fill(dsDrvSpeedProtocol, "KT_SPEED_SUMMARY");
                }

                int intWouldCheck = dsDrvSpeedProtocol.Tables["KT_SPEED_SUMMARY"].Rows.Count;
               
                return 0;
            }
            catch (Exception exp)
            {
                // The caller sees only -1; the exception message goes to the log together with the
                // method name.
                Logger.GetInstance().Log("Error: " + exp.Message, "GetDriverSpeedProtocol", "DBReports.cs");
                return -1;
            }
        }
    }
}
