/*
 * Pairs a list of speed-profile borders with one speed profile; the constructor creates both, so
 * neither property starts null.
 */
using System.Collections;

namespace ZentaRio
{
    public class CSVSpeedProfileDataBlock
    {
        public CSVSpeedProfileDataBlock()
        {
            // Capacity 15 only presizes the list, which starts empty, can grow beyond 15 and holds
            // untyped elements.
            m_iSpeedProfileBorderList = new ArrayList(15);
            m_objSpeedProfile = new CSVSpeedProfile();
        }


        public ArrayList SpeedProfileBorderList { get { return m_iSpeedProfileBorderList; } set { m_iSpeedProfileBorderList = value; } }
        public CSVSpeedProfile objSpeedProfile { get { return m_objSpeedProfile; } set { m_objSpeedProfile = value; } }

        // member data
        private ArrayList m_iSpeedProfileBorderList;
        private CSVSpeedProfile m_objSpeedProfile;      // the speed profile consisting of speed samples
    }
}
