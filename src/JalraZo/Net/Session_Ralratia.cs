/*
 * Talks to the Ralratia provider without EncHeader framing: Encrypt sends the packet bytes
 * unchanged, and Decrypt passes the received packet through. Parsing overrides SessionBase's
 * version and splits the received buffer into messages using each message's own header. Each
 * message is queued through NetworkFacade.AddEventOnReceive.
 */
using System;
using System.Net.Sockets;

using JalraZo;
using JalraZo.Buffer;
using JalraZo.Security;

namespace JalraZo.Net
{
    public class Session_Ralratia : SessionBase
    {
        #region constructor
        public Session_Ralratia()
        {

        }
        #endregion

        #region Encrypt
        protected override bool Encrypt(ref Packet packet, out Byte[] send_buffer)
        {
            // Only the bytes from ReadPos for packet.Length are sent, with no header added.
            send_buffer = new Byte[packet.Length];
            try
            {
                Array.Copy(packet.Buffer, packet.ReadPos, send_buffer, 0, packet.Length);
            }
            catch (Exception e)
            {
                NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[Session_Ralratia], Failed to Encrypt", e));
                return false;
            }

            return true;
        }
        #endregion

        #region Decrypt
        protected override bool Decrypt(ref EncHeader enc_header, ref Packet recv_packet, out Packet decrypted_packet)
        {
            decrypted_packet = recv_packet;
            return true;
        }
        #endregion

        #region Parsing
        /// <summary>
        /// Loops while PopRecved finds a complete message; returns false only when an exception
        /// escapes, reporting it first.
        /// </summary>
        protected override bool Parsing(ref Packet packet)
        {
            try
            {
                while (PopRecved(ref packet))
                {
                    // A header with nothing after it is not queued; the next PopRecved then sees
                    // zero bytes and ends the loop.
                    if (0 < packet.Length)
                    {
                        // The copy is queued while the original's ReadPos moves on to the next
                        // message.
                        Packet recved_packet = new Packet(packet);
                        // The skip is Header.Length minus HEADER_SIZE: with a Header.Length of 24
                        // and a HEADER_SIZE of 8, ReadPos advances 16.
                        packet.ReadPos += (UInt32)(packet.Header.Length - Constant.HEADER_SIZE);
						NetworkFacade.Instance.AddEventOnReceive(_network_desc, recved_packet.Header, recved_packet);
					}
                }

                return true;
            }
            catch (Exception e)
            {
                NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[Session_Ralratia] Failed to Encrypt", e));
                return false;
            }
        }

        /// <summary>
        /// Returns true when a header was pulled and the rest of its message fits in the buffer.
        /// Fewer than HEADER_SIZE bytes left ends parsing, and this is reported as an error only
        /// when some bytes remain.
        /// </summary>
        private bool PopRecved(ref Packet packet)
        {
            if (Constant.HEADER_SIZE > packet.Length)
            {
                if (0 != packet.Length)                
                {
                    NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception(String.Format("[Session_Ralratia] Constant.HEADER_SIZE > packet.Length : {0}", packet.Length)));
                }

                return false;
            }

            if (false == packet.PullHeader())
            {
                NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[Session_Ralratia] false == packet.PullHeader()"));
                return false;
            }

            // 패킷 조합이 아직 완료 되지 않았지만~
            if ((UInt32)packet.Header.Length > packet.Length + Constant.HEADER_SIZE)
            {                
                // A message whose declared length exceeds the bytes left plus HEADER_SIZE is
                // reported and stops the parsing loop.
                NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception(String.Format("[Session_Ralratia] Header.Length:{0} > packet.Length : {1}", packet.Header.Length, packet.Length)));
                return false;
            }

            return true;
        }
        #endregion

        #region EncPacketLength
        protected override UInt32 EncPacketLength(ref EncHeader enc_header)
        {
            return enc_header.EncLength;
        }
        #endregion

        #region CheckSequence
        /// <summary>
        /// No sequence numbers are carried, so every header passes.
        /// </summary>
        protected override bool CheckSequence(ref EncHeader enc_header)
        {
            return true;
        }
        #endregion
    }
}
