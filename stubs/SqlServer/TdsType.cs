// Part of the SQL Server stand-in (see Program.cs): TDS TYPE_INFO descriptions, and reading and writing values of them.
using System.Text;

namespace SqlServerStandIn
{
	public class TdsType
	{
		public const byte INTN = 0x26, BITN = 0x68, FLTN = 0x6D, DECIMALN = 0x6A, NUMERICN = 0x6C, DATETIMN = 0x6F, MONEYN = 0x6E,
			NVARCHAR = 0xE7, NCHAR = 0xEF, BIGVARCHR = 0xA7, BIGCHAR = 0xAF, BIGVARBIN = 0xA5, BIGBINARY = 0xAD, GUID = 0x24,
			TEXT = 0x23, NTEXT = 0x63, IMAGE = 0x22, DATEN = 0x28, TIMEN = 0x29, DATETIME2N = 0x2A, DATETIMEOFFSETN = 0x2B,
			INT1 = 0x30, BIT = 0x32, INT2 = 0x34, INT4 = 0x38, DATETIM4 = 0x3A, FLT4 = 0x3B, MONEY = 0x3C, DATETIME = 0x3D,
			FLT8 = 0x3E, MONEY4 = 0x7A, INT8 = 0x7F, XML = 0xF1, NULLTYPE = 0x1F;

		public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS

		public byte Type;
		public int MaxLen;       // length from TYPE_INFO (bytes); 0xFFFF for (max)
		public byte Precision, Scale;
		public byte[] Coll;

		public bool IsPlp => (Type == NVARCHAR || Type == BIGVARCHR || Type == BIGVARBIN) && MaxLen == 0xFFFF || Type == XML;

		public static TdsType Int(int size) => new TdsType { Type = INTN, MaxLen = size };
		public static TdsType Bit() => new TdsType { Type = BITN, MaxLen = 1 };
		public static TdsType Float(int size) => new TdsType { Type = FLTN, MaxLen = size };
		public static TdsType Decimal(byte prec, byte scale) => new TdsType { Type = DECIMALN, MaxLen = 17, Precision = prec, Scale = scale };
		public static TdsType DateTime() => new TdsType { Type = DATETIMN, MaxLen = 8 };
		public static TdsType NVarChar(int chars) => new TdsType { Type = NVARCHAR, MaxLen = chars > 4000 ? 0xFFFF : chars * 2, Coll = Collation };
		public static TdsType VarBinary() => new TdsType { Type = BIGVARBIN, MaxLen = 0xFFFF };
		public static TdsType Guid() => new TdsType { Type = GUID, MaxLen = 16 };

		// SQL Server type name for the type (used for sp_executesql parameter declarations and schema)
		public string SqlName
		{
			get
			{
				switch (Type)
				{
					case INTN: case INT4: case INT1: case INT2: case INT8:
						int l = Type == INTN ? MaxLen : Type == INT1 ? 1 : Type == INT2 ? 2 : Type == INT8 ? 8 : 4;
						return l == 8 ? "bigint" : l == 2 ? "smallint" : l == 1 ? "tinyint" : "int";
					case BITN: case BIT: return "bit";
					case FLTN: case FLT8: case FLT4: return (Type == FLT4 || Type == FLTN && MaxLen == 4) ? "real" : "float";
					case DECIMALN: case NUMERICN: return "decimal(" + Precision + "," + Scale + ")";
					case MONEYN: case MONEY: case MONEY4: return "money";
					// DATEN and DATETIME2N are named "datetime" here, so a date gains a time part
					// and a datetime2 loses its finer fractions. SQL Server keeps date and
					// datetime2 as their own types.
					case DATETIMN: case DATETIME: case DATETIM4: case DATEN: case DATETIME2N: return "datetime";
					case TIMEN: return "time";
					case DATETIMEOFFSETN: return "datetimeoffset";
					case NVARCHAR: case NCHAR: case NTEXT: case XML: return "nvarchar";
					case BIGVARCHR: case BIGCHAR: case TEXT: return "varchar";
					case BIGVARBIN: case BIGBINARY: case IMAGE: return "varbinary";
					case GUID: return "uniqueidentifier";
				}
				return "sql_variant";
			}
		}

