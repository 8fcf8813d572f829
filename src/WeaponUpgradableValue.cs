/*
 * Price rules for each item kind, each computed at the next level (_upgradeLevel + 1) and rounded
 * up.
 */
using UnityEngine;

[System.Serializable]
public class WeaponUpgradableValue : UpgradableValue {
	public float _weaponPriceFactor1;
	public float _weaponPriceFactor2;

	public override int GetCurPrice() {
		float result = _weaponPriceFactor1 * Mathf.Pow(_upgradeLevel + 1, _weaponPriceFactor2);

		// Results above 10 round up to tens, for example 123.4 becomes 130; smaller ones round up
		// to whole numbers, for example 7.2 becomes 8.
		if(result > 10) {
			return Mathf.CeilToInt(result / 10f) * 10;
		}

		return Mathf.CeilToInt(result);
	}
}

[System.Serializable]
public class ConsumeUpgradableValue : UpgradableValue {
	public float _consumePriceFactor1;
	public float _consumePriceFactor2;
	
	public override int GetCurPrice() {
		float result = _consumePriceFactor1 * Mathf.Pow(_upgradeLevel + 1, _consumePriceFactor2);
		
		return Mathf.CeilToInt(result/10f) * 10;
	}
}

[System.Serializable]
public class CastleUpgradableValue : UpgradableValue {
	public float _castlePriceMin;
	public float _castlePriceFactor;
	
	public override int GetCurPrice() {
		// _castlePriceFactor is used only as an exponent. Example: min 100, factor 3 and level 4
		// give max(100, 125) = 125, priced at 130.
		float result = Mathf.Max(_castlePriceMin, Mathf.Pow(_upgradeLevel + 1, _castlePriceFactor));
		
		return Mathf.CeilToInt(result / 10f) * 10;
	}
}

[System.Serializable]
public class ArmorUpgradableValue : UpgradableValue {
	public float _armorPriceFactor;
	
	public override int GetCurPrice() {
		float result = _armorPriceFactor * (_upgradeLevel + 1);
		
		return Mathf.CeilToInt(result / 10f) * 10;
	}
}
