namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Return values of the pages' own helper methods; success is 0, as the business layer
	/// returns it.
	/// </summary>
	public enum Errors
	{
		RETVAL_OK = 0,
		SUCCESS = 0,
		FAIL = -1,
		DATA_ERROR = -2
	}
}
