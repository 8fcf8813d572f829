/*
 * Wraps float, int, long, sbyte and short in structs that each hold the value XORed with a key and
 * a plain check copy. Every write goes through Set, which draws a fresh key from
 * SecurityManager.Instance.Random and stores both forms. Every read goes through Get, which
 * unscrambles the value and compares it with the check copy. Get reports any mismatch to
 * SecurityManager.Instance.AddMessage and still returns the unscrambled value. Operators and
 * conversions never touch the fields directly: they read operands with Get and build a new
 * instance, so each result gets its own key. The structs are values, so a changed result only
 * lasts when it is assigned back to a variable.
 */
using System;

namespace JalraZo.Security
{
    /// <summary>
    /// 암호화처리된 float는 연산속도가 현저하게 떨어진다. 꼭 암호화 처리 해야할 필요가 있는곳에 사용
    /// 기본적인 연산은 가능하지만, 완전히 같은 type은 아니다.
    /// </summary>
    public struct ev_float
    {
        /// <summary>
        /// XOR key for element 0 of the scrambled bytes. It is replaced on every Set, so the same
        /// float is stored differently each time it is written.
        /// </summary>
        byte _key;
        /// <summary>
        /// Bytes of the float as BitConverter.GetBytes returns them, with only element 0 XORed by
        /// _key. It is null only in a default-constructed struct that never ran Set.
        /// </summary>
        byte[]  _enc_value;
        /// <summary>
        /// Plain check copy. Get compares the unscrambled bytes against it, and when _enc_value is
        /// null Get returns it directly.
        /// </summary>
        float _org_value;

        public ev_float(float value)
        {
            // A struct constructor must assign every field before it may call an instance method,
            // so these placeholders come first. Set then overwrites all three.
            _key = 0;
            _enc_value = null;
            _org_value = 0;
            Set(value);
        }
        /// <summary>
        /// Draws a new key, keeps the plain copy and stores the float's bytes with the first one
        /// XORed. It writes fields of this struct, so calling it on a copy changes only that copy,
        /// which is why the increment operators return the instance they changed.
        /// </summary>
        void Set(float value)
        {
            _key = (byte)SecurityManager.Instance.Random(byte.MaxValue);
            _org_value = value;
            _enc_value = BitConverter.GetBytes(value);
            // Only element 0 is scrambled; the other bytes stay as BitConverter produced them.
            _enc_value[0] ^= _key;
        }
        float Get()
        {
            // default(ev_float) has a null array and a zero check copy, so it reads as 0 without
            // any tamper check.
            if (_enc_value == null)
                return _org_value;

            // Works on a copy so that unscrambling does not overwrite the stored bytes. XORing in
            // place would leave them decoded, and the next Get would scramble them again.
            byte[] temp = new byte[_enc_value.Length];
            _enc_value.CopyTo(temp, 0);

            temp[0] ^= _key;
            float recover_value = BitConverter.ToSingle(temp,0);
            // XORing element 0 twice with the same key restores the original bytes, so an
            // untouched instance always rebuilds the float it was given (Equals counts NaN as
            // equal to NaN). A mismatch is reported but not corrected: the caller still gets the
            // value rebuilt from the bytes.
            if (false == _org_value.Equals(recover_value))
				SecurityManager.Instance.AddMessage(_key, _org_value, _enc_value, "ev_float, invalid data");
            return recover_value;
        }
        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(this, obj))
                return true;
            // Another ev_float is compared through operator ==, so both sides are unscrambled and
            // checked.
            if (obj is ev_float)
                return this == (ev_float)obj;

