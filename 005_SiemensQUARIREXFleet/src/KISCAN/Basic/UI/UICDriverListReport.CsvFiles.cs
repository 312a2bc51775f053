/*
 * Exports three driver reports of the form to delimited text files: a daily driver activity
 * protocol, a driver group list and a driver list. Each method gets a DataSet from the
 * business-layer object boReports and lets the user pick a file through a SaveFileDialog. It then
 * writes a header block through boReports.WriteCSVHeadersDriver and writes the rows field by
 * field, with the separator after every field. The separator comes from the caller unless the user
 * picks the second (.csv) filter, which forces a comma. Name columns are merged into one field,
 * and some coded columns are replaced by localized texts from ResourceHandler.
 */
using System;
using System.Globalization;
using System.Text;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer;
using Siemens.QUARIREX.Fleet.DORLEVAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	public partial class UICDriverListReport : Form
	{
		#region Private Functions

		/// <summary>
		/// On click of csv button of Daily Driver Activity Protocol Report
		/// </summary>
		/// <param name="strField"></param>
		/// <param name="strName"></param>
		private void DailyDrvActProtocol(string strField, string strName)
		{
			// These three localized labels are compared with the date-format combo text to choose
			// which business-layer query runs, so the combo must show one of these exact strings.
			string activity = ResourceHandler.GetValue("ActivityDateDR.True", Globals.GetInstance().Culture);
			string dateOfChart = ResourceHandler.GetValue("DateOfChart.True", Globals.GetInstance().Culture);
			string readingDate = ResourceHandler.GetValue("ReadingDate.True", Globals.GetInstance().Culture);

			string strSelective = m_iSiteID.ToString();
			string type = m_strType;

			SaveFileDialog saveFileDialog = new SaveFileDialog();

			saveFileDialog.InitialDirectory = strName;
			saveFileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.RestoreDirectory = true;

			DataSet dataSet = new DataSet();

			String dateFormat = m_cboDateFormat.Text;
			int iReturn = 0;
			int len = strDriverName.Length;
			bool isLast = false;
			bool isIndividual = m_optIndividual.Checked;

			// Calls the business layer once for each entry of strDriverName, passing the index i
			// and the full arrays; with three drivers the calls get i = 0, 1, 2 and isLast false,
			// false, true.
			for (int i = 0; i < strDriverName.Length; i++)
			{
				if (dateFormat.Equals(activity))
				{
					// The two branches differ only in isLast, which is true exactly when len == i
					// + 1.
					if (len.Equals(i + 1))
					{
						isLast = true;
						iReturn = boReports.GetDailyDriverActivityProtocol(strSelective, m_strType, i, startDate, endDate, strDriverName, strDriverDate, strDriverChartCode, strDriverIdNumber, dateFormat, isLast, isIndividual, out dataSet);
					}
					else
					{
						isLast = false;
						iReturn = boReports.GetDailyDriverActivityProtocol(strSelective, m_strType, i, startDate, endDate, strDriverName, strDriverDate, strDriverChartCode, strDriverIdNumber, dateFormat, isLast, isIndividual, out dataSet);
					}

				}
				else if (dateFormat.Equals(dateOfChart))
				{
					if (len.Equals(i + 1))
					{
						isLast = true;
						iReturn = boReports.GetDailyDriverDateOfChart(strSelective, m_strType, i, startDate, endDate, strDriverName, strDriverDate, strDriverChartCode, strDriverIdNumber, dateFormat, isLast, isIndividual, out dataSet);
					}
					else
					{
						isLast = false;
						iReturn = boReports.GetDailyDriverDateOfChart(strSelective, m_strType, i, startDate, endDate, strDriverName, strDriverDate, strDriverChartCode, strDriverIdNumber, dateFormat, isLast, isIndividual, out dataSet);
					}
				}
				else if (dateFormat.Equals(readingDate))
				{
					if (len.Equals(i + 1))
					{
						isLast = true;
						iReturn = boReports.GetDailyDriverReadingDate(strSelective, m_strType, i, startDate, endDate, strDriverName, strDriverDate, strDriverChartCode, strDriverIdNumber, dateFormat, isLast, isIndividual, out dataSet);
					}
					else
					{
						isLast = false;
						iReturn = boReports.GetDailyDriverReadingDate(strSelective, m_strType, i, startDate, endDate, strDriverName, strDriverDate, strDriverChartCode, strDriverIdNumber, dateFormat, isLast, isIndividual, out dataSet);
					}
				}
				// A non-zero return stops further calls and leads to the error branch below; the
				// dataSet read afterwards is whatever the last call assigned to its out parameter.
				if (iReturn != 0)
				{
					break;
				}
			}
			if (iReturn == 0)
			{
				// Individual mode checks only V_DDAP2, while group mode stops only when both
				// V_DDAP2 and V_DDAP21 are empty, because the second section written below can
				// still have rows.
				if (dataSet.Tables["V_DDAP2"].Rows.Count == 0)
				{
					if (isIndividual)
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data", Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
										MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					else if (dataSet.Tables["V_DDAP21"].Rows.Count == 0)
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ResourceHandler.GetValue("DriverReport.Data", Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
										MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}

				// The dialog is shown only after the data is fetched and found non-empty;
				// cancelling it ends the method without writing anything or showing a message.
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					// FilterIndex is 1-based: 1 is the .txt filter and keeps the caller's
					// separator, 2 is the .csv filter and forces a comma.
					int right = saveFileDialog.FilterIndex;

					if (right == 2)
					{
						strField = ",";
					}

					StreamWriter streamWriter = null;

					try
					{
						// false overwrites any existing file, and Encoding.UTF8 writes a byte
						// order mark first; if opening fails, the exception is logged and the user
						// gets the file-already-open message.
						streamWriter = new StreamWriter(saveFileDialog.FileName, false, Encoding.UTF8);
					}
					catch (Exception ex)
					{
						Cursor.Current = Cursors.Default;
						Logger.GetInstance().Log("Error: " + ex.Message, "DailyDrvActProtocol", "UICDriverListReport.cs");
						MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
											ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
											MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}


					// The header block depends on the report type text currently shown in
					// m_cboDriverReportType.
					boReports.WriteCSVHeadersDriver(strField, m_cboDriverReportType.Text, ref streamWriter);

					int intActivity = dataSet.Tables["V_DDAP2"].Rows.Count;
					// Columns are mapped by position below, so V_DDAP2 must keep the date at 0,
					// the name parts at 1 and 2, the driving status code at 12 and slot, driving
					// status and card status at 20 to 22.
					int intSlot = dataSet.Tables["V_DDAP2"].Columns.Count;
					string writtenText = null;
					Object obj = null;

					// The localized texts are looked up once here instead of once per row.
					string DriverSlot = ResourceHandler.GetValue("Slot.Driver", Globals.GetInstance().Culture);
					string CodriverSlot = ResourceHandler.GetValue("Slot.Codriver", Globals.GetInstance().Culture);
					string singleDrivingStatus = ResourceHandler.GetValue("DrivingStatus.Single", Globals.GetInstance().Culture);
					string doubleDrivingStatus = ResourceHandler.GetValue("DrivingStatus.Double", Globals.GetInstance().Culture);
					string insertedCardStatus = ResourceHandler.GetValue("CardStatus.Inserted", Globals.GetInstance().Culture);
					string notInsertedCardStatus = ResourceHandler.GetValue("CardStatus.Not Inserted", Globals.GetInstance().Culture);
					string DriverAbbr = ResourceHandler.GetValue("DDAP.DrivingAbbr", Globals.GetInstance().Culture);
					string ActiveAbbr = ResourceHandler.GetValue("DDAP.ActiveAbbr", Globals.GetInstance().Culture);
					string PassiveAbbr = ResourceHandler.GetValue("DDAP.PassiveAbbr", Globals.GetInstance().Culture);
					string RestAbbr = ResourceHandler.GetValue("DDAP.RestAbbr", Globals.GetInstance().Culture);

					for (int i = 0; i < intActivity; i++)
					{
						for (int j = 0; j < intSlot; j++)
						{
							// A DBNull date writes neither text nor separator, so that line has
							// one field fewer than the others.
							if (j == 0) //Date
							{
								writtenText = null;
								obj = dataSet.Tables["V_DDAP2"].Rows[i][j];
								if (obj != DBNull.Value)
								{
									// The value is turned into a string and parsed back with the
									// current culture before CommonFunctions.DateToString formats
									// it.
									DateTime val = Convert.ToDateTime(dataSet.Tables["V_DDAP2"].Rows[i][j].ToString());
									writtenText = CommonFunctions.DateToString(val);
									streamWriter.Write(writtenText);
									streamWriter.Write(strField);
								}
							}
							else if (j == 1) //Last Name 
							{
								// Columns 1 and 2 become one field, and j++ consumes column 2 so
								// the loop resumes at 3; with a comma separator "Smith" and "John"
								// give "Smith John," so the comma does not split the name, and
								// with ";" they give "Smith,John;".
								if (strField == ",")
								{
									string tempText = dataSet.Tables["V_DDAP2"].Rows[i][j].ToString();
									j++;
									tempText += " " + dataSet.Tables["V_DDAP2"].Rows[i][j].ToString();
									writtenText = null;
									writtenText = tempText;
									streamWriter.Write(writtenText);
									streamWriter.Write(strField);
								}
								else
								{
									string tempText = dataSet.Tables["V_DDAP2"].Rows[i][j].ToString();
									j++;
									tempText += "," + dataSet.Tables["V_DDAP2"].Rows[i][j].ToString();
									writtenText = null;
									writtenText = tempText;
									streamWriter.Write(writtenText);
									streamWriter.Write(strField);
								}
							}
							else if (j == 12) //Driving Status 
							{
								writtenText = null;
								// The trimmed code is compared case-insensitively with D, A, P and
								// R; any other value leaves writtenText null, which writes
								// nothing, so only the separator appears.
								string writable = dataSet.Tables["V_DDAP2"].Rows[i][j].ToString().Trim();

								if (writable.ToUpper(CultureInfo.InvariantCulture) == "D")
								{
									writtenText = DriverAbbr;
								}
								if (writable.ToUpper(CultureInfo.InvariantCulture) == "A")
								{
									writtenText = ActiveAbbr;
								}
								if (writable.ToUpper(CultureInfo.InvariantCulture) == "P")
								{
									writtenText = PassiveAbbr;
								}
								if (writable.ToUpper(CultureInfo.InvariantCulture) == "R")
								{
									writtenText = RestAbbr;
								}
								streamWriter.Write(writtenText);
								streamWriter.Write(strField);
							}
							else if (j == 20) //KF_SLOT 
							{
								// Columns 20 to 22 are read by column name rather than by j; the
								// comparison is trimmed and case-insensitive, so " codrv "
								// matches, and an unmatched value gives an empty field.
								if (dataSet.Tables["V_DDAP2"].Rows[i]["KF_SLOT"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "DRIVER")
								{
									streamWriter.Write(DriverSlot);
									streamWriter.Write(strField);
								}
								else if (dataSet.Tables["V_DDAP2"].Rows[i]["KF_SLOT"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "CODRIVER" ||
									dataSet.Tables["V_DDAP2"].Rows[i]["KF_SLOT"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "CODRV")
								{
									streamWriter.Write(CodriverSlot);
									streamWriter.Write(strField);
								}
								else
								{
									streamWriter.Write("");
									streamWriter.Write(strField);
								}
							}
							else if (j == 21) //KF_DRIVING_STATUS 
							{
								// Only SINGLE and DOUBLE are translated; anything else, including
								// DBNull, gives an empty field.
								if (dataSet.Tables["V_DDAP2"].Rows[i]["KF_DRIVING_STATUS"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "SINGLE")
								{
									streamWriter.Write(singleDrivingStatus);
									streamWriter.Write(strField);
								}
								else if (dataSet.Tables["V_DDAP2"].Rows[i]["KF_DRIVING_STATUS"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "DOUBLE")
								{
									streamWriter.Write(doubleDrivingStatus);
									streamWriter.Write(strField);
								}
								else
								{
									streamWriter.Write("");
									streamWriter.Write(strField);
								}
							}
							else if (j == 22) //KF_CARD_STATUS
							{
								// "NOT INSERTED" has to match including its inner space.
								if (dataSet.Tables["V_DDAP2"].Rows[i]["KF_CARD_STATUS"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "INSERTED")
								{
									streamWriter.Write(insertedCardStatus);
									streamWriter.Write(strField);
								}
								else if (dataSet.Tables["V_DDAP2"].Rows[i]["KF_CARD_STATUS"].ToString().Trim().ToUpper(CultureInfo.InvariantCulture) == "NOT INSERTED")
								{
									streamWriter.Write(notInsertedCardStatus);
									streamWriter.Write(strField);
								}
								else
								{
									streamWriter.Write("");
									streamWriter.Write(strField);
								}

							}
							else if (j == 23) //KF_COMMENTS
							{
								//nothing to be written
							}
							else
							{
								// Every remaining column is written via ToString(), so DBNull
								// becomes an empty field; values are written without quoting or
								// escaping.
								writtenText = null;
								writtenText = dataSet.Tables["V_DDAP2"].Rows[i][j].ToString();
								streamWriter.Write(writtenText);
								streamWriter.Write(strField);
							}
						}
						// Every field, the last included, is followed by the separator, so each
						// line ends with a trailing separator.
						streamWriter.WriteLine();
					}

					// This value is passed to WriteCSVHeadersDriver as the report type, selecting
					// the header for the second section.
					string strEmptyReport = "NoChartsMissing";

					// The blank line separates the sections; in individual mode the file ends
					// here.
					streamWriter.WriteLine();
					if (!isIndividual)
					{
						streamWriter.WriteLine(ResourceHandler.GetValue("DMRC.NoChartsNotMissing", Globals.GetInstance().Culture));

						// The second section lists the rows of V_DDAP21 under a localized heading
						// line.
						intActivity = dataSet.Tables["V_DDAP21"].Rows.Count;
						intSlot = dataSet.Tables["V_DDAP21"].Columns.Count;

						// The two checks cover zero and non-zero counts, so exactly one header is
						// written: "EmptyReport" when there are no rows, "NoChartsMissing"
						// otherwise.
						if (intActivity.Equals(0))
						{
							strEmptyReport = "EmptyReport";
							boReports.WriteCSVHeadersDriver(strField, strEmptyReport, ref streamWriter);
						}
						if (intActivity != 0)
						{
							strEmptyReport = "NoChartsMissing";
							boReports.WriteCSVHeadersDriver(strField, strEmptyReport, ref streamWriter);
						}

						string writtenData = null;

						for (int i = 0; i < intActivity; i++)
						{
							for (int j = 0; j < intSlot; j++)
							{
								writtenData = null;

								// In V_DDAP21 the name parts are columns 0 and 1, merged the same
								// way as in the first section.
								if (j == 0) //Last Name 
								{
									if (strField == ",")
									{
										writtenData = dataSet.Tables["V_DDAP21"].Rows[i][j].ToString();
										j++;
										writtenData += " " + dataSet.Tables["V_DDAP21"].Rows[i][j].ToString();
										streamWriter.Write(writtenData);
										streamWriter.Write(strField);
									}
									else
									{
										writtenData = dataSet.Tables["V_DDAP21"].Rows[i][j].ToString();
										j++;
										writtenData += "," + dataSet.Tables["V_DDAP21"].Rows[i][j].ToString();
										streamWriter.Write(writtenData);
										streamWriter.Write(strField);
									}

								}
								else
								{
									writtenData = dataSet.Tables["V_DDAP21"].Rows[i][j].ToString();
									streamWriter.Write(writtenData);
									streamWriter.Write(strField);
								}
							}
							streamWriter.WriteLine();
						}
					}

					Cursor.Current = Cursors.Default;

					// Close flushes the buffered text, so the file is complete on disk before the
					// success message appears.
					streamWriter.Close();

					MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful", Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
										MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
			{
				// Reached when a business-layer call returned non-zero; the save dialog was never
				// shown, so no file has been written.
				Cursor.Current = Cursors.Default;
				Logger.GetInstance().Log("Error in generating CSV for Daily Driver Activity Protocol Report", "DailyDrvActProtocol", "UICDriverListReport.cs");

				MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVError", Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
										MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}


		/// <summary>
		/// On click of csv button of Driver Group List Report
		/// </summary>
		/// <param name="strField"></param>
		/// <param name="strName"></param>
		private void DrvGpLstRpt(string strField, string strName)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();

			saveFileDialog.InitialDirectory = strName;
			saveFileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.RestoreDirectory = true;

			// This method asks for the file before fetching data, so the chosen file is created or
			// truncated even when the fetch later fails.
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;
				int right = saveFileDialog.FilterIndex;

				if (right == 2)
				{
					strField = ",";
				}

				StreamWriter streamWriter = null;

				try
				{
					streamWriter = new StreamWriter(saveFileDialog.FileName, false, Encoding.UTF8);
				}
				catch (Exception ex)
				{
					Cursor.Current = Cursors.Default;
					Logger.GetInstance().Log("Error: " + ex.Message, "DrvGpLstRpt", "UICDriverListReport.cs");
					MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
										MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}

				// The dsDrvGpRpt instance is passed by ref and filled by GetCDriverGpList from the
				// report type and site id.
				DataSet dataSet = new dsDrvGpRpt();

				int iReturn = boReports.GetCDriverGpList(m_strType, m_iSiteID, ref dataSet);

				if (iReturn == 0)
				{
					boReports.WriteCSVHeadersDriver(strField, m_cboDriverReportType.Text, ref streamWriter);
					// Counts come from KT_DRIVER_CONFIG_GROUP while values are read from
					// Tables[0], so that table has to be the first one in the DataSet.
					int intRow = dataSet.Tables["KT_DRIVER_CONFIG_GROUP"].Rows.Count;
					int intColumn = dataSet.Tables["KT_DRIVER_CONFIG_GROUP"].Columns.Count;
					string writtenText = null;

					for (int i = 0; i < intRow; i++)
					{
						for (int j = 0; j < intColumn; j++)
						{

							// Column 0 is written as is, then columns 1 and 2 are merged into one
							// field as in the activity protocol, with j++ skipping column 2.
							if (j == 1) //Last Name 
							{
								if (strField == ",")
								{
									string tempText = dataSet.Tables[0].Rows[i][j].ToString();
									j++;
									tempText += " " + dataSet.Tables[0].Rows[i][j].ToString();
									streamWriter.Write(tempText);
									streamWriter.Write(strField);
								}
								else
								{
									string tempText = dataSet.Tables[0].Rows[i][j].ToString();
									j++;
									tempText += "," + dataSet.Tables[0].Rows[i][j].ToString();
									streamWriter.Write(tempText);
									streamWriter.Write(strField);
								}
							}
							else if (j == 4) //Remarks 
							{
								// Column 4 is skipped with no separator, so each line has one
								// field fewer than the table has columns.
								continue;
							}
							else
							{
								writtenText = null;
								writtenText = dataSet.Tables[0].Rows[i][j].ToString();
								streamWriter.Write(writtenText);
								streamWriter.Write(strField);

							}
						}
						streamWriter.WriteLine();
					}
					Cursor.Current = Cursors.Default;

					MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful", Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
										MessageBoxButtons.OK, MessageBoxIcon.Information);
					// The writer is closed only after the user dismisses the success message,
					// which is when the remaining buffered text is flushed.
					streamWriter.Close();

				}
				else
				{
					// On a non-zero return nothing has been written yet, so closing leaves an
					// empty file at the chosen path.
					streamWriter.Close();
					Cursor.Current = Cursors.Default;
					Logger.GetInstance().Log("Error in generating CSV for Driver Group List Report", "DrvGpLstRpt", "UICDriverListReport.cs");

					MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVError", Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
										MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}


		/// <summary>
		/// On click of csv button of Driver List Report
		/// </summary>
		/// <param name="strField"></param>
		/// <param name="strName"></param>
		private void DrvLstRpt(string strField, string strName)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();

			saveFileDialog.InitialDirectory = strName;
			saveFileDialog.Filter = "txt files (*.txt)|*.txt|txt files (*.csv)|*.csv";
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.RestoreDirectory = true;

			// The site id and the text of the start and end date boxes are the query arguments;
			// the dates are passed on as text.
			string strSelective = null;
			string startDate = m_txtStartDate.Text;
			string endDate = m_txtEndDate.Text;
			strSelective = m_iSiteID.ToString();
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;
				int right = saveFileDialog.FilterIndex;

				if (right == 2)
				{
					strField = ",";
				}

				StreamWriter streamWriter = null;

				try
				{
					streamWriter = new StreamWriter(saveFileDialog.FileName, false, Encoding.UTF8);
				}
				catch (Exception ex)
				{
					Cursor.Current = Cursors.Default;
					Logger.GetInstance().Log("Error: " + ex.Message, "DrvLstRpt", "UICDriverListReport.cs");
					MessageBox.Show(ResourceHandler.GetValue("SecurityReport.FileAlreadyOpen", Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
										MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}

				DataSet dataSet = new DataSet();

				// Convert.ToDateTime parses with the current culture and throws a FormatException
				// for text that is not a date; these conversions run after the file has been
				// opened.
				DateTime dtStart = Convert.ToDateTime(startDate);
				DateTime dtEnd = Convert.ToDateTime(endDate);
				DateTime dtEval = CommonFunctions.MonthYearToDate(m_strEvaluationMonthDate);

				// GetDriverListCompanyCSV fills dataSet by ref; a non-zero return means the query
				// failed.
				int iReturn = boReports.GetDriverListCompanyCSV(startDate, endDate, strSelective, m_strType, ref dataSet);

				if (iReturn == 0)
				{
					boReports.WriteCSVHeadersDriver(strField, m_cboDriverReportType.Text, ref streamWriter);

					// As in the group list, counts come from the named KT_DRIVER table while
					// values are read from Tables[0], so that table must come first.
					int intRow = dataSet.Tables["KT_DRIVER"].Rows.Count;
					int intColumn = dataSet.Tables["KT_DRIVER"].Columns.Count;
					string writtenText = null;

					for (int i = 0; i < intRow; i++)
					{
						for (int j = 0; j < intColumn; j++)
						{
							// Here the name parts are columns 0 and 1, joined by a space under a
							// comma separator and by a comma otherwise.
							if (j == 0) //Last Name 
							{
								if (strField == ",")
								{
									string tempText = dataSet.Tables[0].Rows[i][j].ToString();
									j++;
									tempText += " " + dataSet.Tables[0].Rows[i][j].ToString();
									writtenText = null;
									writtenText = tempText;
									streamWriter.Write(writtenText);
									streamWriter.Write(strField);
								}
								else
								{
									string tempText = dataSet.Tables[0].Rows[i][j].ToString();
									j++;
									tempText += "," + dataSet.Tables[0].Rows[i][j].ToString();
									writtenText = null;
									writtenText = tempText;
									streamWriter.Write(writtenText);
									streamWriter.Write(strField);
								}
							}
							else
							{
								writtenText = null;
								// All other columns are written via ToString() without quoting,
								// each followed by the separator.
								writtenText = dataSet.Tables[0].Rows[i][j].ToString();
								streamWriter.Write(writtenText);
								streamWriter.Write(strField);
							}


						}
						streamWriter.WriteLine();
					}

					Cursor.Current = Cursors.Default;

					MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVSuccessful", Globals.GetInstance().Culture),
										"TIS-Office",
										MessageBoxButtons.OK, MessageBoxIcon.Information);
					streamWriter.Close();

				}
				else
				{
					// The file was already created when the dialog returned, so this path leaves
					// it empty before logging and reporting the error.
					streamWriter.Close();
					Cursor.Current = Cursors.Default;
					Logger.GetInstance().Log("Error in generating CSV for Driver List Report", "DrvLstRpt", "UICDriverListReport.cs");

					MessageBox.Show(ResourceHandler.GetValue("DriverReport.CSVError", Globals.GetInstance().Culture),
										ResourceHandler.GetValue("Global.AppName", Globals.GetInstance().Culture),
										MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}

		#endregion

	}
}
