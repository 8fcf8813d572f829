/*
 * Launch data for Projectile.OnProjectileShot: place, angle, weapon and shot index.
 */
using UnityEngine;

public class ProjectileShotArgs {
	public Vector3 _pos;
	public float _angle;
	public bool _isSuperShot;
	public IteminfoComWeapon _iteminfoComWeapon;
	public int _shotIndex;
}
