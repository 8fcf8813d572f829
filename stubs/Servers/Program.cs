// Stand-in for the game's servers as one program: starts the Ralratia and the web stand-ins on 127.0.0.1 and runs until killed or until its standard input closes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Newtonsoft.Json;

namespace Servers
{
    public static class Program
    {
        const string Usage = "Servers [--ralratia-port N] [--web-port N] [--gift UUID:ITEM:AMOUNT]... [--notice-title ID --notice-msg ID] [--no-event] [--state FILE] [--until-killed]\n"
            + "  UUID * is the next device to CONNECT. ITEM: 0 cash, other gold. The notice's title and message are StringTable id names. --state: the accounts and attendances kept in FILE across runs. --until-killed: ignore the end of standard input.";

        // What --state keeps: the devices' accounts and their stamp attendances.
        class State
        {
            public Dictionary<string, RalratiaServer.Account> Accounts = new Dictionary<string, RalratiaServer.Account>();
            public Dictionary<string, WebServer.Attendance> Attendances = new Dictionary<string, WebServer.Attendance>();
        }

        public static int Main(string[] args)
        {
            RalratiaServer ralratia = new RalratiaServer();
            WebServer web = new WebServer();
            int ralratiaPort = 19300, webPort = 19380;
            bool untilKilled = false;
            string stateFile = null;
            List<Action> gifts = new List<Action>(); // queued after the state is read
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--ralratia-port": ralratiaPort = int.Parse(args[++i]); break;
                        case "--web-port": webPort = int.Parse(args[++i]); break;
                        case "--notice-title": web.NoticeTitle = args[++i]; break;
                        case "--notice-msg": web.NoticeMsg = args[++i]; break;
                        case "--no-event": web.Event = null; break;
                        case "--until-killed": untilKilled = true; break;
                        case "--state": stateFile = args[++i]; break;
                        case "--gift":
                            string gift = args[++i];
                            int amountAt = gift.LastIndexOf(':'), itemAt = gift.LastIndexOf(':', amountAt - 1);
                            string uuid = gift.Substring(0, itemAt);
                            int item = int.Parse(gift.Substring(itemAt + 1, amountAt - itemAt - 1)), amount = int.Parse(gift.Substring(amountAt + 1));
                            gifts.Add(() => ralratia.QueueGift(uuid, item, amount));
                            break;
                        default: throw new ArgumentException(args[i]);
                    }
                }
            }
            catch (Exception)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            if (null != stateFile)
            {
                State state = File.Exists(stateFile) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(stateFile)) : new State();
                foreach (var account in state.Accounts) ralratia.Accounts.Add(account.Key, account.Value);
                foreach (var attendance in state.Attendances) web.Attendances.Add(attendance.Key, attendance.Value);
                object saving = new object();
                ralratia.Changed = web.Changed = () =>
                {
                    lock (saving)
                    {
                        string json;
                        lock (ralratia.Accounts) lock (web.Attendances) json = JsonConvert.SerializeObject(new State { Accounts = ralratia.Accounts, Attendances = web.Attendances });
                        File.WriteAllText(stateFile, json);
                    }
                };
            }
            foreach (Action queue in gifts) queue();
            ralratia.Start(ralratiaPort);
            web.Start(webPort);
            if (untilKilled) Thread.Sleep(Timeout.Infinite);
            while (null != Console.In.ReadLine()) { }
            web.Stop();
            ralratia.Stop();
            return 0;
        }
    }
}
