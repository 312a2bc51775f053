/*
 * Carries the import wizard's requests to DBImportWizard. These list and delete downloaded files,
 * set their process flags, save wizard and archive options, add drivers and vehicles found in a
 * file, and resolve chart and event clashes by deleting or shifting. Each call builds its own
 * data-layer object, and nothing is kept between calls. Methods with out parameters first give
 * each one a default (empty string, new DataSet, zero or false), then pass it by ref, so the
 * caller sees the default unless the data layer changes it. Only ShiftOffendingChart shares a
 * SqlTransaction with its caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.VO;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using VOIWDriverVehicleChart = Siemens.QUARIREX.Fleet.KISCAN.Basic.VO.VOIWDriverVehicleChart;
namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
	/// <summary>
	/// Business object for the ImportWizard operations: each method creates DBImportWizard and forwards to the
	/// method of the same purpose, passing back its return code and its ref/out results.
	/// </summary>
	public class BOImportWizard
	{
		/// <summary>
		/// The update date goes to the data layer as given; this layer neither checks nor changes
		/// it.
		/// </summary>
		public int DeleteDownloadFile(int inintDownloadID, string instrFileType, string instrFileFormat, DateTime indtUpdateDate)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.DeleteDownloadFile(inintDownloadID, instrFileType, instrFileFormat, indtUpdateDate);
		}

		/// <summary>
		/// Start and end each come as a date plus a separate integer time, passed through in that
		/// pairing. DeleteExistingEvent below takes the same shape for an event.
		/// </summary>
		public int DeleteExistingChart(int m_iDrvCode, int iChartCodeExisiting, DateTime dtExistingOneStart, int iChartExistingOneStTm, DateTime dtExistingOneEnd, int iChartExistingOneEdTm)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.DeleteExistingChart(m_iDrvCode, iChartCodeExisiting, dtExistingOneStart, iChartExistingOneStTm, dtExistingOneEnd, iChartExistingOneEdTm);
		}

		public int DeleteExistingEvent(int m_iDrvCode, int iEventCodeExisiting, DateTime dtExistingOneStart, int iChartExistingOneStTm, DateTime dtExistingOneEnd, int iChartExistingOneEdTm)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.DeleteExistingEvent(m_iDrvCode, iEventCodeExisiting, dtExistingOneStart, iChartExistingOneStTm, dtExistingOneEnd, iChartExistingOneEdTm);
		}

		public int DeleteOffendingChart(int iChartCode, int iDownloadID, int iImportID, DateTime dtCurrDate)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.DeleteOffendingChart(iChartCode, iDownloadID, iImportID, dtCurrDate);
		}

		public string GetDriverName(int inintDriverCode)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.GetDriverName(inintDriverCode);
		}

		/// <summary>
		/// Returns the data layer's DateTime directly, with no return code, so a failure can only
		/// show in the value returned or in an exception.
		/// </summary>
		public DateTime GetDriverStartDate(string strFileType, int intDownloadID, string strDataStream)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.GetDriverStartDate(strFileType, intDownloadID, strDataStream);
		}

		/// <summary>
		/// Returns the data layer's DataSet directly, with no return code; GetIWSummaryCounts below
		/// does the same.
		/// </summary>
		public DataSet GetEvalImportWizardMainSummary(string inSiteCode)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.GetEvalImportWizardMainSummary(inSiteCode);
		}

		public int GetFilesList(string instrFileSource, string instrSiteCode, ref DataSet inFiles)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.GetFilesList(instrFileSource, instrSiteCode, ref inFiles);
		}

		public DataSet GetIWSummaryCounts(int inSiteCode)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.GetIWSummaryCounts(inSiteCode);
		}

		/// <summary>
		/// Archive options and wizard options are read by separate data-layer calls for the same
		/// user ID, each filling the caller's DataSet by ref.
		/// </summary>
		public int GetImportWizardArchiveOptions(string strUserID, ref DataSet dsIWOptions)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.GetImportWizardArchiveOptions(strUserID, ref dsIWOptions);
		}

		public int GetImportWizardOptions(string strUserID, ref DataSet dsIWOptions)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.GetImportWizardOptions(strUserID, ref dsIWOptions);
		}

		/// <summary>
		/// Takes no input and returns the data layer's service status code unchanged.
		/// </summary>
		public int GetTISServiceStatus()
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.GetTISServiceStatus();
		}

		/// <summary>
		/// Driver and import details pass through untouched, and SaveNewDriver below takes the same
		/// arguments.
		/// </summary>
		public int SaveAssignDriver(VOIWDriverVehicleChart.VOIWDriver inobjVODriver, string instrDataStream, int inintDownloadID, string instrFileSource, DateTime indtCurUpdateDate, int inintImportID, int inintMessageCode)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.SaveAssignDriver(inobjVODriver, instrDataStream, inintDownloadID, instrFileSource, indtCurUpdateDate, inintImportID, inintMessageCode);
		}

		public int SaveIWizardArchDC(string strUserID, VOImportArchiveOptions voOptions)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.SaveIWizardArchDC(strUserID, voOptions);
		}

		public int SaveIWizardArchVU(string strUserID, VOImportArchiveOptions voOptions)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.SaveIWizardArchVU(strUserID, voOptions);
		}

		public int SaveIWizardDC(string strUserID, VOImportWizardOptions voOptions)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.SaveIWizardDC(strUserID, voOptions);
		}

		public int SaveIWizardSV(string strUserID, VOImportWizardOptions voOptions)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.SaveIWizardSV(strUserID, voOptions);
		}

		public int SaveIWizardVU(string strUserID, VOImportWizardOptions voOptions)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.SaveIWizardVU(strUserID, voOptions);
		}

		public int SaveNewDriver(VOIWDriverVehicleChart.VOIWDriver inobjVODriver, string instrDataStream, int inintDownloadID, string instrFileSource, DateTime indtCurUpdateDate, int inintImportID, int inintMessageCode)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.SaveNewDriver(inobjVODriver, instrDataStream, inintDownloadID, instrFileSource, indtCurUpdateDate, inintImportID, inintMessageCode);
		}

		public int SaveNewVehicle(VOIWDriverVehicleChart.VOIWAddVehicle inobjVOVehicle, int inintSiteCode, int inintDownloadID, string instrFileSource, DateTime indtCurrentUpdateDate, int inintImportID, int inintResolveAction)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.SaveNewVehicle(inobjVOVehicle, inintSiteCode, inintDownloadID, instrFileSource, indtCurrentUpdateDate, inintImportID, inintResolveAction);
		}

		/// <summary>
		/// The shift duration, direction and the offending chart's start and end pass through as
		/// given. ShiftExistingEvent takes the same list for an event.
		/// </summary>
		public int ShiftExistingChart(int iChartCodeExisiting, int iChartCodeOffending, int iDownloadID, int iImportID, DateTime dtCurrDate, int iShiftDuration, string strShftDirection, string strOffendChrtStartDate, int intChartStartTime, string strOffendChrtEndDate, int intChartEndTime)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.ShiftExistingChart(iChartCodeExisiting, iChartCodeOffending, iDownloadID, iImportID, dtCurrDate, iShiftDuration, strShftDirection, strOffendChrtStartDate, intChartStartTime, strOffendChrtEndDate, intChartEndTime);
		}

		public int ShiftExistingEvent(int iChartCodeExisiting, int iChartCodeOffending, int iDownloadID, int iImportID, DateTime dtCurrDate, int iShiftDuration, string strShftDirection, string strOffendChrtStartDate, int intChartStartTime, string strOffendChrtEndDate, int intChartEndTime)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.ShiftExistingEvent(iChartCodeExisiting, iChartCodeOffending, iDownloadID, iImportID, dtCurrDate, iShiftDuration, strShftDirection, strOffendChrtStartDate, intChartStartTime, strOffendChrtEndDate, intChartEndTime);
		}

		/// <summary>
		/// The transaction is passed by ref, so the data layer runs within the caller's
		/// SqlTransaction, and any transaction it leaves in the variable reaches the caller. This
		/// method neither commits nor rolls back.
		/// </summary>
		public int ShiftOffendingChart(int iChartCodeOffending, int iDownloadID, int iImportID, DateTime dtCurrDate, int iShiftDuration, string strShftDirection, ref SqlTransaction intransSQL, string strOffendChrtStartDate, int intChartStartTime, string strOffendChrtEndDate, int intChartEndTime, bool inblnIsShiftReqd)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.ShiftOffendingChart(iChartCodeOffending, iDownloadID, iImportID, dtCurrDate, iShiftDuration, strShftDirection, ref intransSQL, strOffendChrtStartDate, intChartStartTime, strOffendChrtEndDate, intChartEndTime, inblnIsShiftReqd);
		}

		/// <summary>
		/// The two UpdateFileProcessFlag overloads reach two different data-layer overloads. This
		/// one works by original flag, new flag and file format; the one below works by update
		/// date.
		/// </summary>
		public int UpdateFileProcessFlag(int inintDownloadID, string strOrgProcessFlag, string strNewProcessFlag, string strFileFormat)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.UpdateFileProcessFlag(inintDownloadID, strOrgProcessFlag, strNewProcessFlag, strFileFormat);
		}

		public int UpdateFileProcessFlag(int inintDownloadID, DateTime inUpdateDate)
		{
			DBImportWizard dbCall = new DBImportWizard();
			return dbCall.UpdateFileProcessFlag(inintDownloadID, inUpdateDate);
		}

		/// <summary>
		/// The caller takes the driver's surname and forename first and then the analysis period,
		/// the data layer hands them back in the other order; they are joined here by name.
		/// </summary>
		public int CheckHoursLawRunDeleteChart(DateTime p_dtStartDate, int p_nStartTime, DateTime p_dtEndDate, int p_nEndTime, int p_nChartCode, out string out_strDriverSurname, out string out_strDriverForename, out string out_strAnalysisStartPeriod, out string out_strAnalysisEndPeriod)
		{
			DBImportWizard dbCall = new DBImportWizard();
			// Out parameters must be assigned before they can be passed by ref, so each starts
			// empty and stays empty unless the data layer writes it.
			out_strDriverSurname = ""; out_strDriverForename = ""; out_strAnalysisStartPeriod = ""; out_strAnalysisEndPeriod = "";
			// All four are strings, so the compiler would not catch a swap. The analysis period
			// must come before the names, and forename before surname.
			return dbCall.CheckHoursLawRunDeleteChart(p_dtStartDate, p_nStartTime, p_dtEndDate, p_nEndTime, p_nChartCode, ref out_strAnalysisStartPeriod, ref out_strAnalysisEndPeriod, ref out_strDriverForename, ref out_strDriverSurname);
		}

		/// <summary>
		/// Works like CheckHoursLawRunDeleteChart but for shifting a chart. The caller gets
		/// surname, forename, then period, while the data layer takes period, forename, then
		/// surname.
		/// </summary>
		public int CheckHoursLawRunShiftChart(DateTime p_dtStartDate, int p_nStartTime, DateTime p_dtEndDate, int p_nEndTime, int p_nChartCode, out string out_strDriverSurname, out string out_strDriverForename, out string out_strAnalysisStartPeriod, out string out_strAnalysisEndPeriod)
		{
			DBImportWizard dbCall = new DBImportWizard();
			out_strDriverSurname = ""; out_strDriverForename = ""; out_strAnalysisStartPeriod = ""; out_strAnalysisEndPeriod = "";
			return dbCall.CheckHoursLawRunShiftChart(p_dtStartDate, p_nStartTime, p_dtEndDate, p_nEndTime, p_nChartCode, ref out_strAnalysisStartPeriod, ref out_strAnalysisEndPeriod, ref out_strDriverForename, ref out_strDriverSurname);
		}

		public int GetChartConflictDetails(int p_nDrvCode, string p_strChartStDt, string p_strChartStTm, string p_strChartEdDt, string p_strChartEdTm, out DataSet out_dsExistingChartOne, out DataSet out_dsExistingChartTwo)
		{
			DBImportWizard dbCall = new DBImportWizard();
			// Both conflicting-chart DataSets start new and empty, and stay so unless the data
			// layer fills them.
			out_dsExistingChartOne = new DataSet();
			out_dsExistingChartTwo = new DataSet();
			return dbCall.GetChartConflictDetails(p_nDrvCode, p_strChartStDt, p_strChartStTm, p_strChartEdDt, p_strChartEdTm, ref out_dsExistingChartOne, ref out_dsExistingChartTwo);
		}

		public int GetOffendingChartDetailsGraph(int p_nChartCode, out int out_nDrvCode, out DataSet out_dsOffending)
		{
			DBImportWizard dbCall = new DBImportWizard();
			// The driver code defaults to 0 and the DataSet to a new empty one before the data
			// layer sets them.
			out_nDrvCode = 0;
			out_dsOffending = new DataSet();
			return dbCall.GetOffendingChartDetailsGraph(p_nChartCode, ref out_nDrvCode, ref out_dsOffending);
		}

		public int GetCommonFileList(string p_strFileSource, string p_strSiteCode, out DataSet out_dsFiles, out bool out_bSuccessOption)
		{
			DBImportWizard dbCall = new DBImportWizard();
			out_dsFiles = new DataSet();
			// The success option starts false, so the caller sees false unless the data layer sets
			// it.
			out_bSuccessOption = false;
			return dbCall.GetCommonFileList(p_strFileSource, p_strSiteCode, ref out_dsFiles, ref out_bSuccessOption);
		}
	}
}
