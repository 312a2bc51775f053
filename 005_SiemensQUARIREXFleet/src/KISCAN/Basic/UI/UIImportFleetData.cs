/*
 * Imports site, vehicle and driver master data from delimited text files in a chosen folder and
 * reports totals per type. The constructor builds the controls, and AttachToContentPanel moves
 * them into the host window's panels. An Import click checks the options and the folder, then
 * calls ReadFile for each ticked type in site, vehicle, driver order; ReadFile loads a field-name
 * list and the data file into a DataSet and hands it to SaveSite, SaveVehicle or SaveDriver, which
 * drop rejected rows, turn names into database codes, pass the rest to BOUtilities and write the
 * rejections through WriteRejectedData. Counts come back in a shared 3×4 int array that
 * DisplayDataGrid turns into list rows, and double-clicking a row opens a log named after that
 * row's first column in Notepad.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.IO;

	using Siemens.QUARIREX.Fleet.KISCAN.Common;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
	using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

	/// <summary>
	/// Summary description for UIImportFleetData.
	/// </summary>
	public class UIImportFleetData : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the three check boxes that choose which of the site, vehicle and driver files an
		/// Import click reads; all three start ticked and Cancel ticks them again.
		/// </summary>
		private System.Windows.Forms.GroupBox m_grpbxImportDtOption;
		private System.Windows.Forms.CheckBox m_chkImportDr;
		private System.Windows.Forms.CheckBox m_chkImportVh;
		private System.Windows.Forms.CheckBox m_chkImportSt;
		private System.Windows.Forms.TextBox m_txtFilePath;
		private System.Windows.Forms.Label m_lblFilePath;
		private System.Windows.Forms.Button m_cmdFilePath;
		private System.Windows.Forms.Button m_cmdImport;
		private System.Windows.Forms.Button m_cmdCancel;
		/// <summary>
		/// Result list with one row per ticked type, showing type name, total, processed and
		/// rejected counts; a double click opens a "Rejected&lt;first column&gt;.log" file.
		/// </summary>
		public System.Windows.Forms.ListView m_dbgrdImport;
		private System.Windows.Forms.DataGridTableStyle tablestyle = new DataGridTableStyle();
		/// <summary>
		/// Shared progress bar: ReadFile sets its range to 0..80 with a step of 10, each Save
		/// method steps it once per data row, and DisplayDataGrid and the reset handlers set its
		/// value directly.
		/// </summary>
		private System.Windows.Forms.ProgressBar m_prgbrImport;
		/// <summary>
		/// Only the column names of this table are used, as localized header text for the result
		/// list; no rows are added to it.
		/// </summary>
		private System.Data.DataTable m_recTab = new DataTable();
		private System.Windows.Forms.ToolTip m_impToolTip = new System.Windows.Forms.ToolTip();

		/// <summary>
		/// Reused across clicks of the folder button, and recreated there if it has become null.
		/// </summary>
		private Siemens.QUARIREX.Fleet.KISCAN.Common.FolderBrowser m_FolderBrowser = new FolderBrowser();
		/// <summary>
		/// True while the folder dialog is showing, so a second click does not open another one.
		/// </summary>
		private bool m_bFolderBrowserOpen=false;

		/// <summary>
		/// Host window and panels, filled in by AttachToContentPanel; the constructor does not keep
		/// its own panel arguments.
		/// </summary>
		private MainWindow m_AppWindow = null;

		private System.Windows.Forms.Panel m_PanelContent = null;
		private System.Windows.Forms.Panel m_PanelContentNavigation = null;
		private System.Windows.Forms.Panel m_PanelCountryIdentifier = null;
		/// <summary>
		/// Panels built and styled by the constructor, separate from the host panels that
		/// AttachToContentPanel fills.
		/// </summary>
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		private System.Windows.Forms.Panel panelContent;
		private System.ComponentModel.Container components = null;

		#region Default Controller
		/// <summary>
		/// Creates no controls, so every control field stays null; a working screen needs the
		/// four-argument constructor followed by AttachToContentPanel.
		/// </summary>
		public UIImportFleetData()
		{


		}
		#endregion
		#region User Controller
		/// <summary>
		/// Builds and styles every control from the font, colour and culture tables in Globals and
		/// sets the default import folder. It does not store inAppWindow or the panels, so
		/// AttachToContentPanel must be called afterwards to show the controls in the host.
		/// inAppWindow must not be null, because its icon folder is read for the button images.
		/// </summary>
		public UIImportFleetData(MainWindow inAppWindow, ref System.Windows.Forms.Panel inpnlContent, ref System.Windows.Forms.Panel inpnlContentNavBar, ref System.Windows.Forms.Panel inpnlCountryIdentifier)
		{
			
			
			this.m_grpbxImportDtOption = new System.Windows.Forms.GroupBox();

			this.m_chkImportDr = new System.Windows.Forms.CheckBox();

			this.m_chkImportVh = new System.Windows.Forms.CheckBox();

			this.m_chkImportSt = new System.Windows.Forms.CheckBox();

			this.m_txtFilePath = new System.Windows.Forms.TextBox();

			this.m_cmdFilePath = new System.Windows.Forms.Button();
		
			this.m_cmdImport = new System.Windows.Forms.Button();

			this.m_cmdCancel = new System.Windows.Forms.Button();

			this.m_lblFilePath = new System.Windows.Forms.Label();

			// Details view with grid lines and full-row selection, so the four column headers
			// added below are visible and a double click selects a whole row.
			this.m_dbgrdImport = new System.Windows.Forms.ListView();
			m_dbgrdImport.View = View.Details;
			m_dbgrdImport.GridLines = true;
			m_dbgrdImport.FullRowSelect = true;

			this.m_prgbrImport = new System.Windows.Forms.ProgressBar();

			
			this.panelContent = new System.Windows.Forms.Panel();

			this.panelContentNavBar = new System.Windows.Forms.Panel();

			this.panelCountryIdentifier = new System.Windows.Forms.Panel();

			// Layout is suspended while the many properties are set and resumed at the end of the
			// constructor, so the group box and the form lay out once.
			this.m_grpbxImportDtOption.SuspendLayout();
			this.SuspendLayout();
			
			// m_grpbxImportDtOption
			this.m_grpbxImportDtOption.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.m_grpbxImportDtOption.ForeColor =(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.m_grpbxImportDtOption.Controls.Add(this.m_chkImportSt);
			this.m_grpbxImportDtOption.Controls.Add(this.m_chkImportVh);
			this.m_grpbxImportDtOption.Controls.Add(this.m_chkImportDr);
			this.m_grpbxImportDtOption.Location = new System.Drawing.Point(8, 16);
			this.m_grpbxImportDtOption.Name = "m_grbImportDtOpt";
			this.m_grpbxImportDtOption.Size = new System.Drawing.Size(550, 112);
			this.m_grpbxImportDtOption.TabIndex = 0;
			this.m_grpbxImportDtOption.TabStop = false;
			this.m_grpbxImportDtOption.Text = ResourceHandler.GetValue("UtilityImport.ImportDtOpt", Globals.GetInstance().Culture);

			// m_chkImportDr
			this.m_chkImportDr.Checked = true;

			this.m_chkImportDr.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.m_chkImportDr.ForeColor =(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.m_chkImportDr.Location = new System.Drawing.Point(16, 24);
			this.m_chkImportDr.Name = "m_chkImpotrDr";
			this.m_chkImportDr.TabIndex = 0;
			this.m_chkImportDr.Text = ResourceHandler.GetValue("UtilityImport.Driver", Globals.GetInstance().Culture);
			// Every change of a check box clears the progress bar, so a bar left from an earlier
			// import is not shown against a new selection.
			this.m_chkImportDr.CheckStateChanged += new System.EventHandler(this.m_chkImportDr_CheckStateChanged);
			this.m_chkImportDr.Size = new System.Drawing.Size(200, 24);

			// m_chkImportVh
			this.m_chkImportVh.Checked = true;

			this.m_chkImportVh.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.m_chkImportVh.ForeColor =(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.m_chkImportVh.Location = new System.Drawing.Point(16, 48);
			this.m_chkImportVh.Name = "m_chkImpotrVh";
			this.m_chkImportVh.TabIndex = 1;
			this.m_chkImportVh.Text = ResourceHandler.GetValue("UtilityImport.Vehicle", Globals.GetInstance().Culture);
			this.m_chkImportVh.CheckStateChanged += new System.EventHandler(this.m_chkImportVh_CheckStateChanged);
			this.m_chkImportVh.Size = new System.Drawing.Size(200, 24);

			// m_chkImportSt
			this.m_chkImportSt.Checked = true;

			this.m_chkImportSt.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.m_chkImportSt.ForeColor =(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.m_chkImportSt.Location = new System.Drawing.Point(16, 72);
			this.m_chkImportSt.Name = "m_chkImpotrSt";
			this.m_chkImportSt.TabIndex = 2;
			this.m_chkImportSt.Text = ResourceHandler.GetValue("UtilityImport.Site", Globals.GetInstance().Culture);
			this.m_chkImportSt.Size = new System.Drawing.Size(200, 24);
			this.m_chkImportSt.CheckStateChanged += new System.EventHandler(this.m_chkImportSt_CheckStateChanged);
			

			// m_txtFilePath
			this.m_txtFilePath.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.m_txtFilePath.ForeColor =(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.m_txtFilePath.Location = new System.Drawing.Point(140, 144);
			this.m_txtFilePath.Name = "m_txtFilePath";
			this.m_txtFilePath.Size = new System.Drawing.Size(418, 20);
			this.m_txtFilePath.TabIndex = 4;
			// The folder comes from the DirMasterDataImport setting; an empty setting falls back
			// to an Import subfolder of the install path read from the local-machine registry.
			// Cancel repeats this same choice.
			String pathImportPath = Convert.ToString(Globals.GetInstance().Settings["DirMasterDataImport"]);
			if (pathImportPath == "" || pathImportPath==Convert.ToString(System.DBNull.Value)) 
			{
				this.m_txtFilePath.Text = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common")+'\\'+"Import";
			}
			else
			{
				this.m_txtFilePath.Text = pathImportPath;
			}

			// m_cmdFilePath
			this.m_cmdFilePath.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.m_cmdFilePath.ForeColor =(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.m_cmdFilePath.Location = new System.Drawing.Point(566, 144);
			this.m_cmdFilePath.Name = "m_cmdFilePath";
			this.m_cmdFilePath.Size = new System.Drawing.Size(32, 23);
			this.m_cmdFilePath.TabIndex = 5;
			
			// The icon folder comes from the main window; a missing FOLDER.ICO makes the Bitmap
			// constructor throw out of this constructor.
			this.m_cmdFilePath.Image = new Bitmap(inAppWindow.GetIconLocation()+"FOLDER.ICO");
			this.m_cmdFilePath.Click += new System.EventHandler(this.m_cmdFilePath_Click);

			// m_lblFilePath
			this.m_lblFilePath.Location = new System.Drawing.Point(8, 144);
			this.m_lblFilePath.Name = "m_lblFilePath";
			this.m_lblFilePath.TabIndex = 6;
			this.m_lblFilePath.Text = ResourceHandler.GetValue("UtilityImport.FilePath", Globals.GetInstance().Culture);
			this.m_lblFilePath.Size = new System.Drawing.Size(124, 16);

			// m_dbgrdImport
			this.m_dbgrdImport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.m_dbgrdImport.BackColor =(System.Drawing.Color)Globals.GetInstance().PanelColour["Content"];
			this.m_dbgrdImport.Location = new System.Drawing.Point(8, 176);
			this.m_dbgrdImport.Name = "g_dbgrdImport";
			this.m_dbgrdImport.Size = new System.Drawing.Size(607, 77);
			this.m_dbgrdImport.TabIndex = 7;
			this.m_dbgrdImport.ForeColor =(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.m_dbgrdImport.Scrollable = false;
			//Function to display the import Log file
			this.m_dbgrdImport.DoubleClick += new System.EventHandler(this.m_dbgrdImport_DoubleClick);


			//This table store the columnheaders
			m_recTab.Columns.Add(ResourceHandler.GetValue("UtilityImport.Data",Globals.GetInstance().Culture));
			// Column order is data type, total, processed, rejected, matching the four strings
			// DisplayDataGrid puts into each list row.
			m_recTab.Columns.Add(ResourceHandler.GetValue("UtilityImport.TotalRecords", Globals.GetInstance().Culture));
			m_recTab.Columns.Add(ResourceHandler.GetValue("UtilityImport.RecordsProcessed", Globals.GetInstance().Culture));
			m_recTab.Columns.Add(ResourceHandler.GetValue("UtilityImport.RecordsRejected", Globals.GetInstance().Culture));
			// This fifth column gets no list header; only the first four names become headers
			// below.
			m_recTab.Columns.Add("Icons");

			//The lvwDataGrid column headers are diplayed by the m_recTab
			ColumnHeader header1 = new ColumnHeader(); 
			// Header widths of 60, 155, 175 and 220 pixels add up to 610, about the list's
			// 607-pixel width, since scrolling is turned off.
			header1.Text = m_recTab.Columns[0].ColumnName;
			header1.Width = 60;
			ColumnHeader header2 = new ColumnHeader();
			header2.Width = 155;
			header2.Text = m_recTab.Columns[1].ColumnName;
			ColumnHeader header3 = new ColumnHeader();
			header3.Width = 175;
			header3.Text = m_recTab.Columns[2].ColumnName;
			ColumnHeader header4 = new ColumnHeader();
			header4.Width = 220;
			header4.Text = m_recTab.Columns[3].ColumnName;
			m_dbgrdImport.Columns.AddRange(new ColumnHeader[]{header1,header2,header3,header4});

			// m_prg
			this.m_prgbrImport.Location = new System.Drawing.Point(8, 270);
			this.m_prgbrImport.Name = "m_prgbrImport";
			this.m_prgbrImport.Size = new System.Drawing.Size(607, 23);
			this.m_prgbrImport.TabIndex = 8;

			
			// UIImportFleetData
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ClientSize = new System.Drawing.Size(627, 375);
			// Controls are first parented to this form; adding them to the host panels in
			// AttachToContentPanel takes them off this form, as Windows Forms allows a control
			// only one parent.
			this.Controls.Add(this.m_prgbrImport);
			this.Controls.Add(this.m_dbgrdImport);
			this.Controls.Add(this.m_lblFilePath);
			this.Controls.Add(this.m_txtFilePath);
			this.Controls.Add(this.m_grpbxImportDtOption);
			this.Controls.Add(this.m_cmdFilePath);
			this.Name = "UIImport";

			// m_cmdCancel
			this.m_cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));	
			this.m_cmdCancel.ForeColor =(System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
			// Cancel and Import use the navigation-bar font and colour rather than the content
			// ones, since they end up in the navigation panel.
			this.m_cmdCancel.Image =  new Bitmap(inAppWindow.GetIconLocation()+"Cancel.Ico");
			this.m_cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdCancel.Location = new System.Drawing.Point(80, 9);
			this.m_cmdCancel.Name = "m_cmdCancel";
			this.m_cmdCancel.Size = new System.Drawing.Size(68, 40);
			this.m_cmdCancel.TabIndex = 5;
			this.m_cmdCancel.Text = ResourceHandler.GetValue("Setting.Cancel",Globals.GetInstance().Culture);
			this.m_cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdCancel.Click += new System.EventHandler(this.m_cmdCancel_Click);

			// m_cmdImport
			this.m_cmdImport.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdImport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.m_cmdImport.ForeColor =(System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
			this.m_cmdImport.Image = new Bitmap(inAppWindow.GetIconLocation()+"OK.ico");
			this.m_cmdImport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdImport.Location = new System.Drawing.Point(8, 9);
			this.m_cmdImport.Name = "m_cmdImport";
			this.m_cmdImport.Text = ResourceHandler.GetValue("UtilityImport.Import",Globals.GetInstance().Culture);
			this.m_cmdImport.Size = new System.Drawing.Size(68, 40);
			this.m_cmdImport.TabIndex = 6;
			this.m_cmdImport.Text = ResourceHandler.GetValue("UtilityImport.Import",Globals.GetInstance().Culture);
			this.m_cmdImport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_cmdImport.Click += new System.EventHandler(this.m_cmdImport_Click);
			
			// 
			// panelContentNavBar
			// 
			this.panelContentNavBar.BackColor =(System.Drawing.Color)System.Drawing.Color.FromArgb(51,102,153);
            // The two buttons are added here and again after the Clear below, so the bar ends with
            // Import followed by Cancel.
            this.panelContentNavBar.Controls.Add(this.m_cmdImport);
            this.panelContentNavBar.Controls.Add(this.m_cmdCancel);
			
			this.panelContentNavBar.Location = new System.Drawing.Point(144,90);
			this.panelContentNavBar.Name = "panelContentNavBar";
            this.panelContentNavBar.Size = new System.Drawing.Size(666, 54);
			this.panelContentNavBar.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
				(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.panelContentNavBar.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
			
			this.panelContentNavBar.SuspendLayout();
			this.panelContentNavBar.Controls.Clear();
			
			this.panelContentNavBar.Controls.AddRange(new System.Windows.Forms.Control[] {m_cmdImport, this.m_cmdCancel});
			this.panelContentNavBar.ResumeLayout();
			
			
			// 
			// panelContent
			// 
			
			this.panelContent.AutoScroll = true;
			// Only the group box is moved into panelContent; the path controls, list and progress
			// bar stay on the form until AttachToContentPanel moves them.
			this.panelContent.BackColor = System.Drawing.Color.FromArgb(214,211,206);
			this.panelContent.Controls.Add(this.m_grpbxImportDtOption);
			this.panelContent.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
			(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.panelContent.ForeColor =(System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.panelContent.Location = new System.Drawing.Point(145,146);
			this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(880, 580);

			// ResumeLayout(false) ends the suspensions begun at the start without forcing an
			// immediate layout pass.
			this.m_grpbxImportDtOption.ResumeLayout(false);

			this.ResumeLayout(false);

			//Set Help ContextID
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["UTI"]);
		}

		#endregion
		#region Attach User Controls
		/// <summary>
		/// Stores the host window and panels, then empties each host panel and refills it: the
		/// content panel gets the options, path, list and progress bar, the navigation panel gets
		/// Import and Cancel, and the country panel is left empty. Tool tips are set last, once the
		/// buttons are in place.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavigation, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			m_AppWindow =  inAppWindow;

			m_PanelContent = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;

			// Each panel's layout is suspended around Clear and Add so it is laid out once with
			// the final set of controls.
			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(this.m_grpbxImportDtOption);
			inPanelContent.Controls.Add(this.m_dbgrdImport);
			inPanelContent.Controls.Add(this.m_txtFilePath);
			inPanelContent.Controls.Add(this.m_lblFilePath);
			inPanelContent.Controls.Add(this.m_cmdFilePath);
			inPanelContent.Controls.Add(this.m_prgbrImport);
			inPanelContent.ResumeLayout();
			
			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			inPanelContentNavigation.Controls.Add(m_cmdImport);
			inPanelContentNavigation.Controls.Add(m_cmdCancel);
			inPanelContentNavigation.ResumeLayout();

			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();

			// Whether tips appear depends on the Hint setting as it reads at attach time.
			SetToolTip();
			 
		}
		#endregion
		#region Event m_dbgrdImport_DoubleClick
		//Function to display the import Log file        
		private void m_dbgrdImport_DoubleClick(object sender, System.EventArgs e)
		{
			// Opens the log for the selected row in Notepad, with one Notepad per log name. The
			// name is "Rejected" plus the row's first column text plus ".log" in the Import folder
			// under the registry install path. With no row selected, SelectedIndices[0] throws and
			// the catch below only logs the error.
			try
			{
			
				string strImportFilePath = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
				strImportFilePath+="\\Import";
				string strFileName = "";
				strFileName="Rejected"+this.m_dbgrdImport.Items[ m_dbgrdImport.SelectedIndices[0]].Text+".log";

				System.IO.FileInfo fileInfo=new FileInfo(strImportFilePath+"\\"+strFileName);
				if(strImportFilePath !=null && fileInfo.Exists)
				{
					// Globals.OpenNotepads maps a log file name to the Notepad process last
					// started for it; while that process is still running nothing new is started,
					// so a repeated double click does not open a second window.
					Process oProcess = (Process)Globals.GetInstance().OpenNotepads[strFileName];
					
					if(oProcess == null || oProcess.HasExited)
					{
						oProcess = new Process();
						oProcess.StartInfo.FileName = "Notepad";		
						oProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
						oProcess.StartInfo.Arguments = strImportFilePath+"\\"+strFileName;
						oProcess.Start();
						
						// An entry left by an exited process is removed first, so the key ends up
						// holding only the newly started process.
						if(Globals.GetInstance().OpenNotepads[strFileName] != null)
						{
							Globals.GetInstance().OpenNotepads.Remove(strFileName);
						}
						Globals.GetInstance().OpenNotepads.Add(strFileName, oProcess);
					}
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error: "+ex.Message, "m_cmdExport_Click", "UIExportFleetData.cs");
			}
		}
		#endregion
		#region Event m_cmdCancel_Click
		//Reset the form for the next import
		private void m_cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Setting Checked back to true fires each box's CheckStateChanged handler when its
			// state changes, which clears the progress bar as well.
			m_chkImportDr.Checked = true;
			m_chkImportVh.Checked = true;
			m_chkImportSt.Checked = true;
			String pathImportPath = Convert.ToString(Globals.GetInstance().Settings["DirMasterDataImport"]);
			if (pathImportPath == "" || pathImportPath==Convert.ToString(System.DBNull.Value)) 
			{
				this.m_txtFilePath.Text = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common")+'\\'+"Import";
			}
			else
			{
				this.m_txtFilePath.Text = pathImportPath;
			}
			// Only the options, the path and the bar are reset; the result list keeps the last
			// import's rows.
			m_prgbrImport.Value = 0;
		}

		#endregion
		#region Event m_chkImportVh_CheckStateChanged
		private void m_chkImportVh_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Clears the progress bar whenever the vehicle option changes; the driver and site
			// handlers below do the same.
			m_prgbrImport.Value = 0;

		}
	
		#endregion
		#region Event m_chkImportDr_CheckStateChanged
		private void m_chkImportDr_CheckStateChanged(object sender, System.EventArgs e)
		{			
			m_prgbrImport.Value = 0;
		}
		#endregion
		#region Event m_chkImportSt_CheckStateChanged
		private void m_chkImportSt_CheckStateChanged(object sender, System.EventArgs e)
		{			
			m_prgbrImport.Value = 0;
		}
		#endregion

		#region Event m_cmdFilePath_Click
		private void m_cmdFilePath_Click(object sender, System.EventArgs e)
		{
			if(m_FolderBrowser == null)
			{
				m_FolderBrowser = new FolderBrowser();
			}

			// The flag blocks a second dialog while one is open; ShowDialog returns only when the
			// dialog closes, and the flag is cleared then.
			if(!m_bFolderBrowserOpen)
			{
				m_bFolderBrowserOpen = true;
				m_FolderBrowser.ShowDialog();
				m_bFolderBrowserOpen = false;
			}

			// A null or blank DirectoryPath leaves the text box as it is; any other value,
			// including one kept from an earlier use of the dialog, replaces the path.
			if(m_FolderBrowser.DirectoryPath != null && m_FolderBrowser.DirectoryPath.Trim().Length > 0)
				m_txtFilePath.Text = m_FolderBrowser.DirectoryPath;
		}
		#endregion
		#region Event m_cmdImport_Click
		/// <summary>
		/// Runs a whole import: at least one option must be ticked and the folder must exist; then
		/// the site, vehicle and driver files are read in that order, grouped error messages are
		/// shown, and the result list is filled. A ReadFile call that stops early on its own errors
		/// does not stop the others.
		/// </summary>
		private void m_cmdImport_Click(object sender, System.EventArgs e)
		{
			m_prgbrImport.Value = 0;
			// Rows 0, 1 and 2 hold site, vehicle and driver results; columns 0, 1 and 2 hold total
			// data rows, processed rows and rejected rows, and column 3 is not written. A type
			// that is not ticked, or whose ReadFile stops early, keeps zeros.
			int [,] iArrImport = new int [3,4];
			// These three strings collect file names: ReadFile appends a line break and a name for
			// a missing configuration file, a missing data file or an empty data file. Each starts
			// as its resource text, so a value that later differs from that text means at least
			// one name was added.
			string strVehExist=ResourceHandler.GetValue("UtilityImport.FileExist", Globals.GetInstance().Culture);
			string strDriExist=ResourceHandler.GetValue("UtilityImport.FileExist", Globals.GetInstance().Culture);
			string strEmpty=ResourceHandler.GetValue("UtilityImport.FileEmpty", Globals.GetInstance().Culture);
			// With nothing ticked only an error is shown and the list is not touched.
			if(!m_chkImportSt.Checked && !m_chkImportVh.Checked && !m_chkImportDr.Checked)
			{
				MessageBox.Show(ResourceHandler.GetValue("UtilityImport.SelectImpOpt", Globals.GetInstance().Culture), 
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				String strImpFilePath = m_txtFilePath.Text;
				// An empty path stops the click before any file is read.
				if (strImpFilePath == "")
				{
					MessageBox.Show(ResourceHandler.GetValue("UtilityImport.SelectFilePath", Globals.GetInstance().Culture), 
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}

				if (strImpFilePath != "")
				{
					try
					{
						// A path that does not exist, or one DirectoryInfo rejects with an
						// exception, gets the same message and ends the click.
						System.IO.DirectoryInfo directoryInfo = new DirectoryInfo(strImpFilePath.Trim());
						if(directoryInfo == null || !directoryInfo.Exists)
						{
							MessageBox.Show(ResourceHandler.GetValue("UtilityImport.SelectFilePath", Globals.GetInstance().Culture), 
								ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
								MessageBoxButtons.OK,MessageBoxIcon.Error);

							return;
						}
					}
					catch(Exception ex)
					{
					
						MessageBox.Show(ResourceHandler.GetValue("UtilityImport.SelectFilePath", Globals.GetInstance().Culture), 
							ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
							MessageBoxButtons.OK,MessageBoxIcon.Error);

						Logger.GetInstance().Log("Error: "+ex.Message, "m_cmdExport_Click", "UIExportFleetData.cs");

						return;
					}
				}

				String strlogFile;
				//Call readFile to import sitefile
				if(m_chkImportSt.Checked == true)
				{
					// For each type the log name and data file name come from resources, and the
					// configuration file name is fixed.
					strlogFile =ResourceHandler.GetValue("UtilityImport.rNameSt", Globals.GetInstance().Culture);
					string cFile = "site.ini";
					string impFile =ResourceHandler.GetValue("UtilityImport.imFileSt", Globals.GetInstance().Culture);
					int noRec=0;
					// Results come back through iArrImport and the three message strings passed by
					// reference.
					ReadFile(cFile,ref noRec,strImpFilePath , impFile,strlogFile, ref iArrImport,ref strVehExist, ref strDriExist, ref strEmpty);				
				}
				//Call readFile to import vehiclefile
				if(m_chkImportVh.Checked == true)
				{
					strlogFile =ResourceHandler.GetValue("UtilityImport.rNameVh", Globals.GetInstance().Culture);
					string cFile = "vehicle.ini";
					string impFile =ResourceHandler.GetValue("UtilityImport.imFileVh", Globals.GetInstance().Culture);
					int noRec=0;
					ReadFile(cFile,ref noRec,strImpFilePath ,impFile,strlogFile,  ref iArrImport, ref strVehExist, ref strDriExist, ref strEmpty);				
				}
				//Call readFile to import driverfile
				if(m_chkImportDr.Checked == true)
				{
					strlogFile =ResourceHandler.GetValue("UtilityImport.rNameDr", Globals.GetInstance().Culture);
					string cFile = "driver.ini";
					string impFile =ResourceHandler.GetValue("UtilityImport.imFileDr", Globals.GetInstance().Culture);
					int noRec=0;
					ReadFile(cFile,ref noRec,strImpFilePath ,impFile,strlogFile, ref iArrImport, ref strVehExist, ref strDriExist, ref strEmpty);				
				}
				
				//Creating popup messages for importfiles which are already exist.
				if(strVehExist !=ResourceHandler.GetValue("UtilityImport.FileExist", Globals.GetInstance().Culture))
				{
					// Lists configuration files not found under the install INF folder, collected
					// through ReadFile's strErrMsgConfig.
					MessageBox.Show(strVehExist,
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				// Lists data files not found in the chosen folder, collected through ReadFile's
				// strErrMsg.
				if(strDriExist !=ResourceHandler.GetValue("UtilityImport.FileExist", Globals.GetInstance().Culture))
				{
					MessageBox.Show(strDriExist,
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				// Lists data files whose first line was empty, with an explanation line added
				// below the names.
				if(strEmpty !=ResourceHandler.GetValue("UtilityImport.FileEmpty", Globals.GetInstance().Culture))
				{
					strEmpty = strEmpty +'\n'+ResourceHandler.GetValue("UtilityImport.FileEmptyCause", Globals.GetInstance().Culture);
					MessageBox.Show(strEmpty,
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				//Display datagrid with dataset values
				DisplayDataGrid(iArrImport); 
			}
		}
		#endregion
		#region Function To Generate Datagrid
		//Function to display datagrid with dataset values
		public void DisplayDataGrid(int[,] iArrRecords)
		{
			// Rebuilds the list from scratch: one row per ticked option in site, vehicle, driver
			// order, then sorted by type name.
			m_dbgrdImport.Items.Clear();
			
			try
			{
				// Each row takes type name, total, processed and rejected from the matching array
				// row; the site row, for example, reads iArrRecords[0,0], [0,1] and [0,2].
				if (m_chkImportSt.Checked == true)
				{	
					string[] arr = new string[4];
					arr[0] = ResourceHandler.GetValue("UtilityImport.TSite", Globals.GetInstance().Culture);
					arr[1] =iArrRecords[0,0].ToString();
					arr[2] = iArrRecords[0,1].ToString();
					arr[3] =iArrRecords[0,2].ToString();
					ListViewItem itm = new ListViewItem(arr,-1);
					m_dbgrdImport.Items.Add(itm);
				}
				if (m_chkImportVh.Checked == true)
				{					
					string[] arr2 = new string[4];
					arr2[0] = ResourceHandler.GetValue("UtilityImport.TVehicle", Globals.GetInstance().Culture);
					arr2[1] = iArrRecords[1,0].ToString();
					arr2[2] = iArrRecords[1,1].ToString();
					arr2[3] = iArrRecords[1,2].ToString();
					ListViewItem itm2 = new ListViewItem(arr2,-1);
					m_dbgrdImport.Items.Add(itm2);
				}
				if (m_chkImportDr.Checked == true)
				{
					string[] arr3 = new string[4];
					arr3[0] = ResourceHandler.GetValue("UtilityImport.TDriver", Globals.GetInstance().Culture);
					arr3[1] = iArrRecords[2,0].ToString();
					arr3[2] = iArrRecords[2,1].ToString();
					arr3[3] = iArrRecords[2,2].ToString();
					ListViewItem itm3 = new ListViewItem(arr3,-1);
					m_dbgrdImport.Items.Add(itm3);
				}
				// All three totals zero means no data rows were counted for any type, so the bar
				// is cleared and no completion message appears.
				if(iArrRecords[0,0]==0 && iArrRecords[1,0]==0 && iArrRecords[2,0]==0)
				{
					m_prgbrImport.Value = 0;
				}
				else
				{
					// 80 is the Maximum that ReadFile set, so the bar shows full before the
					// completion message.
					m_prgbrImport.Value = 65;
					m_prgbrImport.Value = 80;
					//Show the popup
					MessageBox.Show(ResourceHandler.GetValue("UtilityImport.ImportFinished", Globals.GetInstance().Culture), 
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),						
						MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				// Sets ColumnSorter to column 0, ascending, as text, and sorts, so the row order
				// follows the localized type names rather than the import order.
				ColumnSorter cs = new ColumnSorter();
				cs.ColumnIndex = 0;
				cs.SortingOrder = SortOrder.Ascending;
				cs.DataType = typeof(String);
				m_dbgrdImport.ListViewItemSorter = cs;
				m_dbgrdImport.Sort();
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error : "+e.Message,"DisplayDataGrid","UIImportFleetData");
			}
		}
		#endregion
		#region Function ReadFile
		/// <summary>
		/// Reads one type: loads the field-name list from the INF folder under the install path,
		/// reads the data file from strImpFilePath into table "Import" of a new DataSet, and picks
		/// the Save method by comparing imFile with the site, vehicle and driver resource names.
		/// Returns 0 when it stops early, after adding the file name to one of the ref message
		/// strings or showing a message box, and 1 once the file has been read and passed on.
		/// </summary>
		public int ReadFile(string fname, ref int noRec,string strImpFilePath, String imFile, String lFile, ref int [,] iArrRecords,ref string strErrMsgConfig,ref string strErrMsg, ref string errMsgEmpty)
		{
			// A range of 0..80 with a step of 10 means eight PerformStep calls fill the bar;
			// further steps leave it at 80.
			m_prgbrImport.Minimum = 0;
			m_prgbrImport.Maximum = 80;
			m_prgbrImport.Value = 0;
			m_prgbrImport.Step = 10;
			//Variable to store array locations as an array
			string [] strArrFields = new string[30];
			//Variable can be required to delimit
			int iNoOfRows=0;
			//Set the runtime variables from outside the program
			string m_fldSep = Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
			//If the delimiter is a Tab store the corresponding variable required in the program
			if (m_fldSep.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim() == "TAB") m_fldSep = "\t";

			string strFileLocation = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common")+"\\INF\\"+fname;
			//Check for the file existence
			if (System.IO.File.Exists(strFileLocation))
			{
				StreamReader sr = new StreamReader(strFileLocation);
				string strTmp = sr.ReadLine();
				//Read the Header that contains the array locations
				while(strTmp != null)
				{
					// Each configuration line is one database field name, in the data file's
					// column order; the array has room for 30, and iNoOfRows ends as the line
					// count, later the field-loop bound in the Save methods.
					strArrFields[iNoOfRows] = strTmp;
					iNoOfRows++;
					strTmp = sr.ReadLine();
				}
				sr.Close();
				}			
			else
			{
				// A missing configuration file adds a line break and its name to the caller's
				// message and returns before the data file is checked.
				strErrMsgConfig = strErrMsgConfig +'\n'+fname;
				return 0;
			}
			DataTable m_recDataTable = new DataTable("Import");
			//Read files from the mentioned directory using exception handling
			DataSet fileDataSet = new DataSet();
			//Clear all tables from the dataset
			fileDataSet.Clear();
			int intCols;
			//For reading the site file
			try
			{
				//Check for the existence of the file
				if (File.Exists(strImpFilePath+"\\"+imFile)==false)
				{
					// A missing data file is reported the same way through the second message
					// string.
					strErrMsg = strErrMsg+'\n'+imFile;
					return 0;
				}

				//Create the datatable
				fileDataSet.Tables.Add("Import");
				// intCols stays 0 if imFile matches none of the three resource names, and then any
				// non-empty header fails the field-count check below, since a split yields at
				// least one part.
				intCols = 0;
				//Get the string for Driverfle has to run on 25 fields
				if(imFile == ResourceHandler.GetValue("UtilityImport.imFileDr", Globals.GetInstance().Culture))
				{intCols = 25;}
				//Get the string for Sitefile has to run on 12 fields
				if(imFile == ResourceHandler.GetValue("UtilityImport.imFileSt", Globals.GetInstance().Culture))
				{intCols = 12;}
				//Get the string for Vehiclefile has to run on 11 fields
				if(imFile == ResourceHandler.GetValue("UtilityImport.imFileVh", Globals.GetInstance().Culture))
				{intCols = 11;}
				//Assigning the column headers into the data table
				for (int iCol = 0; iCol < intCols; iCol++)
				{
					// Column names are the first intCols configuration lines, so those lines must
					// differ; DataTable throws on a duplicate column name, which the catch below
					// reports as a file-open error.
					fileDataSet.Tables["Import"].Columns.Add(strArrFields[iCol]);
				}
				//Create a stream reader which can read the files
				StreamReader sr = new StreamReader(strImpFilePath+"\\" + imFile);
				//Retrieve and store the header variables in another array (to avoid any overwrites)
				string sRow = sr.ReadLine();
				// An empty first line marks the file as empty: its name goes into the third
				// message string and nothing is imported.
				if(sRow ==null || sRow =="")
				{
					errMsgEmpty = errMsgEmpty+'\n'+imFile;
					return 0;
				}
				// char.Parse needs a one-character separator; an empty setting, or a longer one
				// other than "TAB", throws FormatException, caught below. With ";" a header
				// "A;B;C" splits into three parts.
				String []strArrChkHead = sRow.Split(new char[]{char.Parse(m_fldSep)});
				
				// The header must split into exactly intCols parts, e.g. 11 for a vehicle file;
				// otherwise a message is shown and 0 returned.
				if(strArrChkHead.Length!=intCols)
				{
					MessageBox.Show(ResourceHandler.GetValue("UtilityImport.FieldNotSame", Globals.GetInstance().Culture)+imFile + '\n' + ResourceHandler.GetValue("UtilityImport.SettingError", Globals.GetInstance().Culture), 
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					//Close the stream
					sr.Close();
					return 0;
				}
				//Read the complete file
				StreamReader st = new StreamReader(strImpFilePath+"\\" + imFile);
				//Read the entire file to the end, store each row in a string  and split the string based on the delimiter and add it the data table
				while (st.Peek() != -1)
				{
					//Store the particular row in a string
					string sRow1 = st.ReadLine();
					//If the value in the row is null continue with the next row
					if (sRow1 == null || sRow1=="")
						continue;
					//Add the row (after splitting it based on the delimiter) to the datatable
					fileDataSet.Tables["Import"].Rows.Add(sRow1.Split(new char[]{char.Parse(m_fldSep)}));
				}
				// The second reader starts from the top again, so the header line becomes row 0 of
				// the table and the Save methods begin at row 1. Blank lines are skipped; a line
				// with more fields than columns makes Rows.Add throw into the catch below, and a
				// line with fewer leaves the remaining cells empty.
				st.Close();
			}
			catch(Exception ex)
			{
				// Any exception while reading, splitting or adding rows shows the file name with
				// the FileOpen text and returns 0 with nothing saved.
				String errMsg1;
				errMsg1 = imFile + ' ' + ResourceHandler.GetValue("UtilityImport.FileOpen", Globals.GetInstance().Culture);
				MessageBox.Show(errMsg1,
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				return 0;
			}

			//Call save sites to save the all sites file values to table
			if (imFile == ResourceHandler.GetValue("UtilityImport.imFileSt", Globals.GetInstance().Culture))
			{
				//CheckForCount
				DBGlobals bo = new DBGlobals();
				// A positive return from SitesLeft is shown in the EnsureSites message; otherwise
				// iLeft is shown between the two NotAllowedSites texts. SaveSite runs after either
				// message.
				int iLeft =0;
				int iLeft1 = bo.SitesLeft(ref iLeft);
				if(iLeft1>0)
					MessageBox.Show(ResourceHandler.GetValue("ContactTIS.EnsureSites", Globals.GetInstance().Culture)+iLeft1+".",
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,MessageBoxIcon.Information);
				//When there is no site left
				else
					MessageBox.Show(ResourceHandler.GetValue("ContactTIS.NotAllowedSites1", Globals.GetInstance().Culture)+iLeft+
						ResourceHandler.GetValue("ContactTIS.NotAllowedSites2", Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
						MessageBoxButtons.OK,MessageBoxIcon.Information);;
				// Each Save method gets the field list, iNoOfRows as its field-loop bound, and the
				// whole DataSet including the header row.
				SaveSite(imFile,strArrFields, fileDataSet, iNoOfRows,lFile,ref iArrRecords);
			}

			//Call save vehicle to save the all vehicle file values to table
			if (imFile == ResourceHandler.GetValue("UtilityImport.imFileVh", Globals.GetInstance().Culture))
			{
				SaveVehicle(imFile,strArrFields, fileDataSet, iNoOfRows, lFile,ref iArrRecords);
			}

			//Call save driver to save the all driver file values to table
			if (imFile == ResourceHandler.GetValue("UtilityImport.imFileDr", Globals.GetInstance().Culture))
			{
				SaveDriver(imFile,strArrFields, fileDataSet, iNoOfRows, lFile,ref iArrRecords);
			}
			// 1 is returned once the file has been read and its Save method has run, whatever the
			// number of rows saved.
			return 1;
		}
		#endregion
		#region Save Sites To Db
		//Function to save all sites file values to db  
		public void SaveSite(string imFile, string []m_arFields, DataSet  fileDataSet, int m_NoofRows, string lFile,ref int [,] iArrRecords)
		{
			// Checks each data row of the site table: KF_SITE_NAME and KF_WORKING_DAYS must be
			// non-empty, and the working days are rewritten as a number. A failing row is added to
			// the rejection text and deleted; the kept rows go to BOUtilities.SaveSite, and the
			// counts land in row 0 of iArrRecords.
			int rtr = 1;		//Starting from the first row and ignoring the header
			m_prgbrImport.Value = 0;	//To set the progress bar to zero
			

			bool flag;
			string strRejMsg = "";
			// rtrCnt1 counts rejected rows and iIncr becomes the processed count.
			int iLastRow = 0,rtrCnt1=0,iIncr=0;
			//To use resource string in error checking
			string strNull=ResourceHandler.GetValue("UtilityImport.Null", Globals.GetInstance().Culture);
			//To count the remaining rows in the table
			int iCount=fileDataSet.Tables["Import"].Rows.Count;
            // iLastRow is the number of data rows, since row 0 is the header; it is fixed before
            // any deletions, so it is the total shown in the list.
            iLastRow = iCount - 1; 
			while (rtr < iCount)			 
			{
				// Fields are scanned in configuration order, and the loop breaks at the field that
				// fails, so the rest of that row is not checked.
				for(int  rtrCnt = 0; rtrCnt<m_NoofRows; rtrCnt++)
                {
					try
					{
						flag=false;
						string strRejString="";
						//If a mandatory field is empty the record is rejected
						switch(m_arFields[rtrCnt])
						{
							case "KF_SITE_NAME":
								if ((fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] != null) &&
									(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString() != "")) 
								{					
								}
								else
								{
									RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
									// Each rejection goes in front of the text collected so far,
									// so the log lists rows newest first: if rows 2 and 5 fail,
									// row 5's line comes before row 2's. A line is the row's
									// values joined by the separator, a tab, the reason and CRLF.
									strRejMsg = strRejString+"\t"+strNull+"\r\n"+strRejMsg;
									flag = true;
								}
								break;
							case "KF_WORKING_DAYS":
								if ((fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] != null) && 
									(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString() != "")) 
								{					
								}
								else
								{
									RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
									strRejMsg = strRejString+"\t"+strNull+"\r\n"+strRejMsg;
									flag = true;
								}
								// Working days are given as a string of 0/1 digits, as export
								// writes them: the leftmost digit is bit 0. The value is rewritten
								// as the number those bits stand for. For example, "1101" becomes
								// 1 + 2 + 0 + 8 = 11. A non-numeric value makes int.Parse throw,
								// and the catch below rejects the row.
								if(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString()!=null)
								{
									char[] arrDigits = fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString().ToCharArray();
									Array.Reverse(arrDigits);
									string strVal = new string(arrDigits);
									int intNumber = int.Parse(strVal);
									int resultVal=0;
									int iCounter1=0;
									while(intNumber > 0)
									{
										int val = intNumber % 10;
										intNumber = intNumber/10;
										int twoPower=1;
										for(int iCnt=0;iCnt<iCounter1;iCnt++)
										{
											twoPower = twoPower*2;
										}
										resultVal+=val*twoPower;
										iCounter1++;
									}
									// The cell now holds the computed number, so RejectedRecord
									// for a later field of this row would show that number rather
									// than the digit string.
									fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] = resultVal;
								}
								break;
							default:
								break;
						}
					}
					catch(Exception e)
					{
						// Any exception from a field check or conversion, such as int.Parse on a
						// non-digit working-days value, is logged and the row is rejected with the
						// null-value reason, like an empty field.
						flag=false;
						string strRejString="";
						RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
						strRejMsg = strRejString+"\t"+strNull+"\r\n"+strRejMsg;
						Logger.GetInstance().Log("Error : "+e.Message,"SaveSite","UIImportFleetData");
						//Skip the row without saving since some error in  the input
						flag = true;
					}
					if (flag == true)
					{
						// These rows were added and not yet accepted, so Delete takes the row out
						// of Rows at once and the next row moves into index rtr. Stepping rtr and
						// iCount back by one makes the loop check that row next: with rows 0..4,
						// rejecting row 2 leaves rows 0..3 and the loop continues with the new row
						// 2.
						fileDataSet.Tables["Import"].Rows[rtr].Delete();
						rtr--;
						iCount--;
						rtrCnt1++;
						break;
					}
				}
				// One step per data row scanned, whether kept or rejected.
				m_prgbrImport.PerformStep();
				rtr++;
			}	
			//Accept all changes made in the table
			fileDataSet.Tables["Import"].AcceptChanges();
			//Create a new BOUtilities class cal the function for saving
			BOUtilities bUtilities = new BOUtilities();
			// AcceptChanges runs first so the table handed over holds only the kept rows;
			// BOUtilities.SaveSite receives the rejection text and count by reference and may add
			// to both.
			bUtilities.SaveSite(ref fileDataSet, m_arFields, ref strRejMsg, ref rtrCnt1);
			//Write the detailed error log into a file
			WriteRejectedData(strRejMsg,lFile);
			// Example: 10 data rows, 2 rejected here and 1 more counted by BOUtilities give total
			// 10, processed 7, rejected 3.
			iIncr = iLastRow-rtrCnt1;
			iArrRecords[0,0] = iLastRow;
			iArrRecords[0,1] = iIncr;
			iArrRecords[0,2] = rtrCnt1;
		}
		#endregion
		#region Save Vehicle To Db
		//Function to save all files of vehicle to db
		public void SaveVehicle(string imFile, string []m_arFields, DataSet  fileDataSet, int m_NoofRows, string lFile,ref int [,] iArrRecords)
		{
			
			// Uses the same row scan as SaveSite with vehicle rules: KF_VEH_REG_NO must be
			// non-empty, KF_SITE_NAME must name a site that CheckSite finds and is replaced by its
			// code, and KF_TRANSPORT_TYPE_CODE becomes 1 for the Goods text, 2 for the Passenger
			// text and 3 for anything else, empty included. Counts land in row 1 of iArrRecords.
			string strRejMsg = "";		
			m_prgbrImport.Value = 0;	
			int iLastRow=0,iRej=0,iIncr=0;
			string strNull=ResourceHandler.GetValue("UtilityImport.Null", Globals.GetInstance().Culture);
			int rtr = 1;
			bool flag = false;
			int iCount=fileDataSet.Tables["Import"].Rows.Count;
			iLastRow = iCount - 1; 
			//rtr-->Rows, rtrCnt-->Columns
			while (rtr < iCount)			 
			{
				// flag is reset once per row here, before its field scan.
				flag = false;
				for(int  rtrCnt = 0; rtrCnt<m_NoofRows; rtrCnt++)
				{
					
					int site_code=0;
					try
					{
						string strRejString="";
						switch(m_arFields[rtrCnt])
						{
							
							case "KF_VEH_REG_NO":
								//Check whether the value is not null  if true goto the next loop otherwise reject the file
								if ((fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] != null) &&
									(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString() != "")) 
								{					
								}
								else
								{
									RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
									strRejMsg = strRejString+"\t"+strNull+"\r\n"+strRejMsg;
									flag = true;
								}
								break;

							case "KF_SITE_NAME":	//data is a foreign key 
                                if (fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] == null ||
									fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString()=="")
								{
									RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
									strRejMsg = strRejString+"\t"+strNull+"\r\n"+strRejMsg;
									flag = true;

								}
								else
								{
									site_code = 0;
									string strSiteName=(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString());
									
									BOUtilities bUtilities = new BOUtilities();
									// CheckSite returns 0 for a name it cannot match; any other
									// value is taken as the site code and written into the cell,
									// so that column carries codes from here on.
									site_code = bUtilities.CheckSite(strSiteName);
									if (site_code == 0)
									{
										//If false, Site doesn't exist and we need to reject
										RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
										strRejMsg = strRejString+"\t"+ResourceHandler.GetValue("UtilityImport.SiteNotExist", Globals.GetInstance().Culture)+"\r\n"+strRejMsg;
										flag = true;
									}
									else
									{
										//Site id found, replace with site key 
										fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] = site_code;
									}
								}
								break;

							case "KF_TRANSPORT_TYPE_CODE":	
                                if(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString()==ResourceHandler.GetValue("UtilityImport.Goods", Globals.GetInstance().Culture))
								{	
									fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] = 1;	
								}
								else
								{
									if(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString()==ResourceHandler.GetValue("UtilityImport.Passenger", Globals.GetInstance().Culture))
									{
										fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] = 2;
									}
									else
									{
										fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] = 3;
									}
								}
								break;
							default:
								break;

						}
					}
					catch(Exception e)
					{
						flag=false;
						string strRejString="";
						RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
						strRejMsg = strRejString+"\t"+strNull+"\r\n"+strRejMsg;
						Logger.GetInstance().Log("Error : "+e.Message,"SaveVehicle","UIImportFleetData");
						//Skip the row without saving since some error in  the input
						flag = true;
					}
					if (flag == true)
					{
                        fileDataSet.Tables["Import"].Rows[rtr].Delete();
						rtr--;
						iCount--;
						iRej++;
						break;
					}
				}
				m_prgbrImport.PerformStep();
				rtr++;
			}
			//change in array
			rtr=0;
			// The field name changes to KF_SITE_CODE to match the codes now in that column; the
			// list must contain KF_SITE_NAME, since this search stops only when it finds it. The
			// array renamed is the one ReadFile built for this call.
			while(m_arFields[rtr]!="KF_SITE_NAME")
				rtr++;
			m_arFields[rtr] = "KF_SITE_CODE";
			fileDataSet.Tables["Import"].AcceptChanges();
			int cols=fileDataSet.Tables["Import"].Rows.Count;
			BOUtilities bt=new BOUtilities();
			// BOUtilities.SaveVehicle receives the renamed field list and may add to iRej before
			// the counts below are set.
			bt.SaveVehicle(ref fileDataSet, m_arFields, ref strRejMsg, ref iRej);
			WriteRejectedData(strRejMsg,lFile);
			// Vehicle results fill row 1 of the result array in the same total, processed,
			// rejected order as sites.
			iIncr = iLastRow-iRej;
			iArrRecords[1,0] = iLastRow;
			iArrRecords[1,1] = iIncr;
			iArrRecords[1,2] = iRej;
		}
		#endregion
		#region Save Driver To Db
		//Function to save all records in an array
		public void SaveDriver(string imFile, string []m_arFields, DataSet  fileDataSet, int m_NoofRows, string lFile,ref int [,] iArrRecords)
		{

			// Driver rows must have a site name that resolves to a site code, a non-empty
			// KF_FOR_NM and KF_SUR_NM, and either an empty KF_VEH_REG_NO or one that
			// GetVehicleCode resolves to a vehicle code. KF_TRANSPORT_TYPE is mapped to numbers.
			// Kept rows go to BOUtilities.SaveDriver, and the counts land in row 2 of iArrRecords.
			string strRejMsg = "";
			
			m_prgbrImport.Value = 0;
			string strNull=ResourceHandler.GetValue("UtilityImport.Null", Globals.GetInstance().Culture);
			int rtr = 1;
		    bool flag;
			int iLastRow=0,iRej=0,iIncr=0;
			int iCount=fileDataSet.Tables["Import"].Rows.Count;
			iLastRow = iCount - 1; 
			//rtr-->Rows, rtrCnt-->Columns
			//rtr --> Rows.By storing count of the rows in variable.
			while (rtr < iCount)			
			{	
				for(int  rtrCnt = 0; rtrCnt<m_NoofRows; rtrCnt++)
				{
					 
					try
					{
						// Unlike SaveVehicle, flag is reset before each field; this still rejects
						// the row because the loop breaks as soon as a field sets it.
						flag = false;
						string strRejString="";
						switch(m_arFields[rtrCnt])
						{

							case "KF_SITE_NAME":	//data is a foreign key 
								if (fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] == null ||
									fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString()=="")
								{
									//If the field is other than mandatory field and password, Reject this record and continue with next record
									RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
									strRejMsg = strRejString+"\t"+strNull+"\r\n"+strRejMsg;
									flag = true;

								}
								else
								{
									int site_code = 0;
									string strSiteName=(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString());

									//Check whether the value is not null, then check whether the Site record found, if found change the value to Site_Code, else reject (skip this reccord)
									BOUtilities bUtilities = new BOUtilities();
									site_code = bUtilities.CheckSite(strSiteName);
									if (site_code == 0)
									{
										RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
										strRejMsg = strRejString+"\t"+ResourceHandler.GetValue("UtilityImport.SiteNotExist", Globals.GetInstance().Culture)+"\r\n"+strRejMsg;
										flag = true;
									}
									else
									{
										fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] = site_code;
									}
								}
								break;

							// The three tests run one after another on the current cell text: the
							// Goods text becomes 1, the Passenger text becomes 2, the Others text
							// or an empty cell becomes 3, and any other text is left as it is.
							case "KF_TRANSPORT_TYPE":	//data is a foreign key 
								if(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString()==ResourceHandler.GetValue("UtilityImport.Goods", Globals.GetInstance().Culture))
								{	
									fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] = 1;
								}							
								if(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString()==ResourceHandler.GetValue("UtilityImport.Passenger", Globals.GetInstance().Culture))
								{	
									fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] = 2;
								}
								if(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString()==ResourceHandler.GetValue("UtilityImport.Others", Globals.GetInstance().Culture) || 
									fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString()=="")
								{
									fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] = 3;
								}
								break;

							case "KF_FOR_NM":	
								if ((fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] == null) || 
									(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString()==""))
								{
									RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
									strRejMsg = strRejString+"\t"+strNull+"\r\n"+strRejMsg;
									flag = true;
								}
								break;

							case "KF_SUR_NM":	
								if ((fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] == null) || 
									(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString()=="") )
								{
									RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
									strRejMsg = strRejString+"\t"+strNull+"\r\n"+strRejMsg;
									flag = true;
								}
								break;

							// A vehicle number is optional for a driver: an empty cell skips the
							// lookup, while a non-empty one must match a vehicle or the row is
							// rejected with the VehicleNotExist reason.
							case "KF_VEH_REG_NO":	
								if(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] == null || 
									fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString()=="")
								{
									fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] = null;

								}
								else
								{
									int iVehicleCode = 0;
									string strVehRegNum=(fileDataSet.Tables["Import"].Rows[rtr][rtrCnt].ToString());
									
									BOUtilities bUtilities = new BOUtilities();
									// GetVehicleCode returning 0 counts as no match; any other
									// value replaces the registration number in the cell.
									iVehicleCode = bUtilities.GetVehicleCode(strVehRegNum);
									if (iVehicleCode == 0)
									{
										RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
										strRejMsg = strRejString+"\t"+ResourceHandler.GetValue("UtilityImport.VehicleNotExist", Globals.GetInstance().Culture)+"\r\n"+strRejMsg;
										flag = true;
									}
									else
									{
										fileDataSet.Tables["Import"].Rows[rtr][rtrCnt] = iVehicleCode;
									}
								}
								break;

							default:
								break;
						}
					}
					
					catch(Exception e)
					{
						flag=false;
						string strRejString="";
						RejectedRecord(rtr,m_arFields,ref strRejString,fileDataSet);
						strRejMsg = strRejString+"\t"+strNull+"\r\n"+strRejMsg;
						Logger.GetInstance().Log("Error : "+e.Message,"SaveDriver","UIImportFleetData");
						//Skip the row without saving since some error in  the input
						flag = true;
					}
					if (flag == true)
					{
						fileDataSet.Tables["Import"].Rows[rtr].Delete();
						rtr--;
						iCount--;
						iRej++;
						break;
					}
				}
				m_prgbrImport.PerformStep();
				rtr++;
			}
			
			// Renames the two looked-up fields to KF_SITE_CODE and KF_VEH_CODE to match the codes
			// written into them; only the first Columns.Count names are checked, since the array
			// can hold more names than the table has columns.
			rtr=0;
			while(rtr<fileDataSet.Tables["Import"].Columns.Count)
			{
				switch(m_arFields[rtr])
				{
					case "KF_SITE_NAME":
						m_arFields[rtr] = "KF_SITE_CODE";
						break;

					case "KF_VEH_REG_NO":
						m_arFields[rtr] = "KF_VEH_CODE";
						break;

				}
				rtr++;
			}
			
			//Accept all changes made in the table
			fileDataSet.Tables["Import"].AcceptChanges();
			
			//Create a new BOUtilities class cal the function for saving
			BOUtilities boUtilities = new BOUtilities();
			// The save sees the renamed field list and can add to iRej before the counts below are
			// set.
			int value = boUtilities.SaveDriver(ref fileDataSet, m_arFields, ref strRejMsg, ref iRej);

			//Write the detailed error log into a file
			WriteRejectedData(strRejMsg,lFile);
			// Driver results fill row 2 of the result array; 5 data rows with 1 rejected give 5, 4
			// and 1.
			iIncr = iLastRow-iRej;
			iArrRecords[2,0] = iLastRow;
			iArrRecords[2,1] = iIncr;
			iArrRecords[2,2] = iRej;
		}
		#endregion
		#region Save Rejected Records to file
		//Function to save any rejects to the file
		public void WriteRejectedData(string m_errMsg,String lFile)
		{
			// Writes the rejection text to the Import folder under the registry install path as
			// lFile, replacing any earlier file of that name; with no rejections the file holds
			// only a line break. A failure shows the file name with the FileOpen text and logs the
			// error, leaving the import counts unchanged.
			string strTISIniPath = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
			strTISIniPath+="\\Import";
			string strLocation = strTISIniPath+"\\"+lFile;						
			try
			{
				//Create a stream writer to write the contents of the file directly and close it
				//Don't use append or anything else just create, otherwise it may create files with the same name instead of overwriting
				FileStream fs = new FileStream(""+strLocation+"", FileMode.Create, FileAccess.Write);
				StreamWriter sw = new StreamWriter(fs);
				// Rejection lines already end in CRLF, so the WriteLine below adds one more line
				// break at the end.
				sw.Write(m_errMsg);
				//Enter into a new line
				sw.WriteLine();
				sw.Close();
			}
			catch(Exception ex)
			{
				string errMsg;
				errMsg = lFile + ' ' + ResourceHandler.GetValue("UtilityImport.FileOpen", Globals.GetInstance().Culture);
				MessageBox.Show(errMsg,
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ex.Message,"writeRejectedData","UIImportFleetData");
			}
			
		}
		#endregion
		#region Function "RejectedRecord"
		//Function to create rejected records to a file
		public void RejectedRecord(int m_countRow, string []m_arFields, ref string m_rejrc,DataSet fileDataSet)
		{
			//retrieve the field seperator from the class
			string m_fldSep = Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
			//Check the columns in particular row in data set
			for(int m_countCol = 0; m_countCol<fileDataSet.Tables[0].Columns.Count; m_countCol++)
			{
				// Appends the row's cell values to m_rejrc, joined by the separator with none
				// after the last; callers pass an empty string, so the result is just this row.
				// Cells read here already hold any codes written by earlier field checks of the
				// same row, and table 0 is "Import", the only table in the DataSet.
				String tmpVar = fileDataSet.Tables[0].Rows[m_countRow][m_countCol].ToString();
				// A separator setting equal to the localized Tab text becomes a real tab, so cells
				// "A" and "5" give "A\t5".
				if (m_fldSep == ResourceHandler.GetValue("UtilityImport.Tab", Globals.GetInstance().Culture))
				{
					m_fldSep = "\t";
				}
				if (m_countCol != fileDataSet.Tables[0].Columns.Count-1)
				{
					m_rejrc = m_rejrc + tmpVar + m_fldSep; 
				}
				else
				{
					m_rejrc = m_rejrc + tmpVar;
				}
			}
		}
		#endregion
		#region Function "SetToolTip"
		//Function for setting tool tip
		private void SetToolTip()
		{
			
			try
			{
				// Each call is logged; tips are applied only when the Hint setting is true. Any
				// error, such as a Hint value Convert.ToBoolean cannot read, shows a general error
				// message and is logged.
				Logger.GetInstance().Log("Setting the tool tip for the various buttons","SetToolTip","UIImportFleetData");

				bool blnhint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if(blnhint)
				{
					//*****************************************Command Buttons*************************************************************
					m_impToolTip.AutoPopDelay = 5000;
					// Delays are in milliseconds: a tip appears 200 ms after hovering, reappears
					// after 500 ms when moving between controls and stays 5000 ms; ShowAlways
					// shows tips even when the form is not active.
					m_impToolTip.InitialDelay = 200;
					m_impToolTip.ReshowDelay = 500;
					m_impToolTip.ShowAlways = true;

					m_impToolTip.SetToolTip(m_cmdCancel, 
						ResourceHandler.GetValue("Setting.CancelToolTip", Globals.GetInstance().Culture));

					m_impToolTip.SetToolTip(m_cmdImport,
						ResourceHandler.GetValue("UtilityImport.cmdImportToolTip", Globals.GetInstance().Culture));		
				}
				
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError", Globals.GetInstance().Culture), 
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), 
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+ex.Message,"SetToolTip","UIImportFleetData");

			}
		}
		#endregion
		#region InitializeComponents
		/// <summary>
		/// Sets a 292×266 client size and the form name, and wires the Load handler below.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// UIImportFleetData
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "UIImportFleetData";
			this.Load += new System.EventHandler(this.UIImportFleetData_Load);
		}
		#endregion
		#region Event UIImportFleetData_Load
		private void UIImportFleetData_Load(object sender, System.EventArgs e)
		{
		}
		#endregion

	}//End Of Form Class
}
