namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Key details entered on the registration page.
	/// </summary>
	public class VOKey
	{
		private string m_strSoftwareNumber;
		private string m_strVersion;

		public string SoftwareNumber
		{
			get { return m_strSoftwareNumber; }
			set { m_strSoftwareNumber = value; }
		}

		public string Version
		{
			get { return m_strVersion; }
			set { m_strVersion = value; }
		}
	}
}
