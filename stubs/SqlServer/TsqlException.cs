// Part of the SQL Server stand-in (see Program.cs): an error raised as SQL Server would raise it.
namespace SqlServerStandIn
{
	public class TsqlException : Exception
	{
		public int Number; public byte Severity;
		public TsqlException(int number, string msg, byte severity = 16) : base(msg) { Number = number; Severity = severity; }
	}
}
