/*
 * Collects reports of altered values from the ev_ types and hands the whole list to a subscriber
 * on a repeating timer. The single instance is created eagerly, but its timer only runs after
 * Start. The same random source also supplies the keys used by ev_bool and ev_byte.
 */
using System;
using System.Timers;
using System.Collections.Generic;

namespace JalraZo.Security
{	
	public class SecurityMessage
	{
		object _key;
		object _org_value;
		object _enc_value;
		string _message = string.Empty;
		
		public SecurityMessage(
			object key,
			object org_value,
			object enc_value,
			string message)
		{
			_key = key;
			_org_value = org_value;
			_enc_value = enc_value;
			_message = message;
		}
	}
	
	public class SecurityManager
	{
		public delegate void NotifySecurityMessage(List<SecurityMessage> cont_message);
	
		private static readonly SecurityManager _instance = new SecurityManager();
		private ElapsedEventHandler _timed_event_delegate = null;
		private Timer _timer = null;
		private Random _random = null;
		private List<SecurityMessage>  _cont_message = null;
		
		public NotifySecurityMessage _notify_security_delegate = null;
		
		private SecurityManager()
		{
			_cont_message = new List<SecurityMessage>();
			_random = new Random();
			
			// The interval is 3000 to 6999 ms, chosen once, and the Timer repeats by default.
			_timer = new System.Timers.Timer(_random.Next(3 * 1000, 7 * 1000));
			_timed_event_delegate = new ElapsedEventHandler(OnTimer);
			_timer.Elapsed += _timed_event_delegate;
		}
		
		public static SecurityManager Instance
		{
			get { return _instance; }	
		}
		
		public void Start()
		{
			_timer.Start();
		}
		
		public void AddMessage(object key, object org_value, object enc_value, string message)
		{
			lock (_cont_message)
			{
				_cont_message.Add(new SecurityMessage(key, org_value, enc_value, message));
			}
		}
		
		private void OnTimer(object sender, ElapsedEventArgs event_args)
		{
			// Runs on a timer thread while AddMessage may run on others; the delegate receives a
			// copy of the list taken under its lock.
			List<SecurityMessage> cont_message;
			lock (_cont_message)
			{
				cont_message = new List<SecurityMessage>(_cont_message);
			}
			if (cont_message.Count != 0) 
			{
			   _notify_security_delegate(cont_message);
			}
		}
		
		public NotifySecurityMessage NotifySecurityDelegate
		{
			get { return _notify_security_delegate; }	
			set { _notify_security_delegate = value; }
		}
		
		/// <summary>
		/// Returns a value from 0 to max_value - 1.
		/// </summary>
		public int Random(int max_value)
		{
			return _random.Next(max_value);	
		}
	}
}
