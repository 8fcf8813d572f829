/*
 * Message payload for OnShock: shock source and super-shot flag.
 */
using System;
using UnityEngine;

[Serializable]
public class MobConditionComShockArgs
{
	public SpecialAttackComShock _specialAttackComShock;
	public bool _superShot;
}
