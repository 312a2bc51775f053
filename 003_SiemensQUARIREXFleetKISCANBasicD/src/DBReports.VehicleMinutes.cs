/*
 * Expands the KT_VEHICLE_SPEED table so that each group of rows sharing a driver, vehicle and
 * calendar day gets a row for every minute from 0 to 1439. GetMinutesVehicle walks the input rows
 * in order. It keeps the current group's values and a minute counter in local variables. For
 * minutes with no reading it adds zero-speed rows, and it copies speed and deceleration from the
 * rows that exist. The result is built in an empty clone of the DataSet and handed back through
 * the ref parameter. intConvert turns driver-code text into an integer and maps a database null to
 * 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBReports
    {
        /// <summary>
        /// For Harsh Acc&Break Driving Style Report
        /// To balance the diffrent time slots for the vehicle 
        /// </summary>
        /// <param name="ds">
        /// ds contains the Harsh Acc&Break Driving Style retrived details sorted in ascending order 
        /// w.r.t By veh_code,drv_code,date and time
        /// ds will be returned with balanced time slots in KT_VEHICLE_SPEED
        /// how
        /// 1. Cloning the dataset into a new dataset
        /// </param>
        private void GetMinutesVehicle(ref DataSet ds)
        {
            // Any exception is logged below and leaves ds as it was, because ds is replaced only
            // after the loop finishes. That includes the one Rows[0] raises on an empty table and
            // a Convert call failing on a null or non-numeric field.
            try
            {
                // Clone copies the schema without rows. gm starts empty with the same columns,
                // every output row is added to it, and ds is only read.
                DataSet gm = ds.Clone();
                // ptime is the minute of the row being handled. This seed value is overwritten at
                // the start of the first loop pass.
                int ptime = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_TIME"]);
                DataTable dtb = gm.Tables["KT_VEHICLE_SPEED"];
                // i is the next minute of the current day still to be written, from 0 up to 1440,
                // where 1440 means the day is full. j is the current group's driver code, with 0
                // standing for a null driver.
                int i = 0, j = 0;
                // dt, pveh and j together identify the current group. The other locals carry that
                // group's descriptive columns so that filler rows can repeat them.
                DateTime dt = Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_DATE"]);
                j = intConvert(ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_DRV_CODE"].ToString());
                int pveh = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_VEH_CODE"]);
                // pspeed and pddec hold the speed and deceleration of the group's most recently
                // loaded row. The shared write at the end of each pass uses them for the row at
                // minute ptime.
                double pspeed = Convert.ToDouble(ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_SPEED"]);
                int pddec = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_DECLERATION_SPEED"]);
                int pmin = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["MinTime"]);
                int pmax = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["MaxTime"]);
                string drvid = ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_DRV_ID_NO"].ToString();
                string fname = ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_FOR_NM"].ToString();
                string sname = ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_SUR_NM"].ToString();
                string vehid = ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_VEH_ID_NO"].ToString();
                string vehregno = ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_VEH_REG_NO"].ToString();
                // vehdt is 1 when the row last loaded has no registration date. Every generated row
                // of the matching branches then writes DBNull instead of dt1.
                int vehdt = 0;  //for vehicle registration date
                // dt1 is read only while vehdt is 0, and every place that sets vehdt to 0 also
                // loads dt1 from a row. The initial DateTime.Now therefore never reaches a
                // generated row.
                DateTime dt1 = DateTime.Now;
                if (ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_VEH_REG_DATE"] != DBNull.Value)
                {
                    vehdt = 0;
                    dt1 = Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_VEH_REG_DATE"]);
                }
                else
                {
                    vehdt = 1;
                    ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_VEH_REG_DATE"] = DBNull.Value;
                }
                string authspeed = ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_AUTHORIZED_SPEED"].ToString();
                // These values are copied unchanged into every row written for the group, filler
                // rows included.
                int HarshBrkBorder = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["KF_HARSHBRK_BORDER"]);
                int cntFormula1 = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["CountFormula1"]);
                int cntFormula = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[0]["CountFormula"]);
                // Each pass either extends the current group up to this row's minute, or closes
                // the old day at 1440 and starts the next group. The second happens when the group
                // changes or the last row is reached. A row whose minute is below i, such as a
                // second row at the same minute, matches none of the writes and is dropped.
                for (int kk = 0; kk < ds.Tables["KT_VEHICLE_SPEED"].Rows.Count; kk++)
                {
                    // Read before the boundary test, so that every gap and match check below
                    // compares against this row's minute.
                    ptime = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_TIME"]);
                    // A boundary is the last row or any change of driver, vehicle or day. The day
                    // test turns both dates into short-date text and back, so only the calendar
                    // day is compared and time-of-day parts are ignored. Example: with the current
                    // group on vehicle 7, a row for vehicle 9 takes this branch.
                    if (kk == ds.Tables["KT_VEHICLE_SPEED"].Rows.Count - 1 || j != intConvert(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DRV_CODE"].ToString()) || pveh != Convert.ToInt32(ds.Tables[0].Rows[kk]["KF_veh_CODE"]) || Convert.ToDateTime(dt.ToShortDateString()) != Convert.ToDateTime(Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DATE"]).ToShortDateString()))
                    {
                        // i below 1440 means the current day still has unwritten minutes. They are
                        // closed off here before anything for the next group is written.
                        if (i < 1440)
                        {

                            // Minutes before this row are filled only when the last row still
                            // belongs to the current group. On a group change this is skipped, so
                            // the old day is not filled up to the new row's minute. These fillers
                            // carry pddec, the deceleration of the group's previous row.
                            if ((ptime > i) && (kk == ds.Tables["KT_VEHICLE_SPEED"].Rows.Count - 1 && (j == intConvert(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DRV_CODE"].ToString()) && pveh == Convert.ToInt32(ds.Tables[0].Rows[kk]["KF_veh_CODE"])) && Convert.ToDateTime(dt.ToShortDateString()) == Convert.ToDateTime(Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DATE"]).ToShortDateString())))
                            {

                                // Example: with i at 6 and the last row at minute 9, filler rows
                                // are added for minutes 6, 7 and 8, leaving i at 9.
                                while (ptime > i)
                                {
                                    // NewRow only builds a row with the table's schema. It joins
                                    // the table when Rows.Add runs after EndEdit.
                                    DataRow dr1 = dtb.NewRow();
                                    dr1.BeginEdit();

                                    dr1["KF_SPEED_ID"] = 0;
                                    dr1["KF_VEH_CODE"] = pveh;
                                    if (j == 0)
                                    {
                                        dr1["KF_DRV_CODE"] = 0;
                                    }
                                    else
                                    {
                                        dr1["KF_DRV_CODE"] = j;
                                    }
                                    // dt comes from the most recently loaded row of the group, so
                                    // its time part follows that row. The day comparison ignores
                                    // it.
                                    dr1["KF_DATE"] = dt;
                                    dr1["KF_TIME"] = i;
                                    // Filler rows get speed 0, while vehicle, driver and
                                    // registration details repeat the group's values so every
                                    // minute of the day carries them.
                                    dr1["KF_SPEED"] = 0;
                                    dr1["KF_DECLERATION_SPEED"] = pddec;
                                    dr1["MinTime"] = pmin;
                                    dr1["MaxTime"] = pmax;
                                    dr1["KF_DRV_ID_NO"] = drvid;
                                    dr1["KF_FOR_NM"] = fname;
                                    dr1["KF_SUR_NM"] = sname;
                                    dr1["KF_VEH_ID_NO"] = vehid;
                                    dr1["KF_VEH_REG_NO"] = vehregno;
                                    if (vehdt == 1)
                                    {
                                        dr1["KF_VEH_REG_DATE"] = DBNull.Value;
                                    }
                                    else
                                    {
                                        dr1["KF_VEH_REG_DATE"] = dt1;
                                    }
                                    dr1["KF_AUTHORIZED_SPEED"] = authspeed;
                                    dr1["KF_HARSHBRK_BORDER"] = HarshBrkBorder;
                                    dr1["CountFormula1"] = cntFormula1;
                                    dr1["CountFormula"] = cntFormula;
                                    dr1.EndEdit();
                                    gm.Tables["KT_VEHICLE_SPEED"].Rows.Add(dr1);
                                    i++;
                                }
                            }
                            // Writes the group's final reading at its own minute, taking speed and
                            // deceleration straight from the row instead of from pspeed and pddec.
                            // It fires only when the row is in the same group and the gap has just
                            // been closed, so that i equals ptime.
                            if ((i == ptime) && (j == intConvert(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DRV_CODE"].ToString()) && pveh == Convert.ToInt32(ds.Tables[0].Rows[kk]["KF_veh_CODE"])) && Convert.ToDateTime(dt.ToShortDateString()) == Convert.ToDateTime(Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DATE"]).ToShortDateString()))
                            {

                                DataRow dr1 = dtb.NewRow();
                                dr1.BeginEdit();

                                dr1["KF_SPEED_ID"] = 0;
                                dr1["KF_VEH_CODE"] = pveh;
                                if (j == 0)
                                    dr1["KF_DRV_CODE"] = 0;
                                else
                                    dr1["KF_DRV_CODE"] = j;
                                dr1["KF_DATE"] = dt;
                                dr1["KF_TIME"] = i;
                                dr1["KF_SPEED"] = Convert.ToDouble(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_SPEED"]);
                                dr1["KF_DECLERATION_SPEED"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DECLERATION_SPEED"]);
                                dr1["MinTime"] = pmin;
                                dr1["MaxTime"] = pmax;
                                dr1["KF_DRV_ID_NO"] = drvid;
                                dr1["KF_FOR_NM"] = fname;
                                dr1["KF_SUR_NM"] = sname;
                                dr1["KF_VEH_ID_NO"] = vehid;
                                dr1["KF_VEH_REG_NO"] = vehregno;
                                if (vehdt == 1)
                                {
                                    dr1["KF_VEH_REG_DATE"] = DBNull.Value;
                                }
                                else
                                {
                                    dr1["KF_VEH_REG_DATE"] = dt1;
                                }
                                dr1["KF_AUTHORIZED_SPEED"] = authspeed;
                                dr1["KF_HARSHBRK_BORDER"] = HarshBrkBorder;
                                dr1["CountFormula1"] = cntFormula1;
                                dr1["CountFormula"] = cntFormula;
                                dr1.EndEdit();
                                gm.Tables["KT_VEHICLE_SPEED"].Rows.Add(dr1);
                                i++;
                            }
                            // Pads the rest of the day with speed 0 and deceleration 0, unlike gap
                            // fillers, which keep pddec. Example: if minute 5 was the last one
                            // written, i is 6 and rows 6 through 1439 are added, leaving i at
                            // 1440.
                            while (i < 1440)
                            {
                                DataRow dr1 = dtb.NewRow();
                                dr1.BeginEdit();

                                dr1["KF_SPEED_ID"] = 0;
                                dr1["KF_VEH_CODE"] = pveh;
                                if (j == 0)
                                    dr1["KF_DRV_CODE"] = 0;
                                else
                                    dr1["KF_DRV_CODE"] = j;
                                dr1["KF_DATE"] = dt;
                                dr1["KF_TIME"] = i;
                                dr1["KF_SPEED"] = 0;
                                dr1["KF_DECLERATION_SPEED"] = 0;
                                dr1["MinTime"] = pmin;
                                dr1["MaxTime"] = pmax;
                                dr1["KF_DRV_ID_NO"] = drvid;
                                dr1["KF_FOR_NM"] = fname;
                                dr1["KF_SUR_NM"] = sname;
                                dr1["KF_VEH_ID_NO"] = vehid;
                                dr1["KF_VEH_REG_NO"] = vehregno;
                                if (vehdt == 1)
                                    dr1["KF_VEH_REG_DATE"] = DBNull.Value;
                                else
                                    dr1["KF_VEH_REG_DATE"] = dt1;
                                dr1["KF_AUTHORIZED_SPEED"] = authspeed;
                                dr1["KF_HARSHBRK_BORDER"] = HarshBrkBorder;
                                dr1["CountFormula1"] = cntFormula1;
                                dr1["CountFormula"] = cntFormula;
                                dr1.EndEdit();
                                gm.Tables[0].Rows.Add(dr1);
                                i++;
                            }
                        }
                        // A non-final row at a boundary starts a new group here. The final row
                        // goes to the else-if below only when it belongs to a different group,
                        // since a matching final row was already written above.
                        if ((kk != Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows.Count) - 1))
                        {
                            // After the padding above, i is 1440. This resets the counter and
                            // reloads every carried value from the row that opens the new group.
                            if (i == 1440)
                            {
                                i = 0;
                                j = intConvert(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DRV_CODE"].ToString());
                                pveh = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_veh_CODE"]);
                                dt = Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DATE"]);
                                pspeed = Convert.ToDouble(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_SPEED"]);
                                pddec = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DECLERATION_SPEED"]);
                                pmin = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["MinTime"]);
                                pmax = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["MaxTime"]);
                                drvid = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DRV_ID_NO"].ToString();
                                fname = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_FOR_NM"].ToString();
                                sname = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_SUR_NM"].ToString();
                                vehid = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_ID_NO"].ToString();
                                vehregno = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_NO"].ToString();
                                // A null registration date sets vehdt to 1 and leaves dt1 holding
                                // an older date, which then is not written.
                                vehdt = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_DATE"] == DBNull.Value ? 1 : 0;
                                if (vehdt == 0)
                                    dt1 = Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_DATE"]);
                                authspeed = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_AUTHORIZED_SPEED"].ToString();
                                HarshBrkBorder = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_HARSHBRK_BORDER"]);
                                cntFormula1 = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["CountFormula1"]);
                                cntFormula = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["CountFormula"]);
                                // Fills minutes 0 to ptime-1 of the new day with zero speed. The
                                // row's own reading is written at minute ptime by the shared step
                                // after the if/else, using the pspeed just loaded.
                                if (ptime > i)
                                {
                                    while (ptime > i)
                                    {

                                        DataRow dr1 = dtb.NewRow();
                                        dr1.BeginEdit();
                                        dr1["KF_SPEED_ID"] = 0;
                                        dr1["KF_VEH_CODE"] = pveh;

                                        if (j == 0)
                                        {
                                            dr1["KF_DRV_CODE"] = 0;
                                        }
                                        else
                                        {
                                            dr1["KF_DRV_CODE"] = j;
                                        }
                                        dr1["KF_DATE"] = dt;
                                        dr1["KF_TIME"] = i;
                                        dr1["KF_SPEED"] = 0;
                                        dr1["KF_DECLERATION_SPEED"] = pddec;
                                        dr1["MinTime"] = pmin;
                                        dr1["MaxTime"] = pmax;
                                        dr1["KF_DRV_ID_NO"] = drvid;
                                        dr1["KF_FOR_NM"] = fname;
                                        dr1["KF_SUR_NM"] = sname;
                                        dr1["KF_VEH_ID_NO"] = vehid;
                                        dr1["KF_VEH_REG_NO"] = vehregno;
                                        if (vehdt == 1)
                                        {
                                            dr1["KF_VEH_REG_DATE"] = DBNull.Value;
                                        }
                                        else
                                        {
                                            dr1["KF_VEH_REG_DATE"] = dt1;
                                        }
                                        dr1["KF_AUTHORIZED_SPEED"] = authspeed;
                                        dr1["KF_HARSHBRK_BORDER"] = HarshBrkBorder;
                                        dr1["CountFormula1"] = cntFormula1;
                                        dr1["CountFormula"] = cntFormula;
                                        dr1.EndEdit();
                                        gm.Tables["KT_VEHICLE_SPEED"].Rows.Add(dr1);
                                        i++;
                                    }
                                }

                            }
                        }
                        else if ((kk == ds.Tables["KT_VEHICLE_SPEED"].Rows.Count - 1) && (j != intConvert(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DRV_CODE"].ToString()) || pveh != Convert.ToInt32(ds.Tables[0].Rows[kk]["KF_veh_CODE"]) || Convert.ToDateTime(dt.ToShortDateString()) != Convert.ToDateTime(Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DATE"]).ToShortDateString())))
                        {
                            // Reached only when the final row forms a group of its own with a
                            // different driver, vehicle or day. Its whole day is built here: gap
                            // rows before its minute, the reading at its minute, and padding up to
                            // 1440.
                            ptime = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_TIME"]);
                            // i restarts at 0 because the previous day was padded to 1440 just
                            // above.
                            i = 0;
                            j = intConvert(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DRV_CODE"].ToString());
                            if (ptime > i)
                            {

                                // Example: a final row at minute 3 gives zero-speed rows at
                                // minutes 0, 1 and 2, each with that row's deceleration.
                                while (ptime > i)
                                {
                                    DataRow dr1 = dtb.NewRow();
                                    dr1.BeginEdit();

                                    dr1["KF_SPEED_ID"] = 0;
                                    // Vehicle, date and all other columns are read from row kk
                                    // directly, because pveh, dt and the other carried values
                                    // still describe the previous group.
                                    dr1["KF_VEH_CODE"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_veh_CODE"]);
                                    if (j == 0)
                                    {
                                        dr1["KF_DRV_CODE"] = 0;
                                    }
                                    else
                                    {
                                        dr1["KF_DRV_CODE"] = j;
                                    }
                                    dr1["KF_DATE"] = Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DATE"]);
                                    dr1["KF_TIME"] = i;
                                    dr1["KF_SPEED"] = 0;
                                    dr1["KF_DECLERATION_SPEED"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DECLERATION_SPEED"]);
                                    dr1["MinTime"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["MinTime"]);
                                    dr1["MaxTime"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["MaxTime"]);
                                    dr1["KF_DRV_ID_NO"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DRV_ID_NO"].ToString();
                                    dr1["KF_FOR_NM"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_FOR_NM"].ToString();
                                    dr1["KF_SUR_NM"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_SUR_NM"].ToString();
                                    dr1["KF_VEH_ID_NO"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_ID_NO"].ToString();
                                    dr1["KF_VEH_REG_NO"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_NO"].ToString();
                                    if (ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_DATE"] != DBNull.Value)
                                    {
                                        dr1["KF_VEH_REG_DATE"] = Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_DATE"]);
                                    }
                                    else
                                    {
                                        dr1["KF_VEH_REG_DATE"] = DBNull.Value;
                                    }
                                    dr1["KF_AUTHORIZED_SPEED"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_AUTHORIZED_SPEED"].ToString();
                                    dr1["KF_HARSHBRK_BORDER"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_HARSHBRK_BORDER"]);
                                    dr1["CountFormula1"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["CountFormula1"]);
                                    dr1["CountFormula"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["CountFormula"]);
                                    dr1.EndEdit();
                                    gm.Tables["KT_VEHICLE_SPEED"].Rows.Add(dr1);
                                    i++;
                                }
                            }
                            // After the gap, i equals ptime, including when ptime is 0 and no gap
                            // was written. For any minute from 0 up, the reading itself is then
                            // added.
                            if (i == ptime)
                            {

                                DataRow dr1 = dtb.NewRow();
                                dr1.BeginEdit();

                                dr1["KF_SPEED_ID"] = 0;
                                dr1["KF_VEH_CODE"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_veh_CODE"]);
                                if (j == 0)
                                    dr1["KF_DRV_CODE"] = 0;
                                else
                                    dr1["KF_DRV_CODE"] = j;
                                dr1["KF_DATE"] = Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DATE"]);
                                dr1["KF_TIME"] = i;
                                dr1["KF_SPEED"] = Convert.ToDouble(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_SPEED"]);
                                dr1["KF_DECLERATION_SPEED"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DECLERATION_SPEED"]);
                                dr1["MinTime"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["MinTime"]);
                                dr1["MaxTime"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["MaxTime"]);
                                dr1["KF_DRV_ID_NO"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DRV_ID_NO"].ToString();
                                dr1["KF_FOR_NM"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_FOR_NM"].ToString();
                                dr1["KF_SUR_NM"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_SUR_NM"].ToString();
                                dr1["KF_VEH_ID_NO"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_ID_NO"].ToString();
                                dr1["KF_VEH_REG_NO"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_NO"].ToString();
                                if (ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_DATE"] != DBNull.Value)
                                {
                                    dr1["KF_VEH_REG_DATE"] = Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_DATE"]);
                                }
                                else
                                {
                                    dr1["KF_VEH_REG_DATE"] = DBNull.Value;
                                }
                                dr1["KF_AUTHORIZED_SPEED"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_AUTHORIZED_SPEED"].ToString();
                                dr1["KF_HARSHBRK_BORDER"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_HARSHBRK_BORDER"]);
                                dr1["CountFormula1"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["CountFormula1"]);
                                dr1["CountFormula"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["CountFormula"]);
                                dr1.EndEdit();
                                gm.Tables["KT_VEHICLE_SPEED"].Rows.Add(dr1);
                                i++;
                            }
                            // This padding keeps the row's own deceleration, whereas the day-end
                            // padding for other groups writes 0.
                            while (i < 1440)
                            {
                                DataRow dr1 = dtb.NewRow();
                                dr1.BeginEdit();

                                dr1["KF_SPEED_ID"] = 0;
                                dr1["KF_VEH_CODE"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_veh_CODE"]);
                                if (j == 0)
                                    dr1["KF_DRV_CODE"] = 0;
                                else
                                    dr1["KF_DRV_CODE"] = j;
                                dr1["KF_DATE"] = Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DATE"]);
                                dr1["KF_TIME"] = i;
                                dr1["KF_SPEED"] = 0;
                                dr1["KF_DECLERATION_SPEED"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DECLERATION_SPEED"]);
                                dr1["MinTime"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["MinTime"]);
                                dr1["MaxTime"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["MaxTime"]);
                                dr1["KF_DRV_ID_NO"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DRV_ID_NO"].ToString();
                                dr1["KF_FOR_NM"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_FOR_NM"].ToString();
                                dr1["KF_SUR_NM"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_SUR_NM"].ToString();
                                dr1["KF_VEH_ID_NO"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_ID_NO"].ToString();
                                dr1["KF_VEH_REG_NO"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_NO"].ToString();
                                if (ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_DATE"] != DBNull.Value)
                                {
                                    dr1["KF_VEH_REG_DATE"] = Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_DATE"]);
                                }
                                else
                                {
                                    dr1["KF_VEH_REG_DATE"] = DBNull.Value;
                                }
                                dr1["KF_AUTHORIZED_SPEED"] = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_AUTHORIZED_SPEED"].ToString();
                                dr1["KF_HARSHBRK_BORDER"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_HARSHBRK_BORDER"]);
                                dr1["CountFormula1"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["CountFormula1"]);
                                dr1["CountFormula"] = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["CountFormula"]);
                                dr1.EndEdit();
                                gm.Tables["KT_VEHICLE_SPEED"].Rows.Add(dr1);
                                i++;
                            }
                        }
                    }
                    else
                    {
                        // Same group and not the last row. The carried values are refreshed from
                        // this row before its gap is filled, so the gap rows take this row's
                        // deceleration and the shared step below writes this row's speed.
                        j = intConvert(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DRV_CODE"].ToString());
                        pveh = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_veh_CODE"]);
                        dt = Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DATE"]);
                        pspeed = Convert.ToDouble(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_SPEED"]);
                        pddec = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DECLERATION_SPEED"]);
                        pmin = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["MinTime"]);
                        pmax = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["MaxTime"]);
                        drvid = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_DRV_ID_NO"].ToString();
                        fname = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_FOR_NM"].ToString();
                        sname = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_SUR_NM"].ToString();
                        vehid = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_ID_NO"].ToString();
                        vehregno = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_NO"].ToString();
                        vehdt = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_DATE"] == DBNull.Value ? 1 : 0;
                        if (vehdt == 0)
                            dt1 = Convert.ToDateTime(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_VEH_REG_DATE"]);
                        authspeed = ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_AUTHORIZED_SPEED"].ToString();
                        HarshBrkBorder = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["KF_HARSHBRK_BORDER"]);
                        cntFormula1 = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["CountFormula1"]);
                        cntFormula = Convert.ToInt32(ds.Tables["KT_VEHICLE_SPEED"].Rows[kk]["CountFormula"]);
                        // Example: with i at 3 after a reading at minute 2 and this row at minute
                        // 5, rows for minutes 3 and 4 are added with speed 0 and i ends at 5.
                        if (ptime > i)
                        {

                            while (ptime > i)
                            {

                                DataRow dr1 = dtb.NewRow();
                                dr1.BeginEdit();

                                dr1["KF_SPEED_ID"] = 0;
                                dr1["KF_VEH_CODE"] = pveh;
                                if (j == 0)
                                {
                                    dr1["KF_DRV_CODE"] = 0;
                                }
                                else
                                {
                                    dr1["KF_DRV_CODE"] = j;
                                }
                                dr1["KF_DATE"] = dt;
                                dr1["KF_TIME"] = i;
                                dr1["KF_SPEED"] = 0;
                                dr1["KF_DECLERATION_SPEED"] = pddec;
                                dr1["MinTime"] = pmin;
                                dr1["MaxTime"] = pmax;
                                dr1["KF_DRV_ID_NO"] = drvid;
                                dr1["KF_FOR_NM"] = fname;
                                dr1["KF_SUR_NM"] = sname;
                                dr1["KF_VEH_ID_NO"] = vehid;
                                dr1["KF_VEH_REG_NO"] = vehregno;
                                if (vehdt == 1)
                                {
                                    dr1["KF_VEH_REG_DATE"] = DBNull.Value;
                                }
                                else
                                {
                                    dr1["KF_VEH_REG_DATE"] = dt1;
                                }
                                dr1["KF_AUTHORIZED_SPEED"] = authspeed;
                                dr1["KF_HARSHBRK_BORDER"] = HarshBrkBorder;
                                dr1["CountFormula1"] = cntFormula1;
                                dr1["CountFormula"] = cntFormula;
                                dr1.EndEdit();
                                gm.Tables["KT_VEHICLE_SPEED"].Rows.Add(dr1);
                                i++;
                            }
                        }
                    }
                    // Writes the reading that brought the group to minute ptime, using the carried
                    // pspeed and pddec. It runs after both the same-group branch and the start of
                    // a new group. After a day is closed, i is 1440 and no minute in the day's
                    // range matches, so nothing more is added for that day.
                    if ((i == ptime))
                    {

                        DataRow dr1 = dtb.NewRow();
                        dr1.BeginEdit();

                        dr1["KF_SPEED_ID"] = 0;
                        dr1["KF_VEH_CODE"] = pveh;
                        if (j == 0)
                            dr1["KF_DRV_CODE"] = 0;
                        else
                            dr1["KF_DRV_CODE"] = j;
                        dr1["KF_DATE"] = dt;
                        dr1["KF_TIME"] = i;
                        dr1["KF_SPEED"] = pspeed;
                        dr1["KF_DECLERATION_SPEED"] = pddec;
                        dr1["MinTime"] = pmin;
                        dr1["MaxTime"] = pmax;
                        dr1["KF_DRV_ID_NO"] = drvid;
                        dr1["KF_FOR_NM"] = fname;
                        dr1["KF_SUR_NM"] = sname;
                        dr1["KF_VEH_ID_NO"] = vehid;
                        dr1["KF_VEH_REG_NO"] = vehregno;
                        if (vehdt == 1)
                        {
                            dr1["KF_VEH_REG_DATE"] = DBNull.Value;
                        }
                        else
                        {
                            dr1["KF_VEH_REG_DATE"] = dt1;
                        }
                        dr1["KF_AUTHORIZED_SPEED"] = authspeed;
                        dr1["KF_HARSHBRK_BORDER"] = HarshBrkBorder;
                        dr1["CountFormula1"] = cntFormula1;
                        dr1["CountFormula"] = cntFormula;
                        dr1.EndEdit();
                        gm.Tables["KT_VEHICLE_SPEED"].Rows.Add(dr1);
                        i++;
                    }
                }
                // AcceptChanges marks the generated rows as Unchanged, so the returned data holds
                // no pending inserts.
                gm.AcceptChanges();
                // The DataSet object the caller passed in is emptied, and the caller's variable is
                // then pointed at a copy of gm through the ref parameter. Any other reference to
                // the old object sees no rows.
                ds.Clear();
                ds = gm.Copy();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. On failure the caller gets ds without
                // the added minutes and has no return value to tell this apart from success.
                Logger.GetInstance().Log("Error: " + ex.Message, "GetMinutesVehicle", "DBReports.cs");
            }
        }
        /// <summary>
        /// Returns 0 when the text equals the string form of DBNull.Value, which is what ToString
        /// gives for a null field, so a missing driver code counts as driver 0. Any other text goes
        /// to Convert.ToInt32, which throws on non-numeric or out-of-range text;
        /// GetMinutesVehicle's catch then logs the error.
        /// </summary>
        private int intConvert(string strDrv)
        {
            if (strDrv == DBNull.Value.ToString())
                return 0;
            else
                return Convert.ToInt32(strDrv); ;
        }
        
    }
}
