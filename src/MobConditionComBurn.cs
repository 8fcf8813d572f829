/*
 * Applies a timed damage-over-time condition to the Mob on the same GameObject. OnBurn ends any
 * running burn, stores the new source and super-shot flag, then Begin spawns a pooled "MobEffect"
 * instance, repeats DoBurn at the source's interval and schedules End after the resisted duration.
 * End stops both timers and returns the effect to the pool. A freeze, despawn or mob death also
 * ends the burn, and LateUpdate keeps the effect on the model.
 */
using UnityEngine;

public class MobConditionComBurn : MonoBehaviour {

	public GameObject _mobEffectPrefab;
	/// <summary>
	/// Fraction cut from the burn duration: a 4 s burn with 0.25 resistance ends after 3 s; 1 gives
	/// zero delay.
	/// </summary>
	public float _durationResistance;

	protected bool _conditionActive;
	protected Mob _mob;
	protected Transform _curTransform;
	protected GameObject _mobEffectInstance;
	protected SpecialAttackComBurn _specialAttackComBurn;
	protected bool _superShot;

	void Awake () {
		_mob = GetComponent<Mob> ();
		_curTransform = transform;
	}

	void OnDespawned () {
		End ();
	}

	void Begin () {
		Debug.Log ("begin Burn");
		_conditionActive = true;

		if (null != _mobEffectPrefab) {
			_mobEffectInstance = PoolManager.Pools["MobEffect"].Spawn (_mobEffectPrefab.transform).gameObject;
		}

		// The first tick lands one interval after Begin, not at once; damage per tick is read
		// fresh in DoBurn.
		InvokeRepeating ("DoBurn", _specialAttackComBurn.GetInterval (_superShot), _specialAttackComBurn.GetInterval (_superShot));

		CancelInvoke ("End");
		Invoke ("End", _specialAttackComBurn.GetDuration (_superShot) * (1.0f - _durationResistance));
	}

	void End () {
		// Both timers are cancelled before the active check, so a call on an idle burn still
		// leaves no ticks running.
		CancelInvoke ("DoBurn");
		CancelInvoke ("End");

		if (null != _mobEffectInstance) {
			PoolManager.Pools ["MobEffect"].Despawn (_mobEffectInstance.transform);
			_mobEffectInstance = null;
		}

		if(!_conditionActive){
			return;
		}

		_conditionActive = false;

		Debug.Log ("end Burn");
	}

	void OnBurn (MobConditionComBurnArgs args) {
		// Ending first clears the previous ticks and effect, so a second burn restarts the timer
		// rather than stacking ticks.
		End ();

		_specialAttackComBurn = args._specialAttackComBurn;
		_superShot = args._superShot;

		Begin ();
	}

	void OnFreeze (MobConditionComFreezeArgs args) {
		End ();
	}

	void OnMobDeath () {
		End ();
	}

	void DoBurn () {
		_mob.SendMessage ("OnBurnDamage", _specialAttackComBurn.GetDamageHp (_superShot));
	}

	void LateUpdate () {
		if (null != _mobEffectInstance) {
			// The prefab's own position is used as an offset from the model's world position.
			_mobEffectInstance.transform.localPosition = _mob._model.transform.position + _mobEffectPrefab.transform.position;
		}
	}
}
