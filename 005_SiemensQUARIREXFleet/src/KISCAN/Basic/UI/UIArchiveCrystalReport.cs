/*
 * Shows a Crystal report built from a query's first table in a viewer on the main window's content
 * panel. The constructor creates the viewer and the Back button. When Globals.Retrieval is 0 it
 * also runs the query for the static selection of UIArchiveListReports. Otherwise the caller runs
 * one of the public report methods after construction. AttachToContentPanel must run before Back
 * is used: it keeps the main window and the three panels, and m_cmdBack_Click hands them to a new
 * UIArchiveListReports.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Report viewer page of the archive reports. Created from the archive report selection it shows
	/// the report chosen there (UIArchiveListReports' static selection, Globals.Retrieval = 0); created
	/// from a retrieval or the home page it stays empty and the caller hands the data in through
	/// DCRetrievalProtocol, VURetrievalPReport or one of the reminder reports.
	/// </summary>
	public class UIArchiveCrystalReport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_cmdBack;
		private CrystalDecisions.Windows.Forms.CrystalReportViewer m_crystalReportViewer;
		/// <summary>
		/// Set only by AttachToContentPanel and read by m_cmdBack_Click; they stay null until the
		/// page has been attached.
		/// </summary>
		private MainWindow m_AppWindow;
		private Panel m_PanelContent;
		private Panel m_PanelContentNavigation;
		private Panel m_PanelCountryIdentifier;

		public UIArchiveCrystalReport()
		{
			Logger.GetInstance().Log("Enter Function", "UIArchiveCrystalReport", "UIArchiveCrystalReport.cs");
			this.m_cmdBack = new System.Windows.Forms.Button();
			this.m_crystalReportViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.SuspendLayout();
			// 
			// m_cmdBack
			// 
			this.m_cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// The font name and size come from the global tables under the "ContentNavBar" key, so
			// a missing or non-numeric size entry makes the constructor throw.
			this.m_cmdBack.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cmdBack.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "ARW04LT.ICO");
			this.m_cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdBack.Location = new System.Drawing.Point(16, 7);
			this.m_cmdBack.Name = "m_cmdBack";
			this.m_cmdBack.Size = new System.Drawing.Size(86, 40);
			this.m_cmdBack.TabIndex = 15;
			this.m_cmdBack.Text = ResourceHandler.GetValue("DriverListCrystalReport.Back", Globals.GetInstance().Culture);
			this.m_cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdBack.Click += new System.EventHandler(this.m_cmdBack_Click);
			// 
			// m_crystalReportViewer
			// 
			this.m_crystalReportViewer.ActiveViewIndex = -1;
			// The group tree panel of the viewer is hidden, leaving only the report pages.
			this.m_crystalReportViewer.DisplayGroupTree = false;
			this.m_crystalReportViewer.Location = new System.Drawing.Point(0, 0);
			this.m_crystalReportViewer.Name = "m_crystalReportViewer";
			this.m_crystalReportViewer.Size = new System.Drawing.Size(800, 600);
			this.m_crystalReportViewer.TabIndex = 0;
			// The viewer first belongs to this form; AttachToContentPanel later adds it to the
			// content panel, which moves it there because a control has only one parent.
			this.Controls.Add(this.m_crystalReportViewer);
			this.Name = "UIArchiveCrystalReport";
			this.ResumeLayout(false);

			// Retrieval is 0 from the archive report selection; a retrieval page or the home page
			// sets another value and passes the data in afterwards.
			if (Globals.GetInstance().Retrieval == 0)
			{
				// The return code is not checked here; a failed query has already been logged and,
				// unless it threw, shown as a message.
				LoadSelectedReport();
			}
		}

		/// <summary>
		/// Builds the report that UIArchiveListReports' selection names, with its period, site and
		/// selected drivers or vehicle units.
		/// </summary>
		private int LoadSelectedReport()
		{
			try
			{
				string strType = UIArchiveListReports.m_strSelectedType;
				// The preview keeps the selected codes (the hidden column) in strArchiveList.
				string[] arrCode = UIArchiveListReports.strArchiveList;
				string strSite = UIArchiveListReports.m_iSiteID;
				string strStart = UIArchiveListReports.startDate;
				string strEnd = UIArchiveListReports.endDate;
				BOReports boReports = new BOReports();
				DataSet ds = new DataSet();
				int iRetVal = -1;
				// Each branch compares the stored type with the resource text for the current
				// culture, so the selection must have been stored under the same culture. A type
				// matching no branch leaves iRetVal at -1 and ends in the error message below.
				if (strType == ResourceHandler.GetValue("ArchiveReport.DriverCardRetrievalProtocol", Globals.GetInstance().Culture))
					iRetVal = boReports.GetDriverRetrievalP(strStart, strEnd, arrCode, ref ds, strSite);
				else if (strType == ResourceHandler.GetValue("ArchiveReport.DriverCardArchiveSummary", Globals.GetInstance().Culture))
					iRetVal = boReports.DCArchiveSummaryReport(strStart, strEnd, arrCode, ref ds, strSite);
				else if (strType == ResourceHandler.GetValue("ArchiveReport.DriverCardDownloadReminder", Globals.GetInstance().Culture))
					iRetVal = boReports.GetADrvDownloadReminder(Convert.ToInt32(strSite), strStart, strEnd, arrCode, ref ds);
				else if (strType == ResourceHandler.GetValue("ArchiveReport.VehicleUnitRetrievalProtocol", Globals.GetInstance().Culture))
					iRetVal = boReports.VURetrievalPReport(strStart, strEnd, arrCode, ref ds, strSite);
				else if (strType == ResourceHandler.GetValue("ArchiveReport.VehicleUnitArchiveSummary", Globals.GetInstance().Culture))
					iRetVal = boReports.GetAVehicleUnitArchivesummary(Convert.ToInt32(strSite), strStart, strEnd, arrCode, ref ds);
				else if (strType == ResourceHandler.GetValue("ArchiveReport.VehicleUnitDownloadReminder", Globals.GetInstance().Culture))
					iRetVal = boReports.GetAVehicleUnitDownloadReminder(Convert.ToInt32(strSite), strStart, strEnd, arrCode, ref ds);
				else if (strType == ResourceHandler.GetValue("ArchiveReport.DriverCardGapOverView", Globals.GetInstance().Culture))
					iRetVal = boReports.GetDrvGAPOverview(Convert.ToInt32(strSite), strStart, strEnd, arrCode, ref ds);
				else if (strType == ResourceHandler.GetValue("ArchiveReport.VehicleUnitGapOverview", Globals.GetInstance().Culture))
					iRetVal = boReports.GetVehGAPOverview(Convert.ToInt32(strSite), strStart, strEnd, arrCode, ref ds);
				// A non-zero code or a DataSet without tables counts as failure; on success only
				// Tables[0] reaches the report, and extra tables are ignored.
				if (iRetVal != 0 || ds.Tables.Count == 0)
				{
					Logger.GetInstance().Log("Query For Archive Report Failed: " + strType, "LoadSelectedReport", "UIArchiveCrystalReport.cs");
					MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return -1;
				}
				ShowReport(ds.Tables[0], strType);
				return 0;
			}
			catch (Exception ex)
			{
				// Exceptions are only logged here, so the user sees an empty viewer.
				Logger.GetInstance().Log("Error : " + ex.Message, "LoadSelectedReport", "UIArchiveCrystalReport.cs");
				return -1;
			}
		}

		private void ShowReport(DataTable dtData, string strTitle)
		{
			// A fresh report object per call, bound to the given table and titled with the given
			// text, replaces whatever the viewer showed before.
			ReportClass rpt = new ReportClass();
			rpt.SetDataSource(dtData);
			rpt.SummaryInfo.ReportTitle = strTitle;
			m_crystalReportViewer.ReportSource = rpt;
		}

		/// <summary>
		/// Shared tail of the two retrieval methods. The key goes untranslated into the log and
		/// translated into the report title.
		/// </summary>
		private int ShowQueried(int iRetVal, DataSet ds, string strTitleKey)
		{
			if (iRetVal != 0 || ds.Tables.Count == 0)
			{
				Logger.GetInstance().Log("Query For Archive Report Failed: " + strTitleKey, "ShowQueried", "UIArchiveCrystalReport.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}
			ShowReport(ds.Tables[0], ResourceHandler.GetValue(strTitleKey, Globals.GetInstance().Culture));
			return 0;
		}

		/// <summary>Retrieval protocol of the driver cards just retrieved.</summary>
		public int DCRetrievalProtocol(string strStartDate, string strEndDate, string[] arrDriverList, string strSiteID)
		{
			DataSet ds = new DataSet();
			// The query fills ds through the ref parameter; its code and ds go to ShowQueried,
			// which decides between the error message and the report.
			int iRetVal = new BOReports().GetDriverRetrievalP(strStartDate, strEndDate, arrDriverList, ref ds, strSiteID);
			return ShowQueried(iRetVal, ds, "ArchiveReport.DriverCardRetrievalProtocol");
		}

		/// <summary>Retrieval protocol of the vehicle units just retrieved.</summary>
		public int VURetrievalPReport(string strStartDate, string strEndDate, string[] arrVehicleCode, string strSiteID)
		{
			DataSet ds = new DataSet();
			int iRetVal = new BOReports().VURetrievalPReport(strStartDate, strEndDate, arrVehicleCode, ref ds, strSiteID);
			return ShowQueried(iRetVal, ds, "ArchiveReport.VehicleUnitRetrievalProtocol");
		}

		/// <summary>The home page's driver-card reminder rows, already read.</summary>
		public void DriverCardDownloadReminderReport(DataTable dtReminder)
		{
			// The reminder rows are passed in already read, so there is no query and no error
			// check; the table goes straight to the report.
			ShowReport(dtReminder, ResourceHandler.GetValue("ArchiveReport.DriverCardDownloadReminder", Globals.GetInstance().Culture));
		}

		/// <summary>The home page's vehicle-unit reminder rows, already read.</summary>
		public void VehicleUnitReminderReport(DataTable dtReminder)
		{
			ShowReport(dtReminder, ResourceHandler.GetValue("ArchiveReport.VehicleUnitDownloadReminder", Globals.GetInstance().Culture));
		}

		public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			// The wait cursor covers the panel rebuild and is reset to the default at the end of
			// the method.
			Cursor.Current = Cursors.WaitCursor;
			m_AppWindow = inAppWindow;
			m_PanelContent = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;

			inPanelContent.SuspendLayout();
			// Clearing removes the previous page's controls before the viewer is added, so only
			// the report remains in the content area.
			inPanelContent.Controls.Clear();
			m_crystalReportViewer.Zoom(1);
			inPanelContent.Controls.Add(this.m_crystalReportViewer);
			inPanelContent.ResumeLayout();

			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			inPanelContentNavigation.Controls.Add(this.m_cmdBack);
			inPanelContentNavigation.ResumeLayout();

			inPanelCountryIdentifier.SuspendLayout();
			// The country identifier panel is left empty on this page.
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Back to the archive report selection in the same panels.
		/// </summary>
		private void m_cmdBack_Click(object sender, System.EventArgs e)
		{
			// A new selection page is built on each click and attached to the panels kept by
			// AttachToContentPanel, so this page must have been attached first.
			UIArchiveListReports objArchiveList = new UIArchiveListReports();
			objArchiveList.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
		}
	}
}
