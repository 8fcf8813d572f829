/*
 * Payload for OnStiffen; _force overrides the already-stiffened guard.
 */
using System;
using UnityEngine;

[Serializable]
public class MobConditionComStiffenArgs
{
	public SpecialAttackComStiffen _specialAttackComStiffen;
	public bool _superShot;
	public bool _force;
}
