/*
 * Data-access routines on the company SQL database for moving vehicles to a site and for site-wide
 * driver rules. UpdateVehicleSite is the only routine here that uses a transaction: it updates
 * each listed vehicle, then passes that same transaction to FileChanges_Vehicle and
 * VehicleAssignedSiteChanged, committing only when all rows get through. The other routines read a
 * site's directive value, count night workers, or run one UPDATE straight on the shared
 * connection. Every routine reports failure as -1 and logs the error instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;




namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBMaster
    {
        #region Public members
        public DataSet m_dSetDriverCode = null;
        #endregion
        #region Private Members
        /// <summary>
        /// Command reused by DeleteNightWorker and SetHLaw; each call replaces it, so it only holds
        /// the last statement run.
        /// </summary>
        private SqlCommand m_command = null;
        /// <summary>
        /// Command used by UpdateVehicleSite, rebuilt for each vehicle row so every row gets fresh
        /// parameters.
        /// </summary>
        private SqlCommand m_commandSQL = null;
        DBGlobals dbGlobals = new DBGlobals();
        #endregion
        #region Methods
        /// <summary>
        /// Moves every vehicle in the KT_AVL_VEHICLE table of dsAssignedVeh to
        /// inVOVeh.AssignedSite, returning 0 after commit or -1 after rollback. The batch is
        /// all-or-nothing: one failing vehicle stops the loop and undoes earlier updates. On return
        /// inVOVeh holds the code, registration and valid-from date of the last row processed,
        /// because those fields are overwritten per row.
        /// </summary>
        public int UpdateVehicleSite(ref VOVehicle inVOVeh, ref DataSet dsAssignedVeh, string strSiteCode)
        {
           SqlTransaction Tran = null;
            try
            {
               SqlConnection sqlConnCD = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
               // The transaction starts before the checks below, so every early exit rolls it
               // back, the empty-dataset branch included.
               Tran = sqlConnCD.BeginTransaction();
                if (dsAssignedVeh.Tables.Count > 0)
                {
                    int iUpdateFlag = 0;
                    // A dataset with tables but none named KT_AVL_VEHICLE makes this lookup throw,
                    // which lands in the general catch and returns -1.
                    for (int iDsetIndex = 0; iDsetIndex < dsAssignedVeh.Tables["KT_AVL_VEHICLE"].Rows.Count; iDsetIndex++)
                    {
                        m_commandSQL = new SqlCommand();      
                        m_commandSQL.Transaction = Tran;
                        // The KF_SITE_CODE <> @SiteCode condition means a vehicle already at the
                        // target site matches no row, so the check below treats it as a failure
                        // and rolls back the whole batch.
                        m_commandSQL.CommandText = "UPDATE KT_VEHICLE SET KF_SITE_CODE = @SiteCode, KF_UPDATE_USER = @UpdateUser, KF_UPDATE_DATE = @UpdateDate WHERE KF_VEH_CODE = @VehicleCode AND KF_SITE_CODE <> @SiteCode";
                        Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "UpdateVehicleSite", "DBMaster");
                        m_commandSQL.Connection = Tran.Connection;
                        m_commandSQL.Parameters.Add(new SqlParameter("@SiteCode", inVOVeh.AssignedSite));
                        m_commandSQL.Parameters.Add(new SqlParameter("@VehicleCode", dsAssignedVeh.Tables["KT_AVL_VEHICLE"].Rows[iDsetIndex]["KF_VEH_CODE"].ToString().Trim()));
                        m_commandSQL.Parameters.Add(new SqlParameter("@UpdateUser", dsAssignedVeh.Tables["KT_AVL_VEHICLE"].Rows[iDsetIndex]["KF_UPDATE_USER"].ToString().Trim()));
                        // The stored update date is parsed and sent as month/day/year text,
                        // dropping its time of day.
                        m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", Convert.ToDateTime(dsAssignedVeh.Tables["KT_AVL_VEHICLE"].Rows[iDsetIndex]["KF_UPDATE_DATE"].ToString().Trim()).ToString("MM/dd/yyyy")));
                        m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();

                        // Exactly one row must change per vehicle code; zero (vehicle missing or
                        // already at the site) or more than one both abort.
                        if (m_iRetExecuteQry != 1)
                        {
                            iUpdateFlag = -1;
                            Tran.Rollback();
                            return -1;
                        }
                        else
                        {
                            // Filled from the current row so the two follow-up calls work on this
                            // vehicle rather than the one before.
                            inVOVeh.VehicleCode = dsAssignedVeh.Tables["KT_AVL_VEHICLE"].Rows[iDsetIndex]["KF_VEH_CODE"].ToString().Trim();
                            inVOVeh.RegistrationNumber = dsAssignedVeh.Tables["KT_AVL_VEHICLE"].Rows[iDsetIndex]["KF_VEH_REG_NO"].ToString().Trim();
                            inVOVeh.SiteValidFrom = Convert.ToDateTime(dsAssignedVeh.Tables["KT_AVL_VEHICLE"].Rows[iDsetIndex]["KF_SITE_VALID_FROM"].ToString().Trim()).ToString("MM/dd/yyyy");

                            // Runs within the same transaction, so a negative result here also
                            // undoes this vehicle's site update and all earlier ones.
                            int iRet = FileChanges_Vehicle(ref inVOVeh, ref Tran);
                            if (iRet < 0)
                            {
                                iUpdateFlag = -1;
                                Tran.Rollback();
                                return -1;
                            }
                            else
                            {
                                iRet = VehicleAssignedSiteChanged(ref inVOVeh, ref Tran);
                                iUpdateFlag++;
                            }
                        }
                    }
                    // Reached only when every row succeeded; with zero rows the count stays 0 and
                    // the empty batch is rolled back as a failure.
                    if (iUpdateFlag > 0)
                    {
                        Tran.Commit();
                        return 0;
                    }
                    else
                    {
                        iUpdateFlag = -1;
                        Tran.Rollback();
                        return -1;
                    }
                }
                else
                {
                    Tran.Rollback();
                    return -1;
                }
            }
            catch (SqlException SqlException)
            {
                // Tran is still null if getting the connection or starting the transaction threw,
                // leaving nothing to roll back.
                if (Tran != null)
                    Tran.Rollback();
                Logger.GetInstance().Log("Error : " + SqlException.Message, "UpdateVehicleSite", "DBMaster");
                return -1;
            }
            catch (Exception Exception)
            {
                if (Tran != null)
                    Tran.Rollback();
                Logger.GetInstance().Log("Error : " + Exception.Message, "UpdateVehicleSite", "DBMaster");
                return -1;
            }
        }

        /// <summary>
        /// Returns the site's KF_DIRECTIVE as an int, e.g. 2 for a site row holding 2. -1 covers
        /// cases the caller cannot tell apart: no such site, a null directive, a null site code,
        /// and a database or conversion error.
        /// </summary>
        public int CheckWorkingDirectiveAssigned(string strSiteCode)
        {
            try
            {
                DataSet dsResult = new DataSet();
                SqlConnection sqlConnCD = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSQLQuery = "SELECT KF_DIRECTIVE FROM KT_SITES WHERE KF_SITE_CODE = @SiteCode";
                Logger.GetInstance().Log("Query = " + strSQLQuery, "CheckWorkingDirectiveAssigned", "DBMaster");
                SqlDataAdapter daResult = new SqlDataAdapter(strSQLQuery, sqlConnCD);
                daResult.SelectCommand.Parameters.Add(new SqlParameter("@SiteCode", strSiteCode.Trim()));
                daResult.Fill(dsResult,"KT_DIRECTIVE");
                if (dsResult.Tables["KT_DIRECTIVE"].Rows.Count > 0)
                {
                    if (!dsResult.Tables["KT_DIRECTIVE"].Rows[0]["KF_DIRECTIVE"].Equals(DBNull.Value))
                        return Convert.ToInt32(dsResult.Tables["KT_DIRECTIVE"].Rows[0]["KF_DIRECTIVE"]);
                    else
                        return -1;
                }
                else
                    return - 1;
            }
            catch (SqlException SqlException)
            {
                Logger.GetInstance().Log("Error : " + SqlException.Message, "CheckWorkingDirectiveAssigned", "DBMaster");
                return -1;
            }
            catch (Exception Exception)
            {
                Logger.GetInstance().Log("Error : " + Exception.Message, "CheckWorkingDirectiveAssigned", "DBMaster");
                return -1;
            }
        }

        /// <summary>
        /// Counts drivers flagged KF_NIGHTWORKER = '1' across all sites whose directive is '2'.
        /// COUNT always yields one row, so no matches returns 0 from that row, while -1 means an
        /// error.
        /// </summary>
        public int GetTotalNightWorker()
        {
            try
            {
                DataSet dsResult = new DataSet();
                SqlConnection sqlConnCD = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSQLQuery = "SELECT COUNT(KF_NIGHTWORKER)KF_NIGHTWORKER FROM KT_DRIVER WHERE KF_SITE_CODE IN (SELECT KF_SITE_CODE FROM KT_SITES WHERE KF_DIRECTIVE = '2') AND KF_NIGHTWORKER ='1' ";
                Logger.GetInstance().Log("Query = " + strSQLQuery, "GetTotalNightWorker", "DBMaster");
                SqlDataAdapter daResult = new SqlDataAdapter(strSQLQuery, sqlConnCD);
                daResult.Fill(dsResult, "KT_NIGHTWORKER");
                if (dsResult.Tables["KT_NIGHTWORKER"].Rows.Count > 0)
                    return Convert.ToInt32(dsResult.Tables["KT_NIGHTWORKER"].Rows[0]["KF_NIGHTWORKER"]);
                else
                    return 0;
            }
            catch (SqlException SqlException)
            {
                Logger.GetInstance().Log("Error : " + SqlException.Message, "GetTotalNightWorker", "DBMaster");
                return -1;
            }
            catch (Exception Exception)
            {
                Logger.GetInstance().Log("Error : " + Exception.Message, "GetTotalNightWorker", "DBMaster");
                return -1;
            }
        }


        /// <summary>
        /// Clears the night-worker flag for every driver of the site, outside any transaction.
        /// Since iSiteCode is an int, only its digits reach the concatenated SQL. Returns 0
        /// whatever number of rows changed, including none, and -1 only when the statement throws.
        /// </summary>
        public int DeleteNightWorker(int iSiteCode)
        {
            try
            {
                SqlConnection sqlConnCD = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSqlDel = "UPDATE KT_DRIVER SET KF_NIGHTWORKER = '0' WHERE KF_DRV_CODE IN(SELECT KF_DRV_CODE FROM KT_DRIVER WHERE KF_SITE_CODE = " + iSiteCode + ")";
                Logger.GetInstance().Log("Query = " + strSqlDel, "DeleteNightWorker", "DBMaster");
                m_command = new SqlCommand();
                m_command.CommandText = strSqlDel;
                m_command.Connection = sqlConnCD;
                int i = m_command.ExecuteNonQuery();
                return 0;
            }
            catch (SqlException SqlException)
            {
                Logger.GetInstance().Log("Error : " + SqlException.Message, "DeleteNightWorker", "DBMaster");
                return -1;
            }
            catch (Exception Exception)
            {
                Logger.GetInstance().Log("Error : " + Exception.Message, "DeleteNightWorker", "DBMaster");
                return -1;
            }
        }

        /// <summary>
        /// Sets KF_DT_MDF to 1 in KT_INF_ANL_PARAM for every driver of the site, built and run like
        /// DeleteNightWorker; a site with no drivers still returns 0.
        /// </summary>
        public int SetHLaw(int iSiteCode)
        {
            try
            {
                SqlConnection sqlConnCD = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSqlDel = "UPDATE KT_INF_ANL_PARAM SET KF_DT_MDF = 1 WHERE KF_DRV_CODE IN(SELECT KF_DRV_CODE FROM KT_DRIVER WHERE KF_SITE_CODE = " + iSiteCode + ")";
                Logger.GetInstance().Log("Query = " + strSqlDel, "SetHLaw", "DBMaster");
                m_command = new SqlCommand();
                m_command.CommandText = strSqlDel;
                m_command.Connection = sqlConnCD;
                int i = m_command.ExecuteNonQuery();
                return 0;
            }
            catch (SqlException SqlException)
            {
                Logger.GetInstance().Log("Error : " + SqlException.Message, "SetHLaw", "DBMaster");
                return -1;
            }
            catch (Exception Exception)
            {
                Logger.GetInstance().Log("Error : " + Exception.Message, "SetHLaw", "DBMaster");
                return -1;
            }
        }
        #endregion
    }
}
