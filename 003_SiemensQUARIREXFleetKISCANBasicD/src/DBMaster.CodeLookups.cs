/*
 * Reads driver, licence, card, country, site, vehicle, transport-type and licence-type data from
 * SQL Server. It returns the results as filled DataSets, single codes or single names. Every
 * method takes a connection from the DBConn singleton, builds one SELECT, logs the query text
 * through Logger, and runs it with a SqlDataAdapter or, in one case, ExecuteScalar. Any exception
 * is caught and turned into a method-specific negative number that comes back in place of the
 * value; string methods return that number as text. Methods that take a SqlTransaction attach it
 * to their select command so the read runs inside the caller's open transaction. Some adapters are
 * kept in public fields that each call overwrites.
 */
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;


///*******************************************************************************
/// PROJECT : SmartCARe
/// NAME : DBMaster.cs
/// CREATED ON : FEB 2010
/// DESCRIPTION : DB Master to access data related to Driver 
/// and perform respective actions
///*******************************************************************************/
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
    public partial class DBMaster
    {
        #region DA Object
        /// <summary>
        /// Holds the adapter from whichever of CheckDriverChart or GetDriverList ran last, because
        /// both assign it on every call.
        /// </summary>
        public SqlDataAdapter m_daDriverList;
        /// <summary>
        /// Reassigned by both GetSiteCode overloads and by GetSiteName. After the transactional
        /// GetSiteCode runs, this adapter's select command still references that transaction.
        /// </summary>
        public SqlDataAdapter m_daSite;
        /// <summary>
        /// Only GetCountry assigns this field. GetCountryCode, GetCountryName and
        /// GetCountryShortName declare locals with the same name that hide it, so they leave the
        /// field unchanged.
        /// </summary>
        public SqlDataAdapter m_daCountry;
        /// <summary>
        /// Set by GetLicenseInfo. Its select command carries the driver code written into the SQL
        /// text, so reusing it repeats the last driver's query.
        /// </summary>
        public SqlDataAdapter m_daLicenseInfo;
        /// <summary>
        /// Set by GetCardInfo with the driver code written into its SQL text, the same way as the
        /// licence adapter above.
        /// </summary>
        public SqlDataAdapter m_daCardInfo;

        #endregion DA Object

        #region Variables

        /// <summary>
        /// Instance state written by GetDriverList. It holds the Title column of the most recently
        /// filled KT_DRIVER table and is overwritten on each call.
        /// </summary>
        private DataColumn dCol;
        /// <summary>
        /// Ordinal of the column held in dCol. It is updated only when that column was found, so
        /// otherwise it keeps the value from an earlier call.
        /// </summary>
        private long dColIndex;
        #endregion Variables


        #region Get Data from Database


        #region "Basic"
        //*******************************************************************
        // Name            :    GetLicenseinfo()
        // 
        // Description     :    To get the License details from database
        //
        // Returns         :    0
        //                      -156 for SQL Exception
        //                      -156 for Exception
        //*******************************************************************

        public int GetLicenseInfo(int inDriverCode, ref DataSet indsLicenseInfo)
        {
            // Fills KT_DRIVER_LICENCE in the caller's DataSet with one row per licence of the
            // driver and returns 0, or -156 on any failure. The DataSet must already exist. A null
            // one throws on Clear, and that exception is caught and becomes -156.
            try
            {
                // Licences live in the company database. Only the country table is read across to
                // the admin database, by its fully qualified name.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Clear empties every table in the DataSet but keeps their schemas. Without it,
                // Fill would append to the previous driver's rows: a driver with 2 licences
                // followed by one with 1 would show 3 rows instead of 1. Because this runs before
                // the query, a failed call leaves the DataSet empty rather than stale.
                indsLicenseInfo.Clear();


                // The left outer joins keep a licence row even when its issue state or licence
                // type has no match. In that case IssuingNation becomes an empty string through
                // isnull and LicenseType comes back null. Style 103 in Convert parses
                // day/month/year text into datetime values. The driver code is an int, so only
                // digits enter the SQL text.
                string strSQL = "select b.KF_LIC_TYPE_DESC as LicenseType, a.kf_license_number as LicenseNumber," +
                     "Convert(datetime,a.kf_validity_date,103) as ValidityDate,Convert(datetime,a.kf_expiry_date,103) as ExpiryDate," +
                     "isnull(kf_country_shortname,'') as IssuingNation,Convert(datetime,a.kf_issue_date,103) as IssueDate,a.kf_issue_authority as IssuingAuthority,a.kf_comments as Comments " +
                     "from kt_driver_licence a left outer JOIN TISAdmindb.dbo.KT_Country on a.kf_issue_state = kf_country_code left outer join  kt_licence_type b on a.KF_LIC_TYPE_CODE = b.KF_LIC_TYPE_CODE " +
                     "where a.kf_drv_code = " + inDriverCode;
                // Logged before execution, so the log holds the exact query even when the Fill
                // that follows throws.
                Logger.GetInstance().Log("Query = " + strSQL, "GetLicenseInfo", "DBMaster");

                m_daLicenseInfo = new SqlDataAdapter(strSQL, myConnection);

                // Fill creates KT_DRIVER_LICENCE on first use and names its columns after the
                // query's aliases. That is why LicenseNumber can be looked up by name on the next
                // line.
                m_daLicenseInfo.Fill(indsLicenseInfo, "KT_DRIVER_LICENCE");
                // DataColumn.ToString yields the column name here, so the view sorts ascending on
                // LicenseNumber. Only DefaultView is ordered; Rows keeps the order in which the
                // server returned them.
                indsLicenseInfo.Tables["KT_DRIVER_LICENCE"].DefaultView.Sort = indsLicenseInfo.Tables["KT_DRIVER_LICENCE"].Columns["LicenseNumber"].ToString();
                
                return 0;
            }
            catch (SqlException ex)
            {
                // Database errors and every other exception both map to -156, so the return code
                // cannot tell the caller which kind of failure happened. The log message is the
                // only difference.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetLicenseInfo", "DBMaster");
                return -156;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetLicenseInfo", "DBMaster");
                return -156;
            }


            
        }



        //*******************************************************************
        // Name            :    GetCardinfo()
        // 
        // Description     :    To get the Drivercard details from database
        //
        // Returns         :    0
        //                      -157 for SQL Exception
        //                      -157 for Exception
        //*******************************************************************

        public int GetCardInfo(int inDriverCode, ref DataSet indsCardInfo)
        {
            // Fills KT_DRIVER_CARD with the driver's cards plus a RowID numbering column, and
            // returns 0 or -157. As with licences, the DataSet is cleared first, so a failure
            // leaves it empty.
            try
            {
                // Cards are read from the company database and joined to the admin database's
                // country table by its fully qualified name.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Removes the previous driver's rows so the new fill does not append to them.
                indsCardInfo.Clear();


                // collate database_default makes both sides of the join use the current database's
                // collation. Without it, comparing columns from two databases with different
                // collations raises a conflict error. A card whose issue state has no country
                // match shows the fixed fallback text from isnull. Selecting NULL as RowID only
                // creates the column that the loop below fills.
                string strSQL = "select a.KF_DRIVERCARD_NO, a.KF_START_DATE, a.KF_EXPIRY_DATE, a.KF_EVENTSTYPE_NO, a.KF_FAULTSTYPE_NO, a.KF_ACTIVITY_LENGTH, a.KF_VEHICLERECORD_NO, a.KF_PLACERECORDS_NO, a.KF_ISSUE_DATE, a.KF_ISSUE_STATE, a.KF_ISSUE_AUTHORITY, a.KF_IC_SERIALNUMBER, a.KF_IC_MANUFACTURE, " +
                                "a.KF_VERSION_NO, a.KF_LAST_DOWNLOAD, isnull(b.KF_COUNTRY_SHORTNAME,'WLD') as KF_COUNTRY_NAME,NULL as RowID " +
                                "from KT_DRIVER_CARD a LEFT JOIN TISAdminDB.dbo.KT_COUNTRY b ON a.KF_ISSUE_STATE collate database_default = b.KF_COUNTRY_SHORTCODE collate database_default where KF_DRV_CODE = " + inDriverCode;

                Logger.GetInstance().Log("Query = " + strSQL, "GetCardInfo", "DBMaster");
                m_daCardInfo = new SqlDataAdapter(strSQL, myConnection);

                // Rows arrive in server order. That order is what RowID records before any sorting
                // happens.
                m_daCardInfo.Fill(indsCardInfo, "KT_DRIVER_CARD");

                // Numbers the rows 0 to n-1 in fill order; three cards get 0, 1 and 2. Because the
                // numbering runs before the view sort is set, RowID keeps each card's original
                // fill position after the view is reordered by card number. The assignments leave
                // these rows in the Modified state, since no AcceptChanges follows.
                for (int i = 0; i < indsCardInfo.Tables["KT_DRIVER_CARD"].Rows.Count; i++)
                {
                    indsCardInfo.Tables["KT_DRIVER_CARD"].Rows[i]["RowID"] = i;
                }

                // Sorts the default view ascending by card number. The RowID values assigned above
                // are not changed by this.
                indsCardInfo.Tables["KT_DRIVER_CARD"].DefaultView.Sort = indsCardInfo.Tables["KT_DRIVER_CARD"].Columns["KF_DRIVERCARD_NO"].ToString();
                return 0;
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCardInfo", "DBMaster");
                return -157;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCardInfo", "DBMaster");
                return -157;
            }
        }


        //*******************************************************************
        // Name            :    GetCountry()
        // 
        // Description     :    To get the Country details from database
        //
        // Returns         :    0
        //                      -158 for SQL Exception
        //                      -158 for Exception
        //*******************************************************************
        
        public int GetCountry(ref DataSet indsCountry)
        {
            // Fills KT_COUNTRY with every country short name under the alias kf_country_name,
            // already ordered by the SQL, and returns 0 or -158. It is the only method that stores
            // its adapter in the m_daCountry field.
            try
            {
                // Countries come from the admin database, unlike driver and site data, which come
                // from the company database.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                // Clearing first keeps repeated calls from doubling the country list in a DataSet
                // that is reused.
                indsCountry.Clear();

                string strSQL = "select KF_COUNTRY_SHORTNAME AS kf_country_name from kt_country order by KF_COUNTRY_SHORTNAME";
                Logger.GetInstance().Log("Query = " + strSQL, "GetCountry", "DBMaster");

                m_daCountry = new SqlDataAdapter(strSQL, myConnection);

                // The ORDER BY in the query is the only ordering here; no DefaultView sort is set.
                m_daCountry.Fill(indsCountry, "KT_COUNTRY");
                return 0;
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCountry", "DBMaster");
                return -158;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCountry", "DBMaster");
                return -158;
            }
        }



        //*******************************************************************
        // Name            :    GetSiteCode()
        // 
        // Description     :    To get the Site code from Database
        //
        // Returns         :    Site code
        //                      -159 for SQL Exception
        //                      -159 for Exception
        //*******************************************************************     

        public int GetSiteCode(string inSiteName)
        {
            // Runs before the try, so a null name throws here and reaches the caller instead of
            // becoming -159. Doubling single quotes keeps a name such as St Mary's inside the
            // quoted literal below, where it becomes St Mary''s.
            string strSite = inSiteName.Replace("'", "''");
            try
            {
                // Sites live in the company database. This overload passes no transaction, so it
                // does not enlist in one.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet dtSet = new DataSet();

                // Both sides are trimmed and upper-cased, so " depot a " matches "Depot A". The N
                // prefix keeps a name with non-ASCII characters as Unicode text in the comparison.
                string strSQL = "Select KF_SITE_CODE from KT_SITES where Upper(LTrim(RTrim(KF_SITE_NAME))) = Upper(LTrim(RTrim(N'" + strSite + "')))";
                Logger.GetInstance().Log("Query = " + strSQL, "GetSiteCode", "DBMaster");
                m_daSite = new SqlDataAdapter(strSQL, myConnection);

                m_daSite.Fill(dtSet, "KT_SITES");
                // Takes the first column of the first row. With no match, Rows[0] throws; with a
                // null code, ToString gives an empty string that Convert.ToInt32 rejects. Both
                // cases are caught and return -159, the same value as a database error.
                return Convert.ToInt32(dtSet.Tables[0].Rows[0].ItemArray[0].ToString());
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetSiteCode", "DBMaster");
                return -159;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetSiteCode", "DBMaster");
                return -159;
            }
        }




        //*******************************************************************
        // Name            :    GetTransportCode()
        // 
        // Description     :    To get the Transport code from Database
        //
        // Returns         :    Transport code
        //                      -460 for SQL Exception
        //                      -460 for Exception
        //*******************************************************************

        public int GetTransportCode(string inTransportType, ref SqlTransaction m_trans)
        {
            // Looks up a transport type's code by its description inside the caller's transaction.
            // Returns the code, or -460 when nothing matches or anything fails.
            try
            {
                // The connection must be the one the passed transaction belongs to, or the read
                // throws and yields -460.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet dtSet = new DataSet();


                // The description is passed as a parameter, not spliced into the SQL. The same
                // trim and upper-case on both sides give a match that ignores case and padding.
                string strSQL = "Select KF_TRANS_TYPE_CODE from KT_TRANSPORT_TYPE where Upper(LTrim(RTrim(KF_TRANS_TYPE_DESC))) = Upper(LTrim(RTrim(@TransportType)))";
                Logger.GetInstance().Log("Query = " + strSQL, "GetTransportCode", "DBMaster");
                SqlDataAdapter m_daTransport = new SqlDataAdapter(strSQL, myConnection);
                // A null type becomes an empty string, which matches only descriptions that are
                // blank after trimming.
                m_daTransport.SelectCommand.Parameters.AddWithValue("@TransportType", inTransportType ?? string.Empty);
                // When the shared connection has an open local transaction, SqlCommand refuses to
                // run a command that is not enlisted in it. Setting Transaction lets this read run
                // and also lets it see rows the transaction has not yet committed.
                m_daTransport.SelectCommand.Transaction = m_trans;


                m_daTransport.Fill(dtSet, "KT_TRANSPORT_TYPE");
                // First row only. An empty result throws on Rows[0] and is returned as -460.
                return Convert.ToInt32(dtSet.Tables[0].Rows[0].ItemArray[0].ToString());
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetTransportCode", "DBMaster");
                return -460;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetTransportCode", "DBMaster");
                return -460;
            }
        }
        #endregion "Basic"

        //*******************************************************************
        // Name            :    GetVehDrvCountryCode()
        // 
        // Description     :    To get the QUARIREX Country Code from Database
        //
        // Returns         :    country code
        //                      -463 for Exception
        //*******************************************************************
        
        public string GetVehDrvCountryCode(string inCountryShortCode)
        {
            // Returns the country code for a short code as a string, an empty string when nothing
            // matches, or "-463" on failure.
            try
            {
                // Reads from the admin database, where the country table lives.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");

                // Matches on the short code, ignoring case and surrounding spaces, through a
                // parameter.
                string strSQL = "Select KF_COUNTRY_CODE from KT_COUNTRY where Upper(LTrim(RTrim(KF_COUNTRY_SHORTCODE))) = Upper(LTrim(RTrim(@CountryShortCode)))";
                Logger.GetInstance().Log("Query = " + strSQL, "GetVehDrvCountryCode", "DBMaster");
                // Unlike Fill, ExecuteScalar does not open a closed connection itself. This call
                // therefore depends on GetConnection returning an open connection; if it is
                // closed, the exception is returned as "-463".
                SqlCommand cmd = new SqlCommand(strSQL, myConnection);
                cmd.Parameters.AddWithValue("@CountryShortCode", inCountryShortCode ?? string.Empty);

                // ExecuteScalar returns the first column of the first row, or null when there are
                // no rows. Convert.ToString turns both null and DBNull into an empty string, so a
                // missing country gives "" rather than an error code.
                return Convert.ToString(cmd.ExecuteScalar());
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetVehDrvCountryCode", "DBMaster");
                // The error code comes back as the text "-463", so callers must compare strings to
                // detect it.
                return Convert.ToString(-463);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetVehDrvCountryCode", "DBMaster");
                return Convert.ToString(-463);
            }
        }



        //*******************************************************************
        // Name            :    GetCountryCode()
        // 
        // Description     :    To get the Driver-Vehicle Country Details from Database
        //
        // Returns         :    0
        //                      -463 for SQL Exception
        //                      -463 for Exception
        //*******************************************************************
        
        public int GetCountryCode(ref string inCountryName)
        {
            // Uses the ref string both ways. It goes in as a country short name and, on success,
            // is overwritten with that country's code before 0 is returned. On failure, including
            // no match, the string is left unchanged and -463 is returned; this code is shared
            // with GetVehDrvCountryCode.
            try
            {
                // Country data comes from the admin database.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                DataSet dtSet = new DataSet();

                string strSQL = "Select KF_COUNTRY_CODE from KT_COUNTRY where Upper(LTrim(RTrim(KF_COUNTRY_SHORTNAME))) = Upper(LTrim(RTrim(@CountryName)))";
                Logger.GetInstance().Log("Query = " + strSQL, "GetCountryCode", "DBMaster");
                // This local hides the m_daCountry field of the same name, so the field keeps
                // whatever GetCountry last stored.
                SqlDataAdapter m_daCountry = new SqlDataAdapter(strSQL, myConnection);
                // A null name is sent as an empty string. That matches only blank short names, so
                // it normally ends in -463.
                m_daCountry.SelectCommand.Parameters.AddWithValue("@CountryName", inCountryName ?? string.Empty);


                m_daCountry.Fill(dtSet, "KT_COUNTRY");
                // The ref argument is replaced only after a row is found. If Rows[0] throws, the
                // caller's original name is left in place.
                inCountryName = dtSet.Tables[0].Rows[0].ItemArray[0].ToString();
                return 0;
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCountryCode", "DBMaster");
                return -463;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCountryCode", "DBMaster");
                return -463;
            }
        }


        //*******************************************************************
        // Name            :    GetCountryName()
        // 
        // Description     :    To get the Driver-Vehicle Country Name from Database
        //
        // Returns         :    Country name
        //                      -464 for SQL Exception
        //                      -464 for Exception
        //*******************************************************************
        
        public string GetCountryName(string inCountryCode)
        {
            // Returns the short name for a country code, or "-464" when nothing matches or the
            // query fails.
            try
            {
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
                DataSet dtSet = new DataSet();

                // The short name is aliased as KF_COUNTRY_NAME, so the column name matches the one
                // GetCardInfo produces.
                string strSQL = "Select KF_COUNTRY_SHORTNAME AS KF_COUNTRY_NAME from KT_COUNTRY where KF_COUNTRY_CODE = @CountryCode";
                Logger.GetInstance().Log("Query = " + strSQL, "GetCountryName", "DBMaster");

                // A local adapter that hides the m_daCountry field.
                SqlDataAdapter m_daCountry = new SqlDataAdapter(strSQL, myConnection);
                // The code goes in as a string parameter; a null code is sent as an empty string.
                m_daCountry.SelectCommand.Parameters.AddWithValue("@CountryCode", inCountryCode ?? string.Empty);


                m_daCountry.Fill(dtSet, "KT_COUNTRY");
                // No match makes Rows[0] throw, and that is reported as "-464". A null name comes
                // back as an empty string through ToString.
                return dtSet.Tables[0].Rows[0].ItemArray[0].ToString();
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCountryName", "DBMaster");
                return Convert.ToString(-464);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCountryName", "DBMaster");
                return Convert.ToString(-464);
            }
        }


        //*******************************************************************
        // Name            :    GetCountryShortName()
        // 
        // Description     :    To get the Country short codes and short names from Database
        //
        // Returns         :    DataSet with the countries, empty on Exception
        //*******************************************************************

        public DataSet GetCountryShortName()
        {
            // Created before the try so both catch blocks can return it. A failed call therefore
            // still returns a DataSet, never null.
            DataSet dtSet = new DataSet();

            try
            {
                // Reads short codes and short names for all countries, unsorted, from the admin
                // database.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("AdminDBSQL", "SQLFlag");
              
                string strSQL = "Select KF_COUNTRY_SHORTCODE,KF_COUNTRY_SHORTNAME from KT_COUNTRY";
                // The method name written to the log here is "GetCountryName", while the catch
                // blocks below log "GetCountryShortName".
                Logger.GetInstance().Log("Query = " + strSQL, "GetCountryName", "DBMaster");
                SqlCommand cmd = new SqlCommand(strSQL, myConnection);

                // A local adapter that hides the m_daCountry field.
                SqlDataAdapter m_daCountry = new SqlDataAdapter(strSQL, myConnection);
                // On success the DataSet holds one KT_COUNTRY table with a row for every country.
                m_daCountry.Fill(dtSet, "KT_COUNTRY");
                return dtSet;
            }
            catch (SqlException ex)
            {
                // Errors return the DataSet created before the query, so callers cannot tell a
                // failure from the return value alone.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCountryShortName", "DBMaster");
                return dtSet;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetCountryShortName", "DBMaster");
                return dtSet;
            }
        }



        //*******************************************************************
        // Name            :    GetLicenseTypeCode()
        // 
        // Description     :    To get the license type code from Database
        //
        // Returns         :    License type code, null if not found
        //                      -465 for SQL Exception
        //                      -465 for Exception
        //*******************************************************************
        
        public string GetLicenseTypeCode(string inLicenseTypeName, ref SqlTransaction m_trans)
        {
            // Returns the licence-type code matching a description, inside the caller's
            // transaction. There are three outcomes: the code, null when no row matches, or "-465"
            // on failure. Unlike most lookups here, "not found" is not reported as an error code.
            try
            {
                // This connection must belong to the transaction passed in.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet dtSet = new DataSet();
                // The description is passed as a parameter and compared ignoring case and
                // surrounding spaces.
                string strSQL = "Select KF_LIC_TYPE_CODE from KT_LICENCE_TYPE where Upper(LTrim(RTrim(KF_LIC_TYPE_DESC))) = Upper(LTrim(RTrim(@LicenseTypeName)))";
                Logger.GetInstance().Log("Query = " + strSQL, "GetLicenseTypeCode", "DBMaster");
                SqlDataAdapter m_daLicType = new SqlDataAdapter(strSQL, myConnection);
                m_daLicType.SelectCommand.Parameters.AddWithValue("@LicenseTypeName", inLicenseTypeName ?? string.Empty);
                // Enlisting the command lets it run while the shared connection has a pending
                // transaction, and lets it see uncommitted licence types.
                m_daLicType.SelectCommand.Transaction = m_trans;


                // Fill always creates the table, even with zero rows, so the check below can
                // safely read Tables[0].
                m_daLicType.Fill(dtSet, "KT_LICENCE_TYPE");

                //Check if KF_LIC_TYPE_CODE is available in kt_licence_type table
                //If Available return KF_LIC_TYPE_CODE if not return null.
                string ReturnString = null;

                // Testing Rows.Count keeps an empty result from throwing. Without this check a
                // missing type would surface as "-465" instead of null.
                if (dtSet.Tables[0].Rows.Count != 0)
                    ReturnString = dtSet.Tables[0].Rows[0].ItemArray[0].ToString();
                return ReturnString;
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetLicenseTypeCode", "DBMaster");
                return Convert.ToString(-465);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetLicenseTypeCode", "DBMaster");
                return Convert.ToString(-465);
            }
        }



        //*******************************************************************
        // Name            :    GetLicenseTypeName()
        // 
        // Description     :    To get the license type name from Database
        //
        // Returns         :    License type name
        //                      -466 for SQL Exception
        //                      -466 for Exception
        //*******************************************************************

        public string GetLicenseTypeName(int inLicenseTypeCode, ref SqlTransaction m_trans)
        {
            // Returns the description for a licence-type code inside the caller's transaction, or
            // "-466" when nothing matches or the read fails.
            try
            {
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet dtSet = new DataSet();
                // The code is an int, so only digits are appended to the SQL.
                string strSQL = "Select KF_LIC_TYPE_DESC from KT_LICENCE_TYPE where KF_LIC_TYPE_CODE = " + inLicenseTypeCode;
                Logger.GetInstance().Log("Query = " + strSQL, "GetLicenseTypeName", "DBMaster");
                SqlDataAdapter m_daLicType = new SqlDataAdapter(strSQL, myConnection);
                // Needed so the read can run while the connection has a pending transaction.
                m_daLicType.SelectCommand.Transaction = m_trans;


                m_daLicType.Fill(dtSet, "KT_LICENCE_TYPE");
                // An empty result throws on Rows[0] and is returned as "-466".
                return dtSet.Tables[0].Rows[0].ItemArray[0].ToString();
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetLicenseTypeName", "DBMaster");
                return Convert.ToString(-466);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetLicenseTypeName", "DBMaster");
                return Convert.ToString(-466);
            }
        }


        //*******************************************************************
        // Name            :    GetVehicleCode()
        // 
        // Description     :    To get the QUARIREX Vehicle code from Database
        //
        // Returns         :    Vehicle code
        //                      -459 for SQL Exception
        //                      -459 for Exception
        //*******************************************************************
        
        public int GetVehicleCode(string inRegNo, ref SqlTransaction m_trans)
        {
            // Returns the vehicle code for a registration number inside the caller's transaction,
            // or -459 when no vehicle matches or anything fails.
            try
            {
                // The connection must match the transaction passed in.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet dtSet = new DataSet();

                // Get the KF_VEH_CODE from KT_VEHICLE table from database
                string strSQL = "Select KF_VEH_CODE from KT_VEHICLE where Upper(LTrim(RTrim(KF_VEH_REG_NO))) = Upper(LTrim(RTrim(@RegNo)))";

                // Logs the parameterised text, so the registration value itself does not appear in
                // the log.
                Logger.GetInstance().Log("Query = " + strSQL, "GetVehicleCode", "DBMaster");
                SqlDataAdapter m_daVehicleList = new SqlDataAdapter(strSQL, myConnection);
                // A null registration is sent as an empty string, which matches only blank
                // registrations. The comparison ignores case and surrounding spaces, so " ab12 "
                // matches "AB12".
                m_daVehicleList.SelectCommand.Parameters.AddWithValue("@RegNo", inRegNo ?? string.Empty);
                // Without this, the adapter's command would throw while the connection has an open
                // transaction.
                m_daVehicleList.SelectCommand.Transaction = m_trans;


                // With duplicate registrations, only the first returned row is used below.
                m_daVehicleList.Fill(dtSet, "KT_VEHICLE");

                // Return the first select KF_VEH_CODE
                return Convert.ToInt32(dtSet.Tables[0].Rows[0].ItemArray[0].ToString());
            }
            catch (SqlException ex)
            {
                // Any database failure maps to -459, the same value as "not found".
                Logger.GetInstance().Log("Error : " + ex.Message, "GetVehicleCode", "DBMaster");
                return -459;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetVehicleCode", "DBMaster");
                return -459;
            }

        }


        //*******************************************************************
        // Name            :    GetVehicleRegNo()
        // 
        // Description     :    To get the vehicle reg. number from Database
        //
        // Returns         :    Vehicle reg. number
        //                      -461 for SQL Exception
        //                      -461 for Exception
        //*******************************************************************

        public string GetVehicleRegNo(int inVehicleCode)
        {
            // Returns the registration number for a vehicle code, or "-461" when no vehicle
            // matches or the read fails. It does not enlist in any transaction.
            try
            {
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet dtSet = new DataSet();
                // An int parameter, so only digits enter the SQL text.
                string strSQL = "Select KF_VEH_REG_NO from KT_VEHICLE where KF_VEH_CODE = " + inVehicleCode;
                Logger.GetInstance().Log("Query = " + strSQL, "GetVehicleRegNo", "DBMaster");
                SqlDataAdapter m_daMaster = new SqlDataAdapter(strSQL, myConnection);


                m_daMaster.Fill(dtSet, "KT_VEHICLE");
                // A null registration comes back as an empty string; a missing row throws and
                // becomes "-461".
                return dtSet.Tables[0].Rows[0].ItemArray[0].ToString();
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetVehicleRegNo", "DBMaster");
                return Convert.ToString(-461);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetVehicleRegNo", "DBMaster");
                return Convert.ToString(-461);
            }
        }



        //*******************************************************************
        // Name            :    GetTransportTypeName()
        // 
        // Description     :    To get the Transport type name from Database
        //
        // Returns         :    Transport type name
        //                      -462 for SQL Exception
        //                      -462 for Exception
        //*******************************************************************
        
        public string GetTransportTypeName(int inTransportCode)
        {
            // Returns the description for a transport-type code, or "-462" when nothing matches or
            // the read fails. This is the reverse of GetTransportCode, but it runs outside any
            // transaction.
            try
            {
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet dtSet = new DataSet();
                // Only digits are appended because the code is an int.
                string strSQL = "Select KF_TRANS_TYPE_DESC from KT_TRANSPORT_TYPE where KF_TRANS_TYPE_CODE = " + inTransportCode;
                Logger.GetInstance().Log("Query = " + strSQL, "GetTransportTypeName", "DBMaster");
                SqlDataAdapter m_daTransport = new SqlDataAdapter(strSQL, myConnection);


                m_daTransport.Fill(dtSet, "KT_TRANSPORT_TYPE");
                // A missing row throws on Rows[0] and becomes "-462".
                return dtSet.Tables[0].Rows[0].ItemArray[0].ToString();
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetTransportTypeName", "DBMaster");
                return Convert.ToString(-462);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetTransportTypeName", "DBMaster");
                return Convert.ToString(-462);
            }
        }


        //*******************************************************************
        // Name            :    GetSiteCode()
        // 
        // Description     :    To get the site code from Database
        //
        // Returns         :    Site code
        //                      -159 for SQL Exception
        //                      -159 for Exception
        //*******************************************************************

        public int GetSiteCode(string inSiteName, ref SqlTransaction m_trans)
        {
            // Same as the overload above, but the read runs inside the caller's transaction. A
            // null name throws here, before the try, and reaches the caller. Doubling quotes keeps
            // names with apostrophes inside the literal.
            string strSite = inSiteName.Replace("'", "''");
            try
            {
                // This must be the connection that owns m_trans.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet dtSet = new DataSet();

                // Trim and upper-case on both sides give a match that ignores case and padding.
                // The N prefix keeps Unicode names intact.
                string strSQL = "Select KF_SITE_CODE from KT_SITES where Upper(LTrim(RTrim(KF_SITE_NAME))) = Upper(LTrim(RTrim(N'" + strSite + "')))";
                Logger.GetInstance().Log("Query = " + strSQL, "GetSiteCode", "DBMaster");
                // Stores this adapter in the shared m_daSite field, replacing any earlier one.
                m_daSite = new SqlDataAdapter(strSQL, myConnection);
                // Lets the read run while the connection has a pending local transaction, and see
                // sites it has inserted but not yet committed.
                m_daSite.SelectCommand.Transaction = m_trans;


                m_daSite.Fill(dtSet, "KT_SITES");
                // First row only. No match or a null code is caught and returned as -159, the same
                // code the other overload uses.
                return Convert.ToInt32(dtSet.Tables[0].Rows[0].ItemArray[0].ToString());
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetSiteCode", "DBMaster");
                return -159;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetSiteCode", "DBMaster");
                return -159;
            }
        }


        //*******************************************************************
        // Name            :    GetSiteName()
        // 
        // Description     :    To get the site name from the database
        //
        // Returns         :    Site name
        //                      -160 for SQL Exception
        //                      -160 for Exception
        //*******************************************************************

        public string GetSiteName(int inSiteCode)
        {
            // Returns the name for a site code, or "-160" when nothing matches or the read fails.
            try
            {
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                DataSet dtSet = new DataSet();
                // An int code, so the appended text is digits only.
                string strSQL = "Select KF_SITE_NAME from KT_SITES where KF_SITE_CODE = " + inSiteCode;
                Logger.GetInstance().Log("Query = " + strSQL, "GetSiteName", "DBMaster");
                // Replaces the shared m_daSite adapter.
                m_daSite = new SqlDataAdapter(strSQL, myConnection);


                m_daSite.Fill(dtSet, "KT_SITES");
                // A missing row throws and becomes "-160"; a null name comes back as an empty
                // string.
                return dtSet.Tables[0].Rows[0].ItemArray[0].ToString();
            }
            catch (SqlException ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetSiteName", "DBMaster");
                return Convert.ToString(-160);
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetSiteName", "DBMaster");
                return Convert.ToString(-160);
            }
        }

        //*******************************************************************
        // Name            :    CheckDriverChart()
        // 
        // Description     :    To get the drivers chart list from the database
        //
        // Returns         :    0
        //                      -161 for SQL Exception
        //                      -161 for Exception
        //*******************************************************************

        public int CheckDriverChart(string DriverCode, ref DataSet dSetDrvList)
        {
            // Fills KT_DRIVER_CHART with the chart code and start and finish dates of every chart
            // linked to a driver, and returns 0 or -161. The table name in the DataSet differs
            // from the table queried, so callers must read it by KT_DRIVER_CHART.
            try
            {
                // Chart links are read from the company database.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Clearing first keeps repeated checks from appending rows for several drivers
                // into one table.
                dSetDrvList.Clear();

                // The code arrives as text and is converted to an int before it is concatenated. A
                // value such as "12a" throws a FormatException, which is caught and returned as
                // -161.
                string strSQL = "SELECT KF_CHART_CODE,KF_CHART_ST_DT, KF_CHART_FN_DT from KT_CHART_DRIVER_VEHICLE where " +
                                " KF_DRV_CODE = " + Convert.ToInt32(DriverCode);

                Logger.GetInstance().Log("Query = " + strSQL, "CheckDriverChart", "DBMaster");
                m_daDriverList = new SqlDataAdapter(strSQL, myConnection);

                // An empty result leaves a table with zero rows, so a driver without charts can be
                // detected by Rows.Count.
                m_daDriverList.Fill(dSetDrvList, "KT_DRIVER_CHART");
                // Marks every filled row as Unchanged, so a later update through the shared
                // adapter would treat none of them as edits.
                dSetDrvList.AcceptChanges();
                dSetDrvList.AcceptChanges();
                return 0;
            }

            catch (SqlException ex)
            {
                // The same -161 is returned by GetDriverList, so this code alone does not say
                // which method failed.
                Logger.GetInstance().Log("Error : " + ex.Message, "CheckDriverChart", "DBMaster");
                return -161;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "CheckDriverChart", "DBMaster");
                return -161;
            }
        }


        //*******************************************************************
        // Name            :    GetDriverList()
        // 
        // Description     :    To get the drivers list from the database
        //
        // Returns         :    0
        //                      -161 for SQL Exception
        //                      -161 for Exception
        //*******************************************************************

        public int GetDriverList(string m_SiteID, ref DataSet dSetDrvList)
        {
            // Fills KT_DRIVER with every driver at one site, including localised titles, converted
            // dates, each driver's card count and the number of flagged cards. It returns 0 or
            // -161. Row order comes from the DriverReferenceName setting, which is matched exactly
            // against two known strings.
            try
            {
                // Drivers are read from the company database.
                SqlConnection myConnection = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                // Clears the previous site's rows so the fill does not append to them.
                dSetDrvList.Clear();
                // Each title is looked up for the current culture, so the CASE below can show
                // stored titles in the user's language.
                string strMR = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Title.Mr.", Globals.GetInstance().Culture);
                string strMRS = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Title.Mrs.", Globals.GetInstance().Culture);
                string strMS = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Title.Ms.", Globals.GetInstance().Culture);
                string strMISS = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Title.Miss", Globals.GetInstance().Culture);
                // The CASE matches the stored title text exactly and returns the localised title
                // passed as a parameter; any other value becomes an empty string. The first
                // subquery counts the driver's cards. The second sums the flag cast to int, so a
                // driver with two flagged cards out of three gets 2. ISNULL gives 0 when the
                // driver has no cards and SUM returns null. Style 103 parses day/month/year text.
                string strSQL = "SELECT (case a.KF_TTL when 'Mr.' then @TitleMr when 'Mrs.' then @TitleMrs when 'Ms.'"
                    + " then @TitleMs when 'Miss' then @TitleMiss else '' end ) as Title,a.KF_SUR_NM as Surname,a.KF_FOR_NM as Forename,a.KF_DRV_ID_NO as Reference,Convert(datetime,a.KF_HIRING_DT,103) as StartDate," +
                                "Convert(datetime,a.KF_LEAVING_DT,103) as FinishDate,a.KF_MAIDEN_NM,a.KF_SITE_CODE,a.KF_VEH_CODE,a.KF_TRANSPORT_TYPE,a.KF_TXT,a.KF_ADDRESS_LINE1,a.KF_address_line2,a.kf_street,a.kf_post_code,a.kf_city,a.kf_email_id,a.kf_phone_no,a.kf_National_Ins_No,a.kf_nationality,Convert(datetime,a.kf_dob,103) as kf_dob,a.kf_mar_status,a.kf_birthplace,a.kf_no_children,a.kf_native_country" +
                                 ",a.kf_drv_code, Convert(datetime,a.kf_site_valid_from,103) as kf_site_valid_from" +
                                 ", ISNULL((select count(b.KF_DRIVER_CARDID) from KT_DRIVER_CARD b where b.KF_DRV_CODE = a.KF_DRV_CODE), 0) as KF_DRIVERCARD_COUNT" +
                                 ", a.KF_PREFERRED_LANG,a.KF_DOWNLOADMASSMEMORY, a.KF_NIGHTWORKER, a.KF_IDCardPassport" +
                                 ", ISNULL((select SUM(CAST(b.KF_IS_RUSSIAN_CARD AS INT)) from KT_DRIVER_CARD b where b.KF_DRV_CODE = a.KF_DRV_CODE),0)KF_IS_RUSSIAN_CARD" +
                            " from KT_DRIVER a where a.KF_SITE_CODE = @SiteID";

                // Select Order by Query
                string strOrderType = Globals.GetInstance().Settings["DriverReferenceName"].ToString();

                // Exact, case-sensitive comparison: reference first, then surname and forename. A
                // setting with any other text adds no ORDER BY and sets no view sort below, so
                // rows stay in server order.
                if (strOrderType.Equals("Driver Code,Surname forename Order by reference"))
                {
                    strSQL += " order by a.kf_drv_id_no,a.KF_SUR_NM,a.KF_FOR_NM asc";
                }
                else if (strOrderType.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    // Surname, then forename, then reference. Only this exact text, including the
                    // double space, selects this branch.
                    strSQL += " order by a.KF_SUR_NM,a.KF_FOR_NM,a.kf_drv_id_no asc";
                }

                // Logs the SQL with parameter names, not the localised titles or the site ID.
                Logger.GetInstance().Log("Query = " + strSQL, "GetDriverList", "DBMaster");
                m_daDriverList = new SqlDataAdapter(strSQL, myConnection);
                // A missing resource value becomes an empty string rather than null, because
                // AddWithValue with null would leave the parameter without a value.
                m_daDriverList.SelectCommand.Parameters.AddWithValue("@TitleMr", strMR ?? string.Empty);
                m_daDriverList.SelectCommand.Parameters.AddWithValue("@TitleMrs", strMRS ?? string.Empty);
                m_daDriverList.SelectCommand.Parameters.AddWithValue("@TitleMs", strMS ?? string.Empty);
                m_daDriverList.SelectCommand.Parameters.AddWithValue("@TitleMiss", strMISS ?? string.Empty);
                // The site ID is passed as the string received. A null here is not replaced,
                // unlike the title values.
                m_daDriverList.SelectCommand.Parameters.AddWithValue("@SiteID", m_SiteID);


                m_daDriverList.Fill(dSetDrvList, "KT_DRIVER");
                // Clears the column's read-only flag so callers can write to Title in the filled
                // table.
                dSetDrvList.Tables["KT_DRIVER"].Columns["Title"].ReadOnly = false;
                // Keeps the Title column and its ordinal in instance fields for later use by this
                // object.
                dCol = dSetDrvList.Tables["KT_DRIVER"].Columns["Title"];
                if (dCol != null)
                {                    
                    dColIndex = dCol.Ordinal;
                    // Marks the filled rows Unchanged. This runs only when the Title column is
                    // present.
                    dSetDrvList.AcceptChanges();
                    dSetDrvList.AcceptChanges();
                }

                // Repeats the setting check so the view sort follows the same choice as the ORDER
                // BY added above.
                if (strOrderType.Equals("Driver Code,Surname forename Order by reference"))
                {
                    // Sorts the view on Reference alone, matching the first key of the ORDER BY.
                    dSetDrvList.Tables["KT_DRIVER"].DefaultView.Sort = dSetDrvList.Tables["KT_DRIVER"].Columns["Reference"].ToString();
                }
                else if (strOrderType.Equals("Name,Driver Code  Order By Surname, Forname"))
                {
                    // Sorts the view on Surname alone. Forename ties keep the order they had
                    // within the view.
                    dSetDrvList.Tables["KT_DRIVER"].DefaultView.Sort = dSetDrvList.Tables["KT_DRIVER"].Columns["Surname"].ToString();
                }
                return 0;
            }
            catch (SqlException ex)
            {
                // Failures here share -161 with CheckDriverChart.
                Logger.GetInstance().Log("Error : " + ex.Message, "GetDriverList", "DBMaster");
                return -161;
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Log("Error : " + ex.Message, "GetDriverList", "DBMaster");
                return -161;
            }
        }
        #endregion Get Data from Database
    }
}
