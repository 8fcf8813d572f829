/*
 * Runs the shop screen: it lists items, tracks one selected item and lets the player equip or buy
 * it. Awake binds every button to a handler on this component. Start fills four scroll lists from
 * GameManager's item infos. Each tab change (OnCategoryRadioBtnTab) or purchase sets the current
 * category and the selected item, then calls Refresh to redraw the slots, the detail panel and the
 * armor stats. Equip and buy handlers write to SaveData, spawn an effect and block UI input. A
 * delayed Invoke callback later unblocks input and refreshes again. The two shared pieces of state
 * are _curCategory and _selectedIteminfo.
 */
using UnityEngine;

public class ShopUIGroup : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other code reaches the live shop through this
    /// field; if two shops awake, the later one replaces the earlier.
    /// </summary>
    public static ShopUIGroup _instance;

    /// <summary>
    /// Cached in Awake so that Update can check cheaply whether the shop is active before it
    /// refreshes the currency texts.
    /// </summary>
    protected GameObject _curGameObject;
    /// <summary>
    /// Starts as Weapon, the enum's zero value, until a tab handler changes it; itemCategory falls
    /// back to it when nothing is selected.
    /// </summary>
    protected CategoryEnum _curCategory;
    /// <summary>
    /// Null means nothing is selected, and the refresh methods then hide the item icon, name,
    /// badges, upgrade rows and buy button; it is set by OnItemTab, RefreshCatergory and
    /// OnCategoryRadioBtnTab.
    /// </summary>
    protected Iteminfo _selectedIteminfo;

    public UIButton _startButton;
    public UIButton _backButton;

    public UIRadioBtn _featureRadioBtn;
    public UIRadioBtn _weaponRadioBtn;
    public UIRadioBtn _castleRadioBtn;
    public UIRadioBtn _charRadioBtn;
    public UIRadioBtn _consumeRadioBtn;

    /// <summary>
    /// Awake indexes entries 0 to 2 directly, so the array needs at least three entries; SaveData
    /// weapon slot numbers are 1-based and map to index slot - 1.
    /// </summary>
    public WeaponSlotGroup[] _weaponSlotGroups;
    /// <summary>
    /// Same layout rule as the weapon slots: at least three entries, with SaveData consume slot n
    /// shown by entry n - 1.
    /// </summary>
    public ConsumeSlotGroup[] _consumeSlotGroups;
    public SpriteTextHelper _userGoldSTH;
    public SpriteTextHelper _userCocoSTH;
    public SpriteTextHelper _stageSTH;

    public SpriteTextHelper _armorToolTipSTH;

    public PackedSprite _itemIconPS;
    public SpriteTextHelper _itemNameSTH;

    public UIScrollList _featureItemList;
    public UIScrollList _weaponItemList;
    public UIScrollList _consumeItemList;
    public UIScrollList _armorItemList;
    public GameObject _itemPrefab;

    public UIButton _buyButton;
    public Transform _buyCashRoot;
    public SpriteTextHelper _buyCashSTH;
    public Transform _buyGoldRoot;
    public SpriteTextHelper _buyGoldSTH;

    public UIButton _armorEquipButton;
    public Transform _iteminfoRoot;
    public Transform _armorRoot;
    public Transform _weaponRoot;
    public Transform _consumeRoot;
    public Transform _castleRoot;

    /// <summary>
    /// RefreshIteminfo fills these in order, one per upgradable value whose limit is above zero, so
    /// there must be at least as many groups as such values on any item.
    /// </summary>
    public ShopUpgradeGroup[] _upgradeGroups;

    /// <summary>
    /// RefreshIteminfo fills these by position, one icon per attribute icon name of the selected
    /// weapon, so the array must be at least as long as the longest name list.
    /// </summary>
    public PackedSprite[] _weaponAttributeIcons;
    public PackedSprite[] _consumeAttributeIcons;

    public PackedSprite _castleStepIconPS;
    public SpriteTextHelper _castleStepNameSTH;
    public SpriteTextHelper _castleLevelSTH;

    public GameObject _featureCostOff;
    public GameObject _featureHot;
    public GameObject _featureNew;
    public SpriteTextHelper _costOffSTH;
    public GameObject _lockIcon;

    public SpriteTextHelper _armorCastleHpMaxSTH;
    public SpriteTextHelper _armorCastleHpRecoverySTH;
    public SpriteTextHelper _armorGoldBonusSTH;
    public SpriteTextHelper _armorMobHpSuckSTH;
    public SpriteTextHelper _armorRewardDropProbabilitySTH;

    public GameObject _featureCategoryNewIcon;

    /// <summary>
    /// Spawned when a purchase starts; _buyEffectDuration is the delay before OnBuy2 runs, and UI
    /// input stays blocked for that time.
    /// </summary>
    public GameObject _buyEffectPrefab;
    public float _buyEffectDuration;

    public GameObject _upgradeEffectPrefab;
    public float _upgradeEffectDuration;

    public GameObject _upgradeCastleEffectPrefab;
    public float _upgradeCastleEffectDuration;

    public GameObject _changeCastleEffectPrefab;
    public float _changeCastleEffectDuration;

    public Transform _weaponLockTooltipTM;
    public Transform _magicLockTooltipTM;
    public Transform _magicUnlockTooltipTM;
    public SpriteTextHelper _magicRequiredStageSTH;
    public SpriteTextHelper _magicRequiredCostSTH;
    public Transform _armorTooltipTM;
    public Transform _armorEquipedTM;

    public UIButton _goldIapButton;
    public UIButton _cashIapButton;

    /// <summary>
    /// Every button in one of these arrays is routed by Awake to the same numbered help handler, so
    /// a help page can be opened from several places.
    /// </summary>
    public UIButton[] _help1Buttons;
    public UIButton[] _help2Buttons;
    public UIButton[] _help3Buttons;
    public UIButton[] _help4Buttons;
    public UIButton[] _help5Buttons;
    public UIButton[] _help6Buttons;
    public UIButton[] _help7Buttons;

    /// <summary>
    /// UI for one weapon slot: _root is scaled to zero or one to hide or show the whole slot,
    /// _iconPS plays an animation named after the equipped item id, and _equipEffect is spawned on
    /// equip, with _equipEffectDuration giving the delay before OnEquipWeapon.
    /// </summary>
    [System.Serializable]
    public class WeaponSlotGroup
    {
        public Transform _root;
        public UIButton _button;
        public PackedSprite _iconPS;
        public GameObject _equipEffect;
        public float _equipEffectDuration;
    }

    /// <summary>
    /// UI for one consume slot, like WeaponSlotGroup, plus _countRoot and _countSTH, which show the
    /// item level of the equipped consumable.
    /// </summary>
    [System.Serializable]
    public class ConsumeSlotGroup
    {
        public Transform _root;
        public UIButton _button;
        public Transform _countRoot;
        public SpriteTextHelper _countSTH;
        public PackedSprite _iconPS;
        public GameObject _equipEffect;
        public float _equipEffectDuration;
    }

    /// <summary>
    /// The shop tabs; Feature has no matching Iteminfo category and means any item flagged
    /// _feature, whatever its own category.
    /// </summary>
    public enum CategoryEnum
    {
        Weapon, Armor, Consume, Castle, Feature
    }

    public Iteminfo selectedIteminfo { get { return _selectedIteminfo; } }

    /// <summary>
    /// Reports the category of the selected item rather than the tab. For example, on the Feature
    /// tab with a weapon selected it returns Weapon, so weapon slots and the weapon detail panel
    /// are shown. It returns Feature only when nothing is selected and the Feature tab is current.
    /// </summary>
    public CategoryEnum itemCategory
    {
        get
        {
            if (null == _selectedIteminfo)
            {
                return _curCategory;
            }

            switch (_selectedIteminfo.category)
            {
                case Iteminfo.CategoryEnum.Armor:
                    return CategoryEnum.Armor;
                case Iteminfo.CategoryEnum.Castle:
                    return CategoryEnum.Castle;
                case Iteminfo.CategoryEnum.Consume:
                    return CategoryEnum.Consume;
                case Iteminfo.CategoryEnum.Weapon:
                    return CategoryEnum.Weapon;
                // Any Iteminfo category not listed above is treated as Armor.
                default:
                    return CategoryEnum.Armor;
            }
        }
    }

    /// <summary>
    /// Handlers are bound by name as strings, so renaming any On...Tab method also needs the
    /// matching string changed here, or the button silently stops working.
    /// </summary>
    void Awake()
    {
        _instance = this;

        _curGameObject = gameObject;

        _startButton.scriptWithMethodToInvoke = this;
        _startButton.methodToInvoke = "OnStartButtonTab";
        _backButton.scriptWithMethodToInvoke = this;
        _backButton.methodToInvoke = "OnBackButtonTab";

        // All five tabs share one handler, which works out the chosen tab by reading each radio
        // button's Value.
        _featureRadioBtn.methodToInvoke = "OnCategoryRadioBtnTab";
        _featureRadioBtn.scriptWithMethodToInvoke = this;
        _weaponRadioBtn.methodToInvoke = "OnCategoryRadioBtnTab";
        _weaponRadioBtn.scriptWithMethodToInvoke = this;
        _castleRadioBtn.methodToInvoke = "OnCategoryRadioBtnTab";
        _castleRadioBtn.scriptWithMethodToInvoke = this;
        _charRadioBtn.methodToInvoke = "OnCategoryRadioBtnTab";
        _charRadioBtn.scriptWithMethodToInvoke = this;
        _consumeRadioBtn.methodToInvoke = "OnCategoryRadioBtnTab";
        _consumeRadioBtn.scriptWithMethodToInvoke = this;

        // Each slot button gets its own parameterless handler, which forwards its 1-based slot
        // number to the shared slot handler.
        _weaponSlotGroups[0]._button.methodToInvoke = "OnWeaponSlot1ButtonTab";
        _weaponSlotGroups[0]._button.scriptWithMethodToInvoke = this;
        _weaponSlotGroups[1]._button.methodToInvoke = "OnWeaponSlot2ButtonTab";
        _weaponSlotGroups[1]._button.scriptWithMethodToInvoke = this;
        _weaponSlotGroups[2]._button.methodToInvoke = "OnWeaponSlot3ButtonTab";
        _weaponSlotGroups[2]._button.scriptWithMethodToInvoke = this;
        _consumeSlotGroups[0]._button.methodToInvoke = "OnConsumeSlot1ButtonTab";
        _consumeSlotGroups[0]._button.scriptWithMethodToInvoke = this;
        _consumeSlotGroups[1]._button.methodToInvoke = "OnConsumeSlot2ButtonTab";
        _consumeSlotGroups[1]._button.scriptWithMethodToInvoke = this;
        _consumeSlotGroups[2]._button.methodToInvoke = "OnConsumeSlot3ButtonTab";
        _consumeSlotGroups[2]._button.scriptWithMethodToInvoke = this;

        _goldIapButton.methodToInvoke = "OnIapGoldButtonTab";
        _goldIapButton.scriptWithMethodToInvoke = this;
        _cashIapButton.methodToInvoke = "OnIapCashButtonTab";
        _cashIapButton.scriptWithMethodToInvoke = this;

        foreach (var button in _help1Buttons)
        {
            button.methodToInvoke = "OnHelp1ButtonTab";
            button.scriptWithMethodToInvoke = this;
        }
        foreach (var button in _help2Buttons)
        {
            button.methodToInvoke = "OnHelp2ButtonTab";
            button.scriptWithMethodToInvoke = this;
        }
        foreach (var button in _help3Buttons)
        {
            button.methodToInvoke = "OnHelp3ButtonTab";
            button.scriptWithMethodToInvoke = this;
        }
        foreach (var button in _help4Buttons)
        {
            button.methodToInvoke = "OnHelp4ButtonTab";
            button.scriptWithMethodToInvoke = this;
        }
        foreach (var button in _help5Buttons)
        {
            button.methodToInvoke = "OnHelp5ButtonTab";
            button.scriptWithMethodToInvoke = this;
        }
        foreach (var button in _help6Buttons)
        {
            button.methodToInvoke = "OnHelp6ButtonTab";
            button.scriptWithMethodToInvoke = this;
        }
        foreach (var button in _help7Buttons)
        {
            button.methodToInvoke = "OnHelp7ButtonTab";
            button.scriptWithMethodToInvoke = this;
        }
    }

    /// <summary>
    /// Clears the static reference so that code using _instance after the shop is gone sees null.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }

    void Update()
    {
        // Skips the per-frame text updates while the shop object is inactive.
        if(!_curGameObject.active)
        {
            return;
        }
        
        // Gold, cash and stage texts are redrawn every frame, so currency changes made elsewhere,
        // such as by the purchase sequence, show up without a Refresh call.
        _userGoldSTH.Refresh(SaveData.GetGold());
        _userCocoSTH.Refresh(SaveData.GetCash());
        _stageSTH.Refresh(Stage._instance.curStageIndex);
    }

    // Use this for initialization
    void Start ()
    {
        // Four passes over the same item dictionary, one per list. A pass adds each item from
        // _itemPrefab in dictionary order. An item flagged _feature is also added to its own
        // category's list; a weapon with _feature set appears in both the feature and weapon
        // lists.
        foreach(var pair in GameManager._instance.iteminfos)
        {
            if(pair.Value._feature)
            {
                GameObject go = Instantiate(_itemPrefab) as GameObject;
                ShopListItemHelper helper = go.GetComponentInChildren<ShopListItemHelper>();
                // If the prefab has no ShopListItemHelper, the item key is logged and the row is
                // still added to the list, but with no item info attached.
                if (null == helper)
                {
                    Debug.Log(pair.Key);
                }
                else
                {
                    helper._iteminfo = pair.Value;
                }

                _featureItemList.AddItem(go);
            }
        }

        // Castle items get no list; the castle tab shows only the item held in the castle slot.
        foreach(var pair in GameManager._instance.iteminfos)
        {
            if(pair.Value.category == Iteminfo.CategoryEnum.Weapon)
            {
                GameObject go = Instantiate( _itemPrefab ) as GameObject;
                ShopListItemHelper helper = go.GetComponentInChildren<ShopListItemHelper>();
                if( null == helper )
                {
                    Debug.Log(pair.Key);
                }
                else
                {
                    helper._iteminfo = pair.Value;
                }

                _weaponItemList.AddItem(go);
            }
        }

        foreach (var pair in GameManager._instance.iteminfos)
        {
            if (pair.Value.category == Iteminfo.CategoryEnum.Consume)
            {
                var go = Instantiate(_itemPrefab) as GameObject;
                var helper = go.GetComponentInChildren<ShopListItemHelper>();
                if (null == helper)
                {
                    Debug.Log(pair.Key);
                }
                else
                {
                    helper._iteminfo = pair.Value;
                }

                _consumeItemList.AddItem(go);
            }
        }

        foreach (var pair in GameManager._instance.iteminfos)
        {
            if (pair.Value.category == Iteminfo.CategoryEnum.Armor)
            {
                var go = Instantiate(_itemPrefab) as GameObject;
                var helper = go.GetComponentInChildren<ShopListItemHelper>();
                if (null == helper)
                {
                    Debug.Log(pair.Key);
                }
                else
                {
                    helper._iteminfo = pair.Value;
                }

                _armorItemList.AddItem(go);
            }
        }

        // Picks the default selection and list visibility first, because Refresh draws whatever is
        // selected.
        RefreshCatergory();
        Refresh();
    }

    void OnStartButtonTab()
    {
        // At least one of the three weapon slots must hold an item (non-zero id) before the stage
        // can load; otherwise a popup is shown and the shop stays open.
        if (SaveData.GetWeaponSlot(1) == 0 && SaveData.GetWeaponSlot(2) == 0 && SaveData.GetWeaponSlot(3) == 0)
        {
            PopupUIGroup._instance.Begin( () => { }, null, null, StringTable.StringId.POPUP_TITLE_WEAPON_SLOT_IS_EMPTY, StringTable.StringId.POPUP_MESSAGE_WEAPON_SLOT_IS_EMPTY, true);
            return;
        }

        // Leaving the shop is done by switching the app state machine, not by closing this object
        // directly.
        GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.STAGE_LOADING);
    }

    void OnBackButtonTab()
    {
        GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.MAINMENU);
    }

    void OnCategoryRadioBtnTab()
    {
        // The first radio button found true wins; if none is true, _curCategory keeps its previous
        // value.
        if (_weaponRadioBtn.Value)
        {
            _curCategory = CategoryEnum.Weapon;
        }
        else if (_castleRadioBtn.Value)
        {
            _curCategory = CategoryEnum.Castle;
        }
        else if (_charRadioBtn.Value)
        {
            _curCategory = CategoryEnum.Armor;
        }
        else if (_consumeRadioBtn.Value)
        {
            _curCategory = CategoryEnum.Consume;
        }
        else if (_featureRadioBtn.Value)
        {
            _curCategory = CategoryEnum.Feature;
        }

        // The castle tab always shows the castle currently saved in the castle slot.
        if (_curCategory == CategoryEnum.Castle)
        {
            _selectedIteminfo = GameManager._instance.iteminfos[ SaveData.GetCastleSlot() ];
        }
        else
        {
            _selectedIteminfo = null;
        }

        RefreshCatergory();
        Refresh();
	}

    /// <summary>
    /// Resets the selection, then picks a default one for the current tab. On the weapon tab it is
    /// the item in the first non-empty weapon slot, with the list scrolled to it. On the castle tab
    /// it is the saved castle. On the other tabs it is the first matching item in dictionary order.
    /// It then shows one list and the slot row that fits the selection.
    /// </summary>
    void RefreshCatergory()
    {
        _selectedIteminfo = null;
        if (_curCategory == CategoryEnum.Weapon)
        {
            // Slots are read 1 to 3 and empty slots hold 0; with slots (0, 7, 4) the selection
            // becomes item 7.
            for (int i = 1; i < 4; ++i)
            {
                var itemId = SaveData.GetWeaponSlot(i);
                if (itemId > 0)
                {
                    _selectedIteminfo = GameManager._instance.iteminfos[itemId];
                    break;
                }
            }

            // scrolling
            for (int i = 0; i < _weaponItemList.Count; ++i)
            {
                // Each row is activated before its helper is read; the loop stops at the row
                // holding the selected item, so rows after it are not touched in this pass.
                _weaponItemList.GetItem(i).gameObject.SetActiveRecursively(true);

                var item = _weaponItemList.GetItem(i).gameObject.GetComponentInChildren<ShopListItemHelper>();
                if (item == null)
                {
                    continue;
                }

                // Matches by object reference to the same Iteminfo instance stored in the
                // dictionary.
                if (item._iteminfo == _selectedIteminfo)
                {
                    _weaponItemList.ScrollToItem(i, 0f);
                    _weaponItemList.SetSelectedItem(i);
                    break;
                }
            }
        }
        else if (_curCategory == CategoryEnum.Castle)
        {
            // Looks up the saved castle id in the item dictionary; that id must exist as a key
            // there.
            _selectedIteminfo = GameManager._instance.iteminfos[ SaveData.GetCastleSlot() ];
        }
        else
        {
            // Covers the Armor, Consume and Feature tabs; IsEqaulCategory lets the Feature tab
            // match any item flagged _feature.
            foreach (var pair in GameManager._instance.iteminfos)
            {
                if (false == IsEqaulCategory(_curCategory, pair.Value.category, pair.Value._feature))
                {
                    continue;
                }

                _selectedIteminfo = pair.Value;
                break;
            }
        }

        // Lists are hidden by moving them far away instead of deactivating them. The castle tab
        // takes the default branch, so all four lists are moved off screen.
        var offScreen = new Vector3(1000000f, 1000000f, 1000000f);
        switch (_curCategory)
        {
            case CategoryEnum.Armor:
                _featureItemList.transform.localPosition = offScreen;
                _weaponItemList.transform.localPosition = offScreen;
                _consumeItemList.transform.localPosition = offScreen;
                _armorItemList.transform.localPosition = Vector3.zero;
                break;

            case CategoryEnum.Consume:
                _featureItemList.transform.localPosition = offScreen;
                _weaponItemList.transform.localPosition = offScreen;
                _consumeItemList.transform.localPosition = Vector3.zero;
                _armorItemList.transform.localPosition = offScreen;
                break;

            case CategoryEnum.Feature:
                _featureItemList.transform.localPosition = Vector3.zero;
                _weaponItemList.transform.localPosition = offScreen;
                _consumeItemList.transform.localPosition = offScreen;
                _armorItemList.transform.localPosition = offScreen;
                break;

            case CategoryEnum.Weapon:
                _featureItemList.transform.localPosition = offScreen;
                _weaponItemList.transform.localPosition = Vector3.zero;
                _consumeItemList.transform.localPosition = offScreen;
                _armorItemList.transform.localPosition = offScreen;
                break;

            default:
                _featureItemList.transform.localPosition = offScreen;
                _weaponItemList.transform.localPosition = offScreen;
                _consumeItemList.transform.localPosition = offScreen;
                _armorItemList.transform.localPosition = offScreen;
                break;
        }

        // 무기, 소모품 슬롯 활성화
        foreach (WeaponSlotGroup wsg in _weaponSlotGroups)
        {
            // All slot rows are hidden first, then one set is shown based on itemCategory, so the
            // rows follow the selected item: with a consume item selected under the Feature tab,
            // the consume slots appear.
            wsg._root.localScale = Vector3.zero;
        }

        foreach (ConsumeSlotGroup csg in _consumeSlotGroups)
        {
            csg._root.localScale = Vector3.zero;
        }

        switch (itemCategory)
        {
            case CategoryEnum.Weapon:
                foreach (WeaponSlotGroup wsg in _weaponSlotGroups)
                {
                    wsg._root.localScale = Vector3.one;
                }
                break;

            case CategoryEnum.Consume:
                foreach (ConsumeSlotGroup csg in _consumeSlotGroups)
                {
                    csg._root.localScale = Vector3.one;
                }
                break;
        }
    }

    /// <summary>
    /// Recomputes saved state and buy flags for every item, then redraws everything in the shop.
    /// Every panel and list helper draws from this state, so call this after any change to SaveData
    /// or to the selection.
    /// </summary>
    public void Refresh()
    {
        foreach (var pair in GameManager._instance.iteminfos)
        {
            if (pair.Value.category == Iteminfo.CategoryEnum.Consume)
            {
                // Consume item levels are overwritten on every Refresh, set to 1 once the saved
                // stage reaches the item's required stage and to 0 before that. For example, with
                // a required stage of 5, a saved stage of 3 gives 0 and a saved stage of 5 gives
                // 1.
                if (SaveData.GetCurStage() >= pair.Value._requiredStageindex)
                {
                    SaveData.SetItemLevel(pair.Value._id, 1);
                }
                else
                {
                    SaveData.SetItemLevel(pair.Value._id, 0);
                }
            }

            // canBuy is recomputed before any drawing, because RefreshIteminfo and the list
            // helpers read it.
            pair.Value.RefreshCanBuy();
        }

        // Slots first, then the detail panel, then the armor stats; all three read the selection
        // and levels set above.
        RefreshSlot();
        RefreshIteminfo();
        RefreshArmorData();

        foreach (var helper in ShopListItemHelper._instances)
        {
            helper.Refresh();
        }

        // 특별코너 카테고리의 New 아이콘 표시 여부 갱신.
        var newIconVisible = false;
        // The feature tab's New icon is shown if at least one feature item that uses the New badge
        // still has its flag set for the current shop version.
        foreach (var pair in GameManager._instance.iteminfos)
        {
            if (pair.Value._feature == false)
            {
                continue;
            }
            if (pair.Value._usingNew == false)
            {
                continue;
            }
            if (SaveData.GetItemNew(GameManager._instance._shopVersion, pair.Key))
            {
                newIconVisible = true;
            }
        }
        _featureCategoryNewIcon.transform.localScale = newIconVisible ? Vector3.one : Vector3.zero;
    }

    /// <summary>
    /// Only stores the tapped item; the panels change when Refresh runs next.
    /// </summary>
    public void OnItemTab(Iteminfo iteminfo)
    {
        _selectedIteminfo = iteminfo;
    }

    void RefreshSlot()
    {
        // Weapon
        for (int i = 0; i < _weaponSlotGroups.Length; ++i)
        {
            // Slot index i reads SaveData slot i + 1; an id of 0 hides the icon.
            var iteminfoID = SaveData.GetWeaponSlot(i + 1);
            if (0 == iteminfoID)
            {
                _weaponSlotGroups[i]._iconPS.transform.localScale = Vector3.zero;
                continue;
            }

            _weaponSlotGroups[i]._iconPS.transform.localScale = Vector3.one;
            // The icon animation is named by the item id as text, so item 12 plays the animation
            // "12".
            _weaponSlotGroups[i]._iconPS.DoAnim(iteminfoID.ToString());
        }

        // Consume
        for (int i = 0; i < _consumeSlotGroups.Length; ++i)
        {
            var iteminfoID = SaveData.GetConsumeSlot(i + 1);
            if (0 == iteminfoID)
            {
                _consumeSlotGroups[i]._iconPS.transform.localScale = Vector3.zero;
                _consumeSlotGroups[i]._countRoot.localScale = Vector3.zero;
                continue;
            }

            _consumeSlotGroups[i]._iconPS.transform.localScale = Vector3.one;
            _consumeSlotGroups[i]._iconPS.DoAnim(iteminfoID.ToString());

            _consumeSlotGroups[i]._countRoot.localScale = Vector3.one;
            // The count beside a consume slot is the item level saved for that item.
            _consumeSlotGroups[i]._countSTH.Refresh(SaveData.GetItemLevel(iteminfoID));
        }
    }

    /// <summary>
    /// Hides every detail sub-panel, then shows the one that matches itemCategory. It then fills in
    /// the icon, name, lock and badges, the upgrade rows and the buy button. Every branch copes
    /// with no selection by hiding what needs an item.
    /// </summary>
    void RefreshIteminfo()
    {
        _iteminfoRoot.localScale = Vector3.one;
        _armorRoot.localScale = Vector3.zero;
        _weaponRoot.localScale = Vector3.zero;
        _consumeRoot.localScale = Vector3.zero;
        _castleRoot.localScale = Vector3.zero;

        switch (itemCategory)
        {
            case CategoryEnum.Armor:
                _armorRoot.localScale = Vector3.one;

                // The equip button appears only for armor the player owns (level above 0) and is
                // disabled when that armor is already equipped.
                if( null != _selectedIteminfo &&
                    SaveData.GetItemLevel( _selectedIteminfo._id ) > 0 )
                {
                    _armorEquipButton.transform.localScale = Vector3.one;
                    
                    if( _selectedIteminfo._id == SaveData.GetArmorSlot() )
                    {
                        _armorEquipButton.controlIsEnabled = false;
                    }
                    else
                    {
                        _armorEquipButton.controlIsEnabled = true;
                    }
                }
                else
                {
                    // Unowned armor, or no selection, hides both the equip button and the equipped
                    // marker.
                    _armorEquipButton.transform.localScale = Vector3.zero;
                    _armorEquipedTM.localScale = Vector3.zero;
                }

                break;

            case CategoryEnum.Weapon:
                _weaponRoot.localScale = Vector3.one;

                // 무기 속성 아이콘 비활성화
                foreach (PackedSprite item in _weaponAttributeIcons)
                {
                    item.transform.localScale = Vector3.zero;
                }

                if (null != _selectedIteminfo)
                {
                    var i = 0;
                    // Each icon name fills the next icon in order; the icons reset to hidden above
                    // stay hidden past the last name.
                    foreach (string iconName in _selectedIteminfo.curWeapon._attributeIconNames)
                    {
                        _weaponAttributeIcons[i].transform.localScale = Vector3.one;
                        _weaponAttributeIcons[i].DoAnim(iconName);
                        ++i;
                    }

                    // lock tooltip
                    if (0 >= SaveData.GetItemLevel(_selectedIteminfo._id) &&
                        false == _selectedIteminfo.canBuy)
                    {
                        // The lock tooltip shows only when the weapon is not owned (level 0 or
                        // less) and canBuy is false.
                        _weaponLockTooltipTM.localScale = Vector3.one;
                    }
                    else
                    {
                        _weaponLockTooltipTM.localScale = Vector3.zero;
                    }
                }
                break;

            case CategoryEnum.Consume:
                _consumeRoot.localScale = Vector3.one;

                if (null != _selectedIteminfo)
                {
                    // A locked consumable shows the stage it needs; an owned or buyable one shows
                    // the unlock tooltip instead.
                    if (0 >= SaveData.GetItemLevel(_selectedIteminfo._id) &&
                        false == _selectedIteminfo.canBuy)
                    {
                        _magicLockTooltipTM.localScale = Vector3.one;
                        _magicUnlockTooltipTM.localScale = Vector3.zero;
                        _magicRequiredStageSTH.Refresh(_selectedIteminfo._requiredStageindex);
                    }
                    else
                    {
                        _magicLockTooltipTM.localScale = Vector3.zero;
                        _magicUnlockTooltipTM.localScale = Vector3.one;
                    }
                }

                // 소모품 속성 아이콘 비활성화
                foreach (PackedSprite item in _consumeAttributeIcons)
                {
                    item.transform.localScale = Vector3.zero;
                }

                if (null != _selectedIteminfo)
                {
                    var i = 0;
                    foreach (string iconName in _selectedIteminfo.curConsume._attributeIconNames)
                    {
                        _consumeAttributeIcons[i].transform.localScale = Vector3.one;
                        _consumeAttributeIcons[i].DoAnim(iconName);
                        ++i;
                    }
                }
                break;
            // The castle panel is only made visible here; its icon, step name and level are filled
            // in by the castle branch further down.
            case CategoryEnum.Castle:
                _castleRoot.localScale = Vector3.one;
                break;
        }

        // With no selection, every item-specific element is cleared or hidden.
        if (null == _selectedIteminfo)
        {
            _itemIconPS.transform.localScale = Vector3.zero;
            _itemNameSTH.Refresh(string.Empty);

            _castleStepIconPS.transform.localScale = Vector3.zero;
            _castleStepNameSTH.Refresh(string.Empty);
            _castleLevelSTH.Refresh(string.Empty);

            _armorToolTipSTH.Refresh(string.Empty);

            _featureCostOff.transform.localScale = Vector3.zero;
            _featureHot.transform.localScale = Vector3.zero;
            _featureNew.transform.localScale = Vector3.zero;
            _costOffSTH.transform.localScale = Vector3.zero;
            _lockIcon.transform.localScale = Vector3.zero;
        }
        else if (_selectedIteminfo.category == Iteminfo.CategoryEnum.Castle)
        {
            // Castles show their current step's icon and localized name plus the castle level
            // instead of the regular item icon and name.
            var step = _selectedIteminfo.curCastle.curCastleStep;
            _castleStepIconPS.transform.localScale = Vector3.one;
            _castleStepIconPS.DoAnim(step._iconName);
            _castleStepNameSTH.Refresh(StringTable._instance.GetItem(step._castleStepName));

            _castleLevelSTH.Refresh(_selectedIteminfo.curCastle.castleLevel);

            _featureCostOff.transform.localScale = Vector3.zero;
            _featureHot.transform.localScale = Vector3.zero;
            _featureNew.transform.localScale = Vector3.zero;
            _costOffSTH.transform.localScale = Vector3.zero;
            _lockIcon.transform.localScale = Vector3.zero;
        }
        else
        {
            _itemIconPS.transform.localScale = Vector3.one;
            _itemIconPS.DoAnim(_selectedIteminfo._id.ToString());
            _itemNameSTH.Refresh(StringTable._instance.GetItem(_selectedIteminfo.nameStringId));

            if (SaveData.GetItemLevel(_selectedIteminfo._id) > 0)
            {
                _lockIcon.transform.localScale = Vector3.zero;
            }
            else
            {
                // When the item is not owned, the lock icon shows only if it also cannot be
                // bought.
                _lockIcon.transform.localScale = (_selectedIteminfo.canBuy ? Vector3.zero : Vector3.one);
            }

            // The New flag is read only for items that use it; other items never show the New
            // badge.
            var newItem = false;
            if (_selectedIteminfo._usingNew)
            {
                newItem = SaveData.GetItemNew(GameManager._instance._shopVersion, _selectedIteminfo._id);
            }

            // At most one badge shows, in the order New, then Hot, then cost-off. An item that is
            // both hot and discounted by 20 shows only Hot, and the discount text appears only in
            // the cost-off case.
            if (newItem)
            {
                _featureCostOff.transform.localScale = Vector3.zero;
                _featureHot.transform.localScale = Vector3.zero;
                _featureNew.transform.localScale = Vector3.one;
                _costOffSTH.transform.localScale = Vector3.zero;
            }
            else if (_selectedIteminfo._hot)
            {
                _featureCostOff.transform.localScale = Vector3.zero;
                _featureHot.transform.localScale = Vector3.one;
                _featureNew.transform.localScale = Vector3.zero;
                _costOffSTH.transform.localScale = Vector3.zero;
            }
            else if (0 != _selectedIteminfo._costOffValue)
            {
                _featureCostOff.transform.localScale = Vector3.one;
                _featureHot.transform.localScale = Vector3.zero;
                _featureNew.transform.localScale = Vector3.zero;
                _costOffSTH.transform.localScale = Vector3.one;
                _costOffSTH.Refresh(_selectedIteminfo._costOffValue);
            }
            else
            {
                _featureCostOff.transform.localScale = Vector3.zero;
                _featureHot.transform.localScale = Vector3.zero;
                _featureNew.transform.localScale = Vector3.zero;
                _costOffSTH.transform.localScale = Vector3.zero;
            }
        }

        // 업그레이드 정보 출력
        foreach(ShopUpgradeGroup item in _upgradeGroups)
        {
            // All upgrade rows are hidden first so that rows left over from a previous item do not
            // stay visible.
            item.transform.localScale = Vector3.zero;
        }
        
        if(null != _selectedIteminfo)
        {
            var i = 0;
            foreach (var pair in _selectedIteminfo.upgradableValues)
            {
                // Values with a limit of 0 or less get no row; limits of 3, 0 and 5 fill rows 0
                // and 1 only.
                if(0 >= pair.Value._upgradeLevelLimit)
                {
                    continue;
                }

                _upgradeGroups[i].transform.localScale = Vector3.one;
                _upgradeGroups[i].SetUpgradableType(pair.Key);
                _upgradeGroups[i].Refresh(_selectedIteminfo);
                ++i;
            }
        }

        // buy button
        if (null == _selectedIteminfo)
        {
            // The buy button is shown only for Weapon and Armor items whose canBuy is true;
            // consume and castle purchases are not offered through it here.
            _buyButton.transform.localScale = Vector3.zero;
        }
        else
        {
            switch (_selectedIteminfo.category)
            {
                case Iteminfo.CategoryEnum.Weapon:
                case Iteminfo.CategoryEnum.Armor:
                    if (null == _selectedIteminfo)
                    {
                        _buyButton.transform.localScale = Vector3.zero;
                    }
                    else if (_selectedIteminfo.canBuy)
                    {
                        _buyButton.transform.localScale = Vector3.one;

                        // Each currency root is shown only when its price is above zero, so an
                        // item with both prices shows both amounts.
                        if (0 < _selectedIteminfo._cashPrice)
                        {
                            _buyCashRoot.localScale = Vector3.one;
                            _buyCashSTH.Refresh(_selectedIteminfo._cashPrice);
                        }
                        else
                        {
                            _buyCashRoot.localScale = Vector3.zero;
                        }

                        if (0 < _selectedIteminfo._goldPrice)
                        {
                            _buyGoldRoot.localScale = Vector3.one;
                            _buyGoldSTH.Refresh(_selectedIteminfo._goldPrice);
                        }
                        else
                        {
                            _buyGoldRoot.localScale = Vector3.zero;
                        }
                    }
                    else
                    {
                        _buyButton.transform.localScale = Vector3.zero;
                    }
                    break;

                default:
                    _buyButton.transform.localScale = Vector3.zero;
                    break;
            }
        }
    }

    void RefreshArmorData()
    {
        // 툴팁 
        switch (itemCategory)
        {
            // The armor tooltip's string id is found by building an enum member name from the item
            // id: item 301 becomes ITEMINFO_ARMOR_DESC_301. Enum.Parse throws when no such member
            // exists, so every armor id needs a matching StringId.
            case CategoryEnum.Armor:
                {
                    var stringId = (StringTable.StringId)System.Enum.Parse(typeof(StringTable.StringId), string.Format("ITEMINFO_ARMOR_DESC_{0}", _selectedIteminfo._id));
                    _armorToolTipSTH.Refresh(StringTable._instance.GetItem(stringId));
                }
                break;
        }

        // The five armor stats are redrawn on every Refresh, whatever the tab. The values come
        // from GameManager and are formatted with the localized templates through
        // ShopUpgradeGroup.CustomFormat.
        _armorCastleHpMaxSTH.Refresh(ShopUpgradeGroup.CustomFormat(StringTable._instance.GetItem(StringTable.StringId.UPGRADABLE_TYPE_PRINT_ARMOR_CASTLE_HP_MAX), GameManager._instance.GetCastleHpMax()));
        _armorCastleHpRecoverySTH.Refresh(ShopUpgradeGroup.CustomFormat(StringTable._instance.GetItem(StringTable.StringId.UPGRADABLE_TYPE_PRINT_ARMOR_CASTLE_HP_RECOVERY), GameManager._instance.GetCastleHpRecovery()));
        _armorGoldBonusSTH.Refresh(ShopUpgradeGroup.CustomFormat(StringTable._instance.GetItem(StringTable.StringId.UPGRADABLE_TYPE_PRINT_ARMOR_GOLD_BONUS), GameManager._instance.GetGoldBonus()));
        _armorMobHpSuckSTH.Refresh(ShopUpgradeGroup.CustomFormat(StringTable._instance.GetItem(StringTable.StringId.UPGRADABLE_TYPE_PRINT_ARMOR_MOB_HP_SUCK), GameManager._instance.GetMobHpSuck()));
        _armorRewardDropProbabilitySTH.Refresh(ShopUpgradeGroup.CustomFormat(StringTable._instance.GetItem(StringTable.StringId.UPGRADABLE_TYPE_PRINT_ARMOR_REWARD_DROP_PROBABILITY), GameManager._instance.GetRewardDropProbabilityPercent()));
    }

    /// <summary>
    /// Weapon 장착 버튼 누를 시 발생
    /// </summary>
    void OnWeaponSlot1ButtonTab()
    {
        // Slot buttons carry no argument, so each of these wrappers passes its fixed slot number.
        OnWeaponSlotButtonTab(1);
    }

    /// <summary>
    /// Weapon 장착 버튼 누를 시 발생
    /// </summary>
    void OnWeaponSlot2ButtonTab()
    {
        OnWeaponSlotButtonTab(2);
    }

    /// <summary>
    /// Weapon 장착 버튼 누를 시 발생
    /// </summary>
    void OnWeaponSlot3ButtonTab()
    {
        OnWeaponSlotButtonTab(3);
    }

    /// <summary>
    /// Weapon 장착 버튼 누를 시 발생
    /// </summary>
    void OnWeaponSlotButtonTab(int slot)
    {
        // Equipping needs a selected item that the player owns (level not 0); each failed check
        // shows its own popup and stops.
        if (null == _selectedIteminfo)
        {
            PopupUIGroup._instance.Begin(() => { }, null, null, StringTable.StringId.POPUP_TITLE_PLEASE_SELECT_A_ITEM_MOUNTED, StringTable.StringId.POPUP_MESSAGE_PLEASE_SELECT_A_ITEM_MOUNTED, false);
            return;
        }

        if (0 == SaveData.GetItemLevel(_selectedIteminfo._id))
        {
            PopupUIGroup._instance.Begin(() => { }, null, null, StringTable.StringId.POPUP_TITLE_CAN_BE_MOUNTED_AFTER_PURCHASE, StringTable.StringId.POPUP_MESSAGE_CAN_BE_MOUNTED_AFTER_PURCHASE, false);
            return;
        }

        // The same item may sit in only one weapon slot. After writing it to the target slot, any
        // other slot holding the same id is cleared: item 7 in slot 1 equipped to slot 3 leaves
        // slot 3 = 7 and slot 1 = 0.
        SaveData.SetWeaponSlot(slot, _selectedIteminfo._id);

        for (int i = 1; i <= 3; ++i)
        {
            if (i == slot)
            {
                continue;
            }

            if (_selectedIteminfo._id == SaveData.GetWeaponSlot(i))
            {
                SaveData.SetWeaponSlot(i, 0);
            }
        }

        // The effect prefab is optional; the delayed callback and the input block still happen
        // without it.
        if (null != _weaponSlotGroups[slot - 1]._equipEffect)
        {
            Instantiate(_weaponSlotGroups[slot - 1]._equipEffect);
        }
        // Invoke calls by method name after the effect's duration; input stays blocked until
        // OnEquipWeapon clears the block, so that method must keep this name.
        Invoke("OnEquipWeapon", _weaponSlotGroups[slot - 1]._equipEffectDuration);
        UIManager.instance.blockInput = true;
    }

    /// <summary>
    /// Ends the equip sequence that the slot handler started: it re-enables input and redraws with
    /// the new slot contents.
    /// </summary>
    void OnEquipWeapon()
    {
        UIManager.instance.blockInput = false;
        Refresh();
    }

    /// <summary>
    /// Consume 장착 버튼 누를 시 발생
    /// </summary>
    void OnConsumeSlot1ButtonTab()
    {
        OnConsumeSlotButtonTab(1);
    }

    /// <summary>
    /// Consume 장착 버튼 누를 시 발생
    /// </summary>
    void OnConsumeSlot2ButtonTab()
    {
        OnConsumeSlotButtonTab(2);
    }

    /// <summary>
    /// Consume 장착 버튼 누를 시 발생
    /// </summary>
    void OnConsumeSlot3ButtonTab()
    {
        OnConsumeSlotButtonTab(3);
    }

    /// <summary>
    /// Same flow as weapon equipping, with two more checks before any slot changes. The current
    /// stage, read from Stage, must reach the item's required stage. No item that this consumable
    /// excludes may sit in another slot.
    /// </summary>
    void OnConsumeSlotButtonTab(int slot)
    {
        if (null == _selectedIteminfo)
        {
            PopupUIGroup._instance.Begin(() => { }, null, null, StringTable.StringId.POPUP_TITLE_PLEASE_SELECT_A_ITEM_MOUNTED, StringTable.StringId.POPUP_MESSAGE_PLEASE_SELECT_A_ITEM_MOUNTED, false);
            return;
        }

        if (Stage._instance.curStageIndex < _selectedIteminfo._requiredStageindex)
        {
            PopupUIGroup._instance.Begin(() => { }, null, null, StringTable.StringId.POPUP_TITLE_CONSUME_EQUIPMENT_TO_STAGE_INDEX_IS_LOW, StringTable.StringId.POPUP_MESSAGE_CONSUME_EQUIPMENT_TO_STAGE_INDEX_IS_LOW, false);
            return;
        }

        if (0 == SaveData.GetItemLevel(_selectedIteminfo._id))
        {
            PopupUIGroup._instance.Begin(() => { }, null, null, StringTable.StringId.POPUP_TITLE_CAN_BE_MOUNTED_AFTER_PURCHASE, StringTable.StringId.POPUP_MESSAGE_CAN_BE_MOUNTED_AFTER_PURCHASE, false);
            return;
        }

        var exclusiveFound = false;
        // Scans every excluded id against the other two slots and stops at the first hit. The
        // target slot is skipped, so an excluded item already in that slot can be replaced. For
        // example, with ids 5 and 9 excluded and slot 2 holding 9, equipping to slot 2 is allowed
        // but equipping to slot 1 is refused.
        foreach (var exclusiveId in _selectedIteminfo.curConsume._exclusiveItemIDs)
        {
            for (int i = 1; i <= 3; ++i)
            {
                if (slot == i) { continue; }
                if (exclusiveId == SaveData.GetConsumeSlot(i))
                {
                    exclusiveFound = true;
                    break;
                }
            }
            if (exclusiveFound)
            {
                break;
            }
        }
        if (exclusiveFound)
        {
            PopupUIGroup._instance.Begin(() => { }, null, null, StringTable.StringId.POPUP_TITLE_CONSUME_EQUIPMENT_IS_NOT_AVAILABLE, StringTable.StringId.POPUP_MESSAGE_CONSUME_EQUIPMENT_IS_NOT_AVAILABLE, false);
            return;
        }

        // As with weapons, the id is written to the target slot and removed from any other consume
        // slot, so each consumable occupies at most one slot.
        SaveData.SetConsumeSlot(slot, _selectedIteminfo._id);

        for (int i = 1; i <= 3; ++i)
        {
            if (i == slot)
            {
                continue;
            }

            if (_selectedIteminfo._id == SaveData.GetConsumeSlot(i))
            {
                SaveData.SetConsumeSlot(i, 0);
            }
        }

        if (null != _consumeSlotGroups[slot - 1]._equipEffect)
        {
            Instantiate(_consumeSlotGroups[slot - 1]._equipEffect);
        }
        // Same timing as weapon equipping: input stays blocked until OnEquipConsume runs after the
        // slot's effect duration.
        Invoke("OnEquipConsume", _consumeSlotGroups[slot - 1]._equipEffectDuration);
        UIManager.instance.blockInput = true;
    }

    void OnEquipConsume()
    {
        UIManager.instance.blockInput = false;
        Refresh();
    }

    /// <summary>
    /// Starts a purchase of the selected item. It is not bound in Awake, so it is reached by name
    /// from elsewhere.
    /// </summary>
    void OnBuyButtonTab()
    {
        // 튜토리얼 진행 중일 경우 팝업 체크 하지 않음.
        var inTutorial = TutorialUIGroup._instances.Count > 0;

        // Outside the tutorial, gold is checked before cash, and each shortfall opens a popup that
        // can jump to the matching purchase screen. While any tutorial is open these checks are
        // skipped.
        if (false == inTutorial)
        {
            if (_selectedIteminfo._goldPrice > 0 && SaveData.GetGold() < _selectedIteminfo._goldPrice)
            {
                var popupArgs = new PopupUIGroup.PopupArgs
                {
                    funcClose = () => { },
                    funcGotoIapGold = () => { OnIapGoldButtonTab(); },
                    stringIdTitle = StringTable.StringId.POPUP_TITLE_NOT_ENOUGH_GOLD,
                    stringIdMessage = StringTable.StringId.POPUP_MESSAGE_NOT_ENOUGH_GOLD,
                    force = true,
                };

                PopupUIGroup._instance.Begin(popupArgs);
                return;
            }

            if (_selectedIteminfo._cashPrice > 0 && SaveData.GetCash() < _selectedIteminfo._cashPrice)
            {
                var popupArgs = new PopupUIGroup.PopupArgs
                {
                    funcClose = () => { },
                    funcGotoIapCash = () => { OnIapCashButtonTab(); },
                    stringIdTitle = StringTable.StringId.POPUP_TITLE_NOT_ENOUGH_COCO,
                    stringIdMessage = StringTable.StringId.POPUP_MESSAGE_NOT_ENOUGH_COCO,
                    force = true,
                };

                PopupUIGroup._instance.Begin(popupArgs);
                return;
            }
        }

        // The confirmation text is the localized question template with the localized item name
        // filled in.
        var message = string.Format(StringTable._instance.GetItem(StringTable.StringId.POPUP_MESSAGE_DO_YOU_WANT_TO_BUY), (string.Format(StringTable._instance.GetItem(_selectedIteminfo.nameStringId))));

        // Only the Yes choice continues the purchase; No closes the popup with nothing changed.
        var buyPopupArgs = new PopupUIGroup.PopupArgs
        {
            funcYes = BuyPopup_OnYesButtonTab,
            funcNo = () => { },
            stringIdTitle = StringTable.StringId.POPUP_TITLE_DO_YOU_WANT_TO_BUY,
            stringMessage = message,
            force = true,
        };

        PopupUIGroup._instance.Begin(buyPopupArgs);
    }

    void BuyPopup_OnYesButtonTab()
    {
        // While a tutorial is open the item is granted without charging any currency.
        if (TutorialUIGroup._instances.Count > 0)
        {
            // 튜토리얼에서는 비용을 지불하지 않음.
            OnBuy1();
        }
        else
        {
            // Prices are rounded to whole numbers before charging.
            var goldPrice = Mathf.RoundToInt(_selectedIteminfo._goldPrice);
            var cashPrice = Mathf.RoundToInt(_selectedIteminfo._cashPrice);

            // OnBuy1 runs only when the currency sequence reports success, so a failed charge
            // grants nothing.
            UpdateVCSeq._instance.succeededEvent += OnBuy1;

            // Only one currency is charged: gold when its price is above zero, otherwise cash. A
            // gold price of 500 gives Begin(-500, "BUY_ITEM", 0, ""), and an item with both prices
            // is charged gold only.
            if (goldPrice > 0)
            {
                UpdateVCSeq._instance.Begin(-goldPrice, "BUY_ITEM", 0, string.Empty);
            }
            else
            {
                UpdateVCSeq._instance.Begin(0, string.Empty, -cashPrice, "BUY_ITEM");
            }
        }
    }

    /// <summary>
    /// First step of granting the item: it plays the buy effect and blocks input for
    /// _buyEffectDuration, then calls OnBuy2 by name.
    /// </summary>
    void OnBuy1()
    {
        if (null != _buyEffectPrefab)
        {
            Instantiate(_buyEffectPrefab);
        }
        Invoke("OnBuy2", _buyEffectDuration);
        UIManager.instance.blockInput = true;
    }

    /// <summary>
    /// Grants the purchased item and updates everything that depends on it. It raises the item
    /// level, equips armor or a castle and refreshes the shop. It resets the live castle or armor
    /// and puts a new weapon in a free slot. Last, it sends the usage and purchase statistics.
    /// </summary>
    void OnBuy2()
    {
        UIManager.instance.blockInput = false;

        // These prices are used only to decide which currency statistics to send; they stay 0 in
        // the tutorial.
        var goldPrice = 0;
        var cashPrice = 0;

        // 튜토리얼이 아닐 때만 사용량주
        if (TutorialUIGroup._instances.Count <= 0)
        {
            goldPrice = Mathf.RoundToInt(_selectedIteminfo._goldPrice);
            cashPrice = Mathf.RoundToInt(_selectedIteminfo._cashPrice);
        }

        // Consumables stack, so each purchase adds one level; any other item simply becomes owned
        // with level 1.
        switch (_selectedIteminfo.category)
        {
            case Iteminfo.CategoryEnum.Consume:
                SaveData.SetItemLevel(_selectedIteminfo._id, SaveData.GetItemLevel(_selectedIteminfo._id) + 1);
                break;

            default:
                SaveData.SetItemLevel(_selectedIteminfo._id, 1);
                break;
        }

        // Buying armor or a castle equips it at once.
        switch (_selectedIteminfo.category)
        {
            case Iteminfo.CategoryEnum.Armor:
                SaveData.SetArmorSlot(_selectedIteminfo._id);
                break;

            case Iteminfo.CategoryEnum.Castle:
                SaveData.SetCastleSlot(_selectedIteminfo._id);
                break;
        }

        // Ownership changed, so canBuy is recomputed for every item before the redraw. Refresh
        // also recomputes it.
        foreach (var pair in GameManager._instance.iteminfos)
        {
            pair.Value.RefreshCanBuy();
        }

        Refresh();

        // Castle and Armor are reset after the new slot is saved, so they pick up the newly
        // equipped item.
        switch (_selectedIteminfo.category)
        {
            case Iteminfo.CategoryEnum.Castle:
                Castle._instance.Reset();
                break;

            case Iteminfo.CategoryEnum.Armor:
                Armor._instance.Reset();
                break;
        }

        switch (_selectedIteminfo.category)
        {
            case Iteminfo.CategoryEnum.Weapon:
                {
                    // 슬롯에 남는 빈자리가 있으면 담는다.
                    if (SaveData.GetWeaponSlot(1) == 0)
                    {
                        // A new weapon goes into the first empty slot in order 1, 2, 3. This goes
                        // through the slot handler, which starts its own equip effect and blocks
                        // input again until OnEquipWeapon. When all three slots are full, a popup
                        // is shown instead.
                        OnWeaponSlot1ButtonTab();
                    }
                    else if (SaveData.GetWeaponSlot(2) == 0)
                    {
                        OnWeaponSlot2ButtonTab();
                    }
                    else if (SaveData.GetWeaponSlot(3) == 0)
                    {
                        OnWeaponSlot3ButtonTab();
                    }
                    else
                    {
                        PopupUIGroup._instance.Begin(() => { }, null, null, StringTable.StringId.POPUP_TITLE_WEAPON_SLOT_IS_NOT_ENOUGH, StringTable.StringId.POPUP_MESSAGE_WEAPON_SLOT_IS_NOT_ENOUGH, true);
                    }
                }
                break;
        }

        // 통계 전송 - 게임내 재화 차감 정보
        if (goldPrice > 0)
        {
            // Gold usage is reported on every gold purchase. The first-use event is sent once,
            // guarded by the FIRST_USE_GOLD preference, which starts true and is set false the
            // first time.
            FlurryLogger.On_USE_GOLD_X("BUY_ITEM");

            if (PlayerPrefsX.GetBool("FIRST_USE_GOLD", true))
            {
                PlayerPrefsX.SetBool("FIRST_USE_GOLD", false);
                FlurryLogger.On_FIRST_USE_GOLD("BUY_ITEM");
            }
        }
        // 통계 전송 - 게임내 재화 차감 정보
        if (cashPrice > 0)
        {
            // Cash usage follows the same pattern as gold, guarded once by the FIRST_USE_CASH
            // preference.
            FlurryLogger.On_USE_STAR_X("BUY_ITEM");

            if (PlayerPrefsX.GetBool("FIRST_USE_CASH", true))
            {
                PlayerPrefsX.SetBool("FIRST_USE_CASH", false);
                FlurryLogger.On_FIRST_USE_STAR("BUY_ITEM");
            }
        }

        // 통계 전송 - 고유한 아이템 구매
        switch (_selectedIteminfo.category)
        {
            // Weapon and armor purchases are also reported by item id; other categories send no
            // per-item event here.
            case Iteminfo.CategoryEnum.Weapon:
                FlurryLogger.On_BUY_WEAPON_X(_selectedIteminfo._id);
                break;

            case Iteminfo.CategoryEnum.Armor:
                FlurryLogger.On_BUY_ARMOR_X(_selectedIteminfo._id);
                break;
        }

        // 구매 아이템 정보
        CologBinding.BUY_ITEM(_selectedIteminfo._id);
    }

    /// <summary>
    /// Equips the selected item as armor, redraws the shop, then resets the live object that
    /// matches the selected item's category.
    /// </summary>
    void OnArmorEquipButtonTab()
    {
        SaveData.SetArmorSlot(_selectedIteminfo._id);
        Refresh();
        switch (_selectedIteminfo.category)
        {
            case Iteminfo.CategoryEnum.Castle:
                Castle._instance.Reset();
                break;

            case Iteminfo.CategoryEnum.Armor:
                Armor._instance.Reset();
                break;
        }
    }

    /// <summary>
    /// The current app state must be a ShopState. The as cast gives null for any other state, and
    /// the next line then throws.
    /// </summary>
    public void OnIapGoldButtonTab()
    {
        ShopState shopState = GameManager._instance.appStateMachine.CurState as ShopState;
        shopState.ChangeSubstate(ShopState.SubstateId.GoldIap);
    }

    public void OnIapCashButtonTab()
    {
        ShopState shopState = GameManager._instance.appStateMachine.CurState as ShopState;
        shopState.ChangeSubstate(ShopState.SubstateId.CashIap);
    }

    /// <summary>
    /// Each help handler opens its own help sub-state of the shop, with the same ShopState
    /// requirement as the purchase screen handlers.
    /// </summary>
    void OnHelp1ButtonTab()
    {
        ShopState shopState = GameManager._instance.appStateMachine.CurState as ShopState;
        shopState.ChangeSubstate(ShopState.SubstateId.Help1);
    }

    void OnHelp2ButtonTab()
    {
        ShopState shopState = GameManager._instance.appStateMachine.CurState as ShopState;
        shopState.ChangeSubstate(ShopState.SubstateId.Help2);
    }

    void OnHelp3ButtonTab()
    {
        ShopState shopState = GameManager._instance.appStateMachine.CurState as ShopState;
        shopState.ChangeSubstate(ShopState.SubstateId.Help3);
    }

    void OnHelp4ButtonTab()
    {
        ShopState shopState = GameManager._instance.appStateMachine.CurState as ShopState;
        shopState.ChangeSubstate(ShopState.SubstateId.Help4);
    }

    void OnHelp5ButtonTab()
    {
        ShopState shopState = GameManager._instance.appStateMachine.CurState as ShopState;
        shopState.ChangeSubstate(ShopState.SubstateId.Help5);
    }

    void OnHelp6ButtonTab()
    {
        ShopState shopState = GameManager._instance.appStateMachine.CurState as ShopState;
        shopState.ChangeSubstate(ShopState.SubstateId.Help6);
    }

    void OnHelp7ButtonTab()
    {
        ShopState shopState = GameManager._instance.appStateMachine.CurState as ShopState;
        shopState.ChangeSubstate(ShopState.SubstateId.Help7);
    }

    /// <summary>
    /// Tells whether an item belongs to a shop tab. The Feature tab accepts any item flagged
    /// _feature. Every other tab needs the item's own category to match, and a non-feature item
    /// never matches the Feature tab, because Feature has no case in the switch.
    /// </summary>
    bool IsEqaulCategory(CategoryEnum a, Iteminfo.CategoryEnum b, bool feature)
    {
        if (a == CategoryEnum.Feature && feature)
        {
            // 특별코너 카테고리 조건 통과.
            return true;
        }

        switch (a)
        {
            case CategoryEnum.Weapon:
                return b == Iteminfo.CategoryEnum.Weapon;
            case CategoryEnum.Armor:
                return b == Iteminfo.CategoryEnum.Armor;
            case CategoryEnum.Consume:
                return b == Iteminfo.CategoryEnum.Consume;
            case CategoryEnum.Castle:
                return b == Iteminfo.CategoryEnum.Castle;
        }

        return false;
    }
}
