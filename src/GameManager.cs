/*
 * Central singleton that starts the app, owns the app-level state machine and runs the shooting
 * loop of each stage. Awake sets up the device and the number culture, loads the sale items from
 * Resources into _iteminfos, registers one state per AppStateID and starts the analytics and ad
 * SDKs. Start then enters TITLE. Each frame, Update either routes the back key to a popup, a
 * tutorial or the current state, or, while the stage is active, fires the selected Weapon when it
 * has MP and otherwise schedules an automatic weapon switch. Pointer callbacks set the target and
 * the _playShot flag that Shot reads. Stage results combine per-shot hit records, castle HP and
 * armor bonuses into gold rewards.
 */
using System.Collections.Generic;
using System;
using System.Threading;
using System.Globalization;

using P31RestKit;

using UnityEngine;

/// <summary>
/// Copies the current thread's culture and strips the percent sign. With pattern 1 ("n%") and an
/// empty symbol, 0.25.ToString("P0") formats as "25", so percent strings carry only the number.
/// </summary>
[Serializable]
public class MyCulture : CultureInfo
{
    public MyCulture() : base(Thread.CurrentThread.CurrentCulture.Name)
    {
        NumberFormat.PercentSymbol = string.Empty;
        NumberFormat.PercentPositivePattern = 1;
    }
}

public class GameManager : MonoBehaviour
{
    public enum AppStateID
    {
        TITLE,
        MAINMENU,
        SHOP,
        OPTION,
        INGAME,
        CREDIT,
        RANKING,
        BOSS_SCENE,
        OP_SCENE,
        STAGE_LOADING,
        STAMP,
    }

    static public GameManager _instance;

    #region ===================================================================================
    /// <summary>
    /// Holds one state per AppStateID, all registered in Awake. CurState is cast to AppState when
    /// the back button or a pause is forwarded.
    /// </summary>
    protected StateMachine<AppStateID> _appStateMachine = new StateMachine<AppStateID>();
    #endregion

    /// <summary>
    /// Counts mob deaths only while a stage has started; EndStage resets it to 0.
    /// </summary>
    protected int   _curKillCount;
    /// <summary>
    /// Time of the last empty-MP effect, used by ShowEmptyMpEffect to throttle it. Start sets it to
    /// the current time, so no such effect shows during the first _emptyMpEffectduration seconds.
    /// </summary>
    protected float _emptyMpEffectLastTime;

    protected bool _isStartStage;
    public bool isStartStage
    {
        get
        {
            return _isStartStage;
        }
    }

    /// <summary>
    /// Weapon reads these three values: the seconds before MP regeneration begins after a spend,
    /// the seconds between regeneration ticks, and the MP added per tick on top of the weapon's own
    /// recovery value.
    /// </summary>
    public float _weaponMpRecoveryStartTime     = 1f;
    public float _weaponMpRecoveryInterval      = 1f;
    public float _weaponMpRecoveryBasePoint     = 5f;

    public Vector3  _shotStartPos;
    
    public float    _emptyMpEffectduration = 2f;

    public LayerMask    _mobLayerMask;

    public int curKillCount
    {
        get
        {
            return _curKillCount;
        }
        set
        {
            _curKillCount = value;
        }
    }

    public float    _startSpawnDelay = 5f;
    public float    _resultRewardStageFactor    = 100f;
    public float    _resultRewardARB            = 1f;
    public float    _resultRewardCRB            = 1f;
    public float    _rushStartDelay             = 10f;
    public float    _rushEndDelay               = 10f;
    public float    _bossStartDelay             = 2f;
    public float    _mobHpFactor                = 5f;
    public float    _mobStrikingPowerFactor     = 4.8f;

    public bool _lastStageVictory;
    public bool lastStageVictory
    {
        get
        {
            return _lastStageVictory;
        }
    }

    public GameObject   _fullMpEffectPrefab;
    public GameObject   _emptyMpEffectPrefab;

    public GameObject   _rushStartEffectPrefab;
    public GameObject   _bossStartEffectPrefab;

    public GameObject   _gameResultPrefab;

    public GameObject   _victoryPrefab;
    public GameObject   _failedPrefab;

    /// <summary>
    /// This property and curWeapon both look up Weapon._instances by the selected index, so
    /// selectIndex must be a registered key. StartStage leaves it at -1 when no weapon has
    /// weaponinfo.
    /// </summary>
    public bool isStandby
    {
        get
        {
            return Weapon._instances[SelectWeaponButtonHelper.selectIndex].isStandby;
        }
    }

