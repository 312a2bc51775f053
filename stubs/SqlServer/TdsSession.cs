// Part of the SQL Server stand-in (see Program.cs): one client connection speaking TDS (pre-login, login,
// SQL batch, RPC, transaction manager and attention requests).
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServerStandIn
{
	public class TdsSession
	{
		const byte PT_BATCH = 0x01, PT_RPC = 0x03, PT_REPLY = 0x04, PT_ATTENTION = 0x06, PT_TM = 0x0E, PT_LOGIN7 = 0x10, PT_PRELOGIN = 0x12;

		readonly TcpClient m_client;
		readonly NetworkStream m_stream;
		readonly Settings m_settings;
		int m_packetSize = 4096;
		byte m_packetId = 1;
		NpgsqlConnection m_pg;
		Engine m_engine;
		string m_initialCatalog;

		public TdsSession(TcpClient client, Settings settings)
		{
			m_client = client;
			m_stream = client.GetStream();
			m_settings = settings;
		}

		public void Run()
		{
			// A reader thread takes the requests off the socket, so that an attention can cancel a running statement.
			var queue = new System.Collections.Concurrent.BlockingCollection<(byte type, byte status, byte[] msg)>();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						var m = ReadMessage(out byte t, out byte st);
						if (m == null) break;
						if (t == PT_ATTENTION) { Engine.Log("attention"); m_engine?.Cancel(); }
						queue.Add((t, st, m));
					}
				}
				catch (Exception) { }
				m_engine?.Cancel();
				queue.Add((0, 0, null));
			}) { IsBackground = true }.Start();
			try
			{
				while (true)
				{
					var (type, status, msg) = queue.Take();
					if (msg == null) break;
					if ((status & 0x08) != 0) ResetConnection(true);
					else if ((status & 0x10) != 0) ResetConnection(false);
					switch (type)
					{
						case PT_PRELOGIN: PreLogin(msg); break;
						case PT_LOGIN7: if (!Login(msg)) return; break;
						case PT_BATCH: Batch(msg); break;
						case PT_RPC: Rpc(msg); break;
						case PT_TM: TransactionManager(msg); break;
						case PT_ATTENTION:
							{
								var o = new TdsOut();
								o.Done(TdsOut.DONE, TdsOut.ATTN, 0, 0);
								Send(o.Finish());
								break;
							}
						default:
							Engine.Log("unknown packet type " + type);
							return;
					}
				}
			}
			catch (IOException) { }
			catch (SocketException) { }
			catch (Exception e) { Engine.Log("session ended: " + e); }
			finally
			{
				try { m_pg?.Dispose(); } catch (Exception) { }
				m_client.Close();
			}
		}

		byte[] ReadMessage(out byte type, out byte status)
		{
			type = 0; status = 0;
			var ms = new MemoryStream();
			var header = new byte[8];
			bool first = true;
			while (true)
			{
				if (!ReadExact(header, 8)) return null;
				if (first) { type = header[0]; status = header[1]; first = false; }
				int len = header[2] << 8 | header[3];
				var body = new byte[len - 8];
				if (!ReadExact(body, body.Length)) return null;
				ms.Write(body);
				if ((header[1] & 0x01) != 0) break;
			}
			return ms.ToArray();
		}

		bool ReadExact(byte[] buf, int n)
		{
			int got = 0;
			while (got < n)
			{
				int r = m_stream.Read(buf, got, n - got);
				if (r <= 0) return false;
				got += r;
			}
			return true;
		}

		void Send(byte[] data, byte type = PT_REPLY)
		{
			int max = m_packetSize - 8;
			int off = 0;
			do
			{
				int len = Math.Min(max, data.Length - off);
				bool last = off + len >= data.Length;
				var pkt = new byte[len + 8];
				pkt[0] = type; pkt[1] = (byte)(last ? 1 : 0);
				pkt[2] = (byte)((len + 8) >> 8); pkt[3] = (byte)(len + 8);
				// Bytes 4 and 5 are the SPID field of the packet header, and they hold the same
				// fixed value in every session here. SQL Server puts each session's own process id
				// there.
				pkt[4] = 0; pkt[5] = 0x37; pkt[6] = m_packetId++; pkt[7] = 0;
				Array.Copy(data, off, pkt, 8, len);
				m_stream.Write(pkt, 0, pkt.Length);
				off += len;
			} while (off < data.Length);
			m_stream.Flush();
		}

		/// <summary>
		/// The client's pre-login options are never read, so every client gets the same reply. SQL
		/// Server answers according to what the client asked for, such as its encryption setting.
		/// </summary>
		void PreLogin(byte[] msg)
		{
			// answer: version, no encryption, no instance, no thread id, no MARS
			var opts = new List<(byte token, byte[] data)> {
				(0x00, new byte[] { 11, 0, 0x08, 0x34, 0, 0 }),
				(0x01, new byte[] { 0x02 }),
				(0x02, new byte[] { 0x00 }),
				(0x03, new byte[0]),
				(0x04, new byte[] { 0x00 }),
			};
			int headerLen = opts.Count * 5 + 1;
			var b = new TdsBuf();
			int off = headerLen;
			foreach (var o in opts)
			{
				b.Byte(o.token).Byte((byte)(off >> 8)).Byte((byte)off).Byte((byte)(o.data.Length >> 8)).Byte((byte)o.data.Length);
				off += o.data.Length;
			}
			b.Byte(0xFF);
			foreach (var o in opts) b.Raw(o.data);
			Send(b.ToArray());
		}

		static string DecodePassword(byte[] msg, int off, int chars)
		{
			var raw = new byte[chars * 2];
			for (int i = 0; i < raw.Length; i++)
			{
				byte x = (byte)(msg[off + i] ^ 0xA5);
				raw[i] = (byte)((x << 4) | (x >> 4));
			}
			return Encoding.Unicode.GetString(raw);
		}

		bool Login(byte[] msg)
		{
			var r = new TdsBuf(msg);
			uint tdsVersion = BitConverter.ToUInt32(msg, 4);
			int packetSize = BitConverter.ToInt32(msg, 8);
			string Str(int at) { int o = BitConverter.ToUInt16(msg, at), n = BitConverter.ToUInt16(msg, at + 2); return Encoding.Unicode.GetString(msg, o, n * 2); }
			string user = Str(40);
			int po = BitConverter.ToUInt16(msg, 44), pn = BitConverter.ToUInt16(msg, 46);
			string password = DecodePassword(msg, po, pn);
			string database = Str(68);
			var o = new TdsOut();
			// Only the single user name and password from the settings are accepted, unlike SQL
			// Server, which checks the login against its own logins.
			if (user != m_settings.User || password != m_settings.Password)
			{
				Engine.Log("login failed for '" + user + "'");
				o.Error(18456, "Login failed for user '" + user + "'.", 14, 1);
				Send(o.Finish());
				return false;
			}
			if (packetSize >= 512 && packetSize <= 32767) m_packetSize = packetSize;
			try
			{
				m_pg = new NpgsqlConnection(m_settings.PgConnection);
				m_pg.Open();
				m_engine = new Engine(m_pg, o);
				m_engine.SetLogin(user);
				Engine.LoadNames(m_pg);
				using (var cmd = new NpgsqlCommand("SET DateStyle = 'ISO, MDY'", m_pg)) cmd.ExecuteNonQuery();
				m_initialCatalog = string.IsNullOrEmpty(database) ? "master" : database;
				if (!m_engine.SchemaExists(m_initialCatalog))
				{
					o.Error(4060, "Cannot open database \"" + m_initialCatalog + "\" requested by the login. The login failed.", 11, 1);
					o.Error(18456, "Login failed for user '" + user + "'.", 14, 1);
					Send(o.Finish());
					return false;
				}
				m_engine.UseCatalog(m_initialCatalog, true);
			}
			catch (Exception e)
			{
				Engine.Log("login: " + e.Message);
				o.Error(18456, "Login failed for user '" + user + "'. " + e.Message, 14, 1);
				Send(o.Finish());
				return false;
			}
			o.EnvChangeBytes(7, TdsType.Collation, new byte[0]);
			o.EnvChange(2, "us_english", "");
			uint ver = (tdsVersion & 0xFF000000) == 0x74000000 || (tdsVersion & 0xFF000000) == 0x73000000 || (tdsVersion & 0xFF000000) == 0x72000000 ? tdsVersion : 0x74000004;
			if ((tdsVersion >> 24) < 0x72) ver = 0x74000004;
			o.LoginAck(ver);
			o.EnvChange(4, m_packetSize.ToString(), "4096");
			Send(o.Finish());
			return true;
		}

		// A pooled connection handed out again: the session's state goes back to that of the login.
		void ResetConnection(bool endTransaction)
		{
			if (m_engine == null) return;
			var o = new TdsOut();
			m_engine.Out = o;
			try
			{
				if (endTransaction && m_engine.TranCount > 0) m_engine.RollbackTran();
				if (!string.Equals(m_engine.Catalog, m_initialCatalog, StringComparison.OrdinalIgnoreCase)) m_engine.UseCatalog(m_initialCatalog, false);
				m_engine.ResetOptions();
			}
			catch (Exception e) { Engine.Log("reset: " + e.Message); }
		}

		TdsOut NewOut()
		{
			var o = new TdsOut { InTransaction = m_engine != null && m_engine.TranCount > 0 };
			if (m_engine != null) m_engine.Out = o;
			return o;
		}

		static int SkipHeaders(byte[] msg)
		{
			if (msg.Length < 4) return 0;
			int total = BitConverter.ToInt32(msg, 0);
			return total >= 4 && total <= msg.Length ? total : 0;
		}

		void Batch(byte[] msg)
		{
			var o = NewOut();
			int off = SkipHeaders(msg);
			string sql = Encoding.Unicode.GetString(msg, off, msg.Length - off);
			if (m_settings.Trace) Engine.Log("batch: " + sql);
			m_engine.RunBatch(sql);
			Send(o.Finish());
		}

		void Rpc(byte[] msg)
		{
			var o = NewOut();
			var r = new TdsBuf(msg) { Pos = SkipHeaders(msg) };
			try { RpcCalls(o, msg, r); }
			catch (Exception e)
			{
				Engine.Log("rpc request: " + e);
				o.Error(50000, e.Message);
				o.Done(TdsOut.DONEPROC, TdsOut.ERROR, 0, 0);
			}
			Send(o.Finish(TdsOut.DONEPROC));
		}

		void RpcCalls(TdsOut o, byte[] msg, TdsBuf r)
		{
			while (!r.Eof)
			{
				string name;
				int nameLen = r.UShort();
				if (nameLen == 0xFFFF)
				{
					int id = r.UShort();
					// Only these five ids get a procedure name. SQL Server also maps ids 1 to 9 to
					// its cursor procedures and id 14 to sp_prepexecrpc; here all of those become
					// a made-up "sp_procid" name instead.
					name = id == 10 ? "sp_executesql" : id == 11 ? "sp_prepare" : id == 12 ? "sp_execute" : id == 13 ? "sp_prepexec" : id == 15 ? "sp_unprepare" : "sp_procid" + id;
				}
				else name = r.Chars(nameLen);
				r.UShort(); // option flags
				var args = new List<ProcArg>();
				var ordinals = new List<int>();
				int ordinal = 0;
				while (!r.Eof)
				{
					byte peek = msg[r.Pos];
					if (peek == 0xFF || peek == 0x80 || peek == 0xFE) break;
					string pname = r.BVarChar();
					byte flags = r.Byte();
					var type = TdsType.ReadInfo(r);
					object value = type.ReadValue(r);
					args.Add(new ProcArg { Name = pname.Length > 0 ? pname : null, Value = value is long l && (type.Type == TdsType.INTN || type.Type == TdsType.INT4 || type.Type == TdsType.INT2 || type.Type == TdsType.INT1) ? (object)l : value, Output = (flags & 0x01) != 0, Type = type });
					ordinals.Add(ordinal++);
				}
				if (m_settings.Trace) Engine.Log("rpc: " + name + " " + string.Join(", ", args.Select(a => a.Name + "=" + (a.Value is string s && s.Length > 300 ? s.Substring(0, 300) : a.Value))));
				RunRpc(o, name, args);
				if (!r.Eof && (msg[r.Pos] == 0xFF || msg[r.Pos] == 0x80 || msg[r.Pos] == 0xFE)) r.Byte(); else break;
			}
		}

		void RunRpc(TdsOut o, string name, List<ProcArg> args)
		{
			string proc = name;
			int dot = proc.LastIndexOf('.');
			if (dot >= 0) proc = proc.Substring(dot + 1);
			proc = proc.Trim('[', ']');
			int rc = 0;
			bool failed = false;
			// procedure parameters typed by the client become variables of that type
			foreach (var a in args) if (a.Type != null && a.Value is long lv && a.Type.SqlName != "bigint") a.Value = (int)lv;
			bool guard = m_engine.BeginGuard();
			try
			{
				var scope = new Scope { InProc = true };
				m_engine.CurrentModuleText = null;
				rc = m_engine.CallProcedure(proc, args, scope);
				m_engine.EndGuard(guard, false);
			}
			catch (TsqlException e) { m_engine.EndGuard(guard, false); o.Error(e.Number, e.Message, e.Severity, 1, proc); failed = true; }
			catch (PostgresException e) { m_engine.EndGuard(guard, !m_engine.Recovered); m_engine.Recovered = false; o.Error(Engine.MapPg(e), Engine.MessageFor(e, m_engine.Catalog), 16, 1, proc); Engine.Log("pg error in " + proc + ": " + e.MessageText); failed = true; }
			catch (Exception e)
			{
				Engine.Log("call failed: " + e);
				m_engine.EndGuard(guard, false);
				o.Error(50000, e.Message, 16, 1, proc); failed = true;
			}
			o.ReturnStatus(failed ? -6 : rc);
			for (int k = 0; k < args.Count; k++)
			{
				var a = args[k];
				if (!a.Output) continue;
				o.ReturnValue(k, a.Name ?? "", a.Type, failed ? DBNull.Value : ToClient(a.Result, a.Type));
			}
			o.Done(TdsOut.DONEPROC, failed ? TdsOut.ERROR : (ushort)0, 0, 0);
		}

		static object ToClient(object v, TdsType t)
		{
			if (v == null || v is DBNull) return DBNull.Value;
			return Engine.Coerce(v, t.SqlName);
		}

		void TransactionManager(byte[] msg)
		{
			var o = NewOut();
			var r = new TdsBuf(msg) { Pos = SkipHeaders(msg) };
			int req = r.UShort();
			try
			{
				switch (req)
				{
					case 5: m_engine.BeginTran(); break;              // TM_BEGIN_XACT
					case 7:                                           // TM_COMMIT_XACT
						if (m_engine.TranCount > 0) { m_engine.TranCount = 1; m_engine.CommitTran(); }
						break;
					case 8:                                           // TM_ROLLBACK_XACT
						if (m_engine.TranCount > 0) m_engine.RollbackTran();
						break;
					// TM_SAVE_XACT is answered with a plain DONE and no savepoint is made, unlike
					// SQL Server, which saves the transaction under the given name.
					case 9: break;                                    // TM_SAVE_XACT
					default: o.Error(50000, "Unsupported transaction request " + req); break;
				}
			}
			catch (TsqlException e) { o.Error(e.Number, e.Message); }
			catch (PostgresException e) { o.Error(Engine.MapPg(e), e.MessageText); }
			catch (NpgsqlException e) { o.Error(50000, e.Message); }
			o.Done(TdsOut.DONE, 0, 0, 0);
			Send(o.Finish());
		}
	}
}
