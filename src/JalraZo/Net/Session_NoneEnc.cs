/*
 * Frames outgoing packets with the same header layout as the encrypting session but leaves the
 * payload as plain bytes. Key index, IV index and sequence number are zero, and the original and
 * encoded lengths are equal. Decrypt only marks the payload's span in the receive buffer, and
 * CheckSequence accepts everything.
 */
using System;
using System.Net.Sockets;

using JalraZo;
using JalraZo.Buffer;
using JalraZo.Security;

namespace JalraZo.Net
{
    public class Session_NoneEnc : SessionBase
    {
        #region constructor
        public Session_NoneEnc()
        {

        }
        #endregion

        #region Encrypt
        protected override bool Encrypt(ref Packet packet, out Byte[] send_buffer)
        {
            EncHeader enc_header = new EncHeader();
            enc_header.OrgLength = (UInt16)packet.Length;
            enc_header.EncLength = (UInt16)packet.Length;
            enc_header.KeyIndex = 0;
            enc_header.IvIndex = 0;
            enc_header.SequenceIndex = 0;

            // The header area is followed by exactly packet.Length payload bytes, taken from
            // ReadPos onward.
            send_buffer = new Byte[Constant.ENC_HEADER_SIZE + enc_header.EncLength];
            try
            {
                Array.Copy(BitConverter.GetBytes(enc_header.OrgLength), 0, send_buffer, 0, 2);
                Array.Copy(BitConverter.GetBytes(enc_header.EncLength), 0, send_buffer, 2, 2);
                Array.Copy(BitConverter.GetBytes(enc_header.KeyIndex), 0, send_buffer, 4, 2);
                Array.Copy(BitConverter.GetBytes(enc_header.IvIndex), 0, send_buffer, 6, 2);
                Array.Copy(BitConverter.GetBytes(enc_header.SequenceIndex), 0, send_buffer, 8, 4);
            }
            catch (Exception e)
            {
                NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[Session_NoneEnc], Failed to Encrypt", e));
                return false;
            }

            try
            {
                Array.Copy(packet.Buffer, packet.ReadPos, send_buffer, Constant.ENC_HEADER_SIZE, packet.Length);
            }
            catch (Exception e)
            {
                NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception(String.Format("[Session_NoneEnc], Failed to Encrypt, packet.buffer:{0}, send_buffer.buffer:{1}", packet.Buffer.Length, send_buffer.Length), e));
                return false;
            }

            return true;
        }
        #endregion

        #region Decrypt
        protected override bool Decrypt(ref EncHeader enc_header, ref Packet recv_packet, out Packet decrypted_packet )
        {
            // The result is built from recv_packet and given a window of EncLength bytes from the
            // current ReadPos. For ReadPos 10 and EncLength 20 it spans 10 to 30, and recv_packet
            // then moves on to 30.
            decrypted_packet = new Packet(recv_packet);
            decrypted_packet.ReadPos = recv_packet.ReadPos;
            decrypted_packet.WritePos = recv_packet.ReadPos + enc_header.EncLength;
            recv_packet.ReadPos += enc_header.EncLength;

            return true;
        }
        #endregion

        #region EncPacketLength
        protected override UInt32 EncPacketLength(ref EncHeader enc_header)
        {
            // The length is read directly, with no XOR.
            return enc_header.EncLength;
        }
        #endregion

        #region CheckSequence
        protected override bool CheckSequence(ref EncHeader enc_header)
        {
            // No sequence numbers are sent, so nothing is checked.
            return true;
        }
        #endregion
    }
}
