/*
 * Fills Crystal Reports objects for the driver reports and writes the detailed driver speed
 * protocol to a delimited text file. The report methods that return an int each get a DataSet from
 * a new BOReports instance. A nonzero result from that call gives -1 after a log entry and an
 * error box, empty data gives 300 after a message, and otherwise the method binds one table to the
 * report passed in, fills its formula fields with localized captions and returns 0. The driver
 * event and fault, letter and infringement reports share SetCommonFormulaFields for their header
 * captions, while DriverActivityProtocol fills its own larger set of fields inline. Captions come
 * from ResourceHandler in the culture held by the Globals singleton, which also supplies the
 * account, the user name and the settings read here.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using BribeRix;
using CrystalDecisions.CrystalReports.Engine;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIDriverReportsModule : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code

		private System.ComponentModel.Container components = null;

		public UIDriverReportsModule()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Creates only the component container and sets the form's name and caption, and adds no
		/// controls, so the report methods are called directly on an instance.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Name = "UIDriverReportsModule";
			this.Text = "UIDriverReportsModule";
		}
        #endregion

		#region Report helpers
		// Fills the formula fields that the driver reports share: company, period, site or group,
		// analyser, date and page captions.
		private void SetCommonFormulaFields(ReportClass rpt, string strStDate, string strEdDate, string strSiteGroup, string strSiteName)
		{
			// strHeader stays null unless strSiteGroup is exactly "S" or "D", and a null string
			// concatenates as empty, so the Site formula then starts with an empty quoted literal.
			string strHeader = null;
			if (strSiteGroup == "S")
				strHeader = ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture);
			else if (strSiteGroup == "D")
				strHeader = ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture);
			// Apostrophes are doubled because the values go inside single-quoted Crystal formula
			// strings, where two quotes stand for one. For example O'Neil becomes 'O''Neil'. A
			// null site name stays null and ends up as empty text in the Site formula.
			string strSite = (strSiteName == null) ? null : strSiteName.Replace("'", "''");
			// Convert.ToString turns a null value into an empty string, so Replace is never called
			// on null for the account or the user name.
			string strAccount = Convert.ToString(Globals.GetInstance().AccountDesc).Replace("'", "''");
			string strAnalyser = Convert.ToString(Globals.GetInstance().UserName).Replace("'", "''");
			// The start and end date strings are placed between the localized "from" and "to"
			// words exactly as they were passed, with no reformatting.
			string strPeriod = ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom", Globals.GetInstance().Culture) + " " + strStDate + " "
				+ ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + strEdDate;
			// The formula text is a Crystal expression that joins two quoted literals with a
			// space, giving 'caption' + ' ' + 'account' rather than a single literal.
			rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + "' + ' ' + '" + strAccount + "'";
			rpt.DataDefinition.FormulaFields["From"].Text = "'" + strPeriod + "'";
			rpt.DataDefinition.FormulaFields["Site"].Text = "'" + strHeader + "' + ' ' + '" + strSite + "'";
			rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + "' + ' ' + '" + strAnalyser + "'";
			// The date, page and "of" entries hold only localized captions, and the report
			// supplies the values that go next to them.
			rpt.DataDefinition.FormulaFields["RDate"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";
			rpt.DataDefinition.FormulaFields["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
			rpt.DataDefinition.FormulaFields["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";
		}

		/// <summary>
		/// Returns -1 so that callers can write return ReportQueryFailed(...) and pass the failure
		/// code straight on. strReport only fills the log text and strMethod names the method in
		/// the log entry.
		/// </summary>
		private int ReportQueryFailed(string strReport, string strMethod)
		{
			Logger.GetInstance().Log("Query For " + strReport + " Failed", strMethod, "UIDriverReportsModule.cs");
			MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture),
				ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			return -1;
		}

		/// <summary>
		/// Shows the shared no-data message with the Asterisk icon. The report methods then return
		/// 300, and the CSV export simply returns.
		/// </summary>
		private void ShowNoData()
		{
			MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data", Globals.GetInstance().Culture),
				ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		#endregion

		#region DriverEvntFaults
		/// <summary>
		/// Driver Event and Fault Protocol: 0 when rpt is filled, 300 when there is no data, -1 when the query fails.
		/// </summary>
		public int DriverEvntFaults(string strStDate, string strEdDate, string[] strDrvList, string strSiteGroup, int iSiteCode, string strSiteName, string strRptType, bool bSelectInd, ref RptDrvEvntFault rpt)
		{
			Logger.GetInstance().Log("Enter Function", "DriverEvntFaults", "UIDriverReportsModule.cs");
			// A typed dataset is created and passed by ref so that GetDrvEventFaultReport can fill
			// it. The empty check below reads two of its tables.
			DataSet dsEvntFault = new BribeRix.dsDrvEventFault();
			int iRetValue = new BOReports().GetDrvEventFaultReport(strStDate, strEdDate, strRptType, strDrvList, strSiteGroup, iSiteCode, bSelectInd, ref dsEvntFault);
			// Any nonzero return from the business layer counts as a failed query.
			if (iRetValue != 0)
				return ReportQueryFailed("Driver Event and Fault Protocol Report", "DriverEvntFaults");
			// Counts as no data only when both tables are empty. If only KT_CHART_FAULTS is empty,
			// the report is still bound to that empty table.
			if (dsEvntFault.Tables["KT_CHART_FAULTS"].Rows.Count == 0 && dsEvntFault.Tables["KT_DRIVER"].Rows.Count == 0)
			{
				ShowNoData();
				return 300;
			}
			// Each fault description is replaced with localized text looked up from its fault id,
			// so id 12 reads the key "TCO.IDS_FAULTS12". This happens before the table is handed
			// to the report.
			foreach (DataRow drFault in dsEvntFault.Tables["KT_CHART_FAULTS"].Rows)
			{
				drFault["KF_FAULT_DESC"] = ResourceHandler.GetValue("TCO.IDS_FAULTS" + drFault["KF_FAULT_ID"], Globals.GetInstance().Culture);
			}
			// Only KT_CHART_FAULTS becomes the report source, and KT_DRIVER is used here only for
			// the emptiness check.
			rpt.SetDataSource(dsEvntFault.Tables["KT_CHART_FAULTS"]);
			rpt.SummaryInfo.ReportTitle = ResourceHandler.GetValue("DriverReport.DriverEventAndFaultProtocol", Globals.GetInstance().Culture);
			SetCommonFormulaFields(rpt, strStDate, strEdDate, strSiteGroup, strSiteName);
			// SelectionType is "1" when bSelectInd is true and "0" otherwise.
			rpt.DataDefinition.FormulaFields["SelectionType"].Text = bSelectInd ? "1" : "0";
			return 0;
		}
		#endregion

		#region DriverLetterrpt
		/// <summary>
		/// Driver Letter Report: 0 when rpt is filled, 300 when there is no data, -1 when the query fails.
		/// </summary>
		public int DriverLetterrpt(string strStDate, string strEdDate, string[] strDrvList, string strSiteGroup, string strSiteName, bool bSelectInd, string strRptType, ref RptDrvLetter rpt)
		{
			Logger.GetInstance().Log("Enter Function", "DriverLetterrpt", "UIDriverReportsModule.cs");
			// An untyped DataSet is used here, so the KT_Infringement_letter table has to exist
			// after the query. The indexer returns null for a missing table name.
			DataSet dsDrvLetter = new DataSet();
			// strSiteGroup and strSiteName are not passed to the query and only feed the header
			// captions.
			int iRetValue = new BOReports().GetDriverLetterrpt(strStDate, strEdDate, strRptType, bSelectInd, strDrvList, ref dsDrvLetter);
			if (iRetValue != 0)
				return ReportQueryFailed("Driver Letter Report", "DriverLetterrpt");
			// Only the KT_Infringement_letter table is checked and bound.
			if (dsDrvLetter.Tables["KT_Infringement_letter"].Rows.Count == 0)
			{
				ShowNoData();
				return 300;
			}
			rpt.SetDataSource(dsDrvLetter.Tables["KT_Infringement_letter"]);
			rpt.SummaryInfo.ReportTitle = ResourceHandler.GetValue("DriverReport.DriverLetterReport", Globals.GetInstance().Culture);
			SetCommonFormulaFields(rpt, strStDate, strEdDate, strSiteGroup, strSiteName);
			return 0;
		}
		#endregion

		#region DriverInfringementrpt
		/// <summary>
		/// Driver Infringement Report: 0 when rpt is filled, 300 when there is no data, -1 when the query fails.
		/// </summary>
		public int DriverInfringementrpt(string strStDate, string strEdDate, string[] strDrvList, string strSiteGroup, string strSiteName, bool bSelectInd, ref RptDrvInfringement rpt)
		{
			Logger.GetInstance().Log("Enter Function", "DriverInfringementrpt", "UIDriverReportsModule.cs");
			DataSet dsDrvInf = new dsDrvInfringement();
			// The site arguments are not passed to this query either and are used only for
			// captions.
			int iRetValue = new BOReports().GetDriverInfringementrpt(strStDate, strEdDate, strDrvList, bSelectInd, ref dsDrvInf);
			if (iRetValue != 0)
				return ReportQueryFailed("Driver Infringement Report", "DriverInfringementrpt");
			if (dsDrvInf.Tables["KT_Infringement_letter"].Rows.Count == 0)
			{
				ShowNoData();
				return 300;
			}
			// calculateSeriousness gets the dataset and the trimmed SeriousnessInd setting after
			// the empty check and before binding. It therefore runs only on non-empty data, and
			// anything it changes in the table is in place when the report receives it.
			calculateSeriousness(dsDrvInf, Convert.ToString(Globals.GetInstance().Settings["SeriousnessInd"]).Trim());
			rpt.SetDataSource(dsDrvInf.Tables["KT_Infringement_letter"]);
			rpt.SummaryInfo.ReportTitle = ResourceHandler.GetValue("DriverReport.DriverInfringementReport", Globals.GetInstance().Culture);
			SetCommonFormulaFields(rpt, strStDate, strEdDate, strSiteGroup, strSiteName);
			// The mapping here is the reverse of DriverEvntFaults: SelectionType is "0" when
			// bSelectInd is true and "1" otherwise.
			rpt.DataDefinition.FormulaFields["SelectionType"].Text = bSelectInd ? "0" : "1";
			return 0;
		}
		#endregion

		#region DriverSpeedProtocolCSV
		/// <summary>
		/// Writes the Detailed Driver Speed Protocol to a CSV or text file that the user chooses.
		/// </summary>
		public void DriverSpeedProtocolCSV(string strStDate, string strEdDate, string[] strDrvList, string strSiteGroup, string strSiteCode, string strName, bool bSelectInd)
		{
			Logger.GetInstance().Log("Enter Function", "DriverSpeedProtocolCSV", "UIDriverReportsModule.cs");
			// A null or empty driver list stops the export with a selection message before any
			// query runs.
			if (strDrvList == null || strDrvList.Length == 0)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The business object is kept in a variable because the same instance later writes the
			// file headers.
			BOReports objBOReports = new BOReports();
			DataSet dsDrvSpeed = new dsDailyDriverSpeedProtocol();
			int iRetValue = objBOReports.GetDriverSpeedProtocol(strStDate, strEdDate, null, strDrvList, strSiteGroup, strSiteCode, bSelectInd, ref dsDrvSpeed);
			if (iRetValue != 0)
			{
				ReportQueryFailed("Driver Speed Protocol CSV", "DriverSpeedProtocolCSV");
				return;
			}
			// As in DriverEvntFaults, the export stops only when both the detail table and the
			// summary table are empty.
			if (dsDrvSpeed.Tables["KT_DRIVER_SPEED"].Rows.Count == 0 && dsDrvSpeed.Tables["KT_SPEED_SUMMARY"].Rows.Count == 0)
			{
				ShowNoData();
				return;
			}
			// The FieldSeperator setting is trimmed, the word "Tab" becomes a tab character, and
			// any other value is used as it stands.
			string strSeperator = Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]).Trim();
			if (strSeperator == "Tab")
				strSeperator = "\t";
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.InitialDirectory = strName;
			// Filter 1 is the txt pattern and filter 2 is the csv pattern. After ShowDialog,
			// FilterIndex holds the filter the user picked.
			saveFileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.RestoreDirectory = true;
			// If the dialog is cancelled, nothing has been written and no message is shown.
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
				return;
			// Choosing the csv filter forces a comma separator, whatever the setting says.
			if (saveFileDialog.FilterIndex == 2)
				strSeperator = ",";
			System.IO.StreamWriter sw = null;
			try
			{
				// The false argument overwrites an existing file instead of appending to it.
				sw = new System.IO.StreamWriter(saveFileDialog.FileName, false, System.Text.Encoding.UTF8);
			}
			catch (Exception ex)
			{
				// If the file cannot be opened, the error is logged and the "file already open"
				// message is shown, and then the method returns without writing.
				Logger.GetInstance().Log("Error: " + ex.Message, "DriverSpeedProtocolCSV", "UIDriverReportsModule.cs");
				MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			// The header lines are written first through BOReports, with the writer passed by ref
			// and the localized report title.
			objBOReports.WriteCSVHeadersDriver(strSeperator, ResourceHandler.GetValue("DriverReport.DetailedDriverSpeedProtocol", Globals.GetInstance().Culture), ref sw);
			// The detail table is written before the summary table, and a blank line follows each
			// one.
			foreach (string strTable in new string[] { "KT_DRIVER_SPEED", "KT_SPEED_SUMMARY" })
			{
				foreach (DataRow dr in dsDrvSpeed.Tables[strTable].Rows)
				{
					// Every value is followed by the separator, including the last one. With
					// values 5 and A and the separator ";", the line reads "5;A;".
					for (int j = 0; j < dr.ItemArray.Length; j++)
					{
						// DBNull.ToString returns an empty string, so null columns become empty
						// fields.
						sw.Write(dr[j].ToString());
						sw.Write(strSeperator);
					}
					sw.WriteLine();
				}
				sw.WriteLine();
			}
			// Closing the writer flushes the buffered text to the file before the success message
			// appears.
			sw.Close();
			Cursor.Current = Cursors.Default;
			MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion

        #region DriverActivityProtocol
        /// <summary>
        /// Converts an "H:M" string to seconds from its first two colon-separated parts. "12:30"
        /// gives 12*3600 + 30*60 = 45000, and "01:02:03" gives 3720 because any third part is
        /// ignored. Null input, a missing colon or a non-numeric part throws inside the try, which
        /// leaves iSS at 0, so the result is 0.
        /// </summary>
        public int HHMMtoSS(String sHHMM)
		{
			string[] sHM;
			int iSS = 0;

			try
			{
				sHHMM.Trim();
				sHM = sHHMM.Split(':');
				iSS		= Convert.ToInt32(sHM[0]) * 3600 + Convert.ToInt32(sHM[1]) * 60;
			}
			catch(Exception)
			{

			}
			return(iSS);
        }


        /// <summary>
        /// Chooses between the current and the historical activity report by comparing rptName with
        /// the localized titles. It returns 0 when rpt is filled, 300 when KT_DRIVER_OVERVIEW is
        /// empty and -1 when the query fails.
        /// </summary>
        public int DriverActivityProtocol(string strStDate, string strEdDate, string rptType, string rptName, string[] strDrvList, string strSiteGroup, string strSiteName, ref rptDrvActP rpt)
		{
			BOReports objRC = new BOReports();
			string strDAp = ResourceHandler.GetValue("DriverReport.DriverActivityProtocol", Globals.GetInstance().Culture);
            string strDAhp = ResourceHandler.GetValue("DriverReport.DriverActivityHistoricalProtocol", Globals.GetInstance().Culture);
			int iRetVal = 0;
			
			DataSet dsDriverActivity = new dsDrvActP();

			string CrstRptSiteGroup = null;

			// If rptName matches neither title, no query runs and iRetVal stays 0, so control goes
			// on to the empty check.
			if(rptName.Equals(strDAp)) 
			{
				string driverlist=null;
				// Joins the driver ids with commas and no trailing comma. ["D1","D2","D3"] gives
				// "D1,D2,D3", and an empty array leaves driverlist null.
				for(int rptc =0; rptc<strDrvList.Length; rptc++)
				{
					driverlist+=strDrvList[rptc];
					if(rptc!=(strDrvList.Length-1))
					{
						driverlist+=",";
					}
				}
				// rptType is compared with three localized labels, and each picks a different
				// query. If none of them match, no query runs and iRetVal stays 0.
				if(rptType.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
                    iRetVal = objRC.GetDriverActivityProtocol(strStDate, strEdDate, driverlist, ref dsDriverActivity);
				else if(rptType.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
                    iRetVal = objRC.GetDriverActivityProtocolDateOfChart(strStDate, strEdDate, driverlist, ref dsDriverActivity);
				else if(rptType.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
                    iRetVal = objRC.GetDriverActivityProtocolReadingDate(strStDate, strEdDate, driverlist, ref dsDriverActivity);
			}
            else if (rptName.Equals(strDAhp))
				{
					string driverlist=null;
					for(int rptc =0; rptc<strDrvList.Length; rptc++)
					{
						driverlist+=strDrvList[rptc];
						if(rptc!=(strDrvList.Length-1))
						{
							driverlist+=",";
						}
					}

					// The historical query takes rptType itself instead of choosing a method by
					// it.
					iRetVal = objRC.GetDriverActHistorical(strStDate, strEdDate, rptType, driverlist, ref dsDriverActivity);
				}
				

			if(iRetVal == 0)
			{
				// Only KT_DRIVER_OVERVIEW is checked. This message uses the Information icon,
				// while ShowNoData uses Asterisk.
				if(dsDriverActivity.Tables["KT_DRIVER_OVERVIEW"].Rows.Count == 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data", Globals.GetInstance().Culture), 
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return(300);
				}
				else
				{			
					string CrstRptStatusFlag = null;
					string StrKm = null;
					string StrKmPerHr = null;
					
					// Only the exact setting "Km" selects the kilometre labels, and any other
					// value, including null, selects the miles pair.
					string speedUnits = Convert.ToString(Globals.GetInstance().Settings["Distance"]);
					if (speedUnits == "Km")
					{
						StrKm = ResourceHandler.CrystalGetValue("DAP.Km", Globals.GetInstance().Culture);
						StrKmPerHr = ResourceHandler.CrystalGetValue("DAP.KmPerHr", Globals.GetInstance().Culture);
					}
					else
					{
						StrKm = ResourceHandler.CrystalGetValue("DAP.Miles", Globals.GetInstance().Culture);
						StrKmPerHr = ResourceHandler.CrystalGetValue("DAP.MPerGallon", Globals.GetInstance().Culture);
					}
					
					// Any value other than "S" gets the Group caption here, while
					// SetCommonFormulaFields needs exactly "D" for it.
					if(strSiteGroup == "S")
					{
						CrstRptSiteGroup = ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture);
					}
					else
					{
						CrstRptSiteGroup = ResourceHandler.CrystalGetValue("CrstRpt.Group", Globals.GetInstance().Culture);
					}
					
					//CrystalReports
					if(rptType.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture)))
					{
						CrstRptStatusFlag = ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct", Globals.GetInstance().Culture);
					}
					else if(rptType.Equals(ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture)))
					{
						CrstRptStatusFlag = ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt", Globals.GetInstance().Culture);
					}
					else if(rptType.Equals(ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture)))
					{
						CrstRptStatusFlag = ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt", Globals.GetInstance().Culture);
					}
					
					// The data source is set before the formula fields, in the same order as the
					// other report methods.
					rpt.SetDataSource(dsDriverActivity.Tables["KT_DRIVER_OVERVIEW"]);

					// A title is set only when rptName matches one of the two names, so any other
					// name leaves the report's title as it was.
					if(rptName.Equals(strDAp))
					{
						rpt.SummaryInfo.ReportTitle = ResourceHandler.GetValue("DAP.Heading", Globals.GetInstance().Culture);
					}

					if(rptName.Equals(strDAhp))
					{
						rpt.SummaryInfo.ReportTitle = ResourceHandler.GetValue("DAHP.Heading", Globals.GetInstance().Culture);
					}

					// The same start and end strings appear twice: once after "from" for the
					// header and once after "totals for" for the totals section.
					string strCriDateP = ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom", Globals.GetInstance().Culture) + " " + strStDate + " " + ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + strEdDate;
					string strCriDate2 = ResourceHandler.CrystalGetValue("DAP.TotalsFor", Globals.GetInstance().Culture) + " " + strStDate + " " + ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture) + " " + strEdDate;
					string analyseby = Globals.GetInstance().UserName.Replace("'", "''");
					string CompNameandLocation = Globals.GetInstance().AccountDesc.Replace("'","''");
					string siteName = strSiteName == null ? null : strSiteName.Replace("'", "''");

					//set header property values
					rpt.DataDefinition.FormulaFields["CompanyName"].Text		= "'" + ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + " " + CompNameandLocation + "'";
					rpt.DataDefinition.FormulaFields["From"].Text				= "'" + strCriDateP + "'";
					rpt.DataDefinition.FormulaFields["DriverName"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.DriverName", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["DriverCode"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.DriverCode", Globals.GetInstance().Culture) + "'";
					// The site or group caption and the escaped site name share one literal, and a
					// null site name leaves only the caption and a space.
					rpt.DataDefinition.FormulaFields["Site"].Text				= "'" + CrstRptSiteGroup + " " + siteName + "'";
					rpt.DataDefinition.FormulaFields["Date"].Text				= "'" + ResourceHandler.CrystalGetValue("DAP.Date", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["ShftStart"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.ShiftStart", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["ShftEnd"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.ShiftEnd", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["Total"].Text				= "'" + ResourceHandler.CrystalGetValue("DAP.Total", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["DrivingTime"].Text		= "'" + ResourceHandler.CrystalGetValue("DAP.DrivingTime", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["ActiveTime"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.ActiveTime", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["PassiveTime"].Text		= "'" + ResourceHandler.CrystalGetValue("DAP.PassiveTime", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["DAP"].Text				= "'" + ResourceHandler.CrystalGetValue("DAP.DAP", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["RestingTime"].Text		= "'" + ResourceHandler.CrystalGetValue("DAP.RestingTime", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["Vehicle"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.Vehicle", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["Distance"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.Distance", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["AvgSpd"].Text				= "'" + ResourceHandler.CrystalGetValue("DAP.AvgSpd", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["frmTotal"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.Totals", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["Days"].Text				= "'" + ResourceHandler.CrystalGetValue("DAP.Days", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["DailyAvg"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.DailyAvg", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["TotalsFor"].Text			= "'" + strCriDate2 + "'";
					rpt.DataDefinition.FormulaFields["ShiftS"].Text				= "'" + ResourceHandler.CrystalGetValue("DAP.ShiftTime", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["DistanceS"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.Dst", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["AvgSpdS"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.AverageSpd", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["NoOfDayS"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.NoOfDays", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["AvgShftTmPerDayS"].Text	= "'" + ResourceHandler.CrystalGetValue("DAP.AvgShiftTmPerDay", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["DrvTmS"].Text				= "'" + ResourceHandler.CrystalGetValue("DAP.DrvTm", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["DrvTmPerShftS"].Text		= "'" + ResourceHandler.CrystalGetValue("DAP.DrvTmPerShift", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["AvgDrvTmPerDay"].Text		= "'" + ResourceHandler.CrystalGetValue("DAP.AvgDrvTmPerShift", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["AvgDutyPerDay"].Text		= "'" + ResourceHandler.CrystalGetValue("DAP.AvgDutyPerDay", Globals.GetInstance().Culture) + "'";
					// The Km and KmPerHr fields receive whichever unit labels the Distance setting
					// chose above.
					rpt.DataDefinition.FormulaFields["Km"].Text					= "'" + StrKm + "'";
					rpt.DataDefinition.FormulaFields["KmPerHr"].Text			= "'" + StrKmPerHr + "'";
					rpt.DataDefinition.FormulaFields["NonDrvTmS"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.NonDrvTm", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["NonDrvTmPerShftS"].Text	= "'" + ResourceHandler.CrystalGetValue("DAP.NonDrvTmPerShift", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["AvgNonDrvTmPerDayS"].Text	= "'" + ResourceHandler.CrystalGetValue("DAP.AvgNonDrvTmPerShift", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["ActTmS"].Text				= "'" + ResourceHandler.CrystalGetValue("DAP.ActTm", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["ActTmPerShftS"].Text		= "'" + ResourceHandler.CrystalGetValue("DAP.ActTmPerShift", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["AvgActTmPerDayS"].Text	= "'" + ResourceHandler.CrystalGetValue("DAP.AvgActTmPerShift", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["PassTmS"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.PassTm", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["PassTmPerShftS"].Text		= "'" + ResourceHandler.CrystalGetValue("DAP.PassTmPerShift", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["AvgPassTmPerDayS"].Text	= "'" + ResourceHandler.CrystalGetValue("DAP.AvgPassTmPerShift", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["RestTmS"].Text			= "'" + ResourceHandler.CrystalGetValue("DAP.RestTm", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["RestTmPerShftS"].Text		= "'" + ResourceHandler.CrystalGetValue("DAP.RestTmPerShift", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["AvgRestTmPerDayS"].Text	= "'" + ResourceHandler.CrystalGetValue("DAP.AvgRestTmPerShift", Globals.GetInstance().Culture) + "'";
					// The analyst name has its apostrophes doubled, so it can go inside the
					// single-quoted literal.
					rpt.DataDefinition.FormulaFields["AnalysedBy"].Text			= "'" + ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + " " + analyseby + "'";
					rpt.DataDefinition.FormulaFields["FromDate"].Text			= "'" + ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["StatusFlag"].Text			= "'" + CrstRptStatusFlag + "'";
					rpt.DataDefinition.FormulaFields["Page"].Text				= "'" + ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["Of"].Text					= "'" + ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";

					return 0;   
				}
			}

			else
			{
				// This failure path logs the error, shows the same error box and returns -1, just
				// as ReportQueryFailed does for the other methods.
				Logger.GetInstance().Log("Query For Driver Activity Protocol Failed", "DriverActivityProtocol", "UIDriverReportsModule.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}
        }
        #endregion
    }
}
