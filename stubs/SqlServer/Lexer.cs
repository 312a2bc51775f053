// Part of the SQL Server stand-in (see Program.cs): splits T-SQL text into tokens.
using System.Text;

namespace SqlServerStandIn
{
	public static class Lexer
	{
		public static List<Token> Tokenize(string sql)
		{
			var list = new List<Token>();
			int i = 0, n = sql.Length;
			while (i < n)
			{
				char c = sql[i];
				if (char.IsWhiteSpace(c)) { i++; continue; }
				if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
				if (c == '/' && i + 1 < n && sql[i + 1] == '*')
				{
					int depth = 0;
					while (i < n)
					{
						if (sql[i] == '/' && i + 1 < n && sql[i + 1] == '*') { depth++; i += 2; }
						else if (sql[i] == '*' && i + 1 < n && sql[i + 1] == '/') { depth--; i += 2; if (depth == 0) break; }
						else i++;
					}
					continue;
				}
				if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'')
				{
					i++;
					var t = ReadString(sql, ref i);
					t.National = true;
					list.Add(t);
					continue;
				}
				if (c == '\'') { list.Add(ReadString(sql, ref i)); continue; }
				if (c == '[')
				{
					var sb = new StringBuilder();
					i++;
					while (i < n)
					{
						if (sql[i] == ']') { if (i + 1 < n && sql[i + 1] == ']') { sb.Append(']'); i += 2; continue; } i++; break; }
						sb.Append(sql[i++]);
					}
					list.Add(new Token(TokKind.QuotedName, sb.ToString()));
					continue;
				}
				// Double quotes always make a name here, while SQL Server reads them as a string
				// when QUOTED_IDENTIFIER is OFF.
				if (c == '"')
				{
					var sb = new StringBuilder();
					i++;
					while (i < n)
					{
						if (sql[i] == '"') { if (i + 1 < n && sql[i + 1] == '"') { sb.Append('"'); i += 2; continue; } i++; break; }
						sb.Append(sql[i++]);
					}
					list.Add(new Token(TokKind.QuotedName, sb.ToString()));
					continue;
				}
				if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
				{
					int s = i; i += 2;
					while (i < n && Uri.IsHexDigit(sql[i])) i++;
					list.Add(new Token(TokKind.Binary, sql.Substring(s + 2, i - s - 2)));
					continue;
				}
				if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
				{
					int s = i;
					while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
					if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < n && char.IsDigit(sql[i + 2]))))
					{
						i += 2;
						while (i < n && char.IsDigit(sql[i])) i++;
					}
					list.Add(new Token(TokKind.Num, sql.Substring(s, i - s)));
					continue;
				}
				if (c == '@')
				{
					int s = i;
					bool global = i + 1 < n && sql[i + 1] == '@';
					i += global ? 2 : 1;
					while (i < n && IsWordChar(sql[i])) i++;
					list.Add(new Token(global ? TokKind.Global : TokKind.Var, sql.Substring(s, i - s)));
					continue;
				}
				if (c == '#')
				{
					int s = i;
					while (i < n && (sql[i] == '#' || IsWordChar(sql[i]))) i++;
					list.Add(new Token(TokKind.Temp, sql.Substring(s, i - s)));
					continue;
				}
				if (char.IsLetter(c) || c == '_')
				{
					int s = i;
					while (i < n && (IsWordChar(sql[i]) || sql[i] == '$')) i++;
					list.Add(new Token(TokKind.Word, sql.Substring(s, i - s)));
					continue;
				}
				string two = i + 1 < n ? sql.Substring(i, 2) : null;
				if (two != null && (two == ">=" || two == "<=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "::" || two == "||" || two == "+=" || two == "-=" || two == "*=" || two == "/="))
				{
					list.Add(new Token(TokKind.Op, two));
					i += 2;
					continue;
				}
				// T-SQL also takes "> =", "< =", "< >" and "! =" written apart
				if (c == '=' && list.Count > 0 && list[list.Count - 1].Kind == TokKind.Op && (list[list.Count - 1].Text == ">" || list[list.Count - 1].Text == "<" || list[list.Count - 1].Text == "!"))
					list[list.Count - 1].Text += "=";
				else if (c == '>' && list.Count > 0 && list[list.Count - 1].Kind == TokKind.Op && list[list.Count - 1].Text == "<")
					list[list.Count - 1].Text = "<>";
				else list.Add(new Token(TokKind.Op, c.ToString()));
				i++;
			}
			return list;
		}

		static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '@';

		/// <summary>
		/// An unclosed string ends silently at the end of the text here, while SQL Server raises an
		/// unclosed quotation mark error.
		/// </summary>
		static Token ReadString(string sql, ref int i)
		{
			var sb = new StringBuilder();
			i++;
			while (i < sql.Length)
			{
				if (sql[i] == '\'')
				{
					if (i + 1 < sql.Length && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
					i++;
					break;
				}
				sb.Append(sql[i++]);
			}
			return new Token(TokKind.Str, sb.ToString());
		}

		// Splits a script into batches at lines that hold only GO.
		public static List<string> SplitGo(string script)
		{
			var batches = new List<string>();
			var sb = new StringBuilder();
			foreach (var raw in script.Replace("\r\n", "\n").Split('\n'))
			{
				// A line such as GO 3 only ends the batch here, while sqlcmd and SSMS run the
				// batch that many times.
				if (raw.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase) || raw.Trim().StartsWith("GO ", StringComparison.OrdinalIgnoreCase) && raw.Trim().Length < 8)
				{
					if (sb.ToString().Trim().Length > 0) batches.Add(sb.ToString());
					sb.Clear();
				}
				else sb.Append(raw).Append('\n');
			}
			if (sb.ToString().Trim().Length > 0) batches.Add(sb.ToString());
			return batches;
		}
	}
}
