/*
 * Weapon item data. Awake scales the shop values of strike power and knockback by how many
 * projectiles or tracers the normal launcher fires, then registers the five values with the
 * sibling Iteminfo. GetStrikePowerWithRandomFactor gives damage per hit. The message handlers turn
 * shot, damage and death events into camera shakes sent to GameCamera, and each shake is skipped
 * when its duration is not positive.
 */
using UnityEngine;

/// <summary>
/// Payload for the OnMobDeath message: the mob, and whether the killing shot was a super shot.
/// </summary>
public class IteminfoComWeaponDeathArgs {
	public Mob _mob;
	public bool _superShot;
}

public class IteminfoComWeapon : MonoBehaviour {
	public WeaponUpgradableValue _strikePower;
	public float _strikePowerRandomFactor;
	public WeaponUpgradableValue _criticalProbability;
	public WeaponUpgradableValue _mpMaxValue;
	public WeaponUpgradableValue _mpRecoveryValue;
	public WeaponUpgradableValue _knockback;
	public float _criticalStrikePowerRate = 1.5f;
	public float _criticalKnockbackRate = 1.0f;
	public float _coolTime;
	public float _requiredMp;
	public float _shotAngleMin;
	public float _shotAngleMax;
	public bool _automaticShot;
	public GameCameraShakeArgs _shotCameraShake;
	public GameCameraShakeArgs _normalDamageCameraShake;
	public GameCameraShakeArgs _criticalDamageCameraShake;
	public GameCameraShakeArgs _mobDeathCameraShake;

	public GameObject _normalLauncher;
	public GameObject _superLauncher;

	public string[] _attributeIconNames;

	protected Iteminfo _curIteminfo;
	public Iteminfo curIteminfo {get {return _curIteminfo;}}

	public float GetStrikePowerWithRandomFactor() {
		// Uses the value without the shop factor, so this is damage per projectile or tracer.
		float strikePower = _strikePower.GetValue(false);

		// Example: power 10 with factor 0.2 gives a result between 8 and 12.
		float randomRate = 1.0f + Random.Range(-_strikePowerRandomFactor, _strikePowerRandomFactor);

		return strikePower * randomRate;
	}


	void Awake() {
		if(null != _normalLauncher) {
			LauncherComProjectile comProjectile = _normalLauncher.GetComponent<LauncherComProjectile>();
			if(null != comProjectile) {
				_strikePower.SetShopFactor(comProjectile.projectileCount);
				_knockback.SetShopFactor(comProjectile.projectileCount);
			}

			LauncherComGun comGun = _normalLauncher.GetComponent<LauncherComGun>();
			// If the launcher has both components, the gun's tracer count overwrites the
			// projectile count.
			if(null != comGun) {
				_strikePower.SetShopFactor(comGun.tracerCount);
				_knockback.SetShopFactor(comGun.tracerCount);
			}
		}

		_curIteminfo = GetComponent<Iteminfo>();

		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.WEAPON_STRIKE_POWER, _strikePower);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.WEAPON_CRITICAL_PROBABILITY, _criticalProbability);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.WEAPON_MP_MAX_VALUE, _mpMaxValue);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.WEAPON_MP_RECOVERY_VALUE, _mpRecoveryValue);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.WEAPON_KNOCKBACK, _knockback);
	}

	void OnMobDamageSuccess(SpecialAttackComMobDamageSuccessArgs args) {
		if(args._superShot) {
			if(_criticalDamageCameraShake._duration > 0f) {
				GameCamera._instance.SendMessage("OnCameraShake", _criticalDamageCameraShake);
			}
		}
		else {
			if(_normalDamageCameraShake._duration > 0f) {
				GameCamera._instance.SendMessage("OnCameraShake", _normalDamageCameraShake);
			}
		}
	}


	/// <summary>
	/// A death sends the damage shake and then the separate death shake, so both can play.
	/// </summary>
	void OnMobDeath(IteminfoComWeaponDeathArgs args) {
		if(args._superShot) {
			if(_criticalDamageCameraShake._duration > 0f) {
				GameCamera._instance.SendMessage("OnCameraShake", _criticalDamageCameraShake);
			}
		}
		else {
			if(_normalDamageCameraShake._duration > 0f) {
				GameCamera._instance.SendMessage("OnCameraShake", _normalDamageCameraShake);
			}
		}

		if(_mobDeathCameraShake._duration > 0f) {
			GameCamera._instance.SendMessage("OnCameraShake", _mobDeathCameraShake);
		}
	}

	void OnShot() {
		if(_shotCameraShake._duration > 0f) {
			GameCamera._instance.SendMessage("OnCameraShake", _shotCameraShake);
		}
	}
}
