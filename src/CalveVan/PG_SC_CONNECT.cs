/*
 * Connect answer read in fixed order: a one-byte ack, then three int balances. Build it empty and
 * call ReadFrom, or pass the packet to the constructor, which reads it at once.
 */
using JalraZo.Buffer;

namespace CalveVan
{
	public class PG_SC_CONNECT : IPacket, IReceivePacket
	{
		public byte ack;

		public int curCash1;

		public int curCash2;

		public int curCash3;

		public PG_SC_CONNECT()
		{
		}

		public PG_SC_CONNECT(Packet packet)
		{
			this.ReadFrom(packet);
		}

		public void ReadFrom(Packet packet)
		{
			this.ack = packet.ReadByte();
			this.curCash1 = packet.ReadInt();
			this.curCash2 = packet.ReadInt();
			this.curCash3 = packet.ReadInt();
		}

		public ushort PacketID
		{
			get
			{
				return CommandID.SC_CONNECT;
			}
		}
	}
}
