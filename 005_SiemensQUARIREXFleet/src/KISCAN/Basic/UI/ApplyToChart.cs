/*
 * Shows a fixed-size dialog that reads the apply-to-chart parameters stored for Globals.OperCode
 * through BOSettings. It lets the user choose an end chart number and which driver, vehicle and
 * parameter settings are applied, then writes them back. The constructor builds the controls in
 * code, and LoadParameters then fills the boxes and the private mirror fields from the
 * KT_PARAM_SETTINGS rows. The OK handler checks the end chart against the loaded start chart
 * before SaveParameters stores the selections, refreshes the global settings and reloads the form.
 * A caller may pass a chart number through SetChartNo before showing the dialog, and reads the
 * outcome from the public m_iReturn after it closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Applies to Chart Parameters for Auto Scan
	/// </summary>
	public class ApplyToChart : System.Windows.Forms.Form
	{
		/// <summary>
		/// The three group boxes hold, in turn, the start and end chart boxes with their labels,
		/// the driver and vehicle check boxes, and the parameter check boxes split by a separator
		/// label; InitializeComponent1 places and fills them.
		/// </summary>
		private System.Windows.Forms.GroupBox grpbxApply;
		private System.Windows.Forms.GroupBox grpbxGroup;
		private System.Windows.Forms.GroupBox grpbxParameters;

		/// <summary>
		/// Each check box maps to one Apply key in KT_PARAM_SETTINGS: LoadParameters sets it from
		/// that key, and SaveParameters writes its Checked value back under the same key.
		/// </summary>
		private System.Windows.Forms.CheckBox chkDriver;
		private System.Windows.Forms.CheckBox chkVehicle;
		private System.Windows.Forms.CheckBox chkFilter;
		private System.Windows.Forms.CheckBox chkHomeDestination;
		private System.Windows.Forms.CheckBox chkConsumption;
		private System.Windows.Forms.CheckBox chkDblManned;
		private System.Windows.Forms.CheckBox chkTachoType;
		private System.Windows.Forms.CheckBox chkChartType;

		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;
		/// <summary>
		/// txtFromChart is disabled and filled only by code, so txtToChart is the only box the user
		/// types in; both accept a single character.
		/// </summary>
		private System.Windows.Forms.TextBox txtFromChart;
		private System.Windows.Forms.TextBox txtToChart;

		private System.Windows.Forms.Label lblFromChart;
		private System.Windows.Forms.Label lblToChart;
		private System.Windows.Forms.Label lblSeparator;

		/// <summary>
		/// Driver Name Parameters Date time
		/// </summary>
		/// <remarks>
		/// Version : 1.2.0
		/// Date : Apr 28, 2006
		/// </remarks>
		private string m_dtDriverName;

		/// <summary>
		/// Driver Name  Parameter in DateTime format
		/// </summary>
		/// <remarks>
		/// Version : 1.2.0
		/// Date : Apr 28, 2006 
		/// </remarks>
		private DateTime m_dtDriverNameDT;

		/// <summary>
		/// To Show the tool tip
		/// </summary>
		/// <remarks>
		/// Version : 1.2.0
		/// Date : 14-03-2006
		/// </remarks>
		private void ToolTipUsage()
		{
			// Tool tips are attached only when the Hint setting converts to true. A missing Hint
			// entry converts to false, while a value Convert.ToBoolean cannot parse throws into
			// the catch, which logs it and shows an information box.
			try
			{
				Logger.GetInstance().Log("Loading the ToolTips","ToolTipUsage","ApplyToChart.cs");
				bool bShowToolTip = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if(bShowToolTip)
				{
					// Delays are in milliseconds: a tip appears after 10, stays for 5000 and
					// reappears after 500 when moving between the buttons. ShowAlways shows it
					// even when the form is not the active window.
					ToolTip TT = new ToolTip();
					TT.AutoPopDelay=5000;
					TT.InitialDelay = 10;
					TT.ReshowDelay = 500;
					TT.ShowAlways = true;
					// Tip texts come from ResourceHandler in the current culture, like every
					// caption on this form.
					TT.SetToolTip(cmdOK,ResourceHandler.GetValue("Setting.OkToolTip",Globals.GetInstance().Culture));
					TT.SetToolTip(cmdCancel,ResourceHandler.GetValue("Setting.CancelToolTip",Globals.GetInstance().Culture));
				}
			}
			catch(Exception exc)
			{
				Logger.GetInstance().Log("Error :"+exc.Message,"ToolTipUsage","ApplyToChart.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.ToolTip",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}//Function Ends

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Created in the constructor before LoadParameters runs, because LoadParameters reads
		/// through it; SaveParameters creates a separate BOSettings of its own.
		/// </summary>
		private BOSettings m_boSettings = null;

		/// <summary>
		/// Start and end chart numbers as last loaded, saved or set by SetChartNo; cmdOk_Click
		/// checks the typed end chart against m_iFromChart.
		/// </summary>
		private int m_iFromChart=0;
		private int m_iToChart=0;
		/// <summary>
		/// Mirrors of the check box states, copied from the controls after each load and after each
		/// successful save.
		/// </summary>
		private bool m_bDriver=false;
		private bool m_bVehicle=false;
		private bool m_bFilter=false;
		private bool m_bHomedestination=false;
		private bool m_bConsumption=false;
		private bool m_bDblManned=false;
		private bool m_bTachoTypes=false;
		private bool m_bChartType=false;

		/// <summary>
		/// Chart position taken from the first true key among ScanTemplatePosition1 to
		/// ScanTemplatePosition6, or the number passed to SetChartNo; when no such key is true it
		/// keeps its previous value, which is 0 on a new form.
		/// </summary>
		private int m_ScannerFromChart=0;

		/// <summary>
		/// For Setting Return
		/// </summary>
		public int m_iReturn=0;


		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>
		/// Version : 1.2.0
		/// Date : 13-03-2006
		/// </remarks>
		public ApplyToChart()
		{			
			// Order matters here: the controls must exist before LoadParameters writes into them,
			// and m_boSettings must exist before LoadParameters reads through it. A failure in
			// InitializeComponent1, such as a missing icon file or font entry, is logged and
			// reported, and the constructor still completes with a partly built form.
			Logger.GetInstance().Log("Enter Function","ApplyToChart","ApplyToChart.cs");
	
			try
			{
								
				InitializeComponent1();
				
				//Form Text Change
				this.Text = ResourceHandler.GetValue("SettingTCOApplyToChart",Globals.GetInstance().Culture);
								
				//Create an Instance of BOSettings
				m_boSettings = new BOSettings();
				
				int iReturn = LoadParameters();
				// LoadParameters has already shown its own message on failure, so a nonzero result
				// only ends the constructor early, and the form can still be shown with the
				// controls as far as they were filled.
				if(iReturn != 0)
				{
					return ;
				}
			}
			catch(Exception exc)
			{
				Logger.GetInstance().Log("Error : "+exc.Message,"ApplyToChart","ApplyToChart.cs");
				MessageBox.Show(ResourceHandler.GetValue("SettingTCO.ApplyLoad",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Builds every control in code, taking font names, sizes and colours from the Globals
		/// FontName, FontSize and FontColour tables and captions from ResourceHandler. A missing
		/// colour key makes the Color cast fail, and a missing icon file makes Bitmap or Icon
		/// throw; either exception propagates to the constructor's catch.
		/// </summary>
		private void InitializeComponent1()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ApplyToChart));
			this.chkChartType = new System.Windows.Forms.CheckBox();
			this.chkConsumption = new System.Windows.Forms.CheckBox();
			this.chkDblManned = new System.Windows.Forms.CheckBox();
			this.chkDriver = new System.Windows.Forms.CheckBox();
			this.chkFilter = new System.Windows.Forms.CheckBox();
			this.chkHomeDestination = new System.Windows.Forms.CheckBox();
			this.chkTachoType = new System.Windows.Forms.CheckBox();
			this.chkVehicle = new System.Windows.Forms.CheckBox();
			this.grpbxApply = new System.Windows.Forms.GroupBox();
			this.grpbxGroup = new System.Windows.Forms.GroupBox();
			this.grpbxParameters = new System.Windows.Forms.GroupBox();
			this.lblFromChart = new System.Windows.Forms.Label();
			this.lblToChart = new System.Windows.Forms.Label();
			this.lblSeparator = new System.Windows.Forms.Label();
			this.txtFromChart = new System.Windows.Forms.TextBox();
			this.txtToChart = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
		
			// Layout is suspended while the children are created, added and positioned, so the
			// form does not lay itself out again after every property change.
			grpbxApply.SuspendLayout();
			grpbxGroup.SuspendLayout();
			grpbxParameters.SuspendLayout();
			this.SuspendLayout();

			//CancelButton
			cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			// Icon files are read from the Globals IconLocation folder by appending the file name
			// directly, so that path needs its trailing separator.
			cmdCancel.Image = new Bitmap(Globals.GetInstance().IconLocation+"cancel.ico");
			cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;	
			cmdCancel.Location = new System.Drawing.Point(315,250);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new System.Drawing.Size(86,40);
			cmdCancel.TabIndex = 12;
			cmdCancel.Text = ResourceHandler.GetValue("Setting.Cancel",Globals.GetInstance().Culture);
			cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
				
			//OKButton
			cmdOK.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			cmdOK.Image = new Bitmap(Globals.GetInstance().IconLocation+"OK.ico");
			cmdOK.ImageAlign = System.Drawing.ContentAlignment.TopCenter;	
			cmdOK.Location = new System.Drawing.Point(90,250);
			cmdOK.Name = "cmdOK";
			cmdOK.Size = new System.Drawing.Size(86,40);
			cmdOK.TabIndex = 11;
			cmdOK.Text = ResourceHandler.GetValue("Setting.Ok",Globals.GetInstance().Culture);
			cmdOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			cmdOK.Click += new System.EventHandler(this.cmdOk_Click);

			//grpbxApply
			grpbxApply.Controls.Add(this.lblFromChart);
			grpbxApply.Controls.Add(this.lblToChart);
			grpbxApply.Controls.Add(this.txtFromChart);
			grpbxApply.Controls.Add(this.txtToChart);
			grpbxApply.Location = new System.Drawing.Point(20,20);
			grpbxApply.Name = "grpbxApply";
			grpbxApply.Size = new System.Drawing.Size(220,100);
			grpbxApply.TabIndex = 13;
			grpbxApply.TabStop = false;
			grpbxApply.Text = ResourceHandler.GetValue("SettingTCO.Apply",Globals.GetInstance().Culture);
			grpbxApply.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			grpbxApply.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//lblFromChart
			lblFromChart.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			lblFromChart.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			lblFromChart.Location = new System.Drawing.Point(12,30);
			lblFromChart.Name = "lblFromChart";
			lblFromChart.Size = new System.Drawing.Size(170,15);
			lblFromChart.Text = ResourceHandler.GetValue("SettingTCO.FromChart",Globals.GetInstance().Culture);

			//lblToChart
			lblToChart.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			lblToChart.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			lblToChart.Location = new System.Drawing.Point(12,70);
			lblToChart.Name = "lblToChart";
			lblToChart.Size = new System.Drawing.Size(170,15);
			lblToChart.Text = ResourceHandler.GetValue("SettingTCO.ToChart",Globals.GetInstance().Culture);

			//txtFromChart
			txtFromChart.Location = new System.Drawing.Point(185,25);
			txtFromChart.Name = "txtFromChart";
			txtFromChart.Size = new System.Drawing.Size(25,20);
			txtFromChart.Text = "";
			txtFromChart.TabIndex = 1; 
			txtFromChart.MaxLength=1;
			// Disabled so the start chart cannot be typed; it is filled from ApplyFromChartNo on
			// load or from SetChartNo.
			txtFromChart.Enabled=false;
			txtFromChart.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			txtFromChart.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//txtToChart
			txtToChart.Location = new System.Drawing.Point(185,70);
			txtToChart.Name = "txtToChart";
			txtToChart.Size = new System.Drawing.Size(25,20);
			txtToChart.Text = "";
			txtToChart.TabIndex = 2; 
			// One character limits the end chart to a single digit, and cmdOk_Click then narrows
			// it to the range 2 through 6.
			txtToChart.MaxLength=1;
			txtToChart.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			txtToChart.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//grpbxGroup
			grpbxGroup.Controls.Add(this.chkDriver);
			grpbxGroup.Controls.Add(this.chkVehicle);
			grpbxGroup.Location = new System.Drawing.Point(20,140);
			grpbxGroup.Name = "grpbxGroup";
			grpbxGroup.Size = new System.Drawing.Size(220,100);
			grpbxGroup.TabIndex = 14;
			grpbxGroup.TabStop = false;
			grpbxGroup.Text = ResourceHandler.GetValue("SettingTCO.Group",Globals.GetInstance().Culture);
			grpbxGroup.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			grpbxGroup.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//chkDriver
			chkDriver.Location = new System.Drawing.Point(15,25);
			chkDriver.Name = "chkDriver";
			chkDriver.Size = new System.Drawing.Size(190,24);
			chkDriver.TabIndex = 3;
			chkDriver.Text = ResourceHandler.GetValue("SettingTCO.DriverChk",Globals.GetInstance().Culture);
			chkDriver.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			chkDriver.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//chkVehicle
			chkVehicle.Location = new System.Drawing.Point(15,60);
			chkVehicle.Name = "chkVehicle";
			chkVehicle.Size = new System.Drawing.Size(190,24);
			chkVehicle.TabIndex = 4;
			chkVehicle.Text = ResourceHandler.GetValue("SettingTCO.VehicleChk",Globals.GetInstance().Culture);
			chkVehicle.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			chkVehicle.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//grpbxParameters
			grpbxParameters.Controls.Add(this.chkFilter);
			grpbxParameters.Controls.Add(this.chkHomeDestination);
			grpbxParameters.Controls.Add(this.chkConsumption);
			grpbxParameters.Controls.Add(this.chkDblManned);
			grpbxParameters.Controls.Add(this.lblSeparator);
			grpbxParameters.Controls.Add(this.chkTachoType);
			grpbxParameters.Controls.Add(this.chkChartType);
			grpbxParameters.Location = new System.Drawing.Point(260,20);
			grpbxParameters.Name = "grpbxParameters";
			grpbxParameters.Size = new System.Drawing.Size(230,220);
			grpbxParameters.TabIndex = 15; 
			grpbxParameters.TabStop = false;
			grpbxParameters.Text = ResourceHandler.GetValue("SettingTCO.Parameters",Globals.GetInstance().Culture);
			grpbxParameters.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			grpbxParameters.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//chkFilter
			chkFilter.Location = new System.Drawing.Point(15,25);
			chkFilter.Name = "chkFilter";
			chkFilter.Size = new System.Drawing.Size(190,24);
			chkFilter.TabIndex = 5;
			chkFilter.Text = ResourceHandler.GetValue("SettingTCO.FilterChk",Globals.GetInstance().Culture);
			chkFilter.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			chkFilter.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//chkHomeDestination
			chkHomeDestination.Location = new System.Drawing.Point(15,50);
			chkHomeDestination.Name = "chkHomeDestination";
			chkHomeDestination.Size = new System.Drawing.Size(190,24);
			chkHomeDestination.TabIndex = 6;
			chkHomeDestination.Text = ResourceHandler.GetValue("SettingTCO.HomDestChk",Globals.GetInstance().Culture);
			chkHomeDestination.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			chkHomeDestination.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//chkConsumption
			chkConsumption.Location = new System.Drawing.Point(15,75);
			chkConsumption.Name = "chkConsumption";
			chkConsumption.Size = new System.Drawing.Size(190,24);
			chkConsumption.TabIndex = 7;
			chkConsumption.Text = ResourceHandler.GetValue("SettingTCO.ConsumptionChk",Globals.GetInstance().Culture);
			chkConsumption.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			chkConsumption.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//chkDblManned
			chkDblManned.Location = new System.Drawing.Point(15,100);
			chkDblManned.Name = "chkDblManned";
			chkDblManned.Size = new System.Drawing.Size(190,24);
			chkDblManned.TabIndex = 8;
			chkDblManned.Text = ResourceHandler.GetValue("SettingTCO.DblMannedChk",Globals.GetInstance().Culture);
			chkDblManned.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			chkDblManned.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//lblSeparator
			lblSeparator.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			lblSeparator.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
			lblSeparator.Location = new System.Drawing.Point(15,125);
			lblSeparator.Name = "lblSeparator";
			lblSeparator.Size = new System.Drawing.Size(150,20);
			// The dashed text serves as a divider between the four data parameter boxes above it
			// and the tachograph type and chart type boxes below it.
			lblSeparator.Text = "----------------------------------------------";
			lblSeparator.Enabled = false;
			
			//chkTachoType
			chkTachoType.Location = new System.Drawing.Point(15,150);
			chkTachoType.Name = "chkTachoType";
			chkTachoType.Size = new System.Drawing.Size(190,24);
			chkTachoType.TabIndex = 9;
			chkTachoType.Text = ResourceHandler.GetValue("SettingTCO.TchoTypeChk",Globals.GetInstance().Culture);
			chkTachoType.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			chkTachoType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//chkChartType
			chkChartType.Location = new System.Drawing.Point(15,175);
			chkChartType.Name = "chkChartType";
			chkChartType.Size = new System.Drawing.Size(200,24);
			chkChartType.TabIndex = 10;
			chkChartType.Text = ResourceHandler.GetValue("SettingTCO.ChartTypeChk",Globals.GetInstance().Culture);
			chkChartType.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			chkChartType.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

			//FormsMember
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(500, 300);
			this.Controls.Add(this.grpbxApply);
			this.Controls.Add(this.grpbxGroup);
			this.Controls.Add(this.grpbxParameters);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.cmdCancel);

			//Form
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			this.Name = "ApplyToChart";
			this.Text = ResourceHandler.GetValue("SettingTCOApplyToChart",Globals.GetInstance().Culture);
			Icon icon = new Icon(Globals.GetInstance().IconLocation+"TISOffice.ico");
			Icon = icon;
			StartPosition = FormStartPosition.CenterScreen;
			grpbxApply.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// To Get the Parameter Settings
		/// </summary>
		/// <returns>
		///	0 for Success &
		///  -1 for Failure
		///  -103  Trying to Access Object Disposed Object
		///  -1002 No Data Found
		///  -1003 Duplicate Value
		///  -1004 Dependencies	
		///  -1005 Concurrency Error
		/// </returns>
		/// <remarks>
		/// Version : 1.2.0
		/// Date : 14-03-2006
		/// </remarks>
		private int LoadParameters()
		{
			// Reads every parameter row for Globals.OperCode into a name-to-value Hashtable, then
			// fills each control and copies the control's value into its mirror field, so the
			// fields hold what the user sees. This method returns only 0 or -1. Any exception,
			// such as a duplicate KF_PARAM_NAME rejected by Hashtable.Add or a value that fails to
			// convert, is logged, shown as a load failure and returns -1. Controls already set
			// before that point keep their new values.
			try
			{
				Logger.GetInstance().Log("Enter Function", "LoadParameters",
					"ApplyToChart.cs");
				DataSet dsParam = new DataSet();
				string scanInput = Globals.OperCode;
				int iFromChart, iToChart;
				bool bDriver = false, bVehicle = false, bFilter = false, bHomedestination = false, bConsumption = false, bDblManned = false;
				bool bChartType = false, bTachoType = false;
				int retValue = 0;
				Hashtable htApplyToChart = new Hashtable();

				// The UST privilege is looked up and only logged when it is not accessible;
				// loading continues either way. If the entry is missing, voPrivilege1 is null and
				// reading Accessible throws into the catch.
				VOPrivileges voPrivilege1 = (VOPrivileges)Globals.GetInstance().Privileges["UST"];
				if (voPrivilege1.Accessible)
				{

				}
				else
				{
					Logger.GetInstance().Log("Error :+Problem with privileges", "LoadParameters",
						"UITCOSettingScanner.cs");
				}

				htApplyToChart.Clear();
				// GetApplyToChartSetting fills dsParam by reference. Only a result of 0 leads to
				// the rows being read; any other result returns -1 without a message from this
				// method.
				retValue = m_boSettings.GetApplyToChartSetting(scanInput, ref dsParam);
				if (retValue == 0)
				{
					for (int itr = 0; itr < dsParam.Tables["KT_PARAM_SETTINGS"].Rows.Count; itr++)
					{
						// Keys are the KF_PARAM_NAME cells. A name that is absent therefore reads
						// back as null, which Convert.ToInt32 turns into 0 and Convert.ToBoolean
						// into false, so a missing setting shows as chart 0 or an unchecked box.
						htApplyToChart.Add(dsParam.Tables["KT_PARAM_SETTINGS"].Rows[itr]["KF_PARAM_NAME"],
							dsParam.Tables["KT_PARAM_SETTINGS"].Rows[itr]["KF_PARAM_VALUE"]);
					}

					//Setting Values to Controls	
					iFromChart = Convert.ToInt32(htApplyToChart["ApplyFromChartNo"]);
					// The number is written to the box and parsed back, so m_iFromChart matches
					// the displayed text; a stored value of 1 shows as 1 and sets m_iFromChart to
					// 1.
					this.txtFromChart.Text = Convert.ToString(iFromChart);
					m_iFromChart = Convert.ToInt32(this.txtFromChart.Text);
					// Positions are tested in order from 1 to 6 and the first true one wins: with
					// positions 2 and 4 both true, m_ScannerFromChart becomes 2.
					if(Convert.ToBoolean(htApplyToChart["ScanTemplatePosition1"]))
						m_ScannerFromChart=1;
					else if(Convert.ToBoolean(htApplyToChart["ScanTemplatePosition2"]))
						m_ScannerFromChart=2;
					else if(Convert.ToBoolean(htApplyToChart["ScanTemplatePosition3"]))
						m_ScannerFromChart=3;
					else if(Convert.ToBoolean(htApplyToChart["ScanTemplatePosition4"]))
						m_ScannerFromChart=4;
					else if(Convert.ToBoolean(htApplyToChart["ScanTemplatePosition5"]))
						m_ScannerFromChart=5;
					else if(Convert.ToBoolean(htApplyToChart["ScanTemplatePosition6"]))
						m_ScannerFromChart=6;
					
					// The key is spelled ApplyTochartNo, the same as the key SaveParameters
					// writes, so both places must keep that exact spelling.
					iToChart = Convert.ToInt32(htApplyToChart["ApplyTochartNo"]);
					txtToChart.Text = Convert.ToString(iToChart);
					m_iToChart = Convert.ToInt32(this.txtToChart.Text);

					//Apply to Group Check Box
					bDriver = Convert.ToBoolean(htApplyToChart["ApplyDriver"]);
					// Each boolean setting follows the same steps: convert the stored value, set
					// the check box, then copy the check box state into the matching mirror field.
					chkDriver.Checked = bDriver;
					m_bDriver = chkDriver.Checked;

					bVehicle = Convert.ToBoolean(htApplyToChart["ApplyVehicle"]);
					chkVehicle.Checked = bVehicle;
					m_bVehicle = chkVehicle.Checked;

					//Apply to Parameters Checkbox
					bFilter = Convert.ToBoolean(htApplyToChart["ApplyFilter"]);
					chkFilter.Checked = bFilter;
					m_bFilter = chkFilter.Checked;

					bHomedestination = Convert.ToBoolean(htApplyToChart["ApplyHomeDest"]);
					chkHomeDestination.Checked = bHomedestination;
					m_bHomedestination = chkHomeDestination.Checked;

					bConsumption = Convert.ToBoolean(htApplyToChart["ApplyConsumption"]);
					chkConsumption.Checked = bConsumption;
					m_bConsumption = chkConsumption.Checked;

					bDblManned = Convert.ToBoolean(htApplyToChart["ApplyDoubleManned"]);
					chkDblManned.Checked = bDblManned;
					m_bDblManned = chkDblManned.Checked;

					bTachoType = Convert.ToBoolean(htApplyToChart["ApplyTachographType"]);
					chkTachoType.Checked = bTachoType;
					m_bTachoTypes = chkTachoType.Checked;

					bChartType = Convert.ToBoolean(htApplyToChart["ApplyChartType"]);
					chkChartType.Checked = bChartType;
					m_bChartType = chkChartType.Checked;

					//Driver Parameters Last Updated date
					m_dtDriverName = dsParam.Tables["KT_PARAM_SETTINGS"].Rows[7]["KF_UPDATE_DATE"].ToString();
					// m_dtDriverName comes from KF_UPDATE_DATE of the row at index 7, so a result
					// with fewer than eight rows throws into the catch and returns -1. The parsed
					// date is sent with the next save, where a changed-data result brings up the
					// concurrency message.
					m_dtDriverNameDT = Convert.ToDateTime(m_dtDriverName);

					return 0;
				}
				else if (retValue != 0)
				{
					return -1;
				}
				else
				{
					return 0;
				}

			}
			catch (Exception exc)
			{
				// The exception stops here, so the constructor does not show its own error box for
				// the same failure; the user sees only this information box.
				Logger.GetInstance().Log("Error :" + exc.Message,
					"LoadParameters", "ApplyToChart.cs");
				MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Apply_FailsToLoad", Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return -1;
			}
		}//Function Ends

		/// <summary>
		/// "Cancel" Button Clicked
		/// </summary>
		/// <remarks>
		/// Version : 1.2.0
		/// Date : 14-03-2006
		/// </remarks>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Sets m_iReturn to 1 so the caller can tell a cancel from a successful save, which
			// leaves it at 0; nothing is written.
			Logger.GetInstance().Log("Enter Function","CancelClick","ApplyToChart.cs");
			m_iReturn=1;
			this.Close();
		}//Function Ends

		/// <summary>
		/// "OK" Button Clicked
		/// </summary>
		/// <remarks>
		/// Version : 1.2.0
		/// Date : 13-03-2006
		/// </remarks>
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			// function starts at 1, so when a range check fails the early return below keeps the
			// form open. The empty and non-numeric branches skip the save altogether and leave the
			// form open as well.
			int Chart=0;
			int function=1;
			
			// Checks run in this order: empty text, text that Validator.CheckNumericBool rejects,
			// a value outside 2 to 6, then a value below the start chart. Each failure shows a
			// message and puts focus back on the end chart box.
			if(this.txtToChart.Text.Trim()=="")
			{
				MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Apply_Mandatory",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.txtToChart.Focus();
			}
			else if(!Validator.CheckNumericBool(this.txtToChart.Text.Trim()))
			{
				MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Apply_Numeric",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.txtToChart.Focus();
			}
			else
			{	
				// Worked example with m_iFromChart 3: entering 7 fails the range check; entering 2
				// passes it but is below 3 and gets the not-less message; entering 4 goes on to
				// SaveParameters.
				Chart = Convert.ToInt32(txtToChart.Text);
				if(Chart > 6 || Chart < 2)
				{
					MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Apply_Numeric",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					this.txtToChart.Focus();
				}
				else if(Chart < m_iFromChart)
				{
					MessageBox.Show(ResourceHandler.GetValue("SettingTCO.Apply_NotLess",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					this.txtToChart.Focus();
				}
				else
				{
					function = SaveParameters();
				}

				// Any nonzero value here keeps the dialog open so the user can correct the input
				// or try again; only a successful save closes it with m_iReturn 0.
				if(function != 0)
				{
					return;
				}
				
				m_iReturn=0;
				this.Close();
			}						
		// Logged after the empty or non-numeric messages and after a successful close, but not on
		// the paths that returned above.
		Logger.GetInstance().Log("In Function","cmdOKClick","ApplyToChart.cs");
		}//Function Ends

		/// <summary>
		/// To Save the Parameter Settings
		/// </summary>
		/// <returns>
		///	0 for Success &
		///  -1 for Failure
		///  -103  Trying to Access Object Disposed Object
		///  -1002 No Data Found
		///  -1003 Duplicate Value
		///  -1004 Dependencies	
		///  -1005 Concurrency Error
		/// </returns>
		/// <remarks>
		/// Version : 1.2.0
		/// Date : 14-03-2006
		/// </remarks>
		private int SaveParameters()
		{
			// Packs the ten apply settings into a Hashtable keyed like the stored parameter names.
			// It passes them, with the update date read by LoadParameters, to
			// SaveApplyToChartSetting for Globals.OperCode, and on success refreshes the global
			// settings and reloads the form. Returns 0 only when both the save and the reload
			// succeed, and -1 otherwise, including after any exception.
			try
			{
				System.Collections.Hashtable htSettings=null;

				VOTachographSetting voSettings = new VOTachographSetting();
				Hashtable htApply = new Hashtable();
					
				// ApplyFromChartNo is written as the fixed string 1, not read from txtFromChart;
				// the end chart goes in as the box's text and each flag as a boolean.
				htApply.Add("ApplyFromChartNo",("1"));
				htApply.Add("ApplyTochartNo",(txtToChart.Text));
				htApply.Add("ApplyDriver",(chkDriver.Checked));
				htApply.Add("ApplyVehicle",(chkVehicle.Checked));
				htApply.Add("ApplyFilter",(chkFilter.Checked));
				htApply.Add("ApplyHomeDest",(chkHomeDestination.Checked));
				htApply.Add("ApplyConsumption",(chkConsumption.Checked));
				htApply.Add("ApplyDoubleManned",(chkDblManned.Checked));
				htApply.Add("ApplyTachographType",(chkTachoType.Checked));
				htApply.Add("ApplyChartType",(chkChartType.Checked));

				voSettings.ApplyToChartSettings = htApply;

				// Fix of unlocking driver parameters
				voSettings.dtDriverName = m_dtDriverNameDT;
				string scanInput = Globals.OperCode;				
				BOSettings bosettings = new BOSettings();
				int retValue = bosettings.SaveApplyToChartSetting(scanInput, voSettings);
				
				if (retValue == 0)
				{
					// After a successful save, Globals.Settings is replaced with the table
					// GetCurrentSettings fills, so later reads of global settings use that copy.
					bosettings.GetCurrentSettings(ref htSettings);
					Globals.GetInstance().Settings =htSettings;

					// m_iReturn is 2 only after SetChartNo has been called, and then the success
					// box is skipped; otherwise the user sees the saved message.
					if(m_iReturn==2)
					{
						
					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("TachographSetting.Save",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					}

					//For Storing Old Values
					m_iFromChart = Convert.ToInt32(this.txtFromChart.Text);
					m_iToChart = Convert.ToInt32(this.txtToChart.Text);
					m_bDriver = chkDriver.Checked;
					m_bVehicle = chkVehicle.Checked;
					m_bFilter = chkFilter.Checked;
					m_bHomedestination = chkHomeDestination.Checked;
					m_bConsumption = chkConsumption.Checked;
					m_bDblManned = chkDblManned.Checked;
					m_bTachoTypes = chkTachoType.Checked;
					m_bChartType = chkChartType.Checked;
					
					//To Load The Parameters Back
					int i = LoadParameters();
					if (i != 0)
					{
						return -1;
					}
					return 0;
				}
				else if (retValue != 0)
				{
					Logger.GetInstance().Log("Error :+Problem with Saving Combo Boxes","SaveParameters","UITCOSetting.cs");
				
					Logger.GetInstance().Log("Error :+Problem with Saving values","SaveParameters","UITCOSetting.cs");
					// A concurrency result gets its own resource message; every other failure code
					// shows the text ErrorHandler returns for -261.
					if(retValue==(int)ErrorCodes.DB_DATA_CHANGED)
					{
						MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show(ErrorHandler.GetErrorMessage(-261,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					}		
					
					//To Load The Parameters Back
					int i = LoadParameters();
					if (i != 0)
					{
						return -1;
					}
					return -1;
				}
				return -1;
			}
			catch(Exception exc)
			{
				Logger.GetInstance().Log("Error :" + exc.Message,"SaveParameters", "UITCOSetting.cs");
				MessageBox.Show(ResourceHandler.GetValue("TachographSetting.Fail",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				return -1;
			}
		}//Function Ends

		/// <summary>
		/// To Display the scan chart number and to Set the textbox value
		/// </summary>
		/// <remarks>
		/// Version 	: 1.2.0
		/// Date		: Mar 14,2006
		/// </remarks>		
		public void SetChartNo(int iChartNumber)
		{
			// Setting m_iReturn to 2 silences the success box in SaveParameters. The given number
			// is shown in the disabled start box, but m_iFromChart is left unchanged, so
			// cmdOk_Click still compares against the start chart that was loaded.
			m_iReturn=2;
			this.m_ScannerFromChart=iChartNumber;

			this.txtFromChart.Text=Convert.ToString(m_ScannerFromChart);

			// When the current end chart is below the new start chart, the end box moves to one
			// past it: with m_iToChart 2 and iChartNumber 3 the end becomes 4 and m_iToChart
			// becomes 4, while with m_iToChart 5 and iChartNumber 3 nothing changes.
			if (m_iToChart<Convert.ToInt32(this.txtFromChart.Text))
			{
				int iTo=Convert.ToInt32(this.txtFromChart.Text)+1;
				this.txtToChart.Text=Convert.ToString(iTo);
				m_iToChart = Convert.ToInt32(this.txtToChart.Text);
			}
		}//Function Ends
		
		/// <summary>
		/// Disposes the components container when called with disposing true, then lets Form
		/// release the controls and the window handle.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
