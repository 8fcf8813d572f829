/*
 * Signed one-byte status codes from the server's answers: 1 is OK and every other code here is
 * negative. The purchase sequences compare only against ACK_OK, after casting the received byte to
 * sbyte.
 */
using JalraZo.Buffer;

namespace CalveVan
{
	public static class ACK
	{
		public static readonly sbyte ACK_OK = 1;

		public static readonly sbyte ACK_ERROR = -1;

		public static readonly sbyte ACK_DB_ERROR = -2;

		public static readonly sbyte ACK_NO_DATA = -3;

		public static readonly sbyte ACK_INVALID_DATA = -4;

		public static readonly sbyte ACK_EXCEED_DATA = -5;

		public static readonly sbyte ACK_EXCEED_BUY_LIMIT_MONTH = -6;

		public static readonly sbyte ACK_EXCEED_BUY_LIMIT_DAY = -7;

		public static readonly sbyte ACK_DENY_CHARGE_USER = -8;

		public static readonly sbyte ACK_DENY_CHARGE_IP = -9;

		public static readonly sbyte ACK_EXCEED_DATA_PAY = -10;

		public static readonly sbyte ACK_INVALID_FACEBOOK_ID = -11;

		public static readonly sbyte ACK_NO_REMAIN_CASH = -12;
	}
}
