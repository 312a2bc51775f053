// Stand-in for the licence dongle's driver interface (Superpro), a hardware key and its driver
// that can't be had here. The program reaches it under the Common namespace it imports. No dongle
// is ever attached: the calls that only prepare the request packet succeed, every call that asks
// the key or a key server answers UNIT_NOT_FOUND and hands back no data, so no licence check passes
// through it.
namespace Siemens.QUARIREX.Fleet.KISCAN.Common
{
	public class Superpro
	{
		public const ushort SUCCESS = 0;
		public const ushort INVALID_PACKET = 1;
		public const ushort UNIT_NOT_FOUND = 3;

		/// <summary>
		/// The request packet every call is made with; RNBOsproFormatPacket sizes it.
		/// </summary>
		public static byte[] packet = new byte[0];

		public static uint RNBOsproFormatPacket(byte[] packet, ushort packetSize)
		{
			if (packet == null)
			{
				return INVALID_PACKET;
			}
			Superpro.packet = new byte[packetSize];
			return SUCCESS;
		}

		public static ushort RNBOsproInitialize(byte[] packet)
		{
			return packet == null ? INVALID_PACKET : SUCCESS;
		}

		public static ushort RNBOsproSetContactServer(byte[] packet, string serverName)
		{
			return packet == null ? INVALID_PACKET : SUCCESS;
		}

		public static ushort RNBOsproFindFirstUnit(byte[] packet, ushort developerId)
		{
			return UNIT_NOT_FOUND;
		}

		public static ushort RNBOsproRead(byte[] packet, ushort address, ref ushort data)
		{
			data = 0;
			return UNIT_NOT_FOUND;
		}

		public static ushort RNBOsproGetSubLicense(byte[] packet, ushort address)
		{
			return UNIT_NOT_FOUND;
		}
	}
}
