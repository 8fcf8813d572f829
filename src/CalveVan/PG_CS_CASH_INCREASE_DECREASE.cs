/*
 * Outgoing packet that asks for three cash adjustments, each an amount paired with a reason text,
 * for one device and gid. Callers fill the public fields and then call WriteTo. WriteTo writes the
 * three identity strings, the app version, the two code bytes, gid and then the three
 * amount/reason pairs, in a fixed order. PacketID supplies the command id for the packet.
 */
using System;
using JalraZo.Buffer;

namespace CalveVan
{
	public class PG_CS_CASH_INCREASE_DECREASE : JalraZo.Buffer.IPacket, JalraZo.Buffer.ISendPacket
	{
        /**
         * uuid(디바이스 아이디)
         */
        public string		uuid;

        /**
         * phoneNumber(핸드폰번호)
         */
        public string		phoneNumber;

        /**
         * udid(아마존 디바이스 아이디)
         */
        public string		udid;

        /**
         * 앱버젼
         */
        public string		appVer;

        /**
         * 상품구분[ 0:일반 ]
         */
        public byte		    saleCode;

        /**
         * 통신사구분[ 0:미등록 1:SKT 2:KT 3:LGT 4:기타(와이브로) ]
         */
        public byte		    companyCode;

        /**
         * 모바일게임고유ID
         */
        public int		    gid;

        /**
         * 보유캐시 충전/차감값1
         */
        public int		    inDecreaseValue1;

        /**
         * 차감사유1
         */
        public string		descript1;

        /**
         * 보유캐시 충전/차감값2
         */
        public int		    inDecreaseValue2;

        /**
         * 차감사유2
         */
        public string		descript2;

        /**
         * 보유캐시 충전/차감값3
         */
        public int		    inDecreaseValue3;

        /**
         * 차감사유3
         */
        public string		descript3;

	    public PG_CS_CASH_INCREASE_DECREASE() {}
	    public void WriteTo(JalraZo.Buffer.Packet packet)
	    {
	        // Each string is written with its own width: 64 for the identity strings, 10 for
	        // appVer and 30 for each reason. Changing a width or reordering these calls shifts
	        // every later field for the reader.
	        packet.WriteASCII(uuid, 64);
	        packet.WriteASCII(phoneNumber, 64);
	        packet.WriteASCII(udid, 64);
	        packet.WriteASCII(appVer, 10);
	        packet.Write(saleCode);
	        packet.Write(companyCode);
	        packet.Write(gid);
	        packet.Write(inDecreaseValue1);
	        packet.WriteASCII(descript1, 30);
	        packet.Write(inDecreaseValue2);
	        packet.WriteASCII(descript2, 30);
	        packet.Write(inDecreaseValue3);
	        packet.WriteASCII(descript3, 30);
	    }

        public ushort PacketID
        {
            get { return CommandID.CS_CASH_INCREASE_DECREASE; }
        }
	}
}
