/*
 * Reads and writes an archive of downloaded driver card (DC) and vehicle unit (VU) files kept in a
 * SQL Server database, and fills Windows Forms combo boxes from it. Most methods catch their own
 * exceptions, log them and return a negative or special code instead of throwing. GetRetrivalFile
 * is the main workflow. It reads the stored bytes with GetBinaryFile and the stored date with
 * GetLastModifiedDate, then either requeues the file for evaluation through DBDownLoadData or
 * writes it to a folder. Afterwards it records the retrieval with InsertRetriveInfo and can remove
 * the archive copy with DelArchiveDetail. The list and summary methods build date-bounded queries
 * whose column layout and sort follow the DriverReferenceName or VehicleRegistrationDisplay
 * setting, and the combo fillers keep the chosen driver or vehicle code in Globals SessionInfo for
 * later calls.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Data.SqlClient;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer
{
	/// <summary>
	/// Summary description for DBArchive.
	/// </summary>
	public class DBArchive
	{
        /// <summary>
        /// Command used by InsertRetriveInfo and DelArchiveDetail. Each call replaces it with a new
        /// SqlCommand, so it only refers to the latest statement run on this instance.
        /// </summary>
        private System.Data.SqlClient.SqlCommand m_command = null;
		/// <summary>
		/// Command used by GetBinaryFile, UpdateLockstatus, GetParentid, GetLastModifiedDate and
		/// GetVUClientPCPath. Each of these replaces it on every call.
		/// </summary>
		private System.Data.SqlClient.SqlCommand m_commandSQL = null;

		/// <summary>
		/// Adapter created anew by each call of the date-range GetDriverList. It is public, so code
		/// outside this class can read the adapter of the last fill.
		/// </summary>
		public System.Data.SqlClient.SqlDataAdapter m_daDriverList;
		/// <summary>
		/// Holds the adapter of the latest GetDCFilelist or GetVUFilelist call.
		/// </summary>
		public System.Data.SqlClient.SqlDataAdapter m_daFileList;
		/// <summary>
		/// Shared by GetVehicleList, GetDCASummary, GetDCAOverview, GetVUASummary and
		/// GetVUAOverview, so it holds whichever of these ran last.
		/// </summary>
		public System.Data.SqlClient.SqlDataAdapter m_daVehicleList;

		/// <summary>
		/// Retrieves one archived file described by arrFileList, whose slots are read as: [0]
		/// download id, [4] file size (also sent as the retrieval comment), [5] retrieve-delete
		/// flag, [7] target folder ending in a separator, [8] original file name, [9] generation,
		/// [10] file type, [11] retrieval date. Returns 0 when the last step reports one row, 2
		/// when the folder is missing, a larger row count if the last step reports one, and -701 to
		/// -705, 3 or 4 on the failures below.
		/// </summary>
		public int GetRetrivalFile(string[] arrFileList,bool IsDeleteArcFile ,string strTargetPath,bool IsForEvaluation)
		{
			System.Data.SqlClient.SqlTransaction tr = null;

			// ret carries the outcome of each stage; only a positive value lets the retrieval
			// record be written further down.
			int ret=0;
			int intDownloadid=0;						

			
				try
				{		

					Logger.GetInstance().Log("Start of GetRetrivalFile","GetRetrivalFile","DBArchive");
					
					// Evaluation mode stores the archived bytes again as a new download instead of
					// writing them to disk.
					if (IsForEvaluation )
					{
                        Logger.GetInstance().Log("File has come for evaluation- Getting IFS path", "GetRetrivalFile", "DBArchive");
						string strInternalFileName=null;
						// Seventeen-slot row for DBDownLoadData.InsertFileInIFS. Slots 8 to 11 and
						// 16 are never set here and stay null.
						string[] IFSInsertFileList=new string[17];
						IFSInsertFileList[0] = arrFileList[10]; //File Type
						IFSInsertFileList[1] = arrFileList[8]; //Actual file name
						IFSInsertFileList[15] = arrFileList[8]; //Actual file name
						// Looks up the internal name already stored for this original name; an
						// empty result marks a file not stored yet.
						strInternalFileName = new DBDownLoadData().GetInternalfilenameNew(arrFileList[8]);
						
						// A new file keeps its original name as its internal name.
						if(strInternalFileName==string.Empty)//means its a new file
						{
							IFSInsertFileList[2] = arrFileList[8];
							strInternalFileName=IFSInsertFileList[2];
						}
						else
						{
							// The same name is already stored, so this copy gets the suffix .001;
							// for example, card.ddd becomes card.ddd.001.
							if(arrFileList[8] == strInternalFileName)//if the incoming is same as the file already in store
							{
								IFSInsertFileList[2] = arrFileList[8] + @".001";
								strInternalFileName=IFSInsertFileList[2];
							}
							else // if it has already .00x in it in the db
							{
								// The stored name already carries a counter, so the third
								// dot-separated part is read as a number and raised by one. For
								// example, stored card.ddd.004 splits into card, ddd and 004, and
								// the new name is card.ddd.005. Segment 2 must be the counter, so
								// the original name needs exactly one dot. Numbers above 999
								// simply grow past three digits.
								string [] IFSFileList=strInternalFileName.Split('.');
								int intConverted=Convert.ToInt16(IFSFileList[2].ToString());
								intConverted=intConverted+1;
								IFSInsertFileList[2] = arrFileList[8] + "." + intConverted.ToString().PadLeft(3,'0');
								strInternalFileName=IFSInsertFileList[2];
							}
						}

                        Logger.GetInstance().Log("Got internal file name", "GetRetrivalFile", "DBArchive");

						IFSInsertFileList[3] = arrFileList[9]; //Generation
						// Slot 4 is set to E here, which is the value the status block below tests
						// for.
						IFSInsertFileList[4] = "E"; //FILE_STATUS

                        Logger.GetInstance().Log("Starting binary file creation", "GetRetrivalFile", "DBArchive");

						byte[] BinargetFile=null;
						// Reads the archived bytes; an empty array ends the call with -701 before
						// anything is inserted.
						BinargetFile=GetBinaryFile(arrFileList);
						if (BinargetFile.Length <1)
						{
                            Logger.GetInstance().Log("Failed to create binary file", "GetBinaryFile", "DBArchive");
							return -701;
						}

						//get last modified date of the file
						string timeSeparator  = System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator;
						// The stored last-modified date is required. An empty string, from a
						// missing row or a NULL column, ends the call with -701.
						string strLMD=GetLastModifiedDate(arrFileList);
						if(strLMD.Length<1)
                        {
                            Logger.GetInstance().Log("Failed to get Last modified date", "GetLastModifiedDate", "DBArchive");
							return -701;
                        }
						DateTime dtLastModified=Convert.ToDateTime(strLMD);
						string strLastModified=dtLastModified.ToString("MM/dd/yyyy");
						// Rebuilds the date as MM/dd/yyyy HH:mm:ss. In a .NET format string ':'
						// stands for the culture's time separator, so it is swapped back to a
						// literal colon; for example, a culture using '.' gives 14.05.09, which
						// becomes 14:05:09.
						strLastModified=strLastModified+ " "+ dtLastModified.ToString("HH:mm:ss").Replace(timeSeparator,":");
						// The same text is stored as both the archive date and the original date.
						IFSInsertFileList[5] = strLastModified; //archive date
						IFSInsertFileList[13] = strLastModified; //original date

						IFSInsertFileList[6] =arrFileList[4]; //filesize
						// The user code has its single quotes doubled because it is later joined
						// into SQL text; the failure log below turns them back.
						IFSInsertFileList[12] = Globals.UserCode.Replace("'","''"); //transfer comments
						
						// Slot 7 becomes E or N from the DCProcNewDCAuto or VUProcNewVUAuto
						// setting; for any other file type it stays null.
						bool autoevalon=true;
						if(IFSInsertFileList[4] == "E")
						{
							if(IFSInsertFileList[0] == "DC")
							{
								autoevalon=System.Convert.ToBoolean(Globals.GetInstance().Settings["DCProcNewDCAuto"].ToString());
								if (autoevalon )
								{
									IFSInsertFileList[7] = "E";
								}
								else
								{
									IFSInsertFileList[7] = "N";
								}
							}
							else if(IFSInsertFileList[0] == "VU")
								{
									autoevalon=System.Convert.ToBoolean(Globals.GetInstance().Settings["VUProcNewVUAuto"]);
									if (autoevalon )
									{
										IFSInsertFileList[7] = "E";
									}
									else
									{
										IFSInsertFileList[7] = "N";
									}
								}

						}
						
                        Logger.GetInstance().Log("setting eval settings", "GetRetrivalFile", "DBArchive");
						// Slot 14 gets the code of the first enabled option, checked in the order
						// written, and 0 when none is set. For example, a DC file with
						// DCPromptUnknownVeh false and DCIgnoreUnknownVeh true gets 2.
						if(IFSInsertFileList[0] == "DC")
						{
							if (Convert.ToBoolean(Globals.GetInstance().Settings["DCPromptUnknownVeh"]))
							{
								IFSInsertFileList[14] = "1"; //Error 1, then don't import
							}
							else if (Convert.ToBoolean(Globals.GetInstance().Settings["DCIgnoreUnknownVeh"]))
								{
									IFSInsertFileList[14] = "2"; //Error 2, then import without veh assignment
								}
								else if (Convert.ToBoolean(Globals.GetInstance().Settings["DCAssignBlkVeh"]))
									{
										IFSInsertFileList[14] = "3"; //Error 3, then import with a black vehicle
									}
									else if (Convert.ToBoolean(Globals.GetInstance().Settings["DCAddUnVehicle"]))
										{
											IFSInsertFileList[14] = "4"; //Error 4, then add an unknown vehicle
										}
										else
										{
											IFSInsertFileList[14] = "0";  //if auto is on
										}
						}
						else if(IFSInsertFileList[0] == "VU")
							{
								if (Convert.ToBoolean(Globals.GetInstance().Settings["VUPromptUnknownDriv"]))
								{
									IFSInsertFileList[14] = "1"; //Error 1, then don't import
								}
								else if (Convert.ToBoolean(Globals.GetInstance().Settings["VUIgnoreUnknownDriv"]))
									{
										IFSInsertFileList[14] = "2"; //Error 2, then import without veh assignment
									}
									else if (Convert.ToBoolean(Globals.GetInstance().Settings["VUAddUnDriver"]))
										{
											IFSInsertFileList[14] = "3"; //Error 3, then import with 		
										}
										else
										{
											IFSInsertFileList[14] = "0";  //if auto is on
										}
							}
						else
						{
							if (Convert.ToBoolean(Globals.GetInstance().Settings["SVPromptUnknownDriv"]))
							{
								IFSInsertFileList[14] = "1"; //Error 1, then don't import
							}
							else if (Convert.ToBoolean(Globals.GetInstance().Settings["SVIgnoreUnknownDriv"]))
								{
									IFSInsertFileList[14] = "2"; //Error 2, then import without veh assignment
								}
								else
								{
									IFSInsertFileList[14] = "0";  //if auto is on
								}
						}

						// Stores the bytes first. The returned download id links the IFS row
						// inserted next to these bytes, and a negative id ends the call with -702.
						intDownloadid = new DBDownLoadData().InsertFileInfoDB(BinargetFile);

						ret = intDownloadid;

						if (intDownloadid < 0)
						{
                            Logger.GetInstance().Log("Unable to insert in Temp Download file", "GetRetrivalFile", "DBArchive");
							if (tr != null) tr.Rollback();
							ret=-1;
							return -702;
						}
						else
                        {
                            Logger.GetInstance().Log("Calling DBDownLoadData().InsertFileInfo", "GetRetrivalFile", "DBArchive");
							// A positive result becomes ret, which lets the retrieval record be
							// written below. Otherwise the whole row is logged and the call ends
							// with -702.
							int sucess=new DBDownLoadData().InsertFileInIFS(IFSInsertFileList,intDownloadid);

							if (sucess > 0)
							{
                                Logger.GetInstance().Log("File inserted in KT_DOWNLOAD_FILES successfully", "GetRetrivalFile", "DBArchive");
								ret = sucess;
							}
							else
							{
                                Logger.GetInstance().Log("Problem inserting file in KT_DOWNLOAD_FILES, rolling back transaction", "GetRetrivalFile", "DBArchive");
                                Logger logger = Logger.GetInstance();
                                logger.Log(IFSInsertFileList[0] + "," + IFSInsertFileList[1] + "," + IFSInsertFileList[2] + "," + IFSInsertFileList[3] + "," + IFSInsertFileList[4] + "," + IFSInsertFileList[13] + "," + IFSInsertFileList[6] + "," + IFSInsertFileList[7] + "," + IFSInsertFileList[14] + "," + IFSInsertFileList[12].Replace("''", "'"), "GetRetrivalFile", "DBArchive");
                                ret = -1;
								return -702;
							}
						}


					}
					else
					{
                        Logger.GetInstance().Log("Retrieving file into client folder", "GetRetrivalFile", "DBArchive");
						// Folder mode writes the bytes to arrFileList[7] + arrFileList[8]. The two
						// are joined as plain text, so slot 7 must end with a path separator.
						DirectoryInfo dirInfo = new DirectoryInfo(arrFileList[7]);			
						if (dirInfo.Exists) //if the Path exists
						{
							ret = 0;
                            Logger.GetInstance().Log("Retrieving binary file", "GetRetrivalFile", "DBArchive");
							byte[] BinargetFile=null;
                            Logger.GetInstance().Log("Calling GetBinaryFile", "GetRetrivalFile", "DBArchive");
							BinargetFile=GetBinaryFile(arrFileList);
							// FileMode.Create overwrites any existing file of the same name in the
							// folder.
							FileStream binfile = new FileStream(arrFileList[7]+arrFileList[8], FileMode.Create, FileAccess.Write);
							try
							{
								
								// Bytes are written one at a time. The stream is closed before the
								// timestamp is set, so no later write from the stream changes that
								// time.
								foreach (byte onebyte in BinargetFile)
									binfile.WriteByte(onebyte);
						
								binfile.Close();
								FileInfo fi=new FileInfo(arrFileList[7]+arrFileList[8]);
						
								string strLMD=GetLastModifiedDate(arrFileList);																					
								DateTime dtLastModified=Convert.ToDateTime(strLMD);
								// Gives the written file the last-modified date stored in the
								// archive, not the time of retrieval.
								fi.LastWriteTime=dtLastModified;
                                Logger.GetInstance().Log("Binary file created successfully", "GetRetrivalFile", "DBArchive");
								ret=1;
							}
							catch(Exception e1)
							{
								// On any write or date failure, the partial file is marked Offline
								// and deleted. The call then returns -701 without writing a
								// retrieval record.
								binfile.Close();
                                Logger.GetInstance().Log("Problem creating binary file because " + e1.Message + ", rolling back transaction", "GetRetrivalFile", "DBArchive");
                                Logger.GetInstance().Log("One of the reason for the problem could be: the File: " + arrFileList[8].ToString() + " is already deleted by another user in the mean time", "GetRetrivalFile", "DBArchive");
                                System.IO.File.SetAttributes(arrFileList[7] + arrFileList[8], FileAttributes.Offline);
                                Logger.GetInstance().Log("Deleting the created file", "GetRetrivalFile", "DBArchive");
                                File.Delete(arrFileList[7] + arrFileList[8]);
                                Logger.GetInstance().Log("file deleted successfully and now transaction is being rolled back", "GetRetrivalFile", "DBArchive");
								ret=-1;
								return -701;			
							}	
				
						}
						else
						{
							// A missing folder leaves ret at -1, which skips the retrieval record
							// and makes the method return 2.
							ret=-1;
                            Logger.GetInstance().Log("Folder doesnot exist or path does not found: ", "GetRetrivalFile", "DBArchive");
						}

					}

					// Only a successful evaluation insert or file write reaches this point. The
					// retrieval is recorded first, and the archive copy is removed only after that
					// record exists.
					if(ret > 0)
					{//insert into KT_RETRIEVAL_DETAIL 
						int sucess=0;
                        Logger.GetInstance().Log("Calling InsertRetriveInfo", "GetRetrivalFile", "DBArchive");
						// A result of 0 or less ends the call with -703.
						sucess = InsertRetriveInfo(arrFileList);
						if(sucess > 0)
						{
                            Logger.GetInstance().Log("Data inserted succesfully in KT_RETRIEVE_DETAILS", "GetRetrivalFile", "DBArchive");
							ret=sucess;
						}
						else
						{
                            Logger.GetInstance().Log("Problem inserting file in KT_RETRIEVE_DETAILS, rolling back transaction", "GetRetrivalFile", "DBArchive");
							if (tr != null) tr.Rollback();
							return -703;
						}
						// When deletion is requested, DelArchiveDetail removes the stored bytes
						// and marks the download as deleted. A failure returns -704 after the
						// retrieval record has already been written.
						if(IsDeleteArcFile == true)
						{
							sucess=DelArchiveDetail(arrFileList);					
							if(sucess > 0)
							{
                                Logger.GetInstance().Log("Data deleted succesfully from KT_ARCHIVE_DETAILS", "GetRetrivalFile", "DBArchive");
								ret=sucess;
							}
							else
							{
                                Logger.GetInstance().Log("Problem Data deleted succesfully from KT_ARCHIVE_DETAILS, rolling back transaction", "GetRetrivalFile", "DBArchive");
								return -704;
							}
						}

						// ret now holds the row count of the last step, and one row maps to 0. For
						// example, InsertRetriveInfo inserting its single row with no deletion
						// requested gives 0.
						if(ret==1)
						{
                            Logger.GetInstance().Log("Commiting data successfully", "GetRetrivalFile", "DBArchive");
							return 0;
						}
						else
						{
                            Logger.GetInstance().Log("Rolling back transaction", "GetRetrivalFile", "DBArchive");
							return ret;
						}
					}
					else
					{
                        // Reached only when the folder was missing, since every other path either
                        // returned already or left ret positive.
                        Logger.GetInstance().Log("Commiting data successfully", "GetRetrivalFile", "DBArchive");
						return 2;
					}
				}
				catch(System.Data.SqlClient.SqlException CommonSQLError)
				{
					// Errors from the SQL client give -705; the log names InsertRetriveInfo as the
					// source.
					Logger.GetInstance().Log("Error : " + CommonSQLError.Message, "InsertRetriveInfo", "DBArchive");
					return -705;
				}
				catch(Exception commonerror)
				{
					Logger.GetInstance().Log("Error : " + commonerror.Message, "InsertRetriveInfo", "DBArchive");
					// IndexOf > 0 is true only when 'denied' appears after the first character.
					// Such messages return 3; all others return 4.
					if(commonerror.Message.IndexOf("denied",0) > 0)
					{
						return 3;
					}
					else
					{
						return 4;
					}
				}

		}

		/// <summary>
		/// Fills dsDriverlist with one row per site driver active in the date range, plus that
		/// driver's latest card download. A driver counts when hired on or before endDate, leaving
		/// on or after startDate or never, and holding a card valid in the range or without start
		/// or expiry dates. Returns 0 or -706.
		/// </summary>
		public int GetDriverList(string strSiteCode,ref System.Data.DataSet dsDriverlist,string startDate,string endDate)
		{
			try
			{
				// GetConnection is called with the same two keys in every database method of this
				// class.
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection(@"CompanyDBSQL","SQLFlag");
				System.Data.SqlClient.SqlCommand command;
				string strSQL="";
				// The setting chooses the WholeName layout and sort: Surname,Forename,ID or
				// ID,Surname,Forename. Any other value leaves strSQL empty, so the fill fails and
				// the method returns -706.
				string strIndexType=Globals.GetInstance().Settings["DriverReferenceName"].ToString();		
				if(strIndexType.Equals("Name,Driver Code  Order By Surname, Forname"))
				{
                    // isnull turns missing parts into empty text, so a driver without an ID still
                    // gives Surname,Forename, with a trailing comma.
                    strSQL = @"SELECT  isnull(d.KF_SUR_NM,'') + ',' + isnull(d.KF_FOR_NM,'') + ','+ isnull(d.kf_drv_id_no,'') as WholeName";
					// Dates are parsed with the current culture and written as MM/dd/yyyy, which
					// SQL Server style 101 reads as month/day/year. The left joins keep drivers
					// with no download, whose date is null. Rows with a download are kept only
					// when their date equals the latest date recorded for the same download id.
					strSQL+=" ,a.KF_LASTDOWNLOAD_DATE,a.KF_FIRSTACTIVITYDATE,a.KF_LAST_ACTIVITYDATE,b.KF_ARCHIVE_STATUS,d.KF_DRV_CODE" +
							" FROM KT_DRIVER d INNER JOIN KT_DRIVER_CARD e ON d.KF_DRV_CODE = e.KF_DRV_CODE" +
							" LEFT OUTER JOIN KT_DCFILE_DETAIL a ON a.KF_DRV_CODE = d.KF_DRV_CODE" +
							" LEFT OUTER JOIN KT_DOWNLOAD_FILES b on a.KF_DOWNLOAD_ID = b.KF_DOWNLOAD_ID" +
							" WHERE d.KF_SITE_CODE=@SiteCode "+
							"AND (convert(datetime,convert(datetime,d.kf_hiring_dt),101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) and "+
							"((convert(datetime,convert(datetime,d.kf_leaving_dt),101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)) or (convert(datetime,convert(datetime,d.kf_leaving_dt),101) is Null )) AND " +
							"(convert(datetime,convert(datetime,e.KF_START_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)OR"+
							" (e.KF_START_DATE IS NULL)) AND "+
							" (convert(datetime,convert(datetime,e.KF_EXPIRY_DATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) " +							
							" OR (e.KF_EXPIRY_DATE IS NULL)) " +
							" AND "+
							"(a.KF_LASTDOWNLOAD_DATE is null or "+
							"(a.KF_LASTDOWNLOAD_DATE = (select max(dcd1.KF_LASTDOWNLOAD_DATE) from kt_dcfile_detail dcd1,kt_driver_card dcrd where dcd1.KF_DRV_CODE = dcrd.KF_DRV_CODE "+
							"and dcd1.KF_DOWNLOAD_ID =b.KF_DOWNLOAD_ID )))group by d.KF_SUR_NM,d.KF_FOR_NM,d.kf_drv_id_no, a.KF_LASTDOWNLOAD_DATE,a.KF_FIRSTACTIVITYDATE,"+
							 "a.KF_LAST_ACTIVITYDATE,b.KF_ARCHIVE_STATUS,d.KF_DRV_CODE order by d.KF_SUR_NM,d.KF_FOR_NM,d.kf_drv_id_no,a.KF_LASTDOWNLOAD_DATE desc ";

				}
				else if(strIndexType.Equals("Driver Code,Surname forename Order by reference"))
				{
					// Same query with the ID first in WholeName, sorted by ID, then name, then
					// newest download.
					strSQL = @"SELECT isnull(d.kf_drv_id_no,'') +','+ isnull(d.KF_SUR_NM,'') + ',' + isnull(d.KF_FOR_NM,'') as WholeName";
					strSQL+=" ,a.KF_LASTDOWNLOAD_DATE,a.KF_FIRSTACTIVITYDATE,a.KF_LAST_ACTIVITYDATE,b.KF_ARCHIVE_STATUS,d.KF_DRV_CODE" +
							" FROM KT_DRIVER d INNER JOIN KT_DRIVER_CARD e ON d.KF_DRV_CODE = e.KF_DRV_CODE"+
							" LEFT OUTER JOIN KT_DCFILE_DETAIL a ON a.KF_DRV_CODE = d.KF_DRV_CODE"+
							" LEFT OUTER JOIN KT_DOWNLOAD_FILES b on a.KF_DOWNLOAD_ID = b.KF_DOWNLOAD_ID"+
							" WHERE d.KF_SITE_CODE=@SiteCode "+
							"AND (convert(datetime,convert(datetime,d.kf_hiring_dt),101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) and "+
							"((convert(datetime,convert(datetime,d.kf_leaving_dt),101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)) or (convert(datetime,convert(datetime,d.kf_leaving_dt),101) is Null )) AND" +
							" (convert(datetime,convert(datetime,e.KF_START_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)"+
							" OR (e.KF_START_DATE IS NULL))"+
							"AND  "+
							"(convert(datetime,convert(datetime,e.KF_EXPIRY_DATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) " +							
							" OR (e.KF_EXPIRY_DATE IS NULL)) "+
							"AND "+
							"(a.KF_LASTDOWNLOAD_DATE is null or "+
							"(a.KF_LASTDOWNLOAD_DATE = (select max(dcd1.KF_LASTDOWNLOAD_DATE) from kt_dcfile_detail dcd1,kt_driver_card dcrd where dcd1.KF_DRV_CODE = dcrd.KF_DRV_CODE "+
							"and dcd1.KF_DOWNLOAD_ID =b.KF_DOWNLOAD_ID )))group by d.KF_SUR_NM,d.KF_FOR_NM,d.kf_drv_id_no, a.KF_LASTDOWNLOAD_DATE,a.KF_FIRSTACTIVITYDATE,"+
						  "a.KF_LAST_ACTIVITYDATE,b.KF_ARCHIVE_STATUS,d.KF_DRV_CODE order by d.kf_drv_id_no,d.KF_SUR_NM,d.KF_FOR_NM,a.KF_LASTDOWNLOAD_DATE desc ";


				}
		
				command = new System.Data.SqlClient.SqlCommand(strSQL,oConn);
				command.CommandType = System.Data.CommandType.Text;
				command.CommandText = strSQL;
				
				// Only the site code is a parameter; the dates are already part of the text.
				m_daDriverList = new System.Data.SqlClient.SqlDataAdapter(strSQL,oConn);
				m_daDriverList.SelectCommand.Parameters.AddWithValue("@SiteCode", strSiteCode ?? "");

				// Fill adds the rows to the caller's DataSet in the adapter's default table, named
				// Table.
				m_daDriverList.Fill(dsDriverlist);
				return 0;
			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error : " + CommonSQLError.Message, "GetDriverList", "DBArchive");
				return -706;
			}
			catch(Exception commonerror)
			{
				Logger.GetInstance().Log("Error : " + commonerror.Message, "GetDriverList", "DBArchive");
				return -706;
			}
		}

		/// <summary>
		/// Fills dsFilelist with successfully archived card files of the given driver codes. A file
		/// is included when its activity overlaps the range, or when it has no activity dates but
		/// was downloaded in the range. Returns 0 or -707.
		/// </summary>
		public int GetDCFilelist(ref System.Data.DataSet dsFilelist,string[] arrDriverList,string startDate,string endDate)
		{
			try
			{
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection(@"CompanyDBSQL","SQLFlag");
				System.Data.SqlClient.SqlCommand command;				
				string strSQL=null;

				int intCount;
				// Builds one placeholder per driver; for example, three codes give
				// @DrvCode0,@DrvCode1,@DrvCode2, and the same names are bound further down. An
				// empty array leaves the IN list empty, which the server rejects, so the method
				// returns -707.
				for(intCount=0;intCount<arrDriverList.Length;intCount++)
				{
					strSQL = strSQL + "@DrvCode" + intCount.ToString();
					if(intCount != arrDriverList.Length-1)
					{
						strSQL = strSQL + ",";
					}
				}

				string strQuery="";
				string strIndexType=Globals.GetInstance().Settings["DriverReferenceName"].ToString();
				// Name layout. It also accepts files whose last activity date is 01/01/1900, and
				// bounds the download date of files without activity on both sides.
				if(strIndexType.Equals("Name,Driver Code  Order By Surname, Forname"))
				{
					strQuery = @"SELECT  isnull(d.KF_SUR_NM,'') + ',' + isnull(d.KF_FOR_NM,'') + ','+ isnull(d.kf_drv_id_no,'') as WholeName";
						strQuery += " ,b.KF_ORIGINAL_FILENAME, a.KF_DRIVERCARD_NO,b.KF_FILE_SIZE,b.KF_ARCHIVE_DATE,b.KF_DOWNLOAD_ID,b.KF_TRANSFER_COMMENT,c.KF_LOCK_STATUS" +
							" FROM KT_DCFILE_DETAIL a, KT_DOWNLOAD_FILES b,KT_ARCHIVE_DETAIL c ,(select x.kf_drv_id_no, x.KF_SUR_NM, x.KF_FOR_NM, y.KF_DRIVERCARD_NO" +
							" from KT_DRIVER x, KT_DRIVER_CARD y where x.KF_DRV_CODE=y.KF_DRV_CODE AND (x.KF_DRV_CODE IN ("+strSQL+"))) d" +
							" WHERE a.KF_DOWNLOAD_ID = b.KF_DOWNLOAD_ID AND a.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID AND " +
							" a.KF_DRIVERCARD_NO = d.KF_DRIVERCARD_NO"+
							" AND b.KF_ARCHIVE_STATUS='Success'"+
							"AND ((convert(datetime,convert(varchar,a.KF_FIRSTACTIVITYDATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) AND "+
							" (convert(datetime,convert(varchar,a.KF_LAST_ACTIVITYDATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)"+
							"OR convert(datetime,convert(varchar,a.KF_LAST_ACTIVITYDATE,101),101) =convert(datetime,'01/01/1900',101) )" +
							"\tOR (a.KF_FIRSTACTIVITYDATE is NULL and convert(datetime,convert(varchar,a.KF_LASTDOWNLOAD_DATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101) and convert(datetime,convert(varchar,a.KF_LASTDOWNLOAD_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)))) order by d.KF_SUR_NM,d.KF_FOR_NM,d.kf_drv_id_no";
				}
				else if(strIndexType.Equals("Driver Code,Surname forename Order by reference"))
				{
					// ID layout. Unlike the name layout, it has no 01/01/1900 case and bounds
					// download dates only from below.
					strQuery = @"SELECT isnull(d.kf_drv_id_no,'') +','+ isnull(d.KF_SUR_NM,'') + ',' + isnull(d.KF_FOR_NM,'') as WholeName";
						strQuery += " ,b.KF_ORIGINAL_FILENAME, a.KF_DRIVERCARD_NO,b.KF_FILE_SIZE,b.KF_ARCHIVE_DATE,b.KF_DOWNLOAD_ID,b.KF_TRANSFER_COMMENT,c.KF_LOCK_STATUS" +
							" FROM KT_DCFILE_DETAIL a, KT_DOWNLOAD_FILES b,KT_ARCHIVE_DETAIL c ,(select x.kf_drv_id_no, x.KF_SUR_NM, x.KF_FOR_NM, y.KF_DRIVERCARD_NO" +
							" from KT_DRIVER x, KT_DRIVER_CARD y where x.KF_DRV_CODE=y.KF_DRV_CODE AND (x.KF_DRV_CODE IN ("+strSQL+"))) d" +
							" WHERE a.KF_DOWNLOAD_ID = b.KF_DOWNLOAD_ID AND a.KF_DOWNLOAD_ID = c.KF_DOWNLOAD_ID AND " +
							"a.KF_DRIVERCARD_NO = d.KF_DRIVERCARD_NO"+
							" AND b.KF_ARCHIVE_STATUS='Success'"+
							"AND ((convert(datetime,convert(varchar,a.KF_FIRSTACTIVITYDATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) AND "+
							" (convert(datetime,convert(varchar,a.KF_LAST_ACTIVITYDATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)"+
							"))";
							strQuery +="\tOR (a.KF_FIRSTACTIVITYDATE is NULL and convert(datetime,convert(varchar,a.KF_LASTDOWNLOAD_DATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101))) order by d.kf_drv_id_no,d.KF_SUR_NM,d.KF_FOR_NM";

				}
				command = new System.Data.SqlClient.SqlCommand(strQuery,oConn);
				command.CommandType = System.Data.CommandType.Text;
				command.CommandText = strQuery;
				
				m_daFileList = new System.Data.SqlClient.SqlDataAdapter(strQuery,oConn);
				// Binds each code to its placeholder; a null code is sent as empty text.
				for(intCount=0;intCount<arrDriverList.Length;intCount++)
				{
					m_daFileList.SelectCommand.Parameters.AddWithValue("@DrvCode" + intCount.ToString(), arrDriverList[intCount] ?? "");
				}

				m_daFileList.Fill(dsFilelist);
				return 0;
			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error : " + CommonSQLError.Message, "GetDCFilelist", "DBArchive");
				return -707;
			}
			catch(Exception commonerror)
			{
				Logger.GetInstance().Log("Error : " + commonerror.Message, "GetDCFilelist", "DBArchive");
				return -707;
			}
		}
		
		//This function returns the binary file according to the download_id.
		public byte[] GetBinaryFile(string[] arrFileList)
		{
			byte[] ret=null;
			try
			{
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				
				
				string strSQL = "SELECT KF_ARCHIVE_FILE FROM KT_ARCHIVE_DETAIL WHERE "
					+"KF_DOWNLOAD_ID=@DownloadId ";
				
				m_commandSQL = new System.Data.SqlClient.SqlCommand(strSQL,oConn);
				m_commandSQL.CommandType = System.Data.CommandType.Text;
				m_commandSQL.CommandText = strSQL;
				m_commandSQL.Parameters.AddWithValue("@DownloadId", arrFileList[0] ?? "");
				
				// ExecuteScalar yields null when no row matches, and the cast keeps it null. A
				// database NULL in KF_ARCHIVE_FILE makes the cast throw, which also ends in a null
				// result.
				ret= (byte[])m_commandSQL.ExecuteScalar();
				return ret;
			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error :"+CommonSQLError.Message,"GetBinaryFile","DBArchive");
				return ret;
			}
			catch (Exception commonerror)
			{
				Logger.GetInstance().Log("Error :"+commonerror.Message,"GetBinaryFile","DBArchive");
				return ret;
			}
		}

		/// <summary>
		/// Writes one KT_RETRIEVAL_DETAIL row for arrFileList. Returns the affected row count,
		/// which is 1 on success, or -703 on any error.
		/// </summary>
		public int InsertRetriveInfo(string[] arrFileList)
		{
			try
			{
			
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				int retval=0;
				// The stored parent id is Globals.ParentID plus one, computed by SQL Server. With
				// ParentID 5, the text '5 '+1 is converted to int and gives 6.
				retval=Globals.GetInstance().ParentID;
				string comments=null;
				comments=arrFileList[7];
				// Drops the last character of the target folder, so C:\Out\ becomes C:\Out. Quotes
				// are doubled because the value is joined into the SQL text, where it becomes
				// KF_TARGET_SELECTION.
				comments=comments.Substring(0,comments.Length-1).Replace("'","''");
				
				System.DateTime retrievedttm=Convert.ToDateTime(arrFileList[11]);
				// Rewrites the retrieval date from slot 11 as MM/dd/yyyy HH:mm:ss with a literal
				// colon, as GetRetrivalFile does.
				string strTime=System.DateTime.Parse(arrFileList[11]).ToString("MM/dd/yyyy");
				string timeSeparator  = System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator;
				strTime=strTime+ " "+ System.DateTime.Parse(arrFileList[11]).ToString("HH:mm:ss").Replace(timeSeparator,":");


				string strSQL;
				// Values line up with the columns: parent id, @DownloadId, retrieval date, user,
				// @RetriveDelete from slot 5, target folder, @Comment from slot 4, then the
				// current server time and the user again.
				strSQL = "insert into KT_RETRIEVAL_DETAIL" +
					"(KF_PARENT_ID,KF_DOWNLOAD_ID,KF_RETRIVE_DATE,KF_RETRIVE_USER,KF_RETRIVE_DELETE," +
					"KF_TARGET_SELECTION,KF_COMMENT,KF_UPDATE_DATE,KF_UPDATE_USER) values ('"+retval+" '+1,@DownloadId,Convert(datetime,'"+ strTime +"',120),N'"+Globals.UserCode.Replace("'","''")+"',"
					+ "@RetriveDelete,N'" + comments + "',@Comment,Convert(datetime,getdate(),120),N'"+Globals.UserCode.Replace("'","''")+"')";


				m_command = new System.Data.SqlClient.SqlCommand( strSQL, oConn);
				m_command.CommandType = System.Data.CommandType.Text;
				m_command.Parameters.AddWithValue("@DownloadId", arrFileList[0] ?? "");
				m_command.Parameters.AddWithValue("@RetriveDelete", arrFileList[5] ?? "");
				m_command.Parameters.AddWithValue("@Comment", arrFileList[4] ?? "");
				
				m_command.CommandText = strSQL;
				// The logged text shows the placeholders, not the bound values.
				Logger.GetInstance().Log("Query = " + m_command.CommandText , "InsertRetriveInfo", "DBArchive");
				
				int ret = m_command.ExecuteNonQuery( );
					

				return ret;
			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error : " + CommonSQLError.Message, "InsertRetriveInfo", "DBArchive");
				return -703;
			}
			catch (Exception commonerror)
			{
				Logger.GetInstance().Log("Error :"+commonerror.Message, "InsertRetriveInfo", "DBArchive");
				return -703;
			}
		}

		/// <summary>
		/// Deletes the archived bytes of download arrFileList[0], then marks its KT_DOWNLOAD_FILES
		/// row as DELETED with the deletion date and user. Returns the update's row count. Returns
		/// -704 when the delete does not remove exactly one row, or on any error.
		/// </summary>
		public int DelArchiveDetail(string[] arrFileList)
		{
			try
			{
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

				string str = "DELETE FROM KT_ARCHIVE_DETAIL WHERE " +
					"KF_DOWNLOAD_ID= @DownloadId ";
				Logger.GetInstance().Log(str,"DelArchiveDetail","DBArchive");
				m_command = new System.Data.SqlClient.SqlCommand(str,oConn);
				m_command.CommandType = System.Data.CommandType.Text;
				m_command.CommandText = str;
				m_command.Parameters.AddWithValue("@DownloadId", arrFileList[0] ?? "");
				int ret=m_command.ExecuteNonQuery();

				if(ret == 1)
				{
					string strSQL="UPDATE KT_DOWNLOAD_FILES SET KF_ARCHIVE_STATUS='DELETED',KF_ARCHIVE_DELETED='B',KF_ARCHIVE_DELDATE = Convert(datetime,getdate(),120),KF_UPDATE_DATE =Convert(datetime,getdate(),120),KF_UPDATE_USER =N'"+Globals.UserCode.Replace("'","''")+
						"' WHERE KF_DOWNLOAD_ID= @DownloadId " ;
					Logger.GetInstance().Log(strSQL,"DelArchiveDetail","DBArchive");
					// Reuses the same command object, so the @DownloadId parameter bound for the
					// delete also serves the update.
					m_command.CommandText = strSQL;
					ret=m_command.ExecuteNonQuery();
					return ret;
				}
				return -704;
			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error : " + CommonSQLError.Message,"DelArchiveDetail","DBArchive.cs");
				return -704;
			}
			catch(Exception commonerror)
			{
				Logger.GetInstance().Log("Error : " + commonerror.Message, "DelArchiveDetail","DBArchive");
				return -704;
			}
		}

		/// <summary>
		/// Sets KF_LOCK_STATUS for one download. Returns the number of rows changed, 0 when the id
		/// is unknown, or -611 on error.
		/// </summary>
		public int UpdateLockstatus(string strDownloadID,string strLockstatus)
		{
			try
			{
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				
				string strSQL="UPDATE KT_ARCHIVE_DETAIL SET KF_LOCK_STATUS =@LockStatus WHERE KF_DOWNLOAD_ID =@DownloadId " ;

				m_commandSQL = new System.Data.SqlClient.SqlCommand(strSQL,oConn);
				m_commandSQL.CommandType = System.Data.CommandType.Text;
				Logger.GetInstance().Log(strSQL,"strUpdateLockstatus","DBArchive");
				m_commandSQL.CommandText = strSQL;
				m_commandSQL.Parameters.AddWithValue("@LockStatus", strLockstatus ?? "");
				m_commandSQL.Parameters.AddWithValue("@DownloadId", strDownloadID ?? "");
				return m_commandSQL.ExecuteNonQuery();
				
			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error :"+CommonSQLError.Message, "strUpdateLockstatus","DBArchive");
				return -611;
			}
			catch(Exception commonerror)
			{
				Logger.GetInstance().Log("Error :"+commonerror.Message, "strUpdateLockstatus", "DBArchive");
				return -611;
			}
		}

		/// <summary>
		/// Returns the highest KF_PARENT_ID, such as 7 when the stored ids are 3 and 7. Returns 0
		/// when the table is empty and -611 on error.
		/// </summary>
		public int GetParentid()
		{
			try
			{
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				
				string strSQL="SELECT MAX(KF_PARENT_ID)FROM KT_RETRIEVAL_DETAIL ";
			
				m_commandSQL = new System.Data.SqlClient.SqlCommand(strSQL,oConn);
				m_commandSQL.CommandType = System.Data.CommandType.Text;
				Logger.GetInstance().Log(strSQL,"GetParentid","DBArchive");
				m_commandSQL.CommandText = strSQL;
				
				int retval=0;
				object retobj=null;				
				retobj=m_commandSQL.ExecuteScalar();
				// MAX over an empty table gives a database NULL, which is read here as 0.
				if(retobj != System.DBNull.Value)
				{
					retval=Convert.ToInt32(retobj);
				}
				else
				{
					retval=0;
				}
				return retval;
				
			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error :"+CommonSQLError.Message, "GetParentid","DBArchive");
				return -611;
			}
			catch(Exception commonerror)
			{
				Logger.GetInstance().Log("Error :"+commonerror.Message, "GetParentid", "DBArchive");
				return -611;
			}
		}

		/// <summary>
		/// Returns KF_FILE_LASTMODIFYDATE of download arrFileList[0] as text. A missing row or a
		/// NULL column gives an empty string. On errors it returns the SQL error number as text, or
		/// -611 as text.
		/// </summary>
		public string GetLastModifiedDate(string[] arrFileList)
		{
			try
			{
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strSQL = "select KF_FILE_LASTMODIFYDATE from KT_DOWNLOAD_FILES WHERE "
					+" KF_DOWNLOAD_ID=@DownloadId ";
				m_commandSQL = new System.Data.SqlClient.SqlCommand(strSQL,oConn);
				m_commandSQL.CommandType = System.Data.CommandType.Text;
				m_commandSQL.CommandText = strSQL;
				m_commandSQL.Parameters.AddWithValue("@DownloadId", arrFileList[0] ?? "");
				
				return Convert.ToString(m_commandSQL.ExecuteScalar());
			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error :"+CommonSQLError.Message, "GetLastModifiedDate","DBArchive");
				return CommonSQLError.Number.ToString();
			}
			catch (Exception commonerror)
			{
				Logger.GetInstance().Log("Error :"+ commonerror.Message, "GetLastModifiedDate","DBArchive");
				return "-611";
			}
		}

		/// <summary>
		/// Fills dataSet with card summary rows for site drivers employed in the month of strMonth.
		/// Each row holds the card, the issuing country short name (WLD when unknown), the latest
		/// download and file details. Returns 0, the SQL error number, or -401.
		/// </summary>
		public int GetDCASummary(string strMonth,string strSite,ref System.Data.DataSet dataSet)
		{
			try
			{
				// The month is widened to its first and last day; for example, February 2024 gives
				// 02/01/2024 to 02/29/2024 because DaysInMonth returns 29.
				DateTime dtMonthYear=CommonFunctions.MonthYearToDate(strMonth);
				int monthrange=dtMonthYear.Month;
				int yearrange=dtMonthYear.Year;

				int endMonth = DateTime.DaysInMonth(yearrange, monthrange);
				DateTime dtMonthyearEnd = new DateTime(yearrange, monthrange, endMonth);
				string strMonthEnd = CommonFunctions.DateToString(dtMonthyearEnd);
				
				DateTime dtTMYStart = new DateTime(yearrange, monthrange, 1);
				string strMonthStart = CommonFunctions.DateToString(dtTMYStart);
				string strQuery="";
				
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

				string strIndexType=Globals.GetInstance().Settings["DriverReferenceName"].ToString();
				if(strIndexType.Equals("Name,Driver Code  Order By Surname, Forname"))
				{
					strQuery="SELECT  isnull(d.KF_SUR_NM,'') + ',' + isnull(d.KF_FOR_NM,'') + ','+ isnull(d.kf_drv_id_no,'') as WholeName";
						// The country table is in another database. Both sides of that join are
						// cast to the database default collation so they can be compared.
						strQuery +=",e.KF_DRIVERCARD_NO, isnull(b1.KF_COUNTRY_SHORTNAME,'WLD') as KF_COUNTRY_NAME,"+
							"a.KF_LASTDOWNLOAD_DATE,a.KF_FIRSTACTIVITYDATE,a.KF_LAST_ACTIVITYDATE,"+
							"b.KF_FILE_SIZE,b.KF_ORIGINAL_FILENAME,b.KF_ARCHIVE_DATE,b.KF_TRANSFER_COMMENT,"+
							"b.KF_ARCHIVE_STATUS,KF_IS_RUSSIAN_CARD " +
							" FROM  KT_DRIVER d INNER JOIN KT_DRIVER_CARD e ON d.KF_DRV_CODE = e.KF_DRV_CODE"+
							" LEFT JOIN TISAdminDB.dbo.KT_COUNTRY b1 ON e.KF_ISSUE_STATE collate database_default = b1.KF_COUNTRY_SHORTCODE collate database_default"+
							" LEFT OUTER JOIN KT_DCFILE_DETAIL a ON a.KF_DRV_CODE = d.KF_DRV_CODE "+
							" LEFT OUTER JOIN KT_DOWNLOAD_FILES b on a.KF_DOWNLOAD_ID = b.KF_DOWNLOAD_ID "+
							"   WHERE d.KF_SITE_CODE=@SiteCode "+
							"AND (convert(datetime,convert(datetime,d.kf_hiring_dt),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101)) and "+
							"((convert(datetime,convert(datetime,d.kf_leaving_dt),101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)) or (convert(datetime,convert(datetime,d.kf_leaving_dt),101) is Null )) AND"+
							" (convert(datetime,convert(datetime,e.KF_START_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101) OR (e.KF_START_DATE IS NULL))"+
							"AND  "+
							"(convert(datetime,convert(datetime,e.KF_EXPIRY_DATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101) " +							
							" OR (e.KF_EXPIRY_DATE IS NULL))  "+
							"AND "+
							"(a.KF_LASTDOWNLOAD_DATE is null or "+
							"(a.KF_LASTDOWNLOAD_DATE = (select max(dcd1.KF_LASTDOWNLOAD_DATE) from kt_dcfile_detail dcd1,kt_driver_card dcrd where dcd1.KF_DRV_CODE = dcrd.KF_DRV_CODE "+
							"and dcd1.KF_DOWNLOAD_ID =b.KF_DOWNLOAD_ID )))order by d.KF_SUR_NM,d.KF_FOR_NM,d.kf_drv_id_no" +
							",a.KF_LASTDOWNLOAD_DATE desc";
				}
				else if(strIndexType.Equals("Driver Code,Surname forename Order by reference"))
				{
					// Same summary with the ID first in WholeName and sorted by ID, then name,
					// then newest download.
					strQuery="SELECT isnull(d.kf_drv_id_no,'') +','+ isnull(d.KF_SUR_NM,'') + ',' + isnull(d.KF_FOR_NM,'') as WholeName";
						strQuery +=",e.KF_DRIVERCARD_NO, isnull(b1.KF_COUNTRY_SHORTNAME,'WLD') as KF_COUNTRY_NAME,"+
							"a.KF_LASTDOWNLOAD_DATE,a.KF_FIRSTACTIVITYDATE,a.KF_LAST_ACTIVITYDATE,"+
							"b.KF_FILE_SIZE,b.KF_ORIGINAL_FILENAME,b.KF_ARCHIVE_DATE,b.KF_TRANSFER_COMMENT,"+
							"b.KF_ARCHIVE_STATUS,KF_IS_RUSSIAN_CARD " +
							" FROM  KT_DRIVER d INNER JOIN KT_DRIVER_CARD e ON d.KF_DRV_CODE = e.KF_DRV_CODE"+
							" LEFT JOIN TISAdminDB.dbo.KT_COUNTRY b1 ON e.KF_ISSUE_STATE collate database_default = b1.KF_COUNTRY_SHORTCODE collate database_default"+
							" LEFT OUTER JOIN KT_DCFILE_DETAIL a ON a.KF_DRV_CODE = d.KF_DRV_CODE "+
							" LEFT OUTER JOIN KT_DOWNLOAD_FILES b on a.KF_DOWNLOAD_ID = b.KF_DOWNLOAD_ID "+
							"   WHERE d.KF_SITE_CODE=@SiteCode "+
							"AND (convert(datetime,convert(datetime,d.kf_hiring_dt),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101)) and "+
							"((convert(datetime,convert(datetime,d.kf_leaving_dt),101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)) or (convert(datetime,convert(datetime,d.kf_leaving_dt),101) is Null )) AND"+
							" (convert(datetime,convert(datetime,e.KF_START_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101) OR (e.KF_START_DATE IS NULL))"+
							"AND  "+
							"(convert(datetime,convert(datetime,e.KF_EXPIRY_DATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101) " +							
							" OR (e.KF_EXPIRY_DATE IS NULL))  "+
							"AND "+
							"(a.KF_LASTDOWNLOAD_DATE is null or "+
							"(a.KF_LASTDOWNLOAD_DATE = (select max(dcd1.KF_LASTDOWNLOAD_DATE) from kt_dcfile_detail dcd1,kt_driver_card dcrd where dcd1.KF_DRV_CODE = dcrd.KF_DRV_CODE "+
							"and dcd1.KF_DOWNLOAD_ID =b.KF_DOWNLOAD_ID )))order by d.kf_drv_id_no,d.KF_SUR_NM,d.KF_FOR_NM" +
							",a.KF_LASTDOWNLOAD_DATE desc";

				}

				System.Data.SqlClient.SqlCommand command = oConn.CreateCommand();
				command.CommandText = strQuery;

				m_daVehicleList = new System.Data.SqlClient.SqlDataAdapter(strQuery,oConn);;
				m_daVehicleList.SelectCommand.Parameters.AddWithValue("@SiteCode", strSite ?? "");
				m_daVehicleList.Fill(dataSet);
				return 0;

			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error :"+CommonSQLError.Message,"GetDCASummary","DBArchive.cs");
				return CommonSQLError.Number;
			}
			catch(Exception commonerror)
			{
				Logger.GetInstance().Log("Error :"+commonerror.Message,"GetDCASummary","DBArchive.cs");
				return -401;
			}
		}

		/// <summary>
		/// Fills dataSet with the successfully archived card files of one driver at the site,
		/// newest download first; strDrvnm is matched against KF_DRV_CODE. A file is included if
		/// the driver was employed in the month and the file's activity overlaps it, its last
		/// activity is 01/01/1900, or it has no activity and was downloaded in the month. Returns 0
		/// or -1.
		/// </summary>
		public int GetDCAOverview(string strMonth,string strSite,string strDrvnm,ref System.Data.DataSet dataSet)
		{
			try
			{

				DateTime dtMonthYear=CommonFunctions.MonthYearToDate(strMonth);
				int monthrange=dtMonthYear.Month;
				int yearrange=dtMonthYear.Year;

				int endMonth = DateTime.DaysInMonth(yearrange, monthrange);
				DateTime dtMonthyearEnd = new DateTime(yearrange, monthrange, endMonth);
				string strMonthEnd = CommonFunctions.DateToString(dtMonthyearEnd);

				DateTime dtTMYStart = new DateTime(yearrange, monthrange, 1);
				string strMonthStart = CommonFunctions.DateToString(dtTMYStart);
				string strTempquery=null;
				string strQuery=null;
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				
				strTempquery="select a.KF_DRIVERCARD_NO,a.KF_LASTDOWNLOAD_DATE,a.KF_FIRSTACTIVITYDATE,a.KF_LAST_ACTIVITYDATE,b.KF_FILE_SIZE," +
					"b.KF_ORIGINAL_FILENAME,b.KF_ARCHIVE_DATE,isnull(b1.KF_COUNTRY_SHORTNAME,'WLD') as KF_COUNTRY_NAME,a.KF_LAST_EVENTDATE,a.KF_LAST_FAULTDATE,a.KF_CTRL_TIME,b.KF_TRANSFER_COMMENT, b.KF_DOWNLOAD_ID" +
					" FROM KT_DRIVER d  LEFT OUTER JOIN KT_DCFILE_DETAIL a ON a.KF_DRV_CODE = d.KF_DRV_CODE LEFT JOIN TISAdminDB.dbo.KT_COUNTRY b1 ON a.KF_ISSUE_STATE collate database_default = b1.KF_COUNTRY_SHORTCODE  collate database_default LEFT OUTER JOIN KT_DOWNLOAD_FILES b on a.KF_DOWNLOAD_ID = b.KF_DOWNLOAD_ID where d.KF_SITE_CODE=@SiteCode"+
					" AND d.KF_DRV_CODE =@DrvCode AND (convert(datetime,convert(datetime,d.kf_hiring_dt),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101)) and "+
					"((convert(datetime,convert(datetime,d.kf_leaving_dt),101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)) or (convert(datetime,convert(datetime,d.kf_leaving_dt),101) is Null )) and  ";

				// strTempquery holds the driver and employment conditions. This line appends the
				// activity tests and the SUCCESS status filter, which is compared in upper case.
				strQuery=strTempquery+"((convert(datetime,convert(varchar,a.KF_FIRSTACTIVITYDATE,101),101) <="+
					"convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101) AND convert(datetime,convert(varchar,a.KF_LAST_ACTIVITYDATE,101),101)>="+
					"convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)) OR "+
					"convert(datetime,convert(varchar,a.KF_LAST_ACTIVITYDATE,101),101)=convert(datetime,'01/01/1900',101)OR (a.KF_FIRSTACTIVITYDATE is NULL "+
					"and convert(datetime,convert(varchar,a.KF_LASTDOWNLOAD_DATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+
					"',101) and convert(datetime,convert(varchar,a.KF_LASTDOWNLOAD_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+
					"',101))) AND upper(b.KF_ARCHIVE_STATUS) = 'SUCCESS'order by a.KF_LASTDOWNLOAD_DATE desc ";



				System.Data.SqlClient.SqlCommand command = oConn.CreateCommand();
				command.CommandText = strQuery;
				
				m_daVehicleList = new System.Data.SqlClient.SqlDataAdapter(strQuery,oConn);;
				m_daVehicleList.SelectCommand.Parameters.AddWithValue("@SiteCode", strSite ?? "");
				m_daVehicleList.SelectCommand.Parameters.AddWithValue("@DrvCode", strDrvnm ?? "");
				m_daVehicleList.Fill(dataSet);
				return 0;

			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error :"+CommonSQLError.Message,"GetDCAOverview","DBArchive");
				return -1;
			}
			catch(Exception commonerror)
			{
				Logger.GetInstance().Log("Error :"+commonerror.Message,"GetDCAOverview","DBArchive");
				return -1;
			}
		}
	
		/// <summary>
		/// Overload that passes no driver code, so the selection comes from the session or falls
		/// back to the first driver.
		/// </summary>
		public static string FillDriverCombo(ComboBox cboDriverList,string strInSiteCode, ref System.Data.DataSet ds,string strMonth)
		{
			return FillDriverCombo(null,cboDriverList,strInSiteCode, ref ds,strMonth);
		}

		/// <summary>
		/// Fills cboDriverList with the site drivers active in strMonth and selects the current
		/// driver. Returns that driver's code, which is also stored in SessionInfo["Driver"].
		/// Returns null on errors, and sets ds to null when the list cannot be read.
		/// </summary>
		public static string FillDriverCombo(string strInDrvCode,ComboBox cboDriverList,string strInSiteCode, ref System.Data.DataSet ds,string strMonth)
		{
			try
			{
				cboDriverList.Items.Clear();
				string strIndexType=Convert.ToString(Globals.GetInstance().Settings["DriverReferenceName"]).Trim();
				DataView dvDriver=null;

				// Fills ds with the table KT_DRIVER; any non-zero code stops the method with null.
				int retDriver = (new DBArchive()).GetDriverList(Globals.AccountId,strInSiteCode, ref ds,strMonth);
				if (retDriver != 0 || ds == null)
				{
					//error
					ds=null;
					return null;
				}

				dvDriver=ds.Tables["KT_DRIVER"].DefaultView;
				// Item text follows the same layout as the WholeName columns of the list queries,
				// with a missing ID or forename as empty text. If the setting matches neither
				// layout, no items are added.
				for(int  i=0;i<dvDriver.Count;i++)
				{
					string strdrvnumber="";
					string strfornm="";
					if(dvDriver[i]["KF_DRV_ID_NO"]!=System.DBNull.Value)
						strdrvnumber=Convert.ToString(dvDriver[i]["KF_DRV_ID_NO"]);
					if(dvDriver[i]["KF_FOR_NM"]!=System.DBNull.Value)
						strfornm=Convert.ToString(dvDriver[i]["KF_FOR_NM"]);
					if(strIndexType.Equals("Driver Code,Surname forename Order by reference")) 
						cboDriverList.Items.Add(strdrvnumber+","+Convert.ToString(dvDriver[i]["KF_SUR_NM"])+","+strfornm);					
					else if(strIndexType.Equals("Name,Driver Code  Order By Surname, Forname"))
						cboDriverList.Items.Add(Convert.ToString(dvDriver[i]["KF_SUR_NM"])+","+strfornm+","+strdrvnumber);
				}

				//SELECT CURRENTLY ACTIVE DRIVER

				string strCurDrvCode=strInDrvCode;
				// The driver to select comes first from the argument, then from the code kept in
				// the session.
				if (strCurDrvCode == null || strCurDrvCode.Trim().Length == 0)
				{
					if (Globals.GetInstance().SessionInfo["Driver"] != null &&
						Convert.ToString(Globals.GetInstance().SessionInfo["Driver"]).Trim().Length > 0)
					{
						strCurDrvCode = Convert.ToString(Globals.GetInstance().SessionInfo["Driver"]);
					}
				}

				// Only a numeric code is looked up. KF_DRV_CODE is made the primary key so that
				// Rows.Find can locate the row.
				if (strCurDrvCode != null && strCurDrvCode.Trim().Length > 0 && Validator.CheckNumeric(strCurDrvCode))
				{
					DataTable dtbl = ds.Tables["KT_DRIVER"];
					DataColumn[] PrimaryKeyColumns = new DataColumn[1];
					PrimaryKeyColumns[0] = dtbl.Columns["KF_DRV_CODE"];
					object[] FindVals = new object[1];
					FindVals[0] = Convert.ToString(strCurDrvCode);
					dtbl.PrimaryKey = PrimaryKeyColumns;

					DataRow dr = dtbl.Rows.Find(FindVals);
					if (dr != null)
					{
						string strdrvnumber="";
						string strcombovalue="";

						// Rebuilds the exact item text of that row so FindString can match it.
						// FindString compares from the start of each item and returns the first
						// hit.
						if(strIndexType.Equals("Driver Code,Surname forename Order by reference"))
						{
							if(dr["KF_DRV_ID_NO"]!=System.DBNull.Value)
								strdrvnumber=Convert.ToString(dr["KF_DRV_ID_NO"])+",";
							else
								strdrvnumber=",";

							strcombovalue=strdrvnumber+Convert.ToString(dr["KF_SUR_NM"])+","+Convert.ToString(dr["KF_FOR_NM"]);
						}
						else if(strIndexType.Equals("Name,Driver Code  Order By Surname, Forname"))
						{
							strcombovalue=Convert.ToString(dr["KF_SUR_NM"])+","+Convert.ToString(dr["KF_FOR_NM"])+",";
							if(dr["KF_DRV_ID_NO"]!=System.DBNull.Value)
								strcombovalue+=Convert.ToString(dr["KF_DRV_ID_NO"]);
						}
						// If no item matches, FindString returns -1 and the selection is cleared.
						// The code stays set, so the first-item fallback below is skipped.
						int indexcboDriverList=cboDriverList.FindString(strcombovalue);
						try 
						{
							cboDriverList.SelectedIndex = indexcboDriverList;
						}
						catch {}
					}
					else
					{
						strCurDrvCode = null;
					}
				}
				else
				{
					strCurDrvCode = null;
				}

				// With no usable code, the first item is selected and its code is taken from the
				// first view row, which was added as that item.
				if ((strCurDrvCode == null || strCurDrvCode.Trim().Length == 0) && cboDriverList.Items.Count > 0)
				{
					try
					{
						cboDriverList.SelectedIndex = 0;
					}
					catch { }
					strCurDrvCode = Convert.ToString(dvDriver[0]["KF_DRV_CODE"]);
				}

				if(cboDriverList.Text!=null && cboDriverList.Text.Trim().Length>0)
				{
					// The tooltip shows the full text of the selected entry.
					ToolTip itip=new ToolTip();
					itip.SetToolTip(cboDriverList,cboDriverList.Text);
				}
				if (strCurDrvCode == null)
				{
					strCurDrvCode = "";
				}

				// The session always receives the final code, which is empty text when the list is
				// empty.
				Globals.GetInstance().SessionInfo["Driver"] = strCurDrvCode;
				return strCurDrvCode;
			}
			catch (Exception exc)
			{
				Logger.GetInstance().Log("Exception: " + exc.Message, "FillDriverCombo", "DBArchive");
				return null;
			}
		}


		/// <summary>
		/// Lists every driver in the database, without a site or date filter.
		/// </summary>
		public int GetDriverList(string strCompanyId, ref DataSet ds, string strMonth)
		{
			return GetDriverList(strCompanyId,null,ref ds, strMonth);
		}

		/// <summary>
		/// Get List of All Driver in the database
		/// </summary>
		/// <param name="strCompanyId">Company ID</param>
		/// <param name="ds">reference of dataset that will contain retrieved data</param>
		/// <returns>0 if successfull, else non-zero value</returns>
		public int GetDriverList(string strCompanyId, string strInSiteCode, ref DataSet ds, string strMonth)
		{
			try
			{
				// The month bounds are worked out as in GetDCASummary.
				DateTime dtMonthYear=CommonFunctions.MonthYearToDate(strMonth);
				int monthrange=dtMonthYear.Month;
				int yearrange=dtMonthYear.Year;

				int endMonth = DateTime.DaysInMonth(yearrange, monthrange);
				DateTime dtMonthyearEnd = new DateTime(yearrange, monthrange, endMonth);
				string strMonthEnd = CommonFunctions.DateToString(dtMonthyearEnd);

				DateTime dtTMYStart = new DateTime(yearrange, monthrange, 1);
				string strMonthStart = CommonFunctions.DateToString(dtTMYStart);

				// A new DataSet replaces the one the caller passed in, so the caller's reference
				// ends up on the set filled here.
				ds = new DataSet();
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				string strQuery = null;
				// With a site, a driver is kept when employed during the month and holding a card
				// valid in it. DISTINCT removes the repeat rows a driver with several cards would
				// give.
				if (strInSiteCode != null)
				{
					strQuery ="SELECT distinct a.KF_DRV_CODE,a.KF_DRV_ID_NO,a.KF_FOR_NM,a.KF_SUR_NM FROM KT_DRIVER a INNER JOIN KT_DRIVER_CARD b ON a.KF_DRV_CODE = b.KF_DRV_CODE"+			
						" WHERE KF_SITE_CODE=@SiteCode "+
						"AND (convert(datetime,convert(datetime,a.kf_hiring_dt),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101)) and "+
						"((convert(datetime,convert(datetime,a.kf_leaving_dt),101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)) or (convert(datetime,convert(datetime,a.kf_leaving_dt),101) is Null )) AND"+
						" (convert(datetime,convert(varchar,b.KF_START_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101)"+
						" OR (b.KF_START_DATE IS NULL)) "+
						"AND  "+
						"(convert(datetime,convert(varchar,b.KF_EXPIRY_DATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101) "+ 							
						" OR (b.KF_EXPIRY_DATE IS NULL)) ";

				}
				else
					strQuery = "SELECT KF_DRV_CODE,KF_DRV_ID_NO,KF_FOR_NM,KF_SUR_NM FROM KT_DRIVER";
				
				string strIndexType=Convert.ToString(Globals.GetInstance().Settings["DriverReferenceName"]).Trim();
				// The sort follows the display setting; any other value leaves the query unsorted.
				if(strIndexType.Equals("Driver Code,Surname forename Order by reference")) 
					strQuery +=" ORDER BY KF_DRV_ID_NO ASC";					
				else if(strIndexType.Equals("Name,Driver Code  Order By Surname, Forname"))
					strQuery +=" ORDER BY KF_SUR_NM ASC,KF_FOR_NM ASC";
				
				System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(strQuery,oConn);
				if (strInSiteCode != null)
					da.SelectCommand.Parameters.AddWithValue("@SiteCode", strInSiteCode);
				// Fill puts the rows in table KT_DRIVER, which FillDriverCombo reads by name;
				// FillSchema then adds the source column schema to it.
				da.Fill(ds, "KT_DRIVER");
				da.FillSchema(ds, SchemaType.Source, "KT_DRIVER");
				da.Dispose();
				return 0;
			}
			catch(System.Data.SqlClient.SqlException e)
			{
				Logger.GetInstance().Log(e.Message, "GetDriverList", "DBArchive");
				// Each inner exception message is logged in turn until the chain ends.
				Exception excInner = e.InnerException;
				while (excInner != null)
				{
					Logger.GetInstance().Log(excInner.Message, "GetDriverList", "DBArchive");
					excInner = excInner.InnerException;
				}
				// SQL errors return the server error number; other errors return -1.
				return e.Number;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log(e.Message, "GetDriverList", "DBArchive");
				Exception excInner = e.InnerException;
				while (excInner != null)
				{
					Logger.GetInstance().Log(excInner.Message, "GetDriverList", "DBArchive");
					excInner = excInner.InnerException;
				}
				return -1;
			}
			finally
			{
				if (ds != null) ds.Dispose();
			}
		}

		//  VU
		public int GetVehicleList(string strSiteCode,ref System.Data.DataSet dsVehiclelist,string startDate,string endDate)
		{
			try
			{
				// Fills dsVehiclelist with two result sets in one batch, which Fill names Table
				// and Table1. The first holds, for each registration owned during the range, the
				// row of its latest successful download whose activity overlaps the range. The
				// second lists every site vehicle owned in the range, downloaded or not. Returns 0
				// or -601.
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

				System.Data.SqlClient.SqlCommand command;
				// V_VUSUMMARY rows are kept when purchased on or before endDate and disposed on or
				// after startDate, with null dates counting as open.
				string strSQL="SELECT distinct a.KF_VEH_ID_NO, a.KF_VEH_REG_NO, a.KF_LASTDOWNLOAD_DATE, a.KF_ARCHIVE_STATUS, a.KF_VEH_CODE FROM V_VUSUMMARY a ";
				strSQL+=" WHERE (a.KF_SITE_CODE = @SiteCode) "+
					"and (CONVERT(datetime,CONVERT(datetime,a.KF_PURCHASE_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)" +
					" OR a.KF_PURCHASE_DATE is null) AND (CONVERT(datetime,CONVERT(datetime,a.KF_DISPOSAL_DATE,101),101) >=convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)" +
					" OR a.KF_DISPOSAL_DATE is null) " +
					"AND upper(a.KF_ARCHIVE_STATUS) = 'SUCCESS' AND " +
					" (CONVERT(datetime,a.KF_FIRST_ACTIVITYDATE,101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)" +
					"  OR (a.KF_FIRST_ACTIVITYDATE IS NULL AND CONVERT(datetime,a.KF_LASTDOWNLOAD_DATE,101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)" +
					" AND CONVERT(datetime,a.KF_LASTDOWNLOAD_DATE,101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101))) AND (CONVERT(datetime,a.KF_LAST_ACTIVITYDATE,101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)" +
					" OR a.KF_LAST_ACTIVITYDATE IS NULL) and " +
					"(a.KF_LASTDOWNLOAD_DATE = (select max(b.KF_LASTDOWNLOAD_DATE) from V_VUSUMMARY b " +
					"where a.KF_VEH_REG_NO = b.KF_VEH_REG_NO and upper(b.KF_ARCHIVE_STATUS) = 'SUCCESS' " +
					"and (CONVERT(datetime,b.KF_FIRST_ACTIVITYDATE,101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) " +
					" OR (b.KF_FIRST_ACTIVITYDATE IS NULL AND CONVERT(datetime,b.KF_LASTDOWNLOAD_DATE,101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)" +
					" AND CONVERT(datetime,b.KF_LASTDOWNLOAD_DATE,101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101))) AND (CONVERT(datetime,b.KF_LAST_ACTIVITYDATE,101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)" +
					" OR b.KF_LAST_ACTIVITYDATE IS NULL)))";

				// The ORDER BY chosen here is continued by ', a.KF_ARCHIVE_STATUS desc' below. The
				// setting must therefore match one of the two texts, or the batch is invalid and
				// the call returns -601.
				string strIndexType=Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
				if(strIndexType.Equals("Registration Mark,Order by Registration Mark"))
				{
					strSQL+=" order by a.KF_VEH_REG_NO asc";
				}
				else if(strIndexType.Equals("Vehicle Code, Registration Number Order By Code"))
				{
					strSQL+=" order by a.KF_VEH_ID_NO asc, a.KF_VEH_REG_NO asc";
				}
				
				// The semicolon starts the second SELECT; both statements use the same @SiteCode
				// parameter.
				strSQL+=" , a.KF_ARCHIVE_STATUS desc ; "+
					"SELECT distinct KF_VEH_ID_NO, KF_VEH_REG_NO, KF_VEH_CODE FROM V_VUSummary WHERE (KF_SITE_CODE = @SiteCode) "+
					"and (CONVERT(datetime,CONVERT(VARCHAR,KF_PURCHASE_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)" +
		" OR KF_PURCHASE_DATE is null) AND (CONVERT(datetime,CONVERT(VARCHAR,KF_DISPOSAL_DATE,101),101) >=convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)" +
					" OR KF_DISPOSAL_DATE is null) " ;
			
				command = new System.Data.SqlClient.SqlCommand(strSQL,oConn);
				command.CommandType = System.Data.CommandType.Text;
				command.CommandText = strSQL;
				
				m_daVehicleList = new System.Data.SqlClient.SqlDataAdapter(strSQL,oConn);
				m_daVehicleList.SelectCommand.Parameters.AddWithValue("@SiteCode", strSiteCode ?? "");

				m_daVehicleList.Fill(dsVehiclelist);
				return 0;
			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error : " + CommonSQLError.Message, "GetVehicleList", "DBArchive");
				return -601;
			}
			catch(Exception commonerror)
			{
				Logger.GetInstance().Log("Error : " + commonerror.Message, "GetVehicleList", "DBArchive");
				return -601;
			}
		}

		/// <summary>
		/// Fills dsFilelist with the files of the given registrations whose activity overlaps the
		/// range, or that lack activity dates but were downloaded in the range or never. Only
		/// successful downloads, or rows without any download, are kept. Returns 0 or -1.
		/// </summary>
		public int GetVUFilelist(ref System.Data.DataSet dsFilelist,string[] arrVehicleList,string startDate,string endDate)
		{
			try
			{
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
				System.Data.SqlClient.SqlCommand command;
				
				string strSQL=null;
				int intCount;
				// Registrations go into the SQL text as Unicode literals with quotes doubled; for
				// example, AB'1 and CD2 give N'AB''1',N'CD2'. An empty array leaves IN () and a
				// null entry throws; both end in -1.
				for(intCount=0;intCount<arrVehicleList.Length;intCount++)
				{
				    strSQL = strSQL + "N'" + arrVehicleList[intCount].Replace("'","''") + "'";
					if(intCount != arrVehicleList.Length-1)
					{
						strSQL = strSQL + ",";
					}
				}
				string strQuery="";

				strQuery="SELECT d.KF_VEH_ID_NO,a.KF_VEH_REG_NO, b.KF_ORIGINAL_FILENAME, b.KF_FILE_SIZE,b.KF_ARCHIVE_DATE,b.KF_DOWNLOAD_ID,b.KF_TRANSFER_COMMENT,f.KF_LOCK_STATUS" +
					" FROM KT_VEHICLE d LEFT OUTER JOIN KT_VUFILE_DETAIL a ON a.KF_VEH_REG_NO = d.KF_VEH_REG_NO" +
					" LEFT OUTER JOIN KT_DOWNLOAD_FILES b ON a.KF_DOWNLOAD_ID = b.KF_DOWNLOAD_ID"+
					" LEFT OUTER JOIN KT_ARCHIVE_DETAIL f ON a.KF_DOWNLOAD_ID = f.KF_DOWNLOAD_ID"+
					" WHERE  d.KF_VEH_REG_NO IN ("+strSQL+")"+
					" AND (convert(datetime,CONVERT(VARCHAR,a.KF_FIRST_ACTIVITYDATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)" +
					"  OR (a.KF_FIRST_ACTIVITYDATE IS NULL AND (convert(datetime,CONVERT(VARCHAR,a.KF_LASTDOWNLOAD_DATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)" +
					" AND convert(datetime,CONVERT(VARCHAR,a.KF_LASTDOWNLOAD_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101)) OR a.KF_LASTDOWNLOAD_DATE IS NULL))" +
					" AND (convert(datetime,CONVERT(VARCHAR,a.KF_LAST_ACTIVITYDATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)" +
					" OR (a.KF_LAST_ACTIVITYDATE IS NULL AND (convert(datetime,CONVERT(VARCHAR,a.KF_LASTDOWNLOAD_DATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(startDate).ToString("MM/dd/yyyy")+"',101)" +
					" AND convert(datetime,CONVERT(VARCHAR,a.KF_LASTDOWNLOAD_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(endDate).ToString("MM/dd/yyyy")+"',101) OR a.KF_LASTDOWNLOAD_DATE IS NULL))) AND ";

				// The subquery keeps downloads listed in KT_VUFILE_DETAIL for the same
				// registration with status SUCCESS in any letter case. The outer OR keeps vehicles
				// whose left join found no download.
				strQuery += " (b.KF_DOWNLOAD_ID IN (select d1.KF_DOWNLOAD_ID from KT_DOWNLOAD_FILES d1, KT_VUFILE_DETAIL c1 where d.KF_VEH_REG_NO "+
					"= c1.KF_VEH_REG_NO and d1.KF_DOWNLOAD_ID = c1.KF_DOWNLOAD_ID and upper(d1.KF_ARCHIVE_STATUS)=upper('SUCCESS') or "+
					" d1.KF_DOWNLOAD_ID  is null) OR b.KF_DOWNLOAD_ID is null) ";

				string strIndexType=Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
				if(strIndexType.Equals("Registration Mark,Order by Registration Mark"))
				{
					// No sort is added when the setting matches neither text.
					strQuery+=" order by a.KF_VEH_REG_NO";
				}
				else if(strIndexType.Equals("Vehicle Code, Registration Number Order By Code"))
				{
					strQuery+=" order by d.KF_VEH_ID_NO, a.KF_VEH_REG_NO";
				}	

				command = new System.Data.SqlClient.SqlCommand(strQuery,oConn);
				command.CommandType = System.Data.CommandType.Text;
				command.CommandText = strQuery;
				
				m_daFileList = new System.Data.SqlClient.SqlDataAdapter(strQuery,oConn);

				m_daFileList.Fill(dsFilelist);
				return 0;
			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error : " + CommonSQLError.Message, "GetVuFilelist", "DBArchive");
				return -1;
			}
			catch(Exception commonerror)
			{
				Logger.GetInstance().Log("Error : " + commonerror.Message, "GetVUFilelist", "DBArchive");
				return -1;
			}
		}

		/// <summary>
		/// Monthly form of GetVehicleList. It returns the latest successful download per
		/// registration with block, technical and file details, then a second result set of all
		/// site vehicles owned in the month. Returns 0 or -1.
		/// </summary>
		public int GetVUASummary(string strMonth,string strSite,ref System.Data.DataSet dataSet)
		{
			try
			{
				DateTime dtMonthYear=CommonFunctions.MonthYearToDate(strMonth);
				int monthrange=dtMonthYear.Month;
				int yearrange=dtMonthYear.Year;

				int endMonth = DateTime.DaysInMonth(yearrange, monthrange);
				DateTime dtMonthyearEnd = new DateTime(yearrange, monthrange, endMonth);
				string strMonthEnd = CommonFunctions.DateToString(dtMonthyearEnd);

				DateTime dtTMYStart = new DateTime(yearrange, monthrange, 1);
				string strMonthStart = CommonFunctions.DateToString(dtTMYStart);
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");
	
				string strQuery="SELECT  distinct a.KF_VEH_ID_NO, a.KF_VEH_REG_NO, a.KF_LASTDOWNLOAD_DATE, a.KF_FIRST_ACTIVITYDATE, a.KF_LAST_ACTIVITYDATE, a.KF_ACTIVITY_BLOCK,a.KF_SPEED_BLOCK, a.KF_EVENTFAULT_BLOCK, a.KF_TECHNICAL_DATA,a.KF_FILE_SIZE,a.KF_ORIGINAL_FILENAME, a.KF_SERIAL_NO,a.KF_ARCHIVE_DATE, a.KF_TRANSFER_COMMENT,a.KF_ARCHIVE_STATUS,a.KF_IS_RUSSIAN_FILE "+
					"FROM V_VUSUMMARY a  WHERE (a.KF_SITE_CODE = @SiteCode) "+
					"and (CONVERT(datetime,CONVERT(VARCHAR,a.KF_PURCHASE_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101)" +
					" OR a.KF_PURCHASE_DATE is null) AND (CONVERT(datetime,CONVERT(VARCHAR,a.KF_DISPOSAL_DATE,101),101) >=convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)" +
					" OR a.KF_DISPOSAL_DATE is null) " +
					"AND upper(a.KF_ARCHIVE_STATUS) = 'SUCCESS' AND " +
					" (CONVERT(VARCHAR,a.KF_FIRST_ACTIVITYDATE,101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101)" +
					"  OR (a.KF_FIRST_ACTIVITYDATE IS NULL AND CONVERT(VARCHAR,a.KF_LASTDOWNLOAD_DATE,101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)" +
					" AND CONVERT(VARCHAR,a.KF_LASTDOWNLOAD_DATE,101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101))) AND (CONVERT(VARCHAR,a.KF_LAST_ACTIVITYDATE,101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)" +
					" OR a.KF_LAST_ACTIVITYDATE IS NULL) and " +
					"(a.KF_LASTDOWNLOAD_DATE = (select max(b.KF_LASTDOWNLOAD_DATE) from V_VUSUMMARY b " +
					"where a.KF_VEH_REG_NO = b.KF_VEH_REG_NO and upper(b.KF_ARCHIVE_STATUS) = 'SUCCESS' " +
					"and (CONVERT(VARCHAR,b.KF_FIRST_ACTIVITYDATE,101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101) " +
					" OR (b.KF_FIRST_ACTIVITYDATE IS NULL AND CONVERT(VARCHAR,b.KF_LASTDOWNLOAD_DATE,101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)" +
					" AND CONVERT(VARCHAR,b.KF_LASTDOWNLOAD_DATE,101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101))) AND (CONVERT(VARCHAR,b.KF_LAST_ACTIVITYDATE,101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)" +
					" OR b.KF_LAST_ACTIVITYDATE IS NULL)))";

				string strIndexType=Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
				if(strIndexType.Equals("Registration Mark,Order by Registration Mark"))
				{
					strQuery+=" order by a.KF_VEH_REG_NO asc";
				}
				else if(strIndexType.Equals("Vehicle Code, Registration Number Order By Code"))
				{
					strQuery+=" order by a.KF_VEH_ID_NO asc, a.KF_VEH_REG_NO asc";
				}
				
			// As in GetVehicleList, this suffix continues the ORDER BY, so the setting must match
			// one of the two texts.
			strQuery+=" , a.KF_ARCHIVE_STATUS desc ; "+
					"SELECT distinct KF_VEH_ID_NO, KF_VEH_REG_NO FROM V_VUSummary WHERE (KF_SITE_CODE = @SiteCode) "+
					"and (CONVERT(datetime,CONVERT(VARCHAR,KF_PURCHASE_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101)" +
					" OR KF_PURCHASE_DATE is null) AND (CONVERT(datetime,CONVERT(VARCHAR,KF_DISPOSAL_DATE,101),101) >=convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)" +
					" OR KF_DISPOSAL_DATE is null) " ;


				System.Data.SqlClient.SqlCommand command = oConn.CreateCommand();
				command.CommandText = strQuery;
				
				m_daVehicleList = new System.Data.SqlClient.SqlDataAdapter(strQuery,oConn);;
				m_daVehicleList.SelectCommand.Parameters.AddWithValue("@SiteCode", strSite ?? "");
				m_daVehicleList.Fill(dataSet);
				return 0;

			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error :"+CommonSQLError.Message,"GetVUASummary","DBArchive");
				return -1;
			}
			catch(Exception commonerror)
			{
				Logger.GetInstance().Log("Error :"+commonerror.Message,"GetVUASummary","DBArchive");
				return -1;
			}
		}
	

		/// <summary>
		/// Fills table KT_VUFILE_DETAIL of dataSet with the files of one registration at the site,
		/// oldest download first. The month filter is the one GetVUFilelist applies to a date
		/// range. Returns 0 or -1.
		/// </summary>
		public int GetVUAOverview(string strMonth,string strSite,string strVeh,ref System.Data.DataSet dataSet)
		{
			try
			{
				// Site and registration go into the SQL text directly, so their single quotes are
				// doubled first. A null site throws here and the call returns -1.
				strSite=strSite.Replace("'","''");
				if(strVeh!=null)
					strVeh=strVeh.Replace("'","''");

				DateTime dtMonthYear=CommonFunctions.MonthYearToDate(strMonth);
				int monthrange=dtMonthYear.Month;
				int yearrange=dtMonthYear.Year;

				int endMonth = DateTime.DaysInMonth(yearrange, monthrange);
				DateTime dtMonthyearEnd = new DateTime(yearrange, monthrange, endMonth);
				string strMonthEnd = CommonFunctions.DateToString(dtMonthyearEnd);

				DateTime dtTMYStart = new DateTime(yearrange, monthrange, 1);
				string strMonthStart = CommonFunctions.DateToString(dtTMYStart);
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

				string strQuery="SELECT a.KF_SERIAL_NO, a.KF_LASTDOWNLOAD_DATE, a.KF_FIRST_ACTIVITYDATE, a.KF_LAST_ACTIVITYDATE,"+
					"a.KF_FIRST_SPEED_DATE, a.KF_LAST_SPEED_DATE,a.KF_ACTIVITY_BLOCK,a.KF_SPEED_BLOCK, a.KF_EVENTFAULT_BLOCK, a.KF_TECHNICAL_DATA, "+
					"a.KF_LAST_EVENTDATE, a.KF_LAST_FAULTDATE, b.KF_FILE_SIZE, b.KF_ORIGINAL_FILENAME,b.KF_ARCHIVE_DATE, b.KF_TRANSFER_COMMENT, b.KF_DOWNLOAD_ID"+
					" FROM KT_VEHICLE d LEFT OUTER JOIN KT_VUFILE_DETAIL a" +
					" ON a.KF_VEH_REG_NO = d.KF_VEH_REG_NO LEFT OUTER JOIN KT_DOWNLOAD_FILES b" +
					" ON a.KF_DOWNLOAD_ID = b.KF_DOWNLOAD_ID WHERE  d.KF_SITE_CODE='"+strSite+"' AND d.KF_VEH_REG_NO=N'"+strVeh+"'" +
					" AND (convert(datetime,CONVERT(VARCHAR,a.KF_FIRST_ACTIVITYDATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101)" +
					"  OR (a.KF_FIRST_ACTIVITYDATE IS NULL AND (convert(datetime,CONVERT(VARCHAR,a.KF_LASTDOWNLOAD_DATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)" +
					" AND convert(datetime,CONVERT(VARCHAR,a.KF_LASTDOWNLOAD_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101)) OR a.KF_LASTDOWNLOAD_DATE IS NULL)) AND (convert(datetime,CONVERT(VARCHAR,a.KF_LAST_ACTIVITYDATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)" +
					" OR (a.KF_LAST_ACTIVITYDATE IS NULL AND (convert(datetime,CONVERT(VARCHAR,a.KF_LASTDOWNLOAD_DATE,101),101) >= convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101)" +
					" AND convert(datetime,CONVERT(VARCHAR,a.KF_LASTDOWNLOAD_DATE,101),101) <= convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101) OR a.KF_LASTDOWNLOAD_DATE IS NULL))) AND ";

				strQuery += " (b.KF_DOWNLOAD_ID IN (select d1.KF_DOWNLOAD_ID from KT_DOWNLOAD_FILES d1, KT_VUFILE_DETAIL c1 where d.KF_VEH_REG_NO "+
					"= c1.KF_VEH_REG_NO and d1.KF_DOWNLOAD_ID = c1.KF_DOWNLOAD_ID and upper(d1.KF_ARCHIVE_STATUS)=upper('SUCCESS') or "+
					" d1.KF_DOWNLOAD_ID  is null) OR b.KF_DOWNLOAD_ID is null) ";

				string strIndexType=Globals.GetInstance().Settings["VehicleRegistrationDisplay"].ToString();
				// Rows are always sorted by download date, ascending.
				strQuery+=" order by a.KF_LASTDOWNLOAD_DATE";



				System.Data.SqlClient.SqlCommand command = oConn.CreateCommand();
				command.CommandText = strQuery;
				
				m_daVehicleList = new System.Data.SqlClient.SqlDataAdapter(strQuery,oConn);;
				// Fill with a table name puts the rows in KT_VUFILE_DETAIL, creating that table if
				// the set lacks it.
				m_daVehicleList.Fill(dataSet,"KT_VUFILE_DETAIL");
				return 0;

			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error :"+CommonSQLError.Message,"GetVUAOverview","DBArchive");
				return -1;
			}
			catch(Exception commonerror)
			{
				Logger.GetInstance().Log("Error :"+commonerror.Message,"GetVUAOverview","DBArchive");
				return -1;
			}
		}

		/// <summary>
		/// Fills cboVehicleList with the site vehicles owned in strMonth and selects the current
		/// one. It follows the same steps as FillDriverCombo but uses KF_VEH_CODE and
		/// SessionInfo["Vehicle"]. Returns the selected code, or null on errors.
		/// </summary>
		public string FillVehicleCombo(string strInVehCode, ComboBox cboVehicleList, ref System.Data.DataSet ds, string strSite, string strMonth)
		{
			try
			{
				cboVehicleList.Items.Clear();
				string strIndexType=Convert.ToString(Globals.GetInstance().Settings["VehicleRegistrationDisplay"]).Trim();
				DataView dvVehicle=null;

				// Fills ds with table KT_VEHICLE; any non-zero code stops the method with null.
				int retVehicle = GetVehicle(Globals.AccountId, ref ds, strSite, strMonth);
				if (retVehicle != 0 || ds == null)
				{
					//error
					ds=null;
					return null;
				}

				dvVehicle=ds.Tables["KT_VEHICLE"].DefaultView;
				for(int  i=0;i<dvVehicle.Count;i++)
				{
					string strVehid="";
					if(dvVehicle[i]["KF_VEH_ID_NO"]!=System.DBNull.Value)
						strVehid=Convert.ToString(dvVehicle[i]["KF_VEH_ID_NO"]);
					// Item text is the registration alone, or the ID, a comma and space, and the
					// registration. A missing ID gives a leading ', '.
					if(strIndexType.Equals("Registration Mark,Order by Registration Mark"))
						cboVehicleList.Items.Add(Convert.ToString(dvVehicle[i]["KF_VEH_REG_NO"])); 
					else if(strIndexType.Equals("Vehicle Code, Registration Number Order By Code"))
						cboVehicleList.Items.Add(strVehid+", "+Convert.ToString(dvVehicle[i]["KF_VEH_REG_NO"]));
				}

				//SELECT CURRENTLY ACTIVE VEHICLE

				string strCurVehCode=strInVehCode;

				if (strCurVehCode == null || strCurVehCode.Trim().Length == 0)
				{
					if (Globals.GetInstance().SessionInfo["Vehicle"] != null &&
						Convert.ToString(Globals.GetInstance().SessionInfo["Vehicle"]).Trim().Length > 0)
					{
						strCurVehCode = Convert.ToString(Globals.GetInstance().SessionInfo["Vehicle"]);
					}
				}

					// Only numeric codes are looked up, with KF_VEH_CODE made the primary key for
					// Rows.Find.
					if (strCurVehCode != null && strCurVehCode.Trim().Length > 0 && Validator.CheckNumeric(strCurVehCode))
					{
						DataTable dtbl = ds.Tables["KT_VEHICLE"];
						DataColumn[] PrimaryKeyColumns = new DataColumn[1];
						PrimaryKeyColumns[0] = dtbl.Columns["KF_VEH_CODE"];
						object[] FindVals = new object[1];
						FindVals[0] = Convert.ToString(strCurVehCode);
						dtbl.PrimaryKey = PrimaryKeyColumns;

						DataRow dr = dtbl.Rows.Find(FindVals);
						if (dr != null)
						{
							string strcombovalue;

							//Generate Selected Vehicle Registration Number For Vehicle Combo
							strcombovalue = "";
							// Rebuilds the item text of the found row for FindString. A result of
							// -1 clears the selection but keeps the code, so the fallback below is
							// skipped.
							if(strIndexType.Equals("Registration Mark,Order by Registration Mark"))
							{
								strcombovalue=Convert.ToString(dr["KF_VEH_REG_NO"]);
							}
							else if(strIndexType.Equals("Vehicle Code, Registration Number Order By Code"))
							{
								if(dr["KF_VEH_ID_NO"]!=System.DBNull.Value)
									strcombovalue=Convert.ToString(dr["KF_VEH_ID_NO"])+", ";
								else
									strcombovalue=", ";
								strcombovalue+=Convert.ToString(dr["KF_VEH_REG_NO"]);
							}
							int index = cboVehicleList.FindString(strcombovalue);
							try 
							{
								cboVehicleList.SelectedIndex = index;
							}
							catch {}
						
						}
						else
						{
							strCurVehCode = null;
						}
					}
					else
					{
						strCurVehCode = null;
					}
			
				// Falls back to the first vehicle when no code survives and the list is not empty.
				if ((strCurVehCode == null || strCurVehCode.Trim().Length == 0) && cboVehicleList.Items.Count > 0)
				{
					try
					{
						cboVehicleList.SelectedIndex = 0;
					}
					catch { }
					strCurVehCode = Convert.ToString(dvVehicle[0]["KF_VEH_CODE"]);
				}


				if (strCurVehCode == null)
				{
					strCurVehCode = "";
				}

				// The session receives the final code, which is empty text when the list is empty.
				Globals.GetInstance().SessionInfo["Vehicle"] = strCurVehCode;
				return strCurVehCode;

			}
			catch (Exception exc)
			{
				Logger.GetInstance().Log("Exception: " + exc.Message, "FillVehicleCombo", "DBArchive");
				return null;
			}
		}

		//Get Vehicle for accounting_id and SessionDates
		private int GetVehicle(string strCompanyId, ref DataSet ds, string strSite, string strMonth)
		{
			try
			{
				// Builds the month range, then fills table KT_VEHICLE with site vehicles purchased
				// on or before the month end and disposed on or after its start; null dates count
				// as open. Returns 0 or -1, and errors are logged under the name GetVehicleList.
				DateTime dtMonthYear=CommonFunctions.MonthYearToDate(strMonth);
				int monthrange=dtMonthYear.Month;
				int yearrange=dtMonthYear.Year;

				int endMonth = DateTime.DaysInMonth(yearrange, monthrange);
				DateTime dtMonthyearEnd = new DateTime(yearrange, monthrange, endMonth);
				string strMonthEnd = CommonFunctions.DateToString(dtMonthyearEnd);

				DateTime dtTMYStart = new DateTime(yearrange, monthrange, 1);
				string strMonthStart = CommonFunctions.DateToString(dtTMYStart);

				// The DataSet passed in is replaced, so the caller's reference ends up on the set
				// filled here.
				ds = new DataSet();
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

				string strQuery="SELECT distinct a.KF_VEH_CODE, a.KF_VEH_REG_NO, a.KF_VEH_ID_NO FROM KT_VEHICLE a "+
					" WHERE  a.KF_SITE_CODE=@SiteCode"+
					" AND (convert(datetime,CONVERT(VARCHAR,a.KF_PURCHASE_DATE,101),101) <=convert(datetime,'"+System.DateTime.Parse(strMonthEnd).ToString("MM/dd/yyyy")+"',101) OR a.KF_PURCHASE_DATE is null)"+
					" AND (convert(datetime,CONVERT(VARCHAR,a.KF_DISPOSAL_DATE,101),101) >=convert(datetime,'"+System.DateTime.Parse(strMonthStart).ToString("MM/dd/yyyy")+"',101) OR a.KF_DISPOSAL_DATE is null) ";

				string strIndexType=Convert.ToString(Globals.GetInstance().Settings["VehicleRegistrationDisplay"]).Trim();
				if(strIndexType.Equals("Registration Mark,Order by Registration Mark"))
					strQuery+=" ORDER BY KF_VEH_REG_NO ASC";
				else if(strIndexType.Equals("Vehicle Code, Registration Number Order By Code"))
					strQuery+=" ORDER BY KF_VEH_ID_NO, KF_VEH_REG_NO ASC"; 

				System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(strQuery,oConn);
				da.SelectCommand.Parameters.AddWithValue("@SiteCode", strSite ?? "");
				da.Fill(ds, "KT_VEHICLE");
				da.FillSchema(ds, SchemaType.Source, "KT_VEHICLE");
				da.Dispose();
				return 0;
			}
			catch(System.Data.SqlClient.SqlException e)
			{
				Logger.GetInstance().Log(e.Message, "GetVehicleList", "DBArchive");
				Exception excInner = e.InnerException;
				while (excInner != null)
				{
					Logger.GetInstance().Log(excInner.Message, "GetVehicleList", "DBArchive");
					excInner = excInner.InnerException;
				}
				return -1;
			}
			catch(Exception e)
			{
				Logger.GetInstance().Log(e.Message, "GetVehicleList", "DBArchive");
				Exception excInner = e.InnerException;
				while (excInner != null)
				{
					Logger.GetInstance().Log(excInner.Message, "GetVehicleList", "DBArchive");
					excInner = excInner.InnerException;
				}
				return -1;
			}
		}

		public string GetVUClientPCPath(string ClientPCPath)
		{
			try
			{
				// Returns the stored value of the VUArchTargetDirRetr parameter, or empty text
				// when it is not set. On SQL errors it returns the error number as text, and on
				// other errors -701.
				System.Data.SqlClient.SqlConnection oConn = DBConn.GetInstance().GetConnection("CompanyDBSQL","SQLFlag");

				string strSQL="select KF_PARAM_VALUE from KT_PARAM_SETTINGS where KF_PARAM_NAME = 'VUArchTargetDirRetr'";
				m_commandSQL = new System.Data.SqlClient.SqlCommand(strSQL,oConn);
				m_commandSQL.CommandType = System.Data.CommandType.Text;
				m_commandSQL.CommandText = strSQL;
				
				return Convert.ToString(m_commandSQL.ExecuteScalar());
			}
			catch(System.Data.SqlClient.SqlException CommonSQLError)
			{
				Logger.GetInstance().Log("Error :"+CommonSQLError.Message, "GetClientPCPath","DBArchive");
				return CommonSQLError.Number.ToString();
			}
			catch (Exception commonerror)
			{
				Logger.GetInstance().Log("Error :"+ commonerror.Message, "GetClientPCPath","DBArchive");
				return "-701";
			}
		}

		/// <summary>
		/// Maps the combo's selected index straight to a row of KT_VEHICLE, so the items must be in
		/// the table's row order, as FillVehicleCombo adds them. Returns empty text when nothing is
		/// selected.
		/// </summary>
		public string GetSelectedVehicleCode(ComboBox cboVehicleList, System.Data.DataSet ds)
		{
			if (cboVehicleList.SelectedIndex < 0)
			{
				return "";
			}
			else
			{
				string strVehCode = Convert.ToString(ds.Tables["KT_VEHICLE"].Rows[cboVehicleList.SelectedIndex]["KF_VEH_CODE"]);
				// The session entry is updated only when it already holds a value.
				if (Globals.GetInstance().SessionInfo["Vehicle"] != null)
				{
					Globals.GetInstance().SessionInfo["Vehicle"] = strVehCode;
				}
				return strVehCode;
			}
		}
	}
}
