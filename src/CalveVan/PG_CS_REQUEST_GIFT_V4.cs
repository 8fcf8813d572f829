/*
 * Gift request with no fields: WriteTo adds nothing, so only its PacketID identifies it.
 */
using JalraZo.Buffer;

namespace CalveVan
{
	public class PG_CS_REQUEST_GIFT_V4 : IPacket, ISendPacket
	{
		public void WriteTo(Packet packet)
		{
		}

		public ushort PacketID
		{
			get
			{
				return CommandID.CS_REQUEST_GIFT_V4;
			}
		}
	}
}
