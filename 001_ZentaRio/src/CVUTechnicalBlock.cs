/*
 * Reads a vehicle-unit identification section from a byte stream into VUIdentification and
 * SensorPaired, then walks the calibration records that follow, printing each field to the console
 * and keeping the latest first-calibration time as VUInstallationDate. Extract_Identification
 * reads fields in sequence with a moving pointer and hands its starting offset, not the advanced
 * pointer, to Extract_Calibration_Records, which finds the record count at a fixed 136 bytes past
 * that start. Times are 4-byte big-endian second counts added to 1970-01-01. Any exception from
 * either step is caught and discarded, leaving whatever was already set.
 */
using System;

namespace ZentaRio
{
    public class CVUTechnicalBlock
    {
        public CVUTechnicalBlock()
        {
            // The three byte buffers are allocated here so the array properties are not null on a
            // new instance; neither extraction method in this class writes to them.
            m_sSignature = new byte[ZentaRio.MAX_SIGNATURE_SIZE];
            m_sNCMDataRussian = new byte[ZentaRio.VEH_NCM_DATA_RUSSIAN_LEN];
            m_sSignatureRussian = new byte[ZentaRio.MAX_SIGNATURE_SIZE_RUSSIAN];
            m_VUIdentification = new CVUIdentification();
            m_SensorPaired = new CSensorPaired();
            // Neither method in this class writes this count or this list: the calibration parser
            // keeps the count in a local and only prints each record.
            m_yNoOfVUCalibrationRecords = 0;
            m_VUCalibrationList = new System.Collections.ArrayList();
            // Stays at 1970-01-01 unless a record with purpose 3 and an old time above 0 is found.
            m_dVUInstallationDate = new System.DateTime(1970, 1, 1);
        }

        /// <summary>
        /// Stride in bytes from one calibration record to the next; every field offset read in the
        /// loop, up to +166, lies inside it.
        /// </summary>
        private const int LENGTH_OF_VU_CALIBRATION_RECORD = 167;

        private CVUIdentification m_VUIdentification;
        public CVUIdentification VUIdentification
        {
            get { return m_VUIdentification; }
            set { m_VUIdentification = value; }
        }

        private CSensorPaired m_SensorPaired;
        public CSensorPaired SensorPaired
        {
            get { return m_SensorPaired; }
            set { m_SensorPaired = value; }
        }

        private byte m_yNoOfVUCalibrationRecords;
        public byte NoOfVUCalibrationRecords
        {
            get { return m_yNoOfVUCalibrationRecords; }
            set { m_yNoOfVUCalibrationRecords = value; }
        }

        private System.Collections.ArrayList m_VUCalibrationList;
        public System.Collections.ArrayList VUCalibrationList
        {
            get { return m_VUCalibrationList; }
            set { m_VUCalibrationList = value; }
        }

        private DateTime m_dVUInstallationDate;
        public DateTime VUInstallationDate
        {
            get { return m_dVUInstallationDate; }
            set { m_dVUInstallationDate = value; }
        }

        private byte[] m_sSignature;
        public byte[] Signature
        {
            get { return m_sSignature; }
            set { m_sSignature = value; }
        }

        private byte[] m_sNCMDataRussian;
        public byte[] NCMDataRussian
        {
            get { return m_sNCMDataRussian; }
            set { m_sNCMDataRussian = value; }
        }

        private byte[] m_sSignatureRussian;
        public byte[] SignatureRussian
        {
            get { return m_sSignatureRussian; }
            set { m_sSignatureRussian = value; }
        }

