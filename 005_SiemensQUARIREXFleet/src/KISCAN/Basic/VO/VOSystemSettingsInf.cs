/*
 * Carries the infringement settings in one object: two enum choices, a set of yes/no options, the
 * directive text, the driver letter language with its three text blocks, and two update stamps.
 * Each property stores its value in one private field with no checks, so the object holds exactly
 * what was last set. Last_Update_Date is a DateTime while Driver_Settings_Last_Update_Date is
 * text, so a reader must handle the two stamps differently.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Infringement settings of the system: council regulation, break mode, the
	/// working time options and the driver letter texts of one language, with the update
	/// stamps read when the page was loaded.
	/// </summary>
	public class VOSystemSettingsInf
	{
		/// <summary>
		/// Each enum field holds the value 0 of its type until it is set.
		/// </summary>
		private CouncilRegulation m_eCouncilRegulation;
		private BreakModes m_eBreakModes;
		/// <summary>
		/// All bool options start false, so an object that has not been filled reads as every
		/// option switched off.
		/// </summary>
		private bool m_bDoubleManning;
		private bool m_bAllowExtendedWeeklyRest;
		private bool m_bWorkingTimeDirective;
		private string m_strDirective;
		private bool m_bDriverPlanner;
		private bool m_bOutofScopeFerryOperations;
		private bool m_bCommissionImplementingDecision;
		/// <summary>
		/// Setting DriverLanguage does not change Salutation, Introductory or Conclusion; they must
		/// be set to match it.
		/// </summary>
		private string m_strDriverLanguage;
		private string m_strSalutation;
		private string m_strIntroductory;
		private string m_strConclusion;
		/// <summary>
		/// Unset, this stamp reads as DateTime.MinValue, the default of the struct.
		/// </summary>
		private DateTime m_dtLast_Update_Date;
		/// <summary>
		/// Held as text, unlike Last_Update_Date, and null until set.
		/// </summary>
		private string m_strDriver_Settings_Last_Update_Date;
		private string m_strUpdate_User;

		public CouncilRegulation CouncilRegulation
		{
			get { return m_eCouncilRegulation; }
			set { m_eCouncilRegulation = value; }
		}

		public BreakModes BreakModes
		{
			get { return m_eBreakModes; }
			set { m_eBreakModes = value; }
		}

		public bool DoubleManning
		{
			get { return m_bDoubleManning; }
			set { m_bDoubleManning = value; }
		}

		public bool AllowExtendedWeeklyRest
		{
			get { return m_bAllowExtendedWeeklyRest; }
			set { m_bAllowExtendedWeeklyRest = value; }
		}

		public bool WorkingTimeDirective
		{
			get { return m_bWorkingTimeDirective; }
			set { m_bWorkingTimeDirective = value; }
		}

		public string Directive
		{
			get { return m_strDirective; }
			set { m_strDirective = value; }
		}

		public bool DriverPlanner
		{
			get { return m_bDriverPlanner; }
			set { m_bDriverPlanner = value; }
		}

		public bool OutofScopeFerryOperations
		{
			get { return m_bOutofScopeFerryOperations; }
			set { m_bOutofScopeFerryOperations = value; }
		}

		public bool CommissionImplementingDecision
		{
			get { return m_bCommissionImplementingDecision; }
			set { m_bCommissionImplementingDecision = value; }
		}

		public string DriverLanguage
		{
			get { return m_strDriverLanguage; }
			set { m_strDriverLanguage = value; }
		}

		public string Salutation
		{
			get { return m_strSalutation; }
			set { m_strSalutation = value; }
		}

		public string Introductory
		{
			get { return m_strIntroductory; }
			set { m_strIntroductory = value; }
		}

		public string Conclusion
		{
			get { return m_strConclusion; }
			set { m_strConclusion = value; }
		}

		public DateTime Last_Update_Date
		{
			get { return m_dtLast_Update_Date; }
			set { m_dtLast_Update_Date = value; }
		}

		public string Driver_Settings_Last_Update_Date
		{
			get { return m_strDriver_Settings_Last_Update_Date; }
			set { m_strDriver_Settings_Last_Update_Date = value; }
		}

		public string Update_User
		{
			get { return m_strUpdate_User; }
			set { m_strUpdate_User = value; }
		}
	}
}
