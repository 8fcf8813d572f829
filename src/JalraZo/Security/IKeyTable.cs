/*
 * Read-only key table: a string per ushort index, plus a Length.
 */
namespace JalraZo.Security
{
    public interface IKeyTable
    {
        string this[ushort param] { get; }
        int Length { get; }
    }
}
