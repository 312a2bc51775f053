/*
 * Holds the import wizard archive options as six bools and one DateTime, each behind a plain
 * get/set property. The flags are independent of one another, and no member reacts to a change in
 * another.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Import wizard archive options for driver card and vehicle unit files, with the
	/// update stamp read when the page was loaded.
	/// </summary>
	public class VOImportArchiveOptions
	{
		private bool m_bProcessNewDCFilesAuto;
		private bool m_bProcessNewVUFilesAuto;
		/// <summary>
		/// The four VU block flags can be set in any combination. Setting ProcessNewVUFilesAuto
		/// does not turn any of them on or off.
		/// </summary>
		private bool m_bVUArchiveBlock;
		private bool m_bVUSpeedBlock;
		private bool m_bVUEventFaultBlock;
		private bool m_bVUTechnicalBlock;
		/// <summary>
		/// Defaults to DateTime.MinValue until set.
		/// </summary>
		private DateTime m_dtIWAOpt;

		public bool ProcessNewDCFilesAuto
		{
			get { return m_bProcessNewDCFilesAuto; }
			set { m_bProcessNewDCFilesAuto = value; }
		}

		public bool ProcessNewVUFilesAuto
		{
			get { return m_bProcessNewVUFilesAuto; }
			set { m_bProcessNewVUFilesAuto = value; }
		}

		public bool VUArchiveBlock
		{
			get { return m_bVUArchiveBlock; }
			set { m_bVUArchiveBlock = value; }
		}

		public bool VUSpeedBlock
		{
			get { return m_bVUSpeedBlock; }
			set { m_bVUSpeedBlock = value; }
		}

		public bool VUEventFaultBlock
		{
			get { return m_bVUEventFaultBlock; }
			set { m_bVUEventFaultBlock = value; }
		}

		public bool VUTechnicalBlock
		{
			get { return m_bVUTechnicalBlock; }
			set { m_bVUTechnicalBlock = value; }
		}

		public DateTime dtIWAOpt
		{
			get { return m_dtIWAOpt; }
			set { m_dtIWAOpt = value; }
		}
	}
}
