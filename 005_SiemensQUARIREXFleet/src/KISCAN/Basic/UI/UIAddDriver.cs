/*
 * Shows a modal dialog that adds a driver during an import. The constructor builds every control
 * in code and pre-fills the title, names, start date and site from the import record string and
 * from business-layer lookups. The Save handler checks the input and passes a driver value object
 * to the import wizard business layer. The constructor's import arguments are kept in fields, and
 * Save forwards them unchanged to SaveNewDriver or SaveAssignDriver. Message code 202 switches the
 * form to a second mode: the names start blank, the start date must not be later than the global
 * minimum chart start date, SaveAssignDriver is used and no success message appears.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using VOIWDriverVehicleChart = Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOIWDriverVehicleChart;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using System.Data;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for AddNewDriver.
	/// </summary>
	public class UIAddDriver : System.Windows.Forms.Form
	{
		/// <summary>
		/// Receives the rows from FillMasterCombo; the constructor reads the first column of table
		/// kt_app_param_settings as the key of each title.
		/// </summary>
		private System.Data.DataSet m_dsFillCombo = new DataSet();
		/// <summary>
		/// Business object that the constructor uses for the parameter code and the title list; no
		/// other method reads it.
		/// </summary>
		private Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOMasterData m_DrvDetailsBO = null;
		private System.Windows.Forms.Label m_lblTitle;
		private System.Windows.Forms.Label m_lblSurname;
		private System.Windows.Forms.Label m_lblForename;
		private System.Windows.Forms.Label m_lblReference;
		private System.Windows.Forms.Label m_lblStartDate;
		private System.Windows.Forms.Label m_lblFinishDate;
		/// <summary>
		/// Parameter code from GetParamCode("Application"). "-1" triggers an error message, yet the
		/// constructor still passes the code to FillMasterCombo.
		/// </summary>
		private string m_strParamCode = null;
		/// <summary>
		/// Starts as the caller's site, but the constructor overwrites it with the combo's initial
		/// selection, and Save overwrites it again with the current selection. Save's DC check
		/// compares the two.
		/// </summary>
		private int m_intSiteCode = 0;
		private System.Windows.Forms.Label m_lblSite;
		private System.Windows.Forms.ComboBox m_cboSite;

		#region Import wizard support
		/// <summary>
		/// Import context from the caller: the record string with '~'-separated fields, the file
		/// source code (DC, VU and SV are handled), and the download id, import id and message
		/// code. Save hands all of them to the business layer.
		/// </summary>
		private string m_strDataStream = null;
		private string m_strCurrentFileSource = null;
		private int m_intCurrentDownloadID = 0;
		private int m_intImportID = 0;
		private int m_intMessageCode = 0;

		private System.Windows.Forms.ComboBox m_cmbTitle;
		private System.Windows.Forms.TextBox m_txtStartDate;
		private System.Windows.Forms.TextBox m_txtFinishDate;
		private System.Windows.Forms.CheckBox m_chkNoFinishDate;
		private System.Windows.Forms.TextBox m_txtSurname;
		private System.Windows.Forms.TextBox m_txtForename;
		private System.Windows.Forms.TextBox m_txtReference;
		private System.Windows.Forms.Button m_cmdSave;
		private System.Windows.Forms.Button m_cmdCancel;
		private System.Windows.Forms.Button m_cmdStartDatePicker;
		private System.Windows.Forms.Button m_cmdFinishDatePicker;
		/// <summary>
		/// Site rows filled by FillSiteCombo; Save passes this with m_cboSite to
		/// GetSelectedSiteCode to read the chosen site code.
		/// </summary>
		DataSet m_dsSite = null;
		#endregion

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Update date handed on unchanged to the save call.
		/// </summary>
		DateTime m_dtCurUpdateDate;
		/// <summary>
		/// InitializeComponent only sets the window properties and events, so every control is
		/// created, placed and filled here. Two steps depend on their order: the site combo must be
		/// filled before m_intSiteCode is read from it, and the no-finish handler must be attached
		/// before Checked is set. Lookup failures show a message but do not stop construction.
		/// </summary>
		public UIAddDriver(string instrDatastream, int inintSiteCode,string instrCurrentFileSource,int inintCurrentDownloadID,DateTime indtCurUpdateDate,int inintImportID,int inintMessageCode)
		{
			m_intSiteCode = inintSiteCode;
			m_strDataStream = instrDatastream;
			m_strCurrentFileSource = instrCurrentFileSource;
			m_intCurrentDownloadID = inintCurrentDownloadID;
			m_dtCurUpdateDate = indtCurUpdateDate; 
			m_intImportID = inintImportID; 
			m_intMessageCode = inintMessageCode;
			
			InitializeComponent();
			this.m_lblTitle = new System.Windows.Forms.Label();
			this.m_lblSurname = new System.Windows.Forms.Label();
			this.m_lblForename = new System.Windows.Forms.Label();
			this.m_lblReference = new System.Windows.Forms.Label();
			this.m_lblStartDate = new System.Windows.Forms.Label();
			this.m_lblFinishDate = new System.Windows.Forms.Label();
			this.m_cmbTitle = new System.Windows.Forms.ComboBox();
			this.m_txtStartDate = new System.Windows.Forms.TextBox();
			this.m_txtFinishDate = new System.Windows.Forms.TextBox();
			this.m_chkNoFinishDate = new System.Windows.Forms.CheckBox();
			this.m_txtSurname = new System.Windows.Forms.TextBox();
			this.m_txtForename = new System.Windows.Forms.TextBox();
			this.m_txtReference = new System.Windows.Forms.TextBox();
			this.m_cmdSave = new System.Windows.Forms.Button();
			this.m_cmdCancel = new System.Windows.Forms.Button();
			this.m_cmdStartDatePicker = new System.Windows.Forms.Button();
			this.m_cmdFinishDatePicker = new System.Windows.Forms.Button();
			this.m_lblSite = new System.Windows.Forms.Label();
			this.m_cboSite = new System.Windows.Forms.ComboBox();
			
			m_DrvDetailsBO = new BOMasterData(); 
			// The parameter code is fetched once here and then reused as the key for the title
			// list request below.
			m_strParamCode = m_DrvDetailsBO.GetParamCode("Application");
			// Only a message is shown; construction goes on and the title list is still requested
			// with the "-1" code.
			if(m_strParamCode == "-1")
			{
				MessageBox.Show(ErrorHandler.GetErrorMessage(-452,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			
			m_lblTitle.Location = new System.Drawing.Point(32, 24);
			m_lblTitle.Name = "m_lblTitle";
			m_lblTitle.TabIndex = 0;
			// Each control takes its font from the "Content" entries of the global font name and
			// size tables, converted from whatever object is stored there.
			m_lblTitle.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			m_lblTitle.Text=ResourceHandler.GetValue("AddNewDriver.Title",Globals.GetInstance().Culture);

			m_lblSurname.Location = new System.Drawing.Point(32, 62);
			m_lblSurname.Name = "m_lblSurname";
			m_lblSurname.TabIndex = 1;
			m_lblSurname.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			m_lblSurname.Text=ResourceHandler.GetValue("AddNewDriver.Surname",Globals.GetInstance().Culture);

			m_lblForename.Location = new System.Drawing.Point(32, 100);
			m_lblForename.Name = "m_lblForename";
			m_lblForename.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			m_lblForename.TabIndex = 2;
			m_lblForename.Text=ResourceHandler.GetValue("AddNewDriver.Forename",Globals.GetInstance().Culture);

			m_lblReference.Location = new System.Drawing.Point(32, 138);
			m_lblReference.Name = "m_lblReference";
			m_lblReference.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			m_lblReference.TabIndex = 3;
			m_lblReference.Text=ResourceHandler.GetValue("AddNewDriver.Reference",Globals.GetInstance().Culture);
			m_lblReference.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));

			m_lblStartDate.Location = new System.Drawing.Point(32, 184);
			m_lblStartDate.Name = "m_lblStartDate";
			m_lblStartDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			m_lblStartDate.TabIndex = 4;
			m_lblStartDate.Text=ResourceHandler.GetValue("AddNewDriver.StartDate",Globals.GetInstance().Culture);

			m_lblFinishDate.Location = new System.Drawing.Point(32, 224);
			m_lblFinishDate.Name = "m_lblFinishDate";
			m_lblFinishDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			m_lblFinishDate.TabIndex = 5;
			m_lblFinishDate.Text=ResourceHandler.GetValue("AddNewDriver.FinishDate",Globals.GetInstance().Culture);
			m_lblFinishDate.Size=new System.Drawing.Size(110,34);


			m_lblSite.Location = new System.Drawing.Point(32, 258);
			m_lblSite.Name="m_lblFinishDate";
			m_lblSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			m_lblSite.TabIndex=5;
			m_lblSite.Text = ResourceHandler.GetValue("AddNewVehicle.Site",Globals.GetInstance().Culture);
			m_lblSite.Size = new System.Drawing.Size(110,34);
			
			this.m_cmbTitle.Location = new System.Drawing.Point(152, 16);
			this.m_cmbTitle.Name = "m_cmbTitle";
			this.m_cmbTitle.Size = new System.Drawing.Size(121, 21);
			this.m_cmbTitle.TabIndex = 1;
			m_cmbTitle.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));

			// DropDownList lets the user pick only listed items, so Save sees either an added
			// title text or an empty string.
			this.m_cmbTitle.DropDownStyle=ComboBoxStyle.DropDownList;

			m_dsFillCombo.Clear();
			// A return of 0 means the rows were loaded. Any other value skips the list and shows
			// message -186, leaving the title combo empty.
			int intRetValue = m_DrvDetailsBO.FillMasterCombo(m_strParamCode,"Title",ref m_dsFillCombo);
			if(intRetValue == 0)
			{
				for(int i =0;i<m_dsFillCombo.Tables["kt_app_param_settings"].Rows.Count;i++)
				{
					// A row is listed only when a localized text "Title.<key>" exists. For key
					// "Mrs.", the resource "Title.Mrs." is looked up, and its text (not the key)
					// becomes the item. Keys without a resource text are dropped.
					if(ResourceHandler.GetValue("Title."+m_dsFillCombo.Tables["kt_app_param_settings"].Rows[i].ItemArray[0].ToString(),Globals.GetInstance().Culture) != "")
					{
						if(!CommonFunctions.IsParamInCombo("Title",m_dsFillCombo.Tables["kt_app_param_settings"].Rows[i].ItemArray[0].ToString(),this.m_cmbTitle))
						{
							this.m_cmbTitle.Items.Add(ResourceHandler.GetValue("Title."+m_dsFillCombo.Tables["kt_app_param_settings"].Rows[i].ItemArray[0].ToString(),Globals.GetInstance().Culture));
						}
					}
				}
				string strSelectedTitle;
				//Set default value as Mr for all languages
				strSelectedTitle = "";
				strSelectedTitle = ResourceHandler.GetValue("Title.Mr.",Globals.GetInstance().Culture);
				// IndexOf returns -1 when the localized "Title.Mr." text is not among the items.
				// SelectedIndex -1 leaves nothing selected, so Save would then store an empty
				// title.
				this.m_cmbTitle.SelectedIndex = Convert.ToInt32(this.m_cmbTitle.Items.IndexOf(strSelectedTitle));
			}
			else
			{
				// Shown as information only; the form still opens with an empty title list.
				MessageBox.Show(ErrorHandler.GetErrorMessage(-186,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
			}

			this.m_txtStartDate.Location = new System.Drawing.Point(152, 176);
			this.m_txtStartDate.Name = "m_txtStartDate";
			this.m_txtStartDate.Size = new System.Drawing.Size(121, 22);
			this.m_txtStartDate.TabIndex = 5;
			// The date boxes are read-only. Their text changes only through the picker buttons or
			// when Save resets it. Save parses it back with StringToDate, so the displayed format
			// must stay one that StringToDate reads.
			this.m_txtStartDate.ReadOnly = true;
			this.m_txtStartDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			DateTime dtStartDate = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOImportWizard().GetDriverStartDate(m_strCurrentFileSource,m_intCurrentDownloadID,m_strDataStream);
			// A returned value of exactly 100000 ticks falls back to today's date. Any other
			// value, including DateTime.MinValue with 0 ticks, is shown as returned.
			if(dtStartDate.Ticks != Convert.ToInt64("100000"))
			{
				this.m_txtStartDate.Text = CommonFunctions.DateToString(dtStartDate);	
			}
			else
			{
				this.m_txtStartDate.Text = CommonFunctions.DateToString(System.DateTime.Now);
			}

			//***////START The finish date field ////////***
			this.m_txtFinishDate.Location = new System.Drawing.Point(152, 216);
			this.m_txtFinishDate.Name = "m_txtFinishDate";
			this.m_txtFinishDate.Size = new System.Drawing.Size(121, 22);
			this.m_txtFinishDate.TabIndex = 6;
			this.m_txtFinishDate.ReadOnly = true;
			this.m_txtFinishDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			// The finish box gets a fixed default date parsed with the current culture's format.
			// The no-finish box below starts checked, so this text is saved only if the user
			// unchecks it.
			this.m_txtFinishDate.Text = CommonFunctions.DateToString(DateTime.Parse("2078/12/31", System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat));
			//***////END The finish date field ////////***

			//Site Combo
			this.m_cboSite.Location = new System.Drawing.Point(152,247);
			this.m_cboSite.Name = "m_cboSite";
			this.m_cboSite.Size = new System.Drawing.Size(200,20);
			this.m_cboSite.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_cboSite.TabIndex = 8;
			this.m_cboSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			m_dsSite = new DataSet();
			// FillSiteCombo fills both the combo and m_dsSite and returns the selected site as a
			// string.
			string strSelectedSite = DBGlobals.FillSiteCombo(m_cboSite, ref m_dsSite);
            
			if (m_dsSite == null || strSelectedSite == null)
			{
				MessageBox.Show(ErrorHandler.GetErrorMessage(-151,Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Error);
			}	
			// Convert.ToInt32 turns a null string into 0. After a failed fill the site code is
			// therefore 0 rather than an exception. The caller's site code is replaced here either
			// way.
			m_intSiteCode =Convert.ToInt32(strSelectedSite);
			this.m_chkNoFinishDate.Location = new System.Drawing.Point(320, 216);
			this.m_chkNoFinishDate.Name = "m_chkNoFinishDate";
			this.m_chkNoFinishDate.TabIndex = 7;
			this.m_chkNoFinishDate.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			this.m_chkNoFinishDate.Text=ResourceHandler.GetValue("AddNewDriver.NoFinish",Globals.GetInstance().Culture);
			// The handler is attached before Checked is set to true, so this change raises
			// CheckedChanged and disables the finish box and picker from the start. Swapping the
			// two lines would leave them enabled while the box shows checked.
			this.m_chkNoFinishDate.CheckedChanged += new System.EventHandler(this.m_chkNoFinishDate_CheckChanged);
			m_chkNoFinishDate.Size=new System.Drawing.Size(170,34);
			this.m_chkNoFinishDate.Checked = true;

			this.m_txtSurname.Location = new System.Drawing.Point(152, 56);
			this.m_txtSurname.Name = "m_txtSurname";
			this.m_txtSurname.Size = new System.Drawing.Size(180, 22);
			this.m_txtSurname.TabIndex = 2;
			// The 35-character limit applies only to typing. Text prefilled from the import record
			// below is not cut to it.
			this.m_txtSurname.MaxLength = 35;
			this.m_txtSurname.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));

			this.m_txtForename.Location = new System.Drawing.Point(152, 96);
			this.m_txtForename.Name = "m_txtForename";
			this.m_txtForename.Size = new System.Drawing.Size(180, 22);
			this.m_txtForename.TabIndex = 3;
			this.m_txtForename.MaxLength = 35;
			this.m_txtForename.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));

			string[] DriverValue;
			DriverValue = m_strDataStream.Split('~');
			// Message code 202 always starts with empty name boxes. Otherwise, DC records need at
			// least 5 fields and VU or SV records at least 6, or the indexing throws. Any other
			// source leaves the names empty.
			if(m_intMessageCode != 202)
			{
				if(m_strCurrentFileSource == "DC")
				{
					// Example: for the DC record "a~b~c~Smith~John", field 3 gives surname Smith
					// and field 4 gives forename John.
					this.m_txtForename.Text = DriverValue[4].ToString();
					this.m_txtSurname.Text = DriverValue[3].ToString();
				}
				else if(m_strCurrentFileSource == "VU" || m_strCurrentFileSource == "SV")
				{
					// For VU and SV the names sit one field later. A field of only spaces gives an
					// empty box, while a non-blank field is copied with its surrounding spaces.
					if(DriverValue[5].ToString().Trim() != string.Empty)
					{
						this.m_txtForename.Text = DriverValue[5].ToString();
					}
					else
					{
						this.m_txtForename.Text = string.Empty;
					}
					if(DriverValue[4].ToString().Trim() != string.Empty)
					{
						this.m_txtSurname.Text = DriverValue[4].ToString();
					}
					else
					{
						this.m_txtSurname.Text = string.Empty;
					}
				}	
			}
			else
			{
				this.m_txtForename.Text = string.Empty;
				this.m_txtSurname.Text = string.Empty;
			}

			this.m_txtReference.Location = new System.Drawing.Point(152, 136);
			this.m_txtReference.Name = "m_txtReference";
			this.m_txtReference.Size = new System.Drawing.Size(180, 20);
			this.m_txtReference.TabIndex = 4;
			this.m_txtReference.Text = "";
			this.m_txtReference.MaxLength = 35;
			this.m_txtReference.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));

			
			this.m_cmdSave.Location = new System.Drawing.Point(240, 297);
			this.m_cmdSave.Name = "m_cmdSave";
			this.m_cmdSave.TabIndex = 13;
			this.m_cmdSave.Text=ResourceHandler.GetValue("AssignDriver.Save",Globals.GetInstance().Culture);
			this.m_cmdSave.Click += new System.EventHandler(this.m_cmdSave_Click);
			m_cmdSave.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			m_cmdSave.ForeColor = (System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]);
			m_cmdSave.Size=new System.Drawing.Size(80,23);
			this.m_cmdCancel.Location = new System.Drawing.Point(336, 297);
			this.m_cmdCancel.Name = "m_cmdCancel";
			this.m_cmdCancel.TabIndex = 14;
			this.m_cmdCancel.Text=ResourceHandler.GetValue("AssignDriver.Cancel",Globals.GetInstance().Culture);
			this.m_cmdCancel.Click += new System.EventHandler(this.m_cmdCancel_Click);
			m_cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			m_cmdCancel.ForeColor = (System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]);

			m_cmdCancel.Size=new System.Drawing.Size(80,23);
			this.m_cmdStartDatePicker.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			
			// Both picker images and the form icon are loaded from IconLocation. A missing file
			// makes the Bitmap or Icon constructor throw, and the form is not created.
			m_cmdStartDatePicker.Image = new Bitmap(Globals.GetInstance().IconLocation + "changemonth.jpg");
			this.m_cmdStartDatePicker.Click +=new EventHandler(m_cmdStartDatePicker_Click);
			m_cmdStartDatePicker.ForeColor = (System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]);
			this.m_cmdStartDatePicker.Location = new System.Drawing.Point(280,176);
			this.m_cmdStartDatePicker.Name = "m_cmdStateDatePicker";
			this.m_cmdStartDatePicker.Size = new System.Drawing.Size(32,24);
			this.m_cmdStartDatePicker.TabIndex = 6;
			this.m_cmdFinishDatePicker.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			
			m_cmdFinishDatePicker.Image = new Bitmap(Globals.GetInstance().IconLocation + "changemonth.jpg");
			this.m_cmdFinishDatePicker.Click +=new EventHandler(m_cmdFinishDatePicker_Click);
			m_cmdFinishDatePicker.ForeColor = (System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]);
			this.m_cmdFinishDatePicker.Location = new System.Drawing.Point(280,216);
			this.m_cmdFinishDatePicker.Name = "m_cmdFinishDatePicker";
			this.m_cmdFinishDatePicker.Size = new System.Drawing.Size(32,24);
			this.m_cmdFinishDatePicker.TabIndex = 16;

			this.Controls.Add(this.m_cmdFinishDatePicker);
			this.Controls.Add(this.m_cmdStartDatePicker);
			this.Controls.Add(this.m_cmdCancel);
			this.Controls.Add(this.m_cmdSave);
			
			this.Controls.Add(this.m_txtReference);
			this.Controls.Add(this.m_txtForename);
			this.Controls.Add(this.m_txtSurname);
			this.Controls.Add(this.m_chkNoFinishDate);
			this.Controls.Add(this.m_txtFinishDate);
			this.Controls.Add(this.m_txtStartDate);
			this.Controls.Add(this.m_cmbTitle);
			this.Controls.Add(this.m_lblFinishDate);
			this.Controls.Add(this.m_lblStartDate);
			this.Controls.Add(this.m_lblReference);
			this.Controls.Add(this.m_lblForename);
			this.Controls.Add(this.m_lblSurname);
			this.Controls.Add(this.m_lblTitle);
			this.Controls.Add(this.m_lblSite);
			this.Controls.Add(this.m_cboSite);

			System.Drawing.Icon Icon1 = new System.Drawing.Icon(Globals.GetInstance().IconLocation + "TISOffice.ico");
			this.Icon=Icon1;
			
			this.CenterToScreen();
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure with a message, leaving the
		/// form open: surname, forename, start date not in the future, start not after finish, then
		/// (for code 202) start against the minimum chart start date. The driver is saved only
		/// after all checks pass; the DC site notice does not stop the save.
		/// </summary>
		private void m_cmdSave_Click(object sender, System.EventArgs e)
		{
           			
			// Strips double quotes from the title text before it is compared with the resource
			// strings.
			ValidateData();
           
			DateTime dtStartDate;
            dtStartDate = new DateTime();

			VOIWDriverVehicleChart.VOIWDriver voDriver = new VOIWDriverVehicleChart.VOIWDriver();
			DBGlobals objDBGlobals = new DBGlobals();
			int p_intNewCode=0;
			// A new driver code is fetched on every press before any check runs. A press that
			// later fails validation has therefore still called GetNextValue.
			int intRetValue = objDBGlobals.GetNextValue("kf_drv_code", ref p_intNewCode);
			voDriver.DriverCode = Convert.ToString(p_intNewCode);
			// For DC imports only, a notice appears when the chosen site differs from the one held
			// in m_intSiteCode. That value comes from the constructor on the first press and from
			// the previous press afterwards. The save continues either way.
			if (m_strCurrentFileSource == "DC" 
				&& m_intSiteCode != Convert.ToInt32(DBGlobals.GetSelectedSiteCode(this.m_cboSite, this.m_dsSite)))
			{
				MessageBox.Show(ResourceHandler.GetValue("ImportWizard.AddDriver",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
			}    
			// Storing the current selection means a second press with the same site shows no
			// notice.
			m_intSiteCode =Convert.ToInt32(DBGlobals.GetSelectedSiteCode(this.m_cboSite, this.m_dsSite));
			voDriver.AssignedSite = Convert.ToString(m_intSiteCode);
			string strTitle;
			// The displayed localized text is mapped back to the stored key. For example, picking
			// the text of resource "Title.Ms." sets Title to "Ms.". A text that matches none of
			// the four resources leaves Title as the value object already had it.
			if(this.m_cmbTitle.Text.Trim() != string.Empty)
			{
				strTitle = this.m_cmbTitle.Text.Trim();
				if(this.m_cmbTitle.Text.Trim() == ResourceHandler.GetValue("Title.Mr.",Globals.GetInstance().Culture))
				{
					voDriver.Title = "Mr.";
				}
				if(this.m_cmbTitle.Text.Trim() == ResourceHandler.GetValue("Title.Mrs.",Globals.GetInstance().Culture))
				{
					voDriver.Title = "Mrs.";
				}
				if(this.m_cmbTitle.Text.Trim() == ResourceHandler.GetValue("Title.Ms.",Globals.GetInstance().Culture))
				{
					voDriver.Title = "Ms.";
				}
				if(this.m_cmbTitle.Text.Trim() == ResourceHandler.GetValue("Title.Miss",Globals.GetInstance().Culture))
				{
					voDriver.Title = "Miss";
				}
			}
			else
			{
				// DBNull.Value.ToString() yields String.Empty, so a blank title and a blank
				// reference both reach the business layer as empty strings.
				voDriver.Title = DBNull.Value.ToString();
			}
			// Single quotes are doubled, so D'Arcy is sent as D''Arcy, the escaping used inside a
			// quoted SQL string literal. The same applies to forename and reference.
			if(this.m_txtSurname.Text.Trim() != string.Empty)
				voDriver.Surname = this.m_txtSurname.Text.Trim().Replace("'","''");
			else
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.SurnameMandatory",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Information);
				// Focus moves to the empty box and the save stops; the driver code fetched above
				// is discarded.
				this.m_txtSurname.Focus();
				return;
			}
			if(this.m_txtForename.Text.Trim() != string.Empty)
				voDriver.Forename = this.m_txtForename.Text.Trim().Replace("'","''");
			else
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverDetails.ForenameMandatory",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Information);
				this.m_txtForename.Focus();
				return;
			}
			if(this.m_txtReference.Text.Trim() != string.Empty)
				voDriver.Reference = this.m_txtReference.Text.Trim().Replace("'","''");
			else
				voDriver.Reference = DBNull.Value.ToString();

			DateTime dtFinishDate;
			if(this.m_txtStartDate.Text.Trim()!="")
			{
                dtStartDate = CommonFunctions.StringToDate(this.m_txtStartDate.Text);
               
				DateTime dtFutureDate;
				dtFutureDate = System.DateTime.Now;
				// A start date later than the current moment is refused, reset to today and the
				// save stops.
				if(dtStartDate > dtFutureDate)
				{
					MessageBox.Show(ResourceHandler.GetValue("AddNewDriver.StartDtMorethanCurrent",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						MessageBoxButtons.OK,MessageBoxIcon.Information);
					this.m_txtStartDate.Text = CommonFunctions.DateToString(System.DateTime.Now);
					return;
				}

				// This check reads the finish text even when the no-finish box is checked and the
				// finish box is disabled.
				if (this.m_txtFinishDate.Text.Trim() != "")
				{
					dtFinishDate = CommonFunctions.StringToDate(this.m_txtFinishDate.Text);
					// CompareTo greater than 0 means start is strictly later, so equal dates pass.
					// On failure, start resets to today and finish is cleared, so the user must
					// pick a new finish date.
					if(dtStartDate.CompareTo(dtFinishDate) >0)
					{
						MessageBox.Show(ResourceHandler.GetValue("AddNewDriver.StartDtMore",Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							MessageBoxButtons.OK,MessageBoxIcon.Information);
						this.m_txtStartDate.Text = CommonFunctions.DateToString(System.DateTime.Now);
						this.m_txtFinishDate.Text = "";
						this.m_txtFinishDate.Focus();
						return;
					}
				}
			}
          
			// For code 202 the start date must be on or before MinimumChartStartDate. The empty if
			// branch is the accepted case; a later date shows the message with that limit appended
			// and stops.
			if(m_intMessageCode == 202)
			{
				dtStartDate = CommonFunctions.StringToDate(this.m_txtStartDate.Text);
				if(dtStartDate <= Globals.GetInstance().MinimumChartStartDate)
				{
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("ImportWizardCommon.AddNewDriverError",Globals.GetInstance().Culture) + CommonFunctions.DateToString(Globals.GetInstance().MinimumChartStartDate),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
			}

			// Dates go into the value object as the displayed text, not as DateTime values. Their
			// format is whatever DateToString or the picker produced.
			if(this.m_txtStartDate.Text.Trim() != string.Empty)
				voDriver.StartDate = this.m_txtStartDate.Text.Trim();
			// A checked no-finish box sends an empty finish date regardless of the finish text.
			if(!this.m_chkNoFinishDate.Checked)
			{
				voDriver.FinishDate =this.m_txtFinishDate.Text.Trim();
			}
			else
				voDriver.FinishDate = string.Empty;

			int intRetValue1 = 0;
			// Code 202 uses SaveAssignDriver and any other code uses SaveNewDriver, both with the
			// same arguments.
			if(m_intMessageCode != 202)
			{
				intRetValue1 = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOImportWizard().SaveNewDriver(voDriver,m_strDataStream,m_intCurrentDownloadID,m_strCurrentFileSource,m_dtCurUpdateDate,m_intImportID,m_intMessageCode);
			}
			else
			{
				intRetValue1 = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOImportWizard().SaveAssignDriver(voDriver,m_strDataStream,m_intCurrentDownloadID,m_strCurrentFileSource,m_dtCurUpdateDate,m_intImportID,m_intMessageCode);
			}
			// 0 is success. Any other value, -615 included, is turned into text with
			// GetErrorMessage and shown, and the form stays open for another try.
			if(intRetValue1 == 0)
			{
				if(m_intMessageCode != 202)
				{
					MessageBox.Show(ResourceHandler.GetValue("AddNewDriver.AddSuccessful",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				DialogResult = DialogResult.OK;
				// The globals receive the new driver code and NewDriverValues "true" before the
				// form closes, so code that opened the dialog can read them after it returns.
				Globals.GetInstance().LastSelectedDriver = Convert.ToInt32(voDriver.DriverCode);
				Globals.GetInstance().NewDriverValues = "true";	
				this.Close();
			}
			else if(intRetValue1 == -615)
			{
				MessageBox.Show(ErrorHandler.GetErrorMessage(intRetValue1,Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				MessageBox.Show(ErrorHandler.GetErrorMessage(intRetValue1,Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Closes with DialogResult Cancel without touching the driver globals; the Closing handler
		/// still sets CheckPopOpen.
		/// </summary>
		private void m_cmdCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Shows the date dialog modally and copies its date in the current date format. An empty
		/// result becomes today. Any exception shows a general error and is logged.
		/// </summary>
		private void m_cmdStartDatePicker_Click(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Start date button clicked", "m_cmdStartDatePicker", "UIAddDriver");
				DateDialog objDateDialog = new DateDialog();
				objDateDialog.ShowDialog();
				this.m_txtStartDate.Text = objDateDialog.GetDate(CommonFunctions.GetCurrentDateFormat());
				if (this.m_txtStartDate.Text == "")
				{
					this.m_txtStartDate.Text = CommonFunctions.DateToString(System.DateTime.Now);
				}
				// Dispose is skipped when an exception occurs before this line.
				objDateDialog.Dispose();
			}
			catch (Exception ex)
			{
                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message ,"m_cmdStartDatePicker_Click", "UIAddDriver");
			}

		}

		/// <summary>
		/// Same flow as the start picker. An empty choice sets the finish date to today, not back
		/// to the default, and the date is checked against the start date only when Save runs.
		/// </summary>
		private void m_cmdFinishDatePicker_Click(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Finish date button clicked", "m_cmdFinishDatePicker", "UIAddDriver");
				DateDialog objDateDialog = new DateDialog();
				objDateDialog.ShowDialog();
				this.m_txtFinishDate.Text = objDateDialog.GetDate(CommonFunctions.GetCurrentDateFormat());
				if (this.m_txtFinishDate.Text == "")
				{
					this.m_txtFinishDate.Text = CommonFunctions.DateToString(System.DateTime.Now);
				}
				objDateDialog.Dispose();
			}
			catch (Exception ex)
			{
                MessageBox.Show(ResourceHandler.GetValue("DriverDetails.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message ,"m_cmdFinishDatePicker_Click", "UIAddDriver");
			}
		}

		/// <summary>
		/// Keeps the finish box and its picker enabled only while the no-finish box is unchecked.
		/// The constructor relies on this handler running once when Checked is first set.
		/// </summary>
		private void m_chkNoFinishDate_CheckChanged(object sender, System.EventArgs e)
		{
			if (m_chkNoFinishDate.Checked)
			{
				m_txtFinishDate.Enabled = false;
				m_cmdFinishDatePicker.Enabled = false;
			}
			else
			{
				m_txtFinishDate.Enabled = true;
				m_cmdFinishDatePicker.Enabled = true;
			}



		}

		/// <summary>
		/// Runs for every close of the form, including Save's Close and the Cancel button.
		/// </summary>
		private void UIAddDriver_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Globals.GetInstance().CheckPopOpen = true;
		}
		/// <summary>
		/// Only the title text is altered here; surname, forename and reference have their quotes
		/// doubled later in Save instead.
		/// </summary>
		private void ValidateData()
		{
			Logger.GetInstance().Log("Making the text ready for saving, removing the single quotes and double quotes","ValidateData","UIADDDriver");
			this.m_cmbTitle.Text = this.m_cmbTitle.Text.Replace("\"","");
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed parts are released only when disposing is true; base.Dispose then disposes
			// the form and its child controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(488, 336);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UIAddDriver";
			this.Text=ResourceHandler.GetValue("AddNewDriver.FormName",Globals.GetInstance().Culture);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.UIAddDriver_Closing);
			this.Load += new System.EventHandler(this.UIAddDriver_Load);
		}
		#endregion

		private void UIAddDriver_Load(object sender, System.EventArgs e)
		{

		}
	}
}
