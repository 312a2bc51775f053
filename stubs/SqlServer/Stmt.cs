// Part of the SQL Server stand-in (see Program.cs): a T-SQL statement or control-flow node.
namespace SqlServerStandIn
{
	public class Stmt
	{
		public string Kind;          // SIMPLE, BLOCK, IF, WHILE, TRY
		public List<Token> Tokens;   // SIMPLE: the statement; IF/WHILE: the condition
		public List<Stmt> Body = new List<Stmt>();
		public Stmt Else;            // IF: else branch; TRY: catch block
	}
}
