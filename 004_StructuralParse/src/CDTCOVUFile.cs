/*
 * Walks a vehicle unit download held in a byte array once from start to end, finding each block
 * that begins with the tag byte 0x76 and recording where its content starts, where its trailing
 * region starts and how long it is, so later code can reach the blocks through the public pointer
 * and length properties. GetVUFileType runs first and sets the two Russian-file flags, which
 * StructuralParse uses both to decide what a 0x81 tag means and how many trailing bytes follow
 * each block. For the data blocks the code reads no block length from the data; it derives one by
 * skipping fixed fields and multiplying each record count found in the data by a record length
 * constant. While stepping over the technical block, the calibration records are also copied into
 * per-record arrays. The outcome is an eParseStatus code, which is eValid only when the walk ends
 * exactly on the last byte and an overview block was seen.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Resources;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Diagnostics;
using BRARERIX.Library.Security.Client;
using ZentaRio;

namespace StructuralParse
{
    public class CDTCOVUFile
    {
        /// <summary>
        /// Record sizes in bytes, used by StructuralParse to step over a counted run of records.
        /// For example, a count byte of 3 followed by fault records advances the position by 1 + 3
        /// * 82 = 247 bytes.
        /// </summary>
        public const int LENGTH_OF_VU_COMPANY_LOCK_RECORD = 98;
        public const int LENGTH_OF_VU_CONTROL_ACTIVITY_RECORD = 31;
        private const int LENGTH_OF_VU_CARD_IW_RECORD = 129;
        private const int LENGTH_OF_VU_PLACE_DAILY_WORK_PERIOD_RECORD = 28;
        private const int LENGTH_OF_VU_SPECIFIC_CONDITION_RECORD = 5;
        private const int LENGTH_OF_VU_FAULT_RECORD = 82;
        private const int LENGTH_OF_VU_EVENT_RECORD = 83;
        private const int LENGTH_OF_VU_OVERSPEEDING_EVENT_RECORD = 31;
        private const int LENGTH_OF_VU_TIME_ADJUSTMENT_RECORD = 98;
        private const int LENGTH_OF_VU_DETAILED_SPEED_BLOCK = 64;
        private const int LENGTH_OF_VU_CALIBRATION_RECORD = 167;
        private const int MAX_NUMBER_OF_COMPANY_LOCKS = 20;
        private const int MAX_NUMBER_OF_CONTROLS = 20;
        private const int MAX_NUMBER_OF_ACTIVITY_CHANGES_PER_DAY = 1440;
        private const int MAX_PULSES_PER_KM = 64255;
        private const int MAX_TYRE_CIRCUMFERENCE = 8031;


        /// <summary>
        /// Offsets into the parsed array. Except for the first activity block, each points just
        /// past the two tag bytes, at the first content byte of its block.
        /// </summary>
        int iPtrOverviewBlock;
        int iPtrFirstActivityBlock;

        int iPtrEventsFaultsBlock;
        int iPtrDetailedSpeedBlock;
        int iPtrTechnicalBlock;

        /// <summary>
        /// Each length runs from the block's pointer up to the end of its trailing region, so
        /// pointer plus length is the offset of the next byte after the block.
        /// </summary>
        int iLengthOfOverviewBlock;
        int iLengthOfEventsFaultsBlock;
        int iLengthOfDetailedSpeedBlock;
        int iLengthOfTechnicalBlock;

        /// <summary>
        /// Set by GetVUFileType at the start of every StructuralParse call. The second flag is only
        /// ever true together with the first.
        /// </summary>
        bool m_bIsRussianFile;
        bool m_bIs2ndGenRussianFile;

        /// <summary>
        /// Offset where each block's trailing region starts, that is, the position reached after
        /// the block's counted records and before the fixed trailing skip.
        /// </summary>
        int iPtrOverviewBlockSignature;
        int iPtrEventsFaultsBlockSignature;
        int iPtrDetailedSpeedBlockSignature;
        int iPtrTechnicalBlockSignature;

        /// <summary>
        /// Set when a block of that kind is found, so a second block with the same tag returns the
        /// matching duplicate status. Activity and certificate tags differ: any number of activity
        /// blocks is accepted, and only the two certificate blocks are checked for duplicates
        /// besides the four named data blocks.
        /// </summary>
        bool bOverviewBlock;
        bool bActivityBlock;
        bool bEventsFaultsBlock;
        bool bDetailedSpeedBlock;
        bool bTechnicalBlock;
        bool bKeyCertBlock;
        bool bCACertBlock;

        /// <summary>
        /// Filled by StructuralParse with three integers per activity block, in file order: the
        /// content start, the trailing region start and the length from content start to block end.
        /// </summary>
        ArrayList ActivityPointerList;
        int iPtrVUCompanyLocksData;
        public int iPtrVUControlActivityData;
        /// <summary>
        /// Counts every activity block found; it is incremented but not read in the code shown
        /// here.
        /// </summary>
        int iNumActivityBlocks;
        ClientSecurity3 m_oClientSecurity3;
        bool m_bDataActivities;
        bool m_bEventsFaults;
        bool m_bTechnicalBlock;
        bool m_bDetailedSpeed;
        string m_sVIN;
        string m_sVRN;
        CNation.eNationNumeric m_RegistrationNation;
        CVehicleUnit m_objVehicleUnit;

        /// <summary>
        /// Per calibration record values, one entry per record, allocated and filled only when a
        /// technical block is parsed. Each array's length equals yNoOfVUCalibrationRecord.
        /// </summary>
        string[] sWorkShopName;
        string[] sWorkShopAddress;
        string[] sWorkShopCardNumber;
        string[] sTyreSize;
        DateTime[] dWorkShopCardExpirydate;
        int[] iVehicleCharacteristicConstant;
        int[] ikConstantOfRecordingEquipment;
        int[] ilTyreCircumference;
        int[] iAuthorisedSpeed;
        int[] iOldOdometerValue;
        int[] iNewOdometerValue;
        byte yNoOfVUCalibrationRecord;
        byte[] ycalibrationPurpose;
        DateTime[] dOldTimeValue;
        DateTime[] dNewTimeValue;
        DateTime[] dNextCalibrationDate;

        public int PtrOverviewBlock
        {
            get
            {
                return iPtrOverviewBlock;
            }
        }

        /// <summary>
        /// Unlike the other block pointers, this one holds the offset of the 0x76 tag of the first
        /// activity block, not the byte after the tag.
        /// </summary>
        public int PtrFirstActivityBlock
        {
            get
            {
                return iPtrFirstActivityBlock;
            }
        }

        public int PtrEventsFaultsBlock
        {
            get
            {
                return iPtrEventsFaultsBlock;
            }
        }

        public int PtrDetailedSpeedBlock
        {
            get
            {
                return iPtrDetailedSpeedBlock;
            }
        }

        public int PtrTechnicalBlock
        {
            get
            {
                return iPtrTechnicalBlock;
            }
        }

        public int LengthOfOverviewBlock
        {
            get
            {
                return iLengthOfOverviewBlock;
            }
        }

        public int LengthOfEventsFaultsBlock
        {
            get
            {
                return iLengthOfEventsFaultsBlock;
            }
        }

        public int LengthOfDetailedSpeedBlock
        {
            get
            {
                return iLengthOfDetailedSpeedBlock;
            }
        }

        public int LengthOfTechnicalBlock
        {
            get
            {
                return iLengthOfTechnicalBlock;
            }
        }

        /// <summary>
        /// These four expose fixed record sizes so callers can index into the events and faults
        /// block using the pointers above.
        /// </summary>
        public int LengthOfFaultRecord
        {
            get
            {
                return LENGTH_OF_VU_FAULT_RECORD;
            }
        }

        public int LengthOfEventRecord
        {
            get
            {
                return LENGTH_OF_VU_EVENT_RECORD;
            }
        }

        public int LengthOfOverSpeedingEventRecord
        {
            get
            {
                return LENGTH_OF_VU_OVERSPEEDING_EVENT_RECORD;
            }
        }

        public int LengthOfTimeAdjustmentRecord
        {
            get
            {
                return LENGTH_OF_VU_TIME_ADJUSTMENT_RECORD;
            }
        }

        /// <summary>
        /// Valid only after StructuralParse or GetVUFileType has run on the current array.
        /// </summary>
        public bool IsRussianFile
        {
            get
            {
                return m_bIsRussianFile;
            }
        }

        public bool Is2ndGenRussianFile
        {
            get
            {
                return m_bIs2ndGenRussianFile;
            }
        }
        /// <summary>
        /// Starts with all requested-block flags off, an empty vehicle unit object and an empty
        /// activity pointer list.
        /// </summary>
        public CDTCOVUFile()
        {
            m_bDataActivities = false;
            m_bEventsFaults = false;
            m_bDetailedSpeed = false;
            m_bTechnicalBlock = false;
            m_bDetailedSpeed = false;
            m_objVehicleUnit = new CVehicleUnit();
            ActivityPointerList = new ArrayList();
        }



        /// <summary>
        /// These four flags are only stored and returned here; StructuralParse neither reads nor
        /// sets them.
        /// </summary>
        public bool DataActivities
        {
            get
            {
                return m_bDataActivities;
            }

            set
            {
                m_bDataActivities = value;
            }
        }


        public bool EventsFaults
        {
            get
            {
                return m_bEventsFaults;
            }

            set
            {
                m_bEventsFaults = value;
            }
        }

        public bool TechnicalBlock
        {
            get
            {
                return m_bTechnicalBlock;
            }

            set
            {
                m_bTechnicalBlock = value;
            }
        }

        public bool DetailedSpeed
        {
            get
            {
                return m_bDetailedSpeed;
            }

            set
            {
                m_bDetailedSpeed = value;
            }
        }
      

        public string VIN
        {
            get
            {
                return m_sVIN;
            }

            set
            {
                m_sVIN = value;
            }
        }
        public string VRN
        {
            get
            {
                return m_sVRN;
            }

            set
            {
                m_sVRN = value;
            }
        }

        public CNation.eNationNumeric RegistrationNation
        {
            get
            {
                return m_RegistrationNation;
            }

            set
            {
                m_RegistrationNation = value;
            }
        }

        public CVehicleUnit objVehicleUnit
        {
            get
            {
                return m_objVehicleUnit;
            }

            set
            {
                m_objVehicleUnit = value;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so entries read by callers come in groups of
        /// three per activity block as StructuralParse adds them.
        /// </summary>
        public ArrayList ActivityPointers
        {
            get
            {
                return ActivityPointerList;
            }
        }
       

        /**
        * FunctionName	:	StructuralParse
        * Description	:	First traversal of the DDD file to structurally parse the file.
        *                     Records the pointers and lengths of the blocks found and validates the integrity of the file.
        *                     Searches for the tag byte 0x76 and examines the byte after it:
        *                       0x01 (or 0x81 in a 1st generation Russian file) - overview block.
        *                       0x02 - activity block.
        *                       0x03 - events and faults block.
        *                       0x04 - detailed speed block.
        *                       0x05 - technical data block.
        *                       0x81 / 0x82 in a 2nd generation Russian file - key / CA certificate block.
        *                     Any other byte is skipped.
        * Inputs	:	byte array data for processing
        * Returns	:	eValid, if the file is valid.
        *                   The parse error, otherwise.
        */
        public eParseStatus StructuralParse(byte[] byteArray)
        {

            // The scan position. Each branch below moves it past a whole block, or by one byte
            // when no block starts here.
            int iByte;  // current byte being read
            // NUL padding and spaces are removed from both ends of the text fields read out of
            // calibration records.
            char[] charsToTrim = { '\0', ' ' };
            iByte = 0;
            byte[] frameData;

            frameData = byteArray;

            m_bIsRussianFile = false;
            m_bIs2ndGenRussianFile = false;

            // Must run before the loop, because the two flags decide whether a 0x81 tag is an
            // overview or a key certificate block and whether each block's trailer is 102, 128 or
            // 128 bytes long.
            GetVUFileType(byteArray); 
            try
            {

                // Reading frameData[iByte + 1] on the last byte throws, and the catch below turns
                // that into ePrematureEndOfFile, as it does for any count that runs the position
                // past the array.
                while (iByte < frameData.Length)
                {
                    // Bytes that are not 0x76, and 0x76 followed by an unrecognised byte, are
                    // stepped over one at a time, so stray bytes between blocks do not stop the
                    // scan.
                    if (frameData[iByte] == 0x76)    // "possible start of next block"
                    {
                        // In a first generation Russian file the overview tag is 0x76 0x81; in a
                        // second generation one 0x81 is left to the key certificate branch further
                        // down.
                        if (frameData[iByte + 1] == 0x01 || (frameData[iByte + 1] == 0x81 && !m_bIs2ndGenRussianFile))
                        {            // We really have the overview block:
                            if (bOverviewBlock)
                            {
                                return eParseStatus.eDuplicateOverviewBlock;
                            }
                            else
                            {
                                bOverviewBlock = true;
                            }
                            iByte += 2;


                            // Content start of the overview block; its length is taken from here
                            // to the end of the trailer.
                            iPtrOverviewBlock = iByte;
                            // A first generation Russian overview starts with two variable length
                            // fields, each prefixed by a two-byte big-endian length. For example,
                            // length bytes 0x00 0x10 give 16, and the position moves by 16 + 2 =
                            // 18 bytes.
                            if ((m_bIsRussianFile) && (!m_bIs2ndGenRussianFile))
                            {
                                int iLengthByte = frameData[iByte];
                                Int32 iCardNumEmbossFieldLength = ((iLengthByte & 0xFF) << 8);
                                iLengthByte = frameData[iByte + 1];
                                iCardNumEmbossFieldLength += (iLengthByte & 0xFF);
                                iByte = iByte + iCardNumEmbossFieldLength + 2;


                                iLengthByte = frameData[iByte];
                                Int32 iControllingBodyNameLength = ((iLengthByte & 0xFF) << 8);
                                iLengthByte = frameData[iByte + 1];
                                iControllingBodyNameLength += (iLengthByte & 0xFF);
                                iByte = iByte + iControllingBodyNameLength + 2;

                                // A fixed 103 bytes follow the two variable fields before the
                                // company lock count.
                                iByte = iByte + 103;
                            }
                            else
                            {
                                // All other files have a fixed 491 bytes before the company lock
                                // count.
                                iByte = iByte + 491;
                            }


                            // Single-byte counts, so at most 255 company locks and 255 control
                            // activities can be stepped over. For example, 2 locks and 1 control
                            // advance the position by 1 + 196 and then 1 + 31 bytes.
                            int iNumCompanyLocks = frameData[iByte];

                            iByte = iByte + (1 + (iNumCompanyLocks * LENGTH_OF_VU_COMPANY_LOCK_RECORD));

                            int iNumControlActivities = frameData[iByte];

                            iByte = iByte + (1 + (iNumControlActivities * LENGTH_OF_VU_CONTROL_ACTIVITY_RECORD));
                            // The trailer after the records is skipped by the same rule in every
                            // block: 38 + 64 = 102 bytes in a first generation Russian file, 102 +
                            // 26 = 128 in a second generation one, and 128 otherwise.
                            iPtrOverviewBlockSignature = iByte;
                            if (m_bIsRussianFile)
                            {
                                iByte = iByte + (38);
                                iByte = iByte + LENGTH_OF_VU_DETAILED_SPEED_BLOCK;
                                if (m_bIs2ndGenRussianFile)
                                {
                                    iByte = iByte + 26;
                                }
                            }
                            else
                            {
                                iByte = iByte + (128);
                            }
                            // Worked example for a non-Russian file with no locks or controls: 491
                            // + 1 + 1 + 128 gives an overview length of 621.
                            iLengthOfOverviewBlock = iByte - iPtrOverviewBlock;
                        }
                        else if (frameData[iByte + 1] == 0x02)
                        {    // We really have the first activity block:
                            if (!bActivityBlock)
                            {
                                // Only the first activity block sets this pointer; later activity
                                // blocks are recorded only in ActivityPointerList.
                                iPtrFirstActivityBlock = iByte;
                                bActivityBlock = true;
                            }
                            iNumActivityBlocks++;
                            iByte += 2;

                            // Content start of this activity block; it is the first of the three
                            // list entries and the base for the length added below.
                            int iTempByte = iByte;

                            ActivityPointerList.Add(iTempByte);

                            // Seven fixed bytes precede the first record count.
                            iByte = iByte + (7);

                            // Two-byte big-endian counts, unlike the single-byte counts of the
                            // other blocks. For example, 0x01 0x02 gives 258 records.
                            int iLen = ((frameData[iByte] & 0xff) << 8) + (frameData[iByte + 1] & 0xff);
                            iByte = iByte + 2 + (iLen * LENGTH_OF_VU_CARD_IW_RECORD);

                            // Each activity change takes two bytes.
                            int iActivityCount = ((frameData[iByte] & 0xff) << 8) + (frameData[iByte + 1] & 0xff);
                            iByte = iByte + 2 + (iActivityCount * 2);

                            // Worked example with 2 card records, 100 changes, 1 place record and
                            // no specific conditions: 7 + 2 + 258 + 2 + 200 + 1 + 28 + 2 + 0 = 500
                            // bytes before the trailer.
                            int iNumPlaceRecords = frameData[iByte];

                            iByte = iByte + 1 + (iNumPlaceRecords * LENGTH_OF_VU_PLACE_DAILY_WORK_PERIOD_RECORD);

                            int iSpecificConditionRecordLength = ((frameData[iByte] & 0xff) << 8) + (frameData[iByte + 1] & 0xff);
                            iByte = iByte + 2 + (iSpecificConditionRecordLength * LENGTH_OF_VU_SPECIFIC_CONDITION_RECORD);


                            // Second list entry: the start of this activity block's trailer.
                            ActivityPointerList.Add(iByte);


                            if (m_bIsRussianFile)
                            {
                                iByte = iByte + 38;
                                iByte = iByte + LENGTH_OF_VU_DETAILED_SPEED_BLOCK;
                                if (m_bIs2ndGenRussianFile)
                                {
                                    iByte = iByte + 26;
                                }
                            }
                            else
                            {
                                iByte = iByte + 128;
                            }
                            // Third list entry: content length plus trailer. In the example above,
                            // a non-Russian file gives 500 + 128 = 628.
                            int iActivityLength = iByte - iTempByte;
                            ActivityPointerList.Add(iActivityLength);

                        }
                        else if (frameData[iByte + 1] == 0x03)
                        {    // We really have the events and faults block:
                            // Only one events and faults block is allowed; a second returns
                            // immediately, leaving pointers for blocks found so far set.
                            if (bEventsFaultsBlock)
                            {
                                return eParseStatus.eDuplicateEventsFaultsBlock;
                            }
                            else
                            {
                                bEventsFaultsBlock = true;
                            }
                            iByte += 2;

                            iPtrEventsFaultsBlock = iByte;

                            // Single-byte counts for faults and events, each followed by its
                            // fixed-size records.
                            int iFaultRecSize = frameData[iByte];

                            iByte = iByte + 1 + (iFaultRecSize * LENGTH_OF_VU_FAULT_RECORD);

                            int iEventRecSize = frameData[iByte];

                            iByte = iByte + 1 + (iEventRecSize * LENGTH_OF_VU_EVENT_RECORD);


                            // Nine fixed bytes sit between the event records and the overspeeding
                            // event count.
                            iByte = iByte + 9;

                            // For example, 2 overspeeding events and 1 time adjustment advance the
                            // position by 1 + 62 and then 1 + 98 bytes.
                            int iNumOverSpeedingEvents = frameData[iByte];
                            iByte = iByte + 1 + (iNumOverSpeedingEvents * LENGTH_OF_VU_OVERSPEEDING_EVENT_RECORD);

                            int iTimeAdjustmentRec = frameData[iByte];
                            iByte = iByte + 1 + (iTimeAdjustmentRec * LENGTH_OF_VU_TIME_ADJUSTMENT_RECORD);



                            iPtrEventsFaultsBlockSignature = iByte;
                            if (m_bIsRussianFile)
                            {
                                iByte = iByte + (38);
                                iByte = iByte + LENGTH_OF_VU_DETAILED_SPEED_BLOCK;
                                if (m_bIs2ndGenRussianFile)
                                {
                                    iByte = iByte + 26;
                                }
                            }
                            else
                            {
                                iByte = iByte + (128);
                            }
                            // Covers the fault, event, overspeeding and time adjustment runs plus
                            // the trailer.
                            iLengthOfEventsFaultsBlock = iByte - iPtrEventsFaultsBlock;
                        }
                        else if (frameData[iByte + 1] == 0x04)
                        {    // We really have the detailed speed block:
                            if (bDetailedSpeedBlock)
                            {
                                return eParseStatus.eDuplicateDetailedSpeedBlock;
                            }
                            else
                            {
                                bDetailedSpeedBlock = true;
                            }
                            iByte += 2;

                            iPtrDetailedSpeedBlock = iByte;

                            // Two-byte big-endian count of speed blocks, each 64 bytes. For
                            // example, 0x00 0x0A gives 10 blocks and moves the position by 2 +
                            // 640.
                            int iSpeedBlockRec = ((frameData[iByte] & 0xff) << 8) + (frameData[iByte + 1] & 0xff);
                            iByte = iByte + 2 + (iSpeedBlockRec * LENGTH_OF_VU_DETAILED_SPEED_BLOCK);


                            iPtrDetailedSpeedBlockSignature = iByte;
                            if (m_bIsRussianFile)
                            {
                                iByte = iByte + (38);
                                iByte = iByte + LENGTH_OF_VU_DETAILED_SPEED_BLOCK;
                                if (m_bIs2ndGenRussianFile)
                                {
                                    iByte = iByte + 26;
                                }
                            }
                            else
                            {
                                iByte = iByte + (128);
                            }
                            // With 10 speed blocks in a non-Russian file this gives 642 + 128 =
                            // 770.
                            iLengthOfDetailedSpeedBlock = iByte - iPtrDetailedSpeedBlock;

                        }
                        else if (frameData[iByte + 1] == 0x05)
                        {    // We really have the technical data block:
                            // Besides measuring the technical block, this branch reads every
                            // calibration record into the arrays declared above, replacing any
                            // values from an earlier technical block.
                            if (bTechnicalBlock)
                            {
                                return eParseStatus.eDuplicateTechnicalBlock;
                            }
                            else
                            {
                                bTechnicalBlock = true;
                            }
                            iByte += 2;
                            iPtrTechnicalBlock = iByte;
                            
                            // 8 bytes for VUSerial and VUInstallReferenceNumber 
                            // 128 bytes for VUPartNumberAndSoftwareVersionAndFSoftwareInstallationDate and 
                            // VUManufacturingDate in that order

                            iByte = iByte + 136;


                            // Single-byte calibration record count; zero gives empty arrays and an
                            // empty loop.
                            byte iNum = frameData[iByte];
                            yNoOfVUCalibrationRecord = iNum;
                            ycalibrationPurpose = new Byte[iNum];  //1 byte 

                            sWorkShopAddress = new String[iNum]; // 35 bytes
                            sWorkShopName = new String[iNum]; // 35 bytes
                            sWorkShopCardNumber = new String[iNum];
                            dWorkShopCardExpirydate = new DateTime[iNum];

                            // Cursor for calibration records. It starts on the count byte, so each
                            // field offset below includes a +1 to step past it, and it moves 167
                            // bytes per record.
                            int iTempByte = iByte;
                            iVehicleCharacteristicConstant = new int[iNum];
                            ikConstantOfRecordingEquipment = new int[iNum];
                            ilTyreCircumference = new int[iNum];
                            iAuthorisedSpeed = new int[iNum];

                            sTyreSize = new string[iNum];
                            iOldOdometerValue = new int[iNum];
                            iNewOdometerValue = new int[iNum];
                            dOldTimeValue = new DateTime[iNum];
                            dNewTimeValue = new DateTime[iNum];
                            dNextCalibrationDate = new DateTime[iNum];
                            int offset = 0;



                            for (int i = 0; i < iNum; i++)
                            {
                                // First byte of the record.
                                ycalibrationPurpose[i] = frameData[iTempByte + 1];
                                offset = 0;
                                // Text fields are decoded with Encoding.Default, so the characters
                                // produced depend on the platform's default encoding, and padding
                                // is trimmed from both ends.
                                sWorkShopName[i] = System.Text.Encoding.Default.GetString(frameData, iTempByte + 1 + 2, 34).Trim(charsToTrim);
                                sWorkShopAddress[i] = System.Text.Encoding.Default.GetString(frameData, iTempByte + 1 + 36 + 2, 34).Trim(charsToTrim);
                                sWorkShopCardNumber[i] = System.Text.Encoding.Default.GetString(frameData, iTempByte + 1 + 36 + 36 + 3, 15).Trim(charsToTrim);
                                offset = 0;
                                // Four bytes read big-endian and added as seconds to 1970-01-01
                                // 00:00. For example, bytes 0x00 0x00 0x0E 0x10 give 3600 seconds,
                                // which is 01:00 on that day.
                                offset = ((frameData[iTempByte + 36 + 36 + 18 + 1 + 1] & 0xff) << 24) + ((frameData[iTempByte + 36 + 36 + 18 + 1 + 2] & 0xff) << 16) + ((frameData[iTempByte + 36 + 36 + 18 + 1 + 3] & 0xff) << 8) + (frameData[iTempByte + 36 + 36 + 18 + 1 + 4] & 0xff);
                                dWorkShopCardExpirydate[i] = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                                dWorkShopCardExpirydate[i] = dWorkShopCardExpirydate[i].AddSeconds(offset);

                                // Two-byte big-endian values. For example, bytes 0x1F 0x5F give
                                // 8031.
                                iVehicleCharacteristicConstant[i] = ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 1 + 1] & 0xff) << 8) + (frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 1 + 2] & 0xff);
                                ikConstantOfRecordingEquipment[i] = ((frameData[iTempByte + 1 + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 1] & 0xff) << 8) + (frameData[iTempByte + 1 + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2] & 0xff);
                                ilTyreCircumference[i] = ((frameData[iTempByte + 1 + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 1] & 0xff) << 8) + (frameData[iTempByte + 1 + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2] & 0xff);
                                sTyreSize[i] = System.Text.Encoding.Default.GetString(frameData, iTempByte + 1 + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 1, 14).Trim(charsToTrim);
                                // A single byte, so the value stays within 0 to 255.
                                iAuthorisedSpeed[i] = frameData[iTempByte + 1 + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 1];
                      
                                // Three-byte big-endian odometer values. For example, bytes 0x01
                                // 0x00 0x00 give 65536.
                                iOldOdometerValue[i] = ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 1] & 0xff) << 16) + ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 2] & 0xff) << 8) + (frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 3] & 0xff);
                                iNewOdometerValue[i] = ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 3 + 1] & 0xff) << 16) + ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 3 + 2] & 0xff) << 8) + (frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 3 + 3] & 0xff);
                                offset = 0;
                                // The old time, new time and next calibration date below are read
                                // the same way as the expiry date: four big-endian bytes counted
                                // as seconds from 1970-01-01.
                                offset = ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 6 + 1] & 0xff) << 24) + ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 6 + 2] & 0xff) << 16) + ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 6 + 3] & 0xff) << 8) + (frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 6 + 4] & 0xff);
                                dOldTimeValue[i] = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                                dOldTimeValue[i] = dOldTimeValue[i].AddSeconds(offset);
                                offset = 0;
                                offset = ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 10 + 1] & 0xff) << 24) + ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 10 + 2] & 0xff) << 16) + ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 10 + 3] & 0xff) << 8) + (frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 10 + 4] & 0xff);
                                dNewTimeValue[i] = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                                dNewTimeValue[i] = dNewTimeValue[i].AddSeconds(offset);
                                offset = 0;
                                offset = ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 14 + 1] & 0xff) << 24) + ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 14 + 2] & 0xff) << 16) + ((frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 14 + 3] & 0xff) << 8) + (frameData[iTempByte + 36 + 36 + 18 + 4 + 17 + 15 + 2 + 2 + 2 + 15 + 2 + 14 + 4] & 0xff);
                                dNextCalibrationDate[i] = new DateTime(1970, 1, 1, 0, 0, 0);
                                dNextCalibrationDate[i] = dNextCalibrationDate[i].AddSeconds(offset);
                                // Moves to the next record so the same fixed offsets apply to it.
                                iTempByte += CDTCOVUFile.LENGTH_OF_VU_CALIBRATION_RECORD;
                            }

                            // Advances the main position independently of the loop cursor: the
                            // count byte plus the count times 167. For example, 2 records move it
                            // by 335 bytes.
                            iByte = iByte + 1 + (iNum * CDTCOVUFile.LENGTH_OF_VU_CALIBRATION_RECORD);
                            // Worked example for a non-Russian file with 2 records: 136 + 335 +
                            // 128 gives a technical block length of 599.
                            iPtrTechnicalBlockSignature = iByte;
                            if (m_bIsRussianFile)
                            {
                                iByte = iByte + (38);
                                iByte = iByte + LENGTH_OF_VU_DETAILED_SPEED_BLOCK;
                                if (m_bIs2ndGenRussianFile)
                                {
                                    iByte = iByte + 26;
                                }
                            }
                            else
                            {
                                iByte = iByte + (128);
                            }
                            // The technical block length includes the 136 leading bytes, the
                            // records and the trailer.
                            iLengthOfTechnicalBlock = iByte - iPtrTechnicalBlock;


                        }
                        // 2nd DriveGen File.
                        else if (frameData[iByte + 1] == 0x81 && m_bIs2ndGenRussianFile)
                        {
                            // Certificate blocks appear only in second generation Russian files,
                            // and each may occur once.
                            if (bKeyCertBlock)
                            {
                                return eParseStatus.eDuplicateKeyCertBlock;
                            }
                            else
                            {
                                bKeyCertBlock = true;
                            }
                            iByte += 2;

                            // The certificate length is the big-endian pair at two and three bytes
                            // past the tag, and the skip also covers those four leading bytes. For
                            // example, 0x00 0xC8 gives 200, so the position moves by 204. No
                            // pointer or length is stored for these blocks.
                            Int32 iKeyCertLen = frameData[iByte + 2];
                            Int32 iKeyCertMaxLen = frameData[iByte + 3];
                            Int32 iKeyCertDataLen = ((iKeyCertLen & 0xFF) << 8) + (iKeyCertMaxLen & 0xFF);
                            iByte = iByte + iKeyCertDataLen + 4;
                        }
                        else if (frameData[iByte + 1] == 0x82 && m_bIs2ndGenRussianFile)
                        {
                            if (bCACertBlock)
                            {
                                return eParseStatus.eDuplicateCACertBlock;
                            }
                            else
                            {
                                bCACertBlock = true;
                            }
                            iByte += 2;

                            // Same layout and skip rule as the key certificate block. For example,
                            // 0x01 0x00 gives 256, so the position moves by 260.
                            Int32 iCACertLen = frameData[iByte + 2];
                            Int32 iCACertMaxLen = frameData[iByte + 3];
                            Int32 iCACertDataLen = ((iCACertLen & 0xFF) << 8) + (iCACertMaxLen & 0xFF);
                            iByte = iByte + iCACertDataLen + 4;

                        }
                        else
                        {
                                        // A 0x76 followed by an unrecognised byte is not a block
                                        // start; the scan resumes at the next byte.
                                        iByte++;
                        }
                        
                    }
                    else
                    {
                        iByte++;
                    }
                    // Counts read from the data can move the position beyond the array without a
                    // read failing; this catches that case on every pass.
                    if (iByte > frameData.Length)
                    {
                        return eParseStatus.ePrematureEndOfFile;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception during the walk, including a read beyond the array, is reported as
                // a premature end of file rather than thrown to the caller.
                return eParseStatus.ePrematureEndOfFile;
            }

            // The last block must end exactly on the final byte of the array; any other stopping
            // point is rejected.
            if (iByte != frameData.Length)
                return eParseStatus.ePrematureEndOfFile;


            // Activity, events, speed, technical and certificate blocks are optional here; only a
            // missing overview fails the parse.
            if (bOverviewBlock == false)
            {
                return eParseStatus.eMissingOverviewBlock;
            }

            return eParseStatus.eValid;
        }

        /// <summary>
        /// Sets the Russian-file flags from the first matching tag pair in the array and leaves
        /// both false when neither test below succeeds.
        /// </summary>
        public void GetVUFileType(byte[] byteArray)
        {
            int iByte = 0;
            bool bAllZero = true;
            m_bIsRussianFile = false;
            m_bIs2ndGenRussianFile = false;
            byte[] frameData = byteArray;

            // Stops one byte before the end so the pair check can read iByte + 1 without
            // overrunning.
            while (iByte + 1 < frameData.Length)
            {
                // A 0x76 0x81 pair found before any 0x76 0x01 pair marks a first generation
                // Russian file.
                if (frameData[iByte] == 0x76 && frameData[iByte + 1] == 0x81)
                {
                    m_bIsRussianFile = true;
                    m_bIs2ndGenRussianFile = false;
                    return;
                }
                // On the first 0x76 0x01 pair the search ends either way: if the 388 bytes after
                // the tag are all zero, the file is marked second generation Russian; otherwise,
                // or when fewer than 388 bytes remain, both flags stay false.
                if (frameData[iByte] == 0x76 && frameData[iByte + 1] == 0x01)
                {
                    iByte += 2;
                    if (iByte + 388 > frameData.Length)
                    {
                        break;
                    }
                    // Stops at the first non-zero byte. For example, a single 0x01 at any of the
                    // 388 positions makes the file non-Russian.
                    for (int i = 0; i < 388; i++)
                    {
                        if (frameData[iByte + i] != 0)
                        {
                            bAllZero = false;
                            break;
                        }
                    }
                    if (!bAllZero)
                    {
                        break;
                    }
                    m_bIsRussianFile = true;
                    m_bIs2ndGenRussianFile = true;
                    return;
                }
                // Single-byte steps, so a tag pair starting at an odd offset is found as well.
                iByte++;
            }
        }

        /// <summary>
        /// Values are set explicitly and have gaps, so adding a member does not renumber the
        /// existing ones. StructuralParse itself returns eValid, ePrematureEndOfFile,
        /// eMissingOverviewBlock or one of the duplicate block codes.
        /// </summary>
        public enum eParseStatus : int
        {
            eValid = 0, // file parsed successfully

            eUnknownBlock = 1,
            eInvalidSignatureIndicator = 2,
            ePrematureEndOfFile = 3, // ran out of data in middle of block

            UnrecognisedTag = 4,

            eDuplicateOverviewBlock = 5,
            eDuplicateEventsFaultsBlock = 6,
            eDuplicateDetailedSpeedBlock = 7,
            eDuplicateTechnicalBlock = 8,
            eMissingOverviewBlock = 9,
            eRequestedActivityDataBlockMissing = 10,
            eRequestedEventsFaultsDataBlockMissing = 11,
            eRequestedSpeedDataBlockMissing = 12,
            eRequestedTechnicalDataBlockMissing = 13,
            eParseFailureInCheckRequestedBlocksDownloaded = 14,
            eUnexpectedFailureInCheckRequestedBlocksDownloaded = 15,

            /* Overview Block errors */
            eUnexpectedParseFailureInValidateOverviewBlock = 16,
            eInvalidCurrentDateTime = 17,
            eInvalidMinDownloadableTime = 18,
            eInvalidMaxDownloadableTime = 19,
            eInvalidCardSlotsStatus = 20,
            eInvalidDownloadingTime = 21,
            eInvalidEquipmentType = 22,
            eInvalidCardReplacementIndexForVUDownloadActivityData = 23,
            eInvalidCardRenewalIndexForVUDownloadActivityData = 24,

            eInvalidNoOfLocks = 25,
            eInvalidLockInDate = 26,
            eInvalidLockOutDate = 27,
            eInvalidEquipmentTypeForVUCompanyLockRecord = 28,
            eInvalidCardReplacementIndexForVUCompanyLocksRecord = 29,
            eInvalidCardRenewalIndexForVUCompanyLocksRecord = 30,

            eInvalidNoOfControls = 31,
            eInvalidControlTime = 32,
            eInvalidEquipmentTypeForVUControlActivityRecord = 33,
            eInvalidCardReplacementIndexForVUControlActivityRecord = 34,
            eInvalidCardRenewalIndexForVUControlActivityRecord = 35,

            /* Data Activity Block errors */
            eInvalidDownloadPeriodBeginTime = 36,
            eInvalidDownloadPeriodEndTime = 37,
            eUnexpectedParseFailureInValidateActivityBlock = 38,
            eInvalidTimeReal = 39,

            eInvalidOdometerValueMidnight = 40,
            eInvalidEquipmentTypeForVUCardIWRecord = 41,
            eInvalidCardReplacementIndexForVUCardIWRecord = 42,
            eInvalidCardRenewalIndexForVUCardIWRecord = 43,
            eInvalidCardExpiryDate = 44,
            eInvalidCardInsertionTime = 45,
            eInvalidVehicleOdometerValueAtInsertion = 46,
            eInvalidCardSlotNumber = 47,
            eInvalidCardWithdrawalTime = 48,

            eInvalidVehicleOdometerValueAtWithdrawal = 49,
            eInvalidPreviousVehicleCardWithdrawalTime = 50,
            eInvalidManualInputFlag = 51,
            eInvalidNoOfActivityChanges = 52,
            eInvalidEquipmentTypeForVUPlaceDailyRecord = 53,

            eInvalidCardReplacementIndexForVUPlaceDailyRecord = 54,
            eInvalidCardRenewalIndexForVUPlaceDailyRecord = 55,
            eInvalidEntryTimeForVUPlaceDailyWorkPeriodRecord = 56,
            eInvalidEntryTypeDailyWorkPeriod = 57,
            eInvalidDailyWorkPeriodRegion = 58,

            eInvalidVehicleOdometerValueForVUPlaceDailyWorkPeriodRecord = 59,
            eInvalidEntryTimeForSpecificConditionRecord = 60,
            eInvalidSpecificConditionType = 61,

            /* Events and Faults Block errors */
            eUnexpectedParseFailureInValidateEventsFaultsBlock = 62,
            eInvalidFaultBeginTimeForVUFaultRecord = 63,
            eInvalidFaultEndTimeForVUFaultRecord = 64,

            eInvalidEquipmentTypeForVUFaultRecord = 65,
            eInvalidCardReplacementIndexForVUFaultRecord = 66,
            eInvalidCardRenewalIndexForVUFaultRecord = 67,

            eInvalidEventBeginTime = 68,
            eInvalidEventEndTime = 69,
            eInvalidLastOverSpeedControlTime = 70,
            eInvalidFirstOverSpeedSince = 71,

            eInvalidEventBeginTimeForVUEventRecord = 72,
            eInvalidEventEndTimeForVUEventRecord = 73,
            eInvalidEquipmentTypeForVUEventRecord = 74,
            eInvalidCardReplacementIndexForVUEventRecord = 75,
            eInvalidCardRenewalIndexForVUEventRecord = 76,
            eInvalidEventBeginTimeForVUOverSpeedingEventRecord = 77,
            eInvalidEventEndTimeForVUOverSpeedingEventRecord = 78,
            eInvalidEquipmentTypeForVUOverSpeedingEventRecord = 79,
            eInvalidCardReplacementIndexForVUOverSpeedingEventRecord = 80,
            eInvalidCardRenewalIndexForVUOverSpeedingEventRecord = 81,
            eInvalidOldTimeValue = 82,
            eInvalidNewTimeValue = 83,
            eInvalidEquipmentTypeForVUTimeAdjustmentRecord = 84,
            eInvalidCardReplacementIndexForVUTimeAdjustmentRecord = 85,
            eInvalidCardRenewalIndexForVUTimeAdjustmentRecord = 86,

            /* Detailed Speed Block errors */
            eUnexpectedParseFailureInValidateDetailedSpeedBlock = 87,
            eInvalidSpeedBlockBeginDate = 88,

            /* Technical Data Block errors */
            eUnexpectedParseFailureInTechnicalBlock = 89,
            eInvalidVUSoftwareInstallationDate = 90,
            eInvalidVUManufacturingDate = 91,
            eInvalidCalibrationPurpose = 92,
            eInvalidEquipmentTypeForVUCalibrationRecord = 93,
            eInvalidCardReplacementIndexForVUCalibrationRecord = 94,
            eInvalidCardRenewalIndexForVUCalibrationRecord = 95,
            eInvalidWorkshopCardExpiryDate = 96,
            eInvalidVehicleCharacteristicConstant = 97,
            eInvalidkConstantOfRecordingEquipment = 98,
            eInvalidTyreCircumference = 99,
            eInvalidOldOdometerReading = 100,
            eInvalidNewOdometerReading = 101,
            eInvalidOldTimeValueForVUCalibrationRecord = 102,
            eInvalidNewTimeValueForVUCalibrationRecord = 103,
            eInvalidNextCalibrationDate = 104,
            eInvalidActivityChangeInfoTimeOfChange = 110,

            /* certificate block errors */
            eUnableToRecoverPublicKey = 150,

            eHashFailureForOverviewBlock = 151,
            eHashFailureForActivityBlock = 152,
            eHashFailureForEventsFaultsBlock = 153,
            eHashFailureForDetailedSpeedBlock = 154,
            eHashFailureForTechnicalBlock = 155,

            eIntegrityFailureForOverviewBlock = 156,
            eIntegrityFailureForActivityBlock = 157,
            eIntegrityFailureForEventsFaultsBlock = 158,
            eIntegrityFailureForDetailedSpeedBlock = 159,
            eIntegrityFailureForTechnicalBlock = 160,
            eCryptograpyFailure = 180,

            /// <summary>
            /// Values from 200 upward are grouped by processing stage rather than by block.
            /// </summary>
            eIncorrectFileStatus = 200,

            eReadTransferRecordFailure = 201,
            eDecodeFailure = 202,

            eLoadVDMLFailure = 203,
            eParseVDMLFailure = 204,

            eExtractIdentificationFailure = 205,
            eExtractDatesFailure = 206,

            eBuildXMLHeaderFailure = 207,
            eAlreadyArchived = 301,
            eRequestedBlocksMissing = 302,
            eDuplicateKeyCertBlock = 303,
            eDuplicateCACertBlock = 304,
        }

        /*
        API result codes
        */
        public enum eReturnResult : int
        {
            /// <summary>
            /// Zero means success and every failure is negative; the gap between -11 and -48 is
            /// left unassigned in this enum.
            /// </summary>
            eSuccess = 0,
            eFailure = -1,

            eInvalidFileTicket = -2,
            eMultipleRecords = -3,

            /* XML Header parsing errors */
            eEmptyXMLHeader = -4,
            eInvalidXMLHeader = -5,
            eMissingXMLHeader = -6,
            eInvalidXMLVersion = -7,
            eParseXMLHeaderFailure = -8,

            /* Data block errors */
            eMissingDataBlockList = -9,
            eMissingDataBlock = -10,
            eMissingVUActivity = -11,

            eDatabaseAccessFailure = -48,
        }
    }
}
