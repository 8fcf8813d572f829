/*
 * Only caches the Iteminfo on the same object in Awake.
 */
using UnityEngine;

public class IteminfoComTower : MonoBehaviour {
	protected Iteminfo _curIteminfo;
	public Iteminfo curIteminfo {get {return _curIteminfo;}}

	void Awake() {
		_curIteminfo = GetComponent<Iteminfo>();
	}
}