        /// <summary>
        /// Loops through each calibration record available and writes its
        /// data out to the console. The latest first calibration time found
        /// is kept as the VU installation date.
        /// </summary>
        /// <param name="iOffset">What location does this record start from?</param>
        /// <param name="Data">Where's the data?</param>
        private void Extract_Calibration_Records(int iOffset, byte[] Data)
        {
            //Needed for trimming the white spaces out on strings
            char[] onlyWhitespace = new char[2] { ' ', '\0' };

            // Base for every time field: each 4-byte value is added to it as seconds, so raw 300
            // gives the base plus five minutes.
            DateTime tm = new DateTime(1970, 1, 1);
            DateTime dtValue;
            // Largest first-calibration time seen so far; starting at 0 means a purpose-3 record
            // whose old time is 0 or negative is never chosen.
            long lTime = 0;
            long lTimeValue = 0;
            long lOldTimeValue = 0;
            // The count is a single byte at +136 from the section start, so at most 255 records
            // are read; iOffset must be the same start Extract_Identification received.
            byte yNoOfVUCalibrationRecords = Data[iOffset + 136];
            System.Console.WriteLine("NoOfVUCalibrationRecords: " +
                yNoOfVUCalibrationRecords.ToString());

            // Steps over the 136 bytes before the count and the count byte itself, so iOffset now
            // points at the first record.
            iOffset += 137;

            for (int i = 0; i < yNoOfVUCalibrationRecords; i++)
            {
                //From here on, variables may be
                //reused. e.g. 'lTimeValue' 
                System.Console.WriteLine("\n\tVUCalibrationRecord:" + i.ToString());

                // Purpose byte at the record start; byte +1 is not read.
                byte CalibrationPurpose = Data[iOffset];
                System.Console.WriteLine("CalibrationPurpose: " + CalibrationPurpose.ToString());

                // Name and address are 35-byte fields at +2 and +38, decoded with the platform
                // default code page; Trim strips leading and trailing spaces and NUL padding.
                string WorkshopName = System.Text.Encoding.Default.GetString(Data,
                                    iOffset + 2, 35).Trim(onlyWhitespace);
                System.Console.WriteLine("WorkshopName: " + WorkshopName);

                String WorkshopAddress = System.Text.Encoding.Default.GetString(Data,
                                    iOffset + 38, 35).Trim(onlyWhitespace);
                System.Console.WriteLine("WorkshopAddress: " + WorkshopAddress);

                // Both bytes are read but neither printed nor stored.
                byte CardGeneration = Data[iOffset + 89];
                byte CardConsecutiveIndex = Data[iOffset + 90];

                // Big-endian: 00 00 01 2C gives 300. The sum is computed as int, so a first byte
                // of 0x80 or above yields a negative count and a time before 1970.
                lTimeValue = ((Data[iOffset + 91] & 0xff) << 24) + ((Data[iOffset + 92] & 0xff) << 16) +
                        ((Data[iOffset + 93] & 0xff) << 8) + (Data[iOffset + 94] & 0xff);
                dtValue = tm.AddSeconds(lTimeValue);
                System.Console.WriteLine("WorkshopCardExpiryDate: " + dtValue.ToString());

                // Two bytes, most significant first, so the range is 0 to 65535; the next two
                // constants use the same layout.
                int wVehicleCharacteristicConstant =
                   ((Data[iOffset + 127] & 0xff) << 8) + (Data[iOffset + 128] & 0xff);
                System.Console.WriteLine("wVehicleCharacteristicConstant: " +
                    wVehicleCharacteristicConstant.ToString());

                int kConstantOfRecordingEquipment =
                   ((Data[iOffset + 129] & 0xff) << 8) + (Data[iOffset + 130] & 0xff);
                System.Console.WriteLine("kConstantOfRecordingEquipment: " +
                    kConstantOfRecordingEquipment.ToString());

                int lTyreCircumference =
                   ((Data[iOffset + 131] & 0xff) << 8) + (Data[iOffset + 132] & 0xff);
                // Dropping the low three bits is integer division by 8: raw 8000 becomes 1000.
                lTyreCircumference = lTyreCircumference >> 3;   //Discarding the last 3 bits
                System.Console.WriteLine("lTyreCircumference: " +
                    lTyreCircumference.ToString());

                // Three bytes big-endian, range 0 to 16,777,215; the top shift is only 16, so the
                // int cannot turn negative.
                int iOldOdometerValue = ((Data[iOffset + 149] & 0xff) << 16) +
                    ((Data[iOffset + 150] & 0xff) << 8) + (Data[iOffset + 151] & 0xff);
                System.Console.WriteLine("OldOdometerValue: " + iOldOdometerValue.ToString());

                int iNewOdometerValue = ((Data[iOffset + 152] & 0xff) << 16) +
                    ((Data[iOffset + 153] & 0xff) << 8) + (Data[iOffset + 154] & 0xff);
                System.Console.WriteLine("NewOdometerValue: " + iNewOdometerValue.ToString());

                // Kept in its own variable because the installation-date check after the field
                // reads needs it, while lTimeValue is reused for the next two times.
                lOldTimeValue = ((Data[iOffset + 155] & 0xff) << 24) + ((Data[iOffset + 156] & 0xff) << 16) +
                        ((Data[iOffset + 157] & 0xff) << 8) + (Data[iOffset + 158] & 0xff);
                dtValue = tm.AddSeconds(lOldTimeValue);
                System.Console.WriteLine("OldTimeValue: " + dtValue.ToString());

                lTimeValue = ((Data[iOffset + 159] & 0xff) << 24) + ((Data[iOffset + 160] & 0xff) << 16) +
                        ((Data[iOffset + 161] & 0xff) << 8) + (Data[iOffset + 162] & 0xff);
                dtValue = tm.AddSeconds(lTimeValue);
                System.Console.WriteLine("NewTimeValue: " + dtValue.ToString());

                lTimeValue = ((Data[iOffset + 163] & 0xff) << 24) + ((Data[iOffset + 164] & 0xff) << 16) +
                        ((Data[iOffset + 165] & 0xff) << 8) + (Data[iOffset + 166] & 0xff);
                dtValue = tm.AddSeconds(lTimeValue);
                System.Console.WriteLine("NextCalibrationDate: " + dtValue.ToString());

                iOffset += LENGTH_OF_VU_CALIBRATION_RECORD;

                // Purpose 3 is eCalibrationPurpose.FirstCalibration. Strict greater-than keeps the
                // latest: purpose-3 records with old times 100 then 50 give base plus 100 seconds,
                // and an equal later time does not replace it.
                if (CalibrationPurpose == 3 && lOldTimeValue > lTime)  //i.e. First calibration
                {
                    m_dVUInstallationDate = tm.AddSeconds(lOldTimeValue);
                    lTime = lOldTimeValue;
                }
            }
        }