		public static TdsType ReadInfo(TdsBuf r)
		{
			var t = new TdsType { Type = r.Byte() };
			switch (t.Type)
			{
				case NULLTYPE: case INT1: case BIT: case INT2: case INT4: case DATETIM4: case FLT4: case MONEY: case DATETIME: case FLT8: case MONEY4: case INT8:
					t.MaxLen = t.Type == INT1 || t.Type == BIT ? 1 : t.Type == INT2 ? 2 : t.Type == INT8 || t.Type == FLT8 || t.Type == MONEY || t.Type == DATETIME ? 8 : t.Type == NULLTYPE ? 0 : 4;
					break;
				case INTN: case BITN: case FLTN: case DATETIMN: case MONEYN: case GUID:
					t.MaxLen = r.Byte();
					break;
				case DECIMALN: case NUMERICN:
					t.MaxLen = r.Byte(); t.Precision = r.Byte(); t.Scale = r.Byte();
					break;
				case DATEN:
					break;
				case TIMEN: case DATETIME2N: case DATETIMEOFFSETN:
					t.Scale = r.Byte();
					break;
				case NVARCHAR: case NCHAR: case BIGVARCHR: case BIGCHAR:
					t.MaxLen = r.UShort(); t.Coll = r.Bytes(5);
					break;
				case BIGVARBIN: case BIGBINARY:
					t.MaxLen = r.UShort();
					break;
				case TEXT: case NTEXT:
					t.MaxLen = r.Int(); t.Coll = r.Bytes(5);
					break;
				case IMAGE:
					t.MaxLen = r.Int();
					break;
				case XML:
					if (r.Byte() != 0) { r.BVarChar(); r.BVarChar(); r.UsVarChar(); }
					break;
				default:
					throw new Exception("Unsupported parameter type 0x" + t.Type.ToString("X2"));
			}
			return t;
		}

		public void WriteInfo(TdsBuf w)
		{
			w.Byte(Type);
			switch (Type)
			{
				case INTN: case BITN: case FLTN: case DATETIMN: case MONEYN: case GUID:
					w.Byte((byte)MaxLen); break;
				case DECIMALN: case NUMERICN:
					w.Byte((byte)MaxLen); w.Byte(Precision); w.Byte(Scale); break;
				case NVARCHAR: case NCHAR: case BIGVARCHR: case BIGCHAR:
					w.UShort(MaxLen); w.Raw(Coll ?? Collation); break;
				case BIGVARBIN: case BIGBINARY:
					w.UShort(MaxLen); break;
				case TIMEN: case DATETIME2N: case DATETIMEOFFSETN:
					w.Byte(Scale); break;
				case DATEN: break;
				default:
					if (Type == INT1 || Type == BIT || Type == INT2 || Type == INT4 || Type == INT8 || Type == FLT8 || Type == FLT4 || Type == DATETIME || Type == MONEY || Type == MONEY4 || Type == DATETIM4) break;
					throw new Exception("cannot describe type 0x" + Type.ToString("X2"));
			}
		}

		static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

