/*
 * Routes settings requests for users, companies, tachographs, archive options, reports and TIS web
 * settings to the DBSettings data layer. Nearly every method builds a fresh DBSettings, makes one
 * call with its arguments unchanged and returns the integer code, so no state is shared between
 * calls. The two TIS getters turn an out DataSet into the ref that the data layer expects. The
 * Hashtable overload of GetCurrentSettings reshapes the settings DataSet into a lookup by
 * parameter name, where non-company rows override company rows.
 */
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
	/// Business object for the Settings operations: each method creates DBSettings and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// The current settings are handed to the pages as a table by parameter name.
	/// </summary>
	public class BOSettings
	{
		public int DeleteTachographType(int gridRowIndex, ref DataSet dSetTachTypeList)
		{
			// A DBSettings object is made per call and then dropped, so nothing is cached between
			// requests at this layer.
			DBSettings dbCall = new DBSettings();
			return dbCall.DeleteTachographType(gridRowIndex, ref dSetTachTypeList);
		}

		public int GetApplyToChartSetting(string strUserId, ref DataSet dsDefaultValues)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.GetApplyToChartSetting(strUserId, ref dsDefaultValues);
		}

		public int GetCompanyDefaultSetting(string strCompanyId, ref DataSet dsDefaultValues)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.GetCompanyDefaultSetting(strCompanyId, ref dsDefaultValues);
		}

		public int GetCompanySetting(string strCompanyId, ref DataSet dsMultiValues)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.GetCompanySetting(strCompanyId, ref dsMultiValues);
		}

		/// <summary>
		/// This overload hands back the raw rows; the Hashtable overload further down makes the
		/// same data-layer call and then builds the name lookup from the result.
		/// </summary>
		public int GetCurrentSettings(ref DataSet dsCurrentValues)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.GetCurrentSettings(ref dsCurrentValues);
		}

		public int GetDefaultTachographSetting(string strUserId, ref DataSet dsDefaultValues)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.GetDefaultTachographSetting(strUserId, ref dsDefaultValues);
		}

		public int GetDriverCardArchiveOptions(string strUserId, ref DataSet dsUniqueValues)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.GetDriverCardArchiveOptions(strUserId, ref dsUniqueValues);
		}

		public int GetReportSetting(string strUserId, ref DataSet dsUniqueValues)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.GetReportSetting(strUserId, ref dsUniqueValues);
		}

		public int GetTachographSetting(string strUserId, ref DataSet dsDefaultValues)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.GetTachographSetting(strUserId, ref dsDefaultValues);
		}

		public int GetTachographTypeList(ref DataSet dsFillList)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.GetTachographTypeList(ref dsFillList);
		}

		public int GetUserDefaultSetting(string strUserID, ref DataSet dsDefaultValues)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.GetUserDefaultSetting(strUserID, ref dsDefaultValues);
		}

		public int GetUserSetting(string strUserID, ref DataSet dsMultiValues)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.GetUserSetting(strUserID, ref dsMultiValues);
		}

		public int GetVehicleUnitArchiveOptions(string strUserId, ref DataSet dsUniqueValues)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.GetVehicleUnitArchiveOptions(strUserId, ref dsUniqueValues);
		}

		public int SaveApplyToChartSetting(string strUserId, VOTachographSetting voTcoS)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveApplyToChartSetting(strUserId, voTcoS);
		}

		public int SaveCompanySetting(string strCompanyId, VOGeneralCompanySetting voCompanySetting)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveCompanySetting(strCompanyId, voCompanySetting);
		}

		public int SaveDriverCardArchiveOptionsOver(string strUserId, VODCArchiveOptions voDCArchiveOptions)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveDriverCardArchiveOptionsOver(strUserId, voDCArchiveOptions);
		}

		public int SaveDriverCardArchiveOptionsRetr(string strUserId, VODCArchiveOptions voDCArchiveOptions)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveDriverCardArchiveOptionsRetr(strUserId, voDCArchiveOptions);
		}

		public int SaveDriverCardArchiveOptionsSumm(string strUserId, VODCArchiveOptions voDCArchiveOptions)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveDriverCardArchiveOptionsSumm(strUserId, voDCArchiveOptions);
		}

		public int SaveReportSettingDR(string strUserID, VOReportSetting voReportSetting)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveReportSettingDR(strUserID, voReportSetting);
		}

		public int SaveReportSettingInf(string strUserID, VOReportSetting voReportSetting)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveReportSettingInf(strUserID, voReportSetting);
		}

		public int SaveReportSettingQUARIREX(string strUserID, VOReportSetting voReportSetting)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveReportSettingQUARIREX(strUserID, voReportSetting);
		}

		public int SaveReportSettingVR(string strUserID, VOReportSetting voReportSetting)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveReportSettingVR(strUserID, voReportSetting);
		}

		public int SaveTISWebSetting(string strUserID, VOTISWebSetting voTISSetting)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveTISWebSetting(strUserID, voTISSetting);
		}

		public int SaveTachographSetting(string strUserId, VOTachographSetting voTcoS)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveTachographSetting(strUserId, voTcoS);
		}

		/// <summary>
		/// The value object goes by ref, so the data layer may replace the caller's reference
		/// itself, not only fill in its fields.
		/// </summary>
		public int SaveTachographType(ref VOTachographType inVOTachType)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveTachographType(ref inVOTachType);
		}

		public int SaveUserSettingTab1(string strUserID, VOGeneralUserSetting voUserSetting)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveUserSettingTab1(strUserID, voUserSetting);
		}

		public int SaveUserSettingTab2(string strUserID, VOGeneralUserSetting voUserSetting)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveUserSettingTab2(strUserID, voUserSetting);
		}

		public int SaveUserSettingTab3(string strUserID, VOGeneralUserSetting voUserSetting)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveUserSettingTab3(strUserID, voUserSetting);
		}

		public int SaveVehicleUnitArchiveOptionsOver(string strUserId, VOVUArchiveOptions voVUArchiveOptions)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveVehicleUnitArchiveOptionsOver(strUserId, voVUArchiveOptions);
		}

		public int SaveVehicleUnitArchiveOptionsRetr(string strUserId, VOVUArchiveOptions voVUArchiveOptions)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveVehicleUnitArchiveOptionsRetr(strUserId, voVUArchiveOptions);
		}

		public int SaveVehicleUnitArchiveOptionsSumm(string strUserId, VOVUArchiveOptions voVUArchiveOptions)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.SaveVehicleUnitArchiveOptionsSumm(strUserId, voVUArchiveOptions);
		}

		public int UpdateTachographType(ref VOTachographType inVOTachType)
		{
			DBSettings dbCall = new DBSettings();
			return dbCall.UpdateTachographType(ref inVOTachType);
		}

		/// <summary>
		/// An out parameter must be assigned before it can be passed as ref, so an empty DataSet is
		/// created first. The caller then receives whatever set the data layer leaves in that
		/// variable.
		/// </summary>
		public int GetTISWebSetting(string strUserID, out DataSet dsUniqueValues)
		{
			DBSettings dbCall = new DBSettings();
			dsUniqueValues = new DataSet();
			return dbCall.GetTISWebSetting(strUserID, ref dsUniqueValues);
		}

		/// <summary>
		/// This uses the same out-to-ref step as GetTISWebSetting, keyed by company id rather than
		/// by user id.
		/// </summary>
		public int GetTISWebSettingMultiple(string strCompanyId, out DataSet dsMultipleValues)
		{
			DBSettings dbCall = new DBSettings();
			dsMultipleValues = new DataSet();
			return dbCall.GetTISWebSettingMultiple(strCompanyId, ref dsMultipleValues);
		}

		/// <summary>
		/// The current settings by name: the company's rows (operator 0) first, then the current
		/// operator's rows, which take the place of a company value of the same name.
		/// </summary>
		public int GetCurrentSettings(ref Hashtable p_htSettings)
		{
			DBSettings dbCall = new DBSettings();
			DataSet dsCurrentValues = new DataSet();
			// Any non-zero code from the data layer is returned at once, and p_htSettings is then
			// left as the caller passed it.
			int nResult = dbCall.GetCurrentSettings(ref dsCurrentValues);
			if (nResult != 0)
				return nResult;
			// Results are collected in a new table and assigned to p_htSettings only after both
			// passes, so the caller never gets a partly filled table.
			Hashtable htSettings = new Hashtable();
			// The set must hold a table under this name. Tables[name] gives null for a missing
			// one, and reading Rows would then throw.
			DataTable dtSettings = dsCurrentValues.Tables["KT_PARAM_SETTINGS"];
			// Two passes make the override independent of row order: pass 0 writes company rows
			// and pass 1 writes all other rows over them. Example: rows ("5", Lang, DE) then ("0",
			// Lang, EN) give Lang=EN after pass 0 and Lang=DE after pass 1.
			for (int nPass = 0; nPass < 2; nPass++)
			{
				foreach (DataRow row in dtSettings.Rows)
				{
					// Trim lets a padded code such as "0  " count as a company row. A DBNull code
					// converts to an empty string and is therefore treated as a non-company row.
					bool bCompanyRow = Convert.ToString(row["KF_OPER_CODE"]).Trim() == "0";
					// Comparing the flag with the pass test selects company rows when nPass is 0
					// and all other rows when it is 1. The indexer assignment replaces an earlier
					// value of the same name, so among rows of one kind the last one wins. Values
					// are stored as raw objects, DBNull included.
					if (bCompanyRow == (nPass == 0))
						htSettings[Convert.ToString(row["KF_PARAM_NAME"])] = row["KF_PARAM_VALUE"];
				}
			}
			p_htSettings = htSettings;
			// Success is reported as 0, the same code the data layer returns on success here.
			return 0;
		}
	}
}
