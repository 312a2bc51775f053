namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Driver as listed in the driver lists of the chart screens.
	/// </summary>
	public class VODriverTag
	{
		private int m_iDriverCode;
		private string m_strReference;
		private string m_strForeName;
		private string m_strSurName;

		public int DriverCode
		{
			get { return m_iDriverCode; }
			set { m_iDriverCode = value; }
		}

		public string Reference
		{
			get { return m_strReference; }
			set { m_strReference = value; }
		}

		public string ForeName
		{
			get { return m_strForeName; }
			set { m_strForeName = value; }
		}

		public string SurName
		{
			get { return m_strSurName; }
			set { m_strSurName = value; }
		}
	}
}
