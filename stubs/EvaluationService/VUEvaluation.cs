// Stand-in for the outside evaluation service (see EvaluationService.cs): a vehicle unit download,
// read with the project's parsers (004 CDTCOVUFile, 001 CVehicleUnit), becomes its vehicle, the file
// detail row (with the times of the detailed speeds), the digital tachograph of its technical data, for
// each day the chart of each slot's card (its driver matched by card number, else created, left out or
// asked about as the file's settings say), and its detailed speeds, a row a minute. The minutes of a slot
// with no card (or a card left out) belong to no driver and make no chart: the program's charts are a
// driver's, and the card's chart of the day already holds the vehicle's day.
using System;
using System.Collections;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using StructuralParse;
using ZentaRio;

namespace Siemens.QUARIREX.Fleet.KISCAN.EvaluationService
{
	public class VUEvaluation
	{
		private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

		/// <summary>Returns 0 when the file was evaluated, -1 when the parsers refuse it, 1 when it is left in conflict.</summary>
		public int Evaluate(byte[] arrFile, EvaluationDB inDB, DateTime dtDownload)
		{
			Logger.GetInstance().Log("Evaluating VU file " + inDB.DownloadID, "Evaluate", "VUEvaluation");
			CDTCOVUFile vuFile = new CDTCOVUFile();
			CDTCOVUFile.eParseStatus status = vuFile.StructuralParse(arrFile);
			if (status != CDTCOVUFile.eParseStatus.eValid || vuFile.LengthOfOverviewBlock == 0)
			{
				inDB.Refusal = status != CDTCOVUFile.eParseStatus.eValid ? EvaluationDB.Unreadable("VU file", status) : "The VU file holds no overview block.";
				return -1;
			}
			CVehicleUnit vu = new CVehicleUnit();
			vu.Is2ndGenRussianFile = vuFile.Is2ndGenRussianFile;
			vu.ExtractOverview(vuFile.PtrOverviewBlock, arrFile, vuFile.LengthOfOverviewBlock, vuFile.IsRussianFile);
			vu.ExtractActivities(arrFile, vuFile.ActivityPointers, vuFile.IsRussianFile);
			CVUOverviewBlock overview = vu.OverviewBlock;
			string strVIN = (overview.VehicleIdentificationNumber ?? "").Trim();
			string strRegNo = (overview.VehicleRegistrationIdentification.vehicleRegistrationNumber.VehicleRegNumber ?? "").Trim();
			if (strVIN.Length == 0 && strRegNo.Length == 0)
			{
				inDB.Refusal = "The VU file holds neither a VIN nor a registration number.";
				return -1;
			}
			inDB.Execute("UPDATE KT_DOWNLOAD_FILES SET KF_IS_RUSSIAN_FILE = @P1 WHERE KF_DOWNLOAD_ID = @P0", inDB.DownloadID, vuFile.IsRussianFile);
			int iVehCode = inDB.VehicleOf(strVIN, strRegNo, overview.VehicleRegistrationIdentification.vehicleRegistrationNation.ToString());

			DateTime dtFirst = DateTime.MaxValue, dtLast = DateTime.MinValue;
			foreach (CVUActivityBlock block in vu.ActivityList)
			{
				if (block.TimeReal < dtFirst) dtFirst = block.TimeReal;
				if (block.TimeReal > dtLast) dtLast = block.TimeReal;
			}
			// The first and the last second of the detailed speeds (blocks of 60 seconds).
			object objFirstSpeed = null, objLastSpeed = null;
			if (vuFile.LengthOfDetailedSpeedBlock > 0)
			{
				vu.ExtractSpeed(vuFile.PtrDetailedSpeedBlock, arrFile, vuFile.LengthOfDetailedSpeedBlock, vuFile.IsRussianFile);
				ArrayList arrSpeeds = vu.DetailedSpeedBlock.VUDetailedSpeedBlockList;
				if (arrSpeeds.Count > 0)
				{
					objFirstSpeed = ((CVUDetailedSpeed)arrSpeeds[0]).SpeedBlockBeginDate;
					objLastSpeed = ((CVUDetailedSpeed)arrSpeeds[arrSpeeds.Count - 1]).SpeedBlockBeginDate.AddSeconds(59);
				}
			}
			long lDownloaded = overview.VUDownloadActivityData.DownloadingTime;
			DateTime dtRead = lDownloaded > 0 ? Epoch.AddSeconds(lDownloaded) : dtDownload;
			inDB.Execute("INSERT INTO KT_VUFILE_DETAIL(KF_DOWNLOAD_ID,KF_VEH_REG_NO,KF_LASTDOWNLOAD_DATE,KF_FIRST_ACTIVITYDATE,KF_LAST_ACTIVITYDATE," +
				"KF_ACTIVITY_BLOCK,KF_EVENTFAULT_BLOCK,KF_SPEED_BLOCK,KF_TECHNICAL_DATA,KF_SITE_CODE,KF_UPDATE_USER,KF_UPDATE_DATE,KF_FIRST_SPEED_DATE,KF_LAST_SPEED_DATE) " +
				"VALUES(@P0,@P1,@P2,@P3,@P4,@P5,@P6,@P7,@P8,(SELECT KF_SITE_CODE FROM KT_VEHICLE WHERE KF_VEH_CODE = @P9),@P10,GETDATE(),@P11,@P12)",
				inDB.DownloadID, strRegNo, dtRead,
				vu.ActivityList.Count > 0 ? (object)dtFirst : null, vu.ActivityList.Count > 0 ? (object)dtLast : null,
				YesNo(vu.ActivityList.Count > 0), YesNo(vuFile.LengthOfEventsFaultsBlock > 0), YesNo(vuFile.LengthOfDetailedSpeedBlock > 0),
				YesNo(vuFile.LengthOfTechnicalBlock > 0),
				iVehCode, EvaluationDB.UPDATE_USER, objFirstSpeed, objLastSpeed);
			if (vuFile.LengthOfTechnicalBlock > 0)
			{
				vu.ExtractTechnical(vuFile.PtrTechnicalBlock, arrFile, vuFile.LengthOfTechnicalBlock, vuFile.IsRussianFile);
				inDB.WriteDTCO(vu.TechnicalBlock, iVehCode, vuFile.IsRussianFile);
			}

			Hashtable leftOut = CardsLeftOut(vu.ActivityList, inDB);
			if (inDB.InConflict)
				return 1;

			for (int b = 0; b < vu.ActivityList.Count; b++)
			{
				CVUActivityBlock block = (CVUActivityBlock)vu.ActivityList[b];
				CVUActivityBlock next = b + 1 < vu.ActivityList.Count ? (CVUActivityBlock)vu.ActivityList[b + 1] : null;
				object objNextMidnight = next != null && next.TimeReal == block.TimeReal.AddDays(1) ? (object)next.OdometerValueMidnight : null;
				int[] arrDur = EvaluationDB.Durations(block.ActivityChangeList, true);
				// The changes of each slot with a card, by card, in the order of the day.
				ArrayList arrKeys = new ArrayList();
				Hashtable modes = new Hashtable(), durations = new Hashtable(), cards = new Hashtable();
				for (int i = 0; i < block.ActivityChangeList.Count; i++)
				{
					CActivityMode mode = (CActivityMode)block.ActivityChangeList[i];
					CVUCardIWRecord card = CardInSlot(block, mode);
					if (card == null || leftOut.Contains(card.FullCardNumber.sCardNumber.Trim()))
						continue;
					string strKey = (int)mode.Slot + "|" + card.FullCardNumber.sCardNumber;
					if (!modes.ContainsKey(strKey))
					{
						arrKeys.Add(strKey);
						modes[strKey] = new ArrayList();
						durations[strKey] = new ArrayList();
						cards[strKey] = card;
					}
					((ArrayList)modes[strKey]).Add(mode);
					((ArrayList)durations[strKey]).Add(arrDur[i]);
				}
				foreach (string strKey in arrKeys)
				{
					CVUCardIWRecord card = (CVUCardIWRecord)cards[strKey];
					object objStartOdo = block.OdometerValueMidnight, objEndOdo = objNextMidnight;
					string strCardNo = card.FullCardNumber.sCardNumber.Trim();
					int iDrvCode = inDB.DriverOfCard(strCardNo, card.FullCardNumber.CardIssuingMemberState.ToString(), (card.HolderSurname.Name ?? "").Trim(),
						(card.HolderFirstNames.Name ?? "").Trim(), null, null, null, EvaluationDB.DateOrNull(card.CardExpiryDate), null, block.TimeReal);
					if (card.CardInsertionTime >= block.TimeReal)
						objStartOdo = card.VehicleOdometerValueAtInsertion;
					if (card.CardWithdrawalTime > block.TimeReal && card.CardWithdrawalTime < block.TimeReal.AddDays(1))
						objEndOdo = card.VehicleOdometerValueAtWithdrawal;
					// The kilometres between the odometers the file holds for the card's part of the day.
					object objDist = objEndOdo != null ? (object)(Convert.ToInt32(objEndOdo) - Convert.ToInt32(objStartOdo)) : null;
					ArrayList arrDurations = (ArrayList)durations[strKey];
					inDB.WriteChart(block.TimeReal, (ArrayList)modes[strKey], (int[])arrDurations.ToArray(typeof(int)), iDrvCode, iVehCode,
						strCardNo, false, objStartOdo, objEndOdo, objDist, dtRead);
				}
			}
			WriteSpeeds(vu, iVehCode, inDB);
			return 0;
		}

