/*
 * Runs one pooled enemy: it builds a PlayMaker state machine for its class, sets its HP and attack
 * power on each spawn, walks it along a chain of routes and turns weapon, castle and burn hits
 * into damage, gold drops and death. Update advances the current route and passes a velocity to
 * the state machine, which does the actual animation and motion. LateUpdate then clamps the
 * position and sets the draw depth. Static lists share every active mob with the rest of the game,
 * and only mobs not yet dead stay in _liveInstances. OnSpawned and OnDespawned must bracket each
 * use of a pooled object, because they fill and empty those lists and reset the per-life state.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mob : MonoBehaviour
{
    /// <summary>
    /// Event and variable names that are looked up by string on the state machine, so they must
    /// match the names defined in the chicken, champion and boss FSM prefabs.
    /// </summary>
    public readonly string _fsmEvent_damage = "Mob_damage";
    public readonly string _fsmEvent_death = "Mob_death";
    public readonly string _fsmEvent_move = "Mob_move";
    public readonly string _fsmVariable_mob = "Mob_mob";
    public readonly string _fsmVariable_model = "Mob_model";
    public readonly string _fsmVariable_model_renderer = "Mob_model_renderer";
    public readonly string _fsmVariable_move_speed = "Mob_move_speed";
    public readonly string _fsmVariable_move_speed_rate = "Mob_move_speed_rate";
    public readonly string _fsmVariable_move_ani_name = "Mob_move_ani_name";
    public readonly string _fsmVariable_knockback_speed = "Mob_knockback_speed";
    public readonly string _fsmVariable_critical_damage = "Mob_critical_damage";
    public readonly string _fsmVariable_attack_position_x = "Mob_attack_position_x";
    public readonly string _fsmVariable_attack_time1 = "Mob_attack_time1";
    public readonly string _fsmVariable_attack_time2 = "Mob_attack_time2";
    public readonly string _fsmVariable_aircraft = "Mob_aircraft";
    public readonly string _fsmVariable_boss_howling_prefab = "Mob_boss_howling_prefab";

    /// <summary>
    /// Shared by every mob. Entries are added in OnSpawned and removed in OnDespawned, so a mob
    /// that has died but is not yet despawned is still in _instances and its class list.
    /// </summary>
    public static List<Mob> _instances = new List<Mob>();
    public static List<Mob> _chickenInstances = new List<Mob>();
    public static List<Mob> _championInstances = new List<Mob>();
    public static List<Mob> _bossInstances = new List<Mob>();
    /// <summary>
    /// Unlike the other lists, a mob leaves this one as soon as OnDeath runs.
    /// </summary>
    public static List<Mob> _liveInstances = new List<Mob>();

    protected Transform _curTransform = null;
    protected GameObject _curGameObject = null;
    protected PlayMakerFSM _curFsm = null;
    protected Collider _curCollider = null;
    protected float _curHP;
    protected bool _death = false;
    protected Material _modelMaterial = null;
    public Transform curTransform
    {
        get { return _curTransform; }
    }
    public GameObject curGameObject
    {
        get { return _curGameObject; }
    }
    public bool death
    {
        get { return _death; }
    }
    protected float _moveSpeedRate = 1.0f;
    public float moveSpeedRate
    {
        get { return _moveSpeedRate; }
        // The stored value may be negative, but the state machine only ever receives it clamped at
        // 0. Update clamps it the same way before scaling time and velocity.
        set
        {
            _moveSpeedRate = value;
            _curFsm.Fsm.GetFsmFloat(_fsmVariable_move_speed_rate).Value = Mathf.Max(0, _moveSpeedRate);
        }
    }
    /// <summary>
    /// Route progress: seconds spent on the current route (scaled by moveSpeedRate), the index into
    /// _routes (-1 before the first ChangeRoute), and the position where the route began, used by
    /// the DestPosition arrival test.
    /// </summary>
    protected float _routeCurrTime = 0;
    protected int _routeCurrIndex = -1;
    protected Vector3 _routeBeginPosition = Vector3.zero;
    public PlayMakerFSM curFsm
    {
        get { return _curFsm; }
    }
    public float curHp
    {
        get { return _curHP; }
    }
    protected float _hpMax;
    protected float _strikingPower;
    /// <summary>
    /// While true, OnDamageByWeapon and OnDamageByCastle ignore hits. Bosses set it to true on
    /// spawn, and it can only be cleared through the sceneStatus setter or the public field.
    /// </summary>
    public bool _sceneStatus;
    public bool sceneStatus
    {
        set { _sceneStatus = value; }
    }
    public float hpMax
    {
        get { return _hpMax; }
    }
    public float strikingPower
    {
        get { return _strikingPower; }
    }
    public float chickenSpawnIntervalFactor
    {
        get { return _chickenSpawnIntervalFactor; }
    }
    protected Vector3 _spawnModelScale = Vector3.one;
    protected Vector3 _spawnPosition = Vector3.zero;
    /// <summary>
    /// Full size of the random spawn box, centred on the position cached in Awake. An x of 1 gives
    /// offsets from -0.5 to 0.5.
    /// </summary>
    public Vector3 _spawnRange = new Vector3(1, 1, 0);
    public Vector3 _moveBoundaryCenter = Vector3.zero;
    /// <summary>
    /// LateUpdate clamps the position to this box on x and y. With a centre of zero and a size of
    /// (50, 17), x stays within -25..25 and y within -8.5..8.5.
    /// </summary>
    public Vector3 _moveBoundarySize = new Vector3(50, 17, 0);
    public Vector3 _liveBoundaryCenter = Vector3.zero;
    /// <summary>
    /// Leaving this box on x or y kills the mob through OnDeath(false), which gives no reward and
    /// no kill credit.
    /// </summary>
    public Vector3 _liveBoundarySize = new Vector3(50, 17, 0);
    protected int _damageCountCur = 0;
    public bool _drawGizmos = false;
    public float _chickenBaseHp = 1.0f;
    public float _chickenBaseStrikingPower = 1.0f;
    public float _chickenSpawnIntervalFactor = 1.0f;
    public float _championBaseHp = 1.0f;
    public float _championBaseStrikingPower = 1.0f;
    public float _bossBaseStrikingPower = 1.0f;
    public MobClass _mobClass;
    public bool _kamikaze = false;
    public bool _aircraft = false;
    public float _attackPositionX = 0;
    public float _attackTime1 = 0.5f;
    public float _attackTime2 = 2.5f;
    public float _castleAttackStopPositionX = -4.0f;
    public float _mobHeight = 3.0f;
    /// <summary>
    /// A value of 0 turns the limit off. With 3, the third hit of any size sets HP to 0.
    /// </summary>
    public int _damageCountLimit = 0;
    public GameObject _model;
    public GameObject _shadow;
    public GameObject _modelRenderer;
    public GameObject _damagePointPrefab;
    public GameObject _criticalDamagePointPrefab;
    public GameObject _damageEffectPrefab;
    public GameObject _attackEffectPrefab;
    public GameObject _kamikazeEffectPrefab;
    public GameObject _mobDieEffectPrefab;
    public GameObject _mobDieCriticalEffectPrefab;
    public GameObject _commonDieEffectPrefab;
    public GameObject _bossHowlingPrefab;
    public Route[] _routes;

    [System.Serializable]
    public class Route
    {
        [System.NonSerialized]
        public GameObject _lifecycleEffectInstance = null;

        public RouteType _routeType;
        public float _baseSpeed = 3.0f;
        public AnimationCurve _speedCurve;
        /// <summary>
        /// Only a positive value sets a time limit; the default -1 means the route never ends by
        /// time.
        /// </summary>
        public float _time = -1;
        public Vector3 _destPosition;
        public AnimationCurve _dirCurve;
        /// <summary>
        /// When the route ends, one of these is picked at random. If the array is empty, the mob
        /// stays on the current route.
        /// </summary>
        public int[] _nextRouteIndexes;
        public string _aniName = "Move";
        public float _aniSpeed = 1.0f;
        public GameObject _effect;
        public GameObject _lifecycleEffectPrefab;
        /// <summary>
        /// In both trigger arrays the first match wins. A matching damage-count trigger overrides a
        /// matching HP trigger.
        /// </summary>
        public HpRateTrigger[] _hpRateTriggers;
        public DamageCountTrigger[] _damageCountTriggers;

        public enum RouteType
        {
            DirCurve,
            DestPosition,
        }
        [System.Serializable]
        public class HpRateTrigger
        {
            /// <summary>
            /// Fires when curHp / hpMax drops strictly below this value.
            /// </summary>
            public float _triggerHpRate;
            public int _triggerRouteIndex;
        }
        [System.Serializable]
        public class DamageCountTrigger
        {
            public int _triggerDamageCount;
            public int _triggerRouteIndex;
        }
    }
    [System.Serializable]
    public class MobReward
    {
        public int _goldMin;
        public int _goldMax;
        public float _dropProbability;
    }
    public MobReward _deathReward;
    public MobReward _damageReward;
    public GameObject _bossCutscenePrefab;

    public enum MobClass
    {
        Chicken,
        Champion,
        Boss,
    }

    /// <summary>
    /// Runs once per pooled object. It creates the class-specific state machine as a child and
    /// copies the model material so the red hit flash tints only this mob. It also caches the spawn
    /// position and scale, which OnSpawned restores on every reuse.
    /// </summary>
    void Awake()
    {
        _curTransform = transform;
        _curGameObject = gameObject;

        switch (_mobClass)
        {
        case MobClass.Chicken:
            {
                GameObject FSM = (GameObject)Instantiate(MobConstants._instance._chickenFSMPrefab);
                FSM.transform.parent = _curTransform;
                _curFsm = FSM.GetComponent<PlayMakerFSM>();
            }
            break;
        case MobClass.Champion:
            {
                GameObject FSM = (GameObject)Instantiate(MobConstants._instance._championFSMPrefab);
                FSM.transform.parent = _curTransform;
                _curFsm = FSM.GetComponent<PlayMakerFSM>();
            }
            break;
        case MobClass.Boss:
            {
                GameObject FSM = (GameObject)Instantiate(MobConstants._instance._bossFSMPrefab);
                FSM.transform.parent = _curTransform;
                _curFsm = FSM.GetComponent<PlayMakerFSM>();
            }
            break;
        }

        Renderer renderer = _model.GetComponentInChildren<Renderer>();
        // Per-object copy of the material. It is assigned back in OnSpawned and destroyed in
        // OnDestroy.
        _modelMaterial = (Material)Instantiate(renderer.sharedMaterial);

        // Forced off at runtime, so the gizmo boxes only show in the editor when the flag is set
        // and play mode has not run Awake.
        _drawGizmos = false;

        _spawnModelScale = _model.transform.localScale;
        // Captured once, so each respawn scatters around the original placement rather than where
        // the mob last died.
        _spawnPosition = _curTransform.position;

        // These values are handed to the state machine once. Later changes to the inspector fields
        // do not reach it unless they are set again.
        _curFsm.Fsm.GetFsmGameObject(_fsmVariable_mob).Value = _curGameObject;
        _curFsm.Fsm.GetFsmGameObject(_fsmVariable_model).Value = _model;
        _curFsm.Fsm.GetFsmGameObject(_fsmVariable_model_renderer).Value = _modelRenderer;
        _curFsm.Fsm.GetFsmFloat(_fsmVariable_attack_position_x).Value = _attackPositionX;
        _curFsm.Fsm.GetFsmFloat(_fsmVariable_attack_time1).Value = _attackTime1;
        _curFsm.Fsm.GetFsmFloat(_fsmVariable_attack_time2).Value = _attackTime2;
        _curFsm.Fsm.GetFsmBool(_fsmVariable_aircraft).Value = _aircraft;
        if (_mobClass == MobClass.Boss)
        {
            _curFsm.Fsm.GetFsmGameObject(_fsmVariable_boss_howling_prefab).Value = _bossHowlingPrefab;
        }
    }

    /// <summary>
    /// Resets the object for a new life from the pool. It registers the mob, places it, rebuilds
    /// its stats, notifies the stage and log, and starts route 0.
    /// </summary>
    void OnSpawned()
    {
        _instances.Add(this);
        switch (_mobClass)
        {
        case MobClass.Chicken:
            _chickenInstances.Add(this);
            break;
        case MobClass.Champion:
            _championInstances.Add(this);
            break;
        case MobClass.Boss:
            _bossInstances.Add(this);
            _sceneStatus = true;
            break;
        }
        _liveInstances.Add(this);

        // Each axis gets an independent uniform offset within ±half of _spawnRange.
        _curTransform.position = _spawnPosition + new Vector3(Random.Range(-_spawnRange.x / 2, _spawnRange.x / 2), Random.Range(-_spawnRange.y / 2, _spawnRange.y / 2), Random.Range(-_spawnRange.z / 2, _spawnRange.z / 2));

        _model.transform.localScale = _spawnModelScale;
        // Restores the shadow that OnDeath scaled to zero.
        _shadow.transform.localScale = Vector3.one;

        _death = false;
        _damageCountCur = 0;

        Renderer renderer = _model.GetComponentInChildren<Renderer>();
        renderer.sharedMaterial = _modelMaterial;

        switch (_mobClass)
        {
        case MobClass.Chicken:
            // Chicken and champion HP is the per-mob factor times the shared default, then rounded
            // up. For example, 1.5 × 7 = 10.5 becomes 11. Boss HP ignores any per-mob factor.
            _hpMax = _chickenBaseHp * MobConstants._instance.chickenDefaultHp;
            break;
        case MobClass.Champion:
            _hpMax = _championBaseHp * MobConstants._instance.championDefaultHp;
            break;
        case MobClass.Boss:
            _hpMax = MobConstants._instance.bossHp;
            break;
        }
        _hpMax = Mathf.Ceil(_hpMax);
        _curHP = _hpMax;
        switch (_mobClass)
        {
        case MobClass.Chicken:
            _strikingPower = _chickenBaseStrikingPower * MobConstants._instance.chickenDefaultStrikingPower;
            break;
        case MobClass.Champion:
            _strikingPower = _championBaseStrikingPower * MobConstants._instance.championDefaultStrikingPower;
            break;
        case MobClass.Boss:
            _strikingPower = _bossBaseStrikingPower * MobConstants._instance.bossStrikingPower;
            break;
        }
        // Attack power is rounded up the same way, for instance 2.2 becomes 3.
        _strikingPower = Mathf.Ceil(_strikingPower);
        Stage._instance.OnMobSpawn(this);

        GameLog.instance.OnMobSpawn(this.name, _mobClass);

        // With no routes configured, ChangeRoute returns at once and Update never moves the mob
        // along a route.
        ChangeRoute(0);
    }

    /// <summary>
    /// Returns any running lifecycle effects to the pool so they do not linger after the mob is
    /// reused, then unregisters the mob.
    /// </summary>
    void OnDespawned()
    {
        // Reset lifecycleEffect
        foreach (Route route in _routes)
        {
            if (route._lifecycleEffectInstance != null)
            {
                PoolManager.Pools["MobEffect"].Despawn(route._lifecycleEffectInstance.transform);
                route._lifecycleEffectInstance = null;
            }
        }

        _instances.Remove(this);
        _liveInstances.Remove(this);

        switch (_mobClass)
        {
        case MobClass.Chicken:
            _chickenInstances.Remove(this);
            break;
        case MobClass.Champion:
            _championInstances.Remove(this);
            break;
        case MobClass.Boss:
            _bossInstances.Remove(this);
            break;
        }
        if (GameLog.instance != null)
        {
            GameLog.instance.OnMobDeath(this.name, _mobClass);
        }
    }

    void OnDestroy()
    {
        // Frees the material copy made in Awake, which is not shared with other objects.
        Destroy(_modelMaterial);
    }

    void OnDrawGizmos()
    {
        if (_drawGizmos == true)
        {
            // 스폰 영역
            Gizmos.color = new Color(0.0f, 1.0f, 0.0f, 0.25f);
            // Drawn at the current transform, not at the spawn point cached in Awake.
            Gizmos.DrawCube(transform.position, _spawnRange);
            // 이동 영역
            Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 0.25f);
            Gizmos.DrawCube(_moveBoundaryCenter, _moveBoundarySize);
            // 사망 영역
            Gizmos.color = new Color(0.0f, 0.0f, 1.0f, 0.25f);
            Gizmos.DrawCube(_liveBoundaryCenter, _liveBoundarySize);
        }
    }

    private void RevertModelColor()
    {
        // Resets to a fixed mid grey, not to the colour the material had before the flash.
        _modelMaterial.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
    }

    /// <summary>
    /// Common hit path for weapon and castle damage. It flashes the model, applies knockback and HP
    /// loss, counts the hit, shows popups and effects, fires the FSM damage event, then either
    /// kills the mob or may drop gold. The caller has already rounded the damage and zeroed it
    /// during the Finish state.
    /// </summary>
    void OnDamage(bool isSuperShot, float damage, float knockback, GameObject effectPrefab, bool killedByAttack)
    {
        if (Stage._instance.curStageState == Stage.StageState.Finish)
        {
            damage = 0;
        }

        _modelMaterial.color = Color.red;
        // Called by name, so renaming RevertModelColor would silently stop the flash from ending.
        Invoke("RevertModelColor", 0.1f);

        // Knockback is passed to the state machine, which is expected to apply it when the damage
        // event below fires.
        _curFsm.Fsm.GetFsmFloat(_fsmVariable_knockback_speed).Value = knockback;
        _curHP -= damage;
        _damageCountCur++;

        if (_damageCountLimit > 0 && _damageCountCur >= _damageCountLimit)
        {
            _curHP = 0;
        }

        // The popup shows the damage as passed in, so during Finish it shows 0.
        if (isSuperShot == true)
        {
            if (null != _criticalDamagePointPrefab)
            {
                GameObject damagePoint = PoolManager.Pools["MobEffect"].Spawn(_criticalDamagePointPrefab.transform, _curTransform.position, Quaternion.identity).gameObject;

                SpriteTextHelper[] textHelpers = damagePoint.GetComponentsInChildren<SpriteTextHelper>();
                foreach (SpriteTextHelper textHelper in textHelpers)
                {
                    textHelper.Refresh(damage);
                }
            }
        }
        else
        {
            if (null != _damagePointPrefab)
            {
                GameObject damagePoint = PoolManager.Pools["MobEffect"].Spawn(_damagePointPrefab.transform, _curTransform.position, Quaternion.identity).gameObject;

                SpriteTextHelper[] textHelpers = damagePoint.GetComponentsInChildren<SpriteTextHelper>();
                foreach (SpriteTextHelper textHelper in textHelpers)
                {
                    textHelper.Refresh(damage);
                }
            }
        }
        if (null != _damageEffectPrefab)
        {
            PoolManager.Pools["MobEffect"].Spawn(_damageEffectPrefab.transform, _curTransform.position, Quaternion.identity);
        }

        // Set before the damage event and read again in OnDeath to choose the critical or normal
        // die effect.
        _curFsm.Fsm.GetFsmBool(_fsmVariable_critical_damage).Value = isSuperShot;
        UpdatePositionZ();
        _curFsm.Fsm.Event(_fsmEvent_damage);

        if (null != effectPrefab)
        {
            PoolManager.Pools["WeaponEffect"].Spawn(effectPrefab.transform, _curTransform.position, _curTransform.rotation);
        }

        // Any HP at or below zero kills the mob, including overkill. OnDeath itself ignores repeat
        // calls.
        if (_curHP <= 0)
        {
            OnDeath(killedByAttack);
        }
        else
        {
            // 살아있을때
            if (killedByAttack == true && _damageReward._dropProbability != 0 && Random.Range(0.0f, 1.0f) < _damageReward._dropProbability)
            {
                Vector3 pos = _curTransform.position;
                // The drop's z takes the mob's y value, the same depth rule used for the die
                // effects.
                pos.z = pos.y;
                // The integer Random.Range excludes its upper bound, so adding 1 keeps goldMax
                // reachable. For example, 5..10 can give 10.
                int gold = Random.Range(_damageReward._goldMin, _damageReward._goldMax + 1);
                GameObject instance = PoolManager.Pools["IngameEffect"].Spawn(GameManager._instance.GetGoldDropEffectPrefab(gold).transform, pos, Quaternion.identity).gameObject;
                PlayMakerFSM dropGoldFSM = instance.GetComponent<PlayMakerFSM>();
                dropGoldFSM.Fsm.GetFsmInt("gold").Value = gold;
            }
        }
    }

    /// <summary>
    /// Turns a weapon or consumable hit into damage and knockback, heals the castle for weapon
    /// hits, applies the hit, then tells the item whether the hit killed. Dead mobs, inactive
    /// stages and mobs flagged by _sceneStatus are skipped. Other item categories reach OnDamage
    /// with 0 damage and 0 knockback.
    /// </summary>
    void OnDamageByWeapon(MobDamageArgs args)
    {
        if (death == true)
        {
            return;
        }

        if (Stage._instance.isActivedState == false)
        {
            return;
        }

        if (_sceneStatus == true)
        {
            return;
        }

        float damage = 0;
        float knockback = 0;

        switch (args._iteminfo.category)
        {
        case Iteminfo.CategoryEnum.Weapon:
            {
                IteminfoComWeapon iteminfoComWeapon = args._iteminfo.curWeapon;
                if (args._isSuperShot == true)
                {
                    // Critical damage is the randomised strike power times the weapon's critical
                    // rate.
                    damage = iteminfoComWeapon.GetStrikePowerWithRandomFactor() * iteminfoComWeapon._criticalStrikePowerRate;
                }
                else
                {
                    damage = iteminfoComWeapon.GetStrikePowerWithRandomFactor();
                }

                // Calculate Item Special Ability Effect
                damage *= args._projectileStrikingPowerRate;

                if (BuffManager._instance.IsBuffActived(BuffManager.BuffType.WeaponStrikingPower) == true)
                {
                    // With the buff active, a factor of 0.2 multiplies damage by 1.2.
                    damage *= 1.0f + BuffManager._instance._weaponStrikingPowerFactor;
                }

                if (args._isSuperShot == true)
                {
                    knockback = iteminfoComWeapon._knockback.GetValue(false) * iteminfoComWeapon._criticalKnockbackRate;
                }
                else
                {
                    knockback = iteminfoComWeapon._knockback.GetValue(false);
                }
            }
            break;
        case Iteminfo.CategoryEnum.Consume:
            {
                IteminfoComConsume iteminfoComConsume = args._iteminfo.curConsume;
                damage = iteminfoComConsume._strikingPower.GetValue(false);
                damage *= args._projectileStrikingPowerRate;
                knockback = iteminfoComConsume._knockback;
            }
            break;
        default:
            break;
        }
        // Rounding happens after all multipliers, so 12.3 becomes 13.
        damage = Mathf.Ceil(damage);

        // 게임결과처리중에는 무력화 되기
        if (Stage._instance.curStageState == Stage.StageState.Finish)
        {
            damage = 0;
        }

        //데미지를 받을때 mobHpSuck 체크합니다.
        switch (args._iteminfo.category)
        {
        case Iteminfo.CategoryEnum.Weapon:
            {
                float damageRate = GameManager._instance.GetMobHpSuck();
                if (BuffManager._instance.IsBuffActived(BuffManager.BuffType.MobHpSuck) == true)
                {
                    damageRate += BuffManager._instance._mobHpSuckFactor;
                }
                // The heal is based on HP actually removed, so overkill does not count. With 4 HP
                // left, 10 damage and a rate of 0.1, the castle gets 0.4. This runs before
                // OnDamage, so _curHP is still the value before the hit.
                Castle._instance.OnMobHpSuck(Mathf.Min(_curHP, damage) * damageRate);
            }
            break;
        }

        // Passes killedByAttack = true, so a killing weapon hit grants kill credit and rewards.
        OnDamage(args._isSuperShot, damage, knockback, args._effectPrefab, true);

        // Weapon SpecialAbility (weapon Death)
        if (this.death == true)
        {
            IteminfoComWeaponDeathArgs weaponDeathArgs = new IteminfoComWeaponDeathArgs();
            weaponDeathArgs._mob = this;
            weaponDeathArgs._superShot = args._isSuperShot;
            args._iteminfo.SendMessage("OnMobDeath", weaponDeathArgs, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SpecialAttackComMobDamageSuccessArgs specialAttackComponentMobDamageSuccessArgs = new SpecialAttackComMobDamageSuccessArgs();
            specialAttackComponentMobDamageSuccessArgs._mob = this;
            specialAttackComponentMobDamageSuccessArgs._superShot = args._isSuperShot;
            args._iteminfo.SendMessage("OnMobDamageSuccess", specialAttackComponentMobDamageSuccessArgs, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Applies the castle's counter-strike. It always counts as critical for popup and die-effect
    /// choice, but passes killedByAttack = false, so it gives no gold and no kill credit. Knockback
    /// comes from the castle item in the saved castle slot.
    /// </summary>
    void OnDamageByCastle()
    {
        if (death == true)
        {
            return;
        }

        if (Stage._instance.isActivedState == false)
        {
            return;
        }


        if (_sceneStatus == true)
        {
            return;
        }

        float damage = Castle._instance._strikingPower;
        // The strike effect plays even when the stage is finishing and the damage is then zeroed.
        Castle._instance.ShowStrikingMobEffect(_curTransform.position, _mobHeight);

        // 게임결과처리중에는 무력화 되기
        if (Stage._instance.curStageState == Stage.StageState.Finish)
        {
            damage = 0;
        }

        Iteminfo iteminfoCastle = GameManager._instance.iteminfos[SaveData.GetCastleSlot()];
        OnDamage(true, damage, iteminfoCastle.curCastle._knockback.GetValue(false), null, false);

        if (this.death == false)
        {
            SpecialAttackComMobDamageSuccessArgs specialAttackComponentMobDamageSuccessArgs = new SpecialAttackComMobDamageSuccessArgs();
            specialAttackComponentMobDamageSuccessArgs._mob = this;
            specialAttackComponentMobDamageSuccessArgs._superShot = false;
            Castle._instance.SendMessage("OnMobDamageSuccess", specialAttackComponentMobDamageSuccessArgs, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Delivers this mob's attack to the castle, which receives the mob itself as the message
    /// argument. A kamikaze mob then dies without reward.
    /// </summary>
    void OnAttack()
    {
        Castle._instance.SendMessage("OnDamage", this);

        // 공격 이펙트
        if (null != _attackEffectPrefab)
        {
            PoolManager.Pools["MobEffect"].Spawn(_attackEffectPrefab.transform, _curTransform.position, Quaternion.identity);
        }

        // 자살 공격이면 이펙트 처리후 죽기
        if (_kamikaze == true)
        {
            if (null != _kamikazeEffectPrefab)
            {
                PoolManager.Pools["MobEffect"].Spawn(_kamikazeEffectPrefab.transform, _curTransform.position, Quaternion.identity);
            }

            OnDeath(false);
        }
    }

    /// <summary>
    /// Damage over time. Unlike weapon hits, it does not check _sceneStatus or whether the stage is
    /// active, and it does not flash the model, count hits or fire the FSM damage event. A death
    /// from burning still counts as killed by attack.
    /// </summary>
    void OnBurnDamage(float damageHp)
    {
        if (death == true)
        {
            return;
        }

        damageHp = Mathf.Ceil(damageHp);

        // The popup uses the rounded value before the Finish state can zero it.
        if (null != _damagePointPrefab)
        {
            GameObject damagePoint = PoolManager.Pools["MobEffect"].Spawn(_damagePointPrefab.transform, _curTransform.position, Quaternion.identity).gameObject;

            SpriteTextHelper[] textHelpers = damagePoint.GetComponentsInChildren<SpriteTextHelper>();
            foreach (SpriteTextHelper textHelper in textHelpers)
            {
                textHelper.Refresh(damageHp);
            }
        }

        if (Stage._instance.curStageState == Stage.StageState.Finish)
        {
            damageHp = 0;
        }
        _curHP -= damageHp;

        if (_curHP <= 0)
        {
            OnDeath(true);
        }
        else
        {
            Debug.Log("Mob curHP=" + _curHP);
        }
    }

    /// <summary>
    /// Collision is handed back to the projectile only while the mob is alive, so dead mobs no
    /// longer absorb shots.
    /// </summary>
    void OnCollisionProjectile(Projectile projectile)
    {
        // death 처리했다면 충돌체크는 행하지 않는다.
        if (death == false)
        {
            projectile.SendMessage("OnCollisionMob", this);
        }
    }

    /// <summary>
    /// Marks the mob dead exactly once, grants kill credit and a possible gold drop when
    /// killedByAttack is true, fires the death event, spawns the die effects and hides the shadow.
    /// The object stays in the pool lists until it is despawned.
    /// </summary>
    void OnDeath(bool killedByAttack)
    {
        // 게임결과처리중에는 그냥 무시하기
        if (Stage._instance.curStageState == Stage.StageState.Finish)
        {
            // While the stage is finishing, the call returns before _death is set, so the mob
            // stays alive and can still be killed later.
            return;
        }

        // 최초 이전에 다른 요청(OnDamageByWeapon()에서 데미지 값이 더 컸던 이전 OnDeath())에 의해서 Death 처리를 했다면 무시
        if (death == true)
        {
            return;
        }

        _death = true;
        // Dropping out of the live list right away lets other code tell dying mobs from active
        // ones.
        _liveInstances.Remove(this);
        if (killedByAttack == true)
        {
            // Achievement
            GameManager._instance.OnMobDeath();
            Stage._instance.OnMobDeath(this);

            if (_deathReward._dropProbability != 0 && Random.Range(0.0f, 1.0f) < _deathReward._dropProbability)
            {
                Vector3 pos = _curTransform.position;
                pos.z = pos.y;
                int gold = Random.Range(_deathReward._goldMin, _deathReward._goldMax + 1);
                GameObject instance = PoolManager.Pools["IngameEffect"].Spawn(GameManager._instance.GetGoldDropEffectPrefab(gold).transform, pos, Quaternion.identity).gameObject;
                PlayMakerFSM dropGoldFSM = instance.GetComponent<PlayMakerFSM>();
                dropGoldFSM.Fsm.GetFsmInt("gold").Value = gold;
            }
        }
        // Lets other components on this object react. The call does not fail if none of them
        // handle OnMobDeath.
        SendMessage("OnMobDeath", SendMessageOptions.DontRequireReceiver);
        _curFsm.Fsm.Event(_fsmEvent_death);

        // death 이펙트
        if (_curFsm.Fsm.GetFsmBool(_fsmVariable_critical_damage).Value == true)
        {
            if (null != _mobDieCriticalEffectPrefab)
            {
                Vector3 pos = _curTransform.position;
                pos.z = pos.y;
                PoolManager.Pools["MobEffect"].Spawn(_mobDieCriticalEffectPrefab.transform, pos, Quaternion.identity);
            }
        }
        else
        {
            if (null != _mobDieEffectPrefab)
            {
                Vector3 pos = _curTransform.position;
                pos.z = pos.y;
                PoolManager.Pools["MobEffect"].Spawn(_mobDieEffectPrefab.transform, pos, Quaternion.identity);
            }
        }
        if (null != _commonDieEffectPrefab)
        {
            Vector3 pos = _curTransform.position;
            pos.z = pos.y;
            PoolManager.Pools["MobEffect"].Spawn(_commonDieEffectPrefab.transform, pos, Quaternion.identity);
        }

        if (null != _shadow)
        {
            // Scaling to zero hides the shadow without deactivating it. OnSpawned resets it to
            // one.
            _shadow.transform.localScale = Vector3.zero;
        }

        //몹리워드매니저에 몹이 죽었음을 알린다.
        MobrewardManager._instance.OnMobDeath(this);
    }

    /// <summary>
    /// Each frame for a living mob: advance the route clock, check triggers and then the
    /// end-of-route rules, switch routes if needed, and write the resulting velocity to the state
    /// machine. The mob is then killed if it has left the live area.
    /// </summary>
    void Update()
    {
        if (_death == false)
        {
            // Move
            if (_routeCurrIndex >= 0 && _routeCurrIndex < _routes.Length)
            {
                float moveSpeedRateWithoutNegative = Mathf.Max(0, _moveSpeedRate);
                // Route time runs at the clamped speed rate, so a rate of 0.5 also slows the
                // progress of the speed and direction curves.
                _routeCurrTime += Time.deltaTime * moveSpeedRateWithoutNegative;

                Route route = _routes[_routeCurrIndex];

                // hpRateTrigger 체크
                int triggerRouteIndex = -1;
                foreach (var trigger in route._hpRateTriggers)
                {
                    // At 30 of 100 HP the rate is 0.3, which fires any trigger set above 0.3, such
                    // as 0.5.
                    float hpRate = curHp / hpMax;
                    if (hpRate < trigger._triggerHpRate)
                    {
                        triggerRouteIndex = trigger._triggerRouteIndex;
                        break;
                    }
                }

                // damageCountTriggers 체크
                foreach (var trigger in route._damageCountTriggers)
                {
                    if (_damageCountCur >= trigger._triggerDamageCount)
                    {
                        triggerRouteIndex = trigger._triggerRouteIndex;
                        break;
                    }
                }

                // routeTime & routeType 체크
                if (triggerRouteIndex == -1)
                {
                    // Time and arrival rules are only checked when no trigger fired.
                    bool overTime = route._time > 0 && _routeCurrTime > route._time;
                    bool reachDest = false;
                    switch (route._routeType)
                    {
                    case Route.RouteType.DestPosition:
                        {
                            // Arrival compares how far the mob has moved from the route's start
                            // with the distance from start to destination. Starting at (0,0) with
                            // a destination of (6,8), the route ends once the mob is 10 units from
                            // the start, in whatever direction.
                            float lengthCurToDest = (route._destPosition - _routeBeginPosition).magnitude;
                            float lengthCurToTraveled = (_routeBeginPosition - _curTransform.position).magnitude;
                            if (Mathf.Abs(lengthCurToTraveled) >= Mathf.Abs(lengthCurToDest))
                            {
                                reachDest = true;
                            }
                        }
                        break;
                    }

                    if (overTime == true || reachDest == true)
                    {
                        // next route 체크
                        if (route._nextRouteIndexes.Length != 0)
                        {
                            int nextTriggerIndex = UnityEngine.Random.Range(0, route._nextRouteIndexes.Length);
                            triggerRouteIndex = route._nextRouteIndexes[nextTriggerIndex];
                        }
                    }
                }

                // changeRoute 처리
                if (triggerRouteIndex != -1)
                {
                    // Triggers are checked again every frame. A trigger whose condition still
                    // holds on the new route calls ChangeRoute again each frame, which restarts
                    // the route time and effects.
                    ChangeRoute(triggerRouteIndex);
                }

                // 루트 루틴을 실행한다.
                route = _routes[_routeCurrIndex];

                float speed = route._baseSpeed * route._speedCurve.Evaluate(_routeCurrTime);
                Vector3 moveVelocity = Vector3.zero;
                switch (route._routeType)
                {
                case Route.RouteType.DirCurve:
                    {
                        // x축 방향을 가운데로 두고 시계방향으로 각도 힘을 가한다.
                        Quaternion rotate = Quaternion.AngleAxis(route._dirCurve.Evaluate(_routeCurrTime), new Vector3(0, 0, -1));
                        // The curve gives degrees measured clockwise from +x: 0 moves right and 90
                        // moves down (-y), at the curve-scaled speed.
                        moveVelocity = rotate * new Vector3(speed, 0, 0);
                    }
                    break;
                case Route.RouteType.DestPosition:
                    {
                        // The direction is recomputed every frame. At the destination it
                        // normalises to zero, so the mob stops there unless the route ends.
                        Vector3 dir = route._destPosition - _curTransform.position;
                        dir.Normalize();
                        moveVelocity = dir * speed;
                    }
                    break;
                }

                // The rate scales the velocity here as well as the route clock above, so it
                // affects both speed and curve timing.
                _curFsm.Fsm.GetFsmVector3(_fsmVariable_move_speed).Value = moveVelocity * moveSpeedRateWithoutNegative;
            }


            //생존구역체크
            Vector3 curPos = _curTransform.position;
            // Only x and y are tested; z is ignored.
            Vector3 liveAreaBeginPos = _liveBoundaryCenter - _liveBoundarySize * 0.5f;
            Vector3 liveAreaEndPos = _liveBoundaryCenter + _liveBoundarySize * 0.5f;
            if (liveAreaBeginPos.x > curPos.x ||
                liveAreaEndPos.x < curPos.x ||
                liveAreaBeginPos.y > curPos.y ||
                liveAreaEndPos.y < curPos.y)
            {
                OnDeath(false);
            }
        }
    }

    /// <summary>
    /// Runs even for dead mobs. It clamps the position into the move box, sets the draw depth, and
    /// keeps lifecycle effects following the mob.
    /// </summary>
    void LateUpdate()
    {
        // 이동구역 체크
        Vector3 pos = _curTransform.position;
        Vector3 beginPos = _moveBoundaryCenter - _moveBoundarySize * 0.5f;
        Vector3 endPos = _moveBoundaryCenter + _moveBoundarySize * 0.5f;
        // Clamps each axis independently. With the default box, an x of 30 becomes 25.
        pos.x = Mathf.Max(Mathf.Min(pos.x, endPos.x), beginPos.x);
        pos.y = Mathf.Max(Mathf.Min(pos.y, endPos.y), beginPos.y);
        _curTransform.position = pos;
        UpdatePositionZ();

        // lifecycleEffect 위치/회전 갱신
        foreach (var route in _routes)
        {
            if (route._lifecycleEffectInstance != null)
            {
                Transform instanceTransform = route._lifecycleEffectInstance.transform;
                Transform prefabTransform = route._lifecycleEffectPrefab.transform;

                // Only the position follows, offset by the prefab's local position. The effect is
                // not parented, so its rotation is left unchanged.
                instanceTransform.position = curTransform.position + prefabTransform.localPosition;
            }
        }
    }

    /// <summary>
    /// Sets draw depth from height: the model's z is y × 100, minus 1000 for ground mobs or 2000
    /// for aircraft. A ground mob at y = 3 gets z = -700. The shadow's z is simply y.
    /// </summary>
    void UpdatePositionZ()
    {
        Vector3 pos = _model.transform.position;
        pos.z = _curTransform.position.y * 100.0f;
        if (_aircraft == true)
        {
            pos.z -= 2000.0f;
        }
        else
        {
            pos.z -= 1000.0f;
        }
        _model.transform.position = pos;

        if (null != _shadow)
        {
            Vector3 shadowPos = _shadow.transform.position;
            shadowPos.z = _curTransform.position.y;
            _shadow.transform.position = shadowPos;
        }
    }

    /// <summary>
    /// Switches to route nextRouteIndex, which must be a valid index into _routes. It resets the
    /// route clock and start point, starts the route's animation, spawns its one-shot effect, and
    /// swaps the lifecycle effect from the old route to the new one.
    /// </summary>
    void ChangeRoute(int nextRouteIndex)
    {
        if (_routes.Length == 0)
        {
            return;
        }

        Route curRoute = null;
        // On the first call after a spawn, the index may still hold the previous life's route.
        // That route's lifecycle effect was already cleared in OnDespawned, so nothing is
        // despawned twice.
        if (_routeCurrIndex >= 0 && _routes.Length > _routeCurrIndex)
        {
            curRoute = _routes[_routeCurrIndex];
        }

        _routeCurrIndex = nextRouteIndex;
        _routeCurrTime = 0;
        _routeBeginPosition = _curTransform.position;

        Route nextRoute = _routes[_routeCurrIndex];

        // An empty animation name leaves the current animation and FSM speed rate unchanged.
        if (nextRoute._aniName.Length > 0)
        {
            _curFsm.Fsm.GetFsmString(_fsmVariable_move_ani_name).Value = nextRoute._aniName;
            // Writes the same FSM variable as the moveSpeedRate setter, so the route's animation
            // speed replaces the value pushed by that setter until the setter runs again.
            _curFsm.Fsm.GetFsmFloat(_fsmVariable_move_speed_rate).Value = nextRoute._aniSpeed;
            _curFsm.Fsm.Event(_fsmEvent_move);
        }
        if (null != nextRoute._effect)
        {
            // The one-shot effect is parented to the mob and copies the prefab's local transform,
            // so it moves with the mob. It is not tracked after spawning.
            GameObject effect = PoolManager.Pools["MobEffect"].Spawn(nextRoute._effect.transform).gameObject;
            Transform effectTransform = effect.transform;
            Transform prefabTransform = nextRoute._effect.transform;
            effectTransform.parent = curTransform;
            effectTransform.localPosition = prefabTransform.localPosition;
            effectTransform.localRotation = prefabTransform.localRotation;
            effectTransform.localScale = prefabTransform.localScale;
        }
        // The old effect is released before the new one spawns. When a route changes to itself,
        // its effect is restarted.
        if (curRoute != null && curRoute._lifecycleEffectInstance != null)
        {
            PoolManager.Pools["MobEffect"].Despawn(curRoute._lifecycleEffectInstance.transform);
            curRoute._lifecycleEffectInstance = null;
        }
        if (null != nextRoute._lifecycleEffectPrefab)
        {
            // lifecycleEffect는 몹 스포닝 이펙트나 무기 공격 이펙트가 아니다, 스테이터스에 따라 변화하는 이펙트들을 입력하는 곳이다.
            GameObject effect = PoolManager.Pools["MobEffect"].Spawn(nextRoute._lifecycleEffectPrefab.transform).gameObject;
            // Stored on the shared Route object. LateUpdate moves it, and OnDespawned or the next
            // ChangeRoute releases it.
            nextRoute._lifecycleEffectInstance = effect;
        }
    }
}
