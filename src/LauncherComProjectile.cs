/*
 * On OnLauncherComShot, spawns the optional shot effect. It then spawns projectileCount
 * projectiles from CustomPoolManager and sends each OnProjectileShot with the shot data and its
 * own random angle offset within angleError.
 */
using UnityEngine;

public class LauncherComProjectile : MonoBehaviour
{
	public int projectileCount = 1;
	public float angleError;
	public GameObject _projectilePrefab;
	public GameObject _shotEffectPrefab;

	void OnLauncherComShot(LauncherComShotArgs args)
	{
		if(null != _shotEffectPrefab)
			PoolManager.Pools["WeaponEffect"].Spawn(_shotEffectPrefab.transform, args._startPos, Quaternion.identity);

		if(null == _projectilePrefab)
			return;

		for (int i = 0; i < projectileCount; i++)
		{
			// Spawn grows the pool when no instance is free, so it returns an instance here.
			GameObject go = CustomPoolManager.Spawn(_projectilePrefab);

			ProjectileShotArgs projectileShotArgs = new ProjectileShotArgs();
			projectileShotArgs._pos = args._startPos;
			projectileShotArgs._angle = args._angle + Random.Range(-angleError, angleError);
			projectileShotArgs._isSuperShot = args._isSuperShot;
			projectileShotArgs._iteminfoComWeapon = args._iteminfoComWeapon;
			projectileShotArgs._shotIndex = args._shotIndex;

			go.SendMessage("OnProjectileShot", projectileShotArgs);
		}
	}
}
