/*
 * Holds the tuning data the stage reads through _instance: which chicken, boss and champion
 * prefabs fit which stage ranges, per-phase spawn limits, and formulas that turn the stage index
 * and castle HP into goal HP and spawn intervals. Stage and Castle instances must exist whenever
 * goalHp or interval is read.
 */
using UnityEngine;

public class StageConstants : MonoBehaviour {

	public static StageConstants _instance;

	[System.Serializable]
	public class ChickenMobSpawnData
	{
		public string _prefabPath;

		public int _beginStageIndex;
		/// <summary>
		/// Values below 1 leave the range with no upper bound.
		/// </summary>
		public int _endStageIndex = 0;
		public int _probability;
	}
	public ChickenMobSpawnData[] _chickenMobSpawnDatas;

	[System.Serializable]
	public class BossMobSpawnData
	{
		public string _prefabPath;

		public int _beginBossStageIndex;
		public int _endBossStageIndex = 0;

	}
	public BossMobSpawnData[] _bossMobSpawnDatas;

	[System.Serializable]
	public class NormalStateChickenSpawnData
	{
		public int _activeMobLimitCount;

		public float goalHp
		{
			get
			{				
				// Left grows linearly and right by a power of the stage index; with factors 100,
				// 10, 2, 2, 1, 4 at stage 3, left is 120 and right is (2 + 9) / 4 = 2.75, giving
				// 330.
				float left = _goalHpFactor1 + (Stage._instance.curStageIndex-1) * _goalHpFactor2;
				float right = (_goalHpFactor3 + Mathf.Pow(Stage._instance.curStageIndex, _goalHpFactor4)*_goalHpFactor5)/_goalHpFactor6;
				return left*right;
			}
		}

		public float _goalHpFactor1;

		public float _goalHpFactor2;

		public float _goalHpFactor3;
		public float _goalHpFactor4;
		public float _goalHpFactor5;
		public float _goalHpFactor6;



	}
	public NormalStateChickenSpawnData _normalStateChickenSpawnData;

	[System.Serializable]
	public class RushStateChickenSpawnData
	{
		public float _spawnIntervalMin;
		public float _spawnIntervalMax;

		public int _activeMobLimitCount;

		public float goalHp
		{
			get
			{				
				// Same formula as the normal phase, with the rush factors.
				float left = _goalHpFactor1 + (Stage._instance.curStageIndex-1) * _goalHpFactor2;
				float right = (_goalHpFactor3 + Mathf.Pow(Stage._instance.curStageIndex, _goalHpFactor4)*_goalHpFactor5)/_goalHpFactor6;
				return left*right;
			}
		}

		public float _goalHpFactor1;
		public float _goalHpFactor2 = 0;

		public float _goalHpFactor3 = 0f;
		public float _goalHpFactor4 = 0f;
		public float _goalHpFactor5 = 0f;
		public float _goalHpFactor6 = 0f;

		public float _interval;
	}
	public RushStateChickenSpawnData _rushStateChickenSpawnData;

	[System.Serializable]
	public class BossStateChickenSpawnData
	{
		public float _firstInterval;
		public int _activeMobLimitCount;
	}
	public BossStateChickenSpawnData _bossStateChickenSpawnData;

	[System.Serializable]
	public class CommonChickenSpawnData
	{
		public float _intervalFactor1;
		public float _intervalFactor2;
		public float _intervalFactor3;
		public float _intervalFactor4;
		public float _intervalFactor5;

		public float interval
		{
			get
			{
				// With factors 3, 2 and 0.1, the castle at 25% HP and a kill sum of 5, this gives
				// 3 + 1.5 - 0.5 = 4; a random offset within plus or minus _intervalFactor5 is then
				// added and the result kept at least _intervalFactor4.
				float result = _intervalFactor1 + _intervalFactor2*(1f-Castle._instance.curHp/Castle._instance.hpMax) - Stage._instance.chickenSpawnIntervalFactorSum*_intervalFactor3;
				return Mathf.Max(result + Random.Range(-_intervalFactor5,_intervalFactor5), _intervalFactor4);
			}		
		}


	}
	public CommonChickenSpawnData _commonChickenSpawnData;

	[System.Serializable]
	public class ChampionMobSpawnData
	{
		public int _beginStageIndex;
		public int _endStageIndex;
		public string[] _prefabPaths;
	}
	public ChampionMobSpawnData[] _championMobSpawnDatas;

	/// <summary>
	/// Every stage index divisible by this is a boss stage.
	/// </summary>
	public int _bossStageCycle = 10;
	public int _firstChampionStage = 5;
	public int _championStageTermFactor1 = 3;
	public int _championStageTermFactor2 = 5;

	public float _championSpawnGoalHpRate = 0.5f;

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		_instance = null;
	}

}
