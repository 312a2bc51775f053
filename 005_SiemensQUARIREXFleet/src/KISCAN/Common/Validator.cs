using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Checks of the values typed into the forms.
	/// </summary>
	public class Validator
	{
		protected Validator()
		{
		}

		/// <summary>
		/// True for a whole number of digits only (no sign); blank is false.
		/// </summary>
		public static bool CheckNumeric(string strValue)
		{
			return strValue != null && Regex.IsMatch(strValue, "^[0-9]+$");
		}

		/// <summary>
		/// As CheckNumeric, where the caller then converts the text with Convert.ToInt32: the
		/// number must also fit an Int32.
		/// </summary>
		public static bool CheckNumericBool(string strValue)
		{
			int iValue;
			return CheckNumeric(strValue) && int.TryParse(strValue, out iValue);
		}

		/// <summary>
		/// True for a non-negative number with an optional fraction, written with the current
		/// culture's decimal separator (the system settings such as net load and target
		/// consumption).
		/// </summary>
		public static bool CheckNumericSystemSettings(string strValue)
		{
			if (strValue == null)
			{
				return false;
			}
			string strSeparator = Regex.Escape(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
			return Regex.IsMatch(strValue, "^[0-9]+(" + strSeparator + "[0-9]+)?$");
		}

		/// <summary>
		/// True for a date in the current culture (as CommonFunctions.StringToDate reads).
		/// </summary>
		public static bool CheckDate(string strValue)
		{
			DateTime dt;
			return strValue != null && DateTime.TryParse(strValue, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dt);
		}

		/// <summary>
		/// True for a date that CommonFunctions.StringToDate_Long reads.
		/// </summary>
		public static bool CheckDate_Long(string strValue)
		{
			try
			{
				CommonFunctions.StringToDate_Long(strValue);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// True for a time of day H:mm or HH:mm (00:00 to 23:59).
		/// </summary>
		public static bool CheckTime(string strValue)
		{
			return strValue != null && Regex.IsMatch(strValue, "^([01]?[0-9]|2[0-3]):[0-5][0-9]$");
		}

		/// <summary>
		/// True for an e-mail address name@domain.tld.
		/// </summary>
		public static bool CheckEMailID(string strValue)
		{
			return strValue != null && Regex.IsMatch(strValue.Trim(), "^[^@\\s]+@[^@\\s]+\\.[^@\\s]+$");
		}
	}
}
