/*
 * Reads one vehicle unit download, held in a single byte array, into overview, activity, events
 * and faults, detailed speed and technical block objects that the constructor creates. Each
 * Extract method starts at an offset or offsets that the caller supplies and walks a local cursor
 * through fixed-width fields, most significant byte first, adding records to those blocks. The
 * bIsRussianFile argument and the Is2ndGenRussianFile property together choose the trailer layout
 * and, in the overview, the certificate layout, so the property must be set before any Extract
 * call. Text reads that honour a code page call GetEncodingValue and then test the shared iFlag
 * field to decide between the mapped encoding and the process default encoding. Most times are
 * seconds counted from 1970 and turned into DateTime values; a few are kept as the raw count.
 */
namespace ZentaRio
{
    using System;
    using System.Collections;
    using System.Text;
    /// <summary>
    /// Vehicle Unit File Content
    /// </summary>
    public class CVehicleUnit
    {
        /// <summary>
        /// GetEncodingValue sets this to 1 when the code page byte has no mapping and to 0
        /// otherwise. The text reads test it right after that call, so it only describes the most
        /// recent lookup and means nothing until a lookup has run in the same read.
        /// </summary>
        private int iFlag;
        private bool m_bIs2ndGenRussianFile;                                   //File is belongs 2nd gen russian file or not

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CVehicleUnit()
        {
            // Every block and the activity list start non-null, so the Extract methods can set
            // fields and add records on them without checks. A block replaced through its setter
            // with null makes the next Extract call that uses it throw.
            m_OverviewBlock = new CVUOverviewBlock();
            m_ActivityList = new ArrayList();
            m_EventsFaultsBlock = new CVUEventsFaultsBlock();
            m_DetailedSpeedBlock = new CVUDetailedSpeedBlock();
            m_TechnicalBlock = new CVUTechnicalBlock();
            // The three totals start at zero, and only ExtractActivities changes them, always by
            // adding. They therefore count across every day block and every call on the same
            // instance, and nothing in this class resets them.
            m_iTotVUActivityRecords = 0;
            m_iTotVUPlaceRecords = 0;
            m_iTotVUSpecificConditionRecords = 0;
            iFlag = 0;
            // Defaults to the standard or first-generation layouts. Each Extract method reads this
            // flag while it parses, so it has to hold its final value before the first of those
            // calls.
            m_bIs2ndGenRussianFile = false;
        }

        private CVUOverviewBlock m_OverviewBlock;						/// <summary> VU Overview Block </summary>
        /// <summary>
        /// ExtractActivities appends one CVUActivityBlock per day to this list, in the order of the
        /// pointer groups it is given.
        /// </summary>
        private ArrayList m_ActivityList;								/// <summary> VU Activity Data </summary>
        private CVUEventsFaultsBlock m_EventsFaultsBlock;				/// <summary> VU Events Faults Block </summary>
        private CVUDetailedSpeedBlock m_DetailedSpeedBlock;				/// <summary> VU Detailed Speed Block </summary>
        private CVUTechnicalBlock m_TechnicalBlock;						/// <summary> VU Technical Block </summary>
        /// <summary>
        /// Incremented once for each activity change read, summed over every day and every call.
        /// </summary>
        private int m_iTotVUActivityRecords;							/// <summary> VU Total Activity Record Count </summary>
        private int m_iTotVUPlaceRecords;								/// <summary> VU Total Place Record Count </summary>
        private int m_iTotVUSpecificConditionRecords;					/// <summary> VU Total Specific Condition Record Count </summary>

        /// <summary>
        /// Get-Set Internal Field for Total VU Activity Records
        /// </summary>
        public int TotVUActivityRecords
        {
            get { return m_iTotVUActivityRecords; }
            set { m_iTotVUActivityRecords = value; }
        }

        /// <summary>
        /// Get-Set Internal Field for Total VU Place Records
        /// </summary>
        public int TotVUPlaceRecords
        {
            get { return m_iTotVUPlaceRecords; }
            set { m_iTotVUPlaceRecords = value; }
        }

        /// <summary>
        /// Get-Set Internal Field for VU Overview Block
        /// </summary>
        public CVUOverviewBlock OverviewBlock
        {
            get { return m_OverviewBlock; }
            set { m_OverviewBlock = value; }
        }

        /// <summary>
        /// Get-Set Internal Field for VU Activity Block
        /// </summary>
        public ArrayList ActivityList
        {
            get { return m_ActivityList; }
            // ExtractActivities adds to whatever list is set here when it runs, so a list assigned
            // beforehand receives the days after any entries it already holds.
            set { m_ActivityList = value; }
        }

        /// <summary>
        /// Get-Set Internal Field for VU Faults Block
        /// </summary>
        public CVUEventsFaultsBlock EventsFaultsBlock
        {
            get { return m_EventsFaultsBlock; }
            set { m_EventsFaultsBlock = value; }
        }

        /// <summary>
        /// Get-Set Internal Field for VU Detailed Speed Block
        /// </summary>
        public CVUDetailedSpeedBlock DetailedSpeedBlock
        {
            get { return m_DetailedSpeedBlock; }
            set { m_DetailedSpeedBlock = value; }
        }

        /// <summary>
        /// Get-Set Internal Field for VU Technical Data Block
        /// </summary>
        public CVUTechnicalBlock TechnicalBlock
        {
            get { return m_TechnicalBlock; }
            set { m_TechnicalBlock = value; }
        }

        /// <summary>
        /// Get-Set Internal Field for VU Specific Conditions Record Count
        /// </summary>
        public int TotVUSpecificConditionRecords
        {
            get { return m_iTotVUSpecificConditionRecords; }
            set { m_iTotVUSpecificConditionRecords = value; }
        }

        /// <summary>
        /// Get-Set Internal Field for file is belongs 2nd gen russian file or not 
        /// </summary>
        public bool Is2ndGenRussianFile
        {
            get { return m_bIs2ndGenRussianFile; }
            // Setting this after an Extract call has no effect on blocks that call has already
            // read.
            set { m_bIs2ndGenRussianFile = value; }
        }


