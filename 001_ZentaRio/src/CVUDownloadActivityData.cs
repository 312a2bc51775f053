/*
 * Holds a download entry: the downloading time as a long starting at 0, the full card number and
 * the company or workshop name, both created in the constructor so neither property is null on a
 * new object.
 */
namespace ZentaRio
{
    // ============================================================
    // VU Download Activity Data
    // ============================================================
    public class CVUDownloadActivityData
    {
        private long m_lDownloadingTime;
        private CFullCardNumber m_FullCardNumber;
        private CName m_CompanyOrWorkshopName;

        public CVUDownloadActivityData()
        {
            // Unlike the DateTime fields of the other records, this time stays a raw long.
            m_lDownloadingTime = 0;
            m_FullCardNumber = new CFullCardNumber();
            m_CompanyOrWorkshopName = new CName();
        }

        public long DownloadingTime
        {
            get { return m_lDownloadingTime; }
            set { m_lDownloadingTime = value; }
        }

        public CFullCardNumber FullCardNumber
        {
            get { return m_FullCardNumber; }
            set { m_FullCardNumber = value; }
        }

        public CName CompanyOrWorkshopName
        {
            get { return m_CompanyOrWorkshopName; }
            set { m_CompanyOrWorkshopName = value; }
        }
    }
}
