using System;
using System.Collections.Generic;

namespace JalraZo.Buffer
{
	public static partial class PacketUtil
	{
		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, byte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				byte value = packet.ReadByte();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, byte>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, sbyte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				sbyte value = packet.ReadSByte();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, sbyte>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, short>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				short value = packet.ReadShort();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, short>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, ushort>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				ushort value = packet.ReadUShort();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, ushort>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, int>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				int value = packet.ReadInt();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, int>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, uint>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				uint value = packet.ReadUInt();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, uint>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, long>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				long value = packet.ReadLong();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, long>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, ulong>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				ulong value = packet.ReadULong();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, ulong>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, float>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				float value = packet.ReadFloat();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, float>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, double>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				double value = packet.ReadDouble();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, double>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, char>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				char value = packet.ReadChar();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, char>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, string>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				string value = packet.ReadString();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, string>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, bool>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				bool value = packet.ReadBool();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, bool>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<byte, System.Guid>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				byte key = packet.ReadByte();
				System.Guid value = packet.ReadGuid();
				table.Add(new System.Collections.Generic.KeyValuePair<byte, System.Guid>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, byte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				byte value = packet.ReadByte();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, byte>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, sbyte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				sbyte value = packet.ReadSByte();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, sbyte>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, short>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				short value = packet.ReadShort();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, short>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, ushort>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				ushort value = packet.ReadUShort();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, ushort>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, int>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				int value = packet.ReadInt();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, int>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, uint>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				uint value = packet.ReadUInt();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, uint>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, long>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				long value = packet.ReadLong();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, long>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, ulong>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				ulong value = packet.ReadULong();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, ulong>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, float>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				float value = packet.ReadFloat();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, float>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, double>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				double value = packet.ReadDouble();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, double>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, char>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				char value = packet.ReadChar();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, char>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, string>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				string value = packet.ReadString();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, string>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, bool>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				bool value = packet.ReadBool();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, bool>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<sbyte, System.Guid>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				sbyte key = packet.ReadSByte();
				System.Guid value = packet.ReadGuid();
				table.Add(new System.Collections.Generic.KeyValuePair<sbyte, System.Guid>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, byte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				byte value = packet.ReadByte();
				table.Add(new System.Collections.Generic.KeyValuePair<short, byte>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, sbyte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				sbyte value = packet.ReadSByte();
				table.Add(new System.Collections.Generic.KeyValuePair<short, sbyte>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, short>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				short value = packet.ReadShort();
				table.Add(new System.Collections.Generic.KeyValuePair<short, short>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, ushort>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				ushort value = packet.ReadUShort();
				table.Add(new System.Collections.Generic.KeyValuePair<short, ushort>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, int>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				int value = packet.ReadInt();
				table.Add(new System.Collections.Generic.KeyValuePair<short, int>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, uint>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				uint value = packet.ReadUInt();
				table.Add(new System.Collections.Generic.KeyValuePair<short, uint>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, long>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				long value = packet.ReadLong();
				table.Add(new System.Collections.Generic.KeyValuePair<short, long>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, ulong>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				ulong value = packet.ReadULong();
				table.Add(new System.Collections.Generic.KeyValuePair<short, ulong>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, float>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				float value = packet.ReadFloat();
				table.Add(new System.Collections.Generic.KeyValuePair<short, float>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, double>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				double value = packet.ReadDouble();
				table.Add(new System.Collections.Generic.KeyValuePair<short, double>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, char>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				char value = packet.ReadChar();
				table.Add(new System.Collections.Generic.KeyValuePair<short, char>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, string>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				string value = packet.ReadString();
				table.Add(new System.Collections.Generic.KeyValuePair<short, string>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, bool>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				bool value = packet.ReadBool();
				table.Add(new System.Collections.Generic.KeyValuePair<short, bool>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<short, System.Guid>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				short key = packet.ReadShort();
				System.Guid value = packet.ReadGuid();
				table.Add(new System.Collections.Generic.KeyValuePair<short, System.Guid>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, byte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				byte value = packet.ReadByte();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, byte>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, sbyte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				sbyte value = packet.ReadSByte();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, sbyte>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, short>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				short value = packet.ReadShort();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, short>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, ushort>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				ushort value = packet.ReadUShort();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, ushort>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, int>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				int value = packet.ReadInt();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, int>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, uint>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				uint value = packet.ReadUInt();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, uint>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, long>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				long value = packet.ReadLong();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, long>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, ulong>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				ulong value = packet.ReadULong();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, ulong>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, float>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				float value = packet.ReadFloat();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, float>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, double>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				double value = packet.ReadDouble();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, double>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, char>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				char value = packet.ReadChar();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, char>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, string>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				string value = packet.ReadString();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, string>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, bool>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				bool value = packet.ReadBool();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, bool>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<ushort, System.Guid>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				ushort key = packet.ReadUShort();
				System.Guid value = packet.ReadGuid();
				table.Add(new System.Collections.Generic.KeyValuePair<ushort, System.Guid>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, byte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				int key = packet.ReadInt();
				byte value = packet.ReadByte();
				table.Add(new System.Collections.Generic.KeyValuePair<int, byte>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, sbyte>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				int key = packet.ReadInt();
				sbyte value = packet.ReadSByte();
				table.Add(new System.Collections.Generic.KeyValuePair<int, sbyte>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, short>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				int key = packet.ReadInt();
				short value = packet.ReadShort();
				table.Add(new System.Collections.Generic.KeyValuePair<int, short>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, ushort>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				int key = packet.ReadInt();
				ushort value = packet.ReadUShort();
				table.Add(new System.Collections.Generic.KeyValuePair<int, ushort>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, int>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				int key = packet.ReadInt();
				int value = packet.ReadInt();
				table.Add(new System.Collections.Generic.KeyValuePair<int, int>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, uint>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				int key = packet.ReadInt();
				uint value = packet.ReadUInt();
				table.Add(new System.Collections.Generic.KeyValuePair<int, uint>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, long>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				int key = packet.ReadInt();
				long value = packet.ReadLong();
				table.Add(new System.Collections.Generic.KeyValuePair<int, long>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, ulong>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				int key = packet.ReadInt();
				ulong value = packet.ReadULong();
				table.Add(new System.Collections.Generic.KeyValuePair<int, ulong>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, float>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				int key = packet.ReadInt();
				float value = packet.ReadFloat();
				table.Add(new System.Collections.Generic.KeyValuePair<int, float>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, double>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				int key = packet.ReadInt();
				double value = packet.ReadDouble();
				table.Add(new System.Collections.Generic.KeyValuePair<int, double>(key, value));
			}
		}

		public static void ReadTable_BB(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, char>> table, Packet packet)
		{
			table.Clear();
			int count = packet.ReadInt();
			for(int i=0; i<count; i++)
			{
				int key = packet.ReadInt();
				char value = packet.ReadChar();
				table.Add(new System.Collections.Generic.KeyValuePair<int, char>(key, value));
			}
		}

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
	}
}
