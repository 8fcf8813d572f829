/*
 * Outgoing packet that reports the outcome of an Android purchase. WriteTo writes buySeq, result,
 * errCode and subErrCode in that fixed order, and the receiving side must read them in the same
 * order. PacketID returns the command id for this packet.
 */
using System;
using JalraZo.Buffer;

namespace CalveVan
{
	public class PG_CS_BUY_ITEM_ANDROID_RESULT_V4 : JalraZo.Buffer.IPacket, JalraZo.Buffer.ISendPacket
	{
        public int		    buySeq;
	    public byte		    result;
        public int		    errCode;

        /**
         * 국가별 추가 에러 코드 : 참조 문서 1.4
         */
        public int		    subErrCode;

	    public PG_CS_BUY_ITEM_ANDROID_RESULT_V4() {}
	    public void WriteTo(JalraZo.Buffer.Packet packet)
	    {
	        packet.Write(buySeq);
	        packet.Write(result);
	        packet.Write(errCode);
	        packet.Write(subErrCode);
	    }

        public ushort PacketID
        {
            get { return CommandID.CS_BUY_ITEM_ANDROID_RESULT_V4; }
        }
	}
}