		public object ReadValue(TdsBuf r)
		{
			switch (Type)
			{
				case NULLTYPE: return DBNull.Value;
				case INT1: return (long)r.Byte();
				case BIT: return r.Byte() != 0;
				case INT2: return (long)(short)r.UShort();
				case INT4: return (long)r.Int();
				case INT8: return r.Long();
				case FLT4: return (double)BitConverter.ToSingle(r.Bytes(4), 0);
				case FLT8: return BitConverter.ToDouble(r.Bytes(8), 0);
				case DATETIME: return ReadDateTime(r, 8);
				case DATETIM4: return ReadDateTime(r, 4);
				case MONEY: return ReadMoney(r, 8);
				case MONEY4: return ReadMoney(r, 4);
				case INTN:
					{
						int len = r.Byte();
						if (len == 0) return DBNull.Value;
						return len == 1 ? r.Byte() : len == 2 ? (long)(short)r.UShort() : len == 4 ? (long)r.Int() : r.Long();
					}
				case BITN: { int len = r.Byte(); if (len == 0) return DBNull.Value; return r.Byte() != 0; }
				case FLTN:
					{
						int len = r.Byte();
						if (len == 0) return DBNull.Value;
						return len == 4 ? (double)BitConverter.ToSingle(r.Bytes(4), 0) : BitConverter.ToDouble(r.Bytes(8), 0);
					}
				case MONEYN: { int len = r.Byte(); if (len == 0) return DBNull.Value; return ReadMoney(r, len); }
				case DATETIMN: { int len = r.Byte(); if (len == 0) return DBNull.Value; return ReadDateTime(r, len); }
				case GUID: { int len = r.Byte(); if (len == 0) return DBNull.Value; return new System.Guid(r.Bytes(16)); }
				case DECIMALN: case NUMERICN:
					{
						int len = r.Byte();
						if (len == 0) return DBNull.Value;
						bool pos = r.Byte() == 1;
						var mag = r.Bytes(len - 1);
						var big = new System.Numerics.BigInteger(mag.Concat(new byte[] { 0 }).ToArray());
						decimal d = (decimal)big;
						for (int i = 0; i < Scale; i++) d /= 10m;
						return pos ? d : -d;
					}
				case DATEN:
					{
						int len = r.Byte(); if (len == 0) return DBNull.Value;
						var b = r.Bytes(3); int days = b[0] | b[1] << 8 | b[2] << 16;
						return new DateTime(1, 1, 1).AddDays(days);
					}
				case DATETIME2N: case TIMEN: case DATETIMEOFFSETN:
					{
						int len = r.Byte(); if (len == 0) return DBNull.Value;
						var b = r.Bytes(len);
						int tlen = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
						long ticks = 0;
						for (int i = tlen - 1; i >= 0; i--) ticks = ticks << 8 | b[i];
						for (int i = Scale; i < 7; i++) ticks *= 10;
						if (Type == TIMEN) return new TimeSpan(ticks);
						int days = b[tlen] | b[tlen + 1] << 8 | b[tlen + 2] << 16;
						return new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks);
					}
				case NVARCHAR: case NCHAR: case BIGVARCHR: case BIGCHAR: case BIGVARBIN: case BIGBINARY: case XML:
					{
						byte[] data;
						if (IsPlp)
						{
							ulong total = r.ULong();
							if (total == 0xFFFFFFFFFFFFFFFF) return DBNull.Value;
							var ms = new MemoryStream();
							while (true) { int chunk = r.Int(); if (chunk == 0) break; ms.Write(r.Bytes(chunk)); }
							data = ms.ToArray();
						}
						else
						{
							int len = r.UShort();
							if (len == 0xFFFF) return DBNull.Value;
							data = r.Bytes(len);
						}
						return Decode(data);
					}
				case TEXT: case NTEXT: case IMAGE:
					{
						int len = r.Int();
						if (len == -1) return DBNull.Value;
						return Decode(r.Bytes(len));
					}
			}
			throw new Exception("Unsupported value type 0x" + Type.ToString("X2"));
		}

		object Decode(byte[] data)
		{
			if (Type == NVARCHAR || Type == NCHAR || Type == NTEXT || Type == XML) return Encoding.Unicode.GetString(data);
			// Single-byte strings are always decoded as Latin-1 here, whatever collation arrived
			// in TYPE_INFO, while SQL Server uses the collation's code page.
			if (Type == BIGVARCHR || Type == BIGCHAR || Type == TEXT) return Encoding.Latin1.GetString(data);
			return data;
		}

		static DateTime ReadDateTime(TdsBuf r, int len)
		{
			if (len == 4) { int d = r.UShort(); int m = r.UShort(); return Base1900.AddDays(d).AddMinutes(m); }
			int days = r.Int(); uint ticks = (uint)r.Int();
			return Base1900.AddDays(days).AddMilliseconds(Math.Round(ticks * 10.0 / 3.0));
		}

		static decimal ReadMoney(TdsBuf r, int len)
		{
			if (len == 4) return r.Int() / 10000m;
			long hi = (uint)r.Int(); long lo = (uint)r.Int();
			return ((hi << 32) | lo) / 10000m;
		}

