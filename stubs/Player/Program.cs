// Stand-in for the engine's player: it loads the game's first scene, runs frames, takes typed commands and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Text;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Commands, one a line, from a file named on the command line or from standard input:
    /// tap NAME, touch X Y, release, key escape, wait SECONDS, show, quit. Time moves only on wait and on the
    /// few frames that each tap, touch, release and key runs. After each command the changes of scene, panel
    /// and popup are printed (Debug.Log lines print as they happen).
    /// </summary>
    public static class Program
    {
        const string Usage = "commands: tap NAME, touch X Y, release, key escape, wait SECONDS, show, quit";

        // Frames run after a tap, touch, release or key, so that what it Invokes (on the next frame) has run.
        const int CommandFrames = 3;

        // The most game time given to the scenes to chain to the main scene (the one with the UIPanelManager).
        const float LoadSeconds = 10f;

        static Vector2 _touch;

        public static int Main(string[] args)
        {
            TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            bool echo = args.Length > 0 || Console.IsInputRedirected;
            Dictionary<string, string> before = Status();
            Application.systemLanguage = SystemLanguage.English;
            Scenes.Register();
            Application.LoadLevel(Scenes.First);
            for (int i = 0; i < LoadSeconds / Runtime.StepSeconds && UIPanelManager.instance == null && !Application.hasQuit; i++)
                Step();
            Frames();
            PrintChanges(before);
            string line;
            while (!Application.hasQuit && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                if (echo) Console.WriteLine("> " + line);
                before = Status();
                if (!Run(line)) break;
                PrintChanges(before);
            }
            Application.Quit();
            Console.Out.Flush();
            Environment.Exit(0);
            return 0;
        }

        static bool Run(string line)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            float x, y;
            switch (words[0])
            {
                case "tap":
                    if (words.Length < 2) break;
                    Tap(line.Substring(3).Trim());
                    return true;
                case "touch":
                    if (words.Length != 3 || !Number(words[1], out x) || !Number(words[2], out y)) break;
                    _touch = new Vector2(x, y);
                    Touch(TouchPhase.Began, POINTER_INFO.INPUT_EVENT.PRESS);
                    return true;
                case "release":
                    Touch(TouchPhase.Ended, POINTER_INFO.INPUT_EVENT.TAP);
                    return true;
                case "key":
                    if (words.Length != 2 || words[1] != "escape") break;
                    Input.PressKey(KeyCode.Escape);
                    Frames();
                    return true;
                case "wait":
                    if (words.Length != 2 || !Number(words[1], out x)) break;
                    for (int i = 0; i < Math.Ceiling(x / Runtime.StepSeconds - 1e-4) && !Application.hasQuit; i++) Step();
                    return true;
                case "show":
                    Show();
                    return true;
                case "quit":
                    return false;
            }
            Console.WriteLine(Usage);
            return true;
        }

        static bool Number(string s, out float value)
        {
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        static void Frames()
        {
            for (int i = 0; i < CommandFrames && !Application.hasQuit; i++) Step();
        }

        static readonly Stopwatch _clock = Stopwatch.StartNew();

        // One frame, paced to real time as a device runs it, so that answers from the network arrive in game time.
        static void Step()
        {
            Runtime.Step();
            int ahead = (int)(Time.realtimeSinceStartup * 1000 - _clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }

        // Presses the first active control (in hierarchy order) with that name or path that takes the press, as a finger would.
        static void Tap(string name)
        {
            bool found = false;
            foreach (AutoSpriteControlBase control in Controls())
            {
                if (!Matches(control.gameObject, name)) continue;
                found = true;
                if (!Visible(control.gameObject) || !control.Press()) continue;
                Frames();
                if (!(control is UIButton)) Console.WriteLine(Describe(control, name));
                return;
            }
            Console.WriteLine(found ? name + " takes no input now" : "no such button: " + name);
        }

        // A finger on the screen: the touch for the game's Input, and the pointer event for the shot button (the control
        // that covers the battlefield), as EZ GUI gives a press and, on lifting the finger over the control, a tap.
        static void Touch(TouchPhase phase, POINTER_INFO.INPUT_EVENT evt)
        {
            Input.SetTouch(_touch, phase);
            foreach (GameObject go in Shown())
            {
                if (go.GetComponent<ShotButtonHelper>() == null || go.GetComponent<UIButton>() == null) continue;
                POINTER_INFO ptr = new POINTER_INFO { evt = evt, devicePos = new Vector3(_touch.x, _touch.y, 0f) };
                go.GetComponent<UIButton>().OnInput(ref ptr);
                break;
            }
            Frames();
        }

        // The active GameObjects in hierarchy order: roots in creation order, each followed by its children.
        static List<GameObject> Shown()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in new List<GameObject>(Runtime.objects))
                if (go.transform.parent == null) Walk(go, list);
            return list;
        }

        static void Walk(GameObject go, List<GameObject> list)
        {
            if (!go.active) return;
            list.Add(go);
            foreach (Transform child in go.transform) Walk(child.gameObject, list);
        }

        static string Path(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        static bool Matches(GameObject go, string name)
        {
            string path = Path(go);
            return path == name || path.EndsWith("/" + name);
        }

        static AutoSpriteControlBase Control(GameObject go)
        {
            return (AutoSpriteControlBase)go.GetComponent<UIButton>() ?? (AutoSpriteControlBase)go.GetComponent<UIRadioBtn>()
                ?? go.GetComponent<UIStateToggleBtn>();
        }

        static List<AutoSpriteControlBase> Controls()
        {
            var list = new List<AutoSpriteControlBase>();
            foreach (GameObject go in Shown())
            {
                AutoSpriteControlBase control = Control(go);
                if (control != null) list.Add(control);
            }
            return list;
        }

        // The shortest end of the control's path that names no other active control.
        static string TapName(AutoSpriteControlBase control, List<AutoSpriteControlBase> all)
        {
            string[] parts = Path(control.gameObject).Split('/');
            string name = null;
            for (int k = 1; k <= parts.Length; k++)
            {
                name = string.Join("/", parts, parts.Length - k, k);
                int count = 0;
                foreach (AutoSpriteControlBase other in all)
                    if (Matches(other.gameObject, name)) count++;
                if (count == 1) break;
            }
            return name;
        }

        // Scaled to nothing, or moved far off the screen (the shop moves its hidden lists away), is not shown.
        static bool Visible(GameObject go)
        {
            Vector3 scale = go.transform.lossyScale;
            return scale.x != 0f && scale.y != 0f && Math.Abs(go.transform.position.x) < 100000f;
        }

        static string OneLine(string s) { return s.Replace("\r", "").Replace("\n", "\\n"); }

        // The popup's message: the texts that it spawned in its pool.
        static string PopupMessage()
        {
            var sb = new StringBuilder();
            foreach (KeyValuePair<string, SpawnPool> pool in PoolManager.Pools)
            {
                if (pool.Key != "PopupEffect") continue;
                for (int i = 0; i < pool.Value.Count; i++)
                    foreach (SpriteText text in pool.Value[i].GetComponentsInChildren<SpriteText>())
                        if (text.Text.Length > 0) sb.Append(sb.Length > 0 ? " " : "").Append(text.Text);
            }
            return OneLine(sb.ToString());
        }

        static string Then(string separator, string s) { return s.Length > 0 ? separator + s : s; }

        static Dictionary<string, string> Status()
        {
            var status = new Dictionary<string, string>();
            status["scene"] = Application.loadedLevelName;
            UIPanelManager panels = UIPanelManager.instance;
            status["panel"] = panels != null && panels.CurrentPanel != null ? panels.CurrentPanel.name : null;
            PopupUIGroup popup = PopupUIGroup._instance;
            status["popup"] = popup != null && popup.isShow ? OneLine(popup._titleSTH.lastString) + Then(" | ", PopupMessage()) : null;
            return status;
        }

        static void PrintChanges(Dictionary<string, string> before)
        {
            foreach (KeyValuePair<string, string> now in Status())
                if (now.Value != before[now.Key])
                    Console.WriteLine(now.Key + ": " + (now.Value ?? (now.Key == "popup" ? "closed" : "none")));
        }

        static string Describe(AutoSpriteControlBase control, string name)
        {
            if (control is UIStateToggleBtn) return "toggle " + name + " = " + ((UIStateToggleBtn)control).StateNum;
            if (control is UIRadioBtn) return "radio " + name + " = " + (((UIRadioBtn)control).Value ? "on" : "off");
            return "button " + name;
        }

        // What the screen shows, one item a line in hierarchy order: texts, bars, toggles, radio buttons and buttons.
        static void Show()
        {
            foreach (KeyValuePair<string, string> now in Status())
                if (now.Value != null) Console.WriteLine(now.Key + ": " + now.Value);
            List<AutoSpriteControlBase> controls = Controls();
            foreach (GameObject go in Shown())
            {
                if (!Visible(go)) continue;
                SpriteText text = go.GetComponent<SpriteText>();
                if (text != null && text.Text.Length > 0) Console.WriteLine("text " + go.name + ": " + OneLine(text.Text));
                UIProgressBar bar = go.GetComponent<UIProgressBar>();
                if (bar != null) Console.WriteLine("bar " + go.name + " = " + bar.Value.ToString("0.00", CultureInfo.InvariantCulture));
                AutoSpriteControlBase control = Control(go);
                if (control != null) Console.WriteLine(Describe(control, TapName(control, controls) + (control.controlIsEnabled ? "" : " (disabled)")));
            }
        }
    }
}
