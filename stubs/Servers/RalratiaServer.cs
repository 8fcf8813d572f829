// Stand-in for the Ralratia game/billing server: CalveVan messages in the Session_Ralratia framing over TCP on 127.0.0.1, with per device uuid its cash, buy sequence and queued gifts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CalveVan;
using JalraZo.Buffer;
using JalraZo.Net;
using Newtonsoft.Json;

namespace Servers
{
    public class RalratiaServer
    {
        // One device: its balances (curCash1..3 of the answers; the game reads 1 as cash, 2 as gold), the last buy
        // sequence handed out, the buys requested and not yet resolved, the results of the resolved ones, and the
        // queued gifts (item index: 0 cash, else gold; amount).
        public class Account
        {
            [JsonProperty] public readonly int[] Cash = new int[3];
            public int BuySeq;
            public readonly Dictionary<int, PG_CS_BUY_ITEM_ANDROID_REQUEST_V4> OpenBuys = new Dictionary<int, PG_CS_BUY_ITEM_ANDROID_REQUEST_V4>();
            public readonly Dictionary<int, PG_CS_BUY_ITEM_ANDROID_RESULT_V4> Results = new Dictionary<int, PG_CS_BUY_ITEM_ANDROID_RESULT_V4>();
            public readonly List<KeyValuePair<int, int>> Gifts = new List<KeyValuePair<int, int>>();
        }

