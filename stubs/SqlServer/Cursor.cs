// Part of the SQL Server stand-in (see Program.cs): a T-SQL cursor, its rows read when opened.
namespace SqlServerStandIn
{
	public class Cursor { public List<Token> Query; public List<object[]> Rows; public int Pos; }
}
