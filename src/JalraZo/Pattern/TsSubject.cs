/*
 * Holds the same observer list as Subject but guards it with a ReaderWriterLock. Attach, Detach
 * and ClearObserver take the writer lock, while Notify holds the reader lock for its whole loop.
 * Several threads may therefore notify at once while list changes wait for them.
 */
using System;
using System.Threading;
using System.Collections.Generic;

namespace JalraZo.Pattern
{
	public abstract class TsSubject<T_NOTIFY_TYPE> : ISubject<T_NOTIFY_TYPE>
	{
		#region Members
		private 	ReaderWriterLock 				_rw_mutex;		
		private 	List<IObserver<T_NOTIFY_TYPE>> 	_cont_observer;
		#endregion
		
		protected TsSubject()
		{
			_rw_mutex = new ReaderWriterLock();
			_cont_observer = new List<IObserver<T_NOTIFY_TYPE>>();
		}
		
		#region Utils
		
		/// <summary>
		/// !!! 위험한 함수
		/// </summary>
		public void ClearObserver()
		{
			_rw_mutex.AcquireWriterLock(Timeout.Infinite);
			_cont_observer.Clear();
			_rw_mutex.ReleaseWriterLock();
		}
		
		public virtual void Attach(IObserver<T_NOTIFY_TYPE> observer)
		{
			if (observer == null)
	        {
				throw new Exception("[Subject-Attach] observer is null");
			}
			
			_rw_mutex.AcquireWriterLock(Timeout.Infinite);
			_cont_observer.Add(observer);
			_rw_mutex.ReleaseWriterLock();
		}
		
		public virtual bool Detach(IObserver<T_NOTIFY_TYPE> observer)
		{
			if (observer == null)
	        {
                return false;
			}

			try
			{
				_rw_mutex.AcquireWriterLock(Timeout.Infinite);
            	// The finally block releases the writer lock even though the result is returned
            	// from inside the try.
            	return _cont_observer.Remove(observer);
			}
			finally
			{
				_rw_mutex.ReleaseWriterLock();
			}
		}
		
		public virtual void Notify(T_NOTIFY_TYPE notify_type)
		{
			_rw_mutex.AcquireReaderLock(Timeout.Infinite);
			
			// Observers must not call Attach, Detach or ClearObserver from UpdateSubject, because
			// this thread already holds the reader lock and the writer request waits with
			// Timeout.Infinite. An observer that throws still releases the reader lock.
			try
			{
				foreach (IObserver<T_NOTIFY_TYPE> observer in _cont_observer)
				{
					observer.UpdateSubject(this, notify_type);
				}
			}
			finally
			{
				_rw_mutex.ReleaseReaderLock();
			}
		}
		
		#endregion
	}
}
