/*
 * Upgrades an installed application to build 6 of its 2.7 release. It copies bundled patch scripts
 * into the client and service install folders, then runs the scripts against SQL Server databases.
 * Main calls InitilizeUpgrade, which asks CheckInstallType which components the registry lists and
 * then chains UpdateCompScripts, updateServer and UpdateDB, stopping at the first nonzero result.
 * UpdateDB patches the admin database first, then reads its account table and patches each company
 * database in turn. Each step logs through the shared Logger and turns failures into numeric codes
 * that become the process exit code.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Upgrade_Database
{
    class Program
    {
        /// <summary>
        /// Gets the short path name of a given long path
        /// http://msdn.microsoft.com/en-us/library/aa364980(VS.85).aspx
        /// http://www.pinvoke.net/default.aspx/kernel32.getshortpathname
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetShortPathName", CharSet = CharSet.Auto)]
        public static extern int GetShortPathName(
            [MarshalAs(UnmanagedType.LPTStr)]
            string path,
            [MarshalAs(UnmanagedType.LPTStr)]
            StringBuilder shortPath,
            int shortPathLength
            );

        [STAThread]
        static void Main()
        {
            Program upgrade = new Program();
            // The value InitilizeUpgrade returns becomes the exit code, so whatever launches the
            // tool can tell success (0) from failure. InitilizeUpgrade catches exceptions itself
            // and returns 601 rather than letting them reach Main.
            Environment.ExitCode = upgrade.InitilizeUpgrade();
        }

        /// <summary>
        /// UpdateCompScripts will copy the scripts to their respective folders
        /// </summary>
        private int UpdateCompScripts()
        {
            // The outer handlers turn any failed copy into 601. Copies are not rolled back, so
            // files copied before the failing one stay in their new place.
            try
            {
                Logger.GetInstance().Log("UpdateCompScripts Enter", "UpdateCompScripts", "TISOfficeUpgrade");
                string strCompInstallPath = null;
                try
                {
                    // This is the client install root. InitilizeUpgrade calls this method only
                    // after CheckInstallType found this value non-null. A read that throws ends
                    // the method with 601 before any file is touched.
                    strCompInstallPath = RegistryHandler.ReadValueLM("TISOffice_HOME", @"SOFTWARE\QUARIREX\TISOffice\Common");
                }
                catch (Exception Exp)
                {
                    Logger.GetInstance().Log("Error No.601: " + Exp.Message, "UpdateCompScripts", "TISOfficeUpgrade");
                    return 601;
                }
                // Sources come from DBScripts\<build> under the process working directory, one
                // folder per build from 2.7.1 to 2.7.6. UpdateDB finds Patch.xml under
                // Application.StartupPath instead, so both resolve to the same folder only when
                // the tool is started from its own directory.
                string strUpgradePath = Environment.CurrentDirectory + "\\DBScripts\\2.7.1";
                string strUpgradePath2 = Environment.CurrentDirectory + "\\DBScripts\\2.7.2";
                string strUpgradePath3 = Environment.CurrentDirectory + "\\DBScripts\\2.7.3";
                string strUpgradePath4 = Environment.CurrentDirectory + "\\DBScripts\\2.7.4";
                string strUpgradePath5 = Environment.CurrentDirectory + "\\DBScripts\\2.7.5";
                string strUpgradePath6 = Environment.CurrentDirectory + "\\DBScripts\\2.7.6";
                // There are two destination trees: DBScripts\Phase 2.7 and DBUpgrades\Application
                // Upgrade\2.7 each receive every patch script below. FileInfo.CopyTo does not
                // create folders, so a missing destination folder raises
                // DirectoryNotFoundException, which the IOException handler maps to 601.
                string strCompInstallDBScriptsFolderPath = strCompInstallPath + "\\DBScripts";
                string strAppUpgradeScriptsFolderPath = strCompInstallPath + "\\DBUpgrades\\Application Upgrade\\2.7";

                Logger.GetInstance().Log("Creating/Replacing NewCompany.XML", "UpdateCompScripts", "TISOfficeUpgrade");
                // NewCompany.XML goes only to the client's DBScripts folder; updateServer does not
                // copy it. The overwrite flag true replaces an existing file instead of throwing.
                FileInfo infoNewCompany = new FileInfo(strUpgradePath + @"\NewCompany.XML");
                infoNewCompany.CopyTo(strCompInstallDBScriptsFolderPath + @"\NewCompany.XML", true);

                Logger.GetInstance().Log("Creating/Replacing AppVersion.XML", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAppVersion = new FileInfo(strUpgradePath + @"\AppVersion.XML");
                // AppVersion.XML is taken from the 2.7.1 source folder and written directly under
                // DBUpgrades, not in the 2.7 subfolder.
                infoAppVersion.CopyTo(strCompInstallPath + @"\DBUpgrades\AppVersion.XML", true);

                Logger.GetInstance().Log("Creating/Replacing PatchCompanyDB2.7.1.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                // Each build contributes a company-database script and an admin-database script,
                // and each one is written to both destination trees. The same pattern repeats for
                // builds 2.7.2 through 2.7.6, with the source folder switching to match the build.
                FileInfo infoCompPatch1 = new FileInfo(strUpgradePath + @"\PatchCompanyDB2.7.1.sql");
                infoCompPatch1.CopyTo(strCompInstallDBScriptsFolderPath + @"\Phase 2.7\PatchCompanyDB2.7.1.sql", true);
                infoCompPatch1.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchCompanyDB2.7.1.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchAdminDB2.7.1.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAdminPatch1 = new FileInfo(strUpgradePath + @"\PatchAdminDB2.7.1.sql");
                infoAdminPatch1.CopyTo(strCompInstallDBScriptsFolderPath + @"\Phase 2.7\PatchAdminDB2.7.1.sql", true);
                infoAdminPatch1.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchAdminDB2.7.1.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchCompanyDB2.7.2.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoCompPatch2 = new FileInfo(strUpgradePath2 + @"\PatchCompanyDB2.7.2.sql");
                infoCompPatch2.CopyTo(strCompInstallDBScriptsFolderPath + @"\Phase 2.7\PatchCompanyDB2.7.2.sql", true);
                infoCompPatch2.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchCompanyDB2.7.2.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchAdminDB2.7.2.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAdminPatch2 = new FileInfo(strUpgradePath2 + @"\PatchAdminDB2.7.2.sql");
                infoAdminPatch2.CopyTo(strCompInstallDBScriptsFolderPath + @"\Phase 2.7\PatchAdminDB2.7.2.sql", true);
                infoAdminPatch2.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchAdminDB2.7.2.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchCompanyDB2.7.3.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoCompPatch3 = new FileInfo(strUpgradePath3 + @"\PatchCompanyDB2.7.3.sql");
                infoCompPatch3.CopyTo(strCompInstallDBScriptsFolderPath + @"\Phase 2.7\PatchCompanyDB2.7.3.sql", true);
                infoCompPatch3.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchCompanyDB2.7.3.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchAdminDB2.7.3.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAdminPatch3 = new FileInfo(strUpgradePath3 + @"\PatchAdminDB2.7.3.sql");
                infoAdminPatch3.CopyTo(strCompInstallDBScriptsFolderPath + @"\Phase 2.7\PatchAdminDB2.7.3.sql", true);
                infoAdminPatch3.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchAdminDB2.7.3.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchCompanyDB2.7.4.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoCompPatch4 = new FileInfo(strUpgradePath4 + @"\PatchCompanyDB2.7.4.sql");
                infoCompPatch4.CopyTo(strCompInstallDBScriptsFolderPath + @"\Phase 2.7\PatchCompanyDB2.7.4.sql", true);
                infoCompPatch4.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchCompanyDB2.7.4.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchAdminDB2.7.4.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAdminPatch4 = new FileInfo(strUpgradePath4 + @"\PatchAdminDB2.7.4.sql");
                infoAdminPatch4.CopyTo(strCompInstallDBScriptsFolderPath + @"\Phase 2.7\PatchAdminDB2.7.4.sql", true);
                infoAdminPatch4.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchAdminDB2.7.4.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchCompanyDB2.7.5.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoCompPatch5 = new FileInfo(strUpgradePath5 + @"\PatchCompanyDB2.7.5.sql");
                infoCompPatch5.CopyTo(strCompInstallDBScriptsFolderPath + @"\Phase 2.7\PatchCompanyDB2.7.5.sql", true);
                infoCompPatch5.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchCompanyDB2.7.5.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchAdminDB2.7.5.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAdminPatch5 = new FileInfo(strUpgradePath5 + @"\PatchAdminDB2.7.5.sql");
                infoAdminPatch5.CopyTo(strCompInstallDBScriptsFolderPath + @"\Phase 2.7\PatchAdminDB2.7.5.sql", true);
                infoAdminPatch5.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchAdminDB2.7.5.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchCompanyDB2.7.6.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                // Build 2.7.6 is the last one copied, matching the build number 6 that UpdateDB
                // writes into the version tables.
                FileInfo infoCompPatch6 = new FileInfo(strUpgradePath6 + @"\PatchCompanyDB2.7.6.sql");
                infoCompPatch6.CopyTo(strCompInstallDBScriptsFolderPath + @"\Phase 2.7\PatchCompanyDB2.7.6.sql", true);
                infoCompPatch6.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchCompanyDB2.7.6.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchAdminDB2.7.6.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAdminPatch6 = new FileInfo(strUpgradePath6 + @"\PatchAdminDB2.7.6.sql");
                infoAdminPatch6.CopyTo(strCompInstallDBScriptsFolderPath + @"\Phase 2.7\PatchAdminDB2.7.6.sql", true);
                infoAdminPatch6.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchAdminDB2.7.6.sql", true);

                Logger.GetInstance().Log("UpdateCompScripts Exit", "UpdateCompScripts", "TISOfficeUpgrade");
                // Returning 0 lets InitilizeUpgrade go on to the next step.
                return 0;
            }
            catch (IOException exIO)
            {
                // The IOException handler and the general handler both log the full exception text
                // and return the same code 601, so the caller cannot tell them apart by the
                // result.
                Logger.GetInstance().Log("Error No.601: " + exIO.ToString(), "UpdateCompScripts", "TISOfficeUpgrade");
                return 601;
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error No.601: " + exp.ToString(), "UpdateCompScripts", "TISOfficeUpgrade");
                return 601;
            }
        }

        /// <summary>
        /// updateServer will copy the scripts to their respective folders
        /// </summary>
        private int updateServer()
        {
            try
            {
                Logger.GetInstance().Log("updateServer Enter", "updateServer", "TISOfficeUpgrade");
                string strServerInstallPath = null;
                string strServerMajorVersion = null;
                string strServerMinorVersion = null;
                try
                {
                    // These are the service install root and the service's major and minor version
                    // values. A read that throws ends the method with 601 before any copy.
                    strServerInstallPath = RegistryHandler.ReadValueLM("TISOfficeService_HOME", @"SOFTWARE\QUARIREX\TISOffice\Common");
                    strServerMajorVersion = RegistryHandler.ReadValueLM("ServiceMajorVersion", @"SOFTWARE\QUARIREX\TISOffice\Common");
                    strServerMinorVersion = RegistryHandler.ReadValueLM("ServiceMinorVersion", @"SOFTWARE\QUARIREX\TISOffice\Common");
                }
                catch (Exception Exp)
                {
                    Logger.GetInstance().Log("Error No.601: " + Exp.Message, "updateServer", "TISOfficeUpgrade");
                    return 601;
                }
                // These are the same source folders as in UpdateCompScripts, again resolved
                // against the working directory.
                string strUpgradePath = Environment.CurrentDirectory + "\\DBScripts\\2.7.1";
                string strUpgradePath2 = Environment.CurrentDirectory + "\\DBScripts\\2.7.2";
                string strUpgradePath3 = Environment.CurrentDirectory + "\\DBScripts\\2.7.3";
                string strUpgradePath4 = Environment.CurrentDirectory + "\\DBScripts\\2.7.4";
                string strUpgradePath5 = Environment.CurrentDirectory + "\\DBScripts\\2.7.5";
                string strUpgradePath6 = Environment.CurrentDirectory + "\\DBScripts\\2.7.6";
                string strServerInstallDBScriptsFolderPath = strServerInstallPath + "\\DBScripts";
                // Only the DBUpgrades tree of the service install is written to: AppVersion.XML
                // goes directly under DBUpgrades and the twelve patch scripts go under Application
                // Upgrade\2.7. Nothing is copied into the service's DBScripts folder, and
                // NewCompany.XML is not copied here.
                string strAppUpgradeScriptsFolderPath = strServerInstallPath + "\\DBUpgrades\\Application Upgrade\\2.7";

                Logger.GetInstance().Log("Creating/Replacing AppVersion.XML", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAppVersion = new FileInfo(strUpgradePath + @"\AppVersion.XML");
                infoAppVersion.CopyTo(strServerInstallPath + @"\DBUpgrades\AppVersion.XML", true);

                Logger.GetInstance().Log("Creating/Replacing PatchCompanyDB2.7.1.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoCompPatch1 = new FileInfo(strUpgradePath + @"\PatchCompanyDB2.7.1.sql");
                // As in UpdateCompScripts, a missing destination folder or an unreadable source
                // throws, and the handler below returns 601. Copies made before the failure stay
                // in place.
                infoCompPatch1.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchCompanyDB2.7.1.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchAdminDB2.7.1.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAdminPatch1 = new FileInfo(strUpgradePath + @"\PatchAdminDB2.7.1.sql");
                infoAdminPatch1.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchAdminDB2.7.1.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchCompanyDB2.7.2.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoCompPatch2 = new FileInfo(strUpgradePath2 + @"\PatchCompanyDB2.7.2.sql");
                infoCompPatch2.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchCompanyDB2.7.2.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchAdminDB2.7.2.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAdminPatch2 = new FileInfo(strUpgradePath2 + @"\PatchAdminDB2.7.2.sql");
                infoAdminPatch2.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchAdminDB2.7.2.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchCompanyDB2.7.3.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoCompPatch3 = new FileInfo(strUpgradePath3 + @"\PatchCompanyDB2.7.3.sql");
                infoCompPatch3.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchCompanyDB2.7.3.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchAdminDB2.7.3.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAdminPatch3 = new FileInfo(strUpgradePath3 + @"\PatchAdminDB2.7.3.sql");
                infoAdminPatch3.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchAdminDB2.7.3.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchCompanyDB2.7.4.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoCompPatch4 = new FileInfo(strUpgradePath4 + @"\PatchCompanyDB2.7.4.sql");
                infoCompPatch4.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchCompanyDB2.7.4.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchAdminDB2.7.4.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAdminPatch4 = new FileInfo(strUpgradePath4 + @"\PatchAdminDB2.7.4.sql");
                infoAdminPatch4.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchAdminDB2.7.4.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchCompanyDB2.7.5.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoCompPatch5 = new FileInfo(strUpgradePath5 + @"\PatchCompanyDB2.7.5.sql");
                infoCompPatch5.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchCompanyDB2.7.5.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchAdminDB2.7.5.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAdminPatch5 = new FileInfo(strUpgradePath5 + @"\PatchAdminDB2.7.5.sql");
                infoAdminPatch5.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchAdminDB2.7.5.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchCompanyDB2.7.6.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoCompPatch6 = new FileInfo(strUpgradePath6 + @"\PatchCompanyDB2.7.6.sql");
                infoCompPatch6.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchCompanyDB2.7.6.sql", true);

                Logger.GetInstance().Log("Creating/Replacing PatchAdminDB2.7.6.sql", "UpdateCompScripts", "TISOfficeUpgrade");
                FileInfo infoAdminPatch6 = new FileInfo(strUpgradePath6 + @"\PatchAdminDB2.7.6.sql");
                infoAdminPatch6.CopyTo(strAppUpgradeScriptsFolderPath + @"\PatchAdminDB2.7.6.sql", true);

                Logger.GetInstance().Log("updateServer Exit", "updateServer", "TISOfficeUpgrade");
                return 0;
            }
            catch (Exception exp)
            {
                // One handler covers every failure here, including IOException from the copies.
                Logger.GetInstance().Log("Error No.601: " + exp.ToString(), "updateServer", "TISOfficeUpgrade");
                return 601;
            }
        }

        /// <summary>
        /// UpdateDB will update the DB
        /// </summary>
        private int UpdateDB()
        {
            Logger.GetInstance().Log("UpdateDB Enter", "UpdateDB", "TISOfficeUpgrade");
            string strDbServer = null;
            string strAdminUser = null;
            string strAdminPass = null;
            string strDbName = null;
            try
            {
                // The admin database connection details come from the registry. The user name and
                // password are stored encrypted and are decrypted just below. Any failure while
                // reading or decrypting returns 601 before a connection is attempted.
                strDbServer = RegistryHandler.ReadValueLM("AdminDBServer", @"SOFTWARE\QUARIREX\TISOffice\Common");
                strAdminUser = RegistryHandler.ReadValueLM("AdminDBUser", @"SOFTWARE\QUARIREX\TISOffice\Common");
                strAdminPass = RegistryHandler.ReadValueLM("AdminDBPassword", @"SOFTWARE\QUARIREX\TISOffice\Common");
                strDbName = RegistryHandler.ReadValueLM("AdminDBCatalog", @"SOFTWARE\QUARIREX\TISOffice\Common");
                strAdminUser = EncryptionHandler.Decrypt(strAdminUser);
                strAdminPass = EncryptionHandler.Decrypt(strAdminPass);
            }
            catch (Exception Exp)
            {
                Logger.GetInstance().Log("Error No.601: " + Exp.Message, "UpdateDB", "TISOfficeUpgrade");
                return 601;
            }
            SqlConnection cnAdmin;
            // Only SqlException is caught here. Any other exception escapes to InitilizeUpgrade,
            // which logs it and returns 601. Examples are an empty version table, a non-numeric
            // build value, or a missing Patch.xml or script file.
            try
            {
                // This uses SQL Server authentication with the decrypted credentials. The same
                // server and credentials are reused later for every company database; only the
                // initial catalog changes.
                cnAdmin = new SqlConnection("server=" + strDbServer + ";UID=" + strAdminUser + ";password=" + strAdminPass + ";initial catalog = " + strDbName + ";");
                cnAdmin.Open();
                SqlCommand cmdAdmin;
                string dbPatchFilePath = null;
                string strQuery = null;
                StringBuilder sbQuery = new StringBuilder();
                DataSet ds = new DataSet();
                string strSqlString = "select* from KT_APPSERVERSION ";
                SqlDataAdapter myCommand = new SqlDataAdapter(strSqlString, cnAdmin);
                // The version table must hold at least one row, and only row 0 is read. The
                // upgrade requires the major version to read "2" and the minor version "7",
                // compared as strings.
                myCommand.Fill(ds, "KT_APPSERVERSION");
                // A database that is not at 2.7 skips everything, including the company loop, and
                // returns 601 through the else branch at the end.
                if (ds.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERMAJORVER"].ToString() == "2" && ds.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERMINORVER"].ToString() == "7")
                {
                    // A NULL build column reads as an empty string through DBNull.ToString, and
                    // that case counts as build 0. Admin scripts run only when the build is below
                    // 6. The || short-circuits, so Convert.ToInt32 is never applied to an empty
                    // value.
                    if (ds.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"].ToString() == "" || Convert.ToInt32(ds.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"]) < 6)
                    {
                        int dbBuildVer = 0;
                        if (ds.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"].ToString() != "")
                        {
                            dbBuildVer = Convert.ToInt32(ds.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"]);
                        }
                        // Patch.xml lists the scripts to run and is read from the DBScripts folder
                        // next to the executable.
                        dbPatchFilePath = Application.StartupPath + "\\DBScripts";
                        XmlTextReader xmlTextReader = new XmlTextReader(dbPatchFilePath + @"\Patch.xml");
                        // With no resolver, the reader does not fetch external DTDs or entities
                        // that Patch.xml might reference.
                        xmlTextReader.XmlResolver = null;

                        while (xmlTextReader.Read())
                        {
                            // The outer loop scans forward to a node named Admin. The inner loop
                            // then reads up to the next node with that name, which in a
                            // well-formed file is the closing tag. So only entries inside the
                            // Admin element are considered.
                            if (xmlTextReader.Name == "Admin")
                            {
                                while (xmlTextReader.Read())
                                {
                                    if (xmlTextReader.Name == "Admin")
                                    {
                                        break;
                                    }
                                    if (xmlTextReader.HasAttributes)
                                    {
                                        // An entry is any node that has attributes. Its first
                                        // attribute holds a dotted version string, and the third
                                        // part is the build number.
                                        xmlTextReader.MoveToFirstAttribute();
                                        string strVersion = xmlTextReader.Value;
                                        // For example, "2.7.4" splits into 2, 7 and 4, giving
                                        // build 4. A version with fewer than three parts throws
                                        // IndexOutOfRangeException, which is not a SqlException
                                        // and so reaches InitilizeUpgrade.
                                        int fileDBBuildVer = Convert.ToInt32(strVersion.Split('.')[2]);

                                        // Only scripts newer than the database run. With the
                                        // database at build 3, entries 2.7.4 and above are
                                        // executed and 2.7.1 to 2.7.3 are skipped. Entries run in
                                        // the order they appear in Patch.xml; they are not sorted
                                        // by build.
                                        if (fileDBBuildVer > dbBuildVer)
                                        {
                                            xmlTextReader.Read();
                                            StringBuilder sbShortPath = new StringBuilder();

                                            string strLongPath = dbPatchFilePath + @"\" + strVersion + @"\" + xmlTextReader.Value;
                                            GetShortPathName(strLongPath, sbShortPath, sbShortPath.Capacity);
                                            StreamReader sr = new StreamReader(strLongPath);
                                            // Read the file line by line.
                                            while ((strSqlString = sr.ReadLine()) != null)
                                            {
                                                // A batch separator must be a line that is exactly
                                                // GO, in any letter case. A GO line with surrounding
                                                // spaces is appended as SQL text here; the company
                                                // loop trims the line before comparing.
                                                if (strSqlString.ToUpper() == "GO")
                                                {
                                                    cmdAdmin = new SqlCommand();
                                                    cmdAdmin.Connection = cnAdmin;
                                                    // Each batch runs as its own command with a
                                                    // 600-second (ten-minute) timeout. The code opens no
                                                    // transaction, so batches that already ran stay
                                                    // applied if a later one fails.
                                                    cmdAdmin.CommandTimeout = 600;
                                                    cmdAdmin.CommandText = sbQuery.ToString();
                                                    cmdAdmin.ExecuteNonQuery();

                                                    // A fresh builder starts the next batch, so text
                                                    // already sent is not resent.
                                                    sbQuery = new StringBuilder();
                                                }
                                                else
                                                {
                                                    // Line breaks are kept, so a "--" comment ends at
                                                    // its own line.
                                                    sbQuery.AppendLine(strSqlString);
                                                }
                                            }
                                            // Text after the last GO, or a whole file with no GO,
                                            // is sent as a final batch; whitespace-only leftovers
                                            // are skipped. Flushing here also leaves sbQuery empty
                                            // before the next file, because the builder is shared
                                            // across files and databases.
                                            if (sbQuery.ToString().Trim() != "")
                                            {
                                                cmdAdmin = new SqlCommand();
                                                cmdAdmin.Connection = cnAdmin;
                                                cmdAdmin.CommandTimeout = 600;
                                                cmdAdmin.CommandText = sbQuery.ToString();
                                                cmdAdmin.ExecuteNonQuery();
                                                sbQuery = new StringBuilder();
                                            }
                                            sr.Close();
                                        }
                                    }
                                }
                            }
                        }
                        //Update database with latest build version
                        if (dbBuildVer < 6)
                        {
                            cmdAdmin = new SqlCommand();
                            cmdAdmin.Connection = cnAdmin;
                            cmdAdmin.CommandTimeout = 600;
                            // Stamping build 6 after the scripts means a later run finds build 6
                            // and runs no admin scripts. If a batch threw SqlException, this
                            // update is skipped and the build keeps its old value. A rerun then
                            // repeats every script newer than that value.
                            cmdAdmin.CommandText = "UPDATE KT_APPSERVERSION SET KF_SERVERBUILDVER = 6";
                            cmdAdmin.ExecuteNonQuery();
                        }
                    }

                    DataSet dsFinal = new DataSet();
                    // Company databases are processed on every run where the admin database is at
                    // 2.7, even if it was already at build 6. Each KT_ACCOUNT row gives a company
                    // code and the name of the database that holds that company's data.
                    strQuery = "select KF_Company_Code, KF_DB_NAME from KT_ACCOUNT";
                    myCommand = new SqlDataAdapter(strQuery, cnAdmin);
                    myCommand.Fill(dsFinal, "KT_ACCOUNT");
                    // The admin connection is closed once the account list is in memory; each
                    // company then gets its own connection.
                    cnAdmin.Close();
                    sbQuery = new StringBuilder();
                    for (int i = 0; i < dsFinal.Tables["KT_ACCOUNT"].Rows.Count; i++)
                    {
                        // This uses the same server and credentials as the admin connection, with
                        // the catalog switched to the company's KF_DB_NAME. A failed open raises
                        // SqlException and ends the whole loop, so later companies are not
                        // processed.
                        cnAdmin = new SqlConnection("server=" + strDbServer + ";UID=" + strAdminUser + ";password=" + strAdminPass + ";initial catalog = " + dsFinal.Tables["KT_ACCOUNT"].Rows[i]["KF_DB_NAME"].ToString() + ";");
                        cnAdmin.Open();

                        strSqlString = "select * from KT_APPSERVERSION ";
                        DataSet dsN = new DataSet();
                        myCommand = new SqlDataAdapter(strSqlString, cnAdmin);
                        myCommand.Fill(dsN, "KT_APPSERVERSION");
                        string dbMajorVersion = dsN.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERMAJORVER"].ToString();
                        string dbMinorVersion = dsN.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERMINORVER"].ToString();
                        // Each company database is checked separately. One that is not at 2.7 is
                        // logged and skipped, and the loop moves on to the next company instead of
                        // failing.
                        if (dbMajorVersion == "2" && dbMinorVersion == "7")
                        {
                            // The same rule applies as for the admin database: an empty or NULL
                            // build counts as 0, and the conditional operator keeps
                            // Convert.ToInt32 away from an empty value.
                            int dbBuildVer = dsN.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"].ToString() == "" ? 0 : Convert.ToInt32(dsN.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"]);
                            if (dsN.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"].ToString() == "" || Convert.ToInt32(dsN.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"]) < 6)
                            {
                                if (dsN.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"].ToString() != "")
                                {
                                    dbBuildVer = Convert.ToInt32(dsN.Tables["KT_APPSERVERSION"].Rows[0]["KF_SERVERBUILDVER"]);
                                }
                                dbPatchFilePath = Application.StartupPath + "\\DBScripts";
                                XmlTextReader xmlTextReader = new XmlTextReader(dbPatchFilePath + @"\Patch.xml");
                                xmlTextReader.XmlResolver = null;

                                while (xmlTextReader.Read())
                                {
                                    // This is the same walk as for the admin scripts, but over the
                                    // Company element of Patch.xml. Each company database receives
                                    // the company scripts newer than its own build.
                                    if (xmlTextReader.Name == "Company")
                                    {
                                        while (xmlTextReader.Read())
                                        {
                                            if (xmlTextReader.Name == "Company")
                                            {
                                                break;
                                            }
                                            if (xmlTextReader.HasAttributes)
                                            {
                                                xmlTextReader.MoveToFirstAttribute();
                                                string strVersion = xmlTextReader.Value;
                                                int fileDBBuildVer = Convert.ToInt32(strVersion.Split('.')[2]);
                                                if (fileDBBuildVer > dbBuildVer)
                                                {
                                                    xmlTextReader.Read();
                                                    StringBuilder sbShortPath = new StringBuilder();

                                                    string strLongPath = dbPatchFilePath + @"\" + strVersion + @"\" + xmlTextReader.Value;
                                                    GetShortPathName(strLongPath, sbShortPath, sbShortPath.Capacity);
                                                    StreamReader sr = new StreamReader(strLongPath);
                                                    // Read the file line by line.
                                                    while ((strSqlString = sr.ReadLine()) != null)
                                                    {
                                                        // Here the line is trimmed before the comparison, so
                                                        // GO with leading or trailing spaces also ends a
                                                        // batch.
                                                        if (strSqlString.ToUpper().Trim() == "GO")
                                                        {
                                                            cmdAdmin = new SqlCommand();
                                                            cmdAdmin.Connection = cnAdmin;
                                                            cmdAdmin.CommandTimeout = 600;
                                                            cmdAdmin.CommandText = sbQuery.ToString();
                                                            cmdAdmin.ExecuteNonQuery();

                                                            sbQuery = new StringBuilder();
                                                        }
                                                        else
                                                        {
                                                            sbQuery.AppendLine(strSqlString);
                                                        }
                                                    }
                                                    // This sends the final batch for the file, as in the
                                                    // admin loop. It also empties the shared buffer
                                                    // before the next file or company.
                                                    if (sbQuery.ToString().Trim() != "")
                                                    {
                                                        cmdAdmin = new SqlCommand();
                                                        cmdAdmin.Connection = cnAdmin;
                                                        cmdAdmin.CommandTimeout = 600;
                                                        cmdAdmin.CommandText = sbQuery.ToString();
                                                        cmdAdmin.ExecuteNonQuery();
                                                        sbQuery = new StringBuilder();
                                                    }
                                                    sr.Close();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            //Update database with latest build version
                            if (dbBuildVer < 6)
                            {
                                cmdAdmin = new SqlCommand();
                                cmdAdmin.Connection = cnAdmin;
                                cmdAdmin.CommandTimeout = 600;
                                // Marks the company database as build 6, so later runs skip its
                                // scripts.
                                cmdAdmin.CommandText = "UPDATE KT_APPSERVERSION SET KF_SERVERBUILDVER = 6";
                                cmdAdmin.ExecuteNonQuery();
                                cnAdmin.Close();
                            }
                            // This is logged for every company database at 2.7, including those
                            // already at build 6 or later that needed no scripts.
                            Logger.GetInstance().Log("DB has been Upgraded for company: " + dsFinal.Tables["KT_ACCOUNT"].Rows[i]["KF_Company_code"].ToString() + " on company database", "updateServer", "TISOfficeUpgrade");
                        }
                        else
                        {

                            Logger.GetInstance().Log("Version of " + dsFinal.Tables["KT_ACCOUNT"].Rows[i]["KF_Company_code"].ToString() + " is " + dbMajorVersion + "." + dbMinorVersion + ", therefore patch 2.7.6 cannot be applied on this company database", "updateServer", "TISOfficeUpgrade");
                        }
                    }
                    Logger.GetInstance().Log("UpdateDB Exit", "UpdateDB", "TISOfficeUpgrade");
                    // Returns 0 once every account row has been handled. A SqlException from any
                    // company ends the method early with that error's number instead.
                    return 0;
                }
                else
                {
                    // The admin database is not at 2.7, so no database is touched and 601 is
                    // returned.
                    Logger.GetInstance().Log("Error No.601: TIS-Office Server version 2.7 is not installed.", "UpdateDB", "TISOfficeUpgrade");
                    return 601;
                }
            }
            catch (SqlException sqlExp)
            {
                Logger.GetInstance().Log("Error No." + sqlExp.Number + ":" + sqlExp.Message, "UpdateDB", "TISOfficeUpgrade");
                // The SQL Server error number itself becomes the result. InitilizeUpgrade passes
                // it through unchanged, so the exit code shows which server error stopped the
                // upgrade.
                return sqlExp.Number;
            }
        }

        /// <summary>
        /// CheckInstallType will check which of the client and server components are installed
        /// </summary>
        private int CheckInstallType()
        {
            // Starts at -1, so a failure outside the inner try still reports "nothing installed".
            int installComponent = -1;
            try
            {
                Logger.GetInstance().Log("CheckInstallType Enter", "CheckInstallType", "TISOfficeUpgrade");
                string strCompInstallPath = null;
                string strServerInstallPath = null;
                try
                {
                    strServerInstallPath = RegistryHandler.ReadValueLM("TISOfficeService_HOME", @"SOFTWARE\QUARIREX\TISOffice\Common");
                    strCompInstallPath = RegistryHandler.ReadValueLM("TISOffice_HOME", @"SOFTWARE\QUARIREX\TISOffice\Common");
                }
                catch (Exception Exp)
                {
                    Logger.GetInstance().Log("Error No.601: " + Exp.Message, "CheckInstallType", "TISOfficeUpgrade");
                    return 601;
                }
                // A null registry value means that component is not installed. The result is 2 for
                // both, 0 for client only, 1 for service only, and -1 for neither. For example, a
                // client path that is set with a service path of null gives 0.
                if (strCompInstallPath != null && strServerInstallPath != null)
                    installComponent = 2;
                else if (strCompInstallPath != null)
                    installComponent = 0;
                else if (strServerInstallPath != null)
                    installComponent = 1;
                else if (strCompInstallPath == null && strServerInstallPath == null)
                    installComponent = -1;
                Logger.GetInstance().Log("CheckInstallType Exit", "CheckInstallType", "TISOfficeUpgrade");
                return installComponent;
            }
            catch (Exception)
            {
                // Any other failure, such as one in logging, is reported as -1, the same as
                // nothing installed, and is not logged.
                return installComponent = -1;
            }
        }

        public int InitilizeUpgrade()
        {
            try
            {
                Logger.GetInstance().Log("InitilizeUpgrade Enter", "InitilizeUpgrade", "TISOfficeUpgrade");
                int retVal = -1;
                int installType = -1;

                // CheckInstallType can also return 601 when the registry read throws. That value
                // matches none of -1, 0, 1 or 2, so no branch runs, retVal stays -1, and -1 is
                // what the process returns.
                installType = CheckInstallType();
                if (installType != -1)
                {

                    // With both components installed, the order is client scripts, then service
                    // scripts, then databases. Each step runs only if the one before returned 0,
                    // so the first failing code is what comes back.
                    if (installType == 2)
                    {
                        retVal = UpdateCompScripts();
                        if (retVal == 0)
                        {
                            retVal = updateServer();
                        }
                        if (retVal == 0)
                        {
                            retVal = UpdateDB();
                        }
                    }
                    else if (installType == 0)
                    {
                        // Client only: the databases are not touched. The result of the script
                        // copy is returned, and the missing-server message is logged whatever that
                        // result is.
                        retVal = UpdateCompScripts();
                        Logger.GetInstance().Log("TIS-Office server 2.7 is not installed", "InitilizeUpgrade", "TISOfficeUpgrade");
                    }
                    else if (installType == 1)
                    {
                        // Service only: the service scripts are copied, then the databases are
                        // patched if the copy succeeded. The missing-client message is logged
                        // after either outcome.
                        retVal = updateServer();
                        if (retVal == 0)
                        {
                            retVal = UpdateDB();
                        }
                        Logger.GetInstance().Log("TIS-Office client 2.7 is not installed", "InitilizeUpgrade", "TISOfficeUpgrade");
                    }
                }
                else
                    Logger.GetInstance().Log("Error No.601: TIS-Office is not installed ", "InitilizeUpgrade", "TISOfficeUpgrade");

                Logger.GetInstance().Log("InitilizeUpgrade Exit", "InitilizeUpgrade", "TISOfficeUpgrade");
                // Returns 0 on success, 601 or a SQL error number on failure, and -1 when nothing
                // is installed. Main passes this value on as the process exit code.
                return retVal;
            }
            catch (Exception exp)
            {
                // Any exception that escapes the steps, including non-SQL failures inside
                // UpdateDB, is logged with its full text and turned into 601.
                Logger.GetInstance().Log("Error No.601: " + exp.ToString(), "updateServer", "TISOfficeUpgrade");
                return 601;
            }
        }
    }
}
