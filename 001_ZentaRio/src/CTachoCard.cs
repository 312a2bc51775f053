/*
 * Decodes fixed-layout binary blocks from a card data image into scalar fields and lists of record
 * objects. Each Extract method takes the whole byte array and a start offset (plus a length for
 * repeating blocks). It reads big-endian integers, BCD digits and fixed-width text at fixed
 * offsets and stores the results through the class's own properties. Text with a code-page byte
 * goes through GetEncodingValue, which sets the shared iFlag that the caller tests straight after
 * to pick a raw Encoding.Default read or a re-decode. Extractors taking a block length catch
 * exceptions, so a short buffer leaves their list filled up to the failing record.
 */
using System;
using System.Collections;
using System.Text;

namespace ZentaRio
{
    /// <summary>
    /// Holds the decoded contents of one card. Create it, then call the Extract method for each
    /// block the image contains, passing that block's offset in the shared byte array. Counters
    /// such as NoOfEventsPerType, NoOfFaultsPerType, NoOfCardPlaceRecords and
    /// NoOfCardVehicleRecords are both read from a header block and incremented by the list
    /// extractors. Their final values therefore depend on which methods run and in what order.
    /// </summary>
    public class CTachoCard
    {
        /// <summary>
        /// Substituted in Extract_EF_Identification when the four expiry bytes are all 0xFF. That
        /// pattern reads back as -1, which AddSeconds would turn into 1969-12-31 23:59:59, one
        /// second before the base date.
        /// </summary>
        public const long MAX_ELAPSED_TIME_IN_SECONDS = 3439670400;
        private const int MAX_SIZE_OF_ACTIVITY_DAILY_RECORD = 2892;
        /// <summary>
        /// Zero point for CActivityMode.dtMode. A day record's date in seconds is added to it to
        /// get that day's DateTime, while the minute offset of each change is kept separately in
        /// TimeOfChange.
        /// </summary>
        private DateTime dtBaseTime = new DateTime(1970, 01, 01);

        #region Private attributes

        private byte m_yClockStop;
        private byte[] m_sCardExtendedSerialNumber;
        private string m_sCardApprovalNumber;
        private string m_sCardPersonaliserID;
        private string m_sEmbeddedICAssemblerID;
        private string m_sICIdentifier;
        private byte[] m_sICSerialNumber;
        private byte[] m_sICManufacturingReferences;
        public enum eTypeOfTachographCard
        {
            Driver = 0x01,
            Workshop = 0x02,
            Control = 0x03,
            Company = 0x04
        }
        private eTypeOfTachographCard m_eTypeOfTachographCardID;
        private int m_iCardStructureVersion;
        private byte m_yNoOfEventsPerType;
        private byte m_yNoOfFaultsPerType;
        private int m_iActivityStructureLength;
        private int m_iNoOfCardVehicleRecords;
        private byte m_yNoOfCardPlaceRecords;
        private int m_iNoOfCardActivityRecords;
        private bool m_bControlActivityBlock;

        private byte[] m_sCardCertificate;
        private byte[] m_sMemberStateCertificate;
        private CNation.eNationNumeric m_yCardIssuingMemberState;
        private string m_sCardNumber;
        private string m_sCardIssuingAuthorityName;
        private DateTime m_dCardIssueDate;
        private DateTime m_dCardValidityBegin;
        private DateTime m_dCardExpiryDate;
        private string m_sHolderSurname;
        private string m_sHolderForename;
        private DateTime m_dCardHolderBirthDate;
        private string m_sCardHolderPreferredLanguage;
        private Int64 m_lDateOfFirstActivity;
        private Int64 m_lDateOfLastActivity;
        private DateTime m_dLastCardDownload;
        private string m_sDrivingLicenceIssuingAuthority;
        private byte m_yDrivingLicenceIssuingNation;
        private string m_sDrivingLicenceNumber;
        /// <summary>
        /// Record lists start null. Each Extract method replaces its list with a fresh ArrayList on
        /// every call, so running a method again discards its earlier results instead of appending
        /// to them.
        /// </summary>
        private ArrayList VehiclesUsed;
        /// <summary>
        /// Distinct registration-number objects collected by Extract_EF_Vehicles_Used. Duplicates
        /// are filtered with ArrayList.Contains, which compares using the object's Equals. No
        /// property exposes this list.
        /// </summary>
        private ArrayList VehicleList;
        private ArrayList ActivityModes;
        /// <summary>
        /// One entry per dated day record, built by Extract_EF_Driver_Activity_Data. Each entry
        /// holds its own ModeList, while ActivityModes gathers the same mode objects across all
        /// days.
        /// </summary>
        private ArrayList ActivityDailyRecords;
        private ArrayList Places;
        private ArrayList Events;
        private ArrayList Faults;
        private ArrayList ControlActivities;
        private ArrayList SpecificConditions;
        private int m_iNoOfSpecificConditionRecords;
        /// <summary>
        /// Shared flag written by GetEncodingValue: 1 when the code-page byte is not in its table,
        /// 0 otherwise. Each reader of a code-page text field calls GetEncodingValue and then tests
        /// iFlag, so the two steps must stay in that order with no other GetEncodingValue call
        /// between them.
        /// </summary>
        private int iFlag;

        #endregion

        /// <summary>
        /// Sizes the byte buffers to their field widths (8, 4, 4 and the certificate size) and sets
        /// every date to 1970-01-01, so an unread field still has a defined value. The record lists
        /// are left null until their Extract method runs. The first and last activity dates and the
        /// specific-condition count stay at the default 0.
        /// </summary>
        public CTachoCard()
        {
            m_yClockStop = 0x0;
            m_sCardExtendedSerialNumber = new byte[8];
            m_sCardApprovalNumber = "";
            m_sCardPersonaliserID = "";
            m_sEmbeddedICAssemblerID = "";
            m_sICIdentifier = "";
            m_sICSerialNumber = new byte[4];
            m_sICManufacturingReferences = new byte[4];
            m_eTypeOfTachographCardID = eTypeOfTachographCard.Driver;
            m_iCardStructureVersion = 0x0;
            m_yNoOfEventsPerType = 0x0;
            m_yNoOfFaultsPerType = 0x0;
            m_iActivityStructureLength = 0x0;
            m_iNoOfCardVehicleRecords = 0x0;
            m_yNoOfCardPlaceRecords = 0x0;
            m_iNoOfCardActivityRecords = 0x0;
            m_bControlActivityBlock = false;
            m_sCardCertificate = new byte[ZentaRio.MAX_CERTIFICATE_SIZE];
            m_sMemberStateCertificate = new byte[ZentaRio.MAX_CERTIFICATE_SIZE];
            m_yCardIssuingMemberState = CNation.eNationNumeric.NoInformationAvailable;
            m_sCardNumber = "";
            m_sCardIssuingAuthorityName = "";
            m_dCardIssueDate = new DateTime(1970, 01, 01);
            m_dCardValidityBegin = new DateTime(1970, 01, 01);
            m_dCardExpiryDate = new DateTime(1970, 01, 01);
            m_sHolderSurname = "";
            m_sHolderForename = "";
            m_dCardHolderBirthDate = new DateTime(1970, 01, 01);
            m_sCardHolderPreferredLanguage = "";
            m_dLastCardDownload = new DateTime(1970, 01, 01);
            m_sDrivingLicenceIssuingAuthority = "";
            m_yDrivingLicenceIssuingNation = 0x0;
            m_sDrivingLicenceNumber = "";
        }

        #region Getter / Setter


        public byte ClockStop
        {
            get
            {
                return m_yClockStop;
            }
            set
            {
                m_yClockStop = value;
            }
        }
        public byte[] CardExtendedSerialNumber
        {
            get
            {
                return m_sCardExtendedSerialNumber;
            }
            set
            {
                m_sCardExtendedSerialNumber = value;
            }
        }

        /// <summary>
        /// Returns the stored list object itself, not a copy, so callers can change the records
        /// held here. It is null until Extract_EF_Vehicles_Used has run.
        /// </summary>
        public ArrayList VehicleRecords
        {
            get
            {
                return VehiclesUsed;
            }
            set
            {
                VehiclesUsed = value;
            }
        }

        /// <summary>
        /// Filled by Extract_EF_Driver_Activity_Data. It holds only change entries whose time of
        /// day in seconds does not exceed 86400, in the order the day records were walked.
        /// </summary>
        public ArrayList ActivityList
        {
            get
            {
                return ActivityModes;
            }
            set
            {
                ActivityModes = value;
            }
        }

        /// <summary>
        /// Null until Extract_EF_Control_Activity_Data runs. Only records with a non-zero control
        /// time are added.
        /// </summary>
        public ArrayList ControlActivityList
        {
            get
            {
                return ControlActivities;
            }
            set
            {
                ControlActivities = value;
            }
        }

        /// <summary>
        /// Null until Extract_EF_Places runs. Slots whose entry time is zero are not added.
        /// </summary>
        public ArrayList PlaceList
        {
            get
            {
                return Places;
            }
            set
            {
                Places = value;
            }
        }

