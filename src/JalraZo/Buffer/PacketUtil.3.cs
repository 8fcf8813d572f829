using System;
using System.Collections.Generic;
using System.Linq;

namespace JalraZo.Buffer
{
	/// <summary>
	/// Utility functions for <see cref="Packet"/>s.
	/// </summary>
	public static partial class PacketUtil
	{
		/// <summary>
		/// Reads a table of char-ushort KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<char, ushort>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				char key = packet.ReadChar();
				ushort value = packet.ReadUShort();
				table.Add(new KeyValuePair<char, ushort>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of char-int KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<char, int>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				char key = packet.ReadChar();
				int value = packet.ReadInt();
				table.Add(new KeyValuePair<char, int>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of char-uint KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<char, uint>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				char key = packet.ReadChar();
				uint value = packet.ReadUInt();
				table.Add(new KeyValuePair<char, uint>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of char-long KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<char, long>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				char key = packet.ReadChar();
				long value = packet.ReadLong();
				table.Add(new KeyValuePair<char, long>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of char-ulong KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<char, ulong>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				char key = packet.ReadChar();
				ulong value = packet.ReadULong();
				table.Add(new KeyValuePair<char, ulong>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of char-float KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<char, float>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				char key = packet.ReadChar();
				float value = packet.ReadFloat();
				table.Add(new KeyValuePair<char, float>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of char-double KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<char, double>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				char key = packet.ReadChar();
				double value = packet.ReadDouble();
				table.Add(new KeyValuePair<char, double>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of char-char KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<char, char>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				char key = packet.ReadChar();
				char value = packet.ReadChar();
				table.Add(new KeyValuePair<char, char>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of char-string KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<char, string>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				char key = packet.ReadChar();
				string value = packet.ReadString();
				table.Add(new KeyValuePair<char, string>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of char-bool KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<char, bool>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				char key = packet.ReadChar();
				bool value = packet.ReadBool();
				table.Add(new KeyValuePair<char, bool>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of char-Guid KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<char, Guid>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				char key = packet.ReadChar();
				Guid value = packet.ReadGuid();
				table.Add(new KeyValuePair<char, Guid>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-byte KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, byte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				byte value = packet.ReadByte();
				table.Add(new KeyValuePair<string, byte>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-sbyte KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, sbyte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				sbyte value = packet.ReadSByte();
				table.Add(new KeyValuePair<string, sbyte>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-short KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, short>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				short value = packet.ReadShort();
				table.Add(new KeyValuePair<string, short>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-ushort KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, ushort>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				ushort value = packet.ReadUShort();
				table.Add(new KeyValuePair<string, ushort>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-int KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, int>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				int value = packet.ReadInt();
				table.Add(new KeyValuePair<string, int>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-uint KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, uint>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				uint value = packet.ReadUInt();
				table.Add(new KeyValuePair<string, uint>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-long KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, long>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				long value = packet.ReadLong();
				table.Add(new KeyValuePair<string, long>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-ulong KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, ulong>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				ulong value = packet.ReadULong();
				table.Add(new KeyValuePair<string, ulong>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-float KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, float>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				float value = packet.ReadFloat();
				table.Add(new KeyValuePair<string, float>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-double KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, double>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				double value = packet.ReadDouble();
				table.Add(new KeyValuePair<string, double>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-char KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, char>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				char value = packet.ReadChar();
				table.Add(new KeyValuePair<string, char>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-string KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, string>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				string value = packet.ReadString();
				table.Add(new KeyValuePair<string, string>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-bool KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, bool>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				bool value = packet.ReadBool();
				table.Add(new KeyValuePair<string, bool>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of string-Guid KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<string, Guid>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				string key = packet.ReadString();
				Guid value = packet.ReadGuid();
				table.Add(new KeyValuePair<string, Guid>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-byte KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, byte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				byte value = packet.ReadByte();
				table.Add(new KeyValuePair<Guid, byte>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-sbyte KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, sbyte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				sbyte value = packet.ReadSByte();
				table.Add(new KeyValuePair<Guid, sbyte>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-short KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, short>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				short value = packet.ReadShort();
				table.Add(new KeyValuePair<Guid, short>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-ushort KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, ushort>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				ushort value = packet.ReadUShort();
				table.Add(new KeyValuePair<Guid, ushort>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-int KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, int>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				int value = packet.ReadInt();
				table.Add(new KeyValuePair<Guid, int>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-uint KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, uint>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				uint value = packet.ReadUInt();
				table.Add(new KeyValuePair<Guid, uint>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-long KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, long>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				long value = packet.ReadLong();
				table.Add(new KeyValuePair<Guid, long>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-ulong KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, ulong>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				ulong value = packet.ReadULong();
				table.Add(new KeyValuePair<Guid, ulong>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-float KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, float>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				float value = packet.ReadFloat();
				table.Add(new KeyValuePair<Guid, float>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-double KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, double>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				double value = packet.ReadDouble();
				table.Add(new KeyValuePair<Guid, double>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-char KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, char>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				char value = packet.ReadChar();
				table.Add(new KeyValuePair<Guid, char>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-string KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, string>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				string value = packet.ReadString();
				table.Add(new KeyValuePair<Guid, string>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-bool KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, bool>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				bool value = packet.ReadBool();
				table.Add(new KeyValuePair<Guid, bool>(key, value));
			}
		}

		/// <summary>
		/// Reads a table of Guid-Guid KeyValuePairs from a packet.
		/// </summary>
		/// <param name="table">The table to clear and repopulate.</param>
		/// <param name="packet">The packet to read from.</param>
		public static void ReadTable_BB(ICollection<KeyValuePair<Guid, Guid>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for (int i = 0; i < count; i++)
			{
				Guid key = packet.ReadGuid();
				Guid value = packet.ReadGuid();
				table.Add(new KeyValuePair<Guid, Guid>(key, value));
			}
		}

		/// <summary>
		/// Writes a table of byte-byte KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, byte>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, byte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-sbyte KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, sbyte>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, sbyte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-short KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, short>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, short> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-ushort KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, ushort>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, ushort> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-int KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, int>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, int> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-uint KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, uint>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, uint> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-long KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, long>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, long> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-ulong KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, ulong>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, ulong> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-float KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, float>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, float> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-double KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, double>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, double> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-char KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, char>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, char> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-string KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, string>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, string> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-bool KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, bool>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, bool> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of byte-Guid KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<byte, Guid>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<byte, Guid> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-byte KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, byte>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, byte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-sbyte KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, sbyte>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, sbyte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-short KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, short>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, short> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-ushort KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, ushort>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, ushort> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-int KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, int>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, int> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-uint KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, uint>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, uint> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-long KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, long>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, long> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-ulong KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, ulong>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, ulong> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-float KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, float>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, float> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-double KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, double>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, double> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-char KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, char>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, char> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-string KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, string>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, string> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-bool KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, bool>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, bool> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of sbyte-Guid KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<sbyte, Guid>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<sbyte, Guid> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of short-byte KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<short, byte>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<short, byte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of short-sbyte KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<short, sbyte>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<short, sbyte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of short-short KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<short, short>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<short, short> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of short-ushort KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<short, ushort>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<short, ushort> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		/// <summary>
		/// Writes a table of short-int KeyValuePairs into a packet.
		/// </summary>
		/// <param name="table">The table to write.</param>
		/// <param name="packet">The packet to write into.</param>
		public static void WriteTable_BB(ICollection<KeyValuePair<short, int>> table, Packet packet)
		{
			packet.Write(table.Count);
			foreach (KeyValuePair<short, int> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}
	}
}
