/*
 * Holds the castle's hit points and its counterattack. Mobs report hits through OnDamage, which
 * lowers hp, restarts the delayed recovery timer, records the mob as an attacker, and updates
 * damage text, part visuals and crack effects. Update then strikes each recorded attacker on a
 * fixed schedule until the stage finishes. Reset must run before play, as StageLoadingState does:
 * it sets hp and max hp, picks visible castle parts from the saved castle slot's current step, and
 * rearms crack effects.
 */
using UnityEngine; 
using System.Collections.Generic;

public class Castle : MonoBehaviour 
{    
    public static Castle _instance;
    /// <summary>
    /// Kept within 0 and _hpMax by the methods below: OnDamage floors it at 0, and the healing
    /// paths cap it at _hpMax.
    /// </summary>
    public float _curHp; // Current castle hp
    public float curHp { get { return _curHp; } }
    protected float _hpMax; // Max castle hp
    public float hpMax { get { return _hpMax; } }
    /// <summary>
    /// Delay in seconds between a hit or a recovery tick and the next recovery tick.
    /// </summary>
    protected float _hpRecoveryTime = 1.0f; // Hp recovery duration
    protected bool _death;
    protected float _hpRecoveryAmount; // Hp recovery amount
    public GameObject _strinkingPrefab; // Particle name to show when attacking mob
    public GameObject _strikingMobEffectPrefab; // Mob Particle name to show when attacking mob;
    public GameObject _damagePointPrefab; // 데미지 수치 Prefab
    public float[] _damagePositionYTable; // 데미지 출력 위치 테이블   
    public float _strikingPower = 5f; // Castle attack power
    public float _strikingStartTime = 2f; // Time to start attack mob on first collision
    public float _strikingTerm = 2f; // Attack duration
    /// <summary>
    /// Maps each mob that has hit the castle to the Time.time at which the castle may next strike
    /// it; rebuilt every Update.
    /// </summary>
    protected Dictionary<Mob, float> _attackers = new Dictionary<Mob, float>(); // Attacking mob list
    public Transform _cannonRotationRoot; // Cannon rotation root
    public GameObject _cannonSparkPrefab; // Cannon effect prefab
    public GameObject _cannonSmokePrefab; // Cannon smoke effect prefab
    public SpecialAttackComStiffen _specialAttackComStiffen; // Association between boss attack and stiffen duration
    public PackedSprite _castleAnimPS;
    public string[] _castleAnimNames;
    public int _castleAnimCycle;

    [System.Serializable]
    public class CrackEffect
    {
        public float _hpRate;
        public GameObject _crackEffectPrefab;
        /// <summary>
        /// Runtime-only flag, not saved with the prefab data, so each crack spawns at most once per
        /// Reset.
        /// </summary>
        [System.NonSerialized]
        public bool _spawned;
    }
    public CrackEffect[] _crackEffects;

    // Unity's initialize method
    private void Awake()
    {
        _instance = this;
    }
    
    // Unity's initialize method
    private void Start()
    {
    }
    
    // Unity's process update method
    private void Update()
    {
        // Attack to near mob
        Dictionary<Mob, float> atts = new Dictionary<Mob, float>();
        // Survivors are copied into atts, and atts replaces _attackers afterwards, so any mob
        // skipped here drops out of the list; once the stage is Finish the list is emptied every
        // frame.
        if (Stage._instance.curStageState != Stage.StageState.Finish)
        {
            // Example: a mob first hits at time 10 with _strikingStartTime 2 and _strikingTerm 2.
            // It is stored as 12, struck on the first frame after 12, then rescheduled for 14, 16
            // and so on while it stays.
            foreach (KeyValuePair<Mob, float> attacker in _attackers)
            {
                // 어태커 객체가 없어진 경우 처리
                Mob mob = Mob._instances.Find(delegate(Mob m) 
                {
                    // Matches by reference against live mobs, so a mob no longer in Mob._instances
                    // yields null and is not carried forward.
                    return m == attacker.Key;
                });

                if (mob == null)
                {
                    
                }
                else
                {        
                    // 몹이 사망한 경우 종료
                    if (mob.death)
                    {
                        // Dead mobs are not copied forward, so they leave the attacker list.
                        continue;
                    }

                    // head position x > castle position x 
                    // can not strike the back attacker
                    if (mob._castleAttackStopPositionX < mob.curTransform.position.x)
                    {
                        // A mob whose position has passed its own stop line is out of reach and is
                        // also dropped; OnDamage re-adds it only if it hits again.
                        continue;
                    }

                    // Check initial attack delay time
                    if (attacker.Value < Time.time)
                    {
                        // Show attack effect
                        if (null != _strinkingPrefab)
                        {
                            // The strike effect spawns at the prefab's own transform, and the mob
                            // is then damaged through SendMessage.
                            PoolManager.Pools["CastleEffect"].Spawn(_strinkingPrefab.transform);
                        }

                        // Attack mob
                        attacker.Key.SendMessage("OnDamageByCastle");

                        // Add next attack time
                        atts.Add(attacker.Key, attacker.Value + _strikingTerm);                       
                    }
                    else
                    {
                        // No attack, copy data
                        atts.Add(attacker.Key, attacker.Value);
                    }
                }                
            }
        }

        // Reset collision list
        _attackers = atts;
    }
    
