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

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>Where the game keeps its files: the current directory.</summary>
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }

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

        /// <summary>Ends the player (hasQuit; PlayerPrefs are saved on each change already).</summary>
        public static void Quit() { hasQuit = true; }

        internal static void Reset()
        {
            _levels.Clear();
            hasQuit = false;
            loadedLevelName = null;
        }
    }
}
