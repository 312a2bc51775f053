/*
 * Holds the vehicle unit archive options: one bool per column for the summary list (Summ suffix)
 * and another for the overview list (Over suffix), the retrieval prompt flag, the target directory
 * and the update stamp. Each property reads and writes one private field and nothing else, so
 * turning a column on in one list leaves the same column in the other list as it was. All flags
 * start false, so an object that has not been loaded shows no columns. The directory starts null
 * and the stamp as DateTime.MinValue.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Vehicle unit archive options: the columns shown in the summary and overview lists
	/// and the retrieval settings, with the update stamp read when the page was loaded.
	/// </summary>
	public class VOVUArchiveOptions
	{
		/// <summary>
		/// Twelve summary flags run from here through ArchiveDateTimeSumm.
		/// </summary>
		private bool m_bVUSerialNumberSumm;
		private bool m_bDownloadDateTimeSumm;
		private bool m_bStatusActivityDataSumm;
		private bool m_bFirstActivitySumm;
		private bool m_bLastActivitySumm;
		private bool m_bStatusSpeedDataSumm;
		private bool m_bStatusEventsAndFaultsDataSumm;
		private bool m_bStatusTechnicalDataSumm;
		private bool m_bFileSizeSumm;
		private bool m_bFileNameSumm;
		private bool m_bCommentSumm;
		private bool m_bArchiveDateTimeSumm;
		/// <summary>
		/// The overview list has sixteen flags: the twelve summary columns plus SpeedStart,
		/// SpeedEnd, LastEvent and LastFault.
		/// </summary>
		private bool m_bVUSerialNumberOver;
		private bool m_bDownloadDateTimeOver;
		private bool m_bStatusActivityDataOver;
		private bool m_bFirstActivityOver;
		private bool m_bLastActivityOver;
		private bool m_bStatusSpeedDataOver;
		private bool m_bStatusEventsAndFaultsDataOver;
		private bool m_bStatusTechnicalDataOver;
		private bool m_bFileSizeOver;
		private bool m_bFileNameOver;
		private bool m_bCommentOver;
		/// <summary>
		/// These four columns exist only for the overview list; they have no summary counterpart.
		/// </summary>
		private bool m_bSpeedStartOver;
		private bool m_bSpeedEndOver;
		private bool m_bLastEventOver;
		private bool m_bLastFaultOver;
		private bool m_bArchiveDateTimeOver;
		/// <summary>
		/// PromptForArchiveDelRetr and TargetDirectoryRetr are the retrieval settings; the
		/// directory is a plain string, and nothing checks that the path exists.
		/// </summary>
		private bool m_bPromptForArchiveDelRetr;
		private string m_strTargetDirectoryRetr;
		/// <summary>
		/// Update stamp, DateTime.MinValue until set.
		/// </summary>
		private DateTime m_dtVUAOpt;

		/// <summary>
		/// The properties follow the field order: summary flags, then overview flags, then the
		/// retrieval settings and the stamp.
		/// </summary>
		public bool VUSerialNumberSumm
		{
			get { return m_bVUSerialNumberSumm; }
			set { m_bVUSerialNumberSumm = value; }
		}

		public bool DownloadDateTimeSumm
		{
			get { return m_bDownloadDateTimeSumm; }
			set { m_bDownloadDateTimeSumm = value; }
		}

		public bool StatusActivityDataSumm
		{
			get { return m_bStatusActivityDataSumm; }
			set { m_bStatusActivityDataSumm = value; }
		}

		public bool FirstActivitySumm
		{
			get { return m_bFirstActivitySumm; }
			set { m_bFirstActivitySumm = value; }
		}

		public bool LastActivitySumm
		{
			get { return m_bLastActivitySumm; }
			set { m_bLastActivitySumm = value; }
		}

		public bool StatusSpeedDataSumm
		{
			get { return m_bStatusSpeedDataSumm; }
			set { m_bStatusSpeedDataSumm = value; }
		}

		public bool StatusEventsAndFaultsDataSumm
		{
			get { return m_bStatusEventsAndFaultsDataSumm; }
			set { m_bStatusEventsAndFaultsDataSumm = value; }
		}

		public bool StatusTechnicalDataSumm
		{
			get { return m_bStatusTechnicalDataSumm; }
			set { m_bStatusTechnicalDataSumm = value; }
		}

		public bool FileSizeSumm
		{
			get { return m_bFileSizeSumm; }
			set { m_bFileSizeSumm = value; }
		}

		public bool FileNameSumm
		{
			get { return m_bFileNameSumm; }
			set { m_bFileNameSumm = value; }
		}

		public bool CommentSumm
		{
			get { return m_bCommentSumm; }
			set { m_bCommentSumm = value; }
		}

		public bool ArchiveDateTimeSumm
		{
			get { return m_bArchiveDateTimeSumm; }
			set { m_bArchiveDateTimeSumm = value; }
		}

		public bool VUSerialNumberOver
		{
			get { return m_bVUSerialNumberOver; }
			set { m_bVUSerialNumberOver = value; }
		}

		public bool DownloadDateTimeOver
		{
			get { return m_bDownloadDateTimeOver; }
			set { m_bDownloadDateTimeOver = value; }
		}

		public bool StatusActivityDataOver
		{
			get { return m_bStatusActivityDataOver; }
			set { m_bStatusActivityDataOver = value; }
		}

		public bool FirstActivityOver
		{
			get { return m_bFirstActivityOver; }
			set { m_bFirstActivityOver = value; }
		}

		public bool LastActivityOver
		{
			get { return m_bLastActivityOver; }
			set { m_bLastActivityOver = value; }
		}

		public bool StatusSpeedDataOver
		{
			get { return m_bStatusSpeedDataOver; }
			set { m_bStatusSpeedDataOver = value; }
		}

		public bool StatusEventsAndFaultsDataOver
		{
			get { return m_bStatusEventsAndFaultsDataOver; }
			set { m_bStatusEventsAndFaultsDataOver = value; }
		}

		public bool StatusTechnicalDataOver
		{
			get { return m_bStatusTechnicalDataOver; }
			set { m_bStatusTechnicalDataOver = value; }
		}

		public bool FileSizeOver
		{
			get { return m_bFileSizeOver; }
			set { m_bFileSizeOver = value; }
		}

		public bool FileNameOver
		{
			get { return m_bFileNameOver; }
			set { m_bFileNameOver = value; }
		}

		public bool CommentOver
		{
			get { return m_bCommentOver; }
			set { m_bCommentOver = value; }
		}

		/// <summary>
		/// Properties for the overview-only columns.
		/// </summary>
		public bool SpeedStartOver
		{
			get { return m_bSpeedStartOver; }
			set { m_bSpeedStartOver = value; }
		}

		public bool SpeedEndOver
		{
			get { return m_bSpeedEndOver; }
			set { m_bSpeedEndOver = value; }
		}

		public bool LastEventOver
		{
			get { return m_bLastEventOver; }
			set { m_bLastEventOver = value; }
		}

		public bool LastFaultOver
		{
			get { return m_bLastFaultOver; }
			set { m_bLastFaultOver = value; }
		}

		public bool ArchiveDateTimeOver
		{
			get { return m_bArchiveDateTimeOver; }
			set { m_bArchiveDateTimeOver = value; }
		}

		public bool PromptForArchiveDelRetr
		{
			get { return m_bPromptForArchiveDelRetr; }
			set { m_bPromptForArchiveDelRetr = value; }
		}

		public string TargetDirectoryRetr
		{
			get { return m_strTargetDirectoryRetr; }
			set { m_strTargetDirectoryRetr = value; }
		}

		public DateTime dtVUAOpt
		{
			get { return m_dtVUAOpt; }
			set { m_dtVUAOpt = value; }
		}
	}
}
