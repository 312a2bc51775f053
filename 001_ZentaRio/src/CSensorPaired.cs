/*
 * Holds the data of a paired sensor: a raw serial number, an approval number string and the first
 * pairing date.
 */
using System;

namespace ZentaRio
{
    // ============================================================
    // Sensor Paired
    // ============================================================
    public class CSensorPaired
    {
        private byte[] m_sSensorSerialNumber;
        private string m_sSensorApprovalNumber;
        private DateTime m_dtSensorPairingDateFirst;

        public CSensorPaired()
        {
            // Starts as eight zero bytes; the setter takes any array, of any length or null, and
            // the getter hands back the same array, so writes through it change this object.
            m_sSensorSerialNumber = new byte[8];
            m_sSensorApprovalNumber = "";
            m_dtSensorPairingDateFirst = new DateTime(1970, 1, 1);
        }

        public byte[] SensorSerialNumber
        {
            get { return m_sSensorSerialNumber; }
            set { m_sSensorSerialNumber = value; }
        }

        public string SensorApprovalNumber
        {
            get { return m_sSensorApprovalNumber; }
            set { m_sSensorApprovalNumber = value; }
        }

        public DateTime SensorPairingDateFirst
        {
            get { return m_dtSensorPairingDateFirst; }
            set { m_dtSensorPairingDateFirst = value; }
        }
    }
}
