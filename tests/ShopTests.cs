// The shop's jobs (G7, G9-G16, G23) through the game's own scenes (Scenes), then the rules that buying and
// upgrading rest on: what can be bought, gold or stars, upgrade limits, the castle's steps, a full slot row.
using UnityEngine;
using Xunit;

[Collection("Game")]
public class ShopTests
{
	static ShopUIGroup Shop { get { return ShopUIGroup._instance; } }

	static void OwnWeapon(int id, int slot)
	{
		SaveData.SetItemLevel(id, 1);
		SaveData.SetWeaponSlot(slot, id);
	}

	// Buy or upgrade, Yes, and the effects' time.
	static void Confirm(Game game, string button)
	{
		game.Tap(button);
		game.Tap("PopupYes");
		game.Wait(1.2f);
	}

	// An upgrade row's value ("base" or "base (+gain)") and its price.
	static string Row(int row)
	{
		ShopUpgradeGroup group = Shop._upgradeGroups[row - 1];
		return (0f == group._addValueSTH.transform.localScale.x ? group._curValueSTH : group._addValueSTH).lastString;
	}

	static string RowPrice(int row)
	{
		ShopUpgradeGroup group = Shop._upgradeGroups[row - 1];
		return (0f == group._goldRoot.localScale.x ? group._cashSTH : group._goldSTH).lastString;
	}

	// A list item's mark (equipped, locked, for sale...) is shown.
	static bool Marked(int id, string mark)
	{
		ShopListItemHelper item = ShopListItemHelper._instances.Find(i => id == i._iteminfo._id);
		return 0f != item.transform.Find(mark).localScale.x;
	}

	static int ServerCash(StandIns servers)
	{
		return servers.Ralratia.Accounts[PlayerPrefsX.GetString("VIRTUAL_UUID")].Cash[0];
	}

	// G9: stage 1: the intro cutscene (on the cutscene camera) and Skip, then the stage loads; later stages
	// go to the shop (EnterShop).
	[Fact]
	public void G9_StartPlaysSkippableIntroThenStageLoading()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.Start();
			game.ToMainmenu();
			game.Tap("MainStart");
			Assert.Equal(GameManager.AppStateID.OP_SCENE, game.State);
			Assert.Equal("OpScenePanel", game.Panel);
			Assert.Single(CutsceneRoot._instances);
			Assert.True(GameCamera._instance._cutsceneCamera.enabled);
			Assert.False(GameCamera._instance._mobCamera.enabled);
			game.Wait(0.1f);
			Assert.True(game.Visible("OpSceneShot1"));
			game.Wait(3.5f);
			Assert.False(game.Visible("OpSceneShot1"));
			Assert.True(game.Visible("OpSceneShot2"));

