using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Encrypts the stored user passwords and the database credentials kept in the registry,
	/// and packs key strings into bytes and back. Encrypt is AES-256 in CBC mode with PKCS7
	/// padding over the UTF-8 text, with a key and IV derived (SHA-256) from the program's
	/// fixed pass phrase, written as Base64. The same text always gives the same result, so
	/// stored passwords are compared by encrypting what the user types.
	/// </summary>
	public class EncryptionHandler
	{
		private const string PASS_PHRASE = "TISOffice.Common.EncryptionHandler";

		protected EncryptionHandler()
		{
		}

		/// <summary>
		/// Returns the Base64 form of the encrypted text; null gives "".
		/// </summary>
		public static string Encrypt(string strText)
		{
			if (strText == null)
			{
				return "";
			}
			using (Aes aes = CreateAes())
			using (ICryptoTransform encryptor = aes.CreateEncryptor())
			{
				byte[] plain = Encoding.UTF8.GetBytes(strText);
				return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
			}
		}

		/// <summary>
		/// Reverses Encrypt. Text that Encrypt did not produce gives "" (and is logged).
		/// </summary>
		public static string Decrypt(string strText)
		{
			if (strText == null || strText.Length == 0)
			{
				return "";
			}
			try
			{
				using (Aes aes = CreateAes())
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					byte[] cipher = Convert.FromBase64String(strText);
					return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "Decrypt", "EncryptionHandler");
				return "";
			}
		}

		/// <summary>
		/// Writes each character as two hexadecimal digits: "A1" gives "4131".
		/// </summary>
		public static string ConvertToHex(string strText)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.ASCII.GetBytes(strText))
			{
				sb.Append(b.ToString("X2"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Reverses ConvertToHex: "4131" gives "A1". Throws FormatException on text that is not
		/// pairs of hexadecimal digits.
		/// </summary>
		public static string ConvertFromHex(string strHex)
		{
			if (strHex.Length % 2 != 0)
			{
				throw new FormatException("Hexadecimal text of odd length");
			}
			byte[] bytes = new byte[strHex.Length / 2];
			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] = Convert.ToByte(strHex.Substring(i * 2, 2), 16);
			}
			return Encoding.ASCII.GetString(bytes);
		}

		/// <summary>
		/// Deflate-compresses the ASCII text.
		/// </summary>
		public static byte[] Compress(string strText)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress))
				{
					byte[] bytes = Encoding.ASCII.GetBytes(strText);
					deflate.Write(bytes, 0, bytes.Length);
				}
				return output.ToArray();
			}
		}

		/// <summary>
		/// Reverses Compress. Bytes that Compress did not produce throw (InvalidDataException).
		/// </summary>
		public static string Decompress(byte[] bytData)
		{
			using (DeflateStream deflate = new DeflateStream(new MemoryStream(bytData), CompressionMode.Decompress))
			using (StreamReader reader = new StreamReader(deflate, Encoding.ASCII))
			{
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// Four decimal digits: the CRC-16 (CCITT) of the ASCII text, modulo 10000.
		/// </summary>
		public static string CheckSum(string strText)
		{
			int crc = 0xFFFF;
			foreach (byte b in Encoding.ASCII.GetBytes(strText))
			{
				crc ^= b << 8;
				for (int i = 0; i < 8; i++)
				{
					crc = (crc & 0x8000) != 0 ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
				}
			}
			return (crc % 10000).ToString("D4");
		}

		private static Aes CreateAes()
		{
			Aes aes = Aes.Create();
			using (SHA256 sha = SHA256.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(PASS_PHRASE));
				aes.Key = hash;
				byte[] iv = new byte[16];
				Array.Copy(sha.ComputeHash(hash), iv, 16);
				aes.IV = iv;
			}
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			return aes;
		}
	}
}
