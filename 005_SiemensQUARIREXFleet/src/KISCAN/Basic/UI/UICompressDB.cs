/*
 * Lets the user pick a month and hands the last day of that month to the business layer's database
 * compression call, showing the current chart and pack dates beforehand. The constructor builds
 * the controls, restyles and labels them from the global font, colour and resource settings, then
 * reads the newest, oldest and last-packed dates through a BOUtilities object into a three-slot
 * date array that fills the read-only text boxes. AttachToContentPanel moves the groups and
 * buttons into the host window's panels and registers this form's callbacks there. Start checks
 * the chosen month against the newest chart date and the storage period, asks for confirmation,
 * runs compression then the activity-log update while a ten-step progress bar advances, and uses a
 * public static flag to mark the run. Cancel resets the bar and restores the picker text captured
 * at construction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Data.SqlClient;
using System.Threading;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;




namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// 
	/// Project		: KisCan Basic
	/// File		: UICompressDB.cs
	/// Description : This form performs the task of compressing the database.
	///</summary>
	public class UICompressDB : System.Windows.Forms.Form
	{
		#region Class Members
		/// <summary>
		/// Only touched in Dispose; nothing in this class assigns it, so it stays null and Dispose
		/// skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// These panels and splitter1 stay on the form itself; AttachToContentPanel moves only the
		/// groups, splitter2 and the buttons into the host's panels.
		/// </summary>
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		private System.Windows.Forms.Splitter splitter1;

		private System.Windows.Forms.Splitter splitter2;
		/// <summary>
		/// Internal rather than private, so other classes in the same assembly can reach these
		/// buttons.
		/// </summary>
		internal System.Windows.Forms.Button cmdStart;
		internal System.Windows.Forms.Button cmdCancel;

		/// <summary>
		/// Created in the constructor before GetCompressDataInfo runs, and used for every database
		/// call on this form: reading the dates, the storage period, compression and the activity
		/// log.
		/// </summary>
		private Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOUtilities boUtilities = null;

		/// <summary>
		/// Filled by GetCompressDataInfo: slot 0 holds the newest chart date, slot 1 the oldest
		/// chart date, slot 2 the last pack date; an unfilled slot keeps DateTime.MinValue.
		/// </summary>
		private System.DateTime[] m_arrdateTime = null;
		/// <summary>
		/// Picker text captured at the end of a successful constructor run; Cancel and a rejected
		/// Start put it back into the picker. It stays null if settings or date loading failed.
		/// </summary>
		private string m_strPackedDate = null;

		private System.Windows.Forms.GroupBox grpProgressBar;
		private System.Windows.Forms.GroupBox grpPeriod;

		internal System.Windows.Forms.Label lblDataPackedDate;
		private System.Windows.Forms.GroupBox grpChartDate;
		
		private System.Windows.Forms.TextBox txtOldPackedDate;
		private System.Windows.Forms.TextBox txtOldestchartDate;
		private System.Windows.Forms.TextBox txtNewestchartDate;

		internal System.Windows.Forms.Label lblOldestchartDate;
		internal System.Windows.Forms.Label lblNewestchartData;
		internal System.Windows.Forms.Label lblOldDataPackedData;
		/// <summary>
		/// Shows only month and year (custom format set in InitializeComponent1); the Start handler
		/// also uses only its Year and Month.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dtpDataPackDate;

		/// <summary>
		/// Runs from 0 to 10 during a Start run and is reset to 0 after success, after a failed
		/// business call and on Cancel.
		/// </summary>
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Panel pnlContent;
		/// <summary>
		/// Displays tool tip if the user hovers the mouse on the buttons
		/// </summary>
		private void ToolTipUsage()
		{
			// Any failure here only logs and shows an informational box; the form stays usable
			// without tooltips.
			try
			{
				Logger.GetInstance().Log("Loading the ToolTips" , "ToolTipUsage", "UICompressDB.cs");
				// Tooltips are created only when the global Hint setting converts to true; an
				// unconvertible value throws and lands in the catch below.
				bool bHint = (Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]));
				if(bHint)
				{
					System.Windows.Forms.ToolTip toolTipMain = new System.Windows.Forms.ToolTip();
					// A tip stays visible 5000 ms, appears 10 ms after hovering, and takes 500 ms
					// to reappear when moving between controls; ShowAlways shows tips even when
					// the form is not active.
					toolTipMain.AutoPopDelay = 5000;
					toolTipMain.InitialDelay = 10;
					toolTipMain.ReshowDelay = 500;
					toolTipMain.ShowAlways = true;
					// Tip texts come from the resource table in the current global culture, so
					// they follow the language setting.
					toolTipMain.SetToolTip(this.cmdCancel, ResourceHandler.GetValue("UtilityCompressDB.ToolTipCancel",Globals.GetInstance().Culture));
					toolTipMain.SetToolTip(this.cmdStart, ResourceHandler.GetValue("UtilityCompressDB.ToolTipStart",Globals.GetInstance().Culture));
				}
			}
			catch(Exception exception)
			{
				// The exception text goes to the log only; the user sees a fixed localized
				// message.
				Logger.GetInstance().Log("Error :" + exception.Message , "ToolTipUsage", "UICompressDB.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtilityCompressDB.ToolTip",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Initializes the form controls with the Settings values got from XML file.
		/// </summary>
		/// <returns>Integer value</returns>
		private int InitializeSettings()
		{
			// Must run after InitializeComponent1 because it restyles controls that method
			// creates; it replaces the fixed Arial fonts set there. Returns 0 on success and -1
			// after showing an error, and the constructor stops on any non-zero value.
			Logger.GetInstance().Log("Enter Function" , "InitializeSettings", "UICompressDB.cs");

			// Body controls take the "Content" font name, size and colour from the global tables;
			// the two buttons take "ContentNavBar". A missing key or an unconvertible size throws
			// and goes to the catch.
			try
			{
				// Initializing new chart date field
				lblNewestchartData.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(Single)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
				lblNewestchartData.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				// Initializing Data Pack Date field
				lblDataPackedDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(Single)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
				lblDataPackedDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				dtpDataPackDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(Single)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
				dtpDataPackDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				// Initializing Old chart date field
				lblOldestchartDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(Single)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
				lblOldestchartDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				// Initializing Old packed date field
				lblOldDataPackedData.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(Single)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
				lblOldDataPackedData.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				// Initializing progress bar field
				grpProgressBar.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(Single)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0))); 
				grpProgressBar.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				// Initializing Period details field
				grpPeriod.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(Single)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0))); 
				grpPeriod.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				
				// The three date boxes get the content font but keep their designer colours,
				// unlike the labels and groups above.
				txtNewestchartDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(Single)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
				txtOldestchartDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(Single)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
				txtOldPackedDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(Single)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
				
				// Content navigation bar
				this.cmdCancel.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(Single)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
				this.cmdCancel.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];

				this.cmdStart.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(Single)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular,GraphicsUnit.Point,((Byte)(0)));
				this.cmdStart.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				
				// All visible captions are looked up by key in the current culture, so switching
				// culture before building the form changes every caption.
				lblNewestchartData.Text 		= ResourceHandler.GetValue("UtilityCompressDB.NewestchartData",Globals.GetInstance().Culture);
				lblOldestchartDate.Text 		= ResourceHandler.GetValue("UtilityCompressDB.OldestchartDate",Globals.GetInstance().Culture);
				lblOldDataPackedData.Text 		= ResourceHandler.GetValue("UtilityCompressDB.OldDataPackedData",Globals.GetInstance().Culture);
				lblDataPackedDate.Text 			= ResourceHandler.GetValue("UtilityCompressDB.DataPackedDate",Globals.GetInstance().Culture);
				grpProgressBar.Text 			= ResourceHandler.GetValue("UtilityCompressDB.ProgressBar",Globals.GetInstance().Culture);
				grpPeriod.Text 					= ResourceHandler.GetValue("UtilityCompressDB.Period",Globals.GetInstance().Culture);
				cmdCancel.Text 					= ResourceHandler.GetValue("UtilityCompressDB.Cancel",Globals.GetInstance().Culture);
				cmdStart.Text 	= ResourceHandler.GetValue("UtilityCompressDB.Start",Globals.GetInstance().Culture);
				
				// Zero tells the constructor to go on and load the dates.
				return 0;
			}
			catch(Exception exception)
			{
				// On any failure the form keeps whatever fonts and texts were already set before
				// the failing line.
				Logger.GetInstance().Log("Error : " + exception.Message, "InitializeSettings", "UICompressDB.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtilityCompressDB.FailedInitialization",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -1;
			}
		}

		/// <summary>
		/// Retrieves the maximum and minimum values of compress data for the respective fields
		/// </summary>
		/// <returns>Integer value</returns>
		private int GetCompressDataInfo()
		{
			// Reads two result sets through the business object and fills m_arrdateTime and the
			// three read-only date boxes. Returns 0 on success, the business error code if a call
			// fails, or -1 when a set has no rows or an exception occurs; each failure shows its
			// own message box first.
			Logger.GetInstance().Log("Enter Function" , "GetCompressDataInfo", "UICompressDB.cs");

			SqlDataReader resReader = null;

			try
			{
				// The business call hands back an open reader through the ref parameter; a
				// non-zero code means no usable reader, so the method leaves before touching it.
				int iErrorCode = boUtilities.GetCompressionDetails(ref resReader);

				if (iErrorCode != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(iErrorCode,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					return iErrorCode;
				}
				
				// Read before the HasRows test so the array below can be sized from the column
				// count.
				int iFieldCount = resReader.FieldCount;

				// An empty result means there is nothing to show; the reader is closed and the
				// constructor stops because -1 is non-zero.
				if(!resReader.HasRows)
				{
					Logger.GetInstance().Log("Error : No Data Found in the Database","GetCompressDataInfo","UICompressDB.cs");
					MessageBox.Show(ResourceHandler.GetValue("UtilityCompressDB.NoDataFound",Globals.GetInstance().Culture));
					resReader.Close();
					return -1;
				}

				// One slot per column plus one extra, so with two columns (newest and oldest chart
				// date) the array has three slots and slot 2 is left for the pack date read next.
				m_arrdateTime  = new DateTime[iFieldCount + 1];

				// Every row overwrites the same slots, so when several rows come back the values
				// of the last row win.
				while(resReader.Read())
				{
					for(int i=0; i<iFieldCount; i++)
					{
						// NULL columns are skipped, leaving that slot at DateTime.MinValue; the
						// Year checks below turn that into an empty text box.
						if (!(resReader[i] == DBNull.Value))
						{
							m_arrdateTime[i] = Convert.ToDateTime(resReader[i]);
						}
					}
				}
				
               // Closed before the second query is opened, so only one reader from this method is
               // open at a time.
               resReader.Close();

               SqlDataReader resReader1 = null;
			   // Second result set: the date of the previous pack, fetched the same way through a
			   // ref reader.
			   int iSuccess = boUtilities.GetPackDate(ref resReader1);

               if (iSuccess != 0)
               {
                        MessageBox.Show(ErrorHandler.GetErrorMessage(iSuccess,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
                        return iSuccess;
               }
				
               // Same guard pattern as the first reader: error code first, then an empty-result
               // check.
               int iFieldCount1 = resReader1.FieldCount;

               if(!resReader1.HasRows)
               {
                        Logger.GetInstance().Log("Error : No Data Found in the Database","GetCompressDataInfo","UICompressDB.cs");
                        MessageBox.Show(ResourceHandler.GetValue("UtilityCompressDB.NoDataFound",Globals.GetInstance().Culture));
                        resReader1.Close();
                        return -1;
               }


			   // Assign the packed date
               while(resReader1.Read())
               {
					// Every non-null column of every row writes slot 2, so the last non-null value
					// read becomes the shown pack date.
					for(int i=0; i<iFieldCount1; i++)
					{
						if (!(resReader1[i] == DBNull.Value))
						{
							m_arrdateTime[2] = Convert.ToDateTime(resReader1[i]);
						}
					}
               }

               // Year 1 means the slot was never assigned (DateTime.MinValue), so the box is
               // cleared instead of showing that value. An empty newest-chart box later makes
               // Start refuse to run.
               if(m_arrdateTime[0].Year != 1) 
					txtNewestchartDate.Text 		= CommonFunctions.DateToString(m_arrdateTime[0]);
			   else
			   {
				txtNewestchartDate.Text = "";
			   }
               if(m_arrdateTime[1].Year != 1)
					txtOldestchartDate.Text 		= CommonFunctions.DateToString(m_arrdateTime[1]);
			   else
			   {
				txtOldestchartDate.Text = "";
			   }
				if(m_arrdateTime[2].Year != 1)
					txtOldPackedDate.Text 			= CommonFunctions.DateToString(m_arrdateTime[2]);
			   else
			   {
				txtOldPackedDate.Text = "";
			   }
				// Close is called on both readers again here; the finally block closes the first
				// reader once more on every exit.
				resReader.Close();
				resReader1.Close();
				return 0;
			}
			catch(Exception exc)
			{
				// Covers conversion failures too, for example a column value that
				// Convert.ToDateTime cannot turn into a date.
				Logger.GetInstance().Log("Error : "+exc.Message, "GetCompressDataInfo", "UICompressDB.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtilityCompreeDB.GetCompressInfoFailed",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -1;
			}
			finally
			{
				// Runs on every exit path, including the early returns, so the first reader is
				// closed even when the method leaves early.
				if(resReader != null)
					resReader.Close();
			}
		}
		#endregion
		#region Constructor
		/// <summary>
		/// Class constructor
		/// </summary>
		public UICompressDB()
		{	
			// Order matters: controls must exist before they are styled, and the business object
			// must exist before dates are loaded. Each step that returns non-zero has already
			// shown its own message, so the constructor just stops and leaves the form partly
			// filled.
			Logger.GetInstance().Log("Enter Function" , "UICompressDB", "UICompressDB.cs");
			try
			{
				// Builds every control and wires the button click handlers; later steps assume
				// these fields are no longer null.
				InitializeComponent1();

				// Must be set before GetCompressDataInfo, which calls it right away.
				boUtilities = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOUtilities();

				int iSuccess = InitializeSettings();

				if(iSuccess != 0)
					return;

				// Fills the three read-only date boxes; on failure m_strPackedDate is never
				// captured.
				iSuccess = GetCompressDataInfo();

				if(iSuccess != 0)
					return;

				// The picker text at this moment becomes the value that Cancel and a rejected
				// Start restore.
				m_strPackedDate = dtpDataPackDate.Text;

			}
			catch(Exception exception)
			{
				// Catches failures not handled inside the helpers, such as a missing icon file
				// when InitializeComponent1 builds the button images.
				Logger.GetInstance().Log("Error : " + exception.Message , "UICompressDB", "UICompressDB.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtilityCompreeDB.GetCompressInfoFailed",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region Dispose

		// <summary>
		// Dispose resources
		// </summary>
		// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Managed members are released only when disposing is true; the base Form then
			// releases its own controls and handle.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region InitializingComponents
		/// <summary>
		/// Required method for Designer support. Initializes all components at Runtime
		/// </summary>
		private void InitializeComponent1()
		{
			System.Resources.ResourceManager imgResourceManager = new System.Resources.ResourceManager(typeof(UICompressDB));
			// All controls are created first and then configured, so the cross-references between
			// parents and children below never point at null.
			this.panelCountryIdentifier = new System.Windows.Forms.Panel();
			this.panelContentNavBar = new System.Windows.Forms.Panel();
			this.cmdStart = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.pnlContent = new System.Windows.Forms.Panel();
			this.grpProgressBar = new System.Windows.Forms.GroupBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.grpPeriod = new System.Windows.Forms.GroupBox();
			this.dtpDataPackDate = new System.Windows.Forms.DateTimePicker();
			this.lblDataPackedDate = new System.Windows.Forms.Label();
			this.grpChartDate = new System.Windows.Forms.GroupBox();
			this.txtOldPackedDate = new System.Windows.Forms.TextBox();
			this.txtOldestchartDate = new System.Windows.Forms.TextBox();
			this.txtNewestchartDate = new System.Windows.Forms.TextBox();
			this.lblOldDataPackedData = new System.Windows.Forms.Label();
			this.lblOldestchartDate = new System.Windows.Forms.Label();
			this.lblNewestchartData = new System.Windows.Forms.Label();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.splitter1 = new System.Windows.Forms.Splitter();
			// Layout is suspended on every container and on the form while properties are set, and
			// resumed at the end, so layout runs once instead of after each change.
			this.panelContentNavBar.SuspendLayout();
			this.pnlContent.SuspendLayout();
			this.grpProgressBar.SuspendLayout();
			this.grpPeriod.SuspendLayout();
			this.grpChartDate.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelCountryIdentifier
			// 
			this.panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(254, 153, 0);
			this.panelCountryIdentifier.Name = "panelCountryIdentifier";
			this.panelCountryIdentifier.TabIndex = 34;
			// 
			// panelContentNavBar
			// 
			this.panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(51, 102, 153);
			// The two buttons live in the nav bar panel until AttachToContentPanel moves them into
			// the host's navigation panel.
			this.panelContentNavBar.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.cmdStart,
																							 this.cmdCancel});
			this.panelContentNavBar.Name = "panelContentNavBar";
			this.panelContentNavBar.TabIndex = 32;
			// 
			// cmdStart
			// 
			this.cmdStart.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdStart.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// The icon is loaded from the global icon folder; a missing or unreadable file makes
			// the Bitmap constructor throw, which ends construction in the constructor's catch.
			this.cmdStart.Image = new Bitmap(Globals.GetInstance().IconLocation+"OK.ico");

			this.cmdStart.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdStart.Location = new System.Drawing.Point(8, 10);
			this.cmdStart.Name = "cmdStart";
			this.cmdStart.Size = new System.Drawing.Size(68, 40);
			this.cmdStart.TabIndex = 6;
			this.cmdStart.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// Both buttons are wired here, so the handlers work whether the controls stay on this
			// form or are moved to the host panels.
			this.cmdStart.Click += new System.EventHandler(this.CmdStartClick);
			// 
			// cmdCancel
			// 
			this.cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdCancel.Image = new Bitmap(Globals.GetInstance().IconLocation+"cancel.ico");
			this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdCancel.Location = new System.Drawing.Point(80, 9);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(68, 40);
			this.cmdCancel.TabIndex = 5;
			this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdCancel.Click += new System.EventHandler(this.CmdCancelClick);
			// 
			// pnlContent
			// 
			this.pnlContent.AutoScroll = true;
			this.pnlContent.BackColor = System.Drawing.SystemColors.Control;
			// These four controls are the ones AttachToContentPanel later re-parents into the
			// host's content panel.
			this.pnlContent.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.grpProgressBar,
																					 this.grpPeriod,
																					 this.grpChartDate,
																					 this.splitter2});
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.TabIndex = 35;
			// 
			// grpProgressBar
			// 
			this.grpProgressBar.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.progressBar});
			this.grpProgressBar.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpProgressBar.Location = new System.Drawing.Point(25, 256);
			this.grpProgressBar.Name = "grpProgressBar";
			this.grpProgressBar.Size = new System.Drawing.Size(609, 79);
			this.grpProgressBar.TabIndex = 46;
			this.grpProgressBar.TabStop = false;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(97, 38);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(307, 19);
			this.progressBar.TabIndex = 45;
			// 
			// grpPeriod
			// 
			this.grpPeriod.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.dtpDataPackDate,
																					this.lblDataPackedDate});
			this.grpPeriod.Location = new System.Drawing.Point(22, 157);
			this.grpPeriod.Name = "grpPeriod";
			this.grpPeriod.Size = new System.Drawing.Size(611, 87);
			this.grpPeriod.TabIndex = 44;
			this.grpPeriod.TabStop = false;
			// 
			// dtpDataPackDate
			// 
			this.dtpDataPackDate.CustomFormat = "MMM,  yyyy";
			this.dtpDataPackDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtpDataPackDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpDataPackDate.Location = new System.Drawing.Point(255, 38);
			this.dtpDataPackDate.Name = "dtpDataPackDate";
			this.dtpDataPackDate.Size = new System.Drawing.Size(125, 22);
			this.dtpDataPackDate.TabIndex = 4;
			this.dtpDataPackDate.Leave += new System.EventHandler(this.DtpDataPackDateLeave);
			// 
			// lblDataPackedDate
			// 
			this.lblDataPackedDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDataPackedDate.Location = new System.Drawing.Point(27, 40);
			this.lblDataPackedDate.Name = "lblDataPackedDate";
			this.lblDataPackedDate.Size = new System.Drawing.Size(213, 16);
			this.lblDataPackedDate.TabIndex = 37;
			// 
			// grpChartDate
			// 
			this.grpChartDate.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.txtOldPackedDate,
																					   this.txtOldestchartDate,
																					   this.txtNewestchartDate,
																					   this.lblOldDataPackedData,
																					   this.lblOldestchartDate,
																					   this.lblNewestchartData});
			this.grpChartDate.Location = new System.Drawing.Point(22, 22);
			this.grpChartDate.Name = "grpChartDate";
			this.grpChartDate.Size = new System.Drawing.Size(609, 121);
			this.grpChartDate.TabIndex = 43;
			this.grpChartDate.TabStop = false;
			// 
			// txtOldPackedDate
			// 
			this.txtOldPackedDate.BackColor = System.Drawing.SystemColors.Window;
			this.txtOldPackedDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtOldPackedDate.Location = new System.Drawing.Point(255, 84);
			// The three date boxes are display-only; their text is set in code from m_arrdateTime.
			this.txtOldPackedDate.MaxLength = 11;
			this.txtOldPackedDate.Name = "txtOldPackedDate";
			this.txtOldPackedDate.ReadOnly = true;
			this.txtOldPackedDate.Size = new System.Drawing.Size(119, 22);
			this.txtOldPackedDate.TabIndex = 3;
			this.txtOldPackedDate.Text = "";
			// 
			// txtOldestchartDate
			// 
			this.txtOldestchartDate.BackColor = System.Drawing.SystemColors.Window;
			this.txtOldestchartDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtOldestchartDate.Location = new System.Drawing.Point(255, 54);
			this.txtOldestchartDate.MaxLength = 11;
			this.txtOldestchartDate.Name = "txtOldestchartDate";
			this.txtOldestchartDate.ReadOnly = true;
			this.txtOldestchartDate.Size = new System.Drawing.Size(119, 22);
			this.txtOldestchartDate.TabIndex = 2;
			this.txtOldestchartDate.Text = "";
			// 
			// txtNewestchartDate
			// 
			this.txtNewestchartDate.BackColor = System.Drawing.SystemColors.Window;
			this.txtNewestchartDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtNewestchartDate.Location = new System.Drawing.Point(255, 27);
			this.txtNewestchartDate.MaxLength = 11;
			this.txtNewestchartDate.Name = "txtNewestchartDate";
			this.txtNewestchartDate.ReadOnly = true;
			this.txtNewestchartDate.Size = new System.Drawing.Size(120, 22);
			this.txtNewestchartDate.TabIndex = 1;
			this.txtNewestchartDate.Text = "";
			// 
			// lblOldDataPackedData
			// 
			this.lblOldDataPackedData.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblOldDataPackedData.Location = new System.Drawing.Point(27, 85);
			this.lblOldDataPackedData.Name = "lblOldDataPackedData";
			this.lblOldDataPackedData.Size = new System.Drawing.Size(221, 16);
			this.lblOldDataPackedData.TabIndex = 5;
			// 
			// lblOldestchartDate
			// 
			this.lblOldestchartDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblOldestchartDate.Location = new System.Drawing.Point(27, 56);
			this.lblOldestchartDate.Name = "lblOldestchartDate";
			this.lblOldestchartDate.Size = new System.Drawing.Size(219, 16);
			this.lblOldestchartDate.TabIndex = 4;
			// 
			// lblNewestchartData
			// 
			this.lblNewestchartData.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNewestchartData.Location = new System.Drawing.Point(27, 28);
			this.lblNewestchartData.Name = "lblNewestchartData";
			this.lblNewestchartData.Size = new System.Drawing.Size(220, 16);
			this.lblNewestchartData.TabIndex = 3;
			// 
			// splitter2
			// 
			this.splitter2.Location = new System.Drawing.Point(0, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 600);
			this.splitter2.TabIndex = 42;
			this.splitter2.TabStop = false;
			// 
			// splitter1
			// 
			this.splitter1.AccessibleRole = System.Windows.Forms.AccessibleRole.Slider;
			this.splitter1.Location = new System.Drawing.Point(0, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 514);
			this.splitter1.TabIndex = 40;
			this.splitter1.TabStop = false;
			// 
			// UICompressDB
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(662, 514);
			// Form-level children; the form opens maximized at startup.
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.splitter1,
																		  this.pnlContent,
																		  this.panelContentNavBar,
																		  this.panelCountryIdentifier});
			this.Name = "UICompressDB";
			this.Text = "KISCAN";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			// Passing false resumes without forcing an immediate layout pass; layout happens when
			// the form is next shown or resized.
			this.panelContentNavBar.ResumeLayout(false);
			this.pnlContent.ResumeLayout(false);
			this.grpProgressBar.ResumeLayout(false);
			this.grpPeriod.ResumeLayout(false);
			this.grpChartDate.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Other methods

		/// <summary>
		/// method which is called in NavBar form
		/// when the parameter is passed from the	
		/// UIManage.cs form.
		/// </summary>
		/// <param name="objRetVal"></param>
		/// <returns>Object</returns>
		public Object ReceiveCallback(Object objRetVal)
		{	
			// Registered as the main window's callback listener in AttachToContentPanel; it
			// returns null whatever is passed in.
			return null;
		}

		/// <summary>
		/// Registered as the main window's result listener in AttachToContentPanel; it returns true
		/// whatever is passed in.
		/// </summary>
		public Object ResultedCallback(Object objRetVal)
		{	
			return true;
		}
		/// <summary>
		/// Static, so one flag is shared by every instance of this form. Start sets it to true and
		/// each path out of Start sets it back to false; Cancel also clears it.
		/// </summary>
		public static bool bCompressDBRunning=false;
		/// <summary>
		/// Attaches the control to the rightPanel
		/// </summary>
		/// <param name="inAppWindow"></param>
		/// <param name="inPanelContent"></param>
		/// <param name="inPanelContentNavigation"></param>
		/// <param name="inPanelCountryIdentifier"></param>
		public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			// Sets the global help topic from the "UMD" entry before the form becomes the active
			// content.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["UMD"]);
			// Replaces whatever listeners the main window had, so later callbacks from the main
			// window reach this form's two callback methods.
			inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);  
			inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);

			// The country panel is emptied and left empty; this form puts nothing into it.
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();

			// Adding a control to another container removes it from its current parent in Windows
			// Forms, so the groups move out of pnlContent into the host panel rather than being
			// copied.
			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(this.grpProgressBar);
			inPanelContent.Controls.Add(this.grpPeriod);
			inPanelContent.Controls.Add(this.grpChartDate);
			inPanelContent.Controls.Add(this.splitter2);
			inPanelContent.ResumeLayout();

			// The buttons likewise move into the host navigation panel and keep the click handlers
			// wired earlier.
			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			inPanelContentNavigation.Controls.Add(this.cmdStart);
			inPanelContentNavigation.Controls.Add(this.cmdCancel);
			inPanelContentNavigation.ResumeLayout();

			// Tooltips are attached here, after the buttons are in their final panel.
			ToolTipUsage();
		}

		#endregion

		#region Methods

		/// <summary>
		/// This method executes the compress db business layer function
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdStartClick(object sender, System.EventArgs e)
		{
			// The flag is raised before any check, so every return below clears it again.
			bCompressDBRunning=true;
			// An empty newest-chart box means GetCompressDataInfo found no newest date, so there
			// is nothing to measure the pack month against.
			if(txtNewestchartDate.Text == null || txtNewestchartDate.Text.Trim().Length == 0)
			{
				MessageBox.Show(ResourceHandler.GetValue("UtilityCompressDB.NoDataToPack",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				bCompressDBRunning = false;
				return;
			}
			else
			{
				Logger.GetInstance().Log("Newest chart date = "+ txtNewestchartDate.Text,"CmdStartClick","UICompressDB");
			}

			try
			{
				Logger.GetInstance().Log("Enter Function" , "CmdStartClick", "UICompressDB.cs");
				
				progressBar.Value = 0;
				// The picker may hold any day of the month; only its year and month are used
				// below.
				DateTime dtDataPackedDate = Convert.ToDateTime(dtpDataPackDate.Value);
				DateTime dtNewestchartDate = CommonFunctions.StringToDate(txtNewestchartDate.Text);
			
				// Last day of the selected pack month
				DateTime curDate = new DateTime(dtDataPackedDate.Year,dtDataPackedDate.Month,(DateTime.DaysInMonth(dtDataPackedDate.Year,dtDataPackedDate.Month)));
				// The cutoff is the last day of the chosen month, with DaysInMonth covering 28,
				// 29, 30 or 31 days. For example, any day picked in April gives April 30; if the
				// newest chart date is 180 days later, iDays is 180.
				TimeSpan ts = dtNewestchartDate.Subtract(curDate);
				// TotalDays is rounded to the nearest whole number, so a time-of-day part in
				// either date can shift the count by one day.
				int iDays = Convert.ToInt32(ts.TotalDays);

				int iStorageMonth = 0;

				// Get the minimum storage period in months
				int iErrorCode1 = boUtilities.GetStorageMonth(ref iStorageMonth);

				// The storage period in months comes from the business layer; if it cannot be
				// read, no comparison is made and the run stops.
				if (iErrorCode1 != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(iErrorCode1,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					bCompressDBRunning = false;
					return;
				}
				
				// Check whether Packed date is at least the storage period earlier than newest-chart date
				if(iDays < (iStorageMonth*30))
				{
					// The check counts each month as 30 days: with a 3-month storage period the
					// limit is 90 days, so 180 days passes; with 7 months the limit is 210 and 180
					// fails. A failure restores the picker to its constructor value.
					Logger.GetInstance().Log("Error : Pack Date Should be atleast three months earlier than Newest Chart Date","CmdStartClick","UICompressDB.cs");
					MessageBox.Show(ResourceHandler.GetValue("UtilityCompressDB.PackDateError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					dtpDataPackDate.Text = m_strPackedDate;
					bCompressDBRunning = false;
					return ;	
				}
					
				// Display Confirmation Message
				DialogResult dlgPack = MessageBox.Show(ResourceHandler.GetValue("UtilityCompressDB.Confirmation",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);

				// Anything but Yes leaves the database untouched and just clears the running flag.
				if (dlgPack == DialogResult.Yes)
				{
					this.Cursor = Cursors.WaitCursor;
					// Ten steps of one each: two steps before compression, four between
					// compression and the log update, and four after, so a full run ends at
					// exactly 10.
					progressBar.Minimum   = 0 ; 
					progressBar.Maximum   = 10 ; 
					progressBar.Value     = 0;
					progressBar.Step      = 1;

					// Loop bounds: 1 to below 3 gives 2 steps, 3 to below 7 gives 4 steps, and 7
					// up to and including 10 gives 4 steps.
					int iInitializing1=1;
					int iInitializing2=3;
					int iCompressDb=7;
					
					int iIncrement=10;
					int iDelay=1000;

					// Each step sleeps 1000 ms on the calling thread, so a full run spends about
					// ten seconds in these pauses in addition to the business calls, and the bar
					// moves on this fixed timer.
					for(int i=iInitializing1; i<iInitializing2; i++)
					{
						progressBar.PerformStep();
						Thread.Sleep(iDelay); 
					}

					// Compress the database up to the pack date
					int iErrorCode = boUtilities.CompressDB(curDate);

					// A failed compression resets the bar and stops before the activity log is
					// updated.
					if (iErrorCode != 0)
					{
						MessageBox.Show(ErrorHandler.GetErrorMessage(iErrorCode,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						progressBar.Value = 0;
						bCompressDBRunning = false;
						return;
					}
					// Second block moves the bar from 2 to 6 once compression has returned
					// success.
					for(int i=iInitializing2; i<iCompressDb; i++)
					{
						progressBar.PerformStep();
						Thread.Sleep(iDelay);
					}

					// Update Activity Log
					int iSuccessQuery = boUtilities.UpdateActivityLog();

					// The activity log is updated only after compression has succeeded.
					if (iSuccessQuery != 0)
					{
						MessageBox.Show(ErrorHandler.GetErrorMessage(iSuccessQuery,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						progressBar.Value = 0;
						bCompressDBRunning = false;
						return;
					}
					
					// The inclusive bound lets this last block bring the bar from 6 to 10.
					for(int i=iCompressDb; i<=iIncrement; i++)
					{
						progressBar.PerformStep();
						Thread.Sleep(iDelay);
					}
						
					Logger.GetInstance().Log("Data compressed successfully" , "CmdStartClick", "UICompressDB.cs");
					// Cursor goes back to normal before the success message so the dialog is shown
					// with the default pointer.
					this.Cursor = Cursors.Default;

					MessageBox.Show(ResourceHandler.GetValue("UtilityCompressDB.SucessDataPack",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					 // Bar and flag are reset after the user closes the success message.
					 progressBar.Value = 0;
					 bCompressDBRunning = false;
				}
				else
				{
					bCompressDBRunning = false;
					return;
				}
			}
			catch(Exception exception)
			{
				// Any exception, including a picker or newest-chart text that cannot be converted
				// to a date, clears the flag and the wait cursor before the generic error is
				// shown.
				bCompressDBRunning = false;
				this.Cursor = Cursors.Default;
				Logger.GetInstance().Log("Error : " + exception.Message,"CmdStartClick", "UICompressDB.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtilityCompressDB.CompressionError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// This method resets the compress db form
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdCancelClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Enter Function" , "CmdCancelClick", "UICompressDB.cs");
				// Cancel only resets the screen state; it does not call the business layer.
				progressBar.Value	= 0;
				// Restores the picker text captured at construction, the same value a rejected
				// Start puts back.
				dtpDataPackDate.Text = m_strPackedDate;
				bCompressDBRunning = false;

			}
			catch(Exception exception)
			{
				Logger.GetInstance().Log("Error : " + exception.Message, "CmdCancelClick", "UICompressDB.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtilityCompressDB.CancelError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void DtpDataPackDateLeave(object sender, System.EventArgs e)
		{
		}

		#endregion	
	}
}