		/// <summary>
		/// The card numbers of the file whose driver isn't known and is left out as the file's
		/// settings say (VU file: 3 adds) or asked about with the card's fields in the positions the
		/// wizard's readers take them from (card number 2, issuing state 3, surname 4, forename 5).
		/// </summary>
		private static Hashtable CardsLeftOut(ArrayList arrBlocks, EvaluationDB inDB)
		{
			Hashtable asked = new Hashtable(), leftOut = new Hashtable();
			foreach (CVUActivityBlock block in arrBlocks)
			{
				foreach (CVUCardIWRecord card in block.VUCardIWList)
				{
					string strCardNo = card.FullCardNumber.sCardNumber.Trim();
					if (asked.Contains(strCardNo) || inDB.DriverOfCardNo(strCardNo) != null)
						continue;
					asked[strCardNo] = true;
					string strStream = "~~" + strCardNo + "~" + card.FullCardNumber.CardIssuingMemberState + "~" + (card.HolderSurname.Name ?? "").Trim() + "~" + (card.HolderFirstNames.Name ?? "").Trim();
					if (!inDB.AddUnknown(3, "VU", 100, "Unknown driver", "UIAddDriver", strStream))
						leftOut[strCardNo] = true;
				}
			}
			return leftOut;
		}

		/// <summary>The card in the change's slot at the time of the change, from the day's insertion records.</summary>
		private static CVUCardIWRecord CardInSlot(CVUActivityBlock block, CActivityMode mode)
		{
			if (mode.DriverCardStatus != CActivityMode.eDriverCardStatus.Inserted)
				return null;
			DateTime dtChange = block.TimeReal.AddSeconds(mode.TimeOfChange);
			foreach (CVUCardIWRecord card in block.VUCardIWList)
			{
				if (card.CardSlotNumber == (int)mode.Slot && card.CardInsertionTime <= dtChange
					&& (card.CardWithdrawalTime <= Epoch || card.CardWithdrawalTime > dtChange))
					return card;
			}
			return null;
		}

