// Part of the SQL Server stand-in (see Program.cs): runs T-SQL batches, procedures and sp_executesql for one session
// on a PostgreSQL connection, writing the results as TDS tokens.
using System.Globalization;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
	public class Engine
	{
		public static Dictionary<string, string> GlobalNames = new Dictionary<string, string>();
		static readonly object s_namesLock = new object();

		readonly NpgsqlConnection m_conn;
		public TdsOut Out;
		public string Catalog;
		public int TranCount;
		bool m_noCount, m_fmtOnly, m_browse;
		long m_rowCount; int m_error; string m_errorMessage = ""; int m_fetchStatus = -1;
		static long s_tranId;
		public byte[] TranDescriptor = new byte[8];
		Dictionary<string, (long relid, short attnum, string name, bool key, bool ident, bool notnull, string comment)> m_attrCache;

		public Engine(NpgsqlConnection conn, TdsOut output) { m_conn = conn; Out = output; }

		public static void Log(string s) { Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + s); }

		// ---- catalog (database = schema) ----
		public bool SchemaExists(string cat)
		{
			using var cmd = new NpgsqlCommand("SELECT 1 FROM pg_namespace WHERE nspname = $1", m_conn);
			cmd.Parameters.Add(new NpgsqlParameter { Value = cat.ToLowerInvariant() });
			return cmd.ExecuteScalar() != null;
		}

		public void UseCatalog(string cat, bool announce)
		{
			if (!SchemaExists(cat)) throw new TsqlException(911, "Database '" + cat + "' does not exist. Make sure that the name is entered correctly.");
			string old = Catalog;
			// A database here is a PostgreSQL schema put first on the search path of the one
			// connection, unlike SQL Server, where USE switches to a separate database.
			Catalog = cat;
			Exec("SET search_path = " + new Translator().Ident(cat, true) + ", public, pg_catalog");
			using (var cmd = new NpgsqlCommand("SELECT set_config('tds.db', $1, false)", m_conn))
			{
				cmd.Parameters.Add(new NpgsqlParameter { Value = cat });
				cmd.ExecuteNonQuery();
			}
			if (announce)
			{
				Out.EnvChange(1, cat, old ?? "master");
				Out.Info(5701, "Changed database context to '" + cat + "'.");
			}
		}

		void Exec(string sql)
		{
			using var cmd = new NpgsqlCommand(sql, m_conn);
			cmd.ExecuteNonQuery();
		}

		public NpgsqlConnection Connection => m_conn;
		readonly Stack<List<string>> m_tempFrames = new Stack<List<string>>();

		public void RegisterTemp(string pgName) { if (m_tempFrames.Count > 0) m_tempFrames.Peek().Add(pgName); }
		public string Login = "sa";

		// CREATE DATABASE: a schema, owned (for sysdatabases.sid) by the login that created it
		public void CreateCatalog(string name)
		{
			string id = new Translator().Ident(name.ToLowerInvariant(), true);
			ExecSql("CREATE SCHEMA " + id);
			ExecSql("COMMENT ON SCHEMA " + id + " IS '" + Login.Replace("'", "''") + "'");
			if (name != name.ToLowerInvariant())
				ExecSql("INSERT INTO public.tds_names (lower_name, name) VALUES ('" + name.ToLowerInvariant().Replace("'", "''") + "', '" + name.Replace("'", "''")
					+ "') ON CONFLICT (lower_name) DO UPDATE SET name = EXCLUDED.name");
		}

		public void SetLogin(string login)
		{
			Login = login;
			using var cmd = new NpgsqlCommand("SELECT set_config('tds.login', $1, false)", m_conn);
			cmd.Parameters.Add(new NpgsqlParameter { Value = login });
			cmd.ExecuteNonQuery();
		}

		public static void SetGlobalName(string lower, string name) { lock (s_namesLock) GlobalNames[lower] = name; }

		public static void LoadNames(NpgsqlConnection conn)
		{
			var names = new Dictionary<string, string>();
			using (var cmd = new NpgsqlCommand("SELECT lower_name, name FROM public.tds_names", conn))
			using (var r = cmd.ExecuteReader())
				while (r.Read()) names[r.GetString(0)] = r.GetString(1);
			lock (s_namesLock) GlobalNames = names;
		}
		public string CurrentModuleText;

		public int ExecSql(string sql)
		{
			bool tran = TranCount > 0;
			if (tran) Exec("SAVEPOINT tds_ddl");
			try
			{
				using var cmd = new NpgsqlCommand(sql, m_conn);
				cmd.CommandTimeout = 0;
				int n = cmd.ExecuteNonQuery();
				if (tran) Exec("RELEASE SAVEPOINT tds_ddl");
				return n;
			}
			catch (PostgresException)
			{
				Log("failed: " + sql);
				if (tran) { try { Exec("ROLLBACK TO SAVEPOINT tds_ddl"); Exec("RELEASE SAVEPOINT tds_ddl"); } catch (PostgresException) { } }
				throw;
			}
		}

		// ---- entry points ----
		public void RunBatch(string sql, Scope scope = null)
		{
			scope ??= new Scope();
			CurrentModuleText = sql;
			bool guard = BeginGuard();
			// SQL Server compiles a batch before running it: one that fails to compile leaves no SET FMTONLY / NO_BROWSETABLE behind
			var saved = (m_fmtOnly, m_browse);
			try
			{
				var stmts = Parser.Parse(sql);
				RunList(stmts, scope);
				EndGuard(guard, false);
			}
			catch (TsqlException e) { (m_fmtOnly, m_browse) = saved; EndGuard(guard, false); ReportError(e.Number, e.Message, e.Severity, scope); }
			catch (PostgresException e) { (m_fmtOnly, m_browse) = saved; EndGuard(guard, !Recovered); Recovered = false; ReportPg(e, scope); }
			catch (Exception e)
			{
				(m_fmtOnly, m_browse) = saved;
				Log("batch failed: " + e);
				EndGuard(guard, e is NpgsqlException);
				ReportError(50000, e.Message, 16, scope);
			}
		}

		// Inside a transaction, a failed batch or call is undone to where it began; the transaction stays usable.
		public bool Recovered;   // the failed statement was undone by its own savepoint

		public bool BeginGuard()
		{
			if (TranCount == 0) return false;
			Exec("SAVEPOINT tds_batch");
			return true;
		}

		public void EndGuard(bool guard, bool failed)
		{
			if (!guard || TranCount == 0) return;
			try
			{
				if (failed) Exec("ROLLBACK TO SAVEPOINT tds_batch");
				Exec("RELEASE SAVEPOINT tds_batch");
			}
			catch (PostgresException) { }
		}

		// SQL Server's error number for a PostgreSQL error
		public static int MapPg(PostgresException e)
		{
			switch (e.SqlState)
			{
				case "23505": return 2627;
				case "23503": case "23514": return 547;
				case "23502": return 515;
				case "42P01": return 208;
				case "42703": return 207;
				case "42601":
					{
						int q = e.MessageText.IndexOf("near \"", StringComparison.Ordinal);
						string near = q >= 0 ? e.MessageText.Substring(q + 6).TrimEnd('"') : "";
						return near.Length > 0 && near.All(char.IsLetter) && Translator.IsKeyword(near) ? 156 : 102;
					}
				case "22012": return 8134;
				case "22P02": return e.MessageText.Contains("timestamp") || e.MessageText.Contains("date") ? 241 : 245;
				case "22007": case "22008": return 241;
				case "22001": return 8152;
				case "22003": return 8115;
				case "42P07": return 2714;
				case "42P06": return 1801;
				case "3F000": return 911;
				case "40P01": return 1205;
				case "42883": return 195;
				case "57014": return 3617;
			}
			return 50000;
		}

		// SQL Server's wording for the errors the program meets most
		public static string MessageFor(PostgresException e, string catalog)
		{
			string Quoted(string m) { int a = m.IndexOf('"'), b = a >= 0 ? m.IndexOf('"', a + 1) : -1; return b > a ? m.Substring(a + 1, b - a - 1) : ""; }
			string table = GlobalName(e.TableName ?? ""), constraint = GlobalName(e.ConstraintName ?? ""), column = GlobalName(e.ColumnName ?? "");
			switch (e.SqlState)
			{
				case "23505":
					return "Violation of " + (constraint.StartsWith("pk", StringComparison.OrdinalIgnoreCase) || (e.ConstraintName ?? "").EndsWith("_pkey") ? "PRIMARY KEY" : "UNIQUE KEY")
						+ " constraint '" + constraint + "'. Cannot insert duplicate key in object 'dbo." + table + "'.";
				case "23503":
					if (e.MessageText.StartsWith("update or delete"))
						return "The DELETE statement conflicted with the REFERENCE constraint \"" + constraint + "\". The conflict occurred in database \"" + catalog + "\", table \"dbo." + GlobalName(Quoted(e.MessageText.Substring(e.MessageText.IndexOf("on table", e.MessageText.IndexOf("violates")) + 8))) + "\".";
					return "The INSERT statement conflicted with the FOREIGN KEY constraint \"" + constraint + "\". The conflict occurred in database \"" + catalog + "\", table \"dbo." + table + "\".";
				case "23502":
					return "Cannot insert the value NULL into column '" + column + "', table '" + catalog + ".dbo." + table + "'; column does not allow nulls. INSERT fails.";
				case "42P01": return "Invalid object name '" + GlobalName(Quoted(e.MessageText)) + "'.";
				case "42703":
					{
						string c = Quoted(e.MessageText);
						if (c == "") { var m = System.Text.RegularExpressions.Regex.Match(e.MessageText, @"column (\S+)"); c = m.Success ? m.Groups[1].Value : ""; }
						return "Invalid column name '" + GlobalName(c.Substring(c.LastIndexOf('.') + 1)) + "'.";
					}
				case "22012": return "Divide by zero error encountered.";
			}
			return e.MessageText;
		}

		void ReportPg(PostgresException e, Scope scope)
		{
			Log("pg error " + e.SqlState + ": " + e.MessageText + (e.InternalQuery != null ? " / " + e.InternalQuery : ""));
			ReportError(MapPg(e), MessageFor(e, Catalog), 16, scope);
		}

		void ReportError(int number, string msg, byte severity, Scope scope)
		{
			m_error = number; m_errorMessage = msg;
			Out.Error(number, msg, severity);
			Out.Done(scope != null && scope.InProc ? TdsOut.DONEINPROC : TdsOut.DONE, 0, 0, 0);
		}

		Flow RunList(List<Stmt> list, Scope scope)
		{
			foreach (var s in list)
			{
				var f = Run(s, scope);
				if (f != Flow.Normal) return f;
			}
			return Flow.Normal;
		}

		Flow Run(Stmt s, Scope scope)
		{
			switch (s.Kind)
			{
				case "BLOCK": return RunList(s.Body, scope);
				case "IF":
					if (EvalCondition(s.Tokens, scope)) return RunList(s.Body, scope);
					return s.Else != null ? Run(s.Else, scope) : Flow.Normal;
				case "WHILE":
					// The loop quietly stops after 10,000,000 passes even while the condition
					// still holds, which SQL Server's WHILE never does.
					for (int guard = 0; guard < 10000000 && EvalCondition(s.Tokens, scope); guard++)
					{
						var f = RunList(s.Body, scope);
						if (f == Flow.Break) break;
						if (f == Flow.Return) return f;
					}
					return Flow.Normal;
				case "TRY":
					{
						try
						{
							if (TranCount > 0) Exec("SAVEPOINT tds_try");
							var f = RunList(s.Body, scope);
							if (TranCount > 0) Exec("RELEASE SAVEPOINT tds_try");
							return f;
						}
						catch (Exception e) when (e is TsqlException || e is PostgresException)
						{
							if (TranCount > 0) { try { Exec("ROLLBACK TO SAVEPOINT tds_try"); } catch (PostgresException) { } }
							// A PostgreSQL error caught by CATCH leaves @@ERROR at 50000 and the
							// message in PostgreSQL's wording. An uncaught error instead gets the
							// SQL Server number and text from MapPg and MessageFor, which is
							// closer to what SQL Server gives in both cases.
							m_error = e is TsqlException te ? te.Number : 50000;
							m_errorMessage = e is PostgresException pe ? pe.MessageText : e.Message;
							return s.Else != null ? Run(s.Else, scope) : Flow.Normal;
						}
					}
				default:
					return RunSimple(s.Tokens, scope);
			}
		}

		// ---- conditions and expressions ----
		bool EvalCondition(List<Token> cond, Scope scope)
		{
			var tr = NewTranslator();
			string sql = "SELECT CASE WHEN " + tr.Translate(cond) + " THEN 1 ELSE 0 END";
			var v = Scalar(sql, tr, scope);
			return v != null && !(v is DBNull) && Convert.ToInt32(v) == 1;
		}

		object EvalExpr(List<Token> toks, int start, int end, Scope scope)
		{
			if (end - start == 1)
			{
				var t = toks[start];
				if (t.Kind == TokKind.Str) return t.Text;
				if (t.Kind == TokKind.Num) return decimal.Parse(t.Text, CultureInfo.InvariantCulture);
				if (t.Kind == TokKind.Var) { var v = FindVar(t.Text, scope); if (v != null) return v.Value; }
				if (t.Is("NULL")) return DBNull.Value;
			}
			var tr = NewTranslator();
			string sql = "SELECT " + tr.Translate(toks, start, end);
			return Scalar(sql, tr, scope);
		}

		object Scalar(string sql, Translator tr, Scope scope)
		{
			return Retry(sql, tr, scope, cmd => cmd.ExecuteScalar()) ?? DBNull.Value;
		}

		Translator NewTranslator() => new Translator { Catalog = Catalog, TableVars = m_tableVars };

		readonly HashSet<string> m_tableVars = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		Var FindVar(string name, Scope scope)
		{
			scope.Vars.TryGetValue(name, out var v);
			return v;
		}

		// PostgreSQL cannot always infer the type of an untyped (string) parameter; such commands run again with text.
		static bool NeedsTypedText(PostgresException e) => e.SqlState == "42P18" || e.SqlState == "42P08" || e.SqlState == "42725" || BlankNumber(e);

		// SQL Server reads an empty string as the number 0; PostgreSQL refuses it. Blank string parameters then go as text,
		// which the stand-in's comparisons of numbers with strings read as 0.
		static bool BlankNumber(PostgresException e) => e.SqlState == "22P02"
			&& System.Text.RegularExpressions.Regex.IsMatch(e.MessageText, "^invalid input syntax for type (integer|bigint|smallint|double precision|real|numeric): \"\\s*\"$");

		// SQL Server gives UNION, CASE and COALESCE branches of a string and a number (or datetime) the type of higher
		// precedence, converting the string, and converts a value to its column's type; PostgreSQL refuses them. Such a
		// statement runs again with the expression that PostgreSQL names converted, once for each.
		T Retry<T>(string sql, Translator tr, Scope scope, Func<NpgsqlCommand, T> run)
		{
			bool mixed = sql.Contains("union", StringComparison.OrdinalIgnoreCase) || sql.Contains("case", StringComparison.OrdinalIgnoreCase)
				|| sql.Contains("coalesce", StringComparison.OrdinalIgnoreCase) || sql.Contains("except", StringComparison.OrdinalIgnoreCase)
				|| sql.Contains("intersect", StringComparison.OrdinalIgnoreCase) || sql.Contains("insert", StringComparison.OrdinalIgnoreCase)
				|| sql.Contains("update", StringComparison.OrdinalIgnoreCase);
			for (int attempt = 0; ; attempt++)
			{
				bool guard = mixed && TranCount > 0;
				if (guard) Exec("SAVEPOINT tds_types");
				try
				{
					var res = RetryTyped(sql, tr, scope, run);
					if (guard) Exec("RELEASE SAVEPOINT tds_types");
					return res;
				}
				catch (PostgresException e) when (mixed && attempt < 32 && e.SqlState == "42804")
				{
					string fixedSql = CommonTypes.Fix(sql, e.MessageText, e.Position);
					Log("types: " + e.MessageText + (fixedSql == null ? ", left as it is" : ", converted at " + e.Position));
					if (guard) { Exec("ROLLBACK TO SAVEPOINT tds_types"); Exec("RELEASE SAVEPOINT tds_types"); }
					if (fixedSql == null) throw;
					sql = fixedSql;
				}
			}
		}

		T RetryTyped<T>(string sql, Translator tr, Scope scope, Func<NpgsqlCommand, T> run)
		{
			bool guard = false;
			try
			{
				using var cmd = MakeCommand(sql, tr, scope);
				guard = TranCount > 0 && cmd.Parameters.Any(p => p.NpgsqlDbType == NpgsqlDbType.Unknown);
				if (guard) Exec("SAVEPOINT tds_retry");
				var res = run(cmd);
				if (guard) Exec("RELEASE SAVEPOINT tds_retry");
				return res;
			}
			catch (PostgresException e) when (NeedsTypedText(e) && (guard || TranCount == 0))
			{
				if (guard) Exec("ROLLBACK TO SAVEPOINT tds_retry");
				using var cmd = MakeCommand(sql, tr, scope);
				bool blank = BlankNumber(e);
				foreach (NpgsqlParameter p in cmd.Parameters)
					if (p.NpgsqlDbType == NpgsqlDbType.Unknown && (!blank || p.Value is string v && v.Trim().Length == 0)) p.NpgsqlDbType = NpgsqlDbType.Text;
				var res = run(cmd);
				if (guard) Exec("RELEASE SAVEPOINT tds_retry");
				return res;
			}
		}

		volatile NpgsqlCommand m_current;

		public void Cancel()
		{
			try { m_current?.Cancel(); } catch (Exception) { }
		}

		NpgsqlCommand MakeCommand(string sql, Translator tr, Scope scope)
		{
			var cmd = new NpgsqlCommand(sql, m_conn);
			m_current = cmd;
			cmd.CommandTimeout = 0;
			foreach (var name in tr.ParamVars)
			{
				object value; string type;
				switch (name.ToUpperInvariant())
				{
					case "@@ROWCOUNT": value = (int)m_rowCount; type = "int"; break;
					case "@@ERROR": value = m_error; type = "int"; break;
					case "@@ERROR_MESSAGE": value = m_errorMessage; type = "nvarchar"; break;
					case "@@FETCH_STATUS": value = m_fetchStatus; type = "int"; break;
					case "@@TRANCOUNT": value = TranCount; type = "int"; break;
					default:
						var v = FindVar(name, scope);
						if (v == null) throw new TsqlException(137, "Must declare the scalar variable \"" + name + "\".", 15);
						value = v.Value; type = v.SqlType;
						break;
				}
				cmd.Parameters.Add(MakeParam(value, type));
			}
			return cmd;
		}

		public static NpgsqlParameter MakeParam(object value, string sqlType)
		{
			var p = new NpgsqlParameter();
			string t = (sqlType ?? "").ToLowerInvariant();
			int paren = t.IndexOf('(');
			if (paren > 0) t = t.Substring(0, paren);
			bool isNull = value == null || value is DBNull;
			switch (t)
			{
				case "int": p.NpgsqlDbType = NpgsqlDbType.Integer; p.Value = isNull ? DBNull.Value : (object)Convert.ToInt32(value); break;
				case "bigint": p.NpgsqlDbType = NpgsqlDbType.Bigint; p.Value = isNull ? DBNull.Value : (object)Convert.ToInt64(value); break;
				case "smallint": case "tinyint": p.NpgsqlDbType = NpgsqlDbType.Smallint; p.Value = isNull ? DBNull.Value : (object)Convert.ToInt16(value); break;
				case "bit": p.NpgsqlDbType = NpgsqlDbType.Boolean; p.Value = isNull ? DBNull.Value : (object)ToBool(value); break;
				case "decimal": case "numeric": case "money": case "smallmoney": p.NpgsqlDbType = NpgsqlDbType.Numeric; p.Value = isNull ? DBNull.Value : (object)Convert.ToDecimal(value, CultureInfo.InvariantCulture); break;
				case "float": case "real": p.NpgsqlDbType = NpgsqlDbType.Double; p.Value = isNull ? DBNull.Value : (object)Convert.ToDouble(value, CultureInfo.InvariantCulture); break;
				case "datetime": case "smalldatetime": case "datetime2": case "date":
					p.NpgsqlDbType = NpgsqlDbType.Timestamp;
					p.Value = isNull ? DBNull.Value : (object)Round10ms(value is DateTime d ? DateTime.SpecifyKind(d, DateTimeKind.Unspecified) : ParseDate(value.ToString()));
					break;
				case "varbinary": case "binary": case "image": p.NpgsqlDbType = NpgsqlDbType.Bytea; p.Value = isNull ? DBNull.Value : value; break;
				case "uniqueidentifier": p.NpgsqlDbType = NpgsqlDbType.Uuid; p.Value = isNull ? DBNull.Value : value is Guid ? value : Guid.Parse(value.ToString()); break;
				default:
					if (value is byte[]) { p.NpgsqlDbType = NpgsqlDbType.Bytea; p.Value = value; break; }
					p.NpgsqlDbType = NpgsqlDbType.Unknown;
					p.Value = isNull ? DBNull.Value : (object)ToText(value);
					break;
			}
			return p;
		}

		// datetime keeps 1/300 s; 10 ms steps go through TDS and back unchanged
		static DateTime Round10ms(DateTime d) => new DateTime((d.Ticks + 50000) / 100000 * 100000, DateTimeKind.Unspecified);

		static bool ToBool(object v)
		{
			if (v is bool b) return b;
			if (v is string s) return s.Trim() == "1" || s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
			return Convert.ToDecimal(v) != 0;
		}

		public static string ToText(object v)
		{
			if (v is DateTime d) return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
			if (v is bool b) return b ? "1" : "0";
			if (v is double dd) return dd.ToString("R", CultureInfo.InvariantCulture);
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		static DateTime ParseDate(string s)
		{
			if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
			if (DateTime.TryParseExact(s.Trim(), new[] { "yyyyMMdd", "yyyyMMdd HH:mm:ss", "dd/MM/yyyy", "dd/MM/yyyy HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
			throw new TsqlException(241, "Conversion failed when converting date and/or time from character string.");
		}

		public static object Coerce(object value, string sqlType)
		{
			if (value == null || value is DBNull) return DBNull.Value;
			string t = (sqlType ?? "").ToLowerInvariant();
			int paren = t.IndexOf('(');
			string args = paren > 0 ? t.Substring(paren + 1).TrimEnd(')') : null;
			if (paren > 0) t = t.Substring(0, paren);
			try
			{
				switch (t)
				{
					case "int": return Convert.ToInt32(value is string s1 ? decimal.Parse(s1, CultureInfo.InvariantCulture) : value is bool b1 ? (b1 ? 1 : 0) : value);
					case "bigint": return Convert.ToInt64(value is string s2 ? decimal.Parse(s2, CultureInfo.InvariantCulture) : value is bool b2 ? (b2 ? 1 : 0) : value);
					case "smallint": case "tinyint": return Convert.ToInt16(value is string s3 ? decimal.Parse(s3, CultureInfo.InvariantCulture) : value is bool b3 ? (b3 ? 1 : 0) : value);
					case "bit": return ToBool(value);
					case "decimal": case "numeric": case "money": case "smallmoney":
						{
							// Only decimal and numeric with no scale are rounded, to whole
							// numbers, as SQL Server's default scale of 0 does. Money and
							// smallmoney keep every decimal place here, where SQL Server keeps
							// four.
							decimal d = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
							if (args != null && args.Contains(',')) d = Math.Round(d, int.Parse(args.Split(',')[1].Trim()), MidpointRounding.AwayFromZero);
							else if (t == "decimal" || t == "numeric") d = Math.Round(d, 0, MidpointRounding.AwayFromZero);
							return d;
						}
					case "float": case "real": return Convert.ToDouble(value, CultureInfo.InvariantCulture);
					case "datetime": case "smalldatetime": case "datetime2": case "date": return value is DateTime ? value : ParseDate(value.ToString());
					case "varbinary": case "binary": case "image": return value;
					case "uniqueidentifier": return value is Guid ? value : Guid.Parse(value.ToString());
					case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": case "sysname":
						{
							string s = ToText(value);
							// A string type declared with no length, such as plain varchar, keeps
							// the whole text here. SQL Server's DECLARE of varchar or nvarchar
							// with no length holds one character.
							if (args != null && int.TryParse(args, out int n) && s.Length > n) s = s.Substring(0, n);
							return s;
						}
				}
			}
			catch (FormatException) { throw new TsqlException(245, "Conversion failed when converting the value '" + value + "' to data type " + t + "."); }
			return value;
		}

		// ---- simple statements ----
		Flow RunSimple(List<Token> t, Scope scope)
		{
			if (t.Count == 0) return Flow.Normal;
			string w = t[0].Kind == TokKind.Word ? t[0].Upper : "";
			string w2 = t.Count > 1 && t[1].Kind == TokKind.Word ? t[1].Upper : "";
			switch (w)
			{
				case "DECLARE": Declare(t, scope); return Flow.Normal;
				case "SET": SetStmt(t, scope); return Flow.Normal;
				case "PRINT": Out.Info(0, ToText(EvalExpr(t, 1, t.Count, scope))); return Flow.Normal;
				case "RETURN":
					if (t.Count > 1) scope.ReturnValue = EvalExpr(t, 1, t.Count, scope);
					return Flow.Return;
				case "BREAK": return Flow.Break;
				case "CONTINUE": return Flow.Continue;
				case "USE": UseCatalog(t[1].Text, true); return Flow.Normal;
				case "BEGIN":
					if (w2 == "TRAN" || w2 == "TRANSACTION" || w2 == "DISTRIBUTED") { BeginTran(); return Flow.Normal; }
					break;
				case "COMMIT": CommitTran(); return Flow.Normal;
				case "ROLLBACK": RollbackTran(); return Flow.Normal;
				// SAVE TRANSACTION sets no savepoint in this stub, and ROLLBACK with a savepoint
				// name still undoes the whole transaction. SQL Server would roll back only to the
				// named savepoint.
				case "SAVE": return Flow.Normal;
				case "RAISERROR": RaiseError(t, scope); return Flow.Normal;
				case "THROW":
					// THROW with no arguments rethrows the last recorded error wherever it stands.
					// SQL Server accepts it only inside a CATCH block.
					if (t.Count == 1) throw new TsqlException(m_error == 0 ? 50000 : m_error, m_errorMessage);
					{
						var a = Translator.SplitArgs(t, 1, t.Count);
						throw new TsqlException(Convert.ToInt32(EvalExpr(t, a[0].Item1, a[0].Item2, scope)), ToText(EvalExpr(t, a[1].Item1, a[1].Item2, scope)));
					}
				case "EXEC": case "EXECUTE": ExecStmt(t, scope); return Flow.Normal;
				case "OPEN": OpenCursor(t[1].Text, scope); return Flow.Normal;
				case "FETCH": Fetch(t, scope); return Flow.Normal;
				// CLOSE keeps the cursor's rows and position, so a later FETCH goes on reading.
				// SQL Server refuses FETCH on a closed cursor.
				case "CLOSE": return Flow.Normal;
				case "DEALLOCATE": scope.Cursors.Remove(t[t.Count - 1].Text); return Flow.Normal;
				// GRANT, REVOKE and DENY change no permissions, WAITFOR returns at once, and GOTO
				// is skipped so the next statement runs. In SQL Server each of these takes effect.
				case "GRANT": case "REVOKE": case "DENY": case "WAITFOR": case "GOTO": return Flow.Normal;
				case "CREATE": case "ALTER": case "DROP":
					if (Ddl.Run(this, t, scope)) return Flow.Normal;
					break;
				case "SELECT":
					if (IsAssigningSelect(t)) { AssignSelect(t, scope); return Flow.Normal; }
					break;
				case "INSERT":
					if (InsertExec(t, scope)) return Flow.Normal;
					break;
				case "TRUNCATE":
					break;
			}
			Query(t, scope);
			return Flow.Normal;
		}

		void Declare(List<Token> t, Scope scope)
		{
			int i = 1;
			while (i < t.Count)
			{
				if (t[i].Kind != TokKind.Var)
				{
					// DECLARE name CURSOR [options] FOR select
					if (t[i].IsName && i + 1 < t.Count && t[i + 1].Is("CURSOR"))
					{
						int f = t.FindIndex(i, x => x.Is("FOR"));
						scope.Cursors[t[i].Text] = new Cursor { Query = t.GetRange(f + 1, t.Count - f - 1) };
						return;
					}
					i++; continue;
				}
				string name = t[i].Text;
				i++;
				if (i < t.Count && t[i].Is("AS")) i++;
				if (i < t.Count && t[i].Is("TABLE"))
				{
					// table variable: a temporary table of the same name
					int close = Translator.MatchParen(t, i + 1);
					// The table variable becomes a temporary table, so a ROLLBACK undoes its rows.
					// SQL Server's table variables keep their rows through a rollback.
					var create = new List<Token> { new Token(TokKind.Word, "CREATE"), new Token(TokKind.Word, "TABLE"), new Token(TokKind.Temp, "#" + name.TrimStart('@')) };
					create.AddRange(t.GetRange(i + 1, close - i));
					try { Exec("DROP TABLE IF EXISTS tmp_" + name.TrimStart('@').ToLowerInvariant()); } catch (PostgresException) { }
					Ddl.Run(this, create, scope);
					scope.Vars[name] = new Var { Name = name, SqlType = "table" };
					m_tableVars.Add(name);
					RegisterTemp("tmp_" + name.TrimStart('@').ToLowerInvariant());
					i = close + 1;
					continue;
				}
				Translator.ReadType(t, ref i, out string sqlType);
				var v = new Var { Name = name, SqlType = sqlType };
				scope.Vars[name] = v;
				if (i < t.Count && t[i].IsOp("="))
				{
					int s = i + 1, depth = 0, e = s;
					for (; e < t.Count; e++)
					{
						if (t[e].IsOp("(")) depth++;
						else if (t[e].IsOp(")")) depth--;
						else if (depth == 0 && t[e].IsOp(",")) break;
					}
					v.Value = Coerce(EvalExpr(t, s, e, scope), sqlType);
					i = e;
				}
				if (i < t.Count && t[i].IsOp(",")) i++;
			}
		}

		void SetStmt(List<Token> t, Scope scope)
		{
			if (t.Count > 1 && t[1].Kind == TokKind.Var)
			{
				var v = FindVar(t[1].Text, scope) ?? throw new TsqlException(137, "Must declare the scalar variable \"" + t[1].Text + "\".", 15);
				string op = t[2].Text;
				if (t[3].Is("CURSOR")) { int f = t.FindIndex(3, x => x.Is("FOR")); scope.Cursors[t[1].Text] = new Cursor { Query = t.GetRange(f + 1, t.Count - f - 1) }; return; }
				if (op == "=") { v.Value = Coerce(EvalExpr(t, 3, t.Count, scope), v.SqlType); return; }
				// compound assignment: @v += expr
				var expr = new List<Token> { t[1], new Token(TokKind.Op, op.Substring(0, 1)), new Token(TokKind.Op, "(") };
				expr.AddRange(t.GetRange(3, t.Count - 3));
				expr.Add(new Token(TokKind.Op, ")"));
				v.Value = Coerce(EvalExpr(expr, 0, expr.Count, scope), v.SqlType);
				return;
			}
			string opt = t.Count > 1 ? t[1].Upper : "";
			bool on = t.Count > 2 && t[t.Count - 1].Is("ON");
			switch (opt)
			{
				case "NOCOUNT": m_noCount = on; return;
				case "FMTONLY": m_fmtOnly = on; return;
				case "NO_BROWSETABLE": m_browse = on; return;
				case "DATEFORMAT":
					{
						string f = t[2].Text.ToLowerInvariant();
						Exec("SET DateStyle = 'ISO, " + (f.StartsWith("d") ? "DMY" : f.StartsWith("y") ? "YMD" : "MDY") + "'");
						return;
					}
				// SET TRANSACTION ISOLATION LEVEL changes nothing here, so every statement runs at
				// the PostgreSQL connection's level.
				case "TRANSACTION":
					return;
				// SET ROWCOUNT is ignored here. In SQL Server it limits the rows that later
				// statements return or change.
				case "ROWCOUNT":
					return;
				case "LANGUAGE":
					{
						string lang = t[2].Text.ToLowerInvariant();
						Exec("SET DateStyle = 'ISO, " + (lang.Contains("english") && !lang.Contains("british") ? "MDY" : "DMY") + "'");
						return;
					}
			}
			// other SET options (ANSI_NULLS, QUOTED_IDENTIFIER, IDENTITY_INSERT, ...) change nothing here
		}

		void RaiseError(List<Token> t, Scope scope)
		{
			int open = t.FindIndex(x => x.IsOp("("));
			if (open < 0) { Out.Error(50000, ToText(EvalExpr(t, 1, t.Count, scope))); return; }
			int close = Translator.MatchParen(t, open);
			var a = Translator.SplitArgs(t, open + 1, close);
			object first = EvalExpr(t, a[0].Item1, a[0].Item2, scope);
			string msg = ToText(first);
			int number = 50000;
			// A message number is not looked up among stored messages as SQL Server does; the text
			// becomes just "Error" and the number.
			if (first is decimal dn) { number = (int)dn; msg = "Error " + number; }
			int sev = a.Count > 1 ? Convert.ToInt32(EvalExpr(t, a[1].Item1, a[1].Item2, scope)) : 16;
			// printf-style arguments
			for (int k = 3; k < a.Count; k++)
			{
				string arg = ToText(EvalExpr(t, a[k].Item1, a[k].Item2, scope));
				int p = msg.IndexOf('%');
				// Each argument from the fourth on replaces the first '%' left and the one
				// character after it. Widths, flags and length prefixes such as %5d or %ld are
				// therefore not read the way SQL Server reads them.
				if (p >= 0 && p + 1 < msg.Length) msg = msg.Substring(0, p) + arg + msg.Substring(p + 2);
			}
			// Severities 17 and 18 go out as 16 here, where SQL Server reports them as given.
			if (sev > 10) throw new TsqlException(number, msg, (byte)Math.Min(sev, 16));
			Out.Info(number, msg);
		}

		// ---- transactions ----
		public void BeginTran()
		{
			if (TranCount == 0)
			{
				Exec("BEGIN");
				var old = new byte[0];
				TranDescriptor = BitConverter.GetBytes(Interlocked.Increment(ref s_tranId));
				Out.EnvChangeBytes(8, TranDescriptor, old);
				Out.InTransaction = true;
			}
			TranCount++;
		}

		public void CommitTran()
		{
			if (TranCount == 0) throw new TsqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
			TranCount--;
			if (TranCount == 0)
			{
				Exec("COMMIT");
				Out.InTransaction = false;
				Out.EnvChangeBytes(9, new byte[0], TranDescriptor);
			}
		}

		public void RollbackTran()
		{
			if (TranCount == 0) throw new TsqlException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
			TranCount = 0;
			Exec("ROLLBACK");
			Out.InTransaction = false;
			Out.EnvChangeBytes(10, new byte[0], TranDescriptor);
		}

		// ---- SELECT @v = ... ----
		static bool IsAssigningSelect(List<Token> t)
		{
			int i = 1;
			if (i < t.Count && t[i].Is("TOP")) i += t[i + 1].IsOp("(") ? 4 : 2;
			if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
			return i + 1 < t.Count && t[i].Kind == TokKind.Var && t[i + 1].IsOp("=");
		}

		void AssignSelect(List<Token> t, Scope scope)
		{
			int i = 1;
			var head = new List<Token> { t[0] };
			while (!(t[i].Kind == TokKind.Var && t[i + 1].IsOp("="))) head.Add(t[i++]);
			// select list ends at FROM / WHERE / ... at depth 0
			int depth = 0, end = i;
			for (; end < t.Count; end++)
			{
				if (t[end].IsOp("(")) depth++;
				else if (t[end].IsOp(")")) depth--;
				else if (depth == 0 && (t[end].Is("FROM") || t[end].Is("WHERE") || t[end].Is("ORDER") || t[end].Is("GROUP") || t[end].Is("UNION") || t[end].Is("HAVING"))) break;
			}
			var targets = new List<string>();
			var q = new List<Token>(head);
			foreach (var (s, e) in Translator.SplitArgs(t, i, end))
			{
				targets.Add(t[s].Text);
				if (q.Count > head.Count) q.Add(new Token(TokKind.Op, ","));
				q.AddRange(t.GetRange(s + 2, e - s - 2));
			}
			q.AddRange(t.GetRange(end, t.Count - end));
			var tr = NewTranslator();
			string sql = tr.Translate(q);
			var last = Retry(sql, tr, scope, cmd =>
			{
				using var r = cmd.ExecuteReader();
				object[] row = null;
				long n = 0;
				while (r.Read()) { n++; row = new object[r.FieldCount]; r.GetValues(row); }
				m_rowCount = n;
				return row;
			});
			if (last != null)
				for (int k = 0; k < targets.Count; k++)
				{
					var v = FindVar(targets[k], scope) ?? throw new TsqlException(137, "Must declare the scalar variable \"" + targets[k] + "\".", 15);
					v.Value = Coerce(last[k], v.SqlType);
				}
		}

		// ---- cursors ----
		void OpenCursor(string name, Scope scope)
		{
			if (!scope.Cursors.TryGetValue(name, out var c)) throw new TsqlException(16916, "A cursor with the name '" + name + "' does not exist.");
			var tr = NewTranslator();
			c.Rows = Retry(tr.Translate(c.Query), tr, scope, cmd =>
			{
				using var r = cmd.ExecuteReader();
				var rows = new List<object[]>();
				while (r.Read()) { var row = new object[r.FieldCount]; r.GetValues(row); rows.Add(row); }
				return rows;
			});
			c.Pos = 0;
		}

		void Fetch(List<Token> t, Scope scope)
		{
			int into = t.FindIndex(x => x.Is("INTO"));
			int fromIdx = t.FindIndex(x => x.Is("FROM"));
			string name = t[(fromIdx >= 0 ? fromIdx : 0) + 1].Text;
			if (fromIdx < 0) name = t[into - 1].Text;
			if (!scope.Cursors.TryGetValue(name, out var c) || c.Rows == null) throw new TsqlException(16917, "Cursor is not open.");
			if (c.Pos >= c.Rows.Count) { m_fetchStatus = -1; return; }
			// Every FETCH takes the next row, whatever direction it names: PRIOR, FIRST, LAST,
			// ABSOLUTE and RELATIVE all act as NEXT.
			var row = c.Rows[c.Pos++];
			m_fetchStatus = 0;
			int k = 0;
			for (int i = into + 1; i < t.Count; i++)
			{
				if (t[i].Kind != TokKind.Var) continue;
				var v = FindVar(t[i].Text, scope);
				if (v != null && k < row.Length) v.Value = Coerce(row[k], v.SqlType);
				k++;
			}
		}

		// ---- EXEC ----
		void ExecStmt(List<Token> t, Scope scope)
		{
			int i = 1;
			Var retTarget = null;
			if (t[i].Kind == TokKind.Var && t[i + 1].IsOp("=")) { retTarget = FindVar(t[i].Text, scope); i += 2; }
			if (t[i].IsOp("("))
			{
				// EXEC ('dynamic sql')
				int close = Translator.MatchParen(t, i);
				string sql = ToText(EvalExpr(t, i + 1, close, scope));
				RunNested(sql, new Scope { InProc = scope.InProc, Depth = scope.Depth + 1 });
				return;
			}
			// procedure name: possibly multi-part
			string name = t[i].Text; i++;
			while (i + 1 < t.Count && t[i].IsOp(".")) { name = t[i + 1].Kind == TokKind.Op ? name : t[i + 1].Text; i += t[i + 1].IsOp(".") ? 1 : 2; }
			if (t[i - 1].Kind == TokKind.Var) { var pv = FindVar(t[i - 1].Text, scope); name = ToText(pv?.Value); }
			var args = new List<ProcArg>();
			foreach (var (s0, e0) in Translator.SplitArgs(t, i, t.Count))
			{
				int s = s0, e = e0;
				var a = new ProcArg();
				if (t[s].Kind == TokKind.Var && s + 1 < e && t[s + 1].IsOp("=")) { a.Name = t[s].Text; s += 2; }
				if (e - 1 > s && (t[e - 1].Is("OUTPUT") || t[e - 1].Is("OUT"))) { a.Output = true; e--; }
				if (a.Output && t[s].Kind == TokKind.Var) a.Target = FindVar(t[s].Text, scope);
				if (e - s == 1 && t[s].Is("DEFAULT")) continue;
				a.Value = EvalExpr(t, s, e, scope);
				args.Add(a);
			}
			int rc = CallProcedure(name, args, scope);
			foreach (var a in args) if (a.Output && a.Target != null) a.Target.Value = Coerce(a.Result, a.Target.SqlType);
			if (retTarget != null) retTarget.Value = rc;
		}

		void RunNested(string sql, Scope scope)
		{
			CurrentModuleText = sql;
			var stmts = Parser.Parse(sql);
			RunList(stmts, scope);
		}

		readonly Dictionary<int, (object parms, object stmt)> m_prepared = new Dictionary<int, (object, object)>();
		int m_lastHandle;

		// Runs a stored procedure (kept as T-SQL text) or a built-in; returns its return status.
		public int CallProcedure(string name, List<ProcArg> args, Scope caller)
		{
			string lname = name.ToLowerInvariant();
			if (lname == "sp_executesql") { ExecuteSql(args, caller); return 0; }
			if (lname == "sp_prepare" || lname == "sp_prepexec")
			{
				// @handle OUTPUT, @params, @stmt [, values]: kept by handle, as SqlCommand.Prepare uses it
				int handle = ++m_lastHandle;
				m_prepared[handle] = (args[1].Value, args[2].Value);
				args[0].Result = handle;
				if (lname == "sp_prepexec")
				{
					var call = new List<ProcArg> { new ProcArg { Value = args[2].Value }, new ProcArg { Value = args[1].Value } };
					call.AddRange(args.Skip(3));
					ExecuteSql(call, caller);
				}
				return 0;
			}
			if (lname == "sp_execute" || lname == "sp_unprepare")
			{
				int handle = Convert.ToInt32(args[0].Value);
				if (!m_prepared.TryGetValue(handle, out var prep)) throw new TsqlException(8179, "Could not find prepared statement with handle " + handle + ".");
				if (lname == "sp_unprepare") { m_prepared.Remove(handle); return 0; }
				var call = new List<ProcArg> { new ProcArg { Value = prep.stmt }, new ProcArg { Value = prep.parms } };
				call.AddRange(args.Skip(1));
				ExecuteSql(call, caller);
				return 0;
			}
			if (lname == "xp_regread")
			{
				var inputs = args.Where(a => !a.Output).Select(a => ToText(a.Value)).ToList();
				object value = inputs.Count >= 3 ? RegRead(inputs[0], inputs[1], inputs[2]) : DBNull.Value;
				foreach (var a in args) if (a.Output) a.Result = value;
				return 0;
			}
			if (lname == "sp_reset_connection") return 0;
			string body;
			using (var cmd = new NpgsqlCommand("SELECT body FROM public.tds_procs WHERE schema_name = $1 AND name = $2::citext AND kind = 'P'", m_conn))
			{
				cmd.Parameters.Add(new NpgsqlParameter { Value = (Catalog ?? "master").ToLowerInvariant() });
				cmd.Parameters.Add(new NpgsqlParameter { Value = name });
				body = cmd.ExecuteScalar() as string;
			}
			if (body == null) throw new TsqlException(2812, "Could not find stored procedure '" + name + "'.");
			if (caller.Depth > 30) throw new TsqlException(217, "Maximum stored procedure nesting level exceeded (limit 32).");
			var def = ProcDef.Parse(body);
			var scope = new Scope { InProc = true, Depth = caller.Depth + 1 };
			for (int k = 0; k < def.Params.Count; k++)
			{
				var p = def.Params[k];
				ProcArg a = args.FirstOrDefault(x => x.Name != null && x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
				if (a == null && k < args.Count && args[k].Name == null) a = args[k];
				var v = new Var { Name = p.Name, SqlType = p.SqlType };
				// A parameter with no argument and no default keeps no value, and an argument
				// naming no parameter is ignored. SQL Server refuses both calls, with errors 201
				// and 8145.
				if (a != null) v.Value = Coerce(a.Value, p.SqlType);
				else if (p.Default != null) v.Value = Coerce(EvalExpr(p.Default, 0, p.Default.Count, scope), p.SqlType);
				scope.Vars[p.Name] = v;
			}
			var saved = (m_noCount, m_fmtOnly, m_browse);
			m_tempFrames.Push(new List<string>());
			try { RunList(def.Body, scope); }
			finally
			{
				(m_noCount, m_fmtOnly, m_browse) = saved;
				// temporary tables made by a procedure end with it
				foreach (var tmp in m_tempFrames.Pop())
					try { ExecSql("DROP TABLE IF EXISTS " + tmp); } catch (PostgresException) { }
			}
			foreach (var p in def.Params)
			{
				ProcArg a = args.FirstOrDefault(x => x.Name != null && x.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
				if (a == null) { int k = def.Params.IndexOf(p); if (k < args.Count && args[k].Name == null) a = args[k]; }
				if (a != null && a.Output) a.Result = scope.Vars[p.Name].Value;
			}
			var rv = scope.ReturnValue;
			return rv == null || rv is DBNull ? 0 : Convert.ToInt32(rv);
		}

		// xp_regread root, key, value, @out OUTPUT: the server is this machine, whose registry Mono keeps in files
		// (MONO_REGISTRY_PATH/LocalMachine/<key, lower case>/values.xml); a missing key or value reads as NULL.
		static object RegRead(string root, string key, string name)
		{
			string hive = root.ToUpperInvariant() switch { "HKEY_LOCAL_MACHINE" or "HKLM" => "LocalMachine", "HKEY_CURRENT_USER" or "HKCU" => "CurrentUser", _ => null };
			if (hive == null) return DBNull.Value;
			string dir = Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") ?? "/etc/mono/registry", hive);
			foreach (var part in key.Split('\\', StringSplitOptions.RemoveEmptyEntries))
			{
				dir = Directory.Exists(dir) ? Directory.GetDirectories(dir).FirstOrDefault(d => Path.GetFileName(d).Equals(part, StringComparison.OrdinalIgnoreCase)) : null;
				if (dir == null) return DBNull.Value;
			}
			string file = Path.Combine(dir, "values.xml");
			if (!File.Exists(file)) return DBNull.Value;
			var v = System.Xml.Linq.XDocument.Load(file).Root.Elements("value").FirstOrDefault(e => ((string)e.Attribute("name") ?? "").Equals(name, StringComparison.OrdinalIgnoreCase));
			if (v == null) return DBNull.Value;
			return (string)v.Attribute("type") == "int" ? int.Parse(v.Value, CultureInfo.InvariantCulture) : v.Value;
		}

		// sp_executesql @stmt, @params, @p1 = ..., ...
		void ExecuteSql(List<ProcArg> args, Scope caller)
		{
			if (args.Count == 0) return;
			string stmt = ToText(args[0].Value);
			var scope = new Scope { InProc = true, Depth = caller.Depth + 1 };
			var decls = new List<(string name, string type, bool output)>();
			if (args.Count > 1 && args[1].Value is string ps && ps.Trim().Length > 0)
			{
				var toks = Lexer.Tokenize(ps);
				foreach (var (s, e) in Translator.SplitArgs(toks, 0, toks.Count))
				{
					int k = s + 1;
					Translator.ReadType(toks, ref k, out string sqlType);
					bool output = toks.Skip(k).Take(e - k).Any(x => x.Is("OUTPUT") || x.Is("OUT"));
					decls.Add((toks[s].Text, sqlType, output));
				}
			}
			for (int k = 0; k < decls.Count; k++)
			{
				var d = decls[k];
				var a = args.Skip(2).FirstOrDefault(x => x.Name != null && x.Name.Equals(d.name, StringComparison.OrdinalIgnoreCase));
				if (a == null && 2 + k < args.Count && args[2 + k].Name == null) a = args[2 + k];
				scope.Vars[d.name] = new Var { Name = d.name, SqlType = d.type, Value = a == null ? DBNull.Value : Coerce(a.Value, d.type) };
			}
			var stmts = Parser.Parse(stmt);
			var saved = (m_noCount, m_fmtOnly, m_browse);
			CurrentModuleText = stmt;
			try { RunList(stmts, scope); }
			finally { (m_noCount, m_fmtOnly, m_browse) = saved; }
			foreach (var d in decls)
			{
				var a = args.Skip(2).FirstOrDefault(x => x.Name != null && x.Name.Equals(d.name, StringComparison.OrdinalIgnoreCase));
				if (a != null && a.Output) a.Result = scope.Vars[d.name].Value;
			}
		}

		bool InsertExec(List<Token> t, Scope scope)
		{
			int ex = t.FindIndex(x => x.Is("EXEC") || x.Is("EXECUTE"));
			if (ex < 0) return false;
			// Any INSERT with EXEC anywhere in its tokens fails here, where SQL Server would
			// insert the procedure's result rows.
			throw new TsqlException(50000, "INSERT ... EXEC is not supported by this server.");
		}

		// ---- queries ----
		void Query(List<Token> t, Scope scope)
		{
			// SELECT ... FOR BROWSE: key information for this statement
			bool forBrowse = t.Count > 2 && t[t.Count - 1].Is("BROWSE") && t[t.Count - 2].Is("FOR");
			if (forBrowse)
			{
				t = t.GetRange(0, t.Count - 2);
				bool saved = m_browse;
				m_browse = true;
				try { Query(t, scope); } finally { m_browse = saved; }
				return;
			}
			var tr = NewTranslator();
			string sql = tr.Translate(KeyOrder(t));
			string first = t[0].Upper;
			bool isSelect = first == "SELECT" || first == "WITH" || first == "(";
			if (first == "SELECT")
			{
				int into = t.FindIndex(x => x.Is("INTO"));
				if (into > 0 && into + 1 < t.Count && t[into + 1].Kind == TokKind.Temp) RegisterTemp(tr.Ident(t[into + 1].Text));
			}
			if (m_fmtOnly && !isSelect) { return; }
			bool tran = TranCount > 0;
			if (tran) Exec("SAVEPOINT tds_stmt");
			try
			{
				Retry(sql, tr, scope, cmd =>
				{
					if (m_fmtOnly)
					{
						using var r = cmd.ExecuteReader(System.Data.CommandBehavior.SchemaOnly);
						SendResult(r, tr, scope, false);
					}
					else
					{
						using var r = cmd.ExecuteReader();
						if (r.FieldCount > 0) SendResult(r, tr, scope, true);
						else
						{
							m_rowCount = Math.Max(0, r.RecordsAffected);
							r.Close();
							if (first == "INSERT" || first == "UPDATE" || first == "DELETE" || first == "MERGE")
							{
								ushort cur = (ushort)(first == "INSERT" ? 0xC3 : first == "UPDATE" ? 0xC5 : 0xC4);
								Out.Done(scope.InProc ? TdsOut.DONEINPROC : TdsOut.DONE, m_noCount ? (ushort)0 : TdsOut.COUNT, cur, m_rowCount);
							}
							else if (first == "SELECT") // SELECT ... INTO
								Out.Done(scope.InProc ? TdsOut.DONEINPROC : TdsOut.DONE, m_noCount ? (ushort)0 : TdsOut.COUNT, 0xC1, m_rowCount);
						}
					}
					return 0;
				});
				if (tran) Exec("RELEASE SAVEPOINT tds_stmt");
				m_error = 0;
				if (first == "INSERT") SyncIdentity(t);
			}
			catch (PostgresException e)
			{
				Recovered = tran;
				Log("failed: " + sql);
				if (tran) { try { Exec("ROLLBACK TO SAVEPOINT tds_stmt"); Exec("RELEASE SAVEPOINT tds_stmt"); } catch (PostgresException) { } }
				throw;
			}
		}

		static readonly HashSet<string> Aggregates = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "COUNT", "COUNT_BIG", "SUM", "MIN", "MAX", "AVG", "STRING_AGG" };

		// SQL Server returns the rows of a SELECT without ORDER BY in the order of the table's clustered primary key,
		// and the ties of an ORDER BY in that order too; PostgreSQL in physical order (an updated row moves to the end).
		// A plain SELECT over a table with a primary key gets "ORDER BY" that key (of the first table in FROM), one
		// with its own ORDER BY gets the key after its own terms; a set operation, DISTINCT, grouping, aggregates or
		// INTO stays as it is.
		List<Token> KeyOrder(List<Token> t)
		{
			if (!t[0].Is("SELECT")) return t;
			int depth = 0, from = -1, end = t.Count;
			bool ordered = false;
			for (int i = 1; i < t.Count; i++)
			{
				if (t[i].IsOp("(")) depth++;
				else if (t[i].IsOp(")")) depth--;
				else if (depth == 0 && (t[i].Is("UNION") || t[i].Is("EXCEPT") || t[i].Is("INTERSECT") || t[i].Is("GROUP")
					|| t[i].Is("HAVING") || t[i].Is("INTO") || t[i].Is("DISTINCT") || t[i].Is("FOR"))) return t;
				else if (depth == 0 && t[i].Is("ORDER")) ordered = true;
				else if (depth == 0 && t[i].Is("FROM") && from < 0) from = i;
				else if (depth == 0 && t[i].Is("OPTION") && end == t.Count) end = i;
				if (from < 0 && t[i].Kind == TokKind.Word && Aggregates.Contains(t[i].Text) && i + 1 < t.Count && t[i + 1].IsOp("(")) return t;
			}
			if (from < 0 || from + 1 >= t.Count || !t[from + 1].IsName || t[from + 1].Kind == TokKind.Temp) return t;
			var order = new List<Token>();
			// FROM a, b, ...: the first table's key, then (as a nested loop over clustered indexes gives) the next table's key
			for (int s = from + 1; s < t.Count && t[s].IsName && t[s].Kind != TokKind.Temp; )
			{
				int j = s;
				while (j < t.Count && (t[j].IsName && (j == s || t[j - 1].IsOp(".")) || t[j].IsOp("."))) j++;
				string table = NewTranslator().Translate(t, s, j).Trim();
				var qualifier = t.GetRange(s, j - s);
				if (j < t.Count && t[j].Is("AS")) j++;
				if (j < t.Count && t[j].IsName && !(t[j].Kind == TokKind.Word && Translator.IsKeyword(t[j].Text)) && !t[j].Is("OPTION")) { qualifier = new List<Token> { t[j] }; j++; }
				string cacheKey = Catalog + "|" + table;
				if (!m_keyCache.TryGetValue(cacheKey, out var keys))
				{
					keys = new List<string>();
					using (var cmd = new NpgsqlCommand(@"SELECT a.attname FROM pg_index i JOIN pg_attribute a ON a.attrelid = i.indrelid AND a.attnum = ANY (i.indkey)
						WHERE i.indrelid = to_regclass($1) AND i.indisprimary ORDER BY array_position(i.indkey::smallint[], a.attnum)", m_conn))
					{
						cmd.Parameters.Add(new NpgsqlParameter { Value = table, NpgsqlDbType = NpgsqlDbType.Text });
						using var r = cmd.ExecuteReader();
						while (r.Read()) keys.Add(r.GetString(0));
					}
					m_keyCache[cacheKey] = keys;
				}
				if (keys.Count == 0) break;
				foreach (string key in keys)
				{
					if (order.Count > 0) order.Add(new Token(TokKind.Op, ","));
					order.AddRange(qualifier);
					order.Add(new Token(TokKind.Op, "."));
					order.Add(new Token(TokKind.QuotedName, key));
				}
				if (j + 1 >= t.Count || !t[j].IsOp(",")) break;
				s = j + 1;
			}
			if (order.Count == 0) return t;
			var res = t.GetRange(0, end);
			if (!ordered)
			{
				res.Add(new Token(TokKind.Word, "ORDER"));
				res.Add(new Token(TokKind.Word, "BY"));
			}
			else
				res.Add(new Token(TokKind.Op, ","));
			res.AddRange(order);
			res.AddRange(t.GetRange(end, t.Count - end));
			return res;
		}

		readonly Dictionary<string, List<string>> m_keyCache = new Dictionary<string, List<string>>();

		void SendResult(NpgsqlDataReader r, Translator tr, Scope scope, bool withRows)
		{
			int n = r.FieldCount;
			var rows = new List<object[]>();
			if (withRows)
			{
				while (r.Read())
				{
					var row = new object[n];
					for (int i = 0; i < n; i++)
					{
						try { row[i] = r.IsDBNull(i) ? DBNull.Value : r.GetValue(i); }
						catch (InvalidCastException) { row[i] = r.GetFieldValue<string>(i); }
						catch (OverflowException) { row[i] = double.Parse(r.GetFieldValue<string>(i), CultureInfo.InvariantCulture); }
					}
					rows.Add(row);
				}
			}
			var cols = new List<Column>();
			var origins = new List<(uint table, short attnum)>();
			System.Collections.ObjectModel.ReadOnlyCollection<Npgsql.Schema.NpgsqlDbColumn> schema = null;
			bool browse = m_browse || m_fmtOnly;
			if (browse) schema = r.GetColumnSchema();
			for (int i = 0; i < n; i++)
			{
				string pgType = r.GetDataTypeName(i);
				string name = r.GetName(i);
				if (tr.Names.TryGetValue(name, out var orig)) name = orig;
				else
				{
					string g = null;
					lock (s_namesLock) GlobalNames.TryGetValue(name, out g);
					name = g ?? (Generated.Contains(name) ? "" : name);
				}
				var col = new Column { Name = name, Type = TypeFor(pgType, rows, i) };
				cols.Add(col);
				if (schema != null) origins.Add((schema[i].TableOID, (short)(schema[i].ColumnAttributeNumber ?? 0)));
			}
			r.Close();
			if (browse)
			{
				var tables = new List<string>();
				var tableIds = new List<uint>();
				for (int i = 0; i < n; i++)
				{
					var (table, attnum) = origins[i];
					if (table == 0 || attnum <= 0) continue;
					var a = Attr(table, attnum);
					if (a.name == null) continue;
					int idx = tableIds.IndexOf(table);
					if (idx < 0) { tableIds.Add(table); tables.Add(TableName(table)); idx = tableIds.Count - 1; }
					var c = cols[i];
					c.TableNum = idx + 1;
					c.BaseColumn = GlobalName(a.name);
					c.IsKey = a.key;
					c.Identity = a.ident;
					c.Nullable = !a.notnull;
					c.Updatable = !a.ident;
					if (a.comment != null && c.Type.Type == TdsType.NVARCHAR)
					{
						int p = a.comment.IndexOf('(');
						if (p > 0 && int.TryParse(a.comment.Substring(p + 1).TrimEnd(')'), out int len) && len <= 4000) c.Type = TdsType.NVarChar(len);
					}
				}
				Out.ColMetadata(cols);
				Out.Browse(tables, cols);
			}
			else Out.ColMetadata(cols);
			foreach (var row in rows) Out.Row(cols, row);
			m_rowCount = rows.Count;
			Out.Done(scope.InProc ? TdsOut.DONEINPROC : TdsOut.DONE, m_noCount ? (ushort)0 : TdsOut.COUNT, 0xC1, rows.Count);
		}

		static readonly HashSet<string> Generated = new HashSet<string> { "?column?", "coalesce", "tsql_str", "tsql_datetime", "tsql_int", "case", "count",
			"sum", "max", "min", "avg", "left", "right", "substr", "upper", "lower", "ltrim", "rtrim", "len", "charindex", "datediff", "dateadd", "datepart",
			"datename", "getdate", "scope_identity", "round", "floor", "ceiling", "abs", "replace", "repeat", "chr", "isnumeric", "str", "stuff", "citext",
			"numeric", "int4", "int8", "int2", "text", "timestamp", "float8", "bool", "nullif", "length", "octet_length", "exists", "localtimestamp",
			"current_user", "current_schema", "gen_random_uuid", "object_id", "objectproperty", "reverse", "ascii", "isdate", "timezone", "varchar", "bpchar" };

		public static string GlobalName(string lower)
		{
			lock (s_namesLock) return GlobalNames.TryGetValue(lower, out var g) ? g : lower;
		}

		string TableName(uint oid)
		{
			using var cmd = new NpgsqlCommand("SELECT relname FROM pg_class WHERE oid = $1", m_conn);
			cmd.Parameters.Add(new NpgsqlParameter { Value = oid, NpgsqlDbType = NpgsqlDbType.Oid });
			return GlobalName(cmd.ExecuteScalar() as string ?? "");
		}

		(long relid, short attnum, string name, bool key, bool ident, bool notnull, string comment) Attr(uint table, short attnum)
		{
			m_attrCache ??= new Dictionary<string, (long, short, string, bool, bool, bool, string)>();
			string k = table + ":" + attnum;
			if (m_attrCache.TryGetValue(k, out var hit)) return hit;
			// a view or a table without a primary key or unique index has no key columns (ANY of no array is NULL)
			using var cmd = new NpgsqlCommand(@"SELECT a.attname, coalesce(EXISTS (SELECT 1 FROM pg_constraint c WHERE c.conrelid = a.attrelid AND c.contype = 'p' AND a.attnum = ANY (c.conkey))
					OR (NOT EXISTS (SELECT 1 FROM pg_constraint c WHERE c.conrelid = a.attrelid AND c.contype = 'p')
						AND a.attnum = ANY ((SELECT i.indkey::smallint[] FROM pg_index i WHERE i.indrelid = a.attrelid AND i.indisunique AND i.indexprs IS NULL ORDER BY i.indexrelid LIMIT 1)::smallint[])), false),
				a.attidentity <> '' OR coalesce(pg_get_expr(d.adbin, d.adrelid), '') LIKE 'nextval%', a.attnotnull, col_description(a.attrelid, a.attnum)
				FROM pg_attribute a LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum WHERE a.attrelid = $1 AND a.attnum = $2", m_conn);
			cmd.Parameters.Add(new NpgsqlParameter { Value = table, NpgsqlDbType = NpgsqlDbType.Oid });
			cmd.Parameters.Add(new NpgsqlParameter { Value = attnum, NpgsqlDbType = NpgsqlDbType.Smallint });
			using var r = cmd.ExecuteReader();
			var res = (0L, attnum, (string)null, false, false, false, (string)null);
			if (r.Read()) res = (table, attnum, r.GetString(0), r.GetBoolean(1), r.GetBoolean(2), r.GetBoolean(3), r.IsDBNull(4) ? null : r.GetString(4));
			m_attrCache[k] = res;
			return res;
		}

		public void ForgetAttrCache() { m_attrCache = null; m_identCache.Clear(); m_keyCache.Clear(); }

		readonly Dictionary<string, string> m_identCache = new Dictionary<string, string>();

		// An INSERT that names the IDENTITY column moves the column's sequence past the values given, as SQL Server does.
		void SyncIdentity(List<Token> t)
		{
			int i = 1;
			if (i < t.Count && t[i].Is("INTO")) i++;
			if (i >= t.Count || !t[i].IsName) return;
			int s = i;
			i++;
			while (i + 1 < t.Count && t[i].IsOp(".")) i += t[i + 1].IsOp(".") ? 1 : 2;
			if (i >= t.Count || !t[i].IsOp("(")) return;
			var tr = NewTranslator();
			string table = tr.Translate(t, s, i).Trim();
			if (table.StartsWith("tmp_")) return;
			if (!m_identCache.TryGetValue(table, out var ident))
			{
				using (var cmd = new NpgsqlCommand("SELECT attname FROM pg_attribute WHERE attrelid = to_regclass($1) AND attidentity <> '' AND attnum > 0", m_conn))
				{
					cmd.Parameters.Add(new NpgsqlParameter { Value = table, NpgsqlDbType = NpgsqlDbType.Text });
					ident = cmd.ExecuteScalar() as string ?? "";
				}
				m_identCache[table] = ident;
			}
			if (ident == "") return;
			int close = Translator.MatchParen(t, i);
			bool named = false;
			for (int k = i + 1; k < close; k++) if (t[k].IsName && t[k].Text.Equals(ident, StringComparison.OrdinalIgnoreCase)) named = true;
			if (!named) return;
			string col = tr.Ident(ident, true);
			ExecSql("SELECT setval(pg_get_serial_sequence('" + table.Replace("'", "''") + "', '" + ident.Replace("'", "''") + "'), greatest((SELECT max(" + col + ") FROM " + table + "), 1))");
		}

		public void ResetOptions()
		{
			m_noCount = false; m_fmtOnly = false; m_browse = false;
			Exec("SET DateStyle = 'ISO, MDY'");
			if (TranCount == 0) Exec("DISCARD TEMP");
		}

		static TdsType TypeFor(string pgType, List<object[]> rows, int i)
		{
			string t = pgType;
			int p = t.IndexOf('(');
			string args = null;
			if (p > 0)
			{
				int q = t.IndexOf(')', p);
				args = t.Substring(p + 1, q - p - 1);
				t = (t.Substring(0, p) + t.Substring(q + 1)).Trim();
			}
			switch (t)
			{
				case "integer": return TdsType.Int(4);
				case "bigint": return TdsType.Int(8);
				case "smallint": return TdsType.Int(2);
				case "boolean": return TdsType.Bit();
				case "double precision": return TdsType.Float(8);
				case "real": return TdsType.Float(4);
				case "numeric":
					{
						byte scale = 0;
						if (args != null && args.Contains(',')) scale = byte.Parse(args.Split(',')[1]);
						else
							foreach (var row in rows)
								if (row[i] is decimal d) scale = Math.Max(scale, (byte)((decimal.GetBits(d)[3] >> 16) & 0xFF));
						// Precision always goes as 38, and scale comes from the column's type or
						// else from the widest scale among the rows, capped at 18. SQL Server
						// sends the column's own precision and scale.
						return TdsType.Decimal(38, Math.Min(scale, (byte)18));
					}
				// Date and timestamp with time zone both go as datetime, which drops the offset.
				// SQL Server has date and datetimeoffset types of their own.
				case "timestamp without time zone": case "timestamp with time zone": case "date": return TdsType.DateTime();
				case "bytea": return TdsType.VarBinary();
				case "uuid": return TdsType.Guid();
			}
			int max = 0;
			foreach (var row in rows)
			{
				var v = row[i];
				if (v is DBNull) continue;
				int len = v is string s ? s.Length : Engine.ToText(v).Length;
				if (len > max) max = len;
			}
			// Every other type, char and varchar included, goes as nvarchar whatever its declared
			// type and length. The size is only 4000 or 4001, chosen by whether the longest value
			// in the result passes 4000 characters.
			return TdsType.NVarChar(max > 4000 ? 4001 : 4000);
		}
	}
}
