// Stand-in for the engine's small enums and constants: SendMessageOptions, SystemLanguage, KeyCode, TouchPhase, ThreadPriority, QueueMode, RuntimePlatform, SleepTimeout.
namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public enum SystemLanguage
    {
        Afrikaans = 0, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23,
        ChineseSimplified = 40, Unknown = 42
    }

    public enum KeyCode { Escape = 27, Menu = 319 }

    public enum TouchPhase { Began = 0, Ended = 3 }

    public enum ThreadPriority { Normal = 2, High = 4 }

    public enum QueueMode { CompleteOthers = 0 }

    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, Android = 11, LinuxPlayer = 13 }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
