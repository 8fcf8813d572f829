/*
 * The 4-byte header at the front of every packet: [0] Type u16, the CommandID that dispatch
 * looks up; [2] Length u16, the whole packet's size with these 4 bytes counted. Little-endian,
 * as Packet writes everything; Packet.Build writes it and Packet.PullHeader reads it.
 */
namespace JalraZo.Buffer
{
    public struct PacketHeader
    {
        public ushort Type;
        public ushort Length;
    }
}
