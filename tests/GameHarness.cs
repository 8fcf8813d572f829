// Runs the game in-process through its own start (Scenes.Register, LoadLevel(Scenes.First)) on the
// engine stand-in, as the player does: its own PlayerPrefs file, English, frames, taps and keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Servers;
using UnityEngine;
using Xunit;

public sealed class Game : IDisposable
{
	public readonly List<string> Log = new List<string>();
	readonly string _prefs = Path.GetTempFileName();

	public Game()
	{
		Debug.Logged += OnLog;
	}

	void OnLog(string line)
	{
		lock (Log)
			Log.Add(line);
	}

	// Starts the game (again, keeping the saved data) and runs frames until TITLE is entered.
	public void Start()
	{
		ClearGameStatics();
		Runtime.Reset();
		PlayerPrefs.path = _prefs;
		Application.systemLanguage = SystemLanguage.English;
		Scenes.Register();
		Application.LoadLevel(Scenes.First);
		for (int i = 0; i < 10 && null == State; i++)
			Runtime.Step();
		Assert.Equal(GameManager.AppStateID.TITLE, State);
	}

	// The game's statics that outlive a scene (the engine never rebuilds it in one process): slot and mob
	// registries, the weapons' shared cooldown (game time restarts at 0), the pause and the scene code's
	// projectile prefab (destroyed by Runtime.Reset).
	static void ClearGameStatics()
	{
		Weapon._instances.Clear();
		Magic._instances.Clear();
		foreach (var list in new[] { Mob._instances, Mob._chickenInstances, Mob._championInstances, Mob._bossInstances, Mob._liveInstances })
			list.Clear();
		Projectile._instances.Clear();
		typeof(Scenes).GetField("_projectilePrefab", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
		typeof(Weapon).GetField("_curCoolTime", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, 0f);
		typeof(Weapon).GetField("_lastShotTime", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, -999999f);
		Time2.pause = false;
	}

	public GameManager.AppStateID? State
	{
		get
		{
			if (null == GameManager._instance || null == GameManager._instance.appStateMachine.CurState)
				return null;
			return GameManager._instance.appStateMachine.CurState.ID;
		}
	}

	public string Panel { get { return UIPanelManager.instance.CurrentPanel.name; } }

	public bool PopupShown { get { return PopupUIGroup._instance.isShow; } }

	public string PopupTitle { get { return PopupUIGroup._instance._titleSTH.GetComponent<SpriteText>().Text; } }

	// The message texts spawned into the "PopupEffect" pool.
	public string PopupMessage
	{
		get
		{
			SpawnPool pool = PoolManager.Pools["PopupEffect"];
			var texts = new List<string>();
			for (int i = 0; i < pool.Count; i++)
				texts.Add(pool[i].GetComponent<SpriteText>().Text);
			return string.Join(" ", texts.ToArray());
		}
	}

	// Active and not scaled to nothing: what the screen shows.
	public bool Visible(string name)
	{
		GameObject go = GameObject.Find(name);
		return null != go && 0f != go.transform.lossyScale.x;
	}

	public string Text(string name)
	{
		return GameObject.Find(name).GetComponent<SpriteText>().Text;
	}

	// Presses the named control and runs the frame that calls its handler.
	public void Tap(string name)
	{
		Assert.True(Visible(name), name + " is not shown");
		Assert.True(GameObject.Find(name).GetComponent<AutoSpriteControlBase>().Press(), name + " takes no input");
		Runtime.Step();
	}

	public void Back()
	{
		Input.PressKey(KeyCode.Escape);
		Runtime.Step();
	}

	// Taps TITLE's OK and runs frames until the main menu's first sync has ended (no popup left).
	public void ToMainmenu()
	{
		Tap("TitleOK");
		Until(() => !PopupShown);
	}

	// Saves the game at the stage (its tutorial done unless asked for, and as prepared), starts it again and
	// takes it from the main menu into the shop.
	public void EnterShop(int stage, bool tutorial = false, Action prepare = null)
	{
		Start();
		SaveData.SetCurStage(stage);
		SaveData.SetTutorialFinished(stage, !tutorial);
		if (null != prepare)
			prepare();
		Start();
		ToMainmenu();
		Tap("MainStart");
		Wait(0.1f);
		Assert.Equal(GameManager.AppStateID.SHOP, State);
		Assert.Equal("ShopPanel", Panel);
	}

	public void Wait(float seconds)
	{
		Runtime.Run(seconds);
	}

	// Runs frames until the network or a web answer gives what is asked (5 s of real time at most).
	public void Until(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Thread.Sleep(10);
			Runtime.Step();
		}
		Assert.True(done(), "timed out");
	}

	public void Dispose()
	{
		Debug.Logged -= OnLog;
		Runtime.Reset();
		File.Delete(_prefs);
	}
}

// The stand-in servers (stubs/Servers) in-process on the settings' ports: Ralratia and the web
// (notice, stamp events, Colog); no stamp event unless a test sets Web.Event, so a new device's first
// sync grants the starting 1000 gold and 10 stars quietly.
public sealed class StandIns : IDisposable
{
	public readonly RalratiaServer Ralratia = new RalratiaServer();
	public readonly WebServer Web = new WebServer { Event = null };

	public StandIns()
	{
		Ralratia.Start(19300);
		Web.Start(19380);
	}

	public void Dispose()
	{
		Web.Stop();
		Ralratia.Stop();
	}
}

// A notice server that takes the request and never answers (the listener's queue holds the connection
// until disposed).
public sealed class SilentNotice : IDisposable
{
	readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 19380);

	public SilentNotice()
	{
		_listener.Start();
	}

	public void Dispose()
	{
		_listener.Stop();
	}
}
