/*
 * Shows a dialog that adds a vehicle taken from an import data stream to the master data, or
 * records another of three handling options chosen by radio buttons. The constructor builds every
 * control in code and reads the registration from the tilde-separated data stream. It then fills
 * the site combo through DBGlobals and the transport-type combo through BOMasterData, and picks a
 * default transport type from the global settings. Save gathers the form fields and further stream
 * values into a VOIWAddVehicle and takes a new vehicle code. It then hands these, with the
 * download, import and site identifiers and the radio option, to BOImportWizard.SaveNewVehicle.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOIWDriverVehicleChart;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI {
	/// <summary>
	/// Modal-style form whose constructor does all layout and data loading; InitializeComponent
	/// only sets form-level properties and wires the Closing and Load events.
	/// </summary>
	public class UIAddVehicle : Form {
		/// <summary>
		/// instrDataStream is a '~'-separated record whose field positions depend on
		/// instrFileSource ("VU", "SV" or "DC"); the site code argument is stored but replaced
		/// later by the site combo's value.
		/// </summary>
		public UIAddVehicle(string instrDataStream, int intDownloadID, int inintSiteCode, string instrFileSource, DateTime m_dtCurUpdateDate, int inintImportID) {
			InitializeComponent();
			dsFillCombo = new DataSet();
			m_strDataStream = instrDataStream;
			m_intCurrentDownloadID = intDownloadID;
			m_intCurrentSiteCode = inintSiteCode;
			m_strCurrentFileSource = instrFileSource;
			m_dtCurrentUpdateDate = m_dtCurUpdateDate;
			m_intImportID = inintImportID;
			dsFillCombo = new DataSet();

			// create new controls --------------------
			m_cmdSave = new Button();
			m_cmdCancel = new Button();
			panelAddVehicle = new Panel();
			m_lblRegistration = new Label();
			m_lblReference = new Label();
			m_lblType = new Label();
			m_lblDescription = new Label();
			m_lblSite = new Label();
			m_txtRegistration = new TextBox();
			m_txtReference = new TextBox();
			m_txtDescription = new TextBox();
			m_cboTransportType = new ComboBox();
			m_cboSite = new ComboBox();

			m_rdbtnPrompt = new RadioButton();
			m_rdbtnIgnore = new RadioButton();
			m_rdbtnBlank = new RadioButton();

			// Layout is suspended on the panel and the form while controls are configured, and
			// resumed once all controls are added.
			panelAddVehicle.SuspendLayout();
			SuspendLayout();

			m_rdbtnIgnore.Location = new System.Drawing.Point(16, 16);

			m_rdbtnIgnore.Name = "m_rdbtnIgnore";
			m_rdbtnIgnore.Size = new System.Drawing.Size(500, 24);
			m_rdbtnIgnore.TabIndex = 4;
			m_rdbtnIgnore.Visible = true;
			m_rdbtnIgnore.Text = ResourceHandler.GetValue("AddVehicle.Ignore", Globals.GetInstance().Culture);
			// Every control gets the same "Content" font from Globals, with the size converted
			// from the settings value to float points.
			m_rdbtnIgnore.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// The radio handlers ignore the sender's Checked state, so each one runs whenever its
			// button is either checked or unchecked.
			m_rdbtnIgnore.CheckedChanged += m_rdbtnIgnore_CheckChanged;

			m_rdbtnBlank.Location = new System.Drawing.Point(16, 48);

			m_rdbtnBlank.Name = "m_rdbtnBlank";
			m_rdbtnBlank.Size = new System.Drawing.Size(500, 26);
			m_rdbtnBlank.TabIndex = 4;
			m_rdbtnBlank.Text = ResourceHandler.GetValue("AddVehicle.Blank", Globals.GetInstance().Culture);
			m_rdbtnBlank.Visible = true;

			m_rdbtnBlank.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_rdbtnBlank.CheckedChanged += m_rdbtnBlank_CheckChanged;

			m_rdbtnPrompt.Location = new System.Drawing.Point(16, 80);

			m_rdbtnPrompt.Name = "m_rdbtnPrompt";
			m_rdbtnPrompt.Size = new System.Drawing.Size(500, 26);
			m_rdbtnPrompt.TabIndex = 4;
			// Prompt is checked before its CheckedChanged handler is attached at the end of this
			// block, so no handler runs here and the panel keeps its default enabled state.
			m_rdbtnPrompt.Checked = true;
			m_rdbtnPrompt.Text = ResourceHandler.GetValue("AddVehicle.Prompt", Globals.GetInstance().Culture);
			m_rdbtnPrompt.Visible = true;
			m_rdbtnPrompt.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_rdbtnPrompt.CheckedChanged += m_rdbtnPrompt_CheckChanged;

			//m_cmdCancel
			m_cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_cmdCancel.Location = new System.Drawing.Point(209, 293);
			m_cmdCancel.Name = "m_cmdCancel";
			m_cmdCancel.TabIndex = 24;
			m_cmdCancel.Text = ResourceHandler.GetValue("AddNewVehicle.ButtonCancel", Globals.GetInstance().Culture);
			m_cmdCancel.Click += m_cmdCancel_Click;
			m_cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// The colour setting is cast straight to Color, so the "Content" entry must hold a
			// System.Drawing.Color.
			m_cmdCancel.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			m_cmdCancel.Size = new System.Drawing.Size(80, 23);


			//m_cmdSave
			m_cmdSave.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_cmdSave.Location = new System.Drawing.Point(113, 293);


			m_cmdSave.Name = "m_cmdSave";
			m_cmdSave.TabIndex = 23;
			m_cmdSave.Text = ResourceHandler.GetValue("AddNewVehicle.ButtonSave", Globals.GetInstance().Culture);
			m_cmdSave.Click += m_cmdSaveClick;
			m_cmdSave.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_cmdSave.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			m_cmdSave.Size = new System.Drawing.Size(80, 23);

			//panelAddVehicle
			panelAddVehicle.Controls.Add(m_cboTransportType);
			panelAddVehicle.Controls.Add(m_cboSite);
			panelAddVehicle.Controls.Add(m_lblSite);
			panelAddVehicle.Controls.Add(m_txtDescription);
			panelAddVehicle.Controls.Add(m_txtReference);
			panelAddVehicle.Controls.Add(m_txtRegistration);
			panelAddVehicle.Controls.Add(m_lblDescription);
			panelAddVehicle.Controls.Add(m_lblType);
			panelAddVehicle.Controls.Add(m_lblReference);
			panelAddVehicle.Controls.Add(m_lblRegistration);

			// The panel groups the vehicle detail fields so the radio handlers can enable or
			// disable them all at once.
			panelAddVehicle.Location = new System.Drawing.Point(16, 100);


			panelAddVehicle.Name = "panelAddVehicle";
			panelAddVehicle.Size = new System.Drawing.Size(380, 180);
			panelAddVehicle.TabIndex = 25;

			//m_lblRegistration
			m_lblRegistration.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_lblRegistration.Location = new System.Drawing.Point(16, 16);


			m_lblRegistration.Size = new System.Drawing.Size(100, 23);

			m_lblRegistration.Name = "lblRegistration";
			m_lblRegistration.TabIndex = 0;
			m_lblRegistration.Text = ResourceHandler.GetValue("AddNewVehicle.Registration", Globals.GetInstance().Culture);

			//m_lblReference
			m_lblReference.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_lblReference.Location = new System.Drawing.Point(16, 50);
			m_lblReference.Name = "lblReference";
			m_lblReference.Size = new System.Drawing.Size(100, 23);

			m_lblReference.TabIndex = 1;
			m_lblReference.Text = ResourceHandler.GetValue("AddNewVehicle.Reference", Globals.GetInstance().Culture);

			//m_lblType
			m_lblType.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			m_lblType.Location = new System.Drawing.Point(16, 84);


			m_lblType.Size = new System.Drawing.Size(100, 23);

			m_lblType.Name = "lblType";
			m_lblType.TabIndex = 2;
			m_lblType.Text = ResourceHandler.GetValue("AddNewVehicle.Type", Globals.GetInstance().Culture);

			//m_lblDescription
			m_lblDescription.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			m_lblDescription.Location = new System.Drawing.Point(16, 118);

			m_lblDescription.Name = "lblDescription";

			m_lblType.Size = new System.Drawing.Size(100, 23);


			m_lblDescription.TabIndex = 3;
			m_lblDescription.Text = ResourceHandler.GetValue("AddNewVehicle.Description", Globals.GetInstance().Culture);

			//m_lblSite
			m_lblSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));


			m_lblSite.Location = new System.Drawing.Point(16, 152);

			m_lblSite.Name = "lblSite";
			m_lblSite.Size = new System.Drawing.Size(110, 34);


			m_lblSite.TabIndex = 3;
			m_lblSite.Text = ResourceHandler.GetValue("AddNewVehicle.Site", Globals.GetInstance().Culture);

			//m_txtRegistration
			m_txtRegistration.Location = new System.Drawing.Point(166, 16);


			m_txtRegistration.Name = "txtRegistration";
			m_txtRegistration.Size = new System.Drawing.Size(200, 20);


			m_txtRegistration.TabIndex = 4;
			m_txtRegistration.Text = "";

			m_txtRegistration.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			// The registration is read-only because it comes from the data stream, not from the
			// user.
			m_txtRegistration.ReadOnly = true;
			// Fields are split on '~'; e.g. a "VU" stream "A~REG1~X" puts "REG1" in the box. For
			// "DC" the registration is the seventh field, index 6. Any other source leaves the box
			// empty.
			var strarrDataValues = m_strDataStream.Split('~').ToArray();
			if (m_strCurrentFileSource == "VU" || m_strCurrentFileSource == "SV") {
				m_txtRegistration.Text = strarrDataValues[1];
			} else if (m_strCurrentFileSource == "DC") {
				m_txtRegistration.Text = strarrDataValues[6];
			}

			//m_txtReference
			m_txtReference.Location = new System.Drawing.Point(166, 50);


			m_txtReference.Name = "txtReference";
			m_txtReference.Size = new System.Drawing.Size(200, 20);


			m_txtReference.TabIndex = 5;


			m_txtReference.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_txtReference.Text = "";
			// MaxLength 35 limits typed input only; the text is trimmed and quote-doubled again at
			// save time.
			m_txtReference.MaxLength = 35;

			//m_txtDescription
			m_txtDescription.Location = new System.Drawing.Point(166, 112);


			m_txtDescription.Name = "m_txtDescription";
			m_txtDescription.Size = new System.Drawing.Size(200, 20);


			m_txtDescription.TabIndex = 6;
			m_txtDescription.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			m_txtDescription.Text = "";
			m_txtDescription.MaxLength = 255;

			//m_cboTransportType
			m_cboTransportType.Location = new System.Drawing.Point(166, 81);


			m_cboTransportType.Name = "m_cboTransportType";
			m_cboTransportType.Size = new System.Drawing.Size(128, 20);


			// DropDownList means the combo accepts only items in its list, so setting Text later
			// selects a matching item rather than free text.
			m_cboTransportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;


			m_cboTransportType.TabIndex = 7;
			m_cboTransportType.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			//m_cboSite
			m_cboSite.Location = new System.Drawing.Point(166, 143);

			m_cboSite.Name = "m_cboSite";
			m_cboSite.Size = new System.Drawing.Size(200, 20);


			m_cboSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;


			m_cboSite.TabIndex = 8;
			m_cboSite.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)(Convert.ToDouble(Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			//Fill Site
			m_dsSite = new DataSet();
			// FillSiteCombo fills m_cboSite and m_dsSite and returns a site code as a string; a
			// null dataset or result shows an error message, but construction carries on.
			string strSite = DBGlobals.FillSiteCombo(m_cboSite, ref m_dsSite);
			if (m_dsSite == null || strSite == null) {
				MessageBox.Show(ErrorHandler.GetErrorMessage(-151, Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// The current site code becomes the value returned by FillSiteCombo; a null string
			// converts to 0 here. Save compares the user's later selection against this value.
			m_intCurrentSiteCode = Convert.ToInt32(strSite);

			//Show the Transport Types based on Settings
			m_VehDetailsBO = new BOMasterData();
			// GetParamCode returns "-1" on failure; after the error message the code still calls
			// FillMasterCombo with that value.
			strParamCode = m_VehDetailsBO.GetParamCode("Application");
			if (strParamCode == "-1") {
				MessageBox.Show(ErrorHandler.GetErrorMessage(-452,
 Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",
 Globals.GetInstance().Culture), MessageBoxButtons.OK,
 MessageBoxIcon.Error);
			}

			// The dataset is cleared so FillMasterCombo fills fresh tables on each construction.
			dsFillCombo.Clear();
			dsFillCombo.Clear();
			iRetValue = m_VehDetailsBO.FillMasterCombo(strParamCode, "TransportType",
				ref dsFillCombo);
			// FillMasterCombo returns 0 on success; any other value shows an error and leaves the
			// transport combo empty.
			if (iRetValue == 0) {
				for (int intTrans = 0; intTrans < dsFillCombo.Tables["kt_app_param_settings"].Rows.Count; intTrans++) {
					// The first column of each kt_app_param_settings row is turned into a resource
					// key, e.g. "Goods" becomes "TransportType.Goods". Rows whose localized text
					// is empty are skipped.
					if (ResourceHandler.GetValue
							("TransportType." + dsFillCombo.Tables["kt_app_param_settings"].Rows[intTrans].ItemArray[0].ToString(), Globals.GetInstance().Culture) != "") {
						// A localized name is added only when CommonFunctions.IsParamInCombo
						// returns false for that value and this combo.
						if (!CommonFunctions.IsParamInCombo("TransportType", dsFillCombo.Tables["kt_app_param_settings"].Rows[intTrans].
									ItemArray[0].ToString(), m_cboTransportType)) {
							m_cboTransportType.Items.Add(ResourceHandler.GetValue("TransportType." + dsFillCombo.Tables["kt_app_param_settings"].Rows[intTrans].ItemArray[0].ToString(), Globals.GetInstance().Culture));
						}
					}
				}
			} else {
				MessageBox.Show(ErrorHandler.GetErrorMessage(-186,
 Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",
 Globals.GetInstance().Culture), MessageBoxButtons.OK,
 MessageBoxIcon.Error);
			}

			// The default transport type follows a fixed priority, Others first, then Goods, then
			// Passenger. If none of the settings is true, no item is preselected.
			if (Convert.ToBoolean(Globals.GetInstance().Settings["Others"])) {
				m_cboTransportType.Text = ResourceHandler.GetValue("TransportType.Others", Globals.GetInstance().Culture);
			} else if (Convert.ToBoolean(Globals.GetInstance().Settings["Goods"])) {
				m_cboTransportType.Text = ResourceHandler.GetValue("TransportType.Goods", Globals.GetInstance().Culture);
			} else if (Convert.ToBoolean(Globals.GetInstance().Settings["Passenger"])) {
				m_cboTransportType.Text = ResourceHandler.GetValue("TransportType.Passenger", Globals.GetInstance().Culture);
			}


			//UIAddVehicle
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			Controls.Add(panelAddVehicle);
			Controls.Add(m_rdbtnBlank);
			Controls.Add(m_rdbtnIgnore);
			Controls.Add(m_rdbtnPrompt);
			Controls.Add(m_cmdSave);
			Controls.Add(m_cmdCancel);
			panelAddVehicle.ResumeLayout(false);
			ResumeLayout(false);

			var icon = new System.Drawing.Icon(Globals.GetInstance().IconLocation + "TISOffice.ico");
			this.Icon = icon;
			// For "VU" sources only the Prompt option stays enabled, so saving always sends option
			// 1 for them.
			if (m_strCurrentFileSource == "VU") {
				m_rdbtnBlank.Enabled = false;
				m_rdbtnIgnore.Enabled = false;
			}
		}

		#region Global Declaration
		/// <summary>
		/// Raw '~'-separated import record; both the constructor and Save index into it by
		/// position.
		/// </summary>
		string m_strDataStream;
		int m_intCurrentDownloadID;
		/// <summary>
		/// Starts as the constructor argument, is overwritten by FillSiteCombo's result, then by
		/// the combo selection on save.
		/// </summary>
		int m_intCurrentSiteCode;
		int m_intSiteCode;
		DBMaster m_DBMaster = new DBMaster();
		/// <summary>
		/// Holds the kt_app_param_settings table used to build the transport-type list.
		/// </summary>
		DataSet dsFillCombo;
		#endregion

		#region Windows Form Designer generated code


		private Button m_cmdSave;
		private Button m_cmdCancel;
		private Panel panelAddVehicle;
		private Label m_lblRegistration;
		private Label m_lblReference;
		private Label m_lblType;
		private Label m_lblDescription;
		private Label m_lblSite;
		private ComboBox m_cboSite;
		private TextBox m_txtRegistration;
		private TextBox m_txtReference;
		private TextBox m_txtDescription;
		private ComboBox m_cboTransportType;
		private System.ComponentModel.Container components = null;
		private BOMasterData m_VehDetailsBO;
		private VOVehicle m_VehicleVO;
		private RadioButton m_rdbtnPrompt;
		private RadioButton m_rdbtnIgnore;
		private RadioButton m_rdbtnBlank;
		int iRetValue;
		string strParamCode;
		private string m_strCurrentFileSource;
		DateTime m_dtCurrentUpdateDate;
		int m_intImportID;
		/// <summary>
		/// Backing data for m_cboSite; GetSelectedSiteCode reads it to map the selected item to a
		/// site code.
		/// </summary>
		private DataSet m_dsSite;

		#endregion

		// <summary>
		// Clean up any resources being used.
		// </summary>
		protected override void Dispose(bool disposing) {
			// Owned components are released only on an explicit Dispose, not during finalization.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		// <summary>
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		// </summary>
		private void InitializeComponent() {
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new System.Drawing.Size(420, 340);
			this.Name = "UIAddVehicle";
			Text = ResourceHandler.GetValue("AddVehicle.FormName", Globals.GetInstance().Culture);
			CenterToScreen();
			Closing += UIAddVehicle_Closing;
			Load += UIAddVehicle_Load;
		}

		private void UIAddVehicle_Load(object sender, EventArgs e) {
		}
		#endregion

		/// <summary>
		/// Builds a VOIWAddVehicle from the form and the data stream, then saves it through
		/// BOImportWizard. On failure the form stays open so the user can try again.
		/// </summary>
		private void m_cmdSaveClick(object sender, EventArgs e) {
			ValidateData();
			var objVOAddVehicle = new VOIWAddVehicle();
			var objDBGlobals = new DBGlobals();
			int vehicleCode = 0;
			// The new vehicle code is read from the ref argument vehicleCode, not from the return
			// value.
			int newVehCode = objDBGlobals.GetNextValue("kf_veh_code", ref vehicleCode);
			objVOAddVehicle.VehicleCode = Convert.ToString(vehicleCode);

			// For "VU" sources, picking a site other than the one loaded into the combo shows an
			// information message; the save still continues with the picked site.
			if (m_strCurrentFileSource == "VU" && m_intCurrentSiteCode != Convert.ToInt32(DBGlobals.GetSelectedSiteCode(m_cboSite, m_dsSite))) {
				MessageBox.Show(ResourceHandler.GetValue("ImportWizard.AddDriver", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",
								 Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			// From here on the selected site is the one saved, both in AssignedSite and in the
			// SaveNewVehicle call.
			m_intCurrentSiteCode = Convert.ToInt32(DBGlobals.GetSelectedSiteCode(m_cboSite, m_dsSite));

			if (m_txtReference.Text.Trim() != string.Empty) {
				// Each single quote is doubled, the SQL literal escaping convention, e.g. "AB'12"
				// becomes "AB''12".
				objVOAddVehicle.ReferenceNo = m_txtReference.Text.Trim().Replace("'", "''");
			} else {
				// DBNull.Value.ToString() yields an empty string, so empty fields are stored as
				// empty text in the value object.
				objVOAddVehicle.ReferenceNo = DBNull.Value.ToString();
			}
			if (m_txtRegistration.Text.Trim() != string.Empty) {
				objVOAddVehicle.VehRegNo = m_txtRegistration.Text.Trim().Replace("'", "''");
			}
			if (m_cboTransportType.Text.Trim() != string.Empty) {
				objVOAddVehicle.TransportType = m_cboTransportType.Text.Trim();
			} else {
				objVOAddVehicle.TransportType = DBNull.Value.ToString();
			}
			objVOAddVehicle.AssignedSite = Convert.ToString(m_intCurrentSiteCode);
			// The localized transport name is mapped back to a numeric type by comparing
			// upper-cased, invariant-culture text: Goods is "1", Passenger "2", Others "3". Any
			// other text leaves VehicleType unset.
			if (objVOAddVehicle.TransportType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ResourceHandler.GetValue("TransportType.Goods", Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture)) {
				objVOAddVehicle.VehicleType = "1";
			} else if (objVOAddVehicle.TransportType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ResourceHandler.GetValue("TransportType.Passenger", Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture)) {
				objVOAddVehicle.VehicleType = "2";
			} else if (objVOAddVehicle.TransportType.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ResourceHandler.GetValue("TransportType.Others", Globals.GetInstance().Culture).ToUpper(System.Globalization.CultureInfo.InvariantCulture)) {
				objVOAddVehicle.VehicleType = "3";
			} 

			if (m_txtDescription.Text.Trim() != string.Empty) {
				objVOAddVehicle.Description = m_txtDescription.Text.Trim().Replace("'", "''");
			} else {
				objVOAddVehicle.Description = DBNull.Value.ToString();
			}

			//UpdateUser
			objVOAddVehicle.UpdateUser = Globals.UserCode;


			var boMasterData = new BOMasterData();

			// Issue state comes from a different field per source: index 2 for "VU"/"SV" and index
			// 18 for "DC". GetVehDrvCountryCode turns that value into a country code.
			var dataStreamValues = m_strDataStream.Split('~').ToArray();
			if (m_strCurrentFileSource == "VU" || m_strCurrentFileSource == "SV") {
				if (dataStreamValues[2].ToString() != null || dataStreamValues[2].ToString() != string.Empty) {
					objVOAddVehicle.IssueState = boMasterData.GetVehDrvCountryCode(dataStreamValues[2].ToString());
				} else {
					objVOAddVehicle.IssueState = DBNull.Value.ToString();
				}
			} else if (m_strCurrentFileSource == "DC") {
				if (dataStreamValues[18].ToString() != null || dataStreamValues[18].ToString() != string.Empty) {
					objVOAddVehicle.IssueState = boMasterData.GetVehDrvCountryCode(dataStreamValues[18].ToString());
				} else {
					objVOAddVehicle.IssueState = DBNull.Value.ToString();
				}
			}

			// Maps the radio choice to the option code passed to SaveNewVehicle: Blank is 3,
			// Ignore 2 and Prompt 1. The value stays 0 only if no button is checked.
			int vehAddOptions = 0;
			if (m_rdbtnBlank.Checked == true) {
				vehAddOptions = 3;
			} else if (m_rdbtnIgnore.Checked == true) {
				vehAddOptions = 2;
			} else if (m_rdbtnPrompt.Checked == true) {
				vehAddOptions = 1;
			} 

			var objBOImportWizard = new BOImportWizard();
			// All import context from the constructor goes in alongside the value object; a return
			// of 0 means success.
			int iRetVal = objBOImportWizard.SaveNewVehicle(objVOAddVehicle, m_intCurrentSiteCode, m_intCurrentDownloadID, m_strCurrentFileSource, m_dtCurrentUpdateDate, m_intImportID, vehAddOptions);

			if (iRetVal == 0) {
				MessageBox.Show(ResourceHandler.GetValue("AddNewVehicle.AddSuccessful", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
				// A successful save closes the form with DialogResult.Cancel, the same result the
				// Cancel button gives.
				DialogResult = DialogResult.Cancel;
				Close();
			} else {
				MessageBox.Show(ResourceHandler.GetValue("AddNewVehicle.AddFailure", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#region AddMethods
		/// <summary>
		/// This Function Takes care of the readiness of the data before Save
		/// </summary>
		private void ValidateData() {
			Logger.GetInstance().Log("Making the text ready for saving, removing the single quotes and double quotes", "ValidateData", "UIADDDriver");
		}
		#endregion

		/// <summary>
		/// Event Handler for Cancel Button Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_cmdCancel_Click(object sender, EventArgs e) {
			// Closing the form also raises Closing, which sets the global pop-up flag.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void UIAddVehicle_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Runs for every close path: Cancel, a successful Save, or the window's close box.
			Globals.GetInstance().CheckPopOpen = true;
		}
		private void m_rdbtnPrompt_CheckChanged(object sender, EventArgs e) {
			// Prompt enables the detail panel so registration, reference, type, description and
			// site can be edited.
			panelAddVehicle.Enabled = true;

		}
		private void m_rdbtnIgnore_CheckChanged(object sender, EventArgs e) {
			// Ignore and Blank disable the detail panel, but Save still reads its current values.
			panelAddVehicle.Enabled = false;
		}
		private void m_rdbtnBlank_CheckChanged(object sender, EventArgs e) {
			panelAddVehicle.Enabled = false;
		}
	}
}
