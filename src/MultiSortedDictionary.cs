/*
 * Maps each key to a list of values, built on SortedDictionary, keeping keys in default order or
 * the order of a given comparer. Adding creates a key's list on first use. Removing a key's last
 * value drops the key, so no key is left with an empty list.
 */
using System.Collections.Generic;

public class MultiSortedDictionary<TKey, TValue>
{
	private SortedDictionary<TKey, List<TValue>> dic;

	public MultiSortedDictionary()
	{
		this.dic = new SortedDictionary<TKey, List<TValue>>();
	}

	public MultiSortedDictionary(IComparer<TKey> comparer)
	{
		this.dic = new SortedDictionary<TKey, List<TValue>>(comparer);
	}

	public IEnumerable<TKey> Keys
	{
		get
		{
			return dic.Keys;
		}
	}

	public List<TValue> this[TKey key]
	{
		get
		{
			List<TValue> value;
			if (dic.TryGetValue(key, out value))
			{
				return value;
			}
			// A missing key gives a fresh empty list that isn't stored, so adding to it doesn't
			// change the dictionary.
			return new List<TValue>();
		}
	}
	
	public void Add(TKey key, TValue value)
	{
		List<TValue> list;
		if (dic.TryGetValue(key, out list))
		{
			list.Add(value);
		}
		else
		{
			list = new List<TValue>();
			list.Add(value);
			dic.Add(key, list);
		}
	}

	public void Remove(TKey key, TValue value)
	{
		List<TValue> list;
		if (!dic.TryGetValue(key, out list))
		{
			return;
		}
		// Removes only the first equal value; other copies under the same key stay.
		list.Remove(value);
		if (0 == list.Count)
		{
			dic.Remove(key);
		}
	}

	public void Clear()
	{
		this.dic.Clear();
	}
}
