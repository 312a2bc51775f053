using System;

namespace ZentaRio
{
    public class CVUCalibrationRecord
    {
        /// <summary>
        /// Workshop can read or interrupt the AdsDef data exchange protocol 
        /// (in an unsecured manner since no workshop card is available yet) 
        /// to maybe set the vu_DefToBeActivated_Time attribute. After 
        /// switching the ignition off this allows to calibrate the 
        /// VuOverviewBlock downloaded on the card before it is generally 
        /// made public which is when this attribute is smaller than the 
        /// current Vu_CurrentDateTime. This must be impossible though, such 
        /// that even workshops only realize after switching off the ignition 
        /// that they have not been able to read the whole VuOverviewBlock. 
        /// Similar with the Vu calibration block, where the act of calibration
        ///  means the switch from the initial NCM to the calibrated one. A 
        /// workshop might be able to read the VuOverviewBlock but not the 
        /// vehicle calibration block even though the calibration block 
        /// happens to be the one which returns the ICCIdentification. 
        /// </summary>
        public enum eCalibrationPurpose
        {
            /// <summary>
            /// Values match the raw purpose byte. The VU block parse treats 3, FirstCalibration, as
            /// the event that sets the installation date.
            /// </summary>
            Reserved = 0x00,
            Activation = 0x01,
            FirstInstallation = 0x02,
            FirstCalibration = 0x03,
            PeriodicInspection = 0x04
        }

        private eCalibrationPurpose m_CalibrationPurpose;
        public eCalibrationPurpose CalibrationPurpose
        {
            get { return m_CalibrationPurpose; }
            set { m_CalibrationPurpose = value; }
        }

        private CName m_WorkshopName;
        public CName WorkshopName
        {
            get { return m_WorkshopName; }
            set { m_WorkshopName = value; }
        }

        /// <summary>
        /// The workshop address uses the name type, the same 36-byte code page plus text layout as
        /// the workshop name.
        /// </summary>
        private CName m_WorkshopAddress;
        public CName WorkshopAddress
        {
            get { return m_WorkshopAddress; }
            set { m_WorkshopAddress = value; }
        }

        private CFullCardNumber m_WorkshopCardNumber;
        public CFullCardNumber WorkshopCardNumber
        {
            get { return m_WorkshopCardNumber; }
            set { m_WorkshopCardNumber = value; }
        }

        private DateTime m_dtWorkshopExpiryDate;
        public DateTime WorkshopExpiryDate
        {
            get { return m_dtWorkshopExpiryDate; }
            set { m_dtWorkshopExpiryDate = value; }
        }

        private string m_sVehicleIdentificationNumber;
        public string VehicleIdentificationNumber
        {
            get { return m_sVehicleIdentificationNumber; }
            set { m_sVehicleIdentificationNumber = value; }
        }

        private CVehicleRegistrationIdentification m_VehicleRegistrationIdentification;
        public CVehicleRegistrationIdentification VehicleRegistrationIdentification
        {
            get { return m_VehicleRegistrationIdentification; }
            set { m_VehicleRegistrationIdentification = value; }
        }

        private int m_iVehicleCharacteristicConstant;
        public int VehicleCharacteristicConstant
        {
            get { return m_iVehicleCharacteristicConstant; }
            set { m_iVehicleCharacteristicConstant = value; }
        }

        private int m_iConstantOfRecordingEquipment;
        public int ConstantOfRecordingEquipment
        {
            get { return m_iConstantOfRecordingEquipment; }
            set { m_iConstantOfRecordingEquipment = value; }
        }

        /// <summary>
        /// Meant to hold the circumference with the low 3 bits of the raw field already dropped, as
        /// the VU block parse does.
        /// </summary>
        private int m_iTyreCircumference;
        public int TyreCircumference
        {
            get { return m_iTyreCircumference; }
            set { m_iTyreCircumference = value; }
        }

        private string m_sTyreSize;
        public string TyreSize
        {
            get { return m_sTyreSize; }
            set { m_sTyreSize = value; }
        }

        private byte m_yAuthorisedSpeed;
        public byte AuthorisedSpeed
        {
            get { return m_yAuthorisedSpeed; }
            set { m_yAuthorisedSpeed = value; }
        }

        /// <summary>
        /// Both odometer values come from 3-byte fields, so they always fit in an int and are never
        /// negative.
        /// </summary>
        private int m_iOldOdometerValue;
        public int OldOdometerValue
        {
            get { return m_iOldOdometerValue; }
            set { m_iOldOdometerValue = value; }
        }

        private int m_iNewOdometerValue;
        public int NewOdometerValue
        {
            get { return m_iNewOdometerValue; }
            set { m_iNewOdometerValue = value; }
        }

        private DateTime m_dtOldTimeValue;
        public DateTime OldTimeValue
        {
            get { return m_dtOldTimeValue; }
            set { m_dtOldTimeValue = value; }
        }

        private DateTime m_dtNewTimeValue;
        public DateTime NewTimeValue
        {
            get { return m_dtNewTimeValue; }
            set { m_dtNewTimeValue = value; }
        }

        private DateTime m_dtNextCalibrationDate;
        public DateTime NextCalibrationDate
        {
            get { return m_dtNextCalibrationDate; }
            set { m_dtNextCalibrationDate = value; }
        }

        /// <summary>
        /// Strings start empty and dates at 1970-01-01, so unread fields show as empty values
        /// rather than null.
        /// </summary>
        public CVUCalibrationRecord()
        {
            m_CalibrationPurpose = eCalibrationPurpose.Reserved;
            m_WorkshopName = new CName();
            m_WorkshopAddress = new CName();
            m_WorkshopCardNumber = new CFullCardNumber();
            m_dtWorkshopExpiryDate = new DateTime(1970, 1, 1);
            m_sVehicleIdentificationNumber = "";
            m_VehicleRegistrationIdentification = new CVehicleRegistrationIdentification();
            m_iVehicleCharacteristicConstant = 0;
            m_iConstantOfRecordingEquipment = 0;
            m_iTyreCircumference = 0;
            m_sTyreSize = "";
            m_yAuthorisedSpeed = 0;
            m_iOldOdometerValue = 0;
            m_iNewOdometerValue = 0;
            m_dtOldTimeValue = new DateTime(1970, 1, 1);
            m_dtNewTimeValue = new DateTime(1970, 1, 1);
            m_dtNextCalibrationDate = new DateTime(1970, 1, 1);
        }
    }
}
