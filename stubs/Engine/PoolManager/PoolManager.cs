// Stand-in for Path-o-logical's PoolManager: the named spawn pools (PoolManager.Pools["name"]), which register themselves when they wake.
using System.Collections;
using System.Collections.Generic;

public static class PoolManager
{
    static readonly SpawnPoolsDict _pools = new SpawnPoolsDict();

    public static SpawnPoolsDict Pools
    {
        get { return _pools; }
    }
}

public class SpawnPoolsDict : IEnumerable<KeyValuePair<string, SpawnPool>>
{
    readonly Dictionary<string, SpawnPool> _pools = new Dictionary<string, SpawnPool>();

    public SpawnPool this[string key]
    {
        get { return _pools[key]; }
    }

    internal void Add(SpawnPool pool)
    {
        _pools[pool.poolName] = pool;
    }

    internal void Remove(SpawnPool pool)
    {
        SpawnPool registered;
        if (_pools.TryGetValue(pool.poolName, out registered) && registered == pool) _pools.Remove(pool.poolName);
    }

    public IEnumerator<KeyValuePair<string, SpawnPool>> GetEnumerator()
    {
        return _pools.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
