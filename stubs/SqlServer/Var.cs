// Part of the SQL Server stand-in (see Program.cs): a T-SQL variable.
namespace SqlServerStandIn
{
	public class Var
	{
		public string Name, SqlType;
		public object Value = DBNull.Value;
	}
}
