/*
 * Builds a screen that shows application details (versions, software and dongle numbers, language,
 * database size and path, company code, server name, install path) and the current user's regional
 * date, time and language settings, and can print them. The constructor creates and lays out every
 * label, fills the regional values straight from the registry, and then calls
 * InitializeLabelValues to query the business layer and registry for the application values.
 * AttachToContentPanel then moves the group boxes, link and print button into panels owned by the
 * main window. Clicking Print opens a print dialog; on OK, CaptureScreen redraws all label texts
 * into a bitmap, and the PrintPage handler copies that bitmap onto the page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing.Printing;
using System.Data;
using System.Runtime.InteropServices;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Code access security demand: every caller on the stack that creates or uses this form must
	/// hold the FullTrust permission set, or a SecurityException is raised.
	/// </summary>
	[PermissionSetAttribute(SecurityAction.Demand, Name="FullTrust")]
	public class UISystemInformation :  Form
	{
		#region Controls
		/// <summary>
		/// Labels come in pairs: each caption label m_lblX has a value label m_lblXVal on the same
		/// row. Captions get localized resource text in the constructor. Values come from the
		/// registry there or from InitializeLabelValues.
		/// </summary>
		private System.Windows.Forms.Label m_lblName;
		private System.Windows.Forms.Label m_lblServerVer;
		private System.Windows.Forms.Label m_lblClientVer;
		private System.Windows.Forms.Label m_lblClientVerVal;
		private System.Windows.Forms.Label m_lblSoftNum;
		private System.Windows.Forms.Label m_lblDongNum;
		private System.Windows.Forms.Label m_lblLangVer;
		private System.Windows.Forms.Label m_lblSizeDb;
		private System.Windows.Forms.Label m_lblPathDb;
		private System.Windows.Forms.Label m_lblCompCode;
		private System.Windows.Forms.Label m_lblServName;
		private System.Windows.Forms.Label m_lblAppPath;
		private System.Windows.Forms.Label m_lblNameVal;
		private System.Windows.Forms.Label m_lblServerVerVal;
		private System.Windows.Forms.Label m_lblSoftNumVal;
		private System.Windows.Forms.Label m_lblDongNumVal;
		private System.Windows.Forms.Label m_lblLangVerVal;
		private System.Windows.Forms.Label m_lblSizeDbVal;
		private System.Windows.Forms.Label m_lblPathDbVal;
		private System.Windows.Forms.Label m_lblCompCodeVal;
		private System.Windows.Forms.Label m_lblServNameVal;
		private System.Windows.Forms.Label m_lblAppPathVal;
		/// <summary>
		/// Link placed above the application group box; its mouse-up handler is
		/// HyperLinkSysInfoClicked.
		/// </summary>
		private System.Windows.Forms.LinkLabel m_lblSysInfo;
		/// <summary>
		/// Private panels built in the constructor to hold the content and the print button until
		/// AttachToContentPanel moves those controls into the main window's panels.
		/// </summary>
		private System.Windows.Forms.Panel panelContentNavBar;
		private System.Windows.Forms.Panel panelCountryIdentifier;
		private System.Windows.Forms.Panel panelContent;
		internal System.Windows.Forms.Button m_cmdPrint;
		/// <summary>
		/// Print job whose PrintPage handler draws memoryImage, so CaptureScreen must have filled
		/// memoryImage before Print is called.
		/// </summary>
		private System.Drawing.Printing.PrintDocument m_printDocument;
		private System.Windows.Forms.PrintDialog m_printDialog;
		private System.Windows.Forms.GroupBox m_grpApplInfo;
		private System.Windows.Forms.GroupBox m_grpRegInfo;
		private System.Windows.Forms.Label m_lblLDate;
		private System.Windows.Forms.Label m_lblSDate;
		private System.Windows.Forms.Label m_lblTimeFt;
		private System.Windows.Forms.Label m_lblLangSetNM;
		private System.Windows.Forms.Label m_lblLangSetCd;
		private System.Windows.Forms.Label m_lblLDateVal;
		private System.Windows.Forms.Label m_lblSDateVal;
		private System.Windows.Forms.Label m_lblTimeFtVal;
		private System.Windows.Forms.Label m_lblLangSetNMVal;
		private System.Windows.Forms.Label m_lblLangSetCdVal;
		/// <summary>
		/// Off-screen copy of the screen's texts. CaptureScreen replaces it on every print, and
		/// m_printDocument_PrintPage reads it.
		/// </summary>
		private System.Drawing.Bitmap memoryImage;

		[DllImport("gdi32.dll", EntryPoint="BitBlt")]
		public static extern long BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);
		#endregion

		#region userDefined Variables
		/// <summary>
		/// Host window and panels, stored only by AttachToContentPanel; nothing else in this class
		/// reads them back.
		/// </summary>
		MainWindow m_AppWindow = null;

		Panel m_PanelContent = null;
		Panel m_PanelContentNavigation = null;
		Panel m_PanelCountryIdentifier = null;
		/// <summary>
		/// One DataSet shared by every business-layer query in InitializeLabelValues. Each query
		/// fills its own named table (KT_MODULE, KT_LANGUAGE, KT_ACCOUNT) into it, and it is
		/// cleared before the database-path query.
		/// </summary>
		public DataSet ds=new DataSet();
		PageSettings pgSettings=new PageSettings();
		private System.ComponentModel.Container components = null;

		#endregion
				

		#region DesignerCode		
		/// <summary>
		/// Builds the whole screen in code rather than through InitializeComponent. It creates the
		/// controls, sets fonts and colours from the shared Globals settings, and gives the
		/// captions localized text. It then places the controls in group boxes and panels, fills
		/// the values, sets the help topic and sets the tooltip. Exceptions thrown by
		/// InitializeLabelValues outside its own try blocks propagate out of this constructor.
		/// </summary>
		public UISystemInformation(MainWindow inAppWindow,ref System.Windows.Forms.Panel inpnlContent, ref System.Windows.Forms.Panel inpnlContentNavBar, ref System.Windows.Forms.Panel inpnlCountryIdentifier)
		{
			m_lblName = new System.Windows.Forms.Label();
			m_lblNameVal = new System.Windows.Forms.Label();
			m_lblSoftNum = new System.Windows.Forms.Label();
			m_lblSoftNumVal = new System.Windows.Forms.Label();
			m_lblDongNum = new System.Windows.Forms.Label();
			m_lblDongNumVal = new System.Windows.Forms.Label();
			m_lblLangVer = new System.Windows.Forms.Label();
			m_lblLangVerVal = new System.Windows.Forms.Label();
			m_lblSizeDb = new System.Windows.Forms.Label();
			m_lblSizeDbVal = new System.Windows.Forms.Label();
			m_lblPathDb = new System.Windows.Forms.Label();
			m_lblPathDbVal = new System.Windows.Forms.Label();
			m_lblCompCode = new System.Windows.Forms.Label();
			m_lblCompCodeVal = new System.Windows.Forms.Label();
			m_lblServName = new System.Windows.Forms.Label();
			m_lblServNameVal = new System.Windows.Forms.Label();
			m_lblAppPath = new System.Windows.Forms.Label();
			m_lblAppPathVal = new System.Windows.Forms.Label();
			m_lblSysInfo = new System.Windows.Forms.LinkLabel();
			m_lblServerVer = new System.Windows.Forms.Label();
			m_lblServerVerVal = new System.Windows.Forms.Label();
			m_lblClientVer = new System.Windows.Forms.Label();
			m_lblClientVerVal = new System.Windows.Forms.Label();
			m_cmdPrint = new System.Windows.Forms.Button();
			m_grpApplInfo = new System.Windows.Forms.GroupBox();
			m_grpRegInfo = new System.Windows.Forms.GroupBox();
			m_lblLDate = new System.Windows.Forms.Label();
			m_lblSDate = new System.Windows.Forms.Label();
			m_lblTimeFt = new System.Windows.Forms.Label();
			m_lblLangSetNM = new System.Windows.Forms.Label();
			m_lblLangSetCd = new System.Windows.Forms.Label();
			m_lblLDateVal = new System.Windows.Forms.Label();
			m_lblSDateVal = new System.Windows.Forms.Label();
			m_lblTimeFtVal = new System.Windows.Forms.Label();
			m_lblLangSetNMVal = new System.Windows.Forms.Label();
			m_lblLangSetCdVal = new System.Windows.Forms.Label();
			this.panelContent = new System.Windows.Forms.Panel();
			this.panelContentNavBar = new System.Windows.Forms.Panel();
			this.panelCountryIdentifier = new System.Windows.Forms.Panel();
			// Layout is suspended while dozens of properties change, so the form does not re-lay
			// out after every assignment.
			this.m_grpRegInfo.SuspendLayout();			
			this.m_lblAppPath.SuspendLayout();
			this.SuspendLayout();

			// 
			// m_grpApplInfo
			// 
			this.m_grpApplInfo.Location = new System.Drawing.Point(8, 20);
			this.m_grpApplInfo.Name = "m_grpApplInfo";
			this.m_grpApplInfo.Size = new System.Drawing.Size(800, 300);
			m_grpApplInfo.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_grpApplInfo.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			// Group box captions, like every caption below, are resource strings looked up for the
			// current Globals culture.
			m_grpApplInfo.Text = ResourceHandler.GetValue("SystemInformation.ApplicationInformation",Globals.GetInstance().Culture);
			// Adding these labels makes the application group box their parent, so their Location
			// values below are relative to the box, not the form.
			this.m_grpApplInfo.Controls.Add(m_lblServerVerVal);
			this.m_grpApplInfo.Controls.Add(m_lblServerVer);
			this.m_grpApplInfo.Controls.Add(m_lblClientVer);
			this.m_grpApplInfo.Controls.Add(m_lblClientVerVal);
			this.m_grpApplInfo.Controls.Add(m_lblServName);
			this.m_grpApplInfo.Controls.Add(m_lblAppPath);
			this.m_grpApplInfo.Controls.Add(m_lblAppPathVal);
			this.m_grpApplInfo.Controls.Add(m_lblServNameVal);
			this.m_grpApplInfo.Controls.Add(m_lblCompCodeVal);
			this.m_grpApplInfo.Controls.Add(m_lblCompCode);
			this.m_grpApplInfo.Controls.Add(m_lblPathDbVal);
			this.m_grpApplInfo.Controls.Add(m_lblPathDb);
			this.m_grpApplInfo.Controls.Add(m_lblSizeDbVal);
			this.m_grpApplInfo.Controls.Add(m_lblSizeDb);
			this.m_grpApplInfo.Controls.Add(m_lblLangVerVal);
			this.m_grpApplInfo.Controls.Add(m_lblLangVer);
			this.m_grpApplInfo.Controls.Add(m_lblDongNumVal);
			this.m_grpApplInfo.Controls.Add(m_lblDongNum);
			this.m_grpApplInfo.Controls.Add(m_lblSoftNum);
			this.m_grpApplInfo.Controls.Add(m_lblSoftNumVal);
			this.m_grpApplInfo.Controls.Add(m_lblName);
			this.m_grpApplInfo.Controls.Add(m_lblNameVal);
			this.m_grpApplInfo.Controls.Add(m_lblSysInfo);
			// 
			// m_grpRegInfo
			// 
			m_grpRegInfo.Controls.Add(this.m_lblTimeFtVal);
			m_grpRegInfo.Controls.Add(this.m_lblTimeFt);
			m_grpRegInfo.Controls.Add(this.m_lblLangSetCdVal);
			m_grpRegInfo.Controls.Add(this.m_lblLangSetCd);
			m_grpRegInfo.Controls.Add(this.m_lblLangSetNMVal);
			m_grpRegInfo.Controls.Add(this.m_lblLangSetNM);
			m_grpRegInfo.Controls.Add(this.m_lblLDateVal);
			m_grpRegInfo.Controls.Add(this.m_lblLDate);
			m_grpRegInfo.Controls.Add(this.m_lblSDateVal);
			m_grpRegInfo.Controls.Add(this.m_lblSDate);
			// Placed below the application box: that box spans y 20 to 320 (20 + 300), so starting
			// at 330 leaves a 10-pixel gap.
			this.m_grpRegInfo.Location = new System.Drawing.Point(8, 330);			
			this.m_grpRegInfo.Name = "m_grpRegInfo";
			this.m_grpRegInfo.Size = new System.Drawing.Size(800, 148);
		    m_grpRegInfo.Font =  new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_grpRegInfo.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			m_grpRegInfo.Text = ResourceHandler.GetValue("SystemInformation.RegionalInformation",Globals.GetInstance().Culture);
			// 
			// lblName
			// 
			this.m_lblName.AutoSize = true;
			// Caption labels sit in a column at x=32 and value labels at x=290, with rows normally
			// 24 pixels apart (21, 45, 69 ...), so each caption lines up with its value.
			this.m_lblName.Location = new System.Drawing.Point(32, 21);
			this.m_lblName.Name = "Name";
			this.m_lblName.TabIndex = 0;			
			this.m_lblName.Text = ResourceHandler.GetValue("SystemInformation.Name",Globals.GetInstance().Culture);
			// 
			// lblClientVer
			// 
			this.m_lblClientVer.AutoSize = true;
			this.m_lblClientVer.Location = new System.Drawing.Point(32, 45);
			this.m_lblClientVer.Name = "m_lblClientVer";
			this.m_lblClientVer.TabIndex = 4;			
			this.m_lblClientVer.Text = ResourceHandler.GetValue("SystemInformation.ClientVersion",Globals.GetInstance().Culture);
			// 
			// lblServerVer
			// 
			this.m_lblServerVer.AutoSize = true;
			this.m_lblServerVer.Location = new System.Drawing.Point(32, 69);
			this.m_lblServerVer.Name = "m_lblServerVer";
			this.m_lblServerVer.TabIndex = 3;			
			this.m_lblServerVer.Text = ResourceHandler.GetValue("SystemInformation.ServerVersion",Globals.GetInstance().Culture);
			// 
			// lblSoftNum
			// 
			this.m_lblSoftNum.AutoSize = true;
			this.m_lblSoftNum.Location = new System.Drawing.Point(32, 93);
			this.m_lblSoftNum.Name = "m_lblSoftNum";
			this.m_lblSoftNum.TabIndex = 1;			
			this.m_lblSoftNum.Text = ResourceHandler.GetValue("SystemInformation.SoftwareNumber",Globals.GetInstance().Culture);
			// 
			// lblDongNum
			// 
			this.m_lblDongNum.AutoSize = true;
			this.m_lblDongNum.Location = new System.Drawing.Point(32, 117);
			this.m_lblDongNum.Name = "m_lblDongNum";
			this.m_lblDongNum.TabIndex = 2;			
			this.m_lblDongNum.Text = ResourceHandler.GetValue("SystemInformation.DongleNumber",Globals.GetInstance().Culture);
			// 
			// lblLangVer
			// 
			this.m_lblLangVer.AutoSize = true;
			this.m_lblLangVer.Location = new System.Drawing.Point(32, 141);
			this.m_lblLangVer.Name = "lm_lblLangVer";
			this.m_lblLangVer.TabIndex = 5;			
			this.m_lblLangVer.Text= ResourceHandler.GetValue("SystemInformation.LangVersion",Globals.GetInstance().Culture);
			// 
			// lblSizeDb
			// 
			this.m_lblSizeDb.AutoSize = true;
			this.m_lblSizeDb.Location = new System.Drawing.Point(32, 165);
			this.m_lblSizeDb.Name = "m_lblSizeDb";
			this.m_lblSizeDb.TabIndex = 6;			
			this.m_lblSizeDb.Text= ResourceHandler.GetValue("SystemInformation.SizeOfDB",Globals.GetInstance().Culture);
			// 
			// lblPathDb
			// 
			this.m_lblPathDb.AutoSize = true;
			this.m_lblPathDb.Location = new System.Drawing.Point(32, 189);
			this.m_lblPathDb.Name = "m_lblPathDb";
			this.m_lblPathDb.TabIndex = 9;			
			this.m_lblPathDb.Text= ResourceHandler.GetValue("SystemInformation.PathOfDB",Globals.GetInstance().Culture);
			// 
			// lblCompCode
			// 
			this.m_lblCompCode.AutoSize = true;
			// This row starts at 218 instead of 213 (189 + 24), leaving extra room for the
			// database-path value above, which is two lines tall.
			this.m_lblCompCode.Location = new System.Drawing.Point(32, 218);
			this.m_lblCompCode.Name = "m_lblCompCode";
			this.m_lblCompCode.TabIndex = 6;			
			this.m_lblCompCode.Text= ResourceHandler.GetValue("SystemInformation.CompanyCode",Globals.GetInstance().Culture);		
			// 
			// lblServName
			// 
			this.m_lblServName.AutoSize = true;
			this.m_lblServName.Location = new System.Drawing.Point(32, 242);
			this.m_lblServName.Name = "m_lblServName";
			this.m_lblServName.TabIndex = 10;			
			this.m_lblServName.Text= ResourceHandler.GetValue("SystemInformation.ServerName",Globals.GetInstance().Culture);			
			// 
			// lblAppPath
			// 
			this.m_lblAppPath.AutoSize = true;
			this.m_lblAppPath.Location = new System.Drawing.Point(32, 266);
			this.m_lblAppPath.Name = "m_lblAppPath";
			this.m_lblAppPath.TabIndex = 8;			
			this.m_lblAppPath.Text= ResourceHandler.GetValue("SystemInformation.PathOfApp",Globals.GetInstance().Culture);
			// 
			// lblNameVal
			// 
			this.m_lblNameVal.AutoSize = true;
			this.m_lblNameVal.Location = new System.Drawing.Point(290, 21);
			this.m_lblNameVal.Name = "m_lblNameVal";
			this.m_lblNameVal.TabIndex = 11;			
			// Application name comes from the shared "Global.AppName" resource, the same string
			// used as the title of every message box here.
			this.m_lblNameVal.Text=ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture);
			// 
			// lblClientVerVal
			// 
			this.m_lblClientVerVal.AutoSize = true;
			this.m_lblClientVerVal.Location = new System.Drawing.Point(290, 45);
			this.m_lblClientVerVal.Name = "m_lblClientVerVal";			
			this.m_lblClientVerVal.TabIndex = 12;
			// Value labels start empty and InitializeLabelValues fills them; the client version
			// stays empty if its registry read fails.
			this.m_lblClientVerVal.Text="";
			// 
			// lblServerVerVal
			//
			this.m_lblServerVerVal.AutoSize = true;
			this.m_lblServerVerVal.Location = new System.Drawing.Point(290, 69);
			this.m_lblServerVerVal.Name = "m_lblServerVerVal";			
			this.m_lblServerVerVal.TabIndex = 20;
			this.m_lblServerVerVal.Text="";
			// 
			// lblSoftNumVal
			// 
			this.m_lblSoftNumVal.AutoSize = true;
			this.m_lblSoftNumVal.Location = new System.Drawing.Point(290, 93);
			this.m_lblSoftNumVal.Name = "m_lblSoftNumVal";			
			this.m_lblSoftNumVal.TabIndex = 12;
			this.m_lblSoftNumVal.Text="";
			// 
			// lblDongNumVal
			//
			this.m_lblDongNumVal.AutoSize=true;
			string serial=Convert.ToString(Globals.GetInstance().DongleNumber);
			this.m_lblDongNumVal.Location = new System.Drawing.Point(290, 117);
			this.m_lblDongNumVal.Name = "m_lblDongNumVal";			
			this.m_lblDongNumVal.TabIndex = 13;
			this.m_lblDongNumVal.Text="";
			// 
			// lblLangVerVal
			// 
			this.m_lblLangVerVal.AutoSize = true;
			this.m_lblLangVerVal.Location = new System.Drawing.Point(290, 141);
			this.m_lblLangVerVal.Name = "m_lblLangVerVal";			
			this.m_lblLangVerVal.TabIndex = 14;
			this.m_lblLangVerVal.Text="";
			// 
			// lblSizeDbVal
			// 
			this.m_lblSizeDbVal.AutoSize = true;
			this.m_lblSizeDbVal.Location = new System.Drawing.Point(290, 164);
			this.m_lblSizeDbVal.Name = "m_lblSizeDbVal";			
			this.m_lblSizeDbVal.TabIndex = 15;
			this.m_lblSizeDbVal.Text="";
			// 
			// lblPathDbVal
			// 
			this.m_lblPathDbVal.AutoSize = false;
			this.m_lblPathDbVal.Location = new System.Drawing.Point(290, 189);
			this.m_lblPathDbVal.Name = "m_lblPathDbVal";			
			this.m_lblPathDbVal.TabIndex = 16;
			this.m_lblPathDbVal.Text="";
			this.m_lblPathDbVal.Size=new System.Drawing.Size(500,35);
			// 
			// lblCompCodeVal
			// 
			this.m_lblCompCodeVal.AutoSize = true;
			this.m_lblCompCodeVal.Location = new System.Drawing.Point(290, 218);
			this.m_lblCompCodeVal.Name = "m_lblCompCodeVal";			
			this.m_lblCompCodeVal.TabIndex = 17;
			this.m_lblCompCodeVal.Text="";
			// 
			// lblServNameVal
			// 
			this.m_lblServNameVal.AutoSize = true;
			this.m_lblServNameVal.Location = new System.Drawing.Point(290, 242);
			this.m_lblServNameVal.Name = "m_lblServNameVal";			
			this.m_lblServNameVal.TabIndex = 19;
			this.m_lblServNameVal.Text = "";
			// 
			// lblAppPathVal
			// 
			this.m_lblAppPathVal.AutoSize = true;
			this.m_lblAppPathVal.Location = new System.Drawing.Point(290, 266);
			this.m_lblAppPathVal.Name = "m_lblAppPathVal";			
			this.m_lblAppPathVal.TabIndex = 18;
			this.m_lblAppPathVal.Text="";
			// 
			// lblSysInfo
			// 
     		this.m_lblSysInfo.AutoSize = true; 
			// Placed near the top right of the application group box, at x=500, y=4.
			this.m_lblSysInfo.Location = new System.Drawing.Point(500, 4);
			this.m_lblSysInfo.Name = "lm_lblSysInfo";
			this.m_lblSysInfo.TabIndex = 21;
			((System.Windows.Forms.Label)this.m_lblSysInfo).TabStop=true;
			this.m_lblSysInfo.Text= ResourceHandler.GetValue("SystemInformation.SystemInformation",Globals.GetInstance().Culture);
            // Bound to MouseUp, not LinkClicked, so it runs on the release of any mouse button
            // over the link.
            this.m_lblSysInfo.MouseUp+=new MouseEventHandler(HyperLinkSysInfoClicked);
			// 
			// lblLDate
			// 
			this.m_lblLDate.AutoSize = true;
			this.m_lblLDate.Location = new System.Drawing.Point(32, 21);
			this.m_lblLDate.Name = "m_lblLDate";
			this.m_lblLDate.TabIndex = 0;			
			this.m_lblLDate.Text= ResourceHandler.GetValue("SystemInformation.LongDate",Globals.GetInstance().Culture);
			// 
			// lblSDate
			// 
			this.m_lblSDate.AutoSize = true;
			this.m_lblSDate.Location = new System.Drawing.Point(32, 45);
			this.m_lblSDate.Name = "m_lblSDate";
			this.m_lblSDate.TabIndex = 1;			
			this.m_lblSDate.Text= ResourceHandler.GetValue("SystemInformation.ShortDate",Globals.GetInstance().Culture);
			// 
			// lblTimeFt
			// 
			this.m_lblTimeFt.AutoSize = true;
			this.m_lblTimeFt.Location = new System.Drawing.Point(32, 69);
			this.m_lblTimeFt.Name = "m_lblTimeFt";
			this.m_lblTimeFt.TabIndex = 2;			
			this.m_lblTimeFt.Text= ResourceHandler.GetValue("SystemInformation.TimeFormat",Globals.GetInstance().Culture);
			// 
			// lblLangSetNM
			// 
			this.m_lblLangSetNM.AutoSize = true;
			this.m_lblLangSetNM.Location = new System.Drawing.Point(32, 93);
			this.m_lblLangSetNM.Name = "m_lblLangSetNM";
			this.m_lblLangSetNM.TabIndex = 3;			
			this.m_lblLangSetNM.Text= ResourceHandler.GetValue("SystemInformation.LangSettingName",Globals.GetInstance().Culture);
			// 
			// lblLangSetCd
			// 
			this.m_lblLangSetCd.AutoSize = true;
			this.m_lblLangSetCd.Location = new System.Drawing.Point(32, 117);
			this.m_lblLangSetCd.Name = "m_lblLangSetCd";
			this.m_lblLangSetCd.TabIndex = 4;			
			this.m_lblLangSetCd.Text= ResourceHandler.GetValue("SystemInformation.LangSettingCode",Globals.GetInstance().Culture);
			// 
			// lblLDateVal
			// 
			this.m_lblLDateVal.AutoSize = true;
			this.m_lblLDateVal.Location = new System.Drawing.Point(290, 21);
			this.m_lblLDateVal.Name = "m_lblLDateVal";
			this.m_lblLDateVal.TabIndex = 5;			
			// Regional values are read from the current user's "Control Panel\International"
			// registry key: long date, short date, time format and, below, the language code.
			this.m_lblLDateVal.Text= RegistryHandler.ReadValueCU("sLongDate","Control Panel\\International");
			// 
			// lblSDateVal
			// 
			this.m_lblSDateVal.AutoSize = true;
			this.m_lblSDateVal.Location = new System.Drawing.Point(290, 45);
			this.m_lblSDateVal.Name = "m_lblSDateVal";
			this.m_lblSDateVal.TabIndex = 6;			
			this.m_lblSDateVal.Text=RegistryHandler.ReadValueCU("sShortDate","Control Panel\\International");
			// 
			// lblTimeFtVal
			// 
			this.m_lblTimeFtVal.AutoSize = true;
			this.m_lblTimeFtVal.Location = new System.Drawing.Point(290, 69);
			this.m_lblTimeFtVal.Name = "m_lblTimeFtVal";
			this.m_lblTimeFtVal.TabIndex = 7;			
			this.m_lblTimeFtVal.Text= RegistryHandler.ReadValueCU("sTimeFormat","Control Panel\\International");
			// 
			// lblLangSetNMVal
			// 
			this.m_lblLangSetNMVal.AutoSize = true;
			this.m_lblLangSetNMVal.Location = new System.Drawing.Point(290, 93);
			this.m_lblLangSetNMVal.Name = "m_lblLangSetNMVal";
			this.m_lblLangSetNMVal.TabIndex = 8;			
			// Language name comes from the thread's current culture, not from the registry like
			// the other regional values.
			this.m_lblLangSetNMVal.Text= System.Globalization.CultureInfo.CurrentCulture.EnglishName;
			// 
			// lblLangSetCdVal
			// 
			this.m_lblLangSetCdVal.AutoSize = true;
			this.m_lblLangSetCdVal.Location = new System.Drawing.Point(290, 117);
			this.m_lblLangSetCdVal.Name = "m_lblLangSetCdVal";
			this.m_lblLangSetCdVal.TabIndex = 9;			
			this.m_lblLangSetCdVal.Text= RegistryHandler.ReadValueCU("sLanguage","Control Panel\\International");

			// Form geometry. These controls end up in panelContent and later in the host's panel,
			// so these values matter only while the form itself is shown.
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.Location = new System.Drawing.Point(100, 100);
			this.ClientSize = new System.Drawing.Size(800, 500);
			this.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			// A WinForms control has only one parent, so each later Controls.Add of these group
			// boxes, to panelContent here and to the host panel in AttachToContentPanel, moves
			// them away from their previous parent.
			this.Controls.Add(this.m_grpRegInfo);
			this.Controls.Add(this.m_grpApplInfo);			
			this.Name = "UISystemInformation";
			this.Text = "Application";
			this.ResumeLayout(false);
			// 
			// btnPrint
			// 
			this.m_cmdPrint.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.m_cmdPrint.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_cmdPrint.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
			// Icon file is loaded from the main window's icon folder; the Bitmap constructor
			// throws if Print.ico cannot be found there.
			this.m_cmdPrint.Image =  new Bitmap(inAppWindow.GetIconLocation()+"Print.ico");
			this.m_cmdPrint.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_cmdPrint.Location = new System.Drawing.Point(8,9);
			this.m_cmdPrint.Name = "m_cmdPrint";
			this.m_cmdPrint.Size = new System.Drawing.Size(68, 40);
			this.m_cmdPrint.TabIndex = 5;
			this.m_cmdPrint.Text = ResourceHandler.GetValue("Setting.Print",Globals.GetInstance().Culture);
			this.m_cmdPrint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// Clicking runs m_cmdPrint_Click, which shows the print dialog and then prints.
			this.m_cmdPrint.Click += new System.EventHandler(m_cmdPrint_Click);
			// 
			// printDocument
			// 
			m_printDocument = new System.Drawing.Printing.PrintDocument();
			// Each page the document prints raises PrintPage, which is where memoryImage gets
			// drawn.
			m_printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.m_printDocument_PrintPage);
			// 
			// printDialog						
			// 
			m_printDialog = new PrintDialog();
			// 
			// panelContentNavBar
			// 
			panelContentNavBar.BackColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			panelContentNavBar.Controls.Add(this.m_cmdPrint);
			panelContentNavBar.Location = new System.Drawing.Point(144, 90);			
			panelContentNavBar.Name = "panelContentNavBar";
			panelContentNavBar.Size = new System.Drawing.Size(666, 54);
			panelContentNavBar.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			panelContentNavBar.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["ContentNavBar"];
			// 
			// panelContent
			// 
			panelContent.AutoScroll = true;			
			panelContent.BackColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];
			// These adds move the link and both group boxes out of the form and into panelContent.
			panelContent.Controls.Add(this.m_lblSysInfo);
			panelContent.Controls.Add(this.m_grpRegInfo);
			panelContent.Controls.Add(this.m_grpApplInfo);
			panelContent.Location = new System.Drawing.Point(145, 146);			
			panelContent.Name = "panelContent";
			panelContent.Size = new System.Drawing.Size(880, 580);
			panelContent.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]), (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			panelContent.ForeColor = (System.Drawing.Color)Globals.GetInstance().FontColour["Content"];



			panelContentNavBar.SuspendLayout();
			// Clearing the bar and then adding the button leaves m_cmdPrint as its only child,
			// whatever was added earlier.
			panelContentNavBar.Controls.Clear();
			panelContentNavBar.Controls.AddRange(new Control[] {m_cmdPrint});
			panelContentNavBar.ResumeLayout();						
			
			//Calling the function to initialize the labels
			InitializeLabelValues();
			
				// Sets the shared help context to the "SSI" topic, so help opened while this
				// screen is up points there.
				Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["SSI"]);
				// Tooltip setup depends on the "Hint" setting; see SetToolTip.
				SetToolTip();
			

		}

		private void InitializeComponent()
		{	
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(624, 398);
			this.Name = "UISystemInformation";
			this.Load += new System.EventHandler(this.UISystemInformation_Load);
			this.m_grpRegInfo.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Does not copy pixels from the screen. It redraws each caption and value text in black
		/// onto a new bitmap the size of panelContent. Group headings are bold at x=100, captions
		/// at x=120 and values at x=320. Rows are mostly 24 pixels apart, so the printout follows
		/// the on-screen layout using the label texts current at the moment of the call.
		/// </summary>
		void CaptureScreen()
		{
			// A new bitmap is created on every call, sized from panelContent (880 x 580 as set in
			// the constructor), and becomes the image the next print will draw.
			memoryImage=new System.Drawing.Bitmap(panelContent.Size .Width,panelContent.Size .Height);
			Graphics mGraphics=Graphics.FromImage(memoryImage);
			Font bodyFontNornml=new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));												
			Font bodyFontBold=new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));																
			
			SolidBrush blackbrush=new SolidBrush(Color.Black);
			
			// Application heading at y=10, then one row per field from y=40 in 24-pixel steps: 40,
			// 64, 88 and so on up to 256.
			mGraphics.DrawString(m_grpApplInfo.Text,bodyFontBold,blackbrush,100,10);
			mGraphics.DrawString(m_lblName.Text,bodyFontNornml,blackbrush,120,40);
			mGraphics.DrawString(m_lblNameVal.Text,bodyFontNornml,blackbrush,320,40);		
			mGraphics.DrawString(m_lblClientVer.Text,bodyFontNornml,blackbrush,120,64);
			mGraphics.DrawString(m_lblClientVerVal.Text,bodyFontNornml,blackbrush,320,64);		
			mGraphics.DrawString(m_lblServerVer.Text,bodyFontNornml,blackbrush,120,88);
			mGraphics.DrawString(m_lblServerVerVal.Text,bodyFontNornml,blackbrush,320,88);		
			mGraphics.DrawString(m_lblSoftNum.Text,bodyFontNornml,blackbrush,120,112);
			mGraphics.DrawString(m_lblSoftNumVal.Text,bodyFontNornml,blackbrush,320,112);		
			mGraphics.DrawString(m_lblDongNum.Text,bodyFontNornml,blackbrush,120,136);
			mGraphics.DrawString(m_lblDongNumVal.Text,bodyFontNornml,blackbrush,320,136);		
			mGraphics.DrawString(m_lblLangVer.Text,bodyFontNornml,blackbrush,120,160);
			mGraphics.DrawString(m_lblLangVerVal.Text,bodyFontNornml,blackbrush,320,160);		
			mGraphics.DrawString(m_lblSizeDb.Text,bodyFontNornml,blackbrush,120,184);
			mGraphics.DrawString(m_lblSizeDbVal.Text,bodyFontNornml,blackbrush,320,184);		
			mGraphics.DrawString(m_lblPathDb.Text,bodyFontNornml,blackbrush,120,208);
			mGraphics.DrawString(m_lblPathDbVal.Text,bodyFontNornml,blackbrush,320,208);		
			mGraphics.DrawString(m_lblCompCode.Text,bodyFontNornml,blackbrush,120,232);
			mGraphics.DrawString(m_lblCompCodeVal.Text,bodyFontNornml,blackbrush,320,232);		
			mGraphics.DrawString(m_lblServName.Text,bodyFontNornml,blackbrush,120,256);
			mGraphics.DrawString(m_lblServNameVal.Text,bodyFontNornml,blackbrush,320,256);		
			// Application path drops to y=286, 30 below the previous row rather than 24, which
			// gives the two-line database path above a little more room.
			mGraphics.DrawString(m_lblAppPath.Text,bodyFontNornml,blackbrush,120,286);
			mGraphics.DrawString(m_lblAppPathVal.Text,bodyFontNornml,blackbrush,320,286);					
			// Regional heading at y=310, then its five rows at 334 to 430, again 24 pixels apart.
			mGraphics.DrawString(m_grpRegInfo.Text,bodyFontBold,blackbrush,100,310);
			mGraphics.DrawString(m_lblLDate.Text,bodyFontNornml,blackbrush,120,334);
			mGraphics.DrawString(m_lblLDateVal.Text,bodyFontNornml,blackbrush,320,334);		
			mGraphics.DrawString(m_lblSDate.Text,bodyFontNornml,blackbrush,120,358);
			mGraphics.DrawString(m_lblSDateVal.Text,bodyFontNornml,blackbrush,320,358);		
			mGraphics.DrawString(m_lblTimeFt.Text,bodyFontNornml,blackbrush,120,382);
			mGraphics.DrawString(m_lblTimeFtVal.Text,bodyFontNornml,blackbrush,320,382);		
			mGraphics.DrawString(m_lblLangSetNM.Text,bodyFontNornml,blackbrush,120,406);
			mGraphics.DrawString(m_lblLangSetNMVal.Text,bodyFontNornml,blackbrush,320,406);		
			mGraphics.DrawString(m_lblLangSetCd.Text,bodyFontNornml,blackbrush,120,430);
			mGraphics.DrawString(m_lblLangSetCdVal.Text,bodyFontNornml,blackbrush,320,430);		
			// Only the Graphics object is disposed; the bitmap is kept for the PrintPage handler.
			mGraphics.Dispose();

		}
		
		#region Events

		/// <summary>
		/// Draws the stored bitmap at the top-left of the page at panelContent's size. HasMorePages
		/// is never set and defaults to false, so the job is a single page.
		/// </summary>
		private void m_printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// memoryImage must already exist; the click handler makes sure of this by calling
			// CaptureScreen just before Print.
			e.Graphics.DrawImage(memoryImage,0,0,panelContent.Width,panelContent.Height);			
		}

		/// <summary>
		/// Prints only when the user confirms the dialog. Cancelling skips both the capture and the
		/// print.
		/// </summary>
		private void m_cmdPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				PrintDialog pDlg=new PrintDialog();

				// Zero bottom margin on the document's default page settings before the dialog
				// sees the document.
				m_printDocument.DefaultPageSettings.Margins.Bottom=0;
				// Linking the dialog to the document means the printer the user picks is written
				// into the document's PrinterSettings, which Print then uses.
				pDlg.Document=m_printDocument;
				if (pDlg.ShowDialog() == DialogResult.OK)
				{
					// Capture must come before Print, because printing raises PrintPage, and that
					// handler draws memoryImage.
					CaptureScreen();
					m_printDocument.Print();
				}
			}
			catch(Exception ex)
			{
				// Any failure in the dialog, capture or print is logged with its message, and the
				// user sees the localized "Print.Error" text.
				Logger.GetInstance().Log("Error : " + ex.Message, "m_cmdPrint_Click", "UISystemInformation");
				MessageBox.Show(ResourceHandler.GetValue("Print.Error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}

		private void UISystemInformation_Load(object sender, System.EventArgs e)
		{
		}
		#endregion

		/// <summary>
		/// Keeps references to the host window and panels, then moves this screen's controls into
		/// them. The group boxes and link go into the host content panel. The host navigation bar
		/// is cleared and given only the print button. The country-identifier panel is cleared and
		/// left empty. Because a control has one parent, each add takes the control out of
		/// panelContent or the private navigation bar.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow,ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavigation, ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			m_AppWindow = inAppWindow;
			m_PanelContent = inPanelContent;
			m_PanelContentNavigation = inPanelContentNavigation;
			m_PanelCountryIdentifier = inPanelCountryIdentifier;

			#region Content
			
			// Added without clearing, so any controls already in the host content panel stay next
			// to these.
			inPanelContent.Controls.Add(m_grpApplInfo);
			inPanelContent.Controls.Add(m_grpRegInfo);			
			inPanelContent.Controls.Add(this.m_lblSysInfo);
			inPanelContent.ResumeLayout();


			#endregion

			#region Content Navigation
			
			inPanelContentNavigation.SuspendLayout();
			// Clearing first removes any other screen's buttons from the shared navigation bar
			// before the print button is added.
			inPanelContentNavigation.Controls.Clear();
			inPanelContentNavigation.Controls.Add(m_cmdPrint);				
			inPanelContentNavigation.ResumeLayout();

			#endregion

			#region Country Identifier

			inPanelCountryIdentifier.SuspendLayout();
			// This screen has no country-identifier content, so the panel is only emptied.
			inPanelCountryIdentifier.Controls.Clear();
			inPanelCountryIdentifier.ResumeLayout();

			#endregion

		}

		private void HyperLinkSysInfoClicked(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
			SystemInformation m_frmSystemInfo = new SystemInformation();
		}


		/// <summary>
		/// Fills the application value labels. It gathers the software number and language version
		/// through the shared DataSet, each query in its own try block that logs the error and
		/// shows it. It then gets the company code, server name, install path, database path and
		/// size, and the dongle id. Last, it writes every value label and builds the client version
		/// from the registry. A value whose query failed stays null, and in string concatenation
		/// null becomes empty. For example, if the language query fails the label shows "/".
		/// </summary>
		public void InitializeLabelValues()
		{
			string silicId = null;
			string graphicsModuleSw = null;
			string appSw = null;

			BOUtilities objBOUtilities=new BOUtilities();
			try
			{
				// Fills the KT_MODULE table; its first row, first column is shown as the software
				// number.
				objBOUtilities.GetSoftwareNum(ref ds);

				appSw=Convert.ToString(ds.Tables["KT_MODULE"].Rows[0][0]);
				// Scans rows after the first for the first value that differs from row 0. For
				// example, with rows A, A, B, graphicsModuleSw is "" after row 1 and "B" after row
				// 2, and the loop then ends.
				for (int i=1;i<ds.Tables["KT_MODULE"].Rows.Count;i++)
				{	
					// get the graphics module
					if (ds.Tables["KT_MODULE"].Rows[i][0].ToString() != appSw)
					{												
						graphicsModuleSw = ds.Tables["KT_MODULE"].Rows[i][0].ToString();
						// Setting i to Count makes the loop condition fail, so the scan stops at
						// the first differing row.
						i=ds.Tables["KT_MODULE"].Rows.Count;
					}
					else
					{
						graphicsModuleSw="";
					}
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "InitializeLabelValues", "UISystemInformation");
				MessageBox.Show(ex.ToString(),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			// Stay null if the language query below throws, which gives the "/" case in the final
			// label.
			string lang=null;
			string locale=null;
			string usercode;
			try
			{
				usercode=Globals.UserCode;
				// Language row is chosen by the static Globals.UserCode. Column 0 is the language
				// and column 1 the locale, shown as "lang/locale".
				objBOUtilities.GetLangVer(usercode,ref ds);
				lang=Convert.ToString(ds.Tables["KT_LANGUAGE"].Rows[0][0]);
				locale=Convert.ToString(ds.Tables["KT_LANGUAGE"].Rows[0][1]);
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "InitializeLabelValues", "UISystemInformation");
				MessageBox.Show(ex.ToString(),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

			string compcode=null;
			// Company code comes back through the ref argument and is then used to pick the
			// account row in the database-path query.
			objBOUtilities.GetCompanyCode(ref compcode);

			// Get Server name
			string servername = RegistryHandler.ReadValueLM("AdminDBServer","SOFTWARE\\QUARIREX\\TISOffice\\Common");
			
			// Get Application Path
			string appPath = RegistryHandler.ReadValueLM("TISOffice_HOME","SOFTWARE\\QUARIREX\\TISOffice\\Common");
			
			//get DB path
			ds.Clear ();

			// DataSet.Clear, just above, empties the rows of every table in ds, including
			// KT_MODULE and KT_LANGUAGE, but keeps the tables themselves. This query and the lines
			// below are not inside a try, so an exception from here on propagates to the caller.
			objBOUtilities.GetDBPath(compcode,ref ds);

			// Column 2 of the first KT_ACCOUNT row holds the database path shown on screen.
			string dbPath=Convert.ToString(ds.Tables["KT_ACCOUNT"].Rows[0][2]);
		
			// Get Db size
			string dbSize=null;
			// Size comes back as a string through the ref argument and is shown with " MB"
			// appended; if it stays null the label reads " MB".
			objBOUtilities.GetDBSize(ref dbSize);

			#region Find Dongle

			// status decides the outcome: 0 means a dongle id was obtained, and any other value
			// blanks the id below.
			int status=0;
			// Tries a local dongle first; 0 means it answered.
			status=objBOUtilities.PingDongle();
			if(status == 0)
			{
				System.UInt16 readStatus=0,address=0,data=0;			
				// Reads one word at address 0 into data, and its decimal text becomes the shown
				// id. status stays 0 on this path.
				readStatus=Superpro.RNBOsproRead(Superpro.packet,address,ref data);												
				silicId = data.ToString();
			} 
			else
			{
				// No local dongle: the server is searched instead, and its return value replaces
				// status.
				status=objBOUtilities.FindDongleOnServer(ref silicId);
			}

			// Example: the local ping returns nonzero and the server search also returns nonzero,
			// so the id is set to "". If the server search returns 0, the id it found is kept.
			if(status!=0)
			{
				silicId = "";
			}
			#endregion


			// Server version is fetched directly here, outside any try.
			m_lblServerVerVal.Text = objBOUtilities.GetServerInfo();
			m_lblSoftNumVal.Text = appSw;
			m_lblDongNumVal.Text = silicId;
			m_lblLangVerVal.Text = lang + "/" + locale;
			// For example, a dbSize of "120" is shown as "120 MB".
			m_lblSizeDbVal.Text = dbSize + " MB";
			m_lblPathDbVal.Text = dbPath;
			m_lblCompCodeVal.Text = compcode;
			m_lblAppPathVal.Text = appPath;
			m_lblServNameVal.Text = servername;
			try
			{
				// Client version is three machine-wide registry values joined by dots. For
				// example, 3, 1 and 42 give "3.1.42".
				m_lblClientVerVal.Text = RegistryHandler.ReadValueLM("MajorClientVersion","SOFTWARE\\QUARIREX\\TISOffice\\Common") + "." + RegistryHandler.ReadValueLM("MinorClientVersion","SOFTWARE\\QUARIREX\\TISOffice\\Common") + "." + RegistryHandler.ReadValueLM("ClientBuildVersion","SOFTWARE\\QUARIREX\\TISOffice\\Common");
			}
			catch(Exception ex)
			{
				// A failed registry read is only logged, so the client version label keeps the
				// empty text set in the constructor.
				Logger.GetInstance().Log("Error : " + ex.Message, "InitializeLabelValues", "UISystemInformation");
			}
		}
		/// <summary>
		/// Adds a tooltip to the print button only when the "Hint" setting converts to true. A
		/// setting that Convert.ToBoolean cannot parse, such as the string "1", throws; the error
		/// is caught here and shown as a generic error message.
		/// </summary>
		private void SetToolTip()
		{
			try
			{
				
				ToolTip t = new ToolTip();
				Logger.GetInstance().Log("Setting the tool tip for the various buttons","SetToolTip","UIImportFleetData");
				bool m_Show = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);
				if (m_Show)
				{
					// Delays are in milliseconds: the tip appears 200 ms after hovering, stays up
					// for 5 seconds, and takes 500 ms to reappear when moving between controls.
					// ShowAlways keeps it working even when the form is not active.
					t.AutoPopDelay=5000;
					t.InitialDelay=200;
					t.ReshowDelay=500;
					t.ShowAlways = true;
					t.SetToolTip(this.m_cmdPrint,ResourceHandler.GetValue("SysytemInformation.PrintToolTip",Globals.GetInstance().Culture));					
				}
			}
			catch(Exception ex)
			{
				// The user sees the generic localized error text, and the exception message goes
				// only to the log.
				MessageBox.Show(ResourceHandler.GetValue("VehicleList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message, "SetToolTip", "UIImportFleetData");
			}

			
		}	
	}
}
