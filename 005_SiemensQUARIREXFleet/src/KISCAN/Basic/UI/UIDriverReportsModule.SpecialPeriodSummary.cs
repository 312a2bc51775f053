/*
 * Fills a caller-supplied Crystal report with a driver activity summary over up to three
 * configurable special periods. It asks BOReports to fill a typed dataset, and stops with a
 * message when the V_DRIVER_OVERVIEW table is empty; otherwise it binds that table and writes the
 * report's formula fields. Each enabled period gets its name, a time-range caption and a
 * '+'-joined list of the activity kinds it counts, all read from the global Settings. The
 * remaining fields receive localized captions, the title range, the site or group, the company and
 * the user. The integer result tells the caller whether the report is ready (0), had no rows (300)
 * or failed (-1).
 */
#region Using Directives

using System;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Net.Mail;
using System.Net.Mime;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using BribeRix;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// Report form
    /// </summary>
    public partial class UIDriverReportsModule : Form
    {
        /// <summary>
        /// Returns 0 after configuring rpt in place, 300 when the query succeeded but found no
        /// overview rows, and -1 when the business call returns a non-zero code; rpt is only usable
        /// after 0. strRptType must equal one of the localized report-type texts for a status
        /// legend to be set, and strSiteGroup selects the site caption ("S" for site, "D" for
        /// group).
        /// </summary>
        public int DailyDriverActivitySpPeriodSummary(string strStDate, string strEdDate, string[] strDrvList, string strSiteGroup,string strSiteName, string strRptType, ref RptDailyDrvActivitySpPeriodSummary rpt)
        {
            //show driver daily special period summary
            BOReports boDDASP = new BOReports();

            // Status code from the business layer; 0 means the query succeeded and any other value
            // is handled as a failure below.
            int r;

            // A typed dataset is created so the business layer can fill its V_DRIVER_OVERVIEW
            // table; because it is passed by ref, the code below reads whatever the call leaves in
            // the variable.
            DataSet dsDailyDriverActivitySpPeriodSummary = new dsDrvActSpPeriodSummary();

            // Dates, driver list and report type are passed straight to the query, and the
            // returned code decides the branch below.
            r = boDDASP.GetDailyDriverActivitySpPeriodSummary(strStDate, strEdDate, strDrvList,strRptType,ref dsDailyDriverActivitySpPeriodSummary);

            if (r == 0)
            {
                // With no rows, the user sees an information box and the report is left unbound;
                // returning 300 lets the caller tell this case apart from a failure (-1).
                if (dsDailyDriverActivitySpPeriodSummary.Tables["V_DRIVER_OVERVIEW"].Rows.Count == 0)
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Returns before SetDataSource, so rpt receives no data from this call.
                    return 300;
                }
                else
                {
                    // legend stays null when strRptType matches none of the three texts; the
                    // StatusFlag formula then becomes the empty literal ''.
                    string legend = null;

                    // The report type is compared case-sensitively with the localized text for
                    // each type in the current culture, so the caller must pass that resource
                    // text, not its key.
                    if (strRptType.Equals(ResourceHandler.CrystalGetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
                    {
                        legend = ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct", Globals.GetInstance().Culture);

                    }
                    else if (strRptType.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                    {
                        legend = ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt", Globals.GetInstance().Culture);
                    }
                    else if (strRptType.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                    {
                        legend = ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt", Globals.GetInstance().Culture);
                    }

                    // The report is bound to the overview table alone; the formula fields below
                    // only carry captions and values taken from settings.
                    rpt.SetDataSource(dsDailyDriverActivitySpPeriodSummary.Tables["V_DRIVER_OVERVIEW"]);
                    
                    // Time-range texts for the three periods; an empty From value suppresses that
                    // period's range caption further down.
                    string strFrom1 =Globals.GetInstance().Settings["Period1From"].ToString();
                    string strFrom2 = Globals.GetInstance().Settings["Period2From"].ToString();
                    string strTo1 =Globals.GetInstance().Settings["Period1To"].ToString();
                    string strTo2 =Globals.GetInstance().Settings["Period2To"].ToString();
                    string strFrom3 =Globals.GetInstance().Settings["Period3From"].ToString();
                    string strTo3 =Globals.GetInstance().Settings["Period3To"].ToString();    

                    // Each strPn collects the activity kinds counted in period n; it stays null
                    // when the period is off or no kind is selected.
                    string strP1 = null;
                    string strP2 = null;
                    string strP3 = null;
                    string strTitle = null;
                    string strConsortName=null;
                    
                    // Periods 1 and 2 are enabled only when the setting's text is exactly "True";
                    // period 3 below uses Convert.ToBoolean instead.
                    if (Globals.GetInstance().Settings["Period1"].ToString().Equals("True"))
                    {
                        // Crystal string literals are wrapped in single quotes, and doubling any
                        // quote inside the configured name keeps it one literal; for example, a
                        // name It's becomes 'It''s'.
                        rpt.DataDefinition.FormulaFields["Period1"].Text = "'" + Globals.GetInstance().Settings["Period1Val"].ToString().Replace("'","''") + "'";
                        
                        // The four flags are checked in a fixed order (Driving, Active, Passive,
                        // Resting), and each selected label after the first is appended after a
                        // '+'. Driving plus Resting therefore yields <Driving>+<Resting>, and
                        // Active alone yields just <Active>.
                        if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1Driving"]))
                        {
                            strP1 = ResourceHandler.CrystalGetValue("DDASP.Driving", Globals.GetInstance().Culture);
                        }

                        if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1Available"]))
                        {
							if (strP1 != null)
                            strP1 = strP1 + '+' + ResourceHandler.GetValue("DDASP.Active", Globals.GetInstance().Culture);
							else
								strP1 =ResourceHandler.CrystalGetValue("DDASP.Active", Globals.GetInstance().Culture);
                        }

						if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1Passive"]).Equals(true))
                        {
							if (strP1 != null)
                            strP1 = strP1 + '+' + ResourceHandler.GetValue("DDASP.Passive", Globals.GetInstance().Culture);
							else
								strP1 =ResourceHandler.CrystalGetValue("DDASP.Passive", Globals.GetInstance().Culture);
                        } 

						if (Convert.ToBoolean(Globals.GetInstance().Settings["Period1Resting"]).Equals(true))
                        {
							if (strP1 != null)
                            strP1 = strP1 + '+' + ResourceHandler.CrystalGetValue("DDASP.Resting", Globals.GetInstance().Culture);
							else
								strP1 =ResourceHandler.CrystalGetValue("DDASP.Resting", Globals.GetInstance().Culture);							
                        }  

						// With a From time the caption is 'From - To', so From 08:00 and To 12:00
						// give '08:00 - 12:00'; without one the formula text is set to empty.
						if (strFrom1 != null && strFrom1 != "")
						{
							rpt.DataDefinition.FormulaFields["PeriodOneStTm"].Text = "'" + strFrom1 + " - " + strTo1 + "'";
						}
						else if(strFrom1 == null || strFrom1=="")
						{
							rpt.DataDefinition.FormulaFields["PeriodOneStTm"].Text = "";
						}
					}
		 
			
					// Written even when period 1 is off: concatenating a null strP1 gives '', so
					// the field shows an empty string.
					rpt.DataDefinition.FormulaFields["Driving"].Text = "'" + strP1 + "'";
                

					// Period 2 repeats the period 1 steps with its own settings and formula
					// fields.
					if (Globals.GetInstance().Settings["Period2"].ToString().Equals("True"))
                    {
                        rpt.DataDefinition.FormulaFields["Period2"].Text = "'" + Globals.GetInstance().Settings["Period2Val"].ToString().Replace("'","''") + "'";
                                    
					if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2Driving"]))
                    {
						strP2 =ResourceHandler.CrystalGetValue("DDASP.Driving",Globals.GetInstance().Culture);                                            
                    }

                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2Available"]).Equals(true))
                    {    
						if (strP2 != null)
						strP2 = strP2 + '+' + ResourceHandler.CrystalGetValue("DDASP.Active",Globals.GetInstance().Culture);
						else
							strP2 =ResourceHandler.CrystalGetValue("DDASP.Active",Globals.GetInstance().Culture);							
					}

					if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2Passive"]).Equals(true))
                    {    
						if (strP2 != null)
							strP2 = strP2 + '+' + ResourceHandler.CrystalGetValue("DDASP.Passive",Globals.GetInstance().Culture);
						else
							strP2 =ResourceHandler.CrystalGetValue("DDASP.Passive",Globals.GetInstance().Culture);                                               
					} 

					if (Convert.ToBoolean(Globals.GetInstance().Settings["Period2Resting"]).Equals(true))
                    {
						if (strP2 != null)
						strP2 = strP2 + '+' + ResourceHandler.CrystalGetValue("DDASP.Resting",Globals.GetInstance().Culture);
						else
							strP2 =ResourceHandler.CrystalGetValue("DDASP.Resting",Globals.GetInstance().Culture);                                               
					}  
                    

					// Same rule as period 1: a From time gives a 'From - To' caption, and an empty
					// one clears PeriodTwoStTm.
					if (strFrom2 != null && strFrom2 != "")
					{
						rpt.DataDefinition.FormulaFields["PeriodTwoStTm"].Text = "'" + strFrom2 + " - " + strTo2 + "'"; 
					}
					else if(strFrom2 == null || strFrom2=="")
					{
						rpt.DataDefinition.FormulaFields["PeriodTwoStTm"].Text = ""; 
					}
                }

		
				// As with Driving, a null strP2 yields ''.
				rpt.DataDefinition.FormulaFields["Driving2"].Text = "'" + strP2 + "'";

				// Period 3 is enabled through Convert.ToBoolean, which accepts a boolean or the
				// text true/false in any letter case. It then repeats the same steps with its
				// Period3 settings.
				if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3"]).Equals(true))
                {
					rpt.DataDefinition.FormulaFields["Period3"].Text = "'" + Globals.GetInstance().Settings["Period3Val"].ToString().Replace("'","''") + "'";
                            
                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3Driving"]))
                    {
						strP3 = ResourceHandler.CrystalGetValue("DDASP.Driving",Globals.GetInstance().Culture);                                            
                    }

                    if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3Available"]).Equals(true))
                    {   
						if (strP3 != null)
						strP3 = strP3 + '+' + ResourceHandler.CrystalGetValue("DDASP.Active",Globals.GetInstance().Culture);
						else
							strP3 =ResourceHandler.CrystalGetValue("DDASP.Active",Globals.GetInstance().Culture);                                               
					} 

					if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3Passive"]).Equals(true))
                    {  
						if (strP3 != null)
							strP3 = strP3 + '+' + ResourceHandler.CrystalGetValue("DDASP.Passive",Globals.GetInstance().Culture);
						else
							strP3 =ResourceHandler.CrystalGetValue("DDASP.Passive",Globals.GetInstance().Culture);                                               
					}

					if (Convert.ToBoolean(Globals.GetInstance().Settings["Period3Resting"]).Equals(true))
                    {
						if (strP3 != null)
						strP3 = strP3 + '+' + ResourceHandler.CrystalGetValue("DDASP.Resting",Globals.GetInstance().Culture);
						else
							strP3 =ResourceHandler.CrystalGetValue("DDASP.Resting",Globals.GetInstance().Culture);                                               
                    } 
					// A From time gives the 'From - To' caption for period 3, and an empty one
					// clears PeriodThreeStTm.
					if (strFrom3 != null && strFrom3 != "")
					{
						rpt.DataDefinition.FormulaFields["PeriodThreeStTm"].Text = "'" + strFrom3 + " - " + strTo3 + "'";
					}
					else if(strFrom3 == null || strFrom3=="")
					{
						rpt.DataDefinition.FormulaFields["PeriodThreeStTm"].Text = "";
					}
					

				}

				// Driving3 likewise becomes '' when no kind was collected.
				rpt.DataDefinition.FormulaFields["Driving3"].Text = "'" + strP3 + "'";


				// The heading reads <PeriodFrom> <start> <To> <end>, with the two dates inserted
				// exactly as the caller passed them.
				strTitle = ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom",Globals.GetInstance().Culture)+" "+strStDate+" "+ ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture)+" "+strEdDate;

				// ReportTitle is set through SummaryInfo rather than as a formula field, so it
				// takes the plain localized text without quotes.
				rpt.SummaryInfo.ReportTitle = ResourceHandler.GetValue("DDAS.Heading",Globals.GetInstance().Culture);
                
				
                        // The account description, like the user name below, is quote-escaped
                        // because it is placed inside single quotes in a formula.
                        strConsortName = Globals.GetInstance().AccountDesc.Replace("'","''");

                                rpt.DataDefinition.FormulaFields["PeriodFrom"].Text ="'"+strTitle +"'";
                                
                                // For "S" the Site formula becomes an expression such as 'Site' +'
                                // '+ 'North', which Crystal evaluates to the label, a space and
                                // the name. "D" uses the group label instead, and any other value
                                // leaves the Site formula untouched. A null strSiteName is treated
                                // as empty.
                                if (strSiteGroup == "S")
                                {
                                    rpt.DataDefinition.FormulaFields["Site"].Text = "'" +ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture)+ "' +' '+ '"+ (strSiteName ?? "").Replace("'","''") +"'";
                                }
                                else if (strSiteGroup == "D")
                                {
                                    rpt.DataDefinition.FormulaFields["Site"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.Group",Globals.GetInstance().Culture) +"'  +' '+ '"+ (strSiteName ?? "").Replace("'","''") +"'";
                                }

                                // The following fields carry localized column and summary
                                // captions, each written as a quoted literal in the current
                                // culture.
                                rpt.DataDefinition.FormulaFields["Days"].Text = "'" +ResourceHandler.CrystalGetValue("DAP.Days", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["DriverCode"].Text = "'" +ResourceHandler.CrystalGetValue("DAP.DriverCode", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["DriverName"].Text = "'" +ResourceHandler.CrystalGetValue("DAP.DriverName", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["TotalShift"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.TotalShift", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["DrivingTime"].Text = "'" +ResourceHandler.CrystalGetValue("DDAP.DrivingTime", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["ActiveTime"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.ActiveTime", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["PassiveTime"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.PassiveTime", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["RestingTime"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.RestingTime", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["Distance"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.Distance", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["Total"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.Total", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["DriverAverage"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.DriverAverage", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["TimeRange1"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.TimeRange1", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["TimeRange2"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.TimeRange2", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["TimeRange3"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.TimeRange3", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["Number1"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.Number1", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["Number2"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.Number2", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["Number3"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.Number3", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["Total1"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.Total1", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["Total2"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.Total2", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["Total3"].Text = "'" +ResourceHandler.CrystalGetValue("DDAS.Total3", Globals.GetInstance().Culture)+ "'";

                                rpt.DataDefinition.FormulaFields["Rdate"].Text = "'" +ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture)+ "'";
                                // Uses the legend chosen from the report type above.
                                rpt.DataDefinition.FormulaFields["StatusFlag"].Text = "'" +legend+ "'";
                                rpt.DataDefinition.FormulaFields["ShiftStart"].Text = "'" +ResourceHandler.CrystalGetValue("DAP.ShiftStart", Globals.GetInstance().Culture)+ "'";
                                rpt.DataDefinition.FormulaFields["ShiftEnd"].Text = "'" +ResourceHandler.CrystalGetValue("DAP.ShiftEnd", Globals.GetInstance().Culture)+ "'";
                
                                // Company and analyst lines are built, like the Site field, as
                                // Crystal concatenations of a caption, a space and the escaped
                                // value.
                                rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture)+"' +' '+'"+strConsortName+ "'";
                                string strUserName = Globals.GetInstance().UserName.Replace("'","''");
                                rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture)+ "' + ' ' + '"+ strUserName +"'";
                        
         
                    // Page-numbering and date-column captions are the last fields set before
                    // success is returned.
                    rpt.DataDefinition.FormulaFields["Page"].Text = "'" +ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture)+ "'";
                    rpt.DataDefinition.FormulaFields["of"].Text = "'" +ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture)+ "'";
                    rpt.DataDefinition.FormulaFields["DateChart"].Text = "'" +ResourceHandler.CrystalGetValue("DAP.Date", Globals.GetInstance().Culture)+ "'";
		 
		 // 0 tells the caller that rpt is bound and all its formulas are set.
		 return 0;
				}
			}
			else
			{
				// Any non-zero business code lands here. The failure is logged, the user gets an
				// error box, and rpt is left untouched by this call.
				Logger.GetInstance().Log("Query For Driver Activity Special Period Summary Failed", "DriverActivitySpecialPeriodSummary", "UIDriverReportsModule.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				// -1 separates a failed query from the empty-result code 300.
				return -1;
			}
      
        }
	}
}
