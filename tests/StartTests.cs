// The start and the jobs G1-G3, G6, G8 through the game's own scenes (Scenes), and L4 (RankingHandler).
using System.Linq;
using Assets.Scripts;
using Servers;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class StartTests
{
	// G1: CheckARM -> LoadingScene -> Main, TITLE with the wait popup; a notice server that never
	// answers: the popup closes at the 10 s timeout. No setting is missing and nothing throws.
	[Fact]
	public void G1_LaunchShowsTitleWithWaitPopupUntilNoticeTimeout()
	{
		using (var game = new Game())
		using (new SilentNotice())
		{
			game.Start();
			Assert.Equal("Main", Application.loadedLevelName);
			Assert.Equal("TitlePanel", game.Panel);
			Assert.True(game.PopupShown);
			Assert.Equal("Please wait", game.PopupTitle);
			Assert.True(game.Visible("TitleOK"));

			game.Wait(9);
			Assert.True(game.PopupShown);
			game.Wait(2);
			Assert.False(game.PopupShown);
			Assert.Contains("Notice timeout!", game.Log);
			Assert.DoesNotContain(game.Log, line => line.StartsWith("Error"));
		}
	}

	[Fact]
	public void NoticeWithMessageShowsItsPopupUntilClosed()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			servers.Web.NoticeTitle = "POPUP_TITLE_LASTSTAGE_NOTICE";
			servers.Web.NoticeMsg = "POPUP_MESSAGE_LASTSTAGE_NOTICE";
			game.Start();
			game.Until(() => "Notice" == game.PopupTitle);
			Assert.StartsWith("You have reached the last stage.", game.PopupMessage);
			Assert.True(game.Visible("PopupClose"));
			Assert.False(game.Visible("PopupYes"));

			game.Tap("PopupClose");
			Assert.False(game.PopupShown);
			Assert.Equal(GameManager.AppStateID.TITLE, game.State);
		}
	}

	// An answer without a message, and no notice server at all: the wait popup just closes.
	[Fact]
	public void NoticeWithoutMessageOrServerClosesWaitPopup()
	{
		using (var game = new Game())
		{
			using (new StandIns())
			{
				game.Start();
				game.Until(() => !game.PopupShown);
			}
			game.Start();
			game.Until(() => !game.PopupShown);
			Assert.Equal("TitlePanel", game.Panel);
		}
	}

	// G2 (and the start of G4: the server's stars taken, so no starting grant): MAINMENU with the version text.
	[Fact]
	public void G2_TitleOkBringsInMainmenuWithVersion()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			servers.Ralratia.GetAccount(RalratiaServer.AnyDevice).Cash[0] = 5;
			game.Start();
			game.Tap("TitleOK");
			Assert.Equal(GameManager.AppStateID.MAINMENU, game.State);
			Assert.Equal("MainmenuPanel", game.Panel);
			Assert.Equal("Version 1.0.0", game.Text("MainVersion"));
			Assert.Equal("Please wait", game.PopupTitle);

			game.Until(() => !game.PopupShown);
			Assert.Equal(5, SaveData.GetCash());
		}
	}

	// G3 on TITLE: the back key asks; while the forced popup is up the back key does nothing; No stays.
	[Fact]
	public void G3_BackOnTitleAsksToQuitAndNoStays()
	{
		using (var game = new Game())
		{
			game.Start();
			game.Until(() => !game.PopupShown);
			game.Back();
			Assert.Equal("Quit", game.PopupTitle);
			Assert.Equal("Do you want to quit the game?", game.PopupMessage);
			Assert.True(game.Visible("PopupYes") && game.Visible("PopupNo"));
			Assert.False(game.Visible("PopupClose"));

			game.Back();
			Assert.True(game.PopupShown);
			game.Tap("PopupNo");
			Assert.False(game.PopupShown);
			Assert.Equal(GameManager.AppStateID.TITLE, game.State);
			Assert.False(Application.hasQuit);
		}
	}

	[Fact]
	public void G3_BackOnMainmenuAndYesQuits()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.Start();
			game.ToMainmenu();
			game.Back();
			Assert.Equal("Quit", game.PopupTitle);
			game.Tap("PopupYes");
			Assert.True(Application.hasQuit);
		}
	}

	// G6: the toggles change and are saved, the sound follows; push snaps back (no push service
	// here); after a restart the sound and the toggles are as left.
	[Fact]
	public void G6_OptionsToggleAndAreKeptAfterRestart()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.Start();
			game.ToMainmenu();
			game.Tap("MainOption");
			Assert.Equal("OptionPanel", game.Panel);
			Assert.Equal(0, Toggle("OptionBGM"));
			Assert.Equal(1f, Volume("BGM"));

			game.Tap("OptionBGM");
			game.Tap("OptionVibrate");
			game.Tap("OptionPush");
			Assert.Equal(1, Toggle("OptionBGM"));
			Assert.Equal(0, Toggle("OptionSFX"));
			Assert.Equal(1, Toggle("OptionVibrate"));
			Assert.Equal(0, Toggle("OptionPush"));
			Assert.Equal(0f, Volume("BGM"));
			Assert.Equal(1f, Volume("SFX"));
			game.Tap("OptionBack");
			Assert.Equal(GameManager.AppStateID.MAINMENU, game.State);

			game.Start();
			Assert.Equal(0f, Volume("BGM"));
			game.ToMainmenu();
			game.Tap("MainOption");
			Assert.Equal(1, Toggle("OptionBGM"));
			Assert.Equal(1, Toggle("OptionVibrate"));
			game.Tap("OptionSFX");
			Assert.Equal(0f, Volume("SFX"));
			game.Back();
			Assert.Equal("MainmenuPanel", game.Panel);
		}
	}

	static int Toggle(string name)
	{
		return GameObject.Find(name).GetComponent<UIStateToggleBtn>().StateNum;
	}

	static float Volume(string name)
	{
		return GameObject.Find(name).GetComponent<AudioSource>().volume;
	}

	// G8: versions and the device uuid (kept in the saved data); back to MAINMENU.
	[Fact]
	public void G8_CreditsShowVersionsAndUuid()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.Start();
			game.ToMainmenu();
			game.Tap("MainCredit");
			Assert.Equal("CreditPanel", game.Panel);
			Assert.Equal("Version 1.0.0", game.Text("CreditVersion"));
			Assert.Equal("Build 1", game.Text("CreditBuild"));
			Assert.Matches("^Device ID: 00000000-0000-0000-0000-00000000[0-9]{4}$", game.Text("CreditUuid"));
			Assert.EndsWith(PlayerPrefsX.GetString("VIRTUAL_UUID"), game.Text("CreditUuid"));
			game.Tap("CreditBack");
			Assert.Equal("MainmenuPanel", game.Panel);
		}
	}

	// With the Ralratia server down the first sync ends in the error popup: Yes tries again, No quits.
	[Fact]
	public void MainmenuSyncWithServerDownOffersRetryOrQuit()
	{
		using (var game = new Game())
		{
			game.Start();
			game.Tap("TitleOK");
			game.Until(() => "Network error" == game.PopupTitle);
			Assert.True(game.Visible("PopupYes") && game.Visible("PopupNo"));
			game.Tap("PopupYes");
			Assert.Equal("Please wait", game.PopupTitle);
			game.Until(() => "Network error" == game.PopupTitle);
			game.Tap("PopupNo");
			Assert.True(Application.hasQuit);
		}
	}

	// L4: the key indexes are drawn from 0..998 but the key table holds one (hidden) entry, so a
	// request is dropped unless both draws are 0 (p = 1/998001; seed 1246929 draws 0, 0). Then the
	// request goes out and the server's ranking XML is parsed.
	[Fact]
	public void L4_RankingRequestNeedsKeyIndexZero()
	{
		using (var game = new Game())
		using (var server = new HttpPeer(body => "<RankListRoot MyStage=\"12\" MyRank=\"3\"><RankList><RankInfo><Name>Ann</Name><Stage>12</Stage><Rank>1</Rank><UserInfo>x</UserInfo></RankInfo></RankList></RankListRoot>"))
		{
			Runtime.Reset();
			Runtime.BuildScene(() => new GameObject("WWW2Manager").AddComponent<WWW2Manager>());
			var ranking = new RankingHandler();
			ranking.Request("id", "Ann", 12, "x");
			Assert.Contains("Request Failed, Url is null or empty", game.Log);

			ranking.Url = server.Url;
			UnityEngine.Random.seed = 1;
			ranking.Request("id", "Ann", 12, "x");
			Assert.Contains("Encrypt Failed, message : Index was outside the bounds of the array.", game.Log);

			UnityEngine.Random.seed = 1246929;
			ranking.Request("id", "Ann", 12, "x");
			ranking.Request("id", "Ann", 12, "x");
			Assert.Contains("Request Failed, Prev Request is not end", game.Log);
			game.Until(() =>
			{
				ranking.Update();
				return null != ranking.RankListRoot;
			});
			Assert.Equal(3, ranking.RankListRoot.MyRank);
			Assert.Equal("Ann", ranking.RankListRoot.RankList.Single().Name);
		}
	}
}
