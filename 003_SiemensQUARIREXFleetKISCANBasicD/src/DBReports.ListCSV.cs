/*
 * Runs read-only queries against the company database to build driver, vehicle and event/fault
 * lists for CSV output. Each method picks its SQL text by a type code, writes the date bounds into
 * the text as month/day/year literals, and binds the site or group code as a parameter. The
 * results go into a DataSet the caller supplies, or come back as an open SqlDataReader. The
 * vehicle queries add an ORDER BY chosen by the VehicleRegistrationDisplay setting. Each method
 * returns 0 on success, the SQL Server error number for a SqlException, and 1311 for any other
 * exception.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using KiscanBasicVO = Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Globalization;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBReports
	{			
		/**
			NAME: GetDriverListCompanyCSV
			PURPOSE: To get the driver list which have to be archived.
			INPUT: Dates selected, Site ID selected, Type, Data Set to be filled
			OUTPUT: DataSet 
		*/	
		public int GetDriverListCompanyCSV(string strStartDate, string strEndDate,string strSiteCode, string strType, ref DataSet dataSet)
		{
			try
			{
				// The connection is not opened here; SqlDataAdapter.Fill opens a closed connection
				// itself and puts it back in its earlier state afterwards.
				SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				// Only "S" and "D" produce a query. For any other type the text stays null, Fill
				// throws, and the method returns 1311.
				string strSQL = null;
				if(strType == "S")
				{
					// Site mode joins KT_SITES and keeps drivers whose employment overlaps the
					// range, with a null date counted as open-ended. Converting through char(10)
					// style 101 drops the time part, so whole days are compared. For a range from
					// 03/01 to 03/31, a driver hired 03/15 with no leaving date is kept, and one
					// who left 02/28 is dropped.
					strSQL = "SELECT a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_STREET,a.KF_POST_CODE,a.KF_CITY,a.KF_PHONE_NO,a.KF_HIRING_DT, a.KF_LEAVING_DT from KT_DRIVER a, KT_SITES b where a.KF_SITE_CODE=b.KF_SITE_CODE AND a.KF_SITE_CODE=@SiteCode AND (KF_HIRING_DT IS NULL OR convert(datetime,convert(char(10),KF_HIRING_DT,101),101)<= convert(datetime,'"+DateTime.Parse(strEndDate).ToString("MM/dd/yyyy")+"',101))"+ 
					         " AND (KF_LEAVING_DT IS NULL OR (convert(datetime,convert(char(10),KF_LEAVING_DT,101),101) >= convert(datetime,'"+DateTime.Parse(strStartDate).ToString("MM/dd/yyyy")+"',101)))";
				}
				else if(strType == "D")
				{
					// Group mode treats @SiteCode as a configuration group ID and matches it
					// through KT_DRIVER_CONFIG_GROUP. The date overlap test is the same as in site
					// mode.
					strSQL = "SELECT a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_STREET,a.KF_POST_CODE,a.KF_CITY,a.KF_PHONE_NO,a.KF_HIRING_DT, a.KF_LEAVING_DT from KT_DRIVER a, KT_DRIVER_CONFIG_GROUP b where a.KF_DRV_CODE=b.KF_DRV_CODE AND b.KF_GROUP_ID=@SiteCode AND (KF_HIRING_DT IS NULL OR convert(datetime,convert(char(10),KF_HIRING_DT,101),101)<= convert(datetime,'"+DateTime.Parse(strEndDate).ToString("MM/dd/yyyy")+"',101))"+ 
					         " AND (KF_LEAVING_DT IS NULL OR (convert(datetime,convert(char(10),KF_LEAVING_DT,101),101) >= convert(datetime,'"+DateTime.Parse(strStartDate).ToString("MM/dd/yyyy")+"',101)))";							
				}
				
				SqlDataAdapter adapter = new SqlDataAdapter(strSQL, connection);
				// A null code is sent as DBNull so the parameter still reaches the server as SQL
				// NULL; a parameter whose Value is null is not sent at all.
				adapter.SelectCommand.Parameters.AddWithValue("@SiteCode", (object)strSiteCode ?? DBNull.Value);
				adapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;					
				// Rows go into the table named KT_DRIVER, which is created in the DataSet if it
				// does not exist yet.
				adapter.Fill(dataSet, "KT_DRIVER");
			}
			catch (SqlException sqlexception)
			{           
				// The server error number goes back to the caller, so any non-zero result means
				// failure.
				return sqlexception.Number;
			}
			catch (Exception)
			{	
				return 1311;
			}
			return 0;
		}

		/**
			NAME: GetVehicleListCSV
			PURPOSE: To get the vehicle list which have to be archived.
			INPUT: Dates selected,Site ID selected, Data Set to be filled 
			OUTPUT: DataSet 
		*/	
		public int GetVehicleListCSV(string strSiteCode,string startDate, string endDate,ref DataSet dataSet)
		{
			try
			{
				SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strCmpSQL, strRegNoDisplay;
				// Keeps the site's vehicles registered on or before the end date, or with no
				// registration date. The inner join to KT_TRANSPORT_TYPE drops vehicles whose type
				// code has no match. The converted registration date column has no alias.
				strCmpSQL = "SELECT ISNULL(a.KF_VEH_ID_NO,' ') AS KF_VEH_ID_NO ,a.KF_VEH_REG_NO,b.KF_SITE_NAME,convert(datetime,convert(char(10),a.KF_VEH_REG_DATE,101),101),a.KF_VEH_MAKE,a.KF_VEH_MODEL,a.KF_VIN,c.KF_TRANS_TYPE_DESC from KT_VEHICLE a,KT_SITES b, KT_TRANSPORT_TYPE c where a.KF_SITE_CODE=@SiteCode AND a.KF_SITE_CODE=b.KF_SITE_CODE AND (KF_VEH_REG_DATE IS NULL OR convert(datetime,convert(char(10),a.KF_VEH_REG_DATE,101),101) <= convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) AND a.KF_TRANSPORT_TYPE_CODE=c.KF_TRANS_TYPE_CODE";
				// Only the two exact strings below add an ordering; any other setting leaves the
				// row order to the server.
				strRegNoDisplay=Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
				if(strRegNoDisplay.Equals("Registration Mark,Order by Registration Mark"))
				{
					strCmpSQL += " order by a.KF_VEH_REG_NO";
				}
				else if(strRegNoDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
				{
					strCmpSQL += " order by a.KF_VEH_ID_NO, a.KF_VEH_REG_NO";
				}

				SqlDataAdapter adapter = new SqlDataAdapter(strCmpSQL, connection);
				adapter.SelectCommand.Parameters.AddWithValue("@SiteCode", (object)strSiteCode ?? DBNull.Value);
				adapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;					
				adapter.Fill(dataSet, "KT_VEHICLE");
			}
			catch (SqlException sqlexception)
			{           
				return sqlexception.Number;
			}
			catch (Exception)
			{	
				return 1311;
			}
			return 0;
		}

		/**
			NAME: GetCVehicleListCSV
			PURPOSE: To get the vehicle list which have to be archived.
			INPUT: Dates selected, Site ID selected, Type, Data Set to be filled 
			OUTPUT: DataSet 
		*/	
		public int GetCVehicleListCSV(string strSiteCode,string startDate, string endDate,string strType,ref DataSet dataSet)
		{
			try
			{
				SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strCmpSQL=null,strRegNoDisplay;
				// Other type codes leave the text without a SELECT, so running it fails and an
				// error code is returned.
				if(strType == "S")
				{
					strCmpSQL = "SELECT ISNULL(a.KF_VEH_ID_NO,' ') AS KF_VEH_ID_NO ,a.KF_VEH_REG_NO,b.KF_SITE_NAME,convert(datetime,convert(char(10),a.KF_VEH_REG_DATE,101),101) KF_VEH_REG_DATE,a.KF_VEH_MAKE,a.KF_VEH_MODEL,a.KF_VIN,c.KF_TRANS_TYPE_DESC from KT_VEHICLE a,KT_SITES b, KT_TRANSPORT_TYPE c where a.KF_SITE_CODE=@SiteCode AND a.KF_SITE_CODE=b.KF_SITE_CODE AND (KF_VEH_REG_DATE IS NULL OR convert(datetime,convert(char(10),a.KF_VEH_REG_DATE,101),101) <= convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) AND a.KF_TRANSPORT_TYPE_CODE=c.KF_TRANS_TYPE_CODE";					
				}
				if(strType == "V")
				{
					// Group mode reports the group code under the KF_SITE_NAME alias, so both
					// modes give the same column names to the caller.
					strCmpSQL = "SELECT ISNULL(a.KF_VEH_ID_NO,' ') AS KF_VEH_ID_NO ,a.KF_VEH_REG_NO,d.KF_GROUP_CODE KF_SITE_NAME,convert(datetime,convert(char(10),a.KF_VEH_REG_DATE,101),101) KF_VEH_REG_DATE,a.KF_VEH_MAKE,a.KF_VEH_MODEL,a.KF_VIN,c.KF_TRANS_TYPE_DESC from KT_VEHICLE a,KT_VEHICLE_CONFIG_GROUP b, KT_TRANSPORT_TYPE c, KT_CONFIGURATION_GROUP d where d.KF_GROUP_ID=@SiteCode AND d.KF_GROUP_ID=b.KF_GROUP_ID AND b.KF_VEH_CODE = a.KF_VEH_CODE AND (KF_VEH_REG_DATE IS NULL OR convert(datetime,convert(char(10),a.KF_VEH_REG_DATE,101),101) <= convert(datetime,'"+DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) AND a.KF_TRANSPORT_TYPE_CODE=c.KF_TRANS_TYPE_CODE";
				}
				strRegNoDisplay=Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
				if(strRegNoDisplay.Equals("Registration Mark,Order by Registration Mark"))
				{
					strCmpSQL += " order by a.KF_VEH_REG_NO";
				}
				else if(strRegNoDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
				{
					strCmpSQL += " order by a.KF_VEH_ID_NO, a.KF_VEH_REG_NO";
				}
				
				// Turned off before Fill so that constraints already defined on the caller's
				// DataSet cannot reject the loaded rows. The setting stays off after this method
				// returns.
				dataSet.EnforceConstraints=false;
				SqlDataAdapter adapter = new SqlDataAdapter(strCmpSQL, connection);
				adapter.SelectCommand.Parameters.AddWithValue("@SiteCode", (object)strSiteCode ?? DBNull.Value);
				adapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;					
				adapter.Fill(dataSet, "KT_VEHICLE");

				// The three common labels are looked up once in the current culture before the
				// loop, not once per row.
				string goods = ResourceHandler.GetValue("TransportType.Goods", Globals.GetInstance().Culture);
				string others = ResourceHandler.GetValue("TransportType.Others", Globals.GetInstance().Culture);
				string passenger = ResourceHandler.GetValue("TransportType.Passenger", Globals.GetInstance().Culture);
				// The count is read once; the loop only rewrites cell values and never adds or
				// removes rows, so the bound stays valid.
				int count = dataSet.Tables["KT_VEHICLE"].Rows.Count;
				for (int i=0; i<count; i++)
				{
					if (dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_TRANS_TYPE_DESC"] != System.DBNull.Value)
					{
						// Matching trims the stored text and upper-cases it with the invariant
						// culture, so " goods" and "Goods" both become the localized Goods label.
						if (dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_TRANS_TYPE_DESC"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture).Equals("GOODS"))
						{
							dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_TRANS_TYPE_DESC"] = goods.ToString();
						}
						else if (dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_TRANS_TYPE_DESC"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture).Equals("OTHERS"))
						{
							dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_TRANS_TYPE_DESC"] = others.ToString();
						}
						else if (dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_TRANS_TYPE_DESC"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture).Equals("PASSENGER"))
						{
							dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_TRANS_TYPE_DESC"] = passenger.ToString();
						}
						else
						{
							// Any other description is used untrimmed as a key suffix; for example
							// "Bus" is looked up as "TransportType.Bus". Null descriptions are
							// skipped and stay null.
							dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_TRANS_TYPE_DESC"] = ResourceHandler.GetValue("TransportType." + dataSet.Tables["KT_VEHICLE"].Rows[i]["KF_TRANS_TYPE_DESC"], Globals.GetInstance().Culture);															
						}
					}
				}

			}
			catch (SqlException sqlexception)
			{           
				return sqlexception.Number;
			}
			catch (Exception)
			{	
				return 1311;
			}
			return 0;
		}

		/**
			NAME: GetCEventFault
			PURPOSE: To get the events and faults for all the vehicles in the selected site.
			INPUT: Dates selected, Site ID selected, Type, Sql Data Reader
			OUTPUT: Sql Data Reader
		*/	
		public int GetCEventFault(string startDate, string strEvaluationMonth,string strSiteID,string strType,ref SqlDataReader dataReader)
		{
			try
			{
				// A column name cannot be a SQL parameter, so the filter column is chosen here
				// from the type and written into the text. @SiteID then carries only the value.
				string strQuerySite=null;
				if(strType == "S")
					strQuerySite="KF_SITE_CODE";
				if(strType == "V")
					strQuerySite="KF_GROUP_ID";
				SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

				string strDisplay = null;

				if(strType == "S")
				{
					// Keeps vehicles with at least one fault whose event span overlaps startDate
					// to strEvaluationMonth. GROUP BY gives one row per vehicle. The subquery
					// returns the latest event start over all of the vehicle's faults, not only
					// those in range, so a vehicle with faults on 03/10 and 05/02 shows 05/02 even
					// for a March range.
					strDisplay="select a.KF_VEH_REG_NO,  (Select distinct Max(c1.KF_Event_Start_DT) from KT_CHART_FAULTS c1 where c1.KF_VEH_CODE=a.KF_VEH_CODE ) As KF_Event_Start_DT ,a.KF_VEH_CODE from KT_VEHICLE a,KT_CHART_FAULTS c where a.KF_VEH_CODE = c.KF_VEH_CODE AND  convert(datetime,convert(char(10),c.KF_Event_Start_DT,101),101) <= convert(datetime,'"+DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")+"',101) AND (c.KF_Event_END_DT IS NULL or convert(datetime,convert(char(10),c.KF_Event_END_DT,101),101) >= convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)) " +
						" and  "+strQuerySite+"= @SiteID group by a.KF_VEH_CODE, a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";				
				}
				else if(strType == "V")
				{
					// Group mode adds KT_VEHICLE_CONFIG_GROUP so KF_GROUP_ID can be matched to the
					// fault's vehicle. The date filter comes after the group filter here, which
					// does not change the result.
					strDisplay="select a.KF_VEH_REG_NO,  (Select distinct Max(c1.KF_Event_Start_DT) from KT_CHART_FAULTS c1 where c1.KF_VEH_CODE=a.KF_VEH_CODE ) As KF_Event_Start_DT ,a.KF_VEH_CODE from KT_VEHICLE a,KT_CHART_FAULTS c,KT_VEHICLE_CONFIG_GROUP e where  c.KF_VEH_CODE = e.KF_VEH_CODE and a.KF_VEH_CODE = c.KF_VEH_CODE " +
						" and  "+strQuerySite+"= @SiteID " +
						" AND  convert(datetime,convert(char(10),c.KF_Event_Start_DT,101),101) <= convert(datetime,'"+DateTime.Parse(strEvaluationMonth).ToString("MM/dd/yyyy")+"',101) AND(c.KF_Event_END_DT IS NULL or convert(datetime,convert(char(10),c.KF_Event_END_DT,101),101) >= convert(datetime,'"+DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)) " +
						"  group by a.KF_VEH_CODE, a.KF_VEH_REG_NO, a.KF_VEH_ID_NO";				
				}
				
				string strRegNoDisplay=Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
				if(strRegNoDisplay.Equals("Registration Mark,Order by Registration Mark"))
				{
					strDisplay += " order by a.KF_VEH_REG_NO";
				}
				else if(strRegNoDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
				{
					strDisplay += " order by a.KF_VEH_ID_NO,a.KF_VEH_REG_NO";
				}
				// Unlike Fill, ExecuteReader does not open the connection, so the shared
				// connection must already be open when this runs.
				SqlCommand command = connection.CreateCommand();
				command.CommandText = strDisplay;
				command.Parameters.AddWithValue("@SiteID", (object)strSiteID ?? DBNull.Value);
				command.CommandTimeout = Globals.GetInstance().CommandTimeout;					
				// The reader is handed to the caller, who must read and close it. Until it is
				// closed it holds the shared connection. On failure the caller's reference is left
				// as it was.
				dataReader = command.ExecuteReader();
			}
			catch (SqlException sqlexception)
			{           
				return sqlexception.Number;
			}
			catch (Exception)
			{	
				return 1311;
			}
			return 0;			
		}
	}
}