        /// <summary>
        /// Extract VU Overview Data from the File
        /// </summary>
        /// <param name="ptrPointer">Pointer to Overview data</param>
        /// <param name="Data">Value</param>
        /// <param name="iLenOverviewBlock">Length of Overview Block</param>
        public void ExtractOverview(int ptrPointer, byte[] Data, int iLenOverviewBlock, bool bIsRussianFile)
        {
            // The cursor is a local copy of the caller's offset. The method returns nothing, so
            // the caller has to work out for itself where the next block starts.
            int pointer = ptrPointer;
            int len = iLenOverviewBlock;
            int p = pointer + len;
            // AddSeconds turns the 1970-based second counts below into DateTime values. The
            // current time, the downloadable period and the downloading time are stored as raw
            // counts instead.
            DateTime RefTime = new DateTime(1970, 1, 1);
            string strTemp = string.Empty, strTemp1 = string.Empty;
            int iLen = 0;

            // An exception, such as an index past the end of Data, reaches the caller, except a code
            // page that the runtime cannot decode, which ends the reading quietly: fields read
            // before it keep their values and the rest keep their defaults.
            try
            {

                // Only whether the length is zero matters here. A zero length leaves OverviewBlock
                // at its defaults, and any other value makes the reads follow the fixed layout
                // below whatever that value is.
                if (len != 0)
                {

                    // In first-generation Russian files each certificate has a two-byte big-endian
                    // length in front. The stored bytes start after that prefix and are iLen long,
                    // and the pointer then moves past the prefix plus iLen. Example: prefix 00 C2
                    // gives iLen 194 and advances 196 bytes.
                    if (bIsRussianFile && !m_bIs2ndGenRussianFile)
                    {
                        iLen = Convert.ToInt32(Data[pointer]);
                        int iTemp = Convert.ToInt32(Data[pointer + 1]);
                        iLen = (((iLen & 0xff) << 8) + (iTemp & 0xff));
                        strTemp = System.Text.Encoding.Default.GetString(Data, pointer, iLen);
                        // CopyBytes gives the block an array of its own, so later changes to Data
                        // do not reach the stored certificate.
                        OverviewBlock.MemberStateCertificate = CopyBytes(Data, pointer + 2, iLen);
                        pointer += iLen + 2;
                    }
                    else
                    {
                        // Other files carry each certificate at the fixed size
                        // MAX_CERTIFICATE_SIZE with no length prefix, so the cursor moves by
                        // exactly that constant.
                        strTemp = System.Text.Encoding.Default.GetString(Data, pointer, ZentaRio.MAX_CERTIFICATE_SIZE);
                        OverviewBlock.MemberStateCertificate = CopyBytes(Data, pointer, ZentaRio.MAX_CERTIFICATE_SIZE);
                        pointer += ZentaRio.MAX_CERTIFICATE_SIZE;
                    }

                    // The VU certificate follows the member state certificate and takes the same
                    // layout choice. The two reads must stay in this order, because in Russian
                    // first-generation files each one learns its size from its own prefix.
                    if (bIsRussianFile && !m_bIs2ndGenRussianFile)
                    {
                        iLen = Convert.ToInt32(Data[pointer]);
                        int iTemp = Convert.ToInt32(Data[pointer + 1]);
                        iLen = (((iLen & 0xff) << 8) + (iTemp & 0xff));
                        strTemp1 = System.Text.Encoding.Default.GetString(Data, pointer, iLen);
                        OverviewBlock.VUCertificate = CopyBytes(Data, pointer + 2, iLen);
                        pointer += iLen + 2;
                    }
                    else
                    {
                        strTemp1 = System.Text.Encoding.Default.GetString(Data, pointer, ZentaRio.MAX_CERTIFICATE_SIZE);
                        OverviewBlock.VUCertificate = CopyBytes(Data, pointer, ZentaRio.MAX_CERTIFICATE_SIZE);
                        pointer += ZentaRio.MAX_CERTIFICATE_SIZE;
                    }


                    // Every trimmed text field uses these two characters to strip padding spaces
                    // and NUL bytes from both ends of a fixed-width field.
                    char[] cTemp = { ' ', '\0' };
                    // The vehicle identification number is a fixed 17-byte field decoded with the
                    // process default encoding, not with a code page taken from the data.
                    strTemp = System.Text.Encoding.Default.GetString(Data, pointer, 17).Trim(cTemp);
                    OverviewBlock.VehicleIdentificationNumber = strTemp;
                    pointer += 17;

                    // Nation bytes from 52 to 252 inclusive are all stored as RFU, while 0 to 51
                    // and 253 to 255 are cast straight to the enum. For example, 0x34 (52) becomes
                    // RFU and 0x10 becomes enum value 16. Both branches move the cursor by one
                    // byte after the if.
                    if (Data[pointer] >= 52 && Data[pointer] <= 252)
                    {
                        OverviewBlock.VehicleRegistrationIdentification.vehicleRegistrationNation = CNation.eNationNumeric.RFU;
                    }
                    else
                    {
                        OverviewBlock.VehicleRegistrationIdentification.vehicleRegistrationNation = (CNation.eNationNumeric)(Convert.ToByte(Data[pointer]));
                    }
                    pointer++;

                    // The code page byte comes before the 13-byte registration number and chooses
                    // how it is decoded. GetEncodingValue must run before the iFlag test below,
                    // because that call is what sets iFlag.
                    OverviewBlock.VehicleRegistrationIdentification.vehicleRegistrationNumber.CodePage = Data[pointer];
                    pointer++;
                    string sVehNumber = "";
                    string strTempDummy = "";
                    Encoding enc = GetEncodingValue(OverviewBlock.VehicleRegistrationIdentification.vehicleRegistrationNumber.CodePage);

                    // An iFlag of 1 means the code page had no mapping, so the process default
                    // encoding decodes the 13 bytes. Otherwise the mapped encoding decodes the
                    // same range, and both paths trim spaces and NULs.
                    if (iFlag == 1)
                    {
                        sVehNumber = System.Text.Encoding.Default.GetString(Data, pointer, 13).Trim(cTemp);
                    }
                    else
                    {
                        strTempDummy = enc.GetString(Data, pointer, 13);
                        sVehNumber = strTempDummy.Trim(cTemp);
                    }
                    OverviewBlock.VehicleRegistrationIdentification.vehicleRegistrationNumber.VehicleRegNumber = sVehNumber;
                    pointer += 13;

                    // The four bytes are combined most significant first. For example, 00 01 51 80
                    // gives 65536 + 20864 = 86400. CurrentDateTime keeps that raw count and is not
                    // turned into a DateTime here.
                    long lCurrentDateTime = ((Data[pointer] & 0xff) << 24) +
                        ((Data[pointer + 1] & 0xff) << 16) +
                        ((Data[pointer + 2] & 0xff) << 8) +
                        (Data[pointer + 3] & 0xff);

                    OverviewBlock.CurrentDateTime = lCurrentDateTime;

                    pointer += 4;

                    // Both bounds of the downloadable period are kept as raw second counts, read
                    // from the next two four-byte fields in the order minimum, then maximum.
                    long lMinDownloadableTime = ((Data[pointer] & 0xff) << 24) +
                        ((Data[pointer + 1] & 0xff) << 16) +
                        ((Data[pointer + 2] & 0xff) << 8) +
                        (Data[pointer + 3] & 0xff);
                    OverviewBlock.VUDownloadablePeriod.MinDownloadableTime = lMinDownloadableTime;
                    pointer += 4;

                    long lMaxDownloadableTime = ((Data[pointer] & 0xff) << 24) +
                        ((Data[pointer + 1] & 0xff) << 16) +
                        ((Data[pointer + 2] & 0xff) << 8) +
                        (Data[pointer + 3] & 0xff);
                    OverviewBlock.VUDownloadablePeriod.MaxDownloadableTime = lMaxDownloadableTime;
                    pointer += 4;

                    // The byte is formatted as hex, and each hex digit is one slot status.
                    // Example: 0x21 gives "21", so the digits '2' and '1' become the two slot
                    // statuses. A hex letter, as in 0x2A, gives the status 10 to 15, which has no
                    // member.
                    string strCardStatus;
                    strCardStatus = Data[pointer].ToString("x");
                    // A byte of 0x10 or more gives two hex digits, and the first digit goes to
                    // slot 1 and the second to slot 2. A byte below 0x10 gives a single digit,
                    // which goes to slot 2, while slot 1 becomes RFU. For example, 0x03 gives slot
                    // 2 = 3 and slot 1 = RFU, and 0x21 gives slot 1 = 2 and slot 2 = 1.
                    if (strCardStatus.Length > 1)
                    {
                        if (Convert.ToInt32(strCardStatus[0]) > 7)
                        {
                            OverviewBlock.CardSlotsStatus1 = (CEquipmentType.eEquipmentType)Convert.ToInt32(strCardStatus[0].ToString(), 16);
                        }
                        else
                        {
                            OverviewBlock.CardSlotsStatus1 = CEquipmentType.eEquipmentType.RFU;
                        }

                        if ((strCardStatus.Length > 1) && (Convert.ToInt32(strCardStatus[1]) > 7))
                        {
                            OverviewBlock.CardSlotsStatus2 = (CEquipmentType.eEquipmentType)Convert.ToInt32(strCardStatus[1].ToString(), 16);

                        }
                        else
                        {
                            OverviewBlock.CardSlotsStatus2 = CEquipmentType.eEquipmentType.RFU;
                        }
                    }
                    else
                    {
                        if (Convert.ToInt32(strCardStatus[0]) > 7)
                        {
                            OverviewBlock.CardSlotsStatus2 = (CEquipmentType.eEquipmentType)Convert.ToInt32(strCardStatus[0].ToString(), 16);
                        }
                        else
                        {
                            OverviewBlock.CardSlotsStatus2 = CEquipmentType.eEquipmentType.RFU;
                        }

                        if ((strCardStatus.Length > 1) && (Convert.ToInt32(strCardStatus[1]) > 7))
                        {
                            OverviewBlock.CardSlotsStatus1 = (CEquipmentType.eEquipmentType)Convert.ToInt32(strCardStatus[1].ToString(), 16);

                        }
                        else
                        {
                            OverviewBlock.CardSlotsStatus1 = CEquipmentType.eEquipmentType.RFU;
                        }
                    }

                    pointer++;

                    // DownloadingTime is kept as a raw count of seconds, like the other overview
                    // times.
                    long lDownloadingTime = ((Data[pointer] & 0xff) << 24) +
                        ((Data[pointer + 1] & 0xff) << 16) +
                        ((Data[pointer + 2] & 0xff) << 8) +
                        (Data[pointer + 3] & 0xff);
                    OverviewBlock.VUDownloadActivityData.DownloadingTime = lDownloadingTime;
                    pointer += 4;


                    // Card type bytes 0 to 6 are cast to the enum, and 7 and above become RFU. For
                    // example, 0x05 becomes 5 and 0x09 becomes RFU. Both branches move the cursor
                    // by exactly one byte.
                    if (Convert.ToInt32(Data[pointer]) < 7)
                    {
                        OverviewBlock.VUDownloadActivityData.FullCardNumber.CardType = (CEquipmentType.eEquipmentType)Convert.ToInt32(Data[pointer++].ToString());
                    }
                    else
                    {
                        OverviewBlock.VUDownloadActivityData.FullCardNumber.CardType = CEquipmentType.eEquipmentType.RFU;
                        pointer++;
                    }


                    // The issuing nation is cast without the 52 to 252 RFU rule used for the
                    // registration nation, and the 16-byte card number follows it.
                    OverviewBlock.VUDownloadActivityData.FullCardNumber.CardIssuingMemberState
                        = (CNation.eNationNumeric)Data[pointer];
                    pointer++;
                    OverviewBlock.VUDownloadActivityData.FullCardNumber.sCardNumber
                        = System.Text.Encoding.Default.GetString(Data, pointer, 16).Trim(cTemp);
                    pointer += 16;

                    // The company or workshop name is a code page byte followed by 35 bytes. It is
                    // decoded the same way as the registration number, with the same iFlag
                    // fallback, and the cursor moves 35 bytes whichever path runs.
                    OverviewBlock.VUDownloadActivityData.CompanyOrWorkshopName.CodePage = Data[pointer];
                    pointer++;
                    enc = GetEncodingValue(OverviewBlock.VUDownloadActivityData.CompanyOrWorkshopName.CodePage);

                    if (iFlag == 1)
                    {
                        OverviewBlock.VUDownloadActivityData.CompanyOrWorkshopName.Name =
                            System.Text.Encoding.Default.GetString(Data, pointer, 35).Trim(cTemp);
                    }
                    else
                    {
                        strTempDummy = enc.GetString(Data, pointer, 35);
                        OverviewBlock.VUDownloadActivityData.CompanyOrWorkshopName.Name =
                            strTempDummy.Trim(cTemp);
                    }
                    pointer += 35;

                    // Lock-in records are passed over without being stored. Each is 6 + 35 + 35 +
                    // 18 + 4 = 98 bytes, so a count of 2 moves the cursor 196 bytes. The count is
                    // a single byte, from 0 to 255.
                    int iNoOfLockinRecords = Convert.ToInt32(Data[pointer]);
                    pointer++;
                    for (int iIndex = 0; iIndex < iNoOfLockinRecords; iIndex++)
                    {
                        pointer += 6;
                        pointer += 35;
                        pointer += 35;
                        pointer += 18;
                        pointer += 4;
                    }

                    // Control records are read and kept, and the cursor moves past the count byte
                    // in the same step. Each record takes 1 + 4 + 1 + 1 + 16 + 4 + 4 = 31 bytes.
                    OverviewBlock.NoOfControls = Data[pointer++];

                    for (int iIndex = 0; iIndex < OverviewBlock.NoOfControls; iIndex++)
                    {
                        CVUControlActivityRecord rec = new CVUControlActivityRecord();
                        rec.ControlType = Data[pointer++];
                        // The cursor advances inside the expression. C# evaluates the operands
                        // left to right, which keeps the most significant byte first.
                        long lTime = ((Data[pointer++] & 0xff) << 24) +
                            ((Data[pointer++] & 0xff) << 16) +
                            ((Data[pointer++] & 0xff) << 8) +
                            (Data[pointer++] & 0xff);
                        rec.ControlTime = RefTime.AddSeconds(lTime);

                        // The card type and nation of the control card are cast with no range
                        // check, unlike the downloading card above.
                        rec.ControlCardNumber.CardType = (CEquipmentType.eEquipmentType)(Data[pointer++]);
                        rec.ControlCardNumber.CardIssuingMemberState = (CNation.eNationNumeric)(Data[pointer++]);
                        rec.ControlCardNumber.sCardNumber =
                            System.Text.Encoding.Default.GetString(Data, pointer, 16).Trim(cTemp);
                        pointer += 16;

                        lTime = ((Data[pointer++] & 0xff) << 24) +
                            ((Data[pointer++] & 0xff) << 16) +
                            ((Data[pointer++] & 0xff) << 8) +
                            (Data[pointer++] & 0xff);
                        // The begin and end of the controlled download period are read in that
                        // order, each as four bytes turned into a DateTime.
                        rec.DownloadPeriodBeginTime = RefTime.AddSeconds(lTime);

                        lTime = ((Data[pointer++] & 0xff) << 24) +
                            ((Data[pointer++] & 0xff) << 16) +
                            ((Data[pointer++] & 0xff) << 8) +
                            (Data[pointer++] & 0xff);
                        rec.DownloadPeriodEndTime = RefTime.AddSeconds(lTime);

                        OverviewBlock.VUControlActivityList.Add(rec);
                    }

                    // NCM Version - 2 (38Bytes [2 to 39 Byte])

                    if (bIsRussianFile)
                    {
                        // This trailer is passed over rather than stored. Russian files have NCM
                        // data and a Russian signature, plus 2 + 24 more bytes in
                        // second-generation files, while other files have a signature of
                        // MAX_SIGNATURE_SIZE bytes.
                        pointer += ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN;

                        //According to signed certificate no need to read the certificate here. Certificate length will differ 
                        //from each authority

                        pointer += ZentaRio.VEH_SIGNATURE_RUSSIAN_LEN;

                        if (m_bIs2ndGenRussianFile)
                        {
                            pointer += 2 + 24; //Signed Object file Length [2Byte] + Signed object file [24 Byte]
                        }
                    }
                    else
                    {
                        pointer += ZentaRio.MAX_SIGNATURE_SIZE;
                    }
                }
            }
            catch (NotSupportedException)
            {

            }
        }

