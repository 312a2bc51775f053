// Part of the SQL Server stand-in (see Program.cs): the kinds of T-SQL tokens.
namespace SqlServerStandIn
{
	public enum TokKind { Word, QuotedName, Var, Global, Str, Num, Op, Temp, Binary }
}