    // 캐슬이 몹의 공격으로 데미지를 새페캇을 때
    private void OnDamage(Mob mob)
    {
        // Hits arriving after the stage has finished change nothing.
        if (Stage._instance.curStageState == Stage.StageState.Finish)
        {
            return;
        }
        
        // Example: _curHp 30 and strikingPower 40 give -10, which is clamped to 0 with _death set;
        // from then on RecoveryHp adds nothing until Reset.
        _curHp -= mob.strikingPower;
        if(_curHp <= 0)
        {
            _curHp = 0;
            _death = true;
        }
        
        // Recovery HP after castle attauked by mob
        if (_curHp != _hpMax)
        {
            // Each hit restarts the timer, so recovery begins only _hpRecoveryTime seconds after
            // the latest hit.
            CancelInvoke("RecoveryHp");
            Invoke("RecoveryHp", _hpRecoveryTime);
        }

        // Attack mob if not exist in collision list 
        float attackTime;
        // An existing entry keeps its schedule; a new attacker gets its first strike delayed by
        // _strikingStartTime.
        if (!_attackers.TryGetValue(mob, out attackTime))
        {
            _attackers.Add(mob, Time.time + _strikingStartTime);
        }
        
        // Show damage
        GameObject damagePoint = PoolManager.Pools["CastleEffect"].Spawn(_damagePointPrefab.transform,
                                         _damagePointPrefab.transform.position, 
                                         _damagePointPrefab.transform.rotation).gameObject;
        // Every text under the spawned damage prefab shows the raw striking power, not the hp
        // actually lost after clamping.
        SpriteTextHelper[] texts = damagePoint.GetComponentsInChildren<SpriteTextHelper>();
        foreach (SpriteTextHelper text in texts)
        {
            text.Refresh(new object[] { mob.strikingPower.ToString() });
        }

        // Decrease part HP
        foreach (int key in CastlePart._instances.Keys)
        {
            foreach (CastlePart value in CastlePart._instances[key])
            {
                // Only visible parts are refreshed and told about the hit; Reset decides which
                // parts are visible.
                if (value.curGameObjct.active)
                {
                    value.Refresh();
                    value.OnDamage();
                }
            }
        }

        // Crack handling
        float castleHpRate = Castle._instance.curHp / Castle._instance.hpMax;
        // Example: hpMax 100 and curHp 40 give rate 0.4, so every unspawned crack with _hpRate at
        // or above 0.4 appears now, each only once.
        foreach (CrackEffect crackEffect in _crackEffects)
        {
            if (crackEffect._spawned)
            {
                continue;
            }

            if (castleHpRate <= crackEffect._hpRate)
            {
                crackEffect._spawned = true;
                Transform pivotTransform = crackEffect._crackEffectPrefab.transform;
                PoolManager.Pools["CastleEffect"].Spawn(pivotTransform, pivotTransform.position, pivotTransform.rotation); 
            }
        }
    }
    
    // Increase castle HP
    private void RecoveryHp()
    {
        // Runs through Invoke and stops rescheduling itself when the stage is finished, the castle
        // is dead, or hp reaches max.
        if (Stage._instance.curStageState == Stage.StageState.Finish)
        {
            return;
        }
        if (_death)  // not recovery on death state
        {
            return;
        }

        _curHp += _hpRecoveryAmount;
        // Example: hp 95, amount 10 and max 100 give 100; the castle is now full, so no further
        // tick is scheduled.
        _curHp = Mathf.Min(_curHp, _hpMax);

        // Recovery HP 
        if (_curHp != _hpMax)
        {
            CancelInvoke("RecoveryHp");
            Invoke("RecoveryHp", _hpRecoveryTime);
        }

        // Recovery part HP
        foreach (int key in CastlePart._instances.Keys)
        {
            foreach (CastlePart value in CastlePart._instances[key])
            {
                if (value.curGameObjct.active)
                {
                    value.Refresh();
                } 
            }
        }
    }
    
    public void OnMobHpSuck(float hp)
    {
        // Unlike HealingHP, this adds hp even when it is 0, although _death still blocks recovery
        // ticks.
        _curHp += hp;
        _curHp = Mathf.Min(_curHp, _hpMax);
    }
    
