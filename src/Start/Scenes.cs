/*
 * The game's start: builds its three scenes as a scene load would, chained by the code's own
 * LoadLevel calls (CheckARM -> LoadingScene -> Main). Each builder creates the GameObjects, their
 * components and the field values and references that the game reads, before Awake runs; the
 * prefabs the code loads are registered under their Resources paths. Widgets and art that carry
 * no data are blank. Pressable controls get stable names (the player's `tap NAME`).
 */
using UnityEngine;

public static partial class Scenes
{
    public const string First = "CheckARM";

    public static void Register()
    {
        Application.RegisterLevel("CheckARM", BuildCheckARM);
        Application.RegisterLevel("LoadingScene", BuildLoadingScene);
        Application.RegisterLevel("Main", BuildMain);
    }

    static void BuildCheckARM()
    {
        CheckARM arm = Add<CheckARM>("CheckARM", null);
        arm._loadingScene = "LoadingScene";
        arm._armParams = new ARMUtil.ARMParam[0];
    }

    static void BuildLoadingScene()
    {
        Add<LoadingScene>("LoadingScene", null)._sceneToLoad = "Main";
    }

    // Order matters: the pool and the string table wake first, the panels are built active (their
    // groups' Start runs before GameManager's, which brings in the title and hides the rest) and
    // GameManager comes last.
    static void BuildMain()
    {
        RegisterItems();

        Add<SpawnPool>("PopupEffect", null).poolName = "PopupEffect";

        StringTable table = Add<StringTable>("StringTable", null);
        table._stringTableText = (TextAsset)Resources.Load("StringTable", typeof(TextAsset));

        Add<NetEventHandler>("NetEventHandler", null);
        Add<RequestVCSeq>("RequestVCSeq", null);
        Add<UpdateVCSeq>("UpdateVCSeq", null);
        Add<RequestGiftSeq>("RequestGiftSeq", null);
        Add<WWW2Manager>("WWW2Manager", null);
        Add<CologEventHandler>("CologEventHandler", null);
        Add<AndroidToUnity>("AndroidToUnity", null);
        Add<Initializer>("Initializer", null);

        BuildStageConstants();
        Add<Stage>("Stage", null);
        BuildCastle();
        BuildBuffManager();

        Audio("BGM", AudioSourceHelper.SoundType.Bgm);
        Audio("SFX", AudioSourceHelper.SoundType.Sfx);

        Add<UIManager>("UIManager", null);
        Transform panels = Add<UIPanelManager>("UIPanelManager", null).transform;
        GUIEventHandler gui = Add<GUIEventHandler>("GUIEventHandler", null);
        gui._titlePanel = BuildTitle(panels);
        gui._mainmenuPanel = BuildMainmenu(panels);
        gui._optionPanel = BuildOption(panels);
        gui._creditPanel = BuildCredit(panels);
        gui._stampPanel = BuildStamp(panels, gui._mainmenuPanel.transform);
        BuildPopup();
        BuildShop(panels, gui);
        BuildIap(panels);
        BuildStage(panels, gui);

        GameManager game = Add<GameManager>("GameManager", null);
        StageGame(game);
        ShopGame(game);
    }

    static AudioSource Audio(string name, AudioSourceHelper.SoundType type)
    {
        AudioSource source = Add<AudioSource>(name, null);
        AudioSourceHelper helper = source.gameObject.AddComponent<AudioSourceHelper>();
        helper._soundType = type;
        helper._audioSources = new AudioSource[] { source };
        helper._addInstanceOnAwake = true;
        return source;
    }

    static UIPanel BuildTitle(Transform panels)
    {
        TitleGroup group = Add<TitleGroup>("TitlePanel", panels);
        group._okButton = Button<UIButton>("TitleOK", group.transform, StringTable.StringId.GUI_OK_STRING);
        return group.gameObject.AddComponent<UIPanel>();
    }

    static UIPanel BuildMainmenu(Transform panels)
    {
        MainmenuUIGroup group = Add<MainmenuUIGroup>("MainmenuPanel", panels);
        group._startButton = Button<UIButton>("MainStart", group.transform, StringTable.StringId.GUI_START_BUTTON);
        group._rankingButton = Button<UIButton>("MainRanking", group.transform, StringTable.StringId.Null);
        group._optionButton = Button<UIButton>("MainOption", group.transform, StringTable.StringId.GUI_OPTION_BUTTON);
        group._creditButton = Button<UIButton>("MainCredit", group.transform, StringTable.StringId.CREDIT_TITLE_STRING);
        group._versionSTH = Text("MainVersion", group.transform, StringTable.StringId.CREDIT_SUBTITLE_STRING);
        return group.gameObject.AddComponent<UIPanel>();
    }

