using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// Rules of the game's own code that the jobs rest on: settings lookup, string table, saved data, app state changes.
[Collection("Game")]
public class GameRulesTests : IDisposable
{
	readonly string _dir = Path.Combine(Path.GetTempPath(), "GameRules-" + Guid.NewGuid().ToString("N"));
	readonly string _oldPrefs = PlayerPrefs.path;
	readonly CultureInfo _oldCulture = Thread.CurrentThread.CurrentCulture;
	readonly List<string> _log = new List<string>();

	public GameRulesTests()
	{
		Directory.CreateDirectory(_dir);
		Runtime.Reset();
		Setting.Clear();
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		Debug.Logged += _log.Add;
	}

	public void Dispose()
	{
		Debug.Logged -= _log.Add;
		Thread.CurrentThread.CurrentCulture = _oldCulture;
		Setting.Clear();
		GameManager._instance = null;
		StringTable._instance = null;
		Runtime.Reset();
		PlayerPrefs.path = _oldPrefs;
		Directory.Delete(_dir, true);
	}

	static void Buildinfo(string xml)
	{
		Resources.Register("Platform/buildinfo", new TextAsset(xml));
	}

	[Fact]
	public void SettingLooksUpKeysByPathAndGivesEmptyOrZeroForMissingOnes()
	{
		Buildinfo("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<setting>\n\t<version_name>GOOGLEFREE</version_name>\n\t<tapjoy/>\n"
			+ "\t<colog>\n\t\t<server_host>127.0.0.1</server_host>\n\t\t<port>7000</port>\n\t</colog>\n"
			+ "\t<iap><simulation>true</simulation><gold_1><price>0.99</price></gold_1></iap>\n"
			+ "\t<game><cheat>false</cheat></game>\n</setting>\n");

		Assert.Equal("GOOGLEFREE", Setting.instance.GetStringValue("/setting/version_name"));
		Assert.Equal("127.0.0.1", Setting.instance.GetStringValue("/setting/colog/server_host"));
		Assert.Equal(7000, Setting.instance.GetIntValue("/setting/colog/port"));
		Assert.True(Setting.instance.GetBoolValue("/setting/iap/simulation"));
		Assert.False(Setting.instance.GetBoolValue("/setting/game/cheat"));
		Assert.Equal(0.99, Setting.instance.GetDoubleValue("/setting/iap/gold_1/price"));

		// A missing key (at the end or on the way) gives "" and logs; the typed getters give their default.
		Assert.Equal("", Setting.instance.GetStringValue("/setting/colog/game_id"));
		Assert.Contains(_log, l => l.StartsWith("Error: ") && l.EndsWith("key=game_id"));
		Assert.Equal("", Setting.instance.GetStringValue("/setting/tapjoy/app_id"));
		Assert.Equal(0, Setting.instance.GetIntValue("/setting/tapjoy/port"));
		Assert.False(Setting.instance.GetBoolValue("/setting/ralratia/enabled"));
		Assert.Equal(0.0, Setting.instance.GetDoubleValue("/setting/iap/gold_2/price"));
	}

	static StringTable Table(string xml, bool bom = true)
	{
		var go = new GameObject("StringTable");
		go.active = false; // no Awake: the language is the test's
		StringTable table = go.AddComponent<StringTable>();
		byte[] body = Encoding.UTF8.GetBytes(xml);
		table._stringTableText = new TextAsset(bom ? new byte[] { 0xEF, 0xBB, 0xBF }.Concat(body).ToArray() : body);
		return table;
	}

	const string Strings = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<StringTable>\n"
		+ "\t<Item StringId=\"GUI_START_BUTTON\">\n\t\t<SubItem LangId=\"en_US\">Start</SubItem>\n"
		+ "\t\t<SubItem LangId=\"ko_KR\">\uC2DC\uC791</SubItem>\n\t</Item>\n"
		+ "\t<Item StringId=\"GUI_OK_STRING\"><SubItem LangId=\"\">OK</SubItem></Item>\n"
		+ "\t<Item StringId=\"GUI_YES_STRING\"><SubItem LangId=\"en_US\">Yes &amp; go</SubItem></Item>\n"
		+ "</StringTable>\n";

	[Fact]
	public void StringTableParsesAfterTheBomAndFallsBackToTheGlobalText()
	{
		StringTable table = Table(Strings);
		table._defaultLangId = StringTable.LangId.ko_KR;

		// The first lookup reads the table in the default language.
		Assert.Equal("\uC2DC\uC791", table.GetItem(StringTable.StringId.GUI_START_BUTTON));
		// Missing in the language: the global (LangId "") text, else empty (not another language's).
		Assert.Equal("OK", table.GetItem(StringTable.StringId.GUI_OK_STRING));
		Assert.Equal("", table.GetItem(StringTable.StringId.GUI_YES_STRING));
		// An id the table lacks.
		Assert.Equal("[ERROR]", table.GetItem(StringTable.StringId.GUI_NO_STRING));

		table.Refresh(StringTable.LangId.en_US);
		Assert.Equal("Start", table.GetItem(StringTable.StringId.GUI_START_BUTTON));
		Assert.Equal("Yes & go", table.GetItem(StringTable.StringId.GUI_YES_STRING));
		Assert.Equal("OK", table.GetItem(StringTable.StringId.GUI_OK_STRING));

		// The first character is always dropped: a table without a BOM loses its '<'.
		Assert.ThrowsAny<System.Xml.XmlException>(() => Table(Strings, false).Refresh(StringTable.LangId.en_US));
	}

