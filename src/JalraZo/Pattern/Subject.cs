/*
 * Keeps observers in attach order and calls UpdateSubject on each with itself and the notification
 * value; it takes no locks.
 */
using System;
using System.Collections.Generic;

namespace JalraZo.Pattern
{
	public abstract class Subject<T_NOTIFY_TYPE> : ISubject<T_NOTIFY_TYPE>
	{
		private List<IObserver<T_NOTIFY_TYPE>> _cont_observer;
			
		protected Subject()
		{
			_cont_observer = new List<IObserver<T_NOTIFY_TYPE>>();
		}
		
		public void ClearObserver()
		{
			_cont_observer.Clear();
		}
		
		public virtual void Attach(IObserver<T_NOTIFY_TYPE> observer)
		{
			if (observer == null)
	        {
				// Null throws, but the same observer may be added twice and is then notified
				// twice.
				throw new Exception("[Subject-Attach] observer is null");
			}
			_cont_observer.Add(observer);
		}
		
		public virtual bool Detach(IObserver<T_NOTIFY_TYPE> observer)
		{
			if (observer == null)
	        {
                return false;
			}

            // Removes only the first occurrence; a null observer returns false.
            return _cont_observer.Remove(observer);
		}
		
		public void DetachAll()
		{
			_cont_observer.Clear();	
		}
		
		public virtual void Notify(T_NOTIFY_TYPE notify_type)
		{
			// A copy is walked, so an observer may attach or detach from UpdateSubject; the change
			// counts from the next Notify.
			foreach (IObserver<T_NOTIFY_TYPE> observer in _cont_observer.ToArray())
			{
				observer.UpdateSubject(this, notify_type);
			}
		}
	}
}
