/*
 * Puts the Mob on the same GameObject into a timed frozen state. OnFreeze ends any current freeze,
 * stores the new source, then Begin spawns a pooled effect, lowers the mob's moveSpeedRate by one,
 * schedules End after the resisted duration and sends the begin event to the mob's FSM. End undoes
 * the speed change and sends the end event only while the condition is active, so each decrement
 * is paired with one increment. A burn, despawn or mob death also ends the freeze.
 */
using UnityEngine;

public class MobConditionComFreeze : MonoBehaviour {

	public GameObject _mobEffectPrefab;
	public float _durationResistance;
	public string _fsmEvent_begin_freeze = "MobConditionComFreeze_begin_freeze";
	public string _fsmEvent_end_freeze = "MobConditionComFreeze_end_freeze";

	protected bool _conditionActive;
	protected Mob _mob;
	protected Transform _curTransform;
	protected GameObject _mobEffectInstance;
	protected SpecialAttackComFreeze _specialAttackComFreeze;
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

		Debug.Log ("begin Freeze");
		_conditionActive = true;

		if (null != _mobEffectPrefab) {
			_mobEffectInstance = PoolManager.Pools["MobEffect"].Spawn (_mobEffectPrefab.transform).gameObject;
		}
		// Example: moveSpeedRate 1 becomes 0 while frozen and returns to 1 in End.
		_mob.moveSpeedRate--;

		CancelInvoke ("End");
		// Duration 2 s with resistance 0.5 schedules End after 1 s.
		Invoke ("End", _specialAttackComFreeze.GetDuration (_superShot) * (1.0f - _durationResistance));

		_mob.curFsm.Fsm.Event(_fsmEvent_begin_freeze);
	}

	void End () {
		if (null != _mobEffectInstance) {
			PoolManager.Pools ["MobEffect"].Despawn (_mobEffectInstance.transform);
			_mobEffectInstance = null;
		}

		// The effect is released even when inactive, but speed and FSM changes run only once per
		// active freeze.
		if(!_conditionActive){
			return;
		}

		_conditionActive = false;
		_mob.moveSpeedRate++;

		_mob.curFsm.Fsm.Event(_fsmEvent_end_freeze);

		Debug.Log ("end Freeze");
	}

	void OnFreeze (MobConditionComFreezeArgs args) {
		End ();

		_specialAttackComFreeze = args._specialAttackComFreeze;
		_superShot = args._superShot;

		Begin ();
	}
	
	void OnBurn (MobConditionComBurnArgs args) {
		End ();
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
