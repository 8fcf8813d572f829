/*
 * Sends packets to one URL over HTTP through Unity's WWW, one request at a time, and hands each
 * decrypted answer to a NetEventDesc. Request encrypts a packet with AES under a key and an IV
 * picked at random from the key table and puts an encryption header in front. It then starts the
 * post at once or queues the bytes. Update must be polled: when the current request is done it
 * Base64-decodes the answer text, decrypts it and dispatches it by packet type, then starts the
 * next queued body. Errors are reported through NetworkFacade rather than thrown, and the
 * in-flight request and the queue each have their own lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalraZo.Buffer;
using JalraZo.Net;
using JalraZo.Security;
using UnityEngine;

namespace JalraZo.Web
{
    public class UnityWebRequest : IWebRequest
    {
        private enum RequestStatus
        {
            None,
            Working,
            End
        }
        
        /// <summary>
        /// Passed unchanged as the first argument of every PacketProcess call made for an answer.
        /// </summary>
        private int _index = -1;

        private string _url = String.Empty;

        private IKeyTable _key_table;

        /// <summary>
        /// The single in-flight request, null when idle; it is replaced under _request_mutex, and
        /// its state alone decides Status.
        /// </summary>
        private WWW _web_reqest;

        private object _request_mutex;

        /// <summary>
        /// Encrypted bodies waiting for the in-flight request to finish, guarded by _queue_mutex;
        /// Update starts at most one per call, in arrival order.
        /// </summary>
        private Queue<byte[]> _request_queue;

        private object _queue_mutex;

        private NetEventDesc _event_desc;
        
        private HttpContentType _content_type;
        
        public UnityWebRequest(IKeyTable key_table, NetEventDesc event_desc, int index, string url, HttpContentType content_type = HttpContentType.Binary)
        {
            _key_table = key_table;

            _event_desc = event_desc;

            _index = index;
            
            _url = url;
            
            _content_type = content_type;

            _request_mutex = new object();
            _request_queue = new Queue<byte[]>();
            _queue_mutex = new object();
        }
        
        /// <summary>
        /// None when there is no request, End once isDone, otherwise Working. A finished request
        /// stays End until Update takes its answer and sets the field to null.
        /// </summary>
        private RequestStatus Status
        {
            get
            {
                lock (_request_mutex)
                {
                    if (_web_reqest == null)
                        return RequestStatus.None;

                    if (_web_reqest.isDone)
                        return RequestStatus.End;


                    return RequestStatus.Working;
                }
            }
        }
        
        public void Update()
        {
            // A finished request is handled first, so the same call can fall through to the idle
            // branch below and start the next queued body.
            if (Status == RequestStatus.End)
            {
                byte[] bytes = null;
                lock (_request_mutex)
                {
                    try
                    {
                        // The answer text must be Base64 of the encrypted frame; if it is not, the
                        // request is dropped and nothing more happens in this call.
                        bytes = System.Convert.FromBase64String(_web_reqest.text);
                    }
                    catch (Exception e)
                    {
                        NetworkFacade.Instance.AddEventOnErrorException(null, new Exception("[UnityWebRequest], Failed to Update, the answer is not Base64", e));
                        _web_reqest = null;
                        return;
                    }
                }

                Packet decrypted_packet;
                // Decrypt has already reported the error; the request is still cleared, since
                // otherwise Status would stay End and every later Update would fail on the same
                // answer.
                if (!Decrypt(bytes, out decrypted_packet))
                {
                    _web_reqest = null;
                    return;
                }
                
                PacketHeader header = decrypted_packet.Header;

                if (_event_desc.Contains(header.Type))
                {
                    // Handler exceptions are caught and reported so the request below is still
                    // cleared and the queue keeps moving.
                    try
                    {
                        _event_desc.PacketProcess(_index, header, decrypted_packet);
                    }
                    catch (Exception e)
                    {
                        NetworkFacade.Instance.AddEventOnErrorException(null, e);
                    }
                }
                else
                {
                    NetworkFacade.Instance.AddEventOnErrorException(null, new Exception(string.Format("[UnityWebRequest], Failed to GlobalPacketProcess, Not Defined PacketType : {0}", header.Type)));
                }

                _web_reqest = null;
            }

            // Runs right after a handled answer as well as on an idle call, and returns early when
            // the queue is empty.
            if (Status == RequestStatus.None)
            {
                byte[] bytes = null;

                lock (_queue_mutex)
                {
                    if (_request_queue.Count == 0)
                        return;

                    bytes = _request_queue.Dequeue();
                }


                lock (_request_mutex)
                {
                    // Json bodies are posted with explicit Content-Type and Content-Length
                    // headers, while Binary ones use WWW's default headers.
                    if (_content_type == HttpContentType.Json)
                    {
                        Hashtable headers = new Hashtable();
                        
                        headers.Add("Content-Type", "application/json");
                        
                        headers.Add("Content-Length", bytes.Length);
                        
                        _web_reqest = new WWW(_url, bytes, headers);
                    }
                    else if ( _content_type == HttpContentType.Binary)
                    {
                        _web_reqest = new WWW(_url, bytes);
                    }
                    
                }
            }
        }

        public bool Request(Packet packet)
        {
            try
            {
                byte[] send_bytes = null;

                #region Encrypt

                // The header records the plain length and two random indices into the key table.
                // With a table of 8 entries, Random.Range(0, 8) yields 0 to 7 for each, and the
                // two indices may be equal.
                EncHeader enc_head = new EncHeader();
                enc_head.OrgLength = (ushort) packet.Length;
                enc_head.KeyIndex = (ushort) UnityEngine.Random.Range(0, _key_table.Length);
                enc_head.IvIndex = (ushort) UnityEngine.Random.Range(0, _key_table.Length);

                packet.Build();

                // The cipher is disposed in finally whether encryption succeeds or throws; on a
                // failure the error is reported and nothing is sent or queued.
                AESCipher cipher = null;

                byte[] encrypt_bytes = null;
                
                try
                {
                    var key = _key_table[enc_head.KeyIndex];
                    
                    var iv = _key_table[enc_head.IvIndex];
                    
                    cipher = new AESCipher(key, iv);
                    
                    cipher.Encrypt(out encrypt_bytes, packet.Buffer, packet.ReadPos, packet.Length);
                }
                catch (Exception e)
                {
                    NetworkFacade.Instance.AddEventOnErrorException(null, new Exception("[UnityWebRequest], Failed to Request", e));

                    return false;
                }
                finally
                {
                    if (cipher != null)
                    {
                        cipher.Dispose();
                    }
                }
                
                // EncLength comes from the actual ciphertext, and Crypt is applied to the header
                // before its fields are copied out, so the bytes sent hold the values as Crypt
                // leaves them.
                enc_head.EncLength = (ushort) encrypt_bytes.Length;
                
                enc_head.Crypt();
                
                // Frame layout: bytes 0-1 OrgLength, 2-3 EncLength, 4-5 KeyIndex, 6-7 IvIndex,
                // 8-11 SequenceIndex, each in BitConverter's machine byte order, then the
                // ciphertext from ENC_HEADER_SIZE on.
                send_bytes = new byte[Constant.ENC_HEADER_SIZE + encrypt_bytes.Length];

                try
                {
                    Array.Copy(BitConverter.GetBytes(enc_head.OrgLength), 0, send_bytes, 0, 2);
                    Array.Copy(BitConverter.GetBytes(enc_head.EncLength), 0, send_bytes, 2, 2);
                    Array.Copy(BitConverter.GetBytes(enc_head.KeyIndex), 0, send_bytes, 4, 2);
                    Array.Copy(BitConverter.GetBytes(enc_head.IvIndex), 0, send_bytes, 6, 2);
                    Array.Copy(BitConverter.GetBytes(enc_head.SequenceIndex), 0, send_bytes, 8, 4);
                }
                catch (Exception e)
                {
                    NetworkFacade.Instance.AddEventOnErrorException(null, new Exception("[UnityWebRequest], Failed to Request",e));

                    return false;
                }

                try
                {
                    encrypt_bytes.CopyTo(send_bytes, Constant.ENC_HEADER_SIZE);
                }
                catch (Exception e)
                {
                    NetworkFacade.Instance.AddEventOnErrorException(null, new Exception("[UnityWebRequest], Failed to Request",e));

                    return false;
                }
                #endregion

                // Only an idle Binary request starts at once: a finished one waits for Update to
                // take its answer, and a Json one is sent by Update with its headers.
                if (Status == RequestStatus.None && _content_type == HttpContentType.Binary)
                {
                    lock (_request_mutex)
                    {
                        _web_reqest = new WWW(_url, send_bytes);
                    }
                }
                else
                {
                    lock (_queue_mutex)
                        _request_queue.Enqueue(send_bytes);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reverses the framing built by Request: parses the encryption header from the start of
        /// the answer, applies Crypt to it, checks the claimed ciphertext length, and decrypts with
        /// the indexed key and IV. Only then does it build a Packet from the plain bytes.
        /// </summary>
        private bool Decrypt(byte[] recv_buffer, out Packet decrypted_packet)
        {
            decrypted_packet = null;

            #region Decrypt

            Packet head_packet = new Packet(recv_buffer);
            EncHeader enc_header = new EncHeader();

            // A malformed or too-short answer is reported together with the received length and
            // rejected.
            if (!enc_header.Parsing(ref head_packet))
            {
                NetworkFacade.Instance.AddEventOnErrorException(null, new Exception("[UnityWebRequest], Failed to Decrypt, enc_header.Parsing, packet.len : " + head_packet.Length));
                return false;
            }

            enc_header.Crypt();
            // Example: a header that claims 48 encrypted bytes when only 32 remain is rejected
            // here, before any decryption is tried.
            if (enc_header.EncLength > head_packet.Length)
            {
                NetworkFacade.Instance.AddEventOnErrorException(null, new Exception(string.Format("[UnityWebRequest], Failed to Decrypt, length error, enc_len {0} / recv_len {1}", enc_header.EncLength, head_packet.Length)));
                return false;
            }

            AESCipher cipher = null;
            byte[] org_bytes = new byte[enc_header.EncLength];

            // Any exception from the table lookups or the cipher is reported and the answer is
            // rejected; the cipher is disposed either way.
            try
            {
                cipher = new AESCipher(_key_table[enc_header.KeyIndex], _key_table[enc_header.IvIndex]);

                cipher.Decrypt(out org_bytes, head_packet.Buffer, (int) head_packet.ReadPos, (ushort) head_packet.Length);
            }
            catch (Exception e)
            {
                NetworkFacade.Instance.AddEventOnErrorException(null, new Exception("[UnityWebRequest], Failed to Decrypt",e));

                return false;
            }
            finally
            {
                if (cipher != null)
                {
                    cipher.Dispose();
                }
            }

            head_packet.ReadPos += enc_header.EncLength;

            decrypted_packet = new Packet(org_bytes);
            // The result of PullHeader becomes Decrypt's result, so a false here also makes Update
            // drop the request.
            return decrypted_packet.PullHeader();

            #endregion
        }
    }
}
