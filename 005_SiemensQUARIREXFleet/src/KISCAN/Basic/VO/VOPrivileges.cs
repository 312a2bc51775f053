/*
 * Holds one privilege row as seven strings and six bools behind plain get/set properties. Role,
 * account, module, feature and sub-feature identify the row, and the bools say what is allowed. No
 * property derives any value from another.
 */
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Privileges of a role on one feature: role, module, feature and sub-feature codes and
	/// what the role may do there.
	/// </summary>
	public class VOPrivileges
	{
		/// <summary>
		/// RoleCode, RoleID and RoleDesc are stored separately. Nothing keeps them consistent with
		/// one another.
		/// </summary>
		private string m_strRoleCode;
		private string m_strRoleID;
		private string m_strRoleDesc;
		private string m_strAccountId;
		private string m_strModuleId;
		private string m_strFeatureCode;
		private string m_strSubFeatureCode;
		/// <summary>
		/// Accessible does not gate the four action flags: AddEnabled and the others can be true
		/// while Accessible is false.
		/// </summary>
		private bool m_bAccessible;
		private bool m_bAddEnabled;
		private bool m_bModifyEnabled;
		private bool m_bQueryEnabled;
		private bool m_bDeleteEnabled;
		/// <summary>
		/// AllEnabled is its own bool. Setting it does not change the four action flags, and it is
		/// not computed from them.
		/// </summary>
		private bool m_bAllEnabled;

		public string RoleCode
		{
			get { return m_strRoleCode; }
			set { m_strRoleCode = value; }
		}

		public string RoleID
		{
			get { return m_strRoleID; }
			set { m_strRoleID = value; }
		}

		public string RoleDesc
		{
			get { return m_strRoleDesc; }
			set { m_strRoleDesc = value; }
		}

		public string AccountId
		{
			get { return m_strAccountId; }
			set { m_strAccountId = value; }
		}

		public string ModuleId
		{
			get { return m_strModuleId; }
			set { m_strModuleId = value; }
		}

		public string FeatureCode
		{
			get { return m_strFeatureCode; }
			set { m_strFeatureCode = value; }
		}

		public string SubFeatureCode
		{
			get { return m_strSubFeatureCode; }
			set { m_strSubFeatureCode = value; }
		}

		public bool Accessible
		{
			get { return m_bAccessible; }
			set { m_bAccessible = value; }
		}

		public bool AddEnabled
		{
			get { return m_bAddEnabled; }
			set { m_bAddEnabled = value; }
		}

		public bool ModifyEnabled
		{
			get { return m_bModifyEnabled; }
			set { m_bModifyEnabled = value; }
		}

		public bool QueryEnabled
		{
			get { return m_bQueryEnabled; }
			set { m_bQueryEnabled = value; }
		}

		public bool DeleteEnabled
		{
			get { return m_bDeleteEnabled; }
			set { m_bDeleteEnabled = value; }
		}

		public bool AllEnabled
		{
			get { return m_bAllEnabled; }
			set { m_bAllEnabled = value; }
		}
	}
}
