/*
 * A weapon in one slot, owning its MP pool and firing through its item's launchers; it registers
 * itself in a static dictionary by _index. GameManager asks TestConsumeMp every frame and then
 * calls Shot. Shot checks readiness, aims, spends MP, picks a normal or super launcher, and starts
 * a cooldown that all weapons share through static fields. Spending MP restarts a delayed
 * RecoveryMp chain that ticks until the pool is full, and Reset refills the MP and stops that
 * chain.
 */
using System.Collections.Generic;
using UnityEngine;

public class Weapon : MonoBehaviour
{
    /// <summary>
    /// These fields are static, so the cooldown belongs to every weapon at once and switching
    /// weapons does not skip it.
    /// </summary>
    static protected float  _curCoolTime    = 0f;
    static protected float  _lastShotTime   = -999999;
    
    protected float         _curMp;
    protected float         _mpMax;
    protected IteminfoComWeapon  _weaponinfo;
    protected bool              _emptyMp;

    protected int   _useCount;

    public int  _index;
    /// <summary>
    /// Filled in Awake; a duplicate _index makes Add throw.
    /// </summary>
    public static Dictionary<int, Weapon>   _instances = new Dictionary<int, Weapon>();
    public float curMp
    {
        get
        {
            return _curMp;
        }
    }
    public float curMpRate
    {
        get
        {
            return _curMp / _mpMax;
        }
    }
    /// <summary>
    /// A weapon is ready when the shared cooldown has finished and either the infinite-MP buff is
    /// active or its MP covers one shot.
    /// </summary>
    public bool isStandby
    {
        get
        {
            float coolTimeRate = GetCoolTimeRate();
            if (coolTimeRate < 1f)
            {
                return false;
            }

            if (BuffManager._instance.IsBuffActived(BuffManager.BuffType.WeaponInfiniteMp))
            {
                return true;
            }

            float requiredMp = _weaponinfo._requiredMp;
            if (_curMp < requiredMp)
            {
                return false;
            }

            return true;
        }
    }
    public IteminfoComWeapon weaponinfo
    {
        get
        {
            return _weaponinfo;
        }
        set
        {
            _weaponinfo = value;
        }
    }
    public int useCount
    {
        get
        {
            return _useCount;
        }
    }
    void Awake()
    {
        _instances.Add(_index, this);
    }
    /// <summary>
    /// Fraction of the shared cooldown that has elapsed, from 0 to 1: a 2 s cooldown with 1 s since
    /// the last shot gives 0.5. Returns 1 when no cooldown is set.
    /// </summary>
    public static float GetCoolTimeRate()
    {
        if (0f == _curCoolTime)
        {
            return 1f;
        }
        return Mathf.Min((Time.time - _lastShotTime) / _curCoolTime, 1f);
    }
    /// <summary>
    /// Mean fill of all registered weapons as a rounded percent: rates 1.0 and 0.5 give 75. Slots
    /// without weaponinfo count as full, since Reset gives them a 1/1 pool.
    /// </summary>
    public static int GetAverageMpRatePercent()
    {
        float sum = 0f;
        foreach (KeyValuePair<int, Weapon> itor in _instances)
        {
            sum += itor.Value.curMpRate;
        }

        float average = sum / _instances.Count;

        return Mathf.RoundToInt(average * 100f);
    }
    public void Shot(Vector3 targetPos, float pressSeconds)
    {
        if (!isStandby)
        {
            return;
        }

        Vector3 dir = targetPos - GameManager._instance._shotStartPos;
        dir.z = 0f;
        dir.Normalize();

        // Targets at or to the left of the start point are rejected before any MP is spent.
        if (dir.x <= 0)
        {
            return;
        }

        float requiredMp = _weaponinfo._requiredMp;
        ConsumeMp(requiredMp);

        // The angle is measured from straight down: 90 is horizontal to the right and 180 is
        // straight up. A target 45° above horizontal gives 135, clamped to the weapon's range, and
        // the cannon is then turned to 135 - 90 = 45.
        float angle = Vector3.Angle(Vector3.down, dir);
        angle = Mathf.Max(angle, _weaponinfo._shotAngleMin);
        angle = Mathf.Min(angle, _weaponinfo._shotAngleMax);

        Castle._instance._cannonRotationRoot.localEulerAngles = new Vector3(0f, 0f, angle - 90);

        LauncherComShotArgs launcherComShotArgs = new LauncherComShotArgs();
        launcherComShotArgs._angle = angle;
        launcherComShotArgs._iteminfoComWeapon = _weaponinfo;
        launcherComShotArgs._startPos = GameManager._instance._shotStartPos;
        // Reserves a miss entry whose index travels with the shot, so a hit can later be reported
        // through SetShotResult.
        launcherComShotArgs._shotIndex = GameManager._instance.AddShotResult();
        
        float criticalRandom = Random.Range(0f, 1f);
        // The shot is a super shot when the roll is below the critical probability; 0.2 gives
        // roughly one in five.
        if (_weaponinfo._criticalProbability.GetValue(false) > criticalRandom)
        {
            launcherComShotArgs._isSuperShot = true;
            _weaponinfo._superLauncher.SendMessage("OnLauncherComShot", launcherComShotArgs);
        }
        else
        {
            launcherComShotArgs._isSuperShot = false;
            _weaponinfo._normalLauncher.SendMessage("OnLauncherComShot", launcherComShotArgs);
        }

        _weaponinfo.SendMessage("OnShot");

        _lastShotTime = Time.time;
        float buffRate = 0f;
        if (BuffManager._instance.IsBuffActived(BuffManager.BuffType.WeaponCooltimeByConsume))
        {
            buffRate += BuffManager._instance.weaponCooltimeByConsumeFactor;
        }

        if (BuffManager._instance.IsBuffActived(BuffManager.BuffType.WeaponCooltimeByReward))
        {
            buffRate += BuffManager._instance._weaponCooltimeByReawrdFactor;
        }
        
        // Buff rates add up and shorten the cooldown: a 1.2 s base with a 0.5 total gives 0.8 s.
        _curCoolTime = _weaponinfo._coolTime / (1f + buffRate);

        Armor._instance.Shot();
        Castle._instance.ShowCannonSmokeEffect();
        Castle._instance.ShowCannonSparkEffect();

        GameLog.instance.OnWeaponShot(_weaponinfo.curIteminfo._id, launcherComShotArgs._isSuperShot);

        _useCount++;
    }
    public void Reset()
    {
        if (null != _weaponinfo)
        {
            _mpMax = _weaponinfo._mpMaxValue.GetValue(false);
            _curMp = _mpMax;
        }
        else
        {
            // A weapon without weaponinfo gets a 1/1 pool, so curMpRate stays defined.
            _mpMax = 1f;
            _curMp = _mpMax;
        }

        _useCount = 0;

        CancelInvoke("RecoveryMp");
    }
    public bool ConsumeMp(float mp)
    {
        // With infinite MP, both the deduction and the restart of recovery are skipped.
        if (BuffManager._instance.IsBuffActived(BuffManager.BuffType.WeaponInfiniteMp))
        {
            return true;
        }

        if (_curMp < mp)
        {
            return false;
        }

        _curMp -= mp;

        // Each spend restarts the wait, so regeneration begins only after
        // _weaponMpRecoveryStartTime passes without another spend.
        CancelInvoke("RecoveryMp");
        Invoke("RecoveryMp", GameManager._instance._weaponMpRecoveryStartTime);

        return true;
    }
    public bool TestConsumeMp()
    {
        if (BuffManager._instance.IsBuffActived(BuffManager.BuffType.WeaponInfiniteMp))
        {
            return true;
        }

        float requiredMp = _weaponinfo._requiredMp;
        if (_curMp >= requiredMp)
        {
            return true;
        }
        // The empty effect is requested once per empty spell; RecoveryMp clears the flag.
        if (!_emptyMp)
        {
            _emptyMp = true;
            GameManager._instance.ShowEmptyMpEffect();
        }
        return false;
    }
    public void AddMp(float mp)
    {
        _curMp += mp;
        _curMp = Mathf.Min(_curMp, _mpMax);
    }

    public void AddMpByRate(float rate)
    {
        // The rate is a fraction of the maximum: 0.25 of 200 adds 50, capped at the maximum.
        _curMp += _mpMax * rate;
        _curMp = Mathf.Min(_curMp, _mpMax);
    }
    void RecoveryMp()
    {
        // Each tick adds the shared base plus the weapon's own recovery value: with base 5 and
        // weapon value 3, 90/100 becomes 98, and the next tick caps at 100.
        _curMp += GameManager._instance._weaponMpRecoveryBasePoint + _weaponinfo._mpRecoveryValue.GetValue(false);
        _curMp = Mathf.Min(_curMp, _mpMax);
        _emptyMp = false;
        
        // Min assigns exactly _mpMax when capping, so this exact comparison ends the chain and the
        // full-MP effect shows once.
        if (_curMp != _mpMax)
        {
            Invoke("RecoveryMp", GameManager._instance._weaponMpRecoveryInterval);
        }
        else
        {
            if (GameManager._instance._fullMpEffectPrefab != null)
            {
                Transform t = GameManager._instance._fullMpEffectPrefab.transform;
                PoolManager.Pools["IngameEffect"].Spawn(t, t.position, t.rotation);
            }
        }
    }
}
