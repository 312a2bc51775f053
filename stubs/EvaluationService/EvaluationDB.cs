// Stand-in for the outside evaluation service (see EvaluationService.cs): the rows it writes for one
// evaluated file, in the tables and columns the program's data layer reads, inside one transaction on
// the company connection of the program's own DBConn.
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using ZentaRio;

namespace Siemens.QUARIREX.Fleet.KISCAN.EvaluationService
{
	public class EvaluationDB
	{
		public const string UPDATE_USER = "TISSERVICE";
		private SqlConnection m_sqlConn;
		private SqlTransaction m_sqlTrans;
		private int m_iDownloadID;
		private object m_objSiteCode;
		private object m_objOperCode;
		private string m_strRefusal;
		private int m_iEvalSetting;
		private bool m_bInConflict;

		/// <summary>inOperCode: the operator who imported the file (the user settings the program reads), or null.</summary>
		public EvaluationDB(SqlConnection inConn, SqlTransaction inTrans, int inDownloadID, object inSiteCode, object inOperCode)
		{
			m_sqlConn = inConn;
			m_sqlTrans = inTrans;
			m_iDownloadID = inDownloadID;
			m_objSiteCode = inSiteCode;
			m_objOperCode = inOperCode;
		}

		public int DownloadID
		{
			get { return m_iDownloadID; }
		}

		/// <summary>Why the parsers refuse the file, as a sentence (the import message of a parse failure).</summary>
		public string Refusal
		{
			get { return m_strRefusal; }
			set { m_strRefusal = value; }
		}

		/// <summary>
		/// What the file's KT_DOWNLOAD_FILES.KF_EVAL_SETTINGS says to do with a vehicle (card file: 1
		/// prompt, 2 ignore, 3 assign a blank vehicle, 4 add) or a driver (VU file: 1 prompt, 2 ignore,
		/// 3 add) that isn't known; 0 when none is set.
		/// </summary>
		public int EvalSetting
		{
			get { return m_iEvalSetting; }
			set { m_iEvalSetting = value; }
		}

		/// <summary>True once a conflict the user resolves is written for the file (before its charts: of a vehicle or driver; else of a chart).</summary>
		public bool InConflict
		{
			get { return m_bInConflict; }
		}

		/// <summary>A command with @P0, @P1, … for the values (null as DBNull).</summary>
		private SqlCommand Command(string strSql, object[] values)
		{
			SqlCommand cmd = new SqlCommand(strSql, m_sqlConn, m_sqlTrans);
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("@P" + i, values[i] ?? DBNull.Value);
			return cmd;
		}

		public int Execute(string strSql, params object[] values)
		{
			return Command(strSql, values).ExecuteNonQuery();
		}

		public object Scalar(string strSql, params object[] values)
		{
			object obj = Command(strSql, values).ExecuteScalar();
			return obj == DBNull.Value ? null : obj;
		}

		/// <summary>A chart code free among the charts and the offending charts (which become charts with their code).</summary>
		private int NextChartCode()
		{
			return Convert.ToInt32(Scalar("SELECT ISNULL(MAX(KF_CHART_CODE), 0) + 1 FROM (SELECT KF_CHART_CODE FROM KT_CHART_DRIVER_VEHICLE " +
				"UNION SELECT KF_CHART_CODE FROM KT_OFFENDCHART_DRIVER_VEHICLE) c"));
		}

		/// <summary>The next value of a code sequence the program draws its own codes from (GetNextVal, as DBGlobals.GetNextValue).</summary>
		private int NextValue(string strSeqName)
		{
			SqlCommand cmd = new SqlCommand("GetNextVal", m_sqlConn, m_sqlTrans);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Add("@seq_name", SqlDbType.VarChar, 20).Value = strSeqName;
			cmd.Parameters.Add("@retval", SqlDbType.BigInt).Direction = ParameterDirection.Output;
			cmd.ExecuteNonQuery();
			return Convert.ToInt32(cmd.Parameters["@retval"].Value);
		}

		/// <summary>The refusal of a file the structural parse doesn't pass, e.g. "The card file could not be read (premature end of file)."</summary>
		public static string Unreadable(string strFile, object objStatus)
		{
			string strWords = Regex.Replace(Regex.Replace(objStatus.ToString(), "^e(?=[A-Z])", ""), "(?<=[a-z])(?=[A-Z])", " ");
			return "The " + strFile + " could not be read (" + strWords.ToLowerInvariant() + ").";
		}

