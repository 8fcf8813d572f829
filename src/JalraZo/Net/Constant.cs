namespace JalraZo.Net
{
    public static class Constant
    {
        /// <summary>
        /// PacketID + PacketAttri + PacketSize
        /// </summary>
        public static readonly int HEADER_SIZE = 4;

        /// <summary>
        /// MessageSession + PacketID + PacketAttri + PacketSize
        /// </summary>
        public static readonly int ENC_HEADER_SIZE = 12;

        /// <summary>
        /// 65535
        /// </summary>
        public static readonly ushort MAX_SIZE = ushort.MaxValue;

        /// <summary>
        /// 0xA8
        /// </summary>
        public static readonly ushort XOR_KEY = 0xA8;

        /// <summary>
        /// 512
        /// </summary>
        public static readonly int PACKET_BUFFER_SIZE = 512;

        /// <summary>
        /// 5
        /// </summary>
        public static readonly int DEFAULT_BACK_LOG = 5;

        /// <summary>
        /// 1000 ms
        /// </summary>
        public static readonly int TIME_OUT_1S = 1000;

        /// <summary>
        /// 5000 ms
        /// </summary>
        public static readonly int TIME_OUT_5S = 5000;

        /// <summary>
        /// 10000 ms
        /// </summary>
        public static readonly int TIME_OUT_10S = 10000;

        /// <summary>
        /// MS-SQL connection pool size : 100
        /// </summary>
        public static readonly int SQL_CONNECTION_POOL_SIZE = 100;

        /// <summary>
        /// Database worker count
        /// </summary>
        public static readonly int DB_WORKER_COUNT = 3;
    }
}
