/*
 * Dialog that moves drivers (Type "1") or vehicles (Type "2") from the site in the disabled
 * current-site combo to a site picked in the new-site combo. The left list holds the current
 * site's records, loaded by cboCurrentSiteChanged. The right list holds the target site's records,
 * loaded by FillList, which also keeps a keyed snapshot of them in dsOldDriver or dsOldVehicle.
 * The arrow buttons move DataRows between the two in-memory DataSets and rebind both lists to
 * sorted DataViews, but refuse to move back any row that is in the snapshot. cmdSave_Click strips
 * the snapshot rows, sends only the newly moved rows with the current site code to the business
 * layer, and on success asks the calling form to show its list again and closes. Every event
 * handler reports errors with a localized message and a Logger entry instead of letting the
 * exception escape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary of ShiftDriver.
	/// </summary>
	public class UIShiftDriver : Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblCurrentSite;
		private System.Windows.Forms.Label lblNewSite;
		private System.Windows.Forms.Label lblLeftListHeading;
		private System.Windows.Forms.Label lblRightListHeading;
		private System.Windows.Forms.ComboBox cboNewSite;
		private System.Windows.Forms.ComboBox cboCurrentSite;
		/// <summary>
		/// lstAvailableDrvs (left) shows the current site's records and lstAssignedDrvs (right)
		/// shows the target site's. Both are reused for vehicles when Type is "2", and the
		/// Drv-named buttons move rows between them in either mode.
		/// </summary>
		private System.Windows.Forms.ListBox lstAvailableDrvs;
		private System.Windows.Forms.ListBox lstAssignedDrvs;
		private System.Windows.Forms.Button cmdSave;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdAddDrv;
		private System.Windows.Forms.Button cmdRemDrv;
		private System.Windows.Forms.Button cmdAddAllDrv;
		private System.Windows.Forms.Button cmdRemAllDrv;
		
        /// <summary>
        /// The caller's list DataSet, received by reference. After a successful save it is handed
        /// back, together with rowIndex, to the caller's Show.
        /// </summary>
        private DataSet dsDriverList = null;
		/// <summary>
		/// All sites as filled by DBGlobals.FillSiteCombo for the current-site combo; its KT_SITES
		/// table is the source that dsNewSite is copied from.
		/// </summary>
		private DataSet dsSite = null;
		/// <summary>
		/// Copy of dsSite without the current site's row, bound to the new-site combo, so the
		/// target can never be the site the records are already on.
		/// </summary>
		private DataSet dsNewSite = null;

		//Assigned Driver
		private DataSet dsAssignedDriver = new DataSet();
		/// <summary>
		/// Snapshot of the target site's drivers as loaded by FillList, keyed on KF_DRV_CODE. A
		/// code found here was already at the target site, so it cannot be moved back and is
		/// stripped before saving. Its row count is also the baseline that SetAddRemButtonsDriver
		/// and cmdCancel_Click compare against.
		/// </summary>
		private DataSet dsOldDriver = new DataSet(); 
		/// <summary>
		/// Current site's drivers behind the left list. cboCurrentSiteChanged refills it, and the
		/// move buttons change it in memory only.
		/// </summary>
		private DataSet dsAvailableDriver = null;
		
		//Assigned Vehicle
		private DataSet dsAssignedVehicle = new DataSet();
		/// <summary>
		/// Vehicle counterpart of dsOldDriver, keyed on KF_VEH_CODE and used the same way.
		/// </summary>
		private DataSet dsOldVehicle = new DataSet(); 
		/// <summary>
		/// Current site's vehicles behind the left list when Type is "2".
		/// </summary>
		private DataSet dsAvailableVehicle = null;

		public string strConcurrentUser = null;
		/// <summary>
		/// Mode selector: "1" works on drivers in KT_AVL_DRIVER and "2" on vehicles in
		/// KT_AVL_VEHICLE. With any other value the list, move, save and cancel branches all do
		/// nothing.
		/// </summary>
		private string Type;
		
		/// <summary>
		/// Row position in the caller's list. It is only passed back to the caller's Show after a
		/// successful save.
		/// </summary>
		public int rowIndex;
		/// <summary>
		/// Code of the site the records leave. It is set from FillSiteCombo in the constructor,
		/// re-read in cboCurrentSiteChanged, and passed to the Update*Site call on save.
		/// </summary>
		public string m_strSiteCode = null;
		/// <summary>
		/// Code of the target site, set by cboNewSiteChanged. The save itself reads the target from
		/// cboNewSite.SelectedValue instead.
		/// </summary>
		public string m_strNewSiteCode = null;
		
		/// <summary>
		/// These business objects are replaced by new instances on every reload. The save uses
		/// whichever instance FillList or cboCurrentSiteChanged created last.
		/// </summary>
		private  BOMasterData m_drvListBO;
		private  BOMasterData m_vehListBO;
		private  VODriver m_DrvVO;
		private  VOVehicle m_VehVO;

		/// <summary>
		/// Typed references to the calling form. Only the one matching UIType's runtime type is
		/// set, and it is called back after a successful save.
		/// </summary>
		private UISiteDetails m_ObjUISiteDetails;
		private UISiteDetailsInfringement m_objUISiteDetailsInfringement ;
		/// <summary>
		/// The calling form as passed in. Its full type name decides which of the two typed
		/// references is set and later called.
		/// </summary>
		private object UIType = null;
		private System.Windows.Forms.ToolTip m_ShiftScreen = new ToolTip();

		/// <summary>
		/// Builds the controls, fills both site combos and loads the first target site's list.
		/// value is the mode ("1" or "2"), objType is the calling form, and dsList and index are
		/// handed back to that form after saving. An exception anywhere here is shown and logged,
		/// not rethrown, so the caller still receives the form, built only up to the failing step.
		/// </summary>
		public UIShiftDriver(string value, object objType, ref DataSet dsList, int index)
		{
			try
			{
				Logger.GetInstance().Log("Entering the Constructor of UIShiftDriver","UIShiftDriver","UIShiftDriver");
				Type = value;
				dsDriverList = dsList;
				rowIndex = index;
			
				UIType = objType;
				
				// Compares full type-name strings rather than using is or as. Only these two exact
				// types match, so an instance of a derived class would leave both references null.
				if (UIType.GetType().ToString().Trim().Equals("Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UISiteDetails")) m_ObjUISiteDetails= (UISiteDetails) UIType;
				if (UIType.GetType().ToString().Trim().Equals("Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UISiteDetailsInfringement")) m_objUISiteDetailsInfringement = (UISiteDetailsInfringement) UIType;
			
				System.Resources.ResourceManager resManager = new System.Resources.ResourceManager(typeof(UIShiftDriver));
				this.panel1 = new System.Windows.Forms.Panel();
				this.lblNewSite = new System.Windows.Forms.Label();
				this.lblCurrentSite = new System.Windows.Forms.Label();
				this.lblLeftListHeading = new System.Windows.Forms.Label();
				this.lblRightListHeading = new System.Windows.Forms.Label();
				this.cboNewSite = new System.Windows.Forms.ComboBox();
				this.cboCurrentSite = new System.Windows.Forms.ComboBox();
				this.lstAvailableDrvs = new System.Windows.Forms.ListBox();
				this.lstAssignedDrvs = new System.Windows.Forms.ListBox();
				this.cmdSave = new System.Windows.Forms.Button();
				this.cmdCancel = new System.Windows.Forms.Button();
				this.cmdAddDrv = new System.Windows.Forms.Button();
				this.cmdRemDrv = new System.Windows.Forms.Button();
				this.cmdAddAllDrv = new System.Windows.Forms.Button();
				this.cmdRemAllDrv = new System.Windows.Forms.Button();
				// Layout stays suspended while the controls are configured and is resumed at the
				// end of the constructor.
				this.panel1.SuspendLayout();
				this.SuspendLayout();
			
				this.panel1.Controls.Add(this.cmdSave);
				this.panel1.Controls.Add(this.cmdCancel);
				this.panel1.Controls.Add(this.cmdAddDrv);
				this.panel1.Controls.Add(this.cmdRemDrv);
				this.panel1.Controls.Add(this.cmdAddAllDrv);
				this.panel1.Controls.Add(this.cmdRemAllDrv);
				this.panel1.Controls.Add(this.cboNewSite);
				this.panel1.Controls.Add(this.cboCurrentSite);
				this.panel1.Controls.Add(this.lblNewSite);
				this.panel1.Controls.Add(this.lblCurrentSite);
				this.panel1.Controls.Add(this.lblLeftListHeading);
				this.panel1.Controls.Add(this.lblRightListHeading);
				this.panel1.Controls.Add(this.lstAvailableDrvs);
				this.panel1.Controls.Add(this.lstAssignedDrvs);
				this.panel1.Location = new System.Drawing.Point(45, -14);
				this.panel1.Name = "panel1";
				this.panel1.Size = new System.Drawing.Size(642, 444);
				this.panel1.TabIndex = 1;
			
				// lblNewSite
				this.lblNewSite.Location = new System.Drawing.Point(335, 60);
				this.lblNewSite.Name = "lblNewSite";
				this.lblNewSite.Size = new System.Drawing.Size(78, 30);
				this.lblNewSite.TabIndex = 1;
				// Font name, size and colour come from the Globals tables under the "Content" key,
				// so all four labels follow the application's configured look.
				this.lblNewSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.lblNewSite.ForeColor = (Color) Globals.GetInstance().FontColour["Content"];
				// Captions are localized through ResourceHandler with the current Globals culture.
				this.lblNewSite.Text = ResourceHandler.GetValue("UIShiftDriver.NewSite",Globals.GetInstance().Culture);
			
				//lblCurrentSite
				this.lblCurrentSite.Location = new System.Drawing.Point(5, 60);
				this.lblCurrentSite.Name = "lblCurrentSite";
				this.lblCurrentSite.Size = new System.Drawing.Size(78, 30);
				this.lblCurrentSite.TabIndex = 1;
				this.lblCurrentSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.lblCurrentSite.ForeColor = (Color) Globals.GetInstance().FontColour["Content"];
				this.lblCurrentSite.Text = ResourceHandler.GetValue("UIShiftDriver.CurrentSite",Globals.GetInstance().Culture);
			
				//lblLeftListHeading
				this.lblLeftListHeading.Location = new System.Drawing.Point(5, 115);
				this.lblLeftListHeading.Name = "lblLeftListHeading";
				this.lblLeftListHeading.Size = new System.Drawing.Size(145, 25);
				this.lblLeftListHeading.TabIndex = 3;
				this.lblLeftListHeading.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.lblLeftListHeading.ForeColor = (Color) Globals.GetInstance().FontColour["Content"];
				this.lblLeftListHeading.Text = ResourceHandler.GetValue("UIShiftDriver.LeftListHeading",Globals.GetInstance().Culture);
			
				//lblRightListHeading
				this.lblRightListHeading.Location = new System.Drawing.Point(335, 115);
				this.lblRightListHeading.Name = "lblRightListHeading";
				this.lblRightListHeading.Size = new System.Drawing.Size(145, 25);
				this.lblRightListHeading.TabIndex = 4;
				this.lblRightListHeading.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.lblRightListHeading.ForeColor = (Color) Globals.GetInstance().FontColour["Content"];
				this.lblRightListHeading.Text = ResourceHandler.GetValue("UIShiftDriver.RightListHeading",Globals.GetInstance().Culture);
					
				//lstAvlDrvs
				this.lstAvailableDrvs.Location = new System.Drawing.Point(5, 140);
				this.lstAvailableDrvs.Name = "lstAvlDrvs";
				this.lstAvailableDrvs.Size = new System.Drawing.Size(212, 240);
				this.lstAvailableDrvs.TabIndex = 5;
			
				//lstAsgnDrvs
				this.lstAssignedDrvs.Location = new System.Drawing.Point(335, 140);
				this.lstAssignedDrvs.Name = "lstAsgnDrvs";
				this.lstAssignedDrvs.Size = new System.Drawing.Size(212, 240);
				this.lstAssignedDrvs.TabIndex = 10;
			
				//cmdAddDrv
				this.cmdAddDrv.Font = new System.Drawing.Font("Arial",12.75f,System.Drawing.FontStyle.Bold,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdAddDrv.Location = new System.Drawing.Point(244, 180);
				this.cmdAddDrv.Name = "cmdAddDrv";
				this.cmdAddDrv.Size = new System.Drawing.Size(64, 32);
				this.cmdAddDrv.TabIndex = 6;
				this.cmdAddDrv.Text = ">";
				// > and >> move records from the left list to the right one; < and << move them
				// back.
				this.cmdAddDrv.Click += new System.EventHandler(this.cmdAddDrvClick);
			
				//cmdRemDrv
				this.cmdRemDrv.Font = new System.Drawing.Font("Arial",12.75f,System.Drawing.FontStyle.Bold,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdRemDrv.Location = new System.Drawing.Point(244, 272);
				this.cmdRemDrv.Name = "cmdRemDrv";
				this.cmdRemDrv.Size = new System.Drawing.Size(64, 32);
				this.cmdRemDrv.TabIndex = 8;
				this.cmdRemDrv.Text = "<";
				this.cmdRemDrv.Click += new System.EventHandler(this.cmdRemDrvClick);
			
				//cmdAddAllDrv
				this.cmdAddAllDrv.Font = new System.Drawing.Font("Arial",12.75f,System.Drawing.FontStyle.Bold,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdAddAllDrv.Location = new System.Drawing.Point(244, 226);
				this.cmdAddAllDrv.Name = "cmdAddAllDrv";
				this.cmdAddAllDrv.Size = new System.Drawing.Size(64, 32);
				this.cmdAddAllDrv.TabIndex = 7;
				this.cmdAddAllDrv.Text = " >>";
				this.cmdAddAllDrv.Click += new System.EventHandler(this.cmdAddAllDrvClick);
			
				//cmdRemAllDrv
				this.cmdRemAllDrv.Font = new System.Drawing.Font("Arial",12.75f,System.Drawing.FontStyle.Bold,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdRemAllDrv.Location = new System.Drawing.Point(244, 312);
				this.cmdRemAllDrv.Name = "cmdRemAllDrv";
				this.cmdRemAllDrv.Size = new System.Drawing.Size(64, 32);
				this.cmdRemAllDrv.TabIndex = 9;
				this.cmdRemAllDrv.Text = "<<";
				this.cmdRemAllDrv.Click += new System.EventHandler(this.cmdRemAllDrvClick);
			
				//cmdSave
				this.cmdSave.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdSave.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
				// IconLocation is joined directly to the file name, so it must already end with a
				// path separator. If the file is missing, Bitmap throws and the constructor's
				// catch reports the error.
				this.cmdSave.Image = new Bitmap(Globals.GetInstance().IconLocation +"save.ICO");
				this.cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdSave.Location = new System.Drawing.Point(60, 400);
				this.cmdSave.Name = "cmdSave";
				this.cmdSave.Size = new System.Drawing.Size(75, 40);
				this.cmdSave.TabIndex = 11;
				this.cmdSave.Text = ResourceHandler.GetValue("UIShiftDriver.Save",Globals.GetInstance().Culture);
				this.cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
				m_ShiftScreen.SetToolTip(this.cmdSave, ResourceHandler.GetValue("Shift.cmdSaveToolTip",Globals.GetInstance().Culture));
							
				//cmdCancel
				this.cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cmdCancel.ForeColor = (Color) Globals.GetInstance().FontColour["ContentNavBar"];
				this.cmdCancel.Image = new Bitmap(Globals.GetInstance().IconLocation +"cancel.ICO");
				this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdCancel.Location = new System.Drawing.Point(400, 400);
				this.cmdCancel.Name = "cmdCancel";
				this.cmdCancel.Size = new System.Drawing.Size(75, 40);
				this.cmdCancel.TabIndex = 11;
				this.cmdCancel.Text = ResourceHandler.GetValue("UIShiftDriver.Cancel",Globals.GetInstance().Culture);
				this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
				m_ShiftScreen.SetToolTip(this.cmdCancel, ResourceHandler.GetValue("Shift.cmdCancelToolTip",Globals.GetInstance().Culture));
			
				//cboCurrentSite
				this.cboCurrentSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cboCurrentSite.MaxLength = 50;
				this.cboCurrentSite.DropDownStyle = ComboBoxStyle.DropDownList;
				this.cboCurrentSite.Name = "cboCurrentSite";
				this.cboCurrentSite.Location = new System.Drawing.Point(90, 60);
				this.cboCurrentSite.Size = new System.Drawing.Size(132, 24);
				this.cboCurrentSite.TabIndex = 2;
				// This handler is attached before FillSiteCombo runs, so any selection change the
				// fill raises also runs cboCurrentSiteChanged, which loads the left list.
				this.cboCurrentSite.SelectedValueChanged += new System.EventHandler(this.cboCurrentSiteChanged);

				// FillSiteCombo fills dsSite through the ref parameter and returns the code used
				// as the current site.
				m_strSiteCode = DBGlobals.FillSiteCombo(this.cboCurrentSite,ref dsSite);
				// The combo is disabled, so the current site can only change through code.
				// cboNewSiteChanged calls its handler directly.
				cboCurrentSite.Enabled =false;

				//cboNewSite
				this.cboNewSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["CountryIdentifier"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["CountryIdentifier"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.cboNewSite.MaxLength = 50;
				this.cboNewSite.DropDownStyle = ComboBoxStyle.DropDownList;
				this.cboNewSite.Name = "cboNewSite";
				this.cboNewSite.Location = new System.Drawing.Point(415, 60);
				this.cboNewSite.Size = new System.Drawing.Size(132, 24);
				this.cboNewSite.TabIndex = 2;
				// Attached before the DataSource is bound below, so any selection change raised
				// while binding also runs cboNewSiteChanged.
				this.cboNewSite.SelectedValueChanged += new System.EventHandler(this.cboNewSiteChanged);
				DataRow dr=null;
	
				// The target-site table is a copy of the site table minus the current site.
				// Rows.Find looks up m_strSiteCode by the table's primary key. For example, with
				// sites 10, 20 and 30 and current site 10, the copy keeps 20 and 30.
				if(dsSite.Tables.Count >0)
				{
					if (!dsSite.Tables["KT_SITES"].Equals(null)) 
					{
					
						dsNewSite = dsSite.Copy();

						dr = dsNewSite.Tables["KT_SITES"].Rows.Find(m_strSiteCode);
						
						if(dr != null)
						{
							dsNewSite.Tables["KT_SITES"].Rows.Remove(dr);
							// AcceptChanges after the removal leaves the bound copy with no
							// pending row states.
							dsNewSite.AcceptChanges();
						}
					
					}
				}
	
				if(!dsNewSite.Tables["KT_SITES"].Equals(null))
				{

					// With no other site left, the combo stays unbound and the right list stays
					// empty.
					if(dsNewSite.Tables["KT_SITES"].Rows.Count > 0)
					{

						this.cboNewSite.DataSource = dsNewSite.Tables["KT_SITES"];
						this.cboNewSite.DisplayMember = "KF_SITE_NAME";
						this.cboNewSite.ValueMember = "KF_SITE_CODE";
						// FillList is also called explicitly with the first remaining site's code,
						// so the right list matches the site the combo shows first.
						FillList(dsNewSite.Tables["KT_SITES"].Rows[0]["KF_SITE_CODE"].ToString().Trim());
					}
				}
			
			
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(642, 444);
				this.ControlBox = true;
				this.Controls.Add(this.panel1);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "UIShiftDriver";
				System.Drawing.Icon ico = new System.Drawing.Icon(Globals.GetInstance().IconLocation +"TISOffice.ico");

				this.Icon = ico;

				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			
				// The window title depends on the mode; any other Type value leaves it unset.
				if (Type.Equals("1")) 
					this.Text = ResourceHandler.GetValue("UIShiftDriver.DriverKey",Globals.GetInstance().Culture);
			
				if (Type.Equals("2")) 
					this.Text = ResourceHandler.GetValue("UIShiftDriver.VehicleKey",Globals.GetInstance().Culture);
			
				this.panel1.ResumeLayout(false);
				this.ResumeLayout(false);
				
				
			}
			catch(Exception objexception)
			{
				MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objexception.Message,"UIShiftDriver","UIShiftDriver");	
			
			}

		}

		/// <summary>
		/// Reloads the left list with m_strSiteCode's records. It clears the list, fetches drivers
		/// or vehicles for that site through a fresh BOMasterData, binds KT_AVL_DRIVER or
		/// KT_AVL_VEHICLE, and sets the arrow buttons as if nothing had been moved. It runs at the
		/// end of every cboNewSiteChanged, so each change of target site discards the moves made so
		/// far.
		/// </summary>
		private void cboCurrentSiteChanged(object sender, System.EventArgs e) 
		{

			Cursor CurCursor;
			int iRet;
			Exception A_pException;

			try
			{

				CurCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
			
				// DataSource is cleared before Items.Clear because a ListBox that is bound to a
				// data source does not allow its Items collection to be changed.
				lstAvailableDrvs.DataSource =null;
				lstAvailableDrvs.Items.Clear();

				// Both available DataSets are replaced whatever the mode. A failed fetch below
				// therefore leaves an empty DataSet with no tables, not the previous site's rows.
				dsAvailableDriver = new DataSet();
				dsAvailableVehicle = new DataSet();

				try
				{
					Logger.GetInstance().Log("Function called by user by changing the selected site","CboSiteSelectedValueChanged","UIShiftDriver");
					
					// Re-reads the code from the disabled combo's current selection, resolved
					// against dsSite.
					m_strSiteCode = DBGlobals.GetSelectedSiteCode(cboCurrentSite,dsSite);
			
					if(Type.Equals("2")) 
					{
						if(m_strSiteCode!=null && m_strSiteCode!="") 				
						{

							m_vehListBO = new BOMasterData();
						
							iRet = m_vehListBO.FillVehicleBySite(ref dsAvailableVehicle,m_strSiteCode);

							// A non-zero return from the business call means the fetch failed:
							// error -161 is shown and the left list stays cleared.
							if(iRet != 0)
							{
								// error
								MessageBox.Show(ErrorHandler.GetErrorMessage(-161,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
								return;
							}

							// The table is looked up by name. When the fetch produced no
							// KT_AVL_VEHICLE table, the list is left empty and Save is switched
							// off.
							if(dsAvailableVehicle.Tables["KT_AVL_VEHICLE"]!=null ) 
							{

								lstAvailableDrvs.DataSource = dsAvailableVehicle.Tables["KT_AVL_VEHICLE"];

								lstAvailableDrvs.DisplayMember = "KF_VEH_REG_NO";
								lstAvailableDrvs.ValueMember = "KF_VEH_CODE";
				
							}
							else
							{
								lstAvailableDrvs.DataSource =null;
								lstAvailableDrvs.Items.Clear();
								this.cmdSave.Enabled = false;
							}

							 
							// When there are records to move, only the add buttons are enabled;
							// remove and Save stay off because nothing has been moved yet. When
							// there are none, both add buttons are disabled.
							if(dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count >0)
							{
								this.cmdAddAllDrv.Enabled = true;
								this.cmdAddDrv.Enabled = true;
								this.cmdRemDrv.Enabled = false;
								this.cmdRemAllDrv.Enabled = false;
								this.cmdSave.Enabled = false;
							}
							else
							{
								this.cmdAddAllDrv.Enabled = false;
								this.cmdAddDrv.Enabled = false;
							}

								
					
						}
						else
						{
							// An empty or null site code clears the list without any database
							// call.
							lstAvailableDrvs.DataSource =null;
							lstAvailableDrvs.Items.Clear();
							this.cmdSave.Enabled = false;

						}
					}
				//end if Type = 2
			
			
					if(Type.Equals("1")) 
					{

						// Driver branch. It has the same shape as the vehicle branch but uses
						// FillDrvrsBySite, KT_AVL_DRIVER, and the name and code columns.
						if(m_strSiteCode!=null && m_strSiteCode!="") 
						{

							m_drvListBO = new BOMasterData();
						
							iRet = m_drvListBO.FillDrvrsBySite(ref dsAvailableDriver,m_strSiteCode);

							if(iRet !=0 ) 
							{
								// error
								MessageBox.Show(ErrorHandler.GetErrorMessage(-161,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
								return;
							}

							if(dsAvailableDriver.Tables["KT_AVL_DRIVER"]!=null ) 
							{
							
								this.lstAvailableDrvs.DataSource = dsAvailableDriver.Tables["KT_AVL_DRIVER"];
								this.lstAvailableDrvs.DisplayMember = "KF_DRV_NAME";
								this.lstAvailableDrvs.ValueMember = "KF_DRV_CODE";
					
							}
							else
							{
								lstAvailableDrvs.DataSource =null;
								lstAvailableDrvs.Items.Clear();
								this.cmdSave.Enabled = false;
							}
							if(dsAvailableDriver.Tables["KT_AVL_DRIVER"].Rows.Count >0)
							{
								this.cmdAddAllDrv.Enabled = true;
								this.cmdAddDrv.Enabled = true;
								this.cmdRemDrv.Enabled = false;
								this.cmdRemAllDrv.Enabled = false;
								this.cmdSave.Enabled = false;
							}
							else
							{
								this.cmdAddAllDrv.Enabled = false;
								this.cmdAddDrv.Enabled = false;
							}

						}
						else
						{
							lstAvailableDrvs.DataSource =null;
							lstAvailableDrvs.Items.Clear();
							this.cmdSave.Enabled = false;

						}
				
					}
					//end if Type =1
					
				}
				catch(Exception objexception)
				{
					A_pException = objexception;
					MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Error : "+objexception.Message,"CboSiteSelectedValueChanged","UIShiftDriver");	
				}
				
			}
			catch(Exception objexception)
			{
				A_pException = objexception;

				MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objexception.Message,"CboSiteSelectedValueChanged","UIShiftDriver");	

			}


		}



		/// <summary>
		/// Loads the right list with the records already at the given site and takes the snapshot
		/// that marks them as original. The parameter has the same name as the m_strNewSiteCode
		/// field and hides it, so the field is not changed here. It has no try/catch of its own, so
		/// exceptions reach the calling constructor or handler.
		/// </summary>
		public void FillList(string m_strNewSiteCode) 
		{
			int iRet = -1;

			if(Type.Equals("2")) 
			{
				
				m_vehListBO = new BOMasterData();

				//get all vehicles

				dsAssignedVehicle = new DataSet();
				
				// This is the same FillVehicleBySite query used for the left list, run for the
				// target site. Both lists therefore share the KT_AVL_VEHICLE layout, and rows can
				// be moved between them column by column.
				iRet = m_vehListBO.FillVehicleBySite(ref dsAssignedVehicle,m_strNewSiteCode);

				// On failure the method returns after the message, so dsOldVehicle keeps the
				// previous snapshot while dsAssignedVehicle has already been replaced.
				if(iRet != 0)
				{
					// error
					MessageBox.Show(ErrorHandler.GetErrorMessage(-161,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}

				if(dsAssignedVehicle.Tables["KT_AVL_VEHICLE"] != null)
				{
					lstAssignedDrvs.DataSource = dsAssignedVehicle.Tables["KT_AVL_VEHICLE"];
					lstAssignedDrvs.DisplayMember = "KF_VEH_REG_NO";
					lstAssignedDrvs.ValueMember = "KF_VEH_CODE";
					
					//make a copy of this ds : For updation purpose

					dsOldVehicle = dsAssignedVehicle.Copy();
					// The snapshot gets a primary key on the code column so Rows.Find can test
					// membership in cmdRemDrvClick, cmdRemAllDrvClick and cmdSave_Click.
					DataColumn[] pk = new DataColumn[1];
					pk[0] = dsOldVehicle.Tables["KT_AVL_VEHICLE"].Columns["KF_VEH_CODE"];
					dsOldVehicle.Tables["KT_AVL_VEHICLE"].PrimaryKey = pk; 
					
				}
				// A DataSet with no table at all means there is nothing to remove or save, so
				// those buttons are turned off.
				if(dsAssignedVehicle.Tables.Count.Equals(0)) 
				{
					this.cmdRemAllDrv.Enabled = false;
					this.cmdRemDrv.Enabled = false;
					this.cmdSave.Enabled = false;
				}
			}
		
			// Driver branch. It takes the same steps with FillDrvrsBySite, and the snapshot of
			// KT_AVL_DRIVER is keyed on KF_DRV_CODE.
			if(Type.Equals("1")) 
			{

				m_drvListBO = new BOMasterData();

				dsAssignedDriver = new DataSet();
					
				iRet = m_drvListBO.FillDrvrsBySite(ref dsAssignedDriver,m_strNewSiteCode);

				if(iRet !=0) 
				{
					// error
					MessageBox.Show(ErrorHandler.GetErrorMessage(-161,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}

				if(dsAssignedDriver.Tables["KT_AVL_DRIVER"] != null)
				{
					lstAssignedDrvs.DataSource = dsAssignedDriver.Tables["KT_AVL_DRIVER"];
					lstAssignedDrvs.DisplayMember = "KF_DRV_NAME";
					lstAssignedDrvs.ValueMember = "KF_DRV_CODE";
					//make a copy of this ds : For updation purpose
										
					dsOldDriver = dsAssignedDriver.Copy();
					DataColumn[] pk = new DataColumn[1];
					pk[0] = dsOldDriver.Tables["KT_AVL_DRIVER"].Columns["KF_DRV_CODE"];
					dsOldDriver.Tables["KT_AVL_DRIVER"].PrimaryKey = pk; 
				}
				if(dsAssignedDriver.Tables.Count.Equals(0)) 
				{
					this.cmdRemAllDrv.Enabled = false;
					this.cmdRemDrv.Enabled = false;
					this.cmdSave.Enabled = false;
				}
			}
		}
	
		/// <summary>
		/// Runs when the target site changes. It empties the right list, reloads it with FillList
		/// for the newly chosen site, then calls cboCurrentSiteChanged so the left list is fetched
		/// again too. Reloading both sides from the database drops every move that has not been
		/// saved.
		/// </summary>
		private void cboNewSiteChanged(object sender, System.EventArgs e) 
		{
			Cursor CurCursor;
			Exception A_pException;

			try
			{

				CurCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
			
				lstAssignedDrvs.DataSource =null;
				lstAssignedDrvs.Items.Clear();

				dsAssignedDriver = new DataSet();

	
				try
				{
					Logger.GetInstance().Log("Function called by user by changing the selected site","CboSiteSelectedValueChanged","UIShiftDriver");
					
					// The code is resolved against dsNewSite, the copy bound to this combo, not
					// against dsSite.
					m_strNewSiteCode = DBGlobals.GetSelectedSiteCode(cboNewSite,dsNewSite);
								
					if(m_strNewSiteCode!=null && m_strNewSiteCode!="") 
					{
						FillList(m_strNewSiteCode);
					}
					else
					{
						// Without a site code, the right list is cleared and Save is disabled, but
						// the left list is still reloaded below.
						lstAssignedDrvs.DataSource =null;
						lstAssignedDrvs.Items.Clear();
						this.cmdSave.Enabled = false;
					}
					// Passes on this combo's sender and args; cboCurrentSiteChanged does not read
					// them.
					cboCurrentSiteChanged(sender,e);
					
				}
				catch(Exception objexception)
				{
					A_pException = objexception;
					MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.GetInstance().Log("Error : "+objexception.Message,"CboSiteSelectedValueChanged","UIShiftDriver");	
				}
				
			}
			catch(Exception objexception)
			{
				A_pException = objexception;

				MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.CommonError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objexception.Message,"CboSiteSelectedValueChanged","UIShiftDriver");	

			}
		}

		/// <summary>
		/// Moves the selected left-hand record to the right list, in memory only. A new row is
		/// built in the assigned table from the list's text and value, stamped with the user code
		/// and the current time, and given the source row's KF_SITE_VALID_FROM. The source row is
		/// then deleted. Both lists are rebound to views sorted by their display column and the
		/// buttons are recomputed. Nothing reaches the database until Save.
		/// </summary>
		private void cmdAddDrvClick(object sender, System.EventArgs e)
		{
			try
			{

				if(Type.Equals("2"))
				{
					
					// Without a selection, an information message is shown and nothing moves.
					if (lstAvailableDrvs.SelectedIndex == -1)
					{
						MessageBox.Show(ResourceHandler.GetValue("UIShiftVehicle.AvailableSelect",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
						return; 

					}
												
						DataRow dr=null;
								
						// The assigned DataSet has no table when the target site's fetch returned
						// none. A table is then created with the five columns the move fills;
						// these are string columns because no type is given.
						if(dsAssignedVehicle.Tables.Count > 0)
						{
							dr = dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].NewRow();
						}
						else
						{
							DataTable dt = new DataTable("KT_AVL_VEHICLE");
							dsAssignedVehicle.Tables.Add(dt);
							dt.Columns.Add("KF_VEH_REG_NO");
							dt.Columns.Add("KF_VEH_CODE");
							dt.Columns.Add("KF_UPDATE_USER");
							dt.Columns.Add("KF_UPDATE_DATE");
							dt.Columns.Add("KF_SITE_VALID_FROM");
							dr = dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].NewRow();
						}

						dr["KF_VEH_REG_NO"] = this.lstAvailableDrvs.Text;
						// Through ValueMember, SelectedValue is the KF_VEH_CODE; Text is the
						// displayed registration number of the selected item.
						dr["KF_VEH_CODE"] = this.lstAvailableDrvs.SelectedValue.ToString();		
						dr["KF_UPDATE_USER"] = Globals.UserCode.ToString();
						// In a table created here the column is a string, so the date is stored as
						// text.
						dr["KF_UPDATE_DATE"] = Convert.ToDateTime(System.DateTime.Now);
					

						DataView dvv1 = new DataView(dsAvailableVehicle.Tables["KT_AVL_VEHICLE"]); 
					
						// The filter doubles single quotes so a code that contains ' stays inside
						// the quoted literal of the DataView expression. dvv1[0] expects the
						// selected code to be present in the available table, which the left list
						// is bound to.
						dvv1.RowFilter = "KF_VEH_CODE = '"+lstAvailableDrvs.SelectedValue.ToString().Trim().Replace("'","''")+"' ";

						dr["KF_SITE_VALID_FROM"] = dvv1[0]["KF_SITE_VALID_FROM"];
					
						dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows.Add(dr);
 
						// The list is bound to a sorted DataView rather than to the table, so
						// items stay ordered by registration number even though new rows are
						// appended at the end.
						DataView dv = new DataView(dsAssignedVehicle.Tables["KT_AVL_VEHICLE"]); 

						dv.Sort = "KF_VEH_REG_NO";
					
						lstAssignedDrvs.DataSource = dv;
								
						lstAssignedDrvs.DisplayMember = "KF_VEH_REG_NO";
						lstAssignedDrvs.ValueMember = "KF_VEH_CODE";
 
						// The left list must not be rebound before this loop, because the loop
						// still reads the moved item's code from lstAvailableDrvs.SelectedValue.
						// Only the first matching row is deleted.
						for (int i=0;i<dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count;i++)
						{

							if (dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].Rows[i]["KF_VEH_CODE"].ToString().Trim().Equals(lstAvailableDrvs.SelectedValue.ToString()))
							{
								dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].Rows[i].Delete();
								break;
							}
						
						}

						DataView dv1 = new DataView(dsAvailableVehicle.Tables["KT_AVL_VEHICLE"]); 

						dv1.Sort = "KF_VEH_REG_NO";
					
						lstAvailableDrvs.DataSource = dv1;
								
						lstAvailableDrvs.DisplayMember = "KF_VEH_REG_NO";
						lstAvailableDrvs.ValueMember = "KF_VEH_CODE";

						
						// Delete only marks a row. AcceptChanges removes the marked row from the
						// available table and turns the added row into an unchanged one. The row
						// counts read by SetAddRemButtonsVehicle and cmdCancel_Click then match
						// the lists, and later Delete calls on these rows mark them instead of
						// removing them at once.
						dsAvailableVehicle.AcceptChanges();
						dsAssignedVehicle.AcceptChanges();

						// SetAddRemButtonsVehicle clears both selections, so the first item of
						// each non-empty list is selected again afterwards, giving the next click
						// a target.
						SetAddRemButtonsVehicle();
						if (lstAvailableDrvs.Items.Count > 0)
						{
							this.lstAvailableDrvs.SelectedIndex = 0;
						}
						if (lstAssignedDrvs.Items.Count > 0)
						{
							this.lstAssignedDrvs.SelectedIndex = 0;
						}
				

				}

				// Driver branch. It takes the same steps with KF_DRV_NAME as the display and sort
				// column and KF_DRV_CODE as the value.
				if(Type.Equals("1")) 
				{
				
					if (lstAvailableDrvs.SelectedIndex == -1)
					{
						MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.AvailableSelect",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
						return;
					}

					DataRow dr=null;
								
					if(dsAssignedDriver.Tables.Count > 0)
					{
						dr = dsAssignedDriver.Tables["KT_AVL_DRIVER"].NewRow();
					}
					else
					{
						DataTable dt = new DataTable("KT_AVL_DRIVER");
						dsAssignedDriver.Tables.Add(dt);
						dt.Columns.Add("KF_DRV_NAME");
						dt.Columns.Add("KF_DRV_CODE");
						dt.Columns.Add("KF_UPDATE_USER");
						dt.Columns.Add("KF_UPDATE_DATE");
						dt.Columns.Add("KF_SITE_VALID_FROM");
						dr = dsAssignedDriver.Tables["KT_AVL_DRIVER"].NewRow();
					}

					dr["KF_DRV_NAME"] = this.lstAvailableDrvs.Text;
					dr["KF_DRV_CODE"] = this.lstAvailableDrvs.SelectedValue.ToString();		
					dr["KF_UPDATE_USER"] = Globals.UserCode.ToString();
					dr["KF_UPDATE_DATE"] = Convert.ToDateTime(System.DateTime.Now);
					

					// KF_SITE_VALID_FROM is copied from the driver's row in the available table,
					// found by its code.
					DataView dvv = new DataView(dsAvailableDriver.Tables["KT_AVL_DRIVER"]); 
					
					dvv.RowFilter = "KF_DRV_CODE = '"+this.lstAvailableDrvs.SelectedValue.ToString().Replace("'","''")+"' ";

					dr["KF_SITE_VALID_FROM"] = dvv[0]["KF_SITE_VALID_FROM"];
					
					dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows.Add(dr);
 
				    	
					DataView dv = new DataView(dsAssignedDriver.Tables["KT_AVL_DRIVER"]); 

						dv.Sort = "KF_DRV_NAME";
					
						lstAssignedDrvs.DataSource = dv;
								
						lstAssignedDrvs.DisplayMember = "KF_DRV_NAME";
						lstAssignedDrvs.ValueMember = "KF_DRV_CODE";
 						 

						// Runs before the left list is rebound, while SelectedValue still names
						// the driver being moved.
						for (int i=0;i<dsAvailableDriver.Tables["KT_AVL_DRIVER"].Rows.Count;i++)
						{

							if (dsAvailableDriver.Tables["KT_AVL_DRIVER"].Rows[i]["KF_DRV_CODE"].ToString().Trim().Equals(lstAvailableDrvs.SelectedValue.ToString()))
							{
								dsAvailableDriver.Tables["KT_AVL_DRIVER"].Rows[i].Delete();
								break;
							}
						
						}

						DataView dv1 = new DataView(dsAvailableDriver.Tables["KT_AVL_DRIVER"]); 

						dv1.Sort = "KF_DRV_NAME";
					
						lstAvailableDrvs.DataSource = dv1;
								
						lstAvailableDrvs.DisplayMember = "KF_DRV_NAME";
						lstAvailableDrvs.ValueMember = "KF_DRV_CODE";

						
						// Commits the delete and the add, so the table counts match both lists.
						dsAvailableDriver.AcceptChanges();
						dsAssignedDriver.AcceptChanges();

					SetAddRemButtonsDriver();
					if (lstAvailableDrvs.Items.Count > 0)
					{
						this.lstAvailableDrvs.SelectedIndex = 0;
					}
					if (lstAssignedDrvs.Items.Count > 0)
					{
						this.lstAssignedDrvs.SelectedIndex = 0;
					}

				}
				
			}
			catch(Exception objexception)
			{
				MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objexception.Message,"cmdAddDrvClick","UIShiftDriver");	
			}
			
		}
		
		/// <summary>
		/// Moves the selected right-hand record back to the left list, mirroring cmdAddDrvClick,
		/// but only for records moved during this session. A code found in the FillList snapshot
		/// was already at the target site, and that move is refused with the NotPossible message.
		/// </summary>
		private void cmdRemDrvClick(object sender, System.EventArgs e)
		{

			try
			{

				if(Type.Equals("2"))
				{

					if (this.lstAssignedDrvs.SelectedIndex == -1)
					{
						MessageBox.Show(ResourceHandler.GetValue("UIShiftVehicle.AssignedSelectVehicle",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
						return; 

					}
				
					DataRow dr = null;
				
					if(dsOldVehicle.Tables["KT_AVL_VEHICLE"]!=null) 
					{
											
						// Rows.Find works because FillList set a primary key on the snapshot. For
						// example, a code loaded from the target site is found here, and the
						// removal stops before anything changes.
						dr = dsOldVehicle.Tables["KT_AVL_VEHICLE"].Rows.Find(this.lstAssignedDrvs.SelectedValue.ToString().Trim());

						if(dr!=null) 
						{
							MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.NotPossible",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
							return;
						}
					}

					// dr is reused for the new row in the available table.
					dr=null;
				
					// The available DataSet has no table if the current site's fetch returned
					// none. The table is then built with string columns.
					if(dsAvailableVehicle.Tables.Count > 0)
					{
						dr = dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].NewRow();
					}
					else
					{
						DataTable dt = new DataTable("KT_AVL_VEHICLE");
						dsAvailableVehicle.Tables.Add(dt);
						dt.Columns.Add("KF_VEH_REG_NO");
						dt.Columns.Add("KF_VEH_CODE");
						dt.Columns.Add("KF_UPDATE_USER");
						dt.Columns.Add("KF_UPDATE_DATE");
						dt.Columns.Add("KF_SITE_VALID_FROM");
						dr = dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].NewRow();
					}
					
					
					dr["KF_VEH_REG_NO"] = this.lstAssignedDrvs.Text;
					dr["KF_VEH_CODE"] = this.lstAssignedDrvs.SelectedValue.ToString();
					dr["KF_UPDATE_USER"] = Globals.UserCode.ToString();
					dr["KF_UPDATE_DATE"] = Convert.ToDateTime(System.DateTime.Now);



					DataView dvv = new DataView(dsAssignedVehicle.Tables["KT_AVL_VEHICLE"]); 
					
					dvv.RowFilter = "KF_VEH_CODE = '"+this.lstAssignedDrvs.SelectedValue.ToString().Replace("'","''")+"' ";

					// KF_SITE_VALID_FROM travels with the record, so the value taken from the left
					// list in cmdAddDrvClick comes back unchanged.
					dr["KF_SITE_VALID_FROM"] = dvv[0]["KF_SITE_VALID_FROM"];
										
					dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].Rows.Add(dr);

					DataView dv = new DataView(dsAvailableVehicle.Tables["KT_AVL_VEHICLE"]); 

						dv.Sort = "KF_VEH_REG_NO";
					
						lstAvailableDrvs.DataSource = dv;
								
						lstAvailableDrvs.DisplayMember = "KF_VEH_REG_NO";
						lstAvailableDrvs.ValueMember = "KF_VEH_CODE";

					
						// Deletes the first assigned row with the selected code. This runs before
						// lstAssignedDrvs is rebound, because rebinding changes what SelectedValue
						// returns.
						for (int i=0;i<dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count;i++)
						{
							if (dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows[i]["KF_VEH_CODE"].ToString().Trim() == this.lstAssignedDrvs.SelectedValue.ToString())
							{
								dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows[i].Delete();
								break;
						
							} 
				
						}

						DataView dv1 = new DataView(dsAssignedVehicle.Tables["KT_AVL_VEHICLE"]); 

						dv1.Sort = "KF_VEH_REG_NO";
					
						lstAssignedDrvs.DataSource = dv1;
								
						lstAssignedDrvs.DisplayMember = "KF_VEH_REG_NO";
						lstAssignedDrvs.ValueMember = "KF_VEH_CODE";
						
						dsAvailableVehicle.AcceptChanges();
						dsAssignedVehicle.AcceptChanges();
					
						SetAddRemButtonsVehicle();
						if (lstAvailableDrvs.Items.Count > 0)
						{
							this.lstAvailableDrvs.SelectedIndex = 0;
						}
						if (lstAssignedDrvs.Items.Count > 0)
						{
							this.lstAssignedDrvs.SelectedIndex = 0;
						}

					
				}
				
				// Driver branch. It performs the same snapshot check and the same steps, keyed on
				// KF_DRV_CODE.
				if(Type.Equals("1"))
				{
					if (this.lstAssignedDrvs.SelectedIndex == -1)
					{
						MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.AssignedSelect",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
						return; 

					}
				
					DataRow dr = null;
				
					if(dsOldDriver.Tables["KT_AVL_DRIVER"]!=null) 
					{
											
						// A hit means the driver was at the target site before the dialog opened.
						dr = dsOldDriver.Tables["KT_AVL_DRIVER"].Rows.Find(this.lstAssignedDrvs.SelectedValue.ToString().Trim());

						if(dr!=null) 
						{
							MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.NotPossible",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
							return;
						}
					}

					dr=null;
				
					if(dsAvailableDriver.Tables.Count > 0)
					{
						dr = dsAvailableDriver.Tables["KT_AVL_DRIVER"].NewRow();
					}
					else
					{
						DataTable dt = new DataTable("KT_AVL_DRIVER");
						dsAvailableDriver.Tables.Add(dt);
						dt.Columns.Add("KF_DRV_NAME");
						dt.Columns.Add("KF_DRV_CODE");
						dt.Columns.Add("KF_UPDATE_USER");
						dt.Columns.Add("KF_UPDATE_DATE");
						dt.Columns.Add("KF_SITE_VALID_FROM");
						dr = dsAvailableDriver.Tables["KT_AVL_DRIVER"].NewRow();
					}
					
					
					dr["KF_DRV_NAME"] = this.lstAssignedDrvs.Text;
					dr["KF_DRV_CODE"] = this.lstAssignedDrvs.SelectedValue.ToString();
					dr["KF_UPDATE_USER"] = Globals.UserCode.ToString();
					dr["KF_UPDATE_DATE"] = Convert.ToDateTime(System.DateTime.Now);



					DataView dvv = new DataView(dsAssignedDriver.Tables["KT_AVL_DRIVER"]); 
					
					dvv.RowFilter = "KF_DRV_CODE = '"+this.lstAssignedDrvs.SelectedValue.ToString().Replace("'","''")+"' ";

					dr["KF_SITE_VALID_FROM"] = dvv[0]["KF_SITE_VALID_FROM"];
										
					dsAvailableDriver.Tables["KT_AVL_DRIVER"].Rows.Add(dr);
 


					DataView dv = new DataView(dsAvailableDriver.Tables["KT_AVL_DRIVER"]); 

						dv.Sort = "KF_DRV_NAME";
					
						lstAvailableDrvs.DataSource = dv;
								
						lstAvailableDrvs.DisplayMember = "KF_DRV_NAME";
						lstAvailableDrvs.ValueMember = "KF_DRV_CODE";

					
						for (int i=0;i<dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows.Count;i++)
						{
							if (dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows[i]["KF_DRV_CODE"].ToString().Trim() == this.lstAssignedDrvs.SelectedValue.ToString())
							{
								dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows[i].Delete();
								break;
						
							} 
				
						}

						DataView dv1 = new DataView(dsAssignedDriver.Tables["KT_AVL_DRIVER"]); 

						dv1.Sort = "KF_DRV_NAME";
					
						lstAssignedDrvs.DataSource = dv1;
								
						lstAssignedDrvs.DisplayMember = "KF_DRV_NAME";
						lstAssignedDrvs.ValueMember = "KF_DRV_CODE";

						
						dsAvailableDriver.AcceptChanges();
						dsAssignedDriver.AcceptChanges();
					
						SetAddRemButtonsDriver();
						if (lstAvailableDrvs.Items.Count > 0)
						{
							this.lstAvailableDrvs.SelectedIndex = 0;
						}
						if (lstAssignedDrvs.Items.Count > 0)
						{
							this.lstAssignedDrvs.SelectedIndex = 0;
						}

					
				}

			}
			catch(Exception objexception)
			{
				MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objexception.Message,"cmdRemDrvClick","UIShiftDriver");	
			}
		}
			
		/// <summary>
		/// Moves every left-hand record to the right. Each source row's display value, code and
		/// KF_SITE_VALID_FROM are copied into a new assigned row with the current user and time,
		/// and the source table is then emptied. This direction needs no snapshot check.
		/// </summary>
		private void cmdAddAllDrvClick(object sender, System.EventArgs e)
		{
			try
			{

				if(Type.Equals("2"))
				{
			
					DataRow dr=null;

					// dt is added to the DataSet only when the assigned DataSet has no table yet;
					// otherwise it is never used.
					DataTable dt = new DataTable("KT_AVL_VEHICLE");
								
					if(dsAssignedVehicle.Tables.Count > 0)
					{
						dr = dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].NewRow();
					}
					else
					{						
						dsAssignedVehicle.Tables.Add(dt);
						dt.Columns.Add("KF_VEH_REG_NO");
						dt.Columns.Add("KF_VEH_CODE");
						dt.Columns.Add("KF_UPDATE_USER");
						dt.Columns.Add("KF_UPDATE_DATE");
						dt.Columns.Add("KF_SITE_VALID_FROM");
						dr = dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].NewRow();
					}


					// Each pass fills one row, adds it, and then prepares a fresh NewRow for the
					// next pass. The last NewRow is never added and stays detached, outside Rows.
					// With 3 available rows, 3 rows are added and one detached row is left over.
					for(int i=0;i<dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count;i++) 
					{

						dr["KF_VEH_REG_NO"] = dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].Rows[i]["KF_VEH_REG_NO"];
						dr["KF_VEH_CODE"] = dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].Rows[i]["KF_VEH_CODE"];		
						dr["KF_UPDATE_USER"] = Globals.UserCode.ToString();
						dr["KF_UPDATE_DATE"] = Convert.ToDateTime(System.DateTime.Now);

						dr["KF_SITE_VALID_FROM"] = dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].Rows[i]["KF_SITE_VALID_FROM"];
					
						dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows.Add(dr);

						dr = dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].NewRow();
					}

					dsAssignedVehicle.AcceptChanges();

					DataView dv = new DataView(dsAssignedVehicle.Tables["KT_AVL_VEHICLE"]); 

						dv.Sort = "KF_VEH_REG_NO";
					
						lstAssignedDrvs.DataSource = dv;
								
						lstAssignedDrvs.DisplayMember = "KF_VEH_REG_NO";
						lstAssignedDrvs.ValueMember = "KF_VEH_CODE";
 
					
					// Rows.Clear removes the rows at once instead of marking them, so the left
					// table is already empty when its view is built.
					dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].Rows.Clear();
					dsAvailableVehicle.AcceptChanges();

					DataView dv1 = new DataView(dsAvailableVehicle.Tables["KT_AVL_VEHICLE"]); 

						dv1.Sort = "KF_VEH_REG_NO";
					
						lstAvailableDrvs.DataSource = dv1;
								
						lstAvailableDrvs.DisplayMember = "KF_VEH_REG_NO";
						lstAvailableDrvs.ValueMember = "KF_VEH_CODE";

					// The left table is now empty, so this turns both add buttons off.
					SetAddRemButtonsVehicle();
						if (lstAvailableDrvs.Items.Count > 0)
						{
							this.lstAvailableDrvs.SelectedIndex = 0;
						}
						if (lstAssignedDrvs.Items.Count > 0)
						{
							this.lstAssignedDrvs.SelectedIndex = 0;
						}


				}
				

				// Driver branch. It takes the same steps on KT_AVL_DRIVER, with KF_DRV_NAME as the
				// sort column.
				if(Type.Equals("1"))
				{
			
					DataRow dr=null;

					DataTable dt = new DataTable("KT_AVL_DRIVER");
								
					if(dsAssignedDriver.Tables.Count > 0)
					{
						dr = dsAssignedDriver.Tables["KT_AVL_DRIVER"].NewRow();
					}
					else
					{						
						dsAssignedDriver.Tables.Add(dt);
						dt.Columns.Add("KF_DRV_NAME");
						dt.Columns.Add("KF_DRV_CODE");
						dt.Columns.Add("KF_UPDATE_USER");
						dt.Columns.Add("KF_UPDATE_DATE");
						dt.Columns.Add("KF_SITE_VALID_FROM");
						dr = dsAssignedDriver.Tables["KT_AVL_DRIVER"].NewRow();
					}


					for(int i=0;i<dsAvailableDriver.Tables["KT_AVL_DRIVER"].Rows.Count;i++) 
					{

						dr["KF_DRV_NAME"] = dsAvailableDriver.Tables["KT_AVL_DRIVER"].Rows[i]["KF_DRV_NAME"];
						dr["KF_DRV_CODE"] = dsAvailableDriver.Tables["KT_AVL_DRIVER"].Rows[i]["KF_DRV_CODE"];		
						dr["KF_UPDATE_USER"] = Globals.UserCode.ToString();
						dr["KF_UPDATE_DATE"] = Convert.ToDateTime(System.DateTime.Now);

						dr["KF_SITE_VALID_FROM"] = dsAvailableDriver.Tables["KT_AVL_DRIVER"].Rows[i]["KF_SITE_VALID_FROM"];
					
						dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows.Add(dr);

						dr = dsAssignedDriver.Tables["KT_AVL_DRIVER"].NewRow();
					}

					dsAssignedDriver.AcceptChanges();

					DataView dv = new DataView(dsAssignedDriver.Tables["KT_AVL_DRIVER"]); 

						dv.Sort = "KF_DRV_NAME";
					
						lstAssignedDrvs.DataSource = dv;
								
						lstAssignedDrvs.DisplayMember = "KF_DRV_NAME";
						lstAssignedDrvs.ValueMember = "KF_DRV_CODE";
 
					
					dsAvailableDriver.Tables["KT_AVL_DRIVER"].Rows.Clear();
					dsAvailableDriver.AcceptChanges();

					DataView dv1 = new DataView(dsAvailableDriver.Tables["KT_AVL_DRIVER"]); 

						dv1.Sort = "KF_DRV_NAME";
					
						lstAvailableDrvs.DataSource = dv1;
								
						lstAvailableDrvs.DisplayMember = "KF_DRV_NAME";
						lstAvailableDrvs.ValueMember = "KF_DRV_CODE";

					SetAddRemButtonsDriver();
					if (lstAvailableDrvs.Items.Count > 0)
					{
						this.lstAvailableDrvs.SelectedIndex = 0;
					}
					if (lstAssignedDrvs.Items.Count > 0)
					{
						this.lstAssignedDrvs.SelectedIndex = 0;
					}


				}
			}
			catch(Exception objexception)
			{
				MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objexception.Message,"cmdAddAllDrvClick","UIShiftDriver");	
			}
			
		}
		
		/// <summary>
		/// Moves back every right-hand record that is not in the FillList snapshot and leaves the
		/// target site's own records in place. Each moved record gets a new row in the available
		/// table, and its assigned row is deleted.
		/// </summary>
		private void cmdRemAllDrvClick(object sender, System.EventArgs e)
		{
			
			try
			{

				if(Type.Equals("2"))
				{

					DataRow dr=null;

					DataTable dt = new DataTable("KT_AVL_VEHICLE");
								
					if(dsAvailableVehicle.Tables.Count > 0)
					{
						dr = dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].NewRow();
					}
					else
					{						
						dsAvailableVehicle.Tables.Add(dt);
						dt.Columns.Add("KF_VEH_REG_NO");
						dt.Columns.Add("KF_VEH_CODE");
						dt.Columns.Add("KF_UPDATE_USER");
						dt.Columns.Add("KF_UPDATE_DATE");
						dt.Columns.Add("KF_SITE_VALID_FROM");
						dr = dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].NewRow();
					}


					// The loop indexes the assigned table while deleting from it. Those rows were
					// accepted after the earlier moves, so Delete only marks row i, and the count
					// and indexes stay fixed until AcceptChanges. For example, with A and B from
					// the snapshot and C and D moved, C and D are copied left and marked while A
					// and B are untouched.
					for(int i=0;i<dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count;i++) 
					{
						DataRow dr1=null;
				
						// With no snapshot table, nothing is moved.
						if(dsOldVehicle.Tables["KT_AVL_VEHICLE"]!=null)  
						{
											
							dr1 = dsOldVehicle.Tables["KT_AVL_VEHICLE"].Rows.Find(this.dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows[i]["KF_VEH_CODE"].ToString().Trim()); 

							if(dr1 == null)
							{
								
								dr["KF_VEH_REG_NO"] = dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows[i]["KF_VEH_REG_NO"];
								dr["KF_VEH_CODE"] = dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows[i]["KF_VEH_CODE"];		
								dr["KF_UPDATE_USER"] = Globals.UserCode.ToString();
								dr["KF_UPDATE_DATE"] = Convert.ToDateTime(System.DateTime.Now);

								dr["KF_SITE_VALID_FROM"] = dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows[i]["KF_SITE_VALID_FROM"];
					
								dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].Rows.Add(dr);

								dr = dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].NewRow();
								dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows[i].Delete();
							
							}
						}
					}

					dsAvailableVehicle.AcceptChanges();
					DataView dv1 = new DataView(dsAvailableVehicle.Tables["KT_AVL_VEHICLE"]); 

						dv1.Sort = "KF_VEH_REG_NO";
					
						lstAvailableDrvs.DataSource = dv1;
								
						lstAvailableDrvs.DisplayMember = "KF_VEH_REG_NO";
						lstAvailableDrvs.ValueMember = "KF_VEH_CODE";

					// Only now are the rows marked in the loop removed from the assigned table,
					// before it is rebound.
					dsAssignedVehicle.AcceptChanges();

					DataView dv = new DataView(dsAssignedVehicle.Tables["KT_AVL_VEHICLE"]); 

						dv.Sort = "KF_VEH_REG_NO";
					
						lstAssignedDrvs.DataSource = dv;
								
						lstAssignedDrvs.DisplayMember = "KF_VEH_REG_NO";
						lstAssignedDrvs.ValueMember = "KF_VEH_CODE";
 
					SetAddRemButtonsVehicle();
					if (lstAvailableDrvs.Items.Count > 0)
					{
						this.lstAvailableDrvs.SelectedIndex = 0;
					}
					if (lstAssignedDrvs.Items.Count > 0)
					{
						this.lstAssignedDrvs.SelectedIndex = 0;
					}

				}
				// Driver branch. It takes the same steps on KT_AVL_DRIVER, testing each
				// KF_DRV_CODE against the driver snapshot.
				if(Type.Equals("1"))
				{

					DataRow dr=null;

					DataTable dt = new DataTable("KT_AVL_DRIVER");
								
					if(dsAvailableDriver.Tables.Count > 0)
					{
						dr = dsAvailableDriver.Tables["KT_AVL_DRIVER"].NewRow();
					}
					else
					{						
						dsAvailableDriver.Tables.Add(dt);
						dt.Columns.Add("KF_DRV_NAME");
						dt.Columns.Add("KF_DRV_CODE");
						dt.Columns.Add("KF_UPDATE_USER");
						dt.Columns.Add("KF_UPDATE_DATE");
						dt.Columns.Add("KF_SITE_VALID_FROM");
						dr = dsAvailableDriver.Tables["KT_AVL_DRIVER"].NewRow();
					}


					for(int i=0;i<dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows.Count;i++) 
					{
						DataRow dr1=null;
				
						if(dsOldDriver.Tables["KT_AVL_DRIVER"]!=null)  
						{
											
							dr1 = dsOldDriver.Tables["KT_AVL_DRIVER"].Rows.Find(this.dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows[i]["KF_DRV_CODE"].ToString().Trim()); 

							if(dr1 == null)
							{
								
								dr["KF_DRV_NAME"] = dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows[i]["KF_DRV_NAME"];
								dr["KF_DRV_CODE"] = dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows[i]["KF_DRV_CODE"];		
								dr["KF_UPDATE_USER"] = Globals.UserCode.ToString();
								dr["KF_UPDATE_DATE"] = Convert.ToDateTime(System.DateTime.Now);

								dr["KF_SITE_VALID_FROM"] = dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows[i]["KF_SITE_VALID_FROM"];
					
								dsAvailableDriver.Tables["KT_AVL_DRIVER"].Rows.Add(dr);

								dr = dsAvailableDriver.Tables["KT_AVL_DRIVER"].NewRow();
								dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows[i].Delete();
							
							}
						}
					}

					dsAvailableDriver.AcceptChanges();
					DataView dv1 = new DataView(dsAvailableDriver.Tables["KT_AVL_DRIVER"]); 

						dv1.Sort = "KF_DRV_NAME";
					
						lstAvailableDrvs.DataSource = dv1;
								
						lstAvailableDrvs.DisplayMember = "KF_DRV_NAME";
						lstAvailableDrvs.ValueMember = "KF_DRV_CODE";

					dsAssignedDriver.AcceptChanges();

					DataView dv = new DataView(dsAssignedDriver.Tables["KT_AVL_DRIVER"]); 

						dv.Sort = "KF_DRV_NAME";
					
						lstAssignedDrvs.DataSource = dv;
								
						lstAssignedDrvs.DisplayMember = "KF_DRV_NAME";
						lstAssignedDrvs.ValueMember = "KF_DRV_CODE";
 
					SetAddRemButtonsDriver();
					if (lstAvailableDrvs.Items.Count > 0)
					{
						this.lstAvailableDrvs.SelectedIndex = 0;
					}
					if (lstAssignedDrvs.Items.Count > 0)
					{
						this.lstAssignedDrvs.SelectedIndex = 0;
					}

				}

			}
			catch(Exception objexception)
			{
				MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : "+objexception.Message,"cmdRemAllDrvClick","UIShiftDriver");	
			}
		}
		
		/// <summary>
		/// Sets the two remove buttons, Save and the two add buttons after each move, then clears
		/// both list selections.
		/// </summary>
		private void SetAddRemButtonsDriver()
		{ 
			// Enable rules compare row counts only: the assigned table still holds exactly the
			// rows loaded in FillList, so equal counts mean nothing has been added yet. With 4
			// loaded and 2 added, 6 differs from 4, so Remove and Save are enabled. A missing
			// snapshot table counts as no loaded rows.
			int iOldCount = (dsOldDriver.Tables["KT_AVL_DRIVER"] == null) ? 0 : dsOldDriver.Tables["KT_AVL_DRIVER"].Rows.Count;
			if ( iOldCount.Equals(dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows.Count))
			{
				this.cmdRemAllDrv.Enabled = false;
				this.cmdRemDrv.Enabled = false;
					this.cmdSave.Enabled = false;
			}
			else
			{
				this.cmdRemAllDrv.Enabled = true;
				this.cmdRemDrv.Enabled = true;
					this.cmdSave.Enabled = true;

			}
			// The add buttons depend only on the left table: they are off when it is empty, for
			// example right after Add All.
			if (dsAvailableDriver.Tables["KT_AVL_DRIVER"].Rows.Count.Equals(0))
			{
				this.cmdAddAllDrv.Enabled = false;
				this.cmdAddDrv.Enabled = false;
			}
			else
			{
				this.cmdAddAllDrv.Enabled = true;
				this.cmdAddDrv.Enabled = true;

			}

			// Because selections are cleared here, the move handlers set the first item again
			// after calling this method.
			lstAvailableDrvs.SelectedIndex = -1;
			lstAssignedDrvs.SelectedIndex = -1;

		}
	
		/// <summary>
		/// Vehicle counterpart, applying the same rules to KT_AVL_VEHICLE.
		/// </summary>
		private void SetAddRemButtonsVehicle()
		{ 
			// Same count rule as for drivers: Remove and Save stay off while the assigned vehicle
			// table has exactly as many rows as the snapshot taken in FillList, for example 3
			// loaded and 3 still shown. A missing snapshot table counts as no loaded rows.
			int iOldCount = (dsOldVehicle.Tables["KT_AVL_VEHICLE"] == null) ? 0 : dsOldVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count;
			if ( iOldCount.Equals(dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count))
			{
				this.cmdRemAllDrv.Enabled = false;
				this.cmdRemDrv.Enabled = false;
				this.cmdSave.Enabled = false;
			}
			else
			{
				this.cmdRemAllDrv.Enabled = true;
				this.cmdRemDrv.Enabled = true;
				this.cmdSave.Enabled = true;

			}
			if (dsAvailableVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count.Equals(0))
			{
				this.cmdAddAllDrv.Enabled = false;
				this.cmdAddDrv.Enabled = false;
			}
			else
			{
				this.cmdAddAllDrv.Enabled = true;
				this.cmdAddDrv.Enabled = true;

			}

			lstAvailableDrvs.SelectedIndex = -1;
			lstAssignedDrvs.SelectedIndex = -1;

		}

		/// <summary>
		/// Writes the moves. It builds a value object carrying the target site and removes from the
		/// assigned table every record that was already at the target site. It then passes the
		/// remaining rows, with the current site code, to UpdateVehicleSite or UpdateDriverSite. A
		/// return of 0 means success: the calling form is refreshed and the dialog closes. Any
		/// exception is logged and shown as the validate message, and the dialog stays open.
		/// </summary>
		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			try 
			{

				Logger.GetInstance().Log("Saving the data","cmdSave_Click","UIShiftDriver.cs");


				if(Type.Equals("2"))
				{

					m_VehVO = new VOVehicle();

					// Throws when cboNewSite has no selection; the catch below handles it.
					m_VehVO.AssignedSite = cboNewSite.SelectedValue.ToString().Trim();
						
					DataColumn[] pk = new DataColumn[1];
				
					pk[0] = dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Columns["KF_VEH_CODE"];

						
					// A primary key on the code column lets Rows.Find test each snapshot code
					// against the assigned table.
					dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].PrimaryKey = pk; 

					int iRet = -1;

					if(dsOldVehicle.Tables["KT_AVL_VEHICLE"]!=null &&  dsOldVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count >0  ) 
					{
						// The snapshot rows lie at the start of the assigned table in load order:
						// FillList copied them from it, remove refuses them, and moves append
						// rows. So index i in the snapshot addresses the same row in the assigned
						// table, and Delete only marks it, keeping indexes valid. For example,
						// with snapshot A, B, C and assigned A, B, C, D, E, rows 0 to 2 are marked
						// and D and E remain.
						for (int i=0;i<dsOldVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count;i++)
						{
							DataRow dr=null;	
							if(dsAssignedVehicle.Tables["KT_AVL_VEHICLE"]!=null) 
							{
							
								dr = dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows.Find(dsOldVehicle.Tables["KT_AVL_VEHICLE"].Rows[i]["KF_VEH_CODE"].ToString().Trim());

								if(dr != null)
								{
									dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows[i].Delete();
								
								}
																
							}

						

						}

						// AcceptChanges drops the marked rows, so only the newly moved records are
						// passed to the business layer.
						if(dsAssignedVehicle.HasChanges())
						{
							dsAssignedVehicle.AcceptChanges();
						}

					}

					// If no moved record remains, the update is skipped and iRet stays -1, which
					// is reported as a failure.
					if(dsAssignedVehicle.Tables["KT_AVL_VEHICLE"]!=null &&  dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count >0 ) 
					{
					
						// m_vehListBO is the instance created by the last FillList or
						// cboCurrentSiteChanged, and m_strSiteCode is the site the vehicles leave.
						iRet = m_vehListBO.UpdateVehicleSite(ref m_VehVO,ref dsAssignedVehicle,m_strSiteCode);
					
					}

					if (iRet == 0)
					{
						MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.ShiftSuccessfulVeh",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					
						// The calling form is asked to show its list again with the DataSet and
						// row index it passed in. Only the reference set in the constructor is
						// called.
						if (UIType.GetType().ToString().Trim().Equals("Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UISiteDetails")) m_ObjUISiteDetails.Show(ref dsDriverList,rowIndex);
						if (UIType.GetType().ToString().Trim().Equals("Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UISiteDetailsInfringement")) m_objUISiteDetailsInfringement.Show(ref dsDriverList,rowIndex);
						
						// Even after a successful save, the dialog closes with
						// DialogResult.Cancel.
						DialogResult = DialogResult.Cancel;
						Close();
						
					}
					else
					{
						// Any non-zero result, including the -1 for nothing to send, shows the
						// failure message and leaves the dialog open.
						MessageBox.Show(ResourceHandler.GetValue("UIShiftDriverVeh.ShiftFailureVeh",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
				
				}

				// Driver branch. It builds a VODriver for the target site and keys KT_AVL_DRIVER
				// on KF_DRV_CODE.
				if(Type.Equals("1"))
				{

					m_DrvVO = new VODriver();

					m_DrvVO.AssignedSite = cboNewSite.SelectedValue.ToString().Trim();
						
					DataColumn[] pk = new DataColumn[1];
				
					pk[0] = dsAssignedDriver.Tables["KT_AVL_DRIVER"].Columns["KF_DRV_CODE"];

						
					dsAssignedDriver.Tables["KT_AVL_DRIVER"].PrimaryKey = pk; 
				
					int iRet = -1;

					if(dsOldDriver.Tables["KT_AVL_DRIVER"]!=null &&  dsOldDriver.Tables["KT_AVL_DRIVER"].Rows.Count >0  ) 
					{
						// Removes the snapshot rows by index in the same way as the vehicle
						// branch, so only the drivers moved in this session are left.
						for (int i=0;i<dsOldDriver.Tables["KT_AVL_DRIVER"].Rows.Count;i++)
						{
							DataRow dr=null;	
							if(dsAssignedDriver.Tables["KT_AVL_DRIVER"]!=null) 
							{
							
								dr = dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows.Find(dsOldDriver.Tables["KT_AVL_DRIVER"].Rows[i]["KF_DRV_CODE"].ToString().Trim());

								if(dr != null)
								{
									dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows[i].Delete();
								
								}
																
							}

						

						} // end of for (int i=0;i<dsOldDriver.Tables["KT_AVL_DRIVER"].Rows.Count;i++)
					
						if(dsAssignedDriver.HasChanges())
						{
							dsAssignedDriver.AcceptChanges();
						}
					}

					if(dsAssignedDriver.Tables["KT_AVL_DRIVER"]!=null &&  dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows.Count >0 ) 
					{
					
						// The drivers are sent through the driver business object with the code of
						// the site they leave.
						iRet = m_drvListBO.UpdateDriverSite(ref m_DrvVO,ref dsAssignedDriver,m_strSiteCode);
					
					}

					if (iRet == 0)
					{
						MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.ShiftSuccessful",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
						
						// if called from UISiteDetails

						if (UIType.GetType().ToString().Trim().Equals("Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UISiteDetails")) m_ObjUISiteDetails.Show(ref dsDriverList,rowIndex);
						if (UIType.GetType().ToString().Trim().Equals("Siemens.QUARIREX.Fleet.KISCAN.Basic.UI.UISiteDetailsInfringement")) m_objUISiteDetailsInfringement.Show(ref dsDriverList,rowIndex);
						
						DialogResult = DialogResult.Cancel;
						Close();
						
						
						
					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.ShiftFailure",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}

					
				}
				
			}
			catch(Exception A_pException)
			{
				// The exception is logged first and the validate message shown; returning leaves
				// the dialog open.
				Logger.GetInstance().Log("Error :"+A_pException.Message,"cmdSave_Click","UIShiftDriver.cs");	
				MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.validate",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
				
		}
		
		/// <summary>
		/// Closes the dialog, but first offers to save when the right table's row count differs
		/// from the snapshot's, which is the same test that enables Save. Yes runs cmdSave_Click,
		/// which closes the dialog only if the save succeeds; No closes without writing anything.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			try
			{

				Logger.GetInstance().Log("Canceling the Shifting","cmdCancel_Click","UIShiftDriver.cs");
				
				
				if(Type.Equals("1")) 
				{
					// A missing table counts as zero rows on either side. For example, a snapshot
					// of 0 rows and 2 moved rows differ, so the prompt appears.
					int iOldCount = (dsOldDriver.Tables["KT_AVL_DRIVER"] == null) ? 0 : dsOldDriver.Tables["KT_AVL_DRIVER"].Rows.Count;
					int iNewCount = (dsAssignedDriver.Tables["KT_AVL_DRIVER"] == null) ? 0 : dsAssignedDriver.Tables["KT_AVL_DRIVER"].Rows.Count;
					if (!iOldCount.Equals(iNewCount))
					{
						if(MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave",Globals.GetInstance().Culture), 
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
						{
							cmdSave_Click(sender,e);
						}
						else
						{ 
							Close(); 
						}

					}
					else
					{ 
						Close();
					}
				}
				
				// Vehicle branch, applying the same count test to KT_AVL_VEHICLE.
				if(Type.Equals("2")) 
				{

					int iOldCount = (dsOldVehicle.Tables["KT_AVL_VEHICLE"] == null) ? 0 : dsOldVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count;
					int iNewCount = (dsAssignedVehicle.Tables["KT_AVL_VEHICLE"] == null) ? 0 : dsAssignedVehicle.Tables["KT_AVL_VEHICLE"].Rows.Count;
					if (!iOldCount.Equals(iNewCount))
					{
						if(MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave",Globals.GetInstance().Culture), 
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
						{
							cmdSave_Click(sender,e);
						}
						else
						{ 
							Close(); 
						}

					}
					else
					{ 
						Close();
					}
				}

			}
			catch(Exception A_pException)
			{

				// Errors are logged and shown, and the dialog stays open.
				Logger.GetInstance().Log("Error :"+A_pException.Message,"cmdCancel_Click","UIShiftDriver.cs");
				MessageBox.Show(ResourceHandler.GetValue("UIShiftDriver.validate",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				 
			}
			
		}
	}
}
