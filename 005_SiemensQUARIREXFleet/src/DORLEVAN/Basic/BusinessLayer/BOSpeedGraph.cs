using System;
using System.Data;
using Siemens.QUARIREX.Fleet.KISCAN.Basic.DBLayer;
using Siemens.QUARIREX.Fleet.KISCAN.Common;
using StructuralParse;
namespace Siemens.QUARIREX.Fleet.DORLEVAN.Basic.BusinessLayer
{
	/// <summary>
	/// The speed graph of one vehicle unit download: the file's details come from DBSpeedGraph,
	/// and the speeds from the detailed speed block of the archived file (a count of blocks, each
	/// a start time in seconds since 1970 UTC and the speeds of its 60 seconds in km/h), moved to
	/// local time by the data layer's time-zone offset. The file does not say which card was
	/// inserted for a speed here, so the card number of every speed is empty (unknown driver).
	/// </summary>
	public class BOSpeedGraph
	{
		private const int LENGTH_OF_SPEED_BLOCK = 64;
		private const int SECONDS_PER_SPEED_BLOCK = 60;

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
		/// Reads the speeds of the file once: a row (date, time, card, speed) per second. A file
		/// that cannot be read or has no detailed speed block gives no rows.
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
				int nPtr = objVUFile.PtrDetailedSpeedBlock;
				if (nPtr <= 0 || nPtr + 2 > arrFile.Length)
					return m_dtSpeeds;
				int nBlocks = (arrFile[nPtr] << 8) + arrFile[nPtr + 1];
				DateTime dtEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
				for (int nBlock = 0; nBlock < nBlocks; nBlock++)
				{
					int nStart = nPtr + 2 + nBlock * LENGTH_OF_SPEED_BLOCK;
					if (nStart + LENGTH_OF_SPEED_BLOCK > arrFile.Length)
						break;
					long lSeconds = ((long)arrFile[nStart] << 24) + (arrFile[nStart + 1] << 16) + (arrFile[nStart + 2] << 8) + arrFile[nStart + 3];
					DateTime dtUtc = dtEpoch.AddSeconds(lSeconds);
					DateTime dtLocal = dtUtc.AddMinutes(m_dbSpeedGraph.Offset(dtUtc));
					for (int nSecond = 0; nSecond < SECONDS_PER_SPEED_BLOCK; nSecond++)
					{
						DateTime dtSecond = dtLocal.AddSeconds(nSecond);
						m_dtSpeeds.Rows.Add(new object[] { dtSecond.Date, (int)dtSecond.TimeOfDay.TotalSeconds, "", (int)arrFile[nStart + 4 + nSecond] });
					}
				}
			}
			catch (Exception ex)
			{
				Logger.GetInstance().Log("Error : " + ex.Message, "GetSpeeds", "BOSpeedGraph");
			}
			return m_dtSpeeds;
		}
	}
}
