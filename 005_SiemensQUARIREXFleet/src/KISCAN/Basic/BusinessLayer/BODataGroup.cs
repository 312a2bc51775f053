namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
	/// <summary>
	/// The group record that BOGroup hands to the data layer when a group is added or edited:
	/// the group's code and its description.
	/// </summary>
	public class BODataGroup
	{
		private string m_strGroupCode;
		private string m_strDescription;

		public string GroupCode
		{
			get { return m_strGroupCode; }
			set { m_strGroupCode = value; }
		}

		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}
	}
}
