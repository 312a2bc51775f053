/*
 * Builds a fixed-size dialog that lists the languages from the KT_LANGUAGE table as check boxes
 * and hands back the rows the user ticks. The constructor creates the controls by hand and asks
 * BOReports.GetLanguageList to fill dsLanguageDetail. It adds one check box per row, named after
 * that row's KF_LANG_CODE, and pre-ticks the row whose KF_FILE_CODE matches the current culture.
 * The button handler reads the ticked boxes back by name, filters dsLanguageDetail to those codes
 * and replaces the contents of the public dsLanguageList with the result before closing. Fonts,
 * colours, texts and icons come from the Globals and ResourceHandler singletons, keyed by the
 * current culture.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Data;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public class UILanguageSelection : System.Windows.Forms.Form
	{
		#region Fields
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox grpLanguage;
		private System.Windows.Forms.Button cmdViewReport;
		/// <summary>
		/// Holds comma-separated, single-quoted language codes that the click handler builds for
		/// the row filter.
		/// </summary>
		private string strSelLanguageList;
		/// <summary>
		/// Receives the selected language rows; it is created empty in the constructor, and its
		/// tables are replaced on each confirmed selection.
		/// </summary>
		public DataSet dsLanguageList;
		/// <summary>
		/// Holds the full language table as filled by GetLanguageList; the click handler filters
		/// it, so its KT_LANGUAGE table must remain for the form's lifetime.
		/// </summary>
		private DataSet dsLanguageDetail;
		//Object of the Businesslayer BOReports referenced 
		private BOReports boReports=new BOReports();
		#endregion
		#region Constructor Function
		public UILanguageSelection()
		{
			try
			{
				//Entering the Constructor of UILanguageSelection
				Logger.GetInstance().Log("Entering the Constructor of UILanguageSelection","UILanguageSelection","UILanguageSelection.cs");
				//sets the resource manager
				System.Resources.ResourceManager resource = new System.Resources.ResourceManager(typeof(UILanguageSelection));
				this.panel1 = new System.Windows.Forms.Panel();
				this.cmdViewReport = new System.Windows.Forms.Button();
				this.grpLanguage = new System.Windows.Forms.GroupBox();
				BOReports boReports=new BOReports();
				this.dsLanguageList=new DataSet();
				this.dsLanguageDetail=new DataSet();
				this.panel1.SuspendLayout();
				this.SuspendLayout();
				// 
				// panel1
				// 
				this.panel1.Controls.Add(this.cmdViewReport);
				this.panel1.Controls.Add(this.grpLanguage);
				// The panel starts 14 pixels above the client area, so the group box at y 22
				// inside it appears at y 8 on the form.
				this.panel1.Location = new System.Drawing.Point(45, -14);
				this.panel1.Name = "panel1";
				this.panel1.Size = new System.Drawing.Size(642, 454);
				this.panel1.TabIndex = 1;
				// 
				// grpLanguage
				// 
				this.grpLanguage.Location = new System.Drawing.Point(3, 22);
				this.grpLanguage.Name = "grpLanguage";
				this.grpLanguage.Size = new System.Drawing.Size(545, 382);
				this.grpLanguage.TabStop = false;
				this.grpLanguage.TabIndex = 2;
				this.grpLanguage.Text = ResourceHandler.GetValue("UILanguageSelection.SelectLanguage",Globals.GetInstance().Culture);
				this.grpLanguage.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				this.grpLanguage.ForeColor =((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
				#region "Language Controls Addition in to the groupbox"
				//Loop till the number of languages present
				if(boReports.GetLanguageList(ref dsLanguageDetail).Equals(0))
				{
					if(!dsLanguageDetail.Tables["KT_LANGUAGE"].Equals(null))
					{
						// Boxes start 22 pixels down (12 + 10) and step 36 pixels per row. After
						// every 10 boxes the counter resets and a new column begins 195 pixels to
						// the right. For example, the 11th language lands at (203, 22) and the
						// 12th at (203, 58). Tab indexes start at 1.
						int iTopAlign = 10;
						int iLeftAlign = 8;
						int i = 0;
						int iCount=1;
						foreach(DataRow dr in dsLanguageDetail.Tables["KT_LANGUAGE"].Rows)
						{
							//creates control
							CheckBox CmdLanguageSelection = new CheckBox();
							//layout check box position
							if(i==10)
							{
								iLeftAlign+=195;
								iTopAlign = 10;
								i=0;
							}
							CmdLanguageSelection.Location = new System.Drawing.Point(iLeftAlign, 12 + iTopAlign);
							// The check box name carries the language code, which the click
							// handler reads back to build the filter, so it must stay the trimmed
							// KF_LANG_CODE.
							CmdLanguageSelection.Name = dr["KF_LANG_CODE"].ToString().Trim();
							CmdLanguageSelection.Size = new System.Drawing.Size(140, 25);
							CmdLanguageSelection.TabIndex = iCount;
							// The label is looked up under the resource key
							// UILanguageSelection.<code>.
							CmdLanguageSelection.Text =ResourceHandler.GetValue("UILanguageSelection."+dr["KF_LANG_CODE"].ToString().Trim(),Globals.GetInstance().Culture);
							CmdLanguageSelection.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]), FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
							CmdLanguageSelection.ForeColor =((System.Drawing.Color)(Globals.GetInstance().FontColour["Content"]));
							//add control in to the panel
							this.grpLanguage.Controls.Add(CmdLanguageSelection);
							// File code and culture are compared in upper case under the invariant
							// culture, so the language matching Globals.Culture starts ticked.
							if(dr["KF_FILE_CODE"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals(Globals.GetInstance().Culture.ToUpper(System.Globalization.CultureInfo.InvariantCulture)))
								CmdLanguageSelection.Checked=true;
							//increment top align
							iTopAlign += 36;
							i+=1;
							iCount+=1;
						}
					}
				}
				#endregion
				// 
				// cmdViewReport
				// 
				this.cmdViewReport.Font = new System.Drawing.Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]), FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				this.cmdViewReport.ForeColor =((System.Drawing.Color)(Globals.GetInstance().FontColour["ContentNavBar"]));
				// Loading the image can throw. If it does, the catch below handles it and the
				// remaining setup lines are skipped.
				this.cmdViewReport.Image = new Bitmap(Globals.GetInstance().IconLocation + "Report preview.JPG");
				this.cmdViewReport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.cmdViewReport.Location = new System.Drawing.Point(465, 415);
				this.cmdViewReport.Name = "cmdViewReport";
				this.cmdViewReport.Size = new System.Drawing.Size(86, 40);
				this.cmdViewReport.TabIndex = 3;
				this.cmdViewReport.Text =  ResourceHandler.GetValue("UILanguageSelection.ViewReport",Globals.GetInstance().Culture);
				this.cmdViewReport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.cmdViewReport.Click += new System.EventHandler(this.cmdViewReport_Click);
				// 
				// UILanguageSelection
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(642, 454);
				this.ControlBox = true;
				this.Controls.Add(this.panel1);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "UILanguageSelection";
				Icon icon = new Icon(Globals.GetInstance().IconLocation+ "TISOffice.ico");
				this.Icon = icon;
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				this.Text = ResourceHandler.GetValue("UILanguageSelection.TopHeader",Globals.GetInstance().Culture);
				// Constructing the form sets the shared help context id on the Globals singleton
				// to the DAR topic.
				Globals.GetInstance().HelpContextId=Convert.ToString(Globals.GetInstance().HelpTopics["DAR"]);
				this.panel1.ResumeLayout(false);
				this.ResumeLayout(false);
			}
			catch(Exception ex)
			{
				// Failures during construction show a generic error and are logged without being
				// rethrown, so the caller still gets a form instance.
				MessageBox.Show( ResourceHandler.GetValue("UILanguageSelection.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + ex.Message,"UILanguageSelection","UILanguageSelection.cs");
			}
		}
		#endregion

		#region Event Functions
		//Event Function cmdViewReport_Click
		private void cmdViewReport_Click(object sender, System.EventArgs e)
		{
			try
			{
				Logger.GetInstance().Log("Entering the Button click event of UILanguageSelection","cmdViewReport_Click","UILanguageSelection.cs");
				strSelLanguageList = string.Empty;
				// Walks the form's panels, their group boxes and those boxes' check boxes. Types
				// are matched exactly through GetType, so subclasses of these controls are
				// skipped.
				foreach(Control c in this.Controls)
				{
					if(c.GetType().Equals(typeof(Panel)) && !c.GetType().Equals(null))
					{
						Panel pnl = (Panel)c;
						foreach(Control ctrl in pnl.Controls)
						{
							if(ctrl.GetType().Equals(typeof(GroupBox)) && !ctrl.GetType().Equals(null))
							{
								GroupBox grpbox = (GroupBox)ctrl;
								foreach(Control ctrl1 in grpbox.Controls)
								{
									if(ctrl1.GetType().Equals(typeof(CheckBox)) && !ctrl1.GetType().Equals(null))
									{
										CheckBox chkbox = (CheckBox)ctrl1;
										// Each ticked code is wrapped in single quotes, with
										// embedded quotes doubled as DataView filter string
										// literals require, and followed by a comma; ticking codes
										// A and B yields 'A','B',.
										if(chkbox.Checked.Equals(true))
											strSelLanguageList = strSelLanguageList +"'"+ chkbox.Name.Replace("'","''") +"',";
									}
								}
							}
						}
					}
				}
				// With nothing ticked, an error is shown and the form stays open, leaving
				// dsLanguageList untouched.
				if(strSelLanguageList.Length.Equals(0))
				{
					MessageBox.Show(ResourceHandler.GetValue("UILanguageSelection.SelectOne",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
				// Drops the trailing comma, turning 'A','B', into 'A','B', so the filter reads
				// KF_LANG_CODE IN ('A','B').
				strSelLanguageList = strSelLanguageList.Substring(0,strSelLanguageList.Length - 1); 
				DataView dv = new DataView(dsLanguageDetail.Tables["KT_LANGUAGE"]);
				dv.RowFilter = "KF_LANG_CODE IN ("+strSelLanguageList+ ") "; 
				// The old tables are removed first, so dsLanguageList ends up holding a single
				// table: the copy of the filtered rows made by ToTable.
				dsLanguageList.Tables.Clear();
				dsLanguageList.Tables.Add(dv.ToTable());
				// Marks the copied rows as unchanged.
				dsLanguageList.AcceptChanges();
				// The form closes only after the selection has been stored.
				this.Close();
			}
			catch( Exception exp )
			{
				// An error raised before Close is shown and logged, and the form stays open.
				MessageBox.Show( ResourceHandler.GetValue("UILanguageSelection.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				Logger.GetInstance().Log("Error : " + exp.Message,"cmdViewReport_Click","UILanguageSelection.cs");
			}
		}
		#endregion
	}
}
