// Stand-in for the smart-card reader control's "file created" event data
// (AxSVDOTachoSmartCardLib): the name of the download file written to the control's source folder.
namespace AxSVDOTachoSmartCardLib
{
	public class _ISVDOTachoSmartCardCtlEvents_ViewCreatedFileEvent
	{
		public string originPage;

		public _ISVDOTachoSmartCardCtlEvents_ViewCreatedFileEvent(string originPage)
		{
			this.originPage = originPage;
		}
	}
}
