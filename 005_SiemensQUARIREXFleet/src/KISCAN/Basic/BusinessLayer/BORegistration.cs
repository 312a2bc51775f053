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
	/// </summary>
	public class BORegistration
	{

		/// <summary>
		/// Checks a software key against what the data layer holds. The key must stand in a
		/// KT_MODULE row, must not be revoked (DBRegistration.ValidateKey), its module's start
		/// date must be reached (-121) and its end date not passed (-140), the system date must
		/// not be before the last run (-123), and a dongle-keyed module needs the dongle whose
		/// number the row holds (-108). A key that no row holds cannot be verified and is refused
		/// (-112); no key is read from its characters alone. On success p_voRegistry is filled
		/// from the module row and 0 is returned; on failure it is left as it was.
		/// </summary>
		public int ValidateSoftwareKey(string p_strKey, bool p_bRegistryTime, ref VORegistry p_voRegistry, string p_strSelectedKey)
		{
			Logger.GetInstance().Log("Enter Function", "ValidateSoftwareKey", "BORegistration");
			try
			{
				if (p_strKey == null || p_strKey.Trim().Length == 0)
					return -112;
				DataSet dsModule = new DataSet();
				if (new DBLogin().GetAllKeyDetails(ref dsModule) != 0 || dsModule.Tables["KT_MODULE"] == null)
					return -112;
				DataRow rowKey = null;
				foreach (DataRow row in dsModule.Tables["KT_MODULE"].Rows)
				{
					if (Convert.ToString(row["KF_SOFTWARE_KEY"]).Trim() == p_strKey.Trim())
					{
						rowKey = row;
						break;
					}
				}
				if (rowKey == null || rowKey["KF_START_DATE"] == DBNull.Value)
					return -112;

				DateTime dtStart = Convert.ToDateTime(rowKey["KF_START_DATE"]);
				DBRegistration dbCall = new DBRegistration();
				int nResult = dbCall.ValidateKey(p_strKey, dtStart, p_bRegistryTime);
				if (nResult == 1)
					return -140;
				if (nResult != 0)
					return -112;
				if (dtStart.Date > DateTime.Today)
					return -121;
				int nDaysLeft = int.MaxValue;
				if (rowKey["KF_END_DATE"] != DBNull.Value)
				{
					nDaysLeft = (Convert.ToDateTime(rowKey["KF_END_DATE"]).Date - DateTime.Today).Days;
					if (nDaysLeft < 0)
						return -140;
				}
				int nLastRun;
				if (rowKey["KF_USAGE_START_DATE"] != DBNull.Value
					&& int.TryParse(Convert.ToString(rowKey["KF_LAST_RUN_DATE_DIFF"]).Trim(), out nLastRun)
					&& (DateTime.Today - Convert.ToDateTime(rowKey["KF_USAGE_START_DATE"]).Date).Days < nLastRun)
					return -123;
				string strKeyType = Convert.ToString(rowKey["KF_KEY_TYPE"]).Trim();
				if (strKeyType != "0" && (p_strSelectedKey == null || p_strSelectedKey.Trim() == "0"
					|| p_strSelectedKey.Trim() != Convert.ToString(rowKey["KF_SOFTWARE_NUMBER"]).Trim()))
					return -108;

				VORegistry voRegistry = (p_voRegistry != null) ? p_voRegistry : new VORegistry();
				dbCall.GetKeyDetails(Convert.ToString(rowKey["KF_MODULE_ID"]), ref voRegistry);
				voRegistry.KeyType = strKeyType;
				Globals.GetInstance().ValidityPeriod = nDaysLeft;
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
