namespace ZentaRio
{
    /// <summary>
    /// This class holds the data read off
    /// a Siemens QUARIREX Tachograph / Digital
    /// Tachograph file. 
    /// 
    /// Reference: AFS-DA-026862-STD-SPC-
    /// 0002(AdsDefServiceVdd).pdf
    /// 
    /// Note:   Not all data are fetched.
    ///         As and when we need these
    ///         details, we will read the 
    ///         same and retrieve it from 
    ///         this modular class. 
    ///         Only the following
    ///           - Speed
    ///           - RPM
    ///           - Additional input states 
    ///         values are fetched below.
    /// </summary>
    public class CSiemensQUARIREX
    {
        /// <summary>
        /// Every block is created here, so a fresh instance never hands back null for any of them;
        /// a setter can still replace one with null.
        /// </summary>
        public CSiemensQUARIREX()
        {
            m_OverviewBlock = new CVUOverviewBlock();
            m_objSpeedProfileBlock = new CSVSpeedProfileDataBlock();
            m_objRpmProfileBlock = new CSVRpmProfileDataBlock();
            m_objAddInputStatesBlock = new CSVAdditionalInputStatesDataBlock();
        }

        /// <summary>
        /// Only the speed, RPM and additional input state profiles are fetched, so other fields of
        /// this overview block may stay at their defaults.
        /// </summary>
        private CVUOverviewBlock m_OverviewBlock;
        public CVUOverviewBlock OverviewBlock
        {
            get { return m_OverviewBlock; }
            set { m_OverviewBlock = value; }
        }

        private CSVSpeedProfileDataBlock m_objSpeedProfileBlock;
        public CSVSpeedProfileDataBlock objSpeedProfileBlock
        {
            get { return m_objSpeedProfileBlock; }
            set { m_objSpeedProfileBlock = value; }
        }

        private CSVRpmProfileDataBlock m_objRpmProfileBlock;
        public CSVRpmProfileDataBlock objRpmProfileBlock
        {
            get { return m_objRpmProfileBlock; }
            set { m_objRpmProfileBlock = value; }
        }

        private CSVAdditionalInputStatesDataBlock m_objAddInputStatesBlock;
        public CSVAdditionalInputStatesDataBlock objAddInputStatesBlock
        {
            get { return m_objAddInputStatesBlock; }
            set { m_objAddInputStatesBlock = value; }
        }
    }
}
