/*
 * Report queries for DBReports: each method builds a SQL query, runs it on the company or admin
 * database connection from DBConn, and either fills a DataSet or opens a reader. Each returns 0 on
 * success, or an error code (mostly -1) after the exception message is logged.
 * GetDailyDriverReadingDate scales distance, fuel and speed columns by factors taken from the
 * Globals unit settings. It can then add a second table of drivers who had no chart read in the
 * date range. The directory lookups each read one parameter row from KT_PARAM_SETTINGS, while the
 * user, role and driver-group methods feed list reports with localized status text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Text;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBReports
	{
		#region GetDailyDriverReadingDate

		/// <summary>
		/// Fills the caller's dataSet with table V_DDAP2, holding the activity rows of one driver
		/// whose charts were read between startDate and endDate; iDisp picks the driver from
		/// strDriverName and strDriverIdNumber. When bSelectInd is false and IntFlag is true, it
		/// also fills V_DDAP21 with drivers of site ("S") or group ("D") strSiteID who were
		/// employed in the range but have no chart read in it. dataSet must already exist, because
		/// Fill adds tables to it rather than creating it.
		/// </summary>
		public int GetDailyDriverReadingDate(string strSiteID,string	m_strType,int	iDisp,string	startDate,
												string	endDate,string[]	strDriverName,string[] strDriverDate,
												string[]	strDriverChartCode,string[]	strDriverIdNumber,
												string strActivityDate,bool	IntFlag,bool	bSelectInd,ref DataSet	dataSet	)  

		{

			try {
				string strFirst = null;
				string strSecond = null;
				string strThird = null;
				string strFourth = null;
				string strFifth = null;
				string strSixth = null;
				string strSeventh = null;
				string strEighth= null;
				string strMiles="0";
				string strGallons = "0";
				string strMiles2 = "0";
				string strActivityStatus = null;
               


				// Each unit setting picks a multiplier that is later spliced into the SQL, plus a
				// pair of localized labels. "Km" keeps raw values (factor 1); any other setting
				// uses 0.62137, so a stored distance of 100 is reported as 62.137.
				string strAvgDistance = System.Convert.ToString(Globals.GetInstance().Settings["Distance"]); 
				if(strAvgDistance == "Km")
				{
					strMiles = "1"; 
					strFirst=ResourceHandler.GetValue("DDAP.DistanceInKM",Globals.GetInstance().Culture);
					strThird =ResourceHandler.GetValue("DDAP.km",Globals.GetInstance().Culture);

				}
				else
				{
					strMiles = "0.62137"; 
					strFirst=ResourceHandler.GetValue("DDAP.DistanceInM",Globals.GetInstance().Culture);
					strThird =ResourceHandler.GetValue("DDAP.kmM",Globals.GetInstance().Culture);
				}
				
				// Same pattern for volume: "Litre" leaves FC unchanged, and any other setting
				// multiplies it by 0.22, so 50 becomes 11.
				string strAvgVolume  = System.Convert.ToString(Globals.GetInstance().Settings["Volume"]); 
				if(strAvgVolume == "Litre")
				{
					strGallons = "1"; 
					strSecond = ResourceHandler.GetValue("DDAP.FuelConL",Globals.GetInstance().Culture);
					strFourth =ResourceHandler.GetValue("DDAP.LitreL",Globals.GetInstance().Culture);

				}
				else
				{
					strGallons = "0.22"; 
					strSecond = ResourceHandler.GetValue("DDAP.FuelConG",Globals.GetInstance().Culture);
					strFourth =ResourceHandler.GetValue("DDAP.LitreG",Globals.GetInstance().Culture);
				}
				
				// Speed has its own factor, strMiles2, so AvgSpd is scaled separately from the
				// distance columns; for example, 80 becomes 49.7096 when the setting is not
				// "Km/hr".
				string strAvgSpeed = System.Convert.ToString(Globals.GetInstance().Settings["Speed"]); 
				if(strAvgSpeed == "Km/hr")
				{
                    strFifth = ResourceHandler.GetValue("DDAP.AvgSpdK", Globals.GetInstance().Culture);
					strSixth  =ResourceHandler.GetValue("DDAP.AverageSpeedSK",Globals.GetInstance().Culture);
                    strMiles2 = "1";
				}
				else
				{
                    strFifth = ResourceHandler.GetValue("DDAP.AvgSpdM", Globals.GetInstance().Culture);
					strSixth  =ResourceHandler.GetValue("DDAP.AverageSpeedSM",Globals.GetInstance().Culture);
                    strMiles2 = "0.62137";
				}

				
				// Only the label choice depends on the consumption setting; no factor is derived
				// from it here.
				string strConsumption = System.Convert.ToString(Globals.GetInstance().Settings["Consumption"]); 
				if(strConsumption == "UnitPerKm" || strConsumption == "UnitPerLitre")
				{
					strSeventh=ResourceHandler.GetValue("DDAP.Consumption",Globals.GetInstance().Culture);
					strEighth=ResourceHandler.GetValue("DDAP.ConsumptionK",Globals.GetInstance().Culture);

				}
				else
				{
					strSeventh=ResourceHandler.GetValue("DDAP.Consumption1",Globals.GetInstance().Culture);
					strEighth=ResourceHandler.GetValue("DDAP.ConsumptionK1",Globals.GetInstance().Culture);
				}

				// Read once here and used below to choose the ORDER BY of the V_DDAP21 query.
				string sDriverInfo = Globals.GetInstance().Settings["DriverReferenceName"].ToString(); 

				SqlConnection CostingDbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
					// Odometers and distance scale by strMiles, fuel by strGallons and speed by
					// strMiles2; Replace turns any comma into a dot so SQL Server reads the factor
					// as a decimal. Converting KF_CHART_READ_DATE through char(10) style 101 drops
					// the time of day, so reads late on endDate still fall in the range. The dates
					// are parsed in the current culture and rewritten as MM/dd/yyyy to match style
					// 101. The string ends with AND so that the name filter appended below
					// completes the WHERE clause.
					string strQueryString2 = "SELECT a.KF_CHART_ST_DT,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,a.KF_ST_LOC,CAST(a.KF_ST_ODO as float(8))*(Replace('"+strMiles+"',',','.')) as KF_ST_ODO,a.KF_FN_LOC,CAST(a.KF_FN_ODO as float(8))*(Replace('"+strMiles+"',',','.')) as KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,CAST(b.Dst as float(8))*(Replace('"+strMiles+"',',','.')) as Dst,CAST(b.FC as float(8))*(Replace('"+strGallons+"',',','.')) as FC,CAST(b.AvgSpd as float(8))*(Replace('"+strMiles2+"',',','.')) as AvgSpd,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,b.kf_act_st_dt FROM V_DDAP1 a,V_DDAP2 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE AND convert(datetime,convert(char(10),KF_CHART_READ_DATE ,101),101) between convert(datetime,'"+(DateTime.Parse(startDate)).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+(DateTime.Parse(endDate)).ToString("MM/dd/yyyy")+"',101) AND KF_DRV_CODE = @DriverCode AND ";
                    // The entry is expected as "Surname,Forename". An entry without a comma has no
                    // element 1, so the indexer throws and the method returns -1.
                    string[] strTempDriverName = strDriverName[iDisp].Split(',');
					StringBuilder sbDDAP2 = new StringBuilder(strQueryString2);

                    // Doubling single quotes keeps each name part inside its N'...' literal; for
                    // example, a'b becomes a''b.
                    strTempDriverName[0]=strTempDriverName[0].Replace("'", "''");

                    strTempDriverName[1] = strTempDriverName[1].Replace("'", "''");
					
					//To handle Driver name with single quotes (within single quote)

				 sbDDAP2.Append(" (KF_SUR_NM = N'"+strTempDriverName[0]+"') AND (KF_FOR_NM = N'"+strTempDriverName[1]+"') group by a.KF_CHART_ST_DT,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,a.KF_ST_LOC,a.KF_ST_ODO,a.KF_FN_LOC,a.KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,b.Dst,b.FC,b.AvgSpd,a.KF_DRV_CODE,b.kf_act_st_tm,a.KF_CHART_READ_DATE,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,b.kf_act_st_dt ORDER BY a.KF_DRV_CODE,b.kf_act_st_dt,b.ST,a.VehRegNo,b.kf_act_st_tm");
					// The appended clause matches surname and forename as Unicode literals.
					// Grouping on every selected column plus the sort keys collapses identical
					// rows, and the ORDER BY lists a driver's activities by date, start time and
					// vehicle.
					strQueryString2 = sbDDAP2.ToString();

				SqlCommand dataCommand = CostingDbConn.CreateCommand();
				SqlDataAdapter myCommand = new SqlDataAdapter(strQueryString2, CostingDbConn );
				// The driver code is passed as a parameter; a null entry is sent as an empty
				// string because AddWithValue cannot carry a C# null.
				myCommand.SelectCommand.Parameters.AddWithValue("@DriverCode", strDriverIdNumber[iDisp] ?? string.Empty);
				myCommand.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;
				// Fill adds rows to table V_DDAP2 of the caller's dataSet, creating the table if
				// it is absent.
				myCommand.Fill(dataSet, "V_DDAP2");
				// Localized text placed in the Act column of the V_DDAP21 rows.
				strActivityStatus = ResourceHandler.GetValue("DDAP.Activitystatus",Globals.GetInstance().Culture);

				// When bSelectInd is true the second table is skipped entirely; both branches
				// below also need IntFlag true, and any other m_strType adds nothing.
				if(bSelectInd == false)
				{
					if(m_strType == "S" && IntFlag == true)
					{
						// Site variant: drivers whose KF_SITE_CODE equals strSiteID, hired on or
						// before endDate and leaving on or after startDate, and either absent from
						// V_DDAP1 altogether or without a chart read in the range.
						strQueryString2 = "Select distinct P.KF_SUR_NM ,P.KF_FOR_NM,P.KF_DRV_ID_NO,Act = Case P.KF_DRV_CODE when null Then 'activity' Else '"+strActivityStatus+"' End  from KT_Driver P Where P.KF_SITE_CODE = @SiteID and convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'"+(DateTime.Parse(endDate)).ToString("MM/dd/yyyy")+"',101) and convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'"+(DateTime.Parse(startDate)).ToString("MM/dd/yyyy")+"',101) and  (P.KF_DRV_CODE not in (select Distinct KF_DRV_CODE from v_DDAP1) or  P.KF_DRV_CODE  not in (SELECT  a.KF_DRV_CODE FROM V_DDAP1 a WHERe convert(datetime,convert(char(10),kf_Chart_Read_Date ,101),101)  between convert(datetime,'"+(DateTime.Parse(startDate)).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+(DateTime.Parse(endDate)).ToString("MM/dd/yyyy")+"',101) group by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_SOURCE_DC))";
						// Only these two exact setting strings add an ORDER BY; any other value
						// leaves the rows in server order.
						if(sDriverInfo.Equals("Driver Code,Surname forename Order by reference"))
						{
							strQueryString2 += "  order by P.KF_DRV_ID_NO,P.KF_SUR_NM,P.KF_FOR_NM ";
						} 
						else if(sDriverInfo.Equals("Name,Driver Code  Order By Surname, Forname"))
						{
							strQueryString2 += " order by P.KF_SUR_NM,P.KF_FOR_NM,P.KF_DRV_ID_NO";
						}
						// A new adapter is needed because the command text differs. Filling
						// V_DDAP21 into the same dataSet keeps both tables together for the
						// report.
						myCommand = new SqlDataAdapter(strQueryString2, CostingDbConn );
						myCommand.SelectCommand.Parameters.AddWithValue("@SiteID", strSiteID ?? string.Empty);
						myCommand.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;
						myCommand.Fill(dataSet, "V_DDAP21");
					}




					
					// Group variant: the same employment and no-read tests, but drivers are chosen
					// by membership in configuration group strSiteID through
					// KT_DRIVER_CONFIG_GROUP.
					if(m_strType == "D" && IntFlag == true)
					{
						strQueryString2 = "Select distinct P.KF_SUR_NM ,P.KF_FOR_NM,P.KF_DRV_ID_NO,Act = Case P.KF_DRV_CODE when null Then 'activity' Else '"+strActivityStatus+"' End   from KT_Driver P Where P.KF_DRV_CODE in(Select KF_DRV_CODE  from KT_DRIVER_CONFIG_GROUP where KF_GROUP_ID = @SiteID ) and convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'"+(DateTime.Parse(endDate)).ToString("MM/dd/yyyy")+"',101) and convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'"+(DateTime.Parse(startDate)).ToString("MM/dd/yyyy")+"',101) and (P.KF_DRV_CODE not in (select Distinct KF_DRV_CODE from v_DDAP1) or  P.KF_DRV_CODE  not in (SELECT  a.KF_DRV_CODE FROM V_DDAP1 a WHERe convert(datetime,convert(char(10),kf_Chart_Read_Date,101),101)  between	convert(datetime,'"+(DateTime.Parse(startDate)).ToString("MM/dd/yyyy")+"',101) and convert(datetime,'"+(DateTime.Parse(endDate)).ToString("MM/dd/yyyy")+"',101) group by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_SOURCE_DC))";
						if(sDriverInfo.Equals("Driver Code,Surname forename Order by reference"))
						{
							strQueryString2 += "  order by P.KF_DRV_ID_NO,P.KF_SUR_NM,P.KF_FOR_NM ";
						} 
						else if(sDriverInfo.Equals("Name,Driver Code  Order By Surname, Forname"))
						{
							strQueryString2 += " order by P.KF_SUR_NM,P.KF_FOR_NM,P.KF_DRV_ID_NO";
						}
						myCommand = new SqlDataAdapter(strQueryString2, CostingDbConn );
						myCommand.SelectCommand.Parameters.AddWithValue("@SiteID", strSiteID ?? string.Empty);
						myCommand.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;
						myCommand.Fill(dataSet, "V_DDAP21");
					}
				}
				// 0 means the queries ran; V_DDAP21 exists only when one of the second branches
				// ran.
				return 0;
			}
			catch (Exception exception) 
			{
				// Any failure, including date parsing or array indexing, is logged and reported as
				// -1. Tables filled before the failure stay in dataSet.
				Logger.GetInstance().Log(exception.Message,"GetDailyDriverReadingDate","DBReports.cs");
				return -1;
			}
		}
		#endregion

		#region GetDirVehicle
		/// <summary>
		/// Reads the KF_PARAM_VALUE named DirVehicleReport under parameter code 3. ds is replaced
		/// by a new DataSet holding table KT_PARAM_SETTINGS, so whatever the caller passed in is
		/// discarded.
		/// </summary>
		public int	GetDirVehicle(ref DataSet ds)
		{
			try
			{
				SqlConnection CostingDbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strQueryString = "SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_CODE = 3 AND KF_PARAM_NAME = 'DirVehicleReport'";
				SqlDataAdapter myCommand = new SqlDataAdapter(strQueryString, CostingDbConn );
				ds = new DataSet();
				myCommand.Fill(ds, "KT_PARAM_SETTINGS");
				return 0;
			}
			catch (Exception exception) 
			{
				Logger.GetInstance().Log(exception.Message,"GetDirVehicle","DBReports.cs");
				return -1;
			}
		}
		#endregion

		#region  GetDirDriverDailyActivity
		/// <summary>
		/// Same lookup as GetDirVehicle, for the DirDriverReport setting; the result replaces ds.
		/// </summary>
		public int GetDirriver(ref DataSet ds)
		{
			try
			{
				SqlConnection CostingDbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strQueryString = "SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_CODE = 3 AND KF_PARAM_NAME = 'DirDriverReport'";
				SqlDataAdapter myCommand = new SqlDataAdapter(strQueryString, CostingDbConn );
				ds = new DataSet();
				myCommand.Fill(ds, "KT_PARAM_SETTINGS");
				return 0;
			}
			catch (Exception exception) 
			{
				Logger.GetInstance().Log(exception.Message,"GetDirriver","DBReports.cs");
				return -1;
			}
		}
		#endregion

		#region GetCUserList

		/// <summary>
		/// Lists the login accounts of the current Globals.AccountId whose status equals strActive
		/// or strInActive, each joined to its role id and sorted by user code. The rows go into a
		/// new DataSet as table KT_LOGIN_DETAILS.
		/// </summary>
		public int GetCUserList(string strActive,string strInActive, ref DataSet  ds)
		{
			try
			{
				string strAct=ResourceHandler.CrystalGetValue("LU.Active",Globals.GetInstance().Culture);
				string strInAct=ResourceHandler.CrystalGetValue("LU.InActive",Globals.GetInstance().Culture);
				SqlConnection CostingDbConn = DBConn.GetInstance().GetConnection("AdminDBSQL","SQLFlag");
				// Status 'A' is shown as the localized Active text and every other status as
				// InActive. The filter values come from the parameters, so passing the same code
				// twice lists only that status. One fixed user code is left out of the list.
				string strQueryString="Select a.KF_USER_CODE, a.KF_USER_NAME, b.KF_ROLE_ID , a.KF_ACTIVE_FROM, a.KF_ACTIVE_TO, (CASE WHEN(a.KF_OPER_STATUS='A') then ('"+strAct+"') else ('"+strInAct+"') END) AS KF_OPER_STATUS, a.KF_EMAIL_ID from  KT_LOGIN_DETAILS a INNER JOIN KT_ROLES b ON a.KF_ROLE_CODE = b.KF_ROLE_CODE where  a.KF_ACCOUNT_ID = @AccountId AND (a.KF_OPER_STATUS = @Active OR a.KF_OPER_STATUS = @InActive) AND a.KF_USER_CODE <> 'TISOFFICEDBA' order by a.KF_USER_CODE";
				SqlDataAdapter myCommand = new SqlDataAdapter(strQueryString, CostingDbConn );
				// Casting to object lets ?? substitute an empty string whatever the declared type
				// of AccountId.
				myCommand.SelectCommand.Parameters.AddWithValue("@AccountId", (object)Globals.AccountId ?? string.Empty);
				myCommand.SelectCommand.Parameters.AddWithValue("@Active", strActive ?? string.Empty);
				myCommand.SelectCommand.Parameters.AddWithValue("@InActive", strInActive ?? string.Empty);
				ds = new DataSet();
				myCommand.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;
				myCommand.Fill(ds, "KT_LOGIN_DETAILS");
				return 0;
			}
 			catch (Exception exception) 
			{
				Logger.GetInstance().Log("Error : "+exception.Message,"GetCUserList","DBReports.cs");
				return -1;
			}
		}
		#endregion

		#region GetDirSecurity

		/// <summary>
		/// Same lookup for the DirSecurityReport setting; the result replaces ds.
		/// </summary>
		public int GetDirSecurity(ref DataSet ds)
		{
			try
			{
				SqlConnection CostingDbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strQueryString = "SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_CODE = 3 AND KF_PARAM_NAME = 'DirSecurityReport'";
				SqlDataAdapter myCommand = new SqlDataAdapter(strQueryString, CostingDbConn );
				ds = new DataSet();
				myCommand.Fill(ds, "KT_PARAM_SETTINGS");
				return 0;
			}
			catch (Exception exception) 
			{
				Logger.GetInstance().Log("Error : "+exception.Message,"GetDirSecurity","DBReports.cs");
				return -1;
			}
		}
		#endregion
		
		#region GetRoleList
		/// <summary>
		/// Returns an open reader over every role id in ascending order; the caller owns the reader
		/// and must close it. ExecuteReader needs the admin connection from DBConn to be open
		/// already.
		/// </summary>
		public int GetRoleList( ref SqlDataReader dataReader)		
		{
			try
			{
				SqlConnection CostingDbConn = DBConn.GetInstance().GetConnection("AdminDBSQL","SQLFlag");
				string strQueryString = "Select KF_ROLE_ID from KT_ROLES ORDER BY KF_ROLE_ID";
				
				SqlCommand dataCommand = CostingDbConn.CreateCommand();
				dataCommand.CommandText = strQueryString;
				dataReader = dataCommand.ExecuteReader();
				
			}
			catch (SqlException exception) 
			{
				Logger.GetInstance().Log("Error : "+exception.Message,"GetRoleList","DBReports.cs");
				// SQL errors return the server's error number rather than -1, so callers can tell
				// them apart from other failures.
				return exception.Number;
			}

			catch (Exception exception) 
			{
				Logger.GetInstance().Log("Error : "+exception.Message,"GetRoleList","DBReports.cs");
				return -1;
			}
			// Reached only after the reader was opened.
			return 0;
		}
		#endregion

		#region GetRoleReport
			/// <summary>
			/// Fills the caller's ds with the privileges of the roles whose ids are listed in
			/// strCode: one row per module feature and subfeature, with access shown as localized
			/// Yes or No.
			/// </summary>
			public int GetRoleReport( string[] strCode,ref DataSet ds)		
			{
			string	strRoleCode = null;
			int	i;
			try
			{
				// Builds a comma-separated list, doubling single quotes so each entry fits in the
				// SQL literal. strCode must hold at least one element, or indexing throws and -1
				// is returned. For {"2","10"} the list is "2,10".
				strRoleCode = strCode[0].Replace("'","''");
				for( i=1;i<strCode.Length;i++)
				{
					strRoleCode = strRoleCode + "," + strCode[i].Replace("'","''");
				}
				SqlConnection CostingDbConn = DBConn.GetInstance().GetConnection("AdminDBSQL","SQLFlag");
				string strAccessY=ResourceHandler.CrystalGetValue("LRP.Yes",Globals.GetInstance().Culture);
				string strAccessN=ResourceHandler.CrystalGetValue("LRP.No",Globals.GetInstance().Culture);

                string strQueryString = "SELECT e.KF_ROLE_ID, e.KF_ROLE_DESC, b.KF_MODULE_NAME, c.KF_FEATURE_KEY as KF_FEATURE_NAME, d.KF_SUBFEATURE_KEY as KF_SUBFEATURE_NAME, (case when(a.KF_ACCESSIBLE = 'T') then '" + strAccessY + "' else '" + strAccessN + "' End) as KF_ACCESSIBLE FROM KT_ROLE_PRIVS a INNER JOIN KT_MODULE b ON a.KF_MODULE_ID = b.KF_MODULE_ID INNER JOIN KT_MODULE_FEATURES c ON a.KF_FEATURE_CODE = c.KF_FEATURE_CODE AND a.KF_MODULE_ID = c.KF_MODULE_ID INNER JOIN KT_MODULE_SUBFEATURES d ON a.KF_SUBFEATURE_CODE = d.KF_SUBFEATURE_CODE AND a.KF_FEATURE_CODE = d.KF_FEATURE_CODE AND a.KF_MODULE_ID = d.KF_MODULE_ID INNER JOIN KT_ROLES e ON a.KF_ROLE_CODE = e.KF_ROLE_CODE ";
				// Wrapping both the role id and the list in commas makes the match exact: for list
				// 2,10 the search text is ",2,10,", which contains ",10," but not ",1,". A fixed
				// set of subfeature keys is excluded.
				strQueryString += " where charindex(','+ltrim(rtrim(cast(e.KF_ROLE_ID as varchar)))+',', ','+ltrim(rtrim('"+strRoleCode+"'))+',') > 0  AND d.KF_SUBFEATURE_KEY NOT IN('RSE3','DRR1','VHL2','CTW','USC') order by e.kf_role_id,b.kf_module_id,c.kf_feature_name,d.kf_subfeature_name";


				SqlDataAdapter myCommand = new SqlDataAdapter(strQueryString, CostingDbConn );
				// Turning constraints off keeps Fill from failing on keys or constraints already
				// defined in the caller's ds.
				ds.EnforceConstraints=false;
				myCommand.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;
				myCommand.Fill(ds, "KT_ROLE_PRIVS");
				return 0;
			}
			catch (Exception exception) 
			{
				Logger.GetInstance().Log("Error : "+exception.Message,"GetRoleReport","DBReports.cs");
				return -1;
			}

			}
			#endregion


        #region GetCDriverGpList
		/// <summary>
		/// Lists each driver's configuration group memberships, with the driver reference setting
		/// deciding the sort order. The rows go into the caller's ds as table
		/// KT_DRIVER_CONFIG_GROUP.
		/// </summary>
		public int GetCDriverGpList(string strType, int strSiteCode, ref DataSet ds)
			{
			try {
				SqlConnection CostinDbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                string	strQueryString = null;
                
				 // The setting is turned into localized text and compared with the localized form
				 // of the two known settings, so both sides of each comparison use the same
				 // culture.
				 string sDriverInfoReference = ResourceHandler.GetValue("DriverReferenceName."+Globals.GetInstance().Settings["DriverReferenceName"].ToString(),Globals.GetInstance().Culture); 

				if(sDriverInfoReference.Equals(ResourceHandler.GetValue("DriverReferenceName.Driver Code,Surname forename Order by reference",Globals.GetInstance().Culture)))
				{
					// Type "S" selects drivers of site strSiteCode. Type "D" selects every group
					// membership of drivers who belong to group strSiteCode, so a driver in groups
					// 5 and 7, queried for group 5, shows two rows.
					if(strType=="S")
						strQueryString = "SELECT b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM, c.KF_GROUP_CODE,b.KF_DRV_Code FROM KT_DRIVER_CONFIG_GROUP a INNER JOIN KT_DRIVER b ON a.KF_DRV_CODE = b.KF_DRV_CODE INNER JOIN KT_CONFIGURATION_GROUP c ON a.KF_GROUP_ID = c.KF_GROUP_ID WHERE b.KF_SITE_CODE = "+strSiteCode+" order by b.KF_DRV_ID_NO,b.KF_SUR_NM,b.KF_FOR_NM";
					else if(strType=="D")
						strQueryString = "SELECT b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM, c.KF_GROUP_CODE,b.KF_DRV_Code FROM KT_DRIVER_CONFIG_GROUP a,KT_DRIVER b,KT_CONFIGURATION_GROUP c  WHERE a.KF_DRV_CODE = b.KF_DRV_CODE AND a.KF_GROUP_ID = c.KF_GROUP_ID AND a.KF_DRV_CODE IN (SELECT KF_DRV_CODE FROM KT_DRIVER_CONFIG_GROUP WHERE KF_GROUP_ID= "+strSiteCode+") ORDER BY b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM";
				}
				else if(sDriverInfoReference.Equals(ResourceHandler.GetValue("DriverReferenceName.Name,Driver Code  Order By Surname, Forname",Globals.GetInstance().Culture)))
				{
					// The same two queries, with the name first in the sort order.
					if(strType=="S")
						strQueryString = "SELECT b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM, c.KF_GROUP_CODE,b.KF_DRV_Code FROM KT_DRIVER_CONFIG_GROUP a INNER JOIN KT_DRIVER b ON a.KF_DRV_CODE = b.KF_DRV_CODE INNER JOIN KT_CONFIGURATION_GROUP c ON a.KF_GROUP_ID = c.KF_GROUP_ID WHERE b.KF_SITE_CODE = "+strSiteCode+" order by b.KF_SUR_NM,b.KF_FOR_NM,b.KF_DRV_ID_NO";
					else if(strType=="D")
						strQueryString = "SELECT b.KF_DRV_ID_NO, b.KF_SUR_NM, b.KF_FOR_NM, c.KF_GROUP_CODE,b.KF_DRV_Code FROM KT_DRIVER_CONFIG_GROUP a,KT_DRIVER b,KT_CONFIGURATION_GROUP c  WHERE a.KF_DRV_CODE = b.KF_DRV_CODE AND a.KF_GROUP_ID = c.KF_GROUP_ID AND a.KF_DRV_CODE IN (SELECT KF_DRV_CODE FROM KT_DRIVER_CONFIG_GROUP WHERE KF_GROUP_ID= "+strSiteCode+") ORDER BY b.KF_SUR_NM, b.KF_FOR_NM,b.KF_DRV_ID_NO";
				}
				// If neither the setting nor strType matched a branch, the query text is still
				// null; the adapter then has no command text, Fill throws, and the method returns
				// -1.
				SqlDataAdapter myCommand = new SqlDataAdapter(strQueryString, CostinDbConn );
				myCommand.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;
				// Unlike the Dir lookups, ds is not recreated here, so the caller must pass an
				// existing DataSet.
				myCommand.Fill(ds, "KT_DRIVER_CONFIG_GROUP");
				return 0;
			} 
			catch (Exception exception) 
				{
					Logger.GetInstance().Log("Error : "+exception.Message,"GetCDriverGpList","DBReports.cs");
				return -1;
				}
			}
		#endregion


		
	}
}
