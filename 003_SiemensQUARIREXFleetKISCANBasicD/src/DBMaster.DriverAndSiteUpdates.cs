/*
 * Updates driver, site and driver-group records in SQL Server, each in one transaction on the
 * connection returned by DBConn, and reports the outcome as integer codes instead of throwing.
 * Each method first reads the record's stored timestamp and compares it with the one held in
 * Globals. A mismatch returns -201, and UpdateDriver and UpdateSite also return -200 when no
 * stored row comes back. These checks run before any transaction is opened. The UPDATE text is
 * built piece by piece, with values bound as parameters. Driver updates can chain into site-change
 * and license helpers that share the same transaction. The query and command fields written here
 * are instance fields that every call overwrites.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using System.Data.SqlClient;
using System.Data;

using System.ComponentModel;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	public partial class DBMaster
	{
		//UpdateDriver method updates the 
		//driver details in kt_driver table
		public int UpdateDriver(ref VODriver inVODriver,string strAuthority,string strState)
		{
            // Only the branch where the assigned site did not change sets Period; the site-changed
            // branch passes LicenseType to UpdateLicense unchanged.
            string Period = "";
            SqlTransaction SqlTrans = null;
            DataSet ChKTimestampDS = new DataSet();
            List<SqlParameter> Params = new List<SqlParameter>();
            try
            {
                // GetDriverTimeStamp fills the data set, and only the first column of the first
                // row is used as the stored modification time.
                GetDriverTimeStamp(inVODriver.DriverCode, ref ChKTimestampDS);
                if (ChKTimestampDS.Tables[0].Rows.Count > 0)
                {
                    // Both values are parsed to DateTime before comparing, so two differently
                    // formatted strings for the same instant still match. Any real difference
                    // means the row changed after it was loaded, and the method returns -201
                    // without writing.
                    if (Convert.ToDateTime(ChKTimestampDS.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp)) != 0)
                    {
                        return -201;
                    }
                }
                else
                    return -200;


                // The transaction starts only after both checks pass, so the early returns above
                // have nothing to roll back.
                SqlConnection con = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
                SqlTrans = con.BeginTransaction();

                // An empty DriverID is written as SQL NULL, not as an empty string. A null
                // DriverID is not equal to "", so it takes the else branch, where
                // AddQueryParameter binds it as "".
                if (inVODriver.DriverID == "")
                {
                    m_UpdateQuery = "update kt_driver set kf_drv_id_no = NULL";
                }
                else
                {
                    m_UpdateQuery = "update kt_driver set kf_drv_id_no = @DriverID";
                    AddQueryParameter(Params, "@DriverID", inVODriver.DriverID);
                }

                // This fragment ends with "kf_veh_code = ", so the vehicle branch below must add
                // either NULL or the parameter, and both add a trailing comma.
                m_UpdateQuery = m_UpdateQuery + ", kf_ttl = @Title" +
                    ",kf_for_nm = @Forename" +
					",kf_sur_nm = @Surname" +
					",kf_maiden_nm = @MaidenName" +
                    ",kf_site_code = @AssignedSite,kf_veh_code = ";
                AddQueryParameter(Params, "@Title", inVODriver.Title);
                AddQueryParameter(Params, "@Forename", inVODriver.Forename);
                AddQueryParameter(Params, "@Surname", inVODriver.Surname);
                AddQueryParameter(Params, "@MaidenName", inVODriver.MaidenName);
                AddQueryParameter(Params, "@AssignedSite", inVODriver.AssignedSite);

                if (inVODriver.AssignedVehicle == "")
                {
                    m_UpdateQuery = m_UpdateQuery + "NULL,";
                }
                else
                {
                    m_UpdateQuery = m_UpdateQuery + "@AssignedVehicle,";
                    AddQueryParameter(Params, "@AssignedVehicle", inVODriver.AssignedVehicle);
                }

                // Hiring and leaving dates are sent as dd/MM/yyyy text and converted with SQL
                // style 103, which reads day first. Day 5 of month 3 goes out as 05/03 and the
                // year, and is read back as the fifth of March.
                if (inVODriver.HiringDate == "")
                {
                    m_UpdateQuery = m_UpdateQuery + "kf_hiring_dt = null,";
                }
                else
                {
                    m_UpdateQuery = m_UpdateQuery + "kf_hiring_dt = Convert(datetime,@HiringDate,103),";
                    AddQueryParameter(Params, "@HiringDate", CommonFunctions.StringToDate(inVODriver.HiringDate).ToString("dd/MM/yyyy"));

                }

                // The leaving date has three cases. Empty with a hiring date writes a fixed
                // literal date, empty with no hiring date writes NULL, and any given leaving date
                // is bound as a parameter, even when the hiring date is empty.
                if (inVODriver.LeavingDate == "" && inVODriver.HiringDate != "")
                {
                    m_UpdateQuery = m_UpdateQuery + "kf_leaving_dt = Convert(datetime,'31/12/2078',103),";

                }
                else if (inVODriver.LeavingDate == "" && inVODriver.HiringDate == "")
                {
                    m_UpdateQuery = m_UpdateQuery + "kf_leaving_dt = null,";

                }
                else
                {
                    m_UpdateQuery = m_UpdateQuery + "kf_leaving_dt = Convert(datetime,@LeavingDate,103),";
                    AddQueryParameter(Params, "@LeavingDate", CommonFunctions.StringToDate(inVODriver.LeavingDate).ToString("dd/MM/yyyy"));

                }
                // The valid-from date is today's local date, written straight into the SQL text as
                // dd/MM/yyyy and read with style 103. The same global flag later decides whether
                // the site-change helpers run.
                if (Globals.GetInstance().AssignedSiteChanged)
                {
                    m_UpdateQuery = m_UpdateQuery + " kf_site_valid_from = Convert(datetime,'" +
                        System.DateTime.Now.ToString("dd/MM/yyyy") + "',103),";
                }



                // Only null gives NULL here. An empty string still goes through GetTransportCode,
                // which does its lookup on the open transaction passed by ref.
                if (inVODriver.TransportType == null)
                {
                    m_UpdateQuery = m_UpdateQuery + "kf_transport_type = NULL,";
                }
                else
                {
                    m_UpdateQuery = m_UpdateQuery + "kf_transport_type = @TransportType,";
                    AddQueryParameter(Params, "@TransportType", GetTransportCode(inVODriver.TransportType, ref SqlTrans));
                }

                m_UpdateQuery = m_UpdateQuery + "kf_txt = @Comments,kf_address_line1 = @Address1" +
                    ",kf_address_line2 = @Address2,kf_street = @Street" +
                    ",kf_post_code = @PostalCode,kf_city = @City,kf_email_id = " +
                    "@EMail,kf_phone_no = @Phone,kf_national_ins_no = @InsuranceNo,";
                AddQueryParameter(Params, "@Comments", inVODriver.Comments);
                AddQueryParameter(Params, "@Address1", inVODriver.Address1);
                AddQueryParameter(Params, "@Address2", inVODriver.Address2);
                AddQueryParameter(Params, "@Street", inVODriver.Street);
                AddQueryParameter(Params, "@PostalCode", inVODriver.PostalCode);
                AddQueryParameter(Params, "@City", inVODriver.City);
                AddQueryParameter(Params, "@EMail", inVODriver.EMail);
                AddQueryParameter(Params, "@Phone", inVODriver.Phone);
                AddQueryParameter(Params, "@InsuranceNo", inVODriver.InsuranceNo);

                // GetCountryCode rewrites a local copy through ref, so the value object keeps its
                // original text while the looked-up value is stored.
                if (inVODriver.Nationality == "")
                {
                    m_UpdateQuery = m_UpdateQuery + "kf_nationality = NULL,";
                }
                else
                {
                    string strNationality=inVODriver.Nationality;
                    GetCountryCode(ref strNationality);
                    m_UpdateQuery = m_UpdateQuery + "kf_nationality = @Nationality,";
                    AddQueryParameter(Params, "@Nationality", strNationality);
                }

                if (inVODriver.DateOfBirth == "")
                {
                    m_UpdateQuery = m_UpdateQuery + "kf_dob = null,";
                }
                else
                {
                    // Date of birth is parsed with the current culture, rebuilt through its long
                    // date string, then sent as MM/dd/yyyy. It is converted with the matching style
                    // 101, unlike the style 103 used for the other dates.
                    DateTime DOB = Convert.ToDateTime(inVODriver.DateOfBirth);
                    m_UpdateQuery = m_UpdateQuery + "kf_dob = Convert(datetime,@DOB,101),";
                    AddQueryParameter(Params, "@DOB", CommonFunctions.StringToDate_Long(DOB.ToLongDateString()).ToString("MM/dd/yyyy"));
                }

                m_UpdateQuery = m_UpdateQuery + "kf_mar_status = @MaritalStatus,kf_birthplace = "
                    + "@BirthPlace" + ",";
                AddQueryParameter(Params, "@MaritalStatus", inVODriver.MaritalStatus);
                AddQueryParameter(Params, "@BirthPlace", inVODriver.BirthPlace);
                // An empty Children value writes 0 rather than NULL, unlike most of the other
                // optional fields.
                if (inVODriver.Children == "")
                {
                    m_UpdateQuery = m_UpdateQuery + "kf_no_children = 0";
                }
                else
                {
                    m_UpdateQuery = m_UpdateQuery + "kf_no_children = @Children";
                    AddQueryParameter(Params, "@Children", inVODriver.Children);
                }
                if (inVODriver.NativeCountry == "")
                {
                    m_UpdateQuery = m_UpdateQuery + ",kf_native_country = NULL";
                }
                else
                {
                    string strNativeCountry=inVODriver.NativeCountry;
                    GetCountryCode(ref strNativeCountry);
                    m_UpdateQuery = m_UpdateQuery + ",kf_native_country = @NativeCountry";
                    AddQueryParameter(Params, "@NativeCountry", strNativeCountry);
                }
                // The user code goes into the SQL text as a literal, with single quotes doubled.
                // The update time comes from the server's getdate(), not from the client clock.
                m_UpdateQuery = m_UpdateQuery + ", kf_update_user = '" + Globals.UserCode.Replace("'","''") +
                    "', kf_update_date = Convert(datetime,getdate(),103), KF_PREFERRED_LANG = @PrefLanguage" +
                    ",KF_DOWNLOADMASSMEMORY=@DownloadMassMemory ";
                AddQueryParameter(Params, "@PrefLanguage", inVODriver.PrefLanguage);
                AddQueryParameter(Params, "@DownloadMassMemory", inVODriver.DownloadMassMemory);
                // IsNullOrEmpty means both null and "" give 0 for the night-worker flag and NULL
                // for the ID card field.
                if (string.IsNullOrEmpty(inVODriver.NightWorker))
                    m_UpdateQuery = m_UpdateQuery + ",KF_NIGHTWORKER = 0 ";
                else
                {
                    m_UpdateQuery = m_UpdateQuery + ",KF_NIGHTWORKER = @NightWorker ";
                    AddQueryParameter(Params, "@NightWorker", inVODriver.NightWorker);
                }

                if (string.IsNullOrEmpty(inVODriver.IDCardPassport))
                    m_UpdateQuery = m_UpdateQuery + ",KF_IDCardPassport = NULL ";
                else
                {
                    m_UpdateQuery = m_UpdateQuery + ",KF_IDCardPassport = @IDCardPassport ";
                    AddQueryParameter(Params, "@IDCardPassport", inVODriver.IDCardPassport);
                }
                // No space is added before "where", so the fragment before it must end in a space,
                // as both ID card branches do.
                m_UpdateQuery = m_UpdateQuery + "where kf_drv_code  = @DriverCode";
                AddQueryParameter(Params, "@DriverCode", inVODriver.DriverCode);
                // Only the SQL text with its placeholders is logged, never the bound values.
                Logger.GetInstance().Log("Query = " + m_UpdateQuery, "UpdateDriver", "DBMaster");

                m_command = new SqlCommand();
                m_command.Transaction = SqlTrans;
                m_command.CommandText = m_UpdateQuery;
                m_command.Connection = SqlTrans.Connection;
                m_command.Parameters.AddRange(Params.ToArray());
                m_iRetExecuteQry = m_command.ExecuteNonQuery();
                // Exactly one row must change. Zero rows, for example an unknown driver code,
                // rolls back and returns -165.
                if (m_iRetExecuteQry == 1)
                {
                    // The result of FileChanges_Driver is not checked. DriverAssignedSiteChanged
                    // must return 0, or everything written so far is rolled back and -165 is
                    // returned.
                    if (Globals.GetInstance().AssignedSiteChanged) 
                    {
                        int FileRecordsUpdated = FileChanges_Driver(ref inVODriver,ref SqlTrans);

                        int DrvAssigedSiteChanged;

                        DrvAssigedSiteChanged = DriverAssignedSiteChanged(ref inVODriver,ref SqlTrans);

                        if (DrvAssigedSiteChanged == 0)
                        {
                            // License work runs only when a license number is present. With no
                            // number, the driver update is committed as it is.
                            if (inVODriver.Number != null && inVODriver.Number != "")
                            {
                                int Result;
                                Result = UpdateLicense(ref inVODriver, inVODriver.LicenseType, ref SqlTrans, strAuthority, strState);
                                // UpdateLicense codes -203 and -204 are passed on to the caller
                                // after a rollback. Every other nonzero code falls through to
                                // SaveLicense.
                                if (Result == -203)
                                {
                                    SqlTrans.Rollback();
                                    return -203;
                                }
                                if (Result == -204)
                                {
                                    SqlTrans.Rollback();
                                    return -204;
                                }
                                // A nonzero result that is not -203 or -204 saves the license on
                                // the same transaction. The whole update commits only if that save
                                // returns 0, and otherwise returns -165.
                                if (Result != 0)
                                {
                                    int SaveLicenseResult;
                                    SaveLicenseResult = SaveLicense(ref inVODriver,ref SqlTrans);

                                    if (SaveLicenseResult == 0)
                                    {
                                        SqlTrans.Commit();
                                        // The global flag is cleared only after a commit, so on a
                                        // failed save it stays set and the next attempt runs the
                                        // site-change steps again.
                                        Globals.GetInstance().AssignedSiteChanged = false;
                                        return 0;
                                    }
                                    else
                                    {
                                        SqlTrans.Rollback();
                                        return -165;
                                    }
                                }
                                if (Result == 0)
                                {
                                    SqlTrans.Commit();
                                    Globals.GetInstance().AssignedSiteChanged = false;
                                    return 0;
                                }
                                SqlTrans.Rollback();
                                return -165;

                            }
                            else
                            {
                                SqlTrans.Commit();
                                Globals.GetInstance().AssignedSiteChanged = false;
                                return 0;
                            }
                        }
                        else
                        {
                            SqlTrans.Rollback();
                            return -165;
                        }
                    }
                    else
                    {
                        if (inVODriver.Number != null && inVODriver.Number != "")
                        {
                            // Only the two known license types are mapped to a period code. Any
                            // other value leaves Period empty, and the empty value is passed on.
                            if (inVODriver.LicenseType == "DrivingLicense")
                                Period = "LIC";
                            else if(inVODriver.LicenseType=="DriverCard")
                                Period = "DC";

                            int Result;
                            // Unlike the site-changed branch, this call passes the mapped period
                            // code rather than the raw license type.
                            Result = UpdateLicense(ref inVODriver, Period, ref SqlTrans, strAuthority, strState);
                            if (Result == -203)
                            {
                                SqlTrans.Rollback();
                                return -203;
                            }
                            if (Result == -204)
                            {
                                SqlTrans.Rollback();
                                return -204;
                            }
                            if (Result != 0)
                            {
                                int SaveLicenseResult;
                                SaveLicenseResult = SaveLicense(ref inVODriver,ref SqlTrans);

                                if (SaveLicenseResult == 0)
                                {

                                    SqlTrans.Commit();
                                    Globals.GetInstance().AssignedSiteChanged = false;
                                    return 0;
                                }
                                else
                                {
                                    SqlTrans.Rollback();
                                    return -165;
                                }
                            }
                            // Code 0 from UpdateLicense commits directly, with no separate save
                            // step.
                            if (Result == 0)
                            {
                                SqlTrans.Commit();
                                Globals.GetInstance().AssignedSiteChanged = false;
                                return 0;
                            }
                            SqlTrans.Rollback();
                            return -165;

                        }
                        else
                        {
                            SqlTrans.Commit();
                            Globals.GetInstance().AssignedSiteChanged = false;
                            return 0;
                        }
                    }
                }
                else
                {
                    SqlTrans.Rollback();
                    return -165;
                }
            }
            catch (SqlException ex)
            {
                // SqlTrans is still null when the failure came before BeginTransaction, for
                // example while reading or comparing the timestamp, so the rollback is skipped.
                if (SqlTrans != null)
                    SqlTrans.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "UpdateDriver", "DBMaster");
                // A constraint conflict (SQL error 547, such as a deleted site) maps to -202. Every
                // other SqlException maps to -165.
                if (ex.Number == 547)
                    return -202;
                else
                    return -165;

            }
            catch (Exception ex)
            {
                // This path also catches parse failures from Convert.ToDateTime and StringToDate
                // on bad date text, and maps them to -165.
                if (SqlTrans != null)
                    SqlTrans.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "UpdateDriver", "DBMaster");
                return -165;
            }
		}
        //UpdateSite method updates the 
        //site details to kt_sites table
        public int UpdateSite(ref VOSite inVOSite)
        {
            SqlTransaction SqlTrans = null;
            DataSet ChKTimestampDS = new DataSet();
            List<SqlParameter> Params = new List<SqlParameter>();
            try
            {
                // Unlike UpdateDriver, a missing timestamp row drops past this block to the -200
                // return at the end.
                GetSiteTimeStamp(inVOSite.SiteCode, ref ChKTimestampDS);
                if (ChKTimestampDS.Tables[0].Rows.Count > 0)
                {
                    // Site edits are checked against the separate site timestamp that Globals
                    // holds.
                    if (Convert.ToDateTime(ChKTimestampDS.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp_Site)) != 0)
                    {
                        return -201;
                    }

                    SqlConnection con = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                    SqlTrans = con.BeginTransaction();

                    // The base parameters are bound before the query text is chosen. Both query
                    // forms use all of them, and the infringement form adds more below.
                    AddQueryParameter(Params, "@Reference", inVOSite.Reference);
                    AddQueryParameter(Params, "@Name", inVOSite.Name);
                    AddQueryParameter(Params, "@WorkingDays", inVOSite.WorkingDays);
                    AddQueryParameter(Params, "@Address1", inVOSite.Address1);
                    AddQueryParameter(Params, "@Address2", inVOSite.Address2);
                    AddQueryParameter(Params, "@PostalCode", inVOSite.PostalCode);
                    AddQueryParameter(Params, "@Location", inVOSite.Location);
                    AddQueryParameter(Params, "@EMail", inVOSite.EMail);
                    AddQueryParameter(Params, "@Telephone", inVOSite.Telephone);
                    AddQueryParameter(Params, "@Fax", inVOSite.Fax);
                    AddQueryParameter(Params, "@Contact", inVOSite.Contact);
                    AddQueryParameter(Params, "@Comments", inVOSite.Comments);
                    AddQueryParameter(Params, "@SiteCode", inVOSite.SiteCode);

                    // Name is written to both the name and description columns. The user code is
                    // sent as a Unicode literal with quotes doubled.
                    m_UpdateQuery = "Update kt_sites set kf_site_id = @Reference" +
                        ", kf_site_name = @Name" +
                        ", kf_site_desc = @Name" +
                        ",kf_working_days = @WorkingDays" +
                        ",kf_address_line1 = @Address1" +
                        ",kf_address_line2 = @Address2" +
                        ", kf_post_code = @PostalCode" +
                        ", kf_city = @Location" +
                        ",kf_email_id =@EMail" +
                        ",kf_phone_no = @Telephone" +
                        ",kf_fax_no = @Fax" +
                        ", kf_contact = @Contact" +
                        ", kf_txt = @Comments" +
                        ", kf_update_user = N'" + Globals.UserCode.Replace("'","''") +
                        "', kf_update_date = Convert(datetime,getdate(),103) where kf_site_code = @SiteCode";

                    // When either infringement flag is set, the base query is replaced entirely by
                    // a longer one that also writes night-time hours, the maximum, the reference
                    // period and the directive columns.
                    if (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP)
                    {
                        AddQueryParameter(Params, "@StartTimeHGV", inVOSite.StartTimeHGV);
                        AddQueryParameter(Params, "@FinishtimeHGV", inVOSite.FinishtimeHGV);
                        AddQueryParameter(Params, "@StartTime", inVOSite.StartTime);
                        AddQueryParameter(Params, "@Finishtime", inVOSite.Finishtime);
                        AddQueryParameter(Params, "@Maxhours", inVOSite.Maxhours);
                        AddQueryParameter(Params, "@RefPeriod", inVOSite.RefPeriod);
                        m_UpdateQuery = "Update kt_sites set kf_site_id = @Reference" +
                            ", kf_site_name = @Name" +
                            ", kf_site_desc = @Name" +
                            ",kf_working_days = @WorkingDays" +
                            ",kf_address_line1 = @Address1" +
                            ",kf_address_line2 = @Address2" +
                            ", kf_post_code = @PostalCode" +
                            ", kf_city = @Location" +
                            ",kf_email_id =@EMail" +
                            ",kf_phone_no = @Telephone" +
                            ",kf_fax_no = @Fax" +
                            ", kf_contact = @Contact" +
                            ", kf_txt = @Comments" +
                            ", KF_NGHTTMSTART_HGV = @StartTimeHGV" +
                            ",KF_NGHTTMFINISH_HGV=@FinishtimeHGV" +
                            ",KF_NGHTTMSTART_PCV=@StartTime" +
                            ", KF_NGHTTMFINISH_PCV = @Finishtime" +
                            ", KF_NGHTWORK_MAX =@Maxhours" +
                            ",KF_WTD_REFPERIOD=@RefPeriod" +
                            ", kf_update_user = N'" + Globals.UserCode.Replace("'", "''") +
                        "', kf_update_date = Convert(datetime,getdate(),103), ";
                        // An empty Directive clears all four directive-related columns. Otherwise
                        // holiday, minimum working time and threshold are each nulled or bound on
                        // their own, and the threshold branch adds the WHERE clause in both cases.
                        if (string.IsNullOrEmpty(inVOSite.Directive))
                            m_UpdateQuery = m_UpdateQuery + " KF_DIRECTIVE = NULL, KF_HOLIDAY = NULL, KF_MINWORKINGTIME = NULL, KF_THRESHOLD = NULL WHERE kf_site_code = @SiteCode";
                        else
                        {
                            m_UpdateQuery = m_UpdateQuery + " KF_DIRECTIVE = @Directive,";
                            AddQueryParameter(Params, "@Directive", inVOSite.Directive);
                            if (string.IsNullOrEmpty(inVOSite.HolidayAllocation))
                                m_UpdateQuery = m_UpdateQuery + " KF_HOLIDAY = NULL ,";
                            else
                            {
                                m_UpdateQuery = m_UpdateQuery + " KF_HOLIDAY = @HolidayAllocation,";
                                AddQueryParameter(Params, "@HolidayAllocation", inVOSite.HolidayAllocation);
                            }
                            if (string.IsNullOrEmpty(inVOSite.MinWorkingTime))
                                m_UpdateQuery = m_UpdateQuery + " KF_MINWORKINGTIME = NULL ,";
                            else
                            {
                                m_UpdateQuery = m_UpdateQuery + " KF_MINWORKINGTIME = @MinWorkingTime,";
                                AddQueryParameter(Params, "@MinWorkingTime", inVOSite.MinWorkingTime);
                            }
                            if (string.IsNullOrEmpty(inVOSite.Threshold))
                                m_UpdateQuery = m_UpdateQuery + " KF_THRESHOLD = NULL WHERE kf_site_code = @SiteCode" +
                        " ";
                            else
                            {
                                m_UpdateQuery = m_UpdateQuery + " KF_THRESHOLD = @Threshold WHERE kf_site_code = @SiteCode" +
                        " ";
                                AddQueryParameter(Params, "@Threshold", inVOSite.Threshold);
                            }

                        }
                    }
                    Logger.GetInstance().Log("Query = " + m_UpdateQuery, "UpdateSite", "DBMaster");

                    m_command = new SqlCommand();
                    m_command.Transaction = SqlTrans;
                    m_command.CommandText = m_UpdateQuery;
                    m_command.Connection = SqlTrans.Connection;
                    m_command.Parameters.AddRange(Params.ToArray());
                    m_iRetExecuteQry = m_command.ExecuteNonQuery();
                    // In infringement mode, a successful site update also flags the analysis
                    // parameters of every driver on that site. This happens in the same
                    // transaction, so both writes commit together.
                    if (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP)
                    {
                        // In this mode a site update that does not touch exactly one row returns
                        // -173. Outside this mode the same case returns -166 below.
                        if (m_iRetExecuteQry == 1)
                        {
                            //For Updating the drivers, whose site the driver's associated with the analysis records need to be freezed during report generation.
                            //This freezing is done based upon the recent modified timestamp of the driver
                            m_InsertQuery = "update KT_INF_ANL_PARAM set KF_DT_MDF = 1 where (KF_ANL_RL=3 or KF_ANL_RL=5) and kf_drv_code in(select kf_drv_code from kt_driver where kf_site_code =@SiteCode) ";
                            Logger.GetInstance().Log("Query = " + m_InsertQuery, "SaveSite", "DBMaster");

                            m_command = new SqlCommand();
                            m_command.Transaction = SqlTrans;
                            m_command.CommandText = m_InsertQuery;
                            m_command.Connection = SqlTrans.Connection;
                            // A null site code is bound as "", the same substitution
                            // AddQueryParameter makes.
                            m_command.Parameters.Add(new SqlParameter("@SiteCode", (object)inVOSite.SiteCode ?? ""));
                            m_iRetExecuteQry = m_command.ExecuteNonQuery();
                        }
                        else
                        {
                            SqlTrans.Rollback();
                            return -173;
                        }
                        // The flagging update may touch any number of rows, including none, so the
                        // count is reset to 1 to let the commit below go ahead.
                        m_iRetExecuteQry = 1;
                    }
                    // Outside infringement mode, this is the plain check that exactly one site row
                    // changed.
                    if (m_iRetExecuteQry == 1)
                    {
                        SqlTrans.Commit();
                        return 0;
                    }
                    SqlTrans.Rollback();
                    return -166;
                }
                return -200;

            }
            catch (SqlException ex)
            {
                if (SqlTrans != null)
                    SqlTrans.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "UpdateSite", "DBMaster");
                // Every database error on a site update maps to -166. Unlike the driver and group
                // updates, constraint error 547 gets no separate code.
                return -166;
            }
            catch (Exception ex)
            {
                if (SqlTrans != null)
                    SqlTrans.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "UpdateSite", "DBMaster");
                return -166;
            }
        }

        /// <summary>
        /// Rewrites a driver group in one transaction. It updates the group row, deletes all of the
        /// group's member rows, then inserts one member row for each row of the
        /// KT_DRIVER_CONFIG_GROUP table in AssignedDrvs.
        /// </summary>
        public int UpdateDriverGroup(ref VODriverGroup inVODrvGrp, ref DataSet AssignedDrvs)
        {
            SqlTransaction SqlTrans = null;
            DataSet ChKTimestampDS = new DataSet();
            try
            {
                GetDrvGrpTimeStamp(inVODrvGrp.DrvGrpID, ref ChKTimestampDS);
                if (ChKTimestampDS.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToDateTime(ChKTimestampDS.Tables[0].Rows[0][0].ToString()).CompareTo(Convert.ToDateTime(Globals.strTimeStamp_DrvGrp)) != 0)
                    {
                        return -201;
                    }
                    SqlConnection con = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");
                    SqlTrans = con.BeginTransaction();
                    // These values are bound with new SqlParameter directly, not through
                    // AddQueryParameter, so null values are not replaced by empty strings.
                    m_UpdateQuery = "Update kt_Configuration_Group set kf_group_code = @GrpCode, kf_group_type = @Type," +
                        "kf_group_desc = @Desc, kf_update_user = @Usercode, kf_update_date = @UpdateDate where kf_group_id = @GroupID";
                    Logger.GetInstance().Log("Query = " + m_UpdateQuery, "UpdateDrvGrp", "DBMaster");

                    m_commandSQL = new SqlCommand();
                    m_commandSQL.Transaction = SqlTrans;
                    m_commandSQL.CommandText = m_UpdateQuery;
                    m_commandSQL.Connection = SqlTrans.Connection;
                    m_commandSQL.Parameters.Add(new SqlParameter("@GroupID", inVODrvGrp.DrvGrpID));
                    m_commandSQL.Parameters.Add(new SqlParameter("@GrpCode", inVODrvGrp.DrvGrpCode));
                    // The group type is always written as the DRIVER member of GroupType, cast to
                    // int.
                    m_commandSQL.Parameters.Add(new SqlParameter("@Type", (int)GroupType.DRIVER));
                    m_commandSQL.Parameters.Add(new SqlParameter("@Desc", inVODrvGrp.Description));
                    m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                    // The update time is the client's DateTime.Now, while the driver and site
                    // updates use the server's getdate().
                    m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", System.DateTime.Now));
                    m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();

                    // The group row must match exactly once. Otherwise nothing else runs, and the
                    // transaction is rolled back with -166.
                    if (m_iRetExecuteQry == 1)
                    {
                        m_commandSQL = new SqlCommand();
                        m_commandSQL.Transaction = SqlTrans;
                        m_commandSQL.CommandText = "delete from KT_Driver_Config_Group where kf_group_id =@GroupID";
                        Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "DeleteDriver", "DBMaster");
                        m_commandSQL.Connection = SqlTrans.Connection;
                        m_commandSQL.Parameters.Add(new SqlParameter("@GroupID", inVODrvGrp.DrvGrpID));
                        m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                        // A group with no members deletes zero rows, so any non-negative count is
                        // accepted.
                        if (m_iRetExecuteQry >= 0)
                        {
                            // An empty member table inserts nothing, and the group is committed
                            // with no members. If the data set has no table with this name, the
                            // lookup gives null, the access throws, and the general handler
                            // returns -166.
                            for (int iIndex = 0; iIndex < AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count; iIndex++)
                            {

                                m_commandSQL = new SqlCommand();
                                m_commandSQL.Transaction = SqlTrans;
                                m_commandSQL.CommandText = "insert into KT_Driver_Config_Group (kf_group_id,kf_drv_code,kf_update_user,kf_update_date) values(" +
                                    "@GroupID,@Drv_Code,@Usercode,@UpdateDate)";
                                Logger.GetInstance().Log("Query = " + m_commandSQL.CommandText, "DeleteDriver", "DBMaster");
                                m_commandSQL.Connection = SqlTrans.Connection;
                                m_commandSQL.Parameters.Add(new SqlParameter("@GroupID", inVODrvGrp.DrvGrpID));
                                m_commandSQL.Parameters.Add(new SqlParameter("@Drv_Code", AssignedDrvs.Tables["KT_DRIVER_CONFIG_GROUP"].Rows[iIndex]["kf_drv_code"]));
                                m_commandSQL.Parameters.Add(new SqlParameter("@Usercode", Globals.UserCode));
                                m_commandSQL.Parameters.Add(new SqlParameter("@UpdateDate", System.DateTime.Now));
                                m_iRetExecuteQry = m_commandSQL.ExecuteNonQuery();
                                // The first insert that does not add exactly one row sets -173 and
                                // stops the loop, so the check below rolls back the delete and all
                                // earlier inserts.
                                if (m_iRetExecuteQry != 1)
                                {
                                    m_iRetExecuteQry = -173;
                                    break;
                                }
                            }
                        }
                        if (m_iRetExecuteQry >= 0)
                        {
                            SqlTrans.Commit();
                            return 0;
                        }
                        SqlTrans.Rollback();
                        return -173;

                    }
                    SqlTrans.Rollback();
                    return -166;
                }
                return -200;
            }
            catch (SqlException ex)
            {
                if (SqlTrans != null)
                    SqlTrans.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "UpdateDriverGroup", "DBMaster");
                // A constraint conflict, such as an unknown driver code, maps to -205 here, not
                // the -202 used by UpdateDriver.
                if (ex.Number == 547)
                    return -205;
                else
                    return -166;
            }
            catch (Exception ex)
            {
                if (SqlTrans != null)
                    SqlTrans.Rollback();
                Logger.GetInstance().Log("Error : " + ex.Message, "UpdateDriverGroup", "DBMaster");
                return -166;
            }
        }

        /// <summary>
        /// Binds null values as empty strings, so every parameter has a value. Columns bound this
        /// way store "" for missing data, and the updates above write SQL NULL into the query text
        /// when they need it.
        /// </summary>
        private static void AddQueryParameter(List<SqlParameter> Params, string Name, object Value)
        {
            Params.Add(new SqlParameter(Name, Value ?? ""));
        }
    }
}
