/*
 * Buy request sent after the connect answer. WriteTo writes the fields in wire order, with its
 * text fields given lengths of 40, 12 and 20, so any change here must match what the server reads.
 */
using JalraZo.Buffer;

namespace CalveVan
{
	public class PG_CS_BUY_ITEM_ANDROID_REQUEST_V4 : IPacket, ISendPacket
	{
		public byte itemType;

		public string itemName;

		public string itemPaycode;

		public int itemPrice;

		public int itemAmount;

		public string lvStage;

		public int curSlot;

		public void WriteTo(Packet packet)
		{
			packet.Write(this.itemType);
			packet.WriteASCII(this.itemName, 40);
			packet.WriteASCII(this.itemPaycode, 12);
			packet.Write(this.itemPrice);
			packet.Write(this.itemAmount);
			packet.WriteASCII(this.lvStage, 20);
			packet.Write(this.curSlot);
		}

		public ushort PacketID
		{
			get
			{
				return CommandID.CS_BUY_ITEM_ANDROID_REQUEST_V4;
			}
		}
	}
}
