/*
 * Declares the shapes XmlSerializer uses for detailed speed records, a speed popup and specific
 * conditions, with every value held as a string so it is written as given. The two container types
 * hold arrays of their item types, and each item has either child elements or, in VUSpeedData,
 * attributes.
 */
#region Using References

using System.Xml.Serialization;
using XMLUtil;

#endregion

namespace GenerateXMLStream
{
    #region Classes

    /// <summary>
    /// XmlType names this type in the XML in place of the class name, and each string field becomes
    /// a child element.
    /// </summary>
    [XmlTypeAttribute("DetailedSpeedRecord")]
    public class VUDetailedSpeedRecord
    {
        [XmlElementAttribute("BeginDate")]
        public string BeginDate;

        [XmlElementAttribute("BeginTime")]
        public string BeginTime;

        [XmlElementAttribute("SpeedValueMin")]
        public string SpeedValueMin;

        [XmlElementAttribute("SpeedValueMax")]
        public string SpeedValueMax;

        [XmlElementAttribute("SpeedValueAvg")]
        public string SpeedValueAvg;
    };

    [XmlTypeAttribute("SpeedDataPopup")]
    public class VUSpeedDataPopup
    {
        /// <summary>
        /// With XmlElement on an array, each item is written as its own SpeedData element with no
        /// wrapping list element, and a null array writes none.
        /// </summary>
        [XmlElementAttribute("SpeedData")]
        public VUSpeedData[] SpeedData = null;
    }

    [XmlTypeAttribute("SpeedData")]
    public class VUSpeedData
    {
        /// <summary>
        /// These fields are written as attributes on the SpeedData element, not as child elements.
        /// </summary>
        [XmlAttributeAttribute("SpeedDate")]
        public string SpeedDate;

        [XmlAttributeAttribute("SpeedCount")]
        public string SpeedCount;

        [XmlAttributeAttribute("SpeedPrev")]
        public string SpeedPrev;
    };

    [XmlTypeAttribute("SpecificConditions")]
    public class VUSpecificConditions
    {
        [XmlElementAttribute("SpecificCondition")]
        public VUSpecificCondition[] SpecificCondition = null;
    };

    [XmlTypeAttribute("SpecificCondition")]
    public class VUSpecificCondition
    {
        [XmlElementAttribute("BeginDate")]
        public string BeginDate;

        [XmlElementAttribute("BeginTime")]
        public string BeginTime;

        [XmlElementAttribute("SpecificConditionType")]
        public string SpecificConditionType;
    };

    #endregion
}
