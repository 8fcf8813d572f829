/*
 * Decides and applies rewards dropped by dead mobs. OnMobDeath skips bosses, rolls a drop chance
 * built from GameManager values, then picks one entry of _mobRewards by weight. An entry without a
 * pickup effect prefab is applied at once through OnEffectDestory; otherwise a pickup is spawned
 * at the mob and tagged with its reward type. OnEffectDestory heals the castle, adds a timed buff
 * or fills weapon MP, then spawns the entry's second world effect; it does nothing once the stage
 * has finished.
 */
using System;
using UnityEngine;

public class MobrewardManager : MonoBehaviour {

	public enum MobrewardType{
		CastleHealing,
		WeaponCooltime,
		StrikingPower,
		WeaponFillMp,
		MobHpSuck,
	}

	[Serializable]
	public class Mobreward {

		public MobrewardType _mobrewardType;
		/// <summary>
		/// Relative weight in the pick; an entry with 0 is never chosen.
		/// </summary>
		public int _probability;
		public GameObject _mobrewardEffectPrefab;
		public GameObject _worldEffectPrefab;
		public GameObject _worldEffect2Prefab;
	}

	public static MobrewardManager _instance;
	public Mobreward[] _mobRewards;
	public float _castleHealingHp;
	public float _weaponFillMpRate;
	public float _weaponCooltimeDuration;
	public float _strikingPowerDuration;
	public float _mobHpSuckDuration;

	public void OnEffectDestory (MobrewardType mobrewardType) {
		if (Stage.StageState.Finish == Stage._instance.curStageState) {
			return;
		}

		Debug.Log ("OnEffectDestory " + mobrewardType.ToString ());

		switch(mobrewardType){
		case MobrewardType.CastleHealing:
			// The heal is a fraction of max HP: hpMax 1000 with _castleHealingHp 0.1 heals 100.
			Castle._instance.HealingHP (Castle._instance.hpMax * _castleHealingHp);
			break;
		case MobrewardType.WeaponCooltime:
			BuffManager._instance.AddBuff (BuffManager.BuffType.WeaponCooltimeByReward, _weaponCooltimeDuration);
			break;
		case MobrewardType.WeaponFillMp:
			foreach (var kvp in Weapon._instances) {
				// Every weapon in Weapon._instances gains MP by the same rate.
				kvp.Value.AddMpByRate (_weaponFillMpRate);
			}
			break;
		case MobrewardType.StrikingPower:
			BuffManager._instance.AddBuff (BuffManager.BuffType.WeaponStrikingPower, _strikingPowerDuration);
			break;
		case MobrewardType.MobHpSuck:
			BuffManager._instance.AddBuff (BuffManager.BuffType.MobHpSuck, _mobHpSuckDuration);
			break;
		}

		// The array is indexed by enum value, so _mobRewards must list entries in MobrewardType
		// order, CastleHealing first and MobHpSuck last.
		Mobreward mobreward = _mobRewards [(int)mobrewardType];
		if (null != mobreward._worldEffect2Prefab) {
			PoolManager.Pools["MobrewardEffect"].Spawn (mobreward._worldEffect2Prefab.transform);
		}
	}

	public void OnMobDeath (Mob mob) {
		if (Mob.MobClass.Boss == mob._mobClass) {
			return;
		}

		// Example: a percent of 10, factor 0.5 and base 5 give a 10% drop chance.
		float rewardDropProbability = GameManager._instance.GetRewardDropProbabilityPercent () * GameManager._instance._rewardDropProbabilityPercentFactor1 + GameManager._instance._rewardDropProbabilityPercentBase;
		float hitProbability =  UnityEngine.Random.Range(0.0f, 100.0f);
		Debug.Log ("RewardDropProbability=" + rewardDropProbability);
		// At 100 or more every kill drops; at exactly 0 none does; otherwise the drop happens when
		// the 0 to 100 roll is not above the chance.
		if (rewardDropProbability < 100.0f) {
			if (0.0f == rewardDropProbability) {
				return;
			}
			if (rewardDropProbability < hitProbability) {
				return;
			}
		}

		int sum = 0;
		foreach (Mobreward mobreward in _mobRewards) {
			sum += mobreward._probability;
		}

		// The integer Range excludes sum. Weights 3, 1, 6 give 0 to 9; a value of 3 reaches 0
		// after the first entry and -1 after the second, so the second is picked.
		int randomValue = UnityEngine.Random.Range (0, sum);
		foreach (Mobreward mobreward in _mobRewards) {
			randomValue -= mobreward._probability;
			if(randomValue < 0){
				if(null == mobreward._mobrewardEffectPrefab){
					OnEffectDestory (mobreward._mobrewardType);
				}else{
					Vector3 pos = mob.curTransform.position;
					pos.z = pos.y;
					GameObject effectGo = PoolManager.Pools ["MobrewardEffect"].Spawn (mobreward._mobrewardEffectPrefab.transform, pos, Quaternion.identity).gameObject;
					// The pickup prefab must hold an EffectMobrewardHelper in its children.
					effectGo.GetComponentInChildren<EffectMobrewardHelper>().SetMobrewardType(mobreward._mobrewardType);
				}

				if(null != mobreward._worldEffectPrefab){
					PoolManager.Pools["MobrewardEffect"].Spawn (mobreward._worldEffectPrefab.transform);
				}


				return;
			}
		}

		// Reached only when no entry was picked, e.g. an empty array or all weights 0, where
		// Range(0, 0) yields 0.
		Debug.LogError ("Mobreward!!! Error");
	}
		

	void Awake () {
		_instance = this;
	}
}
