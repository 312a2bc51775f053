/*
 * Carries company-wide unit and number-format settings as a bag of fields, each behind a plain
 * get/set property with no validation, conversion or link to any other member. Seven settings have
 * a DateTime partner named with a dt prefix: CurrencyUnit, NumberOfDecimal, DecimalSymbol,
 * Distance, Speed, Volume and Consumption. ValidityDays and MaxLength have no partner. Setting a
 * value never touches its stamp, so the caller must keep a setting and its stamp in step.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// General company settings: units and number format, with the update stamp of each
	/// setting read when the page was loaded.
	/// </summary>
	public class VOGeneralCompanySetting
	{
		private string m_strCurrencyUnit;
		/// <summary>
		/// Defaults to 0 until set. Any int is accepted, including negatives, because the setter
		/// does no range check.
		/// </summary>
		private int m_iNumberOfDecimal;
		/// <summary>
		/// A char field, so it holds exactly one character and defaults to '\0' until set, unlike
		/// the unit fields below, which are strings.
		/// </summary>
		private char m_cDecimalSymbol;
		private string m_strDistance;
		private string m_strSpeed;
		private string m_strVolume;
		private string m_strConsumption;
		/// <summary>
		/// ValidityDays and MaxLength are stored as text even though they read like numbers.
		/// Nothing here parses them, so an empty or non-numeric value is kept as given.
		/// </summary>
		private string m_strValidityDays;
		private string m_strMaxLength;
		/// <summary>
		/// Each stamp defaults to DateTime.MinValue until assigned, so a stamp that was never
		/// loaded can be told apart from a real one.
		/// </summary>
		private DateTime m_dtCurrencyUnit;
		private DateTime m_dtNumberOfDecimal;
		private DateTime m_dtDecimalSymbol;
		private DateTime m_dtDistance;
		private DateTime m_dtSpeed;
		private DateTime m_dtVolume;
		private DateTime m_dtConsumption;

		public string CurrencyUnit
		{
			get { return m_strCurrencyUnit; }
			set { m_strCurrencyUnit = value; }
		}

		public int NumberOfDecimal
		{
			get { return m_iNumberOfDecimal; }
			set { m_iNumberOfDecimal = value; }
		}

		public char DecimalSymbol
		{
			get { return m_cDecimalSymbol; }
			set { m_cDecimalSymbol = value; }
		}

		public string Distance
		{
			get { return m_strDistance; }
			set { m_strDistance = value; }
		}

		public string Speed
		{
			get { return m_strSpeed; }
			set { m_strSpeed = value; }
		}

		public string Volume
		{
			get { return m_strVolume; }
			set { m_strVolume = value; }
		}

		public string Consumption
		{
			get { return m_strConsumption; }
			set { m_strConsumption = value; }
		}

		public string ValidityDays
		{
			get { return m_strValidityDays; }
			set { m_strValidityDays = value; }
		}

		public string MaxLength
		{
			get { return m_strMaxLength; }
			set { m_strMaxLength = value; }
		}

		public DateTime dtCurrencyUnit
		{
			get { return m_dtCurrencyUnit; }
			set { m_dtCurrencyUnit = value; }
		}

		public DateTime dtNumberOfDecimal
		{
			get { return m_dtNumberOfDecimal; }
			set { m_dtNumberOfDecimal = value; }
		}

		public DateTime dtDecimalSymbol
		{
			get { return m_dtDecimalSymbol; }
			set { m_dtDecimalSymbol = value; }
		}

		public DateTime dtDistance
		{
			get { return m_dtDistance; }
			set { m_dtDistance = value; }
		}

		public DateTime dtSpeed
		{
			get { return m_dtSpeed; }
			set { m_dtSpeed = value; }
		}

		public DateTime dtVolume
		{
			get { return m_dtVolume; }
			set { m_dtVolume = value; }
		}

		public DateTime dtConsumption
		{
			get { return m_dtConsumption; }
			set { m_dtConsumption = value; }
		}
	}
}
