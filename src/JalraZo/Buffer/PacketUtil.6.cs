namespace JalraZo.Buffer
{
    using System;
    using System.Collections.Generic;

    public static partial class PacketUtil
    {
        public static void WriteTable_BB(ICollection<KeyValuePair<Guid, ulong>> table, Packet packet)
        {
            packet.Write(table.Count);
            foreach(KeyValuePair<Guid, ulong> kvp in table)
            {
                packet.Write(kvp.Key);
                packet.Write(kvp.Value);
            }
        }

        public static void WriteTable_BB(ICollection<KeyValuePair<Guid, float>> table, Packet packet)
        {
            packet.Write(table.Count);
            foreach(KeyValuePair<Guid, float> kvp in table)
            {
                packet.Write(kvp.Key);
                packet.Write(kvp.Value);
            }
        }

        public static void WriteTable_BB(ICollection<KeyValuePair<Guid, double>> table, Packet packet)
        {
            packet.Write(table.Count);
            foreach(KeyValuePair<Guid, double> kvp in table)
            {
                packet.Write(kvp.Key);
                packet.Write(kvp.Value);
            }
        }

        public static void WriteTable_BB(ICollection<KeyValuePair<Guid, char>> table, Packet packet)
        {
            packet.Write(table.Count);
            foreach(KeyValuePair<Guid, char> kvp in table)
            {
                packet.Write(kvp.Key);
                packet.Write(kvp.Value);
            }
        }

        public static void WriteTable_BB(ICollection<KeyValuePair<Guid, string>> table, Packet packet)
        {
            packet.Write(table.Count);
            foreach(KeyValuePair<Guid, string> kvp in table)
            {
                packet.Write(kvp.Key);
                packet.Write(kvp.Value);
            }
        }

        public static void WriteTable_BB(ICollection<KeyValuePair<Guid, bool>> table, Packet packet)
        {
            packet.Write(table.Count);
            foreach(KeyValuePair<Guid, bool> kvp in table)
            {
                packet.Write(kvp.Key);
                packet.Write(kvp.Value);
            }
        }

        public static void WriteTable_BB(ICollection<KeyValuePair<Guid, Guid>> table, Packet packet)
        {
            packet.Write(table.Count);
            foreach(KeyValuePair<Guid, Guid> kvp in table)
            {
                packet.Write(kvp.Key);
                packet.Write(kvp.Value);
            }
        }
    }
}
