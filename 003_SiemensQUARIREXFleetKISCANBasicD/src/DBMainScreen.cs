/*
 * Reads dashboard figures and menu data for a main screen from two SQL Server connections, the
 * company database and the admin database. GetMainScreenData runs four queries in a fixed order on
 * the company connection. It fills a VOMainScreen with vehicle, driver and chart counts and the
 * chart date range, and returns a distinct negative code for the query that failed. The menu
 * methods query the admin connection, pick V_MENU or V_DEMOMENU, and widen a module-id filter from
 * flags on the Globals singleton. Failures inside each query block are logged, and the method
 * returns a negative integer instead of throwing; 0 means success.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public class DBMainScreen
	{
		/// <summary>
		/// Each query block in GetMainScreenData reuses this reader. Each finally closes it before
		/// the next block assigns a new one, because a SqlConnection without MARS allows only one
		/// open reader at a time.
		/// </summary>
		private SqlDataReader m_objSqlDbDataReader;	

		/// <summary>
		/// Returns 0 after all four queries succeed, or -141, -142, -143 or -144 for the first one
		/// that fails. Later queries are then skipped, and values already set on vomainscreen
		/// remain.
		/// </summary>
		public int GetMainScreenData (ref VOMainScreen vomainscreen)
		{
			
			SqlConnection objSqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
			String CompanyCode=Globals.AccountId;

			String strSqlQuery = "select count(KF_VEH_CODE) AS KF_TOTAL from KT_VEHICLE";

			SqlCommand cmd = null;
			String strValue = null;

			try
			{
				cmd = objSqlConn.CreateCommand ();
				cmd.CommandText = strSqlQuery;
				m_objSqlDbDataReader = cmd.ExecuteReader ();
				if (m_objSqlDbDataReader.Read())
				{
					// The count arrives as an int, goes through a string and is parsed in base 10.
					// A count of 42 becomes "42" and then 42.
					strValue = Convert.ToString(m_objSqlDbDataReader["KF_TOTAL"]);
				}
				// Unlike the driver and chart counts, this setter runs even when no row was read.
				vomainscreen.SetNoOfVehicles( Convert.ToInt32(strValue,10));
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log(ex.Message, "GetMainScreenData", "DBMainScreen");
				return -141;
			}
			finally
			{
				if ( m_objSqlDbDataReader != null && !m_objSqlDbDataReader.IsClosed)
					m_objSqlDbDataReader.Close();
				if(cmd!=null)
					cmd.Dispose();
			}
			// Fetches the company connection again. The chart-count and date-range blocks below
			// reuse this connection.
			objSqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
		
			strSqlQuery = "select count(KF_DRV_CODE) AS KF_TOTAL from KT_DRIVER";
			try
			{
				cmd = objSqlConn.CreateCommand ();
				cmd.CommandText = strSqlQuery;
				m_objSqlDbDataReader = cmd.ExecuteReader ();
				if (m_objSqlDbDataReader.Read())
				{
					strValue = Convert.ToString(m_objSqlDbDataReader["KF_TOTAL"]);
					// Called only when a row is read, so without a row the VO keeps whatever
					// driver count it had before.
					vomainscreen.SetNoOfDrivers( Convert.ToInt32(strValue,10));
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log(ex.Message, "GetMainScreenData", "DBMainScreen");
				return -142;
			}
			finally
			{
				if ( m_objSqlDbDataReader != null && !m_objSqlDbDataReader.IsClosed)
					m_objSqlDbDataReader.Close();
				if(cmd!=null)
					cmd.Dispose();
			}

			strSqlQuery = "select count(KF_CHART_CODE) as KF_TOTAL from KT_CHART_DRIVER_VEHICLE";
			try
			{
				cmd = objSqlConn.CreateCommand ();
				cmd.CommandText = strSqlQuery;
				m_objSqlDbDataReader = cmd.ExecuteReader ();
				if (m_objSqlDbDataReader.Read())
				{
					strValue = Convert.ToString(m_objSqlDbDataReader["KF_TOTAL"]);
					vomainscreen.SetNoOfCharts(Convert.ToInt32(strValue,10));
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log(ex.Message, "GetMainScreenData", "DBMainScreen");
				return -143;
			}
			finally
			{
				if ( m_objSqlDbDataReader != null && !m_objSqlDbDataReader.IsClosed)
					m_objSqlDbDataReader.Close();
				if(cmd!=null)
					cmd.Dispose();
			}
			
			// On an empty table, max and min still return one row with both columns NULL. The
			// DBNull checks below handle that case.
			strSqlQuery = "select max(KF_CHART_ST_DT) KF_MAX, min(KF_CHART_ST_DT) KF_MIN from KT_CHART_DRIVER_VEHICLE";
			try
			{
				cmd = objSqlConn.CreateCommand ();
				cmd.CommandText = strSqlQuery;
				m_objSqlDbDataReader = cmd.ExecuteReader ();

				if (m_objSqlDbDataReader.Read())
				{
					DateTime dttemp;

						object objMAX=m_objSqlDbDataReader["KF_MAX"];
						// A DBNull value becomes an empty string. Otherwise
						// CommonFunctions.DateToString decides the date text.
						if (objMAX!=System.DBNull.Value)
						{
							dttemp = Convert.ToDateTime(objMAX);
							vomainscreen.SetNewestChartFrom(CommonFunctions.DateToString(dttemp));
						}
						else
						{
							vomainscreen.SetNewestChartFrom("");
						}
						object objMin=m_objSqlDbDataReader["KF_MIN"];
						if (objMin!=System.DBNull.Value)
						{
							dttemp = Convert.ToDateTime(objMin);
							vomainscreen.SetOldestChartFrom(CommonFunctions.DateToString(dttemp));
						}
						else
						{
							vomainscreen.SetOldestChartFrom("");
						}

				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log(ex.Message, "GetMainScreenData", "DBMainScreen");
				return -144;
			}
			finally
			{
				if ( m_objSqlDbDataReader != null && !m_objSqlDbDataReader.IsClosed)
					m_objSqlDbDataReader.Close();
				if(cmd!=null)
					cmd.Dispose();
			}
			
			// Reached only when none of the four catch blocks returned.
			return 0;			
		}

		/// <summary>
		/// Fills a table named "V_MENU" in the DataSet with menu names and class names, whichever
		/// view was actually queried. Returns -467 on failure.
		/// </summary>
		public int GetMainMenu(ref DataSet inHashTable)
		{
				try
			{
				String strQuery=null;
				SqlConnection objSqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL","SQLFlag");
				if(Globals.GetInstance().DongleNotFound || !Globals.GetInstance().CompanyFlagP)
				{
					strQuery = "V_DEMOMENU";
				}
				else
					strQuery = "V_MENU";
				if(!Globals.GetInstance().DongleNotFound && !Globals.GetInstance().CompanyFlagP && (Globals.GetInstance().ScannerFlagP || Globals.GetInstance().ArchiveFlagP || Globals.GetInstance().InfringementFlagP))
				{
					strQuery="V_MENU";
				}
				// The view name is always one of the two literals chosen above, so the
				// concatenation carries no caller text.
				String strSQL = "SELECT KF_MENU_NAME,KF_CLASS_NAME FROM "+strQuery;

				Logger.GetInstance().Log("Query = " +strSQL,"GetMainMenu","DBMainScreen");


				SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strSQL,objSqlConn);
				sqlDataAdapter.Fill(inHashTable,"V_MENU");
				// FillSchema runs after Fill and adds source schema, such as key information, to
				// the same "V_MENU" table.
				sqlDataAdapter.FillSchema(inHashTable,SchemaType.Source,"V_MENU");
				return 0;
			}
			catch ( Exception ex )
			{
				Logger.GetInstance().Log("Error : " +ex.Message,"GetMainMenu","DBMainScreen");
				return -467;
			}

		}

		/// <summary>
		/// Fills "KT_MODULE_FEATURES" with distinct menu names whose feature privileges are marked
		/// accessible ('T') for the current role. Returns -468 on failure.
		/// </summary>
		public int GetMainMenuRoles(ref DataSet dsRoles)
		{
			try
			{
				String strQuery=null;
				String strRoleCode = Globals.GetInstance().RoleCode;
				strQuery = "SELECT DISTINCT (a.KF_MENU_NAME),b.KF_ACCESSIBLE FROM KT_ROLE_PRIVS b,KT_MODULE_FEATURES a WHERE (b.KF_MODULE_ID = a.KF_MODULE_ID) AND (b.KF_FEATURE_CODE = a.KF_FEATURE_CODE) AND (b.KF_ACCESSIBLE = 'T') AND (b.KF_ROLE_CODE = @RoleCode) AND (a.KF_MENU_NAME IS NOT NULL) AND (a.KF_MODULE_ID = 1";
				SqlConnection objSqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL","SQLFlag");
				if(Globals.GetInstance().CompanyFlag || Globals.GetInstance().CompanyFlagP)
				{
					strQuery = strQuery + " OR a.KF_MODULE_ID = 2";
				}
				if(Globals.GetInstance().ScannerFlag || Globals.GetInstance().ScannerFlagP)
				{
					strQuery = strQuery + " OR a.KF_MODULE_ID = 4";
				}
				if(Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
				{
					strQuery = strQuery + " OR a.KF_MODULE_ID = 5";
				}
				if(Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP)
				{
					strQuery = strQuery + " OR a.KF_MODULE_ID = 7";
				}
				strQuery = strQuery + ")";
				
				Logger.GetInstance().Log("Query = " +strQuery,"GetMainMenuRoles","DBMainScreen");


				SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strQuery,objSqlConn);
				// A null role code is sent as DBNull. Under standard NULL comparison the equality
				// then matches no rows.
				sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@RoleCode", (object)strRoleCode ?? DBNull.Value);
				sqlDataAdapter.Fill(dsRoles,"KT_MODULE_FEATURES");
				sqlDataAdapter.FillSchema(dsRoles,SchemaType.Source,"KT_MODULE_FEATURES");
				return 0;
			}
			catch ( Exception ex )
			{
				Logger.GetInstance().Log("Error : " +ex.Message,"GetMainMenuRole","DBMainScreen");
				return -468;
			}

		}

		/// <summary>
		/// Returns the top-level (KF_LEVEL = 1) items of the chosen menu view for the enabled
		/// modules, sorted by KF_ORDER. The view choice and module filter follow the same rules as
		/// GetMainMenu and GetMainMenuRoles. Failure returns -468, the same code as the role and
		/// submenu methods.
		/// </summary>
		public int GetMainMenuModule(ref DataSet inDataSet)
		{
			try
			{
				String strQuery=null;
				string strMenu=null;
				String strRoleCode = Globals.GetInstance().RoleCode;
				if(Globals.GetInstance().DongleNotFound || !Globals.GetInstance().CompanyFlagP)
				{
					strMenu = "V_DEMOMENU";
				}
				else
					strMenu = "V_MENU";
				if(!Globals.GetInstance().DongleNotFound && !Globals.GetInstance().CompanyFlagP && (Globals.GetInstance().ScannerFlagP || Globals.GetInstance().ArchiveFlagP || Globals.GetInstance().InfringementFlagP))
				{
					strMenu="V_MENU";
				}
				strQuery = "SELECT KF_MENU_NAME,KF_CLASS_NAME FROM " + strMenu + " WHERE (KF_MODULE_ID = 1";
				SqlConnection objSqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL","SQLFlag");
				if(Globals.GetInstance().CompanyFlag || Globals.GetInstance().CompanyFlagP)
				{
					strQuery = strQuery + " OR KF_MODULE_ID = 2";
				}
				if(Globals.GetInstance().ScannerFlag || Globals.GetInstance().ScannerFlagP)
				{
					strQuery = strQuery + " OR KF_MODULE_ID = 4";
				}
				if(Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
				{
					strQuery = strQuery + " OR KF_MODULE_ID = 5";
				}
				if(Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP)
				{
					strQuery = strQuery + " OR KF_MODULE_ID = 7";
				}
				// Closes the module OR group before the level filter. Without it, the AND would
				// bind to the last OR term only.
				strQuery = strQuery + ") AND KF_LEVEL = 1 ORDER BY KF_ORDER";
				
				Logger.GetInstance().Log("Query = " +strQuery,"GetMainMenuRoles","DBMainScreen");


				SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strQuery,objSqlConn);
				// With no table name, Fill uses the default table "Table", and repeated calls on
				// the same DataSet add rows to it.
				sqlDataAdapter.Fill(inDataSet);
				return 0;
			}
			catch ( Exception ex )
			{
				Logger.GetInstance().Log("Error : " +ex.Message,"GetMainMenuRole","DBMainScreen");
				return -468;
			}

		}

		/// <summary>
		/// Like GetMainMenuRoles, but joins privileges at subfeature level, so a menu entry needs a
		/// matching module, feature and subfeature code. Fills "KT_ROLE_PRIVS" and returns -468 on
		/// failure.
		/// </summary>
		public int GetSubMenuRoles(ref DataSet dsRoles)
		{
			try
			{
				String strQuery=null;
				String strRoleCode = Globals.GetInstance().RoleCode;
				String strDemo=null;
				SqlConnection objSqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL","SQLFlag");
				strQuery = "SELECT a.KF_ACCESSIBLE,b.KF_MENU_NAME FROM KT_ROLE_PRIVS a,KT_MODULE_SUBFEATURES b WHERE a.KF_MODULE_ID=b.KF_MODULE_ID AND a.KF_FEATURE_CODE=b.KF_FEATURE_CODE AND a.KF_SUBFEATURE_CODE=b.KF_SUBFEATURE_CODE AND b.KF_MENU_NAME IS NOT NULL AND (a.KF_ACCESSIBLE = 'T') AND (a.KF_ROLE_CODE = @RoleCode) AND (a.KF_MODULE_ID = 1";
				if(Globals.GetInstance().CompanyFlag || Globals.GetInstance().CompanyFlagP)
				{
					strQuery = strQuery + " OR a.KF_MODULE_ID = 2";
				}
				if(Globals.GetInstance().ScannerFlag || Globals.GetInstance().ScannerFlagP)
				{
					strQuery = strQuery + " OR a.KF_MODULE_ID = 4";
				}
				if(Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
				{
					strQuery = strQuery + " OR a.KF_MODULE_ID = 5";
				}
				if(Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP)
				{
					strQuery = strQuery + " OR a.KF_MODULE_ID = 7";
				}
				// Closes the module-id OR group opened in the base query, as in GetMainMenuRoles.
				strQuery = strQuery + ")";
				
				Logger.GetInstance().Log("Query = " +strQuery,"GetMainMenuRoles","DBMainScreen");

				SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strQuery,objSqlConn);
				sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@RoleCode", (object)strRoleCode ?? DBNull.Value);
				sqlDataAdapter.Fill(dsRoles,"KT_ROLE_PRIVS");
				return 0;
			}
			catch ( Exception ex )
			{
				Logger.GetInstance().Log("Error : " +ex.Message,"GetMainMenuRole","DBMainScreen");
				return -468;
			}

		}

		/// <summary>
		/// Returns the second-level (KF_LEVEL = 2) entries under strParentNode from the chosen menu
		/// view, sorted by KF_ORDER. Unlike the other menu queries, it applies no module filter.
		/// </summary>
		public int GetSubMenuModule(ref DataSet inDataSet,string strParentNode)
		{
			try
			{
				SqlConnection objSqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL","SQLFlag");
				String strQuery=null;
				string strMenu=null;
				if(Globals.GetInstance().DongleNotFound || !Globals.GetInstance().CompanyFlagP)
				{
					strMenu = "V_DEMOMENU";
				}
				else
					strMenu = "V_MENU";
				if(!Globals.GetInstance().DongleNotFound && !Globals.GetInstance().CompanyFlagP && (Globals.GetInstance().ScannerFlagP || Globals.GetInstance().ArchiveFlagP || Globals.GetInstance().InfringementFlagP))
				{
					strMenu="V_MENU";
				}
				strQuery = "SELECT KF_MENU_NAME, KF_PARENT_MENU FROM " + strMenu + " WHERE KF_LEVEL=2 AND KF_PARENT_MENU=@ParentMenu ORDER BY KF_ORDER";

				Logger.GetInstance().Log("Query = " +strQuery,"GetMainMenuRoles","DBMainScreen");


				SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strQuery,objSqlConn);
				// The parent name is bound as an NVarChar parameter of size 4000. A null parent
				// becomes DBNull and matches no rows.
				sqlDataAdapter.SelectCommand.Parameters.Add("@ParentMenu", SqlDbType.NVarChar, 4000).Value = (object)strParentNode ?? DBNull.Value;
				// Rows go into the default "Table" of the DataSet, as in GetMainMenuModule.
				sqlDataAdapter.Fill(inDataSet);
				return 0;
			}
			catch ( Exception ex )
			{
				Logger.GetInstance().Log("Error : " +ex.Message,"GetMainMenuRole","DBMainScreen");
				return -468;
			}

		}
	}
}
