/*
 * Holds the archive list settings as two parallel groups of bool flags, one suffixed Summ and one
 * suffixed Over, plus a prompt flag, a target directory and a DateTime stamp. Every property only
 * reads or writes its own field, so flags never affect each other. A new instance has every flag
 * false, the directory null and the stamp at DateTime.MinValue.
 */
using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Driver card archive options: the columns shown in the summary and overview lists
	/// and the retrieval settings, with the update stamp read when the page was loaded.
	/// </summary>
	public class VODCArchiveOptions
	{
		/// <summary>
		/// These are the nine Summ flags. Each has a same-named Over counterpart below, so a column
		/// wanted in both lists needs both flags set.
		/// </summary>
		private bool m_bDriverCardNumberSumm;
		private bool m_bIssuingNationSumm;
		private bool m_bDownloadDateTimeSumm;
		private bool m_bArchiveDateTimeSumm;
		private bool m_bFirstActivitySumm;
		private bool m_bLastActivitySumm;
		private bool m_bFileSizeSumm;
		private bool m_bFileNameSumm;
		private bool m_bCommentSumm;
		/// <summary>
		/// These are the twelve Over flags: the nine that match the Summ group, plus LastEventOver,
		/// LastFaultOver and LastControlOver, which have no Summ counterpart.
		/// </summary>
		private bool m_bDriverCardNumberOver;
		private bool m_bIssuingNationOver;
		private bool m_bDownloadDateTimeOver;
		private bool m_bArchiveDateTimeOver;
		private bool m_bFirstActivityOver;
		private bool m_bLastActivityOver;
		private bool m_bLastEventOver;
		private bool m_bLastFaultOver;
		private bool m_bLastControlOver;
		private bool m_bFileSizeOver;
		private bool m_bFileNameOver;
		private bool m_bCommentOver;
		/// <summary>
		/// PromptForArchiveDelRetr and TargetDirectoryRetr share the Retr suffix. The directory is
		/// a plain string and is not checked here for existence or format.
		/// </summary>
		private bool m_bPromptForArchiveDelRetr;
		private string m_strTargetDirectoryRetr;
		/// <summary>
		/// The stamp is only stored. This class never compares it with current data, so any check
		/// against later changes lies with the caller.
		/// </summary>
		private DateTime m_dtDCAOpt;

		public bool DriverCardNumberSumm
		{
			get { return m_bDriverCardNumberSumm; }
			set { m_bDriverCardNumberSumm = value; }
		}

		public bool IssuingNationSumm
		{
			get { return m_bIssuingNationSumm; }
			set { m_bIssuingNationSumm = value; }
		}

		public bool DownloadDateTimeSumm
		{
			get { return m_bDownloadDateTimeSumm; }
			set { m_bDownloadDateTimeSumm = value; }
		}

		public bool ArchiveDateTimeSumm
		{
			get { return m_bArchiveDateTimeSumm; }
			set { m_bArchiveDateTimeSumm = value; }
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

		public bool DriverCardNumberOver
		{
			get { return m_bDriverCardNumberOver; }
			set { m_bDriverCardNumberOver = value; }
		}

		public bool IssuingNationOver
		{
			get { return m_bIssuingNationOver; }
			set { m_bIssuingNationOver = value; }
		}

		public bool DownloadDateTimeOver
		{
			get { return m_bDownloadDateTimeOver; }
			set { m_bDownloadDateTimeOver = value; }
		}

		public bool ArchiveDateTimeOver
		{
			get { return m_bArchiveDateTimeOver; }
			set { m_bArchiveDateTimeOver = value; }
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

		public bool LastControlOver
		{
			get { return m_bLastControlOver; }
			set { m_bLastControlOver = value; }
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

		/// <summary>
		/// A DateTime.MinValue here means no stamp was ever assigned, not a real load time.
		/// </summary>
		public DateTime dtDCAOpt
		{
			get { return m_dtDCAOpt; }
			set { m_dtDCAOpt = value; }
		}
	}
}
