using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
	/// <summary>
	/// Business object for the Registration operations: each method creates DBRegistration and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// The software key check reads the key and verifies it against what KT_MODULE holds.
	/// </summary>
	public class BORegistration
	{

		private const string BASIC_MODULE_ID = "1";

		/// <summary>
		/// The 28 characters that a 20-character software key holds (software number 6, users 1,
		/// module 2, start date ddmmyy 6, days 4, multiple 1, users 2, user version 2, check sum
		/// 4), as the software key screen reads them; null when the key does not read so or its
		/// check sum is wrong.
		/// </summary>
		public static string ReadKey(string p_strKey)
		{
			try
			{
				string strContent = EncryptionHandler.ConvertFromHex(EncryptionHandler.Decompress(Base32.FromBase32String(p_strKey)));
				if (strContent == null || strContent.Length != 28 || EncryptionHandler.CheckSum(strContent.Substring(0, 24)) != strContent.Substring(24, 4))
					return null;
				return strContent;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Checks the software key of the basic module. The key is read as the software key screen
		/// reads a module key (Base32, decompressed, from hex: software number, module, start date
		/// ddmmyy, days, user version and check sum) and is refused (-112) when it does not read
		/// so, its check sum or module is wrong, or it is not the installation's software number;
		/// a dongle-keyed installation without its dongle gives -108. A key of another program
		/// version gives -200, a key whose start date is not reached -121, and an expired or
		/// revoked key -140. Outside registration the key must also stand in KT_MODULE
		/// (DBRegistration.ValidateKey), within its stored end date, and the system date must not
		/// be before the last run (-123). On success p_voRegistry is filled from the module's row
		/// and 0 is returned; on failure it is left as it was.
		/// </summary>
		public int ValidateSoftwareKey(string p_strKey, bool p_bRegistryTime, ref VORegistry p_voRegistry, string p_strSelectedKey)
		{
			Logger.GetInstance().Log("Enter Function", "ValidateSoftwareKey", "BORegistration");
			try
			{
				if (p_strKey == null || p_strKey.Trim().Length != 20)
					return -112;
				string strKey = p_strKey.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
				string strContent = ReadKey(strKey);
				if (strContent == null)
					return -112;
				string strSoftwareNumber = strContent.Substring(0, 6);
				int nModuleId, nDays, nKeyVersion;
				if (!int.TryParse(strContent.Substring(7, 2), out nModuleId) || nModuleId.ToString() != BASIC_MODULE_ID
					|| !int.TryParse(strContent.Substring(15, 4), out nDays)
					|| !int.TryParse(strContent.Substring(22, 2), out nKeyVersion))
					return -112;
				DateTime dtKeyStart = new DateTime(2000 + Convert.ToInt32(strContent.Substring(13, 2)), Convert.ToInt32(strContent.Substring(11, 2)), Convert.ToInt32(strContent.Substring(9, 2)));

				DataSet dsModule = new DataSet();
				if (new DBLogin().GetAllKeyDetails(ref dsModule) != 0 || dsModule.Tables["KT_MODULE"] == null)
					return -112;
				DataRow rowModule = null;
				foreach (DataRow row in dsModule.Tables["KT_MODULE"].Rows)
				{
					if (Convert.ToString(row["KF_MODULE_ID"]).Trim() == BASIC_MODULE_ID)
						rowModule = row;
				}
				if (rowModule == null)
					return -112;
				string strKeyType = Convert.ToString(rowModule["KF_KEY_TYPE"]).Trim();
				bool bDongle = (p_strSelectedKey != null && p_strSelectedKey.Trim().Length > 0 && p_strSelectedKey.Trim() != "0");
				if (strKeyType != "0" && !bDongle)
					return -108;
				string strInstallation = bDongle ? p_strSelectedKey.Trim() : Convert.ToString(rowModule["KF_SOFTWARE_NUMBER"]).Trim();
				if (strSoftwareNumber != strInstallation)
					return bDongle ? -108 : -112;

				int nClientVersion;
				if (!int.TryParse(RegistryHandler.ReadValueLM("MajorClientVersion", "SOFTWARE\\QUARIREX\\TISOffice\\Common"), out nClientVersion)
					|| nClientVersion != nKeyVersion)
					return -200;
				if (dtKeyStart > DateTime.Today)
					return -121;
				DateTime dtEnd = dtKeyStart.AddDays(nDays);
				DBRegistration dbCall = new DBRegistration();
				int nResult = dbCall.ValidateKey(strKey, dtKeyStart, p_bRegistryTime);
				if (nResult == 1)
					return -140;
				if (nResult != 0)
					return -112;
				if (!p_bRegistryTime)
				{
					if (Convert.ToString(rowModule["KF_SOFTWARE_KEY"]).Trim() != strKey)
						return -112;
					if (rowModule["KF_END_DATE"] != DBNull.Value)
						dtEnd = Convert.ToDateTime(rowModule["KF_END_DATE"]).Date;
					int nLastRun;
					if (rowModule["KF_USAGE_START_DATE"] != DBNull.Value
						&& int.TryParse(Convert.ToString(rowModule["KF_LAST_RUN_DATE_DIFF"]).Trim(), out nLastRun)
						&& (DateTime.Today - Convert.ToDateTime(rowModule["KF_USAGE_START_DATE"]).Date).Days < nLastRun)
						return -123;
				}
				if (dtEnd < DateTime.Today)
					return -140;

				VORegistry voRegistry = (p_voRegistry != null) ? p_voRegistry : new VORegistry();
				dbCall.GetKeyDetails(BASIC_MODULE_ID, ref voRegistry);
				voRegistry.KeyType = strKeyType;
				Globals.GetInstance().ValidityPeriod = (dtEnd - DateTime.Today).Days;
				p_voRegistry = voRegistry;
				return 0;
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "ValidateSoftwareKey", "BORegistration");
				return -112;
			}
		}
	}
}
