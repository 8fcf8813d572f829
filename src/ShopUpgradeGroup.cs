/*
 * One shop row for a single upgradable stat of an item. Refresh redraws the stat text, progress
 * bars, upgrade button and price from the item's UpgradableValue and save data. A tap runs a
 * chain: OnUpgradeButtonTab checks state, stage and funds and asks for confirmation.
 * UpgradePopup_OnYesButtonTab charges the price, OnUpgrde1 plays an effect, and OnUpgrade2 saves
 * the new level, recomputes every item and refreshes the shop. While a tutorial is active, no
 * price is checked, charged or logged.
 */
using UnityEngine;

public class ShopUpgradeGroup : MonoBehaviour
{
	public PackedSprite			_iconPS;
	public SpriteTextHelper		_curValueSTH;
	public SpriteTextHelper		_addValueSTH;
	public Transform			_goldRoot;
	public SpriteTextHelper		_goldSTH;
	public Transform			_cashRoot;
	public SpriteTextHelper		_cashSTH;
	
	public UIButton				_upgradeButton;
	
	public UIProgressBar		_curValuePB;
	public UIProgressBar		_addValuePB;
	
	public Transform			_maxRoot;
	
	/// <summary>
	/// Set by Refresh and read by the whole upgrade chain. SetUpgradableType must run first, since
	/// Refresh looks the value up by _upgradableType.
	/// </summary>
	protected Iteminfo			_iteminfo;
	protected Iteminfo.UpgradableType		_upgradableType;
	
	public void SetUpgradableType(Iteminfo.UpgradableType upgradableType)
	{
		_upgradableType = upgradableType;
		_iconPS.DoAnim(_upgradableType.ToString());
	}
	
	public void Refresh(Iteminfo iteminfo)
	{
		_iteminfo = iteminfo;
		
		// A null item only clears _iteminfo; nothing on screen is updated.
		if(null == _iteminfo)return;
		
		UpgradableValue upgradableValue = iteminfo.upgradableValues[_upgradableType];
		
		bool upgradable = upgradableValue.upgradeLevel < upgradableValue._upgradeLevelLimit;
		
		// lastValue is the value at upgrade level 0 and nextValue the current one. For example, a
		// base of 10 upgraded to 12 prints 10 and a gain of 2 through the same format.
		float lastValue = upgradableValue.GetValueByUpgradeLevel(0, true);
		float nextValue = upgradableValue.GetValue(true);
		
		// Enum.Parse throws if no StringId named UPGRADABLE_TYPE_PRINT_ plus the type name exists.
		StringTable.StringId totalPrintId = (StringTable.StringId)System.Enum.Parse(typeof(StringTable.StringId), string.Format("UPGRADABLE_TYPE_PRINT_{0}", _upgradableType));
		
		if(nextValue != lastValue)
		{
			_addValueSTH.transform.localScale = Vector3.one;
			_curValueSTH.transform.localScale = Vector3.zero;
			_addValueSTH.Refresh(CustomFormat(StringTable._instance.GetItem(totalPrintId), lastValue), CustomFormat(StringTable._instance.GetItem(totalPrintId), (double)nextValue-(double)lastValue));
		}else
		{
			_addValueSTH.transform.localScale = Vector3.zero;
			_curValueSTH.transform.localScale = Vector3.one;
			_curValueSTH.Refresh(CustomFormat(StringTable._instance.GetItem(totalPrintId), lastValue));
		}
		
		// The upgrade button shows only for an owned item below its level limit and the max marker
		// only for an owned item at the limit. An unowned item shows neither.
		if(SaveData.GetItemLevel(_iteminfo._id) > 0)
		{
			if(upgradable)
			{
				_upgradeButton.transform.localScale = Vector3.one;
				_maxRoot.transform.localScale = Vector3.zero;
			}else
			{
				_upgradeButton.transform.localScale = Vector3.zero;
				_maxRoot.transform.localScale = Vector3.one;
			}
		}else
		{
			_upgradeButton.transform.localScale = Vector3.zero;
			_maxRoot.transform.localScale = Vector3.zero;
		}
		
		// Level 2 of 5 gives 0.4 for the current bar and 0.6 for the preview. At 5 of 5 both are
		// 1, because the preview is clamped.
		_curValuePB.Value = (float)upgradableValue.upgradeLevel / (float)upgradableValue._upgradeLevelLimit;
		_addValuePB.Value = Mathf.Min((upgradableValue.upgradeLevel+1f) / upgradableValue._upgradeLevelLimit, 1f);
		
		// The price follows the upgrade button's visibility, showing the gold or the cash root
		// according to the price type.
		if(upgradable && SaveData.GetItemLevel(_iteminfo._id) > 0)
		{
			switch(upgradableValue._priceType)
			{
			case UpgradableValue.PriceType.GOLD:
				_goldRoot.localScale = Vector3.one;
				_cashRoot.localScale = Vector3.zero;
				_goldSTH.Refresh(upgradableValue.GetCurPrice());
				break;
			case UpgradableValue.PriceType.CASH:
				_goldRoot.localScale = Vector3.zero;
				_cashRoot.localScale = Vector3.one;
				_cashSTH.Refresh(upgradableValue.GetCurPrice());
				break;
			}
			
		}else
		{
			_goldRoot.localScale = Vector3.zero;
			_cashRoot.localScale = Vector3.zero;
		}
	}
	
