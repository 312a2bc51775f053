/*
 * Shifts an existing chart or driver event by a given duration, then resolves an import conflict
 * by moving an offending chart into the normal chart tables, all within one SQL transaction per
 * call. Both public methods first compare the download file's stored update date with the caller's
 * date and return -632 if they differ. They then load the existing record into a DataSet, pass it
 * by ref to ShiftChart or ShiftEvent, and write the shifted rows back. The chart path also
 * rewrites activity rows, rebuilds packed activity XML into the shared m_sXMLFormat field through
 * GenerateXML, and adds audit rows. Both paths then run GetOffendingChartDetailsGraph and
 * TransferOffendingChartData on the same transaction, delete the offending chart header, mark the
 * import log entry resolved and, when no conflicts remain, mark the file Success; only those
 * success branches commit and return 0.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Class Name:DBImportWizard
	/// </summary>
	public partial class DBImportWizard
	{
		#region public int ShiftExistingChart(int iChartCodeExisiting,int iChartCodeOffending,int iDownloadID,int iImportID,DateTime dtCurrDate,int iShiftDuration,string strShftDirection,string strOffendChrtStartDate,int intChartStartTime,string strOffendChrtEndDate,int intChartEndTime)
		/// <summary>
		/// Returns 0 after a commit, or a negative code after a rollback: -632 when the download's
		/// update date does not match dtCurrDate, -635 passed through from ShiftChart, -631 or -630
		/// depending on which later step failed, and -1 on any exception.
		/// </summary>
		public int ShiftExistingChart(int iChartCodeExisiting, int iChartCodeOffending, int iDownloadID, int iImportID, DateTime dtCurrDate, int iShiftDuration, string strShftDirection, string strOffendChrtStartDate, int intChartStartTime, string strOffendChrtEndDate, int intChartEndTime)
		{
			// Declared outside the try block so the catch block can roll back whatever work was
			// done once the transaction has begun.
			SqlTransaction objTran = null;
			try
			{
				// Every later command, adapter and helper call reaches this connection through
				// objTran.Connection, so all reads and writes share the one transaction begun
				// below.
				SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

				string strQuery = "SELECT KF_UPDATE_DATE FROM KT_DOWNLOAD_FILES" +
				" WHERE KF_DOWNLOAD_ID = " + iDownloadID;
				Logger.GetInstance().Log(strQuery, "ShiftExistingChart","DBImportWizard.cs");

				objTran = objConn.BeginTransaction();
				SqlCommand objCom = new SqlCommand();
				objCom.Transaction = objTran;
				objCom.Connection = objTran.Connection;
				objCom.CommandText = strQuery;
				// The scalar is converted to text and parsed back, and default DateTime text
				// carries no fractional seconds. A stored value with milliseconds therefore never
				// equals dtCurrDate. When no row matches, ExecuteScalar returns null, ToString
				// throws, and the catch returns -1.
				DateTime dtUpdateDate = Convert.ToDateTime(objCom.ExecuteScalar().ToString());
				// Any difference means the download record changed after the caller read it, so
				// nothing is shifted.
				if (dtCurrDate != dtUpdateDate)
				{
					if (objTran != null) objTran.Rollback();
					return -632;
				}

				// These column lists become the DataSet columns that ShiftChart edits and that the
				// command builders below turn into update statements for the adapters.
				string strSelDriverVehDetailsSql =
					"select KF_CHART_CODE, KF_DRV_CODE, KF_CHART_ST_DT, KF_CHART_ST_TM, KF_CHART_FN_DT, KF_CHART_FN_TM, KF_CHART_MDF, KF_CHART_MDF_DT, KF_CHART_MDF_TM, KF_CHART_OFS, KF_CHART_OFS_PD" +
					" from KT_CHART_DRIVER_VEHICLE where KF_CHART_CODE = " + iChartCodeExisiting;

				string strSelChartActSql =
					"select KF_CHART_CODE, KF_ACT_TYPE, KF_ACT_ST_DT, KF_ACT_ST_TM, KF_ACT_DUR, KF_ACT_DST, KF_ACT_FL, KF_SPLIT_FLAG, KF_SLOT, KF_DRIVING_STATUS, KF_CARD_STATUS" +
					" from KT_CHART_ACTIVITY where KF_CHART_CODE = " + iChartCodeExisiting + " order by KF_ACT_ST_DT, KF_ACT_ST_TM";

				string strSelChartBrkSql =
					"select KF_CHART_CODE, KF_BRK_ST_DT, KF_BRK_ST_TM, KF_SPLIT_FLAG, KF_BRK_RED_LOC" +
					" from KT_CHART_BREAKS where KF_CHART_CODE = " + iChartCodeExisiting + " order by KF_BRK_ST_DT, KF_BRK_ST_TM";

				string strSelChartFltSql =
					"select KF_CHART_CODE, KF_EVENT_START_DT, KF_EVENT_START_TM, KF_EVENT_END_DT, KF_EVENT_END_TM, KF_FAULT_ID, KF_VEH_CODE, KF_DRV_CODE" +
					" from KT_CHART_FAULTS where KF_CHART_CODE = " + iChartCodeExisiting + " order by KF_EVENT_START_DT, KF_EVENT_START_TM";

				string strSelChartPortOpSql =
					"select KF_CHART_CODE, KF_PO_ST_DT, KF_PO_ST_TM, KF_OPER_SEQ" +
					" from KT_CHART_PORT_OP where KF_CHART_CODE = " + iChartCodeExisiting + " order by KF_PO_ST_DT, KF_PO_ST_TM";

				Logger.GetInstance().Log(strSelDriverVehDetailsSql, "ShiftExistingChart","DBImportWizard.cs");
				Logger.GetInstance().Log(strSelChartActSql, "ShiftExistingChart","DBImportWizard.cs");
				Logger.GetInstance().Log(strSelChartBrkSql, "ShiftExistingChart","DBImportWizard.cs");
				Logger.GetInstance().Log(strSelChartFltSql, "ShiftExistingChart","DBImportWizard.cs");
				Logger.GetInstance().Log(strSelChartPortOpSql, "ShiftExistingChart","DBImportWizard.cs");

				DataSet objDsChartData = new DataSet();
				
				// Each adapter's SelectCommand must have objTran assigned. SqlClient refuses to
				// run commands without the transaction on a connection that has a pending local
				// transaction.
				SqlDataAdapter objDaChartDrvVeh = new SqlDataAdapter(strSelDriverVehDetailsSql, objTran.Connection);
				SqlDataAdapter objDaChartAct = new SqlDataAdapter(strSelChartActSql, objTran.Connection);
				SqlDataAdapter objDaChartBrk = new SqlDataAdapter(strSelChartBrkSql, objTran.Connection);
				SqlDataAdapter objDaChartFlt = new SqlDataAdapter(strSelChartFltSql, objTran.Connection);
				SqlDataAdapter objDaChartPortOp = new SqlDataAdapter(strSelChartPortOpSql, objTran.Connection);

				objDaChartDrvVeh.SelectCommand.Transaction = objTran;
				objDaChartAct.SelectCommand.Transaction = objTran;
				objDaChartBrk.SelectCommand.Transaction = objTran;
				objDaChartFlt.SelectCommand.Transaction = objTran;
				objDaChartPortOp.SelectCommand.Transaction = objTran;

				// Each builder generates the insert, update and delete commands used later by its
				// adapter's Update call. The activity builder is never used for writing, because
				// activity rows are deleted and reinserted by hand.
				SqlCommandBuilder objDaChartDrvVehCmdBldr = new SqlCommandBuilder(objDaChartDrvVeh);
				SqlCommandBuilder objDaChartActCmdBldr = new SqlCommandBuilder(objDaChartAct);
				SqlCommandBuilder objDaChartBrkCmdBldr = new SqlCommandBuilder(objDaChartBrk);
				SqlCommandBuilder objDaChartFltCmdBldr = new SqlCommandBuilder(objDaChartFlt);
				SqlCommandBuilder objDaChartPortOpCmdBldr = new SqlCommandBuilder(objDaChartPortOp);

				// The table names given here are the keys that ShiftChart, GenerateXML and the
				// write-back steps use to find each table.
				objDaChartDrvVeh.Fill(objDsChartData, "KT_CHART_DRIVER_VEHICLE");
				objDaChartAct.Fill(objDsChartData, "KT_CHART_ACTIVITY");
				objDaChartBrk.Fill(objDsChartData, "KT_CHART_BREAKS");
				objDaChartFlt.Fill(objDsChartData, "KT_CHART_FAULTS");
				objDaChartPortOp.Fill(objDsChartData, "KT_CHART_PORT_OP");

				Logger.GetInstance().Log("Calling shift chart function", "ShiftExistingChart","DBImportWizard.cs");
				// ShiftChart receives the filled DataSet and the transaction by ref and changes
				// the rows in place. A result of 0 continues, -635 is returned unchanged, and any
				// other value becomes -631.
				int iRetVal = ShiftChart(iChartCodeExisiting, iShiftDuration, strShftDirection, "Existing", ref objDsChartData, ref objTran);
				if (iRetVal == 0)
				{
					Logger.GetInstance().Log("Updating chart dataset", "ShiftExistingChart","DBImportWizard.cs");
					// Only the driver/vehicle header goes through its adapter here; the other
					// tables follow after the activity and XML steps.
					iRetVal = objDaChartDrvVehCmdBldr.DataAdapter.Update(objDsChartData, "KT_CHART_DRIVER_VEHICLE");

					//System to check the new added chart activity code is already present. 
                    //If present needs to delete chart activity and add the chart activity once again.
					objCom.Parameters.Clear();
					// Every activity row of the chart is removed so the loop below can reinsert
					// the whole shifted set. Rows[0] throws when the chart has no activity rows,
					// which ends in the outer catch with -1.
					objCom.CommandText = "Delete from KT_Chart_activity where kf_chart_code=@ChartCode";
					// DataTableCollection lookup falls back to a case-insensitive match, so
					// "KT_chart_Activity" finds the "KT_CHART_ACTIVITY" table filled above.
					objCom.Parameters.Add("@ChartCode", SqlDbType.NVarChar).Value =
						objDsChartData.Tables["KT_chart_Activity"].Rows[0]["kf_chart_code"].ToString();

					objCom.CommandTimeout = Common.Globals.GetInstance().CommandTimeout;
					iRetVal = objCom.ExecuteNonQuery();
					objCom.Parameters.Clear();

					// Rows are reinserted in DataSet order, which follows the ORDER BY on start
					// date and time unless ShiftChart reordered them.
					for (int r = 0; r < objDsChartData.Tables["KT_CHART_ACTIVITY"].Rows.Count; r++)
					{
						DataRow objActRow = objDsChartData.Tables["KT_CHART_ACTIVITY"].Rows[r];

						objCom.Parameters.Clear();
						// The INSERT names no columns, so its eleven parameters must match the
						// column order of KT_Chart_activity exactly.
						objCom.CommandText = "Insert into KT_Chart_activity values(@ChartCode,@ActType,@ActStDt,@ActStTm,@ActDur,@ActDst,@ActFl,@SplitFlag,@Slot,@DrivingStatus,@CardStatus)";
						objCom.Parameters.AddWithValue("@ChartCode", objActRow["KF_CHART_CODE"]);
						objCom.Parameters.AddWithValue("@ActType", objActRow["KF_ACT_TYPE"]);
						// Only the date part is stored here; the time of day is kept separately in
						// KF_ACT_ST_TM.
						objCom.Parameters.Add("@ActStDt", SqlDbType.DateTime).Value = Convert.ToDateTime(objActRow["KF_ACT_ST_DT"]).Date;
						objCom.Parameters.AddWithValue("@ActStTm", objActRow["KF_ACT_ST_TM"]);
						objCom.Parameters.AddWithValue("@ActDur", objActRow["KF_ACT_DUR"]);
						objCom.Parameters.AddWithValue("@ActDst", objActRow["KF_ACT_DST"]);
						objCom.Parameters.AddWithValue("@ActFl", objActRow["KF_ACT_FL"]);
						objCom.Parameters.AddWithValue("@SplitFlag", objActRow["KF_SPLIT_FLAG"]);
						// Empty text (including DBNull, whose ToString is empty) is sent as a
						// database NULL, not as an empty string.
						objCom.Parameters.AddWithValue("@Slot",
							objActRow["KF_SLOT"].ToString() == "" ? System.DBNull.Value : objActRow["KF_SLOT"]);
						objCom.Parameters.AddWithValue("@DrivingStatus",
							objActRow["KF_DRIVING_STATUS"].ToString() == "" ? System.DBNull.Value : objActRow["KF_DRIVING_STATUS"]);
						// The object cast gives the conditional expression a common type, since
						// DBNull and string have none. The non-empty card status is sent as a
						// string.
						objCom.Parameters.AddWithValue("@CardStatus",
							objActRow["KF_CARD_STATUS"].ToString() == "" ? (object)System.DBNull.Value : objActRow["KF_CARD_STATUS"].ToString());

						objCom.CommandTimeout = Common.Globals.GetInstance().CommandTimeout;
						iRetVal = objCom.ExecuteNonQuery();
					}
					objCom.Parameters.Clear();

					//Creating chart Address XML
                    try
                    {
                        // GenerateXML overwrites m_sXMLFormat, and the update below reads that
                        // field, so the two steps must run in this order.
                        GenerateXML(objDsChartData, iChartCodeExisiting);

                        objCom.Parameters.Clear();
                        objCom.CommandText = "UPDATE kt_chart_center SET " +
                       "KF_XMLDATA=@XmlData" +
                       " where kf_chart_code = @ChartCode";
                        // A size of -1 declares nvarchar(max), so the XML is not truncated to a
                        // fixed length.
                        objCom.Parameters.Add("@XmlData", SqlDbType.NVarChar, -1).Value = m_sXMLFormat;
                        objCom.Parameters.Add("@ChartCode", SqlDbType.NVarChar).Value =
                            objDsChartData.Tables["KT_chart_Activity"].Rows[0]["kf_chart_code"].ToString();

                        objCom.CommandTimeout = Common.Globals.GetInstance().CommandTimeout;
                        iRetVal = objCom.ExecuteNonQuery();
                        objCom.Parameters.Clear();
                    }
                    catch (Exception oException)
                    {
                        // A failure while building or saving the XML rolls back at once and
                        // returns -1, before breaks, faults and port operations are written.
                        Logger.GetInstance().Log("Error: " + oException.Message, "ShiftExistingChart:Update XML", "DBImportWizard");
                        if (objTran != null) objTran.Rollback();
                        return -1;
                    }

					// Each Update overwrites iRetVal, so only the port-operation count reaches the
					// check below.
					iRetVal = objDaChartBrkCmdBldr.DataAdapter.Update(objDsChartData, "KT_CHART_BREAKS");
					iRetVal = objDaChartFltCmdBldr.DataAdapter.Update(objDsChartData, "KT_CHART_FAULTS");
					iRetVal = objDaChartPortOpCmdBldr.DataAdapter.Update(objDsChartData, "KT_CHART_PORT_OP");

					if (iRetVal >= 0)
					{
						//New code added for Audit maintainence start
						long lnUpdateUserTime;
						// Seconds since midnight of the local clock; at 14:05:09 this is 50400 +
						// 300 + 9 = 50709.
						lnUpdateUserTime = (DateTime.Now.Hour * 3600) + (DateTime.Now.Minute * 60) + (DateTime.Now.Second);
						// Reads the description text stored for audit code 2 and writes it as the
						// first audit entry for this chart.
						strQuery = "select kf_audit_desc from KT_CHART_AUDIT_TYPES where kf_audit_code =2";
						Logger.GetInstance().Log(strQuery, "ShiftExistingChart","DBImportWizard.cs");

						string strAuditDesc;
						objCom.CommandText = strQuery;
						strAuditDesc = Convert.ToString(objCom.ExecuteScalar());
						// The date is sent as dd/MM/yyyy text and parsed by SQL Server with style
						// 103, which reads that day-first order. Single quotes in the description
						// and user code are doubled to keep them inside the N'...' literals.
						objCom.CommandText = "insert into KT_CHART_AUDIT (KF_CHART_CODE, KF_OPER_DATE, KF_OPER_TM, KF_OPER_DESC, KF_UPDATE_USER) values (" +
							iChartCodeExisiting + ",convert(datetime,'"+ DateTime.Now.Date.ToString("dd/MM/yyyy")+"',103), " +
							lnUpdateUserTime + ", N'" + strAuditDesc.Replace("'", "''") + "', N'" + Globals.UserCode.Replace("'", "''") + "')";
						Logger.GetInstance().Log(objCom.CommandText, "ShiftExistingChart","DBImportWizard.cs");
						iRetVal = objCom.ExecuteNonQuery();

						objCom.CommandText = "select kf_audit_desc from KT_CHART_AUDIT_TYPES where kf_audit_code =5";
						Logger.GetInstance().Log(objCom.CommandText, "ShiftExistingChart","DBImportWizard.cs");
						strAuditDesc = Convert.ToString(objCom.ExecuteScalar());

						// Reads back the offset period after the header update at the start of
						// this block, so it reflects what ShiftChart wrote. A missing row yields
						// null, which Convert.ToInt32 turns into 0.
						objCom.CommandText = "select KF_CHART_OFS_PD from KT_CHART_DRIVER_VEHICLE where KF_CHART_CODE ="+iChartCodeExisiting+"";
						Logger.GetInstance().Log(objCom.CommandText, "ShiftExistingChart","DBImportWizard.cs");
						int intOfsPeriod =Convert.ToInt32(objCom.ExecuteScalar());
						if(intOfsPeriod!=0)
						{
							// Every "X" in the audit code 5 description is replaced with the
							// period. With a period of 15, a description containing "X" gets "15"
							// in its place. The user code here goes into a plain '...' literal,
							// not an N'...' one.
							objCom.CommandText = "insert into KT_CHART_AUDIT (KF_CHART_CODE, KF_OPER_DATE, KF_OPER_TM, KF_OPER_DESC, KF_UPDATE_USER) values (" +
								iChartCodeExisiting + ",convert(datetime,'"+ DateTime.Now.Date.ToString("dd/MM/yyyy")+"',103), " +
								lnUpdateUserTime + ", N'" + strAuditDesc.Replace("X",intOfsPeriod.ToString()).Replace("'", "''")+ "', '" + Globals.UserCode.Replace("'", "''") + "')";
							Logger.GetInstance().Log(objCom.CommandText, "ShiftExistingChart","DBImportWizard.cs");
							iRetVal = objCom.ExecuteNonQuery();
						}
							
						//New code added for Audit maintainence end

						if (iRetVal > 0)
						{
							// Reached only when the last audit insert executed, which is the
							// second one when the offset period is nonzero, reported at least one
							// row.
							DataSet objDsChartDataOffending = new DataSet();
							Logger.GetInstance().Log("Calling the function GetOffendingChartDetailsGraph", "ShiftExistingChart","DBImportWizard.cs");
							
							// Loads the offending chart's data for the given start and end window
							// into a new DataSet, using the same transaction; any nonzero result
							// becomes -630.
							iRetVal = GetOffendingChartDetailsGraph(iChartCodeOffending, ref objDsChartDataOffending, ref objTran, 
								strOffendChrtStartDate, intChartStartTime, strOffendChrtEndDate, intChartEndTime);
 
							if (iRetVal == 0)
							{
								Logger.GetInstance().Log("Calling the function TransferOffendingChartData to move data from offending charts into normal chart tables", "ShiftExistingChart","DBImportWizard.cs");
								// Moves the loaded offending data into the normal chart tables;
								// any nonzero result becomes -630.
								iRetVal = TransferOffendingChartData(iChartCodeOffending, ref objDsChartDataOffending,ref objTran);

								if (iRetVal == 0)
								{
									// The offending header must actually be deleted. Zero affected
									// rows is treated as failure with -630, which undoes the
									// transfer above.
									string strDel = "delete from KT_OFFENDCHART_DRIVER_VEHICLE where KF_CHART_CODE = " + iChartCodeOffending;
									objCom.CommandText = strDel;
									Logger.GetInstance().Log(objCom.CommandText, "ShiftExistingChart","DBImportWizard.cs");
									iRetVal = objCom.ExecuteNonQuery();
									if (iRetVal > 0)
									{
										// Marks only this download and import pair as resolved and
										// stamps the user and server time.
										objCom.CommandText =
											"UPDATE KT_IMPORT_AUDITLOG SET KF_MESSAGE_TYPE = 'Resolved'" +
											",KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'", "''") + "'" +
											",KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + iDownloadID +
											" AND KF_IMPORT_ID = " + iImportID;
										Logger.GetInstance().Log(objCom.CommandText, "ShiftExistingChart","DBImportWizard.cs");
										iRetVal = objCom.ExecuteNonQuery();
										if (iRetVal >= 0)
										{
											// UPPER makes the test case-insensitive, so conflicts
											// stored in any letter case still count as open.
											objCom.CommandText = "SELECT COUNT(*) from KT_IMPORT_AUDITLOG WHERE KF_DOWNLOAD_ID = " + iDownloadID +
												" AND UPPER(KF_MESSAGE_TYPE) = 'CONFLICT'";
											Logger.GetInstance().Log(objCom.CommandText,"ShiftExistingChart","DBImportWizard.cs");
											int iMessageCount = Convert.ToInt32(objCom.ExecuteScalar());
											// With no conflicts left the file is marked Success
											// before committing; otherwise the commit at the other
											// branch keeps the file status unchanged, and both
											// return 0.
											if (iMessageCount == 0)
											{
												objCom.CommandText =
													"UPDATE KT_DOWNLOAD_FILES" +
													" SET KF_EVALUATION_STATUS = 'Success'" +
													",KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'", "''") + "'" +
													",KF_UPDATE_DATE = GetDate()" +
													" WHERE KF_DOWNLOAD_ID = " + iDownloadID;
												Logger.GetInstance().Log(objCom.CommandText, "ShiftExistingChart","DBImportWizard.cs");
												iRetVal = objCom.ExecuteNonQuery();
												if (iRetVal >= 0)
												{
													objTran.Commit();
													return 0;
												}
												else
												{
													objTran.Rollback();
													return -1;
												}
											}
											else
											{
												objTran.Commit();
												return 0;
											}
										}
										else
										{
											objTran.Rollback();
											return -630;
										}
									}
									else
									{
										objTran.Rollback();
										return -630;
									}
								}
								else
								{
									objTran.Rollback();
									return -630;
								}
							}
							else
							{
								objTran.Rollback();
                                return -630;
							}
						}
						else
						{
							objTran.Rollback();
							return -631;
						}
					}
					else
					{
						objTran.Rollback();
						return -631;
					}
				}//END- if (iRetVal == 0)
				else if(iRetVal == -635)
				{
					objTran.Rollback();
					return -635;
				}
				else
				{
					objTran.Rollback();
					return -631;
				}
			} // END - try
			catch(Exception oException)
			{
				// An exception before BeginTransaction leaves objTran null, so only the log and
				// the -1 result remain. Otherwise every uncommitted write of this call is rolled
				// back.
				Logger.GetInstance().Log("Error: " + oException.Message, "ShiftExistingChart","DBImportWizard");
				if (objTran != null)
				{
					if (objTran != null) objTran.Rollback();
				}
				return -1;
			}
		} // END - ShiftExistingChart(int iChartCodeExisiting,int iChartCodeOffending,int iDownloadID,int iImportID,DateTime dtCurrDate,int iShiftDuration,string strShftDirection,string strOffendChrtStartDate,int intChartStartTime,string strOffendChrtEndDate,int intChartEndTime)
        #endregion

		/// <summary>
		/// This rebuilds m_sXMLFormat from the activity table. On any exception it logs and
		/// rethrows, so the caller does not write a partly built m_sXMLFormat to KF_XMLDATA.
		/// </summary>
		private void GenerateXML(DataSet objChart, int m_iChartCode)
		{
			// stTs and iTs carry the running start time in seconds between loop passes; sActivity
			// collects the AM elements until the header is closed.
			string stTs = "";
			long iTs = 0;
			string strAddress = "";
			string Activity="";
			string sActivity="";
			string drivers="";
			// Cleared first so the field never keeps text from an earlier chart.
			m_sXMLFormat="";

			try
			{

                // The count and the loop both use Count - 1, so the last activity row is never
                // emitted. Three rows give Cnt="2" and two AM elements. An empty table gives
                // Cnt="-1", no elements, and Fn="0".
                strAddress = Convert.ToString(objChart.Tables["KT_CHART_ACTIVITY"].Rows.Count - 1);
				
				//Creation of XML Header
				m_sXMLFormat += "<TDAP xmlns=";
				m_sXMLFormat += "\" urn:tis-app:DriverActivitiesPacked:1\" ";
				m_sXMLFormat += ">";
				
				//Adding the Activity Count and Change Functions
				m_sXMLFormat += "<AMS Cnt=";
				m_sXMLFormat += "\"";
				m_sXMLFormat += strAddress;
				m_sXMLFormat += "\"";
				m_sXMLFormat += " Fn=\"";

				
				//------------------------------------
				//creating sub tag //AM St
				//------------------------------------

                for (int i = 0; i < objChart.Tables["KT_CHART_ACTIVITY"].Rows.Count - 1; i++)
				{
					// Only the first row's stored start is read. Each later element's start is the
					// previous start plus the previous duration, so gaps between stored rows are
					// not reflected.
					if (i == 0)
					{
						
						DateTime dtTime = Convert.ToDateTime(objChart.Tables["KT_CHART_ACTIVITY"].Rows[i]["KF_ACT_ST_DT"]);
						// The four-argument TimeSpan is days, hours, minutes, seconds, so
						// KF_ACT_ST_TM is added as minutes; a value of 480 moves the start to
						// 08:00 of that date.
						dtTime = dtTime.Add(new TimeSpan(0, 0, Convert.ToInt32(objChart.Tables["KT_CHART_ACTIVITY"].Rows[i]["KF_ACT_ST_TM"]), 0));
						// Seconds since 1970-01-01 00:00, taken without any time-zone adjustment
						// of the stored local date and time.
						iTs = (long)(dtTime - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
						stTs = iTs.ToString();
					}
					else
						stTs =  iTs.ToString();

	

					Activity = "<AM St=";

					Activity +="\"";
					Activity +=stTs;
					Activity +="\"";

					stTs="";
					
					//---------------------
					//Creating Dist
					//---------------------
					stTs = Convert.ToString((Convert.ToInt32(objChart.Tables["KT_CHART_ACTIVITY"].Rows[i]["KF_ACT_DUR"]) * 60));
					// This should be multiplied by 60 to convert to seconds from minutes
					Activity = Activity + " Pd=\"" + stTs + "\"";

					//---------------------
					//Creating KF_ACT_TYPE
					//---------------------
					if(Convert.ToInt32(objChart.Tables["KT_CHART_ACTIVITY"].Rows[i]["KF_ACT_TYPE"])==2)
						Activity += " Act=\"A\" ";
					else if(Convert.ToInt32(objChart.Tables["KT_CHART_ACTIVITY"].Rows[i]["KF_ACT_TYPE"])==4)
						Activity += " Act=\"R\" ";
					else if(Convert.ToInt32(objChart.Tables["KT_CHART_ACTIVITY"].Rows[i]["KF_ACT_TYPE"])==3)
						Activity += " Act=\"P\" ";
					else if(Convert.ToInt32(objChart.Tables["KT_CHART_ACTIVITY"].Rows[i]["KF_ACT_TYPE"])==1)
						Activity += " Act=\"D\" ";


					// These three attributes are the same fixed values on every element, whatever
					// the row holds. A KF_ACT_TYPE other than 1 to 4 gets no Act attribute at all.
					Activity += " Slt=\"D\" ";
					Activity += " Mn=\"S\" ";
					Activity += " Cd=\"I\" ";
 
					// Creation of closing XML Tag
					Activity += "/>"; 

					
					sActivity +=Activity;

					

					// Advances the running start by this row's duration. With starts at base and
					// durations of 30 and 45 minutes, the elements get St=base and St=base+1800,
					// and iTs ends at base+4500.
					iTs = iTs + (Convert.ToInt32(objChart.Tables["KT_CHART_ACTIVITY"].Rows[i]["KF_ACT_DUR"]) * 60) ;
				}

				// The end of the last emitted activity becomes the Fn attribute of AMS, for
				// example base+4500 from the trace above.
				drivers =iTs.ToString();

				m_sXMLFormat = m_sXMLFormat + drivers + "\">";

				//-------------------------------------------------
				//Creation of Activity XML
				//-------------------------------------------------
				m_sXMLFormat +=sActivity;
				m_sXMLFormat +="</AMS></TDAP>";
			}
			catch(Exception ex)
			{
                Logger.GetInstance().Log("Error: " + ex.Message, "ShiftExistingChart:GenerateXML", "DBImportWizard");
                // Rethrowing hands the failure to the caller's XML catch block, which rolls back
                // the transaction.
                throw;
			}	
		}

        #region public int ShiftExistingEvent(int iChartCodeExisiting,int iChartCodeOffending,int iDownloadID,int iImportID,DateTime dtCurrDate,int iShiftDuration,string strShftDirection,string strOffendChrtStartDate,int intChartStartTime,string strOffendChrtEndDate,int intChartEndTime)
		/// <summary>
		/// Applies the same flow to a driver event in KT_DP_EVENTS instead of a chart. There is no
		/// activity, XML or audit step, and the return codes are the same as ShiftExistingChart's.
		/// </summary>
		public int ShiftExistingEvent(int iChartCodeExisiting, int iChartCodeOffending, int iDownloadID, int iImportID, DateTime dtCurrDate, int iShiftDuration, string strShftDirection, string strOffendChrtStartDate, int intChartStartTime, string strOffendChrtEndDate, int intChartEndTime)
		{
			SqlTransaction objTran = null;
			try
			{
				SqlConnection objConn = DBConn.GetInstance().GetConnection("CompanyDBSQL", "SQLFlag");

				string strQuery = "SELECT KF_UPDATE_DATE FROM KT_DOWNLOAD_FILES" +
				" WHERE KF_DOWNLOAD_ID = " + iDownloadID;
				Logger.GetInstance().Log(strQuery, "ShiftExistingChart","DBImportWizard.cs");

				objTran = objConn.BeginTransaction();
				SqlCommand objCom = new SqlCommand();
				objCom.Transaction = objTran;
				objCom.Connection = objTran.Connection;
				objCom.CommandText = strQuery;
				// Same update-date check as the chart path; fractional seconds are lost in the
				// string round trip, and a missing row ends in the catch with -1.
				DateTime dtUpdateDate = Convert.ToDateTime(objCom.ExecuteScalar().ToString());
				if (dtCurrDate != dtUpdateDate)
				{
					objTran.Rollback();
					return -632;
				}
							
				// Event columns are aliased to the chart driver/vehicle names, and the
				// modification and offset columns are filled with NULL placeholders. This gives
				// ShiftEvent the same column layout that the chart path uses.
				string strSelDriverVehDetailsSql =
				"select KF_DRIVER_EVENT_ID as KF_CHART_CODE"+
				",KF_DRV_CODE, KF_START_DATE as KF_CHART_ST_DT, KF_START_TIME as KF_CHART_ST_TM, KF_END_DATE AS KF_CHART_FN_DT"+
				",KF_END_TIME AS KF_CHART_FN_TM,null as KF_CHART_MDF,null as KF_CHART_MDF_DT,null as KF_CHART_MDF_TM,"+
				"null as KF_CHART_OFS,null as KF_CHART_OFS_PD"+
				" from KT_DP_EVENTS a where KF_DRIVER_EVENT_ID = " + iChartCodeExisiting;

				DataSet objDsChartData = new DataSet();
				SqlDataAdapter objDaChartDrvVeh = new SqlDataAdapter(strSelDriverVehDetailsSql, objTran.Connection);
				SqlCommandBuilder objDaChartDrvVehCmdBldr = new SqlCommandBuilder(objDaChartDrvVeh);
				objDaChartDrvVeh.SelectCommand.Transaction = objTran;
				// The table is keyed as "KT_DP_EVENTS", and the Update call below must use that
				// same name.
				objDaChartDrvVeh.Fill(objDsChartData, "KT_DP_EVENTS");
				
				Logger.GetInstance().Log("Calling shift event function", "ShiftExistingEvent","DBImportWizard.cs");
				// ShiftEvent edits the single event row in place. A result of 0 continues, -635 is
				// returned unchanged, and anything else becomes -631.
				int iRetVal = ShiftEvent(iChartCodeExisiting, iShiftDuration, strShftDirection, "Existing", ref objDsChartData, ref objTran);
                if (iRetVal == 0)
                {
                    Logger.GetInstance().Log("Updating chart dataset", "ShiftExistingChart", "DBImportWizard.cs");
                    // The builder writes the shifted row back to KT_DP_EVENTS through the aliases.
                    // A negative count gives -631.
                    iRetVal = objDaChartDrvVehCmdBldr.DataAdapter.Update(objDsChartData, "KT_DP_EVENTS");
                    if (iRetVal >= 0)
                    {
                        // From here on, the offending chart is loaded, transferred, deleted and
                        // logged exactly as in ShiftExistingChart, with the same -630 results on
                        // failure.
                        DataSet objDsChartDataOffending = new DataSet();
                        Logger.GetInstance().Log("Calling the function GetOffendingChartDetailsGraph", "ShiftExistingChart", "DBImportWizard.cs");

                        iRetVal = GetOffendingChartDetailsGraph(iChartCodeOffending, ref objDsChartDataOffending, ref objTran,
                            strOffendChrtStartDate, intChartStartTime, strOffendChrtEndDate, intChartEndTime);

                        if (iRetVal == 0)
                        {
                            Logger.GetInstance().Log("Calling the function TransferOffendingChartData to move data from offending charts into normal chart tables", "ShiftExistingChart", "DBImportWizard.cs");
                            iRetVal = TransferOffendingChartData(iChartCodeOffending, ref objDsChartDataOffending, ref objTran);

                            if (iRetVal == 0)
                            {
                                string strDel = "delete from KT_OFFENDCHART_DRIVER_VEHICLE where KF_CHART_CODE = " + iChartCodeOffending;
                                objCom.CommandText = strDel;
                                Logger.GetInstance().Log(objCom.CommandText, "ShiftExistingChart", "DBImportWizard.cs");
                                iRetVal = objCom.ExecuteNonQuery();
                                // As in the chart path, deleting no offending header row rolls
                                // back the event shift as well.
                                if (iRetVal > 0)
                                {
                                    objCom.CommandText =
                                        "UPDATE KT_IMPORT_AUDITLOG SET KF_MESSAGE_TYPE = 'Resolved'" +
                                        ",KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'", "''") + "'" +
                                        ",KF_UPDATE_DATE = GetDate() WHERE KF_DOWNLOAD_ID = " + iDownloadID +
                                        " AND KF_IMPORT_ID = " + iImportID;
                                    Logger.GetInstance().Log(objCom.CommandText, "ShiftExistingChart", "DBImportWizard.cs");
                                    iRetVal = objCom.ExecuteNonQuery();
                                    if (iRetVal >= 0)
                                    {
                                        objCom.CommandText = "SELECT COUNT(*) from KT_IMPORT_AUDITLOG WHERE KF_DOWNLOAD_ID = " + iDownloadID +
                                            " AND UPPER(KF_MESSAGE_TYPE) = 'CONFLICT'";
                                        Logger.GetInstance().Log(objCom.CommandText, "ShiftExistingChart", "DBImportWizard.cs");
                                        int iMessageCount = Convert.ToInt32(objCom.ExecuteScalar());
                                        // A download with no remaining conflicts is marked Success
                                        // before committing. Otherwise the call commits with the
                                        // file status left unchanged.
                                        if (iMessageCount == 0)
                                        {
                                            objCom.CommandText =
                                                "UPDATE KT_DOWNLOAD_FILES" +
                                                " SET KF_EVALUATION_STATUS = 'Success'" +
                                                ",KF_UPDATE_USER = N'" + Globals.UserCode.Replace("'", "''") + "'" +
                                                ",KF_UPDATE_DATE = GetDate()" +
                                                " WHERE KF_DOWNLOAD_ID = " + iDownloadID;
                                            Logger.GetInstance().Log(objCom.CommandText, "ShiftExistingChart", "DBImportWizard.cs");
                                            iRetVal = objCom.ExecuteNonQuery();
                                            if (iRetVal >= 0)
                                            {
                                                objTran.Commit();
                                                return 0;
                                            }
                                            else
                                            {
                                                objTran.Rollback();
                                                return -1;
                                            }
                                        }
                                        else
                                        {
                                            objTran.Commit();
                                            return 0;
                                        }
                                    }
                                    else
                                    {
                                        objTran.Rollback();
                                        return -630;
                                    }
                                }
                                else
                                {
                                    objTran.Rollback();
                                    return -630;
                                }
                            }
                            else
                            {
                                objTran.Rollback();
                                return -630;
                            }
                        }
                        else
                        {
                            objTran.Rollback();
                            return -630;
                        }
                    }
                    else
                    {
                        objTran.Rollback();
                        return -631;
                    }
                }//END- if (iRetVal == 0)
                else if (iRetVal == -635)
                {
                    objTran.Rollback();
                    return -635;
                }
                else
                {
                    objTran.Rollback();
                    return -631;
                }
			} // END - try
			catch(Exception oException)
			{
				// Logs under the ShiftExistingChart name as well. It rolls back only if the
				// transaction was begun, then returns -1.
				Logger.GetInstance().Log("Error: " + oException.Message, "ShiftExistingChart","DBImportWizard");
				if (objTran != null)
				{
					if (objTran != null) objTran.Rollback();
				}
				return -1;
			}
		} // END - ShiftExistingEvent
        #endregion
	} // END - class DBImportWizard
} // END - namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
