using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.KISCAN.Common; // KISCAN common library
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer; // KISCAN Basic Business Layer
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI; // KISCAN Basic UI
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO; // KISCAN Basic VO

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// The Form UIUserUtilities is used to Change the Language And Modules and to Change the User Password. 
	/// </summary>
	public class UIUserUtilities : Form
	{
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		internal System.Windows.Forms.Button cmdOK;
		internal System.Windows.Forms.Button cmdPassword;
		internal System.Windows.Forms.Button cmdCancel;

		// hashtable to store languages
		private System.Collections.Hashtable m_arrModuleID;
		private System.Collections.Hashtable m_arrLanguageFiles;
		private System.Collections.Hashtable m_arrLanguageCodes;
		private System.Windows.Forms.Label lblModAccess;
		private System.Windows.Forms.TextBox txtUserRole;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label lblLanguage;
		private System.Windows.Forms.Label lblUserRole;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.ComboBox cboLanguage;
		private System.Windows.Forms.Label lblLang;
		private System.Windows.Forms.GroupBox grpModuleAccess;
		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.ComboBox cboModuleList;
		private System.Windows.Forms.Label lblModule;
		private System.Windows.Forms.PictureBox pbFlag;

		private System.Windows.Forms.CheckBox   m_chkShowPermissions;

		/// <summary>
		/// A member variable of class BOSecurity
		/// </summary>
		private BOSecurity m_SecurityBO;

		/// <summary>
		/// A member variable of class VOPrivileges
		/// </summary>
		private VOPrivileges m_RolePrivilegesVO;
		
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A member variable of class BOUtilities
		/// </summary>
		private BOUtilities m_boUtilities = null;

		/// <summary>
		/// A member variable of class string
		/// </summary>
		private string m_strSelectedModule = null;

		/// <summary>
		/// A member variable of class string
		/// </summary>
		private string m_strSelectedLanguage = null;

		/// <summary>
		/// A member variable of class string
		/// </summary>
		private string m_strPreviousLanguage = null;

		/// <summary>
		/// A member variable of class Int
		/// </summary>
		private int m_iModVar = 0;

		/// <summary>
		/// A member variable of class bool
		/// </summary>
		private bool bShowPermissionsFlag = false;
		
		/// <summary>
		/// A member variable of class Int
		/// </summary>
		private int m_iLangVar = 0;

		/// <summary>
		/// A member variable of class MainWindow
		/// </summary>
		private MainWindow m_AppWindow = null;

		/// <summary>
		/// A member variable of class bool
		/// </summary>
		private bool m_bResult = false;

		/// <summary>
		/// A member variable of class string
		/// </summary>
		private string m_strSessionStatus = null;

		/// <summary>
		/// A member variable of class Int
		/// </summary>
		private Int32 iMasterFields = 0;

		/// <summary>
		/// A member variable of class Int
		/// </summary>
		private int[] iInnerCount = null;

		/// <summary>
		/// A member variable of class Int
		/// </summary>
		private Int32 iSubMasterFields = 0;

		/// <summary>
		/// A member variable array of checkboxes
		/// </summary>
		private System.Windows.Forms.CheckBox[] chkMasterFeatures = null;

		/// <summary>
		/// A member variable array of checkboxes
		/// </summary>
		private System.Windows.Forms.CheckBox[] chkSubMasterFeatures = null;
		private System.Windows.Forms.ToolTip tpUtilityUser = new System.Windows.Forms.ToolTip();

		/// <summary>
		/// A member variable of class bool
		/// </summary>
		private static bool m_bDirty = false;

		/// <summary>
		/// // Sets the ToolTips 
		/// </summary>
		private void ToolTipUsage()
		{
			try 
			{
				Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "UIUserUtilities.cs");
				// Tooltips are set only when the "Hint" setting converts to true. If it is false,
				// tips set earlier stay in place.
				Boolean boolResult = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]); 
				if (boolResult)
				{
					// Delays are in milliseconds: the tip stays 5 seconds, appears after 10 ms and
					// reappears after 500 ms. ShowAlways keeps tips working while the form is not
					// active.
					tpUtilityUser.AutoPopDelay = 5000;
					tpUtilityUser.InitialDelay = 10;
					tpUtilityUser.ReshowDelay = 500;
					tpUtilityUser.ShowAlways = true;
					tpUtilityUser.SetToolTip(cmdCancel, ResourceHandler.GetValue("UtilityUser.ToolTipCancel", Globals.GetInstance().Culture));
					tpUtilityUser.SetToolTip(cmdOK, ResourceHandler.GetValue("UtilityUser.ToolTipOK", Globals.GetInstance().Culture));
					tpUtilityUser.SetToolTip(cmdPassword, ResourceHandler.GetValue("UtilityUser.ToolTipPassword", Globals.GetInstance().Culture));
				}
			}
			catch (Exception excep)
			{
				Logger.GetInstance().Log("Error :" + excep.Message, "ToolTipUsage", "UIUserUtilities.cs");
				// Display error message
				MessageBox.Show(ResourceHandler.GetValue("UtilityUser.ToolTip", Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		
		/// <summary>		
		/// This function is used to Clear the Controls in the Module Access Group Box,Read the Role privileges from Database and Display the Controls with the privileges retrieved from Database. 
		/// </summary>
		/// <param name="strModuleID">The moduleid.</param>
		/// <returns>0 if Success or other wise Value.</returns>
		private int DisplayUserPrivileges(string strModuleID)
		{		
			int iMaxWidth=0;
			Logger.GetInstance().Log("Enter Function", "DisplayUserPrivileges", "UIUserUtilities");
			grpModuleAccess.Controls.Clear();
			DataSet dsMasterFeatures = new DataSet();
			DataSet dsSubMasterFeatures = new DataSet();

			iMasterFields=m_SecurityBO.GetMasterPrivileges(strModuleID);
			iSubMasterFields=m_SecurityBO.GetSubMasterPrivileges(strModuleID);
			
			// Arrays are sized from the privilege counts reported for the module. A count of -1
			// signals a failed lookup, and allocating an array with that length throws, so that
			// error ends in the catch block rather than in the message below.
			chkMasterFeatures = new CheckBox[iMasterFields];
			chkSubMasterFeatures = new CheckBox[iSubMasterFields+1];
			// The sub-feature array has exactly one slot per counted sub-feature. The larger
			// allocation just above is replaced here and never used.
			chkSubMasterFeatures = new CheckBox[iSubMasterFields];
			iInnerCount = new int[iMasterFields];


			// Every slot is filled up front. The layout loop then only sets text, position and
			// state, and never has to check for null.
			for(int iCount=0; iCount < iMasterFields; iCount++)
			{
				chkMasterFeatures[iCount] = new System.Windows.Forms.CheckBox();
			}

			for(int jCount=0; jCount < iSubMasterFields; jCount++)
			{
				chkSubMasterFeatures[jCount] = new System.Windows.Forms.CheckBox();
			}

			try 
			{
				Label lblInitial = new Label();
				lblInitial.Width = 150;
				lblInitial.Height = 17;
				lblInitial.Font=new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
				lblInitial.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblInitial.Location = new Point (40 , 16);
				lblInitial.Text = ResourceHandler.GetValue("UtilityUser.ModuleAccess", Globals.GetInstance().Culture);

				// function to get the Features and the SubFeatures
				Int32 iError = m_SecurityBO.GetFeatures("1" , strModuleID ,ref dsMasterFeatures) ;
				int iCols = dsMasterFeatures.Tables[0].Columns.Count; //store the number of columns in the table
				// The feature query and both privilege counts must succeed before anything is
				// drawn. On failure the group box keeps only what Clear left, which is nothing.
				if (iError != 0 || iMasterFields == -1 || iSubMasterFields == -1)//the getMasterPrivilage or subfeatures is unsucc
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(iError, Globals.GetInstance().Culture), "KISCAN", MessageBoxButtons.OK, MessageBoxIcon.Error);
				} // if ((iError != 0) || (iRows == -1))
				else
				{
					grpModuleAccess.Controls.Add(lblInitial);

					//create a string to store the data from table
					string[] strList = new string[iCols];
					//retrieve the data from table and place it into the menu
					int iRows = dsMasterFeatures.Tables[0].Rows.Count; //store the number of rows in the table
					// With no feature rows the method returns success before the DoubleClick check
					// below, so the group box keeps whatever Enabled state it had before.
					if (iRows == 0)
					{
						Logger.GetInstance().Log("Error : No Data Found in the database", "DisplayUserPrivileges", "UIUserUtilities");
						return 0; 
					}
					// variables
					int iLeftLoc = 40;
					int iTopLoc = 48;
					// iInit marks the first row. Only that row records its group key without
					// moving the cursor back.
					int iInit = 1;
					int iOuter = 0;
					int iInner = 0;
					string strHolder = null;
					Boolean bMaxCount = true;

					//Privilage Key and Value
					string strOutputKey = null;
					string strFinalKey = null;
					int iPrivilegeValue  ;    
			
					/*variable created to display the 
			     * Submaster features below the Master features*/
					for (int iCount = 0; iCount < iMasterFields; iCount++)
						iInnerCount[iCount] = 0;
					// retrieve value from first table (outer datatable) . you retrieve the rows in a table by using the INDEXER with zero index (Index is 0)
					for(int iRowsCount = 0; iRowsCount < iRows; iRowsCount++)
					{
						for(int iColsCount=0; iColsCount < iCols; iColsCount++)
						{
							strList[iColsCount] = dsMasterFeatures.Tables[0].Rows[iRowsCount][iColsCount].ToString(); 
														
							// Column 0 is the group key, 1 starts a master entry, 2 is the master
							// resource name, 3 the sub-feature code, 4 the sub-feature name and 5 the
							// sub-feature resource name. Columns 2, 3 and 5 are read by index from
							// other cases, so they need no case of their own.
							switch (iColsCount)
							{
								case 2: //masterfeature column is not processed
									break;
								case 3: //masterfeaturekey column is not processed
									break;
								case 5: //subfeaturekey column is not processed
									break;
								default:
									// A new group key moves the cursor back by the 16-pixel indent
									// added after the previous master. This puts the next master
									// box in line with the earlier ones. A repeated key clears
									// bMaxCount, so rows of the same group add sub-features
									// without adding another master box.
									if (iColsCount == 0)
									{
										if(iInit == 1)
										{
											strHolder = strList[iColsCount];
											iInit++;
										}
										else if (strList[iColsCount] != strHolder)
										{
											iLeftLoc-=16;
											bMaxCount = true;
										}
										else
											bMaxCount = false;
										strHolder = strList[iColsCount]; 
									} // if (iColsCount == 0)
									
									// A master box is created only on the first row of each group
									// key.
									if (iColsCount == 1 && bMaxCount)
									{
										iTopLoc += 10;
										// Master captions are resource lookups on "UtilityUser."
										// plus the name in column 2. A blank result becomes a
										// single space, so the box is still added and still takes
										// up a row.
										chkMasterFeatures[iOuter].Text = ResourceHandler.GetValue("UtilityUser."+dsMasterFeatures.Tables[0].Rows[iRowsCount][2].ToString(), Globals.GetInstance().Culture);
										if(chkMasterFeatures[iOuter].Text == "")
											chkMasterFeatures[iOuter].Text = " " ;
										chkMasterFeatures[iOuter].Location = new Point(iLeftLoc ,  iTopLoc);
										chkMasterFeatures[iOuter].Font=new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Bold , GraphicsUnit.Point, ((Byte)(0)));
										chkMasterFeatures[iOuter].ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

										//set the width of the check box according to its size
										if (chkMasterFeatures[iOuter].Text.Length < 20)
											chkMasterFeatures[iOuter].Width = 200;
										else
											chkMasterFeatures[iOuter].Width = 210 + chkMasterFeatures[iOuter].Text.Length ;

										//initialise checkBox
										chkMasterFeatures[iOuter].Checked = false;
										chkMasterFeatures[iOuter].Enabled = false;

										// iOuter counts only the master boxes actually added.
										// Sub-feature counts are recorded against iOuter-1, the
										// most recently added master.
										if (chkMasterFeatures[iOuter].Text != "")
										{
											grpModuleAccess.Controls.Add(chkMasterFeatures[iOuter]);
											strFinalKey = dsMasterFeatures.Tables[0].Rows[iRowsCount][0].ToString();
											strOutputKey = dsMasterFeatures.Tables[0].Rows[iRowsCount][3].ToString();

											// get the privilege value from the database
											iPrivilegeValue = m_SecurityBO.GetPrivilegeValue(Globals.GetInstance().RoleCode, strModuleID, strFinalKey, strOutputKey); ;
											if (iPrivilegeValue == 1)
												chkMasterFeatures[iOuter].Checked = true;
											else
												chkMasterFeatures[iOuter].Checked = false;
											iOuter++;
										}
										
										// After a master the cursor steps 16 pixels right for its
										// sub-features and 25 pixels down.
										iLeftLoc+=16;
										iTopLoc+=25;
									}
									
									if (iColsCount == 4)
									{
										// Rows whose sub-feature name is null or blank add nothing
										// under the master.
										if (dsMasterFeatures.Tables[0].Rows[iRowsCount]["KF_SUBFEATURE_NAME"]!= null && (dsMasterFeatures.Tables[0].Rows[iRowsCount]["KF_SUBFEATURE_NAME"].ToString().Trim().Length != 0))
										{
											chkSubMasterFeatures[iInner].Text = ResourceHandler.GetValue("UtilityUser."+dsMasterFeatures.Tables[0].Rows[iRowsCount][iColsCount+1].ToString(), Globals.GetInstance().Culture);
											// A blank sub-feature caption becomes a single space.
											// It is then neither positioned nor added, and iInner
											// does not advance, so the next row reuses this slot.
											if(chkSubMasterFeatures[iInner].Text == "")
												chkSubMasterFeatures[iInner].Text = " " ;
											else
											{
												//code to fix the location of the checkbox
												chkSubMasterFeatures[iInner].Location = new Point(iLeftLoc+0, iTopLoc);
												chkSubMasterFeatures[iInner].Font=new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
												chkSubMasterFeatures[iInner].ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

												// set the width of the CheckBox control according to its text's length
												if (chkSubMasterFeatures[iInner].Text.Length <= 30)
												{
													chkSubMasterFeatures[iInner].Width = 262 ;
													if (iMaxWidth < chkSubMasterFeatures[iInner].Width)
														iMaxWidth = chkSubMasterFeatures[iInner].Width;
												}
												else if (chkSubMasterFeatures[iInner].Text.Length < 36)
												{
													chkSubMasterFeatures[iInner].Width = 262 + chkSubMasterFeatures[iInner].Text.Length ;
													if (iMaxWidth < chkSubMasterFeatures[iInner].Width)
														iMaxWidth = chkSubMasterFeatures[iInner].Width;
												}
												else if (chkSubMasterFeatures[iInner].Text.Length < 45)
												{
													// From 36 characters on, iMaxWidth is set to this
													// width even if an earlier entry in the column was
													// wider.
													chkSubMasterFeatures[iInner].Width = 262 + chkSubMasterFeatures[iInner].Text.Length ;
													iMaxWidth = chkSubMasterFeatures[iInner].Width;
												}
												else
												{
													chkSubMasterFeatures[iInner].Width = 300 + chkSubMasterFeatures[iInner].Text.Length ;
													iMaxWidth = chkSubMasterFeatures[iInner].Width;
												}											

												//initialise checkBox
												chkSubMasterFeatures[iInner].Checked = false;
												chkSubMasterFeatures[iInner].Enabled = false;

												//need to hide only one for each menu item
												if(dsMasterFeatures.Tables[0].Rows[iRowsCount]["KF_SUBFEATURE_KEY"].ToString().EndsWith("1")
													|| dsMasterFeatures.Tables[0].Rows[iRowsCount]["KF_SUBFEATURE_KEY"].ToString().EndsWith("2")
													|| dsMasterFeatures.Tables[0].Rows[iRowsCount]["KF_SUBFEATURE_KEY"].ToString().EndsWith("3"))
												{
													if (dsMasterFeatures.Tables[0].Rows[iRowsCount]["KF_MENU_NAME"].ToString() != System.DBNull.Value.ToString())
													{
														chkSubMasterFeatures[iInner].Visible = false ;
													}
												}
                                                
												// Captions set to a single space above never reach
												// this point. They branch off at the blank-text
												// check.
												if (chkSubMasterFeatures[iInner].Text != " ")
												{
													grpModuleAccess.Controls.Add(chkSubMasterFeatures[iInner]);
													strFinalKey = dsMasterFeatures.Tables[0].Rows[iRowsCount][0].ToString();
													strOutputKey = dsMasterFeatures.Tables[0].Rows[iRowsCount][3].ToString();

													// get the privilege value from the database
													iPrivilegeValue = m_SecurityBO.GetPrivilegeValue(Globals.GetInstance().RoleCode, strModuleID, strFinalKey, strOutputKey); ;
													if (iPrivilegeValue == 1)
														chkSubMasterFeatures[iInner].Checked = true;
													else
														chkSubMasterFeatures[iInner].Checked = false;
													iInner++;
													// Needs iOuter ≥ 1, meaning a master box must
													// already have been added before any sub-feature. A
													// sub-feature ahead of every master would index -1
													// and throw.
													iInnerCount[iOuter-1]++;
												}
                                                
												// Hidden entries skip the vertical advance with
												// continue, so the next visible box takes their
												// place. This check reads row iRowsCount, the row of
												// the box just added.
												if(dsMasterFeatures.Tables[0].Rows[iRowsCount]["KF_SUBFEATURE_KEY"].ToString().EndsWith("1")
													|| dsMasterFeatures.Tables[0].Rows[iRowsCount]["KF_SUBFEATURE_KEY"].ToString().EndsWith("2")
													|| dsMasterFeatures.Tables[0].Rows[iRowsCount]["KF_SUBFEATURE_KEY"].ToString().EndsWith("3"))
												{
													if (dsMasterFeatures.Tables[0].Rows[iRowsCount]["KF_MENU_NAME"].ToString() != System.DBNull.Value.ToString())
													{
														continue;
													}
													else
													{
														// Column wrap: once y passes 320, the next column
														// starts at the current x plus the widest box plus
														// 16 (for example 40+16+262+16=334), or plus 270
														// when no width was recorded. y restarts at 38 and
														// the step below makes it 58. iMaxWidth is reset for
														// the new column.
														if(iTopLoc > 320)
														{
															if (iMaxWidth != 0) 
																iLeftLoc += (iMaxWidth + 16);
															else 
																iLeftLoc += 270;

															iTopLoc = 38;
															iMaxWidth = 0;
														}

														// Each visible sub-feature takes 20 pixels
														// vertically.
														iTopLoc += 20;
													}
												}
												else
												{
													if(iTopLoc > 320)
													{
														if (iMaxWidth != 0) 
															iLeftLoc += (iMaxWidth + 16);
														else 
															iLeftLoc += 270;

														iTopLoc = 38;
														iMaxWidth = 0;
													}

													iTopLoc += 20;
												}												
                                                                                 
											} // else if (chkSubMasterFeatures[iInner].Text != "")
										} //if (dsMasterFeatures.Tables[0].Rows[iRowsCount]["KF_SUBFEATURE_NAME"]!= null && (dsMasterFeatures.Tables[0].Rows[iRowsCount]["KF_SUBFEATURE_NAME"].ToString().Trim().Length != 0))
									} // if (iColsCount == 4)
					
								break;
							} // switch (iColsCount)
						}
					}
				} // else (MasterList Fetched successfully

				// Enabling the Feature as it is to be Disabled in the DoubleClick 
				if(m_AppWindow.Globals.CurrentOperation == "DoubleClick")
					grpModuleAccess.Enabled = false;
				else
					grpModuleAccess.Enabled = true;
				
				return 0;						
			}// try
			catch (Exception e)
			{
				// Any failure while building the layout returns -1. AttachToContentPanel then
				// stops before focusing the field and setting tooltips.
				Logger.GetInstance().Log("Error : " + e.Message , "DisplayUserPrivileges1", "UIUserRoles");
				MessageBox.Show(ResourceHandler.GetValue("UtilityUser.GetPrivilageFailed", Globals.GetInstance().Culture), "KISCAN", MessageBoxButtons.OK, MessageBoxIcon.Error);
				MessageBox.Show(e.ToString());
				return -1;
			}
		} // DisplayUserPrivileges()

  
		/// <summary>
		/// This function is used to Get the Language List from the KISCANLanguage Table and Populate the Combo box Based on them. When the User Changes one of the Value in the Combo box,these are the events handled. The Associated Flag for the Language Selected is Retrieved and Displayed. Also the Status bar Colors are Changed. 
		/// </summary>
		/// <returns>It returns 0 if Success or non-zero value.</returns>
		private int GetLanguage()
		{
			Logger.GetInstance().Log("Enter Function", "GetLanguage", "UIUserUtilities");
			SqlDataReader sdrLanguage = null;
			try
			{
				//Get the language list
				int iRetVal = m_boUtilities.GetLanguageList(ref sdrLanguage);

				//List retrieval failed
				if (iRetVal != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(iRetVal, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return iRetVal;
				}//if (iRetVal != 0)

				int iFields = sdrLanguage.FieldCount; //store the number of fields in the table
				
		
				//There are no rows to read
				if (! sdrLanguage.HasRows) 
				{                    
					Logger.GetInstance().Log("Error : No Data Found in the Database", "GetLanguage", "UIUserUtilities");            
                    MessageBox.Show(ResourceHandler.GetValue("UtilityUser.NoLanguageFound", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					sdrLanguage.Close();
					return -1;
				} 
			
				//While there are records to read, add them to the combobox list
				while(sdrLanguage.Read())
				{
					// Both tables are keyed by the language description shown in the combo box. A
					// repeated description overwrites the earlier entry, but the combo box still
					// lists it twice.
					m_arrLanguageFiles[sdrLanguage["KF_LANG_DESC"]] = sdrLanguage["KF_FILE_CODE"];
					cboLanguage.Items.Add(sdrLanguage["KF_LANG_DESC"].ToString());                    
					m_arrLanguageCodes[sdrLanguage["KF_LANG_DESC"]] = sdrLanguage["KF_LANG_CODE"];
				}//while


				// Set the combobox items         
				IDictionaryEnumerator oEnumerator;
				oEnumerator = m_arrLanguageFiles.GetEnumerator();
                
				//variable to set to true or false
				bool bFlag = false;
				
				string sLanguage = null;  

				// The current culture is matched against the file codes. Hashtable order is not
				// defined, so if two languages share a file code, either one may be chosen.
				while (oEnumerator.MoveNext())
				{
					if (oEnumerator.Value.ToString() == Globals.GetInstance().Culture)
					{
						sLanguage = oEnumerator.Key.ToString();
						bFlag = true;
						break;	
					}
				}

				if (bFlag)
				{
					cboLanguage.DropDownStyle = ComboBoxStyle.DropDownList; 
					// m_iLangVar is set before Text is changed so that the SelectedIndexChanged
					// this triggers is ignored once and is not treated as a user choice.
					m_iLangVar = 1;					
					cboLanguage.Text = sLanguage;
					lblLanguage.Text = m_arrLanguageCodes[sLanguage].ToString();

					// The flag icon is IconLocation + the language code trimmed and upper-cased +
					// ".ICO"; for example code "en" loads "<IconLocation>EN.ICO". Invariant
					// culture keeps the upper-casing the same whatever the current UI culture is.
					pbFlag.Image = Image.FromFile(Globals.GetInstance().IconLocation + m_arrLanguageCodes[cboLanguage.Text.Trim()].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) + ".ICO" );
				}

					//Something is wrong as the language variable has acquired a different language key
				else
				{
					Logger.GetInstance().Log("Error : Error in getting the language in language list", "GetLanguage", "UIUserUtilities");
					MessageBox.Show(ResourceHandler.GetValue("UtilityUser.LanguageNotFound", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}//else
                sdrLanguage.Close();
				return 0;
			}//try
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : " + e.Message, "GetLanguage", "UIUserUtilities");
				MessageBox.Show(ResourceHandler.GetValue("UtilityUser.GetLanguageFailed", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}//catch
			finally
			{
				//close the datareader object.so that connection is also closed automatically
				sdrLanguage.Close();
			}
		}//GetLanguage


		/// <summary>
		/// The Module List is Retrieved from the KISCModule Table and Populate the Combo box Based on them.
		/// </summary>
		/// <returns>It returns 0 if Success or non-zero value.</returns>
		private int GetModuleList()
		{
			Logger.GetInstance().Log("Enter Function", "GetModuleList", "UIUserUtilities");
			SqlDataReader sdrModule = null;
			try
			{
				//Get the module list
				int iRetVal = m_boUtilities.GetModuleList(ref sdrModule);

				//List retrieval failed
				if (iRetVal != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(iRetVal, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return iRetVal;
				}//if (iRetVal != 0)

				int iFields = sdrModule.FieldCount; //store the number of fields in the table

				//create a string to store the data from table
				string[] sList = new string[iFields];

				//There are no rows to read
				if (! sdrModule.HasRows) 
				{                    
					Logger.GetInstance().Log("Error : No Data found in the Database", "GetModuleList", "UIUserUtilities");            
					MessageBox.Show(ResourceHandler.GetValue("UtilityUser.NoModuleFound", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					sdrModule.Close();
					return -1;
				} 
			
				//While there are records to read, add them to the combobox list
				while(sdrModule.Read())
				{					
					for (int iCounter = 0; iCounter < iFields; iCounter++)
					{
						// Column 0 is the module id and column 1 its resource name. The combo box
						// shows the translated name and m_arrModuleID maps that name back to the
						// id, so the keys depend on the current culture.
						sList[iCounter] = sdrModule[iCounter].ToString();
						
						if (iCounter == 1 )
						{
							sList[iCounter] = ResourceHandler.GetValue("Module." + sList[iCounter], Globals.GetInstance().Culture);
							m_arrModuleID[sList[iCounter].ToString()] = sList[iCounter - 1].ToString();
							cboModuleList.Items.Add(sList[iCounter].ToString());
						}
					}
				}//while
				cboModuleList.DropDownStyle = ComboBoxStyle.DropDownList; 
				// Suppresses the handler for the selection set just below, so loading the list
				// does not redraw privileges or write SessionInfo.
				m_iModVar = 1;
				
                // SessionInfo["ModuleId"] holds the translated display name, not the id. A name
                // not found in the list leaves the index at -1, and the check below falls back to
                // the first module.
                if (Globals.GetInstance().SessionInfo["ModuleId"] == System.DBNull.Value)
                {
                    cboModuleList.SelectedIndex = 0;
                }
                else
                {
                    cboModuleList.Text = Globals.GetInstance().SessionInfo["ModuleId"].ToString();
                }

                // HasRows was true above, so there is at least one item and index 0 exists.
                if (cboModuleList.SelectedIndex == -1)
                    cboModuleList.SelectedIndex = 0;
                      
				sdrModule.Close();
				return 0;
			}//try
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : " + e.Message, "GetModuleList", "UIUserUtilities");
				MessageBox.Show(ResourceHandler.GetValue("UtilityUser.GetModuleListFailed", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}//catch
			finally
			{
				//close the datareader object.so that connection is also closed automatically
				sdrModule.Close();
			}
		}//GetModuleList
		

		/// <summary>
		/// Sets the formatting for each control based on the globalsettings info
		/// </summary>
		/// <returns>It returns 0 if success or otherwise non-zero value </returns>
		private int InitializeSettings()
		{
			Logger.GetInstance().Log("Enter Function", "InitializeSettings", "UIUserUtilities");
			try
			{
				
				//Format the controls
				lblUserName.Font =  new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
				lblUserName.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				lblUserRole.Font =  new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
				lblUserRole.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				lblModule.Font =  new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
				lblModule.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				lblModAccess.Font =  new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
				lblModAccess.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				lblLang.Font =  new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
				lblLang.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				txtUserName.Font =  new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
				txtUserRole.Font =  new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));

				cboLanguage.Font=new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular , GraphicsUnit.Point, ((Byte)(0)));
				cboLanguage.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				cboModuleList.Font=new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular , GraphicsUnit.Point, ((Byte)(0)));
				cboModuleList.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				lblLanguage.Font=new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular , GraphicsUnit.Point, ((Byte)(0)));
				lblLanguage.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				cmdCancel.Font=new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), FontStyle.Regular, GraphicsUnit.Point , ((Byte)(0)));
				cmdCancel.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				cmdOK.Font=new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), FontStyle.Regular, GraphicsUnit.Point , ((Byte)(0)));
				cmdOK.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				cmdPassword.Font=new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"])), FontStyle.Regular , GraphicsUnit.Point , ((Byte)(0)));
				cmdPassword.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];

				m_chkShowPermissions.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
				m_chkShowPermissions.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];


				//add the text from resource files to each control
				lblUserName.Text = ResourceHandler.GetValue("UtilityUser.Username", Globals.GetInstance().Culture);
				lblUserRole.Text = ResourceHandler.GetValue("UtilityUser.UserRole", Globals.GetInstance().Culture);
				lblModule.Text = ResourceHandler.GetValue("UtilityUser.ModuelId", Globals.GetInstance().Culture);
				lblModAccess.Text = ResourceHandler.GetValue("UtilityUser.ModuleAccess", Globals.GetInstance().Culture);
				lblLang.Text = ResourceHandler.GetValue("UtilityUser.SelectedLanguage", Globals.GetInstance().Culture);

				cmdPassword.Text = ResourceHandler.GetValue("UtilityUser.Password", Globals.GetInstance().Culture);
				cmdCancel.Text = ResourceHandler.GetValue("UtilityUser.Cancel", Globals.GetInstance().Culture);
				cmdOK.Text = ResourceHandler.GetValue("UtilityUser.OK", Globals.GetInstance().Culture);
				m_chkShowPermissions.Text = ResourceHandler.GetValue("Setting.ShowPermissions", Globals.GetInstance().Culture);
				return 0;
			}
			catch (Exception e)
			{
				Logger.GetInstance().Log("Error : " + e.Message, "InitializeSettings", "UIUserUtilities");
				MessageBox.Show(ResourceHandler.GetValue("UtilityUser.FailedInitialization", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}
		}//InitializeSettings
		

		/// <summary>
		/// This is the constructor,which intiates the Initialscreen for Language and Module preferences
		/// </summary>
		public UIUserUtilities()
		{
			// Order matters: the language is loaded before m_strPreviousLanguage is captured, and
			// the settings and labels are applied before the module list is filled. Any failure
			// returns early and leaves the form partly initialised.
			try
			{
				//Required for Windows Form Designer support
				InitializeComponent1();
                
				//create a hashtable object to store language and module
				m_arrModuleID = new Hashtable();
				m_arrLanguageFiles = new Hashtable();
				m_arrLanguageCodes = new Hashtable();

			     
				//initiate bo
				m_boUtilities = new BOUtilities();
				m_SecurityBO = new BusinessLayer.BOSecurity();
                int iRetVal = 0;
				iRetVal = GetLanguage();
				if (iRetVal != 0)
					return;
				
				m_strPreviousLanguage = cboLanguage.Text;
				InitializeSettings();
				txtUserName.Text = Globals.UserCode;
				
				string sRoleName = null;
				int iReturn = m_boUtilities.GetRole(Globals.GetInstance().RoleCode, ref sRoleName);
				txtUserRole.Text = sRoleName;

				iRetVal = GetModuleList();
				if (iRetVal != 0)
					return;

				// GetPermission sets the check box, which runs CheckedChanged. The saved flag and
				// the dirty state are therefore set only after it, so a freshly opened form is not
				// dirty.
				GetPermission();

				bShowPermissionsFlag = m_chkShowPermissions.Checked;
				m_bDirty = false;
			}//try
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error : " + e.Message, "UIUserUtilities", "UIUserUtilities");
				MessageBox.Show(ResourceHandler.GetValue("UtilityUser.LoadFailed", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}//catch
		}//UIUserUtilities()

		/// <summary>
		/// Dispose of the object
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Controls moved to the host panels are not released here. Only the container's
			// components are disposed.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent1()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UIUserUtilities));
			this.panelCountryIdentifier = new System.Windows.Forms.Panel();
			this.panelContentNavBar = new System.Windows.Forms.Panel();
			this.cmdPassword = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
            this.lblModAccess = new System.Windows.Forms.Label();
			this.txtUserRole = new System.Windows.Forms.TextBox();
			this.txtUserName = new System.Windows.Forms.TextBox();
			pbFlag = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.lblUserRole = new System.Windows.Forms.Label();
			this.lblUserName = new System.Windows.Forms.Label();
			this.cboLanguage = new System.Windows.Forms.ComboBox();
			this.lblLang = new System.Windows.Forms.Label();
			this.grpModuleAccess = new System.Windows.Forms.GroupBox();
			this.pnlContent = new System.Windows.Forms.Panel();
			this.cboModuleList = new System.Windows.Forms.ComboBox();
			this.lblModule = new System.Windows.Forms.Label();
			this.m_chkShowPermissions = new System.Windows.Forms.CheckBox();
			this.panelContentNavBar.SuspendLayout();
			this.pnlContent.SuspendLayout();
			this.SuspendLayout();
			this.panelCountryIdentifier.BackColor = Color.FromArgb(254, 153, 0);
			this.panelCountryIdentifier.Name = "panelCountryIdentifier";
			this.panelCountryIdentifier.TabIndex = 34;
			this.panelContentNavBar.BackColor = Color.FromArgb(51, 102, 153);
			this.panelContentNavBar.Controls.Add(this.cmdPassword);
			this.panelContentNavBar.Controls.Add(this.cmdOK);
			this.panelContentNavBar.Controls.Add(this.cmdCancel);
			this.panelContentNavBar.Name = "panelContentNavBar";
			this.panelContentNavBar.TabIndex = 32;
			// cmdPassword
			this.cmdPassword.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdPassword.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdPassword.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "password1.gif");
			this.cmdPassword.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdPassword.Location = new System.Drawing.Point(152, 8);
			this.cmdPassword.Name = "cmdPassword";
			this.cmdPassword.Size = new System.Drawing.Size(130, 40);
			this.cmdPassword.TabIndex = 7;
			this.cmdPassword.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdPassword.Click += new System.EventHandler(this.CmdPasswordClick);
			// 
			// cmdOK
			// 
			this.cmdOK.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdOK.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdOK.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "OK.ico");
			this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdOK.Location = new System.Drawing.Point(8, 7);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(68, 40);
			this.cmdOK.TabIndex = 6;
			this.cmdOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdOK.Click += new System.EventHandler(this.CmdOKClick);
			// 
			// cmdCancel
			// 
			this.cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.cmdCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdCancel.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "cancel.ico");
			this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdCancel.Location = new System.Drawing.Point(80, 7);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(68, 40);
			this.cmdCancel.TabIndex = 5;
			this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdCancel.Click += new System.EventHandler(this.CmdCancelClick);
			// 
			// lblModAccess
			// 
			this.lblModAccess.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblModAccess.Location = new System.Drawing.Point(40, 16);
			this.lblModAccess.Name = "lblModAccess";
			this.lblModAccess.Size = new System.Drawing.Size(115, 17);
			this.lblModAccess.TabIndex = 9;
			// 
			// txtUserRole
			// 
			this.txtUserRole.BackColor = System.Drawing.SystemColors.Window;
			this.txtUserRole.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtUserRole.Location = new System.Drawing.Point(520, 19);
			this.txtUserRole.MaxLength = 40;
			this.txtUserRole.Name = "txtUserRole";
			this.txtUserRole.ReadOnly = true;
			this.txtUserRole.Size = new System.Drawing.Size(122, 22);
			this.txtUserRole.TabIndex = 2;
			this.txtUserRole.Text = "";
			// 
			// txtUserName
			// 
			this.txtUserName.BackColor = System.Drawing.SystemColors.Window;
			this.txtUserName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtUserName.Location = new System.Drawing.Point(208, 19);
			this.txtUserName.MaxLength = 50;
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.ReadOnly = true;
			this.txtUserName.Size = new System.Drawing.Size(120, 22);
			this.txtUserName.TabIndex = 1;
			this.txtUserName.Text = "";
			// 
			// pbFlag
			// 
			pbFlag.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			pbFlag.Image = ((System.Drawing.Image)(resources.GetObject("pbFlag.Image")));
			
			pbFlag.Location = new System.Drawing.Point(680, 56);
			pbFlag.Name = "pbFlag";
			pbFlag.Size = new System.Drawing.Size(24, 18);
			pbFlag.TabIndex = 21;
			pbFlag.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(20, 19);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(24, 22);
			this.pictureBox2.TabIndex = 19;
			this.pictureBox2.TabStop = false;
			// 
			// lblLanguage
			// 
			this.lblLanguage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblLanguage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLanguage.Location = new System.Drawing.Point(712, 56);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(40, 18);
			this.lblLanguage.TabIndex = 18;
			// 
			// lblUserRole
			// 
			this.lblUserRole.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUserRole.Location = new System.Drawing.Point(376, 19);
			this.lblUserRole.Name = "lblUserRole";
			this.lblUserRole.Size = new System.Drawing.Size(128, 16);
			this.lblUserRole.TabIndex = 17;
			// 
			// lblUserName
			// 
			this.lblUserName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUserName.Location = new System.Drawing.Point(52, 19);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(140, 15);
			this.lblUserName.TabIndex = 16;
			// 
			// cboLanguage
			// 
			this.cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLanguage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboLanguage.ItemHeight = 16;
			this.cboLanguage.Location = new System.Drawing.Point(520, 51);
			this.cboLanguage.Name = "cboLanguage";
			this.cboLanguage.Size = new System.Drawing.Size(149, 24);
			this.cboLanguage.TabIndex = 4;
			this.cboLanguage.SelectedIndexChanged += new System.EventHandler(this.CboLanguageSelectedIndexChanged);
			// 
			// lblLang
			// 
			this.lblLang.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLang.Location = new System.Drawing.Point(376, 56);
			this.lblLang.Name = "lblLang";
			this.lblLang.Size = new System.Drawing.Size(218, 18);
			this.lblLang.TabIndex = 14;
			// 
			// grpModuleAccess
			// 
			this.grpModuleAccess.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpModuleAccess.Location = new System.Drawing.Point(20, 75);
			this.grpModuleAccess.Name = "grpModuleAccess";
			this.grpModuleAccess.Size = new System.Drawing.Size(1246, 442);
			this.grpModuleAccess.TabIndex = 13;
			this.grpModuleAccess.TabStop = false;
			// 
			// pnlContent
			// 
			this.pnlContent.AutoScroll = true;
			this.pnlContent.Controls.Add(this.txtUserRole);
			this.pnlContent.Controls.Add(this.txtUserName);
			this.pnlContent.Controls.Add(pbFlag);
			this.pnlContent.Controls.Add(this.pictureBox2);
			this.pnlContent.Controls.Add(this.lblLanguage);
			this.pnlContent.Controls.Add(this.lblUserRole);
			this.pnlContent.Controls.Add(this.lblUserName);
			this.pnlContent.Controls.Add(this.cboLanguage);
			this.pnlContent.Controls.Add(this.lblLang);
			this.pnlContent.Controls.Add(this.grpModuleAccess);
			this.pnlContent.Controls.Add(this.cboModuleList);
			this.pnlContent.Controls.Add(this.lblModule);
			this.pnlContent.Controls.Add(this.m_chkShowPermissions);
			this.pnlContent.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.TabIndex = 35;
			// 
			// cboModuleList
			// 
			this.cboModuleList.BackColor = System.Drawing.SystemColors.Window;
			this.cboModuleList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboModuleList.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboModuleList.ItemHeight = 16;
			this.cboModuleList.Location = new System.Drawing.Point(208, 51);
			this.cboModuleList.Name = "cboModuleList";
			this.cboModuleList.Size = new System.Drawing.Size(128, 24);
			this.cboModuleList.TabIndex = 3;
			this.cboModuleList.SelectedIndexChanged += new System.EventHandler(this.CboModuleListSelectedIndexChanged);
			// 
			// lblModule
			// 
			this.lblModule.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblModule.Location = new System.Drawing.Point(52, 56);
			this.lblModule.Name = "lblModule";
			this.lblModule.Size = new System.Drawing.Size(140, 16);
			this.lblModule.TabIndex = 20;
			// 
			// UIUserUtilities
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(840, 549);
			this.Controls.Add(this.pnlContent);
			this.Controls.Add(this.panelContentNavBar);
			this.Controls.Add(this.panelCountryIdentifier);
			this.Name = "UIUserUtilities";
			this.Text = "KISCAN";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.panelContentNavBar.ResumeLayout(false);
			this.pnlContent.ResumeLayout(false);
			this.ResumeLayout(false);
			// 
			// chkShowPermissions
			// 
			
			m_chkShowPermissions.Location = new System.Drawing.Point(36, 518);
			m_chkShowPermissions.Name = "m_chkShowPermissions";
			m_chkShowPermissions.Size = new System.Drawing.Size(500, 24);
			m_chkShowPermissions.TabIndex = 36;
			m_chkShowPermissions.TabStop = true;
			// Any later change to the check box is compared with bShowPermissionsFlag to decide
			// whether there is something unsaved.
			m_chkShowPermissions.CheckedChanged+=new System.EventHandler(m_chkShowPermissions_CheckedChanged);
		}
		
		/// <summary>
		/// Resulted Callback is used to return the result of the last save
		/// </summary>
		/// <param name="objRetVal">MessageBox type object</param>
		/// <returns>It returns a result boolean</returns>
		public object ResultedCallback(object objRetVal)
		{
			return m_bResult;
		}
		/// <summary>
		/// Receive Callback is used to display a Yes No Messagebox. On Yes , cmdOK is Returned. On No , Null is Returned. 
		/// </summary>
		/// <param name="objRetVal">Message Box Object</param>
		/// <returns>The cmdOK Button or null</returns>
		public object ReceiveCallback(object objRetVal)
		{
			// m_bDirty is static, so it is shared by every instance of this form.
			if (m_bDirty)
			{
				
				if (MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					return cmdOK;
				}
				else
				{
					return null;
				}
			}
			else return null;
			
		}

		/// <summary>
		/// AttachToContentPanel is called when navigated from the Main Menu. It wraps up the control and hands over the control.
		/// </summary>
		/// <param name="inAppWindow">The mainmenu object instance</param>
		/// <param name="inPanelContent">Ref parameter. The Panel in which the form has to be loaded</param>
		/// <param name="inPanelContentNavigation">Ref parameter. The Panel in which the buttons are placed</param>
		/// <param name="inPanelCountryIdentifier">Ref parameter. The panel for displaying the country</param>

		public void AttachToContentPanel(MainWindow inAppWindow, ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavigation, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			try
			{
               
				Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["UUS"]);
				
				m_AppWindow = inAppWindow;
				
				// The callbacks are registered before anything that can fail, so the host can
				// query this screen even if the privilege drawing fails.
				inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
				inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);

				// Country Identifier 
				inPanelCountryIdentifier.SuspendLayout();
				inPanelCountryIdentifier.Controls.Clear();
				inPanelCountryIdentifier.ResumeLayout();

				// Add Control to Content Panel
				inPanelContent.SuspendLayout();
				inPanelContent.Controls.Clear();

				inPanelContent.Controls.Add(this.txtUserRole);
				inPanelContent.Controls.Add(this.txtUserName);
				inPanelContent.Controls.Add(pbFlag);
				inPanelContent.Controls.Add(this.pictureBox2);
				inPanelContent.Controls.Add(this.lblLanguage);
				inPanelContent.Controls.Add(this.lblUserRole);
				inPanelContent.Controls.Add(this.lblUserName);
				inPanelContent.Controls.Add(this.cboLanguage);
				inPanelContent.Controls.Add(this.lblLang);
				inPanelContent.Controls.Add(this.grpModuleAccess);
				inPanelContent.Controls.Add(this.cboModuleList);
				inPanelContent.Controls.Add(this.lblModule);
				inPanelContent.Controls.Add(this.m_chkShowPermissions);
				
				inPanelContent.ResumeLayout();

				// Content Navigation
				inPanelContentNavigation.SuspendLayout();
				inPanelContentNavigation.Controls.Clear();
				inPanelContentNavigation.Controls.Add(this.cmdPassword);
				inPanelContentNavigation.Controls.Add(this.cmdOK);
				inPanelContentNavigation.Controls.Add(this.cmdCancel);
				inPanelContentNavigation.ResumeLayout();

				// The evaluation month is captured here so that Cancel can restore it after an OK
				// click has reformatted it.
				m_strSessionStatus = Convert.ToString(Globals.GetInstance().SessionInfo["EvaluationMonth"]);

				// Assumes the module list has a selected name that exists in m_arrModuleID. If the
				// lookup returns null, the call throws and the catch only logs it.
				int iRetVal = DisplayUserPrivileges(m_arrModuleID[cboModuleList.Text].ToString());
				if (iRetVal != 0)
					return;
				// focus on username text box
				txtUserName.Focus();

				// Fill Tooltip Description
				ToolTipUsage();
			}//try
			catch (Exception e)
			{
				Logger.GetInstance().Log("Exception: " + e.Message, "AttachToContentPanel", "UIUserUtilities");
			}
		}//AttachToContentPanel
		
		/// <summary>
		/// cboModuleListSelectedIndexChanged, is used when a module access is changed for the user.
		/// </summary>
		/// <param name="sender">The object.</param>
		/// <param name="e">The EventArgs.</param>
		/// <returns>void</returns>
		private void CboModuleListSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// When the flag is set, the event came from code that sets the selection. The flag is
			// cleared and nothing is redrawn.
			if (m_iModVar != 1)
			{
				Logger.GetInstance().Log("Enter Function", "CboModuleListSelectedIndexChanged", "UIUserUtilities");
				try
				{
					int iSelectedIndex; 
					//get the selected module
					iSelectedIndex = cboModuleList.SelectedIndex;
					string strModuleName = cboModuleList.Items[iSelectedIndex].ToString();
					
					// The selected display name is stored in the session so the selection can be
					// restored on Cancel and on the next load.
					Globals.GetInstance().SessionInfo["ModuleId"] = strModuleName;
                    
					//get the surrent language selected
					string strLangDesc = cboLanguage.Items[0].ToString();
                    
					if (strModuleName != "" && strLangDesc != "")
						DisplayUserPrivileges(m_arrModuleID[strModuleName].ToString());
				}//try
				catch (Exception ex)
				{
					Logger.GetInstance().Log("Error : " + ex.Message, "CboModuleListSelectedIndexChanged", "UIUserUtilities");
					MessageBox.Show(ResourceHandler.GetValue("UtilityUser.ModuleListError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}//catch
			}
			else
			{
				m_iModVar = 0;
			}
		}//cboModuleListSelectedIndexChanged

		/// <summary>
		/// cboLanguageSelectedIndexChanged,  is used when a language access is changed for the user
		/// </summary>
		/// <param name="sender">The object.</param>
		/// <param name="e">The EventArgs.</param>
		/// <returns>void</returns>
		private void CboLanguageSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Same one-time suppression as the module handler, for selections set from code.
			if (m_iLangVar != 1)
			{
				Logger.GetInstance().Log("Enter Function", "CboLanguageSelectedIndexChanged", "UIUserUtilities");
				try
				{
					//get the selected module
					int iSelectedIndex = cboModuleList.SelectedIndex;
					m_strSelectedModule = cboModuleList.Items[iSelectedIndex].ToString();
					Globals.GetInstance().SessionInfo["ModuleId"] = m_strSelectedModule;

                    
					//get the selected language
					iSelectedIndex = cboLanguage.SelectedIndex;
					m_strSelectedLanguage = cboLanguage.Items[iSelectedIndex].ToString();

					lblLanguage.Text = m_arrLanguageCodes[cboLanguage.Text.Trim()].ToString();

					// The choice is dirty only while it differs from the last saved language.
					// Choosing the saved language again clears the dirty flag.
					if (m_strSelectedLanguage != m_strPreviousLanguage)
						m_bDirty = true;
					else
						m_bDirty = false;


					// The flag preview changes right away, but the culture itself is only switched
					// on OK.
					pbFlag.Image = Image.FromFile(Globals.GetInstance().IconLocation + m_arrLanguageCodes[cboLanguage.Text.Trim()].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) + ".ICO" );
               
				}//try
				catch (Exception ex)
				{
					Logger.GetInstance().Log("Error : " + ex.Message, "CboLanguageSelectedIndexChanged", "UIUserUtilities");
					MessageBox.Show(ResourceHandler.GetValue("UtilityUser.LanguageError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}//catch
			}
			else
			{
				m_iLangVar = 0;
			}
		}//cboLanguageSelectedIndexChanged
		
		/// <summary>
		/// This Function is used to Create Change Password Form. The Login Password is used to Create the Same.
		/// </summary>
		/// <param name="sender">The object.</param>
		/// <param name="e">The EventArgs.</param>
		/// <returns>void</returns>
		private void CmdPasswordClick(object sender, System.EventArgs e)
		{
			Logger.GetInstance().Log("Enter Function", "CmdPasswordClick", "UIUserUtilities");
			try
			{  
				// The dialog is modal. Its font, colour and title follow the current culture
				// settings.
				UtilChangePassword objChangePassword = new UtilChangePassword();
				//set the font-color & text
				objChangePassword.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
				objChangePassword.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
                objChangePassword.Text = ResourceHandler.GetValue("UtilityUser.ChangePassword", Globals.GetInstance().Culture);
				//display form
				objChangePassword.ShowDialog();
			}//try
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "CmdPasswordClick", "UIUserUtilities");
				MessageBox.Show(ResourceHandler.GetValue("UtilityUser.PasswordLoadError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}//catch
		}//CmdPasswordClick
		
		/// <summary>
		/// CmdOKClick, is used to Save the Modified Language or Module Access for the User. The Previous Data in the Status Bar is Stored and if the User Wants to Cancel the Changes done , he can select the CANCEL button. Language and Module For the User is Saved on Database and the commitment is done. Change of Language is Displayed to the user.
		/// </summary>
		/// <param name="sender">The object.</param>
		/// <param name="e">The EventArgs.</param>
		/// <returns>void</returns>
		private void CmdOKClick(object sender, System.EventArgs e)
		{
			Logger.GetInstance().Log("Enter Function", "CmdOKClick","UIUserUtilities");
			try
			{
				m_bResult = false;

				// m_strSelectedLanguage stays null until the user picks a language. Without a
				// pick, only the show-permissions setting is saved.
				if (m_strSelectedLanguage != null)
				{
					if(m_strSelectedLanguage != m_strPreviousLanguage)
					{
						// get the file name of the selected language
						string sFileCode = m_arrLanguageFiles[m_strSelectedLanguage].ToString();
						string strPath = RegistryHandler.ReadValueLM("ResourcePath", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
						string strLangFile = RegistryHandler.ReadValueLM("LanguageFileName", "SOFTWARE\\QUARIREX\\TISOffice\\Common");  
						strPath = strPath + "\\" + strLangFile + "." + sFileCode + ".resources";
						Logger.GetInstance().Log("Using language file: " + strPath, "CmdOKClick", "UIUserUtilities");
						// if the directory or the file doesn't exist		
						if (strPath == "" || !File.Exists(strPath))
						{
							Logger.GetInstance().Log("Error : Language File Not Exist", "CmdOKClick", "UIUserUtilities");
							MessageBox.Show(ResourceHandler.GetValue("UtilityUser.LangaugeFileNotExist", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);

							cboLanguage.Text = m_strPreviousLanguage;
							// Shows the first three characters of the previous language
							// description, upper-cased, as the code label. A description shorter
							// than three characters makes Remove throw.
							lblLanguage.Text = m_strPreviousLanguage.Remove(3, m_strPreviousLanguage.Length-3).ToUpper(CultureInfo.InvariantCulture);
							m_bDirty = false;
							m_bResult = true;
							return;
						}//if (strPath == "" || !File.Exists(strPath))
						//get the language code of the selected language
						VOUser inUserVO = new VOUser();

						inUserVO.LanguageCode = sFileCode;
						// The language is stored for the user before the culture is switched. If
						// the save fails, the culture and screen are left unchanged.
						int iRetVal= m_boUtilities.SaveUserLanguage(inUserVO);
						if (iRetVal != 0)
						{
							MessageBox.Show(ErrorHandler.GetErrorMessage(iRetVal, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
							return; 
  						}//if (iRetVal != 0)
					
						DateTime EvalMonth;
					
						EvalMonth = DateTime.Now; 
					
						// An empty session month falls back to the current date. Otherwise the
						// stored month-year text is parsed back into a date.
						if(m_strSessionStatus != "")
						{
							EvalMonth = CommonFunctions.MonthYearToDate(m_strSessionStatus);
						}//if (m_strSessionStatus != "")

						// set the language
						Globals.GetInstance().Culture = sFileCode;
						m_AppWindow.ChangeCulture();

						string sTempMonth = CommonFunctions.GetMonthName(EvalMonth.Month);
						Globals.GetInstance().SessionInfo["EvaluationMonth"] = sTempMonth + ", " + EvalMonth.Year;
						m_strSessionStatus = Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString();
						
						// Create the ToolTip Description based on the new Language
						ToolTipUsage();
						if (m_strSelectedModule != "" && m_strSelectedLanguage != "")
						{
							//clear the previous privileges
							grpModuleAccess.Controls.Clear();
							
							
							//Re-Initialize the Form Controls according to the New Language Selected
							InitializeSettings();
							
							DisplayUserPrivileges(m_arrModuleID[m_strSelectedModule].ToString()); 
						}//if (m_strSelectedModule != "" && m_strSelectedLanguage != "")

						m_strPreviousLanguage = m_strSelectedLanguage;
						m_bDirty = false;
						m_bResult = true;
						// Module keys are translated names, so the list is rebuilt for the new
						// culture. Only the position is kept, which works because the module order
						// does not depend on the language.
						int iTemp = cboModuleList.SelectedIndex;
						cboModuleList.Items.Clear();                       
						GetModuleList();
						cboModuleList.SelectedIndex = iTemp;
						MessageBox.Show(ResourceHandler.GetValue("UtilityUser.changelanguage", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK);
					}//if(m_strSelectedLanguage != m_strPreviousLanguage)
				}//if (m_strSelectedLanguage != null)

				// The show-permissions choice is saved on every OK, whether or not the language
				// changed.
				int iPermissionValue;
				if (m_chkShowPermissions.Checked)
					iPermissionValue = 1;
				else
					iPermissionValue = 0;
				int iSavePermission = m_boUtilities.SavePermission(iPermissionValue);
				if (iSavePermission != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(iSavePermission, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return; 
				}//if (iRetVal != 0)
				// Dirty is cleared and the saved flag updated only after a successful save, so
				// Cancel then returns to this state.
				m_bDirty = false;
				bShowPermissionsFlag = m_chkShowPermissions.Checked;

				MessageBox.Show(ResourceHandler.GetValue("Upgrade.Success", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);

			}//try
			catch (Exception ex)
			{ //put the previous language in combo box,displays error message
				// Any exception restores the previous language in the combo box and label. A
				// culture switch that has already happened is not undone.
				cboLanguage.Text = m_strPreviousLanguage;
				lblLanguage.Text = m_arrLanguageCodes[m_strPreviousLanguage.Trim()].ToString();
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdOKClick","UIUserUtilities");
				MessageBox.Show(ResourceHandler.GetValue("UtilityUser.LanguageError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}//catch

		}//CmdOKClick	

		/// <summary>
		/// CmdCancelClick, is used to Cancel the changes done in the Languages or the Modules for the User
		/// </summary>
		/// <param name="sender">The object.</param>
		/// <param name="e">The EventArgs.</param>
		/// <returns>void</returns>
		private void CmdCancelClick(object sender, System.EventArgs e)
		{
			
			try
			{
				Logger.GetInstance().Log("Enter Function", "CmdCancelClick", "UIUserUtilities");

				// put the previous language in combo box
				cboLanguage.Text = m_strPreviousLanguage;
				lblLanguage.Text = m_strPreviousLanguage.Remove(3, m_strPreviousLanguage.Length-3).ToUpper(CultureInfo.InvariantCulture);
				string sTemp = Globals.GetInstance().SessionInfo["ModuleId"].ToString();
                
				// if the session module id and the selected module dont match
				// then display the prior selected module permissions
				if(sTemp != cboModuleList.Text)
				{
					if (sTemp != "" && m_strPreviousLanguage != "")
						DisplayUserPrivileges(m_arrModuleID[sTemp].ToString());
					                    
				}//if (sTemp != cboModuleList.Text)
				// Suppresses the redraw that the next line's selection change would trigger,
				// because the privileges were already redrawn above if needed.
				m_iModVar = 1;
				cboModuleList.Text = Globals.GetInstance().SessionInfo["ModuleId"].ToString();
				m_iModVar = 0;
				// Restoring the check box runs CheckedChanged, but the value equals the saved
				// flag, so the form does not become dirty again.
				m_chkShowPermissions.Checked	= bShowPermissionsFlag;

				m_bDirty = false;
				Globals.GetInstance().SessionInfo["EvaluationMonth"] = m_strSessionStatus;
			}//try
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message,"CmdCancelClick", "UIUserUtilities");
				MessageBox.Show(ResourceHandler.GetValue("UtilityUser.RestoringError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}//catch
		}//CmdCancelClick
		
		/// <summary>
		/// This method is used to create the initial form
		/// </summary>
		private void InitializeComponent() 
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "UIUserUtilities";
			this.Load += new System.EventHandler(this.UIUserUtilities_Load);
		}
		private void UIUserUtilities_Load(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// The function is used to Get the Checkbox Selection for Toggle Display of User Privileges		
		/// </summary>
		private void GetPermission()
		{
			// A stored value of 1 checks the box and 0 clears it. Any other value is shown as an
			// error code and the box keeps its current state.
			BOUtilities boUtilities = new BOUtilities();

			int iPermission = boUtilities.GetPermission();
            
			if (iPermission == 1)
				m_chkShowPermissions.Checked = true;
			else if (iPermission == 0)
				m_chkShowPermissions.Checked = false;
			else
				MessageBox.Show(ErrorHandler.GetErrorMessage(iPermission, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		public void m_chkShowPermissions_CheckedChanged(object sender, System.EventArgs e)
		{
			// This only ever sets dirty. Reverting the box to its saved value does not clear it;
			// only OK, Cancel or a language change does.
			if (bShowPermissionsFlag != m_chkShowPermissions.Checked)
				m_bDirty = true;
		}
	}//Class End
}
