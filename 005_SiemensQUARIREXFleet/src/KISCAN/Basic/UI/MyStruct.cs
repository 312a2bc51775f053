using System.Runtime.InteropServices;

namespace Siemens.QUARIREX.Fleet.KISCAN.Basic.UI
{
	/// <summary>
	/// Access status per TISOffice_HOME folder, handed by reference to permdll's startProcess
	/// (Login.FolderPermissions), which writes a status into each field; 0 or 2 means missing access.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class MyStruct
	{
		public int Bin;
		public int DBScripts;
		public int Download;
		public int Export;
		public int Import;
		public int Help;
		public int Icons;
		public int RFS;
		public int INF;
		public int Logs;
		public int Optiscan;
		public int Public_Key;
		public int Resources;
		public int Temp;
		public int TISService;
		public int ToolboxBin;
		public int XML;
		public int XML_Backup;
	}
}
