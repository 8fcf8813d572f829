/*
 * A byte buffer with a read position and a write position: typed writes append at WritePos,
 * typed reads take from ReadPos, and Length is what lies between them. Outgoing packets start
 * with room for the 4-byte header, which Build fills in before a session encrypts or sends them;
 * received bytes are wrapped as they are, and PullHeader reads the header off the front.
 * Details of the format:
 * - Byte order: little-endian, as BitConverter writes it on the machines Mono runs on, the same
 *   order in which the sessions and web requests write the encryption header by hand.
 * - Header: [0] Type u16 (the CommandID), [2] Length u16, which counts the header too.
 *   Constant.HEADER_SIZE also names a PacketAttri; no caller reads one, so it takes no bytes.
 *   Packet(ushort) reserves the header at once, so Length counts it even before Build (the web
 *   requests read OrgLength before they call Build).
 * - bool: one byte, 0 or 1. char: its UTF-16 unit as u16. Guid: the 16 bytes of ToByteArray.
 *   string: a u16 byte count, then the UTF-8 bytes.
 * - WriteASCII(value, length): exactly length bytes of ASCII, cut or padded with zero bytes
 *   (null writes zeros); ReadASCII(length) takes length bytes and stops the text at the first
 *   zero byte.
 * - A read past WritePos throws, which NetEventDesc.PacketProcess reports as a parsing failure.
 */
using System;
using System.Text;
using JalraZo.Net;

namespace JalraZo.Buffer
{
    public class Packet
    {
        #region vars
        private byte[] _buffer;
        private uint _read_pos = 0;
        private uint _write_pos = 0;
        private PacketHeader _header;
        #endregion

        #region constructor
        public Packet(ushort type)
        {
            _buffer = new byte[Constant.PACKET_BUFFER_SIZE];
            _header.Type = type;
            _write_pos = (uint)Constant.HEADER_SIZE;
        }

        public Packet(byte[] buffer)
        {
            _buffer = buffer;
            _write_pos = (uint)buffer.Length;
        }

        public Packet(Packet packet)
        {
            _buffer = (byte[])packet._buffer.Clone();
            _read_pos = packet._read_pos;
            _write_pos = packet._write_pos;
            _header = packet._header;
        }
        #endregion

        #region properties
        public byte[] Buffer { get { return _buffer; } }
        public uint ReadPos { get { return _read_pos; } set { _read_pos = value; } }
        public uint WritePos { get { return _write_pos; } set { _write_pos = value; } }
        public uint Length { get { return _write_pos - _read_pos; } }
        public uint Space { get { return (uint)_buffer.Length - _write_pos; } }
        public PacketHeader Header { get { return _header; } }
        #endregion

        #region header
        public void Reset()
        {
            _read_pos = _write_pos = 0;
        }

        public void Build()
        {
            _header.Length = (ushort)Length;
            Array.Copy(BitConverter.GetBytes(_header.Type), 0, _buffer, _read_pos, 2);
            Array.Copy(BitConverter.GetBytes(_header.Length), 0, _buffer, _read_pos + 2, 2);
        }

        public bool PullHeader()
        {
            if (Constant.HEADER_SIZE > Length)
                return false;

            _header.Type = ReadUShort();
            _header.Length = ReadUShort();
            return true;
        }
        #endregion

        #region read
        // Moves ReadPos past size bytes and returns where they start.
        private int Take(int size)
        {
            if (size > Length)
                throw new IndexOutOfRangeException(String.Format("[Packet] read of {0} bytes, {1} left", size, Length));

            _read_pos += (uint)size;
            return (int)_read_pos - size;
        }

        public bool ReadBool() { return 0 != ReadByte(); }
        public byte ReadByte() { return _buffer[Take(1)]; }
        public sbyte ReadSByte() { return (sbyte)ReadByte(); }
        public char ReadChar() { return BitConverter.ToChar(_buffer, Take(2)); }
        public short ReadShort() { return BitConverter.ToInt16(_buffer, Take(2)); }
        public ushort ReadUShort() { return BitConverter.ToUInt16(_buffer, Take(2)); }
        public int ReadInt() { return BitConverter.ToInt32(_buffer, Take(4)); }
        public uint ReadUInt() { return BitConverter.ToUInt32(_buffer, Take(4)); }
        public long ReadLong() { return BitConverter.ToInt64(_buffer, Take(8)); }
        public ulong ReadULong() { return BitConverter.ToUInt64(_buffer, Take(8)); }
        public float ReadFloat() { return BitConverter.ToSingle(_buffer, Take(4)); }
        public double ReadDouble() { return BitConverter.ToDouble(_buffer, Take(8)); }

        public string ReadString()
        {
            int count = ReadUShort();
            return Encoding.UTF8.GetString(_buffer, Take(count), count);
        }

        public Guid ReadGuid()
        {
            byte[] bytes = new byte[16];
            Array.Copy(_buffer, Take(16), bytes, 0, 16);
            return new Guid(bytes);
        }

        public string ReadASCII(int length)
        {
            int start = Take(length);
            int end = Array.IndexOf(_buffer, (byte)0, start, length);
            return Encoding.ASCII.GetString(_buffer, start, (0 > end ? start + length : end) - start);
        }

        public void Read(ref int value) { value = ReadInt(); }
        public void Read(ref Guid value) { value = ReadGuid(); }
        #endregion

        #region write
        private void Put(byte[] bytes)
        {
            if (bytes.Length > Space)
                Array.Resize(ref _buffer, System.Math.Max(_buffer.Length * 2, (int)_write_pos + bytes.Length));

            Array.Copy(bytes, 0, _buffer, _write_pos, bytes.Length);
            _write_pos += (uint)bytes.Length;
        }

        public void Write(bool value) { Write((byte)(value ? 1 : 0)); }
        public void Write(byte value) { Put(new byte[] { value }); }
        public void Write(sbyte value) { Write((byte)value); }
        public void Write(char value) { Put(BitConverter.GetBytes(value)); }
        public void Write(short value) { Put(BitConverter.GetBytes(value)); }
        public void Write(ushort value) { Put(BitConverter.GetBytes(value)); }
        public void Write(int value) { Put(BitConverter.GetBytes(value)); }
        public void Write(uint value) { Put(BitConverter.GetBytes(value)); }
        public void Write(long value) { Put(BitConverter.GetBytes(value)); }
        public void Write(ulong value) { Put(BitConverter.GetBytes(value)); }
        public void Write(float value) { Put(BitConverter.GetBytes(value)); }
        public void Write(double value) { Put(BitConverter.GetBytes(value)); }
        public void Write(Guid value) { Put(value.ToByteArray()); }

        public void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            Write((ushort)bytes.Length);
            Put(bytes);
        }

        public void WriteASCII(string value, int length)
        {
            byte[] bytes = new byte[length];
            if (null != value)
                Encoding.ASCII.GetBytes(value, 0, System.Math.Min(value.Length, length), bytes, 0);
            Put(bytes);
        }
        #endregion
    }
}