		/// <summary>
		/// The driver of a card number (KT_DRIVER_CARD); a card not known yet gets a new driver of the
		/// file's site, hired from the card's issue date (else from the day it is first seen), with the
		/// far-future leaving date the program stores when none is given, and its card row.
		/// </summary>
		public int DriverOfCard(string strCardNo, string strIssueState, string strSurname, string strForename,
			object dtBirth, object dtIssue, object dtStart, object dtExpiry, string strAuthority, object dtSeen)
		{
			object objDrv = Scalar("SELECT MAX(KF_DRV_CODE) FROM KT_DRIVER_CARD WHERE KF_DRIVERCARD_NO = @P0", strCardNo);
			if (objDrv != null)
				return Convert.ToInt32(objDrv);
			int iDrvCode = NextValue("kf_drv_code");
			Logger.GetInstance().Log("New driver " + iDrvCode + " for card " + strCardNo, "DriverOfCard", "EvaluationDB");
			Execute("INSERT INTO KT_DRIVER(KF_DRV_CODE,KF_SUR_NM,KF_FOR_NM,KF_DOB,KF_RM_CD,KF_SITE_CODE,KF_SITE_VALID_FROM,KF_HIRING_DT,KF_LEAVING_DT,KF_UPDATE_USER,KF_UPDATE_DATE) " +
				"VALUES(@P0,@P1,@P2,@P3,0,ISNULL(@P4,(SELECT MIN(KF_SITE_CODE) FROM KT_SITES)),GETDATE(),ISNULL(@P5,GETDATE()),@P6,@P7,GETDATE())",
				iDrvCode, strSurname, strForename, dtBirth, m_objSiteCode, dtIssue ?? dtSeen, new DateTime(2078, 12, 31), UPDATE_USER);
			Execute("INSERT INTO KT_DRIVER_CARD(KF_DRIVERCARD_NO,KF_DRIVERCARD_SHRTNO,KF_ISSUE_STATE,KF_HOLDER_SURNAME,KF_HOLDER_FIRSTNAME,KF_HOLDER_BIRTHDATE," +
				"KF_ISSUE_DATE,KF_ISSUE_AUTHORITY,KF_START_DATE,KF_EXPIRY_DATE,KF_DRV_CODE,KF_IS_RUSSIAN_CARD,KF_UPDATE_USER,KF_UPDATE_DATE) " +
				"VALUES(@P0,@P1,@P2,@P3,@P4,@P5,@P6,@P7,@P8,@P9,@P10,0,@P11,GETDATE())",
				strCardNo, strCardNo.Length > 14 ? strCardNo.Substring(0, 14) : strCardNo, strIssueState, strSurname, strForename, dtBirth,
				dtIssue, strAuthority, dtStart, dtExpiry, iDrvCode, UPDATE_USER);
			return iDrvCode;
		}

		/// <summary>
		/// The vehicle of a VIN, else of a registration number (which takes the VIN when it has none); else a new vehicle of the file's site with
		/// the importing user's default transport type (Others, else Goods, else Passenger, as the add
		/// vehicle dialog preselects it), else the first transport type when the user has none set.
		/// </summary>
		public int VehicleOf(string strVIN, string strRegNo, string strRegCountry)
		{
			object objVeh = Scalar("SELECT MAX(KF_VEH_CODE) FROM KT_VEHICLE WHERE KF_VIN = @P0", strVIN);
			if (objVeh == null)
				objVeh = Scalar("SELECT MAX(KF_VEH_CODE) FROM KT_VEHICLE WHERE KF_VEH_REG_NO = @P0", strRegNo);
			// A vehicle found by its registration number (e.g. from a card's vehicle records) takes the file's VIN when it has none.
			if (objVeh != null && !string.IsNullOrEmpty(strVIN))
				Execute("UPDATE KT_VEHICLE SET KF_VIN = @P1 WHERE KF_VEH_CODE = @P0 AND ISNULL(KF_VIN, '') = ''", objVeh, strVIN);
			if (objVeh != null)
				return Convert.ToInt32(objVeh);
			int iVehCode = NextValue("kf_veh_code");
			Logger.GetInstance().Log("New vehicle " + iVehCode + " for " + strRegNo, "VehicleOf", "EvaluationDB");
			object objType = Scalar("SELECT t.KF_TRANS_TYPE_CODE FROM KT_TRANSPORT_TYPE t INNER JOIN KT_PARAM_SETTINGS p ON p.KF_PARAM_NAME = t.KF_TRANS_TYPE_DESC " +
				"WHERE p.KF_PARAM_CODE = 4 AND p.KF_OPER_CODE = @P0 AND UPPER(p.KF_PARAM_VALUE) = 'TRUE' ORDER BY CASE p.KF_PARAM_NAME WHEN 'Others' THEN 0 WHEN 'Goods' THEN 1 ELSE 2 END", m_objOperCode);
			Execute("INSERT INTO KT_VEHICLE(KF_VEH_CODE,KF_VIN,KF_VEH_REG_NO,KF_REG_COUNTRY,KF_SITE_CODE,KF_SITE_VALID_FROM,KF_TRANSPORT_TYPE_CODE,KF_UPDATE_USER,KF_UPDATE_DATE) " +
				"VALUES(@P0,@P1,@P2,@P3,ISNULL(@P4,(SELECT MIN(KF_SITE_CODE) FROM KT_SITES)),GETDATE(),ISNULL(@P5,(SELECT MIN(KF_TRANS_TYPE_CODE) FROM KT_TRANSPORT_TYPE)),@P6,GETDATE())",
				iVehCode, strVIN, strRegNo, strRegCountry, m_objSiteCode, objType, UPDATE_USER);
			return iVehCode;
		}

