/*
 * Exports the driver report chosen in m_cboDriverReportType for the drivers and period picked on
 * the form. It either writes a delimited text file itself, or hands the export to
 * UIDriverReportsModule, or queues an analysis through BOReports and the HL service. The click
 * handler first reads the date-format parameters, the field separator and the export folder, then
 * matches the combo text against localized resource strings so that exactly one report branch
 * runs. Fields such as strName, startDate, endDate, the driver arrays, bRunAgain and iReportClick
 * are set here and keep their values after the click. Failures are logged, shown in a message box,
 * or both, and the finally block re-enables printing and restores the cursor.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using System.Text;
using System.IO;

using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIDriverListReport.
	/// </summary>
	public partial class UIDriverListReport : System.Windows.Forms.Form
	{
		#region function to call all methods to create CSV Files
		/// <summary>
		/// function to call all methods to create CSV Files
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_cmdGenerateCSV_Click(object sender, System.EventArgs e)
		{
			// Everything below runs inside one try block. An exception from a database call, a
			// date parse or a file write is caught at the end, logged, and reported with the
			// generic Reports.Error message, and the form stays open.
			try
			{
				// Stops the timer and hides the progress bar left from any earlier analysis run.
				// The two infringement branches turn them back on only when they queue a new
				// analysis.
				timer1.Enabled = false;
				m_pBar.Visible = false;
				DateTime dateMin;

				// bSelectInd keeps the Individual option state for the whole click. The daily
				// protocol queries and the two infringement exports receive it, and the daily
				// protocol also uses it to decide whether the second, charts-not-missing section
				// goes into the file.
				bSelectInd = m_optIndividual.Checked;

				// HtGlobal is a form-level table emptied at the start of every export.
				HtGlobal.Clear();

				string strDateFormatOne=null;
				string strDateFormatTwo=null;
				string strDateFormatThree=null;
				// m_strDate is a fixed flag, passed unchanged to the event-and-fault,
				// missing-chart and detailed speed exports.
				string m_strDate = "S";

				BOReports objBOReports = new BOReports();

				strDrvRptType=m_cboDriverReportType.Text;
				
				DataSet objDSKT_PARAM_SETTINGS = new DataSet();

				// GetDriverDateFormat fills the KT_PARAM_SETTINGS table of the dataset and returns
				// 0 on success. Any other value is an error code, which ErrorHandler turns into
				// the text shown in the else branch.
				int reDateFormat = objBOReports.GetDriverDateFormat("0",ref objDSKT_PARAM_SETTINGS);
				
					if (reDateFormat == 0)
					{
						// The parameter rows become a name-to-value lookup keyed by KF_PARAM_NAME.
						// Hashtable.Add throws on a repeated name, which would end the click in
						// the outer catch.
						Hashtable htable=new Hashtable();

                        for (int i = 0; i < objDSKT_PARAM_SETTINGS.Tables["KT_PARAM_SETTINGS"].Rows.Count; i++)
						{

							htable.Add(objDSKT_PARAM_SETTINGS.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_NAME"], objDSKT_PARAM_SETTINGS.Tables["KT_PARAM_SETTINGS"].Rows[i]["KF_PARAM_VALUE"]);
						}
						
						// Each stored setting value is appended to its parameter name to form a
						// resource key, and the localized text at that key becomes one of the
						// three date-format captions. A stored ActivityDateDR value V is looked up
						// as "ActivityDateDR.V". The daily protocol later compares
						// m_cboDateFormat.Text with these captions to pick its query.
						string objDateDriver=(string)htable["ActivityDateDR"];

						strDateFormatOne=ResourceHandler.GetValue("ActivityDateDR." + objDateDriver ,Globals.GetInstance().Culture);

						string objDateDefault=(string)htable["DateOfChart"];

						strDateFormatTwo=ResourceHandler.GetValue("DateOfChart." + objDateDefault ,Globals.GetInstance().Culture);

						string objReadingDate=(string)htable["ReadingDate"];

						strDateFormatThree=ResourceHandler.GetValue("ReadingDate." + objReadingDate ,Globals.GetInstance().Culture);						
					}
					else
					{
						// On a failed lookup the error is shown but the click carries on. The
						// three captions stay null, so in the daily protocol none of the
						// date-format branches matches the combo text.
						MessageBox.Show(ErrorHandler.GetErrorMessage(reDateFormat,Globals.GetInstance().Culture), "TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}

				// The separator is the trimmed FieldSeperator setting. The literal word Tab is
				// turned into a tab character, and any other value is used as it stands. The two
				// branches that write files themselves replace it with a comma when the user picks
				// the .csv filter.
				string m_Field_Seperator = System.Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
				m_Field_Seperator=m_Field_Seperator.Trim();
				if(m_Field_Seperator=="Tab")
				{
					m_Field_Seperator="\t";
				}
				DataSet objDataSetKT_PARAM_SETTING = new DataSet();				
				BOReports objBusinessLayerBOReports = new BOReports();
				// GetDirriver returns the configured export folder in the first cell of
				// KT_PARAM_SETTINGS. strName is a form field, so when this call fails it keeps the
				// value from an earlier click. Only a null or empty value is replaced by the
				// Export folder under the install root read from the registry.
				int iReturn=objBusinessLayerBOReports.GetDirriver(ref objDataSetKT_PARAM_SETTING);
				string strDate=null;
				if(iReturn==(int)ErrorCodes.SUCCESSFUL_OPERATION)
				{
					strName=System.Convert.ToString(objDataSetKT_PARAM_SETTING.Tables["KT_PARAM_SETTINGS"].Rows[0][0]);
				}
				if(strName == string.Empty || strName == null)
				{
					strName = RegistryHandler.GetKiscanRoot()+"\\Export";	
				}
				
				#region Driver List Report
				// Each branch compares the combo text with the localized resource string for one
				// report in the current culture, so the match holds as long as the combo items
				// come from the same resources. Only the first matching branch runs. A text that
				// matches none leaves the click with nothing done after the setup above.
				if(strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverListReport" ,Globals.GetInstance().Culture)))
				{
					// Driver List needs both the start and end date boxes filled. If either is
					// empty, only the DatePreview message is shown.
					if (m_txtStartDate.Text == ""||m_txtEndDate.Text=="")
					{
                        MessageBox.Show(ResourceHandler.GetValue("DriverReport.DatePreview", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{

					
						// The first filter (*.txt) keeps the configured separator. Choosing the
						// second filter (*.csv) switches the separator to a comma once the dialog
						// closes. RestoreDirectory makes the dialog put the process's current
						// directory back afterwards.
						SaveFileDialog saveFileDialog = new SaveFileDialog();
						saveFileDialog.InitialDirectory = strName;
						saveFileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
						saveFileDialog.FilterIndex = 1;
						saveFileDialog.RestoreDirectory = true;
						string strPlcListSpace = null;
						string sDate = null;
						string eDate = null;

						//	getting user selected Dates date
						{
							sDate = this.m_txtStartDate.Text;
							eDate = this.m_txtEndDate.Text;

							//getting current user selected site number
						
							strPlcListSpace =DBGlobals.GetSelectedSiteCode(m_cboSite,m_SiteDS);

							// Nothing is queried or written unless the user confirms a file name.
							// Cancelling ends the click with no message.
							if(saveFileDialog.ShowDialog() == DialogResult.OK)
							{
                                // The wait cursor is set only after the dialog closes. Each exit
                                // path below sets it back, and the finally block resets it again.
                                Cursor.Current = Cursors.WaitCursor; 
								// Cheking Weathe the Seperator Type is set as a comma 
								//and changing the seperator value accordingly
								if(saveFileDialog.FilterIndex==2)
								{
									m_Field_Seperator=",";
								}
								StreamWriter sw=null;
								try
								{
									// The file is opened for overwrite with UTF-8 encoding before
									// any data is fetched. If opening fails, for example because
									// another program holds the file open, the exception text is
									// logged, the FileAlreadyOpen message is shown and the click
									// ends.
									sw=new StreamWriter(saveFileDialog.FileName,false,System.Text.Encoding.UTF8);
								}
								catch(Exception exp)
								{
                                    Cursor.Current = Cursors.Default; 
									Logger.GetInstance().Log("Error: "+exp.Message, "m_cmdGenerateCSV_Click","UIDriverListReport.cs");	
						            MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
									return;
								}
								objBusinessLayerBOReports = new BOReports();
								DataSet objDataSetSpeedReport = new DataSet();

								//For Overview (Board of Activity Evaluation)
								DateTime sdate;
								DateTime  edate;
                                // Both date texts must parse with Convert.ToDateTime in the
                                // current culture. Text that does not parse throws and ends in the
                                // outer catch with the generic error. The query below still
                                // receives the original strings, not these parsed values.
                                sdate = Convert.ToDateTime(sDate);
								edate = Convert.ToDateTime(eDate);
								dateMin = CommonFunctions.MonthYearToDate(m_strEvaluationMonthDate);

								// GetDriverListCSV takes the raw date strings and the site code of
								// the selected site, and returns its rows in the KT_DRIVER table
								// of the out dataset. A result other than SUCCESSFUL_OPERATION
								// skips the writing.
								iReturn = objBusinessLayerBOReports.GetDriverListCSV(sDate,eDate,strPlcListSpace,out objDataSetSpeedReport);
								if (iReturn == (int)ErrorCodes.SUCCESSFUL_OPERATION)
								{
									//Pls check this function for the Resource File values
									objBusinessLayerBOReports.WriteCSVHeadersDriver(m_Field_Seperator,m_cboDriverReportType.Text,ref sw);
									// Row and column counts come from the KT_DRIVER table by name,
									// while the values below are read from Tables[0] by index. The
									// two agree only while KT_DRIVER is the first table in the
									// dataset.
									int iRCount = objDataSetSpeedReport.Tables["KT_DRIVER"].Rows.Count;
									int iColCount = objDataSetSpeedReport.Tables["KT_DRIVER"].Columns.Count;
									for(int iRowCount = 0; iRowCount < iRCount; iRowCount++)
									{
										for (int iColCounter = 0; iColCounter < iColCount; iColCounter ++)
										{
											// The first two columns are merged into one name
											// field, and the counter is advanced inside the loop
											// so column 1 is not written again. With a comma
											// separator the parts are joined by a space, so the
											// name stays a single field. With any other separator
											// they are joined by a comma. Values A and B become "A
											// B" in a .csv file and "A,B" in a tab-separated one.
											if (iColCounter==0)
											{
												if (m_Field_Seperator == ",")
												{
													string strSurForName = objDataSetSpeedReport.Tables[0].Rows[iRowCount][iColCounter].ToString();
													iColCounter++;
													strSurForName=strSurForName + ' ' + objDataSetSpeedReport.Tables[0].Rows[iRowCount][iColCounter].ToString();
													strDate=null;
													strDate=strSurForName;
													sw.Write(strDate);
													sw.Write(m_Field_Seperator);
												}
												else
												{
													string strSurForName = objDataSetSpeedReport.Tables[0].Rows[iRowCount][iColCounter].ToString();
													iColCounter++;
													strSurForName = strSurForName + ',' + objDataSetSpeedReport.Tables[0].Rows[iRowCount][iColCounter].ToString();
													strDate=null;
													strDate = strSurForName;
													sw.Write(strDate);
													sw.Write(m_Field_Seperator);
												}
											}
											else
											{
												// Every other column is written as its string form,
												// and DBNull becomes an empty string. Each value,
												// including the last one of a row, is followed by
												// the separator, so every line ends with a trailing
												// separator before the line break.
												strDate=null;
												strDate = objDataSetSpeedReport.Tables[0].Rows[iRowCount][iColCounter].ToString();
												sw.Write(strDate);
												sw.Write(m_Field_Seperator);
											}
										}
										sw.WriteLine();
									}
                                    Cursor.Current = Cursors.Default; 
                                    // The success message appears before the writer is closed, so
                                    // the buffered text is flushed and the file released only
                                    // after the user dismisses the message.
                                    MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful", Globals.GetInstance().Culture), "TIS-Office", MessageBoxButtons.OK, MessageBoxIcon.Information);
									sw.Close();
								}
								else
								{
                                    Cursor.Current = Cursors.Default; 
									// A failed query is logged and reported with the generic
									// report error.
									Logger.GetInstance().Log("Query for Driver List Report Failed", "m_cmdGenerateCSV_click","UIDriverListReport.cs");	
						            MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
								}
							}
						}
					}
				}
				
				#endregion Driver List Report

				#region Activity And Evaluation Protocol(Daily Driver Activity Protocol)
				else if(strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DailyDriverActivityProtocol" ,Globals.GetInstance().Culture)))
				{
					// With Evaluation Month selected, the period is the whole month held in
					// m_strEvaluationMonthDate, from day 1 to the day count that DaysInMonth gives
					// for that year. A leap-year February runs from day 1 to day 29, and a 30-day
					// month from day 1 to day 30. Both ends are formatted with
					// CommonFunctions.DateToString into the startDate and endDate fields.
					if(m_optEvaluationMonth.Checked)
					{
						string evalmonth = m_strEvaluationMonthDate;
						DateTime edate = CommonFunctions.MonthYearToDate(evalmonth);
						int month = edate.Month;
                        int year = edate.Year;
						int days = System.DateTime.DaysInMonth(year,month);

						DateTime sdate = new DateTime(year,month,1);
						DateTime ldate = new DateTime(year,month,days);

						endDate =CommonFunctions.DateToString(ldate);
						startDate =CommonFunctions.DateToString(sdate);
					}
					else if(m_optIndividualDate.Checked)
					{
						// With Individual Date selected, the from and to boxes are taken as plain
						// text without parsing. If neither option is checked, startDate and
						// endDate keep the values left by an earlier click.
						startDate = m_txtFromDate.Text;
						endDate = m_txtToDate.Text;
					}
				
					// Four arrays are sized to the number of checked drivers and filled by the
					// same position. Name, date and ID come from subitems 1, 2 and 3 of each
					// checked item, in CheckedIndices order. strDriverChartCode is sized the same
					// way, but its entries are not set here.
					strDriverName =new string[m_lvwDriverList.CheckedItems.Count];
					strDriverDate =new string[m_lvwDriverList.CheckedItems.Count];
					strDriverChartCode =new string[m_lvwDriverList.CheckedItems.Count];
					strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
					int counter =0;
					foreach(int index in this.m_lvwDriverList.CheckedIndices)
					{
						{
							strDriverName[counter] = this.m_lvwDriverList.Items[index].SubItems[1].Text;
							strDriverDate[counter] = this.m_lvwDriverList.Items[index].SubItems[2].Text;
							strDriverIdNumber[counter]=this.m_lvwDriverList.Items[index].SubItems[3].Text;
							counter++;
						}
					}
					
					// With no driver checked, the branch shows the selection message and returns
					// without asking for a file.
					if(strDriverName.Length>0 )
					{
						SaveFileDialog saveFileDialog = new SaveFileDialog();
						saveFileDialog.InitialDirectory = strName;
						saveFileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
						saveFileDialog.FilterIndex = 1;
						saveFileDialog.RestoreDirectory = true;
						string strPlcListSpace = null;
						string sDate = null;
						string eDate = null;
					
						sDate = this.m_txtStartDate.Text;
						eDate = this.m_txtEndDate.Text;
					
						//getting current user selected site number					
						strPlcListSpace =DBGlobals.GetSelectedSiteCode(m_cboSite,m_SiteDS);
						
						DataSet objDSActEvelDDAP = new DataSet();
						
						// The chosen date format decides which query runs. It is compared with the
						// three captions read at the start, so it must equal one of them exactly.
						string strSelectedDateFormat = m_cboDateFormat.Text;
						iReturn=0;
			
						// driversmissing is a fixed flag passed with every query. lastdriver tells
						// the query whether index i is the final checked driver.
						bool lastdriver=false;
						string driversmissing = "S";
						int iArrUBound = strDriverName.Length;
						// Checked drivers are queried one at a time by index, with all four arrays
						// passed on every call. The out dataset is assigned again on each call, so
						// after the loop it holds what the final call returned. With three drivers
						// the calls use i = 0, 1 and 2, and only i = 2 gets lastdriver true,
						// because iArrUBound is 3.
						for(int i = 0 ; i < strDriverName.Length ; i++)
						{
							if( strSelectedDateFormat.Equals(strDateFormatOne) )
							{
								if(iArrUBound.Equals(i+1))
								{
									lastdriver = true;
									iReturn = objBusinessLayerBOReports.GetDailyDriverActivityProtocol(strPlcListSpace,
										driversmissing,i,startDate,endDate,
										strDriverName, strDriverDate,strDriverChartCode,strDriverIdNumber,strSelectedDateFormat,lastdriver,bSelectInd,out objDSActEvelDDAP);
								
								}
								else
								{
									lastdriver = false;
									iReturn = objBusinessLayerBOReports.GetDailyDriverActivityProtocol(strPlcListSpace,
										driversmissing,i,startDate,endDate,
										strDriverName, strDriverDate,strDriverChartCode,strDriverIdNumber,strSelectedDateFormat,lastdriver,bSelectInd,out objDSActEvelDDAP);
								
								}
							}
							else if( strSelectedDateFormat.Equals(strDateFormatTwo) )
							{
								if(iArrUBound.Equals(i+1))
								{
									lastdriver = true;
									iReturn = objBusinessLayerBOReports.GetDailyDriverDateOfChart(strPlcListSpace,
										driversmissing,i,startDate,endDate,
										strDriverName, strDriverDate,strDriverChartCode,strDriverIdNumber,strSelectedDateFormat,lastdriver,bSelectInd,out objDSActEvelDDAP);
								
								}
								else
								{
									lastdriver = false;
									iReturn = objBusinessLayerBOReports.GetDailyDriverDateOfChart(strPlcListSpace,
										driversmissing,i,startDate,endDate,
										strDriverName, strDriverDate,strDriverChartCode,strDriverIdNumber,strSelectedDateFormat,lastdriver,bSelectInd,out objDSActEvelDDAP);
								
								}
								
							}
							else if( strSelectedDateFormat.Equals(strDateFormatThree) )
							{
								if(iArrUBound.Equals(i+1))
								{
									lastdriver = true;
									iReturn = objBusinessLayerBOReports.GetDailyDriverReadingDate(strPlcListSpace,
										driversmissing,i,startDate,endDate,
										strDriverName, strDriverDate,strDriverChartCode,strDriverIdNumber,strSelectedDateFormat,lastdriver,bSelectInd,out objDSActEvelDDAP);							
								}
								else
								{
									lastdriver = false;
									iReturn = objBusinessLayerBOReports.GetDailyDriverReadingDate(strPlcListSpace,
										driversmissing,i,startDate,endDate,
										strDriverName, strDriverDate,strDriverChartCode,strDriverIdNumber,strSelectedDateFormat,lastdriver,bSelectInd,out objDSActEvelDDAP);							
								}
								
							}

							// The loop stops at the first call that does not return
							// SUCCESSFUL_OPERATION. That code then sends the branch to the error
							// message, and no file is written.
							if(iReturn != (int)ErrorCodes.SUCCESSFUL_OPERATION)
							{
								break;
							}
						}
						
						// Empty results are handled before any file dialog. In Individual mode an
						// empty V_DDAP2 stops the click with the no-data message. Otherwise the
						// click stops only when V_DDAP21 is empty as well, so a file can be
						// written whose first section has no rows.
						if (iReturn == (int)ErrorCodes.SUCCESSFUL_OPERATION)
						{
							if(objDSActEvelDDAP.Tables["V_DDAP2"].Rows.Count==0)
							{
								if(bSelectInd)
								{
									Cursor.Current = Cursors.Default; 
									MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data" ,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
									return; 
								}
								else
									if(objDSActEvelDDAP.Tables["V_DDAP21"].Rows.Count==0)
								{
									Cursor.Current = Cursors.Default; 
									MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data" ,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
									return; 
								}
							}
							
							// File handling matches the Driver List branch. The .csv filter forces
							// a comma separator, and a failure to open the file is logged,
							// reported and ends the click.
							if(saveFileDialog.ShowDialog() == DialogResult.OK)
							{
								Cursor.Current = Cursors.WaitCursor; 
								// Cheking Weathe the Seperator Type is set as a comma 
								//and changing the seperator value accordingly
								if(saveFileDialog.FilterIndex==2)
								{
									m_Field_Seperator=",";
								}
								StreamWriter sw=null;
								try
								{
									sw=new StreamWriter(saveFileDialog.FileName,false,System.Text.Encoding.UTF8);
								}
								catch(Exception exp)
								{
                                    Cursor.Current = Cursors.Default; 
									Logger.GetInstance().Log("Error: "+exp.Message, "m_cmdGenerateCSV_Click","UIDriverListReport.cs");	
						            MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
									return;
								}
								
								// The header is chosen by the report-type text and uses the same
								// separator as the rows that follow.
								objBusinessLayerBOReports.WriteCSVHeadersDriver(m_Field_Seperator,m_cboDriverReportType.Text,ref sw);

								int iRCount = objDSActEvelDDAP.Tables["V_DDAP2"].Rows.Count;
								int iColCount = objDSActEvelDDAP.Tables["V_DDAP2"].Columns.Count;
								// for reducing execution time
								strDate =null;
								object ob=null;

								//******* added to Display Driving , Driving Status, Souce code 
							 
								//Variables Assinged as pet the resource File
								string m_driver = ResourceHandler.GetValue("Slot.Driver" ,Globals.GetInstance().Culture);
								string m_co_driver = ResourceHandler.GetValue("Slot.Codriver",Globals.GetInstance().Culture);

								// Slot, driving-status and card-status captions are fetched once
								// in the current culture and reused for every row of columns 20 to
								// 22.
								string m_single = ResourceHandler.GetValue("DrivingStatus.Single",Globals.GetInstance().Culture);
								string m_double = ResourceHandler.GetValue("DrivingStatus.Double" ,Globals.GetInstance().Culture);

								string card_insert = ResourceHandler.GetValue("CardStatus.Inserted",Globals.GetInstance().Culture);
								string card_notinsert = ResourceHandler.GetValue("CardStatus.Not Inserted" ,Globals.GetInstance().Culture);
							
								// These four abbreviations replace the single activity letters
								// found in column 12.
								string drivingString = ResourceHandler.GetValue("DDAP.DrivingAbbr" ,Globals.GetInstance().Culture);
								string activityString = ResourceHandler.GetValue("DDAP.ActiveAbbr" ,Globals.GetInstance().Culture);
								string passiveString = ResourceHandler.GetValue("DDAP.PassiveAbbr" ,Globals.GetInstance().Culture);
								string restString = ResourceHandler.GetValue("DDAP.RestAbbr" ,Globals.GetInstance().Culture);
								

								// V_DDAP2 columns are handled by position. Column 0 is a date, 1
								// and 2 are merged into a name, 12 is the activity letter, 20 to
								// 22 become localized captions, and 23 produces no output and no
								// separator. All other columns are copied as they are. Reordering
								// the view's columns changes the file without any error.
								for(int iRowCount = 0; iRowCount < iRCount; iRowCount++)
								{
									for (int iColCounter = 0; iColCounter < iColCount; iColCounter ++)
									{
										if (iColCounter == 0)
										{
											strDate = null;
											ob = objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount][iColCounter];
											// The date column is parsed from its string form and
											// written through CommonFunctions.DateToString, so the
											// file uses the application's own date format. Parsing
											// uses the current culture, and text that does not
											// parse throws into the outer catch.
											if(ob != System.DBNull.Value)
											{
												DateTime __date = Convert.ToDateTime(objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount][iColCounter].ToString());
												strDate = CommonFunctions.DateToString(__date);
												sw.Write(strDate);
												sw.Write(m_Field_Seperator);
											}
										}
										else if(iColCounter == 1)
										{
											// Columns 1 and 2 are merged into one name field with
											// the same separator rule as in the Driver List
											// branch: a space inside a comma-separated file, a
											// comma otherwise.
											if (m_Field_Seperator == ",")
											{
												string strSurForName = objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount][iColCounter].ToString();
												iColCounter++;
												strSurForName=strSurForName + ' ' + objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount][iColCounter].ToString();
												strDate=null;
												strDate=strSurForName;
												sw.Write(strDate);
												sw.Write(m_Field_Seperator);
											}
											else
											{
												string strSurForName = objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount][iColCounter].ToString();
												iColCounter++;
												strSurForName=strSurForName + ',' + objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount][iColCounter].ToString();
												strDate=null;
												strDate=strSurForName;
												sw.Write(strDate);
												sw.Write(m_Field_Seperator);
											}
										}

										else if(iColCounter == 12)
										{
											strDate = null;
											// The activity code is trimmed and upper-cased in the
											// invariant culture before comparison. D, A, P and R
											// give the driving, active, passive and rest
											// abbreviations. Any other value leaves strDate null,
											// which StreamWriter writes as nothing, so that cell
											// stays empty.
											string activeStr = (objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount][iColCounter].ToString()).Trim();
											if((activeStr.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="D")) 
											{
												strDate = drivingString;
											}
											if((activeStr.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="A")) 
											{
												strDate = activityString;
											}
											if((activeStr.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="P")) 
											{
												strDate = passiveString;
											}
											if((activeStr.ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="R")) 
											{
												strDate = restString;
											}
											sw.Write(strDate);
											sw.Write(m_Field_Seperator);
										}
										else if(iColCounter == 20)
										{ 
											// Adding SOURCECODE as Driver(S) and Co-Driver(M)
											if(objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount]["KF_SLOT"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("DRIVER" )) 
											{
												// The value in column 20 itself is not written. The
												// slot is read from KF_SLOT by name, trimmed and
												// upper-cased. DRIVER gives the driver caption,
												// CODRIVER or CODRV gives the co-driver caption, and
												// anything else gives an empty cell.
												sw.Write(m_driver);
												sw.Write(m_Field_Seperator);
											}
											else if((objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount]["KF_SLOT"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="CODRIVER") ||
												(objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount]["KF_SLOT"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture)=="CODRV")) 
											{
												sw.Write(m_co_driver);
												sw.Write(m_Field_Seperator);
											}
											else
											{
												sw.Write("");
												sw.Write(m_Field_Seperator);
											}
										}
											// Adding DRIVING_STATUS as "Single" and Double
										else if(iColCounter == 21)
										{ 
											// Column 21 is taken from KF_DRIVING_STATUS the same
											// way: SINGLE and DOUBLE become the localized
											// captions, and any other value an empty cell.
											if(objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount]["KF_DRIVING_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("SINGLE"))
											{
												sw.Write(m_single);
												sw.Write(m_Field_Seperator);
											}
											else if(objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount]["KF_DRIVING_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("DOUBLE")) 
											{
												sw.Write(m_double);
												sw.Write(m_Field_Seperator);
											}
											else
											{
												sw.Write("");
												sw.Write(m_Field_Seperator);
											}
										}
											// Adding CARD_STATUS as Inserted and Not Inserted
										else if(iColCounter == 22)
										{
											// Column 22 is taken from KF_CARD_STATUS: INSERTED and
											// NOT INSERTED become the localized captions, and any
											// other value an empty cell.
											if(objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount]["KF_CARD_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("INSERTED")) 
											{
												sw.Write(card_insert);
												sw.Write(m_Field_Seperator);
											}
											else if(objDSActEvelDDAP.Tables["V_DDAP2"].Rows[iRowCount]["KF_CARD_STATUS"].ToString().Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("NOT INSERTED"))
											{
												sw.Write(card_notinsert);
												sw.Write(m_Field_Seperator);
											}
											else
											{
												sw.Write("");
												sw.Write(m_Field_Seperator);
											}
										}
										else if (iColCounter == 23)
										{
											// dont have to print this column.
										}
										else
										{
											// The remaining columns are read from Tables[0] by
											// index, so they match V_DDAP2 only while that view is
											// the first table in the dataset.
											strDate=null;
											strDate = objDSActEvelDDAP.Tables[0].Rows[iRowCount][iColCounter].ToString();
											sw.Write(strDate);
											sw.Write(m_Field_Seperator);
										}
									}
									sw.WriteLine();
								}

								string NoChartsMissing = "NoChartsMissing";
								// A blank line separates the activity rows from the second
								// section, which is written only when Individual mode is off.
								sw.WriteLine();
								if(!bSelectInd)
								{
									// The second section has its own heading line and a header
									// chosen by the fixed key NoChartsMissing. The V_DDAP21 rows
									// follow, with their first two columns merged into one name
									// field by the same separator rule, and every other column is
									// copied as a string.
									sw.WriteLine(ResourceHandler.GetValue("DMRC.NoChartsNotMissing" ,Globals.GetInstance().Culture) );

									objBusinessLayerBOReports.WriteCSVHeadersDriver(m_Field_Seperator,NoChartsMissing,ref sw);

									iRCount = objDSActEvelDDAP.Tables["V_DDAP21"].Rows.Count;
									iColCount = objDSActEvelDDAP.Tables["V_DDAP21"].Columns.Count;
									strDate = null;

									for(int iRowCount = 0; iRowCount < iRCount; iRowCount++)
									{
										for (int iColCounter = 0; iColCounter < iColCount; iColCounter ++)
										{
											strDate = null;
											if(iColCounter == 0)
											{
												if (m_Field_Seperator == ",")
												{
													string strSurForName = objDSActEvelDDAP.Tables["V_DDAP21"].Rows[iRowCount][iColCounter].ToString();
													iColCounter++;
													strSurForName=strSurForName + ' ' + objDSActEvelDDAP.Tables["V_DDAP21"].Rows[iRowCount][iColCounter].ToString();
													strDate=strSurForName;
													sw.Write(strDate);
													sw.Write(m_Field_Seperator);
												}
												else
												{
													string strSurForName = objDSActEvelDDAP.Tables["V_DDAP21"].Rows[iRowCount][iColCounter].ToString();
													iColCounter++;
													strSurForName=strSurForName + ',' + objDSActEvelDDAP.Tables["V_DDAP21"].Rows[iRowCount][iColCounter].ToString();
													strDate=strSurForName;
													sw.Write(strDate);
													sw.Write(m_Field_Seperator);
												}
											}
											else
											{
												strDate=null;
												strDate = objDSActEvelDDAP.Tables["V_DDAP21"].Rows[iRowCount][iColCounter].ToString();
												sw.Write(strDate);
												sw.Write(m_Field_Seperator);
											}
										}
										sw.WriteLine();
									}
								}
								// Here the writer is closed before the success message is shown.
								sw.Close();

                                Cursor.Current = Cursors.Default;
                                MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful" ,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);
							}
						}
						else
						{
                            Cursor.Current = Cursors.Default; 
							// Reached when a per-driver query failed. The loop broke at that
							// driver, no file dialog was shown and nothing was written.
							Logger.GetInstance().Log("Error in generating CSV for Daily Driver Activity Protocol Report", "DailyDrvActProtocol", "UIDriverListReport.cs");	
							MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVError",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection" ,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
				}
				#endregion Activity and Evaluation Protocol - Daily Driver Activity Protocol
				#region Getting Driver Information Protocol according to given criteria
				else if(strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverInfringementReport" ,Globals.GetInstance().Culture)))
				{

					// This report needs only the driver IDs, taken from subitem 3 of each checked
					// item in CheckedIndices order.
					strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
					int counter =0;
					foreach(int index in this.m_lvwDriverList.CheckedIndices)
					{
						strDriverIdNumber[counter] = this.m_lvwDriverList.Items[index].SubItems[3].Text;
						counter++;
					}
									
					#region EvaluationMonth/Date functionality
					// The period is worked out exactly as in the daily protocol branch: either the
					// whole evaluation month or the raw from and to texts.
					if(m_optEvaluationMonth.Checked)
					{						
						string evalmonth = m_strEvaluationMonthDate;
						DateTime edate = CommonFunctions.MonthYearToDate(evalmonth);
						int month = edate.Month;
                        int year = edate.Year;
						int days = System.DateTime.DaysInMonth(year,month);

						DateTime sdate = new DateTime(year,month,1);
						DateTime ldate = new DateTime(year,month,days);
						
						endDate =CommonFunctions.DateToString(ldate);
						startDate =CommonFunctions.DateToString(sdate);
					}
					else if(m_optIndividualDate.Checked)
					{
						startDate = m_txtFromDate.Text;
						endDate = m_txtToDate.Text;
					}
					#endregion EvaluationMonth/Date functionality

					if( strDriverIdNumber.Length>0 )
					{
						int iCntr = 0;
						string strDriverList =null;
						string selectedDriverList =null;

						// The checked IDs are joined with commas and no trailing comma, so IDs 12
						// and 34 give "12,34". CheckEvaluationStatus receives this list.
						for(int i = 0 ;i<strDriverIdNumber.Length;i++)
						{
							strDriverList += strDriverIdNumber[i];
							if( i==strDriverIdNumber.Length-1 )
							{
								//do nothing.
							}
							else
							{
								strDriverList += ",";
							}
						}

						// The HL service status is read here, and this branch reads it again just
						// before deciding whether to start the service.
						int iHL_engine_status = new BOReports().GetHLServiceStatus();
						string accId = Globals.AccountId;
						strDrivNum = new string[strDriverIdNumber.Length];
						DataSet objDSDrvHours = new DataSet();
						// CheckDrvHours must return 0 for anything further to happen. Any other
						// value is only logged, and the user sees no message.
						int iDrvHours = new BOReports().CheckDrvHours(ref objDSDrvHours);
						if(iDrvHours == 0)
						{
							// A new request clears bRunAgain and strDrvLst and sets iReportClick
							// to 2. These are form fields, so the values outlast the click.
							bRunAgain = false;
							iReportClick = 2;
							strDrvLst = null;
							DataSet objDSEvaluation = new DataSet();
							// strDrivNum and strDriverNumber are both sized to the number of
							// checked drivers and filled from index 0. Unused slots stay null and
							// always sit at the end.
							strDriverNumber = new string[strDrivNum.Length];
							int iDrvCount = 0;
							bool flagNotEvaluated = true;
							string strEvaluatedDrivers = null;
							StringBuilder sbuild = new StringBuilder(strEvaluatedDrivers);
							// Each checked ID that matches a KF_DRV_CODE returned by
							// CheckEvaluationStatus is added to a message as a new "surname,
							// forename" line and left out. Every ID with no match is copied to the
							// next free slot of strDrivNum. With 12, 34 and 56 checked and only 34
							// returned, strDrivNum becomes [12, 56, null].
							int iEvalStatus = new BOReports().CheckEvaluationStatus(strDriverList, ref objDSEvaluation);
							if(iEvalStatus == 0)
							{
								for(int k=0;k<strDriverIdNumber.Length;k++)
								{
									flagNotEvaluated = true;
									for(int i=0;i<objDSEvaluation.Tables["KT_DRIVER"].Rows.Count;i++)
									{
										if(objDSEvaluation.Tables["KT_DRIVER"].Rows[i]["KF_DRV_CODE"].ToString() == strDriverIdNumber[k])
										{
											sbuild.Append("\r\n" + objDSEvaluation.Tables["KT_DRIVER"].Rows[i]["KF_SUR_NM"] + ", " + objDSEvaluation.Tables["KT_DRIVER"].Rows[i]["KF_FOR_NM"]);
											flagNotEvaluated = false;
											break;
										}
										flagNotEvaluated = true;
									}
									if(flagNotEvaluated)
									{
										strDrivNum[iDrvCount] = strDriverIdNumber[k];
										iDrvCount++;
									}
								}
								// The message is shown only when at least one driver was left out.
								// The other drivers are still processed after it is closed.
								if(sbuild.ToString() != "")
								{
									strEvaluatedDrivers = sbuild.ToString();
									string strEvalMessage = ResourceHandler.GetValue("Driver.Evaluation" ,Globals.GetInstance().Culture);
									MessageBox.Show(strEvalMessage + strEvaluatedDrivers,ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
								}
							}
							else
							{
								// A failed status check is logged and reported, and the click
								// ends.
								Logger.GetInstance().Log("Error: ", "m_cmdGenerateCSV_Click","UIDriverListReport");
								MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Hand);
								return;
							}

							// The non-null entries of strDrivNum are joined with commas, and a
							// comma is added only when the next slot is also filled, so [12, 56,
							// null] gives "12,56". If every driver was left out, the list stays
							// null.
							for(int i=0;i<strDrivNum.Length;i++)
							{
								if(strDrivNum[i]!=null)
								{
									selectedDriverList += strDrivNum[i];
									if(i!=strDrivNum.Length-1 && strDrivNum[i+1]!=null )
									{
										selectedDriverList += ",";
									}
								}
							}
							DataSet objDataSetKT_DRIVER_INF_ANAL = new DataSet();
							// A remaining driver counts as already analysed when NewDriverList
							// returns a KT_INF_ANL_PARAM row for it with KF_DT_MDF equal to "0"
							// and a stored range that starts on or before startDate and ends on or
							// after endDate. A stored range from the 1st to the 31st covers a
							// request for the 5th to the 20th, but not one that runs into the next
							// month. Uncovered drivers go to the next slot of strDriverNumber and
							// are counted in iCntr.
							int iRetVal = objBusinessLayerBOReports.NewDriverList(ref objDataSetKT_DRIVER_INF_ANAL,selectedDriverList);
							if(iRetVal==0)
							{
								for(int i=0;i<strDrivNum.Length;i++)
								{
									bool flagDrv=false;
									for(int j=0;j<objDataSetKT_DRIVER_INF_ANAL.Tables["KT_INF_ANL_PARAM"].Rows.Count;j++)
									{
										if(objDataSetKT_DRIVER_INF_ANAL.Tables["KT_INF_ANL_PARAM"].Rows[j]["KF_DRV_CODE"].ToString() == strDrivNum[i])
										{
											if(objDataSetKT_DRIVER_INF_ANAL.Tables["KT_INF_ANL_PARAM"].Rows[j]["KF_DT_MDF"].ToString() == "0"
												&& Convert.ToDateTime(objDataSetKT_DRIVER_INF_ANAL.Tables["KT_INF_ANL_PARAM"].Rows[j]["KF_RP_ST_DT"].ToString()) <= Convert.ToDateTime(startDate)
												&& Convert.ToDateTime(objDataSetKT_DRIVER_INF_ANAL.Tables["KT_INF_ANL_PARAM"].Rows[j]["KF_RP_FN_DT"].ToString()) >= Convert.ToDateTime(endDate))
												flagDrv = true;
										}
									}
									if(!flagDrv)
									{
										if(strDrivNum[i]!=null)
										{
											strDriverNumber[iCntr] = strDrivNum[i];
											iCntr++;
										}
									}
								}
							}
							else
							{
								// When this lookup fails, the user is told and no file is written.
								Logger.GetInstance().Log("New Driver List not filled", "m_cmdGenerateCSV_Click","UIDriverListReport.cs");
								MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Hand);
								return;
							}
										
							// iCntr above zero means at least one driver still needs analysis, so
							// a request is queued. Zero means no driver is pending, including the
							// case where every checked driver was left out above, and the export
							// runs at once in the else branch.
							if(iCntr!=0)
							{
								//added for changned to driver table fills
								for(int i=0;i<strDriverNumber.Length;i++)
								{
									// strDrvLst is built from strDriverNumber with the same comma
									// rule as above, and InsertAdminParam receives it.
									if(strDriverNumber[i]!=null)
									{
										strDrvLst += strDriverNumber[i];
										if( i==strDriverNumber.Length-1 )
										{
											//do nothing.
										}
										else
											if(strDriverNumber[i+1]!=null)
										{
											strDrvLst += ",";
										}
									}
								}

								DataTable objDataTableDRIVER_ANAL_EXIST = new DataTable();

								// This is added to prevent the user to run the report when an HL thread is in progress of getting processed(extended weekly rest).
								int iHLThrCurCnt = 0;
								// CurrentThreadCount reports how many HL threads are running. Once
								// that count reaches MaxHLawThreads, the user is told and nothing
								// is queued.
								CurrentThreadCount( ref iHLThrCurCnt );
                                if (iHLThrCurCnt >= Globals.GetInstance().MaxHLawThreads)
								{
									MessageBox.Show(ResourceHandler.GetValue("HLAW.MaxHLThreads" ,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
									return;
								}
								else if(boReports.GetHLAnalysisDrivers(ref objDataTableDRIVER_ANAL_EXIST) == 0)
								{
									// Each row's first column holds a comma-separated driver list.
									// Both the list and the ID are wrapped in commas so only whole
									// codes match: for a row "12,345", ID 34 is not found because
									// ",12,345," does not contain ",34,", while 345 is found.
									// Every checked driver is tested, and a single match ends the
									// click.
									foreach(DataRow objDataRowDat in  objDataTableDRIVER_ANAL_EXIST.Rows)
									{
										if(!objDataRowDat.IsNull(0))
										{
											for( int i=0; i<strDriverIdNumber.Length; i++ )
											{
												// to check if driver is already present in HL driver analysis report
												string strHL=","+objDataRowDat[0].ToString()+",";
												if(strHL.IndexOf(","+strDriverIdNumber[i].Trim()+",")!=-1 )
												{
													MessageBox.Show(ResourceHandler.GetValue("HLAW.DriverExist" ,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
													return;
												}
											}
										}
									}
								}

								// extended_reg is derived from four string settings, and the first
								// matching condition wins. The combined conditions therefore have
								// to stay ahead of the single ones.
								string counciltype = (Globals.GetInstance().Settings["CouncilRegulation"]).ToString();
								string tempRegulationChk = (Globals.GetInstance().Settings["ChkWTD"]).ToString();
								string tempDriverPlanner = (Globals.GetInstance().Settings["CheckDriverPlanner"]).ToString();
								string tempOutOfScope =	 (Globals.GetInstance().Settings["OutofScopeFerryOperations"]).ToString();

								// For CouncilRegulation "0" the value is 5 when ChkWTD is TRUE and
								// 1 when it is FALSE. For "1" it is the sum of 4 for ChkWTD TRUE,
								// 8 for CheckDriverPlanner 1 and 16 for OutofScopeFerryOperations
								// 1, so all three give 28 and the planner alone gives 8. For "2"
								// it is that sum plus 128, so all three give 156 and none gives
								// 128. Any other value leaves 0.
								Int16 extended_reg = 0;
								if((tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE") && counciltype.Equals("0"))
									extended_reg = 5;
								else if((tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("FALSE") && counciltype.Equals("0"))
									extended_reg = 1;
								else if((tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1") && (tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& (tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&& counciltype.Equals("1"))
									extended_reg = 28;
								else if((tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&& (tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& counciltype.Equals("1"))
									extended_reg = 12;
								else if((tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&(tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&&counciltype.Equals("1"))
									extended_reg = 20; 
								else if((tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&(tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& counciltype.Equals("1"))
									extended_reg = 24;
								else if((tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& counciltype.Equals("1"))
									extended_reg = 8;
								else if((tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& counciltype.Equals("1"))
									extended_reg = 16;
								else if((tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&& counciltype.Equals("1"))
									extended_reg = 4;
								else if(counciltype.Equals("1"))
									extended_reg = 0;
								else if((tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& (tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& (tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&&counciltype.Equals("2"))
									extended_reg = 156;
								else if((tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&& (tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&counciltype.Equals("2"))
									extended_reg = 140;
								else if((tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&(tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&&counciltype.Equals("2"))
									extended_reg = 148;
								else if((tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&(tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&counciltype.Equals("2"))
									extended_reg = 152;
								else if((tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&counciltype.Equals("2"))
									extended_reg = 136;
								else if((tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&counciltype.Equals("2"))
									extended_reg = 144;
								else if((tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&&counciltype.Equals("2"))
									extended_reg = 132;
								else if(counciltype.Equals("2"))
									extended_reg = 128;

								// Gives Double Manning value saved in Database
								Int32 dbl_mng = Convert.ToInt32(Globals.GetInstance().Settings["DoubleManning"].ToString());
								// Gives Extended Weekly Rest value saved in Database
								Int32 excludeFWD = Convert.ToInt32(Globals.GetInstance().Settings["ExtendedWeeklyRest"].ToString());
								// DoubleManning and ExtendedWeeklyRest must hold integer text, or
								// Convert.ToInt32 throws into the outer catch. HL_rep_type is 0 in
								// both infringement branches.
								int HL_rep_type = 0;

								DataSet objDataTable = new DataSet();
						
								// InsertAdminParam records the account, period, regulation value,
								// the two settings and the pending driver list. It must return 0
								// before any per-driver rows are written.
								iRetVal = objBusinessLayerBOReports.InsertAdminParam(accId,startDate,endDate,extended_reg,dbl_mng,excludeFWD,strDrvLst,HL_rep_type,ref objDataTable);
								if(iRetVal==0)
								{
									// The progress bar maximum is the array length, which counts
									// any null slots at the end.
									m_pBar.Maximum= strDriverNumber.Length;	

									// This part added to do the entry in KT_INF_ANL_PARAM table for triggering post processing of HL engine	
									for(int pbarcount=0;pbarcount<strDriverNumber.Length;pbarcount++)
									{
										if(strDriverNumber[pbarcount]!=null)
										{
											int iCheck =0;

											// CheckDriverInTable returns 0 for a driver code
											// already present, whose row is updated with the new
											// period and regulation value. It returns 1 for a code
											// not present, which gets a new row. Any other result
											// is logged. An exception for one driver is logged and
											// the loop moves on, so the other drivers are still
											// written.
											iCheck = objBusinessLayerBOReports.CheckDriverInTable(strDriverNumber[pbarcount]);
											if(iCheck==0)					// check for driver code
											{
												try
												{
													int iInsStatus =objBusinessLayerBOReports.UpdateInfParam(strDriverNumber[pbarcount],startDate,endDate,extended_reg);
												}
												catch(Exception exp1)
												{
													Logger.GetInstance().Log(exp1.Message, "m_cmdGenerateCSV_Click","UIDriverListReport");
												}

											}
											else if (iCheck==1)				// Code not exists
											{
												try
												{
													int iInsStatus = objBusinessLayerBOReports.InsertInfParam(strDriverNumber[pbarcount],startDate,endDate,extended_reg);
												}
												catch(Exception exp)
												{
													Logger.GetInstance().Log(exp.Message, "m_cmdGenerateCSV_Click","UIDriverListReport");
												}
											}
											else							// error in driver code
											{
												Logger.GetInstance().Log("Error in SQL select statement", "m_cmdGenerateCSV_Click","UIDriverListReport");
											}
										}
									}

									BOReports objBOReportsHL =  new BOReports();
									try
									{
										// The status is read again after the rows are written, and
										// the service is started only when that status is not 1.
										// Then bRunAgain and bHours are set, the progress bar is
										// shown and Start_Timer is called.
										iHL_engine_status = new BOReports().GetHLServiceStatus();
										if(iHL_engine_status != 1)
										{
											objBOReportsHL.StartHLService();	// after setting all param launch hlaw.exe
										}
									  
										//showing progress bar
										bRunAgain = true;
										m_pBar.Show();
										bHours = true;
										Start_Timer();									  
									}
									catch(Exception exp)
									{
										// A failure while starting the service or timer is only
										// logged, and the user sees no message.
										Logger.GetInstance().Log("Error: "+exp.Message, "m_cmdGenerateCSV_Click","UIDriverListReport");
										bHours = false;
									}
									finally
									{
										bHours = false;
									}
								}
								else
								{
									// A failed InsertAdminParam is logged and reported, and no
									// per-driver rows are written.
									Logger.GetInstance().Log("Error:", "m_cmdGenerateCSV_Click","UIDriverListReport");
									MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
								}
						
							}
							else				// Driver(s) already analysed for the selected period
							{

					
								// No driver needs a new analysis, so UIDriverReportsModule writes
								// the infringement export at once. It receives the period, every
								// checked ID, the export folder and the Individual flag, and the
								// progress bar is hidden.
								bRunAgain = true;
								UIDriverReportsModule drvModule = new UIDriverReportsModule();

								drvModule.DrvInfringementCSV(startDate, endDate, strDriverIdNumber, strName,bSelectInd);
								m_pBar.Hide();

							}
						}
						else
						{
							// CheckDrvHours returned nonzero, so the request is only logged.
							Logger.GetInstance().Log("HLAW engine running for the company", "m_cmdGenerateCSV_Click","UIDriverListReport.cs");
						}

					}
					else
					{
						// With no driver checked, the selection message is shown and the click
						// ends.
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection" ,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
				}

				#endregion Getting Driver Information Protocol according to given criteria

				#region Driver Information and Fault Protocol graph according to given criteria
				else if(strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverFaultInfringementGraph" ,Globals.GetInstance().Culture)))
				{

					// This branch collects the IDs and the period, checks evaluation status and
					// coverage, and derives the regulation value exactly as the infringement
					// branch does. The differences are noted where they occur.
					strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
					int counter =0;
					foreach(int index in this.m_lvwDriverList.CheckedIndices)
					{
						strDriverIdNumber[counter] = this.m_lvwDriverList.Items[index].SubItems[3].Text;
						counter++;
					}
									
					#region EvaluationMonth/Date functionality
					if(m_optEvaluationMonth.Checked)
					{						
						string evalmonth = m_strEvaluationMonthDate;
						DateTime edate = CommonFunctions.MonthYearToDate(evalmonth);
						int month = edate.Month;
                        int year = edate.Year;
						int days = System.DateTime.DaysInMonth(year,month);

						DateTime sdate = new DateTime(year,month,1);
						DateTime ldate = new DateTime(year,month,days);
						
						endDate =CommonFunctions.DateToString(ldate);
						startDate =CommonFunctions.DateToString(sdate);
					}
					else if(m_optIndividualDate.Checked)
					{
						startDate = m_txtFromDate.Text;
						endDate = m_txtToDate.Text;
					}
					#endregion EvaluationMonth/Date functionality

					if( strDriverIdNumber.Length>0 )
					{
						int iCntr = 0;
						string strDriverList =null;
						string selectedDriverList =null;

						for(int i = 0 ;i<strDriverIdNumber.Length;i++)
						{
							strDriverList += strDriverIdNumber[i];
							if( i==strDriverIdNumber.Length-1 )
							{
								//do nothing.
							}
							else
							{
								strDriverList += ",";
							}
						}

						// The status read here is the one later used to decide whether to start
						// the service, because this branch does not read it again after writing
						// the rows.
						int iHL_engine_status = new BOReports().GetHLServiceStatus();
						string accId = Globals.AccountId;
						strDrivNum = new string[strDriverIdNumber.Length];
						DataSet objDSDrvHours = new DataSet();
						int iDrvHours = new BOReports().CheckDrvHours(ref objDSDrvHours);
						if(iDrvHours == 0)
						{
							bRunAgain = false;
							iReportClick = 2;
							strDrvLst = null;
							DataSet objDSEvaluation = new DataSet();
							strDriverNumber = new string[strDrivNum.Length];
							int iDrvCount = 0;
							bool flagNotEvaluated = true;
							string strEvaluatedDrivers = null;
							StringBuilder sbuild = new StringBuilder(strEvaluatedDrivers);
							// Drivers returned by CheckEvaluationStatus are listed in the message
							// and left out. The rest fill strDrivNum from index 0.
							int iEvalStatus = new BOReports().CheckEvaluationStatus(strDriverList, ref objDSEvaluation);
							if(iEvalStatus == 0)
							{
								for(int k=0;k<strDriverIdNumber.Length;k++)
								{
									flagNotEvaluated = true;
									for(int i=0;i<objDSEvaluation.Tables["KT_DRIVER"].Rows.Count;i++)
									{
										if(objDSEvaluation.Tables["KT_DRIVER"].Rows[i]["KF_DRV_CODE"].ToString() == strDriverIdNumber[k])
										{
											sbuild.Append("\r\n" + objDSEvaluation.Tables["KT_DRIVER"].Rows[i]["KF_SUR_NM"] + ", " + objDSEvaluation.Tables["KT_DRIVER"].Rows[i]["KF_FOR_NM"]);
											flagNotEvaluated = false;
											break;
										}
										flagNotEvaluated = true;
									}
									if(flagNotEvaluated)
									{
										strDrivNum[iDrvCount] = strDriverIdNumber[k];
										iDrvCount++;
									}
								}
								if(sbuild.ToString() != "")
								{
									strEvaluatedDrivers = sbuild.ToString();
									string strEvalMessage = ResourceHandler.GetValue("Driver.Evaluation" ,Globals.GetInstance().Culture);
									MessageBox.Show(strEvalMessage + strEvaluatedDrivers,ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
								}
							}
							else
							{
								Logger.GetInstance().Log("Error: ", "m_cmdGenerateCSV_Click","UIDriverListReport");
								MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Hand);
								return;
							}

							for(int i=0;i<strDrivNum.Length;i++)
							{
								if(strDrivNum[i]!=null)
								{
									selectedDriverList += strDrivNum[i];
									if(i!=strDrivNum.Length-1 && strDrivNum[i+1]!=null )
									{
										selectedDriverList += ",";
									}
								}
							}
							DataSet objDataSetKT_DRIVER_INF_ANAL = new DataSet();
							// The coverage test is the same: a row with KF_DT_MDF "0" whose stored
							// range encloses startDate to endDate marks the driver as already
							// analysed.
							int iRetVal = objBusinessLayerBOReports.NewDriverList(ref objDataSetKT_DRIVER_INF_ANAL,selectedDriverList);
							if(iRetVal==0)
							{
								for(int i=0;i<strDrivNum.Length;i++)
								{
									bool flagDrv=false;
									for(int j=0;j<objDataSetKT_DRIVER_INF_ANAL.Tables["KT_INF_ANL_PARAM"].Rows.Count;j++)
									{
										if(objDataSetKT_DRIVER_INF_ANAL.Tables["KT_INF_ANL_PARAM"].Rows[j]["KF_DRV_CODE"].ToString() == strDrivNum[i])
										{
											if(objDataSetKT_DRIVER_INF_ANAL.Tables["KT_INF_ANL_PARAM"].Rows[j]["KF_DT_MDF"].ToString() == "0"
												&& Convert.ToDateTime(objDataSetKT_DRIVER_INF_ANAL.Tables["KT_INF_ANL_PARAM"].Rows[j]["KF_RP_ST_DT"].ToString()) <= Convert.ToDateTime(startDate)
												&& Convert.ToDateTime(objDataSetKT_DRIVER_INF_ANAL.Tables["KT_INF_ANL_PARAM"].Rows[j]["KF_RP_FN_DT"].ToString()) >= Convert.ToDateTime(endDate))
												flagDrv = true;
										}
									}
									if(!flagDrv)
									{
										if(strDrivNum[i]!=null)
										{
											strDriverNumber[iCntr] = strDrivNum[i];
											iCntr++;
										}
									}
								}
							}
							else
							{
								Logger.GetInstance().Log("New Driver List not filled", "m_cmdGenerateCSV_Click","UIDriverListReport.cs");
								MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Hand);
								return;
							}

							// At least one driver needs analysis. The list is built and the
							// request queued without the thread-count and existing-analysis checks
							// made in the infringement branch.
							if(iCntr!=0)
							{
								//added for changned to driver table fills
								for(int i=0;i<strDriverNumber.Length;i++)
								{
									if(strDriverNumber[i]!=null)
									{
										strDrvLst += strDriverNumber[i];
										if( i==strDriverNumber.Length-1 )
										{
											//do nothing.
										}
										else
											if(strDriverNumber[i+1]!=null)
										{
											strDrvLst += ",";
										}
									}
								}

								string counciltype = (Globals.GetInstance().Settings["CouncilRegulation"]).ToString();
								string tempRegulationChk = (Globals.GetInstance().Settings["ChkWTD"]).ToString();
								string tempDriverPlanner = (Globals.GetInstance().Settings["CheckDriverPlanner"]).ToString();
								string tempOutOfScope =	 (Globals.GetInstance().Settings["OutofScopeFerryOperations"]).ToString();

								// The same first-match rules give the same values: 5 or 1 for
								// council type "0", sums of 4, 8 and 16 for type "1", and 128 plus
								// those sums for type "2".
								Int16 extended_reg = 0;
								if((tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE") && counciltype.Equals("0"))
									extended_reg = 5;
								else if((tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("FALSE") && counciltype.Equals("0"))
									extended_reg = 1;
								else if((tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1") && (tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& (tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&& counciltype.Equals("1"))
									extended_reg = 28;
								else if((tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&& (tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& counciltype.Equals("1"))
									extended_reg = 12;
								else if((tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&(tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&&counciltype.Equals("1"))
									extended_reg = 20; 
								else if((tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&(tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& counciltype.Equals("1"))
									extended_reg = 24;
								else if((tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& counciltype.Equals("1"))
									extended_reg = 8;
								else if((tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& counciltype.Equals("1"))
									extended_reg = 16;
								else if((tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&& counciltype.Equals("1"))
									extended_reg = 4;
								else if(counciltype.Equals("1"))
									extended_reg = 0;
								else if((tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& (tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&& (tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&&counciltype.Equals("2"))
									extended_reg = 156;
								else if((tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&& (tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&counciltype.Equals("2"))
									extended_reg = 140;
								else if((tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&(tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&&counciltype.Equals("2"))
									extended_reg = 148;
								else if((tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&(tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&counciltype.Equals("2"))
									extended_reg = 152;
								else if((tempDriverPlanner.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&counciltype.Equals("2"))
									extended_reg = 136;
								else if((tempOutOfScope.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("1")&&counciltype.Equals("2"))
									extended_reg = 144;
								else if((tempRegulationChk.ToUpper(System.Globalization.CultureInfo.InvariantCulture)).Equals("TRUE")&&counciltype.Equals("2"))
									extended_reg = 132;
								else if(counciltype.Equals("2"))
									extended_reg = 128;

								// Gives Double Manning value saved in Database
								Int32 dbl_mng = Convert.ToInt32(Globals.GetInstance().Settings["DoubleManning"].ToString());
								// Gives Extended Weekly Rest value saved in Database
								Int32 excludeFWD = Convert.ToInt32(Globals.GetInstance().Settings["ExtendedWeeklyRest"].ToString());
								int HL_rep_type = 0;

								DataSet objDataTable = new DataSet();
						
								// InsertAdminParam gets the same arguments as in the infringement
								// branch, including HL_rep_type 0.
								iRetVal = objBusinessLayerBOReports.InsertAdminParam(accId,startDate,endDate,extended_reg,dbl_mng,excludeFWD,strDrvLst,HL_rep_type,ref objDataTable);
								if(iRetVal==0)
								{
									m_pBar.Maximum= strDriverNumber.Length;	

									// This part added to do the entry in KT_INF_ANL_PARAM table for triggering post processing of HL engine	
									for(int pbarcount=0;pbarcount<strDriverNumber.Length;pbarcount++)
									{
										if(strDriverNumber[pbarcount]!=null)
										{
											int iCheck =0;

											// Update, insert or log per driver as above, with
											// exceptions logged so the loop continues.
											iCheck = objBusinessLayerBOReports.CheckDriverInTable(strDriverNumber[pbarcount]);
											if(iCheck==0)					// check for driver code
											{
												try
												{
													int iInsStatus =objBusinessLayerBOReports.UpdateInfParam(strDriverNumber[pbarcount],startDate,endDate,extended_reg);
												}
												catch(Exception exp1)
												{
													Logger.GetInstance().Log(exp1.Message, "m_cmdGenerateCSV_Click","UIDriverListReport");
												}

											}
											else if (iCheck==1)				// Code not exists
											{
												try
												{
													int iInsStatus = objBusinessLayerBOReports.InsertInfParam(strDriverNumber[pbarcount],startDate,endDate,extended_reg);
												}
												catch(Exception exp)
												{
													Logger.GetInstance().Log(exp.Message, "m_cmdGenerateCSV_Click","UIDriverListReport");
												}
											}
											else							// error in driver code
											{
												Logger.GetInstance().Log("Error in SQL select statement", "m_cmdGenerateCSV_Click","UIDriverListReport");
											}
										}
									}

									BOReports objBOReportsHL =  new BOReports();

									try
									{
										// The decision uses the status read before the evaluation
										// check, and the service is started only when that status
										// was not 1.
										if(iHL_engine_status != 1)
										{		
											objBOReportsHL.StartHLService();	// after setting all param launch hlaw.exe
										}
								  
										//showing progress bar
										bRunAgain = true;
										m_pBar.Show();
										bHours = true;
										Start_Timer();									  
									}
									catch(Exception exp)
									{
										Logger.GetInstance().Log("Error: "+exp.Message, "m_cmdGenerateCSV_Click","UIDriverListReport");
										bHours = false;
									}
									finally
									{
										bHours = false;
									}
								}
								else
								{
									Logger.GetInstance().Log("Error:", "m_cmdGenerateCSV_Click","UIDriverListReport");
									MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
								}
							}
							else				// Driver(s) already analysed for the selected period
							{

								// No driver needs a new analysis, so the fault-infringement export
								// runs at once with every checked ID.
								bRunAgain = true;
								UIDriverReportsModule drvModule = new UIDriverReportsModule();

								drvModule.DrvFaultInfringementCSV(startDate, endDate, strDriverIdNumber, strName,bSelectInd);
								m_pBar.Hide();
							}
						}
						else
						{
							// CheckDrvHours returned nonzero, so the request is only logged.
							Logger.GetInstance().Log("HLAW engine running for the company", "m_cmdGenerateCSV_Click","UIDriverListReport.cs");
						}

					}
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection" ,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
				}
				#endregion Driver Information and Fault Protocol graph according to given criteria
				
				#region Driver OverSpeed Protocol (DTCO 2094)
				else if(strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverOverspeedingProtocol" ,Globals.GetInstance().Culture)))
				{
					// The remaining report types gather the checked IDs and the period, then hand
					// the export to UIDriverReportsModule, passing strName as the export folder.
					// This method handles no separator or file for them.
					strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
					int counter =0;
					foreach(int index in this.m_lvwDriverList.CheckedIndices)
					{
						strDriverIdNumber[counter] = this.m_lvwDriverList.Items[index].SubItems[3].Text;
						counter++;
					}
					#region EvaluationMonth/Date functionality
					if(m_optEvaluationMonth.Checked)
					{						
						string evalmonth = m_strEvaluationMonthDate;
						DateTime edate = CommonFunctions.MonthYearToDate(evalmonth);
						int month = edate.Month;
                        int year = edate.Year;
						int days = System.DateTime.DaysInMonth(year,month);

						DateTime sdate = new DateTime(year,month,1);
						DateTime ldate = new DateTime(year,month,days);
						
						endDate =CommonFunctions.DateToString(ldate);
						startDate =CommonFunctions.DateToString(sdate);
					}
					else if(m_optIndividualDate.Checked)
					{
						startDate = m_txtFromDate.Text;
						endDate = m_txtToDate.Text;
					}
					#endregion EvaluationMonth/Date functionality
					
					
					// The date-format caption is passed on as text. It is not compared here with
					// the three captions read at the start.
					string m_strDateFormatType = null;
					m_strDateFormatType=m_cboDateFormat.Text;

					// An empty selection shows the selection message and ends the click.
					if(strDriverIdNumber.Length!=0)
					{
						UIDriverReportsModule objDriverReportsModule=new UIDriverReportsModule();
						objDriverReportsModule.DriverOverSpeedCSV(startDate,endDate,m_strDateFormatType,strDriverIdNumber,strName);
					}
					
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection" ,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}

				}
				#endregion Driver OverSpeed Protocol (DTCO 2094)
				#region Daily Driver Activity Protocol
				else if(strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverActivityProtocol" ,Globals.GetInstance().Culture)))
				{
					strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
					int counter =0;
					foreach(int index in this.m_lvwDriverList.CheckedIndices)
					{
						strDriverIdNumber[counter] = this.m_lvwDriverList.Items[index].SubItems[3].Text;
						counter++;
					}
					#region EvaluationMonth/Date functionality
					if(m_optEvaluationMonth.Checked)
					{						
						string evalmonth = m_strEvaluationMonthDate;
						DateTime edate = CommonFunctions.MonthYearToDate(evalmonth);
						int month = edate.Month;
                        int year = edate.Year;
						int days = System.DateTime.DaysInMonth(year,month);

						DateTime sdate = new DateTime(year,month,1);
						DateTime ldate = new DateTime(year,month,days);
						
						endDate =CommonFunctions.DateToString(ldate);
						startDate =CommonFunctions.DateToString(sdate);
					}
					else if(m_optIndividualDate.Checked)
					{
						startDate = m_txtFromDate.Text;
						endDate = m_txtToDate.Text;
					}
					#endregion EvaluationMonth/Date functionality
					
					
					string m_strDateFormatType = null;
					m_strDateFormatType=m_cboDateFormat.Text;

					if(strDriverIdNumber.Length!=0)
					{
						UIDriverReportsModule objDriverReportsModule=new UIDriverReportsModule();
						// The report-type caption that selected this branch is passed on as well,
						// together with the date-format text.
						objDriverReportsModule.DriverActivityProtocolCSV(startDate,endDate,m_strDateFormatType,strDrvRptType,strDriverIdNumber,strName);
					}
					
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection" ,Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}

				}
				#endregion Daily Driver Activity Protocol

				#region Driver Activity Summary (DTCO 1045)
				else if(strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverActivitySummary" ,Globals.GetInstance().Culture)))
				{
					strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
					int counter =0;
					foreach(int index in this.m_lvwDriverList.CheckedIndices)
					{
						strDriverIdNumber[counter] = this.m_lvwDriverList.Items[index].SubItems[3].Text;
						counter++;
					}
					#region EvaluationMonth/Date functionality
					if(m_optEvaluationMonth.Checked)
					{						
						string evalmonth = m_strEvaluationMonthDate;
						DateTime edate = CommonFunctions.MonthYearToDate(evalmonth);
						int month = edate.Month;
                        int year = edate.Year;
						int days = System.DateTime.DaysInMonth(year,month);

						DateTime sdate = new DateTime(year,month,1);
						DateTime ldate = new DateTime(year,month,days);
						
						endDate =CommonFunctions.DateToString(ldate);
						startDate =CommonFunctions.DateToString(sdate);
					}
					else if(m_optIndividualDate.Checked)
					{
						startDate = m_txtFromDate.Text;
						endDate = m_txtToDate.Text;
					}
					#endregion EvaluationMonth/Date functionality
					
					
					string m_strDateFormatType = null;
					m_strDateFormatType=m_cboDateFormat.Text;

					if(strDriverIdNumber.Length!=0)
					{
						UIDriverReportsModule objDriverReportsModule=new UIDriverReportsModule();
						// The activity summary receives the period, the date-format text, the IDs
						// and the export folder.
						objDriverReportsModule.DriverActivitySummaryCSV(startDate,endDate,m_strDateFormatType,strDriverIdNumber,strName);
					}
					
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection" ,Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}

				}
				#endregion Driver Activity Summary (DTCO 1045)
				
				#region Driver Event and Fault Protocol - 2096 and 1045
				else if(strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverEventAndFaultProtocol" ,Globals.GetInstance().Culture)))
				{
					strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
					int counter =0;
					foreach(int index in this.m_lvwDriverList.CheckedIndices)
					{
						strDriverIdNumber[counter] = this.m_lvwDriverList.Items[index].SubItems[3].Text;
						counter++;
					}
					#region EvaluationMonth/Date functionality
					if(m_optEvaluationMonth.Checked)
					{						
						string evalmonth = m_strEvaluationMonthDate;
						DateTime edate = CommonFunctions.MonthYearToDate(evalmonth);
						int month = edate.Month;
                        int year = edate.Year;
						int days = System.DateTime.DaysInMonth(year,month);

						DateTime sdate = new DateTime(year,month,1);
						DateTime ldate = new DateTime(year,month,days);
						
						endDate =CommonFunctions.DateToString(ldate);
						startDate =CommonFunctions.DateToString(sdate);
					}
					else if(m_optIndividualDate.Checked)
					{
						startDate = m_txtFromDate.Text;
						endDate = m_txtToDate.Text;
					}
					#endregion EvaluationMonth/Date functionality
					
					
					string m_strDateFormatType = null;
					m_strDateFormatType=m_cboDateFormat.Text;
					// The site code from the site combo is converted to an int before the
					// selection check. A code that is not integer text throws and ends in the
					// outer catch with the generic error.
					int siteID=System.Convert.ToInt32(DBGlobals.GetSelectedSiteCode(m_cboSite,m_SiteDS));
					if(strDriverIdNumber.Length!=0)
					{
						UIDriverReportsModule objDriverReportsModule=new UIDriverReportsModule();
						// m_optIndividual.Checked is read again here. bSelectInd holds the same
						// state, taken at the start of the click.
						objDriverReportsModule.DriverEvntFaultsCSV(startDate,endDate,m_strDateFormatType,strDriverIdNumber,m_strDate,siteID,strName,m_optIndividual.Checked);
					}
					
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection" ,Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}

				}
				#endregion Driver Event and Fault Protocol -- 2096 and 1045

				#region Driver Missing Chart Report (DTCO 04)
				else if(strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverMissingChartReport" ,Globals.GetInstance().Culture)))
				{
					strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
					int counter =0;
					foreach(int index in this.m_lvwDriverList.CheckedIndices)
					{
						strDriverIdNumber[counter] = this.m_lvwDriverList.Items[index].SubItems[3].Text;
						counter++;
					}
					#region EvaluationMonth/Date functionality
					if(m_optEvaluationMonth.Checked)
					{						
						string evalmonth = m_strEvaluationMonthDate;
						DateTime edate = CommonFunctions.MonthYearToDate(evalmonth);
						int month = edate.Month;
                        int year = edate.Year;
						int days = System.DateTime.DaysInMonth(year,month);

						DateTime sdate = new DateTime(year,month,1);
						DateTime ldate = new DateTime(year,month,days);
						endDate =CommonFunctions.DateToString(ldate);
						startDate =CommonFunctions.DateToString(sdate);
					}
					else if(m_optIndividualDate.Checked)
					{
						startDate = m_txtFromDate.Text;
						endDate = m_txtToDate.Text;
					}
					#endregion EvaluationMonth/Date functionality
					
					
					string m_strDateFormatType = null;
					m_strDateFormatType=m_cboDateFormat.Text;
					if(strDriverIdNumber.Length!=0)
					{
						UIDriverReportsModule objDriverReportsModule=new UIDriverReportsModule();
						// This export passes the m_iSiteID field as text rather than the combo's
						// site code, along with the fixed m_strDate flag.
						objDriverReportsModule.DriverMissingChartRptCSV(startDate,endDate,strDriverIdNumber,m_strDate,m_iSiteID.ToString(),strName);
					}
					
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection" ,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}

				}
				#endregion Driver Missing Chart Report (DTCO 04)

				#region Driver Tachograph Chart Summary Report (DTCO 05)
				else if(strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverTachographChartSummaryReport" ,Globals.GetInstance().Culture)))
				{
					strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
					int counter =0;
					foreach(int index in this.m_lvwDriverList.CheckedIndices)
					{
						strDriverIdNumber[counter] = this.m_lvwDriverList.Items[index].SubItems[3].Text;
						counter++;
					}

					#region EvaluationMonth/Date functionality
					if(m_optEvaluationMonth.Checked)
					{						
						string evalmonth = m_strEvaluationMonthDate;
						DateTime edate = CommonFunctions.MonthYearToDate(evalmonth);
						int month = edate.Month;
                        int year = edate.Year;
						int days = System.DateTime.DaysInMonth(year,month);

						DateTime sdate = new DateTime(year,month,1);
						DateTime ldate = new DateTime(year,month,days);
						endDate =CommonFunctions.DateToString(ldate);
						startDate =CommonFunctions.DateToString(sdate);
					}
					else if(m_optIndividualDate.Checked)
					{
						startDate = m_txtFromDate.Text;
						endDate = m_txtToDate.Text;
					}
					#endregion EvaluationMonth/Date functionality
					
					
					string m_strDateFormatType = null;
					m_strDateFormatType=m_cboDateFormat.Text;

					if(strDriverIdNumber.Length!=0)
					{
						
						UIDriverReportsModule objDriverReportsModule=new UIDriverReportsModule();
						// The chart summary receives the period, the date-format text, the IDs and
						// the export folder.
						objDriverReportsModule.DriverTachoChartSummaryCSV(startDate,endDate,m_strDateFormatType,strDriverIdNumber,strName);
					}
					
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection" ,Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}

				}
				#endregion Driver Tachograph Chart Summary Report (DTCO 05)

				#region Detailed Driver Speed Protocol (DTCO 2138)
				else if(strDrvRptType.Equals( ResourceHandler.GetValue("DriverReport.DetailedDriverSpeedProtocol" ,Globals.GetInstance().Culture)))
				{
					strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
					int counter =0;
					foreach(int index in this.m_lvwDriverList.CheckedIndices)
					{
						strDriverIdNumber[counter] = this.m_lvwDriverList.Items[index].SubItems[3].Text;
						counter++;
					}
					#region EvaluationMonth/Date functionality
					if(m_optEvaluationMonth.Checked)
					{						
						string evalmonth = m_strEvaluationMonthDate;
						DateTime edate = CommonFunctions.MonthYearToDate(evalmonth);
						int month = edate.Month;
                        int year = edate.Year;
						int days = System.DateTime.DaysInMonth(year,month);

						DateTime sdate = new DateTime(year,month,1);
						DateTime ldate = new DateTime(year,month,days);
						
						endDate =CommonFunctions.DateToString(ldate);
						startDate =CommonFunctions.DateToString(sdate);
					}
					else if(m_optIndividualDate.Checked)
					{
						startDate = m_txtFromDate.Text;
						endDate = m_txtToDate.Text;
					}
					#endregion EvaluationMonth/Date functionality
					
					
					string m_strDateFormatType = null;
					m_strDateFormatType=m_cboDateFormat.Text;
					if(strDriverIdNumber.Length!=0)
					{
						UIDriverReportsModule objDriverReportsModule=new UIDriverReportsModule();
						// The detailed speed export also uses m_iSiteID and the current Individual
						// option state.
						objDriverReportsModule.DriverSpeedProtocolCSV(startDate,endDate,strDriverIdNumber,m_strDate,m_iSiteID.ToString() ,strName,m_optIndividual.Checked);
					}
					
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection" ,Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}

				}
				#endregion Detailed Driver Speed Protocol (DTCO 2138)
				#region Driver Activity Special Period Protocol
				else if(strDrvRptType.Equals(ResourceHandler.GetValue("DriverReport.DriverActivitySpecialPeriodProtocol" ,Globals.GetInstance().Culture)))
				{
					strDriverIdNumber = new string[m_lvwDriverList.CheckedItems.Count];
					int counter =0;
					foreach(int index in this.m_lvwDriverList.CheckedIndices)
					{
						strDriverIdNumber[counter] = this.m_lvwDriverList.Items[index].SubItems[3].Text;
						counter++;
					}
					#region EvaluationMonth/Date functionality
					if(m_optEvaluationMonth.Checked)
					{						
						string evalmonth = m_strEvaluationMonthDate;
						DateTime edate = CommonFunctions.MonthYearToDate(evalmonth);
						int month = edate.Month;
                        int year = edate.Year;
						int days = System.DateTime.DaysInMonth(year,month);

						DateTime sdate = new DateTime(year,month,1);
						DateTime ldate = new DateTime(year,month,days);
						
						endDate =CommonFunctions.DateToString(ldate);
						startDate =CommonFunctions.DateToString(sdate);
					}
					else if(m_optIndividualDate.Checked)
					{
						startDate = m_txtFromDate.Text;
						endDate = m_txtToDate.Text;
					}
					#endregion EvaluationMonth/Date functionality
					
					
					string m_strDateFormatType = null;
					m_strDateFormatType=m_cboDateFormat.Text;

					if(strDriverIdNumber.Length!=0)
					{
						UIDriverReportsModule objDriverReportsModule=new UIDriverReportsModule();
						// The special-period summary receives the period, the date-format text,
						// the IDs and the export folder.
						objDriverReportsModule.DriverActivitySpecialPeriodSummaryCSV(startDate,endDate,m_strDateFormatType,strDriverIdNumber,strName);
					}
					
					else
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection" ,Globals.GetInstance().Culture),"TIS-Office",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}

				}
				#endregion Driver Activity Special Period Protocol
			}
			catch(Exception exception)
			{
				// Any exception from the branches is logged with its message, and the user sees
				// only the generic Reports.Error text.
				Logger.GetInstance().Log("Error: "+exception.Message, "m_cmdGenerateCSV_Click","UIDriverListReport");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			finally
			{

				// This runs on every exit, including the early returns inside the branches:
				// printing is enabled again and the wait cursor is cleared.
				m_cmdPrint.Enabled = true;
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion function to call all methods to create CSV Files
	}
}
