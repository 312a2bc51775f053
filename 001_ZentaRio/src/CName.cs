/*
 * Pairs a text name with a one-byte code page; they start as 0 and an empty string, so Name is not
 * null until a caller sets it.
 */
namespace ZentaRio
{
    public class CName
    {
        public CName()
        {
            m_CodePage = 0;
            m_Name = "";
        }

        public byte CodePage { get { return m_CodePage; } set { m_CodePage = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }


        private byte m_CodePage;
        private string m_Name;
    }
}
