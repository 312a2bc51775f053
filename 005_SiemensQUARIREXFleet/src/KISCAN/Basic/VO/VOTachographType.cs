/*
 * Holds one tachograph type, its code and name, and its distance, consumption and mode limits and
 * activity values, all as strings exactly as set, each behind one get/set property with no checks.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Tachograph type with its limits; values are held as text as entered.
	/// </summary>
	public class VOTachographType
	{
		/// <summary>
		/// The code is text too, so leading zeros or spaces are kept as set.
		/// </summary>
		private string m_strTachTypeCode;
		private string m_strTachTypeName;
		/// <summary>
		/// Each Min/Max pair is two independent strings; nothing enforces that the minimum is below
		/// the maximum, and as text "10" compares lower than "9".
		/// </summary>
		private string m_strTachTypeMinDist;
		private string m_strTachTypeMaxDist;
		private string m_strTachTypeMinCons;
		private string m_strTachTypeMaxCons;
		private string m_strTachTypeConsumption;
		private string m_strTachTypeMinMode;
		private string m_strTachTypeMaxMode;
		/// <summary>
		/// Driving, Active, Passive and Rest are four separate values with no link to each other
		/// here.
		/// </summary>
		private string m_strTachTypeDriving;
		private string m_strTachTypeActive;
		private string m_strTachTypePassive;
		private string m_strTachTypeRest;

		public string TachTypeCode
		{
			get { return m_strTachTypeCode; }
			set { m_strTachTypeCode = value; }
		}

		public string TachTypeName
		{
			get { return m_strTachTypeName; }
			set { m_strTachTypeName = value; }
		}

		public string TachTypeMinDist
		{
			get { return m_strTachTypeMinDist; }
			set { m_strTachTypeMinDist = value; }
		}

		public string TachTypeMaxDist
		{
			get { return m_strTachTypeMaxDist; }
			set { m_strTachTypeMaxDist = value; }
		}

		public string TachTypeMinCons
		{
			get { return m_strTachTypeMinCons; }
			set { m_strTachTypeMinCons = value; }
		}

		public string TachTypeMaxCons
		{
			get { return m_strTachTypeMaxCons; }
			set { m_strTachTypeMaxCons = value; }
		}

		public string TachTypeConsumption
		{
			get { return m_strTachTypeConsumption; }
			set { m_strTachTypeConsumption = value; }
		}

		public string TachTypeMinMode
		{
			get { return m_strTachTypeMinMode; }
			set { m_strTachTypeMinMode = value; }
		}

		public string TachTypeMaxMode
		{
			get { return m_strTachTypeMaxMode; }
			set { m_strTachTypeMaxMode = value; }
		}

		public string TachTypeDriving
		{
			get { return m_strTachTypeDriving; }
			set { m_strTachTypeDriving = value; }
		}

		public string TachTypeActive
		{
			get { return m_strTachTypeActive; }
			set { m_strTachTypeActive = value; }
		}

		public string TachTypePassive
		{
			get { return m_strTachTypePassive; }
			set { m_strTachTypePassive = value; }
		}

		public string TachTypeRest
		{
			get { return m_strTachTypeRest; }
			set { m_strTachTypeRest = value; }
		}
	}
}
