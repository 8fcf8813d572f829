/*
 * Drives one visual piece of the castle from the castle's shared HP ratio, and registers the part
 * in _instances under _partId for its lifetime. Refresh swaps its sprites between the normal and
 * cracked animations. OnDamage, Update and OnEnable together run each crack effect: it is spawned
 * once when HP falls to its threshold, respawned periodically while HP stays there, and rearmed
 * when HP rises above it again or the part is re-enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class CastlePart : MonoBehaviour
{
	/// <summary>
	/// Added in Awake and removed in OnDestroy by both id and instance, so it holds parts that have
	/// woken and are not yet destroyed.
	/// </summary>
	static public MultiSortedDictionary<int, CastlePart> _instances = new MultiSortedDictionary<int, CastlePart>();

	[System.Serializable]
	public class CrackEffect
	{
		public float _hpRate; // x앞의 체력 %에 도달 하면
		public GameObject _crackEffectPrefab; // prefab 부터 출력한다.
		/// <summary>
		/// Set when the effect first fires for the current drop below _hpRate.
		/// </summary>
		[System.NonSerialized]
		public bool _spawned;
		[System.NonSerialized]
		public float _lastSpawnTime;
		public float _spawnPeriod = 2; // 0이면 한번만 출력함
	}

	public int _partId;
	public string _normalAniName;
	public string _crackedAniName;
	public float _crackHpRate = -1; // x앞의 체력 %에 도달 하면
	public PackedSprite[] _packedSprties;
	public CrackEffect[] _crackEffects;

	protected Transform _curTransform;
	public Transform curTransform {get {return _curTransform;}}

	protected GameObject _curGameObjct;
	public GameObject curGameObjct {get {return _curGameObjct;}}


	public void Refresh() {
		float curHpRate = Castle._instance.curHp / Castle._instance.hpMax;

		// With the default _crackHpRate of -1, a non-negative HP ratio never reaches it, so the
		// part stays on the normal animation.
		if(curHpRate <= _crackHpRate) {
			foreach(PackedSprite packedSprite in _packedSprties) {
				// Only sprites that are playing a different clip are switched, so repeated calls
				// do not restart the current animation.
				if(packedSprite.GetCurAnim() != null && packedSprite.GetCurAnim().name != _crackedAniName) {
					packedSprite.DoAnim(_crackedAniName);
				}
			}
		}
		else {
			foreach(PackedSprite packedSprite in _packedSprties) {
				if(packedSprite.GetCurAnim() != null && packedSprite.GetCurAnim().name != _normalAniName) {
					packedSprite.DoAnim(_normalAniName);
				}
			}
		}
	}

	void OnEnable() {
		foreach(CrackEffect crackEffect in _crackEffects) {
			crackEffect._spawned = false;
		}
	}

	void Awake() {
		_instances.Add(_partId, this);

		_curTransform = transform;
		_curGameObjct = gameObject;
	}

	public void OnDamage() {
		float curHpRate = Castle._instance.curHp / Castle._instance.hpMax;

		foreach(CrackEffect crackEffect in _crackEffects) {
			if(crackEffect._spawned == false && curHpRate <= crackEffect._hpRate) {
				crackEffect._spawned = true;
				crackEffect._lastSpawnTime = Time.time;

				Transform trans = crackEffect._crackEffectPrefab.transform;
				PoolManager.Pools["CastleEffect"].Spawn(trans, trans.position, trans.rotation);
			}
		}
	}

	void OnDestroy() {
		_instances.Remove(_partId, this);
	}

	void Update() {
		float curHpRate = Castle._instance.curHp / Castle._instance.hpMax;

		foreach(CrackEffect crackEffect in _crackEffects) {
			if(crackEffect._spawned == false) continue;

			if(curHpRate <= crackEffect._hpRate) {
				// Example: with _spawnPeriod 2 and the last spawn at 10s, the next spawn comes on
				// the first frame after 12s.
				if(0f < crackEffect._spawnPeriod && crackEffect._lastSpawnTime + crackEffect._spawnPeriod < Time.time) {
					crackEffect._lastSpawnTime = Time.time;
				
					Transform trans = crackEffect._crackEffectPrefab.transform;
					PoolManager.Pools["CastleEffect"].Spawn(trans, trans.position, trans.rotation);
				}
			}
			else {
				crackEffect._spawned = false;
			}
		}
	}
}
