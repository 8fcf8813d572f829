/*
 * Holds a string as UTF-8 bytes masked with a single random key byte, kept beside the plain
 * string, and rebuilds the text on every read. Set fills the fields and is called only from the
 * constructor, which the implicit conversion from string also uses, so an instance never changes
 * once made and a new value means a new instance with a new key. Every other member first runs
 * Get, which unmasks a copy, compares it with the plain string, reports any mismatch to
 * SecurityManager and then passes the call on to the matching string method.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

namespace JalraZo.Security
{
    /// <summary>
    /// Being a value type, a copy of an ev_string copies the key and the plain string and shares
    /// the same masked array; nothing writes to that array after Set, so copies stay consistent.
    /// default(ev_string) never runs Set and leaves the masked array null, so only instances made
    /// by the constructor or the conversion can be read.
    /// </summary>
    public struct ev_string
    {
        /// <summary>
        /// Mask byte applied to every byte of _enc_value, drawn anew in each Set.
        /// </summary>
        private byte _key;
        /// <summary>
        /// Masked UTF-8 bytes, so its length is a byte count that can exceed Length: "é" takes two
        /// bytes but one char.
        /// </summary>
        private byte[] _enc_value;
        /// <summary>
        /// Plain reference copy; Get checks the unmasked text against it and passes it to
        /// AddMessage on a mismatch.
        /// </summary>
        private string _org_value;
        /// <summary>
        /// All fields must be assigned before a struct constructor can call an instance method,
        /// which is why the defaults come before Set.
        /// </summary>
        public ev_string(string value)
        {
            // set default values
            _key = 0;
            _enc_value = null;
            _org_value = string.Empty;
            // set new value
            Set(value);
        }
        /// <summary>
        /// An empty string gives an empty array and the masking loop does nothing; a null string
        /// makes GetBytes throw ArgumentNullException, so an ev_string cannot hold null.
        /// </summary>
        private void Set(string value)
        {
            // init key & original value
            _key = (byte)SecurityManager.Instance.Random(255);
            _org_value = value;
            // XOR with the same key undoes itself: with key 0x5A, byte 0x41 is stored as 0x1B and
            // Get turns it back into 0x41.
            _enc_value = System.Text.Encoding.UTF8.GetBytes(value);
            // encrypt value
            for (int x = 0; x < _enc_value.Length; x++) _enc_value[x] ^= _key;
        }
        /// <summary>
        /// Costs a full decode and a string comparison on every call, and every public member below
        /// goes through it.
        /// </summary>
        private string Get()
        {
            // get encrypted value and decrypt
            byte[] tmp = new byte[_enc_value.Length];
            // Unmasking a copy keeps _enc_value masked; unmasking it in place would leave the
            // stored bytes plain, and the next read would mask them again and report a mismatch.
            _enc_value.CopyTo(tmp, 0);
            for (int x = 0; x < tmp.Length; x++) tmp[x] ^= _key;
            // check original value
            string value = System.Text.Encoding.UTF8.GetString(tmp);
            // String != compares ordinally. On a mismatch the key, plain copy and masked bytes are
            // reported, but the unmasked text is still returned, not the plain copy, so callers
            // receive whatever the masked bytes decode to.
            if (_org_value != value) SecurityManager.Instance.AddMessage(_key, _org_value, _enc_value, "ev_string, invalid data");
            // return decrypted value
            return value;
        }
        /// <summary>
        /// Another ev_string is compared by unmasked text through ==, so equal text with different
        /// keys counts as equal. A string passed as object is not an ev_string and gives false;
        /// Equals(string) handles that case.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(this, obj))
                return true;
            // get value of ev_string
            if (obj is ev_string)
                return this == (ev_string)obj;
            // fails ...
            return false;
        }
        /// <summary>
        /// Hashes the unmasked text, which matches ==: equal texts give equal hashes whatever their
        /// keys.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Get().GetHashCode();
        }
        public override string ToString()
        {
            return Get().ToString();
        }
        /// <summary>
        /// Counts UTF-16 chars of the unmasked text, not the masked bytes.
        /// </summary>
        public int Length => Get().Length;

        /// <summary>
        /// Each index access decodes the whole string, so a loop that reads Length and this[i] on
        /// every pass decodes it twice per character. An index out of range throws
        /// IndexOutOfRangeException.
        /// </summary>
        public char this[int index] => Get()[index];

        /// <summary>
        /// Returns the decoded string typed as object, not a new ev_string.
        /// </summary>
        public object Clone()
        {
            return Get().Clone();
        }
        /// <summary>
        /// string.CompareTo(object) accepts only a string or null and throws ArgumentException for
        /// anything else, including a boxed ev_string, which must first be converted to string.
        /// </summary>
        public int CompareTo(object value)
        {
            return Get().CompareTo(value);
        }
        /// <summary>
        /// Culture-sensitive comparison; a null strB sorts first, so any text compares greater and
        /// the result is 1.
        /// </summary>
        public int CompareTo(string strB)
        {
            return Get().CompareTo(strB);
        }
        public bool Contains(string value)
        {
            return Get().Contains(value);
        }
        public void CopyTo(int sourceIndex, char[] destination, int destinationIndex, int count)
        {
            Get().CopyTo(sourceIndex, destination, destinationIndex, count);
        }
        public bool EndsWith(string value)
        {
            return Get().EndsWith(value);
        }
        public bool EndsWith(string value, StringComparison comparisonType)
        {
            return Get().EndsWith(value, comparisonType);
        }
        public bool EndsWith(string value, bool ignoreCase, CultureInfo culture)
        {
            return Get().EndsWith(value, ignoreCase, culture);
        }
        /// <summary>
        /// Ordinal comparison with the unmasked text; a null argument gives false.
        /// </summary>
        public bool Equals(string value)
        {
            return Get().Equals(value);
        }
        public bool Equals(string value, StringComparison comparisonType)
        {
            return Get().Equals(value, comparisonType);
        }
        /// <summary>
        /// Enumerates a single decoded snapshot, so a foreach loop decodes only once.
        /// </summary>
        public CharEnumerator GetEnumerator()
        {
            return Get().GetEnumerator();
        }
        public TypeCode GetTypeCode()
        {
            return Get().GetTypeCode();
        }
        public int IndexOf(char value)
        {
            return Get().IndexOf(value);
        }
        public int IndexOf(string value)
        {
            return Get().IndexOf(value);
        }
        public int IndexOf(char value, int startIndex)
        {
            return Get().IndexOf(value, startIndex);
        }
        public int IndexOf(string value, int startIndex)
        {
            return Get().IndexOf(value, startIndex);
        }
        public int IndexOf(string value, StringComparison comparisonType)
        {
            return Get().IndexOf(value, comparisonType);
        }
        public int IndexOf(char value, int startIndex, int count)
        {
            return Get().IndexOf(value, startIndex, count);
        }
        public int IndexOf(string value, int startIndex, int count)
        {
            return Get().IndexOf(value, startIndex, count);
        }
        public int IndexOf(string value, int startIndex, StringComparison comparisonType)
        {
            return Get().IndexOf(value, startIndex, comparisonType);
        }
        public int IndexOf(string value, int startIndex, int count, StringComparison comparisonType)
        {
            return Get().IndexOf(value, startIndex, count, comparisonType);
        }
        public int IndexOfAny(char[] anyOf)
        {
            return Get().IndexOfAny(anyOf);
        }
        public int IndexOfAny(char[] anyOf, int startIndex)
        {
            return Get().IndexOfAny(anyOf, startIndex);
        }
        public int IndexOfAny(char[] anyOf, int startIndex, int count)
        {
            return Get().IndexOfAny(anyOf, startIndex, count);
        }
        /// <summary>
        /// Like every other string-returning member below, the result is a plain string and this
        /// instance is unchanged; assign the result to an ev_string to keep it masked.
        /// </summary>
        public string Insert(int startIndex, string value)
        {
            return Get().Insert(startIndex, value);
        }
        public bool IsNormalized()
        {
            return Get().IsNormalized();
        }
        public bool IsNormalized(NormalizationForm normalizationForm)
        {
            return Get().IsNormalized(normalizationForm);
        }
        public int LastIndexOf(char value)
        {
            return Get().LastIndexOf(value);
        }
        public int LastIndexOf(string value)
        {
            return Get().LastIndexOf(value);
        }
        public int LastIndexOf(char value, int startIndex)
        {
            return Get().LastIndexOf(value, startIndex);
        }
        public int LastIndexOf(string value, int startIndex)
        {
            return Get().LastIndexOf(value, startIndex);
        }
        public int LastIndexOf(string value, StringComparison comparisonType)
        {
            return Get().LastIndexOf(value, comparisonType);
        }
        public int LastIndexOf(char value, int startIndex, int count)
        {
            return Get().LastIndexOf(value, startIndex, count);
        }
        public int LastIndexOf(string value, int startIndex, int count)
        {
            return Get().LastIndexOf(value, startIndex, count);
        }
        public int LastIndexOf(string value, int startIndex, StringComparison comparisonType)
        {
            return Get().LastIndexOf(value, startIndex, comparisonType);
        }
        public int LastIndexOf(string value, int startIndex, int count, StringComparison comparisonType)
        {
            return Get().LastIndexOf(value, startIndex, count, comparisonType);
        }
        public int LastIndexOfAny(char[] anyOf)
        {
            return Get().LastIndexOfAny(anyOf);
        }
        public int LastIndexOfAny(char[] anyOf, int startIndex)
        {
            return Get().LastIndexOfAny(anyOf, startIndex);
        }
        public int LastIndexOfAny(char[] anyOf, int startIndex, int count)
        {
            return Get().LastIndexOfAny(anyOf, startIndex, count);
        }
        public string Normalize()
        {
            return Get().Normalize();
        }
        public string Normalize(NormalizationForm normalizationForm)
        {
            return Get().Normalize(normalizationForm);
        }
        public string PadLeft(int totalWidth)
        {
            return Get().PadLeft(totalWidth);
        }
        public string PadLeft(int totalWidth, char paddingChar)
        {
            return Get().PadLeft(totalWidth, paddingChar);
        }
        public string PadRight(int totalWidth)
        {
            return Get().PadRight(totalWidth);
        }
        public string PadRight(int totalWidth, char paddingChar)
        {
            return Get().PadRight(totalWidth, paddingChar);
        }
        public string Remove(int startIndex)
        {
            return Get().Remove(startIndex);
        }
        public string Remove(int startIndex, int count)
        {
            return Get().Remove(startIndex, count);
        }
        public string Replace(char oldChar, char newChar)
        {
            return Get().Replace(oldChar, newChar);
        }
        public string Replace(string oldValue, string newValue)
        {
            return Get().Replace(oldValue, newValue);
        }
        /// <summary>
        /// The pieces come back as plain strings.
        /// </summary>
        public string[] Split(params char[] separator)
        {
            return Get().Split(separator);
        }
        public string[] Split(char[] separator, int count)
        {
            return Get().Split(separator, count);
        }
        public string[] Split(char[] separator, StringSplitOptions options)
        {
            return Get().Split(separator, options);
        }
        public string[] Split(string[] separator, StringSplitOptions options)
        {
            return Get().Split(separator, options);
        }
        public string[] Split(char[] separator, int count, StringSplitOptions options)
        {
            return Get().Split(separator, count, options);
        }
        public string[] Split(string[] separator, int count, StringSplitOptions options)
        {
            return Get().Split(separator, count, options);
        }
        public bool StartsWith(string value)
        {
            return Get().StartsWith(value);
        }
        public bool StartsWith(string value, StringComparison comparisonType)
        {
            return Get().StartsWith(value, comparisonType);
        }
        public bool StartsWith(string value, bool ignoreCase, CultureInfo culture)
        {
            return Get().StartsWith(value, ignoreCase, culture);
        }
        public string Substring(int startIndex)
        {
            return Get().Substring(startIndex);
        }
        public string Substring(int startIndex, int length)
        {
            return Get().Substring(startIndex, length);
        }
        public char[] ToCharArray()
        {
            return Get().ToCharArray();
        }
        public char[] ToCharArray(int startIndex, int length)
        {
            return Get().ToCharArray(startIndex, length);
        }
        public string ToLower()
        {
            return Get().ToLower();
        }
        public string ToLower(CultureInfo culture)
        {
            return Get().ToLower(culture);
        }
        public string ToLowerInvariant()
        {
            return Get().ToLowerInvariant();
        }
        /// <summary>
        /// A string ignores the provider, so the result is the unmasked text.
        /// </summary>
        public string ToString(IFormatProvider provider)
        {
            return Get().ToString(provider);
        }
        public string ToUpper()
        {
            return Get().ToUpper();
        }
        public string ToUpper(CultureInfo culture)
        {
            return Get().ToUpper(culture);
        }
        public string ToUpperInvariant()
        {
            return Get().ToUpperInvariant();
        }
        public string Trim()
        {
            return Get().Trim();
        }
        public string Trim(params char[] trimChars)
        {
            return Get().Trim(trimChars);
        }
        public string TrimEnd(params char[] trimChars)
        {
            return Get().TrimEnd(trimChars);
        }
        public string TrimStart(params char[] trimChars)
        {
            return Get().TrimStart(trimChars);
        }
        /// <summary>
        /// This is the path used when an ev_string is assigned or passed where a string is
        /// expected, and each conversion runs the check.
        /// </summary>
        public static implicit operator string(ev_string value)
        {
            return value.Get();
        }
        /// <summary>
        /// Each conversion builds a new instance with a freshly drawn key; a null string throws.
        /// </summary>
        public static implicit operator ev_string(string value)
        {
            return new ev_string(value);
        }
        /// <summary>
        /// Both operands are decoded and checked, so one comparison can report two mismatches.
        /// </summary>
        public static bool operator !=(ev_string a, ev_string b)
        {
            return a.Get() != b.Get();
        }
        public static bool operator ==(ev_string a, ev_string b)
        {
            return a.Get() == b.Get();
        }
    }
}