            return false;
        }
        public override int GetHashCode()
        {
            // Hashes the unscrambled value, so two instances that are equal under == hash alike
            // even though their keys and stored bytes differ.
            return Get().GetHashCode();
        }
        public override string ToString()
        {
            return Get().ToString();
        }
        /// <summary>
        /// Every conversion out of ev_float reads through Get and runs the tamper check. The
        /// integer conversions cast the float and drop the fraction toward zero; for example, 2.7f
        /// gives 2 as an int.
        /// </summary>
        public static implicit operator byte(ev_float value)
        {
            return (byte)value.Get();
        }
        public static implicit operator sbyte(ev_float value)
        {
            return (sbyte)value.Get();
        }
        public static implicit operator short(ev_float value)
        {
            return (short)value.Get();
        }
        public static implicit operator ushort(ev_float value)
        {
            return (ushort)value.Get();
        }
        public static implicit operator int(ev_float value)
        {
            return (int)value.Get();
        }
        public static implicit operator uint(ev_float value)
        {
            return (uint)value.Get();
        }
        public static implicit operator long(ev_float value)
        {
            return (long)value.Get();
        }
        public static implicit operator ulong(ev_float value)
        {
            return (ulong)value.Get();
        }
        public static implicit operator float(ev_float value)
        {
            return value.Get();
        }
        /// <summary>
        /// Widening to double is exact, since every float value has a double.
        /// </summary>
        public static implicit operator double(ev_float value)
        {
            return value.Get();
        }

        /// <summary>
        /// Each conversion into ev_float builds a fresh instance with its own key.
        /// </summary>
        public static implicit operator ev_float(byte value)
        {
            return new ev_float(value);
        }
        public static implicit operator ev_float(sbyte value)
        {
            return new ev_float(value);
        }
        public static implicit operator ev_float(short value)
        {
            return new ev_float(value);
        }
        public static implicit operator ev_float(ushort value)
        {
            return new ev_float(value);
        }
        /// <summary>
        /// Wide integers can lose precision, because a float holds 24 significant bits: 16777217
        /// stored as ev_float reads back as 16777216.
        /// </summary>
        public static implicit operator ev_float(int value)
        {
            return new ev_float(value);
        }
        public static implicit operator ev_float(uint value)
        {
            return new ev_float(value);
        }
        public static implicit operator ev_float(long value)
        {
            return new ev_float(value);
        }
        public static implicit operator ev_float(ulong value)
        {
            return new ev_float(value);
        }
        public static implicit operator ev_float(float value)
        {
            return new ev_float(value);
        }
        public static implicit operator ev_float(double value)
        {
            // Doubles are narrowed to float before they are stored, so extra digits are rounded
            // away and values beyond float range become infinity.
            return new ev_float((float)value);
        }


        /// <summary>
        /// Reads the current value, adds one and re-keys the parameter copy through Set. C# assigns
        /// the returned instance back to the variable for x++ and ++x, so the variable ends up with
        /// a new key.
        /// </summary>
        public static ev_float operator ++(ev_float other)
        {
            float value = other.Get();
            other.Set(++value);
            return other;
        }
        public static ev_float operator --(ev_float other)
        {
            float value = other.Get();
            other.Set(--value);
            return other;
        }

        /// <summary>
        /// Arithmetic unscrambles both sides, computes in float and wraps the result in a new
        /// ev_float. Dividing by zero gives infinity or NaN rather than an exception, as float
        /// rules require.
        /// </summary>
        public static ev_float operator +(ev_float a, ev_float b)
        {
            return new ev_float(a.Get() + b.Get());
        }
        public static ev_float operator -(ev_float a, ev_float b)
        {
            return new ev_float(a.Get() - b.Get());
        }
        public static ev_float operator *(ev_float a, ev_float b)
        {
            return new ev_float(a.Get() * b.Get());
        }
        public static ev_float operator /(ev_float a, ev_float b)
        {
            return new ev_float(a.Get() / b.Get());
        }
        /// <summary>
        /// Float remainder keeps the sign of the dividend: 5.5 % 2 gives 1.5 and -5.5 % 2 gives
        /// -1.5.
        /// </summary>
        public static ev_float operator %(ev_float a, ev_float b)
        {
            return new ev_float(a.Get() % b.Get());
        }

        /// <summary>
        /// Comparisons follow float rules after unscrambling, so an ev_float holding NaN is unequal
        /// to every value, itself included. Both sides are tamper-checked on every comparison.
        /// </summary>
        public static bool operator !=(ev_float a, ev_float b)
        {
            return !(a.Get() == b.Get());
        }
        public static bool operator ==(ev_float a, ev_float b)
        {
            return a.Get() == b.Get();
        }
        public static bool operator <(ev_float a, ev_float b)
        {
            return a.Get() < b.Get();
        }
        public static bool operator >(ev_float a, ev_float b)
        {
            return a.Get() > b.Get();
        }
        public static bool operator <=(ev_float a, ev_float b)
        {
            return a.Get() <= b.Get();
        }
        public static bool operator >=(ev_float a, ev_float b)
        {
            return a.Get() >= b.Get();
        }
    }

    /// <summary>
    /// 암호화처리된 int가비트 연산자가 사용된다.
    /// 기본적인 연산은 가능하지만, 완전히 같은 type은 아니다.
    /// </summary>
    public struct ev_int
    {
        /// <summary>
        /// Int XOR key, drawn again from SecurityManager.Instance.Random(int.MaxValue) on every
        /// Set.
        /// </summary>
        int _key;
        /// <summary>
        /// Value XORed with _key. XORing again with the same key restores the original.
        /// </summary>
        int _enc_value;
        /// <summary>
        /// Plain check copy that Get compares against the unscrambled value.
        /// </summary>
        int _org_value;

        // 생성자
        public ev_int(int value)
        {
            // Every field must be assigned before Set can be called on this struct.
            _key = 0;
            _enc_value = 0;
            _org_value = 0;
            Set(value);
        }
        void Set(int value)
        {
            _key = SecurityManager.Instance.Random(int.MaxValue);
            _org_value = value;
            // For example, 5 with key 3 is stored as 6, and Get computes 6 ^ 3 = 5.
            _enc_value = value ^ _key;
        }
        int Get()
        {
            int value = _enc_value ^ _key;
            // A mismatch is reported through AddMessage with the key, the check copy and the
            // scrambled value. The unscrambled value is still returned.
            if (_org_value != value)
				SecurityManager.Instance.AddMessage(_key, _org_value, _enc_value, "ev_int, invalid data");
            return value;
        }

        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(this, obj))
                return true;
            if (obj is ev_int)
                return this == (ev_int)obj;

            return false;
        }
        public override int GetHashCode()
        {
            // Equal values give equal hashes whatever their keys.
            return Get().GetHashCode();
        }
        public override string ToString()
        {
            return Get().ToString();
        }
        /// <summary>
        /// Narrowing conversions keep the low bits in the default unchecked context: an ev_int
        /// holding 300 becomes 44 as a byte.
        /// </summary>
        public static implicit operator byte(ev_int value)
        {
            return (byte)value.Get();
        }
        public static implicit operator sbyte(ev_int value)
        {
            return (sbyte)value.Get();
        }
        public static implicit operator short(ev_int value)
        {
            return (short)value.Get();
        }
        public static implicit operator ushort(ev_int value)
        {
            return (ushort)value.Get();
        }
        public static implicit operator int(ev_int value)
        {
            return value.Get();
        }
        public static implicit operator uint(ev_int value)
        {
            return (uint)value.Get();
        }
        public static implicit operator long(ev_int value)
        {
            return (long)value.Get();
        }
        public static implicit operator ulong(ev_int value)
        {
            return (ulong)value.Get();
        }
        /// <summary>
        /// int to float can round values larger than 16777216 in magnitude, while double holds
        /// every int exactly.
        /// </summary>
        public static implicit operator float(ev_int value)
        {
            return (float)value.Get();
        }
        public static implicit operator double(ev_int value)
        {
            return (double)value.Get();
        }

        public static implicit operator ev_int(byte value)
        {
            return new ev_int(value);
        }
        public static implicit operator ev_int(sbyte value)
        {
            return new ev_int(value);
        }
        public static implicit operator ev_int(short value)
        {
            return new ev_int(value);
        }
        public static implicit operator ev_int(ushort value)
        {
            return new ev_int(value);
        }
        public static implicit operator ev_int(int value)
        {
            return new ev_int(value);
        }
        /// <summary>
        /// uint, long and ulong are cast to int first, keeping the low 32 bits in the default
        /// unchecked context: 4294967297L is stored as 1, and uint.MaxValue as -1.
        /// </summary>
        public static implicit operator ev_int(uint value)
        {
            return new ev_int((int)value);
        }
        public static implicit operator ev_int(long value)
        {
            return new ev_int((int)value);
        }
        public static implicit operator ev_int(ulong value)
        {
            return new ev_int((int)value);
        }
        /// <summary>
        /// float and double are cast to int, dropping the fraction toward zero: 3.9 becomes 3 and
        /// -3.9 becomes -3.
        /// </summary>
        public static implicit operator ev_int(float value)
        {
            return new ev_int((int)value);
        }
        public static implicit operator ev_int(double value)
        {
            return new ev_int((int)value);
        }

        /// <summary>
        /// Same re-keying pattern as the float version. Incrementing int.MaxValue wraps to
        /// int.MinValue in the default unchecked context.
        /// </summary>
        public static ev_int operator ++(ev_int other)
        {
            int value = other.Get();
            other.Set(++value);
            return other;
        }
        public static ev_int operator --(ev_int other)
        {
            int value = other.Get();
            other.Set(--value);
            return other;
        }

        /// <summary>
        /// Results are computed in int and wrapped in a new ev_int. Overflow wraps under the
        /// default unchecked context, and division or remainder by zero throws
        /// DivideByZeroException.
        /// </summary>
        public static ev_int operator +(ev_int a, ev_int b)
        {
            return new ev_int(a.Get() + b.Get());
        }
        public static ev_int operator -(ev_int a, ev_int b)
        {
            return new ev_int(a.Get() - b.Get());
        }
        public static ev_int operator *(ev_int a, ev_int b)
        {
            return new ev_int(a.Get() * b.Get());
        }
        public static ev_int operator /(ev_int a, ev_int b)
        {
            return new ev_int(a.Get() / b.Get());
        }
        public static ev_int operator %(ev_int a, ev_int b)
        {
            return new ev_int(a.Get() % b.Get());
        }
        public static ev_int operator &(ev_int a, ev_int b)
        {
            return new ev_int(a.Get() & b.Get());
        }
        public static ev_int operator |(ev_int a, ev_int b)
        {
            return new ev_int(a.Get() | b.Get());
        }
        public static ev_int operator ^(ev_int a, ev_int b)
        {
            return new ev_int(a.Get() ^ b.Get());
        }
        /// <summary>
        /// The shift count is a plain int, and C# uses only its low five bits for int shifts, so
        /// shifting by 33 is the same as shifting by 1.
        /// </summary>
        public static ev_int operator <<(ev_int a, int b)
        {
            return new ev_int(a.Get() << b);
        }
        /// <summary>
        /// &gt;&gt; is arithmetic on int, so negative values stay negative: -8 &gt;&gt; 1 gives -4.
        /// </summary>
        public static ev_int operator >>(ev_int a, int b)
        {
            return new ev_int(a.Get() >> b);
        }

        /// <summary>
        /// Both sides are unscrambled and tamper-checked on every comparison.
        /// </summary>
        public static bool operator !=(ev_int a, ev_int b)
        {
            return !(a.Get() == b.Get());
        }
        public static bool operator ==(ev_int a, ev_int b)
        {
            return a.Get() == b.Get();
        }
        public static bool operator <(ev_int a, ev_int b)
        {
            return a.Get() < b.Get();
        }
        public static bool operator >(ev_int a, ev_int b)
        {
            return a.Get() > b.Get();
        }
        public static bool operator <=(ev_int a, ev_int b)
        {
            return a.Get() <= b.Get();
        }
        public static bool operator >=(ev_int a, ev_int b)
        {
            return a.Get() >= b.Get();
        }
    }

    /// <summary>
    /// 암호화처리된 long가비트 연산자가 사용된다.
    /// 기본적인 연산은 가능하지만, 완전히 같은 type은 아니다.
    /// </summary>
    public struct ev_long
    {
        /// <summary>
        /// The key is an int and is widened to long before each XOR. Get repeats the same widening,
        /// so the round trip restores the value.
        /// </summary>
        int _key;
        long _enc_value;
        /// <summary>
        /// Plain check copy that Get compares against the unscrambled value.
        /// </summary>
        long _org_value;

        // 생성자
        public ev_long(long value)
        {
            // Every field must be assigned before Set can be called on this struct.
            _key = 0;
            _enc_value = 0;
            _org_value = 0;
            Set(value);
        }
        void Set(long value)
        {
            _key = SecurityManager.Instance.Random(int.MaxValue);
            _org_value = value;
            // Example: 10 with key 6 is stored as 12 and read back as 12 ^ 6 = 10.
            _enc_value = value ^ _key;
        }
        long Get()
        {
            long value = _enc_value ^ _key;
            // A mismatch is reported with the key, the check copy and the scrambled value, and the
            // unscrambled value is still returned.
            if (_org_value != value)
				SecurityManager.Instance.AddMessage(_key, _org_value, _enc_value, "ev_long, invalid data");
            return value;
        }

        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(this, obj))
                return true;
            if (obj is ev_long)
                return this == (ev_long)obj;

            return false;
        }
        public override int GetHashCode()
        {
            return Get().GetHashCode();
        }
        public override string ToString()
        {
            return Get().ToString();
        }
        /// <summary>
        /// Only long converts directly. C# allows a standard implicit conversion after a
        /// user-defined one, so float and double targets also accept an ev_long.
        /// </summary>
        public static implicit operator long(ev_long value)
        {
            return value.Get();
        }
        /// <summary>
        /// C# also allows a standard implicit conversion before a user-defined one, so int, short
        /// and other types that widen to long also become ev_long, each with a fresh key.
        /// </summary>
        public static implicit operator ev_long(long value)
        {
            return new ev_long(value);
        }

        /// <summary>
        /// Incrementing long.MaxValue wraps to long.MinValue in the default unchecked context.
        /// </summary>
        public static ev_long operator ++(ev_long other)
        {
            long value = other.Get();
            other.Set(++value);
            return other;
        }
        public static ev_long operator --(ev_long other)
        {
            long value = other.Get();
            other.Set(--value);
            return other;
        }

        /// <summary>
        /// Same pattern as ev_int, computed in long. Overflow wraps under the default unchecked
        /// context.
        /// </summary>
        public static ev_long operator +(ev_long a, ev_long b)
        {
            return new ev_long(a.Get() + b.Get());
        }
        public static ev_long operator -(ev_long a, ev_long b)
        {
            return new ev_long(a.Get() - b.Get());
        }
        public static ev_long operator *(ev_long a, ev_long b)
        {
            return new ev_long(a.Get() * b.Get());
        }
        /// <summary>
        /// Division or remainder by zero throws DivideByZeroException.
        /// </summary>
        public static ev_long operator /(ev_long a, ev_long b)
        {
            return new ev_long(a.Get() / b.Get());
        }
        public static ev_long operator %(ev_long a, ev_long b)
        {
            return new ev_long(a.Get() % b.Get());
        }
        public static ev_long operator &(ev_long a, ev_long b)
        {
            return new ev_long(a.Get() & b.Get());
        }
        public static ev_long operator |(ev_long a, ev_long b)
        {
            return new ev_long(a.Get() | b.Get());
        }
        public static ev_long operator ^(ev_long a, ev_long b)
        {
            return new ev_long(a.Get() ^ b.Get());
        }
        /// <summary>
        /// Long shifts use only the low six bits of the count, so shifting by 65 equals shifting by
        /// 1.
        /// </summary>
        public static ev_long operator <<(ev_long a, int b)
        {
            return new ev_long(a.Get() << b);
        }
        public static ev_long operator >>(ev_long a, int b)
        {
            return new ev_long(a.Get() >> b);
        }

        public static bool operator !=(ev_long a, ev_long b)
        {
            return !(a.Get() == b.Get());
        }
        public static bool operator ==(ev_long a, ev_long b)
        {
            return a.Get() == b.Get();
        }
        public static bool operator <(ev_long a, ev_long b)
        {
            return a.Get() < b.Get();
        }
        public static bool operator >(ev_long a, ev_long b)
        {
            return a.Get() > b.Get();
        }
        public static bool operator <=(ev_long a, ev_long b)
        {
            return a.Get() <= b.Get();
        }
        public static bool operator >=(ev_long a, ev_long b)
        {
            return a.Get() >= b.Get();
        }
    }

    /// <summary>
    /// 암호화처리된 sbyte가비트 연산자가 사용된다.
    /// 기본적인 연산은 가능하지만, 완전히 같은 type은 아니다.
    /// </summary>
    public struct ev_sbyte
    {
        /// <summary>
        /// Key drawn from Random(sbyte.MaxValue) and cast to sbyte on every Set.
        /// </summary>
        sbyte _key;
        sbyte _enc_value;
        sbyte _org_value;

        // 생성자
        public ev_sbyte(sbyte value)
        {
            _key = 0;
            _enc_value = 0;
            _org_value = 0;
            Set(value);
        }
        /// <summary>
        /// C# does sbyte arithmetic in int, and the operators below pass their int results here.
        /// The cast keeps the low eight bits, so 100 + 100 = 200 is stored as -56.
        /// </summary>
        public ev_sbyte(int value)
        {
            _key = 0;
            _enc_value = 0;
            _org_value = 0;
            Set((sbyte)value);
        }

        void Set(sbyte value)
        {
            _key = (sbyte)SecurityManager.Instance.Random(sbyte.MaxValue);
            _org_value = value;
            // The XOR is computed in int and cast back. For sbyte operands the low eight bits are
            // exactly their XOR, so nothing is lost.
            _enc_value = (sbyte)(value ^ _key);
        }
        sbyte Get()
        {
            sbyte value = (sbyte)(_enc_value ^ _key);
            // A mismatch is reported through AddMessage and the unscrambled value is still
            // returned.
            if (_org_value != value)
				SecurityManager.Instance.AddMessage(_key, _org_value, _enc_value, "ev_sbyte, invalid data");
            return value;
        }

        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(this, obj))
                return true;
            if (obj is ev_sbyte)
                return this == (ev_sbyte)obj;

            return false;
        }
        public override int GetHashCode()
        {
            return Get().GetHashCode();
        }
        public override string ToString()
        {
            return Get().ToString();
        }
        /// <summary>
        /// Only sbyte converts directly. Wider targets such as int or long also work, because C#
        /// allows a standard widening after the user-defined conversion.
        /// </summary>
        public static implicit operator sbyte(ev_sbyte value)
        {
            return value.Get();
        }
        public static implicit operator ev_sbyte(sbyte value)
        {
            return new ev_sbyte(value);
        }

        /// <summary>
        /// Incrementing 127 wraps to -128, since ++ on the sbyte local wraps in the default
        /// unchecked context.
        /// </summary>
        public static ev_sbyte operator ++(ev_sbyte other)
        {
            sbyte value = other.Get();
            other.Set(++value);
            return other;
        }
        public static ev_sbyte operator --(ev_sbyte other)
        {
            sbyte value = other.Get();
            other.Set(--value);
            return other;
        }

        /// <summary>
        /// Operands are promoted to int, so the sum itself cannot overflow. The int constructor
        /// then keeps the low eight bits.
        /// </summary>
        public static ev_sbyte operator +(ev_sbyte a, ev_sbyte b)
        {
            return new ev_sbyte(a.Get() + b.Get());
        }
        public static ev_sbyte operator -(ev_sbyte a, ev_sbyte b)
        {
            return new ev_sbyte(a.Get() - b.Get());
        }
        public static ev_sbyte operator *(ev_sbyte a, ev_sbyte b)
        {
            return new ev_sbyte(a.Get() * b.Get());
        }
        /// <summary>
        /// Dividing -128 by -1 gives 128 in int, which the constructor turns back into -128.
        /// Dividing by zero throws DivideByZeroException.
        /// </summary>
        public static ev_sbyte operator /(ev_sbyte a, ev_sbyte b)
        {
            return new ev_sbyte(a.Get() / b.Get());
        }
        public static ev_sbyte operator %(ev_sbyte a, ev_sbyte b)
        {
            return new ev_sbyte(a.Get() % b.Get());
        }
        public static ev_sbyte operator &(ev_sbyte a, ev_sbyte b)
        {
            return new ev_sbyte(a.Get() & b.Get());
        }
        public static ev_sbyte operator |(ev_sbyte a, ev_sbyte b)
        {
            return new ev_sbyte(a.Get() | b.Get());
        }
        public static ev_sbyte operator ^(ev_sbyte a, ev_sbyte b)
        {
            return new ev_sbyte(a.Get() ^ b.Get());
        }
        /// <summary>
        /// The shift runs on the int value, and bits past bit 7 are lost only at the final cast: 64
        /// &lt;&lt; 1 = 128 becomes -128.
        /// </summary>
        public static ev_sbyte operator <<(ev_sbyte a, int b)
        {
            return new ev_sbyte(a.Get() << b);
        }
        /// <summary>
        /// &gt;&gt; keeps the sign: -8 &gt;&gt; 1 gives -4.
        /// </summary>
        public static ev_sbyte operator >>(ev_sbyte a, int b)
        {
            return new ev_sbyte(a.Get() >> b);
        }

        /// <summary>
        /// Both sides are unscrambled and tamper-checked on every comparison.
        /// </summary>
        public static bool operator !=(ev_sbyte a, ev_sbyte b)
        {
            return !(a.Get() == b.Get());
        }
        public static bool operator ==(ev_sbyte a, ev_sbyte b)
        {
            return a.Get() == b.Get();
        }
        public static bool operator <(ev_sbyte a, ev_sbyte b)
        {
            return a.Get() < b.Get();
        }
        public static bool operator >(ev_sbyte a, ev_sbyte b)
        {
            return a.Get() > b.Get();
        }
        public static bool operator <=(ev_sbyte a, ev_sbyte b)
        {
            return a.Get() <= b.Get();
        }
        public static bool operator >=(ev_sbyte a, ev_sbyte b)
        {
            return a.Get() >= b.Get();
        }
    }

    /// <summary>
    /// 암호화처리된 short가비트 연산자가 사용된다.
    /// 기본적인 연산은 가능하지만, 완전히 같은 type은 아니다.
    /// </summary>
    public struct ev_short
    {
        short _key;
        short _enc_value;
        short _org_value;

        // 생성자
        public ev_short(short value)
        {
            _key = 0;
            _enc_value = 0;
            _org_value = 0;
            Set(value);
        }
        /// <summary>
        /// Receives the int results of short arithmetic. The cast keeps the low 16 bits, so 30000 +
        /// 30000 = 60000 is stored as -5536.
        /// </summary>
        public ev_short(int value)
        {
            _key = 0;
            _enc_value = 0;
            _org_value = 0;
            Set((short)value);
        }
        void Set(short value)
        {
            // Key drawn from Random(short.MaxValue) and cast to short on every Set.
            _key = (short)SecurityManager.Instance.Random(short.MaxValue);
            _org_value = value;
            // The XOR is done in int and cast back. For short operands the low 16 bits are exactly
            // their XOR.
            _enc_value = (short)(value ^ _key);
        }
        short Get()
        {
            short value = (short)(_enc_value ^ _key);
            // A mismatch is reported through AddMessage and the unscrambled value is still
            // returned.
            if (_org_value != value)
				SecurityManager.Instance.AddMessage(_key, _org_value, _enc_value, "ev_short, invalid data");
            return value;
        }

        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(this, obj))
                return true;
            if (obj is ev_short)
                return this == (ev_short)obj;

            return false;
        }
        public override int GetHashCode()
        {
            return Get().GetHashCode();
        }
        public override string ToString()
        {
            return Get().ToString();
        }
        /// <summary>
        /// Only short converts directly. int, long, float and double targets also work through the
        /// standard widening after this conversion.
        /// </summary>
        public static implicit operator short(ev_short value)
        {
            return value.Get();
        }
        public static implicit operator ev_short(short value)
        {
            return new ev_short(value);
        }

        /// <summary>
        /// Incrementing 32767 wraps to -32768 in the default unchecked context.
        /// </summary>
        public static ev_short operator ++(ev_short other)
        {
            short value = other.Get();
            other.Set(++value);
            return other;
        }
        public static ev_short operator --(ev_short other)
        {
            short value = other.Get();
            other.Set(--value);
            return other;
        }

        /// <summary>
        /// Operands are promoted to int, and the int constructor keeps the low 16 bits of each
        /// result.
        /// </summary>
        public static ev_short operator +(ev_short a, ev_short b)
        {
            return new ev_short(a.Get() + b.Get());
        }
        public static ev_short operator -(ev_short a, ev_short b)
        {
            return new ev_short(a.Get() - b.Get());
        }
        public static ev_short operator *(ev_short a, ev_short b)
        {
            return new ev_short(a.Get() * b.Get());
        }
        public static ev_short operator /(ev_short a, ev_short b)
        {
            // Division or remainder by zero throws DivideByZeroException.
            return new ev_short(a.Get() / b.Get());
        }
        public static ev_short operator %(ev_short a, ev_short b)
        {
            return new ev_short(a.Get() % b.Get());
        }
        public static ev_short operator &(ev_short a, ev_short b)
        {
            return new ev_short(a.Get() & b.Get());
        }
        public static ev_short operator |(ev_short a, ev_short b)
        {
            return new ev_short(a.Get() | b.Get());
        }
        public static ev_short operator ^(ev_short a, ev_short b)
        {
            return new ev_short(a.Get() ^ b.Get());
        }
        /// <summary>
        /// 1 &lt;&lt; 15 = 32768 in int becomes -32768 after the cast, and 1 &lt;&lt; 16 = 65536
        /// becomes 0.
        /// </summary>
        public static ev_short operator <<(ev_short a, int b)
        {
            return new ev_short(a.Get() << b);
        }
        public static ev_short operator >>(ev_short a, int b)
        {
            return new ev_short(a.Get() >> b);
        }

        /// <summary>
        /// Both sides are unscrambled and tamper-checked on every comparison.
        /// </summary>
        public static bool operator !=(ev_short a, ev_short b)
        {
            return !(a.Get() == b.Get());
        }
        public static bool operator ==(ev_short a, ev_short b)
        {
            return a.Get() == b.Get();
        }
        public static bool operator <(ev_short a, ev_short b)
        {
            return a.Get() < b.Get();
        }
        public static bool operator >(ev_short a, ev_short b)
        {
            return a.Get() > b.Get();
        }
        public static bool operator <=(ev_short a, ev_short b)
        {
            return a.Get() <= b.Get();
        }
        public static bool operator >=(ev_short a, ev_short b)
        {
            return a.Get() >= b.Get();
        }
    }
}
