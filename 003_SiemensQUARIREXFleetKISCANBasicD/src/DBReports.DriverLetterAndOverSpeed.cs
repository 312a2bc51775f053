/*
 * Reads and writes the data behind the driver letter and overspeed reports. InsertInfParam and
 * UpdateInfParam write one driver's analysis-period row in KT_INF_ANL_PARAM inside a transaction.
 * The three readers fill a caller-supplied DataSet. The driver-based queries put @Drv0, @Drv1 …
 * placeholders into their IN lists, and AddDrvParameters binds them afresh on each new adapter.
 * The vehicle query embeds quoted registration literals instead. Every public method catches
 * exceptions, logs them and returns an int status.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common ;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Summary description for DBReports.
	/// </summary>
	public partial class DBReports
	{
		/// <summary>
		/// Both the AP and the RP column pairs get the same start and end dates. The method commits
		/// only when exactly one row is written and then returns 0. Any other count is rolled back
		/// and returns INF_FAILED. Any exception returns INF_INSERT_EXE_SQL_ERROR, including a date
		/// string that does not parse; that parse happens inside the try after the transaction has
		/// begun, so it is rolled back too.
		/// </summary>
		public int InsertInfParam(string strDriverId, string m_strStartDate, string m_strEndDate, short iType)
		{
           
			SqlCommand objCommand = null;
            
			string strSQLCommand1 = null;
			int iRecordsAffected;
			SqlTransaction objTransaction = null;
           
			try
			{

				SqlConnection objConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

				objTransaction = objConnection.BeginTransaction();
				objCommand = new SqlCommand();
				objCommand.Transaction = objTransaction;
				// SqlCommand requires its Transaction to belong to its Connection, so the
				// connection is taken from the transaction itself. With a mismatch,
				// ExecuteNonQuery would throw InvalidOperationException.
				objCommand.Connection = objTransaction.Connection;

                
				strSQLCommand1 = "insert into KT_INF_ANL_PARAM (KF_DRV_CODE,KF_AP_ST_DT, KF_AP_ST_TM,KF_AP_FN_DT,KF_AP_FN_TM,KF_RP_ST_DT,KF_RP_ST_TM,KF_RP_FN_DT, KF_RP_FN_TM,KF_RN_DT,KF_RN_TM,KF_DT_MDF,KF_ANL_STATUS,KF_ANL_RL,KF_DOUBLMAN,KF_EXTENDWEEK) values (@Driver,@ApStartDate,@ApStartTime,@ApFinDate,@ApFinTime,@RpStartDate,@RpStartTime,@RpFinDate,@RpFinTime,@RunDate,@RunTime,@Modify,@Status,@Type,@DoubleMan,@ExtendWeek)";

				objCommand.Parameters.Add(new SqlParameter("@Driver", strDriverId));
				// Convert.ToDateTime parses with the current culture, so the date strings must be
				// in that culture's format. Start times are written as 0 and finish times as
				// 86340.
				objCommand.Parameters.Add(new SqlParameter("@ApStartDate", System.Convert.ToDateTime(m_strStartDate)));
				objCommand.Parameters.Add(new SqlParameter("@ApStartTime", "0"));
				objCommand.Parameters.Add(new SqlParameter("@ApFinDate", System.Convert.ToDateTime(m_strEndDate)));
				objCommand.Parameters.Add(new SqlParameter("@ApFinTime", "86340"));

				objCommand.Parameters.Add(new SqlParameter("@RpStartDate", System.Convert.ToDateTime(m_strStartDate)));
				objCommand.Parameters.Add(new SqlParameter("@RpStartTime", "0"));
				objCommand.Parameters.Add(new SqlParameter("@RpFinDate", System.Convert.ToDateTime(m_strEndDate)));
				objCommand.Parameters.Add(new SqlParameter("@RpFinTime", "86340"));
				objCommand.Parameters.Add(new SqlParameter("@RunDate", System.DateTime.Now));
				// Run time is seconds since midnight. For example 14:05:30 gives 14*3600 + 5*60 +
				// 30 = 50730. RunDate carries the full current date and time.
				objCommand.Parameters.Add(new SqlParameter("@RunTime", System.DateTime.Now.Hour*3600+System.DateTime.Now.Minute*60+System.DateTime.Now.Second));
				objCommand.Parameters.Add(new SqlParameter("@Modify", "1"));
				objCommand.Parameters.Add(new SqlParameter("@Status", "1"));
				objCommand.Parameters.Add(new SqlParameter("@Type", iType));
				objCommand.Parameters.Add(new SqlParameter("@DoubleMan", "1"));
				objCommand.Parameters.Add(new SqlParameter("@ExtendWeek", "1"));
				objCommand.CommandText = strSQLCommand1;
				iRecordsAffected = objCommand.ExecuteNonQuery();

				if (iRecordsAffected == 1)
				{
					objTransaction.Commit();
					return 0;
				}
				else
				{
					objTransaction.Rollback();
					return (int) enumReportExceptions.INF_FAILED;
				}
			}
			catch(SqlException exSQL)
			{
				// objTransaction is still null only when GetConnection or BeginTransaction failed,
				// and then there is nothing to roll back.
				if (objTransaction != null) objTransaction.Rollback();
				Logger.GetInstance().Log("Error : "+exSQL.Message, "InsertInfParam", "DBReports.cs");
				return (int) enumReportExceptions.INF_INSERT_EXE_SQL_ERROR;
			}
			catch(Exception exGen)
			{
				if (objTransaction != null) objTransaction.Rollback();
				Logger.GetInstance().Log("Error : "+exGen.Message, "InsertInfParam", "DBReports.cs");
				return (int) enumReportExceptions.INF_INSERT_EXE_SQL_ERROR;
			}

		}
		/// <summary>
		/// Writes the same values as InsertInfParam, except that KF_DT_MDF is left unchanged. The
		/// row is matched by KF_DRV_CODE and committed only when exactly one row matches. A driver
		/// with no row, or with several rows, gets INF_FAILED and the data stays as it was. Error
		/// codes are the same as in InsertInfParam.
		/// </summary>
		public int UpdateInfParam(string strDriverId, string m_strStartDate, string m_strEndDate, short iType)
		{
           
			SqlCommand objCommand = null;
			string strSQLCommand1 = null;
			int iRecordsAffected;
			SqlTransaction objTransaction = null;
		
			try
			{

				SqlConnection objConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				objTransaction = objConnection.BeginTransaction();
				objCommand = new SqlCommand();
				objCommand.Transaction = objTransaction;
				objCommand.Connection = objTransaction.Connection;

				strSQLCommand1 = "update KT_INF_ANL_PARAM set KF_AP_ST_DT =@ApStartDate, KF_AP_ST_TM = @ApStartTime, KF_AP_FN_DT = @ApFinDate, KF_AP_FN_TM = @ApFinTime,KF_RP_ST_DT =@RpStartDate, KF_RP_ST_TM = @RpStartTime, KF_RP_FN_DT = @RpFinDate, KF_RP_FN_TM = @RpFinTime,KF_RN_DT = @RunDate, KF_RN_TM = @RunTime, KF_ANL_STATUS=@Status,KF_ANL_RL=@Type,KF_DOUBLMAN=@DoubleMan,KF_EXTENDWEEK=@Extendweek where KF_DRV_CODE=@Driver";

				objCommand.Parameters.Add(new SqlParameter("@ApStartDate", System.Convert.ToDateTime(m_strStartDate)));
				objCommand.Parameters.Add(new SqlParameter("@ApStartTime", "0"));
				objCommand.Parameters.Add(new SqlParameter("@ApFinDate", System.Convert.ToDateTime(m_strEndDate)));
				objCommand.Parameters.Add(new SqlParameter("@ApFinTime", "86340"));

				objCommand.Parameters.Add(new SqlParameter("@RpStartDate", System.Convert.ToDateTime(m_strStartDate)));
				objCommand.Parameters.Add(new SqlParameter("@RpStartTime", "0"));
				objCommand.Parameters.Add(new SqlParameter("@RpFinDate", System.Convert.ToDateTime(m_strEndDate)));
				objCommand.Parameters.Add(new SqlParameter("@RpFinTime", "86340"));
				objCommand.Parameters.Add(new SqlParameter("@RunDate", System.DateTime.Now));
				objCommand.Parameters.Add(new SqlParameter("@RunTime", System.DateTime.Now.Hour*3600+System.DateTime.Now.Minute*60+System.DateTime.Now.Second));
				objCommand.Parameters.Add(new SqlParameter("@Status", "1"));
				objCommand.Parameters.Add(new SqlParameter("@Type", iType));
				objCommand.Parameters.Add(new SqlParameter("@DoubleMan", "1"));
				objCommand.Parameters.Add(new SqlParameter("@ExtendWeek", "1"));
				// SqlClient binds parameters by name, so adding @Driver after the SET values does
				// not affect which value goes where.
				objCommand.Parameters.Add(new SqlParameter("@Driver", strDriverId));

				objCommand.CommandText = strSQLCommand1;
				iRecordsAffected = objCommand.ExecuteNonQuery();

				if (iRecordsAffected == 1)
				{
					objTransaction.Commit();
					return 0;
				}
				else
				{
					objTransaction.Rollback();
					return (int) enumReportExceptions.INF_FAILED;
				}
			}
			catch(SqlException exSQL)
			{
				if (objTransaction != null) objTransaction.Rollback();
				Logger.GetInstance().Log("Error : "+exSQL.Message, "UpdateInfParam", "DBReports.cs");
				return (int) enumReportExceptions.INF_INSERT_EXE_SQL_ERROR;
			}
			catch(Exception exGen)
			{
				if (objTransaction != null) objTransaction.Rollback();
				Logger.GetInstance().Log("Error : "+exGen.Message, "UpdateInfParam", "DBReports.cs");
				return (int) enumReportExceptions.INF_INSERT_EXE_SQL_ERROR;
			}

		}

		private static void AddDrvParameters(SqlCommand objCommand, string[] strDrvCode)
		{
			for( int idrv = 0; idrv < strDrvCode.Length; idrv++)
			{
				objCommand.Parameters.Add(new SqlParameter("@Drv" + idrv, strDrvCode[idrv]));
			}
		}

		/// <summary>
		/// Fills dsDrvLetter with KT_Param_Settings, KT_Site_Directive and KT_Infringement_letter,
		/// plus KT_Sub_infringement when bSelectType is false. Returns 1 when letter rows exist but
		/// none has salutation, conclusion or introductory text. Returns 0 in the other successful
		/// cases and -1 after logging any exception.
		/// </summary>
		public int GetDriverLetterrpt(string strStartDate, string strEndDate, string strDateFormat, bool bSelectType, string[] strDrvCode, ref DataSet dsDrvLetter, ref string displaylang)
		{
			try
			{
				string strDrvList=null;

				// This builds a placeholder list such as "@Drv0,@Drv1,@Drv2" for three drivers,
				// which must line up with the names AddDrvParameters adds. With an empty
				// array the list stays null and the IN () clause is invalid SQL.
				for( int idrv = 0; idrv < strDrvCode.Length; idrv++)
				{
					strDrvList = strDrvList + "@Drv" + idrv;
					if(idrv != strDrvCode.Length -1)
					{
						strDrvList += ",";
					}
				}

				// Get the Oper Code
                int iOperationCode = Convert.ToInt32(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.OperCode);

				SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strSQLCommand = null;
				string strSQLCommand1 = null;
                // This setting picks the sort order of the letter queries below.
                string strRefNameSeq = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Settings["DriverReferenceName"].ToString();

				// Ordering by name puts 'DriverLetterLanguage' in row 0 and 'Exceptions' in row 1
				// when both exist. The E-code filter further down reads row 1.
				strSQLCommand = "Select kf_param_name,kf_param_value from KT_PARAM_SETTINGS where kf_param_name in('Exceptions','DriverLetterLanguage') and kf_oper_code=@OperCode order by kf_param_name";

				SqlDataAdapter myCommand = new SqlDataAdapter(strSQLCommand, myConnection);
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@OperCode", Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.OperCode)));
				//ADD THE TIMEOUT BEFORE FILLING THE DATASET
				myCommand.SelectCommand.CommandTimeout = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CommandTimeout;
				//ENDS HERE
				myCommand.Fill(dsDrvLetter, "KT_Param_Settings");

                
				// Joins each selected driver to its site so the site's directive comes back with
				// the driver code.
				strSQLCommand = "select a.KF_DRV_CODE, a.KF_SITE_CODE,b.KF_DIRECTIVE from KT_DRIVER a, KT_SITES b where KF_DRV_CODE in ("+strDrvList+") AND a.KF_SITE_CODE = b.KF_SITE_CODE ";
				myCommand = new SqlDataAdapter(strSQLCommand, myConnection);
				AddDrvParameters(myCommand.SelectCommand, strDrvCode);
				//ADD THE TIMEOUT BEFORE FILLING THE DATASET
				myCommand.SelectCommand.CommandTimeout = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CommandTimeout;
				//ENDS HERE
				myCommand.Fill(dsDrvLetter, "KT_Site_Directive");

				// The letter and no-infringement queries are built only when strDateFormat equals
				// the culture's text for ActivityDateDR.True.
				if(strDateFormat.Equals(ResourceHandler.GetValue("ActivityDateDR.True", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture)))
				{

					// Both range ends are parsed in the current culture and rewritten as
					// MM/dd/yyyy, then read with style 101. Infringement dates are cut to the day
					// the same way, so BETWEEN covers the whole start and end days; an
					// infringement at any time on the end date is kept. The operator code goes
					// into both language functions as a quoted string. @AccountId selects the one
					// account row that is joined to every letter row.
					strSQLCommand = "select a.*, c.KF_COMPANY_CODE,c.KF_ADDRESS_LINE1 as KF_ADDRESS_LINE1C,c.KF_ADDRESS_LINE2 as KF_ADDRESS_LINE2C,c.KF_POST_CODE as KF_POST_CODE1,c.KF_CITY  as KF_CITY1 ,isnull(rtrim(ltrim(d.KF_SALUTATION_TEXT)),'') as KF_SALUTATION,isnull(rtrim(ltrim(d.KF_CONCLUSION_TEXT)),'') as KF_CONCLUSION,isnull(rtrim(ltrim(d.KF_INTRODUCTORY_TEXT)),'') as KF_INTRODUCTORY, dbo.GetDrvLetterLangCode(a.KF_DRV_CODE,'" + iOperationCode + "') as KF_File_Code, '' as KF_DEscription from V_INFRINGEMENT_LETTER a, TISAdminDB.dbo.KT_ACCOUNT c,TISAdminDB.dbo.KT_language d where d.KF_LANG_CODE = dbo.GetDrvLetter(a.KF_DRV_CODE,'" + iOperationCode + "') AND a.KF_DRV_CODE IN (" + strDrvList + ") and convert(datetime,convert(nvarchar(10),a.KF_INF_DT,101),101) between convert(datetime,'" + System.DateTime.Parse(strStartDate).ToString("MM/dd/yyyy")+ "',101) and   convert(datetime,'" + System.DateTime.Parse(strEndDate).ToString("MM/dd/yyyy")+ "',101)  and  c.KF_ACCOUNT_ID = @AccountId";


					// This query lists the selected drivers who have no infringement in the range,
					// apart from the codes I20/I21 and I30/I31. The system's (operator code 0)
					// 'IncludePassiveAsRestActivity' setting decides which of each pair is excluded:
					// value 1 excludes I21 and I31, any other value or no row excludes I20 and I30.
					strSQLCommand1 ="select  dr.KF_SUR_NM, dr.KF_FOR_NM,isnull(dr.KF_DRV_ID_NO,'') as KF_DRV_ID_NO from KT_DRIVER dr where dr.KF_DRV_CODE IN (" + strDrvList + ") and dr.KF_DRV_CODE NOT IN (select b.KF_DRV_CODE from  KT_DRIVER a, KT_INF_INFRINGEMENT b left join KT_PARAM_SETTINGS e on e.KF_PARAM_NAME='IncludePassiveAsRestActivity' and e.KF_OPER_CODE=0 where b.KF_DRV_CODE = a.KF_DRV_CODE and  a.KF_DRV_CODE IN (" + strDrvList + ") and b.KF_INF_CODE not in (Select case  e.KF_PARAM_VALUE   when  1 then 'I21' else 'I20' end) and b.KF_INF_CODE not in (Select case  e.KF_PARAM_VALUE   when  1 then 'I31' else 'I30' end) and convert(datetime,convert(nvarchar(10),b.KF_INF_DT,101),101) between convert(datetime,'" + System.DateTime.Parse(strStartDate).ToString("MM/dd/yyyy")+ "',101) and  convert(datetime,'" + System.DateTime.Parse(strEndDate).ToString("MM/dd/yyyy")+ "',101)) ";

					// Only these two exact texts add an ORDER BY; the second has a double space.
					// Any other setting value leaves both queries in server order.
					if (strRefNameSeq.Equals("Driver Code,Surname forename Order by reference"))
					{
						strSQLCommand = strSQLCommand + " order by a.KF_DRV_ID_NO,a.KF_SUR_NM, a.KF_FOR_NM,a.KF_INF_DT,a.KF_INF_TM";
						strSQLCommand1 = strSQLCommand1 + " order by dr.KF_DRV_ID_NO, dr.KF_SUR_NM, dr.KF_FOR_NM";
					}
					else if (strRefNameSeq.Equals("Name,Driver Code  Order By Surname, Forname"))
					{
						strSQLCommand = strSQLCommand + " order by  a.KF_SUR_NM, a.KF_FOR_NM,a.KF_DRV_ID_NO,a.KF_INF_DT,a.KF_INF_TM";
						strSQLCommand1 = strSQLCommand1 +  " order by  dr.KF_SUR_NM, dr.KF_FOR_NM, dr.KF_DRV_ID_NO";					
					}

				}

				// Every new adapter gets fresh @Drv parameters, because its command text repeats
				// the same placeholder names.
				myCommand = new SqlDataAdapter(strSQLCommand, myConnection);
				AddDrvParameters(myCommand.SelectCommand, strDrvCode);
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@AccountId", Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.AccountId)));
				//ADD THE TIMEOUT BEFORE FILLING THE DATASET
				myCommand.SelectCommand.CommandTimeout = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CommandTimeout;
				//ENDS HERE
	
				myCommand.Fill(dsDrvLetter,"KT_Infringement_letter");

				// The list of drivers without infringements is fetched only when bSelectType is
				// false.
				if(!bSelectType)
				{
					myCommand = new SqlDataAdapter(strSQLCommand1, myConnection);
					AddDrvParameters(myCommand.SelectCommand, strDrvCode);
					//ADD THE TIMEOUT BEFORE FILLING THE DATASET
					myCommand.SelectCommand.CommandTimeout = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CommandTimeout;
					//ENDS HERE
					myCommand.Fill(dsDrvLetter,"KT_Sub_infringement");


				}
				// When the Exceptions setting is "0", letter rows whose code starts with E are
				// marked deleted. On freshly filled rows, Delete only flags the row, so the
				// foreach can keep enumerating. This line needs both settings rows; with only one,
				// Rows[1] throws and the method returns -1.
				if(dsDrvLetter.Tables["KT_Param_Settings"].Rows[1]["kf_param_value"].ToString()== "0")
				{
					foreach(DataRow drInfLetRpt in dsDrvLetter.Tables["KT_Infringement_letter"].Rows)
					{
						string strInfCode = drInfLetRpt ["KF_INF_CODE"].ToString();
						if (strInfCode.StartsWith ("E")) drInfLetRpt.Delete ();
					}
				}
				// AcceptChanges removes the flagged rows for good, so the count and index loop
				// below see only kept rows. Reading a column of a row still flagged as deleted
				// would throw.
				dsDrvLetter.AcceptChanges ();

				int irowcount = dsDrvLetter.Tables["KT_Infringement_letter"].Rows.Count;
				int iCountinftxt =0;
				// Counts the letter rows that carry at least one non-empty salutation, conclusion
				// or introductory text.
				for(int i = 0;i<irowcount;i++)
				{
					if(dsDrvLetter.Tables["KT_Infringement_letter"].Rows[i]["KF_SALUTATION"].ToString() != "" || dsDrvLetter.Tables["KT_Infringement_letter"].Rows[i]["KF_CONCLUSION"].ToString() != "" || dsDrvLetter.Tables["KT_Infringement_letter"].Rows[i]["KF_INTRODUCTORY"].ToString() != "")
						iCountinftxt ++;
					else
						continue;
				}
				// For example, 4 letter rows all with blank texts give 1. No rows at all, or any
				// row with text, give 0.
				if(iCountinftxt == 0 && irowcount > 0)
				{
					return 1;

				}
				return 0;
				
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error: "+ ex.Message, "GetDriverLetterrpt", "DBReports.cs");
				return -1;
			}
		}

		/// <summary>
		/// Fills Vehicle_Over_speed with overspeed events of the listed registrations that overlap
		/// the date range. It then sets, on each row, the Duration in seconds, Record_Purp_Desc,
		/// and the short Begin_Date and End_Date labels. The query does not produce these columns,
		/// so the table in dsVehOverSpeed must already define them. Otherwise the first assignment
		/// throws and -1 is returned.
		/// </summary>
		public int GetVehicleOverSpeedProtocol(string strStDate, string strEdDate, string[] strVehRegCode, string strSiteGroup, string strSiteName, ref DataSet dsVehOverSpeed)
		{
			try
			{
				string strVehicleRegList = null;
				for(int iVehRegCnt = 0; iVehRegCnt < strVehRegCode.Length; iVehRegCnt++)
				{
					// Each registration becomes an N'…' literal with single quotes doubled. For
					// example, AB'12 becomes N'AB''12', joined by commas.
					strVehicleRegList = strVehicleRegList + "N'" + strVehRegCode[iVehRegCnt].Replace("'","''") + "'";
					if(iVehRegCnt != strVehRegCode.Length -1)
					{
						strVehicleRegList += ",";
					}
				}
				double m_distance = 0;
				string distance = System.Convert.ToString (Globals.GetInstance().Settings["Distance"]);
				// Speeds are stored in km/h. Any setting other than "Km" multiplies them by 0.621
				// to give mph, so 100 becomes 62.1. The factor is written into the SQL text with a
				// decimal point whatever the culture.
				if ( distance == "Km" )
				{
					m_distance = 1;
				}
				else
				{
					m_distance = 0.621;
				}

				string strVehRegDisplay = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

				SqlConnection myConnection = DBConn.GetInstance().GetConnection ("CompanyDBSQL","SQLFlag");

				string strSQLCommand;

				// The left outer join keeps events with no matching driver, and their names come
				// back as UNKNOWN. The date test keeps an event whose end day is on or after the
				// start day and whose start day is on or before the end day. So an event running
				// from the evening before the range into its first day is included.
				strSQLCommand = "SELECT " +
					"ISNULL(a.KF_SUR_NM, 'UNKNOWN') as drv_Sur_nm, " +
					"ISNULL(a.KF_FOR_NM, 'UNKNOWN') as drv_fore_nm," +
					"b.KF_EVNT_ST_DT  as Veh_Begin_DT,b.KF_EVNT_ED_DT as End_DT," +
					"b.KF_REC_PURPOSE_DEC as Record_purp , b.KF_MAX_SPD * " + m_distance.ToString(System.Globalization.CultureInfo.InvariantCulture) + " as max_speed, " +   
					"isnull(b.KF_AVG_SPD, '0') * " + m_distance.ToString(System.Globalization.CultureInfo.InvariantCulture) + " as avg_speed," +
					"ISNULL(c.KF_VEH_REG_NO,' ') as veh_Reg_No," +
					"ISNULL(c.KF_VEH_ID_NO, ' ') as Veh_ID_No " +
					"FROM " +
					" KT_VEHICLE c ," +
					"KT_OVERSPEED_PROTOCOL b " +
					"Left Outer join KT_DRIVER a on b.KF_DRV_CODE = a.KF_DRV_CODE " +
					" WHERE " +   
					"  (c.KF_VEH_REG_NO IN (" + strVehicleRegList + ")) and " + 
					" b.KF_VEH_CODE = c.KF_VEH_CODE " +
					"AND (convert(datetime,convert(varchar,b.KF_EVNT_ED_DT,101),101) >= convert(datetime,'" + System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy")+ "',101))" +  
					"AND (convert(datetime,convert(varchar, b.KF_EVNT_ST_DT,101),101) <= convert(datetime,'" + System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy")+ "',101))";

				// Only these two exact setting texts add an ORDER BY; any other value leaves rows
				// in server order.
				if (strVehRegDisplay.Equals("Registration Mark,Order by Registration Mark"))
				{
					strSQLCommand = strSQLCommand + " order by c.KF_VEH_REG_NO,c.KF_VEH_ID_NO,b.KF_EVNT_ST_DT ";
				}
				else if (strVehRegDisplay.Equals("Vehicle Code, Registration Number Order By Code"))
				{
					strSQLCommand = strSQLCommand + " order by c.KF_VEH_ID_NO,c.KF_VEH_REG_NO,b.KF_EVNT_ST_DT ";
				}

				
				SqlDataAdapter myCommand = new SqlDataAdapter(strSQLCommand , myConnection);
				
				//ADD THE TIMEOUT BEFORE FILLING THE DATASET
				myCommand.SelectCommand.CommandTimeout = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CommandTimeout;
				//ENDS HERE
				
				myCommand.Fill (dsVehOverSpeed, "Vehicle_Over_speed");
				
				// The shared texts for purpose values 8 to 127 and 128 to 255 are fetched once,
				// before the loop.
				string Records4To127Desciption = ResourceHandler.GetValue("OverSpeedRep.08",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
				string records128To255 = ResourceHandler.GetValue("OverSpeedRep.128",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
				string strDateSeparator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
				string strRecurpUnknown = ResourceHandler.GetValue("OverSpeed.Unknown",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);

				for(int i=0;i< dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows.Count;i++)
				{
					// Both times go through ToString and back in the current culture, which drops
					// fractions of a second. For example, begin 10:00:00 and end 10:02:30 give
					// 150. Convert.ToInt32 rounds the seconds, with halves going to even.
					TimeSpan timeSpan = Convert.ToDateTime(dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["End_DT"].ToString ()).Subtract (Convert.ToDateTime(dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Veh_Begin_DT"].ToString ()));
                    int duration = Convert.ToInt32(timeSpan.TotalSeconds);

					// Rows without a driver get the localized unknown text as surname and an empty
					// forename.
					if(dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["drv_Sur_nm"].ToString()=="UNKNOWN")
					{
						dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["drv_Sur_nm"] = strRecurpUnknown;
						dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["drv_fore_nm"] = "";
					}

					dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Duration"] = duration;

					// Values 0 to 7 each have their own resource; for example, 3 reads
					// OverSpeedRep.3. Values 8 to 127 and 128 to 255 share one text per band. A
					// value outside 0 to 255 leaves Record_Purp_Desc as it was.
					if(Convert.ToInt32(dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Record_Purp"]) >= 0 && Convert.ToInt32(dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Record_Purp"]) <= 7  ) 
						dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Record_Purp_Desc"] = ResourceHandler.GetValue("OverSpeedRep."+dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Record_Purp"],Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
					else if(Convert.ToInt32(dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Record_Purp"]) >= 8 && Convert.ToInt32(dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Record_Purp"]) <= 127  )
						dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Record_Purp_Desc"] = Records4To127Desciption;
					else if(Convert.ToInt32(dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Record_Purp"]) >= 128 && Convert.ToInt32(dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Record_Purp"]) <= 255  )
						dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Record_Purp_Desc"] = records128To255;
					
					System.DateTime dtBeginDate = Convert.ToDateTime(dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Veh_Begin_DT"]);
					// The separator is inserted as the culture's actual string. For example, a
					// Monday the 5th of month 3 gives "Mon 05/03" under an English culture with a
					// '/' separator.
					string strBeginDateValue = dtBeginDate.ToString("ddd dd" + strDateSeparator + "MM");
					dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["Begin_Date"] = strBeginDateValue;

					System.DateTime dtEndDate = Convert.ToDateTime(dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["End_DT"]);
					string strEndDateValue = dtEndDate.ToString("ddd dd" + strDateSeparator + "MM");
					dsVehOverSpeed.Tables["Vehicle_Over_speed"].Rows[i]["End_Date"] = strEndDateValue;
				}
				return 0;
			}
			catch (Exception exGen)
			{
				Logger.GetInstance().Log("Error : "+exGen.Message, "GetVehicleOverSpeedProtocol", "DBReports.cs");
				return -1;
			}
		}

		public int GetDriverOverSpeedRpt(string strStDate, string strEdDate, string[] strDrvList, ref DataSet dsOverSpeed)
		{
			try
			{
				string strSelDrivers = null;
				for(int iDrvCount = 0; iDrvCount < strDrvList.Length; iDrvCount++)
				{
					strSelDrivers = strSelDrivers + "@Drv" + iDrvCount;
					if(iDrvCount != strDrvList.Length-1)
					{
						strSelDrivers = strSelDrivers + ",";
					}
				}
				// The factor is 1 when the Distance setting is "Km" and 0.621 for any other value,
				// so a stored 100 becomes 62.1.
				double m_distance3 = 0;
				string distance = System.Convert.ToString (Globals.GetInstance().Settings["Distance"]);
				if ( distance == "Km" )
				{
					m_distance3 = 1;
				}
				else
				{
					m_distance3 = 0.621;
				}

				string strSortOrder = Globals.GetInstance().Settings["DriverReferenceName"].ToString();

				SqlConnection myConnection = DBConn.GetInstance().GetConnection ("CompanyDBSQL","SQLFlag");
				string strSQLCommand;

				strSQLCommand = "SELECT " +
					"a.kf_drv_code as kf_Drv_Code, " +
					"a.kf_sur_nm as Drv_Sur_NM, " +
					"a.kf_for_nm as Drv_Fore_NM, " +
					"isnull(a.kf_drv_id_no, '') as Drv_Code ," +
					"b.KF_EVNT_ST_DT  as Begin_Date,b.KF_EVNT_ED_DT as End_Date," +
					"b.KF_REC_PURPOSE_DEC as Record_Purp , b.KF_MAX_SPD * " + m_distance3.ToString(System.Globalization.CultureInfo.InvariantCulture) + " as Max_Speed, " +
					"isnull(b.KF_AVG_SPD, '0') * " + m_distance3.ToString(System.Globalization.CultureInfo.InvariantCulture) + " as Avg_Speed," +
					"c.KF_VEH_REG_NO as Veh_Reg_No " +
					"FROM " +
					" kt_driver a, " +
					"kt_overspeed_protocol b ," +
					"kt_vehicle c " +
					" WHERE " +
					"c.KF_VEH_CODE = b.KF_VEH_CODE " +
					"AND    a.KF_DRV_CODE = b.KF_DRV_CODE " +
					"AND b.KF_DRV_CODE IN (" + strSelDrivers + ")" +
					"AND (convert(datetime,convert(varchar,b.KF_EVNT_ED_DT,101),101) >= convert(datetime,'" + System.DateTime.Parse(strStDate).ToString("MM/dd/yyyy")+ "',101)) " +  
					"AND (convert(datetime,convert(varchar, b.KF_EVNT_ST_DT,101),101) <= convert(datetime,'" + System.DateTime.Parse(strEdDate).ToString("MM/dd/yyyy")+ "',101))";
					
				// Only these two exact texts sort the rows; any other value leaves them in server
				// order.
				if (strSortOrder.Equals("Driver Code,Surname forename Order by reference"))
				{
					strSQLCommand = strSQLCommand + " order by a.KF_DRV_ID_NO,a.KF_SUR_NM,a.KF_FOR_NM,b.KF_EVNT_ST_DT";
				}
				else if (strSortOrder.Equals("Name,Driver Code  Order By Surname, Forname"))
				{
					strSQLCommand = strSQLCommand + " order by a.KF_SUR_NM,a.KF_FOR_NM,a.KF_DRV_ID_NO,b.KF_EVNT_ST_DT";
				}

					
				SqlDataAdapter myCommand = new SqlDataAdapter(strSQLCommand , myConnection);
				AddDrvParameters(myCommand.SelectCommand, strDrvList);
				
				//ADD THE TIMEOUT BEFORE FILLING THE DATASET
				myCommand.SelectCommand.CommandTimeout = Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().CommandTimeout;
				//ENDS HERE
				

				myCommand.Fill (dsOverSpeed, "Drv_Over_speed");
				string Records4To127Desciption = ResourceHandler.GetValue("OverSpeedRep.08",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
				string records128To255 = ResourceHandler.GetValue("OverSpeedRep.128",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
				string strDateSeparator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;

				for(int i=0;i< dsOverSpeed.Tables["Drv_Over_speed"].Rows.Count;i++)
				{
					// The duration comes from the raw begin and end columns, rounded to whole
					// seconds the same way as in the vehicle report.
					TimeSpan timeSpan = Convert.ToDateTime(dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["End_Date"].ToString ()).Subtract (Convert.ToDateTime(dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Begin_Date"].ToString ()));
                    int duration = Convert.ToInt32(timeSpan.TotalSeconds);
					dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Duration"] = duration;
					
					// Purpose values map to descriptions as in the vehicle report. A value outside
					// 0 to 255 leaves Record_Purp_Desc unset.
					if(Convert.ToInt32(dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Record_Purp"]) >= 0 && Convert.ToInt32(dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Record_Purp"]) <= 7  ) 
						dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Record_Purp_Desc"] = ResourceHandler.GetValue("OverSpeedRep."+dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Record_Purp"],Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
					else if(Convert.ToInt32(dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Record_Purp"]) >= 8 && Convert.ToInt32(dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Record_Purp"]) <= 127  )
						dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Record_Purp_Desc"] = Records4To127Desciption;
					else if(Convert.ToInt32(dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Record_Purp"]) >= 128 && Convert.ToInt32(dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Record_Purp"]) <= 255  )
						dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Record_Purp_Desc"] = records128To255;
					
					System.DateTime dtBeginDate = Convert.ToDateTime(dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Begin_Date"]);
					// The label uses day name, day and month with the culture's date separator,
					// matching the vehicle report's labels.
					string strBeginDateValue = dtBeginDate.ToString("ddd dd" + strDateSeparator + "MM");
					dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Sp_Begin_Date"] = strBeginDateValue;

					System.DateTime dtEndDate = Convert.ToDateTime(dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["End_Date"]);
					string strEndDateValue = dtEndDate.ToString("ddd dd" + strDateSeparator + "MM");
					dsOverSpeed.Tables["Drv_Over_speed"].Rows[i]["Sp_End_Date"] = strEndDateValue;
				}
				return 0;
			}
			catch (Exception exGen)
			{
				Logger.GetInstance().Log("Error : "+exGen.Message, "GetDriverOverSpeedRpt", "DBReports.cs");
				return -1;
			}
		}
	}
}