	[Fact]
	public void SaveDataStartsWithTheDefaultKitAndSurvivesAReload()
	{
		string file = Path.Combine(_dir, "PlayerPrefs.txt");
		PlayerPrefs.path = file;
		SaveData.Init();

		Assert.Equal(1, SaveData.GetItemLevel(1001));
		Assert.Equal(1001, SaveData.GetWeaponSlot(1));
		Assert.Equal(4001, SaveData.GetArmorSlot());
		Assert.Equal(2001, SaveData.GetCastleSlot());
		Assert.Equal(0, SaveData.GetWeaponSlot(2));
		Assert.Equal(0, SaveData.GetGold());
		Assert.Equal(1, SaveData.GetCurStage());
		Assert.True(SaveData.GetBgmEnabled());
		Assert.True(SaveData.GetItemNew(1, 1002));
		Assert.False(SaveData.GetTutorialFinished(1));

		SaveData.SetWeaponSlot(1, 1005);
		SaveData.SetGold(1234);
		SaveData.SetCash(56);
		SaveData.SetCurStage(7);
		SaveData.SetBgmEnabled(false);
		SaveData.SetItemNew(1, 1002, false);
		SaveData.SetTutorialFinished(1, true);
		SaveData.SetUpgradeLevel(1001, "STRIKE_POWER", 3);

		PlayerPrefs.path = file; // re-reads the file, as a restart would
		SaveData.Init(); // already initialised: keeps what was saved
		Assert.Equal(1005, SaveData.GetWeaponSlot(1));
		Assert.Equal(1234, SaveData.GetGold());
		Assert.Equal(56, SaveData.GetCash());
		Assert.Equal(7, SaveData.GetCurStage());
		Assert.False(SaveData.GetBgmEnabled());
		Assert.False(SaveData.GetItemNew(1, 1002));
		Assert.True(SaveData.GetTutorialFinished(1));
		Assert.Equal(3, SaveData.GetUpgradeLevel(1001, "STRIKE_POWER"));
		Assert.Equal(0, SaveData.GetUpgradeLevel(1001, "KNOCKBACK"));
	}

	class LoggedState : AppState
	{
		readonly List<string> _log;
		public float seenBegin, seenEnd;
		public LoggedState(GameManager.AppStateID id, List<string> log) : base(id) { _log = log; }
		public override void OnEnterState() { _log.Add("enter " + ID); seenBegin = stateBeginTime; }
		public override void OnLeaveState() { base.OnLeaveState(); _log.Add("leave " + ID); seenEnd = stateEndTime; }
	}

	[Fact]
	public void AppStateChangeLeavesTheOldStateBeforeEnteringTheNew()
	{
		var go = new GameObject("GameManager");
		go.active = false; // no Awake: only the app state machine is wanted
		GameManager._instance = go.AddComponent<GameManager>();
		StateMachine<GameManager.AppStateID> machine = GameManager._instance.appStateMachine;
		var log = new List<string>();
		var title = (LoggedState)machine.AddState(new LoggedState(GameManager.AppStateID.TITLE, log));
		var menu = (LoggedState)machine.AddState(new LoggedState(GameManager.AppStateID.MAINMENU, log));
		title.SetStateChangeByInput(0, menu);
		menu.SetStateChangeByInput(25, title);

		Runtime.Step();
		float t0 = Time.time;
		machine.ChangeStateByID(GameManager.AppStateID.TITLE);
		Runtime.Step();
		float t1 = Time.time;
		machine.Input(0);
		machine.Input(1); // unmapped: stays
		machine.Input(40); // beyond the table: stays
		Assert.Equal(GameManager.AppStateID.MAINMENU, machine.GetCurStateID());
		Runtime.Step();
		float t2 = Time.time;
		machine.Input(25);

		Assert.Equal(new[] { "enter TITLE", "leave TITLE", "enter MAINMENU", "leave MAINMENU", "enter TITLE" }, log);
		Assert.Equal(GameManager.AppStateID.TITLE, machine.GetCurStateID());
		// Hooks run before the times are stamped: entering again still sees the previous entry time.
		Assert.True(0f < t0 && t0 < t1 && t1 < t2);
		Assert.Equal(t0, title.seenBegin);
		Assert.Equal(0f, menu.seenEnd);
		Assert.Equal(t2, title.stateBeginTime);
		Assert.Equal(t1, title.stateEndTime);
		Assert.Equal(t1, menu.stateBeginTime);
		Assert.Equal(t2, menu.stateEndTime);
	}
}
