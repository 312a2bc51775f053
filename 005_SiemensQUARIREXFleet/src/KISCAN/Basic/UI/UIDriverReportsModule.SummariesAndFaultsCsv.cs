/*
 * Exports three driver reports to delimited text files that the user picks in a save dialog. Each
 * method follows the same path: it rejects an empty driver list, reads the field separator from
 * settings, asks BOReports to fill a DataSet, shows an information message if nothing came back,
 * then opens the chosen file and writes a header through WriteCSVHeadersDriver. Rows are then
 * written column by column, each value followed by the separator and each row ended by a newline.
 * Some column positions are skipped, joined in pairs, or converted from minute or second counts
 * into time text. Query failures and files that cannot be opened are logged and reported in
 * message boxes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Text;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using CrystalDecisions.Shared;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIDriverReportsModule : System.Windows.Forms.Form
	{
		/// <summary>
		/// Method to generate CSV file for Daily Driver Activity Period Summary
		/// </summary>
		public void DriverActivitySpecialPeriodSummaryCSV(string strStDate,string strEdDate,string strRptType,string[] strDrvList, string strName)
		{
			// An empty driver list skips the query and shows the selection error in the else
			// branch at the end of the method.
			if(strDrvList.Length > 0)
			{
				// The trimmed setting is used as given, so ";" stays ";". Only the word "Tab" is
				// mapped to a real tab character.
				string strSeperator=System.Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
				strSeperator = strSeperator.Trim();
				switch(strSeperator)
				{
					case "Tab":
						strSeperator = "\t";
						break;
				}
				BOReports objBOReports=new BOReports();
				DataSet objDSDailyPeriodSummary=new DataSet();
				int iRetValue=0;
				// A return value of 0 means success. Any other value falls to the else branch,
				// which logs the failure and shows Reports.Error.
				iRetValue=objBOReports.GetDailyDriverActivitySpPeriodSummary(strStDate,strEdDate,strDrvList,strRptType,ref objDSDailyPeriodSummary);
				if(iRetValue==0)
				{
					// Tables[0] and the table named V_DRIVER_OVERVIEW are used interchangeably
					// below, so the view must be the first table in the set.
					if(objDSDailyPeriodSummary.Tables[0].Rows.Count==0)
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);	
					}
					else
					{
						SaveFileDialog saveFileDialog=new SaveFileDialog();
						saveFileDialog.InitialDirectory = strName;
						// Filter index 1 keeps the configured separator for .txt. Index 2 (.csv)
						// switches to commas after the dialog closes.
						saveFileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
						saveFileDialog.FilterIndex = 1 ;
						saveFileDialog.RestoreDirectory = true ;
						

						if(saveFileDialog.ShowDialog() == DialogResult.OK)
						{
							Cursor.Current=Cursors.WaitCursor;
							int iFilterIndex=saveFileDialog.FilterIndex;
							// Forcing the comma here also decides which joining character the
							// paired columns use further down.
							if(iFilterIndex==2)
							{
								strSeperator=",";
							}
							StreamWriter sw =null;
							try 
							{
								// The false argument overwrites an existing file. If the file
								// cannot be opened, for example because another program holds it,
								// the catch resets the cursor, logs the error and returns without
								// writing anything.
								sw = new StreamWriter(saveFileDialog.FileName,false,Encoding.UTF8);
							}
							catch(Exception ex)
							{
								Cursor.Current=Cursors.Default;
								Logger.GetInstance().Log("Error: "+ex.Message,"DriverActivitySpecialPeriodSummaryCSV","UIDriverReportsModule.cs");
								MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
								return;
							}
							string strReportTitle=ResourceHandler.GetValue("DriverReport.DailyDriverActivitySpecialPeriodSummary",Globals.GetInstance().Culture);
							// Each period flag becomes true only when its setting reads "true" in
							// any letter case. A value such as "yes" leaves it false. The flags
							// are passed to the header writer.
							bool bPeriod1=false,bPeriod2=false,bPeriod3=false;
							if(Globals.GetInstance().Settings["Period1"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE"))
							{
								bPeriod1=true;
							}
							if(Globals.GetInstance().Settings["Period2"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE"))
							{
								bPeriod2=true;
							}
							if(Globals.GetInstance().Settings["Period3"].ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("TRUE"))
							{
								bPeriod3=true;
							}
							// The header is written before any data row. The writer is passed by
							// ref to the same stream that the loop below continues.
							objBOReports.WriteCSVHeadersDriver(strSeperator,strReportTitle,ref sw,bPeriod1,bPeriod2,bPeriod3);
							string strItem=null;

							int dTblRows=objDSDailyPeriodSummary.Tables["V_DRIVER_OVERVIEW"].Rows.Count;
							int dTblColums=objDSDailyPeriodSummary.Tables["V_DRIVER_OVERVIEW"].Columns.Count;
							for (int i = 0; i < dTblRows ; i++)
							{
								for(int j=0;j < dTblColums;j++)
								{
									// Columns 1 and 2 are skipped completely: no value and no
									// separator is written for them.
									if (j == 1 || j == 2)
									{

									}
									else if(j==4)
									{
										// Column 4 is joined with column 5, and j++ consumes
										// column 5 so the loop resumes at 6. In .csv the pair is
										// joined by a space so it stays one field, e.g. "A" and
										// "B" become "A B". Otherwise it is joined by a comma,
										// giving "A,B".
										if(strSeperator==",")
										{
											
											strItem=objDSDailyPeriodSummary.Tables[0].Rows[i][j].ToString();
											j++;
											strItem=strItem+' '+objDSDailyPeriodSummary.Tables[0].Rows[i][j].ToString();
											sw.Write(strItem);
											sw.Write(strSeperator);
										}
										else
										{
											strItem=objDSDailyPeriodSummary.Tables[0].Rows[i][j].ToString();								
											j++;
											strItem=strItem+','+objDSDailyPeriodSummary.Tables[0].Rows[i][j].ToString();
											sw.Write(strItem);
											sw.Write(strSeperator);
										}
									}
									else if (j==6 || j==7 || j==8 || j==9 || j==10 || j==11|| j==12 || j==14 || j==15 || j==16)
									{
										// Columns 6 to 12 and 14 to 16 hold minute counts that
										// become hours:minutes text, e.g. 135 gives 135/60 = 2 and
										// 135%60 = 15, so "2:15".
										strItem=null;							
				 
											int hrs = 0;
											int mins = 0;

											// A DBNull value becomes an empty string, which still
											// passes through FormatTimeString before it is
											// written.
											if(objDSDailyPeriodSummary.Tables[0].Rows[i][j] != System.DBNull.Value )
											{
												hrs = System.Convert.ToInt32(objDSDailyPeriodSummary.Tables[0].Rows[i][j]) / 60;
												mins = System.Convert.ToInt32(objDSDailyPeriodSummary.Tables[0].Rows[i][j]) % 60 ;
												strItem = hrs.ToString() + ':' + mins.ToString();
											}
											else
												strItem="";
											strItem=CommonFunctions.FormatTimeString(strItem);
											sw.Write(strItem);
											sw.Write(strSeperator);
									}							
									else
									{
										strItem=null;
										// The remaining positions (0, 3, 13 and any beyond 16) are
										// written as plain text. DBNull.ToString() yields an empty
										// field.
										strItem=objDSDailyPeriodSummary.Tables["V_DRIVER_OVERVIEW"].Rows[i][j].ToString();
										sw.Write(strItem);
										sw.Write(strSeperator);
									}
								}
							// Every field, including the last one, is followed by the separator,
							// so each line ends with a trailing separator before the newline.
							sw.WriteLine();
							}
							// Closing flushes the buffered text to disk. The success message
							// appears only after that.
							sw.Close();
							Cursor.Current=Cursors.Default;
							MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);	
						}
					}
				}
				else
				{
					// The cursor is reset here even though no wait cursor was set on this path.
					Cursor.Current=Cursors.Default;
					Logger.GetInstance().Log("Query For Driver Activity Special Period Summary Failed","DriverActivitySpecialPeriodSummaryCSV","UIDriverReportsModule.cs");
					MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);	
				}				
			}
			else
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);	
			}
		}

		/// <summary>
		/// Method to generate CSV file for Driver Events and Faults
		/// </summary>
		public void DriverEvntFaultsCSV(string strStDate,string strEdDate,string strRptType,string[] strDrvList,string strSiteGroup,int iSiteCode,string strName,bool bSelectInd)
		{
			if(strDrvList.Length > 0)
			{
				string strSeperator=System.Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
				strSeperator = strSeperator.Trim();
				switch(strSeperator)
				{
					case "Tab":
						strSeperator = "\t";
						break;
				}
	
				BOReports objBOReports=new BOReports();
				// The typed set must provide the tables KT_CHART_FAULTS and KT_DRIVER, which are
				// read by name below. Positional reads through Tables[0] assume that
				// KT_CHART_FAULTS is first.
				DataSet objdsDrvEventFaultCSV=new BribeRix.dsDrvEventFault();
				int iRetValue=0;
				// bSelectInd goes to the query and also decides, further down, whether the
				// KT_DRIVER section is written at all.
				iRetValue=objBOReports.GetDrvEventFaultReport(strStDate,strEdDate,strRptType,strDrvList,strSiteGroup,iSiteCode,bSelectInd,ref objdsDrvEventFaultCSV);
				if(iRetValue==0)
				{
					// The no-data message appears only when both tables are empty. Rows in either
					// one are enough to continue to the save dialog.
					if(objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows.Count==0 && objdsDrvEventFaultCSV.Tables["KT_DRIVER"].Rows.Count==0)
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);	
					}
					else
					{
						SaveFileDialog saveFileDialog=new SaveFileDialog();
						saveFileDialog.InitialDirectory = strName;
						saveFileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
						saveFileDialog.FilterIndex = 1 ;
						saveFileDialog.RestoreDirectory = true ;
						

						if(saveFileDialog.ShowDialog() == DialogResult.OK)
						{
							Cursor.Current=Cursors.WaitCursor;
							int iFilterIndex=saveFileDialog.FilterIndex;
							if(iFilterIndex==2)
							{
								strSeperator=",";
							}
							StreamWriter sw =null;
							try 
							{
								sw = new StreamWriter(saveFileDialog.FileName,false,Encoding.UTF8);
							}
							catch(Exception ex)
							{
								Cursor.Current=Cursors.Default;
								Logger.GetInstance().Log("Error: "+ex.Message,"DriverEvntFaultsCSV","UIDriverReportsModule.cs");
								MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
								return;
							}
							string strReportTitle=ResourceHandler.GetValue("DriverReport.DriverEventAndFaultProtocol",Globals.GetInstance().Culture);
							// This header overload takes no period flags.
							objBOReports.WriteCSVHeadersDriver(strSeperator,strReportTitle,ref sw);
							int iRowsCount=objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows.Count;
							// A first pass rewrites KT_CHART_FAULTS rows in place before anything
							// is written. Each date goes through a short-date string and back
							// through StringToDate, then becomes a day name, a two-digit day, the
							// current culture's date separator and a two-digit month, with the
							// year dropped.
							for(int iRow=0;iRow<iRowsCount;iRow++)
							{
                                DateTime d1 = System.Convert.ToDateTime(objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_CHART_ST_DT"]);
								string d2 = d1.ToShortDateString();
								DateTime d3 = CommonFunctions.StringToDate(d2);
								string sSep = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
								string final = d3.ToString("ddd dd" + sSep + "MM");
								objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_CHART_ST_DT"]=final;
								// The end date is optional. A DBNull end date is left as it is and
								// is written as an empty field.
								if (objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_CHART_ED_DT"] !=System.DBNull.Value)
								{
                                    DateTime d4 = System.Convert.ToDateTime(objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_CHART_ED_DT"]);
									string d5 = d4.ToShortDateString();
									DateTime d6 = CommonFunctions.StringToDate(d5); 
									string final1 = d6.ToString("ddd dd" + sSep + "MM");
									objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_CHART_ED_DT"]=final1;

								}

								// The description is looked up from resources by "TCO.IDS_FAULTS"
								// plus the fault ID. This must run before the next step blanks the
								// ID, or the lookup key would lose its suffix.
								objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_FAULT_DESC"]=ResourceHandler.GetValue("TCO.IDS_FAULTS"+objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_FAULT_ID"],Globals.GetInstance().Culture);
								// For the IDs BO, EO and PO, the ID is cleared after the lookup,
								// so those rows show the description with an empty ID field.
								if(objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_FAULT_ID"].ToString().Equals("BO")||objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_FAULT_ID"].ToString().Equals("EO")||objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_FAULT_ID"].ToString().Equals("PO"))
									objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows[iRow]["KF_FAULT_ID"]="";

							}
							string strItem=null;
							int dTblRows=objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Rows.Count;
							int dTblColums=objdsDrvEventFaultCSV.Tables["KT_CHART_FAULTS"].Columns.Count;
							for(int iRow = 0; iRow < dTblRows ; iRow++)
							{
								// Only the first Columns.Count - 9 positions are exported. With 17
								// columns, for example, positions 0 to 7 are written and the last
								// nine are left out.
								for(int j=0;j < dTblColums-9;j++)
								{
									strItem=null;
									// Column 1 is joined with column 2 by the same space-or-comma
									// rule as the summary report, and j++ consumes column 2.
									if(j==1)
									{
										if(strSeperator==",")
										{
											strItem=objdsDrvEventFaultCSV.Tables[0].Rows[iRow][j].ToString();
											j++;
											strItem=strItem+' '+objdsDrvEventFaultCSV.Tables[0].Rows[iRow][j].ToString();
											sw.Write(strItem);
											sw.Write(strSeperator);
										}
										else
										{
											strItem=objdsDrvEventFaultCSV.Tables[0].Rows[iRow][j].ToString();								
											j++;
											strItem=strItem+','+objdsDrvEventFaultCSV.Tables[0].Rows[iRow][j].ToString();
											sw.Write(strItem);
											sw.Write(strSeperator);
										}
									}
									else if(j==7)
									{
										strItem=null;
										// Column 7 holds seconds. Equals(0) matches only a boxed
										// Int32 zero; a zero of another numeric type goes to the
										// arithmetic branch and gives "0:0:0".
										if(objdsDrvEventFaultCSV.Tables[0].Rows[iRow][j].Equals(0))
										{
											strItem="00:00:00";
										}
										else if(objdsDrvEventFaultCSV.Tables[0].Rows[iRow][j] != System.DBNull.Value )
										{
											int hrs=0;
											int secs=0;
											int mins=0;
											int secound=0;
											// 3725 seconds gives 1 hour and 125 seconds remaining,
											// which is 2 minutes and 5 seconds, so "1:2:5". These
											// parts are not zero-padded and not passed through
											// FormatTimeString.
											hrs = System.Convert.ToInt32(objdsDrvEventFaultCSV.Tables[0].Rows[iRow][j]) / 3600;
											secs = System.Convert.ToInt32(objdsDrvEventFaultCSV.Tables[0].Rows[iRow][j]) % 3600 ;
											mins=	System.Convert.ToInt32(secs) / 60;
											secound=System.Convert.ToInt32(secs) % 60;
											strItem=hrs.ToString()+':'+mins.ToString()+':'+secound.ToString();
										}
										else 
											strItem="00:00:00";
										sw.Write(strItem);
										sw.Write(strSeperator);
									}							
									else
									{
										strItem=objdsDrvEventFaultCSV.Tables[0].Rows[iRow][j].ToString();
										sw.Write(strItem);
										sw.Write(strSeperator);
									}
								}
								sw.WriteLine();
							}
							// This literal replaces the localized title and is passed as the title
							// argument for the second section's header.
							strReportTitle="NoChartsMissing";
							// The blank line separates the fault rows from the driver section that
							// may follow.
							sw.WriteLine();
							// The KT_DRIVER section is written only when bSelectInd is false. It
							// starts with the DEFP.NoEventFault text line and its own header.
							if(!bSelectInd)
							{
								sw.WriteLine(ResourceHandler.GetValue("DEFP.NoEventFault",Globals.GetInstance().Culture));
								objBOReports.WriteCSVHeadersDriver(strSeperator,strReportTitle,ref sw);
								dTblRows=objdsDrvEventFaultCSV.Tables["KT_DRIVER"].Rows.Count;
								dTblColums=objdsDrvEventFaultCSV.Tables["KT_DRIVER"].Columns.Count;
								for(int iRow = 0; iRow < dTblRows ; iRow++)
								{
									for(int j=0;j < dTblColums;j++)
									{
										strItem=null;
										// Here the pair that is joined is columns 0 and 1. All
										// other KT_DRIVER columns are written as plain text.
										if(j==0)
										{
											if(strSeperator==",")
											{
												strItem=objdsDrvEventFaultCSV.Tables["KT_DRIVER"].Rows[iRow][j].ToString();
												j++;
												strItem=strItem+' '+objdsDrvEventFaultCSV.Tables["KT_DRIVER"].Rows[iRow][j].ToString();
												sw.Write(strItem);
												sw.Write(strSeperator);
											}
											else
											{
												strItem=objdsDrvEventFaultCSV.Tables["KT_DRIVER"].Rows[iRow][j].ToString();								
												j++;
												strItem=strItem+','+objdsDrvEventFaultCSV.Tables["KT_DRIVER"].Rows[iRow][j].ToString();
												sw.Write(strItem);
												sw.Write(strSeperator);
											}
										}
										else
										{
											strItem=objdsDrvEventFaultCSV.Tables["KT_DRIVER"].Rows[iRow][j].ToString();
											sw.Write(strItem);
											sw.Write(strSeperator);
										}
									}
									sw.WriteLine();
								}
							}
							sw.Close();
							Cursor.Current=Cursors.Default;
							MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);	
						}
					}
				}
				else
				{
					// Query failure: the cursor is reset, the failure is logged and a generic
					// report error is shown.
					Cursor.Current=Cursors.Default;
					Logger.GetInstance().Log("Error in generating CSV file for Driver Event and Fault Protocol Report","DriverEvntFaultsCSV","UIDriverReportsModule.cs");
					MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);	
				}				
			}
			else
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);	
			}
		}

		/// <summary>
		/// Method to generate CSV file for Driver Tacho Chart Summary
		/// </summary>
		public void DriverTachoChartSummaryCSV(string strStDate,string strEdDate,string strRptType,string[] strDrvList,string strName)
		{
			if(strDrvList.Length > 0)
			{
				string strSeperator=System.Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
				strSeperator = strSeperator.Trim();
				switch(strSeperator)
				{
					case "Tab":
						strSeperator = "\t";
						break;
				}
	
				BOReports objBOReports=new BOReports();
				// The DrvTachoSummary table must be the first table in the set, because the loop
				// mixes access by name and access through Tables[0].
				DataSet objDSTachoSummary=new dsDrvTachoSummary();
				int iRetValue=0;
				iRetValue=objBOReports.GetDriverTachoSummary(strStDate,strEdDate,strDrvList,strRptType,ref objDSTachoSummary);
				if(iRetValue==0)
				{
					if(objDSTachoSummary.Tables["DrvTachoSummary"].Rows.Count==0)
					{
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);	
					}
					else
					{
						SaveFileDialog saveFileDialog=new SaveFileDialog();
						saveFileDialog.InitialDirectory = strName;
						saveFileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
						saveFileDialog.FilterIndex = 1 ;
						saveFileDialog.RestoreDirectory = true ;
						

						if(saveFileDialog.ShowDialog() == DialogResult.OK)
						{
							Cursor.Current=Cursors.WaitCursor;
							int iFilterIndex=saveFileDialog.FilterIndex;
							if(iFilterIndex==2)
							{
								strSeperator=",";
							}
							StreamWriter sw =null;
							try 
							{
								sw = new StreamWriter(saveFileDialog.FileName,false,Encoding.UTF8);
							}
							catch(Exception ex)
							{
								Cursor.Current=Cursors.Default;
								Logger.GetInstance().Log("Error: "+ex.Message,"DriverTachoChartSummaryCSV","UIDriverReportsModule.cs");
								MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
								return;
							}
							string strReportTitle=ResourceHandler.GetValue("DriverReport.DriverTachographChartSummaryReport",Globals.GetInstance().Culture);
							objBOReports.WriteCSVHeadersDriver(strSeperator,strReportTitle,ref sw);
							string strItem=null;

							int dTblRows=objDSTachoSummary.Tables["DrvTachoSummary"].Rows.Count;
							int dTblColums=objDSTachoSummary.Tables["DrvTachoSummary"].Columns.Count;
							int hrs=0;
							int mins=0;
							for (int i = 0; i < dTblRows ; i++)
							{
								// The last two columns are never visited as positions, but column
								// 7's branch still reads ACTSTTM and ACTFTTM by name.
								for(int j=0;j < dTblColums-2;j++)
								{
									strItem=null;
									// Unlike the other two methods, the branches here mostly only
									// set strItem, and the single write after the if-chain outputs
									// it. Column 1 is joined with column 2, and the loop resumes
									// at 3.
									if(j==1)
									{
										strItem=objDSTachoSummary.Tables[0].Rows[i][j].ToString();
										j++;
										if(strSeperator==",")
										{
											strItem=strItem+' '+objDSTachoSummary.Tables[0].Rows[i][j].ToString();
										}
										else
										{
											strItem=strItem+','+objDSTachoSummary.Tables[0].Rows[i][j].ToString();
										}
									}
									else if(j==3)
									{
										// A non-null date produces two fields: the day name is
										// written immediately, then "dd-MMM" is left in strItem
										// for the shared write. A DBNull date leaves strItem null,
										// and only one empty field is written.
										if(objDSTachoSummary.Tables[0].Rows[i][j] != System.DBNull.Value)
										{
											DateTime dt = System.Convert.ToDateTime(objDSTachoSummary.Tables[0].Rows[i][j]);
											strItem=dt.ToString("ddd");
											sw.Write(strItem);
											sw.Write(strSeperator);
											strItem=dt.ToShortDateString();
                                            DateTime d1 = CommonFunctions.StringToDate(strItem);
											strItem= d1.ToString("dd-MMM");
                                        }

									}
									else if(j==5 || j==6 )
									{
										// Columns 5 and 6 hold minute counts, shown as
										// hours:minutes, e.g. 75 gives "1:15" before formatting. A
										// DBNull value leaves strItem null, and the field is
										// written empty.
										hrs=0;
										mins=0;
										if(objDSTachoSummary.Tables[0].Rows[i][j] != System.DBNull.Value )
										{
											hrs = System.Convert.ToInt32(objDSTachoSummary.Tables[0].Rows[i][j]) / 60;
											mins = System.Convert.ToInt32(objDSTachoSummary.Tables[0].Rows[i][j]) % 60 ;
											strItem = hrs.ToString() + ':' + mins.ToString();
											strItem=CommonFunctions.FormatTimeString(strItem);
										}
									}
									else if(j==7)
									{
										hrs=0;
										mins=0;
										// When both times are present, an extra duration field is
										// written before column 7's own value. If either time is
										// DBNull, only column 7's value appears.
										if(objDSTachoSummary.Tables[0].Rows[i]["ACTSTTM"] != System.DBNull.Value && objDSTachoSummary.Tables[0].Rows[i]["ACTFTTM"] != System.DBNull.Value )
										{
											// The times are minutes of the day. A start later than
											// the finish wraps past midnight: start 1380 and
											// finish 120 give 1440 - 1380 + 120 = 180, so "3:0".
											if(System.Convert.ToInt32(objDSTachoSummary.Tables[0].Rows[i]["ACTSTTM"]) > System.Convert.ToInt32(objDSTachoSummary.Tables[0].Rows[i]["ACTFTTM"]))
											{
												hrs = (1440-System.Convert.ToInt32(objDSTachoSummary.Tables[0].Rows[i]["ACTSTTM"]) + System.Convert.ToInt32(objDSTachoSummary.Tables[0].Rows[i]["ACTFTTM"])) / 60;
												mins = (1440-System.Convert.ToInt32(objDSTachoSummary.Tables[0].Rows[i]["ACTSTTM"]) + System.Convert.ToInt32(objDSTachoSummary.Tables[0].Rows[i]["ACTFTTM"])) % 60 ;
											}
											else
											{
												// Same-day case: start 480 and finish 1020 give 540
												// minutes, which is 9 hours and 0 minutes.
												hrs = (System.Convert.ToInt32(objDSTachoSummary.Tables[0].Rows[i]["ACTFTTM"]) - System.Convert.ToInt32(objDSTachoSummary.Tables[0].Rows[i]["ACTSTTM"])) / 60;
												mins = (System.Convert.ToInt32(objDSTachoSummary.Tables[0].Rows[i]["ACTFTTM"]) - System.Convert.ToInt32(objDSTachoSummary.Tables[0].Rows[i]["ACTSTTM"])) % 60 ;
											}
											strItem = hrs.ToString() + ':' + mins.ToString();
											strItem=CommonFunctions.FormatTimeString(strItem);
											sw.Write(strItem);
											sw.Write(strSeperator);
										}
										// Column 7's own value follows the duration through the
										// shared write below.
										strItem=objDSTachoSummary.Tables[0].Rows[i][j].ToString();
									}
									else
									{
										strItem=objDSTachoSummary.Tables[0].Rows[i][j].ToString();
									}
									// This shared write serves every branch, so any branch that
									// writes for itself adds fields rather than replacing this
									// one.
									sw.Write(strItem);
									sw.Write(strSeperator);
								}
							sw.WriteLine();
							}
							sw.Close();
							Cursor.Current=Cursors.Default;
							MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Information);	
						}
					}
				}
				else
				{
					// The cursor is reset and the failure is logged before the report error is
					// shown.
					Cursor.Current=Cursors.Default;
					Logger.GetInstance().Log("Error in generating CSV file for Driver Tachograph Chart Summary","DriverTachoChartSummaryCSV","UIDriverReportsModule.cs");
					MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);	
				}				
			}
			else
			{
				MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);	
			}
		}

	}
}
