/*
 * One row in the shop list, shown as a toggle button with an item icon, a badge and equip, lock
 * and buy markers. Awake registers the row in a static list, wires its tap to OnTab and creates
 * the small icon under _itemIconParent. _iteminfo is not serialized and Refresh uses it from Start
 * on, so it has to be set in code before then. Update highlights the row while the shop's selected
 * item is this row's item. A tap clears the item's "new" flag for the current shop version and
 * hands the item to ShopUIGroup, which then refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopListItemHelper : MonoBehaviour {
    static public List<ShopListItemHelper> _instances = new List<ShopListItemHelper>();
    public Transform _equipIcon;
    public Transform _lockIcon;
    public Transform _canBuyIcon;
    public Transform _itemIconParent;
    public UIStateToggleBtn _button = null;
    public Transform _costOffTM;
    public Transform _hotTM;
    public Transform _newTM;
    
    [System.NonSerialized]
    public Iteminfo _iteminfo;

    protected PackedSprite _itemIconPS;

    void Start()
    {
        Refresh();
    }

    void Awake()
    {
        _instances.Add(this);
        _button.methodToInvoke = "OnTab";
        _button.scriptWithMethodToInvoke = this;

        GameObject go = (GameObject)Instantiate(GameManager._instance._itemIconSmallPrefab);
        go.transform.parent = _itemIconParent;
        go.transform.localPosition = Vector3.zero;
        _itemIconPS = go.GetComponent<PackedSprite>();
    }

    void OnDestroy()
    {
        _instances.Remove(this);
    }

    void OnTab()
    {
        SaveData.SetItemNew(GameManager._instance._shopVersion, _iteminfo._id, false);
        ShopUIGroup._instance.OnItemTab(_iteminfo);
        ShopUIGroup._instance.Refresh();
    }

    void Update()
    {
		if( ShopUIGroup._instance.selectedIteminfo == _iteminfo )
		{
			_button.SetToggleState(1);			
		}
		else
		{
			_button.SetToggleState(0);			
		}
    }

    
	public void Refresh()
	{
		// The icon animation is chosen by the item id as text.
		_itemIconPS.DoAnim( _iteminfo._id.ToString() );
			
		// At most one badge shows, in the order new, then hot, then discounted. An item with
		// _usingNew false and _hot true shows the hot badge even with a nonzero _costOffValue.
		bool isNew = false;
		if( _iteminfo._usingNew )
		{
			isNew = SaveData.GetItemNew(GameManager._instance._shopVersion, _iteminfo._id );
		}
		if ( isNew )
		{
			_newTM.localScale = Vector3.one;
			_costOffTM.localScale = Vector3.zero;
			_hotTM.localScale = Vector3.zero;
		}
		else 
		if ( _iteminfo._hot )
		{
			_newTM.localScale = Vector3.zero;
			_costOffTM.localScale = Vector3.zero;
			_hotTM.localScale = Vector3.one;
		}
		else
		if ( _iteminfo._costOffValue != 0f )
		{
			_newTM.localScale = Vector3.zero;
			_costOffTM.localScale = Vector3.one;
			_hotTM.localScale = Vector3.zero;
		}
		else
		{
			_newTM.localScale = Vector3.zero;
			_costOffTM.localScale = Vector3.zero;
			_hotTM.localScale = Vector3.zero;
		}
		
		// Level 0 means not yet owned: the row then shows the buy icon if canBuy is true, or the
		// lock otherwise. An owned item shows neither.
		int level = SaveData.GetItemLevel(_iteminfo._id);
		switch ( _iteminfo.category )
		{
		case Iteminfo.CategoryEnum.Weapon:
			{
				// A weapon counts as equipped if it sits in any of slots 1 to 3.
				if ( _iteminfo._id == SaveData.GetWeaponSlot( 1 ) || _iteminfo._id == SaveData.GetWeaponSlot( 2 ) || _iteminfo._id == SaveData.GetWeaponSlot( 3 ) )
				{
					_equipIcon.transform.localScale = Vector3.one;
				}
				else
				{
					_equipIcon.transform.localScale = Vector3.zero;
				}
				
				if ( level == 0 )
				{
					if( _iteminfo.canBuy )
					{
						_canBuyIcon.transform.localScale = Vector3.one;
						_lockIcon.transform.localScale = Vector3.zero;
					}
					else
					{
						_canBuyIcon.transform.localScale = Vector3.zero;
						_lockIcon.transform.localScale = Vector3.one;						
					}
				}
				else
				{
					_canBuyIcon.transform.localScale = Vector3.zero;
					_lockIcon.transform.localScale = Vector3.zero;
				}
			}
			break;
			
		case Iteminfo.CategoryEnum.Armor:
			{
				if ( _iteminfo._id == SaveData.GetArmorSlot() )
				{
					_equipIcon.transform.localScale = Vector3.one;
				}
				else
				{
					_equipIcon.transform.localScale = Vector3.zero;
				}
				
				if ( level == 0 )
				{
					// Unowned armor always shows the buy icon; canBuy is not checked.
					_canBuyIcon.transform.localScale = Vector3.one;
					_lockIcon.transform.localScale = Vector3.zero;
				}
				else
				{
					_canBuyIcon.transform.localScale = Vector3.zero;
					_lockIcon.transform.localScale = Vector3.zero;
				}
			}
			break;
			
		case Iteminfo.CategoryEnum.Castle:
			{
				// A castle has no slot check: it counts as equipped as soon as its level is above
				// 0.
				if ( level == 0 )
				{
					if( _iteminfo.canBuy )
					{
						_canBuyIcon.transform.localScale = Vector3.one;
						_lockIcon.transform.localScale = Vector3.zero;
					}
					else
					{
						_canBuyIcon.transform.localScale = Vector3.zero;
						_lockIcon.transform.localScale = Vector3.one;						
					}
					_equipIcon.transform.localScale = Vector3.zero;
				}
				else
				{
					_equipIcon.transform.localScale = Vector3.one;
					_canBuyIcon.transform.localScale = Vector3.zero;
					_lockIcon.transform.localScale = Vector3.zero;
				}
			}
			break;
			
		case Iteminfo.CategoryEnum.Consume:
			{
				if ( _iteminfo._id == SaveData.GetConsumeSlot( 1 ) || _iteminfo._id == SaveData.GetConsumeSlot( 2 )  || _iteminfo._id == SaveData.GetConsumeSlot( 3 ) )
				{
					// An item in a consume slot shows as equipped only while its level is not 0.
					if( SaveData.GetItemLevel(_iteminfo._id) != 0 )
					{
						_equipIcon.transform.localScale = Vector3.one;
					}
					else
					{
						_equipIcon.transform.localScale = Vector3.zero;
					}
				}
				else
				{
					_equipIcon.transform.localScale = Vector3.zero;
				}
				
				if( level == 0 )
				{
					if( _iteminfo.canBuy )
					{
						_canBuyIcon.transform.localScale = Vector3.one;
						_lockIcon.transform.localScale = Vector3.zero;
					}
					else
					{
						_canBuyIcon.transform.localScale = Vector3.zero;
						_lockIcon.transform.localScale = Vector3.one;						
					}
				}
				else
				{
					_canBuyIcon.transform.localScale = Vector3.zero;
					_lockIcon.transform.localScale = Vector3.zero;
				}
			}
			break;
		}
    }
}
