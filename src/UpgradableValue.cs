/*
 * Base for a stat that grows linearly with upgrade level; subclasses define only the price of the
 * next level.
 */
using UnityEngine;

[System.Serializable]
public abstract class UpgradableValue {
	public float _baseValue;
	public float _upgradeValueFactor1;

	public int _upgradeLevelLimit = 10;
	
	public enum PriceType {
		GOLD = 0,
		CASH = 1,
	}

	public PriceType _priceType;


	protected int _upgradeLevel;
	public int upgradeLevel {get {return _upgradeLevel;}}


	protected float _shopFactor = 1;
	public void SetShopFactor(float shopFactor) {
		_shopFactor = shopFactor;
	}

	/// <summary>
	/// Not clamped to _upgradeLevelLimit.
	/// </summary>
	public void SetUpgradeLevel(int upgradeLevel) {
		_upgradeLevel = upgradeLevel;
	}

	public float GetValue(bool multiplyShopFactor) {
		return GetValueByUpgradeLevel(_upgradeLevel, multiplyShopFactor);
	}

	public float GetValueByUpgradeLevel(int upgradeLevel, bool multiplyShopFactor) {
		// Example: base 10, factor 2 and level 3 give 16; with a shop factor of 3, the shop value
		// is 48.
		float result = _baseValue + _upgradeValueFactor1 * upgradeLevel;

		if(multiplyShopFactor) {
			return result * _shopFactor;
		}
		else {
			return result;
		}
	}

	public float GetMaxValue(bool multiplyShopFactor) {
		return GetValueByUpgradeLevel(_upgradeLevelLimit, multiplyShopFactor);
	}


	public abstract int GetCurPrice();
}
