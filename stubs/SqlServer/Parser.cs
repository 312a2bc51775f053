// Part of the SQL Server stand-in (see Program.cs): groups T-SQL tokens into statements and control flow.
namespace SqlServerStandIn
{
	public class Parser
	{
		static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "WHILE", "BEGIN", "RETURN", "EXEC", "EXECUTE",
			"PRINT", "CREATE", "DROP", "ALTER", "TRUNCATE", "RAISERROR", "COMMIT", "ROLLBACK", "BREAK", "CONTINUE", "USE",
			"GRANT", "REVOKE", "OPEN", "CLOSE", "FETCH", "DEALLOCATE", "WITH", "MERGE", "THROW", "GOTO", "DENY", "SAVE", "WAITFOR" };

		readonly List<Token> m_toks;
		int m_pos;

		public Parser(List<Token> toks) { m_toks = toks; }

		public static List<Stmt> Parse(string sql) => Parse(Lexer.Tokenize(sql));

		public static List<Stmt> Parse(List<Token> toks)
		{
			var p = new Parser(toks);
			var list = new List<Stmt>();
			while (true)
			{
				p.SkipSemis();
				if (p.m_pos >= p.m_toks.Count) break;
				int before = p.m_pos;
				list.Add(p.ParseStatement());
				// A token that no statement consumes is skipped with no error, where SQL Server
				// would reject the batch with a syntax error.
				if (p.m_pos == before) p.m_pos++;
			}
			return list;
		}

		Token Peek(int k = 0) => m_pos + k < m_toks.Count ? m_toks[m_pos + k] : null;

		void SkipSemis() { while (Peek() != null && Peek().IsOp(";")) m_pos++; }

		Stmt ParseStatement()
		{
			SkipSemis();
			var t = Peek();
			if (t == null) return new Stmt { Kind = "BLOCK" };
			if (t.Is("BEGIN") && Peek(1) != null && Peek(1).Is("TRY"))
			{
				m_pos += 2;
				var s = new Stmt { Kind = "TRY" };
				s.Body = ParseUntilEnd();
				if (Peek() != null && Peek().Is("TRY")) m_pos++;
				s.Else = new Stmt { Kind = "BLOCK" };
				SkipSemis();
				// BEGIN CATCH is optional here, while SQL Server requires a CATCH block straight
				// after END TRY and rejects the batch otherwise.
				if (Peek() != null && Peek().Is("BEGIN") && Peek(1) != null && Peek(1).Is("CATCH"))
				{
					m_pos += 2;
					s.Else.Body = ParseUntilEnd();
					if (Peek() != null && Peek().Is("CATCH")) m_pos++;
				}
				return s;
			}
			if (t.Is("BEGIN") && !(Peek(1) != null && (Peek(1).Is("TRAN") || Peek(1).Is("TRANSACTION") || Peek(1).Is("DISTRIBUTED"))))
			{
				m_pos++;
				return new Stmt { Kind = "BLOCK", Body = ParseUntilEnd() };
			}
			if (t.Is("IF") || t.Is("WHILE"))
			{
				m_pos++;
				var s = new Stmt { Kind = t.Upper, Tokens = ReadCondition() };
				s.Body.Add(ParseStatement());
				SkipSemis();
				if (s.Kind == "IF" && Peek() != null && Peek().Is("ELSE"))
				{
					m_pos++;
					s.Else = ParseStatement();
				}
				return s;
			}
			return new Stmt { Kind = "SIMPLE", Tokens = ReadSimple() };
		}

		List<Stmt> ParseUntilEnd()
		{
			var list = new List<Stmt>();
			while (true)
			{
				SkipSemis();
				var t = Peek();
				// A BEGIN with no matching END closes at the end of the tokens here, where SQL
				// Server reports incorrect syntax.
				if (t == null) break;
				if (t.Is("END")) { m_pos++; break; }
				int before = m_pos;
				list.Add(ParseStatement());
				if (m_pos == before) m_pos++;
			}
			return list;
		}

		List<Token> ReadCondition()
		{
			var res = new List<Token>();
			int depth = 0;
			while (Peek() != null)
			{
				var t = Peek();
				if (t.IsOp("(")) depth++;
				else if (t.IsOp(")")) depth--;
				else if (depth == 0 && t.Kind == TokKind.Word && Starters.Contains(t.Text) && res.Count > 0) break;
				res.Add(t);
				m_pos++;
			}
			return res;
		}

		List<Token> ReadSimple()
		{
			var res = new List<Token>();
			int depth = 0, caseDepth = 0;
			string first = Peek().Upper;
			bool isModule = first == "CREATE" || first == "ALTER";
			if (isModule)
			{
				// CREATE PROCEDURE / FUNCTION / TRIGGER / VIEW take the rest of the batch.
				var k = Peek(1);
				if (k != null && (k.Is("PROCEDURE") || k.Is("PROC") || k.Is("FUNCTION") || k.Is("TRIGGER") || k.Is("VIEW")
					|| (k.Is("OR") && Peek(3) != null)))
				{
					while (Peek() != null) { res.Add(Peek()); m_pos++; }
					return res;
				}
			}
			bool sawSet = false, sawInsertSource = false;
			while (Peek() != null)
			{
				var t = Peek();
				if (t.IsOp(";") && depth == 0) break;
				if (t.IsOp("(")) depth++;
				else if (t.IsOp(")")) depth--;
				else if (t.Kind == TokKind.Word && depth == 0 && res.Count > 0)
				{
					var prev = res[res.Count - 1];
					string u = t.Upper;
					if (u == "CASE") caseDepth++;
					else if (u == "END")
					{
						if (caseDepth == 0) break;
						caseDepth--;
					}
					else if (u == "ELSE" && caseDepth == 0) break;
					else if (Starters.Contains(u))
					{
						bool cont = false;
						if (u == "SELECT")
							cont = prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("AS") || prev.Is("FOR")
								|| (first == "INSERT" && !sawInsertSource) || prev.IsOp(")") && first == "WITH";
						else if (u == "SET")
							cont = (first == "UPDATE" && !sawSet) || prev.Is("DELETE") || prev.Is("UPDATE") || first == "ALTER";
						else if (u == "UPDATE" || u == "DELETE" || u == "INSERT")
							cont = prev.Is("ON") || prev.Is("FOR") || prev.IsOp(",") || prev.Is("AFTER") || first == "GRANT" || first == "REVOKE" || first == "DENY";
						else if (u == "EXEC" || u == "EXECUTE")
							cont = first == "INSERT" && !sawInsertSource || first == "GRANT" || first == "REVOKE" || first == "DENY";
						else if (u == "WITH")
							cont = true;
						else if (u == "DROP" || u == "ALTER" || u == "CREATE")
							cont = (first == "ALTER" && res.Count >= 2 && res[1].Is("TABLE") && (u == "DROP" || u == "ALTER"))
								|| first == "GRANT" || first == "REVOKE" || first == "DENY";
						else if (u == "OPEN" || u == "CLOSE")
							cont = false;
						if (!cont) break;
						if (u == "SELECT" || u == "EXEC" || u == "EXECUTE") sawInsertSource = true;
						if (u == "SET") sawSet = true;
					}
					else if (u == "VALUES") sawInsertSource = true;
				}
				else if (t.Kind == TokKind.Word && depth > 0)
				{
					string u = t.Upper;
					if (u == "CASE") caseDepth++;
					else if (u == "END" && caseDepth > 0) caseDepth--;
				}
				if (depth < 0) break;
				res.Add(t);
				m_pos++;
			}
			return res;
		}
	}
}
