/*
 * Builds the daily driver activity protocol: the constructor lays out the form's controls, reads
 * the selection that UICDriverListReport keeps in static fields (drivers, site or group, period,
 * date basis), and queries activity rows for the selected drivers. When
 * UICDriverListReport.m_bIndCheck is not true, it also queries drivers with no activity. It then
 * rewrites slot, driving-status and card-status codes into localized text and binds both tables,
 * plus many localized formula texts, to a Crystal report shown in the viewer. AttachToContentPanel
 * must run after construction; it moves the viewer and controls onto the main window's panels. The
 * Back button replaces them with a fresh UICDriverListReport. The static m_flag tells callers
 * whether a report was bound: false when both result tables are empty, true once the viewer has
 * its source.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    #region NameSpaces

    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Microsoft.Win32;

    using Siemens.QUARIREX.Fleet.KISCAN;
    using Siemens.QUARIREX.Fleet.KISCAN.Common;
    using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
    using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
    using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    using CrystalDecisions.ReportSource;

    #endregion

    /// <summary>
    /// A Form is used only as a holder: its controls are created here and later moved onto panels
    /// owned by MainWindow, so the form itself is not what the user sees.
    /// </summary>
    public class UICDailyDriverActivityProtocol : System.Windows.Forms.Form
    {
        #region Private Instance Declarations
        ConnectionInfo crConnectionInfo = new ConnectionInfo();
		#endregion

        #region Constructor and called methods

        // <summary> 
        // Creates new form UICDailyDriverActivityProtocol
        // </summary> 
        // <returns> None </returns>
       
        public UICDailyDriverActivityProtocol()
        {			
            // The controls are built by hand in the constructor rather than in
            // InitializeComponent. Layout is suspended on both panels and the form until every
            // property is set.
            panelContentNavBar = new System.Windows.Forms.Panel();
            m_cmdBack = new System.Windows.Forms.Button();
            panelCountryIdentifier = new System.Windows.Forms.Panel();
            m_cmdMonthValue = new System.Windows.Forms.Button();
            m_txtEvaluationMonth = new System.Windows.Forms.TextBox();
            m_lblEvaluationMonth = new System.Windows.Forms.Label();
            m_lblSite = new System.Windows.Forms.Label();
            m_cboSite = new System.Windows.Forms.ComboBox();
            m_crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
            panelContentNavBar.SuspendLayout();
            panelCountryIdentifier.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContentNavBar
            // 
            panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(51, 102, 153);
            // The Back button sits in the navigation bar panel, which AttachToContentPanel later
            // swaps for the main window's navigation panel.
            panelContentNavBar.Controls.Add(m_cmdBack);
            panelContentNavBar.Location = new System.Drawing.Point(144, 88);
            panelContentNavBar.Name = "panelContentNavBar";
            panelContentNavBar.Size = new System.Drawing.Size(666, 54);
            panelContentNavBar.TabIndex = 35;
            // 
            // m_cmdBack
            // 
            m_cmdBack.BackColor = System.Drawing.SystemColors.ActiveBorder;
            // The font face and size come from the Globals FontName and FontSize tables under the
            // "ContentNavBar" key. This runs before the try block, so a missing entry or a bad
            // size throws straight out of the constructor.
            m_cmdBack.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The icon is loaded from disk by concatenating Globals IconLocation with the file
            // name; a missing file throws here, outside the error handling below.
            m_cmdBack.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "ARW04LT.ICO");
            m_cmdBack.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            m_cmdBack.Location = new System.Drawing.Point(16, 7);
            m_cmdBack.Name = "m_cmdBack";
            m_cmdBack.Size = new System.Drawing.Size(86, 40);
            m_cmdBack.TabIndex = 15;
            // The caption is a culture-specific resource looked up with the shared Globals
            // culture, as are the other texts on this screen.
            m_cmdBack.Text = ResourceHandler.GetValue("DriverListCrystalReport.Back",Globals.GetInstance().Culture);
            m_cmdBack.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_cmdBack.Click += new System.EventHandler(m_cmdBack_Click);
            // 
            // panelCountryIdentifier
            // 
            panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(254, 153, 0);
            // Five controls go into the orange identifier strip: the month button, the month text,
            // its label, the site label and the site combo. AttachToContentPanel re-adds the same
            // five to the main window's identifier panel.
            panelCountryIdentifier.Controls.Add(m_cmdMonthValue);
            panelCountryIdentifier.Controls.Add(m_txtEvaluationMonth);
            panelCountryIdentifier.Controls.Add(m_lblEvaluationMonth);
            panelCountryIdentifier.Controls.Add(m_lblSite);
            panelCountryIdentifier.Controls.Add(m_cboSite);
            panelCountryIdentifier.Location = new System.Drawing.Point(144, 51);
            panelCountryIdentifier.Name = "panelCountryIdentifier";
            panelCountryIdentifier.Size = new System.Drawing.Size(664, 36);
            panelCountryIdentifier.TabIndex = 36;
            // 
            // m_cmdMonthValue
            // 
            m_cmdMonthValue.BackColor = System.Drawing.SystemColors.Control;
            m_cmdMonthValue.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "Change Month.JPG");
            m_cmdMonthValue.Location = new System.Drawing.Point(222, 10);
            m_cmdMonthValue.Name = "m_cmdMonthValue";
            m_cmdMonthValue.Size = new System.Drawing.Size(24, 23);
            m_cmdMonthValue.TabIndex = 19;
            m_cmdMonthValue.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // The FontColour entry is cast straight to Color, so the table must hold a boxed Color
            // under "CountryIdentifier".
            m_cmdMonthValue.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
            // 
            // m_txtEvaluationMonth
            // 
            m_txtEvaluationMonth.Enabled = false;
            m_txtEvaluationMonth.Location = new System.Drawing.Point(113, 10);
            m_txtEvaluationMonth.Name = "m_txtEvaluationMonth";
            m_txtEvaluationMonth.Size = new System.Drawing.Size(106, 20);
            m_txtEvaluationMonth.TabIndex = 18;
            m_txtEvaluationMonth.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_txtEvaluationMonth.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
            // 
            // m_lblEvaluationMonth
            // 
            m_lblEvaluationMonth.Location = new System.Drawing.Point(0, 11);
            m_lblEvaluationMonth.Name = "m_lblEvaluationMonth";
            m_lblEvaluationMonth.Size = new System.Drawing.Size(113, 17);
            m_lblEvaluationMonth.TabIndex = 17;
			this.m_lblEvaluationMonth.Text = ResourceHandler.GetValue("DriverListCrystalReport.EvaluationMonth",Globals.GetInstance().Culture);
            m_lblEvaluationMonth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_lblSite
            // 
            m_lblSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_lblSite.Location = new System.Drawing.Point(425, 13);
            m_lblSite.Name = "m_lblSite";
            m_lblSite.Size = new System.Drawing.Size(97, 17);
            m_lblSite.TabIndex = 16;
            this.m_lblSite.Text = ResourceHandler.GetValue("DriverListCrystalReport.SelectionCriteria",Globals.GetInstance().Culture);
            m_lblSite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_cboSite
            // 
            m_cboSite.Enabled = false;
            m_cboSite.ItemHeight = 16;
            m_cboSite.Location = new System.Drawing.Point(522, 10);
            m_cboSite.Name = "m_cboSite";
            m_cboSite.Size = new System.Drawing.Size(132, 24);
            m_cboSite.TabIndex = 15;
            m_cboSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_cboSite.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["CountryIdentifier"];
            // 
            // m_crystalReportViewer1
            // 
            m_crystalReportViewer1.ActiveViewIndex = -1;
            // The viewer's group tree is hidden and its button removed, so the report opens
            // without a side tree.
            m_crystalReportViewer1.Location = new System.Drawing.Point(10, 10);
            m_crystalReportViewer1.Name = "m_crystalReportViewer1";
            m_crystalReportViewer1.Size = new System.Drawing.Size(825, 600);
            m_crystalReportViewer1.TabIndex = 37;
            m_crystalReportViewer1.ShowGroupTreeButton = false;
            m_crystalReportViewer1.DisplayGroupTree = false;
            m_crystalReportViewer1.Zoom(1);
            // 
            // UICDailyDriverActivityProtocol
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(816, 585);
            this.Controls.Add(m_crystalReportViewer1);
            this.Controls.Add(panelContentNavBar);
            this.Controls.Add(panelCountryIdentifier);
            this.Name = "UIDriverListCrystalReport";
            this.Text = "KISCAN";
			// The help topic "RDD1" is written into the shared Globals instance, so it becomes the
			// current help context for the whole application while this screen is active.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["RDD1"]);
			// Bring the form up maximized.
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            // ResumeLayout(false) applies the pending layout state without forcing an immediate
            // layout pass, since the controls are about to be moved anyway.
            panelContentNavBar.ResumeLayout(false);
            panelCountryIdentifier.ResumeLayout(false);
            this.ResumeLayout(false);

			// Create a tooltip
            ToolTip ToolTip1 = new ToolTip();
            // Set up the delays for the ToolTip.
            ToolTip1.AutoPopDelay = 5000;
            ToolTip1.InitialDelay = 1000;
            ToolTip1.ReshowDelay = 500;
            // Force the ToolTip text to be displayed whether or not the form is active.
            ToolTip1.ShowAlways = true;
            // Sets up the ToolTip text for the Back button.
            ToolTip1.SetToolTip(this.m_cmdBack, ResourceHandler.GetValue("DriverListCrystalReport.TTCmdBack",Globals.GetInstance().Culture));

			// The evaluation month is set before the try block, so it shows even when building the
			// report fails.
			m_txtEvaluationMonth.Text = UICDriverListReport.m_strEvaluationMonthDate;
			    // Everything from the unit settings to binding the viewer runs inside this try.
			    // Any exception is logged and a generic report error is shown. m_flag is then left
			    // at whatever value it already had.
			    try
                {
					// These three culture-specific texts are the possible date bases. curStr is
					// compared to them after trimming with an exact, case-sensitive match, so it
					// only matches if it was taken from the same culture's resources.
					string			strDateQuery=ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture);
					string			strDateQuery1=ResourceHandler.GetValue("DateOfChart.True",Globals.GetInstance().Culture);
					string			strDateQuery2=ResourceHandler.GetValue("ReadingDate.True",Globals.GetInstance().Culture);
					
					string			strPeriodInfo;
					string			strDistance;
					string			strFuelCon;
					string			strFuelConv;
					string			strDistanceInMiles;
					string			strDistanceInKM;
					string			strFuelConvert;
					string			strHour;
					string			strHourAvgSpd;					
					
					// The typed data set gets the activity rows as table "V_DDAP1" and the
					// missing-driver rows as "V_DDAP11". Both tables are later handed to the
					// report and its subreport.
					Dataset3		objDataSet = new Dataset3();
					ReportDocument	cryRpt;					
					string			curStr= UICDriverListReport.m_strDateFormat;
				// The report instance comes from BribeRix.DailyDriverActivityDate; its formula
				// field names and its "DailyMissingDriver" subreport are addressed by name below.
				// A name that the report lacks would throw into the catch.
				cryRpt = new BribeRix.DailyDriverActivityDate();

				m_cboSite.Text = UICDriverListReport.m_strSiteName;
				string[] strDriverNames = UICDriverListReport.strDriverName;
				string[] strDriverIdNumbers = UICDriverListReport.strDriverIdNumber;
				// Single quotes are doubled because the site name ends up inside the single-quoted
				// Crystal formula strings for "Site" and "SiteN".
				string strSiteName = UICDriverListReport.m_strSiteName.Replace("'","''");

					// The connection is obtained by keys from DBConn and is only handed to the
					// data adapters, which open and close it around each Fill when it is not
					// already open.
					SqlConnection oConn=DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                    // The comparison with "Km" is exact and case-sensitive. Any other value,
                    // including a missing setting (Convert.ToString of null gives an empty
                    // string), selects the second branch.
                    if (Convert.ToString(Globals.GetInstance().Settings["Distance"]) == "Km")
                    {
                        // strDistanceInMiles is a text factor spliced into the SQL and multiplied
                        // into every distance, odometer and average-speed column. With "1" the
                        // database values pass through unchanged.
                        strDistanceInMiles = "1";
                        strDistance = ResourceHandler.CrystalGetValue("DDAP.DistanceInKM",Globals.GetInstance().Culture);
						strDistanceInKM=ResourceHandler.CrystalGetValue("DDAP.km",Globals.GetInstance().Culture);
                    }
                    else
                    {
                        // In this branch the same columns are scaled by 0.62137: a stored distance
                        // of 100 is reported as 62.137. Start and finish odometers are scaled the
                        // same way.
                        strDistanceInMiles = "0.62137";
                        strDistance = ResourceHandler.CrystalGetValue("DDAP.DistanceInM",Globals.GetInstance().Culture);
						strDistanceInKM=ResourceHandler.CrystalGetValue("DDAP.kmM",Globals.GetInstance().Culture);
                    }

                    if (Convert.ToString(Globals.GetInstance().Settings["Volume"]) == "Litre")
                    {
                        // strFuelConv scales only the FC and SUM_FC columns. "1" leaves them as
                        // stored.
                        strFuelConv = "1";
                        strFuelCon = ResourceHandler.CrystalGetValue("DDAP.FuelConL",Globals.GetInstance().Culture);
						strFuelConvert=ResourceHandler.CrystalGetValue("DDAP.LitreL",Globals.GetInstance().Culture);
                    }
                    else
                     {
                       // With 0.22 a stored fuel value of 50 is reported as 11.
                       strFuelConv = "0.22";
                       strFuelCon = ResourceHandler.CrystalGetValue("DDAP.FuelConG",Globals.GetInstance().Culture);
					   strFuelConvert=ResourceHandler.CrystalGetValue("DDAP.LitreG",Globals.GetInstance().Culture);
                    }

                    // The speed setting only chooses label texts. The SQL scales AvgSpd by the
                    // distance factor, so the numbers follow the Distance setting, not this one.
                    if (Convert.ToString(Globals.GetInstance().Settings["Speed"]) == "Km/hr")
                    {
						strHour=ResourceHandler.CrystalGetValue("DDAP.AvgSpdK",Globals.GetInstance().Culture);
                       strHourAvgSpd = ResourceHandler.CrystalGetValue("DDAP.AverageSpeedSK",Globals.GetInstance().Culture);
                    }
                    else
                    {
						strHour=ResourceHandler.CrystalGetValue("DDAP.AvgSpdM",Globals.GetInstance().Culture);
						strHourAvgSpd = ResourceHandler.CrystalGetValue("DDAP.AverageSpeedSM",Globals.GetInstance().Culture);
                    }
				string	strConsumption;
                string strConsumptionK;
				string strConsumptionSetting = Convert.ToString(Globals.GetInstance().Settings["Consumption"]);
				// Both "UnitPerKm" and "UnitPerLitre" select the first pair of consumption labels;
				// any other value, or none, selects the second pair. The texts feed the "L/100Km"
				// and "Km/L" formulas.
				if(strConsumptionSetting=="UnitPerKm" || strConsumptionSetting == "UnitPerLitre" )
				{
                        strConsumption=ResourceHandler.CrystalGetValue("DDAP.Consumption",Globals.GetInstance().Culture);
						strConsumptionK=ResourceHandler.CrystalGetValue("DDAP.ConsumptionK",Globals.GetInstance().Culture);							
				}
				else
				{
					strConsumption=ResourceHandler.CrystalGetValue("DDAP.Consumption1",Globals.GetInstance().Culture);
					strConsumptionK=ResourceHandler.CrystalGetValue("DDAP.ConsumptionK1",Globals.GetInstance().Culture);
				}
				string strSqlMissing = null;
					SqlCommand oCmd = oConn.CreateCommand();
				SqlDataAdapter adapter=new SqlDataAdapter();
				SqlDataAdapter adapter1=new SqlDataAdapter();
				// This setting is read with ToString rather than Convert.ToString, so a missing
				// entry throws here and ends in the catch. Its exact text decides the ORDER BY
				// clauses below.
				string strDriverReference = Globals.GetInstance().Settings["DriverReferenceName"].ToString();

				// the selected drivers are passed as query parameters
				string strSelectedDrivers = null;
				// Each selected driver becomes a named parameter instead of literal text in the IN
				// list. With three drivers the list reads "@Driver0,@Driver1,@Driver2" and the
				// parameters carry the matching id numbers.
				List<SqlParameter> driverParameters = new List<SqlParameter>();
				// The loop bound comes from strDriverNames while values and the comma test come
				// from strDriverIdNumbers, so both arrays are read index by index.
				for (int iDriver = 0; iDriver < strDriverNames.Length; iDriver++)
				{
					strSelectedDrivers += "@Driver" + iDriver;
					driverParameters.Add(new SqlParameter("@Driver" + iDriver, strDriverIdNumbers[iDriver]));
					if (iDriver != strDriverIdNumbers.Length - 1)
					{
						strSelectedDrivers += ",";
					}
				}
				// The report title is a GetValue resource, unlike the formula texts below, which
				// come from CrystalGetValue.
				cryRpt.SummaryInfo.ReportTitle = ResourceHandler.GetValue("DDAP.Title",Globals.GetInstance().Culture);

				string strSql1 = null;
				
				// curStr chooses which date the period filters on: the activity start date in this
				// branch, the chart start date in the next and the chart read date in the last.
				// Each filter strips the time with convert(char(10),...,101) and compares with the
				// period parsed by DateTime.Parse in the current culture and rewritten as
				// MM/dd/yyyy to fit style 101. If curStr matches none of the three, strSql1 stays
				// null.
				if (curStr.Trim().Equals(strDateQuery.Trim()))
				{
                    // Rows are per activity day. On a chart's first day KF_ST_ODO is the chart's
                    // start odometer. On later days it is estimated by proportion, and -1 is kept
                    // when either reading is -1, with a zero kf_tot_driving treated as 1. Example:
                    // start odometer 1000, finish 1300, kf_tot_driving 600, and 200 of 'D'
                    // duration that day give 1300 - 200*300/600 = 1200. KF_FN_ODO on the first day
                    // of a multi-day chart gives 1000 + 100 = 1100. Per-day totals come from
                    // dbo.DrvDist and dbo.DrvFuel.
                    strSql1 = "SELECT b.kf_act_st_dt,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,ISNULL(a.KF_SOURCE_DC, 'N') as KF_SOURCE_DC," +
                        "a.VehIdNo,dbo.GetOvernightStLoc(b.kf_act_st_dt,b.kf_chart_code) AS KF_ST_LOC," +
                        "CASE b.kf_act_st_dt WHEN a.kf_chart_st_dt THEN " +
                        "(Convert(float(8),kf_st_odo)*(Replace('" + strDistanceInMiles + "',',','.')))" +
                        " ELSE " +
                        "(case when(kf_st_odo = -1 OR kf_fn_odo = -1) then(-1)" +
                        " else" +
                        "(Convert(float(8),(convert(int,floor(kf_fn_odo-ISNULL((select sum(kf_act_dur) from V_DDAP2 c where " +
                        "c.kf_chart_code=b.kf_chart_code and c.kf_act_st_dt=b.kf_act_st_dt and " +
                        "c.act='D'),0)* (convert(float,(kf_fn_odo - kf_st_odo)) / " +
                        "(Select ISNULL((CASE kf_tot_driving WHEN 0 THEN 1 ELSE kf_tot_driving END),1) FROM V_CHARTSUMMARY cc " +
                        "WHERE cc.kf_chart_code=b.kf_chart_code and cc.kf_chart_st_dt=a.kf_chart_st_dt))))))" +
                        "*(Replace('" + strDistanceInMiles + "',',','.')))" +
                        " end)" +
                        " END as KF_ST_ODO,dbo.GetOvernightFnLoc(b.kf_act_st_dt,b.kf_chart_code) AS KF_FN_LOC," +
                        "case when(a.kf_chart_st_dt = a.kf_chart_fn_dt) then" +
                        "(Convert(float(8),kf_fn_odo)*(Replace('" + strDistanceInMiles + "',',','.')))" +
                        " else" +
                        "(CASE b.kf_act_st_dt WHEN a.kf_chart_st_dt THEN " +
                        "(case when(kf_st_odo = -1 OR kf_fn_odo = -1) then(-1)" +
                        " else(Convert(float(8),(convert(integer,floor(kf_st_odo + ISNULL((select sum(kf_act_dur) from V_DDAP2 c where " +
                        "c.kf_chart_code=b.kf_chart_code and c.kf_act_st_dt=b.kf_act_st_dt and " +
                        "c.act='D'),0)* (convert(float,(kf_fn_odo - kf_st_odo)) / " +
                        "(Select ISNULL((CASE kf_tot_driving WHEN 0 THEN 1 ELSE kf_tot_driving END),1) FROM V_CHARTSUMMARY cc " +
                        "WHERE cc.kf_chart_code=b.kf_chart_code and cc.kf_chart_st_dt=a.kf_chart_st_dt))))))" +
                        "*(Replace('" + strDistanceInMiles + "',',','.')))" +
                        " end)" +
                        " ELSE (Convert(float(8),kf_fn_odo)*(Replace('" + strDistanceInMiles + "',',','.')))" +
                        " END) end as KF_FN_ODO," +
                        "b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,Convert(float(8),b.Dst)*(Replace('" + strDistanceInMiles + "',',','.')) as Dst,Convert(float(8),b.FC)*(Replace('" + strFuelConv + "',',','.')) as FC,Convert(float(8),b.AvgSpd)" +
                        "*(Replace('" + strDistanceInMiles + "',',','.')) as AvgSpd,a.VehCode,a.KF_SITE_NAME,a.KF_DRV_CODE,a.kf_chart_code,b.kf_act_st_dt as ACT_DT," +
                        "dbo.DrvDist(a.KF_CHART_CODE, b.kf_act_st_dt)*(Replace('" + strDistanceInMiles + "',',','.')) as SUM_DRV_DST, dbo.DrvFuel(a.KF_CHART_CODE, " +
                        "b.kf_act_st_dt)*(Replace('" + strFuelConv + "',',','.')) as SUM_FC," +
                        "ISNULL(a.KF_SOURCE_VU, 'N') as KF_SOURCE_VU " +
                        "FROM V_DDAP1 a,V_DDAP2 b " +
                        "WHERE a.KF_CHART_CODE = b.KF_CHART_CODE " +
                        "AND convert(datetime,convert(char(10),kf_act_st_dt ,101),101) between " +
                        "convert(datetime,'" + System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") +
                        "',101) AND KF_DRV_CODE IN (" + strSelectedDrivers + ") " +
                        "group by b.kf_act_st_dt,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,KF_ST_LOC,KF_ST_ODO,KF_FN_LOC,KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT, " +
                        "AvgSpd,Dst,FC,a.VehCode,a.KF_SITE_NAME,a.KF_DRV_CODE,a.kf_chart_code,b.kf_chart_code,b.kf_act_st_dt,a.KF_DST_NSPLIT,a.KF_FUEL_NSPLIT,a.KF_CHART_ST_DT," +
                        "a.KF_CHART_FN_DT,b.kf_act_st_tm,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,a.KF_SOURCE_DC,a.KF_SOURCE_VU";

                    // ORDER BY is added only when the setting equals one of two exact texts; the
                    // second contains a double space. Any other value leaves the query without
                    // ORDER BY, so SQL Server returns rows in no guaranteed order.
                    if (strDriverReference == "Driver Code,Surname forename Order by reference")
                    {
                        strSql1 += " ORDER BY a.KF_DRV_ID_NO,a.KF_SUR_NM,a.KF_FOR_NM,b.KF_ACT_ST_DT,b.kf_act_st_tm";
                    }
                    else if (strDriverReference == "Name,Driver Code  Order By Surname, Forname")
                    {
                        strSql1 += " ORDER BY a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,b.KF_ACT_ST_DT,b.kf_act_st_tm";
                    }
                }
				else if (curStr.Trim().Equals(strDateQuery1.Trim()))
				{
                    // Rows are per chart: kf_act_st_dt is aliased from the chart start date, while
                    // the real activity date is kept in ACT_DT and activity. Odometers are the
                    // chart's own readings, scaled. SUM_DRV_DST is the sum of the chart's dst
                    // values when that sum is positive, otherwise the chart's kf_drv_dst. For
                    // example, dst rows of 40 and 60 give 100, which is 62.137 with the 0.62137
                    // factor. SUM_FC falls back to kf_fl_usd in the same way.
                    strSql1 = "SELECT a.KF_CHART_ST_DT as kf_act_st_dt,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,a.KF_ST_LOC,Convert(float(8),a.KF_ST_ODO)*(Replace('" + strDistanceInMiles + "',',','.')) as KF_ST_ODO,a.KF_FN_LOC,Convert(float(8),a.KF_FN_ODO)*(Replace('" + strDistanceInMiles + "',',','.')) as KF_FN_ODO,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,ISNULL(a.KF_SOURCE_DC, 'N') as KF_SOURCE_DC,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,Convert(float(8),b.Dst )*(Replace('" + strDistanceInMiles + "',',','.')) as Dst,Convert(float(8),b.FC )*(Replace('" + strFuelConv + "',',','.')) as FC,Convert(float(8),b.AvgSpd)*(Replace('" + strDistanceInMiles + "',',','.')) as AvgSpd,a.VehCode ,a.KF_SITE_NAME,a.KF_DRV_CODE,a.kf_chart_code,b.kf_act_st_dt as ACT_DT, " +
                        "case " +
                        "when (select sum(b.dst) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) > 0 then" +
                        "(select distinct sum(b.dst) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) " +
                        "else (select distinct a.kf_drv_dst from V_DDAP1 a where a.kf_chart_code = b.kf_chart_code) " +
                        "end *(Replace('" + strDistanceInMiles + "',',','.')) as SUM_DRV_DST, " +
                        "case " +
                        "when (select sum(b.FC) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) > 0 then" +
                        "(select distinct sum(b.FC) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) " +
                        "else (select distinct a.kf_fl_usd from V_DDAP1 a where a.kf_chart_code = b.kf_chart_code) " +
                        "end *(Replace('" + strFuelConv + "',',','.')) as SUM_FC,ISNULL(a.KF_SOURCE_VU, 'N') as KF_SOURCE_VU,b.kf_act_st_dt as activity " +
                        " FROM V_DDAP1 a,V_DDAP2 b" +
                        " WHERE a.KF_CHART_CODE = b.KF_CHART_CODE AND" +
                        " convert(datetime,convert(char(10),KF_CHART_ST_DT ,101),101) between" +
                        " convert(datetime,'" + System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") +
                        "',101) AND KF_DRV_CODE IN (" + strSelectedDrivers + ") " +
                        "group by a.KF_CHART_ST_DT,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,a.KF_ST_LOC,a.KF_ST_ODO,a.KF_FN_LOC,a.KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,b.dst,b.fc,b.AvgSpd,a.VehCode,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_CHART_CODE,b.kf_act_st_dt,b.kf_chart_code,b.kf_act_st_tm,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,a.KF_SOURCE_DC,a.KF_SOURCE_VU,b.kf_act_st_dt ";

                    // Same ordering rule as the activity-date branch; both keys end with the
                    // activity date and time, so each driver's activities stay in time order.
                    if (strDriverReference == "Driver Code,Surname forename Order by reference")
                    {
                        strSql1 += " ORDER BY a.KF_DRV_ID_NO,a.KF_SUR_NM,a.KF_FOR_NM,b.kf_act_st_dt,b.kf_act_st_tm";
                    }
                    else if (strDriverReference == "Name,Driver Code  Order By Surname, Forname")
                    {
                        strSql1 += " ORDER BY a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,b.kf_act_st_dt,b.kf_act_st_tm";
                    }
				}
				else if (curStr.Trim().Equals(strDateQuery2.Trim()))
                {
                    // This query matches the chart-start-date query but filters on
                    // KF_CHART_READ_DATE, which is therefore also listed in GROUP BY.
                    strSql1 = "SELECT a.KF_CHART_ST_DT as kf_act_st_dt,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,b.KF_SLOT,b.KF_DRIVING_STATUS,b.KF_CARD_STATUS,a.VehIdNo,a.KF_ST_LOC,Convert(float(8),a.KF_ST_ODO)*(Replace('" + strDistanceInMiles + "',',','.')) as KF_ST_ODO,a.KF_FN_LOC,ISNULL(a.KF_SOURCE_DC, 'N') as KF_SOURCE_DC,Convert(float(8),a.KF_FN_ODO)*(Replace('" + strDistanceInMiles + "',',','.')) as KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,Convert(float(8),b.Dst)*(Replace('" + strDistanceInMiles + "',',','.')) as Dst,Convert(float(8),b.FC)*(Replace('" + strFuelConv + "',',','.')) as FC,Convert(float(8),b.AvgSpd)*(Replace('" + strDistanceInMiles + "',',','.')) as AvgSpd,a.VehCode ,a.KF_SITE_NAME,a.KF_DRV_CODE,a.kf_chart_code,b.kf_act_st_dt as ACT_DT, " +
                        "case " +
                        "when (select sum(b.dst) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) > 0 then" +
                        "(select distinct sum(b.dst) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) " +
                        "else (select distinct a.kf_drv_dst from V_DDAP1 a where a.kf_chart_code = b.kf_chart_code) " +
                        "end *(Replace('" + strDistanceInMiles + "',',','.')) as SUM_DRV_DST, " +
                        "case " +
                        "when (select sum(b.FC) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) > 0 then" +
                        "(select distinct sum(b.FC) from V_DDAP2 b where a.kf_chart_code = b.kf_chart_code) " +
                        "else (select distinct a.kf_fl_usd from V_DDAP1 a where a.kf_chart_code = b.kf_chart_code) " +
                        "end *(Replace('" + strFuelConv + "',',','.')) as SUM_FC,ISNULL(a.KF_SOURCE_VU, 'N') as KF_SOURCE_VU,b.kf_act_st_dt as activity" +
                        " FROM V_DDAP1 a,V_DDAP2 b" +
                        " WHERE a.KF_CHART_CODE = b.KF_CHART_CODE AND" +
                        " convert(datetime,convert(char(10),KF_CHART_READ_DATE ,101),101) between" +
                        " convert(datetime,'" + System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") + "',101) and convert(datetime,'" + System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") +
                        "',101) AND KF_DRV_CODE IN (" + strSelectedDrivers + ") " +
                        "group by a.KF_CHART_ST_DT,a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.VehRegNo,a.VehIdNo,a.KF_ST_LOC,a.KF_ST_ODO,a.KF_FN_LOC,a.KF_FN_ODO,b.ST,b.ET,b.Act,b.DT,b.AT,b.PT,b.RT,b.dst,b.fc,b.AvgSpd,a.VehCode,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_CHART_CODE,b.kf_act_st_dt,b.kf_chart_code,b.kf_act_st_tm,a.KF_CHART_READ_DATE,b.KF_SLOT,b.KF_DRIVING_STATUS,";
                    // This completes the GROUP BY list started on the previous statement, whose
                    // text ends with a comma, so it must be appended before any ORDER BY.
                    strSql1 += "b.KF_CARD_STATUS,a.KF_SOURCE_DC,a.KF_SOURCE_VU,b.kf_act_st_dt";

                    if (strDriverReference == "Driver Code,Surname forename Order by reference")
                    {
                        strSql1 += " ORDER BY a.KF_DRV_ID_NO,a.KF_SUR_NM,a.KF_FOR_NM,b.kf_act_st_dt,b.kf_act_st_tm";
                    }
                    else if (strDriverReference == "Name,Driver Code  Order By Surname, Forname")
                    {
                        strSql1 += " ORDER BY a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,b.kf_act_st_dt,b.kf_act_st_tm";
                    }

				}
				// The adapter is built on the finished text, and the driver parameters are added
				// to its select command before Fill. The timeout comes from Globals instead of the
				// ADO.NET default.
				adapter=new SqlDataAdapter(strSql1, oConn);
                adapter.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
				adapter.SelectCommand.Parameters.AddRange(driverParameters.ToArray());
				// Constraint checking is switched off before Fill, so rows whose shape breaks the
				// typed data set's keys or nullability are loaded anyway.
				objDataSet.EnforceConstraints=false;
				adapter.Fill(objDataSet,"V_DDAP1"); 		
				string unused;
				string unknown;
				string singleStatus;
				string doubleStatus;
				string card;
				string NOcard;

				// These localized texts replace the raw slot, driving-status and card-status codes
				// in the loop below. The two for card-removed cases come from CrystalGetValue
				// instead of GetValue.
				unused=ResourceHandler.GetValue("Slot.Driver",Globals.GetInstance().Culture);
				unknown=ResourceHandler.GetValue("Slot.Codriver",Globals.GetInstance().Culture);
				singleStatus=ResourceHandler.GetValue("DrivingStatus.Single",Globals.GetInstance().Culture);
				doubleStatus=ResourceHandler.GetValue("DrivingStatus.Double",Globals.GetInstance().Culture);
				card=ResourceHandler.GetValue("CardStatus.Inserted",Globals.GetInstance().Culture);
				NOcard=ResourceHandler.GetValue("CardStatus.Not Inserted",Globals.GetInstance().Culture);
				string strSetSlot;
				string strDrivingStatus;

				strSetSlot=ResourceHandler.CrystalGetValue("FileViewer.Known",Globals.GetInstance().Culture);
				strDrivingStatus=ResourceHandler.CrystalGetValue("FileViewer.Unknown",Globals.GetInstance().Culture);

				int i;
				// The row count is read once. The loop only rewrites values and never adds or
				// removes rows, so the count stays valid.
				int totalRows=objDataSet.Tables["V_DDAP1"].Rows.Count;
				for  (i=0;i<totalRows;i++)
				{
					// Only an exact "Y" survives. DBNull, empty or any other value becomes "N".
					// DataTable column lookup falls back to a case-insensitive match, so
					// "KF_Source_DC" reaches the KF_SOURCE_DC column.
					if (Convert.ToString(objDataSet.Tables["V_DDAP1"].Rows[i]["KF_Source_DC"])=="Y")
					{
						objDataSet.Tables["V_DDAP1"].Rows[i]["KF_Source_DC"]="Y";
					}
					else
						objDataSet.Tables["V_DDAP1"].Rows[i]["KF_Source_DC"]="N";

                    if (Convert.ToString(objDataSet.Tables["V_DDAP1"].Rows[i]["KF_Source_VU"]) == "Y")
                    {
                        objDataSet.Tables["V_DDAP1"].Rows[i]["KF_Source_VU"] = "Y";
                    }
                    else
                        objDataSet.Tables["V_DDAP1"].Rows[i]["KF_Source_VU"] = "N";

					// Codes are trimmed and upper-cased with the invariant culture, so " codrv"
					// and "CoDriver" both become the co-driver text. Values other than DRIVER,
					// CODRIVER and CODRV are left as stored.
					if (objDataSet.Tables["V_DDAP1"].Rows[i]["KF_SLOT"]!=System.DBNull.Value || objDataSet.Tables["V_DDAP1"].Rows[i]["KF_SLOT"].ToString().Trim()!="")
					{
						if ((objDataSet.Tables["V_DDAP1"].Rows[i]["KF_SLOT"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="DRIVER"))
						{
							objDataSet.Tables["V_DDAP1"].Rows[i]["KF_SLOT"]=unused;
						}
						if ((objDataSet.Tables["V_DDAP1"].Rows[i]["KF_SLOT"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="CODRIVER")||(objDataSet.Tables["V_DDAP1"].Rows[i]["KF_SLOT"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="CODRV"))
						{
							objDataSet.Tables["V_DDAP1"].Rows[i]["KF_SLOT"]=unknown;
						}
					}

					if (objDataSet.Tables["V_DDAP1"].Rows[i]["KF_DRIVING_STATUS"]!=System.DBNull.Value || objDataSet.Tables["V_DDAP1"].Rows[i]["KF_DRIVING_STATUS"].ToString().Trim()!="")
					{
						// The raw code is kept before the column is overwritten; the same trim and
						// invariant upper-casing apply, so "single " counts as SINGLE.
						string strRawDrivingStatus = objDataSet.Tables["V_DDAP1"].Rows[i]["KF_DRIVING_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
						if ((objDataSet.Tables["V_DDAP1"].Rows[i]["KF_DRIVING_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="SINGLE"))
						{
							objDataSet.Tables["V_DDAP1"].Rows[i]["KF_DRIVING_STATUS"]=singleStatus;
						}
						if ((objDataSet.Tables["V_DDAP1"].Rows[i]["KF_DRIVING_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="DOUBLE"))
						{
							objDataSet.Tables["V_DDAP1"].Rows[i]["KF_DRIVING_STATUS"]=doubleStatus;
						}
						// This runs after the translation above, so it compares the raw status
						// code saved before it. The card status it reads is still the raw code,
						// because the card column is only translated further down. Moving the card
						// block above this one would stop "NOT INSERTED" from matching.
						if (((strRawDrivingStatus=="SINGLE")) & ((objDataSet.Tables["V_DDAP1"].Rows[i]["KF_CARD_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="NOT INSERTED")))
						{
							// Example: a row with SINGLE and card "not inserted" ends with
							// strSetSlot, not singleStatus, because this assignment runs after the
							// plain translation.
							objDataSet.Tables["V_DDAP1"].Rows[i]["KF_DRIVING_STATUS"]=strSetSlot;
						}
						if (((strRawDrivingStatus=="DOUBLE")) & ((objDataSet.Tables["V_DDAP1"].Rows[i]["KF_CARD_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="NOT INSERTED")))
						{
							objDataSet.Tables["V_DDAP1"].Rows[i]["KF_DRIVING_STATUS"]=strDrivingStatus;
						}
					}
					// Card status is translated last. Once it holds NOcard, no "NOT INSERTED" test
					// in this loop can match it any more.
					if (objDataSet.Tables["V_DDAP1"].Rows[i]["KF_CARD_STATUS"]!=System.DBNull.Value || objDataSet.Tables["V_DDAP1"].Rows[i]["KF_CARD_STATUS"].ToString().Trim()!="")
					{
						if ((objDataSet.Tables["V_DDAP1"].Rows[i]["KF_CARD_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="INSERTED"))
						{
							objDataSet.Tables["V_DDAP1"].Rows[i]["KF_CARD_STATUS"]=card;
						}
						if ((objDataSet.Tables["V_DDAP1"].Rows[i]["KF_CARD_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="NOT INSERTED"))
						{
							objDataSet.Tables["V_DDAP1"].Rows[i]["KF_CARD_STATUS"]=NOcard;
						}
					}
                }
				//missing details
				if(UICDriverListReport.m_bIndCheck != true)
				{
					if ((curStr.Trim().Equals(strDateQuery.Trim())))
					{
						// "S" selects drivers by KF_SITE_CODE equal to m_iSiteID, and "D" selects
						// them through KT_DRIVER_CONFIG_GROUP membership. In both cases a driver
						// counts only if hired on or before the period end and leaving on or after
						// the period start.
						if(UICDriverListReport.m_strType == "S")
						{
							// A listed driver has no chart in V_DDAP1/V_DDAP2 with an activity
							// start date in the period. The subquery does not limit itself to the
							// selected drivers. Act carries the text 'No Activity Data Found' on
							// each row, which the subreport shows.
							strSqlMissing = "Select distinct P.KF_DRV_CODE," +
								"P.KF_FOR_NM," +
								"P.KF_DRV_ID_NO," +
								"Act = Case P.KF_DRV_CODE when null Then 'activity' Else 'No Activity Data Found' End," +
								"P.KF_SUR_NM," +
								"P.KF_SITE_CODE " +
								"  from KT_Driver P Where P.KF_SITE_CODE = " + UICDriverListReport.m_iSiteID + 
								" and convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'" + 
								System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") + "',101) and " +
								"convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'" +
								System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") + "',101) and " +
								"P.KF_DRV_CODE  not in " +
								"(SELECT  a.KF_DRV_CODE FROM V_DDAP1 a ,V_DDAP2 b WHERE " +
								"convert(datetime,convert(datetime,b.kf_act_st_dt),101) " +
								"between convert(datetime,'" +
								System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") + 
								"',101)and convert(datetime,'" +
								System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") +
								"',101) and a.KF_CHART_CODE = b.KF_CHART_CODE)";
						}
						// Here m_iSiteID is used as a group id for KT_DRIVER_CONFIG_GROUP rather
						// than a site code, but it is spliced in the same way.
						if(UICDriverListReport.m_strType == "D")
						{
							strSqlMissing = "Select distinct P.KF_DRV_CODE," +
									"P.KF_FOR_NM," +
									"P.KF_DRV_ID_NO," +
									"Act = Case P.KF_DRV_CODE when null Then 'activity' Else 'No Activity Data Found' End," +
									"P.KF_SUR_NM," +
									"P.KF_SITE_CODE " +
									"  from KT_Driver P Where P.KF_DRV_CODE in " +
									"(Select KF_DRV_CODE from KT_DRIVER_CONFIG_GROUP where KF_GROUP_ID = " + UICDriverListReport.m_iSiteID + " ) and" +
									" convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") + "',101) and " +
									"convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") + "',101) and " +
									"P.KF_DRV_CODE  not in " +
									"(SELECT  a.KF_DRV_CODE FROM V_DDAP1 a ,V_DDAP2 b WHERE " +
									"convert(datetime,convert(datetime,b.kf_act_st_dt),101) between " +
									"convert(datetime,'" + System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") +
									"',101)and convert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") +
									"',101) and a.KF_CHART_CODE = b.KF_CHART_CODE)";
						}
					}
					else if ((curStr.Trim().Equals(strDateQuery1.Trim())))
					{
						// For the chart-start basis, the exclusion checks kf_Chart_st_dt in
						// V_DDAP1 alone. The GROUP BY inside the subquery only shapes the list of
						// excluded driver codes.
						if(UICDriverListReport.m_strType == "S")
						{
							strSqlMissing = "Select distinct P.KF_DRV_CODE," +
									"P.KF_FOR_NM," +
									"P.KF_DRV_ID_NO," +
									"Act = Case P.KF_DRV_CODE when null Then 'activity' Else 'No Activity Data Found' End," +
									"P.KF_SUR_NM," +
									"P.KF_SITE_CODE " +
									"  from KT_Driver P Where P.KF_SITE_CODE = " + UICDriverListReport.m_iSiteID + 
									" and convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") + "',101) and " +
									"convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") + "',101) and " +
									"P.KF_DRV_CODE  not in " +
									"(SELECT  a.KF_DRV_CODE FROM V_DDAP1 a WHERe " +
									"convert(datetime,convert(char(10),kf_Chart_st_dt ,101),101) " +
									" between\tconvert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") + 
									"',101) and convert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") +
									"',101) group by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_SOURCE_DC)";
						}
						if(UICDriverListReport.m_strType == "D")
						{
							strSqlMissing = "Select distinct P.KF_DRV_CODE,P.KF_FOR_NM,P.KF_DRV_ID_NO,Act = Case P.KF_DRV_CODE when null Then 'activity' Else 'No Activity Data Found' End,P.KF_SUR_NM,P.KF_SITE_CODE " +
									"  from KT_Driver P Where P.KF_DRV_CODE in" +
									"(Select KF_DRV_CODE from KT_DRIVER_CONFIG_GROUP where KF_GROUP_ID = " + UICDriverListReport.m_iSiteID + " ) and" +
									" convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'" + 
									System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") + "',101) and " +
									"convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") + "',101) and " +
									"P.KF_DRV_CODE  not in " +
									"(SELECT  a.KF_DRV_CODE FROM V_DDAP1 a WHERe " +
									"convert(datetime,convert(char(10),kf_Chart_st_dt ,101),101) " +
									" between\tconvert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") +
									"',101) and convert(datetime,'" + 
									System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") +
									"',101) group by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_SOURCE_DC)";
						}
					}
					else if ((curStr.Trim().Equals(strDateQuery2.Trim())))
					{
						
						// For the reading-date basis, the exclusion checks kf_Chart_Read_Date, so
						// the same column decides both the activity rows and the list of missing
						// drivers.
						if(UICDriverListReport.m_strType == "S")
						{
							strSqlMissing = "Select distinct P.KF_DRV_CODE," +
									"P.KF_FOR_NM," +
									"P.KF_DRV_ID_NO," +
									"Act = Case P.KF_DRV_CODE when null Then 'activity' Else 'No Activity Data Found' End," +
									"P.KF_SUR_NM," +
									"P.KF_SITE_CODE " +
									"  from KT_Driver P Where P.KF_SITE_CODE = " + UICDriverListReport.m_iSiteID + 
									" and convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") + "',101) and " +
									"convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") + "',101) and " +
									"P.KF_DRV_CODE not in " +
									"(SELECT  a.KF_DRV_CODE FROM V_DDAP1 a WHERe " +
									"convert(datetime,convert(char(10),kf_Chart_Read_Date ,101),101) " +
									" between convert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") +
									"',101) and convert(datetime,'" +
									System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") +
									"',101) group by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_SOURCE_DC)";
						}
						if(UICDriverListReport.m_strType == "D")
						{				
							strSqlMissing = "Select distinct P.KF_DRV_CODE,P.KF_FOR_NM,P.KF_DRV_ID_NO,Act = Case P.KF_DRV_CODE when null Then 'activity' Else 'No Activity Data Found' End,P.KF_SUR_NM,P.KF_SITE_CODE " +
								"  from KT_Driver P Where P.KF_DRV_CODE in" +
								"(Select KF_DRV_CODE from KT_DRIVER_CONFIG_GROUP where KF_GROUP_ID = " + UICDriverListReport.m_iSiteID + " ) and" +
								" convert(datetime,P.KF_HIRING_DT,101) <= convert(datetime,'" +
								System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") + "',101) and " +
								"convert(datetime,P.KF_LEAVING_DT,101) >= convert(datetime,'" +
								System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") + "',101) and " +
								"P.KF_DRV_CODE not in " +
								"(SELECT a.KF_DRV_CODE FROM V_DDAP1 a WHERe " +
								"convert(datetime,convert(char(10),kf_Chart_Read_Date,101),101) " +
								" between\tconvert(datetime,'" + 
								System.DateTime.Parse(UICDriverListReport.startDate).ToString("MM/dd/yyyy") +
								"',101) and convert(datetime,'" + 
								System.DateTime.Parse(UICDriverListReport.endDate).ToString("MM/dd/yyyy") +
								"',101) group by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_SITE_NAME,a.KF_DRV_CODE,a.KF_SOURCE_DC)";
						}
					}
					// The same two setting texts as for the main query pick the order, here by
					// driver id or by name only, since these rows have no activity times.
					if(strDriverReference == "Driver Code,Surname forename Order by reference")
					{
						strSqlMissing+=" ORDER BY P.KF_DRV_ID_NO,P.KF_SUR_NM,P.KF_FOR_NM";
					}
					else if(strDriverReference == "Name,Driver Code  Order By Surname, Forname")
					{
						strSqlMissing+=" ORDER BY P.KF_SUR_NM,P.KF_FOR_NM,P.KF_DRV_ID_NO";
					}
                    // The result lands in table "V_DDAP11", which the DailyMissingDriver subreport
                    // is bound to below.
                    adapter1=new SqlDataAdapter(strSqlMissing, oConn);
                    adapter1.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
					adapter1.Fill(objDataSet,"V_DDAP11"); 
				}
				int intDriverDaily;
				int intRest;
				// The tables are read by position, not by name, so these two counts depend on the
				// table order defined in Dataset3. intRest also decides which subreport formulas
				// are set further down.
				intDriverDaily=objDataSet.Tables[0].Rows.Count;
				intRest=objDataSet.Tables[1].Rows.Count;
				// With no rows in either table the user gets a no-data message, m_flag goes false
				// and the constructor returns before the viewer gets a report source.
				if((intDriverDaily==0) && (intRest==0))
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information);
					m_flag = false;
					return;
				}				
	
				// The main report is bound to the activity rows and the subreport to "V_DDAP11",
				// even when the missing-driver query did not run.
				cryRpt.SetDataSource(objDataSet.Tables["V_DDAP1"]);					
				cryRpt.OpenSubreport("DailyMissingDriver").SetDataSource(objDataSet.Tables["V_DDAP11"]);				
				
				string strRdate;
				strRdate = ResourceHandler.CrystalGetValue("CrstRpt.Date",Globals.GetInstance().Culture);
				string strSiteGrp;
				// "S" labels the selection as a site; every other type, including "D", gets the
				// group label.
				if(UICDriverListReport.m_strType == "S")
					strSiteGrp = ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture);
				else
					strSiteGrp = ResourceHandler.CrystalGetValue("CrstRpt.Group",Globals.GetInstance().Culture);
				string strDriverN;
				string strDriverC;
				// Two pairs of name and code captions are loaded: the DEFP texts go to the main
				// report, and the DSP texts go to the subreport's DriverN and DriverC.
				string strEdriverN = ResourceHandler.CrystalGetValue("DEFP.DriverName",Globals.GetInstance().Culture);
				string strEdriverC = ResourceHandler.CrystalGetValue("DEFP.DriverCode",Globals.GetInstance().Culture);
				strDriverN = ResourceHandler.CrystalGetValue("DSP.DriverName",Globals.GetInstance().Culture);
				strDriverC = ResourceHandler.CrystalGetValue("DSP.DriverCode",Globals.GetInstance().Culture);				
				string strRegistration = ResourceHandler.CrystalGetValue("DDAP.Registration",Globals.GetInstance().Culture);
				string strVehicleCode = ResourceHandler.CrystalGetValue("DDAP.VehicleCode",Globals.GetInstance().Culture);
				string strStartLocation = ResourceHandler.CrystalGetValue("DDAP.StartLocation",Globals.GetInstance().Culture);
				string strEndLocation = ResourceHandler.CrystalGetValue("DDAP.EndLocation",Globals.GetInstance().Culture);
				string odomterStart = ResourceHandler.CrystalGetValue("DDAP.OdometerStart",Globals.GetInstance().Culture);
				string odometerEnd = ResourceHandler.CrystalGetValue("DDAP.OdometerEnd",Globals.GetInstance().Culture);
				string startTime = ResourceHandler.CrystalGetValue("DDAP.StartTime",Globals.GetInstance().Culture);
				string finishTime = ResourceHandler.CrystalGetValue("DDAP.FinishTime",Globals.GetInstance().Culture);
				string ActivityCode = ResourceHandler.CrystalGetValue("DDAP.ActivityCode",Globals.GetInstance().Culture);
				string DrivingTime = ResourceHandler.CrystalGetValue("DDAP.DrivingTime",Globals.GetInstance().Culture);
				string ActiveTime = ResourceHandler.CrystalGetValue("DDAP.ActiveTime",Globals.GetInstance().Culture);
				string PassiveTime = ResourceHandler.CrystalGetValue("DDAP.PassiveTimeP",Globals.GetInstance().Culture);
				string RestingTime = ResourceHandler.CrystalGetValue("DDAP.RestingTime",Globals.GetInstance().Culture);				
				string strTotals = ResourceHandler.CrystalGetValue("DAP.Total",Globals.GetInstance().Culture);
				string totalsFor = ResourceHandler.CrystalGetValue("DDAP.TotalsFor",Globals.GetInstance().Culture);
				string shiftTime = ResourceHandler.CrystalGetValue("DDAP.ShiftTimeS",Globals.GetInstance().Culture);
				string distanceS = ResourceHandler.CrystalGetValue("DDAP.DistanceS",Globals.GetInstance().Culture);
				string AverageSpeed = ResourceHandler.CrystalGetValue("DDAP.AverageSpeedS",Globals.GetInstance().Culture);
				string strFuelCons = ResourceHandler.CrystalGetValue("DDAP.FuelCons",Globals.GetInstance().Culture);
				string AverageCons = ResourceHandler.CrystalGetValue("DDAP.AverageCons",Globals.GetInstance().Culture);
				string strDrivingTimeS = ResourceHandler.CrystalGetValue("DDAP.DrivingTimeS",Globals.GetInstance().Culture);
				string DrivingTimePerShift = ResourceHandler.CrystalGetValue("DDAP.DrivingTimePerShift",Globals.GetInstance().Culture);
				string DrivingTimeForDay = ResourceHandler.CrystalGetValue("DDAP.DrivingTimeForDay",Globals.GetInstance().Culture);
				string number = ResourceHandler.CrystalGetValue("DDAP.Number",Globals.GetInstance().Culture);
				string average = ResourceHandler.CrystalGetValue("DDAP.Average",Globals.GetInstance().Culture);
				string strDutyTimeS = ResourceHandler.CrystalGetValue("DDAP.DutyPerDayS",Globals.GetInstance().Culture);
				string NumberVehicle = ResourceHandler.CrystalGetValue("DDAP.NumberVehicle",Globals.GetInstance().Culture);
				string NonDrivingTime = ResourceHandler.CrystalGetValue("DDAP.NonDrivingTime",Globals.GetInstance().Culture);
				string NonDrivingTimeShift = ResourceHandler.CrystalGetValue("DDAP.NonDrivingTimeShift",Globals.GetInstance().Culture);
				string ActiveTimeS = ResourceHandler.CrystalGetValue("DDAP.ActiveTimeS",Globals.GetInstance().Culture);
				string ActiveTimePerShift = ResourceHandler.CrystalGetValue("DDAP.ActiveTimePerShift",Globals.GetInstance().Culture);
				string PassiveTimeS = ResourceHandler.CrystalGetValue("DDAP.PassiveTimeS",Globals.GetInstance().Culture);
				string PassiveTimePerShift = ResourceHandler.CrystalGetValue("DDAP.PassiveTimePerShift",Globals.GetInstance().Culture);
				string RestingTimeS = ResourceHandler.CrystalGetValue("DDAP.RestingTimeS",Globals.GetInstance().Culture);
				string RestingTimePerShift = ResourceHandler.CrystalGetValue("DDAP.RestingTimePerShift",Globals.GetInstance().Culture);
				string CompanyName = ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture);
				string AnalyzedBy = ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture);
				string strPeriodFrom;
				string strPeriodTo;
				strPeriodFrom = ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom",Globals.GetInstance().Culture);
				strPeriodTo = ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture);
				// The period text uses UICDriverListReport.startDate and endDate as stored, not
				// the MM/dd/yyyy form used in the SQL.
				strPeriodInfo =  strPeriodFrom + " " +UICDriverListReport.startDate + " " +
					strPeriodTo + " " + UICDriverListReport.endDate ;			
				
				string strDrivingS;
				string strCardS;
				string strDate = ResourceHandler.CrystalGetValue("DDAP.Date",Globals.GetInstance().Culture);

				string strSLOT;
				strSLOT=ResourceHandler.CrystalGetValue("DVAP.SLOT",Globals.GetInstance().Culture);
				strDrivingS = ResourceHandler.CrystalGetValue("DVAP.DrivingStatus",Globals.GetInstance().Culture);
				strCardS = ResourceHandler.CrystalGetValue("DVAP.CardStatus",Globals.GetInstance().Culture);
				
				// Each formula's Text is set to a Crystal string literal by wrapping the resource
				// text in single quotes. Resource texts are inserted as they are, and a name the
				// report does not define throws into the catch.
				cryRpt.DataDefinition.FormulaFields["Date1"].Text = "'" + strDate + "'";
				cryRpt.DataDefinition.FormulaFields["From"].Text = "'" + strPeriodInfo + "'";
				cryRpt.DataDefinition.FormulaFields["RDate"].Text = "'" + strRdate + "'";
				cryRpt.DataDefinition.FormulaFields["Site"].Text = "'" + strSiteGrp + " " + strSiteName + "'";
				cryRpt.DataDefinition.FormulaFields["DriverName"].Text = "'" + strEdriverN + "'";
				cryRpt.DataDefinition.FormulaFields["DriverCode"].Text = "'" + strEdriverC + "'";

				cryRpt.DataDefinition.FormulaFields["Registration"].Text = "'" + strRegistration + "'";
				cryRpt.DataDefinition.FormulaFields["VehicleCode"].Text = "'" + strVehicleCode + "'";
				cryRpt.DataDefinition.FormulaFields["StartLocation"].Text = "'" + strStartLocation + "'";
				cryRpt.DataDefinition.FormulaFields["EndLocation"].Text = "'" + strEndLocation + "'";
				cryRpt.DataDefinition.FormulaFields["OdometerStart"].Text = "'" + odomterStart + "'";
				cryRpt.DataDefinition.FormulaFields["OdometerEnd"].Text = "'" + odometerEnd + "'";
				cryRpt.DataDefinition.FormulaFields["StartTime"].Text = "'" + startTime + "'";
				cryRpt.DataDefinition.FormulaFields["FinishTime"].Text = "'" + finishTime + "'";
				cryRpt.DataDefinition.FormulaFields["ActivityCode"].Text = "'" + ActivityCode + "'";
				cryRpt.DataDefinition.FormulaFields["DrivingTime"].Text = "'" + DrivingTime + "'";
				cryRpt.DataDefinition.FormulaFields["ActiveTimeP"].Text = "'" + ActiveTime + "'";
				cryRpt.DataDefinition.FormulaFields["PassiveTimeP"].Text = "'" + PassiveTime + "'";
				cryRpt.DataDefinition.FormulaFields["RestingTime"].Text = "'" + RestingTime + "'";
				cryRpt.DataDefinition.FormulaFields["DistanceInKM"].Text = "'" + strDistance + "'";
				cryRpt.DataDefinition.FormulaFields["FuelCon"].Text = "'" + strFuelCon + "'";
				cryRpt.DataDefinition.FormulaFields["AvgSpd"].Text = "'" + strHour + "'";
				cryRpt.DataDefinition.FormulaFields["Totals"].Text = "'" + strTotals + "'";
				cryRpt.DataDefinition.FormulaFields["TotalsFor"].Text = "'" + totalsFor + "'";
				cryRpt.DataDefinition.FormulaFields["ShiftTimeS"].Text = "'" + shiftTime + "'";
				cryRpt.DataDefinition.FormulaFields["DistanceS"].Text = "'" + distanceS + "'";
				cryRpt.DataDefinition.FormulaFields["AverageSpeedS"].Text = "'" + AverageSpeed + "'";
				cryRpt.DataDefinition.FormulaFields["FuelCons"].Text = "'" + strFuelCons + "'";
				cryRpt.DataDefinition.FormulaFields["AverageCons"].Text = "'" + AverageCons + "'";
				// AverageCons and AverageConsK receive the same text.
				cryRpt.DataDefinition.FormulaFields["AverageConsK"].Text = "'" + AverageCons + "'";
				cryRpt.DataDefinition.FormulaFields["DrivingTimeS"].Text = "'" + strDrivingTimeS + "'";
				cryRpt.DataDefinition.FormulaFields["DrivingTimePerShift"].Text = "'" + DrivingTimePerShift + "'";
				cryRpt.DataDefinition.FormulaFields["DrivingTimeForDay"].Text = "'" + DrivingTimeForDay + "'";
				cryRpt.DataDefinition.FormulaFields["Number"].Text = "'" + number + "'";
				cryRpt.DataDefinition.FormulaFields["Average"].Text = "'" + average + "'";
				cryRpt.DataDefinition.FormulaFields["DutyPerDayS"].Text = "'" + strDutyTimeS + "'";
				cryRpt.DataDefinition.FormulaFields["NumberVehicle"].Text = "'" + NumberVehicle + "'";
				cryRpt.DataDefinition.FormulaFields["NonDrivingTime"].Text = "'" + NonDrivingTime + "'";
				cryRpt.DataDefinition.FormulaFields["NonDrivingTimeShift"].Text = "'" + NonDrivingTimeShift + "'";
				cryRpt.DataDefinition.FormulaFields["ActiveTimeS"].Text = "'" + ActiveTimeS + "'";
				cryRpt.DataDefinition.FormulaFields["ActiveTimePerShift"].Text = "'" + ActiveTimePerShift + "'";
				cryRpt.DataDefinition.FormulaFields["PassiveTimeS"].Text = "'" + PassiveTimeS + "'";
				cryRpt.DataDefinition.FormulaFields["PassiveTimePerShift"].Text = "'" + PassiveTimePerShift + "'";
				cryRpt.DataDefinition.FormulaFields["RestingTimeS"].Text = "'" + RestingTimeS + "'";
				cryRpt.DataDefinition.FormulaFields["RestingTimePerShift"].Text = "'" + RestingTimePerShift + "'";

				// User name and account description have their quotes doubled so they stay whole
				// inside the quoted formula literals for AnalysedBy and CompanyName.
				string analyzedBy = Globals.GetInstance().UserName.Replace("'","''");
				
				string CompanyNameKm = Globals.GetInstance().AccountDesc.Replace("'","''");
				// These unit captions come from the same branches that chose the conversion
				// factors, so labels and scaled numbers match: "Km" and "Litre" follow the
				// Distance and Volume settings.
				cryRpt.DataDefinition.FormulaFields["Km"].Text = "'" + strDistanceInKM + "'";
				cryRpt.DataDefinition.FormulaFields["Litre"].Text = "'" + strFuelConvert + "'";
				cryRpt.DataDefinition.FormulaFields["Km/h"].Text = "'" + strHourAvgSpd + "'";
				cryRpt.DataDefinition.FormulaFields["L/100Km"].Text = "'" + strConsumption + "'";
				cryRpt.DataDefinition.FormulaFields["Km/L"].Text = "'" + strConsumptionK + "'";
				cryRpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + CompanyName + " " +  CompanyNameKm + "'";
				cryRpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + AnalyzedBy + " " + analyzedBy + "'";
				cryRpt.DataDefinition.FormulaFields["SLOT"].Text = "'" + strSLOT + "'";
				// The subreport gets its own copy of the site or group caption, because its
				// formulas are separate from the main report's.
				cryRpt.OpenSubreport("DailyMissingDriver").DataDefinition.FormulaFields["SiteN"].Text = "'" + strSiteGrp + " " +
					strSiteName + "'";
				cryRpt.DataDefinition.FormulaFields["DrivingS"].Text = "'" + strDrivingS + "'";
				cryRpt.DataDefinition.FormulaFields["CardS"].Text = "'" + strCardS + "'";

				cryRpt.DataDefinition.FormulaFields["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture) + "'";
				cryRpt.DataDefinition.FormulaFields["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture) + "'";
				cryRpt.OpenSubreport("DailyMissingDriver").DataDefinition.FormulaFields["PeriodInfo"].Text = "'" + strPeriodInfo + "'";
				cryRpt.DataDefinition.FormulaFields["TCOType"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.ForTCO",Globals.GetInstance().Culture) + "'";
				cryRpt.DataDefinition.FormulaFields["DTCOType"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.ForDTCO",Globals.GetInstance().Culture) + "'";
				// When missing drivers exist, the subreport gets its column captions for name,
				// code and activity status.
				if  (intRest!=0)
				{
					cryRpt.OpenSubreport("DailyMissingDriver").DataDefinition.FormulaFields["DriverN"].Text = "'" + strDriverN + "'";
					cryRpt.OpenSubreport("DailyMissingDriver").DataDefinition.FormulaFields["DriverC"].Text = "'" + strDriverC + "'";
					string strActivityStatus = ResourceHandler.CrystalGetValue("DDAP.Activitystatus",Globals.GetInstance().Culture);
					cryRpt.OpenSubreport("DailyMissingDriver").DataDefinition.FormulaFields["ActivityStatus"].Text = "'" + strActivityStatus + "'";
				}

				// With no missing drivers, the subreport shows the SubReportMessage text instead
				// and ActivityStatus is set to an empty formula.
				if  (intRest==0)
				{
					cryRpt.OpenSubreport("DailyMissingDriver").DataDefinition.FormulaFields["NoDriver"].Text = "'" + ResourceHandler.CrystalGetValue("DDAP.SubReportMessage",Globals.GetInstance().Culture) + "'";
					cryRpt.OpenSubreport("DailyMissingDriver").DataDefinition.FormulaFields["ActivityStatus"].Text = "";
				}
				// StatusFlag describes the date basis in words; the three tests mirror the query
				// branches. If curStr matches none, the formula keeps whatever the report defines.
				if ((curStr.Trim().Equals(strDateQuery.Trim())))
				{
					string StatusFlag = ResourceHandler.CrystalGetValue("DDAP.StatusFlagAct",Globals.GetInstance().Culture);
					cryRpt.DataDefinition.FormulaFields["StatusFlag"].Text = "'" + StatusFlag + "'";
				}
				if ((curStr.Trim().Equals(strDateQuery1.Trim())))
				{
					string StatusFlag = ResourceHandler.CrystalGetValue("DDAP.StatusFlagStDt",Globals.GetInstance().Culture);
					cryRpt.DataDefinition.FormulaFields["StatusFlag"].Text = "'" + StatusFlag + "'";
				}
				if ((curStr.Trim().Equals(strDateQuery2.Trim())))
				{
					string StatusFlag = ResourceHandler.CrystalGetValue("DDAP.StatusFlagRdt",Globals.GetInstance().Culture);
					cryRpt.DataDefinition.FormulaFields["StatusFlag"].Text = "'" + StatusFlag + "'";
				}

				// Passes the single driver selection criteria to the report.
				if(UICDriverListReport.m_bIndCheck)
				{
					// SelectionType is a numeric formula (no quotes): 1 when
					// UICDriverListReport.m_bIndCheck is set, 0 otherwise.
					cryRpt.DataDefinition.FormulaFields["SelectionType"].Text = "1";
				}
				else
				{
					cryRpt.DataDefinition.FormulaFields["SelectionType"].Text = "0";
				}

				// The report is given to the viewer only after all data sources and formulas are
				// set, and m_flag is then set to true.
				m_crystalReportViewer1.ReportSource=cryRpt;
					m_flag=true;
					// The viewer is scaled relative to a 1024x768 base: on a 1280x1024 primary
					// screen the factors are 1.25 and 1.333.
					float x=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
					float y=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
					m_crystalReportViewer1.Scale(new System.Drawing.SizeF(x/1024,y/768));
            }
            catch (System.Exception ex)
            {
                // Only the exception message is logged, under this class's name. The user sees the
                // localized general report error, and no report source is set.
                Logger.GetInstance().Log("Error: " + ex.Message,"UICDailyDriverActivityProtocol","UICDailyDriverActivityProtocol");
                MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
            }
        }

        #endregion

        #region "Events"

        /// <summary>
        /// These controls are created in the constructor and later re-parented onto the main
        /// window's panels by AttachToContentPanel.
        /// </summary>
        internal System.Windows.Forms.Label m_lblEvaluationMonth;
        internal System.Windows.Forms.Label m_lblSite;

        //The site dropdown
        internal System.Windows.Forms.ComboBox m_cboSite;
        private System.Windows.Forms.TextBox m_txtEvaluationMonth;
        
		// Back Button
        internal System.Windows.Forms.Button m_cmdMonthValue;
        internal System.Windows.Forms.Button m_cmdBack;
        private System.Windows.Forms.Panel panelContentNavBar;
        private System.Windows.Forms.Panel panelCountryIdentifier;
        
        #endregion
        /// <summary>
        /// References to the main window and its three panels are stored by AttachToContentPanel;
        /// the Back handler uses them to put the list report back in the same places.
        /// </summary>
        private MainWindow m_AppWindow = null;
        private System.Windows.Forms.Panel m_PanelContent = null;
        private System.Windows.Forms.Panel m_PanelContentNavigation = null;
        private System.Windows.Forms.Panel m_PanelCountryIdentifier = null;
		private CrystalDecisions.Windows.Forms.CrystalReportViewer m_crystalReportViewer1;
		/// <summary>
		/// The flag is static, so every instance shares it. It starts true, is set false when a
		/// report has no data and true again after a successful bind.
		/// </summary>
		public static bool m_flag = true;

        // <summary> 
        // Places the report viewer and its controls on the panels of the main window.
        // </summary>
        // <param name="inAppWindow">Handle to the parent window</param>
        // <param name="inPanelContent">Handle to the Content Panel</param>
        // <param name="inPanelContentNavigation">Handle to the Content Navigation Panel</param>
        // <param name="inPanelCountryIdentifier">Handle to the Country Identifier Panel</param>
        // <returns> 
        // None            
        // </returns>

        public void AttachToContentPanel(MainWindow inAppWindow, 
                                           ref System.Windows.Forms.Panel inPanelContent,
                                           ref System.Windows.Forms.Panel inPanelContentNavigation,
										   ref System.Windows.Forms.Panel inPanelCountryIdentifier)
        {
            // The wait cursor is shown while the three panels are emptied and refilled, and reset
            // at the end.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;   
            //Code to assign the handle to the parent window and the panels  
            m_AppWindow = inAppWindow;
            m_PanelContent = inPanelContent;
            m_PanelContentNavigation = inPanelContentNavigation;
            m_PanelCountryIdentifier = inPanelCountryIdentifier;

            //The Content Panel
            inPanelContent.SuspendLayout();
            // Clearing the panel first removes the previous screen's controls. Adding the viewer
            // re-parents it from this form to the main window panel.
            inPanelContent.Controls.Clear();
			// The viewer's zoom is set again as it moves to its new parent.
			m_crystalReportViewer1.Zoom(1);
            inPanelContent.Controls.Add(this.m_crystalReportViewer1);
            inPanelContent.ResumeLayout();

            //The Content Navigation Panel
            inPanelContentNavigation.SuspendLayout();
            inPanelContentNavigation.Controls.Clear();
            // Only the Back button goes into the navigation panel; this screen's own navigation
            // bar panel is left behind.
            inPanelContentNavigation.Controls.Add(this.m_cmdBack);
            inPanelContentNavigation.ResumeLayout();

			//The Country Panel
			inPanelCountryIdentifier.SuspendLayout();
            // The five identifier controls are moved in the same order as in the constructor, each
            // leaving the form's identifier strip for the main window's panel.
            inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.Controls.Add(this.m_cmdMonthValue);
			inPanelCountryIdentifier.Controls.Add(this.m_txtEvaluationMonth);
            inPanelCountryIdentifier.Controls.Add(this.m_lblEvaluationMonth);
            inPanelCountryIdentifier.Controls.Add(this.m_lblSite);
            inPanelCountryIdentifier.Controls.Add(this.m_cboSite);
            inPanelCountryIdentifier.ResumeLayout();
			
            Cursor.Current = System.Windows.Forms.Cursors.Default;       
        }

        // <summary> 
        // Event - When 'Back' button is pressed
        // </summary>
        // <returns> None </returns>

        private void m_cmdBack_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;   
                // The content panel is cleared before the list report attaches, and that report
                // takes over all three stored panels.
                this.m_PanelContent.Controls.Clear();
                UICDriverListReport objListReport = new UICDriverListReport();
                // A new UICDriverListReport is created rather than reusing an earlier one, so it
                // starts from its own constructor state.
                objListReport.AttachToContentPanel(this.m_AppWindow, ref this.m_PanelContent, ref this.m_PanelContentNavigation,ref this.m_PanelCountryIdentifier);
                Cursor.Current = System.Windows.Forms.Cursors.Default;   
            }
            catch(System.Exception ex)
            {
                // Unlike the constructor, this handler logs the full exception text, including the
                // stack trace, and shows the general form error.
                Logger.GetInstance().Log("Error: " + ex.ToString(),"m_cmdBack_Click","UICDailyDriverActivityProtocol");
                MessageBox.Show(ResourceHandler.GetValue("Forms.CommonError",Globals.GetInstance().Culture), 
                    ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture) ,
                    MessageBoxButtons.OK  , 
                    MessageBoxIcon.Error); 
            }
        }

        /// <summary>
        /// Sets the form's base size and name and hooks Load to
        /// UICDailyDriverActivityProtocol_Load.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // UICDailyDriverActivityProtocol
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "UIDailyDriverActivityProtocol";
            this.Load += new System.EventHandler(this.UICDailyDriverActivityProtocol_Load);

        }

        /// <summary>
        /// The Load handler has an empty body, so loading the form adds no behaviour.
        /// </summary>
        private void UICDailyDriverActivityProtocol_Load(object sender, EventArgs e)
        {
        }
    }
}