		/// <summary>
		/// The vehicle's digital tachograph from a VU file's technical data: its details (the authorised speed
		/// of the latest calibration) and its equipment row of type 2 as the program reads a row the service
		/// wrote (user SERVICE, comment Active or Inactive), from the date the VU was installed in the vehicle
		/// (the latest installation calibration, as CVUTechnicalBlock takes it), else from now, as the program
		/// adds equipment; a DTCO the vehicle had until then ends on that date. A DTCO already on the vehicle
		/// is not added again; its calibration rows are the file's (WriteCalibrations). The VU serial number (its eight bytes in hex) goes on the file's detail row too.
		/// </summary>
		public void WriteDTCO(CVUTechnicalBlock inTechnical, int iVehCode, bool bRussian)
		{
			CVUIdentification vuId = inTechnical.VUIdentification;
			string strSerialNo = BitConverter.ToString(vuId.VUSerialNumber).Replace("-", "");
			Execute("UPDATE KT_VUFILE_DETAIL SET KF_SERIAL_NO = @P1 WHERE KF_DOWNLOAD_ID = @P0", m_iDownloadID, strSerialNo);
			object objDTCO = Scalar("SELECT MAX(KF_DTCO_ID) FROM KT_VEHICLE_DTCO_DETAILS WHERE KF_VEH_CODE = @P0 AND KF_SERIAL_NO = @P1", iVehCode, strSerialNo);
			if (objDTCO != null)
			{
				WriteCalibrations(inTechnical, Convert.ToInt32(objDTCO));
				return;
			}
			Logger.GetInstance().Log("New DTCO " + strSerialNo + " of vehicle " + iVehCode, "WriteDTCO", "EvaluationDB");
			CVUCalibrationRecord latest = null;
			DateTime dtInstalled = new DateTime(1970, 1, 1);
			foreach (CVUCalibrationRecord rec in inTechnical.VUCalibrationList)
			{
				if (latest == null || rec.NewTimeValue >= latest.NewTimeValue)
					latest = rec;
				if (rec.CalibrationPurpose == CVUCalibrationRecord.eCalibrationPurpose.FirstCalibration && rec.OldTimeValue > dtInstalled)
					dtInstalled = rec.OldTimeValue;
			}
			Execute("INSERT INTO KT_VEHICLE_DTCO_DETAILS(KF_APPROVAL_NO,KF_AUTHORIZED_SPEED,KF_DTCO_PARTNO,KF_IS_RUSSIAN_DTCO,KF_MANUFACTURE_NAME,KF_SERIAL_NO,KF_SOFTWARE_VERSION," +
				"KF_UPDATE_DATE,KF_UPDATE_USER,KF_VEH_CODE) VALUES(@P0,@P1,@P2,@P3,@P4,@P5,@P6,GETDATE(),@P7,@P8)",
				vuId.VUApprovalNumber, latest == null ? null : (object)(int)latest.AuthorisedSpeed, vuId.VUPartNumber, bRussian ? 1 : 0,
				vuId.VUManufacturerName.Name, strSerialNo, vuId.VUSoftwareVersion, UPDATE_USER, iVehCode);
			objDTCO = Scalar("SELECT SCOPE_IDENTITY()");
			DateTime dtStart = dtInstalled > new DateTime(1970, 1, 1) ? dtInstalled.Date : DateTime.Now;
			Execute("UPDATE KT_VEHICLE_EQUIPMENT SET KF_END_DATE = @P1, KF_EQUIPMENT_COMMENT = 'Inactive', KF_UPDATE_USER = 'SERVICE', KF_UPDATE_DATE = GETDATE() " +
				"WHERE KF_VEH_CODE = @P0 AND KF_EQUIP_TYPE_CODE = 2 AND KF_END_DATE IS NULL", iVehCode, dtStart);
			Execute("INSERT INTO KT_VEHICLE_EQUIPMENT(KF_VEH_CODE,KF_EQUIP_TYPE_CODE,KF_DTCO_ID,KF_EQUIPMENT_COMMENT,KF_UPDATE_USER,KF_UPDATE_DATE,KF_START_DATE) " +
				"VALUES(@P0,2,@P1,'Active','SERVICE',GETDATE(),@P2)", iVehCode, Convert.ToInt32(objDTCO), dtStart);
			WriteCalibrations(inTechnical, Convert.ToInt32(objDTCO));
		}

