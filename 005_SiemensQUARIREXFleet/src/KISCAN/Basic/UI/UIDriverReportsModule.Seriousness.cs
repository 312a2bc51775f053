/*
 * Prepares the KT_Infringement_letter table of an infringement DataSet for a seriousness
 * calculation and runs that calculation row by row for one level. calculateSeriousness first makes
 * sure the table has an Int32 il_ser_quo column, then asks BOReports.GetSeriousnessRange for range
 * data for the level. For each letter row it picks a lookup ID and one of two duration columns
 * from the row's code, narrows the first range table's DefaultView with a RowFilter, and passes
 * the range dataset, the row and the converted duration to CalculateSerioussnessRange. That one
 * filtered view is shared by every row, so each call sees whatever filter was set last.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using CrystalDecisions.Shared;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// This window is used to generate the reports required for Infringement.
    /// 
    /// </summary>
    public partial class UIDriverReportsModule : System.Windows.Forms.Form
    {
        
        #region Infringement Medium-Level
        /// <summary>
        /// Expects dsInfringement to hold a table named KT_Infringement_letter with a KF_INF_CODE
        /// column and, for recognized codes, a KF_CUM_PD or KF_ACT_DUR column. strLevel is used in
        /// the range query and in every filter except those for I41 and unrecognized codes. Nothing
        /// is returned: results come only from what CalculateSerioussnessRange does with each row,
        /// and any failure inside the try is reported to the user instead of being thrown.
        /// </summary>
        public void calculateSeriousness(DataSet dsInfringement, string strLevel)
        {
            // Counts columns whose name equals il_ser_quo under string.Equals, which compares
            // ordinally and case-sensitively; zero means the column has to be created.
            int control = 0;

            // This check and the column creation run before the try block, so a null dataset or a
            // missing KT_Infringement_letter table throws to the caller here instead of reaching
            // the error message below.
            foreach (DataColumn _column in dsInfringement.Tables["KT_Infringement_letter"].Columns)
            {
                if (_column.ColumnName.Equals("il_ser_quo")) //Coulumn exists
                {
                    // control is only compared with zero afterwards, so it works as a found flag
                    // rather than a real count.
                    control++;
                }

            }

            if (control == 0)
            {
                // The new column is typed Int32 and starts out DBNull in every existing row;
                // adding it before the loop means each row handed to CalculateSerioussnessRange
                // already has an il_ser_quo cell.
                DataColumn _columnNew = new DataColumn("il_ser_quo", System.Type.GetType("System.Int32"));
                dsInfringement.Tables["KT_Infringement_letter"].Columns.Add(_columnNew);
            }

            // Holds the duration for the current row; every recognized case overwrites it before
            // use and the default case passes 0 instead of reading it, so a value never carries
            // over from one row to the next.
            int iTime = 0;

            try
            {
                int result = 0;
                // GetSeriousnessRange fills _dsSeriousness through the ref parameter for strLevel;
                // every later filter reads Tables[0] of that dataset, so if it holds no table the
                // first row with a recognized code throws into the catch.
                BOReports boReport = new BOReports();
                // A new range dataset is made on each call of calculateSeriousness, so the view
                // filter set below lives only for this run and is not shared with a later call for
                // another level.
                DataSet _dsSeriousness = new DataSet();
                result = boReport.GetSeriousnessRange(ref _dsSeriousness, strLevel);



                // Guards against a dataset with no tables; with zero letter rows the loop is
                // skipped and no range calculation happens, though the il_ser_quo column has
                // already been added.
                if (dsInfringement.Tables.Count > 0 && dsInfringement != null)
                {
                    // Rows.Count > 0 only skips the loop for an empty table; a table with rows but
                    // no KF_INF_CODE column throws at the first switch and lands in the catch.
                    if (dsInfringement.Tables["KT_Infringement_letter"].Rows.Count > 0)
                    {
                        // Rows are processed in table order; an exception on one row ends the
                        // loop, leaving earlier rows processed and later ones untouched.
                        foreach (DataRow _rInf in dsInfringement.Tables["KT_Infringement_letter"].Rows)
                        {


                            // Matching is exact and case-sensitive after trimming surrounding
                            // spaces. A code that is not listed below goes to default. To add a
                            // code, add a case that sets both the filter and iTime.
                            switch (_rInf["KF_INF_CODE"].ToString().Trim())
                            {
                                // For I01 the filter uses the row's own code. Example with
                                // strLevel M and KF_INF_CODE ' I01 ': trimming gives I01, so the
                                // filter becomes KF_InfringementID = 'I01' AND KF_LEVEL='M' and
                                // only range rows for I01 at level M stay visible in the view.
                                case "I01":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";

                                    // I01 through I09 read the duration from KF_CUM_PD; the
                                    // trimmed text goes through HHMMtoSS and then Convert.ToInt32,
                                    // and any exception from either step ends in the catch and
                                    // stops the remaining rows.
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    // The filter has to be set before this call: it is the only
                                    // step here that ties the shared view to the current row's
                                    // code and level.
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);


                                    break;
                                // I02 is looked up under the fixed ID I02-N instead of its own
                                // code, so range rows stored under plain I02 are not selected for
                                // these rows; I03 and I04 below follow the same pattern with I03-N
                                // and I04-N.
                                case "I02":
                                    string inf_11 = "I02-N";
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + inf_11.ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";

                                    // I02 differs from I01 only in the lookup ID; the duration
                                    // still comes from the row's KF_CUM_PD.
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);


                                    break;

                                case "I03":

                                    string inf_12 = "I03-N";
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + inf_12.ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";

                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);

                                    break;
                                case "I04":

                                    string inf_13 = "I04-N";
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + inf_13.ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);


                                    break;
                                // From I05 on the row's own trimmed code is used again as the
                                // lookup ID, as for I01.
                                case "I05":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);

                                    break;
                                case "I06":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);


                                    break;
                                case "I07":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);


                                    break;

                                case "I08":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;

                                case "I09":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);


                                    break;
                                // From I20 onward most codes take KF_ACT_DUR instead of KF_CUM_PD;
                                // the exceptions further down are I54, I56, R71, R72, R73 and
                                // II73, which still read KF_CUM_PD.
                                case "I20":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    // Trimming first means a duration cell padded with spaces is
                                    // converted the same as its unpadded text.
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);


                                    break;
                                case "I21":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                   "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                case "I22":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);



                                    break;
                                case "I24":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                    "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);

                                    break;
                                case "I25":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);


                                    break;
                                case "I26":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);


                                    break;
                                case "I27":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);

                                    break;
                                case "I28":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);



                                    break;
                                case "I29":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);


                                    break;
                                case "I30":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);

                                    break;
                                case "I31":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                // I41 is the only case whose filter has no KF_LEVEL term, so every
                                // I41 range row in Tables[0] stays visible whatever its KF_LEVEL;
                                // strLevel is still passed on to CalculateSerioussnessRange.
                                case "I41":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                case "I42":
                                    // I42 returns to the usual pattern with a KF_LEVEL term, so
                                    // the level-free filter applies to I41 alone.
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;

                                case "I51":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                         "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;



                                case "I52":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;

                                case "I53":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);


                                    break;
                                // I54 reads KF_CUM_PD while its neighbours I53 and I55 use
                                // KF_ACT_DUR; moving a code to the other column changes the
                                // duration its range is judged on.
                                case "I54":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);



                                    break;
                                case "I55":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                         "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);

                                    break;
                                // I56, like I54, reads KF_CUM_PD rather than KF_ACT_DUR.
                                case "I56":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);



                                    break;
                                case "I60":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);

                                    break;

                                case "I61":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);

                                    break;

                                case "I62":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);

                                    break;


                                // R70 through R75 filter on their own codes; R70, R74 and R75 use
                                // KF_ACT_DUR while R71, R72 and R73 use KF_CUM_PD.
                                case "R70":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);


                                    break;
                                case "R71":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                      "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);

                                    break;
                                case "R72":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                       "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);

                                    break;
                                case "R73":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                       "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);

                                    break;
                                case "R74":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                       "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;

                                // II74 sits between R74 and R75 but is matched as its own code, as
                                // are II75 and the ID74 to ID78 group; each needs an exact case
                                // because the switch does no prefix matching.
                                case "II74":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                   "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                case "R75":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                    "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;

                                case "II75":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                    "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                case "ID74":

                                    // ID74 to ID78 all follow the same pattern: own code as lookup
                                    // ID, a level term and KF_ACT_DUR as the duration.
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                case "ID75":

                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                    "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                case "ID76":

                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                case "ID77":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                    "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                case "ID78":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                      "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                // II73 comes last among these codes and, unlike II74 and II75,
                                // reads KF_CUM_PD.
                                case "II73":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_CUM_PD"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;

                                // Codes with an a suffix share the range rows of their base code:
                                // Replace removes every lowercase a, so I22a becomes I22 and the
                                // filter is KF_InfringementID = 'I22' AND KF_LEVEL plus the level.
                                // The duration still comes from KF_ACT_DUR, and the row passed on
                                // is unchanged, so its KF_INF_CODE still reads I22a.
                                case "I22a":

                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Replace("a", "").Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                // For I24a the stripped code is I24, so these rows are judged
                                // against the same ranges as plain I24 rows but on their own
                                // KF_ACT_DUR.
                                case "I24a":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                   "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Replace("a", "").Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));

                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;

                                case "I25a":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Replace("a", "").Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                // I28a and I29a use the same suffix stripping and map to the I28
                                // and I29 range rows.
                                case "I28a":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Replace("a", "").Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                case "I29a":
                                    _dsSeriousness.Tables[0].DefaultView.RowFilter =
                                        "KF_InfringementID = '" + _rInf["KF_INF_CODE"].ToString().Replace("a", "").Trim() + "' AND KF_LEVEL='" + strLevel + "' ";
                                    iTime = Convert.ToInt32(HHMMtoSS(_rInf["KF_ACT_DUR"].ToString().Trim()));
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, iTime, strLevel);
                                    break;
                                // Unrecognized codes, including an empty or null KF_INF_CODE, are
                                // still passed on, but with duration 0 and level "0". The
                                // RowFilter is left as it was, so the view keeps the filter set
                                // for the last recognized row, or none if no recognized row came
                                // first.
                                default:
                                    CalculateSerioussnessRange(_dsSeriousness, _rInf, 0, "0");
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The catch covers the range query and the whole row loop; it logs a fixed message
                // and shows a localized error without rethrowing, so the caller cannot tell that
                // some rows were left without a calculation.
                Logger.GetInstance().Log("Calculation for Seriousness Fali",
                    "calculateSeriousness", "UIDriverReportsModule.cs");
                // The message text and the caption are both looked up by key through
                // ResourceHandler in the culture held by Globals.GetInstance().
                MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

    }
}
