/*
 * Fetches driver tachograph chart summary rows through BOReports and, when any rows come back,
 * binds them to the caller's Crystal report and fills its formula fields with localized captions,
 * company, period, site and user text. The report is configured in place through the ref
 * parameter. The method returns an Errors code: SUCCESS, DATA_ERROR when there are no rows, or
 * FAIL when the query itself fails, and it shows a message box in the last two cases.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIDriverReportsModule : System.Windows.Forms.Form
	{
		/// <summary>
		/// strRptType selects the StatusFlag text, and strSiteGroup selects whether the Site field
		/// is labelled as a site ("S") or a group ("D"); any other value leaves the Site formula as
		/// the report already had it.
		/// </summary>
		public int DriverTachoChartSummary(string strStDate, string strEdDate, string[] strDrvList, string strSiteGroup, string strSiteName, string strRptType, ref BribeRix.RptDrvTachoChrtSum rpt)
		{
			BOReports obj = new BOReports();
			int retval = (int)Errors.SUCCESS;
			DataSet ds = new dsDrvTachoSummary();
			// The initial SUCCESS value is overwritten here. The typed dataset goes in by ref, so
			// the business layer fills it or may replace it.
			retval = obj.GetDriverTachoSummary(strStDate,strEdDate, strDrvList, strRptType, ref ds);	  
			if(retval == (int)Errors.SUCCESS)
			{
				// The returned dataset must contain a "DrvTachoSummary" table; an empty table
				// counts as no data rather than as a failure.
				if (ds.Tables["DrvTachoSummary"].Rows.Count ==0)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return (int)Errors.DATA_ERROR;
				}
				else
				{
					// The report is given only this table, not the whole dataset.
					rpt.SetDataSource(ds.Tables["DrvTachoSummary"]); 
					// sFlag stays null if strRptType matches none of the three localized values;
					// "'" + null + "'" then yields '' and StatusFlag prints empty.
					string sFlag = null;
					// Comparison is against resource text in the current culture and is
					// case-sensitive, so the caller must pass the same localized string.
					if(strRptType.Equals(ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture)))
					{
						sFlag = ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct",Globals.GetInstance().Culture);
					}
					else if(strRptType.Equals(ResourceHandler.GetValue("DateOfChart.True",Globals.GetInstance().Culture)))
					{
						sFlag = ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt",Globals.GetInstance().Culture);
					}
					else if (strRptType.Equals(ResourceHandler.GetValue("ReadingDate.True",Globals.GetInstance().Culture)))
					{
						sFlag = ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt",Globals.GetInstance().Culture);
					}
					// Single quotes are doubled because each value is embedded in a single-quoted
					// Crystal formula string literal; a name like O'Neil becomes 'O''Neil'.
					string Key = Globals.GetInstance().UserName.Replace("'","''");
					string CompnyKey= Globals.GetInstance().AccountDesc.Replace("'","''");
					// A null site name is kept null, and concatenation then renders it as nothing
					// after the caption.
					string SiteKey = strSiteName == null ? null : strSiteName.Replace("'","''");
					string prd;
					// With strStDate "A" and strEdDate "B" this gives "<PeriodFrom> A <PeriodTo>
					// B"; the dates are inserted exactly as passed, with no reformatting.
					prd = ResourceHandler.CrystalGetValue("DTCS.PeriodFrom",Globals.GetInstance().Culture) + " " + strStDate + " " +  ResourceHandler.CrystalGetValue("DTCS.PeriodTo",Globals.GetInstance().Culture) + " " + strEdDate;
					rpt.SummaryInfo.ReportTitle= ResourceHandler.GetValue("DriverReport.DriverTachographChartSummaryReport",Globals.GetInstance().Culture);
					rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + ResourceHandler.CrystalGetValue("DTCS.CompanyName",Globals.GetInstance().Culture) + " " + CompnyKey + "'";
					rpt.DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + prd + "'";
					// String == compares by value here, so only exactly "S" or "D" match.
					if(strSiteGroup == "S")
					{
						rpt.DataDefinition.FormulaFields["Site"].Text = "'" + ResourceHandler.CrystalGetValue("DAS.Site",Globals.GetInstance().Culture) + " " + SiteKey + "'";
					}
					else if(strSiteGroup == "D")
					{
						rpt.DataDefinition.FormulaFields["Site"].Text = "'" + ResourceHandler.CrystalGetValue("DAS.Group",Globals.GetInstance().Culture) + " " + SiteKey + "'";
					}
					// The remaining fields are column and footer captions, each wrapped in quotes
					// so Crystal treats them as string literals.
					rpt.DataDefinition.FormulaFields["DriverCode"].Text = "'"+ ResourceHandler.CrystalGetValue("DTCS.DriverCode",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["LDriverName"].Text = "'"+ ResourceHandler.CrystalGetValue("DTCS.DriverName",Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Day"].Text = "'" + ResourceHandler.CrystalGetValue("DTCS.Day", Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["Date"].Text = "'" + ResourceHandler.CrystalGetValue("DTCS.ChartDate", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["Vehicle"].Text = "'"+ ResourceHandler.CrystalGetValue("DTCS.Vehicle",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["StartTime"].Text = "'"+ ResourceHandler.CrystalGetValue("DTCS.StartTime",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["FinishTime"].Text = "'"+ ResourceHandler.CrystalGetValue("DTCS.FinishTime",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["ShiftTime"].Text = "'"+ ResourceHandler.CrystalGetValue("DTCS.ShiftTime",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["OdometerStart"].Text = "'"+ ResourceHandler.CrystalGetValue("DTCS.OdometerStart",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["OdometerEnd"].Text = "'"+ ResourceHandler.CrystalGetValue("DTCS.OdometerEnd",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["StartLocation"].Text = "'"+ ResourceHandler.CrystalGetValue("DTCS.StartLocation",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["FinishLocation"].Text = "'"+ ResourceHandler.CrystalGetValue("DTCS.FinishLocation",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["Comments"].Text = "'"+ ResourceHandler.CrystalGetValue("DTCS.Comments",Globals.GetInstance().Culture) + "'";
					// This appends the escaped current user name after the "analysed by" caption.
					rpt.DataDefinition.FormulaFields["AnalyzedBy"].Text = "'"+ ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture) + " "+ Key+ "'";
					rpt.DataDefinition.FormulaFields["StatusFlag"].Text = "'" + sFlag + "'";
					rpt.DataDefinition.FormulaFields["DateFrom"].Text = "'"+ ResourceHandler.CrystalGetValue("CrstRpt.Date",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["Page"].Text = "'"+ ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["Of"].Text = "'"+ ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture) + "'";
					return (int)Errors.SUCCESS;
				}
			}
			else
			{
				// The log entry records the failure before the user sees the generic error, and
				// the caller receives FAIL with the report left unbound.
				Logger.GetInstance().Log("Query For Driver Tachograph chart Summary Report Failed","DriverTachochartSummary","UIDriverReportsModule.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return (int)Errors.FAIL;
			}
		}
	}
}
