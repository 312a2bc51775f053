/*
 * Collects a site, an evaluation month, a from/to period, a set of checked drivers and a target
 * (evaluation or a client PC folder), then hands that choice to UIDCAuthArchRetrieval. The
 * constructor builds the controls and calls LoadParameters, which restores the previous choice and
 * fills the driver list. It then calls AttachToContentPanel, which moves the controls into the
 * main window's three panels in place of whatever was there. Changing the site, the month or
 * either date refills the driver list through DBArchive.GetDriverList. Static fields shared by
 * every instance carry the last choice that passed the Retrieval checks into the next visit to the
 * page.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Driver card archive retrieval (menu entry RetrievalDC): the site, the period and the drivers
	/// whose archived driver card files are wanted, and where they go (for evaluation or a folder
	/// of the client PC). Retrieval hands the choice to UIDCAuthArchRetrieval, which lists the
	/// files and transfers them; it comes back here when nothing is retrieved.
	/// </summary>
	public class UIDCArchiveRetrieval : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the three group boxes; AttachToContentPanel moves it into the main window's
		/// content panel, which also takes it off this form because a control has only one parent.
		/// </summary>
		private System.Windows.Forms.Panel panelContentSubPanel;
		private System.Windows.Forms.Label m_lblSite;
		private System.Windows.Forms.ComboBox m_cboSite;
		private System.Windows.Forms.Label m_lblEvaluationMonth;
		private System.Windows.Forms.TextBox m_txtEvaluationMonth;
		private System.Windows.Forms.Button m_cmdMonthValue;
		private System.Windows.Forms.GroupBox m_grpTimePeriod;
		private System.Windows.Forms.Label m_lblDateFrom;
		private System.Windows.Forms.TextBox m_txtFromDate;
		private System.Windows.Forms.Button m_cmdFromDate;
		private System.Windows.Forms.Label m_lblDateTo;
		private System.Windows.Forms.TextBox m_txtToDate;
		private System.Windows.Forms.Button m_cmdToDate;
		private System.Windows.Forms.GroupBox m_grpDriverList;
		private System.Windows.Forms.ListView m_lvwDriverList;
		private System.Windows.Forms.GroupBox m_grpTargetSelection;
		private System.Windows.Forms.RadioButton m_optForEvaluation;
		private System.Windows.Forms.RadioButton m_optClientPC;
		private System.Windows.Forms.TextBox m_txtClientPC;
		private System.Windows.Forms.Button m_cmdClientPC;
		private System.Windows.Forms.Button m_cmdRetrieval;

		/// <summary>
		/// Set by AttachToContentPanel and passed on by ref to UIDCAuthArchRetrieval, so the next
		/// page can replace this page's controls in the same panels.
		/// </summary>
		private MainWindow m_AppWindow = null;
		private Panel m_PanelContent = null;
		private Panel m_PanelContentNavigation = null;
		private Panel m_PanelCountryIdentifier = null;
		/// <summary>
		/// Filled by DBGlobals.FillSiteCombo; DBGlobals.GetSelectedSiteCode uses it to turn the
		/// combo selection into a site code.
		/// </summary>
		private DataSet m_SiteDS = null;
		/// <summary>
		/// One instance, reused for every click on the client PC "..." button.
		/// </summary>
		private FolderBrowser m_FolderBrowser = new FolderBrowser();
		// The last choice, shown again when the user comes back to this page.
		private static string m_strSite = null;
		private static string m_strEval = null;
		private static string m_strStartDate = null;
		private static string m_strEndDate = null;
		private static string m_strTargetPath = null;
		/// <summary>
		/// True when the last retrieval went to a client PC folder; LoadParameters then checks that
		/// option, restores m_strTargetPath and enables the path controls.
		/// </summary>
		private static bool m_blnClientPC = false;

		public UIDCArchiveRetrieval(MainWindow inAppWindow, ref Panel pnlContent, ref Panel pnlContentNavigation, ref Panel pnlCountryIdentifier)
		{
			Logger.GetInstance().Log("Enter Function", "UIDCArchiveRetrieval", "UIDCArchiveRetrieval.cs");
			// The content font is used by the group boxes and the nav bar font by the Retrieval
			// button; both come from Globals font tables by key.
			Font fntContent = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Font fntNavBar = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

			this.panelContentSubPanel = new Panel();
			this.m_lblSite = new Label();
			this.m_cboSite = new ComboBox();
			this.m_lblEvaluationMonth = new Label();
			this.m_txtEvaluationMonth = new TextBox();
			this.m_cmdMonthValue = new Button();
			this.m_grpTimePeriod = new GroupBox();
			this.m_lblDateFrom = new Label();
			this.m_txtFromDate = new TextBox();
			this.m_cmdFromDate = new Button();
			this.m_lblDateTo = new Label();
			this.m_txtToDate = new TextBox();
			this.m_cmdToDate = new Button();
			this.m_grpDriverList = new GroupBox();
			this.m_lvwDriverList = new ListView();
			this.m_grpTargetSelection = new GroupBox();
			this.m_optForEvaluation = new RadioButton();
			this.m_optClientPC = new RadioButton();
			this.m_txtClientPC = new TextBox();
			this.m_cmdClientPC = new Button();
			this.m_cmdRetrieval = new Button();
			this.SuspendLayout();

			// site and evaluation month (country identifier panel)
			this.m_lblSite.Text = ResourceHandler.GetValue("RetrievalVU.Site", Globals.GetInstance().Culture);
			this.m_lblSite.Location = new Point(8, 10);
			this.m_lblSite.Size = new Size(60, 16);
			// DropDownList lets the user pick only listed sites, so setting Text in LoadParameters
			// selects the item that has that text.
			this.m_cboSite.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cboSite.Location = new Point(72, 7);
			this.m_cboSite.Size = new Size(200, 21);
			this.m_lblEvaluationMonth.Text = ResourceHandler.GetValue("RetrievalVU.EvaluationMonth", Globals.GetInstance().Culture);
			this.m_lblEvaluationMonth.Location = new Point(300, 10);
			this.m_lblEvaluationMonth.Size = new Size(110, 16);
			// Read-only, so the month and both dates change only through their "..." buttons and
			// the handlers that refill the list.
			this.m_txtEvaluationMonth.ReadOnly = true;
			this.m_txtEvaluationMonth.Location = new Point(414, 7);
			this.m_txtEvaluationMonth.Size = new Size(120, 20);
			this.m_cmdMonthValue.Location = new Point(538, 6);
			this.m_cmdMonthValue.Size = new Size(24, 22);
			this.m_cmdMonthValue.Text = "...";
			this.m_cmdMonthValue.Click += new EventHandler(m_cmdMonthValue_Click);

			// period
			this.m_lblDateFrom.Text = ResourceHandler.GetValue("RetrievalVU.DateFrom", Globals.GetInstance().Culture);
			this.m_lblDateFrom.Location = new Point(8, 24);
			this.m_lblDateFrom.Size = new Size(80, 16);
			this.m_txtFromDate.ReadOnly = true;
			this.m_txtFromDate.Location = new Point(92, 21);
			this.m_txtFromDate.Size = new Size(100, 20);
			this.m_cmdFromDate.Location = new Point(196, 20);
			this.m_cmdFromDate.Size = new Size(24, 22);
			this.m_cmdFromDate.Text = "...";
			this.m_cmdFromDate.Click += new EventHandler(m_cmdFromDate_Click);
			this.m_lblDateTo.Text = ResourceHandler.GetValue("RetrievalVU.DateTo", Globals.GetInstance().Culture);
			this.m_lblDateTo.Location = new Point(240, 24);
			this.m_lblDateTo.Size = new Size(80, 16);
			this.m_txtToDate.ReadOnly = true;
			this.m_txtToDate.Location = new Point(324, 21);
			this.m_txtToDate.Size = new Size(100, 20);
			this.m_cmdToDate.Location = new Point(428, 20);
			this.m_cmdToDate.Size = new Size(24, 22);
			this.m_cmdToDate.Text = "...";
			this.m_cmdToDate.Click += new EventHandler(m_cmdToDate_Click);
			this.m_grpTimePeriod.Text = ResourceHandler.GetValue("RetrievalVU.DateSelection", Globals.GetInstance().Culture);
			this.m_grpTimePeriod.Location = new Point(8, 8);
			this.m_grpTimePeriod.Size = new Size(560, 52);
			this.m_grpTimePeriod.Font = fntContent;
			this.m_grpTimePeriod.Controls.AddRange(new Control[] { m_lblDateFrom, m_txtFromDate, m_cmdFromDate, m_lblDateTo, m_txtToDate, m_cmdToDate });

			// drivers: name, last download, archive status and (hidden) driver code
			this.m_lvwDriverList.CheckBoxes = true;
			this.m_lvwDriverList.View = View.Details;
			this.m_lvwDriverList.FullRowSelect = true;
			this.m_lvwDriverList.Location = new Point(8, 20);
			this.m_lvwDriverList.Size = new Size(544, 230);
			this.m_lvwDriverList.Columns.Add(ResourceHandler.GetValue("RetrievalDC.Name", Globals.GetInstance().Culture), 240, HorizontalAlignment.Left);
			this.m_lvwDriverList.Columns.Add(ResourceHandler.GetValue("RetrievalVU.DownloadDate", Globals.GetInstance().Culture), 140, HorizontalAlignment.Left);
			this.m_lvwDriverList.Columns.Add(ResourceHandler.GetValue("RetrievalDC.RetStatus", Globals.GetInstance().Culture), 140, HorizontalAlignment.Left);
			// Zero-width hidden column holding KF_DRV_CODE; m_cmdRetrieval_Click reads SubItems[3]
			// of each checked row to build the driver list it hands on.
			this.m_lvwDriverList.Columns.Add("", 0, HorizontalAlignment.Left);
			this.m_grpDriverList.Text = ResourceHandler.GetValue("DriverReport.DriverList", Globals.GetInstance().Culture);
			this.m_grpDriverList.Location = new Point(8, 64);
			this.m_grpDriverList.Size = new Size(560, 260);
			this.m_grpDriverList.Font = fntContent;
			this.m_grpDriverList.Controls.Add(this.m_lvwDriverList);

			// target
			this.m_optForEvaluation.Text = ResourceHandler.GetValue("RetrievalVU.ForEvaluation", Globals.GetInstance().Culture);
			this.m_optForEvaluation.Location = new Point(8, 20);
			this.m_optForEvaluation.Size = new Size(160, 20);
			// Evaluation is the default target, which is why the client PC path box and its button
			// start disabled.
			this.m_optForEvaluation.Checked = true;
			this.m_optForEvaluation.Click += new EventHandler(m_optTarget_Click);
			this.m_optClientPC.Text = ResourceHandler.GetValue("RetrievalVU.ClientPC", Globals.GetInstance().Culture);
			this.m_optClientPC.Location = new Point(8, 44);
			this.m_optClientPC.Size = new Size(120, 20);
			this.m_optClientPC.Click += new EventHandler(m_optTarget_Click);
			this.m_txtClientPC.Location = new Point(132, 43);
			this.m_txtClientPC.Size = new Size(360, 20);
			this.m_txtClientPC.Enabled = false;
			this.m_cmdClientPC.Location = new Point(496, 42);
			this.m_cmdClientPC.Size = new Size(24, 22);
			this.m_cmdClientPC.Text = "...";
			this.m_cmdClientPC.Enabled = false;
			this.m_cmdClientPC.Click += new EventHandler(m_cmdClientPC_Click);
			this.m_grpTargetSelection.Text = ResourceHandler.GetValue("RetrievalVU.TargetSelection", Globals.GetInstance().Culture);
			this.m_grpTargetSelection.Location = new Point(8, 328);
			this.m_grpTargetSelection.Size = new Size(560, 72);
			this.m_grpTargetSelection.Font = fntContent;
			this.m_grpTargetSelection.Controls.AddRange(new Control[] { m_optForEvaluation, m_optClientPC, m_txtClientPC, m_cmdClientPC });

			this.panelContentSubPanel.Dock = DockStyle.Fill;
			// The group boxes stack vertically at y = 8, 64 and 328 inside the sub panel.
			this.panelContentSubPanel.Controls.AddRange(new Control[] { m_grpTimePeriod, m_grpDriverList, m_grpTargetSelection });

			this.m_cmdRetrieval.BackColor = SystemColors.ActiveBorder;
			this.m_cmdRetrieval.Font = fntNavBar;
			this.m_cmdRetrieval.Location = new Point(16, 7);
			this.m_cmdRetrieval.Size = new Size(86, 40);
			this.m_cmdRetrieval.Text = ResourceHandler.GetValue("RetrievalVU.Retrieval", Globals.GetInstance().Culture);
			this.m_cmdRetrieval.Click += new EventHandler(m_cmdRetrieval_Click);

			this.Controls.Add(this.panelContentSubPanel);
			this.Name = "UIDCArchiveRetrieval";
			this.Text = "KISCAN";
			this.ResumeLayout(false);

			// LoadParameters needs the controls built; AttachToContentPanel runs last and moves
			// the filled controls into the main window.
			LoadParameters();
			AttachToContentPanel(inAppWindow, ref pnlContent, ref pnlContentNavigation, ref pnlCountryIdentifier);
		}

		private void LoadParameters()
		{
			// Must run before the saved site is restored, because the combo needs its items before
			// a saved name can be selected.
			DBGlobals.FillSiteCombo(m_cboSite, ref m_SiteDS);
			if (m_strSite != null)
				m_cboSite.Text = m_strSite;
			// Fallback order: the month saved by the last retrieval, then the session's
			// "EvaluationMonth", then the current month in "MonthName,Year" form.
			string strEval = (m_strEval != null) ? m_strEval : Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
			if (strEval == null || strEval.Trim().Length == 0)
				strEval = CommonFunctions.GetMonthName(DateTime.Now.Month) + "," + DateTime.Now.Year;
			m_txtEvaluationMonth.Text = strEval;
			// The saved dates are used only when both exist; otherwise the period becomes the
			// whole evaluation month.
			if (m_strStartDate != null && m_strEndDate != null)
			{
				m_txtFromDate.Text = m_strStartDate;
				m_txtToDate.Text = m_strEndDate;
			}
			else
				SetMonthPeriod();
			if (m_blnClientPC)
			{
				m_optClientPC.Checked = true;
				m_txtClientPC.Text = m_strTargetPath;
				m_txtClientPC.Enabled = true;
				m_cmdClientPC.Enabled = true;
			}
			// Attached only after the saved site is restored, so the restore does not trigger an
			// extra refill; the list is then filled once here.
			m_cboSite.SelectedIndexChanged += new EventHandler(m_cboSite_SelectedIndexChanged);
			FillDriverList();
		}

		// The period is the whole evaluation month.
		private void SetMonthPeriod()
		{
			// For a February in a leap year DaysInMonth gives 29, so the period runs from the 1st
			// to the 29th of that month.
			DateTime dtMonth = CommonFunctions.MonthYearToDate(m_txtEvaluationMonth.Text);
			m_txtFromDate.Text = CommonFunctions.DateToString(new DateTime(dtMonth.Year, dtMonth.Month, 1));
			m_txtToDate.Text = CommonFunctions.DateToString(new DateTime(dtMonth.Year, dtMonth.Month, DateTime.DaysInMonth(dtMonth.Year, dtMonth.Month)));
		}

		/// <summary>
		/// Lists the drivers of the selected site that hold a driver card in the period, with the
		/// last download and its archive status.
		/// </summary>
		private void FillDriverList()
		{
			// Cleared first, so every early return below leaves an empty list, and Retrieval then
			// refuses to go on for lack of checked drivers.
			m_lvwDriverList.Items.Clear();
			string strSiteId = DBGlobals.GetSelectedSiteCode(m_cboSite, m_SiteDS);
			// Without a site code or either date there is nothing to query, and no message is
			// shown.
			if (strSiteId == null || strSiteId == "" || m_txtFromDate.Text == "" || m_txtToDate.Text == "")
				return;
			DataSet dsDriver = new DataSet();
			// Returns 0 on success; any other code is logged with its value and reported, and the
			// list stays empty.
			int iRet = new DBArchive().GetDriverList(strSiteId, ref dsDriver, m_txtFromDate.Text, m_txtToDate.Text);
			if (iRet != 0)
			{
				Logger.GetInstance().Log("Error : " + iRet, "FillDriverList", "UIDCArchiveRetrieval.cs");
				MessageBox.Show(ResourceHandler.GetValue("RetrievalDC.ListViewFailsToLoad", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			foreach (DataRow dr in dsDriver.Tables[0].Rows)
			{
				ListViewItem item = new ListViewItem(Convert.ToString(dr["WholeName"]));
				// A null last download date shows as an empty cell; others are shown in the
				// current culture's short date format.
				item.SubItems.Add(dr.IsNull("KF_LASTDOWNLOAD_DATE") ? "" : Convert.ToDateTime(dr["KF_LASTDOWNLOAD_DATE"]).ToShortDateString());
				item.SubItems.Add(Convert.ToString(dr["KF_ARCHIVE_STATUS"]));
				item.SubItems.Add(Convert.ToString(dr["KF_DRV_CODE"]));
				m_lvwDriverList.Items.Add(item);
			}
		}

		/// <summary>
		/// Only this page's controls are shown, inside the main window's panels; the form itself is
		/// never displayed. Each panel's existing controls are cleared first, so the previous page
		/// disappears.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			Logger.GetInstance().Log("Enter Function", "AttachToContentPanel", "UIDCArchiveRetrieval.cs");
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
			inPanelContentNavigation.Controls.Add(m_cmdRetrieval);
			inPanelContentNavigation.ResumeLayout();
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			// The site and month controls were never put into a group box, so they can be added
			// straight into the country identifier panel.
			inPanelCountryIdentifier.Controls.AddRange(new Control[] { m_lblSite, m_cboSite, m_lblEvaluationMonth, m_txtEvaluationMonth, m_cmdMonthValue });
			inPanelCountryIdentifier.ResumeLayout();
		}

		private void m_cboSite_SelectedIndexChanged(object sender, EventArgs e)
		{
			FillDriverList();
		}

		private void m_cmdMonthValue_Click(object sender, EventArgs e)
		{
			DateDialog dt = new DateDialog();
			// The dialog opens on the current evaluation month at day 1.
			dt.SetMonth(m_txtEvaluationMonth.Text, 1);
			dt.ShowDialog();
			// The month text is rebuilt from the dialog's month and year using the localized
			// "EvaluationMonth." resource. The period is then reset to that whole month, replacing
			// any dates picked by hand, and the list is refilled.
			m_txtEvaluationMonth.Text = ResourceHandler.GetValue("EvaluationMonth." + dt.GetMonthString(), Globals.GetInstance().Culture) + "," + dt.GetYear().ToString();
			SetMonthPeriod();
			FillDriverList();
		}

		private void m_cmdFromDate_Click(object sender, EventArgs e)
		{
			PickDate(m_txtFromDate);
		}

		private void m_cmdToDate_Click(object sender, EventArgs e)
		{
			PickDate(m_txtToDate);
		}

		// Lets the user pick a date for the box; a period that ends before it starts is refused.
		private void PickDate(TextBox txtDate)
		{
			string strOld = txtDate.Text;
			// An empty box starts the dialog at today; otherwise it starts at the box's current
			// date.
			DateTime dtOld = (strOld == "") ? DateTime.Today : CommonFunctions.StringToDate(strOld);
			DateDialog dt = new DateDialog();
			dt.SetMonth(CommonFunctions.GetMonthName(dtOld.Month) + "," + dtOld.Year, dtOld.Day);
			dt.ShowDialog();
			// Formatted with the current date format so that CommonFunctions.StringToDate can read
			// it back in the check below; an empty result leaves the box unchanged.
			string strNew = dt.GetDate(CommonFunctions.GetCurrentDateFormat());
			if (strNew == "")
				return;
			txtDate.Text = strNew;
			// The check runs after the new date is written. If From holds the 10th and the user
			// picks the 5th of the same month for To, From > To, so the message appears, To is
			// restored and the list is not refilled.
			if (m_txtFromDate.Text != "" && m_txtToDate.Text != ""
				&& CommonFunctions.StringToDate(m_txtFromDate.Text) > CommonFunctions.StringToDate(m_txtToDate.Text))
			{
				MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.validateDate", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				txtDate.Text = strOld;
				return;
			}
			FillDriverList();
		}

		private void m_optTarget_Click(object sender, EventArgs e)
		{
			// The path box and its button are usable only while the client PC option is checked.
			m_txtClientPC.Enabled = m_optClientPC.Checked;
			m_cmdClientPC.Enabled = m_optClientPC.Checked;
		}

		private void m_cmdClientPC_Click(object sender, EventArgs e)
		{
			m_FolderBrowser.ShowDialog();
			// A null or blank path leaves the box's previous text unchanged.
			if (m_FolderBrowser.DirectoryPath != null && m_FolderBrowser.DirectoryPath.Trim().Length > 0)
				m_txtClientPC.Text = m_FolderBrowser.DirectoryPath;
		}

		private void m_cmdRetrieval_Click(object sender, EventArgs e)
		{
			Logger.GetInstance().Log("Enter Function", "m_cmdRetrieval_Click", "UIDCArchiveRetrieval.cs");
			// At least one checked driver is required before anything is stored or handed on.
			if (m_lvwDriverList.CheckedItems.Count == 0)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.SelectDriver", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			m_blnClientPC = m_optClientPC.Checked;
			// For evaluation the literal "IFS" is passed on as the target path instead of a
			// folder.
			m_strTargetPath = m_blnClientPC ? m_txtClientPC.Text.Trim() : "IFS";
			// The client PC folder must already exist; on failure the box gets focus. The target
			// flag and path were already saved above.
			if (m_blnClientPC && !Directory.Exists(m_strTargetPath))
			{
				MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.ValidFolder", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				m_txtClientPC.Focus();
				return;
			}
			// The rest of the choice is saved only once every check has passed, so LoadParameters
			// shows it on the next visit.
			m_strSite = m_cboSite.Text;
			m_strEval = m_txtEvaluationMonth.Text;
			m_strStartDate = m_txtFromDate.Text;
			m_strEndDate = m_txtToDate.Text;
			// Driver codes from the hidden column, trimmed, in the order of the checked items.
			string[] arrDriverList = new string[m_lvwDriverList.CheckedItems.Count];
			for (int i = 0; i < arrDriverList.Length; i++)
			{
				arrDriverList[i] = m_lvwDriverList.CheckedItems[i].SubItems[3].Text.Trim();
			}
			try
			{
				// The site code, site name and evaluation month are written to Globals, and
				// CurrentOperation is set on the main window's Globals, before the next page is
				// built.
				string strSiteCode = DBGlobals.GetSelectedSiteCode(m_cboSite, m_SiteDS);
				Globals.GetInstance().SiteCode = strSiteCode;
				Globals.GetInstance().Site = m_strSite;
				Globals.GetInstance().EvaluationMonth = m_strEval;
				m_AppWindow.Globals.CurrentOperation = "Retrieval";
				// The new page's constructor receives the panels by ref and does the rest; the
				// instance is not kept here. Any exception from this block is logged and shown as
				// a common error, and this page stays in place.
				new UIDCAuthArchRetrieval(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier, arrDriverList, m_blnClientPC, m_strTargetPath, m_strStartDate, m_strEndDate, strSiteCode);
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "m_cmdRetrieval_Click", "UIDCArchiveRetrieval.cs");
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
