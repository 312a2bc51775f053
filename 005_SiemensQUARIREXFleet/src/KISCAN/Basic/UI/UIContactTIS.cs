using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Interface.TIS;
using RegistryHandler = Siemens.QUARIREX.Fleet.KISCAN.Common.RegistryHandler;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// This class contains the functions for handling the events in TIS Window of KISCAN
	/// </summary>
	public class UIContactTIS
	{
		/// <summary>
		/// Win32 wininet call that reports whether the machine has an Internet connection; the
		/// InternetConnectionState bits describing that connection are written into the ref
		/// argument.
		/// </summary>
		[DllImport("wininet.dll", EntryPoint="InternetGetConnectedState", CharSet=CharSet.Auto)]
		private static extern bool InternetGetConnectedState(ref InternetConnectionState lpdwFlags, int dwReserved);

		/// <summary>
		/// Win32 wininet dial-up call; EndOfTISOperation uses it to bring up the dial prompt when
		/// the web service cannot be reached, and the connection handle comes back through
		/// dwConnection.
		/// </summary>
		[DllImport("wininet.dll", EntryPoint="InternetDial", CharSet=CharSet.Auto)]
		private static extern int InternetDial(IntPtr hwndParent, [MarshalAs(UnmanagedType.LPStr)] string strConnection, [MarshalAs(UnmanagedType.U4)] int dwFlags, ref int dwConnection, int dwReserved);
		
		/// <summary>
		/// Win32 wininet call that closes a dial-up connection, given the handle that InternetDial
		/// returned.
		/// </summary>
		[DllImport("wininet.dll", EntryPoint="InternetHangup", CharSet=CharSet.Auto)]
		private static extern int InternetHangup([MarshalAs(UnmanagedType.U4)] int nConnection, [MarshalAs(UnmanagedType.U4)] int dwReserved);

		/// <summary>
		/// Bit flags that InternetGetConnectedState ORs together, so a test for one state has to
		/// mask its bit rather than compare the whole value.
		/// </summary>
		[Flags]
		private enum InternetConnectionState : int
		{
			INTERNET_CONNECTION_MODEM      = 0x1,
			INTERNET_CONNECTION_LAN        = 0x2,
			INTERNET_CONNECTION_PROXY      = 0x4,
			INTERNET_RAS_INSTALLED         = 0x10,
			INTERNET_CONNECTION_OFFLINE    = 0x20,
			INTERNET_CONNECTION_CONFIGURED = 0x40
		}

		/// <summary>
		/// Options for InternetDial; this panel passes only INTERNET_DIAL_FORCE_PROMPT, which makes
		/// the dial dialog appear even when a connection could be dialled without asking.
		/// </summary>
		[Flags]
		private enum InternetDialFlags : int
		{
			INTERNET_DIAL_FORCE_PROMPT  = 0x00002000,
			INTERNET_DIAL_SHOW_OFFLINE  = 0x00004000,
			INTERNET_DIAL_UNATTENDED    = 0x00008000
		}

		/// <summary>
		/// Registry key holding the TIS settings.
		/// </summary>
		private const string TIS_REGISTRY_ROOT = "SOFTWARE\\QUARIREX\\TISOffice\\Common";

		// Define Controls on this dialog

		private System.Windows.Forms.Button		    cmdCancel;
		private System.Windows.Forms.Button		    cmdReceive;
		private System.Windows.Forms.Button		    cmdCreate;
		private System.Windows.Forms.Button			cmdTransfer;
		private System.Windows.Forms.Button			cmdDelete;
		/// <summary>
		/// The three radio buttons are added to grpOptions, which makes them mutually exclusive;
		/// whichever one is checked decides what Create, Transfer, Receive, Delete and
		/// EnableButtons act on.
		/// </summary>
		private System.Windows.Forms.RadioButton	optSendChartData;
		private System.Windows.Forms.RadioButton	optSendMasterData;
		private System.Windows.Forms.RadioButton	optGetMasterData;
		private System.Windows.Forms.GroupBox		grpOptions;
		/// <summary>
		/// Both lists are placed at the same spot in the content panel, and EnableButtons keeps
		/// exactly one of them visible: the driver list for chart data, the log-file list for the
		/// two master-data options.
		/// </summary>
		private System.Windows.Forms.ListView		lvwDriverList;
		private System.Windows.Forms.ListView		lvwLogFileList;
		private System.Windows.Forms.Label			lblEvaluationMonth;
		private System.Windows.Forms.Label			lblSite;
		private System.Windows.Forms.TextBox		txtEvaluationMonth;
		private System.Windows.Forms.Button			cmdMonthPicker;
		private System.Windows.Forms.ComboBox		cboSiteList;
		/// <summary>
		/// Hidden until DisableButtons shows it; Receive hands it to BOTISInterface,
		/// EndOfTISOperation sets it to 100, and EnableButtons resets it to 0 and hides it once no
		/// operation is running.
		/// </summary>
		private System.Windows.Forms.ProgressBar	progressBar1;
		// End of definition


		private string			m_strSiteCode;
		/// <summary>
		/// Owner window for the modal settings dialogs shown by IsValidSettings and
		/// EndOfTISOperation.
		/// </summary>
		private MainWindow		m_AppWindow;
		/// <summary>
		/// The interface of the last operation that was started, whose RetVal EndOfTISOperation
		/// reads. FillDriverListView also creates one on demand for its database query, and Cancel
		/// replaces it with a fresh instance.
		/// </summary>
		private BOTISInterface  m_boTIS;

		/// <summary>
		/// To see the object is MultiThreads are Safe. 
		/// </summary>
		private	static Object  m_Mutex	= "synchronizationLock";

		/// <summary>
		/// Use to allow Cross calls 
		/// </summary>
		/// <remarks>use only for debugging during Release this property should be set to <see cref="false"/></remarks>
		public static bool CheckForIllegalCrossThreadCalls = false;

		/// <summary>
		/// This function implements the TISDelegate method.
		/// It is the called when the BOTISInterface has finished the
		/// current TIS operation.
		/// </summary>
		/// <param name="objRetVal">TIS Operation performed by BOTISInterface object.</param>
		public void EndOfTISOperation(object objRetVal)
		{
			// The listener can be called from a non-UI thread. Invoke runs this same method again
			// on the UI thread and waits for it, and the return stops the body from also running
			// on the calling thread.
			if (progressBar1.InvokeRequired)
			{
				progressBar1.Invoke(new TISDelegate(EndOfTISOperation), new object[] { objRetVal });
				return;
			}
			// The cancel handler takes the same lock. Both run on the UI thread, and a lock
			// already held by the same thread is entered again without blocking, so the flag, not
			// the lock, is what orders this block against a cancel.
			lock(m_Mutex)
			{
				// The bar is filled before any message box, so the user sees the finished state
				// while the result is shown.
				progressBar1.Value = 100;

				// Results are reported only while the flag is still set. After a cancel has
				// cleared it, a late completion skips every message and just falls through to
				// clearing the flag and refreshing the buttons.
				if (Globals.GetInstance().TISOperationInProgess)
				{

					// The resource key is built from the enum name of the finished operation, so a
					// successful TISOpr.TisGetMasterData looks up
					// "ContactTIS.TisGetMasterDataSuccess". The null test on m_boTIS comes first
					// so that the RetVal reads below never touch a null reference.
					if ((m_boTIS != null) && (m_boTIS.RetVal == 0)) MessageBox.Show(ResourceHandler.GetValue("ContactTIS." + (TISOpr) objRetVal + "Success", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK ,MessageBoxIcon.Information);

					else if (m_boTIS == null) MessageBox.Show(ResourceHandler.GetValue("ContactTIS." + (TISOpr) objRetVal + "Failure", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK ,MessageBoxIcon.Error);

					else if (m_boTIS.RetVal == -16)
					{
						// A RetVal of -16 selects the InvalidCredentials message. The settings
						// dialog is then offered so the same operation can be retried.
						MessageBox.Show(ResourceHandler.GetValue("ContactTIS.InvalidCredentials", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK ,MessageBoxIcon.Error);
						// The bar goes back to empty before the settings dialog opens, because a
						// retry starts a new run.
						progressBar1.Value = 0;

						// False is the same argument IsValidSettings passes for the non-create
						// operations (transfer and receive).
						UIContactTISDialog dlgTIS = new UIContactTISDialog(false);
						DialogResult result = dlgTIS.ShowDialog(m_AppWindow);

						// Only OK restarts. Any other dialog result falls through to the normal
						// end of the method.
						if (result == DialogResult.OK)
						{
							// The flag is set again before the restart because the check at the
							// top of this block requires it for the next completion to be
							// reported.
							Globals.GetInstance().TISOperationInProgess = true;

							// The radio option picks the retry: Get Master Data repeats
							// ReceiveData, and either send option repeats TransferData.
							if (optGetMasterData.Checked)
							{
								ReceiveData();
							}
							else
							{
								TransferData();
							}

							dlgTIS.Dispose();
							// Returning here skips the flag reset and EnableButtons at the end, so
							// the restarted operation stays marked as running with its buttons
							// disabled.
							return;
						}
						else
						{
							// On cancel the dialog is disposed and control continues to the normal
							// end, which clears the flag.
							dlgTIS.Dispose();
						}
					}
					else if (m_boTIS.RetVal == -32) MessageBox.Show(ResourceHandler.GetValue("ContactTIS.AlreadyLoggedIn", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK ,MessageBoxIcon.Error);

					else if (m_boTIS.RetVal == -201)
					{	
						// A RetVal of -201 selects the WebServiceUnreachable message, followed by
						// a dial prompt so the user can establish a connection before trying
						// again.
						MessageBox.Show(ResourceHandler.GetValue("ContactTIS.WebServiceUnreachable", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK ,MessageBoxIcon.Error);

						int connectionHandle = 0;
						// Passes an empty connection name and the force-prompt flag so that the
						// dial dialog is always shown; the handle is written into
						// connectionHandle.
						int RetCode = InternetDial(IntPtr.Zero, "", (int) InternetDialFlags.INTERNET_DIAL_FORCE_PROMPT, ref connectionHandle, 0);
					}
					else if (m_boTIS.RetVal == -122) MessageBox.Show(ResourceHandler.GetValue("ContactTIS.InvalidFile", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK ,MessageBoxIcon.Error);

					else MessageBox.Show(ResourceHandler.GetValue("ContactTIS." + (TISOpr) objRetVal + "Failure", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK ,MessageBoxIcon.Error);
				}

				// Every path except the credential retry reaches this point. Clearing the flag
				// first lets EnableButtons hide the bar, disable Cancel and re-enable the buttons
				// for the current option.
				Globals.GetInstance().TISOperationInProgess = false;
				EnableButtons();
			}
		}

		/// <summary>
		/// This function will attach this UIContactTIS object to
		/// the main content panel.
		/// </summary>
		/// <param name="inAppWindow">Handle to the application window.</param>
		/// <param name="inPanelContent">The content panel.</param>
		/// <param name="inPanelContentNavBar">The content panel's navigation bar panel.</param>
		/// <param name="inPanelCountryIdentifier">The country identifier panel.</param>
		public void AttachToContentPanel(MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavBar,ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			// Points the application's help at this panel's topic, looked up under the "CTW" key.
			Globals.GetInstance().HelpContextId = System.Convert.ToString(Globals.GetInstance().HelpTopics["CTW"]);
			m_AppWindow = inAppWindow;

			inPanelContent.SuspendLayout();
			// Clearing first removes the previous view's controls, so each panel holds only this
			// view's controls. Both list views are added here even though only one is visible at a
			// time.
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.AddRange(new Control[] {grpOptions,lvwDriverList, lvwLogFileList});
			inPanelContent.ResumeLayout();

			inPanelContentNavBar.SuspendLayout();
			inPanelContentNavBar.Controls.Clear();
			// The navigation bar receives the five action buttons. Their enabled states are set
			// later by EnableButtons.
			inPanelContentNavBar.Controls.AddRange(new Control[] {cmdCancel, cmdReceive, cmdCreate, cmdTransfer, cmdDelete});
			inPanelContentNavBar.ResumeLayout();

		
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			// The country-identifier strip holds the month picker, the month text, the site combo
			// and the progress bar, which share its row at the fixed X positions set in the
			// constructor.
			inPanelCountryIdentifier.Controls.AddRange(new Control[] {cmdMonthPicker, txtEvaluationMonth, lblEvaluationMonth, lblSite, cboSiteList, progressBar1});
			inPanelCountryIdentifier.ResumeLayout();

			// A month already stored in the session (non-blank after trimming) is reused so that
			// switching views keeps the choice. Otherwise the current month is shown as month
			// name, a comma with no space, and the year, while ChangeDate writes a comma followed
			// by a space.
			if ((Globals.GetInstance().SessionInfo["EvaluationMonth"] != null) && (Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length > 0))
			{
				txtEvaluationMonth.Text = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
			}
			else
			{
				// Initialize evaluation month to current month
				txtEvaluationMonth.Text = CommonFunctions.GetMonthName(DateTime.Now.Month) + "," + DateTime.Now.Year;
			}

			// Fill sites field

			DataSet dsSite = null;

			// FillSiteCombo fills the combo and returns the site DataSet through the ref
			// parameter, and its return value becomes the current site code. Either one being null
			// is reported with SiteError, but setup continues anyway.
			this.m_strSiteCode = DBLayer.DBGlobals.FillSiteCombo(cboSiteList, ref this.m_SiteDS);

			dsSite = this.m_SiteDS;

			if ((dsSite == null) || (this.m_strSiteCode == null))
			{
				MessageBox.Show(ResourceHandler.GetValue("ContactTIS.SiteError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error); 
			}


			// EnableButtons runs before InitializeSettings, so the lists are filled while their
			// column headers still carry the texts given in the constructor. InitializeSettings
			// then sets those texts again.
			EnableButtons();
			SetToolTips();
			this.InitializeSettings();
		}
		
		/// <summary>
		/// Field initializers run before the constructor body, so both sorters already exist when
		/// the constructor configures them and attaches them to the lists.
		/// </summary>
		private ColumnSorter m_DriverListColumnSorter = new ColumnSorter();
		private ColumnSorter m_LogFileListColumnSorter = new ColumnSorter();

		/// <summary>
		/// Set by GetSelectedDrivers. The codes array is handed to BOTISInterface for chart
		/// operations, and the table maps each driver code to its "Surname,Forename" text, which
		/// EnableButtons uses to restore the check marks after the driver list is reloaded.
		/// </summary>
		private string[] m_arrSelectedDriverCodes = null;
		private Hashtable m_arrSelectedDrivers = null;

		/// <summary>
		/// DataSet which holds the site details
		/// </summary>
		private DataSet m_SiteDS = null;

		/// <summary>
		/// Recreated by SetToolTips each time hints are enabled; kept so that turning hints off can
		/// remove the tips it set.
		/// </summary>
		private System.Windows.Forms.ToolTip tip = null;

		/// <summary>
		/// The public constructor
		/// </summary>
		/// <param name="inAppWindow">Handle to the application window.</param>
		/// <param name="inPanelContent">The content panel.</param>
		/// <param name="inPanelContentNavBar">The content panel's navigation bar panel.</param>
		/// <param name="inPanelCountryIdentifier">The country identifier panel.</param>
		public UIContactTIS(MainWindow inAppWindow,ref System.Windows.Forms.Panel inPanelContent,ref System.Windows.Forms.Panel inPanelContentNavBar, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			// Stored before anything else because AttachToContentPanel, called at the end, stores
			// it again and the dialogs opened during setup need an owner window.
			m_AppWindow = inAppWindow;

			// Create Controls 
			cmdTransfer		= new System.Windows.Forms.Button();
			cmdCreate		= new System.Windows.Forms.Button();
			cmdReceive		= new System.Windows.Forms.Button();
			cmdCancel		= new System.Windows.Forms.Button();
			cmdDelete		= new System.Windows.Forms.Button();
			optSendChartData  = new System.Windows.Forms.RadioButton();
			optSendMasterData = new System.Windows.Forms.RadioButton();
			optGetMasterData  = new System.Windows.Forms.RadioButton();
			grpOptions = new System.Windows.Forms.GroupBox();
			cmdMonthPicker = new System.Windows.Forms.Button();
			txtEvaluationMonth = new System.Windows.Forms.TextBox();
			lblEvaluationMonth = new System.Windows.Forms.Label();
			lblSite = new System.Windows.Forms.Label();
			cboSiteList = new System.Windows.Forms.ComboBox();
			progressBar1 = new System.Windows.Forms.ProgressBar();
			
			// Create Controls 

			// Sub Conrols that needed to be added to other controls
			grpOptions.SuspendLayout();

			// Fonts, sizes and colours come from tables in Globals keyed by screen area
			// ("CountryIdentifier", "ContentNavBar", "Content"). The size is converted through
			// double to the float that Font expects.
			lblEvaluationMonth.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), 
				(System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			lblEvaluationMonth.ForeColor = (Color) Globals.GetInstance().FontColour["CountryIdentifier"];
			lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
			lblEvaluationMonth.Name = "lblEvaluationMonth";
			lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
			lblEvaluationMonth.TabIndex = 2;
			lblEvaluationMonth.Text = ResourceHandler.GetValue("ContactTIS.EvaluationMonth", Globals.GetInstance().Culture);
			lblEvaluationMonth.TextAlign = ContentAlignment.MiddleRight;

			txtEvaluationMonth.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), 
				(System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
			txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
			txtEvaluationMonth.Name = "txtEvaluationMonth";
			txtEvaluationMonth.TabIndex = 1;
			txtEvaluationMonth.Leave += new System.EventHandler(this.txtEvaluationMonth_Leave);
			txtEvaluationMonth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEvaluationMonth_KeyDown);

			cmdMonthPicker.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), 
				(System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			cmdMonthPicker.ForeColor = (Color) Globals.GetInstance().FontColour["CountryIdentifier"];
			cmdMonthPicker.BackColor = System.Drawing.SystemColors.Control;
			cmdMonthPicker.Location = new System.Drawing.Point(222, 10);
			cmdMonthPicker.Name = "cmdMonthPicker";
			cmdMonthPicker.Size = new System.Drawing.Size(24, 23);
			cmdMonthPicker.TabIndex = 0;
			// Button images are loaded from the configured icon folder. The Bitmap constructor
			// throws if the file cannot be loaded, which aborts construction of the whole panel.
			cmdMonthPicker.Image= new Bitmap(Globals.GetInstance().IconLocation + "ChangeMonth.JPG");  
			cmdMonthPicker.Click += new System.EventHandler(this.cmdMonthPicker_Clicked);

			progressBar1.Location = new System.Drawing.Point(288, 10);
			progressBar1.Name = "progressBar1";
			progressBar1.Size = new System.Drawing.Size(142, 23);
			progressBar1.TabIndex = 1;
			// The bar stays hidden until an operation starts (DisableButtons shows it).
			progressBar1.Hide();

			lblSite.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), 
				(System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			lblSite.ForeColor = (Color) Globals.GetInstance().FontColour["CountryIdentifier"];
			lblSite.Location = new System.Drawing.Point(453, 13);
			lblSite.Name = "lblSite";
			lblSite.Size = new System.Drawing.Size(69, 17);
			lblSite.TabIndex = 3;
			lblSite.Text = ResourceHandler.GetValue("ContactTIS.Site", Globals.GetInstance().Culture);
			lblSite.TextAlign = ContentAlignment.MiddleRight;

			cboSiteList.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), 
				(System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			cboSiteList.ForeColor = (Color) Globals.GetInstance().FontColour["CountryIdentifier"];
			cboSiteList.Location = new System.Drawing.Point(522, 10);
			cboSiteList.Name = "cboSiteList";
			cboSiteList.Size = new System.Drawing.Size(132, 24);
			cboSiteList.TabIndex = 15;
			// DropDownList lets the user choose only listed sites, so the site code can only
			// change through SelectedIndexChanged.
			cboSiteList.DropDownStyle = ComboBoxStyle.DropDownList;
			cboSiteList.SelectedIndexChanged += new System.EventHandler(this.cboSiteList_SelectedIndexChanged);
			cboSiteList.Leave += new System.EventHandler(this.cboSiteList_Leave);

			// The action buttons all follow the same pattern: image at the top, localized text at
			// the bottom, and a fixed position in the navigation bar.
			cmdTransfer.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdTransfer.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			cmdTransfer.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
			cmdTransfer.Image= new Bitmap(Globals.GetInstance().IconLocation + "transfer.jpg");
			cmdTransfer.ImageAlign = ContentAlignment.TopCenter;  
			cmdTransfer.Location = new System.Drawing.Point(120, 7);
			cmdTransfer.Name = "cmdTransfer";
			cmdTransfer.Size = new System.Drawing.Size(86, 40);
			cmdTransfer.TabIndex = 18;
			cmdTransfer.Text =	ResourceHandler.GetValue("ContactTIS.Transfer", Globals.GetInstance().Culture);
			cmdTransfer.TextAlign = ContentAlignment.BottomCenter;
			cmdTransfer.Click += new System.EventHandler(this.cmdTransfer_Click);

			cmdCreate.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdCreate.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			cmdCreate.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
			cmdCreate.Image= new Bitmap(Globals.GetInstance().IconLocation + "create.jpg");
			cmdCreate.ImageAlign = ContentAlignment.TopCenter;  
			cmdCreate.Location = new System.Drawing.Point(28, 7);
			cmdCreate.Name = "cmdCreate";
			cmdCreate.Size = new System.Drawing.Size(86, 40);
			cmdCreate.TabIndex = 17;
			cmdCreate.Text =	ResourceHandler.GetValue("ContactTIS.Create", Globals.GetInstance().Culture);
			cmdCreate.TextAlign = ContentAlignment.BottomCenter;
			cmdCreate.Click += new System.EventHandler(this.cmdCreate_Click);

			cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdDelete.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			cmdDelete.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
			cmdDelete.Image= new Bitmap(Globals.GetInstance().IconLocation + "delete.jpg");
			cmdDelete.ImageAlign = ContentAlignment.TopCenter;  
			cmdDelete.Location = new System.Drawing.Point(400, 7);
			cmdDelete.Name = "cmdDelete";
			cmdDelete.Size = new System.Drawing.Size(86, 40);
			cmdDelete.TabIndex = 18;
			cmdDelete.Text =	ResourceHandler.GetValue("TCO.IDS_DELETE", Globals.GetInstance().Culture);
			cmdDelete.TextAlign = ContentAlignment.BottomCenter;
			cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);

			cmdReceive.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdReceive.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			cmdReceive.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
			cmdReceive.Image= new Bitmap(Globals.GetInstance().IconLocation + "receive.jpg");
			cmdReceive.ImageAlign = ContentAlignment.TopCenter;  
			cmdReceive.Location = new System.Drawing.Point(210, 7);
			cmdReceive.Name = "cmdReceive";
			// Receive is wider than the other buttons (186 instead of 86), which is why Delete and
			// Cancel start further right.
			cmdReceive.Size = new System.Drawing.Size(186, 40);
			cmdReceive.TabIndex = 16;
			cmdReceive.Text =	ResourceHandler.GetValue("ContactTIS.Receive", Globals.GetInstance().Culture);
			cmdReceive.TextAlign = ContentAlignment.BottomCenter;
			cmdReceive.Click += new System.EventHandler(this.cmdReceive_Click);

			cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmdCancel.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			cmdCancel.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
			cmdCancel.Image= new Bitmap(Globals.GetInstance().IconLocation + "cancel.ico");
			cmdCancel.ImageAlign = ContentAlignment.TopCenter;  
			cmdCancel.Location = new System.Drawing.Point(490, 7);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new System.Drawing.Size(86, 40);
			cmdCancel.TabIndex = 15;
			cmdCancel.Text = ResourceHandler.GetValue("ContactTIS.Cancel", Globals.GetInstance().Culture);
			cmdCancel.TextAlign = ContentAlignment.BottomCenter;
			cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);

			optSendChartData.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["Content"]), 
				(System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			optSendChartData.ForeColor = (Color) Globals.GetInstance().FontColour["Content"];
			optSendChartData.Location = new System.Drawing.Point(41, 88);
			optSendChartData.Name = "optSendChartData";
			optSendChartData.Size = new System.Drawing.Size(430, 24);
			optSendChartData.TabIndex = 35;
			optSendChartData.Text = ResourceHandler.GetValue("ContactTIS.SendChartData", Globals.GetInstance().Culture);
			optSendChartData.Click += new System.EventHandler(this.optSendChartData_Click);

			optSendMasterData.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["Content"]), 
				(System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			optSendMasterData.ForeColor = (Color) Globals.GetInstance().FontColour["Content"];
			optSendMasterData.Location = new System.Drawing.Point(41, 54);
			optSendMasterData.Name = "optSendMasterData";
			optSendMasterData.Size = new System.Drawing.Size(430, 24);
			optSendMasterData.TabIndex = 34;
			optSendMasterData.Text = ResourceHandler.GetValue("ContactTIS.SendMasterData", Globals.GetInstance().Culture);
			optSendMasterData.Click += new System.EventHandler(this.optSendMasterData_Click);

			optGetMasterData.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["Content"]), 
				(System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			optGetMasterData.ForeColor = (Color) Globals.GetInstance().FontColour["Content"];
			optGetMasterData.Location = new System.Drawing.Point(41, 23);
			optGetMasterData.Name = "optGetMasterData";
			optGetMasterData.Size = new System.Drawing.Size(430, 24);
			optGetMasterData.TabIndex = 33;
			optGetMasterData.Text = ResourceHandler.GetValue("ContactTIS.GetMasterData", Globals.GetInstance().Culture);
			optGetMasterData.Click += new System.EventHandler(this.optGetMasterData_Click);
			// Get Master Data starts checked, so the first EnableButtons shows the log-file list
			// with only Receive and Delete enabled.
			optGetMasterData.Checked = true;

			grpOptions.Font = new Font(System.Convert.ToString(Globals.GetInstance().FontName["Content"]), 
				(System.Single) System.Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			grpOptions.ForeColor = (Color) Globals.GetInstance().FontColour["Content"];
			// Placing the three options in one group box is what makes checking one uncheck the
			// others.
			grpOptions.Controls.AddRange(new Control[] {optSendChartData, optSendMasterData, optGetMasterData});
			grpOptions.Location = new System.Drawing.Point(2, 10);
			grpOptions.Name = "grpOptions";
			grpOptions.Size = new System.Drawing.Size(590, 120);
			grpOptions.TabIndex = 36;
			grpOptions.TabStop = false;
			grpOptions.Text = ResourceHandler.GetValue("ContactTIS.TISOptionsGroupTitle", Globals.GetInstance().Culture);

			// Column layout that the rest of the class indexes by number: 0 is the checkbox, 1 the
			// ID number, 2 "Surname,Forename", 3 the chart count, 4 the last chart date, 5 the TIS
			// import date, 6 the log file, 7 the log date, and 8 a hidden driver code.
			lvwDriverList = new System.Windows.Forms.ListView();
			lvwDriverList.Bounds = new Rectangle(new System.Drawing.Point(2, 140), new System.Drawing.Size(700, 240));
			lvwDriverList.View = System.Windows.Forms.View.Details;
			lvwDriverList.LabelEdit = true;
			lvwDriverList.AllowColumnReorder = true;
			// A checked row marks the driver to include. GetSelectedDrivers reads the checks, and
			// Delete and Transfer act on them.
			lvwDriverList.CheckBoxes = true;
			lvwDriverList.FullRowSelect = true;
			lvwDriverList.GridLines = true;
			lvwDriverList.Enabled = true;
			// A width of -2 sizes a column to fit its header text; the first column is kept narrow
			// for the checkbox alone.
			lvwDriverList.Columns.Add(			" "
				,		18, HorizontalAlignment.Left);
			lvwDriverList.Columns.Add(			ResourceHandler.GetValue("ContactTIS.DriverCode", Globals.GetInstance().Culture)
				,		-2, HorizontalAlignment.Left);
			lvwDriverList.Columns.Add(			ResourceHandler.GetValue("ContactTIS.DriverName", Globals.GetInstance().Culture)
				,		-2, HorizontalAlignment.Left);
			lvwDriverList.Columns.Add(			ResourceHandler.GetValue("ContactTIS.NoOfCharts", Globals.GetInstance().Culture)
				,		-2, HorizontalAlignment.Left);
			lvwDriverList.Columns.Add(			ResourceHandler.GetValue("ContactTIS.DateOfLastChart", Globals.GetInstance().Culture)
				,		-2, HorizontalAlignment.Center);
			lvwDriverList.Columns.Add(			ResourceHandler.GetValue("ContactTIS.SentToTISDate", Globals.GetInstance().Culture)
				,		-2, HorizontalAlignment.Center);
			lvwDriverList.Columns.Add(			ResourceHandler.GetValue("ContactTIS.LogFile", Globals.GetInstance().Culture)
				,		120, HorizontalAlignment.Left);
			lvwDriverList.Columns.Add(			ResourceHandler.GetValue("ContactTIS.LogFileDate", Globals.GetInstance().Culture)
				,		-2, HorizontalAlignment.Center);
			// Zero-width column holding KF_DRV_CODE. EnableButtons compares it with the keys of
			// m_arrSelectedDrivers to restore check marks.
			lvwDriverList.Columns.Add(			""
				,		0, HorizontalAlignment.Center);
			lvwDriverList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwDriverList_ColumnClicked);
			lvwDriverList.DoubleClick += new System.EventHandler(this.lvwDriverList_DoubleClicked);
			// The driver list starts hidden because the default option, Get Master Data, shows the
			// log-file list.
			lvwDriverList.Visible = false; // start visible set to false.
			lvwDriverList.LabelEdit = false;
			

			// Create and setup sorter
			m_DriverListColumnSorter.ColumnIndex = 2;
			// The initial driver sort is ascending on the name column, compared as text.
			m_DriverListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Ascending;
			m_DriverListColumnSorter.DataType = typeof(string);
			lvwDriverList.ListViewItemSorter = m_DriverListColumnSorter;


			// Shares its location with the driver list. The Width assignment below overrides the
			// 420 given in these bounds.
			lvwLogFileList = new System.Windows.Forms.ListView();
			lvwLogFileList.Bounds = new Rectangle(new System.Drawing.Point(2, 140), new System.Drawing.Size(420, 240));
			lvwLogFileList.View = System.Windows.Forms.View.Details;
			lvwLogFileList.LabelEdit = true;
			lvwLogFileList.AllowColumnReorder = true;
			lvwLogFileList.Width = 590;
			lvwLogFileList.FullRowSelect = true;
			lvwLogFileList.GridLines = true;
			lvwLogFileList.Columns.Add(			ResourceHandler.GetValue("ContactTIS.LogFile", Globals.GetInstance().Culture)
				,		270, HorizontalAlignment.Left);
			lvwLogFileList.Columns.Add(			ResourceHandler.GetValue("ContactTIS.LogFileDate", Globals.GetInstance().Culture)
				,		-2, HorizontalAlignment.Center);
			lvwLogFileList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwLogFileList_ColumnClicked);
			lvwLogFileList.DoubleClick += new System.EventHandler(this.lvwLogFileList_DoubleClicked);
			lvwLogFileList.Visible = true; // start visible set to true.
			lvwLogFileList.LabelEdit = false;

			// Create and setup sorter
			m_LogFileListColumnSorter.ColumnIndex = 1;
			// Log files sort newest first by their date column, compared as dates.
			m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Descending;
			m_LogFileListColumnSorter.DataType = typeof(System.DateTime);
			lvwLogFileList.ListViewItemSorter = m_LogFileListColumnSorter;

			// Attaching also runs EnableButtons, so the lists are filled during construction. The
			// explicit Transfer/Create disabling afterwards matches what EnableButtons already
			// sets for the default option.
			AttachToContentPanel(inAppWindow,ref inPanelContent,ref inPanelContentNavBar,ref inPanelCountryIdentifier);
			EnableButtons();
			cmdTransfer.Enabled = false;
			cmdCreate.Enabled = false;

			// This turns off the framework-wide cross-thread check. EndOfTISOperation itself
			// moves its control updates onto the UI thread.
			Control.CheckForIllegalCrossThreadCalls = false;
		}
		
		/// <summary>
		/// This method initalizes the settings and the text of the component in this UIContactTIS
		/// </summary>
		private int InitializeSettings()
		{
			// Reapplies the localized texts of all controls and headers, returning 0 on success or
			// -1 after logging and showing an error. AttachToContentPanel ignores the result.
			try
			{
				cmdCancel.Text = ResourceHandler.GetValue("ContactTIS.Cancel",Globals.GetInstance().Culture);
				cmdCreate.Text = ResourceHandler.GetValue("ContactTIS.Create",Globals.GetInstance().Culture);
				cmdTransfer.Text = ResourceHandler.GetValue("ContactTIS.Transfer",Globals.GetInstance().Culture);
				cmdReceive.Text = ResourceHandler.GetValue("ContactTIS.Receive",Globals.GetInstance().Culture);
				optSendChartData.Text = ResourceHandler.GetValue("ContactTIS.SendChartData",Globals.GetInstance().Culture);
				optSendMasterData.Text = ResourceHandler.GetValue("ContactTIS.SendMasterData",Globals.GetInstance().Culture);
				optGetMasterData.Text = ResourceHandler.GetValue("ContactTIS.GetMasterData",Globals.GetInstance().Culture);
				grpOptions.Text = ResourceHandler.GetValue("ContactTIS.TISOptionsGroupTitle",Globals.GetInstance().Culture);
				lblEvaluationMonth.Text = ResourceHandler.GetValue("ContactTIS.EvaluationMonth",Globals.GetInstance().Culture);
				lblSite.Text = ResourceHandler.GetValue("ContactTIS.Site",Globals.GetInstance().Culture);
				lblEvaluationMonth.Text = ResourceHandler.GetValue("ContactTIS.EvaluationMonth",Globals.GetInstance().Culture);
				lblEvaluationMonth.Text = ResourceHandler.GetValue("ContactTIS.EvaluationMonth",Globals.GetInstance().Culture);
				lvwLogFileList.Columns[0].Text = ResourceHandler.GetValue("ContactTIS.LogFile",Globals.GetInstance().Culture);
				lvwLogFileList.Columns[1].Text = ResourceHandler.GetValue("ContactTIS.LogFileDate",Globals.GetInstance().Culture);
				lvwDriverList.Columns[1].Text = ResourceHandler.GetValue("ContactTIS.DriverCode",Globals.GetInstance().Culture);
				lvwDriverList.Columns[2].Text = ResourceHandler.GetValue("ContactTIS.DriverName",Globals.GetInstance().Culture);
				lvwDriverList.Columns[3].Text = ResourceHandler.GetValue("ContactTIS.NoOfCharts",Globals.GetInstance().Culture);
				lvwDriverList.Columns[4].Text = ResourceHandler.GetValue("ContactTIS.DateOfLastChart",Globals.GetInstance().Culture);
				lvwDriverList.Columns[5].Text = ResourceHandler.GetValue("ContactTIS.SentToTISDate",Globals.GetInstance().Culture);
				lvwDriverList.Columns[6].Text = ResourceHandler.GetValue("ContactTIS.LogFile",Globals.GetInstance().Culture);
				lvwDriverList.Columns[7].Text = ResourceHandler.GetValue("ContactTIS.LogFileDate",Globals.GetInstance().Culture);
				// Column 8 is forced back to an empty, zero-width header so the hidden driver code
				// never shows.
				lvwDriverList.Columns[8].Text = "";
				lvwDriverList.Columns[8].Width = 0;
				return 0;
			}
			catch (Exception expErr)
			{
				Logger.GetInstance().Log("Error : " + expErr.Message, "InitializeSettings","UIUserUtilities");
				MessageBox.Show(ResourceHandler.GetValue("UtilityUser.FailedInitialization",Globals.GetInstance().Culture) ,"KISCAN",
					MessageBoxButtons.OK ,
					MessageBoxIcon.Error);
				return -1;
			}
		}

		/// <summary>
		/// This method fills the older driver info from previous month driver charts.
		/// </summary>
		/// <param name="arrFileNames">hashtable of driver code and log file details.</param>
		private void FillDriverListView(Hashtable arrFileNames)
		{
			// Rebuilds the driver list from the database for the current account, evaluation-month
			// text and site, merging in the newest log file per driver from arrFileNames, which is
			// keyed by driver code.
			lvwDriverList.Items.Clear();
			// The parameterless interface is enough for the database query. Keeping it in m_boTIS
			// means later queries reuse it until an operation replaces it.
			if (m_boTIS == null) m_boTIS = new BOTISInterface();
			SqlDataReader dreader = null;

			try
			{
				// The reader is returned through the ref parameter. Only a zero result with a
				// non-null reader is read; anything else is just logged.
				int nRes = m_boTIS.GetDriverChartDetails(Globals.AccountId ,this.txtEvaluationMonth.Text ,this.m_strSiteCode, ref dreader);
				
				if ((nRes == 0) && (dreader != null))
				{
					while (dreader.Read())
					{
						// The item text is a single space; the first column only carries the
						// checkbox.
						ListViewItem item = new ListViewItem(" ", 0);
						string strDrvCode = Convert.ToString(dreader["KF_DRV_CODE"]);
						
						string strIdNum = "";
						object objIdNum = dreader["KF_DRV_ID_NO"];
						if ((objIdNum != null) && (objIdNum != System.DBNull.Value)) strIdNum = Convert.ToString(objIdNum);
						item.SubItems.Add(strIdNum);
						// The name is stored as surname, comma, forename. GetSelectedDrivers
						// splits this text at the comma, so the format must stay in step with that
						// method.
						item.SubItems.Add(Convert.ToString(dreader["KF_SUR_NM"]) + "," + Convert.ToString(dreader["KF_FOR_NM"]));

						string strTotalCharts = "";
						object objTotalCharts = dreader["KF_TOTAL_CHARTS"];
						// A missing chart count is shown as "0" rather than blank.
						if ((objTotalCharts != null) && (objTotalCharts != System.DBNull.Value)) strTotalCharts = Convert.ToString(objTotalCharts);
						else strTotalCharts = "0";
						item.SubItems.Add(strTotalCharts);

						string strLastChartDt = "";
						object objLastChartDate = dreader["KF_LAST_CHART_DT"];
						if ((objLastChartDate != null) && (objLastChartDate != System.DBNull.Value))
						{
							DateTime dtTemp = Convert.ToDateTime(objLastChartDate);
							strLastChartDt = CommonFunctions.DateToString(dtTemp);
						}
						item.SubItems.Add(strLastChartDt);

						string strImportDate = "";
						object objImportDate = dreader["KF_TIS_IMPORT_DATE"];
						if ((objImportDate != null) && (objImportDate != System.DBNull.Value))
						{
							DateTime dtTemp = Convert.ToDateTime(objImportDate);
							strImportDate = CommonFunctions.DateToString(dtTemp);
						}
						item.SubItems.Add(strImportDate);

						// Looks up the log-file entry by the row's driver code. A driver without a
						// log file gets blank log-file and log-date columns.
						LogFileDetails logFileDetails = (LogFileDetails) arrFileNames[strDrvCode];
						string strLogFileName = "";
						string strLogFileDate = "";

						if (logFileDetails != null)
						{
							strLogFileName = logFileDetails.FileName;
							strLogFileDate = CommonFunctions.DateToString(logFileDetails.DateCreated);
						}
						item.SubItems.Add(strLogFileName);
						item.SubItems.Add(strLogFileDate);
						item.SubItems.Add(dreader["KF_DRV_CODE"].ToString());
						// Drivers that already have a TIS import date start unchecked, and those
						// without one start checked, so unsent drivers are preselected.
						// EnableButtons may override this with a previous selection.
						if ((strImportDate != null) && (strImportDate.Trim().Length >0)) item.Checked = false;
						else item.Checked = true;	// check all DRV_CDD is set
						
						lvwDriverList.Items.Add(item);
					}
				}
				else
				{
					// A failed query leaves the list empty, because it was cleared at the start.
					Logger.GetInstance().Log("Could not get Driver Chart Details","FillDriverListView","UIContactTIS");
				}
			}
			catch(Exception exc)
			{
				Logger.GetInstance().Log("Error while retrieving Driver Chart Details, " + exc.Message,"FillDriverListView","UIContactTIS");
		
			}
			finally
			{
				try
				{
					// The reader is closed even after an exception while reading; a failure while
					// closing is only logged.
					if ((dreader != null) && (dreader.IsClosed != true)) dreader.Close();
				}
				catch (Exception exc)
				{
					Logger.GetInstance().Log("Error while closing DataReader, " + exc.Message,"FillDriverListView","UIContactTIS");
				}
			}
		}

		/// <summary>
		/// This method fills the LogFile from FileNames.
		/// </summary>
		/// <param name="arrFileNames">hashtable of file names and their timestamps.</param>
		private void FillLogFileListView(Hashtable arrFileNames)
		{
			// Each table entry becomes a row of file name and formatted date. Hashtable order is
			// arbitrary, which is why EnableButtons sorts the list after filling it.
			lvwLogFileList.Items.Clear();

			if (arrFileNames != null)
			{
				foreach (DictionaryEntry de in arrFileNames)
				{
					ListViewItem item = new ListViewItem(System.Convert.ToString(de.Key), 0);
					// The values are the DateTime objects stored by the Get…LogFileNames methods;
					// Convert.ToDateTime just unboxes them.
					DateTime dtCreated = Convert.ToDateTime(de.Value);
					item.SubItems.Add(CommonFunctions.DateToString(dtCreated));
					lvwLogFileList.Items.AddRange(new ListViewItem[] { item });
				}
			}
		}

		/// <summary>
		/// This method sets the toottips for the controls
		/// </summary>
		private void SetToolTips()
		{
			try
			{
				// Convert.ToBoolean returns false for a null object, so a missing "Hint" setting
				// means no tooltips.
				bool bHint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if (bHint)
				{
					// Tips from an earlier call are removed before a new ToolTip replaces the old
					// one.
					if (tip != null) tip.RemoveAll();
					KISCAN.Common.Logger.GetInstance().Log("Loading the ToolTips" , "SetToolTips" ,"UIContactTIS" );
					tip = new System.Windows.Forms.ToolTip();
					// Delays are in milliseconds: a tip appears after 100, stays for 5000, and
					// reappears after 500 when moving between controls.
					tip.AutoPopDelay = 5000;
					tip.InitialDelay = 100;
					tip.ReshowDelay = 500;
					tip.ShowAlways = true;
					tip.SetToolTip(this.cmdCancel, ResourceHandler.GetValue("ContactTIS.ToolTipCancel", Globals.GetInstance().Culture));
					tip.SetToolTip(this.cmdCreate, ResourceHandler.GetValue("ContactTIS.ToolTipCreate", Globals.GetInstance().Culture));
					tip.SetToolTip(this.cmdMonthPicker, ResourceHandler.GetValue("ContactTIS.ToolTipMonthPicker", Globals.GetInstance().Culture));
					tip.SetToolTip(this.cmdReceive, ResourceHandler.GetValue("ContactTIS.ToolTipReceive", Globals.GetInstance().Culture));
					tip.SetToolTip(this.cmdTransfer, ResourceHandler.GetValue("ContactTIS.ToolTipTransfer", Globals.GetInstance().Culture));
					tip.SetToolTip(this.cmdDelete, ResourceHandler.GetValue("ContactTIS.DeleteToolTip", Globals.GetInstance().Culture));
					KISCAN.Common.Logger.GetInstance().Log("Loaded the ToolTips" , "SetToolTips" ,"UIContactTIS" );
				}
				else if (tip != null)
				{
					tip.RemoveAll();
				}
			}
			catch (System.Exception exc)
			{
				Logger.GetInstance().Log("Error :" + exc.Message ,"SetToolTips" ,"UITCOFleetSummary.cs");
			}
		}

		/// <summary>
		/// This method will handle the ChangeDate event.
		/// </summary>
		public void ChangeDate()
		{
			// Opens the month dialog seeded with the current text, then writes the dialog's month,
			// translated through the "EvaluationMonth." resource keys, and its year back into the
			// box. The dialog result is not checked, so whatever month and year the dialog reports
			// afterwards are used.
			string strFilter = txtEvaluationMonth.Text;
			DateDialog frmDate = new DateDialog();
			frmDate.SetMonth(strFilter,1); 
			frmDate.ShowDialog();
			string strYear = frmDate.GetYear().ToString();
			string strMonth = ResourceHandler.GetValue("EvaluationMonth." + frmDate.GetMonthString(),Globals.GetInstance().Culture);
			txtEvaluationMonth.Text = strMonth.Trim() + ", " + strYear;
			// The session value is updated only when the session already holds an entry under this
			// key.
			if (Globals.GetInstance().SessionInfo["EvaluationMonth"] != null)
			{
				Globals.GetInstance().SessionInfo["EvaluationMonth"] = txtEvaluationMonth.Text;
			}
		}

		private void cmdMonthPicker_Clicked(object sender, System.EventArgs e)
		{
			// After the month changes, EnableButtons reloads the driver list, because
			// FillDriverListView queries by the month text.
			ChangeDate();
			EnableButtons();
		}

		/// <summary>
		/// This function handles the Event when the key goes down
		/// when the txtEvalatuionMonth is edited directly.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtEvaluationMonth_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Any key press in the month box opens the month dialog and then refreshes, so the
			// month is normally changed through the dialog rather than by typing.
			ChangeDate();
			EnableButtons();
		}

		/// <summary>
		/// This method will handle the SiteList selected Index changed event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboSiteList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The site code is resolved from the selected item and the site DataSet, then
				// EnableButtons reloads the driver list for that site. Any exception shows the
				// site error and leaves the previous code in place.
				m_strSiteCode = DBLayer.DBGlobals.GetSelectedSiteCode(cboSiteList, m_SiteDS);
				this.EnableButtons();
			}
			catch (System.Exception)
			{
				// Only the message is shown; m_strSiteCode is left unchanged because the
				// assignment above did not complete.
				MessageBox.Show(ResourceHandler.GetValue("ContactTIS.SiteError",Globals.GetInstance().Culture));
			}
		}

		// Eveents fired by Controls of this Dialog

		/// <summary>
		/// This function handles the column click of the Driver List
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvwDriverList_ColumnClicked(object sender, ColumnClickEventArgs e)
		{
			// as Column 4 Stores Date 
			if(e.Column == 4 || e.Column == 5 || e.Column == 7 )
			{
				// Columns 4, 5 and 7 hold dates and are compared as dates.
				m_DriverListColumnSorter.DataType = typeof(System.DateTime);
			}
			else
			{
				// Other columns compare as text, so the chart-count column 3 orders "10" before
				// "9".
				m_DriverListColumnSorter.DataType = typeof(string);
			}
			// The direction flips on every click whichever column is clicked, so the first click
			// on a new column reverses the previous direction instead of starting ascending.
			if (m_DriverListColumnSorter.SortingOrder == System.Windows.Forms.SortOrder.Descending) m_DriverListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Ascending; 
			else m_DriverListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Descending;
			// The new column and type must be set before Sort, because the sorter reads them
			// during the comparison.
			m_DriverListColumnSorter.ColumnIndex = e.Column;
			lvwDriverList.Sort();
		}

		/// <summary>
		/// This Function Handles the Double Click Event of the 
		/// Driver List.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvwDriverList_DoubleClicked(object sender, EventArgs e)
		{
			// Toggles the check of the first selected row, then opens that row's log file (column
			// 6) from the registry log folder in Notepad. This happens only when the folder is
			// configured and column 5, the TIS import date, is non-blank.
			String strAppDir = KISCAN.Common.RegistryHandler.ReadValueLM("LogFilePath",TIS_REGISTRY_ROOT);
			
			// works only for single select
			if (lvwDriverList.SelectedItems[0].Checked)  lvwDriverList.SelectedItems[0].Checked = false;
			else lvwDriverList.SelectedItems[0].Checked = true;

			if(lvwDriverList.SelectedItems.Count > 0)
			{
				// Column 5 is the sent-to-TIS date, so drivers that have never been sent open no
				// file.
				if((strAppDir != null)&&(lvwDriverList.SelectedItems[0].SubItems[5].Text.Trim().Length != 0 ))	// workaround - do not let open the notepad if the chart is not sent yet
				{
					Process p = ((Process)Globals.GetInstance().OpenNotepads[lvwDriverList.SelectedItems[0].SubItems[6].Text]);
					// Globals.OpenNotepads maps a log-file name to its Notepad process, so a file
					// that is already open is not opened a second time. A process that has exited
					// counts as not open.
					if( p == null || p.HasExited)
					{	
						p = null;
					
						p = new Process();
						p.StartInfo.FileName = "Notepad";
						p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
						p.StartInfo.Arguments = strAppDir + @"\" + lvwDriverList.SelectedItems[0].SubItems[6].Text;
						p.Start();
						// An exited process may still be stored under the same name, and
						// Hashtable.Add throws on a duplicate key, so the stale entry is removed
						// before the new process is added.
						if ((Process) Globals.GetInstance().OpenNotepads[lvwDriverList.SelectedItems[0].SubItems[6].Text] != null)
						{
							Globals.GetInstance().OpenNotepads.Remove(lvwDriverList.SelectedItems[0].SubItems[6].Text);
						}
						Globals.GetInstance().OpenNotepads.Add(lvwDriverList.SelectedItems[0].SubItems[6].Text,p);
					}
				}
			}
		}

		/// <summary>
		/// This function handles the column click of the LogFile List
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvwLogFileList_ColumnClicked(object sender, ColumnClickEventArgs e)
		{
			// as Column 2 Stores Date 
			if(e.Column == 1)
			{
				// Column 1 holds the log date, so it is compared as a date. Column 0, the file
				// name, is compared as text.
				m_LogFileListColumnSorter.DataType = typeof(System.DateTime);
			}
			else
			{
				m_LogFileListColumnSorter.DataType = typeof(string);
			}
			if (m_LogFileListColumnSorter.SortingOrder == System.Windows.Forms.SortOrder.Descending) m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Ascending; 
			else m_LogFileListColumnSorter.SortingOrder = System.Windows.Forms.SortOrder.Descending;
			m_LogFileListColumnSorter.ColumnIndex = e.Column;
			lvwLogFileList.Sort();
		}


		/// <summary>
		/// This Function Handles the Double Click Event of the 
		/// LogFile List.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvwLogFileList_DoubleClicked(object sender, EventArgs e)
		{
			// Same Notepad reuse as for the driver list, keyed by the file name in column 0. Only
			// a non-blank name and a configured log folder lead to a launch.
			String strAppDir = KISCAN.Common.RegistryHandler.ReadValueLM("LogFilePath",TIS_REGISTRY_ROOT);

			if((strAppDir != null) && lvwLogFileList.SelectedItems[0].SubItems[0].Text.Trim().Length != 0)	// workaround - do not let open the notepad if the chart is not sent yet
			{
				Process p = ((Process)Globals.GetInstance().OpenNotepads[lvwLogFileList.SelectedItems[0].SubItems[0].Text]);
				// A new Notepad starts only if none is recorded for this file or the recorded one
				// has exited. Otherwise nothing happens and the existing window stays as it is.
				if( p == null || p.HasExited)
				{	
					p = null;
					p = new Process();
					p.StartInfo.FileName = "Notepad";
					p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
					p.StartInfo.Arguments =  strAppDir+@"\" + lvwLogFileList.SelectedItems[0].SubItems[0].Text;
					p.Start();
					if ((Process) Globals.GetInstance().OpenNotepads[lvwLogFileList.SelectedItems[0].SubItems[0].Text] != null)
					{
						Globals.GetInstance().OpenNotepads.Remove(lvwLogFileList.SelectedItems[0].SubItems[0].Text);
					}
					// The new process is recorded under the file name so the next double-click
					// finds it.
					Globals.GetInstance().OpenNotepads.Add(lvwLogFileList.SelectedItems[0].SubItems[0].Text,p);
				}
			}
		}

		private void optSendChartData_Click(object sender, System.EventArgs e)
		{
			// Each option click refreshes the view so the list and the buttons match the newly
			// checked option.
			EnableButtons();
		}

		private void optSendMasterData_Click(object sender, System.EventArgs e)
		{
			EnableButtons();
		}

		private void optGetMasterData_Click(object sender, System.EventArgs e)
		{
			EnableButtons();
		}

		/// <summary>
		/// This functions validates the Setting and sees that all the settings are available
		/// before the starting the TIS Operation.
		/// </summary>
		/// <returns>true, if the configiguration is valid else false.</returns>
		public bool IsValidSettings(bool bForCreate)
		{
			// Decides whether the TIS settings are complete, opening the settings dialog when they
			// are not. For create operations only XmlDirectory matters; for the others URL,
			// Account, User, Password and XmlDirectory must all be non-empty. The dialog is shown
			// at most once per call.
			bool bDialog = false;
			bool bCancel = false;

			// This is the shared settings table in Globals, not a copy, so the empty-string
			// defaults written below persist for the rest of the application.
			Hashtable tisConfigSettings = Globals.GetInstance().Settings;

			if ((tisConfigSettings["URL"] == null) || (Convert.ToString(tisConfigSettings["URL"]) == "")) 
			{
				// When creating, a missing URL, Account, User or Password neither opens the dialog
				// nor fails, because creating only writes local files.
				if (!bForCreate)
					bDialog = true;
				// A missing key is stored as an empty string so that the settings table holds a
				// value for every key.
				if (tisConfigSettings["URL"] == null)
					tisConfigSettings["URL"] = "";
			}
			if ((tisConfigSettings["Account"] == null) || (Convert.ToString(tisConfigSettings["Account"]) == "")) 
			{
				if (!bForCreate)
					bDialog = true;
				if (tisConfigSettings["Account"] == null)
					tisConfigSettings["Account"] = "";
			}
			if ((tisConfigSettings["User"] == null) || (Convert.ToString(tisConfigSettings["User"]) == "")) 
			{
				if (!bForCreate)
					bDialog = true;
				if (tisConfigSettings["User"] == null)
					tisConfigSettings["User"] = "";
			}
			if ((tisConfigSettings["Password"] == null) || (Convert.ToString(tisConfigSettings["Password"]) == ""))
			{
				if (!bForCreate)
					bDialog = true;
				if (tisConfigSettings["Password"] == null)
					tisConfigSettings["Password"] = "";
			}
			// XmlDirectory is checked after trimming, and it must also exist on disk, for every
			// kind of operation.
			if ((tisConfigSettings["XmlDirectory"] == null) || (Convert.ToString(tisConfigSettings["XmlDirectory"]).Trim() == "")) 
			{
				bDialog = true;
				if (tisConfigSettings["XmlDirectory"] == null)
					tisConfigSettings["XmlDirectory"] = "";
			}
			else 
			{
				DirectoryInfo info = new DirectoryInfo(Convert.ToString(tisConfigSettings["XmlDirectory"]).Trim());
				if ((info == null) || (!info.Exists))
					bDialog = true;
			}

			// The dialog receives bForCreate, the same flag that decides which settings are
			// required.
			if (bDialog) 
			{
				UIContactTISDialog dlgTIS = new UIContactTISDialog(bForCreate);
				DialogResult result = dlgTIS.ShowDialog(m_AppWindow);
				string strResult = result.ToString();
				// Only Cancel counts as cancelling; any result other than Cancel or OK leaves
				// bCancel false.
				if (result == DialogResult.Cancel) 
				{
					bCancel = true;
				}
				else if (result == DialogResult.OK)
				{
					bCancel = false;
				}
				// The dialog is disposed whatever the result.
				dlgTIS.Dispose();
			}

			if (bForCreate) 
			{
				// After the dialog, the create path only checks that XmlDirectory is set and
				// non-blank; it does not check again that the folder exists.
				if (bCancel || (tisConfigSettings["XmlDirectory"] == null)
					|| (Convert.ToString(tisConfigSettings["XmlDirectory"]).Trim().Length == 0))
				{
					return false;
				}
				else return true;
			}
			else 
			{
				// The settings are read again after the dialog, so values entered there count. Any
				// cancel, or any empty required value, returns false.
				if (bCancel || (tisConfigSettings["URL"] == null) || (Convert.ToString(tisConfigSettings["URL"]) == "") ||
					(tisConfigSettings["Account"] == null) || (Convert.ToString(tisConfigSettings["Account"]) == "") ||
					(tisConfigSettings["User"] == null) || (Convert.ToString(tisConfigSettings["User"]) == "") ||
					(tisConfigSettings["Password"] == null) || (Convert.ToString(tisConfigSettings["Password"]) == "") ||
					(tisConfigSettings["XmlDirectory"] == null) || (Convert.ToString(tisConfigSettings["XmlDirectory"]) == "")) return false;
				else return true;
			}
		}

		private void cmdTransfer_Click(object sender, System.EventArgs e)
		{
			TransferData();
		}

		private void TransferData()
		{
			// Chart data needs a non-empty driver list and at least one checked driver whose code
			// resolves. GetSelectedDrivers fills m_arrSelectedDriverCodes and m_arrSelectedDrivers
			// as a side effect, and the checks run in that order.
			if (optSendChartData.Checked && lvwDriverList.Items.Count < 1) 
			{ 
				MessageBox.Show(ResourceHandler.GetValue("ContactTIS.NoDriver", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error); 
			}
			else if(optSendChartData.Checked && GetSelectedDrivers(ref m_arrSelectedDriverCodes, ref m_arrSelectedDrivers) != 0)
			{
				MessageBox.Show(ResourceHandler.GetValue("ContactTIS.NoDriverSelectedError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error); 
			}
			else if (!IsValidSettings(false)) 
			{
				// Settings are validated only after the driver checks, so the settings dialog is
				// not shown when there is nothing to send.
				MessageBox.Show(ResourceHandler.GetValue("ContactTIS.CanNotStartTISOperation", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error); 
			}
			else
			{
				///create TIS class 
				Hashtable tisConfigSettings = Globals.GetInstance().Settings;
				
				// DisableButtons sets the in-progress flag before the interface is created, so
				// each early exit below must clear the flag again and call EnableButtons.
				DisableButtons();
				// The service address is URL followed by AppendURL. An ErrorCode above zero after
				// construction is reported as the service being unreachable.
				BOTISInterface boTIS = new BOTISInterface(System.Convert.ToString(tisConfigSettings["URL"])+ System.Convert.ToString(tisConfigSettings["AppendURL"]));		
				
				if(boTIS.ErrorCode > 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("ContactTIS.WebServiceUnreachable", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error); 								
					Globals.GetInstance().TISOperationInProgess = false;
					this.EnableButtons();
				}
				else
				{
					// Credentials and folders are copied from the shared settings table into the
					// new interface before the operation starts.
					boTIS.AccountId = Globals.AccountId ;
					boTIS.TISAccount = System.Convert.ToString(tisConfigSettings["Account"]);
					boTIS.TISUser = System.Convert.ToString(tisConfigSettings["User"]);
					boTIS.TISPassword = System.Convert.ToString(tisConfigSettings["Password"]);
					boTIS.XmlDirectory = System.Convert.ToString(tisConfigSettings["XmlDirectory"]);
					// The namespace is read from the TIS registry key each time an operation is
					// configured, so a registry change takes effect on the next operation.
					boTIS.ImportVDMLNamespace = RegistryHandler.ReadValueLM("TISImportVDMLNamespace",TIS_REGISTRY_ROOT);
    				// EndOfTISOperation is the only completion path, and it is what clears the
    				// flag when the operation ends.
    				boTIS.TISListener = new TISDelegate(EndOfTISOperation);

					// Sending master data needs an import master-data file already created in the
					// XML folder; without one the operation is not started.
					if (optSendMasterData.Checked) 
					{
						boTIS.ImportMasterDataFileNamePrefix = RegistryHandler.ReadValueLM("TISImportMasterDataFileNamePrefix" ,TIS_REGISTRY_ROOT);
						boTIS.ImportVDMLNamespace = RegistryHandler.ReadValueLM("TISImportVDMLNamespace",TIS_REGISTRY_ROOT);

						// When no master-data file exists the start is refused, and the flag and
						// buttons are reset below.
						if (boTIS.IsMasterDataFileExists())
						{
							boTIS.Start(TISOpr.TisSendMasterData);
						}
						else
						{
							MessageBox.Show(ResourceHandler.GetValue("ContactTIS.NoDataFilesError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error); 
							Globals.GetInstance().TISOperationInProgess = false;
							EnableButtons();
							return;
						}
					}
					else if (optSendChartData.Checked) 
					{
						// Chart sending uses the selection captured by GetSelectedDrivers at the
						// top of this method.
						boTIS.ImportChartDataFileNamePrefix = RegistryHandler.ReadValueLM("TISImportChartDataFileNamePrefix" ,TIS_REGISTRY_ROOT);
						boTIS.ImportVDMLNamespace = RegistryHandler.ReadValueLM("TISImportVDMLNamespace",TIS_REGISTRY_ROOT);
						// Both the codes and the code-to-name table are handed over, and
						// IsChartDataFilesExist reports missing files through arrMissingFiles.
						boTIS.DriverCodes = m_arrSelectedDriverCodes;
						boTIS.Drivers = m_arrSelectedDrivers;
						ArrayList arrMissingFiles = null;
						if (!boTIS.IsChartDataFilesExist(ref arrMissingFiles))
						{
							// Missing entries are joined with commas for the {0} placeholder, so
							// two missing entries A and B produce "A,B". An empty or null list
							// gives an empty placeholder.
							StringBuilder drivers = new StringBuilder();
							if ((arrMissingFiles != null) &&(arrMissingFiles.Count!=0))
							{
								for(int i=0;i<arrMissingFiles.Count;i++)
								{
									if(i!=0)drivers.Append(",");
									drivers.Append(arrMissingFiles[i]);
								}
							}

							string strTemp=ResourceHandler.GetValue("ContactTIS.NoChartFilesError", Globals.GetInstance().Culture);
							// string.Format calls ToString on the StringBuilder, so the joined
							// text is inserted.
							strTemp=string.Format(strTemp,drivers);

							MessageBox.Show(strTemp, ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error); 
							Globals.GetInstance().TISOperationInProgess = false;
							EnableButtons();
							return;
						}

						// sets de prefixed DriverCodeLists
						boTIS.GetChartDataFileNames();
						// Start begins the send, and its completion arrives later through the
						// listener.
						boTIS.Start(TISOpr.TisSendChartData);
					}
					// The interface is kept after starting so that EndOfTISOperation can read its
					// RetVal.
					m_boTIS = boTIS;
				}

			}
		}

		private void cmdReceive_Click(object sender, System.EventArgs e)
		{
			// Shows the site allowance before receiving. A non-negative return reports the
			// remaining site count, -3 a general error, and any other negative value a not-allowed
			// message with the count. In every case ReceiveData follows, so these messages only
			// inform.
			DBGlobals objDbGlobals = new DBGlobals();
			int nSiteCount = 0;
			// nSiteCount is filled through the ref parameter and is shown in both the
			// remaining-sites and the not-allowed messages.
			int nRetVal = objDbGlobals.SitesLeft(ref nSiteCount);
			if (nRetVal >= 0)
			{
				MessageBox.Show(ResourceHandler.GetValue("ContactTIS.EnsureSites",Globals.GetInstance().Culture) + nSiteCount + ".", ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
			else if (nRetVal == -3)
			{
				MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			else 
			{
				MessageBox.Show(ResourceHandler.GetValue("ContactTIS.NotAllowedSites1",Globals.GetInstance().Culture) + nSiteCount + ResourceHandler.GetValue("ContactTIS.NotAllowedSites2",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
			// Receiving is attempted whatever the site check returned; ReceiveData applies its own
			// settings check.
			ReceiveData();
		}

		/// <summary>
		/// Validates the settings, marks the operation as running, builds an interface with the
		/// service address and the progress bar, and starts the master-data export.
		/// </summary>
		private void ReceiveData()
		{
			if (!IsValidSettings(false)) 
			{
				MessageBox.Show(ResourceHandler.GetValue("ContactTIS.CanNotStartTISOperation", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error); 
			}
			else 
			{
				///create TIS class 
				Hashtable tisConfigSettings = Globals.GetInstance().Settings;
				// As in TransferData, the flag is set first, so the unreachable branch has to
				// clear it again.
				DisableButtons();
				// Receive is the only operation that passes progressBar1 to the interface.
				BOTISInterface boTIS = new BOTISInterface(System.Convert.ToString(tisConfigSettings["URL"])+System.Convert.ToString(tisConfigSettings["AppendURL"]), progressBar1);
				if(boTIS.ErrorCode > 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("ContactTIS.WebServiceUnreachable", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error); 			
					Globals.GetInstance().TISOperationInProgess = false;
					this.EnableButtons();
				}
				else
				{
					// This object is used only to hold the service id for the command-file choice
					// below.
					VOImportMasterDataVDML exportMDVDML = new VOImportMasterDataVDML();
					boTIS.AccountId = Globals.AccountId;
					boTIS.TISAccount = System.Convert.ToString(tisConfigSettings["Account"]);
					boTIS.TISUser = System.Convert.ToString(tisConfigSettings["User"]);
					boTIS.TISPassword = System.Convert.ToString(tisConfigSettings["Password"]);
					boTIS.XmlDirectory = System.Convert.ToString(tisConfigSettings["XmlDirectory"]);
					// The export file prefix is also what GetExportMasterDataLogFileNames searches
					// for when it lists this option's log files.
					boTIS.ExportMasterDataFileNamePrefix = RegistryHandler.ReadValueLM("TISExportMasterDataFileNamePrefix",TIS_REGISTRY_ROOT);
					exportMDVDML.m_strServiceId		= System.Convert.ToString(Globals.GetInstance().Settings["ServiceId"]);
					// A service id equal to this fixed value, or blank, selects the EU3 command
					// file, and any other id selects EU4; both files are under the XML folder of
					// the KISCAN root from the registry.
					if ((exportMDVDML.m_strServiceId == "16390") || (exportMDVDML.m_strServiceId == null) || (exportMDVDML.m_strServiceId.Trim().Length == 0)) 
						boTIS.CommandFileName          = RegistryHandler.GetKiscanRoot() + @"\XML\VDMLBulkExportAllListsCommandTISEU3.xml";
					else boTIS.CommandFileName          = RegistryHandler.GetKiscanRoot() + @"\XML\VDMLBulkExportAllListsCommandTISEU4.xml"; 
					boTIS.ExportVDMLNamespace = RegistryHandler.ReadValueLM("TISExportVDMLNamespace",TIS_REGISTRY_ROOT);
    				boTIS.TISListener = new TISDelegate(EndOfTISOperation);
					// Runs asynchronously like the send operations, and EndOfTISOperation reports
					// the result.
					boTIS.Start(TISOpr.TisGetMasterData);
					m_boTIS = boTIS;
				}
			}
		}

		/// <summary>
		/// Cancels the running operation if there is one, otherwise says there is nothing to
		/// cancel, then refreshes the buttons. Any exception is swallowed without a message.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
            try
            {
                // A fresh interface replaces m_boTIS, and Stop is called on that new instance.
                m_boTIS = new BOTISInterface();
                lock (m_Mutex)
                {
                    // Only the flag decides whether an operation is running; Stop is called only
                    // in that case.
                    if (Globals.GetInstance().TISOperationInProgess)
                    {
                        m_boTIS.Stop();
                        // Cleared before the message, whose loop can run a completion that arrives meanwhile.
                        Globals.GetInstance().TISOperationInProgess = false;
                        MessageBox.Show(ResourceHandler.GetValue("ContactTIS.OprCancelled", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("ContactTIS.NoOprToCancel", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // With the flag now false, this hides the bar and re-enables the buttons for
                    // the current option.
                    EnableButtons();
                }
            }
            catch (Exception)
            {

            }
		}

		/// <summary>
		/// Deletes the selected file
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdDelete_Click(object sender, System.EventArgs e)
		{

			// After a Yes confirmation, deletes log files from the registry log folder: the
			// selected rows of the log-file list for the master-data options, or the log files of
			// checked driver rows in chart mode. It then reports the outcome and reloads the list.
			try
			{
				// Only Yes proceeds; No leaves everything unchanged.
				DialogResult result = MessageBox.Show(ResourceHandler.GetValue("DriverList.DeleteQuestion", Globals.GetInstance().Culture), 
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.YesNo ,
					MessageBoxIcon.Question);

				if (result == DialogResult.Yes)
				{
					int count=0;
					string[] selectedFile=null;
					FileInfo info =null;

					// In the master-data modes the selection, not the check marks, decides what is
					// deleted, because the log-file list has no checkboxes.
					if(optGetMasterData.Checked || optSendMasterData.Checked)
					{
						// Paths are collected first and deleted afterwards, so the list's
						// selection is not read while files are being removed.
						selectedFile = new string[this.lvwLogFileList.SelectedItems.Count];

						for (int i =0;i<this.lvwLogFileList.SelectedItems.Count;i++)
						{
							selectedFile[i] = RegistryHandler.ReadValueLM("LogFilePath",TIS_REGISTRY_ROOT) + @"\" + lvwLogFileList.SelectedItems[i].SubItems[0].Text;
						}
						for(int j=0;j<selectedFile.Length;j++)
						{
							info = new FileInfo(selectedFile[j]);
							// FileInfo.Delete does nothing for a file that does not exist, so such
							// a path still counts. A failing delete throws, leaves the earlier
							// files deleted and ends in the DeleteFail message.
							info.Delete();
							count ++;
						}
					}
					else if(optSendChartData.Checked)
					{
						// The array is sized to the checked count, and rows without a log file
						// leave their slot null.
						selectedFile = new string[this.lvwDriverList.CheckedItems.Count];

						for (int i =0;i<this.lvwDriverList.CheckedItems.Count;i++)
						{
							// only checked items that have a log file
							if (lvwDriverList.CheckedItems[i].SubItems[6].Text != "")
							{
								selectedFile[i] = RegistryHandler.ReadValueLM("LogFilePath",TIS_REGISTRY_ROOT) + @"\" + lvwDriverList.CheckedItems[i].SubItems[6].Text;
							}
						}

						// Null slots from checked rows without a log file are skipped and not
						// counted.
						for(int j=0;j<selectedFile.Length ; j++)
						{
							if (selectedFile[j] != null) 
							{
								info = new FileInfo(selectedFile[j]);
								info.Delete();
								count ++;
							}
						}
					}

					// With a count of zero the user is asked to select a file. This happens, for
					// example, in chart mode when none of the checked drivers has a log file.
					if(count > 0)
					{
						MessageBox.Show(ResourceHandler.GetValue("ContactTIS.DeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							MessageBoxButtons.OK ,
							MessageBoxIcon.Information);

						Hashtable arrFileNames;

						// Only the list belonging to the checked option is rebuilt, using the same
						// loaders that EnableButtons uses.
						if (optGetMasterData.Checked)
						{
							arrFileNames = GetExportMasterDataLogFileNames();
							FillLogFileListView(arrFileNames);
						}

						if (optSendMasterData.Checked)
						{
							arrFileNames = GetImportMasterDataLogFileNames();
							FillLogFileListView(arrFileNames);
						}

						if (optSendChartData.Checked)
						{
							arrFileNames = GetImportChartDataLogFileNames();
							FillDriverListView(arrFileNames);
						}
					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("ContactTIS.SelectFile", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							MessageBoxButtons.OK ,
							MessageBoxIcon.Information);
					}

				}
				else
				{
					//do nothing
				}
			}
			catch (System.Exception exc)
			{
				Logger.GetInstance().Log("Error: " + exc.Message,"cmdDelete_Click","UIContactTIS.cs");
				MessageBox.Show(ResourceHandler.GetValue("ContactTIS.DeleteFail", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK ,
					MessageBoxIcon.Error);
			}

		}

		/// <summary>
		/// Creates the data files locally without contacting the service. It applies the same
		/// driver checks as Transfer but validates with IsValidSettings(true), so only the XML
		/// folder is required; any exception is logged and shown as a common error.
		/// </summary>
		private void cmdCreate_Click(object sender, System.EventArgs e)
		{
			try
			{
				// An empty driver list ends the handler with a message before anything is
				// disabled.
				if (optSendChartData.Checked && lvwDriverList.Items.Count < 1) 
				{ 
					MessageBox.Show(ResourceHandler.GetValue("ContactTIS.NoDriver", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error); 
					return;
				}
				if(optSendChartData.Checked && GetSelectedDrivers(ref m_arrSelectedDriverCodes, ref m_arrSelectedDrivers) != 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("ContactTIS.NoDriverSelectedError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error); 
					return;
				}
				// True is the create flag, so only XmlDirectory is required here and missing
				// credentials do not block.
				if (!IsValidSettings(true)) 
				{
					MessageBox.Show(ResourceHandler.GetValue("ContactTIS.CanNotStartTISOperation", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error); 
				}
				else
				{
					///create TIS class 
					Hashtable tisConfigSettings = Globals.GetInstance().Settings;
					DisableButtons();
					// No service address is given because creating needs only the XML folder and
					// the registry values.
					BOTISInterface boTIS = new BOTISInterface();
					boTIS.AccountId = Globals.AccountId ;
					// Files are written to the configured XML folder, which IsValidSettings has
					// checked just before.
					boTIS.XmlDirectory = System.Convert.ToString(tisConfigSettings["XmlDirectory"]);
    				boTIS.TISListener = new TISDelegate(EndOfTISOperation);

					if (optSendMasterData.Checked) 
					{
						boTIS.ImportMasterDataFileNamePrefix = RegistryHandler.ReadValueLM("TISImportMasterDataFileNamePrefix",TIS_REGISTRY_ROOT);
						boTIS.ImportVDMLNamespace = RegistryHandler.ReadValueLM("TISImportVDMLNamespace",TIS_REGISTRY_ROOT);
						// Creating master data uses the import prefix and namespace that
						// TransferData also uses.
						boTIS.Start(TISOpr.TisCreateSendMasterData );
					}
					else if (optSendChartData.Checked) 
					{
						boTIS.DriverCodes = m_arrSelectedDriverCodes;
						// Chart creation takes the codes from GetSelectedDrivers and the
						// evaluation-month text as it appears in the box.
						boTIS.EvaluationMonth = txtEvaluationMonth.Text;
						
						boTIS.ImportChartDataFileNamePrefix = RegistryHandler.ReadValueLM("TISImportChartDataFileNamePrefix",TIS_REGISTRY_ROOT);
						boTIS.ImportVDMLNamespace = RegistryHandler.ReadValueLM("TISImportVDMLNamespace",TIS_REGISTRY_ROOT);
						// The listener receives this operation's completion like any other.
						boTIS.Start(TISOpr.TisCreateSendChartData );
					}
					m_boTIS = boTIS;
				}
			}
			catch(System.Exception expErr)
			{
				Logger.GetInstance().Log("Error: " + expErr.Message,"cmdCreate_Click","UIContactTIS.cs");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK ,MessageBoxIcon.Error); 
			}
		}
		/// <summary>
		///  This functions parses the DriverDetails and gets the drivercode
		/// of the selected values in the DriverView and Builds a Array of
		/// driver codes.
		/// </summary>
		/// <param name="arrDriverCodes">Outs newly formed array.</param>
		/// <param name="arrDrivers">Outs the driver codes with their names.</param>
		/// <returns>0 if Success, else -1</returns>
		public int GetSelectedDrivers(ref string[] arrDriverCodes, ref Hashtable arrDrivers)
		{
			// Builds the array of driver codes for the checked rows and a table mapping each code
			// to its "Surname,Forename" text, returning 0 when at least one code was found and -1
			// otherwise.
			ArrayList arrTemp = new ArrayList();
			// Both outputs are replaced on every call, so rows unchecked since the previous call
			// drop out.
			arrDrivers = new Hashtable();
			for (int i=0; i<lvwDriverList.Items.Count; i++)
			{
				if (lvwDriverList.Items[i].Checked)
				{
					string strIdNum = lvwDriverList.Items[i].SubItems[1].Text;
					string strSurnameForename= lvwDriverList.Items[i].SubItems[2].Text;
					// The comma written by FillDriverListView guarantees at least two parts; a
					// name with a further comma splits into more, and only the first two are used.
					string[] nameList=strSurnameForename.Split(',');
					string strSurname=nameList[0];
					string strForename=nameList[1];

					string strDriverCode = null;
					// The code is looked up from the ID number and the two name parts. A row whose
					// lookup fails or returns null is left out without a message.
					int nRes = new DBGlobals().GetDriverCode(strIdNum, strSurname, strForename, ref strDriverCode);
					// For example, three checked rows with one failed lookup give two codes and a
					// result of 0. A code returned twice makes Hashtable.Add throw, and the
					// exception propagates to the caller.
					if ((nRes == 0) && (strDriverCode != null)) 
					{
						arrTemp.Add(strDriverCode);
                        arrDrivers.Add(strDriverCode,strSurnameForename);
					}
				}
			}
			// The ArrayList is copied into a string array of exactly the found size.
			arrDriverCodes = new string[arrTemp.Count];
			for (int i=0; i<arrTemp.Count; i++)
			{
				arrDriverCodes[i] = Convert.ToString(arrTemp[i]);
			}
			if (arrDriverCodes.Length>0) return 0;
			else return -1;
		}

		/// <summary>
		/// This function will handle the event generated when the
		/// TextBox Lost focus.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtEvaluationMonth_Leave(object sender, System.EventArgs e)
		{
			// When the box loses focus its text is checked by parsing it as month and year. Text
			// that does not parse is replaced, but valid text is left as typed.
			try
			{
				// Only the exception matters here; the parsed date itself is not kept.
				DateTime dt = CommonFunctions.MonthYearToDate(txtEvaluationMonth.Text);
			}
			catch(Exception)
			{
				// The replacement prefers the session's non-blank month. Otherwise it uses the
				// current month name, translated through the "EvaluationMonth." resource keys,
				// followed by a comma, a space and the year.
				if ((Globals.GetInstance().SessionInfo["EvaluationMonth"] != null) && (Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length >0))
				{
					txtEvaluationMonth.Text = System.Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
				}
				else
				{
					txtEvaluationMonth.Text = ResourceHandler.GetValue("EvaluationMonth." + CommonFunctions.GetMonthName(DateTime.Now.Month), Globals.GetInstance().Culture) + ", " + DateTime.Now.Year;
				}
			}
		}

		/// <summary>
		/// Attached in the constructor; its body is empty, so leaving the combo has no effect.
		/// </summary>
		private void cboSiteList_Leave(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Marks an operation as started: shows and advances the progress bar, sets the shared
		/// in-progress flag, and leaves Cancel as the only enabled button.
		/// </summary>
		public void DisableButtons()
		{
			// PerformStep advances the bar by its Step value, so a visible change appears as soon
			// as the operation starts.
			progressBar1.Show();
			progressBar1.PerformStep();
			// This is where the start paths set the flag that EndOfTISOperation and Cancel later
			// test and clear.
			Globals.GetInstance().TISOperationInProgess = true;
			cmdTransfer.Enabled = false;
			cmdReceive.Enabled = false;
			cmdCreate.Enabled = false;
			cmdCancel.Enabled = true;
			cmdDelete.Enabled = false;
		}

		/// <summary>
		/// Refreshes the view for the checked option. The list is reloaded whether or not an
		/// operation is running, but button states and list visibility change only when no
		/// operation is in progress, so a refresh during an operation keeps everything disabled.
		/// </summary>
		public void EnableButtons()
		{
			// Resetting the bar here means a finished or cancelled operation leaves it empty and
			// hidden.
			if (!Globals.GetInstance().TISOperationInProgess)
			{
				cmdCancel.Enabled = false;
				progressBar1.Value = 0;
				progressBar1.Hide();
			}
                        
			Hashtable arrLogFileNames;

			// Get Master Data lists the export log files and allows only Receive and Delete.
			if (optGetMasterData.Checked)
			{
				arrLogFileNames = GetExportMasterDataLogFileNames();
				FillLogFileListView(arrLogFileNames);

                if (!Globals.GetInstance().TISOperationInProgess)                              
                {
                        lvwDriverList.Visible = false;
				        lvwLogFileList.Visible = true;
				        cmdTransfer.Enabled = false;
				        cmdReceive.Enabled = true;
				        cmdCreate.Enabled = false;                
				        cmdDelete.Enabled = true;				
                } 
				lvwLogFileList.Sort();
			}
			// create and receive are enabled differently
			else if (optSendMasterData.Checked)
			{
				// Sending master data lists the import master-data log files and allows Transfer,
				// Create and Delete but not Receive.
				arrLogFileNames = GetImportMasterDataLogFileNames();
				FillLogFileListView(arrLogFileNames);

				if (!Globals.GetInstance().TISOperationInProgess)
				{
					lvwDriverList.Visible = false;
					lvwLogFileList.Visible = true;
					cmdTransfer.Enabled = true;
					cmdReceive.Enabled = false;
					cmdCreate.Enabled = true;
					cmdDelete.Enabled = true;
				}

				lvwLogFileList.Sort();
			}
			else if (optSendChartData.Checked)
			{
				// Chart mode rebuilds the driver list from the database, which resets the check
				// marks to FillDriverListView's defaults.
				arrLogFileNames = GetImportChartDataLogFileNames();
				FillDriverListView(arrLogFileNames); // This will fill the Driver list with ImportDate.



				// This is because when the slected driver is de selected then we need to check and update 
				// the driver list to chk the file already exists and will overwirte the file.
				// only this condition will enable us to select the date the old data is overwritten.
				if ((m_arrSelectedDrivers != null) && (m_arrSelectedDrivers.Count >0))
				{
					// When a previous selection exists, it replaces those defaults. A row stays
					// checked only if its name text is a value and its hidden driver code (column
					// 8) is a key of m_arrSelectedDrivers; every other row is unchecked.
					for(int i=0; i<lvwDriverList.Items.Count; i++)
					{
						// Both the name and the code must match, so a driver whose code matches
						// but whose name text changed is unchecked.
						if (m_arrSelectedDrivers.ContainsValue(lvwDriverList.Items[i].SubItems[2].Text.Trim()))
						{
							if (m_arrSelectedDrivers.ContainsKey( lvwDriverList.Items[i].SubItems[8].Text.Trim() ))
							{
								lvwDriverList.Items[i].Checked = true;
							}
							else
							{
								lvwDriverList.Items[i].Checked = false;
							}
						}
						else
						{
							lvwDriverList.Items[i].Checked = false;
						}
					}
				}
				// The list swap and button states wait until no operation is running, the same as
				// in the other two branches.
				if (!Globals.GetInstance().TISOperationInProgess)
				{
					lvwLogFileList.Visible = false;
					lvwDriverList.Visible = true;
					cmdTransfer.Enabled = true;
					cmdReceive.Enabled = false;
					cmdCreate.Enabled = true;
					cmdDelete.Enabled = true;
				}
				// Sorting after the fill applies the sorter's current column and direction to the
				// new rows.
				lvwDriverList.Sort();
			}
		}

		/// <summary>
		/// This funtions gets the import master data file names.
		/// </summary>
		/// <returns>a hash table contianing an file name and timestamp.</returns>
		public Hashtable GetImportMasterDataLogFileNames()
		{
			// Lists the import master-data log files in the registry log folder as file name to
			// date. The date comes from the second '_'-separated part of the name, read as
			// day.month.year, so a name like P_dd.mm.yyyy.log gives day dd, month mm and year
			// yyyy.
			string strLogFilePath = RegistryHandler.ReadValueLM("LogFilePath",TIS_REGISTRY_ROOT) ;
			string strImportMasterDataFileNamePrefix = RegistryHandler.ReadValueLM("TISImportMasterDataFileNamePrefix",TIS_REGISTRY_ROOT);
			// The table is created before any checks, so callers receive an empty table, not null,
			// when nothing is found.
			Hashtable arrFileNames = new Hashtable();
			
			// Without a configured log folder the empty table is returned without searching.
			if (strLogFilePath != null)
			{
				try
				{	
					DirectoryInfo dirInfo = new DirectoryInfo(strLogFilePath);
					// The pattern is the prefix followed by '*'. A missing prefix throws on Trim,
					// and the outer catch logs it and returns the empty table.
					FileInfo[] arrFileInfo = dirInfo.GetFiles(strImportMasterDataFileNamePrefix.Trim() + "*");

					foreach (FileInfo fileInfo in arrFileInfo)
					{
						// A name without '_' has only one part and is logged as illegal.
						string[] arrString = fileInfo.Name.Split('_');
						if ((arrString != null) && (arrString.Length > 1))
						{
							string strDateTime = arrString[1];
							string[] arrDateTime = strDateTime.Split('.');
							// At least three '.'-separated pieces are required; anything after the
							// year, such as an extension, is ignored.
							if ((arrDateTime != null) && (arrDateTime.Length >= 3))
							{
								try
								{
									// Get date
									int nDay = Convert.ToInt32(arrDateTime[0]);
									int nMonth = Convert.ToInt32(arrDateTime[1]);
									int nYear  = Convert.ToInt32(arrDateTime[2]);
									// Non-numeric pieces or an impossible date throw here and are
									// logged per file; the remaining files are still processed.
									DateTime dtTemp = new DateTime(nYear, nMonth, nDay);
									arrFileNames.Add(fileInfo.Name, dtTemp);
								}
								catch(Exception exc)
								{
									// A bad file name is logged together with the exception
									// message and skipped.
									Logger.GetInstance().Log("Found an illegal filename(" + fileInfo.Name + ")" ,"GetImportMasterDataLogFileNames","UIContactTIS");
									Logger.GetInstance().Log(exc.Message ,"GetImportMasterDataLogFileNames","UIContactTIS");
								}
							}
							else
							{
								Logger.GetInstance().Log("Found an illegal filename(" + fileInfo.Name + ")" ,"GetImportMasterDataLogFileNames","UIContactTIS");
							}
						}
						else
						{
							Logger.GetInstance().Log("Found an illegal filename(" + fileInfo.Name + ")" ,"GetImportMasterDataLogFileNames","UIContactTIS");
						}
					}
				}
				catch (Exception exc)
				{
					// An error reading the folder is only logged, and the files collected up to
					// then are returned.
					Logger.GetInstance().Log(exc.Message, "GetImportMasterDataLogFileNames","UIContactTIS");
				}
			}

			// The key is the file name, which is unique within the folder, so Add never meets a
			// duplicate here.
			return arrFileNames;
		}

		/// <summary>
		/// This funtions gets the export master data file names.
		/// </summary>
		/// <returns>a hash table contianing an file name and timestamp.</returns>
		public Hashtable GetExportMasterDataLogFileNames()
		{
			// Same parsing as GetImportMasterDataLogFileNames, but it searches for files starting
			// with the export master-data prefix.
			string strLogFilePath = RegistryHandler.ReadValueLM("LogFilePath",TIS_REGISTRY_ROOT) ;
			string strExportMasterDataFileNamePrefix = RegistryHandler.ReadValueLM("TISExportMasterDataFileNamePrefix",TIS_REGISTRY_ROOT);
			Hashtable arrFileNames = new Hashtable();
			
			if (strLogFilePath != null)
			{
				try
				{	
					DirectoryInfo dirInfo = new DirectoryInfo(strLogFilePath);
					// The export prefix is the same registry value that ReceiveData gives the
					// interface as ExportMasterDataFileNamePrefix.
					FileInfo[] arrFileInfo = dirInfo.GetFiles(strExportMasterDataFileNamePrefix.Trim() + "*");

					foreach (FileInfo fileInfo in arrFileInfo)
					{
						// As for the import files, the date is taken from the second '_'-separated
						// part.
						string[] arrString = fileInfo.Name.Split('_');
						if ((arrString != null) && (arrString.Length > 1))
						{
							string strDateTime = arrString[1];
							string[] arrDateTime = strDateTime.Split('.');
							if ((arrDateTime != null) && (arrDateTime.Length >= 3))
							{
								try
								{
									// Get date
									int nDay = Convert.ToInt32(arrDateTime[0]);
									int nMonth = Convert.ToInt32(arrDateTime[1]);
									int nYear  = Convert.ToInt32(arrDateTime[2]);
									DateTime dtTemp = new DateTime(nYear, nMonth, nDay);
									// Each valid file is stored under its own name with the parsed
									// date.
									arrFileNames.Add(fileInfo.Name, dtTemp);
								}
								catch(Exception exc)
								{
									Logger.GetInstance().Log("Found an illegal filename(" + fileInfo.Name + ")" ,"GetExportMasterDataLogFileNames","UIContactTIS");
									Logger.GetInstance().Log(exc.Message ,"GetExportMasterDataLogFileNames","UIContactTIS");
								}
							}
							else
							{
								Logger.GetInstance().Log("Found an illegal filename(" + fileInfo.Name + ")" ,"GetExportMasterDataLogFileNames","UIContactTIS");
							}
						}
						else
						{
							Logger.GetInstance().Log("Found an illegal filename(" + fileInfo.Name + ")" ,"GetExportMasterDataLogFileNames","UIContactTIS");
						}
					}
				}
				catch (Exception exc)
				{
					Logger.GetInstance().Log(exc.Message, "GetExportMasterDataLogFileNames","UIContactTIS");
				}
			}

			return arrFileNames;
		}

		// helper class to store the filename and date
		private class LogFileDetails
		{
			/// <summary>
			/// Pairs a chart log file's name with the date parsed from that name; used as the value
			/// type of the table that GetImportChartDataLogFileNames builds.
			/// </summary>
			private string m_strFileName;

			private System.DateTime m_dtCreated;

			public string FileName
			{
				get {return m_strFileName;}
				set {m_strFileName = value;}
			}

			public DateTime DateCreated
			{
				get {return m_dtCreated;}
				set {m_dtCreated = value;}
			}
		}

		/// <summary>
		/// This funtions gets the import chart data file names.
		/// </summary>
		/// <returns>a hash table contianing the driver code and the log file details.</returns>
		public Hashtable GetImportChartDataLogFileNames()
		{
			// Lists chart log files by driver: names are split at '_' into prefix, driver code and
			// a day.month.year date, and for each driver code only the file with the latest date
			// is kept.
			string strLogFilePath = RegistryHandler.ReadValueLM("LogFilePath",TIS_REGISTRY_ROOT) ;
			string strImportChartDataFileNamePrefix = RegistryHandler.ReadValueLM("TISImportChartDataFileNamePrefix",TIS_REGISTRY_ROOT);
			Hashtable arrFileNames = new Hashtable();
			
			// A missing log-folder setting is logged as an invalid folder, and the empty table is
			// returned.
			if (strLogFilePath != null)
			{
				try
				{	
					DirectoryInfo dirInfo = new DirectoryInfo(strLogFilePath);
					// As with the master-data lists, a missing prefix throws on Trim and ends in
					// the outer catch with an empty table.
					FileInfo[] arrFileInfo = dirInfo.GetFiles(strImportChartDataFileNamePrefix.Trim() + "*");
					if (arrFileInfo != null)
					{
						foreach (FileInfo fileInfo in arrFileInfo)
						{
							// At least three '_' parts are needed here because part 1 is the
							// driver code and part 2 the date.
							string[] arrString = fileInfo.Name.Split('_');
							if ((arrString != null) && (arrString.Length >= 3))
							{
								// The date is read from the third part, the same way as in the
								// master-data methods.
								string strDateTime = arrString[2];
								string[] arrDateTime = strDateTime.Split('.');
								if ((arrDateTime != null) && (arrDateTime.Length >= 3))
								{
									try
									{
										// Get date
										int nDay = Convert.ToInt32(arrDateTime[0]);
										int nMonth = Convert.ToInt32(arrDateTime[1]);
										int nYear  = Convert.ToInt32(arrDateTime[2]);
										DateTime dtTemp = new DateTime(nYear, nMonth, nDay);
										LogFileDetails logFileDetails = new LogFileDetails();
										logFileDetails.FileName = fileInfo.Name;
										logFileDetails.DateCreated = dtTemp;
										// as we have key only as drvcode the concept of list is used otherwise more than
										// one file for a single driver cannot be used.
										LogFileDetails logFileTemp = (LogFileDetails) arrFileNames[arrString[1]];
										//when more than one file exists for same drvcode then take the more recent ones only
										if (logFileTemp != null)
										{
											// CompareTo below zero means the stored file is older,
											// so it is replaced. Two files for the same driver
											// therefore keep the later one whatever the
											// enumeration order, and equal dates keep the one seen
											// first.
											if(logFileTemp.DateCreated.CompareTo(logFileDetails.DateCreated)<0)
											{
												// The old entry is removed before Add because
												// Hashtable.Add throws on an existing key.
												arrFileNames.Remove(arrString[1]);
												arrFileNames.Add(arrString[1] , logFileDetails);
											}
										}
										else
										{
											// The first file seen for a driver code is stored
											// directly.
											arrFileNames.Add(arrString[1], logFileDetails);
										}
									}
									catch(Exception exc)
									{
										// A file with a malformed date is logged and skipped, and
										// any earlier entry for that driver remains.
										Logger.GetInstance().Log("Found an illegal filename(" + fileInfo.Name + ")" ,"GetImportChartDataLogFileNames","UIContactTIS");
										Logger.GetInstance().Log(exc.Message ,"GetImportChartDataLogFileNames","UIContactTIS");
									}
								}
								else
								{
									Logger.GetInstance().Log("Found an illegal filename(" + fileInfo.Name + ")" ,"GetImportChartDataLogFileNames","UIContactTIS");
								}
							}
							else
							{
								Logger.GetInstance().Log("Found an illegal filename(" + fileInfo.Name + ")" ,"GetImportChartDataLogFileNames","UIContactTIS");
							}
						}
					}
					else
					{
						Logger.GetInstance().Log("Log files not found in Log folder","GetImportChartDataLogFileNames","UIContactTIS");
					}
				}
				catch (Exception exc)
				{
					Logger.GetInstance().Log(exc.Message, "GetImportChartDataLogFileNames","UIContactTIS");
				}
			}
			else
			{
				// Logged separately from the per-file errors so that a missing folder setting can
				// be told apart from bad file names.
				Logger.GetInstance().Log("Invalid Log folder","GetImportChartDataLogFileNames", "UIContactTIS");
			}

			// FillDriverListView looks up each driver row in this table by its KF_DRV_CODE, so the
			// codes in the file names must match those database codes.
			return arrFileNames;
		}
	}
}
