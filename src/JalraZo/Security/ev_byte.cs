/*
 * Byte counterpart of ev_bool: the value is stored XORed with a random key beside a plain copy and
 * is checked on every read. Each operator decodes its operands, computes in int and builds a new
 * value with a fresh key.
 */
using System;

namespace JalraZo.Security
{
	public struct ev_byte
	{
		private byte _key;
		private byte _enc_value;
		private byte _org_value;
		
		public ev_byte(byte value)
		{
			_key = 0;
			_enc_value = 0;
			_org_value = 0;
			
			Set(value);
		}
		
		public ev_byte(int value)
		{
			_key = 0;
			_enc_value = 0;
			_org_value = 0;
			
			// The cast keeps the low 8 bits, so 300 becomes 44 and -5 becomes 251.
			Set((byte)value);
		}
		
		void Set(byte value)
		{
			// The key ranges from 0 to 254. With key 3, the value 10 is stored as 9, and Get
			// returns 9 ^ 3 = 10.
			_key = (byte)SecurityManager.Instance.Random(255);
			_org_value = value;
			
			_enc_value = (byte)(value ^ _key);
		}
	
		byte Get()
		{
			byte value = (byte)(_enc_value ^ _key);
			
			if (_org_value != value) 
			{
				SecurityManager.Instance.AddMessage(_key, _org_value, _enc_value, "ev_byte, invalid data");	
			}
			
			return value;
		}
		
		public override bool Equals(object obj)
		{
			if (System.Object.ReferenceEquals(this, obj))
				return true;
			
			if (obj is ev_byte) 
				return this == (ev_byte)obj;
			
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
		
		#region vs int
		
		public static implicit operator byte(ev_byte value) 
		{
			return value.Get();	
		}
		
		public static implicit operator ev_byte(byte value) 
		{
			return new ev_byte(value); 	
		}
		
		#endregion
		
		#region Operator

		public static ev_byte operator ++(ev_byte other) 
		{
			byte value = other.Get();
			// Works on the copy passed in and gives it a new key; C# assigns the returned copy
			// back to the variable, and 255 wraps to 0.
			other.Set(++value);
			
			return other;
		}
		
		public static ev_byte operator --(ev_byte other) 
		{
			byte value = other.Get();
			other.Set(--value);
			
			return other;
		}
		
		public static ev_byte operator +(ev_byte a, ev_byte b) 
		{
			// Operands promote to int and the int constructor wraps the result, so 200 + 100 gives
			// 44.
			return new ev_byte(a.Get() + b.Get());	
		}

		public static ev_byte operator -(ev_byte a, ev_byte b) 
		{
			return new ev_byte(a.Get() - b.Get());	
		}
		
		public static ev_byte operator *(ev_byte a, ev_byte b) 
		{
			return new ev_byte(a.Get() * b.Get());	
		}
		
		public static ev_byte operator /(ev_byte a, ev_byte b) 
		{
			// A zero divisor throws DivideByZeroException, and so does the % operator below.
			return new ev_byte(a.Get() / b.Get());	
		}
		
		public static ev_byte operator %(ev_byte a, ev_byte b) 
		{
			return new ev_byte(a.Get() % b.Get());	
		}
		
		public static ev_byte operator &(ev_byte a, ev_byte b) 
		{
			return new ev_byte(a.Get() & b.Get());	
		}
		
		public static ev_byte operator |(ev_byte a, ev_byte b) 
		{
			return new ev_byte(a.Get() | b.Get());	
		}
		
		public static ev_byte operator ^(ev_byte a, ev_byte b) 
		{
			return new ev_byte(a.Get() ^ b.Get());	
		}
		
		public static ev_byte operator <<(ev_byte a, int b) 
		{
			// The shift happens in int before the cast, so 128 << 1 gives 0.
			return new ev_byte(a.Get() << b);	
		}
		
		public static ev_byte operator >>(ev_byte a, int b) 
		{
			return new ev_byte(a.Get() >> b);	
		}
		
		public static bool operator !=(ev_byte a, ev_byte b)
		{
			return !(a.Get() == b.Get());	
		}	
		
		public static bool operator ==(ev_byte a, ev_byte b)
		{	
			return a.Get() == b.Get();	
		}		
		
		/// <summary>
		/// Comparisons decode both sides, so either operand can add a report.
		/// </summary>
		public static bool operator <(ev_byte a, ev_byte b)
		{
			return a.Get() < b.Get();	
		}
		
		public static bool operator >(ev_byte a, ev_byte b)
		{
			return a.Get() > b.Get();	
		}
		
		public static bool operator <=(ev_byte a, ev_byte b)
		{
			return a.Get() <= b.Get();	
		}
		
		public static bool operator >=(ev_byte a, ev_byte b)
		{
			return a.Get() >= b.Get();	
		}
		
		#endregion
	}
}
