/*
 * The shop's part of the main scene: the GUI camera (the tutorials' parent), the shop music, the armor on
 * the castle, the shop panel, the seven help pages, the opening cutscene's panel, and GameManager's shop
 * data (list item icon, opening cutscene, tutorials under Resources "Tutorial/<id>", review and final
 * stages). Built active before GameManager like the other panels: SaveData.Clear (Options) refreshes the
 * shop, and the tutorials reach the help pages.
 */
using UnityEngine;
using Id = StringTable.StringId;
using Step = TutorialUIGroup.NextAction;

public static partial class Scenes
{
    static void BuildShop(Transform panels, GUIEventHandler gui)
    {
        gui._guiCamera = Add<Camera>("GUICamera", null);
        gui._guiCamera.gameObject.AddComponent<GUICamera>();
        ShopBGM bgm = Add<ShopBGM>("ShopBGM", null);
        bgm._bgmSource = bgm.gameObject.AddComponent<AudioSource>();
        BuildArmor();

        gui._shopPanel = BuildShopPanel(panels);
        gui._help1Panel = BuildHelp(panels, 1, Id.HELP_WEAPON_TITLE, Id.HELP_WEAPON_TOOLTIP);
        gui._help2Panel = BuildHelp(panels, 2, Id.HELP_SKILL_TITLE, Id.HELP_SKILL_TOOLTIP);
        gui._help3Panel = BuildHelp(panels, 3, Id.HELP_CASTLE_TITLE, Id.HELP_CASTLE_TOOLTIP);
        gui._help4Panel = BuildHelp(panels, 4, Id.HELP_MAGIC_TITLE, Id.HELP_MAGIC_TOOLTIP);
        gui._help5Panel = BuildHelp(panels, 5, Id.HELP_ARMOR_TITLE, Id.HELP_ARMOR_TOOLTIP);
        gui._help6Panel = BuildHelp(panels, 6, Id.HELP_INSTANCE_TITLE, Id.HELP_INSTANCE_TOOLTIP);
        gui._help7Panel = BuildHelp(panels, 7, Id.UNLOCK_TITLE_STRING, Id.UNLOCK_MAGIC_BOMB_STRING);

        OpSceneUIGroup op = Add<OpSceneUIGroup>("OpScenePanel", panels);
        op._skipButton = Button<UIButton>("OpSceneSkip", op.transform, Id.GUI_TITLESKIP_STRING);
        gui._opScenePanel = op.gameObject.AddComponent<UIPanel>();

        // The tutorials of the shop entries at stages 2, 3 and 4 (GameManager's _tutorialDatas, ShopGame).
        Tutorial(1, Step.Weapon1002_OnTab, Step.BuyButton_OnTab, Step.PopupUIYesButton_OnTab, Step.Null);
        Tutorial(2, Step.Help2Button_OnTab, Step.Help2NextButton_OnTab, Step.Help3CloseButton_OnTab, Step.UpgradeButton1_OnTab,
            Step.PopupUIYesButton_OnTab, Step.Null);
        Tutorial(3, Step.ConsumeCategoryButton_OnTab, Step.Consume3001_OnTab, Step.ConsumeSlot1Button_OnTab, Step.CatleCategoryButton_OnTab);
    }

    // The cannoneer's armor: its material shows the worn armor's texture.
    static void BuildArmor()
    {
        MeshRenderer renderer = Add<MeshRenderer>("Armor", null);
        renderer.sharedMaterial = new Material();
        Armor armor = renderer.gameObject.AddComponent<Armor>();
        armor._renderer = renderer;
        armor._animation = renderer.gameObject.AddComponent<Animation>();
        armor._cannonAnimation = Add<Animation>("ArmorCannon", armor.transform);
    }

