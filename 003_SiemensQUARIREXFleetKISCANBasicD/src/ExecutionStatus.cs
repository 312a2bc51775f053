namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Return codes of DBImportWizard.GetChartConflictDetails.
	/// </summary>
	public enum ExecutionStatus
	{
		NO_ERROR = 0,
		DB_FATAL_ERROR = -1
	}
}
