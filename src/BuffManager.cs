/*
 * Tracks timed buffs. AddBuff starts or extends a buff and spawns its effect from the BuffEffect
 * pool, Update ends buffs whose time has passed and despawns their effects, and other code polls
 * IsBuffActived and GetTimeRate. Buffs are found by casting the BuffType to an index into _buffs,
 * so the inspector array must list them in enum order. Reset, also run from Awake, clears every
 * buff and its effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffManager : MonoBehaviour 
{   
    [System.Serializable]
    public class Buff
    {
        public bool _active; 
        public float _beginTime;
        public float _duration;
        public GameObject _effect;
        
        public BuffType _buffType;
        public GameObject _effectPrefab;
    }

    public static BuffManager _instance;
    public enum BuffType
    {
        WeaponInfiniteMp,
        WeaponCooltimeByReward,
        WeaponCooltimeByConsume,
        WeaponStrikingPower,
        MobHpSuck,
        /// <summary>
        /// Not a buff; its value is the number of buff types.
        /// </summary>
        Count, //<< marker
    }
    public Buff[] _buffs;
    protected Dictionary<BuffType, Buff> _buffDictionary = new Dictionary<BuffType, Buff>();
    public float _weaponCooltimeByReawrdFactor;
    public float _weaponStrikingPowerFactor;
    public float _mobHpSuckFactor;
    public float weaponCooltimeByConsumeFactor { get { return _weaponCooltimeByConsumeFactor; } }
    protected float _weaponCooltimeByConsumeFactor;

    private void Awake()
    {
        _instance = this;
    
        // init buff dictionary
        foreach (Buff buff in _buffs)
        {
            // Add throws if two entries share a BuffType.
            _buffDictionary.Add(buff._buffType, buff);
        }

        Reset(); 
    }

    private void Update()
    {
        foreach (Buff buff in _buffs)
        {
            if (buff._active)
            {
                // A buff stays active through the frame at exactly begin plus duration and ends on
                // the first later frame.
                if (Time.time > buff._beginTime + buff._duration)
                {
                    buff._active = false;

                    // despawn effect
                    if (null != buff._effect)
                    {
                        PoolManager.Pools["BuffEffect"].Despawn(buff._effect.transform);
                        buff._effect = null;
                    }
                }
            }
        }  
    }

    public void AddBuff(BuffType buffType, float duration)
    {
        Buff buff = _buffs[(int)buffType];
        // Re-adding an active buff restarts its timer with the new duration but keeps the existing
        // effect instead of spawning another.
        if (buff._active) // update only if activated
        {
            buff._beginTime = Time.time;
            buff._duration = duration;
        }
        else
        {
            buff._active = true;
            buff._beginTime = Time.time;
            buff._duration = duration;

            if (null != buff._effectPrefab)
            {
                Transform t = buff._effectPrefab.transform;
                buff._effect = PoolManager.Pools["BuffEffect"].Spawn(t, t.position, t.rotation).gameObject;
            }
        }

    }

    public bool IsBuffActived(BuffType buffType)
    {
        Buff buff = _buffs[(int)buffType];
        return buff._active;
    }

    public float GetTimeRate(BuffType buffType)
    {
        Buff buff = _buffs[(int)buffType];
        if (!buff._active)
            return 0.0f;
        // Fraction of the duration that has elapsed. Example: a buff begun at 10 with duration 5
        // returns 0.4 at time 12; inactive buffs return 0.
        return (Time.time - buff._beginTime) / buff._duration;
    }

    public void SetWeaponCooltimeFactor(float factor)
    {
        _weaponCooltimeByConsumeFactor = factor;
    }

    public void Reset()
    {        
        foreach (Buff buff in _buffs)
        {
            // despawn effect
            if (null != buff._effect)
            {
                PoolManager.Pools["BuffEffect"].Despawn(buff._effect.transform);
                buff._effect = null;
            }

            buff._active = false;
        }
    }
}
