/*
 * Holds the identification of a vehicle unit: manufacturer name and address, part number, serial
 * number, software version and installation date, manufacturing date and approval number. The
 * constructor fills each field except the approval number, so VUApprovalNumber returns null until
 * set while the other strings start empty.
 */
using System;

namespace ZentaRio
{
    // ============================================================
    // VU Identification
    // ============================================================
    public class CVUIdentification
    {
        private CName m_VUManufacturerName;
        /// <summary>
        /// The manufacturer address is kept as a CName, the same type as the manufacturer name.
        /// </summary>
        private CName m_VUManufacturerAddress;
        private string m_sVUPartNumber;
        private byte[] m_VUSerialNumber;
        private string m_sVUSoftwareVersion;
        private DateTime m_dtSoftwareInstallationDate;
        private DateTime m_dtVUManufacturingDate;
        private string m_sVUApprovalNumber;

        public CVUIdentification()
        {
            m_VUManufacturerName = new CName();
            m_VUManufacturerAddress = new CName();
            m_sVUPartNumber = "";
            // Eight zero bytes at first; the getter returns this array itself, so callers writing
            // into it change the stored serial number.
            m_VUSerialNumber = new byte[8];
            m_sVUSoftwareVersion = "";
            // Both dates start at the same fixed DateTime, so equal dates on a new object say
            // nothing about the data.
            m_dtSoftwareInstallationDate = new DateTime(1970, 1, 1);
            m_dtVUManufacturingDate = new DateTime(1970, 1, 1);
        }

        public CName VUManufacturerName
        {
            get { return m_VUManufacturerName; }
            set { m_VUManufacturerName = value; }
        }

        public CName VUManufacturerAddress
        {
            get { return m_VUManufacturerAddress; }
            set { m_VUManufacturerAddress = value; }
        }

        public string VUPartNumber
        {
            get { return m_sVUPartNumber; }
            set { m_sVUPartNumber = value; }
        }

        public byte[] VUSerialNumber
        {
            get { return m_VUSerialNumber; }
            set { m_VUSerialNumber = value; }
        }

        public string VUSoftwareVersion
        {
            get { return m_sVUSoftwareVersion; }
            set { m_sVUSoftwareVersion = value; }
        }

        public DateTime SoftwareInstallationDate
        {
            get { return m_dtSoftwareInstallationDate; }
            set { m_dtSoftwareInstallationDate = value; }
        }

        public DateTime VUManufacturingDate
        {
            get { return m_dtVUManufacturingDate; }
            set { m_dtVUManufacturingDate = value; }
        }

        public string VUApprovalNumber
        {
            get { return m_sVUApprovalNumber; }
            set { m_sVUApprovalNumber = value; }
        }
    }
}
