using System;
using System.Text;

namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Base32 text (RFC 4648 alphabet A-Z, 2-7, no padding) for the software, revocation and
	/// confirmation keys that the user types.
	/// </summary>
	public class Base32
	{
		private const string ALPHABET = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

		protected Base32()
		{
		}

		/// <summary>
		/// Five bits a character; the bits left over at the end are dropped.
		/// </summary>
		public static string ToBase32String(byte[] bytData)
		{
			StringBuilder sb = new StringBuilder();
			int buffer = 0;
			int bits = 0;
			foreach (byte b in bytData)
			{
				buffer = (buffer << 8) | b;
				bits += 8;
				while (bits >= 5)
				{
					sb.Append(ALPHABET[(buffer >> (bits - 5)) & 31]);
					bits -= 5;
				}
			}
			if (bits > 0)
			{
				sb.Append(ALPHABET[(buffer << (5 - bits)) & 31]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Reverses ToBase32String (case-insensitive). A character outside the alphabet throws
		/// FormatException.
		/// </summary>
		public static byte[] FromBase32String(string strText)
		{
			string text = strText.Trim().TrimEnd('=').ToUpperInvariant();
			byte[] result = new byte[text.Length * 5 / 8];
			int buffer = 0;
			int bits = 0;
			int index = 0;
			foreach (char c in text)
			{
				int value = ALPHABET.IndexOf(c);
				if (value < 0)
				{
					throw new FormatException("Invalid Base32 character '" + c + "'");
				}
				buffer = (buffer << 5) | value;
				bits += 5;
				if (bits >= 8)
				{
					result[index++] = (byte)((buffer >> (bits - 8)) & 0xFF);
					bits -= 8;
				}
			}
			return result;
		}
	}
}
