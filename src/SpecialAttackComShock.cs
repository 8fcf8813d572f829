/*
 * Sends itself and the super-shot flag to a damaged mob's OnShock handler. The handler can then
 * read the slow rate and duration, which are both scaled for super shots.
 */
using UnityEngine;

public class SpecialAttackComShock : MonoBehaviour
{
    public float _defaultDuration = 5f;
    public float _superShotDurationRate = 2f;

    public float _slowRate = 0.5f;
    public float _superShotSlowRate = 0.5f;

    /// <summary>
    /// The super-shot value multiplies the two rates: with the defaults it is 0.5*0.5=0.25 instead
    /// of 0.5.
    /// </summary>
    public float GetSlowRate(bool superShot)
    {
        if (superShot)
        {
            return _slowRate * _superShotSlowRate;
        }
        return _slowRate;
    }

    /// <summary>
    /// With the default values, a super shot lasts 5*2=10 seconds.
    /// </summary>
    public float GetDuration(bool superShot)
    {
        if (superShot)
        {
            return _defaultDuration * _superShotDurationRate;
        }
        return _defaultDuration;
    }

    void OnMobDamageSuccess(SpecialAttackComMobDamageSuccessArgs args)
    {
        Debug.Log("OnMobDamageSuccess");

        MobConditionComShockArgs mobConditionShockArgs = new MobConditionComShockArgs();
        mobConditionShockArgs._specialAttackComShock = this;
        mobConditionShockArgs._superShot = args._superShot;
        args._mob.SendMessage("OnShock", mobConditionShockArgs, SendMessageOptions.DontRequireReceiver);
    }
}
