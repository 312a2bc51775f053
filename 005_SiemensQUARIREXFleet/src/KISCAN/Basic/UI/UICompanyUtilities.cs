/*
 * Shows and edits the stored company record: general data, contact details, country and time zone,
 * retention periods, the daily time for deleting expired data, and a default site. The constructor
 * builds and styles the controls, binds the country, time-zone and site lists, and then calls
 * InitializeCompanyDetails. That method fills every control from the business layer and copies
 * each value into a matching m_ snapshot field. The host window calls AttachToContentPanel, which
 * moves the group boxes and buttons into the host's own panels and registers ReceiveCallback and
 * ResultedCallback. ReceiveCallback compares the controls with the snapshots to decide whether to
 * offer a save, and CmdOKClick validates, saves, updates global settings and reloads. The lists
 * must be bound before the company data is loaded, because loading selects combo items by value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Form for viewing and editing the company details.
	/// </summary>
	public class UICompanyUtilities : System.Windows.Forms.Form
	{
        /// <summary>
        /// Host window, set by AttachToContentPanel and null before that. The shown code uses it
        /// only after a successful save when m_bAfterLogin is true, to call SetHomePage.
        /// </summary>
        private MainWindow appWindow;

        /// <summary>
        /// AttachToContentPanel replaces these three references with the host's panels. After that
        /// they point at panels this form does not own.
        /// </summary>
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Panel panelContentNavBar;
        private System.Windows.Forms.Panel panelCountryIdentifier;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Splitter splitter2;
        /// <summary>
        /// The three buttons are internal and are moved into the host's navigation panel by
        /// AttachToContentPanel. ReceiveCallback hands cmdOK back to the host when the user agrees
        /// to save.
        /// </summary>
        internal System.Windows.Forms.Button cmdOK;
        internal System.Windows.Forms.Button cmdSendWhiteList;
        internal System.Windows.Forms.Button cmdCancel;

        /// <summary>
        /// Contact group holding the address, postal code, city, e-mail, telephone, fax and contact
        /// boxes. The designer gives each box a MaxLength between 35 and 255.
        /// </summary>
        private System.Windows.Forms.GroupBox grpContact;
        private System.Windows.Forms.TextBox txtContact;
        private System.Windows.Forms.TextBox txtFax;
        private System.Windows.Forms.TextBox txtTelephone;
        private System.Windows.Forms.TextBox txtEMail;
        private System.Windows.Forms.TextBox txtCity;
        private System.Windows.Forms.TextBox txtPostalCode;
        private System.Windows.Forms.TextBox txtAddress2;
        internal System.Windows.Forms.Label lblPostalCode;
        internal System.Windows.Forms.Label lblEMail;
        internal System.Windows.Forms.Label lblTelephone;
        internal System.Windows.Forms.Label lblContact;
        internal System.Windows.Forms.Label lblAddress2;
        private System.Windows.Forms.Label lblDays;
        internal System.Windows.Forms.Label lblAddress1;
        private System.Windows.Forms.TextBox txtAddress1;
        /// <summary>
        /// General group. It holds the code and description, country, time zone, daylight check
        /// box, default site and the nested retention group, so moving or resizing it also moves
        /// those controls.
        /// </summary>
        private System.Windows.Forms.GroupBox grpGeneral;
        /// <summary>
        /// Read-only up-down limited by the designer to 3..24 months, with a design-time value of
        /// 13. Read-only means only the arrows change it. CmdOKClick checks the same 3..24 range
        /// again.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numupdownStorageMonth;
        private System.Windows.Forms.TextBox txtCompanyDesc;
        private System.Windows.Forms.TextBox txtCompanyCode;
        internal System.Windows.Forms.Label lblStorageMonth;
        internal System.Windows.Forms.Label lblCompanyDesc;
        internal System.Windows.Forms.Label lblCompanyCode;
        internal System.Windows.Forms.Label lblRemindAfter;
        /// <summary>
        /// Read-only up-down with a maximum of 60 and the default minimum of 0.
        /// InitializeCompanyDetails loads it from column ordinal 19 of the company row.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numRemindAfter;
        private System.Windows.Forms.Label lblExpiredDate;
        /// <summary>
        /// Holds "HH:mm" strings produced by FillTime. The designer preselects "05:00", and
        /// InitializeCompanyDetails overwrites its text with the stored value.
        /// </summary>
        private System.Windows.Forms.DomainUpDown dudExpiredDate;
        /// <summary>
        /// Snapshot of dudExpiredDate.Text, taken on load and after a save. ReceiveCallback
        /// compares it with the current text.
        /// </summary>
        private string m_strDeleteExpired = "";

        /// <summary>
        /// Database group with the read-only database name, the storage-month and remind-after
        /// up-downs, and a days label.
        /// </summary>
        private System.Windows.Forms.GroupBox grpDatabase;
        internal System.Windows.Forms.Label lblDatabaseName;
        private System.Windows.Forms.TextBox txtDatabaseName;
        /// <summary>
        /// Country list bound by PopulateCountryList, with code as value and name as display. Every
        /// change of its selection, including programmatic ones, runs
        /// cboCountry_SelectedIndexChanged and resets the retention boxes.
        /// </summary>
        private System.Windows.Forms.ComboBox cboCountry;
        private System.Windows.Forms.ComboBox cboTimeZone;
        internal System.Windows.Forms.Label lblCountry;
        internal System.Windows.Forms.Label lblTimeZone;
        private System.Windows.Forms.CheckBox chkDaylghtAdjstmt;
        
        /// <summary>
        /// Retention group nested inside grpGeneral. The constructor shrinks it from 184 to 113
        /// pixels high when both archive flags are off.
        /// </summary>
        private System.Windows.Forms.GroupBox grpRetentionPrd;
        internal System.Windows.Forms.Label lblIFSDays;
        internal System.Windows.Forms.Label lblArchiveMonths;
        internal System.Windows.Forms.Label lblIFSVUFile;
        internal System.Windows.Forms.Label lblArchiveVUFile;
        internal System.Windows.Forms.Label lblIFSDCFile;
        internal System.Windows.Forms.Label lblArchiveDCFile;
        internal System.Windows.Forms.Label lblIFSSVFile;

        /// <summary>
        /// The IFS boxes allow three characters (up to 999) and the archive boxes two (up to 99),
        /// so every value that passes validation fits the UInt16 conversion in CmdOKClick.
        /// </summary>
        private System.Windows.Forms.TextBox txtIFSVUFile;
        private System.Windows.Forms.TextBox txtIFSDCFile;
        private System.Windows.Forms.TextBox txtIFSSVFile;
        private System.Windows.Forms.TextBox txtArchiveVUFile;
        private System.Windows.Forms.TextBox txtArchiveDCFile;
        internal System.Windows.Forms.Label lblDefaultSite;
        /// <summary>
        /// Default site list bound by GetSiteList, with KF_SITE_CODE as value and KF_SITE_NAME as
        /// display. An empty display text is treated as "no default site" both on load and on save.
        /// </summary>
        private System.Windows.Forms.ComboBox cboDefaultSite;

        /// <summary>
        /// Designer content panel. AttachToContentPanel re-parents its group boxes into the host
        /// panel, so after attaching this panel no longer holds them.
        /// </summary>
        private System.Windows.Forms.Panel pnlContent;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Business-layer object used for every read and save. The constructor creates it, and
        /// PopulateCountryList and GetSiteList each replace it with a new instance, so later calls
        /// use the last one created.
        /// </summary>
        private BOUtilities m_bOUtilities = null;

        /// <summary>
        /// Loaded storage months and remind-after values as ints. ReceiveCallback compares them
        /// with the up-down values to detect edits.
        /// </summary>
        private int m_iStorageMonth;
        private int m_iRemindAfter;
        /// <summary>
        /// Raw and parsed KF_UPDATE_DATE of the loaded row. The parsed value is sent back as
        /// objCompany.dtDate on save and refreshed by the reload that follows.
        /// </summary>
        private string m_dtCompayDate;
        private DateTime m_dtm_dtCompayDateDT;
        /// <summary>
        /// When true, a successful save switches the host back to its home page. Set only by the
        /// constructor argument.
        /// </summary>
        private bool m_bAfterLogin = false;

        /// <summary>
        /// Snapshots of the loaded control values. They stay null until InitializeCompanyDetails
        /// reads a row, and CmdOKClick refreshes them after a successful save.
        /// </summary>
        private string m_strCode=null;
        private string m_strCompanyDesc=null;
        private string m_strAddress1=null;
        private string m_strAddress2=null;
        private string m_strPostalCode=null;
        private string m_strCity=null;
        private string m_strEMail=null;
        private string m_strTelephone=null;
        private string m_strFax=null;
        private string m_strContact=null;
        /// <summary>
        /// Result reported by ResultedCallback. It is set false in the constructor and at the start
        /// of every OK click, and true only after SaveCompanyDetails returns 0.
        /// </summary>
        private bool m_bResult=false;
        private string m_strCountryName=null;
        private string m_strCountryCode=null;
        /// <summary>
        /// m_strTimeZone keeps the time-zone key (KF_TIMEZONE), while m_strTimeZone_text keeps the
        /// trimmed display name that ReceiveCallback compares.
        /// </summary>
        private string m_strTimeZone=null;
        private string m_strTimeZone_text = null;
        private string m_strIFSVUFile=null;
        private string m_strIFSDCFile=null;
        private string m_strIFSSVFile=null;
        private string m_strArchiveVUFile=null;
        private string m_strArchiveDCFile=null;
        private bool m_bDaylightChanges=false;
        private int m_iStogareMonthValue = 0;
        /// <summary>
        /// Country table bound to cboCountry, filled by GetCountryList.
        /// </summary>
        private DataSet m_dsCountryList = null;
        /// <summary>
        /// Time-zone table whose TimeZone_Name column GetTimeZonesData fills with localized names
        /// before binding a sorted view of it to cboTimeZone.
        /// </summary>
        private DataSet m_dsTimeZone = new DataSet();
        /// <summary>
        /// Key of the row whose KF_TIMEZONE is "GMTStandardTime". InitializeCompanyDetails selects
        /// it when the stored company row has no time zone, so GetTimeZonesData must run first.
        /// </summary>
        private string m_strCurrentTimeZone = null;//To get the GMT time.
        /// <summary>
        /// Site table bound to cboDefaultSite.
        /// </summary>
        private DataSet m_dsSiteList = null;
        /// <summary>
        /// Static, so one flag is shared by every instance of this form. ReceiveCallback sets it
        /// and nothing there clears it. It is cleared by a successful load, by Cancel and by a
        /// successful save.
        /// </summary>
        private static bool m_bDirty = false;
        /// <summary>
        /// Snapshot of the selected default site. The code is kept as a string ("" when none) and
        /// the name as the combo's display text.
        /// </summary>
        private string m_strSiteCode = null;
        private string m_strSiteName = null;
        //Added for ToopTips Implementation
        private ToolTip tpTimeZone = new ToolTip();

        #region ToolTips

        /// <summary>
        /// Sets the tool tips of the navigation buttons when hints are enabled.
        /// </summary>
        private void ToolTipUsage()
        {
            // A failure here is logged and reported, but it is not rethrown, so
            // AttachToContentPanel still completes.
            try
            {
                // The "Hint" setting decides whether tips are shown at all; a value
                // Convert.ToBoolean cannot read ends in the catch below.
                bool bhint = Convert.ToBoolean(Globals.GetInstance().Settings["Hint"]);

                if (bhint)
                {
                    Logger.GetInstance().Log("Loading the ToolTips", "ToolTipUsage", "UICompanyUtilities.cs");

                    // A new ToolTip is created on each call, and AttachToContentPanel calls this
                    // method every time the form is attached.
                    ToolTip tip = new ToolTip();
                    // Tips stay up for 5000 ms, appear after 10 ms and take 500 ms between
                    // controls. ShowAlways lets them appear even when the owning form is not the
                    // active window, which matters because the buttons live in the host's panel.
                    tip.AutoPopDelay = 5000;
                    tip.InitialDelay = 10;
                    tip.ReshowDelay = 500;
                    tip.ShowAlways = true;

                    // Tip texts come from the resource handler in the current culture, one key per
                    // button.
                    tip.SetToolTip(this.cmdCancel, ResourceHandler.GetValue("UtilityCompany.ToolTipCancel", Globals.GetInstance().Culture));
                    tip.SetToolTip(this.cmdOK, ResourceHandler.GetValue("UtilityCompany.ToolTipOK", Globals.GetInstance().Culture));
                    tip.SetToolTip(this.cmdSendWhiteList, ResourceHandler.GetValue("UtilityCompany.ToolTipWtlst", Globals.GetInstance().Culture));
                }
            }
            catch (Exception objEx)
            {
                // Logged with the exception message; the user sees only a generic localized
                // message.
                Logger.GetInstance().Log("Error :" + objEx.Message, "ToolTipUsage", "UICompanyUtilities.cs");
                MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.ToolTip", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Loads the company details into the controls.
        /// </summary>
        /// <returns>0 on success, -1 on failure</returns>
        private int InitializeCompanyDetails()
		{
			// Returns 0 on success and -1 on failure. None of the four callers checks the result.
			Logger.GetInstance().Log("Enter Function","InitializeCompanyDetails", "UICompanyUtilities.cs");
			try
			{
				// An empty DataSet is filled through the ref parameter. A non-zero return is an
				// error code that ErrorHandler turns into a localized message.
				DataSet objCompanyInfo = new DataSet();
				int retVal=m_bOUtilities.GetCompanyDetails(ref objCompanyInfo);
				if(retVal!=0)
				{
					MessageBox.Show(ErrorHandler.GetErrorMessage(retVal,Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					// On this path no control or snapshot changes, so the screen keeps whatever it
					// showed before.
					return(-1);
				}
				// Each row overwrites the same controls, so with several rows the last one wins.
				// With no rows nothing is filled and the method still returns 0, leaving the
				// snapshots null.
				for (int iIndex = 0; iIndex < objCompanyInfo.Tables[0].Rows.Count;++iIndex)
				{
					// The first eleven fields are read by ordinal (1 = code up to 10 = contact, 11
					// = storage months) and remind-after by ordinal 19. The table's column order
					// must therefore stay fixed. Later fields are read by column name.
					if (objCompanyInfo.Tables[0].Rows[iIndex].ItemArray.Length > 0)
					{
						// Each control is filled first and its snapshot is then read back from the
						// control, so the snapshot holds exactly what the control shows and
						// ReceiveCallback sees no change right after loading.
						txtCompanyCode.Text = objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[1].ToString();
						m_strCode = txtCompanyCode.Text;

						txtCompanyDesc.Text = objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[2].ToString();
						m_strCompanyDesc=txtCompanyDesc.Text ;

						txtAddress1.Text = objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[3].ToString();
						m_strAddress1=txtAddress1.Text ;

						txtAddress2.Text = objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[4].ToString();
						m_strAddress2=txtAddress2.Text ;

						txtPostalCode.Text = objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[5].ToString();
						m_strPostalCode=txtPostalCode.Text ;

						txtCity.Text = objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[6].ToString();
						m_strCity=txtCity.Text ;

						txtEMail.Text = objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[7].ToString();
						m_strEMail=txtEMail.Text ;

						txtTelephone.Text = objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[8].ToString();
						m_strTelephone=txtTelephone.Text ;

						txtFax.Text = objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[9].ToString();
						m_strFax=txtFax.Text ;

						txtContact.Text = objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[10].ToString();
						m_strContact=txtContact.Text ;

						// Setting Value outside 3..24 makes NumericUpDown throw, which ends in the
						// catch below. The Text assignment and read-back then give the int
						// snapshot; for example "12" gives Value 12 and m_iStorageMonth 12.
						numupdownStorageMonth.Value = Convert.ToDecimal(objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[11].ToString());
						numupdownStorageMonth.Text= objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[11].ToString();
						m_iStorageMonth = Convert.ToInt32(numupdownStorageMonth.Text);

						// Same pattern for remind-after, whose stored value must lie in 0..60 for
						// the Value assignment to succeed.
						numRemindAfter.Value = Convert.ToDecimal(objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[19].ToString());
						numRemindAfter.Text= objCompanyInfo.Tables[0].Rows[iIndex].ItemArray[19].ToString();
						m_iRemindAfter = Convert.ToInt32(numRemindAfter.Text);

						// The update date is parsed with Convert.ToDateTime in the current
						// culture, so a null or unparsable value throws and ends in the catch.
						m_dtCompayDate = objCompanyInfo.Tables[0].Rows[iIndex]["KF_UPDATE_DATE"].ToString();
						m_dtm_dtCompayDateDT = Convert.ToDateTime(m_dtCompayDate);

						// Shown only: the text box is disabled, and the name is neither compared
						// in ReceiveCallback nor saved.
						txtDatabaseName.Text = objCompanyInfo.Tables[0].Rows[iIndex]["KF_DB_NAME"].ToString();

						// The stored country code is selected by value. A NULL code falls back to
						// the first list entry, which needs at least one country row to be bound.
						if(objCompanyInfo.Tables[0].Rows[iIndex]["KF_COUNTRY_CODE"] != System.DBNull.Value)
						{
							cboCountry.SelectedValue=Convert.ToString(objCompanyInfo.Tables[0].Rows[iIndex]["KF_COUNTRY_CODE"]);
							// Changing the country selection runs cboCountry_SelectedIndexChanged,
							// which overwrites the retention boxes with resource defaults. The
							// stored retention values are therefore read only further down, after
							// the country has been set.
							m_strCountryName = cboCountry.Text;
							m_strCountryCode = cboCountry.SelectedValue.ToString();
						}
						else
						{
							cboCountry.SelectedIndex = 0;
							m_strCountryName=cboCountry.Text;
							m_strCountryCode = cboCountry.SelectedValue.ToString();
						}

						// A stored key is selected by value, and the displayed text is replaced by
						// the localized resource "TimeZone." + key. For key "GMTStandardTime" the
						// resource key is "TimeZone.GMTStandardTime".
						if(objCompanyInfo.Tables[0].Rows[iIndex]["KF_TIMEZONE"] != System.DBNull.Value &&
							 Convert.ToString(objCompanyInfo.Tables[0].Rows[iIndex]["KF_TIMEZONE"]) != "")
						{							
							cboTimeZone.SelectedValue = Convert.ToString(objCompanyInfo.Tables[0].Rows[iIndex]["KF_TIMEZONE"]).Trim();
							cboTimeZone.Text =ResourceHandler.GetValue("TimeZone." + objCompanyInfo.Tables[0].Rows[iIndex]["KF_TIMEZONE"] + "",Globals.GetInstance().Culture).Trim();
						}
						else
						{
							// An empty or NULL time zone falls back to the m_strCurrentTimeZone
							// row found by GetTimeZonesData. If that row is missing, tempView[0]
							// throws and the catch below reports a failure.
							DataView tempView = new DataView(m_dsTimeZone.Tables[0]);
							tempView.RowFilter="KF_TIMEZONE = '" + m_strCurrentTimeZone + "'";
							cboTimeZone.SelectedValue = tempView[0]["KF_TIMEZONE"].ToString().Trim();
							cboTimeZone.Text = tempView[0]["TimeZone_Name"].ToString().Trim();
						}
					
						// The snapshots are taken after the fallback, so a defaulted time zone
						// does not count as a user edit.
						m_strTimeZone=cboTimeZone.SelectedValue.ToString().Trim();
						m_strTimeZone_text=cboTimeZone.Text.ToString().Trim();

						// Convert.ToString turns DBNull into an empty string. A NULL retention
						// value therefore shows as a blank box, which CmdOKClick rejects as
						// mandatory.
						txtIFSVUFile.Text =  Convert.ToString(objCompanyInfo.Tables[0].Rows[iIndex]["KF_VU_IFSDAYS"]);
						m_strIFSVUFile=txtIFSVUFile.Text;

						txtIFSDCFile.Text = Convert.ToString(objCompanyInfo.Tables[0].Rows[iIndex]["KF_DC_IFSDAYS"]);
						m_strIFSDCFile = txtIFSDCFile.Text;

						txtIFSSVFile.Text = Convert.ToString(objCompanyInfo.Tables[0].Rows[iIndex]["KF_SV_IFSDAYS"]);
						m_strIFSSVFile = txtIFSSVFile.Text;

						txtArchiveVUFile.Text = Convert.ToString(objCompanyInfo.Tables[0].Rows[iIndex]["KF_VU_ARCHIVEMONTHS"]);
						m_strArchiveVUFile = txtArchiveVUFile.Text;

						txtArchiveDCFile.Text = Convert.ToString(objCompanyInfo.Tables[0].Rows[iIndex]["KF_DC_ARCHIVEMONTHS"]);
						m_strArchiveDCFile=txtArchiveDCFile.Text;

						// The trimmed stored "HH:mm" text is written straight into the up-down.
						// CmdOKClick checks its format with Validator.CheckTime only at save time.
						dudExpiredDate.Text = Convert.ToString(objCompanyInfo.Tables[0].Rows[iIndex]["KF_DELETE_EXPIRED_DATA"].ToString().Trim());
						m_strDeleteExpired = dudExpiredDate.Text;

						// A trimmed "Y" checks the daylight box and any other value clears it. A
						// NULL value checks it, so daylight adjustment is on by default.
						if (objCompanyInfo.Tables[0].Rows[iIndex]["KF_ADJUST_CLOCK"] != System.DBNull.Value)
						{
							if (objCompanyInfo.Tables[0].Rows[iIndex]["KF_ADJUST_CLOCK"].ToString().Trim()== "Y")
							{
								chkDaylghtAdjstmt.Checked=true;
								m_bDaylightChanges = true;
							}
							else
							{
								chkDaylghtAdjstmt.Checked=false;
								m_bDaylightChanges = false;
							}
						}
						else
						{
							chkDaylghtAdjstmt.Checked=true;
							m_bDaylightChanges = true;
						}
						// A NULL or "0" site code selects nothing, and the combo keeps its current
						// item, which after binding is usually the first site. The snapshot below
						// is taken from whatever the combo then shows.
						if ((objCompanyInfo.Tables[0].Rows[iIndex]["KF_SITE_CODE"] != System.DBNull.Value))
						{
							if(objCompanyInfo.Tables[0].Rows[iIndex]["KF_SITE_CODE"].ToString() != "0")
							{
								cboDefaultSite.SelectedValue=objCompanyInfo.Tables[0].Rows[iIndex]["KF_SITE_CODE"];
								m_strSiteName = cboDefaultSite.Text;
								m_strSiteCode = cboDefaultSite.SelectedValue.ToString();
							}
						}
						// The site snapshot always reflects the combo. An empty display text means
						// no sites are bound and gives the code "", which CmdOKClick also sends
						// when no site is shown.
						m_strSiteName= cboDefaultSite.Text;
						if (cboDefaultSite.Text != "")
						{
							m_strSiteCode = cboDefaultSite.SelectedValue.ToString();
						}
						else
						{
							m_strSiteCode = "";
						}
						// The controls now match the snapshots, so the shared dirty flag is
						// cleared. This happens only when at least one row was read.
						m_bDirty= false;
					}
				}
				// Reached also when the table has no rows.
				return(0);
			}
			catch(Exception objEx)
			{
				// Any exception (a missing column, a numeric value out of range, an unparsable
				// date) lands here. Controls filled before the failure keep their new values, and
				// the snapshots may be only partly updated.
				Logger.GetInstance().Log("Error : " + objEx.Message , "InitializeCompanyDetails", "UICompanyUtilities.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.InitializationFailed",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				return(-1);
			}
		}
		#endregion
		
		#region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public UICompanyUtilities():this(false){}

        /// <summary>
        /// Constructor with param
        /// </summary>
        /// <param name="bAfterLogin"></param>
		public UICompanyUtilities(bool bAfterLogin)
		{
            // Stored before anything else so that a later successful save knows whether to return
            // to the home page.
            m_bAfterLogin = bAfterLogin;
			Logger.GetInstance().Log("Enter Function", "UICompanyUtilities", "UICompanyUtilities.cs");

			try
			{
				// Builds every control, wires the button and country handlers, fills
				// dudExpiredDate through FillTime and preselects "05:00".
				InitializeComponent();

				//ARCHIVEMONTH HIDE ALL functions
				if( !Globals.GetInstance().ArchiveFlag && !Globals.GetInstance().ArchiveFlagP)
				{
					// Without either archive flag, the retention group loses 71 pixels of height
					// (184 to 113) and the general group 60 (358 to 298). The contact and database
					// groups move up by the same 60 pixels, from 374 to 314 and from 600 to 540.
					grpRetentionPrd.Size = new System.Drawing.Size(620, 113);
					grpGeneral.Size= new System.Drawing.Size(685,298);
					grpContact.Location=new System.Drawing.Point(19,314);
					grpDatabase.Location = new System.Drawing.Point(19,540);

					// The archive label and both archive boxes are hidden, but CmdOKClick still
					// requires the hidden boxes to be non-empty and non-zero, so their loaded
					// values decide whether a save passes.
					lblArchiveMonths.Visible=false;
					txtArchiveDCFile.Visible=false;
					txtArchiveVUFile.Visible=false;
					// The expired-data label and selector move to y = 84, the row the hidden
					// archive label used.
					lblExpiredDate.Location= new Point(27,84);
					dudExpiredDate.Location=new Point(330,84);
				}
				else
				{
					// With either archive flag set, the designer layout is kept and the archive
					// controls are shown.
					lblArchiveMonths.Visible=true;
					txtArchiveDCFile.Visible=true;
					txtArchiveVUFile.Visible=true;
				}
				//ARCHIVEMONTH HIDE ALL functions END

				m_bOUtilities = new BOUtilities();

				// The configured "Content" font name, size and colour replace the designer's fixed
				// Arial 9.75. The size setting is converted to double and then to float points.
				lblCompanyCode.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblCompanyCode.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				lblCompanyDesc.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblCompanyDesc.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				lblAddress1.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblAddress1.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblAddress2.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblAddress2.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblPostalCode.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblPostalCode.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblEMail.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblEMail.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblStorageMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblStorageMonth.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				lblTelephone.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblTelephone.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblContact.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblContact.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				grpContact.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				grpContact.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				grpGeneral.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				grpGeneral.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				grpDatabase.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				grpDatabase.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblDatabaseName.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblDatabaseName.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				txtDatabaseName.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));

				lblStorageMonth.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblStorageMonth.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				txtAddress1.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				txtAddress2.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				txtCity.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				txtCompanyCode.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				txtCompanyDesc.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				txtContact.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				txtEMail.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				txtFax.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				txtPostalCode.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));

				txtTelephone.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				txtTelephone.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				// The navigation buttons use the separate "ContentNavBar" font settings, because
				// they are shown in the host's navigation bar.
				cmdCancel.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				cmdCancel.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				cmdOK.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				cmdOK.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];
				cmdSendWhiteList.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["ContentNavBar"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["ContentNavBar"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				cmdSendWhiteList.ForeColor = (Color)Globals.GetInstance().FontColour["ContentNavBar"];

				cboCountry.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				cboTimeZone.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblCountry.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblCountry.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblTimeZone.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblTimeZone.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				chkDaylghtAdjstmt.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				chkDaylghtAdjstmt.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				grpRetentionPrd.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				grpRetentionPrd.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblIFSDays.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblIFSDays.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblArchiveMonths.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblArchiveMonths.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblIFSDCFile.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblIFSDCFile.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblIFSVUFile.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblIFSVUFile.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblIFSSVFile.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblIFSSVFile.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblArchiveDCFile.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblArchiveDCFile.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblArchiveVUFile.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblArchiveVUFile.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];

				lblExpiredDate.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblExpiredDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				lblDefaultSite.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
				lblDefaultSite.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
				cboDefaultSite.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
					(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));

				// Label, button and group captions are looked up per culture. The designer leaves
				// most of them empty.
				lblDatabaseName.Text = ResourceHandler.GetValue("UtilityCompany.Database", Globals.GetInstance().Culture);
				lblCompanyCode.Text = ResourceHandler.GetValue("UtilityCompany.CompanyCode", Globals.GetInstance().Culture);
				lblCompanyDesc.Text = ResourceHandler.GetValue("UtilityCompany.CompanyDescription", Globals.GetInstance().Culture);
				lblAddress1.Text = ResourceHandler.GetValue("UtilityCompany.Address1", Globals.GetInstance().Culture);
				lblAddress2.Text = ResourceHandler.GetValue("UtilityCompany.Address2", Globals.GetInstance().Culture);
				lblPostalCode.Text = ResourceHandler.GetValue("UtilityCompany.PostalCode", Globals.GetInstance().Culture);
				lblEMail.Text = ResourceHandler.GetValue("UtilityCompany.EMail", Globals.GetInstance().Culture);
				lblTelephone.Text = ResourceHandler.GetValue("UtilityCompany.Telephone", Globals.GetInstance().Culture);
				lblContact.Text = ResourceHandler.GetValue("UtilityCompany.Contact", Globals.GetInstance().Culture);

				cmdCancel.Text = ResourceHandler.GetValue("UtilityCompany.Cancel", Globals.GetInstance().Culture);
				cmdOK.Text = ResourceHandler.GetValue("UtilityCompany.OK", Globals.GetInstance().Culture);
				cmdSendWhiteList.Text = ResourceHandler.GetValue("UtilityCompany.SendWhiteList", Globals.GetInstance().Culture);
				grpContact.Text = ResourceHandler.GetValue("UtilityCompany.GrpContact", Globals.GetInstance().Culture);
				grpGeneral.Text = ResourceHandler.GetValue("UtilityCompany.General", Globals.GetInstance().Culture);
				grpDatabase.Text = ResourceHandler.GetValue("CompanyDetails.comDatabase", Globals.GetInstance().Culture);

				lblStorageMonth.Text = ResourceHandler.GetValue("UtilityCompany.StorageMonth", Globals.GetInstance().Culture);
				lblCountry.Text = ResourceHandler.GetValue("CompanyUtilities.Country",Globals.GetInstance().Culture);
				lblTimeZone.Text = ResourceHandler.GetValue("CompanyUtilities.TimeZone",Globals.GetInstance().Culture);
				chkDaylghtAdjstmt.Text = ResourceHandler.GetValue("CompanyUtilities.Daylight",Globals.GetInstance().Culture);
				grpRetentionPrd.Text = ResourceHandler.GetValue("CompanyUtilities.RetentionPeriod",Globals.GetInstance().Culture);
				lblIFSDays.Text = ResourceHandler.GetValue("CompanyUtilities.IFSDays",Globals.GetInstance().Culture);
				lblIFSVUFile.Text = ResourceHandler.GetValue("CompanyUtilities.VUFile",Globals.GetInstance().Culture);
				lblIFSDCFile.Text = ResourceHandler.GetValue("CompanyUtilities.DCFile",Globals.GetInstance().Culture);
				lblIFSSVFile.Text = ResourceHandler.GetValue("CompanyUtilities.SVFile",Globals.GetInstance().Culture);
				lblArchiveMonths.Text = ResourceHandler.GetValue("CompanyUtilities.ArchiveMonths",Globals.GetInstance().Culture);
				lblArchiveDCFile.Text = ResourceHandler.GetValue("CompanyUtilities.DCFile",Globals.GetInstance().Culture);
				lblArchiveVUFile.Text = ResourceHandler.GetValue("CompanyUtilities.VUFile",Globals.GetInstance().Culture);
				lblDefaultSite.Text = ResourceHandler.GetValue("CompanyUtilties.DefaultSite",Globals.GetInstance().Culture);

				// Order matters: InitializeCompanyDetails selects the country, time zone and site
				// by value, and it uses m_strCurrentTimeZone, so all three lists must be bound and
				// that key found before it runs.
				PopulateCountryList();
				GetTimeZonesData();
				GetSiteList();
				InitializeCompanyDetails();
				// A fresh form reports no save to ResultedCallback.
				m_bResult = false;

				// The time-zone handler only refreshes the tooltip. It is attached after loading,
				// so the selection changes made while binding and loading do not run it.
				cboTimeZone.SelectedIndexChanged +=new EventHandler(cboTimeZone_SelectedIndexChanged);
			}
			catch(Exception objEx)
			{
				// The exception is not rethrown, so the caller still gets a form, possibly only
				// partly styled or filled.
				Logger.GetInstance().Log("Error : " + objEx.Message, "UICompanyUtilities" , "UICompanyUtilities.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.InitlizationFailed",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region Dispose Method
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's component container is disposed here, and it is disposed only
			// when not null. The controls are released by base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UICompanyUtilities));
            this.panelCountryIdentifier = new System.Windows.Forms.Panel();
            this.panelContentNavBar = new System.Windows.Forms.Panel();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdSendWhiteList = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.grpContact = new System.Windows.Forms.GroupBox();
            this.txtContact = new System.Windows.Forms.TextBox();
            this.txtFax = new System.Windows.Forms.TextBox();
            this.txtTelephone = new System.Windows.Forms.TextBox();
            this.txtEMail = new System.Windows.Forms.TextBox();
            this.txtCity = new System.Windows.Forms.TextBox();
            this.txtPostalCode = new System.Windows.Forms.TextBox();
            this.txtAddress2 = new System.Windows.Forms.TextBox();
            this.lblPostalCode = new System.Windows.Forms.Label();
            this.lblEMail = new System.Windows.Forms.Label();
            this.lblTelephone = new System.Windows.Forms.Label();
            this.lblContact = new System.Windows.Forms.Label();
            this.lblAddress2 = new System.Windows.Forms.Label();
            this.lblAddress1 = new System.Windows.Forms.Label();
            this.lblDays = new System.Windows.Forms.Label();
            this.txtAddress1 = new System.Windows.Forms.TextBox();
            this.grpGeneral = new System.Windows.Forms.GroupBox();
            this.txtCompanyDesc = new System.Windows.Forms.TextBox();
            this.txtCompanyCode = new System.Windows.Forms.TextBox();
            this.lblCompanyDesc = new System.Windows.Forms.Label();
            this.lblCompanyCode = new System.Windows.Forms.Label();
            this.lblCountry = new System.Windows.Forms.Label();
            this.lblTimeZone = new System.Windows.Forms.Label();
            this.cboCountry = new System.Windows.Forms.ComboBox();
            this.cboTimeZone = new System.Windows.Forms.ComboBox();
            this.chkDaylghtAdjstmt = new System.Windows.Forms.CheckBox();
            this.grpRetentionPrd = new System.Windows.Forms.GroupBox();
            this.lblIFSDays = new System.Windows.Forms.Label();
            this.lblArchiveMonths = new System.Windows.Forms.Label();
            this.lblIFSVUFile = new System.Windows.Forms.Label();
            this.lblIFSDCFile = new System.Windows.Forms.Label();
            this.lblIFSSVFile = new System.Windows.Forms.Label();
            this.lblArchiveDCFile = new System.Windows.Forms.Label();
            this.lblArchiveVUFile = new System.Windows.Forms.Label();
            this.txtIFSDCFile = new System.Windows.Forms.TextBox();
            this.txtIFSVUFile = new System.Windows.Forms.TextBox();
            this.txtIFSSVFile = new System.Windows.Forms.TextBox();
            this.txtArchiveDCFile = new System.Windows.Forms.TextBox();
            this.txtArchiveVUFile = new System.Windows.Forms.TextBox();
            this.grpDatabase = new System.Windows.Forms.GroupBox();
            this.lblDatabaseName = new System.Windows.Forms.Label();
            this.txtDatabaseName = new System.Windows.Forms.TextBox();
            this.numupdownStorageMonth = new System.Windows.Forms.NumericUpDown();
            this.lblStorageMonth = new System.Windows.Forms.Label();
            this.lblRemindAfter = new System.Windows.Forms.Label();
            this.numRemindAfter = new System.Windows.Forms.NumericUpDown();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.lblDefaultSite = new System.Windows.Forms.Label();
            this.cboDefaultSite = new System.Windows.Forms.ComboBox();
            this.lblExpiredDate = new System.Windows.Forms.Label();
            this.dudExpiredDate = new System.Windows.Forms.DomainUpDown();
            this.panelContentNavBar.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.grpContact.SuspendLayout();
            this.grpGeneral.SuspendLayout();
            this.grpRetentionPrd.SuspendLayout();
            this.grpDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numupdownStorageMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRemindAfter)).BeginInit();
            this.SuspendLayout();
            // 
            // panelCountryIdentifier
            // 
            this.panelCountryIdentifier.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(153)), ((System.Byte)(0)));
            this.panelCountryIdentifier.Location = new System.Drawing.Point(0, 0);
            this.panelCountryIdentifier.Name = "panelCountryIdentifier";
            this.panelCountryIdentifier.TabIndex = 34;
            // 
            // panelContentNavBar
            // 
            this.panelContentNavBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(51)), ((System.Byte)(102)), ((System.Byte)(153)));
            this.panelContentNavBar.Controls.Add(this.cmdOK);
            this.panelContentNavBar.Controls.Add(this.cmdCancel);
            this.panelContentNavBar.Controls.Add(this.cmdSendWhiteList);
            this.panelContentNavBar.Location = new System.Drawing.Point(0, 0);
            this.panelContentNavBar.Name = "panelContentNavBar";
            this.panelContentNavBar.TabIndex = 32;
            // 
            // cmdOK
            // 
            this.cmdOK.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdOK.Font = new System.Drawing.Font("Arial", 9.75F);
            this.cmdOK.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "OK.ico");
            this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdOK.Location = new System.Drawing.Point(8, 10);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(68, 40);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdOK.Click += new System.EventHandler(this.CmdOKClick);
            // 
            // cmdSendWhiteList
            // 
            this.cmdSendWhiteList.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdSendWhiteList.Font = new System.Drawing.Font("Arial", 9.75F);
            this.cmdSendWhiteList.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "DriverLetter.ico");
            this.cmdSendWhiteList.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdSendWhiteList.Location = new System.Drawing.Point(152, 10);
            this.cmdSendWhiteList.Name = "cmdSendWhiteList";
            this.cmdSendWhiteList.Size = new System.Drawing.Size(125, 40);
            this.cmdSendWhiteList.TabIndex = 2;
            this.cmdSendWhiteList.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdSendWhiteList.Click += new System.EventHandler(this.CmdSendWhiteListClick);
            // 
            // cmdCancel
            // 
            this.cmdCancel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.cmdCancel.Font = new System.Drawing.Font("Arial", 9.75F);
            this.cmdCancel.Image = new System.Drawing.Bitmap(Globals.GetInstance().IconLocation + "cancel.ico");
            this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdCancel.Location = new System.Drawing.Point(80, 10);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(68, 40);
            this.cmdCancel.TabIndex = 0;
            this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.cmdCancel.Click += new System.EventHandler(this.CmdCancelClick);
            // 
            // pnlContent
            // 
            this.pnlContent.AutoScroll = true;
            this.pnlContent.BackColor = System.Drawing.SystemColors.Control;
            this.pnlContent.Controls.Add(this.grpContact);
            this.pnlContent.Controls.Add(this.grpGeneral);
            this.pnlContent.Controls.Add(this.grpDatabase);
            this.pnlContent.Controls.Add(this.splitter2);
            this.pnlContent.Font = new System.Drawing.Font("Arial", 9.75F);
            this.pnlContent.Location = new System.Drawing.Point(0, 0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.TabIndex = 35;
            // 
            // grpContact
            // 
            this.grpContact.Controls.Add(this.txtContact);
            this.grpContact.Controls.Add(this.txtFax);
            this.grpContact.Controls.Add(this.txtTelephone);
            this.grpContact.Controls.Add(this.txtEMail);
            this.grpContact.Controls.Add(this.txtCity);
            this.grpContact.Controls.Add(this.txtPostalCode);
            this.grpContact.Controls.Add(this.txtAddress2);
            this.grpContact.Controls.Add(this.lblPostalCode);
            this.grpContact.Controls.Add(this.lblEMail);
            this.grpContact.Controls.Add(this.lblTelephone);
            this.grpContact.Controls.Add(this.lblContact);
            this.grpContact.Controls.Add(this.lblAddress2);
            this.grpContact.Controls.Add(this.lblAddress1);
            this.grpContact.Controls.Add(this.txtAddress1);
            this.grpContact.Font = new System.Drawing.Font("Arial", 9.75F);
            this.grpContact.Location = new System.Drawing.Point(19, 374);
            this.grpContact.Name = "grpContact";
            this.grpContact.Size = new System.Drawing.Size(685, 220);
            this.grpContact.TabIndex = 3;
            this.grpContact.TabStop = false;
            // 
            // txtContact
            // 
            this.txtContact.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtContact.Location = new System.Drawing.Point(222, 172);
            this.txtContact.MaxLength = 50;
            this.txtContact.Name = "txtContact";
            this.txtContact.Size = new System.Drawing.Size(310, 22);
            this.txtContact.TabIndex = 7;
            this.txtContact.Text = "";
            // 
            // txtFax
            // 
            this.txtFax.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtFax.Location = new System.Drawing.Point(377, 145);
            this.txtFax.MaxLength = 35;
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(155, 22);
            this.txtFax.TabIndex = 6;
            this.txtFax.Text = "";
            // 
            // txtTelephone
            // 
            this.txtTelephone.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtTelephone.Location = new System.Drawing.Point(222, 145);
            this.txtTelephone.MaxLength = 35;
            this.txtTelephone.Name = "txtTelephone";
            this.txtTelephone.Size = new System.Drawing.Size(145, 22);
            this.txtTelephone.TabIndex = 5;
            this.txtTelephone.Text = "";
            // 
            // txtEMail
            // 
            this.txtEMail.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtEMail.Location = new System.Drawing.Point(222, 115);
            this.txtEMail.MaxLength = 255;
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Size = new System.Drawing.Size(310, 22);
            this.txtEMail.TabIndex = 4;
            this.txtEMail.Text = "";
            // 
            // txtCity
            // 
            this.txtCity.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtCity.Location = new System.Drawing.Point(306, 86);
            this.txtCity.MaxLength = 35;
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(226, 22);
            this.txtCity.TabIndex = 3;
            this.txtCity.Text = "";
            // 
            // txtPostalCode
            // 
            this.txtPostalCode.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtPostalCode.Location = new System.Drawing.Point(222, 86);
            this.txtPostalCode.MaxLength = 35;
            this.txtPostalCode.Name = "txtPostalCode";
            this.txtPostalCode.Size = new System.Drawing.Size(74, 22);
            this.txtPostalCode.TabIndex = 2;
            this.txtPostalCode.Text = "";
            // 
            // txtAddress2
            // 
            this.txtAddress2.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtAddress2.Location = new System.Drawing.Point(222, 54);
            this.txtAddress2.MaxLength = 40;
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.Size = new System.Drawing.Size(309, 22);
            this.txtAddress2.TabIndex = 1;
            this.txtAddress2.Text = "";
            // 
            // lblPostalCode
            // 
            this.lblPostalCode.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblPostalCode.Location = new System.Drawing.Point(27, 85);
            this.lblPostalCode.Name = "lblPostalCode";
            this.lblPostalCode.Size = new System.Drawing.Size(189, 16);
            this.lblPostalCode.TabIndex = 2;
            // 
            // lblEMail
            // 
            this.lblEMail.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblEMail.Location = new System.Drawing.Point(27, 116);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Size = new System.Drawing.Size(188, 16);
            this.lblEMail.TabIndex = 4;
            // 
            // lblTelephone
            // 
            this.lblTelephone.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblTelephone.Location = new System.Drawing.Point(27, 146);
            this.lblTelephone.Name = "lblTelephone";
            this.lblTelephone.Size = new System.Drawing.Size(190, 16);
            this.lblTelephone.TabIndex = 5;
            // 
            // lblContact
            // 
            this.lblContact.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblContact.Location = new System.Drawing.Point(27, 174);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(187, 16);
            this.lblContact.TabIndex = 7;
            // 
            // lblAddress2
            // 
            this.lblAddress2.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblAddress2.Location = new System.Drawing.Point(27, 54);
            this.lblAddress2.Name = "lblAddress2";
            this.lblAddress2.Size = new System.Drawing.Size(188, 16);
            this.lblAddress2.TabIndex = 1;
            // 
            // lblAddress1
            // 
            this.lblAddress1.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblAddress1.Location = new System.Drawing.Point(27, 25);
            this.lblAddress1.Name = "lblAddress1";
            this.lblAddress1.Size = new System.Drawing.Size(190, 16);
            this.lblAddress1.TabIndex = 0;
            // 
            // lblDays
            // 
            this.lblDays.Location = new System.Drawing.Point(370, 103);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(63, 23);
            this.lblDays.TabIndex = 59;
            this.lblDays.Text = Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("CompanyDetails.Days",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
            // 
            // txtAddress1
            // 
            this.txtAddress1.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtAddress1.Location = new System.Drawing.Point(222, 23);
            this.txtAddress1.MaxLength = 40;
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.Size = new System.Drawing.Size(309, 22);
            this.txtAddress1.TabIndex = 0;
            this.txtAddress1.Text = "";
            // 
            // grpGeneral
            // 
            this.grpGeneral.Controls.Add(this.txtCompanyDesc);
            this.grpGeneral.Controls.Add(this.txtCompanyCode);
            this.grpGeneral.Controls.Add(this.lblCompanyDesc);
            this.grpGeneral.Controls.Add(this.lblCompanyCode);
            this.grpGeneral.Controls.Add(this.lblCountry);
            this.grpGeneral.Controls.Add(this.lblTimeZone);
            this.grpGeneral.Controls.Add(this.cboCountry);
            this.grpGeneral.Controls.Add(this.cboTimeZone);
            this.grpGeneral.Controls.Add(this.chkDaylghtAdjstmt);
            this.grpGeneral.Controls.Add(this.grpRetentionPrd);
            this.grpGeneral.Controls.Add(this.lblDefaultSite);
            this.grpGeneral.Controls.Add(this.cboDefaultSite);
            this.grpGeneral.Location = new System.Drawing.Point(19, 8);
            this.grpGeneral.Name = "grpGeneral";
            this.grpGeneral.Size = new System.Drawing.Size(684, 358);
            this.grpGeneral.TabIndex = 2;
            this.grpGeneral.TabStop = false;
            // 
            // txtCompanyDesc
            // 
            this.txtCompanyDesc.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtCompanyDesc.Location = new System.Drawing.Point(185, 54);
            this.txtCompanyDesc.MaxLength = 35;
            this.txtCompanyDesc.Name = "txtCompanyDesc";
            this.txtCompanyDesc.Size = new System.Drawing.Size(150, 22);
            this.txtCompanyDesc.TabIndex = 2;
            this.txtCompanyDesc.Text = "";
            // 
            // txtCompanyCode
            // 
            this.txtCompanyCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtCompanyCode.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtCompanyCode.Location = new System.Drawing.Point(185, 26);
            this.txtCompanyCode.MaxLength = 20;
            this.txtCompanyCode.Name = "txtCompanyCode";
            this.txtCompanyCode.Size = new System.Drawing.Size(150, 22);
            this.txtCompanyCode.TabIndex = 0;
            this.txtCompanyCode.Text = "";
            // 
            // lblCompanyDesc
            // 
            this.lblCompanyDesc.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblCompanyDesc.Location = new System.Drawing.Point(27, 56);
            this.lblCompanyDesc.Name = "lblCompanyDesc";
            this.lblCompanyDesc.Size = new System.Drawing.Size(187, 16);
            this.lblCompanyDesc.TabIndex = 2;
            // 
            // lblCompanyCode
            // 
            this.lblCompanyCode.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblCompanyCode.Location = new System.Drawing.Point(27, 28);
            this.lblCompanyCode.Name = "lblCompanyCode";
            this.lblCompanyCode.Size = new System.Drawing.Size(190, 16);
            this.lblCompanyCode.TabIndex = 0;
            // 
            // lblCountry
            // 
            this.lblCountry.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblCountry.Location = new System.Drawing.Point(350, 28);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(100, 16);
            this.lblCountry.TabIndex = 1;
            // 
            // lblTimeZone
            // 
            this.lblTimeZone.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblTimeZone.Location = new System.Drawing.Point(22, 86);
            this.lblTimeZone.Name = "lblTimeZone";
            this.lblTimeZone.Size = new System.Drawing.Size(100, 16);
            this.lblTimeZone.TabIndex = 3;
            // 
            // cboCountry
            // 
            this.cboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCountry.Font = new System.Drawing.Font("Arial", 9.75F);
            this.cboCountry.Location = new System.Drawing.Point(450, 26);
            this.cboCountry.MaxLength = 35;
            this.cboCountry.Name = "cboCountry";
            this.cboCountry.Size = new System.Drawing.Size(200, 24);
            this.cboCountry.TabIndex = 1;
            this.cboCountry.SelectedIndexChanged += new System.EventHandler(this.cboCountry_SelectedIndexChanged);
            // 
            // cboTimeZone
            // 
            this.cboTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTimeZone.Font = new System.Drawing.Font("Arial", 9.75F);
            this.cboTimeZone.Location = new System.Drawing.Point(185, 83);
            this.cboTimeZone.MaxLength = 35;
            this.cboTimeZone.Name = "cboTimeZone";
            this.cboTimeZone.Size = new System.Drawing.Size(465, 24);
            this.cboTimeZone.TabIndex = 3;
            // 
            // chkDaylghtAdjstmt
            // 
            this.chkDaylghtAdjstmt.Font = new System.Drawing.Font("Arial", 9.75F);
            this.chkDaylghtAdjstmt.Location = new System.Drawing.Point(27, 138);
            this.chkDaylghtAdjstmt.Name = "chkDaylghtAdjstmt";
            this.chkDaylghtAdjstmt.Size = new System.Drawing.Size(620, 20);
            this.chkDaylghtAdjstmt.TabIndex = 5;
            // 
            // lblDefaultSite
            // 
            this.lblDefaultSite.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblDefaultSite.Location = new System.Drawing.Point(22, 115);
            this.lblDefaultSite.Name = "lblDefaultSite";
            this.lblDefaultSite.Size = new System.Drawing.Size(450, 16);
            this.lblDefaultSite.TabIndex = 4;
            // 
            // cboDefaultSite
            // 
            this.cboDefaultSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDefaultSite.Font = new System.Drawing.Font("Arial", 9.75F);
            this.cboDefaultSite.Location = new System.Drawing.Point(490, 115);
            this.cboDefaultSite.Name = "cboDefaultSite";
            this.cboDefaultSite.Size = new System.Drawing.Size(160, 16);
            this.cboDefaultSite.TabIndex = 4;
            // 
            // grpRetentionPrd
            // 
            this.grpRetentionPrd.Controls.Add(this.lblIFSDays);
            this.grpRetentionPrd.Controls.Add(this.lblArchiveMonths);
            this.grpRetentionPrd.Controls.Add(this.lblIFSVUFile);
            this.grpRetentionPrd.Controls.Add(this.lblIFSDCFile);
            this.grpRetentionPrd.Controls.Add(this.lblIFSSVFile);
            this.grpRetentionPrd.Controls.Add(this.lblArchiveDCFile);
            this.grpRetentionPrd.Controls.Add(this.lblArchiveVUFile);
            this.grpRetentionPrd.Controls.Add(this.txtIFSDCFile);
            this.grpRetentionPrd.Controls.Add(this.txtIFSVUFile);
            this.grpRetentionPrd.Controls.Add(this.txtIFSSVFile);
            this.grpRetentionPrd.Controls.Add(this.txtArchiveDCFile);
            this.grpRetentionPrd.Controls.Add(this.txtArchiveVUFile);
            this.grpRetentionPrd.Controls.Add(this.lblExpiredDate);
            this.grpRetentionPrd.Controls.Add(this.dudExpiredDate);
            this.grpRetentionPrd.Font = new System.Drawing.Font("Arial", 9.75F);
            this.grpRetentionPrd.Location = new System.Drawing.Point(27, 165);
            this.grpRetentionPrd.Name = "grpRetentionPrd";
            this.grpRetentionPrd.Size = new System.Drawing.Size(620, 184);
            this.grpRetentionPrd.TabIndex = 6;
            this.grpRetentionPrd.TabStop = false;
            // 
            // lblIFSDays
            // 
            this.lblIFSDays.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblIFSDays.Location = new System.Drawing.Point(27, 28);
            this.lblIFSDays.Name = "lblIFSDays";
            this.lblIFSDays.Size = new System.Drawing.Size(350, 16);
            this.lblIFSDays.TabIndex = 1;
            // 
            // lblArchiveMonths
            // 
            this.lblArchiveMonths.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblArchiveMonths.Location = new System.Drawing.Point(27, 84);
            this.lblArchiveMonths.Name = "lblArchiveMonths";
            this.lblArchiveMonths.Size = new System.Drawing.Size(450, 16);
            this.lblArchiveMonths.TabIndex = 1;
            // 
            // lblIFSVUFile
            // 
            this.lblIFSVUFile.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblIFSVUFile.Location = new System.Drawing.Point(27, 56);
            this.lblIFSVUFile.Name = "lblIFSVUFile";
            this.lblIFSVUFile.Size = new System.Drawing.Size(110, 16);
            this.lblIFSVUFile.TabIndex = 1;
            // 
            // lblIFSDCFile
            // 
            this.lblIFSDCFile.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblIFSDCFile.Location = new System.Drawing.Point(220, 56);
            this.lblIFSDCFile.Name = "lblIFSDCFile";
            this.lblIFSDCFile.Size = new System.Drawing.Size(110, 16);
            this.lblIFSDCFile.TabIndex = 1;
            // 
            // lblIFSSVFile
            // 
            this.lblIFSSVFile.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblIFSSVFile.Location = new System.Drawing.Point(410, 56);
            this.lblIFSSVFile.Name = "lblIFSSVFile";
            this.lblIFSSVFile.Size = new System.Drawing.Size(110, 16);
            this.lblIFSSVFile.TabIndex = 1;
            // 
            // lblArchiveDCFile
            // 
            this.lblArchiveDCFile.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblArchiveDCFile.Location = new System.Drawing.Point(220, 112);
            this.lblArchiveDCFile.Name = "lblArchiveDCFile";
            this.lblArchiveDCFile.Size = new System.Drawing.Size(110, 16);
            this.lblArchiveDCFile.TabIndex = 1;
            // 
            // lblArchiveVUFile
            // 
            this.lblArchiveVUFile.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblArchiveVUFile.Location = new System.Drawing.Point(27, 112);
            this.lblArchiveVUFile.Name = "lblArchiveVUFile";
            this.lblArchiveVUFile.Size = new System.Drawing.Size(110, 16);
            this.lblArchiveVUFile.TabIndex = 1;
            // 
            // lblExpiredDate
            // 
            this.lblExpiredDate.Font =	new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
            this.lblExpiredDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            this.lblExpiredDate.Location = new System.Drawing.Point(27, 143);
            this.lblExpiredDate.Name = "lblExpiredDate";
            this.lblExpiredDate.Size = new System.Drawing.Size(300, 22);
            this.lblExpiredDate.TabIndex = 2;
            this.lblExpiredDate.Text =Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("CompanyUtilities.ExpiredDate",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
            // 
            // dudExpiredDate
            // 
            this.dudExpiredDate.Font = new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),
                (float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
            this.dudExpiredDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            this.dudExpiredDate.Location = new System.Drawing.Point(330, 143);
            this.dudExpiredDate.Name = "dudExpiredDate";
            this.dudExpiredDate.Size = new System.Drawing.Size(60, 22);
            this.dudExpiredDate.TabIndex = 2;
            FillTime(this.dudExpiredDate);
            this.dudExpiredDate.SelectedItem = "05:00";
            // 
            // txtIFSDCFile
            // 
            this.txtIFSDCFile.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtIFSDCFile.Location = new System.Drawing.Point(330, 54);
            this.txtIFSDCFile.MaxLength = 3;
            this.txtIFSDCFile.Name = "txtIFSDCFile";
            this.txtIFSDCFile.Size = new System.Drawing.Size(50, 22);
            this.txtIFSDCFile.TabIndex = 7;
            this.txtIFSDCFile.Text = "";
            // 
            // txtIFSVUFile
            // 
            this.txtIFSVUFile.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtIFSVUFile.Location = new System.Drawing.Point(140, 54);
            this.txtIFSVUFile.MaxLength = 3;
            this.txtIFSVUFile.Name = "txtIFSVUFile";
            this.txtIFSVUFile.Size = new System.Drawing.Size(50, 22);
            this.txtIFSVUFile.TabIndex = 6;
            this.txtIFSVUFile.Text = "";
            // 
            // txtIFSSVFile
            // 
            this.txtIFSSVFile.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtIFSSVFile.Location = new System.Drawing.Point(520, 54);
            this.txtIFSSVFile.MaxLength = 3;
            this.txtIFSSVFile.Name = "txtIFSSVFile";
            this.txtIFSSVFile.Size = new System.Drawing.Size(50, 22);
            this.txtIFSSVFile.TabIndex = 8;
            this.txtIFSSVFile.Text = "";
            // 
            // txtArchiveDCFile
            // 
            this.txtArchiveDCFile.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtArchiveDCFile.Location = new System.Drawing.Point(330, 110);
            this.txtArchiveDCFile.MaxLength = 2;
            this.txtArchiveDCFile.Name = "txtArchiveDCFile";
            this.txtArchiveDCFile.Size = new System.Drawing.Size(50, 22);
            this.txtArchiveDCFile.TabIndex = 10;
            this.txtArchiveDCFile.Text = "";
            // 
            // txtArchiveVUFile
            // 
            this.txtArchiveVUFile.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtArchiveVUFile.Location = new System.Drawing.Point(140, 110);
            this.txtArchiveVUFile.MaxLength = 2;
            this.txtArchiveVUFile.Name = "txtArchiveVUFile";
            this.txtArchiveVUFile.Size = new System.Drawing.Size(50, 22);
            this.txtArchiveVUFile.TabIndex = 9;
            this.txtArchiveVUFile.Text = "";
            // 
            // grpDatabase
            // 
            this.grpDatabase.Controls.Add(this.lblDatabaseName);
            this.grpDatabase.Controls.Add(this.lblDays);
            this.grpDatabase.Controls.Add(this.txtDatabaseName);
            this.grpDatabase.Controls.Add(this.numupdownStorageMonth);
            this.grpDatabase.Controls.Add(this.lblStorageMonth);
            this.grpDatabase.Controls.Add(this.lblRemindAfter);
            this.grpDatabase.Controls.Add(this.numRemindAfter);
            this.grpDatabase.Location = new System.Drawing.Point(19, 600);
            this.grpDatabase.Name = "grpDatabase";
            this.grpDatabase.Size = new System.Drawing.Size(685, 158);
            this.grpDatabase.TabIndex = 43;
            this.grpDatabase.TabStop = false;

            // 
            // lblDatabaseName
            // 
            this.lblDatabaseName.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblDatabaseName.Location = new System.Drawing.Point(27, 63);
            this.lblDatabaseName.Name = "lblDatabaseName";
            this.lblDatabaseName.Size = new System.Drawing.Size(190, 16);
            this.lblDatabaseName.TabIndex = 0;
            // 
            // txtDatabaseName
            // 
            this.txtDatabaseName.Enabled = false;
            this.txtDatabaseName.Font = new System.Drawing.Font("Arial", 9.75F);
            this.txtDatabaseName.Location = new System.Drawing.Point(307, 63);
            this.txtDatabaseName.MaxLength = 35;
            this.txtDatabaseName.Name = "txtDatabaseName";
            this.txtDatabaseName.Size = new System.Drawing.Size(309, 22);
            this.txtDatabaseName.TabIndex = 1;
            this.txtDatabaseName.Text = "";
            // 
            // numupdownStorageMonth
            // 
            this.numupdownStorageMonth.BackColor = System.Drawing.SystemColors.Window;
            this.numupdownStorageMonth.Location = new System.Drawing.Point(307, 32);
            this.numupdownStorageMonth.Maximum = new System.Decimal(new int[] {
																				  24,
																				  0,
																				  0,
																				  0});
            this.numupdownStorageMonth.Minimum = new System.Decimal(new int[] {
																				  3,
																				  0,
																				  0,
																				  0});
            this.numupdownStorageMonth.Name = "numupdownStorageMonth";
            this.numupdownStorageMonth.ReadOnly = true;
            this.numupdownStorageMonth.Size = new System.Drawing.Size(56, 22);
            this.numupdownStorageMonth.TabIndex = 19;
            this.numupdownStorageMonth.Value = new System.Decimal(new int[] {
																				13,
																				0,
																				0,
																				0});
            // 
            // lblStorageMonth
            // 
            this.lblStorageMonth.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblStorageMonth.Location = new System.Drawing.Point(27, 33);
            this.lblStorageMonth.Name = "lblStorageMonth";
            this.lblStorageMonth.Size = new System.Drawing.Size(296, 16);
            this.lblStorageMonth.TabIndex = 11;
            // 
            // lblRemindAfter
            // 
            this.lblRemindAfter.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblRemindAfter.Location = new System.Drawing.Point(27, 97);
            this.lblRemindAfter.Name = "lblRemindAfter";
            this.lblRemindAfter.Size = new System.Drawing.Size(173, 23);
            this.lblRemindAfter.TabIndex = 12;
            this.lblRemindAfter.Text =Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("UtilityCompany.Remind_After",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
            //
            //numRemindAfter
            //
            this.numRemindAfter.BackColor = System.Drawing.SystemColors.Window;
            this.numRemindAfter.Font = new System.Drawing.Font("Arial", 9.75F);
            this.numRemindAfter.Location = new System.Drawing.Point(307, 97);
            this.numRemindAfter.Maximum = new System.Decimal(new int[] {
                60,
                0,
                0,
                0});
            this.numRemindAfter.Name = "numRemindAfter";
            this.numRemindAfter.ReadOnly = true;
            this.numRemindAfter.Size = new System.Drawing.Size(55, 22);
            this.numRemindAfter.TabIndex = 20;
            //            
            //splitter2
            //
            this.splitter2.Location = new System.Drawing.Point(0, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 680);
            this.splitter2.TabIndex = 42;
            this.splitter2.TabStop = false;
            //            
            // splitter1
            //
            this.splitter1.AccessibleRole = System.Windows.Forms.AccessibleRole.Slider;
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(5, 600);
            this.splitter1.TabIndex = 40;
            this.splitter1.TabStop = false;
            // 
            // UICompanyUtilities
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(816, 600);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.panelContentNavBar);
            this.Controls.Add(this.panelCountryIdentifier);
            this.Name = "UICompanyUtilities";
            this.Text = "TIS-Office";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panelContentNavBar.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.grpContact.ResumeLayout(false);
            this.grpGeneral.ResumeLayout(false);
            this.grpRetentionPrd.ResumeLayout(false);
            this.grpDatabase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numupdownStorageMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRemindAfter)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		#region AttachToContentPanel
		/// <summary>
		/// Called by the host to show this screen inside its panels. It registers the callbacks,
		/// moves the controls, reapplies the saved selections and sets up tooltips, so it should
		/// run after construction has loaded the data.
		/// </summary>
		public void AttachToContentPanel(MainWindow inAppWindow,
			ref System.Windows.Forms.Panel inPanelContent, ref System.Windows.Forms.Panel inPanelContentNavigation,
			ref System.Windows.Forms.Panel inPanelCountryIdentifier)
		{
			#region Help Topic Selection
			// Sets the help topic registered under "UCO" as the current help context.
			Globals.GetInstance().HelpContextId = Convert.ToString(Globals.GetInstance().HelpTopics["UCO"]);
			// The host calls these delegates. ReceiveCallback returns cmdOK or null, and
			// ResultedCallback returns the boxed m_bResult.
			inAppWindow.CallbackListener = new CallbackDelegate(ReceiveCallback);
			inAppWindow.ResultListener = new ResultDelegate(ResultedCallback);

			// From here on the form's panel fields refer to the host's panels, not to its own
			// designer panels.
			appWindow = inAppWindow;
			panelContent = inPanelContent;
			panelContentNavBar = inPanelContentNavigation;
			panelCountryIdentifier = inPanelCountryIdentifier;
			#endregion Help Topic Selection

			// The country identifier panel is emptied and left empty for this screen.
			inPanelCountryIdentifier.SuspendLayout();
			inPanelCountryIdentifier.Controls.Clear();

			inPanelCountryIdentifier.ResumeLayout();

			inPanelContent.SuspendLayout();

			// Clear removes the previous screen's controls without disposing them. Adding the
			// group boxes re-parents them from pnlContent into the host panel, since a control can
			// have only one parent.
			inPanelContent.Controls.Clear();
			inPanelContent.Controls.Add(this.grpContact);
			inPanelContent.Controls.Add(this.grpGeneral);
			inPanelContent.Controls.Add(this.splitter2);
			// The retention group and default-site controls come along inside grpGeneral and need
			// no separate Add.
			inPanelContent.Controls.Add(this.grpDatabase);

			inPanelContent.ResumeLayout();

			inPanelContentNavigation.SuspendLayout();
			inPanelContentNavigation.Controls.Clear();
			// The three buttons leave this form's navigation panel and join the host's, keeping
			// the Click handlers wired in InitializeComponent.
			inPanelContentNavigation.Controls.Add(this.cmdOK);
			inPanelContentNavigation.Controls.Add(this.cmdCancel);
			inPanelContentNavigation.Controls.Add(this.cmdSendWhiteList);
			inPanelContentNavigation.ResumeLayout();

			// The snapshot country is selected again. If this changes the index,
			// cboCountry_SelectedIndexChanged resets the retention boxes, which is why they are
			// restored from the snapshots further down.
			if(m_strCountryCode != null)
			{
				cboCountry.SelectedValue = m_strCountryCode;
			}

			// The saved key is reselected and the shown text is forced to its localized name, the
			// same way InitializeCompanyDetails shows a stored time zone.
			cboTimeZone.SelectedValue=m_strTimeZone;
			cboTimeZone.Text = ResourceHandler.GetValue("TimeZone." + m_strTimeZone + "",Globals.GetInstance().Culture).Trim();

			// With no list items (the time-zone list did not bind), the localized name of the
			// saved key is added as a single item so that the box is not blank.
			if(cboTimeZone.Items.Count == 0)
			{
				cboTimeZone.Items.Add(ResourceHandler.GetValue("TimeZone." + m_strTimeZone + "",Globals.GetInstance().Culture).Trim());
				cboTimeZone.SelectedValue=m_strTimeZone;
				cboTimeZone.Text = ResourceHandler.GetValue("TimeZone." + m_strTimeZone + "",Globals.GetInstance().Culture).Trim();
			}
			// The text snapshot is retaken from what is now displayed, so the reapplied selection
			// does not look like an edit to ReceiveCallback.
			m_strTimeZone_text=cboTimeZone.Text.ToString().Trim();
			
			// The retention values are restored from the snapshots, undoing any default text a
			// country change above may have written.
			txtIFSDCFile.Text = m_strIFSDCFile;
			txtIFSVUFile.Text = m_strIFSVUFile;
			txtIFSSVFile.Text = m_strIFSSVFile;
			txtArchiveDCFile.Text = m_strArchiveDCFile;
			txtArchiveVUFile.Text = m_strArchiveVUFile;
			// The string site code is converted to Int32 before selecting by value. A non-numeric
			// code would throw here, and an empty one leaves the current selection.
			if(m_strSiteCode != null && m_strSiteCode != "")
			{
				cboDefaultSite.SelectedValue = Convert.ToInt32(m_strSiteCode);
			}

			#region ToopTips Implementation
            // Button tips depend on the "Hint" setting. The time-zone tip is always on and shows
            // the current time-zone text; cboTimeZone_SelectedIndexChanged keeps it updated.
            ToolTipUsage();
			tpTimeZone.ShowAlways=true;
			tpTimeZone.SetToolTip(this.cboTimeZone,cboTimeZone.Text);
			#endregion ToopTips Implementation

		}
		#endregion

		#region ResulttedCallBack
		/// <summary>
		/// Reports true only after SaveCompanyDetails succeeded in the latest OK click. It returns
		/// false after construction or after any failed or rejected OK click.
		/// </summary>
		public object ResultedCallback(object objRetVal)
		{
			return(m_bResult);
		}
		#endregion

		#region ReceiveCallback
		/// <summary>
		/// Compares every editable control with its snapshot. Any difference sets the shared
		/// m_bDirty flag, and a dirty state triggers a Yes/No question. Yes returns the cmdOK
		/// button; No or a clean state returns null. The flag is not cleared here, so after No it
		/// stays set.
		/// </summary>
		public object ReceiveCallback(object objRetVal)
		{
			// String fields use C#'s ordinal, case-sensitive != comparison. Changing "Main St" to
			// "main st" counts as an edit, and a null snapshot against an empty box also counts.
			if(m_strCode != txtCompanyCode.Text)
				m_bDirty = true;
			if(m_strCompanyDesc!=txtCompanyDesc.Text)
				m_bDirty = true;
			if(m_strCity!=txtCity.Text)
				m_bDirty = true;
			if ( m_strAddress1 != txtAddress1.Text )  
				m_bDirty = true;
			if ( m_strAddress2 != txtAddress2.Text )  
				m_bDirty = true;
			if ( m_strContact != txtContact.Text )  
				m_bDirty = true;
			// The up-down values are compared as ints with the snapshots, so stepping 12 to 13 and
			// back to 12 leaves the form clean.
			if (m_iStorageMonth != Convert.ToInt32(numupdownStorageMonth.Value))
				m_bDirty = true;
			if (m_iRemindAfter != Convert.ToInt32(numRemindAfter.Value))
				m_bDirty = true;
			if (m_strEMail != txtEMail.Text)
				m_bDirty = true;
			if (m_strFax != txtFax.Text)
				m_bDirty = true;
			if (m_strTelephone !=txtTelephone.Text)
				m_bDirty = true;
			if (m_strPostalCode != txtPostalCode.Text)
				m_bDirty = true;
			// Country and site are compared by displayed name, and the time zone by its trimmed
			// display text, not by key.
			if (m_strCountryName !=cboCountry.Text)
				m_bDirty = true;
			if (m_strTimeZone_text != cboTimeZone.Text.ToString().Trim())
				m_bDirty = true;
			if(m_bDaylightChanges != chkDaylghtAdjstmt.Checked)
				m_bDirty = true;
			if(m_strArchiveDCFile!=txtArchiveDCFile.Text)
				m_bDirty = true;
			if(m_strArchiveVUFile!=txtArchiveVUFile.Text)
				m_bDirty = true;
			if(m_strIFSVUFile!=txtIFSVUFile.Text)
				m_bDirty = true;
			if(m_strIFSDCFile!=txtIFSDCFile.Text)
				m_bDirty = true;
			if(m_strIFSSVFile!=txtIFSSVFile.Text)
				m_bDirty = true;
			if(m_strSiteName!=cboDefaultSite.Text)
				m_bDirty = true;
			if(m_strDeleteExpired != dudExpiredDate.Text)
				m_bDirty = true;

			// Reached with m_bDirty possibly still true from an earlier call, even if the controls
			// have since been put back to their loaded values.
			if(m_bDirty)
			{
				if(MessageBox.Show(ResourceHandler.GetValue("Common.CallBackSave",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question)
					==DialogResult.Yes)
				{
					return(cmdOK);
				}
				else
					return null;
			}
			else
				return null;
		}
		#endregion

		#region CmdOK click Event
		/// <summary>
		/// Validates the input and saves the company details.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdOKClick(object sender, System.EventArgs e)
		{
			// Runs the validation chain in a fixed order, and the first failure shows a message,
			// focuses the field and returns without saving. When every check passes it fills a
			// VOCompany, saves it, then updates the session, registry, global settings and
			// snapshots, and reloads from the database.
			Logger.GetInstance().Log("Enter Function", "CmdOKClick", "UICompanyUtilities.cs");
			try
			{
				// Cleared first, so any early return leaves ResultedCallback reporting false.
				m_bResult = false;
				VOCompany objCompany = new VOCompany();

				// Double quotes are stripped from the code. For example, typing "AB" with quotes
				// around it yields AB, while a code of only quotes or spaces becomes blank and
				// gets the mandatory-field message. The text box is rewritten only when something
				// remains after stripping.
				if(txtCompanyCode.Text != "")
				{
					string sCompCode = txtCompanyCode.Text;

					sCompCode = sCompCode.Replace("\"", "");

					if (sCompCode != "")
					{
						txtCompanyCode.Text = txtCompanyCode.Text.Replace("\"", "");
					}

					if(sCompCode.Trim() == "")
					{
                        MessageBox.Show(ResourceHandler.GetValue("UtilityUser.mandatory", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
					}

					if(txtCompanyCode.Text.Trim() == "")
					{
                        MessageBox.Show(ResourceHandler.GetValue("UtilityUser.mandatory", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					// The saved code is trimmed, while the text box keeps any surrounding spaces
					// until the reload after saving.
					objCompany.CompanyCode=txtCompanyCode.Text.Trim();
				}
				else
				{
					// An empty box is rejected before any database check.
					Logger.GetInstance().Log("Error : CompanyCode cannot be null", "CmdOKClick", "UICompanyUtilities.cs");
					MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.CompanmyCodeNull",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtCompanyCode.Focus();
					return;
				}
				if(txtCompanyCode.Text.Trim()!= "")
				{
					// A return of 1 means the code already exists. That is accepted only when it
					// equals the loaded code after invariant upper-casing, so renaming "abc" to
					// "ABC" passes, but taking another existing code is refused. If no row was
					// loaded, m_strCode is null and Trim throws into the catch.
					if(m_bOUtilities.CheckDuplicateCompanyCode(txtCompanyCode.Text.Trim()) == 1)
					{
						if(txtCompanyCode.Text.Trim().ToUpper(CultureInfo.InvariantCulture) != m_strCode.Trim().ToUpper(CultureInfo.InvariantCulture))
						{
							{
								Logger.GetInstance().Log("Error : Duplicate CompanyCode not allowed",
									"CmdOKClick", "UICompanyUtilities.cs");
								MessageBox.Show(ResourceHandler.GetValue("CompanyDetails.SameCode",Globals.GetInstance().Culture),
									ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
								txtCompanyCode.Focus();
								return;
							}
						}
					}
				}

				// The description follows the same quote-stripping and mandatory rules as the
				// code, without a duplicate check.
				if(txtCompanyDesc.Text != "")
				{
					string sCompDesc = txtCompanyDesc.Text;

					sCompDesc = sCompDesc.Replace("\"", "");

					if (sCompDesc != "")
					{
						txtCompanyDesc.Text = txtCompanyDesc.Text.Replace("\"", "");
					}

					if(sCompDesc.Trim() == "")
					{
                        MessageBox.Show(ResourceHandler.GetValue("UtilityUser.mandatory", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
					}

					if(txtCompanyDesc.Text.Trim() == "")
					{
                        MessageBox.Show(ResourceHandler.GetValue("UtilityUser.mandatory", Globals.GetInstance().Culture),
                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					objCompany.CompanyDescription=txtCompanyDesc.Text.Trim();
				}
				else
				{
					Logger.GetInstance().Log("Error : Company Description cannot be null", "CmdOKClick", "UICompanyUtilities.cs");
					MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.CompanyDescNull",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtCompanyDesc.Focus();
					return;
				}
				// The up-down text must pass Validator.CheckNumeric before the value is converted.
				bool bIsStringCheck = Validator.CheckNumeric(numupdownStorageMonth.Text);
				if(!bIsStringCheck)
				{
					Logger.GetInstance().Log("Error : Field can contain only numeric characters", "cmdOKClick", "UICompanyUtilities.cs");
					MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.NumericphaNumericError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					numupdownStorageMonth.Focus();
					return;
				}

				// Storage months must lie in 3..24, which is the same as the control's limits. For
				// example, 2 is refused and 24 is accepted.
				if(Convert.ToUInt16(numupdownStorageMonth.Value)<3 || Convert.ToUInt16(numupdownStorageMonth.Value)>24)
				{
					Logger.GetInstance().Log("Error : Invalid Storage Value", "CmdOKClick", "UICompanyUtilities.cs");
					MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.InvalidStorageValue",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					numupdownStorageMonth.Focus();
					return;
				}

				objCompany.StorageMonths= Convert.ToUInt16(numupdownStorageMonth.Value);

				// Remind-after gets the same numeric check and is accepted in 0..60.
				bIsStringCheck = Validator.CheckNumeric(numRemindAfter.Text);
				if (!bIsStringCheck)
				{
					Logger.GetInstance().Log("Error : Field can contain only numeric characters", "cmdOKClick", "UICompanyUtilities.cs"); 
					MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.NumericphaNumericError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					numRemindAfter.Focus(); 
					return; 
				}
				
				if (Convert.ToUInt16(numRemindAfter.Value) < 0 || Convert.ToUInt16(numRemindAfter.Value) > 60) 
				{
					Logger.GetInstance().Log("Error : Invalid Storage Value", "CmdOKClick", "UICompanyUtilities.cs"); 
					MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.InvalidRemindAfterValue",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					numRemindAfter.Focus(); 
					return; 
				}
				
				objCompany.RemindAfter = Convert.ToUInt16(numRemindAfter.Value);

				// Quotes are stripped from both address lines, contact and city, and the boxes are
				// updated so the screen shows what is saved. Postal code, e-mail, telephone and
				// fax are saved as typed.
				txtAddress1.Text = txtAddress1.Text.Replace("\"", "");
				objCompany.Address1 = txtAddress1.Text;

				txtAddress2.Text = txtAddress2.Text.Replace("\"", "");
				objCompany.Address2 = txtAddress2.Text;
				objCompany.Postalcode = txtPostalCode.Text;
				// E-mail is optional. An empty box skips Validator.CheckEMailID and is saved as
				// empty.
				if(txtEMail.Text != "")
				{
					bool bEMail = Validator.CheckEMailID(txtEMail.Text);
					if(!bEMail)
					{
						Logger.GetInstance().Log("Error : Email id is not correct", "TxtEMailLeave", "UICompanyUtilities.cs"); 
						MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.EMailIDFormatError",Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error); 
						txtEMail.Focus(); 
						return; 
					}
				}
				objCompany.EMail = txtEMail.Text;
				objCompany.Telephone = txtTelephone.Text;
				objCompany.FAX = txtFax.Text;

				txtContact.Text = txtContact.Text.Replace("\"", "");
				objCompany.Contact = txtContact.Text;
				txtCity.Text = txtCity.Text.Replace("\"", "");
				objCompany.City = txtCity.Text;

				#region Data retention days Check
				// All five retention boxes are mandatory after trimming, checked in the order VU,
				// DC, SV, archive VU, archive DC. The first blank one gets the focus.
				if(txtIFSVUFile.Text.Trim() =="")
				{
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.DataRetentionPeriodMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					txtIFSVUFile.Focus();
					return;
				}
				if(txtIFSDCFile.Text.Trim() =="")
				{
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.DataRetentionPeriodMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					txtIFSDCFile.Focus();
					return;
				}
				if(txtIFSSVFile.Text.Trim() =="")
				{
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.DataRetentionPeriodMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					txtIFSSVFile.Focus();
					return;
				}
				if(txtArchiveVUFile.Text.Trim() =="")
				{
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.DataRetentionPeriodMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					txtArchiveVUFile.Focus();
					return;
				}
				if(txtArchiveDCFile.Text.Trim() =="")
				{
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.DataRetentionPeriodMandatory",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					txtArchiveDCFile.Focus();
					return;
				}

				// Each retention value must pass CheckNumericBool and must not be zero before it
				// is converted. For example, "030" becomes 30, "0" is refused as zero, and "3a" is
				// refused as non-numeric.
				bool retVUValue=false;
				retVUValue = Validator.CheckNumericBool(txtIFSVUFile.Text.Trim());
				if(!retVUValue)
				{
					Logger.GetInstance().Log("Error: Only numeric value can be given to IFS VU File field ", "CmdOkClick", "UICompanyUtilties.cs"); 
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.NumericValue",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtIFSVUFile.Focus();
					return;
				}
				if(Convert.ToInt32(txtIFSVUFile.Text.Trim())==0)
				{
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.ZeroNotAllowed",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtIFSVUFile.Focus();
					return;
				}
				objCompany.IFSVUFile = Convert.ToUInt16(txtIFSVUFile.Text.Trim());
				bool retDCValue=false;
				retDCValue = Validator.CheckNumericBool(txtIFSDCFile.Text.Trim());
				if(!retDCValue)
				{
					Logger.GetInstance().Log("Error: Only numeric value can be given to IFS DC File field ", "CmdOkClick", "UICompanyUtilties.cs"); 
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.NumericValue",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtIFSDCFile.Focus();
					return;
				}
				if(Convert.ToInt32(txtIFSDCFile.Text.Trim())==0)
				{
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.ZeroNotAllowed",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtIFSDCFile.Focus();
					return;
				}
				objCompany.IFSDCFile =  Convert.ToUInt16(txtIFSDCFile.Text.Trim());
				bool retSVValue=false;
				retSVValue = Validator.CheckNumericBool(txtIFSSVFile.Text.Trim());
				if(!retSVValue)
				{
					Logger.GetInstance().Log("Error: Only numeric value can be given to IFS DC File field ", "CmdOkClick", "UICompanyUtilties.cs"); 
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.NumericValue",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtIFSSVFile.Focus();
					return;
				}
				if(Convert.ToInt32(txtIFSSVFile.Text.Trim())==0)
				{
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.ZeroNotAllowed",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtIFSSVFile.Focus();
					return;
				}
				// The archive values get the same numeric and non-zero checks. The archive DC
				// value is converted and assigned only after the time-zone offset is worked out,
				// further down.
				objCompany.IFSSVFile =  Convert.ToUInt16(txtIFSSVFile.Text.Trim());
				bool retArVUValue=false;
				retArVUValue = Validator.CheckNumericBool(txtArchiveVUFile.Text.Trim());
				if(!retArVUValue)
				{
					Logger.GetInstance().Log("Error: Only numeric value can be given to IFS DC File field ", "CmdOkClick", "UICompanyUtilties.cs"); 
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.NumericValue",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtArchiveVUFile.Focus();
					return;
				}
				if(Convert.ToInt32(txtArchiveVUFile.Text.Trim())==0)
				{
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.ZeroNotAllowed",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtArchiveVUFile.Focus();
					return;
				}
				objCompany.ArchiveVUFile =  Convert.ToUInt16(txtArchiveVUFile.Text.Trim());
				bool retArDCValue=false;
				retArDCValue = Validator.CheckNumericBool(txtArchiveDCFile.Text.Trim());
				if(!retArDCValue)
				{
					Logger.GetInstance().Log("Error: Only numeric value can be given to IFS DC File field ", "CmdOkClick", "UICompanyUtilties.cs"); 
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.NumericValue",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtArchiveDCFile.Focus();
					return;
				}
				if(Convert.ToInt32(txtArchiveDCFile.Text.Trim())==0)
				{
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.ZeroNotAllowed",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
					txtArchiveDCFile.Focus();
					return;
				}
				#endregion

				// The selected deletion time must pass Validator.CheckTime. The values produced by
				// FillTime are "HH:mm" strings from "00:00" to "23:59".
				if (!Validator.CheckTime(Convert.ToString(dudExpiredDate.Text))) 
				{ 
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.ExpiredDateVal",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
					dudExpiredDate.Focus();
					return; 
				}

				// The offset is cut from the localized display text, not from the key. The code
				// takes the position of the first '+', or else of the first '-', or else 0. A
				// character there that is not a sign gives "+00:00"; for example, "(GMT) X" has
				// '(' at index 0.
				string TimeZoneValue = cboTimeZone.Text;
				int iPos = TimeZoneValue.IndexOf("+");
				if (iPos == -1)
					iPos = TimeZoneValue.IndexOf("-");
				
				if (iPos == -1)
					iPos = 0;
				string Sign = TimeZoneValue.Substring(iPos,1);

				if (Sign!="+" && Sign !="-")
				{
					objCompany.TimeZoneOffset="+00:00";
				}
				else
				{
					// From the sign on, iPos + 2 characters are kept, then spaces are removed and
					// '.' becomes ':'. For example, "(GMT+05.30) X" has '+' at index 4, so strTemp
					// is "+05.30) X", its first 6 characters are "+05.30", and the result is
					// "+05:30". A sign at another index changes the length kept.
					string strTemp = TimeZoneValue.Substring(iPos ,TimeZoneValue.Length-iPos);
					strTemp = strTemp.Trim();
					objCompany.TimeZoneOffset =  strTemp.Substring(0,iPos+2);
                    objCompany.TimeZoneOffset=  objCompany.TimeZoneOffset.Trim();
                    objCompany.TimeZoneOffset = objCompany.TimeZoneOffset.Replace(" ", "");
					objCompany.TimeZoneOffset  = objCompany.TimeZoneOffset.Replace(".", ":");
				}

				// Converted without Trim; Convert.ToUInt16 accepts surrounding white space, and
				// the value already passed the checks above.
				objCompany.ArchiveDCFile = Convert.ToUInt16(txtArchiveDCFile.Text);
				objCompany.DaylightChange = chkDaylghtAdjstmt.Checked;
				objCompany.CountryName =cboCountry.Text;
				// The country code comes from SelectedValue, so a combo with no selection throws
				// into the catch.
				objCompany.CountryCode = cboCountry.SelectedValue.ToString();
                //Country specific file extensions

                if (cboCountry.SelectedValue.ToString() == "ESP")
                {
                    // Country code "ESP" uses TGD for all three file kinds. "FRA" uses A1B for the
                    // general extension, C1B for DC and V1B for VU. Every other country uses DDD.
                    objCompany.FileExtn = "TGD";
                    objCompany.FileExtnDC = "TGD";
                    objCompany.FileExtnVU = "TGD";
                }

                else if (cboCountry.SelectedValue.ToString() == "FRA")
                {
                    objCompany.FileExtn = "A1B";
                    objCompany.FileExtnDC = "C1B";
                    objCompany.FileExtnVU = "V1B";
                }
                else
                {
                    objCompany.FileExtn = "DDD";
                    objCompany.FileExtnDC = "DDD";
                    objCompany.FileExtnVU = "DDD";
                }

				// The time zone is saved by its trimmed key, next to the offset derived from its
				// display text.
				objCompany.TimeZone = cboTimeZone.SelectedValue.ToString().Trim();
				// The update date read at load time is passed back with the save. A non-zero
				// result below shows the message keyed "Conncurrency.error" and reloads the stored
				// data.
				objCompany.dtDate = m_dtm_dtCompayDateDT;
				objCompany.DeleteExpiredData = dudExpiredDate.Text;
				// An empty site display is saved as the code "". Otherwise the bound site code is
				// converted to a string.
				if(cboDefaultSite.Text != "")
				{
					objCompany.DefSiteCode = cboDefaultSite.SelectedValue.ToString();
				}
				else
				{
					objCompany.DefSiteCode = "";
				}
				// Zero means success. Any other value takes the error branch below.
				int iRetVal = m_bOUtilities.SaveCompanyDetails(objCompany);
				if(iRetVal==0)
				{
					// The deletion time is passed on as its "HH:mm" text after the company row is
					// saved.
					int iRetValGC = m_bOUtilities.UpdateGCRunTime(objCompany.DeleteExpiredData);
					// The session's company code is updated to the trimmed new code.
					// RegistryHandler writes "Y" to the value CompanyDetailsEntered under the
					// local-machine key.
					Globals.GetInstance().GlobalSessionInfo["CompanyCode"]=txtCompanyCode.Text.Trim();
					RegistryHandler.WriteValueLM("CompanyDetailsEntered", "Y", "SOFTWARE\\QUARIREX\\TISOffice\\Basic");
					MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.CompanyDetailSaveSuccess",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						MessageBoxButtons.OK,MessageBoxIcon.Information);
                    //For download file time format
                    Globals.GetInstance().Settings["dcCmbFileSfx"] = objCompany.FileExtnDC;
                    // The extensions chosen above are copied into the global settings: DC files,
                    // VU files, and the general extension under the "sv" key.
                    Globals.GetInstance().Settings["vuCmbFileSfx"] = objCompany.FileExtnVU;
                    Globals.GetInstance().Settings["svCmbFileSfx"] = objCompany.FileExtn;
					// Calc Global Vaule for IFS dairy
					Globals.GetInstance().DC_IFS_Retention = objCompany.IFSDCFile;
					// The saved IFS retention days become the global values for the VU, DC and SV
					// kinds.
					Globals.GetInstance().VU_IFS_Retention = objCompany.IFSVUFile;
					Globals.GetInstance().SV_IFS_Retention = objCompany.IFSSVFile;

					// The form is clean and ResultedCallback now reports true.
					m_bDirty= false;
					m_bResult = true;

					// The snapshots are refreshed from the controls. The reload just below
					// normally overwrites them with the stored values, so these copies matter only
					// if that reload fails.
					m_strCode=txtCompanyCode.Text;
					m_strCompanyDesc=txtCompanyDesc.Text;
					m_strAddress1=txtAddress1.Text;
					m_strAddress2=txtAddress2.Text;
					m_strPostalCode=txtPostalCode.Text;
					m_strCity=txtCity.Text;
					m_strEMail=txtEMail.Text;
					m_strTelephone=txtTelephone.Text;
					m_strFax=txtFax.Text;
					m_strContact=txtContact.Text;
					m_iStorageMonth=Convert.ToInt32(numupdownStorageMonth.Value);
					m_iRemindAfter=Convert.ToInt32(numRemindAfter.Value);
					m_strCountryName =cboCountry.Text;
					m_strTimeZone = cboTimeZone.SelectedValue.ToString().Trim();
					m_strTimeZone_text = cboTimeZone.Text.ToString().Trim();
					m_bDaylightChanges=chkDaylghtAdjstmt.Checked;
					m_strArchiveDCFile=txtArchiveDCFile.Text;
					m_strArchiveVUFile=txtArchiveVUFile.Text;
					m_strIFSVUFile=txtIFSVUFile.Text;
					m_strIFSDCFile=txtIFSDCFile.Text;
					m_strIFSSVFile=txtIFSSVFile.Text;
					m_strCountryCode = cboCountry.SelectedValue.ToString();
					m_strDeleteExpired = dudExpiredDate.Text;
					if(cboDefaultSite.Text != "")
					{
						m_strSiteCode = cboDefaultSite.SelectedValue.ToString();
					}
					else
					{
						m_strSiteCode = "";
					}

					// The reload shows the values as stored, including the trimmed code. It also
					// picks up the row's new update date for the next save.
					InitializeCompanyDetails();

					// Only a form created with bAfterLogin = true sends the host to its home page
					// after saving.
					if(m_bAfterLogin)
					{
						appWindow.SetHomePage();
					}
				}
				else
				{
					// The save was refused. The reload discards the user's edits and shows the
					// stored data again.
					Logger.GetInstance().Log("Error : Error in Storing the Company Details", "CmdOKClick", "UICompanyUtilities.cs");
					MessageBox.Show(ResourceHandler.GetValue("Conncurrency.error",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					InitializeCompanyDetails();
					return;
				}
			}
			catch(Exception objEx)
			{
				// Any exception during validation or save lands here. The reload again replaces
				// the controls with the stored data.
				Logger.GetInstance().Log("Error : " + objEx.Message, "CmdOKClick", "UICompanyUtilities.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.CompanyDetailSaveFailure",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				InitializeCompanyDetails();
			}
		}
		#endregion

		#region CmdCancel Click Event
		/// <summary>
		/// Reloads the saved company details.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdCancelClick(object sender, System.EventArgs e)
		{
			// Cancel reloads the stored values into every control and snapshot.
			Logger.GetInstance().Log("Enter Function","CmdCancelClick",  "UICompanyUtilities.cs");
			try
			{
				InitializeCompanyDetails();
				// Cleared here as well, because InitializeCompanyDetails clears the flag only when
				// it reads at least one row.
				m_bDirty = false;
			}
			catch(Exception objEx)
			{
				Logger.GetInstance().Log("Error : " + objEx.Message, "CmdCancelClick", "UICompanyUtilities.cs");
				MessageBox.Show(ResourceHandler.GetValue("UtilityCompany.CompanyError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region cmdSendWhiteListClick
		/// <summary>
		/// Opens the white list dialog.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CmdSendWhiteListClick(object sender, System.EventArgs e)
		{
			// Opens the white-list dialog modally. Nothing on this form changes as a result.
			UIWhiteList objWhiteList = new UIWhiteList();
			objWhiteList.ShowDialog();
		}
		#endregion

		#region PopulateCountryList Method
		/// <summary>
		/// This function is used to display the country list in combo box.
		/// </summary>
		private void PopulateCountryList()
		{
			// Binds the country combo. On failure the combo stays unbound, and the later fallback
			// to SelectedIndex 0 in InitializeCompanyDetails would then fail.
			try
			{
				// A new business-layer instance replaces the one the constructor created.
				m_bOUtilities = new BOUtilities();
				m_dsCountryList = new DataSet();
				int iRetVal = m_bOUtilities.GetCountryList(ref m_dsCountryList);
				if(iRetVal == 0)
				{
					// Binding selects the first row and runs cboCountry_SelectedIndexChanged,
					// which puts default retention text in place until the company data is loaded.
					cboCountry.DataSource = m_dsCountryList.Tables[0] ;
					cboCountry.DisplayMember = "KF_COUNTRY_NAME" ;
					cboCountry.ValueMember="KF_COUNTRY_CODE" ;
				}
				else
				{
					Logger.GetInstance().Log("Error in getting Country Name from database", "PopulateCountryList", "UICompanyUtilities.cs");
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.CountryComboError",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error: " + e.Message, "PopulateCountryList", "UICompanyUtilities.cs");
				MessageBox.Show(ResourceHandler.GetValue("CompanyUtilities.CountryComboError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region cboCountry_SelectedIndexChanged
		/// <summary>
		/// Resets the retention periods to their defaults when the country changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cboCountry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Every country change, including those made by loading, binding and
			// AttachToContentPanel, replaces the IFS boxes with the
			// "CompanyUtilities.IFSRetentionPeriod" resource and the archive boxes with
			// "CompanyUtilities.ArchiveRetentionPeriod".
			txtIFSVUFile.Text = ResourceHandler.GetValue("CompanyUtilities.IFSRetentionPeriod",Globals.GetInstance().Culture);
			txtIFSDCFile.Text  =  ResourceHandler.GetValue("CompanyUtilities.IFSRetentionPeriod",Globals.GetInstance().Culture);
			txtIFSSVFile.Text  =  ResourceHandler.GetValue("CompanyUtilities.IFSRetentionPeriod",Globals.GetInstance().Culture);
			txtArchiveVUFile.Text  =  ResourceHandler.GetValue("CompanyUtilities.ArchiveRetentionPeriod",Globals.GetInstance().Culture);
			txtArchiveDCFile.Text  =  ResourceHandler.GetValue("CompanyUtilities.ArchiveRetentionPeriod",Globals.GetInstance().Culture);
		}
		#endregion

		#region cboTimeZone_SelectedIndexChanged
		private void cboTimeZone_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The tip follows the shown time-zone text and is left unchanged when the text is
			// empty.
			if (cboTimeZone.Text != "")
			{
				tpTimeZone.SetToolTip(this.cboTimeZone,cboTimeZone.Text);
			}
		}
		#endregion

		#region GetTimeZonesData
		/// <summary>
		/// Loads the time zones, fills their localized names, binds a sorted view and finds the
		/// "GMTStandardTime" row used as the default.
		/// </summary>
		private void GetTimeZonesData()
		{

			try
			{
				// A new data set replaces the one created with the field.
				m_dsTimeZone = new DataSet();
				int iRetVal = m_bOUtilities.GetTimeZone(ref m_dsTimeZone);
				if(iRetVal==0)
				{
					int cntRecord;
					// The rows are read from the table named KT_TIMEZONES, while the binding below
					// uses Tables[0], so that table must be the first one returned.
					cntRecord = m_dsTimeZone.Tables["KT_TIMEZONES"].Rows.Count;
					for (int i=0;i<cntRecord;i++)
					{
						// DBNull.ToString() is empty, so a DBNull key fails both sides of the
						// condition. Every row with a non-null key gets its localized name from
						// "TimeZone." + key.
						if(m_dsTimeZone.Tables["KT_TIMEZONES"].Rows[i]["KF_TIMEZONE"]!= System.DBNull.Value ||
							m_dsTimeZone.Tables["KT_TIMEZONES"].Rows[i]["KF_TIMEZONE"].ToString().Trim() != "")
						{
							m_dsTimeZone.Tables["KT_TIMEZONES"].Rows[i]["TimeZone_Name"]=ResourceHandler.GetValue("TimeZone." + m_dsTimeZone.Tables["KT_TIMEZONES"].Rows[i]["KF_TIMEZONE"] + "",Globals.GetInstance().Culture).Trim();
						}
					}
				}
				else
				{
					Logger.GetInstance().Log(ResourceHandler.GetValue("CompanyUtilties.TimeZoneError",Globals.GetInstance().Culture),
						"GetTimeZonesData", "UICompanyUtilities.cs");
					MessageBox.Show(ResourceHandler.GetValue("CompanyUtilties.TimeZoneError",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				}

				// The default view is sorted by localized name, so the list is alphabetical in the
				// user's language. The key stays the selected value.
				DataView dvTimezone = m_dsTimeZone.Tables[0].DefaultView ; 
				dvTimezone.Sort = "TimeZone_Name" ; 
				cboTimeZone.DataSource = dvTimezone;
				cboTimeZone.DisplayMember = "TimeZone_Name" ;
				cboTimeZone.ValueMember="KF_TIMEZONE" ;

				//Code added for GMT Standard Time Zone
				string strtemp = "GMTStandardTime";
				// Finds the row keyed "GMTStandardTime". If it is missing, tempView[0] throws,
				// m_strCurrentTimeZone stays null, and a later fallback in
				// InitializeCompanyDetails filters on an empty key and fails.
				DataView tempView = new DataView(m_dsTimeZone.Tables[0]);
				tempView.RowFilter="KF_TIMEZONE = '" + strtemp + "'";
				m_strCurrentTimeZone = tempView[0]["KF_TIMEZONE"].ToString();

			}
			catch(Exception e)
			{
				// Failures here are only logged, with no message box, unlike the other list
				// loaders.
				Logger.GetInstance().Log("Error: " + e.Message , "GetTimeZonesData", "UICompanyUtilities.cs");
			}

		}
		#endregion

		#region GetSiteList
		/// <summary>
		/// Binds the default-site combo from GetSiteListComp, called with an empty first argument.
		/// </summary>
		private void GetSiteList()
		{
			try
			{
				// Another new business-layer instance replaces the previous one, and this becomes
				// the instance used for loading and saving.
				m_bOUtilities = new Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer.BOUtilities();
				m_dsSiteList = new DataSet();
				int iRetVal = m_bOUtilities.GetSiteListComp("",ref m_dsSiteList);
				if(iRetVal == 0)
				{
					// Bound with name as display and code as value. InitializeCompanyDetails and
					// AttachToContentPanel then select by code.
					cboDefaultSite.DataSource = m_dsSiteList.Tables[0] ;
					cboDefaultSite.DisplayMember = "KF_SITE_NAME" ;
					cboDefaultSite.ValueMember="KF_SITE_CODE" ;
				}
				else
				{
					// On failure the combo stays empty, so load and save treat the company as
					// having no default site.
					Logger.GetInstance().Log("Error in getting site list from database", "GetSiteList", "UICompanyUtilities");
					MessageBox.Show(ResourceHandler.GetValue("SiteList.SiteError",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log("Error: " + e.Message, "GetSiteList", "UICompanyUtilities");
				MessageBox.Show(ResourceHandler.GetValue("SiteList.SiteError",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region FillUpTimeExpiredDate Method
		/// <summary>
		/// this method fills the control with every time of day from 23:59 down to 00:00
		/// </summary>
		/// <param name="dudExpiredDate"></param>
		private void FillTime(DomainUpDown dudExpiredDate)
		{
			// Adds every minute of the day as a zero-padded "HH:mm" item, 24 × 60 = 1440 items in
			// descending order from "23:59" to "00:00". For example, hour 5 and minute 0 give
			// "05:00", the designer's preselected item. DomainUpDown's up button moves to the
			// previous item, so with this order it moves to a later time.
			string s1="";
			string s2="";
			string sVal="";
			for(int i = 23 ; i >= 0 ; i--)
			{
				for (int  j = 59; j>= 0; j--)
				{
					// Values below 10 get a leading zero, so 5 becomes "05" and every item keeps
					// the fixed five-character format.
					if(i<10) s1 = "0"+i.ToString(); else s1=i.ToString();
					if(j<10) s2 = "0"+j.ToString(); else s2=j.ToString();
					sVal = s1+":"+s2;
					dudExpiredDate.Items.Add(sVal);
				}
			}
		}
		#endregion


	}
}
