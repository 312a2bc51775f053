/*
 * Loads details for one downloaded file, identified by a download ticket, to support a speed
 * graph. The constructor stores the account and ticket, then immediately queries the company
 * database for the file name, vehicle registration, speed date range, authorised speed and vehicle
 * code. The read-only properties simply return those loaded fields. GetBinaryData and
 * GetDriverInfo run their own queries on demand and return null on error. Offset calls a stored
 * procedure in the admin database using the stored account id and, unlike the others, lets
 * exceptions reach the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public class DBSpeedGraph
    {
        /// <summary>
        /// Account id passed to the time-offset procedure in Offset.
        /// </summary>
        int iaccountID;
        /// <summary>
        /// Download id that selects the archive and file rows in every ticket-based query.
        /// </summary>
        int ifileTicket;
        string strfilename;
        string strvrn;
        string strVehicleCode;
        /// <summary>
        /// Filled from the authorised speed column; stays 0 when no vehicle details are found.
        /// </summary>
        short _dSpeed;
        DateTime dtearliestSpeedDate;
        DateTime dtlatestSpeedDate;
        public string Filename{
            get{return strfilename;}
        }
        public string VRN
        {
            get { return strvrn; }
        }
        public string VehicleCode
        {
            get { return strVehicleCode; }
        }
        /// <summary>
        /// Widens the stored short to double, so a speed of 80 reads as 80.0.
        /// </summary>
        public double AuthorisedSpeed
            {
                get { return _dSpeed; }
            }
        public DateTime EarliestSpeedDate
            {
                get { return dtearliestSpeedDate; }
            }

        public DateTime LatestSpeedDate
            {
                get { return dtlatestSpeedDate; }
            }
        /// <summary>
        /// The ticket must be set before InitializePoperties runs, since its queries use it. Load
        /// errors are logged, not thrown, leaving properties at their defaults.
        /// </summary>
        public DBSpeedGraph(int iaccountID, int ifileTicket)
        {
            this.iaccountID = iaccountID;
            this.ifileTicket = ifileTicket;
            InitializePoperties();
        }
        /// <summary>
        /// Returns the archived file bytes for the ticket. It returns null when no row exists or on
        /// any error.
        /// </summary>
        public byte[] GetBinaryData()
        {
            byte[] binaryData = null;
            byte[] returnVal  = null;
            SqlDataReader sqlDR = null;
            try
            {
                SqlConnection sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSQL = null;
                strSQL = "SELECT KF_ARCHIVE_FILE FROM KT_ARCHIVE_DETAIL WHERE KF_DOWNLOAD_ID = " + ifileTicket + ";";
                SqlCommand oSqlCmdSrch = sqlConn.CreateCommand();
                oSqlCmdSrch.CommandText = strSQL;
                oSqlCmdSrch.CommandTimeout = Globals.GetInstance().CommandTimeout;
                sqlDR = oSqlCmdSrch.ExecuteReader();
                // A DBNull archive value fails this cast, and the catch below then returns null.
                if(sqlDR.Read())
                    binaryData = (byte[])sqlDR["KF_ARCHIVE_FILE"];
                sqlDR.Close();
            }
            catch (SqlException)
            {
                Logger.GetInstance().Log("fail to Initailize for speed graph data", "GetBinaryData", "DBSpeedGraph");
                if (sqlDR != null)
                    sqlDR.Close();
                return returnVal;
            }
            catch (Exception excp)
            {
                Logger.GetInstance().Log("Error :" + excp.Message, "GetBinaryData", "DBSpeedGraph");
                if (sqlDR != null)
                    sqlDR.Close();
                return returnVal;
            }

            return binaryData;
        }
        /// <summary>
        /// Get Driver Information by DriverCardID
        /// </summary>
        /// <param name="card">Driver Card ID</param>
        /// <returns>string[] {SurName,ForName,ID Number}</returns>
        public string[] GetDriverInfo(string card)
        {
            // Returns surname, forename and ID number for a driver card. When no card matches it
            // returns three empty strings; on error it returns null.
            string[] drv = new string[3];
            string[] returnVal = null;
            SqlDataReader oRdrCompany = null;
            try
            {
                SqlConnection sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSQL = null;
                strSQL = "SELECT DRV.KF_SUR_NM SUR_NM,DRV.KF_FOR_NM FOR_NM,DRV.KF_DRV_ID_NO ID_NO FROM KT_DRIVER DRV,KT_DRIVER_CARD CARD WHERE DRV.KF_DRV_CODE = CARD.KF_DRV_CODE and CARD.KF_DRIVERCARD_NO = @card";
                SqlCommand oSqlCmdSrch = sqlConn.CreateCommand();
                oSqlCmdSrch.CommandText = strSQL;
                // A null card is sent as an empty string, which normally matches no card and so
                // yields the empty-string result.
                oSqlCmdSrch.Parameters.AddWithValue("@card", (object)card ?? string.Empty);
                oSqlCmdSrch.CommandTimeout = Globals.GetInstance().CommandTimeout;
                oRdrCompany = oSqlCmdSrch.ExecuteReader();
                if (oRdrCompany.Read())
                {
                    // A DBNull surname or forename fails the cast and ends in the null error
                    // result.
                    drv[0] = (string)oRdrCompany["SUR_NM"];
                    drv[1] = (string)oRdrCompany["FOR_NM"];
                    // A missing ID number becomes an empty string instead of an error.
                    if (oRdrCompany["ID_NO"] == System.DBNull.Value)
                        drv[2] = "";
                    else
                        drv[2] = (string)oRdrCompany["ID_NO"];
                }

                else
                {
                    drv[0] = "";
                    drv[1] = "";
                    drv[2] = "";
                }
                oRdrCompany.Close();
            }
            catch (SqlException)
            {
                Logger.GetInstance().Log("fail to Initailize for speed graph data", "GetDriverInfo", "DBSpeedGraph");
                if (oRdrCompany != null)
                    oRdrCompany.Close();
                return returnVal;
            }
            catch (Exception excp)
            {
                Logger.GetInstance().Log("Error :" + excp.Message, "GetDriverInfo", "DBSpeedGraph");
                if (oRdrCompany != null)
                    oRdrCompany.Close();
                return returnVal;
            }
            return drv;
        }
        /// <summary>
        /// Fills the properties with two queries on one connection. The second query depends on the
        /// registration number read by the first.
        /// </summary>
        private void InitializePoperties()
        {
            SqlDataReader oRdrCompany = null;
            SqlDataReader oRdrCompany1 = null;
            try
            {
                SqlConnection sqlConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strSQL = null;
                strSQL = "SELECT DnFile.KF_ORIGINAL_FILENAME KF_ORIGINAL_FILENAME1, VuFile.KF_VEH_REG_NO KF_VEH_REG_NO1  ,VuFile.KF_FIRST_SPEED_DATE KF_FIRST_SPEED_DATE1 ,VuFile.KF_LAST_SPEED_DATE KF_LAST_SPEED_DATE1 FROM KT_VUFILE_DETAIL VuFile ,KT_DOWNLOAD_FILES DnFile  WHERE DnFile.KF_DOWNLOAD_ID=VuFile.KF_DOWNLOAD_ID and VuFile.KF_DOWNLOAD_ID="+ifileTicket+";";
                SqlCommand oSqlCmdSrch = sqlConn.CreateCommand();
                oSqlCmdSrch.CommandText = strSQL;
                oSqlCmdSrch.CommandTimeout = Globals.GetInstance().CommandTimeout;
                oRdrCompany = oSqlCmdSrch.ExecuteReader();
                // With no matching row, the file name and registration stay null and both dates
                // stay DateTime.MinValue.
                if (oRdrCompany.Read())
                {
                    strvrn = (string)oRdrCompany["KF_VEH_REG_NO1"];
                    dtearliestSpeedDate = (DateTime)oRdrCompany["KF_FIRST_SPEED_DATE1"];
                    dtlatestSpeedDate = (DateTime)oRdrCompany["KF_LAST_SPEED_DATE1"];
                    strfilename = (string)oRdrCompany["KF_ORIGINAL_FILENAME1"];
                }
                // Closed before the next reader opens on the same connection.
                oRdrCompany.Close();


                strSQL = null;
                strSQL = "SELECT DTCODETAIL.KF_AUTHORIZED_SPEED Authorized_Speed, VEH.KF_VEH_ID_NO Vehicle_Code FROM KT_VEHICLE_DTCO_DETAILS DTCODETAIL, KT_VEHICLE VEH WHERE DTCODETAIL.KF_VEH_CODE = VEH.KF_VEH_CODE AND VEH.KF_VEH_REG_NO = @vrn";
                SqlCommand oSqlCmdSrch1 = sqlConn.CreateCommand();
                oSqlCmdSrch1.CommandText = strSQL;
                // If the first query found nothing, the registration is sent as an empty string.
                oSqlCmdSrch1.Parameters.Add("@vrn", SqlDbType.NVarChar).Value = (object)strvrn ?? string.Empty;
                oSqlCmdSrch1.CommandTimeout = Globals.GetInstance().CommandTimeout;
                oRdrCompany1 = oSqlCmdSrch1.ExecuteReader();
                if (oRdrCompany1.Read())
                {
                    // The column must hold text. For example, "80" converts to 80. Non-numeric
                    // text or values outside the short range throw, leaving VehicleCode unset.
                    string str = (string)oRdrCompany1["Authorized_Speed"];
                    _dSpeed = System.Convert.ToInt16(str);
                    strVehicleCode = System.Convert.ToString(oRdrCompany1["Vehicle_Code"]).Trim();
                }
                oRdrCompany1.Close();
            }
            catch (SqlException)
            {
                // Values read before the failure are kept; the remaining properties keep their
                // defaults.
                Logger.GetInstance().Log("fail to Initailize for speed graph data", "InitializePoperties", "DBSpeedGraph");
                if (oRdrCompany != null)
                    oRdrCompany.Close();
                if (oRdrCompany1 != null)
                    oRdrCompany1.Close();
            }
            catch (Exception excp)
            {
                Logger.GetInstance().Log("Error :" + excp.Message, "InitializePoperties", "DBSpeedGraph");
                if (oRdrCompany != null)
                    oRdrCompany.Close();
                if (oRdrCompany1 != null)
                    oRdrCompany1.Close();
            }
        }
        /// <summary>
        /// To Get the Major-TimeZone  Time-OffSet
        /// </summary>
        /// <param name="dttime">Time for which OffSet is required</param>
        /// <returns>integer value of OffSet inMinutes</returns>
        public int Offset(DateTime dttime)
        {
            // Returns the offset in minutes that the stored procedure gives for the account at the
            // given time. The initial -1 is always overwritten or an exception escapes.
            int morOffset = -1;

            SqlConnection sqlConn = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
            SqlCommand sqlCmdOffSet = new SqlCommand("TISOFFICE_GetTimeOffset", sqlConn);
            sqlCmdOffSet.CommandType = CommandType.StoredProcedure;
            sqlCmdOffSet.Parameters.Add("@date", SqlDbType.DateTime);
            sqlCmdOffSet.Parameters ["@date"].Value = dttime;

            sqlCmdOffSet.Parameters.Add("@lAccountID", SqlDbType.Int);
            sqlCmdOffSet.Parameters["@lAccountID"].Value = iaccountID;

            sqlCmdOffSet.Parameters.Add("@OffSet",SqlDbType.Int);
            // The procedure returns its result through this output parameter rather than a result
            // set.
            sqlCmdOffSet.Parameters["@OffSet"].Direction = ParameterDirection.Output;

            // Runs the procedure only to fill the output parameter; the scalar result is
            // discarded.
            sqlCmdOffSet.ExecuteScalar();
            // There is no try block, so if the output is DBNull this cast throws to the caller, as
            // do any connection or procedure errors.
            morOffset = (int)(sqlCmdOffSet.Parameters["@OffSet"].Value);
            return morOffset;
        }
    }
}
