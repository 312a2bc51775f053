/*
 * Holds one vehicle-usage record made of begin and end odometer readings, first and last use
 * values stored as longs, a registration identification object and a block counter, each read and
 * written through a plain property with no checks.
 */
namespace ZentaRio
{
    public class CDCVehiclesUsed
    {
        int m_iVehicleOdometerBegin;
        int m_iVehicleOdometerEnd;
        long m_lVehicleFirstUse;
        long m_lVehicleLastUse;
        CVehicleRegistrationIdentification m_VehicleRegistration;
        int m_iVUDataBlockCounter;

        /// <summary>
        /// Sets every number to zero and creates a new registration object, so vehicleRegistration
        /// is not null until a caller assigns null.
        /// </summary>
        public CDCVehiclesUsed() 
        {
            m_iVehicleOdometerBegin = 0;
            m_iVehicleOdometerEnd = 0;
            m_lVehicleFirstUse = 0;
            m_lVehicleLastUse = 0;
            m_VehicleRegistration = new CVehicleRegistrationIdentification();
            m_iVUDataBlockCounter = 0;
        }

        public int VehicleOdometerBegin { set { m_iVehicleOdometerBegin = value; } get { return m_iVehicleOdometerBegin; } }
        public int VehicleOdometerEnd { set { m_iVehicleOdometerEnd = value; } get { return m_iVehicleOdometerEnd; } }
        public long VehicleFirstUse { set { m_lVehicleFirstUse = value; } get { return m_lVehicleFirstUse; } }
        public long VehicleLastUse { set { m_lVehicleLastUse = value; } get { return m_lVehicleLastUse; } }
        public CVehicleRegistrationIdentification vehicleRegistration { set { m_VehicleRegistration = value; } get { return m_VehicleRegistration; } }
        public int VUBlockCounter { set { m_iVUDataBlockCounter = value; } get { return m_iVUDataBlockCounter; } }
    }
}
