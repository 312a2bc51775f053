using System;
using System.IO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Appends lines to the program's log file. The folder comes from the LogFilePath
	/// registry setting, else the program's own folder; the file is TISOffice.log. When the
	/// file grows past LogFileSize kilobytes (default 1024) it is moved to TISOffice.log.bak.
	/// </summary>
	public class Logger
	{
		private static Logger m_objInstance = null;
		private static readonly object m_objLock = new object();
		private string m_strFileName;
		private long m_lMaxBytes;

		protected Logger()
		{
			string strPath = RegistryHandler.ReadValueLM("LogFilePath", RegistryHandler.COMMON_KEY);
			if (strPath.Trim().Length == 0)
			{
				strPath = AppDomain.CurrentDomain.BaseDirectory;
			}
			m_strFileName = Path.Combine(strPath, "TISOffice.log");
			long lSize;
			if (!long.TryParse(RegistryHandler.ReadValueLM("LogFileSize", RegistryHandler.COMMON_KEY), out lSize) || lSize <= 0)
			{
				lSize = 1024;
			}
			m_lMaxBytes = lSize * 1024;
		}

		/// <summary>
		/// The single logger of the process.
		/// </summary>
		public static Logger GetInstance()
		{
			lock (m_objLock)
			{
				if (m_objInstance == null)
				{
					m_objInstance = new Logger();
				}
				return m_objInstance;
			}
		}

		/// <summary>
		/// Writes one line: time, class, method and text. A log that can't be written is
		/// skipped, so logging never stops the caller.
		/// </summary>
		public void Log(string strText, string strMethod, string strClass)
		{
			lock (m_objLock)
			{
				try
				{
					FileInfo info = new FileInfo(m_strFileName);
					if (info.Exists && info.Length > m_lMaxBytes)
					{
						string strBackup = m_strFileName + ".bak";
						if (File.Exists(strBackup))
						{
							File.Delete(strBackup);
						}
						File.Move(m_strFileName, strBackup);
					}
					using (StreamWriter writer = new StreamWriter(m_strFileName, true))
					{
						writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + strClass + "\t" + strMethod + "\t" + strText);
					}
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
