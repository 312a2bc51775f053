/*
 * Passes report requests to the data layer and writes report CSV files. Most methods make a new
 * DBReports per call and forward their arguments, returning its code. GetDriverConflicts and
 * GetVehicleConflicts use DBImportWizard instead. The only shared state is m_dsDailyDriver, which
 * the three daily driver methods use. A call to any of them with iDisp 0 starts a new set, and
 * later calls on the same BOReports instance reuse it, so each sequence must start at 0. For CSV
 * files, one of the WriteCSVHeaders methods writes the report name and time, then one of the
 * Generate methods writes the first table's rows to the same writer.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.IO;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
	/// <summary>
	/// Business object for the Reports operations: each method creates DBReports and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// The CSV header and row writers write the report files that the report pages open.
	/// </summary>
	public class BOReports
	{
		/// <summary>
		/// The data set of the daily driver reports: the per-driver loops call once per driver (iDisp
		/// 0, 1, ...) and read the set after the last, so the first driver starts it and each other
		/// driver adds its rows (the data layer fills the set it is given).
		/// </summary>
		private DataSet m_dsDailyDriver = null;

		/// <summary>
		/// The driver id is a string here, and the int the data layer returns comes back unchanged.
		/// </summary>
		public int CheckDriverInTable(string strDriverId)
		{
			DBReports dbCall = new DBReports();
			return dbCall.CheckDriverInTable(strDriverId);
		}

		public int CheckImportWizardAccess(ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.CheckImportWizardAccess(ref dataSet);
		}

		/// <summary>
		/// The thread count comes back through the ref int, and the returned int is the data
		/// layer's status. The caller's count stays as passed unless the data layer assigns it.
		/// </summary>
		public int CurrentThreadCount(ref int iThreadCount)
		{
			DBReports dbCall = new DBReports();
			return dbCall.CurrentThreadCount(ref iThreadCount);
		}

		/// <summary>
		/// The site code comes after the ref data set in this signature, an order shared by
		/// GetDriverRetrievalP and VURetrievalPReport. Positional calls must follow it.
		/// </summary>
		public int DCArchiveSummaryReport(string strStDate, string strEdDate, string[] strCode, ref DataSet ds, string SiteCode)
		{
			DBReports dbCall = new DBReports();
			return dbCall.DCArchiveSummaryReport(strStDate, strEdDate, strCode, ref ds, SiteCode);
		}

		public int FillLAPDataset(string strStartDate, string strEndDate, string[] strDrvCode, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.FillLAPDataset(strStartDate, strEndDate, strDrvCode, ref ds);
		}

		/// <summary>
		/// There are two overloads. This one takes only a DataTable to fill. The other takes an int
		/// site code, a date range and a list of driver names, and fills a DataSet.
		/// GetAVehicleUnitDownloadReminder has the same pair.
		/// </summary>
		public int GetADrvDownloadReminder(ref DataTable dt)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetADrvDownloadReminder(ref dt);
		}

		public int GetADrvDownloadReminder(int strSiteCode, string startDate, string endDate, string[] strDriverName, ref System.Data.DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetADrvDownloadReminder(strSiteCode, startDate, endDate, strDriverName, ref ds);
		}

		public int GetAVehicleUnitArchivesummary(int strSiteCode, string startDate, string endDate, string[] strVehicleName, ref System.Data.DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetAVehicleUnitArchivesummary(strSiteCode, startDate, endDate, strVehicleName, ref ds);
		}

		public int GetAVehicleUnitDownloadReminder(ref DataTable dt)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetAVehicleUnitDownloadReminder(ref dt);
		}

		public int GetAVehicleUnitDownloadReminder(int strSiteCode, string startDate, string endDate, string[] strVehicleName, ref System.Data.DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetAVehicleUnitDownloadReminder(strSiteCode, startDate, endDate, strVehicleName, ref ds);
		}

		public string GetAnalysisRule()
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetAnalysisRule();
		}

		/// <summary>
		/// The reader comes back as the data layer set it. This class neither reads nor closes it,
		/// so closing it, and so freeing whatever it holds open, falls to the caller; the same
		/// holds for the other reader methods.
		/// </summary>
		public int GetArcDriverList(string startDate, string endDate, string strSiteID, ref SqlDataReader dataReader)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetArcDriverList(startDate, endDate, strSiteID, ref dataReader);
		}

		public int GetArcVehicleList(string startDate, string endDate, string strSiteID, ref SqlDataReader dataReader)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetArcVehicleList(startDate, endDate, strSiteID, ref dataReader);
		}

		public int GetArcVehicleListOther(string startDate, string endDate, string strSiteID, ref SqlDataReader dataReader)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetArcVehicleListOther(startDate, endDate, strSiteID, ref dataReader);
		}

		public int GetArchiveReportType(ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetArchiveReportType(ref dataSet);
		}

		public int GetArchiveReportTypeHome(ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetArchiveReportTypeHome(ref dataSet);
		}

		/// <summary>
		/// Unlike the daily driver methods, this uses the caller's own data set even though it
		/// takes iDisp. The shared m_dsDailyDriver is neither read nor changed here.
		/// </summary>
		public int GetCDailyVehicleActivityProtocol(Int32 iDisp, string startDate, string endDate, String[] strVehicleList, string StrDateFormat, ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetCDailyVehicleActivityProtocol(iDisp, startDate, endDate, strVehicleList, StrDateFormat, ref dataSet);
		}

		public int GetCDriverGpList(string strType, int strSiteCode, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetCDriverGpList(strType, strSiteCode, ref ds);
		}

		/// <summary>
		/// The date format string is forwarded with the dates, so formatting is done by the data
		/// layer, not here.
		/// </summary>
		public int GetCDriverList(string startDate, string strEvaluationMonth, string strSiteID, string strType, string strDateFormat, ref SqlDataReader dataReader)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetCDriverList(startDate, strEvaluationMonth, strSiteID, strType, strDateFormat, ref dataReader);
		}

		public int GetCUserList(string strActive, string strInActive, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetCUserList(strActive, strInActive, ref ds);
		}

		public int GetCVehicleActHistoricalP(string startDate, string endDate, string strVehRegNo, string str_rptName, string strDateformat, ref DataSet dsVehActHistP)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetCVehicleActHistoricalP(startDate, endDate, strVehRegNo, str_rptName, strDateformat, ref dsVehActHistP);
		}

		public int GetCVehicleDriverActivity(string[] strVehRegCode, string startDate, string endDate, string strType, ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetCVehicleDriverActivity(strVehRegCode, startDate, endDate, strType, ref dataSet);
		}

		public int GetCVehicleEventFault(string startDate, string endDate, string[] strVehRegNo, string str_rptName, ref DataSet dataset)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetCVehicleEventFault(startDate, endDate, strVehRegNo, str_rptName, ref dataset);
		}

		public int GetCVehicleGpList(string strType, string strSiteCode, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetCVehicleGpList(strType, strSiteCode, ref ds);
		}

		public int GetCVehicleListCSV(string strSiteCode, string startDate, string endDate, string strType, ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetCVehicleListCSV(strSiteCode, startDate, endDate, strType, ref dataSet);
		}

		public int GetCVehicleSpeedProtocolCSV(string strSiteCode, string startDate, string endDate, string[] strVehicleList, string strType, string m_iSiteID, bool bSelectInd, ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetCVehicleSpeedProtocolCSV(strSiteCode, startDate, endDate, strVehicleList, strType, m_iSiteID, bSelectInd, ref dataSet);
		}

		public int GetDailyDriverActivitySpPeriodSummary(string strStDate, string strEdDate, string[] strDrvCode, string strRptType, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDailyDriverActivitySpPeriodSummary(strStDate, strEdDate, strDrvCode, strRptType, ref ds);
		}

		public int GetDailyVehicleRPMProfile(string strStDate, string strEdDate, string rptType, string[] strVehRegCode, bool bSelectInd, string strSiteGroup, int iSiteCode, ref DataSet dsVehRPMProfile)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDailyVehicleRPMProfile(strStDate, strEdDate, rptType, strVehRegCode, bSelectInd, strSiteGroup, iSiteCode, ref dsVehRPMProfile);
		}

		public int GetDailyVehicleSpeedProfile(string strStDate, string strEdDate, string rptType, string []strVehRegCode, string strSiteGroup, int iSiteCode, bool bSelectInd, ref DataSet dsVehSpeedProfile)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDailyVehicleSpeedProfile(strStDate, strEdDate, rptType, strVehRegCode, strSiteGroup, iSiteCode, bSelectInd, ref dsVehSpeedProfile);
		}

		public int GetDailyVehicleSpeedProtocol(string strStDate, string strEdDate, string rptType, string[] strVehRegCode, string strSiteGroup, string strSiteName, bool bSelectInd, ref DataSet dsVehSpeedProtocol)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDailyVehicleSpeedProtocol(strStDate, strEdDate, rptType, strVehRegCode, strSiteGroup, strSiteName, bSelectInd, ref dsVehSpeedProtocol);
		}

		public int GetDriverActHistorical(string startDate, string endDate, string strDateFormat, string strDrvCode, ref DataSet dsDrvActP)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverActHistorical(startDate, endDate, strDateFormat, strDrvCode, ref dsDrvActP);
		}

		public int GetDriverActivityProtocol(string strStDate, string strEdDate, string strCode, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverActivityProtocol(strStDate, strEdDate, strCode, ref ds);
		}

		public int GetDriverActivityProtocolDateOfChart(string strStDate, string strEdDate, string strCode, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverActivityProtocolDateOfChart(strStDate, strEdDate, strCode, ref ds);
		}

		public int GetDriverActivityProtocolReadingDate(string strStDate, string strEdDate, string strCode, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverActivityProtocolReadingDate(strStDate, strEdDate, strCode, ref ds);
		}

		public int GetDriverActivitySummary(string strStDate, string strEdDate, string[] strDrvCode, string strRptType, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverActivitySummary(strStDate, strEdDate, strDrvCode, strRptType, ref ds);
		}

		public int GetDriverAttestationrpt(string startDate, string endDate, string[] strDrvCode, ref string strLicence, ref DataSet dsDrvAttestation)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverAttestationrpt(startDate, endDate, strDrvCode, ref strLicence, ref dsDrvAttestation);
		}

		public int GetDriverInfringementrpt(string startDate, string endDate, string[] strDrvCode, bool bSelectType, ref DataSet dsDrvInfringement)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverInfringementrpt(startDate, endDate, strDrvCode, bSelectType, ref dsDrvInfringement);
		}

		public int GetDriverList(String startDate, String strEvaluationMonth, string strSiteID, String strDateFormat, ref SqlDataReader dataReader)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverList(startDate, strEvaluationMonth, strSiteID, strDateFormat, ref dataReader);
		}

		public int GetDriverListCompanyCSV(string strStartDate, string strEndDate, string strSiteCode, string strType, ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverListCompanyCSV(strStartDate, strEndDate, strSiteCode, strType, ref dataSet);
		}

		public int GetDriverListReport(String strFromDate, String strToDate, String strType, int strSiteCode, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverListReport(strFromDate, strToDate, strType, strSiteCode, ref ds);
		}

		public int GetDriverOverSpeedRpt(string strStDate, string strEdDate, string[] strDrvList, ref DataSet dsOverSpeed)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverOverSpeedRpt(strStDate, strEdDate, strDrvList, ref dsOverSpeed);
		}

		/// <summary>
		/// The three bools are forwarded in the order they are given. GetVehicleReportType takes
		/// the same pattern with a vehicle flag in the middle.
		/// </summary>
		public int GetDriverReportTypes(ref DataSet dataSet, bool bComMod, bool bDrvMod, bool binfringeMod)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverReportTypes(ref dataSet, bComMod, bDrvMod, binfringeMod);
		}

		public int GetDriverRetrievalP(string strStDate, string strEdDate, string[] strCode, ref DataSet ds, string SiteCode)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverRetrievalP(strStDate, strEdDate, strCode, ref ds, SiteCode);
		}

		public int GetDriverSpeedProtocol(String startDate, String endDate, String strDateFormat, String[] strDrvCode, String strSiteGroup, String strSiteName, bool bSelectType, ref DataSet dsDrvSpeedProtocol)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverSpeedProtocol(startDate, endDate, strDateFormat, strDrvCode, strSiteGroup, strSiteName, bSelectType, ref dsDrvSpeedProtocol);
		}

		public int GetDriverTachoSummary(string strStDate, string strEdDate, string[] strDrvCode, string strRptType, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverTachoSummary(strStDate, strEdDate, strDrvCode, strRptType, ref ds);
		}

		public int GetDrvEventFaultReport(string startDate, string endDate, string strDateFormat, string[] strDrvCode, string strSiteGroup, int iSiteCode, bool bSelectInd, ref DataSet dsDrvEvntFault)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDrvEventFaultReport(startDate, endDate, strDateFormat, strDrvCode, strSiteGroup, iSiteCode, bSelectInd, ref dsDrvEvntFault);
		}

		public int GetDrvFaultInfringement(string startDate, string endDate, string[] strDrvCode, bool bSelectType, ref DataSet dsDrvFaultInf)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDrvFaultInfringement(startDate, endDate, strDrvCode, bSelectType, ref dsDrvFaultInf);
		}

		public int GetDrvGAPOverview(int strSiteCode, string startDate, string endDate, string[] strDriverName, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDrvGAPOverview(strSiteCode, startDate, endDate, strDriverName, ref ds);
		}

		/// <summary>
		/// This takes no arguments, and the int comes back from the data layer unchanged.
		/// StartHLService has the same shape.
		/// </summary>
		public int GetHLServiceStatus()
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetHLServiceStatus();
		}

		public int GetLanguageList(ref DataSet dtLanguage)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetLanguageList(ref dtLanguage);
		}

		public int GetMissingChartRpt(string strStDate, string strEdDate, string strSiteGroup, string strSiteCode, string[] strDrvCodeSelected, ref DataSet dsMissingChart)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetMissingChartRpt(strStDate, strEdDate, strSiteGroup, strSiteCode, strDrvCodeSelected, ref dsMissingChart);
		}

		public int GetRoleReport(string[] strCode, ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetRoleReport(strCode, ref ds);
		}

		public int GetSeriousnessRange(ref DataSet dtSeriousness, string strLevel)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetSeriousnessRange(ref dtSeriousness, strLevel);
		}

		public int GetVehActSummary(string startDate, string endDate, string strRptType, string[] strVehRegNo, ref DataSet dsVehActSummary)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetVehActSummary(startDate, endDate, strRptType, strVehRegNo, ref dsVehActSummary);
		}

		public int GetVehGAPOverview(int strSiteCode, string startDate, string endDate, string[] strVehicleName, ref System.Data.DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetVehGAPOverview(strSiteCode, startDate, endDate, strVehicleName, ref ds);
		}

		public int GetVehStatusProtocol(string startDate, string endDate, string strRptType, string[] strVehRegNo, ref DataSet dsVehStatusProtocol)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetVehStatusProtocol(startDate, endDate, strRptType, strVehRegNo, ref dsVehStatusProtocol);
		}

		public int GetVehicleDateFormat(string strAccountID, ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetVehicleDateFormat(strAccountID, ref dataSet);
		}

		public int GetVehicleOverSpeedProtocol(string strStDate, string strEdDate, string[] strVehRegCode, string strSiteGroup, string strSiteName, ref DataSet dsVehOverSpeed)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetVehicleOverSpeedProtocol(strStDate, strEdDate, strVehRegCode, strSiteGroup, strSiteName, ref dsVehOverSpeed);
		}

		public int GetVehicleReportType(ref DataSet dataSet, bool bComMod, bool bVehMod, bool binfringeMod)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetVehicleReportType(ref dataSet, bComMod, bVehMod, binfringeMod);
		}

		/// <summary>
		/// This has the same signature as UpdateInfParam. The two differ only in which data-layer
		/// method they reach, so choosing between them is the caller's decision.
		/// </summary>
		public int InsertInfParam(string strDriverId, string m_strStartDate, string m_strEndDate, short iType)
		{
			DBReports dbCall = new DBReports();
			return dbCall.InsertInfParam(strDriverId, m_strStartDate, m_strEndDate, iType);
		}

		public int StartHLService()
		{
			DBReports dbCall = new DBReports();
			return dbCall.StartHLService();
		}

		/// <summary>
		/// The analysis rule is set from a 16-bit type value, while GetAnalysisRule returns it as a
		/// string.
		/// </summary>
		public int UpdateAnalysisRule(Int16 iType)
		{
			DBReports dbCall = new DBReports();
			return dbCall.UpdateAnalysisRule(iType);
		}

		public int UpdateInfParam(string strDriverId, string m_strStartDate, string m_strEndDate, short iType)
		{
			DBReports dbCall = new DBReports();
			return dbCall.UpdateInfParam(strDriverId, m_strStartDate, m_strEndDate, iType);
		}

		public int VURetrievalPReport(string strStDate, string strEdDate, string[] strCode, ref DataSet ds, string SiteCode)
		{
			DBReports dbCall = new DBReports();
			return dbCall.VURetrievalPReport(strStDate, strEdDate, strCode, ref ds, SiteCode);
		}

		public int CheckDrvHours(ref DataSet dsCheckDrvHours)
		{
			DBReports dbCall = new DBReports();
			return dbCall.CheckDrvHours(ref dsCheckDrvHours);
		}

		public int CheckEvaluationStatus(string strDriverlist, ref DataSet dsDriverlist)
		{
			DBReports dbCall = new DBReports();
			return dbCall.CheckEvaluationStatus(strDriverlist, ref dsDriverlist);
		}

		public int GetCEquipmentListCSV(string strSiteCode, string startDate, string endDate, string strType, ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetCEquipmentListCSV(strSiteCode, startDate, endDate, strType, ref dataSet);
		}

		/// <summary>
		/// An out parameter must be assigned before it can be passed on as ref, so it is set to
		/// null first. If the data layer does not assign it, the caller gets null back together
		/// with the data layer's code.
		/// </summary>
		public int GetCVehicleList(string startDate, string strEvaluationMonth, string strSiteID, string strType, string strDateFormat, out SqlDataReader dataReader)
		{
			DBReports dbCall = new DBReports();
			dataReader = null;
			return dbCall.GetCVehicleList(startDate, strEvaluationMonth, strSiteID, strType, strDateFormat, ref dataReader);
		}

		/// <summary>
		/// This is the first of three methods that share m_dsDailyDriver. With iDisp 0, a new set
		/// is made and kept; any other iDisp reuses the kept set. For example, with three drivers,
		/// calls with 0, 1 and 2 all hand the data layer the same set S, which the caller reads
		/// after the call with 2. On a new BOReports instance, a first call with iDisp 1 passes
		/// null. A call with iDisp 0 to any of the three methods replaces the set the others were
		/// extending.
		/// </summary>
		public int GetDailyDriverActivityProtocol(string strSiteID, string m_strType, int iDisp, string startDate, string endDate, string[] strDriverName, string[] strDriverDate, string[] strDriverChartCode, string[] strDriverIdNumber, string strActivityDate, bool IntFlag, bool bSelectInd, out DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			// The assignment inside the conditional stores the new set in the field and hands it
			// to the caller in one step. Later calls can find it only because it is stored.
			dataSet = iDisp == 0 ? (m_dsDailyDriver = new DataSet()) : m_dsDailyDriver;
			return dbCall.GetDailyDriverActivityProtocol(strSiteID, m_strType, iDisp, startDate, endDate, strDriverName, strDriverDate, strDriverChartCode, strDriverIdNumber, strActivityDate, IntFlag, bSelectInd, ref dataSet);
		}

		/// <summary>
		/// This follows the same start-at-0 rule and uses the same field as
		/// GetDailyDriverActivityProtocol. The two must not be interleaved on one instance.
		/// </summary>
		public int GetDailyDriverDateOfChart(string strSiteID, string m_strType, int iDisp, string startDate, string endDate, string[] strDriverName, string[] strDriverDate, string[] strDriverChartCode, string[] strDriverIdNumber, string strActivityDate, bool IntFlag, bool bSelectInd, out DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			dataSet = iDisp == 0 ? (m_dsDailyDriver = new DataSet()) : m_dsDailyDriver;
			return dbCall.GetDailyDriverDateOfChart(strSiteID, m_strType, iDisp, startDate, endDate, strDriverName, strDriverDate, strDriverChartCode, strDriverIdNumber, strActivityDate, IntFlag, bSelectInd, ref dataSet);
		}

		/// <summary>
		/// This is the third user of m_dsDailyDriver. A call here with iDisp 0 also discards a set
		/// the other two were building.
		/// </summary>
		public int GetDailyDriverReadingDate(string strSiteID, string m_strType, int iDisp, string startDate, string endDate, string[] strDriverName, string[] strDriverDate, string[] strDriverChartCode, string[] strDriverIdNumber, string strActivityDate, bool IntFlag, bool bSelectInd, out DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			dataSet = iDisp == 0 ? (m_dsDailyDriver = new DataSet()) : m_dsDailyDriver;
			return dbCall.GetDailyDriverReadingDate(strSiteID, m_strType, iDisp, startDate, endDate, strDriverName, strDriverDate, strDriverChartCode, strDriverIdNumber, strActivityDate, IntFlag, bSelectInd, ref dataSet);
		}

		/// <summary>
		/// The caller owns this data set; iDisp is forwarded to the data layer, but nothing is kept
		/// between calls here.
		/// </summary>
		public int GetDailyVehicleActivityProtocol(string strSiteID, int iDisp, string startDate, string endDate, string[] strVehicleList, string[] strVehicleListDate, string[] strVehicleCode, string strDateFormat, ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDailyVehicleActivityProtocol(strSiteID, iDisp, startDate, endDate, strVehicleList, strVehicleListDate, strVehicleCode, strDateFormat, ref dataSet);
		}

		/// <summary>
		/// The out set is always made new here before the data layer fills it, so the caller never
		/// gets back a set it passed in.
		/// </summary>
		public int GetDirVehicle(out DataSet ds)
		{
			DBReports dbCall = new DBReports();
			ds = new DataSet();
			return dbCall.GetDirVehicle(ref ds);
		}

		/// <summary>
		/// This takes the set by ref, unlike GetDirVehicle, so the caller must supply an assigned
		/// set or accept whatever the data layer does with a null one.
		/// </summary>
		public int GetDirriver(ref DataSet ds)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDirriver(ref ds);
		}

		public int GetDriverDateFormat(string strAccountID, ref DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetDriverDateFormat(strAccountID, ref dataSet);
		}

		/// <summary>
		/// This starts a new set for each call. Rows from an earlier call cannot be carried into it
		/// through this method.
		/// </summary>
		public int GetDriverListCSV(string strStartDate, string strEndDate, string strSiteCode, out DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			dataSet = new DataSet();
			return dbCall.GetDriverListCSV(strStartDate, strEndDate, strSiteCode, ref dataSet);
		}

		public int GetHLAnalysisDrivers(ref DataTable dtDrivers)
		{
			DBReports dbCall = new DBReports();
			return dbCall.GetHLAnalysisDrivers(ref dtDrivers);
		}

		/// <summary>
		/// This has the same pattern as GetDriverListCSV: a new set goes to the data layer, and the
		/// caller gets it through out.
		/// </summary>
		public int GetVehicleListCSV(string strSiteCode, string startDate, string endDate, out DataSet dataSet)
		{
			DBReports dbCall = new DBReports();
			dataSet = new DataSet();
			return dbCall.GetVehicleListCSV(strSiteCode, startDate, endDate, ref dataSet);
		}

		/// <summary>
		/// The driver list is passed as one string, and the service data set is ref. All the
		/// numeric flags reach the data layer unchanged.
		/// </summary>
		public int InsertAdminParam(string strAcc, string m_strStartDate, string m_strEndDate, short iType, int iDoubleMan, int iExtendWeek, string strDrvLst, int iStatus, ref DataSet dsService)
		{
			DBReports dbCall = new DBReports();
			return dbCall.InsertAdminParam(strAcc, m_strStartDate, m_strEndDate, iType, iDoubleMan, iExtendWeek, strDrvLst, iStatus, ref dsService);
		}

		public int NewDriverList(ref DataSet dsCheckDriver, string strDriverlist)
		{
			DBReports dbCall = new DBReports();
			return dbCall.NewDriverList(ref dsCheckDriver, strDriverlist);
		}

		/// <summary>
		/// This goes to DBImportWizard rather than DBReports, as GetVehicleConflicts does. The
		/// conflicts table comes back through the ref argument.
		/// </summary>
		public int GetDriverConflicts(ref DataTable p_dtConflicts)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.GetDriverConflicts(ref p_dtConflicts);
		}

		public int GetVehicleConflicts(ref DataTable p_dtConflicts)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.GetVehicleConflicts(ref p_dtConflicts);
		}

		/// <summary>
		/// The header that opens a report's CSV file: the report name and the time the file was
		/// made, parted by the field separator. The caller writes the data rows after it.
		/// </summary>
		private static void WriteCSVHeader(string p_strSeparator, string p_strReportName, StreamWriter p_sw)
		{
			// The report name, the separator and the local time in the current culture's default
			// format form the first line. For example, "Driver list", ";" and the current time
			// give "Driver list;" followed by that time.
			p_sw.WriteLine(p_strReportName + p_strSeparator + DateTime.Now.ToString());
			// This empty line separates the header from the data rows that WriteCSVRows writes
			// afterwards.
			p_sw.WriteLine();
		}

		/// <summary>
		/// Writes the rows of the first table of the data set, one line each, its fields parted
		/// by the separator. Returns 0, or -1 when the set has no table or the writing fails.
		/// </summary>
		private static int WriteCSVRows(string p_strSeparator, StreamWriter p_sw, DataSet p_ds)
		{
			try
			{
				// A null writer, a null set or a set with no tables returns -1 before anything is
				// written. A table with no rows passes this guard, writes nothing and still
				// returns 0.
				if (p_sw == null || p_ds == null || p_ds.Tables.Count == 0)
					return -1;
				// Only the first table is written, and any other tables in the set are ignored. No
				// row of column names is written, so the header's two lines are followed directly
				// by data.
				foreach (DataRow row in p_ds.Tables[0].Rows)
				{
					// Each field is converted with Convert.ToString, which gives an empty string
					// for null and DBNull, so empty cells keep their separators.
					string[] arrFields = new string[row.ItemArray.Length];
					for (int i = 0; i < arrFields.Length; i++)
						arrFields[i] = Convert.ToString(row.ItemArray[i]);
					// Joining keeps the column positions. For example, the values 12, "Smith" and
					// DBNull with ";" become "12;Smith;".
					p_sw.WriteLine(string.Join(p_strSeparator, arrFields));
				}
				// Flushing pushes the rows out to the underlying stream. The writer stays open,
				// and closing it remains the caller's job.
				p_sw.Flush();
				return 0;
			}
			catch (Exception ex)
			{
				// After a failure, lines already written stay in the writer, so the file may hold
				// part of the report when -1 comes back.
				Logger.GetInstance().Log("Error : " + ex.Message, "WriteCSVRows", "BOReports");
				return -1;
			}
		}

		/// <summary>
		/// The writer is ref but is never reassigned here or in the other header methods, so the
		/// caller's writer is the one written to.
		/// </summary>
		public void WriteCSVHeadersDriver(string p_strSeparator, string p_strReportName, ref StreamWriter p_sw)
		{
			WriteCSVHeader(p_strSeparator, p_strReportName, p_sw);
		}

		/// <summary>
		/// The same header; the chosen periods only decide which columns the caller's rows hold.
		/// </summary>
		public void WriteCSVHeadersDriver(string p_strSeparator, string p_strReportName, ref StreamWriter p_sw, bool p_bPeriod1, bool p_bPeriod2, bool p_bPeriod3)
		{
			WriteCSVHeader(p_strSeparator, p_strReportName, p_sw);
		}

		/// <summary>
		/// p_strType is not read, so vehicle reports of every type get the same two header lines.
		/// </summary>
		public void WriteCSVHeadersVehicle(string p_strSeparator, string p_strReportName, string p_strType, ref StreamWriter p_sw)
		{
			WriteCSVHeader(p_strSeparator, p_strReportName, p_sw);
		}

		public void WriteCSVHeadersArchive(string p_strSeparator, string p_strReportName, ref StreamWriter p_sw)
		{
			WriteCSVHeader(p_strSeparator, p_strReportName, p_sw);
		}

		public void WriteCSVHeadersArchDriver(string p_strSeparator, string p_strReportName, ref StreamWriter p_sw)
		{
			WriteCSVHeader(p_strSeparator, p_strReportName, p_sw);
		}

		public void WriteCSVHeadersArchVehicleRetr(string p_strSeparator, string p_strReportName, ref StreamWriter p_sw)
		{
			WriteCSVHeader(p_strSeparator, p_strReportName, p_sw);
		}

		/// <summary>
		/// The data set is ref but is only read, and the writer's position moves on past the
		/// written rows.
		/// </summary>
		public int GenerateCSV(string p_strSeparator, ref StreamWriter p_sw, ref DataSet p_dsResults)
		{
			return WriteCSVRows(p_strSeparator, p_sw, p_dsResults);
		}

		/// <summary>
		/// The select flag is not read, so this writes exactly what GenerateCSV writes for the same
		/// set and separator. The speed profile and RPM profile methods below are the same.
		/// </summary>
		public int GenerateVehSpeedProtocolCSV(string p_strSeparator, bool p_bSelectInd, ref StreamWriter p_sw, ref DataSet p_dsReport)
		{
			return WriteCSVRows(p_strSeparator, p_sw, p_dsReport);
		}

		public int GenerateVehSpeedProfileCSV(string p_strSeparator, bool p_bSelectInd, ref StreamWriter p_sw, ref DataSet p_dsReport)
		{
			return WriteCSVRows(p_strSeparator, p_sw, p_dsReport);
		}

		public int GenerateVehRPMProfileCSV(string p_strSeparator, bool p_bSelectInd, ref StreamWriter p_sw, ref DataSet p_dsReport)
		{
			return WriteCSVRows(p_strSeparator, p_sw, p_dsReport);
		}

		/// <summary>
		/// The driver letter rows; the data layer's display-language argument is not asked for by
		/// the callers and is left to it.
		/// </summary>
		public int GetDriverLetterrpt(string strStartDate, string strEndDate, string strDateFormat, bool bSelectType, string[] strDrvCode, ref DataSet dsDrvLetter)
		{
			DBReports dbCall = new DBReports();
			// The data layer needs a ref string for the display language. This local exists only
			// to be passed, and whatever the data layer writes into it is dropped when the method
			// returns.
			string strDisplayLang = "";
			return dbCall.GetDriverLetterrpt(strStartDate, strEndDate, strDateFormat, bSelectType, strDrvCode, ref dsDrvLetter, ref strDisplayLang);
		}
	}
}
