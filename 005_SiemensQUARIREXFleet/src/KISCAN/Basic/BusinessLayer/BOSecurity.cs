/*
 * Routes role, user, module and privilege requests from callers to the DBSecurity data layer
 * without working on the data itself. Each public method builds its own DBSecurity, makes one call
 * with its arguments unchanged and returns that call's integer code. The class therefore keeps no
 * state between calls and needs no call order.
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
	/// Business object for the Security operations: each method creates DBSecurity and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// </summary>
	public class BOSecurity
	{
		public int CheckDuplicateRoleCode(string inRoleCode)
		{
			// A new DBSecurity per call means nothing held by the data-layer object carries over
			// from one request to the next through this class.
			DBSecurity dbCall = new DBSecurity();
			return dbCall.CheckDuplicateRoleCode(inRoleCode);
		}

		public int CheckUserAssociated(string RoleCode)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.CheckUserAssociated(RoleCode);
		}

		/// <summary>
		/// The DataSet is passed on as a ref, so if the data layer replaces or edits the set, the
		/// caller's variable sees that. gridRowIndex goes through as given, with no range check at
		/// this layer.
		/// </summary>
		public int DeleteRole(int gridRowIndex, ref DataSet dSetRoleList)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.DeleteRole(gridRowIndex, ref dSetRoleList);
		}

		public int DeleteUserDetails(int gridRowIndex, ref DataSet dSetUserList)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.DeleteUserDetails(gridRowIndex, ref dSetUserList);
		}

		public int FillAssignedModules(ref DataSet dSetRole, string RoleCode)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.FillAssignedModules(ref dSetRole, RoleCode);
		}

		public int FillAssignedSitesList(ref DataSet dSetAssSite, string strUserID, string strUserCat)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.FillAssignedSitesList(ref dSetAssSite, strUserID, strUserCat);
		}

		public int FillAvailableModules(ref DataSet dSetRole, string RoleCode)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.FillAvailableModules(ref dSetRole, RoleCode);
		}

		public int GetFeatures(string strRoleId, string strModuleId, ref DataSet dsdataPrivileges)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.GetFeatures(strRoleId, strModuleId, ref dsdataPrivileges);
		}

		public int GetMasterPrivileges(string strModuleID)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.GetMasterPrivileges(strModuleID);
		}

		/// <summary>
		/// The integer from the data layer is passed back untouched; this layer adds no bounds or
		/// default value.
		/// </summary>
		public int GetPasswordLength()
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.GetPasswordLength();
		}

		public int GetPrivilegeValue(string strRoleID, string strModuleID, string strMasterFeature, string strSubMasterFeature)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.GetPrivilegeValue(strRoleID, strModuleID, strMasterFeature, strSubMasterFeature);
		}

		public int GetRoleList(ref DataSet dsRoles)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.GetRoleList(ref dsRoles);
		}

		/// <summary>
		/// The Hashtable travels by ref, so whatever the data layer puts in the caller's variable,
		/// or leaves there, is what the caller gets.
		/// </summary>
		public int GetRolePrivileges(string strRoleCode, string strAccountId, ref Hashtable arrVOPrivileges)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.GetRolePrivileges(strRoleCode, strAccountId, ref arrVOPrivileges);
		}

		public int GetRoleTimeStamp(string RoleCode, ref DataSet dSetRoleList)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.GetRoleTimeStamp(RoleCode, ref dSetRoleList);
		}

		public int GetSubMasterPrivileges(string strModuleID)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.GetSubMasterPrivileges(strModuleID);
		}

		public int GetUserList(ref DataSet dsUserList, string strAccountID)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.GetUserList(ref dsUserList, strAccountID);
		}

		/// <summary>
		/// RoleCode is a ref string, so a code the data layer assigns while saving reaches the
		/// caller's variable.
		/// </summary>
		public int SaveRole(ref string RoleCode, VOPrivileges inVORole)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.SaveRole(ref RoleCode, inVORole);
		}

		/// <summary>
		/// Only Rolecode can be reassigned for the caller. The array and DataSet are passed by
		/// value, but as reference objects, so changes to their contents made by the data layer
		/// stay visible to the caller.
		/// </summary>
		public int SaveRolePrivs(ref string Rolecode, VOPrivileges[] inVORole, DataSet dsdataPrivileges)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.SaveRolePrivs(ref Rolecode, inVORole, dsdataPrivileges);
		}

		public int UpdateRole(VOPrivileges inVORole)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.UpdateRole(inVORole);
		}

		public int UpdateRolePrivs(VOPrivileges[] inVORole)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.UpdateRolePrivs(inVORole);
		}

		public int fncSaveDelPermissions(string RoleCode, string strModuleID)
		{
			DBSecurity dbCall = new DBSecurity();
			return dbCall.fncSaveDelPermissions(RoleCode, strModuleID);
		}
	}
}
