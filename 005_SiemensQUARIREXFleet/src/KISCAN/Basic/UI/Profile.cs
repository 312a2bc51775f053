namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// A settings file of sections and entries (the scanner's Optiscan INI, see Ini), read and
	/// written one entry at a time by UIScanTachographChart.
	/// </summary>
	public abstract class Profile
	{
		protected string m_strName;

		protected Profile(string p_strName)
		{
			m_strName = p_strName;
		}

		/// <summary>The entry's value, or null when the section or the entry is missing.</summary>
		public abstract object GetValue(string p_strSection, string p_strEntry);

		/// <summary>Writes the entry, adding the section or the entry when missing.</summary>
		public abstract void SetValue(string p_strSection, string p_strEntry, object p_objValue);
	}
}
