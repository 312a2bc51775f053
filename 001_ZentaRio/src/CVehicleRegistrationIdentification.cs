/*
 * Holds a vehicle's registration as a nation and a registration number object; a new instance
 * reports NoInformationAvailable and a fresh number object.
 * CVUOverviewBlock.Extract_Identification writes into both through the getters, changing this
 * object in place.
 */
namespace ZentaRio
{
    // ============================================================
    // Vehicle registration identification
    // ============================================================
    public class CVehicleRegistrationIdentification
    {
        private CNation.eNationNumeric m_vehicleRegistrationNation;
        private CVehicleRegistrationNumber m_vehicleRegistrationNumber;

        public CVehicleRegistrationIdentification()
        {
            m_vehicleRegistrationNation = CNation.eNationNumeric.NoInformationAvailable;
            m_vehicleRegistrationNumber = new CVehicleRegistrationNumber();
        }

        public CNation.eNationNumeric vehicleRegistrationNation
        {
            get { return m_vehicleRegistrationNation; }
            set { m_vehicleRegistrationNation = value; }
        }

        public CVehicleRegistrationNumber vehicleRegistrationNumber
        {
            get { return m_vehicleRegistrationNumber; }
            set { m_vehicleRegistrationNumber = value; }
        }
    }
}
