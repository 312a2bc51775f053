// Part of the SQL Server stand-in (see Program.cs): the variables and cursors of a batch or procedure call.
namespace SqlServerStandIn
{
	public class Scope
	{
		public Dictionary<string, Var> Vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
		public Dictionary<string, Cursor> Cursors = new Dictionary<string, Cursor>(StringComparer.OrdinalIgnoreCase);
		public bool InProc;
		public int Depth;
		public object ReturnValue;
	}
}