    // The five category tabs share one parent and radio group; the feature tab has no items and stays hidden.
    // The buy and armor-equip buttons call the shop by their methodToInvoke, as the scene sets them.
    static UIPanel BuildShopPanel(Transform panels)
    {
        ShopUIGroup shop = Add<ShopUIGroup>("ShopPanel", panels);
        Transform t = shop.transform;
        shop._userGoldSTH = Text("ShopGold", t, Id.GUI_USERGOLD_INT);
        shop._userCocoSTH = Text("ShopCash", t, Id.GUI_USERCOCO_INT);
        shop._stageSTH = Text("ShopStage", t, Id.GUI_CURRENTSTAGE_STRING);
        shop._goldIapButton = Button<UIButton>("ShopGoldIap", t, Id.GUI_INAPP_GOLD_STIRNG);
        shop._cashIapButton = Button<UIButton>("ShopCashIap", t, Id.GUI_INAPP_CASH_STIRNG);

        Transform tabs = Node("ShopTabs", t);
        shop._weaponRadioBtn = Button<UIRadioBtn>("ShopTabWeapon", tabs, Id.GUI_WEAPON_BUTTON);
        shop._castleRadioBtn = Button<UIRadioBtn>("ShopTabCastle", tabs, Id.GUI_CASTLE_BUTTON);
        shop._consumeRadioBtn = Button<UIRadioBtn>("ShopTabMagic", tabs, Id.GUI_GOODS_BUTTON);
        shop._charRadioBtn = Button<UIRadioBtn>("ShopTabArmor", tabs, Id.GUI_CHARACTER_BUTTON);
        shop._featureRadioBtn = Button<UIRadioBtn>("ShopTabFeature", tabs, Id.Null);
        shop._featureRadioBtn.transform.localScale = Vector3.zero;
        shop._featureCategoryNewIcon = Node("ShopFeatureNew", shop._featureRadioBtn.transform).gameObject;

        shop._featureItemList = Add<UIScrollList>("ShopListFeature", t);
        shop._weaponItemList = Add<UIScrollList>("ShopListWeapon", t);
        shop._consumeItemList = Add<UIScrollList>("ShopListMagic", t);
        shop._armorItemList = Add<UIScrollList>("ShopListArmor", t);
        shop._itemPrefab = ListItemPrefab();

        shop._weaponSlotGroups = new ShopUIGroup.WeaponSlotGroup[3];
        shop._consumeSlotGroups = new ShopUIGroup.ConsumeSlotGroup[3];
        for (int i = 0; i < 3; i++)
        {
            UIButton weapon = Button<UIButton>("ShopWeaponSlot" + (i + 1), t, Id.Null);
            shop._weaponSlotGroups[i] = new ShopUIGroup.WeaponSlotGroup { _root = weapon.transform, _button = weapon,
                _iconPS = Add<PackedSprite>("Icon", weapon.transform), _equipEffectDuration = 0.3f };
            UIButton magic = Button<UIButton>("ShopMagicSlot" + (i + 1), t, Id.Null);
            SpriteTextHelper count = Text("Count", magic.transform, Id.GUI_INPUT_INT);
            shop._consumeSlotGroups[i] = new ShopUIGroup.ConsumeSlotGroup { _root = magic.transform, _button = magic, _countRoot = count.transform,
                _countSTH = count, _iconPS = Add<PackedSprite>("Icon", magic.transform), _equipEffectDuration = 0.3f };
        }

        Transform info = shop._iteminfoRoot = Node("ShopInfo", t);
        shop._itemIconPS = Add<PackedSprite>("ShopItemIcon", info);
        shop._itemNameSTH = Text("ShopItemName", info, Id.GUI_INPUT_STRING);
        shop._lockIcon = Mark("ShopItemLock", info, "locked");
        shop._featureNew = Mark("ShopBadgeNew", info, "new");
        shop._featureHot = Mark("ShopBadgeHot", info, "hot");
        shop._featureCostOff = Mark("ShopBadgeCostOff", info, "sale");
        shop._costOffSTH = Text("ShopCostOff", info, Id.GUI_COSTOFF_INT);

        shop._weaponRoot = Node("ShopInfoWeapon", info);
        shop._weaponAttributeIcons = Sprites("Attribute", shop._weaponRoot, 3);
        shop._weaponLockTooltipTM = Text("ShopWeaponLock", shop._weaponRoot, Id.SHOPTIP_WEAPONUNLOCK_STRING).transform;

        shop._consumeRoot = Node("ShopInfoMagic", info);
        shop._consumeAttributeIcons = Sprites("Attribute", shop._consumeRoot, 3);
        shop._magicLockTooltipTM = Node("ShopMagicLock", shop._consumeRoot);
        shop._magicRequiredStageSTH = Text("ShopMagicRequiredStage", shop._magicLockTooltipTM, Id.SHOPTIP_MAGICUNLOCK_STRING);
        shop._magicUnlockTooltipTM = Text("ShopMagicUnlock", shop._consumeRoot, Id.SHOPTIP_MAGICTIP_STRING).transform;

        shop._castleRoot = Node("ShopInfoCastle", info);
        shop._castleStepIconPS = Add<PackedSprite>("ShopCastleStep", shop._castleRoot);
        shop._castleStepNameSTH = Text("ShopCastleStepName", shop._castleRoot, Id.GUI_INPUT_STRING);
        shop._castleLevelSTH = Text("ShopCastleLevel", shop._castleRoot, Id.GUI_CASTLELEVEL_INT);

        Transform armor = shop._armorRoot = Node("ShopInfoArmor", info);
        shop._armorToolTipSTH = Text("ShopArmorDesc", armor, Id.GUI_INPUT_STRING);
        shop._armorEquipButton = Button("ShopArmorEquip", armor, shop, "OnArmorEquipButtonTab", Id.GUI_ARMOREQUIP_BUTTON);
        shop._armorEquipedTM = Node("ShopArmorEquipped", armor);
        Text("ShopArmorTotal", armor, Id.GUI_ARMORSTATETOTAL);
        shop._armorCastleHpMaxSTH = Text("ShopArmorTotal1", armor, Id.GUI_INPUT_STRING);
        shop._armorCastleHpRecoverySTH = Text("ShopArmorTotal2", armor, Id.GUI_INPUT_STRING);
        shop._armorGoldBonusSTH = Text("ShopArmorTotal3", armor, Id.GUI_INPUT_STRING);
        shop._armorMobHpSuckSTH = Text("ShopArmorTotal4", armor, Id.GUI_INPUT_STRING);
        shop._armorRewardDropProbabilitySTH = Text("ShopArmorTotal5", armor, Id.GUI_INPUT_STRING);

        shop._upgradeGroups = new ShopUpgradeGroup[5];
        for (int i = 0; i < shop._upgradeGroups.Length; i++)
            shop._upgradeGroups[i] = UpgradeRow(info, i + 1);

        shop._buyButton = Button("ShopBuy", info, shop, "OnBuyButtonTab", Id.GUI_BUY_BUTTON);
        shop._buyGoldSTH = Text("ShopBuyGold", shop._buyButton.transform, Id.GUI_GOLDCOST_INT);
        shop._buyGoldRoot = shop._buyGoldSTH.transform;
        shop._buyCashSTH = Text("ShopBuyCash", shop._buyButton.transform, Id.GUI_COCOCOST_INT);
        shop._buyCashRoot = shop._buyCashSTH.transform;

        shop._startButton = Button<UIButton>("ShopStart", t, Id.GUI_START_BUTTON);
        shop._backButton = Button<UIButton>("ShopBack", t, Id.GUI_MAIN_BUTTON);
        shop._help1Buttons = new UIButton[] { Button<UIButton>("ShopHelp1", t, Id.Null) };
        shop._help2Buttons = new UIButton[] { Button<UIButton>("ShopHelp2", t, Id.Null) };
        shop._help3Buttons = new UIButton[] { Button<UIButton>("ShopHelp3", t, Id.Null) };
        shop._help4Buttons = new UIButton[] { Button<UIButton>("ShopHelp4", t, Id.Null) };
        shop._help5Buttons = new UIButton[] { Button<UIButton>("ShopHelp5", t, Id.Null) };
        shop._help6Buttons = new UIButton[] { Button<UIButton>("ShopHelp6", t, Id.Null) };
        shop._help7Buttons = new UIButton[] { Button<UIButton>("ShopHelp7", t, Id.Null) };
        shop._buyEffectDuration = shop._upgradeEffectDuration = shop._upgradeCastleEffectDuration = shop._changeCastleEffectDuration = 0.5f;
        return shop.gameObject.AddComponent<UIPanel>();
    }

