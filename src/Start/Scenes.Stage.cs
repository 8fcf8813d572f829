/*
 * The stage's part of the main scene: the game camera, the stage's pools, constants, weapons and magic
 * slots, rewards, panels and HUD; and the stage data: the mobs under Resources "Char/<path>" with their
 * PlayMaker graphs (StageActions), the magic under "Magic/<consume id>", effects, drops and the result.
 * All mobs walk on y = 0 from x = 22 to their attack position near the castle; the cannon shoots from
 * (-18, 0); the mob camera maps a touch at pixel (400 + 16x, 240 + 16y) to the world point (x, y).
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

public static partial class Scenes
{
    const int MobLayer = 8;

    // The game camera with its (empty) shake graph and its five cameras; the mob camera maps touches to the
    // battlefield: 16 pixels a unit, screen centre at (0,0).
    static void BuildGameCamera()
    {
        GameCamera cam = Add<GameCamera>("GameCamera", null);
        cam.gameObject.AddComponent<PlayMakerFSM>();
        cam._mobCamera = Add<Camera>("MobCamera", cam.transform);
        cam._mobCamera.orthographicSize = 15f;
        cam._mobCamera.transform.position = new Vector3(0f, 0f, -10f);
        cam._bgCamera = Add<Camera>("BgCamera", cam.transform);
        cam._effectCamera = Add<Camera>("EffectCamera", cam.transform);
        cam._projectileCamera = Add<Camera>("ProjectileCamera", cam.transform);
        cam._cutsceneCamera = Add<Camera>("CutsceneCamera", cam.transform);
    }

    // Stage 1: normal goal 40 HP of chickens, rush goal 20; every 2nd stage a boss stage, the first champion
    // stage is 3 (then every 3 to 5 stages).
    static void BuildStageConstants()
    {
        StageConstants c = Add<StageConstants>("StageConstants", null);
        c._chickenMobSpawnDatas = new StageConstants.ChickenMobSpawnData[]
        {
            new StageConstants.ChickenMobSpawnData { _prefabPath = "Chicken1", _beginStageIndex = 1, _probability = 70 },
            new StageConstants.ChickenMobSpawnData { _prefabPath = "Chicken2", _beginStageIndex = 1, _probability = 30 },
        };
        c._bossMobSpawnDatas = new StageConstants.BossMobSpawnData[] { new StageConstants.BossMobSpawnData { _prefabPath = "Boss1", _beginBossStageIndex = 1 } };
        c._championMobSpawnDatas = new StageConstants.ChampionMobSpawnData[] { new StageConstants.ChampionMobSpawnData { _beginStageIndex = 1, _prefabPaths = new string[] { "Champion1" } } };
        c._normalStateChickenSpawnData = new StageConstants.NormalStateChickenSpawnData { _activeMobLimitCount = 5,
            _goalHpFactor1 = 40f, _goalHpFactor2 = 10f, _goalHpFactor3 = 1f, _goalHpFactor4 = 1f, _goalHpFactor5 = 1f, _goalHpFactor6 = 2f };
        c._rushStateChickenSpawnData = new StageConstants.RushStateChickenSpawnData { _activeMobLimitCount = 6, _interval = 1.5f,
            _goalHpFactor1 = 20f, _goalHpFactor2 = 5f, _goalHpFactor3 = 1f, _goalHpFactor4 = 1f, _goalHpFactor5 = 1f, _goalHpFactor6 = 2f };
        c._bossStateChickenSpawnData = new StageConstants.BossStateChickenSpawnData { _firstInterval = 4f, _activeMobLimitCount = 3 };
        c._commonChickenSpawnData = new StageConstants.CommonChickenSpawnData { _intervalFactor1 = 3f, _intervalFactor2 = 2f,
            _intervalFactor3 = 0.1f, _intervalFactor4 = 1f, _intervalFactor5 = 0.5f };
        c._bossStageCycle = 2;
        c._firstChampionStage = 3;
        c._championStageTermFactor1 = 3;
        c._championStageTermFactor2 = 5;
        c._championSpawnGoalHpRate = 0.5f;
    }

    static void BuildBuffManager()
    {
        BuffManager buffs = Add<BuffManager>("BuffManager", null);
        buffs._buffs = new BuffManager.Buff[(int)BuffManager.BuffType.Count];
        for (int i = 0; i < buffs._buffs.Length; i++)
            buffs._buffs[i] = new BuffManager.Buff { _buffType = (BuffManager.BuffType)i, _effectPrefab = Blank("Buff" + (BuffManager.BuffType)i) };
        buffs._weaponCooltimeByReawrdFactor = 1f;
        buffs._weaponStrikingPowerFactor = 0.5f;
        buffs._mobHpSuckFactor = 0.1f;
    }

    // The castle: its cannon, its part (layer 1, shown by every castle step), its strike-back (2 HP every 2 s,
    // stiffening the mob) and its effects.
    static void BuildCastle()
    {
        Castle castle = Add<Castle>("Castle", null);
        castle._cannonRotationRoot = Node("CannonRoot", castle.transform);
        castle._damagePositionYTable = new float[0];
        castle._crackEffects = new Castle.CrackEffect[0];
        castle._castleAnimNames = new string[] { "Castle" };
        castle._castleAnimCycle = 10;
        castle._strikingPower = 2f;
        castle._damagePointPrefab = Effect("CastleDamage", "CastleEffect", 0.5f, StringTable.StringId.GUI_INPUT_INT);
        castle._strikingMobEffectPrefab = Effect("CastleStrike", "CastleEffect", 0.3f);
        castle._cannonSparkPrefab = Effect("CannonSpark", "CastleEffect", 0.3f);
        castle._cannonSmokePrefab = Effect("CannonSmoke", "CastleEffect", 0.3f);
        castle._specialAttackComStiffen = castle.gameObject.AddComponent<SpecialAttackComStiffen>();
        CastlePart part = Add<CastlePart>("CastlePart1", castle.transform);
        part._partId = 1;
        part._normalAniName = "Normal";
        part._crackedAniName = "Cracked";
        part._crackHpRate = 0.3f;
        part._crackEffects = new CastlePart.CrackEffect[0];
        PackedSprite sprite = part.gameObject.AddComponent<PackedSprite>();
        sprite.DoAnim("Normal");
        part._packedSprties = new PackedSprite[] { sprite };
    }

    // Everything else a stage reaches, built before GameManager (panels active, so that their groups wake).
    static void BuildStage(Transform panels, GUIEventHandler gui)
    {
        BuildGameCamera();
        foreach (string pool in new string[] { "IngameEffect", "MobEffect", "WeaponEffect", "CastleEffect", "BuffEffect", "MobrewardEffect" })
            Add<SpawnPool>(pool, null).poolName = pool;
        Add<GameLog>("GameLog", null);

        AudioSource source = Audio("StageBGM", AudioSourceHelper.SoundType.Bgm);
        StageBGM bgm = source.gameObject.AddComponent<StageBGM>();
        bgm._bgmSource = source;
        bgm._bgmClips = new AudioClip[] { new AudioClip() };
        bgm._bossBgmClip = new AudioClip();

        for (int i = 0; i < 3; i++)
        {
            Add<Weapon>("Weapon" + i, null)._index = i;
            Add<Magic>("Magic" + i, null)._index = i;
        }

        MobrewardManager rewards = Add<MobrewardManager>("MobrewardManager", null);
        StringTable.StringId[] rewardTexts = { StringTable.StringId.GUI_CASTLEHEALING_STRING, StringTable.StringId.GUI_WEAPONCOOLDOWNFAST_STRING,
            StringTable.StringId.GUI_WEAPONATTACKUP_STRING, StringTable.StringId.GUI_BULLETRECOVERY_STRING, StringTable.StringId.GUI_BLOODSUCK_STRING };
        rewards._mobRewards = new MobrewardManager.Mobreward[rewardTexts.Length];
        for (int i = 0; i < rewardTexts.Length; i++)
        {
            GameObject effect = Effect("Reward", "MobrewardEffect", 1f, rewardTexts[i]);
            effect.AddComponent<EffectMobrewardHelper>();
            rewards._mobRewards[i] = new MobrewardManager.Mobreward { _mobrewardType = (MobrewardManager.MobrewardType)i, _probability = 20, _mobrewardEffectPrefab = effect };
        }
        rewards._castleHealingHp = 0.1f;
        rewards._weaponFillMpRate = 0.5f;
        rewards._weaponCooltimeDuration = 5f;
        rewards._strikingPowerDuration = 5f;
        rewards._mobHpSuckDuration = 5f;

        StageLoadingUIGroup loading = Add<StageLoadingUIGroup>("StageLoadingPanel", panels);
        loading._loadingPB = Add<UIProgressBar>("LoadingBar", loading.transform);
        gui._stageLoadingPanel = loading.gameObject.AddComponent<UIPanel>();

        BossSceneUIGroup boss = Add<BossSceneUIGroup>("BossScenePanel", panels);
        boss._skipButton = Button<UIButton>("BossSkip", boss.transform, StringTable.StringId.GUI_TITLESKIP_STRING);
        boss._skipTM = boss._skipButton.transform;
        gui._bossScenePanel = boss.gameObject.AddComponent<UIPanel>();

        EndingSceneUIGroup ending = Add<EndingSceneUIGroup>("EndingScenePanel", panels);
        ending._skipButton = Button<UIButton>("EndingSkip", ending.transform, StringTable.StringId.GUI_TITLESKIP_STRING);
        gui._endingScenePanel = ending.gameObject.AddComponent<UIPanel>();

        gui._blankScenePanel = Add<UIPanel>("BlankPanel", panels);
        gui._ingamePanel = BuildIngame(panels);

        BuildMobs();
        RegisterMagic();
    }

    // The HUD: stage, goal, castle HP, gold, coins, boss HP, weapon and magic slots, buffs, pause and the shot
    // area (the battlefield: a touch there aims and shoots).
    static UIPanel BuildIngame(Transform panels)
    {
        GameUIGroup group = Add<GameUIGroup>("IngamePanel", panels);
        Transform t = group.transform;
        group._curStateSTH = Text("IngameStage", t, StringTable.StringId.GUI_CURRENTSTAGE_STRING);
        group._goalHpGO = Node("GoalHp", t).gameObject;
        group._curKillCountPB = Add<UIProgressBar>("IngameGoal", group._goalHpGO.transform);
        group._goalBeginTM = Node("GoalBegin", group._goalHpGO.transform);
        group._goalEndTM = Node("GoalEnd", group._goalHpGO.transform);
        group._goalEndTM.localPosition = Vector3.right;
        group._goalIconTM = Node("GoalIcon", group._goalHpGO.transform);
        group._curCastleHpSTH = Text("IngameCastleHp", t, StringTable.StringId.GUI_CASTLEHP_STRING);
        group._castleHpPB = Add<UIProgressBar>("IngameCastleHpBar", t);
        group._curGoldSTH = Text("IngameGold", t, StringTable.StringId.GUI_USERGOLD_INT);
        SpriteTextHelper jewel = Text("IngameJewel", t, StringTable.StringId.GUI_GETCOIN_STRING);
        group._jewelIntAnimationHelper = jewel.gameObject.AddComponent<IntAnimationHelper>();
        group._jewelIntAnimationHelper._destSTH = jewel;

        group._bossHpGroup = Node("BossHp", t).gameObject;
        group._bossHpPBs = new UIProgressBar[4];
        for (int i = 0; i < 4; i++)
            group._bossHpPBs[i] = Add<UIProgressBar>("BossHp" + (i + 1), group._bossHpGroup.transform);

        Transform weapons = Node("IngameWeapons", t);
        Transform magics = Node("IngameMagics", t);
        group._weaponSlotGroups = new GameUIGroup.WeaponSlotGroup[3];
        group._consumeSlotGroups = new GameUIGroup.ConsumeSlotGroup[3];
        for (int i = 0; i < 3; i++)
        {
            string slot = (i + 1).ToString();
            UIRadioBtn radio = Add<UIRadioBtn>("IngameWeapon" + slot, weapons);
            radio.gameObject.AddComponent<SelectWeaponButtonHelper>()._index = i;
            group._weaponSlotGroups[i] = new GameUIGroup.WeaponSlotGroup
            {
                _iconPS = Add<PackedSprite>("Icon", radio.transform),
                _selectedPS = Add<PackedSprite>("Selected", radio.transform),
                _overheatPB = Add<UIProgressBar>("Overheat" + slot, radio.transform),
                _cooltimePB = Add<UIProgressBar>("Cooltime" + slot, radio.transform),
            };
            UIButton magic = Add<UIButton>("IngameMagic" + slot, magics);
            group._consumeSlotGroups[i] = new GameUIGroup.ConsumeSlotGroup
            {
                _button = magic,
                _iconPS = Add<PackedSprite>("Icon", magic.transform),
                _readyPS = Add<PackedSprite>("Ready", magic.transform),
                _cooltimePB = Add<UIProgressBar>("MagicCooltime" + slot, magic.transform),
                _goldFeeRoot = Node("GoldFee", magic.transform),
                _cashFeeRoot = Node("CashFee", magic.transform),
            };
        }

        group._buffSlotGroups = new GameUIGroup.BuffSlotGroup[5];
        for (int i = 0; i < 5; i++)
        {
            Transform slot = Node("Buff" + (i + 1), t);
            group._buffSlotGroups[i] = new GameUIGroup.BuffSlotGroup { _rootTM = slot,
                _timerPB = Add<UIProgressBar>("BuffTimer" + (i + 1), slot), _iconPS = Add<PackedSprite>("Icon", slot) };
        }

        group._pauseButton = Button<UIButton>("IngamePause", t, StringTable.StringId.GUI_TITLE_PAUSE);
        Add<UIButton>("IngameShot", t).gameObject.AddComponent<ShotButtonHelper>();
        return group.gameObject.AddComponent<UIPanel>();
    }

    // GameManager's stage fields: effects, the result and the ending cutscene (after the ending stage, 10), gold
    // drops, the magic's common stiffening, the mob layer, the cannon's position, delays and the reward bases.
    static void StageGame(GameManager game)
    {
        game._spawnPool2Prefab = Runtime.BuildPrefab(() => new GameObject("SpawnPool2"));
        game._startEffectPrefab = Effect("StageStart", "IngameEffect", 2f, StringTable.StringId.GUI_CURRENTSTAGE_STRING);
        game._startEffectPrefab.AddComponent<StageStartEffectGroup>()._stageSTH = game._startEffectPrefab.transform.Find("Text").GetComponent<SpriteTextHelper>();
        game._rushStartEffectPrefab = Effect("RushStart", "IngameEffect", 2f, StringTable.StringId.GUI_RUSHSTART_STRING);
        game._bossStartEffectPrefab = Effect("BossStart", "IngameEffect", 2f, StringTable.StringId.GUI_BOSSSTART_STRING);
        game._victoryPrefab = Effect("Victory", "IngameEffect", 5f);
        game._failedPrefab = Effect("Failed", "IngameEffect", 5f);
        game._gameResultPrefab = ResultPrefab();
        game._endingScenePrefab = Runtime.BuildPrefab(() =>
        {
            GameObject root = EndAfter(new GameObject("EndingScene"), 6f);
            Mark("EndingShot", root.transform, "The monsters flee. The castle stands!");
            return root;
        });
        game._dropGoldEffectDatas = new GameManager.DropGoldEffectData[] { new GameManager.DropGoldEffectData { _prefab = GoldDropPrefab() } };
        game._magicCommonGO = Add<SpecialAttackComStiffen>("MagicCommon", null).gameObject;
        game._magicCommonGO.GetComponent<SpecialAttackComStiffen>()._defaultDuration = 2f;
        game._mobLayerMask = 1 << MobLayer;
        game._shotStartPos = new Vector3(-18f, 0f, 0f);
        game._startSpawnDelay = 3f;
        game._rushStartDelay = 3f;
        game._bossStartDelay = 2f;
        game._resultRewardARB = 50f;
        game._resultRewardCRB = 50f;
        game._rewardDropProbabilityPercentBase = 30f;
        game._rewardDropProbabilityPercentFactor1 = 1f;
    }

    // The weapons' projectile (an arrow): flies along its own x axis at 25 a second until it hits a mob, then
    // despawns. One prefab for all launchers of a scene build (RegisterItems asks for it before BuildStage).
    static GameObject _projectilePrefab;

    static GameObject ProjectilePrefab()
    {
        if (null == _projectilePrefab)
            _projectilePrefab = Runtime.BuildPrefab(() =>
            {
                GameObject go = new GameObject("Arrow");
                ProjectileGraph(go, "Fly", new MoveForward { _speed = 25f });
                go.AddComponent<Projectile>();
                SphereCollider sphere = go.AddComponent<SphereCollider>();
                sphere.isTrigger = true;
                sphere.radius = 0.5f;
                return go;
            });
        return _projectilePrefab;
    }

    // A projectile's graph: its first state, until Projectile_death despawns it.
    static void ProjectileGraph(GameObject go, string first, params FsmStateAction[] actions)
    {
        Fsm fsm = Graph(go);
        State(fsm, first, actions);
        State(fsm, "Dead", Do(new Despawn()));
        fsm.GlobalTransitions["Projectile_death"] = "Dead";
    }

    // A PlayMaker graph on the object, entered at its first state.
    static Fsm Graph(GameObject go)
    {
        return go.AddComponent<PlayMakerFSM>().fsm;
    }

    // A state with its actions and its transitions ("EVENT", "State", ...).
    static void State(Fsm fsm, string name, FsmStateAction[] actions, params string[] transitions)
    {
        FsmState state = new FsmState(name);
        state.Actions.AddRange(actions);
        for (int i = 0; i < transitions.Length; i += 2)
            state.Transitions[transitions[i]] = transitions[i + 1];
        if (null == fsm.StartState)
            fsm.StartState = name;
        fsm.States.Add(state);
    }

    static FsmStateAction[] Do(params FsmStateAction[] actions)
    {
        return actions;
    }

    // Shown for a while, then despawned from its pool.
    static void WaitThenDespawn(GameObject go, string pool, float seconds)
    {
        Fsm fsm = Graph(go);
        State(fsm, "Show", Do(new Wait { _seconds = seconds }), Fsm.FINISHED, "Gone");
        State(fsm, "Gone", Do(new Despawn { _pool = pool }));
    }

    static GameObject Blank(string name)
    {
        return Runtime.BuildPrefab(() => new GameObject(name));
    }

    // An effect, with a text "Text" (a number or a message) unless StringId.Null.
    static GameObject Effect(string name, string pool, float seconds, StringTable.StringId text = StringTable.StringId.Null)
    {
        return Runtime.BuildPrefab(() =>
        {
            GameObject go = new GameObject(name);
            if (StringTable.StringId.Null != text)
                Text("Text", go.transform, text);
            WaitThenDespawn(go, pool, seconds);
            return go;
        });
    }

    // A gold drop: after a second its gold (the FSM's "gold", set by the mob) is added to the stage's coins.
    static GameObject GoldDropPrefab()
    {
        return Runtime.BuildPrefab(() =>
        {
            GameObject go = new GameObject("GoldDrop");
            go.AddComponent<EffectCoinHelper>();
            Fsm fsm = Graph(go);
            State(fsm, "Drop", Do(new Wait { _seconds = 1f }), Fsm.FINISHED, "Collect");
            State(fsm, "Collect", Do(new CD_AddGold { _gold = new FsmInt { Name = "gold" } }, new Despawn { _pool = "IngameEffect" }));
            return go;
        });
    }

    static GameObject ResultPrefab()
    {
        return Runtime.BuildPrefab(() =>
        {
            GameResultUIGroup result = Add<GameResultUIGroup>("GameResult", null);
            Transform t = result.transform;
            State(Graph(result.gameObject), "Show", Do(new ShowResult()));
            result._stageSTH = Text("ResultStage", t, StringTable.StringId.GUI_CURRENTSTAGE_STRING);
            Text("ResultJewel", t, StringTable.StringId.GUI_GETCOIN_STRING);
            Text("ResultChp", t, StringTable.StringId.GUI_CASTLEHP_STRING);
            Text("ResultChpRank", t, StringTable.StringId.GUI_INPUT_STRING);
            Text("ResultAcu", t, StringTable.StringId.GUI_ACCURACY_STRING);
            Text("ResultAcuRank", t, StringTable.StringId.GUI_INPUT_STRING);
            result._goldScrollingAS = Add<AudioSource>("ResultSound", t);
            result._nextButton = Button<UIButton>("ResultNext", t, StringTable.StringId.GUI_OK_STRING);
            return result.gameObject;
        });
    }

    // The mobs' graphs: walk (MobMove) until the attack position, attack the castle, knockback on damage,
    // and after death despawn. The boss first walks in invulnerable for 3 s, and its death wins the stage.
    static GameObject MobGraph(string name, bool boss)
    {
        return Runtime.BuildPrefab(() =>
        {
            GameObject go = new GameObject(name);
            Fsm fsm = Graph(go);
            if (boss)
            {
                State(fsm, "Entrance", Do(new MobMove(), new Wait { _seconds = 3f, _event = "Mob_ready" }), "Mob_ready", "Ready", "Mob_arrive", "Ready");
                State(fsm, "Ready", Do(new BossReady()), Fsm.FINISHED, "Move");
            }
            State(fsm, "Move", Do(new MobMove()), "Mob_arrive", "Attack", "Mob_damage", "Knockback");
            State(fsm, "Attack", Do(new MobAttack()), "Mob_damage", "Knockback");
            State(fsm, "Knockback", Do(new MobKnockback()), Fsm.FINISHED, "Move");
            State(fsm, "Death", Do(new Wait { _seconds = boss ? 2f : 1f }), Fsm.FINISHED, "Gone");
            FsmStateAction gone = new Despawn { _target = new FsmGameObject { Name = "Mob_mob" } };
            State(fsm, "Gone", boss ? Do(new BossVictory(), gone) : Do(gone));
            fsm.GlobalTransitions["Mob_death"] = "Death";
            return go;
        });
    }

    static GameObject MobPrefab(string name, Mob.MobClass mobClass, float baseHp, float speed, float attackX, float attack2,
        Mob.MobReward reward, GameObject damagePoint, GameObject cutscene)
    {
        return Runtime.BuildPrefab(() =>
        {
            GameObject go = new GameObject(name);
            go.tag = "Mob";
            go.layer = MobLayer;
            go.transform.position = new Vector3(22f, 0f, 0f);
            Mob mob = go.AddComponent<Mob>();
            go.AddComponent<BoxCollider>().size = new Vector3(2f, 3f, 2f);
            go.AddComponent<MobConditionComBurn>();
            go.AddComponent<MobConditionComFreeze>();
            go.AddComponent<MobConditionComShock>();
            go.AddComponent<MobConditionComStiffen>();
            MeshRenderer model = Add<MeshRenderer>("Model", go.transform);
            model.sharedMaterial = new Material();
            mob._model = mob._modelRenderer = model.gameObject;
            mob._shadow = Node("Shadow", go.transform).gameObject;
            Mark("Mob", go.transform, name);
            mob._mobClass = mobClass;
            mob._chickenBaseHp = mob._championBaseHp = baseHp;
            mob._spawnRange = Vector3.zero;
            mob._attackPositionX = attackX;
            mob._attackTime1 = 0.2f;
            mob._attackTime2 = attack2;
            mob._deathReward = reward;
            mob._damageReward = new Mob.MobReward();
            mob._damagePointPrefab = damagePoint;
            mob._bossCutscenePrefab = cutscene;
            mob._routes = new Mob.Route[] { new Mob.Route { _routeType = Mob.Route.RouteType.DirCurve, _baseSpeed = speed,
                _speedCurve = new AnimationCurve(new Keyframe(0f, 1f)), _dirCurve = new AnimationCurve(new Keyframe(0f, 180f)),
                _nextRouteIndexes = new int[0], _hpRateTriggers = new Mob.Route.HpRateTrigger[0], _damageCountTriggers = new Mob.Route.DamageCountTrigger[0] } };
            return go;
        });
    }

    // At stage 1 (MobConstants turns the bases into HP and strike by stage): Chicken1 10 HP (+2 a stage), speed 3;
    // Chicken2 20 HP (+4), speed 2; Champion1 40 HP (+5); Boss1 60 HP (+20) with its intro cutscene; each strikes
    // the castle for 100 (+10 a stage) 0.2 s after reaching it, then every 2-3 s.
    static void BuildMobs()
    {
        MobConstants c = Add<MobConstants>("MobConstants", null);
        c._chickenDefaultHpFactor1 = 10f;
        c._chickenDefaultHpFactor2 = 2f;
        c._chickenDefaultStrikingPowerFactor1 = 100f;
        c._chickenDefaultStrikingPowerFactor2 = 10f;
        c._championDefaultHpFactor1 = 40f;
        c._championDefaultHpFactor2 = 5f;
        c._championDefaultStrikingPowerFactor1 = 100f;
        c._championDefaultStrikingPowerFactor2 = 10f;
        c._bossDefaultHpFactor1 = 60f;
        c._bossDefaultHpFactor2 = 20f;
        c._bossDefaultStrikingPowerFactor1 = 100f;
        c._bossDefaultStrikingPowerFactor2 = 10f;
        c._chickenFSMPrefab = c._championFSMPrefab = MobGraph("ChickenFSM", false);
        c._bossFSMPrefab = MobGraph("BossFSM", true);

        GameObject damage = Effect("MobDamage", "MobEffect", 0.5f, StringTable.StringId.GUI_INPUT_INT);
        GameObject cutscene = Runtime.BuildPrefab(() => EndAfter(Text("BossIntro", null, StringTable.StringId.GUI_BOSSSTART_STRING).gameObject, 5f));
        Resources.Register("Char/Chicken1", MobPrefab("Chicken1", Mob.MobClass.Chicken, 1f, 3f, -14f, 2.5f, new Mob.MobReward { _goldMin = 1, _goldMax = 3, _dropProbability = 0.5f }, damage, null));
        Resources.Register("Char/Chicken2", MobPrefab("Chicken2", Mob.MobClass.Chicken, 2f, 2f, -14f, 2.5f, new Mob.MobReward { _goldMin = 2, _goldMax = 5, _dropProbability = 0.5f }, damage, null));
        Resources.Register("Char/Champion1", MobPrefab("Champion1", Mob.MobClass.Champion, 1f, 2.5f, -14f, 2f, new Mob.MobReward { _goldMin = 10, _goldMax = 20, _dropProbability = 1f }, damage, null));
        Resources.Register("Char/Boss1", MobPrefab("Boss1", Mob.MobClass.Boss, 1f, 1.5f, -12f, 3f, new Mob.MobReward { _goldMin = 30, _goldMax = 50, _dropProbability = 1f }, damage, cutscene));
    }

    // "Magic/<id>" for each consume item: an attack magic bursts over the whole field after half a second (a
    // bomb Projectile of that item); the others show their text for two seconds.
    static void RegisterMagic()
    {
        foreach (Object item in Resources.LoadAll("Iteminfo", typeof(GameObject)))
        {
            IteminfoComConsume consume = ((GameObject)item).GetComponent<IteminfoComConsume>();
            if (null == consume)
                continue;
            int id = int.Parse(item.name);
            bool attack = consume._strikingPower.GetValue(false) > 0f;
            Resources.Register("Magic/" + id, Runtime.BuildPrefab(() =>
            {
                GameObject go = new GameObject(item.name);
                if (!attack)
                {
                    Text("Text", go.transform, StringTable.StringId.GUI_INPUT_STRING);
                    WaitThenDespawn(go, string.Empty, 2f);
                    return go;
                }
                ProjectileGraph(go, "Idle");
                Projectile bomb = go.AddComponent<Projectile>();
                bomb._magicItemId = id;
                bomb._bomb = true;
                bomb._timeBomb = 0.5f;
                bomb._bombRadius = 60f;
                return go;
            }));
        }
    }
}
