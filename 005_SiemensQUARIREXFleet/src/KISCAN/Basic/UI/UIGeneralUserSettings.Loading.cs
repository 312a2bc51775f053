/*
 * Fills the general user settings form from two settings queries made for the current operator
 * code. The dsSettings table KT_APP_PARAM_SETTINGS holds runs of values under each parameter name,
 * which LoadParameters groups into lists in HtGlobal to fill the combo boxes. The dsUserSettings
 * table KT_PARAM_SETTINGS holds one value per name; these go into a local table and pick each
 * combo's shown text, the colours, the report directories, the check boxes and the option buttons.
 * After each control is set, its value is copied into a matching m_ field; then m_bDirty is
 * cleared and the tab index and three update dates are stored. The two click handlers open a
 * ColorDialog and paint a text box with the chosen colour.
 */
using System;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary> 
    /// Description : This is Form class ie., User Interface class for General user settings for TISOffice Application. 
    /// </summary>  
public partial class UIGeneralUserSettings
    {
        /// <summary> 
        /// It is used to Load Parameters of Language Selection and Display Settings that is having respective combo boxes 
        /// </summary>        
        private void LoadParameters()
        {
            // Everything runs in one try block, so a failure at any step (missing key, bad cast,
            // unparsable number, too few rows) stops the rest of the load and ends in the catch
            // block's message. Controls set before the failure keep their new values.
            try
            {
                // R1, G1 and B1 are shared by all seven colour parses below, so the zero start
                // applies only to the first colour. Each later colour starts from the previous
                // colour's components.
                byte R1, G1, B1;
                String strRM1, strRM2, strRM3, strRM4, strRM5, strRM6, strRM7, strRM8, strRM9, strRM10, strRM11, strRM12;
                bool bShowHint, bAutoSave;
                bool isPassenger,  isOthers, isNational, isInternational, isGoods, isRegular, isNonRegular;
                bool promptShowDetails, promptBreakUpReport, promptJournyReport;
                strRM1 = strRM2 = strRM3 = strRM4 = strRM5 = strRM6 = strRM7 = strRM8 = strRM9 = strRM10 = strRM11 = strRM12 = "";
                R1 = G1 = B1 = 0;
                // htUser maps each parameter name to the user's single stored value and is rebuilt
                // on each call.
                Hashtable htUser = new Hashtable();
                Logger.GetInstance().Log("Loading the ComboBoxes", "LoadParameters", "UIGeneralUserSettings.cs");

                DataSet dsSettings = null;
                DataSet dsUserSettings = null;
                htUser.Clear();
                // HtGlobal is cleared before it is refilled because Hashtable.Add throws on an
                // existing key. Without this, a second call to LoadParameters would fail at the
                // first parameter name.
                HtGlobal.Clear();
               
                // The combo boxes are emptied first so that a reload does not add a second copy of
                // each item.
                m_cboMainWindow.Items.Clear();
                m_cboFieldSeperator.Items.Clear();
                
               
                m_cboDriverName.Items.Clear();
                m_cboVehicleRegistration.Items.Clear();
                m_cboSiteDisplay.Items.Clear();

              
                // Both queries below use this one operator code.
                string strOpCode = Globals.OperCode;

                ToolTipUsage();
                // Each query fills its DataSet by ref and returns a code; the branch below treats
                // 0 as success.
                int result = new BOSettings().GetUserSetting(strOpCode, ref dsSettings);
                int result1 = new BOSettings().GetUserDefaultSetting(strOpCode, ref dsUserSettings);

                // Both must succeed to load anything. If both fail, only the first query's error
                // is shown, because of the else-if order below.
                if (result == 0 && result1 == 0)
                {
                    // Each row adds one name and value pair. A repeated or null KF_PARAM_NAME
                    // makes Hashtable.Add throw, which ends the load in the catch block.
                    for (int i = 0; i < dsUserSettings.Tables["KT_PARAM_SETTINGS"].Rows.Count; i++)
                    {
                        htUser.Add(dsUserSettings.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"], dsUserSettings.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]);
                    }
                    //Adding Values to Local HashTable 
                    int index = 0;
                    index = 0;
                    String stKeyString, stDatabaseString;
                    // The index-- , index++ pair leaves index unchanged, so the rows are advanced
                    // only by the inner while. Each run of rows that share a name becomes one
                    // list. Example: rows (MainWindow, A), (MainWindow, B), (SiteDisplay, C) give
                    // HtGlobal["MainWindow"] = [A, B] and HtGlobal["SiteDisplay"] = [C]. A name
                    // that shows up again after a different name starts a second run, and
                    // HtGlobal.Add then throws on the existing key.
                    for (; index < dsSettings.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count; index-- , index++)
                    {
                        System.Collections.ArrayList vecParamList = new System.Collections.ArrayList();
                        stKeyString = dsSettings.Tables["KT_APP_PARAM_SETTINGS"].Rows[index]["KF_PARAM_NAME"].ToString();
                        stDatabaseString = stKeyString;
                        // Names are compared after trimming, so trailing spaces do not split a
                        // run. The first test always passes because stDatabaseString starts out
                        // equal to the key.
                        while (stDatabaseString.Trim().Equals(stKeyString.Trim()))
                        {
                            vecParamList.Add(Convert.ToString(dsSettings.Tables["KT_APP_PARAM_SETTINGS"].Rows[index]["KF_PARAM_VALUE"]));
                            index++;
                            // After the last row, index equals Rows.Count, which ends the inner
                            // while and then the outer for.
                            if (index >= dsSettings.Tables["KT_APP_PARAM_SETTINGS"].Rows.Count)
                            {
                                break;
                            }
                            // The next row's name is read only after the bounds check above, so no
                            // row past the end is touched.
                            stDatabaseString = Convert.ToString(dsSettings.Tables["KT_APP_PARAM_SETTINGS"].Rows[index]["KF_PARAM_NAME"]);
                        }
                        // The key is the untrimmed first name of the run, so lookups such as
                        // HtGlobal["MainWindow"] need that stored name to match exactly.
                        HtGlobal.Add(stKeyString, vecParamList);
                    }
                    //*****************************
                    //Binding Values to ComboBoxes Start

                    ArrayList MainparamList = (ArrayList)HtGlobal["MainWindow"];
                    // The array has one slot per stored value, indexed like MainparamList. Values
                    // whose resource text is empty are neither added to the combo box nor written,
                    // so their slots stay null and combo positions can differ from array
                    // positions.
                    m_arrMainWindow = new String[MainparamList.Count];
                    for (int nIndex = 0; nIndex < MainparamList.Count; nIndex++)
                    {

                        // The shown text is the resource "MainWindow." + value in the current
                        // culture; an empty resource string leaves that value out.
                        if (ResourceHandler.GetValue("MainWindow." + Convert.ToString(MainparamList[nIndex]),
                            Globals.GetInstance().Culture) != "")
                        {
                            m_cboMainWindow.Items.Add(ResourceHandler.GetValue("MainWindow." + Convert.ToString(MainparamList[nIndex]),
                         Globals.GetInstance().Culture));
                            m_arrMainWindow[nIndex] = Convert.ToString(MainparamList[nIndex]);
                        }
                    }

                    // The user's stored value picks the shown text through the same resource key.
                    // The cast throws if the stored value is DBNull rather than a string.
                    strRM1 = (String)htUser["MainWindow"];



                    m_cboMainWindow.Text = ResourceHandler.GetValue("MainWindow." + strRM1,
                           Globals.GetInstance().Culture);
                    // m_strMainWindow keeps the text as loaded. The other m_str and m_b fields
                    // below do the same for their controls.
                    m_strMainWindow = m_cboMainWindow.Text;

                    // The driver, vehicle, site and field separator combo boxes repeat the main
                    // window steps, each with its own resource prefix and array. Each of these
                    // names must be present in HtGlobal, or Count on a null list throws.
                    ArrayList DriverNameparamList = (ArrayList)HtGlobal["DriverReferenceName"];
                    m_arrDriverReferenceName = new String[DriverNameparamList.Count];
                    for (int nIndex = 0; nIndex < DriverNameparamList.Count; nIndex++)
                    {

                        if (ResourceHandler.GetValue("DriverReferenceName" + "." + Convert.ToString(DriverNameparamList[nIndex]),
                            Globals.GetInstance().Culture) != "")
                        {
                            m_cboDriverName.Items.Add(ResourceHandler.GetValue("DriverReferenceName" + "." + Convert.ToString(DriverNameparamList[nIndex]),
                       Globals.GetInstance().Culture));
                            m_arrDriverReferenceName[nIndex] = Convert.ToString(DriverNameparamList[nIndex]);
                        }
                    }
                    // The stored driver choice is looked up under the prefix
                    // "DriverReferenceName." in the same way.
                    strRM2 = (String)htUser["DriverReferenceName"];



                    m_cboDriverName.Text = ResourceHandler.GetValue("DriverReferenceName" + "." + strRM2,
                           Globals.GetInstance().Culture);
                    m_strDriverName = m_cboDriverName.Text;

                    ArrayList VehicleparamList = (ArrayList)HtGlobal["VehicleRegistrationDisplay"];
                    m_arrVehicleRegistrationDisplay = new String[VehicleparamList.Count];
                    for (int nIndex = 0; nIndex < VehicleparamList.Count; nIndex++)
                    {
                        if (ResourceHandler.GetValue("VehicleRegistrationDisplay." + Convert.ToString(VehicleparamList[nIndex]),
                            Globals.GetInstance().Culture) != "")
                        {
                            m_cboVehicleRegistration.Items.Add(ResourceHandler.GetValue("VehicleRegistrationDisplay." + Convert.ToString(VehicleparamList[nIndex]),
                       Globals.GetInstance().Culture));
                            m_arrVehicleRegistrationDisplay[nIndex] = Convert.ToString(VehicleparamList[nIndex]);
                        }
                    }

                    strRM3 = (String)htUser["VehicleRegistrationDisplay"];
                    m_cboVehicleRegistration.Text = ResourceHandler.GetValue("VehicleRegistrationDisplay." + strRM3,
                          Globals.GetInstance().Culture);
                    m_strVehicleDisplay = m_cboVehicleRegistration.Text;

                    ArrayList SiteparamList = (ArrayList)HtGlobal["SiteDisplay"];
                    m_arrSiteDisplay = new String[SiteparamList.Count];
                    for (int nIndex = 0; nIndex < SiteparamList.Count; nIndex++)
                    {

                        if (ResourceHandler.GetValue("SiteDisplay" + "." + Convert.ToString(SiteparamList[nIndex]),
                            Globals.GetInstance().Culture) != "")
                        {
                            m_cboSiteDisplay.Items.Add(ResourceHandler.GetValue("SiteDisplay" + "." + Convert.ToString(SiteparamList[nIndex]),
                        Globals.GetInstance().Culture));
                            m_arrSiteDisplay[nIndex] = Convert.ToString(SiteparamList[nIndex]);
                        }
                    }

                    strRM4 = (String)htUser["SiteDisplay"];
                    m_cboSiteDisplay.Text = ResourceHandler.GetValue("SiteDisplay" + "." + strRM4,
                          Globals.GetInstance().Culture);
                    m_strSiteDisplay = m_cboSiteDisplay.Text;

                    // The field separator list is the last of the combo boxes; its shown text is
                    // kept in m_strFieldSeperator.
                    ArrayList FieldSeptparamList = (ArrayList)HtGlobal["FieldSeperator"];
                    m_arrFieldSeperator = new String[FieldSeptparamList.Count];
                    for (int nIndex = 0; nIndex < FieldSeptparamList.Count; nIndex++)
                    {

                        if (ResourceHandler.GetValue("FieldSeperator" + "." + Convert.ToString(FieldSeptparamList[nIndex]),
                            Globals.GetInstance().Culture) != "")
                        {
                            m_cboFieldSeperator.Items.Add(ResourceHandler.GetValue("FieldSeperator" + "." + Convert.ToString(FieldSeptparamList[nIndex]),
                        
                           Globals.GetInstance().Culture));
                            m_arrFieldSeperator[nIndex] = Convert.ToString(FieldSeptparamList[nIndex]);
                        }
                    }

                    strRM5 = (String)htUser["FieldSeperator"];
                    m_cboFieldSeperator.Text = ResourceHandler.GetValue("FieldSeperator" + "." + strRM5,
                          Globals.GetInstance().Culture);
                    m_strFieldSeperator = m_cboFieldSeperator.Text;


                    //Binding Values to ComboBoxes End
                    //*************************************************************
                    //Binding Other Parameter Values Start
                    //-> Background Color
                    string myKey = (string)htUser["BackgroundColor"];
                    // Colours are stored as comma-separated components. For example "255,128,0"
                    // gives R1 = 255, G1 = 128, B1 = 0. Tokens after the third are ignored, and
                    // byte.Parse throws on values above 255 or on text that is not a number.
                    String stkTokenizerString = myKey;
                    StringTokenizer stringTokenizer = new StringTokenizer(stkTokenizerString, new char[] { ',' });
                    int nTokenIndex = 0;
                    foreach (String stkElement in stringTokenizer)
                    {
                        switch (nTokenIndex)
                        {
                            case 0:
                                R1 = byte.Parse(stkElement);
                                break;
                            case 1:
                                G1 = byte.Parse(stkElement);
                                break;
                            case 2:
                                B1 = byte.Parse(stkElement);
                                break;
                            default:
                                break;
                        }
                        nTokenIndex++;
                    }
                    // With three arguments, Color.FromArgb gives an opaque colour; its components
                    // are then read back into the m_bBackGroundC fields.
                    m_txtBackgroundColour.BackColor = System.Drawing.Color.FromArgb(R1, G1, B1);
                    m_bBackGroundCR = m_txtBackgroundColour.BackColor.R;
                    m_bBackGroundCG = m_txtBackgroundColour.BackColor.G;
                    m_bBackGroundCB = m_txtBackgroundColour.BackColor.B;
                    //-> Text Color
                    myKey = (string)htUser["TextColor"];
                    stkTokenizerString = myKey;
                    stringTokenizer = new StringTokenizer(stkTokenizerString, new char[] { ',' });
                    nTokenIndex = 0;
                    foreach (String stkElement in stringTokenizer)
                    {
                        switch (nTokenIndex)
                        {
                            case 0:
                                R1 = byte.Parse(stkElement);
                                break;
                            case 1:
                                G1 = byte.Parse(stkElement);
                                break;
                            case 2:
                                B1 = byte.Parse(stkElement);
                                break;
                            default:
                                break;
                        }
                        nTokenIndex++;
                    }
                    m_txtTextColour.BackColor = System.Drawing.Color.FromArgb(R1, G1, B1);
                    m_bTextColorCR = m_txtTextColour.BackColor.R;
                    m_bTextColorCG = m_txtTextColour.BackColor.G;
                    m_bTextColorCB = m_txtTextColour.BackColor.B;
                    //Marking Color
                    myKey = (string)htUser["MarkingColor"];
                    stkTokenizerString = myKey;
                    stringTokenizer = new StringTokenizer(stkTokenizerString, new char[] { ',' });
                    nTokenIndex = 0;
                    foreach (String stkElement in stringTokenizer)
                    {
                        switch (nTokenIndex)
                        {
                            case 0:
                                R1 = byte.Parse(stkElement);
                                break;
                            case 1:
                                G1 = byte.Parse(stkElement);
                                break;
                            case 2:
                                B1 = byte.Parse(stkElement);
                                break;
                            default:
                                break;
                        }
                        nTokenIndex++;
                    }
                    m_txtMarkingColour.BackColor = System.Drawing.Color.FromArgb(R1, G1, B1);
                    m_bMarkingColorCR = m_txtMarkingColour.BackColor.R;
                    m_bMarkingColorCG = m_txtMarkingColour.BackColor.G;
                    m_bMarkingColorCB = m_txtMarkingColour.BackColor.B;
                    //SelectionColor
                    myKey = (string)htUser["SelectionColor"];
                    stkTokenizerString = myKey;
                    stringTokenizer = new StringTokenizer(stkTokenizerString, new char[] { ',' });
                    nTokenIndex = 0;
                    foreach (String stkElement in stringTokenizer)
                    {
                        switch (nTokenIndex)
                        {
                            case 0:
                                R1 = byte.Parse(stkElement);
                                break;
                            case 1:
                                G1 = byte.Parse(stkElement);
                                break;
                            case 2:
                                B1 = byte.Parse(stkElement);
                                break;
                            default:
                                break;
                        }
                        nTokenIndex++;
                    }
                    m_txtSelectionColour.BackColor = System.Drawing.Color.FromArgb(R1, G1, B1);
                    m_bSelectionColorCR = m_txtSelectionColour.BackColor.R;
                    m_bSelectionColorCG = m_txtSelectionColour.BackColor.G;
                    m_bSelectionColorCB = m_txtSelectionColour.BackColor.B;
                    //AbbrForDriving
                    myKey = (string)htUser["AbbrForDriving"];
                    stkTokenizerString = myKey;
                    stringTokenizer = new StringTokenizer(stkTokenizerString, new char[] { ',' });
                    nTokenIndex = 0;
                    foreach (String stkElement in stringTokenizer)
                    {
                        switch (nTokenIndex)
                        {
                            case 0:
                                R1 = byte.Parse(stkElement);
                                break;
                            case 1:
                                G1 = byte.Parse(stkElement);
                                break;
                            case 2:
                                B1 = byte.Parse(stkElement);
                                break;
                            default:
                                break;
                        }
                        nTokenIndex++;
                    }
                    // The abbreviation boxes show only their colour; their Text is cleared further
                    // down.
                    m_txtAbbrDriving.BackColor = System.Drawing.Color.FromArgb(R1, G1, B1);
                    m_bAbbrDrivingCR = m_txtAbbrDriving.BackColor.R;
                    m_bAbbrDrivingCG = m_txtAbbrDriving.BackColor.G;
                    m_bAbbrDrivingCB = m_txtAbbrDriving.BackColor.B;
                    // AddrForActiveTime
                    myKey = (string)htUser["AddrForActiveTime"];
                    stkTokenizerString = myKey;
                    stringTokenizer = new StringTokenizer(stkTokenizerString, new char[] { ',' });
                    nTokenIndex = 0;
                    foreach (String stkElement in stringTokenizer)
                    {
                        switch (nTokenIndex)
                        {
                            case 0:
                                R1 = byte.Parse(stkElement);
                                break;
                            case 1:
                                G1 = byte.Parse(stkElement);
                                break;
                            case 2:
                                B1 = byte.Parse(stkElement);
                                break;
                            default:
                                break;
                        }
                        nTokenIndex++;
                    }
                    m_txtAbbrActiveTime.BackColor = System.Drawing.Color.FromArgb(R1, G1, B1);
                    m_bAbbrActiveCR = m_txtAbbrActiveTime.BackColor.R;
                    m_bAbbrActiveCG = m_txtAbbrActiveTime.BackColor.G;
                    m_bAbbrActiveCB = m_txtAbbrActiveTime.BackColor.B;
                    //AbbrForPassiveTime
                    myKey = (string)htUser["AbbrForPassiveTime"];
                    stkTokenizerString = myKey;
                    stringTokenizer = new StringTokenizer(stkTokenizerString, new char[] { ',' });
                    nTokenIndex = 0;
                    foreach (String stkElement in stringTokenizer)
                    {
                        switch (nTokenIndex)
                        {
                            case 0:
                                R1 = byte.Parse(stkElement);
                                break;
                            case 1:
                                G1 = byte.Parse(stkElement);
                                break;
                            case 2:
                                B1 = byte.Parse(stkElement);
                                break;
                            default:
                                break;
                        }
                        nTokenIndex++;
                    }
                    m_txtAbbrPassiveTime.BackColor = System.Drawing.Color.FromArgb(R1, G1, B1);
                    m_bAbbrPassiveCR = m_txtAbbrPassiveTime.BackColor.R;
                    m_bAbbrPassiveCG = m_txtAbbrPassiveTime.BackColor.G;
                    m_bAbbrPassiveCB = m_txtAbbrPassiveTime.BackColor.B;
                    //AbbrForRestingTime
                    myKey = (string)htUser["AbbrForRestingTime"];
                    stkTokenizerString = myKey;
                    stringTokenizer = new StringTokenizer(stkTokenizerString, new char[] { ',' });
                    nTokenIndex = 0;
                    foreach (String stkElement in stringTokenizer)
                    {
                        switch (nTokenIndex)
                        {
                            case 0:
                                R1 = byte.Parse(stkElement);
                                break;
                            case 1:
                                G1 = byte.Parse(stkElement);
                                break;
                            case 2:
                                B1 = byte.Parse(stkElement);
                                break;
                            default:
                                break;
                        }
                        nTokenIndex++;
                    }
                    m_txtRestingTime.BackColor = System.Drawing.Color.FromArgb(R1, G1, B1);
                    m_bAbbrRestingCR = m_txtRestingTime.BackColor.R;
                    m_bAbbrRestingCG = m_txtRestingTime.BackColor.G;
                    m_bAbbrRestingCB = m_txtRestingTime.BackColor.B;

                    // The four abbreviation text boxes are emptied, and their m_str fields record
                    // the empty text.
                    m_txtAbbrDriving.Text = "";
                    m_strDriving = m_txtAbbrDriving.Text;
                    m_txtAbbrActiveTime.Text = "";
                    m_strActive = m_txtAbbrActiveTime.Text;
                    m_txtAbbrPassiveTime.Text = "";
                    m_strPassive = m_txtAbbrPassiveTime.Text;
                    m_txtRestingTime.Text = "";
                    m_strResting = m_txtRestingTime.Text;

                    // ShowHint 
                    bShowHint = Convert.ToBoolean(htUser["Hint"]);
                    m_chkShow.Checked = bShowHint;
                    m_bHint = m_chkShow.Checked;
                    // AutoSave
                    bAutoSave = Convert.ToBoolean(htUser["AutoSave"]);
                    m_chkAutoSave.Checked = bAutoSave;
                    m_bAutoSave = m_chkAutoSave.Checked;
                    // DirDriverReport
                    strRM7 = htUser["DirDriverReport"] as string;
                    if (htUser["DirDriverReport"] == DBNull.Value || strRM7 == "")
                    {
                        // Fallback: the TISOffice_HOME value returned by
                        // RegistryHandler.ReadValueLM with "\Export" added, so a home value H
                        // becomes H\Export.
                        string strDirReport = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                        strRM7 = strDirReport + '\\' + "Export";
                        m_txtDirectorydriverReports.Text = strRM7;
                        m_strDirDriverReport = m_txtDirectorydriverReports.Text;
                    }
                    else
                    {
                        // A stored non-empty string is used as it is. A key missing from htUser
                        // reads as null, which is neither DBNull nor "", so it also lands here and
                        // sets the text from null.
                        strRM7 = (string)htUser["DirDriverReport"];
                        m_txtDirectorydriverReports.Text = strRM7;
                        m_strDirDriverReport = m_txtDirectorydriverReports.Text;
                    }
                    // DirVehicleReport
                    strRM8 = htUser["DirVehicleReport"] as string;
                    // The vehicle, security, master data export and import directories follow the
                    // same fallback rule as the driver report directory.
                    if (htUser["DirVehicleReport"] == DBNull.Value || strRM8 == "")
                    {
                        string strDirReport = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                        strRM8 = strDirReport + '\\' + "Export";
                        m_txtDirectoryVehicleReports.Text = strRM8;
                        m_strDirVehicleReport = m_txtDirectoryVehicleReports.Text;
                    }
                    else
                    {
                        strRM8 = (string)htUser["DirVehicleReport"];
                        m_txtDirectoryVehicleReports.Text = strRM8;
                        m_strDirVehicleReport = m_txtDirectoryVehicleReports.Text;
                    }
                    // DirSecurityReport
                    strRM9 = htUser["DirSecurityReport"] as string;
                    if (htUser["DirSecurityReport"] == DBNull.Value || strRM9 == "")
                    {
                        string strDirReport = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                        strRM9 = strDirReport + '\\' + "Export";
                        m_txtDirectorySecurityReports.Text = strRM9;
                        m_strDirSecurityReport = m_txtDirectorySecurityReports.Text;
                    }
                    else
                    {
                        strRM9 = (string)htUser["DirSecurityReport"];
                        m_txtDirectorySecurityReports.Text = strRM9;
                        m_strDirSecurityReport = m_txtDirectorySecurityReports.Text;
                    }
                    // DirArchiveReport
                    strRM10 = Convert.ToString(htUser["DirArchiveReport"]);
                    strRM10 = strRM10.Trim();
                    if (htUser["DirArchiveReport"] == DBNull.Value || strRM10 == "")
                    {
                        String strDirReport = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                        strRM10 = strDirReport + '\\' + "Export";
                        m_txtDirectoryArchiveReports.Text = strRM10;
                        m_strDirArchiveReport = m_txtDirectoryArchiveReports.Text;
                    }
                    else
                    {
                        // This branch reads the raw stored value again, so any spaces around it
                        // are kept in the text box.
                        strRM10 = (string)htUser["DirArchiveReport"];
                        m_txtDirectoryArchiveReports.Text = strRM10;
                        m_strDirArchiveReport = m_txtDirectoryArchiveReports.Text;
                    }
                    // DirMasterDataExport
                    strRM11 = htUser["DirMasterDataExport"] as string;
                    if (htUser["DirMasterDataExport"] == DBNull.Value || strRM11 == "")
                    {
                        String strDirReport = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                        strRM11 = strDirReport + '\\' + "Export";
                        m_txtDirectoryExport.Text = strRM11;
                        m_strDirMasterDataExport = m_txtDirectoryExport.Text;
                    }
                    else
                    {
                        strRM11 = (string)htUser["DirMasterDataExport"];
                        m_txtDirectoryExport.Text = strRM11;
                        m_strDirMasterDataExport = m_txtDirectoryExport.Text;
                    }
                    // DirMasterDataImport
                    strRM12 = htUser["DirMasterDataImport"] as string;
                    if (htUser["DirMasterDataImport"] == DBNull.Value || strRM12 == "")
                    {
                        String strDirReport = RegistryHandler.ReadValueLM("TISOffice_HOME", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
                        // The import directory falls back to the home value with "\Import" added
                        // instead of "\Export".
                        strRM12 = strDirReport + '\\' + "Import";
                        m_txtDirectoryImport.Text = strRM12;
                        m_strDirMasterDataImport = m_txtDirectoryImport.Text;
                    }
                    else
                    {
                        strRM12 = (string)htUser["DirMasterDataImport"];
                        m_txtDirectoryImport.Text = strRM12;
                        m_strDirMasterDataImport = m_txtDirectoryImport.Text;
                    }

                    // Passenger
                    isPassenger = Convert.ToBoolean(htUser["Passenger"]);
                    m_optPassenger.Checked = isPassenger;
                    m_bPassenger = m_optPassenger.Checked;
                    // Others
                    isOthers = Convert.ToBoolean(htUser["Others"]);
                    m_optOthers.Checked = isOthers;
                    m_bOthers = m_optOthers.Checked;

                   
                    // National
                    isNational = Convert.ToBoolean(htUser["National"]);
                    m_optNational.Checked = isNational;
                    m_bNational = m_optNational.Checked;
                    // International
                    isInternational = Convert.ToBoolean(htUser["International"]);
                    m_optInternational.Checked = isInternational;
                    m_bInterNational = m_optInternational.Checked;
                    // Regular
                    isRegular = Convert.ToBoolean(htUser["Regular"]);
                    m_optRegular.Checked = isRegular;
                    m_bRegular = m_optRegular.Checked;
                    // NonRegular
                    isNonRegular = Convert.ToBoolean(htUser["NonRegular"]);
                    m_optNonRegular.Checked = isNonRegular;
                    m_bNonRegular = m_optNonRegular.Checked;
                    // ShowDetails
                    promptShowDetails = Convert.ToBoolean(htUser["ShowDetails"]);
                    m_chkShowDetails.Checked = promptShowDetails;
                    m_bShowDetail = m_chkShowDetails.Checked;
                    // BreakUpReport
                    promptBreakUpReport = Convert.ToBoolean(htUser["PromptBreakDetails"]);
                    m_chkPromptBreakDetails.Checked = promptBreakUpReport;
                    m_bBreakDetail = m_chkPromptBreakDetails.Checked;
                    // JournyReport
                    promptJournyReport = Convert.ToBoolean(htUser["PromptJourneyDetails"]);
                    m_chkPromptJourneyDetails.Checked = promptJournyReport;
                    m_bJourneyDetail = m_chkPromptJourneyDetails.Checked;            
                   
                   
                    // Goods
                    isGoods = Convert.ToBoolean(htUser["Goods"]);
                    m_optGoods.Checked = isGoods;
                    m_bGoods = m_optGoods.Checked;
                    //Binding Other Parameter Values End
                    //**********************************************


                    m_bDirty = false;
                    // Stores which tab is selected at load time.
                    m_selectedIndexValue = m_tbcGeneralUserSettingsTab.SelectedIndex;
                    int Size = dsUserSettings.Tables["KT_PARAM_SETTINGS"].Rows.Count;
                    // Update dates are read from the fixed row positions 25, 0 and 18 of
                    // KT_PARAM_SETTINGS, so the query must return at least 26 rows in a fixed
                    // order. With fewer rows this throws and ends in the catch block.
                    dtFieldSepeartor = dsUserSettings.Tables["KT_PARAM_SETTINGS"].Rows[25]["KF_UPDATE_DATE"].ToString();
                    // Convert.ToDateTime parses the date text with the current culture; text it
                    // cannot read throws into the catch block.
                    dtFieldSepeartorDT = Convert.ToDateTime(dtFieldSepeartor);
                    
                    dtpage1 = dsUserSettings.Tables["KT_PARAM_SETTINGS"].Rows[0]["KF_UPDATE_DATE"].ToString();
                    dtpage1DT = Convert.ToDateTime(dtpage1);

                    dtpage2 = dsUserSettings.Tables["KT_PARAM_SETTINGS"].Rows[18]["KF_UPDATE_DATE"].ToString();
                    dtpage2DT = Convert.ToDateTime(dtpage2);


                }
                else if (result != 0)
                {
                    Logger.GetInstance().Log("Error :+Problem with Loading Multiple values in ComboBoxes", "LoadParameters", "UIGeneralUserSettings.cs.cs");
                    MessageBox.Show(ErrorHandler.GetErrorMessage(result, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",
                     Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else if (result1 != 0)
                {
                    Logger.GetInstance().Log("Error :+Problem with Loading Default values in ComboBoxes", "LoadParameters", "UIGeneralUserSettings.cs.cs");
                    MessageBox.Show(ErrorHandler.GetErrorMessage(result1, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",
                      Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

            }
            catch (Exception objException)
            {
                Logger.GetInstance().Log("Error :" + objException.Message, "LoadParameters",
                    "UIGeneralUserSettings.cs.cs");

                MessageBox.Show(ResourceHandler.GetValue("UsetrSetting.FailsToLoadPage", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }  
       /// <summary> 
        /// It is used to select the colour for the resting time
        /// </summary> 

        private void m_txtRestingTime_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                byte R, G, B;
                // The dialog opens on the text box's ForeColor, but the chosen colour is applied
                // to its BackColor.
                ColorDialog objCD = new ColorDialog();
                objCD.Color = m_txtRestingTime.ForeColor;
                // Only OK changes the box; cancelling leaves the previous BackColor in place.
                if (objCD.ShowDialog() == DialogResult.OK)
                {
                    m_txtRestingTime.BackColor = objCD.Color;
                }
                R = objCD.Color.R;
                G = objCD.Color.G;
                B = objCD.Color.B;
                objCD.AllowFullOpen = true;
                objCD.ShowHelp = true;
            }
            catch (Exception objException)
            {
                // An exception from opening the dialog is logged, and the user sees the
                // UserSetting.ColorBox message.
                Logger.GetInstance().Log("Error :" + objException.Message, "ToolTipUsage", "UIGeneralCompanySetting.cs");
                MessageBox.Show(ResourceHandler.GetValue("UserSetting.ColorBox", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
        }
        /// <summary> 
        /// It is used to select the background colour
        /// </summary> 
        private void m_txtBackgroundColour_Click(object sender, EventArgs e)
        {
            byte R, G, B;
            ColorDialog objCD = new ColorDialog();
            // As in the resting time handler, the dialog opens on ForeColor and only OK changes
            // BackColor.
            objCD.Color = m_txtBackgroundColour.ForeColor;
            if (objCD.ShowDialog() == DialogResult.OK)
            {
                m_txtBackgroundColour.BackColor = objCD.Color;
            }
            R = objCD.Color.R;
            G = objCD.Color.G;
            B = objCD.Color.B;
            objCD.AllowFullOpen = true;
            objCD.ShowHelp = true;
        }

    }
}
