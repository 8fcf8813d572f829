/*
 * Stores a bool as 0 or 1 XORed with a random key, next to a plain copy. Every read decodes the
 * value and reports to SecurityManager when the decoded value and the copy disagree.
 */
using System;

namespace JalraZo.Security 
{
	public struct ev_bool
	{
		private int _key;
		private int _enc_value;
		private bool _org_value;
		
		public ev_bool(bool value)
		{
			_key = 0;
			_enc_value = 0;
			_org_value = false;
			
			Set(value);
		}
		
		void Set(bool value)
		{
			_key = SecurityManager.Instance.Random(Int32.MaxValue);
			_org_value = value;
			
			int int_value = value == true ? 1 : 0;
			// With key 6, true is stored as 7; if memory turns it into 6, Get decodes 0, reports
			// the mismatch and returns false.
			_enc_value = int_value ^ _key;	
		}
	
		bool Get()
		{
			int int_value = _enc_value ^ _key;
			bool ret = (int_value == 0) ? false : true;
			// The decoded value is returned even after a report.
			if (_org_value != ret) 
			{
				SecurityManager.Instance.AddMessage(_key, _org_value, _enc_value, "ev_bool, invalid data");	
			}
			return ret;
		}
		
		public override bool Equals(object obj)
		{
			// Equality, hashing and printing all go through Get, so each can add a report.
			if (System.Object.ReferenceEquals(this, obj))
				return true;
			
			if (obj is ev_bool) 
				return this == (ev_bool)obj;
			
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
		
		#region vs bool
		
		public static implicit operator bool(ev_bool value) 
		{
			return value.Get();	
		}
		
		public static implicit operator ev_bool(bool value) 
		{
			return new ev_bool(value); 	
		}
		
		#endregion
			
		#region Operator
		
		public static bool operator !=(ev_bool a, ev_bool b)
		{
			return !(a.Get() == b.Get());	
		}	
		
		public static bool operator ==(ev_bool a, ev_bool b)
		{	
			return a.Get() == b.Get();	
		}	
		
		#endregion
	}
}
