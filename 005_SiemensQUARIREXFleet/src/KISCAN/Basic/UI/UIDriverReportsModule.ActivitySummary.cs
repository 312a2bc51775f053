/*
 * Builds the driver activity summary in two forms from one query,
 * BOReports.GetDriverActivitySummary: a formatted report object, and a delimited text file chosen
 * through a save dialog. Both paths stop with a message box when the query returns non-zero or
 * when the V_DRIVER_OVERVIEW table comes back empty. The report path binds that table to the
 * caller's report and fills its formula fields with localized labels from the current culture. The
 * file path writes the same rows cell by cell: durations become hours and minutes, the two columns
 * at index 1 and 2 are merged into one field, and a computed percentage goes in before the last
 * column.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UIDriverReportsModule : System.Windows.Forms.Form
    {

        /// <summary>
        /// Fills the caller's report rpt and returns 0 on success, 300 when the query succeeds but
        /// finds no rows, and -1 when the query fails. Only on 0 has rpt been given a data source
        /// and labels, so callers should check the result before showing the report. strRptType is
        /// compared against localized resource strings, so it must be the text for the current
        /// culture.
        /// </summary>
        public int DriverActivitySummary(string strStDate, string strEdDate, string[] strDrvList, string strSiteGroup, string strSiteName, string strRptType, ref BribeRix.RptDrvActSummary rpt)
        {
            BOReports objBoReports;
            int intRet;
            DataSet dsDrvAct;
            intRet = 0;
            string strFlagStatus;
            objBoReports = new BOReports();
            // The typed dataset is created here so the business layer gets a V_DRIVER_OVERVIEW
            // table to fill; it goes by ref and may be replaced by the call.
            dsDrvAct = new dsDrvActSummary();
            // Stays null when strRptType matches none of the three resource values below;
            // concatenating null in C# gives an empty string, so the StatusFlag formula then
            // becomes two quotes around nothing.
            strFlagStatus = null;
            intRet = objBoReports.GetDriverActivitySummary(strStDate, strEdDate, strDrvList, strRptType, ref dsDrvAct);
            if (intRet == 0)
            {
                // A successful query with zero rows is treated as "no data" rather than an error,
                // and the report is left untouched.
                if (dsDrvAct.Tables["V_DRIVER_OVERVIEW"].Rows.Count == 0)
                {
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("DriverReport.Data", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // 300 marks the no-data case and is distinct from the -1 query failure, so the
                    // caller can tell them apart.
                    return 300;
                }
                // Each report type selects a different status flag text; the comparison is ordinal
                // and case-sensitive via string.Equals.
                if (strRptType.Equals(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ActivityDateDR.True", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture)))
                {
                    strFlagStatus = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                }
                else if (strRptType.Equals(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("DateOfChart.True", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture)))
                {
                    strFlagStatus = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                }
                else
                    if (strRptType.Equals(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ReadingDate.True", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture)))
                    {
                        strFlagStatus = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                    }
                // Binding happens before the formula fields are set; the labels below do not
                // depend on the data.
                rpt.SetDataSource(dsDrvAct.Tables["V_DRIVER_OVERVIEW"]);

                // Formula text is wrapped in single quotes, so any quote inside the value is
                // doubled to keep the literal intact, e.g. a user name O'Neil becomes 'O''Neil'.
                string analysedBy = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().UserName.Replace("'", "''");
                string strAccDesc = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().AccountDesc.Replace("'", "''");
                // A null site name stays null instead of throwing on Replace; it then adds nothing
                // when concatenated into the Site formula.
                string strSiteNameEsc = strSiteName == null ? null : strSiteName.Replace("'", "''");

                // Joins the localized "from" label, start date, "to" label and end date with
                // single spaces; the date strings are used exactly as the caller passed them.
                string strPeriodFrom = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + " " + strStDate + " " + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("CrstRpt.To", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + " " + strEdDate;
                rpt.SummaryInfo.ReportTitle = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("DAS.Heading", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + " " + strAccDesc + "'";
                rpt.DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + strPeriodFrom + "'";
                // "S" gives a site label and "D" a group label; any other value leaves the Site
                // formula as it already is in the report.
                if (strSiteGroup == "S")
                    rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("CrstRpt.Site", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + " " + strSiteNameEsc + "'";
                else if (strSiteGroup == "D")
                    rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("CrstRpt.Group", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + " " + strSiteNameEsc + "'";
                rpt.DataDefinition.FormulaFields["DriverCode"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.DriverCode", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["DriverName"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.DriverName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["NoOfDays"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.NoOfDays", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["TotalShift"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.TotalShift", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["DrivingTime"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.DrivingTime", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["ActiveTime"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.ActiveTime", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["PassiveTime"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.PassiveTime", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["DAP"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.DAP", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["RestingTime"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.RestingTime", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["Ratio"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.Ratio", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["Distance"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.Distance", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["Total"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.Total", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["DriverAverage"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("DAS.DriverAvg", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + " " + analysedBy + "'";
                rpt.DataDefinition.FormulaFields["Date"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("CrstRpt.Date", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                // Carries whichever flag text the report type selected above, or nothing if none
                // matched.
                rpt.DataDefinition.FormulaFields["StatusFlag"].Text = "'" + strFlagStatus + "'";
                rpt.DataDefinition.FormulaFields["Page"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("LAP.Page", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["Of"].Text = "'" + Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.CrystalGetValue("LAP.Of", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture) + "'";
                return 0;
            }
            else
            {

                // A non-zero result from the query is logged and reported to the user; rpt is not
                // modified on this path.
                Common.Logger.GetInstance().Log("Query For Driver Activity Summary Failed", "DriverActivitySummary", "UIDriverReportsModule.cs");
                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Reports.Error", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }


        /// <summary>
        /// Exports the activity summary to a text file the user picks. strName is only the dialog's
        /// starting folder. An empty driver list shows a selection message without querying. The
        /// delimiter comes from the FieldSeperator setting unless the user picks the second (csv)
        /// filter, which forces a comma.
        /// </summary>
        public void DriverActivitySummaryCSV(string strStDate, string strEdDate, string strRptType, string[] strDrvList, string strName)
        {
            if (strDrvList.Length > 0)
            {
                // The setting is stored as text; after trimming, the word "Tab" maps to a tab
                // character and any other value is used literally as the delimiter.
                string strDelimeter = Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Settings["FieldSeperator"]);
                strDelimeter = strDelimeter.Trim();
                switch (strDelimeter)
                {
                    case "Tab":
                        strDelimeter = "\t";
                        break;
                }

                BOReports objBoReports = new BOReports();
                DataSet dsDrvActCSV = new dsDrvActSummary();
                int intRet = 0;
                // Same query as the report path, so both outputs see the same rows for the same
                // arguments.
                intRet = objBoReports.GetDriverActivitySummary(strStDate, strEdDate, strDrvList, strRptType, ref dsDrvActCSV);
                if (intRet == 0)
                {

                    // With no rows, the user is told there is no data and no save dialog is
                    // opened.
                    if (dsDrvActCSV.Tables["V_DRIVER_OVERVIEW"].Rows.Count == 0)
                    {
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("DriverReport.Data", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // create an object of SaveFileDialog class
                    SaveFileDialog objSave = new SaveFileDialog();
                    objSave.InitialDirectory = strName;
                    objSave.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                    objSave.FilterIndex = 1;
                    // RestoreDirectory puts the process's current directory back after the dialog
                    // closes, so picking a folder here does not change relative paths used
                    // elsewhere.
                    objSave.RestoreDirectory = true;

                    if (objSave.ShowDialog() == DialogResult.OK)
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        int FilterrIndex = objSave.FilterIndex;
                        // Index 2 is the *.csv entry in the filter, so that choice overrides the
                        // configured delimiter with a comma.
                        if (FilterrIndex == 2)
                            strDelimeter = ",";

                        System.IO.StreamWriter sw = null;
                        try
                        {
                            // The file is overwritten (append is false) and written as UTF-8.
                            // Opening it is the only step inside the try, so failures such as a
                            // locked file end here with a logged message.
                            sw = new System.IO.StreamWriter(objSave.FileName, false, System.Text.Encoding.UTF8);
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + ex.Message, "DriverActivitySummaryCSV", "UIDriverReportsModule.cs");
                            MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            return;
                        }
                        string strHeading = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("DriverReport.DriverActivitySummary", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
                        // The heading lines come from the business layer and are written to the
                        // same writer before any data row.
                        objBoReports.WriteCSVHeadersDriver(strDelimeter, strHeading, ref sw);
                        string strPrintString = null;
                        // Counts come from V_DRIVER_OVERVIEW, but cells below are read through
                        // Tables[0], so the loop assumes that table is the dataset's first.
                        int intRow = dsDrvActCSV.Tables["V_DRIVER_OVERVIEW"].Rows.Count, intCol = dsDrvActCSV.Tables["V_DRIVER_OVERVIEW"].Columns.Count, intRowCtr = 0, intColCtr = 0;
                        for (intRowCtr = 0; intRowCtr < intRow; intRowCtr++)
                        {
                            for (intColCtr = 0; intColCtr < intCol; intColCtr++)
                            {
                                // Columns 1 and 2 go out as one field: joined with a space when
                                // the delimiter is a comma, so the pair is not split into two
                                // fields, and with a comma otherwise. Incrementing intColCtr here
                                // makes the outer loop skip column 2.
                                if (intColCtr == 1)
                                {
                                    if (strDelimeter == ",")
                                    {

                                        string strJoin = dsDrvActCSV.Tables[0].Rows[intRowCtr][intColCtr].ToString();
                                        intColCtr++;
                                        strJoin = strJoin + ' ' + dsDrvActCSV.Tables[0].Rows[intRowCtr][intColCtr].ToString();
                                        sw.Write(strJoin);
                                        sw.Write(strDelimeter);

                                    }
                                    else
                                    {
                                        string strJoin = dsDrvActCSV.Tables[0].Rows[intRowCtr][intColCtr].ToString();
                                        intColCtr++;
                                        strJoin = strJoin + ',' + dsDrvActCSV.Tables[0].Rows[intRowCtr][intColCtr].ToString();
                                        sw.Write(strJoin);
                                        sw.Write(strDelimeter);
                                    }

                                }
                                else
                                {

                                    // Columns 4 to 9 hold whole minutes and are written as
                                    // hours:minutes, e.g. 135 gives 135/60 = 2 and 135%60 = 15, so
                                    // "2:15"; 65 gives "1:5" before formatting. A DBNull cell is
                                    // passed on as an empty string.
                                    if ((intColCtr == 4) || (intColCtr == 5) || (intColCtr == 6) || (intColCtr == 7) || (intColCtr == 8) || (intColCtr == 9))
                                    {
                                        strPrintString = null;
                                        int intHrs = 0, intMins = 0;
                                        if (dsDrvActCSV.Tables[0].Rows[intRowCtr][intColCtr] != DBNull.Value)
                                        {
                                            intHrs = Convert.ToInt32(dsDrvActCSV.Tables[0].Rows[intRowCtr][intColCtr]) / 60;
                                            intMins = Convert.ToInt32(dsDrvActCSV.Tables[0].Rows[intRowCtr][intColCtr]) % 60;
                                            strPrintString = intHrs.ToString() + ':' + intMins.ToString();
                                        }
                                        else strPrintString = "";
                                        // Every duration, including an empty one, goes through the
                                        // shared time formatter before it is written.
                                        strPrintString = Siemens.QUARIREX.Fleet.KISCAN.Common.CommonFunctions.FormatTimeString(strPrintString);
                                        sw.Write(strPrintString);
                                        sw.Write(strDelimeter);
                                    }
                                    else
                                    {
                                        // Before the table's last column, an extra field is
                                        // inserted holding (column 6 + column 7) * 100 / column 5
                                        // as a percentage. The output row therefore has one field
                                        // more than the table, less the merged column.
                                        if (intColCtr == intCol - 1)//Added for display last colmn in ACTIVE:REST RATIO 
                                        {
                                            strPrintString = null;
                                            int intActiveTime = 0, intPassiveTime = 0, intWait = 0;
                                            double ratio = 0;
                                            if (dsDrvActCSV.Tables[0].Rows[intRowCtr][5] != DBNull.Value) intActiveTime = Convert.ToInt32(dsDrvActCSV.Tables[0].Rows[intRowCtr][5]);
                                            if (dsDrvActCSV.Tables[0].Rows[intRowCtr][6] != DBNull.Value) intPassiveTime = Convert.ToInt32(dsDrvActCSV.Tables[0].Rows[intRowCtr][6]);
                                            // DBNull cells count as 0, so a missing value only
                                            // removes its part from the sum instead of throwing.
                                            if (dsDrvActCSV.Tables[0].Rows[intRowCtr][7] != DBNull.Value) intWait = Convert.ToInt32(dsDrvActCSV.Tables[0].Rows[intRowCtr][7]);
                                            // A zero column 5 leaves the ratio at 0 and avoids
                                            // division by zero. The division is done in integers
                                            // before the result is stored in the double, so 90 *
                                            // 100 / 60 gives 150 and 50 * 100 / 60 gives 83.
                                            if (intActiveTime != 0)
                                                ratio = ((intPassiveTime + intWait) * 100) / intActiveTime;
                                            // double.ToString follows the current thread culture;
                                            // with the integer result above it only ever prints a
                                            // whole number followed by "%".
                                            strPrintString = ratio.ToString() + "%";
                                            sw.Write(strPrintString);
                                            sw.Write(strDelimeter);
                                        }
                                        strPrintString = null;
                                        // After the ratio, the last column's own value is still
                                        // written, so the loop falls through to this general
                                        // branch for it.
                                        strPrintString = dsDrvActCSV.Tables[0].Rows[intRowCtr][intColCtr].ToString();
                                        sw.Write(strPrintString);
                                        sw.Write(strDelimeter);
                                    }
                                }
                            }
                            // Every cell is followed by the delimiter, so each line ends with a
                            // trailing delimiter before the newline.
                            sw.WriteLine();
                        }
                        // Closing flushes the buffered text to disk; the success message is shown
                        // only after that.
                        sw.Close();
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("DriverReport.CSVSuccessful", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    // Query failure in the export path is logged under this method's name and
                    // shown as the same generic report error as the report path.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    Common.Logger.GetInstance().Log("Query For Driver Activity Summary Failed", "DriverActivitySummaryCSV", "UIDriverReportsModule.cs");
                    MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Reports.Error", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Reached only when strDrvList is empty; a null array would instead throw at the
                // Length check.
                MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("DriverReport.selection", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
