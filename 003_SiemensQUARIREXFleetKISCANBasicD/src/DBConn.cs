/*
 * Opens and caches SQL Server connections, keyed by name, in one shared object. The admin database
 * connection is built from registry values when the object is first created. The company database
 * connection is built from account details looked up in the admin database whenever AccountId is
 * set. GetConnection hands out cached connections and rebuilds any that are closed or broken from
 * credentials kept in static fields. When the global check flag is on, it also runs CheckConnUsers
 * against the connected-user table, and a failed check marks the instance so later calls scan
 * running processes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Net;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Single shared instance: the constructor is private, and GetInstance creates the object on
	/// its first call.
	/// </summary>
	public class DBConn
	{
	
		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);
		[DllImport("user32.dll")]
		private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
		
		[DllImport("user32.dll")]
		private static extern bool IsIconic(IntPtr hWnd); 

		private const int SW_HIDE = 0;
		private const int SW_SHOWNORMAL =1;
		private const int SW_SHOWMINIMIZED = 2;
		private const int SW_SHOWMAXIMIZED = 3;
		private const int SW_SHOWNOACTIVATE = 4;
		private const int SW_RESTORE = 9;
		private const int SW_SHOWDEFAULT = 10;

		/// <summary>
		/// Maps "AdminDBSQL" or "CompanyDBSQL" to a SqlConnection. The keys equal the enumDBType
		/// member names, so the enum overload of GetConnection can look them up through ToString.
		/// </summary>
		private Hashtable m_arrConnection = null;

		private static DBConn m_this = null;
		private static string m_strAccountId = null;

		/// <summary>
		/// The admin values come from the registry in MyDBConn, and the company values are copied
		/// from the KT_ACCOUNT row when AccountId is set. GetConnection reuses both sets to rebuild
		/// a closed connection.
		/// </summary>
		private static string m_strAdminDBCatalog = null; 
		public static string 	m_strAdminDBServer  = null;
		public static string 	m_strAdminDBUser = null;
		public static string 	m_strAdminDBPassword = null;
		public static string m_strCompanyDBCatalog = null;		
		private static string m_strCompanyDBServer = null;
		private static string m_strCompanyDBUser = null;
		private static string m_strCompanyDBPassword = null;

		/// <summary>
		/// Set only when opening fails for reasons other than missing or rejected credentials. Read
		/// through InvalidAdminDB and InvalidCompanyDB.
		/// </summary>
		private static bool m_bInvalidAdminDB = false;
		private static bool m_bInvalidCompanyDB = false;
		private static bool m_bInvalidCompanyDBSQL = false;
		/// <summary>
		/// Set by CheckConnUsers when its check fails. Nothing shown resets it, so every later
		/// GetConnection call runs the process scan.
		/// </summary>
		bool m_flagStatus = false;

		/// <summary>
		/// MyDBConn catches its own errors, so construction completes even when no admin entry was
		/// stored.
		/// </summary>
		private DBConn ()
		{
			m_arrConnection = new Hashtable();

			try
			{
				MyDBConn();
			}
			catch ( Exception e )
			{
				Logger.GetInstance().Log( "Error : " + e.Message , "SetConnUserInsert", "DBConn" );
			}
		}
		
		/// <summary>
		/// Reads the admin catalog, server, user and password from the local machine registry,
		/// decrypting the user and password, then opens the connection and stores it under
		/// "AdminDBSQL".
		/// </summary>
		private void MyDBConn()
		{ 
			SqlConnection conn = null;

			try
			{	
				m_strAdminDBCatalog = RegistryHandler.ReadValueLM( "AdminDBCatalog" , "SOFTWARE\\QUARIREX\\TISOffice\\Common" );
				 
				m_strAdminDBServer = RegistryHandler.ReadValueLM("AdminDBServer" , "SOFTWARE\\QUARIREX\\TISOffice\\Common" );
                
                // An empty server name throws a plain Exception so that control reaches the catch
                // block, which treats an empty server as fatal.
                if (m_strAdminDBServer == "")
                {
                    Exception e = new Exception();
                    throw e;
                }
				
				m_strAdminDBUser = RegistryHandler.ReadValueLM("AdminDBUser" , "SOFTWARE\\QUARIREX\\TISOffice\\Common"  );
				m_strAdminDBUser = EncryptionHandler.Decrypt( m_strAdminDBUser );

				// Application.Exit only requests shutdown and this method keeps running, so the
				// catch block tests the same values again.
				if (m_strAdminDBUser=="-200")
				{
					System.Windows.Forms.Application.Exit();
				}
				
				m_strAdminDBPassword = RegistryHandler.ReadValueLM("AdminDBPassword" , "SOFTWARE\\QUARIREX\\TISOffice\\Common"   );
				m_strAdminDBPassword = EncryptionHandler.Decrypt( m_strAdminDBPassword );

				if (m_strAdminDBPassword=="-200")
				{
					System.Windows.Forms.Application.Exit();
				}

				conn = new SqlConnection( "Data Source=" +  m_strAdminDBServer + 
					";Initial Catalog=" + m_strAdminDBCatalog + 
					"; UID=" + m_strAdminDBUser +  
					";PWD=" + m_strAdminDBPassword
					);
				
				conn.Open();
				// MyDBConn is called only from the constructor, so the key is not yet present and
				// Add cannot collide.
				m_arrConnection.Add( "AdminDBSQL" , conn );
				m_bInvalidAdminDB = false;
			}
			catch ( Exception e )
			{
				// An empty or sentinel user or password, or an empty server, is logged and ends
				// the application. Any other failure, such as Open throwing a SqlException, only
				// sets InvalidAdminDB and leaves the table without an admin entry.
				if (m_strAdminDBUser=="-200" || m_strAdminDBUser == "" || m_strAdminDBPassword=="-200" || m_strAdminDBPassword == "" || m_strAdminDBServer=="")
				{
					Logger.GetInstance().Log( "Error : " + e.Message , "SetConnUserInsert", "DBConn" );
					System.Windows.Forms.Application.Exit();
				}
				else
				{
					m_bInvalidAdminDB = true;
				}
			}		
		}

		/// <summary>
		/// The Hashtable indexer yields null for an absent key, so a connection that was never
		/// stored is skipped.
		/// </summary>
		void Finalize()
		{
			try
			{
				SqlConnection conn = (SqlConnection) m_arrConnection["AdminDBSQL"];
				if ( conn != null ) conn.Close();

				conn = (SqlConnection) m_arrConnection["CompanyDBSQL"];
				if ( conn != null ) conn.Close();
			}
			catch ( Exception e )
			{
				Logger.GetInstance().Log( "Error : " + e.Message , "SetConnUserInsert", "DBConn" );
			}
		}

		/// <summary>
		/// The first call opens the admin connection through the constructor; later calls return
		/// the same object.
		/// </summary>
		public static DBConn GetInstance()
		{
			if ( m_this == null ) 
				m_this = new DBConn();

			return m_this;
		}
		
		/// <summary>
		/// Closes the cached connections without removing or disposing them. A later GetConnection
		/// therefore finds them Closed and rebuilds them from the stored credentials.
		/// </summary>
		public static void CloseAll()
		{
			try
			{
				SqlConnection conn = (SqlConnection) GetInstance().m_arrConnection["AdminDBSQL"];
				if ( conn != null ) conn.Close();

				conn = (SqlConnection) GetInstance().m_arrConnection["CompanyDBSQL"];
				if ( conn != null ) conn.Close();
			}
			catch ( Exception e )
			{
				Logger.GetInstance().Log( "Error : " + e.Message , "SetConnUserInsert", "DBConn" );
			}
		}

		/// <summary>
		/// An unknown key yields null and is ignored.
		/// </summary>
		public static void Close( string strConnType )
		{
			try
			{
				SqlConnection conn = (SqlConnection) GetInstance().m_arrConnection[strConnType];
				if ( conn != null ) conn.Close();
			}
			catch ( Exception e )
			{
				Logger.GetInstance().Log( "Error : " + e.Message , "SetConnUserInsert", "DBConn" );
			}
		}
		
		public static bool InvalidAdminDB
		{
			get { return m_bInvalidAdminDB; }
		}

		public static bool InvalidCompanyDB
		{
			get { return m_bInvalidCompanyDB; }
		}

        
		/// <summary>
		/// Setting the id overwrites the static company credentials before the new connection is
		/// tried. A later rebuild in GetConnection therefore uses this account's values even when
		/// this open failed.
		/// </summary>
		public static string AccountId
		{
			get { return m_strAccountId; }
			set 
			{ 
				m_strAccountId = value; 
				
				DBDetails dbDetails = new DBDetails();
				// GetDBDetails returns -1 when no row matches or the query fails; the cached
				// details are then kept and only InvalidCompanyDB is set.
				int ret = GetDBDetails( m_strAccountId , ref dbDetails );
				
				if ( ret == 0 )
				{
					m_strCompanyDBCatalog	= dbDetails.m_strDBCatalog;
					m_strCompanyDBServer	= dbDetails.m_strDBServer;
					m_strCompanyDBUser		= dbDetails.m_strDBUser;
					m_strCompanyDBPassword	= dbDetails.m_strDBPassword;
					
					Logger.GetInstance().Log( "Connecting to Company Database, Catalog="+m_strCompanyDBCatalog+", Server="+m_strCompanyDBServer , "ConnectDB", "DBConn.cs" );
					try
					{
						SqlConnection conn= null;
						conn = new SqlConnection( "Data Source=" +  m_strCompanyDBServer + 
							";Initial Catalog=" + m_strCompanyDBCatalog + 
							"; UID=" + m_strCompanyDBUser +  
							";PWD=" + m_strCompanyDBPassword
							);
						
						// Opening before the old entry is removed means that a failed open keeps
						// the previous company connection cached, with InvalidCompanyDB set.
						conn.Open();
						
						if ( DBConn.GetInstance().m_arrConnection[ "CompanyDBSQL" ] != null )
						{
							SqlConnection conn2 = (SqlConnection) GetInstance().m_arrConnection[ "CompanyDBSQL" ];
							conn2.Close();				
							conn2.Dispose();
							GetInstance().m_arrConnection.Remove( "CompanyDBSQL" );
						}

						// Publishes the same company values to Globals as a driver-style
						// connection string, for code that does not use SqlConnection.
						Globals.GetInstance().WholeConnectionstring = 
							"driver=sql server;server=" + m_strCompanyDBServer + ";UID=" + m_strCompanyDBUser + ";PWD=" + m_strCompanyDBPassword + ";database=" + m_strCompanyDBCatalog;
						
						GetInstance().m_arrConnection.Add( "CompanyDBSQL" , conn );
						m_bInvalidCompanyDB = false;
					}
					catch ( Exception )
					{
						m_bInvalidCompanyDB = true;
					}
				}
				else
				{
					m_bInvalidCompanyDB = true;
				}
			}
		}

		/// <summary>
		/// Member names double as the Hashtable keys through ToString.
		/// </summary>
		public enum enumDBType { AdminDBSQL, CompanyDBSQL }
		public enum enumConnectionType { SQLFlag }

		public SqlConnection GetConnection( enumDBType dbType , enumConnectionType connType )
		{
			return GetConnection( dbType.ToString() , connType.ToString() );
		}

		/// <summary>
		/// Returns the cached connection for the key, or null if that key was never stored. A
		/// connection found Closed or Broken is disposed, removed, rebuilt from the static
		/// credentials and reopened.
		/// </summary>
		public SqlConnection GetConnection( string strConnType , string SQLFlag )
		{
			System.Object conn = m_arrConnection[strConnType];
			if(conn != null)
			{
				if(((SqlConnection)conn).State == ConnectionState.Closed || ((SqlConnection)conn).State == ConnectionState.Broken)
				{
					((SqlConnection)conn).Dispose();
					m_arrConnection.Remove(strConnType);
					string connstr = null;
					// Any key other than "AdminDBSQL" is rebuilt with the company credentials, and
					// only once AccountId has been set.
					if(strConnType.Equals("AdminDBSQL"))
					{
						connstr = "Data Source=" +  m_strAdminDBServer + 
							";Initial Catalog=" + m_strAdminDBCatalog + 
							"; UID=" + m_strAdminDBUser +  
							";PWD=" + m_strAdminDBPassword;
						conn = new SqlConnection(connstr);
					}
					else if ( AccountId != null)
					{
						connstr = "Data Source=" +  m_strCompanyDBServer + 
							";Initial Catalog=" + m_strCompanyDBCatalog + 
							"; UID=" + m_strCompanyDBUser +  
							";PWD=" + m_strCompanyDBPassword;
						conn = new SqlConnection(connstr);
					}

					// The new connection is stored before Open. If Open throws, the exception
					// reaches the caller, and the next call finds the entry Closed and rebuilds it
					// again.
					if (conn != null)
					{
						m_arrConnection.Add(strConnType,(SqlConnection)conn);
						((SqlConnection)conn).Open();
					}
				}
			}
			// When checkDBValues is set, every call with a connection re-checks the connected-user table; on a
			// mismatch the returned connection is already closed and disposed, and callers receive
			// it that way.
			if(conn != null && Globals.GetInstance().checkDBValues)
			{
				// CheckConnUsers returns -1 and sets m_flagStatus when the connected-user table is
				// empty or its first row names a different host.
				int noOfUsers = CheckConnUsers((SqlConnection)conn);
				if(noOfUsers == -1)
				{
					((SqlConnection)conn).Close();
					((SqlConnection)conn).Dispose();
				}
			}
			// Each running process's main window title is compared with the localized main window
			// title, and the current process is killed on a match. A process whose title cannot be
			// read is logged and skipped.
			if(m_flagStatus == true)
			{
				Process[] p;
				string strAppTitle = null;
				p = Process.GetProcesses();
				strAppTitle = ResourceHandler.GetValue("MainWindow.Title", Globals.GetInstance().Culture);
				Logger.GetInstance().Log("Loaded Application Resources", "Main", "Startup");
			
                for(int TraceIndex = 0; TraceIndex < p.Length; TraceIndex++)
				{
					try{
						if(p[TraceIndex].MainWindowTitle == strAppTitle)
						{
							Process.GetCurrentProcess().Kill();
						}
					}
					catch(Exception e)
					{
						Logger.GetInstance().Log("Exception: " + e.Message, "Main", "Startup");
					}
				}
			}
			return (SqlConnection)conn;
		}
		
		private static int GetDBDetails( string strAccountId , ref DBDetails dbDetails )
		{
			// A null connection, no matching row or a failed query gives -1; a row read returns
			// 0.
			SqlConnection conn  = GetInstance().GetConnection( "AdminDBSQL" , "SQLFlag"  );
			SqlDataReader reader = null;
			int nRet = -1;
            
			if( conn == null ) return -1;

			try
			{
				string strQuery = "SELECT " + 
					"KF_DB_NAME," + 
					"KF_DB_SERVER," + 
					"KF_DB_USER," + 
					"KF_DB_PASSWORD FROM " + 
					"KT_ACCOUNT WHERE " + 					
					"KF_ACCOUNT_ID = @AccountId";
                
				SqlCommand cmd = conn.CreateCommand();
				cmd.CommandText = strQuery;
				// A null id is sent as DBNull. Under default ANSI_NULLS, "=" against NULL matches
				// no row, so the result is -1.
				cmd.Parameters.AddWithValue( "@AccountId", (object) strAccountId ?? DBNull.Value );

				reader = cmd.ExecuteReader();
				// Only the first matching row is read; any further rows for the same id are
				// ignored.
				if( reader.Read() )
				{
					dbDetails.m_strDBCatalog	= reader["KF_DB_NAME"].ToString();
					// A successful read also records the catalog name in Globals.CompanyDB.
					Globals.GetInstance().CompanyDB = reader["KF_DB_NAME"].ToString();
					dbDetails.m_strDBServer		= reader["KF_DB_SERVER"].ToString();
					dbDetails.m_strDBUser		= reader["KF_DB_USER"].ToString();
					dbDetails.m_strDBPassword	= reader["KF_DB_PASSWORD"].ToString();
					nRet = 0;
				}
			}
			catch ( SqlException e )
			{
				// SqlException and other exceptions are logged the same way: the whole
				// InnerException chain is walked, each message on its own line, and nRet stays -1.
				Exception currEx;

				Logger.GetInstance().Log( e.Message , "GetDBDetails" , "DBConn" );
				currEx = e.InnerException;
				while(currEx != null)
				{
					Logger.GetInstance().Log( currEx.Message , "GetDBDetails" , "DBConn" );
					currEx = currEx.InnerException;
				}
			}
			catch ( Exception e )
			{
				Exception currEx;
				Logger.GetInstance().Log( e.Message , "GetDBDetails" , "DBConn" );
				currEx = e.InnerException;
				while(currEx != null)
				{
					Logger.GetInstance().Log( currEx.Message , "GetDBDetails" , "DBConn" );
					currEx = currEx.InnerException;
				}
			}
			finally
			{
				// Only the reader is closed; the admin connection remains cached for reuse.
				if( reader != null )
				{
                    reader.Close();
				}
			}
			
			return nRet;
		}
		
		/// <summary>
		/// Same lookup as GetDBDetails, as an instance method; it returns -1 only for a null
		/// connection and 0 otherwise.
		/// </summary>
		public int GetDBValues( string strAccountId, ref DBDetails dbDetails )
		{
			SqlConnection conn  = GetInstance().GetConnection( "AdminDBSQL" , "SQLFlag"  );
			SqlDataReader reader = null;
            
			if( conn == null ) return -1;

			try
			{
				string strQuery = "SELECT " + 
					"KF_DB_NAME," + 
					"KF_DB_SERVER," + 
					"KF_DB_USER," + 
					"KF_DB_PASSWORD FROM " + 
					"KT_ACCOUNT WHERE " + 					
					"KF_ACCOUNT_ID = @AccountId";
                
				SqlCommand cmd = conn.CreateCommand();
				cmd.CommandText = strQuery;
				cmd.Parameters.AddWithValue( "@AccountId", (object) strAccountId ?? DBNull.Value );

				reader = cmd.ExecuteReader();
				// With no matching row, dbDetails keeps what the caller passed in and 0 is still
				// returned. The return value therefore does not tell a hit from a miss.
				if( reader.Read() )
				{
					dbDetails.m_strDBCatalog	= reader["KF_DB_NAME"].ToString();
					Globals.GetInstance().CompanyDB = reader["KF_DB_NAME"].ToString();
					dbDetails.m_strDBServer		= reader["KF_DB_SERVER"].ToString();
					dbDetails.m_strDBUser		= reader["KF_DB_USER"].ToString();
					dbDetails.m_strDBPassword	= reader["KF_DB_PASSWORD"].ToString();
				}
			}
			catch ( SqlException e )
			{
				Exception currEx;

				Logger.GetInstance().Log( e.Message , "GetDBDetails" , "DBConn" );
				currEx = e.InnerException;
				while(currEx != null)
				{
					Logger.GetInstance().Log( currEx.Message , "GetDBDetails" , "DBConn" );
					currEx = currEx.InnerException;
				}
			}
			catch ( Exception e )
			{
				Exception currEx;
				Logger.GetInstance().Log( e.Message , "GetDBDetails" , "DBConn" );
				currEx = e.InnerException;
				while(currEx != null)
				{
					Logger.GetInstance().Log( currEx.Message , "GetDBDetails" , "DBConn" );
					currEx = currEx.InnerException;
				}
			}
			finally
			{
				if( reader != null )
				{
                    reader.Close();
				}
			}
			
			return 0;
		}
		/// <summary>
		/// Builds this machine's tag as host name, colon and Globals.HostRandom, for example
		/// "PC01:4711", and compares it with KF_HOST_ADDR of the first KT_CONNUSERS row. An empty
		/// table or a different host shows the localized connection error, sets m_flagStatus and
		/// returns -1; otherwise the result is 0.
		/// </summary>
		public int CheckConnUsers(SqlConnection conn)
		{
			string myhostname = null;
			myhostname = Dns.GetHostName();
			myhostname = myhostname+":"+Globals.GetInstance().HostRandom;
			string myOperatorCode = null;
			myOperatorCode = Globals.OperCode;
			DateTime curDate = System.DateTime.Now;
			DataSet dsConnUser = new DataSet();
			SqlConnection connection;
			// The table is read through the admin connection unless conn itself is on the database
			// named here. For a company connection this nests a GetConnection call for the admin
			// connection.
			if(conn.Database != "TISAdminDB")
			{
				connection = GetConnection("AdminDBSQL" , "SQLFlag");
				
				string SelectStmt = "SELECT * FROM KT_CONNUSERS";
				SqlDataAdapter adapConnUser = new SqlDataAdapter(SelectStmt, connection);
				
				adapConnUser.Fill(dsConnUser, "KT_CONNUSERS");
				// FillSchema adds source key and column metadata to the already filled table; the
				// check below uses only the row count and the first row.
				adapConnUser.FillSchema(dsConnUser, SchemaType.Source, "KT_CONNUSERS");
			}
			else
			{
				string SelectStmt = "SELECT * FROM KT_CONNUSERS";
				SqlDataAdapter adapConnUser = new SqlDataAdapter(SelectStmt, conn);
				adapConnUser.Fill(dsConnUser, "KT_CONNUSERS");
				adapConnUser.FillSchema(dsConnUser, SchemaType.Source, "KT_CONNUSERS");
			}
			// The query has no ORDER BY, so which row is treated as first depends on the order the
			// server returns.
			if(dsConnUser.Tables["KT_CONNUSERS"].Rows.Count != 0)
			{
				string hostname = dsConnUser.Tables["KT_CONNUSERS"].Rows[0]["KF_HOST_ADDR"].ToString();
				if(!myhostname.Equals(hostname))
				{			
					
					MessageBox.Show( ResourceHandler.GetValue("Connection.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error );
					m_flagStatus = true;
					return -1;
				}
			}
			if(dsConnUser.Tables["KT_CONNUSERS"].Rows.Count == 0)
			{
				MessageBox.Show( ResourceHandler.GetValue("Connection.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error );
				m_flagStatus = true;
				return -1;
			}
			return 0;
		}


        /// <summary>
        /// Opens a new connection to the given server and catalog, with the admin user and password
        /// re-read and decrypted from the registry. The locals and the parameter shadow the static
        /// fields of the same names, which stay untouched. The connection is not cached, so the
        /// caller must close it.
        /// </summary>
        public SqlConnection CreateConn(string strSrvName, string m_strAdminDBCatalog)
        {
            string connstr;
            string m_strAdminDBUser;
            string m_strAdminDBPassword;
            m_strAdminDBUser = RegistryHandler.ReadValueLM("AdminDBUser", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
            m_strAdminDBUser = EncryptionHandler.Decrypt(m_strAdminDBUser);

            m_strAdminDBPassword = RegistryHandler.ReadValueLM("AdminDBPassword", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
            m_strAdminDBPassword = EncryptionHandler.Decrypt(m_strAdminDBPassword);
            
					
            SqlConnection conn;
            connstr = "server=" + strSrvName + ";UID=" + m_strAdminDBUser + ";password=" + m_strAdminDBPassword + ";initial catalog =" + m_strAdminDBCatalog;
            conn = new System.Data.SqlClient.SqlConnection(connstr);
            conn.Open();
            
            return conn;
        }
        
        /// <summary>
        /// Passed by ref so the lookup methods fill the caller's own copy. Fields are filled
        /// through ToString, so a DBNull column becomes an empty string.
        /// </summary>
        public struct DBDetails
        {
            public string	m_strDBCatalog ;
            public string	m_strDBServer;
            public string	m_strDBUser;
            public string	m_strDBPassword;
        }
	}
}
