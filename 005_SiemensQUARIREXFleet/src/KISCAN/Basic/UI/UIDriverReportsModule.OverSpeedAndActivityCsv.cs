//  UIDriverReports Module
//  Version			: 1.0
//  Date			: July 07 2003
//  Revision Date   : 29/Mar/2005
//  Description		: This Module will be used for Driver Reports
//					  1. Drivers Licence expiry 
//					  2. Driver Overspeeding Protocol
//					  3. Driver Activity Protocol
//					  4. Driver activity Historical protocol
//					  5. Driver chart identification

using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using BribeRix;


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Summary description for UIDriverReports.
	/// </summary>
	public partial class UIDriverReportsModule : System.Windows.Forms.Form
	{
		/// <summary>
		/// This function will be used to create the Crystal Report for 
		/// Driver Overspeeding Protocol
		/// </summary>
		/// <param name="strStDate">Starting date</param>
		/// <param name="strEdDate">Ending date</param>
		/// <param name="strSiteGroup">Site or group</param>
		/// <param name="strDrvList">Drivers List</param>
		/// <param name="strSiteName">Site Code</param>
		/// <param name="rpt">Crystal Report Document</param>

		public int DriverOverSpeedingReport(string strStDate,string strEdDate,string strSiteGroup,string[] strDrvList,string strSiteName,ref rptDriverOverSpeed rpt)
		{
			//Generating the Datatable from the database query
			DataSet dsOverSpeed = new dsDrvOverSpeed();

			// Asks the business layer to fill the typed data set for the chosen dates and drivers;
			// a return value of 0 means the query ran, and any other value takes the error branch
			// further down.
			int iRetVal = new BOReports().GetDriverOverSpeedRpt(strStDate,strEdDate,strDrvList ,ref dsOverSpeed);

			// The method has three outcomes for its caller: 0 when the report is ready, 300 when
			// the query ran but found no rows, and -1 when the query failed. The caller should
			// only show rpt when it gets 0.
			if  (iRetVal == 0)
			{
				//no data found
				if (dsOverSpeed.Tables["Drv_Over_speed"].Rows.Count == 0)
				{				
					// On an empty result the user is told here, so the caller does not need to
					// show its own message for code 300.
					MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);

					// The report is not bound to any data in this case, so rpt is left as the
					// caller passed it in.
					return 300;
				}
				else
				{
					//Generating the Crystal Reports
					rpt.SetDataSource(dsOverSpeed.Tables["Drv_Over_speed"]);
					
					// Depending on strSiteGroup, this gets either the localised "site" label or
					// the "group" label, which is printed before the site name in the header.
					string strRegNo = null;
					// Single quotes are doubled because each formula below is wrapped in single
					// quotes to make a Crystal string literal. A quote left undoubled in the user
					// name or account text would end that literal too early.
					string strUserName = Globals.GetInstance().UserName.Replace("'","''");
					string strAccountDesc = Globals.GetInstance().AccountDesc.Replace("'","''");

					// Only the exact value "S" selects the site label. Any other value, including
					// null, selects the group label.
					if(strSiteGroup=="S")
						strRegNo = ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture);
					else
						strRegNo = ResourceHandler.CrystalGetValue("CrstRpt.Group",Globals.GetInstance().Culture);

					// Builds a single period line, for example "<PeriodFrom> 01.01 <To> 31.01",
					// from the two date strings exactly as the caller passed them.
					string strFromTo;
					strFromTo = ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom",Globals.GetInstance().Culture) + " " + strStDate + " " + ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture) + " " + strEdDate;
					
					//Set Crystal Report Header
					rpt.SummaryInfo.ReportTitle = ResourceHandler.GetValue("DriverReport.DriverOverspeedingProtocol",Globals.GetInstance().Culture);
					// Every header formula is given a quoted literal, so the report shows fixed
					// localised text here rather than values taken from the data.
					rpt.DataDefinition.FormulaFields["CompanyName"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture) + " " + strAccountDesc + "'";
					// The date strings go into the literal as they are, so they must not contain a
					// single quote.
					rpt.DataDefinition.FormulaFields["PeriodFrom"].Text = "'" + strFromTo + "'";
					rpt.DataDefinition.FormulaFields["DriverName"].Text = "'"+ ResourceHandler.CrystalGetValue("DMRC.DriverName",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["DriverCode"].Text = "'" + ResourceHandler.CrystalGetValue("DMRC.DriverCode",Globals.GetInstance().Culture) + "'";
                    rpt.DataDefinition.FormulaFields["AnalysedBy"].Text = "'" + ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture) + " " + strUserName + "'";
					rpt.DataDefinition.FormulaFields["ReportDate"].Text = "'" + ResourceHandler.CrystalGetValue("DTCS.ReportDate",Globals.GetInstance().Culture) + "'";
					// The site or group label and the site name are put together in one literal,
					// for example "<Site> North".
					rpt.DataDefinition.FormulaFields["SiteName"].Text = "'" + strRegNo + " " + strSiteName + "'";
					rpt.DataDefinition.FormulaFields["Page"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["Of"].Text = "'" + ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture) + "'";

					//Set Crystal Report Columns

					rpt.DataDefinition.FormulaFields["BeginDate"].Text = "'" + ResourceHandler.CrystalGetValue("OverSpeed.BeginDate",Globals.GetInstance().Culture)+ "'";
					// Column captions are set the same way as the header. Each one is the
					// localised label for one column of the Drv_Over_speed table.
					rpt.DataDefinition.FormulaFields["BeginTime"].Text = "'" + ResourceHandler.CrystalGetValue("OverSpeed.BeginTime",Globals.GetInstance().Culture) + "'";
					// This caption and the next two end with a space before the closing quote.
					// That space becomes part of the printed caption.
					rpt.DataDefinition.FormulaFields["EndDate"].Text = "'" + ResourceHandler.CrystalGetValue("OverSpeed.EndDate",Globals.GetInstance().Culture) + " '";
					rpt.DataDefinition.FormulaFields["EndTime"].Text = "'" + ResourceHandler.CrystalGetValue("OverSpeed.EndTime",Globals.GetInstance().Culture) + " '";
					rpt.DataDefinition.FormulaFields["Duration"].Text = "'" + ResourceHandler.CrystalGetValue("OverSpeed.Duration",Globals.GetInstance().Culture) + " '";
					rpt.DataDefinition.FormulaFields["VehicleRegNo"].Text = "'" + ResourceHandler.CrystalGetValue("OverSpeed.VehicleRegNo",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["MaxSpeed"].Text = "'" + ResourceHandler.CrystalGetValue("OverSpeed.MaxSpeed",Globals.GetInstance().Culture)+ "'";
                    rpt.DataDefinition.FormulaFields["AvgSpeed"].Text = "'" + ResourceHandler.CrystalGetValue("OverSpeed.AvgSpeed",Globals.GetInstance().Culture) + "'";
					rpt.DataDefinition.FormulaFields["Distance"].Text = "'" + ResourceHandler.CrystalGetValue("OverSpeed.Distance",Globals.GetInstance().Culture)+ "'";
					rpt.DataDefinition.FormulaFields["RecordingPurpose"].Text = "'" + ResourceHandler.CrystalGetValue("OverSpeed.RecordingPurpose",Globals.GetInstance().Culture)+ "'";
					rpt.DataDefinition.FormulaFields["Total"].Text = "'" + ResourceHandler.CrystalGetValue("OverSpeed.Total",Globals.GetInstance().Culture)+ "'";
					// Success. The report now has its data source, its title and all of its
					// formula captions set.
					return 0;
				}
			}
			else
			{
				//Error in generating data for driver over speeding protocol
				Logger.GetInstance().Log("Error in generating Report file for Driver Overspeeding Protocol Report" ,
										 "DriverOverSpeedingReport",
										 "UIDriverReportsModule.cs");
				//Show the Error Message
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),
				ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
				// The failure has already been logged and shown to the user, so the caller only
				// needs to check for -1.
				return -1;
			}				
		}
		/// <summary>
		/// This function will be used to create the CSV File for 
		/// Driver Overspeeding Protocol
		/// </summary>
		/// <param name="strStDate">Starting date</param>
		/// <param name="strEdDate">Ending date</param>
		/// <param name="strRptType">Report type</param>
		/// <param name="strDrvList">Drivers List</param>
		public void DriverOverSpeedCSV(string strStDate,string strEdDate,string strRptType,string[] strDrvList,string strName)
		{
			//Generating the Datatable from the database query
			BOReports boDRO =  new BOReports();
			// Uses the same typed data set and the same query as the Crystal version, so the CSV
			// rows match the printed report.
			DataSet dsOverSpeed = new dsDrvOverSpeed();

			// The BOReports instance is kept in a variable because it is used again later to write
			// the CSV header lines.
			int iRetVal = boDRO.GetDriverOverSpeedRpt(strStDate,strEdDate,strDrvList ,ref dsOverSpeed);

			// A query failure leads to a log entry and an error box. An empty result only shows an
			// information box, and no file dialog is opened.
			if  (iRetVal == 0)
			{
				//No data found
				if (dsOverSpeed.Tables["Drv_Over_speed"].Rows.Count == 0)
				{				
					MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				}
				else
				{
					//Generate the CSV Stream according to the user preference 
					string strHeader = ResourceHandler.GetValue("DriverReport.DriverOverspeedingProtocol",Globals.GetInstance().Culture);
					// The separator comes from the user's FieldSeperator setting. Below, it may be
					// replaced by a comma if the user picks the .csv filter.
					string strSeperator;
					// Convert.ToString turns a missing (null) setting into an empty string, so
					// Trim does not throw here.
					string strEngine =  Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
					strEngine = strEngine.Trim();

					// Only the word "Tab" is turned into a tab character. Any other text is used
					// as the separator exactly as written, for example ";".
					switch (strEngine)
					{
						case("Tab"):
							strEngine = "\t";
							break;
					}

					// If the dialog is cancelled this value is never used.
					strSeperator = strEngine;
					
					//save as options
					SaveFileDialog saveFD = new SaveFileDialog();

					// strName is used as the folder the dialog opens in. RestoreDirectory puts the
					// process working folder back after the dialog closes.
					saveFD.InitialDirectory = strName;
					// The filter has two entries. FilterIndex counts from 1, so 1 means .txt and 2
					// means .csv.
					saveFD.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
					saveFD.FilterIndex = 1 ;
					saveFD.RestoreDirectory = true ;

					// When the user cancels, nothing is written and the method just returns.
					if (saveFD.ShowDialog() == DialogResult.OK )
					{				
						// The filter the user selected decides the separator.
						int iSelIndex = saveFD.FilterIndex;

						// Choosing .csv always uses a comma, even if the setting says something
						// else. Choosing .txt keeps the separator from the setting.
						if (iSelIndex == 2)
						{
							strSeperator = ",";
						}
				
						// The writer is declared outside the try block so that the loop below can
						// use it after it opens.
						StreamWriter csvFile = null;
						try
						{
							// Passing append = false overwrites an existing file. Encoding.UTF8
							// writes a byte order mark at the start of the file.
							csvFile = new StreamWriter(saveFD.FileName.ToString(), false,System.Text.Encoding.UTF8);
						}
							
						catch (Exception ex)
						{
							// If the file cannot be opened, for example because another program
							// has it open, the error is logged, the user sees a "file already
							// open" message, and nothing is written.
							Logger.GetInstance().Log("Error: " + ex.Message,
								"DriverOverSpeedCSV",
								"UIDriverReportsModule.cs");
							MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							// The method ends here without writing a header or any rows.
							return;
						}
						//write the CSV headers
						boDRO.WriteCSVHeadersDriver(strSeperator, strHeader, ref csvFile);
					
						//Generate the CSV Stream
						int iRow = dsOverSpeed.Tables["Drv_Over_speed"].Rows.Count;					
						
						// Writes one line per overspeed record. Fields are separated by
						// strSeperator and there is no separator after the last field.
						for(int j=0;j<iRow;j++)
						{
							//Surname
							csvFile.Write(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Drv_Sur_NM"].ToString());
							// Values are written as they are, with no quoting, so a field that
							// contains the separator will split into two columns.
							csvFile.Write(strSeperator);
							//Firstname
							csvFile.Write(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Drv_Fore_NM"].ToString());
							// The first name follows the surname as its own column.
							csvFile.Write(strSeperator);
							//Drv_Code
							csvFile.Write(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Drv_Code"].ToString());
							// The driver code is the third column.
							csvFile.Write(strSeperator);
							
							//Convert begin and end time into short date
							DateTime dtDt = Convert.ToDateTime(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Begin_Date"].ToString());
							
							//Begin Date
							csvFile.Write(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Sp_Begin_Date"].ToString());
							// The date column comes from Sp_Begin_Date, while the time column
							// below comes from parsing Begin_Date.
							csvFile.Write(strSeperator);
								
							//Begin Time
							csvFile.Write(dtDt.TimeOfDay);
							// TimeOfDay is a TimeSpan, so it is written as hh:mm:ss, for example
							// 14:05:30.
							csvFile.Write(strSeperator);

							// End_Date is parsed with the current culture, in the same way as
							// Begin_Date.
							dtDt = Convert.ToDateTime(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["End_Date"].ToString());

							//End Date
							csvFile.Write(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Sp_End_Date"].ToString());
							// The end date column comes from Sp_End_Date, which matches the begin
							// date column.
							csvFile.Write(strSeperator);
							
							//End Time
							csvFile.Write(dtDt.TimeOfDay);
							// The end time is written in hh:mm:ss form, taken from the parsed
							// End_Date.
							csvFile.Write(strSeperator);

							// strDur holds the Duration column converted from a number of seconds
							// into an h:m:s string.
							string strDur;
	
							#region calculate durn
							// The three parts stay 0 unless the duration is positive.
							int iHr=0;
							int iMM=0; 
							int iSec=0;
							// iTicks is the number of seconds. It is used again further down to
							// work out the distance.
							int iTicks = Convert.ToInt32(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Duration"]);

							// A zero or negative duration is written as a single space, not as
							// 0:0:0.
							if (iTicks > 0)
							{
								// For example, 3725 seconds gives 1 hour. 3725 % 3600 = 125 gives
								// 2 minutes, and 125 % 60 = 5 gives 5 seconds.
								iHr = iTicks/3600;
								iMM = (iTicks %(3600))/60; 
								iSec = (iTicks%(3600))%60;
								// The parts are joined without padding, for example "1:2:5".
								// CommonFunctions.FormatTimeSecString then turns that into the
								// format used in the output.
								strDur = iHr.ToString()+ ":" + iMM.ToString() + ":" + iSec.ToString();     
								strDur = CommonFunctions.FormatTimeSecString(strDur);
							}
							else 
							{
								// A space keeps the column present on the line, so the columns
								// after it do not shift.
								strDur =" "; 
							}
							#endregion
							
							// The duration column is written here.
							csvFile.Write(strDur);
							// The next column is the vehicle registration.
							csvFile.Write(strSeperator);

							// The vehicle registration is written as text.
							csvFile.Write(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Veh_Reg_No"].ToString());
							// The maximum speed column comes next.
							csvFile.Write(strSeperator);
							
							//Max Speed
							string strCheckMetricDist;
							// This setting is read again for every row. Only the exact value "Km"
							// selects whole-number formatting.
							strCheckMetricDist = Convert.ToString(Globals.GetInstance().Settings["Distance"]);

							double dblMaxSpeed;
							dblMaxSpeed = Convert.ToDouble(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Max_Speed"]);

							// With "Km", 87.6 is written as 88. Any other value of the setting
							// writes 87.60.
							if(strCheckMetricDist=="Km")
							{
								csvFile.Write(dblMaxSpeed.ToString("0"));
							}
							else
							{
								// Two decimal places are used for every setting except "Km".
								csvFile.Write(dblMaxSpeed.ToString("0.00"));
							}
							// The average speed column comes next.
							csvFile.Write(strSeperator);

							//Avg Speed
							csvFile.Write(Convert.ToDouble(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Avg_Speed"]).ToString("0.00"));
							// The distance column comes next.
							csvFile.Write(strSeperator);
							//Distance						
							double dblDistance =Convert.ToDouble(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Avg_Speed"]);
							// dblSec holds the distance worked out from the speed and the duration
							// in seconds.
							double dblSec = 0;

							// The distance is only computed when both the speed and the duration
							// are positive. Otherwise 0 is written.
							if (dblDistance > 0 && iTicks>0)
							{
								// Speed times hours: for example, 72 × 1800 s / 3600 = 36.
								dblSec = Math.Round(Convert.ToDouble(dblDistance*iTicks)/3600,2);
								// Convert.ToInt32 rounds to the nearest whole number, with halves
								// going to the even number, so 36.5 is written as 36.
								csvFile.Write(Convert.ToInt32(dblSec));
							}
							else 
				
							{
								// Written when the speed or the duration is not positive.
								csvFile.Write("0");
							}
							// The record purpose is the last column, so no separator follows it.
							csvFile.Write(strSeperator);
							//Record purpose
							csvFile.Write(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Record_PURP"].ToString());
							// The purpose code and its description are joined by a space inside a
							// single column.
							csvFile.Write(" ");
							// The description finishes the row's last column.
							csvFile.Write(dsOverSpeed.Tables["Drv_Over_speed"].Rows[j]["Record_PURP_Desc"].ToString());
							// Ends the row. The loop then moves on to the next record.
							csvFile.WriteLine();
						}

						//close the stream writer
						csvFile.Close();
						//inform the user the CSV was successful saved
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful",Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
					else
					{
						//the user canceled the save as dialog
						return;
					}
			
				}
			}
			else
			{
				//Error in generating data for driver over speeding protocol - inform the user
				Logger.GetInstance().Log("Query For Driver Overspeeding Protocol Failed" ,
										 "DriverOverSpeedCSV",
										 "UIDriverReportsModule.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),
				ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
			}
			
		}


	
		/// <summary>
		/// This function will be used to create the CSV File for 
		/// Driver Activity Protocol
		/// </summary>
		/// <param name="startDate">Starting date</param>
		/// <param name="endDate">Ending date</param>
		/// <param name="rptType">Report type</param>
		/// <param name="strRptName">Report Name</param>
		/// <param name="strDrvList">Driver List</param>
		/// <param name="strName">Initial directory</param>
		public void DriverActivityProtocolCSV(string startDate,string endDate,string rptType,string strRptName ,string[] strDrvList , string strName)
		{
			// An empty driver list stops the method and shows a selection message. No query is
			// run.
			if (strDrvList.Length > 0)
			{
				// The separator is chosen here in the same way as in the overspeed CSV: "Tab"
				// becomes a tab character, and any other text is used as written.
				string strCheckText =  Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
				strCheckText = strCheckText.Trim();
				switch (strCheckText)
				{
					case("Tab"):
						strCheckText = "\t";
						break;
				}

				// This instance runs the query and later also writes the header lines.
				BOReports boDAP =  new BOReports();
				// The typed data set is filled by one of the queries chosen below.
				DataSet ds = new dsDrvActP();				
				// res starts at 0. If neither report name nor any report type matches, no query
				// runs and the method goes on to the row check with ds unchanged.
				int res = 0;	
				// strDrvCode starts as null. Adding a string to null in C# gives that string, so
				// the first code needs no special handling.
				string strDrvCode = null;
				// The report name is compared with localised resource strings, so the caller must
				// pass the text for the current culture.
				if (strRptName.Equals(ResourceHandler.GetValue("DriverReport.DriverActivityProtocol",Globals.GetInstance().Culture)))
				{
					//Reset to convert The Driver into the SQL
					for(int i=0;i<strDrvList.Length;i++)
					{
						// Each code has its single quotes doubled and the codes are joined with
						// commas, for example { "A", "B'C" } gives "A,B''C". A null entry adds
						// nothing, but the comma after it is still added.
						strDrvCode = strDrvCode + (strDrvList[i] == null ? null : strDrvList[i].Replace("'","''"));
						// The last code gets no comma after it.
						if (i != strDrvList.Length - 1)
							strDrvCode = strDrvCode + ",";
					}

					// rptType also holds localised text. It picks which date the activity query
					// filters on.
					if (rptType.Equals(ResourceHandler.GetValue("ActivityDateDR.True",Globals.GetInstance().Culture)))
					{
						// This branch filters on the activity date.
						res = boDAP.GetDriverActivityProtocol(startDate , endDate , strDrvCode , ref ds );
					}
					else if (rptType.Equals(ResourceHandler.GetValue("DateOfChart.True",Globals.GetInstance().Culture)))
					{
						// This branch filters on the date of the chart.
						res = boDAP.GetDriverActivityProtocolDateOfChart(startDate , endDate , strDrvCode , ref ds );
					}
					else if (rptType.Equals(ResourceHandler.GetValue("ReadingDate.True",Globals.GetInstance().Culture)))
					{
						// This branch filters on the date the data was read.
						res = boDAP.GetDriverActivityProtocolReadingDate(startDate , endDate , strDrvCode , ref ds );
					}
				}
				else if (strRptName.Equals(ResourceHandler.GetValue("DriverReport.DriverActivityHistoricalProtocol",Globals.GetInstance().Culture)))
				{
					//Reset to convert The Driver into the SQL
					for(int i=0;i<strDrvList.Length;i++)
					{
						// The driver codes are joined in the same way as for the activity
						// protocol.
						strDrvCode = strDrvCode + (strDrvList[i] == null ? null : strDrvList[i].Replace("'","''"));
						if (i != strDrvList.Length - 1)
							strDrvCode = strDrvCode + ",";
					}

					// For the historical report, rptType is not matched here. It is passed to the
					// query unchanged.
					res = boDAP.GetDriverActHistorical(startDate , endDate, rptType, strDrvCode , ref ds );
				}

				// A non-zero res means the query failed. A zero res with no rows in
				// KT_DRIVER_OVERVIEW shows an information box instead.
				if (res == 0)
				{
					//no data found
					if (ds.Tables["KT_DRIVER_OVERVIEW"].Rows.Count == 0)
					{				
						// No file dialog is shown when there is nothing to export.
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data",Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
					else
					{
					//save as options
						
					SaveFileDialog saveFD = new SaveFileDialog();					
					// The dialog is set up the same way as in the overspeed CSV: filter index 1 is
					// .txt and 2 is .csv.
					saveFD.InitialDirectory = strName;
					saveFD.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
					saveFD.FilterIndex = 1 ;
					// RestoreDirectory puts the working folder back after the dialog closes.
					saveFD.RestoreDirectory = true ;

					// When the user cancels, no file is created.
					if (saveFD.ShowDialog() == DialogResult.OK )
						{
						//set waiting to true
						Cursor.Current = Cursors.WaitCursor;
						// The separator from the setting is used unless the .csv filter is chosen.
						string strSeperator;
					
						// This is the trimmed setting, with "Tab" already turned into a tab
						// character.
						strSeperator = strCheckText;
				
						// The filter the user selected decides whether the separator becomes a
						// comma.
						int iSelIndex = saveFD.FilterIndex;

						// A filter index of 2 means the user chose .csv.
						if (iSelIndex == 2)
						{
							// Choosing .csv always uses a comma, even if the setting says
							// something else.
							strSeperator = ",";
						}
				
						// The writer is opened inside a try block so that a locked file can be
						// reported to the user.
						StreamWriter csvFile = null;
						try
						{
							// The file is overwritten and written as UTF-8 with a byte order mark.
							csvFile = new StreamWriter(saveFD.FileName.ToString(), false,System.Text.Encoding.UTF8);
						}
							
						catch (Exception ex)
						{
							//Cancel waiting
							Cursor.Current = Cursors.Default;
							// The wait cursor is reset first so that the error box is not shown
							// under a busy cursor.
							Logger.GetInstance().Log("Error: " + ex.Message,
								"DriverActivityProtocolCSV",
								"UIDriverReportsModule.cs");
							// The message is shown whatever the cause of the failure was.
							MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture),
								ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
							// Nothing is written when the file cannot be opened.
							return;
						}
						//write the CSV headers
						boDAP.WriteCSVHeadersDriver(strSeperator, strRptName, ref csvFile);
					
						//Generate the CSV Stream
						int iRow = ds.Tables["KT_DRIVER_OVERVIEW"].Rows.Count;	
						// The loop below stops at colCount - 3, so the last two columns of the
						// table are never written directly.
						int colCount = ds.Tables["KT_DRIVER_OVERVIEW"].Columns.Count;
						// strField is reused for each column.
						string strField = null;		
						// Writes one line per driver overview row.
						for(int j=0;j<iRow;j++)
						{
							// Columns are written by position, so the column order of the table
							// decides what goes in each CSV field.
							for (int c=0;c<colCount-2;c++)							
							{
								//Surname
								if (c == 2)
								{
									// Columns 2 and 3 are merged into one field and c is moved
									// forward so column 3 is not written again. With a comma
									// separator the two values are joined with a space, and with
									// any other separator they are joined with a comma.
									if (strSeperator == ",")
									{
										// Both values are read from the same row.
										string strConDrv = ds.Tables[0].Rows[j][c].ToString();
										// Moving c forward here means the for loop continues at
										// column 4.
										c++;
										// For example, "Smith" and "John" become "Smith John".
										strConDrv += ' '+ds.Tables[0].Rows[j][c].ToString();
										// The merged name is written as one field.
										csvFile.Write(strConDrv);
										// The separator follows the merged name field.
										csvFile.Write(strSeperator);
									}
									else
									{
										// This path is for tab and other separators that are not a
										// comma.
										string strConDrv = ds.Tables[0].Rows[j][c].ToString();
										// c is moved forward here as well, so column 3 is skipped
										// by the loop.
										c++;
										// For example, "Smith" and "John" become "Smith,John",
										// which stays as one field when the separator is a tab.
										strConDrv += ','+ds.Tables[0].Rows[j][c].ToString();
										// The merged name is written as one field.
										csvFile.Write(strConDrv);
										// The separator follows the merged name field.
										csvFile.Write(strSeperator);
									}
								}
                                else if (c == 4 || c == 5)
                                {
                                    // Columns 4 and 5 hold whole minutes and are written as hours
                                    // and minutes.
                                    strField = null;                                    
                                    // Hrs and mins stay 0 when the value is DBNull.
                                    int Hrs = 0;
                                    int mins = 0;
                                    // A DBNull value gives an empty string, which is still passed
                                    // to FormatTimeString.
                                    if (ds.Tables[0].Rows[j][c] != DBNull.Value)
                                    {
                                        // For example, 125 minutes gives 2 hours.
                                        Hrs = Convert.ToInt32(ds.Tables[0].Rows[j][c]) / 60;
                                        // 125 % 60 gives 5 minutes.
                                        mins = Convert.ToInt32(ds.Tables[0].Rows[j][c]) % 60;
                                        // The parts are joined without padding, for example "2:5",
                                        // before CommonFunctions.FormatTimeString formats them.
                                        strField = Hrs.ToString() + ':' + mins.ToString();
                                    }
                                    else strField = "";
                                    // The formatted string is what gets written to the file.
                                    strField = CommonFunctions.FormatTimeString(strField);
                                    // The time field is written here.
                                    csvFile.Write(strField);
                                    // The separator follows the time field.
                                    csvFile.Write(strSeperator);									
                                }
								else
								{
									// Every other column is written as its raw text.
									strField = null;
									// ToString turns DBNull into an empty field.
									strField = ds.Tables[0].Rows[j][c].ToString();
									// The raw value is written with no quoting.
									csvFile.Write(strField);
									// The separator follows the raw value.
									csvFile.Write(strSeperator);
									// After the last column that is written directly, one more
									// computed field for average speed is added.
									if (c == colCount - 3)
									{										
										// The average speed stays 0 unless both the total driving
										// time and the distance are present.
										int iAvgSpeed = 0;
                                        // TotDrv is read as "hours:minutes" text.
                                        if (ds.Tables[0].Rows[j]["TotDrv"] != DBNull.Value)
                                        {
                                            // The value is read as text so it can be split into
                                            // hours and minutes.
                                            string strTime = ds.Tables[0].Rows[j]["TotDrv"].ToString();
                                            // The text is split on the colon, with the hours part
                                            // first.
                                            string[] strTotalMin = strTime.Split(':');
                                            // For example, "02:30" gives 2 × 60 + 30 = 150
                                            // minutes.
                                            int totalMin = Convert.ToInt32(strTotalMin[0]) * 60 + Convert.ToInt32(strTotalMin[1]);

                                            // A zero total time is skipped, which avoids dividing
                                            // by zero.
                                            if (totalMin != 0 && ds.Tables[0].Rows[j]["DrvDst"] != DBNull.Value)
                                                iAvgSpeed = Convert.ToInt32(ds.Tables[0].Rows[j]["DrvDst"].ToString()) * 60 / totalMin;
                                        }

                                        // A blank or DBNull distance gives an empty field instead
                                        // of 0.
                                        if (ds.Tables[0].Rows[j]["DrvDst"].ToString() == "" ||
                                            ds.Tables[0].Rows[j]["DrvDst"] == DBNull.Value)
                                        {
                                            // An empty string is written, so the field is left
                                            // blank.
                                            csvFile.Write("");
                                        }
                                        else
                                        {
                                            // For example, 300 distance × 60 / 150 minutes gives
                                            // 120. This is integer division, so any fraction is
                                            // dropped.
                                            csvFile.Write(iAvgSpeed);
                                        }
                                        // The separator follows the computed average speed field.
                                        csvFile.Write(strSeperator);
                                    }
								}
							}
						
							// Ends the row once all the columns have been written.
							csvFile.WriteLine();
						}
					
						//Cancel waiting
						Cursor.Current = Cursors.Default;

						//inform the user the CSV was successful saved
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful",Globals.GetInstance().Culture),
							ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
						//close the stream writer
						csvFile.Close();
					}
					else
					{
						//the user canceled the save as dialog
						return;
					}

					}
				}
				else
				{
					//Cancel waiting
					Cursor.Current = Cursors.Default;

					//Error in generating data for driver activity protocol - inform the user
					Logger.GetInstance().Log("Query For Driver Activity Protocol Failed" ,
						"DriverActivityProtocolCSV",
						"UIDriverReportsModule.cs");
					// The log entry is written and the wait cursor reset before the user sees this
					// error.
					MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture),
						ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
			else
			{
				// Shown when the driver list has no entries.
				MessageBox.Show(ResourceHandler.GetValue("DriverReport.selection",Globals.GetInstance().Culture),
					ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}
	}
}
