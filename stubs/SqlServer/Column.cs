// Part of the SQL Server stand-in (see Program.cs): a result column as TDS describes it.
namespace SqlServerStandIn
{
	public class Column
	{
		public string Name;
		public TdsType Type;
		public bool Nullable = true, Identity, Updatable;
		public int TableNum;          // 1-based index into the browse table list; 0 = expression
		public string BaseColumn;
		public bool IsKey, Hidden;
	}
}
