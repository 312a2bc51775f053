/*
 * Dialog that lets the user pick a language code from the database, give it a description and
 * point at a .txt language file, then hands those values back through public fields. The
 * constructor builds the controls and applies fonts, texts and tooltips from Globals. It then
 * fills the code combo box and a code-to-file-code table through BOUtilities. SetLanguageCodeList
 * supplies the set of codes that already exist, and both the combo handler and the OK handler
 * compare the selected code against that set's keys. When OK passes every check, the code,
 * description and path are stored, m_bSuccess becomes true and the form closes; Cancel closes it
 * without touching those fields.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using System.IO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for FrmAddNewLanguage.
	/// </summary>
	public class FrmAddNewLanguage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlNewLanguage;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdOpenFileFolder;
		private System.Windows.Forms.TextBox txtLangaugeFilePath;
		private System.Windows.Forms.Label lblLanguageFilePath;
		private System.Windows.Forms.TextBox txtLanguageDesc;
		private System.Windows.Forms.Label lblLanguageDesc;
		private System.Windows.Forms.Label lblLanguageCode;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.ComboBox cboLangaugeCode;
		private System.Windows.Forms.Button cmdCancel;

		/// <summary>
		/// Raw KF_UPDATE_DATE text of the selected language as returned by GetLanguagesDate;
		/// m_dtDateDT holds the same value parsed, and both are refreshed together in the
		/// constructor and in the combo handler.
		/// </summary>
		private string m_dtDate;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components =null;

		/// <summary>
		/// Codes that already exist, keyed by code; only the keys are read. It starts as an empty
		/// Hashtable in the constructor and is replaced wholesale by SetLanguageCodeList, so until
		/// that call no code counts as a duplicate.
		/// </summary>
		private Hashtable m_arrLanguageCodeList =null;
		/// <summary>
		/// These get their final values only when CmdOKClick succeeds, but m_strLanguageFilePath is
		/// also written with the raw text box value at the start of every OK click.
		/// </summary>
		public string m_strLanguageCode =null;
		public string m_strLanguageDescription =null;
		public string m_strLanguageFilePath =null;
		/// <summary>
		/// Code currently picked in the combo box, written by the selection handler before any
		/// checks, so it can hold a code that the handler then rejected; CmdOKClick checks it
		/// again.
		/// </summary>
		public string m_strLangCode =null;
		/// <summary>
		/// Maps language code (second reader column) to file code (first reader column), filled by
		/// GetFileCodeList; CmdOKClick looks the selected code up here to set m_strFileCode and to
		/// check the file path.
		/// </summary>
		public Hashtable m_arrFileCodeList =null;

		private BOUtilities m_boUtilities=null;
		public string m_strFileVersion =null;
		public string m_strFileCode =null;
		/// <summary>
		/// Parsed from m_dtDate with Convert.ToDateTime under the current culture; text that does
		/// not parse throws into the surrounding catch.
		/// </summary>
		public DateTime m_dtDateDT;
		/// <summary>
		/// Set true just before the successful Close in CmdOKClick; it stays false on Cancel, on
		/// the window close box and on every failed check.
		/// </summary>
		public bool m_bSuccess =false;

		/// <summary>
		/// Set true only when GetFileCodeList fails in the constructor and exposed read-only
		/// through NoMoreLanguagesToBeAdded; a failure in InitializeSettings returns earlier and
		/// leaves it false.
		/// </summary>
		private bool m_bNoMoreLanguagesToBeAdded =false;
		private System.Windows.Forms.PictureBox pbFlag;
		public bool NoMoreLanguagesToBeAdded
		{
			get{return m_bNoMoreLanguagesToBeAdded;}
		}
		/// <summary>
		/// To Use ToolTip
		/// </summary>
		private void ToolTipUsage()
		{
			// Tooltips are attached only when the Hint setting converts to true; a null setting
			// converts to false, while a value that is not a boolean string makes
			// Convert.ToBoolean throw into the catch below.
			try
			{
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "AddLanguage.cs");
                //To get the user preferences from Globals
                //1) To check whether "Hint" is to be displayed in tooltip or not
                //2) To use Globals method GetInstance to get the setting

                bool bHint=System.Convert.ToBoolean(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Settings["Hint"]);

				if(bHint)
				{
					System.Windows.Forms.ToolTip m_TTip = new ToolTip();

					//To specify the ToolTip properties
					//1)AutoPopDelay=How long the Tooltip stays visible in milliseconds
					//2)InitialDelay=Delay to display the tooltip, when mouse placed on
					//				 control
					//3)ReshowDely=The delay before the next tooltip is displayed
					//4)ShowAlways=show tooltip even if the control is not active
					//5)SetToolTip(this.control, Name of the ToolTip)

					m_TTip.AutoPopDelay = 5000;
					m_TTip.InitialDelay = 10;
					m_TTip.ReshowDelay  = 500;
					m_TTip.ShowAlways   =true;
					// Only the three command buttons get tooltips, each text looked up by resource
					// key in the current Globals culture.
					m_TTip.SetToolTip(this.cmdOK, Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("UtiltityLanguage.ToolTipOK",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture));
					m_TTip.SetToolTip(this.cmdOpenFileFolder, Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("UtiltityLanguage.ToolTipOpenFileFolder",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture));
			        m_TTip.SetToolTip(this.cmdCancel, Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("UtiltityLanguage.ToolTipCancel",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture));
                }
			}
			catch(Exception ex)
            {
                // The message box uses the information icon and the method returns normally, so
                // InitializeSettings carries on and the form loads without tooltips.
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error :" + ex.Message, "ToolTipUsage", "AddLanguage.cs");
                MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.ToolTip", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Stores the caller's table by reference, so later changes to that table are seen by both
		/// duplicate checks. Returns 0; -1 only if the try throws. A null table is accepted here
		/// but makes the later GetEnumerator calls throw.
		/// </summary>
		public int SetLanguageCodeList(Hashtable arrLanguageCodeList)
		{
			Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Enter Function", "SetLanguageCodeList", "AddLanguage.cs");
			try
			{
				m_arrLanguageCodeList=arrLanguageCodeList;
				return 0;
			}
			catch(Exception ex)
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : "+ex.Message, "SetLanguageCodeList", "AddLanguage.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.SetLanguageCodeListFailed",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -1;
			}
		}
		/// <summary>
		/// Returns 0 on success, the BOUtilities error code when that call fails, and -1 when there
		/// are no rows or an exception occurs, showing a message in each failure case.
		/// </summary>
		private int GetFileCodeList()
		{
			Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Enter Function", "GetFileCodeList", "AddLanguage.cs");
			SqlDataReader objdr=null;
			try
			{
				// objdr is filled through the ref parameter; on a non-zero result it may still be
				// null, which the finally block tolerates.
				int iRetVal=m_boUtilities.GetFileCodeList(ref objdr);
				if(iRetVal != 0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(iRetVal,Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					return iRetVal;
				}
				// strarr is a single buffer of FieldCount entries, overwritten column by column
				// for each row.
				int iCount =objdr.FieldCount;
				string []strarr=new string[iCount];
				// An empty result counts as failure: the reader is closed here and the -1 makes
				// the constructor set m_bNoMoreLanguagesToBeAdded.
				if(!objdr.HasRows)
				{
					Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : No Data found in the Database", "GetFileCodeList", "AddLanguage.cs");
					MessageBox.Show(ResourceHandler.GetValue("UtilityUser.NoDataFound",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					objdr.Close();
					return -1;
				}
				while(objdr.Read())
				{
					for(int i=0;i<iCount;i++)
					{
						strarr[i]=objdr[i].ToString();
						// Column 1 is taken as the language code and column 0 as its file code, so
						// the pair is recorded when column 1 is reached. Example: a row ("F7",
						// "ab") stores m_arrFileCodeList["ab"] = "F7" and adds "ab" to the combo.
						// A repeated code overwrites the table entry but adds a second combo item;
						// a reader with fewer than two columns adds nothing.
						if(i==1)
						{
							m_arrFileCodeList[strarr[i].ToString()]=strarr[i-1].ToString();
							cboLangaugeCode.Items.Add(strarr[i].ToString());
						}
					}
				}
				objdr.Close();
				// Setting Text on a DropDownList combo selects the matching item, which runs
				// cboLangaugeCodeSelectedIndexChanged during construction; at that moment
				// m_arrLanguageCodeList is still the constructor's empty table.
				if(cboLangaugeCode.Items.Count>0)
					cboLangaugeCode.Text=cboLangaugeCode.Items[0].ToString();
                return 0;
			}
			catch(Exception ex)
            {
                // The reader is still closed by the finally block, and the -1 makes the
                // constructor set m_bNoMoreLanguagesToBeAdded.
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message, "GetFileCodeList", "AddLanguage.cs");
                MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.GetFileCodeListFailed", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return -1;
			}
			finally
			{
				// Runs on every exit; IsClosed prevents a second Close on the paths that already
				// closed the reader.
				if(objdr!=null)
					if(!objdr.IsClosed)
						objdr.Close();
			}
		}
		/// <summary>
		/// Returns 0, or -1 after a message when any Globals lookup, cast or the icon load throws;
		/// the steps after the failing one are then skipped, and the constructor stops before
		/// loading codes.
		/// </summary>
		private int InitializeSettings()
		{
			Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Enter Function", "InitializeSettings", "AddLanguage.cs");
			try
			{   
                // Labels, text boxes and the combo use the "Content" font entries, the two command
                // buttons below use "ContentNavBar". The size goes through double to float, so a
                // stored size of 9.75 becomes 9.75F. These fonts replace the fixed Arial fonts set
                // in InitializeComponent1.
                lblLanguageCode.Font = new System.Drawing.Font(Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                // The colour entry is unboxed straight to Color, so a missing key (null) or a
                // value of another type throws and InitializeSettings returns -1.
                lblLanguageCode.ForeColor = (Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["Content"];

                lblLanguageDesc.Font = new System.Drawing.Font(Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                lblLanguageDesc.ForeColor = (Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["Content"];


                lblLanguageFilePath.Font = new System.Drawing.Font(Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                lblLanguageFilePath.ForeColor = (Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["Content"];


                txtLangaugeFilePath.Font = new System.Drawing.Font(Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                txtLangaugeFilePath.ForeColor = (Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["Content"];


                txtLanguageDesc.Font = new System.Drawing.Font(Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                txtLanguageDesc.ForeColor = (Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["Content"];


                cboLangaugeCode.Font = new System.Drawing.Font(Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["Content"]), Convert.ToSingle(Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["Content"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                cboLangaugeCode.ForeColor = (Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["Content"];


                cmdOK.Font = new System.Drawing.Font(Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                cmdOK.ForeColor = (Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["ContentNavBar"];


                cmdCancel.Font = new System.Drawing.Font(Convert.ToString(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontName["ContentNavBar"]), Convert.ToSingle(Convert.ToDouble(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontSize["ContentNavBar"])), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                cmdCancel.ForeColor = (Color)Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().FontColour["ContentNavBar"];

                // The handler shows the topic in Globals.HelpContextId, which the constructor sets
                // before this method runs.
                this.HelpRequested += new HelpEventHandler(this.AddLanguage_HelpRequested);
				
				lblLanguageCode.Text=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("UtiltityLanguage.Code",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
				lblLanguageDesc.Text=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("UtiltityLanguage.LangaugeDesc",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
				lblLanguageFilePath.Text=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("UtiltityLanguage.FilePath",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
				cmdOK.Text=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("UtiltityLanguage.OK",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
				cmdCancel.Text=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("UtiltityLanguage.Cancel",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
				// ToolTipUsage catches its own errors, so a tooltip failure never makes
				// InitializeSettings fail.
				ToolTipUsage();
				// The file name is appended directly to IconLocation, so IconLocation must end
				// with a path separator; a missing icon file makes the method return -1 even
				// though fonts and texts are already applied.
				Icon icon = new Icon(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation+ "TISOffice.ico");					
				this.Icon =icon;
				return 0;
			}
			catch(Exception ex)
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : "+ex.Message, "InitializeSettings", "AddLanguage.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.InitializeSettingsFailed",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return -1;
			}
		}

		/// <summary>
		/// F1 on the form opens help through CommonFunctions for this window handle, with the
		/// context id and culture read from Globals at the moment of the request.
		/// </summary>
		private void AddLanguage_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
            CommonFunctions.ShowHelp(this.Handle, Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().HelpContextId, Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
		}

		/// <summary>
		/// The help topic id is taken from HelpTopics["ULF"] first. Order matters after that:
		/// controls must exist before InitializeSettings styles them, and both hashtables and
		/// m_boUtilities must exist before GetFileCodeList fills them. Any exception shows the
		/// load-failed message, but the form object is still constructed.
		/// </summary>
		public FrmAddNewLanguage()
		{
			//
			// Required for Windows Form Designer support
			//
            Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["ULF"]);
			Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Enter Function", "FrmAddNewLanguage", "AddLanguage.cs");
			try
			{
				InitializeComponent1();
				m_arrLanguageCodeList=new Hashtable();
				m_arrFileCodeList=new Hashtable();
				m_boUtilities=new BOUtilities();
				
				int iRetVal=InitializeSettings();
				if(iRetVal!=0)
					return;

				iRetVal=GetFileCodeList();
				if(iRetVal!=0)
				{
					m_bNoMoreLanguagesToBeAdded =true;
					return  ;
				}

				// Makes both text boxes editable regardless of what the selection handler did
				// while the first item was being selected.
				txtLanguageDesc.ReadOnly =false;
				txtLangaugeFilePath.ReadOnly =false;


                DataSet DataSet = null;
                string strLanguage = cboLangaugeCode.Text;

                BOUtilities BOTest = new BOUtilities();
                // Fetches the update date for whatever code the combo now shows; the first row's
                // KF_UPDATE_DATE is read straight from the KT_LANGUAGE table, so a null data set,
                // missing table or empty result throws into the catch below.
                int iRetStat = BOTest.GetLanguagesDate(ref DataSet, strLanguage);
                m_dtDate = DataSet.Tables["KT_LANGUAGE"].Rows[0]["KF_UPDATE_DATE"].ToString();
                
                m_dtDateDT =Convert.ToDateTime(m_dtDate);    

            }
			catch(Exception ex)
            {
                Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex.Message, "FrmAddNewLanguage", "AddLanguage.cs");
                MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LoadFailed", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on an explicit Dispose, before the base Form
			// disposes its controls.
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent1()
		{
            // This resource manager supplies only the initial pbFlag image; the button images are
            // read from files under IconLocation, and a missing file throws into the constructor's
            // catch.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmAddNewLanguage));
            this.pnlNewLanguage = new System.Windows.Forms.Panel();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cboLangaugeCode = new System.Windows.Forms.ComboBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdOpenFileFolder = new System.Windows.Forms.Button();
            this.txtLangaugeFilePath = new System.Windows.Forms.TextBox();
            this.lblLanguageFilePath = new System.Windows.Forms.Label();
            this.txtLanguageDesc = new System.Windows.Forms.TextBox();
            this.lblLanguageDesc = new System.Windows.Forms.Label();
            this.lblLanguageCode = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.pbFlag = new System.Windows.Forms.PictureBox();
            // Layout is suspended while children are added and positioned, then resumed at the end
            // without forcing an immediate relayout.
            this.pnlNewLanguage.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlNewLanguage
            // 
            this.pnlNewLanguage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlNewLanguage.Controls.Add(this.cmdCancel);
            this.pnlNewLanguage.Controls.Add(this.cboLangaugeCode);
            this.pnlNewLanguage.Controls.Add(this.cmdOK);
            this.pnlNewLanguage.Controls.Add(this.cmdOpenFileFolder);
            this.pnlNewLanguage.Controls.Add(this.txtLangaugeFilePath);
            this.pnlNewLanguage.Controls.Add(this.lblLanguageFilePath);
            this.pnlNewLanguage.Controls.Add(this.txtLanguageDesc);
            this.pnlNewLanguage.Controls.Add(this.lblLanguageDesc);
            this.pnlNewLanguage.Controls.Add(this.lblLanguageCode);
            // Every visible control sits inside the bordered panel; the form itself holds only the
            // panel.
            this.pnlNewLanguage.Controls.Add(this.pbFlag);
            this.pnlNewLanguage.Location = new System.Drawing.Point(8, 8);
            this.pnlNewLanguage.Name = "pnlNewLanguage";
            this.pnlNewLanguage.Size = new System.Drawing.Size(544, 256);
            this.pnlNewLanguage.TabIndex = 0;

            // 
            // cmdCancel
            // 
            this.cmdCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdCancel.Image = new System.Drawing.Bitmap(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "cancel.ico");
            this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdCancel.Location = new System.Drawing.Point(336, 192);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(86, 40);
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdCancel.Click += new System.EventHandler(this.CmdCancelClick);

            // 
            // pbFlag
            // 
            this.pbFlag.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.pbFlag.Image = ((System.Drawing.Image)(resources.GetObject("pbFlag.Image")));
            this.pbFlag.Location = new System.Drawing.Point(370, 32);
            this.pbFlag.Name = "pbFlag";
            this.pbFlag.Size = new System.Drawing.Size(24, 18);
            this.pbFlag.TabIndex = 21;
            this.pbFlag.TabStop = false;
            // 
            // cboLangaugeCode
            // 
            this.cboLangaugeCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLangaugeCode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cboLangaugeCode.Location = new System.Drawing.Point(216, 32);
            this.cboLangaugeCode.Name = "cboLangaugeCode";
            this.cboLangaugeCode.Size = new System.Drawing.Size(152, 24);
            this.cboLangaugeCode.TabIndex = 1;
            this.cboLangaugeCode.SelectedIndexChanged += new System.EventHandler(this.cboLangaugeCodeSelectedIndexChanged);
            // 
            // cmdOK
            // 
            this.cmdOK.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdOK.Image = new System.Drawing.Bitmap(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "OK.ico");
            this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdOK.Location = new System.Drawing.Point(112, 192);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(86, 40);
            this.cmdOK.TabIndex = 5;
            this.cmdOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdOK.Click += new System.EventHandler(this.CmdOKClick);

            // 
            // cmdOpenFileFolder
            // 
            this.cmdOpenFileFolder.Image = new System.Drawing.Bitmap(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + "FOLDER.ICO");

            this.cmdOpenFileFolder.Location = new System.Drawing.Point(488, 120);
            this.cmdOpenFileFolder.Name = "cmdOpenFileFolder";
            this.cmdOpenFileFolder.Size = new System.Drawing.Size(32, 23);
            this.cmdOpenFileFolder.TabIndex = 4;
            this.cmdOpenFileFolder.Click += new System.EventHandler(this.CmdOpenFileFolderClick);
            // 
            // txtLangaugeFilePath
            // 
            this.txtLangaugeFilePath.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtLangaugeFilePath.Location = new System.Drawing.Point(216, 120);
            // MaxLength limits typed input to 255 characters, the same limit CmdOKClick checks; it
            // does not limit text assigned through Text, as the file dialog does.
            this.txtLangaugeFilePath.MaxLength = 255;
            this.txtLangaugeFilePath.Name = "txtLangaugeFilePath";
            this.txtLangaugeFilePath.Size = new System.Drawing.Size(256, 23);
            this.txtLangaugeFilePath.TabIndex = 3;
            this.txtLangaugeFilePath.Text = "";
            // 
            // lblLanguageFilePath
            // 
            this.lblLanguageFilePath.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblLanguageFilePath.Location = new System.Drawing.Point(24, 128);
            this.lblLanguageFilePath.Name = "lblLanguageFilePath";
            this.lblLanguageFilePath.Size = new System.Drawing.Size(192, 24);
            this.lblLanguageFilePath.TabIndex = 4;
            // 
            // txtLanguageDesc
            // 
            this.txtLanguageDesc.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtLanguageDesc.Location = new System.Drawing.Point(216, 72);
            this.txtLanguageDesc.Name = "txtLanguageDesc";
            this.txtLanguageDesc.Size = new System.Drawing.Size(160, 23);
            this.txtLanguageDesc.TabIndex = 2;
            this.txtLanguageDesc.Text = "";
            // Description is limited to 50 typed characters; CmdOKClick later removes double
            // quotes, so the stored description can be shorter.
            this.txtLanguageDesc.MaxLength = 50;
            // 
            // lblLanguageDesc
            // 
            this.lblLanguageDesc.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblLanguageDesc.Location = new System.Drawing.Point(24, 80);
            this.lblLanguageDesc.Name = "lblLanguageDesc";
            this.lblLanguageDesc.Size = new System.Drawing.Size(192, 24);
            this.lblLanguageDesc.TabIndex = 2;
            // 
            // lblLanguageCode
            // 
            this.lblLanguageCode.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblLanguageCode.Location = new System.Drawing.Point(24, 32);
            this.lblLanguageCode.Name = "lblLanguageCode";
            this.lblLanguageCode.Size = new System.Drawing.Size(192, 24);
            this.lblLanguageCode.TabIndex = 0;
            // 
            // FrmAddNewLanguage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            // Fixed border with no maximize box keeps the dialog at its 560x269 client size,
            // centred on the screen.
            this.ClientSize = new System.Drawing.Size(560, 269);
            this.Controls.Add(this.pnlNewLanguage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmAddNewLanguage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.pnlNewLanguage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#region Event Handling

		/// <summary>
		/// Checks run in this order and stop at the first failure with a message: description not
		/// blank, path not blank, extension exactly ".txt", selected code not already in
		/// m_arrLanguageCodeList, code not null, path at most 255 characters, path contains the
		/// code's file code, file exists. Only when all pass are the result fields filled and the
		/// form closed.
		/// </summary>
		private void CmdOKClick(object sender, System.EventArgs e)
		{
			Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Enter Function", "CmdOKClick", "AddLanguage.cs");
			try
			{
				// The raw path is stored before validation, so m_strLanguageFilePath can hold a
				// rejected path after a failed click.
				m_strLanguageFilePath=txtLangaugeFilePath.Text;
                if (txtLanguageDesc.Text.Trim() == "")
				{
                    txtLanguageDesc.Focus();
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Language Description cannot be null", "CmdOKClick", "AddLanguage.cs");
                    MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.NullLanguageDesc",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
                if (txtLangaugeFilePath.Text.Trim() == "")
				{
                    txtLangaugeFilePath.Focus();
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Language FilePath cannot be null", "CmdOKClick", "AddLanguage.cs");
                    MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.NullLanguageFilePath",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
				
				//Get the Extension of the file and check whether it is a
				//valid file .txt format

				FileInfo objFile = new System.IO.FileInfo(m_strLanguageFilePath);
				// String.Equals is ordinal and case-sensitive, so "lang.TXT" fails while
				// "lang.txt" passes; a path with no extension yields "" and also fails.
				string strExtension=objFile.Extension;
				if(strExtension.Equals(".txt"))
				{
					//Check whether the Language Code and FileCode exists
					//if yes, then don't create a new language code

					IDictionaryEnumerator idenum=m_arrLanguageCodeList.GetEnumerator();
					bool bFlg=false;
					string strCode=null;
					while(idenum.MoveNext())
					{
						strCode=idenum.Key.ToString();
						if(strCode==m_strLangCode)
						{
							bFlg=true; 
							break;
						}
					}
					if(bFlg)
					{
						Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Language Code already exists", "CmdOKClick", "AddLanguage.cs");
						MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LanguageCodeExist",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						cboLangaugeCode.Focus();
						return;
					}
					// m_strLangCode is still null here when no selection change has run, for
					// example when the combo holds no items.
					if(m_strLangCode==null)
					{
						Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Language Code cannot be null", "CmdOKClick", "AddLanguage.cs");
						cboLangaugeCode.Text="";
						cboLangaugeCode.Focus();
                        MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.NullLanguageCode", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
                    if (txtLanguageDesc.Text.Trim() == "")
					{
                        txtLanguageDesc.Focus();
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Language Description cannot be null", "CmdOKClick", "AddLanguage.cs");
                        MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.NullLanguageDesc", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
					}

					// Zusätzliche Abfrage ob Anführungszeichen vorhanden sind-> Löschen

					txtLanguageDesc.Text = txtLanguageDesc.Text.Replace("\"","");
					
					// The Hashtable indexer returns null for a code with no entry, so ToString
					// throws into the outer catch; m_strFileCode keeps its value even if a later
					// check fails.
					m_strFileCode=m_arrFileCodeList[m_strLangCode].ToString();
					
					//Check Language FilePath is not empty
                    if (txtLangaugeFilePath.Text.Trim() == "")
					{
                        txtLangaugeFilePath.Focus();
                        Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Language FilePath cannot be null", "CmdOKClick", "AddLanguage.cs");
                        MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.NullLanguageFilePath", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
					}
					// Length is counted on the untrimmed text, so surrounding spaces count toward
					// the 255.
					if(txtLangaugeFilePath.Text.Length>255)
					{
						Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Language FilePath cannot be null", "CmdOKClick", "ModifyLanguage.cs");
						MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LanguageFilePathLength",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
					// The file code may appear anywhere in the path and is matched
					// case-sensitively under the current culture. Example: file code "F7" accepts
					// "C:\res\F7_texts.txt" and "C:\F7dir\a.txt" but rejects
					// "C:\res\f7_texts.txt".
					int iIndex=txtLangaugeFilePath.Text.IndexOf(m_arrFileCodeList[m_strLangCode].ToString(),0,txtLangaugeFilePath.Text.Length);
					if(iIndex==-1)
					{
						Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Language FilePath is not in correct format", "CmdOKClick", "AddLanguage.cs");
						MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LanguageFilePathFormatError",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
					
                    // Existence is checked last, so format errors are reported before a
                    // missing-file error; File.Exists returns false rather than throwing for a bad
                    // path or missing permission.
                    if (File.Exists(txtLangaugeFilePath.Text))
					{
						// The description is taken after quote removal; Close follows immediately,
						// so all three values are set together with m_bSuccess.
						m_strLanguageCode=m_strLangCode;
						m_strLanguageDescription=txtLanguageDesc.Text;
						m_strLanguageFilePath=txtLangaugeFilePath.Text;
						m_bSuccess=true;
						this.Close();
					}
					else
					{
						Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Language FilePath does not exist", "CmdOKClick", "AddLanguage.cs");
                        MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LanguageFilePathExistError", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
					}
				}
				else
                {
					// Reached for any extension other than exactly ".txt"; the form stays open.
					Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Language FilePath does not exist", "CmdOKClick", "AddLanguage.cs");
					MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.WrongTxt",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
			}
			catch(Exception ex)
			{
				// Exceptions from FileInfo, the file code lookup or the enumerator end here; the
				// form stays open and m_bSuccess is unchanged.
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : "+ex.Message, "CmdOKClick", "AddLanguage.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.AddLanguageFailed",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Opens a fresh dialog in the ResourcePath folder read from the local-machine registry key
		/// and copies the chosen file into the path box; the filter allows any file, so the .txt
		/// rule is left to CmdOKClick.
		/// </summary>
		private void CmdOpenFileFolderClick(object sender, System.EventArgs e)
		{
			Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Enter Function", "CmdOpenFileFolderClick", "AddLanguage.cs");
			try
			{
				string strInitialFileName = txtLangaugeFilePath.Text;
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.InitialDirectory = RegistryHandler.ReadValueLM("ResourcePath","SOFTWARE\\QUARIREX\\TISOffice\\Common");
				openFileDialog.Filter = "All files (*.*)|*.*";
				// The dialog result is not read; a cancelled dialog leaves FileName empty, and the
				// next line restores the previous text in that case.
				openFileDialog.ShowDialog();	
				txtLangaugeFilePath.Text=openFileDialog.FileName;
			    if (txtLangaugeFilePath.Text == "")txtLangaugeFilePath.Text = strInitialFileName;
			}
			catch(Exception ex)
			{
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : "+ex.Message, "CmdOpenFileFolderClick", "AddLanguage.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.OpenFileDialogFailed",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Runs on every selection, including the one made during construction. It locks the inputs
		/// when the code already exists, otherwise unlocks them, reloads the update date and shows
		/// the code's flag icon.
		/// </summary>
		private void cboLangaugeCodeSelectedIndexChanged(object sender, System.EventArgs e)
		{
			Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Enter Function", "cboLangaugeCodeSelectedIndexChanged", "AddLanguage.cs");
			try
			{
				//Get the selected Index of the integer
				int iIndx=cboLangaugeCode.SelectedIndex;
				// If the event fires with no selection, SelectedIndex is -1 and this indexer
				// throws into the outer catch.
				m_strLangCode=cboLangaugeCode.Items[iIndx].ToString();
				
				IDictionaryEnumerator idenum=m_arrLanguageCodeList.GetEnumerator();
				bool bFlg=false;
				string strCode;
				while(idenum.MoveNext())
				{
					strCode=idenum.Key.ToString();
					if(strCode==m_strLangCode)
					{
						bFlg=true; 
						break;
					}
				}
				// An existing code clears both boxes, makes them read-only, and disables the
				// description box and the folder button; picking a new code later re-enables them.
				if(bFlg)
				{
					Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Language Code already exists", "cboLangaugeCodeSelectedIndexChanged", "AddLanguage.cs");
					cboLangaugeCode.Focus();
					txtLangaugeFilePath.Text="";
					txtLanguageDesc.Text="";
					txtLanguageDesc.ReadOnly =true;
					cmdOpenFileFolder.Enabled=false;
					txtLanguageDesc.Enabled=false;
					txtLanguageDesc.Enabled=false;
					txtLangaugeFilePath.ReadOnly =true;
					MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.LanguageCodeExist",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
				// A code loaded as an empty string is rejected here; the combo text is cleared and
				// the inputs keep whatever state they had.
				if(m_strLangCode=="")
				{
					Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : Language Code cannot be null", "cboLangaugeCodeSelectedIndexChanged", "AddLanguage.cs");
					cboLangaugeCode.Text="";
					cboLangaugeCode.Focus();
					MessageBox.Show(ResourceHandler.GetValue("UtiltityLanguage.NullLanguageCode",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}

				// Undoes the duplicate branch's locking; the path box needs only ReadOnly reset
				// because it was never disabled.
				txtLanguageDesc.ReadOnly =false;
				txtLangaugeFilePath.ReadOnly =false;

				txtLanguageDesc.Enabled=true;
				txtLanguageDesc.Enabled=true;
				cmdOpenFileFolder.Enabled=true;


                DataSet DataSet = null;
                string strLanguage = cboLangaugeCode.Text;
                
                BOUtilities BOTest = new BOUtilities();
                // Same KT_LANGUAGE/KF_UPDATE_DATE lookup as the constructor; a failure here goes
                // to the outer catch, and the flag is then not updated.
                int iRetStat = BOTest.GetLanguagesDate(ref DataSet, strLanguage);
                m_dtDate = DataSet.Tables["KT_LANGUAGE"].Rows[0]["KF_UPDATE_DATE"].ToString();
                m_dtDateDT =Convert.ToDateTime(m_dtDate);   

                // The flag load has its own try, so a missing icon only shows FlagError and keeps
                // the date and unlocked inputs. The file name is the trimmed, upper-cased code
                // plus ".ICO", so code " ab" loads "AB.ICO" from IconLocation; invariant culture
                // keeps the upper-casing independent of the user's locale.
                try
                {
                    pbFlag.Image = Image.FromFile(Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().IconLocation + m_strLangCode.Trim().ToUpper(CultureInfo.InvariantCulture) + ".ICO");
                }
                catch (Exception ex1)
                {
                    Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : " + ex1.Message, "cboLangaugeCodeSelectedIndexChanged", "AddLanguage.cs");
                    MessageBox.Show(ResourceHandler.GetValue("UtilityLanguage.FlagError", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName", Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
			}
			catch(Exception ex)
			{
				// Reached by a -1 index, a failed date lookup or parse; the inputs may already
				// have been unlocked before the failure.
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error : "+ex.Message, "cboLangaugeCodeSelectedIndexChanged", "AddLanguage.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtilityLanguage.LangCodeError",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Closes without touching the result fields, so m_bSuccess keeps its current value.
		/// </summary>
		private void CmdCancelClick(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
	}
}
