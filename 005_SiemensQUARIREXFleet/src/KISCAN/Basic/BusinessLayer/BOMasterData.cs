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
	/// Business object for the MasterData operations: each method creates DBMaster and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// </summary>
	public class BOMasterData
	{
		public int CheckAssociatedDrvArchiveFile(int inDrvCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckAssociatedDrvArchiveFile(inDrvCode);
		}

		public int CheckAssociatedVehArchiveFile(int inVehCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckAssociatedVehArchiveFile(inVehCode);
		}

		public int CheckDriverAssigned(int inSiteCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDriverAssigned(inSiteCode);
		}

		public int CheckDriverAssignedChart(int inDriverCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDriverAssignedChart(inDriverCode);
		}

		public int CheckDriverAssignedtoGroup(int inDrvGrpID)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDriverAssignedtoGroup(inDrvGrpID);
		}

		public int CheckDriverGrpAssignedtoDriver(int inDrvCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDriverGrpAssignedtoDriver(inDrvCode);
		}

		public int CheckDuplicateDriverGrpCode(string inDriverGrpCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDuplicateDriverGrpCode(inDriverGrpCode);
		}

		public int CheckDuplicateVehicleGrpCode(string inVehicleGrpCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDuplicateVehicleGrpCode(inVehicleGrpCode);
		}

		public int CheckFileStatusDriver(int iDrvCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckFileStatusDriver(iDrvCode);
		}

		public int CheckFileStatusVehicle(int iVehCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckFileStatusVehicle(iVehCode);
		}

		public int CheckHoursLawRun(int iDrvCode, ref String strDriverForename, ref String strDriverSurname)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckHoursLawRun(iDrvCode, ref strDriverForename, ref strDriverSurname);
		}

		public bool CheckSiteAssigned(string strSiteCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckSiteAssigned(strSiteCode);
		}

		public int CheckVehicleAssigned(int inSiteCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckVehicleAssigned(inSiteCode);
		}

		public int CheckVehicleAssignedChart(int inVehicleCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckVehicleAssignedChart(inVehicleCode);
		}

		public int CheckVehicleAssignedtoGroup(int inVehGrpID)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckVehicleAssignedtoGroup(inVehGrpID);
		}

		public int CheckVehicleDriverAssigned(int VehicleCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckVehicleDriverAssigned(VehicleCode);
		}

		public int CheckVehicleGrpAssignedtoVehicle(int inVehCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckVehicleGrpAssignedtoVehicle(inVehCode);
		}

		public int DeleteDriver(int gridRowIndex, ref DataSet dSetDrvList)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.DeleteDriver(gridRowIndex, ref dSetDrvList);
		}

		public int DeleteDriversDrvGrp(int gridRowIndex, ref DataSet dSetDrvGrpList)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.DeleteDriversDrvGrp(gridRowIndex, ref dSetDrvGrpList);
		}

		public int DeleteDrvGrp(int gridRowIndex, ref DataSet dSetDrvGrpList)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.DeleteDrvGrp(gridRowIndex, ref dSetDrvGrpList);
		}

		public int DeleteSite(int gridRowIndex, ref DataSet dSetSiteList)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.DeleteSite(gridRowIndex, ref dSetSiteList);
		}

		public int DeleteVehGrp(int gridRowIndex, ref DataSet dSetVehGrpList)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.DeleteVehGrp(gridRowIndex, ref dSetVehGrpList);
		}

		public int DeleteVehicle(int gridRowIndex, ref DataSet dSetVehList)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.DeleteVehicle(gridRowIndex, ref dSetVehList);
		}

		public int DeleteVehiclesVehGrp(int gridRowIndex, ref DataSet dSetVehGrpList)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.DeleteVehiclesVehGrp(gridRowIndex, ref dSetVehGrpList);
		}

		public int FillAssignedDrvrs(ref DataSet dSetDrvGrp, string DrvGrpID)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillAssignedDrvrs(ref dSetDrvGrp, DrvGrpID);
		}

		public int FillAssignedVehiclesList(ref DataSet dSetVehGrp, string VehGrpID)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillAssignedVehiclesList(ref dSetVehGrp, VehGrpID);
		}

		public int FillAvailableDrvrs(ref DataSet dSetDrvGrp, string DrvGrpID)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillAvailableDrvrs(ref dSetDrvGrp, DrvGrpID);
		}

		public int FillAvailableVehiclesList(ref DataSet dSetVehGrp, string VehGrpID)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillAvailableVehiclesList(ref dSetVehGrp, VehGrpID);
		}

		public int FillChartSpecsCombo(ref DataSet dsFillCombo)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillChartSpecsCombo(ref dsFillCombo);
		}

		public int FillDrvrsBySite(ref DataSet dAvlDrv, String strSiteID)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillDrvrsBySite(ref dAvlDrv, strSiteID);
		}

		public int FillMasterCombo(string inParamCode, string inParamName, ref DataSet dsFillCombo)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillMasterCombo(inParamCode, inParamName, ref dsFillCombo);
		}

		public int FillMeasuringRangeCombo(string inParamCode, string inParamName, ref DataSet dsFillCombo)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillMeasuringRangeCombo(inParamCode, inParamName, ref dsFillCombo);
		}

		public int FillTCOTypeCombo(ref DataSet dsFillCombo)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillTCOTypeCombo(ref dsFillCombo);
		}

		public int FillVehicleBySite(ref DataSet dAvlVhl, String strSiteID)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillVehicleBySite(ref dAvlVhl, strSiteID);
		}

		public int GetAppInfo(ref string ModNumber)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetAppInfo(ref ModNumber);
		}

		public int GetAppName(ref string strModuleNumber, ref string strModuleName)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetAppName(ref strModuleNumber, ref strModuleName);
		}

		public int GetCountry(ref DataSet indsCountry)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetCountry(ref indsCountry);
		}

		public int GetCountryList(ref DataSet dsCountryList)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetCountryList(ref dsCountryList);
		}

		public DataSet GetCountryShortName()
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetCountryShortName();
		}

		public int GetDriverList(string m_SiteID, ref DataSet dSetDrvList)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetDriverList(m_SiteID, ref dSetDrvList);
		}

		public int GetDrvGrpList(ref DataSet dSetDrvGrp)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetDrvGrpList(ref dSetDrvGrp);
		}

		public int GetEquipmentType(ref DataSet dsEquipMaster)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetEquipmentType(ref dsEquipMaster);
		}

		public int GetLicenseType(ref DataSet indsLicenseType)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetLicenseType(ref indsLicenseType);
		}

		public string GetParamCode(string inParamCategory)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetParamCode(inParamCategory);
		}

		public int GetServerDate(ref DateTime dtCurr)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetServerDate(ref dtCurr);
		}

		public int GetSitePanelList(ref DataSet dSetSites)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetSitePanelList(ref dSetSites);
		}

		public int GetTransportType(ref DataSet indsTransportType)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetTransportType(ref indsTransportType);
		}

		public string GetVehDrvCountryCode(string inCountryShortCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetVehDrvCountryCode(inCountryShortCode);
		}

		public int GetVehGrpList(ref DataSet dSetVehGrp)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetVehGrpList(ref dSetVehGrp);
		}

		public int GetVehicleList(string m_SiteID, ref DataSet dSetVehList)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetVehicleList(m_SiteID, ref dSetVehList);
		}

		public int MoveChartForDeleteDriver(int inDriverCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.MoveChartForDeleteDriver(inDriverCode);
		}

		public int SaveDriverGroup(ref VODriverGroup inVODrvGrp, ref DataSet AssignedDrvs)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.SaveDriverGroup(ref inVODrvGrp, ref AssignedDrvs);
		}

		public int SaveVehicleGroup(ref VOVehicleGroup inVOVehGrp, ref DataSet AssignedVehs)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.SaveVehicleGroup(ref inVOVehGrp, ref AssignedVehs);
		}

		public int UpdateChartForDeleteVehicle(int inVehicleCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateChartForDeleteVehicle(inVehicleCode);
		}

		public int UpdateDriverForDeleteVehicle(int inVehicleCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateDriverForDeleteVehicle(inVehicleCode);
		}

		public int UpdateDriverGroup(ref VODriverGroup inVODrvGrp, ref DataSet AssignedDrvs)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateDriverGroup(ref inVODrvGrp, ref AssignedDrvs);
		}

		public int UpdateDriverSite(ref VODriver inVODrv, ref DataSet dsAssignedDrvs, String strSiteCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateDriverSite(ref inVODrv, ref dsAssignedDrvs, strSiteCode);
		}

		public int UpdateVehicleGroup(ref VOVehicleGroup inVOVehGrp, ref DataSet AssignedVehs)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateVehicleGroup(ref inVOVehGrp, ref AssignedVehs);
		}

		public int UpdateVehicleSite(ref VOVehicle inVOVeh, ref DataSet dsAssignedVeh, string strSiteCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateVehicleSite(ref inVOVeh, ref dsAssignedVeh, strSiteCode);
		}

		public int GetFuelConsumtion(ref DataSet dsFuelCombo)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetFuelConsumption(ref dsFuelCombo);
		}
	}
}