	private void Awake()
	{
		// The button calls OnUpgradeButtonTab by name, so renaming that method breaks the link.
		_upgradeButton.scriptWithMethodToInvoke = this;
		_upgradeButton.methodToInvoke = "OnUpgradeButtonTab";
	}
	
	private void OnUpgradeButtonTab()
	{
		// Taps outside the shop state are ignored. Below _upgradableStageIndex, a notice popup
		// appears instead.
		if(GameManager._instance.appStateMachine.GetCurStateID() != GameManager.AppStateID.SHOP)return;
		
		if(Stage._instance.curStageIndex < GameManager._instance._upgradableStageIndex)
		{
			PopupUIGroup._instance.Begin(()=>{return;}, null, null, StringTable.StringId.POPUP_TITLE_ITEM_UPGRADES_TO_STAGE_INDEX_IS_LOW, StringTable.StringId.POPUP_MESSAGE_ITEM_UPGRADES_TO_STAGE_INDEX_IS_LOW, false);
			return;
		}
		
		// Fund checks run only when no tutorial is active. A short balance opens a popup offering
		// the matching store instead of the confirmation.
		if(TutorialUIGroup._instances.Count <= 0)
		{
			int goldPrice = 0;
			int cashPrice = 0;
			
			UpgradableValue uv = _iteminfo.upgradableValues[_upgradableType];
			
			switch(uv._priceType)
			{
			case UpgradableValue.PriceType.GOLD:
				goldPrice = uv.GetCurPrice();
				break;
			case UpgradableValue.PriceType.CASH:
				cashPrice = uv.GetCurPrice();
				break;
			}
			
			//きこぼこルビー
			if(goldPrice > 0 && SaveData.GetGold() < goldPrice)
			{
				PopupUIGroup.PopupArgs popupArgs = new PopupUIGroup.PopupArgs()
				{
					funcClose		= ()=>{return;},
					funcGotoIapGold	= ()=>{ShopUIGroup._instance.OnIapGoldButtonTab();},
					stringIdTitle	= StringTable.StringId.POPUP_TITLE_NOT_ENOUGH_GOLD,
					stringIdMessage	= StringTable.StringId.POPUP_MESSAGE_NOT_ENOUGH_GOLD,
					force			= true
				};
				
				PopupUIGroup._instance.Begin(popupArgs);
				
				return;
			}
			
			//パワースター
			if(cashPrice > 0 && SaveData.GetCash() < cashPrice)
			{
				PopupUIGroup.PopupArgs popupArgs = new PopupUIGroup.PopupArgs()
				{
					funcClose		= ()=>{return;},
					funcGotoIapCash	= ()=>{ShopUIGroup._instance.OnIapCashButtonTab();},
					stringIdTitle	= StringTable.StringId.POPUP_TITLE_NOT_ENOUGH_COCO,
					stringIdMessage	= StringTable.StringId.POPUP_MESSAGE_NOT_ENOUGH_COCO,
					force			= true
				};
				
				PopupUIGroup._instance.Begin(popupArgs);
				
				return;
			}
		}
		
		// The confirmation names the stat through the StringId UPGRADABLETYPE_ plus the type name,
		// inserted into the message's format string.
		StringTable.StringId typeStringId = (StringTable.StringId)System.Enum.Parse(typeof(StringTable.StringId), "UPGRADABLETYPE_" + _upgradableType.ToString());
		
		string confirmMessage = string.Format(StringTable._instance.GetItem(StringTable.StringId.POPUP_MESSAGE_DO_YOU_WANT_TO_UPGRADE), string.Format(StringTable._instance.GetItem(typeStringId)));
		
		PopupUIGroup.PopupArgs a = new PopupUIGroup.PopupArgs()
		{
			funcYes			= UpgradePopup_OnYesButtonTab,
			funcNo			= ()=>{return;},
			stringIdTitle	= StringTable.StringId.POPUP_TITLE_DO_YOU_WANT_TO_UPGRADE,
			stringMessage	= confirmMessage,
			force			= true
		};
		
		PopupUIGroup._instance.Begin(a);
	}
	
