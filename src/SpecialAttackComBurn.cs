/*
 * Holds the burn tuning values. When a mob is damaged, it sends itself and the super-shot flag to
 * that mob's OnBurn handler, which can then call the getters. For a super shot, each getter
 * multiplies the base value by its rate.
 */
using UnityEngine;

public class SpecialAttackComBurn : MonoBehaviour
{
    public float _duration = 5f; //持續效果的總時間
    public float _interval = 1f; //兩次受傷的時間
    public float _defaultDamageHp = 1f; //基礎傷害

    public float _superShotDurationRate = 2f; //强力攻击增加的效果时间
    public float _superShotIntervalRate = 0.5f; //强力攻击增加的效果间隔
    public float _superShotDamageHpRate = 2f; //强力攻击增加的效果伤害


    /// <summary>
    /// With the default values, a super shot lasts 5*2=10 seconds, hits every 1*0.5=0.5 seconds and
    /// deals 1*2=2 damage each time.
    /// </summary>
    public float GetDuration(bool superShot)
    {
        if (superShot)
        {
            return _duration * _superShotDurationRate;
        }
        return _duration;
    }

    public float GetInterval(bool superShot)
    {
        if (superShot)
        {
            return _interval * _superShotIntervalRate;
        }
        return _interval;
    }

    public float GetDamageHp(bool superShot)
    {
        if (superShot)
        {
            return _defaultDamageHp * _superShotDamageHpRate;
        }
        return _defaultDamageHp;
    }

    void OnMobDamageSuccess(SpecialAttackComMobDamageSuccessArgs args)
    {
        Debug.Log("OnMobDamageSuccess");

        MobConditionComBurnArgs mobConditionBurnArgs = new MobConditionComBurnArgs();
        mobConditionBurnArgs._specialAttackComBurn = this;
        mobConditionBurnArgs._superShot = args._superShot;
        // DontRequireReceiver keeps a mob without an OnBurn handler from raising an error.
        args._mob.SendMessage("OnBurn", mobConditionBurnArgs, SendMessageOptions.DontRequireReceiver);
    }
}