		public void WriteValue(TdsBuf w, object v)
		{
			bool isNull = v == null || v is DBNull;
			switch (Type)
			{
				case INTN:
					if (isNull) { w.Byte(0); return; }
					w.Byte((byte)MaxLen);
					long l = Convert.ToInt64(v is bool b0 ? (b0 ? 1 : 0) : v);
					if (MaxLen == 1) w.Byte((byte)l); else if (MaxLen == 2) w.UShort((ushort)(short)l); else if (MaxLen == 4) w.Int((int)l); else w.Long(l);
					return;
				case BITN:
					if (isNull) { w.Byte(0); return; }
					w.Byte(1); w.Byte((byte)(Convert.ToBoolean(v is string s0 ? (object)(s0 == "1" || s0.Equals("true", StringComparison.OrdinalIgnoreCase)) : v) ? 1 : 0));
					return;
				case FLTN:
					if (isNull) { w.Byte(0); return; }
					w.Byte((byte)MaxLen);
					if (MaxLen == 4) w.Raw(BitConverter.GetBytes(Convert.ToSingle(v))); else w.Raw(BitConverter.GetBytes(Convert.ToDouble(v)));
					return;
				case MONEYN:
					if (isNull) { w.Byte(0); return; }
					{
						long m = (long)(Convert.ToDecimal(v) * 10000m);
						w.Byte((byte)MaxLen);
						if (MaxLen == 4) w.Int((int)m); else { w.Int((int)(m >> 32)); w.Int((int)m); }
					}
					return;
				case DECIMALN: case NUMERICN:
					{
						if (isNull) { w.Byte(0); return; }
						decimal d = Convert.ToDecimal(v);
						d = Math.Round(d, Scale, MidpointRounding.AwayFromZero);
						var big = new System.Numerics.BigInteger(Math.Abs(d) * Pow10(Scale));
						var mag = big.ToByteArray();
						var data = new byte[MaxLen - 1];
						Array.Copy(mag, data, Math.Min(mag.Length, data.Length));
						w.Byte((byte)MaxLen); w.Byte((byte)(d < 0 ? 0 : 1)); w.Raw(data);
						return;
					}
				case DATETIMN:
					{
						if (isNull) { w.Byte(0); return; }
						DateTime dt = v is DateTime dd ? dd : v is DateTimeOffset dto ? dto.DateTime : Convert.ToDateTime(v, System.Globalization.CultureInfo.InvariantCulture);
						// Values earlier than 1753-01-01, which SQL Server's datetime cannot hold,
						// become 1753-01-01 here instead of raising an out-of-range error.
						if (dt < Base1900.AddYears(-147)) dt = new DateTime(1753, 1, 1);
						int days = (int)Math.Floor((dt - Base1900).TotalDays);
						var rest = dt - Base1900.AddDays(days);
						uint ticks = (uint)Math.Round(rest.TotalMilliseconds * 0.3);
						if (MaxLen == 4) { w.Byte(4); w.UShort((ushort)days); w.UShort((ushort)rest.TotalMinutes); return; }
						w.Byte(8); w.Int(days); w.Int((int)ticks);
						return;
					}
				case GUID:
					if (isNull) { w.Byte(0); return; }
					w.Byte(16); w.Raw((v is System.Guid g ? g : System.Guid.Parse(v.ToString())).ToByteArray());
					return;
				case NVARCHAR: case NCHAR: case BIGVARCHR: case BIGCHAR: case BIGVARBIN: case BIGBINARY: case XML:
					{
						byte[] data = isNull ? null : Encode(v);
						if (IsPlp)
						{
							if (data == null) { w.Long(-1); return; }
							w.Long(data.Length);
							if (data.Length > 0) { w.Int(data.Length); w.Raw(data); }
							w.Int(0);
							return;
						}
						if (data == null) { w.UShort(0xFFFF); return; }
						if (data.Length > MaxLen) data = data.Take(MaxLen).ToArray();
						w.UShort(data.Length); w.Raw(data);
						return;
					}
				case TEXT: case NTEXT: case IMAGE:
					{
						if (isNull) { w.Byte(0); return; }
						byte[] data = Encode(v);
						// The 16-byte text pointer and the 8-byte timestamp are zero-filled here,
						// whereas SQL Server sends real values for them with each text, ntext or
						// image value.
						w.Byte(16); w.Raw(new byte[16]); w.Raw(new byte[8]); w.Int(data.Length); w.Raw(data);
						return;
					}
			}
			throw new Exception("cannot write type 0x" + Type.ToString("X2"));
		}

		static decimal Pow10(int n) { decimal d = 1; for (int i = 0; i < n; i++) d *= 10; return d; }

		byte[] Encode(object v)
		{
			if (v is byte[] bytes) return bytes;
			string s = v is bool b ? (b ? "1" : "0") : v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss.fff") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
			if (Type == BIGVARBIN || Type == BIGBINARY || Type == IMAGE) return Encoding.UTF8.GetBytes(s);
			if (Type == BIGVARCHR || Type == BIGCHAR || Type == TEXT) return Encoding.Latin1.GetBytes(s);
			return Encoding.Unicode.GetBytes(s);
		}
	}
}
