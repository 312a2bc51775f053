/*
 * Reads offending-chart data from the company SQL Server database and removes an offending chart
 * once it has been dealt with. The public graph overload loads a chart's activity rows and reports
 * its driver. The private overload runs inside a caller's transaction. It loads the chart's four
 * tables and the unassigned faults that fit the chart's driver, vehicle and time window, then
 * deletes those faults from the table. DeleteOffendingChart does its checks and updates in one
 * transaction it opens itself. Each method returns a ReturnValue code as an int, and each turns
 * exceptions it catches into a logged ErrorInProcessing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Security;


using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBImportWizard
    {
        /// <summary>
        /// Joins the chart's driver/vehicle row with its activity rows into dsOffending table
        /// KT_CHART_CENTER. It keeps only split flags 0 and 1 and leaves out activity type 5.
        /// iDrvCode is set from the first returned row. If the chart code matches nothing, Rows[0]
        /// throws, the catch returns ErrorInProcessing, and iDrvCode keeps the caller's value.
        /// </summary>
        public int GetOffendingChartDetailsGraph(int iChartCode, ref int iDrvCode, ref DataSet dsOffending)
        {
            try
            {
                SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                Logger.GetInstance().Log("Getting Offending Chart Details Graph", "GetOffendingChartDetailsGraph", "DBImportWizard.cs");

                string strSQLSelect = "select a.KF_CHART_ST_DT, a.KF_DRV_CODE,b.KF_ACT_ST_DT, b.KF_ACT_TYPE, b.KF_ACT_ST_TM, b.KF_ACT_DUR from KT_OFFENDCHART_DRIVER_VEHICLE a, KT_OFFENDCHART_ACTIVITY b where a.KF_CHART_CODE = b.KF_CHART_CODE and b.KF_SPLIT_FLAG IN (0,1) and b.KF_ACT_TYPE <> 5 and a.KF_CHART_CODE = " + iChartCode;
                SqlDataAdapter oAdapter = new SqlDataAdapter(strSQLSelect, oConn);
                // If dsOffending already has a KT_CHART_CENTER table, Fill adds rows to it rather
                // than replacing it. A null dsOffending makes Fill throw, which ends in the catch.
                oAdapter.Fill(dsOffending, "KT_CHART_CENTER");

                // Every row comes from the same chart code, so the first row's driver stands for
                // the whole result.
                iDrvCode = Convert.ToInt32(dsOffending.Tables["KT_CHART_CENTER"].Rows[0]["KF_DRV_CODE"]);
                return (int)ReturnValue.ExecutedSuccessfully;
            }
            catch (Exception erroValue)
            {
                Logger.GetInstance().Log("Error: " + erroValue.Message, "GetOffendingChartDetails", "DBImportWizard.cs");
                return (int)ReturnValue.ErrorInProcessing;
            }
        }

        /// <summary>
        /// Needs an open transaction whose connection is used for every command here. A null
        /// m_transSQL throws at once and returns ErrorInProcessing. The date strings are parsed
        /// with DateTime.Parse in the current culture, so they must be in a form that culture
        /// accepts. The two times are minutes of the day compared against KF_EVENT_START_TM and
        /// KF_EVENT_END_TM. Committing or rolling back is left to the caller.
        /// </summary>
        private int GetOffendingChartDetailsGraph(int iChartCode, ref DataSet dsOffending, ref SqlTransaction m_transSQL, string strOffendChrtStartDate, int intChartStartTime, string strOffendChrtEndDate, int intChartEndTime)
        {
            try
            {
                SqlConnection oConn = m_transSQL.Connection;
                Logger.GetInstance().Log("Getting Offending Chart Details Graph", "GetOffendingChartDetailsGraph", "DBImportWizard.cs");

                // Four SELECTs go in one batch, so a single Fill returns four result sets named
                // Table, Table1, Table2 and Table3 in statement order.
                string strSQLSelect = "select KF_CHART_CODE, KF_DRV_CODE, KF_VEH_CODE, KF_EQUIP_TYPE_CODE, KF_CHART_ST_DT, KF_CHART_ST_TM, KF_CHART_FN_DT, KF_CHART_FN_TM, KF_CHART_DAT_SC, KF_CHART_MDF, KF_CHART_MDF_DT, KF_CHART_MDF_TM, KF_CHART_OFS, KF_CHART_OFS_PD, KF_TIS_IMPORT_DATE, KF_OPER_CODE, KF_SOURCE_DC, KF_SOURCE_VU, KF_CARDNUMBER, KF_CODRVCODE, KF_COCARDNUMBER, KF_COSTARTDATE, KF_COENDDATE, KF_DOWNLOAD_ID,KF_DC_MANUAL, KF_ORIG_CHART_START_DATE, KF_ORIG_CHART_START_TIME, KF_ORIG_CHART_END_DATE, KF_ORIG_CHART_END_TIME,KF_IS_RUSSIAN_FILE from KT_OFFENDCHART_DRIVER_VEHICLE where KF_CHART_CODE = " + iChartCode +
                                        "; select KF_CHART_CODE, KF_ST_LOC, KF_FN_LOC, KF_ST_ODO, KF_FN_ODO, KF_DRV_DST, KF_FL_USD, KF_DBL_USR, KF_JNY_TYPE, KF_SVC_TYPE, KF_TOT_RESTING, KF_TOT_PASSIVE, KF_TOT_ACTIVE, KF_TOT_DRIVING, KF_COMMENT, KF_CHART_READ_DATE, KF_CHART_READ_TM from KT_OFFENDCHART_CENTER where KF_CHART_CODE = " + iChartCode +
                                        "; select KF_CHART_CODE, KF_ACT_TYPE, KF_ACT_ST_DT, KF_ACT_ST_TM, KF_ACT_DUR, KF_ACT_DST, KF_ACT_FL, KF_SPLIT_FLAG, KF_SLOT, KF_DRIVING_STATUS, KF_CARD_STATUS from KT_OFFENDCHART_ACTIVITY where KF_CHART_CODE = " + iChartCode +
                                        "; select KF_CHART_CODE, KF_OPER_SEQ, KF_PO_ST_DT, KF_PO_ST_TM from KT_OFFENDCHART_PORT_OP where KF_CHART_CODE = " + iChartCode;

                SqlDataAdapter oAdapter = new SqlDataAdapter(strSQLSelect, oConn);
                // A command on a connection with a pending local transaction must name that
                // transaction, or SqlClient throws InvalidOperationException.
                oAdapter.SelectCommand.Transaction = m_transSQL;
                // The mappings store the offending-chart results under the ordinary KT_CHART_*
                // table names, so code reading this DataSet can use the regular chart table names.
                oAdapter.TableMappings.Add("Table", "KT_CHART_DRIVER_VEHICLE");
                oAdapter.TableMappings.Add("Table1", "KT_CHART_CENTER");
                oAdapter.TableMappings.Add("Table2", "KT_CHART_ACTIVITY");
                oAdapter.TableMappings.Add("Table3", "KT_CHART_PORT_OP");
                oAdapter.Fill(dsOffending);

                // Empty strings are the defaults sent as @DrvCode and @VehCode when no value is
                // copied below.
                string strDrvCode = "";
                string strVehCode = "";

                // Throws when the chart has no KT_OFFENDCHART_DRIVER_VEHICLE row, and the method
                // then returns ErrorInProcessing.
                strDrvCode = dsOffending.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_DRV_CODE"].ToString();
                // For a DBNull vehicle code both tests fail, because DBNull converts to an empty
                // string. strVehCode then stays empty, and only the KF_VEH_CODE IS NULL branch of
                // the filter below can match such rows.
                if (dsOffending.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_VEH_CODE"] != System.DBNull.Value || dsOffending.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_VEH_CODE"].ToString() != "")
                {
                    strVehCode = dsOffending.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_VEH_CODE"].ToString();
                }

                // Picks faults not yet tied to a chart whose driver and vehicle are null or match
                // this chart. The first group keeps events between the chart start and end dates
                // with start and end minutes inside the chart's times. The two OR groups handle
                // charts spanning midnight: events on the end date ending by the chart end time,
                // or on the start date starting at or after the chart start time. All three groups
                // sit inside one pair of parentheses, so the null-chart, driver and vehicle
                // filters apply to each. Dates go through style 101 (MM/dd/yyyy)
                // on both sides to drop the time of day.
                strSQLSelect = "Select * from KT_CHART_FAULTS where KF_CHART_CODE is null and (KF_DRV_CODE IS NULL or KF_DRV_CODE = @DrvCode" +
                               ") and (KF_VEH_CODE IS NULL or KF_VEH_CODE = @VehCode"
                               + ") and ((KF_EVENT_END_TM <=" + intChartEndTime + " and KF_EVENT_START_TM >= " + intChartStartTime +
                               " and convert(datetime,convert(varchar,KF_EVENT_START_DT,101),101) >= convert(datetime,'" + DateTime.Parse(strOffendChrtStartDate).ToString("MM/dd/yyyy") +
                               "',101) and convert(datetime,convert(varchar,KF_EVENT_START_DT,101),101) <= convert(datetime,'" + DateTime.Parse(strOffendChrtEndDate).ToString("MM/dd/yyyy") + "',101))"
                               + " OR (convert(datetime,convert(varchar,KF_EVENT_START_DT,101),101) = convert(datetime,'" + DateTime.Parse(strOffendChrtEndDate).ToString("MM/dd/yyyy")
                               +"',101) and KF_EVENT_END_TM <= " + intChartEndTime + " and convert(datetime,'" + DateTime.Parse(strOffendChrtStartDate).ToString("MM/dd/yyyy")
                               +"',101) <> convert(datetime,'" + DateTime.Parse(strOffendChrtEndDate).ToString("MM/dd/yyyy") + "',101))"
                               + " OR (convert(datetime,convert(varchar,KF_EVENT_START_DT,101),101) = convert(datetime,'" + DateTime.Parse(strOffendChrtStartDate).ToString("MM/dd/yyyy")
                               + "',101) and KF_EVENT_START_TM >= " + intChartStartTime + " and KF_EVENT_END_TM < 1440 and convert(datetime,'" + DateTime.Parse(strOffendChrtStartDate).ToString("MM/dd/yyyy") + "',101) <> convert(datetime,'" + DateTime.Parse(strOffendChrtEndDate).ToString("MM/dd/yyyy") + "',101)))";

                // A fresh adapter is needed for the fault query. It runs on the same connection
                // and must again be bound to the transaction.
                oAdapter = new SqlDataAdapter(strSQLSelect, oConn);
                oAdapter.SelectCommand.Transaction = m_transSQL;
                oAdapter.SelectCommand.Parameters.AddWithValue("@DrvCode", strDrvCode);
                oAdapter.SelectCommand.Parameters.AddWithValue("@VehCode", strVehCode);
                // The matching faults land in dsOffending as KT_CHART_FAULTS next to the four
                // chart tables.
                oAdapter.Fill(dsOffending, "KT_CHART_FAULTS");

                // The DELETE below repeats the SELECT's WHERE clause exactly, so it removes the
                // same fault rows just read into the DataSet. Both run in one transaction, so a
                // caller rollback brings the rows back. If the two clauses drift apart, rows could
                // be deleted without being loaded, or loaded but left in the table.
                SqlCommand oCommand = new SqlCommand();
                oCommand.Connection = oConn;
                oCommand.Transaction = m_transSQL;

                string strCommand = "DELETE FROM KT_CHART_FAULTS WHERE KF_CHART_CODE is null and (KF_DRV_CODE IS NULL or KF_DRV_CODE = @DrvCode" +
                               ") and (KF_VEH_CODE IS NULL or KF_VEH_CODE = @VehCode"
                               + ") and ((KF_EVENT_END_TM <=" + intChartEndTime + " and KF_EVENT_START_TM >= " + intChartStartTime +
                               " and convert(datetime,convert(varchar,KF_EVENT_START_DT,101),101) >= convert(datetime,'" + DateTime.Parse(strOffendChrtStartDate).ToString("MM/dd/yyyy") +
                               "',101) and convert(datetime,convert(varchar,KF_EVENT_START_DT,101),101) <= convert(datetime,'" + DateTime.Parse(strOffendChrtEndDate).ToString("MM/dd/yyyy") + "',101))"
                               + " OR (convert(datetime,convert(varchar,KF_EVENT_START_DT,101),101) = convert(datetime,'" + DateTime.Parse(strOffendChrtEndDate).ToString("MM/dd/yyyy")
                               + "',101) and KF_EVENT_END_TM <= " + intChartEndTime + " and convert(datetime,'" + DateTime.Parse(strOffendChrtStartDate).ToString("MM/dd/yyyy")
                               + "',101) <> convert(datetime,'" + DateTime.Parse(strOffendChrtEndDate).ToString("MM/dd/yyyy") + "',101))"
                               + " OR (convert(datetime,convert(varchar,KF_EVENT_START_DT,101),101) = convert(datetime,'" + DateTime.Parse(strOffendChrtStartDate).ToString("MM/dd/yyyy")
                               + "',101) and KF_EVENT_START_TM >= " + intChartStartTime + " and KF_EVENT_END_TM < 1440 and convert(datetime,'" + DateTime.Parse(strOffendChrtStartDate).ToString("MM/dd/yyyy") + "',101) <> convert(datetime,'" + DateTime.Parse(strOffendChrtEndDate).ToString("MM/dd/yyyy") + "',101)))";


                oCommand.CommandText = strCommand;
                oCommand.Parameters.AddWithValue("@DrvCode", strDrvCode);
                oCommand.Parameters.AddWithValue("@VehCode", strVehCode);
                Logger.GetInstance().Log(oCommand.CommandText, "GetOffendingChartDetailsGraph", "DBImportWizard.cs");
                // ExecuteNonQuery returns the number of deleted rows. Zero matching faults is
                // still a count of 0, which passes the check below.
                int iResult = oCommand.ExecuteNonQuery();

                if (iResult >= 0) return (int)ReturnValue.ExecutedSuccessfully;
                return (int)ReturnValue.ErrorInProcessing;
            }
            catch (Exception erroValue)
            {
                Logger.GetInstance().Log("Error: " + erroValue.Message, "GetOffendingChartDetails", "DBImportWizard.cs");
                return (int)ReturnValue.ErrorInProcessing;
            }
        }

        /// <summary>
        /// Deletes the offending chart, marks the related import audit entry as resolved and,
        /// when no conflicts remain, marks the download as successfully evaluated.
        /// </summary>
        /// <param name="iChartCode">
        /// A <see cref="int"/>
        /// </param>
        /// <param name="iDownloadID">
        /// A <see cref="int"/>
        /// </param>
        /// <param name="iImportID">
        /// A <see cref="int"/>
        /// </param>
        /// <param name="dtCurrDate">
        /// A <see cref="DateTime"/>
        /// </param>
        /// <returns>
        /// A <see cref="int"/>
        /// </returns>
        public int DeleteOffendingChart(int iChartCode, int iDownloadID, int iImportID, DateTime dtCurrDate)
        {
            // Declared outside the try so the catch block can roll back a transaction that has
            // already started.
            SqlTransaction m_oTrans = null;

            try
            {

                SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                Logger.GetInstance().Log("Delete Offending Chart", "DeleteOffendingChart", "DBImportWizard.cs");

                string strSelect = "SELECT KF_UPDATE_DATE FROM KT_DOWNLOAD_FILES WHERE KF_DOWNLOAD_ID = " + iDownloadID;
                Logger.GetInstance().Log(strSelect, "DeleteOffendingChart", "DBImportWizard.cs");

                // All reads and writes below share this transaction, so the stale check, the
                // delete and the status updates commit together or not at all.
                m_oTrans = oConn.BeginTransaction();
                SqlCommand oCommand = new SqlCommand();
                oCommand.Transaction = m_oTrans;
                oCommand.Connection = m_oTrans.Connection;

                oCommand.CommandText = strSelect;
                // If the download ID has no row, ExecuteScalar returns null. The ToString call
                // then throws, and the catch rolls back.
                DateTime dtUpdateDate = (Convert.ToDateTime(oCommand.ExecuteScalar().ToString()));
                // The caller passes the KF_UPDATE_DATE it read earlier. Any other value means the
                // download row was updated since then, so nothing is changed and
                // OfflineWithOtherUsers is returned.
                if (dtCurrDate != dtUpdateDate)
                {
                    m_oTrans.Rollback();
                    return (int)ReturnValue.OfflineWithOtherUsers;
                }

                // Only the KT_OFFENDCHART_DRIVER_VEHICLE row is deleted by this command.
                string strCommand = "delete from KT_OFFENDCHART_DRIVER_VEHICLE where KF_CHART_CODE = " + iChartCode;
                oCommand.CommandText = strCommand;

                Logger.GetInstance().Log(strCommand, "DeleteOffendingChart", "DBImportWizard.cs");
                int iResult = oCommand.ExecuteNonQuery();

                // A DELETE returns its affected-row count, so a chart that was already gone (count
                // 0) still goes on to resolve the audit entry.
                if (iResult >= 0)
                {
                    // Doubling single quotes keeps a user code containing an apostrophe inside the
                    // N'...' literal. GetDate() stamps the database server's time, not the
                    // client's.
                    oCommand.CommandText =
                        "UPDATE KT_IMPORT_AUDITLOG SET KF_MESSAGE_TYPE = 'Resolved',KF_UPDATE_USER = N'"
                        + Globals.UserCode.Replace("'", "''") + "'" +
                        ",KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + iDownloadID +
                        " AND KF_IMPORT_ID = " + iImportID;

                    Logger.GetInstance().Log(oCommand.CommandText, "DeleteOffendingChart", "DBImportWizard.cs");
                    iResult = oCommand.ExecuteNonQuery();
                    if (iResult >= 0)
                    {
                        // The count runs in the same transaction after the update above, so the
                        // entry just marked Resolved is no longer counted. UPPER makes the match
                        // ignore case, for example 'Conflict' or 'CONFLICT'.
                        oCommand.CommandText =
                            "SELECT COUNT(*) from KT_IMPORT_AUDITLOG WHERE KF_DOWNLOAD_ID = " + iDownloadID +
                            " AND UPPER(KF_MESSAGE_TYPE) = 'CONFLICT'";
                        Logger.GetInstance().Log(oCommand.CommandText, "DeleteOffendingChart", "DBImportWizard.cs");
                        int iConflictCount = Convert.ToInt32(oCommand.ExecuteScalar());
                        // Once no conflict entries remain for the download, its evaluation status
                        // is set to Success along with the user and date.
                        if (iConflictCount == 0)
                        {
                            oCommand.CommandText =
                            "UPDATE KT_DOWNLOAD_FILES SET KF_EVALUATION_STATUS = 'Success',KF_UPDATE_USER = N'"
                            + Globals.UserCode.Replace("'", "''") + "'" +
                            ",KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + iDownloadID;

                            Logger.GetInstance().Log(oCommand.CommandText, "DeleteOffendingChart", "DBImportWizard.cs");
                            iResult = oCommand.ExecuteNonQuery();
                            if (iResult >= 0)
                            {
                                m_oTrans.Commit();
                                return (int)ReturnValue.ExecutedSuccessfully;
                            }
                            else
                            {
                                m_oTrans.Rollback();
                                return (int)ReturnValue.ErrorInProcessing;
                            }
                        }
                        else
                        {
                            // Conflicts still remain, so the delete and the audit update are
                            // committed and the download status is left as it was.
                            m_oTrans.Commit();
                            return (int)ReturnValue.ExecutedSuccessfully;
                        }
                    }
                    else
                    {
                        m_oTrans.Rollback();
                        return (int)ReturnValue.ErrorInProcessing;
                    }
                }
                else
                {
                    m_oTrans.Rollback();
                    return (int)ReturnValue.ErrorInProcessing;
                }

            }
            catch (Exception erroValue)
            {
                Logger.GetInstance().Log("Error: " + erroValue.Message, "DeleteOffendingChart", "DBImportWizard.cs");
                // m_oTrans is still null if the failure came before BeginTransaction, for example
                // while getting the connection. In that case there is nothing to roll back.
                if (m_oTrans != null)
                {
                    m_oTrans.Rollback();
                }
                return (int)ReturnValue.ErrorInProcessing;
            }
        }
    }
}
