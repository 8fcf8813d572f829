/*
 * Stores a double as both a plain value and an eight-byte copy whose first byte is XORed with a
 * random key. Every read goes through Get, which unmasks the copy and compares it with the plain
 * value. On a mismatch it reports to SecurityManager, then returns the decoded number.
 * Conversions, arithmetic and comparisons all read their operands through Get. Each new result is
 * built by the constructor, so it gets its own freshly drawn key.
 */
using UnityEngine;

namespace JalraZo.Security
{
	//protected_double
	public struct ev_double
	{
		/// <summary>
		/// Mask for byte 0 of the encoding, redrawn from SecurityManager on every Set.
		/// </summary>
		byte _key;
		/// <summary>
		/// BitConverter bytes of the value with byte 0 masked; null only in a default struct that
		/// never ran Set.
		/// </summary>
		byte[] _enc_value;
		/// <summary>
		/// Unmasked copy kept so Get can tell whether the encoded bytes were altered.
		/// </summary>
		double _org_value;
		
		public ev_double( double value )
		{
			_key = 0;
			_enc_value = null;
			_org_value = 0;
			Set( value );
		}
		/// <summary>
		/// Only the first byte is masked; the other seven stay exactly as BitConverter produced
		/// them.
		/// </summary>
		void Set( double value )
		{
			_key = (byte)SecurityManager.Instance.Random(byte.MaxValue);
			_org_value = value;
			_enc_value = System.BitConverter.GetBytes( value );
			_enc_value[0] ^= _key;
		}
		double Get( )
		{
			// A default(ev_double) skipped the constructor, so this returns 0 and runs no check.
			if (_enc_value == null)
				return _org_value;
			
			// Unmasks a copy so the stored array keeps its mask for later reads.
			byte[] temp = new byte[_enc_value.Length];
			_enc_value.CopyTo( temp, 0 );
			
			temp[0] ^= _key;
			double value = System.BitConverter.ToDouble( temp, 0 );
			
			// Double.Equals treats NaN as equal to NaN, so a stored NaN is not reported as
			// tampering.
			if (false == _org_value.Equals( value ))
			{
				// The report gets the still-masked array, and the decoded value is returned
				// anyway.
				SecurityManager.Instance.AddMessage( _key, _org_value, _enc_value, "ev_double, invalid data" );
			}
			
			return value;
		}
		
		public override bool Equals (object obj) 
		{
			if (ReferenceEquals( this, obj )) 
			{
				return true;
			}
			
			if (obj is ev_double) 
			{
				return this == (ev_double)obj;
			}
			
			return false;
		}
		public override int GetHashCode ()
		{
			// Hashes the decoded double, so equal values hash alike whatever their keys.
			return Get().GetHashCode();
		}
		public override string ToString ()
		{
			return Get().ToString();
		}
		
		#region implicit conversion operators
		/// <summary>
		/// These casts truncate toward zero, so 2.7 gives 2 and -2.7 gives -2.
		/// </summary>
		public static implicit operator byte  (ev_double value) { return (byte) value.Get(); }
		public static implicit operator sbyte (ev_double value) { return (sbyte)value.Get(); }
		public static implicit operator short (ev_double value) { return (short)value.Get(); }
		public static implicit operator ushort(ev_double value) { return (ushort)value.Get(); }
		public static implicit operator int   (ev_double value) { return (int)value.Get(); }
		public static implicit operator uint  (ev_double value) { return (uint)value.Get(); }
		public static implicit operator long  (ev_double value) { return (long)value.Get(); }
		public static implicit operator ulong (ev_double value) { return (ulong)value.Get(); }
		public static implicit operator float (ev_double value) { return (float)value.Get(); }
		public static implicit operator double(ev_double value) { return value.Get(); }
		#endregion
		
		#region implicit operator from value
		public static implicit operator ev_double( byte   value ) { return new ev_double( value ); }
		public static implicit operator ev_double( sbyte  value ) { return new ev_double( value ); }
		public static implicit operator ev_double( short  value ) { return new ev_double( value ); }
		public static implicit operator ev_double( ushort value ) { return new ev_double( value ); }
		public static implicit operator ev_double( int    value ) { return new ev_double( value ); }
		public static implicit operator ev_double( uint   value ) { return new ev_double( value ); }
		public static implicit operator ev_double( long   value ) { return new ev_double( value ); }
		public static implicit operator ev_double( ulong  value ) { return new ev_double( value ); }
		public static implicit operator ev_double( float  value ) { return new ev_double( value ); }
		public static implicit operator ev_double( double value ) { return new ev_double( value ); }
		#endregion
		#region operator
		/// <summary>
		/// other is a by-value copy; Set gives it the new value and a new key, and that copy is
		/// what gets returned.
		/// </summary>
		public static ev_double operator ++( ev_double other )
		{
			double value = other.Get();
			other.Set( ++value );
			
			return other;
		}
		public static ev_double operator --( ev_double other )
		{
			double value = other.Get();
			other.Set( --value );
			
			return other;
		}

		/// <summary>
		/// Each result is a new instance with its own key, decoded from both operands first.
		/// </summary>
		public static ev_double operator +( ev_double a, ev_double b )
		{ return new ev_double( a.Get() + b.Get() ); }
		public static ev_double operator -( ev_double a, ev_double b )
		{ return new ev_double( a.Get() - b.Get() ); }
		public static ev_double operator *( ev_double a, ev_double b )
		{ return new ev_double( a.Get() * b.Get() ); }
		public static ev_double operator /( ev_double a, ev_double b )
		{ return new ev_double( a.Get() / b.Get() ); }
		public static ev_double operator %( ev_double a, ev_double b )
		{ return new ev_double( a.Get() % b.Get() ); }
		
		/// <summary>
		/// Uses ==, so two NaN values compare unequal here even though Get's check accepts NaN.
		/// </summary>
		public static bool operator !=( ev_double a, ev_double b )
		{ return !(a.Get() == b.Get()); }
		public static bool operator ==( ev_double a, ev_double b )
		{ return (a.Get() == b.Get()); }
		
		/// <summary>
		/// Each comparison decodes both sides, so each operand passes through the check once.
		/// </summary>
		public static bool operator <( ev_double a, ev_double b )
		{ return (a.Get() < b.Get()); }
		public static bool operator >( ev_double a, ev_double b )
		{ return (a.Get() > b.Get()); }
		public static bool operator <=( ev_double a, ev_double b )
		{ return (a.Get() <= b.Get()); }
		public static bool operator >=( ev_double a, ev_double b )
		{ return (a.Get() >= b.Get()); }
		#endregion
	}
}
