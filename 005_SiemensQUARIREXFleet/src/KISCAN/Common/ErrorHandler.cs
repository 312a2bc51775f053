using System;

namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Turns the int return codes of the data and business layers into the user's message:
	/// the string resource ErrorCode.&lt;code&gt; (such as ErrorCode.-152), else
	/// ErrorCode.Unknown followed by the code.
	/// </summary>
	public class ErrorHandler
	{
		protected ErrorHandler()
		{
		}

		/// <summary>
		/// The message for iErrorCode in strCulture.
		/// </summary>
		public static string GetErrorMessage(int iErrorCode, string strCulture)
		{
			string strMessage = ResourceHandler.GetValue("ErrorCode." + iErrorCode, strCulture);
			if (strMessage.Length == 0)
			{
				Logger.GetInstance().Log("No message for error code " + iErrorCode, "GetErrorMessage", "ErrorHandler");
				strMessage = ResourceHandler.GetValue("ErrorCode.Unknown", strCulture) + " (" + iErrorCode + ")";
			}
			return strMessage;
		}

		/// <summary>
		/// The message for iErrorCode in the current user's culture.
		/// </summary>
		public static string GetErrorMessage(int iErrorCode)
		{
			return GetErrorMessage(iErrorCode, Globals.GetInstance().Culture);
		}
	}
}
