/*
 * Pairs a code-page byte with an address string; a new instance has code page 0 and an empty
 * string rather than null.
 */
namespace ZentaRio
{
    public class CAddress
    {
        private byte m_CodePage;
        public byte CodePage
        {
            get { return m_CodePage; }
            set { m_CodePage = value; }
        }

        private string m_Address;
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }

        public CAddress()
        {
            m_CodePage = 0;
            m_Address = "";
        }
    }
}
