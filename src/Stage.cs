/*
 * Drives one stage as a state machine held in _curStageState. Load preloads and pools every prefab
 * the stage can need, then the On...Start methods move Normal on to Rush or Boss, Victory on to
 * EndingScene and Finish, and Lose straight to Finish, each returning early if its state is
 * already set. Update checks castle HP and goal progress every frame, while Invoke loops that
 * reschedule themselves spawn chickens whose max HP OnMobSpawn adds toward the phase goal. Timed
 * steps are chained with Invoke by method name, so CancelInvoke in Victory, Lose, boss death and
 * Reset stops every pending loop and transition at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JalraZo.Collections;
using JalraZo.Security;

public class Stage : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; StageConstants reads curStageIndex through it.
	/// </summary>
	public static Stage _instance;

	protected ev_int _curStageIndex;
	public int curStageIndex 
	{
		get { return _curStageIndex; }
		set { _curStageIndex = value; }
	}

	/// <summary>
	/// The ...Scene values are waiting periods between a start effect and the Invoke that begins
	/// the phase; only Normal, Rush and Boss count as active for spawning.
	/// </summary>
	public enum StageState
	{
		Before,

		NormalScene,
		Normal,

		RushScene,
		Rush,

		BossScene,
		Boss,

		Lose,
		Victory,

		EndingScene,
		Finish,
	}

	protected StageState _curStageState;
	public StageState curStageState { get { return _curStageState; } }

	/// <summary>
	/// Sum of _chickenSpawnIntervalFactor over chickens that died since the stage or boss phase
	/// began; CommonChickenSpawnData.interval subtracts it, scaled, so kills shorten the spawn
	/// interval.
	/// </summary>
	protected ev_float _chickenSpawnIntervalFactorSum;
	public float chickenSpawnIntervalFactorSum { get { return _chickenSpawnIntervalFactorSum; } }
	protected ev_int _chickenProbabilitySum;
	protected GameObject _bossPrefabCache;
	/// <summary>
	/// Chicken prefabs mapped to their spawn weights, filled by Load and read by ElectChicken; a
	/// prefab listed in several entries can hold several weights.
	/// </summary>
	protected MultiDictionary<GameObject, int> _chickenPrefabCaches = new MultiDictionary<GameObject, int>(true);
	/// <summary>
	/// Total hpMax of chickens spawned in Normal and in Rush, compared with each phase's goalHp to
	/// stop spawning and move on.
	/// </summary>
	protected ev_float _normalStateChickenSpawnHp;
	protected ev_float _rushStateChickenSpawnHp;
	protected ev_bool _isChampionStage;
	protected ev_bool _championSpawned;
	protected List<GameObject> _championPrefabCaches = new List<GameObject>();

	protected ev_bool _stageCleared = false;

	/// <summary>
	/// True when the stage index is a multiple of _bossStageCycle; with the default 10, stages 10
	/// and 20 are boss stages and 15 is not.
	/// </summary>
	public bool isBossStage
	{
		get
		{
			return ((ev_int)0 == (_curStageIndex % (ev_int)StageConstants._instance._bossStageCycle));
		}
	}

	public bool isActivedState
	{
		get
		{
			switch(_curStageState)
			{
				case StageState.Normal:
				case StageState.Rush:
				case StageState.Boss:
					return true;
			}
			return false;
		}
	}

	protected float _loadProgress = 0f;
	public float loadProgress { get { return _loadProgress; } }

	protected ev_int _jewel;
	public int jewel 
	{
		get { return _jewel; }	
		set { _jewel = value; }
	}

	public bool stageCleared
	{
		get { return _stageCleared; }
	}

	public GameObject bossPrefabCache
	{
		get { return _bossPrefabCache; }
	}

	public bool isChampionStage
	{
		get { return _isChampionStage; }
	}

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		_instance = null;
	}

	// Use this for initialization
	void Start () 
	{
		Reset();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Defeat and the end of the ending scene are checked before the freeze test, so the castle
		// can still fall while a StageStateFreezer is active.
		switch(_curStageState)
		{
			case StageState.Normal:
			if(Castle._instance.curHp <= 0f)
			{
				OnLoseStart();
				return;
			}
			break;

			case StageState.Rush:
			if(Castle._instance.curHp <= 0f)
			{
				OnLoseStart();
				return;
			}
			break;

			case StageState.Boss:
			if(Castle._instance.curHp <= 0f)
			{
				OnLoseStart();
				return;
			}
			break;

			case StageState.EndingScene:
			if(CutsceneRoot._instances.Count == 0)
			{
				OnFinishStart();
				return;
			}
			break;
		}


		// While frozen, champion spawning and phase changes wait; the spawn loops keep
		// rescheduling themselves.
		if(StageStateFreezer.IsFreezeActived())
		{
			return;
		}

		switch(_curStageState)
		{
			case StageState.Normal:
			{
				// With rate 0.5 and a goal of 400, champions appear once 200 chicken HP has been
				// spawned; _championSpawned keeps this to once per stage.
				float championSpawnGoalHp = StageConstants._instance._normalStateChickenSpawnData.goalHp * StageConstants._instance._championSpawnGoalHpRate;

				if(_championSpawned == false && _isChampionStage && _normalStateChickenSpawnHp >= championSpawnGoalHp)
				{
					_championSpawned = true;

					foreach(GameObject championPrefabCache in _championPrefabCaches)
					{
						CustomPoolManager.Spawn(championPrefabCache);
					}
				}

				// The phase ends only when the HP goal is met and Mob._instances is empty, so
				// leftover chickens and champions must be gone first.
				if(_normalStateChickenSpawnHp >= StageConstants._instance._normalStateChickenSpawnData.goalHp
				&& Mob._instances.Count == 0)
				{
					if(isBossStage == true)
					{
						OnBossSceneStart();
					}
					else
					{
						OnRushSceneStart();
					}
				}
			}
			break;

			case StageState.Rush:
			{
				if(_rushStateChickenSpawnHp >= StageConstants._instance._rushStateChickenSpawnData.goalHp
				&& Mob._liveInstances.Count == 0)
				{
					OnVictoryStart();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Fraction of the current phase's goal already spawned, e.g. 150 of 300 gives 0.5; outside
	/// Normal and Rush it reports 1.
	/// </summary>
	public float GetGoalRate()
	{
		switch(_curStageState)
		{
			case StageState.Normal:
			return _normalStateChickenSpawnHp/StageConstants._instance._normalStateChickenSpawnData.goalHp;

			case StageState.Rush:
			return _rushStateChickenSpawnHp/StageConstants._instance._rushStateChickenSpawnData.goalHp;
		}

		return 1.0f;
	}

	public float GetNormalGoalRate()
	{
		return _normalStateChickenSpawnHp/StageConstants._instance._normalStateChickenSpawnData.goalHp;
	}

	/// <summary>
	/// Coroutine that yields a frame between steps so a loading screen can read loadProgress; it
	/// restores saved slots, picks prefabs, counts instances to reserve, then registers them one
	/// per frame.
	/// </summary>
	public IEnumerator Load()
	{
		Debug.Log("Load Start");

		_loadProgress = 0f;

		_curStageIndex = SaveData.GetCurStage();
		yield return null;

		GameManager._instance.LoadStage1();
		yield return null;
		GameManager._instance.LoadStage2();
		yield return null;

		// Save slots are numbered from 1 while the instances are read from index 0; an id of 0
		// means an empty slot.
		for(int i=0; i<Weapon._instances.Count; ++i)
		{
			Weapon weapon = Weapon._instances[i];
			int id = SaveData.GetWeaponSlot(i+1);
			if(0 == id)
			{
				weapon.weaponinfo = null;
			}
			else
			{
				weapon.weaponinfo = GameManager._instance.iteminfos[id].curWeapon;
			}
		}

		for(int i=0; i<Magic._instances.Count; ++i)
		{
			Magic magic = Magic._instances[i];
			int id = SaveData.GetConsumeSlot(i+1);
			if(0 == id)
			{
				magic.consumeinfo = null;
			}
			else
			{
				magic.consumeinfo = GameManager._instance.iteminfos[id].curConsume;
			}
		}

		_loadProgress = 0.05f;
		yield return null;


		// Caches are emptied before GC.Collect and UnloadUnusedAssets so prefabs from the previous
		// stage are no longer referenced here.
		_chickenPrefabCaches.Clear();
		_championPrefabCaches.Clear();
		_bossPrefabCache = null;
		_championSpawned = false;

		System.GC.Collect();
		Debug.Log("Resources.UnloadUnusedAssets()");
		Resources.UnloadUnusedAssets();

		// Prefab to number of pooled instances to preload; repeats add up, so a chicken also used
		// as a champion reserves 10 + 1 = 11.
		Dictionary<GameObject, int> cpmReserved = new Dictionary<GameObject, int>();

		// One matching ChampionMobSpawnData is picked at random and all of its prefabs are cached.
		if(SaveData.GetNextChampionStage() == SaveData.GetCurStage())
		{
			Debug.Log("ChampionStage!!!");
			_isChampionStage = true;

			List<StageConstants.ChampionMobSpawnData> championMobSpawnDatas = new List<StageConstants.ChampionMobSpawnData>();

			foreach (StageConstants.ChampionMobSpawnData championMobSpawnData in StageConstants._instance._championMobSpawnDatas)
			{
				bool add = false;

				// An end index below 1 leaves the range open: begin 5 with end 0 matches stage 5
				// and every later stage.
				if(championMobSpawnData._endStageIndex < 1)
				{
					if(_curStageIndex >= championMobSpawnData._beginStageIndex)
					{
						add = true;
					}
				}
				else
				{
					if(_curStageIndex >= championMobSpawnData._beginStageIndex && _curStageIndex <= championMobSpawnData._endStageIndex)
					{
						add = true;
					}
				}

				if(add)
				{
					championMobSpawnDatas.Add(championMobSpawnData);
				}
			}

			int index = UnityEngine.Random.Range(0, championMobSpawnDatas.Count);

			foreach (string prefabPath in championMobSpawnDatas[index]._prefabPaths)
			{
				GameObject championPrefabCache = Resources.Load("Char/"+prefabPath, typeof(GameObject)) as GameObject;
				_championPrefabCaches.Add(championPrefabCache);

				Debug.Log(string.Format("Cache champion mob name={0}", championPrefabCache.name));

				int count;
				if(cpmReserved.TryGetValue(championPrefabCache, out count))
				{
					cpmReserved[championPrefabCache] = count + 1;
				}
				else
				{
					cpmReserved.Add(championPrefabCache, 1);
				}
				
			}
		}
		else
		{
			_isChampionStage = false;
		}


		// Weights are summed for ElectChicken; each eligible chicken entry reserves 10 instances.
		_chickenProbabilitySum = 0;
		foreach (StageConstants.ChickenMobSpawnData chickenMobSpawnData in StageConstants._instance._chickenMobSpawnDatas)
		{
			bool add = false;
			if(chickenMobSpawnData._endStageIndex < 1)
			{
				if(_curStageIndex >= chickenMobSpawnData._beginStageIndex)
				{
					add = true;
				}
			}
			else
			{
				if(_curStageIndex >= chickenMobSpawnData._beginStageIndex && _curStageIndex <= chickenMobSpawnData._endStageIndex)
				{
					add = true;
				}
			}

			if(add)
			{
				var chickenPrefab = Resources.Load("Char/"+chickenMobSpawnData._prefabPath, typeof(GameObject)) as GameObject;
				_chickenPrefabCaches.Add(chickenPrefab, chickenMobSpawnData._probability);
				_chickenProbabilitySum += chickenMobSpawnData._probability;

				int count;
				if(cpmReserved.TryGetValue(chickenPrefab, out count))
				{
					cpmReserved[chickenPrefab] = count + 10;
				}
				else
				{
					cpmReserved.Add(chickenPrefab, 10);
				}
			}
		}

		if(isBossStage)
		{
			// Integer division gives the boss stage number, e.g. stage 30 with cycle 10 is boss
			// stage 3, matched against the boss ranges like the stage ranges above.
			int bossStageIndex = (int)(_curStageIndex / (ev_int)StageConstants._instance._bossStageCycle);

			List<string> bossCandidates = new List<string>();
			foreach (StageConstants.BossMobSpawnData bossMpbSpawnData in StageConstants._instance._bossMobSpawnDatas)
			{
				if(bossMpbSpawnData._endBossStageIndex < 1)
				{
					if(bossStageIndex >= bossMpbSpawnData._beginBossStageIndex)
					{
						bossCandidates.Add(bossMpbSpawnData._prefabPath);
					}
				}
				else
				{
					if(bossStageIndex >= bossMpbSpawnData._beginBossStageIndex && bossStageIndex <= bossMpbSpawnData._endBossStageIndex)
					{
						bossCandidates.Add(bossMpbSpawnData._prefabPath);
					}
				}
			}

			int bossPrefabIndex = UnityEngine.Random.Range(0, bossCandidates.Count);
			_bossPrefabCache = Resources.Load("Char/"+bossCandidates[bossPrefabIndex], typeof(GameObject)) as GameObject;
			Debug.Log(string.Format("Cache boss name={0}", _bossPrefabCache.name));

			int count;
			if(cpmReserved.TryGetValue(_bossPrefabCache, out count))
			{
				cpmReserved[_bossPrefabCache] = count + 1;
			}
			else
			{
				cpmReserved.Add(_bossPrefabCache, 1);
			}
		}

		// Each projectile launcher on an equipped weapon reserves 10 instances of its projectile.
		foreach (var s in Weapon._instances) 
		{
			if(null == s.Value.weaponinfo)
			{
				continue;
			}

			LauncherComProjectile[] launcherComProjectileList = s.Value.weaponinfo.GetComponentsInChildren<LauncherComProjectile>();

			foreach (LauncherComProjectile launcherComProjectile in launcherComProjectileList)
			{
				if(null == launcherComProjectile._projectilePrefab)
				{
					continue;
				}

				int count;
				if(cpmReserved.TryGetValue(launcherComProjectile._projectilePrefab, out count))
				{
					cpmReserved[launcherComProjectile._projectilePrefab] = count + 10;
				}
				else
				{
					cpmReserved.Add(launcherComProjectile._projectilePrefab, 10);
				}
			}
		}

		foreach (var s in Magic._instances)
		{
			if(null == s.Value.consumeinfo)
			{
				continue;
			}

			// Magic prefabs are loaded by item id from the Magic folder, one instance each.
			var prefab = Resources.Load("Magic/"+s.Value.consumeinfo.curIteminfo._id.ToString(), typeof(GameObject)) as GameObject;

			int count;
			if(cpmReserved.TryGetValue(prefab, out count))
			{
				cpmReserved[prefab] = count + 1;
			}
			else
			{
				cpmReserved.Add(prefab, 1);
			}
		}

		_loadProgress = 0.1f;
		yield return null;


		int n = 0;

		foreach (var s in cpmReserved)
		{
			// With 4 prefabs progress reads 0.1, 0.325, 0.55 and 0.775 before the final 1, which
			// StageLoadingState waits for.
			_loadProgress = 0.1f + 0.9f * ((float)n/cpmReserved.Keys.Count);
			++n;

			CustomPoolManager.AddPrefab(s.Key, s.Value);

			yield return null;
		}

		_loadProgress = 1f;

		Debug.Log("Load End");
	}

	/// <summary>
	/// Resets per-stage counters, shows the start effect and schedules OnNormalStart after
	/// _startSpawnDelay; the early return keeps a second call from scheduling it twice.
	/// </summary>
	public void OnNormalSceneStart()
	{
		if(_curStageState == StageState.NormalScene)
		{
			return;
		}

		_curStageState = StageState.NormalScene;

		_chickenSpawnIntervalFactorSum = 0f;

		_normalStateChickenSpawnHp = 0f;

		_rushStateChickenSpawnHp = 0f;

		_stageCleared = false;

		_jewel = 0;

		var t = GameManager._instance._startEffectPrefab.transform;
		PoolManager.Pools["IngameEffect"].Spawn(t, t.position, t.rotation);
		// Invoke finds its target by method name, so the string must match the method's name
		// exactly.
		_instance.Invoke("OnNormalStart", GameManager._instance._startSpawnDelay);

		GameLog.instance.OnStageStart(_curStageIndex);

	}

	public void OnNormalStart()
	{
		if(_curStageState == StageState.Normal)
		{
			return;
		}

		_curStageState = StageState.Normal;

		OnNormalModeChickenSpawn();
		CologBinding.STAGE_START();
	}

	/// <summary>
	/// Reached from Update when a non-boss stage meets its normal goal; the start effect is
	/// optional.
	/// </summary>
	public void OnRushSceneStart()
	{
		if(_curStageState == StageState.RushScene)
		{
			return;
		}

		Debug.Log("OnRushSceneStart goalHp="+StageConstants._instance._rushStateChickenSpawnData.goalHp);

		_curStageState = StageState.RushScene;
		Invoke("OnRushStart", GameManager._instance._rushStartDelay);

		if(null != GameManager._instance._rushStartEffectPrefab)
		{
			var t = GameManager._instance._rushStartEffectPrefab.transform;
			PoolManager.Pools["IngameEffect"].Spawn(t, t.position, t.rotation);
		}
	}

	public void OnRushStart()
	{
		if(_curStageState == StageState.Rush)
		{
			return;
		}

		Debug.Log("OnRushStart");

		_curStageState = StageState.Rush;

		OnRushModeChickenSpawn();
	}

	public void OnBossSceneStart()
	{
		if(_curStageState == StageState.BossScene)
		{
			return;
		}

		Debug.Log("OnBossSceneStart");

		_curStageState = StageState.BossScene;
		Invoke("OnBossStart", GameManager._instance._bossStartDelay);

		if(null != GameManager._instance._bossStartEffectPrefab)
		{
			var t = GameManager._instance._bossStartEffectPrefab.transform;
			PoolManager.Pools["IngameEffect"].Spawn(t, t.position, t.rotation);
		}
	}

	/// <summary>
	/// Resetting the kill factor makes boss-phase intervals start from the base value; the boss
	/// spawn loop begins after _firstInterval.
	/// </summary>
	public void OnBossStart()
	{
		if(_curStageState == StageState.Boss)
		{
			return;
		}

		Debug.Log("OnBossStart");

		_curStageState = StageState.Boss;
		_chickenSpawnIntervalFactorSum = 0f;

		Invoke("OnBossModeChickenSpawn", StageConstants._instance._bossStateChickenSpawnData._firstInterval);

		CustomPoolManager.Spawn(_bossPrefabCache);
	}

	/// <summary>
	/// Saves kills, records a won champion stage and advances the saved stage unless it is already
	/// at _finalStageIndex, where it stays.
	/// </summary>
	public void OnVictoryStart()
	{
		if(_curStageState == StageState.Victory)
		{
			return;
		}

		Debug.Log("OnVictoryStart");

		_curStageState = StageState.Victory;

		_stageCleared = true;

		SaveData.SetTotalKill(SaveData.GetTotalKill() + GameManager._instance.curKillCount);

		if(SaveData.GetCurStage() == SaveData.GetNextChampionStage())
		{
			SaveData.VictoryChampionStage();
		}

		if(GameManager._instance._finalStageIndex > SaveData.GetCurStage())
		{
			SaveData.SetCurStage(SaveData.GetCurStage()+1);
		}

		var pt = GameManager._instance._victoryPrefab.transform;
		PoolManager.Pools["IngameEffect"].Spawn(pt, pt.position, pt.rotation);

		// ToArray gives a copy, so mobs leaving Mob._instances during OnDeath do not disturb the
		// loop.
		foreach (Mob mob in Mob._instances.ToArray())
		{
			mob.SendMessage("OnDeath", true);
		}

		// Stops every pending spawn loop and phase start before the ending scene is scheduled.
		CancelInvoke();
		Invoke("OnEndingSceneStart", 6f);


		GameLog.instance.OnStageFinish(true);

		CologBinding.STAGE_RESULT("VICTORY");
	}

	/// <summary>
	/// Nothing is saved here, and the stage goes straight to Finish after 6 seconds.
	/// </summary>
	public void OnLoseStart()
	{
		if(_curStageState == StageState.Lose)
		{
			return;
		}

		Debug.Log("OnLoseStart");

		_curStageState = StageState.Lose;

		var pt = GameManager._instance._failedPrefab.transform;
		PoolManager.Pools["IngameEffect"].Spawn(pt, pt.position, pt.rotation);


		CancelInvoke();
		Invoke("OnFinishStart", 6f);

		CologBinding.STAGE_RESULT("LOSE");

		GameLog.instance.OnStageFinish(false);
	}

	public void OnEndingSceneStart()
	{
		if(_curStageState == StageState.EndingScene)
		{
			return;
		}

		Debug.Log("OnEndingSceneStart");

		_curStageState = StageState.EndingScene;

		// The ending prefab plays only on GameManager's _endingStage when it is set; Update then
		// waits in EndingScene until no CutsceneRoot remains.
		if(GameManager._instance._endingStage == _instance.curStageIndex && null != GameManager._instance._endingScenePrefab)
		{
			Instantiate(GameManager._instance._endingScenePrefab);

			var ingameState = GameManager._instance.appStateMachine.CurState as IngameState;
			ingameState.ChangeSubstate(IngameState.SubstateId.EndingScene);
		}
		else
		{
			var ingameState = GameManager._instance.appStateMachine.CurState as IngameState;
			ingameState.ChangeSubstate(IngameState.SubstateId.Blank);
		}

	}

	public void OnFinishStart()
	{
		if(_curStageState == StageState.Finish)
		{
			return;
		}

		Debug.Log("OnFinishStart");

		_curStageState = StageState.Finish;


		// A copy is iterated so destroying cutscenes cannot change the list being read.
		List<CutsceneRoot> cutscenes = new List<CutsceneRoot>(CutsceneRoot._instances);
		foreach (CutsceneRoot cutscene in cutscenes)
		{
			Object.Destroy(cutscene.gameObject);
		}
		

		var t = GameManager._instance._gameResultPrefab.transform;
		PoolManager.Pools["IngameEffect"].Spawn(t, t.position, t.rotation);

		GameUIGroup._instance.transform.localScale = Vector3.one;

		var ingameState = GameManager._instance.appStateMachine.CurState as IngameState;
		ingameState.ChangeSubstate(IngameState.SubstateId.Blank);
	}

	/// <summary>
	/// Progress counts the max HP of chickens spawned, not killed; chickens spawned outside Normal
	/// or Rush add nothing.
	/// </summary>
	public void OnMobSpawn(Mob mob)
	{
		switch(mob._mobClass)
		{
			case Mob.MobClass.Chicken:
			switch(_curStageState)
			{
				case StageState.Normal:
				_normalStateChickenSpawnHp += mob.hpMax;
				break;

				case StageState.Rush:
				_rushStateChickenSpawnHp += mob.hpMax;
				break;
			}
			break;
		}
	}

	public void OnMobDeath(Mob mob)
	{
		switch(mob._mobClass)
		{
			case Mob.MobClass.Chicken:
			_chickenSpawnIntervalFactorSum += mob._chickenSpawnIntervalFactor;
			break;

			case Mob.MobClass.Boss:
			// Cancels every pending Invoke on this stage, including the boss spawn loop.
			CancelInvoke();
			break;
		}
	}

	/// <summary>
	/// Spawns at most one chicken per call and reschedules itself; it stops once the goal is met or
	/// the state is inactive, while a freeze or a full wave skips only the spawn.
	/// </summary>
	public void OnNormalModeChickenSpawn()
	{
		if(false == isActivedState)
		{
			return;
		}

		if(_normalStateChickenSpawnHp >= StageConstants._instance._normalStateChickenSpawnData.goalHp)
		{
			return;
		}

		if(false == StageStateFreezer.IsFreezeActived() && Mob._chickenInstances.Count < StageConstants._instance._normalStateChickenSpawnData._activeMobLimitCount)
		{
			CustomPoolManager.Spawn(ElectChicken());
		}


		float interval = StageConstants._instance._commonChickenSpawnData.interval;
		Invoke("OnNormalModeChickenSpawn", interval);
	}

	public void OnRushModeChickenSpawn()
	{
		if(false == isActivedState)
		{
			return;
		}

		if(_rushStateChickenSpawnHp >= StageConstants._instance._rushStateChickenSpawnData.goalHp)
		{
			return;
		}

		if(false == StageStateFreezer.IsFreezeActived() && Mob._chickenInstances.Count < StageConstants._instance._rushStateChickenSpawnData._activeMobLimitCount)
		{
			CustomPoolManager.Spawn(ElectChicken());
		}

		// Rush uses its fixed _interval instead of the HP-based common interval.
		float interval = StageConstants._instance._rushStateChickenSpawnData._interval;
		Debug.Log("Invoke OnRushModeChickenSpawn interval="+interval);
		Invoke("OnRushModeChickenSpawn", interval);
	}

	/// <summary>
	/// Has no goal check, so it runs until CancelInvoke or an inactive state ends it.
	/// </summary>
	public void OnBossModeChickenSpawn()
	{
		if(false == isActivedState)
		{
			return;
		}

		if(false == StageStateFreezer.IsFreezeActived() && Mob._chickenInstances.Count < StageConstants._instance._bossStateChickenSpawnData._activeMobLimitCount)
		{
			CustomPoolManager.Spawn(ElectChicken());
		}

		float interval = StageConstants._instance._commonChickenSpawnData.interval;
		Debug.Log("Invoke OnBossModeChickenSpawn interval="+interval);
		Invoke("OnBossModeChickenSpawn", interval);
	}


	/// <summary>
	/// Weighted pick: draws 0..sum inclusive and subtracts weights in order until the value is zero
	/// or less; with weights 10 then 20, draws 0–10 give the first prefab and 11–30 the second.
	/// Returns null when no chicken is cached.
	/// </summary>
	public GameObject ElectChicken()
	{
		int random = Random.Range(0, (int)(_chickenProbabilitySum+1));

		foreach (var key in _chickenPrefabCaches.Keys)
		{
			foreach (int val in _chickenPrefabCaches[key])
			{
				random -= val;

				if(random <= 0)
				{
					return key;
				}
			}
		}

		// invalid
		return null;
	}

	/// <summary>
	/// Spawned items are gathered before despawning so the pool indexes being read do not shift,
	/// and each failed despawn is logged without stopping the rest.
	/// </summary>
	public void Reset()
	{
		_curStageIndex = SaveData.GetCurStage();

		CancelInvoke();

		_curStageState = StageState.Before;
		_loadProgress = 0f;
		_jewel = 0;

		CustomPoolManager.Clear();

		foreach (KeyValuePair<string, SpawnPool> pool in PoolManager.Pools)
		{
			List<Transform> temp = new List<Transform>();

			for(int i=0; i<pool.Value.Count; ++i)
			{
				if(pool.Value.IsSpawned(pool.Value[i]))
				{
					temp.Add(pool.Value[i]);
				}
			}

			foreach (Transform t in temp)
			{
				try
				{
					pool.Value.Despawn(t);
				}
				catch(System.Exception e)
				{
					Debug.Log("Stage.Reset() ErrorMessage="+e.ToString());
				}
			}
		}
	}
}