    public bool playShot
    {
        get
        {
            return _playShot;
        }
    }
    /// <summary>
    /// Set by BeginShot and cleared by EndShot. Shot also clears it after a single shot when the
    /// weapon is not automatic.
    /// </summary>
    protected bool _playShot;

    public Weapon curWeapon
    {
        get
        {
            return Weapon._instances[SelectWeaponButtonHelper.selectIndex];
        }
    }

    /// <summary>
    /// Keyed by the numeric name of each Iteminfo prefab; only items marked _sale are added.
    /// </summary>
    protected Dictionary<int, Iteminfo> _iteminfos = new Dictionary<int, Iteminfo>();
    public Dictionary<int, Iteminfo> iteminfos
    {
        get
        {
            return _iteminfos;
        }
    }

    public int curPlayerSlot
    {
        get
        {
            return _curPlayerSlot;
        }
    }

    protected int _curPlayerSlot;

    protected Transform _curTransform;

    public int             _endingStage = 10;
    public int             _upgradableStageIndex = 3;

    public float        _autoChangeWeaponDelay = 0.5f;

    public int          _finalStageIndex = 9999;

    public GameObject   _notReadyMagicEffectPrefab;
    public GameObject   _startEffectPrefab;
    public GameObject   _itemIconSmallPrefab;

    public float                _rewardDropProbabilityPercentFactor1;
    public float                _rewardDropProbabilityPercentBase;

    [Serializable]
    public class DropGoldEffectData
    {
        public GameObject _prefab;
        public int  _limitCount;
    }

    /// <summary>
    /// GetGoldDropEffectPrefab checks these entries in array order, so limits should rise from
    /// entry to entry, with a 0 limit as the last catch-all.
    /// </summary>
    public DropGoldEffectData[] _dropGoldEffectDatas;

    public int      _shopVersion;

    public StateMachine<AppStateID> appStateMachine
    {
        get
        {
            return _appStateMachine;
        }
    }

    public string curIapID
    {
        get
        {
            return _curIapID;
        }
        set
        {
            _curIapID = value;
        }
    }
    protected string _curIapID;

    public GameObject   _opScenePrefab;
    public GameObject   _endingScenePrefab;
    
    protected Vector3   _lastTargetPos  = Vector3.right;
    /// <summary>
    /// One entry per shot fired in the current stage. Each stays false until SetShotResult reports
    /// a hit, and the hit ratio becomes the accuracy in CalcResultReward.
    /// </summary>
    protected List<bool>  _shotResult = new List<bool>();
    
    [Serializable]
    public class TutorialData
    {
        public string   _tutorialId;
        public int      _beginStageIndex;
    }
    public TutorialData[]   _tutorialDatas;

    public GameObject   _magicCommonGO;

    public int[]   reviewPopupStages;

    public GameObject   _spawnPool2Prefab;
    /// <summary>
    /// Created by LoadStage2 and destroyed by LoadStage1.
    /// </summary>
    protected GameObject    _spawnPool2;

    public void OnMobDeath()
    {
        if (!_isStartStage)
        {
            return;
        }

        _curKillCount++;
    }

    public void Shot()
    {
        if (!_isStartStage)
        {
            return;
        }

		// Automatic weapons are asked to fire on every frame the pointer is held, and
		// Weapon.Shot's cooldown and MP checks still gate each attempt. Other weapons fire once
		// per press.
		if (_playShot) 
		{
			Weapon._instances[SelectWeaponButtonHelper.selectIndex].Shot (_lastTargetPos, 0f);

			if (!Weapon._instances[SelectWeaponButtonHelper.selectIndex].weaponinfo._automaticShot) 
			{
				_playShot = false;
			}
		}
    }

    public void EndShot(ref POINTER_INFO ptr)
    {
        // All three pointer callbacks convert the device position through the mob camera, so the
        // target is in that camera's world space. EndShot still records the release point as the
        // last target.
        _lastTargetPos = GameCamera._instance._mobCamera.ScreenToWorldPoint(ptr.devicePos);
        _playShot = false;
    }

    public void BeginShot(ref POINTER_INFO ptr)
    {
        _lastTargetPos = GameCamera._instance._mobCamera.ScreenToWorldPoint(ptr.devicePos);
        _playShot = true;
    }

    public void MoveShot(ref POINTER_INFO ptr)
    {
        _lastTargetPos = GameCamera._instance._mobCamera.ScreenToWorldPoint(ptr.devicePos);
    }

