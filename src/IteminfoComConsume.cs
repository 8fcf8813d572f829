/*
 * Consumable item component that registers its four upgradable values with the Iteminfo on the
 * same object under the CONSUME_ keys. It also carries fixed tuning such as cool time, knockback,
 * apply time and the ids of items it excludes.
 */
using UnityEngine;

public class IteminfoComConsume : MonoBehaviour {
	public ConsumeUpgradableValue _strikingPower;
	public ConsumeUpgradableValue _castleHealing;
	public ConsumeUpgradableValue _weaponCooltime;
	public ConsumeUpgradableValue _weaponInfiniteMpTime;

	public float _coolTime = 1; // weaponCooltime과 관련
	public float _weaponCoolTimeDuration = 5; // weaponCooltime과 관련
	public float _knockback = 1;
	public float _abilityApplyTime;
	public bool _shotMobStiffen = true;

	public int[] _exclusiveItemIDs;
	public string[] _attributeIconNames; // 어트리뷰트 리스트만 보여줌

	protected Iteminfo _curIteminfo;
	public Iteminfo curIteminfo {get {return _curIteminfo;}}
	

	void Awake() {
		_curIteminfo = GetComponent<Iteminfo>();

		// Needs an Iteminfo on this object, or this call has nothing to add to.
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.CONSUME_STRIKING_POWER, _strikingPower);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.CONSUME_CASTLE_HEALING, _castleHealing);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.CONSUME_WEAPON_COOLTIME, _weaponCooltime);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.CONSUME_WEAPON_INFINITE_MP_TIME, _weaponInfiniteMpTime);
	}
}
