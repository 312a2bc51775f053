/*
 * Shows the stored licence-key details for one module, chosen by an index string, and checks a
 * newly entered 20-character software key before handing it on to be saved. The constructor builds
 * every control by hand, takes fonts and colours from the Globals tables and localised text from
 * ResourceHandler, and wires the Load, OK and Cancel handlers. On Load, the module row is fetched
 * through BOUtilities.GetKeyDetails1, and its columns fill read-only fields. The software number
 * comes from that row for index "1" and from a hardware dongle for any other index. OK re-checks
 * the stored key's checksum, then decodes the new key and tests its length, last character,
 * module, checksum, major version, software number and expiry. It works out start and end dates
 * and passes everything to the UISoftwareKeyUtility supplied by the caller, which saves it. Load
 * must have run before OK, because OK reads dsKeyScreen and dtUserDT, which Load fills.
 */
#region NameSpaces
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;

#endregion

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UISoftwareKey.
	/// </summary>
	public class UISoftwareKey : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblAddress;
		private System.Windows.Forms.Label lblHeading1;
		private System.Windows.Forms.Label lblHeading2;
		private System.Windows.Forms.TextBox txtSoftwareKey;
		private System.Windows.Forms.TextBox txtVersion;
		private System.Windows.Forms.TextBox txtInstallDate;
		private System.Windows.Forms.TextBox txtSoftwareNumber;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.TextBox txtModuleId;
		private System.Windows.Forms.Label lblSoftwareKey;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblInstallDate;
		private System.Windows.Forms.Label lblSoftwareNumber;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblModuleId;
		/// <summary>
		/// Module index kept as text. It is compared with "1", "3" and "4" to pick a branch, and
		/// converted to a number to match characters 7 and 8 of the decoded key.
		/// </summary>
		string m_index;
		/// <summary>
		/// Filled by UISoftwareKey_Load. cmdOk_Click reads columns 0 and 2 of the first KT_MODULE
		/// row from it, so Load must have filled it before OK is pressed.
		/// </summary>
		DataSet dsKeyScreen = new DataSet();
		DataSet dsKeyScreen1 = new DataSet();
		/// <summary>
		/// Upper-cased key text. cmdOk_Click compares it with the stored key to reject a repeat,
		/// then passes it to the utility.
		/// </summary>
		string strSoftwareKey;
		/// <summary>
		/// Start of the validity window. cmdOk_Click sets it to the key's start date, or to today
		/// for a key that is started on entry.
		/// </summary>
		DateTime dtStartDate;
		/// <summary>
		/// End of the validity window: the start date plus the decremented day count from the key.
		/// </summary>
		DateTime dtEndDate;
		/// <summary>
		/// Characters 20 and 21 of the decoded new key. For index "3" and "4" it is converted to an
		/// integer and compared with the company's user limit.
		/// </summary>
		public string strConcurrentUser = null;  
		/// <summary>
		/// Receives the validated values and performs the save. Only the two-argument constructor
		/// sets it; the parameterless one leaves it null.
		/// </summary>
		UISoftwareKeyUtility m_ObjUISoftwareKeyUtil;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;

        /// <summary>
        /// Raw KF_UPDATE_DATE text from the loaded row. dtUserDT holds its parsed value, which is
        /// forwarded unchanged to SoftwareKey.
        /// </summary>
        string dtUser;
        DateTime dtUserDT;

       /// <summary>
        /// Constructor
       /// </summary>
        public UISoftwareKey()
        {
        }
		/// <summary>
		/// Builds the whole form in code rather than through InitializeComponent. It stores the
		/// index and the utility, creates the controls, styles each one, adds them to panel1, and
		/// wires the handlers. The parameterless constructor above builds none of this, so a form
		/// made with it has no controls and no Load handler.
		/// </summary>
		public UISoftwareKey(string index,UISoftwareKeyUtility inSoftwareKeyUtil)
		{
			m_index=index;
			m_ObjUISoftwareKeyUtil=inSoftwareKeyUtil;
           
            // Reads the embedded images for cmdCancel and pictureBox1 from the resources tied to
            // this form type. If either resource is missing, GetObject returns null and the cast
            // gives a control with no image.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UISoftwareKey));
			this.panel1 = new System.Windows.Forms.Panel();
            this.lblHeading2 = new System.Windows.Forms.Label();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.txtSoftwareKey = new System.Windows.Forms.TextBox();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.txtInstallDate = new System.Windows.Forms.TextBox();
            this.txtSoftwareNumber = new System.Windows.Forms.TextBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtModuleId = new System.Windows.Forms.TextBox();
            this.lblSoftwareKey = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblInstallDate = new System.Windows.Forms.Label();
            this.lblSoftwareNumber = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblModuleId = new System.Windows.Forms.Label();
            this.lblHeading1 = new System.Windows.Forms.Label();
            // Layout is suspended while dozens of properties are set, and resumed at the end of
            // the constructor, so the form lays out once instead of after every change.
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblHeading2);
            this.panel1.Controls.Add(this.cmdOk);
            this.panel1.Controls.Add(this.cmdCancel);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lblAddress);
            this.panel1.Controls.Add(this.txtSoftwareKey);
            this.panel1.Controls.Add(this.txtVersion);
            this.panel1.Controls.Add(this.txtInstallDate);
            this.panel1.Controls.Add(this.txtSoftwareNumber);
            this.panel1.Controls.Add(this.txtDescription);
            this.panel1.Controls.Add(this.txtModuleId);
            this.panel1.Controls.Add(this.lblSoftwareKey);
            this.panel1.Controls.Add(this.lblVersion);
            this.panel1.Controls.Add(this.lblInstallDate);
            this.panel1.Controls.Add(this.lblSoftwareNumber);
            this.panel1.Controls.Add(this.lblDescription);
            this.panel1.Controls.Add(this.lblModuleId);
            this.panel1.Controls.Add(this.lblHeading1);
            // The negative Y offset shifts the panel's content up by 14 pixels inside the
            // 469-pixel-high client area.
            this.panel1.Location = new System.Drawing.Point(8, -14);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(360, 472);
            this.panel1.TabIndex = 1;
            // 
            // lblHeading2
            // 
            this.lblHeading2.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblHeading2.ForeColor = (System.Drawing.Color)KISCAN.Common.Globals.GetInstance().FontColour["Content"];
            this.lblHeading2.Location = new System.Drawing.Point(0, 48);
            this.lblHeading2.Name = "lblHeading2";
            this.lblHeading2.Size = new System.Drawing.Size(360, 23);
            this.lblHeading2.TabIndex = 0;
            this.lblHeading2.Text = KISCAN.Common.ResourceHandler.GetValue("UtilitySoftwareKey.heading2", KISCAN.Common.Globals.GetInstance().Culture);
            this.lblHeading2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // cmdOk
            // 
            this.cmdOk.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdOk.ForeColor = (System.Drawing.Color)KISCAN.Common.Globals.GetInstance().FontColour["ContentNavBar"];
            // The image file is loaded from the global icon folder plus the file name. If the file
            // cannot be read, the Bitmap constructor throws and the form cannot be built.
            this.cmdOk.Image = new System.Drawing.Bitmap(KISCAN.Common.Globals.GetInstance().IconLocation+"save.ICO");
            this.cmdOk.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdOk.Location = new System.Drawing.Point(88, 400);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 40);
            this.cmdOk.TabIndex = 1;
            this.cmdOk.Text = KISCAN.Common.ResourceHandler.GetValue("DriverDetails.Save", KISCAN.Common.Globals.GetInstance().Culture);
            this.cmdOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // OK runs the full validation and save in cmdOk_Click. Cancel just closes the form.
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdCancel.ForeColor = (System.Drawing.Color)KISCAN.Common.Globals.GetInstance().FontColour["ContentNavBar"];
            this.cmdCancel.Image = ((System.Drawing.Image)(resources.GetObject("cmdCancel.Image")));
            this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdCancel.Location = new System.Drawing.Point(192, 400);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 40);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = KISCAN.Common.ResourceHandler.GetValue("UtilitySoftwareKey.Cancel", KISCAN.Common.Globals.GetInstance().Culture);
            this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(56, 336);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // lblAddress
            // 
            this.lblAddress.Location = new System.Drawing.Point(88, 304);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(208, 80);
            this.lblAddress.TabIndex = 17;
            this.lblAddress.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAddress.ForeColor = (System.Drawing.Color)KISCAN.Common.Globals.GetInstance().FontColour["Content"];
            this.lblAddress.Text = KISCAN.Common.ResourceHandler.GetValue("UtilitySoftwareKey.address", KISCAN.Common.Globals.GetInstance().Culture);
            // 
            // txtSoftwareKey
            // 
            this.txtSoftwareKey.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtSoftwareKey.Location = new System.Drawing.Point(160, 256);
            // Typing and pasting are capped at 20 characters, which is the exact length
            // cmdOk_Click demands, so only shorter input reaches that length check.
            this.txtSoftwareKey.MaxLength = 20;
            this.txtSoftwareKey.Name = "txtSoftwareKey";
            this.txtSoftwareKey.Size = new System.Drawing.Size(200, 23);
            this.txtSoftwareKey.TabIndex = 12;
            // 
            // txtVersion
            // 
            this.txtVersion.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtVersion.Location = new System.Drawing.Point(160, 224);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(200, 23);
            this.txtVersion.TabIndex = 11;
            // 
            // txtInstallDate
            // 
            this.txtInstallDate.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtInstallDate.Location = new System.Drawing.Point(160, 192);
            this.txtInstallDate.Name = "txtInstallDate";
            this.txtInstallDate.Size = new System.Drawing.Size(200, 23);
            this.txtInstallDate.TabIndex = 10;
            // 
            // txtSoftwareNumber
            // 
            this.txtSoftwareNumber.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtSoftwareNumber.Location = new System.Drawing.Point(160, 160);
            this.txtSoftwareNumber.Name = "txtSoftwareNumber";
            this.txtSoftwareNumber.Size = new System.Drawing.Size(200, 23);
            this.txtSoftwareNumber.TabIndex = 9;

            // txtDescription
            // 
            this.txtDescription.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtDescription.Location = new System.Drawing.Point(160, 128);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(200, 23);
            this.txtDescription.TabIndex = 8;
            
            // txtModuleId
            // 
            this.txtModuleId.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtModuleId.Location = new System.Drawing.Point(160, 96);
            this.txtModuleId.Name = "txtModuleId";
            this.txtModuleId.Size = new System.Drawing.Size(99, 23);
            this.txtModuleId.TabIndex = 7;

            // 
            // lblSoftwareKey
            // 
            this.lblSoftwareKey.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSoftwareKey.ForeColor = (System.Drawing.Color)KISCAN.Common.Globals.GetInstance().FontColour["Content"];
            this.lblSoftwareKey.Location = new System.Drawing.Point(8, 264);
            this.lblSoftwareKey.Name = "lblSoftwareKey";
            this.lblSoftwareKey.Size = new System.Drawing.Size(165, 30);
            this.lblSoftwareKey.TabIndex = 6;
            this.lblSoftwareKey.Text = KISCAN.Common.ResourceHandler.GetValue("UtilitySoftwareKey.SoftwareKey", KISCAN.Common.Globals.GetInstance().Culture);
            // 
            // lblVersion
            // 
            this.lblVersion.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblVersion.ForeColor = (System.Drawing.Color)KISCAN.Common.Globals.GetInstance().FontColour["Content"];
            this.lblVersion.Location = new System.Drawing.Point(8, 232);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(184, 16);
            this.lblVersion.TabIndex = 5;
            this.lblVersion.Text =KISCAN.Common.ResourceHandler.GetValue("softwareKeypopup.version",KISCAN.Common.Globals.GetInstance().Culture);
            // 
            // lblInstallDate
            // 
            this.lblInstallDate.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblInstallDate.ForeColor = (System.Drawing.Color)KISCAN.Common.Globals.GetInstance().FontColour["Content"];
            this.lblInstallDate.Location = new System.Drawing.Point(8, 200);
            this.lblInstallDate.Name = "lblInstallDate";
            this.lblInstallDate.Size = new System.Drawing.Size(184, 16);
            this.lblInstallDate.TabIndex = 4;
            this.lblInstallDate.Text = KISCAN.Common.ResourceHandler.GetValue("softwareKeypopup.InstallDate",KISCAN.Common.Globals.GetInstance().Culture);
            // 
            // lblSoftwareNumber
            // 
            this.lblSoftwareNumber.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSoftwareNumber.ForeColor = (System.Drawing.Color)KISCAN.Common.Globals.GetInstance().FontColour["Content"];
            this.lblSoftwareNumber.Location = new System.Drawing.Point(8, 165);
            this.lblSoftwareNumber.Name = "lblSoftwareNumber";
            this.lblSoftwareNumber.Size = new System.Drawing.Size(165, 30);
            this.lblSoftwareNumber.TabIndex = 3;
            this.lblSoftwareNumber.Text = KISCAN.Common.ResourceHandler.GetValue("RevokeKeypopup.softwareNumber",KISCAN.Common.Globals.GetInstance().Culture);
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblDescription.ForeColor = (System.Drawing.Color)KISCAN.Common.Globals.GetInstance().FontColour["Content"];
            this.lblDescription.Location = new System.Drawing.Point(8, 136);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(184, 16);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = KISCAN.Common.ResourceHandler.GetValue("softwareKeypopup.Desc",KISCAN.Common.Globals.GetInstance().Culture);
            // 
            // lblModuleId
            // 
            this.lblModuleId.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblModuleId.ForeColor = (System.Drawing.Color)KISCAN.Common.Globals.GetInstance().FontColour["Content"];
            this.lblModuleId.Location = new System.Drawing.Point(8, 104);
            this.lblModuleId.Name = "lblModuleId";
            this.lblModuleId.Size = new System.Drawing.Size(184, 16);
            this.lblModuleId.TabIndex = 1;
            this.lblModuleId.Text = KISCAN.Common.ResourceHandler.GetValue("RevokeKeypopup.ModuleId",KISCAN.Common.Globals.GetInstance().Culture);
            // 
            // lblHeading1
            // 
            this.lblHeading1.Font = new System.Drawing.Font(Convert.ToString(KISCAN.Common.Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(KISCAN.Common.Globals.GetInstance().FontSize["Content"]), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblHeading1.ForeColor = (System.Drawing.Color)KISCAN.Common.Globals.GetInstance().FontColour["Content"];
            this.lblHeading1.Location = new System.Drawing.Point(0, 24);
            this.lblHeading1.Name = "lblHeading1";
            this.lblHeading1.Size = new System.Drawing.Size(360, 23);
            this.lblHeading1.TabIndex = 18;
            this.lblHeading1.Text = KISCAN.Common.ResourceHandler.GetValue("UtilitySoftwareKey.heading1",KISCAN.Common.Globals.GetInstance().Culture);
            this.lblHeading1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UISoftwareKey
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(376, 469);
            this.ControlBox = true;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UISoftwareKey";
            // The window icon is also read from the icon folder at construction time. A missing
            // file throws here.
            Icon icon =new Icon(KISCAN.Common.Globals.GetInstance().IconLocation+"TISOffice.ico");
            Icon=icon;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = KISCAN.Common.ResourceHandler.GetValue("UtilitySoftwareKey.SoftKey",KISCAN.Common.Globals.GetInstance().Culture);
            // Data is loaded when the form is first shown, not in the constructor, so every
            // control already exists when the fields are filled.
            this.Load += new System.EventHandler(this.UISoftwareKey_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            // Called last and does nothing; all setup is done above.
            InitializeComponent();

		}

		/// <summary>
		/// Left empty; the constructor performs all control creation itself.
		/// </summary>
		private void InitializeComponent()
		{
		}

        /// <summary>
        /// Event Handler for UI Software Key
        /// </summary>
		private void UISoftwareKey_Load(object sender, System.EventArgs e)
		{   
            // Any exception, such as a missing KT_MODULE table, no rows, or an unparsable date,
            // ends in the catch below with a generic load message. Fields that were already filled
            // keep their values.
            try
            {
                // Tooltips are set up before the data fetch, so they still work when the fetch
                // fails.
                ToolTipUsage();
                Logger.GetInstance().Log("Software key added is displayed in the datagrid", "SoftwareKey", "UISoftwareKeyUtility.cs");
                BOUtilities objBOSoftKey = new BOUtilities();
                // Returns a status code. On success, dsKeyScreen holds a KT_MODULE table, read by
                // position: 0 is the module id, 1 the description suffix, 2 the software number, 3
                // the install date and 4 the version.
                int iRetValue = objBOSoftKey.GetKeyDetails1(m_index, ref dsKeyScreen);
                if (iRetValue == (int)EDTMErrors.LLE_EXEC_SUCCESS)
                {
                    txtModuleId.Text = Convert.ToString(dsKeyScreen.Tables["KT_MODULE"].Rows[0][0]);
                    txtModuleId.ReadOnly = true;
                    // The description is the localised resource named "Module." plus column 1. For
                    // example, a column value of X looks up the key "Module.X".
                    txtDescription.Text = ResourceHandler.GetValue("Module." + dsKeyScreen.Tables["KT_MODULE"].Rows[0][1], Globals.GetInstance().Culture);
                    txtDescription.ReadOnly = true;

                    int SoftFlag = objBOSoftKey.GetKeyDetails1(m_index, ref dsKeyScreen1);
                    if (SoftFlag == (int)EDTMErrors.LLE_EXEC_SUCCESS)
                    {
                        string moduleID = Convert.ToString(dsKeyScreen1.Tables["KT_MODULE"].Rows[0][1]);
                    }
                    // For index "1" the software number comes from column 2 of the stored row.
                    // Every other index reads it from the dongle or from the server.
                    if (m_index == "1")
                    {
                        txtSoftwareNumber.Text = Convert.ToString(dsKeyScreen.Tables["KT_MODULE"].Rows[0][2]);
                    }
                    else
                    {
                        String dongleNumber=null;
                        // If the local dongle answers the ping, the word at address 0 is read from
                        // it. Otherwise FindDongleOnServer fills dongleNumber by reference.
                        int dongleFlag = objBOSoftKey.PingDongle();
                        if (dongleFlag == (int)EDTMErrors.LLE_EXEC_SUCCESS)
                        {
                            ushort word_1 = 0;
                            ushort adr = 0;
                            ushort retval = 0;
                            // The number shown is the value returned through retval, formatted as
                            // decimal text; for example, 4660 appears as "4660".
                            word_1 = Superpro.RNBOsproRead(Superpro.packet, adr, ref retval);
                            dongleNumber = retval.ToString();
                        }
                        else
                        {
                            int i = objBOSoftKey.FindDongleOnServer(ref dongleNumber);
                        }
                        // If neither lookup set dongleNumber it is still null, and assigning null
                        // to a TextBox's Text shows an empty field.
                        txtSoftwareNumber.Text = dongleNumber;
                    }
                    txtSoftwareNumber.ReadOnly = true;
                    // Column 3 is converted to a DateTime and shown in the application's own date
                    // format through CommonFunctions.DateToString.
                    DateTime d = Convert.ToDateTime(dsKeyScreen.Tables["KT_MODULE"].Rows[0][3]);
                    string crDate = CommonFunctions.DateToString(d);                      // Datetime to String   
                    txtInstallDate.Text = crDate;
                    txtInstallDate.ReadOnly = true;
                    txtVersion.Text = Convert.ToString(dsKeyScreen.Tables["KT_MODULE"].Rows[0][4]);
                    txtVersion.ReadOnly = true;

                    // KF_UPDATE_DATE is read by column name and parsed with the current culture. A
                    // value that cannot be parsed throws into the catch.
                    dtUser=dsKeyScreen.Tables["KT_MODULE"].Rows[0]["KF_UPDATE_DATE"].ToString();
                    dtUserDT=Convert.ToDateTime(dtUser);
                    // The stored key is placed in the entry box. Pressing OK without editing it
                    // submits the stored key, which the repeat check in cmdOk_Click then rejects.
                    txtSoftwareKey.Text = dsKeyScreen.Tables["KT_MODULE"].Rows[0]["KF_SOFTWARE_KEY"].ToString();
                }
                else
                {
                    // On a failed fetch, the status code is turned into a localised message. The
                    // fields stay empty and editable.
                    Logger.GetInstance().Log("Error :+" + "Problem with Loading " +  " Software Key details", "UISoftwareKey_Load", "UISoftwareKey.cs");
                    MessageBox.Show(ErrorHandler.GetErrorMessage(iRetValue, Globals.GetInstance().Culture),  ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error :" + exp.Message, "UISoftwareKey_Load", "UISoftwareKey.cs");
                MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.load",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}
        /// <summary>
        /// Cancel the UI Software Key
        /// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Closes the form without calling the utility, so nothing is saved.
			this.Close();
		}
        /// <summary>
        /// Save Details of  UI Software Key 
        /// </summary>
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			// The outer catch handles anything the inner blocks do not, including failures in the
			// stored-key check and in SoftwareKey or SaveKeyDetails. It shows the validate message
			// and leaves the form open.
			try
			{
				Logger.GetInstance().Log("Software key validates","cmdOk_Click", "UISoftwareKeyUtility.cs");
				DataSet ds=new DataSet();
				BOUtilities objBOSoftKey = new BOUtilities();
				// The stored key is taken from a fresh fetch, not from dsKeyScreen, so it reflects
				// the database at the moment of the click. If the result has no KT_MODULE table,
				// the indexing on the next line throws into the outer catch.
				int iRetValue = objBOSoftKey.GetKeyDetails1(m_index, ref ds);
				string oldKey = ds.Tables["KT_MODULE"].Rows[0]["KF_SOFTWARE_KEY"].ToString();	
			
				// An empty stored key skips the integrity check, so the first key ever entered for
				// a module is not blocked here.
				if ( oldKey!="")
				{
					// The stored key is decoded in three steps: base32 to bytes, decompression to
					// hex text, then hex to plain characters. At least 28 characters are needed,
					// because the checksum is read from positions 24 to 27.
					Byte[] myKeyBytes = Base32.FromBase32String(oldKey);
					String passKey = EncryptionHandler.Decompress(myKeyBytes);
					passKey = EncryptionHandler.ConvertFromHex(passKey);
					string OldConcUser = passKey.Substring(22, 2);
					string oldDongle = passKey.Substring(0, 6);
					string moduleId = passKey.Substring(6, 1);
					string oldDaysVal = passKey.Substring(7, 2);
					string crDate = passKey.Substring(9,6);
					string oldVersion= passKey.Substring(15, 4);
					string chk = passKey.Substring(20, 2);
					string UserVersion = passKey.Substring(19, 1);
					// The parts are joined in the order 0-5, 6, 7-8, 9-14, 15-18, 19, 20-21,
					// 22-23, which rebuilds characters 0 to 23 exactly as they were. The checksum
					// therefore covers the first 24 characters and is compared with characters 24
					// to 27.
					string chkSumData = oldDongle + moduleId + oldDaysVal + crDate + oldVersion + UserVersion + chk + OldConcUser;
					string checkSum = EncryptionHandler.CheckSum(chkSumData); 
					string passCheckKey = passKey.Substring(24, 4);
					// A stored key whose checksum does not match stops the whole save before the
					// new key is examined.
					if (!checkSum.Equals(passCheckKey))
					{
						Logger.GetInstance().Log("Old key has been manipulated in database","cmdOk_Click", "UISoftwareKey.cs");
						MessageBox.Show(ResourceHandler.GetValue("SoftwareKey.InvalidOldKey",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return; 
					}
				}
				//Decrypt software key

				string softSoftwareNumber = null;
				string moduleSoftwareNumber =null;
				string versionNumber = null;
				string moduleID = null;
				string daysValue = null;
				string concurrentUser = null;
				string softBytes = null;
				string multiple = null;
				string keyDate = null;
				int decimal1 = 0;
				int userVersion = 0;
				int dayCount = 0;
				DateTime passKeyDate = new DateTime();   //Start Date From Key
				DateTime dtNow1 = new DateTime();      //Reference Date
				DateTime runningDate = new DateTime(); //Calculated RunningDate
				String ApplKeySWNo=System.Convert.ToString(dsKeyScreen.Tables["KT_MODULE"].Rows[0][1]);
				try 
				{
					// Empty input gets its own message and returns before any decoding.
					if (txtSoftwareKey.Text == "")
					{
						MessageBox.Show(ResourceHandler.GetValue("SoftwareKeypopup.empty",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						txtSoftwareKey.Text = "";
						txtSoftwareKey.Focus();
						return; 
					}
					// The key is upper-cased with the invariant culture, so lowercase input
					// decodes the same as uppercase and the result does not depend on the user's
					// locale.
					strSoftwareKey = txtSoftwareKey.Text.ToUpper(CultureInfo.InvariantCulture);
					// Exactly 20 characters are required, because the text box limits input to 20
					// and shorter input cannot be a full key.
					if (strSoftwareKey.Length != 20)
					{	
						Logger.GetInstance().Log("Software key is of incorrect length", "cmdOk_Click","UISoftwareKey");
						MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.invalid",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				    // The last character, index 19, must be 'A' or 'B', or the key is rejected as
				    // invalid before it is decoded.
				    if (!(strSoftwareKey[19] == 'A' || strSoftwareKey[19] == 'B'))
					{	
						Logger.GetInstance().Log("Software key is of incorrect length", "cmdOk_Click","UISoftwareKey");
						MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.invalid",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					// Uses the same three decoding steps as the stored key.
					byte[] myBytes = Base32.FromBase32String(strSoftwareKey);
					softBytes = EncryptionHandler.Decompress(myBytes);				
					softBytes = EncryptionHandler.ConvertFromHex(softBytes);
					// Only results longer than 28 characters are rejected here. A shorter result
					// makes one of the Substring calls below throw ArgumentOutOfRangeException,
					// which the catch turns into the same invalid-key message.
					if (softBytes.Length > 28) //length of soft bytes is 28 chars
					{	
						Logger.GetInstance().Log("Decrypted key is of incorrect length", "cmdOk_Click", "UISoftwareKey");
						MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.invalid",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					//Extract software number, version, module id value
					softSoftwareNumber = softBytes.Substring(0, 6);
					concurrentUser = softBytes.Substring(6,1);
					versionNumber = softBytes.Substring(7, 2);
					keyDate  = softBytes.Substring(9,6);
					daysValue = softBytes.Substring(15, 4);
					strConcurrentUser = softBytes.Substring(20, 2);
					string keyUserVersion = softBytes.Substring(22, 2);
					string passCheckKeyVal = softBytes.Substring(24, 4);
					multiple = softBytes.Substring(19, 1);
									
					try
					{
						// The index and characters 7 and 8 must be equal as numbers, so index "3"
						// matches "03". Text that is not numeric throws FormatException, and the
						// bare catch shows the invalid message.
						decimal1 = System.Convert.ToInt16(m_index);
						int passKeyModuleID = System.Convert.ToInt16(versionNumber);
						if (decimal1 != passKeyModuleID)
						{
							MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.invalid",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
					catch 
					{
						MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.invalid",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					// As with the stored key, this joins characters 0 to 23 in their original
					// order, and their checksum must equal characters 24 to 27.
					string chkSumData = softSoftwareNumber + concurrentUser + versionNumber + keyDate + daysValue + multiple + strConcurrentUser + keyUserVersion;
					string checkSum = EncryptionHandler.CheckSum(chkSumData);    //Check sum 
					if (checkSum.Equals(passCheckKeyVal))
					{
						// checkVersion reads the installed executable's major version. When it
						// returns false it has already shown its own message, so the handler
						// returns silently.
						bool checkVers =checkVersion(ref userVersion);
						if (checkVers == true)
						{
							// The key's two-digit version must equal the file's major version; for
							// example, "05" matches 5. A mismatch shows the VersionProb notice.
							if (System.Convert.ToInt32(keyUserVersion).Equals(userVersion))
							{
								// The day count is reduced by one. A key carrying "0030" gets an
								// end date 29 days after its start, and the string becomes "29". A
								// count of "0000" becomes -1, which fails the iday >= 0 tests
								// later.
								int day = System.Convert.ToInt32(daysValue);
								day--;
								daysValue = System.Convert.ToString(day);
								// The mode digit must be 0 or 1. Any other digit clears the entry.
								// A character that is not a digit throws and is reported as
								// invalid by the catch.
								dayCount = System.Convert.ToInt32(multiple);
                                if (dayCount != 1 && dayCount != 0)     
								{
                                    MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.invalid", Globals.GetInstance().Culture),
                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);								
									txtSoftwareKey.Text = "";
									txtSoftwareKey.Focus();
									return;
								}
								// In mode 1, the number to compare against is column 2 of the
								// loaded row. For indexes other than "1" it is first passed
								// through BOLogin.DongleNumber.
								if (dayCount == 1)	//For multiple module like scan module
								{                                    
									moduleSoftwareNumber =System.Convert.ToString(dsKeyScreen.Tables["KT_MODULE"].Rows[0][2]);
									if (m_index != "1") 
									{
										moduleSoftwareNumber =new BOLogin().DongleNumber(moduleSoftwareNumber);
									}
								}
								moduleID = System.Convert.ToString(dsKeyScreen.Tables["KT_MODULE"].Rows[0][0]);
								dtNow1 = DateTime.Now;    
								//Passkey Date Modification.
								string Day = keyDate.Substring(0,2);

							    int Day1=Convert.ToInt32(Day);
							    string month = keyDate.Substring(2,2);

							    int month1=Convert.ToInt32(month);
							    string yr="20"+keyDate.Substring(4,2);

							    int year1=Convert.ToInt32(yr);
							    DateTime dtKey = new DateTime(year1,month1 ,Day1);
							    // Formatting and re-parsing runs the date through the
							    // application's date format, giving a date with a zero time of
							    // day.
							    String yrstr=CommonFunctions.DateToString(dtKey);

							    DateTime StrtDate=CommonFunctions.StringToDate(yrstr); 
							    
								passKeyDate = StrtDate; 
								dtStartDate = passKeyDate;										
								runningDate = dtNow1; 
								// In mode 0, a start date after now keeps the key's start and ends
								// that many days later. A start date in the past moves the start
								// to now, so the full count runs from today. For example, a key
								// dated ten days ago with 29 days ends 29 days after now.
								if (dayCount == 0)
								{
									if (passKeyDate.CompareTo(runningDate) > 0)
									{
										runningDate = passKeyDate.AddDays(Convert.ToDouble(daysValue));
										dtEndDate = runningDate;
									}
									else
									{
										if (passKeyDate.CompareTo(runningDate) < 0)
										{
											dtStartDate = runningDate;										
											runningDate = runningDate.AddDays(Convert.ToDouble(daysValue));
											dtEndDate = runningDate;										
										}
										else
										{
											runningDate = runningDate.AddDays(Convert.ToDouble(daysValue));
											dtEndDate = runningDate; 										
										}
									} 
								}
								else
								{
									// In mode 1, the end date always counts from the key's own
									// start date, whatever today's date is.
									runningDate = passKeyDate.AddDays(Convert.ToDouble(daysValue));
									dtEndDate = runningDate;
								}
							}
							else
							{
								MessageBox.Show(ResourceHandler.GetValue("SoftwareKey.VersionProb",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
						}
						else
						{
							return;
						}
					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.invalid",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
				catch (Exception exp)
				{
					Logger.GetInstance().Log("Error: " + exp.Message, "cmdOk_Click", "UISoftwareKey");
					MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.invalid",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtSoftwareKey.Focus();
					return;
				}
				
				//perform the checks
				try 
				{
					// A parse failure or a missing table in this second block shows the expiry
					// message instead.
					int iday=System.Convert.ToInt32(daysValue);
					int iDecimal1=System.Convert.ToInt32(versionNumber);
					int moduleIdnumber=System.Convert.ToInt32(moduleID);
					// Both dates are cut to midnight, so the expiry test compares whole days.
					passKeyDate = new DateTime(passKeyDate.Year,passKeyDate.Month,passKeyDate.Day,0,0,0);  // Start Date
					DateTime runningDate1=new DateTime(dtNow1.Year,dtNow1.Month,dtNow1.Day,0,0,0);//System Date
					DataSet ds1=new DataSet();
					// Column 0 of the status row is compared with the entered key. An exact match
					// is treated as entering the same key again and is rejected at the else branch
					// below.
					int iRetValue1 = objBOSoftKey.GetSatusDetails(m_index, ref ds1);
					string softSoftKeySoftNumber = Convert.ToString(ds1.Tables["KT_MODULE"].Rows[0][0]);
					bool iValue1 = strSoftwareKey.Equals(softSoftKeySoftNumber);
					if(!iValue1)                                  //same key has not been entered again
					{
						//Check for software number match only if the dongle is connected
						if(dayCount == 1)                         //Multiple modules like 2,3,4
						{
							if(m_index != "1")					  //Non basic modules
							{
								BOUtilities bo=new BOUtilities();
								int iTry=0;
								// The global dongle number seeds the by-ref argument, and
								// PingDongleKey may replace it. On success, the replaced value
								// becomes the number compared with the key.
								string OutDongleNum=Globals.GetInstance().DongleNumber;
								Logger.GetInstance().Log("Calling function PingDongleKey","cmdOk_Click", "UISoftwareKey");
								int iRetVal=bo.PingDongleKey(ref OutDongleNum);
								Logger.GetInstance().Log("Function PingDongleKey returned: "+iRetVal,"cmdOk_Click", "UISoftwareKey");
								if(iRetVal==(int)EDTMErrors.LLE_EXEC_SUCCESS)
								{
									moduleSoftwareNumber=OutDongleNum;
								}	
								if(iRetVal!=(int)EDTMErrors.LLE_EXEC_SUCCESS)
								{		
									string OutNum=Globals.GetInstance().DongleNumber;
									Logger.GetInstance().Log("Calling function FindDongle","cmdOk_Click", "UISoftwareKey");
									// If the ping fails, FindDongle is given the key's software
									// number. Each failure code shows its own message, and a
									// client-server communication failure returns without one.
									// Every code other than success still falls to the
									// ConnectDongle message below.
									iTry=bo.FindDongle(softSoftwareNumber, ref OutNum);
									Logger.GetInstance().Log("Function FindDongle returned: "+iTry,"cmdOk_Click", "UISoftwareKey");
									switch (iTry)
									{
										case ((int)EDTMErrors.LLE_EXEC_SUCCESS): 
										{ 	
											moduleSoftwareNumber=OutNum;
											break;
										}
										case ((int)EDTMErrors.LLE_EXEC_FAIL): 
										{ 	
											MessageBox.Show(ResourceHandler.GetValue("dongle.initalise",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
											break;
										}
										case ((int)EDTMErrors.LLE_DONGLE_NOT_FOUND): 
										{ 	
											MessageBox.Show(ResourceHandler.GetValue("dongle.find",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
											break;
										}
										case ((int)EDTMErrors.LLE_DONGLE_NUMBER_NULL): 
										{
											break;
										}
										case ((int)EDTMErrors.LLE_CANNOT_READ): 
										{ 
											MessageBox.Show(ResourceHandler.GetValue("dongle.Read",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
											break;
										}
										case ((int)EDTMErrors.LLE_CANNOT_RELEASE): 
										{
											MessageBox.Show(ResourceHandler.GetValue("dongle.Release",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
											break;
										}
										case ((int)EDTMErrors.LLE_CLIENT_SERVER_COMM_FAILS):
										{
											return;
										}
										case ((int)EDTMErrors.LLE_SUPERPRO_PROBLEM):
										{
											MessageBox.Show(ResourceHandler.GetValue("packet.initalise",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
											break;
										}
									}
								}
								// Only a dongle found by the ping or by FindDongle lets validation
								// go on. Indexes "3" and "4" then also check the concurrent-user
								// count.
								if(iRetVal==(int)EDTMErrors.LLE_EXEC_SUCCESS ||iTry==(int)EDTMErrors.LLE_EXEC_SUCCESS)
								{
									if(m_index=="4"||m_index=="3")
									{
										string MaxUser=null;
										// If the company maximum is available, the key's user
										// count must not exceed it; for example, a maximum of 5
										// and a key value of 06 is rejected. If the maximum cannot
										// be read, the key must allow exactly one user.
										int flag=new BOUtilities().MaxUsersCompany(ref MaxUser);
										if(flag==(int)EDTMErrors.LLE_EXEC_SUCCESS)
										{
											int iUser=System.Convert.ToInt32(strConcurrentUser);
											int maxUserCount=System.Convert.ToInt32(MaxUser);
											if(maxUserCount < iUser)
											{
												Logger.GetInstance().Log("Number of Concurrent users is either incorrect or exceeds the number of Concurrent Users for Company Module", "cmdOk_Click", "UISoftwareKey");
												if(m_index=="4")
												{
													MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.MaxUser",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
												}
												else
												{
													MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.MaxUserDR",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
												}
												return;
											}
										}
										else
										{
											int iUser=System.Convert.ToInt32(strConcurrentUser);
											if(iUser!=1)
											{
												MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.ScannerUsers",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
												return;
											}
										}
									}
								}
								else
								{
									MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.ConnectDongle",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
								Logger.GetInstance().Log("Matching Key Details for module other than Basic in production mode", "cmdOk_Click", "UISoftwareKey");
								// All four must hold: the dongle or stored number equals the key's
								// number, the stored module id equals the key's module number, the
								// day count is at least 0, and the start date plus the days is
								// today or later. For example, a key whose start plus 29 days is
								// yesterday fails.
								if ((moduleSoftwareNumber.Equals(softSoftwareNumber))&&(moduleIdnumber==iDecimal1)&&(iday >=0)&&(passKeyDate.AddDays(iday) >= runningDate1))
								{
									Logger.GetInstance().Log("Details matched successfully", "cmdOk_Click", "UISoftwareKey");
								}
								else
								{
									Logger.GetInstance().Log("Entered key is incorrect", "cmdOk_Click", "UISoftwareKey");
									Logger.GetInstance().Log("Application Software Number: " + moduleSoftwareNumber, "cmdOk_Click", "UISoftwareKey");
									Logger.GetInstance().Log("Key Software Number: " + softSoftwareNumber, "cmdOk_Click", "UISoftwareKey");
									Logger.GetInstance().Log("Application Module ID: " + moduleIdnumber, "cmdOk_Click", "UISoftwareKey");
									Logger.GetInstance().Log("Key Module ID: " + iDecimal1, "cmdOk_Click", "UISoftwareKey");
									Logger.GetInstance().Log("Key Validity Duration: " + iday, "cmdOk_Click", "UISoftwareKey");
									MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.notcorrect",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						
									txtSoftwareKey.Focus();
									return;
								}
							}
							// Index "1" in mode 1 passes if either the stored column-2 number or
							// the dongle number equals the key's number, with the same module,
							// day-count and expiry tests.
							if(m_index =="1")									//Basic Scan Module
							{
								Logger.GetInstance().Log("Matching Key Details for Basic Production Key", "cmdOk_Click","UISoftwareKey");
								String dongleSoftNumber=null;
								// A ping result of LLE_DONGLE_PING_FAILS triggers the server
								// lookup. Any other result, including success, reads address 0
								// from the local dongle.
								int i=new BOUtilities().PingDongleKey(ref dongleSoftNumber);
								if(i==(int)EDTMErrors.LLE_DONGLE_PING_FAILS)
								{
									i=new BOUtilities().FindDongleOnServer(ref dongleSoftNumber);
								}
								else
								{
									ushort word_1 = 0;
									ushort adr = 0;
									ushort retval = 0;
									word_1 = Superpro.RNBOsproRead(Superpro.packet, adr, ref retval);
									dongleSoftNumber = retval.ToString();
								}
								if(i==(int)EDTMErrors.LLE_EXEC_SUCCESS)
								{								
									// The number is reordered through BOLogin.DongleNumber only
									// when the status is success. Because of the short-circuit OR
									// below, a stored-number match skips the dongle comparison,
									// and a null dongle number otherwise throws into the
									// expiry-message catch.
									dongleSoftNumber=new BOLogin().DongleNumber(dongleSoftNumber);      // if we change the no. order of the DTAM number to make it compativle with standard dongle numbers
								}
								if((moduleSoftwareNumber.Equals(softSoftwareNumber)||dongleSoftNumber.Equals(softSoftwareNumber))&&(moduleIdnumber==iDecimal1)&&(iday >=0)&&(passKeyDate.AddDays(iday) >= runningDate1))
								{
									Logger.GetInstance().Log("Entered key is correct", "cmdOk_Click", "UISoftwareKey");
								}
								else
								{
									Logger.GetInstance().Log("Entered key is incorrect", "cmdOk_Click", "UISoftwareKey");
									Logger.GetInstance().Log("Application Software Number: " + moduleSoftwareNumber, "cmdOk_Click", "UISoftwareKey");
									Logger.GetInstance().Log("Key Software Number: " + softSoftwareNumber, "cmdOk_Click", "UISoftwareKey");
									MessageBox.Show(ResourceHandler.GetValue("SoftwareKeyPopup.IncorrectBasicPKey",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						
									txtSoftwareKey.Focus();
									return;		
								}
							}
						}
						// Mode 0 keys must carry the fixed six-character software number below,
						// the matching module number and a non-negative day count. No comparison
						// with today is made here; their window was set from today earlier.
						if(dayCount == 0)						//Basic Modules
						{
							string softwareNumber="111111";
							Logger.GetInstance().Log("Matching demo key details", "cmdOk_Click", "UISoftwareKey");
							if ((softwareNumber.Equals(softSoftwareNumber))&&(moduleIdnumber==iDecimal1)&&(iday >=0))
							{
								Logger.GetInstance().Log("Entered key is correct", "cmdOk_Click", "UISoftwareKey");
							}
							else
							{
								Logger.GetInstance().Log("Application Module ID: " + moduleIdnumber, "cmdOk_Click", "UISoftwareKey");
								Logger.GetInstance().Log("Key Module ID: " + iDecimal1, "cmdOk_Click", "UISoftwareKey");
								MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.notcorrect",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
								txtSoftwareKey.Focus();
								return;
							}
						}
					}
					else	//software key has been entered again
					{
						Logger.GetInstance().Log("Same software key has been entered again", "cmdOk_Click", "UISoftwareKey");
						MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.again",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						txtSoftwareKey.Focus();
						return;
					}
				}
				catch (Exception exp)
				{
					Logger.GetInstance().Log("Error: " + exp.Message, "cmdOk_Click", "UISoftwareKey");
					MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.expire",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtSoftwareKey.Focus();
					
					return;
				}
				// The validated values go to the utility, including the mode digit, the
				// decremented day count and the version read from the executable. The form closes
				// only after SoftwareKey and SaveKeyDetails both return; if either throws, the
				// outer catch keeps the form open.
				m_ObjUISoftwareKeyUtil.SoftwareKey(strSoftwareKey,dtStartDate,dtEndDate,dayCount,dtUserDT,strConcurrentUser,daysValue,userVersion,softSoftwareNumber);
				m_ObjUISoftwareKeyUtil.SaveKeyDetails();
				this.Close();
			}

			catch(Exception exp)
			{
			Logger.GetInstance().Log("Error :"+exp.Message,"cmdOk_Click","UISoftwareKey.cs");
			MessageBox.Show(ResourceHandler.GetValue("softwareKeypopup.validate",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
		}
        /// <summary>
        /// Attaches OK and Cancel tooltips only when Settings["Hint"] converts to true. Delays are
        /// in milliseconds, and ShowAlways makes tips appear even when the form is not active. A
        /// missing or non-boolean setting throws into the catch, which shows a plain message box.
        /// </summary>
        private void ToolTipUsage()
        {
            try
            {

                Logger.GetInstance().Log("Software key added is displayed in the datagrid", "ToolTipUsage", "UISoftwareKeyUtility.cs");
                bool showHint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
                if (showHint)
                {
                    ToolTip tt=new ToolTip();
                    tt.AutoPopDelay=5000;
                    tt.InitialDelay=100;
                    tt.ReshowDelay=500;
                    tt.ShowAlways=true;
                    tt.SetToolTip(this.cmdOk,ResourceHandler.GetValue("UtilitySoftwareKey.okToolTip",Globals.GetInstance().Culture));
                    tt.SetToolTip(this.cmdCancel,ResourceHandler.GetValue("UtilitySoftwareKey.CancelToolTip",Globals.GetInstance().Culture));

                }
            }
            catch (Exception exp)
            {
                Logger.GetInstance().Log("Error :" + exp.Message, "ToolTipUsage", "UIGeneralCompanySetting.cs");
                MessageBox.Show(ResourceHandler.GetValue("UtilitySoftwareKey.tooltip",Globals.GetInstance().Culture));
            }
        }
		public bool  checkVersion( ref int iClientMajorVersion)
		{
			System.Diagnostics.FileVersionInfo fvi;
			string path1=RegistryHandler.ReadValueLM("TISOffice_HOME","SOFTWARE\\QUARIREX\\TISOffice\\Common");
			string path2="TISOffice.exe";
			path1=path1+"\\Bin\\"+path2;
			try
			{
				fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(path1);
			}
			catch (Exception error)
			{
				Logger.GetInstance().Log("CheckMajorVersionClient"+ error.Message , "Main", "Startup");
				MessageBox.Show(ResourceHandler.GetValue("startup.CheckMajorClient",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			iClientMajorVersion = fvi.FileMajorPart;
			return true;
		}
       
	}
}
