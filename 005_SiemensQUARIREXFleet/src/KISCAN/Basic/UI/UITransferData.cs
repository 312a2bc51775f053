/*
 * Lists binary download files from a folder, classifies each one as DC, VU, SV or wrong format,
 * and transfers the checked rows to storage through BODownLoadData. The constructor builds every
 * control in code and runs a first scan; AttachToContentPanel then moves the panels into the host
 * window. m_cmdSearch has two jobs. While its text equals the Search resource, PopulateList scans
 * the folder; once LoadFiles has added a row, the text becomes strTransfer and the next click runs
 * TransferFiles. Each file's result passes through shared fields (m_Fileinfo, m_strFileDatasource,
 * strStatus, m_intImageicon and the m_bIsRussianFile flags), so GetFileType, ReadOverviewBlock and
 * LoadFiles must run in that order for each file.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using GetBinaryStream;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Text;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Transfer Download Data form
	/// </summary>
	public class UITransferData : System.Windows.Forms.Form
	{
		#region Controls
		/// <summary>
		/// Serves two purposes: it is the image height of m_imgTransfer, and it is the per-line
		/// character budget in WrapWords. Changing it affects both.
		/// </summary>
		private const int m_maxWidth = 15;
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		private System.Windows.Forms.Panel panelContent;
		private System.Windows.Forms.Panel panelReadSource;
		private System.Windows.Forms.Panel panelListView;
		private System.Windows.Forms.ImageList m_imgTransfer;
		private System.Windows.Forms.ListView m_lvwDownloadFiles;
		private System.Windows.Forms.Label m_lblStatus;
		private System.Windows.Forms.Label m_lblReadSource;
		private System.Windows.Forms.TextBox m_txtStatus;
		private System.Windows.Forms.TextBox m_txtReadSource;
		private System.Windows.Forms.Button m_cmdFilePath;
		private System.Windows.Forms.Button m_cmdSearch;
		private System.Windows.Forms.Button m_cmdDownloadKey;
		private System.Windows.Forms.ProgressBar m_prgbrTransferFile;
		private System.DateTime LastCardDownload;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.GroupBox m_grpDownloadfiles;
		private System.Windows.Forms.RadioButton m_rdbNone;
		private System.Windows.Forms.RadioButton m_rdbIndividual;
		private System.Windows.Forms.RadioButton m_rdbAll;
		private System.ComponentModel.IContainer components = null;
		#endregion

		/// <summary>
		/// Built eagerly in the constructor; m_cmdFilePath_Click rebuilds it if it is null.
		/// </summary>
		private Common.FolderBrowser m_FolderBrowser = null;
		/// <summary>
		/// Set while the folder dialog is open, so a second click during ShowDialog does not open
		/// another one.
		/// </summary>
		private bool m_bFolderBrowserOpen = false;

		#region DLL imports
		/// <summary>
		/// Function to get the volume label
		/// </summary>
		[DllImport( "kernel32.dll" )]
		private static extern bool GetVolumeInformation( string directory, System.Text.StringBuilder vBuf, uint size, out uint volSerial, out uint maxLength, out uint flags, System.Text.StringBuilder sBuffer, uint sSize);
		#endregion

		/// <summary>
		/// The first click on a column sorts it ascending. A repeated click on the same column
		/// flips between ascending and descending. sortColumn starts at -1, so the first click on
		/// any column counts as a new column.
		/// </summary>
		private void m_lvwDownloadFiles_ColumnClicked(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			if( e.Column != sortColumn )
			{
				// Set the sort column to the new column.
				sortColumn = e.Column;
				// Set the sort order to ascending by default.
				m_lvwDownloadFiles.Sorting = SortOrder.Ascending;
			}
			else
			{
				// Determine what the last sort order was and change it.
				if( m_lvwDownloadFiles.Sorting == SortOrder.Ascending )
					m_lvwDownloadFiles.Sorting = SortOrder.Descending;
				else
					m_lvwDownloadFiles.Sorting = SortOrder.Ascending;
			}
			// Sort runs with whatever comparer is already assigned. The comparer on the next line
			// carries e.Column and the order chosen above, and the comparer's constructor maps
			// column 2 to hidden column 14.
			m_lvwDownloadFiles.Sort();
			m_lvwDownloadFiles.ListViewItemSorter = new ListViewItemComparer(e.Column, m_lvwDownloadFiles.Sorting);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the components container is disposed here. InitializeComponent creates it, and
			// it owns toolTip1; the other controls belong to whichever parent they end up in.
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Form's Constructor

		/// <summary>
		/// Form's Constructor
		/// </summary>		
		public UITransferData()
		{
		  // The whole build runs inside one try block. If any step throws, for example a missing
		  // icon file, the error is only logged and the form is left partly built.
		  try
		  {
			m_rdbNone = new System.Windows.Forms.RadioButton();
			m_rdbIndividual = new System.Windows.Forms.RadioButton();
			m_rdbAll = new System.Windows.Forms.RadioButton();
			m_grpDownloadfiles = new System.Windows.Forms.GroupBox();
			panelCountryIdentifier = new System.Windows.Forms.Panel();
			panelContentNavBar = new System.Windows.Forms.Panel();
			panelContent = new System.Windows.Forms.Panel();
			panelReadSource = new System.Windows.Forms.Panel();
			panelListView = new System.Windows.Forms.Panel();
			m_cmdSearch = new System.Windows.Forms.Button();
			m_cmdDownloadKey = new System.Windows.Forms.Button();
			m_prgbrTransferFile = new System.Windows.Forms.ProgressBar();

			panelReadSource = new Panel();
			m_lblStatus = new Label();
			m_txtStatus = new TextBox();
			m_lblReadSource = new Label();
			m_txtReadSource = new TextBox();
			m_cmdFilePath = new Button();

			// Created up front so that the first click on m_cmdFilePath has a dialog ready.
			m_FolderBrowser = new Common.FolderBrowser();
			
			// Font name, size and colour come from Globals dictionaries keyed "Content" or
			// "ContentNavBar". The size passes through double because the stored value is an
			// object.
			m_cmdFilePath.Font = new System.Drawing.Font(
				Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),
				System.Drawing.FontStyle.Regular,
				GraphicsUnit.Point,
				((Byte)(0)));
			m_cmdFilePath.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			m_cmdFilePath.Location = new System.Drawing.Point(660,66);
			m_cmdFilePath.Name = "m_cmdFilePath";
			m_cmdFilePath.Size = new System.Drawing.Size(32,23);
			m_cmdFilePath.TabIndex = 2;
			// IconLocation is joined directly to the file name, so it must already end with a path
			// separator.
			m_cmdFilePath.Image =  new Bitmap(Globals.GetInstance().IconLocation +"FOLDER.ICO");
			m_cmdFilePath.Click += new EventHandler(m_cmdFilePath_Click);

			m_lblStatus.Location = new System.Drawing.Point(32, 33);
			m_lblStatus.Name = "lblStatus";
			m_lblStatus.Text = ResourceHandler.GetValue("TransferDownload.Status",Globals.GetInstance().Culture);
			m_lblStatus.Size = new System.Drawing.Size(270, 23);

			m_txtReadSource.Location = new System.Drawing.Point(200, 66);
			m_txtReadSource.ReadOnly = true;
			m_txtReadSource.BackColor = (System.Drawing.Color) Globals.GetInstance().PanelColour["Content"];
			m_txtReadSource.Multiline = false;
			m_txtReadSource.Name = "m_txtReadSource";
			m_txtReadSource.Size = new System.Drawing.Size(458, 24);
			m_txtReadSource.MaxLength = 100;
			
			// m_txtReadSource.Text is still empty here, so GetFilePath receives an empty string.
			// If it returns "", the path falls back to the registry home value with "\Download"
			// appended.
			string strDownloadPath = new BODownLoadData().GetFilePath(m_txtReadSource.Text);
            if (strDownloadPath == "")
            {
                strDownloadPath = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                strDownloadPath += "\\Download";
            }
			m_txtReadSource.Text = strDownloadPath;

			m_txtStatus.Location = new System.Drawing.Point(200, 33);
			m_txtStatus.ReadOnly = true;
			m_txtStatus.BackColor = (System.Drawing.Color) Globals.GetInstance().PanelColour["Content"];
			m_txtStatus.Multiline = false;
			m_txtStatus.Name = "txtStatus";
			m_txtStatus.MaxLength =100;
			m_txtStatus.Size = new System.Drawing.Size(458, 24);
			// strNoFilesFound is usable here because field initializers run before the constructor
			// body.
			if (m_txtReadSource.Text == strDownloadPath)
			{
				m_txtStatus.Text = ResourceHandler.GetValue("TransferDownload.Searchingforfiles",Globals.GetInstance().Culture);
			}
			else
			{
   				m_txtStatus.Text = strNoFilesFound;
			}
			
			m_lblReadSource.Location = new System.Drawing.Point(32, 66);
			m_lblReadSource.Name = "lblReadSource";
			m_lblReadSource.Text = ResourceHandler.GetValue("TransferDownload.ReadSource",Globals.GetInstance().Culture);
			m_lblReadSource.Size = new System.Drawing.Size(270, 23);
	
			m_prgbrTransferFile.Location = new System.Drawing.Point(200, 1);
			m_prgbrTransferFile.Name = "m_prgbrTransferFile";
			m_prgbrTransferFile.Size = new System.Drawing.Size(458, 23);
			// Hidden until TransferFiles shows it for the duration of a transfer.
			m_prgbrTransferFile.Visible = false;
			
			panelReadSource.Location = new System.Drawing.Point(8, 50);
			panelReadSource.Name = "panelReadSource";
			panelReadSource.Size = new System.Drawing.Size(800, 130);
			// Groups the status row, the path row, the folder button and the progress bar.
			// AttachToContentPanel moves this panel into the host content panel as one unit.
			panelReadSource.Controls.AddRange(new Control[] {m_txtReadSource,
																m_lblReadSource,
																m_txtStatus,
																m_lblStatus,
																m_cmdFilePath,
																m_prgbrTransferFile});

			
			m_cmdSearch.BackColor = System.Drawing.SystemColors.ActiveBorder;
			m_cmdSearch.Font = new System.Drawing.Font(
				Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
				Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),
				System.Drawing.FontStyle.Regular,
				GraphicsUnit.Point,
				((Byte)(0)));
			m_cmdSearch.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
			m_cmdSearch.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			m_cmdSearch.Location = new System.Drawing.Point(22, 9);
			m_cmdSearch.Name = "m_cmdSearch";
			m_cmdSearch.Size = new System.Drawing.Size(75, 40);
			m_cmdSearch.TabIndex = 0;
			m_cmdSearch.Text = ResourceHandler.GetValue("TransferDownload.Search",Globals.GetInstance().Culture);
			m_cmdSearch.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			m_cmdSearch.Image = new Bitmap(Globals.GetInstance().IconLocation + "Search.ico");			
			m_cmdSearch.Click += new EventHandler(m_cmdSearch_Click);

			m_cmdDownloadKey.BackColor = System.Drawing.SystemColors.ActiveBorder;
			m_cmdDownloadKey.Font = new System.Drawing.Font(
				Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
				Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),
				System.Drawing.FontStyle.Regular,
				GraphicsUnit.Point,
				((Byte)(0)));
			m_cmdDownloadKey.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
			m_cmdDownloadKey.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			m_cmdDownloadKey.Location = new System.Drawing.Point(102, 9);
			m_cmdDownloadKey.Name = "m_cmdDownloadKey";
			m_cmdDownloadKey.Size = new System.Drawing.Size(88, 40);
			m_cmdDownloadKey.TabIndex = 1;
			m_cmdDownloadKey.Text = ResourceHandler.GetValue("TransferDownload.DownloadKey",Globals.GetInstance().Culture);
			m_cmdDownloadKey.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			m_cmdDownloadKey.Image =  new Bitmap(Globals.GetInstance().IconLocation + "DownloadKey.ico");
			m_cmdDownloadKey.Click += new EventHandler(m_cmdDownloadKey_Click);
			
			// The colour is fixed in code rather than taken from the Globals colour tables used by
			// the other controls.
			panelContentNavBar.BackColor =Color.FromArgb(51,102,153) ;
			panelContentNavBar.Controls.Add(m_cmdSearch);
			panelContentNavBar.Controls.Add(m_cmdDownloadKey);
			panelContentNavBar.Location = new System.Drawing.Point(144, 90);
			panelContentNavBar.Name = "panelContentNavBar";
			panelContentNavBar.Size = new System.Drawing.Size(666, 54);
			
			panelContentNavBar.Font = new System.Drawing.Font(
				Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
				Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),
				System.Drawing.FontStyle.Regular,
				GraphicsUnit.Point,
				((Byte)(0)));

			panelContentNavBar.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
			panelContentNavBar.Controls.AddRange(new Control[] {m_cmdSearch,
																  m_cmdDownloadKey});

			// The order of the Add calls fixes the image indexes. PopulateList stores 0 in
			// m_intImageicon for DC, 1 for VU and 2 for SV, and LoadFiles passes that value as the
			// row's ImageIndex.
			m_imgTransfer = new ImageList();
			// Images are 18 pixels wide and m_maxWidth (15) pixels high.
			m_imgTransfer.ImageSize = new System.Drawing.Size(18, m_maxWidth);
			m_imgTransfer.TransparentColor = Color.Transparent;
			
			m_imgTransfer.Images.Add(Image.FromFile(Globals.GetInstance().IconLocation + "Fahrerkarten Download16" + ".png"));
			m_imgTransfer.Images.Add(Image.FromFile(Globals.GetInstance().IconLocation + "Fahrzeugdownload16" + ".png"));
			m_imgTransfer.Images.Add(Image.FromFile(Globals.GetInstance().IconLocation + "Icon-SV" + ".bmp"));
			m_imgTransfer.Images.Add(Image.FromFile(Globals.GetInstance().IconLocation + "Icon-Blank" + ".bmp"));


			m_lvwDownloadFiles = new ListView();
			m_lvwDownloadFiles.Font = new System.Drawing.Font(
				Convert.ToString(Globals.GetInstance().FontName["Content"]),
				Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),
				System.Drawing.FontStyle.Regular,
				GraphicsUnit.Point,
				((Byte)(0)));
			m_lvwDownloadFiles.Scrollable = true;
			m_lvwDownloadFiles.BackColor =  (System.Drawing.Color)Globals.GetInstance().PanelColour["Content"];
			m_lvwDownloadFiles.Location = new System.Drawing.Point(50, 240);
			m_lvwDownloadFiles.Name = "m_lvwDownloadFiles";
			m_lvwDownloadFiles.Size = new System.Drawing.Size(730, 270);
			m_lvwDownloadFiles.ForeColor  = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// Check boxes mark which rows TransferFiles sends, and the All and None radio buttons
			// set them in bulk.
			m_lvwDownloadFiles.CheckBoxes = true;
			m_lvwDownloadFiles.SmallImageList = this.m_imgTransfer;
			m_lvwDownloadFiles.LargeImageList = this.m_imgTransfer;
			m_lvwDownloadFiles.View =  View.Details;
			m_lvwDownloadFiles.GridLines =true;
			m_lvwDownloadFiles.FullRowSelect =true;
			// MouseDown, DoubleClick and MouseMove share li, X and subItemSelected. DoubleClick
			// has no coordinates of its own, so it relies on the X stored by the preceding
			// MouseDown.
			m_lvwDownloadFiles.MouseDown += new MouseEventHandler(ListViewMouseDown);
			m_lvwDownloadFiles.MouseMove += new MouseEventHandler(m_lvwDownloadFiles_MouseMove);												  
			m_lvwDownloadFiles.DoubleClick += new EventHandler(ListView_DoubleClick);
			m_lvwDownloadFiles.LabelEdit = false;
			//Added to sort the listview columns-start
			m_lvwDownloadFiles.AllowColumnReorder = false;		
			// Column clicks choose the comparer; ItemCheck switches the radio group back to
			// Individual whenever a box changes.
			m_lvwDownloadFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvwDownloadFiles_ColumnClicked);
			m_lvwDownloadFiles.ItemCheck += new ItemCheckEventHandler(m_lvwDownloadFiles_ItemCheck);
			m_lvwDownloadFiles.ShowItemToolTips = true;
			//Added to sort the listview columns-End
			m_lvwDownloadFiles.Columns.Add(ResourceHandler.GetValue("TransferDownload.Source",Globals.GetInstance().Culture), 55, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add(ResourceHandler.GetValue("TransferDownload.Filename",Globals.GetInstance().Culture), 235, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add(ResourceHandler.GetValue("TransferDownload.FileSize",Globals.GetInstance().Culture),75, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add(ResourceHandler.GetValue("TransferDownload.Date",Globals.GetInstance().Culture), 80, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add(ResourceHandler.GetValue("TransferDownload.Status",Globals.GetInstance().Culture), 125, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add(ResourceHandler.GetValue("TransferDownload.Details",Globals.GetInstance().Culture), 55, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add(ResourceHandler.GetValue("TransferDownload.Comments",Globals.GetInstance().Culture), 100, HorizontalAlignment.Left);
			// A column with width 0 can never satisfy the strict x > start and x < end tests in
			// the mouse handlers, so these columns are never picked by a pointer.
			m_lvwDownloadFiles.Columns.Add("", 0, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add("", 0, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add("", 0, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add("", 0, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add("", 0, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add("", 0, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add("", 0, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add("", 0, HorizontalAlignment.Left);
			m_lvwDownloadFiles.Columns.Add("", 0, HorizontalAlignment.Left);
			// Stays hidden until LoadFiles adds the first row.
			m_lvwDownloadFiles.Visible = false;

			panelListView.Controls.Add(m_lvwDownloadFiles);

			// group box if download file
			m_grpDownloadfiles.Location = new System.Drawing.Point(32,180);
			m_grpDownloadfiles.Name = "m_grpDownloadfiles";
			m_grpDownloadfiles.Size = new System.Drawing.Size(790, 350);
			m_grpDownloadfiles.TabIndex = 17;
			m_grpDownloadfiles.TabStop = false;
			m_grpDownloadfiles.Text = "";
			m_grpDownloadfiles.Font = new System.Drawing.Font(
				Convert.ToString(Globals.GetInstance().FontName["Content"]), 
				Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), 
				FontStyle.Regular, 
				GraphicsUnit.Point,
				((Byte)(0)));
			m_grpDownloadfiles.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			m_grpDownloadfiles.Visible = false;
			// A control has only one parent. Each of these Add calls moves m_grpDownloadfiles, so
			// it ends up on the form itself until AttachToContentPanel moves it again.
			panelListView.Controls.Add(m_grpDownloadfiles);
			this. Controls.Add(m_grpDownloadfiles);			
			
			//
			// m_rdbNone
			// 
			m_rdbNone.Location = new System.Drawing.Point(300, 30);
			m_rdbNone.Name = "m_rdbNone";
			m_rdbNone.Size = new System.Drawing.Size(90, 20);
			m_rdbNone.TabIndex = 2;
			m_rdbNone.Text = ResourceHandler.GetValue("DriverReport.None",Globals.GetInstance().Culture);
			m_rdbNone.Font = new System.Drawing.Font (
				Convert.ToString(Globals.GetInstance().FontName["Content"]), 
				Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), 
				FontStyle.Regular, 
				GraphicsUnit.Point,
				((Byte)(0)));
			m_rdbNone.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			m_rdbNone.Click += new System.EventHandler(this.m_optNone_Click);
			// 
			// m_rdbIndividual
			// 
			m_rdbIndividual.Location = new System.Drawing.Point(160, 30);
			m_rdbIndividual.Name = "m_rdbIndividual";
			m_rdbIndividual.Size = new System.Drawing.Size(100, 20);
			m_rdbIndividual.TabIndex = 1;
			m_rdbIndividual.Text = ResourceHandler.GetValue("DriverReport.Individual",Globals.GetInstance().Culture);
			m_rdbIndividual.Font = new System.Drawing.Font(
				Convert.ToString(Globals.GetInstance().FontName["Content"]), 
				Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), 
				FontStyle.Regular, 
				GraphicsUnit.Point,
				((Byte)(0)));
			m_rdbIndividual.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			// Individual is the starting selection mode, so rows start unchecked and are ticked
			// one by one.
			m_rdbIndividual.Checked = true;
			m_rdbIndividual.Click += new System.EventHandler(this.m_optIndividual_Click);
			// 
			// m_rdbAll
			// 
			m_rdbAll.Location = new System.Drawing.Point(35, 30);
			m_rdbAll.Name = "m_rdbAll";
			m_rdbAll.Size = new System.Drawing.Size(75, 20);
			m_rdbAll.TabIndex = 0;
			m_rdbAll.Text = ResourceHandler.GetValue("DriverReport.All",Globals.GetInstance().Culture);
			m_rdbAll.Font = new System.Drawing.Font(
				Convert.ToString(Globals.GetInstance().FontName["Content"]), 
				Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), 
				FontStyle.Regular, 
				GraphicsUnit.Point,
				((Byte)(0)));
			m_rdbAll.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
			m_rdbAll.Click += new System.EventHandler(this.m_optAll_Click);
			
			//
			// Add controls to group box
			//
			m_grpDownloadfiles.Controls.AddRange( new Control[] {m_lvwDownloadFiles,
																	m_rdbAll,
																	m_rdbIndividual,
																	m_rdbNone});

			// The first scan runs while m_cmdSearch shows the Search text, so PopulateList takes
			// its scanning branch. InitializeComponent runs afterwards and is what creates
			// components and toolTip1.
			PopulateList();
			InitializeComponent();
			// Points application help at the topic stored under "TDD".
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["TDD"]);
		  }
		  catch(Exception ex)
		  {
			  // A construction failure is logged and nothing is rethrown, so the caller still
			  // receives the form object.
			  Logger.GetInstance().Log(ex.Message,"Constructor of transfer data","UITransferData.cs");
		  }
		}
		#endregion
		#region Form's generated code

		/// <summary>
		/// Form configuration and Event Subscriptions
		/// </summary>		
		private void InitializeComponent()
		{
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "UITransferData";
			this.Text = "UITransferData";
			this.Load += new EventHandler(UITransferData_Load);
			this.components = new System.ComponentModel.Container();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
		}
		#endregion
		#region Wrapwords
        /// <summary>
        /// Wrapwords
        /// </summary>
        /// <param name="actualText"></param>
        /// <returns></returns>
		private string WrapWords(string actualText)
		{
			string[] words;
			string text;
			int lineNumber;
			// Splits on single spaces only. Each word is appended with a space unless the running
			// text length plus the word would exceed m_maxWidth times the current line count. For
			// "alpha beta gamma delta": after "alpha beta" the length is 11, and 11+5 = 16 > 15,
			// so a newline goes before "gamma". "delta" then fits, since 17+5 = 22 is not more
			// than 30. The result is "alpha beta\ngamma delta".
			words = actualText.Split(' ');

			text = string.Empty;
			lineNumber = 1;

			foreach(string word in words)
			{
				// The limit grows by m_maxWidth per line, but text.Length counts every earlier
				// line and newline. Each line therefore gets roughly m_maxWidth characters, not an
				// exact width.
				if(text.Length + word.Length > m_maxWidth * lineNumber)
				{
					text = text + '\n' + word;
					lineNumber++;
				}
				else
				{
					text = text + ' ' + word;
				}
			}
  
			// Trim removes the leading space that the first appended word always brings.
			return text.Trim();
			 
		}
		#endregion
		#region loadform event
        /// <summary>
        /// Transferdata form load event
        /// </summary>		
		private void UITransferData_Load(object sender, System.EventArgs e)
		{
		
		}
		#endregion

        private void m_cmdFilePath_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_FolderBrowser == null)
                {
                    m_FolderBrowser = new Common.FolderBrowser();
                }
                // The flag guards the modal call. The path check below still runs, so a click that
                // skips the dialog reuses the last DirectoryPath.
                if (!m_bFolderBrowserOpen)
                {
                    m_bFolderBrowserOpen = true;
                    m_FolderBrowser.ShowDialog();
                    m_bFolderBrowserOpen = false;
                }
                // A cancelled or blank choice keeps the current read source.
                if (m_FolderBrowser.DirectoryPath != null && m_FolderBrowser.DirectoryPath.Trim().Length > 0)
                    m_txtReadSource.Text = m_FolderBrowser.DirectoryPath;
                // Resetting the button to Search means the next press of m_cmdSearch rescans the
                // new folder instead of transferring rows that were found in the old one.
                m_cmdSearch.Text = ResourceHandler.GetValue("TransferDownload.Search", Globals.GetInstance().Culture);
                m_cmdSearch.Image = new Bitmap(Globals.GetInstance().IconLocation + "Search.ico");
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log(ex.Message, "PopulateList", "UITransferData.cs");
            }
        }

        #region Methods for Attach and Remove form from MainWindow

        private MainWindow m_AppWindow = null;
		private Panel m_PanelContent = null;
		private Panel m_PanelContentNavigation = null;
		private Panel m_PanelCountryIdentifier = null;
		/// <summary>
		/// The file currently being classified. PopulateList sets it for each file, and LoadFiles
		/// reads it to build the row.
		/// </summary>
		protected FileInfo  m_Fileinfo = null;
		private string m_strFileDatasource = null;
		/// <summary>
		/// These four values go into hidden columns 8 to 11 in LoadFiles, and TransferFiles copies
		/// them from there into fileCollection slots 8 to 11.
		/// </summary>
		private string m_strEvent = null;
		private string m_strFault = null;
		private string m_strActivity = null;
		private string m_strSpeedblock = null;
		/// <summary>
		/// Counts the rows added since the last scan. A value of zero after a scan or attach
		/// triggers the "select right folder" prompt.
		/// </summary>
		private int m_intFileCount = 0;
		private int m_intImageicon = 0;
		/// <summary>
		/// The status text for the current file, either strReadyForTransfer or strWrongFormat.
		/// LoadFiles shows it in column 4, and TransferFiles only sends rows whose column 4 still
		/// equals strReadyForTransfer.
		/// </summary>
		private string strStatus = null;
		/// <summary>
		/// -1 matches no column, so the first column click is always treated as a new column.
		/// </summary>
		private int sortColumn = -1;
		/// <summary>
		/// Reset for every file in PopulateList. The first leading bytes, GetFileType or the DC
		/// record scan then set it, and it decides both how ReadOverviewBlock skips data and the
		/// yellow source cell in LoadFiles.
		/// </summary>
		private bool m_bIsRussianFile = false;
		private bool m_bIs2ndGenRussianFile = false;
		/// <summary>
		/// These resource strings are resolved once, with the culture current at construction. The
		/// code compares status cells and button text against them, so they must match exactly what
		/// was written into the rows.
		/// </summary>
		private string strWrongFormat = ResourceHandler.GetValue("TransferDownload.Wrongformat", Globals.GetInstance().Culture);
		private string strViewButtonText = ResourceHandler.GetValue("TransferDownload.View", Globals.GetInstance().Culture);
		private string strReadyForTransfer = ResourceHandler.GetValue("TransferDownload.ReadyFortransfer", Globals.GetInstance().Culture);
		private string strAddComments = ResourceHandler.GetValue("TransferDownload.AddComments", Globals.GetInstance().Culture);
		private  string	strTransfer = ResourceHandler.GetValue("TransferDownload.Transfer", Globals.GetInstance().Culture);
		private string	strNoFilesFound = ResourceHandler.GetValue("TransferDownload.Nofilesfound", Globals.GetInstance().Culture);
		private  string	strFilesFound = ResourceHandler.GetValue("TransferDownload.Filesfound", Globals.GetInstance().Culture);
		private string strTransferredSuccess = ResourceHandler.GetValue("TransferDownload.Transferred", Globals.GetInstance().Culture);

        /// <summary>
        /// Attach the control from the contorl panel of MainWindow to the form controls
        /// </summary>
        /// <param name="inAppWindow"></param>
        /// <param name="inPanelContent"></param>
        /// <param name="inPanelContentNavigation"></param>
        /// <param name="inPanelCountryIdentifier"></param>
		public void AttachToContentPanel(MainWindow inAppWindow
									     , ref Panel inPanelContent
										 , ref Panel inPanelContentNavigation
										 , ref Panel inPanelCountryIdentifier)
		{
			// The ref parameters are only read; the host panels are kept so they can be referenced
			// later.
			m_AppWindow = inAppWindow;
			m_PanelContent = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;
			
			// Clearing each host panel and adding this form's controls moves those controls out of
			// this form into the host window.
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(this.panelReadSource);
			inPanelContent.Controls.Add(this.m_lvwDownloadFiles);
			inPanelContent.Controls.Add(this.m_grpDownloadfiles);

			inPanelContentNavigation.Controls.Clear();
			inPanelContentNavigation.Controls.Add(this.m_cmdSearch);
            inPanelContentNavigation.Controls.Add(this.m_cmdDownloadKey);
			
			inPanelCountryIdentifier.Controls.Clear();

			// Warns straight away when the scan in the constructor found nothing to list.
			if (this.m_intFileCount == 0)
			{

				MessageBox.Show(ResourceHandler.GetValue("TransferDownload.PleaseSelectRightFolder", Globals.GetInstance().Culture), 
				ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
				System.Windows.Forms.MessageBoxButtons.OK,
				System.Windows.Forms.MessageBoxIcon.Information);
			}
		}
		#endregion

		#region m_cmdSearch_Click
		/// <summary>
		/// PopulateList either scans or transfers depending on the button text. After a transfer,
		/// m_intFileCount still holds the count from the last scan, so the prompt below appears
		/// only when that scan listed nothing.
		/// </summary>
		private void m_cmdSearch_Click(object sender, EventArgs e)
		{
			
			PopulateList();

			if (this.m_intFileCount == 0)
			{

				MessageBox.Show(ResourceHandler.GetValue("TransferDownload.PleaseSelectRightFolder", Globals.GetInstance().Culture), 
				ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
				System.Windows.Forms.MessageBoxButtons.OK,
				System.Windows.Forms.MessageBoxIcon.Information);
			}
		}
		#endregion

		#region ListViewMouseDown
		private ListViewItem li ;
		private int X = 0, Y = 0, subItemSelected = 0;
		private int m_lastItem = 0;
		private int m_lastSubItem = 0;

        /// <summary>
        /// ListViewMouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void ListViewMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Any exception is swallowed. When the pointer is below the last row, GetItemAt
			// returns null, li.SubItems throws, and subItemSelected keeps its earlier value.
			try
			{
				li = this.m_lvwDownloadFiles.GetItemAt(e.X,e.Y);

				this.X = e.X;
				this.Y = e.Y;

				int xx = this.X;
				int startpos = 0;
				// The loop compares the pointer's x position against running column boundaries to
				// record which column was pressed. DoubleClick repeats this calculation from the
				// stored X, so its result does not depend on the value left here.
				int endpos = this.m_lvwDownloadFiles.Columns[0].Width;
				for(int indx=0;indx<this.m_lvwDownloadFiles.Columns.Count;indx++)
				{
					if( xx>startpos && xx<endpos)
					{
						subItemSelected = indx;
						break;
					}
					startpos = endpos;
					endpos += this.m_lvwDownloadFiles.Columns[indx].Width;
				}
				subItemText = this.li.SubItems[subItemSelected].Text;
				colName		= this.m_lvwDownloadFiles.Columns[subItemSelected].Text;
			}
			catch(Exception)
			{
				
			}
		}

		#endregion ListViewMouseDown
		
		#region ListViewClick

		/// <summary>
		/// Filled by the mouse handlers. Each DoubleClick branch clears them after use.
		/// </summary>
		private string subItemText;
		private string colName;
		private void ListView_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				// Column hit test on the X saved by MouseDown. With widths 55, 235 and 75, X = 100
				// fails column 0 (0 to 55) and falls in column 1 (55 to 290), the Filename column.
				// X exactly 55 lies in no column because both tests are strict.
				int xx = this.X;
				int startpos = 0;
				int endpos = 0;
				for(int indx=0;indx<this.m_lvwDownloadFiles.Columns.Count;indx++)
				{
					startpos = endpos;
					endpos += this.m_lvwDownloadFiles.Columns[indx].Width;
					if( xx>startpos && xx<endpos)
					{
						subItemSelected = indx;
						break;
					}
				}
				subItemText = this.li.SubItems[subItemSelected].Text;
				colName		= this.m_lvwDownloadFiles.Columns[subItemSelected].Text;
				// Throws when no row is selected; the outer catch then logs the error and nothing
				// happens.
				int selectedLV = m_lvwDownloadFiles.SelectedItems[0].Index;
				// Branches on the clicked column's header text, compared case-insensitively to
				// resource strings. Renaming a column's resource text changes which branch runs.
				if  (colName.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ResourceHandler.GetValue("TransferDownload.Details",Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture))
				{
					// Column 5 holds strViewButtonText only for wrong-format rows, so only those
					// rows get the message. In both branches the row is left unchecked.
					if (m_lvwDownloadFiles.Items[selectedLV].SubItems[5].Text != "")
					{	
						MessageBox.Show(m_lvwDownloadFiles.Items[selectedLV].SubItems[1].Text + " " + ResourceHandler.GetValue("TransferDownload.FilehasWrongformat", Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Information);
						m_lvwDownloadFiles.Items[selectedLV].Checked = false;
						colName		= null;
						subItemText = null;
						return;
					}
					else
					{
						m_lvwDownloadFiles.Items[selectedLV].Checked = false;
						colName		= null;
						subItemText = null;
						return;
					}

				}
				else if (colName.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ResourceHandler.GetValue("TransferDownload.Comments",Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture))
				{
					// Wrong-format rows carry the View text in column 5 and do not open the
					// comment dialog. The placeholder text is turned into an empty starting
					// comment.
					if (m_lvwDownloadFiles.Items[selectedLV].SubItems[5].Text != strViewButtonText)
					{
						string strComment = m_lvwDownloadFiles.Items[selectedLV].SubItems[6].Text;
						if((strComment == strAddComments) || (strComment == string.Empty))
						{
							strComment = string.Empty;
						}

						UITransferComment objTransferComment = new UITransferComment(strComment);
						// The comment dialog's result is stored in this form's own DialogResult
						// property. The cell changes only when that result is Cancel. If
						// Globals.TransferComment is non-empty it is shown in black; otherwise the
						// placeholder returns in navy.
						DialogResult = objTransferComment.ShowDialog();
						if(DialogResult == DialogResult.Cancel)
						{
							if ((Globals.GetInstance().TransferComment != null) && (Globals.GetInstance().TransferComment != string.Empty))
							{
								m_lvwDownloadFiles.Items[selectedLV].SubItems[6].Text = Globals.GetInstance().TransferComment;
								m_lvwDownloadFiles.Items[selectedLV].SubItems[6].Font = new System.Drawing.Font(
									Convert.ToString(Globals.GetInstance().FontName["Content"]),
									Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),
									System.Drawing.FontStyle.Underline,
									GraphicsUnit.Point,
									((Byte)(0)));
								m_lvwDownloadFiles.Items[selectedLV].SubItems[6].ForeColor = Color.Black;
							}
							else
							{
								m_lvwDownloadFiles.Items[selectedLV].SubItems[6].Text = strAddComments;
								m_lvwDownloadFiles.Items[selectedLV].SubItems[6].Font = new System.Drawing.Font(
									Convert.ToString(Globals.GetInstance().FontName["Content"]),
									Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),
									System.Drawing.FontStyle.Underline,
									GraphicsUnit.Point,
									((Byte)(0)));
								m_lvwDownloadFiles.Items[selectedLV].SubItems[6].ForeColor = Color.Navy;
							}
						}
					}
					// Globals.TransferComment is shared, so it is cleared here to keep the next
					// row from picking up this comment.
					Globals.GetInstance().TransferComment = null;
					m_lvwDownloadFiles.Items[selectedLV].Checked = false;
					colName		= null;
					subItemText = null;
					return;
				}
				else if (colName.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ResourceHandler.GetValue("TransferDownload.Source",Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture))
				{
					// SV rows and wrong-format rows open no viewer.
					if((m_lvwDownloadFiles.Items[selectedLV].SubItems[7].Text.Equals("SV"))
						|| (m_lvwDownloadFiles.Items[selectedLV].SubItems[4].Text.Equals(strWrongFormat)))
					{
						return;
					}

                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    string text = m_lvwDownloadFiles.Items[selectedLV].SubItems[1].Text;
                    string filename = text;
                    string fileaddress = m_txtReadSource.Text + "\\" + text;
                    // Reads the listed file from the current read-source folder by name. If the
                    // file was deleted after a transfer, this call fails and the outer catch logs
                    // the error.
                    GetBinaryStream.GetBinaryStream objBinaryStream = new GetBinaryStream.GetBinaryStream();
                    byte[] bytestream = null;
                    bytestream = objBinaryStream.GetBinarystreamFromFile(fileaddress);

                    string strCulture = Globals.GetInstance().Culture;
                    string lFileName = RegistryHandler.ReadValueLM("LanguageFileName", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                    string ResPath = RegistryHandler.ReadValueLM("ResourcePath", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                    string sDateFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                    GenerateXMLStream.GenerateXMLStream objGenerateXMLStream = new GenerateXMLStream.GenerateXMLStream();

                    string xmlData = null;
                    string TIS_Path = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                    string strLanguageObj = Globals.GetInstance().Culture;
                    // If no viewer resource XML exists for the current culture, the viewer
                    // language falls back to en-GB. strCulture still passes the real culture.
                    if (!File.Exists(TIS_Path + "\\XML\\FileViewerResources." + strLanguageObj + ".xml"))
                    {
                        strLanguageObj = "en-GB";
                    }

                    // SV and wrong-format rows have already returned, so only VU and DC rows reach
                    // this choice.
                    if (m_lvwDownloadFiles.Items[selectedLV].SubItems[7].Text.Equals("VU"))
                    {
                        xmlData = objGenerateXMLStream.GetVUXMLStream(bytestream, strCulture, lFileName, ResPath, sDateFormat, strLanguageObj);
                    }
                    else if (m_lvwDownloadFiles.Items[selectedLV].SubItems[7].Text.Equals("DC"))
                    {
                        xmlData = objGenerateXMLStream.GetDCXMLStream(bytestream, strCulture, lFileName, ResPath, sDateFormat, strLanguageObj);
                    }

                    // An empty XML string means the conversion produced nothing, and the viewer is
                    // not opened.
                    if (xmlData == "")
                    {
                        MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture),
                           ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                           MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The XML keeps the file's base name. For example, "card_01.DDD" becomes the
                    // XML folder under the registry home with "card_01.xml" as the file name.
                    // Every listed file has one of the known extensions, so a dot is present.
                    int idot = filename.LastIndexOf(".");
                    string xmlFile = TIS_Path + "\\XML\\" + filename.Substring(0, idot) + ".xml";

                    // Overwrites any earlier XML for the same base name and writes it as UTF-8.
                    using (System.IO.TextWriter tw = new StreamWriter(xmlFile, false, Encoding.UTF8))
                    {
                        tw.Write(xmlData);
                    }

                    UIDownloadFileViewer objDownloadFileViewer = new UIDownloadFileViewer(xmlFile, filename);
                    // The cursor is restored before the modal viewer opens, so the viewer is not
                    // shown with the wait cursor.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    objDownloadFileViewer.ShowDialog();
				}
				else
				{
					// Double-clicks on any other column only leave the row unchecked.
					m_lvwDownloadFiles.Items[selectedLV].Checked = false;
					colName		= null;
					subItemText = null;
					return;
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log(ex.Message, "PopulateList", "UITransferData.cs");
			}
		}
		#endregion ListViewClick

		
		#region PopulateList
		/// <summary>
		/// Chooses its mode from m_cmdSearch's text: the Search text scans the folder, and
		/// strTransfer calls TransferFiles. Any other text does nothing. The scan looks only at the
		/// top level of the folder and lists files through LoadFiles.
		/// </summary>
		private void PopulateList()
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			m_prgbrTransferFile.Visible = false;

			// The comparison is case-insensitive against the Search resource, which the
			// constructor, m_cmdFilePath_Click and m_cmdDownloadKey_Click all assign.
			if (this.m_cmdSearch.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture)==ResourceHandler.GetValue("TransferDownload.Search",Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture))
			{
				this.m_intFileCount = 0;
				this.m_lvwDownloadFiles.Items.Clear();
				// A blank read source ends the scan with "0 files found", and the list is already
				// empty.
				if(m_txtReadSource.Text.Trim() == "")
				{
					MessageBox.Show(ResourceHandler.GetValue("TransferDownload.PleaseSelectRightFolder", Globals.GetInstance().Culture), 
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					m_txtStatus.Text = "0 " + strFilesFound;
					return;
				}

				System.IO.DirectoryInfo dir= new System.IO.DirectoryInfo (m_txtReadSource.Text.Trim());

                // Builds the configured suffixes. A setting "DDD" gives ".DDD", and a setting
                // "*All Files" gives ".*All Files", which equals strAllFilter below and turns on
                // the any-extension rules.
                string dcfileExt = "." + Convert.ToString(Globals.GetInstance().Settings["dcCmbFileSfx"].ToString());
				string vufileExt = "." + Convert.ToString(Globals.GetInstance().Settings["vuCmbFileSfx"].ToString());
				string svfileExt = "." + Convert.ToString(Globals.GetInstance().Settings["svCmbFileSfx"].ToString());

				FileInfo fileInfo;
				string fullFilePath;
				FileStream tempfileStream;

				BinaryReader binaryreader;
				int byte1 = -1;
				int byte2 = -1;
				
				try
				{
				
					// An empty folder is only logged. A missing folder makes GetFiles throw, and
					// the outer catch below handles that case.
					if (dir.GetFiles().Length == 0)
					{
						m_intFileCount = 0;
						m_txtStatus.Text = "0 " + strFilesFound;
						Logger.GetInstance().Log(ResourceHandler.GetValue("TransferDownload.PleaseSelectRightFolder", Globals.GetInstance().Culture), "PopulateList", "UITransferData.cs");
						return;
					}
					else
					{
						System.IO.FileInfo[] arr1 = dir.GetFiles();
						// Each file has its own try block, so an unreadable or malformed file is
						// logged and skipped while the rest are still listed.
						foreach (FileInfo iFile in arr1)
						{
							fileInfo = iFile;
							try
							{
								this.m_Fileinfo = fileInfo;
								fullFilePath = m_Fileinfo.FullName;

								// Cleared per file because GetFileType, the leading bytes and the
								// DC record scan each set these flags for the current file only.
								m_bIsRussianFile = false;
								m_bIs2ndGenRussianFile = false;

								tempfileStream = new FileStream(fullFilePath , FileMode.Open , FileAccess.Read);
								binaryreader = new BinaryReader(tempfileStream);
						

								// ReadByte returns -1 at end of file, so a file of fewer than two
								// bytes matches none of the pairs below.
								byte1 = tempfileStream.ReadByte();
								byte2 = tempfileStream.ReadByte();
								this.m_strFileDatasource = null;

								// for driver card files
                                if (m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ".A1B" ||
                                    m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ".DDD" ||
                                    m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ".TGD" ||
                                    m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ".C1B" ||
                                    m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ".V1B")
								{
									// When the first two bytes equal this pair, the next two bytes
									// are checked against the same list of pairs that the else
									// branch checks at offset 0. A DC file is therefore accepted
									// either with or without this two-byte prefix. If no listed
									// pair follows the prefix, m_strFileDatasource stays null, the
									// ToUpper call at the DC check throws, and the per-file catch
									// leaves the file out of the list.
									if((byte1 == 0x76) && (byte2 == 0x06))
									{
										int byte3 = tempfileStream.ReadByte();
										int byte4 = tempfileStream.ReadByte();

										if((byte3 == 0x00) && (byte4 == 0x02))
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0x00) && (byte4 == 0x05))
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0x05) && (byte4 == 0x01))
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0xC1) && (byte4 == 0x00))
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0xC1) && (byte4 == 0x08)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0x05) && (byte4 == 0x20))
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0x05) && (byte4 == 0x0E)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0x05) && (byte4 == 0x21)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0x05) && (byte4 == 0x02)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}

										else if((byte3 == 0x05) && (byte4 == 0x03)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0x05) && (byte4 == 0x04)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0x05) && (byte4 == 0x05)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0x05) && (byte4 == 0x06)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0x05) && (byte4 == 0x07)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0x05) && (byte4 == 0x08)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte3 == 0x05) && (byte4 == 0x22)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
									}
									else
									{
										// Without the prefix, the same pairs are tested on the
										// first two bytes. A match marks the file DC with icon 0.
										if((byte1 == 0x00) && (byte2 == 0x02))
									    {
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
									    }
										else if((byte1 == 0x00) && (byte2 == 0x05))
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0x05) && (byte2 == 0x01))
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0xC1) && (byte2 == 0x00))
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0xC1) && (byte2 == 0x08)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0x05) && (byte2 == 0x20))
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0x05) && (byte2 == 0x0E)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0x05) && (byte2 == 0x21)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0x05) && (byte2 == 0x02)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0x05) && (byte2 == 0x03)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0x05) && (byte2 == 0x04)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0x05) && (byte2 == 0x05)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0x05) && (byte2 == 0x06)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0x05) && (byte2 == 0x07)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0x05) && (byte2 == 0x08)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else if((byte1 == 0x05) && (byte2 == 0x22)) 
										{
											this.strStatus = strReadyForTransfer;
											this.m_strFileDatasource = "DC";
											this.m_intImageicon = 0;
											tempfileStream.Close();
										}
										else
										{
											// Only these two leading pairs lead to the VU or SV
											// path. The second pair sets m_bIsRussianFile
											// directly. The first pair goes through GetFileType,
											// which may set both flags and returns the stream to
											// offset 2.
											if(((byte1 == 0x76) && (byte2 == 0x01)) || ((byte1 == 0x76) && (byte2 == 0x81)))
											{
												if((byte1 == 0x76) && (byte2 == 0x81))
												{
													m_bIsRussianFile = true;
													m_bIs2ndGenRussianFile = false;
												}
												else
												{
													this.GetFileType(ref tempfileStream);
												}										
												// Skips the overview block so that the next two
												// bytes are whatever follows it.
												this.ReadOverviewBlock(ref tempfileStream);
												int TempByte1 = tempfileStream.ReadByte();
												int TempByte2 = tempfileStream.ReadByte();
												// Two -1 values mean the file ends right after the
												// overview block, and it still counts as VU.
												if(( TempByte1 == -1 ) && ( TempByte2 == -1))
												{
													this.m_strFileDatasource = "VU";
													this.strStatus = strReadyForTransfer;
													this.m_intImageicon = 1;
												}

                                                // These tests are independent if statements, but
                                                // each compares a different second byte, so at most
                                                // one of them can match. The pairs in the first
                                                // group mark VU with icon 1, and the pairs further
                                                // down mark SV with icon 2.
                                                if ((TempByte1 == 0x76) && (TempByte2 == 0x02))
												{
													this.m_strFileDatasource = "VU";
													this.strStatus = strReadyForTransfer;
													this.m_intImageicon = 1;
												}

                                                if ((TempByte1 == 0x76) && (TempByte2 == 0x03))
												{
													this.m_strFileDatasource = "VU";
													this.strStatus = strReadyForTransfer;
													this.m_intImageicon = 1;
												}

                                                if ((TempByte1 == 0x76) && (TempByte2 == 0x04))
												{
													this.m_strFileDatasource = "VU";
													this.strStatus = strReadyForTransfer;
													this.m_intImageicon = 1;
												}
                                                if ((TempByte1 == 0x76) && (TempByte2 == 0x05))
												{
													this.m_strFileDatasource = "VU";
													this.strStatus = strReadyForTransfer;
													this.m_intImageicon = 1;
												}
                                                if ((TempByte1 == 0x76) && (TempByte2 == 0x81))
												{
													this.m_strFileDatasource = "VU";
													this.strStatus = strReadyForTransfer;
													this.m_intImageicon = 1;
												}
                                                if ((TempByte1 == 0x76) && (TempByte2 == 0x82))
												{
													this.m_strFileDatasource = "VU";
													this.strStatus = strReadyForTransfer;
													this.m_intImageicon = 1;
												}

                                                if ((TempByte1 == 0x76) && (TempByte2 == 0x11))
												{
													this.m_strFileDatasource = "SV";
													this.strStatus = strReadyForTransfer;
													this.m_intImageicon = 2;
												}
                                                if ((TempByte1 == 0x76) && (TempByte2 == 0x12))
												{
													this.m_strFileDatasource = "SV";
													this.strStatus = strReadyForTransfer;
													this.m_intImageicon = 2;
												}
                                                if ((TempByte1 == 0x76) && (TempByte2 == 0x13))
												{
													this.m_strFileDatasource = "SV";
													this.strStatus = strReadyForTransfer;
													this.m_intImageicon = 2;
												}
                                                if ((TempByte1 == 0x76) && (TempByte2 == 0x14))
												{
													this.m_strFileDatasource = "SV";
													this.strStatus = strReadyForTransfer;
													this.m_intImageicon = 2;
												}
                                                if ((TempByte1 == 0x76) && (TempByte2 == 0x15))
												{
													this.m_strFileDatasource = "SV";
													this.strStatus = strReadyForTransfer;
													this.m_intImageicon = 2;
												}


												// If none of the pairs matched, the file is marked
												// wrong format and m_strFileDatasource is set to ""
												// so the ToUpper calls below stay valid.
												if(this.m_strFileDatasource == null)
												{
													this.m_strFileDatasource = string.Empty;
													this.strStatus = strWrongFormat;
													this.m_intImageicon = 4;
												}
												tempfileStream.Close();
											}
											else
											{
												// Any other leading pair makes the file wrong format
												// instead of skipping it.
												this.m_strFileDatasource = string.Empty;
												this.strStatus = strWrongFormat;
												this.m_intImageicon = 4;
												tempfileStream.Close();
											}
										}
									}
								}
								else
								{
									// Files whose extension is not one of the five listed are
									// skipped silently and do not count toward m_intFileCount.
									tempfileStream.Close();
									continue;
								}
								// DC files are scanned a second time as records. Each record has
								// three header bytes (tag, iCl and a group byte), a two-byte
								// big-endian length and then the data. For example, header bytes
								// followed by 0x00 0x19 give a length of 25, so the next record
								// starts 3+2+25 = 30 bytes later. The loop stops when a record
								// would run past the end of the file, or at the first record with
								// tag 0xC2 and iCl 0, which sets m_bIsRussianFile.
								if(m_strFileDatasource.ToUpper(CultureInfo.InvariantCulture) == "DC")
								{
									FileStream mTempFileStream = new FileStream(fullFilePath, FileMode.Open, FileAccess.Read);

									uint iPos = 0;
									long iFileLen = mTempFileStream.Length;
									byte[] FileContents = new byte[iFileLen];

									while( iPos < iFileLen)
									{
										int tag			= mTempFileStream.ReadByte();
										int iCl			= mTempFileStream.ReadByte();
										int bByteGroup	= mTempFileStream.ReadByte();
										iPos			+= 3;
										int bByte1		= mTempFileStream.ReadByte();
										int bByte2		= mTempFileStream.ReadByte();
										iPos			+= 2;
										int iLength		= ((bByte1 << 8) | (bByte2));
										iPos			+= (uint)iLength;
										if(iPos > iFileLen)
										{
											break;
										}
										// FileContents has the file's length and receives each
										// record at its own file offset. The read is there to move
										// the stream past the record's data.
										mTempFileStream.Read(FileContents, (int)mTempFileStream.Position, iLength);
                                        if (tag == 0xC2 && iCl == 0)
										{
											m_bIsRussianFile = true; 
											break;
										}
									}
									
									mTempFileStream.Close();
								}
								
								// The literal value a suffix takes when its setting asks for all
								// files.
								string strAllFilter = ".*All Files";
								
								// Decides whether a classified file is listed. The first three
								// rules need the file's extension to equal the configured suffix
								// for its kind; VU and SV also need their "TransDown" setting to
								// be "true". The next three rules apply when the suffix is the
								// all-files value; DC and VU files then still exclude .A1B.
								// Wrong-format files are listed only when some suffix is all-files
								// or the extension equals one of the configured suffixes.
								if((m_strFileDatasource.ToUpper(CultureInfo.InvariantCulture) == "DC")
									&& (this.m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == dcfileExt.ToUpper(System.Globalization.CultureInfo.InvariantCulture)))
								{
									this.LoadFiles();
								}
								else if ((m_strFileDatasource.ToUpper(CultureInfo.InvariantCulture) == "VU")
									&& (this.m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == vufileExt.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
									&& Globals.GetInstance().Settings["vuTransDownFIle"].ToString().ToLower(CultureInfo.InvariantCulture) == "true")
								{
									this.LoadFiles();
								}
								else if ((m_strFileDatasource.ToUpper(CultureInfo.InvariantCulture) == "SV")
									&& (this.m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == svfileExt.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
									&& Globals.GetInstance().Settings["svTransDownFile"].ToString().ToLower(CultureInfo.InvariantCulture) == "true")
								{
									this.LoadFiles();
								}
								else if(	(m_strFileDatasource.ToUpper(CultureInfo.InvariantCulture) == "DC")
									 && (dcfileExt.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == strAllFilter.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
									 && (m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != ".A1B"))
								{
									this.LoadFiles();
								}
								else if(	(m_strFileDatasource.ToUpper(CultureInfo.InvariantCulture) == "VU")
									 && (vufileExt.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == strAllFilter.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
									 &&  (Globals.GetInstance().Settings["vuTransDownFIle"].ToString().ToLower(CultureInfo.InvariantCulture) == "true")
									 && (m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != ".A1B"))
								{
									this.LoadFiles();
								}
								else if(	(m_strFileDatasource.ToUpper(CultureInfo.InvariantCulture) == "SV")
									 && (svfileExt.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == strAllFilter.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
									 &&  (Globals.GetInstance().Settings["svTransDownFile"].ToString().ToLower(CultureInfo.InvariantCulture) == "true"))
								{
									this.LoadFiles();
								}
								else if(strStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == strWrongFormat.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
								{
									if(
										(dcfileExt.ToUpper(System.Globalization.CultureInfo.InvariantCulture)== strAllFilter.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
										||(vufileExt.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == strAllFilter.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
										||(svfileExt.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == strAllFilter.ToUpper(System.Globalization.CultureInfo.InvariantCulture)))
									{
										this.LoadFiles();
									}
									else if(
										(this.m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == dcfileExt.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
										||(this.m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == vufileExt.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
										||(this.m_Fileinfo.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == svfileExt.ToUpper(System.Globalization.CultureInfo.InvariantCulture)))
									{
										this.LoadFiles();
									}
								}
							}
							catch (Exception ex)
							{
								Logger.GetInstance().Log("Error: " + ex.Message, "PopulateList", "UITransferData");
							}
						}
						// The status shows the number of rows added. The sort is reset to the
						// default comparer, which orders by file name ascending.
						m_txtStatus.Text = this.m_intFileCount  + " "+ strFilesFound;
						m_lvwDownloadFiles.Sorting = SortOrder.Ascending;
						m_lvwDownloadFiles.ListViewItemSorter = new ListViewItemComparer();
					}
				
					System.Windows.Forms.Cursor.Current =System.Windows.Forms.Cursors.Default;
				}
				catch (Exception ex)
				{
   					// Handles outer failures such as a missing folder: the status shows "0 files
   					// found" and the error is logged.
   					m_txtStatus.Text = "0 " + strFilesFound;
					Logger.GetInstance().Log(ex.Message, "PopulateList", "UITransferData.cs");
					return;
				}
			}
			else if (this.m_cmdSearch.Text == strTransfer)
			{
				TransferFiles();
			}
			System.Windows.Forms.Cursor.Current =System.Windows.Forms.Cursors.Default;
		}

		

		#endregion

		#region ListViewItemComparer class
		/// <summary>
		/// This class implements the IComparer interface. It compares the two objects passed using a case insensitive comparison.
		/// </summary>
		private class ListViewItemComparer : IComparer
		{
			/// <summary>
			/// col indexes SubItems and is only switched to a non-text comparison for columns 0, 3
			/// and 14.
			/// </summary>
			private int col;
			private SortOrder order;
			#region ListViewItemComparer constructors
			/// <summary>
			/// Default Constructor( No Parameters)
			/// </summary>
			public ListViewItemComparer()
			{
				// Column 1 is the file name, which is the default order after every scan.
				this.col = 1;
				this.order = SortOrder.Ascending;
			}

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="column"></param>
			/// <param name="order"></param>
			public ListViewItemComparer(int column, System.Windows.Forms.SortOrder order)
			{
				// The visible size column holds text such as "12 KB". Compared as text, "12 KB"
				// would sort before "9 KB", so column 2 is redirected to hidden column 14, which
				// holds the bare number and is compared as a decimal.
				if(column==2)
					column = 14;
				this.col = column;
				this.order = order;
			}
			#endregion ListViewItemComparer Constructors
			#region Compare method (IComparer interface implementation method)
			/// <summary>
			/// Compare method( implements the Icompare interface method)
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public int Compare(object x, object y)
			{
                int returnVal = -1;
                if (col == 14)
                {
                    returnVal = decimal.Compare(Convert.ToDecimal(((ListViewItem)x).SubItems[col].Text),
                                Convert.ToDecimal(((ListViewItem)y).SubItems[col].Text));
                }
                else if (col == 0)
                {
                    // Column 0 has no text, so rows are ordered by ImageIndex. That groups DC (0),
                    // VU (1), SV (2) and wrong-format rows.
                    returnVal = decimal.Compare(Convert.ToDecimal(((ListViewItem)x).ImageIndex),
                                Convert.ToDecimal(((ListViewItem)y).ImageIndex));
                }
                else if (col == 3)
                {
                    //Sorting for date column
                    returnVal = DateTime.Compare(CommonFunctions.StringToDate(((ListViewItem)x).SubItems[col].Text),
                                CommonFunctions.StringToDate(((ListViewItem)y).SubItems[col].Text));
                }
                else
                {
                    // All other columns use String.Compare, which is culture-sensitive and
                    // case-sensitive.
                    returnVal = String.Compare(((ListViewItem)x).SubItems[col].Text,
                                ((ListViewItem)y).SubItems[col].Text);
                }
                // Descending order is obtained by negating the ascending result.
                if (order == System.Windows.Forms.SortOrder.Descending)
                    returnVal *= -1;
                return returnVal;
			}
			#endregion Compare method
		}
		#endregion ListViewItemComparer class

		#region GetFileType
		/// <summary>
		/// Called with the stream at offset 2. It reads the next 388 bytes, twice 194. If every
		/// byte is zero, both m_bIsRussianFile and m_bIs2ndGenRussianFile are set. A new byte array
		/// starts as all zeros, so a file too short to fill the buffer also counts as all zero.
		/// </summary>
		private void GetFileType(ref FileStream m_TempFileStream)
		{
			// This function determines the type of the VU file.
            int iryCardBlock = 194;
            int icivilianCardBlock = 194;
			long flength = m_TempFileStream.Length ;
			bool isNon2ndGen = true;
			byte[] bytearray = new byte[iryCardBlock*2];
			
			m_TempFileStream.Read(bytearray,0,iryCardBlock*2);
			for(int x = 0; x < (iryCardBlock*2); x++)
			{
				if (bytearray[x] != 0)
				{
					isNon2ndGen=false;
					break;
				}
			}

			if (isNon2ndGen == true)
			{
				m_bIsRussianFile = true;
				m_bIs2ndGenRussianFile = true;
			}
			// Returns to offset 2 so ReadOverviewBlock starts right after the two leading bytes,
			// whatever the result above.
			m_TempFileStream.Seek(2,SeekOrigin.Begin);
		}
		#endregion GetFileType

		#region ReadOverviewBlock
		/// <summary>
		/// ReadOverviewBlock
		/// </summary>
		/// <param name="m_TempFileStream"></param>
		private void ReadOverviewBlock(ref FileStream m_TempFileStream)
		{
			// Advances the stream past the overview block by reading fields of fixed size. With no
			// lock or control records, a standard file uses 491 bytes of fixed fields, 1 count
			// byte, 0 lock records, 1 count byte, 0 control records and a 128-byte signature. That
			// is 621 bytes, so the next pair is read at offset 623.
			long flnLength = m_TempFileStream.Length;

			#region Byte counters & initializations
            int byCertMemberState = 194;
            int byCertVU = 194;
            int byVehicleIdNumber = 17;
            int byRegistrationNation = 1;
            int byRegistrationNumber = 14;
            int byCurrentDateTime = 4;
            int byDownloadPeriodBegin = 4;
            int byDownloadPeriodEnd = 4;
            int byCardSlotsStatus = 1;
            int byDownloadingTime = 4;
            int byFullCardNumber = 18;
            int byCompanyName = 36;
            int byCompanyLockRecord = 98;
            int byControlActivityRecord = 31;
            int bySignature = 128;

            //EXTRA BYTES FOR RUSSIAN
            int byRussianBlock1 = 38;
            int byRussianBlock2 = 64;
            int byRussian2ndGenBlock = 26;

			// Each field is read into the buffer at the offset it has in the file. The buffer is
			// file-length so those offsets fit. A field that would run past the end makes Read
			// throw, and the per-file catch in PopulateList then skips the file.
			byte[] ibuffer = new byte[flnLength];

			int inocByte=0;
			int inocByte2=0;
			int inocByte3=0;
			#endregion 

			// For m_bIsRussianFile without the second-generation flag, each of the first two
			// fields starts with its own two-byte big-endian length. For example, 0x00 0xC2 gives
			// 194. Otherwise the fixed length of 194 is used.
			if (m_bIsRussianFile && !m_bIs2ndGenRussianFile)
			{
				inocByte= m_TempFileStream.ReadByte();
				inocByte2= m_TempFileStream.ReadByte();
				inocByte3 = ((inocByte & 0xFF) << 8) + ((inocByte2 & 0xFF) << 0);
				m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,inocByte3);
			}
			else	
			{
				m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position ,byCertMemberState);
			}

			if (m_bIsRussianFile && !m_bIs2ndGenRussianFile)
			{
				inocByte= m_TempFileStream.ReadByte();
				inocByte2= m_TempFileStream.ReadByte();
				inocByte3 = ((inocByte & 0xFF) << 8) + ((inocByte2 & 0xFF) << 0);
				m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,inocByte3);
			}
			else	
			{
				m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byCertVU);
			}

			m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byVehicleIdNumber);
			m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byRegistrationNation);
			m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byRegistrationNumber);
			m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byCurrentDateTime);
			m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byDownloadPeriodBegin);
			m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byDownloadPeriodEnd);
			m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byCardSlotsStatus);
			m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byDownloadingTime);
			m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byFullCardNumber);
			m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byCompanyName);

			// A one-byte count of 98-byte lock records comes next. At end of file ReadByte returns
			// -1, so the loop runs zero times.
			int iLockCount = m_TempFileStream.ReadByte();
			for(int i=0;i<iLockCount;i++)
			{
				m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byCompanyLockRecord);
			}

			// A one-byte count of 31-byte control records follows the same pattern.
			int iControlCount = m_TempFileStream.ReadByte();
			for(int i=0;i<iControlCount;i++)
			{
				m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byControlActivityRecord);
			}

			// When m_bIsRussianFile is set, the 128-byte signature is replaced by 38 + 64 bytes,
			// plus 26 more for the second-generation case.
			if (m_bIsRussianFile)
			{
				m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byRussianBlock1);
				m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byRussianBlock2);
				if (m_bIs2ndGenRussianFile)
					m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,byRussian2ndGenBlock);
			}
			else
			{
				m_TempFileStream.Read(ibuffer,(int)m_TempFileStream.Position,bySignature);
			}
			ibuffer = null;
		}
		#endregion ReadOverviewBlock
        
		#region LoadFiles
        /// <summary>
        /// LoadFiles
        /// </summary>
		private void LoadFiles()
		{
			// Builds one row from m_Fileinfo and the classification fields left by PopulateList.
			// The subitem order here defines the column indexes that the comparer, DoubleClick and
			// TransferFiles rely on.
			try
			{
				m_lvwDownloadFiles.Visible = true;
				m_grpDownloadfiles.Visible = true;

				ListViewItem li = new ListViewItem(string.Empty, m_intImageicon);
				li.SubItems.Add(m_Fileinfo.Name);
				// m_Fileinfo.Length / 1000 is integer division before the conversion, so Ceiling
				// works on a whole number. For 2500 bytes the result is 2 and the row shows "2
				// KB". For 999 bytes it is 0, so the rounded true value is shown instead:
				// Math.Round(0.999, 2) = 1, giving "1 KB". For 500 bytes the row shows "0.5 KB",
				// using the current culture's decimal separator.
				double kbCount = Math.Ceiling(Convert.ToDouble(m_Fileinfo.Length/1000));
				double trueCount = Math.Round((Convert.ToDouble(m_Fileinfo.Length)/ 1000),2);
				if(kbCount < 1)
				{
					li.SubItems.Add(trueCount.ToString()+" KB");
				}
				else
				{
					li.SubItems.Add(Convert.ToString(Math.Ceiling(Convert.ToDouble(m_Fileinfo.Length/1000))) + " KB");
				}
				// The write time goes through a string in the current culture and back, which
				// drops fractions of a second. Column 3 shows it via CommonFunctions.DateToString,
				// and hidden column 12 keeps dt.ToString() for TransferFiles to parse.
				DateTime dt = Convert.ToDateTime(m_Fileinfo.LastWriteTime.ToString());
				li.SubItems.Add(CommonFunctions.DateToString(dt));
				li.SubItems.Add(this.strStatus);
				// Wrong-format rows get a bold green-on-white View cell in column 5, which
				// DoubleClick's Details and Comments branches test for. Ready rows get an empty
				// column 5.
				if( this.strStatus == strWrongFormat)
				{
					li.UseItemStyleForSubItems = false;
					li.SubItems.Add(strViewButtonText, Color.Green , Color.White, new System.Drawing.Font("Arial",10, FontStyle.Bold));
				}
				else if (this.strStatus.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == strReadyForTransfer.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
				{
					li.SubItems.Add(string.Empty);
				}
				// Turning off UseItemStyleForSubItems lets each cell keep its own colours and
				// font. Ready rows get the navy underlined placeholder that the Comments branch of
				// DoubleClick replaces.
				if( this.strStatus != strWrongFormat)
				{
					li.UseItemStyleForSubItems = false;
					li.SubItems.Add(strAddComments, Color.Navy , Color.White, new System.Drawing.Font("Arial",10, FontStyle.Underline));
				}
				else
				{
					li.SubItems.Add("");
				}
				// Hidden columns 7 to 14, in order: source, four detail strings, full write time,
				// byte length and kB count.
				li.SubItems.Add(this.m_strFileDatasource);
				li.SubItems.Add(this.m_strEvent);
				li.SubItems.Add(this.m_strFault);
				li.SubItems.Add(this.m_strActivity);
				li.SubItems.Add(this.m_strSpeedblock);
				li.SubItems.Add(dt.ToString());
				li.SubItems.Add(m_Fileinfo.Length.ToString());
				li.SubItems.Add(Convert.ToString(Math.Ceiling(Convert.ToDouble(m_Fileinfo.Length/1000))));
				m_lvwDownloadFiles.Items.Add(li);
				this.m_intFileCount ++;
				m_prgbrTransferFile.Visible = false;
				// The first listed file turns the button into Transfer, so the next click sends
				// the checked rows instead of rescanning.
				m_cmdSearch.Text = strTransfer;
				m_cmdSearch.Image = new Bitmap(Globals.GetInstance().IconLocation + "OK.ico");

			 if (m_intFileCount == 0)
			 {
				m_txtStatus.Text = strNoFilesFound;
			 }
			 else
			 {
				m_txtStatus.Text = m_intFileCount.ToString()  + " "+ strFilesFound;
			 }
				
			 // Only the source cell is coloured: yellow when m_bIsRussianFile is set for this
			 // file, light gray otherwise.
			 if(m_bIsRussianFile.Equals(true))
			 {
				 li.SubItems[0].BackColor = Color.Yellow;
			 }
			 else
			 {
					li.SubItems[0].BackColor = Color.LightGray;
			 }
			}
			catch (Exception ex)
			{
				// A failure here shows a message for this file and logs the error; the scan then
				// continues with the next file.
				MessageBox.Show(ResourceHandler.GetValue("TransferDownload.CanNotLoadfilesintoListview", Globals.GetInstance().Culture));
				Logger.GetInstance().Log(ex.Message, "LoadFiles", "UITransferData.cs");
			}
		}
		#endregion LoadFiles

		#region TransferFiles
		private void TransferFiles()
		{
			try
			{
				// Collects the paths sent so far for the delete step. More than 10000 paths would
				// overflow the array, and the catch around the store below would log the error and
				// return.
				string[] strfilePathCollection = new string[10000];
				int strfilePathCollectionCount = 0;
		
				// check which item was ticked
				if(this.m_lvwDownloadFiles.CheckedItems.Count > 0)
				{
					m_prgbrTransferFile.Visible = true;

					// Progress bar initialisation
					m_prgbrTransferFile.Minimum = 0;
					m_prgbrTransferFile.Maximum = 100;
					m_prgbrTransferFile.Value = 0 ;
					m_prgbrTransferFile.Step = 1;

					System.Windows.Forms.ListView.CheckedListViewItemCollection chkItems = this.m_lvwDownloadFiles.CheckedItems;

					try
					{
						foreach(ListViewItem selItem in chkItems)
						{
							string filePath = null;


							// Only rows whose status cell still equals strReadyForTransfer are
							// sent. Wrong-format rows and rows already marked transferred are
							// skipped even if they are checked.
							if(selItem.SubItems[4].Text == strReadyForTransfer)
							{
								// fileCollection slots used below: 0 source, 1 file name, 2
								// internal name, 3 byte count, 4 mode E or B, 5 file date, 6
								// comment, 7 processing flag, 8 to 11 hidden detail columns, 12
								// user code, 13 current write time, 14 unknown vehicle or driver
								// option and 15 file name again.
								string[] fileCollection = new string[17];  // only ticked items
								fileCollection[0] = selItem.SubItems[7].Text;					// Source (DC/VU)
								fileCollection[1] = selItem.SubItems[1].Text;					// File Name
								string fileaddress = m_txtReadSource.Text + "\\";
                              
								FileStream tempstream1;
								tempstream1 = new FileStream(fileaddress + selItem.SubItems[1].Text, FileMode.Open, FileAccess.Read);

								// The byte count is the length recorded at scan time in hidden
								// column 13, not the file's current length.
								int length = Convert.ToInt32(selItem.SubItems[13].Text);
								byte[] bytestream = null;
								bytestream = new byte[length];
								int numBytesRead = tempstream1.Read(bytestream, 0, length);
								tempstream1.Close();

								string strExtension = selItem.SubItems[7].Text; // DC or VU
								// Derives the stored name. An empty result keeps the file name. A
								// result equal to the file name, compared case-insensitively, gets
								// ".001" appended. Any other result has its last three characters
								// read as a counter and increased. For example, a result ending
								// ".004" gives the file name plus ".005". A result ending in DDD,
								// C1B or TGD starts the counter from 0 and so gives ".001".
								filePath = new BODownLoadData().GetInternalfilenameNew(selItem.SubItems[1].Text);

								if ( filePath == string.Empty)
								{
									fileCollection[2] = selItem.SubItems[1].Text;
									filePath = fileCollection[2];
								}
								else if (selItem.SubItems[1].Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == filePath.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
								{
									fileCollection[2] = selItem.SubItems[1].Text + ".001";
									filePath = fileCollection[2];
								}
								else
								{
									int strLength = filePath.Length;
									string lastChars = "0";
									int chkNum=0;
									int lastUnderscore=0;
									lastUnderscore =	filePath.LastIndexOf('.');
								
									lastChars = filePath.Substring(filePath.Length-3,3);

									if(lastChars.ToUpper() != "DDD" && lastChars.ToUpper() != "C1B" && lastChars.ToUpper() != "TGD" )
									{
										chkNum = Convert.ToInt16(lastChars.ToString());
									}
									chkNum++;
									
									
									fileCollection[2] = selItem.SubItems[1].Text + "." + chkNum.ToString().PadLeft(3,'0');
									filePath = fileCollection[2];
									
								}

								fileCollection[3] = selItem.SubItems[13].Text;					// Byte Count
								// SV rows always use mode E. DC and VU rows use B when either
								// archive flag in Globals is set, and E otherwise.
								if(fileCollection[0]== "SV")
								{
									fileCollection[4] ="E";
								}
								else if(Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
								{
									fileCollection[4] = "B";
								}
								else
								{
									fileCollection[4] = "E";
								}
										
								fileCollection[5] = selItem.SubItems[12].Text;					// File Date
								
								// Normalises the scan-time date to "MM/dd/yyyy HH:mm:ss". The ":"
								// in a format string prints the culture's time separator, so the
								// Replace turns it back into a colon. A culture using "." would
								// give "14.05.09" before the Replace and "14:05:09" after it.
								string strDateTimeNew = Convert.ToDateTime(fileCollection[5]).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

								string dateSeperator = DateTimeFormatInfo.CurrentInfo.TimeSeparator;
								strDateTimeNew = strDateTimeNew + " " + Convert.ToDateTime(fileCollection[5]).ToString("HH:mm:ss").Replace(dateSeperator,":");

								
								fileCollection[5] = strDateTimeNew;
								
								// Single quotes are stripped from the comment, and the stripped
								// text is written back into the cell. The placeholder text becomes
								// DBNull.Value.ToString(), which is an empty string.
								selItem.SubItems[6].Text = selItem.SubItems[6].Text.Replace("'","");
								if(selItem.SubItems[6].Text.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == strAddComments.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
								{
									fileCollection[6] = DBNull.Value.ToString();
								}
								else
								{
									fileCollection[6] = selItem.SubItems[6].Text.Trim();
								}

								// First param decides whether to process file automatically or not or archive or not
								bool bProcessAuto = true;
								bool bArchivefile = true;
								if (fileCollection[4] == "E")
								{
									if (fileCollection[0] == "DC")
									{ 
                                        bProcessAuto = Convert.ToBoolean(Globals.GetInstance().Settings["DCProcNewDCAuto"].ToString());
									}
                                    else if (fileCollection[0] == "VU")
                                    {
                                        bProcessAuto = Convert.ToBoolean(Globals.GetInstance().Settings["VUProcNewVUAuto"]);
                                    }
									else
									{
                                        bProcessAuto = Convert.ToBoolean(Globals.GetInstance().Settings["SVProcNewAuto"]);
									}
									if (bProcessAuto == true)
									{
										fileCollection[7] = "E";
									}
									else
									{
										fileCollection[7] = "N";
									}
								}
								
								else if(fileCollection[4] == "B")
								{
									if (fileCollection[0] == "DC")
									{ 
										bProcessAuto = Convert.ToBoolean(Globals.GetInstance().Settings["DCProcNewDCAuto"].ToString());
										bArchivefile = Convert.ToBoolean(Globals.GetInstance().Settings["DCProcNewAutoArchive"].ToString());
									}
									else if (fileCollection[0] == "VU")
									{
										bProcessAuto = Convert.ToBoolean(Globals.GetInstance().Settings["VUProcNewVUAuto"]);
										bArchivefile = Convert.ToBoolean(Globals.GetInstance().Settings["VUProcNewAutoArchive"].ToString());
									}
						
									if((bProcessAuto == true) && (bArchivefile == true))
									{
										fileCollection[7] = "B";
									}
									else if((bProcessAuto == true) && (bArchivefile == false))
									{
										fileCollection[7] = "E";
									}
									else if((bProcessAuto == false) && (bArchivefile == true))
									{
										fileCollection[7] = "A";
									}
									else if((bProcessAuto == false) && (bArchivefile == false))
									{
										fileCollection[7] = "N";
									}
								}

								int resultFlag = 0;

								try
								{
									// The path is stored so the delete step below can include it.
									strfilePathCollection[strfilePathCollectionCount++] = fileaddress + selItem.SubItems[1].Text;
								}
								catch(Exception exe)
								{
									if(exe.Message.IndexOf("denied",0) > 0)
									{
										MessageBox.Show(ResourceHandler.GetValue("TransferDownload.AccessPermissionsNotAvailable", Globals.GetInstance().Culture), 
											ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
											MessageBoxButtons.OK,
											MessageBoxIcon.Error);
									}
									Logger.GetInstance().Log(exe.Message, "TransferFiles", "UITransferData.cs");
									return;
								}

								// file path and file name given

								fileCollection[8]= selItem.SubItems[8].Text;
								fileCollection[9]= selItem.SubItems[9].Text;
								fileCollection[10]= selItem.SubItems[10].Text;
								fileCollection[11]= selItem.SubItems[11].Text;
								fileCollection[12] = Globals.UserCode;
								FileInfo fi = new FileInfo (fileaddress + selItem.SubItems[1].Text);

								// Slot 13 uses the file's write time as it is now, down to
								// milliseconds, in the same format as slot 5. Slot 5 uses the
								// value captured at scan time.
								DateTime t1 = new DateTime (fi.LastWriteTime.Year,fi.LastWriteTime.Month,fi.LastWriteTime.Day,fi.LastWriteTime.Hour,fi.LastWriteTime.Minute,fi.LastWriteTime.Second,fi.LastWriteTime.Millisecond);

								strDateTimeNew = t1.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + " " + t1.ToString("HH:mm:ss").Replace(dateSeperator,":");
								fileCollection[13]= strDateTimeNew;								
								// The settings are tested in a fixed order and the first true one
								// decides slot 14. If none is true, the value is "0".
								if (fileCollection[0] == "DC")									
								{
									if(Convert.ToBoolean(Globals.GetInstance().Settings["DCPromptUnknownVeh"]))
										fileCollection[14]="1";
									else if(Convert.ToBoolean(Globals.GetInstance().Settings["DCIgnoreUnknownVeh"]))
										fileCollection[14] = "2";
									else if(Convert.ToBoolean(Globals.GetInstance().Settings["DCAssignBlkVeh"]))
										fileCollection[14] ="3";
									else if(Convert.ToBoolean(Globals.GetInstance().Settings["DCAddUnVehicle"]))
										fileCollection[14] = "4";
									else
										fileCollection[14] = "0";
								}
                                else if (fileCollection[0] == "VU")
                                {
                                    if (Convert.ToBoolean(Globals.GetInstance().Settings["VUPromptUnknownDriv"]))
                                        fileCollection[14] = "1";
                                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["VUIgnoreUnknownDriv"]))
                                        fileCollection[14] = "2";
                                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["VUAddUnDriver"]))
                                        fileCollection[14] = "3";
                                    else
                                        fileCollection[14] = "0";
                                }
								else
								{
									if(Convert.ToBoolean(Globals.GetInstance().Settings["SVPromptUnknownDriv"]))
										fileCollection[14] = "1";
                                    else if (Convert.ToBoolean(Globals.GetInstance().Settings["SVIgnoreUnknownDriv"]))
										fileCollection[14] = "2";
									else
										fileCollection[14] = "0";
								}
							
								//Variable to hold file name for new file properties
								fileCollection[15]= selItem.SubItems[1].Text;			
								
								// The file bytes are stored first. A negative result aborts the
								// whole loop. A non-negative result is passed to InsertFileInIFS
								// to link the metadata to the stored bytes. Rows sent before a
								// failure stay marked as transferred.
								resultFlag = new BODownLoadData().InsertFileInfoDB(bytestream);
								if(resultFlag < 0)
								{
									MessageBox.Show(ResourceHandler.GetValue("TransferDownload.TransferToBDfailed", Globals.GetInstance().Culture), 
										ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
										MessageBoxButtons.OK,
										MessageBoxIcon.Error);
									Logger.GetInstance().Log("Unable to insert in Temp Download file", "TransferFiles", "UITransferData.cs");
									return;
								}

								int iresult = new BODownLoadData().InsertFileInIFS(fileCollection, resultFlag);
								// A result of zero or less logs the key slots in one
								// comma-separated line, reports the failure, sets this form's
								// DialogResult to Cancel and stops the loop.
								if(iresult <=0)
								{

									Logger.GetInstance().Log(
										fileCollection[0] + "," +
										fileCollection[1] + "," +
										fileCollection[2] + "," +
										fileCollection[3] + "," +
										fileCollection[4] + "," +
										fileCollection[13] + "," +
										fileCollection[6] + "," +
										fileCollection[7] + "," +
										fileCollection[14] + "," +
										fileCollection[12] , 
										"LoadList", 
										"UITransferData.cs");
									MessageBox.Show(ResourceHandler.GetValue("TransferDownload.TransferToBDfailed", Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
										MessageBoxButtons.OK,
										MessageBoxIcon.Error);
									this.DialogResult = DialogResult.Cancel;
									return;
								}

								m_txtStatus.Text = strTransferredSuccess + filePath;
								m_txtStatus.Text = ResourceHandler.GetValue("TransferDownload.FileTransferedSuccessfully", Globals.GetInstance().Culture);

								if (m_prgbrTransferFile.Value != 99)
									m_prgbrTransferFile.PerformStep();
								else
									m_prgbrTransferFile.Value = 1;

								// Changing the status text means a later press of Transfer will
								// not send this row again.
								selItem.Checked = false;
								selItem.SubItems[4].Text = strTransferredSuccess;

								bool bDeleteFile;
								// The DeleteFile setting removes the source file after a
								// successful send. The Offline attribute is set before the
								// deletion, and any failure is only logged.
								bDeleteFile = Convert.ToBoolean(Globals.GetInstance().Settings["DeleteFile"].ToString());
								try
								{
									if(bDeleteFile)
									{
										File.SetAttributes(m_txtReadSource.Text.Trim() + "\\" +  selItem.SubItems[1].Text, FileAttributes.Offline);
										File.Delete(m_txtReadSource.Text.Trim() + "\\"+ selItem.SubItems[1].Text);
									}
								}
								catch(Exception exe)
								{
									Logger.GetInstance().Log(exe.Message, "TransferFiles", "UITransferData.cs");
								}

								bool bFileDel;
								bFileDel = Convert.ToBoolean(Globals.GetInstance().Settings["DeleteFile"].ToString());

								// Goes over every path recorded so far. Each path has its own try
								// block, so one failure does not stop the rest.
								if(bFileDel)
								{
									for(int x = 0; x < strfilePathCollectionCount; x++)
									{
										try
										{
											File.SetAttributes(strfilePathCollection[x], FileAttributes.Offline);
											File.Delete(strfilePathCollection[x]);
										}
										catch(Exception exe)
										{
											Logger.GetInstance().Log(ResourceHandler.GetValue("TransferData.FilesDelete", Globals.GetInstance().Culture) + " " +  exe.Message, "TransferFiles", "UITransferData.cs");
										}
									}
								}
							}

						}// end for

						// Once the loop ends, the bar is set to full and a summary message is
						// shown, even if none of the checked rows had the ready status.
						strfilePathCollection = null;
						m_prgbrTransferFile.Value = 100;
						MessageBox.Show(ResourceHandler.GetValue("TransferDownload.SelectedFileWithStatusReadyForTransfer", Globals.GetInstance().Culture), 
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ResourceHandler.GetValue("TransferDownload.Transferfailed",Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Error);
						Logger.GetInstance().Log("FinalExceptionMainWindow" + ex.Message, "TransferFiles", "UITransferData.cs");
					} 
				}
				else
				{
					// With nothing checked, only a prompt is shown and nothing is sent.
					MessageBox.Show( ResourceHandler.GetValue("TransferDownload.PleaseSelecttheFileswhichyouwanttoTransfer",Globals.GetInstance().Culture), 
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
				// Hides the bar after a full run or an empty selection. The early returns inside
				// the loop do not reach this line.
				m_prgbrTransferFile.Visible = false;
			}
			catch(Exception exq)
			{
					Logger.GetInstance().Log(exq.Message, "PopulateList", "UITransferData.cs");
			}
		}
		#endregion TransferFiles

		#region Find Drive with downloadkey
		private void m_cmdDownloadKey_Click(object sender, EventArgs e)
		{
			// Checks every logical drive's volume name against the names the code looks for. If
			// more than one drive matches, the last one in the list wins.
			String[] drives = System.Environment.GetLogicalDrives();
			string TISDownloadDrive_1 = "";
			foreach(String dr in drives)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder(256);
				UInt32 sernum;
				UInt32 maxpath;
				UInt32 flags;

				// Retrieve the volume name.
				System.Text.StringBuilder label = new System.Text.StringBuilder(256);
				UInt32 labelSize = (UInt32)label.Capacity;
    
				// In this Win32 call, the second argument receives the volume label and the
				// seventh receives the file-system name. The variable called label therefore holds
				// the file-system name, and the label itself is in sb. A drive without media
				// leaves sb empty, so it never matches.
				bool retval = GetVolumeInformation(dr, sb, (UInt32)sb.Capacity, out sernum, out maxpath,out flags, label, labelSize);
                string DriveLabel = sb.ToString();
				
				// The match is case-insensitive, so "DOWNLOADKEY" also matches.
				if (DriveLabel.ToLower(System.Globalization.CultureInfo.InvariantCulture)=="downloadkey" || DriveLabel.ToLower(System.Globalization.CultureInfo.InvariantCulture)=="tis-compact")
				{
					TISDownloadDrive_1 = dr;
				}
			}
			if (TISDownloadDrive_1 !="")
			{
				// The path is only switched when the drive has a Download folder. The button is
				// set back to Search in any case, so PopulateList rescans instead of transferring.
				if(Directory.Exists(TISDownloadDrive_1 + "//Download"))
				{
					this.m_txtReadSource.Text = TISDownloadDrive_1 + "Download";
				}
				m_cmdSearch.Text = ResourceHandler.GetValue("TransferDownload.Search", Globals.GetInstance().Culture);
				PopulateList();
			}
			else
			{
				MessageBox.Show(ResourceHandler.GetValue("TransferDownload.DownloadError", Globals.GetInstance().Culture), 
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
              
				// When no drive matches, the current read source is kept. If it is blank, it is
				// reset to the registry home value with "\Download" appended.
				string strDownloadPath = m_txtReadSource.Text;
				if(strDownloadPath=="")
				{
					strDownloadPath = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
					strDownloadPath += "\\Download";
				}

				m_txtReadSource.Text = strDownloadPath;
			}
		}
		#endregion

		#region Selection options
		private void m_optNone_Click(object sender, EventArgs e)
		{
			// Each item whose check state changes raises ItemCheck. That handler sees m_rdbNone
			// checked and switches to Individual, so the line after the loop sets None again.
			foreach(ListViewItem item in m_lvwDownloadFiles.Items)
			{
				item.Checked = false;
			}
			m_rdbNone.Checked = true;
		}

		private void m_optAll_Click(object sender, EventArgs e)
		{
			// Same pattern as None: the loop's ItemCheck events switch the radio group to
			// Individual, and the line after the loop selects All again.
			foreach(ListViewItem item in m_lvwDownloadFiles.Items)
			{
				item.Checked = true;
			}
			m_rdbAll.Checked = true;
		}

		private void m_optIndividual_Click(object sender, EventArgs e)
		{
			// Leaves the current checks as they are; this mode only means boxes are changed one at
			// a time.
			m_lvwDownloadFiles.Enabled = true;
		}

		private void m_lvwDownloadFiles_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Any check change while All or None is selected moves the selection to Individual,
			// because the list no longer matches that bulk choice.
			if(m_rdbAll.Checked || m_rdbNone.Checked)
			{
				m_rdbIndividual.Checked = true;
			}
		}
		#endregion

		#region Tooltips
		private void m_lvwDownloadFiles_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				string strDate = "";
				int index = 0;
				// An empty list needs no tooltip.
				if(m_lvwDownloadFiles.Items.Count == 0)
					return;
				try
				{
					// GetItemAt returns null when the pointer is over no row. The resulting
					// exception is caught here and clears the control's tooltip.
					index = m_lvwDownloadFiles.GetItemAt(e.X, e.Y).Index;
				}
				catch(Exception)
				{
					toolTip1.SetToolTip(m_lvwDownloadFiles, "");
					return;
				}

				int xx = e.X;
				int startpos = 0;
				int endpos = 0;
				// Finds the column under the pointer with the same strict range test as
				// DoubleClick. It writes the shared subItemSelected, but DoubleClick recomputes
				// that value from X, so DoubleClick is not affected.
				for(int indx=0;indx<this.m_lvwDownloadFiles.Columns.Count;indx++)
				{
					startpos = endpos;
					endpos += this.m_lvwDownloadFiles.Columns[indx].Width;
					if( xx>startpos && xx<endpos)
					{
						subItemSelected = indx;
						break;
					}
				}

				string strToolTip = m_lvwDownloadFiles.Items[index].SubItems[subItemSelected].Text;
				// The date column's text is parsed and formatted again through
				// CommonFunctions.DateToString. The comments column gets no tooltip at all.
				if(subItemSelected == 3)
				{
					if(m_lvwDownloadFiles.Items[index].SubItems[subItemSelected].Text != "")
					{
						DateTime dt = Convert.ToDateTime(m_lvwDownloadFiles.Items[index].SubItems[3].Text);
						strDate = CommonFunctions.DateToString(dt);
						strToolTip = strDate;
					}
				}
				else if(subItemSelected == 6)
				{
					return;
				}
				m_lvwDownloadFiles.ShowItemToolTips = true;
				// Sets the tooltip on the row under the pointer; ShowItemToolTips makes the
				// ListView display it.
				m_lvwDownloadFiles.GetItemAt(e.X, e.Y).ToolTipText = strToolTip;
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "m_lvwFileList_MouseMove", "ImportWizardCommon");
			}
		}
		#endregion

        #region Changedate
        /// <summary>
        /// Converts the stored company offset into minutes east or west. The offset is split at the
        /// culture's time separator. For "+05:30" with ":" the separator is at index 3, the hours
        /// "05" become 300 minutes and the minutes "30" bring the total to 330. If KF_ADJUST_CLOCK
        /// is "Y" and GetDaylight is true for stdate, 60 more are added. A leading "-" makes the
        /// result negative.
        /// </summary>
        private int GetTimeZonesData(string stdate)
		{
			try
			{
				DataSet localDataSet = new DataSet();
				int errno = new BODownLoadData().GetCompanydetails(ref localDataSet);
				int tz=0;
				if(errno != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(errno, Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					// A failure to load company details shows the error text and returns -1. An
					// exception returns 0, and so does finding no row with a timezone.
					return -1;
				}

				for(int i=0;i < localDataSet.Tables[0].Rows.Count;i++)
				{
					if(localDataSet.Tables[i].Rows[i].ItemArray.Length > 0)
					{
						if(localDataSet.Tables[i].Rows[i]["KF_TIMEZONE"] != System.DBNull.Value &&
							(Convert.ToString(localDataSet.Tables[i].Rows[i]["KF_TIMEZONE"]) != ""))
						{
							string time = System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator;
							string tz_offset = localDataSet.Tables[i].Rows[i]["KF_TIMEZONE_OFFSET"].ToString();
							int idx = tz_offset.IndexOf(time);
							string tz_sign = tz_offset.Substring(0,1);
							string tz_hh = tz_offset.Substring(1,idx-1).Trim();
							string tz_mm = tz_offset.Substring(idx+1,2).Trim();
							int i_tz_hh = Convert.ToInt32(tz_hh);
							i_tz_hh = i_tz_hh * 60;
							tz = i_tz_hh + Convert.ToInt32(tz_mm);
							// check adjust clock
							DateTime dt = Convert.ToDateTime(stdate);
							if(localDataSet.Tables[i].Rows[i]["KF_ADJUST_CLOCK"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "Y")
							{
								bool bDaylight = GetDaylight(dt);
								if(bDaylight.Equals(true))
								{
									tz = tz + 60;
								}
							}
							if(Convert.ToString(tz_sign) == "-")
							{ 
								tz = -1 * tz;
							}
						}
					}
				}
				return tz;
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "GetTimeZonesData", "UICompanyDetails.cs");
				return 0;
			}

		}

        /// <summary>
        /// Returns true when the given time lies strictly between midnight at the start of the last
        /// Sunday in March and midnight at the start of the last Sunday in October of the same
        /// year.
        /// </summary>
        private bool GetDaylight(DateTime dtCurrent)
        {
            DateTime dtPrevious;
            dtPrevious = System.DateTime.MinValue;
            DateTime dtCurrentNew;
            DateTime dtLast;
            DateTime thisdate = new DateTime(dtCurrent.Year, 10, 1);
            // Starting from the 1st of the month, the loop moves forward a day at a time until it
            // reaches a Sunday after the 24th, which is the month's last Sunday. If the 1st is a
            // Monday, the Sundays fall on the 7th, 14th, 21st and 28th, and the 28th is chosen.
            for (int j = 0; j < 31; j++)
            {
                if ((int)thisdate.DayOfWeek == 0 && thisdate.Day > 24)
                {
                    break;
                }
                thisdate = thisdate.AddDays(1);
            }
            dtCurrentNew = thisdate;
            thisdate = new DateTime(dtCurrent.Year, 3, 1);
            for (int j = 0; j < 31; j++)
            {
                if ((int)thisdate.DayOfWeek == 0 && thisdate.Day > 24)
                {
                    break;
                }
                thisdate = thisdate.AddDays(1);
            }
            dtLast = thisdate;
            // Both comparisons are strict, so a time of exactly midnight at the start of either
            // Sunday counts as false.
            if (dtCurrent > dtLast && dtCurrent < dtCurrentNew) return true;
            else return false;
        }
        #endregion
    }
    }
