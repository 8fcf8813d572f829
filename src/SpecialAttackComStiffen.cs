/*
 * Sends itself, the super-shot flag and its force setting to a damaged mob's OnStiffen handler.
 * The duration doubles for super shots by default.
 */
using UnityEngine;

public class SpecialAttackComStiffen : MonoBehaviour
{
    public bool _force;
    public float _defaultDuration = 5f;
    public float _superShotDurationRate = 2f;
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
        MobConditionComStiffenArgs mobConditionStiffenArgs = new MobConditionComStiffenArgs();
        mobConditionStiffenArgs._specialAttackComStiffen = this;
        mobConditionStiffenArgs._superShot = args._superShot;
        // The force flag is passed on unchanged and does not depend on whether the hit was a super
        // shot.
        mobConditionStiffenArgs._force = _force;
        args._mob.SendMessage("OnStiffen", mobConditionStiffenArgs, SendMessageOptions.DontRequireReceiver);
    }
}
