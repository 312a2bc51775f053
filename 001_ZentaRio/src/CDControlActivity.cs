/*
 * Holds one control activity record: a control type byte, control time, the control card number,
 * the vehicle registration and the begin and end of a download period, all as plain get/set
 * properties.
 */
namespace ZentaRio
{
    public class CDControlActivity // 8.12.1.1 Control activity data structure
    {
        public CDControlActivity()
        {
            // Every scalar starts at 0 and both reference members are created fresh, so a new
            // instance never exposes null card or registration objects until a setter assigns one.
            m_yControlType = 0;
            m_lControlTime = 0;
            m_ControlCardNumber = new CFullCardNumber();
            m_ControlVehicleRegistration = new CVehicleRegistrationIdentification();
            m_lControlDownloadPeriodBegin = 0;
            m_lControlDownloadPeriodEnd = 0;
        }

        /// <summary>
        /// ControlType is a raw byte; its bits are not interpreted here.
        /// </summary>
        public byte ControlType { get { return m_yControlType; } set { m_yControlType = value; } }
        public long ControlTime { get { return m_lControlTime; } set { m_lControlTime = value; } }
        public CFullCardNumber ControlCardNumber { get { return m_ControlCardNumber; } set { m_ControlCardNumber = value; } }
        public CVehicleRegistrationIdentification ControlVehicleRegistration { get { return m_ControlVehicleRegistration; } set { m_ControlVehicleRegistration = value; } }
        public long ControlDownloadPeriodBegin { get { return m_lControlDownloadPeriodBegin; } set { m_lControlDownloadPeriodBegin = value; } }
        public long ControlDownloadPeriodEnd { get { return m_lControlDownloadPeriodEnd; } set { m_lControlDownloadPeriodEnd = value; } }

        private byte m_yControlType;    // binary coding, see _Constant.cs
        private long m_lControlTime;                                  // BCD format
        private CFullCardNumber m_ControlCardNumber;
        private CVehicleRegistrationIdentification m_ControlVehicleRegistration;
        private long m_lControlDownloadPeriodBegin;                    // BCD format
        private long m_lControlDownloadPeriodEnd;
    };
}
