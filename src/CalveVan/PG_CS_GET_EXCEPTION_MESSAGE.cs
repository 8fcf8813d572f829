/*
 * Request carrying gid and ack_num, written as two ints in that order under
 * CS_GET_EXCEPTION_MESSAGE.
 */
using JalraZo.Buffer;

namespace CalveVan
{
	public class PG_CS_GET_EXCEPTION_MESSAGE : IPacket, ISendPacket
	{
		public int gid;

		public int ack_num;

		public void WriteTo(Packet packet)
		{
			packet.Write(this.gid);
			packet.Write(this.ack_num);
		}

		public ushort PacketID
		{
			get
			{
				return CommandID.CS_GET_EXCEPTION_MESSAGE;
			}
		}
	}
}
