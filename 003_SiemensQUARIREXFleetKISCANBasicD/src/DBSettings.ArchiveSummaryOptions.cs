/*
 * Saves groups of per-operator settings rows in KT_PARAM_SETTINGS: chart-application options under
 * parameter code '15' and archive column options under codes '19' and '20'. Every method follows
 * one pattern. It loads the operator's rows for one code into a DataSet together with key schema
 * and compares a timestamp from the passed VO with the KF_UPDATE_DATE of one fixed row position.
 * It then finds each named row by a three-part key, sets its value, updater and update time, and
 * writes the changed rows back through a SqlCommandBuilder. The methods use no class fields, only
 * the DBConn and Logger singletons and Globals.UserCode, and need no call order.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
    using Siemens.QUARIREX.Fleet.KISCAN.Common;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public partial class DBSettings
    {
        /// <summary>
        /// Writes the ten code-'15' apply-to-chart rows of one operator from
        /// voTcoS.ApplyToChartSettings, keyed by parameter name. Returns 0 on success and the SQL
        /// Server error number on a SqlException. On a timestamp mismatch and on any other failure
        /// it returns -261, so the two cases cannot be told apart from the result.
        /// </summary>
        public int SaveApplyToChartSetting(string strUserId, VOTachographSetting voTcoS)
        {
            try
            {
                // Fill and Update open this connection themselves when it is closed and close it
                // again afterwards, so the method never opens or closes it.
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Loads both code '15' and code '7' rows. Only code '15' rows are edited below;
                // the code '7' rows stay Unchanged, so Update skips them, but they still count in
                // the row positions used for the timestamp check.
                string selectCommandText = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a WHERE (a.KF_PARAM_CODE = '15' OR a.KF_PARAM_CODE = '7') AND a.KF_OPER_CODE = @OperCode";
                SqlDataAdapter adapter = new SqlDataAdapter(selectCommandText, connection);
                // The null-to-empty substitution applies only to this query parameter; the Find
                // calls below receive strUserId exactly as passed.
                adapter.SelectCommand.Parameters.AddWithValue("@OperCode", strUserId ?? string.Empty);
                DataSet dataSet = new DataSet();
                // Fill with a source-table name creates the DataTable under that name; the later
                // lookups by "KT_PARAM_SETTINGS" depend on it.
                adapter.Fill(dataSet, "KT_PARAM_SETTINGS");
                // FillSchema after Fill adds the key definition from the database to the existing
                // table. Without a primary key, Rows.Find throws, so this call must stay before
                // the lookups.
                adapter.FillSchema(dataSet, SchemaType.Source, "KT_PARAM_SETTINGS");
                DataTable table = dataSet.Tables["KT_PARAM_SETTINGS"];
                // Find takes one value per primary-key column, in key order: here parameter code,
                // parameter name and operator code. It returns null when no row matches, and the
                // following BeginEdit then throws, which the general catch turns into -261 before
                // anything is saved.
                DataRow row = table.Rows.Find(new object[] { "15", "ApplyFromChartNo", strUserId });
                // Reads the update date at position 7 of the filled result. The query has no ORDER
                // BY, so which row sits there is the order the server returned. With fewer than
                // eight rows the indexer throws, ending in -261. A DBNull date becomes an empty
                // string, which Convert.ToDateTime rejects with a FormatException.
                string s = dataSet.Tables["KT_PARAM_SETTINGS"].Rows[7]["KF_UPDATE_DATE"].ToString();
                // The round trip through a culture-formatted string keeps no fraction of a second,
                // so the compared value is the stored date as that string parses back under the
                // current culture.
                DateTime time = Convert.ToDateTime(s);
                // An edit opened here is left pending when the timestamp check below fails. The
                // DataSet is then discarded and nothing reaches the database.
                row.BeginEdit();
                // Optimistic check: voTcoS.dtDriverName must equal the stored date exactly. For
                // example, a stored value parsed back as 10:15:30 against a VO value of 10:15:31
                // gives CompareTo 1, and the method returns -261.
                if (voTcoS.dtDriverName.CompareTo(time) != 0)
                {
                    return -261;
                }
                // Each value is taken from ApplyToChartSettings under the same string as the row's
                // parameter name; the nine blocks below repeat this find, edit, set and end
                // sequence for the other names.
                row["KF_PARAM_VALUE"] = voTcoS.ApplyToChartSettings["ApplyFromChartNo"];
                // Records the current user's code, with each single quote doubled, as the updater
                // of every changed row.
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                // Each row gets its own DateTime.Now, so the stored times of one save can differ
                // by the few ticks between assignments.
                row["KF_UPDATE_DATE"] = DateTime.Now;
                // EndEdit commits the row's proposed values and marks it Modified, which is what
                // makes Update send an UPDATE for it.
                row.EndEdit();
                // Lookups of later names run only after the earlier rows are already edited. A
                // missing row here still aborts the whole save, because Update has not run yet.
                row = table.Rows.Find(new object[] { "15", "ApplyTochartNo", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voTcoS.ApplyToChartSettings["ApplyTochartNo"];
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "15", "ApplyDriver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voTcoS.ApplyToChartSettings["ApplyDriver"];
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "15", "ApplyVehicle", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voTcoS.ApplyToChartSettings["ApplyVehicle"];
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "15", "ApplyFilter", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voTcoS.ApplyToChartSettings["ApplyFilter"];
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "15", "ApplyHomeDest", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voTcoS.ApplyToChartSettings["ApplyHomeDest"];
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "15", "ApplyConsumption", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voTcoS.ApplyToChartSettings["ApplyConsumption"];
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "15", "ApplyDoubleManned", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voTcoS.ApplyToChartSettings["ApplyDoubleManned"];
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "15", "ApplyTachographType", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voTcoS.ApplyToChartSettings["ApplyTachographType"];
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "15", "ApplyChartType", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voTcoS.ApplyToChartSettings["ApplyChartType"];
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                // Constructing the builder attaches it to the adapter, so Update can generate the
                // UPDATE command from the single-table select and its key columns; the object
                // needs no variable.
                new SqlCommandBuilder(adapter);
                // Update sends one UPDATE per Modified row, and the builder's WHERE clause
                // compares original column values. A row changed in the database since the Fill
                // raises DBConcurrencyException, which is not a SqlException and ends in -261. No
                // transaction is opened here, so rows already sent before a failure stay written.
                adapter.Update(dataSet, "KT_PARAM_SETTINGS");
                return 0;
            }
            catch (SqlException exception)
            {
                Logger.GetInstance().Log("Error :" + exception.Message, "SaveApplyToChartSettings", "DBSettings");
                // SqlException.Number is the server's error number, normally positive, which keeps
                // it apart from the negative codes this method returns itself.
                return exception.Number;
            }
            catch (Exception exception2)
            {
                // Catches everything else, including a missing row (null from Find), a bad or
                // missing timestamp row, a FormatException from the date parse and concurrency
                // failures from Update.
                Logger.GetInstance().Log("Error :" + exception2.Message, "SaveApplyToChartSettings", "DBSettings");
                return -261;
            }
        }

        /// <summary>
        /// Writes the nine code-'19' driver card archive summary rows of one operator from the
        /// matching ...Summ members of voDCArchiveOptions. Returns 0 on success, -613 when dtDCAOpt
        /// does not match the stored timestamp, the SQL error number on a SqlException, and -262 on
        /// any other failure.
        /// </summary>
        public int SaveDriverCardArchiveOptionsSumm(string strUserId, VODCArchiveOptions voDCArchiveOptions)
        {
            try
            {
                DataTable table;
                DataRow row;
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Only code '19' rows are loaded; these include the ...Over rows that
                // SaveDriverCardArchiveOptionsOver edits, which remain Unchanged here and are
                // skipped by Update.
                string selectCommandText = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a WHERE  a.KF_PARAM_CODE = '19' AND KF_OPER_CODE = @OperCode ";
                SqlDataAdapter adapter = new SqlDataAdapter(selectCommandText, connection);
                adapter.SelectCommand.Parameters.AddWithValue("@OperCode", strUserId ?? string.Empty);
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet, "KT_PARAM_SETTINGS");
                adapter.FillSchema(dataSet, SchemaType.Source, "KT_PARAM_SETTINGS");
                table = new DataTable();
                table = dataSet.Tables["KT_PARAM_SETTINGS"];
                // Takes the timestamp from position 1, while SaveDriverCardArchiveOptionsOver
                // reads position 0 of the same code-'19' result. Fewer than two rows makes the
                // indexer throw, ending in -262. The string round trip drops fractions of a second
                // before the comparison.
                DateTime time = Convert.ToDateTime(dataSet.Tables["KT_PARAM_SETTINGS"].Rows[1]["KF_UPDATE_DATE"].ToString());
                // dtDCAOpt must match the parsed date exactly, to the second; any difference stops
                // the save before a row is touched.
                if (voDCArchiveOptions.dtDCAOpt.CompareTo(time) != 0)
                {
                    return -613;
                }
                // Key order is parameter code, parameter name, operator code, as FillSchema
                // defined it. A null result makes BeginEdit throw, giving -262 with nothing
                // written.
                row = table.Rows.Find(new object[] { "19", "DCArchDrvCardNoSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.DriverCardNumberSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchIssuingNationSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.IssuingNationSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchDownloadDateSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.DownloadDateTimeSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchArchiveDateSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.ArchiveDateTimeSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchFirstActivitySumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.FirstActivitySumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchLastActivitySumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.LastActivitySumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchFileSizeSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.FileSizeSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchFileNameSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.FileNameSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchCommentSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.CommentSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                // The builder generates the UPDATE from the select's single table and key. Update
                // then writes only the nine rows edited above.
                new SqlCommandBuilder(adapter);
                adapter.Update(dataSet, "KT_PARAM_SETTINGS");
                // Returns 0 only after every Modified row was accepted by Update.
                return 0;
            }
            catch (SqlException exception)
            {
                Logger.GetInstance().Log("Error :" + exception.Message, "SaveDriverCardArchiveOptionsSumm", "DBSettings");
                // The server error number is returned as is, so callers must treat any nonzero
                // value as failure.
                return exception.Number;
            }
            catch (Exception exception2)
            {
                Logger.GetInstance().Log("Error :" + exception2.Message, "SaveDriverCardArchiveOptionsSumm", "DBSettings");
                // A missing row, too few rows for the timestamp index, an unparsable date or a
                // concurrency conflict during Update all end here as -262.
                return -262;
            }
        }

        /// <summary>
        /// Writes the twelve code-'20' vehicle unit archive summary rows of one operator from the
        /// ...Summ members of voVUArchiveOptions. The result codes are the same as in
        /// SaveDriverCardArchiveOptionsSumm: 0, -613 for a timestamp mismatch, the SQL error
        /// number, or -262.
        /// </summary>
        public int SaveVehicleUnitArchiveOptionsSumm(string strUserId, VOVUArchiveOptions voVUArchiveOptions)
        {
            try
            {
                DataTable table;
                DataRow row;
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Filters by code '20' only, so every row a later Find can reach belongs to
                // vehicle unit archive options of this operator.
                string selectCommandText = "SELECT a.KF_PARAM_CODE,a.KF_PARAM_NAME,a.KF_PARAM_VALUE,a.KF_OPER_CODE,a.KF_UPDATE_USER,a.KF_UPDATE_DATE FROM KT_PARAM_SETTINGS a WHERE  a.KF_PARAM_CODE = '20' AND KF_OPER_CODE = @OperCode ";
                SqlDataAdapter adapter = new SqlDataAdapter(selectCommandText, connection);
                adapter.SelectCommand.Parameters.AddWithValue("@OperCode", strUserId ?? string.Empty);
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet, "KT_PARAM_SETTINGS");
                adapter.FillSchema(dataSet, SchemaType.Source, "KT_PARAM_SETTINGS");
                table = new DataTable();
                table = dataSet.Tables["KT_PARAM_SETTINGS"];
                // As in the driver card summary save, the timestamp comes from position 1 of an
                // unordered result. It needs at least two rows, and its sub-second part is dropped
                // by the string round trip.
                DateTime time = Convert.ToDateTime(dataSet.Tables["KT_PARAM_SETTINGS"].Rows[1]["KF_UPDATE_DATE"].ToString());
                // dtVUAOpt must equal the parsed stored date; a mismatch returns -613 and no row
                // is edited.
                if (voVUArchiveOptions.dtVUAOpt.CompareTo(time) != 0)
                {
                    return -613;
                }
                // Each of the twelve names must exist for this operator. The first missing one
                // raises a NullReferenceException at BeginEdit and the method returns -262 without
                // saving.
                row = table.Rows.Find(new object[] { "20", "VUArchVUSerialNoSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voVUArchiveOptions.VUSerialNumberSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "20", "VUArchDownloadDateSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voVUArchiveOptions.DownloadDateTimeSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "20", "VUArchStatusActivityDataSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voVUArchiveOptions.StatusActivityDataSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "20", "VUArchFirstActivitySumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voVUArchiveOptions.FirstActivitySumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "20", "VUArchLastActivitySumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voVUArchiveOptions.LastActivitySumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "20", "VUArchStatusSpeedDataSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voVUArchiveOptions.StatusSpeedDataSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                // The row name and the VO member differ in wording here; the pairing shown is the
                // one written to the database.
                row = table.Rows.Find(new object[] { "20", "VUArchStatusEventsFaultsDataSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voVUArchiveOptions.StatusEventsAndFaultsDataSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "20", "VUArchStatusTechDataSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voVUArchiveOptions.StatusTechnicalDataSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "20", "VUArchFileSizeSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voVUArchiveOptions.FileSizeSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "20", "VUArchFileNameSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voVUArchiveOptions.FileNameSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "20", "VUArchCommentSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voVUArchiveOptions.CommentSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                // The archive date row is handled last. Order does not affect the result, since
                // all edits are sent together by the Update below.
                row = table.Rows.Find(new object[] { "20", "VUArchArchiveDateSumm", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voVUArchiveOptions.ArchiveDateTimeSumm;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                // Attaches a command builder so that Update can derive the UPDATE from the select;
                // the select must return key columns for this to work.
                new SqlCommandBuilder(adapter);
                adapter.Update(dataSet, "KT_PARAM_SETTINGS");
                return 0;
            }
            catch (SqlException exception)
            {
                Logger.GetInstance().Log("Error :" + exception.Message, "SaveVehicleUnitArchiveOptionsSumm", "DBSettings");
                return exception.Number;
            }
            catch (Exception exception2)
            {
                Logger.GetInstance().Log("Error :" + exception2.Message, "SaveVehicleUnitArchiveOptionsSumm", "DBSettings");
                // Returns the same -262 code as the driver card methods, so the caller cannot tell
                // from the code which save failed.
                return -262;
            }
        }

        /// <summary>
        /// Writes the twelve code-'19' driver card archive overview rows of one operator from the
        /// ...Over members of voDCArchiveOptions. Returns 0 on success, -613 on a timestamp
        /// mismatch, the SQL error number on a SqlException and -262 otherwise.
        /// </summary>
        public int SaveDriverCardArchiveOptionsOver(string strUserId, VODCArchiveOptions voDCArchiveOptions)
        {
            try
            {
                DataTable table;
                DataRow row;
                SqlConnection connection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Loads the same code-'19' rows as the summary save, so the ...Summ rows are
                // present but stay Unchanged and are not written.
                string selectCommandText = "SELECT KF_PARAM_CODE,KF_PARAM_NAME,KF_PARAM_VALUE,KF_OPER_CODE,KF_UPDATE_USER,KF_UPDATE_DATE FROM KT_PARAM_SETTINGS  WHERE  KF_PARAM_CODE = '19' AND KF_OPER_CODE = @OperCode ";
                SqlDataAdapter adapter = new SqlDataAdapter(selectCommandText, connection);
                adapter.SelectCommand.Parameters.AddWithValue("@OperCode", strUserId ?? string.Empty);
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet, "KT_PARAM_SETTINGS");
                adapter.FillSchema(dataSet, SchemaType.Source, "KT_PARAM_SETTINGS");
                table = new DataTable();
                table = dataSet.Tables["KT_PARAM_SETTINGS"];
                // Uses position 0 of the result as the timestamp row, unlike the position 1 used
                // by SaveDriverCardArchiveOptionsSumm on the same rows. An empty result makes the
                // indexer throw and ends in -262.
                DateTime time = Convert.ToDateTime(dataSet.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString());
                // The same dtDCAOpt member is checked as in the summary save, but against a
                // possibly different row's date, so one VO value can pass one check and fail the
                // other.
                if (voDCArchiveOptions.dtDCAOpt.CompareTo(time) != 0)
                {
                    return -613;
                }
                // Find needs the primary key that FillSchema loaded. A name absent for this
                // operator yields null, and BeginEdit then throws before anything is saved.
                row = table.Rows.Find(new object[] { "19", "DCArchDrvCardNoOver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.DriverCardNumberOver;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchIssuingNationOver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.IssuingNationOver;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchDownloadDateOver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.DownloadDateTimeOver;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchArchiveDateOver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.ArchiveDateTimeOver;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchFirstActivityOver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.FirstActivityOver;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchLastActivityOver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.LastActivityOver;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                // The event, fault and control rows exist only in the overview set; the summary
                // save has no counterparts for them.
                row = table.Rows.Find(new object[] { "19", "DCArchLastEventOver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.LastEventOver;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchLastFaultOver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.LastFaultOver;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchLastControlOver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.LastControlOver;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchFileSizeOver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.FileSizeOver;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchFileNameOver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.FileNameOver;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                row = table.Rows.Find(new object[] { "19", "DCArchCommentOver", strUserId });
                row.BeginEdit();
                row["KF_PARAM_VALUE"] = voDCArchiveOptions.CommentOver;
                row["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                row["KF_UPDATE_DATE"] = DateTime.Now;
                row.EndEdit();
                // The builder supplies the UPDATE command; without it, Update would throw because
                // the adapter has only a select command.
                new SqlCommandBuilder(adapter);
                // Each Modified row is sent as its own UPDATE, checked against its original
                // values. A conflict raises DBConcurrencyException, handled by the general catch.
                adapter.Update(dataSet, "KT_PARAM_SETTINGS");
                return 0;
            }
            catch (SqlException exception)
            {
                Logger.GetInstance().Log("Error :" + exception.Message, "SaveDriverCardArchiveOptionsOver", "DBSettings");
                // Passes the server error number through unchanged, as the other save methods do.
                return exception.Number;
            }
            catch (Exception exception2)
            {
                Logger.GetInstance().Log("Error :" + exception2.Message, "SaveDriverCardArchiveOptionsOver", "DBSettings");
                // Any non-SQL failure, such as a missing row, an empty result or a bad date
                // string, is logged and reported as -262.
                return -262;
            }
        }
    }
}
