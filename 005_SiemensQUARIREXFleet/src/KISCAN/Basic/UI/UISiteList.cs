/*
 * Builds a site list screen inside panels that belong to the main window. The constructor clears
 * those panels, fills them with a data grid and five command buttons, loads the sites through
 * BOMasterData into the KT_SITES table of a DataSet, and styles the grid columns through
 * HideColumn. The button and grid handlers read the site code from the hidden column of the
 * current grid row and store it in the shared application globals. They then either delete the
 * site after dependency checks, reload the list, or construct a site details screen that takes
 * over the same panels. The details screen is the infringement variant when either infringement
 * flag is set. A static field keeps the last clicked site code, so a list built later selects that
 * site's row again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// The controls built here are added to the panels passed into the constructor, not to the
	/// form's own Controls collection, so the form mainly acts as their owner and event target.
	/// </summary>
	public class UISiteList : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// cmdSave is created disabled, ShowButtons keeps it disabled, and no Click handler is
		/// attached to it here.
		/// </summary>
		internal System.Windows.Forms.Button cmdSave;
		internal System.Windows.Forms.Button cmdClear;
		internal System.Windows.Forms.Button cmdModify;
		internal System.Windows.Forms.Button cmdDelete;
		internal System.Windows.Forms.Button cmdAdd;
		
		/// <summary>
		/// Bound to the KT_SITES table of dsSiteList, first by BindDataGrid and again by
		/// CmdClearClick.
		/// </summary>
		private UIDataGrid dbgrdSiteList;
		/// <summary>
		/// Filled by GetSitePanelList and passed by ref to DeleteSite and to the details screens'
		/// Show, so those calls work on the same data set the grid displays.
		/// </summary>
		private DataSet dsSiteList=null;
		/// <summary>
		/// Scratch column lookup shared by the delete and double-click handlers; the ordinal is
		/// cast back to int before use as a column index.
		/// </summary>
		private DataColumn dCol;
		private long dColIndex;
		private bool m_bShowTooltip=true;
		/// <summary>
		/// Supplies the per-window Globals (CurrentOperation, SiteCode, IconLocation) and the
		/// BindingContext used to reach the grid's CurrencyManager.
		/// </summary>
		private MainWindow appWindow;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// These three panels are owned by the caller; the constructor empties and refills them,
		/// and every details screen opened from here receives the same references.
		/// </summary>
		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.Panel pnlContentNavBar;
		private System.Windows.Forms.Panel pnlCountryIdentifier;
		

		/// <summary>
		/// Added to the grid once in HideColumn, with its MappingName taken from the grid's
		/// DataMember; its column styles are then addressed by FieldPositionForDgrid position.
		/// </summary>
		private DataGridTableStyle tsSiteList = new DataGridTableStyle();
		/// <summary>
		/// Column positions in the KT_SITES table of GetSitePanelList: the six shown columns first,
		/// kf_site_code at 6, then the hidden columns and the infringement columns.
		/// </summary>
		private enum FieldPositionForDgrid
		{
			ID, Name, SiteCreDate, Fax, Email, SiteCode, kfSite, Remarks, Address1, Address2, Address3, City, KreisBerirk, Postal_Code, ContPerson,
			/// <summary>
			/// The infringement columns run from Inf_Street = 15 to Inf_Remarks = 24, and
			/// HideColumn addresses them only when an infringement flag is set.
			/// </summary>
			Inf_Street, Inf_City, Inf_PostalCode, Inf_Telephone, Inf_Fax, Inf_Email, Inf_Name, Inf_P_O_Box, Inf_SVN, Inf_Remarks
		}
		/// <summary>
		/// Static, so the value outlives the form and is shared by every UISiteList instance; 0
		/// means no site has been clicked yet, and DbgrdSiteListClicked is the only place that sets
		/// it.
		/// </summary>
		private static int m_SiteSelected = 0;
		/// <summary>
		/// Table row index of the selected site as returned by GetOriginalRowId, or -1 when the
		/// code is not found.
		/// </summary>
		private int m_igridRowIndex;
		/// <summary>
		/// Built from the Content font settings and only written to the log; the grid and buttons
		/// create their own Font instances from the same settings.
		/// </summary>
		private Font m_Font;
		/// <summary>
		/// One ToolTip component serves all five buttons and is filled only when the Hint setting
		/// is true.
		/// </summary>
		private ToolTip toolTipDriverList=new ToolTip();
		/// <summary>
		/// Business object used to load the list, check driver, vehicle and unknown-entry
		/// assignments, and delete a site.
		/// </summary>
		private BOMasterData m_SiteListBO;
		private VOPrivileges voPrivs=new VOPrivileges();

		/// <summary>
		/// All layout and data loading happen in this one pass. Any exception stops the rest of the
		/// steps, for example a missing icon file makes the Bitmap constructor throw before
		/// BindDataGrid runs. The catch then shows the generic error and leaves the panels partly
		/// filled.
		/// </summary>
		public UISiteList(MainWindow inAppWindow,ref System.Windows.Forms.Panel inpnlContent, ref System.Windows.Forms.Panel inpnlContentNavBar, ref System.Windows.Forms.Panel inpnlCountryIdentifier)
		{
			try  
			{
				Logger.GetInstance().Log("Inside the Constructor for the Site List class","UISiteList","UISiteList");
				//Initialize all the form level variaables.
				appWindow=inAppWindow;
				pnlContent=inpnlContent;
				pnlContentNavBar=inpnlContentNavBar;
				pnlCountryIdentifier=inpnlCountryIdentifier;

				//Create an Object of the master data business layer
				Logger.GetInstance().Log("Creating an object of the Site List Class","UISiteList","UISiteList.cs");
				// The data set must exist before BindDataGrid, because GetSitePanelList fills it
				// through a ref parameter.
				dsSiteList=new System.Data.DataSet();
				m_SiteListBO=new BOMasterData();
				
				// Set the font size.
				string fontName = Convert.ToString(Globals.GetInstance().FontName["Content"]);
				float fontSize =  (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]);
				m_Font=new Font(fontName,fontSize);
				Logger.GetInstance().Log("Set the font size as "+m_Font,"UISiteList","UISiteList.cs");

				ResourceManager resourceManager = new ResourceManager(typeof(UISiteList));
				dbgrdSiteList = new UIDataGrid();
				cmdSave = new System.Windows.Forms.Button();
				cmdClear = new System.Windows.Forms.Button();
				cmdModify = new System.Windows.Forms.Button();
				cmdDelete = new System.Windows.Forms.Button();
				cmdAdd = new System.Windows.Forms.Button();
				
				// Layout is suspended on the three panels and on the form, and the grid is put
				// into initialization, so the many property changes below don't each trigger a
				// layout pass; the matching ResumeLayout and EndInit calls follow the form
				// settings.
				inpnlContent.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.dbgrdSiteList)).BeginInit();
				inpnlContentNavBar.SuspendLayout();
				inpnlCountryIdentifier.SuspendLayout();
				this.SuspendLayout();
				/////////////////////////////////////////////////////////////////////////////////////
				// pnlContent
				/////////////////////////////////////////////////////////////////////////////////////
				pnlContent.Location = new System.Drawing.Point(5,0);
				/////////////////////////////////////////////////////////////////////////////////////
				// inpnlContent
				/////////////////////////////////////////////////////////////////////////////////////
				inpnlContent.Controls.Clear();
				// Controls.Clear first removes whatever the previous screen placed in the shared
				// content panel.
				inpnlContent.Controls.Add(this.dbgrdSiteList);
				/////////////////////////////////////////////////////////////////////////////////////
				// dbgrdSiteList
				/////////////////////////////////////////////////////////////////////////////////////
				dbgrdSiteList.CaptionVisible = false;
				dbgrdSiteList.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				dbgrdSiteList.DataMember = "";
				dbgrdSiteList.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				dbgrdSiteList.Location = new System.Drawing.Point(0, 8);
				dbgrdSiteList.Name = "dbgrdSiteList";
				dbgrdSiteList.Size = new System.Drawing.Size(626, 385);
				dbgrdSiteList.TabIndex = 5;
				// A double-click opens the details screen for the current row, and a single click
				// records the selected site.
				dbgrdSiteList.DoubleClick += new System.EventHandler(this.DbgrdSiteListItemDoubleClicked);
				dbgrdSiteList.Click += new  System.EventHandler(DbgrdSiteListClicked);
				// The cast requires the FontColour entry to hold a Color; any other object type
				// throws InvalidCastException, which the constructor's catch reports.
				dbgrdSiteList.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["Content"];
				dbgrdSiteList.BackgroundColor = (System.Drawing.Color) Globals.GetInstance().PanelColour["Content"];
				/////////////////////////////////////////////////////////////////////////////////////
				// pnlContentNavBar
				/////////////////////////////////////////////////////////////////////////////////////
				inpnlContentNavBar.Controls.Clear();
				// The buttons sit left to right by Location.X: Add 16, Delete 88, Modify 160, Save
				// 232, Clear 304. Each is 68 wide with a 4 pixel gap (16 + 68 + 4 = 88), and the
				// TabIndex values 0 to 4 follow the same order.
				inpnlContentNavBar.Controls.Add(this.cmdSave);
				inpnlContentNavBar.Controls.Add(this.cmdClear);
				inpnlContentNavBar.Controls.Add(this.cmdModify);
				inpnlContentNavBar.Controls.Add(this.cmdDelete);
				inpnlContentNavBar.Controls.Add(this.cmdAdd);
				/////////////////////////////////////////////////////////////////////////////////////
				// cmdSave
				/////////////////////////////////////////////////////////////////////////////////////
				cmdSave.BackColor = System.Drawing.SystemColors.ActiveBorder;
				cmdSave.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				// The icon path is plain string concatenation, so IconLocation must already end
				// with a path separator for the file to be found.
				cmdSave.Image = new Bitmap(appWindow.Globals.IconLocation+"save.ico");
				cmdSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				cmdSave.Location = new System.Drawing.Point(232, 7);
				cmdSave.Name = "cmdSave";
				cmdSave.Size = new System.Drawing.Size(68, 40);
				cmdSave.TabIndex = 3;
				cmdSave.Text =ResourceHandler.GetValue("SiteList.Save",Globals.GetInstance().Culture);
				cmdSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				cmdSave.Enabled=false;
				cmdSave.ForeColor =(System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
				/////////////////////////////////////////////////////////////////////////////////////
				// cmdClear
				/////////////////////////////////////////////////////////////////////////////////////
				cmdClear.BackColor = System.Drawing.SystemColors.ActiveBorder;
				cmdClear.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				cmdClear.Image = new Bitmap(appWindow.Globals.IconLocation+"clear.ico");
				cmdClear.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				cmdClear.Location = new System.Drawing.Point(304, 7);
				cmdClear.Name = "cmdClear";
				cmdClear.Size = new System.Drawing.Size(68, 40);
				cmdClear.TabIndex = 4;
				cmdClear.Text =ResourceHandler.GetValue("SiteList.Clear",Globals.GetInstance().Culture);
				cmdClear.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				cmdClear.Click += new System.EventHandler(this.CmdClearClick);
				cmdClear.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
				/////////////////////////////////////////////////////////////////////////////////////
				// cmdModify
				/////////////////////////////////////////////////////////////////////////////////////
				cmdModify.BackColor = System.Drawing.SystemColors.ActiveBorder;
				cmdModify.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				cmdModify.Image = new Bitmap(appWindow.Globals.IconLocation+"modify.ico");
				cmdModify.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				cmdModify.Location = new System.Drawing.Point(160, 7);
				cmdModify.Name = "cmdModify";
				cmdModify.Size = new System.Drawing.Size(68, 40);
				cmdModify.TabIndex = 2;
				cmdModify.Text =ResourceHandler.GetValue("SiteList.Modify",Globals.GetInstance().Culture);
				cmdModify.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				cmdModify.Click += new System.EventHandler(this.CmdModifyClick);
				cmdModify.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
				/////////////////////////////////////////////////////////////////////////////////////
				// cmdDelete
				/////////////////////////////////////////////////////////////////////////////////////
				cmdDelete.BackColor = System.Drawing.SystemColors.ActiveBorder;
				cmdDelete.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				cmdDelete.Image = new Bitmap(appWindow.Globals.IconLocation+"delete.jpg");
				cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				cmdDelete.Location = new System.Drawing.Point(88, 7);
				cmdDelete.Name = "cmdDelete";
				cmdDelete.Size = new System.Drawing.Size(68, 40);
				cmdDelete.TabIndex = 1;
				cmdDelete.Text =ResourceHandler.GetValue("SiteList.Delete",Globals.GetInstance().Culture);
				cmdDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				cmdDelete.Click += new System.EventHandler(this.CmdDeleteClick);
				cmdDelete.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
				/////////////////////////////////////////////////////////////////////////////////////
				// cmdAdd
				/////////////////////////////////////////////////////////////////////////////////////
				cmdAdd.BackColor = System.Drawing.SystemColors.ActiveBorder;
				cmdAdd.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				cmdAdd.Image = new Bitmap(appWindow.Globals.IconLocation+"add.ico");
				cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				cmdAdd.Location = new System.Drawing.Point(16, 7);
				cmdAdd.Name = "cmdAdd";
				cmdAdd.Size = new System.Drawing.Size(68, 40);
				cmdAdd.TabIndex = 0;
				cmdAdd.Text =ResourceHandler.GetValue("SiteList.Add",Globals.GetInstance().Culture);
				cmdAdd.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				cmdAdd.Click += new System.EventHandler(this.CmdAddClick);
				cmdAdd.ForeColor = (System.Drawing.Color) Globals.GetInstance().FontColour["ContentNavBar"];
				/////////////////////////////////////////////////////////////////////////////////////
				// pnlCountryIdentifier
				/////////////////////////////////////////////////////////////////////////////////////
				inpnlCountryIdentifier.Controls.Clear();
				/////////////////////////////////////////////////////////////////////////////////////
				// UISiteList
				/////////////////////////////////////////////////////////////////////////////////////
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(1028, 585);
				this.Name = "UISiteList";
				this.Text = "KISCAN";
				// ResumeLayout(false) re-enables layout without forcing an immediate pass; the
				// later Scale call changes the sizes again anyway.
				inpnlContent.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.dbgrdSiteList)).EndInit();
				inpnlContentNavBar.ResumeLayout(false);
				inpnlCountryIdentifier.ResumeLayout(false);
				this.ResumeLayout(false);

				// BindDataGrid has to run before GetOriginalRowId, because the lookup scans the
				// rows it loads.
				BindDataGrid();
				// The row is selected again only when an earlier list recorded a site code and
				// that code now sits at a row index above zero. For example, site code 42 clicked
				// earlier and now found at table row 5 makes row 5 both selected and current; a
				// code that is no longer present gives -1 and nothing is selected.
				if(m_SiteSelected>0)
				{
					m_igridRowIndex=GetOriginalRowId(m_SiteSelected);

					if(m_igridRowIndex>0)
					{
						dbgrdSiteList.Select(m_igridRowIndex);
						dbgrdSiteList.CurrentRowIndex=m_igridRowIndex;
					}
				}
				Boolean boolHint;
				// Convert.ToBoolean accepts the strings "True" and "False" in any case; any other
				// text throws, and the constructor's catch reports it.
				boolHint=Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if(boolHint==true)
				{
					SetToolTip();
				}
				cmdAdd.Focus();
				ShowButtons();
				// The help context for this screen comes from the help topic table entry "MSD".
				Globals.GetInstance().HelpContextId=Convert.ToString(Globals.GetInstance().HelpTopics["MSD"]);

				float xDimension;
				float yDimension;
				xDimension=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
				yDimension=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
				// The content panel and its children are scaled from an 800 x 600 design size to
				// the primary screen. A 1024 x 768 screen gives factors 1.28 and 1.28, and 1280 x
				// 1024 gives 1.6 and about 1.707.
				inpnlContent.Scale(new SizeF(xDimension/800,yDimension/600));
				
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+ex.Message,"UISiteList","UISiteList");
			}
		}		
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Fetches the site list, binds the grid to KT_SITES and then applies the column styling in
		/// HideColumn. A non-success return shows a message but still binds whatever the data set
		/// holds. The inner catch swallows its errors, so the cursor is restored afterwards either
		/// way; the outer catch covers failures in reading or setting the cursor itself.
		/// </summary>
		private void BindDataGrid()
		{
			System.Windows.Forms.Cursor myCursor;
			int iReturn;
			try
			{
				myCursor=Cursor.Current;
				Cursor.Current=Cursors.WaitCursor;
				try
				{
					Logger.GetInstance().Log("Getting Site Panel List","BindDataGrid","UISiteList");
					iReturn=m_SiteListBO.GetSitePanelList(ref dsSiteList);
					if(iReturn!=(int)ReturnType.RetSuccess)
					{
						MessageBox.Show(ResourceHandler.GetValue("SiteList.SiteError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
						Logger.GetInstance().Log("Could not get Site List","BindDataGrid","UISiteList.cs");
					}
					// SetDataBinding with "KT_SITES" sets the grid's DataMember, which HideColumn
					// then copies into the table style's MappingName.
					dbgrdSiteList.SetDataBinding(dsSiteList,"KT_SITES");
					HideColumn();							

				}
				catch (Exception ex)
				{
					MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
					Logger.GetInstance().Log("Error : "+ex.Message,"BindDataGrid","UISiteList");
				}
				Cursor.Current=myCursor;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+ex.Message,"BindDataGrid","UISiteList");
			}

		}

		/// <summary>
		/// Marks the operation as "Add" in the globals and builds the matching details screen.
		/// Constructing that screen is all that happens here: no Show call is made and the object
		/// is not kept, so its constructor alone has to take over the passed panels.
		/// </summary>
		private void CmdAddClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Add button clicked","CmdAddClick","UISiteList");
				appWindow.Globals.CurrentOperation="Add";
				if((Globals.GetInstance().InfringementFlag) || (Globals.GetInstance().InfringementFlagP))
				{
					UISiteDetailsInfringement objSiteDetailsInfringement=new UISiteDetailsInfringement(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
				}
				else
				{
					UISiteDetails objSiteDetails=new UISiteDetails(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+ex.Message,"CmdAddClick","UISiteList");
			}
		}

		/// <summary>
		/// Deletes the site in the current grid row after several checks, in this order. An empty
		/// table or no current row gives the "no records" message. The user must confirm with Yes.
		/// The site code is read and stored in the globals. The unknown driver or vehicle check
		/// applies when enabled. Drivers are checked, then vehicles. Only the first blocking check
		/// is reported.
		/// </summary>
		private void CmdDeleteClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Delete button clicked","CmdDeleteClick","UISiteList");
				if(dsSiteList.Tables["KT_SITES"].Rows.Count!=0)
				{
					if(dbgrdSiteList.CurrentRowIndex>=0)
					{
						DialogResult result=MessageBox.Show(ResourceHandler.GetValue("SiteList.DeleteQuestion",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						// Comparing the ToString forms gives the same result as comparing the
						// DialogResult values directly.
						if(result.ToString()==DialogResult.Yes.ToString())
						{
							int sitecode=-1;
							// The column is found by its name, so this path does not rely on the
							// column order that FieldPositionForDgrid assumes; if the column is
							// missing, the code stays -1.
							dCol =dsSiteList.Tables["KT_SITES"].Columns["kf_site_code"];
							if( dCol !=null)
							{
								dColIndex=dCol.Ordinal;
								// The DataGrid indexer [row, column] returns the cell value of the
								// displayed row, which Convert.ToInt32 turns into the site code.
								sitecode=Convert.ToInt32(dbgrdSiteList[dbgrdSiteList.CurrentRowIndex,(int)dColIndex]);
							}
							appWindow.Globals.SiteCode=Convert.ToString(sitecode);
							// Each setting is upper-cased with the invariant culture, so "true"
							// and "True" both match. Any one of the four set to TRUE enables the
							// CheckSiteAssigned test. A missing setting makes ToString throw, and
							// the catch reports that as the generic error.
							if( Globals.GetInstance().Settings["DCAddUnDriver"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "TRUE" ||
								Globals.GetInstance().Settings["DCAddUnVehicle"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "TRUE" ||
								Globals.GetInstance().Settings["VUAddUnDriver"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "TRUE" ||
								Globals.GetInstance().Settings["VUAddUnVehicle"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture) == "TRUE" )
							{
								if( m_SiteListBO.CheckSiteAssigned(appWindow.Globals.SiteCode) == true)
								{
									MessageBox.Show(ResourceHandler.GetValue("SiteDetails.UnknownDrvVehChecked",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
									return;
								}
							}

							// RetKeyViolation from either assignment check means dependent records
							// exist, and it blocks the delete with an information message instead
							// of an error.
							int iReturn=m_SiteListBO.CheckDriverAssigned(Convert.ToInt32(appWindow.Globals.SiteCode));
							// this block checks if any drivers are assigned to the site
							if(iReturn==(int)ReturnType.RetKeyViolation)
							{

								MessageBox.Show(ResourceHandler.GetValue("SiteList.DriversAssigned",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);

							}
							else
							{
								// this block checks if any vehicles are assigned to the site
								iReturn=m_SiteListBO.CheckVehicleAssigned(Convert.ToInt32(appWindow.Globals.SiteCode));

								if(iReturn==(int)ReturnType.RetKeyViolation)
								{

									MessageBox.Show(ResourceHandler.GetValue("SiteList.VehiclesAssigned",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
								}
									// the site can be deleted...
								else
								{
									// The data set goes in by ref, as it does with
									// GetSitePanelList, so the delete works on the same DataSet
									// object the grid is bound to.
									iReturn=m_SiteListBO.DeleteSite(Convert.ToInt32(appWindow.Globals.SiteCode),ref dsSiteList);
									if(iReturn==(int)ReturnType.RetSuccess)
									{
										// When the last site is gone, the stored SiteCode is
										// emptied so no code of a deleted site remains in the
										// globals.
										if(dsSiteList.Tables["KT_SITES"].Rows.Count==0)
											appWindow.Globals.SiteCode="";

										Logger.GetInstance().Log("Record deleted successfully","CmdDeleteClick","UISiteList.cs");
										MessageBox.Show(ResourceHandler.GetValue("SiteList.DeleteSuccess",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
									}
									else
									{
										Logger.GetInstance().Log("Record could not be deleted","CmdDeleteClick","UISiteList.cs");
										// The failure text always comes from RetDelFailure,
										// whatever non-success code DeleteSite returned.
										MessageBox.Show(ErrorHandler.GetErrorMessage((int)ReturnType.RetDelFailure,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
									}
								}										
							}
						}
					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDelete",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDelete",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+ex.Message,"CmdDeleteClick","UISiteList");
			}
		}

		/// <summary>
		/// Opens the selected site for editing. The site code is read from grid column kfSite
		/// (position 6) of the current row and stored in the globals. The details screen's Show
		/// then gets the data set and the table row index of that site. GetOriginalRowId translates
		/// the grid row into a table row, because the two can differ once the grid view is sorted
		/// by a header click.
		/// </summary>
		private void CmdModifyClick(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Modify button clicked","CmdModifyClick","UISiteList");
				if(dsSiteList.Tables["KT_SITES"].Rows.Count!=0)
				{
					appWindow.Globals.CurrentOperation="Modify";
					int iSitecode=Convert.ToInt32(dbgrdSiteList[dbgrdSiteList.CurrentRowIndex,(int)FieldPositionForDgrid.kfSite]);
					appWindow.Globals.SiteCode=iSitecode.ToString();
					if((Globals.GetInstance().InfringementFlag) || (Globals.GetInstance().InfringementFlagP))
					{
						UISiteDetailsInfringement objSiteDetailsInfringement=new UISiteDetailsInfringement(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
						objSiteDetailsInfringement.Show(ref dsSiteList,GetOriginalRowId(iSitecode));
					}
					else
					{
						UISiteDetails objSiteDetails=new UISiteDetails(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
						objSiteDetails.Show(ref dsSiteList,GetOriginalRowId(iSitecode));	
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsModify",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+ex.Message,"CmdModifyClick","UISiteList");
			}
		}

		/// <summary>
		/// Reloads the list: every table in the data set is emptied, the sites are fetched again,
		/// and the grid is put back into the content panel and rebound. A failed fetch shows the
		/// RetDataNotFound message, and the grid is still bound to whatever rows were loaded.
		/// </summary>
		private void CmdClearClick(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor myCursor;
			int iReturn;
			try
			{
				myCursor=Cursor.Current;
				Cursor.Current=Cursors.WaitCursor;
				try
				{
					Logger.GetInstance().Log("Clear button clicked","CmdClearClick","UISiteList");
					// DataSet.Clear removes the rows of every table but keeps their columns, so
					// the refetch starts from an empty KT_SITES table.
					dsSiteList.Clear();
					iReturn=m_SiteListBO.GetSitePanelList(ref dsSiteList);
					if(iReturn!=(int)ReturnType.RetSuccess)
					{
						MessageBox.Show(ErrorHandler.GetErrorMessage((int)ReturnType.RetDataNotFound,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
					}
					pnlContent.SuspendLayout();
					// The content panel is emptied and only the grid is added back; the navigation
					// bar buttons are not touched here.
					pnlContent.Controls.Clear();
					dbgrdSiteList.SetDataBinding(dsSiteList,"KT_SITES");
					pnlContent.Controls.AddRange(new System.Windows.Forms.Control[] { this.dbgrdSiteList});
					pnlContent.ResumeLayout(false);
					// Binding directly to the table makes the CurrencyManager's list the table's
					// DataView. Setting AllowNew to false on it removes the blank new-row line the
					// grid would otherwise show at the bottom.
					dbgrdSiteList.DataSource=dsSiteList.Tables["KT_SITES"];
					CurrencyManager listManager = (CurrencyManager)appWindow.BindingContext[dbgrdSiteList.DataSource,dbgrdSiteList.DataMember];
					((DataView)listManager.List).AllowNew=false;

				}
				catch (Exception ex)
				{
					MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
					Logger.GetInstance().Log("Error : "+ex.Message,"CmdClearClick","UISiteList");
				}
				Cursor.Current=myCursor;

			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+ex.Message,"CmdClearClick","UISiteList");
			}

		}
		/// <summary>
		/// Opens the details screen for the double-clicked row under the "DoubleClick" operation.
		/// Nothing opens when the row's Name cell is empty. When the table is empty or the current
		/// row index is past the last row, the "no details" message is shown instead.
		/// </summary>
		private void DbgrdSiteListItemDoubleClicked(object sender, System.EventArgs ne)
		{
			try
			{
				Logger.GetInstance().Log("DBGrid double clicked","DbgrdSiteListItemDoubleClicked","UISiteList");
				// The upper bound keeps the index inside the table; for 5 rows it allows indexes
				// up to 4.
				if(dsSiteList.Tables["KT_SITES"].Rows.Count!=0 && dbgrdSiteList.CurrentRowIndex <= dsSiteList.Tables["KT_SITES"].Rows.Count-1)
				{
					dCol =dsSiteList.Tables["KT_SITES"].Columns["Name"];
					if( dCol !=null)
					{
						dColIndex=dCol.Ordinal;
						// The Name value is read from the table row at the grid's current row
						// index, and an empty Name skips the details screen without a message.
						if(dsSiteList.Tables["KT_SITES"].Rows[dbgrdSiteList.CurrentRowIndex].ItemArray[(int)dColIndex].ToString()!="")
						{
							appWindow.Globals.CurrentOperation="DoubleClick";
							int iSitecode=Convert.ToInt32(dbgrdSiteList[dbgrdSiteList.CurrentRowIndex,(int)FieldPositionForDgrid.kfSite]);
							if((Globals.GetInstance().InfringementFlag) || (Globals.GetInstance().InfringementFlagP))
							{
								UISiteDetailsInfringement objSiteDetailsInfringement=new UISiteDetailsInfringement(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
								objSiteDetailsInfringement.Show(ref dsSiteList,GetOriginalRowId(iSitecode));
							}
							else
							{
								UISiteDetails objSiteDetails=new UISiteDetails(appWindow,ref pnlContent,ref pnlContentNavBar,ref pnlCountryIdentifier);
								objSiteDetails.Show(ref dsSiteList,GetOriginalRowId(iSitecode));	
							}
						}
					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("SiteList.NoRecordsDetails",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}

			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+ex.Message,"DbgrdSiteListItemDoubleClicked","UISiteList");				
			}
		}
			
		/// <summary>
		/// Records the clicked row's site code in three places: the globals, m_igridRowIndex as a
		/// table row index, and the static m_SiteSelected that a later list instance uses to select
		/// the row again. Clicks outside the range 0 to row count minus 1, such as on headers, are
		/// ignored.
		/// </summary>
		private void DbgrdSiteListClicked(object sender, System.EventArgs e)
		{
			try
			{
				if(dbgrdSiteList.CurrentRowIndex<=dsSiteList.Tables["KT_SITES"].Rows.Count-1 && dbgrdSiteList.CurrentRowIndex >= 0)
				{
					Logger.GetInstance().Log("DBGrid item row clicked","DbgrdSiteListClicked","UISiteList");
					int iSitecode=Convert.ToInt32(dbgrdSiteList[dbgrdSiteList.CurrentRowIndex,(int)FieldPositionForDgrid.kfSite]);
					appWindow.Globals.SiteCode=Convert.ToString(iSitecode);
					m_igridRowIndex=GetOriginalRowId(iSitecode);
					m_SiteSelected=iSitecode;
				}
				
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+ex.Message,"DbgrdSiteListClicked","UISiteList");				
			}
		}	

		private void SetToolTip()
		{
			try
			{
				Logger.GetInstance().Log("Setting the tooltip","SetToolTip","UISiteList");
				toolTipDriverList.SetToolTip(this.cmdAdd,ResourceHandler.GetValue("SiteList.cmdAddToolTip",Globals.GetInstance().Culture));
				toolTipDriverList.SetToolTip(this.cmdDelete,ResourceHandler.GetValue("SiteList.cmdDeleteToolTip",Globals.GetInstance().Culture));
				toolTipDriverList.SetToolTip(this.cmdModify,ResourceHandler.GetValue("SiteList.cmdModifyToolTip",Globals.GetInstance().Culture));
				// Save is disabled here, so it gets an empty tooltip text.
				toolTipDriverList.SetToolTip(this.cmdSave,"");
				toolTipDriverList.SetToolTip(this.cmdClear,ResourceHandler.GetValue("SiteList.cmdClearToolTip",Globals.GetInstance().Culture));
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+ex.Message,"SetToolTip","UISiteList");				
			}

		}

		/// <summary>
		/// This function gets the row id in the original dataset corresponding to the 
		/// sitecode sent to it
		/// </summary>
		/// <param name="inSiteCode"></param>
		/// <returns></returns>
		public int GetOriginalRowId(int inSiteCode)
		{
			try
			{
				int iGridRowId=-1;

				for(int x=0;x<dsSiteList.Tables["KT_SITES"].Rows.Count;x++)
				{

					if(inSiteCode==Convert.ToInt32(dsSiteList.Tables["KT_SITES"].Rows[x].ItemArray[6]))
					{
						iGridRowId=x;
						break;
					}
				}
				return iGridRowId;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+ex.Message,"GetOriginalRowId","UISiteList");	
				return -1;
			}
		}

		/// <summary>
		/// Show only those buttons corresponding to the previous operation started.
		/// </summary>
		
		private void ShowButtons()
		{
			try
			{
				Logger.GetInstance().Log("Showing the buttons for the previous operation performed","ShowButtons","UISiteList");
				// Save is the only button whose state is set here; the other four keep the enabled
				// state they were created with.
				cmdSave.Enabled=false;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+ex.Message,"ShowButtons","UISiteList");				
			}
		}
		
		/// <summary>
		/// Styles the bound grid. The table style is added with the grid's DataMember as its
		/// mapping, then the six visible columns are made read-only, given localized headers, and
		/// sized. The hidden columns get width zero. The view is also set so that no new row can be
		/// added. The column styles are addressed by position, so the query's column order must
		/// match FieldPositionForDgrid.
		/// </summary>
		private void HideColumn()
		{
			try
			{
				Logger.GetInstance().Log("Hiding extra columns that have been selected in query","HideColumn","UISiteList");
				
				// Only the screen width is used: every visible column width is its 800-pixel
				// design width times width / 800.
				float xDimension;
				xDimension=System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;

				tsSiteList.MappingName=dbgrdSiteList.DataMember;
				dbgrdSiteList.TableStyles.Add(tsSiteList);
				// 1 ID
				// 2 Name
				// 3 Site Creation Date
				// 4 Fax
				// 5 Email
				// 6 Site Code
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.ID].ReadOnly = true;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Name].ReadOnly = true;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.SiteCreDate].ReadOnly = true;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Fax].ReadOnly = true;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Email].ReadOnly = true;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.SiteCode].ReadOnly = true;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.ID].HeaderText = ResourceHandler.GetValue("SiteList.SiteListHeader1",Globals.GetInstance().Culture);
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Name].HeaderText = ResourceHandler.GetValue("SiteList.SiteListHeader2",Globals.GetInstance().Culture);
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.SiteCreDate].HeaderText = ResourceHandler.GetValue("SiteList.SiteListHeader3",Globals.GetInstance().Culture);
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Fax].HeaderText = ResourceHandler.GetValue("SiteList.SiteListHeader4",Globals.GetInstance().Culture);
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Email].HeaderText = ResourceHandler.GetValue("SiteList.SiteListHeader5",Globals.GetInstance().Culture);
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.SiteCode].HeaderText = ResourceHandler.GetValue("SiteList.SiteListHeader6",Globals.GetInstance().Culture);
				// On a 1024-pixel-wide screen the factor is 1.28, so ID becomes (int)115.2 = 115,
				// SiteCreDate (int)108.8 = 108, Fax and Email (int)149.76 = 149, and SiteCode
				// (int)117.76 = 117.
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.ID].Width=(int)(90 * (xDimension/800));
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Name].Width=(int)(90 * (xDimension/800));
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.SiteCreDate].Width=(int)(85 * (xDimension/800));
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Fax].Width=(int)(117 * (xDimension/800));
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Email].Width=(int)(117 * (xDimension/800));
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.SiteCode].Width=(int)(92 * (xDimension/800));
				// A zero width hides the column but keeps its value in the row, so the handlers
				// can still read kfSite through the grid indexer.
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.kfSite].Width=0;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Remarks].Width=0;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Address1].Width=0;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Address2].Width=0;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Address3].Width=0;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.City].Width=0;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.KreisBerirk].Width=0;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Postal_Code].Width=0;
				dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.ContPerson].Width=0;


				// The infringement columns at positions 15 to 24 are addressed only when either
				// infringement flag is set, which is also the condition for opening
				// UISiteDetailsInfringement.
				if((Globals.GetInstance().InfringementFlag) || (Globals.GetInstance().InfringementFlagP))
				{
					dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Inf_Street].Width=0;
					dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Inf_City].Width=0;
					dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Inf_PostalCode].Width=0;
					dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Inf_Telephone].Width=0;
					dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Inf_Fax].Width=0;
					dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Inf_Email].Width=0;
					dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Inf_Name].Width=0;
					dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Inf_P_O_Box].Width=0;
					dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Inf_SVN].Width=0;
					dbgrdSiteList.TableStyles[0].GridColumnStyles[(int)FieldPositionForDgrid.Inf_Remarks].Width=0;
				}

				dbgrdSiteList.TableStyles[0].HeaderBackColor = System.Drawing.Color.DarkGray;
				// As in CmdClearClick, binding to the table gives a DataView list through the
				// CurrencyManager, and turning off AllowNew keeps the grid from offering a new
				// row.
				dbgrdSiteList.DataSource=dsSiteList.Tables["KT_SITES"];
				CurrencyManager listManager = (CurrencyManager)appWindow.BindingContext[dbgrdSiteList.DataSource,dbgrdSiteList.DataMember];
				((DataView)listManager.List).AllowNew=false;

			}
			catch(Exception ex)
			{
				MessageBox.Show(ResourceHandler.GetValue("SiteList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Stop);
				Logger.GetInstance().Log("Error : "+ex.Message,"HideColumn","UISiteList");				
			}
		}

		private void InitializeComponent()
		{ 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "UISiteList";
			this.Load += new System.EventHandler(this.UISiteList_Load);
		}
		
		private void UISiteList_Load(object sender, System.EventArgs e)
		{
		}
	}
}
