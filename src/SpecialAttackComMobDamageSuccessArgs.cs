/*
 * Carries the damaged mob and the super-shot flag to the OnMobDamageSuccess handlers.
 */
using UnityEngine;

[System.Serializable]
public class SpecialAttackComMobDamageSuccessArgs
{
    public Mob _mob;
    public bool _superShot;
}
