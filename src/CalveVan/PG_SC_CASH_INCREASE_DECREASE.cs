/*
 * Incoming packet that holds an ack byte and three int balances, read in that order by ReadFrom.
 * Build it from a Packet to decode it at once, or use the empty constructor and call ReadFrom
 * later. Until ReadFrom runs, every field stays zero.
 */
using System;
using JalraZo.Buffer;

namespace CalveVan
{
	public class PG_SC_CASH_INCREASE_DECREASE : JalraZo.Buffer.IPacket, JalraZo.Buffer.IReceivePacket
	{
	    public byte		    ack;

        /**
         * 충전1 포인트 현재가
         */
        public int		    curCash1;

        /**
         * 충전2 포인트 현재가
         */
        public int		    curCash2;

        /**
         * 충전3 포인트 현재가
         */
        public int		    curCash3;

	    public PG_SC_CASH_INCREASE_DECREASE() {}
	    public PG_SC_CASH_INCREASE_DECREASE(JalraZo.Buffer.Packet packet)
	    {
	        ReadFrom(packet);
	    }

        public void ReadFrom(JalraZo.Buffer.Packet packet)
	    {
	        ack = packet.ReadByte();
	        curCash1 = packet.ReadInt();
	        curCash2 = packet.ReadInt();
	        curCash3 = packet.ReadInt();
	    }

        public ushort PacketID
        {
            get { return CommandID.SC_CASH_INCREASE_DECREASE; }
        }
	}
}
