/*
 * Fills a caller-supplied DataSet with speed-profile or RPM-profile rows from the company SQL
 * database for a set of registration numbers and a date range. Each method turns the registration
 * array into an IN list and builds one SELECT over the profile header, detail, vehicle, driver and
 * driver card tables. It adds an ORDER BY chosen by the VehicleRegistrationDisplay setting and
 * fills a named table. When bSelectInd is false, a second query adds a table of the site's or
 * group's vehicles that have no profile record in the range. Both methods return 0 on success, or
 * -1 after logging any exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Windows;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// This DBReports retrives the required set data to the reports.
	/// </summary>
	public partial class DBReports
	{
		/// <summary>
		/// Loads speed-profile detail rows into dsVehSpeedProfile. strStDate and strEdDate are
		/// parsed with DateTime.Parse in the current culture and written into the SQL as MM/dd/yyyy
		/// to match style 101. strSiteGroup "S" matches iSiteCode against the vehicle's
		/// KF_SITE_CODE; any other value matches it against KF_GROUP_ID through
		/// KT_VEHICLE_CONFIG_GROUP.
		/// </summary>
		public int GetDailyVehicleSpeedProfile(string strStDate,string strEdDate, string rptType,string []strVehRegCode,string  strSiteGroup,int iSiteCode,bool bSelectInd,ref DataSet dsVehSpeedProfile)
		{
			try
			{
				// Read once and used by both ORDER BY choices. A value other than the two strings
				// compared below appends no ORDER BY, so the server decides row order.
				string strVehDisplay=Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
				string strVehReg=null;					      
				// Builds a Unicode literal list with quotes doubled and commas only between items:
				// {"AB12","O'NE"} becomes N'AB12',N'O''NE'. A null array throws here and ends in
				// the catch, returning -1.
				for (int m=0;m<strVehRegCode.Length;m++)
				{ 
					strVehReg=strVehReg + "N'" + strVehRegCode[m].Replace("'","''") + "'";
					if(m!=strVehRegCode.Length-1)
					{
						strVehReg += ",";
					}				
				}
				// With an empty array the loop leaves strVehReg null, which would give "IN ()";
				// substituting '' gives IN (''), which matches only an empty registration number.
				if(strVehRegCode.Length.Equals(0))
				{
					strVehReg ="''";
				} 
				
				// If this connection is closed, Fill opens it and closes it again, so the same
				// object serves both queries.
				SqlConnection SqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strQuery=null;
				// KF_Period is split by integer division and modulo before each part goes through
				// dbo.twodigitnumber and is joined with ':'; for 125 the parts are 125/60 = 2 and
				// 125%60 = 5. KF_Period1 keeps the raw number. KF_AUTHORIZED_SPEED comes from the
				// vehicle's equipment row whose KF_END_DATE is null, or 0 through isnull when
				// there is none.
				strQuery=" Select a.KF_SPEED_ID,a.KF_VEHICLE_CODE,a.KF_CARDINSERTION_DATE,a.KF_CARDWITHDRAWL_DATE"
					+ ",c.KF_VEH_REG_NO,c.KF_VEH_ID_NO,d.KF_FOR_NM,d.KF_SUR_NM,d.KF_DRV_ID_NO,a.KF_DRIVERCARD_NO"
					+ ",b.KF_speedProfile_Block,b.KF_SPEED_LowerLimit,b.KF_SPEED_UpperLimit,Cast(cast(dbo.twodigitnumber(b.KF_Period/60) as varchar) + ':' + cast(dbo.twodigitnumber(b.KF_Period%60) as varchar) as varchar) AS KF_Period"
					+ ",isnull((select L.KF_AUTHORIZED_SPEED from KT_VEHICLE c1 Left Outer Join KT_VEHICLE_EQUIPMENT L1  ON L1.KF_VEH_CODE = c1.KF_VEH_CODE , KT_VEHICLE_DTCO_DETAILS L  where L1.KF_END_DATE is null  and  L.KF_DTCO_ID= L1.KF_DTCO_ID"
					+ " and  c1.KF_VEH_CODE = a.KF_VEHICLE_CODE),0 ) as  KF_AUTHORIZED_SPEED "
					+ ",b.KF_Period as KF_Period1,KF_Periodint = case len(Cast(dbo.twodigitnumber(b.KF_Period/60) + dbo.twodigitnumber(b.KF_Period%60) as integer)) when 4 then Cast(dbo.twodigitnumber(b.KF_Period/60) + dbo.twodigitnumber(b.KF_Period%60)   as integer)* 100 else Cast(dbo.twodigitnumber(b.KF_Period/60) + dbo.twodigitnumber(b.KF_Period%60)   as integer)* 100 end "
					+ " from KT_SPEED_PROFILE a,KT_SPEED_PROFILEDETAILS b, KT_VEHICLE c, KT_DRIVER d,KT_DRIVER_CARD e ";
				
				// Both card dates are cut to the day with CONVERT(char(10), ..., 101), so BETWEEN
				// includes the whole first and last day. A record is kept only when insertion and
				// withdrawal both fall inside the range. The GROUP BY lists every plain column of
				// the select list, so rows equal in all of them collapse to one.
				strQuery +=" where b.KF_SPEED_ID= a.KF_SPEED_ID and a.KF_VEHICLE_CODE = c.KF_VEH_CODE and e.KF_DRIVERCARD_NO = a.KF_DRIVERCARD_NO"
					+ " and d.KF_DRV_CODE = e.KF_DRV_CODE and c.KF_VEH_REG_NO IN (" + strVehReg + ") " 
					+ "and (CONVERT(datetime, CONVERT(char(10), a.KF_CARDINSERTION_DATE , 101), 101) BETWEEN convert(datetime,'" 
					+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
					+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) and "
					+ " (CONVERT(datetime, CONVERT(char(10), a.KF_CARDWithdrawl_DATE , 101), 101) BETWEEN convert(datetime,'" 
					+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
					+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) "
					+ "group by c.KF_VEH_REG_NO,d.KF_FOR_NM,d.KF_SUR_NM,a.KF_CARDINSERTION_DATE,a.KF_CARDWITHDRAWL_DATE,"
					+ "a.KF_DRIVERCARD_NO,a.KF_SPEED_ID,a.KF_VEHICLE_CODE,b.KF_speedProfile_Block,b.KF_SPEED_UpperLimit,b.KF_SPEED_LowerLimit"
					+ ",b.KF_Period,c.KF_VEH_ID_NO,d.KF_DRV_ID_NO ";

				// The ordering uses the c alias of the main query; the second query below repeats
				// the same choice with alias a.
				if(strVehDisplay.Equals("Registration Mark,Order by Registration Mark"))
				{
					strQuery += " order by c.KF_VEH_REG_NO,c.KF_VEH_ID_NO";
				}
				else if(strVehDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
				{
					strQuery += " order by c.KF_VEH_ID_NO,c.KF_VEH_REG_NO";
				}


				SqlDataAdapter adapter = new SqlDataAdapter(strQuery,SqlConn);
				// Turned off so that filled rows breaking any constraint already defined on the
				// caller's DataSet do not throw.
				dsVehSpeedProfile.EnforceConstraints=false;
				// Applies only to this adapter; the adapter created for the second query keeps the
				// SqlCommand default of 30 seconds.
				adapter.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;
				// Fill creates the KT_SPEED_PROFILE table if the DataSet lacks it, otherwise it
				// appends to the existing rows.
				adapter.Fill(dsVehSpeedProfile,"KT_SPEED_PROFILE");
				int icount=dsVehSpeedProfile.Tables["KT_SPEED_PROFILE"].Rows.Count;

				strQuery=null;

				// The vehicles-without-data list is built only when bSelectInd is false.
				if(!bSelectInd)
				{
					// An ordinal, case-sensitive comparison, so "s" takes the group branch.
					if (strSiteGroup=="S")
					{
						// Keeps vehicles in service during the range: purchased on or before the
						// end date and disposed on or after the start date, with a null date
						// counting as a match. It then removes any vehicle having a
						// KT_SPEED_PROFILE record with both card dates in the range. The list is
						// not limited to strVehRegCode.
						strQuery = "select DISTINCT a.KF_VEH_REG_NO,a.KF_VEH_ID_NO from KT_VEHICLE a "
							+ "where (a.KF_PURCHASE_DATE IS NULL or convert(datetime,convert(char(10),a.KF_PURCHASE_DATE ,101),101) <= convert(datetime,'"
							+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) AND "
							+ "(a.KF_DISPOSAL_DATE IS NULL or convert(datetime,convert(char(10),a.KF_DISPOSAL_DATE ,101),101) >= convert(datetime,'"
							+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101)) " 
							+ "AND a.KF_SITE_CODE = " + iSiteCode + " AND a.KF_VEH_CODE NOT IN " 
							+ "(Select b.KF_VEHICLE_CODE from KT_SPEED_PROFILE b WHERE "
							+ "convert(datetime,convert(char(10),b.KF_CARDINSERTION_DATE ,101),101) between convert(datetime,'"
							+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
							+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101) "
							+ " and  convert(datetime,convert(char(10),b.KF_CARDWITHDRAWL_DATE ,101),101) between convert(datetime,'"
							+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
							+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101))" ;
					}
					else
					{
						// Same filters as the site branch, but membership comes from joining
						// KT_VEHICLE_CONFIG_GROUP, and DISTINCT removes repeats that join can
						// produce.
						strQuery = "select DISTINCT a.KF_VEH_REG_NO,a.KF_VEH_ID_NO from KT_VEHICLE a, KT_VEHICLE_CONFIG_GROUP d "
							+ "where a.KF_VEH_CODE = d.KF_VEH_CODE AND (a.KF_PURCHASE_DATE IS NULL or convert(datetime,convert(char(10),a.KF_PURCHASE_DATE ,101),101) <= convert(datetime,'"
							+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) AND "
							+ "(a.KF_DISPOSAL_DATE IS NULL or convert(datetime,convert(char(10),a.KF_DISPOSAL_DATE ,101),101) >= convert(datetime,'"
							+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101)) AND d.KF_GROUP_ID = " + iSiteCode + " AND a.KF_VEH_CODE NOT IN "
							+ "(Select b.KF_VEHICLE_CODE from KT_SPEED_PROFILE b WHERE "
							+ "convert(datetime,convert(char(10),b.KF_CARDINSERTION_DATE ,101),101) between convert(datetime,'"
							+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
							+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101) "
							+ " and  convert(datetime,convert(char(10),b.KF_CARDWITHDRAWL_DATE ,101),101) between convert(datetime,'"
							+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
							+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101))" ;
					}

					if(strVehDisplay.Equals("Registration Mark,Order by Registration Mark"))
					{
						strQuery += " order by a.KF_VEH_REG_NO,a.KF_VEH_ID_NO";
					}
					else if(strVehDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
					{
						strQuery += " order by a.KF_VEH_ID_NO,a.KF_VEH_REG_NO";
					}
				
					// A new adapter on the same connection; without a CommandTimeout set here it
					// keeps the default.
					adapter = new SqlDataAdapter(strQuery,SqlConn);
				dsVehSpeedProfile.EnforceConstraints=false;				
				// Callers must read this table under exactly this name, KT_SPEED_PROFILE_MISS1NG.
				adapter.Fill(dsVehSpeedProfile,"KT_SPEED_PROFILE_MISS1NG");
				icount=dsVehSpeedProfile.Tables["KT_SPEED_PROFILE_MISS1NG"].Rows.Count;
				}



				// 0 means every requested fill completed; the rows are in the DataSet passed by
				// reference.
				return 0;
			}
			catch(Exception ex)
			{
				// Only the message is logged. If the second query failed, the DataSet still holds
				// the rows of the first fill when -1 is returned.
				Logger.GetInstance().Log ("Error: " + ex.Message, "GetDailyVehicleSpeedProfile", "DBReports.cs");
				return -1;
			}			
		}


		/// <summary>
		/// Same flow as GetDailyVehicleSpeedProfile over the KT_RPM tables, but bSelectInd comes
		/// before strSiteGroup here, so positional callers must follow this order.
		/// </summary>
		public int GetDailyVehicleRPMProfile(string strStDate,string strEdDate,string rptType,string[] strVehRegCode,bool bSelectInd,string  strSiteGroup,int iSiteCode,ref DataSet dsVehRPMProfile)
		{
			try
			{
				// Same rules as in the speed method: an unknown display value appends no ORDER BY.
				string strVehDisplay=Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

				string strVehReg=null;					      
				// Same list building as the speed method: quotes doubled, N prefix, commas only
				// between items.
				for (int m=0;m<strVehRegCode.Length;m++)
				{ 
					strVehReg=strVehReg + "N'" + strVehRegCode[m].Replace("'","''") + "'";
					if(m!=strVehRegCode.Length-1)
					{
						strVehReg += ",";
					}				
				}
				// An empty array becomes IN (''), so the main query returns no vehicle rows.
				if(strVehRegCode.Length.Equals(0))
				{
					strVehReg ="''";
				} 
				
				SqlConnection SqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strQuery=null;
				// Each isnull subquery sums KF_Period over detail rows of the same KF_RPM_ID and
				// falls back to 0. AND binds before OR, so GrandPeriod counts bands that overlap
				// the green band. With a green band of 1000-1500, a band of 800-1100 counts and
				// 1600-2000 does not. totaltime sums every band. overrewing sums bands lying
				// wholly above KF_GREENBAND_RPMMAX. IdleTime applies the overlap test to the idle
				// range. Limits shows a band as text such as 800-1100.
				strQuery=" Select a.KF_RPM_ID,a.KF_VEHICLE_CODE,a.KF_CARDINSERTION_DATE,a.KF_CARDWITHDRAWL_DATE"
					+ ",c.KF_VEH_REG_NO,c.KF_VEH_ID_NO,d.KF_FOR_NM,d.KF_SUR_NM,d.KF_DRV_ID_NO,a.KF_DRIVERCARD_NO"					
					+ ",b.KF_RPMProfile_Block,b.KF_RPM_LowerLimit,b.KF_RPM_UpperLimit,Cast(cast(dbo.twodigitnumber(b.KF_Period/60) as varchar) + ':' + cast(dbo.twodigitnumber(b.KF_Period%60) as varchar) as varchar) AS KF_Period"
					+ ",b.KF_Period as KF_Period1"
					+ ", isnull((select sum(b1.KF_Period) from KT_RPM_PROFILE a1,KT_RPM_PROFILEDETAILS b1, KT_VEHICLE c1 where "
					+ "(c1.KF_GREENBAND_RPMMAX >= b1.KF_RPM_LowerLimit and  "
					+ "c1.KF_GREENBAND_RPMMAX <= b1.KF_RPM_UpperLimit or  " 
					+ "c1.KF_GREENBAND_RPMMAX > b1.KF_RPM_UpperLimit)"
					+ "and a1.KF_VEHICLE_CODE = a.KF_VEHICLE_CODE and  a1.KF_VEHICLE_CODE = c1.KF_VEH_CODE and"
					+ " a1.KF_RPM_ID = a.KF_RPM_ID and b1.KF_RPM_ID = a1.KF_RPM_ID " 
					+ " and b1.KF_RPM_UpperLimit > = c1.KF_GREENBAND_RPMMIN ),0) as GrandPeriod"
					+ ",isnull((select sum(b1.KF_Period) from KT_RPM_PROFILE a1,KT_RPM_PROFILEDETAILS b1, KT_VEHICLE c1 where "
					+ " a1.KF_VEHICLE_CODE = a.KF_VEHICLE_CODE and  a1.KF_VEHICLE_CODE = c1.KF_VEH_CODE and"
					+ " a1.KF_RPM_ID = a.KF_RPM_ID and b1.KF_RPM_ID = a1.KF_RPM_ID" 
					+ "),0) as totaltime"
					+ ",isnull((select sum(b1.KF_Period) from KT_RPM_PROFILE a1,KT_RPM_PROFILEDETAILS b1, KT_VEHICLE c1 where "
					+ "(c1.KF_GREENBAND_RPMMAX < b1.KF_RPM_LowerLimit and "
					+ "c1.KF_GREENBAND_RPMMAX < b1.KF_RPM_UpperLimit ) "
					+ " and  a1.KF_VEHICLE_CODE = a.KF_VEHICLE_CODE and  a1.KF_VEHICLE_CODE = c1.KF_VEH_CODE and"
					+ " a1.KF_RPM_ID = a.KF_RPM_ID and b1.KF_RPM_ID = a1.KF_RPM_ID" 
					+ "),0) as overrewing"
					+ ",isnull((select sum(b1.KF_Period) from KT_RPM_PROFILE a1,KT_RPM_PROFILEDETAILS b1, KT_VEHICLE c1 where "
					+ "(c1.KF_IDLERANGE_RPMMAX >= b1.KF_RPM_LowerLimit and  " 
					+ "c1.KF_IDLERANGE_RPMMAX <= b1.KF_RPM_UpperLimit or  "
					+ "c1.KF_IDLERANGE_RPMMAX > b1.KF_RPM_UpperLimit) and " 
					+ " a1.KF_VEHICLE_CODE = a.KF_VEHICLE_CODE and  a1.KF_VEHICLE_CODE = c1.KF_VEH_CODE and"
					+ " a1.KF_RPM_ID = a.KF_RPM_ID and b1.KF_RPM_ID = a1.KF_RPM_ID" 
					+ " and b1.KF_RPM_UpperLimit > = c1.KF_IDLERANGE_RPMMIN "
					+ "),0) as IdleTime, "
					+ " Cast(dbo.twodigitnumber(b.KF_Period/60) + dbo.twodigitnumber(b.KF_Period%60)   as integer)* 100 AS KF_Periodint"
					+  ",Cast(Cast(b.KF_RPM_LowerLimit as varchar) +'-' + cast(b.KF_RPM_UpperLimit as varchar)  as varchar) as Limits "
					+ " from KT_RPM_PROFILE a,KT_RPM_PROFILEDETAILS b, "
					+ "KT_VEHICLE c, KT_DRIVER d,KT_DRIVER_CARD e where b.KF_RPM_ID= a.KF_RPM_ID"
					+ " and a.KF_VEHICLE_CODE = c.KF_VEH_CODE and e.KF_DRIVERCARD_NO = a.KF_DRIVERCARD_NO"
					+ " and d.KF_DRV_CODE = e.KF_DRV_CODE and c.KF_VEH_REG_NO IN (" + strVehReg + ") " 
					+ "and (CONVERT(datetime, CONVERT(char(10), a.KF_CARDINSERTION_DATE , 101), 101) BETWEEN convert(datetime,'" 
					+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
					+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) and "
					+ " (CONVERT(datetime, CONVERT(char(10), a.KF_CARDWithdrawl_DATE , 101), 101) BETWEEN convert(datetime,'" 
					+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
					+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) "
					+ "group by c.KF_VEH_REG_NO,d.KF_FOR_NM,d.KF_SUR_NM,a.KF_CARDINSERTION_DATE,a.KF_CARDWITHDRAWL_DATE,"
					+ "a.KF_DRIVERCARD_NO,a.KF_RPM_ID,a.KF_VEHICLE_CODE,b.KF_RPMProfile_Block,b.KF_RPM_UpperLimit,b.KF_RPM_LowerLimit"
					+ ",b.KF_Period,c.KF_VEH_ID_NO,d.KF_DRV_ID_NO ";
				
				
				// Ordering matches the speed report, on the c alias.
				if(strVehDisplay.Equals("Registration Mark,Order by Registration Mark"))
				{
					strQuery += " order by c.KF_VEH_REG_NO,c.KF_VEH_ID_NO";
				}
				else if(strVehDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
				{
					strQuery += " order by c.KF_VEH_ID_NO,c.KF_VEH_REG_NO";
				}																					
																							
				SqlDataAdapter adapter = new SqlDataAdapter(strQuery,SqlConn);				
				// Turned off for the same reason as in the speed method: existing constraints must
				// not reject the filled rows.
				dsVehRPMProfile.EnforceConstraints=false;				
				// As in the speed method, only this first adapter gets the configured timeout.
				adapter.SelectCommand.CommandTimeout=Globals.GetInstance().CommandTimeout;
				// Fill appends to KT_RPM_PROFILE if the caller's DataSet already holds it.
				adapter.Fill(dsVehRPMProfile,"KT_RPM_PROFILE");
				int icount=dsVehRPMProfile.Tables["KT_RPM_PROFILE"].Rows.Count;

				strQuery=null;

				// Runs only when bSelectInd is false, as in the speed method.
				if(!bSelectInd)
				{
					if (strSiteGroup=="S")
					{
						// Same in-service test as the speed version, excluding vehicles that have
						// a KT_RPM_PROFILE record with both card dates in the range. Only the
						// order of the WHERE terms differs.
						strQuery = "select DISTINCT a.KF_VEH_REG_NO,a.KF_VEH_ID_NO from KT_VEHICLE a "
							+ "where a.KF_SITE_CODE = " + iSiteCode + 
							" AND (a.KF_PURCHASE_DATE IS NULL or convert(datetime,convert(char(10),a.KF_PURCHASE_DATE ,101),101) <= convert(datetime,'" 
							+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) AND "
							+ "(a.KF_DISPOSAL_DATE IS NULL or convert(datetime,convert(char(10),a.KF_DISPOSAL_DATE ,101),101) >= convert(datetime,'" 
							+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101)) " 
							+ "AND a.KF_VEH_CODE NOT IN " 
							+ "(Select b.KF_VEHICLE_CODE from KT_RPM_PROFILE b WHERE "
							+ "convert(datetime,convert(char(10),b.KF_CARDINSERTION_DATE ,101),101) between convert(datetime,'"
							+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
							+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101) "
							+ " and  convert(datetime,convert(char(10),b.KF_CARDWITHDRAWL_DATE ,101),101) between convert(datetime,'"
							+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
							+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101))" ;
					}
					else
					{
						// Group variant: iSiteCode is matched against KF_GROUP_ID instead of
						// KF_SITE_CODE.
						strQuery = "select DISTINCT a.KF_VEH_REG_NO,a.KF_VEH_ID_NO from KT_VEHICLE a, KT_VEHICLE_CONFIG_GROUP d "
							+ "where a.KF_VEH_CODE = d.KF_VEH_CODE AND d.KF_GROUP_ID = " + iSiteCode + 
							" AND (a.KF_PURCHASE_DATE IS NULL or convert(datetime,convert(char(10),a.KF_PURCHASE_DATE ,101),101) <= convert(datetime,'"
							+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101)) AND "
							+ "(a.KF_DISPOSAL_DATE IS NULL or convert(datetime,convert(char(10),a.KF_DISPOSAL_DATE ,101),101) >= convert(datetime,'"
							+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101)) AND a.KF_VEH_CODE NOT IN "
							+ "(Select b.KF_VEHICLE_CODE from KT_RPM_PROFILE b WHERE "
							+ "convert(datetime,convert(char(10),b.KF_CARDINSERTION_DATE ,101),101) between convert(datetime,'"
							+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
							+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101) "
							+ " and  convert(datetime,convert(char(10),b.KF_CARDWITHDRAWL_DATE ,101),101) between convert(datetime,'"
							+ System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'"
							+ System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy") + "',101))" ;
					}

					// Ordering uses alias a because this query has no c table.
					if(strVehDisplay.Equals("Registration Mark,Order by Registration Mark"))
					{
						strQuery += " order by a.KF_VEH_REG_NO,a.KF_VEH_ID_NO";
					}
					else if(strVehDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
					{
						strQuery += " order by a.KF_VEH_ID_NO,a.KF_VEH_REG_NO";
					}
				
					// This adapter uses the default command timeout.
					adapter = new SqlDataAdapter(strQuery,SqlConn);
				dsVehRPMProfile.EnforceConstraints=false;
				// The table name is spelled KT_RPM_PROFILE_MISS1NG, and readers must use that
				// exact spelling.
				adapter.Fill(dsVehRPMProfile,"KT_RPM_PROFILE_MISS1NG");
				icount=dsVehRPMProfile.Tables["KT_RPM_PROFILE_MISS1NG"].Rows.Count;
				}

				// Success code; the results are in dsVehRPMProfile.
				return 0;
			}
			catch(Exception ex)
			{
				// On failure the DataSet may still contain the KT_RPM_PROFILE rows filled before
				// the error.
				Logger.GetInstance().Log ("Error: " + ex.Message, "GetDailyVehicleRPMProfile", "DBReports.cs");
				return -1;
			}			
		}


	}
}
