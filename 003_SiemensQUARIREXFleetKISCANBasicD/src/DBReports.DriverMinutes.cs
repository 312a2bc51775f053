/*
 * Expands the per-minute speed samples in the KT_DRIVER_SPEED table into a full day grid. For each
 * run of rows that share driver code, vehicle code and calendar day, it aims to emit one row per
 * minute index from 0 to 1439. GetMinutesDriver walks the input rows in order and keeps the
 * current group's identity and descriptive values in locals. It tracks the next minute to emit in
 * countloop. Minutes without a sample get zero-speed filler rows, a sample whose KF_TIME equals
 * the next minute is copied with its speed, and each group is padded to 1440 before the next one
 * starts. The result is built in an empty schema clone and replaces the caller's DataSet through
 * the ref parameter.
 */
using System;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {
        /// <summary>
        /// Expects ds to hold a KT_DRIVER_SPEED table that is also table 0 and has at least one
        /// row, with each group's rows contiguous and in ascending KF_TIME. Example: a single group
        /// with samples at minutes 2 and 5 yields fillers 0 and 1, the sample at 2, fillers 3 and
        /// 4, the sample at 5, then fillers 6 to 1439. That makes 1440 rows in all.
        /// </summary>
        private void GetMinutesDriver(ref DataSet ds)
        {
            // Any exception lands in the catch below, including an empty table (Rows[0] does not
            // exist) or Convert on a DBNull numeric cell. ds is only replaced at the end, so a
            // failure inside the loop leaves the caller's data as it was.
            try
            {
                DataSet QUARIREXAuxDataSet = new DataSet();
                // Clone copies the tables, columns and constraints but no rows, so the output
                // keeps the input schema and starts empty.
                QUARIREXAuxDataSet = ds.Clone();

                // lngTIME is reassigned from each row at the top of the loop, so this first read
                // only seeds it.
                int lngTIME = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_TIME"]);
                // Rows are created from this table and later added back to the same table, as a
                // row from NewRow must be.
                DataTable dtQUARIREXDriverSpeed = QUARIREXAuxDataSet.Tables["KT_DRIVER_SPEED"];
                // countloop is the next minute index to emit for the current group; it starts at 0
                // and the group is complete when it reaches 1440.
                int countloop = 0;

                // These values read from row 0 describe the current group. Driver, vehicle and
                // date identify it, and the rest is copied into filler rows. They are reloaded
                // from each later row of the same group and again when a new group starts.
                DateTime intDTEDATE = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_DATE"]);
                // The driver code goes through ToString before conversion, so a DBNull cell
                // becomes an empty string and the conversion throws into the catch.
                int intDRV_CODE = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_DRV_CODE"].ToString());
                int intVEH_CODE = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_VEH_CODE"]);
                double dblKF_SPEED = Convert.ToDouble(ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_SPEED"]);
                int intKF_DECLERATION_SPEED = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_DECLERATION_SPEED"]);
                int MinTime = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[0]["MinTime"]);
                int MaxTime = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[0]["MaxTime"]);
                string chrKF_DRV_ID_NO = ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_DRV_ID_NO"].ToString();
                string chrKF_FOR_NM = ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_FOR_NM"].ToString();
                string chrKF_SUR_NM = ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_SUR_NM"].ToString();
                string chrKF_VEH_ID_NO = ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_VEH_ID_NO"].ToString();
                string chrKF_VEH_REG_NO = ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_VEH_REG_NO"].ToString();
                // The first row sets this flag. Each later row re-tests its own registration
                // date for null.
                int blnNullOrNot = 0;
                // DateTime.Now is only an initial value; whenever the flag is 1 the rows write
                // DBNull instead of it.
                DateTime dteKF_VEH_REG_DATE = DateTime.Now;
                if (ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_VEH_REG_DATE"] != DBNull.Value)
                {
                    blnNullOrNot = 0;
                    dteKF_VEH_REG_DATE = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_VEH_REG_DATE"]);
                }
                else
                {
                    blnNullOrNot = 1;
                    ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_VEH_REG_DATE"] = DBNull.Value;
                }
                string chrKF_AUTHORIZED_SPEED = ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_AUTHORIZED_SPEED"].ToString();
                int dblKF_HARSHBRK_BORDER = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[0]["KF_HARSHBRK_BORDER"]);
                int dblCountFormula = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[0]["CountFormula1"]);

                string chrCountFormula = ds.Tables["KT_DRIVER_SPEED"].Rows[0]["CountFormula"].ToString();

                // One iteration may append several rows: fillers up to the row's minute, the
                // sample itself and, at a group boundary or the last row, fillers up to minute
                // 1439.
                for (int iCounter = 0; iCounter < ds.Tables["KT_DRIVER_SPEED"].Rows.Count; iCounter++)
                {
                    // lngTIME is the sample's minute within the day; comparing it with countloop
                    // decides how many fillers come before the sample.
                    lngTIME = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_TIME"]);
                    // Takes the boundary path for the last row, or when driver, vehicle or
                    // calendar day differs from the current group. The date test formats both
                    // values with ToShortDateString and parses them back, which drops the time of
                    // day, so 08:15 and 17:40 on the same day compare equal. ds.Tables[0] is taken
                    // to be KT_DRIVER_SPEED. The name KF_veh_CODE resolves to KF_VEH_CODE because
                    // DataTable column lookup falls back to a case-insensitive match.
                    if (iCounter == ds.Tables["KT_DRIVER_SPEED"].Rows.Count - 1 || intDRV_CODE != Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_CODE"])
                        || intVEH_CODE != Convert.ToInt32(ds.Tables[0].Rows[iCounter]["KF_veh_CODE"]) || Convert.ToDateTime(intDTEDATE.ToShortDateString()) != Convert.ToDateTime(Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DATE"]).ToShortDateString()))
                    {
                        // Below 1440 the current group still has minutes to emit; at 1440 it is
                        // already complete and this whole block is skipped.
                        if (countloop < 1440)
                        {
                            // Only the last row of the input, while it still belongs to the
                            // current group, gets its leading gap filled here. For other boundary
                            // rows the group changes, so their gap belongs to the new group and is
                            // filled further down.
                            if (lngTIME > countloop && iCounter == ds.Tables["KT_DRIVER_SPEED"].Rows.Count - 1 && intDRV_CODE == Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_CODE"]) && intVEH_CODE == Convert.ToInt32(ds.Tables[0].Rows[iCounter]["KF_veh_CODE"]) && Convert.ToDateTime(intDTEDATE.ToShortDateString()) == Convert.ToDateTime(Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DATE"]).ToShortDateString()))
                            {
                                while (lngTIME > countloop)
                                {
                                    // Filler rows carry speed 0, the missing minute as KF_TIME and
                                    // the group's stored values, including its deceleration value.
                                    DataRow Dr = dtQUARIREXDriverSpeed.NewRow();
                                    Dr.BeginEdit();
                                    Dr["KF_SPEED_ID"] = 0;
                                    Dr["KF_VEH_CODE"] = intVEH_CODE;
                                    Dr["KF_DRV_CODE"] = intDRV_CODE;
                                    Dr["KF_DATE"] = intDTEDATE;
                                    Dr["KF_TIME"] = countloop;
                                    Dr["KF_SPEED"] = 0;
                                    Dr["KF_DECLERATION_SPEED"] = intKF_DECLERATION_SPEED;
                                    Dr["MinTime"] = MinTime;
                                    Dr["MaxTime"] = MaxTime;
                                    Dr["KF_DRV_ID_NO"] = chrKF_DRV_ID_NO;
                                    Dr["KF_FOR_NM"] = chrKF_FOR_NM;
                                    Dr["KF_SUR_NM"] = chrKF_SUR_NM;
                                    Dr["KF_VEH_ID_NO"] = chrKF_VEH_ID_NO;
                                    Dr["KF_VEH_REG_NO"] = chrKF_VEH_REG_NO;
                                    if (blnNullOrNot == 1)
                                    {
                                        Dr["KF_VEH_REG_DATE"] = DBNull.Value;
                                    }
                                    else
                                    {
                                        Dr["KF_VEH_REG_DATE"] = dteKF_VEH_REG_DATE;
                                    }
                                    Dr["KF_AUTHORIZED_SPEED"] = chrKF_AUTHORIZED_SPEED;
                                    Dr["KF_HARSHBRK_BORDER"] = dblKF_HARSHBRK_BORDER;
                                    Dr["CountFormula1"] = dblCountFormula;
                                    Dr["CountFormula"] = chrCountFormula;

                                    Dr.EndEdit();
                                    QUARIREXAuxDataSet.Tables["KT_DRIVER_SPEED"].Rows.Add(Dr);
                                    countloop++;
                                }
                            }
                            // The sample is added only if it falls exactly on the next minute and
                            // still belongs to the current group. A row whose minute is already
                            // behind countloop, such as a second sample for the same minute, adds
                            // nothing.
                            if (countloop == lngTIME && intDRV_CODE == Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_CODE"]) && intVEH_CODE == Convert.ToInt32(ds.Tables[0].Rows[iCounter]["KF_veh_CODE"]) && Convert.ToDateTime(intDTEDATE.ToShortDateString()) == Convert.ToDateTime(Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DATE"]).ToShortDateString()))
                            {
                                DataRow DrReal = dtQUARIREXDriverSpeed.NewRow();
                                DrReal.BeginEdit();
                                DrReal["KF_SPEED_ID"] = 0;
                                DrReal["KF_VEH_CODE"] = intVEH_CODE;
                                DrReal["KF_DRV_CODE"] = intDRV_CODE;
                                // Unlike filler rows, which use the group's stored date, this
                                // sample row takes its date, speed and numeric values straight
                                // from the input row.
                                DrReal["KF_DATE"] = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DATE"]);
                                DrReal["KF_TIME"] = lngTIME;
                                DrReal["KF_SPEED"] = Convert.ToDouble(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_SPEED"]);
                                DrReal["KF_DECLERATION_SPEED"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DECLERATION_SPEED"]);
                                DrReal["MinTime"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["MinTime"]);
                                DrReal["MaxTime"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["MaxTime"]);
                                DrReal["KF_DRV_ID_NO"] = chrKF_DRV_ID_NO;
                                DrReal["KF_FOR_NM"] = chrKF_FOR_NM;
                                DrReal["KF_SUR_NM"] = chrKF_SUR_NM;
                                DrReal["KF_VEH_ID_NO"] = chrKF_VEH_ID_NO;
                                DrReal["KF_VEH_REG_NO"] = chrKF_VEH_REG_NO;
                                if (blnNullOrNot == 1)
                                {
                                    DrReal["KF_VEH_REG_DATE"] = DBNull.Value;
                                }
                                else
                                {
                                    DrReal["KF_VEH_REG_DATE"] = dteKF_VEH_REG_DATE;
                                }

                                DrReal["KF_AUTHORIZED_SPEED"] = chrKF_AUTHORIZED_SPEED;
                                DrReal["KF_HARSHBRK_BORDER"] = dblKF_HARSHBRK_BORDER;
                                DrReal["CountFormula1"] = dblCountFormula;
                                DrReal["CountFormula"] = chrCountFormula;

                                DrReal.EndEdit();
                                QUARIREXAuxDataSet.Tables["KT_DRIVER_SPEED"].Rows.Add(DrReal);
                                countloop++;
                            }
                            // Closes the current group by emitting every remaining minute up to
                            // 1439. These tail rows set KF_DECLERATION_SPEED to 0, while gap
                            // fillers before a sample carry the group's value. When the row at
                            // iCounter opened a new group, the tail still uses the previous
                            // group's locals, which are not reloaded until below.
                            while (countloop < 1440)
                            {
                                DataRow Dr = dtQUARIREXDriverSpeed.NewRow();
                                Dr.BeginEdit();
                                Dr["KF_SPEED_ID"] = 0;
                                Dr["KF_VEH_CODE"] = intVEH_CODE;
                                Dr["KF_DRV_CODE"] = intDRV_CODE;
                                Dr["KF_DATE"] = intDTEDATE;
                                Dr["KF_TIME"] = countloop;
                                Dr["KF_SPEED"] = 0;
                                Dr["KF_DECLERATION_SPEED"] = 0;
                                Dr["MinTime"] = MinTime;
                                Dr["MaxTime"] = MaxTime;
                                Dr["KF_DRV_ID_NO"] = chrKF_DRV_ID_NO;
                                Dr["KF_FOR_NM"] = chrKF_FOR_NM;
                                Dr["KF_SUR_NM"] = chrKF_SUR_NM;
                                Dr["KF_VEH_ID_NO"] = chrKF_VEH_ID_NO;
                                Dr["KF_VEH_REG_NO"] = chrKF_VEH_REG_NO;
                                if (blnNullOrNot == 1)
                                    Dr["KF_VEH_REG_DATE"] = DBNull.Value;
                                else
                                    Dr["KF_VEH_REG_DATE"] = dteKF_VEH_REG_DATE;
                                Dr["KF_AUTHORIZED_SPEED"] = chrKF_AUTHORIZED_SPEED;
                                Dr["KF_HARSHBRK_BORDER"] = dblKF_HARSHBRK_BORDER;
                                Dr["CountFormula1"] = dblCountFormula;
                                Dr["CountFormula"] = chrCountFormula;
                                Dr.EndEdit();
                                // Tables[0] of the clone is the same KT_DRIVER_SPEED table the
                                // other adds use, under the same assumption as the boundary test.
                                QUARIREXAuxDataSet.Tables[0].Rows.Add(Dr);
                                countloop++;
                            }
                        }

                        // For any row but the last, reaching this point means the row opens a new
                        // group.
                        if (!(iCounter == Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows.Count) - 1))
                        {
                            // The tail fill above leaves countloop at 1440. The same holds when
                            // the previous group ended with a sample at minute 1439, which skips
                            // that fill.
                            if (countloop == 1440)
                            {
                                countloop = 0;
                                // Reloads the group state from the row that opens the new group,
                                // so its fillers and the sample appended at the end of the
                                // iteration carry its values.
                                intDRV_CODE = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_CODE"]);
                                intVEH_CODE = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_veh_CODE"]);
                                intDTEDATE = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DATE"]);
                                dblKF_SPEED = Convert.ToDouble(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_SPEED"]);
                                intKF_DECLERATION_SPEED = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DECLERATION_SPEED"]);
                                MinTime = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["MinTime"]);
                                MaxTime = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["MaxTime"]);
                                chrKF_DRV_ID_NO = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_ID_NO"].ToString();
                                chrKF_FOR_NM = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_FOR_NM"].ToString();
                                chrKF_SUR_NM = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_SUR_NM"].ToString();
                                chrKF_VEH_ID_NO = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_ID_NO"].ToString();
                                chrKF_VEH_REG_NO = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_NO"].ToString();

                                // The null flag is re-evaluated because each group can have its
                                // own registration date.
                                if (ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_DATE"] != DBNull.Value)
                                {
                                    // The registration date is re-read from the current row.
                                    blnNullOrNot = 0;
                                    dteKF_VEH_REG_DATE = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_DATE"]);
                                }
                                else
                                {
                                    blnNullOrNot = 1;
                                }
                                chrKF_AUTHORIZED_SPEED = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_AUTHORIZED_SPEED"].ToString();
                                dblKF_HARSHBRK_BORDER = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_HARSHBRK_BORDER"]);
                                dblCountFormula = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["CountFormula1"]);
                                chrCountFormula = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["CountFormula"].ToString();
                                // Fills minutes from 0 up to the new row's minute; the sample
                                // itself is appended by the common step after the branch. Example:
                                // a new group whose first sample is at minute 3 gets fillers 0, 1
                                // and 2 here.
                                if (lngTIME > countloop)
                                {
                                    while (lngTIME > countloop)
                                    {
                                        DataRow Dr = dtQUARIREXDriverSpeed.NewRow();
                                        Dr.BeginEdit();
                                        Dr["KF_SPEED_ID"] = 0;
                                        Dr["KF_VEH_CODE"] = intVEH_CODE;
                                        Dr["KF_DRV_CODE"] = intDRV_CODE;
                                        Dr["KF_DATE"] = intDTEDATE;
                                        Dr["KF_TIME"] = countloop;
                                        Dr["KF_SPEED"] = 0;
                                        Dr["KF_DECLERATION_SPEED"] = intKF_DECLERATION_SPEED;
                                        Dr["MinTime"] = MinTime;
                                        Dr["MaxTime"] = MaxTime;
                                        Dr["KF_DRV_ID_NO"] = chrKF_DRV_ID_NO;
                                        Dr["KF_FOR_NM"] = chrKF_FOR_NM;
                                        Dr["KF_SUR_NM"] = chrKF_SUR_NM;
                                        Dr["KF_VEH_ID_NO"] = chrKF_VEH_ID_NO;
                                        Dr["KF_VEH_REG_NO"] = chrKF_VEH_REG_NO;
                                        if (blnNullOrNot == 1)
                                        {
                                            Dr["KF_VEH_REG_DATE"] = DBNull.Value;
                                        }
                                        else
                                        {
                                            Dr["KF_VEH_REG_DATE"] = dteKF_VEH_REG_DATE;
                                        }
                                        Dr["KF_AUTHORIZED_SPEED"] = chrKF_AUTHORIZED_SPEED;
                                        Dr["KF_HARSHBRK_BORDER"] = dblKF_HARSHBRK_BORDER;
                                        Dr["CountFormula1"] = dblCountFormula;
                                        Dr["CountFormula"] = chrCountFormula;
                                        Dr.EndEdit();
                                        QUARIREXAuxDataSet.Tables["KT_DRIVER_SPEED"].Rows.Add(Dr);
                                        countloop++;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The last row forms a group of its own when its driver, vehicle or
                            // day differs; the previous group was just padded to 1440. This group
                            // is built here in full, reading every value directly from the row
                            // rather than from the locals.
                            if (iCounter == ds.Tables["KT_DRIVER_SPEED"].Rows.Count - 1 && (intDRV_CODE != Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_CODE"]) || intVEH_CODE != Convert.ToInt32(ds.Tables[0].Rows[iCounter]["KF_veh_CODE"]) || Convert.ToDateTime(intDTEDATE.ToShortDateString()) != Convert.ToDateTime(Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DATE"]).ToShortDateString())))
                            {
                                lngTIME = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_TIME"]);
                                // countloop restarts at 0 for this one-row group.
                                countloop = 0;
                                if (lngTIME > countloop)
                                {
                                    while (lngTIME > countloop)
                                    {
                                        DataRow Dr = dtQUARIREXDriverSpeed.NewRow();
                                        Dr.BeginEdit();
                                        Dr["KF_SPEED_ID"] = 0;
                                        Dr["KF_VEH_CODE"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_veh_CODE"]);
                                        Dr["KF_DRV_CODE"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_CODE"]);
                                        Dr["KF_DATE"] = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DATE"]);
                                        Dr["KF_TIME"] = countloop;
                                        Dr["KF_SPEED"] = 0;
                                        Dr["KF_DECLERATION_SPEED"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DECLERATION_SPEED"]);
                                        Dr["MinTime"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["MinTime"]);
                                        Dr["MaxTime"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["MaxTime"]);
                                        Dr["KF_DRV_ID_NO"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_ID_NO"].ToString();
                                        Dr["KF_FOR_NM"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_FOR_NM"].ToString();
                                        Dr["KF_SUR_NM"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_SUR_NM"].ToString();
                                        Dr["KF_VEH_ID_NO"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_ID_NO"].ToString();
                                        Dr["KF_VEH_REG_NO"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_NO"].ToString();
                                        if (ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_DATE"] != DBNull.Value)
                                            Dr["KF_VEH_REG_DATE"] = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_DATE"]);
                                        else
                                            Dr["KF_VEH_REG_DATE"] = DBNull.Value;
                                        Dr["KF_AUTHORIZED_SPEED"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_AUTHORIZED_SPEED"].ToString();
                                        Dr["KF_HARSHBRK_BORDER"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_HARSHBRK_BORDER"]);
                                        Dr["CountFormula1"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["CountFormula1"]);
                                        Dr["CountFormula"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["CountFormula"].ToString();
                                        Dr.EndEdit();
                                        QUARIREXAuxDataSet.Tables["KT_DRIVER_SPEED"].Rows.Add(Dr);
                                        countloop++;
                                    }
                                }
                                // After the gap fill countloop equals lngTIME, so the sample lands
                                // at its own minute.
                                if (countloop == lngTIME)
                                {
                                    DataRow DrReal = dtQUARIREXDriverSpeed.NewRow();
                                    DrReal.BeginEdit();
                                    DrReal["KF_SPEED_ID"] = 0;
                                    DrReal["KF_VEH_CODE"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_veh_CODE"]);
                                    DrReal["KF_DRV_CODE"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_CODE"]);
                                    DrReal["KF_DATE"] = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DATE"]);
                                    DrReal["KF_TIME"] = countloop;
                                    DrReal["KF_SPEED"] = Convert.ToDouble(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_SPEED"]);
                                    DrReal["KF_DECLERATION_SPEED"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DECLERATION_SPEED"]);
                                    DrReal["MinTime"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["MinTime"]);
                                    DrReal["MaxTime"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["MaxTime"]);
                                    DrReal["KF_DRV_ID_NO"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_ID_NO"].ToString();
                                    DrReal["KF_FOR_NM"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_FOR_NM"].ToString();
                                    DrReal["KF_SUR_NM"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_SUR_NM"].ToString();
                                    DrReal["KF_VEH_ID_NO"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_ID_NO"].ToString();
                                    DrReal["KF_VEH_REG_NO"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_NO"].ToString();
                                    if (ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_DATE"] != DBNull.Value)
                                        DrReal["KF_VEH_REG_DATE"] = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_DATE"]);
                                    else
                                        DrReal["KF_VEH_REG_DATE"] = DBNull.Value;
                                    DrReal["KF_AUTHORIZED_SPEED"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_AUTHORIZED_SPEED"].ToString();
                                    DrReal["KF_HARSHBRK_BORDER"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_HARSHBRK_BORDER"]);
                                    DrReal["CountFormula1"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["CountFormula1"]);
                                    DrReal["CountFormula"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["CountFormula"].ToString();
                                    DrReal.EndEdit();
                                    QUARIREXAuxDataSet.Tables["KT_DRIVER_SPEED"].Rows.Add(DrReal);
                                    countloop++;
                                }
                                // Pads the one-sample group to 1440. Unlike the other tail fill,
                                // KF_DECLERATION_SPEED is copied from the row instead of set to 0.
                                // Example: a lone last row at minute 10 gives 10 fillers, 1 sample
                                // and 1429 tail rows, 1440 in all.
                                while (countloop < 1440)
                                {
                                    DataRow Dr = dtQUARIREXDriverSpeed.NewRow();
                                    Dr.BeginEdit();
                                    Dr["KF_SPEED_ID"] = 0;
                                    Dr["KF_VEH_CODE"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_veh_CODE"]);
                                    Dr["KF_DRV_CODE"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_CODE"]);
                                    Dr["KF_DATE"] = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DATE"]);
                                    Dr["KF_TIME"] = countloop;
                                    Dr["KF_SPEED"] = 0;
                                    Dr["KF_DECLERATION_SPEED"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DECLERATION_SPEED"]);
                                    Dr["MinTime"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["MinTime"]);
                                    Dr["MaxTime"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["MaxTime"]);
                                    Dr["KF_DRV_ID_NO"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_ID_NO"].ToString();
                                    Dr["KF_FOR_NM"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_FOR_NM"].ToString();
                                    Dr["KF_SUR_NM"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_SUR_NM"].ToString();
                                    Dr["KF_VEH_ID_NO"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_ID_NO"].ToString();
                                    Dr["KF_VEH_REG_NO"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_NO"].ToString();
                                    if (ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_DATE"] != DBNull.Value)
                                        Dr["KF_VEH_REG_DATE"] = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_DATE"]);
                                    else
                                        Dr["KF_VEH_REG_DATE"] = DBNull.Value;
                                    Dr["KF_AUTHORIZED_SPEED"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_AUTHORIZED_SPEED"].ToString();
                                    Dr["KF_HARSHBRK_BORDER"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_HARSHBRK_BORDER"]);
                                    Dr["CountFormula1"] = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["CountFormula1"]);
                                    Dr["CountFormula"] = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["CountFormula"].ToString();
                                    Dr.EndEdit();
                                    QUARIREXAuxDataSet.Tables["KT_DRIVER_SPEED"].Rows.Add(Dr);
                                    countloop++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same group and not the last row: refreshes the locals from this row so
                        // the sample appended below carries its own speed and values. The identity
                        // fields are rewritten with the values they already hold.
                        intDRV_CODE = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_CODE"]);
                        intVEH_CODE = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_veh_CODE"]);
                        intDTEDATE = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DATE"]);
                        dblKF_SPEED = Convert.ToDouble(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_SPEED"]);
                        intKF_DECLERATION_SPEED = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DECLERATION_SPEED"]);
                        MinTime = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["MinTime"]);
                        MaxTime = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["MaxTime"]);
                        chrKF_DRV_ID_NO = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_DRV_ID_NO"].ToString();
                        chrKF_FOR_NM = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_FOR_NM"].ToString();
                        chrKF_SUR_NM = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_SUR_NM"].ToString();
                        chrKF_VEH_ID_NO = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_ID_NO"].ToString();
                        chrKF_VEH_REG_NO = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_NO"].ToString();

                        if (ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_DATE"] != DBNull.Value)
                        {
                            blnNullOrNot = 0;
                            dteKF_VEH_REG_DATE = Convert.ToDateTime(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_VEH_REG_DATE"]);
                        }
                        else
                        {
                            blnNullOrNot = 1;
                        }
                        chrKF_AUTHORIZED_SPEED = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_AUTHORIZED_SPEED"].ToString();
                        dblKF_HARSHBRK_BORDER = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["KF_HARSHBRK_BORDER"]);
                        dblCountFormula = Convert.ToInt32(ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["CountFormula1"]);
                        chrCountFormula = ds.Tables["KT_DRIVER_SPEED"].Rows[iCounter]["CountFormula"].ToString();
                        // Fills the gap between the previous sample and this one. Example:
                        // countloop 6 after a sample at minute 5, with the next sample at minute
                        // 9, adds fillers 6, 7 and 8.
                        if (lngTIME > countloop)
                        {
                            while (lngTIME > countloop)
                            {
                                DataRow Dr = dtQUARIREXDriverSpeed.NewRow();
                                Dr.BeginEdit();
                                Dr["KF_SPEED_ID"] = 0;
                                Dr["KF_VEH_CODE"] = intVEH_CODE;
                                Dr["KF_DRV_CODE"] = intDRV_CODE;
                                Dr["KF_DATE"] = intDTEDATE;
                                Dr["KF_TIME"] = countloop;
                                Dr["KF_SPEED"] = 0;
                                Dr["KF_DECLERATION_SPEED"] = intKF_DECLERATION_SPEED;
                                Dr["MinTime"] = MinTime;
                                Dr["MaxTime"] = MaxTime;
                                Dr["KF_DRV_ID_NO"] = chrKF_DRV_ID_NO;
                                Dr["KF_FOR_NM"] = chrKF_FOR_NM;
                                Dr["KF_SUR_NM"] = chrKF_SUR_NM;
                                Dr["KF_VEH_ID_NO"] = chrKF_VEH_ID_NO;
                                Dr["KF_VEH_REG_NO"] = chrKF_VEH_REG_NO;
                                if (blnNullOrNot == 1)
                                {
                                    Dr["KF_VEH_REG_DATE"] = DBNull.Value;
                                }
                                else
                                {
                                    Dr["KF_VEH_REG_DATE"] = dteKF_VEH_REG_DATE;
                                }
                                Dr["KF_AUTHORIZED_SPEED"] = chrKF_AUTHORIZED_SPEED;
                                Dr["KF_HARSHBRK_BORDER"] = dblKF_HARSHBRK_BORDER;
                                Dr["CountFormula1"] = dblCountFormula;
                                Dr["CountFormula"] = chrCountFormula;
                                Dr.EndEdit();
                                QUARIREXAuxDataSet.Tables["KT_DRIVER_SPEED"].Rows.Add(Dr);
                                countloop++;
                            }
                        }
                    }

                    // Common step for rows that are not the last. After the gap fills countloop
                    // equals lngTIME, and the sample is appended from the locals, which now hold
                    // this row's values. After the last row countloop is 1440, so this adds
                    // nothing for minutes 0 to 1439.
                    if (lngTIME == countloop)
                    {
                        DataRow DrReal = dtQUARIREXDriverSpeed.NewRow();
                        DrReal.BeginEdit();
                        DrReal["KF_SPEED_ID"] = 0;
                        DrReal["KF_VEH_CODE"] = intVEH_CODE;
                        DrReal["KF_DRV_CODE"] = intDRV_CODE;
                        DrReal["KF_DATE"] = intDTEDATE;
                        DrReal["KF_TIME"] = countloop;
                        // Recorded speed reaches the output through the locals only here; every
                        // filler row uses 0.
                        DrReal["KF_SPEED"] = dblKF_SPEED;
                        DrReal["KF_DECLERATION_SPEED"] = intKF_DECLERATION_SPEED;
                        DrReal["MinTime"] = MinTime;
                        DrReal["MaxTime"] = MaxTime;
                        DrReal["KF_DRV_ID_NO"] = chrKF_DRV_ID_NO;
                        DrReal["KF_FOR_NM"] = chrKF_FOR_NM;
                        DrReal["KF_SUR_NM"] = chrKF_SUR_NM;
                        DrReal["KF_VEH_ID_NO"] = chrKF_VEH_ID_NO;
                        DrReal["KF_VEH_REG_NO"] = chrKF_VEH_REG_NO;
                        if (blnNullOrNot == 1)
                        {
                            DrReal["KF_VEH_REG_DATE"] = DBNull.Value;
                        }
                        else
                        {
                            DrReal["KF_VEH_REG_DATE"] = dteKF_VEH_REG_DATE;
                        }

                        DrReal["KF_AUTHORIZED_SPEED"] = chrKF_AUTHORIZED_SPEED;
                        DrReal["KF_HARSHBRK_BORDER"] = dblKF_HARSHBRK_BORDER;
                        DrReal["CountFormula1"] = dblCountFormula;
                        DrReal["CountFormula"] = chrCountFormula;

                        DrReal.EndEdit();
                        QUARIREXAuxDataSet.Tables["KT_DRIVER_SPEED"].Rows.Add(DrReal);
                        countloop++;
                    }
                }
                // AcceptChanges marks the added rows Unchanged, so the copy does not carry them as
                // pending inserts.
                QUARIREXAuxDataSet.AcceptChanges();
                // Clear empties the DataSet object the caller passed in, which any other reference
                // to that object also sees. The assignment then points the ref parameter at a
                // fresh copy of the padded data.
                ds.Clear();
                ds = QUARIREXAuxDataSet.Copy();
                int totrows = ds.Tables["KT_DRIVER_SPEED"].Rows.Count;


            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, and the caller gets no signal beyond the log
                // entry. ds keeps whatever it holds at that moment, normally the unchanged input.
                Logger.GetInstance().Log("Error: " + ex.Message, "GetMinutesDriver", "DBReports.cs");
                return;
            }
        }
    }
}
