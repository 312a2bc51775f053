// Part of the SQL Server stand-in (see Program.cs): an argument of a procedure call.
namespace SqlServerStandIn
{
	public class ProcArg { public string Name; public object Value; public bool Output; public Var Target; public object Result; public TdsType Type; }
}
