/*
 * Builds a page for exporting fleet master data: driver, vehicle and site records are written to
 * delimited text files. The page's controls are hosted in panels owned by the main window. The
 * constructor creates and styles the controls from the shared Globals fonts and localized resource
 * strings, and AttachToContentPanel then moves them into the caller's content, navigation and
 * country panels. The Export handler checks the selection and the folder, fetches each selected
 * dataset through BOUtilities and writes a localized header line. It then hands the dataset and an
 * open writer to WriteToFile, which writes the rows, rewrites some coded columns, moves the
 * progress bar and closes the writer. Cancel, the check boxes and the folder button only reset or
 * change the inputs that Export reads later.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// A Form subclass used as a container of controls. Its group boxes, path controls, progress
	/// bar and buttons are reparented into host panels rather than shown inside the form itself.
	/// </summary>
	public class UIExportFleetData : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox m_grpbxExportDtOptions;
		private System.Windows.Forms.GroupBox m_grpbxExportFileNames;
		private System.Windows.Forms.CheckBox m_chkDriverExp;
		private System.Windows.Forms.CheckBox m_chkSiteExp;
		private System.Windows.Forms.CheckBox m_chkVehicleExp;
		private System.Windows.Forms.Label m_lblDriverFileName;
		private System.Windows.Forms.Label m_lblVehicleFilename;
		private System.Windows.Forms.Label m_lblSiteFileName;
		private System.Windows.Forms.Label m_lblDriverCSV;
		private System.Windows.Forms.Label m_lblVehicleCSV;
		private System.Windows.Forms.Label m_lblSiteCSV;
		private System.Windows.Forms.Label m_lblFolderPath;
		private System.Windows.Forms.TextBox m_txtFilePath;
		private System.Windows.Forms.Button m_cmdFolderPath;
		private System.Windows.Forms.ProgressBar m_prgbrExport;
		internal System.Windows.Forms.Button m_cmdExport;
		internal System.Windows.Forms.Button m_cmdCancel;
		/// <summary>
		/// Panels created and filled by the constructor. AttachToContentPanel later moves the same
		/// controls into the host panels it is given.
		/// </summary>
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		private System.Windows.Forms.Panel panelContent;
		/// <summary>
		/// Created eagerly. The folder button handler recreates it if it is ever null, and reuses
		/// it so a previously chosen DirectoryPath is kept between clicks.
		/// </summary>
		private FolderBrowser m_FolderBrowser=new FolderBrowser();
		private ToolTip m_expToolTip = new ToolTip();
		/// <summary>
		/// Set only while the modal folder dialog is open, so a second click during that time does
		/// not open another dialog.
		/// </summary>
		private bool m_bFolderBrowserOpen=false;
		/// <summary>
		/// Host window and panels captured by AttachToContentPanel. They stay null until that
		/// method has run.
		/// </summary>
		private MainWindow m_AppWindow = null;
		private Panel m_PanelContent=null;
		private Panel m_PanelContentNavigation=null;
		private Panel m_PanelCountryIdentifier=null;
		/// <summary>
		//	Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Builds and styles every control, then places them first on this form and then in the
		/// internal panels. Each Add to a new parent removes the control from its old one, so the
		/// final parent of each control is the last container it was added to. Fonts, colours and
		/// texts are read from Globals and ResourceHandler, so those must be initialised before
		/// construction.
		/// </summary>
		public UIExportFleetData(MainWindow inAppWindow,ref System.Windows.Forms.Panel inpnlContent,ref System.Windows.Forms.Panel inpnlContentNavBar,ref System.Windows.Forms.Panel inpnlCountryIdentifier)
		{
			this.m_grpbxExportDtOptions = new System.Windows.Forms.GroupBox();
			this.m_grpbxExportFileNames = new System.Windows.Forms.GroupBox();			
			this.m_chkDriverExp = new System.Windows.Forms.CheckBox();
			this.m_chkSiteExp = new System.Windows.Forms.CheckBox();
			this.m_chkVehicleExp = new System.Windows.Forms.CheckBox();
			this.m_lblDriverFileName = new System.Windows.Forms.Label();
			this.m_lblVehicleFilename = new System.Windows.Forms.Label();
			this.m_lblSiteFileName = new System.Windows.Forms.Label();
			this.m_lblDriverCSV = new System.Windows.Forms.Label();
			this.m_lblVehicleCSV = new System.Windows.Forms.Label();
			this.m_lblSiteCSV = new System.Windows.Forms.Label();
			this.m_lblFolderPath = new System.Windows.Forms.Label();
			this.m_txtFilePath = new System.Windows.Forms.TextBox();
			this.m_cmdFolderPath = new System.Windows.Forms.Button();
			this.m_prgbrExport = new System.Windows.Forms.ProgressBar();
			this.panelContent = new Panel();
			this.panelContentNavBar = new Panel();
			this.panelCountryIdentifier = new Panel();

			// Layout is suspended while children are added and sized, and resumed further down
			// once the form's own controls are in place.
			this.m_grpbxExportDtOptions.SuspendLayout();
			this.m_grpbxExportFileNames.SuspendLayout();
			this.SuspendLayout();			

			this.m_cmdExport = new System.Windows.Forms.Button();
			this.m_cmdCancel = new System.Windows.Forms.Button();
			
			//
			//Group control for the Export Options
			//
			this.m_grpbxExportDtOptions.Controls.Add(this.m_chkVehicleExp);
			this.m_grpbxExportDtOptions.Controls.Add(this.m_chkSiteExp);
			this.m_grpbxExportDtOptions.Controls.Add(this.m_chkDriverExp);
			this.m_grpbxExportDtOptions.Location=new System.Drawing.Point(8,11);
			// The font size setting is converted to a float point size. A missing or non-numeric
			// entry makes construction throw here.
			this.m_grpbxExportDtOptions.Font=new Font((String)Globals.GetInstance().FontName["Content"],Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.m_grpbxExportDtOptions.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			this.m_grpbxExportDtOptions.Text=ResourceHandler.GetValue("UtilityExport.ExportDataOption",Globals.GetInstance().Culture);
			this.m_grpbxExportDtOptions.Size=new System.Drawing.Size(535,110);						
			this.m_grpbxExportDtOptions.TabIndex=0;
			this.m_grpbxExportDtOptions.TabStop=false;
			//
			//Group controls for the File Names
			//
			this.m_grpbxExportFileNames.Controls.Add(this.m_lblSiteCSV);
			this.m_grpbxExportFileNames.Controls.Add(this.m_lblVehicleCSV);
			this.m_grpbxExportFileNames.Controls.Add(this.m_lblDriverCSV);
			this.m_grpbxExportFileNames.Controls.Add(this.m_lblSiteFileName);			
			this.m_grpbxExportFileNames.Controls.Add(this.m_lblVehicleFilename);
			this.m_grpbxExportFileNames.Controls.Add(this.m_lblDriverFileName);
			this.m_grpbxExportFileNames.Location=new System.Drawing.Point(8,184);
			this.m_grpbxExportFileNames.Font=new Font((String)Globals.GetInstance().FontName["Content"],Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.m_grpbxExportFileNames.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			this.m_grpbxExportFileNames.Text=ResourceHandler.GetValue("UtilityExport.ExportFileName",Globals.GetInstance().Culture);
			this.m_grpbxExportFileNames.Size=new System.Drawing.Size(535,110);
			this.m_grpbxExportFileNames.TabIndex=0;	
			this.m_grpbxExportFileNames.TabStop=false;
			//
			//check box for the Driver Export Option
			//
			this.m_chkDriverExp.Checked=true;			
			this.m_chkDriverExp.Location=new System.Drawing.Point(16,16);
			this.m_chkDriverExp.Size=new System.Drawing.Size(200,24);			
			this.m_chkDriverExp.Name="m_chkDriverExp";
			this.m_chkDriverExp.TabIndex=1;
			this.m_chkDriverExp.Text=ResourceHandler.GetValue("UtilityExport.Driver",Globals.GetInstance().Culture);			
			// Each check box handler only clears the progress bar, so a finished export's full bar
			// does not linger after the selection changes.
			this.m_chkDriverExp.CheckStateChanged+=new EventHandler(m_chkDriverExp_CheckStateChanged);
			//
			//check box for the Site Export Option
			//
			this.m_chkSiteExp.Checked=true;
			this.m_chkSiteExp.Location=new System.Drawing.Point(16,64);
			this.m_chkSiteExp.Size=new System.Drawing.Size(200,24);			
			this.m_chkSiteExp.Name="m_chkSiteExp";
			this.m_chkSiteExp.TabIndex=3;
			this.m_chkSiteExp.Text=ResourceHandler.GetValue("UtilityExport.Site",Globals.GetInstance().Culture);			
			this.m_chkSiteExp.CheckStateChanged+=new EventHandler(m_chkSiteExp_CheckStateChanged);
			//
			//check box for the Vehicle Export Option
			//
			this.m_chkVehicleExp.Checked=true;
			this.m_chkVehicleExp.Location=new System.Drawing.Point(16,40);
			this.m_chkVehicleExp.Size=new System.Drawing.Size(200,24);			
			this.m_chkVehicleExp.Name="m_chkVehicleExp";
			this.m_chkVehicleExp.TabIndex=2;
			this.m_chkVehicleExp.Text=ResourceHandler.GetValue("UtilityExport.Vehicle",Globals.GetInstance().Culture);			
			this.m_chkVehicleExp.CheckStateChanged+=new EventHandler(m_chkVehicleExp_CheckStateChanged);
			//
			// Label for the driver file name
			//
			this.m_lblDriverFileName.Location=new System.Drawing.Point(16,24);
			this.m_lblDriverFileName.Size=new System.Drawing.Size(190,15);
			this.m_lblDriverFileName.Name="m_lblDriverFileName";
			this.m_lblDriverFileName.Font=new Font((String)Globals.GetInstance().FontName["Content"],Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.m_lblDriverFileName.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			this.m_lblDriverFileName.Text=ResourceHandler.GetValue("UtilityExport.DriverFileName",Globals.GetInstance().Culture);
			//
			// Label for the vehicle file name
			//
			this.m_lblVehicleFilename.Location=new System.Drawing.Point(16,48);
			this.m_lblVehicleFilename.Size=new System.Drawing.Size(190,20);
			this.m_lblVehicleFilename.Name="m_lblVehicleFilename";
			this.m_lblVehicleFilename.Font=new Font((String)Globals.GetInstance().FontName["Content"],Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.m_lblVehicleFilename.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			this.m_lblVehicleFilename.Text=ResourceHandler.GetValue("UtilityExport.VehicleFileName",Globals.GetInstance().Culture);		
			//
			//Label for the site file name
			//
			this.m_lblSiteFileName.Location=new System.Drawing.Point(16,72);
			this.m_lblSiteFileName.Size=new System.Drawing.Size(190,15);
			this.m_lblSiteFileName.Name="m_lblSiteFileName";
			this.m_lblSiteFileName.Font=new Font((String)Globals.GetInstance().FontName["Content"],Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.m_lblSiteFileName.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			this.m_lblSiteFileName.Text=ResourceHandler.GetValue("UtilityExport.SiteFileName",Globals.GetInstance().Culture);		
			//
			// label control for a CSV format of driver
			//
			this.m_lblDriverCSV.Location=new System.Drawing.Point(328,24);			
			this.m_lblDriverCSV.Name="m_lblDriverCSV";
			this.m_lblDriverCSV.Font=new Font((String)Globals.GetInstance().FontName["Content"],Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.m_lblDriverCSV.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			this.m_lblDriverCSV.Text=ResourceHandler.GetValue("UtilityExport.DriverTxt",Globals.GetInstance().Culture);
			//
			// label control for a CSV format of vehicle
			//
			this.m_lblVehicleCSV.Location=new System.Drawing.Point(328,48);			
			this.m_lblVehicleCSV.Name="m_lblVehicleCSV";
			this.m_lblVehicleCSV.Font=new Font((String)Globals.GetInstance().FontName["Content"],Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.m_lblVehicleCSV.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			this.m_lblVehicleCSV.Text=ResourceHandler.GetValue("UtilityExport.VehicleTxt",Globals.GetInstance().Culture);
			this.m_lblVehicleCSV.Size=new System.Drawing.Size(145,16);
			//
			// label control for a CSV format of site
			//
			this.m_lblSiteCSV.Location=new System.Drawing.Point(328,72);			
			this.m_lblSiteCSV.Name="m_lblSiteCSV";
			this.m_lblSiteCSV.Font=new Font((String)Globals.GetInstance().FontName["Content"],Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.m_lblSiteCSV.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			this.m_lblSiteCSV.Text=ResourceHandler.GetValue("UtilityExport.SiteTxt",Globals.GetInstance().Culture);
			//
			// label control for the folder path
			//
			this.m_lblFolderPath.Location=new System.Drawing.Point(6,144);			
			this.m_lblFolderPath.Name="m_lblFolderPath";
			this.m_lblFolderPath.Font=new Font((String)Globals.GetInstance().FontName["Content"],Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.m_lblFolderPath.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			this.m_lblFolderPath.Text=ResourceHandler.GetValue("UtilityExport.FolderPath",Globals.GetInstance().Culture);
			this.m_lblFolderPath.Size=new System.Drawing.Size(124,16);
			//
			// textbox control for the file path
			//
			this.m_txtFilePath.Location=new System.Drawing.Point(140,144);			
			this.m_txtFilePath.Name="m_FilePath";
			this.m_txtFilePath.Size=new System.Drawing.Size(398,20);
			this.m_txtFilePath.TabIndex=4;
			// The default folder comes from the DirMasterDataExport setting. When that is empty,
			// it falls back to the TISOffice_HOME registry value under the local machine key with
			// "\Export" appended. Cancel repeats the same rule.
			string sDirWeb=System.Convert.ToString(Globals.GetInstance().Settings["DirMasterDataExport"]);
			if(sDirWeb=="" || sDirWeb== System.Convert.ToString(System.DBNull.Value))			
				this.m_txtFilePath.Text=RegistryHandler.ReadValueLM("TISOffice_HOME","SOFTWARE\\QUARIREX\\TISOffice\\Common")+ '\\'+@"Export";
			else			
				this.m_txtFilePath.Text=sDirWeb;

			//
			//Folder Export the file(s)
			//
			this.m_cmdFolderPath.Location=new System.Drawing.Point(546,136);
			this.m_cmdFolderPath.Name="m_btFolderPath";
			this.m_cmdFolderPath.Size=new System.Drawing.Size(32,32);
			this.m_cmdFolderPath.TabIndex=5;
			// The icon file name is appended directly to GetIconLocation's result with no
			// separator added here, so that path must already end with one.
			this.m_cmdFolderPath.Image=new System.Drawing.Bitmap(inAppWindow.GetIconLocation()+@"FOLDER.ICO");			
			this.m_cmdFolderPath.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			this.m_cmdFolderPath.Click+=new EventHandler(m_cmdFolderPath_Click);
			
			this.m_prgbrExport.Location=new System.Drawing.Point(8,312);
			this.m_prgbrExport.Name="m_prgbrExport";
			this.m_prgbrExport.Size=new System.Drawing.Size(475,23);			

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ClientSize=new System.Drawing.Size(472,358);
			//
			//	Adding the Data export pages
			//
			this.Controls.Add(this.m_cmdFolderPath);
			this.Controls.Add(this.m_txtFilePath);
			this.Controls.Add(this.m_lblFolderPath);
			// The group boxes are added to this form here, and then moved into panelContent below
			// by the later Add calls.
			this.Controls.Add(this.m_grpbxExportDtOptions);
			this.Controls.Add(this.m_grpbxExportFileNames);			
			this.Controls.Add(this.m_prgbrExport);			
			this.Name="UIExport";
			this.m_grpbxExportDtOptions.ResumeLayout(false);
			this.m_grpbxExportFileNames.ResumeLayout(false);
			
			// Layout resumes without forcing an immediate relayout. The controls are placed in
			// other panels afterwards anyway.
			this.ResumeLayout(false);
			//
			//Panel for the Content
			//
			this.panelContentNavBar.BackColor=System.Drawing.Color.FromArgb(51,102,153);
			this.panelContentNavBar.Controls.Add(this.m_cmdExport);
			this.panelContentNavBar.Controls.Add(this.m_cmdCancel);			
			this.panelContentNavBar.Location=new System.Drawing.Point(144,90);			
			this.panelContentNavBar.Name="panelContentNavBar";
			this.panelContentNavBar.Size=new System.Drawing.Size(666,54);
			this.panelContentNavBar.Font=new Font((String)Globals.GetInstance().FontName["ContentNavBar"],Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.panelContentNavBar.ForeColor=(Color)Globals.GetInstance().FontColour["ContentNavBar"];

			this.panelContent.AutoScroll=true;
			this.panelContent.BackColor=System.Drawing.Color.FromArgb(214,211,206);
			// Adding the group boxes here takes them out of this form's Controls, because a
			// control has only one parent.
			this.panelContent.Controls.Add(this.m_grpbxExportDtOptions);
			this.panelContent.Controls.Add(this.m_grpbxExportFileNames);
			this.panelContent.Location=new System.Drawing.Point(145,146);
			this.panelContent.Name="panelContent";
			this.panelContent.Size=new System.Drawing.Size(880,580);
			this.panelContent.Font=new Font((String)Globals.GetInstance().FontName["Content"],Convert.ToSingle(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.panelContent.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			//
			// m_cmdCancel
			//
			this.m_cmdCancel.BackColor=System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdCancel.Font=new Font((String)Globals.GetInstance().FontName["ContentNavBar"],Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.m_cmdCancel.ForeColor=(Color)Globals.GetInstance().FontColour["ContentNavBar"];
			this.m_cmdCancel.Image=new System.Drawing.Bitmap(inAppWindow.GetIconLocation()+@"Cancel.Ico");
			this.m_cmdCancel.ImageAlign=System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdCancel.Location=new System.Drawing.Point(80,9);			
			this.m_cmdCancel.Name="m_cmdCancel";
			this.m_cmdCancel.Size=new System.Drawing.Size(68,40);
			this.m_cmdCancel.TabIndex=5;
			this.m_cmdCancel.Text=ResourceHandler.GetValue("Setting.Cancel",Globals.GetInstance().Culture);
			this.m_cmdCancel.TextAlign=System.Drawing.ContentAlignment.BottomCenter;			
			this.m_cmdCancel.Click+=new EventHandler(m_cmdCancel_Click);

			//
			// m_cmdExport
			//
			this.m_cmdExport.BackColor=System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdExport.Font=new Font((String)Globals.GetInstance().FontName["ContentNavBar"],Convert.ToSingle(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
			this.m_cmdExport.ForeColor=(Color)Globals.GetInstance().FontColour["ContentNavBar"];
			this.m_cmdExport.Image=new System.Drawing.Bitmap(inAppWindow.GetIconLocation()+@"OK.ico");
			this.m_cmdExport.ImageAlign=System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdExport.Location=new System.Drawing.Point(8,9);			
			this.m_cmdExport.Name="m_cmdExport";
			this.m_cmdExport.Size=new System.Drawing.Size(68,40);
			this.m_cmdExport.TabIndex=6;
			this.m_cmdExport.Text=ResourceHandler.GetValue("UtilityExport.Export",Globals.GetInstance().Culture);
			this.m_cmdExport.TextAlign=System.Drawing.ContentAlignment.BottomCenter;			
			this.m_cmdExport.Click+=new EventHandler(m_cmdExport_Click);

			//
			//	Adding content panel to the main panel
			//
			this.panelContentNavBar.SuspendLayout();
			// The buttons were already added above. Clearing and re-adding them fixes their order
			// as Export then Cancel.
			this.panelContentNavBar.Controls.Clear();
			this.panelContentNavBar.Controls.AddRange(new Control[] {
																		this.m_cmdExport,
																		this.m_cmdCancel});
			this.panelContentNavBar.ResumeLayout();
		}

		/// <summary>
		///		Attach Export Page to Content panel	
		/// </summary>
		/// <param name="inAppWindow"></param>
		/// <param name="inPanelContent"></param>
		/// <param name="inPanelContentNavigation"></param>
		/// <param name="inPanelCountryIdentifier"></param>
		public void AttachToContentPanel(MainWindow inAppWindow,ref System.Windows.Forms.Panel inPanelContent,ref System.Windows.Forms.Panel inPanelContentNavigation,ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			// The host references are stored but are not read again by the methods shown here.
			m_AppWindow=inAppWindow;
			m_PanelContent=inPanelContent;
			m_PanelContentNavigation=inPanelContentNavigation;
			m_PanelCountryIdentifier=inPanelCountryIdentifier;

			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(this.m_grpbxExportDtOptions);
			inPanelContent.Controls.Add(this.m_grpbxExportFileNames);
			// The path text box, its label, the folder button and the progress bar are moved
			// straight into the host panel, next to the two group boxes.
			inPanelContent.Controls.Add(this.m_txtFilePath );
			inPanelContent.Controls.Add(this.m_lblFolderPath );
			inPanelContent.Controls.Add(this.m_cmdFolderPath );
			inPanelContent.Controls.Add(this.m_prgbrExport);
			
			inPanelContent.ResumeLayout();
			

			inPanelContentNavigation.SuspendLayout();
			
			inPanelContentNavigation.Controls.Clear();
			inPanelContentNavigation.Controls.Add(this.m_cmdExport);
			inPanelContentNavigation.Controls.Add(this.m_cmdCancel);
			
			inPanelContentNavigation.ResumeLayout();

			inPanelCountryIdentifier.SuspendLayout();
			// The country identifier panel is left empty while this page is active.
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();
						
			// Points the application's help context at the "UTE" topic, so help opened while this
			// page is shown uses that topic.
			Globals.GetInstance().HelpContextId=Convert.ToString(Globals.GetInstance().HelpTopics["UTE"]); 
			SetToolTip();			
		}
	
		/// <summary>
		/// Restores the page to its initial state: all three kinds checked, the default folder
		/// recomputed as in the constructor, and the progress bar at zero.
		/// </summary>
		private void m_cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Setting Checked raises CheckStateChanged only for boxes that were unchecked, and
			// those handlers also reset the bar.
			m_chkDriverExp.Checked=true;
			m_chkVehicleExp.Checked=true;
			m_chkSiteExp.Checked=true;
			string sDirMstr=System.Convert.ToString(Globals.GetInstance().Settings["DirMasterDataExport"]);
			if(sDirMstr=="" || sDirMstr== System.Convert.ToString(System.DBNull.Value))			
				this.m_txtFilePath.Text=RegistryHandler.ReadValueLM("TISOffice_HOME","SOFTWARE\\QUARIREX\\TISOffice\\Common")+ '\\'+"Export";
			else			
				this.m_txtFilePath.Text=sDirMstr;
			m_prgbrExport.Value=0;
		}

		private void m_chkSiteExp_CheckStateChanged(object sender, System.EventArgs e)
		{
			m_prgbrExport.Value=0;
		}

		private void m_chkDriverExp_CheckStateChanged(object sender, System.EventArgs e)
		{
			m_prgbrExport.Value=0;
		}

		private void m_chkVehicleExp_CheckStateChanged(object sender, System.EventArgs e)
		{
			m_prgbrExport.Value=0;
		}
		/// <summary>
		/// Exports the Driver, Vehicle and Site Export Data fies  to the folder path mentioned.
		/// Data are written in text format seperated by an user defined seperator.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_cmdExport_Click(object sender, System.EventArgs e)
		{
			m_prgbrExport.Value=0;
			char option;
			bool chkDriver,chkVehicle,chkSite;
			bool driversucess=true,vehiclesucess=true,sitesucess=true;
			string tfieldseptr=null;
			chkDriver = m_chkDriverExp.Checked ;
			chkVehicle = m_chkVehicleExp.Checked ;
			chkSite = m_chkSiteExp.Checked;
			// The FieldSeperator setting is used literally as the separator text, except that the
			// word "Tab" is turned into a tab character. A setting of ";" gives lines such as
			// "D01;Mr;...".
			tfieldseptr =System.Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]) ;
			if(tfieldseptr=="Tab")
				tfieldseptr="\t";
			String FolderPath = m_txtFilePath.Text;

			//	
			//	if None of driver, vehicle,site option is selected
			//
			if(chkDriver==false && chkVehicle == false && chkSite ==false)
			{
				MessageBox.Show(ResourceHandler.GetValue("UtilityExport.SelectExpOpt",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			//
			//if Path Specified is empty
			//
			if (FolderPath == "")
			{	//
				// display message if no folder path has been given
				//
				MessageBox.Show(ResourceHandler.GetValue("UtilityExport.SelectFilePath",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			//
			// if the folder path is specified.
			//
			if(FolderPath != "")
			{
				try 
				{
					//
					// check for existence of the folder path specified.
					//
					System.IO.DirectoryInfo dirobj = new System.IO.DirectoryInfo (FolderPath.Trim());
					if(dirobj == null || !dirobj.Exists)
					{
						//
						// folder path does not exists
						//
						MessageBox.Show(ResourceHandler.GetValue("UtilityExport.foldExist",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						m_txtFilePath.Focus();
						return;
					}
				}
				catch(Exception exp)
				{
					//
					// folder path does not exists
					//
					MessageBox.Show(ResourceHandler.GetValue("UtilityExport.SelectFilePath",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Error: "+exp.Message,"m_cmdExport_Click","UIExportFleetData.cs");
					return;
				}
			}

			#region Export options - driver
			//
			// if the export option of Driver is selected.
			//
			if(chkDriver==true)
			{
				// Each kind sits in its own try block, so a failure in one is logged and flagged
				// while the remaining kinds are still attempted.
				try 
				{
					option = 'd';
					BOUtilities boUtility = new BOUtilities();
					System.Data.DataSet ds = new System.Data.DataSet ();
					// GetDriver fills the dataset passed by ref. WriteToFile reads only its first
					// table.
					boUtility.GetDriver(ref ds);
					System.IO.FileInfo fileobj = new System.IO.FileInfo(m_txtFilePath.Text+ "\\"+ ResourceHandler.GetValue("UtilityExport.DriverTxt",Globals.GetInstance().Culture));
					// CreateText creates the file, or overwrites an existing one, in UTF-8 with
					// the localized driver file name. It throws if the file cannot be opened,
					// which the catch below records as a driver failure.
					System.IO.StreamWriter wtr = fileobj.CreateText();
					// The header labels are written in the column order WriteToFile uses by index.
					// The label at position 9 is TransportType, matching the index that
					// WriteToFile decodes for drivers.
					wtr.Write(ResourceHandler.GetValue("UtilityExport.DriverCode",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Title",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Forename",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Surname",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Maidenname",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.AssignedSiteCode",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.AssignedVehicle",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.HiringDate",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.LeavingDate",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.TransportType",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Comments",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Address1",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Address2",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Street",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.PostalCode",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.City",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.EMail",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Phone",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.NationalInsurenceNo",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Nationality",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.DateOfBirth",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.MaritalStatus",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.BirthPlace",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.NoOfChildren",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.NativeCountry",Globals.GetInstance().Culture));
					// The header line ends here, with no separator after the last label.
					wtr.WriteLine();
					// WriteToFile writes every row and closes the writer.
					WriteToFile( ref ds, ref wtr,tfieldseptr,option);
				}
				catch(Exception exp)
				{
					Logger.GetInstance().Log("Error : "+exp.Message,"m_cmdExport_Click","UIExportFleetData");
					driversucess=false;
				}
			}
			#endregion
			#region Export options - vehicle
			//
			// if the export option of Vehicle is selected.
			//
			if(chkVehicle==true)
			{
				try 
				{
					option = 'v';
					BOUtilities boUtility = new BOUtilities();
					System.Data.DataSet ds = new System.Data.DataSet();
					boUtility.GetVehicle(ref ds);
					System.IO.FileInfo fileobj = new System.IO.FileInfo(m_txtFilePath.Text+ "\\"+ ResourceHandler.GetValue("UtilityExport.VehicleTxt",Globals.GetInstance().Culture));
					System.IO.StreamWriter wtr = fileobj.CreateText();
					// The vehicle header has eleven labels. Position 9 is TransportType, which
					// WriteToFile turns from a code into localized text.
					wtr.Write(ResourceHandler.GetValue("UtilityExport.VehicleCode",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.RegisterationNo",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.RegisterationDate",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Make",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Model",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Vin",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.LastOdometerEntry",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.DateOfLastOdometerEntry",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.AssignedSiteCode",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.TransportType",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Text",Globals.GetInstance().Culture));
					wtr.WriteLine();
					WriteToFile(ref ds, ref wtr,tfieldseptr,option);
				}
				catch(Exception exp)
				{
					Logger.GetInstance().Log("Error : "+exp.Message,"m_cmdExport_Click","UIExportFleetData");
					vehiclesucess=false;
				}
			}
			#endregion
			#region Export options - site
			//
			// if the export option of Site is selected.
			//
			if(chkSite==true)
			{
				try 
				{
					option = 's';
					BOUtilities boUtility = new BOUtilities();
					System.Data.DataSet ds = new System.Data.DataSet();
					boUtility.GetSite(ref ds);
					System.IO.FileInfo fileobj = new System.IO.FileInfo(m_txtFilePath.Text+ "\\"+ ResourceHandler.GetValue("UtilityExport.SiteTxt",Globals.GetInstance().Culture));
					System.IO.StreamWriter wtr = fileobj.CreateText();
					// The site header puts WorkingDays at position 2, the column that WriteToFile
					// rewrites as a seven-character bit string.
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Reference",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Name",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.WorkingDays",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Address1",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Address2",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.PostalCode",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Location",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.EMail",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Phone",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Fax",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Contact",Globals.GetInstance().Culture));
					wtr.Write(tfieldseptr);
					wtr.Write(ResourceHandler.GetValue("UtilityExport.Comments",Globals.GetInstance().Culture));
					wtr.WriteLine();
					WriteToFile(ref ds, ref wtr,tfieldseptr,option);
				}
				catch(Exception exp)
				{
					Logger.GetInstance().Log("Error : "+exp.Message,"m_cmdExport_Click","UIExportFleetData");
					sitesucess=false;
				}
			}
			#endregion
			// At least one box is always checked here, because the guard above returned otherwise,
			// so exactly one of the two messages is shown.
			if(chkDriver==true || chkVehicle==true || chkSite==true)
			{
				if(driversucess==true && vehiclesucess==true && sitesucess==true)
				{
					MessageBox.Show(ResourceHandler.GetValue("UtilityExport.Success",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					m_prgbrExport.Value=0;
				}
				else
				{
					// The failure message starts with a general line and adds one line for each
					// selected kind whose export failed. The FileOpen hint is added last. If only
					// the vehicle export failed, the message is the general text, then errVh, then
					// the hint.
					string message=ResourceHandler.GetValue("UtilityExport.Failed",Globals.GetInstance().Culture);
					if(chkDriver ==true && driversucess ==false)
					{
						string message0=ResourceHandler.GetValue("UtilityExport.errDr",Globals.GetInstance().Culture) ;//Driver Data Export 
						message = message + "\n"+ message0;
					}
					if(chkVehicle ==true && vehiclesucess==false)
					{
						string message0= ResourceHandler.GetValue("UtilityExport.errVh",Globals.GetInstance().Culture);//Vehicle Master Data Export
						message = message + "\n"+ message0;
					}
					if(chkSite ==true && sitesucess==false)
					{
						string message0= ResourceHandler.GetValue("UtilityExport.errSt",Globals.GetInstance().Culture);//Site Master Data Export
						message = message + "\n"+ message0;
					}

					MessageBox.Show(message + "\n" + ResourceHandler.GetValue("UtilityExport.FileOpen",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Opens the folder browser and copies any non-blank DirectoryPath it holds into the path
		/// text box. A blank result leaves the typed path unchanged.
		/// </summary>
		private void m_cmdFolderPath_Click(object sender, System.EventArgs e)
		{			
			if(m_FolderBrowser==null)
			{
				m_FolderBrowser = new FolderBrowser();
			}
			if(m_bFolderBrowserOpen==false)
			{
				m_bFolderBrowserOpen=true;
				// ShowDialog blocks until the dialog closes, so the flag is cleared only after the
				// user finishes.
				m_FolderBrowser.ShowDialog();
				m_bFolderBrowserOpen=false;
			}
			// This check runs even when the dialog was not opened. In that case a path chosen on
			// an earlier click is applied again.
			if(m_FolderBrowser.DirectoryPath!=null && m_FolderBrowser.DirectoryPath.Trim().Length>0)
				m_txtFilePath.Text=m_FolderBrowser.DirectoryPath;		
		}

		/// <summary>
		/// Set the tool tips for the controls on the export page.
		/// </summary>
		private void SetToolTip()
		{
			try
			{
				Logger.GetInstance().Log("Setting the tool tip for the various buttons","SetToolTip","UIExportFleetData");
				bool showtip=Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if(showtip==true)
				{
					// Delays are in milliseconds: a tip appears after 0.2 s, stays for 5 s, and
					// reappears 0.5 s after moving between buttons. ShowAlways shows tips even
					// when the form is not active.
					m_expToolTip.AutoPopDelay = 5000;
					m_expToolTip.InitialDelay = 200;
					m_expToolTip.ReshowDelay = 500;
					m_expToolTip.ShowAlways = true;
					m_expToolTip.SetToolTip(this.m_cmdCancel,ResourceHandler.GetValue("Setting.CancelToolTip",Globals.GetInstance().Culture));
					m_expToolTip.SetToolTip(this.m_cmdExport,ResourceHandler.GetValue("Utility.Export.cmdExportToolTip",Globals.GetInstance().Culture));
				}
			}
			catch(Exception exp)
			{
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error);	
				Logger.GetInstance().Log ("Error : "+exp.Message,"SetToolTip","UIExportFleetData");
			}
		}

		/// <summary>
		/// Writes each row of the dataset's first table as one line, with the fields joined by the
		/// separator and no trailing separator. The option character selects column rewrites: 's'
		/// for site column 2, and 'v' or 'd' for column 9. The writer is closed at the end, so
		/// callers must not use it afterwards. The method returns 1 whenever it finishes. An
		/// exception from a column rewrite other than the driver one leaves this method, and the
		/// caller records it as a failure of that export.
		/// </summary>
		public int WriteToFile(ref System.Data.DataSet dsDataSet, ref System.IO.StreamWriter streamwriter,string m_fldSeptr, char m_optiom)
		{
			// Only Tables[0] is read. A dataset with no tables makes this line throw.
			int rows = dsDataSet.Tables[0].Rows.Count;//gets the no. of rows
			int cols = dsDataSet.Tables[0].Columns.Count;//gets the no. of Columns

			for ( int i = 0; i < (rows); i++)
			{
				// The bar is reset to 0 at the start of every row and advanced by one step per
				// column. With the 12 site columns it climbs to 12 on each row, then starts again.
				this.m_prgbrExport.Minimum = 0;
				this.m_prgbrExport.Maximum = 100;
				this.m_prgbrExport.Value = 0;
				this.m_prgbrExport.Step=1;
				for (int j = 0; j < (cols) ; j++)
				{
					string s = dsDataSet.Tables[0].Rows[i][j].ToString () ;	
					// Rewrites the site working-days number as binary digits, least significant
					// bit first. For example, 5 gives the remainders 1, 0, 1, so the result is
					// "101", padded to "1010000". int.Parse throws on an empty or non-numeric
					// value.
					if (m_optiom == 's' && j == 2)// turns value into 7 bit binary
					{
						int temp=int.Parse(s);						
						string newtemp="";
						// Zero or a negative number skips this loop and becomes "0000000" after
						// padding. Values above 127 produce more than seven digits and are not cut
						// back.
						while (temp>0)
						{
							int remainder=temp%2;
							temp=temp/2;
							newtemp+=remainder.ToString();
						}
						if(newtemp.Length<7)
						{
							// Zeros are added on the right, which is the high-bit end because the
							// digits are stored least significant first. For example, 3 becomes
							// "11" and then "1100000".
							int temp2=7-newtemp.Length;
							for(int k=0;k<temp2;k++)
							{
								newtemp+="0";
							}
						}
						s=newtemp;
					}
					// transport type field of the vehicles
					if(m_optiom == 'v' && j == 9)
					{
						string arr="";
						if( s == "1")
						{
							arr = ResourceHandler.GetValue("UtilityExport.Goods",Globals.GetInstance().Culture);
						}
						if( s == "2")
						{
							arr = ResourceHandler.GetValue("UtilityExport.Passenger",Globals.GetInstance().Culture);
						}
						if( s == "3")
						{
							arr = ResourceHandler.GetValue("UtilityExport.Others",Globals.GetInstance().Culture);
						}						
						s = arr;					
					}
					// Only the driver decoding is guarded. An error here is logged and shown, and
					// the row continues with the value s held before the failure.
					try
					{
						// transport type field of the drivers
						if(m_optiom == 'd' && j == 9)
						{
							string arr="";
							if( s == "1")
							{
								arr = ResourceHandler.GetValue("UtilityExport.Goods",Globals.GetInstance().Culture);
							}
							if( s == "2")
							{
								arr = ResourceHandler.GetValue("UtilityExport.Passenger",Globals.GetInstance().Culture);
							}
							if( s == "3")
							{
								arr = ResourceHandler.GetValue("UtilityExport.Others",Globals.GetInstance().Culture);
							}						
							s = arr;					
						}
					}
					catch(Exception exp)
					{
						Logger.GetInstance().Log("Error : "+exp.Message,"WriteToFile","UIExportFleetData");
						MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError",Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
					streamwriter.Write(s);
					// The separator goes between fields only, so a row with 12 columns gets 11
					// separators.
					if (j != cols-1)
					{
						streamwriter.Write(m_fldSeptr);
					}
					//
					// increment the progress bar
					//
					this.m_prgbrExport.PerformStep();
				}
				streamwriter.WriteLine();
			}
			//
			// data export completed. increment progressbar till the end.
			//
			m_prgbrExport.Value=100;
			// Closing flushes the buffered text to the file. Until then the file may be incomplete
			// on disk.
			streamwriter.Close();
			return 1;
		}

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "UIExportFleetData";
			this.Load += new System.EventHandler(this.UIExportFleetData_Load);

		}

		private void UIExportFleetData_Load(object sender, System.EventArgs e)
		{
		  
		}
	}
}
