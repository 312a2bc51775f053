// Part of the SQL Server stand-in (see Program.cs): where PostgreSQL finds no common type for the branches of a
// UNION, CASE or COALESCE ("UNION types integer and citext cannot be matched", at the later branch), or a value for a
// column of another type ("column ... is of type integer but expression is of type citext"), converts that
// branch as SQL Server's type precedence does: a string to the number or datetime beside it, a number beside a string
// to a string, an int beside a datetime to days from 1900-01-01, a bit beside an int to 0/1.
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
	public static class CommonTypes
	{
		static readonly Regex Message = new Regex(@"^\w+ types (.+) and (.+) cannot be matched$");
		// INSERT and UPDATE: the value takes the column's type
		static readonly Regex Assigned = new Regex(@"^column "".+"" is of type (.+) but expression is of type (.+)$");
		static readonly HashSet<string> Numbers = new HashSet<string> { "integer", "bigint", "smallint", "numeric", "double precision", "real" };
		static readonly HashSet<string> Strings = new HashSet<string> { "citext", "text", "character varying", "character", "unknown" };
		static readonly HashSet<string> StopWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"FROM", "AS", "UNION", "EXCEPT", "INTERSECT", "WHERE", "GROUP", "ORDER", "HAVING", "LIMIT", "OFFSET", "INTO", "WHEN", "THEN", "ELSE", "END" };
		static readonly HashSet<string> Leading = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"SELECT", "DISTINCT", "ALL", "THEN", "ELSE", "WHEN", "AND", "OR", "NOT" };
		static readonly HashSet<string> Operators = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"AND", "OR", "NOT", "IS", "NULL", "IN", "LIKE", "ILIKE", "BETWEEN", "COLLATE", "AT", "TIME", "ZONE", "ESCAPE", "SIMILAR", "TO", "DISTINCT", "OVER" };

		// The statement with the branch at position (1-based) converted, or null where it can't tell.
		public static string Fix(string sql, string message, int position)
		{
			var m = Message.Match(message ?? "");
			var asg = Assigned.Match(message ?? "");
			if (!m.Success && !asg.Success || position <= 0 || position > sql.Length) return null;
			if (asg.Success) m = asg;
			string left = Base(m.Groups[1].Value), right = Base(m.Groups[2].Value);
			int start = position - 1, end = ExpressionEnd(sql, start);
			// PostgreSQL points inside parentheses that a cast or an operator may follow: "( x )::citext"
			while (true)
			{
				int b = start - 1, a = end;
				while (b >= 0 && char.IsWhiteSpace(sql[b])) b--;
				while (a < sql.Length && char.IsWhiteSpace(sql[a])) a++;
				if (b < 0 || a >= sql.Length || sql[b] != '(' || sql[a] != ')') break;
				int p = b - 1;
				while (p >= 0 && char.IsWhiteSpace(sql[p])) p--;
				if (p >= 0 && (char.IsLetterOrDigit(sql[p]) || sql[p] == '_'))
				{
					int w = p;
					while (w > 0 && (char.IsLetterOrDigit(sql[w - 1]) || sql[w - 1] == '_')) w--;
					if (!Leading.Contains(sql.Substring(w, p - w + 1))) break;   // a function's argument list
				}
				start = b;
				end = ExpressionEnd(sql, start);
			}
			if (end <= start) return null;
			string expr = sql.Substring(start, end - start);
			// NULLs in the earlier branches of a UNION, read as text by PostgreSQL, take the later branch's type
			if (!asg.Success && left == "text" && !Strings.Contains(right))
			{
				string typed = TypeNulls(sql, position - 1, m.Groups[2].Value);
				if (typed != null) return typed;
			}
			string conv;
			if (Strings.Contains(right) && (Numbers.Contains(left) || left.StartsWith("timestamp")))
				conv = left.StartsWith("timestamp") ? "tsql_datetime((" + expr + ")::text)"
					: left == "integer" || left == "bigint" || left == "smallint" ? "tsql_int((" + expr + ")::text)::" + left
					: "tsql_num((" + expr + ")::text)::" + left;
			else if (Strings.Contains(left) && right != "unknown") conv = "(tsql_str(" + expr + "))::citext";
			else if (left.StartsWith("timestamp") && Numbers.Contains(right)) conv = "(timestamp '1900-01-01' + (" + expr + ") * interval '1 day')";
			else if (Numbers.Contains(left) && right.StartsWith("timestamp")) conv = "tsql_int(" + expr + ")::" + (left == "integer" || left == "bigint" || left == "smallint" ? left : "integer");
			else if (left == "boolean" && Numbers.Contains(right)) conv = "((" + expr + ") <> 0)";
			else if (Numbers.Contains(left) && right == "boolean") conv = "tsql_int(" + expr + ")::integer";
			else return null;
			return sql.Substring(0, start) + " " + conv + " " + sql.Substring(end);
		}

		static readonly Regex NullItem = new Regex(@"^\s*NULL(\s+(AS\s+)?[\w""]+)?\s*$", RegexOptions.IgnoreCase);

		// Gives the bare NULLs of the same column in the branches before the one at pos a type.
		static string TypeNulls(string sql, int pos, string type)
		{
			// the level (parentheses) of pos, and the SELECTs at that level before it
			int depth = 0, level = -1;
			var selects = new List<int>();
			var levelOf = new List<int>();
			for (int i = 0; i < pos; i = Next(sql, i))
			{
				char c = sql[i];
				if (c == '(') depth++;
				else if (c == ')') depth--;
				else if (IsWordAt(sql, i, "SELECT")) { selects.Add(i); levelOf.Add(depth); }
			}
			level = depth;
			var mine = new List<int>();
			for (int k = 0; k < selects.Count; k++)
			{
				// a SELECT at this level after an opening paren at a lower depth starts a new scope
				if (levelOf[k] == level) mine.Add(selects[k]);
				else if (levelOf[k] < level) mine.Clear();
			}
			if (mine.Count < 2) return null;
			int col = Items(sql, mine[mine.Count - 1]).FindIndex(r => r.Item1 <= pos && pos <= r.Item2);
			if (col < 0) return null;
			string res = sql;
			bool changed = false;
			for (int k = mine.Count - 2; k >= 0; k--)
			{
				var items = Items(res, mine[k]);
				if (col >= items.Count) continue;
				var (a, b) = items[col];
				if (!NullItem.IsMatch(res.Substring(a, b - a))) continue;
				int n = res.IndexOf("NULL", a, StringComparison.OrdinalIgnoreCase);
				res = res.Substring(0, n + 4) + "::" + type + res.Substring(n + 4);
				changed = true;
			}
			return changed ? res : null;
		}

		// The select-list items (start, end) of the SELECT at sel.
		static List<(int, int)> Items(string sql, int sel)
		{
			var res = new List<(int, int)>();
			int i = sel + 6, depth = 0, start = i;
			while (i < sql.Length)
			{
				char c = sql[i];
				if (c == '(') depth++;
				else if (c == ')') { if (depth == 0) break; depth--; }
				else if (depth == 0 && c == ',') { res.Add((start, i)); start = i + 1; }
				else if (depth == 0 && (IsWordAt(sql, i, "FROM") || IsWordAt(sql, i, "UNION") || IsWordAt(sql, i, "WHERE") || IsWordAt(sql, i, "INTO"))) break;
				i = Next(sql, i);
			}
			res.Add((start, i));
			return res;
		}

		static bool IsWordAt(string s, int i, string w) => string.Compare(s, i, w, 0, w.Length, StringComparison.OrdinalIgnoreCase) == 0
			&& (i == 0 || !(char.IsLetterOrDigit(s[i - 1]) || s[i - 1] == '_')) && (i + w.Length >= s.Length || !(char.IsLetterOrDigit(s[i + w.Length]) || s[i + w.Length] == '_'));

		// The index after the character at i, or after the whole quoted literal or name starting there.
		static int Next(string s, int i)
		{
			char c = s[i];
			if (c != '\'' && c != '"') return i + 1;
			int j = i + 1;
			while (j < s.Length && !(s[j] == c && (j + 1 >= s.Length || s[j + 1] != c))) j += s[j] == c ? 2 : 1;
			return j + 1;
		}

		// the second word of a type of two: double precision, character varying, timestamp without/with time zone
		static bool TypeWord(string last, string w) =>
			last.Equals("double", StringComparison.OrdinalIgnoreCase) && w.Equals("precision", StringComparison.OrdinalIgnoreCase)
			|| last.Equals("character", StringComparison.OrdinalIgnoreCase) && w.Equals("varying", StringComparison.OrdinalIgnoreCase)
			|| last.Equals("timestamp", StringComparison.OrdinalIgnoreCase) && (w.Equals("without", StringComparison.OrdinalIgnoreCase) || w.Equals("with", StringComparison.OrdinalIgnoreCase));

		static string Base(string type)
		{
			int p = type.IndexOf('(');
			return (p > 0 ? type.Substring(0, p) + type.Substring(type.IndexOf(')', p) + 1) : type).Trim();
		}

		// The end of the expression starting at start: a comma, closing paren or clause word at its own level, or an alias.
		static int ExpressionEnd(string s, int start)
		{
			int depth = 0, cases = 0, i = start;
			bool operand = false;   // the last thing read can end an operand (name, literal, closing paren)
			string last = "";
			while (i < s.Length)
			{
				char c = s[i];
				if (char.IsWhiteSpace(c)) { i++; continue; }
				if (c == '\'' || c == '"')
				{
					int j = i + 1;
					while (j < s.Length && !(s[j] == c && (j + 1 >= s.Length || s[j + 1] != c))) j += s[j] == c ? 2 : 1;
					i = j + 1; operand = true; continue;
				}
				if (c == '(') { depth++; i++; operand = false; continue; }
				if (c == ')') { if (depth == 0) return i; depth--; i++; operand = true; continue; }
				if (c == ',' && depth == 0) return i;
				if (c == ';' && depth == 0) return i;
				if (char.IsLetterOrDigit(c) || c == '_' || c == '$')
				{
					int j = i;
					while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '$' || s[j] == '.' && char.IsDigit(c))) j++;
					string w = s.Substring(i, j - i);
					if (depth == 0)
					{
						if (w.Equals("CASE", StringComparison.OrdinalIgnoreCase)) cases++;
						else if (w.Equals("END", StringComparison.OrdinalIgnoreCase) && cases > 0) { cases--; i = j; operand = true; continue; }
						else if (cases == 0 && StopWords.Contains(w)) return i;
						else if (cases == 0 && operand && !char.IsDigit(c) && !Operators.Contains(w) && !TypeWord(last, w)) return i;   // an alias
					}
					i = j;
					last = w;
					operand = !Operators.Contains(w) && !w.Equals("CASE", StringComparison.OrdinalIgnoreCase);
					continue;
				}
				// an operator; a '.' continues a qualified name
				operand = false;
				i++;
			}
			return s.Length;
		}
	}
}
