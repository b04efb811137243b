/*
 * Wraps a log4net logger so one object satisfies both log4net's logging interface and PelviMex's,
 * while holding back log calls made before FlushCachedLogs runs. Each Debug, Info, Warn, Error and
 * Fatal call becomes a delegate passed to executeOrCache. That method queues it in a static list
 * shared by every instance until the flush and runs it immediately afterward. FlushCachedLogs
 * replays the queue in arrival order and sets the flag that ends caching for the rest of the
 * process. The Is...Enabled checks and Logger bypass the cache and go straight to log4net.
 */
using System;
using log4net;
using PelviMex;
using log4net.Core;
using System.Collections.Generic;

namespace meldanix.interfaces
{
    public class MeldanixLog : log4net.ILog, ILoggerWrapper, PelviMex.ILog
    {
        /// <summary>
        /// Fetched lazily by type, so log4net is not touched until a delegate runs or an
        /// Is...Enabled or Logger property is read.
        /// </summary>
        private log4net.ILog Log4NetImp
        {
            get
            {
                if(_log4NetImp == null)
                {
                    _log4NetImp = LogManager.GetLogger(type);
                }
                return _log4NetImp;
            }
        }

        /// <summary>
        /// Available to subclasses only; it leaves type null.
        /// </summary>
        protected MeldanixLog(){}

        private MeldanixLog(Type type)
        {
            this.type = type;
        }

        /// <summary>
        /// Both factories build a new wrapper on each call and differ only in the declared return
        /// type.
        /// </summary>
        public static MeldanixLog GetLogger(Type type)
        {
            return new MeldanixLog(type);
        }

        public static PelviMex.ILog GetNewLogger(Type type)
        {
            return new MeldanixLog(type);
        }

        public static void FlushCachedLogs()
        {
            // The cached delegates run while flushSync is held, so a concurrent executeOrCache
            // call waits, then finds the flag set and writes its message after all earlier ones.
            lock (flushSync)
            {
                if (actionCache.Count != 0)
                {
                    foreach (ExecuteOperationDelegate del in actionCache)
                    {
                        del();
                    }
                    // A second flush finds the list empty and only logs the completion line again.
                    actionCache.Clear();
                }
                flushComplete = true;
            }
            // Runs after the flag is set, so this message is written at once rather than queued.
            LOG.Info("Flush of cached logs complete.");
        }

        private static void executeOrCache(ExecuteOperationDelegate action)
        {
            // Unlocked fast path once the flush has completed.
            if (flushComplete) //Kicks us right out of here.
            {
                action();
                return;
            }
            lock (flushSync)
            {
                // Checked again under the lock because a flush may finish between the first check
                // and acquiring the lock; otherwise the action would join a list that is never
                // replayed.
                if (flushComplete)
                {
                    action();
                    return;
                }
                actionCache.Add(action);
            }
        }        

        public void Debug(object message, Exception exception)
        {
            // The delegate captures message and exception, so while caching is active, the log4net
            // call and any rendering of the message happen at flush time with those same objects.
            executeOrCache(delegate() { Log4NetImp.Debug(message, exception); });
        }

        public void Debug(object message)
        {
            executeOrCache(delegate() { Log4NetImp.Debug(message); });
        }

        public void DebugFormat(IFormatProvider provider, string format, params object[] args)
        {
            executeOrCache(delegate() { Log4NetImp.DebugFormat(provider, format, args); });
        }

        public void DebugFormat(string format, object arg0, object arg1, object arg2)
        {
            executeOrCache(delegate() { Log4NetImp.DebugFormat(format, arg0, arg1, arg2); });
        }

        public void DebugFormat(string format, object arg0, object arg1)
        {
            executeOrCache(delegate() { Log4NetImp.DebugFormat(format, arg0, arg1); });
        }

        public void DebugFormat(string format, object arg0)
        {
            executeOrCache(delegate() { Log4NetImp.DebugFormat(format, arg0); });
        }

        public void DebugFormat(string format, params object[] args)
        {
            executeOrCache(delegate() { Log4NetImp.DebugFormat(format, args); });
        }

        public void Error(object message, Exception exception)
        {
            executeOrCache(delegate() { Log4NetImp.Error(message, exception); });
        }

        public void Error(object message)
        {
            executeOrCache(delegate() { Log4NetImp.Error(message); });
        }

        public void ErrorFormat(IFormatProvider provider, string format, params object[] args)
        {
            executeOrCache(delegate() { Log4NetImp.ErrorFormat(provider, format, args); });
        }

        public void ErrorFormat(string format, object arg0, object arg1, object arg2)
        {
            executeOrCache(delegate() { Log4NetImp.ErrorFormat(format, arg0, arg1, arg2); });
        }

        public void ErrorFormat(string format, object arg0, object arg1)
        {
            executeOrCache(delegate() { Log4NetImp.ErrorFormat(format, arg0, arg1); });
        }

        public void ErrorFormat(string format, object arg0)
        {
            executeOrCache(delegate() { Log4NetImp.ErrorFormat(format, arg0); });
        }

        public void ErrorFormat(string format, params object[] args)
        {
            executeOrCache(delegate() { Log4NetImp.ErrorFormat(format, args); });
        }

        public void Fatal(object message, Exception exception)
        {
            executeOrCache(delegate() { Log4NetImp.Fatal(message, exception); });
        }

