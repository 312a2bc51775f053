/*
 * Builds the driver card archive settings page from code: three tabs and the OK and Cancel
 * buttons, then places them in the main window's panels and fills them from BOSettings. Loading
 * takes an update stamp for each tab and a baseline string of each tab's control values. TabState
 * compares the controls against that baseline to detect changes. OK, an AutoSave tab change and
 * the main window's callback all work from that comparison. Each tab is saved separately with its
 * own stamp through SaveTab, and every successful save or a cancel reloads the page, which renews
 * the stamps and baselines.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// The driver card archive settings (parameter code 19 of the operator): the columns of the
	/// driver card archive summary and overview, and the retrieval's folder and delete prompt.
	/// </summary>
	public class UIDCArchiveOptions
	{
		/// <summary>
		/// The tab order built by the constructor (0 summary, 1 overview, 2 retrieval) is the index
		/// used by TabState, SaveTab and m_strBaseline.
		/// </summary>
		private System.Windows.Forms.TabControl tbcDCArchOpt;
		private System.Windows.Forms.TabPage tabSummary;
		private System.Windows.Forms.TabPage tabOverview;
		private System.Windows.Forms.TabPage tabRetrieval;
		private System.Windows.Forms.GroupBox grpbxListViewSummary;
		private System.Windows.Forms.GroupBox grpbxListViewOverview;
		private System.Windows.Forms.GroupBox grpbxRetrieval;
		private System.Windows.Forms.CheckBox chkDriverCardNumberSumm;
		private System.Windows.Forms.CheckBox chkIssuingNationSumm;
		private System.Windows.Forms.CheckBox chkDownloadDateTimeSumm;
		private System.Windows.Forms.CheckBox chkArchiveDateSumm;
		private System.Windows.Forms.CheckBox chkFirstActivitySumm;
		private System.Windows.Forms.CheckBox chkLastActivitySumm;
		private System.Windows.Forms.CheckBox chkFileSizeSumm;
		private System.Windows.Forms.CheckBox chkFileNameSumm;
		private System.Windows.Forms.CheckBox chkCommentSumm;
		private System.Windows.Forms.CheckBox chkDriverCardNumberOver;
		private System.Windows.Forms.CheckBox chkIssuingNationOver;
		private System.Windows.Forms.CheckBox chkDownloadDateTimeOver;
		private System.Windows.Forms.CheckBox chkArchiveDateOver;
		private System.Windows.Forms.CheckBox chkFirstActivityOver;
		private System.Windows.Forms.CheckBox chkLastActivityOver;
		private System.Windows.Forms.CheckBox chkLastEventOver;
		private System.Windows.Forms.CheckBox chkLastFaultOver;
		private System.Windows.Forms.CheckBox chkLastControlOver;
		private System.Windows.Forms.CheckBox chkFileSizeOver;
		private System.Windows.Forms.CheckBox chkFileNameOver;
		private System.Windows.Forms.CheckBox chkCommentOver;
		private System.Windows.Forms.CheckBox chkPromptForArchiveDeletionRetr;
		private System.Windows.Forms.Label lblTargetDirectoryRetr;
		private System.Windows.Forms.TextBox txtTargetDirectoryRetr;
		private System.Windows.Forms.Button m_cmdFilePath;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Button cmdCancel;

		/// <summary>
		/// The tab shown before the current change; it moves only after the tab left was saved.
		/// </summary>
		private int m_selectedIndexValue = 0;
		/// <summary>
		/// Update stamps read at load: each save sends the stamp of the row it compares (summary
		/// row 1, overview row 0, retrieval row 21 of the operator's code 19 rows).
		/// </summary>
		DateTime dtDCArchOptSumm;
		DateTime dtDCArchOptOver;
		DateTime dtDCArchOptRet;
		/// <summary>
		/// The values of each tab's controls at the last load; a tab whose controls differ has changes.
		/// </summary>
		private string[] m_strBaseline = new string[3];
		/// <summary>
		/// Result of the last save, returned through ResultedCallback.
		/// </summary>
		private bool m_bResult = false;
		/// <summary>
		/// It is kept between clicks so the last chosen path is offered again; the click handler
		/// recreates it if it is null.
		/// </summary>
		private FolderBrowser m_FolderBrowser = new FolderBrowser();
		/// <summary>
		/// Set while the folder dialog is shown, so a second click during that time does not open
		/// it again.
		/// </summary>
		private bool m_bFolderBrowserOpen = false;

		/// <summary>
		/// Constructor for UIDCArchiveOptions
		/// </summary>
		///<param name="inAppWindow">Reference to the MainWindow</param>
		///<param name="inPanelContent">Reference to Panel Content </param>
		///<param name="inPanelContentNavBar">Reference to PanelContentNavBar</param>
		///<param name="inPanelCountryIdentifier">Reference to Panel CountryIdentifier</param>
		public UIDCArchiveOptions(MainWindow inAppWindow,
								  ref Panel inPanelContent,
								  ref Panel inPanelContentNavBar,
								  ref Panel inPanelCountryIdentifier)
		{
			Logger.GetInstance().Log("Creating an Object for the Driver card Archive Settings", "UIDCArchiveOptions", "UIDCArchiveOptions.cs");
			tbcDCArchOpt = new TabControl();
			// The tabs are created in index order 0, 1, 2, and the save and change logic depends
			// on that order.
			tabSummary = NewTab("tabSummary", "Setting.Summary");
			tabOverview = NewTab("tabOverview", "Setting.Overview");
			tabRetrieval = NewTab("tabRetrieval", "Setting.Retrieval");
			tbcDCArchOpt.Location = new System.Drawing.Point(8, 8);
			tbcDCArchOpt.Name = "tbcDCArchOpt";
			tbcDCArchOpt.SelectedIndex = 0;
			tbcDCArchOpt.Size = new System.Drawing.Size(845, 545);
			tbcDCArchOpt.TabIndex = 0;
			// Attached after the tabs are added, so building the page saves nothing.
			tbcDCArchOpt.SelectedIndexChanged += new System.EventHandler(tbcDCArchOpt_SelectedIndexChanged);

			// NewGroup puts a label first in each group; TabState skips labels, so the baseline
			// only holds the check boxes and text boxes.
			grpbxListViewSummary = NewGroup(tabSummary, "grpbxListViewSummary", "SettingTCO.DOListView", 300);
			chkDriverCardNumberSumm = NewCheckBox(grpbxListViewSummary, "chkDriverCardNumberSumm", "Setting.DriverCardNumber", 18, 50);
			chkIssuingNationSumm = NewCheckBox(grpbxListViewSummary, "chkIssuingNationSumm", "Setting.IssuingNation", 18, 76);
			chkDownloadDateTimeSumm = NewCheckBox(grpbxListViewSummary, "chkDownloadDateTimeSumm", "Setting.DownloadDateTime", 18, 102);
			chkArchiveDateSumm = NewCheckBox(grpbxListViewSummary, "chkArchiveDateSumm", "Setting.ArchiveDate/Time", 18, 128);
			chkFirstActivitySumm = NewCheckBox(grpbxListViewSummary, "chkFirstActivitySumm", "Setting.FirstActivity", 18, 154);
			chkLastActivitySumm = NewCheckBox(grpbxListViewSummary, "chkLastActivitySumm", "Setting.LastActivity", 274, 50);
			chkFileSizeSumm = NewCheckBox(grpbxListViewSummary, "chkFileSizeSumm", "Setting.FileSize", 274, 76);
			chkFileNameSumm = NewCheckBox(grpbxListViewSummary, "chkFileNameSumm", "Setting.FileName", 274, 102);
			chkCommentSumm = NewCheckBox(grpbxListViewSummary, "chkCommentSumm", "Setting.Comment", 274, 128);

			grpbxListViewOverview = NewGroup(tabOverview, "grpbxListViewOverview", "SettingTCO.DOListView", 300);
			chkDriverCardNumberOver = NewCheckBox(grpbxListViewOverview, "chkDriverCardNumberOver", "Setting.DriverCardNumber", 18, 50);
			chkIssuingNationOver = NewCheckBox(grpbxListViewOverview, "chkIssuingNationOver", "Setting.IssuingNation", 18, 76);
			chkDownloadDateTimeOver = NewCheckBox(grpbxListViewOverview, "chkDownloadDateTimeOver", "Setting.DownloadDateTime", 18, 102);
			chkArchiveDateOver = NewCheckBox(grpbxListViewOverview, "chkArchiveDateOver", "Setting.ArchiveDate/Time", 18, 128);
			chkFirstActivityOver = NewCheckBox(grpbxListViewOverview, "chkFirstActivityOver", "Setting.FirstActivity", 18, 154);
			chkLastActivityOver = NewCheckBox(grpbxListViewOverview, "chkLastActivityOver", "Setting.LastActivity", 18, 180);
			chkLastEventOver = NewCheckBox(grpbxListViewOverview, "chkLastEventOver", "Setting.LastEvent", 274, 50);
			chkLastFaultOver = NewCheckBox(grpbxListViewOverview, "chkLastFaultOver", "Setting.LastFault", 274, 76);
			chkLastControlOver = NewCheckBox(grpbxListViewOverview, "chkLastControlOver", "Setting.LastControl", 274, 102);
			chkFileSizeOver = NewCheckBox(grpbxListViewOverview, "chkFileSizeOver", "Setting.FileSize", 274, 128);
			chkFileNameOver = NewCheckBox(grpbxListViewOverview, "chkFileNameOver", "Setting.FileName", 274, 154);
			chkCommentOver = NewCheckBox(grpbxListViewOverview, "chkCommentOver", "Setting.Comment", 274, 180);

			// The retrieval group is widened to 600 because the text box reaches x 550 and the
			// folder button x 592, past the default width of 500.
			grpbxRetrieval = NewGroup(tabRetrieval, "grpbxRetrieval", "Setting.RetrievalLabel", 150);
			grpbxRetrieval.Width = 600;

			lblTargetDirectoryRetr = new Label();
			lblTargetDirectoryRetr.Location = new System.Drawing.Point(16, 60);
			lblTargetDirectoryRetr.Name = "lblTargetDirectoryRetr";
			lblTargetDirectoryRetr.Size = new System.Drawing.Size(124, 24);
			lblTargetDirectoryRetr.Text = ResourceHandler.GetValue("Setting.TargetDirectory", Globals.GetInstance().Culture);
			grpbxRetrieval.Controls.Add(lblTargetDirectoryRetr);

			// Read-only: the folder is changed only through the folder button beside it.
			txtTargetDirectoryRetr = new TextBox();
			txtTargetDirectoryRetr.Location = new System.Drawing.Point(140, 60);
			txtTargetDirectoryRetr.ReadOnly = true;
			txtTargetDirectoryRetr.BackColor = (Color)(Globals.GetInstance().PanelColour["Content"]);
			txtTargetDirectoryRetr.Name = "txtTargetDirectoryRetr";
			txtTargetDirectoryRetr.Size = new System.Drawing.Size(410, 20);
			txtTargetDirectoryRetr.TabIndex = 1;
			grpbxRetrieval.Controls.Add(txtTargetDirectoryRetr);

			m_cmdFilePath = new Button();
			m_cmdFilePath.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_cmdFilePath.ForeColor = (Color)(Globals.GetInstance().FontColour["Content"]);
			m_cmdFilePath.Location = new System.Drawing.Point(560, 60);
			m_cmdFilePath.Name = "m_cmdFilePath";
			m_cmdFilePath.Size = new System.Drawing.Size(32, 23);
			m_cmdFilePath.TabIndex = 2;
			// Icons are loaded from the main window's icon folder; a missing file makes the
			// constructor throw.
			m_cmdFilePath.Image = new Bitmap((inAppWindow.GetIconLocation()) + "FOLDER.ICO");
			m_cmdFilePath.Click += new System.EventHandler(m_cmdFilePath_Click);
			grpbxRetrieval.Controls.Add(m_cmdFilePath);

			// Created after the text box, so in the retrieval tab's state string the folder text
			// comes before the prompt flag.
			chkPromptForArchiveDeletionRetr = NewCheckBox(grpbxRetrieval, "chkPromptForArchiveDeletionRetr", "Setting.PromptforArchivedeletion", 18, 98);
			chkPromptForArchiveDeletionRetr.Size = new System.Drawing.Size(500, 24);

			// OK sits at x 8 and Cancel at x 80 in the navigation bar.
			cmdOk = NewNavButton(inAppWindow, "cmdOk", "Setting.Ok", "OK.ico", 8);
			cmdOk.Click += new System.EventHandler(cmdOk_Click);
			cmdCancel = NewNavButton(inAppWindow, "cmdCancel", "Setting.Cancel", "Cancel.Ico", 80);
			cmdCancel.Click += new System.EventHandler(cmdCancel_Click);

			// The constructor ends by attaching, so a new object is already shown, loaded and
			// registered with the main window.
			AttachToContentPanel(inAppWindow, ref inPanelContent, ref inPanelContentNavBar, ref inPanelCountryIdentifier);
		}

		private TabPage NewTab(string strName, string strKey)
		{
			TabPage tab = new TabPage();
			tab.Location = new System.Drawing.Point(4, 22);
			tab.Name = strName;
			tab.Size = new System.Drawing.Size(600, 366);
			// The count before the add gives the tabs indices 0, 1 and 2.
			tab.TabIndex = tbcDCArchOpt.Controls.Count;
			tab.Text = ResourceHandler.GetValue(strKey, Globals.GetInstance().Culture);
			tbcDCArchOpt.Controls.Add(tab);
			return tab;
		}

		private GroupBox NewGroup(TabPage tab, string strName, string strKey, int iHeight)
		{
			GroupBox grpbx = new GroupBox();
			grpbx.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			grpbx.Location = new System.Drawing.Point(16, 17);
			grpbx.Name = strName;
			grpbx.Size = new System.Drawing.Size(500, iHeight);
			grpbx.TabIndex = 1;
			grpbx.TabStop = false;
			grpbx.Text = ResourceHandler.GetValue(strKey, Globals.GetInstance().Culture);
			Label lblSelectOpt = new Label();
			lblSelectOpt.Location = new System.Drawing.Point(16, 25);
			lblSelectOpt.Size = new System.Drawing.Size(400, 23);
			lblSelectOpt.Text = ResourceHandler.GetValue("Setting.SelectOptions", Globals.GetInstance().Culture);
			grpbx.Controls.Add(lblSelectOpt);
			tab.Controls.Add(grpbx);
			return grpbx;
		}

		private CheckBox NewCheckBox(GroupBox grpbx, string strName, string strKey, int iLeft, int iTop)
		{
			CheckBox chk = new CheckBox();
			chk.Location = new System.Drawing.Point(iLeft, iTop);
			chk.Name = strName;
			chk.Size = new System.Drawing.Size(224, 24);
			// The group's control count before the add becomes the tab index; the group's label is
			// added first, so the first check box gets 1.
			chk.TabIndex = grpbx.Controls.Count;
			chk.Text = ResourceHandler.GetValue(strKey, Globals.GetInstance().Culture);
			grpbx.Controls.Add(chk);
			return chk;
		}

		private Button NewNavButton(MainWindow inAppWindow, string strName, string strKey, string strIcon, int iLeft)
		{
			Button cmd = new Button();
			cmd.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmd.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
											   (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
											   System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			cmd.ForeColor = (Color)(Globals.GetInstance().FontColour["ContentNavBar"]);
			cmd.Image = new Bitmap((inAppWindow.GetIconLocation()) + strIcon);
			cmd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			cmd.Location = new System.Drawing.Point(iLeft, 9);
			cmd.Name = strName;
			cmd.Size = new System.Drawing.Size(68, 40);
			cmd.Text = ResourceHandler.GetValue(strKey, Globals.GetInstance().Culture);
			cmd.TextAlign = ContentAlignment.BottomCenter;
			return cmd;
		}

		/// <summary>
		///  The Method clears all the pages and adds the UIDCArchiveOptions to the Content Page
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow,
										 ref Panel inPanelContent,
										 ref Panel inPanelContentNavBar,
										 ref Panel inPanelCountryIdentifier)
		{
			// The page is first placed in the panels, then loaded, so the values and baselines
			// belong to the controls that are shown.
			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(tbcDCArchOpt);
			inPanelContent.ResumeLayout();

			inPanelContentNavBar.SuspendLayout();
			inPanelContentNavBar.Controls.Clear();
			inPanelContentNavBar.Controls.Add(cmdCancel);
			inPanelContentNavBar.Controls.Add(cmdOk);
			inPanelContentNavBar.ResumeLayout();

			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();

			UIDCArchiveOptions_Load();
			ToolTipUsage();

			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DriverCardArchiveSettings"]);
			// These delegates replace whatever listeners the previous page had registered; the
			// main window now asks this page about unsaved changes and the save result.
			inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
			inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);
		}

		/// <summary>
		/// Fills the controls from the operator's stored code 19 settings and takes the update
		/// stamps and the baseline of each tab.
		/// </summary>
		private void UIDCArchiveOptions_Load()
		{
			try
			{
				Hashtable htbGetUserCheckBox = new Hashtable();
				DataSet odsInfo = new DataSet();
				// Reads the settings stored for the current operator; the table holds one row per
				// parameter name.
				int iResult = new BOSettings().GetDriverCardArchiveOptions(Globals.OperCode, ref odsInfo);
				if (iResult == 0)
				{
					DataTable dtParam = odsInfo.Tables["KT_PARAM_SETTINGS"];
					// Values are keyed by parameter name, so a repeated name keeps the value of
					// its last row.
					foreach (DataRow drParam in dtParam.Rows)
						htbGetUserCheckBox[Convert.ToString(drParam["KF_PARAM_NAME"])] = drParam["KF_PARAM_VALUE"];

					// A name missing from the table gives null, which Convert.ToBoolean turns into
					// false, so the box is unchecked. A text other than "True" or "False" throws
					// and ends up in the load-failure message.
					chkDriverCardNumberSumm.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchDrvCardNoSumm"]);
					chkIssuingNationSumm.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchIssuingNationSumm"]);
					chkDownloadDateTimeSumm.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchDownloadDateSumm"]);
					chkArchiveDateSumm.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchArchiveDateSumm"]);
					chkFirstActivitySumm.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchFirstActivitySumm"]);
					chkLastActivitySumm.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchLastActivitySumm"]);
					chkFileSizeSumm.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchFileSizeSumm"]);
					chkFileNameSumm.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchFileNameSumm"]);
					chkCommentSumm.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchCommentSumm"]);

					chkDriverCardNumberOver.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchDrvCardNoOver"]);
					chkIssuingNationOver.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchIssuingNationOver"]);
					chkDownloadDateTimeOver.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchDownloadDateOver"]);
					chkArchiveDateOver.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchArchiveDateOver"]);
					chkFirstActivityOver.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchFirstActivityOver"]);
					chkLastActivityOver.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchLastActivityOver"]);
					chkLastEventOver.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchLastEventOver"]);
					chkLastFaultOver.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchLastFaultOver"]);
					chkLastControlOver.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchLastControlOver"]);
					chkFileSizeOver.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchFileSizeOver"]);
					chkFileNameOver.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchFileNameOver"]);
					chkCommentOver.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchCommentOver"]);

					chkPromptForArchiveDeletionRetr.Checked = Convert.ToBoolean(htbGetUserCheckBox["DCArchPromptForArchDelRetr"]);
					// A missing folder value gives an empty string here, so it also falls back to
					// the registry default below.
					txtTargetDirectoryRetr.Text = Convert.ToString(htbGetUserCheckBox["DCArchTargetDirRetr"]).Trim();
					// An unset folder falls back to the RFS folder of TISOffice_HOME, as for the
					// vehicle unit archive.
					if (txtTargetDirectoryRetr.Text == "")
						txtTargetDirectoryRetr.Text = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common") + "\\RFS";

					// The stamps are taken from fixed row positions, so the table needs at least
					// 22 rows in the expected order. With fewer rows, indexing throws and the page
					// shows the load-failure message with the baselines unchanged.
					dtDCArchOptSumm = Convert.ToDateTime(dtParam.Rows[1]["KF_UPDATE_DATE"].ToString());
					dtDCArchOptOver = Convert.ToDateTime(dtParam.Rows[0]["KF_UPDATE_DATE"].ToString());
					dtDCArchOptRet = Convert.ToDateTime(dtParam.Rows[21]["KF_UPDATE_DATE"].ToString());

					// The baselines are taken after every control is set, including the folder
					// fallback, so the fallback alone does not count as a change.
					for (int i = 0; i < 3; i++)
						m_strBaseline[i] = TabState(i);
				}
				else
				{
					// On a failed read the controls, stamps and baselines keep their earlier
					// values, which on first load are defaults and empty baselines.
					Logger.GetInstance().Log("Error :" + "+Problem with Loading values in CheckBoxes", "UIDCArchiveOptions_Load", "UIDCArchiveOptions.cs");
					MessageBox.Show(ErrorHandler.GetErrorMessage(iResult, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error :" + e.Message, "UIDCArchiveOptions_Load", "UIDCArchiveOptions.cs");
				MessageBox.Show(ResourceHandler.GetValue("DCArchiveOptions.FailsToLoadPage", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// The check states and texts of a tab's controls, in their order.
		/// </summary>
		private string TabState(int iTab)
		{
			string strState = "";
			// This walks each group box in the tab, then its children in creation order. For
			// example, the summary tab gives nine entries like "True;False;...;", and the
			// retrieval tab gives the folder text followed by the prompt flag.
			foreach (Control grpbx in tbcDCArchOpt.TabPages[iTab].Controls)
				foreach (Control ctl in grpbx.Controls)
				{
					if (ctl is CheckBox)
						strState += ((CheckBox)ctl).Checked + ";";
					else if (ctl is TextBox)
						strState += ctl.Text + ";";
				}
			return strState;
		}

		/// <summary>
		/// True when the target folder is given and exists; otherwise the Retrieval tab is shown
		/// with the program's message.
		/// </summary>
		private bool CheckTargetDirectory()
		{
			string strMessage = null;
			// An empty folder and a folder that does not exist get different messages; only a
			// folder that exists passes.
			if (txtTargetDirectoryRetr.Text.Trim() == "")
				strMessage = "UtilityExport.SelectFilePath";
			else if (!new DirectoryInfo(txtTargetDirectoryRetr.Text.Trim()).Exists)
				strMessage = "Setting.ValidFolder";
			if (strMessage == null)
				return true;
			MessageBox.Show(ResourceHandler.GetValue(strMessage, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			// Switching to the retrieval tab raises the tab change handler before the text box
			// gets focus.
			tbcDCArchOpt.SelectedIndex = 2;
			txtTargetDirectoryRetr.Focus();
			return false;
		}

		/// <summary>
		/// Checks the target folder, then saves the three tabs in order and reloads when all three
		/// are saved.
		/// </summary>
		private void cmdOk_Click(object sender, EventArgs e)
		{
			// This is cleared first so the result callback reports false unless the last save
			// below succeeds.
			m_bResult = false;
			// The checks short-circuit: the folder is checked first and the tabs are saved in
			// order 0, 1, 2. A failed tab stops the later ones, and the tabs already saved stay
			// saved.
			if (CheckTargetDirectory() && SaveTab(0) && SaveTab(1) && SaveTab(2))
			{
				MessageBox.Show(ResourceHandler.GetValue("UserSetting.Save", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				// Reloading renews the stamps and baselines, so the page again counts as
				// unchanged.
				UIDCArchiveOptions_Load();
			}
		}

		/// <summary>
		/// Cancel drops the edits by reloading the stored values.
		/// </summary>
		private void cmdCancel_Click(object sender, EventArgs e)
		{
			// Reloading resets every tab at once, not only the tab shown.
			UIDCArchiveOptions_Load();
		}

		/// <summary>
		/// Saves one tab (0 summary, 1 overview, 2 retrieval) with the stamp read for it. A stamp
		/// that no longer matches gives the concurrency message and reloads the page.
		/// </summary>
		private bool SaveTab(int iTab)
		{
			m_bResult = false;
			try
			{
				VODCArchiveOptions objUserInput = new VODCArchiveOptions();
				BOSettings boSettings = new BOSettings();
				int iResult;
				// Only the fields of the chosen tab and its stamp are filled; the other fields of
				// the value object keep their defaults, and each tab has its own save method.
				if (iTab == 0)
				{
					objUserInput.dtDCAOpt = dtDCArchOptSumm;
					objUserInput.DriverCardNumberSumm = chkDriverCardNumberSumm.Checked;
					objUserInput.IssuingNationSumm = chkIssuingNationSumm.Checked;
					objUserInput.DownloadDateTimeSumm = chkDownloadDateTimeSumm.Checked;
					objUserInput.ArchiveDateTimeSumm = chkArchiveDateSumm.Checked;
					objUserInput.FirstActivitySumm = chkFirstActivitySumm.Checked;
					objUserInput.LastActivitySumm = chkLastActivitySumm.Checked;
					objUserInput.FileSizeSumm = chkFileSizeSumm.Checked;
					objUserInput.FileNameSumm = chkFileNameSumm.Checked;
					objUserInput.CommentSumm = chkCommentSumm.Checked;
					iResult = boSettings.SaveDriverCardArchiveOptionsSumm(Globals.OperCode, objUserInput);
				}
				else if (iTab == 1)
				{
					objUserInput.dtDCAOpt = dtDCArchOptOver;
					objUserInput.DriverCardNumberOver = chkDriverCardNumberOver.Checked;
					objUserInput.IssuingNationOver = chkIssuingNationOver.Checked;
					objUserInput.DownloadDateTimeOver = chkDownloadDateTimeOver.Checked;
					objUserInput.ArchiveDateTimeOver = chkArchiveDateOver.Checked;
					objUserInput.FirstActivityOver = chkFirstActivityOver.Checked;
					objUserInput.LastActivityOver = chkLastActivityOver.Checked;
					objUserInput.LastEventOver = chkLastEventOver.Checked;
					objUserInput.LastFaultOver = chkLastFaultOver.Checked;
					objUserInput.LastControlOver = chkLastControlOver.Checked;
					objUserInput.FileSizeOver = chkFileSizeOver.Checked;
					objUserInput.FileNameOver = chkFileNameOver.Checked;
					objUserInput.CommentOver = chkCommentOver.Checked;
					iResult = boSettings.SaveDriverCardArchiveOptionsOver(Globals.OperCode, objUserInput);
				}
				else
				{
					objUserInput.dtDCAOpt = dtDCArchOptRet;
					objUserInput.PromptForArchiveDelRetr = chkPromptForArchiveDeletionRetr.Checked;
					objUserInput.TargetDirectoryRetr = txtTargetDirectoryRetr.Text;
					iResult = boSettings.SaveDriverCardArchiveOptionsRetr(Globals.OperCode, objUserInput);
				}

				// Any non-zero result from the save is shown as the concurrency message.
				if (iResult == 0)
				{
					// The program's settings are read again, so the archive pages see the new values.
					Hashtable htbSettings = null;
					// The global settings table is replaced with a fresh read, so other pages use
					// the new values.
					boSettings.GetCurrentSettings(ref htbSettings);
					Globals.GetInstance().Settings = htbSettings;
					m_bResult = true;
					return true;
				}
				Logger.GetInstance().Log("Error :" + "+Problem with Saving values " + iResult, "SaveTab", "UIDCArchiveOptions.cs");
				MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// The reload after a failed save also discards unsaved edits on the other tabs.
				UIDCArchiveOptions_Load();
			}
			catch (Exception e)
			{
				// An exception is only reported; unlike a failed save, the page is not reloaded,
				// so the edits remain in the controls.
				Logger.GetInstance().Log("Error :" + e.Message, "SaveTab", "UIDCArchiveOptions.cs");
				MessageBox.Show(ResourceHandler.GetValue("DriverCardArchiveSettings.Fail", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			return false;
		}

		/// <summary>
		/// With AutoSave on, the tab being left is saved when it has changes; after a failed save
		/// the page stays on that tab's index, so the next change tries again.
		/// </summary>
		private void tbcDCArchOpt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Raised again when a failed check below switches back to the tab being left.
			if (tbcDCArchOpt.SelectedIndex == m_selectedIndexValue)
				return;
			// With AutoSave off, edits stay only in the controls and remain different from the
			// baseline, so ReceiveCallback still finds them later. With AutoSave on, a tab left
			// unchanged is not saved.
			if (Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"]) && TabState(m_selectedIndexValue) != m_strBaseline[m_selectedIndexValue])
			{
				// The folder is checked only when leaving the retrieval tab. The check switches
				// back to index 2, and that nested event returns at the guard above because
				// m_selectedIndexValue is still 2.
				if (m_selectedIndexValue == 2 && !CheckTargetDirectory())
					return;
				if (!SaveTab(m_selectedIndexValue))
					return;
				// Reloading makes the saved tab equal to its baseline again, so it is not saved a
				// second time.
				UIDCArchiveOptions_Load();
			}
			// The index moves only after a successful save or when no save was needed.
			m_selectedIndexValue = tbcDCArchOpt.SelectedIndex;
		}

		private void m_cmdFilePath_Click(object sender, System.EventArgs e)
		{
			// Recreated if it was cleared, so the button always has a dialog to show.
			if (m_FolderBrowser == null)
			{
				m_FolderBrowser = new FolderBrowser();
			}
			if (!m_bFolderBrowserOpen)
			{
				m_bFolderBrowserOpen = true;
				m_FolderBrowser.ShowDialog();
				m_bFolderBrowserOpen = false;
			}
			// An empty or null path keeps the current text; the new path is checked only at save
			// time.
			if ((m_FolderBrowser.DirectoryPath != null) && (m_FolderBrowser.DirectoryPath.Trim().Length > 0))
				txtTargetDirectoryRetr.Text = m_FolderBrowser.DirectoryPath;
		}

		/// <summary>
		/// Asked by the main window before another page opens: a tab with changes offers the save,
		/// and Yes hands back the OK button.
		/// </summary>
		public object ReceiveCallback(object objRetVal)
		{
			// The first tab with changes triggers a single question for the whole page. No, or no
			// tab with changes, returns null.
			for (int i = 0; i < 3; i++)
			{
				if (TabState(i) != m_strBaseline[i])
				{
					if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						return cmdOk;
					return null;
				}
			}
			return null;
		}

		public object ResultedCallback(object objRetVal)
		{
			// True only after a successful save, because OK and each SaveTab clear it first and
			// only a successful save sets it.
			return m_bResult;
		}

		private void ToolTipUsage()
		{
			try
			{
				Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "UIDCArchiveOptions.cs");
				// Tooltips are added only when the global Hint setting is true; each attach
				// creates a new ToolTip.
				if (Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]))
				{
					ToolTip oToolTip = new ToolTip();
					// The delays are in milliseconds: each tip shows for 5 s after a 0.2 s delay,
					// with a 0.5 s delay between tips.
					oToolTip.AutoPopDelay = 5000;
					oToolTip.InitialDelay = 200;
					oToolTip.ReshowDelay = 500;
					oToolTip.ShowAlways = true;
					oToolTip.SetToolTip(cmdOk, ResourceHandler.GetValue("Setting.OkTool", Globals.GetInstance().Culture));
					oToolTip.SetToolTip(cmdCancel, ResourceHandler.GetValue("Setting.CancelTool", Globals.GetInstance().Culture));
				}
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error :" + e.Message, "ToolTipUsage", "UIDCArchiveOptions.cs");
				MessageBox.Show(ResourceHandler.GetValue("ComapnySetting.ToolTip", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
	}
}
