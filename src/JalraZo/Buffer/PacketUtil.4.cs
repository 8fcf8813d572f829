namespace JalraZo.Buffer {
	using System;
	using System.Collections.Generic;


	public static partial class PacketUtil {
		
		
		public static void WriteTable_BB(ICollection<KeyValuePair<short, uint>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<short, uint> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<short, long>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<short, long> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<short, ulong>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<short, ulong> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<short, float>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<short, float> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<short, double>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<short, double> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<short, char>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<short, char> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<short, string>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<short, string> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<short, bool>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<short, bool> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<short, Guid>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<short, Guid> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, byte>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, byte> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, sbyte>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, sbyte> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, short>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, short> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, ushort>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, ushort> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, int>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, int> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, uint>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, uint> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, long>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, long> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, ulong>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, ulong> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, float>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, float> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, double>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, double> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, char>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, char> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, string>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, string> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, bool>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, bool> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ushort, Guid>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ushort, Guid> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, byte>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, byte> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, sbyte>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, sbyte> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, short>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, short> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, ushort>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, ushort> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, int>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, int> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, uint>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, uint> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, long>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, long> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, ulong>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, ulong> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, float>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, float> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, double>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, double> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, char>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, char> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, string>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, string> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, bool>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, bool> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<int, Guid>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<int, Guid> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, byte>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, byte> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, sbyte>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, sbyte> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, short>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, short> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, ushort>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, ushort> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, int>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, int> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, uint>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, uint> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, long>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, long> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, ulong>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, ulong> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, float>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, float> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, double>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, double> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, char>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, char> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, string>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, string> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, bool>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, bool> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<uint, Guid>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<uint, Guid> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, byte>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, byte> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, sbyte>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, sbyte> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, short>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, short> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, ushort>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, ushort> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, int>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, int> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, uint>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, uint> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, long>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, long> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, ulong>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, ulong> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, float>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, float> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, double>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, double> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, char>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, char> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, string>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, string> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, bool>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, bool> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<long, Guid>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<long, Guid> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ulong, byte>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ulong, byte> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ulong, sbyte>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ulong, sbyte> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ulong, short>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ulong, short> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ulong, ushort>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ulong, ushort> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ulong, int>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ulong, int> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
		
		public static void WriteTable_BB(ICollection<KeyValuePair<ulong, uint>> table, Packet packet) {
			packet.Write(table.Count);
			
			foreach (KeyValuePair<ulong, uint> entry in table) {
				packet.Write(entry.Key);
				packet.Write(entry.Value);
			}
		}
	}

}
