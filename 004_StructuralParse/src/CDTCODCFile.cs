using System;

namespace StructuralParse
{
    /// <summary>
    /// Walks a driver card download file once to find each elementary file and record where its
    /// data starts and how long it is. Every elementary file in the download stands as a 2-byte
    /// big-endian file identifier, a 1-byte type (0x00 data, 0x01 its signature) and a 2-byte
    /// big-endian length, followed by that many bytes. The pointers index the first data byte,
    /// just after the 5-byte header. A file that is not in the download keeps length 0.
    /// </summary>
    public class CDTCODCFile
    {
        private const int LENGTH_OF_EF_HEADER = 5;
        private const int EF_TYPE_DATA = 0x00;

        private const int FID_EF_EVENTS_DATA = 0x0502;
        private const int FID_EF_FAULTS_DATA = 0x0503;
        private const int FID_EF_DRIVER_ACTIVITY_DATA = 0x0504;
        private const int FID_EF_VEHICLES_USED = 0x0505;
        private const int FID_EF_PLACES = 0x0506;
        private const int FID_EF_CONTROL_ACTIVITY_DATA = 0x0508;
        private const int FID_EF_IDENTIFICATION = 0x0520;
        private const int FID_EF_SPECIFIC_CONDITIONS = 0x0522;

        public int iPtrEF_Identification;
        public int m_iPtrEF_Events_Data;
        public int m_iPtrEF_Faults_Data;
        public int m_iPtrEF_Driver_Activity_Data;
        public int m_iPtrEF_Vehicles_Used;
        public int m_iPtrEF_Places;
        public int m_iPtrEF_Control_Activity_Data;
        public int m_iPtrEF_Specific_Conditions;

        int m_iLengthOfEF_Events_Data;
        int m_iLengthOfEF_Faults_Data;
        int m_iLengthOfEF_Driver_Activity_Data;
        int m_iLengthOfEF_Vehicles_Used;
        int m_iLengthOfEF_Places;
        int m_iLengthOfEF_Control_Activity_Data;
        int m_iLengthOfEF_Specific_Conditions;

        public int LengthOfEF_Events_Data
        {
            get
            {
                return m_iLengthOfEF_Events_Data;
            }
        }

        public int LengthOfEF_Faults_Data
        {
            get
            {
                return m_iLengthOfEF_Faults_Data;
            }
        }

        public int LengthOfEF_Driver_Activity_Data
        {
            get
            {
                return m_iLengthOfEF_Driver_Activity_Data;
            }
        }

        public int LengthOfEF_Vehicles_Used
        {
            get
            {
                return m_iLengthOfEF_Vehicles_Used;
            }
        }

        public int LengthOfEF_Places
        {
            get
            {
                return m_iLengthOfEF_Places;
            }
        }

        public int LengthOfEF_Control_Activity_Data
        {
            get
            {
                return m_iLengthOfEF_Control_Activity_Data;
            }
        }

        public int LengthOfEF_Specific_Conditions
        {
            get
            {
                return m_iLengthOfEF_Specific_Conditions;
            }
        }

        /**
        * FunctionName	:	StructuralParse
        * Description	:	First traversal of the card file. Steps from header to header and records
        *                     the data pointer and length of each elementary file the report reads.
        *                     Signatures and other files are stepped over.
        * Inputs	:	byte array data for processing
        * Returns	:	eValid, if every header and its data lie within the file.
        *                   ePrematureEndOfFile, otherwise.
        */
        public CDTCOVUFile.eParseStatus StructuralParse(byte[] byteArray)
        {
            int iByte = 0;

            while (iByte < byteArray.Length)
            {
                if (iByte + LENGTH_OF_EF_HEADER > byteArray.Length)
                {
                    return CDTCOVUFile.eParseStatus.ePrematureEndOfFile;
                }
                int iFileID = ((byteArray[iByte] & 0xff) << 8) + (byteArray[iByte + 1] & 0xff);
                int iType = byteArray[iByte + 2];
                int iLength = ((byteArray[iByte + 3] & 0xff) << 8) + (byteArray[iByte + 4] & 0xff);
                iByte = iByte + LENGTH_OF_EF_HEADER;
                if (iByte + iLength > byteArray.Length)
                {
                    return CDTCOVUFile.eParseStatus.ePrematureEndOfFile;
                }

                if (iType == EF_TYPE_DATA)
                {
                    switch (iFileID)
                    {
                        case FID_EF_IDENTIFICATION:
                            iPtrEF_Identification = iByte;
                            break;
                        case FID_EF_EVENTS_DATA:
                            m_iPtrEF_Events_Data = iByte;
                            m_iLengthOfEF_Events_Data = iLength;
                            break;
                        case FID_EF_FAULTS_DATA:
                            m_iPtrEF_Faults_Data = iByte;
                            m_iLengthOfEF_Faults_Data = iLength;
                            break;
                        case FID_EF_DRIVER_ACTIVITY_DATA:
                            m_iPtrEF_Driver_Activity_Data = iByte;
                            m_iLengthOfEF_Driver_Activity_Data = iLength;
                            break;
                        case FID_EF_VEHICLES_USED:
                            m_iPtrEF_Vehicles_Used = iByte;
                            m_iLengthOfEF_Vehicles_Used = iLength;
                            break;
                        case FID_EF_PLACES:
                            m_iPtrEF_Places = iByte;
                            m_iLengthOfEF_Places = iLength;
                            break;
                        case FID_EF_CONTROL_ACTIVITY_DATA:
                            m_iPtrEF_Control_Activity_Data = iByte;
                            m_iLengthOfEF_Control_Activity_Data = iLength;
                            break;
                        case FID_EF_SPECIFIC_CONDITIONS:
                            m_iPtrEF_Specific_Conditions = iByte;
                            m_iLengthOfEF_Specific_Conditions = iLength;
                            break;
                    }
                }
                iByte = iByte + iLength;
            }

            return CDTCOVUFile.eParseStatus.eValid;
        }
    }
}
