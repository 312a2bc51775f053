/*
 * Data-access methods on the partial DBMaster class that support deleting driver cards and
 * tachograph units, check whether related download files are archived or still being processed,
 * and list countries, drivers and vehicles or move drivers to another site. Each method takes a
 * connection from the DBConn singleton using a pair of configuration keys, runs SQL on it, and
 * reports its outcome as an integer or bool instead of throwing. The check methods are read-only
 * and fill a short-lived DataSet through SqlDataAdapter. The delete and update methods run several
 * statements in one SqlTransaction through the shared fields m_command or m_commandSQL, and commit
 * only when every step reports the expected affected-row count. FillDrvrsBySite produces the
 * KT_AVL_DRIVER table layout that UpdateDriverSite later reads row by row.
 */
#region USING DIRECTIVES

using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBMaster
    {
        /// <summary>
        /// Returns 1 when at least one download file with archive status SUCCESS belongs to any
        /// card of the given driver, 0 when none does, and -196 when any exception is caught. The
        /// integer driver code is appended straight into the query text.
        /// </summary>
        public int CheckAssociatedDrvArchiveFile(int inDrvCode)
        {
            try
            {
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                String strQry;

                // The join chain runs from download file to card-file detail by download ID, to
                // driver card by card number, and then to driver by driver code. UPPER makes the
                // status match case-insensitive, so 'Success' counts as well. Only whether any row
                // exists matters, so duplicate rows from the joins do not change the result.
                strQry = "select b.KF_DOWNLOAD_ID from KT_DOWNLOAD_FILES b, KT_DCFILE_DETAIL c, KT_DRIVER d, KT_DRIVER_CARD e" +
                         " where b.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID and c.KF_DRIVERCARD_NO = e.KF_DRIVERCARD_NO" +
                         " and d.KF_DRV_CODE = e.KF_DRV_CODE and UPPER(b.KF_ARCHIVE_STATUS) = 'SUCCESS' and d.KF_DRV_CODE = " + inDrvCode;

                DataSet dsTmpAssArchives = new DataSet();
                SqlDataAdapter daTmpAssociatedArchives = new SqlDataAdapter(strQry, dbConn);
                // KT_ARCHIVE_DETAIL is only the name of the DataTable inside this local DataSet.
                // It must match the lookup two lines below.
                daTmpAssociatedArchives.Fill(dsTmpAssArchives, "KT_ARCHIVE_DETAIL");

                int iRetFlag = 0;
                if (dsTmpAssArchives.Tables["KT_ARCHIVE_DETAIL"].Rows.Count > 0)
                {
                    iRetFlag = 1;
                }
                return iRetFlag;
            }
            catch (SqlException oExSql)
            {
                Logger.GetInstance().Log("Error : " + oExSql.Message, "CheckAssociatedDrvArchiveFile", "DBMaster");
                // Both catch blocks return the same -196, so callers cannot tell a SQL error from
                // any other failure.
                return -196;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error : " + oEx.Message, "CheckAssociatedDrvArchiveFile", "DBMaster");
                return -196;
            }
        }

        /// <summary>
        /// This is the card-level version of the archive check. It returns 1 when a download file
        /// with archive status SUCCESS is recorded against this card number in KT_DCFILE_DETAIL, 0
        /// when none is, and -196 on any exception.
        /// </summary>
        public int CheckAssociatedDrvCardArchiveFile(String strDrvCardNo)
        {
            try
            {
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                String strQry;

                strQry = "select b.KF_DOWNLOAD_ID from KT_DOWNLOAD_FILES b, KT_DCFILE_DETAIL c, KT_DRIVER_CARD d where b.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID " +
                         "and c.KF_DRIVERCARD_NO = @DrvCardNo and UPPER(b.KF_ARCHIVE_STATUS) = 'SUCCESS'";

                DataSet dsTmpAssArchives = new DataSet();
                SqlDataAdapter daTmpAssociatedArchives = new SqlDataAdapter(strQry, dbConn);
                // A null card number is bound as an empty string, so the parameter always carries
                // a value.
                daTmpAssociatedArchives.SelectCommand.Parameters.AddWithValue("@DrvCardNo", strDrvCardNo ?? String.Empty);
                daTmpAssociatedArchives.Fill(dsTmpAssArchives, "KT_ARCHIVE_DETAIL");

                int iRetFlag = 0;
                if (dsTmpAssArchives.Tables["KT_ARCHIVE_DETAIL"].Rows.Count > 0)
                {
                    iRetFlag = 1;
                }

                return iRetFlag;
            }
            catch (SqlException oExSql)
            {
                Logger.GetInstance().Log("Error : " + oExSql.Message, "CheckAssociatedDrvCardArchiveFile", "DBMaster");
                return -196;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error : " + oEx.Message, "CheckAssociatedDrvCardArchiveFile", "DBMaster");
                return -196;
            }
        }

        //DC
        /// <summary>
        /// This method deletes the selected driver card with the given issue state together with its download files
        /// </summary>
        /// <param name="strDriverCardNo"></param>
        /// <param name="strMemState"></param>
        /// <returns></returns>
        public int DeleteDriverCard(String strDriverCardNo, String strMemState)
        {
            // trans is declared outside the try so that the catch block can still reach it to roll
            // back.
            SqlTransaction trans = null;
            try
            {
                Logger.GetInstance().Log("Enter function DeleteDriverCard", "DeleteDriverCard", "DBMaster");
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQry;

                // The download files that belong to this card number and issue state are deleted
                // first, then the card row itself. Both deletes run in one transaction, so either
                // both take effect or neither does.
                strQry = "delete from KT_DOWNLOAD_FILES where KF_DOWNLOAD_ID IN (select KF_DOWNLOAD_ID from KT_DCFILE_DETAIL where " +
                         "KF_DRIVERCARD_NO = @DriverCardNo and KF_ISSUE_STATE = @MemState)";
                // BeginTransaction needs an open connection, so this relies on GetConnection
                // returning one. If it does not, the call throws and the catch returns -1.
                trans = dbConn.BeginTransaction();

                m_command = new SqlCommand();
                m_command.Transaction = trans;
                m_command.CommandText = strQry;
                m_command.Parameters.AddWithValue("@DriverCardNo", strDriverCardNo ?? String.Empty);
                m_command.Parameters.AddWithValue("@MemState", strMemState ?? String.Empty);

                Logger.GetInstance().Log("Query = " + m_command.CommandText,
                                            "DeleteDriverCard", "DBMaster");

                // The command must run on the transaction's own connection. SqlCommand refuses a
                // transaction that belongs to a different connection.
                m_command.Connection = trans.Connection;
                m_iRetExecuteQry = m_command.ExecuteNonQuery();

                // For a DELETE, ExecuteNonQuery returns the number of rows affected. Any value of
                // 0 or more passes, so a card that has no download files still goes on to the card
                // delete.
                if (m_iRetExecuteQry >= 0)
                {
                    m_command = new SqlCommand();
                    m_command.Transaction = trans;
                    m_command.CommandText = "delete from KT_DRIVER_CARD where KF_DRIVERCARD_NO = @DriverCardNo and KF_ISSUE_STATE = @MemState";
                    m_command.Parameters.AddWithValue("@DriverCardNo", strDriverCardNo ?? String.Empty);
                    m_command.Parameters.AddWithValue("@MemState", strMemState ?? String.Empty);
                    m_command.Connection = trans.Connection;
                    // This log entry is written before the card delete runs. The quote doubling is
                    // applied twice, so a user code a'b appears in the log as a''''b.
                    Logger.GetInstance().Log("Driver Card " + strDriverCardNo + ", Issue State " + strMemState + " deleted by " + 
                                             Globals.UserCode.Replace("'", "''").Replace("'", "''"), "DeleteDriverCard", "DBMaster");
                    m_iRetExecuteQry = m_command.ExecuteNonQuery();

                    // The card delete also accepts 0 rows. Deleting a card number and issue state
                    // pair that does not exist therefore commits and returns 0.
                    if (m_iRetExecuteQry >= 0)
                    {
                        trans.Commit();
                        return 0;
                    }
                    else
                    {
                        trans.Rollback();
                        return -200;
                    }
                }
                else
                {
                    trans.Rollback();
                    return -200;
                }
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error: " + oEx.Message, "DeleteDriverCard", "DBMaster");
                // If GetConnection or BeginTransaction throws, trans is still null and no
                // rollback is attempted.
                if (trans != null) trans.Rollback();
                // Returning -1 separates an exception from -200, which means a step returned a
                // negative count and was rolled back.
                return -1;
            }
        }

        //DTCO
        /// <summary>
        /// This method checks whether the DTCO exists w.r.t the particular VehCode which is passed as an input parameter 
        /// </summary>
        /// <param name="inVehCode"></param>
        ///<param name="m_trans"></param>
        /// <returns></returns>
        private int CheckDTCOExist(int inVehCode, ref SqlTransaction m_trans)
        {
            // This overload runs inside a caller's open transaction and reuses its connection. It
            // returns the KF_DTCO_ID value itself, not a 1/0 flag. It also replaces the shared
            // m_command.
            try
            {
                m_command = new SqlCommand();
                m_command.Transaction = m_trans;
                m_command.Connection = m_trans.Connection;

                // When a vehicle has several DTCO rows, ExecuteScalar returns the first column of
                // whichever row comes back first. The query sets no order.
                string strQry = "select KF_DTCO_ID from KT_VEHICLE_DTCO_DETAILS where KF_VEH_CODE = " + inVehCode;

                m_command.CommandText = strQry;

                // When no row matches, ExecuteScalar returns null and Convert.ToInt32 turns that
                // into 0. A DBNull value would throw instead, and the method would return -1.
                return Convert.ToInt32(m_command.ExecuteScalar());
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error: " + oEx.Message,
                                          "CheckDTCOExist", "DBMaster.cs");
                return -1;
            }
        }
        /// <summary>
        /// This method checks whether the DTCO exists w.r.t the particular VehCode which is passed as an input parameter 
        /// </summary>
        /// <param name="inVehCode"></param>
        /// <returns></returns>
        public int CheckDTCOExist(int inVehCode)
        {
            // Unlike the transactional overload, this one runs on its own connection and returns a
            // flag: 1 when the vehicle has any DTCO row, 0 when it has none, and -1 on error.
            try
            {
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQry = "select KF_DTCO_ID from KT_VEHICLE_DTCO_DETAILS where KF_VEH_CODE = " + inVehCode;

                DataSet dsTmp = new DataSet();
                SqlDataAdapter daTmpDTCO = new SqlDataAdapter(strQry, dbConn);
                daTmpDTCO.Fill(dsTmp, "KT_VEHICLE_DTCO_DETAILS");

                int iDTCOExists = 0;
                if (dsTmp.Tables["KT_VEHICLE_DTCO_DETAILS"].Rows.Count > 0)
                {
                    iDTCOExists = 1;
                }

                return iDTCOExists;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error: " + oEx.Message,
                                           "CheckDTCOExist", "DBMaster.cs");
                return -1;
            }
        }

        //DB
        /// <summary>
        /// This method gets the list of all the countries
        /// </summary>
        /// <param name="dsCountryList"></param>
        /// <returns></returns>
        public int GetCountryList(ref DataSet dsCountryList)
        {
            // Fills the caller's DataSet from the admin database rather than the company database.
            // The DataSet must be non-null, or Fill throws and the method returns -1. Rows are
            // added to any KT_COUNTRY table already in the DataSet, so calling twice on one
            // DataSet duplicates the list.
            try
            {
                Logger.GetInstance().Log("Enter Function",
                                          "GetCountryList", "DBUtilities.cs");
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                // The first SELECT produces a row of two empty strings for each country. UNION
                // removes duplicates, so exactly one blank row is left beside the real countries.
                // If KT_COUNTRY is empty, no blank row appears either. Without ORDER BY, the
                // position of the blank row is not fixed.
                string strQry = "select '' as KF_COUNTRY_NAME, '' as KF_COUNTRY_CODE from KT_COUNTRY union select KF_COUNTRY_SHORTNAME as KF_COUNTRY_NAME, KF_COUNTRY_CODE from KT_COUNTRY";

                SqlDataAdapter daTmpCountryList = new SqlDataAdapter(strQry, dbConn);
                daTmpCountryList.Fill(dsCountryList, "KT_COUNTRY");

                return 0;

            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error: " + oEx.Message,
                                        "GetCountryList", "DBMaster.cs");
                return -1;
            }
        }

        //DTCO
        /// <summary>
        /// This method checks whether the selected DTCO has any archive files present or not
        /// </summary>
        /// <param name="strDTCOid"></param>
        /// <returns></returns>
        public int CheckAssociatedDTCOArchiveFile(String strDTCOid)
        {
            // Returns 1 when a download file with archive status SUCCESS is linked to this DTCO, 0
            // when none is, and -196 on any exception. The link runs from vehicle-unit file detail
            // to DTCO details through the unit serial number.
            try
            {
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQry = "select b.KF_DOWNLOAD_ID from KT_DOWNLOAD_FILES b, KT_VUFILE_DETAIL c, KT_VEHICLE_DTCO_DETAILS d where b.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID " +
                                "and c.KF_SERIAL_NO = d.KF_SERIAL_NO and d.KF_DTCO_ID = @DTCOid and UPPER(b.KF_ARCHIVE_STATUS) = 'SUCCESS'";

                SqlDataAdapter daTmpAssociatedArchiveFile = new SqlDataAdapter(strQry, dbConn);
                daTmpAssociatedArchiveFile.SelectCommand.Parameters.AddWithValue("@DTCOid", strDTCOid ?? String.Empty);

                DataSet dsTempDTCO = new DataSet();
                daTmpAssociatedArchiveFile.Fill(dsTempDTCO, "KT_DOWNLOAD_FILES");

                int iArchiveexists = 0;
                if (dsTempDTCO.Tables["KT_DOWNLOAD_FILES"].Rows.Count > 0)
                {
                    iArchiveexists = 1;
                }

                return iArchiveexists;
            }
            catch (SqlException oExSql)
            {
                Logger.GetInstance().Log("Error : " + oExSql.Message, "CheckAssociatedDTCOArchiveFile", "DBMaster");
                return -196;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error : " + oEx.Message, "CheckAssociatedDTCOArchiveFile", "DBMaster");
                return -196;
            }
        }

        /// <summary>
        /// This method deletes the selected DTCO
        /// </summary>
        /// <param name="strDTCOid"></param>
        /// <returns></returns>
        public int DeleteDTCO(String strDTCOid)
        {
            // The method deletes in order: the download files, the calibration rows, the DTCO row,
            // then the vehicle equipment row. If the vehicle has a previously ended equipment row,
            // the one with the highest DTCO ID is reactivated. Return codes are 0 on commit, -202
            // when the DTCO row delete does not hit exactly one row, -200 for the other step
            // failures, and -1 on an exception.
            SqlTransaction trans = null;
            try
            {
                Logger.GetInstance().Log("Enter function DeleteDTCO",
                                          "DeleteDTCO", "DBMaster");
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                trans = dbConn.BeginTransaction();

                m_command = new SqlCommand();
                m_command.Transaction = trans;
                m_command.Connection = trans.Connection;
                // The @DTCOid parameter is added once and stays on the command, while only
                // CommandText changes for each following statement.
                m_command.Parameters.AddWithValue("@DTCOid", strDTCOid ?? String.Empty);

                //Delete download files
                m_command.CommandText = "delete from KT_DOWNLOAD_FILES where KF_DOWNLOAD_ID IN (select a.KF_DOWNLOAD_ID from KT_VUFILE_DETAIL a, KT_VEHICLE_DTCO_DETAILS b where a.KF_SERIAL_NO = b.KF_SERIAL_NO" +
                                        " and b.KF_DTCO_ID = @DTCOid)";
                // Download files are found through vehicle-unit file rows whose serial number
                // matches this DTCO. Zero matches still counts as success.
                m_iRetExecuteQry = m_command.ExecuteNonQuery();

                if (m_iRetExecuteQry >= 0)
                {
                    //Delete calibration
                    m_command.CommandText = "delete from KT_DTCO_CALIBRATION where KF_DTCO_ID = @DTCOid";
                    // Calibration rows are optional. Any count of 0 or more lets the delete go on.
                    m_iRetExecuteQry = m_command.ExecuteNonQuery();

                    if (m_iRetExecuteQry >= 0)
                    {
                        //Delete the DTCO

                        m_command.CommandText = "delete from KT_VEHICLE_DTCO_DETAILS where KF_DTCO_ID = @DTCOid";
                        m_iRetExecuteQry = m_command.ExecuteNonQuery();

                        // The DTCO row itself must be deleted exactly once. If 0 rows match (an
                        // unknown ID) or more than one does, the transaction rolls back with -202.
                        if (m_iRetExecuteQry == 1)
                        {
                            //Delete and update Vehicle Equipment
                            m_command.CommandText = "select KF_VEH_CODE from KT_VEHICLE_EQUIPMENT where KF_DTCO_ID = @DTCOid";
                            // The vehicle code is read before the equipment row is deleted,
                            // because it is needed afterwards to find the vehicle's other
                            // equipment rows. When no equipment row exists, the null scalar
                            // converts to 0.
                            int iVeh_Code = Convert.ToInt32(m_command.ExecuteScalar());
                            m_command.CommandText = "delete from KT_VEHICLE_EQUIPMENT where KF_DTCO_ID = @DTCOid";
                            m_iRetExecuteQry = m_command.ExecuteNonQuery();
                            // Reactivation is only tried when exactly one equipment row was
                            // deleted. Otherwise m_iRetExecuteQry keeps the delete count, and the
                            // final check below rolls back.
                            if (m_iRetExecuteQry == 1)
                            {
                                // Looks among the vehicle's remaining equipment rows that have an
                                // end date and picks the one with the highest DTCO ID.
                                m_command.CommandText = "SELECT MAX(KF_DTCO_ID) AS MaxDTCO FROM KT_VEHICLE_EQUIPMENT WHERE KF_VEH_CODE = " + iVeh_Code + "  AND (KF_END_DATE IS NOT NULL)";
                                object objMaxDTCO = m_command.ExecuteScalar();
                                int iMaxDTCO = 0;

                                // MAX over no matching rows still returns one row, holding NULL,
                                // which arrives as DBNull.Value. In that case iMaxDTCO stays 0 and
                                // no row is reactivated.
                                if (objMaxDTCO != DBNull.Value)
                                {
                                    // The value is converted from a second run of the same query
                                    // inside the transaction, not from objMaxDTCO.
                                    iMaxDTCO = Convert.ToInt32(m_command.ExecuteScalar());
                                }

                                if (iMaxDTCO > 0)
                                {                                   
                                    // Reactivation marks the row 'Active', clears its end date,
                                    // and stamps it with the current user code (quotes doubled for
                                    // the N'' literal) and the server time from GetDate().
                                    m_command.CommandText = "Update KT_VEHICLE_EQUIPMENT set KF_EQUIPMENT_COMMENT = 'Active'," +                                                      
                                                            "KF_END_DATE = NULL ,KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'", "''") + "',KF_UPDATE_DATE = GetDate()" +
                                                            " WHERE KF_VEH_CODE= " + iVeh_Code + " and KF_DTCO_ID = " + iMaxDTCO;

                                    m_iRetExecuteQry = m_command.ExecuteNonQuery();
                                }
                            }
                            // Traces: if the equipment delete hit 1 row and nothing was
                            // reactivated, the value is still 1 and the transaction commits. If
                            // the update also hit 1 row, it commits. If the equipment delete hit 0
                            // rows, the value is 0, so a DTCO that has no equipment row rolls back
                            // with -200.
                            if (m_iRetExecuteQry == 1)
                            {
                                trans.Commit();
                                return 0;
                            }
                            else
                            {
                                trans.Rollback();
                                return -200;
                            }
                        }
                        else
                        {
                            trans.Rollback();
                            return -202;
                        }
                    }
                    else
                    {
                        trans.Rollback();
                        return -200;
                    }
                }
                else
                {
                    trans.Rollback();
                    return -200;
                }
            }
            catch (Exception oEx)
            {
                // The catch rolls back first, then logs. trans is null only if the failure
                // happened before BeginTransaction completed.
                if (trans != null) trans.Rollback();
                Logger.GetInstance().Log("Error: " + oEx.Message,
                                         "DeleteDTCO", "DBMaster");
                return -1;
            }
        }

        /// <summary>
        /// This method returns the number of files of a Driver Card whose validation, evaluation or archiving is in process
        /// </summary>
        /// <param name="strDrvCard"></param>
        /// <returns></returns>
        public int CheckFileStatusDC(string strDrvCard)
        {
            // Returns how many rows link this card number to a download file whose validation,
            // evaluation or archive status is INPROCESS, compared case-insensitively. It returns 0
            // when nothing is in process and -1 on error.
            try
            {
                Logger.GetInstance().Log("Enter Function",
                                "CheckFileStatusDC", "DBMaster");
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                String strQry = "select b.KF_DOWNLOAD_ID from KT_DOWNLOAD_FILES b, KT_DCFILE_DETAIL c, KT_DRIVER_CARD d " +
                                    "where b.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID and c.KF_DRIVERCARD_NO = @DrvCard" + 
                                    " and (UPPER(b.KF_VALIDATION_STATUS) = 'INPROCESS' OR UPPER(b.KF_EVALUATION_STATUS) = 'INPROCESS' OR UPPER(b.KF_ARCHIVE_STATUS) = 'INPROCESS')";

                SqlDataAdapter daTable = new SqlDataAdapter(strQry, dbConn);
                daTable.SelectCommand.Parameters.AddWithValue("@DrvCard", strDrvCard ?? String.Empty);
                DataSet dsTable = new DataSet();
                daTable.Fill(dsTable, "KT_DOWNLOAD_FILES");

                return dsTable.Tables["KT_DOWNLOAD_FILES"].Rows.Count;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error: " + oEx.Message,
                                          "CheckFileStatusDC", "DBMaster");
                return -1;
            }
        }

        /// <summary>
        /// Same check as for a driver card, but files are reached through vehicle-unit file detail
        /// and the DTCO's serial number. It returns the row count, or -1 on error.
        /// </summary>
        public int CheckFileStatusDTCO(string strDTCOID)
        {
            try
            {
                Logger.GetInstance().Log("Enter Function",
                                          "CheckFileStatusDTCO", "DBMaster");
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                String strQry = "select b.KF_DOWNLOAD_ID from KT_DOWNLOAD_FILES b, KT_VUFILE_DETAIL c, KT_VEHICLE_DTCO_DETAILS d " +
                                    "where b.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID and c.KF_SERIAL_NO = d.KF_SERIAL_NO and d.KF_DTCO_ID = @DTCOID" + 
                                    " and (UPPER(b.KF_EVALUATION_STATUS) = 'INPROCESS' OR UPPER(b.KF_VALIDATION_STATUS) = 'INPROCESS' OR UPPER(b.KF_ARCHIVE_STATUS) = 'INPROCESS')";

                SqlDataAdapter daTable = new SqlDataAdapter(strQry, dbConn);
                daTable.SelectCommand.Parameters.AddWithValue("@DTCOID", strDTCOID ?? String.Empty);
                DataSet dsTable = new DataSet();
                daTable.Fill(dsTable, "KT_DOWNLOAD_FILES");

                return dsTable.Tables["KT_DOWNLOAD_FILES"].Rows.Count;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error: " + oEx.Message,
                                          "CheckFileStatusDTCO", "DBMaster");
                return -1;
            }
        }

        /// <summary>
        /// Same in-process check for every card of one driver, going from driver code to driver
        /// card to card-file detail. The integer driver code is appended to the query text. It
        /// returns the row count, or -1 on error.
        /// </summary>
        public int CheckFileStatusDriver(int iDrvCode)
        {
            try
            {
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                String strQry = "select b.KF_DOWNLOAD_ID from KT_DOWNLOAD_FILES b, KT_DCFILE_DETAIL c, KT_DRIVER d, KT_DRIVER_CARD e " +
                                    "where b.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID and c.KF_DRIVERCARD_NO = e.KF_DRIVERCARD_NO " +
                                    "and d.KF_DRV_CODE = e.KF_DRV_CODE  and d.KF_DRV_CODE = " + iDrvCode + 
                                    " AND (UPPER(b.KF_EVALUATION_STATUS) = 'INPROCESS' OR UPPER(b.KF_VALIDATION_STATUS) = 'INPROCESS' OR UPPER(b.KF_ARCHIVE_STATUS) = 'INPROCESS')";

                SqlDataAdapter daTable = new SqlDataAdapter(strQry, dbConn);
                DataSet dsTable = new DataSet();
                daTable.Fill(dsTable, "KT_DOWNLOAD_FILES");

                return dsTable.Tables["KT_DOWNLOAD_FILES"].Rows.Count;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error: " + oEx.Message,
                                          "CheckFileStatusDriver", "DBMaster");
                return -1;
            }
        }

        /// <summary>
        /// Counts in-process files for a vehicle from two detail tables, both joined to the vehicle
        /// by registration number. The two result sets are added together.
        /// </summary>
        public int CheckFileStatusVehicle(int iVehCode)
        {
            try
            {
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                String strQry1 = "select b.KF_DOWNLOAD_ID from KT_DOWNLOAD_FILES b, KT_VUFILE_DETAIL c, KT_VEHICLE d " +
                                    "where b.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID and c.KF_VEH_REG_NO = d.KF_VEH_REG_NO " +
                                    "and d.KF_VEH_CODE = '" + iVehCode + "' AND (UPPER(b.KF_EVALUATION_STATUS) = 'INPROCESS' OR UPPER(b.KF_VALIDATION_STATUS) = 'INPROCESS' OR UPPER(b.KF_ARCHIVE_STATUS) = 'INPROCESS')";

                String strQry2 = "select b.KF_DOWNLOAD_ID from KT_DOWNLOAD_FILES b, KT_SVFILE_DETAIL c, KT_VEHICLE d " +
                                    "where b.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID and c.KF_VEH_REG_NO = d.KF_VEH_REG_NO " +
                                    "and d.KF_VEH_CODE = '" + iVehCode + "' AND (UPPER(b.KF_EVALUATION_STATUS) = 'INPROCESS' OR UPPER(b.KF_VALIDATION_STATUS) = 'INPROCESS' OR UPPER(b.KF_ARCHIVE_STATUS) = 'INPROCESS')";

                SqlDataAdapter daTable = new SqlDataAdapter(strQry1, dbConn);
                DataSet dsTable = new DataSet();
                daTable.Fill(dsTable, "KT_DOWNLOAD_FILES");

                // The second Fill goes into the same DataTable name, so its rows are appended to
                // the first result. For example, 2 rows from the first query plus 1 from the
                // second return 3.
                daTable = new SqlDataAdapter(strQry2, dbConn);
                daTable.Fill(dsTable, "KT_DOWNLOAD_FILES");

                return dsTable.Tables["KT_DOWNLOAD_FILES"].Rows.Count;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error: " + oEx.Message,
                                "CheckFileStatusVehicle", "DBMaster");
                return -1;
            }
        }

        /// <summary>
        /// This method checks whether the selected Site is associated(assigned) with the logged in user or not
        /// </summary>
        /// <param name="strSiteCode"></param>
        /// <returns></returns>
        public bool CheckSiteAssigned(string strSiteCode)
        {
            // Compares the given site code with the site stored on the logged-in account
            // (Globals.AccountId) in the admin database. The comparison uses string.Equals, which
            // is ordinal and case-sensitive.
            try
            {
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = dbConn;
                cmd.CommandText = "select KF_SITE_CODE from KT_ACCOUNT where KF_ACCOUNT_ID = " + Globals.AccountId;

                // If no account row exists, ExecuteScalar returns null and ToString throws. The
                // catch then returns false, so false covers both a mismatch and an error. A stored
                // NULL becomes an empty string here.
                String strSiteCodeXDB = cmd.ExecuteScalar().ToString();

                if (strSiteCode.Equals(strSiteCodeXDB))
                {
                    return true;
                }
                return false;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error: " + oEx.Message,
                                        "CheckSiteAssigned", "DBMaster");
                return false;
            }
        }

        /// <summary>
        /// Fills the caller's DataSet with the earliest chart start and the latest chart finish
        /// recorded for the vehicle. It returns 0 on success and -161 on any error.
        /// </summary>
        public int CheckVehicleChart(String strVehCode, ref DataSet dsVehicleChart)
        {
            try
            {
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // The vehicle code is parsed to int before the query is built, so non-numeric text
                // throws FormatException and the method returns -161. Because the query
                // aggregates, it always yields one row, with DBNull values when the vehicle has no
                // chart rows.
                string strQry = "SELECT min(KF_CHART_ST_DT) KF_CHART_ST_DT, max(KF_CHART_FN_DT) KF_CHART_FN_DT from KT_CHART_DRIVER_VEHICLE where KF_VEH_CODE = "
                                   + Convert.ToInt32(strVehCode);

                SqlDataAdapter daChart = new SqlDataAdapter(strQry, dbConn);
                daChart.Fill(dsVehicleChart, "KT_CHART_DRIVER_VEHICLE");

                return 0;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error : " + oEx.Message,
                                           "CheckVehicleChart", "DBMaster");
                return -161;
            }
        }

        /// <summary>
        /// Returns 0 when the driver has no KT_INF_ANL_PARAM row with status 1 or 2. When such a
        /// row exists, it returns 1 and writes the driver's forename and surname into the ref
        /// strings. It returns -1 on error.
        /// </summary>
        public int CheckHoursLawRun(int iDrvCode, ref String strDriverForename, ref String strDriverSurname)
        {
            try
            {
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQry = " SELECT KF_ANL_ID FROM KT_INF_ANL_PARAM WHERE KF_ANL_STATUS IN (1, 2) AND KF_DRV_CODE = " + iDrvCode;

                SqlDataAdapter daLawRun = new SqlDataAdapter(strQry, dbConn);
                DataSet dsLawRun = new DataSet();
                daLawRun.Fill(dsLawRun, "KT_INF_ANL_PARAM");
                int iRowCnt = dsLawRun.Tables["KT_INF_ANL_PARAM"].Rows.Count;

                if (iRowCnt == 0)
                {
                    return 0;
                }

                strQry = "SELECT KF_FOR_NM,KF_SUR_NM FROM KT_DRIVER WHERE KF_DRV_CODE = " + iDrvCode;

                daLawRun = new SqlDataAdapter(strQry, dbConn);
                daLawRun.Fill(dsLawRun, "KT_DRIVER");

                // Expects a KT_DRIVER row for the code. If there is none, Rows[0] throws, the
                // method returns -1, and both ref strings keep their incoming values.
                strDriverForename = Convert.ToString(dsLawRun.Tables["KT_DRIVER"].Rows[0]["KF_FOR_NM"]);
                strDriverSurname = Convert.ToString(dsLawRun.Tables["KT_DRIVER"].Rows[0]["KF_SUR_NM"]);

                return 1;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error: " + oEx.Message,
                                           "CheckHoursLawRun", "DBMaster");
                return -1;
            }
        }

        /// <summary>
        /// Replaces the caller's DataSet with a new one holding table KT_AVL_DRIVER, whose columns
        /// UpdateDriverSite reads later. The adapter stays in the field m_daAvlDrv after the call.
        /// </summary>
        public int FillDrvrsBySite(ref DataSet dAvlDrv, String strSiteID)
        {
            try
            {
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                dAvlDrv = new DataSet();
                dAvlDrv.Clear();

                // The name is built as surname, a space, then forename, with ISNULL so a missing
                // part becomes empty. For example, a NULL surname and a forename of A give " A".
                // Rows are sorted by surname.
                string strQry = "SELECT KF_DRV_CODE, ISNULL(KF_SUR_NM,'') + ' ' + ISNULL(KF_FOR_NM,'') KF_DRV_NAME, KF_UPDATE_USER, KF_UPDATE_DATE, KF_SITE_VALID_FROM FROM KT_DRIVER WHERE KF_SITE_CODE = " 
                                + "@SiteID ORDER BY KF_SUR_NM";

                Logger.GetInstance().Log("Query = " + strQry, "FillDrvrsBySite", "DBMaster");

                m_daAvlDrv = new SqlDataAdapter(strQry, dbConn);
                m_daAvlDrv.SelectCommand.Parameters.AddWithValue("@SiteID", strSiteID);
                m_daAvlDrv.Fill(dAvlDrv, "KT_AVL_DRIVER");

                return 0;
            }
            catch (SqlException oExSql)
            {
                Logger.GetInstance().Log("Error : " + oExSql.Message, "FillAssignedDrvrs", "DBMaster");
                return -1;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error : " + oEx.Message, "FillAvailableDrvrs", "DBMaster");
                return -1;
            }
        }

        /// <summary>
        /// The vehicle counterpart of FillDrvrsBySite. It replaces the caller's DataSet with table
        /// KT_AVL_VEHICLE for the site, sorted by registration number, and keeps the adapter in
        /// m_daAvlVhl.
        /// </summary>
        public int FillVehicleBySite(ref DataSet dAvlVhl, String strSiteID)
        {
            try
            {
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                dAvlVhl = new DataSet();
                dAvlVhl.Clear();

                string strQry = "SELECT KF_VEH_CODE, KF_VEH_REG_NO, KF_UPDATE_USER, KF_UPDATE_DATE, KF_SITE_VALID_FROM FROM KT_VEHICLE WHERE KF_SITE_CODE = "
                                 + "@SiteID ORDER BY KF_VEH_REG_NO";

                Logger.GetInstance().Log("Query = " + strQry, "FillVehicleBySite", "DBMaster");

                m_daAvlVhl = new SqlDataAdapter(strQry, dbConn);
                m_daAvlVhl.SelectCommand.Parameters.AddWithValue("@SiteID", strSiteID);
                m_daAvlVhl.Fill(dAvlVhl, "KT_AVL_VEHICLE");

                return 0;
            }
            catch (SqlException oExSql)
            {
                Logger.GetInstance().Log("Error : " + oExSql.Message, "FillVehicleBySite", "DBMaster");
                return -1;
            }
            catch (Exception oEx)
            {
                Logger.GetInstance().Log("Error : " + oEx.Message, "FillVehicleBySite", "DBMaster");
                return -1;
            }
        }


        /// <summary>
        /// Moves every driver in the KT_AVL_DRIVER table to inVODrv.AssignedSite in one
        /// transaction. After each row it calls FileChanges_Driver and DriverAssignedSiteChanged on
        /// that same transaction. It returns 0 on commit and -1 on any rollback or exception.
        /// </summary>
        public int UpdateDriverSite(ref VODriver inVODrv, ref DataSet dsAssignedDrvs, String strSiteCode)
        {
            SqlTransaction trans = null;
            try
            {
                SqlConnection dbConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                trans = dbConn.BeginTransaction();

                // If the DataSet has no tables, the method rolls back with -1. If it has tables
                // but none named KT_AVL_DRIVER, the lookup below gives null and the resulting
                // exception also leads to rollback and -1.
                if (dsAssignedDrvs.Tables.Count > 0)
                {
                    int retIdxDrv = 0;
                    for (int idxDrv = 0; idxDrv < dsAssignedDrvs.Tables["KT_AVL_DRIVER"].Rows.Count; idxDrv++)
                    {
                        // A new command is created for each row. Reusing one command would pile up
                        // duplicate parameters.
                        m_commandSQL = new SqlCommand();
                        m_commandSQL.Transaction = trans;

                        // The condition KF_SITE_CODE <> @SiteCode means a driver already at the
                        // target site affects 0 rows.
                        m_commandSQL.CommandText = "UPDATE KT_DRIVER SET KF_SITE_CODE = @SiteCode, "+                                                   
                                                   "KF_UPDATE_USER = @UpdateUser, KF_UPDATE_DATE = @UpdateDate "+
                                                   "WHERE KF_DRV_CODE = @DriverCode AND KF_SITE_CODE <> @SiteCode";
                        Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText,
                                     "UpdateDriverSite", "DBMaster");

                        m_commandSQL.Connection = trans.Connection;
                        m_commandSQL.Parameters.Add(new SqlParameter("@SiteCode", inVODrv.AssignedSite));
                        m_commandSQL.Parameters.Add(new SqlParameter("@DriverCode", dsAssignedDrvs.Tables["KT_AVL_DRIVER"].Rows[idxDrv]["KF_DRV_CODE"].ToString().Trim()));
                        m_commandSQL.Parameters.Add(new SqlParameter("@UpdateUser", dsAssignedDrvs.Tables["KT_AVL_DRIVER"].Rows[idxDrv]["KF_UPDATE_USER"].ToString().Trim()));
                        // The stored date is turned into text, parsed with the current culture,
                        // and re-sent as MM/dd/yyyy text for SQL Server to convert.
                        m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", Convert.ToDateTime(dsAssignedDrvs.Tables["KT_AVL_DRIVER"].Rows[idxDrv]["KF_UPDATE_DATE"].ToString().Trim()).ToString("MM/dd/yyyy")));
                        
                        m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();

                        // Each driver must update exactly one row. For example, with 3 rows where
                        // the second driver is already at the site, the second update affects 0
                        // rows and the whole transaction rolls back, undoing the first driver's
                        // move as well.
                        if (m_iRetExecuteQry == 1)
                        {
                            inVODrv.DriverCode = dsAssignedDrvs.Tables["KT_AVL_DRIVER"].Rows[idxDrv]["KF_DRV_CODE"].ToString().Trim();
                            // The VO is refilled for each driver before the follow-up calls, so
                            // they see the current row's code and its site-valid-from date.
                            inVODrv.SiteValidFrom = Convert.ToDateTime(dsAssignedDrvs.Tables["KT_AVL_DRIVER"].Rows[idxDrv]["KF_SITE_VALID_FROM"].ToString().Trim()).ToString("MM/dd/yyyy");

                            int iRetFlag = FileChanges_Driver(ref inVODrv, ref trans);

                            // A negative result from FileChanges_Driver rolls back every driver
                            // processed so far.
                            if (iRetFlag >= 0)
                            {
                                int iFinalRetFlag = DriverAssignedSiteChanged(ref inVODrv, ref trans);
                                retIdxDrv++;
                            }
                            else
                            {
                                retIdxDrv = -1;
                                trans.Rollback();
                                return -1;
                            }
                        }
                        else
                        {
                            retIdxDrv = -1;
                            trans.Rollback();
                            return -1;
                        }
                    }

                    // Commits only if at least one driver was processed. An empty KT_AVL_DRIVER
                    // table leaves retIdxDrv at 0 and rolls back with -1.
                    if (retIdxDrv > 0)
                    {
                        trans.Commit();
                        return 0;
                    }
                    else
                    {
                        trans.Rollback();
                        return -1;
                    }
                }
                else
                {
                    trans.Rollback();                   
                    return -1;
                }
            }
            catch (SqlException oExSql)
            {
                if (trans != null) trans.Rollback();
                Logger.GetInstance().Log("Error : " + oExSql.Message, "UpdateDriverSite", "DBMaster");
                return -1;
            }
            catch (Exception oEx)
            {
                if (trans != null) trans.Rollback();
                Logger.GetInstance().Log("Error : " + oEx.Message, "UpdateDriverSite", "DBMaster");
                return -1;
            }
        }
    }
}
