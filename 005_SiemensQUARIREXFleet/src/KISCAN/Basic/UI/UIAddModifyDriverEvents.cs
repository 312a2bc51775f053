/*
 * Shows a fixed-size dialog for adding or modifying one driver planner event. The constructor
 * builds every control by hand, binds the event combo to the list from
 * BODriverPlanner.GetEventList and, in "Modify" mode, loads the stored event through
 * PopulateDetails. Dates are chosen with DateDialog into read-only boxes, and time boxes are
 * normalised by validTimeVal when they lose focus. OK validates the fields, turns both times into
 * minutes since midnight, runs the hours-law and existing-event checks, then calls AddEvent or
 * ModifyEvent according to Globals.CurrentOperation. The event code and the update stamp read by
 * PopulateDetails are kept in fields and sent back with ModifyEvent so the business layer can
 * detect concurrent changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIAddModifyDriverEvents.
	/// </summary>
	public class UIAddModifyDriverEvents : System.Windows.Forms.Form
	{
        /// <summary>
        /// The controls are declared here but created, positioned and styled in the constructor,
        /// because InitializeComponent only sets form-level properties such as size and start
        /// position.
        /// </summary>
        private System.Windows.Forms.Label m_lblEvent;
        private System.Windows.Forms.Label m_lblStartDate;
        private System.Windows.Forms.Label m_lblStartTime;
        private System.Windows.Forms.Label m_lblEndDate;
        private System.Windows.Forms.Label m_lblEndTime;
        private System.Windows.Forms.Label m_lblComment;
        private System.Windows.Forms.ComboBox m_cboEvent;
        private System.Windows.Forms.TextBox m_txtStartDate;
        private System.Windows.Forms.TextBox m_txtStartTime;
        private System.Windows.Forms.TextBox m_txtEndDate;
        private System.Windows.Forms.TextBox m_txtEndTime;
        private System.Windows.Forms.TextBox m_txtComment;
        private System.Windows.Forms.Button m_cmdOk;
        private System.Windows.Forms.Button m_cmdCancel;
        private System.Windows.Forms.Button m_cmdStartDate;
        private System.Windows.Forms.Button m_cmdEndDate;

        //Code for Concurency Handling
        private string m_strEventCode;
        /// <summary>
        /// Holds the KF_UPDATE_DATE value of the loaded event and is passed to ModifyEvent. It is
        /// set only by PopulateDetails, so it is refreshed after each reload (including the reload
        /// after a -3 result) and keeps its default DateTime value in "Add" mode.
        /// </summary>
        private DateTime m_dtUpdateDate;

		/// <summary>
		/// Dispose disposes this container only when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// strEventCode is stored only when Globals.CurrentOperation is "Modify". The start and end
		/// date boxes are prefilled only when both date strings are identical. Otherwise both boxes
		/// stay empty and must be picked before OK will accept the form.
		/// </summary>
		public UIAddModifyDriverEvents(string strEventCode, string strStartDate, string strEndDate)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Each control is created after InitializeComponent has run. The property blocks below
            // and the AddRange call further down all depend on these instances, so this group has
            // to come first.
            m_lblEvent = new Label();
            m_lblStartDate = new Label();
            m_lblStartTime = new Label();
            m_lblEndDate = new Label();
            m_lblEndTime = new Label();
            m_lblComment = new Label();
            m_cboEvent = new ComboBox();
            m_txtStartDate = new TextBox();
            m_txtStartTime = new TextBox();
            m_txtEndDate = new TextBox();
            m_txtEndTime = new TextBox();
            m_txtComment = new TextBox();
            m_cmdOk = new Button();
            m_cmdCancel = new Button();
            m_cmdStartDate = new Button();
            m_cmdEndDate = new Button();
            
            //
            // m_lblEvent
            //
            m_lblEvent.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]), 
                                        (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                        FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            // Every label takes its font name, size and colour from the "Content" entries of the
            // Globals dictionaries. The size is converted through double to float, and the colour
            // entry is cast straight to Color, so the stored value must be a Color or the cast
            // throws during construction.
            m_lblEvent.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            m_lblEvent.Location = new System.Drawing.Point(10, 21);
            m_lblEvent.Name = "m_lblEvent";
            m_lblEvent.Size = new Size(100, 20);
            // Captions come from ResourceHandler using the current Globals culture, so the dialog
            // text follows the user's language setting.
            m_lblEvent.Text = ResourceHandler.GetValue("DriverPlannerAdd.Event", Globals.GetInstance().Culture);
            //
            // m_lblStartDate
            //
            m_lblStartDate.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                            (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                            FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_lblStartDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            m_lblStartDate.Location = new Point(10, 53);
            m_lblStartDate.Name = "m_lblStartDate";
            m_lblStartDate.Size = new Size(100, 20);
            m_lblStartDate.Text = ResourceHandler.GetValue("DriverPlannerAdd.StartDate", Globals.GetInstance().Culture);
            //
            // m_lblStartTime
            //
            m_lblStartTime.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                            (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                            FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_lblStartTime.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            m_lblStartTime.Location = new Point(250, 53);
            m_lblStartTime.Name = "m_lblStartTime";
            m_lblStartTime.Size = new Size(100, 20);
            m_lblStartTime.Text = ResourceHandler.GetValue("DriverPlannerAdd.StartTime", Globals.GetInstance().Culture);
            //
            // m_lblEndDate
            //
            m_lblEndDate.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                          (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                          FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_lblEndDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            m_lblEndDate.Location = new Point(10, 85);
            m_lblEndDate.Name = "m_lblEndDate";
            m_lblEndDate.Size = new Size(100, 20);
            m_lblEndDate.Text = ResourceHandler.GetValue("DriverPlannerAdd.EndDate", Globals.GetInstance().Culture);
            //
            // m_lblEndTime
            //
            m_lblEndTime.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                          (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                          FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_lblEndTime.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            m_lblEndTime.Location = new Point(250, 85);
            m_lblEndTime.Name = "m_lblEndTime";
            m_lblEndTime.Size = new Size(100, 20);
            m_lblEndTime.Text = ResourceHandler.GetValue("DriverPlannerAdd.EndTime", Globals.GetInstance().Culture);
            //
            // m_lblComment
            //
            m_lblComment.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                          (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                          FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_lblComment.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            m_lblComment.Location = new Point(10, 117);
            m_lblComment.Name = "m_lblComment";
            m_lblComment.Size = new Size(100, 20);
            m_lblComment.Text = ResourceHandler.GetValue("DriverPlanner.Comment", Globals.GetInstance().Culture);
            //
            // m_cboEvent
            //
            m_cboEvent.Location = new Point(110, 20);
            m_cboEvent.Name = "m_cboEvent";
            m_cboEvent.Size = new Size(310, 20);
            m_cboEvent.TabIndex = 1;
            m_cboEvent.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                        (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                        FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            // DropDownList stops free typing, so a selected item always has a KF_EVENT_ID value
            // once the combo is bound. OK converts that value with Convert.ToInt32.
            m_cboEvent.DropDownStyle = ComboBoxStyle.DropDownList;
            //
            // m_txtStartDate
            //
			m_txtStartDate.Location = new System.Drawing.Point(110, 52);
            m_txtStartDate.Name = "m_txtStartDate";
            m_txtStartDate.Size = new Size(100, 22);
            m_txtStartDate.TabIndex = 2;
            // The start date box is read-only and skipped by Tab. Its text is set only by the
            // constructor, by the start date picker button or by PopulateDetails.
            m_txtStartDate.TabStop = false;
            m_txtStartDate.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                            (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                            FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			m_txtStartDate.ReadOnly = true;
            //
            // m_txtStartTime
            //
            m_txtStartTime.Location = new Point(350, 52);
            m_txtStartTime.Name = "m_txtStartTime";
            m_txtStartTime.Size = new Size(70, 22);
            m_txtStartTime.TabIndex = 3;
            m_txtStartTime.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                            (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                            FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            // When the start time box loses focus, its text is rewritten into a normalised HH:MM
            // form by m_txtStartTime_LostFocus.
            m_txtStartTime.LostFocus += new EventHandler(m_txtStartTime_LostFocus);
            // Five characters fit "HH:MM". MaxLength limits typing only, not text assigned in
            // code, such as the stored time written by PopulateDetails.
            m_txtStartTime.MaxLength = 5;
            m_txtStartTime.Text = "00:00";
            //
            // m_txtEndDate
            //
			m_txtEndDate.Location = new System.Drawing.Point(110, 84);
            m_txtEndDate.Name = "m_txtEndDate";
            m_txtEndDate.Size = new Size(100, 22);
            m_txtEndDate.TabIndex = 4;
            m_txtEndDate.TabStop = false;
			m_txtEndDate.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                            (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                            FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
			// Like the start date, the end date can be set only through its picker, the
			// constructor or PopulateDetails.
			m_txtEndDate.ReadOnly = true;
            //
            // m_txtEndTime
            //
            m_txtEndTime.Location = new Point(350, 84);
            m_txtEndTime.Name = "m_txtEndTime";
            m_txtEndTime.Size = new Size(70, 22);
            m_txtEndTime.TabIndex = 5;
            m_txtEndTime.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                            (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                            FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_txtEndTime.LostFocus += new EventHandler(m_txtEndTime_LostFocus);
            m_txtEndTime.MaxLength = 5;
            // With "00:00" as the start default and "23:59" as the end default, a new event covers
            // a whole day. In minutes that is 0 to 23*60+59 = 1439.
            m_txtEndTime.Text = "23:59";
            //
            // m_txtComment
            //
            m_txtComment.Location = new Point(110, 116);
            m_txtComment.Name = "m_txtComment";
            m_txtComment.Size = new Size(310, 60);
            m_txtComment.TabIndex = 6;
            m_txtComment.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                            (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                            FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_txtComment.Multiline = true;
			// Comments are capped at 50 characters while typing.
			m_txtComment.MaxLength = 50; 
            //
            // m_cmdStartDate
            //
            m_cmdStartDate.Image = new Bitmap(Globals.GetInstance().IconLocation + "ChangeMonth.JPG");
            m_cmdStartDate.Location = new Point(220, 52);
            m_cmdStartDate.Name = "m_cmdStartDate";
            m_cmdStartDate.Size = new Size(24, 24);
            // This button shares TabIndex 2 with the start date box. Because that box has TabStop
            // false, Tab reaches the button instead.
            m_cmdStartDate.TabIndex = 2;
            m_cmdStartDate.Click += new EventHandler(m_cmdStartDate_Click);
            m_cmdStartDate.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                            (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                            FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_cmdStartDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            //
            // m_cmdEndDate
            //
            m_cmdEndDate.Image = new Bitmap(Globals.GetInstance().IconLocation + "ChangeMonth.JPG");
            m_cmdEndDate.Location = new Point(220, 84);
            m_cmdEndDate.Name = "m_cmdEndDate";
            m_cmdEndDate.Size = new Size(24, 24);
            m_cmdEndDate.TabIndex = 4;
            m_cmdEndDate.Click += new EventHandler(m_cmdEndDate_Click);
            m_cmdEndDate.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                            (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                            FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_cmdEndDate.ForeColor = (Color)Globals.GetInstance().FontColour["Content"];
            //
            // m_cmdOk
            //
            m_cmdOk.Location = new Point(130, 200);
            m_cmdOk.Name = "m_cmdOk";
            m_cmdOk.Size = new Size(70, 40);
            m_cmdOk.TabIndex = 7;
            m_cmdOk.Text = ResourceHandler.GetValue("SwKey.OK", Globals.GetInstance().Culture);
            m_cmdOk.TextAlign = ContentAlignment.BottomCenter;
            // All validation and saving happens in m_cmdOk_Click. The form closes only on a saved
            // or deleted-event result.
            m_cmdOk.Click += new EventHandler(m_cmdOk_Click);
            m_cmdOk.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                            (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                            FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_cmdOk.Image = new Bitmap(Globals.GetInstance().IconLocation + "OK.ICO");
            m_cmdOk.ImageAlign = ContentAlignment.TopCenter;
            //
            // m_cmdCancel
            //
            m_cmdCancel.Location = new Point(260, 200);
            m_cmdCancel.Name = "m_cmdCancel";
            m_cmdCancel.Size = new Size(70, 40);
            m_cmdCancel.TabIndex = 8;
            m_cmdCancel.Text = ResourceHandler.GetValue("SwKey.Cancel", Globals.GetInstance().Culture);
            m_cmdCancel.TextAlign = ContentAlignment.BottomCenter;
            m_cmdCancel.Click += new EventHandler(m_cmdCancel_Click);
            m_cmdCancel.Font = new Font( Convert.ToString(Globals.GetInstance().FontName["Content"]),
                                            (float) Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),
                                            FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
            m_cmdCancel.Image = new Bitmap(Globals.GetInstance().IconLocation + "CANCEL.ICO");
            m_cmdCancel.ImageAlign = ContentAlignment.TopCenter;

            // This replaces the placeholder caption set in InitializeComponent with the localised
            // application name.
            Text = ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture);
			Icon = new System.Drawing.Icon(Globals.GetInstance().IconLocation+"TISOffice.ico");
            // None of the controls created above appear until they are added to the form's
            // Controls collection here.
            this.Controls.AddRange(new Control[] { m_lblEvent,
                                                   m_lblStartDate,
                                                   m_lblStartTime,
                                                   m_lblEndDate,
                                                   m_lblEndTime,
                                                   m_lblComment,
                                                   m_cboEvent,
                                                   m_txtStartDate,
                                                   m_txtStartTime,
                                                   m_txtEndDate,
                                                   m_txtEndTime,
                                                   m_txtComment,
                                                   m_cmdStartDate,
                                                   m_cmdEndDate,
                                                   m_cmdOk,
                                                   m_cmdCancel });
            // FixedDialog stops resizing. Together with the disabled minimise and maximise boxes
            // from InitializeComponent, the hand-set layout stays as placed.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;

            DataSet dsEvents = new DataSet();
            BODriverPlanner objEvents = new BODriverPlanner();

            // GetEventList fills dsEvents by reference and returns 0 on success. On any other
            // value the combo stays unbound and the form still opens after the error message.
            int intRetVal = objEvents.GetEventList(ref dsEvents);

            if(intRetVal == 0)
            {
                // The display and value members name columns of KT_DP_DEFEVENTS. PopulateDetails
                // later selects by KF_EVENT_ID, so this binding must exist before that call.
                m_cboEvent.DataSource = dsEvents.Tables["KT_DP_DEFEVENTS"];
                m_cboEvent.DisplayMember = "KF_EVENT_NAME";
                m_cboEvent.ValueMember = "KF_EVENT_ID";
            }
            else
                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                                 ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                 MessageBoxButtons.OK,MessageBoxIcon.Error);

            // Callers can pass two different dates, for example when opening from a range. In that
            // case both date boxes are left empty on purpose.
            if (strStartDate == strEndDate)
            {
                m_txtStartDate.Text = strStartDate;
                m_txtEndDate.Text = strEndDate;
            }

            // CurrentOperation is global state read again in m_cmdOk_Click. Any value other than
            // "Modify" leaves m_strEventCode null and skips loading.
            if (Globals.GetInstance().CurrentOperation == "Modify")
            {
                m_strEventCode = strEventCode;

                // This runs before the window handle exists. That is why PopulateDetails defers
                // closing to the Load event when the event row is gone.
                PopulateDetails();
            }
		}

        /// <summary>
        /// Closes without saving anything and without setting a DialogResult.
        /// </summary>
        private void m_cmdCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// date Picker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>	
        private void m_cmdStartDate_Click(object sender, System.EventArgs e)
        {
            // Any exception from parsing the current box text or from the dialog is caught, logged
            // and shown as a general error. The box keeps whatever text it had when the exception
            // occurred.
            try
            {
                DateDialog objDate = new DateDialog();

                string strDate = null;
                int intday=0;
                // An empty box seeds the picker with the session's EvaluationMonth and day 1.
                // Otherwise the shown date is parsed and passed as "MonthName,Year" plus its day,
                // so a date on the 15th opens the picker at that month with day 15.
                if (m_txtStartDate.Text == "")
                {
                    strDate = Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString();
                    intday=1;
                }
                else
                {
                    strDate = m_txtStartDate.Text;	
                    DateTime tempDate = CommonFunctions.StringToDate(strDate);
                    strDate = CommonFunctions.GetMonthName(tempDate.Month) + "," + tempDate.Year;
                    intday = tempDate.Day;
                }
                objDate.SetMonth(strDate,intday);
                objDate.ShowDialog();
                // The box is overwritten with whatever GetDate returns, formatted with the current
                // date format, so both date boxes share one text format. The text comparisons in
                // m_cmdOk_Click rely on that.
                m_txtStartDate.Text = objDate.GetDate(CommonFunctions.GetCurrentDateFormat());

                // Only the calendar dates are compared here, and the times are checked later in
                // OK. If the new start falls after the end, it is the end date that gets cleared
                // and focused, so the user must pick the end again.
                if(m_txtStartDate.Text != "" && m_txtEndDate.Text != "")
                {
                    DateTime dtStartDate = CommonFunctions.StringToDate(m_txtStartDate.Text);
                    DateTime dtEndDate = CommonFunctions.StringToDate(m_txtEndDate.Text);
                    if(dtStartDate > dtEndDate)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("DriverReport.validateDate", Globals.GetInstance().Culture),
                                         ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                         MessageBoxButtons.OK,MessageBoxIcon.Error);
                        m_txtEndDate.Text = "";
                        m_txtEndDate.Focus();
                    }
                }
            }
            catch(Exception objException)
            {
                Logger.GetInstance().Log("Error: " + objException.Message, "m_cmdStartDate_Click", "UIAddModifyDriverEvents");
                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                                 ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                 MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        
        /// <summary>
        /// date Picker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>	
        private void m_cmdEndDate_Click(object sender, System.EventArgs e)
        {
            try
            {
                // This mirrors the start date picker but seeds from and writes to the end date
                // box.
                DateDialog objDate = new DateDialog();

                string strDate = null;
                int intday =0;
                if (m_txtEndDate.Text == "")
                {
                    strDate = Globals.GetInstance().SessionInfo["EvaluationMonth"].ToString();
                    intday=1;
                }
                else
                {
                    strDate = m_txtEndDate.Text;	
                    DateTime tempDate = CommonFunctions.StringToDate(strDate);
                    strDate = CommonFunctions.GetMonthName(tempDate.Month) + "," + tempDate.Year;
                    intday = tempDate.Day;
                }
                objDate.SetMonth(strDate,intday);
                objDate.ShowDialog();
                m_txtEndDate.Text = objDate.GetDate(CommonFunctions.GetCurrentDateFormat());

                // Picking an end date earlier than the start clears the end date again, so the end
                // can never stay before the start in the boxes.
                if(m_txtStartDate.Text != "" && m_txtEndDate.Text != "")
                {
                    DateTime dtStartDate = CommonFunctions.StringToDate(m_txtStartDate.Text);
                    DateTime dtEndDate = CommonFunctions.StringToDate(m_txtEndDate.Text);
                    if(dtStartDate > dtEndDate)
                    {
                        MessageBox.Show(ResourceHandler.GetValue("DriverReport.validateDate", Globals.GetInstance().Culture),
                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK,MessageBoxIcon.Error);
                        m_txtEndDate.Text = "";
                        m_txtEndDate.Focus();
                    }
                }
            }
            catch(Exception objException)
            {
                Logger.GetInstance().Log("Error: " + objException.Message, "m_cmdEndDate_Click", "UIAddModifyDriverEvents");
                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// An empty box falls back to "00:00". Other text is trimmed and normalised by
        /// validTimeVal. Range checking is left to Validator.CheckTime when OK is pressed.
        /// </summary>
        private void m_txtStartTime_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (m_txtStartTime.Text.Trim() == "")
                    m_txtStartTime.Text = "00:00";
                else
                {
                    string strTime = m_txtStartTime.Text.Trim();
                    validTimeVal(ref strTime); 
                    m_txtStartTime.Text = strTime;
                }
            }
            catch(Exception objException)
            {
                Logger.GetInstance().Log("Error: " + objException.Message, "m_txtStartTime_LostFocus", "UIAddModifyDriverEvents");
                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same handling as the start time, except that an empty box falls back to "23:59".
        /// </summary>
        private void m_txtEndTime_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (m_txtEndTime.Text.Trim() == "")
                    m_txtEndTime.Text = "23:59";
                else
                {
                    string strTime = m_txtEndTime.Text.Trim();
                    validTimeVal(ref strTime);                     
                    m_txtEndTime.Text = strTime;
                }
            }
            catch(Exception objException)
            {
                Logger.GetInstance().Log("Error: " + objException.Message, "m_txtEndTime_LostFocus", "UIAddModifyDriverEvents");
                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                    MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The checks run in a fixed order. The first one that fails shows its message, focuses the
        /// offending control and returns, so the user sees one problem at a time and nothing is
        /// sent to the business layer until every check passes.
        /// </summary>
        private void m_cmdOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_txtStartDate.Text == "")
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.StartDateBlank", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_txtStartDate.Focus();
                    return;
                }

                if (m_txtStartTime.Text.Trim() == "")
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.StartTimeBlank", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_txtStartTime.Focus();
                    return;
                }

                // The time must pass Validator.CheckTime here, because the Split(':') conversion
                // further down indexes both parts of the text without further checks.
                if (!Validator.CheckTime(m_txtStartTime.Text.Trim()))
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.StartTimeVal", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_txtStartTime.Focus();
                    return;
                }

                if (m_txtEndDate.Text == "")
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverActivitySetup.EndDateBlank", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_txtEndDate.Focus();
                    return;
                }

                if (m_txtEndTime.Text.Trim() == "")
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.EndTimeBlank", Globals.GetInstance().Culture),	
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_txtEndTime.Focus();
                    return;
                }

                if (!Validator.CheckTime(m_txtEndTime.Text.Trim()))
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.EndTimeVal", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_txtEndTime.Focus();
                    return;
                }

                // This compares the raw texts. After LostFocus normalisation, the same date with
                // identical times (for example "08:00" and "08:00") is rejected as an event of
                // zero length.
                if (m_txtEndDate.Text == m_txtStartDate.Text && m_txtEndTime.Text == m_txtStartTime.Text)
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.ZeroDurationEvent", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_txtEndTime.Focus();
                    return;
                }

                string strDriverFirstName = null;
                string strDriverLastName = null;
                // The driver id comes from the session. A missing or non-numeric value throws, and
                // the outer catch reports it as a general error.
                int intDriver = Convert.ToInt32(Globals.GetInstance().SessionInfo["Driver"]);

                int intStartTime;
                string strStartTime = m_txtStartTime.Text;
                string[] strTime1 = strStartTime.Split(':');
                // Times become minutes since midnight: "07:30" gives 7*60+30 = 450 and "23:59"
                // gives 1439. All business-layer calls below take these integers rather than the
                // text.
                intStartTime = (Convert.ToInt32(strTime1[0]) * 60) + Convert.ToInt32(strTime1[1]);

                int intEndTime;
                string strEndTime = m_txtEndTime.Text;
                string[] strTime2 = strEndTime.Split(':');
                intEndTime = (Convert.ToInt32(strTime2[0]) * 60) + Convert.ToInt32(strTime2[1]);

                // Equal times on the same date were already rejected above, so this catches only
                // an end strictly before the start on the same day. Events spanning several days
                // may have any times.
                if (m_txtStartDate.Text == m_txtEndDate.Text && intStartTime > intEndTime)
                {
                    MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.EndTimeLessThanStart", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_txtEndTime.Focus();
                    return;
                }
                
                string strHrLawOrigin = "";
                string strHrLawDate = "";
                // The hours-law check runs before anything else is saved. A non-zero result blocks
                // the save and fills the origin and date used for the %1 and %2 placeholders of
                // the message. The form stays open.
                int intHrLawRetVal = new BODriverPlanner().CheckHoursLawRunDriverPlanner(intDriver, ref strHrLawOrigin, ref strHrLawDate);

                if (intHrLawRetVal != 0)
                {
                    string strMessage = ResourceHandler.GetValue("DriverDetails.HourLawEngineEventAdd", Globals.GetInstance().Culture);
                    strMessage = strMessage.Replace("%1", strHrLawOrigin);
                    strMessage = strMessage.Replace("%2", strHrLawDate);
                    MessageBox.Show(strMessage, ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {

                    // m_strEventCode is null in "Add" mode. Return codes handled below are: 0
                    // saves at once, 2 asks about a statutory holiday, 1 reports an overlap, and
                    // anything else is a general error.
                    int intRetVal = new BODriverPlanner().CheckExistingEvents(m_txtStartDate.Text, intStartTime,
                                                                                m_txtEndDate.Text, intEndTime,
                                                                                intDriver, m_strEventCode);

                    if (intRetVal == 0)
                    {
                        // AddEvent needs the driver id, while ModifyEvent instead takes the event
                        // code and the stored update stamp for its concurrency check. Both fill
                        // the driver's first and last name by reference for the -4 message.
                        if (Globals.GetInstance().CurrentOperation == "Add")
                            intRetVal = new BODriverPlanner().AddEvent(Convert.ToInt32(m_cboEvent.SelectedValue),
                                                                        m_txtStartDate.Text, intStartTime,
                                                                        m_txtEndDate.Text, intEndTime,
                                                                        m_txtComment.Text, intDriver,
                                                                        ref strDriverFirstName, ref strDriverLastName);
                        else if (Globals.GetInstance().CurrentOperation == "Modify")
                            intRetVal = new BODriverPlanner().ModifyEvent(Convert.ToInt32(m_cboEvent.SelectedValue),
                                                                            m_txtStartDate.Text, intStartTime, 
                                                                            m_txtEndDate.Text, intEndTime,
                                                                            m_txtComment.Text, m_strEventCode, m_dtUpdateDate,
                                                                            ref strDriverFirstName, ref strDriverLastName);

                        // Results: 0 means saved and the form closes. -2 means the event no longer
                        // exists and the form closes. -3 means someone else changed it, so the
                        // details and update stamp are reloaded and the form stays open for
                        // another try. -4 means the driver is not hired. Any other value is a
                        // general error.
                        if (intRetVal == 0)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.EventSaved", Globals.GetInstance().Culture),
                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                            Close();
                        }
                        else if (intRetVal == -2)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.EventDelete", Globals.GetInstance().Culture),
                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Close();
                        }
                        else if (intRetVal == -3)
                        {
                            MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.ConcurrencyUpdate", Globals.GetInstance().Culture),
                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            PopulateDetails();
                        }
						else if(intRetVal==-4)
						{
							// This resource text is filled with string.Format, so it must use {0}
							// and {1} for the first and last names, unlike the hours-law text,
							// which uses %1 and %2 replacement.
							string strMessage = string.Format(ResourceHandler.GetValue("DriverPlanner.DriverNotHired", Globals.GetInstance().Culture),strDriverFirstName,strDriverLastName);
                            MessageBox.Show(strMessage,
								ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
								MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
                        else
                            MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                                            ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (intRetVal == 2)
                    {
                        DialogResult drRes;
                        // Only a Yes answer saves. No leaves the form open with nothing stored.
                        // The save and result handling below repeats the branch above, so a change
                        // to either result list has to be made in both places.
                        drRes = MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.StatutoryHoliday", Globals.GetInstance().Culture),
                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Error);

                        if (drRes == DialogResult.Yes)
                        {
                            if (Globals.GetInstance().CurrentOperation == "Add")
                                intRetVal = new BODriverPlanner().AddEvent(Convert.ToInt32(m_cboEvent.SelectedValue),
                                                                            m_txtStartDate.Text, intStartTime,
                                                                            m_txtEndDate.Text, intEndTime,
                                                                            m_txtComment.Text, intDriver,
                                                                            ref strDriverFirstName, ref strDriverLastName);
                            else if (Globals.GetInstance().CurrentOperation == "Modify")
                            {

                                intRetVal = new BODriverPlanner().ModifyEvent(Convert.ToInt32(m_cboEvent.SelectedValue),
                                                                            m_txtStartDate.Text, intStartTime, 
                                                                            m_txtEndDate.Text, intEndTime,
                                                                            m_txtComment.Text, m_strEventCode,m_dtUpdateDate,
                                                                            ref strDriverFirstName, ref strDriverLastName);
                            }
                            if (intRetVal == 0)
                            {
                                MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.EventSaved", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                                Close();
                            }
                            else if (intRetVal == -2)
                            {
                                MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.EventDelete", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                Close();
                            }
                            else if (intRetVal == -3)
                            {
                                MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.ConcurrencyUpdate", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                                PopulateDetails();
                            }
							else if(intRetVal==-4)
							{
                                string strMessage = string.Format(ResourceHandler.GetValue("DriverPlanner.DriverNotHired", Globals.GetInstance().Culture), strDriverFirstName, strDriverLastName);
								MessageBox.Show(strMessage,
									ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
									MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
                            else
                                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (intRetVal == 1)
                    {
                        // Overlapping events are not saved, and the form stays open so times or
                        // dates can be adjusted.
                        MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.OverlapEventChart", Globals.GetInstance().Culture),
                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    
                }
            }
            catch (Exception objException)
            {
                // Exceptions from parsing, conversion or the business layer end here. They are
                // logged with the method and class names and the form stays open.
                Logger.GetInstance().Log("Error: " + objException.Message, "m_cmdOk_Click", "UIAddModifyDriverEvents");
                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads the event named by m_strEventCode and copies only the first row of KT_DP_EVENTS
        /// into the controls. It is called from the constructor in "Modify" mode and again after a
        /// -3 concurrency result, so it also refreshes m_dtUpdateDate for the next ModifyEvent
        /// call.
        /// </summary>
        private void PopulateDetails()
        {
            try
            {
                DataSet dsEvents = new DataSet();
                BODriverPlanner objEvent = new BODriverPlanner();
                int intRetVal = objEvent.GetSelectedEvent(m_strEventCode, ref dsEvents);

                if (intRetVal == 0)
                {
                    if (dsEvents.Tables["KT_DP_EVENTS"].Rows.Count > 0)
                    {
                        // Selecting by value works only because the combo was bound to KF_EVENT_ID
                        // in the constructor. If the id is not in the list, the selection does not
                        // move to it.
                        m_cboEvent.SelectedValue = dsEvents.Tables["KT_DP_EVENTS"].Rows[0]["KF_EVENT_ID"];
                        m_txtStartDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(dsEvents.Tables["KT_DP_EVENTS"].Rows[0]["KF_START_DATE"]));
                        // The stored time text is shown as-is, without validTimeVal. It still has
                        // to pass Validator.CheckTime and split into two parts on ':' when OK is
                        // pressed.
                        m_txtStartTime.Text = dsEvents.Tables["KT_DP_EVENTS"].Rows[0]["KF_START_TIME"].ToString();
                        m_txtEndDate.Text = CommonFunctions.DateToString(Convert.ToDateTime(dsEvents.Tables["KT_DP_EVENTS"].Rows[0]["KF_END_DATE"]));
                        m_txtEndTime.Text = dsEvents.Tables["KT_DP_EVENTS"].Rows[0]["KF_END_TIME"].ToString();
                        m_txtComment.Text = dsEvents.Tables["KT_DP_EVENTS"].Rows[0]["KF_COMMENT"].ToString();
                        // The stamp read here is what ModifyEvent compares against, so it must
                        // come from the same row as the fields shown.
                        m_dtUpdateDate = Convert.ToDateTime(dsEvents.Tables["KT_DP_EVENTS"].Rows[0]["KF_UPDATE_DATE"]);

                    }
                    else
                    {

                        // An empty result means the event was removed since the list was shown, so
                        // the dialog is closed instead of showing blank data.
                        MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.EventDelete", Globals.GetInstance().Culture),
                                        ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // When called from the constructor, no window handle exists yet, so
                        // closing is deferred by hooking Load. After a -3 reload from OK, the
                        // handle exists and the form closes at once.
                        if (IsHandleCreated)
                            Close();
                        else
                            Load += new EventHandler(CloseOnLoad);

                    }
                }
                else
                    MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                                    ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception objException)
            {
                Logger.GetInstance().Log("Error: " + objException.Message, "PopulateDetails", "UIAddModifyDriverEvents");
                MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError", Globals.GetInstance().Culture),
                                ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Attached to Load only by PopulateDetails when the event row is missing, so the form
        /// closes as soon as it is shown.
        /// </summary>
        private void CloseOnLoad(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Rewrites short time entries in place into HH:MM form: "7" gives "07:00", "12" gives
        /// "12:00", "7:3" gives "07:30", "0730" gives "07:30" and "12:" gives "12:00". Other
        /// shapes, such as "730", pass through unchanged for Validator.CheckTime to judge. The
        /// result is assigned only at the end, so an exception leaves the caller's text untouched.
        /// </summary>
        public void validTimeVal(ref string timeVal)
        {
            string retTimeVal = timeVal;

            try
            {
                if (timeVal == "")
                    return;

                // Only the original input is tested for being numeric. One or two digits are
                // treated as whole hours, so "9" becomes "9:00" before the padding step below
                // turns it into "09:00".
                if (Validator.CheckNumeric(timeVal) && timeVal.Length <= 2)
                    retTimeVal = retTimeVal + ":00";

                // If the second character is ":", prepend "0"
                if (retTimeVal.Substring(1, 1) == ":")
                {
                    // A one-digit hour gets a leading zero here. Single-character non-numeric
                    // input makes the Substring call throw, and the catch leaves the value as it
                    // was.
                    retTimeVal = "0" + retTimeVal;
                }


                // After the hour is padded, "07:3" has length 4 with the colon at index 2, so a
                // zero is appended to give "07:30".
                if (retTimeVal.Length == 4 && retTimeVal.Substring(2, 1) == ":")
                {
                    retTimeVal = retTimeVal + "0";
                }

                // Four plain digits are read as HHMM: "0730" skips the steps above and becomes
                // "07:30" here.
                if (Validator.CheckNumeric(timeVal) && timeVal.Length == 4)
                {
                    retTimeVal = retTimeVal.Insert(2, ":");
                }

                // Only a three-character value reaches this block. Its minute part is then empty,
                // so the first branch never applies, and a trailing colon such as "12:" is
                // completed to "12:00".
                int length = retTimeVal.Length;
                // Is it in the format "h:m"?
                if (length >= 3 && length < 4)
                {
                    int len = retTimeVal.Substring(3, length - 3).Length;
                    // Insert a leading "0" if the format is "h:m"
                    if (len < 2 && len > 0)
                        retTimeVal = retTimeVal.Substring(0, 3) + "0" + retTimeVal.Substring(3, length - 3);
                    else if (retTimeVal.Length == 3 && retTimeVal.Substring(2, 1) == ":")
                        retTimeVal = retTimeVal + "00";
                }

                timeVal = retTimeVal;
            }
            catch (Exception objException)
            {
                Logger.GetInstance().Log("Error :" + objException.Message, "validTimeVal", "UIReportSettings.cs");
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose call. The base Form
			// then disposes the controls in its Controls collection.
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(435, 250);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIAddModifyDriverEvents";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UIAddModifyDriverEvents";
		}
		#endregion
	}
}
