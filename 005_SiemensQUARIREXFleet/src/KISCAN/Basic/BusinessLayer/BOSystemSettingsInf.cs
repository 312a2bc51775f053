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
	/// Business object for the SystemSettingsInf operations: each method creates DBSystemSettingsInf and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// </summary>
	public class BOSystemSettingsInf
	{
		public string GetLanguageCode()
		{
			DBSystemSettingsInf dbCall = new DBSystemSettingsInf();
			return dbCall.GetLanguageCode();
		}

		public int GetSystemSettingsInf(ref System.Data.DataSet dsSettings, ref string strDisplyRegulation)
		{
			DBSystemSettingsInf dbCall = new DBSystemSettingsInf();
			return dbCall.GetSystemSettingsInf(ref dsSettings, ref strDisplyRegulation);
		}

		public int SaveSettingsDriverLetterTab(VO.VOSystemSettingsInf objVOSystemSettingsInf)
		{
			DBSystemSettingsInf dbCall = new DBSystemSettingsInf();
			return dbCall.SaveSettingsDriverLetterTab(objVOSystemSettingsInf);
		}

		public int SaveSettingsInfTab(VO.VOSystemSettingsInf objVOSystemSettingsInf)
		{
			DBSystemSettingsInf dbCall = new DBSystemSettingsInf();
			return dbCall.SaveSettingsInfTab(objVOSystemSettingsInf);
		}

		public void SetFlagHourLawEngine()
		{
			DBSystemSettingsInf dbCall = new DBSystemSettingsInf();
			dbCall.SetFlagHourLawEngine();
		}
	}
}
