/*
 * Connects to servers over sockets, sends packets to them by server id, and queues everything that
 * happens on socket callback threads as events that Update runs on the caller's thread.
 * BeginConnect picks a session type. AsyncConnectComplete adds the session to the server-id table
 * only after both connect and Open succeed. Send and CloseSession then look the session up there
 * under _session_mutex. The AddEventOn methods pick a handler, preferring the connection's own
 * NetworkDesc delegate over the global one in _global_event_desc, and enqueue it under
 * _event_mutex; Initialize supplies the key table given to sessions and web requests.
 */
#region using
using System;
using System.Net.Sockets;
using System.Net;
using System.Collections.Generic;

using JalraZo;
using JalraZo.Buffer;
using JalraZo.Security;
using JalraZo.Web;
#endregion

namespace JalraZo.Net
{
    public sealed class NetworkFacade
    {
        #region vars
        /// <summary>
        /// Wraps GlobalPacketProcess in a delegate so a globally bound packet can be queued as an
        /// AsyncEvent just like a user-supplied handler.
        /// </summary>
        private Delegate _global_packet_process_delegate = null;
        /// <summary>
        /// Wraps SpecialPacketProcess the same way; it forwards a packet to the handler bound on
        /// its own NetworkDesc.
        /// </summary>
        private Delegate _special_packet_process_delegate = null;
        
        private static readonly NetworkFacade _instance = new NetworkFacade();
        /// <summary>
        /// Holds the global handlers and packet bindings; each AddEventOn method falls back to it
        /// when the connection's NetworkDesc has no handler for the event.
        /// </summary>
        private NetEventDesc _global_event_desc = new NetEventDesc();
        private IKeyTable _key_table = null;

        /// <summary>
        /// Holds only sessions whose connect and Open both succeeded, keyed by ServerId. Every
        /// access is under _session_mutex because AsyncConnectComplete and
        /// AddEventOnOnConnectFailed run on socket callback threads.
        /// </summary>
        private Dictionary<int, SessionBase> _cont_session = new Dictionary<int, SessionBase>();
        private Object _session_mutex = new Object();

        /// <summary>
        /// Filled from callback threads and drained by Update; every access here is inside a lock
        /// on _event_mutex.
        /// </summary>
        private Queue<AsyncEvent> _event_queue = new Queue<AsyncEvent>();
        private Object _event_mutex = new Object();

        /// <summary>
        /// Keyed by the index given to RegistWebUrl; a repeated index makes Dictionary.Add throw,
        /// which RegistWebUrl reports as false.
        /// </summary>
        private Dictionary<int, IWebRequest> _cont_web_request = new Dictionary<int, IWebRequest>();
        #endregion

        #region functions
        #region constructor
        /// <summary>
        /// Private so the static _instance is the only object; both wrapper delegates exist before
        /// any event can be queued.
        /// </summary>
        private NetworkFacade()
        {
            _global_packet_process_delegate = new OnGlobalPacketProcess(GlobalPacketProcess);
            _special_packet_process_delegate = new OnSpecialPacketProcess(SpecialPacketProcess);
        }
        #endregion

