/*
 * Moves collections between memory and a Packet using one layout: an int count, then each item in
 * enumeration order, and for tables each key directly followed by its value. Every Read method
 * clears its target, reads the count, then reads and adds exactly that many items. A read only
 * round-trips when it runs at the same point in the packet as the Write overload with the same
 * element, key and value types. Primitive items go through Packet's typed Read and Write members.
 * Message objects fill themselves through IReceivePacket.ReadFrom and emit themselves through
 * ISendPacket.WriteTo. The overload is picked at compile time from the collection's static type.
 */
namespace JalraZo.Buffer
{    
    using System;
    using System.Collections.Generic;

    static public partial class PacketUtil
    {
        #region  1 array
        /// <summary>
        /// Replaces the list's contents with the next count-prefixed run of bytes, so pass a
        /// collection whose old contents may be lost; pairs with the byte overload of WriteArray_B.
        /// </summary>
        static public void ReadArray_B(
            ICollection<byte> list,
            Packet packet)
        {
            // Clearing happens before any read, so if a later read fails the list holds only the
            // items added so far, not its previous contents.
            list.Clear();
            // The count is a signed int; zero or any negative value makes the loop run no times
            // and leaves the list empty.
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; i++)
            {
                // Each read advances the packet, so the loop always consumes COUNT items from the
                // packet whatever the collection does with them.
                byte value = packet.ReadByte();
                // Add goes through ICollection, so the target's own rules apply: a HashSet<byte>
                // fed 3, 3, 5 consumes three bytes but ends with two items.
                list.Add(value);
            }
        }
        /// <summary>
        /// Same layout as the byte reader with signed items; it lines up with the packet only when
        /// the writer used the sbyte overload of WriteArray_B.
        /// </summary>
        static public void ReadArray_B(
            ICollection<sbyte> list,
            Packet packet)
        {
            list.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; i++)
            {
                sbyte value = packet.ReadSByte();
                list.Add(value);
            }
        }
        /// <summary>
        /// Reads 16-bit signed items after the int count; pairs with the short overload of
        /// WriteArray_B.
        /// </summary>
        static public void ReadArray_B(
            ICollection<short> list,
            Packet packet)
        {
            list.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; i++)
            {
                short value = packet.ReadShort();
                list.Add(value);
            }
        }
        /// <summary>
        /// Unsigned 16-bit counterpart of the short reader, reading each item with ReadUShort.
        /// </summary>
        static public void ReadArray_B(
            ICollection<ushort> list,
            Packet packet)
        {
            list.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; i++)
            {
                ushort value = packet.ReadUShort();
                list.Add(value);
            }
        }
        /// <summary>
        /// For int lists the count and every item share ReadInt, so a written list {7, 9} comes
        /// back as the sequence 2, 7, 9, read as count 2 followed by 7 and 9.
        /// </summary>
        static public void ReadArray_B(
            ICollection<int> list,
            Packet packet)
        {
            list.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; i++)
            {
                int value = packet.ReadInt();
                list.Add(value);
            }
        }
        /// <summary>
        /// Items are read with ReadUInt, while the count in front of them is still a signed int.
        /// </summary>
        static public void ReadArray_B(
            ICollection<uint> list,
            Packet packet)
        {
            list.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; i++)
            {
                uint value = packet.ReadUInt();
                list.Add(value);
            }
        }
        /// <summary>
        /// Each float is taken as ReadFloat returns it and added without conversion.
        /// </summary>
        static public void ReadArray_B(
            ICollection<System.Single> list,
            Packet packet)
        {
            list.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; i++)
            {
                System.Single value = packet.ReadFloat();
                list.Add(value);
            }
        }
        /// <summary>
        /// Double-precision counterpart of the float reader; pairs with the double overload of
        /// WriteArray_B.
        /// </summary>
        static public void ReadArray_B(
            ICollection<System.Double> list,
            Packet packet)
        {
            list.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; i++)
            {
                System.Double value = packet.ReadDouble();
                list.Add(value);
            }
        }
        /// <summary>
        /// Reads one ReadBool result per item after the count.
        /// </summary>
        static public void ReadArray_B(
            ICollection<bool> list,
            Packet packet)
        {
            list.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; i++)
            {
                bool value = packet.ReadBool();
                list.Add(value);
            }
        }
        /// <summary>
        /// Characters arrive one ReadChar call at a time, so a character list is kept apart from a
        /// single string written with Packet.Write(string).
        /// </summary>
        static public void ReadArray_B(
            ICollection<char> list,
            Packet packet)
        {
            list.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; i++)
            {
                char value = packet.ReadChar();
                list.Add(value);
            }
        }
        /// <summary>
        /// Each string is added in read order; whether duplicates survive depends on the collection
        /// passed in.
        /// </summary>
        static public void ReadArray_B(
            ICollection<string> list,
            Packet packet)
        {
            list.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; i++)
            {
                string value = packet.ReadString();
                list.Add(value);
            }
        }
        /// <summary>
        /// Reads ReadGuid items; a HashSet&lt;Guid&gt; target collapses repeated identifiers, while
        /// a List keeps every one.
        /// </summary>
        static public void ReadArray_B(
            ICollection<Guid> list,
            Packet packet)
        {
            list.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; i++)
            {
                Guid value = packet.ReadGuid();
                list.Add(value);
            }
        }
        /// <summary>
        /// Enumeration order becomes wire order: index order for a List, and whatever order the
        /// collection yields for sets or dictionaries.
        /// </summary>
        static public void WriteArray_B(
            ICollection<byte> list,
            Packet packet)
        {
            // The count goes first so the reader knows how many items follow before seeing any; an
            // empty list writes only the count 0.
            packet.Write(list.Count);
            foreach(byte value in list)
            {
                // Overload resolution picks Packet.Write for byte from the loop variable's static
                // type, which is what lines this up with ReadByte on the reading side.
                packet.Write(value);
            }
        }
        /// <summary>
        /// Writes the count and then each sbyte through the sbyte Write overload; read back with
        /// the sbyte ReadArray_B.
        /// </summary>
        static public void WriteArray_B(
            ICollection<sbyte> list,
            Packet packet)
        {
            packet.Write(list.Count);
            foreach(sbyte value in list)
            {
                packet.Write(value);
            }
        }
        /// <summary>
        /// Writes short items after an int count; the matching reader is the short overload of
        /// ReadArray_B.
        /// </summary>
        static public void WriteArray_B(
            ICollection<short> list,
            Packet packet)
        {
            packet.Write(list.Count);
            foreach(short value in list)
            {
                packet.Write(value);
            }
        }
        /// <summary>
        /// Unsigned 16-bit writer; each item goes through the ushort Write overload that ReadUShort
        /// expects.
        /// </summary>
        static public void WriteArray_B(
            ICollection<ushort> list,
            Packet packet)
        {
            packet.Write(list.Count);
            foreach(ushort value in list)
            {
                packet.Write(value);
            }
        }
        /// <summary>
        /// Count and items go through the same int Write overload, so {7, 9} is written as 2, 7, 9.
        /// </summary>
        static public void WriteArray_B(
            ICollection<int> list,
            Packet packet)
        {
            packet.Write(list.Count);
            foreach(int value in list)
            {
                packet.Write(value);
            }
        }
        /// <summary>
        /// Only the items are unsigned; list.Count is still written as a signed int.
        /// </summary>
        static public void WriteArray_B(
            ICollection<uint> list,
            Packet packet)
        {
            packet.Write(list.Count);
            foreach(uint value in list)
            {
                packet.Write(value);
            }
        }
        /// <summary>
        /// Floats are written as given, with no rounding or conversion here.
        /// </summary>
        static public void WriteArray_B(
            ICollection<System.Single> list,
            Packet packet)
        {
            packet.Write(list.Count);
            foreach(System.Single value in list)
            {
                packet.Write(value);
            }
        }
        /// <summary>
        /// Writes the count and then each double; read back by the double overload of ReadArray_B.
        /// </summary>
        static public void WriteArray_B(
            ICollection<System.Double> list,
            Packet packet)
        {
            packet.Write(list.Count);
            foreach(System.Double value in list)
            {
                packet.Write(value);
            }
        }
        /// <summary>
        /// One bool Write call per item after the count.
        /// </summary>
        static public void WriteArray_B(
            ICollection<bool> list,
            Packet packet)
        {
            packet.Write(list.Count);
            foreach(bool value in list)
            {
                packet.Write(value);
            }
        }
        /// <summary>
        /// Each char is written on its own through the char Write overload, matching ReadChar per
        /// item on the reading side.
        /// </summary>
        static public void WriteArray_B(
            ICollection<char> list,
            Packet packet)
        {
            packet.Write(list.Count);
            foreach(char value in list)
            {
                packet.Write(value);
            }
        }
        /// <summary>
        /// Strings are written one by one after the count; the reader rebuilds them with ReadString
        /// in the same order.
        /// </summary>
        static public void WriteArray_B(
            ICollection<string> list,
            Packet packet)
        {
            packet.Write(list.Count);
            foreach(string value in list)
            {
                packet.Write(value);
            }
        }
        /// <summary>
        /// Identifiers are written in the collection's enumeration order, which the Guid reader
        /// reproduces when it adds them.
        /// </summary>
        static public void WriteArray_B(
            ICollection<Guid> list,
            Packet packet)
        {
            packet.Write(list.Count);
            foreach(Guid value in list)
            {
                packet.Write(value);
            }
        }
        #endregion
        #region  1 array
        /// <summary>
        /// Builds each item with new T() and lets it fill itself from the packet, so T needs a
        /// public parameterless constructor and an IReceivePacket implementation.
        /// </summary>
        static public void ReadArray_C<T>(
            ICollection<T> list,
            Packet packet)
            where T : IReceivePacket, new()
        {
            // Discards previous items first, so a list read twice holds only the second packet's
            // items.
            list.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                // A fresh instance each pass keeps the items distinct; reusing one reference-type
                // instance would fill the list with the same object repeated.
                var value = new T();
                // ReadFrom has to consume exactly what the matching WriteTo produced; reading more
                // or less shifts every later item and the rest of the packet.
                value.ReadFrom(packet);
                list.Add(value);
            }
        }
        /// <summary>
        /// No per-item length is written, only the count and each item's own WriteTo output, so the
        /// reader depends on each ReadFrom stopping exactly where its item ends.
        /// </summary>
        static public void WriteArray_C<T>(
            ICollection<T> list,
            Packet packet)
            where T : ISendPacket, new()
        {
            packet.Write(list.Count);
            foreach(var value in list)
            {
                // A null reference item throws NullReferenceException here, after the count and
                // the earlier items have already been written to the packet.
                value.WriteTo(packet);
            }
        }
        #endregion

        #region 1 table
        /// <summary>
        /// Reads pairs whose key is a primitive and whose value is a message object, key first;
        /// pairs with the byte-key WriteTable_BC.
        /// </summary>
        static public void ReadTable_BC<T_VALUE>(
            ICollection<KeyValuePair<byte, T_VALUE>> table,
            Packet packet)
            where T_VALUE : IReceivePacket, new()
        {
            // Clears the table, so any entries not present in the packet are lost.
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                // The key must be read before the value because WriteTable_BC writes each key
                // directly ahead of its value.
                byte key = packet.ReadByte();
                var val = new T_VALUE();
                val.ReadFrom(packet);
                // For a Dictionary target, ICollection Add throws ArgumentException on a duplicate
                // key and stops the read with earlier pairs kept, while a List of pairs keeps
                // duplicates.
                table.Add(new KeyValuePair<byte, T_VALUE>(key, val));
            }
        }
        /// <summary>
        /// Signed-byte keys, otherwise the same per-pair order as the byte-key reader.
        /// </summary>
        static public void ReadTable_BC<T_VALUE>(
            ICollection<KeyValuePair<sbyte, T_VALUE>> table,
            Packet packet)
            where T_VALUE : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                sbyte key = packet.ReadSByte();
                var val = new T_VALUE();
                val.ReadFrom(packet);
                table.Add(new KeyValuePair<sbyte, T_VALUE>(key, val));
            }
        }
        /// <summary>
        /// Reads each short key with ReadShort and then constructs and fills its value object.
        /// </summary>
        static public void ReadTable_BC<T_VALUE>(
            ICollection<KeyValuePair<short, T_VALUE>> table,
            Packet packet)
            where T_VALUE : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                short key = packet.ReadShort();
                var val = new T_VALUE();
                val.ReadFrom(packet);
                table.Add(new KeyValuePair<short, T_VALUE>(key, val));
            }
        }
        /// <summary>
        /// Unsigned 16-bit keys; each value object is created after its key has been read.
        /// </summary>
        static public void ReadTable_BC<T_VALUE>(
            ICollection<KeyValuePair<ushort, T_VALUE>> table,
            Packet packet)
            where T_VALUE : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                ushort key = packet.ReadUShort();
                var val = new T_VALUE();
                val.ReadFrom(packet);
                table.Add(new KeyValuePair<ushort, T_VALUE>(key, val));
            }
        }
        /// <summary>
        /// The count and each key both come through ReadInt, so a single entry keyed 4 reads as 1,
        /// then 4, then the value's own bytes.
        /// </summary>
        static public void ReadTable_BC<T_VALUE>(
            ICollection<KeyValuePair<int, T_VALUE>> table,
            Packet packet)
            where T_VALUE : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                int key = packet.ReadInt();
                var val = new T_VALUE();
                val.ReadFrom(packet);
                table.Add(new KeyValuePair<int, T_VALUE>(key, val));
            }
        }
        /// <summary>
        /// Keys come from ReadUInt, while the count stays a signed int.
        /// </summary>
        static public void ReadTable_BC<T_VALUE>(
            ICollection<KeyValuePair<uint, T_VALUE>> table,
            Packet packet)
            where T_VALUE : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                uint key = packet.ReadUInt();
                var val = new T_VALUE();
                val.ReadFrom(packet);
                table.Add(new KeyValuePair<uint, T_VALUE>(key, val));
            }
        }
        /// <summary>
        /// 64-bit signed keys read with ReadLong ahead of each value.
        /// </summary>
        static public void ReadTable_BC<T_VALUE>(
            ICollection<KeyValuePair<long, T_VALUE>> table,
            Packet packet)
            where T_VALUE : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                long key = packet.ReadLong();
                var val = new T_VALUE();
                val.ReadFrom(packet);
                table.Add(new KeyValuePair<long, T_VALUE>(key, val));
            }
        }
        /// <summary>
        /// Each key is read with ReadULong before its value object is constructed and filled.
        /// </summary>
        static public void ReadTable_BC<T_VALUE>(
            ICollection<KeyValuePair<ulong, T_VALUE>> table,
            Packet packet)
            where T_VALUE : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                ulong key = packet.ReadULong();
                var val = new T_VALUE();
                val.ReadFrom(packet);
                table.Add(new KeyValuePair<ulong, T_VALUE>(key, val));
            }
        }
        /// <summary>
        /// String keys are compared by the target's own comparer, so a case-insensitive Dictionary
        /// given "a" and "A" throws on the second pair.
        /// </summary>
        static public void ReadTable_BC<T_VALUE>(
            ICollection<KeyValuePair<string, T_VALUE>> table,
            Packet packet)
            where T_VALUE : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                string key = packet.ReadString();
                var val = new T_VALUE();
                val.ReadFrom(packet);
                table.Add(new KeyValuePair<string, T_VALUE>(key, val));
            }
        }
        /// <summary>
        /// Guid keys, each followed by its value's ReadFrom data.
        /// </summary>
        static public void ReadTable_BC<T_VALUE>(
            ICollection<KeyValuePair<System.Guid, T_VALUE>> table,
            Packet packet)
            where T_VALUE : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                System.Guid key = packet.ReadGuid();
                var val = new T_VALUE();
                val.ReadFrom(packet);
                table.Add(new KeyValuePair<System.Guid, T_VALUE>(key, val));
            }
        }
        /// <summary>
        /// Writes the count, then for each pair the key followed by the value's WriteTo output; the
        /// byte-key ReadTable_BC reads it back.
        /// </summary>
        static public void WriteTable_BC<T_VALUE>(
            ICollection<KeyValuePair<byte, T_VALUE>> table,
            Packet packet)
            where T_VALUE : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                // Key before value mirrors the reader, which must know the key before it creates
                // the value object.
                packet.Write(kvp.Key);
                // A null reference value throws here, leaving the count and earlier pairs already
                // written.
                kvp.Value.WriteTo(packet);
            }
        }
        /// <summary>
        /// Signed-byte keys, with the same count-then-pairs layout.
        /// </summary>
        static public void WriteTable_BC<T_VALUE>(
            ICollection<KeyValuePair<sbyte, T_VALUE>> table,
            Packet packet)
            where T_VALUE : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                packet.Write(kvp.Key);
                kvp.Value.WriteTo(packet);
            }
        }
        /// <summary>
        /// Writes each short key through the short Write overload that ReadShort expects.
        /// </summary>
        static public void WriteTable_BC<T_VALUE>(
            ICollection<KeyValuePair<short, T_VALUE>> table,
            Packet packet)
            where T_VALUE : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                packet.Write(kvp.Key);
                kvp.Value.WriteTo(packet);
            }
        }
        /// <summary>
        /// Writes each ushort key ahead of its value; read back by the ushort-key ReadTable_BC.
        /// </summary>
        static public void WriteTable_BC<T_VALUE>(
            ICollection<KeyValuePair<ushort, T_VALUE>> table,
            Packet packet)
            where T_VALUE : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                packet.Write(kvp.Key);
                kvp.Value.WriteTo(packet);
            }
        }
        /// <summary>
        /// Count and keys share the int Write overload, so the keys are indistinguishable from the
        /// count by type alone and only position separates them.
        /// </summary>
        static public void WriteTable_BC<T_VALUE>(
            ICollection<KeyValuePair<int, T_VALUE>> table,
            Packet packet)
            where T_VALUE : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                packet.Write(kvp.Key);
                kvp.Value.WriteTo(packet);
            }
        }
        /// <summary>
        /// Keys are unsigned 32-bit and the count is signed.
        /// </summary>
        static public void WriteTable_BC<T_VALUE>(
            ICollection<KeyValuePair<uint, T_VALUE>> table,
            Packet packet)
            where T_VALUE : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                packet.Write(kvp.Key);
                kvp.Value.WriteTo(packet);
            }
        }
        /// <summary>
        /// Writes each long key ahead of its value; read back by the long-key ReadTable_BC.
        /// </summary>
        static public void WriteTable_BC<T_VALUE>(
            ICollection<KeyValuePair<long, T_VALUE>> table,
            Packet packet)
            where T_VALUE : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                packet.Write(kvp.Key);
                kvp.Value.WriteTo(packet);
            }
        }
        static public void WriteTable_BC<T_VALUE>(
            ICollection<KeyValuePair<ulong, T_VALUE>> table,
            Packet packet)
            where T_VALUE : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                packet.Write(kvp.Key);
                kvp.Value.WriteTo(packet);
            }
        }
        /// <summary>
        /// Writes each string key before its value, in the collection's enumeration order.
        /// </summary>
        static public void WriteTable_BC<T_VALUE>(
            ICollection<KeyValuePair<string, T_VALUE>> table,
            Packet packet)
            where T_VALUE : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                packet.Write(kvp.Key);
                kvp.Value.WriteTo(packet);
            }
        }
        /// <summary>
        /// Writes each Guid key ahead of the value's WriteTo output.
        /// </summary>
        static public void WriteTable_BC<T_VALUE>(
            ICollection<KeyValuePair<System.Guid, T_VALUE>> table,
            Packet packet)
            where T_VALUE : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                packet.Write(kvp.Key);
                kvp.Value.WriteTo(packet);
            }
        }
        #endregion
        
        #region 1 table
        /// <summary>
        /// The reverse pairing of ReadTable_BC: the key is a message object and the value a
        /// primitive, with the key read first.
        /// </summary>
        static public void ReadTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, byte>> table,
            Packet packet)
            where T_KEY : IReceivePacket, new()
        {
            // Clearing first means a partial read leaves only the pairs decoded before the
            // failure.
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                // For a Dictionary target, duplicate detection uses T_KEY's Equals and
                // GetHashCode; a class that doesn't override them compares by reference, so fresh
                // instances never collide.
                var key = new T_KEY();
                // The key's ReadFrom must stop exactly where the value begins, because the value
                // is read straight after it.
                key.ReadFrom(packet);
                // Byte values are read only after the key object has filled itself.
                byte val = packet.ReadByte();
                table.Add(new KeyValuePair<T_KEY, byte>(key, val));
            }
        }
        /// <summary>
        /// Signed-byte values, with the same order of key object then value.
        /// </summary>
        static public void ReadTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, sbyte>> table,
            Packet packet)
            where T_KEY : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                var key = new T_KEY();
                key.ReadFrom(packet);
                sbyte val = packet.ReadSByte();
                table.Add(new KeyValuePair<T_KEY, sbyte>(key, val));
            }
        }
        /// <summary>
        /// Reads short values after each key object.
        /// </summary>
        static public void ReadTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, short>> table,
            Packet packet)
            where T_KEY : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                var key = new T_KEY();
                key.ReadFrom(packet);
                short val = packet.ReadShort();
                table.Add(new KeyValuePair<T_KEY, short>(key, val));
            }
        }
        /// <summary>
        /// Reads ushort values after each key object.
        /// </summary>
        static public void ReadTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, ushort>> table,
            Packet packet)
            where T_KEY : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                var key = new T_KEY();
                key.ReadFrom(packet);
                ushort val = packet.ReadUShort();
                table.Add(new KeyValuePair<T_KEY, ushort>(key, val));
            }
        }
        /// <summary>
        /// Each int value follows its key's ReadFrom data; the int count only appears once, at the
        /// start.
        /// </summary>
        static public void ReadTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, int>> table,
            Packet packet)
            where T_KEY : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                var key = new T_KEY();
                key.ReadFrom(packet);
                int val = packet.ReadInt();
                table.Add(new KeyValuePair<T_KEY, int>(key, val));
            }
        }
        /// <summary>
        /// Reads each value with ReadUInt after the key object has filled itself.
        /// </summary>
        static public void ReadTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, uint>> table,
            Packet packet)
            where T_KEY : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                var key = new T_KEY();
                key.ReadFrom(packet);
                uint val = packet.ReadUInt();
                table.Add(new KeyValuePair<T_KEY, uint>(key, val));
            }
        }
        /// <summary>
        /// 64-bit signed values, each read with ReadLong after its key object.
        /// </summary>
        static public void ReadTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, long>> table,
            Packet packet)
            where T_KEY : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                var key = new T_KEY();
                key.ReadFrom(packet);
                long val = packet.ReadLong();
                table.Add(new KeyValuePair<T_KEY, long>(key, val));
            }
        }
        /// <summary>
        /// Each value is read with ReadULong after its key object.
        /// </summary>
        static public void ReadTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, ulong>> table,
            Packet packet)
            where T_KEY : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                var key = new T_KEY();
                key.ReadFrom(packet);
                ulong val = packet.ReadULong();
                table.Add(new KeyValuePair<T_KEY, ulong>(key, val));
            }
        }
        /// <summary>
        /// String values follow each key object in the stream.
        /// </summary>
        static public void ReadTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, string>> table,
            Packet packet)
            where T_KEY : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                var key = new T_KEY();
                key.ReadFrom(packet);
                string val = packet.ReadString();
                table.Add(new KeyValuePair<T_KEY, string>(key, val));
            }
        }
        /// <summary>
        /// Guid values follow each key object in the stream.
        /// </summary>
        static public void ReadTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, System.Guid>> table,
            Packet packet)
            where T_KEY : IReceivePacket, new()
        {
            table.Clear();
            int COUNT = packet.ReadInt();
            for(int i = 0; i < COUNT; ++i)
            {
                var key = new T_KEY();
                key.ReadFrom(packet);
                System.Guid val = packet.ReadGuid();
                table.Add(new KeyValuePair<T_KEY, System.Guid>(key, val));
            }
        }
        /// <summary>
        /// Writes the count, then each key's WriteTo output followed by its byte value; the
        /// byte-value ReadTable_CB reads it back.
        /// </summary>
        static public void WriteTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, byte>> table,
            Packet packet)
            where T_KEY : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                // The key object is written first, matching ReadTable_CB, which fills the key
                // before reading the primitive value.
                kvp.Key.WriteTo(packet);
                // The value's static type picks the Write overload, so the byte value here lines
                // up with ReadByte on the reader.
                packet.Write(kvp.Value);
            }
        }
        /// <summary>
        /// Signed-byte values after each key object.
        /// </summary>
        static public void WriteTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, sbyte>> table,
            Packet packet)
            where T_KEY : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                kvp.Key.WriteTo(packet);
                packet.Write(kvp.Value);
            }
        }
        /// <summary>
        /// Writes short values after each key object.
        /// </summary>
        static public void WriteTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, short>> table,
            Packet packet)
            where T_KEY : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                kvp.Key.WriteTo(packet);
                packet.Write(kvp.Value);
            }
        }
        /// <summary>
        /// Writes ushort values after each key object.
        /// </summary>
        static public void WriteTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, ushort>> table,
            Packet packet)
            where T_KEY : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                kvp.Key.WriteTo(packet);
                packet.Write(kvp.Value);
            }
        }
        /// <summary>
        /// Writes each key object and then its int value; read back by the int-value ReadTable_CB.
        /// </summary>
        static public void WriteTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, int>> table,
            Packet packet)
            where T_KEY : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                kvp.Key.WriteTo(packet);
                packet.Write(kvp.Value);
            }
        }
        /// <summary>
        /// Unsigned 32-bit values after each key object.
        /// </summary>
        static public void WriteTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, uint>> table,
            Packet packet)
            where T_KEY : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                kvp.Key.WriteTo(packet);
                packet.Write(kvp.Value);
            }
        }
        /// <summary>
        /// Writes each key object followed by its long value, matching the long-value ReadTable_CB.
        /// </summary>
        static public void WriteTable_CB<T_KEY>(
            ICollection<KeyValuePair<T_KEY, long>> table,
            Packet packet)
            where T_KEY : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(var kvp in table)
            {
                kvp.Key.WriteTo(packet);
                packet.Write(kvp.Value);
            }
        }
        public static void WriteTable_CB<T_KEY>(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T_KEY, ulong>> table, Packet packet) where T_KEY : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(System.Collections.Generic.KeyValuePair<T_KEY, ulong> pair in table)
            {
                pair.Key.WriteTo(packet);
                packet.Write(pair.Value);
            }
        }

        public static void WriteTable_CB<T_KEY>(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T_KEY, string>> table, Packet packet) where T_KEY : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(System.Collections.Generic.KeyValuePair<T_KEY, string> pair in table)
            {
                pair.Key.WriteTo(packet);
                packet.Write(pair.Value);
            }
        }

        public static void WriteTable_CB<T_KEY>(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T_KEY, System.Guid>> table, Packet packet) where T_KEY : ISendPacket, new()
        {
            packet.Write(table.Count);
            foreach(System.Collections.Generic.KeyValuePair<T_KEY, System.Guid> pair in table)
            {
                pair.Key.WriteTo(packet);
                packet.Write(pair.Value);
            }
        }

        public static void ReadTable_CC<T_KEY, T_VALUE>(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T_KEY, T_VALUE>> table, Packet packet) where T_KEY : IReceivePacket, new() where T_VALUE : IReceivePacket, new()
        {
            table.Clear();
            int count = packet.ReadInt();
            for(int i=0; i<count; i++)
            {
                T_KEY key = new T_KEY();
                key.ReadFrom(packet);
                T_VALUE value = new T_VALUE();
                value.ReadFrom(packet);
                table.Add(new System.Collections.Generic.KeyValuePair<T_KEY, T_VALUE>(key, value));
            }
        }

        public static void WriteTable_CC<T_KEY, T_VALUE>(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T_KEY, T_VALUE>> table, Packet packet) where T_KEY : ISendPacket where T_VALUE : ISendPacket
        {
            packet.Write(table.Count);
            foreach(System.Collections.Generic.KeyValuePair<T_KEY, T_VALUE> pair in table)
            {
                pair.Key.WriteTo(packet);
                pair.Value.WriteTo(packet);
            }
        }
        #endregion

        public static Packet CreatePacket<T_PROTOCOL>(T_PROTOCOL obj) where T_PROTOCOL : ISendPacket
        {
            Packet packet = new Packet(obj.PacketID);
            obj.WriteTo(packet);
            return packet;
        }
    }
}
