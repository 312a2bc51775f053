/*
 * Container for a list of RPM profile borders and one CSVRpmProfile; the constructor creates both
 * so neither starts null.
 */
using System.Collections;

namespace ZentaRio
{
    public class CSVRpmProfileDataBlock
    {
        public CSVRpmProfileDataBlock()
        {
            // Capacity 15 only presizes storage; the list starts with Count 0 and grows past 15 if
            // more items are added.
            m_iRpmProfileBorderList = new ArrayList(15);
            m_objRpmProfile = new CSVRpmProfile();
        }

        private ArrayList m_iRpmProfileBorderList;
        public ArrayList RpmProfileBorderList
        {
            get { return m_iRpmProfileBorderList; }
            set { m_iRpmProfileBorderList = value; }
        }

        private CSVRpmProfile m_objRpmProfile;
        public CSVRpmProfile objRpmProfile
        {
            get { return m_objRpmProfile; }
            set { m_objRpmProfile = value; }
        }
    }
}
