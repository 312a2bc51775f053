/*
 * Builds the driver attestation Crystal report: it queries attestation rows through the business
 * layer, attaches a table of localized labels, binds everything to the caller's report object and
 * sets its formula fields. The query fills dsAttestation and strSigDrv by reference and returns a
 * status code. Only when that code is 0 and KT_ATTESTATION_REPORT has rows does the method change
 * anything. In that case it removes KT_LANGUAGE, adds 42 label columns to the first table of the
 * caller's language dataset, fills them per row from resources, copies that table into
 * dsAttestation and disposes the caller's dataset. The caller gets 0 for a bound report, 300 for
 * no data and -1 for a failed query; a message box has already been shown for 300 and -1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using BribeRix;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Microsoft.Win32;
using System.Diagnostics;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIDriverReportsModule : System.Windows.Forms.Form
    {
        #region DriverAttestationReport
        /// <summary>
        /// Fills rptAtt in place for the given date range and drivers, using dsSelLanguage as the
        /// source of language rows; each of those rows must carry a KF_FILE_CODE column.
        /// dsSelLanguage is changed and disposed on the success path, so the caller must not use it
        /// afterwards. rptAtt is only bound and given formula values when 0 is returned.
        /// </summary>
        public int DriverAttestationrpt(string strStDate, string strEdDate, string[] strDrvList, string strSiteGroup,
            string strSiteName, DataSet dsSelLanguage, ref RptDrvAttestation rptAtt)
        {
            // A new business-layer object is created for each call; it runs the attestation query.
            BOReports objBOReports = new BOReports();
            // The query result overwrites this before it is read, and 0 means the query succeeded.
            int iRslt = 0;
            // Single quotes are doubled, which is the escaping used for SQL string literals, so a
            // name such as O'Neil becomes O''Neil.
            string strUserName = Globals.GetInstance().UserName.Replace("'", "''");
            string strSiteCode = Globals.OperCode;
            // Starts empty; if the query leaves it empty, the IsLicencePassport formula falls back
            // to '1' further down.
            string strSigDrv = string.Empty;
            // A typed attestation dataset, passed by reference so the business layer can fill it
            // or replace it with the query result.
            DataSet dsAttestation = new dsDrvAttestation();
            ///[IN] StartDate (string): Report Start Date
            ///[IN] EndDate (string): Report End Date
            ///[IN] DriverList (string[]): Selected drivers
            ///[REF] strSigDrv (string):Get the Signature that Driver request to print the attestation
            ///[REF] dsAttestation (DataSet): Get all vaild Driver Attestation result into one table
            ///[Return] iRslt:Query Result


            iRslt = objBOReports.GetDriverAttestationrpt(strStDate, strEdDate, strDrvList,
                ref strSigDrv, ref dsAttestation);

            // Only a zero status continues to the report; any other value is treated as a failed
            // query.
            if (iRslt == 0)
            {
                #region To convert report data into respective language

                // The query result must contain a KT_ATTESTATION_REPORT table, because the indexer
                // returns null for a missing name and Rows would then throw. An empty table is the
                // no-data case, not an error.
                if (dsAttestation.Tables["KT_ATTESTATION_REPORT"].Rows.Count == 0)
                {
                    // This message box will prompt when there is no data after the data query.
                    System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("DriverReport.Nodata",
                Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",
               Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // 300 marks "no rows", separate from 0 (report bound) and -1 (query failed);
                    // neither dataset nor report has been changed at this point.
                    return 300;
                }
                else
                {
                    // This part remove in language field in the dataset to prints to crystal report as it does not filled with report information.
                    dsAttestation.Tables.Remove("KT_LANGUAGE");
                    // Commits pending changes in every remaining table so that rows are in the
                    // Unchanged state before the extra table is added and the dataset is bound.
                    // Tables.Remove just above throws ArgumentException if the result has no
                    // KT_LANGUAGE table.
                    dsAttestation.AcceptChanges();

                    // This part creates the dataset variable with columns to bind to crystal report.
                    DataColumn dtActMovement = new DataColumn("Activity", System.Type.GetType("System.String"));
                    // Every label column is a string column; Type.GetType("System.String")
                    // resolves to the same type as typeof(string). The variable names do not
                    // always match the column names, for example dtActMovement is the column
                    // "Activity".
                    DataColumn dtAggreBottom = new DataColumn("AggreBottom", System.Type.GetType("System.String"));
                    // Each column name equals the suffix of the resource key that fills it in the
                    // loop below, for example "Annualleave" is filled from
                    // DriverAttestation.Annualleave.
                    DataColumn dtAnnualleave = new DataColumn("Annualleave", System.Type.GetType("System.String"));
                    DataColumn dtAvaiBottom = new DataColumn("AvaiBottom", System.Type.GetType("System.String"));
                    DataColumn dtAvailable = new DataColumn("Available", System.Type.GetType("System.String"));
                    DataColumn dtChooseBottom = new DataColumn("ChooseBottom", System.Type.GetType("System.String"));
                    DataColumn dtDate = new DataColumn("Date", System.Type.GetType("System.String"));
                    DataColumn dtDeclaration = new DataColumn("Declaration", System.Type.GetType("System.String"));
                    DataColumn dtDeclaredrv = new DataColumn("Declaredrv", System.Type.GetType("System.String"));
                    DataColumn dtDob = new DataColumn("Dob", System.Type.GetType("System.String"));
                    DataColumn dtEmail = new DataColumn("Email", System.Type.GetType("System.String"));
                    DataColumn dtExempted = new DataColumn("Exempted", System.Type.GetType("System.String"));
                    DataColumn dtFalseAttestations = new DataColumn("FalseAttestations", System.Type.GetType("System.String"));
                    DataColumn dtFax = new DataColumn("Fax", System.Type.GetType("System.String"));
                    DataColumn dtFirstname = new DataColumn("Firstname", System.Type.GetType("System.String"));
                    DataColumn dtFirstnamedrv = new DataColumn("Firstnamedrv", System.Type.GetType("System.String"));
                    DataColumn dtFrom = new DataColumn("From", System.Type.GetType("System.String"));
                    DataColumn dtLeaveorRest = new DataColumn("LeaveorRest", System.Type.GetType("System.String"));
                    DataColumn dtLicence = new DataColumn("Licence", System.Type.GetType("System.String"));
                    // A column literally named "or", filled from the key DriverAttestation.or.
                    DataColumn dtor = new DataColumn("or", System.Type.GetType("System.String"));
                    DataColumn dtOtherwork = new DataColumn("Otherwork", System.Type.GetType("System.String"));
                    DataColumn dtPartFilled = new DataColumn("PartFilled", System.Type.GetType("System.String"));
                    DataColumn dtPassport = new DataColumn("Passport", System.Type.GetType("System.String"));
                    DataColumn dtPeriod = new DataColumn("Period", System.Type.GetType("System.String"));
                    DataColumn dtPlace = new DataColumn("Place", System.Type.GetType("System.String"));
                    DataColumn dtPlaceperiod = new DataColumn("Placeperiod", System.Type.GetType("System.String"));
                    DataColumn dtPosition = new DataColumn("Position", System.Type.GetType("System.String"));
                    DataColumn dtRegulation = new DataColumn("Regulation", System.Type.GetType("System.String"));
                    DataColumn dtSick = new DataColumn("Sick", System.Type.GetType("System.String"));
                    // The column name "sig" is lower case, unlike "Sigdrv" on the next line, and
                    // its resource key DriverAttestation.sig uses the same case.
                    DataColumn dtSig = new DataColumn("sig", System.Type.GetType("System.String"));
                    DataColumn dtSigdrv = new DataColumn("Sigdrv", System.Type.GetType("System.String"));
                    DataColumn dtStreet = new DataColumn("Street", System.Type.GetType("System.String"));
                    DataColumn dtStreet1 = new DataColumn("Street1", System.Type.GetType("System.String"));
                    DataColumn dtTelephone = new DataColumn("Telephone", System.Type.GetType("System.String"));
                    DataColumn dtTo = new DataColumn("To", System.Type.GetType("System.String"));
                    DataColumn dtToBeFilled = new DataColumn("ToBeFilled", System.Type.GetType("System.String"));
                    DataColumn dtToBeKept = new DataColumn("ToBeKept", System.Type.GetType("System.String"));
                    DataColumn dtUndersigned = new DataColumn("Undersigned", System.Type.GetType("System.String"));
                    DataColumn dtUndertaking = new DataColumn("Undertaking", System.Type.GetType("System.String"));
                    DataColumn dtUndertakingon = new DataColumn("Undertakingon", System.Type.GetType("System.String"));
                    // The two separator columns differ only in name and key; both are string
                    // values taken from the language resources like the labels.
                    DataColumn dtYEARMONTHDATESEPARATOR = new DataColumn("YEARMONTHDATESEPARATOR", System.Type.GetType("System.String"));
                    DataColumn dtYearMonthDateTimeSeparator = new DataColumn("YearMonthDateTimeSeparator", System.Type.GetType("System.String"));

                    // This part binds the label columns from the respective language query to the dataset.
                    dsSelLanguage.Tables[0].Columns.Add(dtActMovement);
                    // DataColumnCollection.Add throws DuplicateNameException if the table already
                    // has a column with the same name. A language dataset that has already passed
                    // through this method once therefore cannot be passed in again.
                    dsSelLanguage.Tables[0].Columns.Add(dtAggreBottom);
                    dsSelLanguage.Tables[0].Columns.Add(dtAnnualleave);
                    dsSelLanguage.Tables[0].Columns.Add(dtAvaiBottom);
                    dsSelLanguage.Tables[0].Columns.Add(dtAvailable);
                    dsSelLanguage.Tables[0].Columns.Add(dtChooseBottom);
                    dsSelLanguage.Tables[0].Columns.Add(dtDate);
                    dsSelLanguage.Tables[0].Columns.Add(dtDeclaration);
                    dsSelLanguage.Tables[0].Columns.Add(dtDeclaredrv);
                    dsSelLanguage.Tables[0].Columns.Add(dtDob);
                    dsSelLanguage.Tables[0].Columns.Add(dtEmail);
                    dsSelLanguage.Tables[0].Columns.Add(dtExempted);
                    dsSelLanguage.Tables[0].Columns.Add(dtFalseAttestations);
                    dsSelLanguage.Tables[0].Columns.Add(dtFax);
                    dsSelLanguage.Tables[0].Columns.Add(dtFirstname);
                    dsSelLanguage.Tables[0].Columns.Add(dtFirstnamedrv);
                    dsSelLanguage.Tables[0].Columns.Add(dtFrom);
                    dsSelLanguage.Tables[0].Columns.Add(dtLeaveorRest);
                    dsSelLanguage.Tables[0].Columns.Add(dtLicence);
                    dsSelLanguage.Tables[0].Columns.Add(dtor);
                    dsSelLanguage.Tables[0].Columns.Add(dtOtherwork);
                    dsSelLanguage.Tables[0].Columns.Add(dtPartFilled);
                    dsSelLanguage.Tables[0].Columns.Add(dtPassport);
                    dsSelLanguage.Tables[0].Columns.Add(dtPeriod);
                    dsSelLanguage.Tables[0].Columns.Add(dtPlace);
                    dsSelLanguage.Tables[0].Columns.Add(dtPlaceperiod);
                    dsSelLanguage.Tables[0].Columns.Add(dtPosition);
                    dsSelLanguage.Tables[0].Columns.Add(dtRegulation);
                    dsSelLanguage.Tables[0].Columns.Add(dtSick);
                    dsSelLanguage.Tables[0].Columns.Add(dtSig);
                    dsSelLanguage.Tables[0].Columns.Add(dtSigdrv);
                    dsSelLanguage.Tables[0].Columns.Add(dtStreet);
                    dsSelLanguage.Tables[0].Columns.Add(dtStreet1);
                    dsSelLanguage.Tables[0].Columns.Add(dtTelephone);
                    dsSelLanguage.Tables[0].Columns.Add(dtTo);
                    dsSelLanguage.Tables[0].Columns.Add(dtToBeFilled);
                    dsSelLanguage.Tables[0].Columns.Add(dtToBeKept);
                    dsSelLanguage.Tables[0].Columns.Add(dtUndersigned);
                    dsSelLanguage.Tables[0].Columns.Add(dtUndertaking);
                    dsSelLanguage.Tables[0].Columns.Add(dtUndertakingon);
                    dsSelLanguage.Tables[0].Columns.Add(dtYEARMONTHDATESEPARATOR);
                    dsSelLanguage.Tables[0].Columns.Add(dtYearMonthDateTimeSeparator);

                    // This part interates the row from the query to get the language resources from the dlls file to respective field.
                    for (int j = 0; j < dsSelLanguage.Tables[0].Rows.Count; j++)
                    {
                        // Each row's own KF_FILE_CODE picks the language, so a table with two rows
                        // holding different codes gets two sets of labels, one per row. An empty
                        // table skips the loop, and the new columns hold no rows at all.
                        dsSelLanguage.Tables[0].Rows[j][dtActMovement] = ResourceHandler.CrystalGetValue("DriverAttestation.Activity", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        // Every assignment in this loop follows the same pattern: resource key
                        // "DriverAttestation." plus the column name, resolved for the current
                        // row's file code.
                        dsSelLanguage.Tables[0].Rows[j][dtAggreBottom] = ResourceHandler.CrystalGetValue("DriverAttestation.AggreBottom", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtAnnualleave] = ResourceHandler.CrystalGetValue("DriverAttestation.Annualleave", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtAvaiBottom] = ResourceHandler.CrystalGetValue("DriverAttestation.AvaiBottom", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtAvailable] = ResourceHandler.CrystalGetValue("DriverAttestation.Available", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtChooseBottom] = ResourceHandler.CrystalGetValue("DriverAttestation.ChooseBottom", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtDate] = ResourceHandler.CrystalGetValue("DriverAttestation.Date", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtDeclaration] = ResourceHandler.CrystalGetValue("DriverAttestation.Declaration", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtDeclaredrv] = ResourceHandler.CrystalGetValue("DriverAttestation.Declaredrv", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtDob] = ResourceHandler.CrystalGetValue("DriverAttestation.Dob", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtEmail] = ResourceHandler.CrystalGetValue("DriverAttestation.Email", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtExempted] = ResourceHandler.CrystalGetValue("DriverAttestation.Exempted", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtFalseAttestations] = ResourceHandler.CrystalGetValue("DriverAttestation.FalseAttestations", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtFax] = ResourceHandler.CrystalGetValue("DriverAttestation.Fax", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtFirstname] = ResourceHandler.CrystalGetValue("DriverAttestation.Firstname", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtFirstnamedrv] = ResourceHandler.CrystalGetValue("DriverAttestation.Firstnamedrv", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtFrom] = ResourceHandler.CrystalGetValue("DriverAttestation.From", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtLeaveorRest] = ResourceHandler.CrystalGetValue("DriverAttestation.LeaveorRest", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtLicence] = ResourceHandler.CrystalGetValue("DriverAttestation.Licence", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        // The value for the "or" column comes from the same per-row lookup as the
                        // other labels.
                        dsSelLanguage.Tables[0].Rows[j][dtor] = ResourceHandler.CrystalGetValue("DriverAttestation.or", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtOtherwork] = ResourceHandler.CrystalGetValue("DriverAttestation.Otherwork", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtPartFilled] = ResourceHandler.CrystalGetValue("DriverAttestation.PartFilled", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtPassport] = ResourceHandler.CrystalGetValue("DriverAttestation.Passport", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtPeriod] = ResourceHandler.CrystalGetValue("DriverAttestation.Period", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtPlace] = ResourceHandler.CrystalGetValue("DriverAttestation.Place", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtPlaceperiod] = ResourceHandler.CrystalGetValue("DriverAttestation.Placeperiod", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtPosition] = ResourceHandler.CrystalGetValue("DriverAttestation.Position", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtRegulation] = ResourceHandler.CrystalGetValue("DriverAttestation.Regulation", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtSick] = ResourceHandler.CrystalGetValue("DriverAttestation.Sick", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        // The lower-case key matches the lower-case "sig" column added above.
                        dsSelLanguage.Tables[0].Rows[j][dtSig] = ResourceHandler.CrystalGetValue("DriverAttestation.sig", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtSigdrv] = ResourceHandler.CrystalGetValue("DriverAttestation.Sigdrv", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtStreet] = ResourceHandler.CrystalGetValue("DriverAttestation.Street", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtStreet1] = ResourceHandler.CrystalGetValue("DriverAttestation.Street1", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtTelephone] = ResourceHandler.CrystalGetValue("DriverAttestation.Telephone", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtTo] = ResourceHandler.CrystalGetValue("DriverAttestation.To", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtToBeFilled] = ResourceHandler.CrystalGetValue("DriverAttestation.ToBeFilled", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtToBeKept] = ResourceHandler.CrystalGetValue("DriverAttestation.ToBeKept", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtUndersigned] = ResourceHandler.CrystalGetValue("DriverAttestation.Undersigned", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtUndertaking] = ResourceHandler.CrystalGetValue("DriverAttestation.Undertaking", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        dsSelLanguage.Tables[0].Rows[j][dtUndertakingon] = ResourceHandler.CrystalGetValue("DriverAttestation.Undertakingon", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        // The date and time separators are resolved per language like the labels,
                        // so each language row can carry its own separator strings.
                        dsSelLanguage.Tables[0].Rows[j][dtYEARMONTHDATESEPARATOR] = ResourceHandler.CrystalGetValue("DriverAttestation.YEARMONTHDATESEPARATOR", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                        // Last column of the loop; after this each row holds all 42 label values
                        // for its language.
                        dsSelLanguage.Tables[0].Rows[j][dtYearMonthDateTimeSeparator] = ResourceHandler.CrystalGetValue("DriverAttestation.YearMonthDateTimeSeparator", dsSelLanguage.Tables[0].Rows[j]["KF_FILE_CODE"].ToString());
                    }

                    // This part copy the row binded with language into the dataset for crystal report binding.
                    dsAttestation.Tables.Add(dsSelLanguage.Tables[0].Copy());
                    // Copy adds a separate table with the same schema and rows, so the labels stay
                    // in dsAttestation after the caller's dataset is disposed on the next line.
                    // The copy keeps its table name, which must not clash with a table still
                    // present in dsAttestation.
                    dsAttestation.AcceptChanges();
                    // The caller's language dataset is released here, which is why it must not be
                    // used after a successful call.
                    dsSelLanguage.Dispose();

                    // Binding of the dataset into crystal report.
                    rptAtt.SetDataSource(dsAttestation);

                    // The signature value is wrapped in single quotes so the formula text is a
                    // Crystal string literal; for example a value 2 becomes '2', and an empty
                    // value gives '1'.
                    if (!string.IsNullOrEmpty(strSigDrv))
                        rptAtt.DataDefinition.FormulaFields["IsLicencePassport"].Text = "'" + strSigDrv + "'";
                    else
                        rptAtt.DataDefinition.FormulaFields["IsLicencePassport"].Text = "'1'";

                    // This temporary options set for formula running in crystal report.
                    rptAtt.DataDefinition.FormulaFields["Num10"].Text = "'10. '";
                    // Like Num10 above, each numbering formula is set to a fixed string literal,
                    // so Num14 renders as "14. ". These values are set after SetDataSource and are
                    // not read from the dataset.
                    rptAtt.DataDefinition.FormulaFields["Num14"].Text = "'14. '";
                    rptAtt.DataDefinition.FormulaFields["Num15"].Text = "'15. '";
                    rptAtt.DataDefinition.FormulaFields["Num16"].Text = "'16. '";
                    rptAtt.DataDefinition.FormulaFields["Num17"].Text = "'17. '";
                    rptAtt.DataDefinition.FormulaFields["Num18"].Text = "'18. '";
                    // Last of the numbering formulas; the report must define every formula name
                    // used here under DataDefinition.FormulaFields.
                    rptAtt.DataDefinition.FormulaFields["Num19"].Text = "'19. '";

                    // Success: rptAtt now holds the attestation data, the label table and all
                    // formula values.
                    return 0;
                }

                #endregion
            }
            else
            {
                ///If query fail, show the error with code
                Logger.GetInstance().Log("Query For Driver Attestation Report Failed", "DriverAttestationrpt", "UIDriverReportsModule.cs");
                // The failure is logged first, and then the localized error message is shown with
                // the application name as its caption.
                System.Windows.Forms.MessageBox.Show(ResourceHandler.GetValue("Reports.Error", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // -1 signals a failed query; as on the no-data path, neither dsSelLanguage nor
                // rptAtt has been touched.
                return -1;
            }
        }
        #endregion

        /// <summary>
        /// Private integer-backed severity levels, with Minor through Critical numbered 1 to 4 in
        /// rising order.
        /// </summary>
        private enum InfringementSeriousness : int
        {
            Minor = 1,
            Substantial = 2,
            Severe = 3,
            Critical = 4,
            /// <summary>
            /// Listed last but valued 0, so default(InfringementSeriousness) and an uninitialized
            /// field of this type both equal NoInfringement.
            /// </summary>
            NoInfringement = 0,
        }
    }
}
