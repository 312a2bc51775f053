/*
 * Builds the driver missing-chart report in two forms: a Crystal report that the caller passes in,
 * and a delimited text file that the user picks. Both forms load their data through
 * BOReports.GetMissingChartRpt into a dsMissingChartRpt data set and treat a return value of 0 as
 * success. The main table, KT_MISSING_CHART, feeds the report body. The KT_DRIVER table feeds the
 * "RptDriverCharts" subreport, or the second section of the file. Failures are logged and shown to
 * the user in a message box.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Text;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using BribeRix;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public partial class UIDriverReportsModule : Form
    {

        #region Driver Missing Chart Report
        /// <summary>
        /// Fills the caller's report object in place and returns nothing. ID is converted to a
        /// string and passed in the site-code position of GetMissingChartRpt.
        /// </summary>
        public void DriverMissingChartRpt(string strStDate, string strEdDate, string[] strDrvList, string strSiteGroup, string strSiteName, string strRptType, int ID, ref RptMissingChart rpt)
        {
            // dsMissingChartRpt is a typed data set, and the Tables lookups below rely on the
            // table names it defines.
            DataSet dsMissingChart = new dsMissingChartRpt();
            BOReports boMissingChart = new BOReports();

            //Fill the Dataset with appropriate data and call the Crystal report

            int call = boMissingChart.GetMissingChartRpt(strStDate, strEdDate, strSiteGroup, ID.ToString(), strDrvList, ref dsMissingChart);
            // Only a result of 0 binds data and sets the formula fields. Any other value leaves
            // the report unbound and goes to the error branch.
            if (call == 0)
            {
                // Both the main report and the subreport must get a data source. Otherwise the
                // subreport section has no rows to show.
                rpt.SetDataSource(dsMissingChart.Tables["KT_MISSING_CHART"]);
                rpt.OpenSubreport("RptDriverCharts").SetDataSource(dsMissingChart.Tables["KT_DRIVER"]);

                string strSiteGrp = null;
                // Each value that is later wrapped in single quotes has its own quotes doubled, so
                // it stays a valid Crystal string literal. For example, ab'c becomes ab''c, which
                // gives the literal 'ab''c'.
                string strlogInUserName = Globals.GetInstance().UserName.Replace("'", "''");
                string strAccountDesc = Globals.GetInstance().AccountDesc.Replace("'", "''");
                // A null site name is treated as empty, so the Site field shows only the Site or
                // Group label.
                string strSiteNm = (strSiteName ?? "").Replace("'", "''");
                // Only the exact value "S" selects the Site label. Every other value, null
                // included, selects the Group label.
                if (strSiteGroup == "S")
                strSiteGrp = ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture);
                else
                strSiteGrp = ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture);

                // The start and end dates are inserted exactly as received. They are not
                // reformatted or quote-escaped.
                string fromDate = ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom", Globals.GetInstance().Culture) + " " + strStDate + " " + ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + strEdDate;

                //Identify the formula fields and set the values.
                rpt.SummaryInfo.ReportTitle = ResourceHandler.GetValue("DMRC.Heading", Globals.GetInstance().Culture);
                // Formula text is a Crystal expression, so each value is wrapped in single quotes
                // to make it a string literal rather than a field or formula reference.
                rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + " " + strAccountDesc + "'";
                rpt.DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + fromDate + "'";
                // The DriverName and DriverCode formulas hold localized column captions, not
                // driver data.
                rpt.DataDefinition.FormulaFields["DriverName"].Text = "'" + ResourceHandler.CrystalGetValue("DMRC.DriverName", Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["DriverCode"].Text = "'" + ResourceHandler.CrystalGetValue("DMRC.DriverCode", Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + " " + strlogInUserName + "'";
                // The FromDate formula gets only the localized "Date" caption. The period text
                // goes into PeriodFrom.
                rpt.DataDefinition.FormulaFields["FromDate"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["Site"].Text = "'" + strSiteGrp + " " + strSiteNm + "'";
                // The Page and Of captions feed the report's page numbering text.
                rpt.DataDefinition.FormulaFields["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
                rpt.DataDefinition.FormulaFields["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";

                //Formula fields are added for subreport
                rpt.OpenSubreport("RptDriverCharts").DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + fromDate + "'";
                // Each OpenSubreport call looks up the subreport by name again. A renamed
                // subreport in the report design would make these lookups fail.
                rpt.OpenSubreport("RptDriverCharts").DataDefinition.FormulaFields["Site"].Text = "'" + strSiteGrp + " " + strSiteNm + "'";
                // The subreport's caption keys (DriverNM, DriverCd) differ from the main report's
                // keys (DriverName, DriverCode), so each can be worded separately.
                rpt.OpenSubreport("RptDriverCharts").DataDefinition.FormulaFields["DriverName"].Text = "'" + ResourceHandler.CrystalGetValue("DMRC.DriverNM", Globals.GetInstance().Culture) + "'";
                rpt.OpenSubreport("RptDriverCharts").DataDefinition.FormulaFields["DriverCode"].Text = "'" + ResourceHandler.CrystalGetValue("DMRC.DriverCd", Globals.GetInstance().Culture) + "'";
                // NoDriver supplies the localized caption that the subreport shows.
                rpt.OpenSubreport("RptDriverCharts").DataDefinition.FormulaFields["NoDriver"].Text = "'" + ResourceHandler.CrystalGetValue("DMRC.NoDriver", Globals.GetInstance().Culture) + "'";
            }
            else
            {

                // The error is logged and a generic error box is shown. The caller still gets back
                // its rpt object.
                Logger.GetInstance().Log("Error in generating Report file for Driver Missing Chart Report", "DriverMissingChartRpt", "UIDriverReportsModule.cs");
                MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }
        }

        /// <summary>
        /// Exports the same data as text. strSiteCode goes to the site-code argument, and strName
        /// is only used as the dialog's starting folder.
        /// </summary>
        public void DriverMissingChartRptCSV(string strStDate, string strEdDate, string[] strDrvList, string strSiteGroup, string strSiteCode, string strName)
        {

            string strDelimiter;
            try
            {
                // The separator comes from application settings. After trimming, "Tab" maps to a
                // tab character, and any other value is used exactly as given.
                strDelimiter = Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
                strDelimiter = strDelimiter.Trim();
                switch (strDelimiter)
                {
                    case "Tab": strDelimiter = "\t"; break;
                }

                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.InitialDirectory = strName;
                // There are two filter entries: index 1 is *.txt and index 2 is *.csv.
                saveFileDialog1.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;

                // Cancelling the dialog ends the method without writing anything.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    Cursor.Current = Cursors.WaitCursor;
                    int filterIndex = saveFileDialog1.FilterIndex;
                    // Choosing the *.csv filter replaces the configured separator with a comma.
                    if (filterIndex == 2)
                    {
                        strDelimiter = ",";
                    }

                    StreamWriter sw = null;
                    try
                    {
                        // The file is overwritten, not appended, and written as UTF-8. If it
                        // cannot be opened, for example because another program holds it, the user
                        // sees the "file already open" message.
                        sw = new StreamWriter(saveFileDialog1.FileName, false, System.Text.Encoding.UTF8);
                    }
                    catch (Exception e)
                    {
                        Cursor.Current = Cursors.Default;
                        Logger.GetInstance().Log("Error: " + e.Message, "DriverMissingChartRptCSV", "UIDriverReportsModule.cs");

                        MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }

                    BOReports boMissingChart = new BOReports();
                    DataSet dsMissingChart = new dsMissingChartRpt();
                    string strReportID = ResourceHandler.GetValue("DriverReport.DriverMissingChartReport", Globals.GetInstance().Culture);

                    // The report header is written before the data is fetched.
                    boMissingChart.WriteCSVHeadersDriver(strDelimiter, strReportID, ref sw);
                    int iMissingChart = 0;

                    iMissingChart = boMissingChart.GetMissingChartRpt(strStDate, strEdDate, strSiteGroup, strSiteCode, strDrvList, ref dsMissingChart);
                    if (iMissingChart == 0)
                    {
                        string strRowVal = null;
                        int cRowCount = dsMissingChart.Tables["KT_MISSING_CHART"].Rows.Count;
                        int cColCount = dsMissingChart.Tables["KT_MISSING_CHART"].Columns.Count;
                        // Column 0 of the main table is never written. Columns 1 and 2 are joined
                        // into one field, and every field, the last one included, is followed by
                        // the separator.
                        for (int i = 0; i < cRowCount; i++)
                        {
                            for (int j = 1; j < cColCount; j++)
                            {
                                strRowVal = "";
                                if (j == 1)
                                {
                                    // With a comma separator, the two joined columns are separated
                                    // by a space so they stay in one field. For example, for
                                    // columns 1 and 2 holding A and B, the field is "A B,". With
                                    // any other separator they are joined by a comma, giving
                                    // "A,B;" when the separator is ";".
                                    if (strDelimiter == ",")
                                    {

                                        strRowVal = dsMissingChart.Tables["KT_MISSING_CHART"].Rows[i][j].ToString();
                                        // Incrementing j inside the loop consumes column 2, so the
                                        // loop continues at column 3.
                                        j++;
                                        strRowVal = strRowVal + ' ' + dsMissingChart.Tables["KT_MISSING_CHART"].Rows[i][j].ToString();
                                        sw.Write(strRowVal);
                                        sw.Write(strDelimiter);
                                    }
                                    else
                                    {
                                        strRowVal = dsMissingChart.Tables["KT_MISSING_CHART"].Rows[i][j].ToString();
                                        j++;
                                        strRowVal = strRowVal + ',' + dsMissingChart.Tables["KT_MISSING_CHART"].Rows[i][j].ToString();
                                        sw.Write(strRowVal);
                                        sw.Write(strDelimiter);
                                    }
                                }
                                else
                                {
                                    strRowVal = dsMissingChart.Tables["KT_MISSING_CHART"].Rows[i][j].ToString();
                                    sw.Write(strRowVal);
                                    sw.Write(strDelimiter);
                                }
                            }
                            // Each data row ends with a line break after its trailing separator.
                            sw.WriteLine();
                        }

                        //Write the subreport begin here

                        strReportID = "NoChartsMissing";
                        // A blank line and a localized heading separate the second section from
                        // the first.
                        sw.WriteLine();
                        sw.WriteLine(ResourceHandler.GetValue("DMRC.NoChartsMissing", Globals.GetInstance().Culture));

                        // The report ID now holds "NoChartsMissing", so the second header is
                        // selected by that key.
                        boMissingChart.WriteCSVHeadersDriver(strDelimiter, strReportID, ref sw);

                        cRowCount = dsMissingChart.Tables["KT_DRIVER"].Rows.Count;
                        cColCount = dsMissingChart.Tables["KT_DRIVER"].Columns.Count;
                        // The driver table is written from column 0. Columns 0 and 1 are joined in
                        // the same way as columns 1 and 2 above.
                        for (int i = 0; i < cRowCount; i++)
                        {
                            for (int j = 0; j < cColCount; j++)
                            {
                                strRowVal = "";
                                if (j == 0)
                                {
                                    if (strDelimiter == ",")
                                    {
                                        strRowVal = dsMissingChart.Tables["KT_DRIVER"].Rows[i][j].ToString();
                                        // This consumes column 1, so the remaining columns start
                                        // at 2.
                                        j++;
                                        strRowVal = strRowVal + ' ' + dsMissingChart.Tables["KT_DRIVER"].Rows[i][j].ToString();
                                        sw.Write(strRowVal);
                                        sw.Write(strDelimiter);
                                    }
                                    else
                                    {
                                        strRowVal = dsMissingChart.Tables["KT_DRIVER"].Rows[i][j].ToString();
                                        j++;
                                        strRowVal = strRowVal + ',' + dsMissingChart.Tables["KT_DRIVER"].Rows[i][j].ToString();
                                        sw.Write(strRowVal);
                                        sw.Write(strDelimiter);
                                    }
                                }
                                else
                                {
                                    strRowVal = dsMissingChart.Tables["KT_DRIVER"].Rows[i][j].ToString();
                                    sw.Write(strRowVal);
                                    sw.Write(strDelimiter);
                                }
                            }
                            sw.WriteLine();
                        }

                        //Write the subreport end here

                        sw.Close();

                        // The cursor is reset and the success message appears only after the whole
                        // file has been written and closed.
                        Cursor.Current = Cursors.Default;

                        MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                    else
                    {
                        // If fetching the data fails, the header has already been written. The
                        // message names a different report and method than this one.
                        Cursor.Current = Cursors.Default;
                        Logger.GetInstance().Log("Error in generating CSV file for Driver Event and Fault Protocol Report",
                                                    "DriverEvntFaultsCSV", "UIDriverReportsModule.cs");
                        MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception e)
            {
                // Any other exception resets the cursor, logs its message and shows the "file
                // already open" text, whatever the actual cause was.
                Cursor.Current = Cursors.Default;
                Logger.GetInstance().Log("Error: " + e.Message, "DriverMissingChartRptCSV", "UIDriverReportsModule.cs");
                MessageBox.Show(ResourceHandler.GetValue("DriverReport.FileAlreadyOpen", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}