        public ArrayList EventList
        {
            get
            {
                return Events;
            }
            set
            {
                Events = value;
            }
        }

        public ArrayList FaultList
        {
            get
            {
                return Faults;
            }
            set
            {
                Faults = value;
            }
        }

        public string CardApprovalNumber
        {
            get
            {
                return m_sCardApprovalNumber;
            }
            set
            {
                m_sCardApprovalNumber = value;
            }
        }
        public string CardPersonaliserID
        {
            get
            {
                return m_sCardPersonaliserID;
            }
            set
            {
                m_sCardPersonaliserID = value;
            }
        }
        public string EmbeddedICAssemblerID
        {
            get
            {
                return m_sEmbeddedICAssemblerID;
            }
            set
            {
                m_sEmbeddedICAssemblerID = value;
            }
        }
        public string ICIdentifier
        {
            get
            {
                return m_sICIdentifier;
            }
            set
            {
                m_sICIdentifier = value;
            }
        }

        public byte[] ICSerialNumber
        {
            get
            {
                return m_sICSerialNumber;
            }
            set
            {
                m_sICSerialNumber = value;
            }
        }

        public byte[] ICManufacturingReferences
        {
            get
            {
                return m_sICManufacturingReferences;
            }
            set
            {
                m_sICManufacturingReferences = value;
            }
        }

        public eTypeOfTachographCard TypeOfTachographCardID
        {
            get
            {
                return m_eTypeOfTachographCardID;
            }
            set
            {
                m_eTypeOfTachographCardID = value;
            }
        }

        public int CardStructureVersion
        {
            get
            {
                return m_iCardStructureVersion;
            }
            set
            {
                m_iCardStructureVersion = value;
            }
        }

        /// <summary>
        /// Set from the header byte by Extract_EF_Application_Identification, then raised by one
        /// for each stored event in Extract_EF_Events. If both methods run, the result is the
        /// header value plus the event count.
        /// </summary>
        public byte NoOfEventsPerType
        {
            get
            {
                return m_yNoOfEventsPerType;
            }
            set
            {
                m_yNoOfEventsPerType = value;
            }
        }

        /// <summary>
        /// Behaves like NoOfEventsPerType, but is fed by the header and by Extract_EF_Faults.
        /// </summary>
        public byte NoOfFaultsPerType
        {
            get
            {
                return m_yNoOfFaultsPerType;
            }
            set
            {
                m_yNoOfFaultsPerType = value;
            }
        }

        public int ActivityStructureLength
        {
            get
            {
                return m_iActivityStructureLength;
            }
            set
            {
                m_iActivityStructureLength = value;
            }
        }

        /// <summary>
        /// Header value from Extract_EF_Application_Identification, increased by one for each
        /// vehicle record that Extract_EF_Vehicles_Used keeps.
        /// </summary>
        public int NoOfCardVehicleRecords
        {
            get
            {
                return m_iNoOfCardVehicleRecords;
            }
            set
            {
                m_iNoOfCardVehicleRecords = value;
            }
        }

        /// <summary>
        /// Incremented directly through its field by Extract_EF_Driver_Activity_Data for each mode
        /// it keeps, and never reset by it. Running that method twice counts its modes twice.
        /// </summary>
        public int NoOfCardActivityRecords
        {
            get
            {
                return m_iNoOfCardActivityRecords;
            }
            set
            {
                m_iNoOfCardActivityRecords = value;
            }
        }

        /// <summary>
        /// Becomes true once Extract_EF_Control_Activity_Data stores at least one record. Nothing
        /// shown sets it back to false.
        /// </summary>
        public bool ControlActivityBlock
        {
            get
            {
                return m_bControlActivityBlock;
            }
            set
            {
                m_bControlActivityBlock = value;
            }
        }

        /// <summary>
        /// A byte, so the increments from Extract_EF_Places wrap from 255 to 0 in an unchecked
        /// context.
        /// </summary>
        public byte NoOfCardPlaceRecords
        {
            get
            {
                return m_yNoOfCardPlaceRecords;
            }
            set
            {
                m_yNoOfCardPlaceRecords = value;
            }
        }

        public byte[] CardCertificate
        {
            get
            {
                return m_sCardCertificate;
            }
            set
            {
                m_sCardCertificate = value;
            }
        }

        public byte[] MemberStateCertificate
        {
            get
            {
                return m_sMemberStateCertificate;
            }
            set
            {
                m_sMemberStateCertificate = value;
            }
        }

        public CNation.eNationNumeric CardIssuingMemberState
        {
            get
            {
                return m_yCardIssuingMemberState;
            }
            set
            {
                m_yCardIssuingMemberState = value;
            }
        }

        public string CardNumber
        {
            get
            {
                return m_sCardNumber;
            }
            set
            {
                m_sCardNumber = value;
            }
        }

        public string CardIssuingAuthorityName
        {
            get
            {
                return m_sCardIssuingAuthorityName;
            }
            set
            {
                m_sCardIssuingAuthorityName = value;
            }
        }

        public DateTime CardIssueDate
        {
            get
            {
                return m_dCardIssueDate;
            }
            set
            {
                m_dCardIssueDate = value;
            }
        }
        public DateTime CardValidityBegin
        {
            get
            {
                return m_dCardValidityBegin;
            }
            set
            {
                m_dCardValidityBegin = value;
            }
        }
        public DateTime CardExpiryDate
        {
            get
            {
                return m_dCardExpiryDate;
            }
            set
            {
                m_dCardExpiryDate = value;
            }
        }
        public string HolderSurname
        {
            get
            {
                return m_sHolderSurname;
            }
            set
            {
                m_sHolderSurname = value;
            }
        }
        public string HolderForename
        {
            get
            {
                return m_sHolderForename;
            }
            set
            {
                m_sHolderForename = value;
            }
        }
        public DateTime CardHolderBirthDate
        {
            get
            {
                return m_dCardHolderBirthDate;
            }
            set
            {
                m_dCardHolderBirthDate = value;
            }
        }
        public string CardHolderPreferredLanguage
        {
            get
            {
                return m_sCardHolderPreferredLanguage;
            }
            set
            {
                m_sCardHolderPreferredLanguage = value;
            }
        }

        public DateTime LastCardDownload
        {
            get
            {
                return m_dLastCardDownload;
            }
            set
            {
                m_dLastCardDownload = value;
            }
        }

        public string DrivingLicenceIssuingAuthority
        {
            get
            {
                return m_sDrivingLicenceIssuingAuthority;
            }
            set
            {
                m_sDrivingLicenceIssuingAuthority = value;
            }
        }

        public byte DrivingLicenceIssuingNation
        {
            get
            {
                return m_yDrivingLicenceIssuingNation;
            }
            set
            {
                m_yDrivingLicenceIssuingNation = value;
            }
        }

        public string DrivingLicenceNumber
        {
            get
            {
                return m_sDrivingLicenceNumber;
            }
            set
            {
                m_sDrivingLicenceNumber = value;
            }
        }

        /// <summary>
        /// This attribute contains the date on which the most recent activity record  is stored by the card.
        /// </summary>
        public Int64 LastActivityDate
        {
            // The value is seconds since 1970-01-01. It is written only by
            // Extract_EF_Driver_Activity_DataNew.
            get
            {
                return m_lDateOfLastActivity;
            }
            set
            {
                m_lDateOfLastActivity = value;
            }
        }

        /// <summary>
        /// This attribute contains the date on which the first activity record is stored by the card.
        /// </summary>
        public Int64 FirstActivityDate
        {
            get
            {
                return m_lDateOfFirstActivity;
            }
            set
            {
                m_lDateOfFirstActivity = value;
            }
        }
        /// <summary>
        /// This attribute contains the a list of SpecificConditions, which will be created with creation Specific Condition Record object which contains 
        /// Specific Condition Date Time, Specific Condition Type
        /// </summary>
        public ArrayList SpecificConditionsList
        {
            get
            {
                return SpecificConditions;
            }
            set
            {
                SpecificConditions = value;
            }
        }
        /// <summary>
        /// This attribute contains the no of CardSpecificConditionRecords when it is in selected mode
        /// </summary>
        public int NoOfSpecificConditionRecords
        {
            // Reset to 0 at the start of each Extract_EF_Specific_Conditions call, then counts the
            // records kept.
            get
            {
                return m_iNoOfSpecificConditionRecords;
            }
            set
            {
                m_iNoOfSpecificConditionRecords = value;
            }
        }

        #endregion

        #region Extract methods

