/*
 * Registers the five armor upgradable values with the Iteminfo on the same object under the ARMOR_
 * keys, so Iteminfo.Refresh loads their saved levels.
 */
using UnityEngine;

public class IteminfoComArmor : MonoBehaviour {
	public ArmorUpgradableValue _castleHpMax;
	public ArmorUpgradableValue _castleHpRecovery;
	public ArmorUpgradableValue _goldBonus;
	public ArmorUpgradableValue _mobHpSuck;
	public ArmorUpgradableValue _rewardDropProbability;

	public string _texture; // 빌더에서 보여지는 texture 이미지


	protected Iteminfo _curIteminfo;
	public Iteminfo curIteminfo {get {return _curIteminfo;}}


	void Awake() {
		_curIteminfo = GetComponent<Iteminfo>();

		// Dictionary.Add throws on a repeated key, so each key can be registered only once per
		// object.
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.ARMOR_CASTLE_HP_MAX, _castleHpMax);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.ARMOR_CASTLE_HP_RECOVERY, _castleHpRecovery);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.ARMOR_GOLD_BONUS, _goldBonus);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.ARMOR_MOB_HP_SUCK, _mobHpSuck);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.ARMOR_REWARD_DROP_PROBABILITY, _rewardDropProbability);
	}
}
