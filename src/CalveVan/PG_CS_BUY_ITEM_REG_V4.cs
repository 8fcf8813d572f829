using System;
using JalraZo.Buffer;

namespace CalveVan
{
	public class PG_CS_BUY_ITEM_REG_V4 : JalraZo.Buffer.IPacket, JalraZo.Buffer.ISendPacket
	{
        /**
         * [ 1:일반, 2:2단계, 3:3단계, 4:4단계, 5:5단계, 6:6단계, 7:7단계, 8:8단계, 11.패키지1, 12.패키지2, 13.패키지3, 14.패키지4, 15.패키지5 ]
         */
        public byte		    itemType;

        /**
         * 상품명
         */
        public string		itemName;

        /**
         * 결제코드 [ GooglePlay : 결제코드, 아마존 : 상품코드, Nook : 상품코드 ]
         */
        public string		itemPaycode;

        /**
         * 가격
         */
        public int		    itemPrice;

        /**
         * 수량
         */
        public int		    itemAmount;

        /**
         * 레벨/스테이지
         */
        public string		lvStage;

        /**
         * 슬롯번호
         */
        public int		    curSlot;

	    public PG_CS_BUY_ITEM_REG_V4() {}
	    public void WriteTo(JalraZo.Buffer.Packet packet)
	    {
	        packet.Write(itemType);
	        packet.WriteASCII(itemName, 40);
	        packet.WriteASCII(itemPaycode, 12);
	        packet.Write(itemPrice);
	        packet.Write(itemAmount);
	        packet.WriteASCII(lvStage, 20);
	        packet.Write(curSlot);
	    }

        public ushort PacketID
        {
            get { return CommandID.CS_BUY_ITEM_REG_V4; }
        }
	}
}