        /// <summary>
        /// Extract every byte of data off the data stream passed 
        /// on the EF and add to the corresponding variables.
        /// This is specifically for VU MEMORY only
        /// </summary>
        /// <param name="Pointer">The location where the data begins</param>
        /// <param name="Data">The entire stream</param>
        public void Extract_Identification(int Pointer, byte[] Data)
        {
            //Needed for trimming the white spaces out on strings
            char[] onlyWhitespace = new char[2] { ' ', '\0' };

            // Same 1970-01-01 base as the calibration parser; lTime is reused for each 4-byte time
            // field.
            DateTime tm = new DateTime(1970, 1, 1);
            long lTime = 0;
            // Saves the section start, because Pointer is advanced field by field and the
            // calibration parser needs the original offset.
            int iPointer = 0;

            // Any exception, such as reading past the end of Data, is swallowed: fields set before
            // the failure remain and the caller gets no signal.
            try
            {
                iPointer = Pointer;

                // Each name or address is a code-page byte followed by 35 text bytes; Pointer++
                // reads the code page and moves to the text.
                VUIdentification.VUManufacturerName.CodePage = Data[Pointer++];
                VUIdentification.VUManufacturerName.Name = System.Text.Encoding.Default.GetString(Data, Pointer, 35).Trim(onlyWhitespace);
                Pointer += 35;

                VUIdentification.VUManufacturerAddress.CodePage = Data[Pointer++];
                VUIdentification.VUManufacturerAddress.Name = System.Text.Encoding.Default.GetString(Data, Pointer, 35).Trim(onlyWhitespace);
                Pointer += 35;

                VUIdentification.VUPartNumber = System.Text.Encoding.Default.GetString(Data, Pointer, 16).Trim(onlyWhitespace);
                Pointer += 16;

                // Copies 8 raw bytes into the existing VUSerialNumber array, which must already
                // exist with room for 8, or the copy throws and the rest is skipped.
                Array.Copy(Data, Pointer, VUIdentification.VUSerialNumber, 0, 8);
                Pointer += 8;

                VUIdentification.VUSoftwareVersion = System.Text.Encoding.Default.GetString(Data, Pointer, 4).Trim(onlyWhitespace);
                Pointer += 4;

                // C# evaluates the operands left to right, so the four Pointer++ reads take bytes
                // in order, most significant first.
                lTime = ((Data[Pointer++] & 0xff) << 24) + ((Data[Pointer++] & 0xff) << 16) +
                        ((Data[Pointer++] & 0xff) << 8) + (Data[Pointer++] & 0xff);
                VUIdentification.SoftwareInstallationDate = tm.AddSeconds(lTime);

                lTime = ((Data[Pointer++] & 0xff) << 24) + ((Data[Pointer++] & 0xff) << 16) +
                        ((Data[Pointer++] & 0xff) << 8) + (Data[Pointer++] & 0xff);
                VUIdentification.VUManufacturingDate = tm.AddSeconds(lTime);

                VUIdentification.VUApprovalNumber = System.Text.Encoding.Default.GetString(Data, Pointer, 8).Trim(onlyWhitespace);
                Pointer += 8;

                lTime = ((Data[Pointer++] & 0xff) << 24) + ((Data[Pointer++] & 0xff) << 16) +
                            ((Data[Pointer++] & 0xff) << 8) + (Data[Pointer++] & 0xff);
                // Clamps the negative result of a first byte of 0x80 or above to 0, so the pairing
                // date becomes 1970-01-01; only this time field is clamped.
                if (lTime < 0)
                    lTime = 0;
                SensorPaired.SensorPairingDateFirst = tm.AddSeconds(lTime);
                // Runs last, so a failure in any earlier read skips calibration parsing entirely.
                Extract_Calibration_Records(iPointer, Data);
            }
            catch (Exception)
            {
            }
        }
    }
}
