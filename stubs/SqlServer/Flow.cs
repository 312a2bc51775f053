// Part of the SQL Server stand-in (see Program.cs): how a T-SQL statement ends (normally, BREAK, CONTINUE, RETURN).
namespace SqlServerStandIn
{
	enum Flow { Normal, Break, Continue, Return }
}
