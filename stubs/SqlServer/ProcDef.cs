// Part of the SQL Server stand-in (see Program.cs): the parameters and body of a stored procedure kept as T-SQL text.
namespace SqlServerStandIn
{
	public class ProcDef
	{
		public string Name;
		public List<ProcParam> Params = new List<ProcParam>();
		public List<Stmt> Body;

		// Parses "CREATE|ALTER PROC[EDURE] name [(] params [)] [WITH ...] AS body".
		public static ProcDef Parse(string text)
		{
			var t = Lexer.Tokenize(text);
			var d = new ProcDef();
			int i = 0;
			while (i < t.Count && !(t[i].Is("PROC") || t[i].Is("PROCEDURE") || t[i].Is("FUNCTION"))) i++;
			i++;
			d.Name = t[i].Text;
			i++;
			while (i + 1 < t.Count && t[i].IsOp(".")) { d.Name = t[i + 1].Text; i += 2; }
			if (i < t.Count && t[i].Is(";")) i++;
			bool paren = i < t.Count && t[i].IsOp("(");
			int end;
			if (paren) { end = Translator.MatchParen(t, i); i++; }
			else { end = i; int depth = 0; while (end < t.Count && !(depth == 0 && (t[end].Is("AS") || t[end].Is("WITH") || t[end].Is("RETURNS")))) { if (t[end].IsOp("(")) depth++; else if (t[end].IsOp(")")) depth--; end++; } }
			foreach (var (s, e) in Translator.SplitArgs(t, i, end))
			{
				// A parameter that does not start with @ is dropped silently here, while SQL
				// Server rejects such a parameter list.
				if (t[s].Kind != TokKind.Var) continue;
				var p = new ProcParam { Name = t[s].Text };
				int k = s + 1;
				if (t[k].Is("AS")) k++;
				Translator.ReadType(t, ref k, out p.SqlType);
				while (k < e)
				{
					if (t[k].IsOp("="))
					{
						int ds = k + 1, de = ds;
						while (de < e && !(t[de].Is("OUTPUT") || t[de].Is("OUT") || t[de].Is("READONLY"))) de++;
						p.Default = t.GetRange(ds, de - ds);
						k = de;
						continue;
					}
					if (t[k].Is("OUTPUT") || t[k].Is("OUT")) p.Output = true;
					k++;
				}
				d.Params.Add(p);
			}
			i = paren ? end + 1 : end;
			// skip RETURNS ... / WITH options up to AS
			int depth2 = 0;
			while (i < t.Count && !(depth2 == 0 && t[i].Is("AS"))) { if (t[i].IsOp("(")) depth2++; else if (t[i].IsOp(")")) depth2--; i++; }
			i++;
			d.Body = Parser.Parse(t.GetRange(Math.Min(i, t.Count), Math.Max(0, t.Count - i)));
			return d;
		}
	}
}
