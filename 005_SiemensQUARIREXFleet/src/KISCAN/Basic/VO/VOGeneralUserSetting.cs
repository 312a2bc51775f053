/*
 * Carries one user's general settings as a bag of fields, each behind a plain get/set property
 * with no checks and no links between members. Two Hashtables hold colour maps by reference. The
 * other members are strings for abbreviations, display choices and directory paths, and bools for
 * option groups. The three DateTime fields are not tied to any single setting by code, so the
 * caller decides which stamp goes with which group.
 */
using System;
using System.Collections;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// General user settings. GraphColour and Activities map a colour name to a
	/// VORGBColor; dtPage1, dtPage2 and dtFieldSeperator are the update stamps read when
	/// the page was loaded.
	/// </summary>
	public class VOGeneralUserSetting
	{
		/// <summary>
		/// The setter stores the Hashtable reference itself and the getter returns that same
		/// instance. Adding or removing an entry through either side therefore changes what every
		/// holder of this object sees. Both maps are null until assigned.
		/// </summary>
		private Hashtable m_htGraphColour;
		/// <summary>
		/// Hashtable keys and values are typed as object, so a reader must cast each value back to
		/// VORGBColor. An entry of any other type only fails at that cast.
		/// </summary>
		private Hashtable m_htActivities;
		/// <summary>
		/// The four abbreviation strings are independent. Nothing stops two of them from being
		/// equal or empty.
		/// </summary>
		private string m_strAbbrForDriving;
		private string m_strAbbrForActive;
		private string m_strAbbrForPassive;
		private string m_strAbbrForResting;
		private string m_strMainWindow;
		private bool m_bHint;
		private bool m_bAutoSaveBtTabPages;
		/// <summary>
		/// These display choices are kept as free text, not as enums, so any string is accepted and
		/// the caller must interpret it.
		/// </summary>
		private string m_strDriverNameReferenceDisplay;
		private string m_strVehicleRegistrationReferenceDisplay;
		private string m_strSiteDisplay;
		/// <summary>
		/// All six directory fields are plain strings. No check is made that the path exists or is
		/// well formed.
		/// </summary>
		private string m_strDirDriverReports;
		private string m_strDirVehicleReports;
		private string m_strDirSecurityReports;
		private string m_strDirExport;
		private string m_strDirImport;
		private string m_strDirArchiveReports;
		/// <summary>
		/// FieldSep is a string, not a char, so it may hold several characters or none. Its stamp
		/// is named dtFieldSeperator, so searches by name must use both spellings.
		/// </summary>
		private string m_strFieldSep;
		/// <summary>
		/// Goods, Passanger and Others are three separate bools. Any mix of them may be true at
		/// once, including all or none.
		/// </summary>
		private bool m_bGoods;
		private bool m_bPassanger;
		private bool m_bOthers;
		private bool m_bShowDetails;
		private bool m_bPromptForBreakDetails;
		/// <summary>
		/// DefaultJourneyType is a single bool, not a type value. It does not select between the
		/// Regular/NonRegular and National/InterNational flags below.
		/// </summary>
		private bool m_bDefaultJourneyType;
		/// <summary>
		/// Regular/NonRegular and National/InterNational are each two independent bools. Nothing
		/// keeps exactly one of each pair set, so both or neither can be true.
		/// </summary>
		private bool m_bRegular;
		private bool m_bNonRegular;
		private bool m_bNational;
		private bool m_bInterNational;
		/// <summary>
		/// All three stamps default to DateTime.MinValue until set.
		/// </summary>
		private DateTime m_dtPage1;
		private DateTime m_dtPage2;
		private DateTime m_dtFieldSeperator;

		public Hashtable GraphColour
		{
			get { return m_htGraphColour; }
			set { m_htGraphColour = value; }
		}

		public Hashtable Activities
		{
			get { return m_htActivities; }
			set { m_htActivities = value; }
		}

		public string AbbrForDriving
		{
			get { return m_strAbbrForDriving; }
			set { m_strAbbrForDriving = value; }
		}

		public string AbbrForActive
		{
			get { return m_strAbbrForActive; }
			set { m_strAbbrForActive = value; }
		}

		public string AbbrForPassive
		{
			get { return m_strAbbrForPassive; }
			set { m_strAbbrForPassive = value; }
		}

		public string AbbrForResting
		{
			get { return m_strAbbrForResting; }
			set { m_strAbbrForResting = value; }
		}

		public string MainWindow
		{
			get { return m_strMainWindow; }
			set { m_strMainWindow = value; }
		}

		public bool Hint
		{
			get { return m_bHint; }
			set { m_bHint = value; }
		}

		public bool AutoSaveBtTabPages
		{
			get { return m_bAutoSaveBtTabPages; }
			set { m_bAutoSaveBtTabPages = value; }
		}

		public string DriverNameReferenceDisplay
		{
			get { return m_strDriverNameReferenceDisplay; }
			set { m_strDriverNameReferenceDisplay = value; }
		}

		public string VehicleRegistrationReferenceDisplay
		{
			get { return m_strVehicleRegistrationReferenceDisplay; }
			set { m_strVehicleRegistrationReferenceDisplay = value; }
		}

		public string SiteDisplay
		{
			get { return m_strSiteDisplay; }
			set { m_strSiteDisplay = value; }
		}

		public string DirDriverReports
		{
			get { return m_strDirDriverReports; }
			set { m_strDirDriverReports = value; }
		}

		public string DirVehicleReports
		{
			get { return m_strDirVehicleReports; }
			set { m_strDirVehicleReports = value; }
		}

		public string DirSecurityReports
		{
			get { return m_strDirSecurityReports; }
			set { m_strDirSecurityReports = value; }
		}

		public string DirExport
		{
			get { return m_strDirExport; }
			set { m_strDirExport = value; }
		}

		public string DirImport
		{
			get { return m_strDirImport; }
			set { m_strDirImport = value; }
		}

		public string DirArchiveReports
		{
			get { return m_strDirArchiveReports; }
			set { m_strDirArchiveReports = value; }
		}

		public string FieldSep
		{
			get { return m_strFieldSep; }
			set { m_strFieldSep = value; }
		}

		public bool Goods
		{
			get { return m_bGoods; }
			set { m_bGoods = value; }
		}

		public bool Passanger
		{
			get { return m_bPassanger; }
			set { m_bPassanger = value; }
		}

		public bool Others
		{
			get { return m_bOthers; }
			set { m_bOthers = value; }
		}

		public bool ShowDetails
		{
			get { return m_bShowDetails; }
			set { m_bShowDetails = value; }
		}

		public bool PromptForBreakDetails
		{
			get { return m_bPromptForBreakDetails; }
			set { m_bPromptForBreakDetails = value; }
		}

		public bool DefaultJourneyType
		{
			get { return m_bDefaultJourneyType; }
			set { m_bDefaultJourneyType = value; }
		}

		public bool Regular
		{
			get { return m_bRegular; }
			set { m_bRegular = value; }
		}

		public bool NonRegular
		{
			get { return m_bNonRegular; }
			set { m_bNonRegular = value; }
		}

		public bool National
		{
			get { return m_bNational; }
			set { m_bNational = value; }
		}

		public bool InterNational
		{
			get { return m_bInterNational; }
			set { m_bInterNational = value; }
		}

		public DateTime dtPage1
		{
			get { return m_dtPage1; }
			set { m_dtPage1 = value; }
		}

		public DateTime dtPage2
		{
			get { return m_dtPage2; }
			set { m_dtPage2 = value; }
		}

		public DateTime dtFieldSeperator
		{
			get { return m_dtFieldSeperator; }
			set { m_dtFieldSeperator = value; }
		}
	}
}
