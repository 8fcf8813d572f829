/*
 * Encrypts each outgoing packet with AES, using a key and IV picked at random from the shared key
 * table. It prefixes a header carrying both lengths, both table indices and a send sequence
 * number, and reverses this on receipt. Encrypt and Decrypt are the SessionBase hooks.
 * CheckSequence requires received sequence numbers in strict order, using a counter separate from
 * the send counter.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Text;

using JalraZo;
using JalraZo.Buffer;
using JalraZo.Security;

namespace JalraZo.Net
{
    public class Session_Enc : SessionBase
    {
        #region vars
        /// <summary>
        /// Send counter written into each outgoing header.
        /// </summary>
        private Int32 _sequence_index = 0;
        /// <summary>
        /// Next sequence number expected from the peer; it advances only when a received header
        /// matches it.
        /// </summary>
        private Int32 _recv_sequence_index = 0;
        private Random _random = new Random();
        #endregion

        #region constructor
        public Session_Enc()
        {

        }
        #endregion

        #region Encrypt
        protected override bool Encrypt(ref Packet packet, out Byte[] send_buffer)
        {
            send_buffer = null;

            EncHeader enc_header = new EncHeader();
            enc_header.OrgLength = (UInt16)packet.Length;
            // Random.Next's upper bound is exclusive, so each index lies in 0 to Length minus 1;
            // key and IV are drawn independently and may be the same entry.
            enc_header.KeyIndex = (UInt16)_random.Next(0, _key_table.Length);
            enc_header.IvIndex = (UInt16)_random.Next(0, _key_table.Length);

            AESCipher enc_cipher = null;
            Byte[] enc_data = null;
            try
            {
                enc_cipher = new AESCipher(_key_table[enc_header.KeyIndex], _key_table[enc_header.IvIndex]);
                enc_cipher.Encrypt(out enc_data, packet.Buffer, packet.ReadPos, packet.Length);
            }
            catch (Exception e)
            {
                NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[Session_Enc], Failed to Encrypt", e));
                return false;
            }
            finally
            {
                // The cipher is disposed whether encryption succeeded or threw, before either
                // return path continues.
                if (null != enc_cipher)
                {
                    enc_cipher.Dispose();
                    enc_cipher = null;
                }
            }

            // The header takes the current counter, then the counter advances, so the first packet
            // carries 0 and the second 1.
            enc_header.SequenceIndex = _sequence_index;
            System.Threading.Interlocked.Increment(ref _sequence_index);
            enc_header.EncLength = (UInt16)enc_data.Length;

            // Crypt runs after every field is filled, so the transformed header is what gets
            // serialized; Decrypt calls the same method first on a received header.
            enc_header.Crypt();

            send_buffer = new Byte[Constant.ENC_HEADER_SIZE + enc_data.Length];
            try
            {
                // Fields are written in host byte order at offsets 0, 2, 4, 6 and 8, the last four
                // bytes wide; the ciphertext follows at ENC_HEADER_SIZE.
                Array.Copy(BitConverter.GetBytes(enc_header.OrgLength), 0, send_buffer, 0, 2);
                Array.Copy(BitConverter.GetBytes(enc_header.EncLength), 0, send_buffer, 2, 2);
                Array.Copy(BitConverter.GetBytes(enc_header.KeyIndex), 0, send_buffer, 4, 2);
                Array.Copy(BitConverter.GetBytes(enc_header.IvIndex), 0, send_buffer, 6, 2);
                Array.Copy(BitConverter.GetBytes(enc_header.SequenceIndex), 0, send_buffer, 8, 4);
            }
            catch (Exception e)
            {                
                NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[Session_Enc], Failed to Encrypt", e));
                return false;
            }

            try
            {
                enc_data.CopyTo(send_buffer, Constant.ENC_HEADER_SIZE);
            }
            catch (Exception e)
            {                
                NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[Session_Enc], Failed to Encrypt", e));
                return false;
            }

            return true;
        }
        #endregion

        #region Decrypt
        protected override bool Decrypt(ref EncHeader enc_header, ref Packet recv_packet, out Packet decrypted_packet)
        {
            decrypted_packet = null;
            // Applied before KeyIndex, IvIndex and EncLength are read below, matching the Crypt
            // call in Encrypt.
            enc_header.Crypt();

            AESCipher enc_cipher = null;
            Byte[] enc_data = new Byte[enc_header.EncLength];
            try
            {
                enc_cipher = new AESCipher(_key_table[enc_header.KeyIndex], _key_table[enc_header.IvIndex]);
                enc_cipher.Decrypt(out enc_data, recv_packet.Buffer, (int)recv_packet.ReadPos, enc_header.EncLength);
            }
            catch (Exception e)
            {                
                NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[Session_Enc], Failed to Decrypt", e));
                return false;
            }
            finally
            {
                if (null != enc_cipher)
                {
                    enc_cipher.Dispose();
                    enc_cipher = null;
                }
            }

            // ReadPos moves past the ciphertext only after a successful decrypt; on failure it
            // stays where it was.
            recv_packet.ReadPos += enc_header.EncLength;
            // The plaintext gets its own Packet built from the cipher output, separate from the
            // receive buffer.
            decrypted_packet = new Packet(enc_data);

            return true;
        }
        #endregion

        #region EncPacketLength
        protected override UInt32 EncPacketLength(ref EncHeader enc_header)
        {
            // Unlike the other two sessions, this one recovers the length by XOR with
            // Constant.XOR_KEY instead of returning the field as is.
            return (UInt32)enc_header.EncLength ^ (UInt32)Constant.XOR_KEY;
        }
        #endregion

        #region CheckSequence
        /// <summary>
        /// A match advances the expected number by one. A repeated, skipped or reordered number
        /// returns false and leaves the counter unchanged, so later packets are still compared with
        /// the same expected value.
        /// </summary>
        protected override bool CheckSequence(ref EncHeader enc_header)
        {
            if (_recv_sequence_index == enc_header.SequenceIndex)
            {
                try
                {
                    System.Threading.Interlocked.Increment(ref _recv_sequence_index);
                }
                catch (Exception e)
                {
                    NetworkFacade.Instance.AddEventOnErrorException(_network_desc, new Exception("[Session_Enc], Failed to CheckSequence", e));
                    return false;
                }

                return true;
            }

            return false;
        }
        #endregion
    }
}
