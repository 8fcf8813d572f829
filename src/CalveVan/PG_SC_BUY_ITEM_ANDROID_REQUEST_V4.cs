/*
 * Incoming packet that carries an ack byte and a purchase sequence number. Both constructor paths
 * can fill the fields through ReadFrom.
 */
using System;
using JalraZo.Buffer;

namespace CalveVan
{
	public class PG_SC_BUY_ITEM_ANDROID_REQUEST_V4 : JalraZo.Buffer.IPacket, JalraZo.Buffer.IReceivePacket
	{
	    public byte		    ack;

        /**
         * 구매시퀀스
         */
        public int		    buySeq;

	    public PG_SC_BUY_ITEM_ANDROID_REQUEST_V4() {}
	    public PG_SC_BUY_ITEM_ANDROID_REQUEST_V4(JalraZo.Buffer.Packet packet)
	    {
	        ReadFrom(packet);
	    }

        public void ReadFrom(JalraZo.Buffer.Packet packet)
	    {
	        // The byte must be read before the int, so that the reads match the sender's layout.
	        ack = packet.ReadByte();
	        buySeq = packet.ReadInt();
	    }

        public ushort PacketID
        {
            get { return CommandID.SC_BUY_ITEM_ANDROID_REQUEST_V4; }
        }
	}
}