		/// <summary>
		/// The DTCO's calibration rows, one a calibration record of the file, in place of the ones there (a file
		/// evaluated again writes them again), as the DTCO details read them: the purpose code as text ("1"-"4"),
		/// the old time value as a date in the short date pattern, w, k and l as the file holds them.
		/// </summary>
		private void WriteCalibrations(CVUTechnicalBlock inTechnical, int iDTCOID)
		{
			Execute("DELETE FROM KT_DTCO_CALIBRATION WHERE KF_DTCO_ID = @P0", iDTCOID);
			foreach (CVUCalibrationRecord rec in inTechnical.VUCalibrationList)
				Execute("INSERT INTO KT_DTCO_CALIBRATION(KF_DTCO_ID,KF_WORKSHOP_NAME,KF_NEXTCALIBRA_DATE,KF_CALIBRATION_PURPOSE,KF_OLD_TIMEVALUE,KF_W_COEFFICIENT,KF_K_CONSTANT,KF_L_CIRCUMFERENCE) " +
					"VALUES(@P0,@P1,@P2,@P3,@P4,@P5,@P6,@P7)", iDTCOID, rec.WorkshopName.Name, DateOrNull(rec.NextCalibrationDate), ((int)rec.CalibrationPurpose).ToString(),
					DateOrNull(rec.OldTimeValue) == null ? null : CommonFunctions.DateToString(rec.OldTimeValue),
					rec.VehicleCharacteristicConstant, rec.ConstantOfRecordingEquipment, rec.TyreCircumference);
		}

