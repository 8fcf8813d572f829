/*
 * Holds per-mob-class stat tuning and exposes it through a static instance set in Awake and
 * cleared in OnDestroy. Each property grows linearly with the current stage: factor1 +
 * (curStageIndex - 1) * factor2, so stage 1 yields factor1 alone. Every getter reads
 * Stage._instance, which must exist when it is called. The FSM prefab fields are held alongside
 * the stat factors.
 */
using UnityEngine;

public class MobConstants : MonoBehaviour {

	public static MobConstants _instance;
	public float _chickenDefaultHpFactor1;
	public float _chickenDefaultHpFactor2;
	public float _chickenDefaultStrikingPowerFactor1 = 2.0f;
	public float _chickenDefaultStrikingPowerFactor2 = 0.47f;
	public float _championDefaultHpFactor1;
	public float _championDefaultHpFactor2;
	public float _championDefaultStrikingPowerFactor1 = 2.0f;
	public float _championDefaultStrikingPowerFactor2 = 0.47f;
	public float _bossDefaultHpFactor1 = 50.0f;
	public float _bossDefaultHpFactor2 = 45.0f;
	public float _bossDefaultStrikingPowerFactor1 = 1.6f;
	public float _bossDefaultStrikingPowerFactor2 = 1.6f;

	public GameObject _chickenFSMPrefab;
	public GameObject _championFSMPrefab;
	public GameObject _bossFSMPrefab;

	void Awake () {
		_instance = this;
	}

	void OnDestroy () {
		_instance = null;
	}

	public float chickenDefaultHp{
		get {
			return _chickenDefaultHpFactor1 + (Stage._instance.curStageIndex - 1) * _chickenDefaultHpFactor2;
		}
	}

	public float chickenDefaultStrikingPower{
		get {
			return _chickenDefaultStrikingPowerFactor1 + (Stage._instance.curStageIndex - 1) * _chickenDefaultStrikingPowerFactor2;
		}
	}

	public float championDefaultHp {
		get {
			return _championDefaultHpFactor1 + (Stage._instance.curStageIndex - 1) * _championDefaultHpFactor2;
		}
	}

	public float championDefaultStrikingPower{
		get {
			return _championDefaultStrikingPowerFactor1 + (Stage._instance.curStageIndex - 1) * _championDefaultStrikingPowerFactor2;
		}
	}

	/// <summary>
	/// With the defaults at stage 3: 50 + 2 * 45 = 140.
	/// </summary>
	public float bossHp {
		get {
			return _bossDefaultHpFactor1 + (Stage._instance.curStageIndex - 1) * _bossDefaultHpFactor2;
		}
	}

	/// <summary>
	/// With the defaults at stage 3: 1.6 + 2 * 1.6 = 4.8.
	/// </summary>
	public float bossStrikingPower {
		get {
			return _bossDefaultStrikingPowerFactor1 + (Stage._instance.curStageIndex - 1) * _bossDefaultStrikingPowerFactor2;
		}
	}
}
