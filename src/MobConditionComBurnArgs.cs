/*
 * Message payload for OnBurn: burn source and super-shot flag.
 */
using System;
using UnityEngine;

[Serializable]
public class MobConditionComBurnArgs
{
	public SpecialAttackComBurn _specialAttackComBurn;
	public bool _superShot;
}
