// The far side of the library tests: a one-connection TCP server and an HTTP server on 127.0.0.1
// that frame packets as the library's sessions and web requests do, with the library's Packet,
// EncHeader and AESCipher.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using JalraZo.Buffer;
using JalraZo.Net;
using JalraZo.Security;
using Xunit;

public enum Framing { Ralratia, Enc, NoneEnc }

// 1000 test-made strings for the code that draws key indexes below 1000 (JalraZo.Web.WebRequest).
public class TestKeys : IKeyTable
{
	public string this[ushort param] { get { return "test key " + param; } }
	public int Length { get { return 1000; } }
}

public static class Wire
{
	public static byte[] Bytes(Packet packet)
	{
		return packet.Buffer.Skip((int)packet.ReadPos).Take((int)packet.Length).ToArray();
	}

	// A built packet behind the 12-byte header; encrypted with key and IV entry 0 unless plain.
	public static byte[] Seal(Packet packet, IKeyTable keys)
	{
		byte[] body = Bytes(packet);
		var header = new EncHeader { OrgLength = (ushort)body.Length };
		if (null != keys)
		{
			using (var aes = new AESCipher(keys[0], keys[0]))
				aes.Encrypt(out body, body, 0, (uint)body.Length);
		}
		header.EncLength = (ushort)body.Length;
		if (null != keys)
			header.Crypt();
		var frame = new Packet(new byte[0]);
		frame.Write(header.OrgLength);
		frame.Write(header.EncLength);
		frame.Write(header.KeyIndex);
		frame.Write(header.IvIndex);
		frame.Write(header.SequenceIndex);
		return Bytes(frame).Concat(body).ToArray();
	}

	// The packet inside a sealed frame, its header pulled.
	public static Packet Open(byte[] frame, IKeyTable keys)
	{
		var packet = new Packet(frame);
		var header = new EncHeader();
		Assert.True(header.Parsing(ref packet));
		byte[] body = Bytes(packet);
		if (null != keys)
		{
			header.Crypt();
			using (var aes = new AESCipher(keys[header.KeyIndex], keys[header.IvIndex]))
				aes.Decrypt(out body, body, 0, body.Length);
		}
		var opened = new Packet(body);
		Assert.True(opened.PullHeader());
		return opened;
	}
}

public sealed class TcpPeer : IDisposable
{
	readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
	readonly Framing _framing;
	Socket _socket;

	public TcpPeer(Framing framing)
	{
		_framing = framing;
		_listener.Start();
	}

	public IPEndPoint EndPoint { get { return (IPEndPoint)_listener.LocalEndpoint; } }

	Socket Socket
	{
		get
		{
			if (null == _socket)
			{
				var accept = _listener.AcceptSocketAsync();
				Assert.True(accept.Wait(5000), "no connection");
				_socket = accept.Result;
				_socket.NoDelay = true;
				_socket.ReceiveTimeout = 5000;
			}
			return _socket;
		}
	}

	byte[] Read(int count)
	{
		byte[] bytes = new byte[count];
		for (int got = 0; got < count; )
		{
			int n = Socket.Receive(bytes, got, count - got, SocketFlags.None);
			Assert.True(0 < n, "peer closed");
			got += n;
		}
		return bytes;
	}

	public Packet ReadPacket()
	{
		if (Framing.Ralratia == _framing)
		{
			byte[] head = Read(4);
			var packet = new Packet(head.Concat(Read(BitConverter.ToUInt16(head, 2) - 4)).ToArray());
			Assert.True(packet.PullHeader());
			return packet;
		}
		byte[] enc = Read(Constant.ENC_HEADER_SIZE);
		int length = BitConverter.ToUInt16(enc, 2) ^ (Framing.Enc == _framing ? Constant.XOR_KEY : 0);
		return Wire.Open(enc.Concat(Read(length)).ToArray(), Framing.Enc == _framing ? new KeyTable() : null);
	}

	// Writes the built packet framed; split > 0 sends it in two writes, the first split bytes long.
	public void WritePacket(Packet packet, int split = 0)
	{
		packet.Build();
		byte[] frame = Framing.Ralratia == _framing ? Wire.Bytes(packet) : Wire.Seal(packet, Framing.Enc == _framing ? new KeyTable() : null);
		if (0 < split)
		{
			Socket.Send(frame, split, SocketFlags.None);
			Thread.Sleep(300);
		}
		Socket.Send(frame, split, frame.Length - split, SocketFlags.None);
	}

	public void Dispose()
	{
		if (null != _socket)
			_socket.Close();
		_listener.Stop();
	}
}

// Answers every POST with answer(body), written as ASCII.
public sealed class HttpPeer : IDisposable
{
	readonly HttpListener _listener = new HttpListener();

	int _answered;

	public HttpPeer(Func<byte[], string> answer)
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		_listener.Prefixes.Add(Url);
		_listener.Start();
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext context = _listener.GetContext();
					var body = new MemoryStream();
					context.Request.InputStream.CopyTo(body);
					ContentType = context.Request.ContentType;
					byte[] reply = System.Text.Encoding.ASCII.GetBytes(answer(body.ToArray()));
					context.Response.OutputStream.Write(reply, 0, reply.Length);
					context.Response.Close();
					Interlocked.Increment(ref _answered);
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
	}

	public string Url { get; private set; }
	public string ContentType { get; private set; }
	public int Answered { get { return Volatile.Read(ref _answered); } }

	public void Dispose()
	{
		_listener.Close();
	}
}