        #region Instance
        public static NetworkFacade Instance
        {
            get
            {
                return _instance;
            }
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Each call creates a new key table of the given type and replaces the previous one;
        /// sessions built later by BeginConnect and web requests registered later by RegistWebUrl
        /// receive it.
        /// </summary>
        public void Initialize<T_ENC_KEY_TABLE>() where T_ENC_KEY_TABLE : IKeyTable, new()
        {
            _key_table = new T_ENC_KEY_TABLE();

            if (_global_event_desc.ErrorExceptionDelegate == null)
            {
                new Exception("[NetworkFacade], Failed to Initialize, ErrorExceptionDelegate is null");
            }
        }
        #endregion

        #region BeginConnect
        /// <summary>
        /// Returns true once the asynchronous connect has started, not when it has finished. The
        /// session reaches _cont_session only in AsyncConnectComplete, so Send for this ServerId
        /// returns false until then. Any exception is queued as an error event tagged with the
        /// ServerId, and the method returns false.
        /// </summary>
        public bool BeginConnect(NetworkDesc network_desc)
        {
            try
            {
                SessionBase session = null;
                // The provider check comes first, so a Ralratia connection gets Session_Ralratia
                // even when UseCryptor is set; otherwise UseCryptor chooses between the encrypting
                // and plain sessions.
                if (network_desc.Provider == ServiceProvider.Ralratia)
                {
                    session = new Session_Ralratia();
                }
                else if(network_desc.UseCryptor)
                {
                    session = new Session_Enc();
                }
                else
                {
                    session = new Session_NoneEnc();
                }
                session.Initialize(network_desc, _key_table);
                // The session itself is passed as the async state so AsyncConnectComplete can
                // recover it from the IAsyncResult.
                session.BeginConnect(network_desc.IPEndPoint, new AsyncCallback(AsyncConnectComplete), session);

                return true;
            }
            catch (ArgumentNullException ae)
            {                
                AddEvent(new AsyncEvent(_global_event_desc.ErrorExceptionDelegate, network_desc.ServerId, new Exception("[NetworkFacade], Failed to BeginConnect, IPEndPoint is null", ae)));
            }
            catch (SocketException se)
            {
                AddEvent(new AsyncEvent(_global_event_desc.ErrorExceptionDelegate, network_desc.ServerId, new Exception("[NetworkFacade], Failed to BeginConnect, socket access error", se)));
            }
            catch (ObjectDisposedException ode)
            {
                AddEvent(new AsyncEvent(_global_event_desc.ErrorExceptionDelegate, network_desc.ServerId, new Exception("[NetworkFacade], Failed to BeginConnect, socket is already close", ode)));
            }
            catch (System.Security.SecurityException se)
            {
                AddEvent(new AsyncEvent(_global_event_desc.ErrorExceptionDelegate, network_desc.ServerId, new Exception("[NetworkFacade], Failed to BeginConnect, permission error", se)));
            }
            catch (InvalidOperationException ioe)
            {
                AddEvent(new AsyncEvent(_global_event_desc.ErrorExceptionDelegate, network_desc.ServerId, new Exception("[NetworkFacade], Failed to BeginConnect, Socket is Socket.Listen(System.Int32)", ioe)));
            }
            catch (Exception e)
            {
                AddEvent(new AsyncEvent(_global_event_desc.ErrorExceptionDelegate, network_desc.ServerId, new Exception("[NetworkFacade], Failed to BeginConnect", e)));
            }

            return false;
        }
        #endregion

        #region Send
        /// <summary>
        /// Returns false when no open session has this server id, which includes one still
        /// connecting or already closed; otherwise returns the session's own Send result.
        /// </summary>
        public bool Send(int server_id, Packet packet)
        {
            lock (_session_mutex)
            {
                SessionBase session = null;
                if ( false == _cont_session.TryGetValue(server_id, out session) )
                {
                    return false;
                }

                return session.Send(packet);
            }
        }

        public bool Send(int server_id, ISendPacket packet)
        {
            lock (_session_mutex)
            {
                SessionBase session = null;
                if ( false == _cont_session.TryGetValue(server_id, out session) )
                {
                    return false;
                }

                // The ISendPacket is first turned into a Packet by PacketUtil.CreatePacket and
                // then sent as the other overload does.
                return session.Send(PacketUtil.CreatePacket<ISendPacket>(packet));
            }
        }
        #endregion

        #region CloseSession
        public bool CloseSession(int server_id)
        {
            lock (_session_mutex)
            {
                SessionBase session = null;
                if ( false == _cont_session.TryGetValue(server_id, out session) )
                {
                    return false;
                }

                // The entry is removed before Close, so any later Send or CloseSession for this id
                // returns false at once, whatever Close returns.
                _cont_session.Remove(server_id);
                return session.Close();
            }
        }
        #endregion

        #region AsyncConnectComplete
        /// <summary>
        /// Runs on the socket callback thread; the lookup table is touched only under
        /// _session_mutex.
        /// </summary>
        private void AsyncConnectComplete(IAsyncResult async_result)
        {
            SessionBase session = async_result.AsyncState as SessionBase;
            // A failed connect closes the session and registers nothing.
            if (false == session.EndConnect(async_result))
            {
                session.Close();
                return;
            }

            // If Open fails the session is not registered, so Send and CloseSession cannot reach
            // it.
            if ( false == session.Open())
            {
                return;
            }

            lock (_session_mutex)
            {
                // Indexer assignment, so a session already stored under the same ServerId is
                // replaced rather than causing an exception.
                _cont_session[session.ServerId] = session;
            }
        }
        #endregion

        #region GlobalPacketProcess        
        private delegate void OnGlobalPacketProcess(int server_id, PacketHeader header, Packet packet);
        private void GlobalPacketProcess(int server_id, PacketHeader header, Packet packet)
        {
            _global_event_desc.PacketProcess(server_id, header, packet);
        }

        private delegate void OnSpecialPacketProcess(NetworkDesc network_desc, PacketHeader header, Packet packet);
        private void SpecialPacketProcess(NetworkDesc network_desc, PacketHeader header, Packet packet)
        {
            network_desc.PacketProcess(header, packet);
        }
        #endregion

        #region AddEvent

        /// <summary>
        /// A packet type bound on the connection's own NetworkDesc wins over a global binding. A
        /// type bound in neither place becomes an error event naming the type.
        /// </summary>
        internal void AddEventOnReceive(NetworkDesc network_desc, PacketHeader header, Packet packet)
        {
            lock (_event_mutex)
            {
                if (network_desc.Contains(header.Type))
                {
                    _event_queue.Enqueue(new AsyncEvent(_special_packet_process_delegate, network_desc, header, packet));
                }
                else if (_global_event_desc.Contains(header.Type))
                {
                    // The global handler gets the ServerId first so one handler can tell servers
                    // apart; the per-connection path above passes the NetworkDesc instead.
                    _event_queue.Enqueue(new AsyncEvent(_global_packet_process_delegate, network_desc.ServerId, header, packet));
                }
                else
                {
                    AddEventOnErrorException(network_desc, new Exception(String.Format("[NetworkFacade], Failed to AddEventOnReceive, Not Defined PacketType : {0}", header.Type)));
                }
            }
        }

		/// <summary>
		/// A per-connection handler receives only the remote address, while the global fallback
		/// also receives the ServerId; with neither set, an error event is queued.
		/// </summary>
		internal void AddEventOnSessionOpen(NetworkDesc network_desc, IPEndPoint remote_addr)
        {
            lock (_event_mutex)
            {
				if (network_desc.SessionOpenDelegate != null)
				{
					_event_queue.Enqueue(new AsyncEvent(network_desc.SessionOpenDelegate, remote_addr));
				}
				else if (_global_event_desc.SessionOpenDelegate != null)
                {
					_event_queue.Enqueue(new AsyncEvent(_global_event_desc.SessionOpenDelegate, network_desc.ServerId, remote_addr));
                }
                else
                {
                    AddEventOnErrorException(network_desc, new Exception("[NetworkFacade], Failed to AddEventOnSessionOpen, SessionOpenDelegate is null"));
                }
            }
        }

		/// <summary>
		/// Same choice as AddEventOnSessionOpen: connection handler with the address, else global
		/// handler with ServerId and address, else an error event.
		/// </summary>
		internal void AddEventOnDisconnect(NetworkDesc network_desc, IPEndPoint remote_addr)
        {
            lock (_event_mutex)
            {
				if (network_desc.DisconnectDelegate != null)
				{
					_event_queue.Enqueue(new AsyncEvent(network_desc.DisconnectDelegate, remote_addr));
				}
				else if (_global_event_desc.DisconnectDelegate != null)
                {
					_event_queue.Enqueue(new AsyncEvent(_global_event_desc.DisconnectDelegate, network_desc.ServerId, remote_addr));
                }
                else
                {
                    AddEventOnErrorException(network_desc, new Exception("[NetworkFacade], Failed to AddEventOnDisconnect, DisconnectDelegate is null") );
                }
            }
        }

		/// <summary>
		/// Runs on a callback thread. The server id is dropped from the session table under
		/// _session_mutex, and _event_mutex is taken only after that lock is released, so this
		/// method never holds both at once.
		/// </summary>
		internal void AddEventOnOnConnectFailed(NetworkDesc network_desc, IPEndPoint remote_addr, SocketException exception)
        {
            lock (_session_mutex)
            {
                _cont_session.Remove(network_desc.ServerId);
            }

            lock (_event_mutex)
            {
				if (network_desc.ConnectFailedDelegate != null)
				{
					_event_queue.Enqueue(new AsyncEvent(network_desc.ConnectFailedDelegate, remote_addr, exception));
				}
				else if (_global_event_desc.ConnectFailedDelegate != null)
                {
					_event_queue.Enqueue(new AsyncEvent(_global_event_desc.ConnectFailedDelegate, network_desc.ServerId, remote_addr, exception));
                }
                else
                {                    
                    AddEventOnErrorException(network_desc, new Exception("[NetworkFacade], Failed to AddEventOnOnConnectFailed, ConnectFailedDelegate is null"));
                }
            }
        }

		/// <summary>
		/// A null NetworkDesc sends the error to the global handler with server id 0; Update uses
		/// this for exceptions from handlers and web requests. A connection-level handler gets just
		/// the exception, and the global one gets ServerId and exception.
		/// </summary>
		internal void AddEventOnErrorException(NetworkDesc network_desc, Exception exception)
        {
            lock (_event_mutex)
            {
                if ( null == network_desc )
                {
                    _event_queue.Enqueue(new AsyncEvent(_global_event_desc.ErrorExceptionDelegate, 0, exception));
                }
                else if (network_desc.ErrorExceptionDelegate != null)
                {
                    _event_queue.Enqueue(new AsyncEvent(network_desc.ErrorExceptionDelegate, exception));
                }
                else
                {
                    _event_queue.Enqueue(new AsyncEvent(_global_event_desc.ErrorExceptionDelegate, network_desc.ServerId, exception));
                }
            }
        }

        private void AddEvent(AsyncEvent evt)
        {
            lock (_event_mutex)
            {
                _event_queue.Enqueue(evt);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Must be called repeatedly from the thread that should run handlers; it invokes queued
        /// events under _event_mutex, then updates each registered web request.
        /// </summary>
        public void Update()
        {
            lock (_event_mutex)
            {
                // Only the events queued before this pass run now; an error raised by one of them
                // waits for the next Update, and with no error delegate it has nobody to reach.
                int count = _event_queue.Count;
                while (0 != count--)
                {
                    AsyncEvent evt = _event_queue.Dequeue();
                    try
                    {
                        evt.Invoke();
                    }
                    catch (Exception e)
                    {
                        // An exception from one handler does not stop the loop; it is requeued
                        // only when a global error handler exists, and the remaining events of
                        // this pass still run.
                        if (null != _global_event_desc.ErrorExceptionDelegate)
                            AddEventOnErrorException(null, e);
                    }
                }
            }

            foreach (IWebRequest web_request in _cont_web_request.Values)
            {
                try
                {
                    web_request.Update();
                }
                catch (Exception e)
                {
                    // Web request failures go into the queue, so they reach the error handler on
                    // the next Update.
                    AddEventOnErrorException(null, e);
                }
            }
        }
        #endregion

        #region RegistWebUrl
        /// <summary>
        /// Needs Initialize to have run first. Returns false when the key table is missing, when
        /// the index is already registered, or when creating the request throws.
        /// </summary>
        public bool RegistWebUrl(int index, string url, HttpContentType content_type)
        {
            try
            {
                if (_key_table == null )
                {
                    AddEventOnErrorException(null, new Exception("[NetworkFacade], Failed to RegistWebUrl, KeyTable is null!"));
                    return false;
                }

                // PlatformID Win32S through Win32NT covers the three Windows values, which use
                // JalraZo.Web.WebRequest. Every other platform gets UnityWebRequest, the only
                // branch that receives content_type.
                if (Environment.OSVersion.Platform >= PlatformID.Win32S && Environment.OSVersion.Platform <= PlatformID.Win32NT)
                {
                    _cont_web_request.Add(index, new JalraZo.Web.WebRequest(_key_table, _global_event_desc, index, url));
                }
                else
                {                    
                    _cont_web_request.Add(index, new UnityWebRequest(_key_table, _global_event_desc, index, url, content_type));
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region WebRequest
        /// <summary>
        /// Returns false for an unregistered index or any exception; otherwise returns the
        /// request's own result.
        /// </summary>
        public bool WebRequest(int index, Packet packet)
        {
            try
            {
                IWebRequest web_request = null;
                if (false == _cont_web_request.TryGetValue(index, out web_request))
                {
                    return false;
                }

                return web_request.Request(packet);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool WebRequest(int index, ISendPacket packet)
        {
            try
            {
                IWebRequest web_request = null;
                if (false == _cont_web_request.TryGetValue(index, out web_request))
                {
                    return false;
                }

                // Converts the ISendPacket with PacketUtil.CreatePacket before handing it to the
                // same Request call.
                return web_request.Request(PacketUtil.CreatePacket<ISendPacket>(packet));
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// These properties read and write the global handlers in _global_event_desc, the fallbacks
        /// used when a connection's NetworkDesc has none of its own.
        /// </summary>
        public Delegate SessionOpenDelegate
        {
            set { _global_event_desc.SessionOpenDelegate = value; }
            get { return _global_event_desc.SessionOpenDelegate; }
        }

        public Delegate DisconnectDelegate
        {
            set { _global_event_desc.DisconnectDelegate = value; }
            get { return _global_event_desc.DisconnectDelegate; }
        }

        public Delegate ConnectFailedDelegate
        {
            set { _global_event_desc.ConnectFailedDelegate = value; }
            get { return _global_event_desc.ConnectFailedDelegate; }
        }

        public Delegate ErrorExceptionDelegate
        {
            set { _global_event_desc.ErrorExceptionDelegate = value; }
            get { return _global_event_desc.ErrorExceptionDelegate; }
        }
        #endregion

        #region PacketBind
        /// <summary>
        /// Forwards to _global_event_desc.PacketBind; the same object's Contains decides in
        /// AddEventOnReceive whether a packet type has a global handler.
        /// </summary>
        public bool PacketBind(Type packet_type, Delegate process_delegate)
        {
            return _global_event_desc.PacketBind(packet_type, process_delegate);
        }
        #endregion
        #endregion
    }
}
