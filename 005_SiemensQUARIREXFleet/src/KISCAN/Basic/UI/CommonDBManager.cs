namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Names of the driver planner's event definitions (KT_DP_DEFEVENTS.KF_EVENT_NAME) that the
	/// calendar treats specially. One instance serves the program.
	/// </summary>
	public class CommonDBManager
	{
		private static CommonDBManager m_objInstance = null;
		private static readonly object m_objLock = new object();

		private CommonDBManager()
		{
		}

		public static CommonDBManager GetInstance()
		{
			lock (m_objLock)
			{
				if (m_objInstance == null)
				{
					m_objInstance = new CommonDBManager();
				}
				return m_objInstance;
			}
		}

		/// <summary>
		/// Name of the silent event, whose calendar cell shows the driver's name, card number and
		/// description on three lines.
		/// </summary>
		public string EVENT_NAME_SILENT
		{
			get { return "Silent"; }
		}
	}
}