        /// <summary>
        /// EF_ICC
        /// </summary>
        public void Extract_EF_ICC(int Pointer, byte[] Data)
        {
            // The layout from Pointer: byte 0 is the clock-stop byte, 1-8 the serial, 9-16 the
            // approval number, 17 the personaliser, 18-22 the assembler and 23-24 the IC
            // identifier. Text is trimmed of NUL and space at both ends.
            char[] TrimChar = { '\0', ' ' };
            //2-----------------------ClockStop------------1 byte----------
            ClockStop = Data[Pointer];

            //2-----------------------Card Extended Serial Number----------
            string s = Encoding.Default.GetString(Data, Pointer + 1, 8);
            // The 8 serial bytes pass through Encoding.Default as a string and back to bytes. The
            // stored array is therefore whatever that round trip yields, not a direct Array.Copy.
            CardExtendedSerialNumber = Encoding.Default.GetBytes(s);

            //2-----------------------Card Approval Number-----------------

            CardApprovalNumber = Encoding.Default.GetString(Data, Pointer + 9, 8).Trim(TrimChar);
            //2-----------------------Card Personaliser ID-----------------
            CardPersonaliserID = Encoding.Default.GetString(Data, Pointer + 17, 1).Trim(TrimChar);

            //2-----------------------Embedder IC Assembler ID-------------
            EmbeddedICAssemblerID = Encoding.Default.GetString(Data, Pointer + 18, 5).Trim(TrimChar);

            //2-----------------------IC Identifier------------------------
            ICIdentifier = Encoding.Default.GetString(Data, Pointer + 23, 2).Trim(TrimChar);

        }

        /// <summary>
        /// EF_IC
        /// </summary>
        public void Extract_EF_IC(int Pointer, byte[] Data)
        {

            // Bytes 0-3 become the IC serial number and bytes 4-7 the manufacturing references,
            // each by the same Encoding.Default round trip used for the extended serial.
            string s = Encoding.Default.GetString(Data, Pointer, 4);
            ICSerialNumber = Encoding.Default.GetBytes(s);

            string str = Encoding.Default.GetString(Data, Pointer + 4, 4);
            ICManufacturingReferences = Encoding.Default.GetBytes(str);
        }

        /// <summary>
        /// EF_Application_Identification
        /// </summary>
        public void Extract_EF_Application_Identification(int Pointer, byte[] Data)
        {

            //2-----------------------Type of tachograph Card ID------------
            TypeOfTachographCardID = (eTypeOfTachographCard)Data[Pointer];

            //2-----------------------Card structure Version----------------
            CardStructureVersion = ((Data[Pointer + 1] & 0xFF) << 8) + (Data[Pointer + 2] & 0xFF);

            // Byte 4 is taken as events per type and byte 3 as faults per type. Byte 0 is cast to
            // the card-type enum, so an unlisted value gives an unnamed enum value without error.
            // Bytes 1-2 form a big-endian version, for example 0x00 0x11 gives 17. Bytes 5-6 and
            // 7-8 are 16-bit lengths, and byte 9 is the place count.
            NoOfEventsPerType = Data[Pointer + 4];
            NoOfFaultsPerType = Data[Pointer + 3];


            //2-----------------------Activity Structure Length-------------
            ActivityStructureLength = ((Data[Pointer + 5] & 0xFF) << 8) + (Data[Pointer + 6] & 0xFF);

            //2-----------------------No of Card Vehicle Records------------
            NoOfCardVehicleRecords = ((Data[Pointer + 7] & 0xFF) << 8) + (Data[Pointer + 8] & 0xFF);

            //2-----------------------No of Card Place Records--------------
            NoOfCardPlaceRecords = Data[Pointer + 9];
        }

        /// <summary>
        /// EF_CA_Certificate
        /// </summary>
        public void Extract_EF_CA_Certificate(int Pointer, byte[] Data)
        {

            // Copies exactly MAX_CERTIFICATE_SIZE bytes from Pointer into a fresh array.
            // Array.Copy throws if fewer bytes remain, and this method has no catch.
            MemberStateCertificate = new byte[ZentaRio.MAX_CERTIFICATE_SIZE];
            Array.Copy(Data, Pointer, MemberStateCertificate, 0, ZentaRio.MAX_CERTIFICATE_SIZE);
        }

        /// <summary>
        /// EF_Card_Certificate
        /// </summary>
        public void Extract_EF_Card_Certificate(int Pointer, byte[] Data)
        {
            // Uses the same fixed-size copy as Extract_EF_CA_Certificate, stored in
            // CardCertificate.
            CardCertificate = new byte[ZentaRio.MAX_CERTIFICATE_SIZE];
            Array.Copy(Data, Pointer, CardCertificate, 0, ZentaRio.MAX_CERTIFICATE_SIZE);
        }

