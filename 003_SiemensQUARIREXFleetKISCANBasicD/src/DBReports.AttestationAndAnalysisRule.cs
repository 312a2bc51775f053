/*
 * Builds three reports for the DBReports layer, each reading through a connection that
 * DBConn.GetInstance().GetConnection returns for "CompanyDBSQL". The driver attestation report
 * fills a caller's DataSet with driver events and their site and account details, then reads a
 * licence/passport setting into a ref string. The analysis rule pair reads and updates one
 * KT_PARAM_SETTINGS row with parameter code 21, the update inside a transaction. The vehicle
 * driver activity report fills chart rows for the chosen registrations, then loads countries from
 * the admin database and puts each country's name in place of its location code through a
 * DataRelation. Each method reports failure by return value instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Windows.Forms;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    /// <summary>
    /// Database layer for Reports
    /// </summary>
    public partial class DBReports
    {
        #region Driver Attestation Report

        /// <summary>
        /// To retrieve Driver Attestation details
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="strDrvCode"></param>
        /// <param name="strLicence"></param>
        /// <param name="dsDrvAttestation"></param>
        /// <returns></returns>
        public int GetDriverAttestationrpt(string startDate, string endDate, string[] strDrvCode, ref string strLicence, ref DataSet dsDrvAttestation)
        {
            string SQLSTR = null;
            SqlDataAdapter sqlAd;
            string strDriverCode = null;

            try
            {
                // Builds one placeholder per driver code, so three codes give "@drv0,@drv1,@drv2";
                // the names must match those bound in the loop after the query is built. With an
                // empty array the list stays null, the IN clause is left empty, and the query
                // fails into the catch, which returns -1.
                for (int i = 0; i < strDrvCode.Length; i++)
                {
                    strDriverCode += "@drv" + i;
                    if (i != strDrvCode.Length - 1)
                    {
                        strDriverCode += ",";
                    }
                }
                int OperCode_local = Convert.ToInt32(Globals.OperCode);

                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                SqlDataReader sta;


                // Site address, post code, city, phone, fax and e-mail fall back to the account
                // row for @accountId when the site value is NULL or empty. The licence column
                // joins at most four licence numbers with ", ", counting only licences that do not
                // expire before the event's end date; STUFF removes the leading comma. An event is
                // included if it starts or ends inside the range, or starts before it and ends
                // after it. Only event definitions whose attestation value appears under parameter
                // code 22 are kept. Each date is parsed in the current culture and rewritten as
                // MM/dd/yyyy for convert style 101, so a day-first input still reaches SQL Server
                // month-first.
                SQLSTR = " SELECT D.KF_DRV_CODE, S.KF_SITE_NAME,  CASE WHEN (S.KF_ADDRESS_LINE1 IS NULL OR S.KF_ADDRESS_LINE1 = '') " +
                        " THEN (SELECT KF_ADDRESS_LINE1 FROM  TISAdminDB.dbo.KT_ACCOUNT WHERE KF_ACCOUNT_ID=" + "@accountId" +
                        ")  ELSE S.KF_ADDRESS_LINE1 END KF_ADDRESS_LINE1,   CASE WHEN (S.KF_ADDRESS_LINE1 IS NULL OR S.KF_ADDRESS_LINE1 = '') " +
                        " THEN (SELECT KF_ADDRESS_LINE2 FROM  TISAdminDB.dbo.KT_ACCOUNT WHERE KF_ACCOUNT_ID=" + "@accountId" +
                        ")  ELSE S.KF_ADDRESS_LINE2 END KF_ADDRESS_LINE2,    CASE WHEN (S.KF_POST_CODE IS NULL OR S.KF_POST_CODE = '') " +
                        "THEN (SELECT KF_POST_CODE FROM  TISAdminDB.dbo.KT_ACCOUNT WHERE KF_ACCOUNT_ID=" + "@accountId" +
                        ")  ELSE S.KF_POST_CODE END KF_POST_CODE,  CASE WHEN (S.KF_CITY IS NULL OR S.KF_CITY = '') " +
                        "THEN (SELECT KF_CITY FROM  TISAdminDB.dbo.KT_ACCOUNT WHERE KF_ACCOUNT_ID=" + "@accountId" +
                        ")  ELSE S.KF_CITY END KF_CITY,  (SELECT KF_COUNTRY_NAME FROM TISAdminDB.dbo.KT_COUNTRY WHERE KF_COUNTRY_CODE = " +
                        "(SELECT KF_COUNTRY_CODE FROM TISAdminDB.dbo.KT_ACCOUNT WHERE KF_ACCOUNT_ID=" + "@accountId" + "))KF_COUNTRY_NAME,  " +
                        "CASE WHEN (S.KF_PHONE_NO IS NULL OR S.KF_PHONE_NO = '')  THEN (SELECT KF_PHONE_NO FROM  TISAdminDB.dbo.KT_ACCOUNT WHERE " +
                        "KF_ACCOUNT_ID=" + "@accountId" + ")  ELSE S.KF_PHONE_NO END KF_PHONE_NO,    " +
                        "CASE WHEN (S.KF_FAX_NO IS NULL OR S.KF_FAX_NO = '') THEN (SELECT KF_FAX_NO FROM  TISAdminDB.dbo.KT_ACCOUNT WHERE " +
                        "KF_ACCOUNT_ID=" + "@accountId" + ")  ELSE S.KF_FAX_NO END KF_FAX_NO,  CASE WHEN (S.KF_EMAIL_ID IS NULL OR S.KF_EMAIL_ID = '') " +
                        "THEN (SELECT KF_EMAIL_ID FROM  TISAdminDB.dbo.KT_ACCOUNT WHERE KF_ACCOUNT_ID=" + "@accountId" +
                        ")  ELSE S.KF_EMAIL_ID END KF_EMAIL_ID,  D.KF_SUR_NM,D.KF_FOR_NM, D.KF_DOB, D.KF_HIRING_DT, D.KF_IDCardPassport,  " +
                        "(SELECT STUFF( ( SELECT TOP 4 ', '+  KF_LICENSE_NUMBER  FROM KT_DRIVER_LICENCE WHERE KF_DRV_CODE = " +
                        "D.KF_DRV_CODE AND (KF_EXPIRY_DATE >= E.KF_END_DATE OR KF_EXPIRY_DATE IS NULL) ORDER BY KF_VALIDITY_DATE " +
                        "FOR XML PATH('')),1,1,'')) KF_LICENCE_NUMBER,   E.KF_START_DATE, E.KF_START_TIME, E.KF_END_DATE," +
                        "E.KF_END_TIME,  DE.KF_EVENT_NAME,DE.KF_ATTESTATION,DE.KF_EVENT_ID , (SELECT KF_USER_NAME " +
                        "FROM TISAdminDB.dbo.KT_LOGIN_DETAILS WHERE KF_OPER_CODE = " + "@operCode" + ") KF_USER_NAME , " +
                        "(SELECT KF_POSITION_UNDERTAKING FROM TISAdminDB.dbo.KT_LOGIN_DETAILS WHERE KF_OPER_CODE = " + "@operCode" +
                        ") KF_POSITION_UNDERTAKING  FROM KT_SITES S INNER JOIN KT_DRIVER D   ON D.KF_SITE_CODE = S.KF_SITE_CODE  " +
                        "LEFT OUTER JOIN KT_DP_EVENTS E ON  E.KF_DRV_CODE = D.KF_DRV_CODE  INNER JOIN KT_DP_DEFEVENTS DE ON E.KF_EVENT_ID =" +
                        " DE.KF_EVENT_ID  WHERE D.KF_DRV_CODE IN( "
                      + strDriverCode +
                        " )  AND (((E.KF_START_DATE BETWEEN convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) AND convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)) OR (E.KF_END_DATE BETWEEN convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) AND convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101))) OR (E.KF_START_DATE < convert(datetime,'" + DateTime.Parse(startDate).ToString("MM/dd/yyyy") + "',101) AND E.KF_END_DATE > convert(datetime,'" + DateTime.Parse(endDate).ToString("MM/dd/yyyy") + "',101)))  AND DE.KF_ATTESTATION IN (SELECT KF_PARAM_VALUE FROM KT_APP_PARAM_SETTINGS WHERE KF_PARAM_CODE=22)  ORDER BY KF_SUR_NM,KF_FOR_NM,KF_START_DATE, DE.KF_EVENT_ID ";

                sqlAd = new SqlDataAdapter(SQLSTR, sqlCon);
                // Binds the values for the placeholders built above, in the same order.
                for (int i = 0; i < strDrvCode.Length; i++)
                {
                    sqlAd.SelectCommand.Parameters.AddWithValue("@drv" + i, strDrvCode[i]);
                }
                sqlAd.SelectCommand.Parameters.AddWithValue("@accountId", Globals.AccountId);
                sqlAd.SelectCommand.Parameters.AddWithValue("@operCode", Globals.OperCode);
                // The timeout comes from the shared Globals instance, so long date ranges are
                // limited by that setting and not by the provider default.
                sqlAd.SelectCommand.CommandTimeout = Globals.GetInstance().CommandTimeout;
                // Adds or appends to table "KT_ATTESTATION_REPORT" in the caller's DataSet; a null
                // DataSet makes Fill throw, and the method returns -1.
                sqlAd.Fill(dsDrvAttestation, "KT_ATTESTATION_REPORT");

                //to get the Licence/Passport setting
                sta = null;
                string strDrvLicence;
                // Reads the licence/passport display setting (parameter code 8); if several rows
                // match, the last one read wins, and if none does, strLicence keeps the value the
                // caller passed in.
                strDrvLicence = "SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_CODE = 8 AND KF_PARAM_NAME = 'LicencePassport'";
                SqlCommand cmd1 = new SqlCommand(strDrvLicence, sqlCon);
                sta = cmd1.ExecuteReader();
                while (sta.Read())
                {
                    strLicence = sta["KF_PARAM_VALUE"].ToString();
                }
                // Closes the shared connection through the command after both queries have run.
                cmd1.Connection.Close();
                return 0;

            }
            catch (Exception exception)
            {
                Logger.GetInstance().Log("Error: " + exception.Message, "GetDrvFaultInfringement",
                    "DBReports.cs");
                return -1;
            }
        }

        #endregion

        #region Rule Report (Display chart master)
        /// <summary>
        /// The method to update Analysis Rule Type which is present in param settings.
        /// </summary>
        /// <param name="iType">The analysis rule id value</param>
        /// <returns>The result of the operation</returns>
        public int UpdateAnalysisRule(Int16 iType)
        {
            SqlCommand sqlCmd = null;
            string strQuery = null;
            int iRowsAffected;

            SqlTransaction sqlTransaction = null;
            try
            {
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                // The update runs in a transaction so it can be undone when it does not change
                // exactly one row.
                sqlTransaction = sqlCon.BeginTransaction();
                sqlCmd = new SqlCommand();
                sqlCmd.Transaction = sqlTransaction;
                // Takes the connection from the transaction so the command and the transaction
                // share the same connection.
                sqlCmd.Connection = sqlTransaction.Connection;
                strQuery = "UPDATE KT_PARAM_SETTINGS SET KF_PARAM_VALUE = @iType "
                    + "WHERE KF_PARAM_CODE = 21 AND KF_PARAM_NAME = 'AnalysisRule'";
                sqlCmd.Parameters.Add(new SqlParameter("@iType", iType));
                sqlCmd.CommandText = strQuery;
                iRowsAffected = sqlCmd.ExecuteNonQuery();
                // Exactly one matching row commits and returns 0. No row (setting absent) or more
                // than one rolls back and returns -163.
                if (iRowsAffected == 1)
                {
                    sqlTransaction.Commit();
                    return 0;
                }
                else
                {
                    sqlTransaction.Rollback();
                    return -163;
                }
            }
            catch (SqlException sqlE)
            {
                // The transaction is null when the failure came before BeginTransaction, so
                // rollback is attempted only once it exists; both catch blocks return -123.
                if (sqlTransaction != null)
                    sqlTransaction.Rollback();
                Logger.GetInstance().Log("Error : " + sqlE.Message, "UpdateAnalysisRule",
                    "DBReports.cs");
                return -123;
            }
            catch (Exception ex)
            {
                if (sqlTransaction != null)
                    sqlTransaction.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "UpdateAnalysisRule",
                    "DBReports.cs");
                return -123;
            }
        }

        /// <summary>
        /// The method to get Analysis Rule Type which is present in param settings.
        /// </summary>
        /// <returns>The result of the operation</returns>
        public string GetAnalysisRule()
        {
            try
            {
                string analysisRule = string.Empty;
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQuery = string.Empty;
                strQuery = "SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_CODE = 21 AND KF_PARAM_NAME = "
                    + "'AnalysisRule'";
                SqlCommand sqlCmd = new SqlCommand(strQuery, sqlCon);
                
                SqlDataReader sqlDataReader = sqlCmd.ExecuteReader();

                // If several rows match, the last value read is returned; with no row the result
                // stays an empty string.
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                        analysisRule = Convert.ToString(sqlDataReader["KF_PARAM_VALUE"]);
                }
                sqlDataReader.Close();
                sqlCon.Close();
                // Logs the query text on success as well as on failure.
                Logger.GetInstance().Log("Query :" + strQuery, "GetAnalysisRule", "DBReports.cs");
                return analysisRule;
            }
            catch (Exception exception)
            {
                Logger.GetInstance().Log("Error: " + exception.Message, "GetAnalysisRule",
                    "DBReports");

                // An empty string is returned both on error and when no setting row exists, so
                // callers cannot tell these two cases apart.
                return "";
            }
        }


        #endregion


        #region Vehicle Driver Activity Report

        /// <summary>
        /// Get Vehicle Driver Activity.
        /// </summary>
        /// <param name="strVehRegCode">Vehicle Reg no Array</param>
        /// <param name="startDate">Start Date</param>
        /// <param name="endDate">End date</param>
        /// <param name="strType">Regno/Vehcode</param>
        /// <param name="dataSet">Holds Data</param>
        /// <returns>error code</returns>
        public int GetCVehicleDriverActivity(string[] strVehRegCode, string startDate, string endDate,
            string strType, ref DataSet dataSet)
        {
            try
            {
                // Multiplier applied to odometer distance: 1 when the "Distance" setting is "Km",
                // otherwise 0.621 to convert kilometres to miles.
                string tempstr = "0";
                string strDistanceType1 = Convert.ToString(Globals.GetInstance().Settings["Distance"]);
                if (strDistanceType1 == "Km")
                {
                    tempstr = "1";
                }
                else
                {
                    tempstr = "0.621";
                }

                // This display setting picks the ORDER BY clause added below.
                string strType1 = Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();

                string vehRegNos = null;
                // Builds "@reg0,@reg1,…" placeholders for the IN clause, one per registration, in
                // the same way as the driver list.
                for (int parameterCount = 0; parameterCount < strVehRegCode.Length; parameterCount++)
                {
                    vehRegNos += "@reg" + parameterCount;
                    if (parameterCount != strVehRegCode.Length - 1)
                    {
                        vehRegNos += ",";
                    }
                }
                SqlConnection sqlCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQuery = null;

                SqlDataAdapter sqlAd;


                // Chart duration is DATEDIFF in seconds divided into whole minutes, then shown as
                // hh:mm; 5430 s gives 90 min and "01:30". The chart start time holds minutes since
                // midnight, so 450 becomes "07:30". Distance is NULL when either odometer reads -1
                // or both read 0, else finish minus start times the multiplier, with any comma
                // replaced by a point before the float cast; 1200 - 1000 in miles gives 124.2.
                // driveper is driving minutes × 100 / duration minutes, rounded (45 of 90 gives
                // 50), and 0 when the duration is under one minute. Only charts that start inside
                // the date range (time ignored) and have some driving are returned.
                strQuery = "Select distinct a.KF_FN_LOC as KF_FN_LOC,e.KF_SITE_NAME,a.KF_COMMENT,g.STARTDATETIME,c.KF_VEH_REG_NO as  KF_VEH_REG_NO," +
                    "RIGHT('00'+ CAST((DATEDIFF(s, STARTDATETIME, FINISHDATETIME)/60)/60 AS VARCHAR(2)),2) + ':' + " +
                    "RIGHT('00'+CAST((DATEDIFF(s, STARTDATETIME, FINISHDATETIME)/60)%60 AS VARCHAR(2)),2) as KF_CHART_FN_TM, " +
                    "RIGHT('00'+cast((g.kf_CHART_ST_TM / 60) as varchar(2)),2) + ':' +RIGHT('00'+ cast((g.kf_CHART_ST_TM % 60) as varchar(2)),2) as KF_CHART_ST_TM, " +
                    "(ISNULL(d.KF_SUR_NM,'') + ','+ISNULL(d.KF_FOR_NM,'')) as KF_DRV_CODE,d.KF_DRV_ID_NO as code,b.KF_VEH_CODE as KF_VEH_CODE," +
                    "SUBSTRING(datename(dw,b.KF_CHART_ST_DT),1,3)+' '+convert(varchar, b.KF_CHART_ST_DT, 3) as  KF_CHART_ST_Date,  " +
                    "((CASE WHEN a.KF_FN_ODO = -1 OR a.KF_ST_ODO = -1 THEN NULL WHEN a.KF_FN_ODO = 0 AND a.KF_ST_ODO = 0 THEN NULL " +
                    "ELSE a.KF_FN_ODO-a.KF_ST_ODO END)* CAST (Replace('" + tempstr + "',',','.')AS float)) as distance,  " +
                    "RIGHT('00'+CAST((a.KF_TOT_DRIVING/60) AS VARCHAR(2)),2)+':'+ RIGHT('00'+CAST((a.KF_TOT_DRIVING%60) AS VARCHAR(2)),2) KF_TOT_DRIVING,  " +
                    "CASE (DATEDIFF(s, STARTDATETIME, FINISHDATETIME)/60) WHEN 0 THEN 0 ELSE " +
                    "ROUND(((a.KF_TOT_DRIVING *100)/CAST((DATEDIFF(s, STARTDATETIME, FINISHDATETIME)/60)AS FLOAT)),0) END as driveper, c.KF_VEH_ID_NO    " +
                    "from KT_CHART_Center a,KT_CHART_DRIVER_VEHICLE b,KT_VEHICLE c,KT_Driver d, KT_SITES e ,V_DDAP2 f,V_CHARTSUMMARY g  " +
                    "where c.KF_VEH_REG_NO IN (" + vehRegNos + ") and b.KF_VEH_CODE=c.KF_VEH_CODE  and b.KF_CHART_CODE=a.KF_CHART_CODE " +
                    "and b.KF_CHART_CODE=g.KF_CHART_CODE and b.KF_DRV_CODE=d.KF_DRV_CODE  and e.KF_SITE_CODE=c.KF_SITE_CODE " +
                    "and convert(datetime,convert(varchar,b.KF_CHART_ST_DT,101),101) <=convert(datetime,'" +
                    DateTime.Parse(endDate).ToString("MM/dd/yyyy") +
                    "',101)  and  convert(datetime,convert(varchar, b.KF_CHART_ST_DT,101),101) >=convert(datetime,'" +
                    DateTime.Parse(startDate).ToString("MM/dd/yyyy") +
                    "',101)  and a.KF_TOT_DRIVING > 0 ";

                // Any other setting value leaves the query without an ORDER BY.
                if (strType1.Equals("Registration Mark,Order by Registration Mark"))
                {
                    strQuery += " order by c.KF_VEH_REG_NO,c.KF_VEH_ID_NO,g.STARTDATETIME";
                }
                else if (strType1.Equals("Vehicle Code, Registration Number Order By Code"))
                {
                    strQuery += " order by c.KF_VEH_ID_NO,c.KF_VEH_REG_NO,g.STARTDATETIME";
                }

                sqlAd = new SqlDataAdapter(strQuery, sqlCon);
                for (int parameterCount = 0; parameterCount < strVehRegCode.Length; parameterCount++)
                {
                    sqlAd.SelectCommand.Parameters.AddWithValue("@reg" + parameterCount, strVehRegCode[parameterCount]);
                }
                // Fills "dtVDActivity" while KF_FN_LOC still holds the location code.
                sqlAd.Fill(dataSet, "dtVDActivity");

                // Countries come from the admin database, not the company one, so they cannot be
                // joined in SQL and are matched in memory instead.
                sqlCon = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                strQuery = string.Empty;
                // KF_COUNTRY_SHORTNAME is aliased KF_FN_LOC so it can serve as the child column of
                // the relation below.
                strQuery = "SELECT KF_COUNTRY_NAME, KF_COUNTRY_SHORTNAME KF_FN_LOC FROM KT_COUNTRY ";

                sqlAd = new SqlDataAdapter(strQuery, sqlCon);
                sqlAd.Fill(dataSet, "KT_COUNTRY");

                // The relation is added without constraints, so location codes with no matching
                // country do not make Add throw. A DataSet that already holds a relation named
                // "dtVDActivity" makes Add throw, and the method then returns 1311.
                DataRelation relation = dataSet.Relations.Add("dtVDActivity",
                       dataSet.Tables["dtVDActivity"].Columns["KF_FN_LOC"],
                       dataSet.Tables["KT_COUNTRY"].Columns["KF_FN_LOC"],
                       false);
                // Replaces each location code with the name of the first matching country (column
                // 0, KF_COUNTRY_NAME), or with an empty string when none matches.
                foreach (DataRow pr in dataSet.Tables["dtVDActivity"].Rows)
                {
                    DataRow[] cRows = pr.GetChildRows(relation);
                    if (cRows.Length > 0)
                        pr["KF_FN_LOC"] = cRows[0].ItemArray[0].ToString();
                    else
                        pr["KF_FN_LOC"] = string.Empty;
                }

                // Marks the rewritten location values as accepted, so callers do not see them as
                // pending changes.
                if (dataSet.GetChanges() != null)
                    dataSet.Tables["dtVDActivity"].AcceptChanges();

            }
            catch (SqlException sqlE)
            {
                // SQL errors return the server's error number; other failures return 1311 and
                // success returns 0.
                return sqlE.Number;
            }
            catch (Exception)
            {
                return 1311;
            }
            return 0;
        }

        #endregion
    }
}
