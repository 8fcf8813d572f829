// Runs the game in-process through its own start (Scenes.Register, LoadLevel(Scenes.First)) on the
// engine stand-in, as the player does: its own PlayerPrefs file, English, frames, taps and keys.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CalveVan;
using JalraZo.Buffer;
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
		Runtime.Reset();
		PlayerPrefs.path = _prefs;
		Application.systemLanguage = SystemLanguage.English;
		Scenes.Register();
		Application.LoadLevel(Scenes.First);
		for (int i = 0; i < 10 && null == State; i++)
			Runtime.Step();
		Assert.Equal(GameManager.AppStateID.TITLE, State);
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

// The least of the Ralratia server on the settings' port for the first main-menu sync: CONNECT gets
// ack OK with 5 cash, REQUEST_GIFT ack OK with no gifts. (The stand-in server is stubs/Servers.)
public sealed class RalratiaPeer : IDisposable
{
	readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 19300);

	public RalratiaPeer()
	{
		_listener.Start();
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					Socket socket = _listener.AcceptSocket();
					new Thread(() => Answer(socket)) { IsBackground = true }.Start();
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
	}

	static byte[] Read(Socket socket, int count)
	{
		byte[] bytes = new byte[count];
		for (int got = 0; got < count; )
		{
			int n = socket.Receive(bytes, got, count - got, SocketFlags.None);
			if (0 == n)
				throw new IOException("closed");
			got += n;
		}
		return bytes;
	}

	static void Answer(Socket socket)
	{
		using (socket)
		{
			try
			{
				while (true)
				{
					byte[] head = Read(socket, 4);
					Read(socket, BitConverter.ToUInt16(head, 2) - 4);
					bool connect = CommandID.CS_CONNECT == BitConverter.ToUInt16(head, 0);
					var reply = new Packet(connect ? CommandID.SC_CONNECT : CommandID.SC_REQUEST_GIFT_V4);
					reply.Write((byte)ACK.ACK_OK);
					if (!connect)
						reply.Write((byte)0);
					reply.Write(5);
					reply.Write(0);
					reply.Write(0);
					reply.Build();
					socket.Send(Wire.Bytes(reply));
				}
			}
			catch (Exception) { }
		}
	}

	public void Dispose()
	{
		_listener.Stop();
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
