/*
 * Fills a caller-supplied Crystal speed protocol report for a date range and a set of drivers,
 * sites or groups. It asks BOReports for the data and shows a message box when the query fails or
 * returns nothing. Otherwise it binds the driver speed table to the main report and the summary
 * table to the "RptDrvSpeedProtocol" subreport. It then writes localized labels, the period, the
 * user, the account, the site and the units into formula fields. The result is 0 when the report
 * is filled, 300 when there is no data and -1 when the query fails, and the caller should only
 * show the report on 0.
 */
using System;
using System.Data;
using System.Reflection;
using System.Resources;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Reporting Module
	/// </summary>
	public partial class UIDriverReportsModule : System.Windows.Forms.Form
	{
		#region "Driver Status"

		/// <summary>
		/// This function generates the Driver Speed Protocol Report
		/// </summary>
		/// <param name="strStDate">Start Date</param>
		/// <param name="strEdDate">End Date</param>
		/// <param name="strDrvList">Selected Driver List</param>
		/// <param name="strSiteGroup">Site Selection Indicator- Site/Group</param>
		/// <param name="iSiteCode">Site Code</param>
		/// <param name="strSiteName">Site Name</param>
		/// <param name="strRptType">Report Type Indicator</param>
		/// <param name="bSelectInd">True-Driver Based</param>
		/// <param name="rpt">Crytal Report Document</param>
		public int DriverSpeedProtocol(string strStDate,string strEdDate,string[] strDrvList,
									string strSiteGroup,int iSiteCode,string strSiteName,
									string strRptType,bool bSelectInd,ref BribeRix.RptDailyDriverSpeedProtocol rpt)
		{
			BOReports objBOReports=new BOReports();
			int iRetValue=0;			
			// Passed by ref, so the business layer may fill it or replace it; the tables read by
			// name below must exist in whatever dataset comes back.
			DataSet dsDrvSpeed=new dsDailyDriverSpeedProtocol();

			// Executes the method GetDriverSpeedProtocol in Business Class BOReports
			iRetValue=objBOReports.GetDriverSpeedProtocol(strStDate,strEdDate,strRptType,strDrvList,
															strSiteGroup,iSiteCode.ToString(),bSelectInd,ref dsDrvSpeed);
			// A non-zero value from the business layer is treated as a failed query and goes to
			// the error branch below.
			if (iRetValue==0)
			{					
				// Logic to display a message when there is no data to display.					
				if (dsDrvSpeed.Tables["KT_DRIVER_SPEED"].Rows.Count==0 && dsDrvSpeed.Tables["KT_SPEED_SUMMARY"].Rows.Count==0)
				{
					// Reached only when both the detail table and the summary table are empty; if
					// either has rows, the report is still built.
					System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data"
													,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName"
													,Globals.GetInstance().Culture),System.Windows.Forms.MessageBoxButtons.OK
													,System.Windows.Forms.MessageBoxIcon.Information);

					// Returns a value of 300 to indicate that there is no data to Display.
					return 300;						
				}
				else
				{
					// Stays null if strRptType matches none of the three localized values, and
					// then the formula below becomes the empty literal ''.
					string strStatusFlag=null;

					// Logic to display the Status Flag depending on the Selection type.
					if (strRptType.Equals(ResourceHandler.GetValue("ActivityDateDR.True"
										,Globals.GetInstance().Culture)))
					{
						strStatusFlag=ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct",Globals.GetInstance().Culture);
					}
					else if (strRptType.Equals(ResourceHandler.GetValue("DateOfChart.True"
											,Globals.GetInstance().Culture)))
					{
						strStatusFlag=ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt",Globals.GetInstance().Culture);
					}
					else if (strRptType.Equals(ResourceHandler.GetValue("ReadingDate.True"
											,Globals.GetInstance().Culture)))
					{
						strStatusFlag=ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt",Globals.GetInstance().Culture);
					}

					int iResultCount=dsDrvSpeed.Tables["KT_DRIVER_SPEED"].Rows.Count;	
			
					//Replace the Single quotes.
					string strUName=Globals.GetInstance().UserName.Replace ("'", "''");
					// Doubling single quotes keeps these values from ending the single-quoted
					// string literals built in the formula text; for example, a user named O'Neil
					// becomes 'O''Neil'.
					string strActDesc=Globals.GetInstance().AccountDesc.Replace ("'", "''");
					// The site name may be null; the null is kept, and it concatenates as empty
					// text in the Site formulas.
					string strSiteDesc=(strSiteName==null)?null:strSiteName.Replace ("'", "''");

					// The main report reads the per-driver speed rows, while the subreport opened
					// next reads the summary rows.
					rpt.SetDataSource(dsDrvSpeed.Tables["KT_DRIVER_SPEED"]);

					// Reports sets its main Data source to the dataset
					rpt.OpenSubreport("RptDrvSpeedProtocol").SetDataSource(dsDrvSpeed.Tables["KT_SPEED_SUMMARY"]);

					// This loop will acquire the site/Groupname according to the selection
					string strSiteDescType=null;
					// "S" selects the site label and "D" the group label; any other value leaves
					// the label null, so the Site formula holds only the name.
					if (strSiteGroup=="S")
						strSiteDescType=ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture);
					else if (strSiteGroup=="D")
						strSiteDescType=ResourceHandler.CrystalGetValue("CrstRpt.Group",Globals.GetInstance().Culture);
					
					
					//DriverBased-Summary Page
					string strPeriod="",strTotPeriod,strDatePeriod;
					// Built as the localized "from" label, the start date, the "to" label and the
					// end date, separated by spaces; the same text is reused for the subreport's
					// PeriodFrom field.
					strPeriod=ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom",Globals.GetInstance().Culture)+" "+strStDate+" "
						+ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture)+" "+strEdDate;

					strTotPeriod = ResourceHandler.CrystalGetValue("DEFP.Totals",Globals.GetInstance().Culture)+" "+strStDate+" "+
						ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture)+" "+strEdDate;

					rpt.SummaryInfo.ReportTitle=ResourceHandler.GetValue("DSP.Heading",Globals.GetInstance().Culture);
					rpt.DataDefinition.FormulaFields["From"].Text="'"+strPeriod+"'";
					rpt.DataDefinition.FormulaFields["DriverName"].Text="'"+ResourceHandler.CrystalGetValue("DEFP.DriverName",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["DriverCode"].Text="'"+ResourceHandler.CrystalGetValue("DEFP.DriverCode",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["Date"].Text="'"+ResourceHandler.CrystalGetValue("CrstRpt.Date",Globals.GetInstance().Culture)+"'";
					// Produces a Crystal formula that joins two literals, such as 'Analysed by' +
					// ' ' + 'Smith', so the label and the escaped user name print with a space
					// between them.
					rpt.DataDefinition.FormulaFields["AnalysedBy"].Text="'"+ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture)+"'"+"+ ' ' + '"+strUName+"'";
					rpt.DataDefinition.FormulaFields["Site"].Text="'"+strSiteDescType+"' + ' '+ '"+strSiteDesc+"'";					
					rpt.DataDefinition.FormulaFields["StatusFlag"].Text="'"+strStatusFlag+"'";
					// Holds only the dates with the "to" label, and starts with a leading space,
					// so the Period field prints without the "from" prefix.
					strDatePeriod=" "+strStDate+" "+
						ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture)+" "+strEdDate;
					rpt.DataDefinition.FormulaFields["Period"].Text="'"+strDatePeriod+"'";
					rpt.DataDefinition.FormulaFields["CompanyName"].Text="'"+ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture)+"' + ' '+ '"+strActDesc+"'";
					rpt.DataDefinition.FormulaFields["VehcleCode"].Text="'"+ResourceHandler.CrystalGetValue("DSP.VehicleCode",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["VehRegistration"].Text="'"+ResourceHandler.CrystalGetValue("DSP.VehicleReg",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["AuthorSpeed"].Text="'"+ResourceHandler.CrystalGetValue("DSP.VehicleAuthor",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["StartDate"].Text="'"+ResourceHandler.CrystalGetValue("DSP.VehicleDate",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["StartTime"].Text="'"+ResourceHandler.CrystalGetValue("DSP.VehicleStartTime",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["EndTime"].Text="'"+ResourceHandler.CrystalGetValue("DSP.VehicleEndime",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["Page"].Text="'"+ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["of"].Text="'"+ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture)+"'";
				
					//Subreport DriverBased-New page
					rpt.OpenSubreport("RptDrvSpeedProtocol").DataDefinition.FormulaFields["PeriodFrom"].Text="'"+strPeriod+"'";										

					// The subreport takes its own Site formula, built from the same S/D choice as
					// the main report's label.
					if (strSiteGroup=="S")
					{
						rpt.OpenSubreport("RptDrvSpeedProtocol").DataDefinition.FormulaFields["Site"].Text="'"+ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture)+"' + ' '+ '"+strSiteDesc+"'";										
					}
					else if (strSiteGroup=="D")
					{
						rpt.OpenSubreport("RptDrvSpeedProtocol").DataDefinition.FormulaFields["Site"].Text="'"+ResourceHandler.CrystalGetValue("CrstRpt.Group",Globals.GetInstance().Culture)+"' + ' '+ '"+strSiteDesc+"'";										
					}

					int iResultNew=dsDrvSpeed.Tables["KT_SPEED_SUMMARY"].Rows.Count;
					
					// When the summary table is empty, only the NoDriver message is set; the
					// driver heading fields are set only when summary rows exist. Because of the
					// check above, an empty summary here means the detail table has rows.
					if (iResultNew.Equals(0)) //Logic to work if no data returned in Subreport
					{				
						rpt.OpenSubreport("RptDrvSpeedProtocol").DataDefinition.FormulaFields["NoDriver"].Text="'"+ResourceHandler.CrystalGetValue("DSP.NoDriver",Globals.GetInstance().Culture)+"'";
					}
					else if (iResultNew != 0)
					{
						rpt.OpenSubreport("RptDrvSpeedProtocol").DataDefinition.FormulaFields["DriverName"].Text="'"+ResourceHandler.CrystalGetValue("DSP.DriverName",Globals.GetInstance().Culture)+"'";		
						rpt.OpenSubreport("RptDrvSpeedProtocol").DataDefinition.FormulaFields["DriverCode"].Text="'"+ResourceHandler.CrystalGetValue("DSP.DriverCode",Globals.GetInstance().Culture)+"'";
						rpt.OpenSubreport("RptDrvSpeedProtocol").DataDefinition.FormulaFields["NoRecord"].Text="'"+ResourceHandler.CrystalGetValue("DSP.NoRecord",Globals.GetInstance().Culture)+"'";
					}

					// The harsh braking headings are written to the main report in both subreport
					// cases.
					rpt.DataDefinition.FormulaFields["HarshBreak"].Text="'"+ResourceHandler.CrystalGetValue("DSP.HarshBreak",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["StrongestDec"].Text="'"+ResourceHandler.CrystalGetValue("DSP.StrongestDec",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["NumberHarsh"].Text="'"+ResourceHandler.CrystalGetValue("DSP.NumberHarsh",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["NumberVehicles"].Text="'"+ResourceHandler.CrystalGetValue("DSP.NumberVehicles",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["MinimumHarsh"].Text="'"+ResourceHandler.CrystalGetValue("DSP.MinimumHarsh",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["MaximumHarsh"].Text="'"+ResourceHandler.CrystalGetValue("DSP.MaximumHarsh",Globals.GetInstance().Culture)+"'";
					rpt.DataDefinition.FormulaFields["TotalsFor"].Text="'"+ResourceHandler.CrystalGetValue("DSP.TotalsFor",Globals.GetInstance().Culture)+"'";
							
					// The speed setting picks the unit labels. Only the exact text "Km/hr" selects
					// kilometres; any other value, including a missing setting that converts to an
					// empty string, selects miles.
					string strDisUnit=Convert.ToString(Globals.GetInstance().Settings["Speed"]);
					if (strDisUnit=="Km/hr")
					{
						rpt.DataDefinition.FormulaFields["Km"].Text="'"+ResourceHandler.CrystalGetValue("VSP.Km",Globals.GetInstance().Culture)+"'";
						rpt.DataDefinition.FormulaFields["SpeedUt"].Text="'"+ResourceHandler.CrystalGetValue("Speed.Km/hr",Globals.GetInstance().Culture)+"'";
						// DisUnit is a fixed, untranslated literal, unlike the localized unit
						// labels above.
						rpt.DataDefinition.FormulaFields["DisUnit"].Text="'KM'";
					}
					else
					{
						rpt.DataDefinition.FormulaFields["Km"].Text="'"+ResourceHandler.CrystalGetValue("VehicleDetails.HarshBreakUnitM",Globals.GetInstance().Culture)+"'";						
						rpt.DataDefinition.FormulaFields["SpeedUt"].Text="'"+ResourceHandler.CrystalGetValue("Speed.Miles/hr",Globals.GetInstance().Culture)+"'";						
						rpt.DataDefinition.FormulaFields["DisUnit"].Text="'MILES'";
					}
					
					//Selection Type Type Condition
					if (bSelectInd)
					{					
						// SelectionType is written as a bare number rather than a quoted string: 1
						// for driver-based selection and 0 otherwise.
						rpt.DataDefinition.FormulaFields["SelectionType"].Text="1";
					}
					else
					{
						rpt.DataDefinition.FormulaFields["SelectionType"].Text="0";
					}
					// Returns 0 only after both data sources and all formula fields are set; the
					// caller's report object now holds the filled report.
					return 0;
				}
			}
			else
			{
				// The failure is logged before the user sees the error box, and the caller then
				// gets -1 with the report left unfilled.
				Logger.GetInstance().Log("Query For Driver Event and Fault Protocol Report Failed","DriverEvntFaults"
										,"UIDriverReportsModule.cs");
				System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture)
													,ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)
													,System.Windows.Forms.MessageBoxButtons.OK
													,System.Windows.Forms.MessageBoxIcon.Error);
				return -1;
			}
		}
		#endregion		
	}
}
