/*
 * Serializes any object to XML text with XmlSerializer for the given type, and returns an empty
 * string if serialization throws.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Text;
 

namespace XMLUtil
{
    public class XMLUtil
    {
        /// <summary>
        /// The private constructor stops callers from creating instances, so the static method is
        /// the way in.
        /// </summary>
        private XMLUtil()
        {
        }

        public static string SerializeToXmlString(object obj, Type type)
        {
            StringWriter sw = null;
            string wk = null;
            try
            {
                XmlSerializer serializer = new XmlSerializer(type);
                sw = new StringWriter();
                serializer.Serialize(sw, obj);
                StringBuilder str = sw.GetStringBuilder();
                // A StringWriter reports UTF-16, so the declaration says utf-16; these
                // replacements relabel it, and any other matching text, as UTF-8.
                wk = str.ToString().Replace("utf-16", "utf-8");
                wk = wk.Replace("UTF-16", "UTF-8");
            }
            catch (Exception)
            {
                wk = "";                
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
            return wk;
        }
    }
}
