/*
 * Magic components register themselves by _index in a static table and each holds one consumable
 * item plus its effect prefab loaded from Resources. Shot checks stage state, the item and a
 * cooldown that all instances share through static fields. It then spawns the effect, starts the
 * shared cooldown and schedules AbilityApply after the item's apply delay. AbilityApply heals the
 * castle and adds weapon buffs. ResetAll clears the shared cooldown and reloads every instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class Magic : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake by _index; Dictionary.Add throws if two instances share the same _index.
    /// </summary>
    public static Dictionary<int, Magic> _instances = new Dictionary<int, Magic>();

    protected IteminfoComConsume _consumeinfo;
    protected GameObject _consumePrefab;

    protected int _useCount;

    public int _index;

    /// <summary>
    /// Static, so one cast puts every instance on cooldown; the large negative start makes the
    /// elapsed time huge, so the rate clamps to 1.
    /// </summary>
    protected static float _lastShotTime = -999999;
    /// <summary>
    /// Zero means no shot has set a cooldown yet, which GetCoolTimeRate treats as ready.
    /// </summary>
    protected static float _curCooltimeRate = 0;


    public bool isStandby
    {
        get
        {
            if (GetCoolTimeRate() < 1)
            {
                return false;
            }
            return true;
        }
    }

    public IteminfoComConsume consumeinfo
    {
        get
        {
            return _consumeinfo;
        }
        set
        {
            _consumeinfo = value;
            // Changing the item reloads its prefab and clears the use count.
            Reset();
        }
    }

    public int useCount
    {
        get
        {
            return _useCount;
        }
    }

    /// <summary>
    /// Fraction of the cooldown elapsed, clamped to 1; for example, with a cooldown of 10 and 4
    /// seconds since the last shot it returns 0.4, and from 10 seconds on it returns 1.
    /// </summary>
    public static float GetCoolTimeRate()
    {
        if (_curCooltimeRate == 0)
        {
            return 1;
        }
        return Mathf.Min((Time.time - _lastShotTime) / _curCooltimeRate, 1);
    }

    public static void ResetAll()
    {
        // _curCooltimeRate is kept, but pushing the shot time far back still makes the rate clamp
        // to 1.
        _lastShotTime = -999999;

        foreach (KeyValuePair<int, Magic> keyValuePair in _instances)
        {
            keyValuePair.Value.Reset();
        }
    }

    public void Reset()
    {
        if (_consumeinfo != null)
        {
            int consumeidx = _consumeinfo.curIteminfo._id;
            // Loads the prefab from the path "Magic/<item id>".
            _consumePrefab = Resources.Load("Magic/" + consumeidx, typeof(GameObject)) as GameObject;
        }
        else
        {
            _consumePrefab = null;
        }
        _useCount = 0;
    }

    public ShotResult Shot()
    {
        if (!Stage._instance.isActivedState)
        {
            return ShotResult.NotReady;
        }

        if (null == _consumeinfo)
        {
            return ShotResult.ItemIsNull;
        }

        // Only this cooldown failure shows the not-ready effect to the player.
        if (!isStandby)
        {
            GameManager._instance.ShowNotReadyMagicEffect();
            return ShotResult.NotReady;
        }

        if (GetCoolTimeRate() < 1)
        {
            return ShotResult.NotReady;
        }

        int consumeidx = _consumeinfo.curIteminfo._id;

        Debug.Log("Magic!!!");

        GameObject goMagic = CustomPoolManager.Spawn(_consumePrefab, true);
        // Castle healing takes precedence for the label; the weapon cooldown text is shown only
        // when there is no healing.
        if(_consumeinfo._castleHealing.GetValue(false) > 0)
        {
            goMagic.GetComponentInChildren<SpriteTextHelper>().Refresh(new object[] { 
                ShopUpgradeGroup.CustomFormat(StringTable._instance.GetItem(StringTable.StringId.UPGRADABLE_TYPE_PRINT_CONSUME_CASTLE_HEALING), _consumeinfo._castleHealing.GetValue(true)) 
            });
        }
        else if (_consumeinfo._weaponCooltime.GetValue(false) > 0)
        {
            goMagic.GetComponentInChildren<SpriteTextHelper>().Refresh(new object[] { 
                ShopUpgradeGroup.CustomFormat(StringTable._instance.GetItem(StringTable.StringId.UPGRADABLE_TYPE_PRINT_CONSUME_WEAPON_COOLTIME), 
                _consumeinfo._weaponCooltime.GetValue(false)) 
            });
        }

        // The cooldown starts at cast time, not when the ability lands.
        _lastShotTime = Time.time;
        _curCooltimeRate = _consumeinfo._coolTime;
        // AbilityApply reads _consumeinfo when it fires, so replacing the item during the delay
        // applies the new item's values.
        Invoke("AbilityApply", _consumeinfo._abilityApplyTime);

        GameLog.instance.OnConsumeShot(_consumeinfo.curIteminfo._id);

        if(_consumeinfo._shotMobStiffen)
        {
            // Sends each living mob through the common magic object's damage-success handler;
            // DontRequireReceiver avoids an error when nothing handles it.
            foreach (Mob p in Mob._instances)
            {
                if (p.death)
                    continue;

                SpecialAttackComMobDamageSuccessArgs args = new SpecialAttackComMobDamageSuccessArgs();
                args._mob = p;
                args._superShot = false;

                GameManager._instance._magicCommonGO.SendMessage("OnMobDamageSuccess", args, SendMessageOptions.DontRequireReceiver);
            }
        }
        
        _useCount++;
        return ShotResult.Success;
    }

    public enum ShotResult
    {
        /// <summary>
        /// Failures are negative; ItemIsNull is 0 and Success is 1.
        /// </summary>
        NotEnoughMoney = -2,
        NotReady = -1,
        ItemIsNull,
        Success,
    }

    void Awake()
    {
        _instances.Add(_index, this);
	}

    void AbilityApply()
    {
        float healValue = _consumeinfo._castleHealing.GetValue(false);
        if (0 < healValue )
        {
            Castle._instance.HealingHP(healValue);
        }

        if (_consumeinfo._weaponInfiniteMpTime.GetValue(false) > 0)
        {
            BuffManager._instance.AddBuff(
                BuffManager.BuffType.WeaponInfiniteMp,
                _consumeinfo._weaponInfiniteMpTime.GetValue(false));
        }

        if (_consumeinfo._weaponCooltime.GetValue(false) > 0)
        {
            // Sets the cooldown factor first, then adds a timed buff lasting
            // _weaponCoolTimeDuration.
            BuffManager._instance.SetWeaponCooltimeFactor(
                _consumeinfo._weaponCooltime.GetValue(false));

            BuffManager._instance.AddBuff(
                BuffManager.BuffType.WeaponCooltimeByConsume,
                _consumeinfo._weaponCoolTimeDuration);
        }
    }    
}
