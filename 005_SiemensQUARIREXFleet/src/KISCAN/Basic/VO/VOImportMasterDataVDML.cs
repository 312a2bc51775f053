namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Master data export to the web service: the service ID the export is sent for. The
	/// contact page sets and reads the field directly.
	/// </summary>
	public class VOImportMasterDataVDML
	{
		public string m_strServiceId;
	}
}
