/*
 * The 12-byte header in front of every encrypted (or plainly framed) packet, laid out as the
 * sessions and web requests write it by hand with BitConverter (little-endian):
 * [0] OrgLength u16 (the packet before encryption, header included), [2] EncLength u16 (the bytes
 * that follow this header), [4] KeyIndex u16 and [6] IvIndex u16 (indexes into the key table),
 * [8] SequenceIndex i32.
 * Details of the format:
 * - Crypt() masks the header for the wire and unmasks it again: it XORs every field with
 *   Constant.XOR_KEY (0xA8), as Session_Enc.EncPacketLength expects of EncLength (it reads
 *   EncLength ^ 0xA8 off a header not yet unmasked).
 *   XOR undoes itself, so the sender and the receiver both call Crypt() once.
 * - Parsing(ref packet) reads the 12 bytes at ReadPos and moves ReadPos past them, so that the
 *   encrypted bytes start at ReadPos; with fewer than 12 bytes buffered it reads nothing and
 *   returns false.
 */
using JalraZo.Net;

namespace JalraZo.Buffer
{
    public struct EncHeader
    {
        public ushort OrgLength;
        public ushort EncLength;
        public ushort KeyIndex;
        public ushort IvIndex;
        public int SequenceIndex;

        public void Crypt()
        {
            OrgLength ^= Constant.XOR_KEY;
            EncLength ^= Constant.XOR_KEY;
            KeyIndex ^= Constant.XOR_KEY;
            IvIndex ^= Constant.XOR_KEY;
            SequenceIndex ^= Constant.XOR_KEY;
        }

        public bool Parsing(ref Packet packet)
        {
            if (Constant.ENC_HEADER_SIZE > packet.Length)
                return false;

            OrgLength = packet.ReadUShort();
            EncLength = packet.ReadUShort();
            KeyIndex = packet.ReadUShort();
            IvIndex = packet.ReadUShort();
            SequenceIndex = packet.ReadInt();
            return true;
        }
    }
}
