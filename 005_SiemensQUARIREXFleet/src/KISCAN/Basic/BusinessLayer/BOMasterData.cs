/*
 * Passes master-data requests from the screens to the data layer. Each public method builds a new
 * DBMaster, hands it its arguments unchanged and returns whatever that call returns. The class
 * keeps no field, so calls share no state here and may come in any order. ref arguments are
 * forwarded as ref, so a data set, value object, string or date that the data layer assigns
 * reaches the caller's variable. Almost every method keeps the data layer's method name;
 * GetFuelConsumtion and UpdateTBEquipment forward under a different data-layer name.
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
	/// Business object for the MasterData operations: each method creates DBMaster and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// </summary>
	public class BOMasterData
	{
		/// <summary>
		/// The DTCO id goes through as a string, while the driver and vehicle variants below take
		/// integer codes. The int result is the data layer's own and comes back untouched, so what
		/// each value means is decided there, not here.
		/// </summary>
		public int CheckAssociatedDTCOArchiveFile(String strDTCOid)
		{
			// A fresh DBMaster is made for this call alone and dropped when it returns. This class
			// keeps no instance, so nothing from an earlier call is carried over through it.
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckAssociatedDTCOArchiveFile(strDTCOid);
		}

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

		/// <summary>
		/// This takes the whole vehicle value object rather than a code, so the data layer decides
		/// which of its fields the check reads. The same is true of CheckStartDateRange.
		/// </summary>
		public int CheckChartExists(VOVehicle inVOVehicle)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckChartExists(inVOVehicle);
		}

		public int CheckDTCOExist(int inVehCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDTCOExist(inVehCode);
		}

		/// <summary>
		/// The site code is an int here and in CheckVehicleAssigned. CheckSiteAssigned and
		/// CheckWorkingDirectiveAssigned take it as a string, so callers convert to whichever form
		/// the method asks for.
		/// </summary>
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

		/// <summary>
		/// Surname, forename and driver code are all strings and are forwarded in this order.
		/// Swapping two of them at a call site still compiles and simply checks the wrong
		/// combination.
		/// </summary>
		public int CheckDuplicateDriver(string inSurname, string inForename, string inDriverCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDuplicateDriver(inSurname, inForename, inDriverCode);
		}

		public int CheckDuplicateDriverGrpCode(string inDriverGrpCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDuplicateDriverGrpCode(inDriverGrpCode);
		}

		public int CheckDuplicateDriverReference(string inDriverReference)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDuplicateDriverReference(inDriverReference);
		}

		/// <summary>
		/// Number, state and authority are three strings passed positionally to the data layer in
		/// the same order, so their order at the call site matters as in CheckDuplicateDriver.
		/// </summary>
		public int CheckDuplicateLicense(string inNumber, string inState, string inAuthority)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDuplicateLicense(inNumber, inState, inAuthority);
		}

		public int CheckDuplicateSite(string inSiteName)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDuplicateSite(inSiteName);
		}

		public int CheckDuplicateSiteReference(string inSiteReference)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDuplicateSiteReference(inSiteReference);
		}

		/// <summary>
		/// The duplicate test gets both the registration number and the site name. Whether the same
		/// number under another site counts as a duplicate is decided by the data layer.
		/// </summary>
		public int CheckDuplicateVehicle(string inVehicleRegNo, string inSiteName)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDuplicateVehicle(inVehicleRegNo, inSiteName);
		}

		public int CheckDuplicateVehicleCode(string inVehicleCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDuplicateVehicleCode(inVehicleCode);
		}

		public int CheckDuplicateVehicleGrpCode(string inVehicleGrpCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckDuplicateVehicleGrpCode(inVehicleGrpCode);
		}

		public int CheckFileStatusDTCO(string strDTCOID)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckFileStatusDTCO(strDTCOID);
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

		/// <summary>
		/// The two name parameters are ref, so C# requires the caller to assign them before the
		/// call. Any values the data layer writes into them are what the caller's variables hold
		/// afterwards.
		/// </summary>
		public int CheckHoursLawRun(int iDrvCode, ref String strDriverForename, ref String strDriverSurname)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckHoursLawRun(iDrvCode, ref strDriverForename, ref strDriverSurname);
		}

		/// <summary>
		/// This is the only check here that returns a bool rather than an int code. Callers test it
		/// directly instead of comparing it with a result value.
		/// </summary>
		public bool CheckSiteAssigned(string strSiteCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckSiteAssigned(strSiteCode);
		}

		public int CheckStartDateRange(VOVehicle inVOVehicle)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckStartDateRange(inVOVehicle);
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

		public int CheckWorkingDirectiveAssigned(string strSiteCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.CheckWorkingDirectiveAssigned(strSiteCode);
		}

		public int DeleteDTCO(String strDTCOid)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.DeleteDTCO(strDTCOid);
		}

		/// <summary>
		/// The grid row index and the list's data set go through together. Because the set is ref,
		/// a set the data layer assigns replaces the one the caller holds; the other Delete methods
		/// that take a row index and a data set behave the same way.
		/// </summary>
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

		/// <summary>
		/// The equipment is named by both its code and its name, next to the vehicle code, and all
		/// three reach the data layer unchanged.
		/// </summary>
		public int DeleteEquipmentDetails(int iVehCode, int iEquipCode, string strEquipName)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.DeleteEquipmentDetails(iVehCode, iEquipCode, strEquipName);
		}

		/// <summary>
		/// The driver code arrives here as a string, next to the row index and the ref license set,
		/// while most driver methods take it as an int.
		/// </summary>
		public int DeleteLicense(int gridRowIndex, string m_drvCode, ref DataSet dSetLicense)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.DeleteLicense(gridRowIndex, m_drvCode, ref dSetLicense);
		}

		public int DeleteNightWorker(int iSiteCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.DeleteNightWorker(iSiteCode);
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

		/// <summary>
		/// Assigned drivers are looked up by site name, a string, whereas FillDrvrsBySite takes a
		/// site id. Callers pass whichever the method names.
		/// </summary>
		public int FillAssignedDrivers(string instrSiteName, ref DataSet dsSiteDrivers)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillAssignedDrivers(instrSiteName, ref dsSiteDrivers);
		}

		/// <summary>
		/// The data set comes first and the group id second, the reverse of FillAssignedDrivers.
		/// This matters when copying one call to make another.
		/// </summary>
		public int FillAssignedDrvrs(ref DataSet dSetDrvGrp, string DrvGrpID)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillAssignedDrvrs(ref dSetDrvGrp, DrvGrpID);
		}

		public int FillAssignedVehicles(string instrSiteName, ref DataSet dsSiteVehicles)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillAssignedVehicles(instrSiteName, ref dsSiteVehicles);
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

		/// <summary>
		/// The parameter code and name are forwarded as a pair with the ref set, and
		/// FillMeasuringRangeCombo takes the same shape. How the combo's rows are chosen is left to
		/// the data layer.
		/// </summary>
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

		/// <summary>
		/// The transport type comes back through a ref string rather than a data set. The caller's
		/// variable keeps its old value unless the data layer assigns it.
		/// </summary>
		public int FillcboTransportType(string strVehicle, ref string strTransportType)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.FillcboTransportType(strVehicle, ref strTransportType);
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

		public int GetCardInfo(int inDriverCode, ref DataSet indsCardInfo)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetCardInfo(inDriverCode, ref indsCardInfo);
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

		/// <summary>
		/// This returns the data set itself rather than a status code, so there is no result value
		/// to check. Callers get exactly what the data layer returns.
		/// </summary>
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

		public int GetLicenseInfo(int inDriverCode, ref DataSet indsLicenseInfo)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetLicenseInfo(inDriverCode, ref indsLicenseInfo);
		}

		public int GetLicenseType(ref DataSet indsLicenseType)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetLicenseType(ref indsLicenseType);
		}

		/// <summary>
		/// The parameter code is returned as a string, with no separate status;
		/// GetVehDrvCountryCode works the same way for a country short code.
		/// </summary>
		public string GetParamCode(string inParamCategory)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetParamCode(inParamCategory);
		}

		/// <summary>
		/// DateTime is a value type, so ref is the only way the server date reaches the caller
		/// here. If the data layer does not assign it, the caller keeps the date it passed in.
		/// </summary>
		public int GetServerDate(ref DateTime dtCurr)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetServerDate(ref dtCurr);
		}

		public int GetSiteList(ref DataSet dSetSites)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetSiteList(ref dSetSites);
		}

		public int GetSitePanelList(ref DataSet dSetSites)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetSitePanelList(ref dSetSites);
		}

		/// <summary>
		/// This takes no arguments, and the returned int is the whole result handed back from the
		/// data layer.
		/// </summary>
		public int GetTotalNightWorker()
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetTotalNightWorker();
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

		/// <summary>
		/// The driver value object is passed by ref. A new object assigned in the data layer
		/// replaces the caller's, and this holds for every Save and Update method here that takes a
		/// value object by ref.
		/// </summary>
		public int InsertTBLicense(ref VODriver inVODriver)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.InsertTBLicense(ref inVODriver);
		}

		public int LoadDTCODetails(string strVehcode, string strStDate, string strDTCOID, ref DataSet dsTCODetails)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.LoadDTCODetails(strVehcode, strStDate, strDTCOID, ref dsTCODetails);
		}

		public int LoadEquipmentInfo(int inVehicleCode, ref DataSet dsVehEquipment)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.LoadEquipmentInfo(inVehicleCode, ref dsVehEquipment);
		}

		public int LoadTachographDetails(int inVehicleCode, ref DataSet dsVehicleEquipment)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.LoadTachographDetails(inVehicleCode, ref dsVehicleEquipment);
		}

		/// <summary>
		/// Each of these chart and driver updates tied to deleting a driver or vehicle makes its
		/// own DBMaster call. Nothing in this class joins them with the delete itself, so the
		/// caller decides their order and what to do if one fails partway.
		/// </summary>
		public int MoveChartForDeleteDriver(int inDriverCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.MoveChartForDeleteDriver(inDriverCode);
		}

		public int SaveDriver(ref VODriver inVODriver)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.SaveDriver(ref inVODriver);
		}

		/// <summary>
		/// Both the group object and the set of assigned drivers are ref. Either may be replaced by
		/// the data layer, and the caller sees the replacement.
		/// </summary>
		public int SaveDriverGroup(ref VODriverGroup inVODrvGrp, ref DataSet AssignedDrvs)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.SaveDriverGroup(ref inVODrvGrp, ref AssignedDrvs);
		}

		public int SaveDriverTBGeneral(ref VODriver inVODriver)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.SaveDriverTBGeneral(ref inVODriver);
		}

		public int SaveSite(ref VOSite inVOSite)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.SaveSite(ref inVOSite);
		}

		/// <summary>
		/// iFlag is forwarded unchanged, and its meaning is set by the data layer.
		/// UpdateTBEquipment passes its flag the same way.
		/// </summary>
		public int SaveTBEquipment(ref VOVehicle inVOVehicle, int iFlag)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.SaveTBEquipment(ref inVOVehicle, iFlag);
		}

		public int SaveTBGeneral(ref VOVehicle inVOVehicle)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.SaveTBGeneral(ref inVOVehicle);
		}

		/// <summary>
		/// The int argument i is passed straight to the data layer's SaveVehicle next to the ref
		/// vehicle object.
		/// </summary>
		public int SaveVehicle(ref VOVehicle inVOVehicle, int i)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.SaveVehicle(ref inVOVehicle, i);
		}

		public int SaveVehicleGroup(ref VOVehicleGroup inVOVehGrp, ref DataSet AssignedVehs)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.SaveVehicleGroup(ref inVOVehGrp, ref AssignedVehs);
		}

		public int SetHLaw(int iSiteCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.SetHLaw(iSiteCode);
		}

		public int UpdateActivityLog()
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateActivityLog();
		}

		public int UpdateChartForDeleteVehicle(int inVehicleCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateChartForDeleteVehicle(inVehicleCode);
		}

		/// <summary>
		/// Authority and state are passed as separate strings next to the driver object, in this
		/// order, so they must not be swapped at the call site.
		/// </summary>
		public int UpdateDriver(ref VODriver inVODriver, string strAuthority, string strState)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateDriver(ref inVODriver, strAuthority, strState);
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

		/// <summary>
		/// The driver object and the set of assigned drivers are ref, and the site code is a plain
		/// string. Changes the data layer assigns to either ref argument reach the caller.
		/// </summary>
		public int UpdateDriverSite(ref VODriver inVODrv, ref DataSet dsAssignedDrvs, String strSiteCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateDriverSite(ref inVODrv, ref dsAssignedDrvs, strSiteCode);
		}

		public int UpdateDriverTBGeneral(ref VODriver inVODriver)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateDriverTBGeneral(ref inVODriver);
		}

		public int UpdateSite(ref VOSite inVOSite)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateSite(ref inVOSite);
		}

		public int UpdateTBGeneral(ref VOVehicle inVOVehicle)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateTBGeneral(ref inVOVehicle);
		}

		public int UpdateTBLicense(ref VODriver inVODriver)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateTBLicense(ref inVODriver);
		}

		public int UpdateTBPersonnel(ref VODriver inVODriver)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateTBPersonnel(ref inVODriver);
		}

		public int UpdateVehicle(ref VOVehicle inVOVehicle, int iFlag, string strOperation)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateVehicle(ref inVOVehicle, iFlag, strOperation);
		}

		public int UpdateVehicleGroup(ref VOVehicleGroup inVOVehGrp, ref DataSet AssignedVehs)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateVehicleGroup(ref inVOVehGrp, ref AssignedVehs);
		}

		/// <summary>
		/// This mirrors UpdateDriverSite for vehicles: the object and the assigned-vehicle set are
		/// ref, and the site code is a string.
		/// </summary>
		public int UpdateVehicleSite(ref VOVehicle inVOVeh, ref DataSet dsAssignedVeh, string strSiteCode)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateVehicleSite(ref inVOVeh, ref dsAssignedVeh, strSiteCode);
		}

		/// <summary>
		/// The public name is spelled GetFuelConsumtion but forwards to the data layer's
		/// GetFuelConsumption. A text search for one spelling finds only one side of the call.
		/// </summary>
		public int GetFuelConsumtion(ref DataSet dsFuelCombo)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.GetFuelConsumption(ref dsFuelCombo);
		}

		/// <summary>
		/// This forwards to the data layer's UpdateEquipmentTab, not to a method named
		/// UpdateTBEquipment, unlike SaveTBEquipment, which keeps its name.
		/// </summary>
		public int UpdateTBEquipment(ref VOVehicle inVOVehicle, int iFlag)
		{
			DBMaster dbCall = new DBMaster();
			return dbCall.UpdateEquipmentTab(ref inVOVehicle, iFlag);
		}
	}
}
