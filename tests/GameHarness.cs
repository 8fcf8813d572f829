// Runs the game in-process through its own start (Scenes.Register, LoadLevel(Scenes.First)) on the
// engine stand-in, as the player does: its own PlayerPrefs file, English, frames, taps and keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

	// The game's statics that outlive a scene (the engine never rebuilds it in one process): slot, mob and
	// help page registries, the weapons' shared cooldown (game time restarts at 0), the pause and the
	// scene code's projectile prefab (destroyed by Runtime.Reset).
	static void ClearGameStatics()
	{
		Weapon._instances.Clear();
		Magic._instances.Clear();
		foreach (var list in new[] { Mob._instances, Mob._chickenInstances, Mob._championInstances, Mob._bossInstances, Mob._liveInstances })
			list.Clear();
		Projectile._instances.Clear();
		HelpUIGroup._instacnes.Clear();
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
// (notice, stamp events, Colog).
public class StandIns : IDisposable
{
	public readonly RalratiaServer Ralratia = new RalratiaServer();
	public readonly WebServer Web = new WebServer();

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

// The least far side of the first main-menu sync: the next device to connect has 5 cash and no
// gifts; no notice and no stamp event.
public sealed class RalratiaPeer : StandIns
{
	public RalratiaPeer()
	{
		Ralratia.GetAccount(RalratiaServer.AnyDevice).Cash[0] = 5;
		Web.Event = null;
	}
}

// The notice web server on the settings' port: answers every request with the JSON given, or with
// null never answers (the connection is held until disposed).
public sealed class NoticePeer : IDisposable
{
	readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 19380);
	readonly List<Socket> _held = new List<Socket>();

	public NoticePeer(string json)
	{
		_listener.Start();
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					Socket socket = _listener.AcceptSocket();
					lock (_held)
						_held.Add(socket);
					if (null == json)
						continue;
					var head = new System.Text.StringBuilder();
					var one = new byte[1];
					while (!head.ToString().EndsWith("\r\n\r\n") && 0 < socket.Receive(one))
						head.Append((char)one[0]);
					socket.Send(System.Text.Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + json.Length + "\r\nConnection: close\r\n\r\n" + json));
					socket.Shutdown(SocketShutdown.Both);
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
	}

	public void Dispose()
	{
		_listener.Stop();
		lock (_held)
			foreach (Socket socket in _held)
				socket.Close();
	}
}
