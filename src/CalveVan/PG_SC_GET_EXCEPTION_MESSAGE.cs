/*
 * Answer carrying gid and a message. ReadFrom fills gid through a ref read, then reads an ASCII
 * field of length 200; the field order must match the sender.
 */
using JalraZo.Buffer;

namespace CalveVan
{
	public class PG_SC_GET_EXCEPTION_MESSAGE : IPacket, IReceivePacket
	{
		public int gid;

		public string message;

		public PG_SC_GET_EXCEPTION_MESSAGE()
		{
		}

		public PG_SC_GET_EXCEPTION_MESSAGE(Packet packet)
		{
			this.ReadFrom(packet);
		}

		public void ReadFrom(Packet packet)
		{
			packet.Read(ref this.gid);
			this.message = packet.ReadASCII(200);
		}

		public ushort PacketID
		{
			get
			{
				return CommandID.SC_GET_EXCEPTION_MESSAGE;
			}
		}
	}
}
