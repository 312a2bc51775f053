/*
 * Builds a Crystal Reports daily driver activity report from values held in static fields of
 * UIDriverListReport: the drivers, the period, the site and the date mode. The constructor lays
 * out its controls. It then picks unit factors and localized headers from the global settings and
 * builds one of three SQL queries by date mode to fill a typed dataset. It rewrites slot, driving
 * and card status codes into localized text and may also fill a second table of site drivers with
 * no activity. Finally it writes labels into the report's formula fields and binds the report to
 * the viewer. AttachToContentPanel moves the viewer and the header controls into the main window's
 * panels, the Back button puts a new UIDriverListReport in their place, and the static m_flag
 * records whether a report was bound.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using BribeRix;
using System.Data.SqlClient;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using CrystalDecisions.CrystalReports.Engine;
using System.Resources;
using System.Globalization;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Shown as a Form, but its controls are reparented into the host window's panels by
	/// AttachToContentPanel rather than displayed in the form itself, and all report work happens
	/// in the constructor.
	/// </summary>
	public class UIDailyDriverActivityProtocol : System.Windows.Forms.Form
			
	{
	
		/// <summary>
		/// Host window and panels stored by AttachToContentPanel. m_cmdBack_Click reads them to
		/// hand the same panels to the driver list screen, so they stay null until
		/// AttachToContentPanel has run.
		/// </summary>
		private MainWindow m_AppWindow = null;
		private Panel m_PanelContent = null;
		private Panel m_PanelContentNavigation = null;
		private Panel m_PanelCountryIdentifier = null;

		private UIDailyDriverActivityProtocol m_ObjRef;
		internal System.Windows.Forms.Label m_lblEvaluationMonth;
		internal System.Windows.Forms.Label m_lblSite;
		internal System.Windows.Forms.ComboBox m_cboSite;
		private System.Windows.Forms.TextBox m_txtEvaluationMonth;
		internal System.Windows.Forms.Button m_cmdMonthValue;
		internal System.Windows.Forms.Button m_cmdBack;
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		private CrystalDecisions.Windows.Forms.CrystalReportViewer m_crystalReportViewer1;
		/// <summary>
		/// Static, so it holds the outcome of the most recently constructed instance. It is true
		/// only after a report has been bound to the viewer. It is set false when no drivers were
		/// selected or no rows came back. If an exception is caught, it keeps its previous value.
		/// </summary>
		public static bool m_flag=false;
		#region Constructor
		/// <summary>
		/// Lays out the controls by hand, then runs the whole query-and-bind sequence. Any
		/// exception inside the try block is logged and shown as a generic report error instead of
		/// being thrown to the caller.
		/// </summary>
		public UIDailyDriverActivityProtocol()
		{
			ResourceManager resource = new ResourceManager (typeof (UIDriverListCrystalReport));    

			// Controls are created first and layout is suspended, so the property assignments
			// below do not trigger repeated layout passes until ResumeLayout.
			this.panelContentNavBar = new System.Windows.Forms.Panel();
			this.m_cmdBack = new System.Windows.Forms.Button();
			this.panelCountryIdentifier = new System.Windows.Forms.Panel();
			this.m_cmdMonthValue = new System.Windows.Forms.Button();
			this.m_txtEvaluationMonth = new System.Windows.Forms.TextBox();
			this.m_lblEvaluationMonth = new System.Windows.Forms.Label();
			this.m_lblSite = new System.Windows.Forms.Label();
			this.m_cboSite = new System.Windows.Forms.ComboBox();
			this.m_crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.panelContentNavBar.SuspendLayout();
			this.panelCountryIdentifier.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelContentNavBar
			// 
			this.panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(51, 102, 153);
			this.panelContentNavBar.Controls.Add(this.m_cmdBack);
			this.panelContentNavBar.Location = new System.Drawing.Point(144, 88);
			this.panelContentNavBar.Name = "panelContentNavBar";
			this.panelContentNavBar.Size = new System.Drawing.Size(666, 54);
			this.panelContentNavBar.TabIndex = 35;
			// 
			// m_cmdBack
			// 
			this.m_cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
			// Font family and size come from the global FontName and FontSize tables under the
			// "ContentNavBar" key. The size value is converted from whatever type the table holds
			// into the float the Font constructor needs.
			this.m_cmdBack.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// The icon is loaded from disk under the configured IconLocation folder, so a missing
			// file throws here, before the try block that guards the report work.
			this.m_cmdBack.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "ARW04LT.ICO");
			this.m_cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdBack.Location = new System.Drawing.Point(16, 7);
			this.m_cmdBack.Name = "m_cmdBack";
			this.m_cmdBack.Size = new System.Drawing.Size(86, 40);
			this.m_cmdBack.TabIndex = 15;
			// Button text is looked up per culture from the "DriverListCrystalReport" resource
			// keys, which this screen shares for its shared labels.
			this.m_cmdBack.Text = ResourceHandler.GetValue("DriverListCrystalReport.Back", Globals.GetInstance().Culture);
			this.m_cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// Back is the only interactive control wired here. The month button has no handler
			// attached, and the month text box and site combo box are disabled, so they only
			// display values.
			this.m_cmdBack.Click += new System.EventHandler(this.m_cmdBack_Click);
			// 
			// panelCountryIdentifier
			// 
			this.panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(254, 153, 0);
			this.panelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
			this.panelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
			this.panelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
			this.panelCountryIdentifier.Controls.Add(this.m_lblSite);
			this.panelCountryIdentifier.Controls.Add(this.m_cboSite);
			this.panelCountryIdentifier.Location = new System.Drawing.Point(144, 51);
			this.panelCountryIdentifier.Name = "panelCountryIdentifier";
			this.panelCountryIdentifier.Size = new System.Drawing.Size(664, 36);
			this.panelCountryIdentifier.TabIndex = 36;
			// 
			// m_cmdMonthValue
			// 
			this.m_cmdMonthValue.BackColor = System.Drawing.SystemColors.Control;
			this.m_cmdMonthValue.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "Change Month.JPG");
			this.m_cmdMonthValue.Location = new System.Drawing.Point(222, 10);
			this.m_cmdMonthValue.Name = "m_cmdMonthValue";
			this.m_cmdMonthValue.Size = new System.Drawing.Size(24, 23);
			this.m_cmdMonthValue.TabIndex = 19;
			this.m_cmdMonthValue.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// Colour is read from the FontColour table under "CountryIdentifier" and cast straight
			// to Color, so the table entry must hold a Color value.
			this.m_cmdMonthValue.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			// 
			// m_txtEvaluationMonth
			// 
			this.m_txtEvaluationMonth.Enabled = false;
			// Disabled; it only shows the evaluation month string taken from UIDriverListReport
			// further down.
			this.m_txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
			this.m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
			this.m_txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
			this.m_txtEvaluationMonth.TabIndex = 18;
			this.m_txtEvaluationMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_txtEvaluationMonth.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			// 
			// m_lblEvaluationMonth
			// 
			this.m_lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
			this.m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
			this.m_lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
			this.m_lblEvaluationMonth.TabIndex = 17;
			this.m_lblEvaluationMonth.Text = ResourceHandler.GetValue("DriverListCrystalReport.EvaluationMonth", Globals.GetInstance().Culture);
			this.m_lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_lblSite
			// 
			this.m_lblSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lblSite.Location = new System.Drawing.Point(453, 13);
			this.m_lblSite.Name = "m_lblSite";
			this.m_lblSite.Size = new System.Drawing.Size(69, 17);
			this.m_lblSite.TabIndex = 16;
			this.m_lblSite.Text = ResourceHandler.GetValue("DriverListCrystalReport.Site", Globals.GetInstance().Culture);
			this.m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_cboSite
			// 
			this.m_cboSite.Enabled = false;
			// Disabled site box; its Text is set later from UIDriverListReport.m_strSiteName, and
			// it never gets list items here.
			this.m_cboSite.ItemHeight = 16;
			this.m_cboSite.Location = new System.Drawing.Point(522, 10);
			this.m_cboSite.Name = "m_cboSite";
			this.m_cboSite.Size = new System.Drawing.Size(132, 24);
			this.m_cboSite.TabIndex = 15;
			this.m_cboSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_cboSite.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
			// 
			// m_crystalReportViewer1
			// 
			this.m_crystalReportViewer1.ActiveViewIndex = -1;
			// ActiveViewIndex -1 leaves the viewer with no active view until a report source is
			// assigned. The group tree is hidden, and Zoom(1) is applied here and again on attach.
			this.m_crystalReportViewer1.Location = new System.Drawing.Point(10, 10);
			this.m_crystalReportViewer1.Name = "m_crystalReportViewer1";
			this.m_crystalReportViewer1.Size = new System.Drawing.Size(825, 600);
			this.m_crystalReportViewer1.TabIndex = 37;
			this.m_crystalReportViewer1.ShowGroupTreeButton = false;
			this.m_crystalReportViewer1.DisplayGroupTree = false;
			this.m_crystalReportViewer1.Zoom(1);
			// 
			// Form
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			// These are form-level sizes only; the real placement happens when
			// AttachToContentPanel moves the controls into the host panels.
			this.ClientSize = new System.Drawing.Size(816, 585);
			this.Controls.Add(this.m_crystalReportViewer1);
			this.Controls.Add(this.panelContentNavBar);
			this.Controls.Add(this.panelCountryIdentifier);
			// The form is given the driver list report's name rather than its own class name.
			this.Name = "UIDriverListCrystalReport";
			this.Text = "KISCAN";
			// Setting the global help context at construction makes help for topic "RDD1" active
			// as soon as this screen is built, even before it is attached.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["RDD1"]);
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.panelContentNavBar.ResumeLayout(false);
			this.panelCountryIdentifier.ResumeLayout(false);
			this.ResumeLayout(false);

			// The tooltip is attached only to the Back button. It appears after 1000 ms, stays for
			// 5000 ms, reshows after 500 ms, and shows even when the form is not active.
			ToolTip toolTip = new ToolTip();
			toolTip.AutoPopDelay = 5000;
			toolTip.InitialDelay = 1000;
			toolTip.ReshowDelay = 500;
			toolTip.ShowAlways = true;
			toolTip.SetToolTip(this.m_cmdBack, ResourceHandler.GetValue("DriverListCrystalReport.TTCmdBack", Globals.GetInstance().Culture));

			// The evaluation month is read from a static field of the driver list screen, so that
			// screen must have set it before this one is constructed.
			m_txtEvaluationMonth.Text = UIDriverListReport.m_strEvaluationMonthDate;

			try
			{
				// These three localized labels identify the date modes. Later code compares the
				// chosen mode in UIDriverListReport.m_strDateFormat against them after trimming,
				// so the mode string and these resources must be in the same culture.
				string strActivityDate = ResourceHandler.CrystalGetValue("ActivityDateDR.True", Globals.GetInstance().Culture);
				string strDateOfChart = ResourceHandler.CrystalGetValue("DateOfChart.True", Globals.GetInstance().Culture);
				string strReadingDate = ResourceHandler.CrystalGetValue("ReadingDate.True", Globals.GetInstance().Culture);
				string strDistanceHeader = null;
				string strFuelHeader = null;
				string strDistanceUnit = null;
				string strVolumeUnit = null;
				string strAvgSpeedHeader = null;
				string strSpeedUnit = null;
				string strConsumptionHeader = null;
				string strConsumptionUnit = null;
				// Typed dataset that receives the activity rows as table "V_DDAP1" and, when
				// fetched, the no-activity drivers as "V_DDAP11".
				Dataset3 dsReport = new Dataset3();
				string strDateFormat = UIDriverListReport.m_strDateFormat;
				ReportClass objReport = null;
				// The report class comes from the BribeRix library. Its main section is bound to
				// V_DDAP1, and its subreport "DailyMissingDriver" is bound to V_DDAP11.
				objReport = new BribeRix.DailyDriverActivityDate();
				m_cboSite.Text = UIDriverListReport.m_strSiteName;
				string[] strDriverName = UIDriverListReport.strDriverName;
				string[] strDriverIdNumber = UIDriverListReport.strDriverIdNumber;
				string strStartDate = UIDriverListReport.startDate;
				string strEndDate = UIDriverListReport.endDate;
				// Apostrophes are doubled because this name is placed inside single-quoted Crystal
				// formula text for the Site and SiteN formulas.
				string strSiteName = UIDriverListReport.m_strSiteName.Replace("'", "''");
				int iSiteID = UIDriverListReport.m_iSiteID;
				// The connection is fetched once and passed to both SqlDataAdapter instances. A
				// data adapter opens and closes a closed connection around Fill by itself.
				SqlConnection objConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
				// The factors are kept as strings because they are spliced into the SQL text and
				// multiplied there. For example, with "0.62137" an odometer reading of 1000 comes
				// out as 621.37.
				string strDistanceFactor = "0";
				string strVolumeFactor = "0";

				string strDistance = Convert.ToString(Globals.GetInstance().Settings["Distance"]);
				// The comparison is exact and case-sensitive. Any Distance setting other than "Km"
				// takes the second branch with factor 0.62137 and the "DistanceInM" header and
				// unit.
				if (strDistance == "Km")
				{
					strDistanceFactor = "1";
					strDistanceHeader = ResourceHandler.CrystalGetValue("DDAP.DistanceInKM", Globals.GetInstance().Culture);
					strDistanceUnit = ResourceHandler.CrystalGetValue("DDAP.km", Globals.GetInstance().Culture);
				}
				else
				{
					strDistanceFactor = "0.62137";
					strDistanceHeader = ResourceHandler.CrystalGetValue("DDAP.DistanceInM", Globals.GetInstance().Culture);
					strDistanceUnit = ResourceHandler.CrystalGetValue("DDAP.kmM", Globals.GetInstance().Culture);
				}

				string strVolume = Convert.ToString(Globals.GetInstance().Settings["Volume"]);
				// Only the exact setting "Litre" keeps volumes unscaled. Any other value
				// multiplies fuel figures by 0.22, so 50 becomes 11 in the FC and SUM_FC columns.
				if (strVolume == "Litre")
				{
					strVolumeFactor = "1";
					strFuelHeader = ResourceHandler.CrystalGetValue("DDAP.FuelConL", Globals.GetInstance().Culture);
					strVolumeUnit = ResourceHandler.CrystalGetValue("DDAP.LitreL", Globals.GetInstance().Culture);
				}
				else
				{
					strVolumeFactor = "0.22";
					strFuelHeader = ResourceHandler.CrystalGetValue("DDAP.FuelConG", Globals.GetInstance().Culture);
					strVolumeUnit = ResourceHandler.CrystalGetValue("DDAP.LitreG", Globals.GetInstance().Culture);
				}

				string strSpeed = Convert.ToString(Globals.GetInstance().Settings["Speed"]);
				// The speed setting chooses only the header and unit text. The SQL scales AvgSpd
				// by the distance factor instead, so a stored 80 becomes 49.7096 whenever Distance
				// is not "Km", whatever this setting says.
				if (strSpeed == "Km/hr")
				{
					strAvgSpeedHeader = ResourceHandler.CrystalGetValue("DDAP.AvgSpdK", Globals.GetInstance().Culture);
					strSpeedUnit = ResourceHandler.CrystalGetValue("DDAP.AverageSpeedSK", Globals.GetInstance().Culture);
				}
				else
				{
					strAvgSpeedHeader = ResourceHandler.CrystalGetValue("DDAP.AvgSpdM", Globals.GetInstance().Culture);
					strSpeedUnit = ResourceHandler.CrystalGetValue("DDAP.AverageSpeedSM", Globals.GetInstance().Culture);
				}

				string strConsumption = Convert.ToString(Globals.GetInstance().Settings["Consumption"]);
				// Either "UnitPerKm" or "UnitPerLitre" selects the first consumption header pair.
				// Every other value, including an empty setting, selects the "1"-suffixed pair.
				if (strConsumption == "UnitPerKm" || strConsumption == "UnitPerLitre")
				{
					strConsumptionHeader = ResourceHandler.CrystalGetValue("DDAP.Consumption", Globals.GetInstance().Culture);
					strConsumptionUnit = ResourceHandler.CrystalGetValue("DDAP.ConsumptionK", Globals.GetInstance().Culture);
				}
				else
				{
					strConsumptionHeader = ResourceHandler.CrystalGetValue("DDAP.Consumption1", Globals.GetInstance().Culture);
					strConsumptionUnit = ResourceHandler.CrystalGetValue("DDAP.ConsumptionK1", Globals.GetInstance().Culture);
				}

				// The exact text of this setting picks the ORDER BY appended to each query. A
				// value matching neither known string leaves the rows in the order the server
				// returns them.
				string strDriverReference = Globals.GetInstance().Settings["DriverReferenceName"].ToString();
				SqlDataAdapter objAdapter = null;

				// With no selected drivers nothing is queried, m_flag becomes false, and the
				// viewer is only rescaled further down.
				if (strDriverName.Length > 0)
				{
					string strDriverCodes = null;
					// Builds the IN list of parameter names. For three drivers the text is
					// "@DriverCode0,@DriverCode1,@DriverCode2". The comma test counts against the
					// id array, so the list is well formed when both arrays have the same length.
					for (int iDriver = 0; iDriver < strDriverName.Length; iDriver++)
					{
						strDriverCodes += "@DriverCode" + iDriver;
						if (iDriver != strDriverIdNumber.Length - 1)
						{
							strDriverCodes += ",";
						}
					}

					// Report title in the current culture, set before the data source so it
					// applies whichever query runs.
					objReport.SummaryInfo.ReportTitle = ResourceHandler.GetValue("DDAP.Title", Globals.GetInstance().Culture);

					// The period strings are parsed with the current culture and rewritten as
					// MM/dd/yyyy, which matches the SQL Server style 101 conversions the queries
					// apply to both bounds.
					string strStart = DateTime.Parse(strStartDate).ToString("MM/dd/yyyy");
					string strEnd = DateTime.Parse(strEndDate).ToString("MM/dd/yyyy");
					string strQuery = null;

					// Activity-date mode filters by each activity's start day and splits a chart's
					// odometer range over its days. The split is in proportion to each day's
					// driving time in V_DDAP2 (act 'D') against the chart's total driving, and a
					// total of 0 is treated as 1 so the division never fails.
					if (strDateFormat.Trim().Equals(strActivityDate.Trim()))
					{
						// KF_ST_ODO is the chart start reading on the chart's first day. On later
						// days it is the finish reading minus that day's share; for example, start
						// 1000, finish 1300 and 100 of 300 driving units give 1300 - 100 = 1200.
						// It is -1 if either reading is -1. KF_FN_ODO mirrors this: on the first
						// day of a multi-day chart it is 1000 + 200 = 1200 for 200 driving units.
						strQuery = "SELECT b.kf_act_st_dt,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,ISNULL(a.KF_SOURCE_DC, 'N') as KF_SOURCE_DC,a.VehIdNo,dbo.GetOvernightStLoc(b.kf_act_st_dt,b.kf_chart_code) AS KF_ST_LOC,CASE b.kf_act_st_dt WHEN a.kf_chart_st_dt THEN (Convert(float(8),kf_st_odo)*(Replace('"
							+ strDistanceFactor
							+ "',',','.'))) ELSE (case when(kf_st_odo = -1 OR kf_fn_odo = -1) then(-1) else(Convert(float(8),(convert(int,floor(kf_fn_odo-ISNULL((select sum(kf_act_dur) from V_DDAP2 c where c.kf_chart_code=b.kf_chart_code and c.kf_act_st_dt=b.kf_act_st_dt and c.act='D'),0)* (convert(float,(kf_fn_odo - kf_st_odo)) / (Select ISNULL((CASE kf_tot_driving WHEN 0 THEN 1 ELSE kf_tot_driving END),1) FROM V_CHARTSUMMARY cc WHERE cc.kf_chart_code=b.kf_chart_code and cc.kf_chart_st_dt=a.kf_chart_st_dt))))))*(Replace('"
							+ strDistanceFactor
							+ "',',','.'))) end) END as KF_ST_ODO,dbo.GetOvernightFnLoc(b.kf_act_st_dt,b.kf_chart_code) AS KF_FN_LOC,case when(a.kf_chart_st_dt = a.kf_chart_fn_dt) then(Convert(float(8),kf_fn_odo)*(Replace('"
							+ strDistanceFactor
							+ "',',','.'))) else(CASE b.kf_act_st_dt WHEN a.kf_chart_st_dt THEN (case when(kf_st_odo = -1 OR kf_fn_odo = -1) then(-1) else(Convert(float(8),(convert(integer,floor(kf_st_odo + ISNULL((select sum(kf_act_dur) from V_DDAP2 c where c.kf_chart_code=b.kf_chart_code and c.kf_act_st_dt=b.kf_act_st_dt and c.act='D'),0)* (convert(float,(kf_fn_odo - kf_st_odo)) / (Select ISNULL((CASE kf_tot_driving WHEN 0 THEN 1 ELSE kf_tot_driving END),1) FROM V_CHARTSUMMARY cc WHERE cc.kf_chart_code=b.kf_chart_code and cc.kf_chart_st_dt=a.kf_chart_st_dt))))))*(Replace('"
							+ strDistanceFactor
							+ "',',','.'))) end) ELSE (Convert(float(8),kf_fn_odo)*(Replace('"
							+ strDistanceFactor
							+ "',',','.'))) END) end as KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,Convert(float(8),b.Dst)*(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as Dst,Convert(float(8),b.FC)*(Replace('"
							+ strVolumeFactor
							+ "',',','.')) as FC, Convert(float(8),b.AvgSpd)*(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as AvgSpd,a.VehCode,a.KF_SITE_NAME,a.KF_DRV_CODE,a.kf_chart_code,b.kf_act_st_dt as ACT_DT,";
						// Day totals come from the database functions dbo.DrvDist and dbo.DrvFuel,
						// scaled by the same factors. The REPLACE in the SQL turns any comma in a
						// factor's text into a dot before it is multiplied.
						strQuery = strQuery
							+ "dbo.DrvDist(a.KF_CHART_CODE, b.kf_act_st_dt)*(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as SUM_DRV_DST, dbo.DrvFuel(a.KF_CHART_CODE, b.kf_act_st_dt)*(Replace('"
							+ strVolumeFactor
							+ "',',','.')) as SUM_FC,ISNULL(a.KF_SOURCE_VU, 'N') as KF_SOURCE_VU FROM V_DDAP1 a,V_DDAP2 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE AND convert(datetime,convert(char(10),kf_act_st_dt ,101),101) between convert(datetime,'"
							+ strStart
							+ "',101) and convert(datetime,'"
							+ strEnd
							+ "',101) AND KF_DRV_CODE IN ("
							+ strDriverCodes
							+ ") group by b.kf_act_st_dt,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,KF_ST_LOC,KF_ST_ODO,KF_FN_LOC,KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT, AvgSpd,Dst,FC,a.VehCode,a.KF_SITE_NAME,a.KF_DRV_CODE,a.kf_chart_code,b.kf_chart_code,b.kf_act_st_dt,a.KF_DST_NSPLIT,a.KF_FUEL_NSPLIT,a.KF_CHART_ST_DT,a.kf_chart_fn_dt,b.kf_act_st_tm,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,a.KF_SOURCE_DC,a.KF_SOURCE_VU";
						// Both orderings end with activity date and start time, so a driver's rows
						// print in time order. Only the primary key changes: id number first, or
						// surname and forename first.
						if (strDriverReference.Equals("Driver Code,Surname forename Order by reference"))
						{
							strQuery += " ORDER BY a.KF_DRV_ID_NO,a.KF_SUR_NM,a.KF_FOR_NM,b.KF_ACT_ST_DT,b.kf_act_st_tm";
						}
						else if (strDriverReference.Equals("Name,Driver Code  Order By Surname, Forname"))
						{
							strQuery += " ORDER BY a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,b.KF_ACT_ST_DT,b.kf_act_st_tm";
						}
					}
					else if (strDateFormat.Trim().Equals(strDateOfChart.Trim()))
					{
						// Chart-date mode filters on the chart's start date and reports that date
						// as kf_act_st_dt. SUM_DRV_DST is the sum of the chart's activity
						// distances when it is above 0, and otherwise the chart-level kf_drv_dst.
						// SUM_FC works the same way with FC and kf_fl_usd.
						strQuery = "SELECT a.KF_CHART_ST_DT as kf_act_st_dt,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,a.KF_ST_LOC,Convert(float(8),a.KF_ST_ODO)*(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as KF_ST_ODO,a.KF_FN_LOC,Convert(float(8),a.KF_FN_ODO)*(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as KF_FN_ODO,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,ISNULL(a.KF_SOURCE_DC, 'N') as KF_SOURCE_DC,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,Convert(float(8),b.Dst)*(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as Dst,Convert(float(8),b.FC )*(Replace('"
							+ strVolumeFactor
							+ "',',','.')) as FC,Convert(float(8),b.AvgSpd)*(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as AvgSpd,a.VehCode ,a.KF_SITE_NAME,a.KF_DRV_CODE,a.kf_chart_code,b.kf_act_st_dt as ACT_DT, case when (select sum(b.dst) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) > 0 then(select distinct sum(b.dst) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) else (select distinct a.kf_drv_dst from V_DDAP1 a where a.kf_chart_code = b.kf_chart_code) end *(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as SUM_DRV_DST, case when (select sum(b.FC) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) > 0 then(select distinct sum(b.FC) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) else (select distinct a.kf_fl_usd from V_DDAP1 a where a.kf_chart_code = b.kf_chart_code) end *(Replace('"
							+ strVolumeFactor
							+ "',',','.')) as SUM_FC,ISNULL(a.KF_SOURCE_VU, 'N') as KF_SOURCE_VU,b.kf_act_st_dt as activity FROM V_DDAP1 a,V_DDAP2 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE AND convert(datetime,convert(char(10),KF_CHART_ST_DT ,101),101) between convert(datetime,'"
							+ strStart
							+ "',101) and convert(datetime,'"
							+ strEnd
							+ "',101) AND KF_DRV_CODE IN ("
							+ strDriverCodes
							+ ") group by a.KF_CHART_ST_DT,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,a.KF_ST_LOC,a.KF_ST_ODO,a.KF_FN_LOC,a.KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,b.dst,b.fc,b.AvgSpd,a.VehCode,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_CHART_CODE,b.kf_act_st_dt,b.kf_chart_code,b.kf_act_st_tm,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,a.KF_SOURCE_DC,a.KF_SOURCE_VU,b.kf_act_st_dt ";
						if (strDriverReference.Equals("Driver Code,Surname forename Order by reference"))
						{
							strQuery += " ORDER BY a.KF_DRV_ID_NO,a.KF_SUR_NM,a.KF_FOR_NM,b.kf_act_st_dt,b.kf_act_st_tm";
						}
						else if (strDriverReference.Equals("Name,Driver Code  Order By Surname, Forname"))
						{
							strQuery += " ORDER BY a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,b.kf_act_st_dt,b.kf_act_st_tm";
						}
					}
					else if (strDateFormat.Trim().Equals(strReadingDate.Trim()))
					{
						// Reading-date mode selects the same columns as chart-date mode but
						// filters on KF_CHART_READ_DATE, which is therefore also added to the
						// GROUP BY.
						strQuery = "SELECT a.KF_CHART_ST_DT as kf_act_st_dt,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,a.VehIdNo,a.KF_ST_LOC,Convert(float(8),a.KF_ST_ODO)*(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as KF_ST_ODO,a.KF_FN_LOC,ISNULL(a.KF_SOURCE_DC, 'N') as KF_SOURCE_DC,Convert(float(8),a.KF_FN_ODO)*(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,Convert(float(8),b.Dst)*(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as Dst,Convert(float(8),b.FC)*(Replace('"
							+ strVolumeFactor
							+ "',',','.')) as FC,Convert(float(8),b.AvgSpd)*(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as AvgSpd,a.VehCode ,a.KF_SITE_NAME,a.KF_DRV_CODE,a.kf_chart_code,b.kf_act_st_dt as ACT_DT, case when (select sum(b.dst) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) > 0 then(select distinct sum(b.dst) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) else (select distinct a.kf_drv_dst from V_DDAP1 a where a.kf_chart_code = b.kf_chart_code) end *(Replace('"
							+ strDistanceFactor
							+ "',',','.')) as SUM_DRV_DST, case when (select sum(b.FC) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) > 0 then(select distinct sum(b.FC) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) else (select distinct a.kf_fl_usd from V_DDAP1 a where a.kf_chart_code = b.kf_chart_code) end *(Replace('"
							+ strVolumeFactor
							+ "',',','.')) as SUM_FC,ISNULL(a.KF_SOURCE_VU, 'N') as KF_SOURCE_VU,b.kf_act_st_dt as activity FROM V_DDAP1 a,V_DDAP2 b WHERE a.KF_CHART_CODE = b.KF_CHART_CODE AND convert(datetime,convert(char(10),KF_CHART_READ_DATE ,101),101) between convert(datetime,'"
							+ strStart
							+ "',101) and convert(datetime,'"
							+ strEnd
							+ "',101) AND KF_DRV_CODE IN ("
							+ strDriverCodes
							+ ") group by a.KF_CHART_ST_DT,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,a.KF_ST_LOC,a.KF_ST_ODO,a.KF_FN_LOC,a.KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,b.dst,b.fc,b.AvgSpd,a.VehCode,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_CHART_CODE,b.kf_act_st_dt,b.kf_chart_code,b.kf_act_st_tm,a.KF_CHART_READ_DATE,b.KF_SLOT,b.KF_DRIVING_STATUS,";
						strQuery += "b.KF_CARD_STATUS,a.KF_SOURCE_DC,a.KF_SOURCE_VU,b.kf_act_st_dt";
						if (strDriverReference.Equals("Driver Code,Surname forename Order by reference"))
						{
							strQuery += " ORDER BY a.KF_DRV_ID_NO,a.KF_SUR_NM,a.KF_FOR_NM,b.kf_act_st_dt,b.kf_act_st_tm";
						}
						else if (strDriverReference.Equals("Name,Driver Code  Order By Surname, Forname"))
						{
							strQuery += " ORDER BY a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,b.kf_act_st_dt,b.kf_act_st_tm";
						}
					}

					// Only the driver codes are bound as parameters. Unit factors and dates are
					// already part of the SQL text.
					objAdapter = new SqlDataAdapter(strQuery, objConnection);
					objAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
					for (int iDriver = 0; iDriver < strDriverName.Length; iDriver++)
					{
						// Each parameter pairs with the id at the same index. A null id is sent as
						// DBNull, so the id array must be at least as long as the name array.
						objAdapter.SelectCommand.Parameters.AddWithValue("@DriverCode" + iDriver, (object)strDriverIdNumber[iDriver] ?? DBNull.Value);
					}
					// Turning off constraint checks lets Fill load rows that would break the typed
					// dataset's keys or non-null rules; otherwise Fill would throw on them.
					dsReport.EnforceConstraints = false;
					// Rows land in the typed table "V_DDAP1", which is Tables[0] in the row-count
					// check further down.
					objAdapter.Fill(dsReport, "V_DDAP1");

					// Localized replacement texts for the raw slot, driving-status and card-status
					// codes, fetched once before the per-row loop.
					string strSlotDriver = ResourceHandler.CrystalGetValue("Slot.Driver", Globals.GetInstance().Culture);
					string strSlotCodriver = ResourceHandler.CrystalGetValue("Slot.Codriver", Globals.GetInstance().Culture);
					string strStatusSingle = ResourceHandler.CrystalGetValue("DrivingStatus.Single", Globals.GetInstance().Culture);
					string strStatusDouble = ResourceHandler.CrystalGetValue("DrivingStatus.Double", Globals.GetInstance().Culture);
					string strCardInserted = ResourceHandler.CrystalGetValue("CardStatus.Inserted", Globals.GetInstance().Culture);
					string strCardNotInserted = ResourceHandler.CrystalGetValue("CardStatus.Not Inserted", Globals.GetInstance().Culture);
					string strKnown = ResourceHandler.CrystalGetValue("FileViewer.Known", Globals.GetInstance().Culture);
					string strUnknown = ResourceHandler.CrystalGetValue("FileViewer.Unknown", Globals.GetInstance().Culture);

					DataTable dtActivity = dsReport.Tables["V_DDAP1"];
					int iRowCount = dtActivity.Rows.Count;
					for (int iRow = 0; iRow < iRowCount; iRow++)
					{
						DataRow drActivity = dtActivity.Rows[iRow];

						// Normalizes the source flags: only an exact "Y" stays "Y", and null,
						// empty or any other value becomes "N". The ISNULL in the query already
						// maps nulls to 'N'.
						if (Convert.ToString(drActivity["KF_Source_DC"]) == "Y")
						{
							drActivity["KF_Source_DC"] = "Y";
						}
						else
							drActivity["KF_Source_DC"] = "N";

						if (Convert.ToString(drActivity["KF_Source_VU"]) == "Y")
						{
							drActivity["KF_Source_VU"] = "Y";
						}
						else
							drActivity["KF_Source_VU"] = "N";

						// The slot code is compared after trimming and invariant upper-casing, so
						// "driver" and " Driver " both map to the driver label. "CODRIVER" and
						// "CODRV" both map to the co-driver label, and other values are left as
						// they are.
						if (drActivity["KF_SLOT"] != DBNull.Value || drActivity["KF_SLOT"].ToString().Trim() != "")
						{
							if (drActivity["KF_SLOT"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "DRIVER")
							{
								drActivity["KF_SLOT"] = strSlotDriver;
							}
							if (drActivity["KF_SLOT"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "CODRIVER" || drActivity["KF_SLOT"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "CODRV")
							{
								drActivity["KF_SLOT"] = strSlotCodriver;
							}
						}

						// Driving status is localized first. A row whose localized status is
						// single and whose card status is still the raw "NOT INSERTED" becomes the
						// Known label. Double with not inserted becomes Unknown.
						if (drActivity["KF_DRIVING_STATUS"] != DBNull.Value || drActivity["KF_DRIVING_STATUS"].ToString().Trim() != "")
						{
							if (drActivity["KF_DRIVING_STATUS"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "SINGLE")
							{
								drActivity["KF_DRIVING_STATUS"] = strStatusSingle;
							}
							if (drActivity["KF_DRIVING_STATUS"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "DOUBLE")
							{
								drActivity["KF_DRIVING_STATUS"] = strStatusDouble;
							}
							// This compares with the raw card status, which works only because
							// card status is localized after this block. Moving that block above
							// would stop the Known and Unknown mapping from firing.
							if (drActivity["KF_DRIVING_STATUS"].ToString() == strStatusSingle && drActivity["KF_CARD_STATUS"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "NOT INSERTED")
							{
								drActivity["KF_DRIVING_STATUS"] = strKnown;
							}
							if (drActivity["KF_DRIVING_STATUS"].ToString() == strStatusDouble && drActivity["KF_CARD_STATUS"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "NOT INSERTED")
							{
								drActivity["KF_DRIVING_STATUS"] = strUnknown;
							}
						}

						// Card status is localized last, for the reason above: "INSERTED" and "NOT
						// INSERTED" (trimmed, any case) get localized texts, and other values stay
						// unchanged.
						if (drActivity["KF_CARD_STATUS"] != DBNull.Value || drActivity["KF_CARD_STATUS"].ToString().Trim() != "")
						{
							if (drActivity["KF_CARD_STATUS"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "INSERTED")
							{
								drActivity["KF_CARD_STATUS"] = strCardInserted;
							}
							if (drActivity["KF_CARD_STATUS"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "NOT INSERTED")
							{
								drActivity["KF_CARD_STATUS"] = strCardNotInserted;
							}
						}
					}

					string strMissingQuery = null;
					// The no-activity list is fetched only when m_bIndCheck is false; the same
					// flag later drives the SelectionType formula.
					if (!UIDriverListReport.m_bIndCheck)
					{
						if (strDateFormat.Trim().Equals(strActivityDate.Trim()))
						{
							// Lists drivers of the selected site whose hire date is on or before
							// the period end and whose leaving date is on or after its start.
							// Drivers with any activity in the period are excluded. The site id is
							// numeric, so it is concatenated without quotes.
							strMissingQuery = "Select distinct P.KF_DRV_CODE,P.KF_FOR_NM,P.KF_DRV_ID_NO,Act = Case P.KF_DRV_CODE when null Then 'activity' Else 'No Activity Data Found' End,P.KF_SUR_NM,P.KF_SITE_CODE from KT_Driver P Where P.KF_SITE_CODE = "
								+ iSiteID
								+ " and convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'"
								+ strEnd
								+ "',101) and convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'"
								+ strStart
								+ "',101) and P.KF_DRV_CODE not in (SELECT  a.KF_DRV_CODE FROM V_DDAP1 a ,V_DDAP2 b WHERE convert(datetime,convert(datetime,b.kf_act_st_dt),101) between convert(datetime,'"
								+ strStart
								+ "',101)and convert(datetime,'"
								+ strEnd
								+ "',101) and a.KF_CHART_CODE = b.KF_CHART_CODE)";
						}
						else if (strDateFormat.Trim().Equals(strDateOfChart.Trim()))
						{
							// Same driver list, but a driver is excluded only when one of their
							// charts starts inside the period.
							strMissingQuery = "Select distinct P.KF_DRV_CODE,P.KF_FOR_NM,P.KF_DRV_ID_NO,Act = Case P.KF_DRV_CODE when null Then 'activity' Else 'No Activity Data Found' End,P.KF_SUR_NM,P.KF_SITE_CODE from KT_Driver P Where P.KF_SITE_CODE = "
								+ iSiteID
								+ " and convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'"
								+ strEnd
								+ "',101) and convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'"
								+ strStart
								+ "',101) and P.KF_DRV_CODE not in (SELECT  a.KF_DRV_CODE FROM V_DDAP1 a WHERe convert(datetime,convert(char(10),kf_Chart_st_dt ,101),101) between convert(datetime,'"
								+ strStart
								+ "',101) and convert(datetime,'"
								+ strEnd
								+ "',101) group by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_SOURCE_DC)";
						}
						else if (strDateFormat.Trim().Equals(strReadingDate.Trim()))
						{
							// Same driver list again, with exclusion based on the chart reading
							// date.
							strMissingQuery = "Select distinct P.KF_DRV_CODE,P.KF_FOR_NM,P.KF_DRV_ID_NO,Act = Case P.KF_DRV_CODE when null Then 'activity' Else 'No Activity Data Found' End,P.KF_SUR_NM,P.KF_SITE_CODE from KT_Driver P Where P.KF_SITE_CODE = "
								+ iSiteID
								+ " and convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'"
								+ strEnd
								+ "',101) and convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'"
								+ strStart
								+ "',101) and P.KF_DRV_CODE not in (SELECT  a.KF_DRV_CODE FROM V_DDAP1 a WHERe convert(datetime,convert(char(10),kf_Chart_Read_Date ,101),101) between convert(datetime,'"
								+ strStart
								+ "',101) and convert(datetime,'"
								+ strEnd
								+ "',101) group by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_SOURCE_DC)";
						}
						// The missing-driver list follows the same two ordering settings, using
						// the driver table's columns.
						if (strDriverReference.Equals("Driver Code,Surname forename Order by reference"))
						{
							strMissingQuery += " ORDER BY P.KF_DRV_ID_NO,P.KF_SUR_NM,P.KF_FOR_NM";
						}
						else if (strDriverReference.Equals("Name,Driver Code  Order By Surname, Forname"))
						{
							strMissingQuery += " ORDER BY P.KF_SUR_NM,P.KF_FOR_NM,P.KF_DRV_ID_NO";
						}
						// A new adapter is created on the same connection. Its Fill adds rows to
						// table "V_DDAP11", which is Tables[1] in the count below.
						objAdapter = new SqlDataAdapter(strMissingQuery, objConnection);
						objAdapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
						objAdapter.Fill(dsReport, "V_DDAP11");
					}

					// Tables are read by position: index 0 is the activity table and index 1 the
					// no-activity table.
					int iActivityRows = dsReport.Tables[0].Rows.Count;
					int iMissingRows = dsReport.Tables[1].Rows.Count;
					// When neither table has rows the user gets an information message, m_flag is
					// false, and the constructor returns before the viewer is bound or rescaled.
					if (iActivityRows == 0 && iMissingRows == 0)
					{
						System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data", Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Information);
						m_flag = false;
						return;
					}

					// The main report shows the activity rows and the DailyMissingDriver subreport
					// shows the no-activity drivers. Each has its own data source.
					objReport.SetDataSource(dsReport.Tables["V_DDAP1"]);
					ReportDocument objSubReport = objReport.OpenSubreport("DailyMissingDriver");
					objSubReport.SetDataSource(dsReport.Tables["V_DDAP11"]);

					string strSiteLabel = ResourceHandler.CrystalGetValue("CrstRpt.Site", Globals.GetInstance().Culture);
					string strDriverNameLabel = ResourceHandler.CrystalGetValue("DEFP.DriverName", Globals.GetInstance().Culture);
					string strDriverCodeLabel = ResourceHandler.CrystalGetValue("DEFP.DriverCode", Globals.GetInstance().Culture);
					string strAverageCons = ResourceHandler.CrystalGetValue("DDAP.AverageCons", Globals.GetInstance().Culture);

					// Period text such as "<from label> <start> <to label> <end>" uses the start
					// and end strings as they came from the driver list screen, not the MM/dd/yyyy
					// forms built for SQL.
					string strPeriod = ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom", Globals.GetInstance().Culture)
						+ " " + strStartDate + " "
						+ ResourceHandler.CrystalGetValue("CrstRpt.To", Globals.GetInstance().Culture)
						+ " " + strEndDate;

					// Crystal formulas are expressions, so every text value is wrapped in single
					// quotes to make it a string literal. A label containing an apostrophe would
					// break its formula, which is why user-supplied names are escaped.
					FormulaFieldDefinitions objFormulas = objReport.DataDefinition.FormulaFields;
					// Every name here must exist as a formula field in the report. Indexing a
					// formula that is missing fails and drops into the catch block.
					objFormulas["From"].Text = "'" + strPeriod + "'";
					objFormulas["Date1"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.Date", Globals.GetInstance().Culture) + "'";
					objFormulas["RDate"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.Date", Globals.GetInstance().Culture) + "'";
					objFormulas["Site"].Text = "'" + strSiteLabel + " " + strSiteName + "'";
					objFormulas["DriverName"].Text = "'" + strDriverNameLabel + "'";
					objFormulas["DriverCode"].Text = "'" + strDriverCodeLabel + "'";
					objFormulas["Registration"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.Registration", Globals.GetInstance().Culture) + "'";
					objFormulas["VehicleCode"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.VehicleCode", Globals.GetInstance().Culture) + "'";
					objFormulas["StartLocation"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.StartLocation", Globals.GetInstance().Culture) + "'";
					objFormulas["EndLocation"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.EndLocation", Globals.GetInstance().Culture) + "'";
					objFormulas["OdometerStart"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.OdometerStart", Globals.GetInstance().Culture) + "'";
					objFormulas["OdometerEnd"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.OdometerEnd", Globals.GetInstance().Culture) + "'";
					objFormulas["StartTime"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.StartTime", Globals.GetInstance().Culture) + "'";
					objFormulas["FinishTime"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.FinishTime", Globals.GetInstance().Culture) + "'";
					objFormulas["ActivityCode"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.ActivityCode", Globals.GetInstance().Culture) + "'";
					objFormulas["DrivingTime"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.DrivingTime", Globals.GetInstance().Culture) + "'";
					objFormulas["ActiveTimeP"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.ActiveTime", Globals.GetInstance().Culture) + "'";
					objFormulas["PassiveTimeP"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.PassiveTimeP", Globals.GetInstance().Culture) + "'";
					objFormulas["RestingTime"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.RestingTime", Globals.GetInstance().Culture) + "'";
					objFormulas["DistanceInKM"].Text = "'" + strDistanceHeader + "'";
					objFormulas["FuelCon"].Text = "'" + strFuelHeader + "'";
					objFormulas["AvgSpd"].Text = "'" + strAvgSpeedHeader + "'";
					objFormulas["Totals"].Text = "'" + ResourceHandler.CrystalGetValue("DAP.Total", Globals.GetInstance().Culture) + "'";
					objFormulas["TotalsFor"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.TotalsFor", Globals.GetInstance().Culture) + "'";
					objFormulas["ShiftTimeS"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.ShiftTimeS", Globals.GetInstance().Culture) + "'";
					objFormulas["DistanceS"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.DistanceS", Globals.GetInstance().Culture) + "'";
					objFormulas["AverageSpeedS"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.AverageSpeedS", Globals.GetInstance().Culture) + "'";
					objFormulas["FuelCons"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.FuelCons", Globals.GetInstance().Culture) + "'";
					objFormulas["AverageCons"].Text = "'" + strAverageCons + "'";
					objFormulas["AverageConsK"].Text = "'" + strAverageCons + "'";
					objFormulas["DrivingTimeS"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.DrivingTimeS", Globals.GetInstance().Culture) + "'";
					objFormulas["DrivingTimePerShift"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.DrivingTimePerShift", Globals.GetInstance().Culture) + "'";
					objFormulas["DrivingTimeForDay"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.DrivingTimeForDay", Globals.GetInstance().Culture) + "'";
					objFormulas["Number"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.Number", Globals.GetInstance().Culture) + "'";
					objFormulas["Average"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.Average", Globals.GetInstance().Culture) + "'";
					objFormulas["DutyPerDayS"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.DutyPerDayS", Globals.GetInstance().Culture) + "'";
					objFormulas["NumberVehicle"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.NumberVehicle", Globals.GetInstance().Culture) + "'";
					objFormulas["NonDrivingTime"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.NonDrivingTime", Globals.GetInstance().Culture) + "'";
					objFormulas["NonDrivingTimeShift"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.NonDrivingTimeShift", Globals.GetInstance().Culture) + "'";
					objFormulas["ActiveTimeS"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.ActiveTimeS", Globals.GetInstance().Culture) + "'";
					objFormulas["ActiveTimePerShift"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.ActiveTimePerShift", Globals.GetInstance().Culture) + "'";
					objFormulas["PassiveTimeS"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.PassiveTimeS", Globals.GetInstance().Culture) + "'";
					objFormulas["PassiveTimePerShift"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.PassiveTimePerShift", Globals.GetInstance().Culture) + "'";
					objFormulas["RestingTimeS"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.RestingTimeS", Globals.GetInstance().Culture) + "'";
					objFormulas["RestingTimePerShift"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.RestingTimePerShift", Globals.GetInstance().Culture) + "'";

					// Apostrophes in the user name and account description are doubled so they
					// stay inside the quoted CompanyName and AnalysedBy literals.
					string strUserName = Globals.GetInstance().UserName.Replace("'", "''");
					string strAccountDesc = Globals.GetInstance().AccountDesc.Replace("'", "''");
					objFormulas["Km"].Text = "'" + strDistanceUnit + "'";
					objFormulas["Litre"].Text = "'" + strVolumeUnit + "'";
					objFormulas["Km/h"].Text = "'" + strSpeedUnit + "'";
					objFormulas["L/100Km"].Text = "'" + strConsumptionHeader + "'";
					objFormulas["Km/L"].Text = "'" + strConsumptionUnit + "'";
					objFormulas["CompanyName"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.CompanyName", Globals.GetInstance().Culture) + " " + strAccountDesc + "'";
					objFormulas["AnalysedBy"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy", Globals.GetInstance().Culture) + " " + strUserName + "'";
					objFormulas["SLOT"].Text = "'" + ResourceHandler.GetValue("DVAP.SLOT", Globals.GetInstance().Culture) + "'";
					// Subreport formulas live in the subreport's own DataDefinition and are set
					// separately from the main report's formulas.
					objSubReport.DataDefinition.FormulaFields["SiteN"].Text = "'" + strSiteLabel + " " + strSiteName + "'";
					objFormulas["DrivingS"].Text = "'" + ResourceHandler.CrystalGetValue("DVAP.DrivingStatus", Globals.GetInstance().Culture) + "'";
					objFormulas["CardS"].Text = "'" + ResourceHandler.CrystalGetValue("DVAP.CardStatus", Globals.GetInstance().Culture) + "'";
					objFormulas["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page", Globals.GetInstance().Culture) + "'";
					objFormulas["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of", Globals.GetInstance().Culture) + "'";
					objSubReport.DataDefinition.FormulaFields["PeriodInfo"].Text = "'" + strPeriod + "'";
					objFormulas["TCOType"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.ForTCO", Globals.GetInstance().Culture) + "'";
					objFormulas["DTCOType"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.ForDTCO", Globals.GetInstance().Culture) + "'";

					// The subreport headers and status label are set only when there are missing
					// drivers to list.
					if (iMissingRows != 0)
					{
						objSubReport.DataDefinition.FormulaFields["DriverN"].Text = "'" + strDriverNameLabel + "'";
						objSubReport.DataDefinition.FormulaFields["DriverC"].Text = "'" + strDriverCodeLabel + "'";
						string strActivityStatus = ResourceHandler.CrystalGetValue("DDAP.Activitystatus", Globals.GetInstance().Culture);
						objSubReport.DataDefinition.FormulaFields["ActivityStatus"].Text = "'" + strActivityStatus + "'";
					}
					// With no missing drivers, the subreport shows the NoDriver message and
					// ActivityStatus is set to empty text.
					if (iMissingRows.Equals(0))
					{
						objSubReport.DataDefinition.FormulaFields["NoDriver"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.SubReportMessage", Globals.GetInstance().Culture) + "'";
						objSubReport.DataDefinition.FormulaFields["ActivityStatus"].Text = "";
					}

					// At most one of these checks matches, giving a status caption for the active
					// date mode. If none matches, StatusFlag keeps whatever the report defines.
					if (strDateFormat.Trim().Equals(strActivityDate.Trim()))
					{
						objFormulas["StatusFlag"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct", Globals.GetInstance().Culture) + "'";
					}
					if (strDateFormat.Trim().Equals(strDateOfChart.Trim()))
					{
						objFormulas["StatusFlag"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt", Globals.GetInstance().Culture) + "'";
					}
					if (strDateFormat.Trim().Equals(strReadingDate.Trim()))
					{
						objFormulas["StatusFlag"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt", Globals.GetInstance().Culture) + "'";
					}

					// SelectionType is a numeric formula, so it is set without quotes: "1" when
					// m_bIndCheck is true and "0" when the no-activity list was fetched.
					if (UIDriverListReport.m_bIndCheck)
					{
						objFormulas["SelectionType"].Text = "1";
					}
					else
					{
						objFormulas["SelectionType"].Text = "0";
					}

					// Binding the report source makes the viewer render. m_flag turns true only
					// after this line succeeds.
					m_crystalReportViewer1.ReportSource = objReport;
					m_flag = true;
				}
				else
				{
					m_flag = false;
				}

				// The viewer is scaled against a 1024x768 baseline. On a 1280x1024 primary screen
				// the factors are 1.25 and about 1.333.
				float fScreenWidth = Screen.PrimaryScreen.Bounds.Width;
				float fScreenHeight = Screen.PrimaryScreen.Bounds.Height;
				m_crystalReportViewer1.Scale(new SizeF(fScreenWidth / 1024f, fScreenHeight / 768f));
			}
			catch(Exception ex)
			{
				// Only the exception message is logged, with the method and class names as
				// context, followed by a generic localized report error.
				Logger.GetInstance().Log("Error: "+ex.Message,"UIDailyDriverActivityProtocol", "UIDailyDriverActivityProtocol");
				System.Windows.Forms.MessageBox.Show( ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		#endregion	

		#region <Method> AttachToContentPanel
		/// <summary>
		/// This function is called to attach the report view to the content panels
		/// </summary>
		/// <param name="inAppWindow"></param>
		/// <param name="inPanelContent"></param>
		/// <param name="inPanelContentNavigation"></param>
		public void AttachToContentPanel(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavigation, ref Panel inPanelCountryIdentifier)
		{
			
			// Swaps this screen's controls into the host panels. The panels are remembered for the
			// Back button, so this must run before Back can work.
			Cursor.Current =Cursors.WaitCursor;
			m_AppWindow = inAppWindow;
			m_PanelContent = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;

			//Removed the child controls
			inPanelContent.SuspendLayout();
			// The host's previous content is cleared first; adding the viewer to another parent
			// removes it from this form's Controls.
			inPanelContent.Controls.Clear();
			m_crystalReportViewer1.Zoom(1);
			//Addign child controls
			inPanelContent.Controls.Add(this.m_crystalReportViewer1);
			inPanelContent.ResumeLayout();

			//Removed the child controls
			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			//Addign child controls
			inPanelContentNavigation.Controls.Add(this.m_cmdBack);
			// The navigation panel now holds only the Back button, created in the constructor with
			// its click handler already wired.
			inPanelContentNavigation.ResumeLayout();

			//Removed the child controls
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			// The header controls are added in the same order used in the constructor's own panel.
			inPanelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
			inPanelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
			inPanelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
			inPanelCountryIdentifier.Controls.Add(this.m_lblSite);
			inPanelCountryIdentifier.Controls.Add(this.m_cboSite);
			inPanelCountryIdentifier.ResumeLayout();
			// The wait cursor set on entry is restored here. An exception before this line would
			// leave it in place, since nothing catches it.
			Cursor.Current = Cursors.Default;
		}
		#endregion

		/// <summary>
		/// Replaces this screen with a new driver list screen in the same panels. If
		/// AttachToContentPanel was never called, the stored panel is null, and the exception is
		/// logged and shown as a common error.
		/// </summary>
		private void m_cmdBack_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current =Cursors.WaitCursor;
				// The content panel is cleared here, and UIDriverListReport's own attach step
				// fills the panels again.
				m_PanelContent.Controls.Clear();
				UIDriverListReport objDriverlst = new UIDriverListReport();
				objDriverlst.AttachToContentPanel(m_AppWindow,ref m_PanelContent,ref m_PanelContentNavigation,ref m_PanelCountryIdentifier);
				Cursor.Current = Cursors.Default;
			}
			catch(Exception ex)
			{
				
				// The full exception text, including the stack trace, is logged here, unlike the
				// constructor, which logs only the message.
				Logger.GetInstance().Log("Error: "+ex.ToString(),"m_cmdBack_Click", "UIDailyDriverActivityProtocol");
				System.Windows.Forms.MessageBox.Show( ResourceHandler.GetValue("Forms.CommonError", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error);
				
			}		
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);

			this.Name = "UIDailyDriverActivityProtocol";
			this.Load += new System.EventHandler(this.UIDailyDriverActivityProtocol_Load);
		
		}
		#endregion

		private void UIDailyDriverActivityProtocol_Load(object sender, System.EventArgs e)
		{
		}

		
	}
}
