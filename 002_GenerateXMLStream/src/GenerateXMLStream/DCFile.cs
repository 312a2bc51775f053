/*
 * Declares the object model that XmlSerializer maps to two XML documents, one with a DCFile root
 * element and one with a VUFile root element. A caller builds a DCDetails or VUDetails, fills in
 * its string leaves and arrays, and passes the root to a serializer. Every nested container is
 * created by a field initializer, so the tree can be filled without null checks all the way down
 * to the arrays, which start out null. Each XmlElement or XmlAttribute string sets the exact,
 * case-sensitive XML name, whatever the C# member is called. The two roots reuse many XmlType
 * names, so each root needs its own serializer.
 */
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace GenerateXMLStream
{
    /// <summary>
    /// XmlRoot names the document element DCFile only when DCDetails is the type given to the
    /// serializer. Each of the five sections is created up front, so serializing an untouched
    /// DCDetails still writes all five section elements, each empty or holding only empty children.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("DCFile")]
    public class DCDetails
    {
        /// <summary>
        /// Created eagerly like its siblings. When Culture is left null, the output has an empty
        /// Language element rather than no Language element at all.
        /// </summary>
        [XmlElement("Language")]
        public DCLanguage Language = new DCLanguage();

        [XmlElement("Overview")]
        public DCOverview Overview = new DCOverview();

        [XmlElement("Activities")]
        public DCActivities Activities = new DCActivities();

        [XmlElement("EventsAndFaults")]
        public DCEventsAndFaults EventsAndFaults = new DCEventsAndFaults();

        [XmlElement("SpecificConditions")]
        public DCSpecificConditions SpecificConditions = new DCSpecificConditions();
    }

    /// <summary>
    /// XmlType only names the schema type; the element name comes from the XmlElement on the field
    /// that holds the object. VULanguage uses the same type name, so DC and VU classes must never
    /// be reachable from one XmlSerializer, because it rejects two types with the same XML type
    /// name in the same namespace.
    /// </summary>
    [XmlType("Language")]
    public class DCLanguage
    {
        /// <summary>
        /// A string field left null is dropped from the output entirely, so Culture must be
        /// assigned for a Culture element to be written.
        /// </summary>
        [XmlElement("Culture")]
        public string Culture;
    }

    [XmlType("Overview")]
    public class DCOverview
    {
        /// <summary>
        /// Holds the two identification blocks. Callers can assign a value such as
        /// Overview.CommonData.CardIdentification.CardNumber right after constructing DCDetails,
        /// because every link in that chain is pre-created.
        /// </summary>
        [XmlElement("CommonData")]
        public DCCommondata CommonData = new DCCommondata();

        /// <summary>
        /// Holds a single record container, not an array, so the Overview can carry only one
        /// control activity record.
        /// </summary>
        [XmlElement("ControlActivities")]
        public DCControlActivities ControlActivities = new DCControlActivities();

        /// <summary>
        /// A wrapper that is always present. The vehicle list under it is the part that can be
        /// absent.
        /// </summary>
        [XmlElement("CardVehiclesUsed")]
        public DCCardVehiclesUsed CardVehiclesUsed = new DCCardVehiclesUsed();
    }

    [XmlType("CommonData")]
    public class DCCommondata
    {
        [XmlElement("CardIdentification")]
        public DCCardidentification CardIdentification = new DCCardidentification();

        [XmlElement("DriverCardHolderIdentification")]
        public DCDriveridentification DriverCardHolderIdentification = new DCDriveridentification();
    }

    /// <summary>
    /// All six values, including the three dates, are plain strings that the serializer writes as
    /// given (escaping only XML special characters). Any date layout must therefore be produced by
    /// the caller before assignment.
    /// </summary>
    [XmlType("CardIdentification")]
    public class DCCardidentification
    {
        [XmlElement("CardIssuingMemberState")]
        public string CardIssuingMemberState;

        [XmlElement("CardIssuingAuthorityName")]
        public string CardIssuingAuthorityName;

        [XmlElement("CardNumber")]
        public string CardNumber;

        [XmlElement("CardIssueDate")]
        public string CardIssueDate;

        [XmlElement("CardValidityDate")]
        public string CardValidityDate;

        [XmlElement("CardExpiryDate")]
        public string CardExpiryDate;
    }

    /// <summary>
    /// Identifies the holder of the card. The element names are fixed by the attributes, so the XML
    /// keeps them even if the class or its fields are renamed.
    /// </summary>
    [XmlType("DriverCardHolderIdentification")]
    public class DCDriveridentification
    {
        [XmlElement("CardHolderName")]
        public string CardHolderName;

        [XmlElement("CardHolderBirthDate")]
        public string CardHolderBirthDate;

        [XmlElement("CardHolderPreferredLanguage")]
        public string CardHolderPreferredLanguage;
    }

    [XmlType("ControlActivities")]
    public class DCControlActivities
    {
        /// <summary>
        /// One nested object rather than an array. Writing a second control record would need this
        /// field changed to an array, and that changes the XML shape.
        /// </summary>
        [XmlElement("ControlActivityDataRecord")]
        public DCControlActivityDataRecord ControlActivityDataRecord = new DCControlActivityDataRecord();
    }

    /// <summary>
    /// Each moment is split into separate Date and Time string elements, for example
    /// ControlDownloadPeriodBeginDate and ControlDownloadPeriodBeginTime. The caller must format
    /// both halves consistently, because nothing here combines or checks them.
    /// </summary>
    [XmlType("ControlActivityDataRecord")]
    public class DCControlActivityDataRecord
    {
        [XmlElement("ControlDate")]
        public string ControlDate;

        [XmlElement("ControlTime")]
        public string ControlTime;

        [XmlElement("ControlCardType")]
        public string ControlCardType;

        [XmlElement("ControlVUType")]
        public string ControlVUType;

        [XmlElement("ControlPrint")]
        public string ControlPrint;

        [XmlElement("ControlDisplay")]
        public string ControlDisplay;

        [XmlElement("ControlCardNumber")]
        public string ControlCardNumber;

        [XmlElement("ControlVehicleRegistration")]
        public string ControlVehicleRegistration;

        [XmlElement("ControlDownloadPeriodBeginDate")]
        public string ControlDownloadPeriodBeginDate;

        [XmlElement("ControlDownloadPeriodBeginTime")]
        public string ControlDownloadPeriodBeginTime;

        [XmlElement("ControlDownloadPeriodEndDate")]
        public string ControlDownloadPeriodEndDate;

        [XmlElement("ControlDownloadPeriodEndTime")]
        public string ControlDownloadPeriodEndTime;
    }

    [XmlType("CardVehiclesUsed")]
    public class DCCardVehiclesUsed
    {
        [XmlElement("CardVehicleRecords")]
        public DCCardVehicleRecords CardVehicleRecords = new DCCardVehicleRecords();
    }

    [XmlType("CardVehicleRecords")]
    public class DCCardVehicleRecords
    {
        /// <summary>
        /// An XmlElement on an array writes each item as a CardVehicleRecord sibling directly
        /// inside CardVehicleRecords, with no extra wrapper. Two records give CardVehicleRecords
        /// &gt; CardVehicleRecord, CardVehicleRecord. A null array, the initial state, leaves an
        /// empty CardVehicleRecords element.
        /// </summary>
        [XmlElement("CardVehicleRecord")]
        public DCCardVehicleRecord[] CardVehicleRecord;
    }

    /// <summary>
    /// First and last use are each split into a date string and a time string. Odometer readings
    /// are strings too, so no numeric checking or formatting happens here.
    /// </summary>
    [XmlType("CardVehicleRecord")]
    public class DCCardVehicleRecord
    {
        [XmlElement("VehicleFirstUseDate")]
        public string VehicleFirstUseDate;

        [XmlElement("VehicleFirstUseTime")]
        public string VehicleFirstUseTime;

        [XmlElement("VehicleLastUseDate")]
        public string VehicleLastUseDate;

        [XmlElement("VehicleLastUseTime")]
        public string VehicleLastUseTime;

        [XmlElement("VehicleRegistration")]
        public string VehicleRegistration;

        [XmlElement("VehicleOdometerBegin")]
        public string VehicleOdometerBegin;

        [XmlElement("VehicleOdometerEnd")]
        public string VehicleOdometerEnd;
    }
    /// <summary>
    /// Mixes a flattened Activity array, whose items sit directly under Activities, with three
    /// pre-created sub-containers. Activity is the only member here that starts null and must be
    /// allocated by whoever fills it.
    /// </summary>
    [XmlType("Activities")]
    public class DCActivities
    {
        [XmlElement("Activity")]
        public DCActivityDetails[] Activity;

        [XmlElement("ActivityDataPopup")]
        public DCActivityDataPopUp ActivityDataPopup = new DCActivityDataPopUp();

        [XmlElement("ManualActivities")]
        public DCManualActivities ManualActivities = new DCManualActivities();

        [XmlElement("PlaceRecords")]
        public DCPlaceRecords PlaceRecords = new DCPlaceRecords();
    }

    /// <summary>
    /// Has the same six elements as DCManualActivity but is a separate type. A field added to one
    /// list's items does not appear in the other.
    /// </summary>
    [XmlType("Activity")]
    public class DCActivityDetails
    {
        [XmlElement("ActivityType")]
        public string ActivityType;

        [XmlElement("ActivityDate")]
        public string ActivityDate;

        [XmlElement("ActivityTime")]
        public string ActivityTime;

        [XmlElement("CardSlot")]
        public string CardSlot;

        [XmlElement("CardStatus")]
        public string CardStatus;

        [XmlElement("DrivingStatus")]
        public string DrivingStatus;
    }

    [XmlType("ActivityDataPopup")]
    public class DCActivityDataPopUp
    {
        /// <summary>
        /// Another flattened array, so each DCActivityData becomes an ActivityData child of
        /// ActivityDataPopup, and a null array leaves that element empty.
        /// </summary>
        [XmlElement("ActivityData")]
        public DCActivityData[] ActivityData;
    }

    /// <summary>
    /// XmlAttribute puts the three values on the ActivityData start tag instead of in child
    /// elements, for example ActivityData ActivityDate="…" ActivityCount="…" ActivityPrev="…". The
    /// element has no content, and any value left null drops only that attribute.
    /// </summary>
    [XmlType("ActivityData")]
    public class DCActivityData
    {
        [XmlAttribute("ActivityDate")]
        public string ActivityDate;

        [XmlAttribute("ActivityCount")]
        public string ActivityCount;

        [XmlAttribute("ActivityPrev")]
        public string ActivityPrev;
    }

    [XmlType("ManualActivities")]
    public class DCManualActivities
    {
        /// <summary>
        /// Flattened like Activity. Manual entries keep their own container element,
        /// ManualActivities, so they never mix with the Activity siblings.
        /// </summary>
        [XmlElement("ManualActivity")]
        public DCManualActivity[] ManualActivity;
    }

    [XmlType("ManualActivity")]
    public class DCManualActivity
    {
        [XmlElement("ActivityType")]
        public string ActivityType;

        [XmlElement("ActivityDate")]
        public string ActivityDate;

        [XmlElement("ActivityTime")]
        public string ActivityTime;

        [XmlElement("CardSlot")]
        public string CardSlot;

        [XmlElement("CardStatus")]
        public string CardStatus;

        [XmlElement("DrivingStatus")]
        public string DrivingStatus;
    }

    [XmlType("PlaceRecords")]
    public class DCPlaceRecords
    {
        /// <summary>
        /// Each DCPlaceRecord is written as a PlaceRecord child of PlaceRecords, and the array
        /// starts null.
        /// </summary>
        [XmlElement("PlaceRecord")]
        public DCPlaceRecord[] PlaceRecord;
    }

    /// <summary>
    /// Matches VUPlaceRecord element for element but is a distinct type, so the two schemas can be
    /// changed independently.
    /// </summary>
    [XmlType("PlaceRecord")]
    public class DCPlaceRecord
    {
        [XmlElement("EntryDate")]
        public string EntryDate;

        [XmlElement("EntryTime")]
        public string EntryTime;

        [XmlElement("EntryTypeDailyWorkPeriod")]
        public string EntryTypeDailyWorkPeriod;

        [XmlElement("DailyWorkPeriodCountry")]
        public string DailyWorkPeriodCountry;

        [XmlElement("DailyWorkPeriodRegion")]
        public string DailyWorkPeriodRegion;

        [XmlElement("VehicleOdometerValue")]
        public string VehicleOdometerValue;
    }

    /// <summary>
    /// Events and faults get separate pre-created containers, so an output with neither still
    /// contains empty Events and Faults elements.
    /// </summary>
    [XmlType("EventsAndFaults")]
    public class DCEventsAndFaults
    {
        [XmlElement("Events")]
        public DCEvents Events = new DCEvents();

        [XmlElement("Faults")]
        public DCFaults Faults = new DCFaults();

    }

    [XmlType("Events")]
    public class DCEvents
    {
        /// <summary>
        /// Flattened: each DCEvent is written as an Event element directly inside Events.
        /// </summary>
        [XmlElement("Event")]
        public DCEvent[] Event;
    }

    [XmlType("Faults")]
    public class DCFaults
    {
        [XmlElement("Fault")]
        public DCFault[] Fault;
    }

    /// <summary>
    /// Shaped like DCFault except for EventType versus FaultType. Begin and end are each stored as
    /// separate date and time strings, and the vehicle is identified by nation plus number.
    /// </summary>
    [XmlType("Event")]
    public class DCEvent
    {
        [XmlElement("BeginDate")]
        public string BeginDate;

        [XmlElement("BeginTime")]
        public string BeginTime;

        [XmlElement("EndDate")]
        public string EndDate;

        [XmlElement("EndTime")]
        public string EndTime;

        [XmlElement("EventType")]
        public string EventType;

        [XmlElement("VehicleRegistrationNation")]
        public string VehicleRegistrationNation;

        [XmlElement("VehicleRegistrationNumber")]
        public string VehicleRegistrationNumber;
    }

    /// <summary>
    /// Kept separate from DCEvent so the two element sets can diverge. VUFault, by contrast,
    /// carries a purpose and four slot card numbers instead of vehicle registration.
    /// </summary>
    [XmlType("Fault")]
    public class DCFault
    {
        [XmlElement("BeginDate")]
        public string BeginDate;

        [XmlElement("BeginTime")]
        public string BeginTime;

        [XmlElement("EndDate")]
        public string EndDate;

        [XmlElement("EndTime")]
        public string EndTime;

        [XmlElement("FaultType")]
        public string FaultType;

        [XmlElement("VehicleRegistrationNation")]
        public string VehicleRegistrationNation;

        [XmlElement("VehicleRegistrationNumber")]
        public string VehicleRegistrationNumber;
    }

    /// <summary>
    /// In DCFile this is a top-level section next to Activities. In VUFile the SpecificConditions
    /// element is nested inside Activities, so the two documents differ in path as well as type.
    /// </summary>
    [XmlType("SpecificConditions")]
    public class DCSpecificConditions
    {
        [XmlElement("SpecificCondition")]
        public DCSpecificCondition[] SpecificCondition;
    }

    /// <summary>
    /// Records only a begin date, a begin time and a type string; there is no end field.
    /// </summary>
    [XmlType("SpecificCondition")]
    public class DCSpecificCondition
    {
        [XmlElement("BeginDate")]
        public string BeginDate;

        [XmlElement("BeginTime")]
        public string BeginTime;

        [XmlElement("SpecificConditionType")]
        public string SpecificConditionType;
    }


    /// <summary>
    /// Same pattern as DCDetails, but the root element is VUFile and there are six sections.
    /// TechnicalData and DetailedSpeedData have no DCFile counterpart, and SpecificConditions sits
    /// under Activities.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("VUFile")]
    public class VUDetails
    {
        [XmlElement("Language")]
        public VULanguage Language = new VULanguage();

        [XmlElement("Overview")]
        public VUOverview Overview = new VUOverview();

        [XmlElement("Activities")]
        public VUActivities Activities = new VUActivities();

        [XmlElement("EventsAndFaults")]
        public VUEventsAndFaults EventsAndFaults = new VUEventsAndFaults();

        [XmlElement("TechnicalData")]
        public VUTechnicalData TechnicalData = new VUTechnicalData();

        [XmlElement("DetailedSpeedData")]
        public VUDetailedSpeedData DetailedSpeedData = new VUDetailedSpeedData();

    }

    /// <summary>
    /// A twin of DCLanguage with the same XML type name. It must stay a separate class so that each
    /// root's type graph is self-contained.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("Language")]
    public class VULanguage
    {

        [XmlElement("Culture")]
        public string Culture;
    }

    [System.Xml.Serialization.XmlTypeAttribute("Overview")]
    public class VUOverview
    {

        [XmlElement("CommonData")]
        public VUCommondata CommonData = new VUCommondata();
    }

    /// <summary>
    /// Four pre-created blocks, each written as its own element under CommonData, so a fresh
    /// VUDetails can be filled without allocating any of them.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("CommonData")]
    public class VUCommondata
    {

        [XmlElement("VehicleIdentification")]
        public VehicleIdentification VehicleIdentification = new VehicleIdentification();

        [XmlElement("DownloadablePeriod")]
        public VUDownloadableperiod DownloadablePeriod = new VUDownloadableperiod();

        [XmlElement("DownloadActivityData")]
        public VUDownloadActivityData DownloadActivityData = new VUDownloadActivityData();

        [XmlElement("OtherData")]
        public VUOtherData OtherData = new VUOtherData();
    }

    /// <summary>
    /// The only class in the VU graph without the VU prefix. Its XML type name,
    /// VehicleIdentification, still does not clash with any other type reachable from VUDetails.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("VehicleIdentification")]
    public class VehicleIdentification
    {

        [XmlElement("VehicleIdentificationNumber")]
        public string VehicleIdentificationNumber;

        [XmlElement("VehicleRegistrationNation")]
        public string VehicleRegistrationNation;

        [XmlElement("VehicleRegistrationNumber")]
        public string VehicleRegistrationNumber;
    }

    /// <summary>
    /// Bounds of the downloadable range, each split into a date string and a time string. The
    /// serializer does not check that the minimum comes before the maximum.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("DownloadablePeriod")]
    public class VUDownloadableperiod
    {

        [XmlElement("MinDownloadableDate")]
        public string MinDownloadableDate;

        [XmlElement("MinDownloadableTime")]
        public string MinDownloadableTime;

        [XmlElement("MaxDownloadableDate")]
        public string MaxDownloadableDate;

        [XmlElement("MaxDownloadableTime")]
        public string MaxDownloadableTime;
    }

    /// <summary>
    /// Describes the download itself. The card type, the card number and the company or workshop
    /// name are all free strings, written as given.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("DownloadActivityData")]
    public class VUDownloadActivityData
    {

        [XmlElement("DownloadingDate")]
        public string DownloadingDate;

        [XmlElement("DownloadingTime")]
        public string DownloadingTime;

        [XmlElement("CardEquipmentType")]
        public string CardEquipmentType;

        [XmlElement("FullCardNumber")]
        public string FullCardNumber;

        [XmlElement("CompanyOrWorkshopName")]
        public string CompanyOrWorkshopName;
    }

    /// <summary>
    /// Current date and time plus the two card slots, again as caller-formatted strings.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("OtherData")]
    public class VUOtherData
    {

        [XmlElement("CurrentDate")]
        public string CurrentDate;

        [XmlElement("CurrentTime")]
        public string CurrentTime;

        [XmlElement("CardSlotDriver")]
        public string CardSlotDriver;

        [XmlElement("CardSlotCoDriver")]
        public string CardSlotCoDriver;
    }

    [System.Xml.Serialization.XmlTypeAttribute("Activities")]
    public class VUActivities
    {

        /// <summary>
        /// A flattened Activity array like DCActivities.Activity. Its items are VUActivityDetails,
        /// which add a CardNumber element before the fields the two item types share.
        /// </summary>
        [XmlElement("Activity")]
        public VUActivityDetails[] Activity;

        /// <summary>
        /// Container for a flattened list of bare date strings.
        /// </summary>
        [XmlElement("ActivityBlockDates")]
        public VUActivityBlockDates ActivityBlockDates = new VUActivityBlockDates();

        [XmlElement("ActivityDataPopup")]
        public VUActivityDataPopUp ActivityDataPopup = new VUActivityDataPopUp();

        [XmlElement("PlaceRecords")]
        public VUPlaceRecords PlaceRecords = new VUPlaceRecords();

        [XmlElement("SpecificConditions")]
        public VUSpecificConditions SpecificConditions = new VUSpecificConditions();
    }

    [System.Xml.Serialization.XmlTypeAttribute("ActivityBlockDates")]
    public class VUActivityBlockDates
    {

        /// <summary>
        /// An XmlElement on a string array writes each string as its own ActivityBlockDate element
        /// with that text as content, directly inside ActivityBlockDates.
        /// </summary>
        [XmlElement("ActivityBlockDate")]
        public string[] ActivityBlockDate;
    }

    [System.Xml.Serialization.XmlTypeAttribute("Activity")]
    public class VUActivityDetails
    {

        [XmlElement("CardNumber")]
        public string CardNumber;

        [XmlElement("ActivityType")]
        public string ActivityType;

        [XmlElement("ActivityDate")]
        public string ActivityDate;

        [XmlElement("ActivityTime")]
        public string ActivityTime;

        [XmlElement("CardSlot")]
        public string CardSlot;

        [XmlElement("CardStatus")]
        public string CardStatus;

        [XmlElement("DrivingStatus")]
        public string DrivingStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute("ActivityDataPopup")]
    public class VUActivityDataPopUp
    {

        /// <summary>
        /// Each VUActivityData is written as an ActivityData element whose three values are
        /// attributes, exactly as on the DC side.
        /// </summary>
        [XmlElement("ActivityData")]
        public VUActivityData[] ActivityData;
    }

    [System.Xml.Serialization.XmlTypeAttribute("ActivityData")]
    public class VUActivityData
    {

        [XmlAttribute("ActivityDate")]
        public string ActivityDate;

        [XmlAttribute("ActivityCount")]
        public string ActivityCount;

        [XmlAttribute("ActivityPrev")]
        public string ActivityPrev;
    }

    [System.Xml.Serialization.XmlTypeAttribute("PlaceRecords")]
    public class VUPlaceRecords
    {

        /// <summary>
        /// Flattened list of PlaceRecord elements, which starts null until the caller allocates it.
        /// </summary>
        [XmlElement("PlaceRecord")]
        public VUPlaceRecord[] PlaceRecord;
    }

    [System.Xml.Serialization.XmlTypeAttribute("PlaceRecord")]
    public class VUPlaceRecord
    {

        [XmlElement("EntryDate")]
        public string EntryDate;

        [XmlElement("EntryTime")]
        public string EntryTime;

        [XmlElement("EntryTypeDailyWorkPeriod")]
        public string EntryTypeDailyWorkPeriod;

        [XmlElement("DailyWorkPeriodCountry")]
        public string DailyWorkPeriodCountry;

        [XmlElement("DailyWorkPeriodRegion")]
        public string DailyWorkPeriodRegion;

        [XmlElement("VehicleOdometerValue")]
        public string VehicleOdometerValue;
    }

    /// <summary>
    /// Adds a third pre-created container, OverSpeedingEventAndControlData, which has no DCFile
    /// counterpart.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("EventsAndFaults")]
    public class VUEventsAndFaults
    {

        [XmlElement("Events")]
        public VUEvents Events = new VUEvents();

        [XmlElement("Faults")]
        public VUFaults Faults = new VUFaults();

        [XmlElement("OverSpeedingEventAndControlData")]
        public VUOverSpeedingEventAndControlData OverSpeedingEventAndControlData = new VUOverSpeedingEventAndControlData();
    }

    [System.Xml.Serialization.XmlTypeAttribute("Events")]
    public class VUEvents
    {

        /// <summary>
        /// Flattened: each VUEvent becomes an Event element under Events.
        /// </summary>
        [XmlElement("Event")]
        public VUEvent[] Event;
    }

    [System.Xml.Serialization.XmlTypeAttribute("Faults")]
    public class VUFaults
    {

        /// <summary>
        /// Flattened: each VUFault becomes a Fault element under Faults.
        /// </summary>
        [XmlElement("Fault")]
        public VUFault[] Fault;
    }

    /// <summary>
    /// Holds one summary block, OverSpeedingControlData, and one container for the individual
    /// overspeeding records. Both are created eagerly.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("OverSpeedingEventAndControlData")]
    public class VUOverSpeedingEventAndControlData
    {

        [XmlElement("OverSpeedingControlData")]
        public VUOverSpeedingControlData OverSpeedingControlData = new VUOverSpeedingControlData();

        [XmlElement("OverSpeedingEventData")]
        public VUOverSpeedingEventData OverSpeedingEventData = new VUOverSpeedingEventData();
    }

    /// <summary>
    /// Beyond begin and end, carries a purpose string and the card numbers in the driver and
    /// co-driver slots at begin and at end. Any of these left null is omitted from the output.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("Event")]
    public class VUEvent
    {

        [XmlElement("BeginDate")]
        public string BeginDate;

        [XmlElement("BeginTime")]
        public string BeginTime;

        [XmlElement("EndDate")]
        public string EndDate;

        [XmlElement("EndTime")]
        public string EndTime;

        [XmlElement("EventType")]
        public string EventType;

        [XmlElement("EventRecordPurpose")]
        public string EventRecordPurpose;

        [XmlElement("CardNumberDriverSlotBegin")]
        public string CardNumberDriverSlotBegin;

        [XmlElement("CardNumberCoDriverSlotBegin")]
        public string CardNumberCoDriverSlotBegin;

        [XmlElement("CardNumberDriverSlotEnd")]
        public string CardNumberDriverSlotEnd;

        [XmlElement("CardNumberCoDriverSlotEnd")]
        public string CardNumberCoDriverSlotEnd;
    }

    [System.Xml.Serialization.XmlTypeAttribute("Fault")]
    public class VUFault
    {

        [XmlElement("BeginDate")]
        public string BeginDate;

        [XmlElement("BeginTime")]
        public string BeginTime;

        [XmlElement("EndDate")]
        public string EndDate;

        [XmlElement("EndTime")]
        public string EndTime;

        [XmlElement("FaultType")]
        public string FaultType;

        [XmlElement("FaultRecordPurpose")]
        public string FaultRecordPurpose;

        [XmlElement("CardNumberDriverSlotBegin")]
        public string CardNumberDriverSlotBegin;

        [XmlElement("CardNumberCoDriverSlotBegin")]
        public string CardNumberCoDriverSlotBegin;

        [XmlElement("CardNumberDriverSlotEnd")]
        public string CardNumberDriverSlotEnd;

        [XmlElement("CardNumberCoDriverSlotEnd")]
        public string CardNumberCoDriverSlotEnd;
    }

    /// <summary>
    /// A single summary object, not a list. The count NumberOfOverSpeedSince is a string, so the
    /// caller decides its text form.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("OverSpeedingControlData")]
    public class VUOverSpeedingControlData
    {

        [XmlElement("LastOverSpeedControlDate")]
        public string LastOverSpeedControlDate;

        [XmlElement("LastOverSpeedControlTime")]
        public string LastOverSpeedControlTime;

        [XmlElement("FirstOverSpeedDateSince")]
        public string FirstOverSpeedDateSince;

        [XmlElement("FirstOverSpeedTimeSince")]
        public string FirstOverSpeedTimeSince;

        [XmlElement("NumberOfOverSpeedSince")]
        public string NumberOfOverSpeedSince;
    }

    [System.Xml.Serialization.XmlTypeAttribute("OverSpeedingEventData")]
    public class VUOverSpeedingEventData
    {

        /// <summary>
        /// Flattened: each record is written as an OverSpeedingEventRecord directly inside
        /// OverSpeedingEventData.
        /// </summary>
        [XmlElement("OverSpeedingEventRecord")]
        public VUOverSpeedingEventRecord[] OverSpeedingEventRecord;
    }

    /// <summary>
    /// Speed values and the similar-events count are strings, so the serializer applies no numeric
    /// range checks or rounding.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("OverSpeedingEventRecord")]
    public class VUOverSpeedingEventRecord
    {

        [XmlElement("EventBeginDate")]
        public string EventBeginDate;

        [XmlElement("EventBeginTime")]
        public string EventBeginTime;

        [XmlElement("EventEndDate")]
        public string EventEndDate;

        [XmlElement("EventEndTime")]
        public string EventEndTime;

        [XmlElement("EventType")]
        public string EventType;

        [XmlElement("SimilarEventsNumber")]
        public string SimilarEventsNumber;

        [XmlElement("MaxSpeedValue")]
        public string MaxSpeedValue;

        [XmlElement("AverageSpeedValue")]
        public string AverageSpeedValue;
    }

    [System.Xml.Serialization.XmlTypeAttribute("TechnicalData")]
    public class VUTechnicalData
    {

        /// <summary>
        /// Exists only to wrap CalibrationData, which adds one element level between TechnicalData
        /// and the calibration records.
        /// </summary>
        [XmlElement("CalibrationData")]
        public VUCalibrationData CalibrationData = new VUCalibrationData();
    }

    [System.Xml.Serialization.XmlTypeAttribute("CalibrationData")]
    public class VUCalibrationData
    {

        /// <summary>
        /// Flattened list of CalibrationRecord elements, which starts null.
        /// </summary>
        [XmlElement("CalibrationRecord")]
        public VUCalibrationRecord[] CalibrationRecord;
    }

    [System.Xml.Serialization.XmlTypeAttribute("CalibrationRecord")]
    public class VUCalibrationRecord
    {

        [XmlElement("CalibrationPurpose")]
        public string CalibrationPurpose;

        [XmlElement("NextCalibrationDate")]
        public string NextCalibrationDate;

        [XmlElement("VehicleIdentificationNumber")]
        public string VehicleIdentificationNumber;

        [XmlElement("VehicleRegistrationNumber")]
        public string VehicleRegistrationNumber;

        [XmlElement("WorkshopName")]
        public string WorkshopName;

        [XmlElement("WorkshopAddress")]
        public string WorkshopAddress;

        [XmlElement("WorkshopCardNumber")]
        public string WorkshopCardNumber;

        [XmlElement("WorkshopCardExpiryDate")]
        public string WorkshopCardExpiryDate;

        /// <summary>
        /// Element names such as wVehicleCharacteristicConstant, kConstantOfRecordingEquipment and
        /// lTyreCircumference begin with a lowercase letter. XML names are case-sensitive, so these
        /// strings must stay exactly as written for readers of the file to find them.
        /// </summary>
        [XmlElement("wVehicleCharacteristicConstant")]
        public string wVehicleCharacteristicConstant;

        [XmlElement("kConstantOfRecordingEquipment")]
        public string kConstantOfRecordingEquipment;

        [XmlElement("lTyreCircumference")]
        public string lTyreCircumference;

        [XmlElement("TyreSize")]
        public string TyreSize;

        [XmlElement("AuthorisedSpeed")]
        public string AuthorisedSpeed;

        /// <summary>
        /// Old and new odometer and time values come in before/after pairs, each a caller-formatted
        /// string with no link enforced between them.
        /// </summary>
        [XmlElement("OldOdometerValue")]
        public string OldOdometerValue;

        [XmlElement("NewOdometerValue")]
        public string NewOdometerValue;

        [XmlElement("OldTimeValue")]
        public string OldTimeValue;

        [XmlElement("NewTimeValue")]
        public string NewTimeValue;
    }

    /// <summary>
    /// Three pre-created containers, so a VUFile always contains DetailedSpeedBlockDates,
    /// DetailedSpeedRecords and SpeedDataPopup elements, even when they are empty.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("DetailedSpeedData")]
    public class VUDetailedSpeedData
    {

        [XmlElement("DetailedSpeedBlockDates")]
        public VUDetailedSpeedBlockDates DetailedSpeedBlockDates = new VUDetailedSpeedBlockDates();

        [XmlElement("DetailedSpeedRecords")]
        public VUDetailedSpeedRecords DetailedSpeedRecords = new VUDetailedSpeedRecords();

        [XmlElement("SpeedDataPopup")]
        public VUSpeedDataPopup SpeedDataPopup = new VUSpeedDataPopup();
    }

    [System.Xml.Serialization.XmlTypeAttribute("DetailedSpeedBlockDates")]
    public class VUDetailedSpeedBlockDates
    {

        /// <summary>
        /// Each string becomes one DetailedSpeedBlockDate element whose text is the string,
        /// directly inside DetailedSpeedBlockDates.
        /// </summary>
        [XmlElement("DetailedSpeedBlockDate")]
        public string[] DetailedSpeedBlockDate;
    }

    [System.Xml.Serialization.XmlTypeAttribute("DetailedSpeedRecords")]
    public class VUDetailedSpeedRecords
    {

        /// <summary>
        /// Flattened: each item is written as a DetailedSpeedRecord element inside
        /// DetailedSpeedRecords, and a null array leaves that container empty.
        /// </summary>
        [XmlElement("DetailedSpeedRecord")]
        public VUDetailedSpeedRecord[] DetailedSpeedRecord;
    }
}
