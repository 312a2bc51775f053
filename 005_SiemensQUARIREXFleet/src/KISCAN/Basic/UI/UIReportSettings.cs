using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// The report settings of the operator (parameter codes 8 and 11): the dates the driver and
	/// vehicle reports offer, the download reminders, the three special periods of the driver
	/// reports, the attestation's document and the infringement letter's options.
	/// </summary>
	public class UIReportSettings
	{
		private System.Windows.Forms.TabControl tbcReportSetting;
		private System.Windows.Forms.TabPage tabDriver;
		private System.Windows.Forms.TabPage tabVehicle;
		private System.Windows.Forms.TabPage tabInfringement;
		private System.Windows.Forms.CheckBox chkActivityDateDR;
		private System.Windows.Forms.CheckBox chkDateOfChartDR;
		private System.Windows.Forms.CheckBox chkReadingDateDR;
		private System.Windows.Forms.TextBox txtReminderDR;
		private System.Windows.Forms.RadioButton rdbLicence;
		private System.Windows.Forms.RadioButton rdbPassport;
		/// <summary>
		/// The controls of the three special periods, index 0 for period 1.
		/// </summary>
		private System.Windows.Forms.CheckBox[] m_chkPeriod = new CheckBox[3];
		private System.Windows.Forms.TextBox[] m_txtPeriodVal = new TextBox[3];
		private System.Windows.Forms.TextBox[] m_txtPeriodFrom = new TextBox[3];
		private System.Windows.Forms.TextBox[] m_txtPeriodTo = new TextBox[3];
		private System.Windows.Forms.CheckBox[] m_chkPeriodDriving = new CheckBox[3];
		private System.Windows.Forms.CheckBox[] m_chkPeriodAvailable = new CheckBox[3];
		private System.Windows.Forms.CheckBox[] m_chkPeriodPassive = new CheckBox[3];
		private System.Windows.Forms.CheckBox[] m_chkPeriodResting = new CheckBox[3];
		private System.Windows.Forms.CheckBox chkActivityDateVR;
		private System.Windows.Forms.CheckBox chkDateOfChartVR;
		private System.Windows.Forms.CheckBox chkReadingDateVR;
		private System.Windows.Forms.TextBox txtReminderVR;
		private System.Windows.Forms.RadioButton rdbMonthsVR;
		private System.Windows.Forms.RadioButton rdbDaysVR;
		private System.Windows.Forms.TextBox txtReminderSD;
		private System.Windows.Forms.RadioButton rdbMonthsSD;
		private System.Windows.Forms.RadioButton rdbDaysSD;
		private System.Windows.Forms.CheckBox chkExceptions;
		private System.Windows.Forms.CheckBox chkArticleNo;
		private System.Windows.Forms.CheckBox chkSeriousness;
		private System.Windows.Forms.ComboBox cboDriverLetterLanguage;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Button cmdCancel;

		/// <summary>
		/// The tab shown before the current change; it moves only after the tab left was saved.
		/// </summary>
		private int m_selectedIndexValue = 0;
		/// <summary>
		/// Update stamps read at load, each from the row its save compares: the driver save row 0
		/// and the infringement save row 4 of code 8, the vehicle save row 0 and the SD reminder
		/// save row 1 of code 11.
		/// </summary>
		DateTime dtReportDR;
		DateTime dtReportInf;
		DateTime dtReportVR;
		DateTime dtReportSD;
		/// <summary>
		/// The values of each tab's controls at the last load; a tab whose controls differ has changes.
		/// </summary>
		private string[] m_strBaseline = new string[3];
		/// <summary>
		/// Result of the last save, returned through ResultedCallback.
		/// </summary>
		private bool m_bResult = false;

		/// <summary>
		/// Constructor for UIReportSettings
		/// </summary>
		///<param name="inAppWindow">Reference to the MainWindow</param>
		///<param name="inPanelContent">Reference to Panel Content </param>
		///<param name="inPanelContentNavBar">Reference to PanelContentNavBar</param>
		///<param name="inPanelCountryIdentifier">Reference to Panel CountryIdentifier</param>
		public UIReportSettings(MainWindow inAppWindow, ref Panel inPanelContent, ref Panel inPanelContentNavBar, ref Panel inPanelCountryIdentifier)
		{
			Logger.GetInstance().Log("Creating an Object for the Report Setting", "UIReportSettings", "UIReportSettings.cs");
			tbcReportSetting = new TabControl();
			tbcReportSetting.Location = new System.Drawing.Point(8, 8);
			tbcReportSetting.Name = "tbcReportSetting";
			tbcReportSetting.Size = new System.Drawing.Size(845, 545);
			tabDriver = NewControl<TabPage>(tbcReportSetting, "tabDriver", Text("ReportSetting.DriverReports"), 4, 22, 837);
			tabVehicle = NewControl<TabPage>(tbcReportSetting, "tabVehicle", Text("ReportSetting.VehicleReports"), 4, 22, 837);
			tabInfringement = NewControl<TabPage>(tbcReportSetting, "tabInfringement", Text("ReportSetting.Infringements"), 4, 22, 837);
			tbcReportSetting.SelectedIndex = 0;
			// Attached after the tabs are added, so building the page saves nothing.
			tbcReportSetting.SelectedIndexChanged += new System.EventHandler(tbcReportSetting_SelectedIndexChanged);

			// Driver reports: the dates offered, the driver card download reminder, the document
			// of the attestation and the special periods.
			GroupBox grpbxDatesDR = NewGroup(tabDriver, "grpbxDatesDR", "ReportSetting.DateTypes", 16, 230);
			chkActivityDateDR = NewControl<CheckBox>(grpbxDatesDR, "chkActivityDateDR", Text("ActivityDateDR.True"), 15, 22, 220);
			chkDateOfChartDR = NewControl<CheckBox>(grpbxDatesDR, "chkDateOfChartDR", Text("DateOfChart.True"), 15, 50, 220);
			chkReadingDateDR = NewControl<CheckBox>(grpbxDatesDR, "chkReadingDateDR", Text("ReadingDate.True"), 15, 78, 220);

			GroupBox grpbxReminderDR = NewGroup(tabDriver, "grpbxReminderDR", "ReportSetting.DCDownloadReminder", 256, 230);
			NewControl<Label>(grpbxReminderDR, "lblReminderDR", Text("Setting.Days"), 90, 26, 100);
			txtReminderDR = NewControl<TextBox>(grpbxReminderDR, "txtReminderDR", "", 15, 24, 60);

			GroupBox grpbxLicencePassport = NewGroup(tabDriver, "grpbxLicencePassport", "ReportSetting.LicencePassport", 496, 230);
			rdbLicence = NewControl<RadioButton>(grpbxLicencePassport, "rdbLicence", Text("DriverAttestation.Licence"), 15, 22, 220);
			rdbPassport = NewControl<RadioButton>(grpbxLicencePassport, "rdbPassport", Text("DriverAttestation.Passport"), 15, 50, 220);

			GroupBox grpbxPeriods = NewGroup(tabDriver, "grpbxPeriods", "ReportSetting.SpecialPeriods", 16, 710);
			grpbxPeriods.Top = 140;
			grpbxPeriods.Height = 150;
			NewControl<Label>(grpbxPeriods, "lblPeriodName", Text("ReportSetting.Name"), 110, 22, 160);
			NewControl<Label>(grpbxPeriods, "lblPeriodFrom", Text("ReportSetting.From"), 280, 22, 60);
			NewControl<Label>(grpbxPeriods, "lblPeriodTo", Text("ReportSetting.To"), 350, 22, 60);
			NewControl<Label>(grpbxPeriods, "lblPeriodActivities", Text("Setting.Activities"), 420, 22, 280);
			for (int i = 0; i < 3; i++)
			{
				string strPeriod = "Period" + (i + 1);
				int iTop = 50 + 30 * i;
				m_chkPeriod[i] = NewControl<CheckBox>(grpbxPeriods, "chk" + strPeriod, Text("ReportSetting.Period") + " " + (i + 1), 15, iTop, 90);
				m_txtPeriodVal[i] = NewControl<TextBox>(grpbxPeriods, "txt" + strPeriod + "Val", "", 110, iTop, 160);
				m_txtPeriodFrom[i] = NewControl<TextBox>(grpbxPeriods, "txt" + strPeriod + "From", "", 280, iTop, 60);
				m_txtPeriodTo[i] = NewControl<TextBox>(grpbxPeriods, "txt" + strPeriod + "To", "", 350, iTop, 60);
				m_txtPeriodFrom[i].MaxLength = m_txtPeriodTo[i].MaxLength = 5;
				m_txtPeriodFrom[i].LostFocus += new EventHandler(txtTime_LostFocus);
				m_txtPeriodTo[i].LostFocus += new EventHandler(txtTime_LostFocus);
				m_chkPeriodDriving[i] = NewControl<CheckBox>(grpbxPeriods, "chk" + strPeriod + "Driving", Text("DDASP.Driving"), 420, iTop, 70);
				m_chkPeriodAvailable[i] = NewControl<CheckBox>(grpbxPeriods, "chk" + strPeriod + "Available", Text("DDASP.Active"), 490, iTop, 70);
				m_chkPeriodPassive[i] = NewControl<CheckBox>(grpbxPeriods, "chk" + strPeriod + "Passive", Text("DDASP.Passive"), 560, iTop, 70);
				m_chkPeriodResting[i] = NewControl<CheckBox>(grpbxPeriods, "chk" + strPeriod + "Resting", Text("DDASP.Resting"), 630, iTop, 70);
			}

			// Vehicle reports: the dates offered and the two download reminders, each in months
			// or days.
			GroupBox grpbxDatesVR = NewGroup(tabVehicle, "grpbxDatesVR", "ReportSetting.DateTypes", 16, 230);
			chkActivityDateVR = NewControl<CheckBox>(grpbxDatesVR, "chkActivityDateVR", Text("ActivityDateVR.True"), 15, 22, 220);
			chkDateOfChartVR = NewControl<CheckBox>(grpbxDatesVR, "chkDateOfChartVR", Text("DateOfChartVR.True"), 15, 50, 220);
			chkReadingDateVR = NewControl<CheckBox>(grpbxDatesVR, "chkReadingDateVR", Text("ReadingDateVR.True"), 15, 78, 220);

			GroupBox grpbxReminderVR = NewGroup(tabVehicle, "grpbxReminderVR", "ReportSetting.VUDownloadReminder", 256, 230);
			txtReminderVR = NewControl<TextBox>(grpbxReminderVR, "txtReminderVR", "", 15, 24, 60);
			rdbMonthsVR = NewControl<RadioButton>(grpbxReminderVR, "rdbMonthsVR", Text("ReportSetting.Months"), 90, 22, 150);
			rdbDaysVR = NewControl<RadioButton>(grpbxReminderVR, "rdbDaysVR", Text("Setting.Days"), 90, 50, 150);

			GroupBox grpbxReminderSD = NewGroup(tabVehicle, "grpbxReminderSD", "ReportSetting.SDDownloadReminder", 496, 230);
			txtReminderSD = NewControl<TextBox>(grpbxReminderSD, "txtReminderSD", "", 15, 24, 60);
			rdbMonthsSD = NewControl<RadioButton>(grpbxReminderSD, "rdbMonthsSD", Text("ReportSetting.Months"), 90, 22, 150);
			rdbDaysSD = NewControl<RadioButton>(grpbxReminderSD, "rdbDaysSD", Text("Setting.Days"), 90, 50, 150);

			// Infringements: what the driver letter and the infringement report show.
			GroupBox grpbxInfringement = NewGroup(tabInfringement, "grpbxInfringement", "ReportSetting.Infringements", 16, 470);
			grpbxInfringement.Height = 150;
			chkExceptions = NewControl<CheckBox>(grpbxInfringement, "chkExceptions", Text("ReportSetting.Exceptions"), 15, 22, 440);
			chkArticleNo = NewControl<CheckBox>(grpbxInfringement, "chkArticleNo", Text("ReportSetting.ArticleNo"), 15, 50, 440);
			chkSeriousness = NewControl<CheckBox>(grpbxInfringement, "chkSeriousness", Text("ReportSetting.Seriousness"), 15, 78, 440);
			NewControl<Label>(grpbxInfringement, "lblDriverLetterLanguage", Text("ReportSetting.DriverLetterLanguage"), 15, 110, 220);
			cboDriverLetterLanguage = NewControl<ComboBox>(grpbxInfringement, "cboDriverLetterLanguage", "", 240, 108, 200);
			cboDriverLetterLanguage.DropDownStyle = ComboBoxStyle.DropDownList;

			cmdOk = NewNavButton(inAppWindow, "cmdOk", "Setting.Ok", "OK.ico", 8);
			cmdOk.Click += new System.EventHandler(cmdOk_Click);
			cmdCancel = NewNavButton(inAppWindow, "cmdCancel", "Setting.Cancel", "Cancel.Ico", 80);
			cmdCancel.Click += new System.EventHandler(cmdCancel_Click);

			inPanelContent.SuspendLayout();
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(tbcReportSetting);
			inPanelContent.ResumeLayout();

			inPanelContentNavBar.SuspendLayout();
			inPanelContentNavBar.Controls.Clear();
			inPanelContentNavBar.Controls.Add(cmdCancel);
			inPanelContentNavBar.Controls.Add(cmdOk);
			inPanelContentNavBar.ResumeLayout();

			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();

			UIReportSettings_Load();
			ToolTipUsage();

			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["ReportSetting"]);
			inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
			inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);
		}

		private static string Text(string strKey)
		{
			return ResourceHandler.GetValue(strKey, Globals.GetInstance().Culture);
		}

		private static T NewControl<T>(Control parent, string strName, string strText, int iLeft, int iTop, int iWidth) where T : Control, new()
		{
			T ctl = new T();
			ctl.Name = strName;
			ctl.Text = strText;
			ctl.Location = new System.Drawing.Point(iLeft, iTop);
			ctl.Size = new System.Drawing.Size(iWidth, ctl is TextBox ? 20 : 24);
			ctl.TabIndex = parent.Controls.Count;
			parent.Controls.Add(ctl);
			return ctl;
		}

		private static GroupBox NewGroup(TabPage tab, string strName, string strKey, int iLeft, int iWidth)
		{
			GroupBox grpbx = NewControl<GroupBox>(tab, strName, Text(strKey), iLeft, 10, iWidth);
			grpbx.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			grpbx.Height = 115;
			grpbx.TabStop = false;
			return grpbx;
		}

		private static Button NewNavButton(MainWindow inAppWindow, string strName, string strKey, string strIcon, int iLeft)
		{
			Button cmd = new Button();
			cmd.BackColor = System.Drawing.SystemColors.ActiveBorder;
			cmd.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
											   (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),
											   System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			cmd.ForeColor = (Color)(Globals.GetInstance().FontColour["ContentNavBar"]);
			cmd.Image = new Bitmap((inAppWindow.GetIconLocation()) + strIcon);
			cmd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			cmd.Location = new System.Drawing.Point(iLeft, 9);
			cmd.Name = strName;
			cmd.Size = new System.Drawing.Size(68, 40);
			cmd.Text = Text(strKey);
			cmd.TextAlign = ContentAlignment.BottomCenter;
			return cmd;
		}

		private static bool IsTrue(object objValue)
		{
			return String.Compare(Convert.ToString(objValue).Trim(), "True", true) == 0;
		}

		/// <summary>
		/// Fills the controls from the operator's stored code 8 and 11 settings and takes the
		/// update stamps and the baseline of each tab.
		/// </summary>
		private void UIReportSettings_Load()
		{
			try
			{
				Hashtable htbSetting = new Hashtable();
				DataSet odsInfo = new DataSet();
				int iResult = new BOSettings().GetReportSetting(Globals.OperCode, ref odsInfo);
				if (iResult == 0)
				{
					DataTable dtParam = odsInfo.Tables["KT_PARAM_SETTINGS"];
					foreach (DataRow drParam in dtParam.Rows)
						htbSetting[Convert.ToString(drParam["KF_PARAM_NAME"])] = drParam["KF_PARAM_VALUE"];

					chkActivityDateDR.Checked = IsTrue(htbSetting["ActivityDateDR"]);
					chkDateOfChartDR.Checked = IsTrue(htbSetting["DateOfChart"]);
					chkReadingDateDR.Checked = IsTrue(htbSetting["ReadingDate"]);
					txtReminderDR.Text = Convert.ToString(htbSetting["DCADowlloadReminder"]).Trim();
					// The attestation takes "1" (licence) when the setting is empty.
					rdbPassport.Checked = Convert.ToString(htbSetting["LicencePassport"]).Trim() == "2";
					rdbLicence.Checked = !rdbPassport.Checked;
					for (int i = 0; i < 3; i++)
					{
						string strPeriod = "Period" + (i + 1);
						m_chkPeriod[i].Checked = IsTrue(htbSetting[strPeriod]);
						m_txtPeriodVal[i].Text = Convert.ToString(htbSetting[strPeriod + "Val"]);
						m_txtPeriodFrom[i].Text = Convert.ToString(htbSetting[strPeriod + "From"]).Trim();
						m_txtPeriodTo[i].Text = Convert.ToString(htbSetting[strPeriod + "To"]).Trim();
						m_chkPeriodDriving[i].Checked = IsTrue(htbSetting[strPeriod + "Driving"]);
						m_chkPeriodAvailable[i].Checked = IsTrue(htbSetting[strPeriod + "Available"]);
						m_chkPeriodPassive[i].Checked = IsTrue(htbSetting[strPeriod + "Passive"]);
						m_chkPeriodResting[i].Checked = IsTrue(htbSetting[strPeriod + "Resting"]);
					}

					chkActivityDateVR.Checked = IsTrue(htbSetting["ActivityDateVR"]);
					chkDateOfChartVR.Checked = IsTrue(htbSetting["VehChartDate"]);
					chkReadingDateVR.Checked = IsTrue(htbSetting["VehReadDate"]);
					txtReminderVR.Text = Convert.ToString(htbSetting["VUDOwnloadReminder"]).Trim();
					// The reminder reports count in months for "M" and in days otherwise.
					rdbMonthsVR.Checked = Convert.ToString(htbSetting["VUDownloadReminderMonthsDays"]).Trim() == "M";
					rdbDaysVR.Checked = !rdbMonthsVR.Checked;
					txtReminderSD.Text = Convert.ToString(htbSetting["SDDownloadReminder"]).Trim();
					rdbMonthsSD.Checked = Convert.ToString(htbSetting["SDDownloadReminderMonthsDays"]).Trim() == "M";
					rdbDaysSD.Checked = !rdbMonthsSD.Checked;

					// The driver letter leaves out the exceptions only for "0"; the reports show
					// the article numbers for "1" and the seriousness for any level but "0".
					chkExceptions.Checked = Convert.ToString(htbSetting["Exceptions"]).Trim() != "0";
					chkArticleNo.Checked = Convert.ToString(htbSetting["ArticleNo"]).Trim() == "1";
					string strSeriousness = Convert.ToString(htbSetting["SeriousnessInd"]).Trim();
					chkSeriousness.Checked = strSeriousness != "" && strSeriousness != "0";
					if (cboDriverLetterLanguage.DataSource == null)
					{
						DataSet dsLanguages = new DataSet();
						iResult = new DBUtilities().GetLanguageListCombo(ref dsLanguages);
						if (iResult == 0)
						{
							cboDriverLetterLanguage.DataSource = dsLanguages.Tables["KT_LANGUAGE"];
							cboDriverLetterLanguage.DisplayMember = "LangDesc";
							cboDriverLetterLanguage.ValueMember = "LangCode";
						}
					}
					cboDriverLetterLanguage.SelectedValue = Convert.ToString(htbSetting["DriverLetterLanguage"]).Trim();

					// The rows come in key order, code 8 before code 11.
					int iVehicleRow = dtParam.Select("KF_PARAM_CODE = 8").Length;
					dtReportDR = Convert.ToDateTime(dtParam.Rows[0]["KF_UPDATE_DATE"].ToString());
					dtReportInf = Convert.ToDateTime(dtParam.Rows[4]["KF_UPDATE_DATE"].ToString());
					dtReportVR = Convert.ToDateTime(dtParam.Rows[iVehicleRow]["KF_UPDATE_DATE"].ToString());
					dtReportSD = Convert.ToDateTime(dtParam.Rows[iVehicleRow + 1]["KF_UPDATE_DATE"].ToString());

					for (int i = 0; i < 3; i++)
						m_strBaseline[i] = TabState(tbcReportSetting.TabPages[i]);
				}
				else
				{
					Logger.GetInstance().Log("Error :" + "+Problem with Loading the report settings", "UIReportSettings_Load", "UIReportSettings.cs");
					MessageBox.Show(ErrorHandler.GetErrorMessage(iResult, Globals.GetInstance().Culture), Text("Global.AppName"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error :" + e.Message, "UIReportSettings_Load", "UIReportSettings.cs");
				MessageBox.Show(Text("ReportSetting.FailsToLoadPage"), Text("Global.AppName"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// The check states, texts and choices of the controls under parent, in their order.
		/// </summary>
		private static string TabState(Control parent)
		{
			string strState = "";
			foreach (Control ctl in parent.Controls)
			{
				if (ctl is CheckBox)
					strState += ((CheckBox)ctl).Checked + ";";
				else if (ctl is RadioButton)
					strState += ((RadioButton)ctl).Checked + ";";
				else if (ctl is TextBox)
					strState += ctl.Text + ";";
				else if (ctl is ComboBox)
					strState += Convert.ToString(((ComboBox)ctl).SelectedValue) + ";";
				else
					strState += TabState(ctl);
			}
			return strState;
		}

		private void txtTime_LostFocus(object sender, EventArgs e)
		{
			TextBox txtTime = (TextBox)sender;
			string strTime = txtTime.Text.Trim();
			validTimeVal(ref strTime);
			txtTime.Text = strTime;
		}

		/// <summary>
		/// Tidies a typed time into "hh:mm" in place: "7" becomes "07:00", "0730" becomes "07:30",
		/// "7:3" becomes "07:30". Empty input is left as it is; a value it cannot read keeps its
		/// text.
		/// </summary>
		public void validTimeVal(ref string timeVal)
		{
			string strTimeValid = timeVal;
			try
			{
				if (timeVal == "")
				{
					return;
				}

				if (Validator.CheckNumeric(timeVal))
				{
					if (timeVal.Length <= 2)
					{
						strTimeValid += ":00";
					}
				}

				if (strTimeValid.Substring(1, 1) == ":")
				{
					strTimeValid = "0" + strTimeValid;
				}

				if (strTimeValid.Length == 4)
				{
					if (strTimeValid.Substring(2, 1) == ":")
					{
						strTimeValid = strTimeValid + "0";
					}
				}

				if (Validator.CheckNumeric(timeVal))
				{
					if (timeVal.Length == 4)
					{
						strTimeValid = strTimeValid.Insert(2, ":");
					}
				}

				if (strTimeValid.Length == 3 && strTimeValid.Substring(2, 1) == ":")
				{
					strTimeValid = strTimeValid + "00";
				}

				timeVal = strTimeValid;
			}
			catch (Exception exp)
			{
				Logger.GetInstance().Log("Error :" + exp.Message, "validTimeVal", "UIReportSettings.cs");
			}
		}

		/// <summary>
		/// The times of the special periods: a period that is switched on, and any time typed,
		/// must be a time of day (hh:mm), as the driver reports read it. A wrong time is refused
		/// with the program's message and gets the focus.
		/// </summary>
		private bool CheckPeriodTimes()
		{
			for (int i = 0; i < 3; i++)
			{
				foreach (TextBox txtTime in new TextBox[] { m_txtPeriodFrom[i], m_txtPeriodTo[i] })
				{
					string strTime = txtTime.Text.Trim();
					validTimeVal(ref strTime);
					txtTime.Text = strTime;
					if ((m_chkPeriod[i].Checked || strTime != "") && !Validator.CheckTime(strTime))
					{
						MessageBox.Show(Text("ReportSetting.TimeVal"), Text("Global.AppName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						tbcReportSetting.SelectedIndex = 0;
						txtTime.Focus();
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Checks the times, then saves the three tabs in order and reloads when all are saved.
		/// </summary>
		private void cmdOk_Click(object sender, EventArgs e)
		{
			m_bResult = false;
			if (CheckPeriodTimes() && SaveTab(0) && SaveTab(1) && SaveTab(2))
			{
				MessageBox.Show(Text("UserSetting.Save"), Text("Global.AppName"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				UIReportSettings_Load();
			}
		}

		/// <summary>
		/// Cancel drops the edits by reloading the stored values.
		/// </summary>
		private void cmdCancel_Click(object sender, EventArgs e)
		{
			UIReportSettings_Load();
		}

		/// <summary>
		/// Saves one tab with the stamps read for it: 0 the driver report settings, 1 the vehicle
		/// report settings and then the SD reminder, 2 the infringement settings. A stamp that no
		/// longer matches gives the concurrency message and reloads the page.
		/// </summary>
		private bool SaveTab(int iTab)
		{
			m_bResult = false;
			try
			{
				VOReportSetting voReportSetting = new VOReportSetting();
				BOSettings boSettings = new BOSettings();
				int iResult;
				if (iTab == 0)
				{
					voReportSetting.dtDateOfChart = dtReportDR;
					voReportSetting.ActivityDateDR = Convert.ToString(chkActivityDateDR.Checked);
					voReportSetting.DateOfChartDR = Convert.ToString(chkDateOfChartDR.Checked);
					voReportSetting.ReadingDateDR = Convert.ToString(chkReadingDateDR.Checked);
					voReportSetting.ReminderDR = txtReminderDR.Text.Trim();
					voReportSetting.LicencePassport = rdbPassport.Checked ? "2" : "1";
					voReportSetting.Period1 = m_chkPeriod[0].Checked;
					voReportSetting.Period1Val = m_txtPeriodVal[0].Text.Trim();
					voReportSetting.TimeFrom1 = m_txtPeriodFrom[0].Text.Trim();
					voReportSetting.TimeTo1 = m_txtPeriodTo[0].Text.Trim();
					voReportSetting.Driving1 = m_chkPeriodDriving[0].Checked;
					voReportSetting.Available1 = m_chkPeriodAvailable[0].Checked;
					voReportSetting.Passive1 = m_chkPeriodPassive[0].Checked;
					voReportSetting.Resting1 = m_chkPeriodResting[0].Checked;
					voReportSetting.Period2 = m_chkPeriod[1].Checked;
					voReportSetting.Period2Val = m_txtPeriodVal[1].Text.Trim();
					voReportSetting.TimeFrom2 = m_txtPeriodFrom[1].Text.Trim();
					voReportSetting.TimeTo2 = m_txtPeriodTo[1].Text.Trim();
					voReportSetting.Driving2 = m_chkPeriodDriving[1].Checked;
					voReportSetting.Available2 = m_chkPeriodAvailable[1].Checked;
					voReportSetting.Passive2 = m_chkPeriodPassive[1].Checked;
					voReportSetting.Resting2 = m_chkPeriodResting[1].Checked;
					voReportSetting.Period3 = m_chkPeriod[2].Checked;
					voReportSetting.Period3Val = m_txtPeriodVal[2].Text.Trim();
					voReportSetting.TimeFrom3 = m_txtPeriodFrom[2].Text.Trim();
					voReportSetting.TimeTo3 = m_txtPeriodTo[2].Text.Trim();
					voReportSetting.Driving3 = m_chkPeriodDriving[2].Checked;
					voReportSetting.Available3 = m_chkPeriodAvailable[2].Checked;
					voReportSetting.Passive3 = m_chkPeriodPassive[2].Checked;
					voReportSetting.Resting3 = m_chkPeriodResting[2].Checked;
					iResult = boSettings.SaveReportSettingDR(Globals.OperCode, voReportSetting);
				}
				else if (iTab == 1)
				{
					voReportSetting.dtDateOfChart = dtReportVR;
					voReportSetting.ActivityDateVR = Convert.ToString(chkActivityDateVR.Checked);
					voReportSetting.DateOfChartVR = Convert.ToString(chkDateOfChartVR.Checked);
					voReportSetting.ReadingDateVR = Convert.ToString(chkReadingDateVR.Checked);
					voReportSetting.ReminderVR = txtReminderVR.Text.Trim();
					voReportSetting.VUDownloadReminderMonthsDays = rdbMonthsVR.Checked ? "M" : "D";
					voReportSetting.ReminderSD = txtReminderSD.Text.Trim();
					voReportSetting.SDDownloadReminderMonthsDays = rdbMonthsSD.Checked ? "M" : "D";
					iResult = boSettings.SaveReportSettingVR(Globals.OperCode, voReportSetting);
					if (iResult == 0)
					{
						voReportSetting.dtDateOfChart = dtReportSD;
						iResult = boSettings.SaveReportSettingQUARIREX(Globals.OperCode, voReportSetting);
					}
				}
				else
				{
					voReportSetting.dtDateOfChart = dtReportInf;
					voReportSetting.Exceptions = chkExceptions.Checked ? "1" : "0";
					voReportSetting.ArticleNo = chkArticleNo.Checked ? "1" : "0";
					voReportSetting.SeriousnessInd = chkSeriousness.Checked ? "1" : "0";
					voReportSetting.DrvLetter = Convert.ToString(cboDriverLetterLanguage.SelectedValue);
					iResult = boSettings.SaveReportSettingInf(Globals.OperCode, voReportSetting);
				}

				if (iResult == 0)
				{
					// The program's settings are read again, so the reports use the new values.
					Hashtable htbSettings = null;
					boSettings.GetCurrentSettings(ref htbSettings);
					Globals.GetInstance().Settings = htbSettings;
					m_bResult = true;
					return true;
				}
				Logger.GetInstance().Log("Error :" + "+Problem with Saving values " + iResult, "SaveTab", "UIReportSettings.cs");
				MessageBox.Show(Text("Conncurrency.error"), Text("Global.AppName"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				UIReportSettings_Load();
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error :" + e.Message, "SaveTab", "UIReportSettings.cs");
				MessageBox.Show(Text("ReportSetting.Fail"), Text("Global.AppName"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			return false;
		}

		/// <summary>
		/// With AutoSave on, the tab being left is saved when it has changes; after a failed check
		/// or save the page stays on that tab's index, so the next change tries again.
		/// </summary>
		private void tbcReportSetting_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Raised again when a failed check below switches back to the tab being left.
			if (tbcReportSetting.SelectedIndex == m_selectedIndexValue)
				return;
			if (Convert.ToBoolean(Globals.GetInstance().Settings["AutoSave"]) && TabState(tbcReportSetting.TabPages[m_selectedIndexValue]) != m_strBaseline[m_selectedIndexValue])
			{
				if (m_selectedIndexValue == 0 && !CheckPeriodTimes())
					return;
				if (!SaveTab(m_selectedIndexValue))
					return;
				UIReportSettings_Load();
			}
			m_selectedIndexValue = tbcReportSetting.SelectedIndex;
		}

		/// <summary>
		/// Asked by the main window before another page opens: a tab with changes offers the save,
		/// and Yes hands back the OK button.
		/// </summary>
		public object ReceiveCallback(object objRetVal)
		{
			for (int i = 0; i < 3; i++)
			{
				if (TabState(tbcReportSetting.TabPages[i]) != m_strBaseline[i])
				{
					if (MessageBox.Show(Text("Common.CallBackSave"), Text("Global.AppName"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						return cmdOk;
					return null;
				}
			}
			return null;
		}

		public object ResultedCallback(object objRetVal)
		{
			return m_bResult;
		}

		private void ToolTipUsage()
		{
			try
			{
				Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "UIReportSettings.cs");
				if (Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]))
				{
					ToolTip oToolTip = new ToolTip();
					oToolTip.AutoPopDelay = 5000;
					oToolTip.InitialDelay = 200;
					oToolTip.ReshowDelay = 500;
					oToolTip.ShowAlways = true;
					oToolTip.SetToolTip(cmdOk, Text("Setting.OkTool"));
					oToolTip.SetToolTip(cmdCancel, Text("Setting.CancelTool"));
				}
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error :" + e.Message, "ToolTipUsage", "UIReportSettings.cs");
				MessageBox.Show(Text("ComapnySetting.ToolTip"), Text("Global.AppName"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
	}
}
