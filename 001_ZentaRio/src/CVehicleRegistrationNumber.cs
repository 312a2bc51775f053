/*
 * Holds a vehicle registration number as a code page byte plus text, and defines equality over
 * both fields.
 */
using System;

namespace ZentaRio
{
    public class CVehicleRegistrationNumber // 2.17 VehicleRegistrationNumber
    {
        public CVehicleRegistrationNumber()
        {
            m_yCodePage = 0;
            m_sVehicleRegNumber = "";
        }

        public byte CodePage { get { return m_yCodePage; } set { m_yCodePage = value; } }
        public string VehicleRegNumber { get { return m_sVehicleRegNumber; } set { m_sVehicleRegNumber = value; } }

        public override bool Equals(object obj)
        {
            // Requiring the exact runtime type means a subclass instance never equals a base
            // instance.
            if (null == obj || this.GetType() != obj.GetType())
                return false;

            CVehicleRegistrationNumber vehicleRegistrationNumber = obj as CVehicleRegistrationNumber;

            if (null != vehicleRegistrationNumber)
            {
                // String comparison is ordinal and case-sensitive, so "AB1" and "ab1" with the
                // same code page are not equal.
                if (this.CodePage.Equals(vehicleRegistrationNumber.CodePage) &&
                    this.VehicleRegNumber.Equals(vehicleRegistrationNumber.VehicleRegNumber))
                    return true;
            }

            return false;
        }

        private byte m_yCodePage;
        private string m_sVehicleRegNumber;
    }
}
