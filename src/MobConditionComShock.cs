/*
 * Applies a timed slow to the Mob on the same GameObject. OnShock ends any current shock, stores
 * the new source, and Begin spawns a pooled effect, subtracts the source's slow rate from
 * moveSpeedRate and schedules End after the resisted duration. End adds the same rate back only
 * while the shock is active; a despawn or mob death also ends it.
 */
using UnityEngine;

public class MobConditionComShock : MonoBehaviour {

	public GameObject _mobEffectPrefab;
	public float _durationResistance;

	protected bool _conditionActive;
	protected Mob _mob;
	protected Transform _curTransform;
	protected GameObject _mobEffectInstance;
	protected SpecialAttackComShock _specialAttackComShock;
	protected bool _superShot;

	void Awake () {
		_mob = GetComponent<Mob> ();
		_curTransform = transform;
	}

	void OnDespawned () {
		End ();
	}

	void Begin () {
		Debug.Log ("begin Shock");
		_conditionActive = true;

		if (null != _mobEffectPrefab) {
			_mobEffectInstance = PoolManager.Pools["MobEffect"].Spawn (_mobEffectPrefab.transform).gameObject;
		}
		// Example: rate 0.3 turns a moveSpeedRate of 1 into 0.7 until End restores it.
		_mob.moveSpeedRate -= _specialAttackComShock.GetSlowRate (_superShot);

		CancelInvoke ("End");
		Invoke ("End", _specialAttackComShock.GetDuration (_superShot) * (1.0f - _durationResistance));
	}

	void End () {
		if (null != _mobEffectInstance) {
			PoolManager.Pools ["MobEffect"].Despawn (_mobEffectInstance.transform);
			_mobEffectInstance = null;
		}

		if(!_conditionActive){
			return;
		}

		_conditionActive = false;
		// The restore reads the slow rate from the stored source, which OnShock only replaces
		// after End, so the old rate is the one given back.
		_mob.moveSpeedRate += _specialAttackComShock.GetSlowRate (_superShot);

		Debug.Log ("end Shock");
	}

	void OnShock (MobConditionComShockArgs args) {
		End ();

		_specialAttackComShock = args._specialAttackComShock;
		_superShot = args._superShot;

		Begin ();
	}

	void OnMobDeath () {
		End ();
	}

	void LateUpdate () {
		if (null != _mobEffectInstance) {
			_mobEffectInstance.transform.localPosition = _mob._model.transform.position + _mobEffectPrefab.transform.position;
		}
	}
}
