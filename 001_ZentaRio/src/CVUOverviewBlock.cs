/*
 * Holds the overview data of a vehicle unit download: two certificates, the vehicle identification
 * number and registration, the current time, the downloadable period, both card slot states,
 * download activity data, counted lists of company locks and controls, and a signature.
 * Extract_Identification is the one method that reads raw bytes, filling the identification number
 * and registration fields from fixed offsets in a buffer. Each count field is separate from its
 * list and not kept in step with it.
 */
using System;
using System.Text;

using System.Collections;

namespace ZentaRio
{
    // ============================================================
    // VU Overview Block
    // ============================================================
    public class CVUOverviewBlock
    {
        private byte[] m_sMemberStateCertificate;
        private byte[] m_sVUCertificate;
        private string m_sVehicleIdentificationNumber;// 17 bytes incl. \0
        private CVehicleRegistrationIdentification m_VehicleRegistrationIdentification;
        private long m_lCurrentDateTime;
        private CVUDownloadablePeriod m_VUDownloadablePeriod;
        private CEquipmentType.eEquipmentType m_CardSlotsStatus1;
        private CEquipmentType.eEquipmentType m_CardSlotsStatus2;
        private CVUDownloadActivityData m_VUDownloadActivityData;
        private byte m_yNoOfLocks;
        private ArrayList m_VUCompanyLockList;
        private byte m_yNoOfControls;
        private ArrayList m_VUControlActivityList;
        private byte[] m_sSignature;

        public CVUOverviewBlock()
        {
            // Both certificate buffers and the signature are sized by constants of the ZentaRio
            // class and start zero-filled.
            m_sMemberStateCertificate = new byte[ZentaRio.MAX_CERTIFICATE_SIZE];
            m_sVUCertificate = new byte[ZentaRio.MAX_CERTIFICATE_SIZE];
            m_VehicleRegistrationIdentification = new CVehicleRegistrationIdentification();
            m_sVehicleIdentificationNumber = "";
            m_lCurrentDateTime = 0;
            m_VUDownloadablePeriod = new CVUDownloadablePeriod();
            // Both slot states start as Driver_Card, so a new block reports two driver cards until
            // they are set.
            m_CardSlotsStatus1 = CEquipmentType.eEquipmentType.Driver_Card;
            m_CardSlotsStatus2 = CEquipmentType.eEquipmentType.Driver_Card;
            m_VUDownloadActivityData = new CVUDownloadActivityData();
            m_yNoOfLocks = 0;
            m_VUCompanyLockList = new ArrayList();
            m_yNoOfControls = 0;
            m_VUControlActivityList = new ArrayList();
            m_sSignature = new byte[ZentaRio.MAX_SIGNATURE_SIZE];
        }

        public byte[] VUCertificate
        {
            get { return m_sVUCertificate; }
            set { m_sVUCertificate = value; }
        }

        public byte[] MemberStateCertificate
        {
            get { return m_sMemberStateCertificate; }
            set { m_sMemberStateCertificate = value; }
        }

        public string VehicleIdentificationNumber
        {
            get { return m_sVehicleIdentificationNumber; }
            set { m_sVehicleIdentificationNumber = value; }
        }

        public CVehicleRegistrationIdentification VehicleRegistrationIdentification
        {
            get { return m_VehicleRegistrationIdentification; }
            set { m_VehicleRegistrationIdentification = value; }
        }

        public long CurrentDateTime
        {
            get { return m_lCurrentDateTime; }
            set { m_lCurrentDateTime = value; }
        }

        public CVUDownloadablePeriod VUDownloadablePeriod
        {
            get { return m_VUDownloadablePeriod; }
            set { m_VUDownloadablePeriod = value; }
        }

        public CEquipmentType.eEquipmentType CardSlotsStatus1
        {
            get { return m_CardSlotsStatus1; }
            set { m_CardSlotsStatus1 = value; }
        }

        public CEquipmentType.eEquipmentType CardSlotsStatus2
        {
            get { return m_CardSlotsStatus2; }
            set { m_CardSlotsStatus2 = value; }
        }

        public CVUDownloadActivityData VUDownloadActivityData
        {
            get { return m_VUDownloadActivityData; }
            set { m_VUDownloadActivityData = value; }
        }

        public byte NoOfLocks
        {
            get { return m_yNoOfLocks; }
            set { m_yNoOfLocks = value; }
        }

        public ArrayList VUCompanyLockList
        {
            get { return m_VUCompanyLockList; }
            set { m_VUCompanyLockList = value; }
        }

        public byte NoOfControls
        {
            get { return m_yNoOfControls; }
            set { m_yNoOfControls = value; }
        }

        public ArrayList VUControlActivityList
        {
            get { return m_VUControlActivityList; }
            set { m_VUControlActivityList = value; }
        }

        public byte[] Signature
        {
            get { return m_sSignature; }
            set { m_sSignature = value; }
        }

        /// <summary>
        /// Reads from Data starting 388 bytes past Pointer; for Pointer = 0 it takes the
        /// identification number from bytes 388 to 404, the nation from byte 405, the code page
        /// from byte 406 and the registration number from bytes 407 to 419, so Data must hold at
        /// least Pointer + 420 bytes or the reads throw.
        /// </summary>
        public void Extract_Identification(int Pointer, byte[] Data)
        {
            // Trim removes these characters only at both ends, so padding is stripped while a
            // space inside the text stays.
            char[] charsToTrim = { '\0', ' ' };
            VehicleIdentificationNumber = Encoding.Default.GetString(Data, Pointer + 388, 17).Trim(charsToTrim);
            // The byte is cast straight to the enum, so a value with no named member is stored as
            // is rather than rejected.
            VehicleRegistrationIdentification.vehicleRegistrationNation = (CNation.eNationNumeric)Data[Pointer + 388 + 17];
            VehicleRegistrationIdentification.vehicleRegistrationNumber.CodePage = Data[Pointer + 388 + 17 + 1];
            // Decoded with Encoding.Default like the identification number; the code page byte
            // stored just above does not change how these bytes are decoded. Values go into the
            // existing nested objects, so a null VehicleRegistrationIdentification makes this
            // throw NullReferenceException.
            VehicleRegistrationIdentification.vehicleRegistrationNumber.VehicleRegNumber = Encoding.Default.GetString(Data, Pointer + 388 + 17 + 1 + 1, 13).Trim(charsToTrim);
        }
    }
}
