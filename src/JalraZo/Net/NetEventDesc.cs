/*
 * Routes incoming packets, by ID, to handlers that also take a server ID; bind each packet type
 * before use. PacketBind makes one instance of each packet type and stores it with its handler
 * under that instance's PacketID. PacketProcess later finds both entries by the header's Type,
 * fills the stored instance from the packet and passes it to the handler. Errors go to the error
 * delegate when binding and to the parsing-failed delegate when processing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using JalraZo.Buffer;

namespace JalraZo.Net
{
    public class NetEventDesc
    {
        /// <summary>
        /// Handlers are stored as plain Delegate and called through DynamicInvoke, so each one must
        /// take the same number and types of arguments as these signatures.
        /// </summary>
        public delegate void OnSessionOpen(int server_id, IPEndPoint remote_addr);
        public delegate void OnDisconnect(int server_id, IPEndPoint remote_addr);
        public delegate void OnConnectFailed(int server_id, IPEndPoint remote_addr, SocketException exception);
        public delegate void OnErrorException(int server_id, Exception exception);
        public delegate void OnParsingFailed(int server_id, Type type, Exception exception);
        public delegate void OnReceive(int server_id, IReceivePacket packet);

        private Delegate _session_open_delegate;
        private Delegate _disconnect_delegate;
        private Delegate _connect_failed_delegate;
        private Delegate _error_exception_delegate;
        private Delegate _parsing_failed_delegate;

        /// <summary>
        /// Both maps share the PacketID key, so a bound ID has one handler and one reusable packet
        /// object.
        /// </summary>
        private Dictionary<Int32, Delegate> _cont_packet_process = new Dictionary<Int32, Delegate>();
        private Dictionary<Int32, IReceivePacket> _cont_data_type = new Dictionary<Int32, IReceivePacket>();

        public Delegate SessionOpenDelegate { get { return _session_open_delegate; } set { _session_open_delegate = value; } }
        public Delegate DisconnectDelegate { get { return _disconnect_delegate; } set { _disconnect_delegate = value; } }
        public Delegate ConnectFailedDelegate { get { return _connect_failed_delegate; } set { _connect_failed_delegate = value; } }
        public Delegate ErrorExceptionDelegate { get { return _error_exception_delegate; } set { _error_exception_delegate = value; } }
        public Delegate ParsingFailedDelegate { get { return _parsing_failed_delegate; } set { _parsing_failed_delegate = value; } }

        public NetEventDesc()
        { 

        }

        public bool PacketBind(Type packet_type, Delegate process_delegate)
        {
            try
            {
                // A type with no public parameterless constructor throws and is reported through
                // the catch; a type that is not an IReceivePacket gives null and returns false
                // without a report.
                var packet = Activator.CreateInstance(packet_type) as IReceivePacket;
                if (packet == null)
                    return false;

                // Dictionary.Add throws on a duplicate PacketID, so binding the same ID twice ends
                // in the catch and returns false.
                _cont_data_type.Add(packet.PacketID, packet);
                _cont_packet_process.Add(packet.PacketID, process_delegate);

                return true;
            }
            catch (Exception e)
            {
                // Binding has no server, so 0 is passed as the server ID.
                _error_exception_delegate.DynamicInvoke(0, e);
                return false;
            }
        }

        /// <summary>
        /// 패킷 처리 함수
        /// </summary>
        /// <param name="server_id"></param>
        /// <param name="header"></param>
        /// <param name="packet"></param>
        internal bool PacketProcess(Int32 server_id, PacketHeader header, Packet packet)
        {
            Delegate del = null;
            if (_cont_packet_process.TryGetValue(header.Type, out del) == false)
                return false;

            IReceivePacket recv_packet = null;
            if (_cont_data_type.TryGetValue(header.Type, out recv_packet) == false)
                return false;

            try
            {
                // The same stored object is filled on every packet of this ID, so a handler gets
                // one shared instance each time.
                recv_packet.ReadFrom(packet);
                del.DynamicInvoke(server_id, recv_packet);
                return true;
            }
            catch (Exception e)
            {
                // DynamicInvoke wraps a handler's own exception, so failures inside the handler
                // also end up here as parsing failures.
                _parsing_failed_delegate.DynamicInvoke(server_id, recv_packet.GetType(), e);
                return false;
            }
        }

        internal bool Contains(Int32 packet_type)
        {
            return _cont_packet_process.ContainsKey(packet_type);
        }
    }
}
