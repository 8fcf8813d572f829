/*
 * Sends itself and the super-shot flag to a damaged mob's OnFreeze handler. The freeze duration is
 * scaled by a rate for super shots.
 */
using UnityEngine;

public class SpecialAttackComFreeze : MonoBehaviour
{
    public float _defaultDuration = 5f;
    public float _superShotDurationRate = 2f;

    /// <summary>
    /// With the default values, a super shot freezes for 5*2=10 seconds instead of 5.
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

        MobConditionComFreezeArgs mobConditionFreezeArgs = new MobConditionComFreezeArgs();
        mobConditionFreezeArgs._specialAttackComFreeze = this;
        mobConditionFreezeArgs._superShot = args._superShot;
        args._mob.SendMessage("OnFreeze", mobConditionFreezeArgs, SendMessageOptions.DontRequireReceiver);
    }
}
