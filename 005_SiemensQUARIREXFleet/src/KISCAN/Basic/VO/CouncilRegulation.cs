namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Council regulation of the infringement settings. Each value is the code stored in
	/// KT_PARAM_SETTINGS (CouncilRegulation) and read back by the settings page and the reports:
	/// 0 Regulation 3820/85, 1 Regulation 561/2006 without directive, 2 Regulation 561/2006 with
	/// Directive 2009/5, 3 AETR accord.
	/// </summary>
	public enum CouncilRegulation
	{
		EC561_2006_EC2135_98 = 0,
		CE3820_85 = 1,
		CE2135_98 = 2,
		EC561_2006 = 3
	}
}
