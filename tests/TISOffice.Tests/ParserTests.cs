/*
 * Builds tachograph downloads in memory and checks the parsers against them. Bytes writes
 * big-endian fields. BuildVUFile lays out a vehicle unit overview and one day of activities, and
 * BuildCardFile wraps an identification file and an activity file in tag, type and length headers.
 * Each parse test runs StructuralParse first, because it fills in the block pointers and lengths,
 * and only then passes those values to the CVehicleUnit or CTachoCard extract methods. Other tests
 * cut files short, change one status byte, or send the files through the XML generator and read
 * the result back with XPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using StructuralParse;
using Xunit;
using ZentaRio;

/// <summary>
/// The parser libraries on downloads built here byte by byte: a vehicle unit download (TREP 01
/// overview and 02 activities) and a driver card download (elementary files with tag, type and
/// length headers).
/// </summary>
public class ParserTests
{
	/// <summary>
	/// Secs counts seconds from this epoch, so every timestamp written into the files is a Unix
	/// time, and the assertions compare against Secs of the same moment.
	/// </summary>
	private static readonly DateTime Epoch = new DateTime(1970, 1, 1);
	/// <summary>
	/// Every download here describes this one day, and activity words count minutes from its
	/// midnight.
	/// </summary>
	private static readonly DateTime Day = new DateTime(2024, 3, 1);
	private const string VIN = "WDB9634031L123456";
	private const string VRN = "B-TS 1234";
	private const string DriverCard = "DF00001234567800";
	private const string CompanyCard = "DC00000098765400";
	private const string ControlCard = "DK00000011111100";
	private const string Company = "Transport GmbH";

	/// <summary>
	/// The cast drops any fraction of a second. U32 later keeps only the low 32 bits, which is
	/// enough for every moment used here.
	/// </summary>
	private static long Secs(DateTime t)
	{
		return (long)(t - Epoch).TotalSeconds;
	}

	// Activity change words: bit 15 slot, 14 driving status, 13 card status, 12-11 activity, 10-0 minute.
	private const int RestAt0000 = 0x0000;
	/// <summary>
	/// This puts activity 3 in bits 12-11 and minute 510 (8 × 60 + 30) in bits 10-0, giving 6144 +
	/// 510 = 6654. The tests read it back as driving, with TimeOfChange 510 × 60 seconds.
	/// </summary>
	private const int DrivingAt0830 = (3 << 11) | 510;
	/// <summary>
	/// This is activity 2 at minute 615 (10 × 60 + 15). It is read back as IDS_ACTIVE and shown as
	/// Work at 10:15 in the XML.
	/// </summary>
	private const int WorkAt1015 = (2 << 11) | 615;

	/// <summary>
	/// A growing buffer whose writers all return the same instance, so a whole file can be written
	/// as one chained expression.
	/// </summary>
	private sealed class Bytes
	{
		private readonly List<byte> m_Bytes = new List<byte>();
		/// <summary>
		/// The cast keeps only the low eight bits, which lets the wider writers below pass shifted
		/// values without masking them.
		/// </summary>
		public Bytes U8(long v) { m_Bytes.Add((byte)v); return this; }
		/// <summary>
		/// Writes big-endian, high byte first: U16(0x0520) adds 0x05 and then 0x20.
		/// </summary>
		public Bytes U16(long v) { return U8(v >> 8).U8(v); }
		/// <summary>
		/// Writes three bytes, most significant first: 123456 (0x01E240) becomes 0x01, 0xE2, 0x40.
		/// </summary>
		public Bytes U24(long v) { return U8(v >> 16).U16(v); }
		public Bytes U32(long v) { return U16(v >> 16).U16(v); }
		public Bytes Fill(int n, byte b) { for (int i = 0; i < n; i++) m_Bytes.Add(b); return this; }
		/// <summary>
		/// Writes ASCII padded with spaces to n bytes. A longer string is written whole and shifts
		/// everything after it, so callers keep their strings within n.
		/// </summary>
		public Bytes Text(string s, int n) { m_Bytes.AddRange(Encoding.ASCII.GetBytes(s.PadRight(n))); return this; }
		/// <summary>
		/// Copies n bytes starting at start so parts of another buffer can be spliced in. An index
		/// past the source array throws.
		/// </summary>
		public Bytes Part(byte[] b, int start, int n) { for (int i = 0; i < n; i++) m_Bytes.Add(b[start + i]); return this; }
		/// <summary>
		/// Writes an elementary file as a two-byte file id, a one-byte type, a two-byte data length
		/// and then the data. The card file writes each id twice, type 0 holding the data and type
		/// 1 a 128-byte signature.
		/// </summary>
		public Bytes EF(int fid, int type, Bytes data) { U16(fid).U8(type).U16(data.m_Bytes.Count); m_Bytes.AddRange(data.m_Bytes); return this; }
		public byte[] ToArray() { return m_Bytes.ToArray(); }
	}

	/// <summary>
	/// Writes TREP 01 and then TREP 02, each behind its two 0x76 header bytes. The overview body
	/// before its counted lists is 491 bytes: two 194-byte certificates (388), VIN 17, two single
	/// bytes, registration 13, three times and the slots byte (17), and the 54-byte download
	/// activity record. StructuralParseAcceptsWellFormedVehicleUnitFile depends on this sum.
	/// </summary>
	private static byte[] BuildVUFile()
	{
		return new Bytes()
			.U8(0x76).U8(0x01)                                  // TREP 01 overview
			.Fill(194, 0x11).Fill(194, 0x22)                    // member state and VU certificates
			.Text(VIN, 17).U8(0x0D).U8(0x01).Text(VRN, 13)
			.U32(Secs(Day.AddDays(1).AddHours(10)))             // current date and time
			.U32(Secs(Day)).U32(Secs(Day.AddDays(1)))           // downloadable period
			.U8(0x01)                                           // card slots: driver card in the driver slot
			.U32(Secs(Day.AddDays(1).AddHours(10)))             // downloading time
			.U8(4).U8(0x0D).Text(CompanyCard, 16).U8(0x01).Text(Company, 35)
			.U8(1).Fill(98, 0)                                  // one company lock
			.U8(1).U8(0xA0).U32(Secs(Day.AddHours(14))).U8(3).U8(0x0D).Text(ControlCard, 16)
			.U32(Secs(Day)).U32(Secs(Day.AddDays(1)))           // one control
			.Fill(128, 0x33)                                    // signature
			.U8(0x76).U8(0x02)                                  // TREP 02 activities of one day
			.U32(Secs(Day)).U24(123456)
			.U16(1).U8(1).Text("MUSTERMANN", 35).U8(1).Text("MAX", 35).U8(1).U8(0x0D).Text(DriverCard, 16)
			.U32(Secs(new DateTime(2028, 1, 14))).U32(Secs(Day.AddHours(8))).U24(123456).U8(0)
			.U32(Secs(Day.AddHours(17))).U24(123806).Fill(19, 0).U8(0)
			.U16(3).U16(RestAt0000).U16(DrivingAt0830).U16(WorkAt1015)
			.U8(1).U8(1).U8(0x0D).Text(DriverCard, 16).U32(Secs(Day.AddHours(8))).U8(0).U8(0x0D).U8(0).U24(123456)
			.U16(1).U32(Secs(Day.AddHours(12))).U8(1)
			.Fill(128, 0x44)                                    // signature
			.ToArray();
	}

	/// <summary>
	/// Writes elementary files 0x0520 and 0x0504, each followed by its signature entry.
	/// StructuralParse must report the offsets of the two data entries and the length of the
	/// activity data.
	/// </summary>
	private static byte[] BuildCardFile()
	{
		Bytes identification = new Bytes().U8(0x0D).Text(DriverCard, 16).U8(1).Text("KBA", 35)
			.U32(Secs(new DateTime(2023, 1, 15))).U32(Secs(new DateTime(2023, 1, 15))).U32(Secs(new DateTime(2028, 1, 14)))
			.U8(1).Text("MUSTERMANN", 35).U8(1).Text("MAX", 35)
			.U8(0x19).U8(0x80).U8(0x05).U8(0x17).Text("de", 2);  // birth date 1980-05-17 in BCD
		// Both pointers are 0, so the only record starts at the start of the buffer. Its header
		// has a previous length of 0 and its own length of 18: 2 + 2 + 4 + 2 + 2 bytes of lengths,
		// date and two 16-bit fields, plus three 2-byte activity words.
		Bytes activity = new Bytes().U16(0).U16(0)               // oldest and newest day record
			.U16(0).U16(18).U32(Secs(Day)).U16(0x0042).U16(350)
			.U16(RestAt0000).U16(DrivingAt0830).U16(WorkAt1015)
			.Fill(6, 0);                                         // unused rest of the cyclic buffer
		return new Bytes()
			.EF(0x0520, 0, identification).EF(0x0520, 1, new Bytes().Fill(128, 0x55))
			.EF(0x0504, 0, activity).EF(0x0504, 1, new Bytes().Fill(128, 0x66))
			.ToArray();
	}

	[Fact]
	public void VehicleUnitDownloadIsReadIntoVehicleUnit()
	{
		byte[] file = BuildVUFile();
		CDTCOVUFile vuFile = new CDTCOVUFile();
		vuFile.StructuralParse(file);
		CVehicleUnit vu = new CVehicleUnit();

		vu.ExtractOverview(vuFile.PtrOverviewBlock, file, vuFile.LengthOfOverviewBlock, vuFile.IsRussianFile);
		vu.ExtractActivities(file, vuFile.ActivityPointers, vuFile.IsRussianFile);

		Assert.Equal(VIN, vu.OverviewBlock.VehicleIdentificationNumber);
		Assert.Equal(VRN, vu.OverviewBlock.VehicleRegistrationIdentification.vehicleRegistrationNumber.VehicleRegNumber);
		Assert.Equal(CNation.eNationNumeric.D, vu.OverviewBlock.VehicleRegistrationIdentification.vehicleRegistrationNation);
		// CurrentDateTime holds seconds from the epoch. ControlTime and the activity block's
		// TimeReal are compared as DateTime values.
		Assert.Equal(Secs(Day.AddDays(1).AddHours(10)), vu.OverviewBlock.CurrentDateTime);
		Assert.Equal(CompanyCard, vu.OverviewBlock.VUDownloadActivityData.FullCardNumber.sCardNumber);
		Assert.Equal(Company, vu.OverviewBlock.VUDownloadActivityData.CompanyOrWorkshopName.Name);
		// Assert.Single checks that the list has exactly one element and returns it, so the cast
		// fails the test if the record has the wrong type.
		CVUControlActivityRecord control = (CVUControlActivityRecord)Assert.Single(vu.OverviewBlock.VUControlActivityList);
		Assert.Equal(ControlCard, control.ControlCardNumber.sCardNumber);
		Assert.Equal(Day.AddHours(14), control.ControlTime);

		CVUActivityBlock day = (CVUActivityBlock)Assert.Single(vu.ActivityList);
		Assert.Equal(Day, day.TimeReal);
		// The odometer was written with U24 in TREP 02 and must come back unchanged.
		Assert.Equal(123456, day.OdometerValueMidnight);
		CVUCardIWRecord card = (CVUCardIWRecord)Assert.Single(day.VUCardIWList);
		Assert.Equal("MUSTERMANN", card.HolderSurname.Name);
		Assert.Equal(DriverCard, card.FullCardNumber.sCardNumber);
		Assert.Equal(Day.AddHours(17), card.CardWithdrawalTime);
		Assert.Equal(3, day.ActivityChangeList.Count);
		// Index 1 is the second word written, DrivingAt0830. Index 0 is the rest at minute 0.
		CActivityMode driving = (CActivityMode)day.ActivityChangeList[1];
		Assert.Equal(CActivityMode.eActivityMode.IDS_DRIVING, driving.ActivityMode);
		// 510 minutes × 60 gives 30600 seconds from midnight.
		Assert.Equal(510 * 60, driving.TimeOfChange);
		// Each total comes from a count of 1 in TREP 02: a place record after the activity words,
		// then a specific condition at noon.
		Assert.Equal(1, vu.TotVUPlaceRecords);
		Assert.Equal(1, vu.TotVUSpecificConditionRecords);
	}

	[Fact]
	public void DriverCardIsReadIntoTachoCard()
	{
		byte[] file = BuildCardFile();
		CDTCODCFile dcFile = new CDTCODCFile();
		dcFile.StructuralParse(file);
		CTachoCard card = new CTachoCard();

		// Each extract method takes the data offset that StructuralParse found. The activity
		// extract also takes the length, which bounds the cyclic buffer.
		card.Extract_EF_Identification(dcFile.iPtrEF_Identification, file);
		card.Extract_EF_Driver_Activity_Data(dcFile.m_iPtrEF_Driver_Activity_Data, file, dcFile.LengthOfEF_Driver_Activity_Data);

		Assert.Equal(CNation.eNationNumeric.D, card.CardIssuingMemberState);
		Assert.Equal(DriverCard, card.CardNumber);
		Assert.Equal("KBA", card.CardIssuingAuthorityName);
		Assert.Equal("MUSTERMANN", card.HolderSurname);
		Assert.Equal("MAX", card.HolderForename);
		// The birth date is read from the four BCD bytes that come before the two-letter code.
		Assert.Equal(new DateTime(1980, 5, 17), card.CardHolderBirthDate);
		Assert.Equal(new DateTime(2028, 1, 14), card.CardExpiryDate);
		Assert.Equal(3, card.ActivityList.Count);
		CActivityMode work = (CActivityMode)card.ActivityList[2];
		// dtMode carries the day of the record, and TimeOfChange carries the minute × 60.
		Assert.Equal(Day, work.dtMode);
		Assert.Equal(CActivityMode.eActivityMode.IDS_ACTIVE, work.ActivityMode);
		Assert.Equal(615 * 60, work.TimeOfChange);
	}

	[Fact]
	public void DriverCardDayRecordWrappingTheCyclicBufferIsReadAfterTheOlderDay()
	{
		// 44-byte buffer: the older day at offset 20, the newest at 36, running past the end into offset 0.
		byte[] newest = new Bytes().U16(16).U16(16).U32(Secs(Day.AddDays(1))).U16(0x0001).U16(100)
			.U16(RestAt0000).U16(DrivingAt0830).ToArray();
		// After the four pointer bytes comes a 44-byte buffer. Bytes 8-15 of the newest record sit
		// at offsets 0-7, then twelve zero bytes, then the older 16-byte record at 20-35, then
		// bytes 0-7 of the newest record at 36-43. The newest record's previous length of 16
		// points back from 36 to 20, and reading its body has to continue at offset 0 after offset
		// 43.
		byte[] activity = new Bytes().U16(20).U16(36)
			.Part(newest, 8, 8).Fill(12, 0)
			.U16(0).U16(16).U32(Secs(Day)).U16(0x0001).U16(200).U16(RestAt0000).U16(WorkAt1015)
			.Part(newest, 0, 8).ToArray();
		CTachoCard card = new CTachoCard();

		// Passing offset 0 and the array length makes the whole array, pointers included, the
		// activity data.
		card.Extract_EF_Driver_Activity_Data(0, activity, activity.Length);

		// Each record holds two activity words and the older day comes first. Index 1 is therefore
		// its work word and index 3 is the newest day's driving word.
		Assert.Equal(4, card.ActivityList.Count);
		CActivityMode work = (CActivityMode)card.ActivityList[1];
		CActivityMode driving = (CActivityMode)card.ActivityList[3];
		Assert.Equal(Day, work.dtMode);
		Assert.Equal(CActivityMode.eActivityMode.IDS_ACTIVE, work.ActivityMode);
		Assert.Equal(Day.AddDays(1), driving.dtMode);
		Assert.Equal(CActivityMode.eActivityMode.IDS_DRIVING, driving.ActivityMode);
		Assert.Equal(510 * 60, driving.TimeOfChange);
	}

	[Fact]
	public void StructuralParseAcceptsWellFormedVehicleUnitFile()
	{
		byte[] file = BuildVUFile();
		CDTCOVUFile vuFile = new CDTCOVUFile();

		Assert.Equal(CDTCOVUFile.eParseStatus.eValid, vuFile.StructuralParse(file));
		Assert.Equal(2, vuFile.PtrOverviewBlock);
		// This is 491, plus one lock count and one 98-byte lock, plus one control count and one
		// 31-byte control record (1 + 4 + 1 + 1 + 16 + 4 + 4), plus the 128-byte signature: 750 in
		// all.
		Assert.Equal(491 + 1 + 98 + 1 + 31 + 128, vuFile.LengthOfOverviewBlock);
		// The activity block starts right after the overview's two header bytes and its body.
		Assert.Equal(2 + vuFile.LengthOfOverviewBlock, vuFile.PtrFirstActivityBlock);
		Assert.Equal(3, vuFile.ActivityPointers.Count);
		Assert.False(vuFile.IsRussianFile);
	}

	[Theory]
	[InlineData(1)]     // cut inside the last signature
	[InlineData(200)]   // cut inside the activity records
	public void StructuralParseReportsTruncatedVehicleUnitFile(int cut)
	{
		byte[] file = BuildVUFile();
		// Array.Resize keeps the first Length - cut bytes and drops the rest.
		Array.Resize(ref file, file.Length - cut);

		Assert.Equal(CDTCOVUFile.eParseStatus.ePrematureEndOfFile, new CDTCOVUFile().StructuralParse(file));
	}

	[Theory]
	[InlineData(1)]     // overview
	[InlineData(2)]     // activities
	[InlineData(3)]     // events and faults
	[InlineData(4)]     // detailed speed
	[InlineData(5)]     // technical data
	public void VehicleUnitBlockCutShortIsReported(int block)
	{
		// The download that DownloadFiles builds, with an events and faults block of one fault added, cut off ten bytes into the block.
		byte[] full = DownloadFiles.VU(VIN, VRN, "MUSTERMANN", "MAX", DriverCard, Day);
		byte[] file = new Bytes().Part(full, 0, full.Length).U8(0x76).U8(0x03).U8(1).Fill(82, 0).U8(0).Fill(9, 0).U8(0).U8(0).Fill(128, 0x77).ToArray();
		CDTCOVUFile vuFile = new CDTCOVUFile();
		vuFile.StructuralParse(file);
		// Element 0 is never read. The InlineData numbers 1 to 5 index this array directly.
		int[] start = { 0, vuFile.PtrOverviewBlock, (int)vuFile.ActivityPointers[0], vuFile.PtrEventsFaultsBlock, vuFile.PtrDetailedSpeedBlock, vuFile.PtrTechnicalBlock };
		// The pointers were taken from the full file. Cutting ten bytes past the block start
		// leaves the block header in place and its body short, so only the extract method meets
		// the end of the data.
		Array.Resize(ref file, start[block] + 10);
		CVehicleUnit vu = new CVehicleUnit();

		// ThrowsAny accepts any exception derived from SystemException, such as an index or
		// argument out of range, rather than one exact type.
		Assert.ThrowsAny<SystemException>(() =>
		{
			if (block == 1) vu.ExtractOverview(vuFile.PtrOverviewBlock, file, vuFile.LengthOfOverviewBlock, false);
			if (block == 2) vu.ExtractActivities(file, vuFile.ActivityPointers, false);
			if (block == 3) vu.ExtractEventsFaults(vuFile.PtrEventsFaultsBlock, file, vuFile.LengthOfEventsFaultsBlock, false);
			if (block == 4) vu.ExtractSpeed(vuFile.PtrDetailedSpeedBlock, file, vuFile.LengthOfDetailedSpeedBlock, false);
			if (block == 5) vu.ExtractTechnical(vuFile.PtrTechnicalBlock, file, vuFile.LengthOfTechnicalBlock, false);
		});
	}

	private static string ResourceDirectory()
	{
		// CodeBase is a URI. LocalPath turns it into a file path, and the directory of that path
		// is passed as the resource directory.
		return Path.GetDirectoryName(new Uri(typeof(GenerateXMLStream.GenerateXMLStream).Assembly.CodeBase).LocalPath);
	}

	private static string Text(XmlDocument doc, string element, int index = 0)
	{
		// "//" matches the element anywhere in document order, and index picks among repeats. A
		// missing match ends in an exception rather than an empty string.
		return doc.SelectNodes("//" + element)[index].InnerText;
	}

	[Fact]
	public void VehicleUnitXMLHoldsTheFileValues()
	{
		string xml = new GenerateXMLStream.GenerateXMLStream().GetVUXMLStream(BuildVUFile(), "en-GB", "FileViewer",
			ResourceDirectory(), "yyyy-MM-dd", "en-GB");

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xml);
		Assert.Equal(VIN, Text(doc, "VehicleIdentificationNumber"));
		Assert.Equal(CompanyCard, Text(doc, "FullCardNumber"));
		// The slots byte 0x01 from BuildVUFile appears as the en-GB text for a driver card.
		Assert.Equal("Driver card", Text(doc, "CardSlotDriver"));
		Assert.Equal("2024-03-01", Text(doc, "ActivityBlockDate"));
		// Index 1 is the second activity, the driving word, and its minute 510 is formatted as
		// 08:30.
		Assert.Equal("Driving", Text(doc, "ActivityType", 1));
		Assert.Equal("08:30", Text(doc, "ActivityTime", 1));
		Assert.Equal(DriverCard, Text(doc, "CardNumber", 1));
	}

	[Fact]
	public void VehicleUnitOverviewIsReadPastAHexLetterInTheCardSlotsStatus()
	{
		byte[] file = BuildVUFile();
		// This is the offset of the card slots byte: 2 header bytes, two 194-byte certificates,
		// VIN 17, two single bytes, registration 13, then three 4-byte times.
		file[2 + 2 * 194 + 17 + 1 + 1 + 13 + 3 * 4] = 0xA1;   // co-driver slot 0xA, driver card in the driver slot
		CDTCOVUFile vuFile = new CDTCOVUFile();
		vuFile.StructuralParse(file);
		CVehicleUnit vu = new CVehicleUnit();

		vu.ExtractOverview(vuFile.PtrOverviewBlock, file, vuFile.LengthOfOverviewBlock, vuFile.IsRussianFile);

		// The high nibble 0xA arrives in CardSlotsStatus1 as 10 and the low nibble 1 in
		// CardSlotsStatus2. The later fields must still be read at their own offsets.
		Assert.Equal(10, (int)vu.OverviewBlock.CardSlotsStatus1);
		Assert.Equal(CEquipmentType.eEquipmentType.Driver_Card, vu.OverviewBlock.CardSlotsStatus2);
		Assert.Equal(Company, vu.OverviewBlock.VUDownloadActivityData.CompanyOrWorkshopName.Name);
		Assert.Single(vu.OverviewBlock.VUControlActivityList);
	}

	[Fact]
	public void DriverCardXMLHoldsTheFileValues()
	{
		string xml = new GenerateXMLStream.GenerateXMLStream().GetDCXMLStream(BuildCardFile(), "en-GB", "FileViewer",
			ResourceDirectory(), "yyyy-MM-dd", "en-GB");

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xml);
		Assert.Equal(DriverCard, Text(doc, "CardNumber"));
		Assert.Equal("MUSTERMANN, MAX", Text(doc, "CardHolderName"));
		Assert.Equal("2028-01-14", Text(doc, "CardExpiryDate"));
		// Index 2 is the third activity word, and its 615 minutes are formatted as 10:15.
		Assert.Equal("Work", Text(doc, "ActivityType", 2));
		Assert.Equal("10:15", Text(doc, "ActivityTime", 2));
	}
}
