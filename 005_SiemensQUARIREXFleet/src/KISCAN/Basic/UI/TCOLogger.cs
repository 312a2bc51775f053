using System;
using System.IO;
using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
    /// <summary>
    /// This class is respnsible for writing the logs to the log file.
    /// </summary>
    public class TCOLogger
    {

        #region Data members
        private StreamWriter streamWriter = null;
        private FileStream fileStream = null;
        private string LogFileName = "Tachograph.log";
        private uint LogFileSize = 10;

        #endregion

        /// <summary>
        /// This constructor initializes the object of the logger class.
        /// </summary>
        public TCOLogger()
		{
		}
		/// <summary>
		/// This function creates the output log file.
		/// It opens the log file and prepares it for writing.
		/// </summary>
		/// <param name="filename">This indicates the name of the output file.</param>
		/// <param name="filesize">This indicates the maximum permissible size of the output file.</param>
		public void Create(string filename, uint filesize)
		{
			LogFileName = filename;
            LogFileSize = filesize;
			try
			{
				if (LogFileName != "" || LogFileSize != 0)  
				{
					if(System.IO.File.Exists(LogFileName))
					{
						// An existing file is opened for appending so earlier entries are kept.
						streamWriter = new StreamWriter(filename, true);
					}
					else
					{
						fileStream = new FileStream(LogFileName,FileMode.Create,FileAccess.Write);
						streamWriter = new StreamWriter(fileStream);
					}
				}
			}
			catch (Exception)
			{
                // Leaving the writer null makes Log and Close do nothing after a failed Create.
                fileStream = null;
                streamWriter = null;
              
			}
		}

		/// <summary>
		/// This function writes the log entry in the log file.
		/// It checks the maximum size of the log file before writing.
		/// </summary>
		/// <param name="strLog">This indicates the string that will be written in the log file.</param>
		/// <returns>This function always returns false.</returns>
		public bool Log(string strLog)
		{
			bool bReturn = false;
			// Entries are dropped silently until Create has opened a writer.
			if (streamWriter != null) 
			{
				try
				{
                    string strDateTime = "";
                    // The limit is LogFileSize kilobytes, so a size of 10 rolls the file once it
                    // would pass 10240.
                    if ( (streamWriter.BaseStream.Position + strLog.Length) > (LogFileSize * 1024) )
                    {
                        // The writer is closed first so the file handle is released before the
                        // file is copied and deleted.
                        streamWriter.Close();
                        streamWriter = null;
                        try
                        {
                            string FileName = LogFileName.Substring(0, LogFileName.IndexOf("."));
                            string InfoFilePath = RegistryHandler.ReadValueLM("LogFilePath","SOFTWARE\\QUARIREX\\TISOffice\\Common");
                            // Only one backup is kept, so any earlier "_Old" file is replaced.
                            if (File.Exists(FileName + "_Old.log"))
                                File.Delete(FileName + "_Old.log");
                            File.Copy(LogFileName, FileName + "_Old.log", true);
                            File.Delete(LogFileName);
                        }
                        finally
                        {
                            // The fresh writer starts the new log file from empty, or continues
                            // the existing one if the roll-over did not complete.
                            streamWriter = new StreamWriter(LogFileName, true);
                        }
                    }
                    // The date and time fields are not zero-padded, so single-digit values appear
                    // as one digit.
                    strDateTime = DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year + "  " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond;
					strLog = string.Format("{0} : {1}", strDateTime, strLog);
					streamWriter.WriteLine(strLog);
				}
				catch (Exception)
				{
				}
			}
			return bReturn;

		}

		/// <summary>
		/// This function closes the output log file and releases all the resources associated with it.
		/// </summary>
		public void Close()
		{
			if (streamWriter != null) 
			{
				try
				{
					streamWriter.Close();
					// fileStream is only set when Create made a new file.
					if (fileStream != null)
						fileStream.Close();
					streamWriter = null;
				}
				catch (Exception)
				{
				}
			}
		}
    }

}
