// Stand-in for the game's servers as one program: starts the Ralratia and the web stand-ins on 127.0.0.1 and runs until killed or until its standard input closes.
using System;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        const string Usage = "Servers [--ralratia-port N] [--web-port N] [--gift UUID:ITEM:AMOUNT]... [--notice-title ID --notice-msg ID] [--no-event] [--until-killed]\n"
            + "  ITEM: 0 cash, other gold. The notice's title and message are StringTable id names. --until-killed: ignore the end of standard input.";

        public static int Main(string[] args)
        {
            RalratiaServer ralratia = new RalratiaServer();
            WebServer web = new WebServer();
            int ralratiaPort = 19300, webPort = 19380;
            bool untilKilled = false;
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
                        case "--gift":
                            string gift = args[++i];
                            int amountAt = gift.LastIndexOf(':'), itemAt = gift.LastIndexOf(':', amountAt - 1);
                            ralratia.QueueGift(gift.Substring(0, itemAt), int.Parse(gift.Substring(itemAt + 1, amountAt - itemAt - 1)), int.Parse(gift.Substring(amountAt + 1)));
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
