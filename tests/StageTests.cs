// The stage jobs G18-G23 through the game's own scenes (Scenes.Stage) in simulated time, and the rules they rest
// on: goal HP and spawn interval, damage, the castle, the result's reward and ranks, saving a victory.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class StageTests
{
	const GameManager.AppStateID INGAME = GameManager.AppStateID.INGAME;

	static Stage.StageState StageState { get { return Stage._instance.curStageState; } }

	// The stage with these slots, started as the shop's Start does (STAGE_LOADING), up to INGAME; a boss intro
	// ends by itself after 5 s.
	static void Enter(Game game, int stage, int weapon2 = 0, int magic1 = 0)
	{
		SaveData.SetCurStage(stage);
		SaveData.SetWeaponSlot(2, weapon2);
		SaveData.SetConsumeSlot(1, magic1);
		GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.STAGE_LOADING);
		for (int i = 0; i < 200 && INGAME != game.State; i++)
			Runtime.Step();
		Assert.Equal(INGAME, game.State);
	}

	// A touch on the battlefield at world (x, 0) (the mobs' line) and its release, as the player's touch/release.
	static void Shoot(float x = 25f)
	{
		UIButton field = GameObject.Find("IngameShot").GetComponent<UIButton>();
		var ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS, devicePos = new Vector3(400f + 16f * x, 240f, 0f) };
		field.OnInput(ref ptr);
		Runtime.Step();
		ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		field.OnInput(ref ptr);
		Runtime.Step();
	}

	// Game time passes (shooting every 0.4 s if asked) until done or the seconds are over.
	static void Play(Func<bool> done, float seconds, bool shoot)
	{
		for (float end = Time.time + seconds; !done() && Time.time < end; )
		{
			if (shoot)
				Shoot();
			Runtime.Run(shoot ? 0.33f : Runtime.StepSeconds);
		}
		Assert.True(done(), "not reached at " + StageState);
	}

	static Mob SpawnMob(string path)
	{
		return CustomPoolManager.Spawn((GameObject)Resources.Load("Char/" + path)).GetComponent<Mob>();
	}

	static MobDamageArgs Hit(int itemId, bool critical)
	{
		return new MobDamageArgs { _iteminfo = GameManager._instance.iteminfos[itemId], _isSuperShot = critical, _projectileStrikingPowerRate = 1f };
	}

	// G18: the shop's Start refuses with no weapon in a slot; with one it loads the stage (bar to 1), shows the boss
	// intro on a boss stage, whose Skip shows after 3 s, and goes INGAME.
	[Fact]
	public void G18_ShopStartLoadsStageWithBossIntro()
	{
		using (var game = new Game())
		{
			game.Start();
			SaveData.SetWeaponSlot(1, 0);
			SaveData.SetCurStage(2);
			SaveData.SetTutorialFinished(2, true);
			GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.SHOP);
			Runtime.Step();
			game.Tap("ShopStart");
			Assert.Equal("No weapon", game.PopupTitle);
			game.Tap("PopupClose");
			Assert.Equal(GameManager.AppStateID.SHOP, game.State);

			SaveData.SetWeaponSlot(1, 1001);
			game.Tap("ShopStart");
			Assert.Equal("StageLoadingPanel", game.Panel);
			for (int i = 0; i < 30 && GameManager.AppStateID.BOSS_SCENE != game.State; i++)
				Runtime.Step();
			Assert.Equal(1f, StageLoadingUIGroup._instance._loadingPB.Value);
			Assert.Equal("Boss1", Stage._instance.bossPrefabCache.name);
			Assert.Equal("BossScenePanel", game.Panel);
			Assert.False(game.Visible("BossSkip"));
			game.Wait(3.1f);
			game.Tap("BossSkip");
			Assert.Equal(INGAME, game.State);
			Assert.Equal("IngamePanel", game.Panel);
			Assert.Empty(CutsceneRoot._instances);
			Runtime.Step();
			Assert.Equal("Stage 2", game.Text("IngameStage"));
		}
	}

	// G19: chickens spawn and walk in; the gun and the arrows (weapon 2, burning) hit them through the physics; the
	// bomb magic stiffens and hits every mob; kills drop coins and mob rewards that are picked up. The chickens
	// show no damage points (their prefabs have none), burning too.
	[Fact]
	public void G19_ShotsMagicConditionsAndRewards()
	{
		using (var game = new Game())
		{
			game.Start();
			GameManager._instance._rewardDropProbabilityPercentBase = 100f;
			((GameObject)Resources.Load("Char/Chicken1")).GetComponent<Mob>()._deathReward._dropProbability = 1f;
			((GameObject)Resources.Load("Char/Chicken2")).GetComponent<Mob>()._deathReward._dropProbability = 1f;
			foreach (string chicken in new[] { "Char/Chicken1", "Char/Chicken2" })
				((GameObject)Resources.Load(chicken)).GetComponent<Mob>()._damagePointPrefab = null;
			Enter(game, 1, 1002, 3001);
			Play(() => Mob._liveInstances.Count > 0, 10f, false);
			Mob first = Mob._liveInstances[0];
			float x = first.curTransform.position.x;
			game.Wait(1f);
			Assert.True(first.curTransform.position.x < x - 1f);

			Play(() => GameManager._instance.curKillCount > 0, 5f, true);
			Assert.Equal(0, SelectWeaponButtonHelper.selectIndex);
			Assert.True(GameManager._instance.GetShotResultSuccessCount() > 0);
			game.Wait(1.1f);
			Assert.True(Stage._instance.jewel > 0);
			Assert.Contains(game.Log, l => l.StartsWith("OnEffectDestory"));

			game.Tap("IngameWeapon2");
			Assert.Equal(1, SelectWeaponButtonHelper.selectIndex);
			int hits = GameManager._instance.GetShotResultSuccessCount();
			Play(() => GameManager._instance.GetShotResultSuccessCount() > hits, 10f, true);
			Assert.Contains("begin Burn", game.Log);

			Play(() => Mob._liveInstances.Count > 0, 10f, false);
			Mob target = Mob._liveInstances[0];
			float hp = target.curHp;
			target.SendMessage("OnBurnDamage", 1f);
			Assert.Equal(hp - 1f, target.curHp);
			game.Tap("IngameMagic1");
			Assert.True(target.moveSpeedRate <= 0f);
			game.Wait(0.6f);
			Assert.True(target.death);
			Assert.True(Magic.GetCoolTimeRate() < 1f);
			Assert.DoesNotContain(game.Log, l => l.StartsWith("Error"));
		}
	}

	// G20: nobody shoots: the chickens attack the castle until it falls, the stage is lost and the result comes;
	// the stage stays.
	[Fact]
	public void G20_CastleFallsWhenNobodyShoots()
	{
		using (var game = new Game())
		{
			game.Start();
			Enter(game, 1);
			Play(() => Castle._instance.curHp < Castle._instance.hpMax, 30f, false);
			Play(() => Stage.StageState.Lose == StageState, 120f, false);
			Assert.Equal(0f, Castle._instance.curHp);
			game.Wait(6.1f);
			Assert.Equal(Stage.StageState.Finish, StageState);
			Assert.NotNull(GameResultUIGroup._instance);
			Assert.Equal("Rank_D", game.Text("ResultChpRank"));
			Assert.Equal(1, SaveData.GetCurStage());
		}
	}

	// G21: stage 1 won by shooting: the next stage is saved, the result shows coins and ranks, Next adds the reward
	// to the gold and goes to the shop; then the boss stage 2 is won when the boss dies.
	[Fact]
	public void G21_WinResultNextAndBossStage()
	{
		using (var game = new Game())
		{
			game.Start();
			Enter(game, 1);
			Play(() => Stage.StageState.Victory == StageState, 90f, true);
			Assert.Equal(2, SaveData.GetCurStage());
			game.Wait(6.1f);
			Assert.Equal("BlankPanel", game.Panel);
			Assert.Equal("Stage 1", game.Text("ResultStage"));
			Assert.Equal("Rank_S", game.Text("ResultChpRank"));
			int gold = SaveData.GetGold(), reward = (int)typeof(GameResultUIGroup).GetField("_reward", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameResultUIGroup._instance);
			Assert.Equal("Coins " + Stage._instance.jewel, game.Text("ResultJewel"));
			Assert.True(reward > Stage._instance.jewel);
			game.Tap("ResultNext");
			Assert.Equal(GameManager.AppStateID.SHOP, game.State);
			Assert.Equal(gold + reward, SaveData.GetGold());
			Assert.Equal(2, Stage._instance.curStageIndex);

			Enter(game, 2);
			Play(() => Stage.StageState.Boss == StageState, 60f, true);
			Mob boss = Mob._bossInstances.Single();
			Play(() => boss.death, 60f, true);
			Assert.Equal(Stage.StageState.Boss, StageState);
			game.Wait(2.1f);
			Assert.Equal(Stage.StageState.Victory, StageState);
			Assert.Equal(3, SaveData.GetCurStage());
			Assert.DoesNotContain(game.Log, l => l.StartsWith("Error"));
		}
	}

	// G22: the pause button, the back key and the app's pause each pause the game with the give-up popup; No
	// resumes, Yes gives up to the main menu.
	[Fact]
	public void G22_PauseAndGiveUp()
	{
		using (var game = new Game())
		{
			game.Start();
			game.Wait(10.5f);
			Enter(game, 1);
			game.Tap("IngamePause");
			Assert.Equal("Pause", game.PopupTitle);
			float time = Time.time;
			game.Wait(2f);
			Assert.Equal(time, Time.time);
			game.Back();
			Assert.True(game.PopupShown);
			game.Tap("PopupNo");
			Assert.False(game.PopupShown);
			game.Wait(0.1f);
			Assert.True(Time.time > time);

			game.Back();
			Assert.True(Time2.pause);
			game.Tap("PopupNo");
			GameManager._instance.OnApplicationPause(true);
			Assert.True(game.PopupShown);
			game.Tap("PopupYes");
			Assert.False(Time2.pause);
			Assert.Equal(GameManager.AppStateID.MAINMENU, game.State);
			Assert.Equal(Stage.StageState.Before, StageState);
		}
	}

	// G23: the won stage's next stage is there after a restart.
	[Fact]
	public void G23_NextStageKeptAfterRestart()
	{
		using (var game = new Game())
		{
			game.Start();
			Enter(game, 1);
			Play(() => Stage.StageState.Victory == StageState, 90f, true);
			game.Start();
			Assert.Equal(2, Stage._instance.curStageIndex);
			GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.SHOP);
			Runtime.Step();
			Assert.Equal("Stage 2", game.Text("ShopStage"));
		}
	}

	// Goal HP by stage (normal and rush), and the spawn interval: longer as the castle loses HP, shorter with each
	// chicken killed, never below its minimum.
	[Fact]
	public void GoalHpAndSpawnIntervalByStage()
	{
		using (var game = new Game())
		{
			game.Start();
			StageConstants c = StageConstants._instance;
			float[] normal = { 40f, 75f, 120f }, rush = { 20f, 37.5f, 60f };
			for (int stage = 1; stage <= 3; stage++)
			{
				Stage._instance.curStageIndex = stage;
				Assert.Equal(normal[stage - 1], c._normalStateChickenSpawnData.goalHp);
				Assert.Equal(rush[stage - 1], c._rushStateChickenSpawnData.goalHp);
			}
			c._commonChickenSpawnData._intervalFactor5 = 0f;
			Assert.Equal(3f, c._commonChickenSpawnData.interval);
			Castle._instance._curHp = Castle._instance.hpMax / 4f;
			Assert.Equal(4.5f, c._commonChickenSpawnData.interval);
			Mob chicken = ((GameObject)Resources.Load("Char/Chicken1")).GetComponent<Mob>();
			for (int i = 0; i < 5; i++)
				Stage._instance.OnMobDeath(chicken);
			Assert.Equal(4f, c._commonChickenSpawnData.interval, 4);
			for (int i = 0; i < 50; i++)
				Stage._instance.OnMobDeath(chicken);
			Assert.Equal(1f, c._commonChickenSpawnData.interval);
		}
	}

	// A weapon's damage, its critical (x1.5), the striking-power buff (x1.5) and both, rounded up; a magic's damage is
	// its item's striking power.
	[Fact]
	public void DamageWithCriticalAndBuffs()
	{
		using (var game = new Game())
		{
			game.Start();
			Enter(game, 1);
			Play(() => Stage.StageState.Normal == StageState, 5f, false);
			Stage._instance.curStageIndex = 20;
			Mob mob = SpawnMob("Chicken2");
			Assert.Equal(96f, mob.hpMax);
			GameManager._instance.iteminfos[1001].curWeapon._strikePowerRandomFactor = 0f;
			float[] expected = { 91f, 83f, 75f, 63f };
			for (int i = 0; i < 4; i++)
			{
				if (2 == i)
					BuffManager._instance.AddBuff(BuffManager.BuffType.WeaponStrikingPower, 10f);
				mob.SendMessage("OnDamageByWeapon", Hit(1001, 1 == i % 2));
				Assert.Equal(expected[i], mob.curHp);
			}
			mob.SendMessage("OnDamageByWeapon", Hit(3001, false));
			Assert.Equal(43f, mob.curHp);
		}
	}

	// The castle: max HP of the castle and the owned armor, a mob's strike off it, recovery each second from a second
	// after the hit up to the max; at 0 it is dead (its parts cracked) and neither recovers nor heals.
	[Fact]
	public void CastleHpFallsAndRecovers()
	{
		using (var game = new Game())
		{
			game.Start();
			Enter(game, 1);
			Castle castle = Castle._instance;
			Assert.Equal(1100f, castle.hpMax);
			Mob mob = SpawnMob("Chicken1");
			Assert.Equal(100f, mob.strikingPower);
			castle.SendMessage("OnDamage", mob);
			Assert.Equal(1000f, castle.curHp);
			game.Wait(1.05f);
			Assert.Equal(1001.5f, castle.curHp);
			game.Wait(1f);
			Assert.Equal(1003f, castle.curHp);
			castle.HealingHP(500f);
			Assert.Equal(1100f, castle.curHp);
			for (int i = 0; i < 12; i++)
				castle.SendMessage("OnDamage", mob);
			Assert.Equal(0f, castle.curHp);
			Assert.Equal("Cracked", GameObject.Find("CastlePart1").GetComponent<PackedSprite>().GetCurAnim().name);
			game.Wait(2f);
			castle.HealingHP(500f);
			Assert.Equal(0f, castle.curHp);
		}
	}

	// The result: coins plus the castle-HP reward (its rate) and the accuracy reward (hits per shot, times the normal
	// goal rate), both with the armors' gold bonus (5%), rounded; and the ranks at their bounds.
	[Fact]
	public void ResultRewardAndRanks()
	{
		using (var game = new Game())
		{
			game.Start();
			Enter(game, 1);
			Castle._instance._curHp = Castle._instance.hpMax * 0.7f;
			for (int i = 0; i < 4; i++)
				GameManager._instance.SetShotResult(GameManager._instance.AddShotResult(), i < 3);
			typeof(Stage).GetField("_normalStateChickenSpawnHp", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Stage._instance, (JalraZo.Security.ev_float)44f);
			Stage._instance.jewel = 7;
			Stage._instance.OnFinishStart();
			Runtime.Step();
			Assert.Equal("Castle 37", game.Text("ResultChp"));
			Assert.Equal("Rank_B", game.Text("ResultChpRank"));
			Assert.Equal("Accuracy 43", game.Text("ResultAcu"));
			Assert.Equal("Rank_A", game.Text("ResultAcuRank"));
			Assert.Equal(87, typeof(GameResultUIGroup).GetField("_reward", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameResultUIGroup._instance));

			Func<string, float, object> rank = (name, rate) => typeof(GameResultUIGroup).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(GameResultUIGroup._instance, new object[] { rate });
			Assert.Equal(new[] { "Rank_D", "Rank_C", "Rank_B", "Rank_A", "Rank_S" }, new[] { 0.39f, 0.4f, 0.6f, 0.8f, 1f }.Select(r => rank("GetChpRank", r)));
			Assert.Equal(new[] { "Rank_D", "Rank_C", "Rank_B", "Rank_A", "Rank_S" }, new[] { 0.34f, 0.35f, 0.5f, 0.65f, 0.8f }.Select(r => rank("GetAcuRank", r)));
		}
	}

	// A champion stage (the first is 3) spawns its champion halfway to the goal; winning it saves the next stage,
	// the kills, and the next champion stage 3 to 5 stages on; the final stage (10) stays, its ending plays.
	[Fact]
	public void VictorySavesNextStageAndChampionStage()
	{
		using (var game = new Game())
		{
			game.Start();
			Enter(game, 3);
			Assert.True(Stage._instance.isChampionStage);
			Play(() => Mob._championInstances.Count > 0, 60f, true);
			int kills = GameManager._instance.curKillCount;
			Assert.True(kills > 0);
			Stage._instance.OnVictoryStart();
			Assert.Equal(4, SaveData.GetCurStage());
			Assert.Equal(kills, SaveData.GetTotalKill());
			Assert.InRange(SaveData.GetNextChampionStage(), 6, 8);

			game.Wait(6.1f);
			game.Tap("ResultNext");
			Enter(game, 10);
			Assert.False(Stage._instance.isChampionStage);
			Stage._instance.OnVictoryStart();
			Assert.Equal(10, SaveData.GetCurStage());
			game.Wait(6.1f);
			Assert.Equal("EndingScenePanel", game.Panel);
			game.Tap("EndingSkip");
			Assert.Empty(CutsceneRoot._instances);
			Assert.NotNull(GameResultUIGroup._instance);
		}
	}
}
