using System;
using System.IO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace GetBinaryStream
{
	/// <summary>
	/// Reads a downloaded tachograph file (.DDD/.V1B/...) as the byte array that
	/// GenerateXMLStream.GetDCXMLStream / GetVUXMLStream parse.
	/// </summary>
	public class GetBinaryStream
	{
		/// <summary>
		/// The whole file, or null when it cannot be read (the parser then returns "").
		/// </summary>
		public byte[] GetBinarystreamFromFile(string p_strFilePath)
		{
			Logger.GetInstance().Log("Enter Function", "GetBinarystreamFromFile", "GetBinaryStream.cs");
			try
			{
				return File.ReadAllBytes(p_strFilePath);
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "GetBinarystreamFromFile", "GetBinaryStream.cs");
				return null;
			}
		}
	}
}