		/// <summary>
		/// The chart of one day of a driver's activity changes (sorted by time): the activities with
		/// their minutes, kinds and slots, the day's distance as the file holds it (objDist) on the first
		/// driving activity and as the chart's distance (a chart of one day: its distance with no split),
		/// and the day's totals. The chart is read when the file was downloaded (dtRead) and written
		/// now, unmodified. A driver's day that already has a chart is that chart (for a card's day, the
		/// same chart again or the VU's): a card's activities and times replace the ones there, with the
		/// odometers the card holds; a VU adds its vehicle, odometers and distance to it. Any other day
		/// is a new chart, checked against the driver's other charts and events (ShiftOfNewChart):
		/// shifted as the settings allow, or else written as the offending chart of a conflict.
		/// </summary>
		public void WriteChart(DateTime dtDay, ArrayList arrModes, int[] arrDurations, int iDrvCode, object objVehCode,
			string strCardNo, bool bFromCard, object objStartOdo, object objEndOdo, object objDist, DateTime dtRead)
		{
			int iLast = arrModes.Count - 1;
			int iStart = (int)(((CActivityMode)arrModes[0]).TimeOfChange / 60), iEnd = (int)(((CActivityMode)arrModes[iLast]).TimeOfChange / 60) + arrDurations[iLast];
			object objChart = Scalar("SELECT MAX(KF_CHART_CODE) FROM KT_CHART_DRIVER_VEHICLE WHERE KF_DRV_CODE = @P0 AND KF_CHART_ST_DT = @P1 " +
				"AND (@P2 = 0 OR ISNULL(KF_SOURCE_DC, 'N') <> 'Y' OR KF_CHART_ST_TM = @P3 AND KF_CHART_FN_DT = @P1 AND KF_CHART_FN_TM = @P4)", iDrvCode, dtDay, bFromCard ? 1 : 0, iStart, iEnd);
			int iChartCode;
			string strTable = "KT_CHART_";
			int iShift = 0;
			if (objChart != null)
			{
				iChartCode = Convert.ToInt32(objChart);
				Execute("UPDATE KT_CHART_DRIVER_VEHICLE SET KF_VEH_CODE = ISNULL(KF_VEH_CODE, @P1), KF_SOURCE_DC = CASE WHEN @P2 = 1 THEN 'Y' ELSE KF_SOURCE_DC END, " +
					"KF_SOURCE_VU = CASE WHEN @P2 = 1 THEN KF_SOURCE_VU ELSE 'Y' END WHERE KF_CHART_CODE = @P0", iChartCode, objVehCode, bFromCard ? 1 : 0);
				Execute("UPDATE KT_CHART_CENTER SET KF_ST_ODO = ISNULL(KF_ST_ODO, @P1), KF_FN_ODO = ISNULL(KF_FN_ODO, @P2), KF_DRV_DST = ISNULL(KF_DRV_DST, @P3), " +
					"KF_DST_NSPLIT = ISNULL(KF_DST_NSPLIT, @P3) WHERE KF_CHART_CODE = @P0",
					iChartCode, objStartOdo, objEndOdo, objDist);
				// A vehicle unit's day adds to a card's day; a card's day replaces what is there: its times with its
				// activities, the odometers it holds (it keeps the ones it doesn't).
				if (!bFromCard && Convert.ToInt32(Scalar("SELECT COUNT(*) FROM KT_CHART_ACTIVITY WHERE KF_CHART_CODE = @P0", iChartCode)) > 0)
					return;
				Execute("UPDATE KT_CHART_DRIVER_VEHICLE SET KF_CHART_ST_TM = @P1, KF_CHART_FN_DT = @P2, KF_CHART_FN_TM = @P3 WHERE KF_CHART_CODE = @P0", iChartCode, iStart, dtDay, iEnd);
				objStartOdo = objStartOdo ?? Scalar("SELECT KF_ST_ODO FROM KT_CHART_CENTER WHERE KF_CHART_CODE = @P0", iChartCode);
				objEndOdo = objEndOdo ?? Scalar("SELECT KF_FN_ODO FROM KT_CHART_CENTER WHERE KF_CHART_CODE = @P0", iChartCode);
				Execute("DELETE FROM KT_CHART_ACTIVITY WHERE KF_CHART_CODE = @P0", iChartCode);
				Execute("DELETE FROM KT_CHART_CENTER WHERE KF_CHART_CODE = @P0", iChartCode);
			}
			else
			{
				iChartCode = NextChartCode();
				object objShift = ShiftOfNewChart(iChartCode, iDrvCode, dtDay, iStart, iEnd, bFromCard ? "DC" : "VU");
				if (objShift == null)
					strTable = "KT_OFFENDCHART_";
				else
					iShift = (int)objShift;
				// A chart that ends at midnight ends at minute 1440 of its day.
				DateTime dtStart = dtDay.AddMinutes(iStart + iShift), dtEnd = dtDay.AddMinutes(iEnd + iShift), dtNow = DateTime.Now;
				// The modification date and time as the program stores them: the date alone, the time in minutes.
				Execute("INSERT INTO " + strTable + "DRIVER_VEHICLE(KF_CHART_CODE,KF_DRV_CODE,KF_VEH_CODE,KF_EQUIP_TYPE_CODE,KF_CHART_ST_DT,KF_CHART_ST_TM,KF_CHART_FN_DT,KF_CHART_FN_TM," +
					"KF_CHART_DAT_SC,KF_CHART_MDF,KF_CHART_MDF_DT,KF_CHART_MDF_TM,KF_CHART_OFS,KF_CHART_OFS_PD,KF_SOURCE_DC,KF_SOURCE_VU,KF_DC_MANUAL,KF_CARDNUMBER,KF_SLOT,KF_DOWNLOAD_ID,KF_IS_RUSSIAN_FILE,KF_TIS_IMPORT_DATE) " +
					"VALUES(@P0,@P1,@P2,2,@P3,@P4,@P14,@P5,@P6,0,@P12,@P13,@P15,@P16,@P7,@P8,'N',@P9,@P10,@P11,0,GETDATE())",
					iChartCode, iDrvCode, objVehCode, dtStart.Date, (int)dtStart.TimeOfDay.TotalMinutes,
					(int)(dtEnd - dtEnd.AddMinutes(-1).Date).TotalMinutes, bFromCard ? 2 : 4,
					bFromCard ? "Y" : "N", bFromCard ? "N" : "Y", strCardNo, (int)((CActivityMode)arrModes[0]).Slot + 1, m_iDownloadID,
					dtNow.Date, dtNow.Hour * 60 + dtNow.Minute, dtEnd.AddMinutes(-1).Date, iShift != 0, iShift);
			}
			// Activity kinds of KT_CHART_ACTIVITY as the program reads them: 1 driving, 2 work (active),
			// 3 availability (passive), 4 rest; the file's modes are 0 rest, 1 availability, 2 work,
			// 3 driving. The files hold no fuel, journey or service type: 0, as the pages and the
			// compression of the database read them as numbers.
			int[] arrType = { 4, 3, 2, 1 };
			int[] arrTotal = new int[5];
			bool bDouble = false;
			int iDst = -1;
			for (int i = 0; i < arrModes.Count && iDst < 0; i++)
			{
				if (arrDurations[i] > 0 && ((CActivityMode)arrModes[i]).ActivityMode == CActivityMode.eActivityMode.IDS_DRIVING)
					iDst = i;
			}
			for (int i = 0; i < arrModes.Count; i++)
			{
				CActivityMode mode = (CActivityMode)arrModes[i];
				if (arrDurations[i] == 0)
					continue;
				int iType = arrType[(int)mode.ActivityMode];
				arrTotal[iType] += arrDurations[i];
				bDouble |= mode.DrivingStatus == CActivityMode.eDrivingStatus.Double;
				WriteActivity(strTable, iChartCode, iType, dtDay.AddMinutes((int)(mode.TimeOfChange / 60) + iShift), arrDurations[i], i == iDst ? objDist : null,
					(int)mode.Slot + 1, mode.DrivingStatus.ToString(), mode.DriverCardStatus == CActivityMode.eDriverCardStatus.Inserted ? "Inserted" : "Not inserted");
			}
			Execute("INSERT INTO " + strTable + "CENTER(KF_CHART_CODE,KF_TOT_DRIVING,KF_TOT_PASSIVE,KF_TOT_ACTIVE,KF_TOT_RESTING,KF_DBL_USR,KF_ST_ODO,KF_FN_ODO,KF_DRV_DST,KF_DST_NSPLIT,KF_FL_USD,KF_JNY_TYPE,KF_SVC_TYPE,KF_CHART_READ_DATE,KF_CHART_READ_TM) " +
				"VALUES(@P0,@P1,@P2,@P3,@P4,@P5,@P6,@P7,@P8,@P8,0,0,0,@P9,@P10)", iChartCode, arrTotal[1], arrTotal[3], arrTotal[2], arrTotal[4], bDouble, objStartOdo, objEndOdo, objDist,
				dtRead.Date, dtRead.Hour * 60 + dtRead.Minute);
		}

