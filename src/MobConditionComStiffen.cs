/*
 * Puts the Mob on the same GameObject into a timed stiffened state. OnStiffen ignores a new
 * request while an effect instance exists unless _force is set; otherwise it ends the current
 * state and Begin lowers moveSpeedRate by one, schedules End and sends the begin FSM event. End
 * restores the speed and sends the end event only while active. A freeze, burn, despawn or mob
 * death also ends it.
 */
using UnityEngine;

public class MobConditionComStiffen : MonoBehaviour {

	public GameObject _mobEffectPrefab;
	public float _durationResistance;
	public string _fsmEvent_begin_stiffen = "MobConditionComStiffen_begin_stiffen";
	public string _fsmEvent_end_stiffen = "MobConditionComStiffen_end_stiffen";

	protected bool _conditionActive;
	protected Mob _mob;
	protected Transform _curTransform;
	protected GameObject _mobEffectInstance;
	protected SpecialAttackComStiffen _specialAttackComStiffen;
	protected bool _superShot;

	void Awake () {
		_mob = GetComponent<Mob> ();
		_curTransform = transform;
	}

	void OnDespawned () {
		End ();
	}

	void Begin () {
		End ();

		_conditionActive = true;

		if (null != _mobEffectPrefab) {
			_mobEffectInstance = PoolManager.Pools["MobEffect"].Spawn (_mobEffectPrefab.transform).gameObject;
		}
		// One speed step removed here is given back in End, e.g. 1 becomes 0 and then 1 again.
		_mob.moveSpeedRate--;

		CancelInvoke ("End");
		Invoke ("End", _specialAttackComStiffen.GetDuration (_superShot) * (1.0f - _durationResistance));

		_mob.curFsm.Fsm.Event(_fsmEvent_begin_stiffen);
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
		_mob.moveSpeedRate++;

		_mob.curFsm.Fsm.Event(_fsmEvent_end_stiffen);
	}

	void OnFreeze (MobConditionComFreezeArgs args) {
		End ();
	}

	void OnBurn (MobConditionComBurnArgs args) {
		End ();
	}

	void OnStiffen (MobConditionComStiffenArgs args) {
		// The guard tests the effect instance, not _conditionActive: with no effect prefab the
		// instance stays null, so every stiffen message restarts the state.
		if (null != _mobEffectInstance && !args._force) {
			return;
		}
		End ();

		_specialAttackComStiffen = args._specialAttackComStiffen;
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
