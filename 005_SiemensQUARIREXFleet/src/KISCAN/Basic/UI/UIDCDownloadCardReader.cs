/*
 * Hosts an ActiveX card-reading control (AxSVDOTachoSmartCardCtl) and prepares it for use inside
 * the main window. The constructor builds the control in InitializeComponent and then configures
 * it from the user's download settings, registry values, global settings, company time-zone data
 * and the country list. Only after that does it call SetupClient and hook ViewCreatedFile.
 * AttachToContentPanel then moves the control into the main window's content panel. When the
 * control reports a created file, the handler reads that file from the temp folder, converts it to
 * XML, writes the XML next to the application's XML resources and opens it modally in
 * UIDownloadFileViewer.
 */
#region Using Directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Globalization;
using System.IO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public class UIDCDownloadCardReader : System.Windows.Forms.Form
	{
        #region Class Level Declarations
        private System.Windows.Forms.Panel panelContentNavBar;
        private System.Windows.Forms.Panel panelCountryIdentifier;
        private System.Windows.Forms.Panel panelContent;
        // Local variables
        private MainWindow m_AppWindow;
        private System.Windows.Forms.Panel m_PanelContent;
        private System.Windows.Forms.Panel m_PanelContentNavigation;
        private System.Windows.Forms.Panel m_PanelCountryIdentifier;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// A new viewer is created for each file that ViewCreatedFile reports, replacing the
        /// previous reference.
        /// </summary>
        private UIDownloadFileViewer m_DownloadfileViewer;
        #endregion
        /// <summary>
        /// Created and given its saved OcxState in InitializeComponent, so it exists only after
        /// that call.
        /// </summary>
        private AxSVDOTachoSmartCardLib.AxSVDOTachoSmartCardCtl axSVDOTachoSmartCardCtl1;

		#region Default Constructor
		
		public UIDCDownloadCardReader()
		{
			// Required to initialize variables
			m_AppWindow = null;
			m_PanelContent = null;
			m_PanelContentNavigation = null;
			m_PanelCountryIdentifier = null;
			components = null;

			// Any exception here is only logged, and the constructor returns with the control
			// partly configured. A failing settings query would skip everything after it,
			// including SetupClient and the ViewCreatedFile hook, so no file view would ever open.
			try
			{
				// Must run first, because it creates axSVDOTachoSmartCardCtl1, which every later
				// step dereferences.
				InitializeComponent();
                this.panelCountryIdentifier = new System.Windows.Forms.Panel();
                this.panelContentNavBar = new System.Windows.Forms.Panel();
                this.panelContent = new System.Windows.Forms.Panel();
                this.panelCountryIdentifier.SuspendLayout();
                this.panelContentNavBar.SuspendLayout();
                // 
                // panelCountryIdentifier
                // 
                this.panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(254, 153, 0);
                this.panelCountryIdentifier.Location = new System.Drawing.Point(147, 53);
                this.panelCountryIdentifier.Name = "panelCountryIdentifier";
                this.panelCountryIdentifier.Size = new System.Drawing.Size(656, 36);
                this.panelCountryIdentifier.Visible = false;
                // 
                // panelContent
                // 
                this.panelContent.AutoScroll = true;
                this.panelContent.BackColor = System.Drawing.Color.FromArgb(214, 211, 206);
                this.panelContent.Location = new System.Drawing.Point(145, 146);
                this.panelContent.Name = "panelContent";
                this.panelContent.Size = new System.Drawing.Size(880, 580);
                // Font family and size come from the global FontName and FontSize maps under the
                // "Content" key. The size is converted to double and then float, so the stored
                // value must be numeric text or a number.
                this.panelContent.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // The cast requires the FontColour entry to hold a Color; any other type throws
                // and drops into the catch below.
                this.panelContent.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
                // 
                // panelContentNavBar
                // 
                this.panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(51, 102, 153);
                this.panelContentNavBar.Location = new System.Drawing.Point(144, 90);
                this.panelContentNavBar.Name = "panelContentNavBar";
                this.panelContentNavBar.Size = new System.Drawing.Size(666, 54);
                this.panelContentNavBar.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                this.panelContentNavBar.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
                // 
                // UIDCDownloadCardReader
                // 
                this.SuspendLayout();
                DataSet dsSettings = new DataSet();
                string Usercode = Globals.UserCode;
                BODownLoadData objDowl = new BODownLoadData();
                string resPath, langFileName, Culture;
                resPath = RegistryHandler.ReadValueLM("ResourcePath", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                langFileName = RegistryHandler.ReadValueLM("LanguageFileName", "SOFTWARE\\QUARIREX\\TISOffice\\Common"); ;
                Culture = Globals.GetInstance().Culture;

                // Builds the language file path from its parts, e.g. resPath "C:\Res",
                // langFileName "Lang" and culture "en-GB" give "C:\Res\Lang.en-GB.txt".
                string strlanguagefile = resPath + "\\" + langFileName + "." + Culture + ".txt";
                
                // Fills dsSettings with the current user's download options. The checks below read
                // KT_PARAM_SETTINGS rows by position (0, 1 and 3 to 7), so the table must have at
                // least eight rows in that fixed order, or the indexing throws.
                objDowl.GetDownloadOption(Usercode, out dsSettings);
                axSVDOTachoSmartCardCtl1.OriginPage = "";
                axSVDOTachoSmartCardCtl1.LanguageFile = strlanguagefile;

                // The comparisons are case-sensitive against the exact text "True"; any other
                // value, such as "true" or "1", counts as off and gives 0.
                if (dsSettings.Tables["KT_PARAM_SETTINGS"].Rows[5]["KF_PARAM_VALUE"].ToString() == "True")
                {
                    axSVDOTachoSmartCardCtl1.ReadInEvents = 1;
                }
                else
                {
                    axSVDOTachoSmartCardCtl1.ReadInEvents = 0;
                }
                if (dsSettings.Tables["KT_PARAM_SETTINGS"].Rows[4]["KF_PARAM_VALUE"].ToString() == "True")
                {
                    axSVDOTachoSmartCardCtl1.ReadInFaults = 1;
                }
                else
                {
                    axSVDOTachoSmartCardCtl1.ReadInFaults = 0;
                }



				if(dsSettings.Tables["KT_PARAM_SETTINGS"].Rows[3]["KF_PARAM_VALUE"].ToString()=="True")
                    axSVDOTachoSmartCardCtl1.ReadInControlActivities = 1;
                else
                    axSVDOTachoSmartCardCtl1.ReadInControlActivities = 0;

                // Both branches set DefaultDCDownloadFormat the same way and differ only in
                // SignedServices: 1 when either archive flag is set, otherwise 4.
                if (Globals.GetInstance().ArchiveFlag || Globals.GetInstance().ArchiveFlagP)
                {
                    axSVDOTachoSmartCardCtl1.SignedServices = 1;                    
                    // Rows 0, 6 and 7 are checked in that order, and a later "True" overwrites an
                    // earlier one. If rows 0 and 7 are both "True", the format ends as 3. If none
                    // is "True", DefaultDCDownloadFormat is not assigned here.
                    if (dsSettings.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_PARAM_VALUE"].ToString() == "True")
                    {
                        axSVDOTachoSmartCardCtl1.DefaultDCDownloadFormat = 1;
                    }
                    if (dsSettings.Tables["KT_PARAM_SETTINGS"].Rows[6]["KF_PARAM_VALUE"].ToString() == "True")
                    {
                        axSVDOTachoSmartCardCtl1.DefaultDCDownloadFormat = 2;
                    }
                    if (dsSettings.Tables["KT_PARAM_SETTINGS"].Rows[7]["KF_PARAM_VALUE"].ToString() == "True")
                    {
                        axSVDOTachoSmartCardCtl1.DefaultDCDownloadFormat = 3;
                    }
                }
                else
                {
                    axSVDOTachoSmartCardCtl1.SignedServices = 4;
                    if (dsSettings.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_PARAM_VALUE"].ToString() == "True")
                    {
                        axSVDOTachoSmartCardCtl1.DefaultDCDownloadFormat = 1;
                    }
                    if (dsSettings.Tables["KT_PARAM_SETTINGS"].Rows[6]["KF_PARAM_VALUE"].ToString() == "True")
                    {
                        axSVDOTachoSmartCardCtl1.DefaultDCDownloadFormat = 2;
                    }
                    if (dsSettings.Tables["KT_PARAM_SETTINGS"].Rows[7]["KF_PARAM_VALUE"].ToString() == "True")
                    {
                        axSVDOTachoSmartCardCtl1.DefaultDCDownloadFormat = 3;
                    }
                }
                axSVDOTachoSmartCardCtl1.CurrentUser = Globals.UserCode;
                axSVDOTachoSmartCardCtl1.SourceFilePath = RegistryHandler.ReadValueLM("TempPath", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                // Row 1 is used as text directly for the download file extension rather than as a
                // True/False flag.
                axSVDOTachoSmartCardCtl1.DCFileExtn = dsSettings.Tables["KT_PARAM_SETTINGS"].Rows[1]["KF_PARAM_VALUE"].ToString();
                axSVDOTachoSmartCardCtl1.DbServer = RegistryHandler.ReadValueLM("AdminDBServer", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                axSVDOTachoSmartCardCtl1.DataBase = Globals.GetInstance().CompanyDB;
                // The database user and password are stored encrypted in the registry and
                // decrypted before they are handed to the control.
                axSVDOTachoSmartCardCtl1.DbUser = EncryptionHandler.Decrypt(RegistryHandler.ReadValueLM("AdminDBUser", "SOFTWARE\\QUARIREX\\TISOffice\\Common"));
                axSVDOTachoSmartCardCtl1.DbPassword = EncryptionHandler.Decrypt(RegistryHandler.ReadValueLM("AdminDBPassword", "SOFTWARE\\QUARIREX\\TISOffice\\Common"));
                // The first true flag wins in this order: prompt gives 1, ignore gives 2, assign
                // gives 3, add gives 4. With none set, the value is 0. A missing key reaches
                // Convert.ToBoolean as null and counts as false.
                if (Convert.ToBoolean(Globals.GetInstance().Settings["DCPromptUnknownVeh"]))
                    axSVDOTachoSmartCardCtl1.EvalSettings = 1;
                else if (Convert.ToBoolean(Globals.GetInstance().Settings["DCIgnoreUnknownVeh"]))
                    axSVDOTachoSmartCardCtl1.EvalSettings = 2;
                else if (Convert.ToBoolean(Globals.GetInstance().Settings["DCAssignBlkVeh"]))
                    axSVDOTachoSmartCardCtl1.EvalSettings = 3;
                else if (Convert.ToBoolean(Globals.GetInstance().Settings["DCAddUnVehicle"]))
                    axSVDOTachoSmartCardCtl1.EvalSettings = 4;
                else
                    axSVDOTachoSmartCardCtl1.EvalSettings = 0;

                DataSet ds = new DataSet();
                // Defaults that reach the control unchanged if the company query fails or returns
                // no rows.
                string strTimeZone = "+00:00";
                string sAdjust = "Y";
                // A non-zero return is treated as an error code and only shown to the user. Setup
                // continues with the default time zone and clock-adjust values.
                int retVal = new BODownLoadData().GetCompanydetails(ref ds);
                if (retVal != 0)
                {
                    MessageBox.Show(ErrorHandler.GetErrorMessage(retVal, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows[i].ItemArray.Length > 0)
                        {
                            // Each row that passes this check overwrites both values, so the last
                            // such row supplies the offset and the clock-adjust flag. The flag is
                            // trimmed and upper-cased with the invariant culture, e.g. " y"
                            // becomes "Y".
                            if (ds.Tables[0].Rows[i]["KF_TIMEZONE"] != System.DBNull.Value || Convert.ToString(ds.Tables[0].Rows[i]["KF_TIMEZONE"]) != "") { strTimeZone = ds.Tables[0].Rows[i]["KF_TIMEZONE_OFFSET"].ToString(); sAdjust = ds.Tables[0].Rows[i]["KF_ADJUST_CLOCK"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture); }
                        }
                    }
                }
                axSVDOTachoSmartCardCtl1.TimeZoneOffset = strTimeZone;
                axSVDOTachoSmartCardCtl1.ComapnyDayLight = sAdjust;

                //ImportWizardSettingLoaded to set countrycode and country name for controller
                BOImportWizard objImportWizard = new BOImportWizard();
                BOMasterData boMaster = new BOMasterData();
                var strCountryCode = "0";
                DataSet dsCountryCode = boMaster.GetCountryShortName();
                // For each country row, CountryId is set to the row index and CountryName to
                // "shortcode,shortname", e.g. row 2 with "AB" and "Name" gives CountryId 2 and
                // CountryName "AB,Name". With no rows, neither property is set here.
                for (int i = 0; i < dsCountryCode.Tables[0].Rows.Count; i++)
                {
                    strCountryCode = dsCountryCode.Tables[0].Rows[i]["KF_COUNTRY_SHORTCODE"].ToString() + "," + dsCountryCode.Tables[0].Rows[i]["KF_COUNTRY_SHORTNAME"].ToString();
                    axSVDOTachoSmartCardCtl1.CountryId = i;
                    axSVDOTachoSmartCardCtl1.CountryName = strCountryCode;
                }
                // Runs only after every property above has been assigned, so the control starts
                // with the full configuration.
                axSVDOTachoSmartCardCtl1.SetupClient();
                // Hooked only on the success path; created files are shown only if no exception
                // occurred earlier in the constructor.
                axSVDOTachoSmartCardCtl1.ViewCreatedFile += new AxSVDOTachoSmartCardLib._ISVDOTachoSmartCardCtlEvents_ViewCreatedFileEventHandler(axSVDOTachoSmartCardCtl1_ViewCreatedFile);
                // Replaces the designer size of 2345x1052 with the size used inside the content
                // panel.
                this.axSVDOTachoSmartCardCtl1.Size = new System.Drawing.Size(840, 536);
                // Points the application's help context at the "DRD" topic while this screen is in
                // use.
                Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DRD"]); 
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error :" + ex.Message, "UIDCDownloadCardReader", "UIDCDownloadCardReader.cs");
            }
		}
		

		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        private void axSVDOTachoSmartCardCtl1_ViewCreatedFile(object sender, AxSVDOTachoSmartCardLib._ISVDOTachoSmartCardCtlEvents_ViewCreatedFileEvent e)
        {
            // originPage is used as a file name relative to the registry TempPath, e.g. TempPath
            // "C:\Temp" and "card.ddd" give "C:\Temp\card.ddd". If that file does not exist, the
            // handler does nothing further.
            string orginpage = e.originPage.ToString();
            Byte[] vecData = null;
            Cursor.Current = Cursors.WaitCursor;
            GetBinaryStream.GetBinaryStream objdowl = new GetBinaryStream.GetBinaryStream();
            string resPath = RegistryHandler.ReadValueLM("TempPath", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
            resPath = resPath + "\\" + orginpage;
            if (File.Exists(resPath))
            {
                vecData = objdowl.GetBinarystreamFromFile(resPath);
                GenerateXMLStream.GenerateXMLStream xmlstreanobj = new GenerateXMLStream.GenerateXMLStream();
                string strxmlstream = "";
                string Culture = Globals.GetInstance().Culture;
                string LanguageFileName = RegistryHandler.ReadValueLM("LanguageFileName", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                string ImagePath = RegistryHandler.ReadValueLM("ResourcePath", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                // The current UI culture's short date pattern is passed through so dates in the
                // generated XML follow it.
                string format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

                string strvalue = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                string strculture = Globals.GetInstance().Culture;
                //Adding Check for File existance.
                if (!File.Exists(strvalue + "\\XML\\FileViewerResources." + strculture + ".xml"))
                {
                    // Falls back to en-GB when no FileViewerResources XML exists for the user's
                    // culture. Only strculture changes; the original Culture is still passed as
                    // the first culture argument.
                    strculture = "en-GB";
                }

                 strxmlstream = xmlstreanobj.GetDCXMLStream(vecData, Culture, LanguageFileName, ImagePath, format, strculture);
                // An empty result is treated as a failed conversion, so a generic error is shown
                // and nothing is written.
                if (strxmlstream == "")
                {
                    MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    string pathstring = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                    pathstring = pathstring + @"\XML\";
                    int index;
                    // The XML file name is the original name with its last extension replaced,
                    // e.g. "card.v1.ddd" becomes "card.v1.xml". A name without a dot gives index
                    // -1, and Substring then throws.
                    index = orginpage.LastIndexOf(".");
                    string substringName = orginpage.Substring(0, index);
                    substringName = substringName + ".xml";
                    pathstring = pathstring + substringName;
                    // The append flag is false, so an earlier XML file with the same name is
                    // overwritten, written as UTF-8.
                    using (TextWriter writer = new StreamWriter(pathstring, false, Encoding.UTF8))
                    {
                        writer.Write(strxmlstream);
                    }

                    m_DownloadfileViewer = new UIDownloadFileViewer(pathstring, orginpage);

                    Cursor.Current = Cursors.Default;

                    // Modal: the handler returns only after the user closes the viewer.
                    m_DownloadfileViewer.ShowDialog();

                    

                }
            }
        }    

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UIDCDownloadCardReader));
            this.axSVDOTachoSmartCardCtl1 = new AxSVDOTachoSmartCardLib.AxSVDOTachoSmartCardCtl();
            ((System.ComponentModel.ISupportInitialize)(this.axSVDOTachoSmartCardCtl1)).BeginInit();
            this.SuspendLayout();
            // 
            // axSVDOTachoSmartCardCtl1
            // 
            this.axSVDOTachoSmartCardCtl1.Enabled = true;
            this.axSVDOTachoSmartCardCtl1.Location = new System.Drawing.Point(0, 0);
            this.axSVDOTachoSmartCardCtl1.Name = "axSVDOTachoSmartCardCtl1";
            this.axSVDOTachoSmartCardCtl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axSVDOTachoSmartCardCtl1.OcxState")));
            this.axSVDOTachoSmartCardCtl1.Size = new System.Drawing.Size(2345, 1052);
            this.axSVDOTachoSmartCardCtl1.TabIndex = 0;
            // 
            // UIDCDownloadCardReader
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(880, 494);
            this.Controls.Add(this.axSVDOTachoSmartCardCtl1);
            this.Name = "UIDCDownloadCardReader";
            this.Text = "UIDCDownload";
            this.Load += new System.EventHandler(this.UIDCDownload_Load);
            ((System.ComponentModel.ISupportInitialize)(this.axSVDOTachoSmartCardCtl1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        public static string strFilePathXML = null;

        #region Methods

        /// <summary>
        /// Handles Attaching data download form to panel.
        /// </summary>
        /// <param name="inAppWindow"></param>
        /// <param name="inPanelContent"></param>
        /// <param name="inPanelContentNavigation"></param>
        /// <param name="inPanelCountryIdentifier"></param>
        public void AttachToContentPanel(MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavigation, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
        {
            // Keeps the host references so this screen can reach the main window and its panels
            // later.
            m_AppWindow = inAppWindow;
            m_PanelContent = inPanelContent;
            m_PanelContentNavigation = inPanelContentNavigation;
            m_PanelCountryIdentifier = inPanelCountryIdentifier;

            // Clearing and refilling happens between SuspendLayout and ResumeLayout so the panel
            // lays out once. Adding the control here moves it out of this form, since a WinForms
            // control has only one parent.
            inPanelContent.SuspendLayout();
            inPanelContent.Controls.Clear();
            inPanelContent.Controls.Add(axSVDOTachoSmartCardCtl1);
            inPanelContent.ResumeLayout();


            // The navigation and country panels are emptied and nothing is added to them for this
            // screen.
            inPanelContentNavigation.SuspendLayout();
            inPanelContentNavigation.Controls.Clear();
            inPanelContentNavigation.ResumeLayout();

            inPanelCountryIdentifier.SuspendLayout();
            inPanelCountryIdentifier.Controls.Clear();
            inPanelCountryIdentifier.ResumeLayout();

        }
        #endregion

        /// <summary>
        /// Wired to Load in InitializeComponent; it is empty, so all configuration happens in the
        /// constructor.
        /// </summary>
        private void UIDCDownload_Load(object sender, System.EventArgs e)
        {

        }

        

    }
}
