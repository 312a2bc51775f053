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
	/// Business object for the MainScreen operations: each method creates DBMainScreen and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// </summary>
	public class BOMainScreen
	{
		public int GetMainMenu(ref DataSet inHashTable)
		{
			DBMainScreen dbCall = new DBMainScreen();
			return dbCall.GetMainMenu(ref inHashTable);
		}

		public int GetMainMenuModule(ref DataSet inDataSet)
		{
			DBMainScreen dbCall = new DBMainScreen();
			return dbCall.GetMainMenuModule(ref inDataSet);
		}

		public int GetMainMenuRoles(ref DataSet dsRoles)
		{
			DBMainScreen dbCall = new DBMainScreen();
			return dbCall.GetMainMenuRoles(ref dsRoles);
		}

		public int GetMainScreenData(ref VOMainScreen vomainscreen)
		{
			DBMainScreen dbCall = new DBMainScreen();
			return dbCall.GetMainScreenData(ref vomainscreen);
		}

		public int GetSubMenuModule(ref DataSet inDataSet, string strParentNode)
		{
			DBMainScreen dbCall = new DBMainScreen();
			return dbCall.GetSubMenuModule(ref inDataSet, strParentNode);
		}

		public int GetSubMenuRoles(ref DataSet dsRoles)
		{
			DBMainScreen dbCall = new DBMainScreen();
			return dbCall.GetSubMenuRoles(ref dsRoles);
		}
	}
}