        /// <summary>
        /// EF_Events
        /// </summary>
        public void Extract_EF_Events(int Pointer, byte[] Data, int iLenEventBlock)
        {
            // Replaced on every call. If the first record throws, the list stays empty, because
            // the exception is caught below and discarded.
            Events = new ArrayList();
            try
            {
                Int64 lEventBeginTime, lEventEndTime;
                char[] TrimChar = { '\0', ' ' };
                DateTime _dTime, dTimeBegin, dTimeEnd;
                CDCEvent m_cDCEvent;
                int i, iEnd, nsum;
                string sNum;
                byte[] newbt;
                byte[] newbt1;
                string s;
                Encoding enc;

                // Walks 24-byte records from Pointer until Pointer + iLenEventBlock. The layout
                // is: byte 0 type, 1-4 begin seconds, 5-8 end seconds, 9 nation, 10 code page, and
                // 11-23 a 13-byte registration number.
                i = Pointer;
                iEnd = iLenEventBlock;
                nsum = i + iEnd;


                // The four-byte times are assembled in int, so a first byte of 0x80 or more puts a
                // 1 in bit 31. The value then widens to a negative Int64.
                for (; i < nsum; i += 24)
                {
                    // Event
                    lEventBeginTime = (((Data[i + 1] & 0xFF) << 24) + ((Data[i + 2] & 0xFF) << 16) + ((Data[i + 3] & 0xFF) << 8) + (Data[i + 4] & 0xFF));
                    // The DateTime values built here are not stored. The records keep the raw
                    // second counts.
                    _dTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);

                    dTimeBegin = _dTime.AddSeconds(lEventBeginTime);
                    dTimeBegin.ToString();

                    lEventEndTime = (((Data[i + 5] & 0xFF) << 24) + ((Data[i + 6] & 0xFF) << 16) + ((Data[i + 7] & 0xFF) << 8) + (Data[i + 8] & 0xFF));
                    dTimeEnd = _dTime.AddSeconds(lEventEndTime);
                    dTimeEnd.ToString();

                    // A record is kept only when both times are non-zero, so an all-zero slot
                    // counts as unused. For example, begin 0 and end 5000 is skipped and adds
                    // nothing to the count.
                    if ((lEventBeginTime != 0) && (lEventEndTime != 0))
                    {
                        m_cDCEvent = new CDCEvent();
                        m_cDCEvent.EventBeginTime = lEventBeginTime;
                        m_cDCEvent.EventEndTime = lEventEndTime;
                        m_cDCEvent.EventType = (CEventFaultType.eEventFaultType)Data[i];

                        // Nation bytes 52 to 252 are stored as RFU. Values below 52 and from 253
                        // to 255 are cast straight to the enum, so 0x35 (53) becomes RFU and 0x01
                        // becomes (eNationNumeric)1.
                        if ((Data[i + 9] < 52) || (Data[i + 9] > 252))
                            m_cDCEvent.EventVehicleRegistration.vehicleRegistrationNation = (CNation.eNationNumeric)Data[i + 9];
                        else
                            m_cDCEvent.EventVehicleRegistration.vehicleRegistrationNation = CNation.eNationNumeric.RFU;

                        m_cDCEvent.EventVehicleRegistration.vehicleRegistrationNumber.CodePage = Data[i + 10];
                        
                        int k = 0;
                        int temp = 0;
                        int num4 = i + 11;
                        sNum = "";
                        newbt = new byte[Data.Length * 2];
                        newbt1 = new byte[26];
                        s = "";
                        // This call must come before the iFlag test below, because it sets iFlag
                        // for this record's code page.
                        enc = GetEncodingValue(m_cDCEvent.EventVehicleRegistration.vehicleRegistrationNumber.CodePage);
                        // iFlag 1 means the code page is unknown. The 13 raw bytes are then read
                        // with Encoding.Default and trimmed of NUL and space.
                        if (iFlag == 1)
                        {
                            sNum = Encoding.Default.GetString(Data, i + 11, 13).Trim(TrimChar);
                        }
                        else
                        {
                            // Decodes the whole buffer with the record's code page and re-encodes
                            // it as UTF-16LE. With these single-byte code pages, byte n of Data
                            // becomes bytes 2n and 2n+1, so num4 * 2 points at the first character
                            // of the number field.
                            s = enc.GetString(Data);
                            newbt = Encoding.Unicode.GetBytes(s);

                            // Copies the field's 26 UTF-16 bytes (13 characters) into newbt1,
                            // dropping any zero byte at an even offset; temp counts the bytes
                            // kept. For example, 'A' is 0x41 0x00. Its 0x00 sits at an odd offset
                            // and is kept, so the pair survives intact.
                            while (k < 26)
                            {
                                if (newbt[num4 * 2 + k] == 0 && k % 2 == 0)
                                {
                                    k++;
                                }
                                else
                                {
                                    newbt1[temp] = newbt[num4 * 2 + k];
                                    k++;
                                    temp++;
                                }
                            }
                            sNum = Encoding.Unicode.GetString(newbt1, 0, temp).Trim(TrimChar);
                        }
                        m_cDCEvent.EventVehicleRegistration.vehicleRegistrationNumber.VehicleRegNumber = sNum;
                        Events.Add(m_cDCEvent);
                        // Adds to whatever NoOfEventsPerType already holds. As a byte it wraps
                        // from 255 to 0 in an unchecked context.
                        NoOfEventsPerType += 1;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// EF_Faults
        /// </summary>
        public void Extract_EF_Faults(int Pointer, byte[] Data, int iLenFaultBlock)
        {
            // Uses the same 24-byte layout, zero-time filter, nation mapping and registration
            // decoding as Extract_EF_Events. The results go to Faults and NoOfFaultsPerType.
            Faults = new ArrayList();
            try
            {
                Int64 lFaultBeginTime, lFaultEndTime;
                char[] TrimChar = { '\0', ' ' };
                DateTime _dTime, dTimeBegin, dTimeEnd;
                CDCFault m_cDCFault;
                int i, iEnd, nsum;
                string sNum;
                byte[] newbt;
                byte[] newbt1;

                string s;
                Encoding enc;

                i = Pointer;
                iEnd = iLenFaultBlock;
                nsum = i + iEnd;

                for (; i < nsum; i += 24)
                {
                    // Fault
                    lFaultBeginTime = (((Data[i + 1] & 0xFF) << 24) + ((Data[i + 2] & 0xFF) << 16) + ((Data[i + 3] & 0xFF) << 8) + (Data[i + 4] & 0xFF));
                    _dTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);

                    dTimeBegin = _dTime.AddSeconds(lFaultBeginTime);
                    dTimeBegin.ToString();

                    lFaultEndTime = (((Data[i + 5] & 0xFF) << 24) + ((Data[i + 6] & 0xFF) << 16) + ((Data[i + 7] & 0xFF) << 8) + (Data[i + 8] & 0xFF));
                    dTimeEnd = _dTime.AddSeconds(lFaultEndTime);
                    dTimeEnd.ToString();

                    // Both times must be non-zero for the fault to be stored.
                    if ((lFaultBeginTime != 0) && (lFaultEndTime != 0))
                    {
                        m_cDCFault = new CDCFault();
                        m_cDCFault.FaultBeginTime = lFaultBeginTime;
                        m_cDCFault.FaultEndTime = lFaultEndTime;
                        m_cDCFault.FaultType = (CEventFaultType.eEventFaultType)Data[i];

                        if ((Data[i + 9] < 52) || (Data[i + 9] > 252))
                            m_cDCFault.FaultVehicleRegistration.vehicleRegistrationNation = (CNation.eNationNumeric)Data[i + 9];
                        else
                            m_cDCFault.FaultVehicleRegistration.vehicleRegistrationNation = CNation.eNationNumeric.RFU;

                        m_cDCFault.FaultVehicleRegistration.vehicleRegistrationNumber.CodePage = Data[i + 10];

                        int k = 0;
                        int temp = 0;
                        int num4 = i + 11;
                        sNum = "";
                        newbt = new byte[Data.Length * 2];
                        newbt1 = new byte[26];
                        s = "";
                        // As in the event parser, this call must precede the iFlag test because it
                        // sets the flag.
                        enc = GetEncodingValue(m_cDCFault.FaultVehicleRegistration.vehicleRegistrationNumber.CodePage);
                        if (iFlag == 1)
                        {
                            sNum = Encoding.Default.GetString(Data, i + 11, 13).Trim(TrimChar);
                        }
                        else
                        {
                            s = enc.GetString(Data);
                            newbt = Encoding.Unicode.GetBytes(s);

                            while (k < 26)
                            {
                                if (newbt[num4 * 2 + k] == 0 && k % 2 == 0)
                                {
                                    k++;
                                }
                                else
                                {
                                    newbt1[temp] = newbt[num4 * 2 + k];
                                    k++;
                                    temp++;
                                }
                            }
                            sNum = Encoding.Unicode.GetString(newbt1, 0, temp).Trim(TrimChar);
                        }
                        m_cDCFault.FaultVehicleRegistration.vehicleRegistrationNumber.VehicleRegNumber = sNum;
                        Faults.Add(m_cDCFault);
                        // Adds on top of any header value from
                        // Extract_EF_Application_Identification, wrapping past 255.
                        NoOfFaultsPerType += 1;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// EF_Places
        /// </summary>
        public void Extract_EF_Places(int Pointer, byte[] Data, int iLenPlaceBlock)
        {
            // Replaced on every call. A caught exception leaves the places read so far.
            Places = new ArrayList();
            try
            {
                int iTime, iMeter;

                // Uses a 10-byte stride. Bytes 1-4 are the entry time, 5 the entry type, 6 the
                // country, 7 the region and 8-10 a 3-byte odometer; byte 0 is not read. The loop
                // continues while the record start is below the block end minus one.
                int iStart = Pointer;
                int iEnd = iLenPlaceBlock;
                int nSum = iStart + iEnd;
                int m = 0;
                for (; iStart < nSum - 1; )
                {
                    iTime = (((Data[iStart + 1] & 0xFF) << 24) + ((Data[iStart + 2] & 0xFF) << 16) + ((Data[iStart + 3] & 0xFF) << 8) + (Data[iStart + 4] & 0xFF));
                    // A zero entry time marks an unused slot, which is skipped without being
                    // counted.
                    if (iTime != 0)
                    {
                        // The odometer is 24-bit big-endian, for example 0x01 0x86 0xA0 gives
                        // 100000.
                        iMeter = (((Data[iStart + 8] & 0xFF) << 16) + ((Data[iStart + 9] & 0xFF) << 8) + (Data[iStart + 10] & 0xFF));
                        CDCPlace m_cDCPlace = new CDCPlace();
                        //------------------------- Place Record ------------------
                        m_cDCPlace.EntryTime = iTime;
                        m_cDCPlace.EntryTypeDailyWorkPeriod = (CEntryTypeDailyWorkPeriod.eEntryTypeDailyWorkPeriod)Data[iStart + 5];
                        // Uses the same country rule as elsewhere: bytes 52 to 252 become RFU, and
                        // other values are cast directly.
                        if ((Data[iStart + 6] < 52) || (Data[iStart + 6] > 252))
                            m_cDCPlace.DailyWorkPeriodCountry = (CNation.eNationNumeric)Data[iStart + 6];
                        else
                            m_cDCPlace.DailyWorkPeriodCountry = CNation.eNationNumeric.RFU;

                        m_cDCPlace.DailyWorkPeriodRegion = (CRegion.eRegionNumeric)Data[iStart + 7];
                        m_cDCPlace.VehicleOdometerValue = iMeter;

                        Places.Add(m_cDCPlace);
                        NoOfCardPlaceRecords += 1;
                    }

                    iStart = iStart + 10;
                    m += 10;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// EF_Vehicles_Used
        /// </summary>
        public void Extract_EF_Vehicles_Used(int Pointer, byte[] Data, int lVehBlock)
        {
            // Both lists are rebuilt on each call. VehiclesUsed gets every kept record, and
            // VehicleList gets each distinct registration-number object.
            VehiclesUsed = new ArrayList();
            VehicleList = new ArrayList();

            try
            {
                int iStart, iEnd, iTemp, nsum, k;
                Int64 iUsedFrom, iUsedTo;
                char[] TrimChar = { '\0', ' ' };
                int iValue;
                CDCVehiclesUsed m_cDCVehiclesUsed;
                string sNum;
                byte[] newbt;
                byte[] newbt1;
                string s;
                Encoding enc;

                // Walks 31-byte strides from Pointer while the start is below the block end minus
                // two. Bytes 2-4 and 5-7 are 3-byte odometers, 8-11 and 12-15 the first and last
                // use in seconds, 16 the nation, 17 the code page and 18-30 the registration
                // number.
                iStart = Pointer;
                iEnd = lVehBlock;
                nsum = iStart + iEnd;

                    for (k = 0; iStart < nsum - 2; )
                    {
                        iUsedFrom = ((((Data[iStart + 8] & 0xFF) << 24) + ((Data[iStart + 9] & 0xFF) << 16) + ((Data[iStart + 10] & 0xFF) << 8) + (Data[iStart + 11] & 0xFF)));
                        iUsedTo = ((((Data[iStart + 12] & 0xFF) << 24) + ((Data[iStart + 13] & 0xFF) << 16) + ((Data[iStart + 14] & 0xFF) << 8) + (Data[iStart + 15] & 0xFF)));

                        // The record is kept only when both use times are non-zero; an all-zero
                        // slot is skipped.
                        if ((iUsedFrom != 0) && (iUsedTo != 0))
                        {
                            m_cDCVehiclesUsed = new CDCVehiclesUsed();
                            // VehicleUsed
                            int iDistBegin = (((Data[iStart + 2] & 0xFF) << 16) + ((Data[iStart + 3] & 0xFF) << 8) + (Data[iStart + 4] & 0xFF));
                            int iDistEnd = (((Data[iStart + 5] & 0xFF) << 16) + ((Data[iStart + 6] & 0xFF) << 8) + (Data[iStart + 7] & 0xFF));

                            // Bytes 31 and 32 are read as four BCD digits, one per nibble, for
                            // example 0x12 0x34 gives 1234.
                            iValue = (((Data[iStart + 31] & 0xF0) >> 4) * 1000 + (Data[iStart + 31] & 0x0F) * 100 + ((Data[iStart + 32] & 0xF0) >> 4) * 10 + (Data[iStart + 32] & 0x0F));


                            m_cDCVehiclesUsed.VehicleOdometerBegin = iDistBegin;
                            m_cDCVehiclesUsed.VehicleOdometerEnd = iDistEnd;
                            m_cDCVehiclesUsed.VehicleFirstUse = iUsedFrom;
                            m_cDCVehiclesUsed.VehicleLastUse = iUsedTo;
                            // When the first use is later than the last use, the last use and the
                            // end odometer are both stored as -1. Consumers can test for -1
                            // instead of trusting those two fields.
                            if (iUsedFrom > iUsedTo)
                            {
                                m_cDCVehiclesUsed.VehicleLastUse = -1;
                                m_cDCVehiclesUsed.VehicleOdometerEnd = -1;
                            }

                            m_cDCVehiclesUsed.VUBlockCounter = iValue;

                            // Byte 16 holds the nation and follows the usual rule: bytes 52 to 252
                            // become RFU, and other values are cast directly.
                            if ((Data[iStart + 14 + 2] < 52) || (Data[iStart + 14 + 2] > 252))
                                m_cDCVehiclesUsed.vehicleRegistration.vehicleRegistrationNation = (CNation.eNationNumeric)Data[iStart + 14 + 2];
                            else
                                m_cDCVehiclesUsed.vehicleRegistration.vehicleRegistrationNation = CNation.eNationNumeric.RFU;

                            sNum = Encoding.Default.GetString(Data, iStart + 16 + 2, 13).Trim(TrimChar);

                            // Byte 17 is the code page for the 13-byte number at 18-30. The iFlag
                            // branch below decides how that number is decoded.
                            m_cDCVehiclesUsed.vehicleRegistration.vehicleRegistrationNumber.CodePage = Data[iStart + 15 + 2];
                            iTemp = 0;
                            k = 0;
                            int num4 = iStart + 16 + 2;
                            newbt = new byte[Data.Length * 2];
                            newbt1 = new byte[26];
                            s = "";
                            // This call sets iFlag for this record and must stay before the test
                            // on the next line.
                            enc = GetEncodingValue(m_cDCVehiclesUsed.vehicleRegistration.vehicleRegistrationNumber.CodePage);
                            if (iFlag == 1)
                            {
                                sNum = Encoding.Default.GetString(Data, iStart + 16 + 2, 13).Trim(TrimChar);
                            }
                            else
                            {
                                s = enc.GetString(Data);
                                newbt = Encoding.Unicode.GetBytes(s);

                                // Uses the same UTF-16 extraction as the event parser: 26 bytes
                                // from (iStart + 18) * 2, dropping zero bytes at even offsets.
                                // Here k counts the kept bytes.
                                while (iTemp < 26)
                                {
                                    if (newbt[num4 * 2 + iTemp] == 0 && iTemp % 2 == 0)
                                    {
                                        iTemp++;
                                    }
                                    else
                                    {
                                        newbt1[k] = newbt[num4 * 2 + iTemp];
                                        iTemp++;
                                        k++;
                                    }
                                }
                                sNum = Encoding.Unicode.GetString(newbt1, 0, k).Trim(TrimChar);
                            }

                            m_cDCVehiclesUsed.vehicleRegistration.vehicleRegistrationNumber.VehicleRegNumber = sNum;
                            VehiclesUsed.Add(m_cDCVehiclesUsed);

                            // Only a registration-number object not already present under its
                            // Equals is appended.
                            if (!VehicleList.Contains(m_cDCVehiclesUsed.vehicleRegistration.vehicleRegistrationNumber))
                            {
                                VehicleList.Add(m_cDCVehiclesUsed.vehicleRegistration.vehicleRegistrationNumber);
                            }
                            NoOfCardVehicleRecords += 1;

                        }

                        iStart = iStart + 31;
                        k += 31;
                    }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Treats the activity block as a ring buffer. The 4-byte header holds two 16-bit offsets
        /// measured from Pointer + 4: where copying starts, and where the newest day record begins.
        /// The bytes are first unrolled into activitybytearray in linear order. Then they are
        /// walked record by record, producing CActivityDailyRecord and CActivityMode objects.
        /// </summary>
        public void Extract_EF_Driver_Activity_Data(int iPointer, byte[] Data, int iLenActivityData)
        {
            ActivityModes = new ArrayList();
            ActivityDailyRecords = new ArrayList();

            try
            {
                int unOldestDayRecPrevRecLength, unNewestDayRecLen;
                Int64 lRecordDate, lActivityChangeInfo;

                int m_iAcitvityPointer = iPointer;
                int m_iActivityLen = iLenActivityData;
                int iEndAddr = m_iAcitvityPointer + m_iActivityLen;
                // The first header value is used as the offset, from Pointer + 4, of the first
                // byte to copy. The second is the offset of the newest day record.
                unOldestDayRecPrevRecLength = ((Data[m_iAcitvityPointer] & 0xFF) << 8) + (Data[m_iAcitvityPointer + 1] & 0xFF);
                unNewestDayRecLen = ((Data[m_iAcitvityPointer + 2] & 0xFF) << 8) + (Data[m_iAcitvityPointer + 3] & 0xFF);

                byte[] activitybytearray = new byte[m_iActivityLen];

                int unStartAddr = m_iAcitvityPointer + 4 + unOldestDayRecPrevRecLength;
                int unEscapeLen = m_iActivityLen - 4;
                int unNewestDayRecAddr = m_iAcitvityPointer + 4 + unNewestDayRecLen;
                // The newest record's own length sits in its bytes 2-3. Adding it to that record's
                // start gives the address where copying stops.
                int unLatestDayRecLen = ((Data[unNewestDayRecAddr + 2] & 0xFF) << 8) + (Data[unNewestDayRecAddr + 3] & 0xFF);

                int unEndAddr = m_iAcitvityPointer + 4 + unNewestDayRecLen + unLatestDayRecLen;
                // If the stop address runs past the block, it wraps to the start of the data area.
                // For example, with Pointer 0 and block end 100, a newest offset of 90 and length
                // 20 give 114, which becomes 4 + 14 = 18.
                if (unEndAddr >= iEndAddr)
                {
                    unEndAddr = m_iAcitvityPointer + 4 + (unEndAddr - iEndAddr);
                }

                // Created a new proper array of arrange bytes to be used in the Split activity method
                for (int i = 0; i < 4; i++)  // For the header section
                {
                    activitybytearray[i] = Data[m_iAcitvityPointer + i];
                }

                int tempactivitybyte = 4;
                int m = 0;

                // The copy loop wraps at the block end and stops at the stop address or after
                // length - 4 bytes. For example, with Pointer 0, end 100, start offset 80 and stop
                // 34, it copies 84-99 (16 bytes) and then 4-33 (30 bytes). That leaves
                // tempactivitybyte at 50.
                for (; m < unEscapeLen; m++)
                {
                    activitybytearray[tempactivitybyte] = Data[unStartAddr];
                    unStartAddr++;
                    tempactivitybyte++;

                    if (unStartAddr == iEndAddr)
                    {
                        unStartAddr = m_iAcitvityPointer + 4;
                    }

                    if (unStartAddr == unEndAddr)
                    {
                        break;
                    }
                }

                // From here on, offsets index activitybytearray, and a record starts at
                // m_iAcitvityPointer + 4. Its previous length is at +4, its length at +6, its date
                // at +8, its presence counter at +12, its distance at +14, and 2-byte change
                // entries from +16.
                m_iAcitvityPointer = 0;

                // Daily record
                int activitybytearray2 = m_iAcitvityPointer + 4 + 12;

                // Loops while the current record's start + 12 lies inside the copied bytes.
                // activitybytearray2 and m_iAcitvityPointer advance together by each record's
                // length.
                for (; activitybytearray2 < tempactivitybyte;)
                {
                    CActivityDailyRecord m_cActivityDailyRecord = new CActivityDailyRecord();
                    unOldestDayRecPrevRecLength = ((activitybytearray[m_iAcitvityPointer + 4] & 0xFF) << 8) + (activitybytearray[m_iAcitvityPointer + 5] & 0xFF);
                    unNewestDayRecLen = ((activitybytearray[m_iAcitvityPointer + 6] & 0xFF) << 8) + (activitybytearray[m_iAcitvityPointer + 7] & 0xFF);

                    lRecordDate = (((activitybytearray[m_iAcitvityPointer + 8] & 0xFF) << 24) + ((activitybytearray[m_iAcitvityPointer + 9] & 0xFF) << 16) + ((activitybytearray[m_iAcitvityPointer + 10] & 0xFF) << 8) + (activitybytearray[m_iAcitvityPointer + 11] & 0xFF));
                    System.DateTime _dTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                    System.DateTime dTime = _dTime.AddSeconds(lRecordDate);
                    dTime.ToString();
                    // An undated record is not stored. If its length field is also 0, it is
                    // treated as 12 so the walk still moves forward.
                    if (lRecordDate == 0)
                    {
                        if (unNewestDayRecLen == 0)
                        {
                            unNewestDayRecLen += 12;  // for some case the last daily record length is 00
                        }
                    }
                    else
                    {
                        // A dated record with length 0 ends the walk, since advancing by 0 would
                        // loop forever on the same record.
                        if (unNewestDayRecLen == 0)
                            break;

                        m_cActivityDailyRecord.ActivityRecordDate = lRecordDate;
                        m_cActivityDailyRecord.ActivityPreviousRecordLength = unOldestDayRecPrevRecLength;
                        m_cActivityDailyRecord.ActivityRecordLength = unNewestDayRecLen;
                        int lACtivityDailyPresenceCounter = ((activitybytearray[m_iAcitvityPointer + 12] & 0xFF) << 8) + (activitybytearray[m_iAcitvityPointer + 13] & 0xFF);
                        m_cActivityDailyRecord.ActivityDailyPresenceCounter = lACtivityDailyPresenceCounter;
                        int lActivityDayDistance = ((activitybytearray[m_iAcitvityPointer + 14] & 0xFF) << 8) + (activitybytearray[m_iAcitvityPointer + 15] & 0xFF);
                        m_cActivityDailyRecord.ActivityDayDistance = lActivityDayDistance;

                        ActivityDailyRecords.Add(m_cActivityDailyRecord);

                        // The entry count is (length - 12) / 2; a length of 22 gives 5 entries.
                        // The count is also written to the console for each dated record.
                        int iNoOfSlots = (unNewestDayRecLen - 12) / 2;

                        System.Console.WriteLine("\t" + iNoOfSlots.ToString());

                        for (int j = 0; j < iNoOfSlots; j++)
                        {
                            CActivityMode m_cActivityMode = new CActivityMode();
                            m_cActivityMode.dtMode = dtBaseTime.AddSeconds(m_cActivityDailyRecord.ActivityRecordDate);

                            //-----------------------Activity Change Info------
                            int iData = ((activitybytearray[m_iAcitvityPointer + 16 + j * 2] & 0xFF) << 8) + (activitybytearray[m_iAcitvityPointer + 17 + j * 2] & 0xFF);
                            // The bits of each entry: 15 is the slot, 14 driving status, 13 card
                            // status, 11-12 activity and 0-10 minutes. For example, 0x1A3C gives
                            // slot 0, status bits 0, activity 3 and 572 minutes, which is 34320
                            // seconds.
                            m_cActivityMode.Slot = (CActivityMode.eSlot)((iData & 0x8000) >> 15);
                            m_cActivityMode.DrivingStatus = (CActivityMode.eDrivingStatus)((iData & 0x4000) >> 14);
                            m_cActivityMode.DriverCardStatus = (CActivityMode.eDriverCardStatus)((iData & 0x2000) >> 13);
                            m_cActivityMode.ActivityMode = (CActivityMode.eActivityMode)((iData & 0x1800) >> 11);

                            lActivityChangeInfo = (iData & 0x07FF);  // without slot, DS, CS, act, so take the bit 0 - 10 
                            lActivityChangeInfo = lActivityChangeInfo * 60;
                            m_cActivityMode.TimeOfChange = lActivityChangeInfo;

                            // Eleven bits allow up to 2047 minutes (122820 seconds). Entries above
                            // 86400 are left out of both lists and are not counted.
                            if (m_cActivityMode.TimeOfChange <= 86400)
                            {
                                ActivityModes.Add(m_cActivityMode);
                                m_cActivityDailyRecord.ModeList.Add(m_cActivityMode);
                                m_iNoOfCardActivityRecords = m_iNoOfCardActivityRecords + 1;
                            }
                        }
                    }
                    // Advances by the record's length, including for undated records, whose length
                    // was forced to 12 when its field was 0.
                    activitybytearray2 += unNewestDayRecLen;
                    m_iAcitvityPointer += unNewestDayRecLen;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// EF_Card_Download
        /// </summary>
        public void Extract_EF_Card_Download(int Pointer, byte[] Data)
        {

            // The four bytes at Pointer are big-endian seconds added to 1970-01-01. For example,
            // 00 00 0E 10 gives 3600, which is 01:00 on that day.
            DateTime _dTime = new DateTime(1970, 1, 1);

            Int64 lTime = (((Data[Pointer] & 0xFF) << 24) + ((Data[Pointer + 1] & 0xFF) << 16) + ((Data[Pointer + 2] & 0xFF) << 8) + (Data[Pointer + 3] & 0xFF));
            LastCardDownload = _dTime.AddSeconds(lTime);
        }

        /// <summary>
        /// EF_Driving_Licence_Info
        /// </summary>
        public void Extract_EF_Driving_Licence_Info(int Pointer, byte[] Data)
        {
            // Byte 0 is not read. Bytes 1-35 are the authority, 36 the nation (stored raw, without
            // the RFU mapping) and 37-52 the licence number. Both texts are read with
            // Encoding.Default and trimmed.
            char[] TrimChar = { '\0', ' ' };

            DrivingLicenceIssuingAuthority = Encoding.Default.GetString(Data, Pointer + 1, 35).Trim(TrimChar);
            DrivingLicenceIssuingNation = Data[Pointer + 36];
            DrivingLicenceNumber = Encoding.Default.GetString(Data, Pointer + 37, 16).Trim(TrimChar);
        }

        /// <summary>
        /// The layout: byte 0 is the nation and 1-16 the card number. Then come a code page at 17
        /// with the authority at 18-52, and three 4-byte times at 53, 57 and 61. A code page at 65
        /// precedes the surname (66-100), one at 101 the forename (102-136). BCD birth date at
        /// 137-140, language at 141-142.
        /// </summary>
        public void Extract_EF_Identification(int Pointer, byte[] Data)
        {
            char[] TrimChar = { '\0', ' ' };
            DateTime _dTime = new DateTime(1970, 1, 1);

            // Uses the usual nation rule: bytes 52 to 252 become RFU, and other values are cast
            // directly.
            if ((Data[Pointer] < 52) || (Data[Pointer] > 252))
                CardIssuingMemberState = (CNation.eNationNumeric)Data[Pointer];
            else
                CardIssuingMemberState = CNation.eNationNumeric.RFU;

            CardNumber = Encoding.Default.GetString(Data, Pointer + 1, 16).Trim(TrimChar);

            int iCodepage = Data[Pointer + 17];
            byte[] numArray = new byte[Data.Length * 2];
            string s = "";
            // This call sets iFlag for this field's code page, so it must come before the test
            // below.
            Encoding enc = GetEncodingValue(iCodepage);
            if (iFlag == 1)
            {
                CardIssuingAuthorityName = Encoding.Default.GetString(Data, Pointer + 17 + 1, 35).Trim(TrimChar);
            }
            else
            {
                s = enc.GetString(Data);
                numArray = Encoding.Unicode.GetBytes(s);
                // Position (Pointer + 18) * 2 with 70 bytes selects 35 characters of the UTF-16
                // copy. These match the 35 source bytes when the code page is single-byte.
                CardIssuingAuthorityName = Encoding.Unicode.GetString(numArray, (Pointer + 17 + 1) * 2, 70).Trim(TrimChar);
            }

            Int64 lTime = (((Data[Pointer + 53] & 0xFF) << 24) + ((Data[Pointer + 54] & 0xFF) << 16) + ((Data[Pointer + 55] & 0xFF) << 8) + (Data[Pointer + 56] & 0xFF));
            CardIssueDate = _dTime.AddSeconds(lTime);

            lTime = (((Data[Pointer + 57] & 0xFF) << 24) + ((Data[Pointer + 58] & 0xFF) << 16) + ((Data[Pointer + 59] & 0xFF) << 8) + (Data[Pointer + 60] & 0xFF));
            CardValidityBegin = _dTime.AddSeconds(lTime);

            lTime = (((Data[Pointer + 61] & 0xFF) << 24) + ((Data[Pointer + 62] & 0xFF) << 16) + ((Data[Pointer + 63] & 0xFF) << 8) + (Data[Pointer + 64] & 0xFF));
            // Four 0xFF bytes assemble to int -1 through the sign bit. That value is replaced with
            // MAX_ELAPSED_TIME_IN_SECONDS before conversion.
            if (lTime.Equals(-1L))
            {
                lTime = MAX_ELAPSED_TIME_IN_SECONDS;
            }
            CardExpiryDate = _dTime.AddSeconds(lTime);

            int iCodepage2 = Data[Pointer + 65];
            // The surname has its own code page, so iFlag is recomputed here before it is tested.
            enc = GetEncodingValue(iCodepage2);
            if (iFlag == 1)
            {
                HolderSurname = Encoding.Default.GetString(Data, Pointer + 65 + 1, 35).Trim(TrimChar);
            }
            else
            {
                s = enc.GetString(Data);
                numArray = Encoding.Unicode.GetBytes(s);
                // Pointer * 2 + 2 * 65 + 2 equals (Pointer + 66) * 2, the UTF-16 position of the
                // byte after the surname's code page.
                HolderSurname = Encoding.Unicode.GetString(numArray, Pointer * 2 + 2 * 65 + 2, 70).Trim(TrimChar);
            }
            int iCodepage3 = Data[Pointer + 101];
            enc = GetEncodingValue(iCodepage3);
            if (iFlag == 1)
            {
                HolderForename = Encoding.Default.GetString(Data, Pointer + 101 + 1, 35).Trim(TrimChar);
            }
            else
            {
                s = enc.GetString(Data);
                numArray = Encoding.Unicode.GetBytes(s);
                // By the same arithmetic, this is (Pointer + 102) * 2, the first forename
                // character, read as 35 characters.
                HolderForename = Encoding.Unicode.GetString(numArray, Pointer * 2 + 2 * 101 + 2, 70).Trim(TrimChar);
            }

            // The birth date is stored as BCD with the year in bytes 137-138, the month in 139 and
            // the day in 140. For example, 0x19 0x85 0x07 0x14 gives 1985-07-14.
            int iValue = (((Data[Pointer + 140] & 0xF0) >> 4) * 10 + (Data[Pointer + 140] & 0x0F));
            int iValue2 = (((Data[Pointer + 139] & 0xF0) >> 4) * 10 + (Data[Pointer + 139] & 0x0F));
            int iValue3 = (((Data[Pointer + 137] & 0xF0) >> 4) * 1000 + (Data[Pointer + 137] & 0x0F) * 100 + ((Data[Pointer + 138] & 0xF0) >> 4) * 10 + (Data[Pointer + 138] & 0x0F));
            // Month 1-12 and day 1-31 are required; otherwise the birth date falls back to
            // 1970-01-01.
            if ((iValue2 < 13) && (iValue2 > 0) && (iValue > 0 )&& (iValue < 32) )
            {
                CardHolderBirthDate = new DateTime(iValue3, iValue2, iValue);
            }
            else
            {
                CardHolderBirthDate = new DateTime(1970, 01, 01);
            }
            CardHolderPreferredLanguage = Encoding.Default.GetString(Data, Pointer + 141, 2).Trim(TrimChar);
        }

        /// <summary>
        /// EF_Control_Activity_Data
        /// </summary>
        public void Extract_EF_Control_Activity_Data(int Pointer, byte[] Data, int iLenControlActivityBlock)
        {
            // Replaced on each call. A caught exception leaves the records read so far.
            ControlActivities = new ArrayList();

            char[] TrimChar = { '\0', ' ' };

            Int64 lTime, lBegTime, lEndTime;
            int iStart, iEnd, nsum, m;
            CDControlActivity m_cDCControlActivity;
            string sNum;
            int k, temp, num4;
            byte[] newbt;
            byte[] newbt1;
            string u;
            Encoding enc;

            try
            {
                // Walks 46-byte records. Byte 0 is the control type and 1-4 the time. Then come
                // the card type at 5, the card nation at 6, the card number at 7-22, the vehicle
                // nation at 23, a code page at 24 and a 13-byte number at 25-37. The download
                // period runs from 38-41 to 42-45.
                iStart = Pointer;
                iEnd = iLenControlActivityBlock;

                nsum = iStart + iEnd;
                m = 0;

                //---------------- Control Activity Data--------------
                for (; iStart < nsum; )
                {
                    lTime = (((Data[iStart + 1] & 0xFF) << 24) + ((Data[iStart + 2] & 0xFF) << 16) + ((Data[iStart + 3] & 0xFF) << 8) + (Data[iStart + 4] & 0xFF));

                    // A zero control time marks an unused slot and is skipped.
                    if (lTime != 0)
                    {
                        m_cDCControlActivity = new CDControlActivity();

                        m_cDCControlActivity.ControlType = Data[iStart];

                        m_cDCControlActivity.ControlTime = lTime;
                        m_cDCControlActivity.ControlCardNumber.CardType = (CEquipmentType.eEquipmentType)Data[iStart + 5];
                        if ((Data[iStart + 6] < 52) || (Data[iStart + 6] > 252))
                            m_cDCControlActivity.ControlCardNumber.CardIssuingMemberState = (CNation.eNationNumeric)Data[iStart + 6];
                        else
                            m_cDCControlActivity.ControlCardNumber.CardIssuingMemberState = CNation.eNationNumeric.RFU;

                        string s = Encoding.Default.GetString(Data, iStart + 7, 16).Trim(TrimChar);
                        m_cDCControlActivity.ControlCardNumber.sCardNumber = s;

                        //-------------- Vehicle used -------------------
                        if ((Data[iStart + 23] < 52) || (Data[iStart + 23] > 252))
                            m_cDCControlActivity.ControlVehicleRegistration.vehicleRegistrationNation = (CNation.eNationNumeric)Data[iStart + 23];
                        else
                            m_cDCControlActivity.ControlVehicleRegistration.vehicleRegistrationNation = CNation.eNationNumeric.RFU;

                        m_cDCControlActivity.ControlVehicleRegistration.vehicleRegistrationNumber.CodePage = Data[iStart + 24];
                        k = 0;
                        temp = 0;
                        num4 = iStart + 25;
                        sNum = "";
                        newbt = new byte[Data.Length* 2];
                        newbt1 = new byte[26];
                        u = "";
                        // This call sets iFlag for the vehicle number's code page and must stay
                        // before the test below.
                        enc = GetEncodingValue(m_cDCControlActivity.ControlVehicleRegistration.vehicleRegistrationNumber.CodePage);
                        if (iFlag == 1)
                        {
                            sNum = Encoding.Default.GetString(Data, iStart + 25, 13).Trim(TrimChar);
                        }
                        else
                        {
                            u = enc.GetString(Data);
                            newbt = Encoding.Unicode.GetBytes(u);

                            // Uses the same UTF-16 extraction as the event parser, starting at
                            // (iStart + 25) * 2.
                            while (k < 26)
                            {
                                if (newbt[num4 * 2 + k] == 0 && k % 2 == 0)
                                {
                                    k++;
                                }
                                else
                                {
                                    newbt1[temp] = newbt[num4 * 2 + k];
                                    k++;
                                    temp++;
                                }
                            }
                            sNum = Encoding.Unicode.GetString(newbt1, 0, temp).Trim(TrimChar);
                        }

                        m_cDCControlActivity.ControlVehicleRegistration.vehicleRegistrationNumber.VehicleRegNumber = sNum;
                        //----------------Control Time Extract -------------

                        lBegTime = (((Data[iStart + 38] & 0xFF) << 24) + ((Data[iStart + 39] & 0xFF) << 16) + ((Data[iStart + 40] & 0xFF) << 8) + (Data[iStart + 41] & 0xFF));

                        lEndTime = (((Data[iStart + 42] & 0xFF) << 24) + ((Data[iStart + 43] & 0xFF) << 16) + ((Data[iStart + 44] & 0xFF) << 8) + (Data[iStart + 45] & 0xFF));

                        // The download period bounds are stored as raw seconds, not converted to
                        // DateTime.
                        m_cDCControlActivity.ControlDownloadPeriodBegin = lBegTime;
                        m_cDCControlActivity.ControlDownloadPeriodEnd = lEndTime;

                        ControlActivities.Add(m_cDCControlActivity);
                        m_bControlActivityBlock = true;
                    }
                    iStart = iStart + 46;
                    m += 46;
                }
            }
            catch (Exception)
            {
            }
        }

        public void Extract_EF_Specific_Conditions(int Pointer, byte[] Data, int iLenSpecificConditionBlock)
        {
            SpecificConditions = new ArrayList();
            Int64 lTime;
            int m = 0;
            // The count is reset so it reflects only this block.
            this.NoOfSpecificConditionRecords = 0;
            try
            {
                int iStart = Pointer;
                int iEnd = iLenSpecificConditionBlock;
                int nSum = iStart + iEnd;

                // Records are 5 bytes: bytes 0-3 are the entry time and byte 4 the condition type.
                for (; iStart < nSum; )
                {
                    lTime = (((Data[iStart] & 0xFF) << 24) + ((Data[iStart + 1] & 0xFF) << 16) + ((Data[iStart + 2] & 0xFF) << 8) + (Data[iStart + 3] & 0xFF));
                    // Keeps times strictly between 0 and 2147483647. A first byte of 0x80 or more
                    // produces a negative value, so it is excluded, and so is 0x7FFFFFFF itself.
                    if ((lTime > 0) && (lTime < 2147483647))
                    {
                        CSpecificCondition m_cSpecificCondition = new CSpecificCondition();
                        m_cSpecificCondition.EntryTime = lTime;
                        m_cSpecificCondition.SpecificConditionType = (CSpecificConditionType.eSpecificCondition)Data[iStart + 4];
                        SpecificConditions.Add(m_cSpecificCondition);
                        this.NoOfSpecificConditionRecords += 1;
                    }

                    iStart = iStart + 5;
                    m += 5;
                }
            }
            catch (Exception e)
            {
                // Unlike the other extractors, this one writes the exception text to the console.
                // The list keeps the records added before the failure.
                System.Console.Write(e.ToString());
            }
        }

        /// <summary>
        /// Maps a code-page byte to an Encoding. Values 0x01 to 0x10 in the table give numbered
        /// code pages, and 0x50 and 0x55 give KOI8 encodings by name. Any other value, including
        /// 0x00, returns Encoding.Default and sets iFlag to 1.
        /// </summary>
        public Encoding GetEncodingValue(int iCodepage)
        {
            // The flag is cleared first, so after the call it reflects only this code page.
            iFlag = 0;
            Encoding enc;
            switch (iCodepage)
            {
                case 0x01:
                    enc = Encoding.GetEncoding(1252);
                    break;
                case 0x02:
                    enc = Encoding.GetEncoding(28592);
                    break;
                case 0x03:
                    enc = Encoding.GetEncoding(28593);
                    break;
                case 0x05:
                    enc = Encoding.GetEncoding(28595);
                    break;
                case 0x07:
                    enc = Encoding.GetEncoding(28597);
                    break;
                case 0x09:
                    enc = Encoding.GetEncoding(28599);
                    break;
                case 0x0D:
                    enc = Encoding.GetEncoding(28603);
                    break;
                case 0x0F:
                    enc = Encoding.GetEncoding(28605);
                    break;
                case 0x10:
                    enc = Encoding.GetEncoding(1250);
                    break;
                case 0x50:  // KOI8-R
                    enc = Encoding.GetEncoding("koi8-r");
                    break;
                case 0x55:
                    enc = Encoding.GetEncoding("koi8-u");
                    break;
                // An unknown code page makes callers read the raw bytes with Encoding.Default
                // instead of re-decoding.
                default:
                    enc = Encoding.Default;
                    iFlag = 1;
                    break;
            }
            return enc;
        }

        /// <summary>
        /// Repeats the ring-buffer copy of Extract_EF_Driver_Activity_Data but stores no records.
        /// It only derives FirstActivityDate and LastActivityDate from the change entries. It
        /// returns 0 on every path, including after a caught exception.
        /// </summary>
        public Int32 Extract_EF_Driver_Activity_DataNew(int iPointer, byte[] Data, int iLenActivityData)
        {
            try
            {
                int m_iOldestDayRecPrevRecLength, m_iNewestDayRecLen;
                Int64 lRecordDate, lActivityChangeInfo;
                bool isfirst = true;
                int m_iAcitvityPointer = iPointer;
                int m_iActivityLen = iLenActivityData;
                int iEndAddr = m_iAcitvityPointer + m_iActivityLen;

                m_iOldestDayRecPrevRecLength = ((Data[m_iAcitvityPointer] & 0xFF) << 8) + (Data[m_iAcitvityPointer + 1] & 0xFF);
                m_iNewestDayRecLen = ((Data[m_iAcitvityPointer + 2] & 0xFF) << 8) + (Data[m_iAcitvityPointer + 3] & 0xFF);

                byte[] activitybytearray = new byte[m_iActivityLen];

                int unStartAddr = m_iAcitvityPointer + 4 + m_iOldestDayRecPrevRecLength;
                int unEscapeLen = m_iActivityLen - 4;
                int unNewestDayRecAddr = m_iAcitvityPointer + 4 + m_iNewestDayRecLen;
                int unLatestDayRecLen = ((Data[unNewestDayRecAddr + 2] & 0xFF) << 8) + (Data[unNewestDayRecAddr + 3] & 0xFF);

                int unEndAddr = m_iAcitvityPointer + 4 + m_iNewestDayRecLen + unLatestDayRecLen;
                if (unEndAddr >= iEndAddr)
                {
                    unEndAddr = m_iAcitvityPointer + 4 + (unEndAddr - iEndAddr);
                }

                // Created a new proper array of arrange bytes to be used in the Split activity method
                for (int i = 0; i < 4; i++)  // For the header section
                {
                    activitybytearray[i] = Data[m_iAcitvityPointer + i];
                }

                int tempactivitybyte = 4;
                int m = 0;

                for (; m < unEscapeLen; m++)
                {
                    activitybytearray[tempactivitybyte] = Data[unStartAddr];
                    unStartAddr++;
                    tempactivitybyte++;

                    if (unStartAddr == iEndAddr)
                    {
                        unStartAddr = m_iAcitvityPointer + 4;
                    }

                    if (unStartAddr == unEndAddr)
                    {
                        break;
                    }
                }

                m_iAcitvityPointer = 0;
                Int64 inextonepoint = 0;
                Int64 ilastonepoint = 0;

                // Daily record
                int iLoop2 = m_iAcitvityPointer + 4 + 12;

                for (; iLoop2 < tempactivitybyte; )
                {
                    m_iNewestDayRecLen = ((activitybytearray[m_iAcitvityPointer + 6] & 0xFF) << 8) + (activitybytearray[m_iAcitvityPointer + 7] & 0xFF);

                    // Stops once m_iAcitvityPointer + 12 passes the number of copied bytes, before
                    // the date is read.
                    if (m_iAcitvityPointer + 12 > tempactivitybyte)
                        break;

                    lRecordDate = (((activitybytearray[m_iAcitvityPointer + 8] & 0xFF) << 24) + ((activitybytearray[m_iAcitvityPointer + 9] & 0xFF) << 16) + ((activitybytearray[m_iAcitvityPointer + 10] & 0xFF) << 8) + (activitybytearray[m_iAcitvityPointer + 11] & 0xFF));

                    // An undated record is skipped by a fixed 12 bytes, whatever its length field
                    // holds.
                    if (lRecordDate == 0)
                    {
                        iLoop2 += 12;
                        m_iAcitvityPointer += 12;
                    }
                    else
                    {
                        // A dated record with length 0 ends the walk, since it would not advance.
                        if (m_iNewestDayRecLen == 0)
                            break;

                        int iNoOfSlots = (m_iNewestDayRecLen - 12) / 2;
                        for (int j = 0; j < iNoOfSlots; j++)
                        {
                            // The entry indexes are checked against the array length, so an entry
                            // count larger than the data stops this record early.
                            if ((m_iAcitvityPointer + 16 + (j * 2) >= m_iActivityLen )||( m_iAcitvityPointer + 17 + (j * 2) >= m_iActivityLen ))  
                                break;
                            int iData = ((activitybytearray[m_iAcitvityPointer + 16 + j * 2] & 0xFF) << 8) + (activitybytearray[m_iAcitvityPointer + 17 + j * 2] & 0xFF);
                            lActivityChangeInfo = (iData & 0x07FF);  // without slot, DS, CS, act, so take the bit 0 - 10 

                            // Entry 0 of each day is ignored. The others give an absolute time of
                            // date + minutes * 60, for example 86400 + 90 * 60 = 91800.
                            if (j != 0)
                            {
                                // The first considered entry sets inextonepoint and
                                // FirstActivityDate once; FirstActivityDate is not changed
                                // afterwards.
                                if (isfirst)
                                {
                                    inextonepoint = lRecordDate + lActivityChangeInfo * 60;
                                    FirstActivityDate = inextonepoint;
                                    isfirst = false;
                                }
                                else
                                {
                                    // A later entry earlier than inextonepoint lowers
                                    // inextonepoint and copies the current ilastonepoint into
                                    // LastActivityDate. One later than ilastonepoint raises
                                    // ilastonepoint and LastActivityDate.
                                    if ((lRecordDate + lActivityChangeInfo * 60) < inextonepoint)
                                    {
                                        inextonepoint = lRecordDate + lActivityChangeInfo * 60;
                                        LastActivityDate = ilastonepoint;
                                    }
                                    else
                                    {
                                        if ((lRecordDate + lActivityChangeInfo * 60) > ilastonepoint)
                                        {
                                            ilastonepoint = lRecordDate + lActivityChangeInfo * 60;
                                            LastActivityDate = ilastonepoint;
                                        }
                                    }
                                }
                            }
                        }
                        // A dated record advances by its own length.
                        iLoop2 += m_iNewestDayRecLen;
                        m_iAcitvityPointer += m_iNewestDayRecLen;
                    }
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }
        #endregion
    }
}
