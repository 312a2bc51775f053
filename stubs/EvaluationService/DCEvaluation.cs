// Stand-in for the outside evaluation service (see EvaluationService.cs): a driver card download,
// read with the project's parsers (004 CDTCODCFile, 001 CTachoCard), becomes its driver and card,
// the file detail row, the vehicles it was used in and a chart of activities for each day the card
// holds, with the vehicle, its odometers and the distance of that day.
using System;
using System.Collections;
using System.Reflection;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using StructuralParse;
using ZentaRio;

namespace Siemens.QUARIREX.Fleet.KISCAN.EvaluationService
{
	public class DCEvaluation
	{
		private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

		/// <summary>Returns 0 when the file was evaluated, -1 when the parsers refuse it, 1 when it is left in conflict.</summary>
		public int Evaluate(byte[] arrFile, EvaluationDB inDB, DateTime dtDownload)
		{
			Logger.GetInstance().Log("Evaluating card file " + inDB.DownloadID, "Evaluate", "DCEvaluation");
			CDTCODCFile dcFile = new CDTCODCFile();
			CDTCOVUFile.eParseStatus status = dcFile.StructuralParse(arrFile);
			if (status != CDTCOVUFile.eParseStatus.eValid || dcFile.iPtrEF_Identification == 0)
			{
				inDB.Refusal = status != CDTCOVUFile.eParseStatus.eValid ? EvaluationDB.Unreadable("card file", status) : "The card file holds no card identification.";
				return -1;
			}
			CTachoCard card = new CTachoCard();
			card.Extract_EF_Identification(dcFile.iPtrEF_Identification, arrFile);
			string strCardNo = (card.CardNumber ?? "").Trim();
			if (strCardNo.Length == 0)
			{
				inDB.Refusal = "The card file holds no card number.";
				return -1;
			}
			if (dcFile.LengthOfEF_Driver_Activity_Data != 0)
				card.Extract_EF_Driver_Activity_Data(dcFile.m_iPtrEF_Driver_Activity_Data, arrFile, dcFile.LengthOfEF_Driver_Activity_Data);

			string strSurname = (card.HolderSurname ?? "").Trim();
			string strForename = (card.HolderForename ?? "").Trim();
			string strState = card.CardIssuingMemberState.ToString();
			// The days of activity the card holds, each with its changes in the order of the file.
			SortedList days = new SortedList();
			foreach (CActivityMode mode in card.ActivityList)
			{
				if (!days.Contains(mode.dtMode))
					days.Add(mode.dtMode, new ArrayList());
				((ArrayList)days[mode.dtMode]).Add(mode);
			}
			// The distance of each day: the parser keeps the daily records in a list it hands to nobody.
			Hashtable distances = new Hashtable();
			ArrayList arrRecords = typeof(CTachoCard).GetField("ActivityDailyRecords", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(card) as ArrayList;
			foreach (CActivityDailyRecord record in arrRecords ?? new ArrayList())
				distances[new DateTime(1970, 1, 1).AddSeconds(record.ActivityRecordDate)] = record.ActivityDayDistance;
			object objFirst = days.Count > 0 ? days.GetKey(0) : null;
			object objLast = days.Count > 0 ? days.GetKey(days.Count - 1) : null;
			int iDrvCode = inDB.DriverOfCard(strCardNo, strState, strSurname, strForename, EvaluationDB.DateOrNull(card.CardHolderBirthDate),
				EvaluationDB.DateOrNull(card.CardIssueDate), EvaluationDB.DateOrNull(card.CardValidityBegin),
				EvaluationDB.DateOrNull(card.CardExpiryDate), card.CardIssuingAuthorityName, objFirst);
			inDB.Execute("INSERT INTO KT_DCFILE_DETAIL(KF_DOWNLOAD_ID,KF_DRIVERCARD_NO,KF_DRV_CODE,KF_SUR_NM,KF_FOR_NM,KF_ISSUE_STATE,KF_LASTDOWNLOAD_DATE," +
				"KF_FIRSTACTIVITYDATE,KF_LAST_ACTIVITYDATE,KF_SITE_CODE,KF_UPDATE_USER,KF_UPDATE_DATE) " +
				"VALUES(@P0,@P1,@P2,@P3,@P4,@P5,@P6,@P7,@P8,(SELECT KF_SITE_CODE FROM KT_DRIVER WHERE KF_DRV_CODE = @P2),@P9,GETDATE())",
				inDB.DownloadID, strCardNo, iDrvCode, strSurname, strForename, strState, dtDownload, objFirst, objLast, EvaluationDB.UPDATE_USER);

			ArrayList arrUsed = new ArrayList();
			if (dcFile.LengthOfEF_Vehicles_Used != 0)
			{
				card.Extract_EF_Vehicles_Used(dcFile.m_iPtrEF_Vehicles_Used, arrFile, dcFile.LengthOfEF_Vehicles_Used);
				arrUsed = card.VehicleRecords;
			}
			Hashtable vehicles = VehiclesUsed(arrUsed, inDB, new string[] { "", strCardNo, strState, strSurname, strForename });
			if (inDB.InConflict)
				return 1;

			foreach (DictionaryEntry day in days)
			{
				ArrayList arrModes = (ArrayList)day.Value;
				object objVehCode = VehicleOfDay(arrUsed, vehicles, (DateTime)day.Key);
				object[] odometers = OdometersOfDay(arrUsed, vehicles, objVehCode, (DateTime)day.Key);
				inDB.WriteChart((DateTime)day.Key, arrModes, EvaluationDB.Durations(arrModes, false), iDrvCode, objVehCode, strCardNo, true, odometers[0], odometers[1],
					distances[day.Key], dtDownload);
			}
			return 0;
		}

		/// <summary>
		/// The vehicle code (or null, left out) of each registration number the card was used in: a
		/// known vehicle, else one added or left out as the file's settings say (card file: 4 adds),
		/// or asked about with the card's fields (arrCard: stream fields 0 to 4) in the positions the
		/// wizard's readers take them from, the vehicle's registration number 6 and nation 18.
		/// </summary>
		private static Hashtable VehiclesUsed(ArrayList arrUsed, EvaluationDB inDB, string[] arrCard)
		{
			Hashtable vehicles = new Hashtable();
			foreach (CDCVehiclesUsed used in arrUsed)
			{
				string strRegNo = (used.vehicleRegistration.vehicleRegistrationNumber.VehicleRegNumber ?? "").Trim();
				if (strRegNo.Length == 0 || vehicles.Contains(strRegNo))
					continue;
				string strNation = used.vehicleRegistration.vehicleRegistrationNation.ToString();
				string[] arrStream = new string[19];
				arrCard.CopyTo(arrStream, 0);
				arrStream[6] = strRegNo;
				arrStream[18] = strNation;
				vehicles[strRegNo] = inDB.VehicleOfRegNo(strRegNo) != null || inDB.AddUnknown(4, "DC", 200, "Unknown vehicle", "UIAddVehicle", string.Join("~", arrStream))
					? (object)inDB.VehicleOf(null, strRegNo, strNation) : null;
			}
			return vehicles;
		}

		/// <summary>The vehicle of the first record of the card in use on the day, or null.</summary>
		private static object VehicleOfDay(ArrayList arrUsed, Hashtable vehicles, DateTime dtDay)
		{
			foreach (CDCVehiclesUsed used in arrUsed)
			{
				DateTime dtFirst = Epoch.AddSeconds(used.VehicleFirstUse);
				if (dtFirst < dtDay.AddDays(1) && (used.VehicleLastUse < 0 || Epoch.AddSeconds(used.VehicleLastUse) >= dtDay))
					return vehicles[(used.vehicleRegistration.vehicleRegistrationNumber.VehicleRegNumber ?? "").Trim()];
			}
			return null;
		}

		/// <summary>
		/// The odometers (start, end) of the day's vehicle that the card's records of it hold for the day: at the
		/// first use that begins on the day and at the last use that ends on it; null where the card holds none.
		/// </summary>
		private static object[] OdometersOfDay(ArrayList arrUsed, Hashtable vehicles, object objVehCode, DateTime dtDay)
		{
			object[] odometers = new object[2];
			long lFirst = long.MaxValue, lLast = long.MinValue;
			foreach (CDCVehiclesUsed used in arrUsed)
			{
				if (objVehCode == null || !objVehCode.Equals(vehicles[(used.vehicleRegistration.vehicleRegistrationNumber.VehicleRegNumber ?? "").Trim()]))
					continue;
				if (Epoch.AddSeconds(used.VehicleFirstUse).Date == dtDay && used.VehicleFirstUse < lFirst)
				{
					lFirst = used.VehicleFirstUse;
					odometers[0] = used.VehicleOdometerBegin;
				}
				if (used.VehicleLastUse >= 0 && Epoch.AddSeconds(used.VehicleLastUse).Date == dtDay && used.VehicleLastUse > lLast)
				{
					lLast = used.VehicleLastUse;
					odometers[1] = used.VehicleOdometerEnd;
				}
			}
			return odometers;
		}
	}
}
