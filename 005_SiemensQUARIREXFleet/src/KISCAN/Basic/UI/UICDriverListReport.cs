using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Security.Principal;
using ZentaRio;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Data.OleDb;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Form for the driver list report.
	/// </summary>	
	public partial class UICDriverListReport : System.Windows.Forms.Form
	{
		#region Variables Declaration
		/// <summary>
		/// Holds button control to select evaluation month .
		/// </summary>
		internal System.Windows.Forms.Button m_cmdMonthValue;

		/// <summary>
		/// Holds label control to show evaluation month .
		/// </summary>
		internal System.Windows.Forms.Label m_lblEvaluationMonth;

		/// <summary>
		/// Holds label control to show site .
		/// </summary>
		internal System.Windows.Forms.Label m_lblSite;

		/// <summary>
		/// Holds button control to open print form .
		/// </summary>
		private System.Windows.Forms.Button m_cmdPrint;
		
		/// <summary>
		/// Holds button control to select calendar end date .
		/// </summary>
		private System.Windows.Forms.Button m_cmdCalenderEnd;
		
		/// <summary>
		/// Holds button control to select calendar start date .
		/// </summary>
		private System.Windows.Forms.Button m_cmdCalenderStart;
		
		/// <summary>
		/// Holds button control to Generate CSV  .
		/// </summary>
		private System.Windows.Forms.Button m_cmdGenerateCSV;
		
		/// <summary>
		/// Holds button control to select to date .
		/// </summary>
		private System.Windows.Forms.Button m_cmdToDate;
		
		/// <summary>
		/// Holds button control to select from date .
		/// </summary>
		private System.Windows.Forms.Button m_cmdFromDate;
		
		/// <summary>
		/// Holds button control to unload the form .
		/// </summary>
		private System.Windows.Forms.Button m_cmdCancel;
		
		/// <summary>
		/// Holds the groupbox control .
		/// </summary>
		private System.Windows.Forms.GroupBox m_grpDateFormat;
		
		/// <summary>
		/// Holds the groupbox control .
		/// </summary>
		private System.Windows.Forms.GroupBox m_grpTimePeriod;
		
		/// <summary>
		/// Holds the groupbox control .
		/// </summary>
		private System.Windows.Forms.GroupBox m_grpDriverList; 

		/// <summary>
		/// Holds the groupbox control .
		/// </summary>
		private System.Windows.Forms.GroupBox m_grpReportSelection;

		/// <summary>
		/// Holds combo box control for date formats .
		/// </summary>
		private System.Windows.Forms.ComboBox m_cboDateFormat; 

		/// <summary>
		/// Holds combo box control for sites .
		/// </summary>
		internal System.Windows.Forms.ComboBox m_cboSite;
		
		/// <summary>
		/// Holds combo box control for driver report types .
		/// </summary>
		private System.Windows.Forms.ComboBox m_cboDriverReportType;
		
		/// <summary>
		/// Holds label control to show To date .
		/// </summary>
		private System.Windows.Forms.Label m_lblDateTo;

		/// <summary>
		/// Holds label control to show From date .
		/// </summary>
		private System.Windows.Forms.Label m_lblDateFrom;
		
		/// <summary>
		/// Holds label control to show end date .
		/// </summary>
		private System.Windows.Forms.Label m_lblEndDate;
		
		/// <summary>
		/// Holds label control to show start date .
		/// </summary>
		private System.Windows.Forms.Label m_lblStartDate;
		
		/// <summary>
		/// Holds textbox control to show calendar end date .
		/// </summary>
		private System.Windows.Forms.TextBox m_txtEndDate;
		
		/// <summary>
		/// Holds textbox control to show calendar start date .
		/// </summary>
		private System.Windows.Forms.TextBox m_txtStartDate;
		
		/// <summary>
		/// Holds textbox control to show evaluation months .
		/// </summary>
		private System.Windows.Forms.TextBox m_txtEvaluationMonth;
		
		/// <summary>
		/// Holds textbox control to show to date .
		/// </summary>
		private System.Windows.Forms.TextBox m_txtToDate;

		/// <summary>
		/// Holds textbox control to show from date .
		/// </summary>
		private System.Windows.Forms.TextBox m_txtFromDate; 
		
		/// <summary>
        /// Holds the optIndividualDate radio button indicating whether the individual date option has been
        /// selected from Report Selection Group
        /// </summary>
        private System.Windows.Forms.RadioButton m_optIndividualDate;

        /// <summary>
        /// Holds the optEvaluationMonth radio button indicating whether the Evaluation Month option has been
        /// selected from Report Selection Group
        /// </summary>
        private System.Windows.Forms.RadioButton m_optEvaluationMonth;

		/// <summary>
        /// Hold m_optNone Radio button indicating whether no option has been
		/// selected from Driver Group
		/// </summary>
		private System.Windows.Forms.RadioButton m_optNone;

        /// <summary>
        /// Hold m_optIndividual Radio button indicating whether individual option has been
        /// selected from Driver Group
        /// </summary>
        private System.Windows.Forms.RadioButton m_optIndividual;

        /// <summary>
        /// Hold m_optAll Radio button indicating whether all option has been
        /// selected from Driver Group
        /// </summary>
		private System.Windows.Forms.RadioButton m_optAll; 
		
		/// <summary>
		/// Holds the listview control which will show the drivers .
		/// </summary>
		private System.Windows.Forms.ListView m_lvwDriverList;
		
		/// <summary>
		/// Holds the Header Associated with The Selectall checkbox .
		/// </summary>
		private System.Windows.Forms.ColumnHeader columnHeader1;

		/// <summary>
		/// These panels are private fields, so only code in this form's class, including its other
		/// partial class files, can reach them or the controls placed on them.
		/// </summary>
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		/// <summary>
		/// Holds panel control for the main content area of the form.
		/// </summary>
		private System.Windows.Forms.Panel panelContent;
		/// <summary>
		/// Holds panel control nested inside the content area of the form.
		/// </summary>
		private System.Windows.Forms.Panel panelContentSubPanel;

		/// <summary>
		/// Variable to decide whether to add the dateFormat with header or not .
		/// </summary>
		public bool bSelectInd=false; 
		
		/// <summary>
		/// Holds the selected driver report type .
		/// </summary>
		public string strDrvRptType;
		
		/// <summary>
		/// Holds the system date & time .
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		#endregion

		#region Selection kept for the report screens
		// Read by the report viewers (UICDriverListCrystalReport, UICDailyDriverActivityProtocol)
		// and restored by AttachToContentPanel when the user comes back to this screen.
		public static string[] strDriverIdNumber = null;
		public static string[] strDriverName = null;
		public static string[] strDriverDate = null;
		public static string[] strDriverChartCode = null;
		public static string startDate = null;
		public static string endDate = null;
		public static string m_strTypeOfReport = null;
		public static string m_strSiteName = null;
		// m_strType is "S" for a site and "D" for a driver group; m_siteCode and m_iSiteID hold
		// the site code or group id chosen in the site combo.
		public static string m_strType = null;
		public static string m_siteCode = null;
		public static int m_iSiteID = 0;
		public static bool m_bIndCheck = false;
		public static string m_strEvaluationMonthDate = null;
		public static string m_strDateFormat = null;
		public static string m_strStartDate = null;
		public static string m_strEndDate = null;
		public static string m_strDateFrom = null;
		public static string m_strDateTo = null;
		private static bool m_bEval = false;
		private static bool m_bInd = false;
		private static bool m_bAll = false;
		private static bool m_bNone = false;
		private static string m_From = null;
		private static string m_to = null;
		private static string m_Start = null;
		private static string m_End = null;
		private static string m_strSite = null;
		private static string m_strEval = null;
		private static string strSelectedDriver = null;
		// bHours is true while an hours-of-law analysis is being started; pBarValue is the
		// progress shown while it runs.
		private static bool bHours = false;
		private static int pBarValue = 0;
		private bool bWindow = true;
		private string[] strDriverNumber = null;
		private string[] strDrivNum = null;
		private string strDateFormat = null;
		#endregion

		#region GetSelectedDrivers
		/// <summary>
		/// Keeps the codes of the checked drivers (sub-item 3) as a comma-separated list, so that
		/// FillListView checks them again after the list is refilled.
		/// </summary>
		public void GetSelectedDrivers()
		{
			if (m_lvwDriverList.CheckedIndices.Count > 0)
			{
				strSelectedDriver = string.Empty;
				foreach (int iItemRequired in m_lvwDriverList.CheckedIndices)
				{
					strSelectedDriver = strSelectedDriver + m_lvwDriverList.Items[iItemRequired].SubItems[3].Text.Trim() + ",";
				}
				strSelectedDriver = strSelectedDriver.Substring(0, strSelectedDriver.Length - 1);
			}
		}
		#endregion

		#region ControlEvents
		private void OnEditEvaluationMonth(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			m_cmdMonthValue_Click(sender, EventArgs.Empty);
		}

		private void m_lvwDriverList_ColumnClicked(object sender, ColumnClickEventArgs e)
		{
			if (e.Column == 2)
				m_LogFileListColumnSorter.DataType = typeof(DateTime);
			else
				m_LogFileListColumnSorter.DataType = typeof(string);
			if (m_LogFileListColumnSorter.SortingOrder == System.Windows.Forms.SortOrder.Descending)
				m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Ascending;
			else
				m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Descending;
			m_LogFileListColumnSorter.ColumnIndex = e.Column;
			m_lvwDriverList.Sort();
		}

		private void m_cboDateFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetSelectedDrivers();
			m_lvwDriverList.Items.Clear();
			FillListView();
			if (m_optAll.Checked)
			{
				for (int i = 0; i < m_lvwDriverList.Items.Count; i++)
				{
					m_lvwDriverList.Items[i].Checked = true;
				}
				m_lvwDriverList.Enabled = false;
			}
		}
		#endregion

		#region Hours of law analysis
		/// <summary>
		/// Number of hours-of-law analyses queued or running (KT_HLSER_PARAM status 0 or 1).
		/// </summary>
		private int CurrentThreadCount(ref int iThreadCount)
		{
			return new BOReports().CurrentThreadCount(ref iThreadCount);
		}

		/// <summary>
		/// Polls the queued hours-of-law analysis while the progress bar is shown. When no analysis
		/// is left, the bar is hidden and a run that was queued (bRunAgain) is started again with
		/// the button that queued it (iReportClick 1: print, 2: CSV).
		/// </summary>
		/// <summary>
		/// Starts the hours law service when it is not running. When it still is not running, the
		/// user is told so and false is returned: nothing may be queued for it.
		/// </summary>
		private bool HLServiceRunning()
		{
			BOReports boReports = new BOReports();
			if (boReports.GetHLServiceStatus() != 1)
				boReports.StartHLService();
			if (boReports.GetHLServiceStatus() == 1)
				return true;
			MessageBox.Show(ResourceHandler.GetValue("HLAW.ServiceNotRunning", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return false;
		}

		public void Start_Timer()
		{
			timer1.Interval = 2000;
			timer1.Tick -= new EventHandler(timer1_Tick);
			timer1.Tick += new EventHandler(timer1_Tick);
			timer1.Enabled = true;
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			int iThreadCount = 0;
			if (CurrentThreadCount(ref iThreadCount) != 0 || iThreadCount == 0)
			{
				timer1.Enabled = false;
				pBarValue = 0;
				m_pBar.Value = 0;
				m_pBar.Hide();
				if (bRunAgain)
				{
					bRunAgain = false;
					if (iReportClick == 1)
						m_cmdPrint_Click(this, EventArgs.Empty);
					else if (iReportClick == 2)
						m_cmdGenerateCSV_Click(this, EventArgs.Empty);
				}
				return;
			}
			pBarValue = (m_pBar.Value + m_pBar.Step > m_pBar.Maximum) ? m_pBar.Minimum : m_pBar.Value + m_pBar.Step;
			m_pBar.Value = pBarValue;
		}
		#endregion

		#region FillSiteCombo
		/// <summary>
		/// Fills the site combo with a "Sites" header, one entry per site ("S" + site code), a
		/// "Driver Groups" header and one entry per driver group ("D" + group id), and selects the
		/// site of the session.
		/// </summary>
		public String FillSiteCombo(ComboBox cboSite)
		{
			alSiteCombo.Clear();
			DataSet results = new DataSet();
			int iReturn = new Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals().GetDriverSiteListReport(Globals.AccountId, ref results);
			if (iReturn != 0 || results == null)
			{
				Logger.GetInstance().Log("Error: " + iReturn, "FillSiteCombo", "UICDriverListReport.cs");
				return null;
			}
			string strFormat = Convert.ToString(Globals.GetInstance().Settings["SiteDisplay"]).Trim();
			string strSessionSite = Convert.ToString(Globals.GetInstance().SessionInfo["Site"]);
			int iSiteIndex = 1;
			alSiteCombo.Add(new VehicleSite(ResourceHandler.GetValue("DriverReport.GroupSiteCombo1", Globals.GetInstance().Culture), "S"));
			foreach (DataRow drSite in results.Tables["KT_SITES"].Rows)
			{
				string strSiteID = Convert.ToString(drSite["KF_SITE_ID"]);
				string strCode = "S" + Convert.ToString(drSite["KF_SITE_CODE"]);
				if (strSessionSite == Convert.ToString(drSite["KF_SITE_CODE"]))
					iSiteIndex = alSiteCombo.Count;
				if (strFormat.Equals("City,Site Code order by city"))
					alSiteCombo.Add(new VehicleSite(Convert.ToString(drSite["KF_CITY"]) + "," + strSiteID, strCode));
				else if (strFormat.Equals("Site Name, Site code order by site name"))
					alSiteCombo.Add(new VehicleSite(Convert.ToString(drSite["KF_SITE_NAME"]) + "," + strSiteID, strCode));
				else
					alSiteCombo.Add(new VehicleSite(strSiteID, strCode));
			}
			alSiteCombo.Add(new VehicleSite(ResourceHandler.GetValue("DriverReport.GroupSiteCombo2", Globals.GetInstance().Culture), "D"));
			foreach (DataRow drGroup in results.Tables["KT_CONFIGURATION_GROUP"].Rows)
			{
				alSiteCombo.Add(new VehicleSite(Convert.ToString(drGroup["kf_group_code"]), "D" + Convert.ToString(drGroup["kf_group_id"])));
			}
			cboSite.SelectedValueChanged -= new System.EventHandler(m_cboSite_SelectedValueChanged);
			cboSite.DataSource = alSiteCombo;
			cboSite.DisplayMember = "DisplayName";
			cboSite.ValueMember = "CodeName";
			if (iSiteIndex < alSiteCombo.Count)
				cboSite.SelectedIndex = iSiteIndex;
			SetSiteSelection();
			cboSite.SelectedValueChanged += new System.EventHandler(m_cboSite_SelectedValueChanged);
			return null;
		}

		// Splits the selected combo value, e.g. "S12" into type "S" and code "12". The two header
		// entries have no code, so type and code stay null for them.
		private void SetSiteSelection()
		{
			m_strType = null;
			m_siteCode = null;
			if (m_cboSite.SelectedIndex == -1 || m_cboSite.SelectedValue == null)
				return;
			string str = m_cboSite.SelectedValue.ToString();
			if (str.Length > 1)
			{
				m_strType = str.Substring(0, 1);
				m_siteCode = str.Substring(1);
				m_iSiteID = Convert.ToInt32(m_siteCode);
				if (m_strType == "S")
					Globals.GetInstance().SessionInfo["Site"] = m_siteCode;
			}
		}

		private void m_cboSite_SelectedValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				m_lvwDriverList.Items.Clear();
				SetSiteSelection();
				if (m_siteCode != null)
					FillListView();
			}
			catch (Exception exc)
			{
				Logger.GetInstance().Log("Error: " + exc.Message, "m_cboSite_SelectedValueChanged", "UICDriverListReport.cs");
			}
		}
		#endregion

		#region AttachToContentPanel
		public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			Logger.GetInstance().Log("Enter Function", "AttachToContentPanel", "UICDriverListReport.cs");
			m_AppWindow = inAppWindow;
			m_PanelContent = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;

			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(panelContentSubPanel);
			inPanelContent.ResumeLayout();
			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			inPanelContentNavigation.Controls.Add(m_cmdGenerateCSV);
			inPanelContentNavigation.Controls.Add(m_cmdCancel);
			inPanelContentNavigation.Controls.Add(m_cmdPrint);
			inPanelContentNavigation.Controls.Add(m_pBar);
			inPanelContentNavigation.ResumeLayout();
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.Controls.Add(m_cmdMonthValue);
			inPanelCountryIdentifier.Controls.Add(m_txtEvaluationMonth);
			inPanelCountryIdentifier.Controls.Add(m_lblEvaluationMonth);
			inPanelCountryIdentifier.Controls.Add(m_lblSite);
			inPanelCountryIdentifier.Controls.Add(m_cboSite);
			inPanelCountryIdentifier.ResumeLayout();

			// The choices of the last report run are put back.
			if (m_strTypeOfReport != null)
				m_cboDriverReportType.Text = m_strTypeOfReport;
			if (m_strEval != null)
			{
				m_txtEvaluationMonth.Text = m_strEval;
				m_strEvaluationMonthDate = m_strEval;
			}
			if (m_strDateFormat != null)
				m_cboDateFormat.Text = m_strDateFormat;
			if (m_bEval)
				m_optEvaluationMonth.Checked = true;
			if (m_bInd)
			{
				m_optIndividualDate.Checked = true;
				m_cmdFromDate.Enabled = true;
				m_cmdToDate.Enabled = true;
				if (m_From != null)
					m_txtFromDate.Text = m_From;
				if (m_to != null)
					m_txtToDate.Text = m_to;
			}
			if (m_Start != null)
				m_txtStartDate.Text = m_Start;
			if (m_End != null)
				m_txtEndDate.Text = m_End;
			if (m_bAll)
				m_optAll.Checked = true;
			if (m_bNone)
				m_optNone.Checked = true;
			if (m_bIndCheck)
				m_optIndividual.Checked = true;

			FillListView();
			if (m_optAll.Checked)
			{
				for (int i = 0; i < m_lvwDriverList.Items.Count; i++)
				{
					m_lvwDriverList.Items[i].Checked = true;
				}
				m_lvwDriverList.BackColor = Color.White;
				m_lvwDriverList.Enabled = false;
			}
			else if (m_optNone.Checked)
				m_lvwDriverList.Enabled = false;
		}
		#endregion
	}
}
