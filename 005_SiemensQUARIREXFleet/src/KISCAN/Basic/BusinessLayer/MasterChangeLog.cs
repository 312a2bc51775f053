using Siemens.QUARIREX.Fleet.KISCAN.Common;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.BusinessLayer
{
	/// <summary>
	/// Records the changes made to master data: who made it, in which part, what kind of change
	/// and from where, as a line of the application log.
	/// </summary>
	public class MasterChangeLog
	{
		private static MasterChangeLog m_objInstance = new MasterChangeLog();

		private MasterChangeLog()
		{
		}

		public static MasterChangeLog Getinstance()
		{
			return m_objInstance;
		}

		public void ObserverMessage(string p_strOperCode, string p_strSubsystem, DataChangeStatus p_enStatus, int p_nFromPage)
		{
			Logger.GetInstance().Log("Operator " + p_strOperCode + ": " + p_enStatus + " in " + p_strSubsystem + " (from " + p_nFromPage + ")", "ObserverMessage", "MasterChangeLog");
		}
	}
}
