/*
 * Drives a pooled projectile from launch to death. OnProjectileShot places it and keeps the shot
 * data; trigger contacts with "Ground" or "Mob" colliders route to ground handling or to mob
 * messages. OnCollisionMob counts mob hits and sends OnDeath at the limit. Bomb projectiles deal
 * damage only through OnBomb's sphere, which fires on ground contact, on the timer or before
 * death. LateUpdate despawns the projectile once it leaves the live rectangle.
 */
using System.Collections.Generic;
using UnityEngine;

public class Projectile : MonoBehaviour {

	/// <summary>
	/// Holds only projectiles between OnSpawned and OnDespawned.
	/// </summary>
	public static List<Projectile> _instances = new List<Projectile>();

	public bool _drawGizmos;
	public int _collisionMobCountMax = 1;
	public bool _bomb;
	public float _timeBomb;
	public float _bombRadius = 1.0f;
	public GameObject _damageEffectPrefab;
	public GameObject _collisionMobEffectPrefab;
	public GameObject _collisionGroundEffectPrefab;
	public GameObject _deathEffectPrefab;
	public GameObject _bombEffectPrefab;
	public string _fsmEvent_collision_mob = "Projectile_collision_mob";
	public string _fsmEvent_collision_ground = "Projectile_collision_ground";
	public string _fsmEvent_death = "Projectile_death";
	public float _strikingPowerRate = 1.0f;
	/// <summary>
	/// 0 takes damage data from the firing weapon and reports shot results; any other id uses that
	/// item's info and is never a super shot.
	/// </summary>
	public int _magicItemId;

	public Vector3 _liveBoundaryCenter;
	/// <summary>
	/// Only x and y are checked; the default 60 by 60 allows 30 units either way of the center.
	/// </summary>
	public Vector3 _liveBoundarySize = new Vector3 (60.0f, 60.0f, 0.0f);

	protected GameObject _curGameObject;
	protected Transform _curTransform;

	protected PlayMakerFSM _curFsm;
	protected int _curCollisionMobCount;
	protected bool _death;
	protected bool _bombState;
	protected bool _hurdleActive;

	protected ProjectileShotArgs _projectileShotArgs;

	public Transform curTransform {
		get {
			return _curTransform;
		}
	}

	public bool death{
		get{
			return _death;
		}
	}

	public bool hurdleActive {
		get{
			return _hurdleActive;
		}
	}

	void Awake () {
		_curGameObject = gameObject;
		_curTransform = transform;
		_curFsm = GetComponent<PlayMakerFSM> ();
	}

	void OnSpawned () {
		_instances.Add (this);

		_curCollisionMobCount = 0;
		_death = false;
		_bombState = false;
		_hurdleActive = false;

		// Clears a bomb timer left from the previous pooled life before a new one is set.
		CancelInvoke ();
		if (_timeBomb > 0.0f) {
			Invoke ("OnBomb", _timeBomb);
		}
	}

	void OnDespawned () {
		_instances.Remove (this);
	}

	public void OnCollisionMob (Mob mob) {
		if (_death) {
			return;
		}
		// Relies on OnProjectileShot having stored the shot args before any mob contact.
		if (0 == _magicItemId) {
			GameManager._instance.SetShotResult (_projectileShotArgs._shotIndex, true);
		}

		_curCollisionMobCount++;
		_curFsm.Fsm.Event(_fsmEvent_collision_mob);

		if(null != _collisionMobEffectPrefab){
			PoolManager.Pools["WeaponEffect"].Spawn (_collisionMobEffectPrefab.transform, _curTransform.position, _curTransform.rotation);
		}

		// With a limit of 3, the third mob hit sends OnDeath.
		if (_curCollisionMobCount >= _collisionMobCountMax) {
			SendMessage ("OnDeath");
		}
	}

	void OnCollisionGround () {
		if (_death) {
			return;
		}

		// OnBomb ends in OnDeath, yet the ground effect and FSM event below still run because this
		// method already passed its death check.
		if (_bomb && !_bombState) {
			OnBomb ();
		}

		if (null != _collisionGroundEffectPrefab) {
			PoolManager.Pools["WeaponEffect"].Spawn (_collisionGroundEffectPrefab.transform, _curTransform.position, _curTransform.rotation);
		}

		_curFsm.Fsm.Event(_fsmEvent_collision_ground);
	}

