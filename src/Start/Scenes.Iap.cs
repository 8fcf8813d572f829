/*
 * The in-app purchase pages (the shop's GoldIap and CashIap substates): one panel each under the panel
 * manager, named by the settings' /setting/iap/gold_panel_name and cash_panel_name, with its IapUIGroup: the
 * title, the gold and stars counters, a button per pack (/setting/iap/<id>/..., its art showing the pack's
 * amount and price), the way to the other page, the ad button (blank) and Close (back to the shop). And
 * BuyAndroidSeq, which buys a pack through the Ralratia server and the billing plugin.
 */
using UnityEngine;
using Id = StringTable.StringId;

public static partial class Scenes
{
    static void BuildIap(Transform panels)
    {
        Add<BuyAndroidSeq>("BuyAndroidSeq", null);
        IapUIGroup gold = IapPage(panels, "gold_panel_name", "IapGold", Id.INAPP_GOLDTABTITLE_STRING, "gold", "gold", "gold1", "gold2");
        gold._goCashIapButton = Button<UIButton>("IapGoldToCash", gold.transform, Id.GUI_INAPP_CASH_STIRNG);
        IapUIGroup cash = IapPage(panels, "cash_panel_name", "IapCash", Id.INAPP_STARTABTITLE_STRING, "cash", "stars", "cash1", "cash2");
        cash._goGoldIapButton = Button<UIButton>("IapCashToGold", cash.transform, Id.GUI_INAPP_GOLD_STIRNG);
    }

    // A page with its packs; `amount` names the setting of what a pack grants, `unit` its word on the art.
    static IapUIGroup IapPage(Transform panels, string panelKey, string prefix, Id title, string amount, string unit, params string[] packs)
    {
        IapUIGroup group = Add<IapUIGroup>(Setting.instance.GetStringValue("/setting/iap/" + panelKey), panels);
        Transform t = group.transform;
        Text(prefix + "Title", t, title);
        group._goldSTH = Text(prefix + "Gold", t, Id.GUI_USERGOLD_INT);
        group._cashSTH = Text(prefix + "Cash", t, Id.GUI_USERCOCO_INT);
        group._iapButtons = new IapUIGroup.IapButton[packs.Length];
        for (int i = 0; i < packs.Length; i++)
        {
            string pack = "/setting/iap/" + packs[i] + "/";
            UIButton button = Button<UIButton>(prefix + "Pack" + (i + 1), t, Id.Null);
            Mark("Art", button.transform, Setting.instance.GetIntValue(pack + amount) + " " + unit + "  $" + Setting.instance.GetStringValue(pack + "price"));
            group._iapButtons[i] = new IapUIGroup.IapButton { _button = button, _iapId = packs[i] };
        }
        group._adButton = Button<UIButton>(prefix + "Ad", t, Id.Null);
        group._closeButton = Button<UIButton>(prefix + "Close", t, Id.Null);
        group.gameObject.AddComponent<UIPanel>();
        return group;
    }
}
