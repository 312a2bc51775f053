namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Connection keys, table names and log texts used by the data layer.
	/// </summary>
	public class ApplicationConstants
	{
		public const string SQLCONNSTR_COMPANYDB = "CompanyDBSQL";
		public const string SQLFLAG = "SQLFlag";

		// Default names SqlDataAdapter gives the result sets of a batch, and the names they are mapped to.
		public const string TABLE = "Table";
		public const string TABLE1 = "Table1";
		public const string TABLE2 = "Table2";
		public const string OFFENDING_CHART_DRIVER_VEHICLE_TABLENAME = "KT_OFFENDCHART_DRIVER_VEHICLE";
		public const string OFFENDING_CHART_CENTER_TABLENAME = "KT_OFFENDCHART_CENTER";
		public const string OFFENDING_CHART_ACTIVITY_TABLENAME = "KT_OFFENDCHART_ACTIVITY";

		// SQL Server error number of a primary key violation.
		public const int DUPLICATE_PRIMARY_KEY_VIOLATION_ERROR = 2627;

		public const string QUERY = "Query = ";
		public const string SAVE_NEW_DRIVER = "SaveNewDriver";
		public const string DBIMPORTWIZARD_CLASSNAME = "DBImportWizard";
	}
}