    public void ShowStrikingMobEffect(Vector3 pos, float mobHeight)
    {
        // find y-pos of the best match     
        pos.y += mobHeight * 0.5f;
        // Chooses the table height nearest the mob's middle; the sorted dictionary is keyed by
        // distance, so its first entry is the closest. Example: pos.y 1 and mobHeight 2 give 2,
        // and table values 0, 1.5 and 3 lie 2, 0.5 and 1 away, so 1.5 is used. Two entries at
        // equal distance make Add throw, and an empty table leaves the raised y.
        SortedDictionary<float, float> md = new SortedDictionary<float, float>();
        foreach (float posY in _damagePositionYTable)
        {
            md.Add(Mathf.Abs(posY - pos.y), posY);
        }
        foreach (KeyValuePair<float, float> pair in md)
        {
            pos.y = pair.Value;
            break;
        }

        // show
        PoolManager.Pools["CastleEffect"].Spawn(_strikingMobEffectPrefab.transform, pos, Quaternion.identity);
    }
    
    public void ShowCannonSparkEffect()
    {
        // Spawned at the prefab pose, then moved onto the cannon root so the spark matches the
        // current cannon aim.
        GameObject sparkObject = PoolManager.Pools["CastleEffect"].Spawn(_cannonSparkPrefab.transform, _cannonSparkPrefab.transform.position, _cannonSparkPrefab.transform.rotation).gameObject;
        Transform sparkTransform = sparkObject.transform;
        sparkTransform.rotation = _cannonRotationRoot.rotation;
        sparkTransform.position = _cannonRotationRoot.position;
    }
    
    public void ShowCannonSmokeEffect()
    {
        PoolManager.Pools["CastleEffect"].Spawn(_cannonSmokePrefab.transform, _cannonSmokePrefab.transform.position, 
                         _cannonSmokePrefab.transform.rotation);
    }
    
    public void HealingHP(float hp)
    {
        // A destroyed castle cannot be healed; positive hp is raised and capped at _hpMax.
        if (_curHp <= 0)
        {
            return;
        }

        _curHp += hp;
        _curHp = Mathf.Min(_curHp, _hpMax);
    }

    // change castle load
    public void Reset()
    {
        int castleSlot = SaveData.GetCastleSlot();
        int castleLevel = SaveData.GetItemLevel(castleSlot);
        
        Iteminfo itemInfo = GameManager._instance.iteminfos[castleSlot];

        // base part
        foreach (int key in CastlePart._instances.Keys)
        {
            // Every part is hidden first, so only layers listed by the current castle step end up
            // visible.
            foreach (CastlePart part in CastlePart._instances[key])
            {
                // disable all part visiblity
                part.curGameObjct.SetActiveRecursively(false);
            }
        }

        // castle upgrade part
        if(null != itemInfo.curCastle.curCastleStep)
        {
            foreach (int layerId in itemInfo.curCastle.curCastleStep._layers)
            {
                // Each layer id must be a key of CastlePart._instances, or this lookup throws.
                foreach (CastlePart part in CastlePart._instances[layerId])
                {
                    part.curGameObjct.SetActiveRecursively(true);
                }
            }
        }
        
        // Both hp values come from GameManager, and the castle restarts full and alive.
        _hpMax = GameManager._instance.GetCastleHpMax();
        _hpRecoveryAmount = GameManager._instance.GetCastleHpRecovery();
        _curHp = _hpMax;
        _death = false;
        Debug.Log("Castle _curHp=" + _curHp);

        CancelInvoke("RecoveryHp");
        // Restarts the recovery chain; RecoveryHp ends it on its first tick while hp is still
        // full.
        Invoke("RecoveryHp", _hpRecoveryTime);
        
        // reset cannon
        _cannonRotationRoot.localEulerAngles = Vector3.zero;
      
        // refresh visible parts
        foreach (int key in CastlePart._instances.Keys)
        {
            foreach (CastlePart value in CastlePart._instances[key])
            {
                // Runs after the upgrade parts are shown and hp is set, so newly visible parts are
                // refreshed too.
                if (value.curGameObjct.active)
                {
                    value.Refresh();
                }
            }
        }
        
        if (null != _specialAttackComStiffen)
        {
            _specialAttackComStiffen._defaultDuration = itemInfo.curCastle._syncope.GetValue(false);
        }

        if (null != _castleAnimPS && 0 < _castleAnimNames.Length)
        {
            // Cycles the castle animation every _castleAnimCycle stages. Example: stage 7, cycle 3
            // and two names give (6 / 3) % 2 = 0, the first name; stages 4 to 6 give 1.
            int animIndx = ((SaveData.GetCurStage() - 1) / _castleAnimCycle) % _castleAnimNames.Length; 
            _castleAnimPS.DoAnim(_castleAnimNames[animIndx]);
        }

        foreach (CrackEffect crackEffect in _crackEffects)
        {
            // Rearms every crack effect for the new stage.
            crackEffect._spawned = false;
        }
    }
}