	void OnDeath () {
		if (_death) {
			return;
		}

		// An unfired bomb fires first; OnBomb ends in OnDeath, which finishes the death.
		if (_bomb && !_bombState) {
			OnBomb ();
			return;
		}

		// Set before any effect so later hits, ground contacts and timers return early.
		_death = true;

		if (null != _deathEffectPrefab) {
			PoolManager.Pools["WeaponEffect"].Spawn (_deathEffectPrefab.transform, _curTransform.position, _curTransform.rotation);
		}

		_curFsm.Fsm.Event(_fsmEvent_death);
	}

	void OnTriggerEnter (Collider other) {
		switch(other.tag){
		case "Ground":
			SendMessage ("OnCollisionGround");
			break;
		case "Mob":
			if (!_death) {
				other.gameObject.SendMessage ("OnCollisionProjectile", this);

				// Bombs skip direct hit damage; their damage comes from the blast instead.
				if (!_bomb) {
					MobDamageArgs mobDamageArgs = new MobDamageArgs ();
					if (0 != _magicItemId) {
						mobDamageArgs._isSuperShot = false;
						mobDamageArgs._iteminfo = GameManager._instance.iteminfos [_magicItemId];
					} else {
						mobDamageArgs._isSuperShot = _projectileShotArgs._isSuperShot;
						mobDamageArgs._iteminfo = _projectileShotArgs._iteminfoComWeapon.curIteminfo;
					}
					mobDamageArgs._projectileStrikingPowerRate = _strikingPowerRate;
					mobDamageArgs._effectPrefab = _damageEffectPrefab;
					other.gameObject.SendMessage ("OnDamageByWeapon", mobDamageArgs);
				}
			}
			break;
		}
	}

	void OnProjectileShot (ProjectileShotArgs args) {
		curTransform.position = args._pos;
		// The shot angle is offset by 270 degrees around z, so an angle of 0 gives 270.
		curTransform.eulerAngles = new Vector3 (0.0f, 0.0f, args._angle + 270.0f);

		_projectileShotArgs = args;
	}

	void OnDrawGizmos () {
		if (_drawGizmos) {
			Gizmos.color = new Color (1.0f, 0.0f, 0.0f, 0.25f);
			Gizmos.DrawSphere (transform.position, _bombRadius);
		}
	}

	void OnBomb () {
		if (_death) {
			return;
		}
		if (_bombState) {
			return;
		}
		// Set before the blast so the OnDeath call below does not detonate again and completes the
		// death.
		_bombState = true;

		if (null != _bombEffectPrefab) {
			PoolManager.Pools["WeaponEffect"].Spawn (_bombEffectPrefab.transform, _curTransform.position, Quaternion.identity);
		}

		// Only colliders on GameManager's mob layer within _bombRadius are hit, and each gets its
		// own damage args.
		Collider[] cols = Physics.OverlapSphere (_curTransform.position, _bombRadius, GameManager._instance._mobLayerMask.value);
		foreach (var col in cols) {
			MobDamageArgs mobDamageArgs = new MobDamageArgs ();
			if (0 != _magicItemId) {
				mobDamageArgs._isSuperShot = false;
				mobDamageArgs._iteminfo = GameManager._instance.iteminfos [_magicItemId];
			} else {
				mobDamageArgs._isSuperShot = _projectileShotArgs._isSuperShot;
				mobDamageArgs._iteminfo = _projectileShotArgs._iteminfoComWeapon.curIteminfo;
			}
			mobDamageArgs._projectileStrikingPowerRate = _strikingPowerRate;
			mobDamageArgs._effectPrefab = _damageEffectPrefab;

			col.SendMessage ("OnDamageByWeapon", mobDamageArgs);
		}

		OnDeath ();
	}

	void LateUpdate () {
		Vector3 myP = _curTransform.position;
		Vector3 min = _liveBoundaryCenter - _liveBoundarySize * 0.5f;
		Vector3 max = _liveBoundaryCenter + _liveBoundarySize * 0.5f;
		// Z is ignored, so depth never despawns a projectile.
		if (myP.x < min.x || myP.x > max.x || myP.y < min.y || myP.y > max.y) {
			CustomPoolManager.Despawn (_curGameObject);
		}
	}
}
