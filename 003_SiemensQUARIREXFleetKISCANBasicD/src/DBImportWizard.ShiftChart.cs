/*
 * Shifts every time-stamped record of one loaded chart by a signed number of minutes, changing the
 * tables of dsChart in place. Activities move first. Any activity that now crosses midnight is
 * kept as a parent row flagged 1 followed by two day pieces flagged 2, and its distance and
 * KF_ACT_FL value are split in proportion to minutes; an activity that no longer crosses midnight
 * loses its pieces. The driver-vehicle rows then take their chart start and end from the first and
 * last activity rows, after which port operations, faults and, for existing charts, breaks are
 * moved. For DC files the moved span is checked against other charts and then against other
 * pending events, and ShiftSpecificEvent runs last.
 */
using System;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer {
    public partial class DBImportWizard {
        /// <summary>
        /// Returns 0 on success, -635 when a DC overlap check throws or rejects the shift, and -631
        /// for any other exception. Rows already changed before a failure stay changed, because
        /// every edit goes straight into dsChart. All start times here are minutes since midnight
        /// in 0..1439, and each is paired with a separate date column.
        /// </summary>
        private int ShiftChart(int iChartCode, int iShiftDuration, string strShftDirection, string strChartType,ref DataSet dsChart, ref SqlTransaction m_transSQL) {
            try {
                // The direction is compared with a localized resource string, so it must come from
                // the same culture. With "Earlier", a positive duration becomes negative (30
                // becomes -30); any other direction keeps the sign it was given.
                if (strShftDirection.Equals(ResourceHandler.GetValue("ChartConflict.Earlier",Globals.GetInstance().Culture)) && iShiftDuration > 0) {
                    iShiftDuration = -iShiftDuration;
                }

                Logger.GetInstance().Log("Calculating shift durations","ShiftChart","DBImportWizard.cs");
                int iStartVal = 0;
                DateTime dtStartDate=default(DateTime);
                // Rows.Count is read again on each pass because the body inserts and removes rows
                // as it goes.
                for (int iRow = 0; iRow < dsChart.Tables["KT_CHART_ACTIVITY"].Rows.Count; iRow++) {
                    iStartVal = Convert.ToInt32(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_ST_TM"]);
                    dtStartDate = Convert.ToDateTime(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_ST_DT"]);
                    // One correction of 1440 keeps the result in 0..1439 and moves the date one
                    // day. Example: 1430 + 30 = 1460 becomes 20 on the next date; 10 - 30 = -20
                    // becomes 1420 on the previous date. This only lands in range when the
                    // offset's size is under 1440.
                    iStartVal = iStartVal + iShiftDuration;
                    if (iStartVal < 0) {
                        iStartVal = iStartVal + 1440;
                        dtStartDate = dtStartDate.Subtract( new TimeSpan(1,0,0,0));
                    } else if (iStartVal > 1439) {
                        iStartVal = iStartVal - 1440;
                        dtStartDate = dtStartDate.AddDays(1);
                    }
                    dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_ST_TM"] = iStartVal;
                    dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_ST_DT"] = dtStartDate;

                    // An activity whose shifted start plus duration passes minute 1440 crosses
                    // midnight and must be held as two day pieces. Example: a start of 1380 and a
                    // duration of 120 gives pieces of 60 minutes (1380 to 1440) and 60 minutes
                    // (from 0 on the next date).
                    if ((iStartVal + Convert.ToInt32(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DUR"])) > 1440) {
                        // Flag 1 marks a parent that was already split, so its two pieces are
                        // taken to sit at iRow+1 and iRow+2. They are rewritten from the parent's
                        // values here instead of being shifted themselves.
                        if (dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_SPLIT_FLAG"].ToString().Equals("1")) {
                            int iDur;
                            // The first piece runs from the shifted start to midnight. Example: a
                            // start of 1380 gives iDur 60.
                            iDur = 1440 - iStartVal;

                            double dblDistance = 0;
                            double dblNewDist = 0;
                            // Distance is split in proportion to minutes. Example: a duration of
                            // 120, iDur 60 and a distance of 90 give pieces of 45 and 45. A null
                            // distance leaves both pieces null.
                            if (dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DST"] != DBNull.Value) {
                                dblDistance = Convert.ToDouble(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DST"]);
                                dblNewDist = ((double)iDur / Convert.ToInt32(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DUR"])) * dblDistance;
                                dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_DST"] = dblNewDist;
                                dblNewDist = dblDistance - dblNewDist;
                                dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_DST"] = dblNewDist;
                            } else {
                                dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_DST"] = DBNull.Value;
                                dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_DST"] = DBNull.Value;
                            }
                            // KF_ACT_FL is split by the same minute ratio as distance, and the
                            // second piece takes the remainder so the two add back to the parent's
                            // value.
                            double dblWegPoints = Convert.ToDouble(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_FL"]);
                            double neWegPoints=((double)iDur / Convert.ToInt32(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DUR"])) * dblWegPoints;

                            // The first piece keeps the parent's shifted date and start; the
                            // second starts at minute 0 on the next date.
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_ST_DT"] = dtStartDate;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_ST_TM"] = iStartVal;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_DUR"] = iDur;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_FL"] = neWegPoints;

                            // The remainder is the parent's full duration minus the first piece.
                            // Example: 120 - 60 = 60.
                            iDur = Convert.ToInt32(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DUR"]) - (iDur);
                            neWegPoints = (dblWegPoints) - neWegPoints;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_ST_DT"] = dtStartDate.AddDays(1);
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_ST_TM"] = 0;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_DUR"] = iDur;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_FL"] = neWegPoints;

                            // Together with the loop's own increment, this jumps past both pieces
                            // so that they are not shifted a second time.
                            iRow = iRow + 2;
                        } else {
                            //insert two new rows
                            double dblDistance = 0;
                            double dblNewDist = 0;
                            // This path is for a parent not yet split: it computes the same
                            // proportional first-piece values as above and then creates the two
                            // piece rows itself.
                            int iDur = 1440 - iStartVal;
                            if (dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DST"] != DBNull.Value) {
                                dblDistance = Convert.ToDouble(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DST"]);
                                dblNewDist = ((double)iDur / Convert.ToInt32(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DUR"])) * dblDistance;
                            }
                            double dblWegPoints = Convert.ToDouble(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_FL"]);
                            double neWegPoints = ((double)iDur / Convert.ToInt32(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DUR"])) * dblWegPoints;

                            //Set the values for the orignal row
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_SPLIT_FLAG"] = 1;

                            // The new row gets the chart code before insertion. InsertAt pushes
                            // every later row down by one, so iRow+1 now addresses this piece.
                            DataRow dr = dsChart.Tables["KT_CHART_ACTIVITY"].NewRow();
                            dr["KF_CHART_CODE"] = iChartCode;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows.InsertAt(dr, iRow + 1);
                            // Each piece copies the parent's type, slot, driving status and card
                            // status, so only time, duration, distance and KF_ACT_FL differ
                            // between them.
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_TYPE"] = dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_TYPE"];
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_ST_DT"] = dtStartDate;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_ST_TM"] = iStartVal;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_DUR"] = iDur;
                            if (dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DST"] != DBNull.Value) {
                                dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_DST"] = dblNewDist;
                            } else {
                                dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_DST"] = DBNull.Value;
                            }
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_ACT_FL"] = neWegPoints;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_SPLIT_FLAG"] = 2;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_SLOT"] = dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_SLOT"];
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_DRIVING_STATUS"] = dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_DRIVING_STATUS"];
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 1]["KF_CARD_STATUS"] = dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_CARD_STATUS"];

                            // The second piece is inserted directly after the first, at iRow+2.
                            dr = dsChart.Tables["KT_CHART_ACTIVITY"].NewRow();
                            dr["KF_CHART_CODE"] = iChartCode;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows.InsertAt(dr, iRow + 2);
                            // Here too the remainder comes from the parent's full duration, which
                            // was left unchanged.
                            iDur = Convert.ToInt32(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DUR"]) - (iDur);
                            // dblNewDist only holds the second piece's share when a distance
                            // exists; otherwise the piece gets DBNull below.
                            if (dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DST"] != DBNull.Value) {
                                dblNewDist = dblDistance - dblNewDist;
                            }
                            neWegPoints = dblWegPoints - neWegPoints;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_TYPE"] = dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_TYPE"];
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_ST_DT"] = dtStartDate.AddDays(1);
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_ST_TM"] = 0;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_DUR"] = iDur;
                            if (dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_ACT_DST"] != DBNull.Value) {
                                dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_DST"] = dblNewDist;
                            } else {
                                dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_DST"] = DBNull.Value;
                            }
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_ACT_FL"] = neWegPoints;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_SPLIT_FLAG"] = 2;
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_SLOT"] = dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_SLOT"];
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_DRIVING_STATUS"] = dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_DRIVING_STATUS"];
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow + 2]["KF_CARD_STATUS"] = dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_CARD_STATUS"];

                            // This skips the two newly inserted pieces, just as in the
                            // already-split path.
                            iRow = iRow + 2; 
                        }
                    } else {
                        // After this shift the activity ends by midnight. If it was split
                        // before, it becomes one row again and its pieces are removed.
                        if (dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_SPLIT_FLAG"].ToString().Equals("1")) {
                            // The parent goes back to flag 0, meaning not split.
                            dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow]["KF_SPLIT_FLAG"] = 0;
                            //delete the next two rows
                            if (dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow+1]["KF_SPLIT_FLAG"].ToString().Equals("2"))
                                dsChart.Tables["KT_CHART_ACTIVITY"].Rows.RemoveAt(iRow + 1);
                            if (dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iRow+1]["KF_SPLIT_FLAG"].ToString().Equals("2"))
                                dsChart.Tables["KT_CHART_ACTIVITY"].Rows.RemoveAt(iRow + 1);
                        }
                    }
                }

                #region Driver Vehicle Information
                // Every driver-vehicle row gets the same span, taken from the first and last
                // activity rows; this relies on activities being stored in time order. With no
                // activity rows, Rows[0] throws and the method returns -631.
                for (int iRow = 0; iRow < dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows.Count; iRow++) {
                    int iLastRow = dsChart.Tables["KT_CHART_ACTIVITY"].Rows.Count - 1;
                    dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[iRow]["KF_CHART_ST_TM"] = Convert.ToInt32(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[0]["KF_ACT_ST_TM"]);
                    dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[iRow]["KF_CHART_ST_DT"] = Convert.ToDateTime(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[0]["KF_ACT_ST_DT"]);
                    // The finish time is the last row's start plus its duration, with no wrap.
                    // Example: a start of 1380 and a duration of 30 give 1410. When the last row
                    // is a next-day piece, its start is 0 and its date is the following day.
                    dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[iRow]["KF_CHART_FN_TM"] = Convert.ToInt32(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iLastRow]["KF_ACT_ST_TM"]) + Convert.ToInt32(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iLastRow]["KF_ACT_DUR"]);
                    dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[iRow]["KF_CHART_FN_DT"] = Convert.ToDateTime(dsChart.Tables["KT_CHART_ACTIVITY"].Rows[iLastRow]["KF_ACT_ST_DT"]);
                    dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[iRow]["KF_CHART_MDF"] = 1;
                    // The modification time is stored as minutes since midnight. Example: 14:05
                    // gives 845.
                    dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[iRow]["KF_CHART_MDF_DT"] = CommonFunctions.StringToDate(DateTime.Now.ToShortDateString());
                    dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[iRow]["KF_CHART_MDF_TM"] = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
                    // KF_CHART_OFS marks whether any offset was applied. KF_CHART_OFS_PD adds up
                    // the offsets over repeated shifts; a null one starts from 0.
                    if (iShiftDuration != 0) {
                        dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[iRow]["KF_CHART_OFS"] = 1;
                    } else {
                        dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[iRow]["KF_CHART_OFS"] = 0;
                    }
                    // Example: a stored 30 followed by a shift of -15 gives 15.
                    dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[iRow]["KF_CHART_OFS_PD"] = (dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[iRow]["KF_CHART_OFS_PD"] == DBNull.Value ? 0 : Convert.ToInt32(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[iRow]["KF_CHART_OFS_PD"])) + iShiftDuration;
                }
                #endregion Driver Vehicle Information

                #region Event Port Operation
                // Port operations use the same single-day wrap and date step as activities, but
                // are never split.
                for (int iRow = 0; iRow < dsChart.Tables["KT_CHART_PORT_OP"].Rows.Count; iRow++) {
                    iStartVal = Convert.ToInt32(dsChart.Tables["KT_CHART_PORT_OP"].Rows[iRow]["KF_PO_ST_TM"]);
                    dtStartDate = Convert.ToDateTime(dsChart.Tables["KT_CHART_PORT_OP"].Rows[iRow]["KF_PO_ST_DT"]);
                    iStartVal = iStartVal + iShiftDuration;
                    if (iStartVal < 0) {
                        iStartVal = iStartVal + 1440;
                        dtStartDate = dtStartDate.Subtract( new TimeSpan(1,0,0,0));
                    } else if (iStartVal > 1439) {
                        iStartVal = iStartVal - 1440;
                        dtStartDate = dtStartDate.AddDays(1);
                    }
                    dsChart.Tables["KT_CHART_PORT_OP"].Rows[iRow]["KF_PO_ST_TM"] = iStartVal;
                    dsChart.Tables["KT_CHART_PORT_OP"].Rows[iRow]["KF_PO_ST_DT"] = dtStartDate;
                }
                #endregion Event Port Operation

                #region Event Faults
                for (int iRow = 0; iRow < dsChart.Tables["KT_CHART_FAULTS"].Rows.Count; iRow++) {
                    // Each fault row is stamped with this chart's code before its times move.
                    dsChart.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_CHART_CODE"] = iChartCode;
                    iStartVal = Convert.ToInt32(dsChart.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_EVENT_START_TM"]);
                    dtStartDate = Convert.ToDateTime(dsChart.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_EVENT_START_DT"]);
                    iStartVal = iStartVal + iShiftDuration;

                    // Unlike the other tables, the wrap here changes only the minute value. The
                    // date is instead moved by adding the offset as minutes to the DateTime
                    // itself.
                    if (iStartVal < 0) {
                        iStartVal = iStartVal + 1440;
                    } else if (iStartVal > 1439) {
                        iStartVal = iStartVal - 1440;
                    }
                    dtStartDate = dtStartDate.Add(new TimeSpan(0, iShiftDuration, 0));

                    dsChart.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_EVENT_START_TM"] = iStartVal;
                    dsChart.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_EVENT_START_DT"] = dtStartDate;

                    // The end time is shifted the same way as the start. iStartVal and dtStartDate
                    // are reused for it.
                    iStartVal = Convert.ToInt32(dsChart.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_EVENT_END_TM"]);
                    dtStartDate = Convert.ToDateTime(dsChart.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_EVENT_END_DT"]);
                    iStartVal = iStartVal + iShiftDuration;
                    if (iStartVal < 0) {
                        iStartVal = iStartVal + 1440;
                    } else if (iStartVal > 1439) {
                        iStartVal = iStartVal - 1440;
                    }
                    dtStartDate = dtStartDate.Add(new TimeSpan(0, iShiftDuration, 0));
                    dsChart.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_EVENT_END_TM"] = iStartVal;
                    dsChart.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_EVENT_END_DT"] = dtStartDate;
                }
                #endregion Event Faults

                #region Event Breaks
                // Breaks move only when the chart type is exactly "Existing"; other chart types
                // keep their break times.
                if (strChartType.Equals("Existing")) {
                    for (int iRow = 0; iRow < dsChart.Tables["KT_CHART_BREAKS"].Rows.Count; iRow++) {
                        iStartVal = Convert.ToInt32(dsChart.Tables["KT_CHART_BREAKS"].Rows[iRow]["KF_BRK_ST_TM"]);
                        dtStartDate = Convert.ToDateTime(dsChart.Tables["KT_CHART_BREAKS"].Rows[iRow]["KF_BRK_ST_DT"]);
                        iStartVal = iStartVal + iShiftDuration;
                        if (iStartVal < 0) {
                            iStartVal = iStartVal + 1440;
                            dtStartDate = dtStartDate.Subtract(new TimeSpan(1, 0, 0, 0));
                        } else if (iStartVal > 1439) {
                            iStartVal = iStartVal - 1440;
                            dtStartDate = dtStartDate.AddDays(1);
                        }
                        dsChart.Tables["KT_CHART_BREAKS"].Rows[iRow]["KF_BRK_ST_TM"] = iStartVal;
                        dsChart.Tables["KT_CHART_BREAKS"].Rows[iRow]["KF_BRK_ST_DT"] = dtStartDate;
                    }
                }
                #endregion Event Breaks

                #region shifting of any overlapping activities after shift on a entire chart if there is another day card for the same driver
                // Only DC files go through the overlap checks. Both checks use the chart span just
                // written to the first driver-vehicle row, so they must run after that region.
                if (strFileType == "DC") {
                    bool blnIsShiftPossible = false;
                    int iShiftCount = 0;
                    string strConstr = Globals.GetInstance().WholeConnectionstring;
                    string strOverlapNewValidationRequired = "True";
                    // DCMaxShiftVal is read from settings and passed to each check as its maximum
                    // shift.
                    int iMaxShift = Convert.ToInt32(Globals.GetInstance().Settings["DCMaxShiftVal"]);
                    DateTime dtStartDateShft = Convert.ToDateTime(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_DT"]);
                    int iStartTimeShft = Convert.ToInt32(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_TM"].ToString());
                    DateTime dtEndDateShift = Convert.ToDateTime(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_DT"]);
                    int iEndTimeShift = Convert.ToInt32(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_TM"].ToString());
                    if (iMaxShift == 0) {
                        iMaxShift = 0;
                    }

                    #region shifting of overlapping chart
                    Logger.GetInstance().Log("Calling the overlap checking dll", "ShiftChart", "DBImportWizard");
                    try {
                        // The check gets the chart code, the driver code, the span, the open
                        // transaction and the max shift, and reports a count through iShiftCount.
                        blnIsShiftPossible = CheckOverlapWithOtherCharts(iChartCode, dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_DRV_CODE"].ToString(), dtStartDateShft, iStartTimeShft, dtEndDateShift, iEndTimeShift, m_transSQL, Convert.ToBoolean(strOverlapNewValidationRequired), iMaxShift, ref iShiftCount);
                        Logger.GetInstance().Log("The overlap checking dll was called successfully and blnIsShiftPossible = " + blnIsShiftPossible.ToString() + "and shift val =" + iShiftCount.ToString(), "ShiftChart", "DBImportWizard");
                    } catch (Exception e) {
                        Logger.GetInstance().Log("The overlap checking dll could not be called because " + e.Message, "ShiftChart", "DBImportWizard");
                        return -635;
                    }

                    // The shift is accepted only when the check returns true and iShiftCount stays
                    // 0. A true result with a nonzero count is also rejected with -635.
                    if (!blnIsShiftPossible) {
                        Logger.GetInstance().Log("The overlap checking dll was called and shift was not possible", "ShiftChart", "DBImportWizard");
                        return -635;
                    } else {
                        if (blnIsShiftPossible && iShiftCount != 0) {
                            Logger.GetInstance().Log("The overlap checking dll was called and shift was not possible", "ShiftChart", "DBImportWizard");
                            return -635;
                        }
                    }
                    #endregion shifting of overlapping chart

                    #region shifting of all activities in all card types that are pending validation for this driver
                    // The same inputs are read again for the second check. Nothing between the two
                    // checks changes them, so their values are the same.
                    blnIsShiftPossible = false;
                    iShiftCount = 0;
                    strConstr = Globals.GetInstance().WholeConnectionstring;
                    strOverlapNewValidationRequired = "True";
                    iMaxShift = Convert.ToInt32(Globals.GetInstance().Settings["DCMaxShiftVal"]);
                    dtStartDateShft = Convert.ToDateTime(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_DT"]);
                    iStartTimeShft = Convert.ToInt32(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_ST_TM"].ToString());
                    dtEndDateShift = Convert.ToDateTime(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_DT"]);
                    iEndTimeShift = Convert.ToInt32(dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_CHART_FN_TM"].ToString());
                    try {
                        // This second check also receives dsChart and runs only after the chart
                        // check has passed.
                        blnIsShiftPossible = CheckOverlapWithOtherEvents(iChartCode,
                                                                            dsChart.Tables["KT_CHART_DRIVER_VEHICLE"].Rows[0]["KF_DRV_CODE"].ToString(),
                                                                            dtStartDateShft, iStartTimeShft,
                                                                            dtEndDateShift, iEndTimeShift,
                                                                            m_transSQL, Convert.ToBoolean(strOverlapNewValidationRequired),
                                                                            iMaxShift, ref iShiftCount, dsChart);
                    } catch (Exception e) {
                        Logger.GetInstance().Log("The overlap checking dll could not be called because " + e.Message, "ShiftChart", "DBImportWizard");
                        return -635;
                    }
                    // Acceptance follows the same rule as the first check: true with a count of 0.
                    if (!blnIsShiftPossible) {
                        Logger.GetInstance().Log("The overlap checking dll was called and shift was not possible", "ShiftChart", "DBImportWizard");
                        return -635;
                    } else {
                        if (blnIsShiftPossible && iShiftCount != 0) {
                            Logger.GetInstance().Log("The overlap checking dll was called and shift was not possible", "ShiftChart", "DBImportWizard");
                            return -635;
                        }
                    }
                    #endregion shifting of all activities in all card types that are pending validation for this driver
                }  
                #endregion shifting of any overlapping activities after shift on a entire chart
                
                // This runs after every table has been moved and, for DC files, only after both
                // checks pass. It gets the final offset, the transaction and the shifted dataset.
                ShiftSpecificEvent(iChartCode, iShiftDuration, ref m_transSQL, strChartType, ref dsChart);

                Logger.GetInstance().Log("All ok, return dataset filled with calculated durations", "ShiftChart", "DBImportWizard.cs");
            } catch (Exception e) {
                Logger.GetInstance().Log("Error : " + e.Message, "ShiftChart", "DBImportWizard");
                return -631;
            }
            return 0;
        }
    }
}