    public void StartStage()
    {
        _isStartStage = true;

        _lastStageVictory = false;

        Castle._instance.Reset();

        BuffManager._instance.Reset();

        // -1 means nothing is selected. The loop then picks the first weapon that has weaponinfo:
        // with slot 0 empty and slots 1 and 2 equipped, it picks index 1. If no weapon has
        // weaponinfo, the index stays -1.
        SelectWeaponButtonHelper.selectIndex = -1;

        for (int i = 0; i < Weapon._instances.Count; ++i)
        {
            Weapon weapon = Weapon._instances[i];
            weapon.Reset();

            if (null != weapon.weaponinfo
                && SelectWeaponButtonHelper.selectIndex == -1)
            {
                SelectWeaponButtonHelper.selectIndex = i;
            }
        }

        Magic.ResetAll();

        foreach (KeyValuePair<int, SelectWeaponButtonHelper> itor in SelectWeaponButtonHelper._instances)
        {
            // Button keys start at 0 while save-data weapon slots start at 1, so key 0 checks slot
            // 1. A slot value of 0 disables that button.
            itor.Value.curRadioBtn.controlIsEnabled = SaveData.GetWeaponSlot(itor.Key + 1) != 0;

            itor.Value.curRadioBtn.Value = SelectWeaponButtonHelper.selectIndex == itor.Key;
        }

        _playShot = false;

        // Clearing the list makes the accuracy count only this stage's shots.
        _shotResult.Clear();
    }

    public void EndStage()
    {
        _curKillCount = 0;

        _isStartStage = false;

        Castle._instance.Reset();

        BuffManager._instance.Reset();

        CustomPoolManager.Clear();

        if (null != SceneRoot._instance)
        {
            Destroy(SceneRoot._instance.gameObject);
        }

        BuffManager._instance.Reset();

        // Loops over a copy of the list, so removals from StarButtonHelper._instances cannot
        // invalidate the loop.
        foreach (StarButtonHelper itor in StarButtonHelper._instances.ToArray())
        {
            Destroy(itor.curGameObject);
        }

        _playShot = false;

        Stage._instance.Reset();
    }

    public void LoadStage1()
    {
        // LoadStage2 does not check for an existing instance, so LoadStage1 must run before it to
        // keep only one pool object alive.
        if (null != _spawnPool2)
        {
            Destroy(_spawnPool2);
            _spawnPool2 = null;
        }
    }
    public void LoadStage2()
    {
        _spawnPool2 = (GameObject)Instantiate(_spawnPool2Prefab);
    }

    void Awake()
    {
        // Keeps the screen awake and the game running while the app is unfocused.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;

        // Seeds Unity's random generator from the clock; the cast keeps only the low 32 bits of
        // the tick count.
        UnityEngine.Random.seed = (int)DateTime.UtcNow.Ticks;

        // Installed early in Awake, so every later percent format on this thread leaves out the %
        // sign.
        Thread.CurrentThread.CurrentCulture = new MyCulture();
        
        _instance = this;

        _curTransform = transform;

        SaveData.Init();

        {
            // Every prefab under Resources/Iteminfo is instantiated as a child of this object.
            // Each prefab's name must parse as an integer: a non-numeric name makes int.Parse
            // throw, and a duplicate id makes Add throw. Items not for sale are still instantiated
            // and given an id, but they are left out of _iteminfos.
            UnityEngine.Object[] objs = Resources.LoadAll("Iteminfo", typeof(GameObject));
            foreach (UnityEngine.Object itor in objs)
            {
                GameObject go = (GameObject)Instantiate(itor);
                go.transform.parent = _curTransform;

                Iteminfo iteminfo = go.GetComponent<Iteminfo>();
                int id = int.Parse(itor.name);
                iteminfo._id = id;

                if (!iteminfo._sale)
                {
                    continue;
                }

                _iteminfos.Add(id , iteminfo);
            }

            // The refresh runs in a second pass, after the dictionary holds every sale item.
            foreach (KeyValuePair<int, Iteminfo> itor in _iteminfos)
            {
                itor.Value.Refresh();
                itor.Value.RefreshCanBuy();
            }
        }

        _appStateMachine.AddState(new TitleState(AppStateID.TITLE));
        _appStateMachine.AddState(new MainmenuState(AppStateID.MAINMENU));
        _appStateMachine.AddState(new ShopState(AppStateID.SHOP));
        _appStateMachine.AddState(new OptionState(AppStateID.OPTION));
        _appStateMachine.AddState(new CreditState(AppStateID.CREDIT));
        _appStateMachine.AddState(new IngameState(AppStateID.INGAME));
        _appStateMachine.AddState(new RankingState(AppStateID.RANKING));
        _appStateMachine.AddState(new BossSceneState(AppStateID.BOSS_SCENE));
        _appStateMachine.AddState(new OpSceneState(AppStateID.OP_SCENE));
        _appStateMachine.AddState(new StageLoadingState(AppStateID.STAGE_LOADING));
        _appStateMachine.AddState(new StampState(AppStateID.STAMP));

        {
            // The Flurry session started here is ended in OnDestroy.
            String appID = Setting.instance.GetStringValue("/setting/tapjoy/app_id");
            String secretKey = Setting.instance.GetStringValue("/setting/tapjoy/secret_key");
            TapjoyAndroid.init(appID, secretKey, false);

            FlurryLogger.StartSession();
        }

        {
            // In-app billing is initialized only for the two version names listed; every other
            // build skips it.
            switch (Setting.instance.GetStringValue("/setting/version_name"))
            {
                case "GOOGLEFREE":
                case "GOOGLEFREE_QA":
                    GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
                    break;
                default:
                    break;
            }
        }
    }
    
