using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// A small calendar dialog for picking a date or an evaluation month. SetMonth preselects
	/// a month; after ShowDialog, GetDate gives the chosen date as text ("" when cancelled)
	/// and GetMonth, GetMonthString and GetYear give its month and year (the preselected or
	/// current month when cancelled).
	/// </summary>
	public class DateDialog : Form
	{
		private MonthCalendar m_calDate;
		private Button m_cmdOk;
		private Button m_cmdCancel;
		private DateTime m_dtSelected;
		private bool m_bChosen = false;

		public DateDialog()
		{
			InitializeComponent();
			m_dtSelected = DateTime.Today;
			m_calDate.SetDate(m_dtSelected);
		}

		private void InitializeComponent()
		{
			m_calDate = new MonthCalendar();
			m_cmdOk = new Button();
			m_cmdCancel = new Button();
			SuspendLayout();
			m_calDate.Location = new Point(8, 8);
			m_calDate.MaxSelectionCount = 1;
			m_calDate.DateSelected += new DateRangeEventHandler(m_calDate_DateSelected);
			m_cmdOk.Location = new Point(8, 176);
			m_cmdOk.Size = new Size(80, 24);
			m_cmdOk.Text = Caption("DateDialog.OK", "OK");
			m_cmdOk.Click += new EventHandler(m_cmdOk_Click);
			m_cmdCancel.Location = new Point(96, 176);
			m_cmdCancel.Size = new Size(80, 24);
			m_cmdCancel.Text = Caption("DateDialog.Cancel", "Cancel");
			m_cmdCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = m_cmdOk;
			CancelButton = m_cmdCancel;
			ClientSize = new Size(200, 208);
			Controls.Add(m_calDate);
			Controls.Add(m_cmdOk);
			Controls.Add(m_cmdCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = Caption("DateDialog.Title", "Select date");
			ResumeLayout(false);
		}

		private static string Caption(string strKey, string strDefault)
		{
			string strText = ResourceHandler.GetValue(strKey, Globals.GetInstance().Culture);
			return strText.Length > 0 ? strText : strDefault;
		}

		/// <summary>
		/// Preselects day iDay of the month in strMonthYear ("Month,Year" as
		/// CommonFunctions.MonthYearToDate reads; a date text is taken as it is). A text that
		/// can't be read leaves today selected.
		/// </summary>
		public void SetMonth(string strMonthYear, int iDay)
		{
			try
			{
				DateTime dtMonth;
				if (strMonthYear.IndexOf(',') < 0 && DateTime.TryParse(strMonthYear, CultureInfo.CurrentCulture, DateTimeStyles.None, out dtMonth))
				{
					dtMonth = new DateTime(dtMonth.Year, dtMonth.Month, 1);
				}
				else
				{
					dtMonth = CommonFunctions.MonthYearToDate(strMonthYear);
				}
				int iLastDay = DateTime.DaysInMonth(dtMonth.Year, dtMonth.Month);
				m_dtSelected = dtMonth.AddDays(Math.Min(Math.Max(iDay, 1), iLastDay) - 1);
				m_calDate.SetDate(m_dtSelected);
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "SetMonth", "DateDialog");
			}
		}

		/// <summary>
		/// The chosen date in strFormat, or "" when the dialog was cancelled.
		/// </summary>
		public string GetDate(string strFormat)
		{
			return m_bChosen ? m_dtSelected.ToString(strFormat, CultureInfo.CurrentCulture) : "";
		}

		public int GetMonth()
		{
			return m_dtSelected.Month;
		}

		/// <summary>
		/// The English month name (the suffix of the EvaluationMonth.* texts).
		/// </summary>
		public string GetMonthString()
		{
			return CommonFunctions.GetMonthName(m_dtSelected.Month);
		}

		public int GetYear()
		{
			return m_dtSelected.Year;
		}

		public string GetYearString()
		{
			return m_dtSelected.Year.ToString(CultureInfo.InvariantCulture);
		}

		private void m_calDate_DateSelected(object sender, DateRangeEventArgs e)
		{
			m_dtSelected = e.Start;
		}

		private void m_cmdOk_Click(object sender, EventArgs e)
		{
			m_dtSelected = m_calDate.SelectionStart;
			m_bChosen = true;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
