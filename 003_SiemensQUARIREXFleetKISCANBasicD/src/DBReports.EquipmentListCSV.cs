/*
 * Builds the data for an equipment-list report by running three SELECT queries and filling one
 * DataSet table from each: KT_VEHICLE for tachograph equipment, KT_VEHICLE_DTCO for rows from the
 * V_DTCO_VEHICLE view, and KT_VEHICLE_OTHERS for the remaining equipment types. Each query is
 * chosen by the report type, bound to the same @SiteCode parameter, and given an ORDER BY picked
 * from the VehicleRegistrationDisplay setting. After each fill, coded values in the rows are
 * replaced with localized text from ResourceHandler in the current culture. Errors come back as an
 * integer code rather than as an exception.
 */
using System;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBReports
	{
		
		/// <summary>
		/// Returns 0 on success, the SqlException number on a database error, or 1311 on any other
		/// failure. The caller's dataSet is filled in place, so after a failure it may already hold
		/// the tables filled before the error. strType "S" treats strSiteCode as a site code, and
		/// "V" treats it as a configuration group id.
		/// </summary>
		public int GetCEquipmentListCSV(string strSiteCode,string startDate,string endDate,string strType,ref DataSet dataSet)
            {
                int iErrCd = 0;
                try
                {
                    SqlConnection cnn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                    string strQuery = null;
                    string strAddedClause;

                    // The "S" query keeps only equipment type code 1. The "V" query returns the
                    // group code under the KF_SITE_NAME alias, so both variants give the same
                    // columns. KF_TWO_DRV_TCO becomes 'Y' for 1, 'N' for 0, and NULL otherwise,
                    // since the CASE has no ELSE. Vehicles with no registration date are kept.
                    // Other registration dates are cut to their day part with style 101, so a
                    // registration at any time on the end day still counts. endDate is parsed in
                    // the current culture and rewritten as MM/dd/yyyy to match style 101.
                    if(strType=="S")
                    strQuery="SELECT a.KF_VEH_ID_NO,a.KF_VEH_REG_NO,b.KF_EQUIPMENT_COMMENT,(CASE CAST(c.KF_TWO_DRV_TCO as nvarchar(2)) WHEN '0' THEN 'N' WHEN '1' THEN 'Y' END) as KF_TWO_DRV_TCO,e.KF_TCO_TYPE,c.KF_USED_TCO_CHART,c.KF_MEAS_RANGE,c.KF_CONS_RECORDING,d.KF_SITE_NAME from KT_VEHICLE a,KT_VEHICLE_EQUIPMENT b,KT_VEHICLE_TCO_DETAILS c, KT_SITES d, KT_TACHOGRAPH_TYPES e where a.KF_SITE_CODE=@SiteCode AND b.KF_EQUIP_TYPE_CODe= 1 and  a.KF_VEH_CODE=b.KF_VEH_CODE AND a.KF_VEH_CODE = c.KF_VEH_CODE AND (KF_VEH_REG_DATE IS NULL OR convert(datetime,convert(char(10),a.KF_VEH_REG_DATE,101),101) <= convert(datetime,'"+ System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") +"',101)) and a.KF_SITE_CODE= d.KF_SITE_CODE and c.KF_TCO_ID=e.KF_TCO_ID";							
                    else if(strType=="V")
                    strQuery="SELECT a.KF_VEH_ID_NO,a.KF_VEH_REG_NO,b.KF_EQUIPMENT_COMMENT,(CASE CAST(c.KF_TWO_DRV_TCO as nvarchar(2)) WHEN '0' THEN 'N' WHEN '1' THEN 'Y' END) as KF_TWO_DRV_TCO,f.KF_TCO_TYPE,c.KF_USED_TCO_CHART,c.KF_MEAS_RANGE,c.KF_CONS_RECORDING,e.KF_GROUP_CODE as KF_SITE_NAME from KT_VEHICLE a,KT_VEHICLE_EQUIPMENT b,KT_VEHICLE_TCO_DETAILS c, KT_VEHICLE_CONFIG_GROUP d, KT_CONFIGURATION_GROUP e, KT_TACHOGRAPH_TYPES f where d.KF_GROUP_ID=@SiteCode AND d.KF_GROUP_ID=e.KF_GROUP_ID AND d.KF_VEH_CODE=a.KF_VEH_CODE AND a.KF_VEH_CODE=b.KF_VEH_CODE AND a.KF_VEH_CODE = c.KF_VEH_CODE AND (KF_VEH_REG_DATE IS NULL OR convert(datetime,convert(char(10),a.KF_VEH_REG_DATE,101),101) <= convert(datetime,'"+ System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") +"',101)) and c.KF_TCO_ID=f.KF_TCO_ID";																				

				// Only these two exact setting strings add an ORDER BY; any other value leaves row
				// order to the database.
				strAddedClause = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();									
				if(strAddedClause.Equals("Registration Mark,Order by Registration Mark"))
				{
					strQuery = strQuery + " order by a.KF_VEH_REG_NO";
				}
				else if(strAddedClause.Equals("Vehicle Code, Registration Number Order By Code"))
				{
					strQuery = strQuery + " order by a.KF_VEH_ID_NO, a.KF_VEH_REG_NO";
				}                

                // Looked up once before the loop, so every row reuses the same localized text.
                string strStandardChartType = ResourceHandler.GetValue("ChartType.<Standard>",Globals.GetInstance().Culture);
                string strKienzAnalogueType = ResourceHandler.GetValue("ChartType.Kienzlekombi",Globals.GetInstance().Culture);

                SqlCommand sqlcomDTCO=cnn.CreateCommand();
                SqlDataAdapter adpDTCO;

                #region "Populate dataSet (KT_VEHICLE) from vehicle, vehicle_equipment, tco and tachotype tables"
					// Fill opens a closed connection itself and closes it again afterwards, which
					// lets all three fills share cnn.
					adpDTCO= new SqlDataAdapter(strQuery,cnn);
                    adpDTCO.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;
                    // A null site code is sent as an empty string, so the parameter always carries
                    // a value.
                    adpDTCO.SelectCommand.Parameters.AddWithValue("@SiteCode", strSiteCode ?? string.Empty);
					// Fill adds rows to any existing table of this name in dataSet rather than
					// creating a fresh one.
					adpDTCO.Fill(dataSet, "KT_VEHICLE");

                    int iRowCount = dataSet.Tables["KT_VEHICLE"].Rows.Count;
                    for(int i=0;i<iRowCount;i++)
                    {
                        // Chart code "1" maps to the standard chart name and "2" to the Kienzle
                        // kombi name; other values stay as stored. This is object equality with a
                        // string, so it matches only when the cell holds the string "1", not a
                        // number.
                        if(dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_USED_TCO_CHART"].Equals("1"))
                        {
                            dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_USED_TCO_CHART"] = strStandardChartType.ToString();
                        }

                        if(dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_USED_TCO_CHART"].Equals("2"))
                        {
                            dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_USED_TCO_CHART"] = strKienzAnalogueType.ToString();
                        }
                    }
                #endregion

                #region "Populate dataSet (KT_VEHICLE_DTCO) from vehicle, v_dtco_vehicle and sites tables for sites"
                    strQuery = null;
                    // Both variants read V_DTCO_VEHICLE. "S" joins KT_SITES on the site code, and
                    // "V" joins the configuration group tables through the vehicle code.
                    if(strType == "S")
                        strQuery = "Select a.KF_VEH_ID_NO,a.KF_VEH_REG_NO,a.KF_EQUIPMENT_COMMENT,a.KF_MANUFACTURE_NAME,a.KF_APPROVAL_NO,a.KF_AUTHORIZED_SPEED,a.KF_WORKSHOP_NAME,KF_CONS_STATUS,a.KF_SOFTWARE_VERSION From V_DTCO_VEHICLE a , " 
                            + "KT_SITES b Where a.KF_SITE_CODE= b.KF_SITE_CODE and b.KF_SITE_CODE = @SiteCode" ;

                    else if (strType == "V")
                    {
                        strQuery = "Select a.KF_VEH_ID_NO,a.KF_VEH_REG_NO,a.KF_EQUIPMENT_COMMENT,a.KF_MANUFACTURE_NAME,a.KF_APPROVAL_NO,a.KF_AUTHORIZED_SPEED,a.KF_WORKSHOP_NAME,KF_CONS_STATUS,a.KF_SOFTWARE_VERSION From V_DTCO_VEHICLE a , " 
                            + "KT_VEHICLE_CONFIG_GROUP d, KT_CONFIGURATION_GROUP e Where d.KF_GROUP_ID=@SiteCode and d.KF_GROUP_ID=e.KF_GROUP_ID and a.KF_VEH_CODE =  d.KF_VEH_CODE";
                    }
				
							
				    // Applies the same ordering rule used for KT_VEHICLE, this time to the view's
				    // columns.
				    strAddedClause = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();									
				    if(strAddedClause.Equals("Registration Mark,Order by Registration Mark"))
				    {
					    strQuery = strQuery +" order by a.KF_VEH_REG_NO";
				    }
				    else if(strAddedClause.Equals("Vehicle Code, Registration Number Order By Code"))
				    {
					    strQuery = strQuery + " order by a.KF_VEH_ID_NO, a.KF_VEH_REG_NO";
				    }

				adpDTCO= new SqlDataAdapter(strQuery,cnn);
                adpDTCO.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;
                adpDTCO.SelectCommand.Parameters.AddWithValue("@SiteCode", strSiteCode ?? string.Empty);
				// Runs on the same connection, timeout and parameter handling as the first fill.
				adpDTCO.Fill(dataSet, "KT_VEHICLE_DTCO");

                string strStatusActive = ResourceHandler.GetValue("SecurityReport.Active", Globals.GetInstance().Culture);
                string strStatusInactive = ResourceHandler.GetValue("SecurityReport.Inactive", Globals.GetInstance().Culture);

				iRowCount = dataSet.Tables["KT_VEHICLE_DTCO"].Rows.Count;
                for(int i=0;i<iRowCount;i++)
                {
                    // The comment is trimmed and upper-cased with the invariant culture, so "
                    // active " and "Active" both become the localized Active label. Any other
                    // comment is left unchanged.
                    if (dataSet.Tables["KT_VEHICLE_DTCO"].Rows[i]["KF_EQUIPMENT_COMMENT"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "ACTIVE")
                    {
                        dataSet.Tables["KT_VEHICLE_DTCO"].Rows[i]["KF_EQUIPMENT_COMMENT"] = strStatusActive.ToString();
                    }
                    else if (dataSet.Tables["KT_VEHICLE_DTCO"].Rows[i]["KF_EQUIPMENT_COMMENT"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "INACTIVE")
                    {
                        dataSet.Tables["KT_VEHICLE_DTCO"].Rows[i]["KF_EQUIPMENT_COMMENT"] = strStatusInactive.ToString();
                    }
                }
				#endregion

                #region "Populate dataSet (KT_VEHICLE_OTHERS) from vehicle, vehicle_equipment, Equipment_Master and sites tables for sites"
				strQuery = null;
				// Only equipment type codes above 2 are kept here. TotCount counts every
				// KT_VEHICLE_EQUIPMENT row with the same type code across the whole table, not
				// only those for the selected site or group.
				if(strType == "S")
					strQuery="SELECT a.KF_VEH_ID_NO,a.KF_VEH_REG_NO,b.KF_EQUIP_TYPE_CODE,(select count(c1.KF_EQUIP_TYPE_CODE) from KT_VEHICLE_EQUIPMENT  c1 where c1.KF_EQUIP_TYPE_CODE = b.KF_EQUIP_TYPE_CODE) as TotCount,c.KF_EQUIP_TYPE_DESC,b.KF_EQUIPMENT_COMMENT,d.KF_SITE_NAME,a.KF_VEH_CODE from KT_VEHICLE a,KT_VEHICLE_EQUIPMENT b,KT_Equipment_Master c, KT_SITES d where a.KF_SITE_CODE=@SiteCode AND c.KF_EQUIP_TYPE_CODE > 2 and b.KF_EQUIP_TYPE_CODE = c.KF_EQUIP_TYPE_CODE  and  a.KF_VEH_CODE=b.KF_VEH_CODE  AND (KF_VEH_REG_DATE IS NULL OR convert(datetime,convert(char(10),a.KF_VEH_REG_DATE,101),101) <= convert(datetime,'"+ System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") +"',101)) and a.KF_SITE_CODE= d.KF_SITE_CODE  group by b.KF_EQUIP_TYPE_CODE,a.KF_VEH_CODE,a.KF_VEH_ID_NO,a.KF_VEH_REG_NO,c.KF_EQUIP_TYPE_DESC,b.KF_EQUIPMENT_COMMENT,d.KF_SITE_NAME";						
				else if(strType == "V")
					strQuery="SELECT a.KF_VEH_ID_NO,a.KF_VEH_REG_NO,b.KF_EQUIP_TYPE_CODE,(select count(c1.KF_EQUIP_TYPE_CODE) from KT_VEHICLE_EQUIPMENT  c1 where c1.KF_EQUIP_TYPE_CODE = b.KF_EQUIP_TYPE_CODE) as TotCount , c.KF_EQUIP_TYPE_DESC,b.KF_EQUIPMENT_COMMENT,e.KF_GROUP_CODE as KF_SITE_NAME,a.KF_VEH_CODE from KT_VEHICLE a,KT_VEHICLE_EQUIPMENT b,KT_Equipment_Master c, KT_VEHICLE_CONFIG_GROUP d, KT_CONFIGURATION_GROUP e where d.KF_GROUP_ID=@SiteCode AND c.KF_EQUIP_TYPE_CODE > 2 and b.KF_EQUIP_TYPE_CODE = c.KF_EQUIP_TYPE_CODE  and d.KF_VEH_CODE=a.KF_VEH_CODE AND  a.KF_VEH_CODE=b.KF_VEH_CODE  AND (KF_VEH_REG_DATE IS NULL OR convert(datetime,convert(char(10),a.KF_VEH_REG_DATE,101),101) <= convert(datetime,'"+ System.DateTime.Parse(endDate).ToString("MM/dd/yyyy") +"',101)) AND d.KF_GROUP_ID=e.KF_GROUP_ID";

					// Ordering starts with the equipment type code so rows of one type sit
					// together, then follows the registration setting.
					strAddedClause = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();									
					if(strAddedClause.Equals("Registration Mark,Order by Registration Mark"))
							strQuery = strQuery +" order by b.KF_EQUIP_TYPE_CODE,a.KF_VEH_REG_NO";
						else if(strAddedClause.Equals("Vehicle Code, Registration Number Order By Code"))
							strQuery = strQuery + " order by b.KF_EQUIP_TYPE_CODE,a.KF_VEH_ID_NO, a.KF_VEH_REG_NO";

				adpDTCO= new SqlDataAdapter(strQuery,cnn);
                adpDTCO.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;
                adpDTCO.SelectCommand.Parameters.AddWithValue("@SiteCode", strSiteCode ?? string.Empty);
				adpDTCO.Fill(dataSet, "KT_VEHICLE_OTHERS");					
				
				iRowCount = dataSet.Tables["KT_VEHICLE_OTHERS"].Rows.Count;
                for(int i=0;i<iRowCount;i++)
                {
                    // Each description is replaced by the resource value keyed "Equipment." plus
                    // the stored description; for example, a stored description X is looked up as
                    // "Equipment.X".
                    dataSet.Tables["KT_VEHICLE_OTHERS"].Rows[i]["KF_EQUIP_TYPE_DESC"] = ResourceHandler.GetValue("Equipment."+dataSet.Tables["KT_VEHICLE_OTHERS"].Rows[i]["KF_EQUIP_TYPE_DESC"], Globals.GetInstance().Culture);
                }
				#endregion

                }
                catch(SqlException sqlEx)
                {
                    // The SQL Server error number is returned as the result code.
                    return sqlEx.Number;
                }
                catch(Exception)
                {
                    // Any non-SQL failure, such as an endDate that DateTime.Parse cannot read,
                    // returns this fixed code.
                    return 1311;
                }
                // Reached only after all three fills and their row rewrites have finished.
                return iErrCd;
            }

	}
}
