/*
 * Moves site data between the form's controls and its m_str fields, switches the editable controls
 * on or off as a group, sets up the assigned-drivers and assigned-vehicles grids, and opens the
 * shift dialog. SaveScreenValues and LoadScreenValues form a round trip: save copies control
 * contents into the fields and clears m_bDirty, and load writes the same fields back into the
 * controls. DisableColumns needs m_dsSiteDrivers, m_dsSiteVehicles and appWindow to be set before
 * it runs. EnableAll, DisableAll, the save/load pair, DisableColumns and CmdShiftClick each catch
 * any exception, show a localized error box and log the message, so no error reaches their
 * callers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	#region UISiteDetails
	/// <summary>
	/// Summary description for UISiteDetails.
	/// </summary>
	public partial class UISiteDetails : System.Windows.Forms.Form
	{
		#region Control Declaration
		/// <summary>
		/// Each UISiteDetails form keeps its own dirty flag.
		/// </summary>
		private bool m_bDirty = false;

		#endregion
		#region To Enable All Controls
		/// <summary>
		/// Enables the reference, name, comment, weekday and address/contact controls, which is
		/// exactly the set DisableAll turns off, so the two switch the form between editing and
		/// viewing. The grids are not touched here.
		/// </summary>
		public void EnableAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to enable all controls","EnableAll","UISiteDetails");
				// Field Gruppe1
				this.txtReference.Enabled = true;
				// Field Gruppe3
				this.txtName.Enabled = true;
				// Field Gruppe4
				this.txtComments.Enabled = true;
				// Field Gruppe5
				this.chkMonday.Enabled = true;
				this.chkTuesday.Enabled = true;
				this.chkWednesday.Enabled = true;
				this.chkThursday.Enabled = true;
				this.chkFriday.Enabled = true;
				this.chkSaturday.Enabled = true;
				this.chkSunday.Enabled = true;
				// Field Gruppe6
				this.txtAddress1.Enabled = true;
				this.txtAddress2.Enabled = true;
				this.txtPostalCode.Enabled = true;
				this.txtLocation.Enabled = true;
				this.txtEMail.Enabled = true;
				this.txtTelephone.Enabled = true;
				this.txtFax.Enabled = true;
				this.txtContact.Enabled = true;
			}
			catch(Exception exception)
			{
				// The message and title come from ResourceHandler in the current culture, and the
				// exception text is logged only after the box is closed.
				MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+exception.Message,"EnableAll","UISiteDetails");
			}
		}

		#endregion
		#region To Save values in Variable

		/// <summary>
		/// Reference and Name are copied as typed, while every other text field is trimmed, so "
		/// Main St " is stored as "Main St". Each weekday checkbox is stored as the string "true"
		/// or "false" rather than as a bool.
		/// </summary>
		private void SaveScreenValues()
		{
			try
			{
				Logger.GetInstance().Log("Function called to save the screen values in the variables","SaveScreenValues","UISiteDetails");
				// Field Gruppe1
				m_strReference = this.txtReference.Text;
				// Field Gruppe3
				m_strName = this.txtName.Text;
				// Field Gruppe4
				m_strComments = this.txtComments.Text.Trim();
				// Field Gruppe5
				m_strAddress1 = this.txtAddress1.Text.Trim();
				m_strAddress2 = this.txtAddress2.Text.Trim();
				m_strPostalCode = this.txtPostalCode.Text.Trim();
				m_strLocation = this.txtLocation.Text.Trim();
				m_strEMail = this.txtEMail.Text.Trim();
				m_strTelephone = this.txtTelephone.Text.Trim();
				m_strFax = this.txtFax.Text.Trim();
				m_strContact = this.txtContact.Text.Trim();
				// The day strings are the same ones LoadScreenValues compares against, so both
				// methods must use the exact lowercase spelling.
				if (this.chkSunday.Checked)
				{
					m_strSunday = "true";
				}
				else
				{
					m_strSunday = "false";
				}
				if (this.chkMonday.Checked)
				{
					m_strMonday = "true";
				}
				else
				{
					m_strMonday = "false";
				}
				
				if (this.chkTuesday.Checked)
				{
					m_strTuesday = "true";
				}
				else
				{
					m_strTuesday = "false";
				}
				
				if (this.chkWednesday.Checked)
				{
					m_strWednesday = "true";
				}
				else
				{
					m_strWednesday = "false";
				}
				
				if (this.chkThursday.Checked)
				{
					m_strThursday = "true";
				}
				else
				{
					m_strThursday = "false";
				}
				
				if (this.chkFriday.Checked)
				{
					m_strFriday = "true";
				}
				else
				{
					m_strFriday = "false";
				}
				
				if (this.chkSaturday.Checked)
				{
					m_strSaturday = "true";
				}
				else
				{
					m_strSaturday = "false";
				}
				
				// The dirty flag is cleared only after every field has been copied. If a step
				// above throws, the flag keeps its old value and the fields may be only partly
				// updated.
				m_bDirty = false;
			}
			
			catch(Exception exception)
			{
				MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+exception.Message,"SaveScreenValues","UISiteDetails");
			}
		}

		#endregion
		#region To Load values from Variable

		/// <summary>
		/// Writes the stored fields back into the controls without trimming or validating them,
		/// which undoes what SaveScreenValues did.
		/// </summary>
		private void LoadScreenValues()
		{
			try
			{
				Logger.GetInstance().Log("Function called to save the screen values in the variables","LoadScreenValues","UISiteDetails");
				// Field Gruppe1
				this.txtReference.Text =  m_strReference;
				// Field Gruppe3
				this.txtName.Text =  m_strName;
				// Field Gruppe4
				this.txtComments.Text = m_strComments;
				// Field Gruppe5
				this.txtAddress1.Text = m_strAddress1;
				this.txtAddress2.Text = m_strAddress2;
				this.txtPostalCode.Text = m_strPostalCode;
				this.txtLocation.Text = m_strLocation;
				this.txtEMail.Text = m_strEMail;
				this.txtTelephone.Text = m_strTelephone;
				this.txtFax.Text = m_strFax;
				this.txtContact.Text = m_strContact;
				// A box is checked only when the field equals exactly "true". Any other value,
				// including null or "True", leaves it unchecked.
				if (m_strSunday == "true")
				{
					this.chkSunday.Checked = true;
				}
				else
				{
					this.chkSunday.Checked = false;
				}
				if (m_strMonday == "true")
				{
					this.chkMonday.Checked = true;
				}
				else
				{
					this.chkMonday.Checked = false;
				}
				if (m_strTuesday == "true")	
				{
					this.chkTuesday.Checked = true;
				}
				else
				{
					this.chkTuesday.Checked = false;
				}
				if (m_strWednesday == "true")
				{
					this.chkWednesday.Checked = true;
				}
				else
				{
					this.chkWednesday.Checked = false;
				}
				if (m_strThursday == "true")
				{
					this.chkThursday.Checked = true;
				}
				else
				{
					this.chkThursday.Checked = false;
				}
				if (m_strFriday == "true")
				{
					this.chkFriday.Checked = true;
				}
				else 
				{
					this.chkFriday.Checked = false;
				}
				if (m_strSaturday == "true")
				{
					this.chkSaturday.Checked = true;
				}
				else
				{
					this.chkSaturday.Checked = false;
				}
			}

			catch(Exception exception)
			{
				MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+exception.Message,"LoadScreenValues","UISiteDetails");
			}
		}

		#endregion
		#region To Disable All Controls
		/// <summary>
		/// Disables the same controls that EnableAll enables, leaving the values visible but not
		/// editable.
		/// </summary>
		public void DisableAll()
		{
			try
			{
				Logger.GetInstance().Log("Function called to disable all controls","DisableAll","UISiteDetails");
				// Field Gruppe1
				this.txtReference.Enabled = false;
				// Field Gruppe3
				this.txtName.Enabled = false;
				// Field Gruppe4
				this.txtComments.Enabled = false;
				// Field Gruppe5
				this.chkMonday.Enabled = false;
				this.chkTuesday.Enabled = false;
				this.chkWednesday.Enabled = false;
				this.chkThursday.Enabled = false;
				this.chkFriday.Enabled = false;
				this.chkSaturday.Enabled = false;
				this.chkSunday.Enabled = false;
				// Field Gruppe6
				this.txtAddress1.Enabled = false;
				this.txtAddress2.Enabled = false;
				this.txtPostalCode.Enabled = false;
				this.txtLocation.Enabled = false;
				this.txtEMail.Enabled = false;
				this.txtTelephone.Enabled = false;
				this.txtFax.Enabled = false;
				this.txtContact.Enabled = false;
			}
			catch(Exception exception)
			{
				MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+exception.Message,"DisableAll","UISiteDetails");
			}
		}

		#endregion
		#region To Disable Columns in Datagrid
		/// <summary>
		/// Sets up both grids in a fixed order: it maps each table style to the grid's DataMember,
		/// adds the style if it is missing, makes the columns read-only with localized headers and
		/// fixed widths, and then binds the data tables and stops new rows from being added.
		/// </summary>
		public void DisableColumns()
		{
			try
			{
				Logger.GetInstance().Log("Disabling extra columns that have been queried","DisableColumns","UISiteDetails");
				// The grid applies a table style only when its MappingName matches the DataMember,
				// so this assignment has to come before the style is used.
				tablestyle_Driver.MappingName = dbgrdAssignedDrivers.DataMember;
				// Added on the first call only: Show calls this for each site shown.
				if (!dbgrdAssignedDrivers.TableStyles.Contains(tablestyle_Driver))
					dbgrdAssignedDrivers.TableStyles.Add(tablestyle_Driver);
				// Index 0 assumes this is the only table style on the grid. The column indexes
				// assume the style already holds at least five driver columns; fewer columns
				// throw and land in the catch.
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[0].ReadOnly = true;
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[1].ReadOnly = true;
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[2].ReadOnly = true;
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[3].ReadOnly = true;
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[4].ReadOnly = true;
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[0].HeaderText = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.AssgnDrivers.Header1",Globals.GetInstance().Culture);
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[1].HeaderText = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.AssgnDrivers.Header2",Globals.GetInstance().Culture);
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[2].HeaderText = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.AssgnDrivers.Header3",Globals.GetInstance().Culture);
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[3].HeaderText = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.AssgnDrivers.Header4",Globals.GetInstance().Culture);
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[4].HeaderText = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.AssgnDrivers.Header5",Globals.GetInstance().Culture);
				// Widths are in pixels: 100+200+200+150+140 gives 790 for the driver grid, which
				// matches the vehicle grid's 260+270+260.
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[0].Width = 100;
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[1].Width = 200;
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[2].Width = 200;
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[3].Width = 150;
				dbgrdAssignedDrivers.TableStyles[0].GridColumnStyles[4].Width = 140;
				dbgrdAssignedDrivers.TableStyles[0].HeaderBackColor = Color.DarkGray;
				// The vehicle grid follows the driver pattern with three columns, so indexes 0 to
				// 2 must exist in its style.
				tablestyle_Vehicle.MappingName = dbgrdAssignedVehicles.DataMember;
				if (!dbgrdAssignedVehicles.TableStyles.Contains(tablestyle_Vehicle))
					dbgrdAssignedVehicles.TableStyles.Add(tablestyle_Vehicle);
				dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[0].ReadOnly = true;
				dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[1].ReadOnly = true;
				dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[2].ReadOnly = true;

				dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[0].HeaderText = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.AssgnVehiclesHeader1",Globals.GetInstance().Culture);
				dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[1].HeaderText = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.AssgnVehiclesHeader2",Globals.GetInstance().Culture);
				dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[2].HeaderText = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.AssgnVehiclesHeader3",Globals.GetInstance().Culture);
				dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[0].Width = 260;
				dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[1].Width = 270;
				dbgrdAssignedVehicles.TableStyles[0].GridColumnStyles[2].Width = 260;
				dbgrdAssignedVehicles.TableStyles[0].HeaderBackColor = Color.DarkGray;
				// Binding happens after the styles are set up, so the columns show the headers and
				// widths set above.
				this.dbgrdAssignedDrivers.DataSource = this.m_dsSiteDrivers.Tables["KT_DRIVER"];
				// The CurrencyManager is looked up through appWindow's BindingContext using the
				// same source and member as the grid. For a DataTable source its List is a
				// DataView, and setting AllowNew to false removes the grid's empty append row.
				CurrencyManager cm = (CurrencyManager)this.appWindow.BindingContext[this.dbgrdAssignedDrivers.DataSource, this.dbgrdAssignedDrivers.DataMember];
				((DataView)cm.List).AllowNew = false;
				// The vehicle grid is bound and restricted in the same way as the driver grid.
				this.dbgrdAssignedVehicles.DataSource = this.m_dsSiteVehicles.Tables["KT_VEHICLE"];
				cm = (CurrencyManager)this.appWindow.BindingContext[this.dbgrdAssignedVehicles.DataSource, this.dbgrdAssignedVehicles.DataMember];
				((DataView)cm.List).AllowNew = false;
			}
			catch(Exception exception)
			{
				MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.CommonError",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+exception.Message,"DisableColumns","UISiteDetails");
			}
		}

		#endregion

		#region Initialize Component
		/// <summary>
		/// The notify icon is created inside the components container, and the Load handler is
		/// attached here. Both handlers do nothing.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.notifyIcon1.Text = "notifyIcon1";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.MouseDown += new MouseEventHandler(notifyIcon1_MouseDown);

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "UISiteDetails";
			this.Load += new EventHandler(UISiteDetails_Load);
		}
		#endregion

		#region RadioButtons

		/// <summary>
		/// Runs when the form loads but does no work, so any load-time setup has to be called from
		/// elsewhere.
		/// </summary>
		private void UISiteDetails_Load(object sender, System.EventArgs e)
		{
	    }

		/// <summary>
		/// Handles mouse-down on the notify icon but ignores every click.
		/// </summary>
		private void notifyIcon1_MouseDown(object sender, MouseEventArgs e)
		{
		}
		#endregion

		#region Search or Shift
		/// <summary>
		/// Opens the shift dialog for the active tab: index 1 uses the driver table and index 2
		/// uses the vehicle table. CurrentOperation is set to "Shift" first, on every tab, even
		/// when no dialog opens.
		/// </summary>
		private void CmdShiftClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Shift button clicked","CmdShiftClick","UISiteDetails");
				appWindow.Globals.CurrentOperation = "Shift";
				Button bt = (Button)sender;
				// Comparing the index as a string against "1" behaves the same as SelectedIndex ==
				// 1.
				if(tbcSite.SelectedIndex.ToString().Equals("1"))
				{
					if(m_dsSiteDrivers.Tables["KT_DRIVER"].Rows.Count>0)
					{
						// The tab index is passed as the string "1" or "2", so one dialog class
						// handles both drivers and vehicles. It receives this form, the site
						// dataset by ref and the current record index, and ShowDialog blocks until
						// the user closes it.
						UIShiftDriver UISd=new UIShiftDriver(tbcSite.SelectedIndex.ToString(),this,ref m_dsSiteDetails,m_iCurRec);
						UISd.ShowDialog();
					}
					else
					{
						// When the driver table has no rows, an information box is shown instead
						// of the dialog.
						MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteList.NoRecordsShift",Globals.GetInstance().Culture),Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					}				
				}
				
				// This is a separate if rather than an else, but both checks cannot match on the
				// same click because the tab index has only one value.
				if(tbcSite.SelectedIndex.ToString().Equals("2"))
				{
					if(m_dsSiteVehicles.Tables["KT_VEHICLE"].Rows.Count>0)
					{
						UIShiftDriver UISd=new UIShiftDriver(tbcSite.SelectedIndex.ToString(),this,ref m_dsSiteDetails,m_iCurRec);
						UISd.ShowDialog();
					}
					else
					{
						MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteList.NoRecordsShift",Globals.GetInstance().Culture),Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					}	
			
				}
				
			}
			catch(Exception exception)
			{
				// Any error, such as a missing KT_DRIVER or KT_VEHICLE table, is shown in the
				// common error box and logged under CmdShiftClick.
				MessageBox.Show(Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("SiteDetails.CommonError",Globals.GetInstance().Culture),Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+exception.Message,"CmdShiftClick","UISiteDetails");
			}
		}
		#endregion
	}
	#endregion
}
