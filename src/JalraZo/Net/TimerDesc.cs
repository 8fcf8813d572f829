/*
 * Holds a timer worker's settings: interval, enabled and auto-reset flags, which both start true,
 * and the handler for elapsed events. The interval starts at 0 until set.
 */
using System.Timers;

namespace JalraZo.Net
{
    public class TimerDesc : WorkerDesc
    {
        private int _interval;
        private bool _enabled = true;
        private bool _auto_reset = true;
        private ElapsedEventHandler _timed_event_delegate;

        public int Interval { get { return _interval; } set { _interval = value; } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; } }
        public bool AutoReset { get { return _auto_reset; } set { _auto_reset = value; } }
        public ElapsedEventHandler TimedEventDelegate { get { return _timed_event_delegate; } set { _timed_event_delegate = value; } }

        public TimerDesc(int worker_id, WorkerType worker_type) : base(worker_id, worker_type)
        {

        }
    }
}
