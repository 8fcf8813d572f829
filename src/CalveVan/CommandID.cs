/*
 * Message numbers for the packet classes, which return them from PacketID. Each CS id shown is
 * even and its SC answer is the next number, as with CS_CONNECT 2560 and SC_CONNECT 2561. Receive
 * bindings and sends are matched by these values, so the pairs must stay in step with the server.
 */
using JalraZo.Buffer;

namespace CalveVan
{
	public static class CommandID
	{
		public static readonly ushort CS_GET_EXCEPTION_MESSAGE = 260;

		public static readonly ushort SC_GET_EXCEPTION_MESSAGE = 261;

		/// <summary>
		/// Connect, purchase, reward, gift and cash commands sit from 2560 up; backup and restore
		/// start at 2816.
		/// </summary>
		public static readonly ushort CS_CONNECT = 2560;

		public static readonly ushort SC_CONNECT = 2561;

		public static readonly ushort CS_BUY_ITEM_ANDROID_REQUEST_V4 = 2562;

		public static readonly ushort SC_BUY_ITEM_ANDROID_REQUEST_V4 = 2563;

		public static readonly ushort CS_BUY_ITEM_ANDROID_RESULT_V4 = 2564;

		public static readonly ushort SC_BUY_ITEM_ANDROID_RESULT_V4 = 2565;

		public static readonly ushort CS_PLUS_REWARD = 2566;

		public static readonly ushort SC_PLUS_REWARD = 2567;

		public static readonly ushort CS_REQUEST_GIFT_V4 = 2568;

		public static readonly ushort SC_REQUEST_GIFT_V4 = 2569;

		public static readonly ushort CS_CASH_INCREASE_DECREASE = 2570;

		public static readonly ushort SC_CASH_INCREASE_DECREASE = 2571;

		public static readonly ushort CS_BUY_ITEM_REG_V4 = 2572;

		public static readonly ushort SC_BUY_ITEM_REG_V4 = 2573;

		public static readonly ushort CS_BACKUP = 2816;

		public static readonly ushort SC_BACKUP = 2817;

		public static readonly ushort CS_BACKUP_CONFIRM = 2818;

		public static readonly ushort SC_BACKUP_CONFIRM = 2819;

		public static readonly ushort CS_RESTORE = 2820;

		public static readonly ushort SC_RESTORE = 2821;

		public static readonly ushort CS_RESTORE_CONFIRM = 2822;

		public static readonly ushort SC_RESTORE_CONFIRM = 2823;
	}
}