		/// <summary>
		/// The detailed speeds, a row a minute, of the vehicle and of the driver whose card (known, not
		/// left out) was in the driver slot at the minute's start, from the file's insertion records.
		/// </summary>
		private static void WriteSpeeds(CVehicleUnit vu, int iVehCode, EvaluationDB inDB)
		{
			CVUDetailedSpeed previous = null;
			// The driver of each card number, looked up once (a card stands in the records of every day it was in).
			Hashtable drivers = new Hashtable();
			foreach (CVUDetailedSpeed speed in vu.DetailedSpeedBlock.VUDetailedSpeedBlockList)
			{
				DateTime dtMinute = speed.SpeedBlockBeginDate;
				string strCardNo = null;
				foreach (CVUActivityBlock block in vu.ActivityList)
				{
					foreach (CVUCardIWRecord card in block.VUCardIWList)
					{
						if (card.CardSlotNumber == (int)CActivityMode.eSlot.Driver && card.CardInsertionTime <= dtMinute
							&& (card.CardWithdrawalTime <= Epoch || card.CardWithdrawalTime > dtMinute))
							strCardNo = card.FullCardNumber.sCardNumber.Trim();
					}
				}
				if (strCardNo != null && !drivers.Contains(strCardNo))
					drivers[strCardNo] = inDB.DriverOfCardNo(strCardNo);
				object objDrvCode = strCardNo != null ? drivers[strCardNo] : null;
				// The speed of the second before the minute: the last of the minute before where the file holds it.
				int iBefore = (int)(previous != null && previous.SpeedBlockBeginDate == dtMinute.AddMinutes(-1) ? previous.SpeedsPerSecond[59] : speed.SpeedsPerSecond[0]);
				inDB.WriteSpeed("KT_SPEED_VEHICLE", dtMinute, speed.SpeedsPerSecond, iBefore, iVehCode, objDrvCode);
				if (objDrvCode != null)
					inDB.WriteSpeed("KT_SPEED_DRIVER", dtMinute, speed.SpeedsPerSecond, iBefore, iVehCode, objDrvCode);
				previous = speed;
			}
		}

		private static string YesNo(bool bValue)
		{
			return bValue ? "Y" : "N";
		}
	}
}
