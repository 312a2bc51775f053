using System;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
namespace Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer
{
	/// <summary>
	/// The DORLEVAN screens' business object: the same operations as KISCAN's, on the same data layer. The download options are read into the caller's set (ref).
	/// </summary>
	public class BODownLoadData : Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BODownLoadData
	{
		public int GetDownloadOption(String strUserID, ref DataSet dsDownSetVal)
		{
			DBDownLoadData dbCall = new DBDownLoadData();
			return dbCall.GetDownloadOption(strUserID, ref dsDownSetVal);
		}
	}
}
