namespace Siemens.QUARIREX.Fleet.KISCAN.Interface.TIS
{
	/// <summary>
	/// The operations that BOTISInterface runs against the TIS web service. The contact dialog
	/// builds its result messages from these names ("ContactTIS.<name>Success"/"Failure").
	/// </summary>
	public enum TISOpr
	{
		TisSendMasterData,
		TisSendChartData,
		TisGetMasterData,
		TisCreateSendMasterData,
		TisCreateSendChartData
	}
}