			game.Tap("OpSceneSkip");
			Assert.Equal(GameManager.AppStateID.STAGE_LOADING, game.State);
			Assert.Equal("StageLoadingPanel", game.Panel);
			Assert.Empty(CutsceneRoot._instances);
			Assert.True(GameCamera._instance._mobCamera.enabled);
		}
	}

	// G10: the counters; each tab brings in its list (the others are moved away) and its first item's
	// info; an item of the list shows its own info and price.
	[Fact]
	public void G10_ShopShowsCountersCategoriesAndItemInfo()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.EnterShop(2);
			Assert.Equal("Gold 1000", game.Text("ShopGold"));
			Assert.Equal("Stars 10", game.Text("ShopCash"));
			Assert.Equal("Stage 2", game.Text("ShopStage"));
			Assert.Equal(4, Shop._weaponItemList.Count);
			Assert.Equal(Vector3.zero, Shop._weaponItemList.transform.localPosition);
			Assert.Equal("Musket", game.Text("ShopItemName"));
			Assert.Equal("5 damage", Row(1));
			Assert.Equal("100 gold", RowPrice(1));
			Assert.Equal("2 stars", RowPrice(2));
			Assert.True(game.Visible("ShopWeaponSlot1"));
			Assert.False(game.Visible("ShopBuy"));

			game.Tap("ShopItem1004");
			Assert.Equal("Hunting rifle", game.Text("ShopItemName"));
			Assert.Equal("300 gold", game.Text("ShopBuyGold"));
			Assert.False(game.Visible("ShopBuyCash"));
			Assert.False(game.Visible("ShopUpgrade1Button"));

			game.Tap("ShopTabCastle");
			Assert.Equal("Wooden fort", game.Text("ShopCastleStepName"));
			Assert.Equal("Castle level 1", game.Text("ShopCastleLevel"));
			Assert.Equal("1000 castle HP", Row(1));
			Assert.False(game.Visible("ShopWeaponSlot1"));

			game.Tap("ShopTabMagic");
			Assert.Equal(Vector3.zero, Shop._consumeItemList.transform.localPosition);
			Assert.NotEqual(Vector3.zero, Shop._weaponItemList.transform.localPosition);
			Assert.Equal("Frost bomb", game.Text("ShopItemName"));
			Assert.True(game.Visible("ShopMagicUnlock"));
			game.Tap("ShopItem3002");
			Assert.Equal("Unlocks at stage 3", game.Text("ShopMagicRequiredStage"));

			game.Tap("ShopTabArmor");
			Assert.Equal("Leather armor", game.Text("ShopItemName"));
			Assert.Equal("Light armor for the cannoneer.", game.Text("ShopArmorDesc"));
			Assert.Equal("1100 castle HP", game.Text("ShopArmorTotal1"));
			Assert.False(Shop._armorEquipButton.controlIsEnabled);
		}
	}

	// G11: a gold price is paid at once and the armor is worn; a star price goes through the server and the
	// weapon fills the first free slot; more than the gold in hand: the popup offers the gold IAP page.
	[Fact]
	public void G11_BuyForGoldOrStarsElseOfferIap()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			game.EnterShop(2, false, () => OwnWeapon(1002, 2));
			game.Tap("ShopTabArmor");
			game.Tap("ShopItem4002");
			game.Tap("ShopBuy");
			Assert.Equal("Buy the Chain mail?", game.PopupMessage);
			game.Tap("PopupYes");
			Assert.Equal(400, SaveData.GetGold());
			game.Wait(0.6f);
			Assert.Equal(1, SaveData.GetItemLevel(4002));
			Assert.Equal(4002, SaveData.GetArmorSlot());
			Assert.Same(Resources.Load("Armor/4002", typeof(Texture2D)), Armor._instance._renderer.sharedMaterial.mainTexture);

			game.Tap("ShopTabWeapon");
			game.Tap("ShopItem1003");
			Assert.Equal("5 stars", game.Text("ShopBuyCash"));
			game.Tap("ShopBuy");
			game.Tap("PopupYes");
			game.Until(() => 1 == SaveData.GetItemLevel(1003) && !UIManager.instance.blockInput);
			Assert.Equal(5, SaveData.GetCash());
			Assert.Equal(5, ServerCash(servers));
			Assert.Equal(400, SaveData.GetGold());
			Assert.Equal(1003, SaveData.GetWeaponSlot(3));

			game.Tap("ShopTabArmor");
			game.Tap("ShopItem4003");
			game.Tap("ShopBuy");
			Assert.Equal("Not enough gold", game.PopupTitle);
			Assert.True(game.Visible("PopupGotoIapGold"));
			game.Tap("PopupClose");
			Assert.Equal(0, SaveData.GetItemLevel(4003));
		}
	}

	// G12: before stage 3 an upgrade is refused with a popup; from stage 3 its gold is paid, the level and
	// value rise and the next price shows; the castle's second upgrade (level 3) turns the fort into a castle.
	[Fact]
	public void G12_UpgradeFromStage3RaisesLevelAndCastleStep()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.EnterShop(2);
			game.Tap("ShopUpgrade1Button");
			Assert.Equal("Upgrades unlock at stage 3.", game.PopupMessage);
			game.Tap("PopupClose");

			game.EnterShop(3);
			game.Tap("ShopUpgrade1Button");
			Assert.Equal("Upgrade the damage?", game.PopupMessage);
			game.Tap("PopupYes");
			game.Wait(0.6f);
			Assert.Equal(900, SaveData.GetGold());
			Assert.Equal(1, SaveData.GetUpgradeLevel(1001, "WEAPON_STRIKE_POWER"));
			Assert.Equal("5 damage (+1 damage)", Row(1));
			Assert.Equal("290 gold", RowPrice(1));

			game.Tap("ShopTabCastle");
			Confirm(game, "ShopUpgrade1Button");
			Assert.Equal("Castle level 2", game.Text("ShopCastleLevel"));
			Assert.Equal("Wooden fort", game.Text("ShopCastleStepName"));
			Confirm(game, "ShopUpgrade1Button");
			Assert.Equal("Castle level 3", game.Text("ShopCastleLevel"));
			Assert.Equal("Wooden castle", game.Text("ShopCastleStepName"));
			Assert.Equal("1000 castle HP (+200 castle HP)", Row(1));
			Assert.Equal(700, SaveData.GetGold());
		}
	}

	// G13: a weapon moves between slots (never in two); magic into a slot; each rule refused with a popup
	// once: a weapon not owned, a magic of a later stage, a magic exclusive of one in another slot; an owned
	// armor worn by Wear.
	[Fact]
	public void G13_EquipWeaponsMagicAndArmorRefusingByTheRules()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.EnterShop(2, false, () => { OwnWeapon(1002, 2); SaveData.SetItemLevel(4002, 1); });
			game.Tap("ShopItem1002");
			game.Tap("ShopWeaponSlot3");
			game.Wait(0.4f);
			Assert.Equal(new[] { 1001, 0, 1002 }, new[] { SaveData.GetWeaponSlot(1), SaveData.GetWeaponSlot(2), SaveData.GetWeaponSlot(3) });
			game.Tap("ShopItem1004");
			game.Tap("ShopWeaponSlot2");
			Assert.Equal("Buy the item before putting it in a slot.", game.PopupMessage);
			game.Tap("PopupClose");

			game.Tap("ShopTabMagic");
			game.Tap("ShopMagicSlot1");
			game.Wait(0.4f);
			Assert.Equal(3001, SaveData.GetConsumeSlot(1));
			game.Tap("ShopItem3002");
			game.Tap("ShopMagicSlot2");
			Assert.Equal("This magic unlocks at a later stage.", game.PopupMessage);
			game.Tap("PopupClose");

			game.Tap("ShopTabArmor");
			game.Tap("ShopItem4002");
			game.Tap("ShopArmorEquip");
			Assert.Equal(4002, SaveData.GetArmorSlot());
			Assert.False(Shop._armorEquipButton.controlIsEnabled);

			game.EnterShop(3);
			game.Tap("ShopTabMagic");
			game.Tap("ShopItem3002");
			game.Tap("ShopMagicSlot2");
			Assert.Equal("Not together", game.PopupTitle);
			game.Tap("PopupClose");
			Assert.Equal(0, SaveData.GetConsumeSlot(2));
		}
	}

	// G14: the help buttons open their pages; Next and Prev go round the seven; Close and the back key
	// return to the shop.
	[Fact]
	public void G14_HelpPagesTurnAndClose()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.EnterShop(2);
			game.Tap("ShopHelp1");
			Assert.Equal("Help1Panel", game.Panel);
			Assert.Equal("Weapons", game.Text("Help1Title"));
			game.Tap("Help1Next");
			Assert.Equal("Help2Panel", game.Panel);
			game.Tap("Help2Prev");
			game.Tap("Help1Prev");
			Assert.Equal("Help7Panel", game.Panel);
			game.Tap("Help7Next");
			Assert.Equal("Help1Panel", game.Panel);
			game.Tap("Help1Close");
			Assert.Equal("ShopPanel", game.Panel);

			game.Tap("ShopHelp5");
			Assert.Equal("Armor", game.Text("Help5Title"));
			game.Back();
			Assert.Equal("ShopPanel", game.Panel);
			Assert.Equal(GameManager.AppStateID.SHOP, game.State);
		}
	}

	// G15: the stage 2 shop's tutorial gives the Triple bow (free, into slot 2); the back key waits while
	// it runs; once per stage.
	[Fact]
	public void G15_TutorialRunsItsStepsOncePerStage()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.EnterShop(2, true);
			Assert.Equal("Welcome to the shop! Here is a gift: the Triple bow.", game.Text("TutorialText"));
			game.Back();
			Assert.Equal(GameManager.AppStateID.SHOP, game.State);
			game.Tap("TutorialNext");
			Assert.Equal("Triple bow", game.Text("ShopItemName"));
			game.Tap("TutorialNext");
			Assert.Equal("Buy the Triple bow?", game.PopupMessage);
			game.Tap("TutorialNext");
			game.Wait(1f);
			Assert.Equal(1002, SaveData.GetWeaponSlot(2));
			Assert.Equal(1000, SaveData.GetGold());
			game.Tap("TutorialNext");
			Assert.Empty(TutorialUIGroup._instances);

			game.Tap("ShopBack");
			game.Tap("MainStart");
			game.Wait(0.1f);
			Assert.Equal("ShopPanel", game.Panel);
			Assert.Empty(TutorialUIGroup._instances);
		}
	}

	// G16: the stage 5 shop asks for a review once (Yes opens the store page); the final stage's shop says
	// so once.
	[Fact]
	public void G16_ReviewAndFinalStageNoticesOnce()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.EnterShop(5);
			Assert.Equal("Rate the game", game.PopupTitle);
			game.Tap("PopupYes");
			Assert.True(PlayerPrefsX.GetBool("REVIEW_POPUP_COMPLETE"));
			game.Tap("ShopBack");
			game.Tap("MainStart");
			game.Wait(0.1f);
			Assert.False(game.PopupShown);

			game.EnterShop(10);
			Assert.Equal("Notice", game.PopupTitle);
			game.Tap("PopupClose");
			game.Tap("ShopBack");
			game.Tap("MainStart");
			game.Wait(0.1f);
			Assert.False(game.PopupShown);
		}
	}

	// G7: Options, clear data: progress, items, slots and money back to the defaults; the shop and the armor
	// follow at once; Start plays stage 1 again.
	[Fact]
	public void G7_ClearDataResetsProgressItemsAndMoney()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.EnterShop(3, false, () => { OwnWeapon(1002, 2); SaveData.SetItemLevel(4002, 1); SaveData.SetArmorSlot(4002); });
			Confirm(game, "ShopUpgrade1Button");
			game.Tap("ShopBack");
			game.Tap("MainOption");
			game.Tap("OptionClearData");
			Assert.Equal(1, SaveData.GetCurStage());
			Assert.Equal(0, SaveData.GetItemLevel(1002));
			Assert.Equal(new[] { 1001, 0 }, new[] { SaveData.GetWeaponSlot(1), SaveData.GetWeaponSlot(2) });
			Assert.Equal(0, SaveData.GetUpgradeLevel(1001, "WEAPON_STRIKE_POWER"));
			Assert.Equal(0, SaveData.GetGold() + SaveData.GetCash());
			Assert.Equal(4001, SaveData.GetArmorSlot());
			Assert.Same(Resources.Load("Armor/4001", typeof(Texture2D)), Armor._instance._renderer.sharedMaterial.mainTexture);
			Assert.False(Marked(4002, "Equip"));

			game.Tap("OptionBack");
			game.Tap("MainStart");
			Assert.Equal(GameManager.AppStateID.OP_SCENE, game.State);
		}
	}

	// G23: after buying, equipping and upgrading, the game quits and starts again: the same items, slots,
	// levels, gold and stars in the shop.
	[Fact]
	public void G23_ShopProgressKeptAfterRestart()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.EnterShop(3, false, () => OwnWeapon(1002, 2));
			game.Tap("ShopItem1004");
			Confirm(game, "ShopBuy");
			game.Tap("ShopTabMagic");
			game.Tap("ShopItem3002");
			game.Tap("ShopMagicSlot3");
			game.Wait(0.4f);
			game.Tap("ShopTabCastle");
			Confirm(game, "ShopUpgrade2Button");
			Application.Quit();

			game.Start();
			game.ToMainmenu();
			game.Tap("MainStart");
			game.Wait(0.1f);
			Assert.Equal("Stage 3", game.Text("ShopStage"));
			Assert.Equal("Gold 600", game.Text("ShopGold"));
			Assert.Equal("Stars 10", game.Text("ShopCash"));
			Assert.Equal(new[] { 1001, 1002, 1004 }, new[] { SaveData.GetWeaponSlot(1), SaveData.GetWeaponSlot(2), SaveData.GetWeaponSlot(3) });
			Assert.True(Marked(1004, "Equip"));
			Assert.Equal(3002, SaveData.GetConsumeSlot(3));
			game.Tap("ShopTabCastle");
			Assert.Equal("Castle level 2", game.Text("ShopCastleLevel"));
		}
	}

	// What can be bought: not what is owned, not before the item it needs, not before its stage.
	[Fact]
	public void CanBuyOnlyUnownedItemsWhoseItemAndStageAreReached()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.EnterShop(2);
			var items = GameManager._instance.iteminfos;
			Assert.False(items[1001].canBuy);
			Assert.True(items[1004].canBuy);
			Assert.False(items[1003].canBuy);
			Assert.False(items[3002].canBuy);
			game.Tap("ShopItem1003");
			Assert.True(game.Visible("ShopWeaponLock"));
			Assert.False(game.Visible("ShopBuy"));

			SaveData.SetItemLevel(1002, 1);
			items[1003].RefreshCanBuy();
			Assert.True(items[1003].canBuy);
		}
	}

	// Stars: too few for a star price gives the popup offering the stars IAP page; a star-priced upgrade is
	// paid through the server and leaves the gold alone.
	[Fact]
	public void StarPricesCheckAndPayTheStars()
	{
		using (var game = new Game())
		using (var servers = new StandIns())
		{
			game.EnterShop(3, false, () => OwnWeapon(1002, 2));
			Confirm(game, "ShopUpgrade2Button");
			game.Until(() => 8 == SaveData.GetCash() && !UIManager.instance.blockInput);
			Assert.Equal(8, ServerCash(servers));
			Assert.Equal(1000, SaveData.GetGold());

			SaveData.SetCash(4);
			game.Tap("ShopItem1003");
			game.Tap("ShopBuy");
			Assert.Equal("Not enough stars", game.PopupTitle);
			Assert.True(game.Visible("PopupGotoIapCash"));
			Assert.False(game.Visible("PopupGotoIapGold"));
		}
	}

	// An upgrade at its level limit shows MAX and no button.
	[Fact]
	public void UpgradeStopsAtItsLevelLimit()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.EnterShop(3, false, () => SaveData.SetUpgradeLevel(1001, "WEAPON_KNOCKBACK", 4));
			Confirm(game, "ShopUpgrade5Button");
			Assert.Equal(5, SaveData.GetUpgradeLevel(1001, "WEAPON_KNOCKBACK"));
			Assert.Equal(Vector3.one, Shop._upgradeGroups[4]._maxRoot.localScale);
			Assert.False(game.Visible("ShopUpgrade5Button"));
			Assert.Equal(1f, Shop._upgradeGroups[4]._curValuePB.Value);
		}
	}

	// A weapon bought with the three slots taken is owned but goes in no slot: the popup says so.
	[Fact]
	public void WeaponBoughtWithFullSlotRowIsOwnedButNotSlotted()
	{
		using (var game = new Game())
		using (new StandIns())
		{
			game.EnterShop(2, false, () => { OwnWeapon(1002, 2); OwnWeapon(1003, 3); });
			game.Tap("ShopItem1004");
			Confirm(game, "ShopBuy");
			Assert.Equal("Slots full", game.PopupTitle);
			Assert.Equal(1, SaveData.GetItemLevel(1004));
			Assert.Equal(new[] { 1001, 1002, 1003 }, new[] { SaveData.GetWeaponSlot(1), SaveData.GetWeaponSlot(2), SaveData.GetWeaponSlot(3) });
			Assert.Equal(700, SaveData.GetGold());
		}
	}
}
