/*
 * Radio buttons for choosing a weapon slot, registered in a static map by _index and sharing one
 * static selected index.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectWeaponButtonHelper : MonoBehaviour
{
    /// <summary>
    /// Add throws if two helpers share an _index.
    /// </summary>
    static public Dictionary<int, SelectWeaponButtonHelper> _instances = new Dictionary<int, SelectWeaponButtonHelper>();

    protected static int _selectIndex = 0;
    public static int selectIndex
    {
        get { return _selectIndex; }
        // Each assignment counts as a use, even when it sets the same value again.
        set { _selectIndex = value; ++_useCount; }
    }

    protected static int _useCount = 0;
    public static int useCount
    {
        get { return _useCount; }
        set { _useCount = value; }
    }

    public int _index = 0;

    protected UIRadioBtn _curRadioBtn = null;
    public UIRadioBtn curRadioBtn
    {
        get { return _curRadioBtn; }
    }

    void Awake()
    {
        _instances.Add(_index, this);

        _curRadioBtn = GetComponent<UIRadioBtn>();
        _curRadioBtn.scriptWithMethodToInvoke = this;
        _curRadioBtn.methodToInvoke = "OnUIRadioBtnMove";
    }

    void OnDestroy()
    {
        _instances.Remove(_index);
    }


    /// <summary>
    /// Ignores the tap when no weapon is registered at this index. Otherwise it selects this index
    /// and cancels a pending "OnAutoChangeWeapon" invoke on GameManager.
    /// </summary>
    public void OnUIRadioBtnMove()
    {
        if (null == Weapon._instances[_index])
        {
            return;
        }

        selectIndex = _index;

        GameManager._instance.CancelInvoke("OnAutoChangeWeapon");
    }

}
