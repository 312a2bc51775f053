/*
 * Handles the record-level actions of the company details form: deleting the current company row,
 * switching the form into add or modify mode, loading one row of the company table into the
 * controls, and switching between typing a new database name and choosing an existing one. The
 * delete, add and modify handlers share the dsCompanyDetails data set and the m_iCurRec row index.
 * After a delete or a concurrency failure, they clamp that index and call Show again. Show copies
 * each column of the current row into its control and into a matching m_str field, so the form
 * holds a snapshot of the values as displayed. Globals.CompanyID and the CurrentOperation string
 * ("Add", "Modify", "DoubleClick" and others) decide which database controls are visible and
 * enabled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UICompanyDetails : System.Windows.Forms.Form
	{
		/// <summary>
		/// Asks for confirmation, then refuses two cases: rows whose Source column is "S", and the
		/// company that is logged in. Otherwise it asks m_UtilitiesBO to delete row m_iCurRec and
		/// branches on the returned code: 0 is success, -200 is a concurrency conflict, -209 shows
		/// a database message, and any other code gives a generic error. Any exception goes to the
		/// catch at the end, which shows a common error.
		/// </summary>
		private void cmdDelete_Click(object sender, EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Delete button clicked","CmdDelete_Click","UICompanyList");
				DialogResult questionResult = MessageBox.Show(((ResourceHandler.GetValue("SiteList.DeleteQuestion",Globals.GetInstance().Culture))),
					(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question);
				// Comparing the string forms of the two DialogResult values gives the same result
				// as comparing the values; any answer other than Yes leaves the handler without
				// acting.
				if(questionResult.ToString()==DialogResult.Yes.ToString())
				{

					// Convert.ToInt32 throws if CompanyID is not numeric, and the outer catch
					// turns that into the common error message.
					int iLogInAccId = Convert.ToInt32(Globals.CompanyID);

					// Source is upper-cased with the invariant culture, so both "s" and "S" block
					// the delete.
					if(dsCompanyDetails.Tables["KT_ACCOUNT"].Rows[m_iCurRec]["Source"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "S")
					{
						MessageBox.Show(((ResourceHandler.GetValue("CompanyList.DefaultCompany",Globals.GetInstance().Culture))),
							(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
						return;
					}
				    // CompanyID is moved to the displayed row after each delete, so equality with
				    // AccountId means the shown company is the logged-in account, and that row is
				    // kept.
				    if(Globals.CompanyID == Globals.AccountId)
					{
						MessageBox.Show(((ResourceHandler.GetValue("CompanyDetails.LoggedInCompany",Globals.GetInstance().Culture))),
							(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
						return;
					}
					// dsCompanyDetails is passed by ref so the business layer can change it; the
					// row-count checks below read the data set after the call.
					int iResult					= m_UtilitiesBO.DeleteCompanyDetails(m_iCurRec,ref dsCompanyDetails); 
					
					if(iResult == 0)
					{
						ClearAll();
						MessageBox.Show(((ResourceHandler.GetValue("CompanyList.DeleteSuccess",Globals.GetInstance().Culture))),
							(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
						// Clamps the index after a removal. Example: with 5 rows, deleting index 4
						// leaves 4 rows, so 4 > 3 and the index becomes 3, the new last row.
						// Deleting a middle row keeps the index, which then points at the
						// following row.
						if(m_iCurRec > dsCompanyDetails.Tables["KT_ACCOUNT"].Rows.Count-1)
						{
							m_iCurRec = dsCompanyDetails.Tables["KT_ACCOUNT"].Rows.Count-1;
						}
						// Deleting the only remaining row leaves 0 rows, so the clamp above gives
						// -1; the form is then cleared and the company list form is built instead
						// of showing a row.
						if(m_iCurRec < 0)
						{
							ClearAll();
							MessageBox.Show(((ResourceHandler.GetValue("DriverDetails.DeleteNoMore",Globals.GetInstance().Culture))),
								(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);

							UICompanyList m_UICompanyList = new UICompanyList(m_appWindow,ref pnlContent,ref panelContentNavBar,ref panelCountryIdentifier);
						}
						else
						{
							// Show reloads the controls and snapshot fields; CompanyID then
							// follows the row now on screen, so later actions apply to that row.
							Show(ref dsCompanyDetails,m_iCurRec);
							Globals.CompanyID = dsCompanyDetails.Tables["KT_ACCOUNT"].Rows[m_iCurRec]["CompanyID"].ToString();
						}
						// Runs after every successful delete, whether a row is still shown or the
						// list was emptied.
						FetchNewTimeStamp();
					}
					else if(iResult==-200)
					{
						// The record changed or vanished under the user. The handler flags
						// blnTimeStampError, switches to the view-only "DoubleClick" operation and
						// reloads the whole company list. It then clamps the index and shows a row
						// as the success path does, and returns early.
						MessageBox.Show(((ResourceHandler.GetValue("Conncurrency.delete",Globals.GetInstance().Culture))),
							(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);

						blnTimeStampError=true;
						Globals.GetInstance().CurrentOperation="DoubleClick";
						SetButtons();					
						// iResult is reused for the reload status. A non-zero result only shows
						// and logs an error; the code below still runs on whatever the data set
						// then holds.
						iResult = m_UtilitiesBO.GetCompanyList(ref dsCompanyDetails);

						if (iResult != 0 )
						{
							MessageBox.Show(((ErrorHandler.GetErrorMessage(-152,Globals.GetInstance().Culture))),
								(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Stop);

							Logger.GetInstance().Log("Could not get Driver List","GetDSSaveOnAdd","UICompanyDetails");
						}
	
						// Same clamp as after a successful delete, applied to the freshly reloaded
						// list.
						if(m_iCurRec > dsCompanyDetails.Tables["KT_ACCOUNT"].Rows.Count-1)
						{
							int iDSSaveOnAdd_Count = dsCompanyDetails.Tables["KT_ACCOUNT"].Rows.Count-1;
							m_iCurRec = iDSSaveOnAdd_Count;
						}
						// An empty reloaded list clears the form, opens the company list and stops
						// here.
						if(m_iCurRec < 0)
						{
							ClearAll();
							UICompanyList m_UICompanyList = new UICompanyList(m_appWindow,ref pnlContent,ref panelContentNavBar,ref panelCountryIdentifier);

							return;
						}
						// Because CurrentOperation is now "DoubleClick", Show also fetches a new
						// timestamp for this row.
						Show(ref dsCompanyDetails,m_iCurRec);
						Globals.CompanyID = dsCompanyDetails.Tables["KT_ACCOUNT"].Rows[m_iCurRec]["CompanyID"].ToString();
						// Unlike the success path, this branch also points the details value
						// object at the shown company.
						m_CompanyDetailsVO.CompanyID= dsCompanyDetails.Tables["KT_ACCOUNT"].Rows[m_iCurRec]["CompanyID"].ToString();
						return;

					}
					else if(iResult == -209)
					{
						// On -209 only a message and a log entry are produced; the form keeps its
						// current row and index.
						MessageBox.Show(((ResourceHandler.GetValue("CompanyDetails.DBCorrupt",Globals.GetInstance().Culture))),
							(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
						Logger.GetInstance().Log("Record could not be deleted","CmdDeleteClick","UICompanyDetails.cs");
					}
					else
					{
						// Every other result code is logged and reported with error message -171;
						// nothing on the form changes.
						Logger.GetInstance().Log("Record could not be deleted","CmdDeleteClick","UICompanyDetails.cs");
						MessageBox.Show(((ErrorHandler.GetErrorMessage(-171,Globals.GetInstance().Culture))),
							(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
					}
				}				
			}
			catch(Exception exp)
			{
				MessageBox.Show((ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture)),
					(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Stop);
				
				Logger.GetInstance().Log("Error : "+exp.Message,"CmdDeleteClick","UICompanyDetails");
			}
		}

		/// <summary>
		/// Prepares a blank entry. It sets the operation to "Add", enables and clears the inputs,
		/// and leaves only Save and Clear active, with navigation, Add, Delete and Modify all
		/// disabled until the record is saved.
		/// </summary>
		private void cmdAdd_Click(object sender, EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Add button clicked","CmdAddClick","UICompanyDetails");
				// m_iPageSaved is reset to 0 both here and on Modify, so each new edit starts as
				// unsaved.
				m_iPageSaved=0;
				m_appWindow.Globals.CurrentOperation="Add";
				InitForAddChanges();
				EnableAll();
				ClearAll();
				cmdFirstRecord.Enabled=false;				
				cmdPreviousRecord.Enabled=false;				
				cmdNextRecord.Enabled=false;					
				cmdLastRecord.Enabled=false;				
				cmdAdd.Enabled=false;
				cmdDelete.Enabled = false;
				cmdModify.Enabled=false;
				cmdSave.Enabled=true;
				cmdClear.Enabled=true;

				// Both database options are shown, and "create new" is the default, so the
				// free-text database box is visible and the existing-database combo is hidden.
				optExisting.Visible=true;
				optExisting.Enabled=true;
				optCreateNew.Visible=true;
				optCreateNew.Enabled=true;
				// Setting Checked to true raises optCreateNew_CheckedChanged only if the option
				// was not already checked; that handler also disables and empties the default site
				// combo.
				optCreateNew.Checked=true;

				txtDatabase.Enabled=true;
				txtDatabase.Visible=true;
				cboDBName.Visible=false;
				cboDBName.Enabled=false;

			}
			catch(Exception exp)
			{
				MessageBox.Show((ResourceHandler.GetValue("Forms.CommonError",Globals.GetInstance().Culture)),
					(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+exp.Message,"CmdAddClick","UICompanyDetails");
			}
		}

		/// <summary>
		/// Switches to "Modify". Unlike Add, navigation stays enabled and the fields are not
		/// cleared. Both database options are hidden, because the choice between a new and an
		/// existing database only applies when adding.
		/// </summary>
		private void CmdModifyClick(object sender, EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Modify button clicked","CmdModifyClick","UICompanyDetails");
				m_iPageSaved=0;
				m_appWindow.Globals.CurrentOperation="Modify";
				EnableAll();
				cmdFirstRecord.Enabled=true;				
				cmdPreviousRecord.Enabled=true;				
				cmdNextRecord.Enabled=true;					
				cmdLastRecord.Enabled=true;				
				cmdAdd.Enabled=false;
				cmdDelete.Enabled = false;
				cmdModify.Enabled=false;
				cmdSave.Enabled=true;
				cmdClear.Enabled=true;

				optCreateNew.Enabled=false;
				optCreateNew. Visible=false;
				optExisting.Visible=false;
				optExisting.Enabled=true;


				// Company 1 keeps its database: the text box is shown but disabled, and the combo
				// is disabled.
				int companyid=Convert.ToInt32(Globals.CompanyID);
				if(companyid==1)
				{
					txtDatabase.Enabled=false;
					txtDatabase.Visible=true;
					cboDBName.Visible=true;
					cboDBName.Enabled=false;
				}
				else
				{
					txtDatabase.Enabled=false;
					txtDatabase.Visible=false;
					cboDBName.Visible=true;
					cboDBName.Enabled=true;
					// An empty text box falls back to the combo's text, so the current database
					// name is not lost.
					if(txtDatabase.Text=="")
					{
						txtDatabase.Text=cboDBName.Text;
					}
					// The combo is rebuilt with the current database first, then every DBName
					// returned by GetDBList. Example: current "A" and list B, C give the items A,
					// B, C.
					cboDBName.Items.Clear();
					cboDBName.Items.Add(txtDatabase.Text);
					m_UtilitiesBO.GetDBList(ref dsDatabases);
					if(dsDatabases.Tables[0].Rows.Count != 0)
					{
						for(int i=0;i<dsDatabases.Tables[0].Rows.Count;i++)
						{
							cboDBName.Items.Add(dsDatabases.Tables[0].Rows[i]["DBName"].ToString());
						}
					}
					// Items[0] always exists because the current database is added first, so the
					// current database starts selected.
					cboDBName.Text=cboDBName.Items[0].ToString();
					// In this branch the id is never 1, so the hidden text box is always emptied
					// once its value has moved into the combo.
					if(Convert.ToInt32(Globals.CompanyID)!=1)
						txtDatabase.Text="";
				}
			}
			catch(Exception exp)
			{
				MessageBox.Show((ResourceHandler.GetValue("Forms.CommonError",Globals.GetInstance().Culture)),
					(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Stop);
				
				Logger.GetInstance().Log("Error : "+exp.Message,"CmdModifyClick","UICompanyDetails");
			}

		}


		/// <summary>
		/// Stores the data set and index into the form's shared fields, then fills each control
		/// from row m_index column by column. Columns[name] returns null for a missing column, so
		/// an absent column leaves its control and snapshot unchanged. Table lookup by name ignores
		/// case when only one table matches, so "kt_Account" and "KT_Account" reach the same table.
		/// </summary>
		public void Show(ref System.Data.DataSet indsCompany, int m_index)
		{
			try
			{
				Logger.GetInstance().Log("Show function called to show details screen","Show","UICompanyDetails");
				dsCompanyDetails=indsCompany;
				m_iCurRec=m_index;
	
				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["CompanyCode"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					// Each value is also kept, mostly trimmed, in an m_str field as the snapshot
					// of what was displayed.
					txtCompanyCode.Text=dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strCode=txtCompanyCode.Text.Trim();
				}	
					
				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["Description"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtCompanyDesc.Text=dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strDesc=txtCompanyDesc.Text.Trim();

				}	
				
				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["ADDRESS1"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtAddress1.Text=dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strAddress1=txtAddress1.Text.Trim();
				}	
						
				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["ADDRESS2"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtAddress2.Text=dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strAddress2=txtAddress2.Text.Trim();
				}	

				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["PostalCode"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtPostalCode.Text=dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strPostalCode=txtPostalCode.Text.Trim();
				}	

				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["City"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtCity.Text=dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strCity=txtCity.Text.Trim();
				}	

				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["EMailID"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtEMail.Text=dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strEMail=txtEMail.Text.Trim();
				}	

				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["PhoneNo"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtTelephone.Text=dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strTelephone=txtTelephone.Text.Trim();
				}	

				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["FaxNo"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtFax.Text=dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strFax=txtFax.Text;
				}	

				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["Contact"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtContact.Text=dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strContact=txtContact.Text.Trim();
				}	

				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["DBName"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtDatabase.Text=dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strDatabase=txtDatabase.Text.Trim();
				}	


				dCol=dsCompanyDetails.Tables["KT_Account"].Columns["KF_COUNTRY_CODE"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					// A DBNull country selects the first entry. The snapshot then takes its name
					// and code from the combo, not from the row.
					if(dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex] != System.DBNull.Value)
						cboCountry.SelectedValue =dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					else
						cboCountry.SelectedIndex = 0;

					m_strCountryName=cboCountry.Text;
					m_strCountryCode =cboCountry.SelectedValue.ToString();
				}

				dCol=dsCompanyDetails.Tables["KT_Account"].Columns["KF_TIMEZONE"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					if(dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex] != System.DBNull.Value)
					{
						// With no time-zone tables loaded, the combo gets a single item: the
						// localized text for the resource key "TimeZone." followed by the stored
						// value, e.g. stored "X" gives key "TimeZone.X".
						if(m_dsTimeZone.Tables.Count == 0)
						{
							cboTimeZone.Items.Clear();
							cboTimeZone.Items.Add(ResourceHandler.GetValue("TimeZone."+dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString()+"",Globals.GetInstance().Culture));
							cboTimeZone.Text = ResourceHandler.GetValue("TimeZone."+dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString()+"",Globals.GetInstance().Culture) ;
							cboTimeZone.SelectedValue = dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString().Trim();

						}
						else
						{
							cboTimeZone.SelectedValue = dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString().Trim();
							cboTimeZone.Text = dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
 
						}
					}
					else
					{
						// A DBNull time zone falls back to the row in m_dsTimeZone whose
						// KF_TIMEZONE equals m_strCurrentTimeZone_GMT. Indexing [0] needs such a
						// row to exist, or the catch reports a common error.
						DataView iTimeZoneDataView = new DataView(m_dsTimeZone.Tables[0]);
						iTimeZoneDataView.RowFilter = "KF_TIMEZONE = '"+m_strCurrentTimeZone_GMT+"'";
						cboTimeZone.Text = iTimeZoneDataView[0]["TimeZone_Name"].ToString().Trim();
						cboTimeZone.SelectedValue = iTimeZoneDataView[0]["KF_TIMEZONE"].ToString().Trim();
					}
					m_strTimeZone=cboTimeZone.SelectedValue.ToString().Trim();
					m_strTimeZone_text = cboTimeZone.Text.ToString().Trim();
				}


				dCol=dsCompanyDetails.Tables["KT_Account"].Columns["KF_ADJUST_CLOCK"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					string strDayLight=  dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					// Only "Y" after trimming ticks the daylight box; any other value, including
					// the empty text from DBNull, leaves it unticked.
					if(strDayLight.Trim() == "Y")
					{
						chkDaylghtAdjstmt.Checked = true;
						m_bDaylightChanges = true;;
					}
					else
					{
						chkDaylghtAdjstmt.Checked = false;
						m_bDaylightChanges = true;
					}
				}

				dCol=dsCompanyDetails.Tables["KT_Account"].Columns["KF_VU_IFSDAYS"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtIFSVUFile.Text=dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strIFSVUFile = txtIFSVUFile.Text.Trim();
				}	

				dCol=dsCompanyDetails.Tables["KT_Account"].Columns["KF_DC_IFSDAYS"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtIFSDCFile.Text=dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strIFSDCFile = txtIFSDCFile.Text.Trim();
				}

				dCol=dsCompanyDetails.Tables["KT_Account"].Columns["KF_SV_IFSDAYS"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtIFSSVFile.Text=dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strIFSSVFile = txtIFSSVFile.Text.Trim();
				}

				dCol=dsCompanyDetails.Tables["KT_Account"].Columns["KF_DC_ARCHIVEMONTHS"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtArchiveDCFile.Text=dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strArchiveDCFile = txtArchiveDCFile.Text.Trim();
				}

				dCol=dsCompanyDetails.Tables["KT_Account"].Columns["KF_VU_ARCHIVEMONTHS"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					txtArchiveVUFile.Text=dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString();
					m_strArchiveVUFile = txtArchiveVUFile.Text.Trim();
				}
				// The database combo is rebuilt on every Show. For companies other than 1 that are
				// not being added, the row's database comes first and the text box is emptied. The
				// GetDBList names follow, and Items[0] is selected. When adding, the first listed
				// database is selected instead.
				cboDBName.Items.Clear();
				if(Convert.ToInt32(Globals.CompanyID)!=1 && m_appWindow.Globals.CurrentOperation != "Add")
				{
					cboDBName.Items.Add(txtDatabase.Text);
					txtDatabase.Text="";
				}
				if(Convert.ToInt32(Globals.CompanyID)!=1 )
				{
					m_UtilitiesBO.GetDBList(ref dsDatabases);
					if(dsDatabases.Tables[0].Rows.Count != 0)
					{
						for(int i=0;i<dsDatabases.Tables[0].Rows.Count;i++)
						{
							cboDBName.Items.Add(dsDatabases.Tables[0].Rows[i]["DBName"].ToString());
						}
					}
					cboDBName.Text=cboDBName.Items[0].ToString();
				}

				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["StorageMnths"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					// The up-down control's Value setter throws if the stored number lies outside
					// its Minimum and Maximum; the outer catch then reports a common error.
					numupdownStorageMonth.Value=Convert.ToInt32(dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex]);
					m_strnumupdownStorageMonth=numupdownStorageMonth.Value.ToString().Trim();
				}	
					
				dCol=dsCompanyDetails.Tables["kt_Account"].Columns["RemindAfter"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					numupdownRemindAfter.Value=Convert.ToInt32(dsCompanyDetails.Tables["kt_Account"].Rows[m_iCurRec].ItemArray[dColIndex]);
					m_strnumupdownRemindAfter=numupdownRemindAfter.Value.ToString().Trim();
				}	

				
				dCol=dsCompanyDetails.Tables["KT_Account"].Columns["KF_SITE_CODE"];
				if(dCol != null)
				{
					// m_strDatabase was set from the DBName column earlier in this method, so that
					// block must run before this one for the site list to match the row.
					GetSiteList(m_strDatabase);

					dColIndex=dCol.Ordinal;
					// A site is selected only when the stored code is neither DBNull nor "0".
					// Otherwise the combo keeps whatever GetSiteList left, and the snapshot code
					// is empty when no site text shows.
					if(	(dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex] != System.DBNull.Value)
						&&(dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString() != "0"))
						cboDefaultSite.SelectedValue   = dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex];

					m_strSiteName=cboDefaultSite.Text;

					if(cboDefaultSite.Text != "")
						m_strSiteCode=cboDefaultSite.SelectedValue.ToString();
					else
						m_strSiteCode="";
				}
				dCol=dsCompanyDetails.Tables["KT_Account"].Columns["KF_DELETE_EXPIRED_DATA"];
				if(dCol !=null)
				{
					dColIndex=dCol.Ordinal;
					dudExpiredDate.Text=(dsCompanyDetails.Tables["KT_Account"].Rows[m_iCurRec].ItemArray[dColIndex].ToString()).Trim();
					m_strDeleteExpired=dudExpiredDate.Text;
				}
				// Sets the final database control state. Company 1 shows only the disabled text
				// box. Other companies show a locked combo in the view states (DoubleClick,
				// SaveOnAdd, SaveOnModify), or an editable combo preset to the current database in
				// "Modify". In "Add", the controls stay as the add setup left them.
				int companyid=Convert.ToInt32(Globals.CompanyID);
				if(companyid==1)
				{
					txtDatabase.Enabled=false;
					txtDatabase.Visible=true;
					cboDBName.Visible=false;
					cboDBName.Enabled=false;
				}
				else
				{
					if(m_appWindow.Globals.CurrentOperation=="DoubleClick" || m_appWindow.Globals.CurrentOperation=="SaveOnAdd" || m_appWindow.Globals.CurrentOperation=="SaveOnModify")
					{
						txtDatabase.Enabled=false;
						txtDatabase.Visible=false;
						cboDBName.Visible=true;
						cboDBName.Enabled=false;
					}
					else if(m_appWindow.Globals.CurrentOperation=="Modify")
					{
						txtDatabase.Enabled=false;
						txtDatabase.Visible=false;
						cboDBName.Visible=true;
						cboDBName.Enabled=true;
						cboDBName.Text=cboDBName.Items[0].ToString();
					}
				}
				// Only the view state refreshes the timestamp here; this is the path taken by the
				// -200 branch of the delete handler.
				if(m_appWindow.Globals.CurrentOperation=="DoubleClick")
				{
					FetchNewTimeStamp();
				}

			}
			catch(Exception exp)
			{
				MessageBox.Show((ResourceHandler.GetValue("Forms.CommonError",Globals.GetInstance().Culture)),
					(ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture)) ,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Stop);
				
				Logger.GetInstance().Log("Error : "+exp.Message,"Show","UICompanyDetails");
			}
		}

		/// <summary>
		/// Switches to typing a new database name. DataSource must be set to null before
		/// Items.Clear, because a data-bound ComboBox does not allow its Items to be changed.
		/// </summary>
		private void optCreateNew_CheckedChanged(object sender, System.EventArgs e)
		{
			cboDBName.Visible=false;
			cboDBName.Enabled=false;
			txtDatabase.Visible=true;
			txtDatabase.Enabled=true;
			cboDefaultSite.Enabled = false;
			cboDefaultSite.DataSource = null;
			cboDefaultSite.Items.Clear();
			
		}

		/// <summary>
		/// Switches to choosing an existing database and enables the site combo. The site list is
		/// loaded only when a database name is already selected.
		/// </summary>
		private void optExisting_CheckedChanged(object sender, System.EventArgs e)
		{
			cboDBName.Visible=true;
			cboDBName.Enabled=true;
			txtDatabase.Visible=false;
			txtDatabase.Enabled=false;
			cboDefaultSite.Enabled = true;
			if(cboDBName.Text != "")
				GetSiteList(cboDBName.Text);	
		}

		/// <summary>
		/// Disables the company's code, description, storage-month, address and contact inputs. The
		/// database, country, time zone, site and retention controls are not changed here.
		/// </summary>
		public void DisableFileds()
		{
			txtCompanyCode.Enabled=false;
			txtCompanyDesc.Enabled=false;
			numupdownStorageMonth.Enabled=false;
			txtAddress1.Enabled=false;
			txtAddress2.Enabled=false;
			txtPostalCode.Enabled=false;
			txtCity.Enabled=false;
			txtEMail.Enabled=false;
			txtCompanyCode.Enabled=false;
			txtTelephone.Enabled=false;
			txtFax.Enabled=false;
			txtContact.Enabled=false;
		}
	}
}
