/*
 * Holds report settings as strings and bools behind plain get/set properties. The fields fall into
 * a group with the DR suffix, three numbered period blocks, a group with the VR suffix, SD
 * reminder fields and infringement text fields. Each numbered block has the same layout, and a
 * block touches only the fields with its own number. No property validates, parses or derives a
 * value. The only DateTime is the single stamp at the end.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Report settings for driver, vehicle and infringement reports, with the update
	/// stamp read when the page was loaded.
	/// </summary>
	public class VOReportSetting
	{
		/// <summary>
		/// The four DR fields are strings even where they hold dates or reminders. The caller must
		/// parse them.
		/// </summary>
		private string m_strActivityDateDR;
		private string m_strDateOfChartDR;
		private string m_strReadingDateDR;
		private string m_strReminderDR;
		/// <summary>
		/// Block 1 is Period1 with Period1Val, the four activity flags Available1, Driving1,
		/// Passive1 and Resting1, and TimeFrom1/TimeTo1. Period1Val is kept even while Period1 is
		/// false.
		/// </summary>
		private bool m_bPeriod1;
		private string m_strPeriod1Val;
		private bool m_bAvailable1;
		private bool m_bDriving1;
		private bool m_bPassive1;
		private bool m_bResting1;
		/// <summary>
		/// The time bounds are text. Nothing checks their format or that from comes before to.
		/// Example: "18:00" and "06:00" are stored as given.
		/// </summary>
		private string m_strTimeFrom1;
		private string m_strTimeTo1;
		/// <summary>
		/// Block 2 repeats block 1's layout with suffix 2. Its fields are separate, and a copy of
		/// block 1 has to set each field itself.
		/// </summary>
		private bool m_bPeriod2;
		private string m_strPeriod2Val;
		private bool m_bAvailable2;
		private bool m_bDriving2;
		private bool m_bPassive2;
		private bool m_bResting2;
		private string m_strTimeFrom2;
		private string m_strTimeTo2;
		/// <summary>
		/// Block 3 repeats the same layout with suffix 3.
		/// </summary>
		private bool m_bPeriod3;
		private string m_strPeriod3Val;
		private bool m_bAvailable3;
		private bool m_bDriving3;
		private bool m_bPassive3;
		private bool m_bResting3;
		private string m_strTimeFrom3;
		private string m_strTimeTo3;
		/// <summary>
		/// LicencePassport is a single free string, not a flag.
		/// </summary>
		private string m_strLicencePassport;
		/// <summary>
		/// These VR fields mirror the four DR fields above but are stored apart, so a change in one
		/// group is not reflected in the other.
		/// </summary>
		private string m_strActivityDateVR;
		private string m_strDateOfChartVR;
		private string m_strReadingDateVR;
		private string m_strReminderVR;
		/// <summary>
		/// VUDownloadReminderMonthsDays is one string for a value that may mix months and days.
		/// Splitting it is up to the caller.
		/// </summary>
		private string m_strVUDownloadReminderMonthsDays;
		/// <summary>
		/// ReminderSD and SDDownloadReminderMonthsDays follow the same pattern as the VR reminder
		/// pair.
		/// </summary>
		private string m_strReminderSD;
		private string m_strSDDownloadReminderMonthsDays;
		/// <summary>
		/// Exceptions, DrvLetter, ArticleNo and SeriousnessInd are free strings. No allowed values
		/// are enforced.
		/// </summary>
		private string m_strExceptions;
		private string m_strDrvLetter;
		private string m_strArticleNo;
		private string m_strSeriousnessInd;
		/// <summary>
		/// The only DateTime in this type. It defaults to DateTime.MinValue until set, and it is
		/// separate from the string fields DateOfChartDR and DateOfChartVR.
		/// </summary>
		private DateTime m_dtDateOfChart;

		public string ActivityDateDR
		{
			get { return m_strActivityDateDR; }
			set { m_strActivityDateDR = value; }
		}

		public string DateOfChartDR
		{
			get { return m_strDateOfChartDR; }
			set { m_strDateOfChartDR = value; }
		}

		public string ReadingDateDR
		{
			get { return m_strReadingDateDR; }
			set { m_strReadingDateDR = value; }
		}

		public string ReminderDR
		{
			get { return m_strReminderDR; }
			set { m_strReminderDR = value; }
		}

		public bool Period1
		{
			get { return m_bPeriod1; }
			set { m_bPeriod1 = value; }
		}

		public string Period1Val
		{
			get { return m_strPeriod1Val; }
			set { m_strPeriod1Val = value; }
		}

		public bool Available1
		{
			get { return m_bAvailable1; }
			set { m_bAvailable1 = value; }
		}

		public bool Driving1
		{
			get { return m_bDriving1; }
			set { m_bDriving1 = value; }
		}

		public bool Passive1
		{
			get { return m_bPassive1; }
			set { m_bPassive1 = value; }
		}

		public bool Resting1
		{
			get { return m_bResting1; }
			set { m_bResting1 = value; }
		}

		public string TimeFrom1
		{
			get { return m_strTimeFrom1; }
			set { m_strTimeFrom1 = value; }
		}

		public string TimeTo1
		{
			get { return m_strTimeTo1; }
			set { m_strTimeTo1 = value; }
		}

		public bool Period2
		{
			get { return m_bPeriod2; }
			set { m_bPeriod2 = value; }
		}

		public string Period2Val
		{
			get { return m_strPeriod2Val; }
			set { m_strPeriod2Val = value; }
		}

		public bool Available2
		{
			get { return m_bAvailable2; }
			set { m_bAvailable2 = value; }
		}

		public bool Driving2
		{
			get { return m_bDriving2; }
			set { m_bDriving2 = value; }
		}

		public bool Passive2
		{
			get { return m_bPassive2; }
			set { m_bPassive2 = value; }
		}

		public bool Resting2
		{
			get { return m_bResting2; }
			set { m_bResting2 = value; }
		}

		public string TimeFrom2
		{
			get { return m_strTimeFrom2; }
			set { m_strTimeFrom2 = value; }
		}

		public string TimeTo2
		{
			get { return m_strTimeTo2; }
			set { m_strTimeTo2 = value; }
		}

		public bool Period3
		{
			get { return m_bPeriod3; }
			set { m_bPeriod3 = value; }
		}

		public string Period3Val
		{
			get { return m_strPeriod3Val; }
			set { m_strPeriod3Val = value; }
		}

		public bool Available3
		{
			get { return m_bAvailable3; }
			set { m_bAvailable3 = value; }
		}

		public bool Driving3
		{
			get { return m_bDriving3; }
			set { m_bDriving3 = value; }
		}

		public bool Passive3
		{
			get { return m_bPassive3; }
			set { m_bPassive3 = value; }
		}

		public bool Resting3
		{
			get { return m_bResting3; }
			set { m_bResting3 = value; }
		}

		public string TimeFrom3
		{
			get { return m_strTimeFrom3; }
			set { m_strTimeFrom3 = value; }
		}

		public string TimeTo3
		{
			get { return m_strTimeTo3; }
			set { m_strTimeTo3 = value; }
		}

		public string LicencePassport
		{
			get { return m_strLicencePassport; }
			set { m_strLicencePassport = value; }
		}

		public string ActivityDateVR
		{
			get { return m_strActivityDateVR; }
			set { m_strActivityDateVR = value; }
		}

		public string DateOfChartVR
		{
			get { return m_strDateOfChartVR; }
			set { m_strDateOfChartVR = value; }
		}

		public string ReadingDateVR
		{
			get { return m_strReadingDateVR; }
			set { m_strReadingDateVR = value; }
		}

		public string ReminderVR
		{
			get { return m_strReminderVR; }
			set { m_strReminderVR = value; }
		}

		public string VUDownloadReminderMonthsDays
		{
			get { return m_strVUDownloadReminderMonthsDays; }
			set { m_strVUDownloadReminderMonthsDays = value; }
		}

		public string ReminderSD
		{
			get { return m_strReminderSD; }
			set { m_strReminderSD = value; }
		}

		public string SDDownloadReminderMonthsDays
		{
			get { return m_strSDDownloadReminderMonthsDays; }
			set { m_strSDDownloadReminderMonthsDays = value; }
		}

		public string Exceptions
		{
			get { return m_strExceptions; }
			set { m_strExceptions = value; }
		}

		public string DrvLetter
		{
			get { return m_strDrvLetter; }
			set { m_strDrvLetter = value; }
		}

		public string ArticleNo
		{
			get { return m_strArticleNo; }
			set { m_strArticleNo = value; }
		}

		public string SeriousnessInd
		{
			get { return m_strSeriousnessInd; }
			set { m_strSeriousnessInd = value; }
		}

		public DateTime dtDateOfChart
		{
			get { return m_dtDateOfChart; }
			set { m_dtDateOfChart = value; }
		}
	}
}
