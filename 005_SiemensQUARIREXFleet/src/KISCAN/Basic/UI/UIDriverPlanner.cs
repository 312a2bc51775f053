/*
 * Shows a month calendar of one driver's recorded events for a chosen site, with the month taken
 * from session state or picked in a date dialog. The constructor builds the controls and places
 * them on three panels owned by the caller. On every redraw, the picture box's Paint handler
 * reloads the month's events, lays the dates out in a 7-by-6 grid and draws up to three events per
 * day. The combo, month and mouse handlers only update the shared site code, driver code, selected
 * date and session entries, then invalidate the picture box. The mouse handlers reuse the cell
 * rectangles and date grid left in fields by the last paint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI                                                                       
{
	/// <summary>
	/// None of the controls built in the constructor are added to this form itself; they are
	/// parented to the caller's panels, and this instance only keeps their event handlers and
	/// shared state.
	/// </summary>
	public class UIDriverPlanner: System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_lblEvaluationMonth;
		private System.Windows.Forms.Label m_lblDriver;
		private System.Windows.Forms.Label m_lblSite;
		private System.Windows.Forms.Label m_lblDriverName;
		private System.Windows.Forms.Label m_lblMonth;
		private System.Windows.Forms.Button m_cmdEvaluationMonth;
		private System.Windows.Forms.Button m_cmdShowEvents;
		private System.Windows.Forms.TextBox m_txtEvaluationMonth;
		private System.Windows.Forms.ComboBox m_cboDriver;
		private System.Windows.Forms.ComboBox m_cboSiteList;
		private System.Windows.Forms.PictureBox m_picBox;
		/// <summary>
		/// Filled by DBGlobals through ref parameters and later passed back to it, so a combo
		/// selection can be mapped to a site or driver code.
		/// </summary>
		private DataSet m_dsSiteList = new DataSet();
		private DataSet m_dsDriverList = new DataSet();
		/// <summary>
		/// Code of the site currently selected; Paint and the site handler pass it to the business
		/// layer, and an empty value makes Paint skip the event query.
		/// </summary>
		private string m_strSiteCode;
		private string m_strDriverCode;
		/// <summary>
		/// Date highlighted in the grid; it also decides which month FillDates lays out, since the
		/// grid is built around its month.
		/// </summary>
		private DateTime m_dtSelected = DateTime.Now;
		/// <summary>
		/// Indexed [column, row], with column 0 as Sunday and six rows of weeks; rebuilt by
		/// FillDates on every paint and read by the mouse handlers with the same indexes as rects.
		/// </summary>
		private DateTime[,] arrdtDates;
		/// <summary>
		/// Header cells for the weekday names, filled by CreateGrid as a side effect of building
		/// the day cells.
		/// </summary>
		private Rectangle[] rectDays;
		private Rectangle[,] rects;
		/// <summary>
		/// The pen, brushes, colours and string formats below are recreated by CreateGraphicObjects
		/// at the start of every paint.
		/// </summary>
		private Pen penGrid;
		private Color ActiveDarker;
		private Color InActiveDarker;
		private SolidBrush brushHeader;
		private SolidBrush brushActive;
		private SolidBrush brushInactive;
		private SolidBrush brushActiveDarker;
		private SolidBrush brushInactiveDarker;
		private SolidBrush brushSelectedDay;
		private SolidBrush brushSelectedDayFont;
		private SolidBrush brushNonselectedDayFont;
		private SolidBrush brushBoldedDateFont;
		private StringFormat sformat;
		private StringFormat sformatHeader;
		private SolidBrush brushActivity;
		private string m_strToolTipText;
		/// <summary>
		/// Invariant day names, used only to turn a DayOfWeek into a column index through
		/// Array.IndexOf, so this order makes Sunday column 0.
		/// </summary>
		private string[] strDays = new string[7]{DayOfWeek.Sunday.ToString(), 
												DayOfWeek.Monday.ToString(),
												DayOfWeek.Tuesday.ToString(),
												DayOfWeek.Wednesday.ToString(),
												DayOfWeek.Thursday.ToString(),
												DayOfWeek.Friday.ToString(),
												DayOfWeek.Saturday.ToString()};
		/// <summary>
		/// Localised header texts in the same Sunday-first order as strDays, so index i labels
		/// column i.
		/// </summary>
		private string[] strAbbrDays = new string[7]{ResourceHandler.GetValue("DriverPlanner.Sunday", Globals.GetInstance().Culture),
												 ResourceHandler.GetValue("DriverPlanner.Monday", Globals.GetInstance().Culture),
												 ResourceHandler.GetValue("DriverPlanner.Tuesday", Globals.GetInstance().Culture),
												 ResourceHandler.GetValue("DriverPlanner.Wednesday", Globals.GetInstance().Culture),
												 ResourceHandler.GetValue("DriverPlanner.Thursday", Globals.GetInstance().Culture),
												 ResourceHandler.GetValue("DriverPlanner.Friday", Globals.GetInstance().Culture),
												 ResourceHandler.GetValue("DriverPlanner.Saturday", Globals.GetInstance().Culture)};
		private System.Windows.Forms.ToolTip tltpEvent;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// One byte per weekday column, read by Paint for indexes 0 to 6; a value of 0 draws that
		/// column darker. The initial zero bytes make every column look non-working until a site
		/// selection replaces the array.
		/// </summary>
		private byte[] m_bWorkingDay = new Byte[8];
		/// <summary>
		/// Event rows loaded by the last paint; Paint replaces the view and MouseMove reads it to
		/// build tooltips.
		/// </summary>
		private DataView m_dvView;
		/// <summary>
		/// Last mouse position in the picture box, stored by MouseMove because DoubleClick's
		/// arguments carry no coordinates.
		/// </summary>
		private int m_iX = 0;
		private int m_iY = 0;
		private bool m_bShowTooltip = true;
		private System.Windows.Forms.ToolTip toolTipDAS = new System.Windows.Forms.ToolTip();

		#region Default fields
		private Color p_BackgroundColor = Color.LightSteelBlue;
		private Color p_GridColor = Color.Black;
		private Color p_HeaderColor = Color.FromArgb(174,195,215);
		private Color p_BoldedDateFontColor = Color.Red;
		private Color p_ActiveMonthColor = Color.White;
		private Color p_InactiveMonthColor = Color.Silver;
		private Color p_SelectedDayColor = Color.FromArgb(174,195,215);
		private Color p_SelectedDayFontColor = Color.White;
		private Color p_NonselectedDayFontColor = Color.Black;

		/// <summary>
		/// Single font used for weekday headers, day numbers and event text.
		/// </summary>
		private Font p_NoApptFont = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular);
		#endregion

		/// <summary>
		/// The panels are passed by ref, but only their Controls collections are used. The
		/// evaluation month must be known before the grid date is derived from it near the end.
		/// </summary>
		public UIDriverPlanner(MainWindow inAppWindow, ref Panel inpnlContent, ref Panel inpnlContentNavBar, ref Panel inpnlCountryIdentifier)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			// Initialize Driver Planner controls
			//
			m_lblEvaluationMonth = new Label();
			m_lblDriver = new Label();
			m_lblSite = new Label();
			m_lblDriverName = new Label();
			m_lblMonth = new Label();
			m_cmdEvaluationMonth = new Button();
			m_cmdShowEvents = new Button();
			m_txtEvaluationMonth = new TextBox();
			m_cboDriver = new ComboBox();
			m_cboSiteList = new ComboBox();
			m_picBox = new PictureBox();
			// 
			// m_lblEvaluationMonth
			// 
			m_lblEvaluationMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			m_lblEvaluationMonth.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			m_lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
			m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
			m_lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
			m_lblEvaluationMonth.Text = ResourceHandler.GetValue("DriverReport.EvaluationMonth", Globals.GetInstance().Culture);
			m_lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_txtEvaluationMonth
			// 
			m_txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
			m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
			m_txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
			m_txtEvaluationMonth.TabIndex = 0;
			m_txtEvaluationMonth.Text = Globals.GetInstance().EvaluationMonth;
			m_txtEvaluationMonth.ReadOnly = true;
			m_txtEvaluationMonth.BackColor = System.Drawing.SystemColors.Window;
			// A non-blank session month wins; otherwise the text becomes the current month's name,
			// a comma and the four-digit year.
			if(Globals.GetInstance().SessionInfo["EvaluationMonth"] != null && Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString().Trim().Length > 0)
			{
				m_txtEvaluationMonth.Text = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);
			}
			else
			{
				m_txtEvaluationMonth.Text = CommonFunctions.GetMonthName(DateTime.Now.Month) + "," + DateTime.Now.Year;
			}
			m_txtEvaluationMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			m_txtEvaluationMonth.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			// These handlers are attached only after the initial Text assignments, so TextChanged
			// does not run for them. The box is read-only, so any key press goes to the month
			// dialog instead of editing.
			m_txtEvaluationMonth.KeyDown +=new KeyEventHandler(OnEditEvaluationMonth);
			m_txtEvaluationMonth.TextChanged+=new EventHandler(m_txtEvaluationMonth_TextChanged);
			// 
			// m_cmdEvaluationMonth
			// 
			Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluationMonth.Text;
			m_cmdEvaluationMonth.BackColor = System.Drawing.SystemColors.Control;
			m_cmdEvaluationMonth.Image = new Bitmap(Globals.GetInstance().IconLocation+"Change Month.JPG");
			m_cmdEvaluationMonth.Location = new System.Drawing.Point(222, 10);
			m_cmdEvaluationMonth.Name = "m_cmdEvaluationMonth";
			m_cmdEvaluationMonth.Size = new System.Drawing.Size(24, 23);
			m_cmdEvaluationMonth.TabIndex = 1;
			m_cmdEvaluationMonth.Click += new System.EventHandler(m_cmdEvaluationMonth_Click);
			m_cmdEvaluationMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			m_cmdEvaluationMonth.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			// 
			// m_lblDriver
			// 
			m_lblDriver.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			m_lblDriver.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"]; 
			m_lblDriver.Location = new System.Drawing.Point(247, 13);
			m_lblDriver.Name = "m_lblDriver";
			m_lblDriver.Size = new System.Drawing.Size(78, 17);
			m_lblDriver.Text = ResourceHandler.GetValue("TcoDO.Driver", Globals.GetInstance().Culture);
			m_lblDriver.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_cboDriver
			// 
			m_cboDriver.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			m_cboDriver.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			m_cboDriver.ItemHeight = 16;
			m_cboDriver.Location = new System.Drawing.Point(325, 11);
			m_cboDriver.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cboDriver.Name = "m_cboDriver";
			m_cboDriver.Size = new System.Drawing.Size(127, 24);
			m_cboDriver.TabIndex = 2;
			m_cboDriver.SelectedIndexChanged+=new EventHandler(m_cboDriver_SelectedIndexChanged);
			// 
			// m_lblSite
			// 
			m_lblSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			m_lblSite.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"]; 
			m_lblSite.Location = new System.Drawing.Point(407, 13);
			m_lblSite.Name = "m_lblSite";
			m_lblSite.Size = new System.Drawing.Size(115, 17);
			m_lblSite.Text = ResourceHandler.GetValue("DriverList.Site", Globals.GetInstance().Culture);
			m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_cboSiteList
			// 
			m_cboSiteList.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			m_cboSiteList.ForeColor = (Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			m_cboSiteList.Location = new System.Drawing.Point(522, 10);
			m_cboSiteList.Name = "m_cboSiteList";
			m_cboSiteList.Size = new System.Drawing.Size(132, 24);
			m_cboSiteList.TabIndex = 3;
			m_cboSiteList.DropDownStyle = ComboBoxStyle.DropDownList;
			// The handler is attached before the combo is filled below, so if filling sets a
			// selection, the driver combo and the working days load through it.
			m_cboSiteList.SelectedIndexChanged+=new EventHandler(m_cboSite_SelectedIndexChanged);
			// 
			// m_cmdShowEvents
			// 
			m_cboSiteList.DropDownStyle = ComboBoxStyle.DropDownList;
			// FillSiteCombo fills the combo and the dataset and returns a site code; a null
			// dataset or code shows a coded error message, but construction still continues.
			m_strSiteCode = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals.FillSiteCombo(m_cboSiteList, ref m_dsSiteList);
			if (m_dsSiteList == null || m_strSiteCode == null) 
			{
				MessageBox.Show(ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			m_cmdShowEvents.BackColor = System.Drawing.SystemColors.ActiveBorder;
			m_cmdShowEvents.Location = new System.Drawing.Point(12, 7);
			m_cmdShowEvents.Name = "m_cmdShowEvents";
			m_cmdShowEvents.Size = new System.Drawing.Size(70, 40);
			m_cmdShowEvents.TabIndex = 4;
			m_cmdShowEvents.Text = ResourceHandler.GetValue("DriverPlanner.ShowEvents", Globals.GetInstance().Culture);
			m_cmdShowEvents.Click += new System.EventHandler(m_cmdShowEvents_Click);
			m_cmdShowEvents.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			m_cmdShowEvents.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			// 
			// m_lblDriverName
			// 
			m_lblDriverName.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			m_lblDriverName.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			m_lblDriverName.Location = new System.Drawing.Point(0, 2);
			m_lblDriverName.Name = "m_lblDriverName";
			m_lblDriverName.Size = new System.Drawing.Size(495, 23);
			m_lblDriverName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// Copied once here; afterwards only the site and driver handlers update the driver
			// name heading.
			m_lblDriverName.Text = m_cboDriver.Text;
			// 
			// m_lblMonth
			// 
			m_lblMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			m_lblMonth.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
			m_lblMonth.Location = new System.Drawing.Point(500, 2);
			m_lblMonth.Name = "m_lblMonth";
			m_lblMonth.Size = new System.Drawing.Size(140, 23);
			m_lblMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			m_lblMonth.Text = m_txtEvaluationMonth.Text;
			// 
			// m_picBox
			// 
			m_picBox.Location = new System.Drawing.Point(0, 25);
			m_picBox.Name = "m_picBox";
			m_picBox.Size = new System.Drawing.Size(640, 360);
			m_picBox.Paint +=new PaintEventHandler(m_picBox_Paint);
			m_picBox.MouseDown +=new MouseEventHandler(m_picBox_MouseDown);
			m_picBox.DoubleClick +=new EventHandler(m_picBox_DoubleClick);
			m_picBox.MouseMove +=new MouseEventHandler(m_picBox_MouseMove);

			inpnlCountryIdentifier.Controls.AddRange(new Control[]{
																	  m_lblEvaluationMonth,
																	  m_txtEvaluationMonth,
																	  m_cmdEvaluationMonth,
																	  m_lblDriver,
																	  m_cboDriver,
																	  m_lblSite,
																	  m_cboSiteList
																  });

			inpnlContentNavBar.Controls.Add(m_cmdShowEvents);

			// The calendar area gets the two headings and the picture box on which all drawing
			// happens.
			inpnlContent.Controls.AddRange(new Control[]
										  {
											  m_lblDriverName,
											   m_lblMonth,
											   m_picBox});

			this.AutoScale = true;
			// The picture box and headings scale against an 800x600 layout. A 1024x768 screen
			// gives 1.28 in both directions, so the 640x360 box becomes about 819x460 and its
			// location moves too; CreateGrid then sizes the cells from the scaled box.
			float xRatio = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
			float yRatio = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
			m_picBox.Scale(xRatio/800, yRatio/600); 
			m_lblDriverName.Scale(xRatio/800, yRatio/600);
			m_lblMonth.Scale(xRatio/800, yRatio/600);
			// Starts the highlighted date from the month text, so the first paint shows the
			// evaluation month.
			m_dtSelected = CommonFunctions.MonthYearToDate(m_txtEvaluationMonth.Text);

			// Calendar tooltips start empty; MouseMove later sets the event names of the hovered
			// day.
			tltpEvent.SetToolTip(this.m_picBox,"");

			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["DRVPL"]);

			// The "Hint" setting controls only the button tooltip set below; the calendar tooltips
			// are updated regardless.
			m_bShowTooltip = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
			if (m_bShowTooltip)
			{
				SetToolTip();
			}

		}

		/// <summary>
		/// Any failure while setting the tooltip is logged and reported to the user instead of
		/// being thrown.
		/// </summary>
		private void SetToolTip()
		{
			try
			{
				toolTipDAS.SetToolTip(m_cmdShowEvents, ResourceHandler.GetValue("DriverPlanner.ToolTipShowEvent", Globals.GetInstance().Culture));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

				Logger.GetInstance().Log("Error : " + ex.Message, "SetToolTip", "UIDriverPlanner");
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(300,295);
			this.Text = "UIDriverPlanner";
			this.tltpEvent = new System.Windows.Forms.ToolTip(this.components);
		}
		#region attributes

		#endregion

		#region "cboSite_SelectedIndexChanged"
		/// <summary>
		/// The order matters: the site code is read first, then the driver combo is refilled for
		/// that site (returning the first driver code), then the working days are loaded.
		/// Convert.ToInt32 throws on a non-numeric code, and that case ends in the log-and-message
		/// branch below.
		/// </summary>
		private void m_cboSite_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				m_strSiteCode = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals.GetSelectedSiteCode(m_cboSiteList, m_dsSiteList);
				m_strDriverCode = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals.FillDriverCombo(m_cboDriver, m_strSiteCode, ref m_dsDriverList);
				// The new array replaces the default; Paint indexes it from 0 to 6, so it needs at
				// least seven entries.
				m_bWorkingDay = new BusinessLayer.BODriverPlanner().GetSiteWorkingDays(Convert.ToInt32(m_strSiteCode));
				m_lblDriverName.Text = m_cboDriver.Text; 
				m_picBox.Invalidate();
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "m_cboSite_SelectedIndexChanged", "UIDriverPlanner");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region "cboDriver_SelectedIndexChanged"
		/// <summary>
		/// Updates the heading and the driver code, stores the code in the shared session under
		/// "Driver", and repaints so the events for that driver are queried.
		/// </summary>
		private void m_cboDriver_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				m_lblDriverName.Text = m_cboDriver.Text;
				m_strDriverCode = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals.GetSelectedDriverCode(m_cboDriver, m_dsDriverList);
				Globals.GetInstance().SessionInfo["Driver"] = m_strDriverCode;
				m_picBox.Invalidate();
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "m_cboDriver_SelectedIndexChanged", "UIDriverPlanner");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region "cmdShowEvents_Click"
		/// <summary>
		/// Opens the event list for the whole evaluation month of the selected driver and repaints
		/// afterwards so the calendar re-reads events.
		/// </summary>
		private void m_cmdShowEvents_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_strDriverCode = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals.GetSelectedDriverCode(m_cboDriver, m_dsDriverList);
				// An empty code means no driver is chosen and only shows a hint message.
				if(m_strDriverCode != "")
				{
					Globals.GetInstance().SessionInfo["Driver"] = m_strDriverCode;
					DateTime dtDate = CommonFunctions.MonthYearToDate(m_txtEvaluationMonth.Text);
					string strStartDate = CommonFunctions.DateToString(dtDate);
					int intDays = DateTime.DaysInMonth(dtDate.Year, dtDate.Month);
					// The end date is the month's last day from DaysInMonth; February in a leap
					// year gives day 29.
					string strEndDate = CommonFunctions.DateToString(new DateTime(dtDate.Year, dtDate.Month, intDays));
					UIShowPlannerEvents ObjShowPlannerEvents = new UIShowPlannerEvents(strStartDate, strEndDate);
					// The dialog is modal, so the invalidate below runs only after it closes.
					ObjShowPlannerEvents.ShowDialog();
					m_picBox.Invalidate();
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.SelectDriver", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "m_cmdShowEvents_Click", "UIDriverPlanner");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region "cmdEvaluationMonth_Click"
		private void m_cmdEvaluationMonth_Click(object sender, System.EventArgs e)
		{
			ChangeEvaluationMonth();
		}
		#endregion

		#region "OnEditEvaluationMonth"
		/// <summary>
		/// Fires for every key, including navigation keys, since the read-only box is only a
		/// trigger for the dialog.
		/// </summary>
		private void OnEditEvaluationMonth(object sender, KeyEventArgs e)
		{
			ChangeEvaluationMonth();
		}
		#endregion

		#region ChangeEvaluationMonth
		/// <summary>
		/// Shared by the button and the key handler. Setting the text raises TextChanged when the
		/// value differs, which refreshes the driver combo and the selected date and repaints; this
		/// method then also updates the month heading, which TextChanged does not touch.
		/// </summary>
		private void ChangeEvaluationMonth()
		{
			try
			{
				DateDialog ObjShowDate = new DateDialog();
				// Presets the modal dialog to the month currently shown.
				ObjShowDate.SetMonth(m_txtEvaluationMonth.Text, 1);
				ObjShowDate.ShowDialog();
				// The month name comes from a resource keyed by "EvaluationMonth." plus the
				// dialog's month string, so the text matches the format MonthYearToDate parses
				// elsewhere.
				m_txtEvaluationMonth.Text = ResourceHandler.GetValue("EvaluationMonth." + ObjShowDate.GetMonthString(), Globals.GetInstance().Culture) + "," + ObjShowDate.GetYearString();
				ObjShowDate.Dispose();
				Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluationMonth.Text;
				m_lblMonth.Text = m_txtEvaluationMonth.Text;
				m_dtSelected = CommonFunctions.MonthYearToDate(m_txtEvaluationMonth.Text);
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "ChangeEvaluationMonth", "UIDriverPlanner");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}	
		}
		#endregion

		#region m_picBox_Paint
		/// <summary>
		/// Reloads the month's events and redraws the whole calendar on each paint, leaving rects,
		/// arrdtDates and m_dvView in fields for the mouse handlers. Any exception is logged and
		/// shown as a message box.
		/// </summary>
		private void m_picBox_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				// Releases the previous view before GetCalendarEvents replaces it through its ref
				// parameter.
				if (m_dvView != null && m_dvView.Count != 0)
				{
					m_dvView.Dispose();
				}
				// The query range comes from the month text, while the grid comes from
				// m_dtSelected; the handlers keep both on the same month.
				DateTime dtDate = CommonFunctions.MonthYearToDate(m_txtEvaluationMonth.Text);
				string strStartDate = CommonFunctions.DateToString(dtDate);
				string strEndDate = CommonFunctions.DateToString(new DateTime(dtDate.Year, dtDate.Month, DateTime.DaysInMonth(dtDate.Year, dtDate.Month)));

				int intDrvPlannerCnt = 0;
				if (m_strSiteCode != "")
				{
					intDrvPlannerCnt = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BODriverPlanner().GetCalendarEvents(m_strDriverCode, m_strSiteCode, strStartDate, strEndDate, ref m_dvView);
				}

				string strSiteSetting;
				int R = 0;
				int G = 0;
				int B = 0;
				// Each colour setting is "R,G,B" text; "255,128,0" gives
				// Color.FromArgb(255,128,0). Fewer than three parts, non-numeric parts or values
				// outside 0 to 255 throw, which ends the paint in the catch branch.
				strSiteSetting = Globals.GetInstance().Settings["AbbrForDriving"].ToString();
				string[] strSetArr = strSiteSetting.Split(',');
				R = Convert.ToInt32(strSetArr[0]);
				G = Convert.ToInt32(strSetArr[1]);
				B = Convert.ToInt32(strSetArr[2]);
				Color clrDriving = Color.FromArgb(R,G,B);

				strSiteSetting = Globals.GetInstance().Settings["AddrForActiveTime"].ToString();
				strSetArr = strSiteSetting.Split(',');
				R = Convert.ToInt32(strSetArr[0]);
				G = Convert.ToInt32(strSetArr[1]);
				B = Convert.ToInt32(strSetArr[2]);
				Color clrWorking = Color.FromArgb(R,G,B);
				strSiteSetting = Globals.GetInstance().Settings["AbbrForRestingTime"].ToString();
				strSetArr = strSiteSetting.Split(',');
				R = Convert.ToInt32(strSetArr[0]);
				G = Convert.ToInt32(strSetArr[1]);
				B = Convert.ToInt32(strSetArr[2]);
				Color clrRest = Color.FromArgb(R,G,B);
				// Sickness and statutory events use fixed colours, not settings.
				Color clrSickness = Color.Purple;
				Color clrStatutory = Color.Blue;

				bool bFlag, setFlag;
				bFlag = false;
				setFlag = false;

				// FillDates has to run before the drawing loops read arrdtDates. CreateGrid also
				// fills rectDays, which the header loop needs.
				FillDates(m_dtSelected);
				CreateGraphicObjects();
				Rectangle rect = e.ClipRectangle;
				rect.Y +=20;
				rect.Height -= 20;

				Graphics graphic = e.Graphics;
				// Stored in the field so mouse hit-tests use the same cell layout as this paint.
				rects = CreateGrid(m_picBox.Width, m_picBox.Height);
				// Header row: a shaded cell with a 2-pixel border and the localised day
				// abbreviation for each of the seven columns.
				for (int i=0; i<7; i++)
				{
					graphic.FillRectangle(brushHeader, rectDays[i]);
					graphic.DrawRectangle(new Pen(Color.Black,2), rectDays[i]);
					graphic.DrawString(strAbbrDays[i], p_NoApptFont, Brushes.Black, rectDays[i], sformatHeader);
				}
				int cnt = 0;
				// j is the week row and i the weekday column, matching the [column, row] indexing
				// of rects and arrdtDates.
				for (int j=0; j<6; j++)
				{
					for (int i = 0; i < 7; i++)
					{
						// Resets the per-cell event counter that picks the slot for each event.
						cnt = 0;
						RectangleF actRect;
						graphic.DrawRectangle(penGrid, rects[i, j]);
						// Top fifth of the cell holds the day number; the event slots begin below
						// it.
						Rectangle actbound = new Rectangle(rects[i, j].X, rects[i, j].Y,rects[i, j].Width, (int)(rects[i, j].Height*0.2));
						Rectangle actbound1 = new Rectangle(rects[i, j].X, (int)(rects[i, j].Y*0.2), rects[i, j].Width, (int)(rects[i, j].Height*0.4));
						string sValue;
						// Comparing only the month number is enough, because the grid holds only
						// the previous, current and next month, whose month numbers always differ.
						if (arrdtDates[i,j].Month == m_dtSelected.Month)
						{
							bFlag = true;
							sValue = arrdtDates[i,j].Day.ToString();
							// setFlag marks the single highlighted day; it is only set for a cell
							// inside the displayed month.
							if (arrdtDates[i,j].Date == m_dtSelected.Date)
							{
								setFlag = true;
							}
							else
							{
								setFlag = false;
							}
						}
						else
						{
							sValue = arrdtDates[i,j].Day.ToString();
							bFlag = false;
							setFlag = false;
						}
						// The selected day takes priority over the working-day shading; other days
						// are shaded as in-month or adjacent-month, each darker on non-working
						// days.
						if (setFlag)
						{
							graphic.FillRectangle(brushSelectedDay, rects[i, j]);						
							graphic.DrawString(sValue, p_NoApptFont, brushSelectedDayFont, actbound, sformatHeader);
						}
						else if (bFlag)
						{
							// The byte's string form is compared, so only the value 0 counts as
							// non-working and any other value counts as working.
							if (m_bWorkingDay[i].ToString() == "0") 
							{
								graphic.FillRectangle(brushActiveDarker, rects[i, j]);
							}
							else 
							{
								graphic.FillRectangle(brushActive, rects[i, j]);
							}
							graphic.DrawString(sValue, p_NoApptFont, brushNonselectedDayFont, actbound, sformatHeader);
						}
						else
						{
							if (m_bWorkingDay[i].ToString() == "0") 
							{
								graphic.FillRectangle(brushInactiveDarker, rects[i, j]);
							}
							else 
							{
								graphic.FillRectangle(brushInactive, rects[i, j]);
							}
							graphic.DrawString(sValue, p_NoApptFont, brushNonselectedDayFont, actbound, sformatHeader);
						}
						if (m_dvView != null && m_dvView.Count != 0)
						{
							for (int k=0; k<m_dvView.Count; k++)
							{
								// Only the date parts are compared, so events at any time of day
								// land in their day's cell.
								if (arrdtDates[i, j].Date == Convert.ToDateTime(m_dvView[k]["KF_EVENT_DATE"]).Date) 
								{
									// Slots stack below the day number, each a fifth of the cell
									// plus one pixel. For a cell 56 tall the fifth is 11, so the
									// slots start at Y+11, Y+23 and Y+35, each 12 pixels tall.
									if (cnt == 0) 
									{
										actRect = new Rectangle(rects[i, j].X, (rects[i, j].Y + (int)(rects[i, j].Height * 0.2)), rects[i, j].Width, (int)(rects[i, j].Height * 0.2) + 1);
									} 
									else if (cnt == 1) 
									{
										actRect = new Rectangle(rects[i, j].X, (rects[i, j].Y + (int)(rects[i, j].Height * 0.2) * 2 + 1), rects[i, j].Width, (int)(rects[i, j].Height * 0.2) + 1);
									} 
									else if (cnt == 2) 
									{
										actRect = new Rectangle(rects[i, j].X, (rects[i, j].Y + (int)(rects[i, j].Height * 0.2) * 3 + 2), rects[i, j].Width, (int)(rects[i, j].Height * 0.2) + 1); 
									} 
									else 
									{
										// On a fourth matching event the loop over events ends, so
										// further events for that day are not drawn; the tooltip
										// still lists them.
										break;
									}

									// The brush is chosen by event type; an unrecognised type
									// keeps the brush from the previous match, or the black one
									// made in CreateGraphicObjects.
									if (m_dvView[k]["KF_EVENT_TYPE"].ToString() == "Driving") 
									{
										brushActivity = new SolidBrush(clrDriving);
									}
									else if (m_dvView[k]["KF_EVENT_TYPE"].ToString() == "Working") 
									{
										brushActivity = new SolidBrush(clrWorking);
									}
									else if (m_dvView[k]["KF_EVENT_TYPE"].ToString() == "Rest") 
									{
										brushActivity = new SolidBrush(clrRest);
									}
									else if (m_dvView[k]["KF_EVENT_TYPE"].ToString() == "Sickness") 
									{
										brushActivity = new SolidBrush(clrSickness);
									}
									else if (m_dvView[k]["KF_EVENT_TYPE"].ToString() == "Statutory") 
									{
										brushActivity = new SolidBrush(clrStatutory);
									}
									sValue = m_dvView[k]["KF_EVENT_DESC"].ToString();
                                    // Silent events show driver name, card number and description on three lines
                                    if (m_dvView[k]["KF_EVENT_NAME"].ToString() == CommonDBManager.GetInstance().EVENT_NAME_SILENT)
                                    {
                                        string sValue1Line = m_dvView[k]["KF_EVENT_DRIVER_NAME_TEXT"].ToString();
                                        string sValue2Line = m_dvView[k]["KF_EVENT_DRIVER_CARD_NUM"].ToString();
                                        string sValue3Line = m_dvView[k]["KF_EVENT_DESC"].ToString();
                                        sValue = sValue1Line + "\r\n" + sValue2Line + "\r\n" + sValue3Line;
                                    }

									// sformat draws left-aligned, vertically centred and trimmed
									// with an ellipsis, so long text stays inside its slot.
									if (setFlag)
									{
										graphic.DrawString(sValue, p_NoApptFont, brushActivity, actRect, sformat);
									} 
									else 
									{
										graphic.DrawString(sValue, p_NoApptFont, brushActivity, actRect, sformat);
									}
									// Advances only on a match, so events on other dates do not
									// use up slots.
									cnt++;
								}
							}
						}
					}		
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "m_picBox_Paint", "UIDriverPlanner");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region "CreateGraphics"
		/// <summary>
		/// The darker shades are 80% of each RGB channel, truncated. White 255 becomes 204, and
		/// Silver 192 becomes 153.6, so 153.
		/// </summary>
		private void CreateGraphicObjects()
		{
			try
			{
				penGrid = new Pen(p_GridColor,3);
				brushHeader = new SolidBrush(p_HeaderColor);
				brushActive = new SolidBrush(p_ActiveMonthColor);

				ActiveDarker = Color.FromArgb((int)(p_ActiveMonthColor.R*0.8), (int)(p_ActiveMonthColor.G*0.8), (int)(p_ActiveMonthColor.B*0.8));
				brushActiveDarker = new SolidBrush(ActiveDarker);		
				brushInactive = new SolidBrush(p_InactiveMonthColor);
				InActiveDarker = Color.FromArgb((int)(p_InactiveMonthColor.R*0.8), (int)(p_InactiveMonthColor.G*0.8), (int)(p_InactiveMonthColor.B*0.8));
				brushInactiveDarker = new SolidBrush(InActiveDarker);	
				brushSelectedDay = new SolidBrush(p_SelectedDayColor);
				brushBoldedDateFont = new SolidBrush(p_BoldedDateFontColor);
				brushSelectedDayFont = new SolidBrush(p_SelectedDayFontColor);
				brushNonselectedDayFont = new SolidBrush(p_NonselectedDayFontColor);
				brushActivity = new SolidBrush(Color.FromArgb(0,0,0));
				sformat = new StringFormat();
				sformat.Alignment = StringAlignment.Near;
				sformat.LineAlignment = StringAlignment.Center;
				sformat.Trimming = StringTrimming.EllipsisCharacter;

				sformatHeader = new StringFormat();
				sformatHeader.Alignment = StringAlignment.Center;
				sformatHeader.LineAlignment = StringAlignment.Center;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "CreateGraphicsObjects", "UIDriverPlanner");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region "CreateGrid"
		/// <summary>
		/// Returns the 7x6 array of day cells and fills rectDays with the header cells. For a
		/// 640x360 box, cells are floor(640/7)-1 = 90 wide and floor(340/6) = 56 tall.
		/// </summary>
		private Rectangle[,] CreateGrid(int intW, int intH)
		{
			Rectangle[,] rect = new Rectangle[7, 6];
			try
			{
				rectDays = new Rectangle[7];
				int intX = 0, intY = 0, intSquareW, intSquareH;
				intSquareW = (int)Math.Floor((double)intW/7) - 1;
				intSquareH = (int)Math.Floor((double)(intH - 20)/6);
				Rectangle r;
				intY = 0;
				intX = 1;
				// The header cells start at x=1 and step by the cell width, so they line up with
				// the day columns below.
				for (int j=0; j<7; j++)
				{
					r = new Rectangle(intX, intY, intSquareW, 20); //20 is the height of the day row
					intX +=intSquareW;
					rectDays[j] = r;
				}

				// Day rows start below the 20-pixel header. With 56-pixel cells they start at
				// y=20, 76 and so on up to 300, ending at 356 inside the 360-pixel box.
				intY = 20;
				for (int i=0; i<6; i++)
				{
					intX = 1;
					for (int j=0; j<7; j++)
					{
						r = new Rectangle(intX, intY, intSquareW, intSquareH);
						intX +=intSquareW;
						// Stored as [column, row], the order Paint and the mouse handlers use.
						rect[j, i] = r;
					}
					intY +=intSquareH;
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "CreateGrid", "UIDriverPlanner");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// If an exception occurs, the partly filled array is still returned.
			return rect;
		}
		#endregion

		
		#region "FillDates"
		/// <summary>
		/// Fills all 42 cells of arrdtDates: the last days of the previous month in row 0, the
		/// current month by weekday column, then the next month's first days in the remaining
		/// cells.
		/// </summary>
		private void FillDates(DateTime dtCurrent)
		{
			try
			{
				// intFillDateCnt starts at -1, so after the loop and the increment that follows
				// it, it equals the number of leading and current-month cells filled.
				int intCnt = 0, intRow = 0, intFillDateCnt = -1, intStartCellBuilder = 0;
				DateTime dtPreviousMonth = dtCurrent.AddMonths(-1);
				DateTime dtNextMonth = dtCurrent.AddMonths(1);
				int intCountCurrentMonth = DateTime.DaysInMonth(dtCurrent.Year, dtCurrent.Month);
				int intCountPreviousMonth = DateTime.DaysInMonth(dtPreviousMonth.Year, dtPreviousMonth.Month);
				int intCountNextMonth = DateTime.DaysInMonth(dtNextMonth.Year, dtNextMonth.Month);
				DateTime[] dtCurrentMonth = new DateTime[intCountCurrentMonth];
				DateTime[] dtPreviousMonthDate = new DateTime[intCountPreviousMonth];
				DateTime[] dtNextMonthDate = new DateTime[intCountNextMonth];

				for (int j=0; j<intCountCurrentMonth; j++)
				{
					dtCurrentMonth[j] = new DateTime(dtCurrent.Year, dtCurrent.Month, j+1);
				}
				for (int j=0; j<intCountPreviousMonth; j++)
				{
					dtPreviousMonthDate[j] = new DateTime(dtPreviousMonth.Year, dtPreviousMonth.Month, j+1);
				}
				for (int j=0; j<intCountNextMonth; j++)
				{
					dtNextMonthDate[j] = new DateTime(dtNextMonth.Year, dtNextMonth.Month, j+1);
				}
				arrdtDates = new DateTime[7,6];

				// The column is the index of the weekday name in strDays, so Sunday is 0 and
				// Saturday is 6.
				intCnt = Array.IndexOf(strDays, dtCurrentMonth[0].DayOfWeek.ToString());
				for (int j=0; j<intCountCurrentMonth; j++)
				{
					intCnt = Array.IndexOf(strDays, dtCurrentMonth[j].DayOfWeek.ToString());
					arrdtDates[intCnt, intRow] = dtCurrentMonth[j];
					// A Saturday completes its row, so the next day starts a new row.
					if (intCnt == 6)
					{
						intRow++;
					}
					// For the first day, the cells before it in row 0 are filled backward with the
					// previous month's last days. When the 1st is a Wednesday (column 3), columns
					// 2, 1 and 0 get that month's last, second-last and third-last days.
					if (j == 0)
					{
						intStartCellBuilder = intCnt;
						int intNew, intDays;
						intDays = DateTime.DaysInMonth(dtPreviousMonth.Year, dtPreviousMonth.Month);
						if (intCnt > 0)
						{
							for (intNew = intCnt-1; intNew >= 0; intNew--)
							{
								arrdtDates[intNew, 0] = dtPreviousMonthDate[intDays-1];
								intDays--;
								intFillDateCnt++;
							}
						}
					}
					intFillDateCnt++;
				}
				// For a 30-day month starting on a Wednesday: 3 leading plus 30 gives 33 cells,
				// intStart 4 and intPoint 5. Row 4 columns 5 and 6 get days 1 and 2 of the next
				// month, and row 5 gets days 3 to 9.
				intFillDateCnt++;
				int intStart = intFillDateCnt/7;

				int intNextPoint = 0, intPoint;
				for (int i=intStart;i<6;i++)
				{
					// Only the first trailing row starts mid-row; after it is filled, the count is
					// a multiple of 7 and later rows start at column 0.
					intPoint  = intFillDateCnt - (intStart*7);
					for(int j=intPoint;j<7;j++)
					{
						arrdtDates[j,i] = dtNextMonthDate[intNextPoint];
						intNextPoint++;
						intFillDateCnt++;
					}
					intStart++;
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "FillDates", "UIDriverPlanner");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}
		#endregion

		#region m_picBox_MouseDown
		/// <summary>
		/// Selects the date under the pointer and moves the month text to that date's month. If no
		/// paint has run yet, rects is null and the catch branch reports the error.
		/// </summary>
		private void m_picBox_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				int intX = e.X;
				int intY = e.Y;
				int i = 0, j = 0, intI, intJ;
				for (intJ = 0; intJ<6; intJ++)
				{
					for (intI = 0; intI<7; intI++)
					{
						if (rects[intI, intJ].Contains(intX, intY))
						{
							i = intI;
							j = intJ;
							// A click in the displayed month keeps this exact date highlighted. A
							// click in an adjacent month changes the text below, and TextChanged
							// then resets m_dtSelected from the month text.
							m_dtSelected = arrdtDates[i,j];
						 	m_picBox.Invalidate();
							// The text is built from the month name, a comma and the year, the
							// format MonthYearToDate reads back.
							m_txtEvaluationMonth.Text = CommonFunctions.GetMonthName(m_dtSelected.Month) + ',' + m_dtSelected.Year;
							Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluationMonth.Text;
							m_lblMonth.Text = m_txtEvaluationMonth.Text;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "m_picBox_MouseDown", "UIDriverPlanner");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region m_txtEvaluationMonth_TextChanged
		/// <summary>
		/// Runs when the month text changes. It refills the driver combo for the current site,
		/// takes the driver code that FillDriverCombo returns, and rederives the selected date from
		/// the text.
		/// </summary>
		private void m_txtEvaluationMonth_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_txtEvaluationMonth.Text;
				m_strDriverCode = Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer.DBGlobals.FillDriverCombo(m_cboDriver, m_strSiteCode, ref m_dsDriverList);
				m_dtSelected = CommonFunctions.MonthYearToDate(m_txtEvaluationMonth.Text);
				m_picBox.Invalidate();
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "m_txtEvaluationMonth_TextChanged", "UIDriverPlanner");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region m_picBox_DoubleClick
		/// <summary>
		/// The pointer position comes from the last MouseMove, because this event has no
		/// coordinates. The MouseDown before a double-click has already selected the day, and this
		/// opens the event list for that single day.
		/// </summary>
		private void m_picBox_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				if(m_strDriverCode != "")
				{
					DateTime dtDate;
					dtDate = new DateTime();
					if (rects != null) 
					{
						for (int intJ = 0; intJ<6; intJ++)
						{
							for (int intI = 0; intI<7; intI++)
							{
								if (rects[intI, intJ].Contains(m_iX, m_iY))
								{
									// The start and end of the range are the same day, so the
									// dialog covers only the double-clicked date.
									dtDate = arrdtDates[intI,intJ];
									string strStartDate = CommonFunctions.DateToString(dtDate);
									string strEndDate = CommonFunctions.DateToString(dtDate);
									UIShowPlannerEvents ObjShowPlannerEvents = new UIShowPlannerEvents(strStartDate, strEndDate);
									ObjShowPlannerEvents.ShowDialog();
									m_picBox.Invalidate();
								}
							}
						}
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.SelectDriver", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "m_picBox_DoubleClick", "UIDriverPlanner");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region m_picBox_MouseMove
		/// <summary>
		/// Records the pointer for DoubleClick and, over a day cell, sets the tooltip to that day's
		/// event names, one per line.
		/// </summary>
		private void m_picBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				m_iX = e.X;
				m_iY = e.Y;
				m_strToolTipText = "";
				if (rects != null) 
				{
					for (int intJ = 0; intJ<6; intJ++)
					{
						for (int intI = 0; intI<7; intI++)
						{
							if (rects[intI, intJ].Contains(m_iX, m_iY))
							{
								DateTime dtDate = arrdtDates[intI,intJ];
								m_strToolTipText = "";
								if (m_dvView != null && m_dvView.Count != 0)
								{
									for (int i = 0; i < m_dvView.Count; i++)
									{
										// Unlike Paint, this compares full DateTime values, so
										// only rows whose event date is at midnight match the cell
										// date.
										if (dtDate == Convert.ToDateTime(m_dvView[i]["KF_EVENT_DATE"]))
										{
											if (m_strToolTipText != "")
											{
												m_strToolTipText += "\n";
											}
											m_strToolTipText += m_dvView[i]["KF_EVENT_NAME"].ToString();
										}
									}
									// The tooltip changes only over a cell while the view has
									// rows; outside the cells the previous text stays.
									tltpEvent.SetToolTip(this.m_picBox, m_strToolTipText);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message, "m_picBox_MouseMove", "UIDriverPlanner");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region Properties
		#endregion

	}
}