		/// <summary>
		/// One activity of a chart at its start; one that a shift moves past midnight is kept whole
		/// (split flag 1) beside its two pieces of each day (flag 2), its distance shared by their
		/// minutes, as the program's shift of a chart (DBImportWizard.ShiftChart) stores it.
		/// </summary>
		private void WriteActivity(string strTable, int iChartCode, int iType, DateTime dtStart, int iDur, object objDist, int iSlot, string strDriving, string strCard)
		{
			string strInsert = "INSERT INTO " + strTable + "ACTIVITY(KF_CHART_CODE,KF_ACT_TYPE,KF_ACT_ST_DT,KF_ACT_ST_TM,KF_ACT_DUR,KF_ACT_DST,KF_ACT_FL,KF_SPLIT_FLAG,KF_SLOT,KF_DRIVING_STATUS,KF_CARD_STATUS) " +
				"VALUES(@P0,@P1,@P2,@P3,@P4,@P5,0,@P6,@P7,@P8,@P9)";
			int iMinute = (int)dtStart.TimeOfDay.TotalMinutes, iFirst = Math.Min(iDur, 1440 - iMinute);
			Execute(strInsert, iChartCode, iType, dtStart.Date, iMinute, iDur, objDist, iFirst < iDur ? 1 : 0, iSlot, strDriving, strCard);
			if (iFirst == iDur)
				return;
			object objFirst = objDist == null ? null : (object)(Convert.ToDouble(objDist) * iFirst / iDur);
			Execute(strInsert, iChartCode, iType, dtStart.Date, iMinute, iFirst, objFirst, 2, iSlot, strDriving, strCard);
			Execute(strInsert, iChartCode, iType, dtStart.Date.AddDays(1), 0, iDur - iFirst, objDist == null ? null : (object)(Convert.ToDouble(objDist) - (double)objFirst),
				2, iSlot, strDriving, strCard);
		}

