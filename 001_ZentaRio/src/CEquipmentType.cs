using System;

namespace ZentaRio
{
    // ============================================================
    // Equipment Type
    // Contains the type of the equipment which is issuing or about to be issued.
    // ============================================================
    public class CEquipmentType
    {
        /// <summary>
        /// The values follow the one-byte equipment type code. RFU is only the value 8, so codes
        /// above 8 have no member but still cast without error.
        /// </summary>
        public enum eEquipmentType
        {
            Reserved = 0,
            Driver_Card = 1,
            Workshop_Card = 2,
            Control_Card = 3,
            Company_Card = 4,
            Manufacturing_Card = 5,
            Vehicle_Unit = 6,
            Motion_Sensor = 7,
            RFU = 8
        }
    }
}
