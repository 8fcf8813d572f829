// Stand-in for UnityEngine.Application: a Linux desktop player; levels are scene builders registered by name; Quit ends the player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        static readonly Dictionary<string, Action> _levels = new Dictionary<string, Action>();
        static string _persistentDataPath;

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>Where the game keeps its files; by default the current directory (settable).</summary>
        public static string persistentDataPath
        {
            get { return _persistentDataPath ?? Directory.GetCurrentDirectory(); }
            set { _persistentDataPath = value; }
        }

        /// <summary>The user's language, from the current UI culture (settable).</summary>
        public static SystemLanguage systemLanguage { get; set; }

        static Application()
        {
            backgroundLoadingPriority = ThreadPriority.Normal;
            systemLanguage = Language(CultureInfo.CurrentUICulture);
        }

        static SystemLanguage Language(CultureInfo culture)
        {
            switch (culture.TwoLetterISOLanguageName)
            {
                case "af": return SystemLanguage.Afrikaans;
                case "en": return SystemLanguage.English;
                case "fr": return SystemLanguage.French;
                case "de": return SystemLanguage.German;
                case "ja": return SystemLanguage.Japanese;
                case "ko": return SystemLanguage.Korean;
                case "zh": return SystemLanguage.ChineseSimplified;
                case "iv": return SystemLanguage.English;
                default: return SystemLanguage.Unknown;
            }
        }

        /// <summary>Scene code: registers the builder of a level (it creates the level's objects).</summary>
        public static void RegisterLevel(string name, Action build) { _levels[name] = build; }

        internal static Action Level(string name)
        {
            Action build;
            return name != null && _levels.TryGetValue(name, out build) ? build : null;
        }

        /// <summary>Destroys the objects not kept by DontDestroyOnLoad and builds the named level (at the end of the frame).</summary>
        public static void LoadLevel(string name) { Runtime.LoadLevel(name, null); }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            Runtime.LoadLevel(levelName, op);
            return op;
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        /// <summary>True once Quit was called: the player stops.</summary>
        public static bool hasQuit { get; private set; }

        /// <summary>Raised once when Quit is called.</summary>
        public static event Action quitting;

        /// <summary>Saves PlayerPrefs and ends the player (hasQuit, quitting).</summary>
        public static void Quit()
        {
            if (hasQuit) return;
            hasQuit = true;
            PlayerPrefs.Save();
            Action q = quitting;
            if (q != null) q();
        }

        internal static void Reset()
        {
            _levels.Clear();
            hasQuit = false;
            loadedLevelName = null;
        }
    }
}
