// Stand-in for the game's web servers, over HTTP on 127.0.0.1: the notice (TitleState), the weekly stamp events (WeekEventService) and Colog (CologEventHandler).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using JalraZo.Security;
using Newtonsoft.Json;

namespace Servers
{
    public class WebServer
    {
        // The arguments that WeekEventService.Init and CologEventHandler.Init pass to AESCipher.
        static readonly string[] StampCipher = { "AES_KEY_PLACEHOLDER", "AES_IV_PLACEHOLDER" };
        static readonly string[] CologCipher = { "YOUR_COLOG_AES_KEY", "YOUR_COLOG_AES_IV" };

        const int ERROR_INPUT = (int)WeekEventManager.WeekEventResult.ERROR_INPUT, OK = (int)WeekEventManager.WeekEventResult.OK,
            NOT_EVENT = (int)WeekEventManager.WeekEventResult.NOT_EVENT, NOT_YET = (int)WeekEventManager.WeekEventResult.NOT_YET, FULL = (int)WeekEventManager.WeekEventResult.FULL;

        // The one stamp event: a day's reward each (G gold, C cash, then the amount), running from Start for as many
        // days; Msg is the StringTable id name the event popup shows.
        public class StampEvent
        {
            public string Code = "WEEK1";
            public string Title = "";
            public string Msg = "DailyEvent_Notify_Desc_Normal";
            public DateTime Start = DateTime.Today;
            public string[] Items = { "G100", "G200", "C1", "G300", "G400", "C2", "G500" };
            public DateTime End { get { return Start.AddDays(Items.Length); } }
        }

        public class Attendance
        {
            public int Count;
            public DateTime NextAttend;
        }

        // The notice's StringTable id names; empty is no notice.
        public string NoticeTitle = "", NoticeMsg = "";
        // null: no event.
        public StampEvent Event = new StampEvent();
        // By uuid; guarded by locking Attendances itself.
        public readonly Dictionary<string, Attendance> Attendances = new Dictionary<string, Attendance>();
        // Called after each stamp call answered (outside the lock), e.g. to save Attendances.
        public Action Changed;
        // Each Colog batch received, decrypted (or null when it did not decrypt); guarded by locking it.
        public readonly List<string> CologBatches = new List<string>();
        HttpListener _listener;

        public void Start(int port)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            Log("listening on http://127.0.0.1:" + port + "/");
        }

        public void Stop()
        {
            _listener.Close();
        }

