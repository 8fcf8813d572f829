/*
 * Keeps an unsigned 32-bit number masked by XOR with a random key, beside its plain value, and
 * unmasks and checks it on every read. Set draws a new key each time it runs and is called only by
 * the constructor and by ++ and --. The arithmetic, bitwise and comparison operators read both
 * operands through Get, work on plain uint values and wrap the result in a new instance with its
 * own key.
 */
using System;

namespace JalraZo.Security
{
    /// <summary>
    /// ++ and -- change the copy passed in and return it, and the compiler stores that result back
    /// into the variable, so x++ also gives x a new key.
    /// </summary>
    public struct ev_uint
    {
        private uint _key;
        private uint _enc_value;
        private uint _org_value;
        public ev_uint(uint value)
        {
            // set default values
            _key = 0;
            _enc_value = 0;
            _org_value = 0;
            // set new value
            Set(value);
        }
        /// <summary>
        /// Example: value 10 with key 6 stores 12 as the masked value, and Get computes 12 ^ 6 =
        /// 10.
        /// </summary>
        private void Set(uint value)
        {
            // set random key
            _key = (uint)SecurityManager.Instance.Random(int.MaxValue);
            // set org value
            _org_value = value;
            // encrypt value with key
            _enc_value = value ^ _key;
        }
        /// <summary>
        /// Returns the unmasked value even when it differs from the plain copy, after reporting the
        /// mismatch.
        /// </summary>
        private uint Get()
        {
            // get decrypted value
            uint value = (_enc_value ^ _key);
            // check value
            if (_org_value != value) SecurityManager.Instance.AddMessage(_key, _org_value, _enc_value, "ev_uing, invalid data");
            // return
            return value;
        }
        /// <summary>
        /// Compares by unmasked value through ==; any other type, plain uint included, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(this, obj))
                return true;
            // get value of ev_uint
            if (obj is ev_uint)
                return this == (ev_uint)obj;
            // fails ...
            return false;
        }
        /// <summary>
        /// Hashes the unmasked value, consistent with ==.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Get().GetHashCode();
        }
        public override string ToString()
        {
            return this.Get().ToString();
        }
        public static implicit operator uint(ev_uint value)
        {
            return value.Get();
        }
        public static implicit operator ev_uint(uint value)
        {
            return new ev_uint(value);
        }
        /// <summary>
        /// Unless the build enables checked arithmetic, 4294967295 wraps to 0, and -- at 0 wraps to
        /// 4294967295.
        /// </summary>
        public static ev_uint operator ++(ev_uint other)
        {
            uint value = other.Get();
            other.Set(++value);
            return other;
        }
        public static ev_uint operator --(ev_uint other)
        {
            uint value = other.Get();
            other.Set(--value);
            return other;
        }
        public static ev_uint operator +(ev_uint a, ev_uint b)
        {
            return new ev_uint(a.Get() + b.Get());
        }
        /// <summary>
        /// Unless arithmetic is checked, a smaller left side wraps: 3 - 5 gives 4294967294.
        /// </summary>
        public static ev_uint operator -(ev_uint a, ev_uint b)
        {
            return new ev_uint(a.Get() - b.Get());
        }
        public static ev_uint operator *(ev_uint a, ev_uint b)
        {
            return new ev_uint(a.Get() * b.Get());
        }
        public static ev_uint operator /(ev_uint a, ev_uint b)
        {
            // A zero divisor throws DivideByZeroException, and % does the same.
            return new ev_uint(a.Get() / b.Get());
        }
        public static ev_uint operator %(ev_uint a, ev_uint b)
        {
            return new ev_uint(a.Get() % b.Get());
        }
        public static ev_uint operator &(ev_uint a, ev_uint b)
        {
            return new ev_uint(a.Get() & b.Get());
        }
        public static ev_uint operator |(ev_uint a, ev_uint b)
        {
            return new ev_uint(a.Get() | b.Get());
        }
        public static ev_uint operator ^(ev_uint a, ev_uint b)
        {
            return new ev_uint(a.Get() ^ b.Get());
        }
        /// <summary>
        /// Only the low five bits of b count, so a &lt;&lt; 33 equals a &lt;&lt; 1; the same holds
        /// for &gt;&gt;.
        /// </summary>
        public static ev_uint operator <<(ev_uint a, int b)
        {
            return new ev_uint(a.Get() << b);
        }
        public static ev_uint operator >>(ev_uint a, int b)
        {
            return new ev_uint(a.Get() >> b);
        }
        public static bool operator !=(ev_uint a, ev_uint b)
        {
            return a.Get() != b.Get();
        }
        /// <summary>
        /// Equality and ordering use unmasked values, so instances with different keys compare by
        /// number alone.
        /// </summary>
        public static bool operator ==(ev_uint a, ev_uint b)
        {
            return a.Get() == b.Get();
        }
        public static bool operator <(ev_uint a, ev_uint b)
        {
            return a.Get() < b.Get();
        }
        public static bool operator >(ev_uint a, ev_uint b)
        {
            return a.Get() > b.Get();
        }
        public static bool operator <=(ev_uint a, ev_uint b)
        {
            return a.Get() <= b.Get();
        }
        public static bool operator >=(ev_uint a, ev_uint b)
        {
            return a.Get() >= b.Get();
        }
    }
}
