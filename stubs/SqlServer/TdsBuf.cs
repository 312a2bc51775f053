// Part of the SQL Server stand-in (see Program.cs): a little-endian byte buffer for reading and writing TDS messages.
using System.Text;

namespace SqlServerStandIn
{
	public class TdsBuf
	{
		readonly MemoryStream m_ms;
		readonly byte[] m_data;
		public int Pos;

		public TdsBuf() { m_ms = new MemoryStream(); }
		public TdsBuf(byte[] data) { m_data = data; }

		public int Length => m_data != null ? m_data.Length : (int)m_ms.Length;
		public bool Eof => Pos >= m_data.Length;
		public byte[] ToArray() => m_ms.ToArray();

		// reading
		public byte Byte() => m_data[Pos++];
		public ushort UShort() { ushort v = (ushort)(m_data[Pos] | m_data[Pos + 1] << 8); Pos += 2; return v; }
		public int Int() { int v = BitConverter.ToInt32(m_data, Pos); Pos += 4; return v; }
		public long Long() { long v = BitConverter.ToInt64(m_data, Pos); Pos += 8; return v; }
		public ulong ULong() { ulong v = BitConverter.ToUInt64(m_data, Pos); Pos += 8; return v; }
		public byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(m_data, Pos, b, 0, n); Pos += n; return b; }
		public string Chars(int n) { string s = Encoding.Unicode.GetString(m_data, Pos, n * 2); Pos += n * 2; return s; }
		public string BVarChar() => Chars(Byte());
		public string UsVarChar() => Chars(UShort());

		// writing
		public TdsBuf Byte(byte b) { m_ms.WriteByte(b); return this; }
		public TdsBuf UShort(int v) { m_ms.WriteByte((byte)v); m_ms.WriteByte((byte)(v >> 8)); return this; }
		public TdsBuf Int(int v) { m_ms.Write(BitConverter.GetBytes(v)); return this; }
		public TdsBuf Long(long v) { m_ms.Write(BitConverter.GetBytes(v)); return this; }
		public TdsBuf Raw(byte[] b) { m_ms.Write(b); return this; }
		/// <summary>
		/// A string over 255 characters gets a length byte that wraps with no error, since a TDS
		/// B_VARCHAR carries a one-byte character count.
		/// </summary>
		public TdsBuf BVarChar(string s) { s ??= ""; m_ms.WriteByte((byte)s.Length); m_ms.Write(Encoding.Unicode.GetBytes(s)); return this; }
		public TdsBuf UsVarChar(string s) { s ??= ""; UShort(s.Length); m_ms.Write(Encoding.Unicode.GetBytes(s)); return this; }
	}
}
