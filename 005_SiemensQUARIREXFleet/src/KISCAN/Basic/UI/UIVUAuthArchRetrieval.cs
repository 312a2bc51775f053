/*
 * Builds a WinForms screen that lists archived vehicle unit files for the chosen vehicles and date
 * range, and retrieves the files the user checks. The constructor creates the controls and moves
 * them into the main window's panels through AttachToContentPanel. It then fills the list from
 * BOArchive.GetVUFilelist and sets up the tooltips. The Start button leads through btnStart_Click
 * to RetriveFile, which sends each checked ready file to BOArchive.GetRetrivalFile, updates the
 * counters and progress bar, and then shows the archive report or returns to the retrieval screen.
 * RetriveFile reads the hidden list columns back by sub-item index to get the download id,
 * transfer comment and raw byte size, so FillVUFilelist and RetriveFile must keep the same
 * sub-item layout.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using System.IO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	#region UIVUAuthArchRetrieval
	/// <summary>
	/// Screen for retrieving archived vehicle unit files.
	/// </summary>
	public class UIVUAuthArchRetrieval
	{
		/// <summary>
		/// Line width budget for WrapWords. The limit grows by this amount for each line already
		/// started, so it is checked against the running length of the whole string rather than the
		/// current line.
		/// </summary>
		const int m_maxWidth = 15;
		private Panel panelContent;
		private Panel panelContentNavBar;
		private Panel m_panelCountryIdentifier;
		private ListView lvwFilelist;
		private TextBox m_txtKBTransfered;
		private TextBox m_txtFileTransfered;
		private Label m_lblKBTransfered;
		private Label m_lblFileTransfered;
		private TextBox m_txtKBtoTransfered;
		private TextBox m_txtFiletotransfered;
		private Label m_lblKBtoTransfered;
		private Label m_lblFiletoTransfered;
		private System.Windows.Forms.GroupBox grpSelect;
		private System.Windows.Forms.Button btnStart;

		private System.Windows.Forms.Button CommandBack;
		
		/// <summary>
		/// Replaced in AttachToContentPanel by the window passed in, which is the instance used for
		/// navigation and callback registration.
		/// </summary>
		MainWindow						m_AppWindow   = new MainWindow();
		/// <summary>
		/// Holds the formatted archive date of the last row FillVUFilelist added; being static, it
		/// is shared by every instance of this screen.
		/// </summary>
		public static string			strArchiveDate = null;
		/// <summary>
		/// RetriveFile resets this to true when it starts. If it is false after the report has been
		/// prepared, RetriveFile goes back to the archive retrieval screen instead of showing the
		/// report. Being public static, it can be changed from outside this class.
		/// </summary>
		public static bool				m_status      = true;
		private DateTime				m_dtCurrentDateServer = DateTime.Now;
		DBMaster						m_DBMaster    = new DBMaster();

		private System.Windows.Forms.TextBox m_txtStatus;
		private System.Windows.Forms.Label m_lblStatus;
		/// <summary>
		/// These three hold the main window's panels, so that Back and RetriveFile can replace this
		/// screen with another one later.
		/// </summary>
		private Panel m_PanelContent;
		private Panel m_PanelContentNavigation;
		private Panel m_PanelCountryIdentifier;
		private System.Windows.Forms.ProgressBar m_prgbrTransferFile;

		/// <summary>
		/// The vehicle list goes to GetVUFilelist to choose which archived files are listed; the
		/// vehicle codes go only to the retrieval report.
		/// </summary>
		private string[]				m_arrVehicleList  = null;
		private string[]				m_arrVehicleCode  = null;

		/// <summary>
		/// The text IFS selects evaluation mode in btnStart_Click. Any other value is treated as a
		/// directory and passed to GetRetrivalFile with a backslash appended.
		/// </summary>
		private string					m_strTargetPath   = null;
		private string					m_strSiteID;
		
		private DataSet					DsTimestamp = new DataSet();
		/// <summary>
		/// Size of the current row in KB, rounded to two decimals; FillVUFilelist reuses it for
		/// each row.
		/// </summary>
		private decimal m_FileSize=0;
		/// <summary>
		/// Sum of the rounded KB sizes of the unlocked rows. It is never reset here, so a second
		/// call to FillVUFilelist would add to the earlier total.
		/// </summary>
		private decimal m_filesizeinKB=0;
		/// <summary>
		/// Running total of KB retrieved during this screen's lifetime, shown in the KB transferred
		/// box.
		/// </summary>
		private decimal fileSizeTrans=0;
		/// <summary>
		/// Count of files whose retrieval returned 0, shown in the files transferred box.
		/// </summary>
		private int m_fileTransfered=0;
		/// <summary>
		/// Set in btnStart_Click from the delete prompt; passed to GetRetrivalFile and also sent as
		/// Y or N inside the input array.
		/// </summary>
		private bool IsDeleteArcFile = false;
		private DataSet				m_dsFilelist = null;
		/// <summary>
		/// Set to true only on the IFS path and never cleared, so later Start clicks on this screen
		/// keep evaluation mode on.
		/// </summary>
		private bool IsForEvaluation;
		private DataView dvLockStatus=null;
		private string m_strLockstatus=null;
		private string m_strStartDate;
		private string m_strEndDate;			
		/// <summary>
		/// Result of the last UpdateLockstatus call; each row overwrites it.
		/// </summary>
		private int retVal = 0;
		private int m_lastItem = 0;
		private int m_lastSubItem = 0;		

		/// <summary>
		/// Index of the column last sorted. The starting value -1 matches no column, so the first
		/// click on any column sorts ascending.
		/// </summary>
		private int sortColumn = -1;

		// Needed for setting flag
		bool m_bResult=false;

		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.RadioButton m_rdbNone;
		private System.Windows.Forms.RadioButton m_rdbIndividual;
		private System.Windows.Forms.RadioButton m_rdbAll;
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Stores the selection passed in, builds every control, attaches the controls to the main
		/// window's panels, then loads the file list and the tooltips in that order. Any exception
		/// along this chain is logged and shown as a common error message, which can leave the
		/// screen only partly built.
		/// </summary>
		public UIVUAuthArchRetrieval
			(	MainWindow inAppWindow 
			, ref Panel inpanelContent
			, ref Panel inpanelContentNavBar
			,ref Panel inpanelCountryIdentifier 
			,string[] arrVehicleList
			,bool m_ClientPC
			,string strTargetPath
			,string strStartDate
			,string strEndDate
			,string[] arrVehicleCode
			,string strSite
			)
		{
			try
			{
				m_arrVehicleList = arrVehicleList;
				m_arrVehicleCode = arrVehicleCode;
				m_strTargetPath = strTargetPath;
				m_strStartDate = strStartDate;
				m_strEndDate = strEndDate;
				m_strSiteID = strSite;
				panelContent = new Panel();
				panelContentNavBar = new Panel();
				m_panelCountryIdentifier = new Panel();
				
				this.m_txtKBTransfered = new TextBox();
				this.m_txtFileTransfered = new TextBox();
				this.m_lblKBTransfered = new Label();
				this.m_lblFileTransfered = new Label();
				this.m_txtKBtoTransfered = new TextBox();
				this.m_txtFiletotransfered = new TextBox();
				this.m_lblKBtoTransfered = new Label();
				this.m_lblFiletoTransfered = new Label();
				this.grpSelect = new System.Windows.Forms.GroupBox();
				this.btnStart = new System.Windows.Forms.Button();
				this.CommandBack = new System.Windows.Forms.Button();
				this.m_txtStatus = new System.Windows.Forms.TextBox();
				this.m_lblStatus = new System.Windows.Forms.Label();
				this.m_prgbrTransferFile = new System.Windows.Forms.ProgressBar();
				this.m_rdbNone = new System.Windows.Forms.RadioButton();
				this.m_rdbIndividual = new System.Windows.Forms.RadioButton();
				this.m_rdbAll = new System.Windows.Forms.RadioButton();

				// 
				// RenRdBtn_None
				//
				this.m_rdbNone.Location = new System.Drawing.Point(230, 30);
				this.m_rdbNone.Name = "m_rdbNone";
				this.m_rdbNone.Size = new System.Drawing.Size(100, 20);
				this.m_rdbNone.TabIndex = 2;
				this.m_rdbNone.Text = ResourceHandler.GetValue("DriverReport.None",Globals.GetInstance().Culture);
				this.m_rdbNone.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_rdbNone.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				this.m_rdbNone.Click += new System.EventHandler(this.m_rdbNone_Click);
				this.m_rdbNone.Visible = true;

				// 
				// RenRdBtn_Individual
				//
				this.m_rdbIndividual.Location = new System.Drawing.Point(120, 30);
				this.m_rdbIndividual.Name = "m_rdbIndividual";
				this.m_rdbIndividual.Size = new System.Drawing.Size(100, 20);
				this.m_rdbIndividual.TabIndex = 1;
				this.m_rdbIndividual.Text = ResourceHandler.GetValue("DriverReport.Individual",Globals.GetInstance().Culture);
				this.m_rdbIndividual.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_rdbIndividual.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				// Individual starts selected, so the user checks files one by one until All or
				// None is clicked.
				this.m_rdbIndividual.Checked = true;
				this.m_rdbIndividual.Click += new System.EventHandler(this.m_rdbIndividual_Click);
				this.m_rdbIndividual.Visible = true;
				// 
				// RenRdBtn_All
				//
				this.m_rdbAll.Location = new System.Drawing.Point(20, 30);
				this.m_rdbAll.Name = "m_rdbAll";
				this.m_rdbAll.Size = new System.Drawing.Size(80, 20);
				this.m_rdbAll.TabIndex = 0;
				this.m_rdbAll.Text = ResourceHandler.GetValue("DriverReport.All",Globals.GetInstance().Culture);
				this.m_rdbAll.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_rdbAll.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				this.m_rdbAll.Click += new System.EventHandler(this.m_rdbAll_Click);
				this.m_rdbAll.Visible = true;
				// 
				// lvwFilelist
				// 
				this.lvwFilelist = new System.Windows.Forms.ListView();
				this.lvwFilelist.Location = new System.Drawing.Point(23, 70);
				this.lvwFilelist.Name = "m_lvwVUDownloadfiles";
				this.lvwFilelist.Size = new System.Drawing.Size(730, 230);
				this.lvwFilelist.TabIndex = 0;
				this.lvwFilelist.View = System.Windows.Forms.View.Details;
				this.lvwFilelist.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.lvwFilelist.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				this.lvwFilelist.GridLines = true;
				// Check boxes mark the files to retrieve; RetriveFile walks CheckedItems.
				this.lvwFilelist.CheckBoxes = true;
				this.lvwFilelist.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwArchFileList_ColumnClicked);
				this.lvwFilelist.FullRowSelect = true;
				this.lvwFilelist.ShowGroups = true;
				this.lvwFilelist.ShowItemToolTips = true;
				this.lvwFilelist.ItemCheck +=new ItemCheckEventHandler(lvwFilelist_ItemCheck);
				// Column 0 holds only the check box, so its header is empty and it is kept narrow.
				this.lvwFilelist.Columns.Add("",100, System.Windows.Forms.HorizontalAlignment.Left);
				this.lvwFilelist.Columns[0].Width = 20; //for checkbox

				this.lvwFilelist.Columns.Add(ResourceHandler.GetValue("RetrievalVU.VehicleName",Globals.GetInstance().Culture), 100, System.Windows.Forms.HorizontalAlignment.Left);
				this.lvwFilelist.Columns[1].Width = 120;
				this.lvwFilelist.Columns.Add(ResourceHandler.GetValue("RetrievalVU.FileName",Globals.GetInstance().Culture), 100, System.Windows.Forms.HorizontalAlignment.Left);
				this.lvwFilelist.Columns[2].Width = 200;
				this.lvwFilelist.Columns.Add(ResourceHandler.GetValue("RetrievalVU.FileSize",Globals.GetInstance().Culture), 100, System.Windows.Forms.HorizontalAlignment.Left);
				this.lvwFilelist.Columns[3].Width = 120;
				this.lvwFilelist.Columns.Add(ResourceHandler.GetValue("RetrievalVU.ArchiveDate",Globals.GetInstance().Culture), 100, System.Windows.Forms.HorizontalAlignment.Left);
				this.lvwFilelist.Columns[4].Width = 120;
				this.lvwFilelist.Columns.Add(ResourceHandler.GetValue("RetrievalVU.RetrieveStatus",Globals.GetInstance().Culture), 100, System.Windows.Forms.HorizontalAlignment.Left);
				this.lvwFilelist.Columns[5].Width = 150;
				// Columns 6 and 7 have zero width. They carry the download id and transfer
				// comment, which RetriveFile reads back from sub-items 6 and 7. The raw byte size
				// is added as sub-item 8, which has no column at all.
				this.lvwFilelist.Columns.Add("", 100, System.Windows.Forms.HorizontalAlignment.Left);
				this.lvwFilelist.Columns[6].Width = 0;
				this.lvwFilelist.Columns.Add("", 100, System.Windows.Forms.HorizontalAlignment.Left);
				this.lvwFilelist.Columns[7].Width = 0;

				// Container that owns toolTip1 so it is disposed together with the other
				// components.
				this.components = new System.ComponentModel.Container();

				// 
				// toolTip1
				//
				this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
				// 
				// txtKBTransfered
				// 
				this.m_txtKBTransfered.Location = new System.Drawing.Point(540, 503);
				this.m_txtKBTransfered.ReadOnly = true;
				this.m_txtKBTransfered.Name = "m_txtKBTransfered";
				this.m_txtKBTransfered.TabIndex = 25;
				this.m_txtKBTransfered.Text = "";
				this.m_txtKBTransfered.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_txtKBTransfered.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				// 
				// txtFileTransfered
				// 
				this.m_txtFileTransfered.Location = new System.Drawing.Point(540, 447);
				this.m_txtFileTransfered.ReadOnly = true;
				this.m_txtFileTransfered.Name = "m_txtFileTransfered";
				this.m_txtFileTransfered.TabIndex = 24;
				this.m_txtFileTransfered.Text = "";
				this.m_txtFileTransfered.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_txtFileTransfered.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				// 
				// lblKBTransfered
				// 
				this.m_lblKBTransfered.Location = new System.Drawing.Point(388, 503);
				this.m_lblKBTransfered.Size = new System.Drawing.Size(210, 23);
				this.m_lblKBTransfered.Name = "m_lblKBTransfered";
				this.m_lblKBTransfered.TabIndex = 23;
				this.m_lblKBTransfered.Text = ResourceHandler.GetValue("RetrievalVU.Kbytestransferred",Globals.GetInstance().Culture);
				this.m_lblKBTransfered.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_lblKBTransfered.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				// 
				// lblFileTransfered
				// 
				this.m_lblFileTransfered.Location = new System.Drawing.Point(388, 447);
				this.m_lblFileTransfered.Size = new System.Drawing.Size(210, 23);
				this.m_lblFileTransfered.Name = "m_lblFileTransfered";
				this.m_lblFileTransfered.TabIndex = 22;
				this.m_lblFileTransfered.Text = ResourceHandler.GetValue("RetrievalVU.Filestransferred",Globals.GetInstance().Culture);
				this.m_lblFileTransfered.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_lblFileTransfered.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				// 
				// txtKBtoTransfered
				// 
				this.m_txtKBtoTransfered.Location = new System.Drawing.Point(270, 503);
				this.m_txtKBtoTransfered.ReadOnly = true;
				this.m_txtKBtoTransfered.Name = "m_txtKBtoTransfered";
				this.m_txtKBtoTransfered.TabIndex = 21;
				this.m_txtKBtoTransfered.Text = "";
				this.m_txtKBtoTransfered.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_txtKBtoTransfered.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				// 
				// txtFiletotransfered
				// 
				this.m_txtFiletotransfered.Location = new System.Drawing.Point(270, 447);
				this.m_txtFiletotransfered.ReadOnly = true;
				this.m_txtFiletotransfered.Name = "m_txtFiletotransfered";
				this.m_txtFiletotransfered.TabIndex = 20;
				this.m_txtFiletotransfered.Text = "";
				this.m_txtFiletotransfered.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_txtFiletotransfered.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				// 
				// lblKBtoTransfered
				// 
				this.m_lblKBtoTransfered.Location = new System.Drawing.Point(92, 503);
				this.m_lblKBtoTransfered.Size = new System.Drawing.Size(210, 23);
				this.m_lblKBtoTransfered.Name = "m_lblKBtoTransfered";
				this.m_lblKBtoTransfered.TabIndex = 19;
				this.m_lblKBtoTransfered.Text = ResourceHandler.GetValue("RetrievalVU.KBytestobetransferred",Globals.GetInstance().Culture);
				this.m_lblKBtoTransfered.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_lblKBtoTransfered.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				// 
				// lblFiletoTransfered
				// 
				this.m_lblFiletoTransfered.Location = new System.Drawing.Point(92, 447);
				this.m_lblFiletoTransfered.Size = new System.Drawing.Size(210, 23);
				this.m_lblFiletoTransfered.Name = "m_lblFiletoTransfered";
				this.m_lblFiletoTransfered.TabIndex = 18;
				this.m_lblFiletoTransfered.Text = ResourceHandler.GetValue("RetrievalVU.Filestobetransferred",Globals.GetInstance().Culture);
				this.m_lblFiletoTransfered.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_lblFiletoTransfered.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				// 
				// grpSelect
				// 
				this.grpSelect.Controls.Add(this.lvwFilelist);
				this.grpSelect.Location = new System.Drawing.Point(48, 120);
				this.grpSelect.Name = "m_grpVUDownloadfiles";
				this.grpSelect.Size = new System.Drawing.Size(780, 315);
				this.grpSelect.TabIndex = 17;
				this.grpSelect.TabStop = false;
				this.grpSelect.Text = ResourceHandler.GetValue("RetrievalVU.VUArchivedfiles",Globals.GetInstance().Culture);
				this.grpSelect.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.grpSelect.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				this.grpSelect.Controls.Add(this.m_rdbAll);
				this.grpSelect.Controls.Add(this.m_rdbIndividual);
				this.grpSelect.Controls.Add(this.m_rdbNone);
				// 
				// btnStart
				// 
				this.btnStart.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.btnStart.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation+"OK.ico");
				this.btnStart.ImageAlign = ContentAlignment.TopCenter;
				this.btnStart.Location = new System.Drawing.Point(113, 9);
				this.btnStart.Name = "m_cmdCancel";
				this.btnStart.Size = new System.Drawing.Size(68, 40);
				this.btnStart.TabIndex = 0;
				this.btnStart.Text = ResourceHandler.GetValue("RetrievalVU.Start",Globals.GetInstance().Culture);
				this.btnStart.TextAlign = ContentAlignment.BottomCenter;
				this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
				this.btnStart.Font = new Font(Globals.GetInstance().FontName["ContentNavBar"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.btnStart.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
				// 
				// CommandBack
				// 
				this.CommandBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
				this.CommandBack.Font = new Font(Globals.GetInstance().FontName["ContentNavBar"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.CommandBack.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
				this.CommandBack.Image = new System.Drawing.Bitmap(inAppWindow.GetIconLocation()+"ARW04LT.ICO");
				this.CommandBack.ImageAlign = ContentAlignment.TopCenter;
				this.CommandBack.Location = new System.Drawing.Point(21, 9);
				this.CommandBack.Name = "m_cmdBack";
				this.CommandBack.Size = new System.Drawing.Size(68, 40);
				this.CommandBack.TabIndex = 39;
				this.CommandBack.Text = ResourceHandler.GetValue("TcoDO.Back",Globals.GetInstance().Culture);
				this.CommandBack.TextAlign = ContentAlignment.BottomCenter;
				this.CommandBack.Click += new System.EventHandler(this.CommandBack_Clicked);
				// 
				// txtStatus
				// 
				this.m_txtStatus.Location = new System.Drawing.Point(200,66);
				this.m_txtStatus.Name = "m_txtStatus";
				this.m_txtStatus.Size = new System.Drawing.Size(380, 24);
				this.m_txtStatus.TabIndex = 15;
				this.m_txtStatus.Text = "";
				this.m_txtStatus.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_txtStatus.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				this.m_txtStatus.Text = "";
				this.m_txtStatus.ReadOnly = true;
				// 
				// lblStatus
				// 
				this.m_lblStatus.Location = new System.Drawing.Point(60,66);
				this.m_lblStatus.Name = "m_lblStatus";
				this.m_lblStatus.TabIndex = 14;
				this.m_lblStatus.Text = ResourceHandler.GetValue("RetrievalVU.RetrieveStatus",Globals.GetInstance().Culture);
				this.m_lblStatus.Font = new Font(Globals.GetInstance().FontName["Content"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,0);
				this.m_lblStatus.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				this.m_lblStatus.Size = new System.Drawing.Size(398, 24);
				// 
				// prbTransferFile
				// 
				this.m_prgbrTransferFile.Location = new System.Drawing.Point(200, 33);
				this.m_prgbrTransferFile.Name = "m_prgbrTransferFile";
				this.m_prgbrTransferFile.Size = new System.Drawing.Size(380, 23);
				this.m_prgbrTransferFile.Minimum = 0;
				this.m_prgbrTransferFile.Maximum = 100;
				this.m_prgbrTransferFile.Value = 0;
				this.m_prgbrTransferFile.Step = 1;
				// Hidden until Start is clicked; btnStart_Click shows it and resets it to the 0 to
				// 100 range with a step of 10.
				this.m_prgbrTransferFile.Visible = false;
				// 
				// panelContent
				// 
				panelContent.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_txtKBTransfered,
																					   this.m_txtFileTransfered,
																					   this.m_lblKBTransfered,
																					   this.m_lblFileTransfered,
																					   this.m_txtKBtoTransfered,
																					   this.m_txtFiletotransfered,
																					   this.m_txtFiletotransfered,
																					   this.m_lblKBtoTransfered,
																					   this.m_lblFiletoTransfered,					  
																					   this.grpSelect,
																					   this.m_txtStatus,
																					   this.m_lblStatus,
																					   this.m_prgbrTransferFile
																					   });
				panelContent.Location = new System.Drawing.Point(200, 146);
				panelContent.Name = "pnlContent";
				panelContent.Size = new System.Drawing.Size(880, 580);
				panelContent.TabIndex = 0;
				// panelContentNavBar
				panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(51, 102, 153);
				panelContentNavBar.Location = new System.Drawing.Point(144, 90);
				panelContentNavBar.Name = "panelContentNavBar";
				panelContentNavBar.Size = new System.Drawing.Size(666, 54);
				panelContentNavBar.Font = new Font(Globals.GetInstance().FontName["ContentNavBar"].ToString(),Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular,GraphicsUnit.Point,0);
				panelContentNavBar.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
				panelContentNavBar.Controls.AddRange(new System.Windows.Forms.Control[]
														 {
															 this.CommandBack
														 });
				// Moves the controls into the application window and registers this screen's
				// callbacks there. It also stores the window and panels that Back and RetriveFile
				// rely on later.
				AttachToContentPanel
					( inAppWindow
					, ref inpanelContent
					, ref inpanelContentNavBar
					, ref inpanelCountryIdentifier);
				FillVUFilelist();
				ToolTipUsage();
				// Points context help at the topic stored under RETV in the help topics table.
				Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["RETV"]);
			}
			catch(Exception e1)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError",Globals.GetInstance().Culture)
							, ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)
							, MessageBoxButtons.OK
							, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + e1.Message,"UIVUAuthArchRetrieval","UIVUAuthArchRetrieval");
			}

		}
		/// <summary>
		/// Public so that an instance that is already built can be attached again. It replaces
		/// whatever the window's three panels held and leaves the country panel empty.
		/// </summary>
		public void AttachToContentPanel
			( MainWindow	inAppWindow
			, ref Panel		inPanelContent
			, ref Panel		inPanelContentNavigation
			, ref Panel		inPanelCountryIdentifier)
		{
			// CommandBack_Clicked and RetriveFile use these stored references to swap in the next
			// screen.
			m_AppWindow				= inAppWindow;
			
			m_PanelContent			= inPanelContent;
			m_PanelContentNavigation= inPanelContentNavigation;
			m_PanelCountryIdentifier= inPanelCountryIdentifier;

			// Cleanup content panel of application window
			inPanelContent.Controls.Clear();
			// A WinForms control has only one parent, so adding the controls here takes them off
			// the local panel they were staged on.
			inPanelContent.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_txtKBTransfered,
																					 this.m_txtFileTransfered,
																					 this.m_lblKBTransfered,
																					 this.m_lblFileTransfered,
																					 this.m_txtKBtoTransfered,
																					 this.m_txtFiletotransfered,
																					 this.m_txtFiletotransfered,
																					 this.m_lblKBtoTransfered,
																					 this.m_lblFiletoTransfered,					  
																					 this.grpSelect,
																					 this.m_txtStatus,
																					 this.m_lblStatus,
																					 this.m_prgbrTransferFile});
			// Cleanup sub-navigation panel of application window
			inPanelContentNavigation.Controls.Clear();
			// Start and Back are the only buttons on the navigation panel while this screen is
			// shown.
			inPanelContentNavigation.Controls.AddRange(new System.Windows.Forms.Control[]{this.btnStart, this.CommandBack});

			// Cleanup country-panel of application window
			inPanelCountryIdentifier.Controls.Clear();
			// The window calls these delegates. ReceiveCallback always returns null, and
			// ResultedCallback returns m_bResult.
			m_AppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
			m_AppWindow.ResultListener = new ResultDelegate(ResultedCallback);
		}

		/// <summary>
		/// Loads the archived file rows for the stored vehicles and date range, and turns each row
		/// that has a registration number into a list item. Sub-items follow the column order:
		/// vehicle, file name, size in KB, archive date and status, then the hidden download id,
		/// the transfer comment and the raw byte size. Only unlocked rows count toward the files
		/// and KB still to transfer. A non-zero status from GetVUFilelist leaves the list and
		/// counters untouched. An exception is logged and shown as a load error.
		/// </summary>
		public void FillVUFilelist()
		{
			Cursor.Current = Cursors.WaitCursor;
			int status = 0;
			int m_count = 0;
			string m_strReady = ResourceHandler.GetValue("RetrievalVU.Ready",Globals.GetInstance().Culture);
			string m_strStatusis = ResourceHandler.GetValue("RetrievalVU.LockedForRetrieval",Globals.GetInstance().Culture);
			string regNo=null;
			string str=null;
			try
			{
				m_dsFilelist = new DataSet();
				status  = new BOArchive().GetVUFilelist(ref m_dsFilelist, m_arrVehicleList, m_strStartDate, m_strEndDate);
				if (status == 0)
				{
					// Cleared first, so the items reflect only this result set.
					lvwFilelist.Items.Clear();
					for(int i=0; i<m_dsFilelist.Tables[0].Rows.Count; i++)
					{
						// Rows with no columns are skipped, and so are rows with an empty
						// registration number.
						if(m_dsFilelist.Tables[0].Rows[i].ItemArray.Length > 0)
						{
							if(m_dsFilelist.Tables[0].Rows[i]["KF_VEH_REG_NO"].ToString() != "")
							{
								ListViewItem itemFile = new ListViewItem();
								// Only these two exact setting texts set the display string;
								// spacing and case must match.
								string strFormat = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
								if (strFormat.Equals("Registration Mark,Order by Registration Mark"))
								{
									str = m_dsFilelist.Tables[0].Rows[i]["KF_VEH_REG_NO"].ToString();
								}
								else if (strFormat.Equals("Vehicle Code, Registration Number Order By Code"))
								{
									str = m_dsFilelist.Tables[0].Rows[i]["KF_VEH_ID_NO"].ToString();									
									// With vehicle code V12 and registration AB-123, this shows
									// V12, AB-123.
									str = str + ", " + m_dsFilelist.Tables[0].Rows[i]["KF_VEH_REG_NO"].ToString();
								}
								regNo = str.Trim();
								itemFile.SubItems.Add(regNo);
								itemFile.SubItems.Add(m_dsFilelist.Tables[0].Rows[i]["KF_ORIGINAL_FILENAME"].ToString());
							
								// Bytes are converted to KB and rounded to two places. For
								// example, 1000 bytes gives 0.9765625, shown as 0.98 KB, and 2560
								// bytes gives 2.5 KB. RetriveFile and the comparer both parse this
								// text back, so the suffix must stay " KB".
								m_FileSize = Convert.ToDecimal(m_dsFilelist.Tables[0].Rows[i]["KF_FILE_SIZE"].ToString());
								m_FileSize = m_FileSize/1024;
								m_FileSize = decimal.Round(m_FileSize,2);

								itemFile.SubItems.Add((Convert.ToString(m_FileSize))+" KB");
								// The raw archive date is parsed and then reformatted with
								// CommonFunctions.DateToString before display.
								strArchiveDate = m_dsFilelist.Tables[0].Rows[i]["KF_ARCHIVE_DATE"].ToString();
								DateTime dtDate = Convert.ToDateTime(strArchiveDate);
								strArchiveDate = CommonFunctions.DateToString(dtDate);
								itemFile.SubItems.Add(strArchiveDate);
								m_strLockstatus = m_dsFilelist.Tables[0].Rows[i]["KF_LOCK_STATUS"].ToString();
								// Y marks a file locked for retrieval. Any other value, including
								// empty, counts as ready and adds to the to-transfer totals.
								if(m_strLockstatus =="Y")
								{
									itemFile.SubItems.Add(m_strStatusis);
								}
								else
								{	
									// The rounded KB value is summed here, and RetriveFile later
									// subtracts the same value, so the remaining KB reaches zero
									// once every ready file has been retrieved.
									m_filesizeinKB = m_filesizeinKB+m_FileSize;
									itemFile.SubItems.Add(m_strReady);
									m_count++; 
								}
								// Sub-items 6, 7 and 8 go into the two hidden columns and the slot
								// with no column, where RetriveFile reads them.
								itemFile.SubItems.Add(m_dsFilelist.Tables[0].Rows[i]["KF_DOWNLOAD_ID"].ToString());	
								itemFile.SubItems.Add(m_dsFilelist.Tables[0].Rows[i]["KF_TRANSFER_COMMENT"].ToString());	
								itemFile.SubItems.Add(m_dsFilelist.Tables[0].Rows[i]["KF_FILE_SIZE"].ToString());	
								lvwFilelist.Items.Add(itemFile);
							}
						}
					}
					// Shows the ready-file count and the KB sum; RetriveFile later decreases both
					// by parsing these texts.
					m_txtFiletotransfered.Text = (m_count).ToString();
					m_txtKBtoTransfered.Text = Convert.ToString(m_filesizeinKB);
				}				
			}
			catch (Exception e) 
			{
				Logger.GetInstance().Log("Error :" + e.Message,"LoadList","UIVUArchiveRetrieval.cs");
				
				MessageBox.Show(
					ResourceHandler.GetValue("RetrievalVU.ListViewFailsToLoad",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Writes a new lock status through BOArchive.UpdateLockstatus for rows of the given view,
		/// and sets m_bResult, which ResultedCallback returns to the main window. Each row is keyed
		/// by the value at column index 5 of the row view.
		/// </summary>
		private void UpdateLockOnFile(DataView indvFileList, bool blnToLock)
		{
			m_bResult=true;
			if(blnToLock)
			{		
				// Only rows whose lock status is N pass this filter; each one is written back with
				// Y.
				indvFileList.RowFilter="KF_LOCK_STATUS = 'N'";				
				foreach(DataRowView drv in indvFileList)
				{
					
					m_strLockstatus = "Y";
					//updating the Lockstatus field in tacho file
					retVal = new BOArchive().UpdateLockstatus(drv[5].ToString(),m_strLockstatus);
				}
			}
			else
			{
				// Rows passing this filter are written back with N.
				indvFileList.RowFilter="KF_LOCK_STATUS = 'N'";
				foreach(DataRowView drv in indvFileList)
				{
					
					m_strLockstatus = "N";
					//updating the Lockstatus field in tacho file
					retVal = new BOArchive().UpdateLockstatus(drv[5].ToString(),m_strLockstatus);
				}
			}
			

		}
		/// <summary>
		/// Adds hover hints to Start and Back only when the Hint setting is true; it creates a
		/// separate ToolTip rather than using toolTip1. Delays are in milliseconds: a hint appears
		/// after 10, hides after 5000, and takes 500 when moving between controls. Errors are
		/// logged and reported in a message box.
		/// </summary>
		private void ToolTipUsage()
		{
			try
			{
				Logger.GetInstance().Log("Loading the ToolTips","ToolTipUsage","UIVUAuthArchRetrieval.cs");
				bool hasHint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if(hasHint)
				{ 
					ToolTip toolTips = new ToolTip();
					// Set up delays for the ToolTip.
					toolTips.AutoPopDelay = 5000;
					toolTips.InitialDelay = 10;
					toolTips.ReshowDelay = 500;
					// Force the ToolTip text to be displayed whether or not the form is active.
					toolTips.ShowAlways = true;

					// Set up the ToolTip text for the Buttons.
					toolTips.SetToolTip(this.btnStart, ResourceHandler.GetValue("RetrievalVU.tooltipStart",Globals.GetInstance().Culture));
					toolTips.SetToolTip(this.CommandBack, ResourceHandler.GetValue("RetrievalVU.tooltipBack",Globals.GetInstance().Culture));
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error :"+ex.Message,"ToolTipUsage","UIVUAuthArchRetrieval.cs");
				MessageBox.Show(ResourceHandler.GetValue("TcoDO.ToolTip",Globals.GetInstance().Culture));
			}
		}
		/// To wrap the Long text
		private string WrapWords(string actualText)
		{
			string[] split = actualText. Split(' ');
			string resultTemp = string. Empty;
			int width = 1;
			foreach(string word in split)
			{
				if(resultTemp. Length + word. Length > m_maxWidth * width)
				{
					resultTemp = resultTemp + "\n" + word;
					width++;
				}
				else
				{
					resultTemp = resultTemp + ' ' + word;
				}
			}

			return resultTemp. Trim();
		}

		/// <summary>
		/// Leaves this screen. It selects the RetrievalVU node in the window and puts a new
		/// UIVUArchiveRetrieval screen on the stored panels. The guard stops a list that never
		/// loaded from throwing here.
		/// </summary>
		private void CommandBack_Clicked(object sender, System.EventArgs e)
		{
			if (m_dsFilelist != null && m_dsFilelist.Tables.Count > 0)
				dvLockStatus = new DataView(m_dsFilelist.Tables[0]);	
			m_AppWindow.SelectNode("RetrievalVU");			
			m_PanelContent.Controls.Clear();
			
			// The new screen receives the same panels by reference and is then attached
			// explicitly.
			UIVUArchiveRetrieval ctrlArchiveRetrieval = new UIVUArchiveRetrieval(m_AppWindow,ref m_PanelContent,ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
			ctrlArchiveRetrieval.AttachToContentPanel(m_AppWindow, ref m_PanelContent,ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
		}
		
		// column click event
		private void lvwArchFileList_ColumnClicked(object sender, ColumnClickEventArgs e)
		{
			// Clicking a new column sorts it ascending, and clicking the same column again flips
			// the order. Assigning ListViewItemSorter at the end makes the ListView sort again
			// with a comparer for that column and order.
			if(e.Column != sortColumn) 
			{
				// Set the sort column to the new column. 
				sortColumn = e.Column; 
				// Set the sort order to ascending by default.
				lvwFilelist.Sorting = System.Windows.Forms.SortOrder.Ascending;
			}
			else 
			{
				// Determine what the last sort order was and change it.
				if(lvwFilelist.Sorting == System.Windows.Forms.SortOrder.Ascending)
					lvwFilelist.Sorting = System.Windows.Forms.SortOrder.Descending; 
				else
					lvwFilelist.Sorting = System.Windows.Forms.SortOrder.Ascending;
			}
			// Call the sort method to manually sort.
			lvwFilelist.Sort(); // Set the ListViewItemSorter property to a new ListViewItemComparer
			// object.
			lvwFilelist.ListViewItemSorter = new ListViewItemComparer(e.Column, lvwFilelist.Sorting);
		}
		
		/// <summary>
		/// Orders list items by one sub-item. Column 3 is compared as a number parsed from its "N
		/// KB" text, every other column by String.Compare on the text, and descending order inverts
		/// the result.
		/// </summary>
		private class ListViewItemComparer: IComparer
		{
			private int col;
			private System.Windows.Forms.SortOrder order;
			/// <summary>
			/// The default comparer sorts on column 0 in ascending order.
			/// </summary>
			public ListViewItemComparer() 
			{
				col = 0;
				order = System.Windows.Forms.SortOrder.Ascending;
			}
			public ListViewItemComparer(int column, System.Windows.Forms.SortOrder order) 
			{
				col = column;
				this.order = order;
			}
			/// <summary>
			/// For column 3, the last three characters (" KB") are cut off and the rest is parsed
			/// as a decimal, so 9.5 KB sorts before 10 KB; an empty cell counts as 0. Other columns
			/// are compared as culture-sensitive text, so archive dates sort by their displayed
			/// string.
			/// </summary>
			public int Compare(object x, object y) 
			{
				int returnVal= -1;
				if(col==3) 
				{
					
					ListViewItem listX = (ListViewItem)x;
					ListViewItem listY = (ListViewItem)y;
					string strX = listX.SubItems[col].Text.Trim();
					string strY = listY.SubItems[col].Text.Trim();
					decimal dX=0;
					decimal dY=0;
					if(strX!="")
					{
						strX = strX.Substring(0, (strX.Length - 3));						
						dX = Convert.ToDecimal(strX);
					}
					if(strY!="")
					{
						strY = strY.Substring(0, (strY.Length - 3));						
						dY = Convert.ToDecimal(strY);
					}
					returnVal = Decimal.Compare(dX, dY);
				}
				else
				{
					returnVal = String.Compare(((ListViewItem)x).
						SubItems[col]. Text, ((ListViewItem)y).
						SubItems[col].Text);
				}
				// Determine whether the sort order is descending.
				if(order == System.Windows.Forms.SortOrder.Descending)
					// Invert the compared value. 
					returnVal *= -1; return returnVal; 
			} 
		}

		/// <summary>
		/// Prepares the progress bar and stores a parent id from BOArchive in Globals. When at
		/// least one file is checked, it sets the delete and evaluation flags and then calls
		/// RetriveFile. With IFS as the target, the delete prompt is skipped and IsDeleteArcFile
		/// keeps its previous value.
		/// </summary>
		private void btnStart_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				m_prgbrTransferFile.Visible = true;
				this.m_prgbrTransferFile.Minimum =0;
				this.m_prgbrTransferFile.Maximum = 100;
				this.m_prgbrTransferFile.Value = 0;
				// With a step of 10 over 0 to 100, ten successful files fill the bar; PerformStep
				// never goes past Maximum.
				this.m_prgbrTransferFile.Step = 10;
				int parentId=0;
				
				// The parent id is fetched on every click, even when nothing is checked.
				parentId  = new BOArchive().GetParentid();
				Globals.GetInstance().ParentID = Convert.ToInt32(parentId);
				if(lvwFilelist.CheckedItems.Count>0)
				{
					if(m_strTargetPath!= "IFS")
					{		
						ListView.CheckedListViewItemCollection checkedItems = this.lvwFilelist.CheckedItems;
						// The delete question is asked only when the VUArchPromptForArchDelRetr
						// setting is true; otherwise archived files are kept.
						if(System.Convert.ToBoolean(Globals.GetInstance().Settings["VUArchPromptForArchDelRetr"]))
						{
							System.Windows.Forms.DialogResult ret = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.Deletearchivefile",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.YesNo,MessageBoxIcon.Question);
							// Yes turns deletion on; any other answer keeps the archived file.
							if(ret.ToString() == DialogResult.Yes.ToString())
							{
								IsDeleteArcFile = true;
								RetriveFile();
							}
							else
							{
								IsDeleteArcFile = false;
								RetriveFile();
							}
						}
						else
						{
							IsDeleteArcFile = false;
							RetriveFile();
						}
					}
					else
					{
						IsForEvaluation = true;
						RetriveFile();
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.Pleaseselecttoretrivefile",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}			
				
			}
			catch (Exception ex)
			{
				// IndexOf greater than 0 means "denied" must appear after the first character; a
				// message that starts with it gets the general cannot-retrieve message instead.
				if(ex.Message.IndexOf("denied",0) > 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("TransferDownload.AccessPermissionsNotAvailable",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);

				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.Filecannotretrive",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				Logger.GetInstance().Log("Error :" + ex.Message,"LoadList","UIDcArchiveRetrieval.cs");
			}
		}

		/// <summary>
		/// Walks the checked items and retrieves, through GetRetrivalFile, each one whose status
		/// text equals the RetrievalDC.Ready resource value, using a 17-entry input array built
		/// from the item's sub-items. Result 0 marks the item retrieved and updates every counter.
		/// Results 2 or 3 stop the run with an access message, 4 stops it with a file message, and
		/// any other value marks the item Failed and moves on. After the loop a summary message is
		/// shown, and if any file succeeded the VU retrieval report is prepared.
		/// </summary>
		private void RetriveFile()
		{
			ListView.CheckedListViewItemCollection checkedItems = this.lvwFilelist.CheckedItems;		
			try
			{
				m_status = true;
				// One timestamp string is taken before the loop and shared by every file in this
				// run.
				string tempdate=Convert.ToString(System.DateTime.Now);
				bool selected = false;
				foreach (ListViewItem item in checkedItems)
				{
					// Only items whose status text equals this resource value are retrieved; other
					// checked items stay checked and untouched.
					if(item.SubItems[5].Text == ResourceHandler.GetValue("RetrievalDC.Ready",Globals.GetInstance().Culture))
					{
						string tmp = null;
						// Entry 6 drops the last two characters "KB" from text such as "0.98 KB",
						// leaving "0.98 ", which Convert.ToDecimal accepts despite the trailing
						// space. Entry 9 is the raw byte count from sub-item 8, and the file name
						// appears at both entry 8 and entry 15.
						string[] strInput ={item.SubItems[6].Text,
												  item.SubItems[4].Text,
												  item.SubItems[5].Text,
												  item.SubItems[1].Text,
												  item.SubItems[7].Text,
												  IsDeleteArcFile ? "Y": "N",                                    
												  (item.SubItems[3].Text).Remove(item.SubItems[3].Text.Length-2,2),
												  m_strTargetPath+"\\",
												  item.SubItems[2].Text,
												  item.SubItems[8].Text,
												  "VU",
												  tempdate,
												  null,
												  null,
												  null,
												  item.SubItems[2].Text,
												  null};
						// Added before the result is known, so this total also includes files
						// whose retrieval did not return 0.
						fileSizeTrans = fileSizeTrans + Convert.ToDecimal(strInput[6]);
						int retStatus=0;
						// tmp is always null at this call.
						retStatus = new BOArchive().GetRetrivalFile(strInput,IsDeleteArcFile,tmp,IsForEvaluation);

						if(retStatus==0)
						{
							selected = true;
							this.m_txtStatus.Text = ResourceHandler.GetValue("RetrievalVU.Retrieving File",Globals.GetInstance().Culture)+item.SubItems[2].Text;
							item.SubItems[5].Text = ResourceHandler.GetValue("RetrievalVU.Retrieved",Globals.GetInstance().Culture);
							item.Checked = false;
							
							// At a value of 99 no step is taken; otherwise PerformStep adds 10,
							// and the ProgressBar caps the value at 100.
							if(this.m_prgbrTransferFile.Value == 99)
							{								
							}
							else
							{
								this.m_prgbrTransferFile.PerformStep();
							}
							m_fileTransfered++;
							int count = this.lvwFilelist.Items.Count;
							m_txtFileTransfered.Text = Convert.ToString(m_fileTransfered) ;
							// The remaining counts are read back from the text boxes and reduced.
							// With 3 files and 4.5 KB left, retrieving a 1.5 KB file shows 2 and
							// 3.0.
							m_txtFiletotransfered.Text = Convert.ToString((Convert.ToInt32(m_txtFiletotransfered.Text))-1);
							m_txtKBtoTransfered.Text = Convert.ToString((Convert.ToDecimal(m_txtKBtoTransfered.Text)) - (Convert.ToDecimal(strInput[6])));
							m_txtKBTransfered.Text=fileSizeTrans.ToString();
							item.Checked = false;							
						}
						else if(retStatus==2)
						{
							// Codes 2 and 3 end the whole run: later checked items are not tried,
							// the summary message and report are skipped, and the bar is hidden.
							Logger.GetInstance().Log("Problem in fetching the path","RetriveFile","UIVUArchiveRetrieval.cs");
							MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.AccessPermissionsNotAvailable",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							this.m_prgbrTransferFile.Visible = false;
							return;
						}
						else if(retStatus==3)
						{
							Logger.GetInstance().Log("Problem in fetching the path","RetriveFile","UIVUArchiveRetrieval.cs");
							MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.AccessPermissionsNotAvailable",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							this.m_prgbrTransferFile.Visible = false;
							return;
						}
						else if(retStatus==4)
						{
							// Code 4 also ends the run, with the cannot-retrieve message.
							Logger.GetInstance().Log("Some problem in file","RetriveFile","UIVUArchiveRetrieval.cs");
							MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.Filecannotretrive",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							this.m_prgbrTransferFile.Visible = false;
							return;
						}
						else
						{
							Logger.GetInstance().Log("Fails to load list","RetriveFile","UIVUArchiveRetrieval.cs");
							// Other codes mark only this item Failed, and the loop goes on to the
							// next checked item.
							item.SubItems[5].Text = ResourceHandler.GetValue("RetrievalVU.Failed",Globals.GetInstance().Culture);
						}						
					}
				}
				dvLockStatus = new DataView(m_dsFilelist.Tables[0]);
				if (selected)
				{
					this.m_txtStatus.Text = ResourceHandler.GetValue("RetrievalVU.FileTransferedSuccessfully",Globals.GetInstance().Culture);
				}
				// The bar stays full while the summary message is open, then it is reset and
				// hidden.
				this.m_prgbrTransferFile.Value = 100;
				// This summary message appears even when no file was retrieved.
				MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.SelectedFileWithStatusReadyForTransfer",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				this.m_prgbrTransferFile.Value = 0;
				this.m_prgbrTransferFile.Visible = false;
				this.m_strSiteID = m_strSiteID;
				// The report runs only if at least one file returned 0; Globals.Retrieval is set
				// to 1 before it.
				if(selected)
				{
					Globals.GetInstance().Retrieval=1;
					UIArchiveCrystalReport objCrystalReport = new UIArchiveCrystalReport();				
					// The report uses the date range, vehicle codes and site passed to the
					// constructor.
					objCrystalReport.VURetrievalPReport(m_strStartDate, m_strEndDate, m_arrVehicleCode, m_strSiteID);	
					// m_status was set to true at the start of this method. If it is false now,
					// the screen goes back to archive retrieval instead of showing the report.
					if(!m_status)
					{
						m_AppWindow.SelectNode("RetrievalVU");			
						m_PanelContent.Controls.Clear();					
						UIVUArchiveRetrieval ctrlArchiveRetrieval = new UIVUArchiveRetrieval(m_AppWindow,ref m_PanelContent,ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
						ctrlArchiveRetrieval.AttachToContentPanel(m_AppWindow, ref m_PanelContent,ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
					}
					else
					{
						objCrystalReport.AttachToContentPanel
							( m_AppWindow
							, ref m_PanelContent
							,ref m_PanelContentNavigation
							, ref m_PanelCountryIdentifier);
					}
	
				}
				
			}
			catch (Exception ex)
			{
				// As in btnStart_Click, "denied" must appear after the first character of the
				// message to select the access message.
				if(ex.Message.IndexOf("denied",0) > 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.AccessPermissionsNotAvailable",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);

				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("RetrievalVU.Filecannotretrive",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				Logger.GetInstance().Log("Error :" + ex.Message,"LoadList","UIVUArchiveRetrieval.cs");
				this.m_prgbrTransferFile.Visible = false;
			}
		}
		/// <summary> 
		/// Callback listener of the application window; returns nothing.
		/// </summary>
		/// <param name="objRetVal"></param>
		/// <returns></returns>
		public object ReceiveCallback(object objRetVal)
		{
			return null;
		}
		/// <summary>
		/// Result listener of the application window; returns the lock update flag.
		/// </summary>
		/// <returns></returns>
		public object ResultedCallback(object objRetVal) 
		{
			// False until UpdateLockOnFile has run on this instance.
			return m_bResult;			
		}

		/// <summary>
		/// Unchecks every item, then selects None again, because the ItemCheck handler may switch
		/// the choice to Individual while items change.
		/// </summary>
		private void m_rdbNone_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem itemFile in lvwFilelist.Items)
			{
				itemFile.Checked = false;
			}
			m_rdbNone.Checked = true;
		}

		private void m_rdbAll_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem itemFile in lvwFilelist.Items)
			{
				itemFile.Checked = true;
			}
			// Selecting All last leaves it chosen, even if ItemCheck moved the choice to
			// Individual during the loop.
			m_rdbAll.Checked = true;
		}

		/// <summary>
		/// Only makes sure the list is enabled; checked items stay as they are.
		/// </summary>
		private void m_rdbIndividual_Click(object sender, System.EventArgs e)
		{
			lvwFilelist.Enabled = true;
		}

		/// <summary>
		/// When an item is checked or unchecked while All or None is selected, the choice moves to
		/// Individual, because the list may no longer match that choice.
		/// </summary>
		private void lvwFilelist_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (m_rdbAll.Checked == true || m_rdbNone.Checked == true)
			{
				this.m_rdbIndividual.Checked = true;				
			}
		}
		
	} 
	#endregion
}
