/*
 * Copies one chart's data from a DataSet into the database inside a transaction the caller
 * supplies, building each statement as literal SQL text. It writes the KT_CHART_DRIVER_VEHICLE row
 * first, then the KT_CHART_CENTER row, then one row for each KT_CHART_ACTIVITY, KT_CHART_PORT_OP
 * and KT_CHART_FAULTS entry, then a KT_CHART_AUDIT row, and last calls SetFlagHourLawEngine with
 * the chart's driver and period. Each step runs only when the step before it reported the expected
 * row count, and any shortfall or exception returns -630. Every statement is logged just before it
 * runs, and the method neither commits nor rolls back.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBImportWizard
    {
        /// <summary>
        /// Returns 0 only when every insert in the chain succeeds, and -630 otherwise. iChartCode
        /// is used only for the fault and audit rows; the other tables take KF_CHART_CODE from
        /// their own DataSet rows. Both ref parameters are read and never reassigned here, and the
        /// transaction is passed on by ref to SetFlagHourLawEngine.
        /// </summary>
        private int TransferOffendingChartData(int iChartCode, ref DataSet dsOffendingChart, ref SqlTransaction m_transSQL)
        {
            // Any exception raised below, including a missing table, an empty
            // KT_CHART_DRIVER_VEHICLE or KT_CHART_CENTER table, or an unparsable date, ends in the
            // outer catch and returns -630.
            try
            {
                // The connection is taken from the transaction, so it must already be open and the
                // transaction still active when this is called.
                SqlConnection sqlConnection = m_transSQL.Connection;

                string strInsert = null;
                // One command object is reused for every statement below; only CommandText changes
                // between executions.
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                // SqlClient requires a command on a connection with a pending local transaction to
                // carry that transaction, so each statement runs inside the caller's unit of work.
                sqlCommand.Transaction = m_transSQL;

                // Optional values start as the bare SQL keyword null, unquoted, and are replaced
                // with a literal only when the DataSet holds a value; the two flag columns start
                // as 0 instead.
                string strKF_COSTARTDATE = "null";
                string strKF_COENDDATE = "null";
                string strKF_VEH_CODE = "null";
                string strKF_CHART_OFS = "0";
                string strKF_CHART_OFS_PD = "null";
                string strKF_SOURCE_DC = "null";
                string strKF_SOURCE_VU = "null";
                string strKF_CODRVCODE = "null";
                string strKF_COCARDNUMBER = "null";
                string strKF_CHART_MDF = "0";
                string strKF_DC_MANUAL = "null";
                string strKF_ORIG_CHART_START_DATE = "null";
                string strKF_ORIG_CHART_START_TIME = "null";
                string strKF_ORIG_CHART_END_DATE = "null";
                string strKF_ORIG_CHART_END_TIME = "null";

                // The stored value is turned into text, parsed back with the current culture, and
                // written as dd/MM/yyyy with style 103, which SQL Server reads day first: 5 March
                // 2024 becomes convert(datetime,'05/03/2024',103). Only the date survives; any
                // time of day is dropped.
                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_COSTARTDATE"] != System.DBNull.Value)
                    strKF_COSTARTDATE = "convert(datetime,'" + (Convert.ToDateTime(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_COSTARTDATE"].ToString())).ToString("dd/MM/yyyy") + "',103)";

                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_COENDDATE"] != System.DBNull.Value)
                    strKF_COENDDATE = "convert(datetime,'" + (Convert.ToDateTime(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_COENDDATE"].ToString())).ToString("dd/MM/yyyy") + "',103)";

                // Numeric columns such as the vehicle code go into the statement unquoted, exactly
                // as ToString renders them.
                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_VEH_CODE"] != System.DBNull.Value)
                    strKF_VEH_CODE = dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_VEH_CODE"].ToString();
                
                // A non-null flag becomes 1 only when its text is TRUE in any letter case (a bool
                // renders as True), and 0 for any other text; a null flag keeps the default 0.
                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_OFS"] != System.DBNull.Value)
                {
                    strKF_CHART_OFS = "0";
                    if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_OFS"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE"))
                        strKF_CHART_OFS = "1";
                }

                // Text values are wrapped in single quotes with any embedded quote doubled, so
                // O'Neil is written as 'O''Neil'.
                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_OFS_PD"] != System.DBNull.Value)
                    strKF_CHART_OFS_PD = "'" + dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_OFS_PD"].ToString().Replace("'", "''") + "'";

                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_SOURCE_DC"] != System.DBNull.Value)
                    strKF_SOURCE_DC = "'" + dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_SOURCE_DC"].ToString().Replace("'", "''") + "'";

                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_SOURCE_VU"] != System.DBNull.Value)
                    strKF_SOURCE_VU = "'" + dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_SOURCE_VU"].ToString().Replace("'", "''") + "'";

                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CODRVCODE"] != System.DBNull.Value)
                    strKF_CODRVCODE = dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CODRVCODE"].ToString();

                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_COCARDNUMBER"] != System.DBNull.Value)
                    strKF_COCARDNUMBER = "'" + dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_COCARDNUMBER"].ToString().Replace("'", "''") + "'";

                // There is no DBNull test here: DBNull renders as an empty string, which matches
                // neither branch, so a null or unrecognised value leaves the default 0.
                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_MDF"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("FALSE"))
                {
                    strKF_CHART_MDF = "0";
                }

                else if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_MDF"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE"))
                {
                    strKF_CHART_MDF = "1";
                }

                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_DC_MANUAL"] != System.DBNull.Value)
                    strKF_DC_MANUAL = "'" + dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_DC_MANUAL"].ToString().Replace("'", "''") + "'";

                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_ORIG_CHART_START_DATE"] != System.DBNull.Value)
                    strKF_ORIG_CHART_START_DATE = "convert(datetime,'" + (Convert.ToDateTime(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_ORIG_CHART_START_DATE"].ToString())).ToString("dd/MM/yyyy") + "',103)";

                // Original start and end times are written unquoted, so they must render as
                // numeric text or the insert fails and the method returns -630.
                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_ORIG_CHART_START_TIME"] != System.DBNull.Value)
                    strKF_ORIG_CHART_START_TIME = dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_ORIG_CHART_START_TIME"].ToString();

                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_ORIG_CHART_END_DATE"] != System.DBNull.Value)
                    strKF_ORIG_CHART_END_DATE = "convert(datetime,'" + (Convert.ToDateTime(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_ORIG_CHART_END_DATE"].ToString())).ToString("dd/MM/yyyy") + "',103)";

                if (dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_ORIG_CHART_END_TIME"] != System.DBNull.Value)
                    strKF_ORIG_CHART_END_TIME = dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_ORIG_CHART_END_TIME"].ToString();

                //Insert values into KT_CHART_DRIVER_VEHICLE
                StringBuilder strInsertBuilder = new StringBuilder("INSERT INTO KT_CHART_DRIVER_VEHICLE(KF_CHART_CODE, KF_DRV_CODE, KF_VEH_CODE, KF_EQUIP_TYPE_CODE, KF_CHART_ST_DT, KF_CHART_ST_TM, KF_CHART_FN_DT, KF_CHART_FN_TM, KF_CHART_DAT_SC, KF_CHART_MDF, KF_CHART_MDF_DT, KF_CHART_MDF_TM, KF_CHART_OFS, KF_CHART_OFS_PD, KF_SOURCE_DC, KF_SOURCE_VU, KF_CARDNUMBER, KF_CODRVCODE, KF_COCARDNUMBER, KF_COSTARTDATE, KF_COENDDATE,KF_DC_MANUAL, KF_ORIG_CHART_START_DATE, KF_ORIG_CHART_START_TIME, KF_ORIG_CHART_END_DATE, KF_ORIG_CHART_END_TIME,KF_IS_RUSSIAN_FILE) VALUES(");
                // The chart, driver and equipment-type codes are read from row 0 without a null
                // check and inserted unquoted.
                strInsertBuilder.Append(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_CODE"].ToString() + ",");
                strInsertBuilder.Append(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_DRV_CODE"].ToString() + "," + strKF_VEH_CODE + "," + dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_EQUIP_TYPE_CODE"].ToString());
                // The start, finish and modification dates have no null check; a DBNull renders as
                // an empty string, Convert.ToDateTime throws on it, and the method returns -630.
                // The start time and data source are sent as N'' Unicode literals.
                strInsertBuilder.Append(",Convert(datetime,'" + Convert.ToDateTime(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_DT"].ToString()).ToString("dd/MM/yyyy") + "',103),N'" + dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_TM"].ToString().Replace("'", "''"));
                strInsertBuilder.Append("',Convert(datetime,'" + Convert.ToDateTime(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_DT"].ToString()).ToString("dd/MM/yyyy") + "',103),'" + dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_TM"].ToString().Replace("'", "''") + "',N'" + dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_DAT_SC"].ToString().Replace("'", "''") + "'," + strKF_CHART_MDF);
                strInsertBuilder.Append(",convert(datetime,'" + Convert.ToDateTime(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_MDF_DT"].ToString()).ToString("dd/MM/yyyy") + "',103),N'" + dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_MDF_TM"].ToString().Replace("'", "''") + "'," + strKF_CHART_OFS);
                strInsertBuilder.Append("," + strKF_CHART_OFS_PD + "," + strKF_SOURCE_DC + "," + strKF_SOURCE_VU + ",'" + dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CARDNUMBER"].ToString().Replace("'", "''") + "'" + "," + strKF_CODRVCODE + "," + strKF_COCARDNUMBER + "," + strKF_COSTARTDATE + "," + strKF_COENDDATE);
                // Convert.ToInt32 turns a boolean true into 1 and false into 0 for the last
                // column.
                strInsertBuilder.Append("," + strKF_DC_MANUAL + "," + strKF_ORIG_CHART_START_DATE + "," + strKF_ORIG_CHART_START_TIME + "," + strKF_ORIG_CHART_END_DATE + "," + strKF_ORIG_CHART_END_TIME + "," + Convert.ToInt32(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_IS_RUSSIAN_FILE"]).ToString() + ")");
                
                sqlCommand.CommandText = strInsertBuilder.ToString();
                Logger.GetInstance().Log(sqlCommand.CommandText, "TransferOffendingChartData", "DBImportWizard.cs");
                // ExecuteNonQuery returns the number of rows affected, and this single-row insert
                // must report exactly 1 for the chain to go on.
                int retValue = sqlCommand.ExecuteNonQuery();
                if (retValue == 1)
                {
                    //Insert values into KT_CHART_CENTER
                    string strKF_ST_LOC = "null";
                    // These defaults play the same role for the KT_CHART_CENTER row: unquoted null
                    // for the optional columns and 0 for the double-user flag.
                    string strKF_FN_LOC = "null";
                    string strDBL_USR = "0";
                    string strKF_ST_ODO = "null";
                    string strKF_FN_ODO = "null";
                    string strKF_DRV_DST = "null";
                    if (dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_ST_LOC"] != System.DBNull.Value)
                        strKF_ST_LOC = "'" + dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_ST_LOC"].ToString().Replace("'", "''") + "'";

                    if (dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_FN_LOC"] != System.DBNull.Value)
                        strKF_FN_LOC = "'" + dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_FN_LOC"].ToString().Replace("'", "''") + "'";
                   
                    // Same flag rule as above: only the text TRUE, in any letter case, gives 1;
                    // any other value or a null gives 0.
                    if (dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_DBL_USR"] != System.DBNull.Value)
                    {
                        if (dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_DBL_USR"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE"))
                        {
                            strDBL_USR = "1";
                        }
                        else
                        {
                            strDBL_USR = "0";
                        }
                    }
                    // Odometer and distance values are inserted unquoted when present.
                    if (dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_ST_ODO"] != System.DBNull.Value)
                        strKF_ST_ODO = dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_ST_ODO"].ToString();

                    if (dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_FN_ODO"] != System.DBNull.Value)
                        strKF_FN_ODO = dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_FN_ODO"].ToString();

                    if (dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_DRV_DST"] != System.DBNull.Value)
                        strKF_DRV_DST = dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_DRV_DST"].ToString();

                    // The read date and the read time are written only when both are present; if
                    // either one is DBNull, both columns get null. KF_COMMENT is always written as
                    // an empty string.
                    if (dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_READ_DATE"] != System.DBNull.Value && dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_READ_TM"] != System.DBNull.Value)
                    {
                        // The read date uses the same dd/MM/yyyy and style 103 pairing, and the
                        // read time is inserted unquoted.
                        strInsert = "INSERT INTO KT_CHART_CENTER(KF_CHART_CODE, KF_ST_LOC, KF_FN_LOC, KF_ST_ODO, KF_FN_ODO, KF_DRV_DST, KF_FL_USD, KF_DBL_USR, KF_JNY_TYPE, KF_SVC_TYPE, KF_TOT_RESTING, KF_TOT_PASSIVE, KF_TOT_ACTIVE, KF_TOT_DRIVING, KF_COMMENT, KF_CHART_READ_DATE, KF_CHART_READ_TM) VALUES(" +
                            dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_CODE"].ToString() +
                            ", " +
                            strKF_ST_LOC + "," +
                            strKF_FN_LOC + "," +
                            strKF_ST_ODO + "," +
                            strKF_FN_ODO + "," +
                            strKF_DRV_DST + "," +
                            dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_FL_USD"].ToString() + "," +
                            strDBL_USR + ", " +
                            dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_JNY_TYPE"].ToString() + "," +
                            dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_SVC_TYPE"].ToString() + ", " +
                            dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_TOT_RESTING"].ToString() + "," +
                            dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_TOT_PASSIVE"].ToString() + "," +
                            dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_TOT_ACTIVE"].ToString() + "," +
                            dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_TOT_DRIVING"].ToString() +
                            ",'',convert(datetime,'" + (Convert.ToDateTime(dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_READ_DATE"].ToString())).ToString("dd/MM/yyyy") + "',103)," + dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_READ_TM"].ToString() + ")";
                    }
                    else
                    {
                        // Identical to the statement above except that the read date and time are
                        // both written as null.
                        strInsert = "INSERT INTO KT_CHART_CENTER(KF_CHART_CODE, KF_ST_LOC, KF_FN_LOC, KF_ST_ODO, KF_FN_ODO, KF_DRV_DST, KF_FL_USD, KF_DBL_USR, KF_JNY_TYPE, KF_SVC_TYPE, KF_TOT_RESTING, KF_TOT_PASSIVE, KF_TOT_ACTIVE, KF_TOT_DRIVING, KF_COMMENT, KF_CHART_READ_DATE, KF_CHART_READ_TM) VALUES(" +
                           dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_CHART_CODE"].ToString() +
                           ", " +
                            strKF_ST_LOC + "," +
                            strKF_FN_LOC + "," +
                            strKF_ST_ODO + "," +
                            strKF_FN_ODO + "," +
                            strKF_DRV_DST + "," +
                           dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_FL_USD"].ToString() + "," +
                           strDBL_USR + ", " +
                           dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_JNY_TYPE"].ToString() + "," +
                           dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_SVC_TYPE"].ToString() + ", " +
                           dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_TOT_RESTING"].ToString() + "," +
                           dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_TOT_PASSIVE"].ToString() + "," +
                           dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_TOT_ACTIVE"].ToString() + "," +
                           dsOffendingChart.Tables["KT_CHART_CENTER"].Rows[0]["KF_TOT_DRIVING"].ToString() +
                           ",'',null,null)";

                    }

                    sqlCommand.CommandText = strInsert;
                    Logger.GetInstance().Log(sqlCommand.CommandText, "TransferOffendingChartData", "DBImportWizard.cs");
                    // The center insert must also affect exactly one row before any child rows are
                    // written.
                    retValue = sqlCommand.ExecuteNonQuery();
                    if (retValue == 1)
                    {
                        string strKF_SLOT = "null";
                        string strKF_DRIVING_STATUS = "null";
                        string strKF_CARD_STATUS = "null";
                        string strKF_ACT_DST = "null";

                        // One insert runs per activity row, and an empty table simply inserts
                        // nothing. The first insert that does not report exactly one row returns
                        // -630 at once, leaving the rows already written inside the caller's
                        // transaction.
                        foreach (DataRow dr in dsOffendingChart.Tables["KT_CHART_ACTIVITY"].Rows)
                        {
                            // The optional values are reset on every pass so that a value from the
                            // previous row cannot carry into a row where that column is null.
                            strKF_SLOT = "null";
                            strKF_DRIVING_STATUS = "null";
                            strKF_CARD_STATUS = "null";
                            strKF_ACT_DST = "null";
                            if (dr["KF_CARD_STATUS"] != System.DBNull.Value)
                                strKF_CARD_STATUS = "'" + dr["KF_CARD_STATUS"].ToString().Replace("'", "''") + "'";
                            if (dr["KF_DRIVING_STATUS"] != System.DBNull.Value)
                                strKF_DRIVING_STATUS = "'" + dr["KF_DRIVING_STATUS"].ToString().Replace("'", "''") + "'";

                            if (dr["KF_SLOT"] != System.DBNull.Value)
                                strKF_SLOT = "'" + dr["KF_SLOT"].ToString().Replace("'", "''") + "'";

                            // Unlike the other numeric-looking fields, the activity distance is
                            // quoted when present.
                            if (dr["KF_ACT_DST"] != System.DBNull.Value)
                                strKF_ACT_DST = "'" + dr["KF_ACT_DST"].ToString().Replace("'", "''") + "'";

                            // The activity start date uses the dd/MM/yyyy and style 103 pairing;
                            // type, start time, duration, flag and split flag go in unquoted and
                            // without a null check.
                            strInsert = "INSERT INTO KT_CHART_ACTIVITY(KF_CHART_CODE, KF_ACT_TYPE, KF_ACT_ST_DT, KF_ACT_ST_TM, KF_ACT_DUR, KF_ACT_DST, KF_ACT_FL, KF_SPLIT_FLAG, KF_SLOT, KF_DRIVING_STATUS, KF_CARD_STATUS) VALUES(" +
                                dr["KF_CHART_CODE"].ToString() +
                                ", " +
                                dr["KF_ACT_TYPE"].ToString() + "," +
                                "convert(datetime,'" + Convert.ToDateTime(dr["KF_ACT_ST_DT"].ToString()).ToString("dd/MM/yyyy") + "',103)," +
                                dr["KF_ACT_ST_TM"].ToString() + "," +
                                dr["KF_ACT_DUR"].ToString() + "," +
                                strKF_ACT_DST + ", " +
                                dr["KF_ACT_FL"].ToString() + "," +
                                dr["KF_SPLIT_FLAG"].ToString() + "," +
                                strKF_SLOT + "," +
                                strKF_DRIVING_STATUS + "," +
                                strKF_CARD_STATUS +
                                ")";
                            sqlCommand.CommandText = strInsert;
                            Logger.GetInstance().Log(sqlCommand.CommandText, "TransferOffendingChartData", "DBImportWizard.cs");
                            retValue = sqlCommand.ExecuteNonQuery();

                            if (retValue != 1)
                                return -630;
                        }
                        // One insert runs per port-operation row, with no null handling, so every
                        // listed column must hold a value in every row.
                        foreach (DataRow dr in dsOffendingChart.Tables["KT_CHART_PORT_OP"].Rows)
                        {
                            strInsert = "INSERT INTO KT_CHART_PORT_OP(KF_CHART_CODE, KF_OPER_SEQ, KF_PO_ST_DT, KF_PO_ST_TM) VALUES(" +
                                dr["KF_CHART_CODE"].ToString() +
                                ", " +
                                dr["KF_OPER_SEQ"].ToString() +
                                ",convert(datetime,'" + Convert.ToDateTime(dr["KF_PO_ST_DT"].ToString()).ToString("dd/MM/yyyy") + "',103)," +
                                dr["KF_PO_ST_TM"].ToString() +
                                ")";
                            sqlCommand.CommandText = strInsert;
                            Logger.GetInstance().Log(sqlCommand.CommandText, "TransferOffendingChartData", "DBImportWizard.cs");
                            retValue = sqlCommand.ExecuteNonQuery();

                            if (retValue != 1)
                                return -630;
                        }

                        string strKF_VEH_CODEFault = "null";
                        string strEvent_start_DT = "null";
                        string strEvent_end_DT = "null";

                        // Each fault row takes iChartCode and the driver code of the
                        // KT_CHART_DRIVER_VEHICLE row, not values carried on the fault row itself.
                        // Only the vehicle code may be null.
                        foreach (DataRow dr in dsOffendingChart.Tables["KT_CHART_FAULTS"].Rows)
                        {
                            strKF_VEH_CODEFault = "null";
                            if (dr["KF_VEH_CODE"] != System.DBNull.Value)
                                strKF_VEH_CODEFault = dr["KF_VEH_CODE"].ToString();

                            // This inner try lets a duplicate-key failure on one fault be handled
                            // here; other SQL errors are passed on.
                            try
                            {
                                // In a .NET custom format, / and : are placeholders for the
                                // culture's date and time separators. The time part is converted
                                // back to colons, so under a culture using / and : the value 5
                                // March 2024 14:05:09 is written as 2024/03/05 14:05:09 and read
                                // with style 120.
                                strEvent_start_DT = Convert.ToDateTime(dr["KF_EVENT_START_DT"].ToString()).ToString("yyyy/MM/dd");
                                // The separator of the current culture is the one that HH:mm:ss
                                // formatting substitutes, so it is the one the Replace calls turn
                                // back into colons.
                                string sep_value = System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator;
                                strEvent_start_DT = strEvent_start_DT + " " + Convert.ToDateTime(dr["KF_EVENT_START_DT"].ToString()).ToString("HH:mm:ss").Replace(sep_value, ":");
                                strEvent_end_DT = Convert.ToDateTime(dr["KF_EVENT_END_DT"].ToString()).ToString("yyyy/MM/dd");
                                strEvent_end_DT = strEvent_end_DT + " " + Convert.ToDateTime(dr["KF_EVENT_END_DT"].ToString()).ToString("HH:mm:ss").Replace(sep_value, ":");
                                  
                                // The event dates carry both date and time as text for style 120,
                                // while the separate start and end time columns are inserted
                                // unquoted from the row.
                                strInsert = "INSERT INTO KT_CHART_FAULTS(KF_CHART_CODE,KF_FAULT_ID,KF_EVENT_START_DT,KF_EVENT_START_TM,KF_EVENT_END_DT,KF_VEH_CODE,KF_DRV_CODE,KF_EVENT_END_TM) VALUES(" +
                                    iChartCode.ToString() +
                                    "," +
                                    dr["KF_FAULT_ID"].ToString() +
                                    ",convert(datetime,'" +
                                    strEvent_start_DT +
                                    "',120)," +
                                    dr["KF_EVENT_START_TM"].ToString() +
                                    ",convert(datetime,'" +
                                    strEvent_end_DT +
                                    "',120)," +
                                    strKF_VEH_CODEFault +
                                    "," +
                                    dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_DRV_CODE"].ToString() +
                                    "," +
                                    dr["KF_EVENT_END_TM"].ToString() +
                                    ")";
                                sqlCommand.CommandText = strInsert;
                                Logger.GetInstance().Log(sqlCommand.CommandText, "TransferOffendingChartData", "DBImportWizard.cs");
                                retValue = sqlCommand.ExecuteNonQuery();
                            }
                            catch (System.Data.SqlClient.SqlException sqlExp)
                            {
                                // On a duplicate-key error, the existing fault row that has no
                                // chart code and matches the fault id, vehicle, driver and event
                                // start and end times is attached to this chart instead.
                                if (sqlExp.Number == ApplicationConstants.DUPLICATE_PRIMARY_KEY_VIOLATION_ERROR)
                                {
                                    strInsert = "UPDATE KT_CHART_FAULTS SET KF_CHART_CODE = "+ iChartCode.ToString()+ " WHERE KF_CHART_CODE IS NULL AND KF_FAULT_ID = "+ dr["KF_FAULT_ID"].ToString() +" and KF_VEH_CODE= "+ strKF_VEH_CODEFault +" and KF_DRV_CODE= " + dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_DRV_CODE"].ToString() + " and KF_EVENT_START_TM = " + dr["KF_EVENT_START_TM"].ToString() +" and KF_EVENT_END_TM = " + dr["KF_EVENT_END_TM"].ToString();
                                  
                                    sqlCommand.CommandText = strInsert;
                                    Logger.GetInstance().Log(sqlCommand.CommandText, "TransferOffendingChartData", "DBImportWizard.cs");
                                    retValue = sqlCommand.ExecuteNonQuery();
                                    // Any non-negative count, including 0 rows updated, counts as
                                    // success and skips straight to the next fault, so the row
                                    // check and log line below run only after a plain insert.
                                    if (retValue >= 0)
                                        continue;

                                    else
                                        return -630;
                                }
                                // A SqlException with any other error number is rethrown, reaches
                                // the outer catch, and yields -630.
                                throw;
                            }

                            Logger.GetInstance().Log("Retvalue of inserting fault = " + retValue.ToString(), "TransferOffendingChartData", "DBImportWizard.cs");
                            // A plain fault insert must affect exactly one row, or the method
                            // stops with -630.
                            if (retValue != 1)
                                return -630;
                        }

                        int m_CurrentTimesec = 0;
                        DateTime remainingTimeUTCvalue = DateTime.Now;
                        // This is the count of seconds since local midnight, because DateTime.Now
                        // is local time. For example, 14:05:09 gives 14*3600 + 5*60 + 9 = 50709,
                        // which is written as the audit time.
                        m_CurrentTimesec = (remainingTimeUTCvalue.Hour * 3600) + (remainingTimeUTCvalue.Minute * 60) + (remainingTimeUTCvalue.Second);
                        Int64 Time = m_CurrentTimesec;


                        //Insert a record into KT_CHART_AUDIT table
                        sqlCommand.CommandText = "select kf_audit_desc from KT_CHART_AUDIT_TYPES where kf_audit_code =1";
                        Logger.GetInstance().Log(sqlCommand.CommandText, "TransferOffendingChartData", "DBImportWizard.cs");

                        // ExecuteScalar returns the first column of the first row.
                        // Convert.ToString turns a missing row or a DBNull into an empty string,
                        // so the audit row is still written, with an empty description.
                        String opdesc = Convert.ToString(sqlCommand.ExecuteScalar());
                        // The audit row uses iChartCode, today's date in dd/MM/yyyy with style
                        // 103, the seconds value above, the looked-up description, and
                        // Globals.UserCode as a Unicode literal, with quotes doubled in both
                        // texts.
                        sqlCommand.CommandText = "insert into KT_CHART_AUDIT (KF_CHART_CODE, KF_OPER_DATE, KF_OPER_TM, KF_OPER_DESC, KF_UPDATE_USER) values (" +
                                    iChartCode +
                                    ",convert(datetime,'" + DateTime.Now.Date.ToString("dd/MM/yyyy") + "',103), " +
                                    Time +
                                    ", '" +
                                    opdesc.Replace("'", "''") +
                                    "', N'" +
                                    Globals.UserCode.Replace("'", "''") +
                                    "')";

                        Logger.GetInstance().Log(sqlCommand.CommandText, "TransferOffendingChartData", "DBImportWizard.cs");

                        retValue = sqlCommand.ExecuteNonQuery();
                        // Any positive count is accepted here, unlike the exact-one checks above.
                        if (retValue > 0)
                        {
                            int driverCode = 0;
                            string startdate = null;
                            int starttime = 0;
                            string endDate = null;
                            int endTime = 0;
                            // These values come from row 0 of KT_CHART_DRIVER_VEHICLE, the same
                            // row inserted first. The dates are passed as culture-formatted text,
                            // and the times must convert to Int32, so a DBNull or a non-numeric
                            // value throws and the method returns -630.
                            driverCode = Convert.ToInt32(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_DRV_CODE"]);
                            startdate = Convert.ToString(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_DT"]);
                            starttime = Convert.ToInt32(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_TM"]);
                            endDate = Convert.ToString(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_DT"]);
                            endTime = Convert.ToInt32(dsOffendingChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_TM"]);
                            // SetFlagHourLawEngine runs on the same transaction after every chart
                            // row is written. Its return value is not checked; only an exception
                            // from it changes the result, to -630.
                            SetFlagHourLawEngine(startdate, starttime, endDate, endTime, driverCode, ref m_transSQL);
                            return 0;
                        }
                        else
                            return -630;
                    }
                    else
                        return -630;
                }
                else
                    return -630;
            }
            catch (Exception e)
            {
                // Only the exception message is logged, and every failure returns the same -630,
                // so the caller cannot tell which step failed. Nothing is rolled back here.
                Logger.GetInstance().Log("Error: " + e.Message, "TransferOffendingChartData", "DBImportWizard");
                return -630;
            }
        }
    }
}
