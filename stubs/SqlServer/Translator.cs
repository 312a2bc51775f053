// Part of the SQL Server stand-in (see Program.cs): rewrites T-SQL expressions and statements into PostgreSQL.
using System.Text;

namespace SqlServerStandIn
{
	public class Translator
	{
		static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"all", "analyse", "analyze", "and", "any", "array", "as", "asc", "asymmetric", "both", "case", "cast", "check", "collate",
			"column", "constraint", "create", "current_catalog", "current_date", "current_role", "current_time", "current_timestamp",
			"current_user", "default", "deferrable", "desc", "distinct", "do", "else", "end", "except", "false", "fetch", "for",
			"foreign", "from", "grant", "group", "having", "in", "initially", "intersect", "into", "lateral", "leading", "limit",
			"localtime", "localtimestamp", "not", "null", "offset", "on", "only", "or", "order", "placing", "primary", "references",
			"returning", "select", "session_user", "some", "symmetric", "table", "then", "to", "trailing", "true", "union", "unique",
			"user", "using", "variadic", "when", "where", "window", "with", "authorization", "binary", "collation", "concurrently",
			"cross", "freeze", "full", "ilike", "inner", "is", "isnull", "join", "left", "like", "natural", "notnull", "outer",
			"overlaps", "right", "similar", "tablesample", "verbose", "between", "position", "value", "values", "name", "type" };
		// Words that PostgreSQL reserves but T-SQL code may use as bare names.
		static readonly HashSet<string> PgOnlyReserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"limit", "offset", "analyse", "analyze", "array", "asymmetric", "both", "do", "lateral", "leading", "localtime",
			"placing", "returning", "symmetric", "trailing", "variadic", "window", "only", "current_catalog", "current_role",
			"isnull", "notnull", "ilike", "similar", "verbose", "freeze", "concurrently", "overlaps", "tablesample", "collation" };
		static readonly HashSet<string> TableHints = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"NOLOCK", "READPAST", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "TABLOCK", "TABLOCKX", "PAGLOCK", "READUNCOMMITTED",
			"READCOMMITTED", "REPEATABLEREAD", "SERIALIZABLE", "XLOCK", "NOWAIT", "INDEX" };
		static readonly HashSet<string> DateParts = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"year", "yy", "yyyy", "quarter", "qq", "q", "month", "mm", "m", "dayofyear", "dy", "y", "day", "dd", "d", "week", "wk",
			"ww", "weekday", "dw", "w", "hour", "hh", "minute", "mi", "n", "second", "ss", "s", "millisecond", "ms" };

		// Callbacks supplied by the engine.
		public Func<string, bool> IsVariable = v => true;
		public List<string> ParamVars = new List<string>();
		public Dictionary<string, string> Names = new Dictionary<string, string>();
		public string Catalog;   // current schema (for 3-part names in the same catalog)

		string m_firstWord;

		public string Translate(List<Token> toks) => Translate(toks, 0, toks.Count);

		public string Translate(List<Token> toks, int start, int end)
		{
			m_firstWord = toks.Count > start ? toks[start].Upper : "";
			if (toks.Skip(start).Take(end - start).Any(x => x.Is("XML")))
			{
				toks = RewriteForXmlPath(toks.GetRange(start, end - start));
				start = 0; end = toks.Count;
			}
			// INSERT t ... / DELETE t WHERE ... : T-SQL leaves out INTO and FROM
			if ((m_firstWord == "INSERT" || m_firstWord == "DELETE") && end - start > 1 && (toks[start + 1].IsName && !toks[start + 1].Is("INTO") && !toks[start + 1].Is("FROM")))
			{
				var part = toks.GetRange(start, end - start);
				part.Insert(1, new Token(TokKind.Word, m_firstWord == "INSERT" ? "INTO" : "FROM"));
				toks = part; start = 0; end = part.Count;
			}
			if (m_firstWord == "UPDATE")
			{
				toks = RewriteUpdateSet(toks.GetRange(start, end - start));
				start = 0; end = toks.Count;
			}
			if (m_firstWord == "SELECT" || m_firstWord == "(")
			{
				toks = RewriteSetOrderBy(toks.GetRange(start, end - start));
				start = 0; end = toks.Count;
			}
			if (toks.Skip(start).Take(end - start).Any(x => x.IsOp("=")) && toks.Skip(start).Take(end - start).Any(x => x.Is("SELECT")))
			{
				var part = RewriteAliases(toks.GetRange(start, end - start));
				return Emit(part, 0, part.Count);
			}
			return Emit(toks, start, end);
		}

		static readonly HashSet<string> ListEnd = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"FROM", "INTO", "WHERE", "GROUP", "ORDER", "UNION", "HAVING", "EXCEPT", "INTERSECT", "FOR", "OPTION" };

		// "UPDATE t SET t.col = ..." : PostgreSQL takes the column name alone on the left of SET.
		static List<Token> RewriteUpdateSet(List<Token> t)
		{
			int set = -1, depth = 0;
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i].IsOp("(")) depth++;
				else if (t[i].IsOp(")")) depth--;
				else if (depth == 0 && t[i].Is("SET")) { set = i; break; }
			}
			if (set < 0) return t;
			var res = t.GetRange(0, set + 1);
			int k = set + 1;
			bool itemStart = true;
			depth = 0;
			while (k < t.Count)
			{
				var tk = t[k];
				if (depth == 0 && (tk.Is("WHERE") || tk.Is("FROM") || tk.Is("OUTPUT"))) { res.AddRange(t.GetRange(k, t.Count - k)); break; }
				if (itemStart && tk.IsName)
				{
					int j = k;
					while (j + 2 < t.Count && t[j + 1].IsOp(".") && t[j + 2].IsName) j += 2;
					res.Add(t[j]);
					k = j + 1;
					itemStart = false;
					continue;
				}
				itemStart = false;
				if (tk.IsOp("(")) depth++;
				else if (tk.IsOp(")")) depth--;
				else if (depth == 0 && tk.IsOp(",")) itemStart = true;
				res.Add(tk);
				k++;
			}
			return res;
		}

		// "(SELECT [TOP n] expr FROM ... ORDER BY ... FOR XML PATH(''))" joins the rows' text (XML-escaped) in order:
		// "(SELECT string_agg(escaped v, '') FROM (SELECT [TOP n] expr AS v FROM ... ORDER BY ...) tsql_xml)".
		static List<Token> RewriteForXmlPath(List<Token> t)
		{
			for (int i = 0; i + 5 < t.Count; i++)
			{
				// Only FOR XML PATH('') with an empty element name is rewritten; other FOR XML
				// forms are passed on untouched.
				if (!(t[i].Is("FOR") && t[i + 1].Is("XML") && t[i + 2].Is("PATH") && t[i + 3].IsOp("(") && t[i + 4].Kind == TokKind.Str && t[i + 4].Text == "" && t[i + 5].IsOp(")"))) continue;
				int p = i - 1, depth = 0;
				for (; p >= 0; p--)
				{
					if (t[p].IsOp(")")) depth++;
					else if (t[p].IsOp("(")) { if (depth == 0) break; depth--; }
				}
				if (p < 0 || p + 1 >= t.Count || !t[p + 1].Is("SELECT")) continue;
				int s = p + 2;
				while (s < i && (t[s].Is("DISTINCT") || t[s].Is("ALL"))) s++;
				if (s < i && t[s].Is("TOP")) { s++; s = t[s].IsOp("(") ? MatchParen(t, s) + 1 : s + 1; }
				int e = s;
				for (depth = 0; e < i; e++)
				{
					if (t[e].IsOp("(")) depth++;
					else if (t[e].IsOp(")")) depth--;
					else if (depth == 0 && t[e].Kind == TokKind.Word && ListEnd.Contains(t[e].Text)) break;
				}
				var res = t.GetRange(0, p + 1);
				res.AddRange(Lexer.Tokenize("SELECT string_agg(replace(replace(replace(tsql_xml.v, '&', '&amp;'), '<', '&lt;'), '>', '&gt;'), '') FROM ("));
				res.AddRange(t.GetRange(p + 1, e - p - 1));
				res.AddRange(Lexer.Tokenize("AS v"));
				res.AddRange(t.GetRange(e, i - e));
				res.AddRange(Lexer.Tokenize(") tsql_xml"));
				int after = res.Count;
				res.AddRange(t.GetRange(i + 6, t.Count - i - 6));
				t = res;
				i = after - 1;
			}
			return t;
		}

		// The ORDER BY of a UNION names the result's columns: T-SQL takes "alias.column" there, PostgreSQL the column alone.
		static List<Token> RewriteSetOrderBy(List<Token> t)
		{
			int depth = 0, lastSet = -1, order = -1;
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i].IsOp("(")) depth++;
				else if (t[i].IsOp(")")) depth--;
				else if (depth == 0 && (t[i].Is("UNION") || t[i].Is("EXCEPT") || t[i].Is("INTERSECT"))) { lastSet = i; order = -1; }
				else if (depth == 0 && lastSet >= 0 && t[i].Is("ORDER") && i + 1 < t.Count && t[i + 1].Is("BY")) order = i;
			}
			if (order < 0) return t;
			var res = t.GetRange(0, order);
			for (int i = order; i < t.Count; i++)
			{
				if (t[i].IsName && i + 2 < t.Count && t[i + 1].IsOp(".") && t[i + 2].IsName) { i++; continue; }
				res.Add(t[i]);
			}
			return res;
		}

		// T-SQL "SELECT Alias = expr" becomes "SELECT expr AS Alias".
		static List<Token> RewriteAliases(List<Token> t)
		{
			var res = new List<Token>(t.Count);
			int i = 0;
			while (i < t.Count)
			{
				if (!t[i].Is("SELECT")) { res.Add(t[i++]); continue; }
				res.Add(t[i++]);
				while (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) res.Add(t[i++]);
				if (i < t.Count && t[i].Is("TOP"))
				{
					res.Add(t[i++]);
					if (i < t.Count && t[i].IsOp("(")) { int c = MatchParen(t, i); res.AddRange(t.GetRange(i, c - i + 1)); i = c + 1; }
					else if (i < t.Count) res.Add(t[i++]);
					while (i < t.Count && (t[i].Is("PERCENT") || t[i].Is("WITH") || t[i].Is("TIES"))) res.Add(t[i++]);
				}
				int depth = 0, end = i;
				for (; end < t.Count; end++)
				{
					if (t[end].IsOp("(")) depth++;
					else if (t[end].IsOp(")")) { if (depth == 0) break; depth--; }
					else if (depth == 0 && t[end].Kind == TokKind.Word && ListEnd.Contains(t[end].Text)) break;
				}
				bool first = true;
				foreach (var (s, e) in SplitArgs(t, i, end))
				{
					if (!first) res.Add(new Token(TokKind.Op, ","));
					first = false;
					if (e - s >= 3 && (t[s].Kind == TokKind.QuotedName || t[s].Kind == TokKind.Str || t[s].Kind == TokKind.Word && !Keywords.Contains(t[s].Text)) && t[s + 1].IsOp("="))
					{
						// the expression itself may hold a nested SELECT with aliases
						res.AddRange(RewriteAliases(t.GetRange(s + 2, e - s - 2)));
						res.Add(new Token(TokKind.Word, "AS"));
						res.Add(t[s].Kind == TokKind.Str ? new Token(TokKind.QuotedName, t[s].Text) : t[s]);
					}
					else res.AddRange(RewriteAliases(t.GetRange(s, e - s)));
				}
				i = end;
			}
			return res;
		}

		public static int MatchParen(List<Token> t, int open)
		{
			int depth = 0;
			for (int i = open; i < t.Count; i++)
			{
				if (t[i].IsOp("(")) depth++;
				else if (t[i].IsOp(")")) { depth--; if (depth == 0) return i; }
			}
			return t.Count - 1;
		}

		public static List<(int, int)> SplitArgs(List<Token> t, int start, int end)
		{
			var res = new List<(int, int)>();
			int depth = 0, s = start;
			for (int i = start; i < end; i++)
			{
				if (t[i].IsOp("(")) depth++;
				else if (t[i].IsOp(")")) depth--;
				else if (depth == 0 && t[i].IsOp(",")) { res.Add((s, i)); s = i + 1; }
			}
			if (end > s) res.Add((s, end));
			return res;
		}

		public static string Quote(string s) => "'" + s.Replace("'", "''") + "'";

		public string Ident(string name, bool bracketed = false)
		{
			if (name.StartsWith("#")) name = "tmp_" + name.TrimStart('#');
			string low = name.ToLowerInvariant();
			if (!Names.ContainsKey(low)) Names[low] = name;
			bool simple = low.Length > 0 && (char.IsLetter(low[0]) || low[0] == '_');
			foreach (char c in low) if (!(char.IsLetterOrDigit(c) || c == '_' || c == '$')) simple = false;
			if (!simple || (bracketed ? Reserved.Contains(low) : PgOnlyReserved.Contains(low))) return "\"" + low.Replace("\"", "\"\"") + "\"";
			return low;
		}

		// Maps a SQL Server type (name and its arguments) to a PostgreSQL type.
		public static string MapType(string name, string args)
		{
			switch (name.ToLowerInvariant())
			{
				case "int": case "integer": return "integer";
				case "bigint": return "bigint";
				// tinyint maps to smallint, so negative values and values over 255 are accepted,
				// which SQL Server rejects for tinyint.
				case "smallint": case "tinyint": return "smallint";
				case "bit": return "boolean";
				case "decimal": case "numeric": case "dec": return args == null ? "numeric(18,0)" : "numeric(" + args + ")";
				case "money": return "numeric(19,4)";
				case "smallmoney": return "numeric(10,4)";
				// float maps to double precision even when it has an argument, while SQL Server
				// makes float(1) to float(24) a 4-byte real.
				case "float": case "double": return "double precision";
				case "real": return "real";
				// datetime, datetime2 and date all map to timestamp(2), so a date keeps a time
				// part and fractions are rounded to hundredths. SQL Server instead has
				// 1/300-second datetime, 100-nanosecond datetime2 and a date with no time.
				case "datetime": case "datetime2": case "date": return "timestamp(2)";
				case "smalldatetime": return "timestamp(0)";
				case "time": return "time";
				// timestamptz keeps the instant but not the offset, unlike SQL Server's
				// datetimeoffset, which stores the offset with the value.
				case "datetimeoffset": return "timestamptz";
				case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": case "sysname": case "xml":
				case "character":
					// All character types map to citext. Declared lengths are therefore not
					// enforced and char values are not padded, as SQL Server would do.
					return "citext";
				// timestamp and rowversion become plain bytea columns, and nothing fills them in
				// or bumps them when a row changes, as SQL Server does.
				case "binary": case "varbinary": case "image": case "timestamp": case "rowversion": return "bytea";
				case "uniqueidentifier": return "uuid";
				// sql_variant becomes text, which loses the base type that SQL Server keeps with
				// each value.
				case "sql_variant": return "text";
			}
			return null;
		}

		// Reads "type [(args)]" at t[i]; returns the PostgreSQL type and moves i past it.
		public static string ReadType(List<Token> t, ref int i, out string sqlType)
		{
			string name = t[i].Text;
			int j = i + 1;
			if (t[i].Is("double") && j < t.Count && t[j].Is("precision")) j++;
			if ((t[i].Is("character") || t[i].Is("char")) && j < t.Count && t[j].Is("varying")) { name = "varchar"; j++; }
			string args = null;
			if (j < t.Count && t[j].IsOp("("))
			{
				int close = MatchParen(t, j);
				var sb = new StringBuilder();
				for (int k = j + 1; k < close; k++) sb.Append(t[k].Text);
				args = sb.ToString();
				j = close + 1;
			}
			sqlType = name.ToLowerInvariant() + (args != null ? "(" + args.ToLowerInvariant() + ")" : "");
			string pg = MapType(name, args);
			if (pg == null) return null;
			if (pg == "numeric(" + args + ")" && args != null && !args.Contains(",")) pg = "numeric(" + args + ",0)";
			i = j;
			return pg;
		}

		string Emit(List<Token> t, int start, int end)
		{
			var sb = new StringBuilder();
			var limits = new Stack<(int closeIdx, string limit)>();
			string pendingLimit = null; int pendingClose = -1;
			var depthLimits = new List<(int, string)>();
			for (int i = start; i < end; i++)
			{
				var tk = t[i];
				// LIMIT for TOP inside a parenthesised subquery goes before its closing paren.
				if (tk.IsOp(")"))
				{
					for (int k = depthLimits.Count - 1; k >= 0; k--)
						if (depthLimits[k].Item1 == i) { sb.Append(" LIMIT ").Append(depthLimits[k].Item2); depthLimits.RemoveAt(k); }
				}
				switch (tk.Kind)
				{
					case TokKind.Str:
						// "expr AS 'alias'": a quoted alias
						if (i > start && t[i - 1].Is("AS")) sb.Append(' ').Append(Ident(tk.Text, true));
						// a blank literal beside a comparison, in an IN or VALUES list: a string, so that an int column reads it as 0
						else if (tk.Text.Trim() == "" && IsBlankCompared(t, i)) sb.Append(' ').Append(Quote(tk.Text)).Append("::citext");
						else sb.Append(' ').Append(Quote(tk.Text));
						break;
					case TokKind.Num:
						sb.Append(' ').Append(tk.Text);
						break;
					case TokKind.Binary:
						sb.Append(" '\\x").Append(tk.Text).Append("'::bytea");
						break;
					case TokKind.Var:
						sb.Append(' ').Append(Param(tk.Text));
						break;
					case TokKind.Global:
						sb.Append(' ').Append(GlobalVar(tk.Text));
						break;
					case TokKind.Temp:
					case TokKind.QuotedName:
						i = EmitName(t, i, end, sb) - 1;
						break;
					case TokKind.Op:
						if (tk.Text == "+" && IsUnaryPosition(t, i, start)) { }   // unary plus: no-op (on a string too)
						else if (tk.Text == "!<") sb.Append(" >=");
						else if (tk.Text == "!>") sb.Append(" <=");
						else if (tk.Text == "(" && i + 2 < end && t[i + 1].Kind == TokKind.Word && TableHints.Contains(t[i + 1].Text) && i > start && (t[i - 1].IsName || t[i - 1].Is("WITH")))
						{
							i = MatchParen(t, i);
						}
						else sb.Append(' ').Append(tk.Text);
						break;
					default:
						i = EmitWord(t, i, end, sb, depthLimits, ref pendingLimit) - 1;
						break;
				}
			}
			if (pendingLimit != null) sb.Append(" LIMIT ").Append(pendingLimit);
			return sb.ToString();
		}

		static readonly HashSet<string> BeforeOperand = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"SELECT", "THEN", "ELSE", "WHEN", "AND", "OR", "NOT", "RETURN", "IN", "LIKE", "BY", "ON", "WHERE", "SET", "VALUES", "DISTINCT", "CASE", "HAVING" };

		static readonly HashSet<string> Comparisons = new HashSet<string> { "=", "<>", "!=", "<", ">", "<=", ">=" };

		static bool IsBlankCompared(List<Token> t, int i)
		{
			const int start = 0; int end = t.Count;   // the whole statement: an IN or VALUES list is emitted on its own
			if (i > start && t[i - 1].Kind == TokKind.Op && Comparisons.Contains(t[i - 1].Text)) return true;
			if (i + 1 < end && t[i + 1].Kind == TokKind.Op && Comparisons.Contains(t[i + 1].Text)) return true;
			if (!(i > start && (t[i - 1].IsOp("(") || t[i - 1].IsOp(",")))) return false;
			int depth = 0, k = i - 1;
			for (; k >= start; k--)
			{
				if (t[k].IsOp(")")) depth++;
				else if (t[k].IsOp("(")) { if (depth == 0) break; depth--; }
			}
			return k > start && (t[k - 1].Is("IN") || t[k - 1].Is("VALUES") || t[k - 1].IsOp(",") && k - 2 >= start && t[k - 2].IsOp(")") && IsValuesRow(t, k - 2, start));
		}

		// ") , (" inside "VALUES (...), (...)"
		static bool IsValuesRow(List<Token> t, int close, int start)
		{
			int depth = 0;
			for (int k = close; k >= start; k--)
			{
				if (t[k].IsOp(")")) depth++;
				else if (t[k].IsOp("(")) { depth--; if (depth == 0) return k > start && (t[k - 1].Is("VALUES") || t[k - 1].IsOp(",") && k - 2 >= start && t[k - 2].IsOp(")") && IsValuesRow(t, k - 2, start)); }
			}
			return false;
		}

		static bool IsUnaryPosition(List<Token> t, int i, int start)
		{
			if (i == start) return true;
			var prev = t[i - 1];
			if (prev.Kind == TokKind.Op) return prev.Text != ")" && prev.Text != "*" || prev.Text == "*" && i - 2 >= start && !t[i - 2].IsOp(".") && !t[i - 2].Is("SELECT");
			return prev.Kind == TokKind.Word && BeforeOperand.Contains(prev.Text);
		}

		int EmitName(List<Token> t, int i, int end, StringBuilder sb)
		{
			// multi-part names: [server.]db.schema.object, schema.object, alias.column
			var parts = new List<string>();
			var bracketed = new HashSet<int>();
			int j = i;
			while (true)
			{
				if (j < end && (t[j].IsName)) { if (t[j].Kind == TokKind.QuotedName || parts.Count > 0) bracketed.Add(parts.Count); parts.Add(t[j].Text); j++; }
				else parts.Add("");
				if (j < end && t[j].IsOp(".")) { j++; continue; }
				break;
			}
			int dbo = -1;
			for (int k = 0; k < parts.Count - 1; k++)
				if (parts[k] == "" || parts[k].Equals("dbo", StringComparison.OrdinalIgnoreCase)) { dbo = k; break; }
			if (dbo >= 0)
			{
				var kept = new List<string>();
				if (dbo > 0 && !parts[dbo - 1].Equals("master", StringComparison.OrdinalIgnoreCase)) kept.Add(parts[dbo - 1]);
				kept.AddRange(parts.Skip(dbo + 1));
				parts = kept;
				bracketed.Clear();
				for (int k = 1; k < parts.Count; k++) bracketed.Add(k);
			}
			if (parts.Count >= 2 && (parts[0].Equals("sys", StringComparison.OrdinalIgnoreCase) || parts[0].Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)))
			{
				string prefix = parts[0].Equals("sys", StringComparison.OrdinalIgnoreCase) ? "sys_" : "is_";
				parts.RemoveAt(0);
				parts[0] = prefix + parts[0];
			}
			sb.Append(' ');
			for (int k = 0; k < parts.Count; k++)
			{
				if (k > 0) sb.Append('.');
				sb.Append(parts[k] == "*" || parts[k] == "" ? parts[k] : Ident(parts[k], bracketed.Contains(k) || k > 0));
			}
			// "alias.*" : the star is an operator token
			if (j < end && j > 0 && t[j - 1].IsOp(".") && t[j].IsOp("*")) { sb.Append('*'); j++; }
			return j;
		}

		public Dictionary<string, string> VarNames;
		public HashSet<string> TableVars;   // DECLARE @t TABLE: temporary tables

		string Param(string name)
		{
			if (VarNames != null && VarNames.TryGetValue(name, out var mapped)) return mapped;
			if (TableVars != null && TableVars.Contains(name)) return Ident("#" + name.TrimStart('@'));
			int idx = ParamVars.FindIndex(v => v.Equals(name, StringComparison.OrdinalIgnoreCase));
			if (idx < 0) { ParamVars.Add(name); idx = ParamVars.Count - 1; }
			return "$" + (idx + 1);
		}

		string GlobalVar(string g)
		{
			switch (g.ToUpperInvariant())
			{
				case "@@IDENTITY": return "scope_identity()";
				// @@VERSION and @@SERVERNAME give fixed strings here rather than the server's real
				// version text and name.
				case "@@VERSION": return "'Microsoft SQL Server stand-in on PostgreSQL'";
				case "@@SPID": return "pg_backend_pid()";
				case "@@SERVERNAME": return "'localhost'";
				// @@DATEFIRST always yields 7 here, while SQL Server reports the session's current
				// SET DATEFIRST value.
				case "@@DATEFIRST": return "7";
				case "@@LANGUAGE": return "'us_english'";
			}
			return Param(g);
		}

		List<string> Args(List<Token> t, int open, int close)
		{
			var res = new List<string>();
			foreach (var (s, e) in SplitArgs(t, open + 1, close)) res.Add(Emit(t, s, e));
			return res;
		}

		int EmitWord(List<Token> t, int i, int end, StringBuilder sb, List<(int, string)> depthLimits, ref string pendingLimit)
		{
			var tk = t[i];
			string u = tk.Upper;
			bool call = i + 1 < end && t[i + 1].IsOp("(");
			bool dotted = i + 1 < end && t[i + 1].IsOp(".") || i > 0 && t[i - 1].IsOp(".");
			if (dotted) return EmitName(t, i, end, sb);
			// Table hints such as NOLOCK or UPDLOCK are dropped with their parentheses, so they
			// have none of the locking effect they have in SQL Server.
			if (u == "WITH" && call && i + 2 < end && TableHints.Contains(t[i + 2].Text)) return MatchParen(t, i + 1) + 1;
			// A COLLATE clause is dropped together with its collation name, so the named collation
			// is not applied as it would be in SQL Server.
			if (u == "COLLATE" && i + 1 < end) return i + 2;
			if (call)
			{
				int open = i + 1, close = MatchParen(t, open);
				if (close >= end) close = end - 1;
				string f = FunctionCall(u, t, open, close);
				if (f != null) { sb.Append(' ').Append(f); return close + 1; }
				sb.Append(' ').Append(IsKeywordBeforeParen(u) ? tk.Text : Ident(tk.Text)).Append(" (").Append(Emit(t, open + 1, close)).Append(" )");
				return close + 1;
			}
			switch (u)
			{
				case "TOP":
					{
						int j = i + 1;
						string n;
						if (j < end && t[j].IsOp("(")) { int c = MatchParen(t, j); n = Emit(t, j + 1, c); j = c + 1; }
						else { n = t[j].Text; j++; }
						bool percent = false;
						if (j < end && t[j].Is("PERCENT")) { percent = true; j++; }
						// WITH TIES is skipped, so the LIMIT cuts at exactly n rows. SQL Server
						// also returns the rows tied with the last one on the ORDER BY.
						if (j + 1 < end && t[j].Is("WITH") && t[j + 1].Is("TIES")) j += 2;
						// TOP ... PERCENT is dropped entirely, so every row is returned instead of
						// the given share of them as in SQL Server.
						if (percent) return j;
						// the SELECT's scope: up to the paren closing the enclosing level, else the statement's end
						int depth = 0, k;
						for (k = j; k < end; k++)
						{
							if (t[k].IsOp("(")) depth++;
							else if (t[k].IsOp(")")) { if (depth == 0) break; depth--; }
						}
						if (k < end) depthLimits.Add((k, n));
						else pendingLimit = n;
						return j;
					}
				case "LIKE":
					sb.Append(" ILIKE");
					// a literal pattern: T-SQL's [_] [%] [[] and a plain backslash, in PostgreSQL's escaping
					if (i + 1 < end && t[i + 1].Kind == TokKind.Str && !(i + 2 < end && t[i + 2].Is("ESCAPE")))
					{
						string pat = t[i + 1].Text.Replace("\\", "\\\\").Replace("[_]", "\\_").Replace("[%]", "\\%").Replace("[[]", "[");
						sb.Append(' ').Append(Quote(pat));
						return i + 2;
					}
					return i + 1;
				case "CURRENT_TIMESTAMP":
					sb.Append(" localtimestamp");
					return i + 1;
				case "INTO":
					sb.Append(" INTO");
					if (m_firstWord == "SELECT" && i + 1 < end && t[i + 1].Kind == TokKind.Temp) sb.Append(" TEMP");
					return i + 1;
				case "WITH":
					if (i + 1 < end && t[i + 1].IsOp("(") && i + 2 < end && TableHints.Contains(t[i + 2].Text)) return MatchParen(t, i + 1) + 1;
					break;
			}
			if (PgOnlyReserved.Contains(tk.Text)) { sb.Append(' ').Append('"').Append(tk.Text.ToLowerInvariant()).Append('"'); return i + 1; }
			if (IsSqlKeyword(u)) { sb.Append(' ').Append(tk.Text); return i + 1; }
			sb.Append(' ').Append(Ident(tk.Text));
			return i + 1;
		}

		static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "IN", "IS", "NULL", "AS", "ON", "JOIN", "INNER", "LEFT", "RIGHT", "FULL",
			"OUTER", "CROSS", "GROUP", "BY", "ORDER", "HAVING", "UNION", "ALL", "DISTINCT", "INSERT", "INTO", "VALUES", "UPDATE",
			"SET", "DELETE", "CASE", "WHEN", "THEN", "ELSE", "END", "BETWEEN", "EXISTS", "ASC", "DESC", "ANY", "SOME", "EXCEPT",
			"INTERSECT", "CREATE", "TABLE", "VIEW", "INDEX", "DROP", "ALTER", "ADD", "COLUMN", "CONSTRAINT", "PRIMARY", "KEY",
			"FOREIGN", "REFERENCES", "DEFAULT", "CHECK", "UNIQUE", "TRUNCATE", "ESCAPE", "TRUE", "FALSE", "WITH", "CASCADE",
			"OVER", "PARTITION", "ROWS", "RANGE", "USING", "NO", "ACTION", "IF", "TEMP", "ILIKE", "FOR", "SCHEMA", "OUTPUT" };

		static bool IsSqlKeyword(string u) => Keywords.Contains(u);

		public static bool IsKeyword(string w) => Keywords.Contains(w) || Reserved.Contains(w);

		static bool IsKeywordBeforeParen(string u) => u == "IN" || u == "EXISTS" || u == "VALUES" || u == "AS" || u == "AND" || u == "OR" || u == "NOT"
			|| u == "ON" || u == "THEN" || u == "ELSE" || u == "WHEN" || u == "FROM" || u == "JOIN" || u == "SELECT" || u == "WHERE"
			|| u == "ALL" || u == "ANY" || u == "SOME" || u == "OVER" || u == "BY" || u == "KEY" || u == "CHECK" || u == "DEFAULT"
			|| u == "UNIQUE" || u == "REFERENCES" || u == "IS" || u == "BETWEEN" || u == "INTO" || u == "TABLE" || u == "UNION" || u == "CASE"
			|| u == "COUNT" || u == "SUM" || u == "MAX" || u == "MIN" || u == "AVG" || u == "COALESCE" || u == "NULLIF" || u == "EXCEPT"
			|| u == "INTERSECT" || u == "HAVING" || u == "SET" || u == "LIKE" || u == "ILIKE" || u == "OUTPUT" || u == "DISTINCT" || u == "PARTITION";

		string PgTypeFor(List<Token> t, int s, int e, out string sqlType)
		{
			int k = s;
			string pg = ReadType(t, ref k, out sqlType);
			return pg ?? "text";
		}

		string FunctionCall(string u, List<Token> t, int open, int close)
		{
			switch (u)
			{
				case "ISNULL":
					{
						// ISNULL(x, 0) gives x's type (a datetime's 0 is 1900-01-01): a function of the stand-in's, by x's type
						var a = SplitArgs(t, open + 1, close);
						if (a.Count == 2 && (a[1].Item2 - a[1].Item1 == 1 && t[a[1].Item1].Kind == TokKind.Num
							|| a[1].Item2 - a[1].Item1 == 2 && t[a[1].Item1].IsOp("-") && t[a[1].Item1 + 1].Kind == TokKind.Num))
							return "tsql_isnull(" + string.Join(",", Args(t, open, close)) + ")";
						return "COALESCE(" + string.Join(",", Args(t, open, close)) + ")";
					}
				case "CONVERT":
					{
						var a = SplitArgs(t, open + 1, close);
						if (a.Count < 2) return null;
						string pg = PgTypeFor(t, a[0].Item1, a[0].Item2, out string sqlType);
						string expr = Emit(t, a[1].Item1, a[1].Item2);
						string style = a.Count > 2 ? Emit(t, a[2].Item1, a[2].Item2).Trim() : null;
						return ConvertExpr(pg, sqlType, expr, style);
					}
				case "CAST":
					{
						int depth = 0, asAt = -1;
						for (int k = open + 1; k < close; k++)
						{
							if (t[k].IsOp("(")) depth++;
							else if (t[k].IsOp(")")) depth--;
							else if (depth == 0 && t[k].Is("AS")) asAt = k;
						}
						if (asAt < 0) return null;
						string pg = PgTypeFor(t, asAt + 1, close, out string sqlType);
						return ConvertExpr(pg, sqlType, Emit(t, open + 1, asAt), null);
					}
				case "DATEDIFF":
				case "DATEADD":
				case "DATEPART":
				case "DATENAME":
					{
						var a = SplitArgs(t, open + 1, close);
						var rest = new List<string>();
						string part = t[a[0].Item1].Kind == TokKind.Str ? t[a[0].Item1].Text : t[a[0].Item1].Text;
						for (int k = 1; k < a.Count; k++) rest.Add(Emit(t, a[k].Item1, a[k].Item2));
						return u.ToLowerInvariant() + "(" + Quote(part.ToLowerInvariant()) + "," + string.Join(",", rest) + ")";
					}
				case "YEAR": case "MONTH": case "DAY":
					return "datepart(" + Quote(u.ToLowerInvariant()) + "," + string.Join(",", Args(t, open, close)) + ")";
				case "GETDATE": case "SYSDATETIME": return "getdate()";
				case "GETUTCDATE": case "SYSUTCDATETIME": return "(now() at time zone 'utc')::timestamp(3)";
				case "NEWID": return "gen_random_uuid()";
				case "SPACE": return "repeat(' '," + string.Join(",", Args(t, open, close)) + ")";
				case "REPLICATE": return "repeat(" + string.Join(",", Args(t, open, close)) + ")";
				case "DATALENGTH": return "octet_length(" + string.Join(",", Args(t, open, close)) + ")";
				case "CHAR": case "NCHAR": return "chr(" + string.Join(",", Args(t, open, close)) + ")";
				case "UNICODE": return "ascii(" + string.Join(",", Args(t, open, close)) + ")";
				case "CEILING": return "ceiling(" + string.Join(",", Args(t, open, close)) + ")";
				case "LOG": return "ln(" + string.Join(",", Args(t, open, close)) + ")";
				case "USER_NAME": case "SUSER_SNAME": case "SUSER_NAME": case "SYSTEM_USER":
					return close == open + 1 ? "current_setting('tds.login')" : "(" + Emit(t, open + 1, close) + ")";
				case "DB_NAME": return close == open + 1 ? "current_setting('tds.db')" : "(" + Emit(t, open + 1, close) + ")";
				case "SCOPE_IDENTITY": return "scope_identity()";
				case "COUNT":
					if (close + 1 < t.Count && t[close + 1].Is("OVER")) return null;
					return "count(" + Emit(t, open + 1, close) + ")::integer";
				case "COUNT_BIG": return "count(" + Emit(t, open + 1, close) + ")";
				case "ERROR_MESSAGE": return Param("@@ERROR_MESSAGE");
				case "ERROR_NUMBER": return Param("@@ERROR");
				case "SUBSTRING":
					return "substr(" + string.Join(",", Args(t, open, close)) + ")";
			}
			return null;
		}

		static string ConvertExpr(string pg, string sqlType, string expr, string style)
		{
			bool toString = pg == "citext";
			if (toString)
			{
				// conversion to a string: dates by style, others as text
				string len = null;
				int p = sqlType.IndexOf('(');
				if (p > 0) len = sqlType.Substring(p + 1, sqlType.Length - p - 2);
				string s = "tsql_str(" + expr + (style != null ? "," + style : "") + ")";
				if (len != null && len != "max") s = "left(" + s + "," + len + ")";
				return "(" + s + ")::citext";
			}
			if (pg.StartsWith("timestamp") && style != null)
				return "tsql_datetime(" + expr + "," + style + ")";
			if (pg.StartsWith("timestamp"))
				return "tsql_datetime(" + expr + ")";
			if (pg == "integer" || pg == "bigint" || pg == "smallint")
				return "tsql_int(" + expr + ")::" + pg;
			return "CAST(" + expr + " AS " + pg + ")";
		}
	}
}
