// Stand-in for SQL Server. SQL Server can't be had on these machines: this small program listens on 127.0.0.1,
// speaks the TDS protocol as System.Data.SqlClient uses it (pre-login without encryption, SQL login, SQL batches,
// RPC, transaction requests, attention) and hands every statement, rewritten from T-SQL, to a local PostgreSQL
// through Npgsql. Each SQL Server database is one PostgreSQL schema in one PostgreSQL database.
//
//   SqlServerStandIn --port <tdsport> --pg <npgsql connection string> [--user U] [--password P] [--trace]
//   SqlServerStandIn --pg <npgsql connection string> --script <catalog> <file.sql>...
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var s = new Settings
			{
				User = Environment.GetEnvironmentVariable("SQLSTANDIN_USER") ?? "TISOffice",
				Password = Environment.GetEnvironmentVariable("SQLSTANDIN_PASSWORD") ?? "tisadmin",
				Trace = Environment.GetEnvironmentVariable("SQLSTANDIN_TRACE") == "1",
			};
			string scriptCatalog = null;
			var files = new List<string>();
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--port": s.Port = int.Parse(args[++i]); break;
					case "--pg": s.PgConnection = args[++i]; break;
					case "--user": s.User = args[++i]; break;
					case "--password": s.Password = args[++i]; break;
					case "--trace": s.Trace = true; break;
					case "--script": scriptCatalog = args[++i]; break;
					default: files.Add(args[i]); break;
				}
			}
			if (s.PgConnection == null) { Console.Error.WriteLine("--pg <connection string> is required"); return 2; }
			Prepare(s.PgConnection);
			if (scriptCatalog != null) return RunScripts(s, scriptCatalog, files);
			var listener = new TcpListener(IPAddress.Loopback, s.Port);
			listener.Start();
			Engine.Log("SQL Server stand-in listening on 127.0.0.1:" + s.Port);
			while (true)
			{
				var client = listener.AcceptTcpClient();
				client.NoDelay = true;
				var session = new TdsSession(client, s);
				new Thread(session.Run) { IsBackground = true }.Start();
			}
		}

		// Defines the T-SQL helpers in PostgreSQL and loads the original spelling of names.
		static void Prepare(string pg)
		{
			using var conn = new NpgsqlConnection(pg);
			conn.Open();
			using (var lockCmd = new NpgsqlCommand("SELECT pg_advisory_lock(7321)", conn)) lockCmd.ExecuteNonQuery();
			using (var cmd = new NpgsqlCommand(Bootstrap.Sql, conn)) cmd.ExecuteNonQuery();
			conn.ReloadTypes();
			Engine.LoadNames(conn);
			using (var unlock = new NpgsqlCommand("SELECT pg_advisory_unlock(7321)", conn)) unlock.ExecuteNonQuery();
		}

		static int RunScripts(Settings s, string catalog, List<string> files)
		{
			using var conn = new NpgsqlConnection(s.PgConnection);
			conn.Open();
			var output = new TdsOut();
			var eng = new Engine(conn, output);
			using (var cmd = new NpgsqlCommand("SET DateStyle = 'ISO, MDY'", conn)) cmd.ExecuteNonQuery();
			eng.SetLogin(s.User);
			if (!eng.SchemaExists(catalog)) eng.CreateCatalog(catalog);
			eng.UseCatalog(catalog, false);
			int failures = 0;
			foreach (var f in files)
			{
				string text = File.ReadAllText(f, Encoding.UTF8);
				foreach (var batch in Lexer.SplitGo(text))
				{
					output.Errors.Clear();
					eng.RunBatch(batch);
					output.Finish();
					foreach (var e in output.Errors)
					{
						failures++;
						string head = batch.Trim();
						Console.Error.WriteLine(Path.GetFileName(f) + ": " + e + "\n    in: " + (head.Length > 200 ? head.Substring(0, 200) + "..." : head));
					}
				}
			}
			Console.Error.WriteLine("script: " + files.Count + " file(s) into " + catalog + ", " + failures + " error(s)");
			return failures == 0 ? 0 : 1;
		}
	}
}
