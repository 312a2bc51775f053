/*
 * Holds one language file entry as five strings and two DateTimes behind plain get/set properties.
 * No member checks that the path exists or that the code and description match.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Language file of the program: language code and description, file path, version
	/// and file code, with the update stamps.
	/// </summary>
	public class VOLanguageFile
	{
		private string m_strLanguageCode;
		private string m_strLanguageDescription;
		private string m_strLanguageFilePath;
		/// <summary>
		/// Version and FileCode are text. Nothing here compares or parses them.
		/// </summary>
		private string m_strVersion;
		private string m_strFileCode;
		/// <summary>
		/// UpdateDate and dtDate are two separate stamps, both DateTime.MinValue until set. No
		/// order or relation between them is enforced.
		/// </summary>
		private DateTime m_dtUpdateDate;
		private DateTime m_dtDate;

		public string LanguageCode
		{
			get { return m_strLanguageCode; }
			set { m_strLanguageCode = value; }
		}

		public string LanguageDescription
		{
			get { return m_strLanguageDescription; }
			set { m_strLanguageDescription = value; }
		}

		public string LanguageFilePath
		{
			get { return m_strLanguageFilePath; }
			set { m_strLanguageFilePath = value; }
		}

		public string Version
		{
			get { return m_strVersion; }
			set { m_strVersion = value; }
		}

		public string FileCode
		{
			get { return m_strFileCode; }
			set { m_strFileCode = value; }
		}

		public DateTime UpdateDate
		{
			get { return m_dtUpdateDate; }
			set { m_dtUpdateDate = value; }
		}

		public DateTime dtDate
		{
			get { return m_dtDate; }
			set { m_dtDate = value; }
		}
	}
}