    static UIPanel BuildOption(Transform panels)
    {
        OptionUIGroup group = Add<OptionUIGroup>("OptionPanel", panels);
        Transform t = group.transform;
        Text("OptionTitle", t, StringTable.StringId.OPTION_TITLE_STRING);
        group._bgmButton = Button<UIStateToggleBtn>("OptionBGM", t, StringTable.StringId.OPTION_BGM_STRING);
        group._bgmPS = Add<PackedSprite>("Icon", group._bgmButton.transform);
        group._sfxButton = Button<UIStateToggleBtn>("OptionSFX", t, StringTable.StringId.OPTION_FX_STRING);
        group._sfxPS = Add<PackedSprite>("Icon", group._sfxButton.transform);
        group._vibrateButton = Button<UIStateToggleBtn>("OptionVibrate", t, StringTable.StringId.OPTION_VIBRATION_STRING);
        group._vibratePS = Add<PackedSprite>("Icon", group._vibrateButton.transform);
        group._pushButton = Button<UIStateToggleBtn>("OptionPush", t, StringTable.StringId.OPTION_PUSH_STRING);
        group._pushPS = Add<PackedSprite>("Icon", group._pushButton.transform);
        group._clearDataButton = Button<UIButton>("OptionClearData", t, StringTable.StringId.Null);
        group._backButton = Button<UIButton>("OptionBack", t, StringTable.StringId.Null);

        group._cheatTM = Node("OptionCheat", t);
        group._goldButton = Button<UIButton>("OptionCheatGold", group._cheatTM, StringTable.StringId.Null);
        group._cashButton = Button<UIButton>("OptionCheatCash", group._cheatTM, StringTable.StringId.Null);
        group._stageUpButton = Button<UIButton>("OptionCheatStageUp", group._cheatTM, StringTable.StringId.Null);
        group._stageDownButton = Button<UIButton>("OptionCheatStageDown", group._cheatTM, StringTable.StringId.Null);
        group._debugSTH = Text("OptionCheatDebug", group._cheatTM, StringTable.StringId.GUI_INPUT_STRING);
        return group.gameObject.AddComponent<UIPanel>();
    }

    static UIPanel BuildCredit(Transform panels)
    {
        CreditUIGroup group = Add<CreditUIGroup>("CreditPanel", panels);
        Transform t = group.transform;
        Text("CreditTitle", t, StringTable.StringId.CREDIT_TITLE_STRING);
        group._backButton = Button<UIButton>("CreditBack", t, StringTable.StringId.Null);
        group._versionSTH = Text("CreditVersion", t, StringTable.StringId.CREDIT_SUBTITLE_STRING);
        group._buildVersionSTH = Text("CreditBuild", t, StringTable.StringId.CREDIT_BUILD_VERSION);
        group._GOOGLE_CSCode = Node("CreditCSCode", t).gameObject;
        group._cscodeSTH = Text("CreditUuid", group._GOOGLE_CSCode.transform, StringTable.StringId.CREDIT_CSCODE_STRING);
        group._SKT_Notice = Node("CreditSKTNotice", t).gameObject;
        return group.gameObject.AddComponent<UIPanel>();
    }

    // The popup (outside the panel manager); its message is the "Text" prefab spawned into the
    // "PopupEffect" pool, not a child of the popup.
    static void BuildPopup()
    {
        PopupUIGroup popup = Add<PopupUIGroup>("Popup", null);
        Transform t = popup.transform;
        popup._titleSTH = Text("PopupTitle", t, StringTable.StringId.GUI_INPUT_STRING);
        popup._closeButton = Button("PopupClose", t, popup, "OnCloseButtonTab", StringTable.StringId.GUI_OK_STRING);
        popup._yesButton = Button("PopupYes", t, popup, "OnYesButtonTab", StringTable.StringId.GUI_YES_STRING);
        popup._noButton = Button("PopupNo", t, popup, "OnNoButtonTab", StringTable.StringId.GUI_NO_STRING);
        popup._gotoIapGoldButton = Button("PopupGotoIapGold", t, popup, "OnGotoIapGoldButtonTab", StringTable.StringId.GUI_INAPP_GOLD_STIRNG);
        popup._gotoIapCashButton = Button("PopupGotoIapCash", t, popup, "OnGotoIapCashButtonTab", StringTable.StringId.GUI_INAPP_CASH_STIRNG);
        popup._prefabs = new GameObject[] { Runtime.BuildPrefab(() => Text("Text", null, StringTable.StringId.GUI_INPUT_STRING).gameObject) };
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name);
        if (null != parent)
            go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    static Transform Node(string name, Transform parent)
    {
        Transform node = new GameObject(name).transform;
        node.parent = parent;
        return node;
    }

    // A text: a SpriteText that its SpriteTextHelper fills from the string table.
    static SpriteTextHelper Text(string name, Transform parent, StringTable.StringId stringId)
    {
        SpriteTextHelper helper = Add<SpriteText>(name, parent).gameObject.AddComponent<SpriteTextHelper>();
        helper.stringId = stringId;
        return helper;
    }

    // A control with its label (none for StringId.Null: blank art).
    static T Button<T>(string name, Transform parent, StringTable.StringId label) where T : AutoSpriteControlBase
    {
        T button = Add<T>(name, parent);
        if (StringTable.StringId.Null != label)
            Text("Label", button.transform, label);
        return button;
    }

    // A button that calls the script's method by its methodToInvoke, as the scene sets it.
    static UIButton Button(string name, Transform parent, MonoBehaviour script, string method, StringTable.StringId label)
    {
        UIButton button = Button<UIButton>(name, parent, label);
        button.scriptWithMethodToInvoke = script;
        button.methodToInvoke = method;
        return button;
    }

    // A mark (art) that the game shows or hides by its scale; its word tells what it means.
    static GameObject Mark(string name, Transform parent, string word)
    {
        SpriteText text = Add<SpriteText>(name, parent);
        text.Text = word;
        return text.gameObject;
    }

    // A cutscene's root that ends (destroys) itself after the given seconds.
    static GameObject EndAfter(GameObject root, float seconds)
    {
        root.AddComponent<CutsceneRoot>();
        DestroyGameObject end = root.AddComponent<DestroyGameObject>();
        end._destroyTime = seconds;
        end._destGameObject = root;
        return root;
    }
}
