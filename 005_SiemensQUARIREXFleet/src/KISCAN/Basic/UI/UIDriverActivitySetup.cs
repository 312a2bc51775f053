/*
 * Maintains a list of driver activity events and, for one event, a list of statutory holidays,
 * inside panels that the main window owns. The constructor builds every control, puts the buttons
 * into the caller's nav bar and the grids and editors into the content panel, and registers two
 * callbacks with the main window. It then loads both lists through BODriverPlanner. The Add and
 * Modify buttons set the shared Globals CurrentOperation to "Add" or "Modify", and Save reads that
 * value to choose the insert or the update call. Clicking a grid row loads that event into the
 * editors and also stores the row ID, flag and update stamp that a later Modify save sends back.
 * Save, Clear and the tab-change callback all depend on CurrentOperation and on the row values
 * stored this way.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// The form is only a holder for the control set; the controls are shown in the panels passed
	/// to the constructor, not on this form.
	/// </summary>
	public class UIDriverActivitySetup : System.Windows.Forms.Form
	{
		#region Variables
		private System.Windows.Forms.Button m_cmdAdd;
		private System.Windows.Forms.Button m_cmdDelete;
		private System.Windows.Forms.Button m_cmdModify;
		private System.Windows.Forms.Button m_cmdSave;
		private System.Windows.Forms.Button m_cmdClear;
		private System.Windows.Forms.Button m_cmdAddHoliday;
		private System.Windows.Forms.Button m_cmdDeleteHoliday;
		private System.Windows.Forms.DataGrid m_dbEvent;
		private System.Windows.Forms.DataGrid m_dbHoliday;
		private System.Windows.Forms.GroupBox m_gpbEvent;
		private System.Windows.Forms.Label m_lblEventName,m_lblEventType,m_lblAbbreviation;
		private System.Windows.Forms.TextBox m_txtEventName,m_txtAbbreviation;
		private System.Windows.Forms.ComboBox m_cboEventType;
		/// <summary>
		/// Event type rows for the combo; combo item n is built from row n, so Save can read row
		/// SelectedIndex to get the stored KF_PARAM_VALUE.
		/// </summary>
		DataSet m_dsEventType;
		/// <summary>
		/// Events from GetEvents, bound to the upper grid through table KT_DP_DEFEVENTS;
		/// FillEventList replaces it on each refresh.
		/// </summary>
		DataSet m_dsEvents;
		/// <summary>
		/// Holidays from GetStatHolidayList, table KT_DP_STATHOLIDAY; FillStatHolidayList replaces
		/// it on each refresh.
		/// </summary>
		DataSet m_dsStatHoliday;
		/// <summary>
		/// ID (grid column 0) of the row last loaded; the holiday controls are shown only when it
		/// is 7.
		/// </summary>
		int m_iSelectedEvent;
		/// <summary>
		/// m_strEventName, m_strAbbreviation, m_strEventType and m_strAttestation keep the grid
		/// values of the loaded row, so CheckForChanges can compare them with what the editors now
		/// show.
		/// </summary>
		string m_strEventName;
		string m_strAbbreviation;
		string m_strEventType;
		string m_strAttestation;
		/// <summary>
		/// Attestation usage options bound to m_cboAttestationUsage, with KF_PARAM_TEXT shown and
		/// KF_PARAM_VALUE returned as SelectedValue.
		/// </summary>
		DataSet m_dsAttestationUsage;
		private System.Windows.Forms.Label m_lblAttestationUsage;
		private System.Windows.Forms.ComboBox m_cboAttestationUsage;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Created once per form, so the Contains checks in the fill methods add each style a
		/// single time even when the grids are refilled.
		/// </summary>
		System.Windows.Forms.DataGridTableStyle m_dbgrdTableStyle = new System.Windows.Forms.DataGridTableStyle();
		System.Windows.Forms.DataGridTableStyle m_dbgrdtsHoliday = new System.Windows.Forms.DataGridTableStyle();
		/// <summary>
		/// Outcome of the last Save, returned to the main window through ResultedCallback; true
		/// only after the business call returns 0.
		/// </summary>
		bool m_bResult = false;
		/// <summary>
		/// Read from the "Hint" setting; when false, SetToolTip is never called.
		/// </summary>
		bool m_bShowTooltip = true;
		System.Windows.Forms.ToolTip toolTipDAS = new ToolTip();
		int iEventID = 0; //to get the eventid in modified
		/// <summary>
		/// Column 6 of the loaded row as text, sent back with a Modify save; the -2 and -3 results
		/// from that call are shown as concurrency messages.
		/// </summary>
		string strUpdateDate = null;
		/// <summary>
		/// Column 5 of the loaded row; a 0 there stops Delete and locks the name and type editors.
		/// </summary>
		int iStandard = 0;
		#endregion Variables
		

		#region Windows Form Designer generated code 
		/// <summary>
		/// Runs InitializeComponent, then creates and styles the controls, places them in the
		/// caller's panels, hooks the tab callbacks, scales for the screen and loads both lists.
		/// Font, colour and icon lookups are not inside a try, so a missing key or icon file stops
		/// construction.
		/// </summary>
		public UIDriverActivitySetup(MainWindow inAppWindow,ref Panel inpnlContent,ref Panel inpnlContentNavBar, ref Panel inpnlCountryIdentifier)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			#region instantiate the components

			// These controls are created here and not in InitializeComponent, which only sets up
			// the container, size and title.
			m_cmdAdd				= new System.Windows.Forms.Button();
			m_cmdDelete				= new System.Windows.Forms.Button();
			m_cmdModify				= new System.Windows.Forms.Button();
			m_cmdSave				= new System.Windows.Forms.Button();
			m_cmdClear				= new System.Windows.Forms.Button();
			m_cmdAddHoliday         = new System.Windows.Forms.Button();
			m_cmdDeleteHoliday      = new System.Windows.Forms.Button();
			m_dbEvent				= new System.Windows.Forms.DataGrid();
			m_dbHoliday				= new System.Windows.Forms.DataGrid();
			m_gpbEvent				= new System.Windows.Forms.GroupBox();
			m_lblEventName			= new System.Windows.Forms.Label();
			m_lblEventType			= new System.Windows.Forms.Label();
			m_lblAbbreviation		= new System.Windows.Forms.Label();
			m_txtEventName			= new System.Windows.Forms.TextBox();
			m_txtAbbreviation		= new System.Windows.Forms.TextBox();
			m_cboEventType			= new System.Windows.Forms.ComboBox();
			m_dsAttestationUsage	= new DataSet();
			m_lblAttestationUsage	=new Label();
			m_cboAttestationUsage	=new ComboBox();
			#endregion instantiate the components
			
			#region Set the component Properties

			//CMD_ADD
            m_cmdAdd.BackColor      = System.Drawing.SystemColors.ActiveBorder;
            // Nav bar buttons are 68 px wide and step 72 px to the right: 8, 80, 152, 224, 296.
            m_cmdAdd.Location       = new System.Drawing.Point(8, 9);
            m_cmdAdd.Name           = "m_cmdAdd";
            m_cmdAdd.Size           = new System.Drawing.Size(68, 40);
            m_cmdAdd.TabIndex       = 0;
            m_cmdAdd.Text           = ResourceHandler.GetValue("DriverList.Add", Globals.GetInstance().Culture);
            m_cmdAdd.TextAlign      = System.Drawing.ContentAlignment.BottomCenter;
			m_cmdAdd.Click		   += new System.EventHandler(this.m_cmdAdd_Click);
            // Font name and size come from the Globals dictionaries under "ContentNavBar"; the
            // size is read as double and cast to float for the Font constructor.
            m_cmdAdd.Font           = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_cmdAdd.ForeColor      = (Color) Globals.GetInstance().FontColour["ContentNavBar"] ;
            // The icon path is IconLocation with the file name appended, so IconLocation must end
            // with a separator.
            m_cmdAdd.Image          = new Bitmap(Globals.GetInstance().IconLocation + "add.ico");
            m_cmdAdd.ImageAlign     = ContentAlignment.TopCenter;
			
			//CMD_DELETE 
            m_cmdDelete.BackColor      = System.Drawing.SystemColors.ActiveBorder;
            m_cmdDelete.Location       = new System.Drawing.Point(80, 9);
            m_cmdDelete.Name           = "m_cmdDelete";
            m_cmdDelete.Size           = new System.Drawing.Size(68, 40);
            m_cmdDelete.TabIndex       = 1;
            m_cmdDelete.Text           = ResourceHandler.GetValue("DriverList.Delete", Globals.GetInstance().Culture);
            m_cmdDelete.TextAlign      = System.Drawing.ContentAlignment.BottomCenter;
			m_cmdDelete.Click		  += new System.EventHandler(this.m_cmdDelete_Click);
            m_cmdDelete.Font           = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_cmdDelete.ForeColor      = (Color) Globals.GetInstance().FontColour["ContentNavBar"] ;
            m_cmdDelete.Image          = new Bitmap(Globals.GetInstance().IconLocation + "delete.jpg");
            m_cmdDelete.ImageAlign     = ContentAlignment.TopCenter;
			
			//CMD_MODIFY 
            m_cmdModify.BackColor      = System.Drawing.SystemColors.ActiveBorder;
            m_cmdModify.Location       = new System.Drawing.Point(152, 9);
            m_cmdModify.Name           = "m_cmdModify";
            m_cmdModify.Size           = new System.Drawing.Size(68, 40);
            m_cmdModify.TabIndex       = 2;
            m_cmdModify.Text           = ResourceHandler.GetValue("DriverList.Modify", Globals.GetInstance().Culture);
            m_cmdModify.TextAlign      = System.Drawing.ContentAlignment.BottomCenter;
			m_cmdModify.Click		  += new System.EventHandler(this.m_cmdModify_Click);
            m_cmdModify.Font           = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_cmdModify.ForeColor      = (Color) Globals.GetInstance().FontColour["ContentNavBar"] ;
            m_cmdModify.Image          = new Bitmap(Globals.GetInstance().IconLocation + "modify.ico");
            m_cmdModify.ImageAlign     = ContentAlignment.TopCenter;
			
			//CMD_SAVE 
            m_cmdSave.BackColor        = System.Drawing.SystemColors.ActiveBorder;
            m_cmdSave.Location         = new System.Drawing.Point(224, 9);
            m_cmdSave.Name             = "m_cmdSave";
            m_cmdSave.Size             = new System.Drawing.Size(68, 40);
            m_cmdSave.TabIndex         = 3;
            m_cmdSave.Text             = ResourceHandler.GetValue("DriverList.Save", Globals.GetInstance().Culture);
            m_cmdSave.TextAlign        = System.Drawing.ContentAlignment.BottomCenter;
			m_cmdSave.Click		      += new System.EventHandler(this.m_cmdSave_Click);
            m_cmdSave.Font             = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_cmdSave.ForeColor        = (Color) Globals.GetInstance().FontColour["ContentNavBar"] ;
            m_cmdSave.Image            = new Bitmap(Globals.GetInstance().IconLocation + "save.ico");
            m_cmdSave.ImageAlign       = ContentAlignment.TopCenter;
            // Save starts disabled; only the Add and Modify handlers enable it, and Save and Clear
            // disable it again.
            m_cmdSave.Enabled          = false;
			
			//CMD_CLEAR 
            m_cmdClear.BackColor      = System.Drawing.SystemColors.ActiveBorder;
            m_cmdClear.Location       = new System.Drawing.Point(296, 9);
            m_cmdClear.Name           = "m_cmdClear";
            m_cmdClear.Size           = new System.Drawing.Size(68, 40);
            m_cmdClear.TabIndex       = 4;
            m_cmdClear.Text           = ResourceHandler.GetValue("DriverList.Clear", Globals.GetInstance().Culture);
            m_cmdClear.TextAlign      = System.Drawing.ContentAlignment.BottomCenter;
			m_cmdClear.Click		 += new System.EventHandler(this.m_cmdClear_Click);
            m_cmdClear.Font           = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_cmdClear.ForeColor      = (Color) Globals.GetInstance().FontColour["ContentNavBar"] ;
            m_cmdClear.Image          = new Bitmap(Globals.GetInstance().IconLocation + "clear.ico");
            m_cmdClear.ImageAlign     = ContentAlignment.TopCenter;
            // Clear follows the same enable and disable cycle as Save.
            m_cmdClear.Enabled        = false;

            //DB_DRIVERLIST
			m_dbEvent.CaptionVisible  = false;
            m_dbEvent.Font            = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			m_dbEvent.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			// The event grid is 130 px high from y 8, ending at 138, just above the group box at y
			// 140.
			m_dbEvent.Location        = new System.Drawing.Point(0, 8);
			m_dbEvent.Name			  = "dbgrdDriverList";
			m_dbEvent.Size 			  = new System.Drawing.Size(665, 130);
			m_dbEvent.TabStop		  = false;
            m_dbEvent.ForeColor       = (Color) Globals.GetInstance().FontColour["Content"] ;
            m_dbEvent.BackgroundColor = (Color)Globals.GetInstance().PanelColour["Content"];
            
            // Click and DoubleClick run the same row-loading code, so a double click loads the row
            // twice.
            m_dbEvent.DoubleClick    += new System.EventHandler(this.m_dbEvent_DoubleClick);
            m_dbEvent.Click += new EventHandler(m_dbEvent_Click);


            //DB Holiday
            m_dbHoliday.CaptionVisible = false;
            m_dbHoliday.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_dbHoliday.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            // The holiday grid sits at y 320, below the group box (140 + 172 = 312).
            m_dbHoliday.Location = new System.Drawing.Point(0, 320);
            m_dbHoliday.Name = "m_dbHoliday";
            m_dbHoliday.Size = new System.Drawing.Size(665, 110);
            m_dbHoliday.TabStop = false;
            m_dbHoliday.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            m_dbHoliday.BackgroundColor = (Color)Globals.GetInstance().PanelColour["Content"];
            // Hidden until a row with ID 7 is clicked; Add and Clear hide it again.
            m_dbHoliday.Visible = false;

			//LB_EVENTNAME
            m_lblEventName.Font     = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_lblEventName.ForeColor = (Color) Globals.GetInstance().FontColour["Content"] ;
            m_lblEventName.Location = new System.Drawing.Point(10, 13);
            m_lblEventName.Name     = "m_lblEventName";
            m_lblEventName.Size     = new System.Drawing.Size(100, 20);
            m_lblEventName.Text     = ResourceHandler.GetValue("DriverActivitySetup.EventNameDetail", Globals.GetInstance().Culture);
			
			//LB_EVENTTYPE
            m_lblEventType.Font     = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_lblEventType.ForeColor = (Color) Globals.GetInstance().FontColour["Content"] ;
            m_lblEventType.Location = new System.Drawing.Point(300, 13);
            m_lblEventType.Name     = "m_lblEventType";
            m_lblEventType.Size     = new System.Drawing.Size(100, 20);
            m_lblEventType.Text     = ResourceHandler.GetValue("DriverActivitySetup.EventTypeDetail", Globals.GetInstance().Culture);
			
			//LB_Abbreviation
            m_lblAbbreviation.Font  = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_lblAbbreviation.ForeColor = (Color) Globals.GetInstance().FontColour["Content"] ;
            m_lblAbbreviation.Location = new System.Drawing.Point(10, 50);
            m_lblAbbreviation.Name     = "m_lblAbbreviation";
            m_lblAbbreviation.Size     = new System.Drawing.Size(100, 20);
            m_lblAbbreviation.Text     = ResourceHandler.GetValue("DriverActivitySetup.AbbreviationDetail", Globals.GetInstance().Culture);
			
			//CBO_EVENTTYPE
            m_cboEventType.Location    = new System.Drawing.Point(405, 13);
            m_cboEventType.Name        = "m_cboEventType";
            m_cboEventType.Size        = new System.Drawing.Size(175, 20);
            m_cboEventType.TabIndex    = 1;
            m_cboEventType.Font        = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            // The editors start disabled; Add, Modify and row clicks enable them.
            m_cboEventType.Enabled     = false;
            m_cboEventType.DropDownStyle = ComboBoxStyle.DropDown;
            
            //LB_ATTESTAITONUSAGE
            m_lblAttestationUsage.Font  = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_lblAttestationUsage.ForeColor = (Color) Globals.GetInstance().FontColour["Content"] ;
            m_lblAttestationUsage.Location = new System.Drawing.Point(10, 87);
            m_lblAttestationUsage.Name     = "m_lblAbbreviation";
            m_lblAttestationUsage.Size     = new System.Drawing.Size(100, 50);
            m_lblAttestationUsage.Text     = ResourceHandler.GetValue("DriverActivitySetup.AttestationUsage", Globals.GetInstance().Culture);
			
			//CBO_EVENTTYPE
            m_cboAttestationUsage.Location    = new System.Drawing.Point(115, 87);
            m_cboAttestationUsage.Name        = "m_cboAttestationUsage";
            m_cboAttestationUsage.Size        = new System.Drawing.Size(285, 20);
            m_cboAttestationUsage.TabIndex    = 3;
            m_cboAttestationUsage.Font        = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_cboAttestationUsage.Enabled     = false;
            m_cboAttestationUsage.DropDownStyle = ComboBoxStyle.DropDown;
            // Shows a tooltip for the chosen attestation usage; the handler is in the region after
            // SetToolTip.
            m_cboAttestationUsage.SelectedIndexChanged +=new EventHandler(m_cboAttestationUsage_SelectedIndexChanged);

			//TXT_EVENTNAME
            m_txtEventName.Location    = new System.Drawing.Point(115, 13);
            m_txtEventName.Name        = "m_txtEventName";
            m_txtEventName.Size        = new System.Drawing.Size(175, 22);
            m_txtEventName.TabIndex    = 0;
            m_txtEventName.Font        = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_txtEventName.Enabled     = false;
			
			//TXT_ABBREVIATION
            m_txtAbbreviation.Location = new System.Drawing.Point(115, 50);
            m_txtAbbreviation.Name     = "m_txtAbbreviation";
            m_txtAbbreviation.Size     = new System.Drawing.Size(175, 22);
            m_txtAbbreviation.TabIndex = 2;
            m_txtAbbreviation.Font     = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            // Typing is limited to 3 characters; Save still rejects an empty value.
            m_txtAbbreviation.MaxLength = 3;
            m_txtAbbreviation.Enabled   = false;
			
			//CMD_ADDHOLIDAY
            m_cmdAddHoliday.BackColor = System.Drawing.SystemColors.ActiveBorder;
            m_cmdAddHoliday.Location = new System.Drawing.Point(10, 124);
            m_cmdAddHoliday.Name = "m_cmdAddHoliday";
            m_cmdAddHoliday.Size = new System.Drawing.Size(70, 40);
            m_cmdAddHoliday.TabIndex = 3;
            m_cmdAddHoliday.Text = ResourceHandler.GetValue("DriverActivitySetup.AddHoliday", Globals.GetInstance().Culture);
            m_cmdAddHoliday.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            m_cmdAddHoliday.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_cmdAddHoliday.Image = new Bitmap(Globals.GetInstance().IconLocation + "add.ico");
            m_cmdAddHoliday.ImageAlign = ContentAlignment.TopRight;
            m_cmdAddHoliday.Click += new System.EventHandler(this.m_cmdAddHoliday_Click);
            // The holiday Add and Delete buttons are shown and hidden together with the holiday
            // grid.
            m_cmdAddHoliday.Visible = false;

            //CMD_DELETEHOLIDAY
            m_cmdDeleteHoliday.BackColor = System.Drawing.SystemColors.ActiveBorder;
            m_cmdDeleteHoliday.Location = new System.Drawing.Point(115, 124);
            m_cmdDeleteHoliday.Name = "m_cmdDeleteHoliday";
            m_cmdDeleteHoliday.Size = new System.Drawing.Size(70, 40);
            m_cmdDeleteHoliday.TabIndex = 4;
            m_cmdDeleteHoliday.Text = ResourceHandler.GetValue("DriverActivitySetup.DeleteHoliday", Globals.GetInstance().Culture);
            m_cmdDeleteHoliday.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            m_cmdDeleteHoliday.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            m_cmdDeleteHoliday.Image = new Bitmap(Globals.GetInstance().IconLocation + "delete.jpg");
            m_cmdDeleteHoliday.ImageAlign = ContentAlignment.TopRight;
            m_cmdDeleteHoliday.Click += new System.EventHandler(this.m_cmdDeleteHoliday_Click);
            m_cmdDeleteHoliday.Visible = false;

			//GB_EVENTS
			m_gpbEvent.Location		  = new System.Drawing.Point(0, 140);
			m_gpbEvent.Size			  = new System.Drawing.Size(665, 172);
			m_gpbEvent.TabIndex       = 5;
            // The holiday buttons are inside the group box, so they scale and move with it.
            m_gpbEvent.Controls.AddRange(new System.Windows.Forms.Control[] {m_lblEventName,
																				m_lblEventType,
																				m_lblAbbreviation,
																				m_txtEventName,
																				m_txtAbbreviation,
																				m_cboEventType,
                                                                                m_cmdAddHoliday,
                                                                                m_cmdDeleteHoliday,
                m_cboAttestationUsage,
                m_lblAttestationUsage});
			
			//Content Panel
			inpnlContentNavBar.Controls.AddRange(new System.Windows.Forms.Control[]{m_cmdAdd,
                                                                                       m_cmdDelete,
                                                                                       m_cmdModify,
                                                                                       m_cmdSave,
                                                                                       m_cmdClear});

			// The grids and group box go into the caller's content panel, and the buttons above
			// went into its nav bar, so this form's own window shows none of them.
			inpnlContent.Controls.AddRange(new System.Windows.Forms.Control[] 	{m_dbEvent,
                                                                                    m_gpbEvent, 
                                                                                    m_dbHoliday});
			// The main window calls ReceiveCallback before the view changes and ResultedCallback
			// to read the Save result.
			inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
			inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);
			AutoScale = true;

			//Resolution
			float iWidth,iHeight;
			// Layout values above are in an 800 x 600 design space.
			iWidth =Screen.PrimaryScreen.Bounds.Width;
			iHeight =Screen.PrimaryScreen.Bounds.Height;

			// Scales each control by screen size over 800 x 600; on a 1024 x 768 screen both
			// factors are 1.28, so the 665 px grids become about 851 px wide.
			m_dbEvent.Scale(iWidth/800,iHeight/600);
            m_dbHoliday.Scale(iWidth / 800, iHeight / 600);
			m_gpbEvent.Scale(iWidth/800,iHeight/600);
			
			// Convert.ToBoolean accepts "True" or "False" text or a bool; any other text throws
			// and stops construction.
			m_bShowTooltip = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);

			if(m_bShowTooltip)
			{
				SetToolTip();
			}

			m_bResult = false;

			// Created so m_dsEventType is never null before Add, Modify or a row click fills it.
			m_dsEventType = new DataSet();
			// FillEventList also loads the first event into the editors and the stored values.
			FillEventList();
			FillStatHolidayList();
			// An empty CurrentOperation is the idle state that Save, CheckForChanges and the row
			// handlers test for.
			Globals.GetInstance().CurrentOperation = "";
			// Sets the help topic for this view from the "DRAST" entry of HelpTopics.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DRAST"]);
			#endregion Set the component Properties
		}
		
		#region Tool Tips
		/// <summary>
		/// Attaches localized hint text to the five nav buttons and the two holiday buttons; a
		/// lookup failure is logged and shown as the common error.
		/// </summary>
		private void SetToolTip()
		{
			try
			{
                this.toolTipDAS.SetToolTip(this.m_cmdAdd, ResourceHandler.GetValue("DriverActivitySetup.ToolTipAdd", Globals.GetInstance().Culture));
                this.toolTipDAS.SetToolTip(this.m_cmdDelete, ResourceHandler.GetValue("DriverActivitySetup.ToolTipDelete", Globals.GetInstance().Culture));
                this.toolTipDAS.SetToolTip(this.m_cmdModify, ResourceHandler.GetValue("DriverActivitySetup.ToolTipModify", Globals.GetInstance().Culture));
                this.toolTipDAS.SetToolTip(this.m_cmdSave, ResourceHandler.GetValue("DriverActivitySetup.ToolTipSave", Globals.GetInstance().Culture));
                this.toolTipDAS.SetToolTip(this.m_cmdClear, ResourceHandler.GetValue("DriverActivitySetup.ToolTipClear", Globals.GetInstance().Culture));
                this.toolTipDAS.SetToolTip(this.m_cmdAddHoliday, ResourceHandler.GetValue("DriverActivitySetup.ToolTipAddHol", Globals.GetInstance().Culture));
                this.toolTipDAS.SetToolTip(this.m_cmdDeleteHoliday, ResourceHandler.GetValue("DriverActivitySetup.ToolTipDeleteHol", Globals.GetInstance().Culture));
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message,"SetToolTip","UIDriverActivitySetup");
			}
		}
		#endregion Tool Tips
        /// <summary>
        /// Runs on every index change, including the ones caused by setting DataSource or Text in
        /// the other handlers.
        /// </summary>
        private void m_cboAttestationUsage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_cboAttestationUsage        != null)
            {
                if (m_cboAttestationUsage.Items.Count > 0)
                {
                    // Index 0 is skipped, so the first option never gets a tooltip.
                    if(!(string.IsNullOrEmpty(m_cboAttestationUsage.Text)) && m_cboAttestationUsage.SelectedIndex > 0)
                    {
                        // This local ToolTip shadows the toolTipDAS field, and a new one is made
                        // on each change.
                        System.Windows.Forms.ToolTip toolTipDAS = new ToolTip();
                        toolTipDAS.RemoveAll();
                        // The hint text is looked up under "AttestationUsage." followed by the
                        // selected KF_PARAM_VALUE, trimmed.
                        toolTipDAS.SetToolTip(this.m_cboAttestationUsage, ResourceHandler.GetValue("AttestationUsage." +m_cboAttestationUsage.SelectedValue.ToString().Trim(), Globals.GetInstance().Culture));
                    }
                }
            }
        }
		/// <summary>
		/// Reloads all events, binds and styles the grid, and loads the first row into the editors
		/// and the stored values; a -1 result from GetEvents shows the common error and leaves the
		/// grid as it was.
		/// </summary>
		private void FillEventList()
		{
			try
			{
				m_dsEvents = new DataSet();

				BODriverPlanner driverPlanner = new BODriverPlanner();

				// GetEvents fills the dataset passed by ref; only -1 is handled as a failure here.
				int result = driverPlanner.GetEvents(ref m_dsEvents);

				if (result == -1)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);

					return;
				}
				// Binds to KT_DP_DEFEVENTS, so DataMember becomes that table name and the style
				// below can map to it.
				m_dbEvent.SetDataBinding(m_dsEvents,"KT_DP_DEFEVENTS");
				
				m_dbgrdTableStyle.MappingName = m_dbEvent.DataMember;
				
				// The style is added on the first fill only, and the lines below always address
				// TableStyles[0], the style configured here.
				if (!m_dbEvent.TableStyles.Contains(m_dbgrdTableStyle))
					m_dbEvent.TableStyles.Add(m_dbgrdTableStyle);
				// Column order used by this form: 0 event ID, 1 name, 2 attestation usage, 3
				// abbreviation, 4 event type, 5 the flag stored in iStandard, 6 the update stamp.
				// Columns 0, 5 and 6 are read-only and, below, hidden.
				m_dbEvent.TableStyles[0].GridColumnStyles[0].ReadOnly = true;
				m_dbEvent.TableStyles[0].GridColumnStyles[5].ReadOnly = true;
				m_dbEvent.TableStyles[0].GridColumnStyles[6].ReadOnly = true;

				float iWidth = Screen.PrimaryScreen.Bounds.Width;
        		
				// A width of 0 hides the column, while the handlers can still read its values
				// through the grid indexer.
				m_dbEvent.TableStyles[0].GridColumnStyles[0].Width =0;
				// Widths are fitted to 800 px and grow with the screen width; at 1280 px, 210
				// becomes (int)(210 * 1.6) = 336.
				m_dbEvent.TableStyles[0].GridColumnStyles[1].Width =(int)(210 * (iWidth / 800));
				m_dbEvent.TableStyles[0].GridColumnStyles[2].Width =(int)(215 * (iWidth / 800));
				m_dbEvent.TableStyles[0].GridColumnStyles[3].Width =(int)(95 * (iWidth / 800));
				m_dbEvent.TableStyles[0].GridColumnStyles[4].Width =(int)(165 * (iWidth / 800));
				m_dbEvent.TableStyles[0].GridColumnStyles[5].Width =0;
				m_dbEvent.TableStyles[0].GridColumnStyles[6].Width =0;

				m_dbEvent.TableStyles[0].GridColumnStyles[1].HeaderText =ResourceHandler.GetValue("DriverActivitySetup.EventName", Globals.GetInstance().Culture);
				m_dbEvent.TableStyles[0].GridColumnStyles[2].HeaderText =ResourceHandler.GetValue("DriverActivitySetup.AttestationUsage", Globals.GetInstance().Culture);
				m_dbEvent.TableStyles[0].GridColumnStyles[3].HeaderText =ResourceHandler.GetValue("DriverActivitySetup.Abbreviation", Globals.GetInstance().Culture);
				m_dbEvent.TableStyles[0].GridColumnStyles[4].HeaderText =ResourceHandler.GetValue("DriverActivitySetup.EventType", Globals.GetInstance().Culture);
				m_dbEvent.TableStyles[0].HeaderBackColor = System.Drawing.Color.DarkGray;

				// The type combo is set back to free text here, so the row text can be shown even
				// when it matches no item.
				m_cboEventType.DropDownStyle = ComboBoxStyle.DropDown;

				// With no rows, the editors and stored values keep what they had before.
				if (m_dsEvents.Tables["KT_DP_DEFEVENTS"].Rows.Count > 0)
				{
                    m_dbEvent.CurrentRowIndex = 0;
                    m_iSelectedEvent = Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 0]);
                    m_txtEventName.Text = m_dbEvent[m_dbEvent.CurrentRowIndex, 1].ToString().Trim();
                    m_cboAttestationUsage.Text = m_dbEvent[m_dbEvent.CurrentRowIndex, 2].ToString().Trim();
                    m_txtAbbreviation.Text = m_dbEvent[m_dbEvent.CurrentRowIndex, 3].ToString().Trim();
                    m_cboEventType.Text = m_dbEvent[m_dbEvent.CurrentRowIndex, 4].ToString();

                    // The stored values are taken from the same row as the editors, so
                    // CheckForChanges starts with nothing changed.
                    m_iSelectedEvent = Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 0]);
                    m_strEventName = m_dbEvent[m_dbEvent.CurrentRowIndex, 1].ToString().Trim();
                    m_strAttestation = m_dbEvent[m_dbEvent.CurrentRowIndex, 2].ToString().Trim();
                    m_strAbbreviation = m_dbEvent[m_dbEvent.CurrentRowIndex, 3].ToString().Trim();
                    m_strEventType = m_dbEvent[m_dbEvent.CurrentRowIndex, 4].ToString();

				}


				// Grid edits are blocked; every change goes through the editors and Save.
				m_dbEvent.ReadOnly = true;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message,"FillEventList","UIDriverActivitySetup");

				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// Reloads holidays and binds and styles the holiday grid; a -1 result shows the common
        /// error and keeps the old binding.
        /// </summary>
        private void FillStatHolidayList()
        {
            try
            {
                m_dsStatHoliday = new DataSet();

                BODriverPlanner driverPlanner = new BODriverPlanner();

                int result = driverPlanner.GetStatHolidayList(ref m_dsStatHoliday);

                if (result == -1)
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                // Binds by table name so the style below can map through DataMember.
                m_dbHoliday.SetDataBinding(m_dsStatHoliday, "KT_DP_STATHOLIDAY");

                m_dbgrdtsHoliday.MappingName = m_dbHoliday.DataMember;

                if (!m_dbHoliday.TableStyles.Contains(m_dbgrdtsHoliday))
                    m_dbHoliday.TableStyles.Add(m_dbgrdtsHoliday);
                // Column 0 is the holiday ID used by Delete; it is hidden below with width 0.
                m_dbHoliday.TableStyles[0].GridColumnStyles[0].ReadOnly = true;

                float iWidth = Screen.PrimaryScreen.Bounds.Width;

                m_dbHoliday.TableStyles[0].GridColumnStyles[0].Width = 0;
                // Date, day and site columns, scaled from 800 px in the same way as the event
                // grid.
                m_dbHoliday.TableStyles[0].GridColumnStyles[1].Width = (int)(190 * (iWidth / 800));
                m_dbHoliday.TableStyles[0].GridColumnStyles[2].Width = (int)(130 * (iWidth / 800));
                m_dbHoliday.TableStyles[0].GridColumnStyles[3].Width = (int)(250 * (iWidth / 800));

                m_dbHoliday.TableStyles[0].GridColumnStyles[1].HeaderText = ResourceHandler.GetValue("DriverActivitySetup.Date", Globals.GetInstance().Culture);
                m_dbHoliday.TableStyles[0].GridColumnStyles[2].HeaderText = ResourceHandler.GetValue("DriverActivitySetup.Day", Globals.GetInstance().Culture);
                m_dbHoliday.TableStyles[0].GridColumnStyles[3].HeaderText = ResourceHandler.GetValue("DriverList.Site", Globals.GetInstance().Culture);
                m_dbHoliday.TableStyles[0].HeaderBackColor = System.Drawing.Color.DarkGray;

                // Setting DataSource to the table replaces the dataset binding above; the style
                // made with DataMember stays in TableStyles.
                m_dbHoliday.DataSource = m_dsStatHoliday.Tables["KT_DP_STATHOLIDAY"];
                m_dbHoliday.ReadOnly = true;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "FillStatHolidayList", "UIDriverActivitySetup");

                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the container made in InitializeComponent is disposed here; the controls
			// created in the constructor belong to the caller's panels.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region POWERDESIGNER AUTOCODE
		/// <summary>
		/// Sets only the container, size and title; the controls are built in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			//
			// UIDriverActivitySetup
			//
			this.components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(300,300);
			this.Text = "UIDriverActivitySetup";

		}
		#endregion

		#region Button Event Handlers
		/// <summary>
		/// Enters Add mode: locks the other nav buttons, hides the holiday section, reloads the
		/// type and attestation lists and clears the editors. Any failure is logged and shown as
		/// the common error.
		/// </summary>
		private void m_cmdAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Save reads this value to call AddActivitySetupEvent.
				Globals.GetInstance().CurrentOperation = "Add";

				m_cmdAdd.Enabled = false;
				m_cmdModify.Enabled = false;
				m_cmdDelete.Enabled = false;
				m_cmdSave.Enabled = true;
				m_cmdClear.Enabled = true;
                m_cmdAddHoliday.Visible = false;
                m_cmdDeleteHoliday.Visible = false;
                m_dbHoliday.Visible = false;

                // Items are rebuilt in dataset row order, so the combo index and the row index
                // stay aligned.
                m_cboEventType.Items.Clear();
				m_cboEventType.Text = "";
				m_dsEventType = new DataSet();
				// DropDownList lets the user only pick listed items, so SelectedIndex points to a
				// real row at Save.
				m_cboEventType.DropDownStyle = ComboBoxStyle.DropDownList;

				BODriverPlanner driverPlanner = new BODriverPlanner();
				int result=driverPlanner.GetEventType(ref m_dsEventType);
				
				for (int iIndex=0;iIndex<m_dsEventType.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count;iIndex++)
				{
					// Items show the localized text for "EventType." plus KF_PARAM_VALUE, while
					// Save reads the raw value from the dataset.
					m_cboEventType.Items.Add(ResourceHandler.GetValue("EventType." + m_dsEventType.Tables["KT_APP_PARAM_SETTINGS"].Rows[iIndex]["KF_PARAM_VALUE"].ToString(), Globals.GetInstance().Culture));
				}

				// With no type rows this throws and ends in the catch with the common error.
				m_cboEventType.SelectedIndex = 0;

                // The old binding is cleared before the new dataset is made, so the combo never
                // points at the replaced table.
                m_cboAttestationUsage.DataSource = null;
                m_dsAttestationUsage = new DataSet();
                m_cboAttestationUsage.DropDownStyle = ComboBoxStyle.DropDownList;

				// Only 0 is treated as success; on any other value the combo stays unbound.
				int iResult=driverPlanner.GetAttestationUsage(ref m_dsAttestationUsage);
				if(iResult.Equals(0))
				{
					m_cboAttestationUsage.DataSource=m_dsAttestationUsage.Tables["KT_APP_PARAM_SETTINGS"];
                    m_cboAttestationUsage.DisplayMember = "KF_PARAM_TEXT";
					m_cboAttestationUsage.ValueMember="KF_PARAM_VALUE";
				}
				// Index 0 is set, so the tooltip handler skips it.
				m_cboAttestationUsage.SelectedIndex=0;
				m_cboAttestationUsage.Enabled = true;
				
				m_txtEventName.Text = "";
				m_txtAbbreviation.Text = "";
				m_txtEventName.Enabled = true;
				m_cboEventType.Enabled = true;
				m_txtAbbreviation.Enabled = true;
			}
			
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message,"m_cmdAdd_Click","UIDriverActivitySetup");

				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Deletes the selected event after checks and confirmations, then reloads the list on
		/// success.
		/// </summary>
		private void m_cmdDelete_Click(object sender, System.EventArgs e)
		{
			try
			{	
                //to check wether the ereent is standard
                int isStandard = Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 5]);
                // A flag of 0 in column 5 stops the delete with an information message before any
                // question is asked.
                if (isStandard == 0)
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.StandardEvent", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
				if (MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.EventDelQuestion", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
				{
			
					BODriverPlanner driverPlanner = new BODriverPlanner();
				
					// When this returns true, a second question is asked before going on.
					bool bCheck=driverPlanner.CheckEventDriver(Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 0]));
					if(bCheck)
					{
						// Answering Yes sets bCheck to false so the delete goes ahead; No keeps it
						// true and nothing is deleted.
						DialogResult result=MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.Question", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						if(result==DialogResult .Yes)
							bCheck = false;
						else
							bCheck=true;
					}
					else
						bCheck = false;

					if (bCheck == false)
					{
						// Uses the event ID from column 0 of the current row.
						int iResult=driverPlanner.DeleteActivitySetupEvent(Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 0]));
						if (iResult == 0)
						{
							MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.EventDeleteSuccess", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
							// The list is refilled only on success; a failed delete leaves the
							// grid as it was.
							FillEventList();
						}
						else
						{
							MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.EventDeleteError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message,"m_cmdDelete_Click","UIDriverActivitySetup");

				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Enters Modify mode for the current row: stores its ID, flag and update stamp for Save,
		/// reloads both combos and enables editors based on the ID.
		/// </summary>
		private void m_cmdModify_Click(object sender, System.EventArgs e)
		{
			try
			{
				Globals.GetInstance().CurrentOperation = "Modify";
		
				m_cmdAdd.Enabled = false;
				m_cmdModify.Enabled = false;
				m_cmdDelete.Enabled = false;
				m_cmdClear.Enabled = true;
				// Unlike Add, the holiday controls are left as they were.
				m_cmdSave.Enabled = true;
             
				m_cboEventType.Items.Clear();
				m_cboEventType.Text = "";
				m_dsEventType = new DataSet();
				m_cboEventType.DropDownStyle = ComboBoxStyle.DropDownList;

                //modified for comapring previous value while modifying eventtype
                BODriverPlanner driverPlanner = new BODriverPlanner();
                // The result of the type lookup is not checked; an empty table leaves the combo
                // empty.
                int result=0;
                //to get the eventid for getting eventtype dataset
				iEventID = Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 0]);
              //to get the StandardEvent 
                iStandard = Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 5]);
                strUpdateDate = m_dbEvent[m_dbEvent.CurrentRowIndex, 6].ToString();

                // IDs above 11 get the list from GetEventType; 11 and below get GetEventTypeAll.
                if (iEventID > 11)
                {
                    result = driverPlanner.GetEventType(ref m_dsEventType);
                }
                else
                {
                    result = driverPlanner.GetEventTypeAll(ref m_dsEventType);
                }
                
				for (int iIndex=0;iIndex<m_dsEventType.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count;iIndex++)
				{
					m_cboEventType.Items.Add(ResourceHandler.GetValue("EventType." + m_dsEventType.Tables["KT_APP_PARAM_SETTINGS"].Rows[iIndex]["KF_PARAM_VALUE"].ToString(), Globals.GetInstance().Culture));
				}
				// Text selects the item whose text equals the row's type; with DropDownList, text
				// that matches no item selects nothing.
				m_cboEventType.Text=m_dbEvent[m_dbEvent.CurrentRowIndex,4].ToString();
				m_cboAttestationUsage.Enabled = true;
			
				m_cboAttestationUsage.DataSource = null;

				m_dsAttestationUsage = new DataSet();
				m_cboAttestationUsage.DropDownStyle = ComboBoxStyle.DropDownList;

				int iResult=0;
				iResult=driverPlanner.GetAttestationUsage(ref m_dsAttestationUsage);
				if(iResult.Equals(0))
				{
					m_cboAttestationUsage.DataSource=m_dsAttestationUsage.Tables["KT_APP_PARAM_SETTINGS"];
                    m_cboAttestationUsage.DisplayMember = "KF_PARAM_TEXT";
					m_cboAttestationUsage.ValueMember="KF_PARAM_VALUE";
				}
				// Setting Text after binding selects the option whose display text matches column
				// 2.
				m_cboAttestationUsage.Text=m_dbEvent[m_dbEvent.CurrentRowIndex,2].ToString();
                // For IDs of 11 or less, only the abbreviation can be edited.
                if (iEventID > 11)
                {
                    m_txtEventName.Enabled = true;
                    m_cboEventType.Enabled = true;
                    m_txtAbbreviation.Enabled = true;
                }
                else
                {
                    m_txtEventName.Enabled = false;
                    m_cboEventType.Enabled = false;
                    m_txtAbbreviation.Enabled = true;
                }
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message,"m_cmdModify_Click","UIDriverActivitySetup");

				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Checks the editors, calls the add or update method based on CurrentOperation, then
		/// reloads the list and returns to the idle state.
		/// </summary>
		private void m_cmdSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Reset first, so a failed or cancelled save reports false to the main window.
				m_bResult = false;

				// Only an empty string is rejected; a name of just spaces passes.
				if (m_txtEventName.Text == "")
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.EventNameBlank", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					m_txtEventName.Focus();
					return;
				}

				if (m_txtAbbreviation.Text == "")
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.EventAbbrBlank", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					m_txtAbbreviation.Focus();
					return;
				}

				
                string strEventName = m_txtEventName.Text;
                string strAbbreviation = m_txtAbbreviation.Text;
                // Maps the combo index back to its dataset row; with no selection the index is -1
                // and the lookup throws, ending in the common error.
                string strEventType =m_dsEventType.Tables["KT_APP_PARAM_SETTINGS"].Rows[m_cboEventType.SelectedIndex]["KF_PARAM_VALUE"].ToString();
                // SelectedValue is KF_PARAM_VALUE through ValueMember; if the combo is unbound it
                // is null and ToString throws.
                string strAttestationUsage = m_cboAttestationUsage.SelectedValue.ToString();
               
				if (Globals.GetInstance().CurrentOperation == "Add")
				{
					BODriverPlanner driverPlanner = new BODriverPlanner();
					// Argument order differs from the Modify call: here attestation comes before
					// abbreviation.
					int iResult=driverPlanner.AddActivitySetupEvent(strEventName,strAttestationUsage,
						strAbbreviation,strEventType);
					if (iResult == 0) 
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.SaveSuccess", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
						m_bResult = true;
					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.SaveError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
					
				}
				else if (Globals.GetInstance().CurrentOperation == "Modify")
				{
					BODriverPlanner driverPlanner = new BODriverPlanner();
					// Sends the stored ID, flag and update stamp; -2 and -3 get their own
					// concurrency messages, and any other non-zero result gets the generic save
					// error.
					int iResult=driverPlanner.ModifyActivitySetupEvent(iEventID,strEventName,strAbbreviation, strAttestationUsage,strEventType,iStandard,strUpdateDate);

					if (iResult == 0) 
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.SaveSuccess", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
						m_bResult = true;
					}
					else if (iResult == -2)
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.ConcurrencyUpdate",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error); 
					}
					else if (iResult == -3)
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.ConcurrencyDelete",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK, MessageBoxIcon.Error); 
					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.SaveError", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}

                // Reload and reset run after success and failure alike, so a failed save also
                // leaves the edit mode and loads the first row.
                FillEventList();
			    m_txtEventName.Enabled = false;
				m_txtAbbreviation.Enabled = false;
				m_cboEventType.Enabled = false;
				// Back to idle, so ReceiveCallback will not report changes.
				Globals.GetInstance().CurrentOperation = "";

				m_cmdAdd.Enabled = true;
				m_cmdModify.Enabled = true;
				m_cmdDelete.Enabled = true;
				m_cmdSave.Enabled = false;
				m_cmdClear.Enabled = false;
				// Both combos, the text boxes and Save end disabled, matching the state after
				// construction.
				m_cboAttestationUsage.Enabled = false;
            }
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message,"m_cmdSave_Click","UIDriverActivitySetup");

				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Leaves Add or Modify without saving, reloads both lists and shows the first event again.
		/// </summary>
		private void m_cmdClear_Click(object sender, System.EventArgs e)
		{
			try
			{
				Globals.GetInstance().CurrentOperation = "";

				m_cmdAdd.Enabled = true;
				m_cmdModify.Enabled = true;
				m_cmdDelete.Enabled = true;
				m_cmdSave.Enabled = false;
				m_txtEventName.Enabled = false;
				m_txtAbbreviation.Enabled = false;
				m_cboEventType.Enabled = false;
				m_cboAttestationUsage.Enabled = false;
                m_dbHoliday.Visible = false;
                m_cmdAddHoliday.Visible = false;
                m_cmdDeleteHoliday.Visible = false;
				m_cmdClear.Enabled = false;
				
				// FillEventList already loads the first row; the block below sets the editors
				// again without trimming.
				FillEventList();
                FillStatHolidayList();

				// The stored values are not updated here; FillEventList has already set them from
				// the first row.
				if (m_dsEvents.Tables["KT_DP_DEFEVENTS"].Rows.Count > 0)
				{
					m_dbEvent.CurrentRowIndex = 0;
					m_iSelectedEvent = Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex,0]);
					m_txtEventName.Text = m_dbEvent[m_dbEvent.CurrentRowIndex,1].ToString();
					m_cboAttestationUsage.Text = m_dbEvent[m_dbEvent.CurrentRowIndex,2].ToString();
					m_txtAbbreviation.Text = m_dbEvent[m_dbEvent.CurrentRowIndex,3].ToString();
					m_cboEventType.Text = m_dbEvent[m_dbEvent.CurrentRowIndex, 4].ToString();
                }
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message,"m_cmdClear_Click","UIDriverActivitySetup");
				
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Loads the clicked row into the editors, stored values and combos; ignored while in Add
		/// mode so the new entry is kept.
		/// </summary>
		private void m_dbEvent_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// Only "Add" is excluded, so a click during Modify switches the edit to the
				// clicked row.
				if (Globals.GetInstance().CurrentOperation != "Add")
				{
					m_iSelectedEvent  = Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex,0]);
					m_strEventName = m_dbEvent[m_dbEvent.CurrentRowIndex,1].ToString().Trim();
					m_strAttestation = m_dbEvent[m_dbEvent.CurrentRowIndex,2].ToString().Trim();
					m_strAbbreviation = m_dbEvent[m_dbEvent.CurrentRowIndex,3].ToString().Trim();
					m_strEventType = m_dbEvent[m_dbEvent.CurrentRowIndex, 4].ToString();

					m_txtEventName.Text = m_strEventName;
					m_txtAbbreviation.Text = m_strAbbreviation;

					m_cboEventType.Items.Clear();
					m_cboEventType.Text = "";
					m_dsEventType = new DataSet();
					m_cboEventType.DropDownStyle = ComboBoxStyle.DropDownList;

					BODriverPlanner driverPlanner = new BODriverPlanner();

					//modified to show previous value in case of grid click --standard  eventtype 
					int result=0;
					// Save uses these three values for a Modify, so they always follow the last
					// clicked row.
					iEventID = Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 0]);
					iStandard = Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 5]);
					strUpdateDate = m_dbEvent[m_dbEvent.CurrentRowIndex, 6].ToString();
					// Uses the same ID split as Modify: above 11 gets GetEventType, others
					// GetEventTypeAll.
					if (iEventID > 11)
					{
						result = driverPlanner.GetEventType(ref m_dsEventType);
					}
					else
					{
						result = driverPlanner.GetEventTypeAll(ref m_dsEventType);
					}
			      
					for (int iIndex=0;iIndex<m_dsEventType.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count;iIndex++)
					{
						m_cboEventType.Items.Add(ResourceHandler.GetValue("EventType." + m_dsEventType.Tables["KT_APP_PARAM_SETTINGS"].Rows[iIndex]["KF_PARAM_VALUE"].ToString(), Globals.GetInstance().Culture));
                    }
					// Selects the item whose text equals column 4; if none matches, nothing is
					// selected.
					m_cboEventType.Text=m_dbEvent[m_dbEvent.CurrentRowIndex,4].ToString();

					m_cboAttestationUsage.DataSource = null;

					m_dsAttestationUsage = new DataSet();
					m_cboAttestationUsage.DropDownStyle = ComboBoxStyle.DropDownList;

					int iResult=0;
					iResult=driverPlanner.GetAttestationUsage(ref m_dsAttestationUsage);
					if(iResult.Equals(0))
					{
						m_cboAttestationUsage.DataSource=m_dsAttestationUsage.Tables["KT_APP_PARAM_SETTINGS"];
                        m_cboAttestationUsage.DisplayMember = "KF_PARAM_TEXT";
						m_cboAttestationUsage.ValueMember="KF_PARAM_VALUE";
					}
					m_cboAttestationUsage.Text=m_dbEvent[m_dbEvent.CurrentRowIndex,2].ToString();
					// When idle, the editors stay disabled, so a click only shows the row.
					if (Globals.GetInstance().CurrentOperation != "")
					{
                        //alloiting the proper behaviour to eventname,...on double tap. not for add or save
                        if (Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 5]) == 0)
                        {
                            // A flag of 0 locks name and type, as the ID check does in Modify.
                            m_txtEventName.Enabled = false;
                            m_cboEventType.Enabled = false;
                            m_txtAbbreviation.Enabled = true;
                        }
                        else
                        {
                            m_txtEventName.Enabled = true;
                            m_cboEventType.Enabled = true;
                            m_txtAbbreviation.Enabled = true;
                        }
                    }
                    //to display statholidygroup in case of statholiday
                    if (m_iSelectedEvent == 7)
                    {
                        // The holiday grid and its buttons are shown together and hidden together.
                        m_cmdAddHoliday.Visible = true;
                        m_cmdDeleteHoliday.Visible = true;
                        m_dbHoliday.Visible = true;
                    }
                    else
                    {
                        m_cmdAddHoliday.Visible = false;
                        m_cmdDeleteHoliday.Visible = false;
                        m_dbHoliday.Visible = false;

                    }

				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message,"m_dbEvent_DoubleClick","UIDriverActivitySetup");

				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// Deletes the selected holiday after a Yes answer and reloads the holiday list whatever
        /// the result.
        /// </summary>
        private void m_cmdDeleteHoliday_Click(object sender, System.EventArgs e)
        {
            try
            {
                // CurrentRowIndex is -1 when the grid has no rows.
                if (m_dbHoliday.CurrentRowIndex == -1)
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverList.NoRecordsDelete", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else 
                if (MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.StatHolDelDelQuestion", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {


                    // The holiday ID comes from hidden column 0.
                    int hollidayid = Convert.ToInt32(m_dbHoliday[m_dbHoliday.CurrentRowIndex, 0]);

                    BODriverPlanner driverPlanner = new BODriverPlanner();
                    int result = driverPlanner.DeleteStatHoliday(hollidayid);
                    if (result == 0)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.HolidayDeleteSuccess", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.HolidayDeleteError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Refilled after success and failure alike, so the grid shows what is stored.
                    FillStatHolidayList();
                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "m_cmdDeleteHoliday_Click", "UIDriverActivitySetup");

                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Opens the add dialog modally, then reloads the holiday list, whether or not a holiday
        /// was added.
        /// </summary>
        private void m_cmdAddHoliday_Click(object sender, System.EventArgs e)
        {
            UIAddHoliday addHoliday = new UIAddHoliday();
            addHoliday.ShowDialog();
            FillStatHolidayList();

        }
		#endregion

		#region Tab Callback Calls
		/// <summary>
		/// Called by the main window before it changes view; it returns the Save button if there
		/// are changes and the user answers Yes, otherwise null.
		/// </summary>
		public object ReceiveCallback(object objRetVal)
		{
			bool bChanges = false;

			// CheckForChanges returns 1 or 0; only 1 counts as a change.
			int iResult=CheckForChanges();

			if(iResult == 1)
			{
				bChanges = true;
			}
			else
			{
				bChanges = false;
			}

			if(bChanges)
			{
				if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult .Yes)
				{
					// The button object itself is returned, not a save result.
					return m_cmdSave;
				}
				else
				{
					return null;
				}
						
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the outcome of the last Save as a boxed bool; the argument is not used.
		/// </summary>
		public object ResultedCallback(object objRetVal)
		{
			return m_bResult;
		}

		/// <summary>
		/// Returns 1 when the editors differ from the stored row values, else 0; when idle it
		/// always returns 0.
		/// </summary>
		public int CheckForChanges()
		{
			int iResult = 0;

			if(Globals.GetInstance().CurrentOperation == "Add")
			{
				// In Add mode, any typed text counts, and so does an attestation text that differs
				// from the one stored from the last loaded row, which the reset to index 0 usually
				// causes.
				if (m_txtEventName.Text != "" || m_txtAbbreviation.Text != "" 
					|| m_strAttestation != m_cboAttestationUsage.Text)
				{
					iResult = 1;
				}
			}
			else if(Globals.GetInstance().CurrentOperation == "Modify")
			{
				// Compares plain text; the stored name, abbreviation and attestation were trimmed,
				// so leading or trailing spaces in the grid value count as a change.
				if ((m_strEventName != m_txtEventName.Text ) 
					|| (m_strEventType != m_cboEventType.Text )
					|| (m_strAbbreviation != m_txtAbbreviation.Text)
					||(m_strAttestation != m_cboAttestationUsage.Text)
					)
				{
					iResult = 1;
				}
			}
			return iResult;
		}
		#endregion

        /// <summary>
        /// Does the same work as the double-click handler, so a change to one must be made in the
        /// other.
        /// </summary>
        private void m_dbEvent_Click(object sender, EventArgs e)
        {
            try
            {
                if (Globals.GetInstance().CurrentOperation != "Add")
                {
                    // Updating the stored values here makes the clicked row the new base for
                    // CheckForChanges.
                    m_iSelectedEvent = Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 0]);
                    m_strEventName = m_dbEvent[m_dbEvent.CurrentRowIndex, 1].ToString().Trim();
                    m_strAttestation = m_dbEvent[m_dbEvent.CurrentRowIndex, 2].ToString().Trim();
                    m_strAbbreviation = m_dbEvent[m_dbEvent.CurrentRowIndex, 3].ToString().Trim();
                    m_strEventType = m_dbEvent[m_dbEvent.CurrentRowIndex, 4].ToString();

                    m_txtEventName.Text = m_strEventName;
                    m_txtAbbreviation.Text = m_strAbbreviation;

                    m_cboEventType.Items.Clear();
                    m_cboEventType.Text = "";
                    m_dsEventType = new DataSet();
                    m_cboEventType.DropDownStyle = ComboBoxStyle.DropDownList;

                    BODriverPlanner driverPlanner = new BODriverPlanner();
                    //modified to show previous value in case of grid click --standard  eventtype 
                    int result=0;
                    iEventID = Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 0]);
                    iStandard = Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 5]);
                    strUpdateDate = m_dbEvent[m_dbEvent.CurrentRowIndex, 6].ToString();
                    // IDs above 11 get GetEventType and others GetEventTypeAll, the same split as
                    // Modify.
                    if (iEventID > 11)
                    {
                        result = driverPlanner.GetEventType(ref m_dsEventType);
                    }
                    else
                    {
                        result = driverPlanner.GetEventTypeAll(ref m_dsEventType);
                    }

                    for (int iIndex = 0; iIndex < m_dsEventType.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count; iIndex++)
                    {
                        m_cboEventType.Items.Add(ResourceHandler.GetValue("EventType." + m_dsEventType.Tables["KT_APP_PARAM_SETTINGS"].Rows[iIndex]["KF_PARAM_VALUE"].ToString(), Globals.GetInstance().Culture));
                    }
                    m_cboEventType.Text = m_dbEvent[m_dbEvent.CurrentRowIndex, 4].ToString();

                    m_cboAttestationUsage.DataSource = null;

                    m_dsAttestationUsage = new DataSet();
                    m_cboAttestationUsage.DropDownStyle = ComboBoxStyle.DropDownList;

                    int iResult=0;
                    iResult=driverPlanner.GetAttestationUsage(ref m_dsAttestationUsage);
                    if(iResult.Equals(0))
                    {
                        m_cboAttestationUsage.DataSource=m_dsAttestationUsage.Tables["KT_APP_PARAM_SETTINGS"];
                        m_cboAttestationUsage.DisplayMember = "KF_PARAM_TEXT";
                        m_cboAttestationUsage.ValueMember="KF_PARAM_VALUE";
                    }
                    m_cboAttestationUsage.Text=m_dbEvent[m_dbEvent.CurrentRowIndex,2].ToString();
                    // In Modify mode the editors are enabled by the column 5 flag; when idle they
                    // stay disabled.
                    if (Globals.GetInstance().CurrentOperation != "")
                    {
                        //alloiting the proper behaviour to eventname,...on double tap. not for add or save
                        if (Convert.ToInt32(m_dbEvent[m_dbEvent.CurrentRowIndex, 5]) == 0)
                        {
                            m_txtEventName.Enabled = false;
                            m_cboEventType.Enabled = false;
                            m_txtAbbreviation.Enabled = true;
                        }
                        else
                        {
                            m_txtEventName.Enabled = true;
                            m_cboEventType.Enabled = true;
                            m_txtAbbreviation.Enabled = true;
                        }
                    }
                    //to display statholidygroup in case of statholiday
                    if (m_iSelectedEvent == 7)
                    {
                        // Only a row with ID 7 shows the holiday grid and buttons; any other row
                        // hides them.
                        m_cmdAddHoliday.Visible = true;
                        m_cmdDeleteHoliday.Visible = true;
                        m_dbHoliday.Visible = true;
                    }
                    else
                    {
                        m_cmdAddHoliday.Visible = false;
                        m_cmdDeleteHoliday.Visible = false;
                        m_dbHoliday.Visible = false;

                    }

                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error: " + ex.Message, "m_dbEvent_Click", "UIDriverActivitySetup");

                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
