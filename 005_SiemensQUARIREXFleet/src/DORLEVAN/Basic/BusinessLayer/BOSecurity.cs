using System;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
namespace Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer
{
	/// <summary>
	/// The DORLEVAN screens' business object: the same operations as KISCAN's, on the same data layer.
	/// </summary>
	public class BOSecurity : Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOSecurity
	{
	}
}
