namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Return values of the driver details' licence and card calls.
	/// </summary>
	public enum DBReturnTypes
	{
		OPERATION_SUCCESS = 0,
		/// <summary>The record was changed by another user since it was read.</summary>
		OPERATION_FAILURE_CONCURRENCY = -201,
		/// <summary>The licence was deleted by another user.</summary>
		LICENCE_UPDATE_FAIURE_CONCURRENCY = -203
	}
}
