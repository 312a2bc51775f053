/*
 * Dialog that stores a run of statutory holidays for one site. The site combo is filled from the
 * current site when the dialog opens, and each date button opens a date picker that writes into
 * its text box. OK validates the dates, stores them through DBDriverPlanner.AddStatHoliday and
 * closes the dialog only on success.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Dialog of the driver activity setup that adds a statutory holiday, one day or a range of
	/// days, for the chosen site.
	/// </summary>
	public class UIAddHoliday : System.Windows.Forms.Form
	{
		private ComboBox cboSite;
		private TextBox txtStartDate;
		private TextBox txtEndDate;
		private Button cmdStartDate;
		private Button cmdEndDate;
		private Button cmdOK;
		private Button cmdCancel;
		private DataSet m_dsSite = new DataSet();

		public UIAddHoliday()
		{
			Logger.GetInstance().Log("Inside the constructor", "UIAddHoliday", "UIAddHoliday");
			InitializeComponent();
			try
			{
				// A failure here is only logged; the dialog still opens.
				DBGlobals.FillSiteCombo(Globals.GetInstance().SiteCode, cboSite, ref m_dsSite);
			}
			catch (Exception exp)
			{
				Logger.GetInstance().Log("Error : " + exp.Message, "UIAddHoliday", "UIAddHoliday");
			}
		}

		private void InitializeComponent()
		{
			cboSite = new ComboBox();
			txtStartDate = new TextBox();
			txtEndDate = new TextBox();
			cmdStartDate = new Button();
			cmdEndDate = new Button();
			cmdOK = new Button();
			cmdCancel = new Button();
			SuspendLayout();
			cboSite.DropDownStyle = ComboBoxStyle.DropDownList;
			cboSite.SetBounds(16, 16, 220, 21);
			txtStartDate.SetBounds(16, 48, 100, 20);
			cmdStartDate.SetBounds(120, 47, 24, 22);
			cmdStartDate.Text = "...";
			cmdStartDate.Click += new EventHandler(this.CmdStartDateClick);
			txtEndDate.SetBounds(16, 80, 100, 20);
			cmdEndDate.SetBounds(120, 79, 24, 22);
			cmdEndDate.Text = "...";
			cmdEndDate.Click += new EventHandler(this.CmdEndDateClick);
			cmdOK.SetBounds(80, 116, 75, 23);
			cmdOK.Text = "OK";
			cmdOK.Click += new EventHandler(this.CmdOKClick);
			cmdCancel.SetBounds(161, 116, 75, 23);
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;
			ClientSize = new System.Drawing.Size(252, 152);
			Controls.AddRange(new Control[] { cboSite, txtStartDate, cmdStartDate, txtEndDate, cmdEndDate, cmdOK, cmdCancel });
			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "UIAddHoliday";
			Text = ResourceHandler.GetValue("DriverActivitySetup.AddHoliday", Globals.GetInstance().Culture);
			ResumeLayout(false);
		}

		private void CmdStartDateClick(object sender, EventArgs e)
		{
			PickDate(txtStartDate);
		}

		private void CmdEndDateClick(object sender, EventArgs e)
		{
			PickDate(txtEndDate);
		}

		private void PickDate(TextBox txtTarget)
		{
			DateDialog obDateDialog = new DateDialog();
			obDateDialog.ShowDialog();
			string strDate = obDateDialog.GetDate(CommonFunctions.GetCurrentDateFormat());
			// An empty string means no date was chosen, so the box keeps its earlier text.
			if (strDate != "")
			{
				txtTarget.Text = strDate;
			}
			obDateDialog.Dispose();
		}

		/// <summary>
		/// Adds the holiday days from start to end (the start alone when no end is given) and
		/// closes the dialog when they were stored.
		/// </summary>
		private void CmdOKClick(object sender, EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("OK button clicked", "CmdOKClick", "UIAddHoliday");
				if (txtStartDate.Text.Trim() == "")
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.StartDateBlank", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					txtStartDate.Focus();
					return;
				}
				if (txtEndDate.Text.Trim() == "")
				{
					// A blank end copies the start into the box, so a single day is sent as both
					// start and end; the copy stays visible even if storing fails.
					txtEndDate.Text = txtStartDate.Text;
				}
				string strSiteCode = DBGlobals.GetSelectedSiteCode(cboSite, m_dsSite);
				// No selection, an empty code or -1 are all sent as site 0.
				int iSiteCode = (strSiteCode == null || strSiteCode == "-1" || strSiteCode == "") ? 0 : Convert.ToInt32(strSiteCode);
				DateTime dtStart = CommonFunctions.StringToDate(txtStartDate.Text.Trim());
				DateTime dtEnd = CommonFunctions.StringToDate(txtEndDate.Text.Trim());
				// Both dates are parsed with the current date format and passed as yyyy-MM-dd
				// text; AddStatHoliday returns 0 on success.
				int iResult = new DBDriverPlanner().AddStatHoliday(iSiteCode, dtStart.ToString("yyyy-MM-dd"), dtEnd.ToString("yyyy-MM-dd"));
				if (iResult != 0)
				{
					Logger.GetInstance().Log("Holiday not added : " + iResult, "CmdOKClick", "UIAddHoliday");
					MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// DialogResult OK tells the opener that holidays were stored; cmdCancel closes
				// with Cancel and stores nothing.
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception exp)
			{
				// Any exception from parsing or storing shows the common error and leaves the
				// dialog open for another try.
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exp.Message, "CmdOKClick", "UIAddHoliday");
			}
		}
	}
}
