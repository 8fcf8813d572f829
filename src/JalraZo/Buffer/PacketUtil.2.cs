namespace JalraZo.Buffer
{
	public static partial class PacketUtil
	{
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

		public static Packet CreatePacket<T_PROTOCOL>(T_PROTOCOL obj) where T_PROTOCOL : ISendPacket
		{
			Packet packet = new Packet(obj.PacketID);
			obj.WriteTo(packet);
			return packet;
		}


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
	}
}
