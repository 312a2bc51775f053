using System;
using System.Globalization;
using System.Resources;

namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Looks up the program's texts in the file-based string resources: the files
	/// LanguageFileName[.culture].resources in the ResourcePath folder (both registry settings
	/// under SOFTWARE\QUARIREX\TISOffice\Common). A culture without its own file falls back to
	/// the neutral file.
	/// </summary>
	public class ResourceHandler
	{
		private static ResourceManager m_rManager = null;
		private static string m_strManagerSource = null;
		private static readonly object m_objLock = new object();

		protected ResourceHandler()
		{
		}

		/// <summary>
		/// The text for strKey in strCulture (a null culture means en-GB; case is ignored).
		/// A missing key, file or culture gives "", as does a blank text.
		/// </summary>
		public static string GetValue(string strKey, string strCulture)
		{
			string strReturn = null;
			if (strCulture == null)
			{
				strCulture = "en-GB";
			}
			try
			{
				ResourceManager rManager = GetManager();
				if (rManager != null)
				{
					strReturn = rManager.GetString(strKey, new CultureInfo(strCulture));
				}
			}
			catch (Exception)
			{
			}
			if (strReturn == null || strReturn.Trim().Length == 0)
			{
				strReturn = "";
			}
			return strReturn;
		}

		/// <summary>
		/// The text for strKey in the current user's culture.
		/// </summary>
		public static string GetValue(string strKey)
		{
			return GetValue(strKey, Globals.GetInstance().Culture);
		}

		/// <summary>
		/// The text for strKey made fit to stand inside a single-quoted report formula
		/// literal: each single quote is doubled.
		/// </summary>
		public static string CrystalGetValue(string strKey, string strCulture)
		{
			return GetValue(strKey, strCulture).Replace("'", "''");
		}

		/// <summary>
		/// One manager for the process, made again when the registry settings change.
		/// </summary>
		private static ResourceManager GetManager()
		{
			string strPath = RegistryHandler.ReadValueLM("ResourcePath", RegistryHandler.COMMON_KEY);
			string strFile = RegistryHandler.ReadValueLM("LanguageFileName", RegistryHandler.COMMON_KEY);
			string strSource = strPath + "|" + strFile;
			lock (m_objLock)
			{
				if (m_rManager == null || m_strManagerSource != strSource)
				{
					if (m_rManager != null)
					{
						m_rManager.ReleaseAllResources();
					}
					m_rManager = ResourceManager.CreateFileBasedResourceManager(strFile, strPath, null);
					m_rManager.IgnoreCase = true;
					m_strManagerSource = strSource;
				}
				return m_rManager;
			}
		}
	}
}
