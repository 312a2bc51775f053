namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Failure codes of the infringement analysis parameter writes in DBReports.
	/// </summary>
	public enum enumReportExceptions
	{
		INF_FAILED = -1,
		INF_INSERT_EXE_SQL_ERROR = -2
	}
}
