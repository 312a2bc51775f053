// Part of the SQL Server stand-in (see Program.cs): a parameter of a stored procedure.
namespace SqlServerStandIn
{
	public class ProcParam { public string Name, SqlType; public List<Token> Default; public bool Output; }
}