	void OnDestroy()
	{
        // Clearing the static field keeps it from pointing at a destroyed object.
        _instance = null;

        FlurryLogger.EndSession();
	}

    void Start()
    {
        {
            CologEventHandler.instance.Init(Setting.instance.GetStringValue("/setting/colog/server_host"),
                                            Setting.instance.GetStringValue("/setting/colog/game_id"),
                                            Setting.instance.GetStringValue("/setting/version_name"),
                                            Setting.instance.GetStringValue("/setting/build/version/bundle"));

            CologBinding.CLIENT_LAUNCH();
        }

        _emptyMpEffectLastTime = Time.time;

        _appStateMachine.ChangeStateByID(AppStateID.TITLE);

        Castle._instance.Reset();
        Stage._instance.Reset();
    }

    void Update()
    {
        // The back key is handled in priority order: an open popup is closed first, any tutorial
        // on screen blocks the key, and only then does the current state handle it. The return
        // also skips the state machine update for this frame.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            if (null != _appStateMachine.CurState)
            {
                if (PopupUIGroup._instance.isShow)
                {
                    PopupUIGroup._instance.OnCloseButtonTab();
                    return;
                }

                if (TutorialUIGroup._instances.Count > 0)
                {
                    return;
                }

                AppState state = _appStateMachine.CurState as AppState;
                state.OnBackButton();
            }
            return;
        }
        else
        {
            // While the stage is active, a shot is attempted on every frame. Shot itself does
            // nothing unless the stage has started and _playShot is set.
            if (Stage._instance.isActivedState)
            {
                if (Weapon._instances[SelectWeaponButtonHelper.selectIndex].TestConsumeMp())
                {
                    Shot();
                }
                else 
                {
                    // The IsInvoking check keeps the switch from being rescheduled on every frame
                    // the weapon stays out of MP, so only one switch is pending at a time.
                    // TestConsumeMp has already requested the empty-MP effect on its first
                    // failure.
                    if (!IsInvoking("OnAutoChangeWeapon"))
                    {
                        Invoke("OnAutoChangeWeapon", _autoChangeWeaponDelay);
                    }
                }
            }
        }

