namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.VO
{
	/// <summary>
	/// Backup activity to log: activity code and status, the backup file path and the
	/// reminder days stored with it.
	/// </summary>
	public class VOBackup
	{
		private int m_iActivityCode;
		private int m_iActivityStatus;
		private string m_strBackupFilePath;
		private int m_iReminderDays;

		public int ActivityCode
		{
			get { return m_iActivityCode; }
			set { m_iActivityCode = value; }
		}

		public int ActivityStatus
		{
			get { return m_iActivityStatus; }
			set { m_iActivityStatus = value; }
		}

		public string BackupFilePath
		{
			get { return m_strBackupFilePath; }
			set { m_strBackupFilePath = value; }
		}

		public int ReminderDays
		{
			get { return m_iReminderDays; }
			set { m_iReminderDays = value; }
		}
	}
}
