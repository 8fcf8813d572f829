/*
 * Gift answer with a variable-length list: an ack byte, a count byte, then that many index/amount
 * int pairs split into two parallel lists, then three balances.
 */
using System.Collections.Generic;
using JalraZo.Buffer;

namespace CalveVan
{
	public class PG_SC_REQUEST_GIFT_V4 : IPacket, IReceivePacket
	{
		public byte ack;

		public byte itemCount;

		public List<int> itemIndex = new List<int>();

		public List<int> itemMount = new List<int>();

		public int curCash1;

		public int curCash2;

		public int curCash3;

		public PG_SC_REQUEST_GIFT_V4()
		{
		}

		public PG_SC_REQUEST_GIFT_V4(Packet packet)
		{
			this.ReadFrom(packet);
		}

		public void ReadFrom(Packet packet)
		{
			this.ack = packet.ReadByte();
			this.itemCount = packet.ReadByte();
			// itemCount is a byte, so the list holds at most 255 pairs; a count of 2 reads four
			// ints before the balances. ReadFrom appends to the lists, so it expects a fresh
			// object.
			for (int i = 0; i < this.itemCount; i++)
			{
				this.itemIndex.Add(packet.ReadInt());
				this.itemMount.Add(packet.ReadInt());
			}
			this.curCash1 = packet.ReadInt();
			this.curCash2 = packet.ReadInt();
			this.curCash3 = packet.ReadInt();
		}

		public ushort PacketID
		{
			get
			{
				return CommandID.SC_REQUEST_GIFT_V4;
			}
		}
	}
}