	private void UpgradePopup_OnYesButtonTab()
	{
		// In a tutorial the upgrade is free and starts at once. Otherwise OnUpgrde1 waits for the
		// currency sequence to report success.
		if(TutorialUIGroup._instances.Count > 0)
		{
			OnUpgrde1();
		}else
		{
			int goldPrice = 0;
			int cashPrice = 0;

			UpgradableValue uv = _iteminfo.upgradableValues[_upgradableType];
			
			switch(uv._priceType)
			{
			case UpgradableValue.PriceType.GOLD:
				goldPrice = uv.GetCurPrice();
				break;
			case UpgradableValue.PriceType.CASH:
				cashPrice = uv.GetCurPrice();
				break;
			}
			
			UpdateVCSeq._instance.succeededEvent += OnUpgrde1;
			
			//きこぼこルビー
			if(goldPrice > 0)
			{
				// The price is passed negated, so a gold price of 300 is sent as -300 with the
				// cash arguments at zero; a cash price works the other way round.
				UpdateVCSeq._instance.Begin(-goldPrice, "UPGRADE_ITEM", 0, string.Empty);
			}else
			{
				UpdateVCSeq._instance.Begin(0, string.Empty, -cashPrice, "UPGRADE_ITEM");
			}
		}
	}
	
	private void OnUpgrde1()
	{
		// Castle items use their own effect prefab and duration. OnUpgrade2 runs after that
		// duration by name through Invoke, and input stays blocked until it does.
		if(_iteminfo.category == Iteminfo.CategoryEnum.Castle)
		{
			if(ShopUIGroup._instance._upgradeCastleEffectPrefab)
			{
				Instantiate(ShopUIGroup._instance._upgradeCastleEffectPrefab);
			}
			
			Invoke("OnUpgrade2", ShopUIGroup._instance._upgradeCastleEffectDuration);
		}else
		{
			if(ShopUIGroup._instance._upgradeEffectPrefab)
			{
				Instantiate(ShopUIGroup._instance._upgradeEffectPrefab);
			}
			
			Invoke("OnUpgrade2", ShopUIGroup._instance._upgradeEffectDuration);
		}
		
		UIManager.instance.blockInput = true;
	}
	
	
	private void OnUpgrade2()
	{
		UIManager.instance.blockInput = false;
		
		int curUpgradeLevel = SaveData.GetUpgradeLevel(_iteminfo._id, _upgradableType.ToString());
		
		int goldPrice = 0;
		int cashPrice = 0;
		
		UpgradableValue uv = _iteminfo.upgradableValues[_upgradableType];
		
		// Prices stay zero under a tutorial, so the spending logs below are skipped for a free
		// upgrade.
		if(TutorialUIGroup._instances.Count <= 0)
		{
			switch(uv._priceType)
			{
			case UpgradableValue.PriceType.GOLD:
				goldPrice = uv.GetCurPrice();
				break;
			case UpgradableValue.PriceType.CASH:
				cashPrice = uv.GetCurPrice();
				break;
			}
		}
		
		int goldPriceLog = Mathf.RoundToInt(goldPrice);
		int cashPriceLog = Mathf.RoundToInt(cashPrice);
		
		// The castle step is captured before saving, so a change caused by this upgrade can be
		// found afterwards by comparing references.
		IteminfoComCastle.CastleStep castleStepBeforeUpgrade = null;
		if(_iteminfo.category == Iteminfo.CategoryEnum.Castle)
		{
			castleStepBeforeUpgrade = _iteminfo.curCastle.curCastleStep;
		}
		
		// The saved level goes up by one, then every item refreshes so that derived values,
		// including the castle step, reflect it.
		SaveData.SetUpgradeLevel(_iteminfo._id, _upgradableType.ToString(), curUpgradeLevel+1);
		
		//内部値を計算しなおし
		foreach(System.Collections.Generic.KeyValuePair<int, Iteminfo> iter in GameManager._instance.iteminfos)
		{
			iter.Value.Refresh();
		}
		
		if(_iteminfo.category == Iteminfo.CategoryEnum.Castle)
		{
			//キャッスルステップが変わっていた
			if(castleStepBeforeUpgrade != _iteminfo.curCastle.curCastleStep)
			{
				if(ShopUIGroup._instance._changeCastleEffectPrefab)
				{
					Instantiate(ShopUIGroup._instance._changeCastleEffectPrefab);
				}
				
				UIManager.instance.blockInput = true;
				
				Invoke("OnChangeCastle", ShopUIGroup._instance._changeCastleEffectDuration);
				
			}else
			{
				ShopUIGroup._instance.Refresh();
			}
		}else
		{
			ShopUIGroup._instance.Refresh();
		}
		
		#region Flurryログ
		
		if(goldPriceLog > 0)
		{
			FlurryLogger.On_USE_GOLD_X("UPGRADE_ITEM");

			// The first-use flags default to true, so each first-use event fires once per saved
			// preferences and is then cleared.
			if(PlayerPrefsX.GetBool("FIRST_USE_GOLD", true))
			{
				PlayerPrefsX.SetBool("FIRST_USE_GOLD", false);
				FlurryLogger.On_FIRST_USE_GOLD("UPGRADE_ITEM");
			}
		}
		
		if(cashPriceLog > 0)
		{
			FlurryLogger.On_USE_STAR_X("UPGRADE_ITEM");

			if(PlayerPrefsX.GetBool("FIRST_USE_CASH", true))
			{
				PlayerPrefsX.SetBool("FIRST_USE_CASH", false);
				FlurryLogger.On_FIRST_USE_STAR("UPGRADE_ITEM");
			}			
		}
		switch(_iteminfo.category)
		{
		case Iteminfo.CategoryEnum.Armor:
			FlurryLogger.On_UPGRADE_ARMOR_X(_iteminfo._id, _upgradableType.ToString(), SaveData.GetUpgradeLevel(_iteminfo._id, _upgradableType.ToString()));
			break;
		case Iteminfo.CategoryEnum.Castle:
			FlurryLogger.On_UPGRADE_CASTLE_X(_iteminfo._id, _upgradableType.ToString(), SaveData.GetUpgradeLevel(_iteminfo._id, _upgradableType.ToString()));
			break;
		case Iteminfo.CategoryEnum.Weapon:
			FlurryLogger.On_UPGRADE_WEAPON_X(_iteminfo._id, _upgradableType.ToString(), SaveData.GetUpgradeLevel(_iteminfo._id, _upgradableType.ToString()));
			break;
		}
		
		#endregion

		
		CologBinding.ITEM_UPGRADE(_iteminfo._id, _upgradableType.ToString(), SaveData.GetUpgradeLevel(_iteminfo._id, _upgradableType.ToString()));
		
	}
	
