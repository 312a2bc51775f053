namespace Siemens.QUARIREX.Fleet.KISCAN.Interface.TIS
{
	/// <summary>
	/// Called by BOTISInterface when a TIS operation has ended; the argument is the TISOpr that ran.
	/// </summary>
	public delegate void TISDelegate(object objRetVal);
}
