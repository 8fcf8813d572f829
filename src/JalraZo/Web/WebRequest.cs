/*
 * Sends packets to one URL over HTTP with AES encryption and hands the decrypted replies to packet
 * handlers. Request builds an encryption header with random key and IV indices into the key table,
 * encrypts the packet, prefixes the header fields and starts an asynchronous POST. RequestCallback
 * writes the body, and ResponseCallback reads the reply, Base64-decodes and decrypts it, then
 * queues the client under the mutex. Update must be called repeatedly to drain that queue and
 * dispatch each packet by its header type. Errors caught on these paths are reported through
 * NetworkFacade instead of being thrown.
 */
namespace JalraZo.Web
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;

	using UnityEngine;

	using JalraZo.Net;
	using JalraZo.Buffer;
	using JalraZo.Security;

    public class WebRequest : IWebRequest
    {
		/// <summary>
		/// Indexed by a header's KeyIndex and IvIndex to get the AES key and IV strings.
		/// </summary>
		IKeyTable _key_table;
		NetEventDesc _event_desc;

		string _url	= string.Empty;
		/// <summary>
		/// Passed unchanged to every PacketProcess call.
		/// </summary>
		int _index	= -1;

		/// <summary>
		/// Holds clients whose replies are decrypted; ResponseCallback fills it from callback
		/// threads and Update drains it, both holding _mutex.
		/// </summary>
		Queue<WebClient> _queue =  new Queue<WebClient>();
		object _mutex = new object();

		System.Random _random = new System.Random();
		
		public WebRequest(JalraZo.Security.IKeyTable key_table, NetEventDesc event_desc, int index, string url)
		{
			_key_table	= key_table;
			_event_desc = event_desc;
			_index 		= index;
			_url 		= url;
		}

		// Update
		public void Update()
		{
			lock (_mutex) {
				// Handlers run while the lock is held, so a reply that arrives meanwhile waits in
				// ResponseCallback until the whole queue is drained.
				while(0<_queue.Count)
				{
					WebClient client = _queue.Dequeue();
					
					
					JalraZo.Buffer.Packet packet = client.DecryptedPacket;
					var header = packet.Header;

					do 
					{
						// Only types known to the event description are dispatched; an unknown
						// type is reported and its packet dropped.
						if( _event_desc.Contains(header.Type) )
						{
							try{
								// A handler's exception is reported and the loop goes on to the
								// next queued client.
								_event_desc.PacketProcess( _index, header, packet );
							}
							catch( Exception e ) 
							{
								NetworkFacade.Instance.AddEventOnErrorException( null, e );
							}
						}
						else
						{
							NetworkFacade.Instance.AddEventOnErrorException( null, new Exception(string.Format("[WebRequest], Failed to GlobalPacketProcess, Not Defined PacketType : {0}", header.Type)) );
						}

					} while( false );
				}
			}
		}
		
		public bool Request( JalraZo.Buffer.Packet packet )
		{
			try{
				byte[] buffer = null;
				JalraZo.Buffer.EncHeader enc_header = new EncHeader();
				// The plaintext length is taken before Build; a length above 65535 wraps in the
				// UInt16 cast.
				enc_header.OrgLength = (UInt16)packet.Length;
				// Next(1000) gives 0 to 999, so both table lookups use an index in that range.
				enc_header.KeyIndex = (UInt16)_random.Next(1000);
				enc_header.IvIndex = (UInt16)_random.Next(1000);
				
				packet.Build();
				AESCipher aes = null;
				byte[] enc_buffer = null;
				try{
					string key = _key_table[enc_header.KeyIndex];
					string iv = _key_table[enc_header.IvIndex];
					aes = new AESCipher(key, iv);
					aes.Encrypt(out enc_buffer, packet.Buffer, packet.ReadPos, packet.Length );
				}catch( System.Exception e ){
					NetworkFacade.Instance.AddEventOnErrorException( null, new Exception("[WebRequest], Failed to Request", e) );
					return false;
				}
				finally{
					if( null != aes )
						aes.Dispose();
				}

				enc_header.EncLength = (UInt16)enc_buffer.Length;
				// Crypt runs before the fields are copied, so the bytes written below are the
				// values Crypt leaves in the header.
				enc_header.Crypt();
				
				// Layout: OrgLength at offset 0, EncLength at 2, KeyIndex at 4, IvIndex at 6, two
				// bytes each, SequenceIndex four bytes at 8, then the ciphertext from
				// ENC_HEADER_SIZE, all in the machine's byte order.
				buffer = new byte[ Constant.ENC_HEADER_SIZE + enc_buffer.Length];
				
				try{
					Array.Copy(
						BitConverter.GetBytes(enc_header.OrgLength), 0,
						buffer, 0,
						sizeof(System.UInt16));
					
					Array.Copy(
						BitConverter.GetBytes(enc_header.EncLength), 0,
						buffer, sizeof(System.UInt16),
						sizeof(System.UInt16));

					
					Array.Copy(
						BitConverter.GetBytes(enc_header.KeyIndex), 0,
						buffer, sizeof(System.UInt16)*2,
						sizeof(System.UInt16));
					
					Array.Copy(
						BitConverter.GetBytes(enc_header.IvIndex), 0,
						buffer, sizeof(System.UInt16)*3,
						sizeof(System.UInt16));
					
					Array.Copy(
						BitConverter.GetBytes(enc_header.SequenceIndex), 0,
						buffer, sizeof(System.UInt16)*4,
						sizeof(System.UInt32));
					
				}catch( System.Exception e ){
					NetworkFacade.Instance.AddEventOnErrorException( null, new Exception("[WebRequest], Failed to Request", e) );
					return false;
				}
				
				try{
					enc_buffer.CopyTo(buffer,Constant.ENC_HEADER_SIZE);
				}catch( Exception e ){
					NetworkFacade.Instance.AddEventOnErrorException( null, new Exception("[WebRequest], Failed to Request", e) );
					return false;
				}

				WebClient client = new WebClient(_url,buffer);
				// Only the request stream is opened here; the body is written in RequestCallback,
				// so true means the send was started, not that it succeeded.
				client.Request.BeginGetRequestStream(
					new System.AsyncCallback(RequestCallback),
					client);
				
				return true;
			}catch( Exception e ){
				NetworkFacade.Instance.AddEventOnErrorException( null, new Exception("[WebRequest], Failed to Request", e) );
				return false;
			}
		}

		private void RequestCallback(IAsyncResult asynchronousResult)
		{
			try 
			{
				WebClient client = (WebClient)asynchronousResult.AsyncState;
				
				using (Stream postStream = client.Request.EndGetRequestStream(asynchronousResult))
				{
					postStream.Write(client.Buffer,0,client.Buffer.Length);
				}

				// The request stream is closed by the using block before the response is
				// requested.
				client.Request.BeginGetResponse(new AsyncCallback(ResponseCallback),client);
			}        
			catch( Exception e )
			{
				NetworkFacade.Instance.AddEventOnErrorException( null, new Exception("[WebRequest], Failed to RequestCallback", e) );
			}
		}

		private void ResponseCallback(IAsyncResult asynchronousResult)
		{
			try 
			{
				WebClient client = (WebClient)asynchronousResult.AsyncState;

				HttpWebResponse response = (HttpWebResponse)client.Request.EndGetResponse(asynchronousResult);
				Stream response_Stream = response.GetResponseStream();
				
				byte[] recv_buffer = null;
				using( MemoryStream recv_stream = new MemoryStream() )
				{
					byte[] chunk = new byte[4096];
					// Reads 4096-byte chunks until Read returns zero, so a body of any length is
					// collected.
					while( true )
					{
						int read = response_Stream.Read(chunk,0,chunk.Length);
						if( read <= 0 )
							break;
						recv_stream.Write(chunk,0,read);
					}
					recv_buffer = recv_stream.ToArray();
				}
				response.Close();

				// The body is Base64 text, and decoding it gives the encryption header followed by
				// the ciphertext.
				byte[] decoded = Convert.FromBase64String( System.Text.Encoding.UTF8.GetString(recv_buffer));


				JalraZo.Buffer.Packet packet = null;
				// A reply that fails to decrypt is dropped; Decrypt has already reported why.
				if( false == Decrypt( decoded, out packet ) )
				{
					return;
				}

                // The packet is stored on the client before queuing, so Update finds it ready once
                // it dequeues the client.
                client.DecryptedPacket = packet;

				lock (_mutex) {
					_queue.Enqueue(client);
					return;
				}
			}  
			catch( Exception e )
			{
				NetworkFacade.Instance.AddEventOnErrorException( null, new Exception("[WebRequest], Failed to ResponseCallback", e) );
			}
		}

		bool Decrypt( byte[] recv_buffer, out JalraZo.Buffer.Packet decrypted_packet )
		{
			decrypted_packet = null;

			JalraZo.Buffer.Packet packet = new JalraZo.Buffer.Packet(recv_buffer);
			JalraZo.Buffer.EncHeader enc_header = new EncHeader();
			// If Parsing fails, the reply is reported with its length and rejected.
			if( false == enc_header.Parsing(ref packet) )
			{
				NetworkFacade.Instance.AddEventOnErrorException( null, new Exception("[WebRequest], Failed to Decrypt, enc_header.Parsing, packet.len : " + packet.Length) );
				return false;
			}
			
			// Crypt is applied before KeyIndex, IvIndex and EncLength are read, the same order as
			// in Request.
			enc_header.Crypt();

			// Rejects a header that claims more ciphertext than was received, e.g. EncLength 512
			// with a packet length of 300.
			if (enc_header.EncLength > packet.Length) {
				
				NetworkFacade.Instance.AddEventOnErrorException(null,new Exception(string.Format("[WebRequest], Failed to Decrypt, length error, enc_len {0} / recv_len {1}", enc_header.EncLength, packet.Length)));
				return false;
			}
				
			AESCipher aes 			= null;
			byte[] dec_buffer 	= new byte[enc_header.EncLength];
			try{
				aes = new AESCipher(_key_table[enc_header.KeyIndex], _key_table[enc_header.IvIndex]);
				aes.Decrypt(out dec_buffer, packet.Buffer, (int)packet.ReadPos, (UInt16)packet.Length);
			}catch( Exception e ){
				NetworkFacade.Instance.AddEventOnErrorException( null, new Exception("[WebRequest], Failed to Decrypt", e) );
				return false;
			}
			finally{
				if( null != aes )
					aes.Dispose();
			}
				
			packet.ReadPos += enc_header.EncLength;
			
			decrypted_packet = new JalraZo.Buffer.Packet(dec_buffer);
			// The result is PullHeader's, so a decrypted packet whose header can't be read still
			// counts as a failure even though decrypted_packet is set.
			return decrypted_packet.PullHeader();
		}
    }
}