        void Accept()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; } // Stop closed the listener
                try { Serve(context); }
                catch (Exception e) { Log("failed: " + e.Message); }
            }
        }

        // Routes by path: /notice, /colog/..., and the stamp calls by their last segment (eventcheck, event,
        // eventHistory, UserAttend) under any base path.
        void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            string[] segments = request.Url.AbsolutePath.Trim('/').Split('/');
            string last = segments[segments.Length - 1];
            Log(string.Format("{0} {1} ({2} bytes)", request.HttpMethod, request.Url.PathAndQuery, body.Length));
            string answer = null;
            try
            {
                if ("notice" == last) answer = Json("Title", NoticeTitle, "Msg", NoticeMsg);
                else if ("colog" == segments[0]) answer = Colog(body, request.QueryString["legnth"]);
                else if ("eventcheck" == last || "event" == last || "eventHistory" == last || "UserAttend" == last)
                {
                    lock (Attendances) answer = Stamp(last, Uuid(body), request.QueryString);
                    if (null != Changed) Changed();
                }
            }
            catch (Exception e) { Log("failed: " + e); }
            byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
            context.Response.StatusCode = null == answer ? 404 : 200;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            Log("answer " + context.Response.StatusCode + " " + (answer ?? ""));
        }

        string Colog(string body, string length)
        {
            string json = null;
            try { json = Decrypt(CologCipher, body); } catch (Exception) { }
            lock (CologBatches) CologBatches.Add(json);
            Log(null == json ? string.Format("colog batch of {0} bytes (did not decrypt)", body.Length) : "colog batch: " + json);
            return 0 < body.Length && length == Encoding.UTF8.GetByteCount(body).ToString() ? "1" : "0";
        }

        // WeekEventService posts the uuid encrypted with AESCipher.Encrypt (Base64 text); null when it does not decrypt.
        static string Uuid(string body)
        {
            try { return Decrypt(StampCipher, body); } catch (Exception) { return null; }
        }

        static string Decrypt(string[] keyIv, string text)
        {
            byte[] source = Convert.FromBase64String(text.Trim());
            byte[] plain;
            using (AESCipher cipher = new AESCipher(keyIv[0], keyIv[1])) cipher.Decrypt(out plain, source, 0, source.Length);
            return Encoding.UTF8.GetString(plain);
        }

        // The answers WeekEventService.WeekEventResult parses; times are DateTime ticks. Attending moves the next attend
        // time to the next midnight.
        string Stamp(string call, string uuid, System.Collections.Specialized.NameValueCollection query)
        {
            DateTime now = DateTime.Now;
            Log(string.Format("{0} uuid={1}", call, uuid));
            Attendance attendance = null;
            if (null != uuid && !Attendances.TryGetValue(uuid, out attendance)) Attendances.Add(uuid, attendance = new Attendance());
            bool running = null != Event && Event.Start <= now && now < Event.End;
            bool known = running && ("eventcheck" == call || "event" == call || Event.Code == query["eventCode"]);
            int code = null == uuid ? ERROR_INPUT : !known ? NOT_EVENT : attendance.Count >= Event.Items.Length ? FULL : OK;
            DateTime next = null == attendance || attendance.NextAttend < now ? now : attendance.NextAttend;
            string eventCode = null == Event ? "" : Event.Code;
            switch (call)
            {
                case "eventcheck":
                    return Json("ResultCode", code, "CurrentTime", now.Ticks, "NextAttendTime", next.Ticks, "Available", OK == code && now >= next, "eventCode", eventCode);
                case "event":
                    return Json("resultCode", code, "eventCode", eventCode, "eventMsg", null == Event ? "" : Event.Msg, "isZeroStamp", null != attendance && 0 == attendance.Count);
                case "eventHistory":
                    if (OK != code && FULL != code) return Json("resultCode", code, "eventCode", eventCode);
                    List<object> items = new List<object>();
                    for (int i = 0; i < Event.Items.Length; i++) items.Add(new Dictionary<string, object> { { "slotIndex", i + 1 }, { "itemCode", Event.Items[i] } });
                    return Json("resultCode", OK, "eventCode", eventCode, "eventMsg", Event.Msg, "eventTitle", Event.Title, "startTime", Event.Start.Ticks, "endTime", Event.End.Ticks,
                        "nextTime", next.Ticks, "nowTime", now.Ticks, "totalAttendCount", Event.Items.Length, "userAttendCount", attendance.Count, "itemCount", Event.Items.Length, "itemList", items);
                default: // UserAttend
                    if (OK == code && now < attendance.NextAttend) code = NOT_YET;
                    if (OK != code) return Json("resultCode", code, "eventCode", eventCode, "nextAttendTime", next.Ticks, "userAttendCount", null == attendance ? 0 : attendance.Count);
                    if ((attendance.Count + 1).ToString() != query["attendIdx"]) Log("attendIdx " + query["attendIdx"] + ", attended " + attendance.Count);
                    string itemCode = Event.Items[attendance.Count++];
                    attendance.NextAttend = now.Date.AddDays(1);
                    return Json("resultCode", OK, "eventCode", eventCode, "itemCode", itemCode, "nextAttendTime", attendance.NextAttend.Ticks, "userAttendCount", attendance.Count);
            }
        }

        static string Json(params object[] pairs)
        {
            Dictionary<string, object> json = new Dictionary<string, object>();
            for (int i = 0; i < pairs.Length; i += 2) json.Add((string)pairs[i], pairs[i + 1]);
            return JsonConvert.SerializeObject(json);
        }

        static void Log(string line)
        {
            Console.WriteLine("[web] " + line);
        }
    }
}
