/*
 * Payload of OnDamageByWeapon from projectile hits and bomb blasts.
 */
using UnityEngine;

public class MobDamageArgs {
	public bool _isSuperShot;
	public Iteminfo _iteminfo;
	public GameObject _effectPrefab;
	public float _projectileStrikingPowerRate;
}
