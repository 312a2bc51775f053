namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Return codes of the chart conflict actions; the conflict screen shows -202 as a change by another user.
	/// </summary>
	public enum ReturnValue
	{
		ExecutedSuccessfully = 0,
		ErrorInProcessing = -1,
		OfflineWithOtherUsers = -202
	}
}
