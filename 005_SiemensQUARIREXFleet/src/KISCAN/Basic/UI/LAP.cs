/*
 * Shows and prints a day-by-day activity chart for each driver over a date range. Each day is a
 * horizontal axis labelled 0 to 24, with coloured bars for four activity types; a page holds up to
 * 31 days, and every driver gets at least one page. The constructor builds the controls, loads
 * rows through the business layer into ds and works out the page count; AttachToContentPanel then
 * moves the labels, the drawing panel and the buttons into the host window's panels. On screen,
 * panelContent_Paint calls DrawRow for the page that starts at dtStartTemp, and the
 * First/Previous/Next/Last handlers move dtStartTemp, iIndex and iRec before they repaint.
 * Printing walks every driver and every 31-day block, rendering each page into a bitmap with
 * CaptureScreen and printing it as its own job, and all drawing expects table 0 rows grouped by
 * driver in table 1's order and sorted by activity date within each driver.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Resources;

using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for LAP.
	/// </summary>
	public class LAP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Screen layout: the vertical distance in pixels between consecutive day rows in
		/// panelContent. With at most 31 rows it also sets how much the constructor grows the
		/// panel's height.
		/// </summary>
		private const int iDiffRecordsPaint = 60;
		/// <summary>
		/// Width in pixels of each on-screen day axis. DrawRow puts a tick every 30 px across it,
		/// so 0 to 720 gives 25 ticks labelled 0 to 24, and activity values are halved to fit this
		/// width.
		/// </summary>
		private const int iPaint = 720;
		/// <summary>
		/// On-screen bar heights for activity types 1 to 4, tallest for type 1.
		/// </summary>
		private const int iDrvPaint = 20;
		private const int iActPaint = 15;
		private const int iPassPaint = 10;
		private const int iRestPaint = 5;
		/// <summary>
		/// Top y offset of each on-screen bar within a row. Each offset plus its height equals
		/// iTopMarginPaint: 120+20, 125+15, 130+10 and 135+5 all give 140, so every bar rests on
		/// the axis line.
		/// </summary>
		private const int iDrvPainty = 120;
		private const int iActPainty = 125;
		private const int iPassPainty = 130;
		private const int iRestPainty = 135;
		/// <summary>
		/// y of the first on-screen axis line and x where each axis starts. iLeftMarginPaint also
		/// pads the panel height in the constructor and places lblAnalysed.
		/// </summary>
		private const int iTopMarginPaint = 140;
		private const int iLeftMarginPaint = 80;
		private const int iScalePaint = 4;
		/// <summary>
		/// x and y of the on-screen date label in the first row; the y moves down with each row.
		/// </summary>
		private const int iDatexPaint = 0;
		private const int iDateyPaint = 135;
		/// <summary>
		/// Print counterparts of the screen constants. Printed rows are 30 px apart and the axis is
		/// 480 px wide, so activity values are divided by 3 instead of 2.
		/// </summary>
		private const int iDiffRecordsPrint = 30;
		private const int iPrint = 480;
		/// <summary>
		/// Printed bar heights. iDrvPrint also serves as the 20 px tick spacing on the printed
		/// axis, which gives 25 ticks over 480 px.
		/// </summary>
		private const int iDrvPrint = 10;
		private const int iActPrint = 8;
		private const int iPassPrint = 5;
		private const int iRestPrint = 3;
		/// <summary>
		/// Printed bar tops. Each plus its height is 150 (140+10, 142+8, 145+5, 147+3), which is
		/// the printed axis line at iTopMarginPrint.
		/// </summary>
		private const int iDrvPrinty = 140;
		private const int iActPrinty = 142;
		private const int iPassPrinty = 145;
		private const int iRestPrinty = 147;
		/// <summary>
		/// Printed axis line y and axis start x; the printed axis runs from 200 to a fixed 680.
		/// </summary>
		private const int iTopMarginPrint = 150;
		private const int iLeftMarginPrint = 200;
		private const int iScalePrint = 2;
		private const int iDatexPrint = 140;
		/// <summary>
		/// y of the printed date label in the first row; CaptureScreen uses a fixed x of 140 for
		/// it.
		/// </summary>
		private const int iDateyPrint = 145;

		internal System.Windows.Forms.Button cmdBack;
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		private System.Windows.Forms.Panel panelContent;
		private System.Windows.Forms.Panel panelContentSubPanel;
		private System.Windows.Forms.Label lblHeading;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblDriverCode;
		private System.Windows.Forms.Label lblDriver;
		private System.Windows.Forms.Label lblInfrigement;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.Label lblAnalysed;
		private System.Windows.Forms.Label lblRptDate;
		private System.Windows.Forms.Label lblPage;
		private System.Windows.Forms.Button cmdLast;
		private System.Windows.Forms.Button cmdNext;
		private System.Windows.Forms.Button cmdFirst;
		private System.Windows.Forms.Button cmdPrevious;
		private System.Windows.Forms.Button cmdPrint;
		/// <summary>
		/// Day that CaptureScreen renders next while printing. cmdPrint_Click resets it to the
		/// start date for each driver, and CaptureScreen advances it one day per row drawn.
		/// </summary>
		private DateTime dtCurrent;
		/// <summary>
		/// Driver identifiers given by the caller; they are only passed to the business layer query
		/// in FillDataset.
		/// </summary>
		private string[] strDrvCodeAll;
		/// <summary>
		/// Driver codes read from table 1 of ds, in page order. Its length multiplies the page
		/// count and bounds iIndex and iDrvIndex.
		/// </summary>
		private string[] strDrvCode;
		/// <summary>
		/// Bitmap of the page CaptureScreen rendered last; the PrintPage handler draws it.
		/// </summary>
		private Bitmap memoryImage;
		/// <summary>
		/// First day of the page on screen. panelContent_Paint draws from here, and the navigation
		/// handlers move it.
		/// </summary>
		private DateTime dtStartTemp;
		/// <summary>
		/// Day after the last one DrawRow drew. cmdNext_Click starts the next page there, or moves
		/// to the next driver once it is past the end date.
		/// </summary>
		private DateTime dtTemp;
		/// <summary>
		/// Index of the first table 0 row DrawRow did not consume; cmdNext_Click copies it into
		/// iRec.
		/// </summary>
		private int iTemp;
		private PrintDocument m_printDocument;
		/// <summary>
		/// Host window and panels saved by AttachToContentPanel, so that cmdBack_Click can hand
		/// them on to the report it returns to.
		/// </summary>
		private MainWindow m_AppWindow = null;
		private System.Windows.Forms.Panel m_PanelContent = null;
		private System.Windows.Forms.Panel m_PanelContentNavigation = null;
		private System.Windows.Forms.Panel m_PanelCountryIdentifier = null;
		/// <summary>
		/// Table 0 holds the activity rows and table 1 the driver codes; FillDataset fills both.
		/// </summary>
		private DataSet ds = new DataSet();
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string strStartDate = null;
		private string strEndDate = null;
		/// <summary>
		/// Caller code tested in cmdBack_Click: "C" and "B" choose which driver list report to go
		/// back to.
		/// </summary>
		private string strCaller = null;
		/// <summary>
		/// Index into strDrvCode of the driver on screen.
		/// </summary>
		private int iIndex = 0;
		/// <summary>
		/// Index into strDrvCode of the driver being printed; CaptureScreen reads it.
		/// </summary>
		private int iDrvIndex = 0;
		/// <summary>
		/// Page number drawn on printed pages.
		/// </summary>
		private int iPageNo = 1;
		/// <summary>
		/// Total pages: the number of 31-day blocks per driver times the number of drivers.
		/// </summary>
		private int iTotPage = 0;
		/// <summary>
		/// Page number shown on screen in lblPage.
		/// </summary>
		private int iPagePaint = 1;
		/// <summary>
		/// First table 0 row of the screen page. DrawRow starts its row scan here, and the driver
		/// label reads from it.
		/// </summary>
		private int iRec = 0;

		/// <summary>
		/// Builds every control in code, loads the data and sets up paging. iError receives the
		/// business layer's return code, replaced by 300 when table 0 has no rows; in that case the
		/// page count, the footer labels and dtStartTemp are left unset.
		/// </summary>
		public LAP(string strStDate,string strEdDate,string[] strDriverIdNumber,string strCall,ref int iError)
		{
			strStartDate=strStDate;
			strEndDate=strEdDate;
			strCaller=strCall;
			strDrvCodeAll=strDriverIdNumber;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

      ResourceManager l_oResourceManager = new ResourceManager(typeof(UIVehicleCrystalReport));
			panelContentNavBar = new System.Windows.Forms.Panel();
			cmdBack = new System.Windows.Forms.Button();
			lblInfrigement = new System.Windows.Forms.Label();
			lblDriverCode = new System.Windows.Forms.Label();
			lblDriver = new System.Windows.Forms.Label();
			lblDate = new System.Windows.Forms.Label();
			lblCompany = new System.Windows.Forms.Label();
			lblAnalysed = new System.Windows.Forms.Label();
			lblRptDate = new System.Windows.Forms.Label();
			lblPage = new System.Windows.Forms.Label();
			lblHeading = new System.Windows.Forms.Label();
			cmdLast = new System.Windows.Forms.Button();
			cmdNext = new System.Windows.Forms.Button();
			cmdFirst = new System.Windows.Forms.Button();
			cmdPrevious = new System.Windows.Forms.Button();
			cmdPrint = new System.Windows.Forms.Button();
			panelCountryIdentifier = new System.Windows.Forms.Panel();
			panelContent = new System.Windows.Forms.Panel();
			panelContentSubPanel = new System.Windows.Forms.Panel();

      // Layout stays suspended while the controls are configured and resumes once all of them are
      // added.
      this.panelCountryIdentifier.SuspendLayout();
      this.panelContentNavBar.SuspendLayout();
      this.panelContent.SuspendLayout();
      this.SuspendLayout(); 
			// 
			// cmdLast
			// 
			this.cmdLast.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// Navigation buttons take their font and colour from the "ContentNavBar" entries of
			// the global settings, and their images from files in the icon folder.
			this.cmdLast.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdLast.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "lastrecord.jpg");
			this.cmdLast.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cmdLast.Location = new System.Drawing.Point(200, 7);
			this.cmdLast.Name = "cmdLast";
			this.cmdLast.Size = new System.Drawing.Size(30, 40);
			this.cmdLast.TabIndex = 41;
			this.cmdLast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cmdLast.Click += new System.EventHandler(this.cmdLast_Click);
			this.cmdLast.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
			// 
			// cmdNext
			// 
			this.cmdNext.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdNext.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdNext.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "nextrecord.jpg");
			this.cmdNext.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cmdNext.Location = new System.Drawing.Point(170, 7);
			this.cmdNext.Name = "cmdNext";
			this.cmdNext.Size = new System.Drawing.Size(30, 40);
			this.cmdNext.TabIndex = 40;
			this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
			this.cmdNext.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
			// 
			// cmdFirst
			// 
			this.cmdFirst.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdFirst.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdFirst.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "firstrecord.jpg");
			this.cmdFirst.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cmdFirst.Location = new System.Drawing.Point(110, 7);
			this.cmdFirst.Name = "cmdFirst";
			this.cmdFirst.Size = new System.Drawing.Size(30, 40);
			this.cmdFirst.TabIndex = 38;
			this.cmdFirst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdFirst.Click += new System.EventHandler(this.cmdFirst_Click);
			this.cmdFirst.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
			// 
			// cmdPrevious
			// 
			this.cmdPrevious.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdPrevious.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdPrevious.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "previousrecord.jpg");
			this.cmdPrevious.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cmdPrevious.Location = new System.Drawing.Point(140, 7);
			this.cmdPrevious.Name = "cmdPrevious";
			this.cmdPrevious.Size = new System.Drawing.Size(30, 40);
			this.cmdPrevious.TabIndex = 39;
			this.cmdPrevious.Click += new System.EventHandler(this.cmdPrevious_Click);
			this.cmdPrevious.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
			// 
			// lblHeading
			// 
			this.lblHeading.Font = new System.Drawing.Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHeading.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblHeading.Location = new System.Drawing.Point(285, 25);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new System.Drawing.Size(280, 25);
			this.lblHeading.Text = ResourceHandler.GetValue("LAP.Heading", Globals.GetInstance().Culture);
			this.lblHeading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblDate
			// 
			this.lblDate.Font = new System.Drawing.Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblDate.Location = new System.Drawing.Point(275, 65);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(300, 19);
			// Period text puts the localized "from" and "to" words around the start and end date
			// strings exactly as they were passed in.
			string strDate = ResourceHandler.GetValue("CrstRpt.PeriodFrom",Globals.GetInstance().Culture)+" "+strStartDate+" "+ResourceHandler.GetValue("CrstRpt.To",Globals.GetInstance().Culture)+" "+strEndDate;
			this.lblDate.Text = strDate;
			this.lblDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblDriver
			// 
			this.lblDriver.Font = new System.Drawing.Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDriver.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblDriver.Location = new System.Drawing.Point(80, 85);
			this.lblDriver.Name = "lblDriver";
			this.lblDriver.Size = new System.Drawing.Size(65, 19);
			this.lblDriver.Text = ResourceHandler.GetValue("LAP.Driver",Globals.GetInstance().Culture);
			// 
			// lblDriverCode
			// 
			this.lblDriverCode.Font = new System.Drawing.Font("Arial", 10F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDriverCode.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblDriverCode.Location = new System.Drawing.Point(145, 85);
			this.lblDriverCode.Name = "lblDriverCode";
			// The text is filled later from a data row by AttachToContentPanel and the navigation
			// handlers.
			this.lblDriverCode.Size = new System.Drawing.Size(550, 19);
			// 
			// lblCompany
			// 
			this.lblCompany.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCompany.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblCompany.Location = new System.Drawing.Point(80, 15);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(205, 40);
			this.lblCompany.Text = ResourceHandler.GetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture)+" "+Globals.GetInstance().AccountDesc;
			this.lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelContentNavBar
			// 
			this.panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(51,102,153);
			this.panelContentNavBar.Controls.Add(this.cmdBack);
			this.panelContentNavBar.Controls.Add(this.cmdFirst);
			this.panelContentNavBar.Controls.Add(this.cmdPrevious);
			this.panelContentNavBar.Controls.Add(this.cmdNext);
			this.panelContentNavBar.Controls.Add(this.cmdLast);
			this.panelContentNavBar.Controls.Add(this.cmdPrint);
			this.panelContentNavBar.Location = new System.Drawing.Point(144, 88);
			this.panelContentNavBar.Name = "panelContentNavBar";
			this.panelContentNavBar.Size = new System.Drawing.Size(666, 54);
			this.panelContentNavBar.TabIndex = 37;
			// 
			// cmdPrint
			// 
			this.cmdPrint.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdPrint.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdPrint.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "Print.ICO");
			this.cmdPrint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdPrint.Location = new System.Drawing.Point(238, 7);
			this.cmdPrint.Name = "cmdPrint";
			this.cmdPrint.Size = new System.Drawing.Size(86, 40);
			this.cmdPrint.TabIndex = 15;
			this.cmdPrint.Text = ResourceHandler.GetValue("LAP.Print",Globals.GetInstance().Culture);
			this.cmdPrint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdPrint.Click += new System.EventHandler(this.cmdPrint_Click);
			// 
			// cmdBack
			// 
			this.cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdBack.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdBack.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "ARW04LT.ICO");
			this.cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdBack.Location = new System.Drawing.Point(16, 7);
			this.cmdBack.Name = "cmdBack";
			this.cmdBack.Size = new System.Drawing.Size(86, 40);
			this.cmdBack.TabIndex = 15;
			this.cmdBack.Text = ResourceHandler.GetValue("SecurityCrystalReport.Back", Globals.GetInstance().Culture);
			this.cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
			// Back gets a tooltip here; ToolTipUsage sets another one on it when hints are
			// enabled.
			ToolTip ttopBack = new ToolTip();
			ttopBack.AutoPopDelay = 5000;
			ttopBack.InitialDelay = 1000;
			ttopBack.ReshowDelay = 500;
			ttopBack.ShowAlways = true;
			ttopBack.SetToolTip(cmdBack, ResourceHandler.GetValue("SecurityCrystalReport.TTCmdBack", Globals.GetInstance().Culture));
			// 
			// panelCountryIdentifier
			// 
			this.panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(254,153,0);
			this.panelCountryIdentifier.Location = new System.Drawing.Point(144, 51);
			this.panelCountryIdentifier.Name = "panelCountryIdentifier";
			this.panelCountryIdentifier.Size = new System.Drawing.Size(664, 36);
			this.panelCountryIdentifier.TabIndex = 38;
			// 
			// panelContent
			// 
			this.panelContent.AutoScroll = true;
			this.panelContent.Font = new System.Drawing.Font(System.Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.panelContent.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.panelContent.Location = new System.Drawing.Point(0, 0);
			this.panelContent.Name = "panelContent";
			this.panelContent.Size = new System.Drawing.Size(825, 90);
			this.panelContent.TabIndex = 0;
			// All on-screen chart drawing happens in this Paint handler.
			this.panelContent.Paint += new System.Windows.Forms.PaintEventHandler(this.panelContent_Paint);
			this.panelContent.Controls.Add(this.lblInfrigement);
			this.panelContent.Controls.Add(this.lblHeading);
			// 
			// m_printDocument
			// 
			m_printDocument=new PrintDocument();
			// Each Print() call raises PrintPage, which draws the current memoryImage.
			m_printDocument.PrintPage+=new PrintPageEventHandler(m_printDocument_PrintPage);
			// 
			// LAP
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(816, 585);
			this.Controls.Add(this.panelContent);
			this.Controls.Add(this.panelContentNavBar);
			this.Controls.Add(this.panelCountryIdentifier);
			this.Name = "LAP";
			this.Text = "LAP";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			panelContent.ResumeLayout(false); 
			panelContentNavBar.ResumeLayout(false);
			panelCountryIdentifier.ResumeLayout(false);
			this.ResumeLayout(false);	

			// An empty table 0 means there is nothing to chart; 300 reports that to the caller and
			// replaces the business layer code.
			iError=FillDataset();
			if(ds.Tables[0].Rows.Count==0)
			{
				iError=300;
			}
			else
			{
				DateTime dtFr=CommonFunctions.StringToDate(strStartDate);
				DateTime dtTo=CommonFunctions.StringToDate(strEndDate);
				// Days is the span minus one, hence the +1 below; the 1st to the 10th of a month
				// gives 9, so 10 days are shown.
				TimeSpan tsNoDays=dtTo.Subtract(dtFr);
				int iDaysLength=tsNoDays.Days+1;

				// A page shows at most 31 days, so the panel never gets room for more rows than
				// that.
				if(iDaysLength>31)
					iDaysLength=31;

				// Example: a 10-day range gives 90 + 10*60 + 80 = 770 px. The footer labels below
				// sit 40 and 20 px above this bottom edge.
				panelContent.Height=panelContent.Height+iDaysLength*iDiffRecordsPaint+iLeftMarginPaint;

				// Pages per driver = ceil(days/31). For example, 45 days gives 1.45, rounded up to
				// 2, and with 3 drivers iTotPage becomes 6.
				double dblTotalLength=System.Convert.ToDouble(tsNoDays.Days+1)/System.Convert.ToDouble(31);
				iTotPage=System.Convert.ToInt32(Math.Ceiling(dblTotalLength));
				iTotPage=iTotPage*strDrvCode.Length;
				
				// Display starts on page 1, so only the forward buttons can be active, and only
				// when there is more than one page.
				cmdFirst.Enabled=false;
				cmdPrevious.Enabled=false;
				if(iTotPage>1)
				{
					cmdNext.Enabled=true;
					cmdLast.Enabled=true;
				}
				else
				{
					cmdNext.Enabled=false;
					cmdLast.Enabled=false;
				}

				iIndex=0;
				// lblAnalysed
				// 
				this.lblAnalysed.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				this.lblAnalysed.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				this.lblAnalysed.Location = new System.Drawing.Point(iLeftMarginPaint, panelContent.Height-40);
				this.lblAnalysed.Name = "lblAnalysed";
				this.lblAnalysed.Size = new System.Drawing.Size(280, 19);
				this.lblAnalysed.Text = ResourceHandler.GetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture)+" "+Globals.GetInstance().UserName;
				this.lblAnalysed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// lblRptDate
				// 
				this.lblRptDate.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				this.lblRptDate.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				this.lblRptDate.Location = new System.Drawing.Point(600, panelContent.Height-40);
				this.lblRptDate.Name = "lblRptDate";
				this.lblRptDate.Size = new System.Drawing.Size(220, 19);
				this.lblRptDate.Text = ResourceHandler.GetValue("CrstRpt.Date",Globals.GetInstance().Culture)+" "+System.DateTime.Now.ToShortDateString()+" "+System.DateTime.Now.ToString("HH:mm");
				this.lblRptDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				// 
				// lblPage
				// 
				this.lblPage.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				this.lblPage.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
				this.lblPage.Location = new System.Drawing.Point(600, panelContent.Height-20);
				this.lblPage.Name = "lblPage";
				this.lblPage.Size = new System.Drawing.Size(220, 19);
				this.lblPage.Text = ResourceHandler.GetValue("LAP.Page",Globals.GetInstance().Culture)+" "+iPagePaint+" "+ResourceHandler.GetValue("LAP.Of",Globals.GetInstance().Culture)+" "+iTotPage;
				this.lblPage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;			
				
				// Points the global help context at the "LAP1" topic while this report is shown.
				Globals.GetInstance().HelpContextId=System.Convert.ToString(Globals.GetInstance().HelpTopics["LAP1"]);

				// The first screen page starts at the start date; panelContent_Paint reads this
				// field.
				dtStartTemp=CommonFunctions.StringToDate(strStartDate);
			}
		}

		/// <summary>
		/// Renders one printed page for driver strDrvCode[iDrvIndex] into memoryImage, starting at
		/// dtCurrent and at table 0 row iRecordPrint. It draws up to 31 days, stopping early at the
		/// end date. On return, dtCurrent is the first day not drawn and iRecordPrint the first row
		/// not consumed, so repeated calls walk through the pages in order.
		/// </summary>
		private void CaptureScreen(ref int iRecordPrint)
		{
			string strPeriodText=ResourceHandler.GetValue("CrstRpt.PeriodFrom",Globals.GetInstance().Culture)+" "+strStartDate+" "+ResourceHandler.GetValue("CrstRpt.To",Globals.GetInstance().Culture)+" "+strEndDate;
			Size size = panelContent.Size;
			// The canvas has a fixed size whatever the panel size. The footer at y 1070 to 1090
			// lies below the axis of the 31st row, at 150 + 30*30 = 1050.
			memoryImage = new Bitmap(825, 2030);
			Graphics g = Graphics.FromImage(memoryImage);
			String strDate=null;
			DateTime dtEnd=CommonFunctions.StringToDate(strEndDate);
			int iLineIncr=0;
			Font fnt=new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			SolidBrush br=new SolidBrush(Color.Black);
			g.DrawString(ResourceHandler.GetValue("LAP.Heading",Globals.GetInstance().Culture), fnt, br, 300, 50);

			fnt=new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));

			String strSurnameTemp=null;
			String strForeNameTemp=null;
			String strDriverCodeTemp=null;

			// Header names come from row iRecordPrint when it belongs to the driver being printed.
			// Otherwise they come from the row before it, which is this driver's last row when
			// rows are grouped by driver.
			int iRecCount=ds.Tables[0].Rows.Count;
			if(iRecordPrint<iRecCount)
			{
                if (ds.Tables[0].Rows[iRecordPrint]["KF_DRV_CODE"].ToString() == strDrvCode[iDrvIndex])
                {
                    strSurnameTemp = ds.Tables[0].Rows[iRecordPrint]["KF_SUR_NM"].ToString();
                    strForeNameTemp = ds.Tables[0].Rows[iRecordPrint]["KF_FOR_NM"].ToString();
                    strDriverCodeTemp = ds.Tables[0].Rows[iRecordPrint]["KF_DRV_ID_NO"].ToString();
                }
                else
                {
                    strSurnameTemp = ds.Tables[0].Rows[iRecordPrint - 1]["KF_SUR_NM"].ToString();
                    strForeNameTemp = ds.Tables[0].Rows[iRecordPrint - 1]["KF_FOR_NM"].ToString();
                    strDriverCodeTemp = ds.Tables[0].Rows[iRecordPrint - 1]["KF_DRV_ID_NO"].ToString();
                }
			}
			else
			{
				// Once the index is past the table, the names come from its last row.
				strSurnameTemp=ds.Tables[0].Rows[iRecCount-1]["KF_SUR_NM"].ToString();
				strForeNameTemp=ds.Tables[0].Rows[iRecCount-1]["KF_FOR_NM"].ToString();
				strDriverCodeTemp=ds.Tables[0].Rows[iRecCount-1]["KF_DRV_ID_NO"].ToString();			
			}

			g.DrawString(strPeriodText, fnt, br, 290, 80);
			g.DrawString(ResourceHandler.GetValue("LAP.Driver",Globals.GetInstance().Culture), fnt, br, 120, 100);

			fnt=new Font("Arial", 10F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			g.DrawString(strDriverCodeTemp,  fnt, br, 160, 100);
			g.DrawString(strSurnameTemp+","+strForeNameTemp, fnt, br, 350, 100);

			fnt=new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			g.DrawString(ResourceHandler.GetValue("LAP.Infringement",Globals.GetInstance().Culture), fnt, br, 370, 30);
			g.DrawString(ResourceHandler.GetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture)+" "+Globals.GetInstance().AccountDesc, fnt, br, 120, 30);
			g.DrawString(ResourceHandler.GetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture)+" "+Globals.GetInstance().UserName, fnt, br, 120, 1070);
			g.DrawString(ResourceHandler.GetValue("CrstRpt.Date",Globals.GetInstance().Culture)+" "+System.DateTime.Now.ToShortDateString()+" "+System.DateTime.Now.ToString("HH:mm"), fnt, br, 520, 1070);
			// iPageNo is read here before cmdPrint_Click increments it, so the first page prints
			// as page 1.
			g.DrawString(ResourceHandler.GetValue("LAP.Page",Globals.GetInstance().Culture)+" "+iPageNo+" "+ResourceHandler.GetValue("LAP.Of",Globals.GetInstance().Culture)+" "+iTotPage, fnt, br, 620, 1090);

			int iColorLeftMargin,iColorWidth;
			int iDayCount=0;
			int iColorRefRed=0,iColorRefGreen=0,iColorRefBlue=0;
			string strTemp=null;
			string[] strValues;
				
			// Each colour setting is "red,green,blue" as decimal integers. Fewer than three parts
			// or non-numeric text throws here, and cmdPrint_Click catches the exception.
			strTemp=Globals.GetInstance().Settings["AbbrForDriving"].ToString();
			strValues=strTemp.Split(',');
			iColorRefRed=System.Convert.ToInt32(strValues[0]);
			iColorRefGreen=System.Convert.ToInt32(strValues[1]);
			iColorRefBlue=System.Convert.ToInt32(strValues[2]);
			SolidBrush drvBrush=new SolidBrush(Color.FromArgb(iColorRefRed,iColorRefGreen,iColorRefBlue));

			strTemp=Globals.GetInstance().Settings["AddrForActiveTime"].ToString();
			strValues=strTemp.Split(',');
			iColorRefRed=System.Convert.ToInt32(strValues[0]);
			iColorRefGreen=System.Convert.ToInt32(strValues[1]);
			iColorRefBlue=System.Convert.ToInt32(strValues[2]);
			SolidBrush actBrush=new SolidBrush(Color.FromArgb(iColorRefRed,iColorRefGreen,iColorRefBlue));

			strTemp=Globals.GetInstance().Settings["AbbrForPassiveTime"].ToString();
			strValues=strTemp.Split(',');
			iColorRefRed=System.Convert.ToInt32(strValues[0]);
			iColorRefGreen=System.Convert.ToInt32(strValues[1]);
			iColorRefBlue=System.Convert.ToInt32(strValues[2]);
			SolidBrush passBrush=new SolidBrush(Color.FromArgb(iColorRefRed,iColorRefGreen,iColorRefBlue));
			
			strTemp=Globals.GetInstance().Settings["AbbrForRestingTime"].ToString();
			strValues=strTemp.Split(',');
			iColorRefRed=System.Convert.ToInt32(strValues[0]);
			iColorRefGreen=System.Convert.ToInt32(strValues[1]);
			iColorRefBlue=System.Convert.ToInt32(strValues[2]);
			SolidBrush restBrush=new SolidBrush(Color.FromArgb(iColorRefRed,iColorRefGreen,iColorRefBlue));

			Pen pn=new Pen(Color.Black);

			// Stops after 31 days or once the day passes the end date.
			while(iDayCount<31 && dtCurrent<=dtEnd)
			{
				strDate=CommonFunctions.DateToString(dtCurrent);
				// Axis line from x 200 to 680, which is the 480 px of iPrint.
				g.DrawLine(pn, iLeftMarginPrint, iTopMarginPrint+iLineIncr, 680, iTopMarginPrint+iLineIncr);

				iColorLeftMargin=0;
				iColorWidth=0;

				fnt=new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
				br=new SolidBrush(Color.Black);
				g.DrawString(dtCurrent.ToString("ddd dd.MM"), fnt, br, 140, iDateyPrint+iLineIncr);

				int i=0,j=0;
				// A tick every 20 px gives 25 ticks from 200 to 680.
				while(j<=iPrint)
				{
					g.DrawLine(pn, iLeftMarginPrint+j, iTopMarginPrint+iLineIncr, iLeftMarginPrint+j, iTopMarginPrint+2+iLineIncr); 
					j=j+iDrvPaint;
				}

				j=0;i=0;
				// Labels 0, 2, …, 24 every 40 px, so each label falls on every second tick.
				while(j<=iPrint)
				{
					g.DrawString(i.ToString(), fnt, br, 196+j, 156+iLineIncr);
					i=i+2;
					j=j+40;
				}

				// Draws consecutive rows from iRecordPrint that match this day and driver. The
				// first row that does not match, or the end of the table, ends the day: it becomes
				// the next start row and the drawing moves down a row and on a day. A day with no
				// rows leaves iRecordPrint unchanged and shows an empty axis.
				for(int i2=iRecordPrint;;i2++)
				{
                    if (i2<ds.Tables[0].Rows.Count && dtCurrent == System.Convert.ToDateTime(ds.Tables[0].Rows[i2]["KF_ACT_ST_DT"]) && strDrvCode[iDrvIndex] == ds.Tables[0].Rows[i2]["KF_DRV_CODE"].ToString())
					{
						// draw rectangle
						iColorLeftMargin=iLeftMarginPrint+System.Convert.ToInt32(ds.Tables[0].Rows[i2]["KF_ACT_ST_TM"])/3;
						iColorWidth=System.Convert.ToInt32(ds.Tables[0].Rows[i2]["KF_ACT_DUR"])/3;
						// Type codes "1" to "4" pick the brush and the bar band; any other value
						// draws nothing.
						if(ds.Tables[0].Rows[i2]["KF_ACT_TYPE"].ToString()=="1")
						{
							g.FillRectangle(drvBrush, iColorLeftMargin, iDrvPrinty+iLineIncr, iColorWidth, iDrvPrint); 						
						}
						if(ds.Tables[0].Rows[i2]["KF_ACT_TYPE"].ToString()=="2")
						{
							g.FillRectangle(actBrush, iColorLeftMargin, iActPrinty+iLineIncr, iColorWidth, iActPrint); 						
						}
						if(ds.Tables[0].Rows[i2]["KF_ACT_TYPE"].ToString()=="3")
						{
							g.FillRectangle(passBrush, iColorLeftMargin, iPassPrinty+iLineIncr, iColorWidth, iPassPrint); 						
						}
						if(ds.Tables[0].Rows[i2]["KF_ACT_TYPE"].ToString()=="4")
						{
							g.FillRectangle(restBrush, iColorLeftMargin, iRestPrinty+iLineIncr, iColorWidth, iRestPrint); 						
						}
					}
					else
					{
						iRecordPrint=i2;
						// Printed rows are 30 px apart, so 31 days span 900 px.
						iLineIncr=iLineIncr+iDiffRecordsPrint;
						dtCurrent=dtCurrent.AddDays(1);
						iDayCount++;
						break;
					}
				}
			}

			pn.Dispose();
			br.Dispose();
			actBrush.Dispose();
			passBrush.Dispose();
			drvBrush.Dispose();
			restBrush.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// Draws the last captured bitmap at the page origin. HasMorePages stays false, so each
		/// Print() call produces a single page.
		/// </summary>
		private void m_printDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			e.Graphics.DrawImage(memoryImage, 0, 0, 825, 2030);
		}

		/// <summary>
		/// Prints every page for every driver. For each driver the day cursor restarts at the start
		/// date, and each CaptureScreen call renders up to 31 days before Print() sends that page.
		/// iRecordPrint is not reset between drivers because table 0 continues straight into the
		/// next driver's rows. Any exception is logged and reported in a localized message box.
		/// </summary>
		private void cmdPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				iPageNo=1;
				int iRecordPrint=0;

				PrintDialog pDialog=new PrintDialog();
				// Top and bottom margins are set to zero, and A4 is chosen when the printer lists
				// it; otherwise the printer's default paper stays.
				m_printDocument.DefaultPageSettings.Margins.Bottom=0;
				m_printDocument.DefaultPageSettings.Margins.Top=0;
				for(int iPQI=0;iPQI<m_printDocument.PrinterSettings.PaperSizes.Count;iPQI++)
				{
					if(m_printDocument.PrinterSettings.PaperSizes[iPQI].Kind==System.Drawing.Printing.PaperKind.A4)
					{
						m_printDocument.DefaultPageSettings.PaperSize=m_printDocument.PrinterSettings.PaperSizes[iPQI];
						break;
					}
				}
				pDialog.Document = m_printDocument;

				// Nothing prints unless the dialog returns OK.
				if (pDialog.ShowDialog()== DialogResult.OK)
				{   
					iDrvIndex=0;
					DateTime dtEnd=CommonFunctions.StringToDate(strEndDate);
					while(iDrvIndex<strDrvCode.Length)
					{
						dtCurrent=CommonFunctions.StringToDate(strStartDate);
						// A start date later than the end date prints no page for the driver.
						while(dtCurrent<=dtEnd)
						{
							CaptureScreen(ref iRecordPrint);
							// Incremented after the capture, so the number on the page is the
							// value from before this line.
							iPageNo=iPageNo+1;
							m_printDocument.Print();
						}
						iDrvIndex=iDrvIndex+1;
					}
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error: "+ex.Message,"cmdPrint_Click","LAP.cs");
				MessageBox.Show(ResourceHandler.GetValue("LAP.PrintError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Moves this form's labels, drawing panel and buttons into the host's panels, and fills
		/// the driver label from row iRec. The host references are kept for cmdBack_Click. It reads
		/// table 0 directly, so it relies on the constructor having found at least one row.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow,ref System.Windows.Forms.Panel inPanelContent,ref System.Windows.Forms.Panel inPanelContentNavigation,ref System.Windows.Forms.Panel inPanelCountryIdentifier) 
		{
			m_AppWindow     = inAppWindow;
			m_PanelContent  = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;

			// Clearing first removes whatever the previous screen placed here; adding a control to
			// a host collection takes it out of this form's own panels.
			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(this.lblCompany);
			inPanelContent.Controls.Add(this.lblInfrigement);
			inPanelContent.Controls.Add(this.lblHeading);
			inPanelContent.Controls.Add(this.lblDate);
			inPanelContent.Controls.Add(this.lblDriver);
			inPanelContent.Controls.Add(this.lblDriverCode);
			inPanelContent.Controls.Add(this.lblAnalysed);
			inPanelContent.Controls.Add(this.lblRptDate);
			inPanelContent.Controls.Add(this.lblPage);
			inPanelContent.Controls.Add(this.panelContent);
			inPanelContent.ResumeLayout();

			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			inPanelContentNavigation.Controls.Add(this.cmdBack);
			inPanelContentNavigation.Controls.Add(this.cmdFirst);
			inPanelContentNavigation.Controls.Add(this.cmdPrevious);
			inPanelContentNavigation.Controls.Add(this.cmdNext);
			inPanelContentNavigation.Controls.Add(this.cmdLast);
			inPanelContentNavigation.Controls.Add(this.cmdPrint);
			inPanelContentNavigation.ResumeLayout();

			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();

			// DriverReferenceName sets the label layout. One value puts "surname,forename" before
			// the driver id number and another puts the id number first; any other value shows the
			// id number alone, and an empty id number falls back to the name.
			string driverReferenceTCC = Globals.GetInstance().Settings["DriverReferenceName"].ToString();	
			string drivernameTCC = ds.Tables[0].Rows[iRec]["KF_SUR_NM"].ToString() + "," + ds.Tables[0].Rows[iRec]["KF_FOR_NM"].ToString();

			lblDriverCode.Text = ds.Tables[0].Rows[iRec]["KF_DRV_ID_NO"].ToString(); 
			if (lblDriverCode.Text != "" && lblDriverCode.Text != "")
			{
				if (driverReferenceTCC.Equals("Name,Driver Code  Order By Surname, Forname"))
						lblDriverCode.Text = drivernameTCC + "," + lblDriverCode.Text;
				else if (driverReferenceTCC.Equals("Driver Code,Surname forename Order by reference"))
						lblDriverCode.Text = lblDriverCode.Text + "," + drivernameTCC;
			}
			if (lblDriverCode.Text == "")
				lblDriverCode.Text = drivernameTCC;

			// Tooltips are set once the buttons are in the host panel.
			ToolTipUsage();
		}
	
		/// <summary>
		/// Clears the host content panel and attaches a new driver list report chosen by strCaller,
		/// passing on the saved host panels. Any other caller code leaves the panel empty. Errors
		/// are only logged.
		/// </summary>
		private void cmdBack_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_PanelContent.Controls.Clear();
				
				if(strCaller.Equals("C"))
				{
					UICDriverListReport oDriverList = new UICDriverListReport();
					oDriverList.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
				}
				else if(strCaller.Equals("B"))
				{
					UIDriverListReport on = new UIDriverListReport();
					on.AttachToContentPanel(m_AppWindow, ref m_PanelContent, ref m_PanelContentNavigation, ref m_PanelCountryIdentifier);
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : "+ex.Message, "cmdBack_Click", "LAP.cs");
			}
		}

		/// <summary>
		/// Returns to page 1: first driver, start date and row 0. The backward buttons are turned
		/// off and the forward buttons on, then the page is repainted.
		/// </summary>
		private void cmdFirst_Click(object sender, System.EventArgs e)
		{
			try
			{
				iRec=0;

				iIndex=0;
				dtStartTemp=CommonFunctions.StringToDate(strStartDate);
				iPagePaint=1;
				cmdFirst.Enabled=false;
				cmdPrevious.Enabled=false;
				cmdNext.Enabled=true;
				cmdLast.Enabled=true;

				string driverReferenceTCC = Globals.GetInstance().Settings["DriverReferenceName"].ToString();	
				string drivernameTCC = ds.Tables[0].Rows[iRec]["KF_SUR_NM"].ToString() + "," + ds.Tables[0].Rows[iRec]["KF_FOR_NM"].ToString();

				lblDriverCode.Text = ds.Tables[0].Rows[iRec]["KF_DRV_ID_NO"].ToString(); 
				if (lblDriverCode.Text != "" && lblDriverCode.Text != "")
				{
					if (driverReferenceTCC.Equals("Name,Driver Code  Order By Surname, Forname"))
						lblDriverCode.Text = drivernameTCC + "," + lblDriverCode.Text;
					else if (driverReferenceTCC.Equals("Driver Code,Surname forename Order by reference"))
						lblDriverCode.Text = lblDriverCode.Text + "," + drivernameTCC;
				}
				if (lblDriverCode.Text == "")
					lblDriverCode.Text = drivernameTCC;

				lblPage.Text= ResourceHandler.GetValue("LAP.Page",Globals.GetInstance().Culture)+" "+iPagePaint+" "+ResourceHandler.GetValue("LAP.Of",Globals.GetInstance().Culture)+" "+iTotPage;
				// Refresh raises panelContent_Paint, which redraws from dtStartTemp through
				// DrawRow.
				panelContent.Refresh();
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : "+ex.Message, "cmdFirst_Click", "LAP.cs");
			}
		}

		/// <summary>
		/// Steps back one page. From a driver's first page it goes to the previous driver's last
		/// page; otherwise it moves 31 days earlier for the same driver. It then looks for that
		/// driver's first row on or after the new start date to set iRec and the driver label.
		/// </summary>
		private void cmdPrevious_Click(object sender, System.EventArgs e)
		{
			try
			{
                iPagePaint--;

				// A page starting at the start date is the driver's first page, so the previous
				// page is the last page of the previous driver.
				if(dtStartTemp==CommonFunctions.StringToDate(strStartDate))
				{
					iIndex--;
						
					TimeSpan tsTotDate=CommonFunctions.StringToDate(strEndDate).Subtract(CommonFunctions.StringToDate(strStartDate));
					// The last page begins Days%31 days before the end date. For 1 Jan to 15 Feb,
					// Days is 45 and 45%31 = 14, so the last page starts on 1 Feb and covers 15
					// days.
					int iModTotDate=tsTotDate.Days%31;

					dtStartTemp=CommonFunctions.StringToDate(strEndDate).Subtract(new TimeSpan(iModTotDate,0,0,0));
				}
				else
				{
					// Within one driver, pages are 31 days apart, the same step DrawRow and
					// cmdNext_Click use going forward.
					dtStartTemp=dtStartTemp.Subtract(new TimeSpan(31,0,0,0));
				}

				// Backward buttons stay on unless this is the first driver's first page; forward
				// buttons are always on after stepping back.
				if(iIndex==0 && dtStartTemp.Equals(CommonFunctions.StringToDate(strStartDate)))
				{
					cmdFirst.Enabled=false;
					cmdPrevious.Enabled=false;
				}
				else
				{
					cmdFirst.Enabled=true;
					cmdPrevious.Enabled=true;
				}
				cmdNext.Enabled=true;
				cmdLast.Enabled=true;

				// Scans all rows. The first row of this driver dated on or after dtStartTemp sets
				// iRec and the label and ends the scan; earlier rows of the driver only set the
				// label. If there is no such row, the label shows the driver's last row and iRec
				// keeps its value.
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					if(ds.Tables[0].Rows[i]["KF_DRV_CODE"].ToString()==strDrvCode[iIndex])
					{
						if(System.Convert.ToDateTime(ds.Tables[0].Rows[i]["KF_ACT_ST_DT"])>=dtStartTemp)
						{
							iRec=i;
							string driverReferenceTCC = Globals.GetInstance().Settings["DriverReferenceName"].ToString();	
							string drivernameTCC = ds.Tables[0].Rows[iRec]["KF_SUR_NM"].ToString() + "," + ds.Tables[0].Rows[iRec]["KF_FOR_NM"].ToString();

							lblDriverCode.Text = ds.Tables[0].Rows[i]["KF_DRV_ID_NO"].ToString(); 
							if (lblDriverCode.Text != "" && lblDriverCode.Text != "")
							{
								if (driverReferenceTCC.Equals("Name,Driver Code  Order By Surname, Forname"))
									lblDriverCode.Text = drivernameTCC + "," + lblDriverCode.Text;
								else if (driverReferenceTCC.Equals("Driver Code,Surname forename Order by reference"))
									lblDriverCode.Text = lblDriverCode.Text + "," + drivernameTCC;
							}
							if (lblDriverCode.Text == "")
								lblDriverCode.Text = drivernameTCC;
							
							break;
						}
					}
					if(ds.Tables[0].Rows[i]["KF_DRV_CODE"].ToString()==strDrvCode[iIndex])
					{
						string driverReferenceTCC = Globals.GetInstance().Settings["DriverReferenceName"].ToString();	
						string drivernameTCC = ds.Tables[0].Rows[i]["KF_SUR_NM"].ToString() + "," + ds.Tables[0].Rows[i]["KF_FOR_NM"].ToString();

						lblDriverCode.Text = ds.Tables[0].Rows[i]["KF_DRV_ID_NO"].ToString(); 
						if (lblDriverCode.Text != "" && lblDriverCode.Text != "")
						{
							if (driverReferenceTCC.Equals("Name,Driver Code  Order By Surname, Forname"))
								lblDriverCode.Text = drivernameTCC + "," + lblDriverCode.Text;
							else if (driverReferenceTCC.Equals("Driver Code,Surname forename Order by reference"))
								lblDriverCode.Text = lblDriverCode.Text + "," + drivernameTCC;
						}
						if (lblDriverCode.Text == "")
							lblDriverCode.Text = drivernameTCC;
					}
				}
				
				lblPage.Text= ResourceHandler.GetValue("LAP.Page",Globals.GetInstance().Culture)+" "+iPagePaint+" "+ResourceHandler.GetValue("LAP.Of",Globals.GetInstance().Culture)+" "+iTotPage;
				panelContent.Refresh();
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : "+ex.Message, "cmdPrevious_Click", "LAP.cs");
			}
		}

		/// <summary>
		/// Steps forward one page, continuing from where DrawRow stopped: iRec takes iTemp. dtTemp,
		/// the first undrawn day, starts the next page unless it is past the end date, in which
		/// case the next driver starts again at the start date. It therefore relies on
		/// panelContent_Paint having run for the current page.
		/// </summary>
		private void cmdNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				iRec=iTemp;
				iPagePaint++;

				if(dtTemp>CommonFunctions.StringToDate(strEndDate))
				{
					// A dtTemp past the end date means all of this driver's days have been shown.
					iIndex++;
					dtStartTemp=CommonFunctions.StringToDate(strStartDate);
					dtTemp=CommonFunctions.StringToDate(strStartDate);
				}
				else
				{
					dtStartTemp=dtTemp;
				}

				cmdFirst.Enabled=true;
				cmdPrevious.Enabled=true;
				// Forward buttons turn off only on the last driver, and only when the page after
				// this one would start past the end date. For example, with an end of 15 Feb and a
				// page starting 1 Feb, 1 Feb + 31 days falls after it.
				if(iIndex==strDrvCode.Length-1)
				{
					if(dtTemp.AddDays(31)>CommonFunctions.StringToDate(strEndDate))
					{
						cmdNext.Enabled=false;
						cmdLast.Enabled=false;
					}
					else
					{
						cmdNext.Enabled=true;
						cmdLast.Enabled=true;
					}
				}
				else
				{
					cmdNext.Enabled=true;
					cmdLast.Enabled=true;
				}

				int iRecCount=ds.Tables[0].Rows.Count;

				// The driver label comes from row iRec if it belongs to the current driver,
				// otherwise from the row before it, or from the table's last row when iRec is past
				// the end.
				if(iRec<ds.Tables[0].Rows.Count)
				{
					if(ds.Tables[0].Rows[iRec]["KF_DRV_CODE"].ToString()==strDrvCode[iIndex])
					{
						string driverReferenceTCC = Globals.GetInstance().Settings["DriverReferenceName"].ToString();	
						string drivernameTCC = ds.Tables[0].Rows[iRec]["KF_SUR_NM"].ToString() + "," + ds.Tables[0].Rows[iRec]["KF_FOR_NM"].ToString();

						lblDriverCode.Text = ds.Tables[0].Rows[iRec]["KF_DRV_ID_NO"].ToString(); 
						if (lblDriverCode.Text != "" && lblDriverCode.Text != "")
						{
							if (driverReferenceTCC.Equals("Name,Driver Code  Order By Surname, Forname"))
								lblDriverCode.Text = drivernameTCC + "," + lblDriverCode.Text;
							else if (driverReferenceTCC.Equals("Driver Code,Surname forename Order by reference"))
								lblDriverCode.Text = lblDriverCode.Text + "," + drivernameTCC;
						}
						if (lblDriverCode.Text == "")
							lblDriverCode.Text = drivernameTCC;
					}
					else
					{
						string driverReferenceTCC = Globals.GetInstance().Settings["DriverReferenceName"].ToString();	
						string drivernameTCC = ds.Tables[0].Rows[iRec-1]["KF_SUR_NM"].ToString() + "," + ds.Tables[0].Rows[iRec-1]["KF_FOR_NM"].ToString();

						lblDriverCode.Text = ds.Tables[0].Rows[iRec-1]["KF_DRV_ID_NO"].ToString(); 
						if (lblDriverCode.Text != "" && lblDriverCode.Text != "")
						{
							if (driverReferenceTCC.Equals("Name,Driver Code  Order By Surname, Forname"))
								lblDriverCode.Text = drivernameTCC + "," + lblDriverCode.Text;
							else if (driverReferenceTCC.Equals("Driver Code,Surname forename Order by reference"))
								lblDriverCode.Text = lblDriverCode.Text + "," + drivernameTCC;
						}
						if (lblDriverCode.Text == "")
							lblDriverCode.Text = drivernameTCC;
					}
				}
				else
				{
					string driverReferenceTCC = Globals.GetInstance().Settings["DriverReferenceName"].ToString();	
					string drivernameTCC = ds.Tables[0].Rows[iRecCount-1]["KF_SUR_NM"].ToString() + "," + ds.Tables[0].Rows[iRecCount-1]["KF_FOR_NM"].ToString();

					lblDriverCode.Text = ds.Tables[0].Rows[iRecCount-1]["KF_DRV_ID_NO"].ToString(); 
					if (lblDriverCode.Text != "" && lblDriverCode.Text != "")
					{
						if (driverReferenceTCC.Equals("Name,Driver Code  Order By Surname, Forname"))
							lblDriverCode.Text = drivernameTCC + "," + lblDriverCode.Text;
						else if (driverReferenceTCC.Equals("Driver Code,Surname forename Order by reference"))
							lblDriverCode.Text = lblDriverCode.Text + "," + drivernameTCC;
					}
					if (lblDriverCode.Text == "")
						lblDriverCode.Text = drivernameTCC;
				}

				lblPage.Text= ResourceHandler.GetValue("LAP.Page",Globals.GetInstance().Culture)+" "+iPagePaint+" "+ResourceHandler.GetValue("LAP.Of",Globals.GetInstance().Culture)+" "+iTotPage;
				panelContent.Refresh();
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : "+ex.Message, "cmdNext_Click", "LAP.cs");
			}
		}

		/// <summary>
		/// Jumps to the last page: last driver, page iTotPage, starting Days%31 days before the end
		/// date. iRec and the label come from that driver's first row dated on or after that start.
		/// </summary>
		private void cmdLast_Click(object sender, System.EventArgs e)
		{
			try
			{
				TimeSpan tsTotDate=CommonFunctions.StringToDate(strEndDate).Subtract(CommonFunctions.StringToDate(strStartDate));
				int iModTotDate=tsTotDate.Days%31;

				DateTime dtEnd=CommonFunctions.StringToDate(strEndDate);
				dtStartTemp=dtEnd.Subtract(new TimeSpan(iModTotDate,0,0,0));

				iIndex=strDrvCode.Length-1;
				iPagePaint=iTotPage;
				cmdFirst.Enabled=true;
				cmdPrevious.Enabled=true;
				cmdNext.Enabled=false;
				cmdLast.Enabled=false;

				bool boolLoop=false;
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					if(ds.Tables[0].Rows[i]["KF_DRV_CODE"].ToString()==strDrvCode[iIndex])
					{
						if(System.Convert.ToDateTime(ds.Tables[0].Rows[i]["KF_ACT_ST_DT"])>=dtStartTemp)
						{
							iRec=i;
							string driverReferenceTCC = Globals.GetInstance().Settings["DriverReferenceName"].ToString();	
							string drivernameTCC = ds.Tables[0].Rows[iRec]["KF_SUR_NM"].ToString() + "," + ds.Tables[0].Rows[iRec]["KF_FOR_NM"].ToString();

							lblDriverCode.Text = ds.Tables[0].Rows[iRec]["KF_DRV_ID_NO"].ToString(); 
							if (lblDriverCode.Text != "" && lblDriverCode.Text != "")
							{
								if (driverReferenceTCC.Equals("Name,Driver Code  Order By Surname, Forname"))
									lblDriverCode.Text = drivernameTCC + "," + lblDriverCode.Text;
								else if (driverReferenceTCC.Equals("Driver Code,Surname forename Order by reference"))
									lblDriverCode.Text = lblDriverCode.Text + "," + drivernameTCC;
							}
							if (lblDriverCode.Text == "")
								lblDriverCode.Text = drivernameTCC;

							boolLoop=true;
							break;
						}
					}
				}
				// With no such row, iRec and the label fall back to the final row of the table.
				if(!boolLoop)
				{
					iRec=ds.Tables[0].Rows.Count-1;
					string driverReferenceTCC = Globals.GetInstance().Settings["DriverReferenceName"].ToString();	
					string drivernameTCC = ds.Tables[0].Rows[iRec]["KF_SUR_NM"].ToString() + "," + ds.Tables[0].Rows[iRec]["KF_FOR_NM"].ToString();

					lblDriverCode.Text = ds.Tables[0].Rows[iRec]["KF_DRV_ID_NO"].ToString(); 
					if (lblDriverCode.Text != "" && lblDriverCode.Text != "")
					{
						if (driverReferenceTCC.Equals("Name,Driver Code  Order By Surname, Forname"))
							lblDriverCode.Text = drivernameTCC + "," + lblDriverCode.Text;
						else if (driverReferenceTCC.Equals("Driver Code,Surname forename Order by reference"))
							lblDriverCode.Text = lblDriverCode.Text + "," + drivernameTCC;
					}
					if (lblDriverCode.Text == "")
						lblDriverCode.Text = drivernameTCC;
				}

				lblPage.Text= ResourceHandler.GetValue("LAP.Page",Globals.GetInstance().Culture)+" "+iPagePaint+" "+ResourceHandler.GetValue("LAP.Of",Globals.GetInstance().Culture)+" "+iTotPage;
				panelContent.Refresh();
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : "+ex.Message, "cmdLast_Click", "LAP.cs");
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// LAP
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "LAP";
			this.ResumeLayout(false);

		}
		#endregion

		#region Fill Dataset
		/// <summary>
		/// Asks the business layer to fill ds for the date range and the given driver ids, and
		/// returns its result code. Table 1 must exist after the call: its KF_DRV_CODE values, in
		/// row order, become strDrvCode, which fixes the driver order for paging and printing.
		/// </summary>
		private int FillDataset()
		{
			int iError=0;
			iError=new BOReports().FillLAPDataset(strStartDate,strEndDate,strDrvCodeAll,ref ds);

			strDrvCode=new string[ds.Tables[1].Rows.Count];
			for(int i=0;i<ds.Tables[1].Rows.Count;i++)
			{
				strDrvCode[i]=ds.Tables[1].Rows[i]["KF_DRV_CODE"].ToString();
			}
			return iError;
		}
		#endregion

		// Enabled graph panel paint
		private void panelContent_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Every repaint redraws the whole page from dtStartTemp; errors are logged, not shown.
			try
			{
				DateTime dtEnd=CommonFunctions.StringToDate(strEndDate);
				DateTime dtStart=dtStartTemp;
				DrawRow(dtStart,dtEnd);
      }
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error: "+ex.Message,"panelContent_Paint","LAP.cs");
			}
		}
			
    /// <summary>
    /// Draws up to 31 day rows for driver strDrvCode[iIndex] from dtStart to dtEnd onto
    /// panelContent, consuming table 0 rows from iRec. It leaves iTemp at the first row not
    /// consumed and dtTemp at the first day not drawn, and cmdNext_Click reads both.
    /// </summary>
    private void DrawRow(DateTime dtStart,DateTime dtEnd)
		{
			// Starting from iRec on every call means repeated paints of the same page give the
			// same iTemp and dtTemp.
			iTemp=iRec;

			int iLineIncr=0;
			int iDayCount=0;
			String strDate=null;
			Font fnt=new Font(System.Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)System.Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			
			Pen pn=new Pen(Color.Black);
			// Drawing goes to a Graphics created for the panel, not to the Paint event's Graphics.
			Graphics gph=panelContent.CreateGraphics();

			int iColorLeftMargin=0,iColorWidth=0;
			SolidBrush br=new SolidBrush(Color.Black);
			DateTime dtDay=new DateTime();
			string strTemp=null;
			string[] strValues;

			strTemp=Globals.GetInstance().Settings["AbbrForDriving"].ToString();
			strValues=strTemp.Split(',');
			int iColorRefRed=System.Convert.ToInt32(strValues[0]);
			int iColorRefGreen=System.Convert.ToInt32(strValues[1]);
			int iColorRefBlue=System.Convert.ToInt32(strValues[2]);

			SolidBrush drvBrush=new SolidBrush(Color.FromArgb(iColorRefRed,iColorRefGreen,iColorRefBlue));

			strTemp=Globals.GetInstance().Settings["AddrForActiveTime"].ToString();
			strValues=strTemp.Split(',');
			iColorRefRed=System.Convert.ToInt32(strValues[0]);
			iColorRefGreen=System.Convert.ToInt32(strValues[1]);
			iColorRefBlue=System.Convert.ToInt32(strValues[2]);
				
			SolidBrush actBrush=new SolidBrush(Color.FromArgb(iColorRefRed,iColorRefGreen,iColorRefBlue));

			strTemp=Globals.GetInstance().Settings["AbbrForPassiveTime"].ToString();
			strValues=strTemp.Split(',');
			iColorRefRed=System.Convert.ToInt32(strValues[0]);
			iColorRefGreen=System.Convert.ToInt32(strValues[1]);
			iColorRefBlue=System.Convert.ToInt32(strValues[2]);

			SolidBrush passBrush=new SolidBrush(Color.FromArgb(iColorRefRed,iColorRefGreen,iColorRefBlue));

			strTemp=Globals.GetInstance().Settings["AbbrForRestingTime"].ToString();
			strValues=strTemp.Split(',');
			iColorRefRed=System.Convert.ToInt32(strValues[0]);
			iColorRefGreen=System.Convert.ToInt32(strValues[1]);
			iColorRefBlue=System.Convert.ToInt32(strValues[2]);

			SolidBrush restBrush=new SolidBrush(Color.FromArgb(iColorRefRed,iColorRefGreen,iColorRefBlue));
			
			// iDayCount <= 30 allows 31 rows, the same limit as printing.
			while(iDayCount<=30 && dtStart<=dtEnd)
			{
				strDate=CommonFunctions.DateToString(dtStart);
				dtDay=CommonFunctions.StringToDate(strDate);
				// Axis runs from x 80 to 800 (iPaint + 80), which is 720 px.
				gph.DrawLine(pn, iLeftMarginPaint, iTopMarginPaint+iLineIncr, iPaint+80, iTopMarginPaint+iLineIncr);
				gph.DrawString(dtDay.ToString("ddd dd.MM"), fnt, br, iDatexPaint, iDateyPaint+iLineIncr);
								
				int i=0,j=0;
				// A tick every 30 px, each labelled, with labels 0 to 24.
				while(j<=iPaint)
				{
					gph.DrawLine(pn, (iLeftMarginPaint+j), iTopMarginPaint+iLineIncr, (iLeftMarginPaint+j), (iTopMarginPaint+4+iLineIncr)); 
					gph.DrawString(i.ToString(), fnt, br, (iLeftMarginPaint-4+j), (iTopMarginPaint+10+iLineIncr));
					i++;
					j=j+30;
				}
				// Row handling matches CaptureScreen: consecutive rows for this day and driver are
				// drawn, and the first row that does not match ends the day and becomes the next
				// start row.
				for(int i2=iTemp;;i2++)
				{
                    if (i2<ds.Tables[0].Rows.Count && dtStart == System.Convert.ToDateTime(ds.Tables[0].Rows[i2]["KF_ACT_ST_DT"]) && ds.Tables[0].Rows[i2]["KF_DRV_CODE"].ToString() == strDrvCode[iIndex])
					{
						// draw rectangle
						iColorLeftMargin=iLeftMarginPaint+System.Convert.ToInt32(ds.Tables[0].Rows[i2]["KF_ACT_ST_TM"])/2;
						iColorWidth=System.Convert.ToInt32(ds.Tables[0].Rows[i2]["KF_ACT_DUR"])/2;
						if(ds.Tables[0].Rows[i2]["KF_ACT_TYPE"].ToString()=="1")
						{
							gph.FillRectangle(drvBrush, iColorLeftMargin, iDrvPainty+iLineIncr, iColorWidth, iDrvPaint); 						
						}
						if(ds.Tables[0].Rows[i2]["KF_ACT_TYPE"].ToString()=="2")
						{
							gph.FillRectangle(actBrush, iColorLeftMargin, iActPainty+iLineIncr, iColorWidth, iActPaint); 						
						}
						if(ds.Tables[0].Rows[i2]["KF_ACT_TYPE"].ToString()=="3")
						{
							gph.FillRectangle(passBrush, iColorLeftMargin, iPassPainty+iLineIncr, iColorWidth, iPassPaint); 						
						}
						if(ds.Tables[0].Rows[i2]["KF_ACT_TYPE"].ToString()=="4")
						{
							gph.FillRectangle(restBrush, iColorLeftMargin, iRestPainty+iLineIncr, iColorWidth, iRestPaint); 						
						}
					}
					else
					{
						iTemp=i2;
						// Screen rows are 60 px apart.
						iLineIncr=iLineIncr+iDiffRecordsPaint;
						dtStart=dtStart.AddDays(1);
						iDayCount++;
						break;
					}
				}
			}
			// This is the day after the end date when the range is finished, otherwise the start
			// plus 31 days.
			dtTemp=dtStart;
			fnt.Dispose();
			br.Dispose();
			actBrush.Dispose();
			passBrush.Dispose();
			drvBrush.Dispose();
			restBrush.Dispose();
			pn.Dispose();
			gph.Dispose();
		}

		/// <summary>
		/// This method loads the Text to the Tool tips according to the Language selected.
		/// </summary>
		private void ToolTipUsage()
		{
			try
			{
				Logger.GetInstance().Log("Loading the ToolTips","ToolTipUsage","LAP.cs");
				// Tooltips are set only when the "Hint" setting converts to true. A value
				// Convert.ToBoolean cannot read throws, and the message box below is shown.
				bool bValue=System.Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if(bValue==true)
				{
					ToolTip ttopTB = new ToolTip();
					ttopTB.AutoPopDelay = 5000;
					ttopTB.InitialDelay = 10;
					ttopTB.ReshowDelay = 500;
					ttopTB.ShowAlways = true;
					ttopTB.SetToolTip(cmdBack, ResourceHandler.GetValue("DriverListCrystalReport.TTCmdBack", Globals.GetInstance().Culture));
					ttopTB.SetToolTip(cmdFirst, ResourceHandler.GetValue("DriverDetails.cmdFirstToolTip", Globals.GetInstance().Culture));
					ttopTB.SetToolTip(cmdNext, ResourceHandler.GetValue("DriverDetails.cmdNextToolTip", Globals.GetInstance().Culture));
					ttopTB.SetToolTip(cmdLast, ResourceHandler.GetValue("DriverDetails.cmdLastToolTip", Globals.GetInstance().Culture));
					ttopTB.SetToolTip(cmdPrevious, ResourceHandler.GetValue("DriverDetails.cmdPreviousToolTip", Globals.GetInstance().Culture));
					ttopTB.SetToolTip(cmdPrint,ResourceHandler.GetValue("LAP.PrintTP", Globals.GetInstance().Culture));
				}
				
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error :"+ex.Message,"ToolTipUsage","LAP.cs");
				MessageBox.Show(ResourceHandler.GetValue("TcoFS.ToolTip", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
