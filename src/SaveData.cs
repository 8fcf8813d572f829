/*
 * Saves game progress and settings as PlayerPrefsX entries. Each key is built by formatting a
 * version prefix and any per-entry arguments into a format string. Each getter supplies its own
 * default for a key that was never written. Init seeds the starter equipment once per version,
 * guarded by an INIT flag. Clear wipes the stored data, reruns Init, and then asks the item infos,
 * the stage and the shop UI to refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveData {
    /// <summary>
    /// Every key starts with this prefix, so changing it leaves earlier saves unread and makes Init
    /// seed again; for example, item 1001's level is stored under V3_ITEM_1001.
    /// </summary>
    public static readonly string version = "V3_";
    protected static readonly string initformat = "{0}INIT";
    protected static readonly string itemLevelformat = "{0}ITEM_{1}";
    protected static readonly string itemNewformat = "{0}ITEM_NEW_{1}_{2}";
    protected static readonly string weaponSlotFormat = "{0}WEAPON_SLOT_{1}";
    protected static readonly string armorSlotFormat = "{0}ARMOR_SLOT";
    protected static readonly string castleSlotFormat = "{0}CASTLE_SLOT";
    protected static readonly string consumeSlotFormat = "{0}CONSUME_SLOT_{1}";    
    protected static readonly string curStageFormat = "{0}CUR_STAGE";
    protected static readonly string curNextChampionStageFormat = "{0}NEXT_CHAMPION_STAGE";
    protected static readonly string totalKillFormat = "{0}TOTAL_KILL";
    protected static readonly string goldFormat = "{0}GOLD";
    protected static readonly string cocoFormat = "{0}COCO";
    protected static readonly string itemUpgradeformat = "{0}ITEM_UPGRADE_{1}_{2}";
    protected static readonly string tutorialFinishedFormat = "{0}TUTORIAL_FINISHED_{1}";
    protected static readonly string bgmFormat = "{0}BgmEnabled";
    protected static readonly string sfxFormat = "{0}SfxEnabled";
    protected static readonly string vibrateFormat = "{0}VibrateEnabled";
    /// <summary>
    /// The INIT flag is checked first, so calling Init on an existing save changes nothing. On a
    /// fresh save it gives items 1001, 4001 and 2001 level 1 and equips them in weapon slot 1, the
    /// armor slot and the castle slot.
    /// </summary>
    public static void Init() {
        if (!PlayerPrefsX.HasKey(string.Format(initformat, version))) {
            PlayerPrefsX.SetBool(string.Format(initformat, version), true);
            SetItemLevel(1001, 1);
            SetWeaponSlot(1, 1001);
            SetItemLevel(4001, 1);
            SetArmorSlot(4001);
            SetItemLevel(2001, 1);
            SetCastleSlot(2001);
        }

    }

    /// <summary>
    /// Init must follow DeleteAll, because DeleteAll also removes the INIT flag. The item, stage
    /// and shop refreshes come last so they run after the save has been reseeded. The GameManager,
    /// Stage and ShopUIGroup instances must already be set.
    /// </summary>
    public static void Clear()
    {
        PlayerPrefsX.DeleteAll();
        Init();
        foreach (KeyValuePair<int, Iteminfo> pair in GameManager._instance.iteminfos) {
            pair.Value.Refresh();
            pair.Value.RefreshCanBuy();
        }
        Stage._instance.Reset();
        ShopUIGroup._instance.Refresh();
    }

    /// <summary>
    /// Returns 0 for an item that was never given a level.
    /// </summary>
    public static int GetItemLevel(int id) {
        return PlayerPrefsX.GetInt(string.Format(itemLevelformat, version, id), 0);
    }

    public static void SetItemLevel(int id, int level) {
        PlayerPrefsX.SetInt(string.Format(itemLevelformat, version, id), level);
    }

    /// <summary>
    /// Unset entries read as true. Because the key includes shopVersion, every item counts as new
    /// again under a shop version it was never marked in.
    /// </summary>
    public static bool GetItemNew(int shopVersion, int id) {
        return PlayerPrefsX.GetBool(string.Format(itemNewformat, version, shopVersion, id), true);
    }

    public static void SetItemNew(int shopVersion, int id, bool isNew) {
        PlayerPrefsX.SetBool(string.Format(itemNewformat, version, shopVersion, id), isNew);
    }

    /// <summary>
    /// Slot contents are item ids; 0 comes back when nothing was stored for that slot.
    /// </summary>
    public static int GetWeaponSlot(int slot) {
        return PlayerPrefsX.GetInt(string.Format(weaponSlotFormat, version, slot), 0);
    }

    public static void SetWeaponSlot(int slot, int itemId) {
        PlayerPrefsX.SetInt(string.Format(weaponSlotFormat, version, slot), itemId);
    }

    public static int GetArmorSlot() {
        return PlayerPrefsX.GetInt(string.Format(armorSlotFormat, version), 0);
    }

    public static void SetArmorSlot(int itemId) {
        PlayerPrefsX.SetInt(string.Format(armorSlotFormat, version), itemId);
    }

    public static int GetCastleSlot() {
        return PlayerPrefsX.GetInt(string.Format(castleSlotFormat, version), 0);
    }

    public static void SetCastleSlot(int itemId) {
        PlayerPrefsX.SetInt(string.Format(castleSlotFormat, version), itemId);
    }
    
    /// <summary>
    /// Consumable slots are numbered like weapon slots, and an unset slot also reads as 0.
    /// </summary>
    public static int GetConsumeSlot(int slot) {
        return PlayerPrefsX.GetInt(string.Format(consumeSlotFormat, version, slot), 0);
    }

    public static void SetConsumeSlot(int slot, int itemId) {
        PlayerPrefsX.SetInt(string.Format(consumeSlotFormat, version, slot), itemId);
    }

    /// <summary>
    /// A fresh save starts at stage 1.
    /// </summary>
    public static int GetCurStage() {
        return PlayerPrefsX.GetInt(string.Format(curStageFormat, version), 1);
    }

    public static void SetCurStage(int stage) {
        PlayerPrefsX.SetInt(string.Format(curStageFormat, version), stage);
    }

    /// <summary>
    /// Falls back to the first champion stage from StageConstants until VictoryChampionStage writes
    /// a value.
    /// </summary>
    public static int GetNextChampionStage()
    {
        return PlayerPrefsX.GetInt(string.Format(curNextChampionStageFormat, version), StageConstants._instance._firstChampionStage);
    }

    /// <summary>
    /// Random.Range with int arguments excludes its upper bound, so the +1 makes the second factor
    /// reachable. With a next stage of 10 and factors 3 and 5, the new value is 13, 14 or 15. The
    /// step is added to the stored value, so each call moves the champion stage further out.
    /// </summary>
    public static void VictoryChampionStage()
    {
        var nextStage = GetNextChampionStage() + Random.Range(StageConstants._instance._championStageTermFactor1, StageConstants._instance._championStageTermFactor2 + 1);
        PlayerPrefsX.SetInt(string.Format(curNextChampionStageFormat, version), nextStage);
    }

    public static int GetTotalKill() {
        return PlayerPrefsX.GetInt(string.Format(totalKillFormat, version), 0);
    }

    public static void SetTotalKill(int kill) {
        PlayerPrefsX.SetInt(string.Format(totalKillFormat, version), kill);
    }

    public static int GetGold() {
        return PlayerPrefsX.GetInt(string.Format(goldFormat, version), 0);
    }

    /// <summary>
    /// Logs every write before storing it.
    /// </summary>
    public static void SetGold(int gold) {
        Debug.Log("SetGold gold=" + gold);
        PlayerPrefsX.SetInt(string.Format(goldFormat, version), gold);
    }


    /// <summary>
    /// Cash is read from and written to the key built from cocoFormat.
    /// </summary>
    public static int GetCash() {
        return PlayerPrefsX.GetInt(string.Format(cocoFormat, version), 0);
    }

    public static void SetCash(int coco) {
        Debug.Log("SetCash cash=" + coco);
        PlayerPrefsX.SetInt(string.Format(cocoFormat, version), coco);
    }

    /// <summary>
    /// Levels are tracked per item and per named property, and default to 0.
    /// </summary>
    public static int GetUpgradeLevel(int itemId, string propertyId) {
        return PlayerPrefsX.GetInt(string.Format(itemUpgradeformat, version, itemId, propertyId), 0);
    }

    public static void SetUpgradeLevel(int itemId, string propertyId, int level) {
        PlayerPrefsX.SetInt(string.Format(itemUpgradeformat, version, itemId, propertyId), level);
    }

    //通過playerprefs獲取 指定index的tutorial是否已經完成
    public static bool GetTutorialFinished(int stageIndex) {
        // An index that was never marked reads as false.
        return PlayerPrefsX.GetBool(string.Format(tutorialFinishedFormat, version, stageIndex), false);
    }

    //設置指定index的tutorial是否已經完成
    public static void SetTutorialFinished(int stageIndex, bool finished) {
        PlayerPrefsX.SetBool(string.Format(tutorialFinishedFormat, version, stageIndex), finished);
    }

    //獲取背景音樂是否開啟
    public static bool GetBgmEnabled()
    {
        //回傳bgm設定 默認值是true
        return PlayerPrefsX.GetBool(string.Format(bgmFormat, version), true);
    }
    //設置背景音樂是否開啟 true開啟 false關閉
    public static void SetBgmEnabled(bool enable) {
        PlayerPrefsX.SetBool(string.Format(bgmFormat, version), enable);
    }
    //獲取Sfx音效是否開啟
    public static bool GetSfxEnabled()
    {
        // Like the background music setting, sound effects default to enabled.
        return PlayerPrefsX.GetBool(string.Format(sfxFormat, version), true);
    }

    public static void SetSfxEnabled(bool enable) {
        PlayerPrefsX.SetBool(string.Format(sfxFormat, version), enable);
    }

    public static bool GetVibrateEnabled()
    {
        // Vibration also defaults to enabled on a fresh save.
        return PlayerPrefsX.GetBool(string.Format(vibrateFormat, version), true);
    }

    public static void SetVibrateEnabled(bool enable)
    {
        PlayerPrefsX.SetBool(string.Format(vibrateFormat, version), enable);
    }
}
