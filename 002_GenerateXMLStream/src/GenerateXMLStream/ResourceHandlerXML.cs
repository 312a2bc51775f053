#region Using References

using System;
using System.Globalization;

#endregion

namespace GenerateXMLStream
{
    /// <summary>
    /// This class will be used to handle the Resource files for 
    /// multilanguage display.
    /// </summary>
    public class ResourceHandlerXML
    {
        #region Member Variables

        private string m_strFileName;
        private string m_strFilePath;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor initializes member variables
        /// </summary>
        public ResourceHandlerXML(String strFileName, String strFilePath)
        {
            // Base name and directory of the resource files, used on every lookup; each lookup
            // opens a new manager.
            m_strFileName = strFileName;
            m_strFilePath = strFilePath;
        }

        #endregion

        #region Methods

        /// <summary>
        /// This method uses the file based resources to 
        /// retreive the matching resource from the resource file 
        /// according to the key and culture information.
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="strCulture"></param>
        /// <returns></returns>
        public string GetValue(string strKey, string strCulture)
        {
            string strReturn = null;

            //Get the culture for the language we require from the file.
            if (strCulture == null)
            {
                // A null culture falls back to British English; an empty string is passed on as
                // given and maps to the invariant culture.
                strCulture = "en-GB";
            }

            // Every failure below, including a missing resource file or an unknown culture name,
            // is swallowed, so callers see only an empty result.
            try
            {
                //Retreive the Resource Manager based on the resource file.
                System.Resources.ResourceManager rManager = 
                    System.Resources.ResourceManager.CreateFileBasedResourceManager(
                    m_strFileName, m_strFilePath, null);

                // convert strCulture to a CultureInfo
                CultureInfo cultureInfo = new CultureInfo(strCulture);

                // set ignore case to true
                rManager.IgnoreCase = true;

                //Retreive the Localised resource for the required key.
                strReturn = rManager.GetString(strKey, cultureInfo);

                // release the resource manger clean up.
                rManager.ReleaseAllResources();
            }
            catch (Exception)
            {
            }

            // check to ensure strValue is not null or blank
            if (strReturn == null || strReturn.Trim().Length == 0)
            {
                // Null, empty and whitespace-only values all collapse to the empty string, so
                // callers never receive null.
                strReturn = "";
            }

            return strReturn;
        }

        #endregion
    }    
}
