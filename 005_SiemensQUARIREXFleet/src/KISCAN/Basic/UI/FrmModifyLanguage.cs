/*
 * Runs a fixed-size dialog in which a language's code is shown read-only, its description and
 * resource file path can be edited, and a file can be picked through a browse button. The
 * constructor builds the controls and then applies configured fonts, colours, localized captions,
 * tooltips, the F1 handler and the window icon. The caller must then call SetParameter, which
 * fills the boxes and loads a lookup table from the database for that language code. CmdOKClick
 * uses that table to check the chosen path. After the dialog closes, the caller reads m_bSuccess
 * and the public m_str fields; only a fully validated OK sets m_bSuccess to true.
 */
using System; 
using System.Drawing; 
using System.Collections; 
using System.ComponentModel; 
using System.Windows.Forms; 
using System.Data;
using System.Data.SqlClient;
using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.DORLEVAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Dialog used to modify the description and file path of a language.
	/// </summary>
	public class FrmModifyLanguage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlModifyManguage;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.TextBox txtLanguageFilePath;
		private System.Windows.Forms.Label lblLanguageFilePath;
		private System.Windows.Forms.TextBox txtLanguageDesc;
		private System.Windows.Forms.Label lblLanguageDesc;
		private System.Windows.Forms.TextBox txtLanguageCode;
		private System.Windows.Forms.Label lblLanguageCode;
		private System.Windows.Forms.Button cmdOpenFileFolder;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Button cmdCancel;
		private string m_dtDate;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		//Used to hold business layer object
		private BOUtilities m_boUtilities = null;

		//Used to hold language file path
		public string m_strLanguageFilePath = null;

		//Used to hold language code
		public string m_strLanguageCode = null;	

		//Used to hold language Description
		public string m_strLanguageDesc = null;
		
		//Used to hold file code list
		public Hashtable m_arrFileCodeList = null;

		//Used to hold file version
		public string m_strFileVersion = null;
		
		//Used to validate result
		public	bool		m_bSuccess				=	false;

		//Used to hold language path
		private string	m_LanguagePath			=	null;

		/// <summary>
		/// instantiates components
		/// </summary>
		public FrmModifyLanguage()
		{
			// Every failure in construction ends in the catch below, which logs it and shows a
			// load-failed message. The form object is still created, so the caller can show it
			// partly initialised.
			Logger.GetInstance().Log("Enter Function", "FrmModifyLanguage", "ModifyLanguage.cs");
			try
			{
				// The controls must exist before InitializeSettings runs, because that method sets
				// fonts, colours and captions on them.
				InitializeComponent1();
				m_arrFileCodeList	= new Hashtable();
				m_boUtilities		= new BOUtilities();
				// InitializeSettings shows its own error message and returns -1 on failure, so a
				// non-zero result just ends the constructor without a second message.
				int intResult		= InitializeSettings();
				if(intResult!=0){return;}
			}
			catch(Exception Err)
			{
				Logger.GetInstance().Log("Error : "+Err.Message, "FrmModifyLanguage", "ModifyLanguage.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LoadFailed",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only when called from Dispose(); a finaliser call
			// (disposing false) goes straight to the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent1()
		{		
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmModifyLanguage));
			this.pnlModifyManguage = new System.Windows.Forms.Panel();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOpenFileFolder = new System.Windows.Forms.Button();
			this.txtLanguageFilePath = new System.Windows.Forms.TextBox();
			this.lblLanguageFilePath = new System.Windows.Forms.Label();
			this.txtLanguageDesc = new System.Windows.Forms.TextBox();
			this.lblLanguageDesc = new System.Windows.Forms.Label();
			this.txtLanguageCode = new System.Windows.Forms.TextBox();
			this.lblLanguageCode = new System.Windows.Forms.Label();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.pnlModifyManguage.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlModifyManguage
			// 
			this.pnlModifyManguage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlModifyManguage.Controls.Add(this.cmdCancel);
			this.pnlModifyManguage.Controls.Add(this.cmdOK);
			this.pnlModifyManguage.Controls.Add(this.cmdOpenFileFolder);
			this.pnlModifyManguage.Controls.Add(this.txtLanguageFilePath);
			this.pnlModifyManguage.Controls.Add(this.lblLanguageFilePath);
			this.pnlModifyManguage.Controls.Add(this.txtLanguageDesc);
			this.pnlModifyManguage.Controls.Add(this.lblLanguageDesc);
			this.pnlModifyManguage.Controls.Add(this.txtLanguageCode);
			this.pnlModifyManguage.Controls.Add(this.lblLanguageCode);
			this.pnlModifyManguage.Location = new System.Drawing.Point(8, 6);
			this.pnlModifyManguage.Name = "pnlModifyManguage";
			this.pnlModifyManguage.Size = new System.Drawing.Size(544, 256);
			this.pnlModifyManguage.TabIndex = 1;
			// 
			// cmdOK
			// 
			this.cmdOK.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// Each button icon is loaded from the configured icon folder. The Bitmap constructor
			// throws if the file is missing, and that exception surfaces in the constructor's
			// catch.
			this.cmdOK.Image = new Bitmap(Globals.GetInstance().IconLocation+"OK.ico");
			this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdOK.Location = new System.Drawing.Point(120, 192);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(86, 40);
			this.cmdOK.TabIndex = 3;
			this.cmdOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdOK.Click += new System.EventHandler(this.CmdOKClick);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdCancel.Image = new Bitmap(Globals.GetInstance().IconLocation+"cancel.ico");
			this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdCancel.Location = new System.Drawing.Point(312, 192);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(86, 40);
			this.cmdCancel.TabIndex = 5;
			this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.cmdCancel.Click += new System.EventHandler(this.CmdCancelClick);
			// 
			// cmdOpenFileFolder
			// 
			this.cmdOpenFileFolder.Image = new Bitmap(Globals.GetInstance().IconLocation+"FOLDER.ICO");
			this.cmdOpenFileFolder.Location = new System.Drawing.Point(488, 120);
			this.cmdOpenFileFolder.Name = "cmdOpenFileFolder";
			this.cmdOpenFileFolder.Size = new System.Drawing.Size(24, 24);
			this.cmdOpenFileFolder.TabIndex = 2;
			this.cmdOpenFileFolder.Click += new System.EventHandler(this.CmdOpenFileFolderClick);
			// 
			// txtLanguageFilePath
			// 
			this.txtLanguageFilePath.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtLanguageFilePath.Location = new System.Drawing.Point(216, 120);
			// MaxLength only limits what the user types. Text set from code, by SetParameter or by
			// the browse button, can be longer, which is why CmdOKClick checks the length again.
			this.txtLanguageFilePath.MaxLength = 255;
			this.txtLanguageFilePath.Name = "txtLanguageFilePath";
			this.txtLanguageFilePath.Size = new System.Drawing.Size(256, 23);
			this.txtLanguageFilePath.TabIndex = 1;
			this.txtLanguageFilePath.Text = "";
			// 
			// lblLanguageFilePath
			// 
			this.lblLanguageFilePath.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLanguageFilePath.Location = new System.Drawing.Point(24, 128);
			this.lblLanguageFilePath.Name = "lblLanguageFilePath";
			this.lblLanguageFilePath.Size = new System.Drawing.Size(176, 24);
			this.lblLanguageFilePath.TabIndex = 4;
			// 
			// txtLanguageDesc
			// 
			this.txtLanguageDesc.Enabled = true;
			this.txtLanguageDesc.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtLanguageDesc.Location = new System.Drawing.Point(216, 72);
			this.txtLanguageDesc.MaxLength = 40;
			this.txtLanguageDesc.Name = "txtLanguageDesc";
			this.txtLanguageDesc.Size = new System.Drawing.Size(160, 23);
			this.txtLanguageDesc.TabIndex = 3;
			this.txtLanguageDesc.Text = "";
			// 
			// lblLanguageDesc
			// 
			this.lblLanguageDesc.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLanguageDesc.Location = new System.Drawing.Point(24, 80);
			this.lblLanguageDesc.Name = "lblLanguageDesc";
			this.lblLanguageDesc.Size = new System.Drawing.Size(176, 24);
			this.lblLanguageDesc.TabIndex = 2;
			// 
			// txtLanguageCode
			// 
			this.txtLanguageCode.Enabled = false;
			this.txtLanguageCode.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtLanguageCode.Location = new System.Drawing.Point(216, 32);
			this.txtLanguageCode.MaxLength = 3;
			this.txtLanguageCode.Name = "txtLanguageCode";
			this.txtLanguageCode.ReadOnly = true;
			this.txtLanguageCode.Size = new System.Drawing.Size(160, 23);
			this.txtLanguageCode.TabIndex = 1;
			this.txtLanguageCode.Text = "";
			// 
			// lblLanguageCode
			// 
			this.lblLanguageCode.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLanguageCode.Location = new System.Drawing.Point(24, 32);
			this.lblLanguageCode.Name = "lblLanguageCode";
			this.lblLanguageCode.Size = new System.Drawing.Size(176, 24);
			this.lblLanguageCode.TabIndex = 0;
			// 
			// FrmModifyLanguage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(560, 269);
			this.Controls.Add(this.pnlModifyManguage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FrmModifyLanguage";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			// Closed fires on every close, whether from OK, Cancel or the window's close box.
			// FrmModifyLanguageClose therefore runs in all three cases.
			this.Closed += new System.EventHandler(this.FrmModifyLanguageClose);
			this.pnlModifyManguage.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		//shows the help related to form on pressing f1 key
		private void ModifyLanguage_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// Opens help at whatever HelpContextId the shared Globals instance currently holds, in
			// the current culture. This handler is attached to HelpRequested in
			// InitializeSettings.
			CommonFunctions.ShowHelp(this.Handle ,Globals.GetInstance().HelpContextId ,Globals.GetInstance().Culture);
		}

		//Displays Tooltips on the Screen
		private void ToolTipUsage()
		{
			try
			{
                Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "ModifyLanguage.cs");
                // The "Hint" setting is converted to a bool. A value that cannot be converted
                // throws, and the catch reports a tooltip error without stopping the form from
                // loading.
                bool Tips = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if (Tips == true)
				{
					ToolTip tp=new ToolTip();
					// The delays are in milliseconds: a tip appears after 10 ms, stays for 5 s,
					// and takes 500 ms to reappear when moving between controls. ShowAlways lets
					// tips show even while the form is inactive.
					tp.AutoPopDelay	=5000;
					tp.InitialDelay	=10;
					tp.ReshowDelay	=500;
					tp.ShowAlways	=true;
					tp.SetToolTip(this.cmdOK, ResourceHandler.GetValue("UtiltityLanguage.ToolTipOK", Globals.GetInstance().Culture));
					tp.SetToolTip(this.cmdOpenFileFolder, ResourceHandler.GetValue("UtiltityLanguage.ToolTipOpenFileFolder", Globals.GetInstance().Culture));
					tp.SetToolTip(this.cmdCancel, ResourceHandler.GetValue("UtiltityLanguage.ToolTipCancel", Globals.GetInstance().Culture));
				}
			}
			catch(Exception Err)
			{
				Logger.GetInstance().Log("Error :"+Err.Message, "ToolTipUsage", "ModifyLanguage.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.ToolTip", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}		
		}

		//Used to get file code list
		private int GetFileCodeList()
		{
			Logger.GetInstance().Log("Enter Function", "GetFileCodeList", "ModifyLanguage.cs");
			SqlDataReader dtrFile = null;
			
			try
			{
				//Helps to load data in context with Language Code
				int intResult = m_boUtilities.GetFileCodeList(txtLanguageCode.Text.Trim(),ref dtrFile);
				if(intResult != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(intResult , Globals.GetInstance().Culture) , ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture) , MessageBoxButtons.OK , MessageBoxIcon.Error);
					return intResult;
				}
				
				int iFieldCount = dtrFile.FieldCount;
				// One buffer sized to the column count is reused for every row. A slot written in
				// an earlier row is overwritten before it is read in the current one, because
				// index 0 is always filled before index 1.
				String[] arrFieldVal = new String[iFieldCount];
				
				// An empty result counts as a failure (-1), so SetParameter reports failure and
				// the table stays empty.
				if (dtrFile.HasRows == false)
				{
					Logger.GetInstance().Log("Error : No Data found in the Database", "GetFileCodeList", "ModifyLanguage.cs");
					MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.NoDataFound", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					dtrFile.Close();
					return -1;
				}

				while(dtrFile.Read()==true)
				{
					for(int i=0;i<iFieldCount;i++)
					{
						arrFieldVal[i]= dtrFile[i].ToString();
						// At i == 1 both of the row's first two columns are in the buffer, and
						// column 1's text becomes the key for column 0's text. Example: a row
						// ("A", "B") stores table["B"] = "A". A repeated key is overwritten, so
						// the last row wins. Columns past index 1 are read but not stored, and
						// with fewer than two columns nothing is added.
						if(i==1)
						{
							m_arrFileCodeList[arrFieldVal[i].ToString()]=arrFieldVal[i-1].ToString();
						}
					}
				}
				
				dtrFile.Close();
				return 0;
			}
			catch(Exception Err)
			{
				Logger.GetInstance().Log("Error : "+Err.Message, "GetFileCodeList", "ModifyLanguage.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.GetFileCodeListFailed",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -1;
			}
			finally
			{
				// Runs on every path, including after the explicit Close calls above; closing a
				// SqlDataReader that is already closed has no further effect.
				dtrFile.Close();
			}
		}

		//Initializes Settings in the form
		private int InitializeSettings()
		{
			Logger.GetInstance().Log("Enter Function", "InitializeSettings", "ModifyLanguage.cs");
			
			try
			{
				
				// Labels and text boxes take the font name, size and colour stored under
				// "Content", and the two buttons use "ContentNavBar". Each colour entry must hold
				// a boxed Color, or the cast throws and the method returns -1. Text boxes get only
				// the font, not the colour.
				lblLanguageCode.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
				lblLanguageCode.ForeColor=	((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
				
				lblLanguageDesc.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
				lblLanguageDesc.ForeColor=	((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
				
				lblLanguageFilePath.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
				lblLanguageFilePath.ForeColor=	((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
				
				txtLanguageCode.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
				txtLanguageDesc.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
				txtLanguageFilePath.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
				
				cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
				cmdCancel.ForeColor=	((System.Drawing.Color)(Globals.GetInstance().FontColour["ContentNavBar"]));
				cmdOK.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
				cmdOK.ForeColor=	((System.Drawing.Color)(Globals.GetInstance().FontColour["ContentNavBar"]));

				
				// The F1 handler is attached here rather than in the designer block, so F1 help
				// works only if settings load this far.
				this.HelpRequested+= new HelpEventHandler(this.ModifyLanguage_HelpRequested);
				lblLanguageCode.Text	=	ResourceHandler.GetValue("UtiltityLanguage.Code" , Globals.GetInstance().Culture);
				lblLanguageDesc.Text	=	ResourceHandler.GetValue("UtiltityLanguage.LangaugeDesc" , Globals.GetInstance().Culture);
				lblLanguageFilePath.Text=	ResourceHandler.GetValue("UtiltityLanguage.FilePath" , Globals.GetInstance().Culture);
				cmdOK.Text = ResourceHandler.GetValue("UtiltityLanguage.OK" , Globals.GetInstance().Culture);
				cmdCancel.Text = ResourceHandler.GetValue("UtiltityLanguage.Cancel" , Globals.GetInstance().Culture);
				
				// ToolTipUsage catches and reports its own errors, so a tooltip problem never
				// makes this method return -1.
				ToolTipUsage();
				Icon icon = new Icon(Globals.GetInstance().IconLocation + "TISOffice.ico");
				this.Icon =icon;
				return 0;
			}
			catch(Exception Err)
			{
				Logger.GetInstance().Log("Error : "+Err.Message, "InitializeSettings", "ModifyLanguage.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.InitializeSettingsFailed", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}

		}

		//Used to set the values to the elements on the form
		public int SetParameter(string strLanguageCode , string strLanguageDesc , string strLanguageFilePath) 
		{
			Logger.GetInstance().Log("Enter Function", "SetParameter", "ModifyLanguage.cs");
			
			try
			{
				// The code box must be set first because GetFileCodeList reads its text as the
				// query key.
				txtLanguageCode.Text		=	strLanguageCode;
				txtLanguageDesc.Text		=	strLanguageDesc;
				txtLanguageFilePath.Text	=	strLanguageFilePath;
				
				txtLanguageDesc.Text		=	strLanguageDesc;
				// Keeps the path as first passed in, separately from the editable text box.
				// m_strLanguageDesc is also preset, so it holds the incoming description even if
				// OK is never accepted.
				m_LanguagePath				=	strLanguageFilePath;
				m_strLanguageDesc			=	strLanguageDesc;
				
				// Fills m_arrFileCodeList for the current code. Any non-zero result, including -1
				// for no rows, is returned to the caller. Unexpected exceptions are only logged,
				// and the method returns -1 without a message.
				int intResult				=	GetFileCodeList();
				if(intResult!=0){return intResult;}

				return 0 ;
			}
			catch(Exception Err)
			{
				Logger.GetInstance().Log("Error : "+Err.Message, "SetLanguageCodeList", "ModifyLanguage.cs");
				return -1;
			}		

		}

		//Used to open file folder
		private void CmdOpenFileFolderClick(object sender, System.EventArgs e)
		{
			Logger.GetInstance().Log("Enter Function", "CmdOpenFileFolderClick", "ModifyLanguage.cs");
			
			try
			{
				// The current path is saved before the dialog opens so it can be restored if the
				// user cancels.
				string	strBakPath	=txtLanguageFilePath.Text	;
				OpenFileDialog	od  = new System.Windows.Forms.OpenFileDialog()			;
				// The dialog starts in the folder named by the "ResourcePath" value under the
				// local-machine registry key.
				od.InitialDirectory = RegistryHandler.ReadValueLM("ResourcePath", "SOFTWARE\\QUARIREX\\TISOffice\\Common");
				od.Filter = "All files (*.*)|*.*"											;
				// The dialog's result is ignored. A freshly created dialog has an empty FileName
				// after Cancel, and the check below treats that as "no choice" and restores the
				// saved path.
				od.ShowDialog()																;
				txtLanguageFilePath.Text = od.FileName										;
				if(txtLanguageFilePath.Text=="")txtLanguageFilePath.Text	=strBakPath;
			}
			catch(Exception Err)
			{
				Logger.GetInstance().Log("Error : "+Err.Message, "CmdOpenFileFolderClick", "ModifyLanguage.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.OpenFileDialogFailed", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);			
			}

		}

		//Used to validate and set form's result
		private void CmdOKClick(object sender, System.EventArgs e)
		{
			Logger.GetInstance().Log("Enter Function", "CmdOKClick", "ModifyLanguage.cs");
			
			try
			{
				// Checks run in order: empty path, length over 255, file existence, then the
				// expected fragment. Each failure shows a message and returns while the form stays
				// open, with m_bSuccess still false.
				if(txtLanguageFilePath.Text=="")
				{
					Logger.GetInstance().Log("Error : Language FilePath cannot be null", "CmdOKClick", "ModifyLanguage.cs");
					MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LanguageFilePathNull", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				if(txtLanguageFilePath.Text.Length>255)
				{
					Logger.GetInstance().Log("Error : Language FilePath cannot be null", "CmdOKClick", "ModifyLanguage.cs");
					MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LanguageFilePathLength", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				if(System.IO.File.Exists(txtLanguageFilePath.Text))
				{
					// Looks up the table entry keyed by the language code and requires its text to
					// appear somewhere in the path. The search covers the whole string (start 0,
					// count = length) and is case-sensitive. Example: if the entry is "de", a path
					// "C:\Res\strings_de.xml" returns 15 and passes, while "C:\Res\strings.xml"
					// returns -1 and fails. If the table has no entry for the code, the lookup
					// gives null, ToString throws, and the catch below shows the modify-failed
					// message.
					int intRetCode=txtLanguageFilePath.Text.IndexOf(m_arrFileCodeList[txtLanguageCode.Text].ToString(), 0, txtLanguageFilePath.Text.Length);
					if(intRetCode==-1)
					{
						Logger.GetInstance().Log("Error : Language FilePath is not in right format", "CmdOKClick", "AddLanguage.cs");
						MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LanguageFilePathFormatError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
					
				else
				{
					// For a missing file the outputs are reset (empty path and version, current
					// code and description), but m_bSuccess stays false and the form stays open.
					// The close handler later overwrites m_strLanguageFilePath with whatever is in
					// the box.
					Logger.GetInstance().Log("Error : Language FilePath does not exist", "CmdOKClick", "AddLanguage.cs");	
					MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LanguageFilePathExistError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
					m_strLanguageFilePath	=	"" ;
					m_strLanguageCode		=	txtLanguageCode.Text;
					m_strLanguageDesc		=	txtLanguageDesc.Text;
					m_strFileVersion		=	"";
					return;
				}

				// This is the only place m_bSuccess becomes true. Close() then raises Closed, and
				// the close handler copies the same path into m_strLanguageFilePath again.
				m_strLanguageFilePath	=	txtLanguageFilePath.Text;
				m_strLanguageCode		=	txtLanguageCode.Text;
				m_strLanguageDesc		=	txtLanguageDesc.Text;
				m_bSuccess				=	true;
				Close();
			}
			catch(Exception Err)
			{
				Logger.GetInstance().Log("Error : "+Err.Message, "CmdOKClick", "ModifyLanguage.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.ModifyFilePathLanguageFailed", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		//Used to set form's result on closing
		private void FrmModifyLanguageClose(object sender, System.EventArgs e)
		{
			// Every close switches the shared help context id to the HelpTopics entry keyed "ULF".
			// That global is the value later F1 help calls read.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["ULF"]);
			Logger.GetInstance().Log("Enter Function", "FrmModifyLanguageClose", "ModifyLanguage.cs");
			
			try
			{
				// The box text is copied on every close, including Cancel, so
				// m_strLanguageFilePath can hold an unvalidated path. Callers must check
				// m_bSuccess before using it.
				m_strLanguageFilePath	=	txtLanguageFilePath.Text;
			}
			catch(Exception Err)
			{
				Logger.GetInstance().Log("Error : "+Err.Message, "FrmModifyLanguageClose", "ModifyLanguage.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.ModifyCloseError", Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		//Used to close form
		private void CmdCancelClick(object sender, System.EventArgs e)
		{
			// Cancel only closes the form. m_bSuccess stays false, but the close handler still
			// copies the current path text into m_strLanguageFilePath.
			Close();
		}
	}
}