	private void OnChangeCastle()
	{
		UIManager.instance.blockInput = false;
		
		ShopUIGroup._instance.Refresh();
	}
	
	public static string CustomFormat(string formatString, double value) 
	{
		// formatString is "format,multiplier,digits", and the last two parts are optional. With
		// "{0}%,100,1", the value 0.1234 becomes 12.34 and prints as "12.3%". With one part, the
		// value is rounded to a whole number.
		string[] strings = formatString.Split(',');
		double multiple = 1;
		int round = 0;
		
		if (strings.Length >= 2) 
		{
			multiple = double.Parse(strings[1]);
		}
		
		if (strings.Length >= 3) 
		{
			round = int.Parse(strings[2]);
		}
		
		value *= multiple;
		
		try 
		{
			value = ShopUpgradeGroup.Round(value, round);
		}catch (System.Exception e) 
		{
			Debug.LogError(e.ToString());
		}
		
		return string.Format(strings[0], value);
	}
	
	public static double Round(double val, int precision) 
	{
		// The value is scaled by 10^precision, rounded to an integer and scaled back. Math.Round
		// rounds halves to even, so Round(1.25, 1) gives 1.2, and a negative precision rounds to
		// tens or more.
		double T = System.Math.Pow(10, precision);
		val *= T;
		val = System.Math.Round(val);
		return val / T;
	}
}
