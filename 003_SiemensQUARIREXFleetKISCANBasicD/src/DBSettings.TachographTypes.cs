/*
 * Reads and changes tachograph type rows in KT_TACHOGRAPH_TYPES and per-operator parameter rows in
 * KT_PARAM_SETTINGS on SQL Server. Each method takes a connection from the DBConn singleton, runs
 * parameterised SQL, logs through Logger and reports its outcome as an int instead of throwing: 0
 * or 1 for success and check results, negative codes or a SQL Server error number for failures.
 * The update and save methods first compare a timestamp the caller read earlier with the stored
 * one and write nothing when they differ. Tachograph writes use an explicit transaction that is
 * committed only when exactly one row changed. Settings are edited in a DataSet and saved through
 * a SqlCommandBuilder.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Windows.Forms;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBSettings
	{
        #region A
        
        /// <summary>
        /// Updates one tachograph type with an optimistic-concurrency check. It returns -200 if no
        /// timestamp row comes back for the code, and -201 if the stored timestamp differs from
        /// Globals.strTimeStamp_TCOType. It returns 0 when exactly one row is updated and
        /// committed, -205 on SQL Server error 547, and -166 for every other failure.
        /// </summary>
        public int UpdateTachographType(ref VOTachographType inVOTachType)
        {
            // Declared outside the try so both catch blocks can roll back a transaction begun
            // before the failure; it stays null if the error happens before BeginTransaction, and
            // then no rollback is attempted.
            SqlTransaction oTransType = null;
            DataSet drTachType = new DataSet();
            try
            {

                // GetTCOTimeStamp fills drTachType for this type code; the first column of the
                // first row of its first table is then read as the stored update date.
                GetTCOTimeStamp(inVOTachType.TachTypeCode, ref drTachType);
                if (drTachType.Tables[0].Rows.Count > 0)
                {
                    // Both sides are parsed with Convert.ToDateTime and compared exactly. For
                    // example, a stored 10:15:03 against 10:15:02 held in Globals gives a non-zero
                    // CompareTo, so the method returns -201 before any transaction is opened and
                    // nothing is written.
                    if (Convert.ToDateTime(drTachType.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp_TCOType)) != 0)
                    {
                        return -201;
                    }
                    
                    
                    SqlConnection oCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                    // While this transaction is open, every command on the connection must have
                    // its Transaction property set, or ADO.NET throws InvalidOperationException;
                    // oInsCmd below is enlisted for that reason.
                    oTransType = oCon.BeginTransaction();


                    // Every tunable column is overwritten from the value object, and
                    // KF_UPDATE_DATE and KF_UPDATE_USER are stamped; the WHERE clause matches on
                    // the id alone.
                    string strQry = "Update KT_TACHOGRAPH_TYPES"+ 
                        " set KF_TCO_TYPE = @TCOName,"+
                        "KF_MIN_DIST_FROM_CENTRE = @TCOMinDist,"+
                        " KF_MAX_DIST_FROM_CENTRE = @TCOMaxDist, "+
                        "KF_MIN_CONSUMPTION = @TCOMinCons,"+
                        "KF_MAX_CONSUMPTION=@TCOMaxCons,"+
                        "KF_CONSUMPTION=@TCOCons,"+
                        "KF_MIN_DIST_FOR_MODES=@TCOMinMode,"+
                        "KF_MAX_DIST_FOR_MODES=@TCOMaxMode,"+
                        "KF_DRIVING_WIDTH=@TCODriving,"+
                        "KF_ACTIVE_WIDTH=@TCOActive,"+
                        "KF_PASSIVE_WIDTH=@TCOPassive,"+
                        "KF_REST_WIDTH=@TCORest,"+
                        "KF_UPDATE_DATE=@TCODate,"+
                        "KF_UPDATE_USER=@TCOUser"+
                        " where KF_TCO_ID = @TCOID";

                    Logger.GetInstance().Log("Query = " + strQry, "UpdateDrvGrp", "DBMaster");
                    SqlCommand oInsCmd = new SqlCommand();
                    oInsCmd.Transaction = oTransType;
                    oInsCmd.CommandText = strQry;
                    // Taking the connection from the transaction ensures the command runs on the
                    // same connection the transaction was begun on.
                    oInsCmd.Connection = oTransType.Connection;

                    // Values are passed as objects, so each SQL parameter type is inferred from
                    // the CLR type of the value-object property.
                    oInsCmd.Parameters.Add(new SqlParameter("@TCOID", inVOTachType.TachTypeCode));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCOName", inVOTachType.TachTypeName));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCOMinDist", inVOTachType.TachTypeMinDist));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCOMaxDist", inVOTachType.TachTypeMaxDist));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCOMinCons", inVOTachType.TachTypeMinCons));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCOMaxCons", inVOTachType.TachTypeMaxCons));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCOCons", inVOTachType.TachTypeConsumption));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCOMinMode", inVOTachType.TachTypeMinMode));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCOMaxMode", inVOTachType.TachTypeMaxMode));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCODriving", inVOTachType.TachTypeDriving));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCOActive", inVOTachType.TachTypeActive));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCOPassive", inVOTachType.TachTypePassive));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCORest", inVOTachType.TachTypeRest));
                    // The update time comes from the client's local clock, not from the server.
                    oInsCmd.Parameters.Add(new SqlParameter("@TCODate", DateTime.Now));
                    oInsCmd.Parameters.Add(new SqlParameter("@TCOUser", Globals.UserCode));

                    int rowsAffected = oInsCmd.ExecuteNonQuery();
                    // Exactly one row must change. Zero rows (id not found) and more than one row
                    // are handled alike: the transaction is rolled back and -166 is returned.
                    if (rowsAffected == 1)
                    {
                        oTransType.Commit();
                        return 0;
                    }
                    else
                    {
                        oTransType.Rollback();
                        return -166;
                    }
                }
                else
                {
                    return -200;
                }
            }
            catch (SqlException exp)
            {
                // Undoes whatever the update did before the exception; the log entry keeps only
                // the message text, not the stack.
                if (oTransType != null)
                {
                    if (oTransType != null) oTransType.Rollback();
                }
                Logger.GetInstance().Log("Error : " + exp.Message, "UpdateTachographType", "DBSettings");
                // 547 is the SQL Server error number for a constraint conflict, reported
                // separately as -205 so the caller can tell it apart from general failures.
                if (exp.Number == 547)
                {
                    return -205;
                }
                else
                {
                    return -166;
                }
            }
            catch (Exception exp)
            {
                if (oTransType != null)
                {
                    if (oTransType != null) oTransType.Rollback();
                }
                Logger.GetInstance().Log("Error : " + exp.Message, "UpdateTachographType", "DBSettings");
                return -166;
            }
        }


        /// <summary>
        /// Case-insensitive existence check of a type name across all rows. It returns 1 if any row
        /// has the same name once both sides are upper-cased, 0 if none, and -500 on any error. For
        /// example, 'Dtco' matches a stored 'DTCO'. Unlike CheckDuplicateTachographTypeName, no row
        /// is excluded.
        /// </summary>
        public int CheckDuplicateTachographType(string strTachographType)
        {
            try
            {
                
                DataSet dSetTachType = new DataSet();
                SqlConnection oCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                

                string strQry = "select KF_TCO_TYPE from KT_TACHOGRAPH_TYPES where upper(KF_TCO_TYPE) = upper(@TCOType)";
                Logger.GetInstance().Log("Query = " + strQry, "CheckDuplicateTachographType", "DBSettings");
                SqlDataAdapter oTachTypeAdp = new SqlDataAdapter(strQry, oCon);
                // A null name is sent as an empty string, because AddWithValue with a null value
                // leaves the parameter unsupplied and the command fails.
                oTachTypeAdp.SelectCommand.Parameters.AddWithValue("@TCOType", strTachographType ?? string.Empty);
                // Fill opens the connection if it is closed and closes it again afterwards; an
                // already open connection is left open.
                oTachTypeAdp.Fill(dSetTachType, "KT_TACHOGRAPH_TYPES");
                if (dSetTachType.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count > 0)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
                
            }
            catch (SqlException exp)
            {
                Logger.GetInstance().Log("Error : " + exp.Message, "CheckDuplicateTachographType", "DBSettings");
                return -500;
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error : " + exp.Message, "CheckDuplicateTachographType", "DBSettings");
                return -500;
            }
        }

         /// <summary>
         /// Returns 1 when KT_TACHOGRAPH_TYPES holds exactly one row, 0 when it holds none or more
         /// than one, and -501 on any error; the whole table is loaded just to count it.
         /// </summary>
         public int CheckTachographTypeDeletion(string strTachographID)
        {
            try
            {
                
                DataSet dSetTachType = new DataSet();
                SqlConnection oCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                string strQry = "select KF_TCO_TYPE from KT_TACHOGRAPH_TYPES";
                Logger.GetInstance().Log("Query = " + strQry, "CheckTachographTypeDeletion", "DBSettings");
                SqlDataAdapter oTachTypeAdp = new SqlDataAdapter(strQry, oCon);
                oTachTypeAdp.Fill(dSetTachType, "KT_TACHOGRAPH_TYPES");
                // Only a count of exactly one yields 1; with three types the result is 0, and with
                // an empty table it is also 0.
                if (dSetTachType.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count == 1)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }

            }
            catch (SqlException exp)
            {
                Logger.GetInstance().Log("Error : " + exp.Message, "CheckTachographTypeDeletion", "DBSettings");
                return -501;
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error : " + exp.Message, "CheckTachographTypeDeletion", "DBSettings");
                return -501;
            }
        }

         /// <summary>
         /// Returns 1 if any row in KT_VEHICLE_TCO_DETAILS refers to the given type id and 0 if
         /// none. Any error gives -501, the same code CheckTachographTypeDeletion uses, so the
         /// value alone does not show which check failed.
         /// </summary>
         public int CheckTachographTypeAssociation(string strTachographID)
         {
             try
             {

                 DataSet dSetTachType = new DataSet();
                 SqlConnection oCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

                 string strQry = "select KF_VEH_CODE from KT_VEHICLE_TCO_DETAILS where KF_TCO_ID = @TCOID";
                 Logger.GetInstance().Log("Query = " + strQry, "CheckTachographTypeDeletion", "DBSettings");
                 SqlDataAdapter oTachTypeAdp = new SqlDataAdapter(strQry, oCon);
                 oTachTypeAdp.SelectCommand.Parameters.AddWithValue("@TCOID", strTachographID ?? string.Empty);
                 // The rows come from KT_VEHICLE_TCO_DETAILS but are stored in a DataSet table
                 // named KT_TACHOGRAPH_TYPES, and the count below must use that same name.
                 oTachTypeAdp.Fill(dSetTachType, "KT_TACHOGRAPH_TYPES");
                 if (dSetTachType.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count > 0)
                 {
                     return 1;
                 }
                 else
                 {
                     return 0;
                 }

             }
             catch (SqlException exp)
             {
                 Logger.GetInstance().Log("Error : " + exp.Message, "CheckTachographTypeAssociation", "DBSettings");
                 return -501;
             }
             catch (Exception exp)
             {
                 Logger.GetInstance().Log("Error : " + exp.Message, "CheckTachographTypeAssociation", "DBSettings");
                 return -501;
             }
         }
        
        /// <summary>
        /// Same case-insensitive name check as CheckDuplicateTachographType, but it skips the row
        /// whose KF_TCO_ID equals strTachographId, so a type that keeps its own name while being
        /// edited is not counted as a duplicate. Returns 1, 0 or -500.
        /// </summary>
        public int CheckDuplicateTachographTypeName(string strTachographType, string strTachographId)
        {
            try
            {

                DataSet dSetTachType = new DataSet();
                SqlConnection oCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                
                // Example: renaming id 4 to 'dtco' gives 1 only if another id already holds
                // 'DTCO'; if only id 4 holds it, that row is excluded and the result is 0.
                string strQry = "select KF_TCO_TYPE from KT_TACHOGRAPH_TYPES where " +
                    "upper(KF_TCO_TYPE) = upper(@TCOType) and " +
                    "KF_TCO_ID<>@TCOID";
                
                Logger.GetInstance().Log("Query = " + strQry, "CheckDuplicateTachographType", "DBSettings");
                SqlDataAdapter oTachTypeAdp = new SqlDataAdapter(strQry, oCon);
                oTachTypeAdp.SelectCommand.Parameters.AddWithValue("@TCOType", strTachographType ?? string.Empty);
                oTachTypeAdp.SelectCommand.Parameters.AddWithValue("@TCOID", strTachographId ?? string.Empty);
                oTachTypeAdp.Fill(dSetTachType, "KT_TACHOGRAPH_TYPES");
                if (dSetTachType.Tables["KT_TACHOGRAPH_TYPES"].Rows.Count > 0)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }

            }
            catch (SqlException exp)
            {
                Logger.GetInstance().Log("Error : " + exp.Message, "CheckDuplicateTachographType", "DBSettings");
                return -500;
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error : " + exp.Message, "CheckDuplicateTachographType", "DBSettings");
                return -500;
            }
        }
        
        
        # endregion A
        
        #region D

        /// <summary>
        /// Deletes the type at gridRowIndex of the caller's cached list from both the database and
        /// the DataSet, keeping the two in step. It returns 0 on success, -200 when no database row
        /// matched the id, and -502 when several rows matched or on any error. gridRowIndex indexes
        /// Rows directly, so it picks the displayed row only when the grid shows the table in its
        /// own row order.
        /// </summary>
        public int DeleteTachographType(int gridRowIndex, ref DataSet dSetTachTypeList)
        {
            SqlTransaction oTransTach = null;
            try
            {
                SqlConnection oCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                oTransTach = oCon.BeginTransaction();

                SqlCommand oDelCmd = new SqlCommand();
                oDelCmd.Transaction = oTransTach;
                DataColumn odColumn = dSetTachTypeList.Tables["KT_TACHOGRAPH_TYPES"].Columns["KF_TCO_ID"];
                // The column position is found by name once and then used to read the id out of
                // the row's ItemArray.
                long lColumn = odColumn.Ordinal;
                oDelCmd.CommandText = "Delete from KT_TACHOGRAPH_TYPES where KF_TCO_ID = @TCOID ";

                Logger.GetInstance().Log("Query = " + oDelCmd.CommandText, "DeleteTachograph", "DBSettings");
                oDelCmd.Connection = oTransTach.Connection;

                // The id is sent as its string form, whatever the column's type; an out-of-range
                // gridRowIndex throws here, after the transaction has begun.
                oDelCmd.Parameters.Add(new SqlParameter("@TCOID", dSetTachTypeList.Tables["KT_TACHOGRAPH_TYPES"].Rows[gridRowIndex].ItemArray[lColumn].ToString()));
                
                int rowsAffected = oDelCmd.ExecuteNonQuery();
                if (rowsAffected == 1)
                {
                    Logger.GetInstance().Log("Tachograph Type with Id = " + dSetTachTypeList.Tables["KT_TACHOGRAPH_TYPES"].Rows[gridRowIndex].ItemArray[lColumn].ToString() + " deleted by " + Globals.UserCode, "DeleteTachograph", "DBSettings");
                    // Delete only marks the row; AcceptChanges then removes it from the table, so
                    // it leaves the cached list and no longer counts as a pending deletion.
                    DataRow drForDelete = dSetTachTypeList.Tables["KT_TACHOGRAPH_TYPES"].Rows[gridRowIndex];
                    drForDelete.Delete();
                    dSetTachTypeList.Tables["KT_TACHOGRAPH_TYPES"].AcceptChanges();
                    oTransTach.Commit();
                    return 0;

                }
                else if(rowsAffected == 0)
                {
                    oTransTach.Rollback();
                    return -200;
                }
                else
                {
                    oTransTach.Rollback();
                    return -502;
                
                }
            }
            catch (SqlException exp)
            {
                // Every failure ends here, including a bad row index or a missing KF_TCO_ID
                // column; a transaction that was begun is rolled back.
                if (oTransTach != null)
                {
                    if (oTransTach != null) oTransTach.Rollback();
                }
                Logger.GetInstance().Log("Error : " + exp.Message, "DeleteTachograph", "DBSettings");
                return -502;
            }
            catch (Exception exp)
            {
                if (oTransTach != null)
                {
                    if (oTransTach != null) oTransTach.Rollback();
                }
                Logger.GetInstance().Log("Error : " + exp.Message, "DeleteTachograph", "DBSettings");
                return -502;
                
            }
        }
        
        
        
        #endregion D
        
        #region T

        /// <summary>
        /// Saves ten settings for one operator, all with parameter code '9', by editing DataSet
        /// rows and writing them back through a SqlCommandBuilder. It writes only when the password
        /// and its confirmation match. It returns -263 when the URL row's stored date differs from
        /// voTISSetting.dtUrl or on a non-SQL error, and the SQL Server error number on a
        /// SqlException. Any exception before Update leaves the database untouched, since edits
        /// exist only in memory until then.
        /// </summary>
        public int SaveTISWebSetting(string strUserID, VOTISWebSetting voTISSetting)
        {
            try
            {
                DataTable dtParam;
                DataRow drParam;
                SqlConnection oCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Loads every parameter row of the operator, not just code '9', and includes the
                // key columns that FillSchema and SqlCommandBuilder need.
                string strQry = "SELECT a.KF_PARAM_CODE," +
                                        "a.KF_PARAM_NAME," +
                                        "a.KF_PARAM_VALUE," +
                                        "a.KF_OPER_CODE," +
                                        "a.KF_UPDATE_USER," +
                                        "a.KF_UPDATE_DATE" +
                                " FROM KT_PARAM_SETTINGS a WHERE a.KF_OPER_CODE = @OperCode";
                SqlDataAdapter sqlAdp = new SqlDataAdapter(strQry, oCon);
                sqlAdp.SelectCommand.Parameters.AddWithValue("@OperCode", strUserID ?? string.Empty);
                DataSet TISWebSetting = new DataSet();
                sqlAdp.Fill(TISWebSetting, "KT_PARAM_SETTINGS");
                // FillSchema after Fill adds the source table's primary key to the DataTable.
                // Rows.Find below depends on it and throws MissingPrimaryKeyException without it;
                // Find matches the three values against the key columns in order, given here as
                // code, name and operator.
                sqlAdp.FillSchema(TISWebSetting, SchemaType.Source, "KT_PARAM_SETTINGS");

                dtParam = new DataTable();
                dtParam = TISWebSetting.Tables["KT_PARAM_SETTINGS"];
                // One key array is reused for every lookup; only the name slot changes between
                // them.
                object[] objArrayKey = new object[3];

                String strPasswd = voTISSetting.Passwd;
                String strReEnterPasswd = voTISSetting.ReEnterPasswd;



                // String.Equals compares ordinally and case-sensitively; a null Passwd throws
                // here, and the general catch turns that into -263.
                if (strPasswd.Equals(strReEnterPasswd))
                {
                    objArrayKey[0] = "9";
                    objArrayKey[1] = "URL";
                    objArrayKey[2] = strUserID;
                    // Find returns null if the operator has no code '9' URL row; the next line
                    // then throws, and the catch returns -263.
                    drParam = dtParam.Rows.Find(objArrayKey);
                    string strDBTime = drParam["KF_UPDATE_DATE"].ToString();
                    DateTime dtDBTime = Convert.ToDateTime(strDBTime);

                    drParam.BeginEdit();

                    // Only the URL row's timestamp is checked for the whole group. Nothing has
                    // been sent to the database yet, so returning here writes nothing.
                    if (voTISSetting.dtUrl.CompareTo(dtDBTime) != 0)//if incoming timestamp and DB timestap are not equal
                    {
                        return -263;
                    }



                    drParam["KF_PARAM_VALUE"] = voTISSetting.URL;
                    drParam["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    // Each row gets its own DateTime.Now, so stamps within one save can differ
                    // slightly. The URL row's new stamp is the value a later call must pass as
                    // dtUrl.
                    drParam["KF_UPDATE_DATE"] = DateTime.Now;

                    drParam.EndEdit();

                    objArrayKey[0] = "9";
                    objArrayKey[1] = "Account";
                    objArrayKey[2] = strUserID;
                    drParam = dtParam.Rows.Find(objArrayKey);
                    drParam.BeginEdit();
                    drParam["KF_PARAM_VALUE"] = voTISSetting.Account;
                    drParam["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    drParam["KF_UPDATE_DATE"] = DateTime.Now;
                    drParam.EndEdit();

                    objArrayKey[0] = "9";
                    objArrayKey[1] = "User";
                    objArrayKey[2] = strUserID;
                    drParam = dtParam.Rows.Find(objArrayKey);
                    drParam.BeginEdit();
                    drParam["KF_PARAM_VALUE"] = voTISSetting.User;
                    drParam["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    drParam["KF_UPDATE_DATE"] = DateTime.Now;
                    drParam.EndEdit();

                    objArrayKey[0] = "9";
                    objArrayKey[1] = "Password";
                    objArrayKey[2] = strUserID;

                    drParam = dtParam.Rows.Find(objArrayKey);
                    drParam.BeginEdit();                                           
                    drParam["KF_PARAM_VALUE"] = voTISSetting.Passwd;
                    drParam["KF_UPDATE_USER"] = Globals.UserCode.Replace("'","''");
                    drParam["KF_UPDATE_DATE"] = DateTime.Now; 
                    drParam.EndEdit();        
                    
                    objArrayKey[0] = "9";
                    objArrayKey[1] = "XmlDirectory";
                    objArrayKey[2] = strUserID;
                    drParam = dtParam.Rows.Find(objArrayKey);
                    drParam.BeginEdit();
                    drParam["KF_PARAM_VALUE"] = voTISSetting.XMLDir;
                    drParam["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    drParam["KF_UPDATE_DATE"] = DateTime.Now;
                    drParam.EndEdit();

                    objArrayKey[0] = "9";
                    objArrayKey[1] = "ProxyHost";
                    objArrayKey[2] = strUserID;
                    drParam = dtParam.Rows.Find(objArrayKey);
                    drParam.BeginEdit();
                    drParam["KF_PARAM_VALUE"] = voTISSetting.PoxyHost;
                    drParam["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    drParam["KF_UPDATE_DATE"] = DateTime.Now;
                    drParam.EndEdit();

                    objArrayKey[0] = "9";
                    objArrayKey[1] = "ProxyPort";
                    objArrayKey[2] = strUserID;
                    drParam = dtParam.Rows.Find(objArrayKey);
                    drParam.BeginEdit();
                    drParam["KF_PARAM_VALUE"] = voTISSetting.PoxyPort;
                    drParam["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    drParam["KF_UPDATE_DATE"] = DateTime.Now;
                    drParam.EndEdit();

                    objArrayKey[0] = "9";
                    objArrayKey[1] = "ProxyUser";
                    objArrayKey[2] = strUserID;
                    drParam = dtParam.Rows.Find(objArrayKey);
                    drParam.BeginEdit();
                    drParam["KF_PARAM_VALUE"] = voTISSetting.PoxyUser;
                    drParam["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    drParam["KF_UPDATE_DATE"] = DateTime.Now;
                    drParam.EndEdit();

                    objArrayKey[0] = "9";
                    objArrayKey[1] = "ProxyPassword";
                    objArrayKey[2] = strUserID;
                    drParam = dtParam.Rows.Find(objArrayKey);
                    drParam.BeginEdit();
                    drParam["KF_PARAM_VALUE"] = voTISSetting.PoxyPassword;
                    drParam["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    drParam["KF_UPDATE_DATE"] = DateTime.Now;
                    drParam.EndEdit();

                    objArrayKey[0] = "9";
                    objArrayKey[1] = "ServiceId";
                    objArrayKey[2] = strUserID;
                    drParam = dtParam.Rows.Find(objArrayKey);
                    drParam.BeginEdit();
                    drParam["KF_PARAM_VALUE"] = voTISSetting.ServiceID;
                    drParam["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                    drParam["KF_UPDATE_DATE"] = DateTime.Now;
                    drParam.EndEdit();

                    // At Update time the builder derives UPDATE statements from the SELECT and the
                    // key columns, and Update sends one per modified row. By default the builder's
                    // WHERE clause compares the original values, so a row changed in the meantime
                    // raises DBConcurrencyException, which lands in the general catch as -263.
                    // Without a transaction, rows saved before a failing one stay saved.
                    SqlCommandBuilder inst = new SqlCommandBuilder(sqlAdp);
                    sqlAdp.Update(TISWebSetting, "KT_PARAM_SETTINGS");
                }
                else
                {
                    // On a mismatch both password fields on the passed object are cleared, nothing
                    // is written, and 0 is still returned, so the caller must look at the cleared
                    // fields instead of the return value.
                    voTISSetting.Passwd = null;
                    voTISSetting.ReEnterPasswd = null;
                }

                return 0;
                
            }
            catch (SqlException exp)
            {
                Logger.GetInstance().Log("Error :" + exp.Message, "SaveTISWebSetting", "DBSettings");
                // Returns SQL Server's own error number, a positive value, which the caller can
                // separate from this class's negative codes.
                return exp.Number;
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error :" + exp.Message, "SaveTISWebSetting", "DBSettings");
                return -263;
            }
        }
       
        # endregion T
        #region R

        /// <summary>
        /// Same pattern as SaveTISWebSetting for the two reminder settings with parameter code
        /// '11'. It loads the operator's code-11 rows, compares a stored update date with
        /// voReportSetting.dtDateOfChart, edits the SDDownloadReminder and
        /// SDDownloadReminderMonthsDays rows, and saves them through a SqlCommandBuilder. Returns
        /// 0; -262 on a timestamp mismatch or a non-SQL error; otherwise the SQL Server error
        /// number.
        /// </summary>
        public int SaveReportSettingQUARIREX(string strUserID, VOReportSetting voReportSetting)
        {
            try
            {
                DataTable dtParam;
                DataRow drParam;
                SqlConnection oCon = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                string strQry = "SELECT a.KF_PARAM_CODE," +
                                        "a.KF_PARAM_NAME," +
                                        "a.KF_PARAM_VALUE," +
                                        "a.KF_OPER_CODE," +
                                        "a.KF_UPDATE_USER," +
                                        "a.KF_UPDATE_DATE" +
                                " FROM KT_PARAM_SETTINGS a WHERE a.KF_OPER_CODE = @OperCode AND a.KF_PARAM_CODE = '11'";

                
                SqlDataAdapter sqlAdp = new SqlDataAdapter(strQry, oCon);
                sqlAdp.SelectCommand.Parameters.AddWithValue("@OperCode", strUserID ?? string.Empty);
                DataSet reportSetting = new DataSet();
                sqlAdp.Fill(reportSetting, "KT_PARAM_SETTINGS");
                // As above, FillSchema supplies the primary key that Rows.Find relies on.
                sqlAdp.FillSchema(reportSetting, SchemaType.Source, "KT_PARAM_SETTINGS");
                dtParam = new DataTable();
                dtParam = reportSetting.Tables["KT_PARAM_SETTINGS"];
                // The stored date is read from the row at index 1, so at least two code-11 rows
                // must be loaded for the operator; with fewer, the indexer throws and the method
                // returns -262.
                string DBDate = reportSetting.Tables["KT_PARAM_SETTINGS"].Rows[1]["KF_UPDATE_DATE"].ToString();
                DateTime dtDBDate = Convert.ToDateTime(DBDate);
                // Returning here sends nothing to the database, because no row has been edited
                // yet.
                if (voReportSetting.dtDateOfChart.CompareTo(dtDBDate) != 0)//if incoming timestamp and DB timestap are not equal
                {
                    return -262;
                }
                object[] objArrayKey=new object[3];
                objArrayKey[0] = "11";
                objArrayKey[1] = "SDDownloadReminder";
                objArrayKey[2] = strUserID;
                // A missing row makes Find return null, so BeginEdit throws and the method returns
                // -262 without saving either value.
                drParam = dtParam.Rows.Find(objArrayKey);
                drParam.BeginEdit();
                drParam["KF_PARAM_VALUE"] = voReportSetting.ReminderSD;
                drParam["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                drParam["KF_UPDATE_DATE"] = DateTime.Now;
                drParam.EndEdit();

                objArrayKey[0] = "11";
                objArrayKey[1] = "SDDownloadReminderMonthsDays";
                objArrayKey[2] = strUserID;
                drParam = dtParam.Rows.Find(objArrayKey);
                drParam.BeginEdit();
                drParam["KF_PARAM_VALUE"] = voReportSetting.SDDownloadReminderMonthsDays;
                drParam["KF_UPDATE_USER"] = Globals.UserCode.Replace("'", "''");
                drParam["KF_UPDATE_DATE"] = DateTime.Now;
                drParam.EndEdit();
                

                // Update sends UPDATE statements for just the two rows edited above; the other
                // loaded rows are unchanged and are skipped.
                SqlCommandBuilder inst = new SqlCommandBuilder(sqlAdp);
                sqlAdp.Update(reportSetting, "KT_PARAM_SETTINGS");
                return 0;
                
            }
            catch (SqlException exp)
            {
                Logger.GetInstance().Log("Error :" + exp.Message, "SaveReportSettingQUARIREX", "DBSettings");
                return exp.Number;
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error :" + exp.Message, "SaveReportSettingQUARIREX", "DBSettings");
                return -262;
            }
        }
         
        
        #endregion R
    }
}
