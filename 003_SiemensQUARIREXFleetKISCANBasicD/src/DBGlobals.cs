/*
 * Reads and writes the admin and company databases and fills WinForms combo boxes with the
 * results: language files, sequence numbers, site, driver and vehicle lists, per-operator and
 * per-host session parameters, licensed site counts and list-view column widths. Most instance
 * methods pass results back through ref arguments and return 0 on success, the SqlException number
 * on SQL errors, or a negative code. The static Fill*Combo methods run the list queries, choose a
 * selection from an argument or the Globals session table, and write that choice back.
 * GetSelected*Code then maps a combo index to a row of that same DataSet. Widths held in
 * Globals.dsGridColumnDetails are read and changed by GetWidth and SetWidth and saved through
 * SaveGlobalSessionInfo.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using System.Windows.Forms;

using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// The static helpers create a new instance for each query. Setting strings such as
	/// SiteDisplay, DriverReferenceName and VehicleRegistrationDisplay are compared with exact,
	/// case-sensitive Equals. Any other value leaves a query without ORDER BY, and in the combo
	/// fillers it adds no row entries.
	/// </summary>
	public class DBGlobals
	{
		/// <summary>
		/// Only GetNextValue and GetNextValueAdminDB assign this field, and it keeps the last
		/// connection they fetched. Every other method declares a local with the same name that
		/// hides it.
		/// </summary>
		private SqlConnection conn = null;
		/// <summary>
		/// Holds the stored-procedure command of the last GetNextValue* call. Those methods dispose
		/// it in finally but keep the reference.
		/// </summary>
		private SqlCommand cmd = null;
		public DBGlobals()
		{

		}

		/// <summary>
		/// Looks up the language file path for a culture code in KT_LANGUAGE and splits it at the
		/// last backslash into a file name and a folder. Returns 0 when a row is read, -1 when
		/// there is no row or the path is NULL, and the SQL error number on SqlException. An empty
		/// or blank path still returns 0 but leaves both ref arguments as the caller passed them.
		/// </summary>
		public int GetLanguageFileDetails(string strCulture, ref string strFileName, ref string strFilePath)
		{
			SqlDataReader dr = null;
			try
			{
				//get the connection from pool
				SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

				string strSQL = @"SELECT KF_FILE_PATH FROM KT_LANGUAGE WHERE KF_FILE_CODE = @fileCode" ;


				
				//create command object to get language settings
				SqlCommand command = conn.CreateCommand() ;
				command.CommandText = strSQL ;
				// A null culture is sent as an empty string, so the parameter always carries a
				// value.
				command.Parameters.AddWithValue("@fileCode", (object)strCulture ?? "");
				dr = command.ExecuteReader() ;
				
				// Only the first matching row is read; any further rows with the same file code
				// are ignored.
				if(dr.Read())
				{
					object objValue = dr["KF_FILE_PATH"];
					if ( objValue != System.DBNull.Value )
					{
						string strFilepath = Convert.ToString( objValue );					
						if ( strFilepath != null && strFilepath.Trim().Length > 0)
						{
							// Example: "\lang\de.xml" gives nPos 5, file name "de.xml" and folder
							// "lang", because the folder starts at index 1. A path with no
							// backslash makes nPos -1. The folder Substring then throws, and the
							// general catch returns -1 after strFileName has already been
							// assigned.
							int nPos = strFilepath.LastIndexOf("\\");
							strFileName =  strFilepath.Substring(nPos+1,strFilepath.Length-nPos-1);
							strFilePath =  strFilepath.Substring(1,nPos-1);
						}
					}
					else
						return -1;
				}
				else
				{
					return -1 ;
				}
			   
				return 0;
			}
			catch (SqlException sqlerr )
			{
                // Logs the error and then each nested InnerException, outermost first, under the
                // label GetLanguage. Returning SqlException.Number lets callers see the server's
                // error number instead of the -1 used for other failures.
                Logger.GetInstance().Log(sqlerr.Message,  "GetLanguage", "DBGlobals");
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
                    Logger.GetInstance().Log(inner.Message, "GetLanguage", "DBGlobals");
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number ;
			}
			catch (Exception appException )
			{
				Logger.GetInstance().Log(appException.Message, "GetLanguage", "DBGlobals");
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log(inner.Message, "GetLanguage", "DBGlobals");
					inner = inner.InnerException ;
				}

				// Any other exception, including the Substring failure above, comes back as -1.
				return -1 ;
			}
			finally
			{
				// Closes the reader on every path, including the early -1 returns inside the try.
				// The connection is not closed here.
				if ( dr != null ) dr.Close() ;
			}
		}

		/// <summary>
		/// Gets the next number of a named sequence by calling the GetNextVal stored procedure on
		/// the company database and returns it through iRetVal. Returns 0 on success, the SQL error
		/// number on SqlException and -1 otherwise. iRetVal is written only when the call succeeds.
		/// </summary>
		public int GetNextValue(string strSeqName, ref int iRetVal)
		{
			try
			{
                Logger.GetInstance().Log("Getting Connection", "GetNextValue", "DBGlobals.cs");
				conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Only logs whether a connection came back. A null connection is not stopped here;
                // ExecuteNonQuery then throws InvalidOperationException, which ends in -1.
                if (conn != null)
                    Logger.GetInstance().Log("Got Connection", "GetNextValue", "DBGlobals.cs");
                else
                    Logger.GetInstance().Log("Null Connection", "GetNextValue", "DBGlobals.cs");

				cmd = new SqlCommand("GetNextVal", conn);
				cmd.CommandType = CommandType.StoredProcedure;
		 
				// The sequence name is declared VarChar(20), so longer names are cut to 20
				// characters when sent.
				SqlParameter parameter1 = cmd.Parameters.Add( "@seq_name", SqlDbType.VarChar, 20 ) ;
				parameter1.Direction = ParameterDirection.Input ; 
				// The output is declared BigInt and narrowed below with Convert.ToInt32. A value
				// above Int32.MaxValue throws OverflowException, and a NULL output throws
				// InvalidCastException; both end in -1.
				SqlParameter parameter2 =  cmd.Parameters.Add("@retval", SqlDbType.BigInt) ;
				parameter2.Direction = ParameterDirection.Output ;
				parameter1.Value = strSeqName;
                Logger.GetInstance().Log("Executing Command", "GetNextValue", "DBGlobals.cs");
				cmd.ExecuteNonQuery();
				iRetVal = Convert.ToInt32(cmd.Parameters["@retval"].Value);
			}
			catch (SqlException sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetNextValue", "DBGlobals" ) ;
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetNextValue", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number ;
			}
			catch (Exception appException )
			{
				Logger.GetInstance().Log( appException.Message, "GetNextValue", "DBGlobals" ) ;
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetNextValue", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}

				return -1 ;
			}
			finally
			{
				// Disposes the command on every path but keeps the field reference. The connection
				// is not closed.
				if(cmd != null)  cmd.Dispose();
			} 
			// Reached only when the try completes, because both catch blocks return.
			return 0 ; 
		}

		/// <summary>
		/// Works like GetNextValue but runs against the admin database and the GetNextVal_Admin
		/// procedure, whose output is declared Int.
		/// </summary>
		public int GetNextValueAdminDB(string strSeqName, ref int iRetVal)
		{
			try
			{
                Logger.GetInstance().Log("Getting Connection", "GetNextValueAdminDB", "DBGlobals.cs");
				conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                if (conn != null)
                    Logger.GetInstance().Log("Got Connection", "GetNextValueAdminDB", "DBGlobals.cs");
                else
                    Logger.GetInstance().Log("Null Connection", "GetNextValueAdminDB", "DBGlobals.cs");

				cmd = new SqlCommand("GetNextVal_Admin", conn);
				cmd.CommandType = CommandType.StoredProcedure;
		 
				SqlParameter parameter1 = cmd.Parameters.Add( "@seq_name", SqlDbType.VarChar, 20 ) ;
				parameter1.Direction = ParameterDirection.Input ; 
				SqlParameter parameter2 =  cmd.Parameters.Add("@retval", SqlDbType.Int) ;
				parameter2.Direction = ParameterDirection.Output ;
				parameter1.Value = strSeqName;
                Logger.GetInstance().Log("Executing Command", "GetNextValueAdminDB", "DBGlobals");
				cmd.ExecuteNonQuery( );
				// This is a direct unboxing cast. A NULL output (DBNull) fails with
				// InvalidCastException, and the method returns -1 with iRetVal unchanged.
				iRetVal = (int)cmd.Parameters["@retval"].Value;
			}
			catch (SqlException sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetNextValueAdminDB", "DBGlobals" ) ;
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetNextValueAdminDB", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number ;
			}
			catch (Exception appException )
			{
				Logger.GetInstance().Log( appException.Message, "GetNextValueAdminDB", "DBGlobals" ) ;
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetNextValueAdminDB", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}

				return -1 ;
			}
			finally
			{
				if(cmd != null)  cmd.Dispose();
			}
			return 0 ;
		}      

		/// <summary>
		/// Loads the sites the current user may see into table KT_SITES of a new DataSet. ds is
		/// assigned before any query runs, so after the call it never refers to the caller's old
		/// object, even on failure. Returns 0, the SQL error number, or -1.
		/// </summary>
		public int GetSiteList(string strCompanyId, ref DataSet ds)
		{
			try
			{
				ds  = new DataSet();
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				string strSQL = "";
				// Users of category CMG see every site. Everyone else sees only the sites linked
				// to Globals.OperCode in KT_USER_SITES.
				if(Globals.UserCategory == "CMG")
				{
					strSQL = "SELECT KF_SITE_CODE,KF_SITE_ID,KF_SITE_NAME,KF_CITY FROM KT_SITES" ;
				}
				else
				{
					strSQL = "SELECT KF_SITE_CODE,KF_SITE_ID,KF_SITE_NAME,KF_CITY FROM KT_SITES where KF_SITE_CODE IN(Select KF_SITE_CODE from KT_USER_SITES where KF_OPER_CODE = @operCode)";
				}

                // Convert.ToString turns a missing setting into an empty string, so Trim does not
                // throw and the query simply stays unsorted.
                string siteSortingOption = Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]).Trim();
				if(siteSortingOption.Equals("City,Site Code order by city"))
					strSQL += " ORDER BY KF_CITY";
                else if(siteSortingOption.Equals("Site Name, Site code order by site name"))
					strSQL += " ORDER BY KF_SITE_NAME";
                else if (siteSortingOption.Equals("Site code order by site code"))
					strSQL += " ORDER BY KF_SITE_ID";

				SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, conn);
				// The parameter is added in both branches; the unfiltered CMG query does not refer
				// to it. A null operator code is sent as an empty string.
				sqlDA.SelectCommand.Parameters.AddWithValue("@operCode", (object)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.OperCode ?? "");
				// Fill loads the rows, and FillSchema then adds the source's schema information,
				// such as key columns the source defines, to the same table.
				sqlDA.Fill(ds, "KT_SITES") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_SITES");
				sqlDA.Dispose();

				return 0 ;
			}
			catch (SqlException  sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetSiteList", "DBGlobals" ) ;
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetSiteList", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number;
			}
			catch (Exception appException)
			{
				Logger.GetInstance().Log( appException.Message, "GetSiteList", "DBGlobals" ) ;
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetSiteList", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}

				return -1 ;
			}
		}

		/// <summary>
		/// Loads the same sites as GetSiteList, plus a second table KT_CONFIGURATION_GROUP of
		/// groups with kf_group_type 2, into one DataSet. Unlike GetSiteList, failures here log
		/// only the top-level message.
		/// </summary>
		public int GetDriverSiteListReport(string strCompanyId, ref DataSet ds)
		{
			try
			{
				ds  = new DataSet();
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				string strSQL = "";
				if(Globals.UserCategory == "CMG")
				{
					strSQL = "SELECT KF_SITE_CODE,KF_SITE_ID,KF_SITE_NAME,KF_CITY FROM KT_SITES" ;
				}
				else
				{
					strSQL = "SELECT KF_SITE_CODE,KF_SITE_ID,KF_SITE_NAME,KF_CITY FROM KT_SITES where KF_SITE_CODE IN(Select KF_SITE_CODE from KT_USER_SITES where KF_OPER_CODE = @operCode)";
				}

                string siteSortingOption = Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]).Trim();
                if (siteSortingOption.Equals("City,Site Code order by city"))
					strSQL += " ORDER BY KF_CITY";
                else if (siteSortingOption.Equals("Site Name, Site code order by site name"))
					strSQL += " ORDER BY KF_SITE_NAME";
                else if (siteSortingOption.Equals("Site code order by site code"))
					strSQL += " ORDER BY KF_SITE_ID";

				// Group type 2 is used here; the vehicle variant below uses 1.
				string sqlgrpquery = "select kf_group_id,kf_group_code from kt_configuration_group where kf_group_type=2";

				SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, conn);
				sqlDA.SelectCommand.Parameters.AddWithValue("@operCode", (object)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.OperCode ?? "");
				sqlDA.Fill(ds, "KT_SITES") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_SITES");

				// A second adapter is created because the SELECT differs. Its rows go into their
				// own named table of the same DataSet and on the same connection.
				sqlDA = new SqlDataAdapter(sqlgrpquery, conn);
				sqlDA.Fill(ds, "KT_CONFIGURATION_GROUP") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_CONFIGURATION_GROUP");
				
				sqlDA.Dispose();

				return 0 ;
			}
			catch (SqlException  sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetDriverSiteListReport", "DBGlobals" ) ;
				// Only the outer message is logged here, while GetSiteList also walks the inner
				// exceptions.
				return sqlerr.Number;
			}
			catch (Exception appException)
			{
				Logger.GetInstance().Log( appException.Message, "GetDriverSiteListReport", "DBGlobals" ) ;
				return -1 ;
			}
		}
		/// <summary>
		/// Vehicle counterpart of GetDriverSiteListReport: it runs the same site query and sort and
		/// adds configuration groups with kf_group_type 1.
		/// </summary>
		public int GetVehicleSiteListReport(string strCompanyId, ref DataSet ds)
		{
			try
			{
				ds  = new DataSet();
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				string strSQL = "";
				if(Globals.UserCategory == "CMG")
				{
					strSQL = "SELECT KF_SITE_CODE,KF_SITE_ID,KF_SITE_NAME,KF_CITY FROM KT_SITES" ;
				}
				else
				{
					strSQL = "SELECT KF_SITE_CODE,KF_SITE_ID,KF_SITE_NAME,KF_CITY FROM KT_SITES where KF_SITE_CODE IN(Select KF_SITE_CODE from KT_USER_SITES where KF_OPER_CODE = @operCode)";
				}

                string siteSortingOption = Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]).Trim();
                if (siteSortingOption.Equals("City,Site Code order by city"))
					strSQL += " ORDER BY KF_CITY";
                else if (siteSortingOption.Equals("Site Name, Site code order by site name"))
					strSQL += " ORDER BY KF_SITE_NAME";
                else if (siteSortingOption.Equals("Site code order by site code"))
					strSQL += " ORDER BY KF_SITE_ID";

				string sqlgrpquery = "select kf_group_id,kf_group_code from kt_configuration_group where kf_group_type=1";

				SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, conn);
				sqlDA.SelectCommand.Parameters.AddWithValue("@operCode", (object)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.OperCode ?? "");
				sqlDA.Fill(ds, "KT_SITES") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_SITES");

				sqlDA = new SqlDataAdapter(sqlgrpquery, conn);
				sqlDA.Fill(ds, "KT_CONFIGURATION_GROUP") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_CONFIGURATION_GROUP");
				
				sqlDA.Dispose();

				return 0 ;
			}
			catch (SqlException  sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetVehicleSiteListReport", "DBGlobals" ) ;
				return sqlerr.Number;
			}
			catch (Exception appException)
			{
				Logger.GetInstance().Log( appException.Message, "GetVehicleSiteListReport", "DBGlobals" ) ;
				return -1 ;
			}
		}

		/// <summary>
		/// Convenience overload that lists the drivers of every site.
		/// </summary>
		public int GetDriverList(string strCompanyId, ref DataSet ds)
		{
			return GetDriverList(strCompanyId,null,ref ds);
		}
		/// <summary>
		/// Loads drivers into table KT_DRIVER, restricted to one site when strInSiteCode is not
		/// null. An empty string still counts as a site code and is used as the filter, unlike
		/// null.
		/// </summary>
		public int GetDriverList(string strCompanyId, string strInSiteCode, ref DataSet ds)
		{
			try
			{
				ds  = new DataSet();
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				string strSQL = null;
				
				if(strInSiteCode != null)
					strSQL = "SELECT KF_DRV_CODE,KF_DRV_ID_NO,KF_FOR_NM,KF_SUR_NM FROM KT_DRIVER WHERE KF_SITE_CODE=@siteCode";
				else
					strSQL = "SELECT KF_DRV_CODE,KF_DRV_ID_NO,KF_FOR_NM,KF_SUR_NM FROM KT_DRIVER";
			
				// The second option string contains two spaces before "Order" and must match the
				// setting exactly, otherwise no ORDER BY is added.
				string drvName = Convert.ToString(Globals.GetInstance().Settings["DriverReferenceName"]).Trim();
				if(drvName.Equals("Driver Code,Surname forename Order by reference"))
					strSQL += " ORDER BY KF_DRV_ID_NO ASC";
				else if(drvName.Equals("Name,Driver Code  Order By Surname, Forname"))
					strSQL += " ORDER BY KF_SUR_NM ASC,KF_FOR_NM ASC";
				
				SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, conn);
				if(strInSiteCode != null)
					sqlDA.SelectCommand.Parameters.AddWithValue("@siteCode", strInSiteCode);
				sqlDA.Fill(ds, "KT_DRIVER") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_DRIVER");
				sqlDA.Dispose();

				return 0 ;
			}
			catch (SqlException  sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetDriverList", "DBGlobals" ) ;
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetDriverList", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number;
			}
			catch (Exception appException)
			{
				Logger.GetInstance().Log( appException.Message, "GetDriverList", "DBGlobals" ) ;
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetDriverList", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}

				return -1 ;
			}
			finally
			{
				if(ds != null)  ds.Dispose();
			}
		}

		/// <summary>
		/// Convenience overload with no site filter.
		/// </summary>
		public int GetDriverListTach(string strCompanyId, ref DataSet ds)
		{
			return GetDriverListTach(strCompanyId, null, ref ds);
		}
		/// <summary>
		/// Lists the drivers employed at some point during the session's evaluation month,
		/// optionally for one site, in table KT_DRIVER. Return codes follow GetDriverList.
		/// </summary>
		public int GetDriverListTach(string strCompanyId, string strInSiteCode, ref DataSet ds)
		{
			try
			{
				ds  = new DataSet();
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				string strSQL = null;

				//Only drivers employed during the selected evaluation month are listed
				string strMonthYear = "";
				// The month comes from the Globals session key EvaluationMonth, which
				// GetSessionInfo fills with the current month when it is missing or unparseable.
				// If MonthYearToDate throws here, the method returns -1.
				strMonthYear = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
				DateTime dtTemp = Common.CommonFunctions.MonthYearToDate(strMonthYear);
				int month = dtTemp.Month;
				int year = dtTemp.Year;
				// Example: for a 30-day month the range runs from day 1 to day 30 of that month
				// and year. These two days bound the overlap test below.
				int days = DateTime.DaysInMonth(year,month);
				DateTime startDate = new DateTime(year,month, 1);
				DateTime endDate = new DateTime(year,month, days);
				// The dates pass through CommonFunctions.DateToString and back through
				// DateTime.Parse, so that string must parse in the current culture. They are then
				// written as MM/dd/yyyy literals, which SQL Server style 101 reads as
				// month/day/year.
				string strLastDate = CommonFunctions.DateToString(endDate);
				string strFirstDate = CommonFunctions.DateToString(startDate);				
				
				// A driver qualifies when hired on or before the month's last day and either left
				// on or after its first day or has no leaving date. Only the site code is a
				// parameter; the two dates are written into the SQL text.
				if(strInSiteCode != null)
					strSQL = "SELECT KF_DRV_CODE,KF_DRV_ID_NO,KF_FOR_NM,KF_SUR_NM FROM KT_DRIVER WHERE KF_SITE_CODE=@siteCode" +
							" and (convert(datetime,convert(datetime,kf_hiring_dt),101) <= convert(datetime,"+
							"'" + DateTime.Parse(strLastDate).ToString("MM/dd/yyyy") + "',101))" + 
							" and ((convert(datetime,convert(datetime,kf_leaving_dt),101) >= convert(datetime,"+
							"'" + DateTime.Parse(strFirstDate).ToString("MM/dd/yyyy") + "',101)) or"+
							" (convert(datetime,convert(datetime,kf_leaving_dt),101) is Null ))";                            
				
				else
					strSQL = "SELECT KF_DRV_CODE,KF_DRV_ID_NO,KF_FOR_NM,KF_SUR_NM FROM KT_DRIVER where (convert(datetime,convert(datetime,kf_hiring_dt),101) <= convert(datetime,"+
						     "'" + DateTime.Parse(strLastDate).ToString("MM/dd/yyyy") + "',101)) and ((convert(datetime,convert(datetime,kf_leaving_dt),101) >= convert(datetime,"+
							 "'" + DateTime.Parse(strFirstDate).ToString("MM/dd/yyyy") + "',101)) or"+
						     " (convert(datetime,convert(datetime,kf_leaving_dt),101) is Null ))";
			
				string drvName = Convert.ToString(Globals.GetInstance().Settings["DriverReferenceName"]).Trim();
				if(drvName.Equals("Driver Code,Surname forename Order by reference"))
					strSQL += " ORDER BY KF_DRV_ID_NO ASC";
				else if(drvName.Equals("Name,Driver Code  Order By Surname, Forname"))
					strSQL += " ORDER BY KF_SUR_NM ASC,KF_FOR_NM ASC";
				
				SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, conn);
				if(strInSiteCode != null)
					sqlDA.SelectCommand.Parameters.AddWithValue("@siteCode", strInSiteCode);
				sqlDA.Fill(ds, "KT_DRIVER") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_DRIVER");
				sqlDA.Dispose();

				return 0 ;
			}
			catch (SqlException  sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetDriverListTach", "DBGlobals" ) ;
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetDriverListTach", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number;
			}
			catch (Exception appException)
			{
				Logger.GetInstance().Log( appException.Message, "GetDriverListTach", "DBGlobals" ) ;
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetDriverListTach", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}

				return -1 ;
			}
			finally
			{
				if(ds != null)  ds.Dispose();
			}
		}

		
		/// <summary>
		/// Loads the vehicles of one site into table KT_VEHICLE. Returns 0, the SQL error number,
		/// or -1.
		/// </summary>
		public int GetVehicleList(string strCompanyId, ref DataSet ds,string strSite)
		{
			try
			{
				ds  = new DataSet();
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				// Inner join of vehicles to sites on site code, filtered on the given site code; a
				// null strSite is sent as an empty string.
				string strSQL = "SELECT KT_VEHICLE.KF_VEH_CODE, KT_VEHICLE.KF_VEH_REG_NO, KT_VEHICLE.KF_VEH_ID_NO FROM KT_VEHICLE,KT_SITES where KT_VEHICLE.KF_SITE_CODE = KT_SITES.KF_SITE_CODE and KT_SITES.KF_SITE_CODE =@siteCode";

				// Sorts by registration mark or by vehicle id number, matching how
				// FillVehicleCombo formats each entry. Any other setting leaves the order to the
				// server.
				string vehName = Convert.ToString(Globals.GetInstance().Settings["VehicleRegistrationDisplay"]).Trim();
				if(vehName.Equals("Registration Mark,Order by Registration Mark"))
					strSQL += " ORDER BY KF_VEH_REG_NO ASC";
				else if(vehName.Equals("Vehicle Code, Registration Number Order By Code")) 
					strSQL += " ORDER BY KF_VEH_ID_NO ASC";

				SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, conn);
				sqlDA.SelectCommand.Parameters.AddWithValue("@siteCode", (object)strSite ?? "");
				sqlDA.Fill(ds, "KT_VEHICLE") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_VEHICLE");
				sqlDA.Dispose();

				return 0 ;
			}
			catch (SqlException  sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetVehicleList", "DBGlobals" ) ;
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetVehicleList", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number;
			}
			catch (Exception appException)
			{
				Logger.GetInstance().Log( appException.Message, "GetVehicleList", "DBGlobals" ) ;
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetVehicleList", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}

				return -1 ;
			}
		
		}

		/// <summary>
		/// Reads the operator's saved Site session parameter from KT_SESSION_INFO in the admin
		/// database into strSite. Uses the first row when several exist and "" when there is none.
		/// Returns 0, the SQL error number, or -1, with strSite unchanged on failure.
		/// </summary>
		public int GetSite(string strOperId, ref string strSite)
		{
			DataSet ds  = null;
			try
			{
				ds  = new DataSet();
				SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				string strSQL = "SELECT KF_PARAM_VALUE FROM KT_SESSION_INFO WHERE KF_OPER_CODE=@operCode AND KF_PARAM_NAME = \'Site\'";

				SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, conn);
				sqlDA.SelectCommand.Parameters.AddWithValue("@operCode", strOperId);
				sqlDA.Fill(ds, "KT_SESSION_INFO") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_SESSION_INFO");
				sqlDA.Dispose();
				
				if(ds.Tables["KT_SESSION_INFO"].Rows.Count > 0)
				{
					// Convert.ToString maps a DBNull value to "", so a stored NULL and a missing
					// row look the same to the caller.
					strSite = Convert.ToString(ds.Tables["KT_SESSION_INFO"].Rows[0]["KF_PARAM_VALUE"]);
				}
				else
					strSite = "";

				return 0 ;
			}
			catch (SqlException  sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetSite", "DBGlobals" ) ;
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetSite", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number;
			}
			catch (Exception appException)
			{
				Logger.GetInstance().Log( appException.Message, "GetSite", "DBGlobals" ) ;
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetSite", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}

				return -1 ;
			}
			finally
			{
				if ( ds != null) ds.Dispose();
			}

		}

		/// <summary>
		/// Performs the same lookup as GetSite for the Driver parameter; a null operator id is sent
		/// as an empty string.
		/// </summary>
		public int GetDriver(string strOperId, ref string strDriver)
		{
			DataSet ds  = null;
			try
			{
				ds  = new DataSet();
				SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				string strSQL = "SELECT KF_PARAM_VALUE FROM KT_SESSION_INFO WHERE KF_OPER_CODE=@operCode AND KF_PARAM_NAME = \'Driver\'";

				SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, conn);
				sqlDA.SelectCommand.Parameters.AddWithValue("@operCode", (object)strOperId ?? "");
				sqlDA.Fill(ds, "KT_SESSION_INFO") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_SESSION_INFO");
				sqlDA.Dispose();
				
				if(ds.Tables["KT_SESSION_INFO"].Rows.Count > 0)
				{
					strDriver = Convert.ToString(ds.Tables["KT_SESSION_INFO"].Rows[0]["KF_PARAM_VALUE"]);
				}
				else
					strDriver = "";

				return 0 ;
			}
			catch (SqlException  sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetDriver", "DBGlobals" ) ;
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetDriver", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number;
			}
			catch (Exception appException)
			{
				Logger.GetInstance().Log( appException.Message, "GetDriver", "DBGlobals" ) ;
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetDriver", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}

				return -1 ;
			}
			finally
			{
				if ( ds != null) ds.Dispose();
			}

		}

		

		/// <summary>
		/// Finds the code of the site whose name matches strSite, ignoring case and surrounding
		/// spaces on both sides, and writes "" when nothing matches. A null strSite throws at
		/// Replace, and the method returns -1.
		/// </summary>
		public int GetSiteCode(string strSite, ref string strSiteId)
		{
			DataSet ds  = null;
			
			try
			{
				ds  = new DataSet();
				//replace ' with '' for SQL query
				strSite = strSite.Replace("'","''");
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				// The name is placed in the SQL text as an N'' literal, which is why single quotes
				// are doubled first: North'Yard becomes North''Yard.
				string strSQL = "SELECT KF_SITE_CODE FROM KT_SITES WHERE UPPER(LTRIM(RTRIM(KF_SITE_NAME)))=UPPER(LTRIM(RTRIM(N'"+ strSite +"')))";

				SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, conn);
				sqlDA.Fill(ds, "KT_SITES") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_SITES");
				sqlDA.Dispose();
				
				// When several sites share the name, the first returned row wins.
				if(ds.Tables["KT_SITES"].Rows.Count > 0)
				{
					strSiteId = Convert.ToString(ds.Tables["KT_SITES"].Rows[0]["KF_SITE_CODE"]);
				}
				else
					strSiteId = "";

				return 0 ;
			}
			catch (SqlException  sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetSiteCode", "DBGlobals" ) ;
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetSiteCode", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number;
			}
			catch (Exception appException)
			{
				Logger.GetInstance().Log( appException.Message, "GetSiteCode", "DBGlobals" ) ;
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetSiteCode", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}

				return -1 ;
			}
			finally
			{
				if ( ds != null) ds.Dispose();
			}

		}

		/// <summary>
		/// Reads KF_LANG_CODE for a culture code from KT_LANGUAGE. The loop overwrites on each row,
		/// so with several matches the last row read wins. With no match, strLanguageCode keeps the
		/// caller's value and the method still returns 0. Errors are logged under the label
		/// GetLanguage.
		/// </summary>
		public int GetLanguageCode(string strCulture, ref string strLanguageCode)
		{
			SqlDataReader dr = null;
			try
			{
				//get the connection from pool
				SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

				string strSQL = @"Select KF_LANG_CODE from KT_LANGUAGE WHERE KF_FILE_CODE = @fileCode" ;


				//create command object to get language settings
				SqlCommand command = conn.CreateCommand() ;
				command.CommandText = strSQL ;
				command.Parameters.AddWithValue("@fileCode", (object)strCulture ?? "");
				dr = command.ExecuteReader() ;

				while(dr.Read())
				{
					strLanguageCode = dr["KF_LANG_CODE"].ToString();
				}

				return 0 ;
			}
			catch (SqlException sqlerr )
			{
				Logger.GetInstance().Log(sqlerr.Message,  "GetLanguage", "DBGlobals");
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log(inner.Message, "GetLanguage", "DBGlobals");
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number ;
			}
			catch (Exception appException )
			{
				Logger.GetInstance().Log(appException.Message, "GetLanguage", "DBGlobals");
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log(inner.Message, "GetLanguage", "DBGlobals");
					inner = inner.InnerException ;
				}

				return -1 ;
			}
			finally
			{
				if ( dr != null ) dr.Close() ;
			}

		}	

		/// <summary>
		/// Splits a "Surname,Forename" string at commas and returns the KF_DRV_ID_NO of the first
		/// driver with exactly that surname and forename, or "" when none matches.
		/// </summary>
		public int GetDriverCode(string strDriverName, ref string strDriverCode)
		{
			DataSet ds  = null;
			try
			{
				ds  = new DataSet();
				// There is room for exactly two tokens. Three or more comma-separated parts
				// overrun the array, and the method returns -1. A single token leaves the forename
				// null, which is then sent as an empty string.
				string[] arDriver = new string[2];
				int iCount = 0;

				StringTokenizer tknDriver = new StringTokenizer(strDriverName, new char[] { ',' });
				foreach(string strToken in tknDriver)
				{
					arDriver[iCount++] = strToken;
				}

				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				string strSQL = "SELECT KF_DRV_ID_NO FROM KT_DRIVER WHERE KF_SUR_NM=@surName AND KF_FOR_NM=@foreName";

				SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, conn);
				sqlDA.SelectCommand.Parameters.AddWithValue("@surName", (object)arDriver[0] ?? "");
				sqlDA.SelectCommand.Parameters.AddWithValue("@foreName", (object)arDriver[1] ?? "");
				sqlDA.Fill(ds, "KT_DRIVER") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_DRIVER");
				sqlDA.Dispose();
				
				if(ds.Tables["KT_DRIVER"].Rows.Count > 0)
				{
					// Column 0 is KF_DRV_ID_NO, the only selected column, not KF_DRV_CODE.
					strDriverCode = Convert.ToString(ds.Tables["KT_DRIVER"].Rows[0][0]);
				}
				else
					strDriverCode = "";

				return 0 ;
			}
			catch (SqlException  sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetDriverCode", "DBGlobals" ) ;
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetDriverCode", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number;
			}
			catch (Exception appException)
			{
				Logger.GetInstance().Log( appException.Message, "GetDriverCode", "DBGlobals" ) ;
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetDriverCode", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}

				return -1 ;
			}
			finally
			{
				if ( ds != null) ds.Dispose();
			}
		}

		/// <summary>
		/// Finds KF_DRV_CODE for a driver by id number, surname and forename, placing each into N''
		/// literals after doubling single quotes. All three arguments must be non-null, because
		/// Replace runs before any check and a null makes the method return -1.
		/// </summary>
		public int GetDriverCode(string strDriverId, string strSurName, string strForeName, ref string strDriverCode)
		{
			DataSet ds  = null;
			try
			{
				ds  = new DataSet();

				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				string strSQL = null;

				//replace ' with '' for SQL query
				strDriverId = strDriverId.Replace("'","''");
				strSurName = strSurName.Replace("'","''");
				strForeName = strForeName.Replace("'","''");

				// A blank id (empty or only spaces) matches drivers whose stored id is NULL or
				// empty. Otherwise the trimmed stored id must equal the id as passed.
				if(strDriverId == null || strDriverId.Trim().Length == 0)
					strSQL = "SELECT KF_DRV_CODE FROM KT_DRIVER WHERE (KF_DRV_ID_NO IS NULL OR KF_DRV_ID_NO = '') AND ltrim(rtrim(KF_SUR_NM))=N'"+ strSurName.Trim() + "' AND ltrim(rtrim(KF_FOR_NM))=N'"+ strForeName + "'";
				else
					strSQL = "SELECT KF_DRV_CODE FROM KT_DRIVER WHERE ltrim(rtrim(KF_DRV_ID_NO))=N'"+ strDriverId + "' AND ltrim(rtrim(KF_SUR_NM))=N'"+ strSurName.Trim() + "' AND ltrim(rtrim(KF_FOR_NM))=N'"+ strForeName + "'";
				
				SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, conn);
				sqlDA.Fill(ds, "KT_DRIVER") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_DRIVER");
				sqlDA.Dispose();
				
				if(ds.Tables["KT_DRIVER"].Rows.Count > 0)
				{
					strDriverCode = Convert.ToString(ds.Tables["KT_DRIVER"].Rows[0][0]);
				}
				else
					strDriverCode = "";

				return 0 ;
			}
			catch (SqlException  sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetDriverCode", "DBGlobals" ) ;
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetDriverCode", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number;
			}
			catch (Exception appException)
			{
				Logger.GetInstance().Log( appException.Message, "GetDriverCode", "DBGlobals" ) ;
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetDriverCode", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}

				return -1 ;
			}
			finally
			{
				if ( ds != null) ds.Dispose();
			}
		}
		

		/// <summary>
		/// Loads every KF_PARAM_NAME/KF_PARAM_VALUE pair stored for an operator into a new
		/// Hashtable. The table is created before the try, so the caller gets a table, possibly
		/// only partly filled, even when -1 is returned.
		/// </summary>
		public int GetSessionInfo(string strOperCode, ref Hashtable arrSessionInfo)
		{
			SqlConnection conn = null;
			SqlCommand cmd = null;
			SqlDataReader dr = null;
			arrSessionInfo = new Hashtable();

			try
			{
				//get the connection from pool
				conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

				string strSQL = @"SELECT KF_PARAM_NAME, KF_PARAM_VALUE FROM KT_SESSION_INFO WHERE KF_OPER_CODE=@operCode";

				//create command object
				cmd = conn.CreateCommand();
				cmd.CommandText = strSQL;
				cmd.Parameters.AddWithValue("@operCode", strOperCode);
				dr = cmd.ExecuteReader();
				
				// Rows with a NULL name are skipped, and NULL values become "". Hashtable.Add
				// throws on a repeated key, so two rows with the same parameter name make the
				// whole call return -1.
				while(dr.Read())
				{
					object objValue = dr["KF_PARAM_NAME"];
					if ( objValue != System.DBNull.Value )
					{
						string strParamName = Convert.ToString( objValue );					
						objValue = dr["KF_PARAM_VALUE"];
						string strParamValue = null;
						if ( objValue != System.DBNull.Value )
							strParamValue = Convert.ToString( objValue );					
						else
						{
							strParamValue = "";
						}
						arrSessionInfo.Add(strParamName, strParamValue);
					}
				}
				// A missing or blank EvaluationMonth becomes the current month, written as month
				// name, comma, space and year, the form that MonthYearToDate reads.
				if(arrSessionInfo["EvaluationMonth"]==null || arrSessionInfo["EvaluationMonth"].ToString().Trim().Length == 0)
				{
					arrSessionInfo["EvaluationMonth"]=CommonFunctions.GetMonthName(DateTime.Now.Month) + ", " + DateTime.Now.Year;
				}
				// The value is parsed only as a test. If MonthYearToDate throws, the value is
				// replaced with the current month, so later readers such as GetDriverListTach find
				// a parseable month.
				try
				{
					DateTime curDate = CommonFunctions.MonthYearToDate(arrSessionInfo["EvaluationMonth"].ToString());
				} 
				catch(Exception  ex ) 
				{
					arrSessionInfo["EvaluationMonth"]=CommonFunctions.GetMonthName(DateTime.Now.Month) + ", " + DateTime.Now.Year;
				
				}
				return 0 ;
			}
			catch (Exception appException )
			{
				// Only the top-level message is logged, and SQL errors are not told apart from
				// others: every failure returns -1.
				Logger.GetInstance().Log(appException.Message, "GetSessionInfo", "DBGlobals");
				return -1 ;
			}
			finally
			{
				if ( dr != null ) dr.Close() ;
				if ( cmd != null ) cmd.Dispose() ;
			}
		}

		/// <summary>
		/// Maps each KF_SUBFEATURE_KEY in KT_MODULE_SUBFEATURES to its help topic, skipping rows
		/// whose key is NULL. Returns 0, or -1 on any exception.
		/// </summary>
		public int GetHelpTopics(ref Hashtable arrHelpTopics)
		{
			SqlConnection conn = null;
			SqlCommand cmd = null;
			SqlDataReader dr = null;
			arrHelpTopics = new Hashtable();

			try
			{
				//get the connection from pool
				conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

				string strSQL = @"SELECT KF_SUBFEATURE_KEY,KF_HELP_TOPIC FROM KT_MODULE_SUBFEATURES";
		
				//create command object
				cmd = conn.CreateCommand();
				cmd.CommandText = strSQL;
				dr = cmd.ExecuteReader();
				
				while(dr.Read())
				{
					object objValue = dr["KF_SUBFEATURE_KEY"];
					if ( objValue != System.DBNull.Value )
					{
						string strKey = Convert.ToString( objValue );					
						objValue = dr["KF_HELP_TOPIC"];
						string strHelpTopic = null;
						if ( objValue != System.DBNull.Value )
							strHelpTopic = Convert.ToString( objValue );					
						else
						{
							// A NULL topic is stored as "1", so every loaded key has a topic
							// string.
							strHelpTopic = "1";
						}
						arrHelpTopics.Add(strKey, strHelpTopic);
					}
				}
                // A fixed entry is added after the database rows. If a row already used this key,
                // Add throws and the method returns -1 with the table partly filled.
                arrHelpTopics.Add("UUS", "36");
				return 0 ;
			}
			catch (Exception appException )
			{
				Logger.GetInstance().Log(appException.Message, "GetHelpTopics", "DBGlobals");
				return -1 ;
			}
			finally
			{
				if ( dr != null ) dr.Close() ;
				if ( cmd != null ) cmd.Dispose() ;
			}
		}

		/// <summary>
		/// Writes back values only for parameters that already have a stored row for the operator.
		/// Keys in arrSessionInfo with no stored row are ignored, whereas SaveGlobalSessionInfo
		/// inserts them. Returns 0, or -1 on any exception.
		/// </summary>
		public int SaveSessionInfo(string strOperCode, Hashtable arrSessionInfo)
		{
			SqlConnection conn = null;
			SqlDataAdapter sqlDA = null;
			DataSet ds = null;
			DataTable dt = null;
			DataRow dr = null;
			try
			{
				conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				ds = new DataSet();
				string strSQL = "SELECT * FROM KT_SESSION_INFO WHERE KF_OPER_CODE=@operCode";
				sqlDA = new SqlDataAdapter(strSQL, conn);
				sqlDA.SelectCommand.Parameters.AddWithValue("@operCode", strOperCode);
				sqlDA.Fill(ds, "KT_SESSION_INFO") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_SESSION_INFO");

				DataColumn[] keys = new DataColumn[1];
				object[] keyValues = new object[1];
				dt = ds.Tables["KT_SESSION_INFO"];
				// Making KF_PARAM_NAME the in-memory primary key is what lets Rows.Find look up a
				// row by parameter name. If the operator has repeated names, setting the key
				// throws, giving -1.
				keys[0] = dt.Columns["KF_PARAM_NAME"];
				dt.PrimaryKey = keys;

				foreach (DictionaryEntry de in arrSessionInfo)
				{
					keyValues[0] = de.Key;
					dr = dt.Rows.Find(keyValues);
					if ( dr != null )
					{
						dr.BeginEdit();
						// Convert.ToString turns a null value into "", so NULL is never written to
						// an existing parameter.
						dr["KF_PARAM_VALUE"] = Convert.ToString(de.Value);
						dr.EndEdit();
					}
				}
				if ( sqlDA != null )
				{
					// The command builder derives the UPDATE from the SELECT *, which needs a
					// primary key or unique column of KT_SESSION_INFO in the result. Only the rows
					// the loop edited are sent.
					SqlCommandBuilder sqlCB = new SqlCommandBuilder(sqlDA);
					sqlDA.Update(ds, "KT_SESSION_INFO");
					sqlCB.Dispose();
				}
				return 0 ;
			}
			catch (Exception appException )
			{
				Logger.GetInstance().Log(appException.Message, "SaveSessionInfo", "DBGlobals");
				return -1 ;
			}
			finally
			{
				if(ds != null) ds.Dispose();
			}
		}
		/// <summary>
		/// Loads the parameter pairs stored for a host from KT_GLOBAL_SESSION_INFO. NULL names are
		/// skipped and repeated names cause -1 as in GetSessionInfo, but there is no
		/// EvaluationMonth fix-up. Errors are logged under the label GetSessionInfo.
		/// </summary>
		public int GetGlobalSessionInfo(string strHost, ref Hashtable arrSessionInfo)
		{
			SqlConnection conn = null;
			SqlCommand cmd = null;
			SqlDataReader dr = null;
			arrSessionInfo = new Hashtable();
			
			try
			{
				//get the connection from pool
				conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				string strSQL = @"SELECT KF_PARAM_NAME, KF_PARAM_VALUE FROM KT_GLOBAL_SESSION_INFO WHERE upper(ltrim(rtrim(KF_HOST_ADDR)))=upper(@host)";
				//create command object
				cmd = conn.CreateCommand();
				cmd.CommandText = strSQL;
				// strHost.Trim() throws on null, which ends in -1 with an empty table. The SQL
				// trims and upper-cases the stored host and upper-cases the parameter, so matching
				// ignores case and surrounding spaces.
				cmd.Parameters.AddWithValue("@host", strHost.Trim());
				dr = cmd.ExecuteReader();
				
				while(dr.Read())
				{
					object objValue = dr["KF_PARAM_NAME"];
					if ( objValue != System.DBNull.Value )
					{
						string strParamName = Convert.ToString( objValue );					
						objValue = dr["KF_PARAM_VALUE"];
						string strParamValue = null;
						if ( objValue != System.DBNull.Value )
							strParamValue = Convert.ToString( objValue );					
						else
						{
							strParamValue = "";
						}
						arrSessionInfo.Add(strParamName, strParamValue);
					}
				}
				return 0 ;
			}
			catch (Exception appException )
			{
				Logger.GetInstance().Log(appException.Message, "GetSessionInfo", "DBGlobals");
				return -1 ;
			}
			finally
			{
				if ( dr != null ) dr.Close() ;
				if ( cmd != null ) cmd.Dispose() ;
			}
		}

		/// <summary>
		/// Updates or inserts one KT_GLOBAL_SESSION_INFO row per entry for the host, then saves the
		/// grid column widths held in Globals.dsGridColumnDetails. Returns 0 even when the width
		/// save fails; that failure is only logged.
		/// </summary>
		public int SaveGlobalSessionInfo(string strHost, Hashtable arrSessionInfo)
		{
			SqlConnection conn = null;
			SqlDataAdapter sqlDA = null;
			DataSet ds = null;
			DataTable dt = null;
			DataRow dr = null;
			try
			{
				conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				ds = new DataSet();
				string strSQL = "SELECT * FROM KT_GLOBAL_SESSION_INFO WHERE upper(ltrim(rtrim(KF_HOST_ADDR)))=upper(@host)";
				sqlDA = new SqlDataAdapter(strSQL, conn);
				sqlDA.SelectCommand.Parameters.AddWithValue("@host", strHost.Trim());
				sqlDA.Fill(ds, "KT_GLOBAL_SESSION_INFO") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_GLOBAL_SESSION_INFO");

				DataColumn[] keys = new DataColumn[1];
				object[] keyValues = new object[1];
				dt = ds.Tables["KT_GLOBAL_SESSION_INFO"];
				keys[0] = dt.Columns["KF_PARAM_NAME"];
				dt.PrimaryKey = keys;

				foreach (DictionaryEntry de in arrSessionInfo)
				{
					keyValues[0] = de.Key;
					dr = dt.Rows.Find(keyValues);
					if ( dr != null )
					{
						dr.BeginEdit();
						dr["KF_PARAM_VALUE"] = Convert.ToString(de.Value);
						dr.EndEdit();
					}
					else
					{
						// A parameter with no stored row is added as a new row, so after a
						// successful save every key of arrSessionInfo exists for this host.
						dr = dt.NewRow();
						dr.BeginEdit();
						// The host is stored as given, not trimmed. The trimmed comparison in the
						// SELECT still finds it on the next load.
						dr["KF_HOST_ADDR"] = strHost;
						dr["KF_PARAM_NAME"] = Convert.ToString(de.Key);
						dr["KF_PARAM_VALUE"] = Convert.ToString(de.Value);
						// New rows are stamped with the current operator and the local time.
						dr["KF_UPDATE_USER"] = Globals.OperCode;
						dr["KF_UPDATE_DATE"] = System.DateTime.Now;
						dr.EndEdit();
						dt.Rows.Add(dr);
					}
				}
				if ( sqlDA != null )
				{
					// Added rows become INSERTs and edited rows become UPDATEs. The builder needs
					// the key columns of KT_GLOBAL_SESSION_INFO in the SELECT * to produce them.
					SqlCommandBuilder sqlCB = new SqlCommandBuilder(sqlDA);
					sqlDA.Update(ds, "KT_GLOBAL_SESSION_INFO");
					sqlCB.Dispose();
				}

                // Save the grid column details.
                System.Data.DataSet gridDetails = Globals.dsGridColumnDetails;
                // Runs after the session rows have been written, so a failure here does not undo
                // them. SaveGridColunmDetails catches its own exceptions and reports them as -1.
                if (this.SaveGridColunmDetails(ref gridDetails) == -1)
                    Logger.GetInstance().Log("Error : Unable to save Grid Columns width.", "GetSessionInfo", "DBGlobals");

				return 0 ;
			}
			catch (Exception appException )
			{
				Logger.GetInstance().Log(appException.Message, "GetSessionInfo", "DBGlobals");
				return -1 ;
			}
			finally
			{
				if(ds != null) ds.Dispose();
			}
		}

		/// <summary>
		/// Overload that preselects from the session's Site value.
		/// </summary>
		public static  string FillSiteCombo(ComboBox cboSiteList, ref DataSet ds)
		{
			return FillSiteCombo( null, cboSiteList, ref ds);
		}
		/// <summary>
		/// Fills the combo with the visible sites and selects one. Returns the chosen site code,
		/// also stored in session key Site, or "" when there are no sites. On a load failure or any
		/// exception it returns null, and on a load failure ds is also set to null.
		/// </summary>
		public static  string FillSiteCombo(string strInSiteCode, ComboBox cboSiteList, ref DataSet ds)
		{
			try
			{
				// Clears earlier items first, so a second call rebuilds the list instead of
				// appending to it.
				cboSiteList.Items.Clear();

                string siteSortingOption = Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]).Trim();
				

				DataView dvwSites = null;

				

				DBGlobals dbGlobObj = new DBGlobals();
				// GetSiteList replaces ds with a new DataSet, which the caller keeps and later
				// passes to GetSelectedSiteCode.
				int i = dbGlobObj.GetSiteList(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.AccountId,ref ds);
				if(i != 0 || ds == null)
				{
					ds = null;
					return null;
				}

				dvwSites  = ds.Tables["KT_SITES"].DefaultView;

				// Walks the default view, which has no sort or filter here, so view row j is table
				// row j and combo index j maps to table row j, as GetSelectedSiteCode expects.
				// Example with the city option: city CityA and site id 12 give the entry "CityA,
				// 12"; a NULL id gives "CityA, ".
				for(int j=0;j<dvwSites.Count;j++)
				{
					string strId = "";
					if(ds.Tables["KT_SITES"].Rows[j]["KF_SITE_ID"]  != System.DBNull.Value)
						strId = Convert.ToString(ds.Tables["KT_SITES"].Rows[j]["KF_SITE_ID"]);
					
					// An option string that matches none of the three branches adds nothing and
					// leaves the combo empty.
					if(siteSortingOption.Equals("City,Site Code order by city"))
					{
						cboSiteList.Items.Add(Convert.ToString(dvwSites[j]["KF_CITY"])+", "+strId);
					}
                    else if (siteSortingOption.Equals("Site Name, Site code order by site name"))
					{
						cboSiteList.Items.Add(Convert.ToString(dvwSites[j]["KF_SITE_NAME"])+", "+strId);
					}
                    else if (siteSortingOption.Equals("Site code order by site code"))
					{
						cboSiteList.Items.Add(strId);
					}
				}

				string strSelSiteCode = strInSiteCode;
				// Without an explicit code, the non-blank session Site value is used.
				if (((strSelSiteCode == null) || strSelSiteCode.Trim().Length == 0) && Globals.GetInstance().SessionInfo["Site"] != null )
				{
					if(Convert.ToString(Globals.GetInstance().SessionInfo["Site"]).Trim().Length > 0)
					{
						strSelSiteCode = Convert.ToString(Globals.GetInstance().SessionInfo["Site"]);
					}
				}

				// Only a numeric code is looked up; anything else falls through to the first-entry
				// fallback below.
				if (strSelSiteCode != null && strSelSiteCode.Trim().Length > 0 && Common.Validator.CheckNumeric(strSelSiteCode))
				{
					DataTable dtSites = ds.Tables["KT_SITES"];
					DataColumn [] keys = new DataColumn[1];
					keys[0] = dtSites.Columns["KF_SITE_CODE"];
					object[] keyValues = new object[1];
					keyValues[0] = Convert.ToString(strSelSiteCode);
					// Making KF_SITE_CODE the primary key lets Find locate the row. If site codes
					// repeat, setting the key throws and the outer catch returns null.
					dtSites.PrimaryKey = keys;
					DataRow dr = dtSites.Rows.Find(keyValues);
					
					if(dr != null)
					{
						// Rebuilds the same text the loop put into the combo, so FindString can
						// find the entry. FindString returns the first item that begins with this
						// text, or -1.
						string strVal= "";
						if(siteSortingOption.Equals("City,Site Code order by city"))
						{
							strVal = Convert.ToString(dr["KF_CITY"])+", ";
							if(dr["KF_SITE_ID"] != System.DBNull.Value)
								strVal += Convert.ToString(dr["KF_SITE_ID"]);
						}
                        else if (siteSortingOption.Equals("Site Name, Site code order by site name"))
						{
							strVal = Convert.ToString(dr["KF_SITE_NAME"])+", ";
							if(dr["KF_SITE_ID"] != System.DBNull.Value)
								strVal += Convert.ToString(dr["KF_SITE_ID"]);
						}
                        else if (siteSortingOption.Equals("Site code order by site code"))
						{
							if(dr["KF_SITE_ID"] != System.DBNull.Value)
								strVal +=Convert.ToString(dr["KF_SITE_ID"]);
						}
						int nSelIndex = cboSiteList.FindString(strVal);
						try
						{
							// Setting -1 clears the selection; the empty catch swallows any error
							// from SelectedIndex.
							cboSiteList.SelectedIndex = nSelIndex;
						}
						
						catch
						{}
					}
					else
					{
						// A numeric code that is not among the listed sites is dropped, so the
						// fallback below selects the first site.
						strSelSiteCode = null;
					}
				}
				else
				{
					strSelSiteCode = null;
				}

				// The fallback selects the first entry and is skipped when the combo is empty, in
				// which case the returned code becomes "".
				if (((strSelSiteCode == null) || strSelSiteCode.Trim().Length == 0) && cboSiteList.Items.Count > 0  )
				{
					try
					{
						cboSiteList.SelectedIndex = 0;
					}
					catch
					{}
					// Takes the code from view row 0, which is combo entry 0 because both follow
					// table order.
					strSelSiteCode = Convert.ToString(dvwSites[0]["KF_SITE_CODE"]);
				}
				//Tooltip to show the full name inside combo box
				if(cboSiteList.Text != null && cboSiteList.Text.Trim().Length > 0)
				{				
					// A new ToolTip is created on each call to show the selected text in full.
					ToolTip ttip = new ToolTip() ;	
					ttip.SetToolTip(cboSiteList, cboSiteList.Text);
				}
				if(strSelSiteCode ==null )
					strSelSiteCode = "";
				// Overwrites the session value, so later calls without an explicit code preselect
				// this site.
				Globals.GetInstance().SessionInfo["Site"] = strSelSiteCode;
				return strSelSiteCode;
			}
			catch(Exception exc)
			{
				Logger.GetInstance().Log("Exception: " + exc.Message, "FillSiteCombo", "DBGlobals");
				return null;
			}
		}

		/// <summary>
		/// Returns the KF_SITE_CODE of the table row at the combo's selected index, or "" when
		/// nothing is selected. ds must be the DataSet that FillSiteCombo filled for this combo.
		/// Only IndexOutOfRangeException is caught; others, such as from a null ds, reach the
		/// caller.
		/// </summary>
		public static string GetSelectedSiteCode(ComboBox cboSiteList, DataSet ds)
		{
			string strSiteCode  = "";
			try
			{
				if(cboSiteList.SelectedIndex < 0)
				{
					return "";
				}
                strSiteCode = Convert.ToString(ds.Tables["KT_SITES"].Rows[cboSiteList.SelectedIndex]["KF_SITE_CODE"]);
                // The session value is updated only when the Site key already exists.
                if (Globals.GetInstance().SessionInfo["Site"] != null)
                {
                    Globals.GetInstance().SessionInfo["Site"] = strSiteCode;
                }
                //Tooltip to show the full name inside combo box
                if (cboSiteList.Text != null && cboSiteList.Text.Trim().Length > 0)
                {
                    ToolTip ttip = new ToolTip();
                    ttip.SetToolTip(cboSiteList, cboSiteList.Text);
                }

				return strSiteCode;
			}
            catch (IndexOutOfRangeException)
            {
                // The string "-1" signals a selected index beyond the table's rows.
                return "-1";
            }
			
		}

		/// <summary>
		/// Overload that preselects from the session's Driver value.
		/// </summary>
		public static string FillDriverCombo(ComboBox cboDriverList, string strInSiteCode, ref DataSet ds)
		{
			return FillDriverCombo( null, cboDriverList, strInSiteCode, ref ds);
		}
		/// <summary>
		/// Uses the same selection flow as FillSiteCombo, here for drivers. Returns a KF_DRV_CODE,
		/// stores it in session key Driver, and returns null on failure.
		/// </summary>
		public static string FillDriverCombo(string strInDrvCode, ComboBox cboDriverList, string strInSiteCode, ref DataSet ds)
		{
			try
			{
				cboDriverList.Items.Clear();

                string drvName = Convert.ToString(Globals.GetInstance().Settings["DriverReferenceName"]).Trim();
				

				DataView dvwDrv = null;

				

				DBGlobals dbGlobObj = new DBGlobals();
				// Uses GetDriverListTach, so only drivers employed during the session's evaluation
				// month appear, not the full list from GetDriverList.
				int i = dbGlobObj.GetDriverListTach(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.AccountId, strInSiteCode, ref ds);

				if(i != 0 || ds == null)
				{
					ds = null;
					return null;
				}

				dvwDrv  = ds.Tables["KT_DRIVER"].DefaultView;
				
				for(int j=0;j<dvwDrv.Count;j++)
				{
					string strDrvId = "";
					string strDrvFName = "";
					if(dvwDrv[j]["KF_DRV_ID_NO"]  != System.DBNull.Value)
						strDrvId = Convert.ToString(dvwDrv[j]["KF_DRV_ID_NO"]);
					if(dvwDrv[j]["KF_FOR_NM"]  != System.DBNull.Value)
						strDrvFName = Convert.ToString(dvwDrv[j]["KF_FOR_NM"]);

					// Example with the reference option: id 7, surname S and forename F give "7,
					// S, F"; with the name option they give "S, F, 7". A NULL id or forename
					// becomes an empty part, and an unrecognised option adds no items.
					if(drvName.Equals("Driver Code,Surname forename Order by reference"))
						cboDriverList.Items.Add(strDrvId+", "+Convert.ToString(dvwDrv[j]["KF_SUR_NM"])+", "+strDrvFName);
					else if(drvName.Equals("Name,Driver Code  Order By Surname, Forname"))
						cboDriverList.Items.Add(Convert.ToString(dvwDrv[j]["KF_SUR_NM"])+", "+strDrvFName+", "+strDrvId);
				}

				string strDrvCode = strInDrvCode;
				if (((strDrvCode == null) || strDrvCode.Trim().Length == 0) && Globals.GetInstance().SessionInfo["Driver"] != null )
				{
					if(Convert.ToString(Globals.GetInstance().SessionInfo["Driver"]).Trim().Length > 0)
					{
						strDrvCode = Convert.ToString(Globals.GetInstance().SessionInfo["Driver"]);
					}
				}

				if (strDrvCode != null && strDrvCode.Trim().Length > 0 && Common.Validator.CheckNumeric(strDrvCode))
				{
					DataTable dtDrv = ds.Tables["KT_DRIVER"];
					DataColumn [] keys = new DataColumn[1];
					keys[0] = dtDrv.Columns["KF_DRV_CODE"];
					object[] keyValues = new object[1];
					keyValues[0] = Convert.ToString(strDrvCode);
					dtDrv.PrimaryKey = keys;
					DataRow dr = dtDrv.Rows.Find(keyValues);
					
					if(dr != null)
					{
						string strVal= "";
						// Must build the text exactly as the loop did so FindString can find the
						// entry; a NULL id gives a leading ", ".
						if(drvName.Equals("Driver Code,Surname forename Order by reference"))
						{
							if(dr["KF_DRV_ID_NO"] != System.DBNull.Value)
								strVal = Convert.ToString(dr["KF_DRV_ID_NO"])+", ";
							else
								strVal = ", ";
							strVal = strVal + Convert.ToString(dr["KF_SUR_NM"])+", "+Convert.ToString(dr["KF_FOR_NM"]);
						}
						else if(drvName.Equals("Name,Driver Code  Order By Surname, Forname"))
						{
							strVal = Convert.ToString(dr["KF_SUR_NM"])+", "+Convert.ToString(dr["KF_FOR_NM"])+", ";
							if(dr["KF_DRV_ID_NO"] != System.DBNull.Value)
								strVal += Convert.ToString(dr["KF_DRV_ID_NO"]);
						}
						int nSelIndex = cboDriverList.FindString(strVal);
						try
						{
							cboDriverList.SelectedIndex = nSelIndex;
						}
						
						catch
						{}
					}
					else
					{
						strDrvCode = null;
					}
				}
				else
				{
					strDrvCode = null;
				}

				// When no valid code was found, the first entry is selected and the code of the
				// first view row is used.
				if (((strDrvCode == null) || strDrvCode.Trim().Length == 0) && cboDriverList.Items.Count > 0  )
				{
					try
					{
						cboDriverList.SelectedIndex = 0;
					}
					catch
					{
					}
					strDrvCode = Convert.ToString(dvwDrv[0]["KF_DRV_CODE"]);
				}
				//Tooltip to show the full name inside combo box
				if(cboDriverList.Text != null && cboDriverList.Text.Trim().Length > 0)
				{				
					ToolTip ttip = new ToolTip() ;	
					ttip.SetToolTip(cboDriverList, cboDriverList.Text);
				}

				if(strDrvCode ==null )
					strDrvCode = "";
				// Overwrites any earlier session value, with "" when no driver is listed.
				Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().SessionInfo["Driver"] = strDrvCode;
				return strDrvCode;
			}
			catch(Exception exc)
			{
				Logger.GetInstance().Log("Exception: " + exc.Message, "FillDriverCombo", "DBGlobals");
				return null;
			}
		}

		/// <summary>
		/// Maps the combo's selected index to the KT_DRIVER row with the same number, which relies
		/// on FillDriverCombo adding one item per row in table order. Returns "" when nothing is
		/// selected. There is no exception handling: an index past the rows throws to the caller.
		/// </summary>
		public static string GetSelectedDriverCode(ComboBox cboDriverList, DataSet ds)
		{
			if(cboDriverList.SelectedIndex < 0)
			{
				return "";
			}
			string strDriverCode  = Convert.ToString(ds.Tables["KT_DRIVER"].Rows[cboDriverList.SelectedIndex]["KF_DRV_CODE"]);
			if(Globals.GetInstance().SessionInfo["Driver"] != null )
			{
				Globals.GetInstance().SessionInfo["Driver"] = strDriverCode;
			}
			//Tooltip to show the full name inside combo box
			if(cboDriverList.Text != null && cboDriverList.Text.Trim().Length > 0)
			{				
				ToolTip ttip = new ToolTip() ;	
				ttip.SetToolTip(cboDriverList, cboDriverList.Text);
			}

			return strDriverCode;
		}

		/// <summary>
		/// Overload that preselects from the session's Vehicle value.
		/// </summary>
		public static string FillVehicleCombo(ComboBox cboVehicleList, ref DataSet ds,string strSite)
		{
			return FillVehicleCombo( null, cboVehicleList, ref ds,strSite);
		}
		/// <summary>
		/// Fills the combo with the vehicles of one site, preceded by a blank entry when there is
		/// at least one. Returns the chosen KF_VEH_CODE, also stored in session key Vehicle, or
		/// null on failure.
		/// </summary>
		public static string FillVehicleCombo(string strInVehCode, ComboBox cboVehicleList, ref DataSet ds,string strSite)
		{
			try
			{
				cboVehicleList.Items.Clear();

                string vehRegnoDisplay = Convert.ToString(Globals.GetInstance().Settings["VehicleRegistrationDisplay"]).Trim();
				DataView dvwVeh = null;

				DBGlobals dbGlobObj = new DBGlobals();
				int i = dbGlobObj.GetVehicleList(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.AccountId,ref ds,strSite);
				if(i != 0 || ds == null)
				{
					ds = null;
					return null;
				}

				dvwVeh  = ds.Tables["KT_VEHICLE"].DefaultView;

				// The blank entry shifts every vehicle down by one: combo index N is table row
				// N-1, which GetSelectedVehicleCode undoes.
				if(dvwVeh.Count > 0)
					cboVehicleList.Items.Add("");

				for(int j=0;j<dvwVeh.Count;j++)
				{
					string strVehId = "";
					if(dvwVeh[j]["KF_VEH_ID_NO"]  != System.DBNull.Value)
						strVehId = Convert.ToString(dvwVeh[j]["KF_VEH_ID_NO"]);
				
					// Example: registration R1 with id 4 gives "R1" under the mark option and "4,
					// R1" under the code option.
					if(vehRegnoDisplay.Equals("Registration Mark,Order by Registration Mark"))
						cboVehicleList.Items.Add((Convert.ToString(dvwVeh[j]["KF_VEH_REG_NO"])));
					else if(vehRegnoDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
						cboVehicleList.Items.Add((strVehId+", "+Convert.ToString(dvwVeh[j]["KF_VEH_REG_NO"])));
				}

				string strSelVehCode = strInVehCode;
				if (((strSelVehCode == null) || strSelVehCode.Trim().Length == 0) && Globals.GetInstance().SessionInfo["Vehicle"] != null )
				{
					if(Convert.ToString(Globals.GetInstance().SessionInfo["Vehicle"]).Trim().Length > 0)
					{
						strSelVehCode = Convert.ToString(Globals.GetInstance().SessionInfo["Vehicle"]);
					}
				}

				// Vehicle codes go through the same numeric check and primary-key lookup as sites,
				// with KF_VEH_CODE as the key.
				if (strSelVehCode != null && strSelVehCode.Trim().Length > 0 && Common.Validator.CheckNumeric(strSelVehCode))
				{
					DataTable dtVeh = ds.Tables["KT_VEHICLE"];
					DataColumn [] keys = new DataColumn[1];
					keys[0] = dtVeh.Columns["KF_VEH_CODE"];
					object[] keyValues = new object[1];
					keyValues[0] = Convert.ToString(strSelVehCode);
					dtVeh.PrimaryKey = keys;
					DataRow dr = dtVeh.Rows.Find(keyValues);
					
					if(dr != null)
					{						
						string strVal= "";
						if(vehRegnoDisplay.Equals("Registration Mark,Order by Registration Mark"))
						{
							strVal = Convert.ToString(dr["KF_VEH_REG_NO"]);
						}
						else if(vehRegnoDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
						{
							if(dr["KF_VEH_ID_NO"] != System.DBNull.Value)
								strVal = Convert.ToString(dr["KF_VEH_ID_NO"])+", ";
							else
								strVal = ", ";
							strVal +=Convert.ToString(dr["KF_VEH_REG_NO"]);
						}
						int nSelIndex = cboVehicleList.FindString(strVal);
						try
						{
							cboVehicleList.SelectedIndex = nSelIndex;
						}
						
						catch
						{}
					}
					else
					{
						strSelVehCode = null;
					}
				}
				else
				{
					strSelVehCode = null;
				}

				// The fallback sets combo entry 0 and records the code of the first vehicle row.
				// With no vehicles the combo is empty and the code becomes "".
				if (((strSelVehCode == null) || strSelVehCode.Trim().Length == 0) && cboVehicleList.Items.Count > 0  )
				{
					try
					{
						cboVehicleList.SelectedIndex = 0;
					}
					catch
					{}
					strSelVehCode = Convert.ToString(dvwVeh[0]["KF_VEH_CODE"]);
				}
				//Tooltip to show the full name inside combo box
				if(cboVehicleList.Text != null && cboVehicleList.Text.Trim().Length > 0)
				{				
					ToolTip ttip = new ToolTip() ;	
					ttip.SetToolTip(cboVehicleList, cboVehicleList.Text);
				}

				if(strSelVehCode ==null )
					strSelVehCode = "";
				Globals.GetInstance().SessionInfo["Vehicle"] = strSelVehCode;
				return strSelVehCode;
			}
			catch(Exception exc)
			{
				Logger.GetInstance().Log("Exception: " + exc.Message, "FillVehicleCombo", "DBGlobals");
				return null;
			}
		}

		/// <summary>
		/// Overload that preselects from the session's Vehicle value.
		/// </summary>
		public static string FillVehicleCombo_SiteCode(ComboBox cboVehicleList, ref DataSet ds,string strSite, int Code)
		{
			return FillVehicleCombo_SiteCode( null, cboVehicleList, ref ds,strSite,Code);
		}
		/// <summary>
		/// Works like FillVehicleCombo, but the site is identified by the value that Code says to
		/// match, as handled by GetVehicleList_SiteCode.
		/// </summary>
		public static string FillVehicleCombo_SiteCode(string strInVehCode, ComboBox cboVehicleList, ref DataSet ds,string strSite, int Code)
		{
			try
			{
				cboVehicleList.Items.Clear();

                string vehRegnoDisplay = Convert.ToString(Globals.GetInstance().Settings["VehicleRegistrationDisplay"]).Trim();
				DataView dvwVeh = null;

				DBGlobals dbGlobObj = new DBGlobals();
				// Code is passed through to choose which site column strSite is compared with.
				int i = dbGlobObj.GetVehicleList_SiteCode(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.AccountId,ref ds,strSite,Code);
				if(i != 0 || ds == null)
				{
					ds = null;
					return null;
				}

				dvwVeh  = ds.Tables["KT_VEHICLE"].DefaultView;

				if(dvwVeh.Count > 0)
					cboVehicleList.Items.Add("");

				for(int j=0;j<dvwVeh.Count;j++)
				{
					string strVehId = "";
					if(dvwVeh[j]["KF_VEH_ID_NO"]  != System.DBNull.Value)
						strVehId = Convert.ToString(dvwVeh[j]["KF_VEH_ID_NO"]);
				
					if(vehRegnoDisplay.Equals("Registration Mark,Order by Registration Mark"))
						cboVehicleList.Items.Add((Convert.ToString(dvwVeh[j]["KF_VEH_REG_NO"])));
					else if(vehRegnoDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
						cboVehicleList.Items.Add((strVehId+", "+Convert.ToString(dvwVeh[j]["KF_VEH_REG_NO"])));
				}

				string strSelVehCode = strInVehCode;
				if (((strSelVehCode == null) || strSelVehCode.Trim().Length == 0) && Globals.GetInstance().SessionInfo["Vehicle"] != null )
				{
					if(Convert.ToString(Globals.GetInstance().SessionInfo["Vehicle"]).Trim().Length > 0)
					{
						strSelVehCode = Convert.ToString(Globals.GetInstance().SessionInfo["Vehicle"]);
					}
				}

				if (strSelVehCode != null && strSelVehCode.Trim().Length > 0 && Common.Validator.CheckNumeric(strSelVehCode))
				{
					DataTable dtVeh = ds.Tables["KT_VEHICLE"];
					DataColumn [] keys = new DataColumn[1];
					keys[0] = dtVeh.Columns["KF_VEH_CODE"];
					object[] keyValues = new object[1];
					keyValues[0] = Convert.ToString(strSelVehCode);
					dtVeh.PrimaryKey = keys;
					DataRow dr = dtVeh.Rows.Find(keyValues);
					
					if(dr != null)
					{						
						string strVal= "";
						if(vehRegnoDisplay.Equals("Registration Mark,Order by Registration Mark"))
						{
							strVal = Convert.ToString(dr["KF_VEH_REG_NO"]);
						}
						else if(vehRegnoDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
						{
							if(dr["KF_VEH_ID_NO"] != System.DBNull.Value)
								strVal = Convert.ToString(dr["KF_VEH_ID_NO"])+", ";
							else
								strVal = ", ";
							strVal +=Convert.ToString(dr["KF_VEH_REG_NO"]);
						}
						int nSelIndex = cboVehicleList.FindString(strVal);
						try
						{
							cboVehicleList.SelectedIndex = nSelIndex;
						}
						
						catch
						{}
					}
					else
					{
						strSelVehCode = null;
					}
				}
				else
				{
					strSelVehCode = null;
				}

				if (((strSelVehCode == null) || strSelVehCode.Trim().Length == 0) && cboVehicleList.Items.Count > 0  )
				{
					try
					{
						cboVehicleList.SelectedIndex = 0;
					}
					catch
					{}
					strSelVehCode = Convert.ToString(dvwVeh[0]["KF_VEH_CODE"]);
				}
				//Tooltip to show the full name inside combo box
				if(cboVehicleList.Text != null && cboVehicleList.Text.Trim().Length > 0)
				{				
					ToolTip ttip = new ToolTip() ;	
					ttip.SetToolTip(cboVehicleList, cboVehicleList.Text);
				}

				if(strSelVehCode ==null )
					strSelVehCode = "";
				Globals.GetInstance().SessionInfo["Vehicle"] = strSelVehCode;
				return strSelVehCode;
			}
			catch(Exception exc)
			{
				Logger.GetInstance().Log("Exception: " + exc.Message, "FillVehicleCombo_SiteCode", "DBGlobals");
				return null;
			}
		}


		/// <summary>
		/// Loads vehicles whose site matches strSite on KF_SITE_ID when Code is 1, on KF_SITE_NAME
		/// when Code is 2 and on KF_CITY when Code is 3. Any other Code leaves the SQL empty apart
		/// from a possible ORDER BY, and that failure comes back as a nonzero code.
		/// </summary>
		public int GetVehicleList_SiteCode(string strCompanyId, ref DataSet ds,string strSite, int Code)
		{
			try
			{
				ds  = new DataSet();
				string strSQL = "";
				SqlConnection conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				if(Code==1)
					strSQL = "SELECT KT_VEHICLE.KF_VEH_CODE, KT_VEHICLE.KF_VEH_REG_NO, KT_VEHICLE.KF_VEH_ID_NO FROM KT_VEHICLE,KT_SITES where KT_VEHICLE.KF_SITE_CODE = KT_SITES.KF_SITE_CODE and KT_SITES.KF_SITE_ID =@site";
				else if(Code==2)
					strSQL = "SELECT KT_VEHICLE.KF_VEH_CODE, KT_VEHICLE.KF_VEH_REG_NO, KT_VEHICLE.KF_VEH_ID_NO FROM KT_VEHICLE,KT_SITES where KT_VEHICLE.KF_SITE_CODE = KT_SITES.KF_SITE_CODE and KT_SITES.KF_SITE_NAME =@site";
				else if(Code==3)
					strSQL = "SELECT KT_VEHICLE.KF_VEH_CODE, KT_VEHICLE.KF_VEH_REG_NO, KT_VEHICLE.KF_VEH_ID_NO FROM KT_VEHICLE,KT_SITES where KT_VEHICLE.KF_SITE_CODE = KT_SITES.KF_SITE_CODE and KT_SITES.KF_CITY =@site";

                string vehName = Convert.ToString(Globals.GetInstance().Settings["VehicleRegistrationDisplay"]).Trim();
                if (vehName.Equals("Registration Mark,Order by Registration Mark"))
					strSQL += " ORDER BY KF_VEH_REG_NO ASC";
                else if (vehName.Equals("Vehicle Code, Registration Number Order By Code"))
					strSQL += " ORDER BY KF_VEH_ID_NO ASC";

				SqlDataAdapter sqlDA = new SqlDataAdapter(strSQL, conn);
				// strSite is bound as a parameter in all three queries; null is sent as an empty
				// string.
				sqlDA.SelectCommand.Parameters.AddWithValue("@site", (object)strSite ?? "");
				sqlDA.Fill(ds, "KT_VEHICLE") ;
				sqlDA.FillSchema(ds,System.Data.SchemaType.Source,"KT_VEHICLE");
				sqlDA.Dispose();

				return 0 ;
			}
			catch (SqlException  sqlerr )
			{
				Logger.GetInstance().Log( sqlerr.Message, "GetVehicleList_SiteCode", "DBGlobals" ) ;
				Exception inner = sqlerr.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetVehicleList_SiteCode", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}
     
				return sqlerr.Number;
			}
			catch (Exception appException)
			{
				Logger.GetInstance().Log( appException.Message, "GetVehicleList_SiteCode", "DBGlobals" ) ;
				Exception inner = appException.InnerException ;
				while ( inner != null )
				{
					Logger.GetInstance().Log( inner.Message, "GetVehicleList_SiteCode", "DBGlobals" ) ;
					inner = inner.InnerException ;
				}

				return -1 ;
			}
		
		}


		/// <summary>
		/// Returns "" when nothing or only the blank entry is selected. No exceptions are caught
		/// here.
		/// </summary>
		public static string GetSelectedVehicleCode(ComboBox cboVehicleList, DataSet ds)
		{
			if(cboVehicleList.SelectedIndex < 1)
			{
				return "";
			}
			// The vehicle combo gets a blank first entry whenever the table has rows, so combo
			// index N maps to table row N-1. The blank entry (index 0) is treated as no
			// selection above.
			string strVehCode  = Convert.ToString(ds.Tables["KT_VEHICLE"].Rows[cboVehicleList.SelectedIndex-1]["KF_VEH_CODE"]);
			if(Globals.GetInstance().SessionInfo["Vehicle"] != null )
			{
				Globals.GetInstance().SessionInfo["Vehicle"] = strVehCode;
			}
			//Tooltip to show the full name inside combo box
			if(cboVehicleList.Text != null && cboVehicleList.Text.Trim().Length > 0)
			{				
				ToolTip ttip = new ToolTip() ;	
				ttip.SetToolTip(cboVehicleList, cboVehicleList.Text);
			}

			return strVehCode;
		}
		/// <summary>
		/// Check the environment sitecount validation.
		/// </summary>
		/// <returns> returns 0 if the site count is within the licensed count 
		///           returns -1 if count exceeds the count given for the license.
		/// </returns>
		public int CheckSiteCount()
		{
			// The connection is fetched outside the try, so a failure there reaches the caller
			// instead of returning -4.
			SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
			try
			{
				string strSQL = "select KF_SiteCount from KT_SiteCount";
				SqlCommand sqlcmd = new SqlCommand(strSQL, conn);
				// Reads the site total kept by UpdateSiteCountFromDB and
				// UpdateSiteCountOnCompanyDelete. An empty table gives null, which Convert.ToInt32
				// turns into 0.
				int result = Convert.ToInt32(sqlcmd.ExecuteScalar()); 
				int licensedsites = 0;
				string softwarekey = "";
				// The software key is read only when either company flag is set. Otherwise
				// softwarekey stays "" and the no-key rule below applies.
				if(Globals.GetInstance().CompanyFlag || Globals.GetInstance().CompanyFlagP)
				{
					strSQL = "select KF_SOFTWARE_KEY from KT_MODULE where KF_MODULE_ID = 2";
					sqlcmd = new SqlCommand(strSQL, conn);
					softwarekey = Convert.ToString(sqlcmd.ExecuteScalar());
				}
			
				// Both Close calls act on the same connection, which is closed before the key is
				// decoded.
				conn.Close();
				sqlcmd.Connection.Close();
				// Without a key, only a total below 1 passes and returns 0; any other total
				// returns -2.
				if(softwarekey != "")
				{
					// The key text is Base32-decoded, decompressed and converted from hex. The two
					// characters at offset 20 of the result are parsed as the licensed site count,
					// and any failure along the way returns -4.
					byte[] wcsoftwarekey = Siemens.QUARIREX.Fleet.KISCAN.Common.Base32.FromBase32String(softwarekey);
					string strsoftwarekey = Siemens.QUARIREX.Fleet.KISCAN.Common.EncryptionHandler.Decompress(wcsoftwarekey);
					strsoftwarekey = Siemens.QUARIREX.Fleet.KISCAN.Common.EncryptionHandler.ConvertFromHex(strsoftwarekey);
					string sitecount = strsoftwarekey.Substring(20,2);
					licensedsites = Convert.ToInt32(sitecount);
				}
				else
				{
					if(result < 1)
					{
						return 0;
					}
					else
					{
						return -2;
					}
				}
				// The limit is 1 plus 5 times the licensed count. Example: a count of 2 gives 11,
				// so a total of 10 returns 0 and a total of 11 returns -1.
				if(result < (1 + 5*licensedsites))
					return 0;
				else
					return -1;
			}
			catch(Exception appException)
			{
				// Errors are logged under the class label DBMaster.
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + appException.Message, "CheckSitecount", "DBMaster");
				conn.Close();
				return -4;
				
			}
		}

		/// <summary>
		/// Returns how many more sites fit the licence and sets CompanyLic to the limit. Returns -1
		/// when over the limit, -2 when there is no key but more than one site, and -3 on any
		/// exception. A result of 0 can mean either no key and no sites, or exactly at the limit.
		/// </summary>
		public  int SitesLeft(ref int CompanyLic)
		{
			try
			{
			SqlConnection conn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
			string strSQL = "select KF_SITECOUNT from KT_SITECOUNT";
			SqlCommand sqlcmd = new SqlCommand(strSQL, conn);
			int result = Convert.ToInt32(sqlcmd.ExecuteScalar()); 
			int licensedsites = 0;
			string softwarekey = "";
			if(Globals.GetInstance().CompanyFlag || Globals.GetInstance().CompanyFlagP)
			{
				strSQL = "select KF_SOFTWARE_KEY from KT_MODULE where KF_MODULE_ID = 2";
				sqlcmd = new SqlCommand(strSQL, conn);
				softwarekey = Convert.ToString(sqlcmd.ExecuteScalar());
			}
			if(softwarekey != "" && softwarekey != null)
			{
				byte[] wcsoftwarekey = Siemens.QUARIREX.Fleet.KISCAN.Common.Base32.FromBase32String(softwarekey);
				string strsoftwarekey = Siemens.QUARIREX.Fleet.KISCAN.Common.EncryptionHandler.Decompress(wcsoftwarekey);
				strsoftwarekey = Siemens.QUARIREX.Fleet.KISCAN.Common.EncryptionHandler.ConvertFromHex(strsoftwarekey);
				string sitecount = strsoftwarekey.Substring(20,2);
				licensedsites = Convert.ToInt32(sitecount);
			}
			else
			{
				// With no key, a total of exactly 1 matches neither branch and falls through with
				// licensedsites 0, giving limit 1, CompanyLic 1 and a return value of 0.
				if(result < 1)
				{
					CompanyLic = 1;
					return 0;
				}
				else if(result > 1)
				{
					CompanyLic = 1;
					return -2;
				}
			}
			// Example: a licensed count of 2 gives limit 11; with 8 sites the method returns 3,
			// and with 12 it returns -1.
			CompanyLic = 1 + 5*licensedsites;
			int left = 1 + 5*licensedsites;
			if((left - result) < 0)
				return -1;
			else
				return (left - result);
			}
			catch(Exception appException)
			{
				Logger.GetInstance().Log("Error: " + appException.Message, "SitesLeft", "DBMaster");
				return -3;
			}
		}
		/// <summary>
		/// Update the number of sites in kt_sitecount table.
		/// </summary>
		/// <param name="DBName">contains the company number no.
		/// EX: 00001
		/// if Company nuber 00001 is selected this string will contain compaanydb_00001</param>
		/// <returns>returns 1 on success and -1 on failure</returns>
		public int UpdateSiteCountFromDB(string DBName)
		{
			try
			{
				// Opens a separate connection to database DBName on the admin server to count that
				// company's sites, and closes it once the count is read.
				SqlConnection conn = DBConn.GetInstance().CreateConn(DBConn.m_strAdminDBServer,DBName);

				string strSQL = null;

				strSQL = "select count(*) from KT_Sites";
				SqlCommand sqlcmd = new SqlCommand(strSQL, conn);

				int sitecnt =  Convert.ToInt32(sqlcmd.ExecuteScalar());

				conn.Close();

				SqlConnection conn1 = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

				// Adds the count to KF_SITECOUNT on every row of KT_SITECOUNT, since the statement
				// has no WHERE, and stamps the user code with quotes doubled. The return value is
				// the affected-row count from ExecuteNonQuery: 1 for a single-row table, 0 if the
				// table is empty.
				strSQL = "update KT_SITECOUNT set KF_SITECOUNT = KF_SITECOUNT + " + sitecnt + 
					" , kf_update_user = '" + Globals.UserCode.Replace("'","''") + "', kf_update_date = Convert(datetime,getdate(),103)";
				sqlcmd = new SqlCommand(strSQL, conn1);

				int result =  sqlcmd.ExecuteNonQuery();
				return result;
			}
			catch(Exception appException)
			{
				Logger.GetInstance().Log("Error: " + appException.Message, "UpdateSiteCountFromDB", "DBMaster");
				return -1;
			}
		}
		/// <summary>
		/// Update the sitecount after deletion of a particular company number.
		/// Uses the kt_sites table in that particular company number and updates the total 
		/// number in kt_sitecount table in admin db
		/// </summary>
		/// <param name="DBName">contains the company number no.
		/// EX: 00001
		/// if Company nuber 00001 is selected this string will contain compaanydb_00001</param>
		/// <returns>returns 1 on success and -1 on failure</returns>
		public int UpdateSiteCountOnCompanyDelete(string DBName)
		{
			try
			{
				// Counts the deleted company's sites in its own database and reads the current
				// total from the admin database before updating.
				SqlConnection conn = DBConn.GetInstance().CreateConn(DBConn.m_strAdminDBServer,DBName);

				string strSQL = null;

				strSQL = "select count(*) from KT_Sites";
				SqlCommand sqlcmd = new SqlCommand(strSQL, conn);

				int sitecnt =  Convert.ToInt32(sqlcmd.ExecuteScalar());

				SqlConnection conn1 = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
				strSQL = "select KF_SITECOUNT from KT_SiteCount";
				sqlcmd = new SqlCommand(strSQL, conn1);
				int result = Convert.ToInt32(sqlcmd.ExecuteScalar()); 

				conn.Close();

				// Subtracts the count but never below zero. Example: a total of 7 with 3 sites
				// gives 4; a total of 2 with 3 sites sets 0.
				if((result - sitecnt) >= 0)
				{
					strSQL = "update KT_SITECOUNT set KF_SITECOUNT = KF_SITECOUNT - " + sitecnt + 
						" , kf_update_user = N'" + Globals.UserCode.Replace("'","''") + "', kf_update_date = Convert(datetime,getdate(),103)";
				}
				else
					strSQL = "update KT_SITECOUNT set KF_SITECOUNT = 0 , kf_update_user = N'" + Globals.UserCode.Replace("'","''") + "', kf_update_date = Convert(datetime,getdate(),103)";

				sqlcmd = new SqlCommand(strSQL, conn1);

				int result1 =  sqlcmd.ExecuteNonQuery();
				// Returns the affected-row count, or -1 on any exception.
				return result1;
			}
			catch(Exception appException)
			{
				Logger.GetInstance().Log("Error: " + appException.Message, "UpdateSiteCountOnCompanyDelete", "DBMaster");
				return -1;
			}
		}
        #region Grid column details
        /// <summary>
        /// Get the gridcolumn widht details
        /// </summary>
        /// <param name="dsGridColumnDetails">To get the value</param>
        /// <returns>0 if success , -1 if failure</returns>
        public int GetGridColunmDetails(ref DataSet dsGridColumnDetails)
        {
            SqlConnection conn = null;
            SqlDataAdapter sqlDA = null;
            try
            {
                // Reuses the caller's DataSet when one is given and drops its old tables, so other
                // references to the same object see the reload.
                if (dsGridColumnDetails == null)
                    dsGridColumnDetails = new DataSet();
                else
                    dsGridColumnDetails.Tables.Clear();
                // New tables are created on each call and are added to the DataSet only after both
                // loads succeed.
                System.Data.DataTable dtGridDetails = new DataTable("KT_GRID_DETAILS");
                System.Data.DataTable dtColumnDetails = new DataTable("KT_COLUMN_DETAILS");
                conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Grid definitions are loaded for everyone, but column rows only for the current
                // operator, compared on trimmed codes. A null Globals.OperCode throws at Trim and
                // gives -1.
                string qry = "SELECT KF_GRIDID,KF_CLASS_NAME,KF_DATAGRID FROM  dbo.KT_GRID_DETAILS";
                sqlDA = new SqlDataAdapter(qry, conn);
                sqlDA.Fill(dtGridDetails);
                sqlDA.SelectCommand = new SqlCommand("SELECT KF_COLUMN_ID,KF_GRID_ID,KF_COLUMN_NAME,KF_COLUMN_WIDTH,KF_OPER_CODE FROM  dbo.KT_COLUMN_DETAILS where LTRIM(RTRIM(KF_OPER_CODE))=@operCode", conn);
                sqlDA.SelectCommand.Parameters.AddWithValue("@operCode", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.OperCode.Trim());
                sqlDA.Fill(dtColumnDetails);
                // Both tables must have rows; otherwise the method returns -1 and the DataSet
                // keeps no tables, which GetWidth and SetWidth treat as no stored widths.
                if (dtGridDetails.Rows.Count > 0 && dtColumnDetails.Rows.Count > 0)
                {
                    // The composite key (class name, grid name) is what GetWidth and SetWidth pass
                    // to Find, in that order. Repeated keys make this throw and return -1 before
                    // the tables are added.
                    dtGridDetails.PrimaryKey = new System.Data.DataColumn[] { dtGridDetails.Columns["KF_CLASS_NAME"], dtGridDetails.Columns["KF_DATAGRID"] };
                    dtColumnDetails.PrimaryKey = new System.Data.DataColumn[] { dtColumnDetails.Columns["KF_COLUMN_ID"], dtColumnDetails.Columns["KF_GRID_ID"], dtColumnDetails.Columns["KF_OPER_CODE"] };
                    dsGridColumnDetails.Tables.Add(dtGridDetails);
                    dsGridColumnDetails.Tables.Add(dtColumnDetails);
                    return 0;
                }
                return -1;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetGridColunmDetails", "DBGlobals");
                return -1;
            }
        }

        /// <summary>
        /// Save the Grid column details.
        /// </summary>
        /// <param name="dsGridColumnDetails">To save the values of grid column</param>
        /// <returns>0 if success and -1 if failure</returns>
        public int SaveGridColunmDetails(ref DataSet dsGridColumnDetails)
        {
            SqlConnection conn = null;
            SqlDataAdapter sqlDA = null;
            DataTable dtChanged = null;
            SqlCommand sqlComm = null;
            string insQuery = null;
            try
            {
                // A missing or malformed DataSet is only logged here. A null one then fails at
                // HasChanges and returns -1 through the catch.
                if (dsGridColumnDetails == null || dsGridColumnDetails.Tables.Count != 2 || dsGridColumnDetails.Tables.IndexOf("KT_GRID_DETAILS") == -1 || dsGridColumnDetails.Tables.IndexOf("KT_COLUMN_DETAILS") == -1)
                {
                    Logger.GetInstance().Log("Error: Unable to Update,Must initilize Grid details and column details in database.", "GetGridColunmDetails", "DBGlobals");
                }
                if (dsGridColumnDetails.HasChanges(DataRowState.Modified))
                {
                    // Only modified KT_COLUMN_DETAILS rows are sent. GetChanges returns a copy, so
                    // the rows in the passed DataSet keep their Modified state after the update.
                    dtChanged = dsGridColumnDetails.Tables["KT_COLUMN_DETAILS"].GetChanges(DataRowState.Modified);
                    if (dtChanged.Rows.Count > 0)
                    {
                        sqlDA = new SqlDataAdapter();
                        conn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                        // Runs once per changed row. The four SourceColumn-bound parameters take
                        // that row's values, @KF_UPDATEUSER is fixed to the current user, and the
                        // row is matched by trimmed operator code, grid id and column id.
                        insQuery = "UPDATE KT_COLUMN_DETAILS SET KF_COLUMN_WIDTH=@KF_COLUMN_WIDTH,KF_UPDATE_DATE=GetDate(),KF_UPDATEUSER=@KF_UPDATEUSER WHERE LTRIM(RTRIM(KF_OPER_CODE))=@KF_OPER_CODE AND KF_GRID_ID=@KF_GRID_ID AND KF_COLUMN_ID=@KF_COLUMN_ID";
                        sqlComm = new SqlCommand(insQuery, conn);
                        sqlComm.Parameters.AddWithValue("@KF_UPDATEUSER", Globals.UserCode.Trim());
                        sqlComm.Parameters.Add("@KF_GRID_ID", SqlDbType.Int, 4, "KF_GRID_ID");
                        sqlComm.Parameters.Add("@KF_COLUMN_ID", SqlDbType.Int, 4, "KF_COLUMN_ID");
                        sqlComm.Parameters.Add("@KF_COLUMN_WIDTH", SqlDbType.Int, 4, "KF_COLUMN_WIDTH");
                        sqlComm.Parameters.Add("@KF_OPER_CODE", SqlDbType.NVarChar, 50, "KF_OPER_CODE");
                        sqlDA.UpdateCommand = sqlComm;
                        // Update returns the number of rows written. A row whose UPDATE affects no
                        // database row raises DBConcurrencyException, which ends in -1.
                        int i = sqlDA.Update(dtChanged);
                        if (i > 0)
                            return 0;
                        return -1;
                    }
                }
                // Having no modified rows counts as success.
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetGridColunmDetails", "DBGlobals");
                return -1;
            }
            finally
            {
                // Closes and disposes the DBConn connection when one was fetched; it stays null
                // when nothing had changed.
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                        conn.Close();
                    conn.Dispose();
                }
                if (sqlDA != null)
                    sqlDA.Dispose();
            }
        }

        /// <summary>
        /// Get the width of the particular List View
        /// </summary>
        /// <param name="lvw">List view reference</param>
        /// <param name="gridName">Name of the Grid</param>
        /// <param name="gridClass">Class Name</param>
        public int GetWidth(ref System.Windows.Forms.ListView lvw, string gridName, string gridClass)
        {
            int gridId = 0; //reference colum is in dataset.
            DataRow dr = null;
            try
            {
                // Does nothing and returns 0 when the width cache has not been loaded with both
                // tables.
                if (Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.dsGridColumnDetails == null || Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.dsGridColumnDetails.Tables.Count != 2 || Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.dsGridColumnDetails.Tables.IndexOf("KT_GRID_DETAILS") == -1 || Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.dsGridColumnDetails.Tables.IndexOf("KT_COLUMN_DETAILS") == -1)
                    return 0;
                System.Data.DataTable dtOptions = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.dsGridColumnDetails.Tables["KT_GRID_DETAILS"];
                System.Data.DataTable dtColumns = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.dsGridColumnDetails.Tables["KT_COLUMN_DETAILS"];
                DataRowCollection dtorows = dtOptions.Rows;
                // Find works because GetGridColunmDetails set (KF_CLASS_NAME, KF_DATAGRID) as the
                // key, so the order here must stay class, then grid. A missing grid is only logged
                // and still returns 0.
                dr = dtorows.Find(new object[2] { gridClass, gridName });

                if (dr != null)
                {
                    // Column 0 is KF_GRIDID, the first column of the grid query.
                    gridId = int.Parse(dr[0].ToString());
                    if (gridId > 0)
                    {
                        //Get column widths
                        int colcount = 0;
                        // Rows are sorted by ascending column id and applied by position: the
                        // lowest id sets list-view column 0, the next sets column 1, and so on.
                        // More stored rows than list-view columns throws after the earlier widths
                        // are set, and the method returns -1.
                        DataRow[] rows = dtColumns.Select("KF_GRID_ID='" + gridId.ToString() + "'", "KF_COLUMN_ID Asc");
                        foreach (DataRow row in rows)
                        {
                            // Widths are parsed from text, so a non-numeric stored width throws
                            // and returns -1.
                            lvw.Columns[colcount].Width = int.Parse(row["KF_COLUMN_WIDTH"].ToString());
                            colcount++;
                        }
                    }
                }
                else
                {
                    //Log the information
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Missing Values in Grid Details are GridClass:" + gridClass + " GridName:" + gridName, "GetWidth", "DBGlobals");
                }
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "GetWidth", "DBGlobals");
                return -1;
            }
        }

        /// <summary>
        /// Save the width of the list view.
        /// </summary>
        /// <param name="dtChangeDetails">Changed column widths</param>
        /// <param name="gridName">Name of the Grid</param>
        /// <param name="gridClass">Class Name</param>
        public int SetWidth(ref DataTable dtChangeDetails, string gridName, string gridClass)
        {
            int gridId = 0; //reference colum is in dataset.
            DataRow dr = null;
            try
            {
                if (Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.dsGridColumnDetails == null || Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.dsGridColumnDetails.Tables.Count != 2 || Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.dsGridColumnDetails.Tables.IndexOf("KT_GRID_DETAILS") == -1 || Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.dsGridColumnDetails.Tables.IndexOf("KT_COLUMN_DETAILS") == -1)
                    return 0;
                System.Data.DataTable dtOptions = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.dsGridColumnDetails.Tables["KT_GRID_DETAILS"];
                System.Data.DataTable dtColumns = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.dsGridColumnDetails.Tables["KT_COLUMN_DETAILS"];
                DataRowCollection dtorows = dtOptions.Rows;
                // The lookup uses the same composite key as GetWidth, in the same class-then-grid
                // order.
                dr = dtorows.Find(new object[2] { gridClass, gridName });

                if (dr != null)
                {
                    gridId = int.Parse(dr[0].ToString());
                    if (gridId > 0)
                    {
                        //Set column widths
                        int colcount = 0;
                        // Row N of dtChangeDetails is paired with the stored column that has the
                        // N-th lowest id. It must have at least as many rows as stored columns, or
                        // the indexer throws and the method returns -1.
                        DataRow[] rows = dtColumns.Select("KF_GRID_ID='" + gridId.ToString() + "'", "KF_COLUMN_ID Asc");
                        foreach (DataRow row in rows)
                        {
                            // Compares widths as trimmed text and assigns only when they differ,
                            // so rows whose width did not change are not edited and stay out of
                            // the Modified set that SaveGridColunmDetails sends.
                            if(!row["KF_COLUMN_WIDTH"].ToString().Trim().Equals(dtChangeDetails.Rows[colcount]["KF_COLUMN_WIDTH"].ToString().Trim()))
                                row["KF_COLUMN_WIDTH"] = dtChangeDetails.Rows[colcount]["KF_COLUMN_WIDTH"];
                            colcount++;
                        }
                        // Extra rows in dtChangeDetails beyond the stored columns are ignored and
                        // only logged; the method still returns 0.
                        if (colcount < dtChangeDetails.Rows.Count)
                        {
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error :Values in Column Details table are missing against 'GridClass:" + gridClass+ "' and 'GridName:" + gridName+"'", "SetWidth", "DBGlobals");
                        }
                    }
                }
                else
                {
                    //Log the information
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Missing Values in Grid Details are GridClass:" + gridClass + " GridName:" + gridName, "SetWidth", "DBGlobals");
                }
                // Changes stay in the in-memory DataSet until SaveGridColunmDetails writes them,
                // for example when SaveGlobalSessionInfo runs.
                return 0;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "SetWidth", "DBGlobals");
                return -1;
            }
        }
        #endregion


    }
}
