/*
 * Passes the download screens' requests straight to DBDownLoadData and returns its codes and
 * strings unchanged. These cover download settings, company details, file paths and stored files.
 * Each call builds its own data-layer object and the class keeps no state, so its methods can be
 * called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
	/// <summary>
	/// Business object for the DownLoadData operations: each method creates DBDownLoadData and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// </summary>
	public class BODownLoadData
	{
		public int GetDownloadMulVal(String strUserID, ref DataSet dsDownMulVal)
		{
			DBDownLoadData dbCall = new DBDownLoadData();
			return dbCall.GetDownloadMulVal(strUserID, ref dsDownMulVal);
		}

		public string GetFilePath(string Filepath)
		{
			DBDownLoadData dbCall = new DBDownLoadData();
			return dbCall.GetFilePath(Filepath);
		}

		public string GetInternalfilenameNew(string originalfilename)
		{
			DBDownLoadData dbCall = new DBDownLoadData();
			return dbCall.GetInternalfilenameNew(originalfilename);
		}

		public int InsertFileInIFS(string[] arrFileInfo, int iFileIdInserted)
		{
			DBDownLoadData dbCall = new DBDownLoadData();
			return dbCall.InsertFileInIFS(arrFileInfo, iFileIdInserted);
		}

		public int InsertFileInfoDB(Byte[] bytearrBinaryFile)
		{
			DBDownLoadData dbCall = new DBDownLoadData();
			return dbCall.InsertFileInfoDB(bytearrBinaryFile);
		}

		public int SaveDownOptDC(String strUserID, VODownLoadOptions voDownOpt)
		{
			DBDownLoadData dbCall = new DBDownLoadData();
			return dbCall.SaveDownOptDC(strUserID, voDownOpt);
		}

		public int SaveDownOptTrans(String strUserID, VODownLoadOptions voDownOpt)
		{
			DBDownLoadData dbCall = new DBDownLoadData();
			return dbCall.SaveDownOptTrans(strUserID, voDownOpt);
		}

		/// <summary>
		/// The method name differs in case from the data layer's GetCompanyDetails, so callers must
		/// use this spelling.
		/// </summary>
		public int GetCompanydetails(ref System.Data.DataSet dataset)
		{
			DBDownLoadData dbCall = new DBDownLoadData();
			return dbCall.GetCompanyDetails(ref dataset);
		}

		/// <summary>
		/// C# needs an out parameter assigned here and a ref argument definitely assigned, so the
		/// out DataSet is replaced by a new empty one before the by-ref call. Any DataSet the
		/// caller held is never seen. If the call fails, the caller gets whatever the data layer
		/// left in the new one.
		/// </summary>
		public int GetDownloadOption(String strUserID, out DataSet dsDownSetVal)
		{
			DBDownLoadData dbCall = new DBDownLoadData();
			dsDownSetVal = new DataSet();
			return dbCall.GetDownloadOption(strUserID, ref dsDownSetVal);
		}
	}
}
