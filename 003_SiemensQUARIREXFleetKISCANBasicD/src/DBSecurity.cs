/*
 * Reads and writes the role, privilege, login, session and site tables used by a WinForms
 * administration layer, using ADO.NET SqlClient on two connections from DBConn: the admin database
 * (roles, privileges, logins, session info) and the company database (sites, parameter and column
 * settings). Most public methods catch their own errors, log them through Logger and return an int
 * status, with 0 for success and either a negative constant or a SqlException number otherwise.
 * Saves, updates and some deletes of roles and logins first compare the stored kf_update_date with
 * a timestamp held in Globals, and write nothing when the two differ. Role saves and updates
 * finish by calling DriverVehicleReports, which derives four fixed privilege rows from the role's
 * saved sub-feature privileges. The methods share the m_commandSQL, m_daSQL and m_iRetExecuteQry
 * fields, so calls on one instance pass state to each other through them.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    /// <summary>
    /// Holds no connection of its own: each method asks DBConn for a named connection. Methods that
    /// call BeginTransaction, ExecuteScalar or ExecuteNonQuery on that connection without opening
    /// it depend on DBConn returning it already open. Only adapter Fill calls open a closed
    /// connection themselves. The grid DataSets passed to DeleteRole and DeleteUserDetails are
    /// expected to have the table and column names produced by GetRoleList and GetUserList.
    /// </summary>
    public class DBSecurity
    {
        #region Variables
        /// <summary>
        /// Shared command reused by most write methods. Most of them replace it with a new
        /// SqlCommand before use. DriverVehicleReports only changes its text and parameters, so its
        /// writes run on whatever Connection and Transaction the previous write on this instance
        /// left on it.
        /// </summary>
        private SqlCommand m_commandSQL = new SqlCommand();
        /// <summary>
        /// Public adapter that is reassigned by FillAssignedModules, FillAvailableModules,
        /// GetRoleTimeStamp, GetUserTimeStamp, CheckUserAssociated and the two site-list methods.
        /// After any of those calls it holds the adapter of the latest one.
        /// </summary>
        public SqlDataAdapter m_daSQL;
        /// <summary>
        /// SQL text of the KT_ROLES insert or update chosen by SaveRolePrivs and SaveRole. It is
        /// also reused for the role updates in UpdateRole, UpdateRolePrivs and
        /// fncSaveDelPermissions.
        /// </summary>
        string m_Query = "";
        /// <summary>
        /// Last rows-affected count, or the -173 marker set when a loop stops early. Because it is
        /// a field, a method that skips its own statements reads the value left behind by an
        /// earlier statement on this instance.
        /// </summary>
        private int m_iRetExecuteQry;
        /// <summary>
        /// Column looked up by name in the grid DataSet passed to DeleteRole or DeleteUserDetails.
        /// Its ordinal is stored in m_dColIndex and used to pick the key value out of the selected
        /// row's ItemArray.
        /// </summary>
        private System.Data.DataColumn m_dCol;
        /// <summary>
        /// Ordinal of m_dCol. It is refreshed before every use in DeleteRole and DeleteUserDetails,
        /// so it carries nothing from one call to the next.
        /// </summary>
        private long m_dColIndex;
        /// <summary>
        /// Set by SaveRolePrivs and UpdateRolePrivs from CheckPermExists. It is 1 when the role had
        /// no KT_ROLE_PRIVS row for the first element's module, and 0 otherwise.
        /// </summary>
        private int intInsertORUpdate = 0;
        #endregion Variables

        /// <summary>
        /// Loads every KT_ROLE_PRIVS row of one role, joined to KT_MODULE_SUBFEATURES on module,
        /// feature and sub-feature code, and returns them in arrVOPrivileges keyed by
        /// KF_SUBFEATURE_KEY. Each value is a VOPrivileges stamped with the given account id. A
        /// privilege with no matching sub-feature row is dropped by the join. Returns 0 on success,
        /// the SqlException number on a database error, or -1 on any other error. In the error
        /// cases the caller's previous table remains if the failure came before the new table was
        /// created, and a partly filled table remains if it came after.
        /// </summary>
        public int GetRolePrivileges(string strRoleCode, string strAccountId, ref Hashtable arrVOPrivileges)
        {
            DataSet dsRoles = null;
            try
            {
                dsRoles = new DataSet();
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQry = "SELECT a.*,b.KF_SUBFEATURE_KEY AS KF_SUBFEATURE_KEY " +
                                "FROM KT_ROLE_PRIVS a, KT_MODULE_SUBFEATURES b WHERE a.KF_MODULE_ID=b.KF_MODULE_ID " +
                                "AND a.KF_FEATURE_CODE=b.KF_FEATURE_CODE AND a.KF_SUBFEATURE_CODE=b.KF_SUBFEATURE_CODE AND a.KF_ROLE_CODE=@RoleCode";

                // The role code is bound as a parameter, not concatenated into the SQL text.
                SqlDataAdapter sqlDt = new SqlDataAdapter(strQry, sqldb);
                sqlDt.SelectCommand.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                // Fill loads the rows first. FillSchema afterwards adds the source's key and
                // column information to the already filled KT_ROLE_PRIVS table.
                sqlDt.Fill(dsRoles, "KT_ROLE_PRIVS");
                sqlDt.FillSchema(dsRoles, SchemaType.Source, "KT_ROLE_PRIVS");

                // A new Hashtable replaces whatever the caller passed in, so entries from an
                // earlier call are never merged with the new ones.
                arrVOPrivileges = new Hashtable();
                for (int i = 0; i < dsRoles.Tables["KT_ROLE_PRIVS"].Rows.Count; i++)
                {
                    // One VOPrivileges is built per joined row. Null code columns become empty
                    // strings, and the flag columns become booleans.
                    VOPrivileges insVO = new VOPrivileges();
                    insVO.AccountId = strAccountId;
                    object objModuleId = dsRoles.Tables["KT_ROLE_PRIVS"].Rows[i]["KF_MODULE_ID"];
                    // A null module, feature, sub-feature or role code is stored in the VO as an
                    // empty string.
                    if (objModuleId == DBNull.Value) objModuleId = "";
                    insVO.ModuleId = Convert.ToString(objModuleId);
                    object objFeatureCode = dsRoles.Tables["KT_ROLE_PRIVS"].Rows[i]["KF_FEATURE_CODE"];
                    if (objFeatureCode == DBNull.Value) objFeatureCode = "";
                    insVO.FeatureCode = Convert.ToString(objFeatureCode);
                    object objSubFeatureCode = dsRoles.Tables["KT_ROLE_PRIVS"].Rows[i]["KF_SUBFEATURE_CODE"];
                    if (objSubFeatureCode == DBNull.Value) objSubFeatureCode = "";
                    insVO.SubFeatureCode = Convert.ToString(objSubFeatureCode);
                    object objRoleCode = dsRoles.Tables["KT_ROLE_PRIVS"].Rows[i]["KF_ROLE_CODE"];
                    if (objRoleCode == DBNull.Value) objRoleCode = "";
                    insVO.RoleCode = Convert.ToString(objRoleCode);
                    object objAccessible = dsRoles.Tables["KT_ROLE_PRIVS"].Rows[i]["KF_ACCESSIBLE"];
                    // Flag columns hold the letters T and F. T is rewritten to "True" so that
                    // Convert.ToBoolean can parse it. DBNull.ToString() is empty, so a null column
                    // skips the T test and becomes false on the next line. Example: KF_ACCESSIBLE
                    // "T" gives Accessible true, NULL gives false, and "F" gives false through the
                    // line after that.
                    if (objAccessible.ToString() == "T") objAccessible = "True";
                    if (objAccessible == DBNull.Value) objAccessible = false;
                    if (objAccessible.ToString() == "F") objAccessible = false;
                    insVO.Accessible = Convert.ToBoolean(objAccessible);
                    // The add, modify, query, delete and all flags get the same T-to-True and
                    // null-to-false mapping before Convert.ToBoolean.
                    object objAdd = dsRoles.Tables["KT_ROLE_PRIVS"].Rows[i]["KF_ADD"];
                    if (objAdd.ToString() == "T") objAdd = "True";
                    if (objAdd == DBNull.Value) objAdd = false;
                    insVO.AddEnabled = Convert.ToBoolean(objAdd);
                    object objModify = dsRoles.Tables["KT_ROLE_PRIVS"].Rows[i]["KF_MODIFY"];
                    if (objModify.ToString() == "T") objModify = "True";
                    if (objModify == DBNull.Value) objModify = false;
                    insVO.ModifyEnabled = Convert.ToBoolean(objModify);
                    object objQuery = dsRoles.Tables["KT_ROLE_PRIVS"].Rows[i]["KF_QUERY"];
                    if (objQuery.ToString() == "T") objQuery = "True";
                    if (objQuery == DBNull.Value) objQuery = false;
                    insVO.QueryEnabled = Convert.ToBoolean(objQuery);
                    object objDelete = dsRoles.Tables["KT_ROLE_PRIVS"].Rows[i]["KF_DELETE"];
                    if (objDelete.ToString() == "T") objDelete = "True";
                    if (objDelete == DBNull.Value) objDelete = false;
                    insVO.DeleteEnabled = Convert.ToBoolean(objDelete);
                    object objAll = dsRoles.Tables["KT_ROLE_PRIVS"].Rows[i]["KF_ALL"];
                    if (objAll.ToString() == "T") objAll = "True";
                    if (objAll == DBNull.Value) objAll = false;
                    insVO.AllEnabled = Convert.ToBoolean(objAll);
                    object objPrivKey = dsRoles.Tables["KT_ROLE_PRIVS"].Rows[i]["KF_SUBFEATURE_KEY"];
                    if (objPrivKey.ToString() == "T") objPrivKey = "True";
                    // Rows whose sub-feature key is null are left out of the table. Hashtable.Add
                    // throws when a key is already present. So two rows with the same sub-feature
                    // key end in the general catch, which returns -1.
                    if (objPrivKey != DBNull.Value) arrVOPrivileges.Add(Convert.ToString(objPrivKey), insVO);
                }
                return 0;
            }
            catch (SqlException sqlEx)
            {
                // A SqlException returns its server error number, a positive value, so callers can
                // tell it apart from 0 and from the -1 below.
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetRolePrivileges", "DBSecurity.cs");
                return sqlEx.Number;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "GetRolePrivileges", "DBSecurity.cs");
                return -1;
            }
        }

        /// <summary>
        /// Clears the caller's DataSet, then fills KT_ROLES with code, id, description and source
        /// of every role, ordered by the second select column, kf_role_id. DeleteRole later reads
        /// kf_role_code from this table by grid row index, so the table and column names are shared
        /// with it. Returns 0, the SqlException number, or -1.
        /// </summary>
        public int GetRoleList(ref DataSet dsRoles)
        {
            // Clear runs before the try, so a null DataSet throws to the caller instead of being
            // logged.
            dsRoles.Clear();
            try
            {
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQry = 
                "SELECT kf_role_code,kf_role_id,kf_role_desc,kf_source "+
                "FROM KT_ROLES order by 2";

                SqlDataAdapter sqlDt = new SqlDataAdapter(strQry, sqldb);
                sqlDt.Fill(dsRoles, "KT_ROLES");
                // DataColumn.ToString gives the column name here, so the default view is sorted by
                // kf_role_id, the same order the SQL already returns.
                dsRoles.Tables["KT_ROLES"].DefaultView.Sort = dsRoles.Tables["KT_ROLES"].Columns["kf_role_id"].ToString();

                return 0;
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetRoleList", "DBSecurity.cs");
                return sqlEx.Number;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "GetRoleList", "DBSecurity.cs");
                return -1;
            }
        }

        /// <summary>
        /// Lists the features and sub-features of one module together with the role's KF_ACCESSIBLE
        /// flag, into the ResultRows table. Only sub-features that already have a privilege row for
        /// the role appear, because KT_ROLE_PRIVS is inner-joined on feature and sub-feature code.
        /// Returns 0, the SqlException number, or -305 for other errors.
        /// </summary>
        public int GetPrivileges(string strRoleId, string strModuleId, ref DataSet dsdataPrivileges)
        {

            Logger.GetInstance().Log("Enter Function", "GetPrivileges", "DBUtilities.cs");

            try
            {
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQry = "SELECT a.KF_FEATURE_CODE, a.KF_FEATURE_NAME, a.KF_FEATURE_KEY, b.KF_SUBFEATURE_CODE, b.KF_SUBFEATURE_NAME, b.KF_SUBFEATURE_KEY, c.KF_ACCESSIBLE" +
                                " FROM KT_MODULE_FEATURES a ,KT_MODULE_SUBFEATURES b, KT_ROLE_PRIVS c" +
                                " where a.KF_FEATURE_CODE = b.KF_FEATURE_CODE " +
                                " and a.KF_FEATURE_CODE = c.KF_FEATURE_CODE AND b.KF_SUBFEATURE_CODE = c.KF_SUBFEATURE_CODE" +
                                " and a.KF_MODULE_ID =@ModuleId AND c.KF_ROLE_CODE =@RoleId";

                SqlDataAdapter sqlDt = new SqlDataAdapter(strQry, sqldb);
                sqlDt.SelectCommand.Parameters.Add(new SqlParameter("@ModuleId", strModuleId));
                sqlDt.SelectCommand.Parameters.Add(new SqlParameter("@RoleId", strRoleId));
                // The DataSet is not cleared here. Fill with a table name creates ResultRows on
                // first use and adds rows to it on later calls.
                sqlDt.Fill(dsdataPrivileges, "ResultRows");
                return 0;
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetPrivileges", "DBRoles.cs");
                return sqlEx.Number;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "GetPrivileges", "DBRoles.cs");
                return -305;
            }
        }

        /// <summary>
        /// Lists every feature and sub-feature of a module whose KF_ALL is not 'N', with the
        /// sub-feature's menu name and no role filter. The result is every selectable entry
        /// regardless of what any role has saved. A NULL KF_ALL also fails the &lt;&gt; test in
        /// SQL, so those rows are excluded as well. Returns 0, the SqlException number, or -305.
        /// </summary>
        public int GetFeatures(string strRoleId, string strModuleId, ref DataSet dsdataPrivileges)
        {
            Logger.GetInstance().Log("Enter Function", "GetFeatures", "DBUtilities.cs");

            try
            {
                dsdataPrivileges.Clear();
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQry = "SELECT a.KF_FEATURE_CODE, a.KF_FEATURE_NAME, a.KF_FEATURE_KEY, b.KF_SUBFEATURE_CODE, b.KF_SUBFEATURE_NAME, b.KF_SUBFEATURE_KEY ,b.KF_MENU_NAME" +
                                " FROM KT_MODULE_FEATURES a ,KT_MODULE_SUBFEATURES b" +
                                " where a.KF_FEATURE_CODE = b.KF_FEATURE_CODE "+
                                " AND a.KF_MODULE_ID = b.KF_MODULE_ID AND b.KF_ALL <> 'N'"+
                                " AND a.KF_MODULE_ID =@ModuleId";

                SqlDataAdapter sqlDt = new SqlDataAdapter(strQry, sqldb);
                sqlDt.SelectCommand.Parameters.Add(new SqlParameter("@ModuleId", strModuleId));
                // With no table name, Fill creates or reuses the table named Table, which callers
                // reach as Tables[0]. The Clear above empties it first, so repeated calls do not
                // accumulate rows.
                sqlDt.Fill(dsdataPrivileges );
                return 0;
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetFeatures", "DBSecurity.cs");
                return sqlEx.Number;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "GetFeatures", "DBSecurity.cs");
                return -305;
            }
        }

        /// <summary>
        /// Reads one role's KF_ACCESSIBLE flag for a module, feature and sub-feature and maps it to
        /// an int. T becomes 1, F becomes 0, and anything else becomes -1, including no matching
        /// row. Null arguments are sent as empty strings. Errors return the SqlException number or
        /// -305. DriverVehicleReports compares the result only against 0 and 1.
        /// </summary>
        public int GetPrivilegeValue(string strRoleID, string strModuleID, string strMasterFeature, string strSubMasterFeature)
        {
            Logger.GetInstance().Log("Enter Function", "InsertPrivilegeValue", "DBRoles.cs");

            try
            {
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                SqlCommand oCmd = sqldb.CreateCommand();
                string strSQL = "SELECT KF_ACCESSIBLE FROM KT_ROLE_PRIVS where KF_ROLE_CODE= @RoleCode" +
                                            " and KF_MODULE_ID=@ModuleId" +
                                            " and KF_FEATURE_CODE=@FeatureCode" +
                                            " and KF_SUBFEATURE_CODE=@SubFeatureCode"; 
                SqlCommand cmd = sqldb.CreateCommand();
                cmd.CommandText = strSQL;
                cmd.Parameters.Add(new SqlParameter("@RoleCode", strRoleID ?? ""));
                cmd.Parameters.Add(new SqlParameter("@ModuleId", strModuleID ?? ""));
                cmd.Parameters.Add(new SqlParameter("@FeatureCode", strMasterFeature ?? ""));
                cmd.Parameters.Add(new SqlParameter("@SubFeatureCode", strSubMasterFeature ?? ""));
                // With no row, ExecuteScalar yields null and Convert.ToString turns it into an
                // empty string. That matches neither letter and ends in -1.
                string strRetScalar = Convert.ToString(cmd.ExecuteScalar());
                if (strRetScalar.ToString() == "F")
                {
                    return 0;
                }
                else if (strRetScalar.ToString() == "T")
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetPrivilegeValue", "DBRoles.cs");
                return sqlEx.Number;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "InsertPrivilegeValue", "DBRoles.cs");
                return -305;
            }
        }

        /// <summary>
        /// Counts a module's KT_MODULE_FEATURES rows, leaving out the one feature name excluded in
        /// the query, and returns the count. Any error is logged and returns 1, so a result of 1
        /// can mean either one feature or a failure. The connection is closed after the read.
        /// </summary>
        public int GetMasterPrivileges(string strModuleID)
        {
            try
            {
                string strSQL = "";
                int iRowCount;

                strSQL = "select count(1) from KT_MODULE_FEATURES where kf_module_id= @ModuleId AND KF_FEATURE_NAME <> 'Contact TIS-Web' ";

                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                SqlCommand cmd = sqldb.CreateCommand();
                cmd.CommandText = strSQL;
                cmd.Parameters.Add(new SqlParameter("@ModuleId", strModuleID ?? ""));
                // COUNT returns an int, so ExecuteScalar's boxed result unboxes directly with the
                // cast.
                iRowCount = (int)cmd.ExecuteScalar();
                sqldb.Close();
                return iRowCount;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "GetMasterPrivileges", "DBSecurity.cs");
                return 1;
            }
        }

        /// <summary>
        /// Counts a module's sub-features whose KF_ALL is not 'N'; a NULL KF_ALL is excluded by the
        /// &lt;&gt; test too. Errors return 1, as in GetMasterPrivileges. The connection is closed
        /// after the read.
        /// </summary>
        public int GetSubMasterPrivileges(string strModuleID)
        {
            try
            {
                string strSQL = "";
                int iRowCount;

                strSQL = "select count(1) from KT_MODULE_SUBFEATURES where kf_module_id=@ModuleId AND KF_ALL <> 'N' ";
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                
                SqlCommand cmd = sqldb.CreateCommand();
                cmd.CommandText = strSQL;
                cmd.Parameters.Add(new SqlParameter("@ModuleId", strModuleID ?? ""));
                iRowCount = (int)cmd.ExecuteScalar();
                sqldb.Close();
                return iRowCount;
            }
            catch (Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "GetSubMasterPrivileges", "DBSecurity.cs");
                return 1;
            }
        }

        /// <summary>
        /// Fills KT_MODULE with the modules in which the role has a privilege row for sub-feature
        /// code 1, one row per module because of DISTINCT. It then replaces each module name with
        /// its localized text. Errors of either kind return -152.
        /// </summary>
        public int FillAssignedModules(ref DataSet dSetRole, string RoleCode)
        {
            try
            {
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                dSetRole.Clear();
                // An empty role code is sent as 0 instead of an empty string.
                if (RoleCode == "") RoleCode = "0";
                string strQry = "SELECT DISTINCT a.KF_MODULE_ID, a.KF_MODULE_NAME FROM KT_MODULE a , KT_ROLE_PRIVS b " +
                                    "where a.KF_MODULE_ID = b.KF_MODULE_ID and b.KF_ROLE_CODE = @RoleCode" +
                                    " and kf_subfeature_code = 1";
                Logger.GetInstance().Log("Query = " + strQry, "FillAssignedModules", "DBSecurity");

                m_daSQL = new SqlDataAdapter(strQry, sqldb);
                m_daSQL.SelectCommand.Parameters.Add(new SqlParameter("@RoleCode", RoleCode));
                // Rows go into KT_MODULE, which the Clear above emptied, so the table holds only
                // this role's modules.
                m_daSQL.Fill(dSetRole, "KT_MODULE");
                for (int i = 0; i < dSetRole.Tables["KT_MODULE"].Rows.Count; i++)
                {
                    // The stored module name is looked up as a resource key with the prefix
                    // "Module." and resolved for the culture in Globals. Example: a stored name
                    // Reports is looked up as Module.Reports.
                    dSetRole.Tables["KT_MODULE"].Rows[i]["KF_MODULE_NAME"] = ResourceHandler.GetValue("Module." + dSetRole.Tables["KT_MODULE"].Rows[i]["KF_MODULE_NAME"], Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                }
                return 0;
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "FillAssignedDrvrs", "DBSecurity");
                return -152;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "FillAvailableDrvrs", "DBSecurity");
                return -152;
            }
        }

        /// <summary>
        /// The complement of FillAssignedModules: every module with no sub-feature-1 privilege row
        /// for the role, with names localized the same way. When both methods get the same role
        /// code, the two lists together split KT_MODULE between assigned and available.
        /// </summary>
        public int FillAvailableModules(ref DataSet dSetRole, string RoleCode)
        {
            try
            {
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                dSetRole.Clear();
                if (RoleCode == "") RoleCode = "0";
                string strQry = "SELECT DISTINCT KF_MODULE_ID, KF_MODULE_NAME FROM KT_MODULE "+
                                "where kf_module_id not in "+
                                "( SELECT DISTINCT a.KF_MODULE_ID FROM KT_MODULE a , KT_ROLE_PRIVS b " +
                                "where a.KF_MODULE_ID = b.KF_MODULE_ID and b.KF_ROLE_CODE =@RoleCode" + 
                                " and kf_subfeature_code = 1)";
                Logger.GetInstance().Log("Query = " + strQry, "FillAssignedModules", "DBSecurity");

                m_daSQL = new SqlDataAdapter(strQry, sqldb);
                m_daSQL.SelectCommand.Parameters.Add(new SqlParameter("@RoleCode", RoleCode));
                m_daSQL.Fill(dSetRole, "KT_MODULE");
                for (int i = 0; i < dSetRole.Tables["KT_MODULE"].Rows.Count; i++)
                {
                    dSetRole.Tables["KT_MODULE"].Rows[i]["KF_MODULE_NAME"] = ResourceHandler.GetValue("Module." + dSetRole.Tables["KT_MODULE"].Rows[i]["KF_MODULE_NAME"], Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                }
                return 0;
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "FillAssignedDrvrs", "DBSecurity");
                return -152;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "FillAvailableDrvrs", "DBSecurity");
                return -152;
            }
        }

        /// <summary>
        /// Creates or updates a role, then upserts one KT_ROLE_PRIVS row per element of inVORole,
        /// all in one transaction on the admin connection. Role fields come from inVORole[0], so
        /// the array needs at least one element. A role that CheckRoleExists does not find is
        /// inserted, and its new code is returned in Rolecode. An existing role is updated only
        /// when its stored timestamp matches Globals.strTimeStamp_Role. Returns 0, -201 on a
        /// timestamp mismatch, -200 when no timestamp row is found, -205 for SQL error 547, or -173
        /// for other failures.
        /// </summary>
        public int SaveRolePrivs(ref string Rolecode, VOPrivileges[] inVORole, DataSet dsdataPrivileges)
        {
            SqlTransaction m_trans = null;
            // The T or F letter written to kf_accessible; it is recomputed for each privilege
            // element.
            string access = "F";
            DataSet dsTimeStamp = new DataSet();
            int intNew = 0;
            string strRoleCode = "";
            try
            {
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                // CheckRoleExists runs while m_trans is still null, before any transaction exists.
                // It returns -152 on error, which is not 0, so an error sends the role down the
                // update path and into the timestamp check.
                if (CheckRoleExists(inVORole[0].RoleCode, m_trans) == 0)
                {
                    // kf_role_code is not supplied here. The code of the new row is read back
                    // below with max(kf_role_Code).
                    m_Query = "insert into KT_ROLES( kf_role_id, kf_role_desc, kf_source, kf_update_user,kf_update_date) values(@RoleID,@Desc,@Source,@Usercode,Convert(datetime,getdate(),103))";
                    intNew = 1;
                }
                else
                {
                    GetRoleTimeStamp(inVORole[0].RoleCode, ref dsTimeStamp);
                    if (dsTimeStamp.Tables[0].Rows.Count > 0)
                    {
                        intNew = 0;
                        // The stored kf_update_date is formatted with ToString and parsed back,
                        // then compared with the parsed Globals.strTimeStamp_Role. ToString drops
                        // fractions of a second, so the database side is compared at whole
                        // seconds. Any difference returns -201 before a transaction is opened, so
                        // nothing is written.
                        if (Convert.ToDateTime(dsTimeStamp.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp_Role)) != 0)
                        {
                            return -201;
                        }
                        m_Query = "update KT_ROLES set kf_role_id=@RoleID, kf_role_desc=@Desc, kf_source=@Source, kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) where kf_role_code=@RoleCode";
                    }
                    else
                        return -200;
                }

                // The transaction starts only after all checks pass, so the early returns above
                // need no rollback.
                m_trans = sqldb.BeginTransaction();

                Logger.GetInstance().Log("Query = " + m_Query, "SaveRolePrivs", "DBSecurity");
                m_commandSQL = new SqlCommand();
                m_commandSQL.Transaction = m_trans;
                m_commandSQL.CommandText = m_Query;
                m_commandSQL.Connection = m_trans.Connection;
                // Insert and update share one parameter list. Neither statement uses @UpdateDate,
                // because kf_update_date comes from getdate() on the server, and the insert does
                // not use @RoleCode. The source is always written as M.
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", inVORole[0].RoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleID", inVORole[0].RoleID));
                m_commandSQL.Parameters.Add(new SqlParameter("@Desc", inVORole[0].RoleDesc));
                m_commandSQL.Parameters.Add(new SqlParameter("@Source", "M"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                if (intNew == 1)
                {
                    // Read inside the same transaction right after the insert. The new role code
                    // is taken as the largest code in KT_ROLES, and the privilege rows below are
                    // written with it.
                    string m_StrSQL = "Select max(kf_role_Code) from KT_ROLES";
                    m_commandSQL.Transaction = m_trans;
                    m_commandSQL.CommandText = m_StrSQL;
                    strRoleCode = Convert.ToString(m_commandSQL.ExecuteScalar());
                    Rolecode = strRoleCode;
                }
                else
                {
                    strRoleCode = Convert.ToString(inVORole[0].RoleCode);
                }

                // Records in intInsertORUpdate whether the role already had privilege rows for the
                // first element's module. The select gets the open transaction and connection,
                // because a command on a connection with a pending local transaction must carry
                // that transaction.
                if (CheckPermExists(inVORole[0].RoleCode, inVORole[0].ModuleId, m_trans, sqldb) == 0)
                    intInsertORUpdate = 1;
                else
                    intInsertORUpdate = 0;
                // The privilege loop runs only when the role insert or update touched exactly one
                // row. Zero rows, for example an update whose role code matched nothing, rolls
                // back and returns -173.
                if (m_iRetExecuteQry == 1)
                {
                    for (int j = 0; j < inVORole.Length; j++)
                    {
                        // A new command for each element, because parameters are added to it but
                        // never cleared.
                        m_commandSQL = new SqlCommand();
                        m_commandSQL.Transaction = m_trans;
                        // One batch updates the privilege row when it exists for this role,
                        // module, feature and sub-feature, and inserts it otherwise, so saving the
                        // same role again does not add duplicate rows.
                        m_commandSQL.CommandText = "if exists( select 1 from KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ) "
                                     + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                                     + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                                     + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode "
                                     + "else "
                                     + "insert into KT_ROLE_PRIVS(kf_role_code, kf_module_id,kf_feature_code,kf_subfeature_code,kf_accessible,kf_add,kf_modify,kf_delete,kf_query,kf_all, "
                                     + "kf_update_user,kf_update_date) values(@RoleCode,@ModuleId,@FeatureCode,@SubFeatureCode,@Accessible,@Add,@Modify,@Delete,@Query,@All, "
                                     + "@Usercode,Convert(datetime,getdate(),103))";
                        Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "SaveRolePrivs", "DBSecurity");
                        m_commandSQL.Connection = m_trans.Connection;
                        // Accessible becomes the letter the table stores. bool.ToString() gives
                        // True, which is lower-cased to true, so only a true value yields T. Add,
                        // modify, delete, query and all are always written as T.
                        if (inVORole[j].Accessible.ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture) == "true")
                            access = "T";
                        else
                            access = "F";
                        m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                        m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", inVORole[j].ModuleId));
                        m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", inVORole[j].FeatureCode));
                        m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", inVORole[j].SubFeatureCode));
                        m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", access));
                        m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                        m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                        m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                        m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                        m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                        m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                        m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));

                        // ExecuteNonQuery returns the rows touched by the batch. A negative count
                        // stops the loop and leads to the rollback below.
                        m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                        if (m_iRetExecuteQry < 0)
                        {
                            m_iRetExecuteQry = -173;
                            break;
                        }
                    }


                    // Commit happens before DriverVehicleReports, so the GetPrivilegeValue reads
                    // it makes see the rows just saved.
                    if (m_iRetExecuteQry >= 0)
                    {
                        m_trans.Commit();
                        DriverVehicleReports(strRoleCode);
                        return 0;
                    }
                    else
                    {
                        // A failed privilege upsert also undoes the role insert or update, since
                        // both ran in m_trans.
                        m_trans.Rollback();
                        return -173;
                    }
                }
                else
                {
                    m_trans.Rollback();
                    return -173;
                }
            }
            catch (SqlException sqlEx)
            {
                // 547 is the SQL Server error number for a statement that conflicts with a
                // constraint such as a foreign key. It is reported as -205, and every other
                // database error as -173.
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "SaveDrvGrp", "DBSecurity");
                if (sqlEx.Number == 547)
                    return -205;
                return -173;
            }
            catch (System.Exception Ex)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + Ex.Message, "SaveDrvGrp", "DBSecurity");
                return -173;
            }
        }

        /// <summary>
        /// Derives four fixed privilege rows for a role from groups of sub-features picked by the
        /// last character of KF_SUBFEATURE_KEY. Keys ending in 1 (except DRR1) drive module 1,
        /// feature 3, sub-feature 6. Keys ending in 2 (except VHL2) drive 1/3/7, keys ending in 3
        /// (except RSE3) drive 2/3/7, and keys ending in 4 drive 5/1/9. There is no try block, so
        /// database errors propagate to the caller; otherwise the method returns 0.
        /// </summary>
        public int DriverVehicleReports(string strRoleCode)
        {
            DataSet dsSubFeature = new DataSet();

            // Reads every sub-feature of every module once, so that the four loops below can
            // filter on the key suffix in memory.
            SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

            string strQuery = "SELECT * FROM KT_MODULE_SUBFEATURES";

            SqlDataAdapter sqlDt = new SqlDataAdapter(strQuery, sqldb);

            sqlDt.Fill(dsSubFeature);

            // Each group flag ends as 1, 0 or -1. A value of 1 writes F, 0 writes T, and -1 only
            // updates an existing row to F. Every flag starts at 0, so a group with no matching
            // sub-feature writes T.
            int iAccessible1 = 0;
            int iAccessible2 = 0;
            int iAccessible3 = 0;
            int iAccessible4 = 0;
            int iAccessible5 = 0;

            // Walks the rows in table order. A T stops the scan at once with the flag at 0. F
            // results and missing rows keep overwriting the flag, so the last of them decides.
            // Example: F, F, none gives -1; F, T gives 0; F, F gives 1. GetPrivilegeValue is
            // called a second time for the same row whenever the first call did not return 0.
            for (int i = 0; i < dsSubFeature.Tables[0].Rows.Count; i++)
            {
                if (dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_KEY"].ToString().EndsWith("1") && dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_KEY"].ToString() != "DRR1")
                {
                    if (GetPrivilegeValue(strRoleCode, dsSubFeature.Tables[0].Rows[i]["KF_MODULE_ID"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_FEATURE_CODE"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_CODE"].ToString()) == 0)
                    {
                        iAccessible1 = 1;
                    }
                    else
                    {
                        if (GetPrivilegeValue(strRoleCode, dsSubFeature.Tables[0].Rows[i]["KF_MODULE_ID"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_FEATURE_CODE"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_CODE"].ToString()) == 1)
                        {
                            iAccessible1 = 0;
                            break;
                        }
                        else
                        {
                            iAccessible1 = -1;
                        }
                    }
                }
            }

            if (iAccessible1 == 1)
            {
                // Upserts the first target row with Accessible F. This reuses the shared
                // m_commandSQL without setting its Connection or Transaction, so it runs on
                // whatever the caller's last command on this instance was bound to.
                // Parameters.Clear is needed because the object keeps earlier parameters.
                m_commandSQL.CommandText = "if exists( select 1 from  KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ) "
                             + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                             + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                             + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode "
                             + "else "
                             + "insert into KT_ROLE_PRIVS (KF_ROLE_CODE,KF_MODULE_ID,kf_feature_code,kf_subfeature_code, "
                             + "kf_accessible,kf_add,kf_modify,kf_delete,kf_query,kf_all, "
                             + "kf_update_user,kf_update_date) "
                             + "values(@RoleCode,@ModuleId,@FeatureCode,@SubFeatureCode,@Accessible,@Add,@Modify,@Delete,@Query,@All,@Usercode, "
                             + "Convert(datetime,getdate(),103))";
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", "1"));
                m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", "3"));
                m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", "6"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", "F"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
            }
            else if (iAccessible1 == 0)
            {
                // The same upsert with Accessible T, used when some sub-feature of this group is
                // accessible or none matched.
                m_commandSQL.CommandText = "if exists(select 1 from  KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ) "
                             + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                             + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                             + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode "
                             + "else "
                             + "insert into KT_ROLE_PRIVS (KF_ROLE_CODE,KF_MODULE_ID,kf_feature_code,kf_subfeature_code, "
                             + "kf_accessible,kf_add,kf_modify,kf_delete,kf_query,kf_all, "
                             + "kf_update_user,kf_update_date) "
                             + "values(@RoleCode,@ModuleId,@FeatureCode,@SubFeatureCode,@Accessible,@Add,@Modify,@Delete,@Query,@All,@Usercode, "
                             + "Convert(datetime,getdate(),103))";
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", "1"));
                m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", "3"));
                m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", "6"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
            }
            else
            {
                // With no else branch, this only updates an existing target row to F. When the
                // role has no such row, nothing is inserted.
                m_commandSQL.CommandText = "if exists(select 1 from  KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ) "
                             + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                             + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                             + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ";
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", "1"));
                m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", "3"));
                m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", "6"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", "F"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
            }

            // Second group: keys ending in 2 except VHL2, with the same scan rules, targeting
            // sub-feature 7 of module 1, feature 3.
            for (int i = 0; i < dsSubFeature.Tables[0].Rows.Count; i++)
            {
                if (dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_KEY"].ToString().EndsWith("2") && dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_KEY"].ToString() != "VHL2")
                {
                    if (GetPrivilegeValue(strRoleCode, dsSubFeature.Tables[0].Rows[i]["KF_MODULE_ID"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_FEATURE_CODE"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_CODE"].ToString()) == 0)
                    {
                        iAccessible2 = 1;
                    }
                    else
                    {
                        if (GetPrivilegeValue(strRoleCode, dsSubFeature.Tables[0].Rows[i]["KF_MODULE_ID"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_FEATURE_CODE"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_CODE"].ToString()) == 1)
                        {
                            iAccessible2 = 0;
                            break;
                        }
                        else
                        {
                            iAccessible2 = -1;
                        }
                    }
                }
            }

            // Accessible F: the last scanned sub-feature in this group was F and none was T.
            if (iAccessible2 == 1)
            {
                m_commandSQL.CommandText = "if exists (select 1 from  KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ) "
                             + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                             + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                             + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode "
                             + "else "
                             + "insert into KT_ROLE_PRIVS (KF_ROLE_CODE,KF_MODULE_ID,kf_feature_code,kf_subfeature_code, "
                             + "kf_accessible,kf_add,kf_modify,kf_delete,kf_query,kf_all, "
                             + "kf_update_user,kf_update_date) "
                             + "values(@RoleCode,@ModuleId,@FeatureCode,@SubFeatureCode,@Accessible,@Add,@Modify,@Delete,@Query,@All,@Usercode, "
                             + "Convert(datetime,getdate(),103))";
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", "1"));
                m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", "3"));
                m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", "7"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", "F"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
            }
            else if (iAccessible2 == 0)
            {
                // Accessible T: a sub-feature of this group was found accessible, or none matched.
                m_commandSQL.CommandText = "if exists( select  1 from KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode )"
                             + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                             + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                             + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode "
                             + "else "
                             + "insert into KT_ROLE_PRIVS (KF_ROLE_CODE,KF_MODULE_ID,kf_feature_code,kf_subfeature_code, "
                             + "kf_accessible,kf_add,kf_modify,kf_delete,kf_query,kf_all, "
                             + "kf_update_user,kf_update_date) "
                             + "values(@RoleCode,@ModuleId,@FeatureCode,@SubFeatureCode,@Accessible,@Add,@Modify,@Delete,@Query,@All,@Usercode, "
                             + "Convert(datetime,getdate(),103))";
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", "1"));
                m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", "3"));
                m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", "7"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
            }
            else
            {
                // Update-only path to F for a group whose last scanned sub-feature had no
                // privilege row.
                m_commandSQL.CommandText = "if exists( select  1 from KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode )"
                             + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                             + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                             + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ";
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", "1"));
                m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", "3"));
                m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", "7"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", "F"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
            }

            // Third group: keys ending in 3 except RSE3, targeting module 2, feature 3,
            // sub-feature 7.
            for (int i = 0; i < dsSubFeature.Tables[0].Rows.Count; i++)
            {
                if (dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_KEY"].ToString().EndsWith("3") && dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_KEY"].ToString() != "RSE3")
                {
                    if (GetPrivilegeValue(strRoleCode, dsSubFeature.Tables[0].Rows[i]["KF_MODULE_ID"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_FEATURE_CODE"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_CODE"].ToString()) == 0)
                    {
                        iAccessible3 = 1;
                    }
                    else
                    {
                        if (GetPrivilegeValue(strRoleCode, dsSubFeature.Tables[0].Rows[i]["KF_MODULE_ID"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_FEATURE_CODE"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_CODE"].ToString()) == 1)
                        {
                            iAccessible3 = 0;
                            break;
                        }
                        else
                        {
                            iAccessible3 = -1;
                        }
                    }
                }
            }
            // Accessible F for the same reason as in the first two groups.
            if (iAccessible3 == 1)
            {
                m_commandSQL.CommandText = "if exists(select 1 from  KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ) "
                             + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                             + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                             + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode "
                             + "else "
                             + "insert into KT_ROLE_PRIVS (KF_ROLE_CODE,KF_MODULE_ID,kf_feature_code,kf_subfeature_code, "
                             + "kf_accessible,kf_add,kf_modify,kf_delete,kf_query,kf_all, "
                             + "kf_update_user,kf_update_date) "
                             + "values(@RoleCode,@ModuleId,@FeatureCode,@SubFeatureCode,@Accessible,@Add,@Modify,@Delete,@Query,@All,@Usercode, "
                             + "Convert(datetime,getdate(),103))";
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", "2"));
                m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", "3"));
                m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", "7"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", "F"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
            }
            else if (iAccessible3 == 0)
            {
                // Accessible T for this group.
                m_commandSQL.CommandText = " if exists (select 1 from  KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ) "
                             + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                             + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                             + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode "
                             + "else "
                             + "insert into KT_ROLE_PRIVS (KF_ROLE_CODE,KF_MODULE_ID,kf_feature_code,kf_subfeature_code, "
                             + "kf_accessible,kf_add,kf_modify,kf_delete,kf_query,kf_all, "
                             + "kf_update_user,kf_update_date) "
                             + "values(@RoleCode,@ModuleId,@FeatureCode,@SubFeatureCode,@Accessible,@Add,@Modify,@Delete,@Query,@All,@Usercode, "
                             + "Convert(datetime,getdate(),103))";
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", "2"));
                m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", "3"));
                m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", "7"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
            }
            else
            {
                // Unlike the -1 branches of the other groups, this one keeps the else insert, so a
                // missing target row is created with F.
                m_commandSQL.CommandText = " if exists (select 1 from  KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ) "
                             + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                             + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                             + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode "
                             + "else "
                             + "insert into KT_ROLE_PRIVS (KF_ROLE_CODE,KF_MODULE_ID,kf_feature_code,kf_subfeature_code, "
                             + "kf_accessible,kf_add,kf_modify,kf_delete,kf_query,kf_all, "
                             + "kf_update_user,kf_update_date) "
                             + "values(@RoleCode,@ModuleId,@FeatureCode,@SubFeatureCode,@Accessible,@Add,@Modify,@Delete,@Query,@All,@Usercode, "
                             + "Convert(datetime,getdate(),103))";
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", "2"));
                m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", "3"));
                m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", "7"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", "F"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
            }

            // Fourth group: keys ending in 4, targeting module 5, feature 1, sub-feature 9.
            for (int i = 0; i < dsSubFeature.Tables[0].Rows.Count; i++)
            {
                if (dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_KEY"].ToString().EndsWith("4") && dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_KEY"].ToString() != "ARR5")
                {
                    if (GetPrivilegeValue(strRoleCode, dsSubFeature.Tables[0].Rows[i]["KF_MODULE_ID"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_FEATURE_CODE"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_CODE"].ToString()) == 0)
                    {
                        iAccessible4 = 1;
                    }
                    else
                    {
                        if (GetPrivilegeValue(strRoleCode, dsSubFeature.Tables[0].Rows[i]["KF_MODULE_ID"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_FEATURE_CODE"].ToString(), dsSubFeature.Tables[0].Rows[i]["KF_SUBFEATURE_CODE"].ToString()) == 1)
                        {
                            iAccessible4 = 0;
                            break;
                        }
                        else
                        {
                            iAccessible4 = -1;
                        }
                    }
                }
            }

            // Accessible F: the last scanned sub-feature was F and none was T.
            if (iAccessible4 == 1)
            {
                m_commandSQL.CommandText = "if exists( select 1 from  KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ) "
                             + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                             + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                             + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode "
                             + "else "
                             + "insert into KT_ROLE_PRIVS (KF_ROLE_CODE,KF_MODULE_ID,kf_feature_code,kf_subfeature_code, "
                             + "kf_accessible,kf_add,kf_modify,kf_delete,kf_query,kf_all, "
                             + "kf_update_user,kf_update_date) "
                             + "values(@RoleCode,@ModuleId,@FeatureCode,@SubFeatureCode,@Accessible,@Add,@Modify,@Delete,@Query,@All,@Usercode, "
                             + "Convert(datetime,getdate(),103))";
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", "5"));
                m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", "1"));
                m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", "9"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", "F"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
            }
            else if (iAccessible4 == 0)
            {
                // Accessible T: a sub-feature ending in 4 was accessible, or none matched.
                m_commandSQL.CommandText = "if exists(select 1 from  KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ) "
                             + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                             + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                             + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode "
                             + "else "
                             + "insert into KT_ROLE_PRIVS (KF_ROLE_CODE,KF_MODULE_ID,kf_feature_code,kf_subfeature_code, "
                             + "kf_accessible,kf_add,kf_modify,kf_delete,kf_query,kf_all, "
                             + "kf_update_user,kf_update_date) "
                             + "values(@RoleCode,@ModuleId,@FeatureCode,@SubFeatureCode,@Accessible,@Add,@Modify,@Delete,@Query,@All,@Usercode, "
                             + "Convert(datetime,getdate(),103))";
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", "5"));
                m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", "1"));
                m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", "9"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));

                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
            }
            else
            {
                // Update-only path to F, with no insert when the row is missing.
                m_commandSQL.CommandText = "if exists(select 1 from  KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ) "
                             + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                             + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                             + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ";
                m_commandSQL.Parameters.Clear();
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", strRoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", "5"));
                m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", "1"));
                m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", "9"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", "F"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
            }
            // The write counts above are stored in m_iRetExecuteQry but do not change the result.
            return 0;
        }

        /// <summary>
        /// Creates a login and copies its starting data in two phases. Phase one, on the admin
        /// connection, inserts the kt_login_details row with oper code Globals.UserDetCode and
        /// writes session values through CreateSessionInfo, which commits. Phase two, in a
        /// company-database transaction, inserts the assigned sites, copies default parameters and
        /// copies the current operator's grid column settings to the new code. A phase-two failure
        /// therefore calls DeleteRollBack to delete the committed login row. Returns -206 when the
        /// role has no KT_ROLES row, -170 when phase one reports failure, -205 for SQL error 547,
        /// or -173 for other failures.
        /// </summary>
        public int InsertUserDetails(VOUser inVOUser, ref DataSet AssignedSites)
        {

            SqlTransaction m_trans = null;
            SqlTransaction m_transSites = null;
            DataSet dsTimeStamp = new DataSet();
            int iUserDetCode = 0;
            try
            {

                // The role only has to exist in KT_ROLES; its timestamp value is not compared
                // here.
                GetRoleTimeStamp(inVOUser.RoleCode, ref dsTimeStamp);
                if (dsTimeStamp.Tables[0].Rows.Count > 0)
                {
                    SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                    // The login insert and the session rows share this admin transaction.
                    m_trans = sqldb.BeginTransaction();
                    m_commandSQL = new SqlCommand();
                    m_commandSQL.Transaction = m_trans;
                    m_commandSQL.Connection = m_trans.Connection;
                    m_commandSQL.Parameters.Clear();
                    // The new operator's code comes from Globals.UserDetCode, and every row
                    // written for this user below uses it.
                    iUserDetCode = Convert.ToInt32(Globals.UserDetCode);

                    // Active-from and active-to are placed in the SQL text as dd/MM/yyyy strings,
                    // converted with style 103, the day/month/year style.
                    String strQuery = "insert into kt_login_details(kf_oper_code,kf_role_code,kf_account_id,kf_user_code,kf_user_name,kf_password,kf_active_from,kf_active_to," +
                                    "kf_audit_yes_no,kf_oper_status,kf_user_category,kf_failed_tries,kf_last_logindate,kf_lang_code,kf_email_id,kf_remarks," +
                                    "kf_loginname_update,kf_chgpass_login,kf_attach_all_sites,kf_update_user,kf_update_date,kf_password_from,kf_position_undertaking " +
                                    ") values (" +
                                    "@OperCode,@RoleCode,@AccountID,@UserCode,@UserName,@Pwd,Convert(datetime,'" + CommonFunctions.StringToDate(inVOUser.ActiveFrom).ToString("dd/MM/yyyy") + "',103)," ;
                                    // An empty ActiveTo stores NULL in kf_active_to.
                                    if (inVOUser.ActiveTo != "")
                                        strQuery = strQuery + "Convert(datetime,'" + CommonFunctions.StringToDate(inVOUser.ActiveTo).ToString("dd/MM/yyyy") + "',103)";
                                    else
                                        strQuery += "null";
                                    strQuery += ",@Audit,@OperStatus,@UserCat,@FailedTries,@LstLoginDate,@LangCode,@EmailId,@Remarks," +
                                    "@LoginNameUpdate,@ChgPassLogin,@AttachAllSites,@UpdateUser,Convert(datetime,getdate(),103),@PwdFrom,@PositionUndertaking"+
                                    ")";
                                    

                    int iRetQueryExec = 0;
                    m_commandSQL.CommandType = CommandType.Text;
                    m_commandSQL.CommandText = strQuery;
                    m_commandSQL.Parameters.Clear();
                    // Fixed values for a new login: audit Y, category USR, failed tries 0
                    // (iRetQueryExec is still 0 here), login-name-update N,
                    // change-password-at-login Y and attach-all-sites Y. The last-login and
                    // password-from dates start at the current time.
                    m_commandSQL.Parameters.Add(new SqlParameter("@OperCode", iUserDetCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", inVOUser.RoleCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@AccountID", inVOUser.AccountId));
                    m_commandSQL.Parameters.Add(new SqlParameter("@UserCode", inVOUser.UserCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@UserName", inVOUser.UserName));
                    m_commandSQL.Parameters.Add(new SqlParameter("@Pwd", inVOUser.Password));
                    m_commandSQL.Parameters.Add(new SqlParameter("@ActiveFrom", inVOUser.ActiveFrom));
                    m_commandSQL.Parameters.Add(new SqlParameter("@ActiveTo", inVOUser.ActiveTo));
                    m_commandSQL.Parameters.Add(new SqlParameter("@Audit", "Y"));
                    m_commandSQL.Parameters.Add(new SqlParameter("@OperStatus", inVOUser.Status));
                    m_commandSQL.Parameters.Add(new SqlParameter("@UserCat", "USR"));
                    m_commandSQL.Parameters.Add(new SqlParameter("@FailedTries", iRetQueryExec));
                    m_commandSQL.Parameters.Add(new SqlParameter("@LstLoginDate", DateTime.Now));
                    m_commandSQL.Parameters.Add(new SqlParameter("@LangCode", inVOUser.LanguageCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@EmailId", inVOUser.EMail));
                    m_commandSQL.Parameters.Add(new SqlParameter("@Remarks", inVOUser.Remarks));
                    m_commandSQL.Parameters.Add(new SqlParameter("@LoginNameUpdate", "N"));
                    m_commandSQL.Parameters.Add(new SqlParameter("@ChgPassLogin", "Y"));
                    m_commandSQL.Parameters.Add(new SqlParameter("@AttachAllSites", "Y"));
                    m_commandSQL.Parameters.Add(new SqlParameter("@UpdateUser", Globals.UserCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                    m_commandSQL.Parameters.Add(new SqlParameter("@PwdFrom", DateTime.Now ));
                    m_commandSQL.Parameters.Add(new SqlParameter("@PositionUndertaking", inVOUser.PositionUnsertaking ));
                    
                    iRetQueryExec = m_commandSQL.ExecuteNonQuery();


                    // Zero or more rows goes on to session info. A negative count rolls back
                    // m_trans and returns -170.
                    if (iRetQueryExec >= 0)
                    {
                        // Session rows are written in m_trans, so CreateSessionInfo's commit makes
                        // the login row and session rows permanent together. On failure it has
                        // already rolled back both, so returning -170 leaves neither behind.
                        iRetQueryExec = CreateSessionInfo(m_trans, iUserDetCode);
                        if (iRetQueryExec != 0)
                            return -170;
                        m_commandSQL = new SqlCommand();
                        // Default parameters are read on the admin connection after the commit,
                        // before that connection is switched to another database.
                        strQuery = "Select * from KT_DEFAULT_PARAM_SETTINGS";
                        DataSet oDf = new DataSet();
                        SqlDataAdapter ad = new SqlDataAdapter(strQuery, sqldb);
                        ad.Fill(oDf, "KT_DEFAULT_PARAM_SETTINGS");
                        m_commandSQL = new SqlCommand();
                        // ChangeDatabase points the same open connection at the company database
                        // named in Globals, so the column read below comes from there. @OperCode
                        // is the current operator (Globals.OperCode), whose column settings are
                        // the template copied to the new user.
                        sqldb .ChangeDatabase(Globals.GetInstance().CompanyDB);
                        strQuery = "Select * from KT_COLUMN_DETAILS WHERE KF_OPER_CODE = @OperCode";
                        DataSet odsColumn = new DataSet();
                        SqlDataAdapter Adt = new SqlDataAdapter(strQuery, sqldb);
                        Adt.SelectCommand.Parameters.Add(new SqlParameter("@OperCode", Convert.ToString(Globals.OperCode) ?? ""));
                        Adt.Fill(odsColumn, "KT_COLUMN_DETAILS");
                        sqldb.Close();
                        // Phase two uses its own company-database connection and transaction,
                        // covering only the site, parameter and column rows.
                        SqlConnection sqldbA = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                        m_transSites = sqldbA.BeginTransaction();
                        // AssignedSites is read as a KT_USER_SITES table with a Code column, the
                        // shape filled by FillAssignedSitesList and FillAvailableSitesList. When
                        // the DataSet has no tables, no site is inserted, and the check below
                        // reads the m_iRetExecuteQry value left by an earlier statement.
                        if (AssignedSites.Tables.Count > 0)
                        {
                            m_commandSQL = new SqlCommand();
                            m_commandSQL.Transaction = m_transSites;
                            for (int i = 0; i < AssignedSites.Tables["KT_USER_SITES"].Rows.Count; i++)
                            {
                                // Each site insert must add exactly one row. Any other count marks
                                // -173 and stops the loop.
                                m_commandSQL.CommandText = "insert into KT_USER_SITES (KF_OPER_CODE,KF_SITE_CODE,KF_UPDATE_USER,KF_UPDATE_DATE) values(@OperCod	,@SiteCode,@Usercode,@UpdateDate)";
                                Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "InsertUserDetails", "DBSecurity");
                                m_commandSQL.Connection = m_transSites.Connection;
                                m_commandSQL.Parameters.Clear();
                                m_commandSQL.Parameters.Add(new SqlParameter("@OperCod", iUserDetCode));
                                m_commandSQL.Parameters.Add(new SqlParameter("@SiteCode",AssignedSites.Tables["KT_USER_SITES"].Rows[i]["Code"]));
                                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));

                                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                                if (m_iRetExecuteQry == 1)
                                {

                                }
                                else
                                {
                                    m_iRetExecuteQry = -173;
                                    break;
                                }
                            }
                        }
                        if (m_iRetExecuteQry >= 0)
                        {
                            m_commandSQL = new SqlCommand();
                            m_commandSQL.Transaction = m_transSites;
                            m_commandSQL.Connection = m_transSites.Connection;
                           
                            for (int i = 0; i < oDf.Tables["KT_DEFAULT_PARAM_SETTINGS"].Rows.Count; i++)
                            {
                                // IF NOT EXISTS keeps a parameter row the user already has. When
                                // the insert is skipped, ExecuteNonQuery returns -1, which is why
                                // -1 is accepted as success in this loop.
                                m_commandSQL.CommandText = "IF NOT EXISTS (SELECT * FROM KT_PARAM_SETTINGS WHERE kf_param_code = @ParamCode AND kf_param_name = @ParamName and kf_oper_code=@OperCode ) insert into KT_PARAM_SETTINGS(KF_PARAM_CODE,KF_PARAM_NAME,KF_OPER_CODE,KF_PARAM_VALUE,kf_update_user,kf_update_date) values(@ParamCode,@ParamName,@OperCode,@ParamVal,@Usercode,Convert(datetime,getdate(),103))";
                                Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "InsertUserDetails", "DBSecurity");
                                m_commandSQL.Parameters.Clear();
                                m_commandSQL.Parameters.Add(new SqlParameter("@ParamCode", oDf.Tables["KT_DEFAULT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_CODE"]));
                                m_commandSQL.Parameters.Add(new SqlParameter("@ParamName", oDf.Tables["KT_DEFAULT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"]));
                                m_commandSQL.Parameters.Add(new SqlParameter("@OperCode", iUserDetCode));
                                m_commandSQL.Parameters.Add(new SqlParameter("@ParamVal", oDf.Tables["KT_DEFAULT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]));
                                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                                if (m_iRetExecuteQry >= -1)
                                {

                                }
                                else
                                {
                                    m_iRetExecuteQry = -173;
                                    break;
                                }
                            }
                            
                        }
                        // The column copy starts only when the last parameter statement reported 0
                        // or more rows.
                        if (m_iRetExecuteQry >= 0)
                        {
                            m_commandSQL = new SqlCommand();
                            m_commandSQL.Transaction = m_transSites;
                            m_commandSQL.Connection = m_transSites.Connection;
                            for (int i = 0; i < odsColumn.Tables["KT_COLUMN_DETAILS"].Rows.Count; i++)
                            {
                                // Copies each template column setting to the new oper code unless
                                // that column and grid already exist for it. Column id, grid id
                                // and width are converted to int before binding.
                                m_commandSQL.CommandText = "IF NOT EXISTS (SELECT * FROM KT_COLUMN_DETAILS WHERE kf_oper_code = @OperCode AND kf_column_id = @ColumnId and KF_GRID_ID=@GridId ) insert into KT_COLUMN_DETAILS(KF_OPER_CODE,kf_column_id,KF_GRID_ID,KF_COLUMN_NAME,KF_COLUMN_WIDTH,kf_updateuser,kf_update_date) values(@OperCode,@ColumnId,@GridId,@ColName,@ColWidth,@Usercode,Convert(datetime,getdate(),103))";
                                Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "InsertUserDetails", "DBSecurity");
                                m_commandSQL.Parameters.Clear();
                                m_commandSQL.Parameters.Add(new SqlParameter("@OperCode", iUserDetCode .ToString () ));
                                m_commandSQL.Parameters.Add(new SqlParameter("@ColumnId",Convert.ToInt32( odsColumn.Tables["KT_COLUMN_DETAILS"].Rows[i]["KF_COLUMN_ID"])));
                                m_commandSQL.Parameters.Add(new SqlParameter("@GridId", Convert.ToInt32(odsColumn.Tables["KT_COLUMN_DETAILS"].Rows[i]["KF_GRID_ID"])));
                                m_commandSQL.Parameters.Add(new SqlParameter("@ColName", odsColumn.Tables["KT_COLUMN_DETAILS"].Rows[i]["KF_COLUMN_NAME"]));
                                m_commandSQL.Parameters.Add(new SqlParameter("@ColWidth", Convert.ToInt32(odsColumn.Tables["KT_COLUMN_DETAILS"].Rows[i]["KF_COLUMN_WIDTH"]))); 
                                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                                if (m_iRetExecuteQry >= -1)
                                {

                                }
                                else
                                {
                                    m_iRetExecuteQry = -173;
                                    break;
                                }
                            }
                          
                            // Commit makes the site, parameter and column rows permanent; the
                            // login and session rows were committed earlier by CreateSessionInfo.
                            if (m_iRetExecuteQry >= -1)
                            {
                                m_transSites.Commit();
                                return 0;
                            }
                            else
                            {
                                // Rolling back phase two does not reach the login row already
                                // committed in phase one, so DeleteRollBack removes it explicitly.
                                m_transSites.Rollback();
                                sqldbA.Close();
                                DeleteRollBack(iUserDetCode);
                                return -173;
                            }
                        }
                        else
                        {
                            m_transSites.Rollback();
                            sqldbA.Close();
                            DeleteRollBack(iUserDetCode);
                            return -173;
                        }

                    }
                    else
                    {
                        // The insert reported a negative count before anything was committed, so
                        // rolling back m_trans undoes it.
                        m_trans.Rollback();
                        return -170;
                    }
                }
                else
                    return -206;
            }
            catch (SqlException sqlEx)
            {
                // The sites transaction is rolled back first when it exists. Otherwise the admin
                // transaction is rolled back only while it still has a connection, since a
                // committed or rolled-back SqlTransaction has a null Connection. DeleteRollBack
                // then deletes the login row, whichever phase failed.
                if (m_transSites != null)
                    m_transSites.Rollback();
                else if (m_trans != null && m_trans.Connection != null)
                    m_trans.Rollback();
                DeleteRollBack(iUserDetCode);
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "InsertUserDetails", "DBSecurity");
                if (sqlEx.Number == 547)
                    return -205;
                return -173;
            }
            catch (System.Exception Ex)
            {
                if (m_transSites != null)
                    m_transSites.Rollback();
                else if (m_trans != null && m_trans.Connection != null)
                    m_trans.Rollback();
                DeleteRollBack(iUserDetCode);
                Logger.GetInstance().Log("Error : " + Ex.Message, "InsertUserDetails", "DBSecurity");
                return -173;
            }
        }

        /// <summary>
        /// Inserts one KT_SESSION_INFO row per entry of Globals.SessionInfo for the given login
        /// inside the caller's transaction. It then commits or rolls back that transaction itself,
        /// so the caller must not use it afterwards. Each insert must add exactly one row. An entry
        /// that already exists is skipped by IF NOT EXISTS, which counts as a failure and stops the
        /// loop. Returns 0 on commit, and -168 on rollback or error.
        /// </summary>
        public int CreateSessionInfo(SqlTransaction m_trans,int iLoginID)
        {
            int iReturn = 0;
            try
            {
                string strValue="";
                foreach (DictionaryEntry de in Globals.GetInstance().SessionInfo)
                {
                    // This local variable hides the class field of the same name, so the shared
                    // command is left untouched.
                    SqlCommand m_commandSQL = new SqlCommand();
                    m_commandSQL.Transaction = m_trans;
                    m_commandSQL.Connection = m_trans.Connection;
                    string InsertCmd = "if not exists(select * from kt_session_info where kf_oper_code=@KF_OPER_CODE" +
                                       " and KF_PARAM_NAME=@KF_PARAM_NAME)" +
                                       "Insert into KT_SESSION_INFO(KF_OPER_CODE,KF_PARAM_NAME,KF_PARAM_VALUE,KF_UPDATE_USER,LF_UPDATE_DATE) values(@KF_OPER_CODE,@KF_PARAM_NAME,@KF_PARAM_VALUE,@Usercode,@UpdateDate)";
                    // Null values are stored as empty strings, and the EvaluationMonth entry is
                    // always stored empty whatever its current value.
                    if (de.Value == null)
                    {
                        strValue = "";
                    }
                    else
                    {
                        strValue = de.Value.ToString();
                    }
                    if (de.Key.ToString() == "EvaluationMonth")
                        strValue = "";
                    // The login id is bound as text for KF_OPER_CODE.
                    m_commandSQL.Parameters.Add(new SqlParameter("@KF_OPER_CODE", iLoginID.ToString()));
                    m_commandSQL.Parameters.Add(new SqlParameter("@KF_PARAM_NAME", de.Key));
                    m_commandSQL.Parameters.Add(new SqlParameter("@KF_PARAM_VALUE", strValue));  
                    m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                    m_commandSQL.CommandText = InsertCmd;
                    iReturn = m_commandSQL.ExecuteNonQuery();
                    // Only a count of exactly 1 continues. A skipped insert reports -1, and that
                    // sets -173 and breaks.
                    if (iReturn == 1)
                    {

                    }
                        
                    else
                    {
                        iReturn = -173;
                        break;
                    }
                        
                }
                // Commit depends on the last count being 1. An empty SessionInfo leaves iReturn at
                // 0, so it also rolls back and returns -168.
                if (iReturn == 1)
                {
                    m_trans.Commit();
                    return 0;
                }  
                else
                {
                    m_trans.Rollback();
                    return -168;
                }
                
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "CreateSessionInfo", "DBSecurity");
                // Rolling back here also undoes the caller's login row, which was inserted earlier
                // in the same transaction.
                m_trans.Rollback();
                return -168;
            }
            catch (Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "CreateSessionInfo", "DBSecurity");
                m_trans.Rollback();
                return -168;
            }
        }

        /// <summary>
        /// Deletes the login row of one oper code on the admin connection, outside any transaction,
        /// to undo InsertUserDetails after its first phase committed. The int is formatted straight
        /// into the SQL text. There is no try block, so a failure here propagates out of the
        /// caller's catch block.
        /// </summary>
        private void DeleteRollBack(int iLoginId)
        {
            string strQuery = "delete from kt_login_details where kf_oper_code=" + iLoginId;
            SqlConnection sqldbA = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
            SqlCommand cmd = new SqlCommand(strQuery, sqldbA);
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = strQuery;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Updates a login, then replaces its site list. The role must have a KT_ROLES row, or the
        /// method returns -206. The login's stored kf_update_date must equal
        /// Globals.strTimeStamp_User, or it returns -201, and -200 when the login row is missing.
        /// The login update commits before the sites are touched, so a site failure returns -173
        /// with the login changes kept. For category CMG, whose assigned list in
        /// FillAssignedSitesList is every site, KT_USER_SITES is left untouched and 0 is returned.
        /// </summary>
        public int UpdateUserDetails(ref VOUser inVOUser, string UserCode, ref DataSet AssignedSites)
        {
            SqlTransaction m_trans = null;
            SqlTransaction m_transSites = null;
            DataSet dsUserTimeStamp = new DataSet();
            DataSet dsRoleTimeStamp = new DataSet();
            try
            {
                GetRoleTimeStamp(inVOUser.RoleCode, ref dsRoleTimeStamp);
                if (dsRoleTimeStamp.Tables[0].Rows.Count > 0)
                {
                    GetUserTimeStamp(inVOUser.OperCode, ref dsUserTimeStamp);
                    if (dsUserTimeStamp.Tables[0].Rows.Count > 0)
                    {
                        // The stored timestamp is compared at whole seconds, as in the role
                        // methods. A difference returns -201 before any transaction starts.
                        if (Convert.ToDateTime(dsUserTimeStamp.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp_User)) != 0)
                        {
                            return -201;
                        }
                        SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                        m_trans = sqldb.BeginTransaction();
                        m_commandSQL = new SqlCommand();
                        // Uses the same style-103 date strings as InsertUserDetails. Role, account
                        // id, user code, name and password are all overwritten from the VO, and
                        // the row is found by inVOUser.OperCode.
                        String stUpdate = "update kt_login_details set kf_role_code=@RoleCode,kf_account_id=@AccountID,kf_user_code=@UserCode,kf_user_name=@UserName,kf_password=@Pwd,kf_active_from= Convert(datetime,'" + CommonFunctions.StringToDate(inVOUser.ActiveFrom).ToString("dd/MM/yyyy") + "',103) ,";
                        if (inVOUser.ActiveTo != "")
                            stUpdate = stUpdate + "kf_active_to=Convert(datetime,'" + CommonFunctions.StringToDate(inVOUser.ActiveTo).ToString("dd/MM/yyyy") + "',103),";
                        else
                            stUpdate += "kf_active_to=null,";

                        stUpdate += " kf_oper_status=@OperStatus,kf_lang_code=@LangCode,kf_email_id=@EmailId,kf_remarks=@Remarks,kf_update_user=@UpdateUser,kf_update_date=Convert(datetime,getdate(),103),kf_password_from=@PwdFrom,KF_POSITION_UNDERTAKING = @PosUnd" +
                                    " where kf_oper_code=@OperCode";
                        m_commandSQL.CommandText = stUpdate;
                        m_commandSQL.Transaction = m_trans;
                        m_commandSQL.Connection = m_trans.Connection;
                        m_commandSQL.Parameters.Clear();
                        m_commandSQL.Parameters.Add(new SqlParameter("@OperCode", inVOUser.OperCode));
                        m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", inVOUser.RoleCode));
                        m_commandSQL.Parameters.Add(new SqlParameter("@AccountID", inVOUser.AccountId));
                        m_commandSQL.Parameters.Add(new SqlParameter("@UserCode", inVOUser.UserCode));
                        m_commandSQL.Parameters.Add(new SqlParameter("@UserName", inVOUser.UserName));
                        m_commandSQL.Parameters.Add(new SqlParameter("@Pwd", inVOUser.Password));
                        m_commandSQL.Parameters.Add(new SqlParameter("@ActiveFrom", inVOUser.ActiveFrom));
                        m_commandSQL.Parameters.Add(new SqlParameter("@ActiveTo", inVOUser.ActiveTo));
                        m_commandSQL.Parameters.Add(new SqlParameter("@OperStatus", inVOUser.Status));
                        m_commandSQL.Parameters.Add(new SqlParameter("@LangCode", inVOUser.LanguageCode));
                        m_commandSQL.Parameters.Add(new SqlParameter("@EmailId", inVOUser.EMail));
                        m_commandSQL.Parameters.Add(new SqlParameter("@Remarks", inVOUser.Remarks));
                        m_commandSQL.Parameters.Add(new SqlParameter("@UpdateUser", Globals.UserCode));
                        m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                        m_commandSQL.Parameters.Add(new SqlParameter("@PosUnd", inVOUser.PositionUnsertaking));
                        // Password-from is set by passing DateTime.Now.ToShortDateString(), text
                        // with no time of day, through CommonFunctions.StringToDate.
                        m_commandSQL.Parameters.Add(new SqlParameter("@PwdFrom", CommonFunctions.StringToDate( System.DateTime.Now.ToShortDateString())));

                        Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "UpdateUserDetails", "DBSecurity");
                        int iRetQueryExec = m_commandSQL.ExecuteNonQuery();

                        if (iRetQueryExec >= 0)
                        {
                            // The login update is committed here, independently of the site
                            // changes below.
                            m_trans.Commit();
                            if (inVOUser.UserCat != "CMG")
                            {
                                sqldb.Close();
                                SqlConnection sqldbA = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                                m_transSites = sqldbA.BeginTransaction();
                                m_commandSQL = new SqlCommand();
                                m_commandSQL.Transaction = m_transSites;
                                // Sites are replaced wholesale. Every site row of the user is
                                // deleted, then each row of the AssignedSites KT_USER_SITES table
                                // is inserted. An empty table leaves the user with no sites.
                                m_commandSQL.CommandText = "delete from KT_USER_SITES where KF_OPER_CODE =@OperID";
                                Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "UpdateUserDetails", "DBSecurity");
                                m_commandSQL.Connection = m_transSites.Connection;
                                m_commandSQL.Parameters.Clear();
                                m_commandSQL.Parameters.Add(new SqlParameter("@OperID", inVOUser.OperCode));
                                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                                if (m_iRetExecuteQry >= 0)
                                {
                                    m_commandSQL.Connection = m_transSites.Connection;
                                    m_commandSQL.Transaction = m_transSites;
                                    for (int i = 0; i < AssignedSites.Tables["KT_USER_SITES"].Rows.Count; i++)
                                    {
                                        m_commandSQL.CommandText = "insert into KT_USER_SITES (KF_OPER_CODE,KF_SITE_CODE,kf_update_user,kf_update_date) values(@OperID,@Site_Code,@Usercode,@UpdateDate)";
                                        m_commandSQL.Parameters.Clear();
                                        m_commandSQL.Parameters.Add(new SqlParameter("@OperID", inVOUser.OperCode));
                                        m_commandSQL.Parameters.Add(new SqlParameter("@Site_Code", AssignedSites.Tables["KT_USER_SITES"].Rows[i]["Code"]));
                                        m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                                        m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                                        m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                                        // Each insert must add exactly one row. Any other count
                                        // stops the loop and rolls back the delete as well.
                                        if (m_iRetExecuteQry == 1)
                                        {

                                        }
                                        else
                                        {
                                            m_iRetExecuteQry = -173;
                                            break;
                                        }
                                    }
                                }
                                if (m_iRetExecuteQry >= 0)
                                {
                                    m_transSites.Commit();
                                    return 0;
                                }
                                else
                                {
                                    m_transSites.Rollback();
                                    sqldbA.Close();
                                    return -173;
                                }

                            }
                            else return 0;

                        }
                        else
                        {
                            m_trans.Rollback();
                            sqldb.Close();
                            return -170;
                        }
                    }
                    // Reached when the role exists but the login has no timestamp row.
                    return -200;
                    
                }
                return -206;
            }
            catch (SqlException sqlEx)
            {
                // Every exception, including one in the site phase, returns -170.
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "UpdateUserDetails", "DBSecurity");
                return -170;
            }
            catch (System.Exception Ex)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + Ex.Message, "UpdateUserDetails", "DBSecurity");
                return -170;
            }
        }

        /// <summary>
        /// Creates or updates only the KT_ROLES row, with the same existence and timestamp checks
        /// as SaveRolePrivs, but writes no privilege rows and makes no DriverVehicleReports call.
        /// RoleCode receives the new code after an insert, or the given code after an update, and
        /// is set only when exactly one row changed. Returns 0, -201, -200, -205 for SQL error 547,
        /// or -173.
        /// </summary>
        public int SaveRole(ref string RoleCode, VOPrivileges inVORole)
        {
            SqlTransaction m_trans = null;
            int intNew = 0;
            DataSet dsTimeStamp = new DataSet();
            try
            {

                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                if (CheckRoleExists(inVORole.RoleCode, m_trans) == 0)
                {
                    m_Query = "insert into KT_ROLES( kf_role_id, kf_role_desc, kf_source, kf_update_user,kf_update_date) values(@RoleID,@Desc,@Source,@Usercode,Convert(datetime,getdate(),103))";
                    intNew = 1;
                }
                else
                {
                    GetRoleTimeStamp(inVORole.RoleCode, ref dsTimeStamp);
                    if (dsTimeStamp.Tables[0].Rows.Count > 0)
                    {
                        if (Convert.ToDateTime(dsTimeStamp.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp_Role)) != 0)
                        {
                            return -201;
                        }
                        m_Query = "update KT_ROLES set kf_role_id=@RoleID, kf_role_desc=@Desc, kf_source=@Source, kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) where kf_role_code=@RoleCode";
                    }
                    else
                        return -200;
                }

                m_trans = sqldb.BeginTransaction();

                Logger.GetInstance().Log("Query = " + m_Query, "SaveRolePrivs", "DBSecurity");
                m_commandSQL = new SqlCommand();
                m_commandSQL.Transaction = m_trans;
                m_commandSQL.CommandText = m_Query;
                m_commandSQL.Connection = m_trans.Connection;
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", inVORole.RoleCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleID", inVORole.RoleID));
                m_commandSQL.Parameters.Add(new SqlParameter("@Desc", inVORole.RoleDesc));
                m_commandSQL.Parameters.Add(new SqlParameter("@Source", "M"));
                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();

                if (m_iRetExecuteQry == 1)
                {
                    if (intNew == 1)
                    {
                        string m_StrSQL = "Select max(kf_role_Code) from KT_ROLES";
                        m_commandSQL.Transaction = m_trans;
                        m_commandSQL.CommandText = m_StrSQL;
                        // The read-back runs before Commit in the same transaction, so it sees the
                        // row just inserted.
                        RoleCode = Convert.ToString(m_commandSQL.ExecuteScalar());
                    }
                    else
                    {
                        RoleCode = Convert.ToString(inVORole.RoleCode);
                    }

                    m_trans.Commit();
                    return 0;
                }
                else
                {
                    m_trans.Rollback();
                    return -173;
                }
            }
            catch (SqlException sqlEx)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "SaveDrvGrp", "DBSecurity");
                if (sqlEx.Number == 547)
                    return -205;
                return -173;
            }
            catch (System.Exception Ex)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + Ex.Message, "SaveDrvGrp", "DBSecurity");
                return -173;
            }
        }

       

        /// <summary>
        /// Updates an existing role's id and description after the timestamp check. Once that
        /// commits, it recomputes the derived report privileges through DriverVehicleReports. A
        /// role with no KT_ROLES row returns -200 without opening a transaction, and a timestamp
        /// mismatch returns -201.
        /// </summary>
        public int UpdateRole(VOPrivileges inVORole)
        {
            SqlTransaction m_trans = null;
            DataSet dsTimeStamp = new DataSet();
            try
            {
                GetRoleTimeStamp(inVORole.RoleCode, ref dsTimeStamp);
                if (dsTimeStamp.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToDateTime(dsTimeStamp.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp_Role)) != 0)
                    {
                        return -201;
                    }
                    SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                    m_trans = sqldb.BeginTransaction();

                    m_Query = "update KT_ROLES set kf_role_id=@RoleID, kf_role_desc=@Desc, kf_source=@Source, kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) where kf_role_code=@RoleCode";

                    Logger.GetInstance().Log("Query = " + m_Query, "SaveRolePrivs", "DBSecurity");
                    m_commandSQL = new SqlCommand();
                    m_commandSQL.Transaction = m_trans;
                    m_commandSQL.CommandText = m_Query;
                    m_commandSQL.Connection = m_trans.Connection;
                    m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", inVORole.RoleCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@RoleID", inVORole.RoleID));
                    m_commandSQL.Parameters.Add(new SqlParameter("@Desc", inVORole.RoleDesc));
                    m_commandSQL.Parameters.Add(new SqlParameter("@Source", "M"));
                    m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));
                    m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();

                    // Exactly one updated row is required; 0 means no role had that code.
                    if (m_iRetExecuteQry == 1)
                    {
                        m_trans.Commit();
                        // Runs after commit, so GetPrivilegeValue reads the committed state.
                        DriverVehicleReports(inVORole.RoleCode);
                        return 0;
                    }
                    else
                    {
                        m_trans.Rollback();
                        return -173;
                    }
                }
                return -200;
            }
            catch (SqlException sqlEx)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "SaveDrvGrp", "DBSecurity");
                if (sqlEx.Number == 547)
                    return -205;
                return -173;
            }
            catch (System.Exception Ex)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + Ex.Message, "SaveDrvGrp", "DBSecurity");
                return -173;
            }
        }

        /// <summary>
        /// Deletes all privilege rows of one role in one module and stamps KT_ROLES with the
        /// current user and date, both in one transaction after the timestamp check. Touching
        /// kf_update_date changes the role's stored timestamp. A later save of this role therefore
        /// passes the timestamp check only once Globals.strTimeStamp_Role holds the new value.
        /// Errors return -162.
        /// </summary>
        public int fncSaveDelPermissions(string RoleCode, string strModuleID)
        { 
            SqlTransaction m_trans = null;
            DataSet dsTimeStamp = new DataSet();
            try
            {
                GetRoleTimeStamp(RoleCode, ref dsTimeStamp);
                if (dsTimeStamp.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToDateTime(dsTimeStamp.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp_Role)) != 0)
                    {
                        return -201;
                    }
                    DataSet dsLogins = new DataSet();
                    SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                    m_trans = sqldb.BeginTransaction();
                    m_commandSQL = new SqlCommand();
                    m_commandSQL.Transaction = m_trans;
                    m_commandSQL.CommandText = "Delete from KT_ROLE_PRIVS where kf_role_code = @RoleCode and KF_MODULE_ID= @ModuleID";
                    Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "DeleteRole", "DBSecurity");
                    m_commandSQL.Connection = m_trans.Connection;
                    m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", RoleCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@ModuleID", strModuleID));
                    int retQueryExec = m_commandSQL.ExecuteNonQuery();

                    // A delete that matched no rows returns 0 and still goes on to stamp the role.
                    if (retQueryExec >= 0)
                    {

                        m_commandSQL = new SqlCommand();
                        m_commandSQL.Transaction = m_trans;
                        m_commandSQL.Connection = m_trans.Connection;
                        // Only the update user and date change. This write is what moves the
                        // timestamp the other role methods check.
                        m_Query = "update KT_ROLES set kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                                                        + " where kf_role_code=@RoleCode";
                        m_commandSQL.CommandText = m_Query;
                        Logger.GetInstance().Log("Query = " + m_Query, "UpdateRolePrivs", "DBSecurity");
                        
                        m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", RoleCode));
                        m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                        m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", Convert.ToDateTime(DateTime.Now)));
                        m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                        if (m_iRetExecuteQry >= 0)
                        {
                            m_trans.Commit();
                            return 0;
                        }
                        else
                        {
                            m_trans.Rollback();
                            return -173;
                        }
                    }
                    else
                    {
                        m_trans.Rollback();
                        return -200;
                    }
                }
                return -200;
            }
            catch (SqlException sqlEx)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "DeleteRole", "DBSecurity");
                return -162;
            }
            catch (System.Exception Ex)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + Ex.Message, "DeleteRole", "DBSecurity");
                return -162;
            }
        }


        /// <summary>
        /// Looks for a role whose kf_role_id equals the given text, ignoring case through upper()
        /// on both sides. Returns 1 if one is found, 0 if not, and -458 on error.
        /// </summary>
        public int CheckDuplicateRoleCode(string inRoleCode)
        {
            // Runs before the try, so a null argument throws to the caller. Each single quote is
            // doubled for the N'' Unicode literal below. Example: ab'c becomes ab''c.
            string strRoleCode = inRoleCode.Replace("'", "''");
            try
            {
                DataSet dsRoles = new DataSet();
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQuery = "select kf_role_id from kt_roles where upper(kf_role_id) = upper(N'" + strRoleCode + "')";
                Logger.GetInstance().Log("Query = " + strQuery, "CheckDuplicateRoleCode", "DBSecurity");

                SqlDataAdapter sqlDt = new SqlDataAdapter(strQuery, sqldb);
                sqlDt.Fill(dsRoles, "KT_ROLES");
                if (dsRoles.Tables["KT_ROLES"].Rows.Count > 0)
                {
                    return 1;   // Duplicate Record
                }
                else
                {
                    return 0;   // NO Duplicate Record
                }
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "CheckDuplicateRoleCode", "DBSecurity");
                return -458;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "CheckDuplicateRoleCode", "DBSecurity");
                return -458;
            }
        }

        /// <summary>
        /// Update-only counterpart of SaveRolePrivs for a role that already exists. After the
        /// timestamp check it updates KT_ROLES from inVORole[0] and upserts one privilege row per
        /// element in one transaction, then calls DriverVehicleReports after commit. Each privilege
        /// row uses its own element's RoleCode. Returns 0, -201, -200 when the role row is missing,
        /// -205 for SQL error 547, or -173.
        /// </summary>
        public int UpdateRolePrivs(VOPrivileges[] inVORole)
        {
            SqlTransaction m_trans = null;
            string access = "F";
            DataSet dsTimeStamp = new DataSet();
            try
            {
                GetRoleTimeStamp(inVORole[0].RoleCode, ref dsTimeStamp);
                if (dsTimeStamp.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToDateTime(dsTimeStamp.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp_Role)) != 0)
                    {
                        return -201;
                    }
                    SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                    m_trans = sqldb.BeginTransaction();
                    m_Query = "update KT_ROLES set  kf_role_id=@RoleID, kf_role_desc=@Desc, kf_source=@Source, kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                                              + "where kf_role_code=@RoleCode";
                    Logger.GetInstance().Log("Query = " + m_Query, "UpdateRolePrivs", "DBSecurity");
                    m_commandSQL = new SqlCommand();
                    m_commandSQL.Transaction = m_trans;
                    m_commandSQL.CommandText = m_Query;
                    m_commandSQL.Connection = m_trans.Connection;
                    m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", inVORole[0].RoleCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@RoleID", inVORole[0].RoleID));
                    m_commandSQL.Parameters.Add(new SqlParameter("@Desc", inVORole[0].RoleDesc));
                    m_commandSQL.Parameters.Add(new SqlParameter("@Source", "M"));
                    m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                    m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", Convert.ToDateTime(DateTime.Now)));
                    m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                    // Runs inside the open transaction on the same connection, for the reason
                    // given at the same call in SaveRolePrivs.
                    if (CheckPermExists(inVORole[0].RoleCode, inVORole[0].ModuleId, m_trans, sqldb) == 0)
                        intInsertORUpdate = 1;
                    else
                        intInsertORUpdate = 0;
                    if (m_iRetExecuteQry == 1)
                    {
                        for (int j = 0; j < inVORole.Length; j++)
                        {
                            m_commandSQL = new SqlCommand();
                            m_commandSQL.Transaction = m_trans;
                            m_commandSQL.CommandText = "if exists (select 1 from KT_ROLE_PRIVS where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode ) "
                                         + "update KT_ROLE_PRIVS set kf_accessible=@Accessible,kf_add=@Add,kf_modify=@Modify,kf_delete=@Delete,kf_query=@Query,kf_all=@All, "
                                         + "kf_update_user=@Usercode,kf_update_date=Convert(datetime,getdate(),103) "
                                         + "where kf_role_code=@RoleCode and kf_module_id=@ModuleId and kf_feature_code=@FeatureCode and kf_subfeature_code=@SubFeatureCode "
                                         + "else "
                                         + "insert into KT_ROLE_PRIVS(kf_role_code, kf_module_id,kf_feature_code,kf_subfeature_code,kf_accessible,kf_add,kf_modify,kf_delete,kf_query,kf_all, "
                                         + "kf_update_user,kf_update_date) values(@RoleCode,@ModuleId,@FeatureCode,@SubFeatureCode,@Accessible,@Add,@Modify,@Delete,@Query,@All, "
                                         + "@Usercode,Convert(datetime,getdate(),103))";
                            if (inVORole[j].Accessible.ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture) == "true")
                                access = "T";
                            else
                                access = "F";
                            Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "SaveRolePrivs", "DBSecurity");
                            m_commandSQL.Connection = m_trans.Connection;
                            m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", inVORole[j].RoleCode));
                            m_commandSQL.Parameters.Add(new SqlParameter("@ModuleId", inVORole[j].ModuleId));
                            m_commandSQL.Parameters.Add(new SqlParameter("@FeatureCode", inVORole[j].FeatureCode));
                            m_commandSQL.Parameters.Add(new SqlParameter("@SubFeatureCode", inVORole[j].SubFeatureCode));
                            m_commandSQL.Parameters.Add(new SqlParameter("@Accessible", access));
                            m_commandSQL.Parameters.Add(new SqlParameter("@Add", "T"));
                            m_commandSQL.Parameters.Add(new SqlParameter("@Modify", "T"));
                            m_commandSQL.Parameters.Add(new SqlParameter("@Delete", "T"));
                            m_commandSQL.Parameters.Add(new SqlParameter("@Query", "T"));
                            m_commandSQL.Parameters.Add(new SqlParameter("@All", "T"));
                            m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                            m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", DateTime.Now));

                            m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                            if (m_iRetExecuteQry < 0)
                            {
                                m_iRetExecuteQry = -173;
                                break;
                            }
                        }


                        if (m_iRetExecuteQry >= 0)
                        {
                            m_trans.Commit();
                            // Derived privileges are computed for the first element's role code.
                            DriverVehicleReports(inVORole[0].RoleCode);
                            return 0;
                        }
                        else
                        {
                            m_trans.Rollback();
                            return -173;
                        }
                    }
                    else
                    {
                        m_trans.Rollback();
                        return -173;
                    }
                }
                return -200;
            }
            catch (SqlException sqlEx)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "UpdateRolePrivs", "DBSecurity");
                if (sqlEx.Number == 547)
                    return -205;
                return -173;
            }
            catch (System.Exception Ex)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + Ex.Message, "UpdateRolePrivs", "DBSecurity");
                return -173;
            }
        }

        /// <summary>
        /// Returns 1 when the account already has a login whose user code matches ignoring case, 0
        /// when it does not, and -458 on error. The check is per account, so the same code under
        /// another account id does not count.
        /// </summary>
        public int CheckDuplicateUserCode(string inUserCode, string strAccountID)
        {
            try
            {

                DataSet dsLogins = new DataSet();
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                // Both values are bound as parameters. Applying upper() to both sides makes the
                // match case-insensitive regardless of the column's collation.
                string strQuery = "select kf_user_code from kt_login_details where kf_account_id= @strAccountID and upper(kf_user_code) = upper(@inUserCode)";
                SqlCommand m_commandSQL = new SqlCommand(strQuery, sqldb);

                m_commandSQL.Parameters.Add(new SqlParameter("@inUserCode", inUserCode));
                m_commandSQL.Parameters.Add(new SqlParameter("@strAccountID", strAccountID));

                Logger.GetInstance().Log("Query = " + strQuery, "CheckDuplicateUserCode", "DBSecurity");

                SqlDataAdapter sqlDt = new SqlDataAdapter(m_commandSQL);
                sqlDt.Fill(dsLogins, "KT_LOGIN_DETAILS");
                if (dsLogins.Tables["KT_LOGIN_DETAILS"].Rows.Count > 0)
                {
                    return 1;   // Duplicate Record
                }
                else
                {
                    return 0;   // NO Duplicate Record
                }
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "CheckDuplicateUserCode", "DBSecurity");
                return -458;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "CheckDuplicateUserCode", "DBSecurity");
                return -458;
            }
        }

        /// <summary>
        /// Fills KT_ROLES in the given DataSet with the role's kf_update_date. The role methods
        /// compare this value with Globals.strTimeStamp_Role. An unknown role leaves an empty
        /// table, which those callers treat as a missing row. They pass a new DataSet and read
        /// Tables[0], so the table added here is the one they read. Returns 0 or -161.
        /// </summary>
        public int GetRoleTimeStamp(string RoleCode, ref DataSet dSetRoleList)
        {
            try
            {
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQry = "SELECT kf_update_date" +
                                " from KT_ROLES" +
                                " where KF_ROLE_CODE = @RoleCode";

                Logger.GetInstance().Log("Query = " + strQry, "GetRoleTimeStamp", "DBSecurity");

                m_daSQL = new SqlDataAdapter(strQry, sqldb);
                m_daSQL.SelectCommand.Parameters.Add(new SqlParameter("@RoleCode", RoleCode));
                m_daSQL.Fill(dSetRoleList, "KT_ROLES");

                return 0;
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetRoleTimeStamp", "DBSecurity");
                return -161;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "GetRoleTimeStamp", "DBSecurity");
                return -161;
            }
        }

        /// <summary>
        /// Same as GetRoleTimeStamp for a login: the UserCode argument is matched against
        /// KF_OPER_CODE. UpdateUserDetails compares the result with Globals.strTimeStamp_User.
        /// </summary>
        public int GetUserTimeStamp(string UserCode, ref DataSet dSetUserList)
        {
            try
            {
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQry = "SELECT kf_update_date" +
                                " from KT_LOGIN_DETAILS" +
                                " where KF_OPER_CODE = @OperCode";

                Logger.GetInstance().Log("Query = " + strQry, "GetUserTimeStamp", "DBSecurity");

                m_daSQL = new SqlDataAdapter(strQry, sqldb);
                m_daSQL.SelectCommand.Parameters.Add(new SqlParameter("@OperCode", UserCode));
                m_daSQL.Fill(dSetUserList, "KT_LOGIN_DETAILS");

                return 0;
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetUserTimeStamp", "DBSecurity");
                return -161;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "GetUserTimeStamp", "DBSecurity");
                return -161;
            }
        }

        /// <summary>
        /// Returns 1 when at least one KT_LOGIN_DETAILS row has this role code, 0 when none does,
        /// and -161 on error.
        /// </summary>
        public int CheckUserAssociated(string RoleCode)
        {
            try
            {
                DataSet dSetRoleList = new DataSet();
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                string strQry = "SELECT * from KT_LOGIN_DETAILS where KF_ROLE_CODE = @RoleCode";

                Logger.GetInstance().Log("Query = " + strQry, "CheckUserAssociated", "DBSecurity");

                m_daSQL = new SqlDataAdapter(strQry, sqldb);
                m_daSQL.SelectCommand.Parameters.Add(new SqlParameter("@RoleCode", RoleCode));
                m_daSQL.Fill(dSetRoleList, "KT_ROLES");
                if (dSetRoleList.Tables[0].Rows.Count > 0)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "CheckUserAssociated", "DBSecurity");
                return -161;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "CheckUserAssociated", "DBSecurity");
                return -161;
            }
        }

        /// <summary>
        /// Deletes the role at gridRowIndex in the KT_ROLES table filled by GetRoleList. Its
        /// privilege rows go first, then the role row, in one transaction. On success the row is
        /// also removed from the DataSet, so later indexes in that table move down by one. Returns
        /// 0, -200 when no role row had the code, or -162.
        /// </summary>
        public int DeleteRole(int gridRowIndex, ref DataSet dSetRoleList)
        {
            SqlTransaction m_trans = null;
            try
            {
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                m_trans = sqldb.BeginTransaction();
                m_commandSQL = new SqlCommand();
                m_commandSQL.Transaction = m_trans;
                m_dCol = dSetRoleList.Tables["KT_ROLES"].Columns["kf_role_code"];
                m_dColIndex = m_dCol.Ordinal;
                m_commandSQL.CommandText = "Delete from KT_ROLE_PRIVS where kf_role_code = @RoleCode ";
                Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "DeleteRole", "DBSecurity");
                m_commandSQL.Connection = m_trans.Connection;
                // Reads kf_role_code of the chosen row by ordinal; the same value is bound again
                // for the second delete.
                m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", dSetRoleList.Tables["KT_ROLES"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString()));
                int retQueryExec = m_commandSQL.ExecuteNonQuery();

                if (retQueryExec >= 0)
                {
                    m_commandSQL = new SqlCommand();
                    m_commandSQL.Transaction = m_trans;
                    m_dCol = dSetRoleList.Tables["KT_ROLES"].Columns["kf_role_code"];
                    m_dColIndex = m_dCol.Ordinal;
                    m_commandSQL.CommandText = "delete from KT_ROLES where kf_role_code = @RoleCode";
                    Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "DeleteRole", "DBSecurity");
                    m_commandSQL.Connection = m_trans.Connection;
                    m_commandSQL.Parameters.Add(new SqlParameter("@RoleCode", dSetRoleList.Tables["KT_ROLES"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString()));
                    retQueryExec = m_commandSQL.ExecuteNonQuery();

                    // Exactly one KT_ROLES row must be deleted. A count of 0 returns -200 and any
                    // other count returns -162, both after a rollback.
                    if (retQueryExec == 1)
                    {
                        Logger.GetInstance().Log("Role with Id = " + dSetRoleList.Tables["KT_ROLES"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString() + " deleted by " + Globals.UserCode, "DeleteRole", "DBSecurity");
                        DataRow drDeleteRole = dSetRoleList.Tables["KT_ROLES"].Rows[gridRowIndex];
                        drDeleteRole.Delete();
                        // AcceptChanges removes the deleted row from the table, so it is no longer
                        // kept in Deleted state.
                        dSetRoleList.Tables["KT_ROLES"].AcceptChanges();
                        m_trans.Commit();

                        return 0;
                    }
                    else
                    {
                        if (retQueryExec == 0)
                        {
                            m_trans.Rollback();
                            return -200;
                        }

                        m_trans.Rollback();
                        return -162;
                    }
                }
                else
                {
                    m_trans.Rollback();
                    return -162;
                }
            }
            catch (SqlException sqlEx)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "DeleteRole", "DBSecurity");
                return -162;
            }
            catch (System.Exception Ex)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + Ex.Message, "DeleteRole", "DBSecurity");
                return -162;
            }
        }

        /// <summary>
        /// Deletes the login at gridRowIndex in the KT_LOGIN_DETAILS table filled by GetUserList,
        /// using its OperCode column. Site rows are deleted in a company-database transaction, and
        /// session info and the login row in an admin-database transaction. Both commit only after
        /// the login delete removed exactly one row. Parameter settings are then removed through
        /// DeleteParamSettings in a third transaction, and the DataSet row is removed only when
        /// that also succeeds. Returns 0, -200, -171 or -162.
        /// </summary>
        public int DeleteUserDetails(int gridRowIndex, ref DataSet dSetUserList)
        {
            SqlTransaction m_trans = null;
            SqlTransaction m_transSites = null;
            try
            {

                SqlConnection sqldbSites = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // The company-side site delete runs first, and its transaction stays open until
                // the admin-side deletes succeed.
                m_transSites = sqldbSites.BeginTransaction();
                m_commandSQL = new SqlCommand();
                m_commandSQL.Transaction = m_transSites;
                m_dCol = dSetUserList.Tables["KT_LOGIN_DETAILS"].Columns["OperCode"];
                m_dColIndex = m_dCol.Ordinal;
                m_commandSQL.CommandText = "delete from KT_USER_SITES where KF_OPER_CODE = @OperID";
                m_commandSQL.Connection = m_transSites.Connection;
                m_commandSQL.Parameters.Add(new SqlParameter("@OperID", dSetUserList.Tables["KT_LOGIN_DETAILS"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString()));
                int retQueryExec = m_commandSQL.ExecuteNonQuery();

                if (retQueryExec >= 0)
                {
                    SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                    m_trans = sqldb.BeginTransaction();
                    // The same command object moves from the company transaction to the admin one,
                    // so both its Transaction and its Connection are switched before it runs.
                    m_commandSQL.Transaction = m_trans ;
                    m_dCol = dSetUserList.Tables["KT_LOGIN_DETAILS"].Columns["OperCode"];
                    m_dColIndex = m_dCol.Ordinal;

                    //------Delete from Session Info begins
                    m_commandSQL.CommandText = "Delete from KT_SESSION_INFO where kf_oper_code = @OperCode ";
                    // Session rows are deleted before the login row, within the same admin
                    // transaction.
                    m_commandSQL.Connection = m_trans.Connection;
                    m_commandSQL.Parameters.Clear();
                    m_commandSQL.Parameters.Add(new SqlParameter("@OperCode", dSetUserList.Tables["KT_LOGIN_DETAILS"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString()));
                    retQueryExec = m_commandSQL.ExecuteNonQuery();
                    if (retQueryExec >= 0)
                    {

                    m_commandSQL.Transaction = m_trans;
                    m_dCol = dSetUserList.Tables["KT_LOGIN_DETAILS"].Columns["OperCode"];
                    m_dColIndex = m_dCol.Ordinal;
                    m_commandSQL.CommandText = "delete from KT_LOGIN_DETAILS where kf_oper_code = @OperCode";
                    Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "DeleteUser", "DBSecurity");
                    m_commandSQL.Connection = m_trans.Connection;
                    m_commandSQL.Parameters.Clear();
                    m_commandSQL.Parameters.Add(new SqlParameter("@OperCode", dSetUserList.Tables["KT_LOGIN_DETAILS"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString()));
                    retQueryExec = m_commandSQL.ExecuteNonQuery();

                    if (retQueryExec == 1)
                    {
                        // The admin side commits first, then the sites. DeleteParamSettings runs
                        // afterwards in its own transaction, outside both.
                        m_trans.Commit();
                        m_transSites.Commit();
                        retQueryExec = DeleteParamSettings(dSetUserList.Tables["KT_LOGIN_DETAILS"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString());
                        if (retQueryExec == 0)
                        {
                            Logger.GetInstance().Log("Role with Id = " + dSetUserList.Tables["KT_LOGIN_DETAILS"].Rows[gridRowIndex].ItemArray[m_dColIndex].ToString() + " deleted by " + Globals.UserCode, "DeleteUser", "DBSecurity");
                            DataRow drDeleteRole = dSetUserList.Tables["KT_LOGIN_DETAILS"].Rows[gridRowIndex];
                            drDeleteRole.Delete();
                            dSetUserList.Tables["KT_LOGIN_DETAILS"].AcceptChanges();
                            return 0;
                        }
                        else
                        {
                            m_trans.Rollback();
                            return -171;
                        }
                        
                    }
                    else
                    {
                        if (retQueryExec == 0)
                        {
                            m_trans.Rollback();
                            return -200;
                        }
                        m_trans.Rollback();
                        return -162;
                    }
                }
                else
                {
                    m_trans.Rollback();
                    return -162;
                }
                }
                else
                {
                    // The admin transaction was never opened on this path, so only the sites
                    // transaction is rolled back.
                    m_transSites.Rollback();
                    sqldbSites.Close();
                    return -162;
                }
            }
            catch (SqlException sqlEx)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "DeleteUserDetails", "DBSecurity");
                return -162;
            }
            catch (System.Exception Ex)
            {
                if (m_trans != null) m_trans.Rollback();
                Logger.GetInstance().Log("Error : " + Ex.Message, "DeleteUserDetails", "DBSecurity");
                return -162;
            }
        }

        /// <summary>
        /// Deletes every KT_PARAM_SETTINGS row of one oper code in its own company-database
        /// transaction and closes the connection on success. Deleting zero rows still returns 0;
        /// -173 comes only from a negative count. There is no try block, so errors propagate to the
        /// caller.
        /// </summary>
        public int DeleteParamSettings(string strLoginID)
        {

            int retQueryExec = 0;
            string strQuery="";

            SqlConnection sqldb = DBConn.GetInstance ().GetConnection("CompanyDBSQL", "SQLFlag");
            SqlTransaction m_trans = null;
            m_trans = sqldb.BeginTransaction();
            SqlCommand cmd = new SqlCommand();
            cmd.Transaction = m_trans;
            cmd.CommandType = CommandType.Text;
            //------Delete from Paramsettings
            m_commandSQL = new SqlCommand();
            m_commandSQL.Transaction = m_trans;
            m_commandSQL.Connection = m_trans.Connection;
            m_commandSQL.CommandText = "Delete from KT_PARAM_SETTINGS where kf_oper_code=@OperCode";
            Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "DeleteParamSettings", "DBSecurity");
            m_commandSQL.Parameters.Add(new SqlParameter("@OperCode", strLoginID));
            retQueryExec = m_commandSQL.ExecuteNonQuery();
      
            if (retQueryExec >= 0)
            {
                m_trans.Commit();
                sqldb.Close();
                return 0;
            }
            else
            {
                m_trans.Rollback();
                return -173;
            }
        }

        /// <summary>
        /// Returns 1 when KT_ROLES holds the role code, 0 when it does not, and -152 on error. The
        /// optional transaction is attached to the select; SaveRolePrivs and SaveRole pass null.
        /// The returned code and the argument are trimmed and lower-cased before comparison, so the
        /// match holds regardless of case or surrounding spaces.
        /// </summary>
        public int CheckRoleExists(string RoleCode, SqlTransaction m_trans)
        {
            try
            {
                DataSet dSetRoleList = new DataSet();
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                dSetRoleList.Clear();
                string strQry = "SELECT KF_ROLE_CODE as RoleCode" +
                                " from KT_ROLES where KF_ROLE_CODE=@RoleCode";

                Logger.GetInstance().Log("Query = " + strQry, "CheckRoleExists", "DBSecurity");

                SqlDataAdapter sqlDt = new SqlDataAdapter(strQry, sqldb);
                sqlDt.SelectCommand.Transaction = m_trans;
                sqlDt.SelectCommand.Parameters.Add(new SqlParameter("@RoleCode", RoleCode ?? ""));
                sqlDt.Fill(dSetRoleList);
                if (dSetRoleList.Tables[0].Rows.Count > 0)
                {
                    if (dSetRoleList.Tables[0].Rows[0][0].ToString().Trim().ToLower(System.Globalization.CultureInfo.InvariantCulture) == RoleCode.Trim().ToLower(System.Globalization.CultureInfo.InvariantCulture))
                        return 1;
                    else
                        return 0;
                }
                else
                {
                    return 0;
                }
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "CheckRoleExists", "DBSecurity");
                return -152;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "CheckRoleExists", "DBSecurity");
                return -152;
            }
        }

        /// <summary>
        /// Returns 1 when the role has at least one KT_ROLE_PRIVS row in the module, 0 when it has
        /// none, and -152 on error. Unlike CheckRoleExists, it runs on the caller's connection and
        /// transaction. That lets SaveRolePrivs and UpdateRolePrivs call it while their transaction
        /// is open and see what that transaction already wrote.
        /// </summary>
        public int CheckPermExists(string RoleCode, string ModuleID, SqlTransaction m_trans, SqlConnection sqldb)
        {
            try
            {
                DataSet dSetRoleList = new DataSet();
                dSetRoleList.Clear();
                string strQry = "SELECT KF_ROLE_CODE as RoleID ,KF_MODULE_ID as ModuleID" +
                                " from KT_ROLE_PRIVS where KF_ROLE_CODE=@RoleCode" +
                                " and KF_MODULE_ID=@ModuleId";

                Logger.GetInstance().Log("Query = " + strQry, "CheckRoleExists", "DBSecurity");

                SqlDataAdapter sqlDt = new SqlDataAdapter(strQry, sqldb);
                sqlDt.SelectCommand.Transaction = m_trans;
                sqlDt.SelectCommand.Parameters.Add(new SqlParameter("@RoleCode", RoleCode ?? ""));
                sqlDt.SelectCommand.Parameters.Add(new SqlParameter("@ModuleId", ModuleID ?? ""));
                sqlDt.Fill(dSetRoleList);
                if (dSetRoleList.Tables[0].Rows.Count > 0)
                {
                    if (dSetRoleList.Tables[0].Rows[0][0].ToString().Trim().ToLower(System.Globalization.CultureInfo.InvariantCulture) == RoleCode.Trim().ToLower(System.Globalization.CultureInfo.InvariantCulture))
                        return 1;
                    else
                        return 0;
                }
                else
                {
                    return 0;
                }
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "CheckPermExists", "DBSecurity");
                return -152;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "CheckPermExists", "DBSecurity");
                return -152;
            }
        }

        /// <summary>
        /// The same test as CheckPermExists, on a connection of its own and without a transaction.
        /// </summary>
        public int CheckPermission(string RoleCode, string ModuleID)
        {
            try
            {
                DataSet dSetRoleList = new DataSet();
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                dSetRoleList.Clear();
                string strQry = "SELECT KF_ROLE_CODE as RoleID ,KF_MODULE_ID as ModuleID" +
                                " from KT_ROLE_PRIVS where KF_ROLE_CODE=@RoleCode" +
                                " and KF_MODULE_ID=@ModuleId";

                Logger.GetInstance().Log("Query = " + strQry, "CheckRoleExists", "DBSecurity");

                SqlDataAdapter sqlDt = new SqlDataAdapter(strQry, sqldb);
                sqlDt.SelectCommand.Parameters.Add(new SqlParameter("@RoleCode", RoleCode ?? ""));
                sqlDt.SelectCommand.Parameters.Add(new SqlParameter("@ModuleId", ModuleID ?? ""));
                sqlDt.Fill(dSetRoleList);
                if (dSetRoleList.Tables[0].Rows.Count > 0)
                {
                    if (dSetRoleList.Tables[0].Rows[0][0].ToString().Trim().ToLower(System.Globalization.CultureInfo.InvariantCulture) == RoleCode.Trim().ToLower(System.Globalization.CultureInfo.InvariantCulture))
                        return 1;
                    else
                        return 0;
                }
                else
                {
                    return 0;
                }
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "CheckPermExists", "DBSecurity");
                return -152;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "CheckPermExists", "DBSecurity");
                return -152;
            }
        }

        /// <summary>
        /// Fills KT_LOGIN_DETAILS with the logins of one account, excluding category DBA, joined to
        /// their role and language. Logins whose role or language code has no match are dropped by
        /// the inner joins. The RoleCode alias carries the role's KF_ROLE_ID, and OperCode is the
        /// column DeleteUserDetails reads. Returns 0 or -152.
        /// </summary>
        public int GetUserList(ref DataSet dsUserList, string strAccountID)
        {
            try
            {
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                dsUserList.Clear();

                string strQry = "SELECT a.KF_USER_CODE AS UserCode, a.KF_USER_NAME AS UserName, b.KF_ROLE_ID AS RoleCode " +
                                ",a.KF_ACTIVE_FROM AS ActiveFrom, a.KF_ACTIVE_TO AS ActiveTo, (CASE a.KF_OPER_STATUS WHEN 'a' " +
                                "THEN @Active " +
                                "ELSE @Inactive END) AS OperStatus, " +
                                "a.KF_ACCOUNT_ID AS AccountId, a.KF_PASSWORD AS Password, a.KF_AUDIT_YES_NO AS Audit_yes_no, a.KF_USER_CATEGORY AS UserCat, " +
                                "a.KF_FAILED_TRIES AS FailedTries, a.KF_LAST_LOGINDATE AS LastLoginDate, " +
                                "c.KF_LANG_DESC AS LangDesc, " +
                                "a.KF_EMAIL_ID AS EmailID, " +
                                "a.KF_REMARKS AS Remarks, a.KF_LOGINNAME_UPDATE AS LoginnameUpdate, a.KF_CHGPASS_LOGIN AS ChgPassLogin, " +
                                "a.KF_ATTACH_ALL_SITES AS AttachAllSites, a.KF_UPDATE_USER AS UpdateUser, a.KF_UPDATE_DATE AS UpdateDate, " +
                                "a.KF_PASSWORD_FROM AS PwdFrom, a.KF_OPER_CODE AS OperCode, a.KF_POSITION_UNDERTAKING AS PositionTaken " +
                                "FROM KT_LOGIN_DETAILS a INNER JOIN " +
                                "KT_ROLES b ON a.KF_ROLE_CODE = b.KF_ROLE_CODE INNER JOIN " +
                                "KT_LANGUAGE c ON a.KF_LANG_CODE = c.KF_LANG_CODE " +
                                "WHERE KF_USER_CATEGORY <> 'DBA' and a.KF_ACCOUNT_ID = @AccountId";
                Logger.GetInstance().Log("Query = " + strQry, "GetUserList", "DBSecurity");

                SqlDataAdapter sqlDt = new SqlDataAdapter(strQry, sqldb);
                // The localized Active and Inactive texts are passed as parameters, so the CASE
                // returns Active text for status a and Inactive text for any other status.
                sqlDt.SelectCommand.Parameters.Add(new SqlParameter("@Active", ResourceHandler.GetValue("SecurityReport.Active", Globals.GetInstance().Culture)));
                sqlDt.SelectCommand.Parameters.Add(new SqlParameter("@Inactive", ResourceHandler.GetValue("SecurityReport.Inactive", Globals.GetInstance().Culture)));
                sqlDt.SelectCommand.Parameters.Add(new SqlParameter("@AccountId", strAccountID));
                sqlDt.Fill(dsUserList, "KT_LOGIN_DETAILS");

                // The default view is sorted by the UserCode alias.
                dsUserList.Tables["KT_LOGIN_DETAILS"].DefaultView.Sort = dsUserList.Tables["KT_LOGIN_DETAILS"].Columns["UserCode"].ToString();
                return 0;
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetUserList", "DBSecurity");
                return -152;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "GetUserList", "DBSecurity");
                return -152;
            }
        }

        /// <summary>
        /// Reads the MaxLength value stored in the company database's KT_PARAM_SETTINGS for
        /// parameter code 1 and oper code 0.
        /// </summary>
        public int GetPasswordLength()
        {
            try
            {                
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQry = "SELECT kf_param_value" +
                                " from KT_PARAM_SETTINGS where KF_PARAM_CODE = 1 and KF_OPER_CODE=0 and kf_param_name='MaxLength'";

                Logger.GetInstance().Log("Query = " + strQry, "CheckPassword", "DBSecurity");

                SqlCommand sqlCmd = sqldb.CreateCommand();
                sqlCmd.CommandText = strQry;
                // With no row, ExecuteScalar returns null and Convert.ToInt32 turns it into 0. A
                // non-numeric value throws and is returned as -1.
                int iReturn = Convert.ToInt32(sqlCmd.ExecuteScalar());
                return iReturn;
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "GetPasswordLength", "DBSecurity");
                return -1;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "GetPasswordLength", "DBSecurity");
                return -1;
            }
        }

        /// <summary>
        /// Fills KT_USER_SITES with one operator's sites, as SiteNm and Code, sorted by name. For
        /// category CMG it lists every site in KT_SITES instead. InsertUserDetails and
        /// UpdateUserDetails read this table name and the Code column back when saving. Returns 0
        /// or -152.
        /// </summary>
        public int FillAssignedSitesList(ref DataSet dSetAssSite, string strUserID, string strUserCat)
        {

            try
            {
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                dSetAssSite.Clear();
                string strQry="";
                if(strUserCat!="CMG")
                {
                strQry = "SELECT b.KF_SITE_NAME as SiteNm , b.KF_SITE_CODE as Code , a.kf_update_user,a.kf_update_date FROM KT_USER_SITES a , KT_SITES b where a.KF_SITE_CODE = b.KF_SITE_CODE and (a.KF_OPER_CODE =@OperCode) order by SiteNm";
                }else
                {

                    strQry = "Select KF_SITE_NAME as SiteNm, KF_SITE_CODE as Code, kf_update_user, kf_update_date from KT_SITES order by KF_SITE_NAME";
                }

                Logger.GetInstance().Log("Query = " + strQry, "FillAssignedSitesList", "DBSecurity");

                m_daSQL = new SqlDataAdapter(strQry, sqldb);
                // The @OperCode parameter is added only for the non-CMG query, the only one that
                // references it.
                if (strUserCat != "CMG")
                    m_daSQL.SelectCommand.Parameters.Add(new SqlParameter("@OperCode", strUserID));
                m_daSQL.Fill(dSetAssSite, "KT_USER_SITES");
                return 0;
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "FillAssignedSitesList", "DBSecurity");
                return -152;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "FillAssignedSitesList", "DBSecurity");
                return -152;
            }
        }

        public int FillAvailableSitesList(ref DataSet dSetAvlSite, string strUserID)
        {
            try
            {
                SqlConnection sqldb = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                dSetAvlSite.Clear();
                string strQry = "";
                // Lists every site with no KT_USER_SITES row for this operator, sorted by name:
                // the complement of the non-CMG assigned list. A null operator code is sent as an
                // empty string.
                strQry = "SELECT KF_SITE_NAME as SiteNm,KF_SITE_CODE as Code,kf_update_user,kf_update_date FROM KT_SITES WHERE (KF_SITE_CODE NOT IN (SELECT KF_SITE_CODE FROM KT_USER_SITES WHERE KF_OPER_CODE = @OperCode)) order by SiteNm";
                Logger.GetInstance().Log("Query = " + strQry, "FillAvailableSitesList", "DBSecurity");

                m_daSQL = new SqlDataAdapter(strQry, sqldb);
                m_daSQL.SelectCommand.Parameters.Add(new SqlParameter("@OperCode", strUserID ?? ""));
                m_daSQL.Fill(dSetAvlSite, "KT_USER_SITES");
                return 0;
            }
            catch (SqlException sqlEx)
            {
                Logger.GetInstance().Log("Error : " + sqlEx.Message, "FillAvailableSitesList", "DBSecurity");
                return -152;
            }
            catch (System.Exception Ex)
            {
                Logger.GetInstance().Log("Error : " + Ex.Message, "FillAvailableSitesList", "DBSecurity");
                return -152;
            }
        }
    }
}
