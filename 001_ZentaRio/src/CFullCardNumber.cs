namespace ZentaRio
{
    // ============================================================
    // Full Card Number
    // Set of attributes identifying a card number within its series
    // Contains the card type, the card issuing member state and the card number
    // ============================================================
    public class CFullCardNumber
    {
        /// <summary>
        /// The default type is Driver_Card and the nation is NoInformationAvailable, so an unread
        /// card still has a plausible-looking type.
        /// </summary>
        private CEquipmentType.eEquipmentType m_CardType;
        private CNation.eNationNumeric m_CardIssuingMemberState;
        private string m_sCardNumber;

        public CFullCardNumber()
        {
            m_CardType = CEquipmentType.eEquipmentType.Driver_Card;
            m_CardIssuingMemberState = CNation.eNationNumeric.NoInformationAvailable;
            m_sCardNumber = "";
        }

        public CNation.eNationNumeric CardIssuingMemberState
        {
            get { return m_CardIssuingMemberState; }
            set { m_CardIssuingMemberState = value; }
        }

        public CEquipmentType.eEquipmentType CardType
        {
            get { return m_CardType; }
            set { m_CardType = value; }
        }

        /// <summary>
        /// The card number is kept as text, and an empty string means it has not been read.
        /// </summary>
        public string sCardNumber
        {
            get { return m_sCardNumber; }
            set { m_sCardNumber = value; }
        }
    }
}
