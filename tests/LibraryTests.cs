using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using CalveVan;
using JalraZo.Buffer;
using JalraZo.Etc;
using JalraZo.Log;
using JalraZo.Math;
using JalraZo.Net;
using JalraZo.Pattern;
using JalraZo.ProgramOption;
using JalraZo.Security;
using JalraZo.Web;
using Xunit;

// NetworkFacade is one instance for the whole process: its tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LibraryTests
{
	static readonly List<string> GlobalErrors = new List<string>();

	static LibraryTests()
	{
		NetworkFacade.Instance.Initialize<KeyTable>();
		NetworkFacade.Instance.ErrorExceptionDelegate = new NetEventDesc.OnErrorException((id, e) => GlobalErrors.Add(e.Message));
	}

	static void Pump(Func<bool> done, Action update = null)
	{
		for (var clock = Stopwatch.StartNew(); !done() && clock.ElapsedMilliseconds < 8000; Thread.Sleep(5))
			(update ?? NetworkFacade.Instance.Update)();
		Assert.True(done(), "timed out");
	}

	// A caller of NetworkFacade: its events, in order, as the main thread sees them.
	class Client
	{
		public readonly NetworkDesc Desc;
		public readonly List<string> Events = new List<string>();
		public PG_SC_CONNECT Connect;
		readonly Thread _main = Thread.CurrentThread;

		public Client(int server_id, Framing framing, IPEndPoint end_point)
		{
			Desc = new NetworkDesc(server_id, WorkerType.Connector)
			{
				IPEndPoint = end_point,
				Provider = Framing.Ralratia == framing ? ServiceProvider.Ralratia : ServiceProvider.Bridedex,
				UseCryptor = Framing.Enc == framing,
				SessionOpenDelegate = new NetworkDesc.OnSessionOpen(a => Add("open")),
				DisconnectDelegate = new NetworkDesc.OnDisconnect(a => Add("disconnect")),
				ConnectFailedDelegate = new NetworkDesc.OnConnectFailed((a, e) => Add("connect failed")),
				ErrorExceptionDelegate = new NetworkDesc.OnErrorException(e => Add("error " + e.Message)),
			};
			Desc.PacketBind(typeof(PG_SC_CONNECT), new Action<PG_SC_CONNECT>(p => { Connect = p; Add("SC_CONNECT"); }));
		}

		void Add(string evt)
		{
			Events.Add(Thread.CurrentThread == _main ? evt : "off the main thread: " + evt);
		}

		public void Start()
		{
			Assert.True(NetworkFacade.Instance.BeginConnect(Desc));
			Pump(() => Events.Contains("open"));
		}
	}

	static Packet ScConnect(int cash)
	{
		var packet = new Packet(CommandID.SC_CONNECT);
		packet.Write((byte)ACK.ACK_OK);
		packet.Write(cash);
		packet.Write(0);
		packet.Write(0);
		return packet;
	}

	// L1
	[Fact]
	public void Packet_reads_back_a_message_its_tables_and_arrays()
	{
		var ulongs = new Dictionary<int, ulong> { { 1, ulong.MaxValue }, { 2, 5 } };
		var names = new List<string> { "bow", "arrow" };
		Packet packet = PacketUtil.CreatePacket(new PG_CS_BUY_ITEM_REG_V4 { itemType = 2, itemName = "Sword", itemPaycode = "P-01", itemPrice = 1200, itemAmount = 1, lvStage = "3", curSlot = 2 });
		PacketUtil.WriteTable_BB(ulongs, packet);
		PacketUtil.WriteArray_B(names, packet);
		packet.Build();

		var read = new Packet(Wire.Bytes(packet));
		Assert.True(read.PullHeader());
		Assert.Equal(CommandID.CS_BUY_ITEM_REG_V4, read.Header.Type);
		Assert.Equal(packet.Length, read.Header.Length);
		Assert.Equal(2, read.ReadByte());
		Assert.Equal("Sword", read.ReadASCII(40));
		Assert.Equal("P-01", read.ReadASCII(12));
		Assert.Equal(new[] { 1200, 1 }, new[] { read.ReadInt(), read.ReadInt() });
		Assert.Equal("3", read.ReadASCII(20));
		Assert.Equal(2, read.ReadInt());
		var ulongs_back = new Dictionary<int, ulong>();
		PacketUtil.ReadTable_BB(ulongs_back, read);
		Assert.Equal(ulongs, ulongs_back);
		var names_back = new List<string>();
		PacketUtil.ReadArray_B(names_back, read);
		Assert.Equal(names, names_back);
		Assert.Equal(0u, read.Length);
		Assert.Throws<IndexOutOfRangeException>(() => read.ReadInt());
	}

	// L2, for each session kind: connect, send, receive and dispatch by CommandID, disconnect.
	[Theory]
	[InlineData(Framing.Ralratia)]
	[InlineData(Framing.Enc)]
	[InlineData(Framing.NoneEnc)]
	public void Session_sends_receives_and_reports_disconnect(Framing framing)
	{
		using (var peer = new TcpPeer(framing))
		{
			var client = new Client(100 + (int)framing, framing, peer.EndPoint);
			client.Start();
			Assert.True(NetworkFacade.Instance.Send(client.Desc.ServerId, new PG_CS_CONNECT { uuid = "device-1", appVer = "1.0", gid = 7, lastBuySeq = 3 }));

			Packet sent = peer.ReadPacket();
			Assert.Equal(CommandID.CS_CONNECT, sent.Header.Type);
			Assert.Equal("device-1", sent.ReadASCII(64));
			sent.ReadPos += 64 + 64 + 30;
			Assert.Equal("1.0", sent.ReadASCII(10));
			sent.ReadPos += 2;
			Assert.Equal(new[] { 7, 3 }, new[] { sent.ReadInt(), sent.ReadInt() });

			peer.WritePacket(ScConnect(500));
			Pump(() => null != client.Connect);
			Assert.Equal(500, client.Connect.curCash1);

			peer.Dispose();
			Pump(() => client.Events.Contains("disconnect"));
			NetworkFacade.Instance.CloseSession(client.Desc.ServerId);
			Assert.Equal(new[] { "open", "SC_CONNECT", "disconnect" }, client.Events);
		}
	}

	// The encrypted framing counts the packets it receives apart from those it sends: a replayed
	// sequence index is refused and ends the session.
	[Fact]
	public void Encrypted_session_refuses_a_replayed_packet()
	{
		using (var peer = new TcpPeer(Framing.Enc))
		{
			var client = new Client(150, Framing.Enc, peer.EndPoint);
			client.Start();
			Assert.True(NetworkFacade.Instance.Send(client.Desc.ServerId, new PG_CS_CONNECT()));
			peer.ReadPacket();
			peer.WritePacket(ScConnect(1));
			peer.WritePacket(ScConnect(2));
			Pump(() => client.Events.Contains("disconnect"));
			NetworkFacade.Instance.CloseSession(client.Desc.ServerId);
			Assert.Equal(1, client.Connect.curCash1);
			Assert.Equal(new[] { "open", "SC_CONNECT" }, client.Events.Take(2));
			Assert.Contains("error [SessionBase], Failed to AsyncReceiveComplete, decrypt error", client.Events);
		}
	}

	// A second connect for a server id whose session is still registered takes its place: sends go
	// to the connection opened last.
	[Fact]
	public void Second_connect_for_a_registered_server_id_replaces_the_session()
	{
		var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		try
		{
			var client = new Client(160, Framing.NoneEnc, (IPEndPoint)listener.LocalEndpoint);
			client.Start();
			listener.AcceptSocket();
			Assert.True(NetworkFacade.Instance.BeginConnect(client.Desc));
			Pump(() => 2 == client.Events.Count(e => "open" == e));
			var second = listener.AcceptSocket();
			second.ReceiveTimeout = 5000;
			Thread.Sleep(200);
			Assert.True(NetworkFacade.Instance.Send(client.Desc.ServerId, new PG_CS_CONNECT()));
			Assert.True(0 < second.Receive(new byte[Constant.ENC_HEADER_SIZE]));
			NetworkFacade.Instance.CloseSession(client.Desc.ServerId);
		}
		finally
		{
			listener.Stop();
		}
	}

	// Events raised while Update runs wait for the next Update, so an error delegate that throws
	// does not keep it from returning.
	[Fact]
	public void Update_returns_when_the_error_delegate_throws()
	{
		Delegate errors = NetworkFacade.Instance.ErrorExceptionDelegate;
		int calls = 0, most = 0;
		NetworkFacade.Instance.ErrorExceptionDelegate = new NetEventDesc.OnErrorException((id, e) => { if (100 > ++calls) throw e; });
		try
		{
			using (var peer = new TcpPeer(Framing.NoneEnc))
			{
				var client = new Client(170, Framing.NoneEnc, peer.EndPoint);
				client.Desc.SessionOpenDelegate = new NetworkDesc.OnSessionOpen(a => { throw new InvalidOperationException(); });
				Assert.True(NetworkFacade.Instance.BeginConnect(client.Desc));
				Pump(() => 2 < calls, () => { int before = calls; NetworkFacade.Instance.Update(); most = Math.Max(most, calls - before); });
				NetworkFacade.Instance.CloseSession(client.Desc.ServerId);
				Assert.Equal(1, most);
			}
		}
		finally
		{
			NetworkFacade.Instance.ErrorExceptionDelegate = errors;
		}
	}

	[Fact]
	public void Frame_split_across_reads_is_received_whole()
	{
		using (var peer = new TcpPeer(Framing.NoneEnc))
		{
			var client = new Client(200, Framing.NoneEnc, peer.EndPoint);
			client.Start();
			peer.WritePacket(ScConnect(42), 20);
			Pump(() => null != client.Connect || client.Events.Any(e => e.StartsWith("error")));
			NetworkFacade.Instance.CloseSession(client.Desc.ServerId);
			Assert.Equal(new[] { "open", "SC_CONNECT" }, client.Events);
			Assert.Equal(42, client.Connect.curCash1);
		}
	}

	[Fact]
	public void Refused_connect_raises_connect_failed()
	{
		var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		var end_point = (IPEndPoint)probe.LocalEndpoint;
		probe.Stop();
		var client = new Client(300, Framing.Ralratia, end_point);
		Assert.True(NetworkFacade.Instance.BeginConnect(client.Desc));
		Pump(() => client.Events.Any());
		Assert.Equal(new[] { "connect failed" }, client.Events);
		Assert.False(NetworkFacade.Instance.Send(300, new PG_CS_CONNECT()));
	}

	[Fact]
	public void Packet_type_with_no_binding_raises_the_error_event()
	{
		using (var peer = new TcpPeer(Framing.Ralratia))
		{
			var client = new Client(400, Framing.Ralratia, peer.EndPoint);
			client.Start();
			var unbound = new Packet(CommandID.SC_BACKUP);
			unbound.Write(0);
			peer.WritePacket(unbound);
			peer.WritePacket(ScConnect(1));
			Pump(() => null != client.Connect);
			NetworkFacade.Instance.CloseSession(client.Desc.ServerId);
			Assert.Equal(new[] { "open", "error [NetworkFacade], Failed to AddEventOnReceive, Not Defined PacketType : 2817", "SC_CONNECT" }, client.Events);
		}
	}

	// The far web server: reads the encrypted POST, answers SC_CONNECT with the cash of the gid it got.
	static HttpPeer WebServer(IKeyTable keys)
	{
		return new HttpPeer(body =>
		{
			Packet request = Wire.Open(body, keys);
			Assert.Equal(CommandID.CS_CONNECT, request.Header.Type);
			request.ReadPos += 64 * 3 + 30 + 10 + 2;
			Packet reply = ScConnect(request.ReadInt());
			reply.Build();
			return Convert.ToBase64String(Wire.Seal(reply, keys));
		});
	}

	// L3: NetworkFacade's web transport (UnityWebRequest under Mono on Linux) with the game's key table.
	[Fact]
	public void Web_request_posts_encrypted_and_dispatches_the_base64_answer()
	{
		using (HttpPeer http = WebServer(new KeyTable()))
		{
			var got = new List<int>();
			NetworkFacade.Instance.PacketBind(typeof(PG_SC_CONNECT), new Action<int, PG_SC_CONNECT>((index, p) => got.Add(p.curCash1)));
			Assert.True(NetworkFacade.Instance.RegistWebUrl(1, http.Url, HttpContentType.Binary));
			Assert.True(NetworkFacade.Instance.WebRequest(1, new PG_CS_CONNECT { gid = 77 }));
			Pump(() => 1 == got.Count);

			// A request made when the last one has finished, before Update took its answer, waits.
			Assert.True(NetworkFacade.Instance.WebRequest(1, new PG_CS_CONNECT { gid = 78 }));
			Pump(() => 2 == http.Answered, () => { });
			Thread.Sleep(300);
			Assert.True(NetworkFacade.Instance.WebRequest(1, new PG_CS_CONNECT { gid = 79 }));
			Pump(() => 3 == got.Count);

			// A Json URL posts with its content type.
			Assert.True(NetworkFacade.Instance.RegistWebUrl(3, http.Url, HttpContentType.Json));
			Assert.True(NetworkFacade.Instance.WebRequest(3, new PG_CS_CONNECT { gid = 80 }));
			Pump(() => 4 == got.Count);
			Assert.Equal(new[] { 77, 78, 79, 80 }, got);
			Assert.Equal("application/json", http.ContentType);
		}
	}

	// JalraZo.Web.WebRequest (System.Net) draws key indexes below 1000: it runs on a test-made table.
	[Fact]
	public void System_net_web_request_posts_and_dispatches_the_answer()
	{
		var keys = new TestKeys();
		using (HttpPeer http = WebServer(keys))
		{
			PG_SC_CONNECT got = null;
			var desc = new NetEventDesc();
			desc.PacketBind(typeof(PG_SC_CONNECT), new Action<int, PG_SC_CONNECT>((index, p) => got = p));
			var web = new JalraZo.Web.WebRequest(keys, desc, 2, http.Url);
			Assert.True(web.Request(PacketUtil.CreatePacket(new PG_CS_CONNECT { gid = 88 })));
			Pump(() => null != got, web.Update);
			Assert.Equal(88, got.curCash1);
		}
	}

	// L5
	[Fact]
	public void Secure_values_compute_and_report_tampering()
	{
		ev_int gold = 100;
		gold = gold + 50;
		ev_string name = "hero";
		Assert.Equal(150, (int)gold);
		Assert.Equal("hero", (string)name);

		// NaN reads back with no report, and an unset ev_double reads as 0.
		var messages = (System.Collections.ICollection)typeof(SecurityManager).GetField("_cont_message", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SecurityManager.Instance);
		int before = messages.Count;
		ev_float zero = 0f;
		ev_float ratio = zero / zero;
		ev_double double_zero = 0.0;
		ev_double double_ratio = double_zero / double_zero;
		Assert.True(float.IsNaN(ratio) && double.IsNaN(double_ratio));
		Assert.Equal(0.0, (double)default(ev_double));
		Assert.Equal(before, messages.Count);

		int reports = 0;
		SecurityManager.Instance.NotifySecurityDelegate = list => Interlocked.Exchange(ref reports, list.Count);
		object boxed = gold;
		typeof(ev_int).GetField("_org_value", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(boxed, 999);
		Assert.Equal(150, (int)(ev_int)boxed);
		SecurityManager.Instance.Start();
		Pump(() => 0 < Volatile.Read(ref reports), () => { });
	}

	// L6
	[Fact]
	public void Logger_passes_messages_at_and_above_its_level()
	{
		var lines = new List<string>();
		Logger.Instance.WriteLogDelegate = new Logger.OnWriteLog((level, message) => lines.Add(level + " " + message));
		Logger.Instance.WriteLogLevel = LogLevel.Warn;
		Logger.Instance.Debug("d");
		Logger.Instance.Info("i");
		Logger.Instance.Warn("w");
		Logger.Instance.Error("e");
		Logger.Instance.Fatal("f");
		Assert.Equal(new[] { "Warn w", "Error e", "Fatal f" }, lines);
	}

	class Counter : Subject<int>, JalraZo.Pattern.IObserver<int>
	{
		public int Sum;
		public void UpdateSubject(ISubject<int> subject, int notify_type) { Sum += notify_type; }
	}

	class SafeCounter : TsSubject<int> { }

	class Call : JalraZo.Pattern.IObserver<int>
	{
		readonly Action<ISubject<int>, Call> _on;
		public Call(Action<ISubject<int>, Call> on) { _on = on; }
		public void UpdateSubject(ISubject<int> subject, int notify_type) { _on(subject, this); }
	}

	class One : Singleton<One> { }

	// L7
	[Fact]
	public void Utilities_do_what_their_comments_say()
	{
		var pair = new PairGuid(Guid.NewGuid(), Guid.NewGuid());
		var packet = new Packet((ushort)1);
		pair.WriteTo(packet);
		packet.ReadPos = (uint)Constant.HEADER_SIZE;
		Assert.Equal(pair, new PairGuid(packet));
		Assert.True(PairGuid.Empty.IsNull);
		Guid low = new Guid(1, 0, 0, new byte[8]), high = new Guid(2, 0, 0, new byte[8]);
		Assert.True(0 < new PairGuid(high, low).CompareTo(new PairGuid(low, high)));

		Assert.Equal(60, MathExt.LCM(new List<int> { 4, 6, 10 }));
		Assert.Throws<ArgumentOutOfRangeException>(() => MathExt.LCM(0, 3));

		var line = new CommandLine(new[] { "--port", "80", "-Host", "127.0.0.1", "-dangling" });
		Assert.Equal(new object[] { 2, "80", "127.0.0.1" }, new object[] { line.Count, line["port"], line["host"] });

		var counter = new Counter();
		counter.Attach(counter);
		counter.Attach(counter);
		counter.Notify(2);
		Assert.True(counter.Detach(counter));
		counter.Notify(1);
		var safe = new SafeCounter();
		safe.Attach(counter);
		safe.Notify(10);
		Assert.Equal(15, counter.Sum);
		// An observer may leave during Notify; one that throws leaves the list open to changes.
		int calls = 0;
		counter.Attach(new Call((subject, self) => { calls++; subject.Detach(self); }));
		counter.Notify(0);
		counter.Notify(0);
		Assert.Equal(1, calls);
		safe.Attach(new Call((subject, self) => { throw new InvalidOperationException(); }));
		Assert.Throws<InvalidOperationException>(() => safe.Notify(0));
		var clear = new Thread(safe.ClearObserver) { IsBackground = true };
		clear.Start();
		Assert.True(clear.Join(5000));

		var multi = new MultiSortedDictionary<int, string>();
		multi.Add(2, "b"); multi.Add(1, "a"); multi.Add(2, "c");
		multi.Remove(2, "b");
		Assert.Equal(new[] { 1, 2 }, multi.Keys);
		Assert.Equal(new[] { "c" }, multi[2]);
		Assert.Empty(multi[3]);

		Assert.Same(One.Instance, One.Instance);
		Random other = null;
		var thread = new Thread(() => other = ThreadSafeRandom.Instance);
		thread.Start();
		thread.Join();
		Assert.Same(ThreadSafeRandom.Instance, ThreadSafeRandom.Instance);
		Assert.NotSame(ThreadSafeRandom.Instance, other);
	}
}
