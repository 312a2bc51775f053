// Part of the SQL Server stand-in (see Program.cs): one T-SQL token.
namespace SqlServerStandIn
{
	public class Token
	{
		public TokKind Kind;
		public string Text;      // word / name / string value / operator
		public bool National;    // N'...'

		public Token(TokKind kind, string text) { Kind = kind; Text = text; }

		public bool Is(string word) => (Kind == TokKind.Word) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
		public bool IsOp(string op) => Kind == TokKind.Op && Text == op;
		public bool IsName => Kind == TokKind.Word || Kind == TokKind.QuotedName || Kind == TokKind.Temp;
		public string Upper => Text.ToUpperInvariant();
		public override string ToString() => Kind + ":" + Text;
	}
}
