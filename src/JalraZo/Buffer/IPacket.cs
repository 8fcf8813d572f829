/*
 * Every packet carries a ushort ID; senders write into a Packet, receivers read from one.
 */
namespace JalraZo.Buffer
{
    public interface IPacket
    {
        ushort PacketID { get; }
    }

    public interface ISendPacket : IPacket
    {
        void WriteTo(Packet packet);
    }

    public interface IReceivePacket : IPacket
    {
        void ReadFrom(Packet packet);
    }
}