        /// <summary>
        /// Unlike its siblings this overload is virtual, so a subclass can change how
        /// single-argument fatal messages are handled.
        /// </summary>
        public virtual void Fatal(object message)
        {
            executeOrCache(delegate() { Log4NetImp.Fatal(message); });
        }

        public void FatalFormat(IFormatProvider provider, string format, params object[] args)
        {
            executeOrCache(delegate() { Log4NetImp.FatalFormat(provider, format, args); });
        }

        public void FatalFormat(string format, object arg0, object arg1, object arg2)
        {
            executeOrCache(delegate() { Log4NetImp.FatalFormat(format, arg0, arg1, arg2); });
        }

        public void FatalFormat(string format, object arg0, object arg1)
        {
            executeOrCache(delegate() { Log4NetImp.FatalFormat(format, arg0, arg1); });
        }

        public void FatalFormat(string format, object arg0)
        {
            executeOrCache(delegate() { Log4NetImp.FatalFormat(format, arg0); });
        }

        public void FatalFormat(string format, params object[] args)
        {
            executeOrCache(delegate() { Log4NetImp.FatalFormat(format, args); });
        }

        public void Info(object message, Exception exception)
        {
            executeOrCache(delegate() { Log4NetImp.Info(message, exception); });
        }

        public void Info(object message)
        {
            executeOrCache(delegate() { Log4NetImp.Info(message); });
        }

        public void InfoFormat(IFormatProvider provider, string format, params object[] args)
        {
            executeOrCache(delegate() { Log4NetImp.InfoFormat(provider, format, args); });
        }

        public void InfoFormat(string format, object arg0, object arg1, object arg2)
        {
            executeOrCache(delegate() { Log4NetImp.InfoFormat(format, arg0, arg1, arg2); });
        }

        public void InfoFormat(string format, object arg0, object arg1)
        {
            executeOrCache(delegate() { Log4NetImp.InfoFormat(format, arg0, arg1); });
        }

        public void InfoFormat(string format, object arg0)
        {
            executeOrCache(delegate() { Log4NetImp.InfoFormat(format, arg0); });
        }

        public void InfoFormat(string format, params object[] args)
        {
            executeOrCache(delegate() { Log4NetImp.InfoFormat(format, args); });
        }

        /// <summary>
        /// Reads log4net's level directly, even before the flush, so callers can test a level while
        /// their messages are still being cached.
        /// </summary>
        public bool IsDebugEnabled
        {
            get { return Log4NetImp.IsDebugEnabled; }
        }

        public void Debug(string msg)
        {
            // The cast selects the object overload, which does the caching; without it the call
            // would resolve back to this method and recurse.
            Debug((object)msg);
        }

        public void Info(string msg)
        {
            Info((object)msg);
        }

        public void Error(string msg)
        {
            Error((object)msg);
        }

        public void Warn(string msg)
        {
            Warn((object)msg);
        }

        public bool IsErrorEnabled
        {
            get { return Log4NetImp.IsErrorEnabled; }
        }

        public bool IsFatalEnabled
        {
            get { return Log4NetImp.IsFatalEnabled; }
        }

        public bool IsInfoEnabled
        {
            get { return Log4NetImp.IsInfoEnabled; }
        }

        public bool IsWarnEnabled
        {
            get { return Log4NetImp.IsWarnEnabled; }
        }

        public void Warn(object message, Exception exception)
        {
            executeOrCache(delegate() { Log4NetImp.Warn(message, exception); });
        }

        public void Warn(object message)
        {
            executeOrCache(delegate() { Log4NetImp.Warn(message); });
        }

        public void WarnFormat(IFormatProvider provider, string format, params object[] args)
        {
            executeOrCache(delegate() { Log4NetImp.WarnFormat(provider, format, args); });
        }

        public void WarnFormat(string format, object arg0, object arg1, object arg2)
        {
            executeOrCache(delegate() { Log4NetImp.WarnFormat(format, arg0, arg1, arg2); });
        }

        public void WarnFormat(string format, object arg0, object arg1)
        {
            executeOrCache(delegate() { Log4NetImp.WarnFormat(format, arg0, arg1); });
        }

        public void WarnFormat(string format, object arg0)
        {
            executeOrCache(delegate() { Log4NetImp.WarnFormat(format, arg0); });
        }

        public void WarnFormat(string format, params object[] args)
        {
            executeOrCache(delegate() { Log4NetImp.WarnFormat(format, args); });
        }

        public ILogger Logger
        {
            // Casts the log4net logger to ILoggerWrapper; an InvalidCastException follows if it
            // does not implement that interface.
            get { return ((ILoggerWrapper) Log4NetImp).Logger; }
        }

        static readonly MeldanixLog LOG = GetLogger(typeof(MeldanixLog));

        /// <summary>
        /// Shared by all instances; holds pending calls in arrival order until FlushCachedLogs.
        /// </summary>
        static readonly List<ExecuteOperationDelegate> actionCache = new List<ExecuteOperationDelegate>();

        static readonly Object flushSync = new Object();

        /// <summary>
        /// Set to true by FlushCachedLogs and never cleared afterward.
        /// </summary>
        static bool flushComplete = false;

        /// <summary>
        /// Passed to LogManager.GetLogger, so output is named after the class that requested the
        /// wrapper.
        /// </summary>
        readonly Type type;

        log4net.ILog _log4NetImp;
    }
}
