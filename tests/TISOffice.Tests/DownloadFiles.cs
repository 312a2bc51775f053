using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A driver card download and a vehicle unit download of one day, built byte by byte in the formats
/// ParserTests builds, for the page tests that transfer and import them: the card holds rest from 00:00,
/// driving from 08:30 and work from 10:15 with 350 km (the rest from a later minute if given, and, given
/// a registration number, the vehicle it was used in from 08:00 to 17:00); the VU holds the card in the
/// driver slot (or the slot given) from 08:00 to 17:00 with the same activities, two minutes of detailed
/// speeds from 08:30, and its technical data (VU serial number 4711, approval e1-84, installed in the
/// vehicle on 2023-06-01 with 90 km/h authorised).
/// </summary>
internal static class DownloadFiles
{
	private static readonly DateTime Epoch = new DateTime(1970, 1, 1);
	// Activity change words: bit 15 slot, 14 driving status, 13 card status, 12-11 activity, 10-0 minute.
	private const int RestAt0000 = 0x0000;
	private const int DrivingAt0830 = (3 << 11) | 510;
	private const int WorkAt1015 = (2 << 11) | 615;
	private static readonly DateTime Installed = new DateTime(2023, 6, 1, 9, 0, 0);

	private static long Secs(DateTime t) { return (long)(t - Epoch).TotalSeconds; }

	private sealed class Bytes
	{
		private readonly List<byte> m_Bytes = new List<byte>();
		public Bytes U8(long v) { m_Bytes.Add((byte)v); return this; }
		public Bytes U16(long v) { return U8(v >> 8).U8(v); }
		public Bytes U24(long v) { return U8(v >> 16).U16(v); }
		public Bytes U32(long v) { return U16(v >> 16).U16(v); }
		public Bytes Fill(int n, byte b) { for (int i = 0; i < n; i++) m_Bytes.Add(b); return this; }
		public Bytes Text(string s, int n) { m_Bytes.AddRange(Encoding.ASCII.GetBytes(s.PadRight(n))); return this; }
		public Bytes EF(int fid, int type, Bytes data) { U16(fid).U8(type).U16(data.m_Bytes.Count); m_Bytes.AddRange(data.m_Bytes); return this; }
		public byte[] ToArray() { return m_Bytes.ToArray(); }
	}

	public static byte[] Card(string card, string surname, string forename, DateTime day, string vrn = null, int restFrom = 0)
	{
		Bytes identification = new Bytes().U8(0x0D).Text(card, 16).U8(1).Text("KBA", 35)
			.U32(Secs(new DateTime(2023, 1, 15))).U32(Secs(new DateTime(2023, 1, 15))).U32(Secs(new DateTime(2028, 1, 14)))
			.U8(1).Text(surname, 35).U8(1).Text(forename, 35).U8(0x19).U8(0x80).U8(0x05).U8(0x17).Text("de", 2);
		Bytes activity = new Bytes().U16(0).U16(0).U16(0).U16(18).U32(Secs(day)).U16(0x0042).U16(350)
			.U16(RestAt0000 | restFrom).U16(DrivingAt0830).U16(WorkAt1015).Fill(6, 0);
		Bytes file = new Bytes().EF(0x0520, 0, identification).EF(0x0520, 1, new Bytes().Fill(128, 0x55))
			.EF(0x0504, 0, activity).EF(0x0504, 1, new Bytes().Fill(128, 0x66));
		if (vrn != null)
			file.EF(0x0505, 0, new Bytes().U16(0).U24(123456).U24(123806).U32(Secs(day.AddHours(8))).U32(Secs(day.AddHours(17))).U8(0x0D).U8(1).Text(vrn, 13).U16(0));
		return file.ToArray();
	}

	public static byte[] VU(string vin, string vrn, string surname, string forename, string card, DateTime day, int slot = 0)
	{
		return new Bytes().U8(0x76).U8(0x01).Fill(194, 0x11).Fill(194, 0x22)
			.Text(vin, 17).U8(0x0D).U8(0x01).Text(vrn, 13)
			.U32(Secs(day.AddDays(1).AddHours(10))).U32(Secs(day)).U32(Secs(day.AddDays(1))).U8(0x01)
			.U32(Secs(day.AddDays(1).AddHours(10))).U8(4).U8(0x0D).Text("DC00000098765400", 16).U8(1).Text("Transport GmbH", 35)
			.U8(1).Fill(98, 0)
			.U8(1).U8(0xA0).U32(Secs(day.AddHours(14))).U8(3).U8(0x0D).Text("DK00000011111100", 16).U32(Secs(day)).U32(Secs(day.AddDays(1)))
			.Fill(128, 0x33)
			.U8(0x76).U8(0x02).U32(Secs(day)).U24(123456)
			.U16(1).U8(1).Text(surname, 35).U8(1).Text(forename, 35).U8(1).U8(0x0D).Text(card, 16)
			.U32(Secs(new DateTime(2028, 1, 14))).U32(Secs(day.AddHours(8))).U24(123456).U8(slot)
			.U32(Secs(day.AddHours(17))).U24(123806).Fill(19, 0).U8(0)
			.U16(3).U16(RestAt0000).U16(DrivingAt0830).U16(WorkAt1015)
			.U8(1).U8(1).U8(0x0D).Text(card, 16).U32(Secs(day.AddHours(8))).U8(0).U8(0x0D).U8(0).U24(123456)
			.U16(1).U32(Secs(day.AddHours(12))).U8(1)
			.Fill(128, 0x44)
			.U8(0x76).U8(0x04).U16(2).U32(Secs(day.AddMinutes(510))).Fill(60, 80).U32(Secs(day.AddMinutes(511))).Fill(60, 85).Fill(128, 0x55)
			.U8(0x76).U8(0x05).U8(1).Text("Tacho Werke", 35).U8(1).Text("Messweg 1, Berlin", 35).Text("1381.2050000001", 16)
			.U32(4711).U16(0x0323).U8(6).U8(0x21).Text("0402", 4).U32(Secs(Installed)).U32(Secs(Installed.AddMonths(-2))).Text("e1-84", 8)
			.U32(815).U16(0x0323).U8(7).U8(0x21).Text("e1-85", 8).U32(Secs(Installed))
			.U8(1).U8(3).U8(1).Text("Werkstatt Nord", 35).U8(1).Text("Werkstrasse 2", 35).U8(2).U8(0x0D).Text("DW00000099999900", 16)
			.U32(Secs(new DateTime(2027, 1, 1))).Text(vin, 17).U8(0x0D).U8(1).Text(vrn, 13).U16(8000).U16(8000).U16(25600).Text("315/80 R 22.5", 15).U8(90)
			.U24(0).U24(12).U32(Secs(Installed)).U32(Secs(Installed)).U32(Secs(Installed.AddYears(2))).Fill(128, 0x66).ToArray();
	}
}
