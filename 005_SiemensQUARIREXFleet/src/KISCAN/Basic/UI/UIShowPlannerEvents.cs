/*
 * Shows one driver's planner events for a date range in a checkable list, and lets the user add,
 * modify and delete them. The constructor builds every control by hand after InitializeComponent,
 * then loads the rows through FillListView. FillListView asks BODriverPlanner for the events of
 * the driver held in the global session. Add, modify by double-click and a successful delete each
 * finish by reloading the list from the store. Deleting checks each chosen row for a flag and runs
 * an hours-law check for the driver; only if that check passes are the events removed by a
 * comma-separated id list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;


using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN .Basic.BusinessLayer ;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.UI;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public class UIShowPlannerEvents : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_cmdAdd;
		private System.Windows.Forms.Button m_cmdDelete;
		private System.Windows.Forms.RadioButton m_optAll;
		private System.Windows.Forms.RadioButton m_optIndividual;
		private System.Windows.Forms.RadioButton m_optNone;
		private System.Windows.Forms.ListView m_lvwEventsList;
		/// <summary>
		/// Date range passed in by the caller; FillListView sends it to GetDriverEvents, and the
		/// Add button passes it on to the add dialog.
		/// </summary>
		private string m_strStartDate;
		private string m_strEndDate;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Comparer installed as the list's ListViewItemSorter; the column click handler changes
        /// its column and direction before each sort.
        /// </summary>
        private ColumnSorter m_ListColumnSorter = new ColumnSorter();


        

		public UIShowPlannerEvents(string strStartDate,string strEndDate)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The dates are stored before anything else because FillListView, called at the end of
			// the constructor, reads them.
			m_strStartDate = strStartDate;
			m_strEndDate = strEndDate;

			// The controls are created here rather than in InitializeComponent, so every text,
			// font and colour is taken from ResourceHandler and Globals at run time for the
			// current culture.
			m_cmdAdd			= new System.Windows.Forms.Button();
			m_cmdDelete			= new System.Windows.Forms.Button();
			m_optAll			= new System.Windows.Forms.RadioButton();
			m_optIndividual		= new System.Windows.Forms.RadioButton();
			m_optNone			= new System.Windows.Forms.RadioButton();
			m_lvwEventsList		= new System.Windows.Forms.ListView();
			//
			// m_cmdAdd
			//
			m_cmdAdd.Location = new System.Drawing.Point(10,10);
			m_cmdAdd.Name = "m_cmdAdd";
			m_cmdAdd.Size = new System.Drawing.Size(70,40);
			m_cmdAdd.TabIndex = 0;
			m_cmdAdd.Text = ResourceHandler.GetValue("DriverList.Add",Globals.GetInstance().Culture);
			m_cmdAdd.TextAlign= System.Drawing.ContentAlignment.BottomCenter ;
			m_cmdAdd.Click += new System.EventHandler(m_cmdAdd_Click);
			// Every control gets the same font, built from the Content entry of the global font
			// name and font size tables.
			m_cmdAdd.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((Byte)(0)));
			m_cmdAdd.Image = new Bitmap(Globals.GetInstance().IconLocation + "add.ico");
			m_cmdAdd.ImageAlign = System.Drawing.ContentAlignment.TopCenter ;
			//
			// m_cmdDelete
			//
			m_cmdDelete.Location = new System.Drawing.Point(100,10);
			m_cmdDelete.Name = "m_cmdDelete";
			m_cmdDelete.Size = new System.Drawing.Size(70,40);
			m_cmdDelete.TabIndex = 1;
			m_cmdDelete.Text = ResourceHandler.GetValue("DriverList.Delete",Globals.GetInstance().Culture);;
			m_cmdDelete.TextAlign= System.Drawing.ContentAlignment.BottomCenter ;
			m_cmdDelete.Click += new System.EventHandler(m_cmdDelete_Click);
			m_cmdDelete.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((Byte)(0)));
			m_cmdDelete.Image = new Bitmap(Globals.GetInstance().IconLocation + "delete.jpg");
			m_cmdDelete.ImageAlign = System.Drawing.ContentAlignment.TopCenter ;
			//
			// m_optNone
			//
			m_optNone.Location = new System.Drawing.Point(400,24);
			m_optNone.Name = "m_optNone";
			m_optNone.Size = new System.Drawing.Size(100,20);
			m_optNone.TabIndex = 4;
			m_optNone.Text = ResourceHandler.GetValue("DriverReport.None",Globals.GetInstance().Culture);;
			m_optNone.Click +=new EventHandler(m_optNone_Click);
			m_optNone.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((Byte)(0)));
			m_optNone.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			//
			// m_optIndividual
			//
			m_optIndividual.Location = new System.Drawing.Point(300,24);
			m_optIndividual.Name = "m_optIndividual";
			m_optIndividual.Size = new System.Drawing.Size(100,20);
			m_optIndividual.TabIndex = 3;
			m_optIndividual.Text = ResourceHandler.GetValue("DriverReport.Individual",Globals.GetInstance().Culture);;
			m_optIndividual.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((Byte)(0)));
			m_optIndividual.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			// Individual is the starting state; it has no click handler and only marks that rows
			// are checked one by one, a state the ItemCheck handler falls back to.
			m_optIndividual.Checked =true;
			//
			// m_optAll
			//
			m_optAll.Location = new System.Drawing.Point(200,24);
			m_optAll.Name = "m_optAll";
			m_optAll.Size = new System.Drawing.Size(100,20);
			m_optAll.TabIndex = 2;
			m_optAll.Text = ResourceHandler.GetValue("DriverReport.All",Globals.GetInstance().Culture);
			m_optAll.Click +=new EventHandler(m_optAll_Click);
			m_optAll.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((Byte)(0)));
			m_optAll.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			//
			// m_lvwEventsList
			//
			m_lvwEventsList.CheckBoxes = true;
			m_lvwEventsList.Location = new System.Drawing.Point(0,60);
			m_lvwEventsList.Name = "m_lvwEventsList";
			m_lvwEventsList.GridLines = true;
			m_lvwEventsList.Size = new System.Drawing.Size(550,300);
			m_lvwEventsList.TabIndex = 5;
			m_lvwEventsList.View = System.Windows.Forms.View.Details;
			m_lvwEventsList.Font= new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((Byte)(0)));
			m_lvwEventsList.ForeColor=(Color)Globals.GetInstance().FontColour["Content"];
			m_lvwEventsList.FullRowSelect = true;
			m_lvwEventsList.ItemCheck +=new ItemCheckEventHandler(m_lvwEventsList_ItemCheck);
			m_lvwEventsList.DoubleClick +=new EventHandler(m_lvwEventsList_DoubleClick);
			m_lvwEventsList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_lvwEventsList_ColumnClick);
            m_lvwEventsList.ListViewItemSorter = m_ListColumnSorter;
			// Column layout: index 0 is the empty item text beside the checkbox; 1 to 4 are start
			// date, start time, end date and end time; 5 is the event text; 6 is a link-styled
			// Modify label; 7 is the event id, hidden by its zero width. The delete and
			// double-click handlers read sub-items by these indexes, so adding or moving a column
			// means updating them too.
			m_lvwEventsList.Columns.Add("",20,HorizontalAlignment.Left);
			m_lvwEventsList.Columns.Add(ResourceHandler.GetValue("DriverPlanner.StartDate",Globals.GetInstance().Culture),80,HorizontalAlignment.Left);
			m_lvwEventsList.Columns.Add(ResourceHandler.GetValue("DriverPlanner.StartTime",Globals.GetInstance().Culture),50,HorizontalAlignment.Left);
			m_lvwEventsList.Columns.Add(ResourceHandler.GetValue("DriverPlanner.EndDate",Globals.GetInstance().Culture),80,HorizontalAlignment.Left);
			m_lvwEventsList.Columns.Add(ResourceHandler.GetValue("DriverPlanner.EndTime",Globals.GetInstance().Culture),50,HorizontalAlignment.Left);
			m_lvwEventsList.Columns.Add(ResourceHandler.GetValue("DriverPlanner.Event",Globals.GetInstance().Culture),180,HorizontalAlignment.Left);
			m_lvwEventsList.Columns.Add("",85,HorizontalAlignment.Left);
			m_lvwEventsList.Columns.Add("",0,HorizontalAlignment.Left);
		
			// This title replaces the one set in InitializeComponent.
			this.Text = ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture); 	
			Icon = new System.Drawing.Icon(Globals.GetInstance().IconLocation + "TISOffice.ico");
			//
			// Form
			//
			this.Controls.AddRange(new System.Windows.Forms.Control[6]{m_cmdAdd,m_cmdDelete,m_optAll,
						m_optIndividual,m_optNone,m_lvwEventsList
						});
			this.FormBorderStyle =System.Windows.Forms.FormBorderStyle.FixedDialog ;
			
			// Loading comes last, once the list view and its columns exist and are on the form.
			FillListView();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the hand-made controls sit in the
			// form's Controls collection and are disposed with the form by base.Dispose.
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
			// 
			// UIShowPlannerEvents
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(550, 360);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UIShowPlannerEvents";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "UIShowPlannerEvents";

		}
		#endregion

		/// <summary>
		/// Rebuilds the list from scratch. The items are cleared, the events of the session driver
		/// for the stored date range are fetched into a DataSet, and each row of the KT_DP_EVENTS
		/// table becomes one list item. A return code other than 0 shows the generic error. An
		/// exception is logged and shows the same error, and the list keeps whatever was added
		/// before the failure.
		/// </summary>
		private void FillListView()
		{
			ListViewItem l_lsvItems;
			try
			{
				int m_intDrvId;
				BODriverPlanner objDriverPlanner = new BODriverPlanner();
				DataSet dsEvents = new DataSet();
				Int32 intExeCode;
				m_lvwEventsList.Items.Clear();
				// Convert.ToInt32 turns a missing session entry (null) into 0, so the query then
				// runs for driver id 0.
				m_intDrvId= Convert.ToInt32(Globals.GetInstance().SessionInfo["Driver"]);
				intExeCode = objDriverPlanner.GetDriverEvents(m_intDrvId,m_strStartDate,m_strEndDate, ref dsEvents);
				if(intExeCode==0)
				{
					for(int l_intCtr=0;l_intCtr<dsEvents.Tables["KT_DP_EVENTS"].Rows.Count;l_intCtr++)
					{
						l_lsvItems = new ListViewItem();
						// Turning this off lets the Modify sub-item keep its own blue, underlined
						// style instead of taking the item's style.
						l_lsvItems.UseItemStyleForSubItems=false;
						// Table columns 0 to 4 fill sub-items 1 to 5. The dates go through
						// DateTime and CommonFunctions.DateToString, while the times and the event
						// text are shown as stored.
						l_lsvItems.SubItems.Add(CommonFunctions.DateToString(Convert.ToDateTime(dsEvents.Tables["KT_DP_EVENTS"].Rows[l_intCtr][0])));
						l_lsvItems.SubItems.Add(dsEvents.Tables["KT_DP_EVENTS"].Rows[l_intCtr][1].ToString());
						l_lsvItems.SubItems.Add(CommonFunctions.DateToString(Convert.ToDateTime(dsEvents.Tables["KT_DP_EVENTS"].Rows[l_intCtr][2].ToString())));
						l_lsvItems.SubItems.Add(dsEvents.Tables["KT_DP_EVENTS"].Rows[l_intCtr][3].ToString());
						l_lsvItems.SubItems.Add(dsEvents.Tables["KT_DP_EVENTS"].Rows[l_intCtr][4].ToString());
						l_lsvItems.SubItems.Add(ResourceHandler.GetValue("DriverPlanner.Modify",Globals.GetInstance().Culture),Color.Blue,Color.White, new Font(Convert.ToString(Globals.GetInstance().FontName["Content"]),(float)Convert.ToDouble(Globals.GetInstance().FontSize["Content"]),FontStyle.Underline));
						// Table column 7 becomes sub-item 7, the hidden id that delete and modify
						// read; table columns 5 and 6 are not shown.
						l_lsvItems.SubItems.Add(dsEvents.Tables["KT_DP_EVENTS"].Rows[l_intCtr][7].ToString());
						m_lvwEventsList.Items.Add(l_lsvItems);
					}
					
				}
				else
				{
					// A nonzero code leaves the list empty, because it was cleared before the
					// call.
					MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message ,"FillListView","UIShowPlannerEvents");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}

		/// <summary>
		/// Marks the global operation as Add and opens the event dialog modally with no event id
		/// and this form's date range. The list is reloaded once the dialog closes, whether or not
		/// anything was saved.
		/// </summary>
		private void m_cmdAdd_Click(object sender, System.EventArgs e)
		{
			Globals.GetInstance().CurrentOperation = "Add";
			UIAddModifyDriverEvents l_frmForm = new UIAddModifyDriverEvents(String.Empty,m_strStartDate,m_strEndDate);
			l_frmForm.ShowDialog();
			FillListView();
		
		}

		/// <summary>
		/// Deletes all checked events in one call after the user confirms. For each checked row it
		/// turns the start and end times back into minutes, asks UpdateFlagOrNot about the row, and
		/// appends the row's hidden id to a comma list. The hours-law check must then return 0
		/// before DeleteEvents runs.
		/// </summary>
		private void m_cmdDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				string l_strStartDate;
				int l_intStartTime;
				string l_strEndDate;
				int l_intEndTime;
				
				int l_intDrvId = Convert.ToInt32(Globals.GetInstance().SessionInfo["Driver"]);
				int l_intEventFlag=0;
				// With nothing checked, only a prompt to pick an event is shown.
				if(m_lvwEventsList.CheckedIndices.Count > 0)
				{

					// Only a Yes answer goes on; No leaves everything as it is.
					DialogResult confirmResult = MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.DeleteConfirm",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if(confirmResult == DialogResult.Yes)
					{
						IEnumerator myEnumerator = m_lvwEventsList.CheckedIndices.GetEnumerator();
						string strEventid=null;
						int i= 0;
						int intExecuteCode;
						while ( myEnumerator.MoveNext() )
						{
							// CheckedIndices gives positions in the current, possibly sorted, item
							// order, so the row is read from Items by that position.
							int l_intCtr = (int) myEnumerator.Current;
							l_strStartDate = m_lvwEventsList.Items[l_intCtr].SubItems[1].Text;
							string l_strTime = m_lvwEventsList.Items[l_intCtr].SubItems[2].Text;
							// Times are shown as hours and minutes separated by a colon and become
							// minutes since midnight: 08:30 gives 8 * 60 + 30 = 510. A time
							// without a colon makes the index 1 lookup throw, which lands in the
							// catch below.
							string[] l_strSplitTime = l_strTime.Split(':');
							int l_intHours = Convert.ToInt32(l_strSplitTime[0]);
							int l_intMins = Convert.ToInt32(l_strSplitTime[1]);
							l_intStartTime = (l_intHours * 60) + l_intMins;
							l_strEndDate = m_lvwEventsList.Items[l_intCtr].SubItems[3].Text;
							string l_strEndTime = m_lvwEventsList.Items[l_intCtr].SubItems[4].Text;
							string[] l_strEndSplitTime = l_strEndTime.Split(':');
							int l_intEndHours = Convert.ToInt32(l_strEndSplitTime[0]);
							int l_intEndMins = Convert.ToInt32(l_strEndSplitTime[1]);
							l_intEndTime = (l_intEndHours * 60) + l_intEndMins;
							
							// Each checked row is tested separately. Once any checked row needs
							// the flag, it stays set for DeleteEvents.
							intExecuteCode = new BODriverPlanner().UpdateFlagOrNot(l_strStartDate,l_intStartTime,l_strEndDate,l_intEndTime,l_intDrvId);
							if (intExecuteCode == 1)
							{
								l_intEventFlag = 1;
							}
							// Joins the ids with commas, with none after the last. i counts the
							// commas written: for three checked ids 12, 15 and 20 it goes 0, 1, 2,
							// giving 12,15,20. strEventid starts as null, which string
							// concatenation treats as empty.
							strEventid = strEventid + m_lvwEventsList.Items[l_intCtr].SubItems[7].Text;
							if(i != ( m_lvwEventsList.CheckedIndices.Count-1) )
							{
								strEventid = strEventid + ",";
								i++;
							}
						}

						string l_strWeeklyDate = "";
						string l_strMaxMinValue = "";
						// The hours-law check runs once for the driver, after the loop. A nonzero
						// code stops the deletion and shows a message whose %1 and %2 are replaced
						// by the weekly date and the max/min value it returns.
						intExecuteCode =  new BODriverPlanner().CheckHoursLawRunDriverPlanner(l_intDrvId,ref l_strWeeklyDate,ref l_strMaxMinValue);
						if (intExecuteCode != 0)
						{
							string l_strErrorMsg = ResourceHandler.GetValue("DriverDetails.HourLawEngineEventDeletion",Globals.GetInstance().Culture);
							l_strErrorMsg = l_strErrorMsg.Replace("%1",l_strWeeklyDate);
							l_strErrorMsg = l_strErrorMsg.Replace("%2",l_strMaxMinValue);
							MessageBox.Show(l_strErrorMsg,ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
						else	
						{
							// The flag collected over all checked rows is passed with the id list;
							// on success the list is reloaded so the deleted rows disappear.
							int DeleteExecuteCode = new BODriverPlanner().DeleteEvents(strEventid,l_intEventFlag);
							if (DeleteExecuteCode == 0)
							{
								MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.DeleteSuccess",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
								this.FillListView();
							}
							else
							{
								MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
						}

					}
				}
				else
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverPlanner.SelectEvent",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);

				}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message ,"m_cmdDelete_Click","UIShowPlannerEvents");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

		}

		private void m_optAll_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem l_lvwTechList in m_lvwEventsList.Items)
			{
				l_lvwTechList.Checked=true;
			}
			// Setting the items' checks raises ItemCheck, whose handler switches the radio to
			// Individual while All is on, so All is selected again here after the loop.
			m_optAll.Checked=true;
		}

		private void m_optNone_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem l_lvwTechList in m_lvwEventsList.Items)
			{
				l_lvwTechList.Checked=false;
			}
			// Selected again for the same reason as in the All handler: clearing checks raises
			// ItemCheck, which moves the radio to Individual.
			m_optNone.Checked=true;
		}

		/// <summary>
		/// Any check change while All or None is selected, whether by the user or by code, moves
		/// the radio to Individual, since the rows no longer have to match that choice.
		/// </summary>
		private void m_lvwEventsList_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if(m_optAll.Checked||m_optNone.Checked)
			{
				m_optIndividual.Checked=true;
			}
		}

		/// <summary>
		/// Opens the event dialog for the first selected row, with its hidden id and empty dates,
		/// under the global Modify operation, then reloads the list. With no selection, only the
		/// operation mode is changed.
		/// </summary>
		private void m_lvwEventsList_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
			Globals.GetInstance().CurrentOperation = "Modify";
			if(m_lvwEventsList.SelectedIndices.Count>0)
			{
				IEnumerator myEnumerator1 = m_lvwEventsList.SelectedIndices.GetEnumerator( );
				myEnumerator1.MoveNext();
				string l_strEventId = m_lvwEventsList.Items[Convert.ToInt32(myEnumerator1.Current)].SubItems[7].Text;
				UIAddModifyDriverEvents l_frmForm = new UIAddModifyDriverEvents(l_strEventId,"","");
				l_frmForm.ShowDialog();
				FillListView();
			}
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message ,"m_lvwEventsList_DoubleClick","UIShowPlannerEvents");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		private void m_lvwEventsList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			try
			{
				// Reverse the current sort direction.
				if (m_ListColumnSorter.SortingOrder == SortOrder.Ascending)
				{
					m_ListColumnSorter.SortingOrder = SortOrder.Descending;
				}
				else
				{
					m_ListColumnSorter.SortingOrder = SortOrder.Ascending;
				}
				// The direction flips on every click, even on a new column: after sorting column 1
				// ascending, a click on column 3 sorts column 3 descending.
				m_ListColumnSorter.ColumnIndex = e.Column;
				
				// Perform the sort with these new sort options.
				this.m_lvwEventsList.Sort();
			}
			catch(Exception ex)
			{
				Logger.GetInstance().Log("Error: " + ex.Message ,"m_lvwEventsList_ColumnClick","UIShowPlannerEvents");
				MessageBox.Show(ResourceHandler.GetValue("DriverList.CommonError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
	}
}
