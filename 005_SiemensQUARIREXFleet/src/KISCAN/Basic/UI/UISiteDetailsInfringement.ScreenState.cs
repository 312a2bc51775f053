/*
 * Keeps the site details form's input controls and a saved copy of their values in step.
 * SaveScreenValues copies the controls into the m_str fields and stores each weekday as the string
 * "true" or "false". LoadScreenValues writes those fields back, so a value saved by one must be
 * read by the other in the same form. ClearAll resets the controls to the weekday pattern that
 * CheckForChanges treats as unchanged, and CheckForChanges reports a change when any control
 * differs from fixed default values rather than from the saved copy. RemoveQuotes doubles single
 * quotes in m_SiteVO, while MakeTextForSaving strips double quotes from the text boxes; every
 * method except RemoveQuotes catches any exception, shows a localized error box and logs the
 * message instead of rethrowing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Resources;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// This is the UISiteDetails class.
	/// </summary>
	public partial class UISiteDetailsInfringement : System.Windows.Forms.Form
	{
        /// <summary>
        /// This function is used to replace the single quotes in the user entered values to double quotes.
        /// </summary>
        private void RemoveQuotes()
        {
            // Each single quote becomes two, the form a single-quoted SQL literal uses to hold one
            // quote: O'Neil becomes O''Neil. The change is not idempotent, so a second call on the
            // same m_SiteVO gives O''''Neil. There is no try block here, so a null property throws
            // NullReferenceException out to the caller.
            m_SiteVO.Reference = m_SiteVO.Reference.Replace("'", "''");
            m_SiteVO.Name = m_SiteVO.Name.Replace("'", "''");
            m_SiteVO.Comments = m_SiteVO.Comments.Replace("'", "''");
            m_SiteVO.Address1 = m_SiteVO.Address1.Replace("'", "''");
            m_SiteVO.Address2 = m_SiteVO.Address2.Replace("'", "''");
            m_SiteVO.PostalCode = m_SiteVO.PostalCode.Replace("'", "''");
            m_SiteVO.Location = m_SiteVO.Location.Replace("'", "''");
            // Unlike the other properties, single quotes in EMail are removed rather than doubled,
            // so a value such as a'b becomes ab.
            m_SiteVO.EMail = m_SiteVO.EMail.Replace("'", "");
            m_SiteVO.Telephone = m_SiteVO.Telephone.Replace("'", "''");
            m_SiteVO.Fax = m_SiteVO.Fax.Replace("'", "''");
            m_SiteVO.Contact = m_SiteVO.Contact.Replace("'", "''");
            m_SiteVO.AccountID = m_SiteVO.AccountID.Replace("'", "''");
        }
        /// <summary>
        /// This function is used to format the text strings before saving in the database
        /// </summary>
        private void MakeTextForSaving()
        {
            try
            {
                // Each step is logged with the method name and UISiteDetails as its source, the
                // same pair the catch block below uses.
                Logger.GetInstance().Log("Function called to make the text strings ready for saving","MakeTextForSaving","UISiteDetails");

                // Double quotes are deleted, not escaped: a text of 12" Yard becomes 12 Yard. Only
                // the eleven text boxes listed here change; the time boxes, txtMinWorkingTime,
                // txtHolidayAllocation and txtThreshold are left as typed.
                txtReference.Text = txtReference.Text.Replace("\"", "");
                txtName.Text = txtName.Text.Replace("\"", "");
                txtComments.Text = txtComments.Text.Replace("\"", "");
                txtAddress1.Text = txtAddress1.Text.Replace("\"", "");
                txtAddress2.Text = txtAddress2.Text.Replace("\"", "");
                txtPostalCode.Text = txtPostalCode.Text.Replace("\"", "");
                txtLocation.Text = txtLocation.Text.Replace("\"", "");
                txtEMail.Text = txtEMail.Text.Replace("\"", "");
                txtTelephone.Text = txtTelephone.Text.Replace("\"", "");
                txtFax.Text = txtFax.Text.Replace("\"", "");
                txtContact.Text = txtContact.Text.Replace("\"", "");
                
            }
            catch (Exception ex)
            {
                // An exception stops the remaining replacements, shows the localized common error
                // and is logged. It is not rethrown, so the caller carries on with whichever boxes
                // were already changed.
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
                Logger.GetInstance().Log("Error : " + ex.Message, "MakeTextForSaving", "UISiteDetails");
            }
        }
        /// <summary>
        /// This function clears all the entries in the screen.
        /// </summary>
        public void ClearAll()
        {
            try
            {
                Logger.GetInstance().Log("Function called to clear all entries","ClearAll","UISiteDetails");

                // Text boxes go back to empty, matching the empty-string tests at the start of
                // CheckForChanges, so after ClearAll those tests report no change.
                txtReference.Text = "";
                txtName.Text = "";
                txtComments.Text = "";
                // Monday to Friday checked and Saturday and Sunday unchecked is the weekday
                // pattern CheckForChanges treats as the default, so changing it here means
                // changing those checks too.
                chkMonday.Checked = true;
                chkTuesday.Checked = true;
                chkWednesday.Checked = true;
                chkThursday.Checked = true;
                chkFriday.Checked = true;
                chkSaturday.Checked = false;
                chkSunday.Checked = false; 
                txtAddress1.Text = "";
                txtAddress2.Text = "";
                txtPostalCode.Text = "";
                txtLocation.Text = "";
                txtEMail.Text = "";
                txtTelephone.Text = "";
                txtFax.Text = "";
                // The directive, time boxes and m_numMaxLength are not reset here, so
                // CheckForChanges can still return 1 after ClearAll when an infringement flag is
                // on and those controls hold non-default values.
                txtContact.Text = "";
                

            }
            catch (Exception ex)
            {
                // Controls cleared before a failure stay cleared; the rest keep their old values.
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                Logger.GetInstance().Log("Error : " + ex.Message, "ClearAll", "UISiteDetails");
            }
        }
        /// <summary>
        /// This function is used to check if any changes have been made to the site details
        /// </summary>
        /// <returns>0 : if no changes have been made.
        /// 1 : if changes have been made.
        /// -1: if there was an error.
                /// </returns>
        public int CheckForChanges()
        {
            try
            {
                Logger.GetInstance().Log("Function called to check if any changes have been made to the entries","CheckForChanges","UISiteDetails");

                // The result is also kept in m_iChangesMade, and starting at 0 means a pass that
                // finds nothing different returns 0.
                m_iChangesMade = 0;
                Logger.GetInstance().Log("Checking if any changes have been made","CheckForChanges","UISiteDetails");
                // One else-if chain checks the controls in a fixed order and stops at the first
                // one that differs from its default. A non-empty text box, or a weekday box that
                // differs from the Monday to Friday pattern, is enough to return 1. The
                // comparisons are against constants, not against the values last stored by
                // SaveScreenValues.
                if (txtReference.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtName.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtComments.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtAddress1.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtAddress2.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtPostalCode.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtLocation.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtEMail.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtTelephone.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtFax.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (txtContact.Text != "")
                {
                    m_iChangesMade = 1;
                }
                else if (!chkMonday.Checked)
                {
                    m_iChangesMade = 1;
                }
                else if (!chkTuesday.Checked)
                {
                    m_iChangesMade = 1;
                }
                else if (!chkWednesday.Checked)
                {
                    m_iChangesMade = 1;
                }
                else if (!chkThursday.Checked)
                {
                    m_iChangesMade = 1;
                }
                else if (!chkFriday.Checked)
                {
                    m_iChangesMade = 1;
                }
                else if (chkSaturday.Checked)
                {
                    m_iChangesMade = 1;
                }
                else if (chkSunday.Checked)
                {
                    m_iChangesMade = 1;
                }
                else if(m_numMaxLength.Value.ToString()!="26" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                {
                    m_iChangesMade = 1;
                }
                else if (txtMaxhours.Text.Trim() != "10:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                {
                    m_iChangesMade = 1;
                }
                else if (cboDirective.SelectedIndex == -1)
                {
                    if (txtstarttime.Text.Trim() != "01:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                    {
                        m_iChangesMade = 1;
                    }
                    else if (txtstarttimeHGV.Text.Trim() != "00:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                    {
                        m_iChangesMade = 1;
                    }
                    else if (txtFinishtime.Text.Trim() != "05:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                    {
                        m_iChangesMade = 1;
                    }
                    else if (txtFinishtimeHGV.Text.Trim() != "04:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                    {
                        m_iChangesMade = 1;
                    }
                }
                else if (cboDirective.SelectedIndex > -1)
                {
                    // A selected directive picks its own set of defaults through SelectedValue. If
                    // an item is selected but SelectedValue is null, this Equals call throws and
                    // the method returns -1.
                    if (cboDirective.SelectedValue.Equals("0"))
                    {
                        if (txtstarttime.Text.Trim() != "01:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtstarttimeHGV.Text.Trim() != "00:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtFinishtime.Text.Trim() != "05:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtFinishtimeHGV.Text.Trim() != "04:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                    }
                    // Directive "1" expects 00:00 for both starts, 07:00 for both finishes and
                    // txtHolidayAllocation at 00:00. This test is a separate if, so it is
                    // evaluated even after the "0" block.
                    if (cboDirective.SelectedValue.Equals("1"))
                    {
                        if (txtstarttime.Text.Trim() != "00:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtstarttimeHGV.Text.Trim() != "00:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtFinishtime.Text.Trim() != "07:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtFinishtimeHGV.Text.Trim() != "07:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtHolidayAllocation.Text.Trim() != "00:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                    }
                    // Directive "2" also checks txtMinWorkingTime. For example, start 01:00, HGV
                    // start 23:00, finish 05:00, HGV finish 06:00 and minimum working time 02:00
                    // leave the result at 0, while a minimum working time of 03:00 with a flag set
                    // makes it 1.
                    if (cboDirective.SelectedValue.Equals("2"))
                    {
                        if (txtstarttime.Text.Trim() != "01:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtstarttimeHGV.Text.Trim() != "23:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtFinishtime.Text.Trim() != "05:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtFinishtimeHGV.Text.Trim() != "06:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtMinWorkingTime.Text.Trim() != "02:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                    }
                    else if (cboDirective.SelectedValue.Equals("3"))
                    {
                        // Directive "3" uses the same defaults as directive "1", including
                        // txtHolidayAllocation at 00:00.
                        if (txtstarttime.Text.Trim() != "00:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtstarttimeHGV.Text.Trim() != "00:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtFinishtime.Text.Trim() != "07:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtFinishtimeHGV.Text.Trim() != "07:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                        else if (txtHolidayAllocation.Text.Trim() != "00:00" && (Globals.GetInstance().InfringementFlag || Globals.GetInstance().InfringementFlagP))
                        {
                            m_iChangesMade = 1;
                        }
                    }
                }

                else
                {
                    m_iChangesMade = 0;
                }

                return m_iChangesMade;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                Logger.GetInstance().Log("Error : " + ex.Message, "CheckForChanges", "UISiteDetails");
                // -1 is returned only after the error box has been shown and the error logged, so
                // the caller need not report it again.
                return -1;
            }
        }
            /// <summary>
            /// This function Enables all the controls.
            /// </summary>
        public void EnableAll()
        {
            try
            {
                Logger.GetInstance().Log("Function called to enable all controls","EnableAll","UISiteDetails");

                // Turns on the identity, weekday, address, contact and infringement controls;
                // cboDirective and txtThreshold are not touched here.
                txtReference.Enabled = true;
                txtName.Enabled = true;
                txtComments.Enabled = true;
                chkMonday.Enabled = true;
                chkTuesday.Enabled = true;
                chkWednesday.Enabled = true;
                chkThursday.Enabled = true;
                chkFriday.Enabled = true;
                chkSaturday.Enabled = true;
                chkSunday.Enabled = true;
                txtAddress1.Enabled = true;
                txtAddress2.Enabled = true;
                txtPostalCode.Enabled = true;
                txtLocation.Enabled = true;
                txtEMail.Enabled = true;
                txtTelephone.Enabled = true;
                txtFax.Enabled = true;
                txtContact.Enabled = true;          
                // The infringement time boxes and m_numMaxLength are enabled whatever the Globals
                // infringement flags are set to.
                txtstarttime.Enabled = true;
                txtstarttimeHGV.Enabled = true;
                txtFinishtime.Enabled = true;
                txtFinishtimeHGV.Enabled = true;
                txtMaxhours.Enabled = true;
                m_numMaxLength.Enabled = true;
                txtMinWorkingTime.Enabled=true;
                txtHolidayAllocation.Enabled=true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                Logger.GetInstance().Log("Error : " + ex.Message, "EnableAll", "UISiteDetails");
            }
        }
        /// <summary>
        /// This function is used to save the screen values in the variables so that while
        /// printing at a later point of time, these variables are used to fill in the 
        /// print copy.
        /// </summary>
        private void SaveScreenValues()
        {
            try
            {
                Logger.GetInstance().Log("Function called to save the screen values in the variables","SaveScreenValues","UISiteDetails");
                // Reference and Name are copied as typed, while every field from Comments on is
                // trimmed, so leading or trailing spaces survive only in those two. The start,
                // finish, max hours and m_numMaxLength controls are not part of this snapshot.
                m_strReference = txtReference.Text;
                m_strName = txtName.Text;
                m_strComments = txtComments.Text.Trim();
                m_strAddress1 = txtAddress1.Text.Trim();
                m_strAddress2 = txtAddress2.Text.Trim();
                m_strPostalCode = txtPostalCode.Text.Trim();
                m_strLocation = txtLocation.Text.Trim();
                m_strEMail = txtEMail.Text.Trim();
                m_strTelephone = txtTelephone.Text.Trim();
                m_strFax = txtFax.Text.Trim();
                m_strContact = txtContact.Text.Trim();
                // Directive-dependent values are only captured when a directive is selected. With
                // none, all four fields are set to empty strings, so a later LoadScreenValues does
                // not bring back values from an earlier snapshot.
                if (!(cboDirective.SelectedIndex == -1))
                {
                    m_strDirective = cboDirective.SelectedValue.ToString().Trim();
                    // A box counts only if it is visible when this runs. A hidden box is stored as
                    // empty even if it holds text.
                    if (txtHolidayAllocation.Visible)
                        m_strHolidayAllocation = txtHolidayAllocation.Text;
                    else
                        m_strHolidayAllocation = string.Empty;
                    if (txtMinWorkingTime.Visible)
                        m_strMinWorkingTime = txtMinWorkingTime.Text;
                    else
                        m_strMinWorkingTime = string.Empty;
                    if (txtThreshold.Visible)
                        m_strThresHold = txtThreshold.Text;
                    else
                        m_strThresHold = string.Empty;
                }
                else
                {
                    m_strDirective = string.Empty;
                    m_strHolidayAllocation = string.Empty;
                    m_strMinWorkingTime = string.Empty;
                    m_strThresHold = string.Empty;
                }
                // Each weekday is stored as the lower-case string "true" or "false";
                // LoadScreenValues tests for exactly "true", so any other spelling would uncheck
                // the box on reload.
                if (chkSunday.Checked)
                {
                    m_strSunday = "true";
                }
                else
                {
                    m_strSunday = "false";
                }
                if (chkMonday.Checked)
                {
                    m_strMonday = "true";
                }
                else
                {
                    m_strMonday = "false";
                }
                if (chkTuesday.Checked)
                {
                    m_strTuesday = "true";
                }
                else
                {
                    m_strTuesday = "false";
                }
                if (chkWednesday.Checked)
                {
                    m_strWednesday = "true";
                }
                else
                {
                    m_strWednesday = "false";
                }
                if (chkThursday.Checked)
                {
                    m_strThursday = "true";
                }
                else
                {
                    m_strThursday = "false";
                }
                if (chkFriday.Checked)
                {
                    m_strFriday = "true";
                }
                else
                {
                    m_strFriday = "false";
                }
                if (chkSaturday.Checked)
                {
                    m_strSaturday = "true";
                }
                else
                {
                    m_strSaturday = "false";
                }

                // Reset Dirty 
                m_bDirty = false;
            }
            catch (Exception ex)
            {
                // On a failure part way through, the m_str fields hold a mix of new and old values
                // and m_bDirty keeps its previous value, because resetting it is the last step of
                // the try block.
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                Logger.GetInstance().Log("Error : " + ex.Message, "SaveScreenValues", "UISiteDetails");
            }
        }

        /// <summary>
        /// This function is used to load the screen values from the public variables
        /// </summary>
        private void LoadScreenValues()
        {
            try
            {
                Logger.GetInstance().Log("Function called to save the screen values in the variables","LoadScreenValues","UISiteDetails");

                // Text fields are restored without trimming, so they show exactly what
                // SaveScreenValues stored.
                txtReference.Text = m_strReference;
                txtName.Text = m_strName;
                txtComments.Text = m_strComments;
                txtAddress1.Text = m_strAddress1;
                txtAddress2.Text = m_strAddress2;
                txtPostalCode.Text = m_strPostalCode;
                txtLocation.Text = m_strLocation;
                txtEMail.Text = m_strEMail;
                txtTelephone.Text = m_strTelephone;
                txtFax.Text = m_strFax;
                txtContact.Text = m_strContact;

                if(cboDirective.Items.Count > -1)
                {
                    // The directive is assigned before the dependent boxes, and each box's Visible
                    // is read afterwards. The boxes visible after this assignment decide which
                    // stored values are written back, and a hidden box keeps its current text.
                    cboDirective.SelectedValue=m_strDirective;
                    if(txtHolidayAllocation.Visible)
                        txtHolidayAllocation.Text=m_strHolidayAllocation;
                    if(txtMinWorkingTime.Visible)
                        txtMinWorkingTime.Text=m_strMinWorkingTime;
                    if(txtThreshold.Visible)
                        txtThreshold.Text=m_strThresHold;
                }

                // Only the exact string "true" checks a box. "false", "True", an empty string or a
                // field that is still null all leave it unchecked.
                if (m_strSunday == "true")
                {
                    chkSunday.Checked = true;
                }
                else
                {
                    chkSunday.Checked = false;
                }
                if (m_strMonday == "true")
                {
                    chkMonday.Checked = true;
                }
                else
                {
                    chkMonday.Checked = false;
                }
                if (m_strTuesday == "true")
                {
                    chkTuesday.Checked = true;
                }
                else
                {
                    chkTuesday.Checked = false;
                }
                if (m_strWednesday == "true")
                {
                    chkWednesday.Checked = true;
                }
                else
                {
                    chkWednesday.Checked = false;
                }
                if (m_strThursday == "true")
                {
                    chkThursday.Checked = true;
                }
                else
                {
                    chkThursday.Checked = false;
                }
                if (m_strFriday == "true")
                {
                    chkFriday.Checked = true;
                }
                else
                {
                    chkFriday.Checked = false;
                }
                if (m_strSaturday == "true")
                {
                    chkSaturday.Checked = true;
                }
                else
                {
                    chkSaturday.Checked = false;
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                Logger.GetInstance().Log("Error : " + ex.Message, "LoadScreenValues", "UISiteDetails");
            }
        }
        /// <summary>
        /// This function disables all the controls.
        /// </summary>
        public void DisableAll()
        {
            try
            {
                Logger.GetInstance().Log("Function called to disable all controls","DisableAll","UISiteDetails");

                // Switches off the same controls EnableAll switches on, plus cboDirective;
                // txtThreshold is not touched.
                txtReference.Enabled = false;
                txtName.Enabled = false;
                txtComments.Enabled = false;
                chkMonday.Enabled = false;
                chkTuesday.Enabled = false;
                chkWednesday.Enabled = false;
                chkThursday.Enabled = false;
                chkFriday.Enabled = false;
                chkSaturday.Enabled = false;
                chkSunday.Enabled = false;
                txtAddress1.Enabled = false;
                txtAddress2.Enabled = false;
                txtPostalCode.Enabled = false;
                txtLocation.Enabled = false;
                txtEMail.Enabled = false;
                txtTelephone.Enabled = false;
                txtFax.Enabled = false;
                txtContact.Enabled = false;
                txtstarttime.Enabled = false;
                txtstarttimeHGV.Enabled = false;
                txtFinishtime.Enabled = false;
                txtFinishtimeHGV.Enabled = false;
                txtMaxhours.Enabled = false;
                m_numMaxLength.Enabled = false;
                cboDirective.Enabled = false;     
                txtHolidayAllocation.Enabled=false;
                txtMinWorkingTime.Enabled=false;

            }
            catch (Exception ex)
            {
                // A failure part way through leaves the earlier controls disabled and the later
                // ones unchanged.
                MessageBox.Show(ResourceHandler.GetValue("SiteDetails.CommonError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                Logger.GetInstance().Log("Error : " + ex.Message, "DisableAll", "UISiteDetails");
            }
        }

	}
}
