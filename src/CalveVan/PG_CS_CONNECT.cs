/*
 * Connect packet sent when a session opens. WriteTo writes three ASCII fields of length 64, then
 * fields of 30 and 10, two single bytes and two ints, in that order.
 */
using JalraZo.Buffer;

namespace CalveVan
{
	public class PG_CS_CONNECT : IPacket, ISendPacket
	{
		public string uuid;

		public string phoneNumber;

		public string udid;

		public string phoneModel;

		public string appVer;

		public byte saleCode;

		public byte companyCode;

		public int gid;

		public int lastBuySeq;

		public void WriteTo(Packet packet)
		{
			packet.WriteASCII(this.uuid, 64);
			packet.WriteASCII(this.phoneNumber, 64);
			packet.WriteASCII(this.udid, 64);
			packet.WriteASCII(this.phoneModel, 30);
			packet.WriteASCII(this.appVer, 10);
			packet.Write(this.saleCode);
			packet.Write(this.companyCode);
			packet.Write(this.gid);
			packet.Write(this.lastBuySeq);
		}

		public ushort PacketID
		{
			get
			{
				return CommandID.CS_CONNECT;
			}
		}
	}
}
