/*
 * Describes one shop item and gathers the optional weapon, armor, consume and castle components on
 * the same object. Awake caches them and sets the category from the first one found, in that
 * order. Each component's own Awake registers its UpgradableValue fields in upgradableValues.
 * Start runs after every Awake, resolves the name string and calls Refresh, which loads saved
 * upgrade levels into those values. RefreshCanBuy separately checks ownership, the prerequisite
 * item and the stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class Iteminfo : MonoBehaviour {
	public int _goldPrice;
	public int _cashPrice;
	public int _itemLevelLimit;
	public bool _sale = true;
	public int _requiredItemId;
	public int _requiredStageindex;
	public bool _feature;
	public bool _usingNew;
	public bool _hot;
	public float _costOffValue;
	/// <summary>
	/// Not serialized, so it is 0 unless assigned before Start uses it for the name id and the save
	/// keys.
	/// </summary>
	[System.NonSerialized]
	public int _id;

	protected StringTable.StringId _nameStringId;
	public StringTable.StringId nameStringId {get {return _nameStringId;}}

	protected CategoryEnum _category;
	public CategoryEnum category {get {return _category;}}

	protected IteminfoComWeapon _curWeapon;
	public IteminfoComWeapon curWeapon {get {return _curWeapon;}}

	protected IteminfoComArmor _curArmor;
	public IteminfoComArmor curArmor {get {return _curArmor;}}

	protected IteminfoComConsume _curConsume;
	public IteminfoComConsume curConsume {get {return _curConsume;}}

	protected IteminfoComCastle _curCastle;
	public IteminfoComCastle curCastle {get {return _curCastle;}}


	protected bool _canBuy;
	public bool canBuy {get {return _canBuy;}}


	protected Dictionary<UpgradableType, UpgradableValue> _upgradableValues = new Dictionary<UpgradableType, UpgradableValue>();
	public Dictionary<UpgradableType, UpgradableValue> upgradableValues {get {return _upgradableValues;}}

	public void Refresh() {
		foreach(KeyValuePair<UpgradableType, UpgradableValue> pair in _upgradableValues) {
			// The save key is this item's id plus the enum name, such as WEAPON_STRIKE_POWER.
			int upgradeLevel = SaveData.GetUpgradeLevel(_id, pair.Key.ToString());
			pair.Value.SetUpgradeLevel(upgradeLevel);
		}


		if(null != _curCastle) {
			_curCastle.Refresh();
		}
	}

	void Start() {
		// Enum.Parse throws if no StringId named ITEMINFO_NAME_ plus the id exists.
		_nameStringId = (StringTable.StringId)System.Enum.Parse(typeof(StringTable.StringId), string.Format("ITEMINFO_NAME_{0}", _id));

		Refresh();
	}


	void Awake() {
		_curWeapon = GetComponent<IteminfoComWeapon>();
		_curArmor = GetComponent<IteminfoComArmor>();
		_curConsume = GetComponent<IteminfoComConsume>();
		_curCastle = GetComponent<IteminfoComCastle>();

		// If none of the four components is present, the category keeps its default, Null.
		if(null != _curWeapon) {
			_category = CategoryEnum.Weapon;
		}
		else if(null != _curArmor) {
			_category = CategoryEnum.Armor;
		}
		else if(null != _curConsume) {
			_category = CategoryEnum.Consume;
		}
		else if(null != _curCastle) {
			_category = CategoryEnum.Castle;
		}
	}

	public void RefreshCanBuy() {
		// An item that is already owned cannot be bought again.
		if(SaveData.GetItemLevel(_id) > 0) {
			_canBuy = false;
			return;
		}


		if(_requiredItemId <= 0) {
			_canBuy = true;
		}
		else {
			if(SaveData.GetItemLevel(_requiredItemId) > 0) {
				_canBuy = true;
			}
			else {
				_canBuy = false;
			}
		}


		// Example: with no prerequisite, _requiredStageindex 3 and current stage 2, _canBuy ends
		// false.
		if(_canBuy && _requiredStageindex > 0) {
			_canBuy = SaveData.GetCurStage() >= _requiredStageindex;
		}
	}

	public enum CategoryEnum {
		Null = 0,
		Weapon,
		Armor,
		Consume,
		Castle,
		Cash,
	}

	public enum UpgradableType {
		/// <summary>
		/// The underscore entries mark group boundaries and are not used as dictionary keys here.
		/// </summary>
		_WEAPON_BEGIN = 0,
		WEAPON_STRIKE_POWER,
		WEAPON_CRITICAL_PROBABILITY,
		WEAPON_MP_MAX_VALUE,
		WEAPON_MP_RECOVERY_VALUE,
		WEAPON_KNOCKBACK,
		_WEAPON_END,

		_CONSUME_BEGIN,
		CONSUME_STRIKING_POWER,
		CONSUME_CASTLE_HEALING,
		CONSUME_WEAPON_COOLTIME,
		CONSUME_WEAPON_INFINITE_MP_TIME,
		_CONSUME_END,

		_CASTLE_BEGIN,
		CASTLE_HP_MAX,
		CASTLE_HP_RECOVERY,
		CASTLE_SYNCOPE,
		CASTLE_KNOCKBACK,
		_CASTLE_END,

		_ARMOR_BEGIN,
		ARMOR_CASTLE_HP_MAX,
		ARMOR_CASTLE_HP_RECOVERY,
		ARMOR_GOLD_BONUS,
		ARMOR_MOB_HP_SUCK,
		ARMOR_REWARD_DROP_PROBABILITY,
		_ARMOR_END,

		COUNT
	}
}
