// Stand-in for the smart-card reader control's "file created" event handler (AxSVDOTachoSmartCardLib).
namespace AxSVDOTachoSmartCardLib
{
	public delegate void _ISVDOTachoSmartCardCtlEvents_ViewCreatedFileEventHandler(object sender, _ISVDOTachoSmartCardCtlEvents_ViewCreatedFileEvent e);
}
