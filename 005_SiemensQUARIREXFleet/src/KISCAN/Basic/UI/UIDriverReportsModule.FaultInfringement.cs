/*
 * Builds the driver fault and infringement report in two forms from one data query.
 * DrvFaultInfringement binds the returned tables to a Crystal Reports document and its rptSubFault
 * subreport, then fills the label formulas from localized resources and application settings.
 * DrvFaultInfringementCSV writes the same tables to a text file the user picks. Both call
 * BOReports.GetDrvFaultInfringement into a new dsDrvFaultInf, treat a result of 0 as success, and
 * report failure through the logger and a message box. They share no state: every call queries
 * again and reads user, culture and settings from the Globals instance.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Basic;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer;
using System.Globalization;
using System.Text;


// Class			: UIDriverReportsModule
// Description		: UI layer for Driver Reports  
//					  Generates reports for Driver


namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UIDriverReportsModule:System.Windows.Forms.Form 
	{
		
		// Driver Reports
		public int DrvFaultInfringement(string strStDate, string strEdDate, string[] strDrvList, string strSiteGroup, string strSiteName,bool bSelectInd, ref BribeRix.RptDrvFaultnInfringement rpt)		
		{
			BOReports boReport = new BOReports();	
			int Result=0;
			DataSet dsDrivers = new dsDrvFaultInf();
			// The business layer fills the dataset passed by ref. Any nonzero result skips all
			// binding and goes to the error branch at the end, which returns -1.
			Result=boReport.GetDrvFaultInfringement(strStDate, strEdDate, strDrvList, bSelectInd, ref dsDrivers);

			if (Result == 0)
			{
				//Populate the dataset
				
				int icntSubFaultInf=dsDrivers.Tables["KT_SUB_FAULTINF"].Rows.Count;

				// The main table is bound to the report and the sub table to the subreport named
				// rptSubFault. Every later OpenSubreport call uses that same name.
				rpt.SetDataSource(dsDrivers.Tables["KT_Fault_Infringement"]);
				rpt.OpenSubreport("rptSubFault").SetDataSource(dsDrivers.Tables["KT_SUB_FAULTINF"]);

				//Getting the headerlabel for the report
				string Header=null;
				// Header stays null for any group code other than S or D. In the formula
				// concatenations below a null string becomes empty, so the site line then shows
				// only the site name.
				string ParamRptTitle=null;
				if(strSiteGroup == "S")
					Header =System.Convert.ToString(ResourceHandler.CrystalGetValue("CrstRpt.Site",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture);
				else if (strSiteGroup == "D")
					Header =System.Convert.ToString(ResourceHandler.CrystalGetValue("CrstRpt.Group",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture);

				//Retrieving the CouncilRegulation and AETR setting from ApplicationSetting table
				string strCouncilReg=Globals.GetInstance().Settings["CouncilRegulation"].ToString();
				// CouncilRegulation is compared below as the exact strings 0 to 3, and ChkWTD as
				// TRUE or FALSE in any letter case. Together they choose the ParamRptTitle text.
				string strAETR=Globals.GetInstance().Settings["ChkWTD"].ToString();
				// Single quotes are doubled because each value is placed inside a single-quoted
				// formula string literal below. For example, ab'c becomes ab''c and the formula
				// still parses. A null site name stays null and prints as empty.
				string strAnalyser=Globals.GetInstance().UserName.Replace("'","''");
				string strAccount=Globals.GetInstance().AccountDesc.Replace("'","''");
				string strSite=(strSiteName==null)?null:strSiteName.Replace("'","''");

				// The period text is the localized From label, the start date, the localized To
				// label and the end date, joined by spaces. The dates are used exactly as the
				// caller passed them, and this text feeds both the main report and the subreport.
				string txtPeriod=System.Convert.ToString(ResourceHandler.CrystalGetValue("CrstRpt.PeriodFrom",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture) + " " + strStDate + " " + System.Convert.ToString(ResourceHandler.CrystalGetValue("CrstRpt.To",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture) + " " + strEdDate;
				
				// Selection Text Indicator
				if (bSelectInd==false)
				{
					// With bSelectInd false the report gets SelectionType 1, and building goes on
					// even when the main table is empty.
					rpt.DataDefinition.FormulaFields["SelectionType"].Text = "1";

				}
				else
				{
					rpt.DataDefinition.FormulaFields["SelectionType"].Text = "0";
					// Only when bSelectInd is true does an empty main table stop the report. The
					// user is told there is no data and 300 is returned, which callers can tell
					// apart from success 0 and query failure -1.
					if(dsDrivers.Tables["KT_Fault_Infringement"].Rows.Count==0)
					{

						MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);  
						return 300;
					}
				}
		
				//Selecting the Crystal Report labels.
				rpt.SummaryInfo.ReportTitle=ResourceHandler.GetValue("DriverReport.DriverFaultInfringementGraph",Globals.GetInstance().Culture);

				// Each formula text is a string expression: label and value are each wrapped in
				// single quotes and joined with + ' ' +. For example, 'Company' + ' ' + 'Acct'
				// renders as Company Acct.
				rpt.DataDefinition.FormulaFields["CompanyName"].Text="'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("CrstRpt.CompanyName",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture)+"' + ' ' + '"+strAccount+"'";
				rpt.DataDefinition.FormulaFields["From"].Text="'"+ txtPeriod +"'";
				rpt.DataDefinition.FormulaFields["cntInfringement"].Text="'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIG.NoInfringements",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture) +"'";
				rpt.DataDefinition.FormulaFields["cntEvents"].Text="'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIG.NoEvents",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture) +"'";
				rpt.DataDefinition.FormulaFields["cntFaults"].Text="'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIG.NoFaults",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture)+"'";
				rpt.DataDefinition.FormulaFields["cntOverspeed"].Text="'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIG.NoOverspeed",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture) +"'";
				rpt.DataDefinition.FormulaFields["AnalysedBy"].Text="'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("CrstRpt.AnalysedBy",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture)+"' + ' '+ '"+strAnalyser+"'";
		
				//Select the Analysis Report format depending on the AETR and Council regulation
				if (strAETR.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCouncilReg.Equals("3"))
					ParamRptTitle =System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIGWT.AETRAccord",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture);
				else if (strAETR.ToUpper(CultureInfo.InvariantCulture).Equals("FALSE") && strCouncilReg.Equals("3"))
					ParamRptTitle =System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIGUWT.AETRAccord",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture);
				// The three chains are independent, but the regulation code differs between them,
				// so at most one assignment runs. For example, ChkWTD true and CouncilRegulation 2
				// picks DFIGWT.RegulationECWD2009. For any other combination ParamRptTitle stays
				// null and ReportA shows only its label.
				if (strAETR.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCouncilReg.Equals("2"))
					ParamRptTitle =System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIGWT.RegulationECWD2009",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture);
				else if (strAETR.ToUpper(CultureInfo.InvariantCulture).Equals("FALSE") && strCouncilReg.Equals("2"))
					ParamRptTitle =System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIGUWT.RegulationECWD2009",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture);
				if (strAETR.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCouncilReg.Equals("1"))
					ParamRptTitle =System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIGWT.RegulationEC",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture);
				else if (strAETR.ToUpper(CultureInfo.InvariantCulture).Equals("TRUE") && strCouncilReg.Equals("0"))
					ParamRptTitle =System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIGWT.RegulationEEC",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture);
				else if (strAETR.ToUpper(CultureInfo.InvariantCulture).Equals("FALSE") && strCouncilReg.Equals("1"))
					ParamRptTitle =System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIGUWT.RegulationEC",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture);
				else if (strAETR.ToUpper(CultureInfo.InvariantCulture).Equals("FALSE") && strCouncilReg.Equals("0"))
					ParamRptTitle =System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIGUWT.RegulationEEC",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture);
			
				rpt.DataDefinition.FormulaFields["ReportA"].Text="'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIG.ReportAnaylised",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture) +"' + ' '+ '"+ParamRptTitle+"'";
				rpt.DataDefinition.FormulaFields["RDate"].Text = "'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("CrstRpt.Date",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture) +"'";
				rpt.DataDefinition.FormulaFields["Site"].Text = "'"+ Header +"' +' ' + '"+strSite+"'";
				rpt.DataDefinition.FormulaFields["Page"].Text = "'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("LAP.Page",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture)+"'";
				rpt.DataDefinition.FormulaFields["Of"].Text = "'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("LAP.Of",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture)+"'";
							
				// OpenSubreport is called again for each formula, each time naming the rptSubFault
				// subreport that was bound earlier.
				rpt.OpenSubreport("rptSubFault").DataDefinition.FormulaFields["PeriodFrom"].Text = "'"+ txtPeriod +"'";
				rpt.OpenSubreport("rptSubFault").DataDefinition.FormulaFields["Site"].Text = "'"+ Header+"' + ' '+ '"+strSite+"'";
			
				// The sub table row count was taken before binding. With no rows only the NoDriver
				// caption is set; otherwise the driver column captions and header are set instead.
				if (icntSubFaultInf.Equals(0))
				{
					rpt.OpenSubreport("rptSubFault").DataDefinition.FormulaFields["NoDriver"].Text = "'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIG.NoDriver",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture)+"'";
				}
				else
				{
					rpt.OpenSubreport("rptSubFault").DataDefinition.FormulaFields["DriverName"].Text = "'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("DMRC.DriverNM",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture)+"'";
					rpt.OpenSubreport("rptSubFault").DataDefinition.FormulaFields["DriverCode"].Text = "'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("DMRC.DriverCd",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture) +"'";
					rpt.OpenSubreport("rptSubFault").DataDefinition.FormulaFields["Header"].Text = "'"+ System.Convert.ToString(ResourceHandler.CrystalGetValue("DFIG.Header",Globals.GetInstance().Culture), System.Globalization.CultureInfo.InvariantCulture) +"'";
				}
				// On success rpt is left bound and labelled for the caller; nothing here displays
				// it.
				return 0;
			}
			else
			{
				// The message and source names are fixed. No exception detail exists at this point
				// because the business call only returns a code.
				Logger.GetInstance().Log("Query For Driver  Fault Infringement Graph Protocol Report Failed","DrvFaultInfringement","UIDriverReportsModule.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);  
				return -1;
			}
		}


		//Driver fault and infringement report To CSV File
		public void DrvFaultInfringementCSV(string strStDate, string strEdDate, string[] strDrvList, string strName,bool bSelectInd)
		{
			BOReports boReport = new BOReports();
			DataSet dsDriversFaultInf = new dsDrvFaultInf() ;
			int Result=0;
			// This is the same query as the report. Unlike the report, an empty main table always
			// ends the export with the no-data message, whatever bSelectInd is.
			Result=boReport.GetDrvFaultInfringement(strStDate, strEdDate, strDrvList, bSelectInd, ref dsDriversFaultInf);
			if (Result == 0)
			{
				// To display the message if no data found
				if(dsDriversFaultInf.Tables["KT_Fault_Infringement"].Rows.Count==0)
				{
					MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);  
					return;
				}		
			
				// The localized report title is passed to WriteCSVHeadersDriver for the main
				// table's header row; it is not the output file name.
				string FileName=ResourceHandler.GetValue("DriverReport.DriverFaultInfringementGraph",Globals.GetInstance().Culture);
				//Getting the separator for the CSV File
				string strSeparator = Convert.ToString(Globals.GetInstance().Settings["FieldSeperator"]);
				// The setting is trimmed and only the word Tab is translated. Any other value,
				// such as ; or |, is used literally as the separator.
				strSeparator = strSeparator.Trim();

				switch( strSeparator)
				{
					case "Tab":
						strSeparator = "\t";
						break;
				}
			
				SaveFileDialog objFileDialog1 = new SaveFileDialog();

				//The initial directory and filter
				objFileDialog1.InitialDirectory = strName;
				// FilterIndex is 1-based: 1 is the .txt entry and 2 the .csv entry. Choosing .csv
				// overrides the configured separator with a comma.
				objFileDialog1.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
				objFileDialog1.FilterIndex = 1 ;
				objFileDialog1.RestoreDirectory = true;

				// Cancelling the dialog returns without writing anything or showing a message.
				if (objFileDialog1.ShowDialog() == DialogResult.OK)
				{
					int nFilterIndex = objFileDialog1.FilterIndex;
					if (nFilterIndex ==2)
					{
						strSeparator = ",";
					}
  
					System.IO.StreamWriter objectStreamWriter = null;
					try 
					{
						// Passing false for append overwrites an existing file, and Encoding.UTF8
						// writes a byte order mark. If the file cannot be opened, for example
						// because another program holds it, the error is logged, the file-open
						// message is shown and nothing is written.
						objectStreamWriter = new System.IO.StreamWriter(objFileDialog1.FileName,false, Encoding.UTF8);
					}
					catch (Exception e)
					{
						Logger.GetInstance().Log("Error: " + e.Message,"DrvFaultInfringementCSV","UIDriverReportsModule.cs");
						MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen",Globals.GetInstance().Culture), 
										ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
										MessageBoxButtons.OK, 
										MessageBoxIcon.Error); 
						return;
					}
					
					//To Write the Column Headers to the file
					boReport.WriteCSVHeadersDriver (strSeparator, FileName, ref objectStreamWriter);
					
					//To Populate the Row values into the CSV file 
					int iFaultInf=-1,icr=-1;
					string strValues=null;
						
					// Rows are written cell by cell with the separator after every written cell,
					// including the last, so each line ends with a separator.
					icr= dsDriversFaultInf.Tables["KT_Fault_Infringement"].Rows.Count;	
					int jcr= dsDriversFaultInf.Tables["KT_Fault_Infringement"].Columns.Count;
					int i=0,j=0;
					for (;i<icr;i++)
					{
						for(j=0;j<jcr;j++)
						{
							strValues =null;
							// Columns not written to the CSV file
							switch (j)
							{
								// Columns 0, 8, 9 and 10 of the main table are skipped by index.
								// With 12 columns, for example, columns 1 to 7 and 11 are written.
								// Changing the dataset's column order changes which data is
								// dropped.
								case 0:
								case 8:
								case 9:
								case 10:
									continue;
								default:
									break;
							}

							// The cell value is written as its ToString text; a DBNull cell
							// becomes an empty string.
							strValues=dsDriversFaultInf.Tables["KT_Fault_Infringement"].Rows[i][j].ToString();
							objectStreamWriter.Write(strValues);						
							objectStreamWriter.Write(strSeparator);
						}
						objectStreamWriter.WriteLine();
					}

					// The sub table is appended after a blank line only when bSelectInd is false.
					// When it is true the file holds only the main table.
					if (bSelectInd==false)
					{
						// FileName now names the sub table's header set for the
						// WriteCSVHeadersDriver call below.
						FileName="RptSubFaultInf";
						objectStreamWriter.WriteLine();	

						iFaultInf = dsDriversFaultInf.Tables["KT_SUB_FAULTINF"].Rows.Count;
						// icr is reused here to hold the sub table's column count.
						icr= dsDriversFaultInf.Tables["KT_SUB_FAULTINF"].Columns.Count;
						if(iFaultInf.Equals(0))
						{
							// With no sub rows only the localized NoDriver text is written, and
							// the loop below runs zero times.
							objectStreamWriter.WriteLine(ResourceHandler.GetValue("DFIG.NoDriver",Globals.GetInstance().Culture));
						}
						else if(iFaultInf!=0)
						{
							// For the Header of the sub Report
							objectStreamWriter.WriteLine(ResourceHandler.GetValue("DFIG.Header",Globals.GetInstance().Culture));
							boReport.WriteCSVHeadersDriver (strSeparator, FileName, ref objectStreamWriter);
						}
					
						for (i=0;i<iFaultInf;i++)
						{
							for(j=0;j<icr;j++)
							{
								strValues =null;
								// Columns not written to the CSV file
								switch (j)
								{
									// Sub table columns 0 and 4 to 9 are skipped, so with ten
									// columns only columns 1 to 3 are written.
									case 0:
									case 4:
									case 5:
									case 6:
									case 7:
									case 8:
									case 9:
										continue;
									default:
										break;
								}

								strValues=dsDriversFaultInf.Tables["KT_SUB_FAULTINF"].Rows[i][j].ToString();
								objectStreamWriter.Write(strValues);						
								objectStreamWriter.Write(strSeparator);
							}
							objectStreamWriter.WriteLine();
						}
					}
					
					// Closing flushes the buffered output. The success message is shown only after
					// every row has been written.
					objectStreamWriter.Close();
					MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful",Globals.GetInstance().Culture), 
									ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), 
									MessageBoxButtons.OK, 
									MessageBoxIcon.Asterisk);

				}//if for SaveFileDialog
				else
				{
					return;
				}
			}
			else
			{
				Logger.GetInstance().Log("Error in generating CSV file for Driver Fault Infringement Graph report ","DrvFaultInfringementCSV","UIDriverReportsModule.cs");
				MessageBox.Show(ResourceHandler.GetValue("Reports.Error",Globals.GetInstance().Culture), ResourceHandler.GetValue("Global.AppName",Globals.GetInstance().Culture), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}//End of DrvFaultInfringementCSV()

	}//CLASS
}