        /// <summary>
        /// Extract VU Faults data from the file
        /// </summary>
        /// <param name="ptrPointer">Pointer to Fualts data</param>
        /// <param name="Data">Value</param>
        /// <param name="iLenFaultBlock">Length of Faults Block</param>
        public void ExtractEventsFaults(int ptrPointer, byte[] Data, int iLenFaultBlock, bool bIsRussianFile)
        {
            // This reads the fault, event and overspeed sections in a fixed order, each one led by
            // a one-byte count. The Russian or standard trailer comes last. An exception stops the
            // reading and reaches the caller.
            int pointer = 0;            // Pointer handler

            long lTemp = 0;
            long lTemp1 = 0;

            char[] cTemp = { ' ', '\0' };

            DateTime RefTime = new DateTime(1970, 1, 1);

            try
            {

                // The cursor starts at the caller's offset, which must point at the one-byte fault
                // count.
                pointer = ptrPointer;
                // The count is one byte, so there can be at most 255 faults. A count of zero skips
                // the loop, and the event count is then read from the very next byte.
                EventsFaultsBlock.NoOfVUFaults = Data[pointer++];
                int iFaultActualCount = 0;
                for (int iIndex = 0; iIndex < EventsFaultsBlock.NoOfVUFaults; iIndex++)
                {
                    // Each fault is read by offsets from the record start, and the cursor moves
                    // only after the record has been added. Bytes 2 to 5 hold the begin time and
                    // bytes 6 to 9 the end time.
                    lTemp = ((Data[pointer + 2] & 0xff) << 24) +
                       ((Data[pointer + 3] & 0xff) << 16) +
                       ((Data[pointer + 4] & 0xff) << 8) +
                       (Data[pointer + 5] & 0xff);

                    DateTime dtFaultTimeStart = RefTime.AddSeconds(lTemp);

                    lTemp1 = ((Data[pointer + 6] & 0xff) << 24) +
                        ((Data[pointer + 7] & 0xff) << 16) +
                        ((Data[pointer + 8] & 0xff) << 8) +
                        (Data[pointer + 9] & 0xff);

                    DateTime dtFaultTimeEnd = RefTime.AddSeconds(lTemp1);

                    CVUFaultRecord rec = new CVUFaultRecord();
                    // Bytes 0 and 1 hold the type and the purpose. Four card numbers follow, each
                    // 18 bytes of type, nation and 16 characters, at offsets 10, 28, 46 and 64, so
                    // the fields read end at offset 81.
                    rec.FaultType = (CEventFaultType.eEventFaultType)Data[pointer];
                    rec.FaultRecordPurpose = (CEventFaultRecordPurpose.eEventFaultRecordPurpose)Data[pointer + 1];
                    rec.FaultBeginTime = dtFaultTimeStart;
                    rec.FaultEndTime = dtFaultTimeEnd;
                    rec.CardNumberDriverSlotBegin.CardType = (CEquipmentType.eEquipmentType)Data[pointer + 10];
                    rec.CardNumberDriverSlotBegin.CardIssuingMemberState = (CNation.eNationNumeric)Data[pointer + 11];
                    rec.CardNumberDriverSlotBegin.sCardNumber = System.Text.Encoding.Default.GetString(Data, pointer + 12, 16).Trim(cTemp);
                    rec.CardNumberCoDriverSlotBegin.CardType =
                        (CEquipmentType.eEquipmentType)Data[pointer + 28];
                    rec.CardNumberCoDriverSlotBegin.CardIssuingMemberState =
                        (CNation.eNationNumeric)Data[pointer + 29];
                    rec.CardNumberCoDriverSlotBegin.sCardNumber = System.Text.Encoding.Default.GetString(Data, pointer + 30, 16);

                    rec.CardNumberDriverSlotEnd.CardType = (CEquipmentType.eEquipmentType)Data[pointer + 46];
                    rec.CardNumberDriverSlotEnd.CardIssuingMemberState =
                        (CNation.eNationNumeric)Data[pointer + 47];
                    rec.CardNumberDriverSlotEnd.sCardNumber = System.Text.Encoding.Default.GetString(Data, pointer + 48, 16);

                    rec.CardNumberCoDriverSlotEnd.CardType =
                        (CEquipmentType.eEquipmentType)Data[pointer + 64];
                    rec.CardNumberCoDriverSlotEnd.CardIssuingMemberState =
                        (CNation.eNationNumeric)Data[pointer + 65];
                    rec.CardNumberCoDriverSlotEnd.sCardNumber =
                        System.Text.Encoding.Default.GetString(Data, pointer + 66, 16).Trim(cTemp);

                    EventsFaultsBlock.VUFaultRecordList.Add(rec);

                    // The cursor moves by LENGTH_OF_VU_FAULT_RECORD, and every offset read above
                    // must fall inside that length for the next record to start in the right
                    // place.
                    pointer += ZentaRio.LENGTH_OF_VU_FAULT_RECORD;

                    iFaultActualCount++;
                }

                // iFaultActualCount rises once for each record added, so the stored count matches
                // the list. Convert.ToByte cannot overflow here because the loop bound came from a
                // single byte.
                EventsFaultsBlock.NoOfVUFaults = Convert.ToByte(iFaultActualCount);

                // The event count byte sits directly after the last fault record, or directly
                // after the fault count when there are no faults.
                EventsFaultsBlock.NoOfVUEvents = Data[pointer++];

                int iEventActualCount = 0;
                for (int iIndex = 0; iIndex < EventsFaultsBlock.NoOfVUEvents; iIndex++)
                {
                    lTemp = ((Data[pointer + 2] & 0xff) << 24) +
                       ((Data[pointer + 3] & 0xff) << 16) +
                       ((Data[pointer + 4] & 0xff) << 8) +
                       (Data[pointer + 5] & 0xff);
                    DateTime dtEventTimeStart = RefTime.AddSeconds(lTemp);
                    lTemp1 = ((Data[pointer + 6] & 0xff) << 24) +
                        ((Data[pointer + 7] & 0xff) << 16) +
                        ((Data[pointer + 8] & 0xff) << 8) +
                        (Data[pointer + 9] & 0xff);
                    DateTime dtEventTimeEnd = RefTime.AddSeconds(lTemp1);


                    CVUEventRecord rec = new CVUEventRecord();
                    // Events use the fault layout, plus a similar-events byte at offset 82, and
                    // the cursor moves by LENGTH_OF_VU_EVENT_RECORD after each one.
                    rec.EventType = (CEventFaultType.eEventFaultType)Data[pointer];
                    rec.EventRecordPurpose = (CEventFaultRecordPurpose.eEventFaultRecordPurpose)Data[pointer + 1];
                    rec.EventBeginTime = dtEventTimeStart;
                    rec.EventEndTime = dtEventTimeEnd;
                    rec.CardNumberDriverSlotBegin.CardType = (CEquipmentType.eEquipmentType)Data[pointer + 10];
                    rec.CardNumberDriverSlotBegin.CardIssuingMemberState = (CNation.eNationNumeric)Data[pointer + 11];
                    rec.CardNumberDriverSlotBegin.sCardNumber =
                        System.Text.Encoding.Default.GetString(Data, pointer + 12, 16).Trim(cTemp);
                    rec.CardNumberCoDriverSlotBegin.CardType =
                        (CEquipmentType.eEquipmentType)Data[pointer + 28];
                    rec.CardNumberCoDriverSlotBegin.CardIssuingMemberState =
                        (CNation.eNationNumeric)Data[pointer + 29];
                    rec.CardNumberCoDriverSlotBegin.sCardNumber =
                        System.Text.Encoding.Default.GetString(Data, pointer + 30, 16);

                    rec.CardNumberDriverSlotEnd.CardType = (CEquipmentType.eEquipmentType)Data[pointer + 46];
                    rec.CardNumberDriverSlotEnd.CardIssuingMemberState =
                        (CNation.eNationNumeric)Data[pointer + 47];
                    rec.CardNumberDriverSlotEnd.sCardNumber =
                        System.Text.Encoding.Default.GetString(Data, pointer + 48, 16);

                    rec.CardNumberCoDriverSlotEnd.CardType =
                        (CEquipmentType.eEquipmentType)Data[pointer + 64];
                    rec.CardNumberCoDriverSlotEnd.CardIssuingMemberState =
                        (CNation.eNationNumeric)Data[pointer + 65];
                    rec.CardNumberCoDriverSlotEnd.sCardNumber =
                        System.Text.Encoding.Default.GetString(Data, pointer + 66, 16);

                    rec.SimilarEventsNumber = Data[pointer + 82];

                    EventsFaultsBlock.VUEventRecordList.Add(rec);

                    pointer += ZentaRio.LENGTH_OF_VU_EVENT_RECORD;

                    iEventActualCount++;
                }

                EventsFaultsBlock.NoOfVUEvents = Convert.ToByte(iEventActualCount);

                // After the events come two four-byte times, the last overspeed control and the
                // first overspeed since then, followed by a one-byte number of overspeeds since
                // then.
                lTemp = ((Data[pointer] & 0xff) << 24) +
                       ((Data[pointer + 1] & 0xff) << 16) +
                       ((Data[pointer + 2] & 0xff) << 8) +
                       (Data[pointer + 3] & 0xff);

                EventsFaultsBlock.LastOverSpeedControlTime = RefTime.AddSeconds(lTemp);
                pointer += 4;

                lTemp = ((Data[pointer] & 0xff) << 24) +
                       ((Data[pointer + 1] & 0xff) << 16) +
                       ((Data[pointer + 2] & 0xff) << 8) +
                       (Data[pointer + 3] & 0xff);

                EventsFaultsBlock.FirstOverSpeedSince = RefTime.AddSeconds(lTemp);

                pointer += 4;

                EventsFaultsBlock.NumberOfOverSpeedSince = Data[pointer];
                pointer++;

                // The overspeed record count is one byte and is stored as read, before any records
                // are dropped below.
                EventsFaultsBlock.NoOfVUOverSpeedingEvents = Data[pointer++];

                for (int iIndex = 0; iIndex < EventsFaultsBlock.NoOfVUOverSpeedingEvents; iIndex++)
                {
                    // An overspeed record holds the begin time at bytes 2 to 5 and the end time at
                    // bytes 6 to 9. Maximum and average speed follow at bytes 10 and 11, one card
                    // at bytes 12 to 29, and the similar-events number at byte 30.
                    lTemp = ((Data[pointer + 2] & 0xff) << 24) +
                      ((Data[pointer + 3] & 0xff) << 16) +
                      ((Data[pointer + 4] & 0xff) << 8) +
                      (Data[pointer + 5] & 0xff);

                    DateTime dtOverSpeedEventTimeStart = RefTime.AddSeconds(lTemp);

                    lTemp1 = ((Data[pointer + 6] & 0xff) << 24) +
                        ((Data[pointer + 7] & 0xff) << 16) +
                        ((Data[pointer + 8] & 0xff) << 8) +
                        (Data[pointer + 9] & 0xff);

                    DateTime dtOverSpeedEventTimeEnd = RefTime.AddSeconds(lTemp1);

                    // A record whose begin or end count is zero is dropped, but the cursor still
                    // moves by the full length. VUOverSpeedingEventRecordList can therefore hold
                    // fewer entries than NoOfVUOverSpeedingEvents: a count of 3 with one zero
                    // begin time gives two entries.
                    if (lTemp != 0 && lTemp1 != 0)
                    {
                        CVUOverSpeedingEventRecord rec = new CVUOverSpeedingEventRecord();
                        rec.EventType = (CEventFaultType.eEventFaultType)Data[pointer];
                        rec.EventRecordPurpose = (CEventFaultRecordPurpose.eEventFaultRecordPurpose)Data[pointer + 1];
                        rec.EventBeginTime = dtOverSpeedEventTimeStart;
                        rec.EventEndTime = dtOverSpeedEventTimeEnd;
                        rec.MaxSpeedValue = Data[pointer + 10];
                        rec.AverageSpeedValue = Data[pointer + 11];

                        rec.CardNumberDriverSlotBegin.CardType
                            = (CEquipmentType.eEquipmentType)Data[pointer + 12];
                        rec.CardNumberDriverSlotBegin.CardIssuingMemberState =
                            (CNation.eNationNumeric)Data[pointer + 13];
                        rec.CardNumberDriverSlotBegin.sCardNumber =
                            System.Text.Encoding.Default.GetString(Data, pointer + 14, 16).Trim(cTemp);

                        rec.SimilarEventsNumber = Data[pointer + 30];

                        EventsFaultsBlock.VUOverSpeedingEventRecordList.Add(rec);
                    }

                    pointer += ZentaRio.LENGTH_OF_VU_OVERSPEEDING_EVENT_RECORD;
                }

                if (bIsRussianFile)
                {
                    // The Russian trailer is copied into the block's own arrays:
                    // VEH_NCM_DATA_RUSSIAN_LEN bytes of NCM data, then VEH_SIGNATURE_RUSSIAN_LEN
                    // bytes of signature. Array.Copy throws if a destination array is null or
                    // shorter than the count, and that exception reaches the caller.
                    Array.Copy(Data, pointer, EventsFaultsBlock.NCMDataRussian, 0, ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN);
                    pointer += ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN;

                    Array.Copy(Data, pointer, EventsFaultsBlock.SignatureRussian, 0, ZentaRio.VEH_SIGNATURE_RUSSIAN_LEN);
                    pointer += ZentaRio.VEH_SIGNATURE_RUSSIAN_LEN;

                    if (m_bIs2ndGenRussianFile)
                    {
                        pointer += 2 + 24; //Signed Object file Length [2Byte] + Signed object file [24 Byte]
                    }
                }
                else
                {
                    // Other files end this block with a signature of MAX_SIGNATURE_SIZE bytes,
                    // copied into Signature. The same rule applies: the destination must already
                    // exist with at least that length.
                    Array.Copy(Data, pointer, EventsFaultsBlock.Signature, 0, ZentaRio.MAX_SIGNATURE_SIZE);
                }
            }
            catch (Exception)
            {
                // A throw with no operand rethrows the same exception object with its stack trace
                // unchanged.
                throw;
            }
        }

