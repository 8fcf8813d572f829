/*
 * Keeps an unsigned 64-bit number masked by XOR with a random key, beside its plain value, and
 * unmasks and checks it on every read. Set draws a new key each time and is called only by the
 * constructor and by ++ and --. Every operator reads its operands through Get, computes on plain
 * ulong values and returns a new instance with a new key, so results never share a key with their
 * inputs.
 */
using System;

namespace JalraZo.Security
{
    /// <summary>
    /// ++ and -- change the copy passed in and return it; the compiler writes that back into the
    /// variable, which then holds a new key.
    /// </summary>
    public struct ev_ulong
    {
        private ulong _key;
        private ulong _enc_value;
        private ulong _org_value;
        public ev_ulong(ulong value)
        {
            // set default values
            _key = 0;
            _enc_value = 0;
            _org_value = 0;
            // set new value
            Set(value);
        }
        /// <summary>
        /// XOR is its own inverse: value 10 with key 6 is stored as 12, and 12 ^ 6 returns 10.
        /// </summary>
        private void Set(ulong value)
        {
            // set random key
            _key = (ulong)SecurityManager.Instance.Random(int.MaxValue);
            // set org value
            _org_value = value;
            // encrypt value with key
            _enc_value = value ^ _key;
        }
        /// <summary>
        /// On a mismatch the key, plain copy and masked value are reported, and the unmasked value
        /// is still returned.
        /// </summary>
        private ulong Get()
        {
            // get decrypted value
            ulong value = (_enc_value ^ _key);
            // check value
            if (_org_value != value) SecurityManager.Instance.AddMessage(_key, _org_value, _enc_value, "ev_ulong, invalid data");
            // return
            return value;
        }
        /// <summary>
        /// Only another ev_ulong can be equal, judged by unmasked value; a boxed ulong gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(this, obj))
                return true;
            // get value of ev_ulong
            if (obj is ev_ulong)
                return this == (ev_ulong)obj;
            // fails ...
            return false;
        }
        /// <summary>
        /// Hash of the unmasked value, so it agrees with == across different keys.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Get().GetHashCode();
        }
        public override string ToString()
        {
            return this.Get().ToString();
        }
        public static implicit operator ulong(ev_ulong value)
        {
            return value.Get();
        }
        public static implicit operator ev_ulong(ulong value)
        {
            return new ev_ulong(value);
        }
        /// <summary>
        /// Unless the build enables checked arithmetic, 18446744073709551615 wraps to 0, and -- at
        /// 0 wraps back to the maximum.
        /// </summary>
        public static ev_ulong operator ++(ev_ulong other)
        {
            ulong value = other.Get();
            other.Set(++value);
            return other;
        }
        public static ev_ulong operator --(ev_ulong other)
        {
            ulong value = other.Get();
            other.Set(--value);
            return other;
        }
        public static ev_ulong operator +(ev_ulong a, ev_ulong b)
        {
            return new ev_ulong(a.Get() + b.Get());
        }
        /// <summary>
        /// Unchecked subtraction wraps: 0 - 1 gives 18446744073709551615.
        /// </summary>
        public static ev_ulong operator -(ev_ulong a, ev_ulong b)
        {
            return new ev_ulong(a.Get() - b.Get());
        }
        public static ev_ulong operator *(ev_ulong a, ev_ulong b)
        {
            return new ev_ulong(a.Get() * b.Get());
        }
        public static ev_ulong operator /(ev_ulong a, ev_ulong b)
        {
            // A zero divisor throws DivideByZeroException; % behaves the same.
            return new ev_ulong(a.Get() / b.Get());
        }
        public static ev_ulong operator %(ev_ulong a, ev_ulong b)
        {
            return new ev_ulong(a.Get() % b.Get());
        }
        public static ev_ulong operator &(ev_ulong a, ev_ulong b)
        {
            return new ev_ulong(a.Get() & b.Get());
        }
        public static ev_ulong operator |(ev_ulong a, ev_ulong b)
        {
            return new ev_ulong(a.Get() | b.Get());
        }
        public static ev_ulong operator ^(ev_ulong a, ev_ulong b)
        {
            return new ev_ulong(a.Get() ^ b.Get());
        }
        /// <summary>
        /// Only the low six bits of b count, so a &lt;&lt; 65 equals a &lt;&lt; 1; &gt;&gt; follows
        /// the same rule.
        /// </summary>
        public static ev_ulong operator <<(ev_ulong a, int b)
        {
            return new ev_ulong(a.Get() << b);
        }
        public static ev_ulong operator >>(ev_ulong a, int b)
        {
            return new ev_ulong(a.Get() >> b);
        }
        public static bool operator !=(ev_ulong a, ev_ulong b)
        {
            return a.Get() != b.Get();
        }
        /// <summary>
        /// Equality and ordering compare unmasked values, so each comparison decodes and checks
        /// both operands.
        /// </summary>
        public static bool operator ==(ev_ulong a, ev_ulong b)
        {
            return a.Get() == b.Get();
        }
        public static bool operator <(ev_ulong a, ev_ulong b)
        {
            return a.Get() < b.Get();
        }
        public static bool operator >(ev_ulong a, ev_ulong b)
        {
            return a.Get() > b.Get();
        }
        public static bool operator <=(ev_ulong a, ev_ulong b)
        {
            return a.Get() <= b.Get();
        }
        public static bool operator >=(ev_ulong a, ev_ulong b)
        {
            return a.Get() >= b.Get();
        }
    }
}
