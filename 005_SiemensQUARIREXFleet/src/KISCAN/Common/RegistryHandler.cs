using System;
using Microsoft.Win32;

namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	/// <summary>
	/// Reads and writes the program's settings in the registry (HKEY_LOCAL_MACHINE and
	/// HKEY_CURRENT_USER). Under Mono the registry is kept in files.
	/// </summary>
	public class RegistryHandler
	{
		/// <summary>
		/// The key that holds the installation folder (TISOffice_HOME).
		/// </summary>
		public const string COMMON_KEY = "SOFTWARE\\QUARIREX\\TISOffice\\Common";

		protected RegistryHandler()
		{
		}

		/// <summary>
		/// Returns the value strName under HKEY_LOCAL_MACHINE\strPath as text, or "" when the
		/// key or the value is missing.
		/// </summary>
		public static string ReadValueLM(string strName, string strPath)
		{
			return ReadValue(Registry.LocalMachine, strName, strPath);
		}

		/// <summary>
		/// Returns the value strName under HKEY_CURRENT_USER\strPath as text, or "" when the
		/// key or the value is missing.
		/// </summary>
		public static string ReadValueCU(string strName, string strPath)
		{
			return ReadValue(Registry.CurrentUser, strName, strPath);
		}

		/// <summary>
		/// Writes strValue as strName under HKEY_LOCAL_MACHINE\strPath, creating the key when
		/// it is missing. Returns 0 on success, -1 on failure.
		/// </summary>
		public static int WriteValueLM(string strName, string strValue, string strPath)
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(strPath))
				{
					key.SetValue(strName, strValue == null ? "" : strValue);
				}
				return 0;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "WriteValueLM", "RegistryHandler");
				return -1;
			}
		}

		/// <summary>
		/// Creates the subkey strName under HKEY_LOCAL_MACHINE\strPath. Returns 0 on success,
		/// -1 on failure.
		/// </summary>
		public static int CreateSubKeyLM(string strName, string strPath)
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(strPath + "\\" + strName))
				{
				}
				return 0;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "CreateSubKeyLM", "RegistryHandler");
				return -1;
			}
		}

		/// <summary>
		/// The installation folder (TISOffice_HOME), without a trailing separator.
		/// </summary>
		public static string GetKiscanRoot()
		{
			return ReadValueLM("TISOffice_HOME", COMMON_KEY).TrimEnd('\\', '/');
		}

		private static string ReadValue(RegistryKey root, string strName, string strPath)
		{
			try
			{
				using (RegistryKey key = root.OpenSubKey(strPath))
				{
					if (key == null)
					{
						return "";
					}
					object value = key.GetValue(strName);
					return value == null ? "" : Convert.ToString(value);
				}
			}
			catch (Exception)
			{
				return "";
			}
		}
	}
}
