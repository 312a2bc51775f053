/*
 * Builds, inside panels supplied by the main window, a settings screen for web-service connection
 * parameters: URL, service ID, account, user, password, XML output directory and proxy host, port,
 * user and password. The constructor creates and lays out the controls, registers two callbacks on
 * MainWindow and then calls LoadParameters. LoadParameters fills the fields from two BOSettings
 * queries and copies each shown value into a matching m_str* snapshot field. Ok validates the
 * fields, saves them through BOSettings.SaveTISWebSetting, refreshes the global settings and
 * reloads, while Cancel discards edits by reloading. ReceiveCallback compares the controls with
 * the snapshots to detect unsaved edits and asks whether to save them, and ResultedCallback
 * reports whether the last Ok saved successfully.
 */
using System;
using System.Data;
using System.Collections;
using System.IO;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Xml;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Contact TIS Settings
	/// </summary>
	public class UIContactTISWebSettings
	{
		#region Private Variable declaration

		#region Control Variables
		/// <summary>
		/// Ok and Cancel go onto the navigation-bar panel; every other control below is placed on
		/// the content panel.
		/// </summary>
		private Button m_cmdOk;
		private Button m_cmdCancel;
		private Button m_cmdXmlDirectory;
		private TextBox m_txtPassword;
		private TextBox m_txtReEnterPassword;
		private TextBox m_txtXmlDirectory;
		private TextBox m_txtAccount;
		private TextBox m_txtUser;
		private TextBox m_txtUrl;
		private TextBox m_txtProxyHost;
		private TextBox m_txtProxyPort;
		private TextBox m_txtProxyUserName;
		private TextBox m_txtProxyPassword;
		private Label  m_lblReEnterPassword;
		private Label  m_lblPassword;
		private Label  m_lblUser;
		private Label  m_lblAccount;
		private Label  m_lblUrl;
		private Label  m_lblXmlDirectory;
		private Label m_lblProxyHost;
		private Label m_lblProxyPort;
		private Label m_lblProxyUserName;
		private Label m_lblProxyPassword;
		private Label m_lblServiceID;
		/// <summary>
		/// The combo lists localized service texts; m_arrServiceID maps each combo item index back
		/// to the raw service ID that gets saved.
		/// </summary>
		private ComboBox		m_cboServiceID;
		/// <summary>
		/// Added to the content panel but created with Visible set to false.
		/// </summary>
		private CheckBox         m_chkXmlFilePerDriver;
		#endregion Control Variables
		
		// MainWindow reference
		private MainWindow m_appWindow;	

		// FolderBrowser instance
		private FolderBrowser m_FolderBrowser = new FolderBrowser( );
		/// <summary>
		/// Set while the folder dialog is showing so that m_cmdXmlDirectory_Click does not open it
		/// a second time.
		/// </summary>
		private bool m_bFolderBrowserOpen = false;

		// Form closing status
		private bool m_bResult = false;

		// Variables for Call back listener
		private string m_strURL;
		/// <summary>
		/// Snapshot fields: each one takes its control's text after a load or a save, and
		/// ReceiveCallback compares them with the controls to detect edits.
		/// </summary>
		private string m_strAccount;
		private string m_strUser;
		private string m_strPassword;
		private string m_strReEnterPassword;
		private string m_strXmlDirectory;
		private string m_strProxyHost;
		private string m_strProxyPort;
		private string m_strProxyUserName;
		private string m_strProxyPassword;
		/// <summary>
		/// Static, so a single flag is shared by every instance of this screen; the constructor,
		/// LoadParameters, Cancel and a successful save all reset it.
		/// </summary>
		private static bool m_bDirty = false;

		/// <summary>
		/// Maps each KF_PARAM_NAME from the multiple-value table to an ArrayList of its values.
		/// LoadParameters fills it, and it is cleared on every load and on Cancel.
		/// </summary>
		private  Hashtable HtGlobal = new Hashtable();

		/// <summary>
		/// Indexed by combo item index; an entry stays null when its service ID had no localized
		/// text and was therefore never added to the combo.
		/// </summary>
		string[] m_arrServiceID = null;
		/// <summary>
		/// Holds the localized combo text, not the raw ID, because it is compared with
		/// m_cboServiceID.Text.
		/// </summary>
		string m_strServiceID = null;

		string dtUrl;
		/// <summary>
		/// Update date of the URL parameter row found in LoadParameters; it is sent back on save as
		/// VOTISWebSetting.dtUrl.
		/// </summary>
		DateTime dtUrlDT;
		/// <summary>
		/// AppendURL is loaded from the "AppendURL" parameter, and Ok removes it from the entered
		/// URL before saving.
		/// </summary>
		string URL, AppendURL;
		#endregion Private Variable declaration

		/// Constructor
		/// <param name="inAppWindow">MainWindow</param>
		/// <param name="inPanelContent">Content Panel</param>
		/// <param name="inPanelContentNavBar">ContentNavBar Panel</param>
		/// <param name="inPanelCountryIdentifier">CountryIdentifier Panel</param>
		public UIContactTISWebSettings(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavBar, ref Panel inPanelCountryIdentifier)
		{
			// Logging happens before any control is built, so the log entry is written even if a
			// later step throws.
			Logger.GetInstance().Log("Creating an Object for the System Setting", "UIContactTISWebSettings", "UIContactTISWebSettings.cs");
			
			#region Control Variables Instantiation

			// All controls are created first so that the property blocks below can set them in any
			// order.
			m_cmdOk		    = new Button		();
			m_cmdCancel	    = new Button		();
			m_cmdXmlDirectory = new Button      ();
			m_txtPassword   = new TextBox		();
			m_txtReEnterPassword = new TextBox		();
			m_lblReEnterPassword = new Label		();
			m_lblPassword  = new Label		();
			m_chkXmlFilePerDriver = new CheckBox    ();
			m_txtXmlDirectory   = new TextBox      ();
			m_txtAccount   = new TextBox		();
			m_txtUser		   = new TextBox		();
			m_txtUrl	   = new TextBox		();
			m_txtProxyHost = new TextBox		();
			m_txtProxyPort = new TextBox		();
			m_txtProxyUserName = new TextBox		();
			m_txtProxyPassword = new TextBox		();
			m_lblXmlDirectory = new Label        ();
			m_lblUser = new Label        ();
			m_lblAccount = new Label        ();
			m_lblUrl = new Label        ();
			m_lblProxyHost = new Label        ();
			m_lblProxyPort = new Label        ();
			m_lblProxyUserName = new Label        ();
			m_lblProxyPassword = new Label        ();
			m_lblServiceID  = new Label         ();
			m_cboServiceID = new ComboBox       ();

			#endregion Control Variables Instantiation

			#region Control Variables Property Setting

			// Button Ok
			m_cmdOk.BackColor		= System.Drawing.SystemColors.ActiveBorder;
			m_cmdOk.Font			= new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_cmdOk.ForeColor		= (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"] ;
			// The icon file is loaded from the folder returned by GetIconLocation, so a missing
			// OK.ico makes the Bitmap constructor throw here.
			m_cmdOk.Image			= new Bitmap ( inAppWindow.GetIconLocation() + "OK.ico");
			m_cmdOk.ImageAlign		= System.Drawing.ContentAlignment.TopCenter;
			m_cmdOk.Location		= new System.Drawing.Point(8, 9);
			m_cmdOk.Name			= "m_cmdOk";
			m_cmdOk.Size			= new System.Drawing.Size(68, 40);
			m_cmdOk.TabIndex     	= 9;	
			m_cmdOk.Text			= ResourceHandler.GetValue("Setting.Ok", Globals.GetInstance().Culture);
			m_cmdOk.TextAlign		= System.Drawing.ContentAlignment.BottomCenter;
			// Ok validates the form and runs the save.
			m_cmdOk.Click			+= new EventHandler(m_cmdOk_Click);

			// Button Cancel
			m_cmdCancel.BackColor		= System.Drawing.SystemColors.ActiveBorder;
			m_cmdCancel.Font			= new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_cmdCancel.ForeColor		= (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"] ;
			m_cmdCancel.Image			= new Bitmap ( inAppWindow.GetIconLocation()+ "Cancel.Ico");
			m_cmdCancel.ImageAlign		= System.Drawing.ContentAlignment.TopCenter;
			m_cmdCancel.Location		= new System.Drawing.Point(80, 9);
			m_cmdCancel.Name			= "m_cmdCancel";
			m_cmdCancel.Size			= new System.Drawing.Size(68, 40);
			m_cmdCancel.TabIndex     	= 8;	
			m_cmdCancel.Text			= ResourceHandler.GetValue("Setting.Cancel", Globals.GetInstance().Culture);
			m_cmdCancel.TextAlign		= System.Drawing.ContentAlignment.BottomCenter;
			// Cancel reloads the stored values and drops any unsaved edits.
			m_cmdCancel.Click			+= new EventHandler(m_cmdCancel_Click);

			//Button Directory
			m_cmdXmlDirectory.Location = new System.Drawing.Point(670, 208);
			// The folder button sits just to the right of the XML directory text box at the same
			// height.
			m_cmdXmlDirectory.Image = new Bitmap ( inAppWindow.GetIconLocation()+ "FOLDER.ICO");
			m_cmdXmlDirectory.Name		= "m_cmdXmlDirectory";
			m_cmdXmlDirectory.Size = new System.Drawing.Size(27, 23);
			m_cmdXmlDirectory.TabIndex     	= 7;	
			// Opens the folder browser; a chosen path replaces the XML directory text.
			m_cmdXmlDirectory.Click		+= new EventHandler(m_cmdXmlDirectory_Click);

			m_cmdXmlDirectory.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_cmdXmlDirectory.ForeColor	= (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
		
			// TextBox Password
			m_txtPassword.Location = new System.Drawing.Point(220, 148);
			m_txtPassword.Name			= "m_txtPassword";
			// Masks the typed characters; the stored password is still loaded into this box in
			// plain form.
			m_txtPassword.PasswordChar = '*';
			m_txtPassword.Size			= new System.Drawing.Size(261, 20);
			m_txtPassword.TabIndex     	= 4;
			m_txtPassword.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			// Both password boxes are limited to 16 characters, so the match check on leaving the
			// second box compares at most 16 characters.
			m_txtPassword.MaxLength = 16;
			
			// TextBox ReEnter Password	
			m_txtReEnterPassword.Location = new System.Drawing.Point(220, 178);
			m_txtReEnterPassword.Name			= "m_txtReEnterPassword";
			m_txtReEnterPassword.PasswordChar = '*';
			m_txtReEnterPassword.Size			= new System.Drawing.Size(261, 20);
			m_txtReEnterPassword.TabIndex     	= 5;
			m_txtReEnterPassword.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			// Leaving the re-entry box runs the match check, which clears both boxes on a
			// mismatch.
			m_txtReEnterPassword.Leave +=new EventHandler(m_txtReEnterPassword_Leave);
			m_txtReEnterPassword.MaxLength = 16;
			
			// Label ReEnter Password	
			m_lblReEnterPassword.Location = new System.Drawing.Point(10, 178);
			m_lblReEnterPassword.Name	  = "m_lblReEnterPassword";
			m_lblReEnterPassword.Size	  = new System.Drawing.Size(230, 24);	
			m_lblReEnterPassword.Text	  = ResourceHandler.GetValue("SettingReport.ReEnterPassword", Globals.GetInstance().Culture);
			m_lblReEnterPassword.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_lblReEnterPassword.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;
			
			// Label Password	
			m_lblPassword.Location = new System.Drawing.Point(10, 148);
			m_lblPassword.Name			= "m_lblPassword";
			m_lblPassword.Size			= new System.Drawing.Size( 168, 24);	
			m_lblPassword.Text			= ResourceHandler.GetValue("SettingReport.Password", Globals.GetInstance().Culture);
			m_lblPassword.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_lblPassword.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;
			
			//Checkbox 
		m_chkXmlFilePerDriver.CheckAlign = ContentAlignment.MiddleRight;	
		m_chkXmlFilePerDriver.Location = new System.Drawing.Point (47, 222);
		m_chkXmlFilePerDriver.Name = "m_chkXmlFilePerDriver";
		m_chkXmlFilePerDriver.Size = new System.Drawing.Size(219, 24);
		m_chkXmlFilePerDriver.TabIndex = 7;
        // A literal text rather than a ResourceHandler lookup, so it is not localized.
        m_chkXmlFilePerDriver.Text = "XML-File Per Driver";
        m_chkXmlFilePerDriver.Visible = false;
		m_chkXmlFilePerDriver.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
		m_chkXmlFilePerDriver.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;

			// TextBox Xml Directory	
			m_txtXmlDirectory.Location = new System.Drawing.Point(220, 208);
			m_txtXmlDirectory.Name			= "m_txtXmlDirectory";
			m_txtXmlDirectory.Size			= new System.Drawing.Size(425, 20);
			m_txtXmlDirectory.TabIndex     	= 6;
			m_txtXmlDirectory.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_txtXmlDirectory.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;
			// The directory path may be up to 255 characters; Ok checks that it exists on disk.
			m_txtXmlDirectory.MaxLength = 255;
			
			// TextBox Account	
			m_txtAccount.Location = new System.Drawing.Point(220, 88);
			m_txtAccount.Name			= "m_txtAccount";
			m_txtAccount.Size			= new System.Drawing.Size(261, 20);
			m_txtAccount.TabIndex    	= 2;	
			m_txtAccount.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			// Account and user names are limited to 30 characters.
			m_txtAccount.MaxLength = 30;
			
			// TextBox User
			m_txtUser.Location = new System.Drawing.Point(220, 118);
			m_txtUser.Name			= "m_txtUser";
			m_txtUser.Size			= new System.Drawing.Size(261, 20);
			m_txtUser.TabIndex 		= 3;
			m_txtUser.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_txtUser.MaxLength = 30;
			// TextBox URL
			m_txtUrl.Location = new System.Drawing.Point(220, 28);
			m_txtUrl.Name			= "m_txtUrl";
			m_txtUrl.Size			= new System.Drawing.Size(425, 20);
			m_txtUrl.TabIndex 		= 1;
			m_txtUrl.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_txtUrl.Leave+=new EventHandler(m_txtUrl_Leave);
			// Limits the URL to 250 characters before the trailing slash that Ok may add.
			m_txtUrl.MaxLength = 250;

			// TextBox Proxy Host
			m_txtProxyHost.Location = new System.Drawing.Point(220, 238);
			m_txtProxyHost.Name			= "m_txtProxyHost";
			m_txtProxyHost.Size			= new System.Drawing.Size(261, 20);
			m_txtProxyHost.TabIndex 		= 8;
			m_txtProxyHost.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			// The proxy host may be left empty, and LoadParameters then fills it from the system
			// default proxy.
			m_txtProxyHost.MaxLength = 250;

			// TextBox Proxy Port
			m_txtProxyPort.Location = new System.Drawing.Point(220, 268);
			m_txtProxyPort.Name			= "m_txtProxyPort";
			m_txtProxyPort.Size			= new System.Drawing.Size(261, 20);
			m_txtProxyPort.TabIndex 		= 9;
			m_txtProxyPort.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			// The port is typed as free text; it is checked as numeric only when Ok is clicked.
			m_txtProxyPort.MaxLength = 250;

			// TextBox Proxy Username
			m_txtProxyUserName.Location = new System.Drawing.Point(220, 298);
			m_txtProxyUserName.Name			= "m_txtProxyUserName";
			m_txtProxyUserName.Size			= new System.Drawing.Size(261, 20);
			m_txtProxyUserName.TabIndex 		= 10;
			m_txtProxyUserName.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_txtProxyUserName.MaxLength = 250;

			// TextBox Proxy Password
			m_txtProxyPassword.Location = new System.Drawing.Point(220, 328);
			m_txtProxyPassword.Name			= "m_txtProxyPassword";
			m_txtProxyPassword.Size			= new System.Drawing.Size(261, 20);
			m_txtProxyPassword.TabIndex 		= 11;
			// The proxy password is masked like the service password but has no re-entry box.
			m_txtProxyPassword.PasswordChar		= '*';
			m_txtProxyPassword.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_txtProxyPassword.MaxLength = 250;

			// Label XmlDirectory	
			m_lblXmlDirectory.Location = new System.Drawing.Point(10, 208);
			m_lblXmlDirectory.Name			= "m_lblXmlDirectory";
			m_lblXmlDirectory.Size			= new System.Drawing.Size( 220, 24);	
			m_lblXmlDirectory.Text			= ResourceHandler.GetValue("SettingReport.XmlDirectory", Globals.GetInstance().Culture);
			m_lblXmlDirectory.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_lblXmlDirectory.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;
			
			// Label ProxyHost	
			m_lblProxyHost.Location = new System.Drawing.Point(10, 238);
			m_lblProxyHost.Name			= "m_lblProxyHost";
			m_lblProxyHost.Size			= new System.Drawing.Size( 168, 24);	
			m_lblProxyHost.Text			= ResourceHandler.GetValue("SettingTIS.host", Globals.GetInstance().Culture);
			m_lblProxyHost.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_lblProxyHost.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;
			
			// Label ProxyPort	
			m_lblProxyPort.Location = new System.Drawing.Point(10, 268);
			m_lblProxyPort.Name			= "m_lblProxyPort";
			m_lblProxyPort.Size			= new System.Drawing.Size( 168, 24);	
			m_lblProxyPort.Text			= ResourceHandler.GetValue("SettingTIS.port", Globals.GetInstance().Culture);
			m_lblProxyPort.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_lblProxyPort.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;
			
			// Label ProxyUserName	
			m_lblProxyUserName.Location = new System.Drawing.Point(10, 298);
			m_lblProxyUserName.Name			= "m_lblProxyUserName";
			m_lblProxyUserName.Size			= new System.Drawing.Size( 168, 24);	
			m_lblProxyUserName.Text			= ResourceHandler.GetValue("SettingTIS.User", Globals.GetInstance().Culture);
			m_lblProxyUserName.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_lblProxyUserName.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;
			
			// Label ProxyPassword	
			m_lblProxyPassword.Location = new System.Drawing.Point(10, 328);
			m_lblProxyPassword.Name			= "m_lblProxyPassword";
			m_lblProxyPassword.Size			= new System.Drawing.Size( 220, 24);	
			m_lblProxyPassword.Text			= ResourceHandler.GetValue("SettingTIS.Password", Globals.GetInstance().Culture);
			m_lblProxyPassword.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_lblProxyPassword.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;

			// Label ServiceID	
			m_lblServiceID.Location = new System.Drawing.Point(10, 58);
			m_lblServiceID.Name			= "m_lblServiceID";
			m_lblServiceID.Size			= new System.Drawing.Size( 150, 24);	
			// Label texts are looked up by resource key in the current culture.
			m_lblServiceID.Text			= ResourceHandler.GetValue("SettingTIS.ServiceID", Globals.GetInstance().Culture);
			m_lblServiceID.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_lblServiceID.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;

			// Label User	
			m_lblUser.Location = new System.Drawing.Point(10, 118);
			m_lblUser.Name			= "m_lblUser";
			m_lblUser.Size			= new System.Drawing.Size( 168, 24);	
			m_lblUser.Text			= ResourceHandler.GetValue("SettingReport.User", Globals.GetInstance().Culture);
			m_lblUser.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_lblUser.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;

			// Label Account	
			m_lblAccount.Location = new System.Drawing.Point(10, 88);
			m_lblAccount.Name			= "m_lblAccount";
			m_lblAccount.Size			= new System.Drawing.Size( 168, 24);	
			m_lblAccount.Text			= ResourceHandler.GetValue("SettingReport.Account", Globals.GetInstance().Culture);
			m_lblAccount.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_lblAccount.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;

			// Label Url	
			m_lblUrl.Location = new System.Drawing.Point(10, 28);
			m_lblUrl.Name			= "m_lblUrl";
			m_lblUrl.Size			= new System.Drawing.Size( 168, 26);	
			m_lblUrl.Text			= ResourceHandler.GetValue("SettingTIS.Url", Globals.GetInstance().Culture);
			m_lblUrl.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_lblUrl.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;
		
			// combobox ServiceID
			m_cboServiceID.Location = new System.Drawing.Point(220, 58);
			m_cboServiceID.Name			= "m_cboServiceID";
			m_cboServiceID.Size			= new System.Drawing.Size(261, 20);
			m_cboServiceID.TabIndex     	= 5;
			// DropDownList style stops free typing, so the combo text can only be one of the
			// localized service texts.
			m_cboServiceID.DropDownStyle	= ComboBoxStyle.DropDownList;
			m_cboServiceID.Font		= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) ,(float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular ,GraphicsUnit.Point,((Byte)(0)));
			m_cboServiceID.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"] ;
			#endregion Control Variables Property Setting

			#region Control Variables Add

			// All controls added to Content Panel
			inPanelContent.SuspendLayout();
			// Clearing the panel removes the controls of the previously shown screen before this
			// screen's controls are added.
			inPanelContent.Controls.Clear();	
			inPanelContent.Controls.AddRange(new Control[] {m_cmdXmlDirectory, m_txtPassword, m_txtReEnterPassword, m_lblReEnterPassword,m_lblPassword,
															   m_chkXmlFilePerDriver, m_txtXmlDirectory, m_txtAccount,m_txtUser,m_txtUrl,m_lblXmlDirectory,m_lblUser,
															   m_lblAccount,m_lblUrl,m_txtProxyHost,m_txtProxyPort,m_txtProxyUserName,
															   m_txtProxyPassword,m_lblProxyHost,m_lblProxyPort,m_lblProxyUserName,
															   m_lblProxyPassword,m_lblServiceID,m_cboServiceID });
			// SuspendLayout and ResumeLayout bracket the bulk add so that the panel lays itself
			// out once, not once for every control.
			inPanelContent.ResumeLayout();
			
			// All controls added to ContentNavBar Panel
			inPanelContentNavBar.SuspendLayout();
			inPanelContentNavBar.Controls.Clear();
			// Only the two command buttons go on the navigation bar.
			inPanelContentNavBar.Controls.AddRange(new Control[] {m_cmdOk , m_cmdCancel});
			inPanelContentNavBar.ResumeLayout();

			// Clear Country Identifier panel
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			// The country panel is emptied and left empty while this screen is shown.
			inPanelCountryIdentifier.ResumeLayout();

			#endregion Control Variables Add

			//Giving the additional information to the call back method
			inAppWindow.CallbackListener = new CallbackDelegate(this.ReceiveCallback);
			//Giving the additional information to the result method
			inAppWindow.ResultListener = new ResultDelegate(this.ResultedCallback);

			#region Instantiate Variables

			// Both flags start false so that the result callback reports no save and the dirty
			// check starts clean.
			m_bResult = false;
			m_bDirty = false;			

			#endregion Instantiate Variables

			#region Other Initializations

			// Set the help context for the form
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["USC"]);

			#endregion Other Initializations

			// Load the fields in the screen
			LoadParameters ( );
		}
		/// <summary>
		/// LoadParameters
		/// </summary>
		private void LoadParameters ( )
		{

			// Any exception, such as a missing table, a missing service list or a DBNull cast, is
			// caught below and shown as a single load-failure message, and the fields may then be
			// only partly filled.
			try
			{
				#region  Variables
				// These locals hold each parameter value before it is copied into its control.
				string 	strUrl, strAccount, strUser, strPassword, strXmlDirectory, strProxyHost, strProxyPort,
					strProxyUser,strProxyPassword;
				  
				DataSet ds = null;
				DataSet dsMultiple = null ;
				
				
				// The region code keys the single-value query and the account ID keys the
				// multiple-value query.
				string strRegionId = Globals.OperCode;
				string strAccountId = Globals.AccountId;
				#endregion Variables
			
				// The log message names combo boxes, but this line runs before all field loading.
				Logger.GetInstance().Log("Loading the ComboBoxes" , "LoadParameters" , "UIContactTISWebSettings.cs");
				
				#region Clearing Control values

				 // Cleared so that a reload does not hit Hashtable.Add with keys that already
				 // exist, which would throw.
				 HtGlobal.Clear();
				 
				// Clear ServiceID
				m_cboServiceID.Items.Clear();

				#endregion
 
				#region Variables Initialization

				// Maps KF_PARAM_NAME to KF_PARAM_VALUE for the region; Add throws if the same
				// parameter name appears twice in the table.
				Hashtable htResultTISWeb = new Hashtable();
				
				// reset the ToolTips on the Button Ok and Cancel
				ToolTipUsage ( ); 

				// hash table to hold multiple parameter elements
				htResultTISWeb.Clear();

				// hash table object hold the mutilple table names and their corresponding arraylist object
				HtGlobal.Clear();

				#endregion Variables Initialization
				
				#region Database Connection Error Handling

				//Assigning the Result values into the dataset
				int result	 = new BOSettings().GetTISWebSetting(strRegionId,out ds);

				// Both queries run before either result is checked.
				int resultMultiple;
				
					// Fills dsMultiple with the rows of KT_APP_PARAM_SETTINGS for the account;
					// these rows feed the service ID list.
					resultMultiple = new BOSettings().GetTISWebSettingMultiple(strAccountId, out dsMultiple);
			
				// Fields are filled only when both queries succeed. An error from the first query
				// is reported below, while an error from only the second one passes both branches
				// with no message and leaves the combo empty.
				if((int)ErrorCodes.ERR_NONE		==	result && (int)ErrorCodes.ERR_NONE == resultMultiple)
				{

					// put the elements in the hash table
					int intCount = 0;					
					// Copies every region parameter row into htResultTISWeb so the fields below
					// can be looked up by name.
					for(intCount=0 ; intCount < ds.Tables["KT_PARAM_SETTINGS"].Rows.Count; intCount ++)
					{
						htResultTISWeb.Add(ds.Tables["KT_PARAM_SETTINGS"].Rows[intCount]["KF_PARAM_NAME"], ds.Tables["KT_PARAM_SETTINGS"].Rows[intCount]["KF_PARAM_VALUE"]);
					}
					#region Combo Box ProductType

					// Restarts the row index for the multiple-value table, which the for loop
					// below continues from.
					intCount=0;

					// get the different table names and their corresponding elemnts in to hash table
					for(; intCount < dsMultiple.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count; intCount++)
					{

						// Each pass of the outer loop collects one run of rows that share the same
						// name. For names A, A, B the run gives A:[v1,v2] and B:[v3], so rows with
						// the same name must sit next to each other.
						ArrayList listTableArray = new ArrayList();
						string strCurrTabName;
						string strCompareTabName;
						strCurrTabName = dsMultiple.Tables["KT_APP_PARAM_SETTINGS"].Rows[intCount]["KF_PARAM_NAME"].ToString();
						strCompareTabName = strCurrTabName;
					
						// Names are trimmed on both sides before comparing, so "ServiceId " and
						// "ServiceId" fall into the same group.
						while(strCompareTabName.Trim().Equals(strCurrTabName.Trim()))
						{
							listTableArray.Add( Convert.ToString(dsMultiple.Tables["KT_APP_PARAM_SETTINGS"].Rows[intCount]["KF_PARAM_VALUE"]) );
							intCount++;
							// Stops at the last row so the name lookup below never reads past the
							// end of the table.
							if(intCount >= dsMultiple.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count)
							{
								break;
							}
							strCompareTabName = Convert.ToString(dsMultiple.Tables["KT_APP_PARAM_SETTINGS"].Rows[intCount]["KF_PARAM_NAME"]);
						
						}
							// A name that appears again after another name in between is added a
							// second time, and Hashtable.Add then throws into the catch below.
							HtGlobal.Add(strCurrTabName, listTableArray);
							// The inner loop leaves intCount on the first row of the next group;
							// stepping back one makes the for loop's increment land on that row.
							// Tracing A, A, B: the inner loop stops at 2, this sets 1, and the
							// increment gives 2, which is B.
							intCount = intCount - 1;
					}

					// Null when no "ServiceId" rows exist; arrayList.Count then throws and the
					// catch reports a load failure.
					ArrayList arrayList = (ArrayList)HtGlobal["ServiceId"];
					
					// The array is sized to all service IDs, and each entry with a resource text
					// is stored at the position of its combo item.
					m_arrServiceID = new string[arrayList.Count];

					// Walks the raw service IDs in their stored order.
					for (int count = 0; count < arrayList.Count; count++)
					{
						// A service ID with no localized text is left out of the combo and the
						// array.
						if(ResourceHandler.GetValue("Servicetxt." + Convert.ToString(arrayList[count]), Globals.GetInstance().Culture) != "")
						{
							// Items.Add returns the index of the new item, so array and combo stay
							// aligned even when an ID is skipped. For IDs X, Y, Z where Y has no
							// text, the combo holds texts for X and Z at 0 and 1, the array holds
							// X and Z at 0 and 1, and index 2 stays null.
							m_arrServiceID[m_cboServiceID.Items.Add(ResourceHandler.GetValue("Servicetxt." + Convert.ToString(arrayList[count]), Globals.GetInstance().Culture))] = Convert.ToString(arrayList[count]);
						}
					}
					#endregion Combo Box ProductType

					#region Setting values to Control

					// ServiceID
					string strServiceID = (String)htResultTISWeb["ServiceId"];
					// Selects by localized text. If the stored ID has no resource text, no item
					// matches and no service is selected, so a later Ok throws on index -1.
					m_cboServiceID.Text = ResourceHandler.GetValue("Servicetxt." + strServiceID, Globals.GetInstance().Culture);
					// The snapshot takes what the combo actually shows, not the raw stored ID.
					m_strServiceID = m_cboServiceID.Text;

					// Url
					strUrl							= (System.String)htResultTISWeb["URL"];
					// AppendURL is kept only in the field and is not shown on screen.
					AppendURL						= (System.String)htResultTISWeb["AppendURL"];
					// A direct string cast throws InvalidCastException when the stored value is
					// DBNull, and the catch then reports a load failure. The same applies to
					// account, user, proxy user and the passwords.
					m_txtUrl.Text						= strUrl;
					m_strURL = m_txtUrl.Text;

					// Account
					strAccount						= (System.String)htResultTISWeb["Account"];
					m_txtAccount.Text					= strAccount;
					m_strAccount = m_txtAccount.Text;

					// User
					strUser						= (System.String)htResultTISWeb["User"];
					m_txtUser.Text						= strUser;
					m_strUser = m_txtUser.Text;

					// Xml directory
					strXmlDirectory						= Convert.ToString(htResultTISWeb["XmlDirectory"]);
					// A DBNull or empty stored directory falls back to the XML folder under the
					// install path read from the registry.
					if(htResultTISWeb["XmlDirectory"] == System.DBNull.Value || strXmlDirectory == "")
					{
						// The install path comes from the local-machine registry through
						// RegistryHandler.
						string strApp = RegistryHandler.ReadValueLM("TISOffice_HOME","SOFTWARE\\QUARIREX\\TISOffice\\Common");
						// If the install path is C:\App, the directory shown is C:\App\XML.
						strXmlDirectory		=	strApp + '\\' + "XML";
						m_txtXmlDirectory.Text	= strXmlDirectory;
						m_strXmlDirectory = m_txtXmlDirectory.Text;
					}
					else
					{
						// A stored, non-empty directory is shown as it is, with no check that it
						// exists until Ok is clicked.
						strXmlDirectory		= (System.String)htResultTISWeb["XmlDirectory"];
						m_txtXmlDirectory.Text	= strXmlDirectory;
						m_strXmlDirectory = m_txtXmlDirectory.Text;
					}

					// ProxyHost: the stored host and port; the system's default proxy only where no
					// host is stored.
					string strStoredProxyHost = Convert.ToString(htResultTISWeb["ProxyHost"]);
					// GetDefaultProxy returns the system proxy settings; its Address is null when
					// no proxy is configured.
					System.Net.WebProxy objWeb = System.Net.WebProxy.GetDefaultProxy();
				
					if(objWeb.Address != null && strStoredProxyHost == "")
					{
						strProxyHost = objWeb.Address.Host;
						// Writes to the shared global Settings right away, although the database
						// is updated only when Ok saves.
						Globals.GetInstance().Settings["ProxyHost"]			= strProxyHost;
					}
					else
					{
						// A stored host wins even if a system proxy exists, and its stored port is
						// then used even if that port is empty.
						strProxyHost = strStoredProxyHost; 
					}
					m_txtProxyHost.Text					= strProxyHost ;
					m_strProxyHost = m_txtProxyHost.Text;

					// ProxyPort
					if(objWeb.Address != null && strStoredProxyHost == "")
					{
						// Same condition as for the host, so host and port always come from the
						// same source.
						strProxyPort = Convert.ToString(objWeb.Address.Port);
						Globals.GetInstance().Settings["ProxyPort"]			= strProxyPort;

					}
					else
					{
						// Convert.ToString turns a DBNull port into an empty string.
						strProxyPort	=	Convert.ToString(htResultTISWeb["ProxyPort"]);
					}
					m_txtProxyPort.Text					= strProxyPort;
					m_strProxyPort = m_txtProxyPort.Text;

					// Proxy User					
					strProxyUser						= (System.String)htResultTISWeb["ProxyUser"];
					m_txtProxyUserName.Text						= strProxyUser;
					m_strProxyUserName = m_txtProxyUserName.Text;

					// ProxyPassword
					strProxyPassword						= (System.String)htResultTISWeb["ProxyPassword"];
					m_txtProxyPassword.Text						= strProxyPassword;
					m_strProxyPassword = m_txtProxyPassword.Text;

					// Password
					strPassword						= (System.String)htResultTISWeb["Password"];
					m_txtPassword.Text						= strPassword;
					m_strPassword = m_txtPassword.Text;

					// Re-Type Password
					m_txtReEnterPassword.Text						= strPassword;
					m_strReEnterPassword = m_txtReEnterPassword.Text;

					// Cleared only after every control and snapshot is set, so the snapshots now
					// equal the controls exactly.
					m_bDirty = false;	// reset the flag

					// ResultSet for User Credential
					string ResultSetDate = null;
					// Searches by column position for the URL row of this region: column 0 equal
					// to "9", column 1 equal to "URL", and column 3 equal to the region code.
					for (int count = 0; count < ds.Tables["KT_PARAM_SETTINGS"].Rows.Count; count++)
					{
						if(ds.Tables["KT_PARAM_SETTINGS"].Rows[count][0].ToString()=="9" && 
							ds.Tables["KT_PARAM_SETTINGS"].Rows[count][1].ToString()=="URL" 
							&& ds.Tables["KT_PARAM_SETTINGS"].Rows[count][3].ToString()==strRegionId)
						{
							// Takes the update date of the first matching row only.
							ResultSetDate = ds.Tables["KT_PARAM_SETTINGS"].Rows[count]["KF_UPDATE_DATE"].ToString();
							break;
						}
					}
						// If no row matched, ResultSetDate stays null and Convert.ToDateTime
						// returns DateTime.MinValue.
						dtUrlDT = Convert.ToDateTime(ResultSetDate);
					#endregion Setting values to Control
				}
				else if((int)ErrorCodes.ERR_NONE	!=	result)
				{
					// Only the first query's error code is turned into the message shown below.
					Logger.GetInstance().Log("Error :+Problem with Loading Multiple values in TextBoxes" , "LoadParameters" , "UIContactTISWebSettings.cs");
					// ErrorHandler maps the numeric result code to a message in the current
					// culture.
					MessageBox.Show( ErrorHandler.GetErrorMessage(result,Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK , MessageBoxIcon.Hand );
				}
				#endregion Database Connection Error Handling
			}
			catch(Exception exchandle)
			{
				// Only the exception message is logged, without the stack trace.
				Logger.GetInstance().Log("Error :" + exchandle.Message  , "LoadParameters" , "UIContactTISWebSettings.cs");
				MessageBox.Show( ResourceHandler.GetValue("TISWeb.FailToLoad", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK , MessageBoxIcon.Hand );
			}
		}

		/// <summary>
		/// Handles the Click Event for Button "Ok"
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void m_cmdOk_Click (object sender, System.EventArgs e)
		{	
			// Any exception in validation or saving, including a null or empty AppendURL or a
			// combo with nothing selected, ends at the catch below with a generic failure message.
			try
			{
				// Reset first so that ResultedCallback reports false unless this click ends in a
				// successful save.
				m_bResult = false;

				// Compared untrimmed, so a URL made only of spaces passes this check.
				if(m_txtUrl.Text == "")
				{
					MessageBox.Show ( ResourceHandler.GetValue("ContactTISWebSetting.mandatoryURL", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					m_txtUrl.Focus();
					return;
				}

				if(m_txtXmlDirectory.Text == "")
				{
					MessageBox.Show ( ResourceHandler.GetValue("ContactTISWebSetting.mandatoryXML", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					m_txtXmlDirectory.Focus();
					return;
				}

				// An empty port is allowed; a non-empty one must pass Validator.CheckNumeric, or
				// it is cleared and focused.
				if (m_txtProxyPort.Text != null && m_txtProxyPort.Text.Trim().Length > 0)				
				{
					if ( !Validator.CheckNumeric ( m_txtProxyPort.Text ) )				
					{
						MessageBox.Show ( ResourceHandler.GetValue("ContactTISWebSetting.checkNumeric", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						m_txtProxyPort.Text = "";					
						m_txtProxyPort.Focus();
						return;
					}	
				}

				// Only a missing re-entry is checked here; a mismatch is handled when the re-entry
				// box loses focus.
				if(m_txtPassword.Text != "" && m_txtReEnterPassword.Text =="")
				{
					MessageBox.Show ( ResourceHandler.GetValue("ContactTISWebSetting.reenter", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					m_txtPassword.Text = "";
					m_txtPassword.Focus();
					return;
				}

				// The directory must exist on disk before anything is saved; the path is trimmed
				// for the check.
				if(m_txtXmlDirectory.Text != "")
				{  
					DirectoryInfo dirinfo = null;

					bool dirExists;
					// Directory.Exists returns false rather than throwing for an empty or
					// malformed path.
					dirExists = Directory.Exists(m_txtXmlDirectory.Text.Trim());
					
					if(dirExists)
						dirinfo = new DirectoryInfo(m_txtXmlDirectory.Text.Trim());

					// Either condition means the directory was not found, so the save stops here.
					if ((dirinfo == null || !dirExists))
					{
						MessageBox.Show ( ResourceHandler.GetValue("SettingTIS.verifyXml", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK, MessageBoxIcon.Hand );
						m_txtXmlDirectory.Focus();
						return;
					}
				}

				string strAppendUrl = m_txtUrl.Text;
				bool bEndsWith = strAppendUrl.EndsWith("/");
				if(!bEndsWith)
				{
					strAppendUrl = strAppendUrl + "/";
				}				

				// Trimmed text is written back into the boxes so that the value object and the
				// snapshots taken after the save see the same text.
				m_txtAccount.Text = m_txtAccount.Text.Trim();
				m_txtProxyHost.Text = m_txtProxyHost.Text.Trim();
				m_txtProxyPort.Text = m_txtProxyPort.Text.Trim();
				m_txtProxyUserName.Text = m_txtProxyUserName.Text.Trim();
				m_txtProxyPassword.Text = m_txtProxyPassword.Text.Trim();
				m_txtUser.Text = m_txtUser.Text.Trim();
				m_txtPassword.Text = m_txtPassword.Text.Trim();
				// Both password boxes are trimmed the same way, so a pair that differed only by
				// surrounding spaces is saved as equal.
				m_txtReEnterPassword.Text = m_txtReEnterPassword.Text.Trim();
				
				// Always true after the checks above, so the save block runs whenever validation
				// passes.
				if(m_txtUrl.Text != "" && m_txtXmlDirectory.Text != "")
				{				
					strAppendUrl = strAppendUrl.Replace(AppendURL,"");
					Hashtable	objCurrTISWebSettings = null;
					
					// The value object carries every field to the business layer in one call.
					VOTISWebSetting objTISWebSetting = new	VOTISWebSetting();

					objTISWebSetting.URL	  = strAppendUrl;				
					objTISWebSetting.Account = m_txtAccount.Text;
					objTISWebSetting.User	= m_txtUser.Text;					
					objTISWebSetting.Passwd = m_txtPassword.Text;
					objTISWebSetting.ReEnterPasswd = m_txtReEnterPassword.Text;
					objTISWebSetting.XMLDir = m_txtXmlDirectory.Text;				
					objTISWebSetting.PoxyHost = m_txtProxyHost.Text;
					objTISWebSetting.PoxyPort = m_txtProxyPort.Text;
					objTISWebSetting.PoxyUser = m_txtProxyUserName.Text;
					objTISWebSetting.PoxyPassword = m_txtProxyPassword.Text;
					// Throws if nothing is selected (index -1).
					objTISWebSetting.ServiceID = m_arrServiceID[m_cboServiceID.SelectedIndex];
					// Sends the update date read at load time along with the new values.
					objTISWebSetting.dtUrl = dtUrlDT;

					//	Assigning the selected country Id
					string strRegionId	=	Globals.OperCode;				

					// One BOSettings instance serves both the save and the reload of the current
					// settings.
					BOSettings	objBORnFSetting = new BOSettings();

					// A result other than ERR_NONE is treated as a concurrency failure in the else
					// branch.
					int result	=	objBORnFSetting.SaveTISWebSetting(strRegionId, objTISWebSetting); 
			
					// check for the results 
					if(result == (int)ErrorCodes.ERR_NONE)
					{
						// reset the flag
						m_bDirty = false;
						// Read by ResultedCallback to tell the main window that the save
						// succeeded.
						m_bResult = true;
						// load back the fields
						objBORnFSetting.GetCurrentSettings(ref objCurrTISWebSettings);
						// Replaces the whole global Settings table with the freshly read settings.
						Globals.GetInstance().Settings = objCurrTISWebSettings;
						// Snapshots are set to the saved values so that no unsaved edits are
						// detected.
						m_strURL = m_txtUrl.Text;
						m_strUser = m_txtUser.Text;
						m_strAccount = m_txtAccount.Text;
						m_strPassword = m_txtPassword.Text;
						m_strReEnterPassword = m_txtReEnterPassword.Text;
						m_strXmlDirectory = m_txtXmlDirectory.Text;
						m_strProxyHost = m_txtProxyHost.Text;
						m_strProxyPort = m_txtProxyPort.Text;
						m_strProxyUserName = m_txtProxyUserName.Text;
						m_strProxyPassword = m_txtProxyPassword.Text;
						m_strServiceID = m_cboServiceID.Text;
						// Reloads from the database, so the URL box then shows the URL as it was
						// stored, with AppendURL removed.
						LoadParameters ( );
						MessageBox.Show ( ResourceHandler.GetValue("ContactTISWebSetting.Save", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}				
					else
					{
						// Indication for a failed save
						Logger.GetInstance().Log("Error :+Problem with Saving Combo Boxes" , "LoadParameters" , "UIContactTISWebSettings.cs");
						// On failure the user's edits are discarded by the reload that follows.
						MessageBox.Show ( ResourceHandler.GetValue("Conncurrency.error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						LoadParameters ( );
					}
				}	
			}
			catch(Exception exchandle)
			{
				// The log entry names LoadParameters, but the error comes from the save path.
				Logger.GetInstance().Log("Error :" + exchandle.Message  , "LoadParameters" , "UIContactTISWebSettings.cs");
				MessageBox.Show ( ResourceHandler.GetValue("ContactTISWebSetting.Fail", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Handles the Click Event for Button "XmlDirectory"
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void m_cmdXmlDirectory_Click ( object sender , System.EventArgs e )
		{
			// Recreates the browser only if the field has been set to null.
			if ( m_FolderBrowser == null )
				m_FolderBrowser = new FolderBrowser();

			// The flag blocks a second dialog while the first is showing.
			if (!m_bFolderBrowserOpen)
			{
				m_bFolderBrowserOpen = true;
				// ShowDialog blocks until the dialog closes, and only then is the flag cleared.
				m_FolderBrowser.ShowDialog();
				m_bFolderBrowserOpen = false;
			}
			// A blank or null path leaves the current directory text unchanged.
			if ( m_FolderBrowser.DirectoryPath != null && m_FolderBrowser.DirectoryPath.Trim().Length > 0 )
				m_txtXmlDirectory.Text = m_FolderBrowser.DirectoryPath;
		}

		/// <summary>
		/// Handles the Click Event for Button "Cancel"
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void m_cmdCancel_Click (object sender, System.EventArgs e)
		{
			// clear the combo box
			HtGlobal.Clear();
			// The reload below rebuilds the combo and the table, so both start empty.
			m_cboServiceID.Items.Clear();

			// Cleared before the reload, which puts back the stored values and resets the
			// snapshots.
			m_bDirty = false;
			// Any failure during the reload is handled inside LoadParameters.
			LoadParameters ( );
		}

		/// <summary>
		/// Handles the Leave Event for m_txtUrl
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void m_txtUrl_Leave(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// Handles the Leave Event for m_txtReEnterPassword
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void m_txtReEnterPassword_Leave(object sender, System.EventArgs e)
		{
			// Get the first password	
			string strPassword = m_txtPassword.Text;

			// Get the reentered password
			string strReEnterPassword = m_txtReEnterPassword.Text;

			// compare both
			if(strPassword.Equals(strReEnterPassword))
			{
			}
			else
			{
				// On a mismatch such as "abc" against "abd", both boxes are cleared and the user
				// must type the password again from the first box.
				MessageBox.Show ( ResourceHandler.GetValue("ContactTISWebSetting.password", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// Clearing both boxes makes them match, so the Ok check for a missing re-entry
				// applies only if the first box is filled in again.
				m_txtPassword.Text = "";
				m_txtReEnterPassword.Text = "";
				// Focus returns to the first password box so the pair is entered again in order.
				m_txtPassword.Focus();
			}
		}

		/// <summary>
		/// Handles the Leave Event for m_txtPassword
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void m_txtPassword_Leave(object sender, System.EventArgs e)
		{
			// Passwords shorter than five characters are reported, but the text is not cleared.
			// Focus is set before the message box opens.
			if (m_txtPassword.Text.Length < 5)
			{
				Logger.GetInstance().Log("Error : Password Length should be atleast 5 characters long", "m_txtPassword_Leave" , "UIContactTISWebSettings" );
				m_txtPassword.Focus();
				MessageBox.Show ( ResourceHandler.GetValue("SettingTIS.passwordError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Sets the tool tip for the button
		/// </summary>
		private void ToolTipUsage()
		{
			// A failure while building the tooltips is logged and shown, but does not stop
			// LoadParameters.
			try
			{
				// A null Hint setting converts to false, so no tooltips are shown; a non-boolean
				// string throws and is caught below.
				bool bToolTip = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if(bToolTip)
				{
					// creation of tooltip objects
					ToolTip ToolTipDemo = new ToolTip();
				
					// set up the delays for the tooltip
					ToolTipDemo.AutoPopDelay = 5000;
					// Delays are in milliseconds: a tooltip appears after 200 ms, moves between
					// controls after 500 ms and hides after 5000 ms.
					ToolTipDemo.InitialDelay = 200;
					ToolTipDemo.ReshowDelay = 500;

					// Force the ToolTip text to be displayed whether or not the form is active
					ToolTipDemo.ShowAlways = true;
				
					// Set up the ToolTip text for the Buttons.
					ToolTipDemo.SetToolTip(this.m_cmdOk, ResourceHandler.GetValue("Setting.OkToolTip" , Globals.GetInstance().Culture));
					// Only the Ok and Cancel buttons receive tooltips.
					ToolTipDemo.SetToolTip(this.m_cmdCancel, ResourceHandler.GetValue("Setting.CancelToolTip" , Globals.GetInstance().Culture));
				}
			}
			catch(Exception exchandle)
			{
				Logger.GetInstance().Log("Error :" + exchandle.Message  , "ToolTipUsage" , "UIContactTISWebSettings.cs");
				MessageBox.Show ( ResourceHandler.GetValue("TISWeb.ToolTip", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK , MessageBoxIcon.Hand );

			}
		}
		
		#region Call Back Function

		/// Receives a callback from the MainWindow
		/// <param name="objRetVal">Additional information</param>
		public object ReceiveCallback( object objRetVal )
		{
			// Change the value of the "Dirty" flag, if any of the values has been changed
			if ( m_strURL != m_txtUrl.Text ) m_bDirty = true;
			// Each field is compared with its snapshot, so typing a change and then undoing it
			// counts as no edit.
			if ( m_strUser != m_txtUser.Text ) m_bDirty = true;
			if ( m_strAccount != m_txtAccount.Text ) m_bDirty = true;
			if ( m_strPassword != m_txtPassword.Text ) m_bDirty = true;
			if ( m_strReEnterPassword != m_txtReEnterPassword.Text ) m_bDirty = true;
			if ( m_strXmlDirectory != m_txtXmlDirectory.Text ) m_bDirty = true;
			if ( m_strProxyHost != m_txtProxyHost.Text ) m_bDirty = true;
			if ( m_strProxyPort != m_txtProxyPort.Text ) m_bDirty = true;
			if ( m_strProxyUserName != m_txtProxyUserName.Text ) m_bDirty = true;
			if ( m_strProxyPassword != m_txtProxyPassword.Text ) m_bDirty = true;
			// The combo is compared by its localized text, matching what LoadParameters stored in
			// the snapshot.
			if ( m_strServiceID != m_cboServiceID.Text ) m_bDirty = true;

			// If Dirty, ask whether to save them or not
			if ( m_bDirty )
			{
				// Cleared before asking; the next call works the flag out again from the snapshots
				// anyway.
				m_bDirty = false;
				if( MessageBox.Show ( ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					// Answering Yes returns the Ok button object to the caller; No, or no edits at
					// all, returns null.
					return m_cmdOk;
				}
				else
				{
					// Edits are kept in the controls when the user declines; this method neither
					// saves nor reloads.
					return null;
				}
			}
			else
				return null;
		}

		/// <summary>
		/// Receives a callback from the Result method
		/// </summary>
		/// <param name="objRetVal">Additional information</param>
		public object ResultedCallback( object objRetVal )
		{
			// True only after an Ok click whose save succeeded; every Ok click resets it, and so
			// does the constructor.
			return m_bResult;
		}
		#endregion Call Back Function
	}
}
