using System.Collections.Generic;

namespace JalraZo.Buffer
{
	public static partial class PacketUtil
	{
		#region WriteTable
		public static void WriteTable_BB(
			ICollection<KeyValuePair<ulong, long>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<ulong, long> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<ulong, ulong>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<ulong, ulong> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<ulong, float>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<ulong, float> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<ulong, double>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<ulong, double> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<ulong, char>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<ulong, char> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<ulong, string>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<ulong, string> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<ulong, bool>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<ulong, bool> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<ulong, System.Guid>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<ulong, System.Guid> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, byte>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, byte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, sbyte>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, sbyte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, short>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, short> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, ushort>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, ushort> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, int>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, int> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, uint>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, uint> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, long>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, long> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, ulong>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, ulong> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, float>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, float> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, double>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, double> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, char>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, char> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, string>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, string> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, bool>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, bool> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<float, System.Guid>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<float, System.Guid> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, byte>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, byte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, sbyte>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, sbyte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, short>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, short> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, ushort>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, ushort> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, int>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, int> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, uint>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, uint> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, long>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, long> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, ulong>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, ulong> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, float>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, float> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, double>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, double> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, char>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, char> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, string>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, string> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, bool>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, bool> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<double, System.Guid>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<double, System.Guid> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, byte>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, byte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, sbyte>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, sbyte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, short>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, short> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, ushort>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, ushort> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, int>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, int> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, uint>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, uint> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, long>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, long> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, ulong>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, ulong> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, float>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, float> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, double>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, double> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, char>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, char> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, string>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, string> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, bool>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, bool> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<char, System.Guid>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<char, System.Guid> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, byte>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, byte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, sbyte>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, sbyte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, short>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, short> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, ushort>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, ushort> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, int>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, int> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, uint>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, uint> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, long>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, long> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, ulong>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, ulong> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, float>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, float> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, double>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, double> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, char>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, char> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, string>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, string> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, bool>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, bool> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<string, System.Guid>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<string, System.Guid> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<System.Guid, byte>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<System.Guid, byte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<System.Guid, sbyte>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<System.Guid, sbyte> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<System.Guid, short>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<System.Guid, short> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<System.Guid, ushort>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<System.Guid, ushort> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<System.Guid, int>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<System.Guid, int> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<System.Guid, uint>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<System.Guid, uint> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		public static void WriteTable_BB(
			ICollection<KeyValuePair<System.Guid, long>> table, Packet packet)
		{
			packet.Write(table.Count);

			foreach (KeyValuePair<System.Guid, long> pair in table)
			{
				packet.Write(pair.Key);
				packet.Write(pair.Value);
			}
		}

		#endregion
	}
}
