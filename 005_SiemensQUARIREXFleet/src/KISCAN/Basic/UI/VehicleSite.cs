using System;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// One entry of the site combo on the vehicle report screens: the text shown (DisplayName)
	/// and the code behind it (CodeName, "S" or "V" followed by the site code or group id).
	/// </summary>
	public class VehicleSite
	{
		private string m_strDisplayName;
		private string m_strCodeName;
		public VehicleSite(string strDisplayName, string strCodeName)
		{
			m_strDisplayName = strDisplayName;
			m_strCodeName = strCodeName;
		}
		public string DisplayName
		{
			get { return m_strDisplayName; }
		}
		public string CodeName
		{
			get { return m_strCodeName; }
		}
	}
}
