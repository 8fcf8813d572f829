/*
 * Message payload for OnFreeze: freeze source and super-shot flag.
 */
using System;
using UnityEngine;

[Serializable]
public class MobConditionComFreezeArgs
{
	public SpecialAttackComFreeze _specialAttackComFreeze;
	public bool _superShot;
}
