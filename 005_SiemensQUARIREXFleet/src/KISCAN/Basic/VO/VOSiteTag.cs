namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Site as listed in the site lists of the chart screens.
	/// </summary>
	public class VOSiteTag
	{
		private int m_iSiteCode;

		public int SiteCode
		{
			get { return m_iSiteCode; }
			set { m_iSiteCode = value; }
		}
	}
}
