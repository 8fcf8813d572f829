// G17 (in-app purchases) through the game's own scenes against the stand-in servers, then its branches: the
// server refusing the buy request, the store answering cancelled, and a paid purchase (the billing stand-in
// switched to paid here, in the tests alone) credited through the server.
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class IapTests
{
	// Taps a pack: the wait popup until the sequence ends; the device's account on the server.
	static RalratiaServer.Account Buy(Game game, StandIns servers, string pack)
	{
		game.Tap(pack);
		Assert.Equal("Please wait", game.PopupTitle);
		game.Until(() => !game.PopupShown || !game.PopupTitle.StartsWith("Please wait"));
		return servers.Ralratia.GetAccount(SystemInfo2.uuid);
	}

	// G17: the shop's gold button opens the gold page; a pack is asked of the server, the store answers it
	// unpaid (failed), the failure is reported and recorded, nothing is granted; Close is the shop again. The
	// "not enough gold" popup's button opens the page too, its switch the stars page; a stars pack likewise;
	// the back key is the shop again.
	[Fact]
	public void G17_PacksAreReportedUnpaidAndGrantNothing()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			game.EnterShop(2);
			game.Tap("ShopGoldIap");
			Assert.Equal("IapGoldPanel", game.Panel);
			Runtime.Step();
			Assert.Equal("Gold 1000", game.Text("IapGoldGold"));
			Assert.Equal("1000 gold  $1", game.Text("UIPanelManager/IapGoldPanel/IapGoldPack1/Art"));
			RalratiaServer.Account account = Buy(game, servers, "IapGoldPack1");
			Assert.False(game.PopupShown);
			var result = account.Results.Values.Single();
			Assert.Equal(new[] { 0, 2 }, new[] { (int)result.result, result.errCode });
			Assert.Empty(account.OpenBuys);
			Assert.Equal(new[] { 10, 1000, 0 }, account.Cash);
			Assert.Equal(1000, SaveData.GetGold());
			game.Tap("IapGoldClose");
			Assert.Equal("ShopPanel", game.Panel);

			game.Tap("ShopTabArmor");
			game.Tap("ShopItem4003");
			game.Tap("ShopBuy");
			game.Tap("PopupGotoIapGold");
			Assert.Equal("IapGoldPanel", game.Panel);
			game.Tap("IapGoldToCash");
			Assert.Equal("IapCashPanel", game.Panel);
			Assert.Equal("60 stars  $5", game.Text("UIPanelManager/IapCashPanel/IapCashPack2/Art"));
			Buy(game, servers, "IapCashPack2");
			Assert.False(game.PopupShown);
			Assert.Equal(2, account.Results.Count);
			Assert.Equal(new[] { 10, 1000, 0 }, account.Cash);
			Assert.Equal(10, SaveData.GetCash());
			Assert.Equal("Stars 10", game.Text("IapCashCash"));
			game.Back();
			Assert.Equal("ShopPanel", game.Panel);
		}
	}

	// The server refuses to open a buy of nothing (a pack the settings lack): the error popup, the store is
	// never asked, nothing is recorded or granted.
	[Fact]
	public void ServerRefusingTheBuyShowsTheErrorAndAsksNoStore()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			game.EnterShop(2);
			game.Tap("ShopGoldIap");
			GameObject.Find("IapGoldPanel").GetComponent<IapUIGroup>()._iapButtons[0]._iapId = "gold9";
			RalratiaServer.Account account = Buy(game, servers, "IapGoldPack1");
			Assert.Equal("Network error", game.PopupTitle);
			Assert.True(game.Visible("PopupYes") && game.Visible("PopupNo"));
			Assert.DoesNotContain(game.Log, line => line.StartsWith("GoogleIAB.queryInventory"));
			Assert.Empty(account.OpenBuys);
			Assert.Empty(account.Results);
			Assert.Equal(1000, SaveData.GetGold());
		}
	}

	// The buyer leaves the store's payment sheet: reported as cancelled (errCode 1), nothing granted.
	[Fact]
	public void StoreCancelledIsReportedAsCancelled()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			game.EnterShop(2);
			GoogleIAB.unpaidResponse = GoogleIAB.BILLING_RESPONSE_RESULT_USER_CANCELED;
			try
			{
				game.Tap("ShopCashIap");
				RalratiaServer.Account account = Buy(game, servers, "IapCashPack1");
				Assert.False(game.PopupShown);
				var result = account.Results.Values.Single();
				Assert.Equal(new[] { 0, 1 }, new[] { (int)result.result, result.errCode });
				Assert.Equal(new[] { 10, 1000, 0 }, account.Cash);
				Assert.Equal(10, SaveData.GetCash());
			}
			finally
			{
				GoogleIAB.unpaidResponse = GoogleIAB.BILLING_RESPONSE_RESULT_ERROR;
			}
		}
	}

	// Paid (set here): the server credits the pack and the game shows it.
	[Fact]
	public void PaidPackIsCreditedThroughTheServer()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			game.EnterShop(2);
			GoogleIAB.paidSkus.Add("star_10");
			try
			{
				game.Tap("ShopCashIap");
				RalratiaServer.Account account = Buy(game, servers, "IapCashPack1");
				Assert.Equal("Stars purchased", game.PopupTitle);
				Assert.Equal("You received 10 stars.", game.PopupMessage);
				Assert.Equal(1, account.Results.Values.Single().result);
				Assert.Equal(new[] { 20, 1000, 0 }, account.Cash);
				Assert.Equal(20, SaveData.GetCash());
				Assert.Equal(0, PlayerPrefsX.GetInt("RALRATIA_BUY_SEQ", -1));
			}
			finally
			{
				GoogleIAB.paidSkus.Remove("star_10");
			}
		}
	}
}
