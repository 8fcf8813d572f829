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
