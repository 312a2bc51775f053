using System;
using System.IO;
using System.Collections;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Interface.TIS
{
	/// <summary>
	/// Stand-in for the TIS web-service interface, which this program does not have. No service
	/// proxy can be made: a URL given to the constructor leaves ErrorCode 1 (service unreachable),
	/// and every operation started ends with RetVal -1 (the operation's failure message). Only the
	/// local checks for the XML files to send are done for real; no driver chart list is found.
	/// </summary>
	public class BOTISInterface
	{
		private int m_nErrorCode = 0;
		private int m_nRetVal = 0;
		private ArrayList m_arrChartDataFileNames = new ArrayList();

		public string AccountId;
		public string TISAccount;
		public string TISUser;
		public string TISPassword;
		public string XmlDirectory;
		public string ImportVDMLNamespace;
		public string ExportVDMLNamespace;
		public string ImportMasterDataFileNamePrefix;
		public string ImportChartDataFileNamePrefix;
		public string ExportMasterDataFileNamePrefix;
		public string CommandFileName;
		public string EvaluationMonth;
		public string[] DriverCodes;
		public Hashtable Drivers;
		public TISDelegate TISListener;

		public BOTISInterface()
		{
		}

		public BOTISInterface(string p_strURL)
		{
			Logger.GetInstance().Log("No TIS service reachable at " + p_strURL, "BOTISInterface", "BOTISInterface");
			m_nErrorCode = 1;
		}

		public BOTISInterface(string p_strURL, ProgressBar p_progressBar) : this(p_strURL)
		{
		}

		/// <summary>Greater than 0 when the service proxy could not be made.</summary>
		public int ErrorCode
		{
			get { return m_nErrorCode; }
		}

		/// <summary>The result of the last operation: 0 success, negative failure.</summary>
		public int RetVal
		{
			get { return m_nRetVal; }
		}

		/// <summary>
		/// The operation cannot reach the service: RetVal is set to -1 and the listener is told on
		/// a worker thread, as after a real exchange.
		/// </summary>
		public void Start(TISOpr p_enOperation)
		{
			Logger.GetInstance().Log("Enter Function " + p_enOperation, "Start", "BOTISInterface");
			m_nRetVal = -1;
			TISDelegate listener = TISListener;
			if (listener != null)
				ThreadPool.QueueUserWorkItem(delegate { listener(p_enOperation); });
		}

		public void Stop()
		{
			Logger.GetInstance().Log("Enter Function", "Stop", "BOTISInterface");
		}

		/// <summary>True when the XML directory holds a master data file with the import prefix.</summary>
		public bool IsMasterDataFileExists()
		{
			return FindFiles(ImportMasterDataFileNamePrefix).Length > 0;
		}

		/// <summary>
		/// True when every selected driver has a chart data file; the drivers without one are
		/// handed back by name (by code when no name is known).
		/// </summary>
		public bool IsChartDataFilesExist(ref ArrayList p_arrMissingFiles)
		{
			p_arrMissingFiles = new ArrayList();
			if (DriverCodes == null)
				return false;
			foreach (string strDriverCode in DriverCodes)
			{
				if (FindFiles(ImportChartDataFileNamePrefix + strDriverCode).Length == 0)
				{
					object objName = (Drivers != null) ? Drivers[strDriverCode] : null;
					p_arrMissingFiles.Add(objName != null ? objName : strDriverCode);
				}
			}
			return p_arrMissingFiles.Count == 0;
		}

		/// <summary>Collects the chart data files of the selected drivers for sending.</summary>
		public void GetChartDataFileNames()
		{
			m_arrChartDataFileNames.Clear();
			if (DriverCodes == null)
				return;
			foreach (string strDriverCode in DriverCodes)
				m_arrChartDataFileNames.AddRange(FindFiles(ImportChartDataFileNamePrefix + strDriverCode));
		}

		/// <summary>No driver chart list is found: 0 with no reader.</summary>
		public int GetDriverChartDetails(string p_strAccountId, string p_strEvaluationMonth, string p_strSiteCode, ref SqlDataReader p_dataReader)
		{
			Logger.GetInstance().Log("Enter Function", "GetDriverChartDetails", "BOTISInterface");
			p_dataReader = null;
			return 0;
		}

		private string[] FindFiles(string p_strPrefix)
		{
			try
			{
				if (XmlDirectory == null || !Directory.Exists(XmlDirectory))
					return new string[0];
				return Directory.GetFiles(XmlDirectory, (p_strPrefix ?? "") + "*.xml");
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "FindFiles", "BOTISInterface");
				return new string[0];
			}
		}
	}
}
