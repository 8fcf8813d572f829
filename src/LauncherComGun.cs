/*
 * Hitscan launcher. On each OnLauncherComShot message it casts tracerCount rays from GameManager's
 * shot start, each at the shot angle plus a random error. Hits are keyed by squared distance from
 * args._startPos and walked in the dictionary's order. Dead mobs are skipped, and unless _pierce
 * is set, the first living mob damaged ends the ray. A pooled tracer then runs to the last damaged
 * hit, or to full range when nothing is hit.
 */
using UnityEngine;

public class LauncherComGun : MonoBehaviour
{
	public int tracerCount = 1;
	public float angleError;
	public float _range = 30;
	public GameObject _tracerPrefab;
	public bool _pierce;
	public GameObject _damageEffectPrefab;

	void OnLauncherComShot(LauncherComShotArgs args)
	{
		for (int i = 0; i < tracerCount; i++)
		{
			Quaternion q = Quaternion.AngleAxis(args._angle + Random.Range(-angleError, angleError), Vector3.forward);
			// The angle rotates Vector3.down about z, so 0 points straight down and 90 points
			// along +x.
			Vector3 dir = q * Vector3.down;
			Vector3 tracerEndPos = GameManager._instance._shotStartPos + dir * _range;

			MultiSortedDictionary<float, RaycastHit> mobList = new MultiSortedDictionary<float, RaycastHit>();
            RaycastHit[] hitArray = Physics.RaycastAll(GameManager._instance._shotStartPos, dir, _range, GameManager._instance._mobLayerMask.value);
			foreach(RaycastHit hit in hitArray)
			{
                float d = (args._startPos - hit.point).sqrMagnitude;
				mobList.Add(d, hit);
			}

			bool stopped = false;
			foreach(float key in mobList.Keys)
			{
				foreach(RaycastHit hit in mobList[key])
				{
                    Mob mob = hit.collider.GetComponent<Mob>();
					if(mob.death)
					{
						continue;
					}

					tracerEndPos = hit.point;

					MobDamageArgs mobDamageArgs = new MobDamageArgs();
					mobDamageArgs._isSuperShot = args._isSuperShot;
					mobDamageArgs._iteminfo = args._iteminfoComWeapon.curIteminfo;
					mobDamageArgs._projectileStrikingPowerRate = 1;
					mobDamageArgs._effectPrefab = _damageEffectPrefab;

					hit.collider.SendMessage("OnDamageByWeapon", mobDamageArgs);

					// Marks the shot index as having hit, once for each damaged mob.
					GameManager._instance.SetShotResult(args._shotIndex, true);

					if(_pierce == false) {
						stopped = true;
						break; // 가장 먼저 타격한 것 하나만 깬다
					}
				}

				if(stopped) {
					break;
				}
			}

			if(null != _tracerPrefab)
			{
				GameObject tracerObj = PoolManager.Pools["WeaponEffect"].Spawn(_tracerPrefab.transform, args._startPos, Quaternion.identity).gameObject;
				Tracer tracer = tracerObj.GetComponent<Tracer>();

				tracer._startPos = args._startPos;
				tracer._endPos = tracerEndPos;
			}
		}
	}
}

public class LauncherComShotArgs {
	public int _shotIndex = -1;
	public Vector3 _startPos;
	public float _angle;
	public bool _isSuperShot;
	public IteminfoComWeapon _iteminfoComWeapon;
}