    // A row of the item's upgrades: the value ("base (+gain)"), level bars, the price and its button, or MAX.
    static ShopUpgradeGroup UpgradeRow(Transform parent, int row)
    {
        ShopUpgradeGroup group = Add<ShopUpgradeGroup>("ShopUpgrade" + row, parent);
        Transform t = group.transform;
        group._iconPS = Add<PackedSprite>("Icon", t);
        group._curValueSTH = Text("Value", t, Id.GUI_INPUT_STRING);
        group._addValueSTH = Text("ValueAdd", t, Id.GUI_INPUT_SHOPCOMMONUPGRADE_INT);
        group._curValuePB = Add<UIProgressBar>("Level", t);
        group._addValuePB = Add<UIProgressBar>("NextLevel", t);
        group._goldSTH = Text("Gold", t, Id.GUI_GOLDCOST_INT);
        group._goldRoot = group._goldSTH.transform;
        group._cashSTH = Text("Cash", t, Id.GUI_COCOCOST_INT);
        group._cashRoot = group._cashSTH.transform;
        group._maxRoot = Text("Max", t, Id.GUI_UPGRADE_MAX).transform;
        group._upgradeButton = Button<UIButton>("ShopUpgrade" + row + "Button", t, Id.GUI_UPGRADE_BUTTON);
        return group;
    }

    // The list item that the shop copies for each item: a toggle with its marks (art, shown by scale).
    static GameObject ListItemPrefab()
    {
        return Runtime.BuildPrefab(() =>
        {
            UIStateToggleBtn button = Add<UIStateToggleBtn>("ShopItem", null);
            Transform t = button.transform;
            ShopListItemHelper item = button.gameObject.AddComponent<ShopListItemHelper>();
            button.gameObject.AddComponent<ShopItemName>();
            item._button = button;
            item._itemIconParent = Node("Icon", t);
            item._equipIcon = Mark("Equip", t, "equipped").transform;
            item._lockIcon = Mark("Lock", t, "locked").transform;
            item._canBuyIcon = Mark("CanBuy", t, "for sale").transform;
            item._newTM = Mark("New", t, "new").transform;
            item._hotTM = Mark("Hot", t, "hot").transform;
            item._costOffTM = Mark("CostOff", t, "sale").transform;
            return button.gameObject;
        });
    }

