using System;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
namespace Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer
{
	/// <summary>
	/// The DORLEVAN screens' business object: the same operations as KISCAN's, on the same data layer. The key details come back through an out set.
	/// </summary>
	public class BOLogin : Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOLogin
	{
		public int GetAllKeyDetails(out DataSet dsAllKeyDetails)
		{
			DBLogin dbCall = new DBLogin();
			dsAllKeyDetails = new DataSet();
			return dbCall.GetAllKeyDetails(ref dsAllKeyDetails);
		}
	}
}
