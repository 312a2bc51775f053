namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Activity types (KF_ACT_TYPE) of KT_CHART_ACTIVITY that the queries name; 5 marks the closing entry of a chart.
	/// </summary>
	public enum ActivityType
	{
		LAST_ACTIVITY = 5
	}
}