        _appStateMachine.Update();
    }

    void FixedUpdate()
    {
        _appStateMachine.FixedUpdate();
    }

    /// <summary>
    /// Only the move into pause is forwarded to the current state, and only when Time2.pause is not
    /// already set; resuming is not forwarded.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (!Time2.pause)
        {
            if (pause)
            {
                AppState state = _instance.appStateMachine.CurState as AppState;
                state.OnApplicationPause(pause);
            }
        }
    }

    /// <summary>
    /// Shakes the gold display when money arrives. It skips this when the stage is still in its
    /// Before state, or when the helper is missing or disabled. BroadcastMessage reaches the
    /// helper's object and all of its children.
    /// </summary>
    public void OnGetMoney()
    {
        if (Stage._instance == null)
            return;

        if (Stage._instance.curStageState == Stage.StageState.Before)
        {
            return;
        }

        if (null != AccountGoldUIHelper._instance
            && AccountGoldUIHelper._instance.enabled)
        {
            AccountGoldUIHelper._instance.BroadcastMessage("OnShake");
        }
    }

    /// <summary>
    /// Weapon.Shot appends a false entry with AddShotResult when it fires and passes the index on
    /// with the projectile. This method later marks that entry true on a hit, so shotIndex must
    /// come from AddShotResult in the current stage.
    /// </summary>
    public void SetShotResult(int shotIndex, bool hitTheTarget)
    {
        _shotResult[shotIndex] = hitTheTarget;
    }
    public int AddShotResult()
    {
        _shotResult.Add(false);
        return _shotResult.Count -1;
    }
    public int GetShotResultCount()
    {
        return _shotResult.Count;
    }
    public int GetShotResultSuccessCount()
    {
        int count = 0;
        foreach (bool itor in _shotResult)
        {
            if (itor)
            {
                ++count;
            }
        }

        return count;
    }

    /// <summary>
    /// Worked example with ARB = CRB = 1: 8 hits from 10 shots gives acu 0.8, and a normal goal
    /// rate of 50 makes that 40. A castle at 300/400 HP gives chp 0.75. A gold bonus of 0.2 makes
    /// the multiplier 1.2, so acuReward = (int)(48 + 0.5) = 48 and chpReward = (int)(0.9 + 0.5) =
    /// 1.
    /// </summary>
    public void CalcResultReward(out int stage, out float chp, out float acu, out int chpReward, out int acuReward)
    {
        stage   = Stage._instance.curStageIndex;
        chp     = Castle._instance.curHp / Castle._instance.hpMax;

        {
            // With no shots the accuracy is 0 instead of a division by zero.
            acu = GetShotResultCount() == 0 ? 0f : (float)GetShotResultSuccessCount() / (float)GetShotResultCount();

            float acuRewardF = _resultRewardARB * acu * Stage._instance.GetNormalGoalRate();
            Debug.Log(string.Format("acuRewardF = {0} * ( {1} / {2} ) * {3}", _resultRewardARB, GetShotResultSuccessCount(), GetShotResultCount(), Stage._instance.GetNormalGoalRate()));

            float chpRewardF = _resultRewardCRB * chp;
            float mulF = 1f + GetGoldBonus();

            float acuReward2F = acuRewardF * mulF;
            float chpReward2F = chpRewardF * mulF;

            Debug.Log(string.Format("acuRewardF[{0}] = A[{1}] * C[{2}]", acuReward2F, chpRewardF, mulF));
            Debug.Log(string.Format("chpRewardF[{0}] = B[{1}] * C[{2}]", chpReward2F, acuRewardF, mulF));

            // Adding 0.5 before truncating rounds to the nearest integer for non-negative values.
            chpReward = (int)(chpReward2F + 0.5f);
            acuReward = (int)(acuReward2F + 0.5f);
        }
    }
    /// <summary>
    /// Shows at most once per _emptyMpEffectduration seconds: with 2 s and the last show at 10.0,
    /// calls before 12.0 return early. The effect spawns from the IngameEffect pool at the prefab's
    /// own stored position and rotation.
    /// </summary>
    public void ShowEmptyMpEffect()
    {
        if (_emptyMpEffectLastTime + _emptyMpEffectduration > Time.time)
        {
            return;
        }

        _emptyMpEffectLastTime = Time.time;
        
        if (_emptyMpEffectPrefab != null)
        {
            Transform t = _instance._emptyMpEffectPrefab.transform;
            PoolManager.Pools["IngameEffect"].Spawn(t, t.position, t.rotation);
        }
    }

    /// <summary>
    /// Selects the next weapon after the current one that has weaponinfo, wrapping around and never
    /// reconsidering the current one: with 4 buttons and index 2 it checks 3, 0, then 1. The
    /// selection is made through the radio button and its OnUIRadioBtnMove message, and if no
    /// weapon qualifies nothing changes. The button count is used to index Weapon._instances, so
    /// both collections must share the keys 0 to count-1.
    /// </summary>
    void OnAutoChangeWeapon()
    {
        int weaponCount = SelectWeaponButtonHelper._instances.Count;
        int curWeaponIndex = SelectWeaponButtonHelper.selectIndex;

        for (int i = 1; i < weaponCount; ++i)
        {
            int weaponIndex = (curWeaponIndex + i) % weaponCount;
            Weapon weapon = Weapon._instances[weaponIndex];
            
            if (null != weapon.weaponinfo)
            {
                SelectWeaponButtonHelper selectWeaponButtonHelper = SelectWeaponButtonHelper._instances[weaponIndex];
                selectWeaponButtonHelper.curRadioBtn.Value = true;
                selectWeaponButtonHelper.SendMessage("OnUIRadioBtnMove");
                break;
            }
        }
    }

    public void ShowNotReadyMagicEffect()
    {
        if (_notReadyMagicEffectPrefab != null)
        {
            Transform t = _instance._notReadyMagicEffectPrefab.transform;
            PoolManager.Pools["IngameEffect"].Spawn(t, t.position, t.rotation);
        }
    }

    /// <summary>
    /// Adds the castle HP bonus of every owned armor (item level above 0) to the HP of the castle
    /// item in the saved castle slot. That slot's id must be in _iteminfos or the lookup throws.
    /// </summary>
    public float GetCastleHpMax()
    {
        float hpMax = 0f;
        foreach (KeyValuePair<int, Iteminfo> itor in _iteminfos)
        {
            if (Iteminfo.CategoryEnum.Armor != itor.Value.category)
            {
                continue;
            }

            if (SaveData.GetItemLevel(itor.Key) == 0)
            {
                continue;
            }

            hpMax += itor.Value.curArmor._castleHpMax.GetValue(false);
        }

        int slot = SaveData.GetCastleSlot();
        Iteminfo iteminfo = _iteminfos[slot];

        hpMax += iteminfo.curCastle._hpMax.GetValue(false);

        return hpMax;
    }
    /// <summary>
    /// Same summation as GetCastleHpMax, applied to the recovery values.
    /// </summary>
    public float GetCastleHpRecovery()
    {
        float hpRecovery = 0f;
        foreach (KeyValuePair<int, Iteminfo> itor in _iteminfos)
        {
            if (Iteminfo.CategoryEnum.Armor != itor.Value.category)
            {
                continue;
            }

            if (SaveData.GetItemLevel(itor.Key) == 0)
            {
                continue;
            }

            hpRecovery += itor.Value.curArmor._castleHpRecovery.GetValue(false);
        }

        int slot = SaveData.GetCastleSlot();
        Iteminfo iteminfo = _iteminfos[slot];
        hpRecovery += iteminfo.curCastle._hpRecovery.GetValue(false);

        return hpRecovery;
    }
    /// <summary>
    /// Sums armor only; the castle item adds nothing here, and the same holds for GetGoldBonus and
    /// GetMobHpSuck.
    /// </summary>
    public float GetRewardDropProbabilityPercent()
    {
        float percent = 0f;
        foreach (KeyValuePair<int, Iteminfo> itor in _iteminfos)
        {
            if (Iteminfo.CategoryEnum.Armor != itor.Value.category)
            {
                continue;
            }

            if (SaveData.GetItemLevel(itor.Key) == 0)
            {
                continue;
            }

            percent += itor.Value.curArmor._rewardDropProbability.GetValue(false);
        }

        return percent;
    }

    /// <summary>
    /// CalcResultReward adds this total to 1 as a multiplier, so a total of 0.25 raises both
    /// rewards by 25%.
    /// </summary>
    public float GetGoldBonus()
    {
        float percent = 0f;
        foreach (KeyValuePair<int, Iteminfo> itor in _iteminfos)
        {
            if (Iteminfo.CategoryEnum.Armor != itor.Value.category)
            {
                continue;
            }

            if (SaveData.GetItemLevel(itor.Key) == 0)
            {
                continue;
            }

            percent += itor.Value.curArmor._goldBonus.GetValue(false);
        }

        return percent;
    }

    public float GetMobHpSuck()
    {
        float percent = 0f;
        foreach (KeyValuePair<int, Iteminfo> itor in _iteminfos)
        {
            if (Iteminfo.CategoryEnum.Armor != itor.Value.category)
            {
                continue;
            }

            if (SaveData.GetItemLevel(itor.Key) == 0)
            {
                continue;
            }

            percent += itor.Value.curArmor._mobHpSuck.GetValue(false);
        }

        return percent;
    }

    /// <summary>
    /// Returns the first entry whose limit is 0 or at least the gold amount. With limits 10, 100
    /// and 0, gold 50 skips the first entry and gets the second, while gold 500 falls through to
    /// the third. Returns null when nothing matches.
    /// </summary>
    public GameObject GetGoldDropEffectPrefab(int gold)
    {
        foreach (DropGoldEffectData itor in _dropGoldEffectDatas)
        {
            if (0 < itor._limitCount
                && gold > itor._limitCount)
            {
                continue;
            }

            return itor._prefab;
        }

        return null;
    }
}