        /// <summary>
        /// Extract VU Activities data from the file
        /// </summary>
        /// <param name="Data">Value</param>
        public void ExtractActivities(byte[] Data, ArrayList ActivityPointers, bool bIsRussianFile)
        {
            // ActivityPointers holds groups of three entries per day. Entry i is the start offset
            // and entry i + 2 is the length, and entry i + 1 is not read here. A count that is not
            // a multiple of 3 makes the last group read past the end, and that error reaches the
            // caller.
            DateTime RefTime = new DateTime(1970, 1, 1);
            char[] cTemp = { ' ', '\0' };

            try
            {

                // Each pass handles one day. The index moves by 3 and the day gets a new
                // CVUActivityBlock, so an empty pointer list adds nothing and leaves the totals
                // unchanged.
                for (int i = 0; i < ActivityPointers.Count; i += 3)
                {
                    CVUActivityBlock activityBlock = new CVUActivityBlock();

                    // The entries are unboxed with an int cast, so each one must be a boxed int.
                    // Any other type throws InvalidCastException before anything is read for that
                    // day.
                    int pointer = (int)ActivityPointers[i];
                    int len = (int)ActivityPointers[i + 2];

                    // A day starts with a four-byte date, a three-byte odometer value at midnight
                    // and a two-byte count of card insertion and withdrawal records.
                    long lTemp = ((Data[pointer++] & 0xff) << 24) +
                        ((Data[pointer++] & 0xff) << 16) +
                        ((Data[pointer++] & 0xff) << 8) +
                        (Data[pointer++] & 0xff);

                    activityBlock.TimeReal = RefTime.AddSeconds(lTemp);

                    // Three bytes are combined most significant first, so 01 00 00 gives 65536 and
                    // 00 01 2C gives 300.
                    int iTemp = ((Data[pointer++] & 0xff) << 16) +
                        ((Data[pointer++] & 0xff) << 8) +
                        (Data[pointer++] & 0xff);

                    activityBlock.OdometerValueMidnight = iTemp;

                    iTemp = ((Data[pointer++] & 0xff) << 8) +
                        (Data[pointer++] & 0xff);

                    activityBlock.NoOfVUCardIWRecords = iTemp;

                    // Each insertion and withdrawal record is 129 bytes: two names of 1 + 35
                    // bytes, an 18-byte card number, expiry and insertion times, a three-byte
                    // odometer, a slot byte, the withdrawal time and odometer, 19 unread bytes and
                    // the manual input flag.
                    for (int j = 0; j < activityBlock.NoOfVUCardIWRecords; j++)
                    {
                        CVUCardIWRecord rec = new CVUCardIWRecord();
                        // The name code pages are stored but not used for decoding here, and both
                        // names are read with the process default encoding.
                        rec.HolderSurname.CodePage = Data[pointer++];
                        rec.HolderSurname.Name = System.Text.Encoding.Default.GetString(Data, pointer, 35).Trim(cTemp);
                        pointer += 35;
                        rec.HolderFirstNames.CodePage = Data[pointer++];
                        rec.HolderFirstNames.Name = System.Text.Encoding.Default.GetString(Data, pointer, 35).Trim(cTemp);
                        pointer += 35;
                        rec.FullCardNumber.CardType = (CEquipmentType.eEquipmentType)Data[pointer++];
                        rec.FullCardNumber.CardIssuingMemberState = (CNation.eNationNumeric)(Data[pointer++]);
                        rec.FullCardNumber.sCardNumber = System.Text.Encoding.Default.GetString(Data, pointer, 16).Trim(cTemp);
                        pointer += 16;

                        lTemp = ((Data[pointer++] & 0xff) << 24) +
                            ((Data[pointer++] & 0xff) << 16) +
                            ((Data[pointer++] & 0xff) << 8) +
                            (Data[pointer++] & 0xff);
                        rec.CardExpiryDate = RefTime.AddSeconds(lTemp);

                        lTemp = ((Data[pointer++] & 0xff) << 24) +
                            ((Data[pointer++] & 0xff) << 16) +
                            ((Data[pointer++] & 0xff) << 8) +
                            (Data[pointer++] & 0xff);

                        rec.CardInsertionTime = RefTime.AddSeconds(lTemp);

                        rec.VehicleOdometerValueAtInsertion = ((Data[pointer++] & 0xff) << 16) +
                            ((Data[pointer++] & 0xff) << 8) +
                            (Data[pointer++] & 0xff);

                        rec.CardSlotNumber = Data[pointer++];

                        lTemp = ((Data[pointer++] & 0xff) << 24) +
                            ((Data[pointer++] & 0xff) << 16) +
                            ((Data[pointer++] & 0xff) << 8) +
                            (Data[pointer++] & 0xff);
                        rec.CardWithdrawalTime = RefTime.AddSeconds(lTemp);

                        rec.VehicleOdometerValueAtWithdrawal = ((Data[pointer++] & 0xff) << 16) +
                            ((Data[pointer++] & 0xff) << 8) +
                            (Data[pointer++] & 0xff);

                        // These 19 bytes are passed over without being stored, which puts the
                        // cursor on the manual input flag.
                        pointer += 19;

                        rec.ManualInputFlag = Data[pointer++];

                        activityBlock.VUCardIWList.Add(rec);
                    }

                    // The two-byte activity change count follows the last insertion record, or
                    // directly follows the insertion count when that count is zero.
                    iTemp = ((Data[pointer++] & 0xff) << 8) +
                        (Data[pointer++] & 0xff);

                    activityBlock.NoOfActivityChanges = iTemp;

                    for (int j = 0; j < activityBlock.NoOfActivityChanges; j++)
                    {
                        TotVUActivityRecords++;
                        CActivityMode mode = new CActivityMode();

                        // dtMode receives the day's date only, and the time within the day is kept
                        // separately in TimeOfChange.
                        mode.dtMode = activityBlock.TimeReal;

                        iTemp = ((Data[pointer++] & 0xff) << 8) +
                            (Data[pointer++] & 0xff);

                        // The 16-bit word holds the slot in bit 15, the driving status in bit 14,
                        // the card status in bit 13, the activity in bits 12 and 11, and minutes
                        // since midnight in bits 10 to 0. For example, 0x0C3C gives slot 0,
                        // driving status 0, card status 0, activity 1 and 1084 minutes.
                        mode.Slot = (CActivityMode.eSlot)((iTemp & 0x8000) >> 15);
                        mode.DrivingStatus = (CActivityMode.eDrivingStatus)((iTemp & 0x4000) >> 14);
                        mode.DriverCardStatus = (CActivityMode.eDriverCardStatus)((iTemp & 0x2000) >> 13);
                        mode.ActivityMode = (CActivityMode.eActivityMode)((iTemp & 0x1800) >> 11);

                        // Minutes become seconds, so 1084 × 60 = 65040. The 11-bit mask caps the
                        // value at 2047 minutes before the multiplication.
                        long lTemp1 = iTemp & 0x07ff;
                        lTemp1 *= 60;
                        mode.TimeOfChange = lTemp1;
                        activityBlock.ActivityChangeList.Add(mode);
                    }

                    // The place record count is a single byte, unlike the two-byte counts on
                    // either side of it.
                    activityBlock.NoOfPlaceRecords = Data[pointer++];

                    // Each place record is 28 bytes: an 18-byte card number, a four-byte entry
                    // time kept as a raw count, the entry type, the country, the region and a
                    // three-byte odometer value.
                    for (int j = 0; j < activityBlock.NoOfPlaceRecords; j++)
                    {
                        TotVUPlaceRecords++;

                        CVUPlaceDailyWorkPeriodRecord placedwrec = new CVUPlaceDailyWorkPeriodRecord();

                        placedwrec.FullCardNumber.CardType = (CEquipmentType.eEquipmentType)Data[pointer++];
                        placedwrec.FullCardNumber.CardIssuingMemberState = (CNation.eNationNumeric)Data[pointer++];
                        placedwrec.FullCardNumber.sCardNumber = System.Text.Encoding.Default.GetString(Data, pointer, 16).Trim(cTemp);
                        pointer += 16;

                        placedwrec.PlaceRecord.EntryTime = ((Data[pointer++] & 0xff) << 24) +
                            ((Data[pointer++] & 0xff) << 16) +
                            ((Data[pointer++] & 0xff) << 8) +
                            (Data[pointer++] & 0xff);
                        placedwrec.PlaceRecord.EntryTypeDailyWorkPeriod = (CEntryTypeDailyWorkPeriod.eEntryTypeDailyWorkPeriod)Data[pointer++];
                        // The country follows the same rule as the registration nation, with 52 to
                        // 252 becoming RFU, and each branch moves the cursor by one byte.
                        if (Data[pointer] >= 52 && Data[pointer] <= 252)
                        {
                            placedwrec.PlaceRecord.DailyWorkPeriodCountry = CNation.eNationNumeric.RFU;
                            pointer++;
                        }
                        else
                        {
                            placedwrec.PlaceRecord.DailyWorkPeriodCountry = (CNation.eNationNumeric)Data[pointer++];
                        }
                        placedwrec.PlaceRecord.DailyWorkPeriodRegion = (CRegion.eRegionNumeric)Data[pointer++];
                        placedwrec.PlaceRecord.VehicleOdometerValue = ((Data[pointer++] & 0xff) << 16) +
                            ((Data[pointer++] & 0xff) << 8) +
                            (Data[pointer++] & 0xff);

                        activityBlock.VUPlaceDailyWorkPeriodList.Add(placedwrec);
                    }

                    // The specific condition count is two bytes. Each record is a four-byte raw
                    // entry time and a one-byte type, five bytes in all.
                    iTemp = ((Data[pointer++] & 0xff) << 8) +
                        (Data[pointer++] & 0xff);

                    activityBlock.NoOfSpecificConditionRecords = iTemp;

                    for (int j = 0; j < activityBlock.NoOfSpecificConditionRecords; j++)
                    {
                        CSpecificCondition rec = new CSpecificCondition();

                        rec.EntryTime = ((Data[pointer++] & 0xff) << 24) +
                           ((Data[pointer++] & 0xff) << 16) +
                           ((Data[pointer++] & 0xff) << 8) +
                           (Data[pointer++] & 0xff);
                        rec.SpecificConditionType = (CSpecificConditionType.eSpecificCondition)Data[pointer++];

                        activityBlock.SpecificConditionList.Add(rec);

                        TotVUSpecificConditionRecords++;
                    }

                    // Each day carries its own trailer, which is copied into that day's block with
                    // the same sizes and array rules as the other blocks.
                    if (bIsRussianFile)
                    {
                        Array.Copy(Data, pointer, activityBlock.NCMDataRussian, 0, ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN);
                        pointer += ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN;
                        Array.Copy(Data, pointer, activityBlock.SignatureRussian, 0, ZentaRio.VEH_SIGNATURE_RUSSIAN_LEN);
                        pointer += ZentaRio.VEH_SIGNATURE_RUSSIAN_LEN;

                        if (m_bIs2ndGenRussianFile)
                        {
                            pointer += 2 + 24; //Signed Object file Length [2Byte] + Signed object file [24 Byte]
                        }
                    }
                    else
                    {
                        Array.Copy(Data, pointer, activityBlock.Signature, 0, ZentaRio.MAX_SIGNATURE_SIZE);
                    }

                    // A day is added only after its trailer has been copied. If a day runs past
                    // the end of Data, it throws before being added, and the earlier days stay in
                    // ActivityList. The totals may already include records from the failed day.
                    ActivityList.Add(activityBlock);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Extract VU Speed data from the file
        /// </summary>
        /// <param name="ptrPointer">Pointer to Speed data</param>
        /// <param name="Data">Value</param>
        /// <param name="iLenDetailedSpeedBlock">Length of Overview Block</param>
        public void ExtractSpeed(int ptrPointer, byte[] Data, int iLenDetailedSpeedBlock, bool bIsRussianFile)
        {
            try
            {
                // Speed data is a two-byte block count, then for each block a four-byte begin time
                // and 60 one-byte speeds, 64 bytes per block. A count of 3 puts the trailer 2 +
                // 192 bytes after the start.
                int pointer = ptrPointer;
                DateTime RefTime = new DateTime(1970, 1, 1);

                DetailedSpeedBlock.NoOfSpeedBlocks = ((Data[pointer++] & 0xff) << 8) +
                    (Data[pointer++] & 0xff);

                for (int iCount = 0; iCount < DetailedSpeedBlock.NoOfSpeedBlocks; iCount++)
                {
                    CVUDetailedSpeed detailSpeed = new CVUDetailedSpeed();

                    long lTime = ((Data[pointer++] & 0xff) << 24) +
                        ((Data[pointer++] & 0xff) << 16) +
                        ((Data[pointer++] & 0xff) << 8) +
                        (Data[pointer++] & 0xff);

                    detailSpeed.SpeedBlockBeginDate = RefTime.AddSeconds(lTime);

                    // Each block receives 60 values from 0 to 255, added in data order.
                    for (int j = 0; j < 60; j++)
                    {
                        detailSpeed.SpeedsPerSecond.Add((int)Data[pointer++]);
                    }

                    DetailedSpeedBlock.VUDetailedSpeedBlockList.Add(detailSpeed);
                }

                // The trailer follows the last speed block, with the same sizes and copy rules as
                // the other blocks.
                if (bIsRussianFile)
                {
                    Array.Copy(Data, pointer, DetailedSpeedBlock.NCMDataRussian, 0, ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN);
                    pointer += ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN;

                    Array.Copy(Data, pointer, DetailedSpeedBlock.SignatureRussian, 0, ZentaRio.VEH_SIGNATURE_RUSSIAN_LEN);
                    pointer += ZentaRio.VEH_SIGNATURE_RUSSIAN_LEN;

                    if (m_bIs2ndGenRussianFile)
                    {
                        pointer += 2 + 24; //Signed Object file Length [2Byte] + Signed object file [24 Byte]
                    }
                }
                else
                {
                    Array.Copy(Data, pointer, DetailedSpeedBlock.Signature, 0, ZentaRio.MAX_SIGNATURE_SIZE);
                }
            }
            catch (Exception)
            {
                // The rethrow keeps the original exception and stack trace. Speed blocks added
                // before the failure stay in VUDetailedSpeedBlockList.
                throw;
            }
        }

        /// <summary>
        /// Extract VU Technical data from the file
        /// </summary>
        /// <param name="ptrPointer">Pointer to Data</param>
        /// <param name="Data">Value</param>
        /// <param name="iLenTechnicalBlock">Length of Overview Block</param>
        public void ExtractTechnical(int ptrPointer, byte[] Data, int iLenTechnicalBlock, bool bIsRussianFile)
        {
            // This reads the VU identification, the paired sensor and the calibration records,
            // then the trailer. An exception stops the reading and reaches the caller, except a code
            // page that the runtime cannot decode, which ends the reading quietly with the records
            // already added.
            try
            {
                int pointer = 0;							// Pointer Handler

                DateTime RefTime = new DateTime(1970, 1, 1);
                pointer = ptrPointer;
                char[] cTemp = { ' ', '\0' };

                // The manufacturer name and address each take a code page byte plus 35 bytes. Both
                // are read with the process default encoding, so their stored code pages are not
                // applied.
                TechnicalBlock.VUIdentification.VUManufacturerName.CodePage = Data[pointer++];
                TechnicalBlock.VUIdentification.VUManufacturerName.Name = System.Text.Encoding.Default.GetString(Data, pointer, 35).Trim(cTemp);
                pointer += 35;

                TechnicalBlock.VUIdentification.VUManufacturerAddress.CodePage = Data[pointer++];
                TechnicalBlock.VUIdentification.VUManufacturerAddress.Name = System.Text.Encoding.Default.GetString(Data, pointer, 35).Trim(cTemp);
                pointer += 35;

                TechnicalBlock.VUIdentification.VUPartNumber = System.Text.Encoding.Default.GetString(Data, pointer, 16).Trim(cTemp);
                pointer += 16;

                // The serial number is kept as 8 raw bytes, and Array.Copy needs VUSerialNumber to
                // already be an array of at least 8 bytes.
                Array.Copy(Data, pointer, TechnicalBlock.VUIdentification.VUSerialNumber, 0, 8);
                pointer += 8;

                TechnicalBlock.VUIdentification.VUSoftwareVersion = System.Text.Encoding.Default.GetString(Data, pointer, 4).Trim(cTemp);
                pointer += 4;

                // The software installation date comes before the manufacturing date, and each is
                // four bytes turned into a DateTime.
                long lSoftInstallDate = ((Data[pointer++] & 0xff) << 24) +
                    ((Data[pointer++] & 0xff) << 16) +
                    ((Data[pointer++] & 0xff) << 8) +
                    (Data[pointer++] & 0xff);

                TechnicalBlock.VUIdentification.SoftwareInstallationDate = RefTime.AddSeconds(lSoftInstallDate);

                long lManufacturingDate = ((Data[pointer++] & 0xff) << 24) +
                    ((Data[pointer++] & 0xff) << 16) +
                    ((Data[pointer++] & 0xff) << 8) +
                    (Data[pointer++] & 0xff);

                TechnicalBlock.VUIdentification.VUManufacturingDate = RefTime.AddSeconds(lManufacturingDate);

                TechnicalBlock.VUIdentification.VUApprovalNumber = System.Text.Encoding.Default.GetString(Data, pointer, 8).Trim(cTemp);
                pointer += 8;

                // The paired sensor comes after the 8-byte approval number. It holds 8 raw serial
                // bytes in an array that must already exist, an 8-byte approval number and a
                // four-byte first pairing date.
                Array.Copy(Data, pointer, TechnicalBlock.SensorPaired.SensorSerialNumber, 0, 8);
                pointer += 8;

                TechnicalBlock.SensorPaired.SensorApprovalNumber = System.Text.Encoding.Default.GetString(Data, pointer, 8).Trim(cTemp);
                pointer += 8;

                long lSensorInstallDateTime = ((Data[pointer++] & 0xff) << 24) +
                    ((Data[pointer++] & 0xff) << 16) +
                    ((Data[pointer++] & 0xff) << 8) +
                    (Data[pointer++] & 0xff);

                TechnicalBlock.SensorPaired.SensorPairingDateFirst = RefTime.AddSeconds(lSensorInstallDateTime);

                // The calibration count is one byte. Each record is 167 bytes, which is the sum of
                // the reads in the loop below.
                TechnicalBlock.NoOfVUCalibrationRecords = Data[pointer++];

                for (int iCount = 0; iCount < TechnicalBlock.NoOfVUCalibrationRecords; iCount++)
                {
                    CVUCalibrationRecord rec = new CVUCalibrationRecord();
                    rec.CalibrationPurpose = (CVUCalibrationRecord.eCalibrationPurpose)Data[pointer++];

                    // The workshop name and address use the code page lookup with the iFlag
                    // fallback, as the overview names do, and each moves the cursor 35 bytes.
                    rec.WorkshopName.CodePage = Data[pointer++];
                    byte[] bHeaderBytes = null;
                    string strTemp = "";
                    Encoding enc = GetEncodingValue(rec.WorkshopName.CodePage);

                    if (iFlag == 1)
                    {
                        rec.WorkshopName.Name = System.Text.Encoding.Default.GetString(Data, pointer, 35).Trim(cTemp);
                    }
                    else
                    {
                        strTemp = enc.GetString(Data, pointer, 35);
                        rec.WorkshopName.Name = strTemp.Trim(cTemp);
                    }
                    pointer += 35;


                    rec.WorkshopAddress.CodePage = Data[pointer++];
                    strTemp = "";
                    enc = GetEncodingValue(rec.WorkshopAddress.CodePage);

                    if (iFlag == 1)
                    {
                        rec.WorkshopAddress.Name = System.Text.Encoding.Default.GetString(Data, pointer, 35).Trim(cTemp);
                    }
                    else
                    {
                        strTemp = enc.GetString(Data, pointer, 35);
                        rec.WorkshopAddress.Name = strTemp.Trim(cTemp);
                    }
                    pointer += 35;

                    rec.WorkshopCardNumber.CardType = (CEquipmentType.eEquipmentType)Data[pointer++];
                    rec.WorkshopCardNumber.CardIssuingMemberState = (CNation.eNationNumeric)Data[pointer++];
                    rec.WorkshopCardNumber.sCardNumber = System.Text.Encoding.Default.GetString(Data, pointer, 16).Trim(cTemp);
                    pointer += 16;

                    long lWorkshopExpiryDate = ((Data[pointer++] & 0xff) << 24) +
                        ((Data[pointer++] & 0xff) << 16) +
                        ((Data[pointer++] & 0xff) << 8) +
                        (Data[pointer++] & 0xff);

                    rec.WorkshopExpiryDate = RefTime.AddSeconds(lWorkshopExpiryDate);

                    rec.VehicleIdentificationNumber = System.Text.Encoding.Default.GetString(Data, pointer, 17).Trim(cTemp);
                    pointer += 17;

                    // This is the same nation rule as in the overview: bytes 52 to 252 become RFU,
                    // and the cursor moves one byte after the if.
                    if (Data[pointer] >= 52 && Data[pointer] <= 252)
                    {
                        rec.VehicleRegistrationIdentification.vehicleRegistrationNation = CNation.eNationNumeric.RFU;
                    }
                    else
                    {
                        rec.VehicleRegistrationIdentification.vehicleRegistrationNation =
                            (CNation.eNationNumeric)Data[pointer];
                    }
                    pointer++;

                    // The registration number is decoded with its code page, then turned into
                    // UTF-16 bytes and rebuilt by the loop below.
                    rec.VehicleRegistrationIdentification.vehicleRegistrationNumber.CodePage = Data[pointer];
                    pointer++;
                    int i = 0;
                    int iInner = 0;
                    int iOld = pointer;
                    strTemp = "";
                    byte[] abResult = new byte[26];
                    enc = GetEncodingValue(rec.VehicleRegistrationIdentification.vehicleRegistrationNumber.CodePage);

                    if (iFlag == 1)
                    {
                        rec.VehicleRegistrationIdentification.vehicleRegistrationNumber.VehicleRegNumber = System.Text.Encoding.Default.GetString(Data, pointer, 13).Trim(cTemp);
                    }
                    else
                    {
                        strTemp = enc.GetString(Data, iOld, 13);
                        bHeaderBytes = System.Text.Encoding.Unicode.GetBytes(strTemp);

                        // The loop walks the 26 UTF-16 bytes of the 13 decoded characters and
                        // drops zero bytes at even indexes. For example, "ABC" plus 10 NULs keeps
                        // 41 00 42 00 43 00 and ten zero bytes, and those 16 bytes decode to "ABC"
                        // and five NULs, which the trim removes. Space padding has a non-zero low
                        // byte and passes through whole.
                        while (i < 26)
                        {
                            if (bHeaderBytes[i] == 0 && i % 2 == 0)
                            {
                                i++;
                            }
                            else
                            {
                                abResult[iInner] = bHeaderBytes[i];
                                i++;
                                iInner++;
                            }
                        }
                        rec.VehicleRegistrationIdentification.vehicleRegistrationNumber.VehicleRegNumber = System.Text.Encoding.Unicode.GetString(abResult, 0, iInner).Trim(cTemp);
                    }
                    pointer += 13;

                    // Three two-byte values follow: the characteristic constant, the recording
                    // equipment constant and the tyre circumference, each from 0 to 65535.
                    long it = 0;
                    it = ((Convert.ToInt64(Data[pointer++]) & 0xff) << 8) +
                        (Convert.ToInt64(Data[pointer++]) & 0xff);

                    rec.VehicleCharacteristicConstant =
                        Convert.ToInt32(it);

                    it = 0;
                    it = ((Convert.ToInt64(Data[pointer++]) & 0xff) << 8) +
                        (Convert.ToInt64(Data[pointer++]) & 0xff);

                    rec.ConstantOfRecordingEquipment = Convert.ToInt32(it);

                    it = 0;
                    it = ((Convert.ToInt64(Data[pointer++]) & 0xff) << 8) +
                        (Convert.ToInt64(Data[pointer++]) & 0xff);

                    rec.TyreCircumference = Convert.ToInt32(it);

                    // The tyre size is a 15-byte text field, and the one-byte authorised speed
                    // follows it.
                    rec.TyreSize = System.Text.Encoding.Default.GetString(Data, pointer, 15).Trim(cTemp);
                    pointer += 15;

                    rec.AuthorisedSpeed = Data[pointer++];

                    long olt = 0;
                    // The old and new odometer values are three bytes each, so each lies between 0
                    // and 16777215.
                    olt = ((Data[pointer++] & 0xff) << 16) +
                        ((Data[pointer++] & 0xff) << 8) +
                        (Data[pointer++] & 0xff);

                    rec.OldOdometerValue = (int)olt;

                    olt = 0;
                    olt = ((Data[pointer++] & 0xff) << 16) +
                        ((Data[pointer++] & 0xff) << 8) +
                        (Data[pointer++] & 0xff);

                    rec.NewOdometerValue = (int)olt;

                    // Three four-byte times close the record: the old time value, the new time
                    // value and the next calibration date, in that order.
                    long lTimeOldValue = ((Data[pointer++] & 0xff) << 24) +
                        ((Data[pointer++] & 0xff) << 16) +
                        ((Data[pointer++] & 0xff) << 8) +
                        (Data[pointer++] & 0xff);

                    rec.OldTimeValue = RefTime.AddSeconds(lTimeOldValue);

                    long lTimeNewValue = ((Data[pointer++] & 0xff) << 24) +
                        ((Data[pointer++] & 0xff) << 16) +
                        ((Data[pointer++] & 0xff) << 8) +
                        (Data[pointer++] & 0xff);

                    rec.NewTimeValue = RefTime.AddSeconds(lTimeNewValue);

                    long lNextCalDate = ((Data[pointer++] & 0xff) << 24) +
                        ((Data[pointer++] & 0xff) << 16) +
                        ((Data[pointer++] & 0xff) << 8) +
                        (Data[pointer++] & 0xff);

                    rec.NextCalibrationDate = RefTime.AddSeconds(lNextCalDate);

                    TechnicalBlock.VUCalibrationList.Add(rec);
                }

                // The trailer after the last calibration record is copied with the same sizes and
                // rules as the other blocks.
                if (bIsRussianFile)
                {
                    Array.Copy(Data, pointer, TechnicalBlock.NCMDataRussian, 0, ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN);
                    pointer += ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN;

                    Array.Copy(Data, pointer, TechnicalBlock.SignatureRussian, 0, ZentaRio.VEH_SIGNATURE_RUSSIAN_LEN);
                    pointer += ZentaRio.VEH_SIGNATURE_RUSSIAN_LEN;

                    if (m_bIs2ndGenRussianFile)
                    {
                        pointer += 2 + 24; //Signed Object file Length [2Byte] + Signed object file [24 Byte]
                    }
                }
                else
                {
                    Array.Copy(Data, pointer, TechnicalBlock.Signature, 0, ZentaRio.MAX_SIGNATURE_SIZE);
                }
            }
            catch (NotSupportedException)
            {
            }
        }

        /// <summary>
        /// Get Appropriate Encoding 
        /// </summary>
        /// <param name="iCodepage"> Codepage</param>
        /// <returns></returns>
        public Encoding GetEncodingValue(int iCodepage)
        {
            // iFlag is cleared first, so only the default branch leaves it at 1.
            iFlag = 0;
            Encoding enc;
            // Each listed code page byte maps to the code page number or name in its case. Any
            // other value, including 0x00, 0x04 and 0x06, falls back to the default branch.
            switch (iCodepage)
            {
                case 0x01:
                    enc = System.Text.Encoding.GetEncoding(1252);
                    break;
                case 0x02:
                    enc = System.Text.Encoding.GetEncoding(28592);
                    break;
                case 0x03:
                    enc = System.Text.Encoding.GetEncoding(28593);
                    break;
                case 0x05:
                    enc = System.Text.Encoding.GetEncoding(28595);
                    break;
                case 0x07:
                    enc = System.Text.Encoding.GetEncoding(28597);
                    break;
                case 0x09:
                    enc = System.Text.Encoding.GetEncoding(28599);
                    break;
                case 0x0d:
                    enc = System.Text.Encoding.GetEncoding(28603);
                    break;
                case 0x0f:
                    enc = System.Text.Encoding.GetEncoding(28605);
                    break;
                case 0x10:
                    enc = System.Text.Encoding.GetEncoding(1250);
                    break;
                case 0x50:
                    enc = System.Text.Encoding.GetEncoding("koi8-r");
                    break;
                case 0x55:
                    enc = System.Text.Encoding.GetEncoding("koi8-u");
                    break;
                default:
                    // The fallback makes the callers decode with Encoding.Default directly. That
                    // gives the same text as decoding with the returned encoding.
                    enc = System.Text.Encoding.Default;
                    iFlag = 1;
                    break;
            }
            return enc;
        }

        /// <summary>
        /// Returns a new array of count bytes taken from Data at offset. Array.Copy throws if that
        /// range runs past the end of Data, or if count is negative.
        /// </summary>
        private static byte[] CopyBytes(byte[] Data, int offset, int count)
        {
            byte[] abResult = new byte[count];
            Array.Copy(Data, offset, abResult, 0, count);
            return abResult;
        }
    }
}
