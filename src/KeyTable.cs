/// <summary>
/// Exposes a fixed string array by ushort index and reports its length.
/// </summary>
public class KeyTable : JalraZo.Security.IKeyTable
{
    public readonly string [] _key_array = new string[]{"KEY_TABLE_PLACEHOLDER"};
    public KeyTable()
    {
    }
	public string this[ushort param]
	{
		// Indices at or past Length throw IndexOutOfRangeException.
		get { return _key_array[param]; }
	}

	public int Length
	{
		get { return _key_array.Length; }
	}
}
