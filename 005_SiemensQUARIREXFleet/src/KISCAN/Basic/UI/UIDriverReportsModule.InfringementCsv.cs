/*
 * Exports the driver infringement report to a delimited text file. The business layer fills a
 * typed dataset for the given dates and drivers, and the user then picks a target file. Each row
 * of the KT_Infringement_letter table becomes one line: fixed columns first, then optional article
 * and seriousness fields driven by application settings, then a description made by filling a
 * localized template chosen by the row's code. When bSelectInd is false, the rows of
 * KT_Sub_infringement are appended as a second section. Each outcome (no data, file not opened,
 * success, query failure) ends in a message box.
 */
using System;
using System.Data;
using System.Windows.Forms;

using CrystalDecisions.CrystalReports.Engine;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using BribeRix;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.IO;
using System.Timers;
using System.Text;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIDriverReportsModule : Form
	{
		
		#region Driver Infringement Report - CSV File
		/// <summary>
		/// strStDate, strEdDate, strDrvList and bSelectInd go unchanged to
		/// GetDriverInfringementrpt, and bSelectInd also decides whether the sub-infringement
		/// section is written. strName only sets the folder the save dialog opens in. Nothing is
		/// returned: the results are the written file and the message boxes. The method opens modal
		/// WinForms dialogs, so it has to run on the UI thread like any other SaveFileDialog or
		/// MessageBox caller.
		/// </summary>
		public void DrvInfringementCSV( string strStDate,string strEdDate, string []strDrvList, string strName,bool bSelectInd )
		{
			// The same BOReports instance runs the query and later writes the header lines of both
			// sections through WriteCSVHeadersDriver.
			BOReports oDataObj=new BOReports();
			// The typed dataset is passed by ref to the query, so every later read uses whatever
			// object the query leaves in this variable. Its tables are looked up by name
			// ("KT_Infringement_letter", "KT_Sub_infringement") rather than through typed
			// properties.
			DataSet objDsDrvInf= new dsDrvInfringement();
			int iRet=0;
			// The query's int return is the only success signal. Any value other than 0 skips the
			// dialog entirely and reaches the log-and-error branch at the end of the method.
			iRet=oDataObj.GetDriverInfringementrpt(strStDate,strEdDate,strDrvList,bSelectInd,ref objDsDrvInf);
			if(iRet ==0)
			{
				// The settings are read once, before any file work. ArticleNo controls the article
				// field and SeriousnessInd controls the seriousness field written for each row.
				// Each value is turned into a string with ToString, so the setting must be present
				// for these lines to succeed.
				string articleind=Globals.GetInstance().Settings["ArticleNo"].ToString();  
				string councilind=Globals.GetInstance().Settings["CouncilRegulation"].ToString();
				string serindex=Globals.GetInstance().Settings["SeriousnessInd"].ToString();  
				// With no infringement rows the user only gets an information box, and no dialog
				// or file follows. The sub-infringement table is not written in this case either,
				// even if it holds rows.
				if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows.Count == 0)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
				else
				{
					// The separator comes from the FieldSeperator setting with surrounding blanks
					// trimmed. The word "Tab" is the only value translated, into a tab character.
					// Any other text, including a multi-character one, is used verbatim between
					// fields. Example: a setting of " ; " becomes ";". This value can still be
					// overridden to a comma by the filter the user picks in the dialog.
					string tempindex=System.Convert.ToString((Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Settings["FieldSeperator"]));
					tempindex=tempindex.Trim();
					switch(tempindex)
					{
						case "Tab": 
							tempindex="\t";
							break;
					}
					// Both filter entries read "txt files", but the second matches *.csv.
					// FilterIndex is 1-based, so 1 preselects the *.txt entry. RestoreDirectory
					// makes the dialog put the process's current directory back when it closes, so
					// browsing does not change it for the rest of the application.
					SaveFileDialog saveFileDialog1 = new SaveFileDialog();			
					saveFileDialog1.InitialDirectory = strName;
					saveFileDialog1.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv" ;
					saveFileDialog1.FilterIndex = 1			;
					saveFileDialog1.RestoreDirectory =true;
			
					// Only an OK result writes anything. Cancel or close falls to the else branch
					// and returns with no file and no message.
					if (saveFileDialog1.ShowDialog()== DialogResult.OK)
					{
						int tmpFilterindex;
						tmpFilterindex= saveFileDialog1.FilterIndex;
						// The chosen filter, not the extension typed in the file name, decides the
						// separator. Index 2 (the *.csv entry) forces a comma. Index 1 keeps the
						// configured separator, for example a tab.
						switch(tmpFilterindex)
						{
							case 2:
								tempindex=",";
								break;							
						}


						// The writer is declared outside the try so the rest of the method can use
						// it after the open succeeds.
						StreamWriter file=null;
						try
						{
							// The append argument is false, so an existing file is truncated and
							// overwritten. Encoding.UTF8 writes a byte order mark at the very
							// start of the file, before the header lines.
							file = new StreamWriter(saveFileDialog1.FileName,false , System.Text.Encoding.UTF8);
						}
						catch(Exception ex)
						{
							// Every exception type from opening the file is handled the same way:
							// it is logged, the user sees the message stored under
							// SecurityReport.FileAlreadyOpen, and the method returns before
							// anything is written.
							Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error: " + ex.Message,"DrvInfringementCSV","UIDriverReportsModule.cs");
							MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
							return ;
						}

						// This localized report name selects which header block
						// WriteCSVHeadersDriver emits for the main section; the sub-infringement
						// section later uses a different name.
						string rptName = ResourceHandler.GetValue("DriverReport.DriverInfringementReport",Globals.GetInstance().Culture);
	
						//write CSV headers with given field separator
						oDataObj.WriteCSVHeadersDriver(tempindex,rptName,ref file);
						// iCounter1 and iRows both take the infringement row count; iRows bounds
						// the row loop below.
						int iCounter1=0;
						string strData = null;
					
						iCounter1= objDsDrvInf.Tables["KT_Infringement_letter"].Rows.Count;
						strData = null;
						int iRows= objDsDrvInf.Tables["KT_Infringement_letter"].Rows.Count;
						// iCols holds the table's column count, but the main loop below walks a
						// fixed nine column slots instead. A table with more columns therefore has
						// its extra columns left out of the main section.
						int iCols= objDsDrvInf.Tables["KT_Infringement_letter"].Columns.Count;	
						// A second BOReports instance is created just to fetch the analysis rule
						// string that is turned into the flag for article lookups.
						BOReports objBORpt = new BOReports();
						string strAnalysisRule = objBORpt.GetAnalysisRule();
						string strAnalysisRule1=String.Empty;
						// The rule string becomes a three-state flag. "0", "4", "8", "12", "16",
						// "20" or "24" gives "1", any other non-empty text gives "0", and null or
						// empty gives "". Matching is exact text, so "8" gives "1" while "28",
						// "08" or " 4" give "0". The flag is only used as an argument to
						// generateInfringementArticle.
						if(!String.IsNullOrEmpty(strAnalysisRule))
						{
							if(strAnalysisRule == "0" || strAnalysisRule == "4" || strAnalysisRule == "8" || strAnalysisRule == "12" || strAnalysisRule == "16" || strAnalysisRule == "20" || strAnalysisRule == "24")
								strAnalysisRule1="1";
							else 
								strAnalysisRule1="0";
						}
						else
						{
							strAnalysisRule1="";
						}
						//write data to file 
						for(int i=0 ; i<iRows ; i++)
						{			
							// Slots 0 to 8 map as follows. Slot 0 is skipped. Slots 1, 2, 3, 5 and
							// 7 are written raw, slot 4 as a weekday name and slot 6 as a short
							// date. Slot 8 is never read as a cell; it falls through to the
							// computed article, seriousness and description fields. So a line
							// reads col1, col2, col3, weekday of col4, col5, date of col6, col7,
							// then the computed fields, each followed by the separator.
							for( int j=0 ;j<9; j++)
							{
						
								strData=null;
								// Slot 0 writes neither a value nor a separator, so each line
								// starts directly with column 1.
								if(j==0)
								{
									continue;
								}
								else if(j==6)
								{
									DateTime dtDriverOpeningDate;
									// The cell is converted through its string form using the
									// current culture. An empty cell or text that is not a date
									// throws FormatException, which is not caught in this method.
									dtDriverOpeningDate=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][j].ToString());
								
								
									// Only the culture's short date format is written; any time
									// part of column 6 is dropped.
									file.Write(dtDriverOpeningDate.Date.ToShortDateString());
									file.Write(tempindex);
									continue;
								}

							
								else if(j==1 || j==2 || j==3 || j==5 || j==7)
								{
									// These cells are written exactly as ToString gives them,
									// without quoting or escaping; a DBNull cell writes an empty
									// field. A value that contains the separator therefore appears
									// as extra fields to whoever reads the file.
									strData= objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][j].ToString();
									file.Write(strData);
									file.Write(tempindex);
									continue;
								}
								else if(j==4)
								{
									DateTime dtComputedDate;
									// Column 4 is converted from the cell object itself rather
									// than from its text. "ddd" then writes only the abbreviated
									// day name in the current culture, so the date itself never
									// reaches the file from this column.
									dtComputedDate = Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][j]);
									strData= dtComputedDate.ToString("ddd");
									file.Write(strData);
									file.Write(tempindex);
									continue;
								}


								// The article field appears only when ArticleNo is non-empty. A
								// value of exactly "1" computes the text; any other non-empty
								// value still writes an empty field and its separator, which keeps
								// the column in place. An empty ArticleNo drops the column from
								// every line.
								if(!String.IsNullOrEmpty(articleind))
								{
									string strArticleNumber=string.Empty;
									

									if(articleind.Equals("1"))
									{
										// The lookup uses the row's KF_INF_CODE with blanks
										// trimmed, the analysis flag worked out above, and the
										// current culture.
										strArticleNumber=generateInfringementArticle(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_CODE"].ToString().Trim(),strAnalysisRule1,Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);

										// The first character and the last two characters of the
										// result are cut off. Example: a 9-character result keeps
										// characters 1 to 6, which is 6 characters. A 3-character
										// result gives Substring(1, 0), which is empty, and
										// anything of 2 characters or fewer becomes empty through
										// the else branch.
										if(strArticleNumber.Length > 2)
											strArticleNumber=strArticleNumber.Substring(1,strArticleNumber.Length-3);
										else
											strArticleNumber="";
									}
										
									else 
									{
										strArticleNumber="";

									}
									file.Write(strArticleNumber);
									file.Write(tempindex);
								}

								//Seriousness
								if(!string.IsNullOrEmpty(serindex.Trim()))
								{
									if(!serindex.Equals("0"))
									{
										// calculateSeriousness receives the whole dataset and the
										// trimmed setting. Because this runs in the slot-8 path of
										// every row, a report with n rows makes n calls. The row's
										// il_ser_quo value is read only after the call, so the
										// call has to stay ahead of the read.
										calculateSeriousness(objDsDrvInf,serindex.Trim());
										string strInfringementText=objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["il_ser_quo"].ToString().Trim();
										// The marker "NoInfringement" is written as an empty
										// field; any other text, such as a real seriousness value,
										// is written trimmed.
										if(strInfringementText.Equals("NoInfringement"))
											strInfringementText="";


										file.Write(strInfringementText);
										file.Write(tempindex);
										
									}
								}
								// The description starts empty. A code that no block below matches
								// still gets an empty field and its separator, so the number of
								// fields stays the same.
								string strBuilder="";
						
								// Column 5 holds the code, and each block below converts column 6
								// to a date, loads a localized template and fills it through
								// chained Replace calls. The blocks are separate ifs, not
								// else-ifs, so every comparison runs for every row, and when more
								// than one block matches the last one decides the text.
								// Placeholders are %1 to %9 then %a and %b, two characters each,
								// so no token is the start of another. Here %2 is cell 7, %3 the
								// column 6 date and %5 KF_CUM_PD, while %1 and %4 become a single
								// space.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I01" )
								{
									DateTime date;
									string datetest;
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringemenI10.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1"," ").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4"," ").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_CUM_PD"].ToString());
								}
								// The same placeholder mapping as the block above, with its own
								// template: %2 cell 7, %3 the column 6 date, %5 cumulative value,
								// and %1 and %4 set to a space.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I03" )
								{
									DateTime date;
									string datetest;
						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI03.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1"," ").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4"," ").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_CUM_PD"].ToString());
								}
								// Fills the same fields as the first block, but %1 and %4 are
								// removed outright instead of turned into a space.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I04" )
								{
									DateTime date;
									string datetest;
						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI04.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_CUM_PD"].ToString());
								}
								// %2 is cell 7 and %3 the column 6 date. %5 and %6 take the
								// activity start time and the start date; start dates are
								// converted from their text, so they need the same parseable
								// format as column 6.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I05" )
								{
									DateTime date;
									string datetest;
						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI05.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"] .ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString());
								}
								// Two codes share one template. %2 and %3 are the activity start
								// time and date, %5 and %6 are cell 7 and the column 6 date, %8 is
								// the cumulative value and %a the activity duration. %1, %4 and %7
								// are blanked.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I21" ||objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I20")
								{
									DateTime date;
									string datetest;
						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI21.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%6",date.Date.ToShortDateString()).Replace("%7","").Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_CUM_PD"].ToString()).Replace("%a",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}


								// Three codes share one template. The duration goes first into %2,
								// then cell 7 into %4 and the column 6 date into %5, with %1 and
								// %3 blanked.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I22" || objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I24" || objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I25")
								{
									DateTime date;
									string datetest;
						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI22.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("%3","").Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%5",date.Date.ToShortDateString());
								}


								// %2 and %3 are cell 7 and the column 6 date, %4 and %5 the
								// activity finish time and date, and %7 the duration. %1 and %6
								// are blanked.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I41")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI41.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%5",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"].ToString()).Date.ToShortDateString()).Replace("%6","").Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								// This block, like the next one, never reads column 6; only the
								// activity start and finish times and dates go into %2 to %5. A
								// bad column 6 cell therefore does not throw here, though it still
								// throws in the slot 6 write.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I51")
								{
									string datetest;									
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI51.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString()).Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%5",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"].ToString()).Date.ToShortDateString());
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I56")
								{
									string datetest;									
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI56.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString()).Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%5",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"].ToString()).Date.ToShortDateString());
								}
								// Same mapping as the start-time block above: cell 7 and the
								// column 6 date in %2 and %3, start time and start date in %5 and
								// %6.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I55")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI55.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString());
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I60")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI60.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString());
								}
								// Here the duration comes first in %2, followed by cell 7 in %3
								// and the column 6 date in %4; no placeholders are blanked.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I52")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI52.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("%3",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%4",date.Date.ToShortDateString());
								}
								// Only %2 (cell 7) and %3 (the column 6 date) are filled, with %1
								// blanked.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I53")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI53.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString());
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I54")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI54.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString());
								}
								// %2 and %3 are the start time and start date, %5 and %6 cell 7
								// and the column 6 date, and %8 the duration. %1, %4 and %7 are
								// blanked.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "R70")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementR70.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%6",date.Date.ToShortDateString()).Replace("%7","").Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								// The activity start and finish times and dates fill %2 to %5,
								// then %7 and %8 take cell 7 and the column 6 date, and %a takes
								// the duration. %1, %6 and %9 are blanked.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "R71")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementR71.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString()).Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%5",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"].ToString()).Date.ToShortDateString()).Replace("%6","").Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%8",date.Date.ToShortDateString()).Replace("%9","").Replace("%a",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								// Like the block above, but everything after the finish date moves
								// down one: cell 7 in %6, the date in %7 and the duration in %9,
								// with %8 blanked.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "R72")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementR72.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString()).Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%5",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"].ToString()).Date.ToShortDateString()).Replace("%6",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%7",date.Date.ToShortDateString()).Replace("%8","").Replace("%9",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								// %2 and %3 are cell 7 and the date, %5 and %6 the start time and
								// date, %8 and %9 the finish time and date, and %b the duration.
								// %1, %4, %7 and %a are blanked.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "R73")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementR73.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString()).Replace("%7","").Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%9",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"].ToString()).Date.ToShortDateString()).Replace("%a","").Replace("%b",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								// Same mapping as the first block, with %1 and %4 turned into a
								// single space.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I02")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI02.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1"," ").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4"," ").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_CUM_PD"].ToString());
								}
								// This block and the next fill %2 and %3 with the start time and
								// date, %5 and %6 with cell 7 and the column 6 date, %8 with the
								// cumulative value and %a with the duration. %1, %4, %7 and %9 are
								// blanked.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I30")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI30.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%6",date.Date.ToShortDateString()).Replace("%7","").Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_CUM_PD"].ToString()).Replace("%9","").Replace("%a",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I31")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI31.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%6",date.Date.ToShortDateString()).Replace("%7","").Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_CUM_PD"].ToString()).Replace("%9","").Replace("%a",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								// %2 and %3 are cell 7 and the column 6 date, and %4 is the
								// duration.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I42")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI42.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"] .ToString());
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I61")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI61.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1"," ").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString());
								}
								// This family uses the infringement's own KF_INF_DT and KF_INF_TM
								// for %1 and %2. %4 to %7 take the start date and time and the
								// finish date and time, %8 the duration and %9 the cumulative
								// value. %3 is not touched, and the literal two-character text
								// "/n" is removed. Start and finish dates are converted from the
								// cell objects here, not from their text.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "II73")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementII73.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%4",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"]).Date.ToShortDateString()).Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("%9",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_CUM_PD"].ToString()).Replace("/n","");
								}
								// Only %1 and %2 (infringement date and time) and %8 (duration)
								// are filled; the literal "/n" is removed.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "R74")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementR74.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								// Same mapping as the II73 block except that %9 is not filled. The
								// four blocks that follow (ID75 to ID78) repeat exactly this
								// mapping with their own templates.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "ID74")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementID74.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%4",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"]).Date.ToShortDateString()).Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "ID75")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementID75.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%4",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"]).Date.ToShortDateString()).Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "ID76")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementID76.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%4",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"]).Date.ToShortDateString()).Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "ID77")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementID77.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%4",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"]).Date.ToShortDateString()).Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "ID78")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementID78.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%4",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"]).Date.ToShortDateString()).Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								// This block and the next three (I07 to I09) fill %1 and %2 with
								// the infringement date and time and %9 with the cumulative value,
								// then remove the literal "/n".
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I06")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI06.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%9",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_CUM_PD"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I07")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI07.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%9",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_CUM_PD"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I08")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI08.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%9",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_CUM_PD"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I09")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI09.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%9",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_CUM_PD"].ToString()).Replace("/n","");
								}
								// %1 and %2 are the infringement date and time and %8 is the
								// duration. The I29, II74, R75 and II75 blocks below use the same
								// mapping.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I28")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI28.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I29")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI29.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I61")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI61.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								// Only the infringement date and time are filled, in %1 and %2.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I62")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI62.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "II74")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementII74.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "R75")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementR75.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "II75")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementII75.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								// The exception-code templates use the "Exception" key prefix.
								// Here %2 and %3 are cell 7 and the column 6 date and %5 is the
								// duration, with %1 and %4 blanked; the E12 and E82 blocks do the
								// same.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E11")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE11.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E12")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE12.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								// Only %2 (cell 7) and %3 (the column 6 date) are filled; the E61,
								// E62 and E64 blocks match this.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E13")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE13.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString());
								}
								// Same mapping as the R73 block: cell 7 and date, start time and
								// date, finish time and date, and the duration in %b.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E31")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE31.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString()).Replace("%7","").Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%9",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"].ToString()).Date.ToShortDateString()).Replace("%a","").Replace("%b",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								// Here %3 is the column 6 date, %4 is cell 7 and %5 is the
								// duration, with %1 and %2 blanked. The E63 block matches this.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E33")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE33.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2","").Replace("%3",date.Date.ToShortDateString()).Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E61")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE61.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString());
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E62")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE62.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString());
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E63")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE63.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2","").Replace("%3",date.Date.ToShortDateString()).Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E64")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE64.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString());
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E81")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE81.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%4",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"]).Date.ToShortDateString()).Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("/n","");
								}
								// The infringement date and time go into %8 and %9; no other
								// placeholder is filled.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E95")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE95.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%8",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%9",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E82")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE82.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								// Column 6 is converted even though this template only receives
								// the duration in %2, so an unparseable cell still throws here.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E83")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE83.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								// %4 gets the column 6 date and %5 gets cell 7, after %1 to %3 are
								// blanked.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E84")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE84.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2","").Replace("%3","").Replace("%4",date.Date.ToShortDateString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString());
								}
								// The sign of the duration picks the template: a leading "-"
								// selects the TitleBackward text and is stripped, and otherwise
								// TitleForward is used. A remaining 3-character value then loses
								// its first character. Example: "-012" splits on '-' into "" and
								// "012", takes "012", selects backward, and then becomes "12". A
								// forward "130" becomes "30" the same way.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E91")
								{
									DateTime date;
									string datetest, actDur;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									actDur = objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString();
									if(actDur.StartsWith("-"))
									{
										actDur = actDur.Split(new Char[] { '-' })[1];
										datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE91.TitleBackward",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture); 

									}else
									{
										datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE91.TitleForward",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture); 
									}

									if(actDur.Length == 3)
									{
										actDur=actDur.Substring(1);
									}
									
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4",actDur);
									
								}
								// The infringement date and time go into %1 and %2; the E14 and
								// E88 blocks below use the same fields.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E86")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE86.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("/n","");
								}
								// The infringement date goes into %3 and the time into %2, with
								// "/n" removed; the E71 block uses the same mapping.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E32")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE32.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E14")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE14.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("/n","");
								}
								// %1 and %2 are the infringement date and time, %3 and %4 the
								// start date and time, %5 the duration, and %6 and %7 the finish
								// date and time. The ED77, ED78 and EI71 blocks match this.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "ED71")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionED71.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"]).Date.ToShortDateString()).Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E71")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE71.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "ED77")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionED77.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"]).Date.ToShortDateString()).Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "ED78")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionED78.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"]).Date.ToShortDateString()).Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "ED79")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionED79.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%4",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%3",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("%7",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"]).Date.ToShortDateString()).Replace("%6",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("/n","");
								}
								// Infringement date and time go into %1 and %2, and the start date
								// and time into %4 and %5.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E87")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE87.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%4",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E88")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE88.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("/n","");
								}
								// No placeholder is filled; the template is written as loaded
								// except for removing "/n".
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E96")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE96.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "EI71")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionEI71.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%3",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"]).Date.ToShortDateString()).Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"]).Date.ToShortDateString()).Replace("%7",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("/n","");
								}
								// The codes ending in "a" have no templates of their own. This
								// block and the three after it reuse the templates of the I22,
								// I28, I29 and E31 codes with the same mappings as those blocks.
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I22a" || objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I24a" || objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I25a")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI22.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("%3","").Replace("%4",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%5",date.Date.ToShortDateString());
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I28a")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI28.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "I29a")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("InfringementI29.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_DT"].ToString()).Date.ToShortDateString()).Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_INF_TM"].ToString()).Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString()).Replace("/n","");
								}
								if(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][5].ToString() == "E31a")
								{
									DateTime date;
									string datetest;						
									date=Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][6].ToString());
									datetest=Siemens.QUARIREX.Fleet.KISCAN.Common.ResourceHandler.GetValue("ExceptionE31.Title",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture);
									strBuilder=datetest.Replace("%1","").Replace("%2",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i][7].ToString()).Replace("%3",date.Date.ToShortDateString()).Replace("%4","").Replace("%5",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_TM"].ToString()).Replace("%6",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_ST_DT"].ToString()).Date.ToShortDateString()).Replace("%7","").Replace("%8",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_TM"].ToString()).Replace("%9",Convert.ToDateTime(objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_FN_DT"].ToString()).Date.ToShortDateString()).Replace("%a","").Replace("%b",objDsDrvInf.Tables["KT_Infringement_letter"].Rows[i]["KF_ACT_DUR"].ToString());
								}
								// The description is the last field of the line, yet its separator
								// is still written, so every line ends with one trailing
								// separator.
								file.Write(strBuilder);
								file.Write(tempindex);
					
							}
							// WriteLine ends the row with the writer's newline, which is
							// Environment.NewLine by default.
							file.WriteLine();	
						}
						if(!bSelectInd)//Only when Infrigement subtype is check 
						{
							// The name switches to the "RptSubInf" key so the header writer
							// produces the sub-infringement headers; this name is passed as plain
							// text, not looked up as a resource.
							rptName = "RptSubInf";
							// An empty line separates the sub-infringement section from the last
							// infringement row.
							file.WriteLine();
							iRows= objDsDrvInf.Tables["KT_Sub_infringement"].Rows.Count;
							iCols= objDsDrvInf.Tables["KT_Sub_infringement"].Columns.Count;	
				
							//write headers
							if(iRows.Equals(0))
							{
								file.WriteLine(ResourceHandler.GetValue("DI.NoHeader",Globals.GetInstance().Culture));	
							}
							else if(iRows !=0)
							{
								file.WriteLine(ResourceHandler.GetValue("DI.Header",Globals.GetInstance().Culture));	
								oDataObj.WriteCSVHeadersDriver(tempindex,rptName,ref file);
							}
							for(int i=0 ; i<iRows ; i++)
							{
			
								// Unlike the main section, every column is written, including
								// column 0, and each as plain ToString text with a separator after
								// it.
								for( int j=0 ;j<iCols; j++)
								{
							
									strData=null;
									strData= objDsDrvInf.Tables["KT_Sub_infringement"].Rows[i][j].ToString();
									file.Write(strData);
									file.Write(tempindex);
								}
								file.WriteLine();	
							}
						}
					
						// Close flushes buffered text and releases the file. It is reached only if
						// every write above completed without throwing.
						file.Close();	
						// The success message appears only after the file has been closed.
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful",Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					}
					else
					{
						// A cancelled dialog returns silently.
						return;
					}
				}			
			}			
			else
			{
				// A non-zero query result is logged and shown as a generic report error; no dialog
				// or file is involved.
				Siemens.QUARIREX.Fleet.KISCAN.Common.Logger.GetInstance().Log("Error in generating CSV file for Driver Infringement  report ","DrvInfringementCSV","UIDriverReportsModule.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),ResourceHandler.GetValue("Global.AppName",Siemens.QUARIREX.Fleet.KISCAN.Common.Globals.GetInstance().Culture),MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}


		#endregion
	}	
}
