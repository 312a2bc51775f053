/*
 * Starts the desktop client. Main checks that UI resources load and the admin database is
 * reachable, then reads module key details. It compares the client executable and server versions
 * with registry values and loads session and help data into the Globals singleton. After handling
 * registration, it runs MainWindow under a named mutex. The two check methods return false after
 * logging or showing a message, and Main then stops. Every return in Main's try block passes
 * through finally, so licences are released, the user entry is deleted and named processes are
 * killed on any exit except when a second instance is detected.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Runtime.InteropServices;
using System.Data;
using System.Collections;
using System.Configuration;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for Startup.
	/// </summary>
	public class Startup
	{
		
		/// <summary>
		/// Win32 ShowWindow command values for the user32 imports below.
		/// </summary>
		private const int SW_HIDE = 0;

		private const int SW_SHOWNORMAL = 1;

		private const int SW_SHOWMINIMIZED = 2;

		private const int SW_SHOWMAXIMIZED = 3;

		private const int SW_SHOWNOACTIVATE = 4;

		private const int SW_RESTORE = 9;

		private const int SW_SHOWDEFAULT = 10;

		/// <summary>
		/// Passed with strNumberOfLicences to ReleaseLicence in Main's finally block.
		/// strLocationMain is released whenever any of the three flags is set; this one is released
		/// only when CompanyFlagP is set.
		/// </summary>
		private const string strLocationCompany = "08";

		private const string strNumberOfLicences = "1";

		private const string strLocationMain = "00";

		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "ShowWindowAsync")]
		private static extern bool ShowWindowAsync(IntPtr hWnd, Int32 nCmdShow);

		[DllImport("user32.dll", EntryPoint = "IsIconic")]
		private static extern bool IsIconic(IntPtr hWnd);




		public Startup()
		{
		}

		/// <summary>
		/// This method verifies the TIS office exe have been updated or not during installation process
		/// </summary>
		/// <returns></returns>
		private static bool CheckExeVersion()
		{
			//KisCAN-Basic.exe need not be version checked as if it is wrongly placed we will not be able to get the major and minor numbers as the  dll will not be placed at the same location
			//so we check only TISOffice.exe
			try
			{
				// Compares the registry's major and minor client version with the file version of
				// the executable named in appName, found under the registry home path plus
				// "\Bin\". Example: registry values "4" and "2" with a file version of 4.2.x
				// return true, while 4.3.x returns false. The build part is not compared here.
				string majorVersion,minorVersion;
				majorVersion = RegistryHandler.ReadValueLM("MajorClientVersion", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
				minorVersion = RegistryHandler.ReadValueLM("MinorClientVersion", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
				string pathAppName;
				pathAppName = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
				string appName = "TISOffice.exe";
				pathAppName = pathAppName + "\\Bin\\" + appName;

				FileVersionInfo KisCANVersionInfo;
				try
				{
					// GetVersionInfo throws when the file does not exist, so this inner catch
					// shows a stop message before returning false. Main then shows its own
					// client-version message as well.
					KisCANVersionInfo = FileVersionInfo.GetVersionInfo(pathAppName);
				}
				catch (Exception ex)
				{
					Logger.GetInstance().Log("CheckMajorVersionClient" + ex.Message, "Main", "Startup");
					MessageBox.Show(ResourceHandler.GetValue("startup.CheckMajorClient", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return false;
				}
				int majorPart = KisCANVersionInfo.FileMajorPart;
				int minorPart = KisCANVersionInfo.FileMinorPart;
				// A null registry string converts to 0, while a non-numeric one throws; the outer
				// catch then only logs and returns false, with no message from this method.
				if (Convert.ToInt32(majorVersion).Equals(majorPart) && Convert.ToInt32(minorVersion).Equals(minorPart)) 
				{
					return true;
				}
				else 
				{
					return false;
				}
				
			}
			catch (Exception ex1)
			{
				Logger.GetInstance().Log("CheckMajorVersionClient" + ex1.Message, "Main", "Startup");
				return false;
			}

		}

		/// <summary>
		///  This method verifies the PLSQL package values with that of tiss office 
		/// </summary>
		/// <returns></returns>
		private static bool CheckServerVersion()
		{
			// Reads the server version from the first row of KT_APPSERVERSION through
			// GetServerVer, and lets GetVersionCheck judge major and minor against the registry; a
			// zero result passes. Build numbers are compared only when either side is nonzero.
			// Example: server build 0 with registry build 0 passes, while server 5 with registry 4
			// shows both three-part versions and fails.
			int iServerMajorVer = 0;
			int iServerMinorVer = 0;
			int iServerBuildVer = 0;
			BOLogin objLogin;
			objLogin = new BOLogin();
			#region " Major Version, Minor version and Build Version "
			string appMajorVer, appMinorVer, appBuildVer;
			appMajorVer = RegistryHandler.ReadValueLM("MajorClientVersion", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
			appMinorVer = RegistryHandler.ReadValueLM("MinorClientVersion", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
			appBuildVer = RegistryHandler.ReadValueLM("ClientBuildVersion", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
			#endregion

			DataSet oDataSet;
			oDataSet = new DataSet();
			int iRetValue;
			// A nonzero return from GetServerVer fails the check, and the message shows the server
			// version as 0.0 because nothing was read.
			iRetValue = objLogin.GetServerVer(ref oDataSet);
			int errorFlag;
			if(iRetValue == 0)
			{
				if(oDataSet.Tables["KT_APPSERVERSION"].Rows.Count != 0)
				{
					iServerMajorVer = Convert.ToInt32(oDataSet.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERMAJORVER"]);
					iServerMinorVer = Convert.ToInt32(oDataSet.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERMINORVER"]);
					// The build column is read only when the row has more than five columns; a
					// shorter row or a DBNull build leaves the server build at 0.
					if(oDataSet.Tables["KT_APPSERVERSION"].Rows[0].ItemArray.Length > 5)
					{
						if(!oDataSet.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"].Equals(DBNull.Value))
						{
							iServerBuildVer = Convert.ToInt32(oDataSet.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"]);
						}
						else
						{
							iServerBuildVer = 0;
						}
					}
					else
					{
						iServerBuildVer = 0;
					}
					errorFlag = objLogin.GetVersionCheck(Convert.ToInt32(appMajorVer), Convert.ToInt32(appMinorVer), iServerMajorVer, iServerMinorVer);
					if (errorFlag == 0)
					{
						if(iServerBuildVer != 0 || Convert.ToInt32(appBuildVer) != 0)
						{
							if(iServerBuildVer != Convert.ToInt32(appBuildVer))
							{
								MessageBox.Show(ResourceHandler.GetValue("login.CheckDBVersion", Globals.GetInstance().Culture) + " " + iServerMajorVer + "." + iServerMinorVer + "." + iServerBuildVer + " " + ResourceHandler.GetValue("login.CheckAppVersion", Globals.GetInstance().Culture) + " " + appMajorVer + "." + appMinorVer + "." + appBuildVer + ". ", ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								return false;
							}
						}
						return true;
					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("login.CheckDBVersion", Globals.GetInstance().Culture) + " " + iServerMajorVer + "." + iServerMinorVer + " " + ResourceHandler.GetValue("login.CheckAppVersion", Globals.GetInstance().Culture) + " " + appMajorVer + "." + appMinorVer + ". ", ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return false;
					}
				}
				else
				{
					// An empty KT_APPSERVERSION table fails with its own message.
					MessageBox.Show(ResourceHandler.GetValue("login.CheckServerVersion", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
			}
			else
			{
				MessageBox.Show(ResourceHandler.GetValue("login.CheckDBVersion", Globals.GetInstance().Culture) + " " + iServerMajorVer + "." + iServerMinorVer + " " + ResourceHandler.GetValue("login.CheckAppVersion", Globals.GetInstance().Culture) + " " + appMajorVer + "." + appMinorVer + ". ", ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
		}
		
		/// <summary>
		/// Windows Forms needs the UI thread in a single-threaded apartment for COM-based features
		/// such as common dialogs and the clipboard.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			// Set only when the mutex shows another instance is running; the finally block then
			// skips licence release, user deletion and process cleanup.
			bool isInDebugMode = false;
			try
			{
				DateTime dtCurrentDateTime;
				dtCurrentDateTime = System.DateTime.Now;
				DataSet oDataSet;
				oDataSet = new DataSet();
				Logger.GetInstance().Log("Starting TIS-Office", "Main", "Startup");
				string title;
				title = ResourceHandler.GetValue("MainWindow.Title", Globals.GetInstance().Culture);
				// A null or blank title is taken as the resources not loading, so startup stops
				// before any database work.
				if(title == null || (title.Trim()).Length == 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("MainWindow.CheckResourcePath", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					Application.Exit();
					return;
				}
				Logger.GetInstance().Log("Loaded Application Resources", "Main", "Startup");
				Globals.GetInstance().checkDBValues = false;				
				// Check the connection to AdminDB here
				Logger.GetInstance().Log("Trying to connect to AdminDB", "Main", "Startup");
				// GetInstance sets up the admin connection, and the static InvalidAdminDB flag is
				// read right after it.
				DBConn.GetInstance();
				if(DBConn.InvalidAdminDB == true)
				{
					MessageBox.Show(ResourceHandler.GetValue("Global.InvalidAdminDB", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					Application.Exit();
					return;
				}
				Logger.GetInstance().Log("Connected to AdminDB", "Main", "Startup");
				BOUtilities oBOUtilities;
				oBOUtilities = new BOUtilities();
				int errorFlag;
				// Fills oDataSet with KT_MODULE, whose first row later supplies the random number
				// and the software key. A nonzero result ends startup without a message.
				errorFlag = oBOUtilities.GetKeyDetails("1", ref oDataSet);
				if (errorFlag != 0)
				{
					return;
				}

				bool bFlag;
				bFlag = CheckExeVersion();
				if (!bFlag)
				{
					MessageBox.Show(ResourceHandler.GetValue("login.CheckClientVersion", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				bool chkBFlag;
				chkBFlag = CheckServerVersion();
				if (!chkBFlag)
				{
					return;
				}

				// Retrieving Global Session Information
				Hashtable globalSessionInfo = null;
				Logger.GetInstance().Log("Retrieving Global Session Information", "Main", "Startup");
				DBGlobals objDBGlobals = new DBGlobals();
				// Session info is keyed by this machine's host name, and the finally block uses
				// the same host name when it deletes the user entry.
				objDBGlobals.GetGlobalSessionInfo(Dns.GetHostName(), ref globalSessionInfo);				
				Globals.GetInstance().GlobalSessionInfo = globalSessionInfo;
				Logger.GetInstance().Log("Suucessfully Retrieved Global Session Information", "Main", "Startup");
				
				// Set the global helpTopics cache
				Hashtable helpTopics = null;
				Logger.GetInstance().Log("Setting up TIS-Office Help", "Main", "Startup");
				objDBGlobals.GetHelpTopics(ref helpTopics);
				Globals.GetInstance().HelpTopics = helpTopics;
				Globals.GetInstance().HelpContextId = "1";
				Logger.GetInstance().Log("Successfully Set up TIS-Office Help", "Main", "Startup");		
		
				//Check the Random number
				string randomNumber = oDataSet.Tables["KT_MODULE"].Rows[0]["KF_SOFTWARE_NUMBER"].ToString();
				// Any stored value whose length is not 6 is passed to SaveRandomNumber, and a
				// nonzero result ends startup.
				if(randomNumber.Length != 6)
				{
					int iResult = 0;
					iResult = new BOLogin().SaveRandomNumber(randomNumber);
					if (iResult != 0) 
					{
						return;
					}
				}
				//Get the MaxHLawTheads
				Globals.GetInstance().MaxHLawThreads =  Convert.ToInt32(oBOUtilities.GetMaxHLawThreads());

				//Languages
				string langCode = "";
				int ret;
				// Messages shown before this point use the culture Globals started with, and later
				// ones use the database language code. On a nonzero return the culture stays
				// unchanged.
				ret = oBOUtilities.GetLangCode(ref langCode);
				if (ret == 0)
				{
					Globals.GetInstance().Culture = langCode;
				}


				Logger.GetInstance().Log("Checking Software Key", "Main", "Startup");
				string softwareKey;
				softwareKey = oDataSet.Tables["KT_MODULE"].Rows[0]["KF_SOFTWARE_KEY"].ToString();
				if(softwareKey == null)
				{
					Logger.GetInstance().Log("Software Key not found in the database, The software is not properly installed on this system", "Main", "Startup");
					Application.Exit();
				}
				bool regSuccessful;
				regSuccessful = true;
				// A blank key opens the registration dialog; a key that is already present skips
				// the dialog and counts as registered.
				if(softwareKey.Trim().Length == 0)
				{
					UIRegistration regSystem;
					regSystem = new UIRegistration();
					regSystem.ShowDialog();
					regSuccessful = regSystem.IsRegistrationSuccessful();
				}

				if(regSuccessful == false)
				{
					Logger.GetInstance().Log("Invalid registration details entered", "Main", "Startup");
					MessageBox.Show(ResourceHandler.GetValue("Startup.NoReg", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					Application.Exit();
				}
				else
				{
					Logger.GetInstance().Log("Starting Main Window", "Main", "Startup");
					MainWindow mainWindow;
					mainWindow = new MainWindow();
					Mutex m;
					bool createdNew;
					// The mutex is requested as already owned. createdNew is false when a mutex
					// with this name already exists, meaning another instance holds it. MainWindow
					// has already been constructed by this point.
					m = new Mutex(true, "TISOffice", out createdNew);
					if (!createdNew)
					{
						isInDebugMode = true;
						MessageBox.Show(ResourceHandler.GetValue("MainWindow.DuplicateInstance", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				
					Application.Run(mainWindow);
					// Keeps the mutex reachable until the message loop ends, so garbage collection
					// cannot release it while the window is open.
					GC.KeepAlive(m);
				}

		
			}
		
			catch(Exception e)
			{
				// Any unhandled exception is shown in full and logged. Then every KF_LOCK_STATUS
				// of 'Y' in KT_ARCHIVE_DETAIL is reset to 'N' through the CompanyDBSQL connection
				// before exit. If that update throws, finally still runs and the exception leaves
				// Main.
				MessageBox.Show(e.ToString());
				Logger.GetInstance().Log("FinalExceptionMainWindow " + e.Message, "Main", "Startup");
                System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                String strUpdate = "update KT_ARCHIVE_DETAIL set KF_LOCK_STATUS = 'N' where KF_LOCK_STATUS = 'Y'";
                System.Data.SqlClient.SqlCommand objCommand = oConn.CreateCommand();
                objCommand.CommandText = strUpdate;
                int iRetVal=  objCommand.ExecuteNonQuery();
				Application.Exit();

			}
			finally
			{
				// Runs after a normal window close, after every early return and after the catch
				// block.
				if(isInDebugMode == false)
				{
					// The main-location licence is released when any of the three flags is set,
					// and the company-location licence is released first, only under CompanyFlagP.
					// Failures are logged and shown but do not stop the rest of the cleanup.
					if(Globals.GetInstance().CompanyFlagP == true || Globals.GetInstance().DriverReportFlagP == true || Globals.GetInstance().ScannerFlagP == true)
					{
						if(Globals.GetInstance().CompanyFlagP == true)
						{
							int result;
							result = new BOLogin().ReleaseLicence(strLocationCompany, strNumberOfLicences);
							if( result != 0)
							{
								Logger.GetInstance().Log("Could not Release the Licence, errorCode="+ result, "Logoff", "MainWindow");
								MessageBox.Show(ResourceHandler.GetValue("startUp.Release", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
							}
							else
							{
								Logger.GetInstance().Log("Licence released successfully, errorCode=" + result, "Logoff", "MainWindow");
							}
						}
						int iResult = 0;
						iResult = new BOLogin().ReleaseLicence(strLocationMain, strNumberOfLicences);
						if( iResult != 0)
						{
							Logger.GetInstance().Log("Could not Release the Licence, errorCode="+ iResult, "Logoff", "MainWindow");
							MessageBox.Show(ResourceHandler.GetValue("startUp.Release", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
						}
						else
						{
							Logger.GetInstance().Log("Licence released successfully, errorCode=" + iResult, "Logoff", "MainWindow");
						}
					}

					string ComputerName;
					string Username;
					ComputerName = Dns.GetHostName();
					Username = Globals.OperCode;

					DateTime dtCurrentDateTime;
					dtCurrentDateTime = System.DateTime.Now;

					int deleteResult;
					// The user entry is deleted by host name and operator code with the current
					// time, even when startup stopped early; a nonzero result is only logged.
					deleteResult = new BOLogin().DeleteUser(ComputerName, Username, dtCurrentDateTime);
					if(deleteResult == 0)
					{
						Logger.GetInstance().Log("Deleted the User Entry", "Logoff", "MainWindow");
					}
					else
					{
						Logger.GetInstance().Log("Could not delete the User Information, errorCode="+ deleteResult, "Logoff", "MainWindow");
					}

					try
					{
						#region "Kill Optiscan application if any instance running"
						Logger.GetInstance().Log("Start read Process by name ", "Logoff", "MainWindow");
						// Kills every process with this name. A failure ends the loop at that
						// process and is only logged.
						Process[] pArray = Process.GetProcessesByName("Optiscan");
						Logger.GetInstance().Log("After start reading Process by name ", "Logoff", "MainWindow");
						for(int i=0; i< pArray.Length; i++)
						{
							Logger.GetInstance().Log("Trying to Kill OPTISCAN if any instance is running", "Logoff", "MainWindow");
							pArray[i].Kill();
						}
						#endregion 
					}
					catch(Exception)
					{
						Logger.GetInstance().Log("Failed to Kill OPTISCAN finally", "Logoff", "MainWindow");
					}



				}
			}

		}
	}
}
