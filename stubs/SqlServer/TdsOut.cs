// Part of the SQL Server stand-in (see Program.cs): writes the TDS token stream of one response.
using System.Text;

namespace SqlServerStandIn
{
	public class TdsOut
	{
		public const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
		public const ushort MORE = 0x01, ERROR = 0x02, INXACT = 0x04, COUNT = 0x10, ATTN = 0x20;

		TdsBuf m_buf = new TdsBuf();
		int m_lastDone = -1;
		bool m_errorPending;
		public List<string> Errors = new List<string>();
		public bool InTransaction;

		public bool Empty => m_buf.Length == 0;

		public void Error(int number, string msg, byte severity = 16, byte state = 1, string proc = "", int line = 1)
		{
			Errors.Add(number + ": " + msg);
			var b = new TdsBuf();
			// The server name field is always "localhost" here, in every ERROR and INFO token,
			// unlike SQL Server, which sends its own server name there.
			b.Int(number).Byte(state).Byte(severity).UsVarChar(msg).BVarChar("localhost").BVarChar(proc ?? "").Int(line);
			Token(0xAA, b.ToArray());
			if (severity > 10) m_errorPending = true;
		}

		public void Info(int number, string msg) { var b = new TdsBuf(); b.Int(number).Byte(1).Byte(0).UsVarChar(msg).BVarChar("localhost").BVarChar("").Int(1); Token(0xAB, b.ToArray()); }

		void Token(byte token, byte[] body) { m_buf.Byte(token).UShort(body.Length).Raw(body); }

		public void EnvChange(byte type, string newVal, string oldVal)
		{
			var b = new TdsBuf(); b.Byte(type).BVarChar(newVal).BVarChar(oldVal); Token(0xE3, b.ToArray());
		}

		public void EnvChangeBytes(byte type, byte[] newVal, byte[] oldVal)
		{
			var b = new TdsBuf(); b.Byte(type).Byte((byte)newVal.Length).Raw(newVal).Byte((byte)oldVal.Length).Raw(oldVal); Token(0xE3, b.ToArray());
		}

		public void LoginAck(uint tdsVersion)
		{
			var b = new TdsBuf();
			b.Byte(1).Byte((byte)(tdsVersion >> 24)).Byte((byte)(tdsVersion >> 16)).Byte((byte)(tdsVersion >> 8)).Byte((byte)tdsVersion);
			// The product name and version bytes in LOGINACK are the same fixed values for every
			// login, unlike SQL Server, which reports its own build.
			b.BVarChar("Microsoft SQL Server").Byte(11).Byte(0).Byte(0x08).Byte(0x34);
			Token(0xAD, b.ToArray());
		}

		public void ColMetadata(List<Column> cols)
		{
			m_buf.Byte(0x81).UShort(cols.Count);
			foreach (var c in cols)
			{
				m_buf.Int(0);
				int flags = (c.Nullable ? 0x01 : 0) | (c.Updatable ? 0x08 : 0) | (c.Identity ? 0x10 : 0);
				m_buf.UShort(flags);
				c.Type.WriteInfo(m_buf);
				m_buf.BVarChar(c.Name);
			}
		}

		public void Browse(List<string> tables, List<Column> cols)
		{
			var b = new TdsBuf();
			foreach (var t in tables) b.Byte(1).UsVarChar(t);
			Token(0xA4, b.ToArray());
			b = new TdsBuf();
			for (int i = 0; i < cols.Count; i++)
			{
				var c = cols[i];
				byte status = 0;
				if (c.TableNum == 0) status |= 0x04;
				if (c.IsKey) status |= 0x08;
				if (c.Hidden) status |= 0x10;
				bool diff = c.TableNum != 0 && c.BaseColumn != null && !string.Equals(c.BaseColumn, c.Name, StringComparison.Ordinal);
				if (diff) status |= 0x20;
				b.Byte((byte)(i + 1)).Byte((byte)c.TableNum).Byte(status);
				if (diff) b.BVarChar(c.BaseColumn);
			}
			Token(0xA5, b.ToArray());
		}

		public void Row(List<Column> cols, object[] values)
		{
			m_buf.Byte(0xD1);
			for (int i = 0; i < cols.Count; i++) cols[i].Type.WriteValue(m_buf, values[i]);
		}

		public void Done(byte token, ushort status, ushort curCmd, long count)
		{
			if (m_errorPending) { status |= ERROR; m_errorPending = false; }
			if (InTransaction) status |= INXACT;
			m_lastDone = m_buf.Length;
			m_buf.Byte(token).UShort(status | MORE).UShort(curCmd).Long(count);
		}

		public void ReturnStatus(int value) { m_buf.Byte(0x79).Int(value); }

		public void ReturnValue(int ordinal, string name, TdsType type, object value)
		{
			m_buf.Byte(0xAC).UShort(ordinal).BVarChar(name).Byte(0x01).Int(0).UShort(0x01);
			type.WriteInfo(m_buf);
			type.WriteValue(m_buf, value);
		}

		public void Raw(byte[] b) { m_buf.Raw(b); }

		// Completes the response: the last DONE carries no MORE bit.
		public byte[] Finish(byte finalToken = DONE)
		{
			if (m_lastDone < 0 || m_lastDone != m_buf.Length - 13 || m_errorPending) Done(finalToken, 0, 0, 0);
			var data = m_buf.ToArray();
			data[m_lastDone + 1] &= unchecked((byte)~MORE);
			m_buf = new TdsBuf();
			m_lastDone = -1;
			m_errorPending = false;
			return data;
		}
	}
}
