// Stand-in for the tachograph chart scanner control (AxSVCHARTCONTROLLib.AxSVChartControl), a
// scanner device, chart analyser and chart editor that can't be had here. It keeps what the
// pages set, shows a plain panel, and has no device attached: setting up reports no chart
// analyser (port 0), and a scan finds no chart (the control reports "no image" (-400) and then
// "no charts" (-601), as a scanner does when nothing was scanned). Its chart editor is not
// rebuilt: loading, saving and deleting a chart change nothing in the database.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxSVCHARTCONTROLLib
{
	public class AxSVChartControl : UserControl, ISupportInitialize
	{
		/// <summary>Scanner has no image of a chart.</summary>
		public const int NO_IMAGE = -400;
		/// <summary>No chart was found.</summary>
		public const int NO_CHARTS = -601;

		private Label m_lblState;
		private AxHost.State m_OcxState;
		private ContainerControl m_ContainingControl;
		private int m_iChartCode;
		private int m_iChartLastModifiedTime;
		private int m_iCompanyAccount;
		private bool m_bDeviceState;
		private int m_iDriverCode;
		private string m_strDriverSelectionCriteria = "";
		private string m_strDriverDisplayCriteria = "NAME";
		private string m_strEvaluationDate = "";
		private string m_strUsageDate = "";
		private int m_iOperator;
		private int m_iReaderPort;
		private int m_iReaderType;
		private int m_iSiteCode;
		private object m_UserCategory;
		private object m_User;
		private string m_strLanguageFile = "";
		private bool m_bDBInstance;

		public event _DSVChartControlEvents_ChartAnalyzerEventHandler ChartAnalyzer;
		public event _DSVChartControlEvents_ControlErrorEventHandler ControlError;
		public event EventHandler ChartDeleted;

		public AxSVChartControl()
		{
			m_lblState = new Label();
			m_lblState.Dock = DockStyle.Fill;
			m_lblState.TextAlign = ContentAlignment.MiddleCenter;
			m_lblState.BorderStyle = BorderStyle.FixedSingle;
			m_lblState.Text = "No chart scanner attached";
			Controls.Add(m_lblState);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public AxHost.State OcxState
		{
			get { return m_OcxState; }
			set { m_OcxState = value; }
		}

		public ContainerControl ContainingControl
		{
			get { return m_ContainingControl; }
			set { m_ContainingControl = value; }
		}

		public int ChartCode
		{
			get { return m_iChartCode; }
			set { m_iChartCode = value; }
		}

		public int ChartLastModifiedTime
		{
			get { return m_iChartLastModifiedTime; }
			set { m_iChartLastModifiedTime = value; }
		}

		public int CompanyAccount
		{
			get { return m_iCompanyAccount; }
			set { m_iCompanyAccount = value; }
		}

		public bool DeviceState
		{
			get { return m_bDeviceState; }
			set { m_bDeviceState = value; }
		}

		public int DriverCode
		{
			get { return m_iDriverCode; }
			set { m_iDriverCode = value; }
		}

		/// <summary>
		/// The order the driver list is asked for in; empty asks for the list's own order.
		/// </summary>
		public string DriverSelectionCriteria
		{
			get { return m_strDriverSelectionCriteria; }
		}

		/// <summary>
		/// How a driver is shown in the list: the page puts the driver's values in place of the
		/// words DRIVER CODE, SURNAME, FORENAME and NAME.
		/// </summary>
		public string DriverDisplayCriteria
		{
			get { return m_strDriverDisplayCriteria; }
		}

		public string EvaluationDate
		{
			get { return m_strEvaluationDate; }
			set { m_strEvaluationDate = value; }
		}

		public string UsageDate
		{
			get { return m_strUsageDate; }
			set { m_strUsageDate = value; }
		}

		public int Operator
		{
			get { return m_iOperator; }
			set { m_iOperator = value; }
		}

		public int ReaderPort
		{
			get { return m_iReaderPort; }
			set { m_iReaderPort = value; }
		}

		/// <summary>
		/// The kind of reader attached; 0, as no reader is.
		/// </summary>
		public int ReaderType
		{
			get { return m_iReaderType; }
			set { m_iReaderType = value; }
		}

		public int SiteCode
		{
			get { return m_iSiteCode; }
			set { m_iSiteCode = value; }
		}

		public object UserCategory
		{
			get { return m_UserCategory; }
			set { m_UserCategory = value; }
		}

		public void SetUser(object user)
		{
			m_User = user;
		}

		public void SetLanguageFile(string languageFile)
		{
			m_strLanguageFile = languageFile;
		}

		public void InitDBInstance(string serverName, string database, string user, string password)
		{
			m_bDBInstance = true;
		}

		public void CloseDBInstance()
		{
			m_bDBInstance = false;
		}

		/// <summary>
		/// Looks for the chart analyser: none is attached, so it reports port 0.
		/// </summary>
		public void SetupClient()
		{
			if (ChartAnalyzer != null)
			{
				ChartAnalyzer(this, new _DSVChartControlEvents_ChartAnalyzerEvent(0));
			}
		}

		public void SetScannerDevice()
		{
		}

		public void StartScanner()
		{
		}

		/// <summary>
		/// Scans the charts in the scanner: with no scanner attached none is found.
		/// </summary>
		public void StartScan(int scanMode)
		{
			m_lblState.Text = "No chart scanner attached: no chart scanned";
			RaiseControlError(NO_IMAGE, "");
			RaiseControlError(NO_CHARTS, "");
		}

		public void CancelScanCharts()
		{
		}

		public void KillOptiScan()
		{
		}

		public void SaveScannerCharts()
		{
		}

		public void NewChart()
		{
			m_iChartCode = 0;
			m_lblState.Text = "No chart scanner attached";
		}

		public void LoadChart(int chartCode)
		{
			m_iChartCode = chartCode;
		}

		public void SaveChart()
		{
		}

		public void DeleteChart()
		{
		}

		public void DiscardChanges()
		{
		}

		public void CopyChartsData()
		{
		}

		public void CopyParticularChartData(int noOfCharts, int showChart, int chartIndex)
		{
		}

		public void SetScannerChartTab(int previousIndex, int currentIndex)
		{
		}

		public void ApplyToChart(int chartIndex)
		{
		}

		public void ShiftChart(int shiftValue, int shift)
		{
		}

		public void DisplayModeSummaryPane()
		{
		}

		public void DisplayInfoPane()
		{
		}

		public void DisplayCenterField()
		{
		}

		public void DisplayFaultsPane()
		{
		}

		public void DisplayAuditsPane()
		{
		}

		public void ShowFocus()
		{
			Focus();
		}

		private void RaiseControlError(int errorCode, string message)
		{
			if (ControlError != null)
			{
				ControlError(this, new _DSVChartControlEvents_ControlErrorEvent(errorCode, message));
			}
		}
	}
}
