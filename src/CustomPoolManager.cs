/*
 * Pools GameObject instances per prefab, with all state in static fields. _pools lists every
 * instance made for a prefab, and _usings marks which of them are handed out. Spawn reuses the
 * first free instance: it reactivates it, clears its pending PlayMaker delayed events and
 * broadcasts OnSpawned. When no instance is free, Spawn adds one through AddPrefab and retries
 * once. Despawn and Clear undo this, and GetParent groups instances under a root object that is
 * made on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomPoolManager {
	protected static Dictionary<GameObject, List<GameObject>> _pools = new Dictionary<GameObject, List<GameObject>>();
	protected static Dictionary<GameObject, GameObject> _usings = new Dictionary<GameObject, GameObject>();
	protected static Transform _root;

	public static void AddPrefab(GameObject prefab, int poolSize) {
		Transform parent = GetParent(prefab);

		List<GameObject> objList;
		if(_pools.TryGetValue(prefab, out objList) == false) {
			objList = new List<GameObject>();
			_pools.Add(prefab, objList);
		}

		for (int i = 0; i < poolSize; i++) {
			GameObject spawned = Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation) as GameObject;

			spawned.SetActiveRecursively (false);
			spawned.transform.parent = parent;

			objList.Add(spawned);
		}
	}

	public static GameObject Spawn(GameObject prefab, bool addPrefab = true) {
		List<GameObject> objList;
		if(_pools.TryGetValue(prefab, out objList)) {
			foreach(GameObject go in objList) {
				GameObject beSpawned;
				if(_usings.TryGetValue(go, out beSpawned) == false) {
					// Marking the instance as in use first keeps it from being handed out again
					// until Despawn removes it.
					_usings.Add(go, prefab);
					go.SetActiveRecursively(true);

					PlayMakerFSM[] fsmArray = go.GetComponentsInChildren<PlayMakerFSM>();
					foreach(PlayMakerFSM fsm in fsmArray) {
						fsm.Fsm.ClearDelayedEvents();
					}

					go.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);

					return go;
				}
			}
		}

		// The retry passes false, so an instance that was just added is found and the pool grows
		// at most once per call.
		if(addPrefab == false) return null;

		AddPrefab(prefab, 1);

		return Spawn(prefab, false);
	}

	public static void Despawn(GameObject go) {
		GameObject beSpawned;
		// Objects not spawned here, or already despawned, are ignored.
		if(_usings.TryGetValue(go, out beSpawned)) {
			go.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			go.SetActiveRecursively(false);
			_usings.Remove(go);
		}
	}

	public static void Clear() {
		// Keys are copied first, so an OnDespawned handler that calls Despawn cannot break the
		// loop.
		foreach(GameObject using_ in new List<GameObject>(_usings.Keys)) {
			try {
				using_.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			}
			catch(System.Exception e) {
				Debug.Log("CustomPoolManager.Clear() ErrorMessage=" + e.ToString());
			}
		}

		foreach(KeyValuePair<GameObject, List<GameObject>> pair in _pools) {
			foreach(GameObject pooledObject in pair.Value) {
				try {
					GameObject.Destroy(pooledObject);
				}
				catch(System.Exception e) {
					Debug.Log("CustomPoolManager.Clear() ErrorMessage=" + e.ToString());
				}
			}
		}

		_pools.Clear();
		_usings.Clear();
	}

	public static Transform GetParent(GameObject prefab) {
		if(null == _root) {
			GameObject go = new GameObject("CustomPoolManager");
			_root = go.transform;
		}

		// Groups are looked up by prefab name, so prefabs with the same name share one group.
		Transform parent = _root.transform.FindChild(prefab.name);
		if(null == parent) {
			GameObject go = new GameObject(prefab.name);
			parent = go.transform;

			parent.parent = _root;
		}

		return parent;
	}
}
