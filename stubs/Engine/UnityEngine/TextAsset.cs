// Stand-in for UnityEngine.TextAsset: a text file's bytes and its text (UTF-8; a byte order mark stays as its first character, as the engine gives it).
using System.Text;

namespace UnityEngine
{
    public sealed class TextAsset : Object
    {
        readonly byte[] _bytes;

        public TextAsset(byte[] bytes) { _bytes = bytes; }
        public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text); }

        public byte[] bytes { get { return _bytes; } }

        public string text { get { return Encoding.UTF8.GetString(_bytes); } }
    }
}
