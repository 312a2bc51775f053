/*
 * Runs the login screen inside the host window's panels: the constructor builds the controls,
 * fills in the last company and user codes, then calls CheckSWKey, which reads the licence rows
 * and sets the per-module flags in the Globals singleton. CmdOK checks the typed fields, asks
 * BOLogin to validate the account, and applies further gates: single-account limits when no
 * company module is licensed, server version, dongle or database run-date updates, and concurrent
 * users. It then loads the session data into Globals and opens the company utilities or the main
 * screen. After that it checks permissions and saves an analysis rule derived from settings.
 * CheckSWKey must run before CmdOK, because CmdOK branches on the flags it sets. The instance
 * fields m_flagControl, m_flagStatus, iFlag and strErrMessage carry results between the helper
 * methods and CmdOK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using System.Security;
using System.Collections;
using System.Data.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for Login.
	/// </summary>
	public class Login
	{
		/// <summary>
		/// The login controls are built in code by the four-argument constructor rather than by a
		/// designer, and are placed into the host window's panels instead of a form of their own.
		/// </summary>
		private GroupBox grpLogin;
		private Button cmdCancel;
		private Button cmdOK;
		private Label lblCompanyCode;
		private Label lblPasswd;
		private Label lblUserName;
		private Label lblLogin;
		private TextBox txtUserName;
		private TextBox txtPasswd;
		private TextBox txtCompanyCode;
        /// <summary>
        /// Host window; the constructor hides its Home, Help and Logoff commands, and CmdOK shows
        /// them again, reads its LoggedIn state and hands it the next screen.
        /// </summary>
        private MainWindow appWindow;
        private Panel pnlContent;
        private Panel pnlContentNavBar;
        private Panel pnlCountryIdentifier;
        /// <summary>
        /// Used only by the constructor to fetch stored company and user codes; the other methods
        /// each create their own BOLogin.
        /// </summary>
        private BOLogin m_LoginBO;
        /// <summary>
        /// Output buffers for BOLogin.GetCompanyCode, copied upper-cased into the text boxes when
        /// the company field starts out empty.
        /// </summary>
        private string strCompanyCode;
        private string strUserName;
        /// <summary>
        /// Created at the end of the constructor. CmdOK fills in the codes and encrypted password,
        /// passes it by ref to ValidateLogin, and then reads AccountId, OperCode, Culture and role
        /// data back from it.
        /// </summary>
        private VOUser m_objVOUser = null;
        /// <summary>
        /// Licence rows from the KT_MODULE table. Row 0 holds the software key, revocation key and
        /// enabled flag that CheckSWKey checks first.
        /// </summary>
        private DataSet dsKeyScreen = null;
        /// <summary>
        /// Copies of the Globals module flags, set by CheckSWKey when a module's key validates and
        /// reset by UpdateLoginInfoInDongle when the dongle licence call fails.
        /// </summary>
        public bool m_flagCompany = false;
        public bool m_flagDriverReport = false;
        public bool m_flagScanner = false;
        /// <summary>
        /// Set by CheckForConnUsers when the user declines to take over from another host. CmdOK
        /// then exits the application after building the main screen, and CheckReminder skips the
        /// reminder backup.
        /// </summary>
        public bool m_flagControl = false;
        /// <summary>
        /// Ensures the dongle presence check in CheckSWKey runs at most once per instance, however
        /// many dongle-keyed modules the loop meets.
        /// </summary>
        public bool m_CheckStatus = false;
        /// <summary>
        /// Set when CheckServerVersion fails. The finally block of CmdOK reads it and exits the
        /// application.
        /// </summary>
        private bool m_flagStatus = false;
        private bool m_NoLicence = false;
        /// <summary>
        /// Set when a dongle call returns -4. CheckSWKey then shows the Login.DongleFails message
        /// once after its module loop instead of once per module.
        /// </summary>
        private bool m_DemoModeMessage = false;
        private bool m_flagArchive = false;
        private bool m_flagVehicleReport = false;
        private bool m_flagInfringement = false;
        /// <summary>
        /// Accumulates one line per missing registry or folder permission from RegistryPermissions
        /// and FolderPermissions. CmdOK shows it when it is not empty.
        /// </summary>
        private string strErrMessage = String.Empty;
        /// <summary>
        /// Filled from Environment.OSVersion in CmdOK after a successful login.
        /// </summary>
        int m_nMajorVer, m_nMinorVersion, m_nRevision, m_nBuildNumber;
        /// <summary>
        /// Set to 1 when the user answers Yes to the permissions question in CmdOK. The odometer
        /// check after it runs only while this is 0.
        /// </summary>
        int iFlag = 0;
        /// <summary>
        /// Full text shown in the permissions dialog: the Login.Permissions resource text followed
        /// by the accumulated strErrMessage lines.
        /// </summary>
        public string strErrMsg = null;
        /// <summary>
        /// Result of BOLogin.CheckOdoStatus; 0 makes CmdOK show the Login.OdoStatus information
        /// message.
        /// </summary>
        int m_OdoStatus;
        /// <summary>
        /// Native entry point used by FolderPermissions. The structure is marshalled as a pointer,
        /// and each of its fields is read afterwards as one folder's status, with 0 or 2 counted as
        /// missing access.
        /// </summary>
        [DllImportAttribute("permdll.dll")]
        public static extern void startProcess([In, MarshalAs(UnmanagedType.LPStruct)]MyStruct pStruct, string user, string path);

		/// <summary>
		/// Creates no controls and sets no host window. Only the four-argument constructor builds
		/// the screen and wires its event handlers.
		/// </summary>
		public Login()
		{
			strErrMessage = String.Empty;
		}

		#region Form Fields and Event Handlers

        /// <summary>
        /// Constructor Login
        /// </summary>
        /// <param name="inAppWindow"></param>
        /// <param name="inPanelContent"></param>
        /// <param name="inPanelContentNavBar"></param>
        /// <param name="inPanelCountryIdentifier"></param>
        public Login(MainWindow inAppWindow,
            ref Panel inPanelContent,
            ref Panel inPanelContentNavBar,
            ref Panel inPanelCountryIdentifier)
        {
            // Sets the help context to the topic stored under this key in HelpTopics, so help
            // opened from here matches the login screen.
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["LLO"]);
            appWindow = inAppWindow;
            // Home, Help and Logoff stay hidden until CmdOK completes a login. CmdOK turns Help
            // back on as soon as OK is pressed, even before the fields are validated.
            appWindow.ShowHome(false);
            appWindow.ShowHelp(false);
            appWindow.ShowLogoff(false);
            pnlContent = inPanelContent;
            pnlContentNavBar = inPanelContentNavBar;
            pnlCountryIdentifier = inPanelCountryIdentifier;
            m_LoginBO = new BOLogin();
            cmdCancel = new Button();
            cmdOK = new Button();
            grpLogin = new GroupBox();
            txtUserName = new TextBox();
            lblCompanyCode = new Label();
            txtPasswd = new TextBox();
            txtCompanyCode = new TextBox();
            lblPasswd = new Label();
            lblUserName = new Label();
            lblLogin = new Label();
            // The group box's layout is suspended while its child controls are configured.
            grpLogin.SuspendLayout();
            // 
            // cmdCancel
            // 
            cmdCancel.BackColor = SystemColors.ActiveBorder;
            // Font name, size and colour come from the Globals tables under the "ContentNavBar"
            // key. The size goes through double to single, so a stored "9" becomes a 9-point
            // regular font.
            cmdCancel.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),
                FontStyle.Regular, GraphicsUnit.Point, ((Byte)(  0)));
            cmdCancel.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
            // The icon path is a plain concatenation, so IconLocation must already end with a path
            // separator for the file to be found.
            cmdCancel.Image = new Bitmap(inAppWindow.Globals.IconLocation + "cancel.ico");
            cmdCancel.ImageAlign = ContentAlignment.TopCenter;
            // Both buttons are 68 pixels wide. OK sits at x 16 and Cancel at x 88, which leaves a
            // 4-pixel gap (16 + 68 + 4 = 88).
            cmdCancel.Location = new Point(88, 7);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(68, 40);
            cmdCancel.TabIndex = 24;
            cmdCancel.Text = ResourceHandler.GetValue("Login.Cancel", Globals.GetInstance().Culture);
            cmdCancel.TextAlign = ContentAlignment.BottomCenter;
            // Cancel only clears the three text boxes (see CmdCancel); it does not close the
            // screen.
            cmdCancel.Click += new EventHandler(CmdCancel);
            // 
            // cmdOK
            // 
            cmdOK.BackColor = SystemColors.ActiveBorder;
            cmdOK.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])),
                FontStyle.Regular, GraphicsUnit.Point, ((Byte)(  0)));
            cmdOK.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
            cmdOK.Image = new Bitmap(inAppWindow.Globals.IconLocation + "ok.ico");
            cmdOK.ImageAlign = ContentAlignment.TopCenter;
            cmdOK.Location = new Point(16, 7);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new Size(68, 40);
            cmdOK.TabIndex = 23;
            cmdOK.Text = ResourceHandler.GetValue("Login.OK", Globals.GetInstance().Culture);
            cmdOK.TextAlign = ContentAlignment.BottomCenter;
            cmdOK.Click += new EventHandler(CmdOK);
            // Making OK the host window's AcceptButton means pressing Enter in any field runs
            // CmdOK.
            inAppWindow.AcceptButton = cmdOK;
            // 
            // grpLogin
            // 
            grpLogin.Controls.AddRange(new Control[] {
                                                         txtUserName,
                                                         lblCompanyCode,
                                                         txtPasswd,
                                                         txtCompanyCode,
                                                         lblPasswd,
                                                         lblUserName});
            grpLogin.Location = new Point(16, 20);
            grpLogin.Name = "grpLogin";
            grpLogin.Size = new Size(440, 210);
            // The group box takes no tab stop, so tabbing moves straight through the text boxes in
            // their TabIndex order 3, 4, 5.
            grpLogin.TabIndex=128;
            grpLogin.TabStop=false;
            // 
            // lblCompanyCode
            // 
            lblCompanyCode.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),
                FontStyle.Regular, GraphicsUnit.Point, ((Byte)(  0)));
            lblCompanyCode.ForeColor = (Color) Globals.GetInstance().FontColour["Content"];
            // The three label and text box rows sit at y 40, 94 and 148, a 54-pixel step.
            lblCompanyCode.Location = new Point(16, 40);
            lblCompanyCode.Name = "lblCompanyCode";
            lblCompanyCode.Size = new Size(167, 24);
            lblCompanyCode.TabIndex = 0;
            lblCompanyCode.Text = ResourceHandler.GetValue("Login.CompanyCode", Globals.GetInstance().Culture);
            // 
            // lblUserName
            // 
            lblUserName.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),
                FontStyle.Regular, GraphicsUnit.Point, ((Byte)(  0)));
            lblUserName.ForeColor = (Color) Globals.GetInstance().FontColour["Content"];
            lblUserName.Location = new Point(16, 94);
            lblUserName.Name = "lblUserName";
            lblUserName.Size = new Size(136, 24);
            lblUserName.TabIndex = 1;
            lblUserName.Text = ResourceHandler.GetValue("Login.UserName", Globals.GetInstance().Culture);
            // 
            // lblPasswd
            // 
            lblPasswd.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),
                FontStyle.Regular, GraphicsUnit.Point, ((Byte)(  0)));
            lblPasswd.ForeColor = (Color) Globals.GetInstance().FontColour["Content"];
            lblPasswd.Location = new Point(16, 148);
            lblPasswd.Name = "lblPasswd";
            lblPasswd.Size = new Size(160, 24);
            lblPasswd.TabIndex = 2;
            lblPasswd.Text = ResourceHandler.GetValue("Login.Passwd", Globals.GetInstance().Culture);
            // 
            // txtCompanyCode
            // 
            txtCompanyCode.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),
                FontStyle.Regular, GraphicsUnit.Point, ((Byte)(  0)));
            // The text boxes start at x 184 and are 232 wide, ending at 416, inside the 440-wide
            // group box.
            txtCompanyCode.Location = new Point(184, 40);
            txtCompanyCode.Name = "txtCompanyCode";
            txtCompanyCode.Size = new Size(232, 22);
            txtCompanyCode.TabIndex = 3;
            txtCompanyCode.Text = "";
            // Caps on typed length: company code 20, user name 50, password 80 characters.
            txtCompanyCode.MaxLength = 20;
            // Each text box upper-cases its content when focus leaves it, so later comparisons in
            // CmdOK see upper-case text.
            txtCompanyCode.Leave += new System.EventHandler(TxtCompanyCodeLeave);
            // 
            // txtUserName
            // 
            txtUserName.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),
                FontStyle.Regular, GraphicsUnit.Point, ((Byte)(  0)));
            txtUserName.Location = new Point(184, 94);
            txtUserName.Name = "txtUserName";
            txtUserName.Size = new Size(232, 22);
            txtUserName.TabIndex = 4;
            txtUserName.Text = "";
            txtUserName.MaxLength = 50;
            txtUserName.Leave += new System.EventHandler(TxtUserNameLeave);
            // 
            // txtPasswd
            // 
            txtPasswd.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),
                FontStyle.Regular, GraphicsUnit.Point, ((Byte)(  0)));
            txtPasswd.Location = new Point(184, 148);
            txtPasswd.Name = "txtPasswd";
            txtPasswd.Size = new Size(232, 22);
            txtPasswd.TabIndex = 5;
            txtPasswd.Text = "";
            // Masks typed characters with '*'.
            txtPasswd.PasswordChar = '*';
            txtPasswd.MaxLength = 80;
            // Upper-casing the password on leave, together with the ToUpper in CmdOK before
            // encryption, makes password entry case-insensitive.
            txtPasswd.Leave += new System.EventHandler(TxtPasswordLeave);
            // 
            // lblLogin
            // 
            lblLogin.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),
                FontStyle.Regular, GraphicsUnit.Point, ((Byte)(  0)));
            lblLogin.Location = new Point(16, 16);
            lblLogin.Name = "lblLogin";
            lblLogin.Size = new Size(160, 24);
            lblLogin.TabIndex = 127;
            lblLogin.Text = "Login";
            // The resource value replaces the literal set just before it.
            lblLogin.Text = ResourceHandler.GetValue("Login.Login", Globals.GetInstance().Culture);
            // The country identifier panel is emptied so nothing from the previous screen stays
            // visible beside the login.
            inPanelCountryIdentifier.SuspendLayout();
            inPanelCountryIdentifier.Controls.Clear();
            inPanelCountryIdentifier.ResumeLayout();

            // Whatever the previous screen placed in the content panel is removed and replaced by
            // the login group box; the layout is suspended around the swap.
            inPanelContent.SuspendLayout();
            inPanelContent.Controls.Clear();
            inPanelContent.Controls.AddRange(new Control[] {
                                                           this.grpLogin});
            inPanelContent.ResumeLayout();

            inPanelContentNavBar.SuspendLayout();
            inPanelContentNavBar.Controls.Clear();
            // The nav bar holds only OK and Cancel while the login screen is shown.
            inPanelContentNavBar.Controls.AddRange(new Control[] { this.cmdOK,this.cmdCancel });
            inPanelContentNavBar.ResumeLayout();

            // Tooltips are attached after the buttons exist, since ShowToolTips binds to cmdOK and
            // cmdCancel directly.
            ShowToolTips();
            
			// Pre-fills from GlobalSessionInfo, which CmdOK writes after a successful login. A
			// missing entry converts to an empty string and leaves the field blank.
			txtUserName.Text = Convert.ToString(Globals.GetInstance().GlobalSessionInfo["UserCode"]).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            txtCompanyCode.Text = Convert.ToString(Globals.GetInstance().GlobalSessionInfo["CompanyCode"]).ToUpper(System.Globalization.CultureInfo.InvariantCulture);

			// With no remembered company code, the stored codes from BOLogin are used instead. On
			// failure, the message for error -153 is shown and the fields stay empty, but the
			// focus still moves to the company field.
			if( txtCompanyCode.Text.Trim().Length < 1)
			{
				int errStatus;
                errStatus = m_LoginBO.GetCompanyCode(ref strCompanyCode, ref strUserName);
                if (errStatus == (int)Errors.RETVAL_OK)
				{
					txtCompanyCode.Text = strCompanyCode.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
					txtUserName.Text = strUserName.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
                    System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(-153, Globals.GetInstance().Culture),
					    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Information);
                }

				// The else-if chain puts the focus on the first empty field. The password box has
				// just been created empty, so when both codes are known the focus lands there.
				txtCompanyCode.Focus();
			}
			else if (txtUserName.Text.Trim().Length < 1)
			{
				txtUserName.Focus();
			}
			else if (txtPasswd.Text.Trim().Length < 1)
			{
				txtPasswd.Focus();
			}

            // A fresh value object for CmdOK to fill. The licence check follows; its return value
            // is not used here, because its effect is carried by the flags it writes into Globals.
            m_objVOUser = new VOUser();
            CheckSWKey();
		}
        /// <summary>
        /// CheckSWKey checks if software key is valid.
        /// </summary>
        /// <returns></returns>
        public int CheckSWKey()
        {
            //This function verifies the Software key...
            dsKeyScreen = new DataSet();
            // GetSatusDetails fills KT_MODULE. Only row 0 is read here, for the software key and
            // the revocation key. ErrorCode is overwritten by the key validation below.
            dsKeyScreen.Clear();
            BOUtilities m_UtilitiesBO = new BOUtilities();
            int ErrorCode = m_UtilitiesBO.GetSatusDetails("1", ref dsKeyScreen);
            object val = dsKeyScreen.Tables["KT_MODULE"].Rows[0]["KF_SOFTWARE_KEY"];
            object val1 = dsKeyScreen.Tables["KT_MODULE"].Rows[0]["KF_REVOCATION_KEY"];
            BORegistration boRegistration = new BORegistration();
            // Utilities-only access is cleared first. Later steps set it again when the enabled
            // flag is "N", the key fails to validate, or a revocation key exists.
            appWindow.Globals.OnlyAccessUtility = false;
            // A revocation key in row 0 skips validation entirely and goes to the expired branch
            // at the end of the method.
            if (val1 == DBNull.Value)
            {
                string strKey = dsKeyScreen.Tables["KT_MODULE"].Rows[0]["KF_SOFTWARE_KEY"].ToString();
                VORegistry voReg = new VORegistry();
                string dongleServer = null;
                // The dongle number defaults to "0" when no dongle server is found, and
                // ValidateSoftwareKey receives that value.
                int dongleStatus = new BOUtilities().FindDongleOnServer(ref dongleServer);
                string dongleNumber = "0";
                if (dongleStatus == (int)Errors.RETVAL_OK)
                {
                    dongleNumber = new BOLogin().DongleNumber(dongleServer);
                }
                // ValidateSoftwareKey fills voReg. A negative code or a null voReg takes the
                // failure branch; Errors.RETVAL_OK takes the module loop; any other code takes the
                // last branch.
                ErrorCode = boRegistration.ValidateSoftwareKey(strKey, false, ref voReg, dongleNumber);
                string strUsers = Convert.ToString(dsKeyScreen.Tables["KT_MODULE"].Rows[0]["KF_ENABLED_FLAG"]);
                // An enabled flag of "N" on row 0 limits the session to utilities access. The key
                // check still runs after it.
                if (strUsers == "N")
                {
                    Globals.GetInstance().OnlyAccessUtility = true;
                }
                // Each failure code gets its own log entry and message. All of them then record
                // the key type, force utilities-only access and return -1.
                if (ErrorCode < 0 || voReg == null)
                {
                    if (ErrorCode == -121)
                    {
                        // Codes -121 and -124 show the same Login.SoftwareValidLater message with
                        // an information icon.
                        Logger.GetInstance().Log("Software is valid from a later date", "CheckSWKey", "Login");
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.SoftwareValidLater", Globals.GetInstance().Culture),
                         ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else if (ErrorCode == -123)
                    {
                        Logger.GetInstance().Log("System Date Altered", "CheckSWKey", "Login");
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.LastRunDate", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        // Lists every running process and compares each one with the localised
                        // main window title and a fixed process name.
                        Process[] pList = Process.GetProcesses();
                        string AppTitle = ResourceHandler.GetValue("MainWindow.Title", Globals.GetInstance().Culture);
                        string AppName = "TISOffice";
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("user cannot logon-->licence Over", "CheckSoftwareKey", "login");
                        for (int i = 0; i < pList.Length; i++)
                        {
                            try
                            {
                                // On the first process that matches by title or name, the current
                                // process is killed. The try/catch lets a process whose properties
                                // cannot be read, for example one that has already exited, be
                                // logged and skipped without ending the scan.
                                if (pList[i].MainWindowTitle == AppTitle || pList[i].ProcessName.ToString() == AppName)
                                {
                                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                                }
                            }
                            catch (Exception ex)
                            {
                                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Exception: " + ex.Message, "CheckSoftwareKey", "Login");
                            }
                        }
                    }
                    else if (ErrorCode == -112)
                    {
                        Logger.GetInstance().Log("Basic Module Software Key Incorrect, seems to have been tampered", "CheckSWKey", "Login");
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.BasicModuleKeyTampered", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    else if (ErrorCode == -124)
                    {
                        Logger.GetInstance().Log("Software is valid from a later date", "CheckSWKey", "Login");
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.SoftwareValidLater", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Every other failure code shows the Login.SoftwareExpiredInvalid message.
                        Logger.GetInstance().Log("Software has expired or the registry has been tempered with", "CheckSWKey", "Login");
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.SoftwareExpiredInvalid", Globals.GetInstance().Culture),
                         ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    Globals.GetInstance().KeyType = voReg.KeyType;
                    Globals.GetInstance().OnlyAccessUtility = true;
                    return -1;
                }
                else if (ErrorCode == (int)Errors.RETVAL_OK)
                {
                    DataSet dsModule = new DataSet();
                    // Reads all module rows so that each add-on module's own key can be checked.
                    int errorCode = new BOLogin().GetAllKeyDetails(ref dsModule);
                    int noOfModules = dsModule.Tables["KT_MODULE"].Rows.Count;
                    if (errorCode == (int)Errors.RETVAL_OK)
                    {
                        Hashtable mod_numuser = new Hashtable();
                        int loginRes = -1;
                        BOLogin boLogin = new BOLogin();
                        // Module id 1 is skipped. Revoked modules, modules without a software key,
                        // and modules whose enabled flag is "N" are skipped too, so only enabled,
                        // keyed and unrevoked modules set any flag.
                        for (int i = 0; i < noOfModules; i++)
                        {
                            int module_id = Convert.ToInt32(dsModule.Tables["KT_MODULE"].Rows[i]["KF_MODULE_ID"]);
                            if (module_id == 1)
                            {
                                continue;
                            }
                            else if (dsModule.Tables["KT_MODULE"].Rows[module_id - 1]["KF_REVOCATION_KEY"] != DBNull.Value)
                            {
                                continue;
                            }
                            else if (dsModule.Tables["KT_MODULE"].Rows[module_id - 1]["KF_SOFTWARE_KEY"] == DBNull.Value)
                            {
                                continue;
                            }
                            else
                            {
                                string moduleEnabled = Convert.ToString(dsModule.Tables["KT_MODULE"].Rows[module_id - 1]["KF_ENABLED_FLAG"]);
                                if (moduleEnabled == "N")
                                {
                                    continue;
                                }
                                else
                                {
                                    string key_type = dsModule.Tables["KT_MODULE"].Rows[module_id - 1]["KF_KEY_TYPE"].ToString();
                                    bool valLogin;
                                    // Key type "0" is validated against the database and sets the
                                    // plain flags such as CompanyFlag. Any other key type needs
                                    // the dongle and sets the matching "P" flags such as
                                    // CompanyFlagP.
                                    if (key_type == "0")
                                    {
                                        // Records each database-keyed module's KF_MAX_USERS.
                                        // Hashtable.Add throws on a duplicate module id, so each
                                        // module id must appear only once.
                                        mod_numuser.Add(dsModule.Tables["KT_MODULE"].Rows[module_id - 1]["KF_MODULE_ID"], dsModule.Tables["KT_MODULE"].Rows[module_id - 1]["KF_MAX_USERS"]);
                                        valLogin = boLogin.ValidateLoginKey(i, key_type, module_id, ref dsModule);
                                        if (valLogin)
                                        {
                                            // Module ids 2 to 7 map in turn to the company, driver
                                            // report, scanner, archive, vehicle report and
                                            // infringement flags. Any one of them also sets
                                            // BasicFlag.
                                            if (module_id == 2) {
                                                Globals.GetInstance().CompanyFlag = true;
                                                Globals.GetInstance().BasicFlag = true;
                                                m_flagCompany = Globals.GetInstance().CompanyFlag;
                                            }
                                            if (module_id == 3) {
                                                Globals.GetInstance().DriverReportFlag = true;
                                                Globals.GetInstance().BasicFlag = true;
                                                m_flagDriverReport = Globals.GetInstance().DriverReportFlag;
                                            }
                                            if (module_id == 4) {
                                                Globals.GetInstance().ScannerFlag = true;
                                                Globals.GetInstance().BasicFlag = true;
                                                m_flagScanner = Globals.GetInstance().ScannerFlag;
                                            }
                                            if (module_id == 5)
                                            {
                                                Globals.GetInstance().ArchiveFlag = true;
                                                Globals.GetInstance().BasicFlag = true;
                                                m_flagArchive = Globals.GetInstance().ArchiveFlag;
                                            }
                                            if (module_id == 6)
                                            {
                                                Globals.GetInstance().VehicleReportFlag = true;
                                                Globals.GetInstance().BasicFlag = true;
                                                m_flagVehicleReport = Globals.GetInstance().VehicleReportFlag;
                                            }
                                            if (module_id == 7)
                                            {
                                                Globals.GetInstance().InfringementFlag = true;
                                                Globals.GetInstance().BasicFlag = true;
                                                m_flagInfringement = Globals.GetInstance().InfringementFlag;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The first dongle-keyed module runs
                                        // ValidateDonglePresence and latches m_CheckStatus. Later
                                        // dongle modules reuse loginRes, so a failed first check
                                        // (any value other than Errors.RETVAL_OK) leaves every
                                        // dongle module unflagged.
                                        if (!m_CheckStatus)
                                        {
                                            loginRes = boLogin.ValidateDonglePresence(ref dsModule);
                                            m_CheckStatus = true;
                                            switch (loginRes)
                                            {
                                                // Each negative dongle result except -4 shows a
                                                // blocking message. The result is not OK, so the
                                                // module's flag stays unset below.
                                                case -1:
                                                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("packet.initalise", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                    break;
                                                case -2:
                                                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("dongle.initalise", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                    break;
                                                case -3:
                                                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("packet.contactServer", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                    break;
                                                case -4:
                                                    // For -4 no message is shown here. The flag defers a
                                                    // single Login.DongleFails message until after the
                                                    // loop.
                                                    m_DemoModeMessage = true;
                                                    break;
                                                case -5:
                                                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("dongle.Read", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                    break;
                                                case -6:
                                                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("dongle.SVDONumberNotMatch", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                    break;
                                                case -7:
                                                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("dongle.find", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                    break;
                                                case -8:
                                                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("login.canotLogon", Globals.GetInstance().Culture),
                                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                                    // For -8, after the message, the same process scan
                                                    // as in the date-altered branch kills the current
                                                    // process.
                                                    m_NoLicence = true;
                                                    Process[] pList = Process.GetProcesses();
                                                    string AppTitle = ResourceHandler.GetValue("MainWindow.Title", Globals.GetInstance().Culture);
                                                    string AppName = "TISOffice";
                                                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("user cannot logon-->licence Over", "CheckSoftwareKey", "login");
                                                    for (int p = 0; p < pList.Length; p++)
                                                    {
                                                        try
                                                        {
                                                            if (pList[p].MainWindowTitle == AppTitle || pList[p].ProcessName.ToString() == AppName)
                                                            {
                                                                System.Diagnostics.Process.GetCurrentProcess().Kill();
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Exception: " + ex.Message, "CheckSoftwareKey", "Login");
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                        // The dongle-keyed module's own key is checked only when
                                        // the one-time dongle check succeeded. If loginRes is
                                        // still -1 from its initial value, nothing happens.
                                        if (loginRes == (int)Errors.RETVAL_OK)
                                        {
                                            valLogin = false;
                                            valLogin = boLogin.ValidateLoginKey(i, key_type, module_id, ref dsModule);
                                            if (valLogin)
                                            {
                                                // Sets the dongle-variant global flag but copies the
                                                // non-P global into the instance field. Both global
                                                // variants are read later in CmdOK.
                                                if (module_id == 2) {
                                                    Globals.GetInstance().CompanyFlagP = true;
                                                    Globals.GetInstance().BasicFlag = true;
                                                    m_flagCompany = Globals.GetInstance().CompanyFlag;
                                                }
                                                if (module_id == 3) {
                                                    Globals.GetInstance().DriverReportFlagP = true;
                                                    Globals.GetInstance().BasicFlag = true;
                                                    m_flagDriverReport = Globals.GetInstance().DriverReportFlag;
                                                }
                                                if (module_id == 4) {
                                                    Globals.GetInstance().ScannerFlagP = true;
                                                    Globals.GetInstance().BasicFlag = true;
                                                    m_flagScanner = Globals.GetInstance().ScannerFlag;
                                                }
                                                if (module_id == 5)
                                                {
                                                    Globals.GetInstance().ArchiveFlagP = true;
                                                    Globals.GetInstance().BasicFlag = true;
                                                    m_flagArchive = Globals.GetInstance().ArchiveFlag;
                                                }
                                                if (module_id == 6)
                                                {
                                                    Globals.GetInstance().VehicleReportFlagP = true;
                                                    Globals.GetInstance().BasicFlag = true;
                                                    m_flagVehicleReport = Globals.GetInstance().VehicleReportFlag;
                                                }
                                                if (module_id == 7)
                                                {
                                                    Globals.GetInstance().InfringementFlagP = true;
                                                    Globals.GetInstance().BasicFlag = true;
                                                    m_flagInfringement = Globals.GetInstance().InfringementFlag;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The demo message is shown once here, after all modules are processed, and
                    // Globals.DongleNotFound records it for the rest of the application.
                    if (m_DemoModeMessage)
                    {
                        Globals.GetInstance().DongleNotFound = m_DemoModeMessage;
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.DongleFails", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // Returns OK whatever individual modules produced; their outcomes live only in
                    // the flags.
                    return (int)Errors.RETVAL_OK;
                }
                else
                {
                    // The last branch records the key type and allows full access. For key type
                    // "1" with 30 or fewer days left, String.Format places the day count into the
                    // Login.ValidityPeriod text, so 12 days shows that text with 12 inserted.
                    Globals.GetInstance().KeyType = voReg.KeyType;
                    Globals.GetInstance().OnlyAccessUtility = false;
                    string ValidityPeriod = ResourceHandler.GetValue("Login.ValidityPeriod", Globals.GetInstance().Culture);
                    if ((null != ValidityPeriod) && ValidityPeriod.Trim().Length > 0
                        && Globals.GetInstance().KeyType.Trim().Equals("1") && Globals.GetInstance().ValidityPeriod <= 30)
                    {
                        ValidityPeriod = String.Format(ValidityPeriod, Globals.GetInstance().ValidityPeriod);
                        System.Windows.Forms.MessageBox.Show(ValidityPeriod,
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // Lets the host window apply its demo handling after the key state is stored.
                    appWindow.CheckDemo();
                    return (int)Errors.RETVAL_OK;
                }
            }
            else
            {
                // A revoked key in row 0 is reported with the expired message and restricts the
                // session to utilities.
                string strRevo = dsKeyScreen.Tables["KT_MODULE"].Rows[0]["KF_REVOCATION_KEY"].ToString();
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Software has expired or the registry has been tempered with", "CheckSWKey", "Login");
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.SoftwareExpiredInvalid", Globals.GetInstance().Culture),
                 ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                Globals.GetInstance().OnlyAccessUtility = true;
                return -1;
            }
        }
	
		#endregion

        /// <summary>
        /// convert the user name to UpperCase
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">TextEventArgument</param>
        private void TxtUserNameLeave(object sender,System.EventArgs e)
        {
            // Upper-cases with the invariant culture, so the result does not depend on the user's
            // locale.
            this.txtUserName.Text=this.txtUserName.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///  convert the password to UpperCase
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgument</param>
        private void TxtPasswordLeave(object sender,System.EventArgs e)
        {
            // Upper-casing here means a password typed in lower case is stored and compared in
            // upper case.
            this.txtPasswd.Text=this.txtPasswd.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// convert the Company code to ToUpper
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgument</param>
        private void TxtCompanyCodeLeave(object sender,EventArgs e)
        {
            // The company code is upper-cased on leave, matching the upper-case pre-fill from the
            // constructor.
            this.txtCompanyCode.Text=this.txtCompanyCode.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Event Fired when login is called
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgument</param>
        private void   CmdOK(object   sender,   System.EventArgs  e)
        { 
            try
            {
                // Help becomes available as soon as OK is pressed, even if validation fails below.
                appWindow.ShowHelp(true);
                BOLogin boLogin = new BOLogin();
                // The empty checks use Length without Trim, so a field holding only spaces passes
                // them. Each failed check shows a message, focuses the field and stops.
                if (txtCompanyCode.Text.Length < 1)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.EmptyCompany", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    txtCompanyCode.Focus();
                    return;
                }

                if (txtUserName.Text.Length < 1)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.EmptyUser", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    txtUserName.Focus();
                    return;
                }

                if (txtPasswd.Text.Length < 1)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.Password", Globals.GetInstance().Culture), 
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    txtPasswd.Focus();
                    return;
                }
                // Passwords shorter than 5 characters are rejected and cleared. For example,
                // "ABCD" (length 4) is rejected and "ABCDE" passes.
                if (txtPasswd.Text.Length < 5)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.InvalidPassword", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    txtPasswd.Text = "";
                    txtPasswd.Focus();
                    return;
                }

                m_objVOUser.UserCode = txtUserName.Text;
                m_objVOUser.CompanyCode = txtCompanyCode.Text;
                string tempUserCode = null;
                // The password is upper-cased, trimmed and encrypted before validation, so stored
                // passwords must match the encryption of the upper-case text.
                m_objVOUser.Password = EncryptionHandler.Encrypt(txtPasswd.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim());
                DataSet dsLogin = new DataSet();
                // Negative results mean a database failure; positive values 1 to 4 each show a
                // specific message and focus the field it concerns; 0 continues the login. Any
                // other positive value does nothing and the screen stays as it is.
                int status = boLogin.ValidateLogin(ref m_objVOUser);
                if (status < 0)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.DBError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    txtPasswd.Text = "";
                    txtCompanyCode.Focus();
                }
                else if (status > 0)
                {
                    switch (status)
                    {
                        case 1:
                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.InvalidAccount", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            txtCompanyCode.Focus();
                            break;

                        case 2:
                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.InvalidUser", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            txtUserName.Focus();
                            break;

                        case 3:
                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.UserExpired", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            txtUserName.Focus();
                            break;

                        case 4:
                            System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.InvalidLogin", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            txtPasswd.Focus();
                            break;
                    }
                }
                else //login is OK..
                {
                    // When the company module is licensed neither way, the login is limited to the
                    // account and user in the first rows of the lookups. A different company code
                    // or user code is refused, and the message names the expected one.
                    if (Globals.GetInstance().CompanyFlag == false && Globals.GetInstance().CompanyFlagP == false)
                    {
                        int errStatus1;
                        errStatus1 = boLogin.ValidCompanyLogin(ref dsLogin);
                        if (errStatus1 == (int)Errors.RETVAL_OK)
                        {
							string tempCmpCode = dsLogin.Tables["KT_ACCOUNT"].Rows[0]["KF_COMPANY_CODE"].ToString();
							// The three retention day counts come from the first account row. A
							// value that Convert.ToInt32 cannot parse throws, and the outer catch
							// logs it, which ends the login attempt.
							Globals.GetInstance().DC_IFS_Retention = Convert.ToInt32(dsLogin.Tables["KT_ACCOUNT"].Rows[0]["KF_DC_IFSDAYS"].ToString());
							Globals.GetInstance().VU_IFS_Retention = Convert.ToInt32(dsLogin.Tables["KT_ACCOUNT"].Rows[0]["KF_VU_IFSDAYS"].ToString());
							Globals.GetInstance().SV_IFS_Retention = Convert.ToInt32(dsLogin.Tables["KT_ACCOUNT"].Rows[0]["KF_SV_IFSDAYS"].ToString());

                            //It does not matter whether the companycode is upper / lower ...
                            if (tempCmpCode.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim().Equals(txtCompanyCode.Text.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim()))
                            {
                                DataSet dsUser = new DataSet();
                                int userStatus = boLogin.ValidUserLogin(ref dsUser);
                                if (userStatus == (int)Errors.RETVAL_OK)
                                {
                                    tempUserCode = dsUser.Tables["KT_LOGIN_DETAILS"].Rows[0]["KF_USER_CODE"].ToString();
                                    if (!tempUserCode.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim().Equals(txtUserName.Text.Trim()))
                                    {
                                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.InvalidUserCheck", Globals.GetInstance().Culture) + " " + tempUserCode + " " + ResourceHandler.GetValue("Login.InvalidUserRemaining", Globals.GetInstance().Culture),
                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.InvalidCompanyCheck", Globals.GetInstance().Culture) + " " + tempCmpCode + " " + ResourceHandler.GetValue("Login.InvalidRemaining", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                return;
                            }
                        }
                    }

                    DataSet dsCategory = new DataSet();
                    // If the first user returned by this category lookup is the one typed in, the
                    // login is refused with the Login.DBA message before any session state is set.
                    int categoryStatus = boLogin.UserLoginCategory(ref dsCategory);
                    if (categoryStatus == (int)Errors.RETVAL_OK)
                    {
                        if (dsCategory.Tables["KT_LOGIN_DETAILS"].Rows.Count != 0)
                        {
                            string dbaUserCode = dsCategory.Tables["KT_LOGIN_DETAILS"].Rows[0]["KF_USER_CODE"].ToString();
                            if (dbaUserCode.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim().Equals(txtUserName.Text.Trim()))
                            {
                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.DBA", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                return;
                            }
                        }
                    }

                    // The account id is given to DBConn before InvalidCompanyDB is read and before
                    // any later DBGlobals lookup in this method.
                    DBConn.AccountId = m_objVOUser.AccountId;
                    if (DBConn.InvalidCompanyDB)
                    {
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Global.InvalidCompanyDB", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        txtCompanyCode.Focus();
                        return;
                    }

                    // A version mismatch has already shown its message inside CheckServerVersion.
                    // Setting m_flagStatus makes the finally block exit the application on return.
                    bool versionOk = CheckServerVersion();
                    if (!versionOk)
                    {
                        m_flagStatus = true;
                        return;
                    }

                    // Both updates can run in one login. Modules held on the dongle refresh the
                    // dongle and database run dates; modules held in the database refresh only the
                    // database.
                    if (Globals.GetInstance().CompanyFlagP || Globals.GetInstance().DriverReportFlagP || Globals.GetInstance().ScannerFlagP || Globals.GetInstance().VehicleReportFlagP || Globals.GetInstance().ArchiveFlagP || Globals.GetInstance().InfringementFlagP)
                    {
                        UpdateLoginInfoInDongle(boLogin);
                    }
                    if (Globals.GetInstance().CompanyFlag || Globals.GetInstance().DriverReportFlag || Globals.GetInstance().ScannerFlag || Globals.GetInstance().VehicleReportFlag || Globals.GetInstance().ArchiveFlag || Globals.GetInstance().InfringementFlag)
                    {
                        UpdateLoginInfoInDataBase(boLogin);
                    }

                    // From here the login counts as complete: host commands are shown and the
                    // account, operator and role data from the validated value object are copied
                    // into Globals.
                    appWindow.LoggedIn = true;
                    appWindow.ShowLogoff(true);
                    appWindow.ShowHome(true);
                    Globals.CompanyCode = txtCompanyCode.Text.Trim();
                    Globals.UserCode = txtUserName.Text.Trim();
                    Globals.AccountId = m_objVOUser.AccountId;
                    Globals.OperCode = m_objVOUser.OperCode;
                    Globals.GetInstance().AccountDesc = m_objVOUser.AccountDesc;
                    // The user's own culture replaces the login-time culture; later resource
                    // lookups and ChangeCulture use it.
                    Globals.GetInstance().Culture = m_objVOUser.Culture;
                    Globals.GetInstance().RoleCode = m_objVOUser.RoleCode;
                    Globals.GetInstance().UserName = m_objVOUser.UserName;

                    string languageFileName = null;
                    string languageFilePath = null;
                    // On failure the previous language file name and path stay in Globals.
                    int languageStatus = new DBGlobals().GetLanguageFileDetails(Globals.GetInstance().Culture, ref languageFileName, ref languageFilePath);
                    if (languageStatus == (int)Errors.RETVAL_OK)
                    {
                        Globals.GetInstance().LanguageFileName = languageFileName;
                        Globals.GetInstance().LanguageFilePath = languageFilePath;
                    }

                    DataSet dsAccount = new DataSet();
                    // The retention days are read again so they are also set when the
                    // company-module branch above did not run.
                    int accountStatus = boLogin.ValidCompanyLogin(ref dsAccount);
                    if (accountStatus == (int)Errors.RETVAL_OK)
                    {
                        Globals.GetInstance().DC_IFS_Retention = Convert.ToInt32(dsAccount.Tables["KT_ACCOUNT"].Rows[0]["KF_DC_IFSDAYS"].ToString());
                        Globals.GetInstance().VU_IFS_Retention = Convert.ToInt32(dsAccount.Tables["KT_ACCOUNT"].Rows[0]["KF_VU_IFSDAYS"].ToString());
                        Globals.GetInstance().SV_IFS_Retention = Convert.ToInt32(dsAccount.Tables["KT_ACCOUNT"].Rows[0]["KF_SV_IFSDAYS"].ToString());
                    }

                    // Stores the codes in GlobalSessionInfo so the next login screen's constructor
                    // can pre-fill them.
                    if (Globals.GetInstance().GlobalSessionInfo["CompanyCode"] == null)
                    {
                        Globals.GetInstance().GlobalSessionInfo.Add("CompanyCode", Globals.CompanyCode);
                    }
                    else
                    {
                        Globals.GetInstance().GlobalSessionInfo["CompanyCode"] = Globals.CompanyCode;
                    }
                    if (Globals.GetInstance().GlobalSessionInfo["CompanyCode"] == null)
                    {
                        Globals.GetInstance().GlobalSessionInfo.Add("UserCode", Globals.UserCode);
                    }
                    else
                    {
                        Globals.GetInstance().GlobalSessionInfo["UserCode"] = Globals.UserCode;
                    }

                    // Read before the database lookups. Its "N" value later decides whether the
                    // company utilities screen opens instead of the main screen.
                    string companyDetailsEntered = RegistryHandler.ReadValueLM("CompanyDetailsEntered", "SOFTWARE\\QUARIREX\\TISOffice\\Basic");
                    DBGlobals dbGlobals = new DBGlobals();
                    string strValue = null;
                    // strValue is reused across four lookups, and each pair chains: the site found
                    // for the operator is used to get the site code, and the driver is used to get
                    // the driver code.
                    dbGlobals.GetSite(Globals.OperCode, ref strValue);
                    Globals.GetInstance().Site = strValue;
                    dbGlobals.GetDriver(Globals.OperCode, ref strValue);
                    Globals.GetInstance().Driver = strValue;
                    dbGlobals.GetSiteCode(Globals.GetInstance().Site, ref strValue);
                    Globals.GetInstance().SiteCode = strValue;
                    dbGlobals.GetDriverCode(Globals.GetInstance().Driver, ref strValue);
                    Globals.GetInstance().DriverCode = strValue;

                    DataSet dsList = new DataSet();
                    // The same DataSet is reused. Clear empties it between the site list and the
                    // driver list, and each list goes to the host window as XML.
                    dbGlobals.GetSiteList(Globals.AccountId, ref dsList);
                    appWindow.SetupSiteList(dsList.GetXml());
                    dsList.Clear();
                    dbGlobals.GetDriverList(Globals.AccountId, ref dsList);
                    appWindow.SetupDriverList(dsList.GetXml());

                    Hashtable sessionInfo = null;
                    new DBGlobals().GetSessionInfo(Globals.OperCode, ref sessionInfo);
                    Globals.GetInstance().SessionInfo = sessionInfo;

                    Hashtable settings = null;
                    BOSettings boSettings = new BOSettings();
                    // The settings table is stored as returned. The window state handling and the
                    // analysis rule below both read keys from it.
                    int settingsStatus = boSettings.GetCurrentSettings(ref settings);
                    Globals.GetInstance().Settings = settings;

                    // The grid column details fill Globals.dsGridColumnDetails in place through
                    // the ref. Failure is only logged and the login continues.
                    DataSet dsGridColumns = Globals.dsGridColumnDetails;
                    if (dbGlobals.GetGridColunmDetails(ref dsGridColumns) == -1)
                        Logger.GetInstance().Log("Error: Grid details and column details values are not initialized.", "CmdOk", "Login");

                    // The stored window state maps as follows: "Maximize" and "Minimize" to those
                    // states, "Centered" to normal and centred on screen, "Normal" to normal. Any
                    // other value leaves the window as it is.
                    if (Globals.GetInstance().Settings["MainWindow"] != null)
                    {
                        string windowState = Convert.ToString(Globals.GetInstance().Settings["MainWindow"]);
                        if (windowState.Trim().Equals("Maximize"))
                        {
                            appWindow.WindowState = FormWindowState.Maximized;
                        }
                        else if (windowState.Trim().Equals("Minimize"))
                        {
                            appWindow.WindowState = FormWindowState.Minimized;
                        }
                        else if (windowState.Trim().Equals("Centered"))
                        {
                            appWindow.WindowState = FormWindowState.Normal;
                            appWindow.StartPosition = FormStartPosition.CenterScreen;
                        }
                        else if (windowState.Trim().Equals("Normal"))
                        {
                            appWindow.WindowState = FormWindowState.Normal;
                        }
                    }

                    // May ask the user about another connected host and set m_flagControl. Both
                    // screen branches below, and CheckReminder, read that flag.
                    CheckForConnUsers();
                    // checkDBValues is raised only when the company module is not held on the
                    // dongle; UpdateLoginInfoInDongle may have cleared CompanyFlagP by now.
                    if (!Globals.GetInstance().CompanyFlagP)
                    {
                        Globals.GetInstance().checkDBValues = true;
                    }

                    BOSecurity boSecurity = new BOSecurity();
                    Hashtable privileges = null;
                    // The status variable is reused for the privilege lookup and its value is not
                    // checked.
                    status = boSecurity.GetRolePrivileges(Globals.GetInstance().RoleCode, Globals.AccountId, ref privileges);
                    Globals.GetInstance().Privileges = privileges;

                    // An "N" in the registry opens the company utilities screen first. Otherwise
                    // the main screen opens. Both paths run CheckReminder before any forced
                    // password change.
                    if (companyDetailsEntered.Equals("N"))
                    {
                        UICompanyUtilities companyUtilities = new UICompanyUtilities(true);
                        companyUtilities.AttachToContentPanel(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                        appWindow.SetUserAndCompany(Globals.UserCode, Globals.CompanyCode);
                        // A reminder result of -1 stops the login flow here, after the screen has
                        // already been attached.
                        if (!CheckReminder())
                        {
                            return;
                        }
                        if (Globals.GetInstance().OnlyPasswordChange)
                        {
                            ShowChangePassword();
                        }
                    }
                    else
                    {
                        if (!CheckReminder())
                        {
                            return;
                        }
                        // In utilities-only mode the main screen is still built, and MessageFlag
                        // adds a warning about software key privileges.
                        if (Globals.GetInstance().OnlyAccessUtility)
                        {
                            appWindow.SetUserAndCompany(Globals.UserCode, Globals.CompanyCode);
                            pnlCountryIdentifier.SuspendLayout();
                            UIMainScreen mainScreen = new UIMainScreen(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                            if (Globals.GetInstance().OnlyPasswordChange)
                            {
                                ShowChangePassword();
                            }
                            if (Globals.GetInstance().MessageFlag)
                            {
                                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("login.softwareKeyPrivs", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                            // The user declined to take over from another host, so the application
                            // exits after the screen is built.
                            if (m_flagControl)
                            {
                                Application.Exit();
                            }
                        }
                        else
                        {
                            UIMainScreen mainScreen = new UIMainScreen(appWindow, ref pnlContent, ref pnlContentNavBar, ref pnlCountryIdentifier);
                            if (Globals.GetInstance().OnlyPasswordChange)
                            {
                                ShowChangePassword();
                            }
                            if (m_flagControl)
                            {
                                Application.Exit();
                            }
                        }
                        // The menu is enabled only on the main screen path, not when the company
                        // utilities screen was opened.
                        appWindow.EnableMenu(true);
                    }
                }

                // The remaining checks run only once the host window reports a completed login.
                if (appWindow.LoggedIn)
                {
                    // ChangeCulture runs after Globals.Culture was set from the user record, so
                    // the host window switches to the user's language.
                    appWindow.ChangeCulture();
                    Version osVersion = Environment.OSVersion.Version;
                    m_nMajorVer = osVersion.Major;
                    m_nMinorVersion = osVersion.Minor;
                    m_nRevision = osVersion.Revision;
                    m_nBuildNumber = osVersion.Build;
                    DBUtilities dbUtilities = new DBUtilities();
                    // A permission value of 0 runs the registry and folder checks, 1 skips them,
                    // and any other value is shown through ErrorHandler as an error message.
                    int permission = dbUtilities.GetPermission();
                    if (permission == 0)
                    {
                        int permStatus = CheckPermissions();
                        // CheckPermissions reports missing access only through strErrMessage. Its
                        // return value is not read, and only a non-empty message leads to the
                        // dialog.
                        if (strErrMessage != "")
                        {
                            strErrMsg = ResourceHandler.GetValue("Login.Permissions", Globals.GetInstance().Culture) + strErrMessage;
                            UIShowPermission showPermission = new UIShowPermission(strErrMsg);
                            showPermission.ShowDialog();
                            Logger.GetInstance().Log(ResourceHandler.GetValue("Login.Permissions", Globals.GetInstance().Culture) + strErrMessage, "CmdOkClick", "Login.cs");
                            DialogResult result = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.Continue", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            // Answering Yes sets iFlag, which skips the odometer check, and exits
                            // the application.
                            if (result == DialogResult.Yes)
                            {
                                iFlag = 1;
                                Application.Exit();
                            }
                        }
                    }
                    else if (permission != 1)
                    {
                        System.Windows.Forms.MessageBox.Show(ErrorHandler.GetErrorMessage(permission, Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }

                    // These four settings decide the rule value. A missing key makes ToString
                    // throw, and the outer catch logs it.
                    string councilRegulation = Globals.GetInstance().Settings["CouncilRegulation"].ToString();
                    string checkWTD = Globals.GetInstance().Settings["ChkWTD"].ToString();
                    string driverPlanner = Globals.GetInstance().Settings["CheckDriverPlanner"].ToString();
                    string ferryOperations = Globals.GetInstance().Settings["OutofScopeFerryOperations"].ToString();
                    // "TRUE" and "FALSE" are compared after upper-casing, so a WTD value that is
                    // neither counts as off for both tests.
                    bool wtdOn = checkWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE");
                    bool wtdOff = checkWTD.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("FALSE");
                    bool plannerOn = driverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1");
                    bool ferryOn = ferryOperations.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("1");
                    bool regulation0 = councilRegulation.Equals("0");
                    bool regulation1 = councilRegulation.Equals("1");
                    bool regulation2 = councilRegulation.Equals("2");
                    short analysisRule = 0;
                    // With regulation "0", WTD TRUE gives 5 and FALSE gives 1. With regulation "1"
                    // the value is the sum of 4 for WTD, 8 for planner and 16 for ferry;
                    // regulation "2" adds 128 to that. For example, planner and ferry on with WTD
                    // FALSE under regulation "2" gives 128 + 8 + 16 = 152. Any other combination
                    // leaves 0.
                    if (wtdOn && regulation0) analysisRule = 5;
                    else if (wtdOff && regulation0) analysisRule = 1;
                    else if (plannerOn && ferryOn && wtdOn && regulation1) analysisRule = 28;
                    else if (wtdOn && plannerOn && regulation1) analysisRule = 12;
                    else if (ferryOn && wtdOn && regulation1) analysisRule = 20;
                    else if (plannerOn && ferryOn && regulation1) analysisRule = 24;
                    else if (plannerOn && regulation1) analysisRule = 8;
                    else if (ferryOn && regulation1) analysisRule = 16;
                    else if (wtdOn && regulation1) analysisRule = 4;
                    else if (regulation1) analysisRule = 0;
                    else if (plannerOn && ferryOn && wtdOn && regulation2) analysisRule = 156;
                    else if (wtdOn && plannerOn && regulation2) analysisRule = 140;
                    else if (ferryOn && wtdOn && regulation2) analysisRule = 148;
                    else if (plannerOn && ferryOn && regulation2) analysisRule = 152;
                    else if (plannerOn && regulation2) analysisRule = 136;
                    else if (ferryOn && regulation2) analysisRule = 144;
                    else if (wtdOn && regulation2) analysisRule = 132;
                    else if (regulation2) analysisRule = 128;
                    // Saves the computed rule; the returned status is not checked.
                    int ruleStatus = new BOReports().UpdateAnalysisRule(analysisRule);
                }

                // Skipped when the user chose to exit from the permissions question.
                if (iFlag == 0 && appWindow.LoggedIn)
                {
                    DataSet dsOdo = new DataSet();
                    m_OdoStatus = boLogin.CheckOdoStatus(ref dsOdo);
                    if (m_OdoStatus == 0)
                    {
                        System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Login.OdoStatus", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdOkClick", "Login.cs");
            }
            finally
            {
                // Runs even after an exception or an early return, so a failed server version
                // check always ends the application.
                if (m_flagStatus)
                {
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Checks the password validity reminder and runs the reminder backup
        /// </summary>
        /// <returns>False when the login has to stop</returns>
        private bool CheckReminder()
        {
            // ValidReminder's result: -1 stops the login, -2 forces a password change, 0 means
            // nothing to report, and any other value is shown as a day count. For example, 7 shows
            // the login.validity text, then 7, then the login.days text.
            int reminder = appWindow.ValidReminder();
            if (reminder == -1)
            {
                return false;
            }
            if (reminder == -2)
            {
                Globals.GetInstance().OnlyPasswordChange = true;
            }
            else if (reminder != 0)
            {
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("login.validity", Globals.GetInstance().Culture) + " " + reminder + " " + ResourceHandler.GetValue("login.days", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // The reminder backup is skipped when the user declined to take over from another
            // host, since the application is about to exit.
            if (!m_flagControl)
            {
                appWindow.ReminderBackup();
            }
            return true;
        }

        /// <summary>
        /// Shows the change password dialog
        /// </summary>
        private void ShowChangePassword()
        {
            // Opens the change password dialog modally with the content font and colour from
            // Globals.
            Logger.GetInstance().Log("Enter Function Change Password", "LoginScreen", "UILogin");
            try
            {
                UtilChangePassword changePassword = new UtilChangePassword();
                changePassword.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])),
                    FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                changePassword.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                changePassword.Text = ResourceHandler.GetValue("UtilityUser.ChangePassword", Globals.GetInstance().Culture);
                // With the control box removed, the dialog cannot be closed from its title bar and
                // has to be finished through its own controls.
                changePassword.ControlBox = false;
                changePassword.lblHeader.Visible = true;
                changePassword.ShowDialog();
            }
            catch (Exception exp)
            {
                // A failure to build or show the dialog is logged and reported with a message, and
                // the login continues.
                Logger.GetInstance().Log("Error : " + exp.Message, "CmdPasswordClick", "UIUserUtilities");
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("UtilityUser.PasswordLoadError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Method for showing the Tooltips
        /// </summary>
        public void ShowToolTips()
        {
            try
            {
                Logger.GetInstance().Log("Loading the ToolTips", "ShowToolTips", "Login");
                System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
                // Delays in milliseconds: a tip appears 10 ms after hovering, stays for 5 seconds,
                // and takes 500 ms to move between the two buttons.
                toolTip.AutoPopDelay = 5000;
                toolTip.InitialDelay = 10;
                toolTip.ReshowDelay = 500;
                toolTip.ShowAlways = true;
                toolTip.SetToolTip(this.cmdOK, ResourceHandler.GetValue("Login.ToolTipOK", Globals.GetInstance().Culture));
                toolTip.SetToolTip(this.cmdCancel, ResourceHandler.GetValue("Login.ToolTipCancel", Globals.GetInstance().Culture));
                Logger.GetInstance().Log("Loaded the ToolTips", "ShowToolTips", "Login");
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error :" + exp.Message, "ShowToolTips", "Login");
            }
        }

        /// <summary>
        /// Function for checking the Server version
        /// </summary>
        /// <returns>Returns True or False</returns>
        private static bool CheckServerVersion()
        {
            // The server version parts start at 0. If the server lookup fails, those zeros appear
            // in the message shown in the last branch.
            int nMajorClientServerVersion = 0;
            int nMinorClientServerVersion = 0;
            int nBuildNumber = 0;
            BOLogin Logon = new BOLogin();
            // The client version comes from three strings under the application's Common registry
            // key. Convert.ToInt32 on a missing or non-numeric value throws, and CmdOK's catch
            // logs it.
            string nMajorClientVersion = RegistryHandler.ReadValueLM("MajorClientVersion", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
            string nMinorVersion = RegistryHandler.ReadValueLM("MinorClientVersion", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
            string nBuildVersion = RegistryHandler.ReadValueLM("ClientBuildVersion", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
            DataSet dsServerVer = new DataSet();
            int status = Logon.GetServerVerCompany(ref dsServerVer);
            if (status == (int)Errors.RETVAL_OK)
            {
                // An empty version table shows the login.CheckServerVersion message and returns
                // false.
                if (dsServerVer.Tables["KT_APPSERVERSION"].Rows.Count != 0)
                {
                    nMajorClientServerVersion = Convert.ToInt32(dsServerVer.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERMAJORVER"]);
                    nMinorClientServerVersion = Convert.ToInt32(dsServerVer.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERMINORVER"]);
                    // The build number is read only when the row has more than 5 columns and the
                    // column is not null. A table without that column, or a null value, gives a
                    // build of 0.
                    if (dsServerVer.Tables["KT_APPSERVERSION"].Rows[0].ItemArray.Length > 5)
                    {
                        if (dsServerVer.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"] != DBNull.Value)
                        {
                            nBuildNumber = Convert.ToInt32(dsServerVer.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"]);
                        }
                        else
                        {
                            nBuildNumber = 0;
                        }
                    }
                    else
                    {
                        nBuildNumber = 0;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("login.CheckServerVersion", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // GetVersionCheck compares major and minor versions only. A result of 0 moves on
                // to the build comparison; anything else shows the major.minor mismatch message.
                int status1 = Logon.GetVersionCheck(Convert.ToInt32(nMajorClientVersion), Convert.ToInt32(nMinorVersion), nMajorClientServerVersion, nMinorClientServerVersion);

                if (status1 == 0)
                {
                    // The build check runs only when either build number is non-zero. Server 0
                    // with client 0 passes, server 12 with client 12 passes, and server 0 with
                    // client 7 fails with both full versions in the message.
                    if (nBuildNumber != 0 || Convert.ToInt32(nBuildVersion) != 0)
                    {
                        if (!(nBuildNumber == Convert.ToInt32(nBuildVersion)))
                        {
                            // String.Concat joins the parts into text of the form
                            // "<login.CheckDBVersion text> 3.1.12 <login.CheckAppVersion text>
                            // 3.1.10. " (server version first, then client version).
                            object[] objParam = new object[16];
                            objParam[0] = ResourceHandler.GetValue("login.CheckDBVersion", Globals.GetInstance().Culture);
                            objParam[1] = " ";
                            objParam[2] = nMajorClientServerVersion;
                            objParam[3] = ".";
                            objParam[4] = nMinorClientServerVersion;
                            objParam[5] = ".";
                            objParam[6] = nBuildNumber;
                            objParam[7] = " ";
                            objParam[8] = ResourceHandler.GetValue("login.CheckAppVersion", Globals.GetInstance().Culture);
                            objParam[9] = " ";
                            objParam[10] = nMajorClientVersion;
                            objParam[11] = ".";
                            objParam[12] = nMinorVersion;
                            objParam[13] = ".";
                            objParam[14] = nBuildVersion;
                            objParam[15] = ". ";
                            System.Windows.Forms.MessageBox.Show(String.Concat(objParam),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    object[] objParam = new object[12];
                    objParam[0] = ResourceHandler.GetValue("login.CheckCompanyDBVersion", Globals.GetInstance().Culture);
                    objParam[1] = " ";
                    objParam[2] = nMajorClientServerVersion;
                    objParam[3] = ".";
                    objParam[4] = nMinorClientServerVersion;
                    objParam[5] = " ";
                    objParam[6] = ResourceHandler.GetValue("login.CheckAppVersion", Globals.GetInstance().Culture);
                    objParam[7] = " ";
                    objParam[8] = nMajorClientVersion;
                    objParam[9] = ".";
                    objParam[10] = nMinorVersion;
                    objParam[11] = ". ";
                    System.Windows.Forms.MessageBox.Show(String.Concat(objParam),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                // A failed server version lookup shows the same message as a major or minor
                // mismatch, with the server parts still 0.
                object[] objParam = new object[12];
                objParam[0] = ResourceHandler.GetValue("login.CheckCompanyDBVersion", Globals.GetInstance().Culture);
                objParam[1] = " ";
                objParam[2] = nMajorClientServerVersion;
                objParam[3] = ".";
                objParam[4] = nMinorClientServerVersion;
                objParam[5] = " ";
                objParam[6] = ResourceHandler.GetValue("login.CheckAppVersion", Globals.GetInstance().Culture);
                objParam[7] = " ";
                objParam[8] = nMajorClientVersion;
                objParam[9] = ".";
                objParam[10] = nMinorVersion;
                objParam[11] = ".";
                System.Windows.Forms.MessageBox.Show(String.Concat(objParam),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Function for checking Permissions
        /// </summary>
        /// <returns>Returns 0 or -1</returns>
        public int CheckPermissions()//Checks for Folder And Registry Permissions
        {
            try
            {
                string sPath;
                // The AdminDBServer value is cut at its first backslash, so "HOST\INSTANCE"
                // becomes "HOST".
                sPath = RegistryHandler.ReadValueLM("AdminDBServer", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                int pos = sPath.IndexOf(@"\");
                if (pos > 0)
                    sPath = sPath.Substring(0, pos);
                // Registry access is checked first, then folder access. Both append to
                // strErrMessage, and the method returns 0 unless an exception escapes them.
                RegistryPermissions();
                FolderPermissions();
                return 0;
            }
            catch (Exception exp)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + exp.Message, "CheckPermissions", "Login.cs");
                return -1;
            }
        }

        /// <summary>
        /// Function for checking the Registry Permissions
        /// </summary>
        /// <returns>Returns 0 or -1</returns>
        public int RegistryPermissions()
        {
            try
            {
                Microsoft.Win32.RegistryKey key,subKey;
                try
                {
                    // Each probe has its own try, so one failure adds its line and the next probe
                    // still runs.
                    key = Microsoft.Win32.Registry.LocalMachine;
                    try
                    {
                        // An exception opening HKLM\SOFTWARE is reported as missing read access.
                        subKey = key.OpenSubKey("SOFTWARE");
                    }
                    catch (Exception)
                    {
                        strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> HKEY_LOCAL_MACHINE\\Software -->" + ResourceHandler.GetValue("Login.ReadAccess", Globals.GetInstance().Culture) + " \n";
                    }
                    try
                    {
                        // Write access is tested by creating and then deleting a "Test" subkey
                        // under the application's key. If the key is missing, OpenSubKey returns
                        // null, the next call throws, and the check reports that full control is
                        // missing.
                        subKey = key.OpenSubKey("SOFTWARE\\QUARIREX", true);
                        subKey.CreateSubKey("Test");
                        subKey.DeleteSubKey("Test");
                    }
                    catch (Exception)
                    {
                        strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> HKEY_LOCAL_MACHINE\\SOFTWARE\\QUARIREX --> " + ResourceHandler.GetValue("Login.FullControl", Globals.GetInstance().Culture) + " \n";
                    }
                }
                catch (Exception)
                {
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> HKEY_LOCAL_MACHINE --> " + ResourceHandler.GetValue("Login.ReadAccess", Globals.GetInstance().Culture) + " \n";
                }
                return 0;
            }
            catch (Exception exp)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + exp.Message, "RegistryPermissions", "Login.cs");
                return -1;
            }
        }

        /// <summary>
        /// Function for checking the Folder Permissions
        /// </summary>
        public void FolderPermissions()
        {
            try
            {
                // The installation folder comes from the TISOffice_HOME registry value. Each
                // sub-folder path below is formed by appending its name to it.
                string sPath = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                string file = "";

                // Every field starts at 0, the value later treated as missing access. If the
                // native call throws, every checked folder is reported.
                MyStruct permStruct = new MyStruct();
                //Sets the Values for MyStruct
                permStruct.Bin = 0;
                permStruct.DBScripts = 0;
                permStruct.Download = 0;
                permStruct.Export = 0;
                permStruct.Import = 0;
                permStruct.Help = 0;
                permStruct.Icons = 0;
                permStruct.RFS = 0;
                permStruct.INF = 0;
                permStruct.Logs = 0;
                permStruct.Optiscan = 0;
                permStruct.Public_Key = 0;
                permStruct.Resources = 0;
                permStruct.Temp = 0;
                permStruct.TISService = 0;
                permStruct.ToolboxBin = 0;
                permStruct.XML = 0;
                permStruct.XML_Backup = 0;
                try
                {
                    String user = System.Environment.UserName.ToString();
                    // The native call gets the current Windows user name and the install path, and
                    // is expected to write a status into each field.
                    startProcess(permStruct, user, sPath);
                }
                catch (Exception exp)
                {
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + exp.Message, "FolderPermissions", "Login.cs");
                }

                // A status of 0 or 2 counts as missing access; any other value, such as 1, passes.
                // Bin, DBScripts, Icons, INF and ToolboxBin are reported as needing read access.
                if ((permStruct.Bin == 0) || (permStruct.Bin == 2))
                {
                    file = sPath + "\\Bin";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.ReadAccess", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.DBScripts == 0) || (permStruct.DBScripts == 2))
                {
                    file = sPath + "\\DBScripts";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.ReadAccess", Globals.GetInstance().Culture) + " \n";
                }

                if ((permStruct.Icons == 0) || (permStruct.Icons == 2))
                {
                    file = sPath + "\\Icons";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.ReadAccess", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.INF == 0) || (permStruct.INF == 2))
                {
                    file = sPath + "\\INF";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.ReadAccess", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.ToolboxBin == 0) || (permStruct.ToolboxBin == 2))
                {
                    file = sPath + "\\ToolboxBin";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.ReadAccess", Globals.GetInstance().Culture) + " \n";
                }
                // From Download onward, each folder is reported as needing full control instead of
                // read access.
                if ((permStruct.Download == 0) || (permStruct.Download == 2))
                {
                    file = sPath + "\\Download";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.FullControl", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.Export == 0) || (permStruct.Export == 2))
                {
                    file = sPath + "\\Export";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.FullControl", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.Help == 0) || (permStruct.Help == 2))
                {
                    file = sPath + "\\Help";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.FullControl", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.Import == 0) || (permStruct.Import == 2))
                {
                    file = sPath + "\\Import";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.FullControl", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.Logs == 0) || (permStruct.Logs == 2))
                {
                    file = sPath + "\\Logs";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.FullControl", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.Optiscan == 0) || (permStruct.Optiscan == 2))
                {
                    file = sPath + "\\Optiscan";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.FullControl", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.Resources == 0) || (permStruct.Resources == 2))
                {
                    file = sPath + "\\Resources";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.FullControl", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.RFS == 0) || (permStruct.RFS == 2))
                {
                    file = sPath + "\\RFS";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.FullControl", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.Temp == 0) || (permStruct.Temp == 2))
                {
                    file = sPath + "\\Temp";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.FullControl", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.XML == 0) || (permStruct.XML == 2))
                {
                    file = sPath + "\\XML";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.FullControl", Globals.GetInstance().Culture) + " \n";
                }
                if ((permStruct.XML_Backup == 0) || (permStruct.XML_Backup == 2))
                {
                    file = sPath + "\\XML_Backup";
                    strErrMessage = strErrMessage + ResourceHandler.GetValue("Login.Client", Globals.GetInstance().Culture) + " --> " + file + " --> " + ResourceHandler.GetValue("Login.FullControl", Globals.GetInstance().Culture) + " \n";
                }
            }
            catch (Exception exp)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + exp.Message, "FolderPermissions", "Login.cs");
            }
        }

        /// <summary>
        /// Updates the Login Information in Dongle
        /// </summary>
        /// <param name="objBOLogin">Login business object</param>
        private void UpdateLoginInfoInDongle(BOLogin objBOLogin)
        {
            //Changes of the days in all packets....
            string packetID = "00";
            // -9 is the starting value, replaced by the licence call before it is read.
            int retValue = -9;
            int dbStatus = -9;
            int status = -9;
            bool isErrorCaught = false;
            DataSet dsPacket = new DataSet();
            int stat = objBOLogin.GetAllKeyDetails(ref dsPacket);
            // With the company module on the dongle, a sub-licence is requested for one fixed
            // packet id. Otherwise the general licence call is used.
            if (Globals.GetInstance().CompanyFlagP)
            {
                packetID = "08";
                retValue = objBOLogin.GetSubLicence(packetID);
            }
            else
            {
                retValue = objBOLogin.GetLicence();
            }
            // Negative results -1, -2, -3 and -8 show a message, and -8 also kills the process as
            // CheckSWKey does. -4 only sets the demo flag, and other codes pass silently to the
            // else branch below.
            switch (retValue)
            {
                case -1:
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("packet.initalise", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    break;

                case -2:
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("dongle.initalise", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    break;

                case -3:
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("dongle.find", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    break;

                case -4:
                    m_DemoModeMessage = true;
                    break;

                case -8:
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("login.canotLogon", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    m_NoLicence = true;
                    Process[] pList = Process.GetProcesses();
                    string AppTitle = ResourceHandler.GetValue("MainWindow.Title", Globals.GetInstance().Culture);
                    string AppName = "TISOffice";
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("user cannot logon-->licence Over", "CheckSoftwareKey", "login");
                    for (int i = 0; i < pList.Length; i++)
                    {
                        try
                        {
                            if (pList[i].MainWindowTitle == AppTitle || pList[i].ProcessName.ToString() == AppName)
                            {
                                System.Diagnostics.Process.GetCurrentProcess().Kill();
                            }
                        }
                        catch (Exception ex)
                        {
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Exception: " + ex.Message, "UpdateLoginInfoInDongle", "Login");
                        }
                    }
                    break;
            }
            // On success, each dongle-held module first updates its run date in the database
            // (module ids 2 to 7, the same mapping as in CheckSWKey) and then in the dongle, using
            // three fixed identifiers per module.
            if (retValue == (int)Errors.RETVAL_OK)
            {
                if (Globals.GetInstance().CompanyFlagP)
                {
                    dbStatus = objBOLogin.UpdateLastRunDateDiff(2, ref dsPacket);
                    if (dbStatus != (int)Errors.RETVAL_OK)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the datbase for Company Module.", "UpdateLoginInfoInDongle", "Login");
                        // Failures are collected rather than stopping the loop, so every module is
                        // tried before the single error message.
                        isErrorCaught = true;
                    }
                    status = objBOLogin.UpdateLastRunDateDiffInDongle("09", "0A", "0B");
                    if (status != (int)Errors.RETVAL_OK)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the dongle for Company Module.", "UpdateLoginInfoInDongle", "Login");
                        isErrorCaught = true;
                    }
                }
                if (Globals.GetInstance().DriverReportFlagP)
                {
                    dbStatus = objBOLogin.UpdateLastRunDateDiff(3, ref dsPacket);
                    if (dbStatus != (int)Errors.RETVAL_OK)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the datbase for Driver Report Module.", "UpdateLoginInfoInDongle", "Login");
                        isErrorCaught = true;
                    }
                    status = objBOLogin.UpdateLastRunDateDiffInDongle("0D", "0E", "0F");
                    if (status != (int)Errors.RETVAL_OK)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the dongle for Driver Report Module.", "UpdateLoginInfoInDongle", "Login");
                        isErrorCaught = true;
                    }
                }
                if (Globals.GetInstance().ScannerFlagP)
                {
                    dbStatus = objBOLogin.UpdateLastRunDateDiff(4, ref dsPacket);
                    if (dbStatus != (int)Errors.RETVAL_OK)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the datbase for Scanner Module.", "UpdateLoginInfoInDongle", "Login");
                        isErrorCaught = true;
                    }
                    status = objBOLogin.UpdateLastRunDateDiffInDongle("11", "12", "13");
                    if (status != (int)Errors.RETVAL_OK)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the dongle for Scanner Module.", "UpdateLoginInfoInDongle", "Login");
                        isErrorCaught = true;
                    }
                }
                if (Globals.GetInstance().ArchiveFlagP)
                {
                    dbStatus = objBOLogin.UpdateLastRunDateDiff(5, ref dsPacket);
                    if (dbStatus != (int)Errors.RETVAL_OK)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the datbase for Archive Module.", "UpdateLoginInfoInDongle", "Login");
                        isErrorCaught = true;
                    }
                    status = objBOLogin.UpdateLastRunDateDiffInDongle("15", "16", "17");
                    if (status != (int)Errors.RETVAL_OK)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the dongle for Archive Module.", "UpdateLoginInfoInDongle", "Login");
                        isErrorCaught = true;
                    }
                }
                if (Globals.GetInstance().VehicleReportFlagP)
                {
                    dbStatus = objBOLogin.UpdateLastRunDateDiff(6, ref dsPacket);
                    if (dbStatus != (int)Errors.RETVAL_OK)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the datbase for Vehicle Report Module.", "UpdateLoginInfoInDongle", "Login");
                        isErrorCaught = true;
                    }
                    status = objBOLogin.UpdateLastRunDateDiffInDongle("19", "1A", "1B");
                    if (status != (int)Errors.RETVAL_OK)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the dongle for Vehicle Report Module.", "UpdateLoginInfoInDongle", "Login");
                        isErrorCaught = true;
                    }
                }
                if (Globals.GetInstance().InfringementFlagP)
                {
                    dbStatus = objBOLogin.UpdateLastRunDateDiff(7, ref dsPacket);
                    if (dbStatus != (int)Errors.RETVAL_OK)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the datbase for Infringement Module.", "UpdateLoginInfoInDongle", "Login");
                        isErrorCaught = true;
                    }
                    status = objBOLogin.UpdateLastRunDateDiffInDongle("1D", "1E", "1F");
                    if (status != (int)Errors.RETVAL_OK)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the dongle for Infringement Module.", "UpdateLoginInfoInDongle", "Login");
                        isErrorCaught = true;
                    }
                }
                // Any failed update shows login.cannotupdatelogininfo and runs the same process
                // scan that kills the current process.
                if (isErrorCaught)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("login.cannotupdatelogininfo", Globals.GetInstance().Culture),
                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    Process[] pList2 = Process.GetProcesses();
                    string AppTitle2 = ResourceHandler.GetValue("MainWindow.Title", Globals.GetInstance().Culture);
                    string AppName2 = "TISOffice";
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("user cannot logon-->licence Over", "CheckSoftwareKey", "login");
                    for (int i = 0; i < pList2.Length; i++)
                    {
                        try
                        {
                            if (pList2[i].MainWindowTitle == AppTitle2 || pList2[i].ProcessName.ToString() == AppName2)
                            {
                                System.Diagnostics.Process.GetCurrentProcess().Kill();
                            }
                        }
                        catch (Exception ex)
                        {
                            Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Exception: " + ex.Message, "UpdateLoginInfoInDongle", "Login");
                        }
                    }
                }
                // The host window's timer starts only when at least one dongle flag is still set.
                if (Globals.GetInstance().CompanyFlagP || Globals.GetInstance().DriverReportFlagP || Globals.GetInstance().ScannerFlagP || Globals.GetInstance().ArchiveFlagP || Globals.GetInstance().VehicleReportFlagP || Globals.GetInstance().InfringementFlagP)
                {
                    appWindow.Start_Timer();
                }
            }
            else
            {
                // When the licence call fails, all dongle flags are cleared. Later steps in CmdOK,
                // such as checkDBValues and CheckForConnUsers, then treat the modules as not held
                // on the dongle.
                Globals.GetInstance().CompanyFlagP = false;
                m_flagCompany = Globals.GetInstance().CompanyFlag;
                Globals.GetInstance().DriverReportFlagP = false;
                m_flagDriverReport = Globals.GetInstance().DriverReportFlagP;
                Globals.GetInstance().ScannerFlagP = false;
                m_flagScanner = Globals.GetInstance().ScannerFlagP;
                Globals.GetInstance().ArchiveFlagP= false;
                m_flagArchive = Globals.GetInstance().ArchiveFlagP;
                Globals.GetInstance().VehicleReportFlagP = false;
                m_flagVehicleReport = Globals.GetInstance().VehicleReportFlagP;
                Globals.GetInstance().InfringementFlagP = false;
                m_flagInfringement = Globals.GetInstance().InfringementFlagP;
            }
        }

        /// <summary>
        /// Updates the logon information in database 
        /// </summary>
        /// <param name="objBOLogin">Login business object</param>
        private void UpdateLoginInfoInDataBase(BOLogin objBOLogin)
        {
            //Changes of the days in all packets....
            DataSet dsPacket = new DataSet();
            int dbStatus = -9;
            bool isErrorCaught = false;
            // Only the database run date is updated for modules held in the database. No dongle is
            // involved and no timer starts.
            int status = objBOLogin.GetAllKeyDetails(ref dsPacket);
            if (Globals.GetInstance().CompanyFlag)
            {
                dbStatus = objBOLogin.UpdateLastRunDateDiff(2, ref dsPacket);
                if (dbStatus != (int)Errors.RETVAL_OK)
                {
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the datbase for Company Module.", "UpdateLoginInfoInDongle", "Login");
                    isErrorCaught = true;
                }
            }
            if (Globals.GetInstance().DriverReportFlag)
            {
                dbStatus = objBOLogin.UpdateLastRunDateDiff(3, ref dsPacket);
                if (dbStatus != (int)Errors.RETVAL_OK)
                {
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the datbase for Driver  Report Module.", "UpdateLoginInfoInDongle", "Login");
                    isErrorCaught = true;
                }
            }
            if (Globals.GetInstance().ScannerFlag)
            {
                dbStatus = objBOLogin.UpdateLastRunDateDiff(4, ref dsPacket);
                if (dbStatus != (int)Errors.RETVAL_OK)
                {
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the datbase for Scanner Module.", "UpdateLoginInfoInDongle", "Login");
                    isErrorCaught = true;
                }
            }
            if (Globals.GetInstance().ArchiveFlag)
            {
                dbStatus = objBOLogin.UpdateLastRunDateDiff(5, ref dsPacket);
                if (dbStatus != (int)Errors.RETVAL_OK)
                {
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the datbase for Archive Module.", "UpdateLoginInfoInDongle", "Login");
                    isErrorCaught = true;
                }
            }
            if (Globals.GetInstance().VehicleReportFlag)
            {
                dbStatus = objBOLogin.UpdateLastRunDateDiff(6, ref dsPacket);
                if (dbStatus != (int)Errors.RETVAL_OK)
                {
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the datbase for Vehicle Reports Module.", "UpdateLoginInfoInDongle", "Login");
                    isErrorCaught = true;
                }
            }
            if (Globals.GetInstance().InfringementFlag)
            {
                dbStatus = objBOLogin.UpdateLastRunDateDiff(7, ref dsPacket);
                if (dbStatus != (int)Errors.RETVAL_OK)
                {
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Cannot update the datbase for Infringement Module.", "UpdateLoginInfoInDongle", "Login");
                    isErrorCaught = true;
                }
            }
            // As in the dongle variant, any failed module update shows the error message and then
            // runs the process scan that kills the current process.
            if (isErrorCaught)
            {
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("login.cannotupdatelogininfo", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Process[] pList = Process.GetProcesses();
                string AppTitle = ResourceHandler.GetValue("MainWindow.Title", Globals.GetInstance().Culture);
                string AppName = "TISOffice";
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("user cannot logon-->licence Over", "CheckSoftwareKey", "login");
                for (int i = 0; i < pList.Length; i++)
                {
                    try
                    {
                        if (pList[i].MainWindowTitle == AppTitle || pList[i].ProcessName.ToString() == AppName)
                        {
                            System.Diagnostics.Process.GetCurrentProcess().Kill();
                        }
                    }
                    catch (Exception ex)
                    {
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Exception: " + ex.Message, "UpdateLoginInfoInDongle", "Login");
                    }
                }
            }
        }

        /// <summary>
        /// Event Fired when Cancel button is clicked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgument</param>
        private void CmdCancel(object sender, System.EventArgs e)
        {
            // Clears all three fields and returns the focus to the company code. The host window
            // and any flags are left as they are.
            this.txtUserName.Text = "";
            this.txtCompanyCode.Text = "";
            this.txtPasswd.Text = "";
            this.txtCompanyCode.Focus();
        }

        /// <summary>
        /// Check for the number of user can concurrently login
        /// </summary>
        public void CheckForConnUsers()
        {
            // The concurrent-user check runs only when the company module is not held on the
            // dongle.
            if (Globals.GetInstance().CompanyFlagP == false)
            {
                DataSet ds = new DataSet();
                string HostName = Dns.GetHostName();
                string UserId = Globals.OperCode;
                DateTime hostLogonDateTime = DateTime.Now;
                Random rd = new Random();
                // The host is tagged with a random number from 0 to 9999, giving entries such as
                // "PC01:4821". The number is also kept in Globals.HostRandom.
                Int64 x = Convert.ToInt32(rd.Next(10000));
                Globals.GetInstance().HostRandom = x.ToString();
                HostName = HostName + ":" + Globals.GetInstance().HostRandom.ToString();
                int status = new BOLogin().GetConnUsers(ref ds);
                // If the connected-users lookup fails, the method returns without prompting and
                // the login continues.
                if (status != (int)Errors.RETVAL_OK)
                {
                    return;
                }
                if ((ds.Tables["KT_CONNUSERS"].Rows.Count != 0))
                {
                    DialogResult result;
                    // Only the first KT_CONNUSERS row is compared. When its host differs, the user
                    // is asked whether to take over.
                    String Host =  ds.Tables["KT_CONNUSERS"].Rows[0]["KF_HOST_ADDR"].ToString() ;

                    if (!HostName.Equals(Host))
                    {
                        result = System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Application.SingleUserMode", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if(result == DialogResult.Yes)
                        {
                            // Yes records this host, user and logon time in place of the existing
                            // entry.
                            int status1 = new BOLogin().SetConnUser(HostName, UserId, hostLogonDateTime);
                        }
                        else
                        {
                            // No sets m_flagControl, and CmdOK exits the application after the
                            // screen is built.
                            m_flagControl = true;
                        }
                    }
                }
                else
                {
                    // With no connected-user row, this host is inserted as the first entry.
                    int status1 = new BOLogin().SetConnUserInsert(HostName, UserId, hostLogonDateTime);
                }
            }
        }

    
    }
}
