/*
 * Carries the download settings as bool switches, four strings and a DateTime stamp. Each value
 * sits in its own field behind a get/set property with no checks or side effects. A new instance
 * has all switches false, the strings null and the stamp at DateTime.MinValue.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Download options: archive and evaluation choices, the file suffixes and the read
	/// source, with the update stamp read when the page was loaded.
	/// </summary>
	public class VODownLoadOptions
	{
		private bool m_bAccArchReg;
		private bool m_bEvaluation;
		private bool m_bPrompDownFmt;
		/// <summary>
		/// The three EvalFormat flags are independent of Evaluation; setting Evaluation to false
		/// does not clear them here.
		/// </summary>
		private bool m_bEvalFormatDLFaults;
		private bool m_bEvalFormatDLEvents;
		private bool m_bEvalFormatDLCtrlActivities;
		/// <summary>
		/// The DC, VU and SV suffix strings are kept as given, with no check for empty or duplicate
		/// values.
		/// </summary>
		private string m_strDCFileSuffixValue;
		private string m_strVUFileSuffixValue;
		private string m_strSVFileSuffixValue;
		/// <summary>
		/// ReadSource is free text, and nothing here limits it to a set of values.
		/// </summary>
		private string m_strReadSource;
		/// <summary>
		/// Transfer flags exist only for VU and SV. DeleteFileFromSource is one separate switch not
		/// tied to either of them.
		/// </summary>
		private bool m_bVUTransferDLFile;
		private bool m_bSVTransferDLFile;
		private bool m_bDeleteFileFromSource;
		private DateTime m_dtDownOpt;

		public bool AccArchReg
		{
			get { return m_bAccArchReg; }
			set { m_bAccArchReg = value; }
		}

		public bool Evaluation
		{
			get { return m_bEvaluation; }
			set { m_bEvaluation = value; }
		}

		public bool PrompDownFmt
		{
			get { return m_bPrompDownFmt; }
			set { m_bPrompDownFmt = value; }
		}

		public bool EvalFormatDLFaults
		{
			get { return m_bEvalFormatDLFaults; }
			set { m_bEvalFormatDLFaults = value; }
		}

		public bool EvalFormatDLEvents
		{
			get { return m_bEvalFormatDLEvents; }
			set { m_bEvalFormatDLEvents = value; }
		}

		public bool EvalFormatDLCtrlActivities
		{
			get { return m_bEvalFormatDLCtrlActivities; }
			set { m_bEvalFormatDLCtrlActivities = value; }
		}

		public string DCFileSuffixValue
		{
			get { return m_strDCFileSuffixValue; }
			set { m_strDCFileSuffixValue = value; }
		}

		public string VUFileSuffixValue
		{
			get { return m_strVUFileSuffixValue; }
			set { m_strVUFileSuffixValue = value; }
		}

		public string SVFileSuffixValue
		{
			get { return m_strSVFileSuffixValue; }
			set { m_strSVFileSuffixValue = value; }
		}

		public string ReadSource
		{
			get { return m_strReadSource; }
			set { m_strReadSource = value; }
		}

		public bool VUTransferDLFile
		{
			get { return m_bVUTransferDLFile; }
			set { m_bVUTransferDLFile = value; }
		}

		public bool SVTransferDLFile
		{
			get { return m_bSVTransferDLFile; }
			set { m_bSVTransferDLFile = value; }
		}

		public bool DeleteFileFromSource
		{
			get { return m_bDeleteFileFromSource; }
			set { m_bDeleteFileFromSource = value; }
		}

		public DateTime dtDownOpt
		{
			get { return m_dtDownOpt; }
			set { m_dtDownOpt = value; }
		}
	}
}
