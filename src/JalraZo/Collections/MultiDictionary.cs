/*
 * A MultiSortedDictionary whose keys keep the order in which they were first added, so that keys
 * with no order of their own (GameObject) can be used. With allowDuplicateValues false, adding a
 * value that the key already holds does nothing.
 */
using System.Collections.Generic;

namespace JalraZo.Collections
{
	public class MultiDictionary<TKey, TValue> : MultiSortedDictionary<TKey, TValue>
	{
		protected bool _allowDuplicateValues;
		InsertionOrder _order;

		public MultiDictionary(bool allowDuplicateValues) : this(allowDuplicateValues, new InsertionOrder())
		{
		}

		MultiDictionary(bool allowDuplicateValues, InsertionOrder order) : base(order)
		{
			_allowDuplicateValues = allowDuplicateValues;
			_order = order;
		}

		public new void Add(TKey key, TValue value)
		{
			_order.Order(key);
			if (_allowDuplicateValues || !this[key].Contains(value))
				base.Add(key, value);
		}

		class InsertionOrder : IComparer<TKey>
		{
			Dictionary<TKey, int> _order = new Dictionary<TKey, int>();

			public int Compare(TKey x, TKey y)
			{
				return Order(x).CompareTo(Order(y));
			}

			public int Order(TKey key)
			{
				int order;
				if (!_order.TryGetValue(key, out order))
					_order.Add(key, order = _order.Count);
				return order;
			}
		}
	}
}
