namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// SQL Server error numbers (SqlException.Number) that the data layer tells apart.
	/// </summary>
	public enum SqlErrorConstants
	{
		/// <summary>Invalid object name: the table does not exist (an old database).</summary>
		TABLE_NOT_EXISTS = 208
	}
}
