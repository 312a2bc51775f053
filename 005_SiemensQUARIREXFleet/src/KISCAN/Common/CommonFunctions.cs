using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Date, time and month texts in the current culture, working-day bit masks, combo
	/// lookups and the help window.
	/// </summary>
	public class CommonFunctions
	{
		private static readonly string[] MONTH_NAMES = {"January", "February", "March", "April", "May", "June",
			"July", "August", "September", "October", "November", "December"};
		private const string SORT_FORMAT = "yyyy-MM-dd HH:mm:ss";

		protected CommonFunctions()
		{
		}

		/// <summary>
		/// The date in the current culture's short date pattern.
		/// </summary>
		public static string DateToString(DateTime dtDate)
		{
			return dtDate.ToString(GetCurrentDateFormat(), CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Reads a date written in the current culture (as DateToString writes it).
		/// </summary>
		public static DateTime StringToDate(string strDate)
		{
			return DateTime.Parse(strDate.Trim(), CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Reads a date written in the current culture's long date pattern, or any form
		/// StringToDate reads.
		/// </summary>
		public static DateTime StringToDate_Long(string strDate)
		{
			DateTime dtResult;
			if (DateTime.TryParseExact(strDate.Trim(), CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern,
				CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dtResult))
			{
				return dtResult;
			}
			return StringToDate(strDate);
		}

		/// <summary>
		/// A stored date and time (as text) shown as short date and short time; "" stays "".
		/// </summary>
		public static string StringToDateTime(string strDateTime)
		{
			if (strDateTime == null || strDateTime.Trim().Length == 0)
			{
				return "";
			}
			DateTime dt = DateTime.Parse(strDateTime.Trim(), CultureInfo.CurrentCulture);
			return dt.ToString(GetCurrentDateFormat() + " " + GetCurrentTimeFormat(), CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// A shown date (and time) turned into the sortable yyyy-MM-dd HH:mm:ss form that
		/// StringToDate_LongSort reads; "" stays "".
		/// </summary>
		public static string StringToDateTimeSort(string strDateTime)
		{
			if (strDateTime == null || strDateTime.Trim().Length == 0)
			{
				return "";
			}
			return DateTime.Parse(strDateTime.Trim(), CultureInfo.CurrentCulture).ToString(SORT_FORMAT, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Reads the StringToDateTimeSort form; "" gives DateTime.MinValue, so empty cells sort first.
		/// </summary>
		public static DateTime StringToDate_LongSort(string strDate)
		{
			if (strDate == null || strDate.Trim().Length == 0)
			{
				return DateTime.MinValue;
			}
			return DateTime.ParseExact(strDate.Trim(), SORT_FORMAT, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The English name of month 1-12, the suffix of the EvaluationMonth.* texts.
		/// </summary>
		public static string GetMonthName(int iMonth)
		{
			return MONTH_NAMES[iMonth - 1];
		}

		/// <summary>
		/// The first day of the month in an evaluation month text "Month,Year" or
		/// "Month, Year"; the month may be the user's language (EvaluationMonth.* text), the
		/// English name or its first three letters, or a number.
		/// </summary>
		public static DateTime MonthYearToDate(string strMonthYear)
		{
			string[] parts = strMonthYear.Split(',');
			string strMonth = parts[0].Trim();
			int iYear = Convert.ToInt32(parts[parts.Length - 1].Trim());
			int iMonth;
			if (!int.TryParse(strMonth, out iMonth))
			{
				iMonth = 0;
				for (int i = 0; i < 12 && iMonth == 0; i++)
				{
					string strLocal = ResourceHandler.GetValue("EvaluationMonth." + MONTH_NAMES[i], Globals.GetInstance().Culture);
					if (string.Compare(strLocal.Trim(), strMonth, true, CultureInfo.CurrentCulture) == 0
						|| string.Compare(MONTH_NAMES[i], strMonth, true, CultureInfo.InvariantCulture) == 0
						|| string.Compare(MONTH_NAMES[i].Substring(0, 3), strMonth, true, CultureInfo.InvariantCulture) == 0)
					{
						iMonth = i + 1;
					}
				}
				if (iMonth == 0)
				{
					throw new FormatException("Unknown month '" + strMonth + "'");
				}
			}
			return new DateTime(iYear, iMonth, 1);
		}

		/// <summary>
		/// The current culture's short date pattern.
		/// </summary>
		public static string GetCurrentDateFormat()
		{
			return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
		}

		/// <summary>
		/// The current culture's short time pattern.
		/// </summary>
		public static string GetCurrentTimeFormat()
		{
			return CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
		}

		/// <summary>
		/// A time as HH:mm: a date and time gives its time, "h:m[:s]" is padded, and a
		/// number is taken as minutes (a duration, which may pass 24 hours). "" stays "".
		/// </summary>
		public static string FormatTimeString(string strTime)
		{
			return FormatTime(strTime, false);
		}

		/// <summary>
		/// As FormatTimeString(strTime); used where the value may be missing (a driver with no
		/// chart): a missing value gives iDefault minutes (0: "00:00"), which callers convert to a DateTime.
		/// </summary>
		public static string FormatTimeString(string strTime, int iDefault)
		{
			if (strTime == null || strTime.Trim().Length == 0)
				return FormatTime(iDefault.ToString(), false);
			return FormatTime(strTime, false);
		}

		/// <summary>
		/// As FormatTimeString with seconds: HH:mm:ss; a number is taken as seconds.
		/// </summary>
		public static string FormatTimeSecString(string strTime)
		{
			return FormatTime(strTime, true);
		}

		private static string FormatTime(string strTime, bool bSeconds)
		{
			if (strTime == null || strTime.Trim().Length == 0)
			{
				return "";
			}
			string strValue = strTime.Trim();
			double dNumber;
			TimeSpan ts;
			if (double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dNumber))
			{
				long lNumber = (long)Math.Round(dNumber);
				ts = bSeconds ? TimeSpan.FromSeconds(lNumber) : TimeSpan.FromMinutes(lNumber);
			}
			else if (strValue.IndexOf(':') >= 0 && strValue.IndexOfAny(new char[] {'/', '-', '.', ' '}) < 0)
			{
				string[] parts = strValue.Split(':');
				ts = new TimeSpan(Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), parts.Length > 2 ? Convert.ToInt32(parts[2]) : 0);
			}
			else
			{
				ts = DateTime.Parse(strValue, CultureInfo.CurrentCulture).TimeOfDay;
			}
			string strResult = ((long)ts.TotalHours).ToString("00") + ":" + ts.Minutes.ToString("00");
			if (bSeconds)
			{
				strResult += ":" + ts.Seconds.ToString("00");
			}
			return strResult;
		}

		/// <summary>
		/// True when the combo already holds the text of strPrefix.strParam.
		/// </summary>
		public static bool IsParamInCombo(string strPrefix, string strParam, ComboBox cboCombo)
		{
			string strText = ResourceHandler.GetValue(strPrefix + "." + strParam, Globals.GetInstance().Culture);
			return cboCombo.Items.Contains(strText);
		}

		/// <summary>
		/// Packs the flags (0 or 1; index 0 is bit 0) into one byte.
		/// </summary>
		public static byte BitsToByte(byte[] arrBits)
		{
			int iValue = 0;
			for (int i = 0; i < arrBits.Length && i < 8; i++)
			{
				if (arrBits[i] != 0)
				{
					iValue |= 1 << i;
				}
			}
			return (byte)iValue;
		}

		/// <summary>
		/// Reverses BitsToByte: eight flags, index 0 is bit 0.
		/// </summary>
		public static byte[] ByteToBits(byte bytValue)
		{
			byte[] arrBits = new byte[8];
			for (int i = 0; i < 8; i++)
			{
				arrBits[i] = (byte)((bytValue >> i) & 1);
			}
			return arrBits;
		}

		/// <summary>
		/// Opens topic strContextId of the help file of the culture,
		/// TISOffice_HOME\Help\&lt;culture&gt;\TISOffice.chm (else Help\TISOffice.chm).
		/// A missing file is logged.
		/// </summary>
		public static void ShowHelp(IntPtr hwndParent, string strContextId, string strCulture)
		{
			Logger.GetInstance().Log("Enter Function", "ShowHelp", "CommonFunctions");
			try
			{
				string strHelp = GetHelpFile(strCulture);
				if (strHelp == null)
				{
					Logger.GetInstance().Log("No help file for " + strCulture, "ShowHelp", "CommonFunctions");
					return;
				}
				Help.ShowHelp(Control.FromHandle(hwndParent), strHelp, HelpNavigator.TopicId, strContextId);
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "ShowHelp", "CommonFunctions");
			}
		}

		/// <summary>
		/// The help window belongs to the help viewer, which closes with the program; nothing
		/// is left to close here.
		/// </summary>
		public static void CloseHelp(IntPtr hwndParent, string strCulture)
		{
			Logger.GetInstance().Log("Enter Function", "CloseHelp", "CommonFunctions");
		}

		private static string GetHelpFile(string strCulture)
		{
			string strRoot = RegistryHandler.GetKiscanRoot() + "\\Help\\";
			string[] candidates = { strRoot + strCulture + "\\TISOffice.chm", strRoot + "TISOffice.chm" };
			foreach (string strFile in candidates)
			{
				if (File.Exists(strFile))
				{
					return strFile;
				}
			}
			return null;
		}
	}
}
