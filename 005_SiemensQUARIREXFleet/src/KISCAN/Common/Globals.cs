using System;
using System.IO;
using System.Collections;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;

namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// The program-wide state: the logged-in user and company (static), and the session,
	/// settings, licence flags, look (fonts, colours, icons) and the record being edited
	/// (on the single instance).
	/// </summary>
	public class Globals
	{
		private static Globals m_objInstance = null;
		private static readonly object m_objLock = new object();

		#region Constants and enums
		public const int YES = 1;
		public const int NO = 0;
		public const int SUCCESS = 0;
		public const int DB_SUCCESS = 0;
		/// <summary>Index of the General tab on the site details page.</summary>
		public const int SITE_GENERAL_TAB = 0;

		/// <summary>Whether a page holds unsaved changes.</summary>
		public enum MODIFICATION_INDICATOR
		{
			NO_MODIFICATION = 0,
			MODIFICATION = 1
		}

		/// <summary>Whether a page switch returns to the original tab.</summary>
		public enum SEND_TO_ORIGINAL
		{
			DONOT_SEND = 0,
			SEND = 1
		}

		/// <summary>Return value meaning success.</summary>
		public readonly int EXIT_SUCCESS = 0;
		#endregion

		#region Logged-in user and company (set by Login)
		public static string UserCode = "";
		public static string CompanyCode = "";
		/// <summary>The account of the company installed with the program (the first, 1) until Login sets the
		/// user's; Login's single-company check reads it before that.</summary>
		public static string AccountId = "1";
		public static string OperCode = "";
		public static string UserCategory = "";
		public static string CompanyID = "";
		public static string UserDetCode = "";
		public static string ReportThreadGuid = "";
		/// <summary>Grid and column layouts (KT_GRID_DETAILS, KT_COLUMN_DETAILS), filled in place at login.</summary>
		public static DataSet dsGridColumnDetails = new DataSet();
		#endregion

		#region Time stamps of the records being edited (optimistic concurrency)
		public static string strTimeStamp = "";
		public static string strTimeStamp_Vehicle = "";
		public static string strTimeStamp_Site = "";
		public static string strTimeStamp_Role = "";
		public static string strTimeStamp_VehGrp = "";
		public static string strTimeStamp_DrvGrp = "";
		public static string strTimeStamp_TCOType = "";
		public static string strTimeStamp_User = "";
		public static string strTimeStamp_CompanyDet = "";
		public static string strLicenseTimeStamp = "";
		#endregion

		protected Globals()
		{
			Culture = "en-GB";
			CommandTimeout = 300;
			MinimumChartStartDate = SqlDateTime.MinValue.Value;
			string strHome = RegistryHandler.GetKiscanRoot();
			// Built with the platform's separator: the image loaders open the path as it is.
			IconLocation = (strHome.Length > 0 ? strHome + Path.DirectorySeparatorChar : "") + "Icons" + Path.DirectorySeparatorChar;
			SiteCode = "";
			DriverCode = "";

			FontName = new Hashtable();
			FontSize = new Hashtable();
			FontColour = new Hashtable();
			PanelColour = new Hashtable();
			LinkColour = new Hashtable();
			SetLook("Header", 9F, Color.White, Color.FromArgb(0, 51, 102));
			SetLook("NavBar", 9F, Color.Black, Color.FromArgb(214, 223, 236));
			SetLook("ContentNavBar", 8.25F, Color.Black, Color.FromArgb(230, 236, 245));
			SetLook("SiteIdentifier", 12F, Color.White, Color.FromArgb(0, 82, 147));
			SetLook("CountryIdentifier", 8.25F, Color.Black, Color.FromArgb(230, 236, 245));
			SetLook("Content", 8.25F, Color.Black, Color.White);
			LinkColour["Header"] = Color.White;

			Settings = new Hashtable();
			SessionInfo = new Hashtable();
			GlobalSessionInfo = new Hashtable();
			HelpTopics = new Hashtable();
			Privileges = new Hashtable();
			OpenNotepads = new Hashtable();
			HelpContextId = "1";
			KeyType = "";
			DongleNumber = "";
		}

		private void SetLook(string strArea, float fSize, Color foreColour, Color panelColour)
		{
			FontName[strArea] = "Arial";
			FontSize[strArea] = fSize;
			FontColour[strArea] = foreColour;
			PanelColour[strArea] = panelColour;
		}

		/// <summary>
		/// The single instance of the process.
		/// </summary>
		public static Globals GetInstance()
		{
			lock (m_objLock)
			{
				if (m_objInstance == null)
				{
					m_objInstance = new Globals();
				}
				return m_objInstance;
			}
		}

		#region Look
		/// <summary>Culture name of the user's language, such as en-GB.</summary>
		public string Culture { get; set; }
		/// <summary>Font family name by screen area (Header, NavBar, ContentNavBar, SiteIdentifier, CountryIdentifier, Content).</summary>
		public Hashtable FontName { get; set; }
		/// <summary>Font size in points by screen area.</summary>
		public Hashtable FontSize { get; set; }
		/// <summary>Text colour (System.Drawing.Color) by screen area.</summary>
		public Hashtable FontColour { get; set; }
		/// <summary>Background colour by screen area.</summary>
		public Hashtable PanelColour { get; set; }
		/// <summary>Link colour by screen area.</summary>
		public Hashtable LinkColour { get; set; }
		/// <summary>Folder of the images, ending with a separator.</summary>
		public string IconLocation { get; set; }
		public string LanguageFileName { get; set; }
		public string LanguageFilePath { get; set; }
		#endregion

		#region Session
		public string UserName { get; set; }
		public string AccountDesc { get; set; }
		public string RoleCode { get; set; }
		public string CompanyDB { get; set; }
		public string WholeConnectionstring { get; set; }
		public int CommandTimeout { get; set; }
		public Hashtable Settings { get; set; }
		public Hashtable SessionInfo { get; set; }
		public Hashtable GlobalSessionInfo { get; set; }
		public Hashtable Privileges { get; set; }
		public Hashtable HelpTopics { get; set; }
		public string HelpContextId { get; set; }
		/// <summary>Open Notepad processes by file name.</summary>
		public Hashtable OpenNotepads { get; set; }
		public string HostRandom { get; set; }
		public int MaxHLawThreads { get; set; }
		public bool checkDBValues { get; set; }
		public bool NotLoggedIn { get; set; }
		public bool OnlyAccessUtility { get; set; }
		public bool OnlyPasswordChange { get; set; }
		public string EvaluationMonth { get; set; }
		public string Site { get; set; }
		public string Driver { get; set; }
		public int LastSelectedDriver { get; set; }
		public int DC_IFS_Retention { get; set; }
		public int VU_IFS_Retention { get; set; }
		public int SV_IFS_Retention { get; set; }
		public DateTime MinimumChartStartDate { get; set; }
		#endregion

		#region Licence
		public string KeyType { get; set; }
		public int ValidityPeriod { get; set; }
		public string DongleNumber { get; set; }
		public bool DongleNotFound { get; set; }
		public bool BasicFlag { get; set; }
		public bool CompanyFlag { get; set; }
		public bool CompanyFlagP { get; set; }
		public bool DriverReportFlag { get; set; }
		public bool DriverReportFlagP { get; set; }
		public bool VehicleReportFlag { get; set; }
		public bool VehicleReportFlagP { get; set; }
		public bool ScannerFlag { get; set; }
		public bool ScannerFlagP { get; set; }
		public bool ArchiveFlag { get; set; }
		public bool ArchiveFlagP { get; set; }
		public bool InfringementFlag { get; set; }
		public bool InfringementFlagP { get; set; }
		#endregion

		#region Record being edited and operation in progress
		/// <summary>Add, Modify, SaveOnAdd, SaveOnModify, DoubleClick ...</summary>
		public string CurrentOperation { get; set; }
		public string SiteCode { get; set; }
		public string DriverCode { get; set; }
		public string VehicleCode { get; set; }
		public string RoleDetCode { get; set; }
		public string VehicleGrpID { get; set; }
		public string DriverGrpID { get; set; }
		public string TCOTypeID { get; set; }
		public int ParentID { get; set; }
		public int m_TachographSelected { get; set; }
		public bool AssignedSiteChanged { get; set; }
		public bool CheckPopOpen { get; set; }
		public bool IsChartResolved { get; set; }
		public bool MessageFlag { get; set; }
		public bool TISOperationInProgess { get; set; }
		public string ImportWizardType { get; set; }
		public string ProcessSelected { get; set; }
		public string TransferComment { get; set; }
		public string NewDriverValues { get; set; }
		public int Retrieval { get; set; }
		#endregion
	}
}
