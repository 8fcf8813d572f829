// The jobs against the stand-in servers (stubs/Servers, in-process): the first main-menu sync (G4),
// the attendance stamp (G5), analytics (G24), and the servers' refusals.
using System;
using System.Threading;
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class SyncTests
{
	// G4 on a first run: wait popup, the starting gold and cash of the settings granted, the two gifts
	// queued for the device one popup each, then the hidden attendance check (no event: quiet). The
	// next start finds the money kept, no gifts, and grants nothing again.
	[Fact]
	public void G4_FirstSyncGrantsStartingMoneyAndQueuedGifts()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			game.Start();
			servers.Ralratia.QueueGift(SystemInfo2.uuid, 0, 5);
			servers.Ralratia.QueueGift(SystemInfo2.uuid, 1, 300);
			game.Tap("TitleOK");
			Assert.Equal("Please wait", game.PopupTitle);
			game.Until(() => "Gift" == game.PopupTitle);
			Assert.Equal("You received 5 stars.", game.PopupMessage);
			Assert.Equal(1000, SaveData.GetGold());
			Assert.Equal(15, SaveData.GetCash());
			game.Tap("PopupClose");
			Assert.Equal("You received 300 gold.", game.PopupMessage);
			Assert.Equal(1300, SaveData.GetGold());
			game.Tap("PopupClose");
			game.Until(() => !game.PopupShown);
			Assert.True(servers.Web.Attendances.ContainsKey(SystemInfo2.uuid));
			Assert.Equal(new[] { 15, 1300, 0 }, servers.Ralratia.GetAccount(SystemInfo2.uuid).Cash);

			game.Start();
			game.ToMainmenu();
			Assert.Equal(1300, SaveData.GetGold());
			Assert.Equal(15, SaveData.GetCash());
		}
	}

	// The sync up to the event popup, closed: the stamp board.
	static void OpenBoard(Game game)
	{
		game.Start();
		game.Tap("TitleOK");
		game.Until(() => "Daily stamp event" == game.PopupTitle);
		game.Tap("PopupClose");
		game.Until(() => "StampPanel" == game.Panel);
	}

	// G5: the board (seven days with rewards, today's mark, the period); OK attends: the day's gold,
	// its popup, the board refreshed with the stamp and the countdown; the back key to MAINMENU.
	[Fact]
	public void G5_StampBoardAttendGrantsTheDaysReward()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			servers.Web.Event = new WebServer.StampEvent();
			OpenBoard(game);
			Assert.Equal(new[] { "+100", "+200", "+1", "+300", "+400", "+2", "+500" }, Enumerable.Range(1, 7).Select(i => game.Text("Reward" + i)));
			Assert.True(game.Visible("Today1") && !game.Visible("Today2") && !game.Visible("Stamped1") && !game.Visible("StampNextIn"));
			Assert.Equal(string.Format("Event period: {0:yyyy-MM-dd} 00:00:00 to {1:yyyy-MM-dd} 00:00:00", DateTime.Today, DateTime.Today.AddDays(7)), game.Text("StampPeriod"));

			game.Tap("StampOK");
			game.Until(() => "Stamp reward" == game.PopupTitle);
			Assert.Equal("You received 100 gold.", game.PopupMessage);
			Assert.Equal(1100, SaveData.GetGold());
			game.Tap("PopupClose");
			game.Until(() => game.Visible("Stamped1"));
			Assert.False(game.Visible("StampOK"));
			Assert.Matches("^Next stamp in [0-9]{2}:[0-9]{2}:[0-9]{2}$", game.Text("StampNextIn"));
			Assert.Equal(1, servers.Web.Attendances[SystemInfo2.uuid].Count);

			game.Back();
			Assert.Equal("MainmenuPanel", game.Panel);
		}
	}

	// The stamp server down when OK is tapped: the failure popup, the day not counted, no second popup
	// when the request's timeout would have run out; with the server back, the board opened again from
	// the main menu attends day 1.
	[Fact]
	public void StampAttendWithTheServerDownCanBeRetried()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			servers.Web.Event = new WebServer.StampEvent();
			OpenBoard(game);
			servers.Web.Stop();
			game.Tap("StampOK");
			game.Until(() => "Stamp event" == game.PopupTitle);
			Assert.Equal(0, WeekEventService.instance._userAttendCount);
			game.Tap("PopupClose");
			game.Wait(5001 * Runtime.StepSeconds);
			Assert.False(game.PopupShown);
			Assert.Equal("StampPanel", game.Panel);

			game.Tap("StampClose");
			servers.Web.Start(19380);
			game.Tap("MainStamp");
			game.Until(() => "Daily stamp event" == game.PopupTitle);
			game.Tap("PopupClose");
			game.Until(() => game.Visible("StampOK"));
			game.Tap("StampOK");
			game.Until(() => "Stamp reward" == game.PopupTitle);
			Assert.Equal(1, servers.Web.Attendances[SystemInfo2.uuid].Count);
			Assert.Equal(1, WeekEventService.instance._userAttendCount);
		}
	}

	// A cash day goes through the Ralratia server. A second attend on the same day (the device's clock
	// a day ahead brings OK back) is refused by the stamp server (NOT_YET) and shown; nothing granted.
	[Fact]
	public void StampCashThroughServerAndSecondAttendRefused()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			servers.Web.Event = new WebServer.StampEvent();
			servers.Web.Event.Items[0] = "C3";
			OpenBoard(game);
			game.Tap("StampOK");
			game.Until(() => "Stamp reward" == game.PopupTitle);
			Assert.Equal("You received 3 stars.", game.PopupMessage);
			Assert.Equal(13, SaveData.GetCash());
			Assert.Equal(13, servers.Ralratia.GetAccount(SystemInfo2.uuid).Cash[0]);
			game.Tap("PopupClose");
			game.Until(() => game.Visible("Stamped1"));

			NetDateTime.NetTimeSpan = TimeSpan.FromDays(-1);
			game.Wait(0.1f);
			Assert.True(game.Visible("Today2"));
			game.Tap("StampOK");
			game.Until(() => "Stamp event" == game.PopupTitle);
			NetDateTime.NetTimeSpan = TimeSpan.Zero;
			Assert.Equal(1, servers.Web.Attendances[SystemInfo2.uuid].Count);
			Assert.Equal(1, WeekEventService.instance._userAttendCount);
			Assert.Equal(13, SaveData.GetCash());
			game.Tap("PopupClose");
			game.Tap("StampClose");
			Assert.Equal(GameManager.AppStateID.MAINMENU, game.State);
		}
	}

	// No event (NOT_EVENT): the check goes on quietly, the main menu's stamp button shows that there is
	// none. All seven stamps taken (FULL): the card complete, then the board all stamped without OK.
	[Fact]
	public void StampServerNoEventAndFullAnswers()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			game.Start();
			game.ToMainmenu();
			game.Tap("MainStamp");
			game.Until(() => "There is no stamp event now." == game.PopupMessage);
			game.Tap("PopupClose");

			servers.Web.Event = new WebServer.StampEvent();
			servers.Web.Attendances[SystemInfo2.uuid].Count = 7;
			game.Tap("MainStamp");
			game.Until(() => "Stamp card complete" == game.PopupTitle);
			game.Tap("PopupClose");
			game.Until(() => "StampPanel" == game.Panel);
			Assert.True(Enumerable.Range(1, 7).All(i => game.Visible("Stamped" + i)) && game.Visible("Today7"));
			Assert.False(game.Visible("StampOK"));
		}
	}

	// The Ralratia server refuses a cash decrease below zero (5 stars spent, 2 left on the server):
	// the error popup, the cash unchanged; Yes with the server down: the error popup again.
	[Fact]
	public void CashDecreaseRefusedBelowZeroOrServerDown()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			servers.Ralratia.GetAccount(RalratiaServer.AnyDevice).Cash[0] = 5;
			game.Start();
			game.ToMainmenu();
			servers.Ralratia.GetAccount(SystemInfo2.uuid).Cash[0] = 2;
			UpdateVCSeq._instance.Begin(0, string.Empty, -5, "BUY_ITEM");
			game.Until(() => "Network error" == game.PopupTitle);
			Assert.Equal(5, SaveData.GetCash());
			Assert.Equal(2, servers.Ralratia.GetAccount(SystemInfo2.uuid).Cash[0]);

			servers.Ralratia.Stop();
			game.Tap("PopupYes");
			Assert.Equal("Please wait", game.PopupTitle);
			game.Until(() => "Network error" == game.PopupTitle);
			Assert.Equal(5, SaveData.GetCash());
		}
	}

	// The server gone between the first sync's CONNECT and the starting grant: the error popup; Yes, with
	// the server back, grants the gold once.
	[Fact]
	public void StartingGrantRetriedAfterServerLossGrantsGoldOnce()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			game.Start();
			game.Tap("TitleOK");
			game.Until(() => UpdateVCSeq.State.Connecting == UpdateVCSeq._instance._curState);
			servers.Ralratia.Stop();
			game.Until(() => "Network error" == game.PopupTitle);
			servers.Ralratia.Start(19300);
			// A player reads the popup first: the closed session's last events arrive before Yes.
			Thread.Sleep(500);
			game.Wait(0.1f);
			game.Tap("PopupYes");
			game.Until(() => !game.PopupShown);
			Assert.Equal(1000, SaveData.GetGold());
			Assert.Equal(10, SaveData.GetCash());
		}
	}

	// G24: Tapjoy and Flurry started at launch; the CLIENT_LAUNCH event goes out 10 s later in a Colog
	// batch, which the stand-in decrypts and answers "1": the batch is then dropped from the saved data.
	[Fact]
	public void G24_CologBatchDeliveredAndPluginsStarted()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			game.Start();
			Assert.Equal("TAPJOY_APP_ID", TapjoyAndroid.appId);
			Assert.Equal("FLURRY_API_KEY", FlurryAndroid.sessionApiKey);
			game.Wait(10.5f);
			Assert.True(PlayerPrefs.HasKey("COCOLOG_SENDING"));
			game.Until(() => !PlayerPrefs.HasKey("COCOLOG_SENDING"));
			Assert.Contains(servers.Web.CologBatches, batch => null != batch && batch.Contains("\"EVENT\":\"CLIENT_LAUNCH\"") && batch.Contains(SystemInfo2.uuid));
		}
	}
}
