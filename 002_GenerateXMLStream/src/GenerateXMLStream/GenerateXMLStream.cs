/*
 * Converts a downloaded DC or VU file, passed as a byte array, into an XML string for display.
 * Each public method runs a structural parse to find each section's offset and length, passes
 * these to an extractor object that decodes the records, and copies the decoded values into a
 * serializable details tree as text. Dates use the caller's pattern and times use "HH:mm". Most
 * timestamps at or before the epoch become "-1", and coded values are replaced by labels from a
 * resource file in the requested culture. The tree is serialized, an XSL stylesheet instruction is
 * inserted after the declaration, and failures caught inside the try return an empty string.
 */
using System;
using System.Collections;

namespace GenerateXMLStream
{
    /// <summary>
    /// Has no fields, so each call builds its own parser, extractor, resource handler and details
    /// tree. Calls share nothing except the static DateToString helper and the current thread
    /// culture, which is read during formatting.
    /// </summary>
    public class GenerateXMLStream
    {
        /// <summary>
        /// Takes the whole DC file as bytes plus formatting and resource settings, and returns the
        /// XML text. strCulture selects the language of every label read from the resource file
        /// named by strResourceFileName under strResourceFilePath. strDatePattern is the DateTime
        /// format for every date field, and strXMLLabelCulture is only copied into the Language
        /// element. A section whose parsed length is zero is skipped, so that part of the tree
        /// stays as DCDetails built it.
        /// </summary>
        public string GetDCXMLStream(Byte[] fileContents, string strCulture, string strResourceFileName,
            string strResourceFilePath, string strDatePattern, string strXMLLabelCulture)
        {
            // The structural parse runs first because every later Extract call needs the offset
            // and length it records for a section. It sits outside the try, so an exception thrown
            // here reaches the caller instead of producing an empty string.
            StructuralParse.CDTCODCFile objDTCODCFile = new StructuralParse.CDTCODCFile();
            objDTCODCFile.StructuralParse(fileContents);

            // Also outside the try, so a failure while constructing the handler reaches the
            // caller. This one handler serves every label lookup in the method.
            ResourceHandlerXML objResourceHandlerXML = new ResourceHandlerXML(strResourceFileName, strResourceFilePath);
            try
            {
                // Read once from the current culture. The "HH:mm" formats below emit this
                // separator in place of ':', so each time string swaps it back. For a culture
                // whose separator is "." the text "14.05" becomes "14:05".
                string timeSeparator = System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator;

                // One extractor object collects every section. Each Extract_ call stores its
                // results in properties of this object, and the code reads those properties right
                // after the matching call.
                ZentaRio.CTachoCard ctachocard = new ZentaRio.CTachoCard();
                // The identification section is extracted without the zero-length check used for
                // the later sections. The card identification and holder fields below are read
                // straight after this call, with no other Extract call in between.
                ctachocard.Extract_EF_Identification(objDTCODCFile.iPtrEF_Identification, fileContents);

                DCDetails dcDetails = new DCDetails();
                // strXMLLabelCulture only goes into the output here. The label text itself is
                // chosen by strCulture in the GetValue calls further down.
                dcDetails.Language.Culture = strXMLLabelCulture;

                // The member state is written as its ToString() text, with no resource lookup,
                // unlike the coded values later in the method.
                dcDetails.Overview.CommonData.CardIdentification.CardIssuingMemberState =
                    ctachocard.CardIssuingMemberState.ToString();
                dcDetails.Overview.CommonData.CardIdentification.CardIssuingAuthorityName =
                    ctachocard.CardIssuingAuthorityName;
                dcDetails.Overview.CommonData.CardIdentification.CardNumber = ctachocard.CardNumber;

                // The epoch is the zero point. DateTime values are compared against it, and
                // integer timestamps below are treated as seconds added to it.
                DateTime dtZero = new DateTime(1970, 1, 1);

                // The issue date uses a strict test, so only a date before the epoch becomes "-1"
                // and a date exactly at the epoch is formatted. Validity and expiry below also
                // turn the epoch itself into "-1".
                TimeSpan diff = ctachocard.CardIssueDate.Subtract(dtZero);
                if (diff.TotalSeconds < 0)
                    dcDetails.Overview.CommonData.CardIdentification.CardIssueDate = "-1";
                else
                    dcDetails.Overview.CommonData.CardIdentification.CardIssueDate = DateToString(ctachocard.CardIssueDate, strDatePattern);
                // A validity start at or before the epoch is treated as absent and written as
                // "-1". Anything later goes through DateToString with the caller's pattern.
                diff = ctachocard.CardValidityBegin.Subtract(dtZero);
                if (diff.TotalSeconds <= 0)
                    dcDetails.Overview.CommonData.CardIdentification.CardValidityDate = "-1";
                else
                    dcDetails.Overview.CommonData.CardIdentification.CardValidityDate =
                        DateToString(ctachocard.CardValidityBegin, strDatePattern);
                // Same rule as validity: zero or negative seconds from the epoch give "-1".
                diff = ctachocard.CardExpiryDate.Subtract(dtZero);
                if (diff.TotalSeconds <= 0)
                    dcDetails.Overview.CommonData.CardIdentification.CardExpiryDate = "-1";
                else
                    dcDetails.Overview.CommonData.CardIdentification.CardExpiryDate =
                        DateToString(ctachocard.CardExpiryDate, strDatePattern);




                // Surname first, then a comma and a space, then forename. An empty or null
                // forename still leaves the trailing ", " in the output.
                dcDetails.Overview.CommonData.DriverCardHolderIdentification.CardHolderName =
                    ctachocard.HolderSurname + ", " + ctachocard.HolderForename;
                // The birth date uses an equality test, so only a date exactly at the epoch
                // becomes "-1". Any other date, earlier or later, is formatted with the date
                // pattern.
                diff = ctachocard.CardHolderBirthDate.Subtract(dtZero);
                if (diff.TotalSeconds == 0)
                    dcDetails.Overview.CommonData.DriverCardHolderIdentification.CardHolderBirthDate = "-1";
                else
                    dcDetails.Overview.CommonData.DriverCardHolderIdentification.CardHolderBirthDate =
                        DateToString(ctachocard.CardHolderBirthDate, strDatePattern);
                // ToUpper() with no argument applies the current culture's casing rules to the
                // language code.
                dcDetails.Overview.CommonData.DriverCardHolderIdentification.CardHolderPreferredLanguage =
                    ctachocard.CardHolderPreferredLanguage.ToUpper();



                // A zero length means the section is absent. Extraction and the whole control
                // record are then skipped, and ControlActivityDataRecord stays as DCDetails
                // created it.
                if (objDTCODCFile.LengthOfEF_Control_Activity_Data != 0)
                {
                    ctachocard.Extract_EF_Control_Activity_Data(objDTCODCFile.m_iPtrEF_Control_Activity_Data, fileContents,
                        objDTCODCFile.LengthOfEF_Control_Activity_Data);
                    // ControlActivityBlock is the extractor's flag for whether a control record
                    // was decoded. Without it no record object is created, even though the section
                    // length was non-zero.
                    if (ctachocard.ControlActivityBlock)
                    {
                        dcDetails.Overview.ControlActivities.ControlActivityDataRecord = new DCControlActivityDataRecord();
                        // Only the first entry of ControlActivityList is shown, as the single
                        // ControlActivityDataRecord. Any further entries are not written to the
                        // XML.
                        ZentaRio.CDControlActivity cdca = (ZentaRio.CDControlActivity)ctachocard.ControlActivityList[0];

                        System.DateTime dtZero1 = new System.DateTime(1970, 1, 1);
                        // ControlTime is seconds since the epoch. The DateTime is built before the
                        // guard below, so it is computed even when the field will end up as "-1".
                        System.DateTime controldt = dtZero1.AddSeconds(cdca.ControlTime);

                        // Zero or negative seconds mean there is no control time, so both date and
                        // time become "-1". For a value of 3600 the time text is "01:00" and the
                        // date is the epoch day.
                        if (cdca.ControlTime <= 0)
                        {
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlDate =
                                "-1";
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlTime = "-1";
                        }
                        else
                        {
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlDate =
                                DateToString(controldt, strDatePattern);
                            // "HH:mm" gives a 24-hour clock with two-digit hour and minute. The
                            // Replace makes the time text independent of culture, while the date
                            // still follows strDatePattern.
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlTime =
                                controldt.ToString("HH:mm").Replace(timeSeparator, ":");
                        }

                        // ControlType is a bit field. Bits 0x80, 0x40, 0x20 and 0x10 are tested
                        // one at a time, and each becomes "1" or "0". For ControlType 0xA0 this
                        // gives card "1", VU "0", print "1" and display "0"; the lower four bits
                        // are never read.
                        long cardControlType = cdca.ControlType & 0x80;
                        if (cardControlType > 0)
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlCardType =
                                "1";
                        else
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlCardType =
                                "0";
                        // Bit 0x40: 0x40 and 0xC0 set it, 0x80 does not.
                        long vuControlType = cdca.ControlType & 0x40;
                        if (vuControlType > 0)
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlVUType =
                                "1";
                        else
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlVUType =
                                "0";
                        // The & result is either 0 or 0x20, so the > 0 test is a plain test of a
                        // single bit.
                        long controlPrint = cdca.ControlType & 0x20;
                        if (controlPrint > 0)
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlPrint =
                                "1";
                        else
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlPrint =
                                "0";
                        // Bit 0x10 is the last flag read from ControlType.
                        long controlDisplay = cdca.ControlType & 0x10;
                        if (controlDisplay > 0)
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlDisplay =
                                "1";
                        else
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlDisplay =
                                "0";


                        // Card number text of the controlling card, taken from its sCardNumber
                        // field.
                        dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlCardNumber =
                            cdca.ControlCardNumber.sCardNumber.ToString();
                        // Registration number text stored with the control record, read through
                        // the registration structure's number field.
                        dcDetails.Overview.ControlActivities.ControlActivityDataRecord.
                            ControlVehicleRegistration =
                            cdca.ControlVehicleRegistration.vehicleRegistrationNumber.VehicleRegNumber.
                                ToString();



                        // Download period begin, in seconds since the epoch. Values of zero or
                        // less become "-1" for both the date and the time.
                        System.DateTime controldt1 =
                            dtZero1.AddSeconds(cdca.ControlDownloadPeriodBegin);
                        if (cdca.ControlDownloadPeriodBegin <= 0)
                        {
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.
                                ControlDownloadPeriodBeginDate = "-1";
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.
                                ControlDownloadPeriodBeginTime = "-1";
                        }
                        else
                        {
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.
                                ControlDownloadPeriodBeginDate = DateToString(controldt1, strDatePattern);
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.
                                ControlDownloadPeriodBeginTime =
                                controldt1.ToString("HH:mm").Replace(timeSeparator, ":");
                        }

                        // The download period end uses the same seconds-to-DateTime rule and its
                        // own "-1" guard, so a begin can be shown while the end is "-1".
                        System.DateTime controldt2 = dtZero1.AddSeconds(cdca.ControlDownloadPeriodEnd);
                        if (cdca.ControlDownloadPeriodEnd <= 0)
                        {
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlDownloadPeriodEndDate = "-1";
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlDownloadPeriodEndTime = "-1";
                        }
                        else
                        {
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlDownloadPeriodEndDate =
                                DateToString(controldt2, strDatePattern);
                            dcDetails.Overview.ControlActivities.ControlActivityDataRecord.ControlDownloadPeriodEndTime =
                                controldt2.ToString("HH:mm").Replace(timeSeparator, ":");
                        }
                    }
                }

                // Vehicles used section: one DCCardVehicleRecord per record the extractor reports,
                // with first and last use split into date and time.
                if (objDTCODCFile.LengthOfEF_Vehicles_Used != 0)
                {
                    ctachocard.Extract_EF_Vehicles_Used(objDTCODCFile.m_iPtrEF_Vehicles_Used, fileContents,
                        objDTCODCFile.LengthOfEF_Vehicles_Used);
                    // The array is sized from NoOfCardVehicleRecords and the loop runs to the
                    // array length, so VehicleRecords must hold at least that many entries. A
                    // count of zero leaves an empty array and skips the loop.
                    int recordCnt = ctachocard.NoOfCardVehicleRecords;
                    dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord = new DCCardVehicleRecord[recordCnt];
                    for (int ii = 0;
                        ii < dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord.Length;
                        ii++)
                    {
                        // Each list entry is cast to the vehicles-used record type. A cast or
                        // index failure ends in the catch and the method returns "".
                        ZentaRio.CDCVehiclesUsed vu = (ZentaRio.CDCVehiclesUsed)ctachocard.VehicleRecords[ii];
                        dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord[ii] =
                            new DCCardVehicleRecord();

                        System.DateTime dtFirstUse = new System.DateTime(1970, 1, 1);
                        // First use is formatted with no guard, so a value of 0 gives the epoch
                        // date and "00:00" rather than "-1".
                        System.DateTime firstUse = dtFirstUse.AddSeconds(vu.VehicleFirstUse);

                        dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord[ii].
                            VehicleFirstUseDate = DateToString(firstUse, strDatePattern);
                        dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord[ii].
                            VehicleFirstUseTime = firstUse.ToString("HH:mm").Replace(timeSeparator, ":");

                        // Last use is guarded, unlike first use: zero or negative seconds give
                        // "-1" for both date and time.
                        System.DateTime lastUse = dtFirstUse.AddSeconds(vu.VehicleLastUse);
                        if (vu.VehicleLastUse <= 0)
                        {
                            dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord[ii].
                                VehicleLastUseDate = "-1";
                            dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord[ii].
                                VehicleLastUseTime = "-1";
                        }
                        else
                        {
                            dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord[ii].
                                VehicleLastUseDate = DateToString(lastUse, strDatePattern);
                            dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord[ii].
                                VehicleLastUseTime =
                                lastUse.ToString("HH:mm").Replace(timeSeparator, ":");
                        }
                        // The registration number is copied directly from the record's
                        // registration structure, without ToString().
                        dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord[ii].
                            VehicleRegistration =
                            vu.vehicleRegistration.vehicleRegistrationNumber.VehicleRegNumber;
                        // Odometer values above 9999999 are written as "-1". So 9999999 is printed
                        // as it is, while 10000000 becomes "-1". The same limit applies to the end
                        // value and to place and calibration odometers.
                        if (vu.VehicleOdometerBegin > 9999999)
                            dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord[ii].
                                VehicleOdometerBegin = "-1";
                        else
                            dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord[ii].
                                VehicleOdometerBegin = vu.VehicleOdometerBegin.ToString();
                        // Same seven-digit limit for the odometer end value.
                        if (vu.VehicleOdometerEnd > 9999999)
                            dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord[ii].
                                VehicleOdometerEnd = "-1";
                        else
                            dcDetails.Overview.CardVehiclesUsed.CardVehicleRecords.CardVehicleRecord[ii].
                                VehicleOdometerEnd = vu.VehicleOdometerEnd.ToString();
                    }
                }

                // Driver activity section. It splits activity changes into a table list and a
                // manual list, and builds a per-date popup summary for the table rows.
                if (objDTCODCFile.LengthOfEF_Driver_Activity_Data != 0)
                {
                    ctachocard.Extract_EF_Driver_Activity_Data(objDTCODCFile.m_iPtrEF_Driver_Activity_Data, fileContents,
                        objDTCODCFile.LengthOfEF_Driver_Activity_Data);

                    // All three arrays get the full record count, because any record may land in
                    // either list and the popup never needs more entries than there are rows.
                    // Slots beyond the final x, y and tableArrayCount stay null in the serialized
                    // output.
                    int activityBlockCnt = ctachocard.NoOfCardActivityRecords;
                    dcDetails.Activities.Activity = new DCActivityDetails[activityBlockCnt];
                    dcDetails.Activities.ManualActivities.ManualActivity = new DCManualActivity[activityBlockCnt];
                    dcDetails.Activities.ActivityDataPopup.ActivityData = new DCActivityData[activityBlockCnt];
                    // x indexes the next free Activity slot and y the next free ManualActivity
                    // slot. Both start at 0 and advance independently of index.
                    int x = 0;
                    int y = 0;

                    // Labels are fetched once, before the loop, in strCulture, and reused for
                    // every row.
                    string strDriving = objResourceHandlerXML.GetValue("FileViewer.IDS_DRIVING", strCulture);
                    string strActive = objResourceHandlerXML.GetValue("FileViewer.IDS_ACTIVE", strCulture);
                    string strPassive = objResourceHandlerXML.GetValue("FileViewer.IDS_PASSIVE", strCulture);
                    string strRest = objResourceHandlerXML.GetValue("FileViewer.IDS_REST", strCulture);
                    string strInserted = objResourceHandlerXML.GetValue("FileViewer.Inserted", strCulture);
                    string strNotInserted = objResourceHandlerXML.GetValue("FileViewer.Not_Inserted", strCulture);
                    string strDriver = objResourceHandlerXML.GetValue("FileViewer.Driver", strCulture);
                    string strCodriver = objResourceHandlerXML.GetValue("FileViewer.Codriver", strCulture);
                    string strSingle = objResourceHandlerXML.GetValue("FileViewer.Single", strCulture);
                    string strDouble = objResourceHandlerXML.GetValue("FileViewer.Double", strCulture);
                    string strKnown = objResourceHandlerXML.GetValue("FileViewer.Known", strCulture);
                    string strUnknown = objResourceHandlerXML.GetValue("FileViewer.Unknown", strCulture);
                    // Popup grouping state. fileActivityDate is the date text of the current run
                    // of table rows and tableActivityDate that of the row in hand.
                    // tableActivityCount is the number of rows counted in the run, and
                    // tableArrayCount is the next popup slot. The empty string marks that no table
                    // row has been seen yet.
                    string fileActivityDate = "";
                    string tableActivityDate = "";
                    int tableActivityCount = 0;
                    int tableArrayCount = 0;

                    // The loop bound is the Activity array length, which equals
                    // NoOfCardActivityRecords, so ActivityList must hold that many entries.
                    for (int index = 0; index < dcDetails.Activities.Activity.Length; index++)
                    {
                        // Each mode record carries the activity type, slot, card status, driving
                        // status, the day in dtMode and the change time in TimeOfChange.
                        ZentaRio.CActivityMode cam = (ZentaRio.CActivityMode)ctachocard.ActivityList[index];

                        // Rows with card status Not_Inserted and driving status Double go to the
                        // manual list; all others go to the table. Both values are compared
                        // through their ToString() text, so these exact names decide the branch.
                        if ((cam.DriverCardStatus.ToString() == "Not_Inserted") && (cam.DrivingStatus.ToString() == "Double"))
                        {
                            dcDetails.Activities.ManualActivities.ManualActivity[y] = new DCManualActivity();

                            // Maps the mode name to its label. A mode that matches none of the
                            // four names leaves ActivityType unset.
                            if (cam.ActivityMode.ToString() == "IDS_DRIVING")
                                dcDetails.Activities.ManualActivities.ManualActivity[y].ActivityType = strDriving;
                            else if (cam.ActivityMode.ToString() == "IDS_ACTIVE")
                                dcDetails.Activities.ManualActivities.ManualActivity[y].ActivityType = strActive;
                            else if (cam.ActivityMode.ToString() == "IDS_PASSIVE")
                                dcDetails.Activities.ManualActivities.ManualActivity[y].ActivityType = strPassive;
                            else if (cam.ActivityMode.ToString() == "IDS_REST")
                                dcDetails.Activities.ManualActivities.ManualActivity[y].ActivityType = strRest;

                            // Date and time come from dtMode plus TimeOfChange seconds. With
                            // dtMode at midnight and TimeOfChange 27000, the time text is "07:30".
                            System.DateTime actDatePlusTime = cam.dtMode.AddSeconds(cam.TimeOfChange);

                            // The guard tests dtMode alone, not the sum. A day at or before the
                            // epoch makes both fields "-1", whatever TimeOfChange holds.
                            diff = cam.dtMode.Subtract(dtZero);
                            if (diff.TotalSeconds <= 0)
                            {
                                dcDetails.Activities.ManualActivities.ManualActivity[y].ActivityDate = "-1";
                                dcDetails.Activities.ManualActivities.ManualActivity[y].ActivityTime = "-1";
                            }
                            else
                            {
                                dcDetails.Activities.ManualActivities.ManualActivity[y].ActivityDate = DateToString(
                                    actDatePlusTime, strDatePattern);
                                dcDetails.Activities.ManualActivities.ManualActivity[y].ActivityTime =
                                    actDatePlusTime.ToString("HH:mm").Replace(timeSeparator, ":");
                            }

                            // A slot name other than Driver or Codriver leaves CardSlot unset.
                            if (cam.Slot.ToString() == "Driver")
                                dcDetails.Activities.ManualActivities.ManualActivity[y].CardSlot = strDriver;
                            else if (cam.Slot.ToString() == "Codriver")
                                dcDetails.Activities.ManualActivities.ManualActivity[y].CardSlot = strCodriver;

                            // Rows in this branch always have no card inserted and a "Double"
                            // driving status. The labels are therefore fixed here: "Not inserted"
                            // and the label looked up with the key "FileViewer.Known" (strKnown).
                            dcDetails.Activities.ManualActivities.ManualActivity[y].CardStatus = strNotInserted;
                            dcDetails.Activities.ManualActivities.ManualActivity[y].DrivingStatus = strKnown;
                            // y advances only for manual rows, so ManualActivity fills from index
                            // 0 without gaps while x stays where it is.
                            y++;
                        }
                        else
                        {
                            // Table branch: fills the next Activity slot and feeds the popup
                            // grouping.
                            dcDetails.Activities.Activity[x] = new DCActivityDetails();

                            if (cam.ActivityMode.ToString() == "IDS_DRIVING")
                                dcDetails.Activities.Activity[x].ActivityType = strDriving;
                            else if (cam.ActivityMode.ToString() == "IDS_ACTIVE")
                                dcDetails.Activities.Activity[x].ActivityType = strActive;
                            else if (cam.ActivityMode.ToString() == "IDS_PASSIVE")
                                dcDetails.Activities.Activity[x].ActivityType = strPassive;
                            else if (cam.ActivityMode.ToString() == "IDS_REST")
                                dcDetails.Activities.Activity[x].ActivityType = strRest;

                            // Same date-plus-seconds rule and dtMode guard as in the manual
                            // branch.
                            System.DateTime actDatePlusTime = cam.dtMode.AddSeconds(cam.TimeOfChange);
                            diff = cam.dtMode.Subtract(dtZero);
                            if (diff.TotalSeconds <= 0)
                                dcDetails.Activities.Activity[x].ActivityDate = "-1";
                            else
                                dcDetails.Activities.Activity[x].ActivityDate = DateToString(actDatePlusTime, strDatePattern);

                            // To find the number of activity change information in the page
                            tableActivityDate = DateToString(actDatePlusTime, strDatePattern);
                            // Seeds the run date with the first table row's date, so that row
                            // compares equal below and opens the first run. tableActivityDate is
                            // formatted from actDatePlusTime even when ActivityDate was set to
                            // "-1", so such rows are grouped by that computed date.
                            if (fileActivityDate == "")
                                fileActivityDate = tableActivityDate;

                            // The time field repeats the dtMode guard used for the date, so date
                            // and time are either both "-1" or both filled.
                            diff = cam.dtMode.Subtract(dtZero);
                            if (diff.TotalSeconds <= 0)
                                dcDetails.Activities.Activity[x].ActivityTime = "-1";
                            else
                                dcDetails.Activities.Activity[x].ActivityTime = actDatePlusTime.ToString("HH:mm").Replace(timeSeparator, ":");
                            if (cam.Slot.ToString() == "Driver")
                                dcDetails.Activities.Activity[x].CardSlot = strDriver;
                            else if (cam.Slot.ToString() == "Codriver")
                                dcDetails.Activities.Activity[x].CardSlot = strCodriver;

                            // Card status label. A status other than Not_Inserted or Inserted
                            // leaves CardStatus unset.
                            if (cam.DriverCardStatus.ToString() == "Not_Inserted")
                                dcDetails.Activities.Activity[x].CardStatus = strNotInserted;
                            else if (cam.DriverCardStatus.ToString() == "Inserted")
                                dcDetails.Activities.Activity[x].CardStatus = strInserted;
                            // A single driver with no card is labelled with the text looked up
                            // under "FileViewer.Unknown" (strUnknown). Any other "Single" row gets the
                            // single label, and "Double" gets the double label.
                            if ((cam.DriverCardStatus.ToString() == "Not_Inserted") &&
                                (cam.DrivingStatus.ToString() == "Single"))
                                dcDetails.Activities.Activity[x].DrivingStatus = strUnknown;
                            else if (cam.DrivingStatus.ToString() == "Single")
                                dcDetails.Activities.Activity[x].DrivingStatus = strSingle;
                            else if (cam.DrivingStatus.ToString() == "Double")
                                dcDetails.Activities.Activity[x].DrivingStatus = strDouble;

                            // x is advanced before the popup bookkeeping, so in the code below x
                            // already counts the current row.
                            x++;

                            // A run is a sequence of consecutive table rows with the same date
                            // text. Rows dated A, A, B give the entries (A, count 2, prev 0) and
                            // (B, count 1, prev 2), where prev is the number of table rows before
                            // the run. A date that returns after another date starts a new run.
                            if (tableActivityDate == fileActivityDate)
                                tableActivityCount++;
                            else
                            {
                                // Closes the previous run. x includes the current row, which
                                // belongs to the new run, so the rows before the closed run number
                                // x - 1 - tableActivityCount. In the A, A, B example x is 3 and
                                // the count is 2, giving prev 0.
                                dcDetails.Activities.ActivityDataPopup.ActivityData[tableArrayCount] = new DCActivityData();

                                dcDetails.Activities.ActivityDataPopup.ActivityData[tableArrayCount].ActivityDate =
                                    fileActivityDate;
                                dcDetails.Activities.ActivityDataPopup.ActivityData[tableArrayCount].ActivityCount =
                                    tableActivityCount.ToString();
                                dcDetails.Activities.ActivityDataPopup.ActivityData[tableArrayCount].ActivityPrev =
                                    Convert.ToString(x - 1 - tableActivityCount);
                                // The count restarts at 1, not 0, because the current row is the
                                // first row of the new run.
                                tableActivityCount = 1;
                                fileActivityDate = tableActivityDate;
                                tableArrayCount++;
                            }

                            // On the final record the open run is written out. This happens only
                            // when the last record takes the table branch; if it is a manual row,
                            // the open run gets no popup entry.
                            if (index == (dcDetails.Activities.Activity.Length - 1))
                            {
                                dcDetails.Activities.ActivityDataPopup.ActivityData[tableArrayCount] = new DCActivityData();

                                dcDetails.Activities.ActivityDataPopup.ActivityData[tableArrayCount].ActivityDate =
                                    fileActivityDate;
                                dcDetails.Activities.ActivityDataPopup.ActivityData[tableArrayCount].ActivityCount =
                                    tableActivityCount.ToString();
                                // Here the current row is inside the open run, so the rows before
                                // the run number x - tableActivityCount. For the B run in the A,
                                // A, B example that is 3 - 1 = 2.
                                dcDetails.Activities.ActivityDataPopup.ActivityData[tableArrayCount].ActivityPrev =
                                    Convert.ToString((x - tableActivityCount));
                                tableActivityCount = 1;
                                fileActivityDate = tableActivityDate;
                                tableArrayCount++;
                            }
                        }
                    }
                }

                // Places section: one DCPlaceRecord per record, with the entry type and country
                // replaced by labels.
                if (objDTCODCFile.LengthOfEF_Places != 0)
                {
                    ctachocard.Extract_EF_Places(objDTCODCFile.m_iPtrEF_Places, fileContents, objDTCODCFile.LengthOfEF_Places);
                    // The count comes from the extractor, and PlaceList must hold at least this
                    // many entries for the indexing below.
                    int recordCnt = ctachocard.NoOfCardPlaceRecords;
                    dcDetails.Activities.PlaceRecords.PlaceRecord = new DCPlaceRecord[recordCnt];
                    // Entry type, RFU and no-information labels are looked up once per call,
                    // before the loop, in strCulture.
                    string strFrom1 = objResourceHandlerXML.GetValue(
                        "FileViewer.BeginRelatedTimeCardInsertionOrTimeOfEntry", strCulture);
                    string strTo1 = objResourceHandlerXML.GetValue("FileViewer.EndRelatedTimeCardWithdrawalOrTimeOfEntry",
                                                                   strCulture);
                    string strFrom2 = objResourceHandlerXML.GetValue("FileViewer.BeginRelatedTimeManuallyEnteredStartTime",
                                                                     strCulture);
                    string strTo2 = objResourceHandlerXML.GetValue(
                        "FileViewer.EndRelatedTimeManuallyEnteredEndOfWorkPeriod",
                        strCulture);
                    string strFrom3 = objResourceHandlerXML.GetValue("FileViewer.BeginRelatedTimeAssumedByVU",
                                                                     strCulture);
                    string strTo3 = objResourceHandlerXML.GetValue("FileViewer.EndRelatedTimeAssumedByVU", strCulture);
                    string strRfu = objResourceHandlerXML.GetValue("FileViewer.RFU", strCulture);
                    string strNoInfo = objResourceHandlerXML.GetValue("FileViewer.NoInformationAvailable", strCulture);

                    for (int pRIndex = 0; pRIndex < dcDetails.Activities.PlaceRecords.PlaceRecord.Length; pRIndex++)
                    {
                        ZentaRio.CDCPlace cdcp = (ZentaRio.CDCPlace)ctachocard.PlaceList[pRIndex];

                        dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex] = new DCPlaceRecord();

                        System.DateTime dtZero1 = new System.DateTime(1970, 1, 1);
                        // EntryTime is seconds since the epoch, as for the control record.
                        System.DateTime placedt = dtZero1.AddSeconds(cdcp.EntryTime);

                        // A zero or negative entry time is shown as "-1" in both the date and the
                        // time field.
                        if (cdcp.EntryTime <= 0)
                        {
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].EntryDate = "-1";
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].EntryTime = "-1";
                        }
                        else
                        {
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].EntryDate = DateToString(placedt, strDatePattern);
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].EntryTime = placedt.ToString("HH:mm").Replace(timeSeparator, ":");
                        }