		/// <summary>
		/// One minute of detailed speeds as the speed reports read it (strTable KT_SPEED_VEHICLE or
		/// KT_SPEED_DRIVER): the day and its minute, the speeds of its 60 seconds (km/h), their average,
		/// maximum and minimum, and each second's change of speed from the second before (iBefore for
		/// the first), negative when slowing, as the harsh braking count compares it with the vehicle's
		/// border. A minute of the vehicle the table holds already (the file again, an overlapping
		/// download) stays as it is.
		/// </summary>
		public void WriteSpeed(string strTable, DateTime dtMinute, ArrayList arrSpeeds, int iBefore, int iVehCode, object objDrvCode)
		{
			int iMinute = (int)dtMinute.TimeOfDay.TotalMinutes;
			if (Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + strTable + " WHERE KF_VEH_CODE = @P0 AND KF_DATE = @P1 AND KF_TIME = @P2", iVehCode, dtMinute.Date, iMinute)) > 0)
				return;
			object[] values = new object[127];
			string strColumns = "", strValues = "";
			int iSum = 0, iMax = 0, iMin = int.MaxValue;
			for (int i = 0; i < 60; i++)
			{
				int iSpeed = (int)arrSpeeds[i];
				iSum += iSpeed;
				iMax = Math.Max(iMax, iSpeed);
				iMin = Math.Min(iMin, iSpeed);
				values[2 * i] = iSpeed;
				values[2 * i + 1] = iSpeed - (i == 0 ? iBefore : (int)arrSpeeds[i - 1]);
				strColumns += "KF_SPEED" + (i + 1) + ",KF_DECLERATION_" + (i + 1) + ",";
				strValues += "@P" + (2 * i) + ",@P" + (2 * i + 1) + ",";
			}
			object[] rest = { dtMinute.Date, iMinute, iVehCode, objDrvCode, (int)Math.Round(iSum / 60.0), iMax, iMin };
			rest.CopyTo(values, 120);
			Execute("INSERT INTO " + strTable + "(" + strColumns + "KF_DATE,KF_TIME,KF_VEH_CODE,KF_DRV_CODE,KF_AVG_SPEED,KF_MAX_SPEED,KF_MIN_SPEED,KF_SPEED_ID) VALUES(" + strValues +
				"@P120,@P121,@P122,@P123,@P124,@P125,@P126,(SELECT ISNULL(MAX(KF_SPEED_ID), 0) + 1 FROM " + strTable + "))", values);
		}

		/// <summary>
		/// A new chart of a driver (iStart to iEnd minutes of dtDay) checked as the data layer checks a
		/// chart it assigns (DBImportWizard.AssignDriver): against the driver's other charts
		/// (CheckOverlapWithOtherCharts with the import wizard's DCAutoAdjChart settings), then against
		/// the driver's planner events. Returns the minutes it is shifted by (0 where nothing overlaps),
		/// or null where it overlaps and can't be shifted: it is then the offending chart of a "Chart
		/// overlap" conflict (300 with a chart, 301 with an event, the chart code the stream's last
		/// field) that UIChartConflict resolves, and the file is in conflict.
		/// </summary>
		private object ShiftOfNewChart(int iChartCode, int iDrvCode, DateTime dtDay, int iStart, int iEnd, string strSource)
		{
			string strSetting = "SELECT KF_PARAM_VALUE FROM KT_PARAM_SETTINGS WHERE KF_PARAM_CODE = 17 AND KF_OPER_CODE = 0 AND KF_PARAM_NAME = @P0";
			int iShift = 0;
			bool bShift = new DBImportWizard().CheckOverlapWithOtherCharts(iChartCode, iDrvCode.ToString(), dtDay, iStart, dtDay, iEnd, m_sqlTrans,
				Convert.ToBoolean(Scalar(strSetting, "DCAutoAdjChart")), Convert.ToInt32(Scalar(strSetting, "DCAutoAdjChartval")), ref iShift);
			bool bEvent = Convert.ToInt32(Scalar("SELECT COUNT(*) FROM KT_DP_EVENTS WHERE KF_DRV_CODE = @P0 AND DATEADD(mi, KF_END_TIME, KF_END_DATE) >= @P1 " +
				"AND DATEADD(mi, KF_START_TIME, KF_START_DATE) <= @P2", iDrvCode, dtDay.AddMinutes(iStart), dtDay.AddMinutes(iEnd))) > 0;
			if (bShift && !bEvent)
				return iShift;
			Logger.GetInstance().Log("Chart " + iChartCode + " of file " + m_iDownloadID + " overlaps " + (bEvent ? "an event" : "a chart"), "ShiftOfNewChart", "EvaluationDB");
			m_bInConflict = true;
			Execute("INSERT INTO KT_IMPORT_AUDITLOG(KF_DOWNLOAD_ID,KF_DATA_SOURCE,KF_MESSAGE_CODE,KF_MESSAGE_DESC,KF_MESSAGE_TYPE,KF_DATA_STREAM,KF_RESOLUTION_EXIST,KF_RESOLUTION_FORM,KF_UPDATE_DATE,KF_UPDATE_USER) " +
				"VALUES(@P0,@P1,@P2,'Chart overlap','Conflict',@P3,'Y','UIChartConflict',GETDATE(),@P4)", m_iDownloadID, strSource, bEvent ? 301 : 300, iChartCode.ToString(), UPDATE_USER);
			return null;
		}

		/// <summary>
		/// The minutes of each change of a day (sorted by time): up to the next change (of its slot, for a
		/// vehicle unit's changes of both slots), the last one up to the end of the day.
		/// </summary>
		public static int[] Durations(ArrayList arrModes, bool bBySlot)
		{
			int[] arrDur = new int[arrModes.Count];
			for (int i = 0; i < arrModes.Count; i++)
			{
				CActivityMode mode = (CActivityMode)arrModes[i];
				int iEnd = 1440;
				for (int j = i + 1; j < arrModes.Count; j++)
				{
					if (!bBySlot || ((CActivityMode)arrModes[j]).Slot == mode.Slot)
					{
						iEnd = (int)(((CActivityMode)arrModes[j]).TimeOfChange / 60);
						break;
					}
				}
				arrDur[i] = Math.Max(0, iEnd - (int)(mode.TimeOfChange / 60));
			}
			return arrDur;
		}

		/// <summary>A date the parsers give, or null where the file holds none (at or before 1970).</summary>
		public static object DateOrNull(DateTime dt)
		{
			return dt > new DateTime(1970, 1, 1) ? (object)dt : null;
		}

		/// <summary>The driver of a card number, or null while the card isn't known.</summary>
		public object DriverOfCardNo(string strCardNo)
		{
			return Scalar("SELECT MAX(KF_DRV_CODE) FROM KT_DRIVER_CARD WHERE KF_DRIVERCARD_NO = @P0", strCardNo);
		}

		/// <summary>The vehicle of a registration number, or null while it isn't known.</summary>
		public object VehicleOfRegNo(string strRegNo)
		{
			return Scalar("SELECT MAX(KF_VEH_CODE) FROM KT_VEHICLE WHERE KF_VEH_REG_NO = @P0", strRegNo);
		}

		/// <summary>
		/// Whether a vehicle (card file) or driver (VU file) that isn't known is added (true) or left
		/// out (false), as the user resolved its conflict (KF_RESOLVE_ACTION 2 ignore and 3 blank leave
		/// it out; an added one is known by then) or else as EvalSetting says: iAddSetting (or none)
		/// adds, 1 prompts, any other leaves it out. Prompting writes the conflict as the wizard's
		/// conflict list reads it (KT_IMPORT_AUDITLOG, type Conflict, the form that resolves it and the
		/// file's fields in the stream) and leaves the file in conflict.
		/// </summary>
		public bool AddUnknown(int iAddSetting, string strSource, int iCode, string strDesc, string strForm, string strStream)
		{
			object objAction = Scalar("SELECT MAX(ISNULL(KF_RESOLVE_ACTION, '1')) FROM KT_IMPORT_AUDITLOG WHERE KF_DOWNLOAD_ID = @P0 AND KF_MESSAGE_CODE = @P1 " +
				"AND KF_DATA_STREAM = @P2 AND UPPER(KF_MESSAGE_TYPE) = 'RESOLVED'", m_iDownloadID, iCode, strStream);
			if (objAction != null)
				return Convert.ToString(objAction) == "1";
			if (m_iEvalSetting != 1)
				return m_iEvalSetting == iAddSetting || m_iEvalSetting == 0;
			Logger.GetInstance().Log("Conflict " + iCode + " of file " + m_iDownloadID + ": " + strStream, "AddUnknown", "EvaluationDB");
			m_bInConflict = true;
			Execute("INSERT INTO KT_IMPORT_AUDITLOG(KF_DOWNLOAD_ID,KF_DATA_SOURCE,KF_MESSAGE_CODE,KF_MESSAGE_DESC,KF_MESSAGE_TYPE,KF_DATA_STREAM,KF_RESOLUTION_EXIST,KF_RESOLUTION_FORM,KF_UPDATE_DATE,KF_UPDATE_USER) " +
				"VALUES(@P0,@P1,@P2,@P3,'Conflict',@P4,'Y',@P5,GETDATE(),@P6)",
				m_iDownloadID, strSource, iCode, strDesc, strStream, strForm, UPDATE_USER);
			return false;
		}
	}
}
