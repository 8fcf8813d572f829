/*
 * Routes log messages through a single shared instance to a caller-supplied delegate, dropping
 * messages below a configurable threshold. Each level method compares the numeric value of its
 * level with WriteLogLevel and, if it passes, calls the delegate with the level and the final text
 * as two arguments. The delegate and the level are plain settable properties, so callers set the
 * delegate before logging starts.
 */
using System;

namespace JalraZo.Log
{
    using Net;
    
    public class Logger
    {
        #region Delegate

        public delegate void OnWriteLog(LogLevel write_level, string message);

        #endregion

        #region Inner Variables

        private LogLevel _write_level = LogLevel.Debug;
        /// <summary>
        /// Held as a plain Delegate and called through DynamicInvoke, so its signature is checked
        /// only at call time; it must take a LogLevel and a string, as OnWriteLog does.
        /// </summary>
        private Delegate _write_log_delegate;

        private static readonly Logger _instance = new Logger();

        #endregion


        ///////////////////////////////////////////////////////////////////////////////
        //Constructors

        #region Constructors

        private Logger()
        {
        }

        #endregion


        ///////////////////////////////////////////////////////////////////////////////
        //Public Methods

        #region Public Methods

        public static Logger Instance
        {
            get { return _instance; }
        }

        public void Debug(string message)
        {
            // A message passes only when the configured level's numeric value is at least that of
            // the message's level; the same test guards every method below.
            if ((int)_write_level < (int)LogLevel.Debug)
            {
                return;
            }

            // Invoked without a null check, so WriteLogDelegate must be set before any message
            // passes the filter.
            _write_log_delegate.DynamicInvoke(new object[] { LogLevel.Debug, message });
        }
        
        public void Info(string message)
        {
            if ((int)_write_level < (int)LogLevel.Info)
            {
                return;
            }

            _write_log_delegate.DynamicInvoke(new object[] { LogLevel.Info, message });
        }

        public void Warn(string message)
        {
            if ((int)_write_level < (int)LogLevel.Warn)
            {
                return;
            }

            _write_log_delegate.DynamicInvoke(new object[] { LogLevel.Warn, message });
        }

        public void Error(string message)
        {
            if ((int)_write_level < (int)LogLevel.Error)
            {
                return;
            }

            _write_log_delegate.DynamicInvoke(new object[] { LogLevel.Error, message });
        }

        public void Error(string message, Exception exception)
        {
            if ((int)_write_level < (int)LogLevel.Error)
            {
                return;
            }

            // Folds the exception's message and stack trace into one string after the caller's
            // text, so exception must not be null.
            _write_log_delegate.DynamicInvoke(new object[] { LogLevel.Error, string.Format("{0}, Exception Message : {1}, StackTrace : {2}", message, exception.Message, exception.StackTrace) });
        }

        public void Fatal(string message)
        {
            if ((int)_write_level < (int)LogLevel.Fatal)
            {
                return;
            }

            _write_log_delegate.DynamicInvoke(new object[] { LogLevel.Fatal, message });
        }

        public void Fatal(string message, Exception exception)
        {
            if ((int)_write_level < (int)LogLevel.Fatal)
            {
                return;
            }

            _write_log_delegate.DynamicInvoke(new object[] { LogLevel.Fatal, string.Format("{0}, Exception Message : {1}, StackTrace : {2}", message, exception.Message, exception.StackTrace) });
        }

        #endregion


        ///////////////////////////////////////////////////////////////////////////////
        //Public Properties

        #region Public Properties

        public Delegate WriteLogDelegate
        {
            get { return _write_log_delegate; }
            set { _write_log_delegate = value; }
        }

        public LogLevel WriteLogLevel
        {
            get { return _write_level; }
            set { _write_level = value; }
        }

        #endregion
    }
}
