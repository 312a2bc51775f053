/*
 * Shows a fixed dialog that derives a confirmation key from a revocation key and saves it against
 * the record identified by m_index. The constructor stores the index and revocation key before
 * building the controls, because the Load handler reads both. On load, BOUtilities.ConfirmationKey
 * fills a DataSet whose first KT_MODULE row fills the read-only module fields. The revocation key
 * is decoded, its fields are rearranged with the current date into a new checksummed string, and
 * that string is encoded back into strConfirm. The OK button closes the form, saves strConfirm
 * through BOUtilities.SaveConfirmationDetails and, on success, exits the application.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIConfimationKey.
	/// </summary>
	public class UIConfimationKey : System.Windows.Forms.Form
	{
		#region Controls

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblConfimationKey;
		private System.Windows.Forms.Label lblRevocationKey;
		private System.Windows.Forms.Label lblSoftwareKey;
		private System.Windows.Forms.Label lblSoftwareNumber;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblModuleId;
		/// <summary>
		/// Record key passed to BOUtilities both when loading the module row and when saving the
		/// confirmation key.
		/// </summary>
		private string m_index;
		private System.Windows.Forms.TextBox txtModuleId;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.TextBox txtConfirmationKey;
		private System.Windows.Forms.TextBox txtRevocationKey;
		private System.Windows.Forms.TextBox txtSoftwareKey;
		private System.Windows.Forms.TextBox txtSoftwareNumber;
		private System.Windows.Forms.TextBox txtDescription;
		private UIRevocation m_objUIRevocKey;
		private System.Windows.Forms.Label lblAddress;
		private System.Windows.Forms.Label lblHeader;
		private string m_strRevocationkey;

		/// <summary>
		/// Set only by the Load handler's success path and read by cmdOk_Click, so it stays null if
		/// loading failed.
		/// </summary>
		public string strConfirm;

		#endregion
		#region Constructor

		/// <summary>
		/// Builds no controls and leaves the index and revocation key null.
		/// </summary>
		public UIConfimationKey()
		{
		}

		/// <summary>
		/// Fields are assigned before InitializeComponent so they are already set when the Load
		/// event, wired inside it, runs.
		/// </summary>
		public UIConfimationKey(string index,UIRevocation inRevocation,string strRevocationkey)
		{
			m_strRevocationkey = strRevocationkey;
			m_index = index;
			m_objUIRevocKey = inRevocation;
			InitializeComponent();
			
		}
		#endregion
		#region InitializeComponent
		/// <summary>
		/// Every font and colour comes from the Globals FontName, FontSize and FontColour tables
		/// under the keys "Content" or "ContentNavBar", and every caption comes from
		/// ResourceHandler for the current Culture.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UIConfimationKey));
			this.panel1 = new System.Windows.Forms.Panel();
			this.cmdOk = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblAddress = new System.Windows.Forms.Label();
			this.txtConfirmationKey = new System.Windows.Forms.TextBox();
			this.txtRevocationKey = new System.Windows.Forms.TextBox();
			this.txtSoftwareKey = new System.Windows.Forms.TextBox();
			this.txtSoftwareNumber = new System.Windows.Forms.TextBox();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.txtModuleId = new System.Windows.Forms.TextBox();
			this.lblConfimationKey = new System.Windows.Forms.Label();
			this.lblRevocationKey = new System.Windows.Forms.Label();
			this.lblSoftwareKey = new System.Windows.Forms.Label();
			this.lblSoftwareNumber = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblModuleId = new System.Windows.Forms.Label();
			this.lblHeader = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cmdOk);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.lblAddress);
			this.panel1.Controls.Add(this.txtConfirmationKey);
			this.panel1.Controls.Add(this.txtRevocationKey);
			this.panel1.Controls.Add(this.txtSoftwareKey);
			this.panel1.Controls.Add(this.txtSoftwareNumber);
			this.panel1.Controls.Add(this.txtDescription);
			this.panel1.Controls.Add(this.txtModuleId);
			this.panel1.Controls.Add(this.lblConfimationKey);
			this.panel1.Controls.Add(this.lblRevocationKey);
			this.panel1.Controls.Add(this.lblSoftwareKey);
			this.panel1.Controls.Add(this.lblSoftwareNumber);
			this.panel1.Controls.Add(this.lblDescription);
			this.panel1.Controls.Add(this.lblModuleId);
			this.panel1.Controls.Add(this.lblHeader);
			this.panel1.Location = new System.Drawing.Point(8, 6);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(360, 472);
			this.panel1.TabIndex = 1;
			// 
			// cmdOk
			// 
			this.cmdOk.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.cmdOk.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
			this.cmdOk.Image = new Bitmap(Globals.GetInstance().IconLocation + "save.ICO");
			this.cmdOk.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdOk.Location = new System.Drawing.Point(144, 416);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(68, 40);
			this.cmdOk.TabIndex = 16;
			this.cmdOk.Text = ResourceHandler.GetValue("DriverDetails.Save" , Globals.GetInstance().Culture);
			this.cmdOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(32, 344);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(24, 24);
			this.pictureBox1.TabIndex = 14;
			this.pictureBox1.TabStop = false;
			// 
			// lblAddress
			// 
			this.lblAddress.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblAddress.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblAddress.Location = new System.Drawing.Point(72, 312);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Size = new System.Drawing.Size(208, 80);
			this.lblAddress.TabIndex = 13;
			this.lblAddress.Text = ResourceHandler.GetValue("UtilitySoftwareKey.address" , Globals.GetInstance().Culture);
			// 
			// txtConfirmationKey
			// 
			this.txtConfirmationKey.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.txtConfirmationKey.Location = new System.Drawing.Point(144, 248);
			this.txtConfirmationKey.Name = "txtConfirmationKey";
			this.txtConfirmationKey.Size = new System.Drawing.Size(192, 22);
			this.txtConfirmationKey.TabIndex = 12;
			this.txtConfirmationKey.MaxLength = 20;
			this.txtConfirmationKey.ReadOnly = true;
			this.txtConfirmationKey.BackColor = Color.White;
			
			// txtRevocationKey
			// 
			this.txtRevocationKey.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.txtRevocationKey.Location = new System.Drawing.Point(144, 216);
			this.txtRevocationKey.Name = "txtRevocationKey";
			this.txtRevocationKey.Size = new System.Drawing.Size(192, 22);
			this.txtRevocationKey.TabIndex = 11;
			// 
			// txtSoftwareKey
			// 
			this.txtSoftwareKey.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.txtSoftwareKey.Location = new System.Drawing.Point(144, 184);
			this.txtSoftwareKey.Name = "txtSoftwareKey";
			this.txtSoftwareKey.Size = new System.Drawing.Size(192, 22);
			this.txtSoftwareKey.TabIndex = 10;
			// 
			// txtSoftwareNumber
			// 
			this.txtSoftwareNumber.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.txtSoftwareNumber.Location = new System.Drawing.Point(144, 152);
			this.txtSoftwareNumber.Name = "txtSoftwareNumber";
			this.txtSoftwareNumber.Size = new System.Drawing.Size(192, 22);
			this.txtSoftwareNumber.TabIndex = 9;
			// 
			// txtDescription
			// 
			this.txtDescription.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.txtDescription.Location = new System.Drawing.Point(144, 120);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(192, 22);
			this.txtDescription.TabIndex = 8;
			// 
			// txtModuleId
			// 
			this.txtModuleId.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.txtModuleId.Location = new System.Drawing.Point(272, 88);
			this.txtModuleId.Name = "txtModuleId";
			this.txtModuleId.Size = new System.Drawing.Size(64, 22);
			this.txtModuleId.TabIndex = 7;
			// 
			// lblConfimationKey
			// 
			this.lblConfimationKey.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblConfimationKey.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblConfimationKey.Location = new System.Drawing.Point(8, 256);
			this.lblConfimationKey.Name = "lblConfimationKey";
			this.lblConfimationKey.Size = new System.Drawing.Size(144, 16);
			this.lblConfimationKey.TabIndex = 6;
			this.lblConfimationKey.Text = ResourceHandler.GetValue("ConfirmKeypopup.confirmKey" , Globals.GetInstance().Culture);
			// 
			// lblRevocationKey
			// 
			this.lblRevocationKey.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblRevocationKey.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblRevocationKey.Location = new System.Drawing.Point(8, 224);
			this.lblRevocationKey.Name = "lblRevocationKey";
			this.lblRevocationKey.Size = new System.Drawing.Size(144, 16);
			this.lblRevocationKey.TabIndex = 5;
			this.lblRevocationKey.Text = ResourceHandler.GetValue("ConfirmKeypopup.RevokeKey" , Globals.GetInstance().Culture);
			// 
			// lblSoftwareKey
			// 
			this.lblSoftwareKey.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblSoftwareKey.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblSoftwareKey.Location = new System.Drawing.Point(8, 192);
			this.lblSoftwareKey.Name = "lblSoftwareKey";
			this.lblSoftwareKey.Size = new System.Drawing.Size(144, 16);
			this.lblSoftwareKey.TabIndex = 4;
			this.lblSoftwareKey.Text = ResourceHandler.GetValue("ConfirmKeypopup.SoftwareKey" , Globals.GetInstance().Culture);
			// 
			// lblSoftwareNumber
			// 
			this.lblSoftwareNumber.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblSoftwareNumber.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblSoftwareNumber.Location = new System.Drawing.Point(8, 160);
			this.lblSoftwareNumber.Name = "lblSoftwareNumber";
			this.lblSoftwareNumber.Size = new System.Drawing.Size(176, 16);
			this.lblSoftwareNumber.TabIndex = 3;
			this.lblSoftwareNumber.Text = ResourceHandler.GetValue("ConfirmKeypopup.SoftwareNo" , Globals.GetInstance().Culture);
			// 
			// lblDescription
			// 
			this.lblDescription.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblDescription.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblDescription.Location = new System.Drawing.Point(8, 128);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(144, 16);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = ResourceHandler.GetValue("ConfirmKeypopup.Desc" , Globals.GetInstance().Culture);
			// 
			// lblModuleId
			// 
			this.lblModuleId.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblModuleId.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblModuleId.Location = new System.Drawing.Point(8, 96);
			this.lblModuleId.Name = "lblModuleId";
			this.lblModuleId.Size = new System.Drawing.Size(144, 16);
			this.lblModuleId.TabIndex = 1;
			this.lblModuleId.Text = ResourceHandler.GetValue("ConfirmKeypopup.ModuleId" , Globals.GetInstance().Culture);
			// 
			// lblHeader
			// 
			this.lblHeader.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]) , (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]) , System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.lblHeader.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			this.lblHeader.Location = new System.Drawing.Point(0, 32);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(360, 48);
			this.lblHeader.TabIndex = 0;
			this.lblHeader.Text = ResourceHandler.GetValue("ConfirmKeypopup.Heading" , Globals.GetInstance().Culture);
			// 
			// UIConfimationKey
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 485);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.Name = "UIConfimationKey";
			this.Text = ResourceHandler.GetValue("UtilitySoftwareKey.ConfirmKey" , Globals.GetInstance().Culture);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.UIConfimationKey_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}		
		#endregion 
		#region CallBackMethods
		private void UIConfimationKey_Load(object sender, System.EventArgs e)
		{
			try
			{
				Common.Logger.GetInstance().Log("Load the parameters and generate the confimation key", "UIConfimationKey_Load", "UIConfimationKey.cs");
				int intErrorCode;

				DataSet objDS = new DataSet();

				// An error code of 0 means success and that objDS holds a KT_MODULE table; any
				// other code is shown as a localized message and the key is not generated.
				intErrorCode = new BOUtilities().ConfirmationKey(m_index, ref objDS);

				if( intErrorCode == 0)
				{
					ToolTipUsage();

					//Fetching modue ID from DataBase
					this.txtModuleId.Text =Convert.ToString(objDS.Tables["KT_MODULE"].Rows[0][0]);
					// The five module fields are filled from columns 0 to 4 of the first row and
					// then disabled, so the user cannot edit them.
					this.txtModuleId.Enabled = false;

					//Fetching module description from RS file
					this.txtDescription.Text = ResourceHandler.GetValue("Module." + objDS.Tables["KT_MODULE"].Rows[0][1] , Globals.GetInstance().Culture); 
					this.txtDescription.Enabled = false;

					//Fetching Software number from DataBase
					this.txtSoftwareNumber.Text = Convert.ToString(objDS.Tables["KT_MODULE"].Rows[0][2]);
					this.txtSoftwareNumber.Enabled = false;

					//Fetching Software key from DataBase
					this.txtSoftwareKey.Text = Convert.ToString(objDS.Tables["KT_MODULE"].Rows[0][3]);
					this.txtSoftwareKey.Enabled = false;

					//Fetching Revocation key from DataBase
					this.txtRevocationKey.Text =  Convert.ToString(objDS.Tables["KT_MODULE"].Rows[0][4]);
					this.txtRevocationKey.Enabled = false;

					//Generate Confimation key					
					byte[] binarystreamCom;
					string StringRevocCom;
					string strID ;
				    string strTempConfig ;
					string strColor ;
					string strDim ;
					string strTacho ;
					string strTripsCom ;
					string strEngine ;
					string strSoftware ;
					string strSubsys_1 ;											
					
					// Decoding runs Base32, then decompression, then hex-to-text; the encoding
					// further down runs the same steps in reverse order.
					binarystreamCom = Common.Base32.FromBase32String(m_strRevocationkey);
					StringRevocCom = Common.EncryptionHandler.Decompress(binarystreamCom);
					StringRevocCom = Common.EncryptionHandler.ConvertFromHex(StringRevocCom);
              
					// The decoded text needs at least 28 characters: ID 0-5, temp config 6, colour
					// 7-8, dim 9-14, tacho 15-18, subsystem 19, trips 20-21, engine 22-23,
					// software 24-27. A shorter string throws here, and the catch block reports
					// it.
					strID = StringRevocCom.Substring(0,6);
					strTempConfig = StringRevocCom.Substring(6,1);
					strColor = StringRevocCom.Substring(7,2);
					strDim = StringRevocCom.Substring(9,6);
					strTacho = StringRevocCom.Substring(15,4);
					strSubsys_1 = StringRevocCom.Substring(19,1);
					strTripsCom = StringRevocCom.Substring(20,2);
					strEngine = StringRevocCom.Substring(22,2);
					strSoftware = StringRevocCom.Substring(24,4);
				
                    //Checksum confimation key
					string strCheckconfirm ;
                    string strContentconfirm = strID + strTempConfig + strColor + strDim + strTacho + strSubsys_1 + strTripsCom + strEngine + strSoftware;
					    strCheckconfirm = Common.EncryptionHandler.CheckSum(strContentconfirm);

                    //Get curent data from the system
					DateTime d2 = System.DateTime.Now;

					//Convert date,Month,Year into String.This value is the Timestamp value of the Confimation key.
					int intday;
					int intmonth;
					int intYear;
					string strday= null;
					string strMonth = null;
					string strDate = null;

					// The date is built as two-digit day, two-digit month and the last two year
					// digits, so day 7 of month 11 becomes "07" + "11" followed by the year's
					// final two digits.
					intday = d2.Day;
					intmonth = d2.Month;
					intYear = d2.Year;

					if(intday < 10)
					{
						string strTempday = Convert.ToString(intday);
						strday = '0' + strTempday;
					}
					if(intmonth < 10)
					{
						string strTempMonth = Convert.ToString(intmonth);
						strMonth = '0' + strTempMonth;
					}
					if(strday == null)
					{
						strday =  Convert.ToString(intday);
					}
					if(strMonth == null)
					{
						strMonth =  Convert.ToString(intmonth);
					}

					string strTempYear = Convert.ToString(intYear);
					// Characters 2 and 3 of a four-digit year are its last two digits.
					string strFinalYear = strTempYear.Substring(2,2);

					strDate = strday + strMonth + strFinalYear;

					// When day and month are both above 10 neither needs padding, so this branch
					// yields the same string as the one already built.
					if(intday > 10 && intmonth > 10)
					{
						strday = Convert.ToString(intday);
						strMonth = Convert.ToString(intmonth);
						
						string strInYear = Convert.ToString(intYear);
						string strFinYear = strInYear.Substring(2,2);

						strDate = strday + strMonth + strFinYear;
					}

					string strTimeStamp = "00";

					//We need the Master Confimation key to get the confirmation key.
					string strMasterConfKey = strID + strTempConfig + strColor + strDate + strTacho + strSubsys_1 + strTimeStamp + strTripsCom + strEngine + strSoftware;
						   strCheckconfirm = Common.EncryptionHandler.CheckSum(strMasterConfKey);
					// The checksum is appended after the content, so the final length is the
					// content length plus the checksum length.
					strMasterConfKey = strMasterConfKey + strCheckconfirm; 
					
					//Convert the ASCII values into Hexa format.
					strMasterConfKey = Common.EncryptionHandler.ConvertToHex(strMasterConfKey);
					
					byte[] binarystream = Common.EncryptionHandler.Compress(strMasterConfKey);

	                //Encode the compressed value(binary stream) into base32  																	   
					strConfirm = Common.Base32.ToBase32String(binarystream); 

					//Fetch the Connrim key into the TextBox 'txtConfirmationKey'
					txtConfirmationKey.Text = strConfirm;
		
					// Pass the Confirmation key to the software key utility.
					UISoftwareKeyUtility objUISoftwareKey = new UISoftwareKeyUtility();
					// Passes the key to a new UISoftwareKeyUtility instance created here, not to
					// an existing form.
					objUISoftwareKey.ConfirmationKey(this.strConfirm);
				}
				else if(intErrorCode != 0)
				{
					Common.Logger.GetInstance().Log("Error :+Problem with Loading  Confirmation Key details","UIRevocation_Load","UIConfimationKey.cs");
					MessageBox.Show(Common.ErrorHandler.GetErrorMessage(intErrorCode,Globals.GetInstance().Culture));
				}
			}
			catch(Exception ex)
			{
				Common.Logger.GetInstance().Log("Error :" + ex.Message, "UIConfimationKey_Load" , "UIConfimationKey.cs");
				MessageBox.Show(Common.ResourceHandler.GetValue("ConfirmKeypopup.validate",Globals.GetInstance().Culture));
			}

		}
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The form is closed before the save runs, so any error message appears after the
				// dialog has gone.
				Close();
				BOUtilities objBOUtility = new BOUtilities();
				
				// Saves whatever strConfirm holds, including null when the Load handler did not
				// reach key generation.
				int intErrorCode = objBOUtility.SaveConfirmationDetails(m_index,strConfirm);
				if(intErrorCode == 0)
				{		
					MessageBox.Show(Common.ResourceHandler.GetValue("ConfirmKeypopup.message",Globals.GetInstance().Culture),Common.ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					// A successful save ends the whole application, not just this dialog.
					Application.Exit();
				}
				else if(intErrorCode != 0)
				{
					Common.Logger.GetInstance().Log("Error :+Problem with Saving Software Key details","cmdOk_Click","UISoftwareKeyUtility.cs");
					MessageBox.Show(Common.ErrorHandler.GetErrorMessage(intErrorCode,Globals.GetInstance().Culture));
				}
			}
			catch(Exception ex)
			{
				Common.Logger.GetInstance().Log("Error :" + ex.Message, "cmdOk_Click" , "UIConfimationKey.cs");
				MessageBox.Show(Common.ResourceHandler.GetValue("ConfirmKeypopup.save",Globals.GetInstance().Culture));
			}
		}
		#endregion
		#region Method
		private void ToolTipUsage()
		{
			try
			{
				Common.Logger.GetInstance().Log("Software key added is displayed in the datagrid", "ToolTipUsage" , "UISoftwareKeyUtility.cs");
				// The Hint setting is converted with Convert.ToBoolean; a value it cannot convert
				// throws and is reported by the catch block below.
				bool b = System.Convert.ToBoolean(Common.Globals.GetInstance().Settings["Hint"]); 

				if(b)
				{
					// Creates the ToolTip, and sets some properties.
					System.Windows.Forms.ToolTip ToolTip1 = new System.Windows.Forms.ToolTip();
					// Delays are in milliseconds: the tip appears after 100, stays for 5000 and
					// reappears after 500 when moving between controls.
					ToolTip1.AutoPopDelay = 5000;
					ToolTip1.InitialDelay = 100;
					ToolTip1.ReshowDelay = 500;
					ToolTip1.ShowAlways = true;
					ToolTip1.SetToolTip(this.cmdOk, Common.ResourceHandler.GetValue("UtilitySoftwareKey.okToolTip",Common.Globals.GetInstance().Culture));
				}
			}
			catch(Exception ex)
			{
				Common.Logger.GetInstance().Log("Error :" + ex.Message, "ToolTipUsage" , "UIGeneralCompanySetting.cs");
				MessageBox.Show(Common.ResourceHandler.GetValue("UtilitySoftwareKey.tooltip",Common.Globals.GetInstance().Culture) , Common.ResourceHandler.GetValue("Global.AppName",Common.Globals.GetInstance().Culture) , MessageBoxButtons.OK , MessageBoxIcon.Error);
			}
		}
		#endregion
	}
}