        public const string AnyDevice = "*";
        // Guarded by locking Accounts itself (GetAccount and QueueGift do).
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        // Called after each message handled (outside the lock), e.g. to save Accounts.
        public Action Changed;
        TcpListener _listener;
        readonly List<TcpClient> _clients = new List<TcpClient>();
        bool _stopped; // guarded by locking _clients: a connection accepted while stopping is closed

        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            lock (_clients) _stopped = false;
            new Thread(Accept) { IsBackground = true }.Start();
            Log("listening on 127.0.0.1:" + port);
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_clients)
            {
                _stopped = true;
                foreach (TcpClient client in _clients.ToArray()) client.Close();
            }
        }

        public Account GetAccount(string uuid)
        {
            lock (Accounts)
            {
                Account account;
                if (!Accounts.TryGetValue(uuid, out account)) Accounts.Add(uuid, account = new Account());
                return account;
            }
        }

        public void QueueGift(string uuid, int itemIndex, int amount)
        {
            lock (Accounts) GetAccount(uuid).Gifts.Add(new KeyValuePair<int, int>(itemIndex, amount));
            Log(string.Format("gift queued for {0}: item {1} x {2}", uuid, itemIndex, amount));
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    bool stopped;
                    lock (_clients)
                    {
                        if (!(stopped = _stopped)) _clients.Add(client);
                    }
                    if (stopped) client.Close();
                    else new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { } // Stop closed the listener
        }

        // A message is [Type u16][Length u16, the header counted][body]. Each answer goes out whole in one write, since
        // Session_Ralratia.Parsing takes a packet only when all of it has arrived. The uuid of the connection is the one
        // its CONNECT (or CASH_INCREASE_DECREASE) named.
        void Serve(TcpClient client)
        {
            string uuid = null;
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] head = new byte[Constant.HEADER_SIZE];
                while (Fill(stream, head, 0))
                {
                    Packet header = new Packet(head);
                    header.PullHeader();
                    byte[] buffer = new byte[Math.Max((int)header.Header.Length, head.Length)];
                    Array.Copy(head, buffer, head.Length);
                    if (!Fill(stream, buffer, head.Length)) break;
                    Packet request = new Packet(buffer);
                    request.PullHeader();
                    Packet answer;
                    lock (Accounts) answer = Handle(request, header.Header.Length >= head.Length, ref uuid);
                    if (null != Changed) Changed();
                    answer.Build();
                    stream.Write(answer.Buffer, (int)answer.ReadPos, (int)answer.Length);
                }
            }
            catch (Exception e) { Log("connection ended: " + e.Message); }
            lock (_clients) _clients.Remove(client);
            client.Close();
        }

        static bool Fill(Stream stream, byte[] buffer, int offset)
        {
            while (offset < buffer.Length)
            {
                int read = stream.Read(buffer, offset, buffer.Length - offset);
                if (0 == read) return false;
                offset += read;
            }
            return true;
        }

        // The CS messages are read in the order of their WriteTo, the answers written in the order of the SC messages'
        // ReadFrom; each SC id is its CS id + 1.
        Packet Handle(Packet p, bool framed, ref string uuid)
        {
            ushort type = p.Header.Type;
            try
            {
                if (!framed) throw new InvalidDataException("header length " + p.Header.Length);
                if (type == CommandID.CS_CONNECT)
                {
                    PG_CS_CONNECT m = new PG_CS_CONNECT { uuid = p.ReadASCII(64), phoneNumber = p.ReadASCII(64), udid = p.ReadASCII(64), phoneModel = p.ReadASCII(30), appVer = p.ReadASCII(10), saleCode = p.ReadByte(), companyCode = p.ReadByte(), gid = p.ReadInt(), lastBuySeq = p.ReadInt() };
                    End(p);
                    Log(string.Format("CONNECT uuid={0} model={1} appVer={2} sale={3} company={4} gid={5} lastBuySeq={6}", m.uuid, m.phoneModel, m.appVer, m.saleCode, m.companyCode, m.gid, m.lastBuySeq));
                    if (string.IsNullOrEmpty(m.uuid)) return Fail(type, ACK.ACK_INVALID_DATA, "no uuid");
                    if (AnyDevice == m.uuid) return Fail(type, ACK.ACK_INVALID_DATA, "uuid \"*\" is the wildcard, not a device");
                    uuid = m.uuid;
                    Account next, account = GetAccount(uuid);
                    // "*" is the next device to CONNECT: its cash and gifts (given before its uuid is known) go to this one.
                    if (Accounts.TryGetValue(AnyDevice, out next) && Accounts.Remove(AnyDevice))
                    {
                        for (int i = 0; i < 3; i++) account.Cash[i] += next.Cash[i];
                        account.Gifts.AddRange(next.Gifts);
                    }
                    return Cash(CommandID.SC_CONNECT, ACK.ACK_OK, account);
                }
                if (type == CommandID.CS_CASH_INCREASE_DECREASE)
                {
                    PG_CS_CASH_INCREASE_DECREASE m = new PG_CS_CASH_INCREASE_DECREASE { uuid = p.ReadASCII(64), phoneNumber = p.ReadASCII(64), udid = p.ReadASCII(64), appVer = p.ReadASCII(10), saleCode = p.ReadByte(), companyCode = p.ReadByte(), gid = p.ReadInt(), inDecreaseValue1 = p.ReadInt(), descript1 = p.ReadASCII(30), inDecreaseValue2 = p.ReadInt(), descript2 = p.ReadASCII(30), inDecreaseValue3 = p.ReadInt(), descript3 = p.ReadASCII(30) };
                    End(p);
                    Log(string.Format("CASH_INCREASE_DECREASE uuid={0} gid={1} {2} {3}, {4} {5}, {6} {7}", m.uuid, m.gid, m.inDecreaseValue1, m.descript1, m.inDecreaseValue2, m.descript2, m.inDecreaseValue3, m.descript3));
                    if (string.IsNullOrEmpty(m.uuid)) return Fail(type, ACK.ACK_INVALID_DATA, "no uuid");
                    uuid = m.uuid;
                    Account account = GetAccount(uuid);
                    long[] sums = { (long)account.Cash[0] + m.inDecreaseValue1, (long)account.Cash[1] + m.inDecreaseValue2, (long)account.Cash[2] + m.inDecreaseValue3 };
                    if (sums.Any(sum => sum < 0 || sum > int.MaxValue)) return Cash(CommandID.SC_CASH_INCREASE_DECREASE, ACK.ACK_NO_REMAIN_CASH, account);
                    for (int i = 0; i < 3; i++) account.Cash[i] = (int)sums[i];
                    return Cash(CommandID.SC_CASH_INCREASE_DECREASE, ACK.ACK_OK, account);
                }
                if (type == CommandID.CS_REQUEST_GIFT_V4)
                {
                    End(p);
                    Log("REQUEST_GIFT uuid=" + uuid);
                    if (null == uuid) return Fail(type, ACK.ACK_ERROR, "no CONNECT on this connection");
                    Account account = GetAccount(uuid);
                    List<KeyValuePair<int, int>> gifts = account.Gifts.Take(byte.MaxValue).ToList();
                    account.Gifts.RemoveRange(0, gifts.Count);
                    foreach (KeyValuePair<int, int> gift in gifts) account.Cash[0 == gift.Key ? 0 : 1] += gift.Value;
                    return Gift(0 < gifts.Count ? ACK.ACK_OK : ACK.ACK_NO_DATA, gifts, account);
                }
                if (type == CommandID.CS_BUY_ITEM_ANDROID_REQUEST_V4 || type == CommandID.CS_BUY_ITEM_REG_V4)
                {
                    // PG_CS_BUY_ITEM_REG_V4.WriteTo writes the same fields in the same order.
                    PG_CS_BUY_ITEM_ANDROID_REQUEST_V4 m = new PG_CS_BUY_ITEM_ANDROID_REQUEST_V4 { itemType = p.ReadByte(), itemName = p.ReadASCII(40), itemPaycode = p.ReadASCII(12), itemPrice = p.ReadInt(), itemAmount = p.ReadInt(), lvStage = p.ReadASCII(20), curSlot = p.ReadInt() };
                    End(p);
                    Log(string.Format("{0} uuid={1} type={2} name={3} paycode={4} price={5} amount={6} stage={7} slot={8}", type == CommandID.CS_BUY_ITEM_REG_V4 ? "BUY_ITEM_REG" : "BUY_ITEM_ANDROID_REQUEST", uuid, m.itemType, m.itemName, m.itemPaycode, m.itemPrice, m.itemAmount, m.lvStage, m.curSlot));
                    if (null == uuid) return Fail(type, ACK.ACK_ERROR, "no CONNECT on this connection");
                    if (0 >= m.itemAmount) return Fail(type, ACK.ACK_INVALID_DATA, "no amount");
                    Account account = GetAccount(uuid);
                    // A registration carries no payment result: it is logged and credits nothing.
                    if (type == CommandID.CS_BUY_ITEM_REG_V4) return Cash(CommandID.SC_BUY_ITEM_REG_V4, ACK.ACK_OK, account);
                    account.OpenBuys.Add(++account.BuySeq, m);
                    Packet answer = new Packet(CommandID.SC_BUY_ITEM_ANDROID_REQUEST_V4);
                    answer.Write((byte)ACK.ACK_OK);
                    answer.Write(account.BuySeq);
                    Log(string.Format("answer {0} ack={1} buySeq={2}", answer.Header.Type, ACK.ACK_OK, account.BuySeq));
                    return answer;
                }
                if (type == CommandID.CS_BUY_ITEM_ANDROID_RESULT_V4)
                {
                    PG_CS_BUY_ITEM_ANDROID_RESULT_V4 m = new PG_CS_BUY_ITEM_ANDROID_RESULT_V4 { buySeq = p.ReadInt(), result = p.ReadByte(), errCode = p.ReadInt(), subErrCode = p.ReadInt() };
                    End(p);
                    Log(string.Format("BUY_ITEM_ANDROID_RESULT uuid={0} buySeq={1} result={2} errCode={3} subErrCode={4}", uuid, m.buySeq, m.result, m.errCode, m.subErrCode));
                    if (null == uuid) return Fail(type, ACK.ACK_ERROR, "no CONNECT on this connection");
                    Account account = GetAccount(uuid);
                    PG_CS_BUY_ITEM_ANDROID_REQUEST_V4 buy;
                    if (!account.OpenBuys.TryGetValue(m.buySeq, out buy)) return Fail(type, ACK.ACK_INVALID_DATA, "no open buy " + m.buySeq);
                    account.OpenBuys.Remove(m.buySeq);
                    account.Results.Add(m.buySeq, m);
                    // result 1 is paid (BuyAndroidSeq.PurchaseSucceeded); anything else (errCode 1 cancelled, 2 failed) is
                    // recorded and credits nothing. The report itself is taken: ACK_OK with the balances, which the game
                    // reads as the end of an unpaid buy (BuyAndroidSeq.OnSuccess grants only a paid one); a failing ack
                    // would offer a network retry that starts a new buy, or quit.
                    if (1 == m.result) account.Cash[1 == buy.itemType ? 1 : 0] += buy.itemAmount;
                    Log(string.Format("buy {0} ({1} x {2}) {3}", m.buySeq, buy.itemName, buy.itemAmount, 1 == m.result ? "paid: credited" : (1 == m.errCode ? "cancelled" : "failed") + ", not paid: nothing credited"));
                    return Cash(CommandID.SC_BUY_ITEM_ANDROID_RESULT_V4, ACK.ACK_OK, account);
                }
                return Fail(type, ACK.ACK_ERROR, "unknown message");
            }
            catch (Exception e)
            {
                return Fail(type, ACK.ACK_INVALID_DATA, "malformed: " + e.Message);
            }
        }

        static void End(Packet p)
        {
            if (0 != p.Length) throw new InvalidDataException(p.Length + " bytes too many");
        }

        // The layout of PG_SC_CONNECT, PG_SC_CASH_INCREASE_DECREASE, PG_SC_BUY_ITEM_ANDROID_RESULT_V4 and
        // PG_SC_BUY_ITEM_REG_V4: ack, curCash1..3.
        static Packet Cash(ushort id, sbyte ack, Account account)
        {
            Packet answer = new Packet(id);
            answer.Write((byte)ack);
            for (int i = 0; i < 3; i++) answer.Write(null == account ? 0 : account.Cash[i]);
            Log(string.Format("answer {0} ack={1} cash={2}", id, ack, null == account ? "-" : string.Join(",", account.Cash)));
            return answer;
        }

        // PG_SC_REQUEST_GIFT_V4: ack, itemCount, (itemIndex, itemMount) each, curCash1..3.
        static Packet Gift(sbyte ack, List<KeyValuePair<int, int>> gifts, Account account)
        {
            Packet answer = new Packet(CommandID.SC_REQUEST_GIFT_V4);
            answer.Write((byte)ack);
            answer.Write((byte)gifts.Count);
            foreach (KeyValuePair<int, int> gift in gifts)
            {
                answer.Write(gift.Key);
                answer.Write(gift.Value);
            }
            for (int i = 0; i < 3; i++) answer.Write(null == account ? 0 : account.Cash[i]);
            Log(string.Format("answer {0} ack={1} gifts=[{2}] cash={3}", CommandID.SC_REQUEST_GIFT_V4, ack, string.Join(" ", gifts.Select(g => g.Key + "x" + g.Value)), null == account ? "-" : string.Join(",", account.Cash)));
            return answer;
        }

        // A refusal in the layout of the answer the client waits for; an unknown message gets id + 1 with the ack alone.
        static Packet Fail(ushort type, sbyte ack, string why)
        {
            Log("refused " + type + ": " + why);
            ushort id = (ushort)(type + 1);
            if (type == CommandID.CS_REQUEST_GIFT_V4) return Gift(ack, new List<KeyValuePair<int, int>>(), null);
            if (type == CommandID.CS_CONNECT || type == CommandID.CS_CASH_INCREASE_DECREASE || type == CommandID.CS_BUY_ITEM_ANDROID_RESULT_V4 || type == CommandID.CS_BUY_ITEM_REG_V4) return Cash(id, ack, null);
            Packet answer = new Packet(id);
            answer.Write((byte)ack);
            if (type == CommandID.CS_BUY_ITEM_ANDROID_REQUEST_V4) answer.Write(0);
            Log(string.Format("answer {0} ack={1}", id, ack));
            return answer;
        }

        static void Log(string line)
        {
            Console.WriteLine("[ralratia] " + line);
        }
    }
}