                        // Entry type names are mapped to the six labels fetched above. Any other
                        // name leaves EntryTypeDailyWorkPeriod unset.
                        if (cdcp.EntryTypeDailyWorkPeriod.ToString() == "BeginRelatedTimeCardInsertionOrTimeOfEntry")
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].EntryTypeDailyWorkPeriod = strFrom1;
                        else if (cdcp.EntryTypeDailyWorkPeriod.ToString() ==
                                 "EndRelatedTimeCardWithdrawalOrTimeOfEntry")
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].EntryTypeDailyWorkPeriod = strTo1;
                        else if (cdcp.EntryTypeDailyWorkPeriod.ToString() ==
                                 "BeginRelatedTimeManuallyEnteredStartTime")
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].EntryTypeDailyWorkPeriod = strFrom2;
                        else if (cdcp.EntryTypeDailyWorkPeriod.ToString() ==
                                 "EndRelatedTimeManuallyEnteredEndOfWorkPeriod")
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].EntryTypeDailyWorkPeriod = strTo2;
                        else if (cdcp.EntryTypeDailyWorkPeriod.ToString() == "BeginRelatedTimeAssumedByVU")
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].EntryTypeDailyWorkPeriod = strFrom3;
                        else if (cdcp.EntryTypeDailyWorkPeriod.ToString() == "EndRelatedTimeAssumedByVU")
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].EntryTypeDailyWorkPeriod = strTo3;

                        // Country: two special values become labels, and every other value is
                        // written as its ToString() text unchanged.
                        if (cdcp.DailyWorkPeriodCountry.ToString().Equals("NoInformationAvailable"))
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].DailyWorkPeriodCountry = strNoInfo;
                        else if (cdcp.DailyWorkPeriodCountry.ToString() == "RFU")
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].DailyWorkPeriodCountry = strRfu;
                        else
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].DailyWorkPeriodCountry =
                                cdcp.DailyWorkPeriodCountry.ToString();
                        // Region has only the NoInformationAvailable special case. An RFU value is
                        // written as its text here, not as the RFU label.
                        if (cdcp.DailyWorkPeriodRegion.ToString().Equals("NoInformationAvailable"))
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].DailyWorkPeriodRegion = strNoInfo;
                        else
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].DailyWorkPeriodRegion =
                                cdcp.DailyWorkPeriodRegion.ToString();
                        // Same seven-digit odometer limit as for the vehicle records.
                        if (cdcp.VehicleOdometerValue > 9999999)
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].VehicleOdometerValue = "-1";
                        else
                            dcDetails.Activities.PlaceRecords.PlaceRecord[pRIndex].VehicleOdometerValue =
                                cdcp.VehicleOdometerValue.ToString();
                    }
                }

                // The event and fault labels are fetched before either section is checked, and
                // both loops below share them. The numbered keys run 0 to 09, 16 to 24, 32 to 37,
                // 48 to 53, and 64.
                string strIDFAULTS0 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS0", strCulture);
                string strIDFAULTS1 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS01", strCulture);
                string strIDFAULTS2 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS02", strCulture);
                string strIDFAULTS3 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS03", strCulture);
                string strIDFAULTS4 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS04", strCulture);
                string strIDFAULTS5 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS05", strCulture);
                string strIDFAULTS6 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS06", strCulture);
                string strIDFAULTS7 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS07", strCulture);
                string strIDFAULTS8 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS08", strCulture);
                string strIDFAULTS9 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS09", strCulture);
                string strIDFAULTS16 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS16", strCulture);
                string strIDFAULTS17 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS17", strCulture);
                string strIDFAULTS18 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS18", strCulture);
                string strIDFAULTS19 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS19", strCulture);
                string strIDFAULTS20 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS20", strCulture);
                string strIDFAULTS21 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS21", strCulture);
                string strIDFAULTS22 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS22", strCulture);
                string strIDFAULTS23 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS23", strCulture);
                string strIDFAULTS24 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS24", strCulture);
                string strIDFAULTS32 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS32", strCulture);
                string strIDFAULTS33 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS33", strCulture);
                string strIDFAULTS34 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS34", strCulture);
                string strIDFAULTS35 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS35", strCulture);
                string strIDFAULTS36 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS36", strCulture);
                string strIDFAULTS37 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS37", strCulture);
                string strIDFAULTS48 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS48", strCulture);
                string strIDFAULTS49 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS49", strCulture);
                string strIDFAULTS50 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS50", strCulture);
                string strIDFAULTS51 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS51", strCulture);
                string strIDFAULTS52 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS52", strCulture);
                string strIDFAULTS53 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS53", strCulture);
                string strIDFAULTS64 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS64", strCulture);
                // These reuse the keys of the places labels. They are looked up again because the
                // earlier variables are scoped to the places block.
                string strRFU = objResourceHandlerXML.GetValue("FileViewer.RFU", strCulture);
                string strNoInfo1 = objResourceHandlerXML.GetValue("FileViewer.NoInformationAvailable", strCulture);

                // Events section: one DCEvent per record, with begin and end each split into a
                // date and a time field.
                if (objDTCODCFile.LengthOfEF_Events_Data != 0)
                {
                    ctachocard.Extract_EF_Events(objDTCODCFile.m_iPtrEF_Events_Data, fileContents, objDTCODCFile.LengthOfEF_Events_Data);
                    // NoOfEventsPerType sizes the array and bounds the loop, so EventList must
                    // hold that many entries.
                    int recordCnt = ctachocard.NoOfEventsPerType;
                    dcDetails.EventsAndFaults.Events.Event = new DCEvent[recordCnt];
                    for (int ii = 0; ii < dcDetails.EventsAndFaults.Events.Event.Length; ii++)
                    {
                        ZentaRio.CDCEvent cde = (ZentaRio.CDCEvent)ctachocard.EventList[ii];
                        // Epoch rebuilt for each record; it has the same value as dtZero.
                        System.DateTime dtZero1 = new System.DateTime(1970, 1, 1);

                        // Begin is seconds since the epoch and has its own "-1" guard. An event
                        // with a positive begin and a zero end therefore shows a real begin and a
                        // "-1" end.
                        System.DateTime eventBegin = dtZero1.AddSeconds(cde.EventBeginTime);
                        dcDetails.EventsAndFaults.Events.Event[ii] = new DCEvent();
                        if (cde.EventBeginTime <= 0)
                        {
                            dcDetails.EventsAndFaults.Events.Event[ii].BeginDate = "-1";
                            dcDetails.EventsAndFaults.Events.Event[ii].BeginTime = "-1";
                        }
                        else
                        {
                            dcDetails.EventsAndFaults.Events.Event[ii].BeginDate = DateToString(eventBegin, strDatePattern);
                            dcDetails.EventsAndFaults.Events.Event[ii].BeginTime = eventBegin.ToString("HH:mm").Replace(timeSeparator, ":");
                        }

                        // The end time uses the same rule, checked independently of the begin
                        // time.
                        System.DateTime eventEnd = dtZero1.AddSeconds(cde.EventEndTime);
                        if (cde.EventEndTime <= 0)
                        {
                            dcDetails.EventsAndFaults.Events.Event[ii].EndDate = "-1";
                            dcDetails.EventsAndFaults.Events.Event[ii].EndTime = "-1";
                        }
                        else
                        {
                            dcDetails.EventsAndFaults.Events.Event[ii].EndDate =
                                DateToString(eventEnd, strDatePattern);
                            dcDetails.EventsAndFaults.Events.Event[ii].EndTime = eventEnd.ToString("HH:mm").Replace(timeSeparator, ":");
                        }

                        // Event type names are matched in order against the numbered keys. A name
                        // that matches none of them is written as its raw ToString() text instead
                        // of a label.
                        if (cde.EventType.ToString().Equals("IDS_FAULTS0"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS0;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS01"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS1;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS02"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS2;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS03"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS3;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS04"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS4;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS05"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS5;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS06"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS6;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS07"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS7;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS08"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS8;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS09"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS9;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS16"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS16;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS17"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS17;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS18"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS18;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS19"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS19;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS20"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS20;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS21"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS21;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS22"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS22;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS23"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS23;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS24"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS24;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS32"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS32;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS33"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS33;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS34"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS34;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS35"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS35;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS36"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS36;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS37"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS37;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS48"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS48;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS49"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS49;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS50"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS50;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS51"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS51;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS52"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS52;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS53"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS53;
                        else if (cde.EventType.ToString().Equals("IDS_FAULTS54"))
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS64;
                        else
                            dcDetails.EventsAndFaults.Events.Event[ii].EventType = cde.EventType.ToString();

                        // Nation follows the country rule: NoInformationAvailable and RFU become
                        // labels, and anything else is written as its text.
                        if (cde.EventVehicleRegistration.vehicleRegistrationNation.ToString().Equals("NoInformationAvailable"))
                            dcDetails.EventsAndFaults.Events.Event[ii].VehicleRegistrationNation = strNoInfo1;
                        else if (cde.EventVehicleRegistration.vehicleRegistrationNation.ToString().Equals("RFU"))
                            dcDetails.EventsAndFaults.Events.Event[ii].VehicleRegistrationNation = strRFU;
                        else
                            dcDetails.EventsAndFaults.Events.Event[ii].VehicleRegistrationNation =
                                cde.EventVehicleRegistration.vehicleRegistrationNation.ToString();
                        // Registration number text stored with the event record.
                        dcDetails.EventsAndFaults.Events.Event[ii].VehicleRegistrationNumber =
                            cde.EventVehicleRegistration.vehicleRegistrationNumber.VehicleRegNumber.ToString();
                    }
                }

                // The faults section mirrors the events section field for field, reading FaultList
                // and the fault record's own properties.
                if (objDTCODCFile.LengthOfEF_Faults_Data != 0)
                {
                    ctachocard.Extract_EF_Faults(objDTCODCFile.m_iPtrEF_Faults_Data, fileContents, objDTCODCFile.LengthOfEF_Faults_Data);
                    // NoOfFaultsPerType sizes the array and bounds the loop, so FaultList must
                    // hold that many entries.
                    int recordCnt = ctachocard.NoOfFaultsPerType;
                    dcDetails.EventsAndFaults.Faults.Fault = new DCFault[recordCnt];
                    for (int ii = 0; ii < dcDetails.EventsAndFaults.Faults.Fault.Length; ii++)
                    {
                        ZentaRio.CDCFault cdf = (ZentaRio.CDCFault)ctachocard.FaultList[ii];
                        System.DateTime dtZero1 = new System.DateTime(1970, 1, 1);

                        // Begin and end seconds are guarded separately, as for events.
                        System.DateTime faultBegin = dtZero1.AddSeconds(cdf.FaultBeginTime);
                        dcDetails.EventsAndFaults.Faults.Fault[ii] = new DCFault();
                        if (cdf.FaultBeginTime <= 0)
                        {
                            dcDetails.EventsAndFaults.Faults.Fault[ii].BeginDate = "-1";
                            dcDetails.EventsAndFaults.Faults.Fault[ii].BeginTime = "-1";
                        }
                        else
                        {
                            dcDetails.EventsAndFaults.Faults.Fault[ii].BeginDate = DateToString(faultBegin, strDatePattern);
                            dcDetails.EventsAndFaults.Faults.Fault[ii].BeginTime = faultBegin.ToString("HH:mm").Replace(timeSeparator, ":");
                        }

                        System.DateTime faultEnd = dtZero1.AddSeconds(cdf.FaultEndTime);
                        if (cdf.FaultEndTime <= 0)
                        {
                            dcDetails.EventsAndFaults.Faults.Fault[ii].EndDate = "-1";
                            dcDetails.EventsAndFaults.Faults.Fault[ii].EndTime = "-1";
                        }
                        else
                        {
                            dcDetails.EventsAndFaults.Faults.Fault[ii].EndDate = DateToString(faultEnd, strDatePattern);
                            dcDetails.EventsAndFaults.Faults.Fault[ii].EndTime = faultEnd.ToString("HH:mm").Replace(timeSeparator, ":");
                        }

                        // Same numbered-key mapping and raw-text fallback as for the event types.
                        if (cdf.FaultType.ToString().Equals("IDS_FAULTS0"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS0;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS01"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS1;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS02"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS2;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS03"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS3;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS04"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS4;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS05"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS5;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS06"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS6;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS07"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS7;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS08"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS8;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS09"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS9;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS16"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS16;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS17"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS17;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS18"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS18;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS19"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS19;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS20"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS20;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS21"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS21;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS22"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS22;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS23"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS23;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS24"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS24;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS32"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS32;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS33"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS33;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS34"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS34;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS35"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS35;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS36"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS36;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS37"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS37;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS48"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS48;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS49"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS49;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS50"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS50;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS51"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS51;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS52"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS52;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS53"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS53;
                        else if (cdf.FaultType.ToString().Equals("IDS_FAULTS54"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS64;
                        else
                            dcDetails.EventsAndFaults.Faults.Fault[ii].FaultType = cdf.FaultType.ToString();

                        // Same nation label rule as for events.
                        if (cdf.FaultVehicleRegistration.vehicleRegistrationNation.ToString().Equals("NoInformationAvailable"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].VehicleRegistrationNation = strNoInfo1;
                        else if (cdf.FaultVehicleRegistration.vehicleRegistrationNation.ToString().Equals("RFU"))
                            dcDetails.EventsAndFaults.Faults.Fault[ii].VehicleRegistrationNation = strRFU;
                        else
                            dcDetails.EventsAndFaults.Faults.Fault[ii].VehicleRegistrationNation =
                                cdf.FaultVehicleRegistration.vehicleRegistrationNation.ToString();
                        dcDetails.EventsAndFaults.Faults.Fault[ii].VehicleRegistrationNumber =
                            cdf.FaultVehicleRegistration.vehicleRegistrationNumber.VehicleRegNumber.ToString();
                    }
                }

                // Specific conditions section. Its labels are fetched only when the section is
                // present.
                if (objDTCODCFile.LengthOfEF_Specific_Conditions != 0)
                {
                    string strSCRFU = objResourceHandlerXML.GetValue("2", strCulture);
                    string strSCOutOfScopeBegin = objResourceHandlerXML.GetValue("FileViewer.OutOfScopeBegin", strCulture);
                    string strSCOutOfScopeEnd = objResourceHandlerXML.GetValue("FileViewer.OutOfScopeEnd", strCulture);
                    string strSCFerryTrainCrossing = objResourceHandlerXML.GetValue("FileViewer.FerryTrainCrossing", strCulture);
                    string strSCFerryTrainCrossingEnd = objResourceHandlerXML.GetValue("FileViewer.FerryTrainCrossingEnd", strCulture);

                    // Extraction runs after the lookups. The order has no effect, because the
                    // lookups read only the resource file.
                    ctachocard.Extract_EF_Specific_Conditions(objDTCODCFile.m_iPtrEF_Specific_Conditions, fileContents,
                                                              objDTCODCFile.LengthOfEF_Specific_Conditions);
                    // The array is sized from NoOfSpecificConditionRecords, and the loop reads the
                    // same property on each pass as its bound.
                    dcDetails.SpecificConditions.SpecificCondition = new DCSpecificCondition[ctachocard.
                        NoOfSpecificConditionRecords];
                    for (int i = 0; i < ctachocard.NoOfSpecificConditionRecords; i++)
                    {
                        ZentaRio.CSpecificCondition cs = (ZentaRio.CSpecificCondition)ctachocard.SpecificConditionsList[i];

                        // No guard here, so an EntryTime of 0 is written as the epoch date and
                        // "00:00" instead of "-1".
                        System.DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(cs.EntryTime);
                        dcDetails.SpecificConditions.SpecificCondition[i] = new DCSpecificCondition();
                        string effectiveDate = DateToString(dt, strDatePattern);
                        string effectiveTime = dt.ToString("HH:mm").Replace(timeSeparator, ":");
                        dcDetails.SpecificConditions.SpecificCondition[i].BeginDate = effectiveDate;
                        dcDetails.SpecificConditions.SpecificCondition[i].BeginTime = effectiveTime;
                        // Five independent ifs rather than else-if. A type that matches none of
                        // the five names leaves SpecificConditionType unset.
                        if (cs.SpecificConditionType.ToString() == "RFU")
                        {
                            dcDetails.SpecificConditions.SpecificCondition[i].SpecificConditionType = strSCRFU;
                        }
                        if (cs.SpecificConditionType.ToString() == "OutOfScopeBegin")
                        {
                            dcDetails.SpecificConditions.SpecificCondition[i].SpecificConditionType = strSCOutOfScopeBegin;
                        }
                        if (cs.SpecificConditionType.ToString() == "OutOfScopeEnd")
                        {
                            dcDetails.SpecificConditions.SpecificCondition[i].SpecificConditionType = strSCOutOfScopeEnd;
                        }
                        if (cs.SpecificConditionType.ToString() == "FerryTrainCrossing")
                        {
                            dcDetails.SpecificConditions.SpecificCondition[i].SpecificConditionType = strSCFerryTrainCrossing;
                        }
                        if (cs.SpecificConditionType.ToString() == "FerryTrainCrossingEnd")
                        {
                            dcDetails.SpecificConditions.SpecificCondition[i].SpecificConditionType = strSCFerryTrainCrossingEnd;
                        }
                    }
                }

                // Serializes the whole details tree using its runtime type. Fields not assigned
                // above keep whatever value DCDetails gives them.
                string strXML = XMLUtil.XMLUtil.SerializeToXmlString(dcDetails, dcDetails.GetType());

                // Only the file name goes into the instruction, with no path.
                string xslDC = "FileViewerDC.xsl";
                string xslStyleSheet = "<?xml-stylesheet type=\"text/xsl\" href=\"" + xslDC + "\"?>";
                // The insertion point is the length of this declaration text, 38 characters, so
                // the code relies on the serialized string starting with exactly this declaration.
                // A result shorter than 38 characters makes Insert throw, and the call returns "".
                string xmlStart = @"<?xml version=""1.0"" encoding=""utf-8""?>";
                int offset = (xmlStart.Length);
                // The xml-stylesheet instruction lands in the prolog, after the declaration and
                // before the root element.
                strXML = strXML.Insert(offset, xslStyleSheet);
                return strXML;
            }
            catch (Exception)
            {
                // Any exception inside the try, whether from extraction, casts, indexing, lookups
                // or serialization, returns an empty string, and the exception itself is
                // discarded.
                return "";
            }
        }

        /// <summary>
        /// Formats with the given pattern using the current culture, so month names and digits
        /// follow the thread culture, not strCulture. A null or empty pattern gives the general "G"
        /// format.
        /// </summary>
        public static String DateToString(DateTime dt, string strDatePattern)
        {
            return dt.ToString(strDatePattern);
        }

        /// <summary>
        /// VU counterpart of GetDCXMLStream, with the same parameters and the same empty-string
        /// result on failure. Here the resource handler and the structural parse are inside the
        /// try, so their exceptions also end in "".
        /// </summary>
        public string GetVUXMLStream(Byte[] fileContents, string strCulture, string strResourceFileName,
            string strResourceFilePath, string strDatePattern, string strXMLLabelCulture)
        {
            try
            {
                ResourceHandlerXML objResourceHandlerXML = new ResourceHandlerXML(strResourceFileName, strResourceFilePath);

                // dtZero is the epoch, and diff is reused by every DateTime guard below.
                DateTime dtZero = new DateTime(1970, 1, 1);
                TimeSpan diff;
                string timeSeparator = System.Globalization.DateTimeFormatInfo.CurrentInfo.TimeSeparator;

                // The structural parse records a pointer and a length for each block, the activity
                // pointers, and the file flags read below.
                StructuralParse.CDTCOVUFile objDTCOVUFile = new StructuralParse.CDTCOVUFile();
                objDTCOVUFile.StructuralParse(fileContents);
                ZentaRio.CVehicleUnit cvehicleunit = new ZentaRio.CVehicleUnit();
                VUDetails vuDetails = new VUDetails();
                vuDetails.Language.Culture = strXMLLabelCulture;
                // The flag is copied onto the extractor before any Extract call, so every
                // extraction sees it. IsRussianFile is passed to each call instead.
                cvehicleunit.Is2ndGenRussianFile = objDTCOVUFile.Is2ndGenRussianFile;

                // Overview block: vehicle identification, downloadable period, last download,
                // current time and card slot states.
                if (objDTCOVUFile.LengthOfOverviewBlock != 0)
                {
                    cvehicleunit.ExtractOverview(objDTCOVUFile.PtrOverviewBlock, fileContents, objDTCOVUFile.LengthOfOverviewBlock, objDTCOVUFile.IsRussianFile);
                    vuDetails.Overview.CommonData.VehicleIdentification.VehicleRegistrationNumber =
                        cvehicleunit.OverviewBlock.VehicleRegistrationIdentification.vehicleRegistrationNumber.VehicleRegNumber;
                    // Nation is mapped using the same two special values as elsewhere, and any
                    // other value is written as its text.
                    if (cvehicleunit.OverviewBlock.VehicleRegistrationIdentification.vehicleRegistrationNation.
                        ToString().Equals("NoInformationAvailable"))
                        vuDetails.Overview.CommonData.VehicleIdentification.VehicleRegistrationNation =
                            objResourceHandlerXML.GetValue("FileViewer.NoInformationAvailable", strCulture);
                    else if (cvehicleunit.OverviewBlock.VehicleRegistrationIdentification.vehicleRegistrationNation.
                        ToString().Equals("RFU"))
                        vuDetails.Overview.CommonData.VehicleIdentification.VehicleRegistrationNation =
                             objResourceHandlerXML.GetValue("FileViewer.RFU", strCulture);
                    else
                        vuDetails.Overview.CommonData.VehicleIdentification.VehicleRegistrationNation =
                            cvehicleunit.OverviewBlock.VehicleRegistrationIdentification.vehicleRegistrationNation.
                            ToString();
                    // The vehicle identification number is copied without change.
                    vuDetails.Overview.CommonData.VehicleIdentification.VehicleIdentificationNumber =
                        cvehicleunit.OverviewBlock.VehicleIdentificationNumber;

                    // Seconds since the epoch. Zero or negative means no value, and both fields
                    // get "-1".
                    if (cvehicleunit.OverviewBlock.VUDownloadablePeriod.MaxDownloadableTime <= 0)
                    {
                        vuDetails.Overview.CommonData.DownloadablePeriod.MaxDownloadableDate =
                            "-1";
                        vuDetails.Overview.CommonData.DownloadablePeriod.MaxDownloadableTime =
                            "-1";
                    }
                    else
                    {
                        // Date and time each rebuild the DateTime from the same seconds value.
                        vuDetails.Overview.CommonData.DownloadablePeriod.MaxDownloadableDate =
                            DateToString(dtZero.AddSeconds(
                            cvehicleunit.OverviewBlock.VUDownloadablePeriod.MaxDownloadableTime), strDatePattern);
                        vuDetails.Overview.CommonData.DownloadablePeriod.MaxDownloadableTime =
                            dtZero.AddSeconds(
                            cvehicleunit.OverviewBlock.VUDownloadablePeriod.MaxDownloadableTime)
                            .ToString("HH:mm").Replace(timeSeparator, ":");
                    }

                    // Min downloadable time uses the same guard and formatting as max.
                    if (cvehicleunit.OverviewBlock.VUDownloadablePeriod.MinDownloadableTime <= 0)
                    {
                        vuDetails.Overview.CommonData.DownloadablePeriod.MinDownloadableDate =
                            "-1";
                        vuDetails.Overview.CommonData.DownloadablePeriod.MinDownloadableTime =
                            "-1";
                    }
                    else
                    {
                        vuDetails.Overview.CommonData.DownloadablePeriod.MinDownloadableDate =
                            DateToString(dtZero.AddSeconds(
                            cvehicleunit.OverviewBlock.VUDownloadablePeriod.MinDownloadableTime), strDatePattern);
                        vuDetails.Overview.CommonData.DownloadablePeriod.MinDownloadableTime =
                            dtZero.AddSeconds(
                            cvehicleunit.OverviewBlock.VUDownloadablePeriod.MinDownloadableTime)
                            .ToString("HH:mm").Replace(timeSeparator, ":");
                    }

                    // Last downloading time, using the same seconds rule and guard.
                    if (cvehicleunit.OverviewBlock.VUDownloadActivityData.DownloadingTime <= 0)
                    {
                        vuDetails.Overview.CommonData.DownloadActivityData.DownloadingDate = "-1";
                        vuDetails.Overview.CommonData.DownloadActivityData.DownloadingTime = "-1";
                    }
                    else
                    {
                        vuDetails.Overview.CommonData.DownloadActivityData.DownloadingDate =
                            DateToString(dtZero.AddSeconds(
                            cvehicleunit.OverviewBlock.VUDownloadActivityData.DownloadingTime), strDatePattern);
                        vuDetails.Overview.CommonData.DownloadActivityData.DownloadingTime =
                            dtZero.AddSeconds(
                            cvehicleunit.OverviewBlock.VUDownloadActivityData.DownloadingTime)
                                .ToString("HH:mm").Replace(timeSeparator, ":");
                    }
                    // The label key is "FileViewer." followed by the card type text, so a CardType
                    // whose text is X looks up "FileViewer.X".
                    vuDetails.Overview.CommonData.DownloadActivityData.CardEquipmentType =
                        objResourceHandlerXML.GetValue("FileViewer." + cvehicleunit.OverviewBlock.VUDownloadActivityData.
                        FullCardNumber.CardType, strCulture);
                    vuDetails.Overview.CommonData.DownloadActivityData.FullCardNumber =
                        cvehicleunit.OverviewBlock.VUDownloadActivityData.FullCardNumber.sCardNumber;
                    // Trim removes spaces around the company or workshop name.
                    vuDetails.Overview.CommonData.DownloadActivityData.CompanyOrWorkshopName =
                        cvehicleunit.OverviewBlock.VUDownloadActivityData.CompanyOrWorkshopName.Name.Trim();

                    // CurrentDateTime uses the same seconds rule and "-1" guard.
                    if (cvehicleunit.OverviewBlock.CurrentDateTime <= 0)
                    {
                        vuDetails.Overview.CommonData.OtherData.CurrentDate =
                            "-1";
                        vuDetails.Overview.CommonData.OtherData.CurrentTime =
                            "-1";
                    }
                    else
                    {
                        vuDetails.Overview.CommonData.OtherData.CurrentDate =
                            DateToString(dtZero.AddSeconds(
                            cvehicleunit.OverviewBlock.CurrentDateTime), strDatePattern);
                        vuDetails.Overview.CommonData.OtherData.CurrentTime =
                            dtZero.AddSeconds(
                            cvehicleunit.OverviewBlock.CurrentDateTime)
                            .ToString("HH:mm").Replace(timeSeparator, ":");
                    }

                    // Slot status 1 fills the co-driver field and status 2 the driver field. RFU
                    // and Reserved are both shown with the Not_Inserted label; any other status is
                    // looked up under "FileViewer." plus its text.
                    if ((cvehicleunit.OverviewBlock.CardSlotsStatus1.ToString() == "RFU") ||
                        (cvehicleunit.OverviewBlock.CardSlotsStatus1.ToString() == "Reserved"))
                        vuDetails.Overview.CommonData.OtherData.CardSlotCoDriver =
                            objResourceHandlerXML.GetValue("FileViewer.Not_Inserted", strCulture);
                    else
                        vuDetails.Overview.CommonData.OtherData.CardSlotCoDriver =
                            objResourceHandlerXML.GetValue("FileViewer." +
                            cvehicleunit.OverviewBlock.CardSlotsStatus1, strCulture);

                    // Status 2 fills the driver slot using the same rules.
                    if ((cvehicleunit.OverviewBlock.CardSlotsStatus2.ToString() == "RFU") ||
                        (cvehicleunit.OverviewBlock.CardSlotsStatus2.ToString() == "Reserved"))
                        vuDetails.Overview.CommonData.OtherData.CardSlotDriver =
                            objResourceHandlerXML.GetValue("FileViewer.Not_Inserted", strCulture);
                    else
                        vuDetails.Overview.CommonData.OtherData.CardSlotDriver =
                            objResourceHandlerXML.GetValue("FileViewer." +
                            cvehicleunit.OverviewBlock.CardSlotsStatus2, strCulture);
                }

                // Events and faults block: faults, events, overspeed control data and overspeed
                // event records.
                if (objDTCOVUFile.LengthOfEventsFaultsBlock != 0)
                {
                    cvehicleunit.ExtractEventsFaults(objDTCOVUFile.PtrEventsFaultsBlock, fileContents,
                        objDTCOVUFile.LengthOfEventsFaultsBlock, objDTCOVUFile.IsRussianFile);

                    // These lookups run only when the block is present, unlike the DC method,
                    // which fetches them unconditionally.
                    string strIDFAULTS0 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS0", strCulture);
                    string strIDFAULTS1 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS01", strCulture);
                    string strIDFAULTS2 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS02", strCulture);
                    string strIDFAULTS3 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS03", strCulture);
                    string strIDFAULTS4 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS04", strCulture);
                    string strIDFAULTS5 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS05", strCulture);
                    string strIDFAULTS6 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS06", strCulture);
                    string strIDFAULTS7 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS07", strCulture);
                    string strIDFAULTS8 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS08", strCulture);
                    string strIDFAULTS9 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS09", strCulture);
                    string strIDFAULTS16 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS16", strCulture);
                    string strIDFAULTS17 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS17", strCulture);
                    string strIDFAULTS18 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS18", strCulture);
                    string strIDFAULTS19 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS19", strCulture);
                    string strIDFAULTS20 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS20", strCulture);
                    string strIDFAULTS21 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS21", strCulture);
                    string strIDFAULTS22 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS22", strCulture);
                    string strIDFAULTS23 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS23", strCulture);
                    string strIDFAULTS24 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS24", strCulture);
                    string strIDFAULTS32 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS32", strCulture);
                    string strIDFAULTS33 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS33", strCulture);
                    string strIDFAULTS34 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS34", strCulture);
                    string strIDFAULTS35 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS35", strCulture);
                    string strIDFAULTS36 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS36", strCulture);
                    string strIDFAULTS37 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS37", strCulture);
                    string strIDFAULTS48 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS48", strCulture);
                    string strIDFAULTS49 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS49", strCulture);
                    string strIDFAULTS50 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS50", strCulture);
                    string strIDFAULTS51 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS51", strCulture);
                    string strIDFAULTS52 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS52", strCulture);
                    string strIDFAULTS53 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS53", strCulture);
                    string strIDFAULTS64 = objResourceHandlerXML.GetValue("FileViewer.IDS_FAULTS64", strCulture);
                    string strRFU = objResourceHandlerXML.GetValue("FileViewer.RFU", strCulture);
                    // Labels for the record purpose field, shared by the fault and event loops.
                    string strOneOf10MostRecent = objResourceHandlerXML.GetValue("FileViewer.OneOfThe10MostRecentEventsFaults", strCulture);
                    string strLongestOfLast10Days = objResourceHandlerXML.GetValue("FileViewer.LongestEventForOneOfTheLast10Days", strCulture);
                    string strOneOf5LongestOfLast365Days = objResourceHandlerXML.GetValue("FileViewer.OneOfThe5LongestEventsOverTheLast365Days",
                                                                 strCulture);
                    string strLastOfLast10Days = objResourceHandlerXML.GetValue("FileViewer.LastEventForOneOfTheLast10Days", strCulture);
                    string strMostSeriousOfLast10Days = objResourceHandlerXML.GetValue("FileViewer.MostSeriousEventForOneOfTheLast10Days",
                                                                 strCulture);
                    string strOneOf5MostSeriousOfLast365Days = objResourceHandlerXML.GetValue("FileViewer.OneOfThe5MostSeriousEventsOverTheLast365Days",
                                                                 strCulture);
                    string strFirstAfterLastCalibration = objResourceHandlerXML.GetValue("FileViewer.FirstEventOrFaultHavingOccurredAfterLastCalibration", strCulture);
                    string strActiveOngoing = objResourceHandlerXML.GetValue("FileViewer.ActiveOngoingEventFault", strCulture);

                    // The loop bound is the count itself, so VUFaultRecordList must hold that many
                    // entries.
                    int faultRecordCnt = cvehicleunit.EventsFaultsBlock.NoOfVUFaults;
                    vuDetails.EventsAndFaults.Faults.Fault = new VUFault[faultRecordCnt];
                    for (int ii = 0; ii < faultRecordCnt; ii++)
                    {
                        ZentaRio.CVUFaultRecord vufr = (ZentaRio.CVUFaultRecord)cvehicleunit.EventsFaultsBlock.VUFaultRecordList[ii];
                        vuDetails.EventsAndFaults.Faults.Fault[ii] = new VUFault();

                        // These times are already DateTime values, so the guard subtracts the
                        // epoch instead of testing a seconds count.
                        diff = vufr.FaultBeginTime.Subtract(dtZero);
                        if (diff.TotalSeconds <= 0)
                        {
                            vuDetails.EventsAndFaults.Faults.Fault[ii].BeginDate =
                                "-1";
                            vuDetails.EventsAndFaults.Faults.Fault[ii].BeginTime =
                                "-1";
                        }
                        else
                        {
                            vuDetails.EventsAndFaults.Faults.Fault[ii].BeginDate =
                                DateToString(vufr.FaultBeginTime, strDatePattern);
                            vuDetails.EventsAndFaults.Faults.Fault[ii].BeginTime =
                                vufr.FaultBeginTime.ToString("HH:mm").Replace(timeSeparator, ":");
                        }
                        diff = vufr.FaultEndTime.Subtract(dtZero);
                        if (diff.TotalSeconds <= 0)
                        {
                            vuDetails.EventsAndFaults.Faults.Fault[ii].EndDate = "-1";
                            vuDetails.EventsAndFaults.Faults.Fault[ii].EndTime = "-1";
                        }
                        else
                        {
                            vuDetails.EventsAndFaults.Faults.Fault[ii].EndDate =
                                DateToString(vufr.FaultEndTime, strDatePattern);
                            vuDetails.EventsAndFaults.Faults.Fault[ii].EndTime =
                                vufr.FaultEndTime.ToString("HH:mm").Replace(timeSeparator, ":");
                        }
                        // Same numbered-key mapping and raw-text fallback as in the DC method.
                        if (vufr.FaultType.ToString().Equals("IDS_FAULTS0"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS0;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS01"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS1;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS02"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS2;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS03"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS3;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS04"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS4;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS05"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS5;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS06"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS6;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS07"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS7;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS08"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS8;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS09"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS9;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS16"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS16;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS17"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS17;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS18"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS18;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS19"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS19;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS20"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS20;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS21"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS21;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS22"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS22;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS23"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS23;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS24"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS24;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS32"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS32;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS33"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS33;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS34"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS34;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS35"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS35;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS36"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS36;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS37"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS37;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS48"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS48;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS49"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS49;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS50"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS50;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS51"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS51;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS52"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS52;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS53"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS53;
                        else if (vufr.FaultType.ToString().Equals("IDS_FAULTS54"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = strIDFAULTS64;
                        else
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultType = vufr.FaultType.ToString();

                        // Purpose names map to the eight labels above; any other value is written
                        // as its text.
                        if (vufr.FaultRecordPurpose.ToString().Equals("OneOfThe10MostRecentEventsFaults"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultRecordPurpose = strOneOf10MostRecent;
                        else if (vufr.FaultRecordPurpose.ToString().Equals("LongestEventForOneOfTheLast10Days"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultRecordPurpose = strLongestOfLast10Days;
                        else if (
                            vufr.FaultRecordPurpose.ToString().Equals("OneOfThe5LongestEventsOverTheLast365Days"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultRecordPurpose = strOneOf5LongestOfLast365Days;
                        else if (vufr.FaultRecordPurpose.ToString().Equals("LastEventForOneOfTheLast10Days"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultRecordPurpose = strLastOfLast10Days;
                        else if (vufr.FaultRecordPurpose.ToString().Equals("MostSeriousEventForOneOfTheLast10Days"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultRecordPurpose = strMostSeriousOfLast10Days;
                        else if (
                            vufr.FaultRecordPurpose.ToString().Equals("OneOfThe5MostSeriousEventsOverTheLast365Days"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultRecordPurpose = strOneOf5MostSeriousOfLast365Days;
                        else if (vufr.FaultRecordPurpose.ToString().Equals("FirstEventOrFaultHavingOccurredAfterLastCalibration"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultRecordPurpose = strFirstAfterLastCalibration;
                        else if (vufr.FaultRecordPurpose.ToString().Equals("ActiveOngoingEventFault"))
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultRecordPurpose = strActiveOngoing;
                        else
                            vuDetails.EventsAndFaults.Faults.Fault[ii].FaultRecordPurpose =
                                vufr.FaultRecordPurpose.ToString();
                        // Four card numbers: driver and co-driver slots, each at begin and at end,
                        // copied from sCardNumber.
                        vuDetails.EventsAndFaults.Faults.Fault[ii].CardNumberDriverSlotBegin =
                            vufr.CardNumberDriverSlotBegin.sCardNumber;
                        vuDetails.EventsAndFaults.Faults.Fault[ii].CardNumberDriverSlotEnd =
                            vufr.CardNumberDriverSlotEnd.sCardNumber;
                        vuDetails.EventsAndFaults.Faults.Fault[ii].CardNumberCoDriverSlotBegin =
                            vufr.CardNumberCoDriverSlotBegin.sCardNumber;
                        vuDetails.EventsAndFaults.Faults.Fault[ii].CardNumberCoDriverSlotEnd =
                            vufr.CardNumberCoDriverSlotEnd.sCardNumber;
                    }

                    // Events use the same per-record layout as faults, reading VUEventRecordList
                    // with the count as the loop bound.
                    int eventRecordCnt = cvehicleunit.EventsFaultsBlock.NoOfVUEvents;
                    vuDetails.EventsAndFaults.Events.Event = new VUEvent[eventRecordCnt];
                    for (int ii = 0; ii < eventRecordCnt; ii++)
                    {
                        ZentaRio.CVUEventRecord vuer = (ZentaRio.CVUEventRecord)cvehicleunit.EventsFaultsBlock.VUEventRecordList[ii];
                        vuDetails.EventsAndFaults.Events.Event[ii] = new VUEvent();

                        // Begin and end are guarded separately, so either one can be "-1" on its
                        // own.
                        diff = vuer.EventBeginTime.Subtract(dtZero);
                        if (diff.TotalSeconds <= 0)
                        {
                            vuDetails.EventsAndFaults.Events.Event[ii].BeginDate =
                                "-1";
                            vuDetails.EventsAndFaults.Events.Event[ii].BeginTime =
                                "-1";
                        }
                        else
                        {
                            vuDetails.EventsAndFaults.Events.Event[ii].BeginDate =
                                DateToString(vuer.EventBeginTime, strDatePattern);
                            vuDetails.EventsAndFaults.Events.Event[ii].BeginTime =
                                vuer.EventBeginTime.ToString("HH:mm").Replace(timeSeparator, ":");
                        }
                        diff = vuer.EventEndTime.Subtract(dtZero);
                        if (diff.TotalSeconds <= 0)
                        {
                            vuDetails.EventsAndFaults.Events.Event[ii].EndDate = "-1";
                            vuDetails.EventsAndFaults.Events.Event[ii].EndTime = "-1";
                        }
                        else
                        {
                            vuDetails.EventsAndFaults.Events.Event[ii].EndDate =
                                DateToString(vuer.EventEndTime, strDatePattern);
                            vuDetails.EventsAndFaults.Events.Event[ii].EndTime =
                                vuer.EventEndTime.ToString("HH:mm").Replace(timeSeparator, ":");
                        }
                        // Event type mapping, identical to the fault loop, including the raw-text
                        // fallback.
                        if (vuer.EventType.ToString().Equals("IDS_FAULTS0"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS0;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS01"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS1;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS02"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS2;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS03"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS3;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS04"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS4;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS05"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS5;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS06"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS6;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS07"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS7;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS08"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS8;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS09"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS9;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS16"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS16;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS17"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS17;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS18"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS18;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS19"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS19;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS20"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS20;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS21"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS21;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS22"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS22;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS23"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS23;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS24"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS24;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS32"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS32;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS33"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS33;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS34"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS34;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS35"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS35;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS36"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS36;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS37"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS37;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS48"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS48;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS49"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS49;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS50"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS50;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS51"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS51;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS52"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS52;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS53"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS53;
                        else if (vuer.EventType.ToString().Equals("IDS_FAULTS54"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = strIDFAULTS64;
                        else
                            vuDetails.EventsAndFaults.Events.Event[ii].EventType = vuer.EventType.ToString();

                        // Record purpose mapping, identical to the fault loop.
                        if (vuer.EventRecordPurpose.ToString().ToString().Equals("OneOfThe10MostRecentEventsFaults"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventRecordPurpose = strOneOf10MostRecent;
                        else if (vuer.EventRecordPurpose.ToString().Equals("LongestEventForOneOfTheLast10Days"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventRecordPurpose = strLongestOfLast10Days;
                        else if (
                            vuer.EventRecordPurpose.ToString().Equals("OneOfThe5LongestEventsOverTheLast365Days"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventRecordPurpose = strOneOf5LongestOfLast365Days;
                        else if (vuer.EventRecordPurpose.ToString().Equals("LastEventForOneOfTheLast10Days"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventRecordPurpose = strLastOfLast10Days;
                        else if (vuer.EventRecordPurpose.ToString().Equals("MostSeriousEventForOneOfTheLast10Days"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventRecordPurpose = strMostSeriousOfLast10Days;
                        else if (
                            vuer.EventRecordPurpose.ToString().Equals("OneOfThe5MostSeriousEventsOverTheLast365Days"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventRecordPurpose = strOneOf5MostSeriousOfLast365Days;
                        else if (vuer.EventRecordPurpose.ToString().Equals("FirstEventOrFaultHavingOccurredAfterLastCalibration"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventRecordPurpose = strFirstAfterLastCalibration;
                        else if (vuer.EventRecordPurpose.ToString().Equals("ActiveOngoingEventFault"))
                            vuDetails.EventsAndFaults.Events.Event[ii].EventRecordPurpose = strActiveOngoing;
                        else
                            vuDetails.EventsAndFaults.Events.Event[ii].EventRecordPurpose = vuer.EventRecordPurpose.ToString();
                        vuDetails.EventsAndFaults.Events.Event[ii].CardNumberDriverSlotBegin =
                            vuer.CardNumberDriverSlotBegin.sCardNumber;
                        vuDetails.EventsAndFaults.Events.Event[ii].CardNumberDriverSlotEnd =
                            vuer.CardNumberDriverSlotEnd.sCardNumber;
                        vuDetails.EventsAndFaults.Events.Event[ii].CardNumberCoDriverSlotBegin =
                            vuer.CardNumberCoDriverSlotBegin.sCardNumber;
                        vuDetails.EventsAndFaults.Events.Event[ii].CardNumberCoDriverSlotEnd =
                            vuer.CardNumberCoDriverSlotEnd.sCardNumber;
                    }

                    // Overspeed control data: a first-overspeed moment, a last-control moment and
                    // a count, each written once for the block.
                    diff =
                        cvehicleunit.EventsFaultsBlock.FirstOverSpeedSince.Subtract(dtZero);
                    if (diff.TotalSeconds <= 0)
                    {
                        vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingControlData.
                            FirstOverSpeedDateSince = "-1";
                        vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingControlData.
                            FirstOverSpeedTimeSince = "-1";
                    }
                    else
                    {
                        vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingControlData.
                            FirstOverSpeedDateSince =
                            DateToString(cvehicleunit.EventsFaultsBlock.FirstOverSpeedSince, strDatePattern);
                        vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingControlData.
                            FirstOverSpeedTimeSince =
                            cvehicleunit.EventsFaultsBlock.FirstOverSpeedSince.ToString("HH:mm").Replace(timeSeparator, ":");
                    }
                    // The last control time gets its own guard; date and time become "-1"
                    // together.
                    diff =
                        cvehicleunit.EventsFaultsBlock.LastOverSpeedControlTime.Subtract(dtZero);
                    if (diff.TotalSeconds <= 0)
                    {
                        vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingControlData.
                            LastOverSpeedControlDate = "-1";
                        vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingControlData.
                            LastOverSpeedControlTime = "-1";
                    }
                    else
                    {
                        vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingControlData.
                                LastOverSpeedControlDate =
                            DateToString(cvehicleunit.EventsFaultsBlock.LastOverSpeedControlTime, strDatePattern);
                        vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingControlData.
                            LastOverSpeedControlTime =
                            cvehicleunit.EventsFaultsBlock.LastOverSpeedControlTime.ToString("HH:mm").Replace(timeSeparator, ":");
                    }
                    // The count is written as plain number text, with no guard.
                    vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingControlData.
                        NumberOfOverSpeedSince =
                        cvehicleunit.EventsFaultsBlock.NumberOfOverSpeedSince.ToString();
                    // Overspeeding events: one record each, so VUOverSpeedingEventRecordList must
                    // hold eventCnt entries.
                    int eventCnt =
                        cvehicleunit.EventsFaultsBlock.NoOfVUOverSpeedingEvents;
                    vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                        OverSpeedingEventRecord =
                        new VUOverSpeedingEventRecord[eventCnt];
                    for (int ii = 0; ii < eventCnt; ii++)
                    {
                        ZentaRio.CVUOverSpeedingEventRecord vuoser =
                            (ZentaRio.CVUOverSpeedingEventRecord)cvehicleunit.EventsFaultsBlock.
                            VUOverSpeedingEventRecordList[ii];

                        vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                            OverSpeedingEventRecord[ii] = new VUOverSpeedingEventRecord();
                        // The event begin is guarded against the epoch like the other DateTime
                        // fields.
                        diff = vuoser.EventBeginTime.Subtract(dtZero);
                        if (diff.TotalSeconds <= 0)
                        {
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventBeginDate = "-1";
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventBeginTime = "-1";
                        }
                        else
                        {
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventBeginDate = DateToString(vuoser.EventBeginTime, strDatePattern);
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventBeginTime =
                                vuoser.EventBeginTime.ToString("HH:mm").Replace(timeSeparator, ":");
                        }
                        // The event end uses its own guard.
                        diff = vuoser.EventEndTime.Subtract(dtZero);
                        if (diff.TotalSeconds <= 0)
                        {
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventEndDate = "-1";
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventEndTime = "-1";
                        }
                        else
                        {
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventEndDate =
                                DateToString(vuoser.EventEndTime, strDatePattern);
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventEndTime =
                                vuoser.EventEndTime.ToString("HH:mm").Replace(timeSeparator, ":");
                        }
                        // Same numbered-key event type mapping, with fallback to the raw text.
                        if (vuoser.EventType.ToString().Equals("IDS_FAULTS0"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS0;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS01"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS1;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS02"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS2;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS03"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS3;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS04"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS4;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS05"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS5;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS06"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS6;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS07"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS7;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS08"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS8;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS09"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS9;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS16"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS16;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS17"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS17;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS18"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS18;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS19"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS19;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS20"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS20;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS21"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS21;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS22"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS22;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS23"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS23;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS24"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS24;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS32"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS32;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS33"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS33;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS34"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS34;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS35"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS35;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS36"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS36;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS37"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS37;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS48"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS48;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS49"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS49;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS50"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS50;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS51"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS51;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS52"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS52;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS53"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS53;
                        else if (vuoser.EventType.ToString().Equals("IDS_FAULTS54"))
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = strIDFAULTS64;
                        else
                            vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                                OverSpeedingEventRecord[ii].EventType = vuoser.EventType.ToString();
                        // Similar events count, maximum speed and average speed are copied as
                        // number text with no range checks.
                        vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                            OverSpeedingEventRecord[ii].SimilarEventsNumber =
                            vuoser.SimilarEventsNumber.ToString();
                        vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                            OverSpeedingEventRecord[ii].MaxSpeedValue =
                            vuoser.MaxSpeedValue.ToString();
                        vuDetails.EventsAndFaults.OverSpeedingEventAndControlData.OverSpeedingEventData.
                            OverSpeedingEventRecord[ii].AverageSpeedValue =
                            vuoser.AverageSpeedValue.ToString();
                    }
                }
                // Technical block: calibration records only.
                if (objDTCOVUFile.LengthOfTechnicalBlock != 0)
                {
                    cvehicleunit.ExtractTechnical(objDTCOVUFile.PtrTechnicalBlock, fileContents,
                        objDTCOVUFile.LengthOfTechnicalBlock, objDTCOVUFile.IsRussianFile);
                    // NoOfVUCalibrationRecords sizes the array and bounds the loop over
                    // VUCalibrationList.
                    int calibrationRecordCnt = cvehicleunit.TechnicalBlock.NoOfVUCalibrationRecords;
                    vuDetails.TechnicalData.CalibrationData.CalibrationRecord = new VUCalibrationRecord[calibrationRecordCnt];
                    for (int ii = 0; ii < calibrationRecordCnt; ii++)
                    {
                        ZentaRio.CVUCalibrationRecord vucr = (ZentaRio.CVUCalibrationRecord)cvehicleunit.TechnicalBlock.VUCalibrationList[ii];
                        vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii] = new VUCalibrationRecord();

                        // The purpose label key is "FileViewer." plus the purpose text.
                        vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].CalibrationPurpose =
                            objResourceHandlerXML.GetValue("FileViewer." + vucr.
                            CalibrationPurpose.ToString(), strCulture);
                        // Workshop name and address are taken from their Name fields without
                        // trimming.
                        vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].WorkshopName =
                            vucr.WorkshopName.Name;
                        vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].WorkshopAddress =
                            vucr.WorkshopAddress.Name;
                        vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].WorkshopCardNumber =
                            vucr.WorkshopCardNumber.sCardNumber;
                        // Calibration dates hold date and time in one field, separated by a space,
                        // for example the date text followed by " 08:15". At or before the epoch
                        // the field is "-1".
                        diff = vucr.WorkshopExpiryDate.Subtract(dtZero);
                        if (diff.TotalSeconds <= 0)
                            vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].WorkshopCardExpiryDate = "-1";
                        else
                            vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].WorkshopCardExpiryDate =
                                DateToString(vucr.WorkshopExpiryDate, strDatePattern) + " " +
                                vucr.WorkshopExpiryDate.ToString("HH:mm").Replace(timeSeparator, ":");
                        vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].VehicleIdentificationNumber
                            = vucr.VehicleIdentificationNumber;
                        vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].VehicleRegistrationNumber
                            = vucr.VehicleRegistrationIdentification.vehicleRegistrationNumber.VehicleRegNumber;
                        // The three calibration constants are written as number text without
                        // checks.
                        vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].wVehicleCharacteristicConstant =
                            vucr.VehicleCharacteristicConstant.ToString();
                        vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].kConstantOfRecordingEquipment =
                            vucr.ConstantOfRecordingEquipment.ToString();
                        vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].lTyreCircumference =
                            vucr.TyreCircumference.ToString();
                        vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].TyreSize =
                            vucr.TyreSize;
                        vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].AuthorisedSpeed =
                           vucr.AuthorisedSpeed.ToString();
                        // Old and new odometer values use the seven-digit limit.
                        if (vucr.OldOdometerValue > 9999999)
                            vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].OldOdometerValue = "-1";
                        else
                            vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].OldOdometerValue =
                                vucr.OldOdometerValue.ToString();

                        if (vucr.NewOdometerValue > 9999999)
                            vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].NewOdometerValue = "-1";
                        else
                            vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].NewOdometerValue =
                                vucr.NewOdometerValue.ToString();

                        // Old and new time values use the combined date-and-time form and the
                        // epoch guard.
                        diff = vucr.OldTimeValue.Subtract(dtZero);
                        if (diff.TotalSeconds <= 0)
                            vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].OldTimeValue = "-1";
                        else
                            vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].OldTimeValue =
                                DateToString(vucr.OldTimeValue, strDatePattern) + " " +
                                vucr.OldTimeValue.ToString("HH:mm").Replace(timeSeparator, ":");

                        diff = vucr.NewTimeValue.Subtract(dtZero);
                        if (diff.TotalSeconds <= 0)
                            vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].NewTimeValue = "-1";
                        else
                            vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].NewTimeValue =
                                DateToString(vucr.NewTimeValue, strDatePattern) + " " +
                                vucr.NewTimeValue.ToString("HH:mm").Replace(timeSeparator, ":");
                        // The next calibration date also carries a time part, in the same combined
                        // form.
                        diff = vucr.NextCalibrationDate.Subtract(dtZero);
                        if (diff.TotalSeconds <= 0)
                            vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].NextCalibrationDate =
                                "-1";
                        else
                            vuDetails.TechnicalData.CalibrationData.CalibrationRecord[ii].NextCalibrationDate =
                                DateToString(vucr.NextCalibrationDate, strDatePattern) + " " +
                                vucr.NextCalibrationDate.ToString("HH:mm").Replace(timeSeparator, ":");
                    }
                }

                {
                // Activities are extracted with no length check, from the activity pointers
                // collected by the structural parse, so this part runs for every file. When
                // ActivityList is empty, the outer loop does not run.
                cvehicleunit.ExtractActivities(fileContents, objDTCOVUFile.ActivityPointers, objDTCOVUFile.IsRussianFile);

                // One entry per activity block in both the block date list and the popup.
                int activityBlockCnt1 = cvehicleunit.ActivityList.Count;
                vuDetails.Activities.ActivityBlockDates.ActivityBlockDate = new string[activityBlockCnt1];
                // Activity, PlaceRecords and SpecificConditions are sized by totals across all
                // blocks, while x, z and y keep counting across blocks. Each total must be at
                // least the sum of the per-block counts, or the indexing throws and the call
                // returns "".
                vuDetails.Activities.Activity = new VUActivityDetails[cvehicleunit.TotVUActivityRecords];
                vuDetails.Activities.PlaceRecords.PlaceRecord = new VUPlaceRecord[cvehicleunit.TotVUPlaceRecords];
                vuDetails.Activities.ActivityDataPopup.ActivityData = new VUActivityData[activityBlockCnt1];
                vuDetails.Activities.SpecificConditions.SpecificCondition = new VUSpecificCondition[cvehicleunit.TotVUSpecificConditionRecords];
                int x = 0;       // vuActivities index - for Table
                int y = 0;       // OscaSpecificCondition index
                int z = 0;       // VUPlaceRecord index
                // Activity labels are fetched once, before the block loop.
                string strDriving = objResourceHandlerXML.GetValue("FileViewer.IDS_DRIVING", strCulture);
                string strActive = objResourceHandlerXML.GetValue("FileViewer.IDS_ACTIVE", strCulture);
                string strPassive = objResourceHandlerXML.GetValue("FileViewer.IDS_PASSIVE", strCulture);
                string strRest = objResourceHandlerXML.GetValue("FileViewer.IDS_REST", strCulture);
                string strInserted = objResourceHandlerXML.GetValue("FileViewer.Inserted", strCulture);
                string strNotInserted = objResourceHandlerXML.GetValue("FileViewer.Not_Inserted", strCulture);
                string strDriver = objResourceHandlerXML.GetValue("FileViewer.Driver", strCulture);
                string strCodriver = objResourceHandlerXML.GetValue("FileViewer.Codriver", strCulture);
                string strSingle = objResourceHandlerXML.GetValue("FileViewer.Single", strCulture);
                string strDouble = objResourceHandlerXML.GetValue("FileViewer.Double", strCulture);
                string strKnown = objResourceHandlerXML.GetValue("FileViewer.Known", strCulture);
                string strUnknown = objResourceHandlerXML.GetValue("FileViewer.Unknown", strCulture);
                // slot is 0 for Driver and 1 for Codriver and is compared with the card record's
                // slot number. It keeps its last value when a row names neither slot.
                int slot = 0;

                // Specific condition labels, used by the per-block condition loop.
                string strSCRFU = objResourceHandlerXML.GetValue("2", strCulture);
                string strSCOutOfScopeBegin = objResourceHandlerXML.GetValue("FileViewer.OutOfScopeBegin", strCulture);
                string strSCOutOfScopeEnd = objResourceHandlerXML.GetValue("FileViewer.OutOfScopeEnd", strCulture);
                string strSCFerryTrainCrossing = objResourceHandlerXML.GetValue("FileViewer.FerryTrainCrossing", strCulture);
                string strSCFerryTrainCrossingEnd = objResourceHandlerXML.GetValue("FileViewer.FerryTrainCrossingEnd", strCulture);

                // Running total of the activity changes in earlier blocks, used as each block's
                // ActivityPrev.
                int activityChangeCnt = 0;
                for (int ii = 0; ii < activityBlockCnt1; ii++)
                {
                    ZentaRio.CVUActivityBlock cvab = (ZentaRio.CVUActivityBlock)cvehicleunit.ActivityList[ii];

                    // The block date list is formatted without a guard, unlike the popup date
                    // below. A block dated at the epoch therefore shows the epoch date here and
                    // "-1" in the popup.
                    vuDetails.Activities.ActivityBlockDates.ActivityBlockDate[ii] =
                        DateToString(cvab.TimeReal, strDatePattern);

                    vuDetails.Activities.ActivityDataPopup.ActivityData[ii] = new VUActivityData();
                    diff = cvab.TimeReal.Subtract(dtZero);
                    if (diff.TotalSeconds <= 0)
                        vuDetails.Activities.ActivityDataPopup.ActivityData[ii].ActivityDate =
                            "-1";
                    else
                        vuDetails.Activities.ActivityDataPopup.ActivityData[ii].ActivityDate =
                            DateToString(cvab.TimeReal, strDatePattern);
                    // Count is this block's number of changes, and prev is the total before it.
                    // Blocks with 3 and 5 changes give prev 0 and 3.
                    vuDetails.Activities.ActivityDataPopup.ActivityData[ii].ActivityCount =
                        cvab.NoOfActivityChanges.ToString();
                    vuDetails.Activities.ActivityDataPopup.ActivityData[ii].ActivityPrev =
                        Convert.ToString(activityChangeCnt);

                    // Each change becomes one table row at index x.
                    for (int jj = 0; jj < cvab.NoOfActivityChanges; jj++)
                    {
                        ZentaRio.CActivityMode acm = (ZentaRio.CActivityMode)cvab.ActivityChangeList[jj];
                        vuDetails.Activities.Activity[x] = new VUActivityDetails();
                        // A mode that matches none of the four names leaves ActivityType unset.
                        if (acm.ActivityMode.ToString() == "IDS_DRIVING")
                            vuDetails.Activities.Activity[x].ActivityType = strDriving;
                        else if (acm.ActivityMode.ToString() == "IDS_ACTIVE")
                            vuDetails.Activities.Activity[x].ActivityType = strActive;
                        else if (acm.ActivityMode.ToString() == "IDS_PASSIVE")
                            vuDetails.Activities.Activity[x].ActivityType = strPassive;
                        else if (acm.ActivityMode.ToString() == "IDS_REST")
                            vuDetails.Activities.Activity[x].ActivityType = strRest;
                        // The date comes from dtMode and the time from TimeOfChange alone, added
                        // to the epoch, so TimeOfChange 27000 gives "07:30". A dtMode at or before
                        // the epoch makes both fields "-1".
                        diff = acm.dtMode.Subtract(dtZero);
                        if (diff.TotalSeconds <= 0)
                        {
                            vuDetails.Activities.Activity[x].ActivityDate = "-1";
                            vuDetails.Activities.Activity[x].ActivityTime = "-1";
                        }
                        else
                        {
                            vuDetails.Activities.Activity[x].ActivityDate = DateToString(acm.dtMode, strDatePattern);
                            vuDetails.Activities.Activity[x].ActivityTime =
                                dtZero.AddSeconds(acm.TimeOfChange).ToString("HH:mm").Replace(timeSeparator, ":");
                        }
                        // Sets the slot label and the slot number used in the card search below.
                        if (acm.Slot.ToString() == "Driver")
                        {
                            vuDetails.Activities.Activity[x].CardSlot = strDriver;
                            slot = 0;
                        }
                        else if (acm.Slot.ToString() == "Codriver")
                        {
                            vuDetails.Activities.Activity[x].CardSlot = strCodriver;
                            slot = 1;
                        }
                        // A card status other than Inserted or Not_Inserted leaves CardStatus
                        // unset.
                        if (acm.DriverCardStatus.ToString() == "Inserted")
                            vuDetails.Activities.Activity[x].CardStatus = strInserted;
                        else if (acm.DriverCardStatus.ToString() == "Not_Inserted")
                            vuDetails.Activities.Activity[x].CardStatus = strNotInserted;
                        // A Not_Inserted row with Single status gets the Unknown label. Other
                        // Single rows get Single, and Double rows get Double.
                        if ((acm.DriverCardStatus.ToString() == "Not_Inserted") &&
                            (acm.DrivingStatus.ToString() == "Single"))
                            vuDetails.Activities.Activity[x].DrivingStatus = strUnknown;
                        else if (acm.DrivingStatus.ToString() == "Single")
                            vuDetails.Activities.Activity[x].DrivingStatus = strSingle;
                        else if (acm.DrivingStatus.ToString() == "Double")
                            vuDetails.Activities.Activity[x].DrivingStatus = strDouble;
                        // Searches the block's card insertion and withdrawal records for the card
                        // that covers this change, and the first match sets CardNumber and stops.
                        // A record whose window fits but whose slot differs is skipped without
                        // touching CardNumber. Other records that do not match set CardNumber to
                        // "".
                        for (int kk = 0; kk < cvab.NoOfVUCardIWRecords; kk++)
                        {
                            ZentaRio.CVUCardIWRecord cvciwr = (ZentaRio.CVUCardIWRecord)cvab.VUCardIWList[kk];
                            // Midnight of the change's day, so the moment of the activity is
                            // rebuilt as the date plus TimeOfChange.
                            DateTime actDate = new DateTime(acm.dtMode.Year,
                                acm.dtMode.Month, acm.dtMode.Day, 0, 0, 0);

                            DateTime activityDate = actDate.AddSeconds(acm.TimeOfChange);
                            // Insertion time with the seconds dropped. An insertion at 07:29:45
                            // becomes 07:29:00, so a change recorded at 07:29 falls inside the
                            // window.
                            DateTime tmpInsDate = new DateTime(cvciwr.CardInsertionTime.Year,
                            cvciwr.CardInsertionTime.Month, cvciwr.CardInsertionTime.Day,
                            cvciwr.CardInsertionTime.Hour, cvciwr.CardInsertionTime.Minute, 0);
                            // The window runs from the truncated insertion to the withdrawal, with
                            // both ends included. It applies only to rows whose card status is
                            // Inserted.
                            if (activityDate >= tmpInsDate &&
                                activityDate <= cvciwr.CardWithdrawalTime
                                && acm.DriverCardStatus.ToString() == "Inserted")
                            {
                                // The card record must be in the row's slot (0 for driver, 1 for
                                // co-driver); otherwise the next record is tried.
                                if (cvciwr.CardSlotNumber != slot)
                                    continue;
                                else
                                {
                                    vuDetails.Activities.Activity[x].CardNumber = cvciwr.FullCardNumber.sCardNumber;
                                    break;
                                }
                            }
                            else
                            {
                                // Outside the window, a withdrawal time at or before the epoch is
                                // treated as open-ended. A change on the block's own day at or
                                // after the insertion then still matches, and this branch does not
                                // compare slots.
                                DateTime cardWDate = cvciwr.CardWithdrawalTime;
                                diff = cardWDate.Subtract(dtZero);
                                if (diff.TotalSeconds <= 0)
                                {
                                    // Both sides use the current culture's short date text, so
                                    // this amounts to comparing calendar days.
                                    if (cvab.TimeReal.ToShortDateString() == acm.dtMode.ToShortDateString() && activityDate >= tmpInsDate
                                        && acm.DriverCardStatus.ToString() == "Inserted")
                                    {
                                        vuDetails.Activities.Activity[x].CardNumber = cvciwr.FullCardNumber.sCardNumber;
                                        break;
                                    }
                                    else
                                        vuDetails.Activities.Activity[x].CardNumber = "";
                                }
                                else
                                    vuDetails.Activities.Activity[x].CardNumber = "";
                            }
                        }
                        // x advances once per change, whether or not a card number was found.
                        x++;
                    }

                    // Adds this block's changes after its popup entry is written, so the next
                    // block's prev counts the rows before it.
                    activityChangeCnt = activityChangeCnt + cvab.NoOfActivityChanges;

                    // Specific Work Information Part //
                    string strFrom1 = objResourceHandlerXML.GetValue("FileViewer.BeginRelatedTimeCardInsertionOrTimeOfEntry", strCulture);
                    // Place labels are looked up again for every block, inside the outer loop.
                    string strTo1 = objResourceHandlerXML.GetValue("FileViewer.EndRelatedTimeCardWithdrawalOrTimeOfEntry", strCulture);
                    string strFrom2 = objResourceHandlerXML.GetValue("FileViewer.BeginRelatedTimeManuallyEnteredStartTime", strCulture);
                    string strTo2 = objResourceHandlerXML.GetValue("FileViewer.EndRelatedTimeManuallyEnteredEndOfWorkPeriod", strCulture);
                    string strFrom3 = objResourceHandlerXML.GetValue("FileViewer.BeginRelatedTimeAssumedByVU", strCulture);
                    string strTo3 = objResourceHandlerXML.GetValue("FileViewer.EndRelatedTimeAssumedByVU", strCulture);
                    string strRfu = objResourceHandlerXML.GetValue("FileViewer.RFU", strCulture);
                    string strNoInfo = objResourceHandlerXML.GetValue("FileViewer.NoInformationAvailable", strCulture);

                    // This block's place records are appended at z, continuing from the previous
                    // block.
                    for (int kk = 0; kk < cvab.NoOfPlaceRecords; kk++)
                    {
                        ZentaRio.CVUPlaceDailyWorkPeriodRecord cvpwpr = (ZentaRio.CVUPlaceDailyWorkPeriodRecord)cvab.VUPlaceDailyWorkPeriodList[kk];

                        vuDetails.Activities.PlaceRecords.PlaceRecord[z] = new VUPlaceRecord();
                        // A zero or negative entry time gives "-1" for both fields.
                        if (cvpwpr.PlaceRecord.EntryTime <= 0)
                        {
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].EntryDate =
                                "-1";
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].EntryTime =
                                "-1";
                        }
                        else
                        {
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].EntryDate =
                                DateToString(dtZero.AddSeconds(cvpwpr.PlaceRecord.EntryTime), strDatePattern);
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].EntryTime =
                                dtZero.AddSeconds(cvpwpr.PlaceRecord.EntryTime).
                                ToString("HH:mm").Replace(timeSeparator, ":");
                        }

                        // Same seven-digit odometer limit as elsewhere.
                        if (cvpwpr.PlaceRecord.VehicleOdometerValue > 9999999)
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].VehicleOdometerValue = "-1";
                        else
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].VehicleOdometerValue =
                                cvpwpr.PlaceRecord.VehicleOdometerValue.ToString();

                        // Entry type names map to the six labels; any other name leaves the field
                        // unset.
                        if (cvpwpr.PlaceRecord.EntryTypeDailyWorkPeriod.ToString() ==
                            "BeginRelatedTimeCardInsertionOrTimeOfEntry")
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].EntryTypeDailyWorkPeriod = strFrom1;
                        else if (cvpwpr.PlaceRecord.EntryTypeDailyWorkPeriod.ToString() ==
                                 "EndRelatedTimeCardWithdrawalOrTimeOfEntry")
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].EntryTypeDailyWorkPeriod = strTo1;
                        else if (cvpwpr.PlaceRecord.EntryTypeDailyWorkPeriod.ToString() ==
                                 "BeginRelatedTimeManuallyEnteredStartTime")
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].EntryTypeDailyWorkPeriod = strFrom2;
                        else if (cvpwpr.PlaceRecord.EntryTypeDailyWorkPeriod.ToString() ==
                                 "EndRelatedTimeManuallyEnteredEndOfWorkPeriod")
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].EntryTypeDailyWorkPeriod = strTo2;
                        else if (cvpwpr.PlaceRecord.EntryTypeDailyWorkPeriod.ToString() ==
                                 "BeginRelatedTimeAssumedByVU")
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].EntryTypeDailyWorkPeriod = strFrom3;
                        else if (cvpwpr.PlaceRecord.EntryTypeDailyWorkPeriod.ToString() ==
                                 "EndRelatedTimeAssumedByVU")
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].EntryTypeDailyWorkPeriod = strTo3;
                        // Country: the two special values become labels, and other values are
                        // written as their text.
                        if (cvpwpr.PlaceRecord.DailyWorkPeriodCountry.ToString().Equals("NoInformationAvailable"))
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].DailyWorkPeriodCountry = strNoInfo;
                        else if (cvpwpr.PlaceRecord.DailyWorkPeriodCountry.ToString().Equals("RFU"))
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].DailyWorkPeriodCountry = strRfu;
                        else
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].DailyWorkPeriodCountry
                                = cvpwpr.PlaceRecord.DailyWorkPeriodCountry.ToString();
                        // Region maps only NoInformationAvailable.
                        if (cvpwpr.PlaceRecord.DailyWorkPeriodRegion.ToString().Equals("NoInformationAvailable"))
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].DailyWorkPeriodRegion = strNoInfo;
                        else
                            vuDetails.Activities.PlaceRecords.PlaceRecord[z].DailyWorkPeriodRegion =
                            cvpwpr.PlaceRecord.DailyWorkPeriodRegion.ToString();
                        // z moves on once per place record, across all blocks.
                        z++;
                    }

                    // The count is read once into ii1 when the loop starts, and jj1 walks this
                    // block's SpecificConditionList.
                    for (int ii1 = cvab.NoOfSpecificConditionRecords, jj1 = 0; jj1 < ii1; jj1++)
                    {
                        ZentaRio.CSpecificCondition cs = (ZentaRio.CSpecificCondition)cvab.SpecificConditionList[jj1];
                        // No guard, so an EntryTime of 0 gives the epoch date and "00:00".
                        DateTime dt =
                              new System.DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(cs.EntryTime);
                        string effectiveDate = DateToString(dt, strDatePattern);
                        string effectiveTime = dt.ToString("HH:mm").Replace(timeSeparator, ":");
                        vuDetails.Activities.SpecificConditions.SpecificCondition[y] = new VUSpecificCondition();
                        vuDetails.Activities.SpecificConditions.SpecificCondition[y].BeginDate = effectiveDate;
                        vuDetails.Activities.SpecificConditions.SpecificCondition[y].BeginTime = effectiveTime;

                        // Independent ifs; a type that matches none of them leaves
                        // SpecificConditionType unset.
                        if (cs.SpecificConditionType.ToString() == "RFU")
                            vuDetails.Activities.SpecificConditions.SpecificCondition[y].SpecificConditionType = strSCRFU;
                        if (cs.SpecificConditionType.ToString() == "OutOfScopeBegin")
                            vuDetails.Activities.SpecificConditions.SpecificCondition[y].SpecificConditionType = strSCOutOfScopeBegin;
                        if (cs.SpecificConditionType.ToString() == "OutOfScopeEnd")
                            vuDetails.Activities.SpecificConditions.SpecificCondition[y].SpecificConditionType = strSCOutOfScopeEnd;
                        if (cs.SpecificConditionType.ToString() == "FerryTrainCrossing")
                            vuDetails.Activities.SpecificConditions.SpecificCondition[y].SpecificConditionType = strSCFerryTrainCrossing;
                        if (cs.SpecificConditionType.ToString() == "FerryTrainCrossingEnd")
                            vuDetails.Activities.SpecificConditions.SpecificCondition[y].SpecificConditionType = strSCFerryTrainCrossingEnd;
                        // y is shared across blocks, filling SpecificCondition without gaps.
                        y++;
                    }
                }
                }
                // Detailed speed block: per-block min, max and average, plus per-day run counts
                // for the date list and the popup.
                if (objDTCOVUFile.LengthOfDetailedSpeedBlock != 0)
                {
                    cvehicleunit.ExtractSpeed(objDTCOVUFile.PtrDetailedSpeedBlock, fileContents,
                        objDTCOVUFile.LengthOfDetailedSpeedBlock, objDTCOVUFile.IsRussianFile);

                    // NoOfSpeedBlocks sizes the record array and bounds the loop over
                    // VUDetailedSpeedBlockList.
                    int speedBlockCnt2 = cvehicleunit.DetailedSpeedBlock.NoOfSpeedBlocks;
                    vuDetails.DetailedSpeedData.DetailedSpeedRecords.DetailedSpeedRecord = new VUDetailedSpeedRecord[speedBlockCnt2];
                    // Declared outside the block loop; the values are overwritten at sample 0 of
                    // each block.
                    int intSpeedMinValue = 0;
                    int intSpeedMaxValue = 0;
                    double dblSumValue = 0;
                    // Both start at the epoch, so the first block opens a new day unless it is
                    // dated on the epoch day. In that case the block is added to speedCount
                    // without a date entry.
                    DateTime tableSpeedDate = new DateTime(1970, 1, 1);
                    DateTime fileSpeedDate = new DateTime(1970, 1, 1);

                    // speedDateArray gets the day of each run when the run opens. speedValueArray
                    // and speedCountArray get the run's day and its block count when the run
                    // closes.
                    ArrayList speedDateArray = new ArrayList();
                    ArrayList speedValueArray = new ArrayList();
                    ArrayList speedCountArray = new ArrayList();

                    // The count starts at 1 because a run's first block is counted when the run
                    // opens, not by the increment below.
                    int speedCount = 1;
                    int speedArrayCount = 0;
                    for (int ii = 0; ii < speedBlockCnt2; ii++)
                    {
                        ZentaRio.CVUDetailedSpeed cvds = (ZentaRio.CVUDetailedSpeed)cvehicleunit.DetailedSpeedBlock.VUDetailedSpeedBlockList[ii];

                        vuDetails.DetailedSpeedData.DetailedSpeedRecords.DetailedSpeedRecord[ii] = new VUDetailedSpeedRecord();
                        // The begin date is guarded against the epoch; the begin time below is
                        // not.
                        diff = cvds.SpeedBlockBeginDate.Subtract(dtZero);
                        if (diff.TotalSeconds <= 0)
                            vuDetails.DetailedSpeedData.DetailedSpeedRecords.DetailedSpeedRecord[ii].BeginDate = "-1";
                        else
                            vuDetails.DetailedSpeedData.DetailedSpeedRecords.DetailedSpeedRecord[ii].BeginDate =
                                DateToString(cvds.SpeedBlockBeginDate, strDatePattern);

                        tableSpeedDate = cvds.SpeedBlockBeginDate;
                        // A block whose day differs from the previous block's day opens a new run
                        // and adds its date. A day that returns later opens another run.
                        if (tableSpeedDate.Date != fileSpeedDate.Date)
                        {
                            speedDateArray.Add(tableSpeedDate);
                            speedArrayCount++;
                        }

                        // Same day: one more block in the run. New day: the previous run is closed
                        // by recording its day and count, except at the first block, where there
                        // is no previous run.
                        if (tableSpeedDate.Date == fileSpeedDate.Date)
                            speedCount++;
                        else
                        {
                            if (ii != 0)
                            {
                                speedValueArray.Add(fileSpeedDate.Date);
                                speedCountArray.Add(speedCount);
                                speedCount = 1;
                            }
                        }

                        // Begin time is formatted without a guard.
                        vuDetails.DetailedSpeedData.DetailedSpeedRecords.DetailedSpeedRecord[ii].BeginTime =
                            cvds.SpeedBlockBeginDate.ToString("HH:mm").Replace(timeSeparator, ":");

                        // To get min, max, avg details
                        for (int jj = 0; jj < 60; jj++)
                        {
                            // At the first sample, min and max are set to that sample and the sum
                            // is cleared, so no values carry over from the previous block.
                            if (jj == 0)
                            {
                                intSpeedMaxValue = Convert.ToInt32(cvds.SpeedsPerSecond[jj]);
                                intSpeedMinValue = Convert.ToInt32(cvds.SpeedsPerSecond[jj]);
                                dblSumValue = 0;
                            }
                            // Plain running maximum and minimum over the 60 samples.
                            if (Convert.ToInt32(cvds.SpeedsPerSecond[jj]) > intSpeedMaxValue)
                                intSpeedMaxValue = Convert.ToInt32(cvds.SpeedsPerSecond[jj]);
                            if (Convert.ToInt32(cvds.SpeedsPerSecond[jj]) < intSpeedMinValue)
                                intSpeedMinValue = Convert.ToInt32(cvds.SpeedsPerSecond[jj]);
                            // All 60 samples are added, zeros included, so the average is taken
                            // over all 60 entries.
                            dblSumValue = dblSumValue + Convert.ToDouble(cvds.SpeedsPerSecond[jj]);
                        }

                        vuDetails.DetailedSpeedData.DetailedSpeedRecords.DetailedSpeedRecord[ii].SpeedValueMin =
                            Convert.ToString(intSpeedMinValue);
                        vuDetails.DetailedSpeedData.DetailedSpeedRecords.DetailedSpeedRecord[ii].SpeedValueMax =
                            Convert.ToString(intSpeedMaxValue);
                        // The average is the sum divided by 60, rounded by Math.Round's default
                        // round-to-even rule. A sum of 1530 gives 25.5, which rounds to 26; a sum
                        // of 1470 gives 24.5, which rounds to 24.
                        vuDetails.DetailedSpeedData.DetailedSpeedRecords.DetailedSpeedRecord[ii].SpeedValueAvg =
                            Convert.ToString(Math.Round(Convert.ToDouble(dblSumValue / 60)));


                        // Remembers this block's day for the comparison at the next block.
                        fileSpeedDate = tableSpeedDate;

                        // After the last block the open run is recorded. With no blocks the loop
                        // does not run and all lists stay empty.
                        if (ii == speedBlockCnt2 - 1)
                        {
                            speedValueArray.Add(fileSpeedDate.Date);
                            speedCountArray.Add(speedCount);
                        }
                    }

                    // Both arrays are sized by the number of runs. The loop below reads
                    // speedValueArray and speedCountArray at the same indexes, so these lists must
                    // have as many entries as speedDateArray.
                    vuDetails.DetailedSpeedData.DetailedSpeedBlockDates.DetailedSpeedBlockDate =
                        new string[speedArrayCount];
                    vuDetails.DetailedSpeedData.SpeedDataPopup.SpeedData =
                        new VUSpeedData[speedArrayCount];

                    int speedValueCount = 0;
                    for (int ii = 0; ii < speedArrayCount; ii++)
                    {
                        // Block date text for the date list, taken from the day stored when the
                        // run opened.
                        vuDetails.DetailedSpeedData.DetailedSpeedBlockDates.DetailedSpeedBlockDate[ii] =
                            DateToString(Convert.ToDateTime(speedDateArray[ii]), strDatePattern);

                        vuDetails.DetailedSpeedData.SpeedDataPopup.SpeedData[ii] = new VUSpeedData();

                        // The popup date comes from the day stored when the run closed, formatted
                        // with the same pattern.
                        vuDetails.DetailedSpeedData.SpeedDataPopup.SpeedData[ii].SpeedDate =
                            DateToString(Convert.ToDateTime(speedValueArray[ii]), strDatePattern);
                        vuDetails.DetailedSpeedData.SpeedDataPopup.SpeedData[ii].SpeedCount =
                            Convert.ToString(speedCountArray[ii]);
                        // Prev is the number of blocks in earlier runs, so runs of 2 and 1 blocks
                        // give 0 and 2.
                        if (ii == 0)
                            vuDetails.DetailedSpeedData.SpeedDataPopup.SpeedData[ii].SpeedPrev = "0";
                        else
                            vuDetails.DetailedSpeedData.SpeedDataPopup.SpeedData[ii].SpeedPrev =
                                Convert.ToString(speedValueCount);

                        // Running total of blocks, added after prev is written.
                        speedValueCount = speedValueCount + Convert.ToInt32(speedCountArray[ii]);
                    }
                }

                // Serializes the VU tree using its runtime type.
                string strXML = XMLUtil.XMLUtil.SerializeToXmlString(vuDetails, vuDetails.GetType());

                string xslVU = "FileViewerVU.xsl";
                // Same insertion as in the DC method, pointing at the VU stylesheet; it relies on
                // the same 38-character declaration at the start of the output.
                string xslStyleSheet = "<?xml-stylesheet type=\"text/xsl\" href=\"" + xslVU + "\"?>";
                string xmlStart = @"<?xml version=""1.0"" encoding=""utf-8""?>";
                int offset = (xmlStart.Length);
                strXML = strXML.Insert(offset, xslStyleSheet);
                return strXML;
            }
            catch
            {
                // This catch has no exception type, so any failure inside the try, including the
                // parse and resource handler setup, returns an empty string.
                return "";
            }
        }
    }

}
