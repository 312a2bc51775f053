/*
 * Classifies a numeric value into an infringement seriousness band and writes the result into the
 * `il_ser_quo` column of a caller's DataRow. The band limits come from the first row of the
 * default view of the first table in a configuration DataSet. Bands are tested in a fixed order,
 * and the first match wins. The seriousness level string chooses which bands take part: "2" uses
 * four bands, "1" skips Substantial, and "0" always gives NoInfringement.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Crystal = CrystalDecisions.Windows.Forms;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UIDriverReportsModule : Form
    {
        #region PrivateMethodCalculateSeriousnessRange

        /// <summary>
        /// Returns nothing and only writes to `dr`. A level other than "0", "1" or "2", including
        /// null or empty, leaves `il_ser_quo` untouched, so the row keeps whatever value it already
        /// had.
        /// </summary>
        private static void CalculateSerioussnessRange(DataSet dsSerioussnessCalculation, DataRow dr, Int32 iRange, String strSerLevel)
        {
            // Null or empty levels fall through with no write at all. Callers must not assume the
            // column is set after the call.
            if (!string.IsNullOrEmpty(strSerLevel))
            {
                // The branches for "2", "1" and "0" are separate ifs rather than else-ifs. Because
                // the strings differ, at most one of them runs.
                if (strSerLevel.Equals("2"))
                {
                    // An empty view, for example one whose filter hides every row, has no limits
                    // to compare against and gives NoInfringement. Only row 0 of the view is ever
                    // read, so the view's sort decides which limits apply.
                    if (dsSerioussnessCalculation.Tables[0].DefaultView.Count > 0)
                    {
                        // A band matches when `iRange` is at or below its upper limit and at or
                        // above its lower limit. An upper limit of -1 means the band has no
                        // ceiling. A lower limit of -1 switches the band off entirely. Example:
                        // Minor 0..5, Substantial 6..10, Severe 11..-1. Then 12 fails Minor (12 >
                        // 5) and Substantial (12 > 10), and matches Severe (no ceiling, 12 >= 11).
                        // Convert.ToInt32 throws on a DBNull limit.
                        if ((iRange <= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Minor_UpperRange"]) || Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Minor_UpperRange"]) == -1) &&
                            (iRange >= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Minor_lowerRange"]) && Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Minor_lowerRange"]) != -1))
                            dr["il_ser_quo"] = InfringementSeriousness.Minor;

                        else if ((iRange <= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Substantial_UpperRange"]) || Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Substantial_UpperRange"]) == -1) &&
                            (iRange >= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Substantial_lowerRange"]) && Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Substantial_lowerRange"]) != -1))
                            dr["il_ser_quo"] = InfringementSeriousness.Substantial;

                        else if ((iRange <= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Severe_UpperRange"]) || Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Severe_UpperRange"]) == -1) &&
                            (iRange >= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Severe_LowerRange"]) && Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Severe_LowerRange"]) != -1))
                            dr["il_ser_quo"] = InfringementSeriousness.Severe;

                        else if ((iRange <= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Critical_UpperRange"]) || Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Critical_UpperRange"]) == -1) &&
                            (iRange >= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Critical_LowerRange"]) && Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Critical_LowerRange"]) != -1))
                            dr["il_ser_quo"] = InfringementSeriousness.Critical;
                        else
                            dr["il_ser_quo"] = InfringementSeriousness.NoInfringement;
                    }
                    else
                        dr["il_ser_quo"] = InfringementSeriousness.NoInfringement;
                }
                // Level "1" tests Minor, Severe and Critical only. With the example above, 8 skips
                // the Substantial band it would match under "2". It fails Severe (8 < 11), so it
                // ends as Critical or NoInfringement depending on the Critical limits.
                if (strSerLevel.Equals("1"))
                {
                    // An empty view gives NoInfringement here as well.
                    if (dsSerioussnessCalculation.Tables[0].DefaultView.Count > 0)
                    {
                        // This is the same inclusive-range and -1 rule as in the level "2" branch,
                        // tested in the order Minor, Severe, Critical.
                        if ((iRange <= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Minor_UpperRange"]) || Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Minor_UpperRange"]) == -1) &&
                            (iRange >= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Minor_lowerRange"]) && Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Minor_lowerRange"]) != -1))
                            dr["il_ser_quo"] = InfringementSeriousness.Minor;

                        else if ((iRange <= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Severe_UpperRange"]) || Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Severe_UpperRange"]) == -1) &&
                            (iRange >= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Severe_LowerRange"]) && Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Severe_LowerRange"]) != -1))
                            dr["il_ser_quo"] = InfringementSeriousness.Severe;

                        else if ((iRange <= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Critical_UpperRange"]) || Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Critical_UpperRange"]) == -1) &&
                            (iRange >= Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Critical_LowerRange"]) && Convert.ToInt32(dsSerioussnessCalculation.Tables[0].DefaultView[0].Row["KF_Critical_LowerRange"]) != -1))
                            dr["il_ser_quo"] = InfringementSeriousness.Critical;
                        else
                            dr["il_ser_quo"] = InfringementSeriousness.NoInfringement;
                    }
                    else
                        dr["il_ser_quo"] = InfringementSeriousness.NoInfringement;
                }
                // Level "0" sets NoInfringement without reading the DataSet, so it also works when
                // the configuration table is empty.
                if (strSerLevel.Equals("0"))
                    dr["il_ser_quo"] = InfringementSeriousness.NoInfringement;
            }
        }
        #endregion PrivateMethodCalculateSeriousnessRange
    }
}
