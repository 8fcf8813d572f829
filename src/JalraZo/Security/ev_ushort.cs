/*
 * Keeps an unsigned 16-bit number masked by XOR with a random key, beside its plain value, and
 * unmasks and checks it on every read. Set draws a new key and is called by both constructors and
 * by ++ and --. Because C# promotes ushort operands to int, every arithmetic and bitwise operator
 * produces an int, which goes through the int constructor and is cut back to 16 bits there.
 */
using System;

namespace JalraZo.Security
{
    /// <summary>
    /// ++ and -- change the copy passed in and return it; the compiler stores the result back, so
    /// the variable gets a new key.
    /// </summary>
    public struct ev_ushort
    {
        private ushort _key;
        private ushort _enc_value;
        private ushort _org_value;

        public ev_ushort(ushort value)
        {
            // set default values
            _key = 0;
            _enc_value = 0;
            _org_value = 0;
            // set new value
            Set(value);
        }
        /// <summary>
        /// Keeps only the low 16 bits unless the build enables checked arithmetic: 65537 becomes 1
        /// and -1 becomes 65535. The operators below depend on this conversion.
        /// </summary>
        public ev_ushort(int value)
        {
            // set default values
            _key = 0;
            _enc_value = 0;
            _org_value = 0;
            // set new value
            Set((ushort)value);
        }
        /// <summary>
        /// ushort ^ ushort yields an int, hence the casts back; with value 10 and key 6 the stored
        /// value is 12.
        /// </summary>
        private void Set(ushort value)
        {
            // set random key
            _key = (ushort)SecurityManager.Instance.Random(ushort.MaxValue);
            // set org value
            _org_value = value;
            // encrypt value with key
            _enc_value = (ushort)(value ^ _key);
        }
        /// <summary>
        /// Returns the unmasked value even after reporting a mismatch with the plain copy.
        /// </summary>
        private ushort Get()
        {
            // get decrypted value
            ushort value = (ushort)(_enc_value ^ _key);
            // check value
            if (_org_value != value) SecurityManager.Instance.AddMessage(_key, _org_value, _enc_value, "ev_ushort, invalid data");
            // return
            return value;
        }
        /// <summary>
        /// Only another ev_ushort can be equal, by unmasked value; a boxed ushort gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(this, obj))
                return true;
            // get value of ev_ushort
            if (obj is ev_ushort)
                return this == (ev_ushort)obj;
            // fails ...
            return false;
        }
        /// <summary>
        /// Hash of the unmasked value, matching ==.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Get().GetHashCode();
        }
        public override string ToString()
        {
            return this.Get().ToString();
        }

        public static implicit operator ushort(ev_ushort value)
        {
            return value.Get();
        }
        public static implicit operator ev_ushort(ushort value)
        {
            return new ev_ushort(value);
        }
        /// <summary>
        /// 65535 wraps to 0, and -- at 0 gives 65535.
        /// </summary>
        public static ev_ushort operator ++(ev_ushort other)
        {
            ushort value = other.Get();
            other.Set(++value);
            return other;
        }
        public static ev_ushort operator --(ev_ushort other)
        {
            ushort value = other.Get();
            other.Set(--value);
            return other;
        }
        /// <summary>
        /// The int sum is truncated in the constructor: 65535 + 2 = 65537 is stored as 1.
        /// </summary>
        public static ev_ushort operator +(ev_ushort a, ev_ushort b)
        {
            return new ev_ushort(a.Get() + b.Get());
        }
        /// <summary>
        /// 1 - 2 = -1 as an int, stored as 65535.
        /// </summary>
        public static ev_ushort operator -(ev_ushort a, ev_ushort b)
        {
            return new ev_ushort(a.Get() - b.Get());
        }
        public static ev_ushort operator *(ev_ushort a, ev_ushort b)
        {
            return new ev_ushort(a.Get() * b.Get());
        }
        /// <summary>
        /// A zero divisor throws DivideByZeroException; % does the same.
        /// </summary>
        public static ev_ushort operator /(ev_ushort a, ev_ushort b)
        {
            return new ev_ushort(a.Get() / b.Get());
        }
        public static ev_ushort operator %(ev_ushort a, ev_ushort b)
        {
            return new ev_ushort(a.Get() % b.Get());
        }
        public static ev_ushort operator &(ev_ushort a, ev_ushort b)
        {
            return new ev_ushort(a.Get() & b.Get());
        }
        public static ev_ushort operator |(ev_ushort a, ev_ushort b)
        {
            return new ev_ushort(a.Get() | b.Get());
        }
        public static ev_ushort operator ^(ev_ushort a, ev_ushort b)
        {
            return new ev_ushort(a.Get() ^ b.Get());
        }
        /// <summary>
        /// The shift happens on an int, so bits pushed past 16 are dropped afterwards: 0x8000
        /// &lt;&lt; 1 = 0x10000 is stored as 0. Only the low five bits of b count.
        /// </summary>
        public static ev_ushort operator <<(ev_ushort a, int b)
        {
            return new ev_ushort(a.Get() << b);
        }
        public static ev_ushort operator >>(ev_ushort a, int b)
        {
            return new ev_ushort(a.Get() >> b);
        }
        public static bool operator !=(ev_ushort a, ev_ushort b)
        {
            return a.Get() != b.Get();
        }
        /// <summary>
        /// Equality and ordering compare unmasked values and decode and check both operands.
        /// </summary>
        public static bool operator ==(ev_ushort a, ev_ushort b)
        {
            return a.Get() == b.Get();
        }
        public static bool operator <(ev_ushort a, ev_ushort b)
        {
            return a.Get() < b.Get();
        }
        public static bool operator >(ev_ushort a, ev_ushort b)
        {
            return a.Get() > b.Get();
        }
        public static bool operator <=(ev_ushort a, ev_ushort b)
        {
            return a.Get() <= b.Get();
        }
        public static bool operator >=(ev_ushort a, ev_ushort b)
        {
            return a.Get() >= b.Get();
        }
    }
}
