/*
 * Holds one card insertion and withdrawal entry of a vehicle unit: the holder's names, the full
 * card number and expiry, the insertion time and odometer, the slot, the withdrawal time and
 * odometer, the vehicle registration and a manual input flag. The constructor creates every nested
 * object and gives each time the same fixed DateTime, so a new record reads as a complete entry
 * whose times are all equal until a parser overwrites them.
 */
using System;

namespace ZentaRio
{
    // ============================================================
    // VU Card IW Record
    // Only applies to "Vehicle Unit (VU) DataDownload Protocol".
    // ============================================================
    public class CVUCardIWRecord
    {
        private CName m_HolderSurname;
        private CName m_HolderFirstNames;
        private CFullCardNumber m_FullCardNumber;
        private DateTime m_dtCardExpiryDate;
        private DateTime m_dtCardInsertionTime;
        /// <summary>
        /// Odometer readings are plain ints with no unit or range check here; both start at 0.
        /// </summary>
        private int m_VehicleOdometerValueAtInsertion;
        /// <summary>
        /// Raw slot number byte starting at 0; this class does not restrict which values are
        /// stored.
        /// </summary>
        private byte m_yCardSlotNumber;
        private DateTime m_dtCardWithdrawalTime;
        private int m_VehicleOdometerValueAtWithdrawal;
        private CVehicleRegistrationIdentification m_VehicleRegistrationIdentification;
        private byte m_yManualInputFlag; // (00: card insertion period, 01: manual-input period)

        public CVUCardIWRecord()
        {
            m_HolderSurname = new CName();
            m_HolderFirstNames = new CName();
            m_FullCardNumber = new CFullCardNumber();
            // Expiry, insertion and withdrawal times all start at the same value, and no check
            // here keeps withdrawal at or after insertion.
            m_dtCardExpiryDate = new DateTime(1970, 1, 1);
            m_dtCardInsertionTime = new DateTime(1970, 1, 1);
            m_VehicleOdometerValueAtInsertion = 0;
            m_yCardSlotNumber = 0;
            m_dtCardWithdrawalTime = new DateTime(1970, 1, 1);
            m_VehicleOdometerValueAtWithdrawal = 0;
            m_VehicleRegistrationIdentification = new CVehicleRegistrationIdentification();
            // Any byte value is kept as given; only 0 and 1 have the meanings noted on the field.
            m_yManualInputFlag = 0;
        }

        /// <summary>
        /// Holder names are separate CName objects created per record, so two records share one
        /// only if a caller assigns the same object.
        /// </summary>
        public CName HolderSurname
        {
            get { return m_HolderSurname; }
            set { m_HolderSurname = value; }
        }

        public CName HolderFirstNames
        {
            get { return m_HolderFirstNames; }
            set { m_HolderFirstNames = value; }
        }

        public CFullCardNumber FullCardNumber
        {
            get { return m_FullCardNumber; }
            set { m_FullCardNumber = value; }
        }

        public DateTime CardExpiryDate
        {
            get { return m_dtCardExpiryDate; }
            set { m_dtCardExpiryDate = value; }
        }

        public DateTime CardInsertionTime
        {
            get { return m_dtCardInsertionTime; }
            set { m_dtCardInsertionTime = value; }
        }

        public int VehicleOdometerValueAtInsertion
        {
            get { return m_VehicleOdometerValueAtInsertion; }
            set { m_VehicleOdometerValueAtInsertion = value; }
        }

        public byte CardSlotNumber
        {
            get { return m_yCardSlotNumber; }
            set { m_yCardSlotNumber = value; }
        }

        public DateTime CardWithdrawalTime
        {
            get { return m_dtCardWithdrawalTime; }
            set { m_dtCardWithdrawalTime = value; }
        }

        public int VehicleOdometerValueAtWithdrawal
        {
            get { return m_VehicleOdometerValueAtWithdrawal; }
            set { m_VehicleOdometerValueAtWithdrawal = value; }
        }

        public CVehicleRegistrationIdentification VehicleRegistrationIdentification
        {
            get { return m_VehicleRegistrationIdentification; }
            set { m_VehicleRegistrationIdentification = value; }
        }

        public byte ManualInputFlag
        {
            get { return m_yManualInputFlag; }
            set { m_yManualInputFlag = value; }
        }
    }
}