    static UIPanel BuildHelp(Transform panels, int page, Id title, Id text)
    {
        HelpUIGroup help = Add<HelpUIGroup>("Help" + page + "Panel", panels);
        Transform t = help.transform;
        help._pageIndex = page;
        help._prevShopSubstate = (ShopState.SubstateId)((page + 5) % 7 + 1);
        help._nextShopSubstate = (ShopState.SubstateId)(page % 7 + 1);
        Text("Help" + page + "Title", t, title);
        Text("Help" + page + "Text", t, text);
        help._prevButton = Button<UIButton>("Help" + page + "Prev", t, Id.Null);
        help._nextButton = Button<UIButton>("Help" + page + "Next", t, Id.Null);
        help._closeButton = Button<UIButton>("Help" + page + "Close", t, Id.GUI_OK_STRING);
        return help.gameObject.AddComponent<UIPanel>();
    }

    // "Tutorial/Tutorial_<chain>_<step>": the step's text and its Next button, which does the step's action.
    static void Tutorial(int chain, params Step[] actions)
    {
        for (int step = 1; step <= actions.Length; step++)
        {
            string id = "Tutorial_" + chain + "_" + step;
            string next = step < actions.Length ? "Tutorial_" + chain + "_" + (step + 1) : string.Empty;
            Id text = (Id)System.Enum.Parse(typeof(Id), "TUTORIAL_" + chain + "_" + step);
            Step action = actions[step - 1];
            Resources.Register("Tutorial/" + id, Runtime.BuildPrefab(() =>
            {
                TutorialUIGroup tutorial = Add<TutorialUIGroup>(id, null);
                Text("TutorialText", tutorial.transform, text);
                tutorial._nextButton = Button<UIButton>("TutorialNext", tutorial.transform, Id.GUI_OK_STRING);
                tutorial._nextAction = action;
                tutorial._nextTutorialId = next;
                return tutorial.gameObject;
            }));
        }
    }

    // The opening cutscene: two shots, then it ends itself (or the skip button ends it).
    static GameObject OpScenePrefab()
    {
        return Runtime.BuildPrefab(() =>
        {
            GameObject root = EndAfter(new GameObject("OpScene"), 6f);
            Cutscene cutscene = Add<Cutscene>("OpSceneCutscene", root.transform);
            GameObject shot1 = Mark("OpSceneShot1", cutscene.transform, "Night falls. Monsters march on the castle...");
            GameObject shot2 = Mark("OpSceneShot2", cutscene.transform, "Man the cannon and hold the castle!");
            cutscene._onoffActions = new Cutscene.OnOffAction[]
            {
                new Cutscene.OnOffAction { _beginTime = 0f, _dest = shot1, _on = true },
                new Cutscene.OnOffAction { _beginTime = 3f, _dest = shot1, _on = false },
                new Cutscene.OnOffAction { _beginTime = 3f, _dest = shot2, _on = true },
            };
            return root;
        });
    }

    // GameManager's shop data: the list items' icon, the opening cutscene, the tutorials by stage, the stage
    // whose shop asks for a review, and the final stage (its shop says so once).
    static void ShopGame(GameManager game)
    {
        game._itemIconSmallPrefab = Runtime.BuildPrefab(() => Add<PackedSprite>("ItemIcon", null).gameObject);
        game._opScenePrefab = OpScenePrefab();
        game._tutorialDatas = new GameManager.TutorialData[]
        {
            new GameManager.TutorialData { _tutorialId = "Tutorial_1_1", _beginStageIndex = 2 },
            new GameManager.TutorialData { _tutorialId = "Tutorial_2_1", _beginStageIndex = 3 },
            new GameManager.TutorialData { _tutorialId = "Tutorial_3_1", _beginStageIndex = 4 },
        };
        game.reviewPopupStages = new int[] { 5 };
        game._finalStageIndex = 10;
    }

    static PackedSprite[] Sprites(string name, Transform parent, int count)
    {
        PackedSprite[] sprites = new PackedSprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = Add<PackedSprite>(name + (i + 1), parent);
        return sprites;
    }
}

// Names each copy of the shop's list item after its item ("ShopItem1002"): the copies are otherwise alike, and
// a control is pressed by its name.
public class ShopItemName : MonoBehaviour
{
    void Start()
    {
        gameObject.name = "ShopItem" + GetComponent<ShopListItemHelper>()._iteminfo._id;
    }
}
