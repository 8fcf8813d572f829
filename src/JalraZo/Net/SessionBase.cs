/*
 * Runs one TCP client connection whose traffic is encrypted and sequenced by a subclass through
 * four abstract hooks, and reports every outcome as an event on NetworkFacade.Instance. The
 * expected order is Initialize to create the socket, BeginConnect and EndConnect, then Open, which
 * records the endpoints and starts a receive loop that re-arms itself after parsing each batch of
 * bytes. Send encrypts and queues buffers, and a single send chain drains the queue one BeginSend
 * at a time. Two flags under _flag_mutex track whether the receive loop and the send chain are
 * active, so TryClose raises the disconnect event only once both have stopped.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using JalraZo.Buffer;
using JalraZo.Log;
using JalraZo.Security;

namespace JalraZo.Net
{
	public abstract class SessionBase
	{
		/// <summary>
		/// Set by Initialize; every event raised here is tagged with it, and ServerId reads through
		/// it.
		/// </summary>
		protected NetworkDesc		_network_desc		= null;
		/// <summary>
		/// Stored by Initialize for the subclass hooks; nothing in this class reads it.
		/// </summary>
		protected IKeyTable			_key_table			= null;
		
		private Guid				_id					= Guid.Empty;
		private	Socket				_socket				= null;
		private	IPEndPoint			_remote_end_point	= null;
		private	IPEndPoint			_local_end_point	= null;
		/// <summary>
		/// The single receive buffer of RECV_BUFFER_SIZE bytes, reused for the whole session;
		/// unparsed bytes stay at its front between reads.
		/// </summary>
		private	Packet				_recv_packet		= null;
		/// <summary>
		/// Encrypted buffers waiting to go out, in Send order; guarded by _send_mutex.
		/// </summary>
		private	Queue<byte[]>		_send_queue			= null;
		/// <summary>
		/// Last socket error seen on the receive path, exposed through the SocketException
		/// property; Clear resets it.
		/// </summary>
		private	SocketException		_socket_exception	= null;
		/// <summary>
		/// True while a send chain is draining _send_queue; set by Send, cleared by PostWrite when
		/// the queue runs empty or by TryClose.
		/// </summary>
		private	bool				_is_do_send			= false;
		/// <summary>
		/// True while the receive loop is armed; set by Open, cleared when a receive ends or fails.
		/// </summary>
		private	bool				_is_do_read			= false;
		protected	bool			_diposed			= false;
		
		/// <summary>
		/// Turns a built packet into the bytes put on the wire; returning false makes Send shut
		/// down the send side.
		/// </summary>
		protected abstract bool Encrypt(ref Packet packet, out byte[] send_buffer);
		protected abstract bool Decrypt(ref EncHeader enc_header, ref Packet recv_packet, out Packet decrypted_packet);
		/// <summary>
		/// Total encrypted size announced by the parsed header; PopRecved waits until that many
		/// bytes are buffered.
		/// </summary>
		protected abstract uint EncPacketLength(ref EncHeader enc_header);
		/// <summary>
		/// Consulted only after a successful Decrypt; false drops the connection just like a
		/// decrypt failure.
		/// </summary>
		protected abstract bool CheckSequence(ref EncHeader enc_header);
		
		private static readonly int RECV_BUFFER_SIZE = 8192;
		/// <summary>
		/// Lock order is _flag_mutex before _send_mutex, because Send and AsyncSendComplete hold
		/// _flag_mutex while PostWrite takes _send_mutex; never take them the other way round.
		/// </summary>
		private object _send_mutex = new object();
		private object _flag_mutex = new object();
		
		//------------------------------------------------------------------------	
		public SessionBase()
		{		
			_recv_packet = new Packet(new byte[RECV_BUFFER_SIZE]);
			_send_queue = new Queue<byte[]>();
			_recv_packet.Reset();
		}
		
		//------------------------------------------------------------------------	
		public void Initialize(NetworkDesc network_desc, IKeyTable key_table = null)
		{
			_network_desc = network_desc;
			_key_table = key_table;
			
			IPEndPoint ipe = network_desc.IPEndPoint;
			// Only the socket is created here; connecting is left to BeginConnect and EndConnect.
			_socket = new Socket(ipe.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
		}
		
		//------------------------------------------------------------------------	
		public void Clear()
		{
			// Drops partial received bytes and queued sends, then closes the socket; Initialize
			// must run again before the session can be reused.
			_recv_packet.Reset();
			lock (_send_mutex) 
			{
				while (0 < _send_queue.Count) 
				{
					_send_queue.Dequeue();
				}
			}
			
			_socket.Close();
			_socket_exception = null;
		}
		
		//------------------------------------------------------------------------
		public Guid Id
		{
			get { return _id; }
		}
		
		//------------------------------------------------------------------------
		public int ServerId
		{
			get { return _network_desc.ServerId; }
		}	
		
		//------------------------------------------------------------------------
		public IPAddress RemoteIp
		{
			// The endpoint properties are filled by Open and throw NullReferenceException before
			// it has run.
			get { return _remote_end_point.Address; }
		}
		
		//------------------------------------------------------------------------
		public int RemotePort
		{	
			get { return _remote_end_point.Port; }
		}	
		
		//------------------------------------------------------------------------
		public IPEndPoint RemoteEndPoint
		{
			get { return _remote_end_point; }
		}
		
		//------------------------------------------------------------------------
		public IPAddress LocalIp
		{
			get { return _local_end_point.Address; }
		}
		
		//------------------------------------------------------------------------
		public int LocalPort
		{	
			get { return _local_end_point.Port; }
		}	
		
		//------------------------------------------------------------------------
		public IPEndPoint LocalEndPoint
		{
			get { return _local_end_point; }
		}
		
		//------------------------------------------------------------------------
		public SocketException SocketException
		{
			get { return _socket_exception; }
		}
		
		//------------------------------------------------------------------------
		public bool Open()
		{
			try 
			{
				// Open expects an already connected socket, since the endpoints below are read
				// from it; any exception is reported and makes Open return false.
				_socket.SendBufferSize = _socket.ReceiveBufferSize = Constant.PACKET_BUFFER_SIZE;
				
				_socket.NoDelay = true;
				_socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, false);

				_socket.LingerState.Enabled = true;
				_socket.LingerState.LingerTime = 10;
				_socket.ReceiveTimeout = 30000;
				
				IPEndPoint remote_ipe = _socket.RemoteEndPoint as IPEndPoint;
				// Copies the endpoints so later reads of these properties do not touch the socket.
				_remote_end_point = new IPEndPoint(remote_ipe.Address, remote_ipe.Port);
				
				IPEndPoint local_ipe = _socket.LocalEndPoint as IPEndPoint;
				_local_end_point = new IPEndPoint(local_ipe.Address, local_ipe.Port);

				// Every successful open gets a fresh Id, so a reopened session has a new one.
				_id = Guid.NewGuid();
				
				lock(_flag_mutex) 
				{
					// The flag is set before arming the receive so that a completion failing on
					// another thread finds the loop marked active when TryClose clears it.
					_is_do_read = true;
					_recv_packet.Reset();
					
					// If arming fails the flag is cleared first, so TryClose sees no active loop
					// and raises the disconnect event, and Open returns false.
					if (false == this.BeginReceive())
					{
						_is_do_read = false;
						TryClose(CloseCause.OnCloseByOpen);
						return false;
					}
				}
				
				NetworkFacade.Instance.AddEventOnSessionOpen(_network_desc, this.RemoteEndPoint);

				return true;
			}
			catch (Exception error)
			{
				NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to Initialize", error));
				return false;
			}
		}

		//------------------------------------------------------------------------
		private bool BeginReceive()
		{
			try
			{
				// Receives into the free space after WritePos of the shared packet, which is also
				// passed as the state object that AsyncReceiveComplete reads back.
				_socket.BeginReceive(_recv_packet.Buffer, (int)_recv_packet.WritePos, (int)_recv_packet.Space, SocketFlags.None, new AsyncCallback(AsyncReceiveComplete), _recv_packet);
				return true;
			}
			catch (Exception error)
			{
				NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to BeginReceive", error));
				return false;	
			} 
		}
		
		//------------------------------------------------------------------------
		private bool BeginSend(byte[] send_buffer, int offset = 0)
		{			
			try
			{
				// Completion arrives in AsyncSendComplete with the same buffer as state, which is
				// how a partial write finds what to resend.
				_socket.BeginSend(send_buffer, offset, send_buffer.Length - offset, SocketFlags.None, new AsyncCallback(AsyncSendComplete), send_buffer);
				return true;
			}
			catch (SocketException se)
			{
				// Error code 10054 closes the socket without raising an error event; any other
				// socket error is reported first.
				if (10054 == se.ErrorCode)
				{
					if (null != _socket) {
						_socket.Close();
					}
				}
				else 
				{
					NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to BeginSend", se));
					if (null != _socket)
					{
						_socket.Close();
					}
				}

				return false;
			}
			catch (ObjectDisposedException)
			{
				NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to BeginSend, socket is already closing"));
				return false;
			}
			catch (Exception error)
			{
				NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to BeginSend", error));
				if (null != _socket)
				{
					_socket.Close();
				}
				
				return false;
			}
		}
		
		//------------------------------------------------------------------------
		protected virtual bool Parsing(ref Packet packet)
		{
			EncHeader enc_header = new EncHeader();
			
			// Each pass needs a parsed header and the whole encrypted packet buffered; a partial
			// packet ends the loop with true and leaves its bytes for the next receive.
			while (true == this.PopRecved(ref enc_header, ref packet)) 
			{
				if (0 < packet.Length)
				{
					Packet decrypted_packet = null;	
					// Decrypt runs first and CheckSequence only if it succeeded; either failure
					// returns false and the caller closes the session.
					if (false == this.Decrypt(ref enc_header, ref packet, out decrypted_packet) || false == this.CheckSequence(ref enc_header))
					{
						NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to AsyncReceiveComplete, decrypt error"));
						return false;	
					}
		
					// A decrypted packet shorter than Constant.HEADER_SIZE is rejected before its
					// header is pulled.
					if (Constant.HEADER_SIZE > decrypted_packet.Length || false == decrypted_packet.PullHeader())
					{
						NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to AsyncReceiveComplete, pull Header error"));	
						return false;
					}
					
					NetworkFacade.Instance.AddEventOnReceive(_network_desc, decrypted_packet.Header, decrypted_packet);
				}				
			}
			
			return true;
		}
		
		//------------------------------------------------------------------------
		private void AsyncReceiveComplete(IAsyncResult async_result)
		{
			Packet packet = async_result.AsyncState as Packet;
			if (null == packet) 
			{
				NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to AsyncReceiveComplete, packet is null"));
				TryClose(CloseCause.OnCloseByHandleReceive);
				return;
			} 
			
			try 
			{
				// The byte count from EndReceive is added to WritePos; zero means the peer closed the
				// connection, which ends the loop.
				uint received = (uint) _socket.EndReceive(async_result);
				packet.WritePos += received;
				
				if (0 == received)
				{
					TryClose(CloseCause.OnCloseByHandleReceive);
					return;
				}
				
				if (false == this.Parsing(ref packet))
				{
					NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase] false == Parsing(packet)"));
					TryClose(CloseCause.OnCloseByHandleReceive);
					return;
				}
				
				// Leftover bytes of an incomplete packet move to the buffer front: with ReadPos
				// 100 and Length 30, bytes 100..129 go to 0..29, WritePos becomes 30 and ReadPos
				// 0, so the next receive appends after them.
				if (0 < packet.Length)
				{
					System.Buffer.BlockCopy(packet.Buffer, (int)packet.ReadPos, packet.Buffer, 0, (int)packet.Length);
					packet.WritePos = packet.Length;
					packet.ReadPos = 0;
				} else 
				{
					packet.Reset();
				}
				
				// Re-arms the loop; a failure here has already been reported inside BeginReceive.
				BeginReceive();
			} 
			catch (ObjectDisposedException)
			{
				TryClose(CloseCause.OnCloseByHandleReceive);			
			}
			catch (SocketException se)
			{
				// As in BeginSend, 10054 closes the socket quietly; either way the exception is
				// kept for the SocketException property.
				if (10054 == se.ErrorCode)
				{
					if (null != _socket) {
						_socket.Close();
					}
				}
				else 
				{
					NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to AsyncReceiveComplete", se));		
				}
				
				_socket_exception = se;
				TryClose(CloseCause.OnCloseByHandleReceive);
			}
			catch (Exception error) 
			{
				NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to AsyncReceiveComplete", error));
				TryClose(CloseCause.OnCloseByHandleReceive);
			}
		}
		
		//------------------------------------------------------------------------
		private void AsyncSendComplete(IAsyncResult async_result)
		{
			try 
			{
				byte[] send_buffer = async_result.AsyncState as byte[];	
				if (null == send_buffer)
				{
					NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to AsyncSendComplete, send_buffer is null"));
					return;
				} 
				
				int transfer_size = _socket.EndSend(async_result);
				// A short write resubmits the bytes not yet sent as a buffer of their own, so its
				// completion compares against their count; only a full write moves on to the next
				// queued buffer. A failed resubmit has been reported by BeginSend and ends the chain.
				if (transfer_size < send_buffer.Length) 
				{
					byte[] rest_buffer = new byte[send_buffer.Length - transfer_size];
					System.Buffer.BlockCopy(send_buffer, transfer_size, rest_buffer, 0, rest_buffer.Length);
					if (false == this.BeginSend(rest_buffer))
					{
						TryClose(CloseCause.OnCloseByHandleSend);
					}
				} else 
				{    
					// PostWrite(null) either starts the next queued buffer or ends the chain when
					// the queue is empty. It runs under _flag_mutex, as in Send, so a Send that
					// queues meanwhile either finds its buffer taken or the chain already ended.
					lock (_flag_mutex)
					{
						if (false == PostWrite(null))
						{
							NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase] AsyncSendComplete, false == PostWrite(null)"));
							TryClose(CloseCause.OnCloseByHandleSend);
						}
					}
				}
			}
			catch (SocketException se)
			{
				NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to AsyncSendComplete", se));
				TryClose(CloseCause.OnCloseByHandleSend);
			}
			catch (ObjectDisposedException)
			{
				TryClose(CloseCause.OnCloseByHandleSend);
			}
			catch (Exception error) 
			{
				NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to AsyncSendComplete", error));
				TryClose(CloseCause.OnCloseByHandleSend);
			}
		}
		
		//------------------------------------------------------------------------
		private bool PopRecved(ref EncHeader enc_header, ref Packet packet)
		{
			// True only when a header parses and at least EncPacketLength bytes are buffered.
			if (true == enc_header.Parsing(ref packet))
			{
				uint enc_packet_length = this.EncPacketLength(ref enc_header);
				if (enc_packet_length <= packet.Length)
				{
					return true;
				}
				packet.ReadPos -= (uint)Constant.ENC_HEADER_SIZE;
			}

			return false;
		}
		
		//------------------------------------------------------------------------
		private bool PostWrite(byte[] send_buffer)
		{
			// A null argument means take the next buffer from the queue; Send and
			// AsyncSendComplete both call it that way.
			if (null == send_buffer) 
			{
				lock (_send_mutex) 
				{
					if (0 < _send_queue.Count) 
					{
						send_buffer = _send_queue.Dequeue();
					}
				}
			}
			
			if (null != send_buffer) 
			{
				if (true == BeginSend(send_buffer)) 
				{		
					return true;
				} else 
				{
					send_buffer = null;
					return false;
				}
			} else 
			{
				// Queue empty: the chain stops and _is_do_send is cleared so the next Send starts
				// a new one, or false is returned if the socket is no longer connected. The lock
				// is reentrant, so this works when Send or AsyncSendComplete already holds it.
				lock (_flag_mutex) 
				{
					if (false == _socket.Connected)
					{
						_socket.Shutdown(SocketShutdown.Send);
						return false;
					}
					else 
					{
						_is_do_send = false;
						return true;
					}
				}
			}
		}
		
		//------------------------------------------------------------------------
		enum CloseCause
		{
			None = 0,
			OnCloseByOpen = 1,
			OnCloseByHandleReceive = 2,
			OnCloseByHandleSend = 3
		}
		
		//------------------------------------------------------------------------
		private void TryClose(CloseCause cause)
		{
			// Clears the flag of the loop that ended (OnCloseByOpen clears nothing; its caller
			// already did), shuts down the send side while still connected, and raises the
			// disconnect event only when neither loop is active; otherwise it reports both flag
			// states as an error.
			lock(_flag_mutex) 
			{
				switch (cause)
				{	
					case CloseCause.OnCloseByHandleReceive:
					{
						_is_do_read = false;
						break;	
					} 
					case CloseCause.OnCloseByHandleSend:
					{	
						_is_do_send = false;
						break;	
					}	
				}
				
				if (null != _socket && true == _socket.Connected)
				{
					_socket.Shutdown(SocketShutdown.Send);		
				}
				
				if (false == _is_do_read && false == _is_do_send)
				{
					NetworkFacade.Instance.AddEventOnDisconnect(_network_desc, RemoteEndPoint);
				} else 
				{
					NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception(string.Format("DoRead : {0} / DoSend : {1}", _is_do_read.ToString(), _is_do_send.ToString())));
				}
			}	
		}
		
		//------------------------------------------------------------------------
		public bool Send(Packet packet)	
		{	
			// Sending before connect or after close returns false without queuing anything.
			if (null == _socket || false == _socket.Connected)
			{
				return false;
			}
			
			packet.Build();
			
			byte[] send_buffer = null;
			if (false == this.Encrypt(ref packet, out send_buffer))
			{
				_socket.Shutdown(SocketShutdown.Send);
				return false;
			}
			
			lock (_send_mutex)
			{
				_send_queue.Enqueue(send_buffer);
			}

			// Only a Send that finds no chain active starts one; later calls just queue, and the
			// running chain picks up their buffers.
			lock (_flag_mutex) 
			{
				if (false == _is_do_send) 
				{
					_is_do_send = true;
					if (false == PostWrite(null))
					{
						_is_do_send = false;
						return false;
					}
				}
			}
			
			return true;
		}
	
		//------------------------------------------------------------------------
		public bool Close()
		{
			try {
				// Shutdown and Close run only on a connected socket; an unconnected one is left as
				// is and true is still returned.
				if (null != _socket && true == _socket.Connected)
				{
					_socket.Shutdown(SocketShutdown.Send);		
					_socket.Close();
				}
				
				return true;
			} 
			catch (Exception error) 
			{
				NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to Close", error));	
				return false;
			}
		}
		
		//------------------------------------------------------------------------
		public IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, object state)
		{
			return _socket.BeginConnect(remoteEP, callback, state);
		}

		//------------------------------------------------------------------------
		public bool EndConnect(IAsyncResult asyncResult)
		{
			try 
			{
				_socket.EndConnect(asyncResult);		
				return true;
			}
			catch (SocketException se) 
			{
				// Connect failures are reported with the configured endpoint; an
				// ObjectDisposedException is ignored, and false is returned.
				NetworkFacade.Instance.AddEventOnOnConnectFailed(_network_desc, _network_desc.IPEndPoint, se);
			}
			catch (ObjectDisposedException) { } 
			catch (Exception error) 
			{
				NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[SessionBase], Failed to EndConnect", error));	
			}
			
			return false;
		}
	}
}
