/*
 * Builds vehicle reports in two forms: Crystal Reports documents and delimited text exports. Each
 * report method creates a BOReports object, has it fill a DataSet, binds the resulting tables to
 * the report object the caller passes in, and sets label formulas from localized resources. Most
 * report methods return 0 when built, 300 when the query found no rows, and -1 when the query
 * failed. Each CSV method runs the same query, asks for a file through a SaveFileDialog where the
 * .csv choice forces a comma separator, and writes header lines through BOReports. The rows are
 * then written either by its own column loops or by a BOReports generator. Culture, user names,
 * settings and the help context id all live in the shared Globals singleton.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.IO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using CrystalDecisions.CrystalReports.Engine;
using Kiscan = Siemens.QUARIREX.Fleet.KISCAN;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    public class UIVehicleReportsModule : Form
    {
        /// <summary>
        /// Seconds in one hour. The over-speed and event-fault exports divide second counts by it
        /// to get hours, and the over-speed distance divides speed times seconds by it. For
        /// example, 7384 / 3600 = 2 hours with 184 seconds left over.
        /// </summary>
        private const int HOURS_TO_SECONDS = 3600;
        /// <summary>
        /// Seconds in one minute. It splits the remainder left after hours, for example 184 / 60 =
        /// 3 minutes and 184 % 60 = 4 seconds.
        /// </summary>
        private const int MINUTES_TO_SECONDS = 60;

        #region Constructors

        /// <summary>
        /// Empty constructor. Every method takes all its input as parameters and keeps nothing in
        /// fields between calls.
        /// </summary>
        public UIVehicleReportsModule()
        {
           
        }

        #endregion

        #region Daily Vehicle Speed Protocol

        /// <summary>
        /// To generate Daily Vehicle Speed Protocol 
        /// </summary>
        /// <param name="strStDate">start date</param>
        /// <param name="strEdDate">end date</param>
        /// <param name="rptType">report type  R,A,S</param>
        /// <param name="rptName">report name</param>
        /// <param name="strVehRegCode">vehicle cutoff period</param>
        /// <param name="strSiteGroup">Site/Vehicle Group</param>
        /// <param name="strSiteName">Site Name / Group Name</param>
        /// <param name="iSiteCode">site id</param>
        /// <param name="bSelectInd">true/false</param>
        public int DailyVehicleSpeedProtocol(string strStDate, string strEdDate, string rptType, string rptName, string[] strVehRegCode, string strSiteGroup, string strSiteName, int iSiteCode, bool bSelectInd, ref BribeRix.RptDailyVehicleSpeedProtocol rpt)   
        {

            // Stores in the shared Globals instance the help topic id found under this report's
            // key. The setting outlives the call and is made before the query, so it stays even
            // when the query later fails.
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VDP2"]);
            BOReports BOReports = new BOReports();
            int nResult = 0;

            // Typed dataset instance passed by ref to BOReports, which fills it. The code below
            // reads its KT_VEHICLE_SPEED and KT_SPEED_SUMMARY tables by name.
            DataSet dsGroup = new dsDailyVehicleSpeedProtocol();

            // The int site id is passed as text. A result of 0 means the query succeeded. Any
            // other value goes to the final branch, which logs and returns -1.
            nResult = BOReports.GetDailyVehicleSpeedProtocol(strStDate, strEdDate, rptType, strVehRegCode, strSiteGroup, Convert.ToString(iSiteCode),bSelectInd, ref dsGroup);

            if (nResult == 0)
            {
                // 300 is returned only when both the detail table and the summary table are empty.
                // If either has rows the report is built, and an empty summary is handled later
                // with a NoData label on the subreport.
                if (dsGroup.Tables["KT_VEHICLE_SPEED"].Rows.Count == 0 && dsGroup.Tables["KT_SPEED_SUMMARY"].Rows.Count == 0)
                {
                    return 300;
                }

                else
                {
                    // The flag stays null when rptType matches none of the three localized values.
                    // C# concatenation turns null into an empty string, so the StatusFlag formula
                    // then becomes the empty literal ''.
                    string strStatusFlag = null;

                    // rptType is compared with the localized texts of resource keys, not with
                    // fixed codes, so the match depends on Globals' current culture. Each branch
                    // picks the matching status label through CrystalGetValue.
                    if (rptType.Equals(Kiscan.Common.ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture)))
                    {
                        strStatusFlag = (Kiscan.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct", Globals.GetInstance().Culture));
                    }
                    else if (rptType.Equals(Kiscan.Common.ResourceHandler.GetValue("DateOfChartVR.True", Globals.GetInstance().Culture)))
                    {
                        strStatusFlag = (Kiscan.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt", Globals.GetInstance().Culture));
                    }
                    else if (rptType.Equals(Kiscan.Common.ResourceHandler.GetValue("ReadingDateVR.True", Globals.GetInstance().Culture)))
                    {
                        strStatusFlag = (Kiscan.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt", Globals.GetInstance().Culture));
                    }                    
                    
                    // The main report is bound to the detail table and the RptSpeedSummary
                    // subreport to the summary table. Each later OpenSubreport call looks the
                    // subreport up again by name before setting its formulas.
                    rpt.SetDataSource(dsGroup.Tables["KT_VEHICLE_SPEED"]);
                    rpt.OpenSubreport("RptSpeedSummary").SetDataSource(dsGroup.Tables["KT_SPEED_SUMMARY"]);

                    // Built once and reused for the main report's From formula and the subreport's
                    // PeriodFrom formula. It reads "<PeriodFrom label> <start> <To label> <end>",
                    // with the dates inserted exactly as the caller passed them.
                    string strDateRange = Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom", Globals.GetInstance().Culture) + " " + strStDate + " " + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + strEdDate;

                    rpt.SummaryInfo.ReportTitle = Kiscan.Common.ResourceHandler.GetValue("VSP.Heading", Globals.GetInstance().Culture);   

                    // Formula text uses Crystal formula syntax with single-quoted string literals.
                    // Doubling every single quote keeps an account description that contains an
                    // apostrophe inside its literal instead of ending it early.
                    string userName = (Globals.GetInstance().AccountDesc).Replace("'", "''");

                    // Builds a formula that joins two literals with a space, such as 'Label' + ' '
                    // + 'Name', which Crystal evaluates to "Label Name". The same pattern is used
                    // for the Site and AnalysedBy formulas.
                    rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + "' + ' '+ '" + userName + "'";
                    rpt.DataDefinition.FormulaFields["From"].Text = "'" + strDateRange + "'";
                    // Only "S" and "V" set the Site formula: S gets the site label and V the group
                    // label, each followed by the name as passed. Any other value leaves whatever
                    // Site formula the report template already holds.
                    if (strSiteGroup == "S")
                    {
                        rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture) + "' + ' ' + '" + strSiteName + "'";
                    }
                    else if (strSiteGroup == "V")
                    {
                        rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture) + "' + ' '+ '" + strSiteName + "'";
                    }

                    // From here the main-report formulas are column captions, each a single
                    // localized literal wrapped in quotes.
                    rpt.DataDefinition.FormulaFields["RegistrationNumber"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.RegistrationNumber", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["VehicleCode"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.VehicleCode", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["DriverName"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.DriverName", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["DriverCode"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.DriverCode", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["StartTime"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.StartTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["EndDate"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.EndTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Date"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DMRC.ReportDate", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["AuthorSpeed"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DSP.VehicleAuthor", Globals.GetInstance().Culture) + "'";
                    // This is '' when no status flag matched above.
                    rpt.DataDefinition.FormulaFields["StatusFlag"].Text = "'" + strStatusFlag + "'";
                    // AnalysedBy uses the login user name, while the company line uses the account
                    // description. Both have their quotes doubled for the same reason.
                    string strAnalysedBy = (Globals.GetInstance().UserName).Replace("'", "''");
                    rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + "' + ' ' + '" + strAnalysedBy + "'";
                    // Subreport formulas are separate from the main report's, so the period and
                    // the site or group text are set again on RptSpeedSummary.
                    rpt.OpenSubreport("RptSpeedSummary").DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + strDateRange + "'";
                     if (strSiteGroup == "S")
                    {
                        rpt.OpenSubreport("RptSpeedSummary").DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture) + "' + ' '+ '" + strSiteName + "'";
                    }
                    else if (strSiteGroup == "V")
                    {
                        rpt.OpenSubreport("RptSpeedSummary").DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture) + "' + ' '+ '" + strSiteName + "'";
                    }

                     // The row count is compared as text, so "0" means the summary table is empty.
                     // That can only happen here when the detail table has rows, because two empty
                     // tables already returned 300.
                     string getRecord = dsGroup.Tables["KT_SPEED_SUMMARY"].Rows.Count.ToString();

                     if (getRecord.Equals("0"))
                     {
                         // With no summary rows only the NoData message is set. The VehicleReg,
                         // VehicleCode and NoRecord captions are set only in the other branch.
                         rpt.OpenSubreport("RptSpeedSummary").DataDefinition.FormulaFields["NoData"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VehicleSpeedProtocol.NoData", Globals.GetInstance().Culture) + "'";
                     }
                     else
                     {
                         rpt.OpenSubreport("RptSpeedSummary").DataDefinition.FormulaFields["VehicleReg"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.VehRegCSV", Globals.GetInstance().Culture) + "'";
                         rpt.OpenSubreport("RptSpeedSummary").DataDefinition.FormulaFields["VehicleCode"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.VehicleCodeSub", Globals.GetInstance().Culture) + "'";
                         rpt.OpenSubreport("RptSpeedSummary").DataDefinition.FormulaFields["NoRecord"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.NoSpeedLabel", Globals.GetInstance().Culture) + "'";
                     }

                    // The harsh-braking captions go on the main report whatever the summary
                    // outcome was.
                    rpt.DataDefinition.FormulaFields["HarshBreak"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.HarshBreak", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["StongestDec"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.StrongestDec", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["NumberOfHarshBreak"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.NumberOfHarshBreak", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["NumberOfDriver"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.NumberOfDriver", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["MinimumHarsh"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.MinimumHarsh", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["MaximumHarsh"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.MaximumHarsh", Globals.GetInstance().Culture) + "'";

                    //Setting the Km/Hr or Miles/Hr Units

                    string speed = Convert.ToString(Globals.GetInstance().Settings["Speed"]);
                    // The setting must equal "Km/hr" exactly, including case, to select kilometre
                    // captions and the 'KM' distance unit. Any other value selects miles,
                    // including a missing setting that Convert.ToString turns into an empty
                    // string.
                    if (speed == "Km/hr" )
                    {
                        rpt.DataDefinition.FormulaFields["Km"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.Km", Globals.GetInstance().Culture) + "'";
                        rpt.DataDefinition.FormulaFields["SpeedUt"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("Speed.Km/hr", Globals.GetInstance().Culture) + "'";

                        // DisUnit is a fixed literal, not a localized value, unlike the captions
                        // next to it.
                        rpt.DataDefinition.FormulaFields["DisUnit"].Text = "'KM'";
                    }
                    else
                    {
                         rpt.DataDefinition.FormulaFields["Km"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VehicleDetails.HarshBreakUnitM", Globals.GetInstance().Culture) + "'";
                        rpt.DataDefinition.FormulaFields["SpeedUt"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("Speed.Miles/hr", Globals.GetInstance().Culture) + "'";

                        rpt.DataDefinition.FormulaFields["DisUnit"].Text = "'MILES'";

                    }

                    rpt.DataDefinition.FormulaFields["Rdate"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Page"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Of"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";

                    // SelectionType is a numeric formula, 1 or 0 with no quotes, that mirrors
                    // bSelectInd. The same flag was also passed to the query.
                    if (bSelectInd == true)
                    {
                        rpt.DataDefinition.FormulaFields["SelectionType"].Text = "1";
                    }
                    else
                    {
                        rpt.DataDefinition.FormulaFields["SelectionType"].Text = "0";
                    }
                                        
                    // 0 tells the caller the report object is bound and labelled.
                    return 0;
                }
            }
            else
            {
                // The failure is written to the log only. This method shows no message and returns
                // -1.
                Kiscan.Common.Logger.GetInstance().Log("Query For Detailed Vehicle Speed Protocol Failed", "DriverActivitySummary", "UIDriverReportsModule.cs");
                return -1;

            }
        }


        /// <summary>
        /// To result of Daily Vehicle Speed Protocol  to CSV
        /// </summary>
        public void DailyVehicleSpeedProtocolCSV(string strStDate, string strEdDate,  string[] strVehicleList, string m_strType, string m_iSiteID, string strName, string strField, string m_strEvaluationMonthDate, string m_strTypeOfReport, bool bSelectInd)
        {
            // One BOReports instance serves the query, the header writer and the row generator
            // below.
            BOReports BOReports = new BOReports();
            
            // A plain DataSet passed by ref. The tables read below by name come from the query.
            DataSet dsgroup = new DataSet();
            string strSiteId = null;
            // The same site id string goes to the query twice, once as strSiteId and once as
            // m_iSiteID.
            strSiteId = m_iSiteID;

            // Any non-zero result skips to the final branch. That branch logs and shows the
            // message ErrorHandler gives for that code.
            int nReturn = BOReports.GetCVehicleSpeedProtocolCSV(strSiteId, strStDate, strEdDate, strVehicleList, m_strType, m_iSiteID,bSelectInd,ref  dsgroup );

            if (nReturn == 0)
            {
                // When KT_VEHICLE_SPEED has rows, the export always goes ahead. When it has none
                // and bSelectInd is true, the method stops. When it has none and bSelectInd is
                // false, it stops only if KT_SPEED_SUMMARY is also empty, so an export with only
                // summary rows is still offered.
                if (dsgroup.Tables["KT_VEHICLE_SPEED"].Rows.Count == 0)
                {
                    if (bSelectInd == true)
                    {
                       
                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture),Kiscan.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                        
                    }

                    if (dsgroup.Tables["KT_SPEED_SUMMARY"].Rows.Count == 0)
                    {
                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;

                    }

                }


                // The dialog starts in the folder passed as strName. FilterIndex is 1-based: 1 is
                // the *.txt entry and 2 the *.csv entry. RestoreDirectory puts the process's
                // current directory back after the dialog closes.
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.InitialDirectory = strName;
                fileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                fileDialog.FilterIndex = 1;
                fileDialog.RestoreDirectory = true;



                // Cancelling skips all writing and leaves without a message.
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    int n11 = fileDialog.FilterIndex;

                    // Choosing the .csv filter replaces the caller's separator with a comma. With
                    // the .txt filter the separator passed in strField is kept.
                    if (n11 == 2)
                    {
                        strField = ",";

                    }
                    StreamWriter csvFile = null;
                    try
                    {
                        // false overwrites any existing file, and Encoding.UTF8 writes a
                        // byte-order mark first. Opening can throw when another program holds the
                        // file, and the catch reports that as the file already being open.
                        csvFile = new StreamWriter(fileDialog.FileName, false, Encoding.UTF8);
                    }
                    catch (Exception ex)
                    {
                        // The cursor is reset before the message box so no wait cursor stays
                        // showing. The method then returns without writing anything.
                        Cursor.Current = Cursors.Default;
                        Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                        objLog.Log("Error: " + ex.Message, "VehListCSV", "UICVehicleReports.cs");

                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;

                    }

                    // Header lines come first, written with the same separator and with the report
                    // name and type the caller passed.
                    BOReports.WriteCSVHeadersVehicle(strField, m_strTypeOfReport, m_strType, ref csvFile);

                    // BOReports writes the data rows from the dataset, guided by bSelectInd. A
                    // result of 0 brings the confirmation message; any other result only adds a
                    // log entry.
                    int nReturn1 = BOReports.GenerateVehSpeedProtocolCSV(strField,bSelectInd, ref csvFile,ref dsgroup);

                    if (nReturn1 == 0)
                    {
                        Cursor.Current = Cursors.Default;

                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    else
                    {
                        Cursor.Current = Cursors.Default;
                        Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                        objLog.Log("Error in writing CSV", "m_cmdGenerateCSV_click", "UICVehicleReports.cs");
                    }



                    // The file is closed after the row writer returns, whether or not it returned
                    // 0.
                    csvFile.Close();
                    Cursor.Current = Cursors.Default;
                }
            }

            else
            {
                Cursor.Current = Cursors.Default;
                Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                objLog.Log("Query for Vehicle List Report Failed", "m_cmdGenerateCSV_click", "UICVehicleReports.cs");
                // The message text comes from ErrorHandler, keyed by the query's own return code.
                MessageBox.Show(Kiscan.Common.ErrorHandler.GetErrorMessage(nReturn, Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        #endregion

        #region Vehicle over Speed Protocol

        /// <summary>
        /// To generate  Vehicle Over Speed Protocol Report
        /// </summary>
        /// <param name="strStDate">start date</param>
        /// <param name="strEdDate">end date</param>
        /// <param name="strVehRegCode">vehicle cutoff period</param>
        /// <param name="strSiteGroup">Site/vehicle Group</param>
        /// <param name="strSiteName">Site name / Group Name</param>
        public int VehicleOverSpeedProtocol(string strStDate, string strEdDate, string[] strVehRegCode, string strSiteGroup, string strSiteName, ref BribeRix.rptVehicleOverSpeed rpt)
        {
            // Stores the help topic id for this report's key in Globals before the query runs.
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VOSP2"] );
            BOReports BOReports = new BOReports();
            int nResult = 0;


            // Typed dsVehicleOverSpeed instance that the query fills through the ref parameter.
            DataSet dsGroup = new dsVehicleOverSpeed();

            // Both the site-or-group type and the displayed site name are handed to the query,
            // along with the date range and vehicle list.
            nResult = BOReports.GetVehicleOverSpeedProtocol(strStDate, strEdDate, strVehRegCode, strSiteGroup, strSiteName, ref dsGroup);

            if (nResult == 0)
            {
                // The table is looked up here as "Vehicle_Over_speed" and bound below as
                // "Vehicle_Over_Speed". DataTableCollection falls back to a case-insensitive match
                // when only one table fits, so both names reach the same table. An empty table
                // returns 300.
                if (dsGroup.Tables["Vehicle_Over_speed"].Rows.Count == 0)
                {
                    return 300;
                }

                else
                {
                    // The login name, with quotes doubled, used for the AnalysedBy line. The
                    // account description on the next lines feeds the company line.
                    string userNameVoSP = (Globals.GetInstance().UserName).Replace("'", "''");
                    rpt.SetDataSource(dsGroup.Tables["Vehicle_Over_Speed"]);

                    string strDateRange = Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom", Globals.GetInstance().Culture) + " " + strStDate + " " + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + strEdDate;
                    rpt.SummaryInfo.ReportTitle = Kiscan.Common.ResourceHandler.GetValue("VehicleReport.VehicleOverspeedingProtocol", Globals.GetInstance().Culture);
                    string userName = (Globals.GetInstance().AccountDesc).Replace("'", "''");
                    rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + "' + ' '+ '" + userName + "'";
                    rpt.DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + strDateRange + "'";
                    // Unlike the daily protocol methods, every value other than "S" selects the
                    // group label here.
                    if (strSiteGroup == "S")
                    {
                        rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture) + "' + ' ' + '" + strSiteName + "'";
                    }

                    else
                    {
                        rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture) + "' + ' '+ '" + strSiteName + "'";
                    }

                    rpt.DataDefinition.FormulaFields["RegistrationNo"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.RegistrationNumber", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["VehicleCode"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.VehicleCode", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["DriverName"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.DriverName", Globals.GetInstance().Culture) + "'";
                    // The label and the user name are joined with a space inside one literal, not
                    // as two concatenated literals. The printed text is the same.
                    rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + " " + userNameVoSP + "'";
                    rpt.DataDefinition.FormulaFields["ReportDate"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DTCS.ReportDate", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Page"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Of"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["BeginDate"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("OverSpeed.BeginDate", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["BeginTime"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("OverSpeed.BeginTime", Globals.GetInstance().Culture) + "'";
                    // The EndDate, EndTime and Duration literals carry a trailing space inside
                    // their quotes.
                    rpt.DataDefinition.FormulaFields["EndDate"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("OverSpeed.EndDate", Globals.GetInstance().Culture) + " '";
                    rpt.DataDefinition.FormulaFields["EndTime"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("OverSpeed.EndTime", Globals.GetInstance().Culture) + " '";
                    rpt.DataDefinition.FormulaFields["Duration"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("OverSpeed.Duration", Globals.GetInstance().Culture) + " '";
                    rpt.DataDefinition.FormulaFields["MaxSpeed"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("OverSpeed.MaxSpeed", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["AvgSpeed"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("OverSpeed.AvgSpeed", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Distance"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("OverSpeed.Distance", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["RecordPurpose"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("OverSpeed.RecordingPurpose", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Total"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("OverSpeed.Total", Globals.GetInstance().Culture) + "'";
                    return 0;
                }

            }
            else
            {
                // A failed query is both logged and reported to the user with the Reports.Error
                // message before -1 is returned.
                Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                objLog.Log("Query For vehicle Overspeeding protocol Failed", "VehicleOverspeedProtocol", "UIVehicleReportsModule.cs");
                MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }


        }

        /// <summary>
        /// To result of Vehicle over Speed Protocol to CSV file
        /// </summary>
        /// <param name="strStDate">start date</param>
        /// <param name="strEdDate">end date</param>
        /// <param name="strType">Type</param>
        /// <param name="siteCode">site id</param>
        /// <param name="strName">file name</param>
        /// <param name="strVehicleList">vehicle list</param>
        public void VehicleOverSpeedProtocolCSV(string strStDate, string strEdDate, string strType, string siteCode, string strName, string[] strVehicleList)
        {
            BOReports BOReports = new BOReports();


            // A typed dataset, unlike the plain DataSet used by most other CSV methods here.
            DataSet m_dsVehicleOverSpeed = new dsVehicleOverSpeed();

            // Same query as the report method, called here with strType and siteCode in the last
            // two positions.
            int nResult = BOReports.GetVehicleOverSpeedProtocol(strStDate, strEdDate, strVehicleList, strType, siteCode, ref m_dsVehicleOverSpeed);

            if (nResult == 0)
            {
                // With no rows the user gets the no-data message, and no dialog is opened.
                if (m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows.Count == 0)
                {
                    MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.NoData",Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                else
                {
                    // The localized report title, used as the report name in the CSV header lines.
                    string strVehicleOverSpeedProtocol = Kiscan.Common.ResourceHandler.GetValue("VehicleReport.VehicleOverspeedingProtocol", Globals.GetInstance().Culture);
                    // The separator comes from the FieldSeperator setting with surrounding spaces
                    // trimmed. "Tab" becomes a tab character, and any other value, such as ";", is
                    // written literally. Choosing the .csv filter later replaces it with a comma.
                    string strField = Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
                    strField = strField.Trim();

                    switch (strField)
                    {
                        case "Tab":
                            strField = "\t";
                            break;
                    }



                    SaveFileDialog vehLstGrpFileDialog = new SaveFileDialog();
                    vehLstGrpFileDialog.InitialDirectory = strName;
                    vehLstGrpFileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                    vehLstGrpFileDialog.FilterIndex = 1;
                    vehLstGrpFileDialog.RestoreDirectory = true;



                    if (vehLstGrpFileDialog.ShowDialog() == DialogResult.OK)
                    {

                        // Filter 2 is the *.csv entry, which forces a comma separator.
                        int n11 = vehLstGrpFileDialog.FilterIndex;

                        if (n11 == 2)
                        {
                            strField = ",";

                        }
                        StreamWriter csvFile = null;
                        try
                        {
                            // false overwrites an existing file and UTF-8 is used. If opening
                            // fails, the error is logged, the file-open message is shown and
                            // nothing is written.
                            csvFile = new StreamWriter(vehLstGrpFileDialog.FileName, false, Encoding.UTF8);
                        }
                        catch (Exception ex)
                        {
                            Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                            objLog.Log("Error: " + ex.Message, "VehicleOverSpeedProtocolCSV", "UIVehicleReportsModule.cs");

                            MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }



                        // Header lines go out first, with the localized title as the report name.
                        BOReports.WriteCSVHeadersVehicle(strField, strVehicleOverSpeedProtocol, strType, ref csvFile);

                        // Each row becomes one line with fields in a fixed order: vehicle id,
                        // registration, begin date, begin time, end date, end time, duration,
                        // surname, forename, maximum speed, average speed, distance and record
                        // purpose.
                        int nCountRows = m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows.Count;

                        for (int i = 0; i < nCountRows; i++)
                        {
                            // When the surname equals the localized unknown text, the forename is
                            // overwritten with that text too, so both name fields read the same.
                            // These writes change the DataSet itself, not only the output.
                            if (m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["drv_Sur_nm"].ToString() == Kiscan.Common.ResourceHandler.GetValue("OverSpeed.Unknown", Globals.GetInstance().Culture))
                            {
                                m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["drv_Sur_nm"] = Kiscan.Common.ResourceHandler.GetValue("OverSpeed.Unknown", Globals.GetInstance().Culture);
                                m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["drv_fore_nm"] = Kiscan.Common.ResourceHandler.GetValue("OverSpeed.Unknown", Globals.GetInstance().Culture);
                            }

                            csvFile.Write(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Veh_ID_No"].ToString());
                            csvFile.Write(strField);

                            csvFile.Write(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Veh_Reg_No"].ToString());
                            csvFile.Write(strField);

                            // The begin time is parsed from the string form of veh_Begin_DT using
                            // the current culture. The begin date field, by contrast, is written
                            // from Begin_Date exactly as stored.
                            DateTime dtBegin = Convert.ToDateTime(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["veh_Begin_DT"].ToString());
                            
                            csvFile.Write(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Begin_Date"].ToString());
                            csvFile.Write(strField);
                            // The TimeSpan is written in its default format, for example 14:05:30.
                            csvFile.Write (dtBegin.TimeOfDay);
                            csvFile.Write(strField);

                            // The end time is produced the same way from End_DT, and End_Date is
                            // written as stored.
                            DateTime dtEnd = Convert.ToDateTime(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["End_DT"].ToString());
                            csvFile.Write(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["End_Date"].ToString());
                            csvFile.Write(strField);

                            csvFile.Write(dtEnd.TimeOfDay);
                            csvFile.Write(strField);
                           
                            int iHour = 0, iMinute = 0, iSecond = 0;
                            // Duration is in seconds. Convert.ToInt32 throws on DBNull, so a row
                            // without a duration stops the export at this point.
                            int iDuration= Convert.ToInt32(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Duration"]);
                            string strDurationTime;

                            if (iDuration > 0)
                            {
                                // The time is in seconds Convert to Hours
                                iHour = iDuration / HOURS_TO_SECONDS;
                                // Worked example: 3725 s gives hour 3725 / 3600 = 1, minute (3725
                                // % 3600) / 60 = 125 / 60 = 2, second 125 % 60 = 5. That builds
                                // "1:2:5", which FormatTimeSecString then formats.
                                iMinute = (iDuration % HOURS_TO_SECONDS) / MINUTES_TO_SECONDS;
                                iSecond = (iDuration % HOURS_TO_SECONDS) % MINUTES_TO_SECONDS;
                                strDurationTime = iHour.ToString() + ':' + iMinute.ToString() + ':' + iSecond.ToString();
                                strDurationTime = CommonFunctions.FormatTimeSecString(strDurationTime);

                            }
                            else
                            {
                                // A zero or negative duration is written as a single space.
                                strDurationTime = " ";
                            }

                            csvFile.Write(strDurationTime);
                            csvFile.Write(strField);

                            csvFile.Write(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["drv_Sur_nm"].ToString());
                            csvFile.Write(strField);

                            csvFile.Write(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["drv_fore_nm"].ToString());
                            csvFile.Write(strField);

                            // The distance unit is read for every row. Exactly "Km" writes the
                            // maximum speed as a whole number, so 87.6 becomes "88". Anything else
                            // writes two decimals, "87.60".
                            string distunit = Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                            Double maxSpeed = (Convert.ToDouble(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Max_Speed"]));

                            if (distunit == "Km")
                            {

                                csvFile.Write(maxSpeed.ToString("0"));

                            }
                            else
                            {
                                csvFile.Write(maxSpeed.ToString("0.00"));
                            }

                            csvFile.Write(strField);

                            // Average speed is always written with two decimals, whatever the
                            // unit.
                            csvFile.Write(Convert.ToDouble(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Avg_Speed"]).ToString("0.00"));
                            csvFile.Write(strField);

                            int iVehicleDistance = 0;
                            // Avg_Speed is first converted with Convert.ToInt32, which rounds to
                            // the nearest integer with ties to even. So 59.6 becomes 60 before the
                            // distance is computed, while the field above kept 59.60.
                            Double dAvgSpeed = (Convert.ToInt32(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Avg_Speed"]));

                                if (dAvgSpeed > 0 && iDuration> 0)
                                {
                                    // Distance is speed times seconds divided by 3600, rounded
                                    // half to even. For example 60 × 1800 / 3600 = 30, and 61 ×
                                    // 1770 / 3600 = 29.99 rounds to 30.
                                    iVehicleDistance = Convert.ToInt32( Math.Round(Convert.ToDouble(dAvgSpeed * iDuration) / HOURS_TO_SECONDS,0));
                                    
                                    csvFile.Write(iVehicleDistance.ToString());
                                }
                                else
                                {
                                    // "0" is written when either the average speed or the duration
                                    // is zero or negative.
                                    csvFile.Write("0");
                                }
                           



                            csvFile.Write(strField);

                            // The last field is the purpose code, a space and its description,
                            // with no separator after it before the line ends.
                            csvFile.Write(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Record_purp"].ToString());
                            csvFile.Write(" ");
                            csvFile.Write(m_dsVehicleOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Record_purp_Desc"].ToString());

                            csvFile.WriteLine();
                        }

                        // The file is closed after the last row, and only then is success
                        // reported.
                        csvFile.Close();

                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("DriverReport.CSVSuccessful",Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    }

                }

            }

            else
            {
                Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                // A failed query is logged and shown with the Reports.Error message. No dialog is
                // opened.
                objLog.Log("Query For Vehicle Overspeed Protocol Failed", "VehicleOverspeedProtocolCSV", "UIVehicleReportsModule.cs");
                MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }

        #endregion

        #region Vehicle Status Protocol

        /// <summary>
        /// To generate Vehicle Status Protocol Report
        /// </summary>
        /// <param name="startDate">start date</param>
        /// <param name="endDate">end date</param>
        /// <param name="strDateFormat">Date Format</param>
        /// <param name="strSiteName">site name</param>
        /// <param name="rptType">report type</param>
        /// <param name="strVehRegCode">vehicle cutoff period</param>
        public int VehicleStatusProtocol(string startDate, string endDate, string strDateFormat, string strSiteName, string rptType, string[] strVehRegCode, ref BribeRix.RptVehStatusProtocol rpt)
        {

            // This method does not set a help context id, unlike the speed and over-speed reports.
            BOReports BOReports = new BOReports();

            DataSet m_dsarrVehData = new dsVehStatusProtocol();

            // The date-format choice goes to the query. The site name and rptType are only used
            // for the labels below.
            int nResult = BOReports.GetVehStatusProtocol(startDate, endDate, strDateFormat, strVehRegCode, ref m_dsarrVehData);

            if (nResult == 0)
            {
                // An empty KT_STATUS_PROTOCOL returns 300.
                if (m_dsarrVehData.Tables["KT_STATUS_PROTOCOL"].Rows.Count == 0)
                {

                    return 300;
                }

                else
                {


                    // The period text uses the VAS.PeriodFrom label, not CrstRpt.PeriodFrom.
                    string strDateRange = Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.PeriodFrom", Globals.GetInstance().Culture) + " " + startDate + " " + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + endDate;

                    rpt.SetDataSource(m_dsarrVehData.Tables["KT_STATUS_PROTOCOL"]);
                    // Account description for the company line and login name for AnalysedBy, each
                    // with quotes doubled for the formula literals.
                    string userName = (Globals.GetInstance().AccountDesc).Replace("'", "''");
                    string userVP = (Globals.GetInstance().UserName).Replace("'", "''");

                    rpt.SummaryInfo.ReportTitle = Kiscan.Common.ResourceHandler.GetValue("VGL.Heading2", Globals.GetInstance().Culture);
                    rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + "' + ' ' + '" + userName + "'";
                    // rptType "S" selects the site label. Every other value selects the group
                    // label.
                    if (rptType == "S")
                    {
                        rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture) + "' + ' '+'" + strSiteName + "'";
                    }
                    else
                    {
                        rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture) + "' + ' '+ '" + strSiteName + "'";
                    }

                    rpt.DataDefinition.FormulaFields["VehicleCode"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.VehicleCode", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["VehicleRegn.No"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.VehicleRegnNo", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + strDateRange + "'";
                    rpt.DataDefinition.FormulaFields["Begin"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSPR.Begin", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["End"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSPR.End", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Duration"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSPR.Duration", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Status"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSPR.Status", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["BeginTime"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSPR.BeginTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["EndTime"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSPR.EndTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Number"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAPR.Number", Globals.GetInstance().Culture) + "'";

                    rpt.DataDefinition.FormulaFields["Date"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Page"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Of"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";
                    // AnalysedBy joins the localized label and the login name as two literals with
                    // a space between them.
                    rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + "' + ' '+ '" + userVP + "'";

                    return 0;
                }

            }
            else
            {
                Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                // Failure is only logged here. No message is shown and -1 is returned.
                objLog.Log("Query For Vehicle Status Protocol Report Failed", "VehicleStatusProtocol", "UIVehicleReportsModule.cs");

                return -1;
            }
        }


        /// <summary>
        /// To result of Vehicle Status Protocol  to CSV
        /// </summary>
        /// <param name="startDate">start date</param>
        /// <param name="endDate">end date</param>
        /// <param name="strDateFormat">Date Format</param>
        /// <param name="strField">file seperator</param>
        /// <param name="strName">file name</param>
        /// <param name="strReportName">report name</param>
        /// <param name="strType">Type</param>
        /// <param name="strVehicleList">vehicle list</param>
        public void VehicleStatusProtocolCSV(string startDate, string endDate, string strDateFormat, string strField, string strName, string strReportName, string strType, string[] strVehicleList)
        {
            BOReports BOReports = new BOReports();


            // A plain DataSet. The query is expected to add KT_STATUS_PROTOCOL, which is read by
            // name below.
            DataSet m_dsVehStatus = new DataSet();
            int nReturn = 0;

            nReturn = BOReports.GetVehStatusProtocol(startDate, endDate, strDateFormat, strVehicleList, ref  m_dsVehStatus);

            if (nReturn == 0)
            {
                // No rows means the no-data message is shown before any dialog opens.
                if (m_dsVehStatus.Tables["KT_STATUS_PROTOCOL"].Rows.Count == 0)
                {
                    MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.NoData",Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                else
                {

                    SaveFileDialog vehStatusFileDialog = new SaveFileDialog();
                    vehStatusFileDialog.InitialDirectory = strName;
                    vehStatusFileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                    vehStatusFileDialog.FilterIndex = 1;
                    vehStatusFileDialog.RestoreDirectory = true;



                    if (vehStatusFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;


                        int n11 = vehStatusFileDialog.FilterIndex;

                        // The .csv filter forces a comma, otherwise the caller's strField is kept.
                        if (n11 == 2)
                        {
                            strField = ",";

                        }


                        StreamWriter csvFile = null;
                        try
                        {
                            // Overwrites any existing file as UTF-8. An open failure resets the
                            // cursor, logs, shows the file-open message and returns.
                            csvFile = new StreamWriter(vehStatusFileDialog.FileName, false, Encoding.UTF8);
                        }
                        catch (Exception ex)
                        {
                            Cursor.Current = Cursors.Default;
                            Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                            objLog.Log("Error: " + ex.Message, "VehStatusProtocolCSV", "UICVehicleReports.cs");

                            MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;

                        }


                        // Header lines are written first, using the caller's report name and type.
                        BOReports.WriteCSVHeadersVehicle(strField, strReportName, strType, ref csvFile);

                        // Columns are handled by position, so the output depends on the column
                        // order the query returns. Column 0 is written as text, columns 2 and 4 as
                        // dates, columns 3, 5 and 6 as minute durations, and the rest as text.
                        // Every field, including the last, is followed by the separator.
                        int nCountRows = m_dsVehStatus.Tables["KT_STATUS_PROTOCOL"].Rows.Count;
                        int nCountColumns = m_dsVehStatus.Tables["KT_STATUS_PROTOCOL"].Columns.Count;

                        string strCSVData = null;

                        for (int iRow = 0; iRow < nCountRows; ++iRow)
                        {
                            for (int iCol = 0; iCol < nCountColumns; ++iCol)
                            {
                                if (iCol == 0)
                                {
                                    strCSVData = null;
                                    strCSVData = m_dsVehStatus.Tables["KT_STATUS_PROTOCOL"].Rows[iRow][iCol].ToString();

                                    csvFile.Write(strCSVData);
                                    csvFile.Write(strField);

                                }
                                else if (iCol == 2 || iCol == 4 )
                                {
                                    // A DBNull date gives an empty field. Otherwise the value is
                                    // converted to DateTime and formatted by
                                    // CommonFunctions.DateToString.
                                    if (m_dsVehStatus.Tables[0].Rows[iRow][iCol] != System.DBNull.Value)
                                    {
                                        DateTime C_Date = (Convert.ToDateTime(m_dsVehStatus.Tables[0].Rows[iRow][iCol]));

                                        string strDate = CommonFunctions.DateToString(C_Date);

                                        strCSVData = strDate;


                                        csvFile.Write(strCSVData);
                                        csvFile.Write(strField);

                                    }

                                    else
                                    {
                                        strCSVData = "";
                                        csvFile.Write(strCSVData);
                                        csvFile.Write(strField);

                                    }


                                }

                                else if ( iCol == 3 || iCol == 5 || iCol ==6)
                                {

                                    strCSVData = null;

                                    int iHour = 0;
                                    int iHourTime = 0;


                                    if (m_dsVehStatus.Tables[0].Rows[iRow][iCol] != System.DBNull.Value)
                                    {
                                        // Values are minutes split into hours and minutes, for
                                        // example 135 gives 2 and 15, so "2:15". That string, or
                                        // "" for DBNull, is then passed through FormatTimeString.
                                        iHour = (Convert.ToInt32(m_dsVehStatus.Tables[0].Rows[iRow][iCol]) / 60);
                                        iHourTime = (Convert.ToInt32(m_dsVehStatus.Tables[0].Rows[iRow][iCol]) % 60);

                                        strCSVData = iHour.ToString() + ':' + iHourTime.ToString();
                                    }

                                    else
                                        strCSVData = "";
                                    strCSVData = CommonFunctions.FormatTimeString(strCSVData);


                                    csvFile.Write(strCSVData);
                                    csvFile.Write(strField);

                                }


                                else
                                {
                                    strCSVData = null;

                                    strCSVData = m_dsVehStatus.Tables["KT_STATUS_PROTOCOL"].Rows[iRow][iCol].ToString();

                                    csvFile.Write(strCSVData);
                                    csvFile.Write(strField);
                                }
                            }

                            // Ends the line after all columns of the row.
                            csvFile.WriteLine();
                        }

                        // The file is closed before the cursor is reset and success is reported.
                        csvFile.Close();

                        Cursor.Current = Cursors.Default;

                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    
                }



            }
            else
            {
                Cursor.Current = Cursors.Default;
                // A failed query shows the VehicleReports.DataBase message. Nothing is logged in
                // this branch.
                MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.DataBase", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Vehicle Activity Summary

        /// <summary>
        /// To generate Vehicle Activity Summary Report
        /// </summary>
        /// <param name="startDate">start date</param>
        /// <param name="endDate">end date</param>
        /// <param name="strDateFormat">Date Format</param>
        /// <param name="strSiteName">site name</param>
        /// <param name="rptType">report type</param>
        public int VehicleActSummary(string startDate, string endDate, string strDateFormat, string strSiteName, string rptType, string[] strVehRegCode, ref BribeRix.RptVehActivitySummary rpt)
        {
            BOReports BOReports = new BOReports();


            // Typed dsVehActSummary instance filled through the ref parameter.
            DataSet m_dsVehicleActSummary = new dsVehActSummary();


            int nResult = BOReports.GetVehActSummary(startDate, endDate, strDateFormat, strVehRegCode, ref m_dsVehicleActSummary);
            if (nResult == 0)
            {
                // An empty V_DRIVER_OVERVIEW1 returns 300.
                if (m_dsVehicleActSummary.Tables["V_DRIVER_OVERVIEW1"].Rows.Count == 0)
                {
                    return 300;
                }

                else
                {
                    string strStatusFlag = null;


                    // strDateFormat is matched against ActivityDateDR, DateOfChart and ReadingDate
                    // keys, not the VR keys used by the daily speed methods. If none match,
                    // StatusFlag ends up as ''.
                    if ( strDateFormat.Equals(Kiscan.Common.ResourceHandler .GetValue ("ActivityDateDR.True",Globals.GetInstance().Culture)))
                    {
                        strStatusFlag = Kiscan.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct", Globals.GetInstance().Culture);
                    }
                    else if (strDateFormat.Equals(Kiscan.Common.ResourceHandler .GetValue ("DateOfChart.True",Globals.GetInstance().Culture)))
                    {
                        strStatusFlag = Kiscan.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt",Globals.GetInstance().Culture);
                    }
                    else if (strDateFormat.Equals(Kiscan.Common.ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                    {
                        strStatusFlag = Kiscan.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt", Globals.GetInstance().Culture);
                    }
                    // Here userName is the login name, used for AnalysedBy, and userdrivP is the
                    // account description, used for the company line.
                    string userName = (Globals.GetInstance().UserName).Replace("'", "''");
                    string userdrivP = (Globals.GetInstance().AccountDesc).Replace("'", "''");
                    string strDateRange = Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.PeriodFrom", Globals.GetInstance().Culture) + " " + startDate + " " + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + endDate;

                    rpt.SetDataSource(m_dsVehicleActSummary.Tables["V_DRIVER_OVERVIEW1"]);
                    rpt.SummaryInfo.ReportTitle = Kiscan.Common.ResourceHandler.GetValue("VGL.Heading1", Globals.GetInstance().Culture);
                    rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + "' + ' '+'" + userdrivP + "'";
                    // rptType "S" selects the site label. Every other value selects the group
                    // label.
                    if (rptType == "S")
                    {
                        rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture) + "' + ' '+ '" + strSiteName + "'";

                    }
                    else
                    {
                        rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture) + "' + ' ' + '" + strSiteName + "'";
                    }

                    rpt.DataDefinition.FormulaFields["VehicleCode"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.VehicleCode", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["VehicleRegn.No"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.VehicleRegnNo", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["TotalShift"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.TotalShift", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["DrivingTime"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.DrivingTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["NonDrivingTime"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.NonDrivingTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Distance"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.Distance", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Total"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.Total", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["VehicleAverage"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.VehicleAverage", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + strDateRange + "'";
                    rpt.DataDefinition.FormulaFields["FuelCons"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.FuelCons", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["AvgCons"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.AvgCons", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + "'+ ' '+ '" + userName + "'";
                    // The resource key contains parentheses and a slash, and is looked up exactly
                    // as written.
                    rpt.DataDefinition.FormulaFields["Ratio"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.Ratio(NonDrv/Drv)", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Driving"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.Driving", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["NonDriving"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.NonDriving", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Number"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.Number", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["TotalTime"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAS.TotalTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Page"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Of"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Date"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";
                    // The status label chosen above, or an empty literal when nothing matched.
                    rpt.DataDefinition.FormulaFields["StatusFlag"].Text = "'" + strStatusFlag + "'";
                    return 0;


                }
            }
            else
            {
                Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                // Failure is logged without a message box, and -1 is returned.
                objLog.Log("Query For Vehicle Group List Report", "VehActSummary", "UICVehicleCrystalReport.cs");
                return -1;

            }
        }


        /// <summary>
        /// To result of Vehicle Activity Summary to CSV 
        /// </summary>
        /// <param name="startDate">start date</param>
        /// <param name="endDate">end date</param>
        /// <param name="strDateFormat">Date Format</param>
        /// <param name="strField">file seperator</param>
        /// <param name="strName">file name</param>
        /// <param name="strReportName">report name</param>
        /// <param name="strType">Type</param>
        /// <param name="strVehicleList">vehicle list</param>
        public void VehicleActSummaryCSV(string startDate, string endDate, string strDateFormat, string strField, string strName, string strReportName, string strType, string[] strVehicleList)
        {
            BOReports BOReports = new BOReports();


            // A plain DataSet. The empty check reads Tables[0], and the loop reads
            // V_DRIVER_OVERVIEW1 by name.
            DataSet m_dsVehicleActSummary = new DataSet();
            int nReturn = 0;

            nReturn = BOReports.GetVehActSummary(startDate, endDate, strDateFormat, strVehicleList, ref  m_dsVehicleActSummary);

            if (nReturn == 0)
            {
                // No rows means the no-data message is shown and the method returns before any
                // dialog.
                if (m_dsVehicleActSummary.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.NoData",Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                else
                {

                    SaveFileDialog vehicleActsumFileDialog = new SaveFileDialog();
                    vehicleActsumFileDialog.InitialDirectory = strName;
                    vehicleActsumFileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                    vehicleActsumFileDialog.FilterIndex = 1;
                    vehicleActsumFileDialog.RestoreDirectory = true;

                    if (vehicleActsumFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;


                        int n11 = vehicleActsumFileDialog.FilterIndex;

                        // The .csv filter forces a comma, otherwise the caller's strField is kept.
                        if (n11 == 2)
                        {
                            strField = ",";

                        }
                        StreamWriter csvFile = null;
                        try
                        {
                            // Overwrites any existing file as UTF-8. Failure to open is logged and
                            // reported, and nothing is written.
                            csvFile = new StreamWriter(vehicleActsumFileDialog.FileName, false, Encoding.UTF8);
                        }
                        catch (Exception ex)
                        {
                          
                            Cursor.Current = Cursors.Default;
                            Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                            objLog.Log("Error: " + ex.Message, "VehActSummaryCSV", "UICVehicleReports.cs");

                            MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;

                        }



                        // Header lines come first, with the caller's report name and type.
                        BOReports.WriteCSVHeadersVehicle(strField, strReportName, strType, ref csvFile);

                        // Columns are again handled by position. Columns 1 and 8 are left out,
                        // columns 3 to 5 become hours:minutes, and the others are written as text.
                        // Columns 6 and 7 are each followed by an extra computed percentage field.
                        int nCountRows = m_dsVehicleActSummary.Tables["V_DRIVER_OVERVIEW1"].Rows.Count;
                        int nCountColumns = m_dsVehicleActSummary.Tables["V_DRIVER_OVERVIEW1"].Columns.Count;

                        string strCSVData = null;

                        for (int iRow = 0; iRow < nCountRows; iRow++)
                        {
                            for (int iCol = 0; iCol < nCountColumns; iCol++)
                            {
                                // Columns 1 and 8 write nothing, not even a separator, so a line
                                // has fewer fields than the table has columns.
                                if(iCol == 1 || iCol == 8)
                                {

                                }
                                else if ( iCol == 3 || iCol == 4 || iCol == 5)
                                {

                                    strCSVData = null;

                                    int iHour = 0;
                                    int iHourTime = 0;


                                    if (m_dsVehicleActSummary.Tables[0].Rows[iRow][iCol] != System.DBNull.Value)
                                    {
                                        // Minutes split into hours and remaining minutes, for
                                        // example 545 gives 9 and 5, so "9:5". FormatTimeString
                                        // then formats it, and a DBNull value goes through as "".
                                        iHour = (Convert.ToInt32(m_dsVehicleActSummary.Tables[0].Rows[iRow][iCol]) / 60);
                                        iHourTime = (Convert.ToInt32(m_dsVehicleActSummary.Tables[0].Rows[iRow][iCol]) % 60);

                                        strCSVData = iHour.ToString() + ':' + iHourTime.ToString();
                                    }

                                    else
                                        strCSVData = "";

                                    strCSVData = CommonFunctions.FormatTimeString(strCSVData);


                                    csvFile.Write(strCSVData);
                                    csvFile.Write(strField);

                                }

                                else
                                {
                                    strCSVData = null;


                                    // The raw value and its separator are written first. For
                                    // columns 6 and 7, a percentage field is then added right
                                    // after.
                                    strCSVData = m_dsVehicleActSummary.Tables["V_DRIVER_OVERVIEW1"].Rows[iRow][iCol].ToString();

                                    csvFile.Write(strCSVData);
                                    csvFile.Write(strField);

                                
                                    if(iCol == 6)
                                    {
                                        // The single & evaluates both DBNull checks. With both
                                        // present, the percentage is column 5 × 100 / column 4,
                                        // for example 120 × 100 / 480 = 25.00, and a zero in
                                        // column 4 gives 0. If either is DBNull, "0.00" is
                                        // written.
                                        if (m_dsVehicleActSummary.Tables[0].Rows[iRow][4]!=System.DBNull.Value & m_dsVehicleActSummary.Tables[0].Rows[iRow][5]!=System.DBNull.Value)
                                        {
                                            Double dblTotalPer;
                                            if (Convert.ToInt32(m_dsVehicleActSummary.Tables[0].Rows[iRow][4])!= 0)
                                                dblTotalPer=(Convert.ToDouble(m_dsVehicleActSummary.Tables[0].Rows[iRow][5]) *100)/Convert.ToDouble(m_dsVehicleActSummary.Tables[0].Rows[iRow][4]);
                                            else
                                                dblTotalPer=0;
                     
                                            csvFile.Write(dblTotalPer.ToString("0.00"));
                                            csvFile.Write(strField);
                                        }
                                        else
                                        {
                                            csvFile.Write("0.00");
                                            csvFile.Write(strField);
                                        }
                                    }
                                    else if(iCol == 7)
                                    {
                                        // Column 8 is not written itself, but it gates this field:
                                        // only when it converts to 0 is column 7 × 100 / column 6
                                        // written, for example 50 × 100 / 200 = 25.00. Otherwise
                                        // an empty field is written. Convert.ToInt32 throws if
                                        // column 8 is DBNull.
                                        if (Convert.ToInt32(m_dsVehicleActSummary.Tables[0].Rows[iRow][8]) == 0)
                                        {
                                            if (m_dsVehicleActSummary.Tables[0].Rows[iRow][6]!=System.DBNull.Value & m_dsVehicleActSummary.Tables[0].Rows[iRow][7]!=System.DBNull.Value)
                                            {
                                                Double dblTotalPer;
                                                if (Convert.ToInt32(m_dsVehicleActSummary.Tables[0].Rows[iRow][6])!= 0)
                                                    dblTotalPer=(Convert.ToDouble(m_dsVehicleActSummary.Tables[0].Rows[iRow][7]) *100)/Convert.ToDouble(m_dsVehicleActSummary.Tables[0].Rows[iRow][6]);
                                                else
                                                    dblTotalPer=0;
                     
                                                csvFile.Write(dblTotalPer.ToString("0.00"));
                                                csvFile.Write(strField);
                                            }
                                            else
                                            {
                                                // Here a DBNull operand gives an empty field, not
                                                // the "0.00" used for the first percentage.
                                                csvFile.Write("");
                                                csvFile.Write(strField);
                                            }
                                        }
                                        else
                                        {
                                            csvFile.Write("");
                                            csvFile.Write(strField);
                                        }
                                    }
                                }
                              
                            }

                            csvFile.WriteLine();
                        }

                        // The file is closed after all rows, then the cursor is reset and success
                        // is reported.
                        csvFile.Close();

                        Cursor.Current = Cursors.Default;

                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.CSVGenerated",Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    

                }


            }
            else
            {
                Cursor.Current = Cursors.Default;
                // A failed query shows the VehicleReports.DataBase message without logging.
                MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.DataBase",Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        #endregion

        #region Vehicle Event and Fault Protocol

        /// <summary>
        /// To generate Vehicle Event and Fault Protocol Report
        /// </summary>
        /// <param name="strDateTo">end date</param>
        /// <param name="strDateFrom">start date</param>
        /// <param name="str_rptName">report name</param>
        /// <param name="strVehRegCode">vehicle cutoff period</param>
        /// <param name="strSiteGroupType">Site/vehicle Group</param>
        /// <param name="strSiteName">Site Name / Group name</param>
        public int VehEventFaultsACT(string strDateTo, string strDateFrom, string str_rptName, string[] strVehRegCode, string strSiteGroupType, string strSiteName, ref BribeRix.RptVehEventFaults rpt)
        {
            // Stores the VEF2 help topic id in Globals before the query runs.
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VEF2"]);  
            // Typed BribeRix.dsVehEvnt instance filled through the ref parameter.
            DataSet objGroup = new BribeRix.dsVehEvnt();
            // The localized report title acts as the gate for running the query below.
            string strVehEventFaultProtocol = Kiscan.Common.ResourceHandler.GetValue("VehicleReport.VehicleEventFaultProtocol", Globals.GetInstance().Culture);

            int nReturn = 0;
            BOReports BOReport = new BOReports();
            // The query runs only when str_rptName equals the localized title. Otherwise nReturn
            // stays 0 and the row check below decides, using whatever the unfilled dataset holds.
            if (str_rptName.Equals(strVehEventFaultProtocol))
            {
                nReturn = BOReport.GetCVehicleEventFault(strDateFrom, strDateTo, strVehRegCode, str_rptName, ref objGroup);
                // An empty vehicle list forces -1 even though the query already ran. Control then
                // goes to the failure branch, which logs and shows the error message.
                if (strVehRegCode.Length.Equals(0))
                {
                    nReturn = -1 ;
                }

            }

            if (nReturn == 0)
            {
                // No rows returns -1 here, not 300, so this code is the same as the one for a
                // failed query.
                if (objGroup.Tables["KT_Vehicle_Event"].Rows.Count == 0)
                {
                    return -1;
                }

                else
                {
                    int count = objGroup.Tables["KT_Vehicle_Event"].Rows.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // The fault type text comes from the resource key "TCO.IDS_FAULTS" plus
                        // the fault id, for example id "BO" gives key "TCO.IDS_FAULTSBO". The
                        // lookup runs before the id is cleared, so BO, EO and PO rows keep their
                        // type text but show an empty id. Both changes are written into the
                        // dataset before binding.
                        objGroup.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_TYPE"] = Kiscan.Common.ResourceHandler.GetValue("TCO.IDS_FAULTS" + objGroup.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_ID"], Globals.GetInstance().Culture);
           
                        if (objGroup.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_ID"].ToString().Equals("BO") || objGroup.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_ID"].ToString().Equals("EO") || objGroup.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_ID"].ToString().Equals("PO"))
                            objGroup.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_ID"] = "";

                    }

                    // Both dates are parsed with the current culture and rewritten as dd/MM/yy
                    // with a two-digit year. Both period strings below use the rewritten values.
                    strDateFrom = Convert.ToDateTime(strDateFrom).ToString("dd/MM/yy");
                    strDateTo = Convert.ToDateTime(strDateTo).ToString("dd/MM/yy");

                    rpt.SetDataSource(objGroup.Tables["KT_Vehicle_Event"]);

                    string strLabel = null;
                    string strAnalysedBy = (Globals.GetInstance().UserName).Replace("'", "''");
                    string strCompanyName = (Globals.GetInstance().AccountDesc).Replace("'", "''");
                    // "S" selects the site label. Every other value selects the group label.
                    if (strSiteGroupType == "S")
                        strLabel = Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture);
                    else
                        strLabel = Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture);

                    rpt.DataDefinition.FormulaFields["CompanyN"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + "' + ' '+'" + strCompanyName + "'";

                    // Two period strings with different leading labels. The CrstRpt one goes to
                    // PeriodF and the VEFP one to PeriodFrom.
                    string strPeriodFrom = Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom", Globals.GetInstance().Culture) + " " + strDateFrom + " " + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + strDateTo;
                    string strPeriodFrom2 = Kiscan.Common.ResourceHandler.CrystalGetValue("VEFP.PeriodFrom", Globals.GetInstance().Culture) + " " + strDateFrom + " " + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + strDateTo;

                    rpt.DataDefinition.FormulaFields["TitleR"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VehicleReport.VehicleEventFaultProtocol", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["REGNo"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAHP.RegistrationNo", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["VehC"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VAHP.VehicleCode", Globals.GetInstance().Culture) + "'";
                    // The label and the site name are separate literals joined with a space.
                    rpt.DataDefinition.FormulaFields["Site"].Text = "'" + strLabel + "'" + " + ' '+'" + strSiteName + "'";
                    rpt.DataDefinition.FormulaFields["DurationS"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.Duration", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["GenEvent"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.GenEvents", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["VehicleUE"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.VehUnitRelated", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["sensorE"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.SensorRelated", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["CardF"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.CardFault", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["RecEquipF"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.RecrdEquipment", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + strPeriodFrom2 + "'";
                    rpt.DataDefinition.FormulaFields["Total"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("TCO.IDS_TOTAL", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["PeriodF"].Text = "'" + strPeriodFrom + "'";
                    rpt.DataDefinition.FormulaFields["EventT"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VEFP.EVENTTYPE", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["DriverN"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DVAP.DriverNameH", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Number"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.Number", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + "'+ ' '+ '" + strAnalysedBy + "'";
                    rpt.DataDefinition.FormulaFields["Date"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["ChartEvntFault"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.ChartEvntFault", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Tachograph"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.Tachograph", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Page"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Of"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Begin"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.Begin", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["DateB"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.BeginDate", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["TIMEB"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.BeginTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["End"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.End", Globals.GetInstance().Culture) + "'";
                    // DateE and TimeE take the begin-date and begin-time resource texts, the same
                    // keys as DateB and TIMEB.
                    rpt.DataDefinition.FormulaFields["DateE"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.BeginDate", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["TimeE"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.BeginTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["EventType"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VEFP.EVENTTYPE", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["BeginOut"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.BeginOut", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["EndOut"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.EndOut", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["PortOpr"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.Port", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["BeginOutChart"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.BeginOut", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["EndOutChart"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.EndOut", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["PortOptChart"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.Port", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["GenChartEvt"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.GenEvents", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["VehicleUnitChart"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.VehUnitRelated", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["SensorChart"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.SensorRelated", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["RecordEqptChart"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.RecrdEquipment", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["CardFltChart"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.CardFault", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["ChartEventAndFaultsChart"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DEFP.ChartEvntFault", Globals.GetInstance().Culture) + "'";

                    // The setting is turned to a string and compared with "1" below.
                    string strOutofScope = Kiscan.Common.Globals.GetInstance().Settings["OutofScopeFerryOperations"].ToString();

                    // 'Y' needs at least one infringement flag in Globals set and the setting
                    // equal to "1". Otherwise the formula is 'N' and objects in
                    // GroupFooterSection2 are moved; the 'Y' path keeps the template positions.
                    if ((Globals.GetInstance().InfringementFlag == true || Globals.GetInstance().InfringementFlagP == true) && strOutofScope.Equals ("1"))
                        rpt.DataDefinition.FormulaFields["IsOutOfScope"].Text = "'Y'";
                    else
                    {
                        rpt.DataDefinition.FormulaFields["IsOutOfScope"].Text = "'N'";
                        // In the 'N' case six chart labels are moved to new left positions from
                        // 4800 to 8100.
                        rpt.GroupFooterSection2.ReportObjects["GenChartEvt1"].Left = 4800;
                        rpt.GroupFooterSection2.ReportObjects["VehicleUnitChart1"].Left = 5440;
                        rpt.GroupFooterSection2.ReportObjects["SensorChart1"].Left = 6020;
                        rpt.GroupFooterSection2.ReportObjects["RecordEqptChart1"].Left = 6810;
                        rpt.GroupFooterSection2.ReportObjects["CardFltChart1"].Left = 7380;
                        rpt.GroupFooterSection2.ReportObjects["ChartEventFltChart"].Left = 8100;
                        // Three columns of six objects are each moved to tops 1200, 1776, 2352,
                        // 2928, 3504 and 4080, which step by 576, so matching rows in the three
                        // columns line up.
                        rpt.GroupFooterSection2.ReportObjects["GenEvnt"].Top = 1200;
                        rpt.GroupFooterSection2.ReportObjects["VehicleEvnt"].Top = 1776;
                        rpt.GroupFooterSection2.ReportObjects["SensorEvnt"].Top = 2352;
                        rpt.GroupFooterSection2.ReportObjects["RecEvnt"].Top = 2928;
                        rpt.GroupFooterSection2.ReportObjects["CardEvnt"].Top = 3504;
                        rpt.GroupFooterSection2.ReportObjects["ChartEventFlt"].Top = 4080;
                        rpt.GroupFooterSection2.ReportObjects["CntGenEvents1"].Top = 1200;
                        rpt.GroupFooterSection2.ReportObjects["VelUnTot1"].Top = 1776;
                        rpt.GroupFooterSection2.ReportObjects["SenTot1"].Top = 2352;
                        rpt.GroupFooterSection2.ReportObjects["RecEqpTot1"].Top = 2928;
                        rpt.GroupFooterSection2.ReportObjects["CrdTot1"].Top = 3504;
                        rpt.GroupFooterSection2.ReportObjects["TTOTAL1"].Top = 4080;
                        rpt.GroupFooterSection2.ReportObjects["GenDur"].Top = 1200;
                        rpt.GroupFooterSection2.ReportObjects["VehDur"].Top = 1776;
                        rpt.GroupFooterSection2.ReportObjects["SensorDur"].Top = 2352;
                        rpt.GroupFooterSection2.ReportObjects["RecDur"].Top = 2928;
                        rpt.GroupFooterSection2.ReportObjects["CardDur"].Top = 3504;
                        rpt.GroupFooterSection2.ReportObjects["DurChartEvt1"].Top = 4080;
                    }
                    // 0 is returned only after the data binding, every formula and any layout
                    // change have been applied.
                    return 0;

                }
            }
            else
            {
                Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                objLog.Log("Query For Vehicle Event and Faults Report Failed", "VehicleEventFaultProtocol", "UICVehicleCrystalReport.cs");
                // A failed query, or an empty vehicle list, is logged and shown with
                // Reports.Error, and -1 is returned.
                MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }
 
        /// <summary>
        /// To result Vehicle Event and Fault Inregmentation Report  to CSV
        /// </summary>
        /// <param name="strField">file seperator</param>
        /// <param name="strName">file name</param>
        /// <param name="endDate">end date</param>
        /// <param name="startDate">start date</param>
        /// <param name="str_rptName">report name</param>
        /// <param name="strVehicleList">vehicle list</param>
        public void VehEventFaultACT(string strField, string strName, string endDate, string startDate, string str_rptName, string[] strVehicleList,string m_strSelectedType)   
        {


            // The outer try catches any exception from the query, the dialog or the writing. It
            // resets the cursor and logs the message without showing one to the user.
            try
            {
                DataSet objGroup = new DataSet();
                BOReports BOReports = new BOReports();
                int nReturn = 0;
                // Unlike the report method, this runs the query whatever the report name is.
                nReturn = BOReports.GetCVehicleEventFault(startDate, endDate, strVehicleList, str_rptName, ref objGroup);

                if (nReturn == 0)
                {
                    // Tables[0] is checked for rows, while the processing below names
                    // KT_Vehicle_Event.
                    if (objGroup.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.NoData",Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    else
                    {
                        // The same fault-text lookup and clearing of BO, EO and PO ids as in the
                        // report method, applied to this dataset before export.
                        int count = objGroup.Tables["KT_Vehicle_Event"].Rows.Count;
                        for (int i = 0; i < count; i++)
                        {
                            objGroup.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_TYPE"] = Kiscan.Common.ResourceHandler.GetValue("TCO.IDS_FAULTS" + objGroup.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_ID"], Globals.GetInstance().Culture);
                            if (objGroup.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_ID"].ToString().Equals("BO") || objGroup.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_ID"].ToString().Equals("EO") || objGroup.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_ID"].ToString().Equals("PO"))
                                objGroup.Tables["KT_Vehicle_Event"].Rows[i]["KF_FAULT_ID"] = "";

                        }                        
                        SaveFileDialog fileDialog = new SaveFileDialog();
                        fileDialog.InitialDirectory = strName;
                        fileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                        fileDialog.FilterIndex = 1;
                        fileDialog.RestoreDirectory = true;

                        if (fileDialog.ShowDialog() == DialogResult.OK)
                        {
                           
                            Cursor.Current = Cursors.WaitCursor;

                            int n11 = fileDialog.FilterIndex;

                            // The .csv filter forces a comma, otherwise the caller's strField is
                            // kept.
                            if (n11 == 2)
                            {
                                strField = ",";

                            }

                            StreamWriter  csvFile = null;
                            try
                            {
                                // Overwrites any existing file as UTF-8. An open failure resets
                                // the cursor, logs, shows the file-open message and returns.
                                csvFile = new StreamWriter(fileDialog.FileName, false, Encoding.UTF8);
                            }
                            catch (Exception ex)
                            {
                              
                                Cursor.Current = Cursors.Default;
                                Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                                objLog.Log("Error: " + ex.Message, "DailyVehActPCSV", "UICVehicleReports.cs");

                                MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                                
                            }




                            // Header lines come first, with the report name and selected type.
                            BOReports.WriteCSVHeadersVehicle(strField, str_rptName, m_strSelectedType, ref csvFile);

                            int rowCount = objGroup.Tables["KT_Vehicle_Event"].Rows.Count;
                            int columnCount = objGroup.Tables["KT_Vehicle_Event"].Columns.Count;
                            string strReportsCSVData = null;
                            object objValueTime = null;

                            for (int i = 0; i < rowCount; i++)
                            {
                                // The loop stops at columnCount - 1, so the last column is never
                                // written. Column 6 is a duration in seconds. Columns 7 and 8 are
                                // merged into one field. Columns above 10 are skipped. Every other
                                // column is written trimmed.
                                for (int j = 0; j < (columnCount -1); j++)
                                {
                                    if (j == 6)
                                    {
                                        strReportsCSVData = null;

                                        // Equals(0) on a boxed value matches only a boxed Int32
                                        // zero, so this test catches zero when the column holds
                                        // Int32 values.
                                        objValueTime = objGroup.Tables["KT_Vehicle_Event"].Rows[i][j];
                                        // A duration of exactly zero, or none, is written as an
                                        // empty field rather than 00:00:00.
                                        if (objValueTime.Equals(0) || objValueTime == System.DBNull.Value)
                                        {
                                            strReportsCSVData = "";
                                            csvFile.Write(strReportsCSVData);
                                            csvFile.Write(strField);
                                        }
                                        else if (objValueTime != System.DBNull.Value)
                                        {
                                            int iHour = 0, iMinute = 0;
                                            int iHourRemainder = 0, iMinuteRemainder = 0;


                                            // Worked example: 3725 s gives hour 3725 / 3600 = 1,
                                            // remainder 125, minute 125 / 60 = 2, second 125 % 60
                                            // = 5. After padding it becomes "01:02:05".
                                            iHour = Convert.ToInt32(objGroup.Tables["KT_Vehicle_Event"].Rows[i][j]) / HOURS_TO_SECONDS;
                                            iHourRemainder = Convert.ToInt32(objGroup.Tables["KT_Vehicle_Event"].Rows[i][j]) % HOURS_TO_SECONDS;

                                            iMinute = System.Convert.ToInt32(iHourRemainder) / MINUTES_TO_SECONDS;
                                            iMinuteRemainder = System.Convert.ToInt32(iHourRemainder) % MINUTES_TO_SECONDS;

                                            string strHour, strMinute, strSecond;
                                            strHour = System.Convert.ToString(iHour);
                                            strMinute = System.Convert.ToString(iMinute);
                                            strSecond = System.Convert.ToString(iMinuteRemainder);

                                            // Each part is padded to two digits, and hours of 10
                                            // or more are left as they are. So 36000 s gives
                                            // "10:00:00" and 360000 s gives "100:00:00".
                                            if ((strHour.Length == 1) || (strHour.Length == 0))
                                            {
                                                strHour = "0" + strHour;
                                            }
                                            if ((strMinute.Length == 1))
                                            {
                                                strMinute = "0" + strMinute;
                                            }
                                            if ((strSecond.Length == 1))
                                            {
                                                strSecond = "0" + strSecond;
                                            }


                                            strReportsCSVData = strHour.ToString() + ':' + strMinute.ToString() + ":" + strSecond.ToString();

                                            csvFile.Write(strReportsCSVData);
                                            csvFile.Write(strField);

                                        }
                                    }

                                    else if (j == 7)
                                    {

                                        // Columns 7 and 8 become one field. With a comma separator
                                        // they are joined by a space so the field does not split;
                                        // otherwise they are joined by a comma. j is advanced
                                        // inside the loop, so column 8 is not visited again.
                                        if (strField == ",")
                                        {
                                            string strTempReportsCSVData;
                                            strReportsCSVData = objGroup.Tables["KT_Vehicle_Event"].Rows[i][j].ToString();
                                            j = j + 1;
                                            strTempReportsCSVData = objGroup.Tables["KT_Vehicle_Event"].Rows[i][j].ToString();
                                            strReportsCSVData = strReportsCSVData + ' ' + strTempReportsCSVData;

                                            csvFile.Write(strReportsCSVData);
                                            csvFile.Write(strField);
                                        }
                                        else
                                        {
                                            string strTempReportsCSVData;
                                            strReportsCSVData = objGroup.Tables["KT_Vehicle_Event"].Rows[i][j].ToString();
                                            j = j + 1;
                                            strTempReportsCSVData = objGroup.Tables["KT_Vehicle_Event"].Rows[i][j].ToString();
                                            strReportsCSVData = strReportsCSVData + ',' + strTempReportsCSVData;

                                            csvFile.Write(strReportsCSVData);
                                            csvFile.Write(strField);
                                        }
                                    }
                                    else if (j > 10)
                                    {
                                        // Columns past 10 write nothing, not even a separator.
                                        continue;
                                    }
                                    else
                                    {
                                        strReportsCSVData = null;

                                        strReportsCSVData = objGroup.Tables["KT_Vehicle_Event"].Rows[i][j].ToString();
                                        // Other values are trimmed of surrounding whitespace
                                        // before writing.
                                        strReportsCSVData = strReportsCSVData.Trim();

                                        csvFile.Write(strReportsCSVData);
                                        csvFile.Write(strField);
                                    }
                                }

                                // Ends the row. Each line finishes with a trailing separator after
                                // its last written field.
                                csvFile.WriteLine();
                            }

                            // Closed only on the normal path, after all rows are written.
                            csvFile.Close();

                            Cursor.Current = Cursors.Default;

                            MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                         }

                    }
                }

                else
                {

                    Cursor.Current = Cursors.Default;
                    // A non-zero query result shows the VehicleReports.DataBase message without
                    // logging.
                    MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.DataBase", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    
                }
            }
            catch (Exception ex)
            {
         
                Cursor.Current = Cursors.Default;
                Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                // Any exception caught by the outer try ends up here and is only logged.
                objLog.Log("Error:" + ex.Message, "m_cmdGenerateCSV_Click", "UICVehicleReports.cs");
            }
            
        }

        #endregion

        #region Daily Vehicle Speed Profile

        /// <summary>
        /// To generate Daily Vehicle Speed Profile Report
        /// </summary>
        /// <param name="strStDate">start date</param>
        /// <param name="strEdDate">end date</param>
        /// <param name="rptType">report type R,A,S</param>
        /// <param name="rptName">report name</param>
        /// <param name="strVehRegCode">vehicle cutoff period</param>
        /// <param name="strSiteGroup">Site/vehicle Group</param>
        /// <param name="strSiteName">Site name / Group Name</param>
        /// <param name="iSiteCode">site id</param>
        /// <param name="bSelectInd">true/false</param>
        public int DailyVehicleSpeedProfile(string strStDate, string strEdDate, string rptType, string rptName, string[] strVehRegCode, string strSiteGroup, string strSiteName, int iSiteCode, bool bSelectInd, ref BribeRix.RptDailyVehicleSpeedProfile rpt)
        {

            // Stores the VDSP2 help topic id in Globals before the query runs.
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VDSP2"]);  
            BOReports BOReports = new BOReports();
            int nResult = 0;

            // Typed dsVehSpeedProfile instance filled through the ref parameter.
            DataSet dsGroup = new dsVehSpeedProfile();

            // The site code goes to the query as an int, followed by the selection flag.
            nResult = BOReports.GetDailyVehicleSpeedProfile(strStDate, strEdDate, rptType, strVehRegCode, strSiteGroup, iSiteCode, bSelectInd, ref dsGroup);

            // The main row count is read before nResult is checked.
            int nCount = dsGroup.Tables["KT_SPEED_PROFILE"].Rows.Count;


            if (nResult == 0)
            {
                // 300 is returned only when both the profile table and the
                // KT_SPEED_PROFILE_MISS1NG table are empty.
                if (nCount == 0 && dsGroup.Tables["KT_SPEED_PROFILE_MISS1NG"].Rows.Count == 0)
                {
                    return 300;
                }

                else
                {
                    string strStatusFlag = null;

                    // rptType is matched against the same three localized VR values as in the
                    // daily speed protocol. If none match, StatusFlag becomes ''.
                    if (rptType.Equals(Kiscan.Common.ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture)))
                    {
                        strStatusFlag = (Kiscan.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct", Globals.GetInstance().Culture));
                    }
                    else if (rptType.Equals(Kiscan.Common.ResourceHandler.GetValue("DateOfChartVR.True", Globals.GetInstance().Culture)))
                    {
                        strStatusFlag = (Kiscan.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt", Globals.GetInstance().Culture));
                    }
                    else if (rptType.Equals(Kiscan.Common.ResourceHandler.GetValue("ReadingDateVR.True", Globals.GetInstance().Culture)))
                    {
                        strStatusFlag = (Kiscan.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt", Globals.GetInstance().Culture));
                    }
                    
                    // The main report is bound to the profile rows, and the subreport named here
                    // to the missing-data rows.
                    rpt.SetDataSource(dsGroup.Tables["KT_SPEED_PROFILE"]);
                    rpt.OpenSubreport("RPTVehSpeedProfileMisssing").SetDataSource(dsGroup.Tables["KT_SPEED_PROFILE_MISS1NG"]);

                    // Login name for AnalysedBy and account description for the company line, each
                    // with quotes doubled for the formula literals.
                    string strAnalysedBy = (Globals.GetInstance().UserName).Replace("'", "''");
                    string userdriv = (Globals.GetInstance().AccountDesc).Replace("'", "''");

                    string strDateRange = Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom", Globals.GetInstance().Culture) + " " + strStDate + " " + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + strEdDate;
                    string driverC = Kiscan.Common.ResourceHandler.CrystalGetValue("VRProfile.DriverCard", Globals.GetInstance().Culture);
                    rpt.SummaryInfo.ReportTitle = Kiscan.Common.ResourceHandler.GetValue("VSProfile.Heading", Globals.GetInstance().Culture);
                    rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + "' + ' ' + '" + userdriv + "'";
                    rpt.DataDefinition.FormulaFields["From"].Text = "'" + strDateRange + "'";
                    // Only "S" and "V" set the Site formula. Other values keep the template's
                    // formula.
                    if (strSiteGroup == "S")
                    {
                        rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture) + "' + ' ' +'" + strSiteName + "'";
                    }
                    else if (strSiteGroup == "V")
                    {
                        rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture) + "' + ' ' +'" + strSiteName + "'";
                    }
                    rpt.DataDefinition.FormulaFields["RegistrationNumber"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.RegistrationNumber", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["VehicleCode"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.VehicleCode", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["DriverName"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.DriverName", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["DriverCode"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.DriverCode", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["StartTime"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.StartTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["EndDate"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.EndTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + "' + ' ' + '" + strAnalysedBy + "'";
                    rpt.DataDefinition.FormulaFields["Date"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DMRC.ReportDate", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["AuthorSpeed"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DSP.VehicleAuthor", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["StatusFlag"].Text = "'" + strStatusFlag + "'";
                    rpt.DataDefinition.FormulaFields["Page"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Of"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Minutes"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("RPMProfile.Minutes", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["SpeedBlocks"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("SpeedProfile.SpeedBlocks", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["DriverC"].Text = "'" + driverC + "'";


                    rpt.DataDefinition.FormulaFields["Rdate"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";

                    // The missing-row count decides which captions the subreport gets below.
                    int nMissingCnt = dsGroup.Tables["KT_SPEED_PROFILE_MISS1NG"].Rows.Count;

                    // The subreport has its own formulas, so the period and site text are set on
                    // it separately.
                    rpt.OpenSubreport("RPTVehSpeedProfileMisssing").DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + strDateRange + "'";
                    if (strSiteGroup == "S")
                    {
                        rpt.OpenSubreport("RPTVehSpeedProfileMisssing").DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture) + "' +' '+ '" + strSiteName + "'";
                    }
                    else if (strSiteGroup == "V")
                    {
                        rpt.OpenSubreport("RPTVehSpeedProfileMisssing").DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture) + "' + ' ' + '" + strSiteName + "'";
                    }

                    // With missing rows the subreport gets its column captions. With none, the
                    // next block sets only the NoSpeed text. The two conditions are exact
                    // opposites.
                    if (nMissingCnt != 0)
                    {

                        rpt.OpenSubreport("RPTVehSpeedProfileMisssing").DataDefinition.FormulaFields["VehicleReg"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.VehRegCSV", Globals.GetInstance().Culture) + "'";
                        rpt.OpenSubreport("RPTVehSpeedProfileMisssing").DataDefinition.FormulaFields["VehicleCode"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.VehicleCodeSub", Globals.GetInstance().Culture) + "'";
                        rpt.OpenSubreport("RPTVehSpeedProfileMisssing").DataDefinition.FormulaFields["NoRecord"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.NoSpeedLabel", Globals.GetInstance().Culture) + "'";
                    }

                    if (nMissingCnt.Equals(0))
                    {
                        rpt.OpenSubreport("RPTVehSpeedProfileMisssing").DataDefinition.FormulaFields["NoSpeed"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.Label", Globals.GetInstance().Culture) + "'";
                    }

                    // SelectionType is a numeric formula, 1 or 0, that mirrors bSelectInd.
                    if (bSelectInd == true)
                    {
                        rpt.DataDefinition.FormulaFields["SelectionType"].Text = "1";
                    }
                    else
                    {
                        rpt.DataDefinition.FormulaFields["SelectionType"].Text = "0";
                    }

                    return 0;
                }
            }
            else
            {
                // Failure is logged without a message box, and -1 is returned.
                Kiscan.Common.Logger.GetInstance().Log("Query For Detailed Vehicle Speed Profile Failed", "DailyVehicleSpeedProfile", "UIDriverReportsModule.cs");
                return -1;

            }
        }

        #endregion

        #region Daily Vehicle RPM Profile

        /// <summary>
        /// To generate Daily Vehicle RPM Profile Report
        /// </summary>
        /// <param name="strStDate">start date</param>
        /// <param name="strEdDate">end date</param>
        /// <param name="rptType">report type R,A,S</param>
        /// <param name="rptName">report type</param>
        /// <param name="strVehRegCode">vehicle cutoff period</param>
        /// <param name="strSiteGroup">Site/vehicle Group</param>
        /// <param name="strSiteName">Site name/ Group name</param>
        /// <param name="iSiteCode">site id</param>
        /// <param name="bSelectInd">true/false</param>
        public int DailyVehicleRPMProfile(string strStDate, string strEdDate, string rptType, string rptName, string[] strVehRegCode, string strSiteGroup, string strSiteName, int iSiteCode, bool bSelectInd, ref BribeRix.RptDailyVehicleRPMProfile rpt)    
        {
            // Stores the VDRP2 help topic id in Globals before the query runs.
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["VDRP2"]
);
            BOReports BOReports = new BOReports();
            int nResult = 0;

            DataSet dsGroup = new dsVehRPMProfile();


            // The selection flag comes before the site group and site code in this query's
            // argument list.
            nResult = BOReports.GetDailyVehicleRPMProfile(strStDate, strEdDate, rptType, strVehRegCode, bSelectInd, strSiteGroup, iSiteCode, ref dsGroup);


            if (nResult == 0)
            {
                // 300 is returned only when both the RPM profile table and its missing-data table
                // are empty.
                if (dsGroup.Tables["KT_RPM_PROFILE"].Rows.Count == 0 && dsGroup.Tables["KT_RPM_PROFILE_MISS1NG"].Rows.Count == 0)
                {
                    return 300;
                }
                else
                {
                    string strStatusFlag = null;

                    // Same three-way match on localized VR values as the speed profile. An
                    // unmatched rptType gives an empty StatusFlag.
                    if (rptType.Equals(Kiscan.Common.ResourceHandler.GetValue("ActivityDateVR.True", Globals.GetInstance().Culture)))
                    {
                        strStatusFlag = (Kiscan.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct",Globals.GetInstance().Culture));
                    }
                    else if (rptType.Equals(Kiscan.Common.ResourceHandler.GetValue("DateOfChartVR.True", Globals.GetInstance().Culture)))
                    {
                        strStatusFlag = (Kiscan.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt", Globals.GetInstance().Culture));
                    }
                    else if (rptType.Equals(Kiscan.Common.ResourceHandler.GetValue("ReadingDateVR.True", Globals.GetInstance().Culture)))
                    {
                        strStatusFlag = (Kiscan.Common.ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt", Globals.GetInstance().Culture));
                    }
                    

                    // The main report is bound to the RPM rows, and the subreport named here to
                    // the missing-data rows.
                    rpt.SetDataSource(dsGroup.Tables["KT_RPM_PROFILE"]);
                    rpt.OpenSubreport("RPTVehRPMProfileMisssing").SetDataSource(dsGroup.Tables["KT_RPM_PROFILE_MISS1NG"]);

                    string strAnalysedBy = (Globals.GetInstance().UserName).Replace("'", "''");
                    string userdriv = (Globals.GetInstance().AccountDesc).Replace("'", "''");
                    string strDateRange = Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom", Globals.GetInstance().Culture) + " " + strStDate + " " + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + strEdDate;
                    string driverC = Kiscan.Common.ResourceHandler.CrystalGetValue("VRProfile.DriverCard", Globals.GetInstance().Culture);
                    rpt.SummaryInfo.ReportTitle = Kiscan.Common.ResourceHandler.GetValue("VRProfile.Heading", Globals.GetInstance().Culture);
                    rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + "' +' '+ '" + userdriv + "'";
                    rpt.DataDefinition.FormulaFields["From"].Text = "'" + strDateRange + "'";
                    if (strSiteGroup == "S")
                    {
                        rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture) + "' + ' ' + '" + strSiteName + "'";
                    }
                    else if (strSiteGroup == "V")
                    {
                        rpt.DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture) + "' + ' '+ '" + strSiteName + "'";
                    }
                    rpt.DataDefinition.FormulaFields["RegistrationNumber"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.RegistrationNumber", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["VehicleCode"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.VehicleCode", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["DriverName"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.DriverName", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["DriverCode"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.DriverCode", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["StartTime"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.StartTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["EndDate"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.EndTime", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + "' + ' '+ '" + strAnalysedBy + "'";
                    rpt.DataDefinition.FormulaFields["Date"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("DMRC.ReportDate", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Page"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Of"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";
                    // The idle, green-band and over-revving captions are specific to this report.
                    rpt.DataDefinition.FormulaFields["Idle"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VRProfile.Idle", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["GreenB"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.GreenBand", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["OverR"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.overrewing", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["StatusFlag"].Text = "'" + strStatusFlag + "'";
                    rpt.DataDefinition.FormulaFields["Rdate"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["DriverC"].Text = "'" + driverC + "'";
                    rpt.DataDefinition.FormulaFields["Minutes"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("RPMProfile.Minutes", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["RPMBlocks"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("RPMProfile.RPMBlocks", Globals.GetInstance().Culture) + "'";

                    // The missing-row count picks between the caption block and the NoSpeed text
                    // below.
                    int nMissingCnt = dsGroup.Tables["KT_RPM_PROFILE_MISS1NG"].Rows.Count;

                    rpt.OpenSubreport("RPTVehRPMProfileMisssing").DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + strDateRange + "'";
                    if (strSiteGroup == "S")
                    {
                        rpt.OpenSubreport("RPTVehRPMProfileMisssing").DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture) + "' + ' '+'" + strSiteName + "'";
                    }
                    else if (strSiteGroup == "V")
                    {
                        rpt.OpenSubreport("RPTVehRPMProfileMisssing").DataDefinition.FormulaFields["Site"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture) + "' + ' '+ '" + strSiteName + "'";
                    }

                    if (nMissingCnt != 0)
                    {
                        rpt.OpenSubreport("RPTVehRPMProfileMisssing").DataDefinition.FormulaFields["VehicleReg"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.VehRegCSV", Globals.GetInstance().Culture) + "'";
                        rpt.OpenSubreport("RPTVehRPMProfileMisssing").DataDefinition.FormulaFields["VehicleCode"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.VehicleCodeSub", Globals.GetInstance().Culture) + "'";
                        // Only this report passes the site name on its own into a SiteName
                        // formula, and only when missing rows exist. Like the other Site formulas,
                        // the name is inserted as passed.
                        rpt.OpenSubreport("RPTVehRPMProfileMisssing").DataDefinition.FormulaFields["SiteName"].Text = "'" + strSiteName + "'";
                        rpt.OpenSubreport("RPTVehRPMProfileMisssing").DataDefinition.FormulaFields["NoRecord"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.NoRPMLabel", Globals.GetInstance().Culture) + "'";

                    }

                    if (nMissingCnt.Equals(0))
                    {
                        // With no missing rows, the NoSpeed formula gets the VSP.RPM text.
                        rpt.OpenSubreport("RPTVehRPMProfileMisssing").DataDefinition.FormulaFields["NoSpeed"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("VSP.RPM", Globals.GetInstance().Culture) + "'";
                    }

                    // SelectionType is a numeric formula, 1 or 0, that mirrors bSelectInd.
                    if (bSelectInd == true)
                    {
                        rpt.DataDefinition.FormulaFields["SelectionType"].Text = "1";
                    }
                    else
                    {
                        rpt.DataDefinition.FormulaFields["SelectionType"].Text = "0";
                    }

                    return 0;
                }
            }
            else
            {
                // Failure is logged without a message box, and -1 is returned.
                Kiscan.Common.Logger.GetInstance().Log("Query For Detailed Vehicle RPM Profile Failed", "DailyVehicleRPMProfile", "UIDriverReportsModule.cs");
                return -1;

            }
        }

        #endregion

        #region void DailyVehicleRPMProfileCSV(string strStDate, string strEdDate, string rptType, string[] strVehRegCode, string strSiteGroup, string m_iSiteID, string strName, string strField, string m_strEvaluationMonthDate, string m_strTypeOfReport, bool bSelectInd)


        /// <summary>
        /// To result Daily Vehicle RPM Profile Report to CSV
        /// </summary>
        /// <param name="strStDate">start date</param>
        /// <param name="strEdDate">end date</param>
        /// <param name="rptType">report type R,A,S</param>
        /// <param name="strVehRegCode">vehicle cutoff period</param>
        /// <param name="strSiteGroup">Site/vehicle Group</param>
        /// <param name="m_iSiteID">site id</param>
        /// <param name="strName">file name</param>
        /// <param name="strField">file seperator</param>
        /// <param name="m_strEvaluationMonthDate">Evaluation Month Date</param>
        /// <param name="m_strTypeOfReport">Report Type</param>
        /// <param name="bSelectInd">true/false</param>
        public void DailyVehicleRPMProfileCSV(string strStDate, string strEdDate, string rptType, string[] strVehRegCode, string strSiteGroup, string m_iSiteID, string strName, string strField, string m_strEvaluationMonthDate, string m_strTypeOfReport, bool bSelectInd)  
        {

            BOReports BOReports = new BOReports();
            DataSet dsgroup = new DataSet();
            
            // The site id string is converted with Convert.ToInt32, which throws for text that is
            // not numeric. The flag and site group are passed in the same order as in the report
            // method.
            int nReturn = BOReports.GetDailyVehicleRPMProfile(strStDate, strEdDate, rptType, strVehRegCode, bSelectInd, strSiteGroup,Convert.ToInt32(m_iSiteID) ,ref  dsgroup);

            if (nReturn == 0)
            {
                // Same empty-data rules as the speed protocol export. With profile rows the export
                // proceeds. With none, it stops when bSelectInd is true, or when the missing-data
                // table is also empty.
                if (dsgroup.Tables["KT_RPM_PROFILE"].Rows.Count == 0)
                {
                    if (bSelectInd == true)
                    {
                     
                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                        
                    }

                    if (dsgroup.Tables["KT_RPM_PROFILE_MISS1NG"].Rows.Count == 0)
                    {
                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;

                    }
                }


                // FilterIndex 1 is the *.txt entry and 2 the *.csv entry. RestoreDirectory puts
                // the current directory back after the dialog.
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.InitialDirectory = strName;
                fileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";

                fileDialog.FilterIndex = 1;
                fileDialog.RestoreDirectory = true;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    int n11 = fileDialog.FilterIndex;

                    // The .csv filter forces a comma, otherwise the caller's strField is kept.
                    if (n11 == 2)
                    {
                        strField = ",";

                    }


                    StreamWriter csvFile = null;
                    try
                    {
                        // Overwrites any existing file as UTF-8. An open failure resets the
                        // cursor, logs, shows the file-open message and returns.
                        csvFile = new StreamWriter(fileDialog.FileName, false, Encoding.UTF8);
                    }
                    catch (Exception ex)
                    {
                        Cursor.Current = Cursors.Default;
                        Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                        objLog.Log("Error: " + ex.Message, "VehListCSV", "UICVehicleReports.cs");

                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;

                    }

                    // Header lines use rptType as the type argument.
                    BOReports.WriteCSVHeadersVehicle(strField, m_strTypeOfReport, rptType, ref csvFile);
                            
                    // BOReports writes the RPM rows, guided by bSelectInd. 0 brings the success
                    // message, and anything else is only logged.
                    int nReturn1 = BOReports.GenerateVehRPMProfileCSV(strField, bSelectInd, ref csvFile, ref dsgroup);

                    if (nReturn1 == 0)
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {

                        Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                        objLog.Log("Error in writing CSV", "GenerateVehRPMProfileCSV", "UICVehicleReports.cs");

                    }

                    // The file is closed whatever the row writer returned, and the cursor is reset
                    // right after.
                    csvFile.Close();

                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                Cursor.Current = Cursors.Default;
                Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                objLog.Log("Query for Vehicle List Report Failed", "DailyVehicleRPMProfileCSV", "UICVehicleReports.cs");
                // The message text comes from ErrorHandler, keyed by the query's return code.
                MessageBox.Show(Kiscan.Common.ErrorHandler.GetErrorMessage(nReturn, Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        /// <summary>
        /// Exports the daily speed profile to a delimited file. It follows the same steps as the
        /// RPM profile export: query, empty checks that depend on bSelectInd, save dialog, header
        /// lines, then a BOReports row generator.
        /// </summary>
        public void DailyVehicleSpeedProfileCSV(string strStDate, string strEdDate,  string rptType, string[] strVehRegCode, string strSiteGroup, string m_iSiteID, string strName, string strField, string m_strEvaluationMonthDate, string m_strTypeOfReport, bool bSelectInd)
        {

            BOReports BOReports = new BOReports();
            DataSet dsgroup = new DataSet();
         
              // The site id string is converted with Convert.ToInt32, which throws for text that
              // is not numeric.
              int nReturn = BOReports.GetDailyVehicleSpeedProfile(strStDate, strEdDate,  rptType, strVehRegCode, strSiteGroup, Convert.ToInt32(m_iSiteID), bSelectInd,ref  dsgroup);

            if (nReturn == 0)
            {
                // With profile rows the export proceeds. With none, it stops when bSelectInd is
                // true, or when KT_SPEED_PROFILE_MISS1NG is also empty.
                if (dsgroup.Tables["KT_SPEED_PROFILE"].Rows.Count == 0)
                {
                    if (bSelectInd == true)
                    {
                      
                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.NoData",Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                        
                    }

                    if (dsgroup.Tables["KT_SPEED_PROFILE_MISS1NG"].Rows.Count == 0)
                    {
                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;

                    }
                }


                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.InitialDirectory = strName;
                fileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";

                fileDialog.FilterIndex = 1;
                fileDialog.RestoreDirectory = true;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    // This export sets the default cursor here, where the others switch to the
                    // wait cursor.
                    Cursor.Current = Cursors.Default;


                    int n11 = fileDialog.FilterIndex;

                    // The .csv filter forces a comma, otherwise the caller's strField is kept.
                    if (n11 == 2)
                    {
                        strField = ",";

                    }


                    StreamWriter csvFile = null;
                    try
                    {
                        // Overwrites any existing file as UTF-8. An open failure is logged and
                        // reported, and nothing is written.
                        csvFile = new StreamWriter(fileDialog.FileName, false, Encoding.UTF8);
                    }
                    catch (Exception ex)
                    {
                        Cursor.Current = Cursors.Default;
                        Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                        objLog.Log("Error: " + ex.Message, "VehListCSV", "UICVehicleReports.cs");

                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;

                    }

                    BOReports.WriteCSVHeadersVehicle(strField, m_strTypeOfReport, rptType, ref csvFile);

                    // BOReports writes the speed profile rows, guided by bSelectInd. A non-zero
                    // result is only logged.
                    int nReturn1 = BOReports.GenerateVehSpeedProfileCSV(strField, bSelectInd, ref csvFile, ref dsgroup);


                    if (nReturn1 == 0)
                    {
                        Cursor.Current = Cursors.Default;

                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.CSVGenerated",Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    else
                    {
                        Cursor.Current = Cursors.Default;

                        Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                        objLog.Log("Error in writing CSV", "GenerateVehSpeedProfileCSV", "UICVehicleReports.cs");

                    }



                    // The file is closed whatever the row writer returned.
                    csvFile.Close();
                    Cursor.Current = Cursors.Default;

                }
            }

            else
            {
                Cursor.Current = Cursors.Default;
                Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                objLog.Log("Query for Vehicle List Report Failed", "DailyVehicleSpeedProfileCSV", "UICVehicleReports.cs");
                // The message text comes from ErrorHandler, keyed by the query's return code.
                MessageBox.Show(Kiscan.Common.ErrorHandler.GetErrorMessage(nReturn, Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Sets the form's base scale, client size and name.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "UIVehicleReportsModule";
        }
        #region Vehicle Driver Activity

        /// <summary>
        /// To generate  Vehilce Driver Activity Report
        /// </summary>
        /// <param name="strStDate">start date</param>
        /// <param name="strEdDate">end date</param>
        /// <param name="strSiteName">Site name/ group name</param>
        /// <param name="strSiteGroup">Site/Group</param>
        /// <param name="strVehRegCode">Vehicle cutoff period</param>
        public int VehicleDriverActivity(string strStDate, string strEdDate,string[] strVehRegCode ,string strSiteGroup, string strSiteName, BribeRix.RptVehicleActivityList rpt)
        {
            // Typed dsVDActivity instance. The query fills its dtVDActivity table through the ref
            // parameter.
            DataSet objGroup = new dsVDActivity(); 
            // The site-or-group type is passed to the query and also picks the labels below.
            string strType = strSiteGroup;

            BOReports BOReports = new BOReports();
            int nReturn = BOReports.GetCVehicleDriverActivity(strVehRegCode, strStDate, strEdDate, strType, ref objGroup);


            if (nReturn == 0)
            {
                // An empty dtVDActivity returns 300.
                if (objGroup.Tables["dtVDActivity"].Rows.Count == 0)
                {
                    return 300;
                }
                else
                {
                    // The title is set, then the report is bound to the activity rows.
                    rpt.SummaryInfo.ReportTitle = Kiscan.Common.ResourceHandler.GetValue("VDAC.heading", Globals.GetInstance().Culture);
                    rpt.SetDataSource(objGroup.Tables["dtVDActivity"]);

                    string strChartStDate = Kiscan.Common.ResourceHandler.CrystalGetValue("VAHP.Date", Globals.GetInstance().Culture);
                   
                    string strSite, strAssignedSiteGroup;

                    // "S" selects the site label. Every other value selects the group label.
                    if (strType == "S")
                    {
                        strSite = Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture);
                        strAssignedSiteGroup = Kiscan.Common.ResourceHandler.CrystalGetValue("VL.AssignedSite", Globals.GetInstance().Culture);
                    }
                    else
                    {
                        strSite = Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture);
                        strAssignedSiteGroup = Kiscan.Common.ResourceHandler.CrystalGetValue("VL.AssignedGroup", Globals.GetInstance().Culture);
                    }


                    string csCode = Kiscan.Common.ResourceHandler.CrystalGetValue("DVAP.VehicleCode", Globals.GetInstance().Culture);
                    string strRegNo = Kiscan.Common.ResourceHandler.CrystalGetValue("DVAP.RegistrationNo", Globals.GetInstance().Culture);
                    string strRegDate = Kiscan.Common.ResourceHandler.CrystalGetValue("VL.RegistrationDate", Globals.GetInstance().Culture);
                    string strFrameType = Kiscan.Common.ResourceHandler.CrystalGetValue("VL.Make", Globals.GetInstance().Culture);
                    string strVehicleType = Kiscan.Common.ResourceHandler.CrystalGetValue("VL.Type", Globals.GetInstance().Culture);
                    string strVIN = Kiscan.Common.ResourceHandler.CrystalGetValue("VL.VIN", Globals.GetInstance().Culture);
                    string strSupplier = Kiscan.Common.ResourceHandler.CrystalGetValue("VL.TransportType", Globals.GetInstance().Culture);
                    string strDriver = Kiscan.Common.ResourceHandler.CrystalGetValue("MainWindow.Driver", Globals.GetInstance().Culture);
                    string strDistance = Kiscan.Common.ResourceHandler.CrystalGetValue("Setting.Distance", Globals.GetInstance().Culture);
                    string strFinishLocation = Kiscan.Common.ResourceHandler.CrystalGetValue("DTCS.FinishLocation", Globals.GetInstance().Culture);
                    string strComments = Kiscan.Common.ResourceHandler.CrystalGetValue("DTCS.Comments", Globals.GetInstance().Culture);
                    string strShift = Kiscan.Common.ResourceHandler.CrystalGetValue("VDAC.Shift", Globals.GetInstance().Culture);
                    string strDrivingTime = Kiscan.Common.ResourceHandler.CrystalGetValue("VDAC.DrivingTime", Globals.GetInstance().Culture);
                    string strStart = Kiscan.Common.ResourceHandler.CrystalGetValue("VDAC.Start", Globals.GetInstance().Culture);
                    string strTotal = Kiscan.Common.ResourceHandler.CrystalGetValue("VDAC.Total", Globals.GetInstance().Culture);
                    string companyName= Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture);
                    string analysedBy = Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture);
                    string strAnalysedBy = (Globals.GetInstance().UserName).Replace("'", "''");
                    string userName = (Globals.GetInstance().AccountDesc).Replace("'", "''");
                    string strDateRange = Kiscan.Common.ResourceHandler.CrystalGetValue("DVAP.PERIODFROM", Globals.GetInstance().Culture);

                    
                    // Every caption formula here is a single literal built from the localized
                    // strings read above.
                    rpt.DataDefinition.FormulaFields["Date"].Text = "'" + strChartStDate + "'";
                    // Label and site name are joined inside a single literal; the callers pass the
                    // site name with its quotes already doubled.
                    rpt.DataDefinition.FormulaFields["Site"].Text = "'" + strSite + " " + strSiteName + "'";
                    rpt.DataDefinition.FormulaFields["VehicleCode"].Text = "'" + csCode + "'";
                    rpt.DataDefinition.FormulaFields["Registration"].Text = "'" + strRegNo + "'";
                    rpt.DataDefinition.FormulaFields["Driver"].Text = "'" + strDriver + "'";
                    rpt.DataDefinition.FormulaFields["Distance"].Text = "'" + strDistance + "'";
                    // The formula name contains spaces and a percent sign, and is looked up
                    // exactly as written.
                    rpt.DataDefinition.FormulaFields["Driving % per Shift"].Text = "'" + strDrivingTime + "'";
                    rpt.DataDefinition.FormulaFields["Comments"].Text = "'" + strComments + "'";
                    rpt.DataDefinition.FormulaFields["Start"].Text = "'" + strStart + "'";
                    rpt.DataDefinition.FormulaFields["Shift"].Text = "'" + strShift + "'";
                    rpt.DataDefinition.FormulaFields["Total"].Text = "'" + strTotal + "'";
                    rpt.DataDefinition.FormulaFields["FinishLocation"].Text = "'" + strFinishLocation + "'";
                    // The company label and the account description are joined inside one literal,
                    // and AnalysedBy is built the same way with the login name. Both names had
                    // their quotes doubled above.
                    rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + companyName + " " + userName + "'";
                    rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + analysedBy + " " + strAnalysedBy + "'";
                    rpt.DataDefinition.FormulaFields["Page"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Of"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["ReportDateText"].Text = "'" + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";
                    // The period text places the dates exactly as the caller passed them.
                    string strPeriodFrom = Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom", Globals.GetInstance().Culture) + " " + strStDate + " " + Kiscan.Common.ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + strEdDate;
                    rpt.DataDefinition.FormulaFields["Period"].Text = "'" + strPeriodFrom + "'";
                    // 0 is returned once the report is bound and every caption is set.
                    return 0;
                }
            }
            else
            {
                Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                objLog.Log("Query For Vehicle List Report Failed", "VehicleList", "UICVehicleCrystalReport.cs");
                // Failure is logged without a message box, and -1 is returned.
                return -1;
            }


        }
        /// <summary>
        /// Exports vehicle driver activity to a delimited file. It runs the activity query with an
        /// empty type, asks for a file name, writes the header lines and a blank line, then writes
        /// one line per row with twelve named columns.
        /// </summary>
        public void VehicleDriverActivityCSV(string startDate, string endDate, string strField, string strName, string strVehicleReportType, string rptType, string[] strVehicleList)
        {

            DataSet objGroup = new dsVDActivity();  
            BOReports BOReports = new BOReports();
            int nReturn = 0;

            // An empty string is passed as the site-or-group type.
            nReturn = BOReports.GetCVehicleDriverActivity(strVehicleList, startDate, endDate, "", ref  objGroup);

            if (nReturn == 0)
            {
                // No rows means the cursor is reset and the no-data message is shown before any
                // dialog.
                if (objGroup.Tables["dtVDActivity"].Rows.Count == 0)
                {
                    
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.NoData", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // FilterIndex 1 is the *.txt entry and 2 the *.csv entry. RestoreDirectory puts
                // the current directory back after the dialog.
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.InitialDirectory = strName;
                fileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
                fileDialog.FilterIndex = 1;
                fileDialog.RestoreDirectory = true;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    int n11 = fileDialog.FilterIndex;

                    // The .csv filter forces a comma, otherwise the caller's strField is kept.
                    if (n11 == 2)
                    {
                        strField = ",";

                    }

                    StreamWriter csvFile = null;
                    try
                    {
                        // Overwrites any existing file as UTF-8. An open failure resets the
                        // cursor, logs, shows the file-open message and returns.
                        csvFile = new StreamWriter(fileDialog.FileName, false, Encoding.UTF8);
                    }
                    catch (Exception ex)
                    {
                     
                        Cursor.Current = Cursors.Default;
                        Kiscan.Common.Logger objLog = Kiscan.Common.Logger.GetInstance();
                        objLog.Log("Error: " + ex.Message, "DailyVehActPCSV", "UICVehicleReports.cs");

                        MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                        
                    }


                    // Header lines use the caller's report type name and type.
                    BOReports.WriteCSVHeadersVehicle(strField, strVehicleReportType, rptType, ref csvFile);

                    int rowCount = objGroup.Tables["dtVDActivity"].Rows.Count;
                    string strReportsCSVData = null;
                    // Adds an empty line between the header lines and the data rows.
                    csvFile.WriteLine();
                    

                    // Columns are read by name in a fixed order: site, registration, vehicle id,
                    // chart start date, driver code, code, start time, finish time, distance,
                    // total driving, driving share and finish location. Each value is written as
                    // its string form and followed by the separator, including the last.
                    for (int i = 0; i < rowCount; i++)
                    {
                        strReportsCSVData = objGroup.Tables["dtVDActivity"].Rows[i]["KF_SITE_NAME"].ToString();
                        csvFile.Write(strReportsCSVData);
                        csvFile.Write(strField);

                        strReportsCSVData = objGroup.Tables["dtVDActivity"].Rows[i]["KF_VEH_REG_NO"].ToString();
                        csvFile.Write(strReportsCSVData);
                        csvFile.Write(strField);
                        strReportsCSVData = objGroup.Tables["dtVDActivity"].Rows[i]["KF_VEH_ID_NO"].ToString();
                        csvFile.Write(strReportsCSVData);
                        csvFile.Write(strField);
                        strReportsCSVData = objGroup.Tables["dtVDActivity"].Rows[i]["KF_CHART_ST_Date"].ToString();
                        csvFile.Write(strReportsCSVData);
                        csvFile.Write(strField);
                        strReportsCSVData = objGroup.Tables["dtVDActivity"].Rows[i]["KF_DRV_CODE"].ToString();
                        csvFile.Write(strReportsCSVData);
                        csvFile.Write(strField);
                        strReportsCSVData = objGroup.Tables["dtVDActivity"].Rows[i]["code"].ToString();
                        csvFile.Write(strReportsCSVData);
                        csvFile.Write(strField);
                        strReportsCSVData = objGroup.Tables["dtVDActivity"].Rows[i]["KF_CHART_ST_TM"].ToString();
                        csvFile.Write(strReportsCSVData);
                        csvFile.Write(strField);
                        strReportsCSVData = objGroup.Tables["dtVDActivity"].Rows[i]["KF_CHART_FN_TM"].ToString();
                        csvFile.Write(strReportsCSVData);
                        csvFile.Write(strField);
                        strReportsCSVData = objGroup.Tables["dtVDActivity"].Rows[i]["distance"].ToString();
                        csvFile.Write(strReportsCSVData);
                        csvFile.Write(strField);
                        strReportsCSVData = objGroup.Tables["dtVDActivity"].Rows[i]["KF_TOT_DRIVING"].ToString();
                        csvFile.Write(strReportsCSVData);
                        csvFile.Write(strField);
                        strReportsCSVData = objGroup.Tables["dtVDActivity"].Rows[i]["driveper"].ToString();
                        csvFile.Write(strReportsCSVData);
                        csvFile.Write(strField);

                        strReportsCSVData = objGroup.Tables["dtVDActivity"].Rows[i]["KF_FN_LOC"].ToString();
                        csvFile.Write(strReportsCSVData);
                        csvFile.Write(strField);
                        csvFile.WriteLine();
                    }

                    // The file is closed after the last row, and only then is success reported.
                    csvFile.Close();


                    
                    Cursor.Current = Cursors.Default;
                    
                    MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.CSVGenerated", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
            }
            else
            {
                Cursor.Current = Cursors.Default;
                // A non-zero query result shows the VehicleReports.DataBase message without
                // logging.
                MessageBox.Show(Kiscan.Common.ResourceHandler.GetValue("VehicleReports.DataBase", Globals.GetInstance().Culture), Kiscan.Common.ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }
        #endregion


    }
}
