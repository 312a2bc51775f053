namespace Siemens.QUARIREX.Fleet.KISCAN.Interface.TIS
{
	/// <summary>
	/// Settings of a master data exchange with TIS: the service ID picks the export command file.
	/// </summary>
	public class VOImportMasterDataVDML
	{
		public string m_strServiceId;
	}
}
