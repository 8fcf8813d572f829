// Stand-in for Path-o-logical's SpawnPool: spawns copies of a prefab (Instantiate), reuses despawned ones, and broadcasts OnSpawned/OnDespawned to them.
using System.Collections.Generic;
using UnityEngine;

public sealed class SpawnPool : MonoBehaviour
{
    // The name in PoolManager.Pools; the GameObject's name when left empty.
    public string poolName = string.Empty;

    readonly Dictionary<Transform, List<Transform>> _instances = new Dictionary<Transform, List<Transform>>();
    readonly List<Transform> _spawned = new List<Transform>();

    void Awake()
    {
        if (poolName.Length == 0) poolName = name;
        PoolManager.Pools.Add(this);
    }

    void OnDestroy()
    {
        PoolManager.Pools.Remove(this);
    }

    // The instances spawned now.
    public int Count
    {
        get { return _spawned.Count; }
    }

    public Transform this[int index]
    {
        get { return _spawned[index]; }
    }

    public Transform Spawn(Transform prefab)
    {
        return Spawn(prefab, Vector3.zero, Quaternion.identity);
    }

    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
    {
        List<Transform> instances;
        if (!_instances.TryGetValue(prefab, out instances)) _instances.Add(prefab, instances = new List<Transform>());
        Transform inst = instances.Find(t => !_spawned.Contains(t));
        if (inst == null)
        {
            inst = (Transform)Instantiate(prefab, pos, rot);
            inst.name = prefab.name + (instances.Count + 1).ToString("000");
            inst.parent = transform;
            instances.Add(inst);
        }
        inst.position = pos;
        inst.rotation = rot;
        _spawned.Add(inst);
        inst.gameObject.SetActiveRecursively(true);
        inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
        return inst;
    }

    public void Despawn(Transform xform)
    {
        if (!_spawned.Remove(xform))
        {
            Debug.LogWarning("SpawnPool " + poolName + ": " + xform.name + " is not spawned here");
            return;
        }
        xform.parent = transform;
        xform.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
        xform.gameObject.SetActiveRecursively(false);
    }

    public bool IsSpawned(Transform instance)
    {
        return _spawned.Contains(instance);
    }
}
