/*
 * Keeps the tachograph chart scanning form's scanner and calibration adjustment coordinates in the
 * local-machine registry in step with the INI profile, and copies language-specific Optiscan help
 * and text files into the Optiscan home folder. Each adjustment group has twelve X/Y values. A
 * group is compared as a whole and rewritten as a whole only when one of its values differs. A hex
 * colour helper turns a colour string into a comma-separated "blue,green,red" decimal text.
 * Keyboard handlers map Ctrl or Alt plus a digit to one of six chart controls or images, mirrored
 * when the scan direction is 'Y'. Static fields hold state that every instance of the form shares.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using CrystalDecisions.CrystalReports.Engine;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// This Screen is used to provide the Tachograph Chart
    /// </summary>
    public partial class UIScanTachographChart : System.Windows.Forms.Form
    {
        /// <summary>
        /// These fields are static, so they hold one value for the whole process and every instance
        /// of this form shares it, instead of each window keeping its own copy.
        /// </summary>
        private static int iCnt = 0;
        private static bool m_bDirty = true;
        private static VODriverTag[] m_ObjDriverArr = null;
        private static VOSiteTag[] m_ObjSiteArr = null;
        /// <summary>
        /// CopyFilesForScanner calls GetCurrentLanguageCode on this object, so it must be assigned
        /// before that method runs.
        /// </summary>
        private static BOTachograph m_ObjTachographBO = null;
        /// <summary>
        /// Because it is static, this reference to a form of this type lives on when any single
        /// instance is closed.
        /// </summary>
        private static UIScanTachographChart m_ObjScanReference = null; 

        /// <summary>
        /// When a required ini file parameter is changed during scanning the registry adjustment values
        /// will be updated
        /// </summary>
        private void CheckForIniFileChanges()
        {
            // Every registry and INI value read below is written to m_TLogger1 for the scanner
            // group, so the log shows both sides of each comparison.
            m_TLogger1.Log("Checking Ini file for changes");
            bool bScannerFlag = false;
            bool bReadChartFlag=false;         
            
            m_TLogger1.Log("Inside checkForiniFileChanges");            
            // Blocks the calling thread for one second before any registry or INI value is read;
            // on the UI thread the form does not repaint during that time.
            Thread.Sleep(1000);  
            string sReadVertValue_X1, sReadVertValue_X2, sReadVertValue_X3, sReadVertValue_X4, sReadVertValue_X5, sReadVertValue_X6;
            string sReadVertValue_Y1, sReadVertValue_Y2, sReadVertValue_Y3, sReadVertValue_Y4, sReadVertValue_Y5, sReadVertValue_Y6;
            // Slots 0 to 5 of both arrays hold the SCANNER section values and slots 6 to 11 hold
            // the CALIBRATION section values, in X1/Y1 to X6/Y6 order. The literal defaults are
            // overwritten by m_Profile values before any comparison or registry write, so they
            // never reach the registry.
            string[] sReadIniVertValue_X = new string[12] { "10", "65", "10", "65", "10", "65", "10", "65", "10", "65", "10", "65" };
            string[] sReadIniVertValue_Y = new string[12] { "09", "09", "41", "45", "79", "79", "116", "116", "152", "152", "186", "186" };

            //Read and Write Vertical Adjustment values
            sReadVertValue_X1 = RegistryHandler.ReadValueLM("X1", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();

            // Each pair is compared as text with the != operator, which is ordinal and
            // case-sensitive. Only the registry side is trimmed, so an INI value of "9" against a
            // registry value of "09", or an INI value with surrounding spaces, counts as a change.
            sReadIniVertValue_X[0] = m_Profile.GetValue("SCANNER", "X1").ToString();
            m_TLogger1.Log("X1=" + sReadVertValue_X1);
            m_TLogger1.Log("X1 in INI=" + sReadIniVertValue_X[0]);
            if (sReadIniVertValue_X[0] != sReadVertValue_X1)
                bScannerFlag = true;

            // The same read, log and compare step repeats for each of the twelve scanner
            // coordinates. Any single mismatch sets bScannerFlag, and later matches never clear
            // it.
            sReadVertValue_Y1 = RegistryHandler.ReadValueLM("Y1", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            sReadIniVertValue_Y[0] = m_Profile.GetValue("SCANNER", "Y1").ToString();
            m_TLogger1.Log("Y1=" + sReadVertValue_Y1);
            m_TLogger1.Log("Y1 in INI=" + sReadIniVertValue_Y[0]);
            if (sReadIniVertValue_Y[0] != sReadVertValue_Y1)
                bScannerFlag = true;

            sReadVertValue_X2 = RegistryHandler.ReadValueLM("X2", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            sReadIniVertValue_X[1] = m_Profile.GetValue("SCANNER", "X2").ToString();
            m_TLogger1.Log("X2=" + sReadVertValue_X2);
            m_TLogger1.Log("X2 in INI=" + sReadIniVertValue_X[1]);
            if (sReadIniVertValue_X[1] != sReadVertValue_X2)
                bScannerFlag = true;

            sReadVertValue_Y2 = RegistryHandler.ReadValueLM("Y2", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            sReadIniVertValue_Y[1] = m_Profile.GetValue("SCANNER", "Y2").ToString(); 
            m_TLogger1.Log("Y2=" + sReadVertValue_Y2);
            m_TLogger1.Log("Y2 in INI=" + sReadIniVertValue_Y[1]);
            if (sReadIniVertValue_Y[1] != sReadVertValue_Y2)
                bScannerFlag = true;

            sReadVertValue_X3 = RegistryHandler.ReadValueLM("X3", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            sReadIniVertValue_X[2] = m_Profile.GetValue("SCANNER", "X3").ToString(); 
            m_TLogger1.Log("X3=" + sReadVertValue_X3);
            m_TLogger1.Log("X4 in INI=" + sReadIniVertValue_X[2]);
            if (sReadIniVertValue_X[2] != sReadVertValue_X3)
                bScannerFlag = true;

            sReadVertValue_Y3 = RegistryHandler.ReadValueLM("Y3", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            sReadIniVertValue_Y[2] = m_Profile.GetValue("SCANNER", "Y3").ToString();
            m_TLogger1.Log("Y3=" + sReadVertValue_Y3);
            m_TLogger1.Log("Y3 in INI=" + sReadIniVertValue_Y[2]);
            if (sReadIniVertValue_Y[2] != sReadVertValue_Y3)
                bScannerFlag = true;

            sReadVertValue_X4 = RegistryHandler.ReadValueLM("X4", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            sReadIniVertValue_X[3] = m_Profile.GetValue("SCANNER", "X4").ToString();
            m_TLogger1.Log("X4=" + sReadVertValue_X4);
            m_TLogger1.Log("X4 in INI=" + sReadIniVertValue_X[3]);
            if (sReadIniVertValue_X[3] != sReadVertValue_X4)
                bScannerFlag = true;

            sReadVertValue_Y4 = RegistryHandler.ReadValueLM("Y4", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            sReadIniVertValue_Y[3] = m_Profile.GetValue("SCANNER", "Y4").ToString();
            m_TLogger1.Log("Y4=" + sReadVertValue_Y4);
            m_TLogger1.Log("Y4 in INI=" + sReadIniVertValue_Y[3]);
            if (sReadIniVertValue_Y[3] != sReadVertValue_Y4)
                bScannerFlag = true;

            sReadVertValue_X5 = RegistryHandler.ReadValueLM("X5", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            sReadIniVertValue_X[4] = m_Profile.GetValue("SCANNER", "X5").ToString();
            m_TLogger1.Log("X5=" + sReadVertValue_X5);
            m_TLogger1.Log("X5 in INI=" + sReadIniVertValue_X[4]);
            if (sReadIniVertValue_X[4] != sReadVertValue_X5)
                bScannerFlag = true;

            sReadVertValue_Y5 = RegistryHandler.ReadValueLM("Y5", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            sReadIniVertValue_Y[4] = m_Profile.GetValue("SCANNER", "Y5").ToString();
            m_TLogger1.Log("Y5=" + sReadVertValue_Y5);
            m_TLogger1.Log("Y5 in INI=" + sReadIniVertValue_Y[4]);
            if (sReadIniVertValue_Y[4] != sReadVertValue_Y5)
                bScannerFlag = true;

            sReadVertValue_X6 = RegistryHandler.ReadValueLM("X6", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            sReadIniVertValue_X[5] = m_Profile.GetValue("SCANNER", "X6").ToString();
            m_TLogger1.Log("X6=" + sReadVertValue_X6);
            m_TLogger1.Log("X6 in INI=" + sReadIniVertValue_X[5]);
            if (sReadIniVertValue_X[5] != sReadVertValue_X6)
                bScannerFlag = true;

            sReadVertValue_Y6 = RegistryHandler.ReadValueLM("Y6", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner").Trim();
            sReadIniVertValue_Y[5] = m_Profile.GetValue("SCANNER", "Y6").ToString(); 
            m_TLogger1.Log("Y6=" + sReadVertValue_Y6);
            m_TLogger1.Log("Y6 in INI=" + sReadIniVertValue_Y[5]);
            // After this check, bScannerFlag is true if at least one of the six scanner X/Y pairs
            // differs between the registry and the INI file.
            if (sReadIniVertValue_Y[5] != sReadVertValue_Y6)
                bScannerFlag = true;


            // The calibration group reuses the same local strings and overwrites the scanner
            // registry values already read. Only the registry key path and the INI section change,
            // and these reads are not logged. A mismatch here sets bReadChartFlag instead.
            sReadVertValue_X1 = RegistryHandler.ReadValueLM("X1", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim(); 
            sReadIniVertValue_X[6] = m_Profile.GetValue("CALIBRATION", "X1").ToString(); 
            if (sReadIniVertValue_X[6] != sReadVertValue_X1)
                bReadChartFlag = true;

            sReadVertValue_Y1 = RegistryHandler.ReadValueLM("Y1", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim(); 
            sReadIniVertValue_Y[6] = m_Profile.GetValue("CALIBRATION", "Y1").ToString(); 
            if (sReadIniVertValue_Y[6] != sReadVertValue_Y1)
                bReadChartFlag = true;

            sReadVertValue_X2 = RegistryHandler.ReadValueLM("X2", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim(); 
            sReadIniVertValue_X[7] = m_Profile.GetValue("CALIBRATION", "X2").ToString(); 
            if (sReadIniVertValue_X[7] != sReadVertValue_X2)
                bReadChartFlag = true;

            sReadVertValue_Y2 = RegistryHandler.ReadValueLM("Y2", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim(); 
            sReadIniVertValue_Y[7] = m_Profile.GetValue("CALIBRATION", "Y2").ToString(); 
            if (sReadIniVertValue_Y[7] != sReadVertValue_Y2)
                bReadChartFlag = true;

            sReadVertValue_X3 = RegistryHandler.ReadValueLM("X3", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim(); 
            sReadIniVertValue_X[8] = m_Profile.GetValue("CALIBRATION", "X3").ToString(); 
            if (sReadIniVertValue_X[8] != sReadVertValue_X3)
                bReadChartFlag = true;

            sReadVertValue_Y3 = RegistryHandler.ReadValueLM("Y3", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim(); 
            sReadIniVertValue_Y[8] = m_Profile.GetValue("CALIBRATION", "Y3").ToString(); 
            if (sReadIniVertValue_Y[8] != sReadVertValue_Y3)
                bReadChartFlag = true;

            sReadVertValue_X4 = RegistryHandler.ReadValueLM("X4", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim(); 
            sReadIniVertValue_X[9] = m_Profile.GetValue("CALIBRATION", "X4").ToString(); 
            if (sReadIniVertValue_X[9] != sReadVertValue_X4)
                bReadChartFlag = true;

            sReadVertValue_Y4 = RegistryHandler.ReadValueLM("Y4", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim(); 
            sReadIniVertValue_Y[9] = m_Profile.GetValue("CALIBRATION", "Y4").ToString(); 
            if (sReadIniVertValue_Y[9] != sReadVertValue_Y4)
                bReadChartFlag = true;

            sReadVertValue_X5 = RegistryHandler.ReadValueLM("X5", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim(); 
            sReadIniVertValue_X[10] = m_Profile.GetValue("CALIBRATION", "X5").ToString(); 
            if (sReadIniVertValue_X[10] != sReadVertValue_X5)
                bReadChartFlag = true;

            sReadVertValue_Y5 = RegistryHandler.ReadValueLM("Y5", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim(); 
            sReadIniVertValue_Y[10] = m_Profile.GetValue("CALIBRATION", "Y5").ToString(); 
            if (sReadIniVertValue_Y[10] != sReadVertValue_Y5)
                bReadChartFlag = true;

            sReadVertValue_X6 = RegistryHandler.ReadValueLM("X6", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim(); 
            sReadIniVertValue_X[11] = m_Profile.GetValue("CALIBRATION", "X6").ToString(); 
            if (sReadIniVertValue_X[11] != sReadVertValue_X6)
                bReadChartFlag = true;

            sReadVertValue_Y6 = RegistryHandler.ReadValueLM("Y6", "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration").Trim(); 
            sReadIniVertValue_Y[11] = m_Profile.GetValue("CALIBRATION", "Y6").ToString(); 
            if (sReadIniVertValue_Y[11] != sReadVertValue_Y6)
                bReadChartFlag = true;

            // When all twenty-four values match, nothing is written and nothing more is logged, so
            // the registry is only touched when the profile has actually changed.
            if (bReadChartFlag || bScannerFlag)
            {
                m_TLogger1.Log("iF Ini file has changeD");
                m_TLogger1.Log("Updating Ini file for changes");

                // The whole scanner group is rewritten from slots 0 to 5, not just the values that
                // differ. For example, if only Y3 differs, all twelve values are written again.
                if (bScannerFlag)
                {
                    // If a write throws partway through, the values written before it stay in the
                    // registry and the rest of this group is skipped.
                    try
                    {
                        //Write Vertical values
                        RegistryHandler.WriteValueLM("X1", sReadIniVertValue_X[0], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner");
                        RegistryHandler.WriteValueLM("Y1", sReadIniVertValue_Y[0], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner");
                        RegistryHandler.WriteValueLM("X2", sReadIniVertValue_X[1], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner");
                        RegistryHandler.WriteValueLM("Y2", sReadIniVertValue_Y[1], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner");
                        RegistryHandler.WriteValueLM("X3", sReadIniVertValue_X[2], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner");
                        RegistryHandler.WriteValueLM("Y3", sReadIniVertValue_Y[2], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner");
                        RegistryHandler.WriteValueLM("X4", sReadIniVertValue_X[3], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner");
                        RegistryHandler.WriteValueLM("Y4", sReadIniVertValue_Y[3], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner");
                        RegistryHandler.WriteValueLM("X5", sReadIniVertValue_X[4], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner");
                        RegistryHandler.WriteValueLM("Y5", sReadIniVertValue_Y[4], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner");
                        RegistryHandler.WriteValueLM("X6", sReadIniVertValue_X[5], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner");
                        RegistryHandler.WriteValueLM("Y6", sReadIniVertValue_Y[5], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Scanner");
                    }
                    catch (Exception objEx)
                    {
                        m_TLogger1.Log(objEx.ToString());
                        MessageBox.Show(ResourceHandler.GetValue("TCO.IDS_SCANNERINIFILECHANGES", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("TCO.IDS_APPLICATION_NAME", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Application.Exit asks the message loops to end and close the windows,
                        // then returns. This method still goes on to the calibration check below
                        // and the final log line.
                        Application.Exit();
                    }
                }
                // This check is independent of the scanner block, so a calibration-only change
                // rewrites slots 6 to 11 and leaves the scanner key alone.
                if (bReadChartFlag)
                {
                    try
                    {
                        // The calibration key receives the same X1 to Y6 value names as the
                        // scanner key, taken from the upper half of the arrays.
                        RegistryHandler.WriteValueLM("X1", sReadIniVertValue_X[6], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration");
                        RegistryHandler.WriteValueLM("Y1", sReadIniVertValue_Y[6], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration");

                        RegistryHandler.WriteValueLM("X2", sReadIniVertValue_X[7], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration");
                        RegistryHandler.WriteValueLM("Y2", sReadIniVertValue_Y[7], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration");

                        RegistryHandler.WriteValueLM("X3", sReadIniVertValue_X[8], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration");
                        RegistryHandler.WriteValueLM("Y3", sReadIniVertValue_Y[8], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration");

                        RegistryHandler.WriteValueLM("X4", sReadIniVertValue_X[9], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration");
                        RegistryHandler.WriteValueLM("Y4", sReadIniVertValue_Y[9], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration");

                        RegistryHandler.WriteValueLM("X5", sReadIniVertValue_X[10], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration");
                        RegistryHandler.WriteValueLM("Y5", sReadIniVertValue_Y[10], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration");

                        RegistryHandler.WriteValueLM("X6", sReadIniVertValue_X[11], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration");
                        RegistryHandler.WriteValueLM("Y6", sReadIniVertValue_Y[11], "SOFTWARE\\QUARIREX\\TISOffice\\Scanner\\Adjustment\\Calibration");
                    }
                    catch (Exception objEx)
                    {
                        m_TLogger1.Log(objEx.ToString());
                        MessageBox.Show(ResourceHandler.GetValue("TCO.IDS_SCANNERINIFILECHANGES", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("TCO.IDS_APPLICATION_NAME", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Application.Exit();
                    }
                }
                // This message is logged whenever either flag was set, including after one of the
                // catch blocks above has run.
                m_TLogger1.Log(" Ini file changes saved successfully");
            }

        }

        /// <summary>
        /// For drives in scanner ,color code needs to be converted from Hex to RGB
        /// </summary>
        /// <param name="iniDriveClr"></param>
        /// <param name="strRestClr"></param>
        private void ConvertHexColorToRGB(string iniDriveClr, ref string strRestClr)
        {
           // The colour string must have at least nine characters. Characters 0 to 2 are skipped,
           // and three two-digit hex fields follow in red, green, blue order. A shorter string
           // makes Substring throw ArgumentOutOfRangeException, and non-hex digits make
           // Int32.Parse throw FormatException.
           string iniDriveRed = iniDriveClr.Substring(3, 2);
           string iniDriveGreen = iniDriveClr.Substring(5, 2);
           string iniDriveBlue = iniDriveClr.Substring(7, 2); //Get Blue  
           
           int iRed = Int32.Parse(iniDriveRed, System.Globalization.NumberStyles.HexNumber);
           int iGreen = Int32.Parse(iniDriveGreen, System.Globalization.NumberStyles.HexNumber);
           int iBlue = Int32.Parse(iniDriveBlue, System.Globalization.NumberStyles.HexNumber);
           // The result is appended to the existing text, with no separator added, in blue, green,
           // red order. For example, a colour string ending in "FF8000" gives red 255, green 128
           // and blue 0, so "0,128,255" is appended.
           strRestClr = strRestClr + iBlue+ "," + iGreen + "," + iRed;
        }

        /// <summary>
        /// If the scanned file has different language than the current log in , then copy optiscan help files to home folder of optiscan
        /// </summary>
        private void CopyFilesForScanner()
        {

            // The Optiscan folder is found under the TISOffice_HOME value read from the common
            // registry key. Both target files live directly in that folder, and the
            // language-specific sources live in its Lang subfolder.
            string strTisOffise_Home = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common").Trim();
            // Globals.OperCode is converted to an int to look up the language code, and that code
            // names the Lang subfolder the files are copied from.
            string strLangcode = m_ObjTachographBO.GetCurrentLanguageCode(Convert.ToInt32(Globals.OperCode));
            string strUserLogInLangHelpFile = strTisOffise_Home + "\\Optiscan\\Optiscan.chm";
            string strDLLLangHelpFile = strTisOffise_Home + "\\Optiscan\\Lang\\" + strLangcode + "\\Optiscan.chm";

            // Clears attributes such as read-only on the existing target first, because File.Copy
            // with overwrite set fails when the destination file is read-only.
            if (File.Exists(strUserLogInLangHelpFile))
                File.SetAttributes(strUserLogInLangHelpFile, FileAttributes.Normal);

            // When the language-specific help file is missing, an error box is shown, the old
            // target file is left in place, and the method still goes on to the text file below.
            if (File.Exists(strDLLLangHelpFile))
            {
                // Passing true lets the language file replace the current help file instead of
                // throwing because the destination already exists.
                File.Copy(strDLLLangHelpFile, strUserLogInLangHelpFile, true);
                // The copied file keeps the source's attributes, so they are reset to Normal to
                // keep the next overwrite from failing.
                File.SetAttributes(strUserLogInLangHelpFile, FileAttributes.Normal);
            }
            else
                MessageBox.Show(ResourceHandler.GetValue("TCO.IDS_SCANNEROPTISCANHELPFILESNOTEXIST", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("TCO.IDS_APPLICATION_NAME", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

            //text files

            strUserLogInLangHelpFile = strTisOffise_Home + "\\Optiscan\\OptiScan.txt";
            // The text file goes through the same clear, copy and reset steps as the help file,
            // with its own error message when the language version is missing.
            strDLLLangHelpFile = strTisOffise_Home + "\\Optiscan\\Lang\\" + strLangcode + "\\OptiScan.txt";


            if (File.Exists(strUserLogInLangHelpFile))
                File.SetAttributes(strUserLogInLangHelpFile, FileAttributes.Normal);

            // Without a language-specific text file, the current OptiScan.txt stays as it is.
            if (File.Exists(strDLLLangHelpFile))
            {
                File.Copy(strDLLLangHelpFile, strUserLogInLangHelpFile, true);
                File.SetAttributes(strUserLogInLangHelpFile, FileAttributes.Normal);
            }
            else
                MessageBox.Show(ResourceHandler.GetValue("TCO.IDS_SCANNEROPTISCANTEXTFILESNOTEXIST", Globals.GetInstance().Culture), ResourceHandler.GetValue("TCO.IDS_APPLICATION_NAME", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
  


        /// <summary>
        /// When Ctrl+ 1- 6 controls are clicked
        /// </summary>

        private void Click_Keys(object sender, System.Windows.Forms.KeyEventArgs e)
        {

            // Modifiers must equal Control exactly, so Ctrl+Shift+1 does not match. With scan
            // direction 'Y' the digit is mirrored, so key n selects control 7 - n. For example,
            // Ctrl+1 runs Ctrl6_Click and Ctrl+6 runs Ctrl1_Click.
            if (e.KeyCode == System.Windows.Forms.Keys.D1 && e.Modifiers == System.Windows.Forms.Keys.Control)
            {
                // m_cScanDirection is compared to the char 'Y', so any other value, including 'y',
                // keeps the straight mapping.
                if (this.m_cScanDirection.Equals('Y'))
                    this.Ctrl6_Click();
                else
                    this.Ctrl1_Click();
            }

            if (e.KeyCode == System.Windows.Forms.Keys.D2 && e.Modifiers == System.Windows.Forms.Keys.Control)
            {
                if (this.m_cScanDirection.Equals('Y'))
                    this.Ctrl5_Click();
                else
                    this.Ctrl2_Click();
            }

            if (e.KeyCode == System.Windows.Forms.Keys.D3 && e.Modifiers == System.Windows.Forms.Keys.Control)
            {
                if (this.m_cScanDirection.Equals('Y'))
                    this.Ctrl4_Click();
                else
                    this.Ctrl3_Click();
            }

            // The mirrored pairs are symmetric, so Ctrl+3 and Ctrl+4 simply swap targets when the
            // direction is 'Y'.
            if (e.KeyCode == System.Windows.Forms.Keys.D4 && e.Modifiers == System.Windows.Forms.Keys.Control)
            {
                if (this.m_cScanDirection.Equals('Y'))
                    this.Ctrl3_Click();
                else
                    this.Ctrl4_Click();
            }

            if (e.KeyCode == System.Windows.Forms.Keys.D5 && e.Modifiers == System.Windows.Forms.Keys.Control)
            {
                if (this.m_cScanDirection.Equals('Y'))
                    this.Ctrl2_Click();
                else
                    this.Ctrl5_Click();
            }

            if (e.KeyCode == System.Windows.Forms.Keys.D6 && e.Modifiers == System.Windows.Forms.Keys.Control)
            {
                if (this.m_cScanDirection.Equals('Y'))
                    this.Ctrl1_Click();
                else
                    this.Ctrl6_Click();
            }
            /*
           * Alt keys
           */


            if (e.KeyCode == System.Windows.Forms.Keys.D1 && e.Modifiers == System.Windows.Forms.Keys.Alt)
            {
                // Alt+digit uses the same mirrored mapping for image selection. Alt must be the
                // only modifier held.
                if (this.m_cScanDirection.Equals('Y'))
                    this.Image6Select();
                else
                    this.Image1Select();

                // The tab index comes from iFirstChart whatever the scan direction, so with
                // direction 'Y' the image chosen is the sixth while the tab shown is the one
                // stored for the first chart.
                tabChart.SelectedIndex = iFirstChart; 
            }

            if (e.KeyCode == System.Windows.Forms.Keys.D2 && e.Modifiers == System.Windows.Forms.Keys.Alt)
            {
                if (this.m_cScanDirection.Equals('Y'))
                    this.Image5Select();
                else
                    this.Image2Select();

                // As with Alt+1, only the image choice is mirrored. The selected tab always
                // follows the pressed digit's field, here iSecondChart.
                tabChart.SelectedIndex = iSecondChart; 
            }

            if (e.KeyCode == System.Windows.Forms.Keys.D3 && e.Modifiers == System.Windows.Forms.Keys.Alt)
            {
                if (this.m_cScanDirection.Equals('Y'))
                    this.Image4Select();
                else
                    this.Image3Select();

                tabChart.SelectedIndex = iThirdChart; 
            }

            if (e.KeyCode == System.Windows.Forms.Keys.D4 && e.Modifiers == System.Windows.Forms.Keys.Alt)
            {
                if (this.m_cScanDirection.Equals('Y'))
                    this.Image3Select();
                else
                    this.Image4Select();

                tabChart.SelectedIndex = iFourthChart; 
            }

            if (e.KeyCode == System.Windows.Forms.Keys.D5 && e.Modifiers == System.Windows.Forms.Keys.Alt)
            {
                if (this.m_cScanDirection.Equals('Y'))
                    this.Image2Select();
                else
                    this.Image5Select();

                tabChart.SelectedIndex = iFifthChart; 
            }

            if (e.KeyCode == System.Windows.Forms.Keys.D6 && e.Modifiers == System.Windows.Forms.Keys.Alt)
            {
                if (this.m_cScanDirection.Equals('Y'))
                    this.Image1Select();
                else
                    this.Image6Select();

                // Each Alt case sets tabChart.SelectedIndex after choosing the image, so the tab
                // switch comes last and the image choice is not overridden.
                tabChart.SelectedIndex = iSixthChart; 
            }

        }


        /// <summary>
        /// Changes the date when the evaluation month is edited
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEditEvaluationMonth(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Runs ChangeDate on every key event raised by the evaluation month field, with no
            // check of which key was pressed.
            this.ChangeDate();
        }
       
    }
}
