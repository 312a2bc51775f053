// Stand-in for the tachograph smart-card reader control (AxSVDOTachoSmartCardLib.AxSVDOTachoSmartCardCtl),
// a card reader device that can't be had here. The card in the "reader" is the driver card or VU
// download file that the environment variable TISOFFICE_CARD_FILE names. Its Read card button
// does what the reader does with a card: it writes the file's bytes, unchanged, into the source
// folder the program gives (SourceFilePath) and reports the file's name (ViewCreatedFile). With
// the variable unset or its file missing there is no card: the control says so and reports nothing.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AxSVDOTachoSmartCardLib
{
	public class AxSVDOTachoSmartCardCtl : UserControl, ISupportInitialize
	{
		/// <summary>The environment variable that names the card or VU file in the reader.</summary>
		public const string CARD_FILE_VARIABLE = "TISOFFICE_CARD_FILE";

		private Button m_cmdReadCard;
		private Label m_lblState;
		private AxHost.State m_OcxState;
		private string m_strOriginPage = "";
		private string m_strLanguageFile = "";
		private int m_iReadInEvents;
		private int m_iReadInFaults;
		private int m_iReadInControlActivities;
		private int m_iSignedServices;
		private int m_iDefaultDCDownloadFormat;
		private string m_strCurrentUser = "";
		private string m_strSourceFilePath = "";
		private string m_strDCFileExtn = "";
		private string m_strDbServer = "";
		private string m_strDataBase = "";
		private string m_strDbUser = "";
		private string m_strDbPassword = "";
		private int m_iEvalSettings;
		private string m_strTimeZoneOffset = "";
		private string m_strComapnyDayLight = "";
		private int m_iCountryId;
		private string m_strCountryName = "";

		public event _ISVDOTachoSmartCardCtlEvents_ViewCreatedFileEventHandler ViewCreatedFile;

		public AxSVDOTachoSmartCardCtl()
		{
			m_cmdReadCard = new Button();
			m_cmdReadCard.Name = "cmdReadCard";
			m_cmdReadCard.Text = "Read card";
			m_cmdReadCard.Location = new Point(10, 10);
			m_cmdReadCard.Size = new Size(120, 30);
			m_cmdReadCard.Click += new EventHandler(ReadCard_Click);
			m_lblState = new Label();
			m_lblState.Name = "lblState";
			m_lblState.Location = new Point(10, 50);
			m_lblState.Size = new Size(600, 60);
			Controls.Add(m_cmdReadCard);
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

		public string OriginPage { get { return m_strOriginPage; } set { m_strOriginPage = value; } }
		public string LanguageFile { get { return m_strLanguageFile; } set { m_strLanguageFile = value; } }
		public int ReadInEvents { get { return m_iReadInEvents; } set { m_iReadInEvents = value; } }
		public int ReadInFaults { get { return m_iReadInFaults; } set { m_iReadInFaults = value; } }
		public int ReadInControlActivities { get { return m_iReadInControlActivities; } set { m_iReadInControlActivities = value; } }
		public int SignedServices { get { return m_iSignedServices; } set { m_iSignedServices = value; } }
		public int DefaultDCDownloadFormat { get { return m_iDefaultDCDownloadFormat; } set { m_iDefaultDCDownloadFormat = value; } }
		public string CurrentUser { get { return m_strCurrentUser; } set { m_strCurrentUser = value; } }
		public string SourceFilePath { get { return m_strSourceFilePath; } set { m_strSourceFilePath = value; } }
		public string DCFileExtn { get { return m_strDCFileExtn; } set { m_strDCFileExtn = value; } }
		public string DbServer { get { return m_strDbServer; } set { m_strDbServer = value; } }
		public string DataBase { get { return m_strDataBase; } set { m_strDataBase = value; } }
		public string DbUser { get { return m_strDbUser; } set { m_strDbUser = value; } }
		public string DbPassword { get { return m_strDbPassword; } set { m_strDbPassword = value; } }
		public int EvalSettings { get { return m_iEvalSettings; } set { m_iEvalSettings = value; } }
		public string TimeZoneOffset { get { return m_strTimeZoneOffset; } set { m_strTimeZoneOffset = value; } }
		public string ComapnyDayLight { get { return m_strComapnyDayLight; } set { m_strComapnyDayLight = value; } }
		public int CountryId { get { return m_iCountryId; } set { m_iCountryId = value; } }
		public string CountryName { get { return m_strCountryName; } set { m_strCountryName = value; } }

		/// <summary>
		/// Readies the reader once the settings are given: it shows whether a card is in.
		/// </summary>
		public void SetupClient()
		{
			m_lblState.Text = CardFile() == null ? "No card" : "Card ready: " + Path.GetFileName(CardFile());
		}

		private static string CardFile()
		{
			string strFile = Environment.GetEnvironmentVariable(CARD_FILE_VARIABLE);
			if (string.IsNullOrEmpty(strFile) || !File.Exists(strFile))
			{
				return null;
			}
			return strFile;
		}

		private void ReadCard_Click(object sender, EventArgs e)
		{
			string strCardFile = CardFile();
			if (strCardFile == null)
			{
				m_lblState.Text = "No card";
				return;
			}
			try
			{
				// The download keeps the file's name; one without an extension gets the download
				// extension the program set.
				string strName = Path.GetFileName(strCardFile);
				if (Path.GetExtension(strName).Length == 0 && m_strDCFileExtn.Length > 0)
				{
					strName = strName + "." + m_strDCFileExtn.TrimStart('.');
				}
				string strTarget = m_strSourceFilePath.Length > 0 ? m_strSourceFilePath + "\\" + strName : strName;
				File.WriteAllBytes(strTarget, File.ReadAllBytes(strCardFile));
				m_lblState.Text = "Card read: " + strName;
				if (ViewCreatedFile != null)
				{
					ViewCreatedFile(this, new _ISVDOTachoSmartCardCtlEvents_ViewCreatedFileEvent(strName));
				}
			}
			catch (IOException ex)
			{
				m_lblState.Text = "Card could not be read: " + ex.Message;
			}
			catch (UnauthorizedAccessException ex)
			{
				m_lblState.Text = "Card could not be read: " + ex.Message;
			}
		}
	}
}
