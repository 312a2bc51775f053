using System;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using System.Collections;
using StructuralParse;
using ZentaRio;
namespace Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer
{
	/// <summary>
	/// The speed graph of one vehicle unit download: the file's details come from DBSpeedGraph,
	/// and the speeds of each second from the detailed speed block of the archived file, moved
	/// to local time by the data layer's time-zone offset and put under the driver card that was
	/// in the driver slot then.
	/// </summary>
	public class BOSpeedGraph
	{
		private const byte DRIVER_SLOT = 0;

		private DBSpeedGraph m_dbSpeedGraph;
		private DataTable m_dtSpeeds;

		public BOSpeedGraph(int p_nAccountId, int p_nFileTicket)
		{
			m_dbSpeedGraph = new DBSpeedGraph(p_nAccountId, p_nFileTicket);
		}

		public string GetVRN()
		{
			return m_dbSpeedGraph.VRN ?? "";
		}

		public string GetFileName()
		{
			return m_dbSpeedGraph.Filename ?? "";
		}

		public string GetVehicleCode()
		{
			return m_dbSpeedGraph.VehicleCode ?? "";
		}

		public double AuthorisedSpeed()
		{
			return m_dbSpeedGraph.AuthorisedSpeed;
		}

		public string[] GetDriverInfo(string p_strCardNo)
		{
			return m_dbSpeedGraph.GetDriverInfo(p_strCardNo);
		}

		/// <summary>One row (date, card) for each day between the dates that has speeds.</summary>
		public DataTable ExtractAllSpeedData(DateTime p_dtFrom, DateTime p_dtTo)
		{
			DataTable dtDays = new DataTable();
			dtDays.Columns.Add("date", typeof(DateTime));
			dtDays.Columns.Add("card", typeof(string));
			System.Collections.Hashtable htSeen = new System.Collections.Hashtable();
			foreach (DataRow row in GetSpeeds().Rows)
			{
				DateTime dtDay = (DateTime)row["date"];
				if (dtDay < p_dtFrom.Date || dtDay > p_dtTo.Date)
					continue;
				string strKey = dtDay.Ticks + "|" + Convert.ToString(row["card"]);
				if (!htSeen.ContainsKey(strKey))
				{
					htSeen[strKey] = true;
					dtDays.Rows.Add(new object[] { dtDay, row["card"] });
				}
			}
			return dtDays;
		}

		/// <summary>The day's speeds: card, time (seconds after midnight) and speed.</summary>
		public DataTable ExtractSpeedDataForDate(DateTime p_dtDate)
		{
			DataTable dtDay = new DataTable();
			dtDay.Columns.Add("card", typeof(string));
			dtDay.Columns.Add("time", typeof(int));
			dtDay.Columns.Add("speed", typeof(int));
			foreach (DataRow row in GetSpeeds().Rows)
			{
				if ((DateTime)row["date"] == p_dtDate.Date)
					dtDay.Rows.Add(new object[] { row["card"], row["time"], row["speed"] });
			}
			return dtDay;
		}

		/// <summary>The day's speeds under one card: time (seconds after midnight) and speed.</summary>
		public DataTable ExtractSpeedDataForDateAndCard(DateTime p_dtDate, string p_strCardNo)
		{
			DataTable dtDay = new DataTable();
			dtDay.Columns.Add("time", typeof(int));
			dtDay.Columns.Add("speed", typeof(int));
			foreach (DataRow row in GetSpeeds().Rows)
			{
				if ((DateTime)row["date"] == p_dtDate.Date && Convert.ToString(row["card"]) == (p_strCardNo ?? ""))
					dtDay.Rows.Add(new object[] { row["time"], row["speed"] });
			}
			return dtDay;
		}

		/// <summary>
		/// Reads the speeds of the file once: a row (date, time, card, speed) per second. The
		/// file's blocks are found by CDTCOVUFile and read by CVehicleUnit; the card of a second
		/// is the card in the driver slot then (from the card insertion records of the activity
		/// days), empty when none was inserted. A file that cannot be read or has no detailed
		/// speed block gives no rows.
		/// </summary>
		private DataTable GetSpeeds()
		{
			if (m_dtSpeeds != null)
				return m_dtSpeeds;
			m_dtSpeeds = new DataTable();
			m_dtSpeeds.Columns.Add("date", typeof(DateTime));
			m_dtSpeeds.Columns.Add("time", typeof(int));
			m_dtSpeeds.Columns.Add("card", typeof(string));
			m_dtSpeeds.Columns.Add("speed", typeof(int));
			try
			{
				byte[] arrFile = m_dbSpeedGraph.GetBinaryData();
				if (arrFile == null)
					return m_dtSpeeds;
				CDTCOVUFile objVUFile = new CDTCOVUFile();
				objVUFile.StructuralParse(arrFile);
				if (objVUFile.PtrDetailedSpeedBlock <= 0)
					return m_dtSpeeds;
				CVehicleUnit objVehicleUnit = new CVehicleUnit();
				objVehicleUnit.ExtractActivities(arrFile, objVUFile.ActivityPointers, objVUFile.IsRussianFile);
				objVehicleUnit.ExtractSpeed(objVUFile.PtrDetailedSpeedBlock, arrFile, objVUFile.LengthOfDetailedSpeedBlock, objVUFile.IsRussianFile);

				ArrayList arrDriverCards = new ArrayList();
				foreach (CVUActivityBlock objDay in objVehicleUnit.ActivityList)
				{
					foreach (CVUCardIWRecord objCard in objDay.VUCardIWList)
					{
						if (objCard.CardSlotNumber == DRIVER_SLOT)
							arrDriverCards.Add(objCard);
					}
				}

				foreach (CVUDetailedSpeed objBlock in objVehicleUnit.DetailedSpeedBlock.VUDetailedSpeedBlockList)
				{
					for (int nSecond = 0; nSecond < objBlock.SpeedsPerSecond.Count; nSecond++)
					{
						DateTime dtUtc = objBlock.SpeedBlockBeginDate.AddSeconds(nSecond);
						DateTime dtLocal = dtUtc.AddMinutes(m_dbSpeedGraph.Offset(dtUtc));
						m_dtSpeeds.Rows.Add(new object[] { dtLocal.Date, (int)dtLocal.TimeOfDay.TotalSeconds, CardAt(arrDriverCards, dtUtc), Convert.ToInt32(objBlock.SpeedsPerSecond[nSecond]) });
					}
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "GetSpeeds", "BOSpeedGraph");
			}
			return m_dtSpeeds;
		}

		/// <summary>
		/// The number of the card inserted at the time; a record whose withdrawal time is not after
		/// its insertion time stands for a card still inserted.
		/// </summary>
		private static string CardAt(ArrayList p_arrCards, DateTime p_dtUtc)
		{
			foreach (CVUCardIWRecord objCard in p_arrCards)
			{
				bool bStillInserted = objCard.CardWithdrawalTime <= objCard.CardInsertionTime;
				if (objCard.CardInsertionTime <= p_dtUtc && (bStillInserted || p_dtUtc < objCard.CardWithdrawalTime))
					return objCard.FullCardNumber.sCardNumber;
			}
			return "";
		}
	}
}
