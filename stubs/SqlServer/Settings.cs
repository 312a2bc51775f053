// Part of the SQL Server stand-in (see Program.cs): the stand-in's port, PostgreSQL connection and login.
namespace SqlServerStandIn
{
	public class Settings
	{
		public int Port;
		public string PgConnection, User = "TISOffice", Password = "tisadmin";
		public bool Trace;
	}
}
