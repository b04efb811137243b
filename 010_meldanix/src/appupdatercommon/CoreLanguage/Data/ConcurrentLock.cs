using System;
using System.Threading;

namespace appupdatercommon.CoreLanguage.Data
{
    /// <summary>
    /// Lets many operations run at once (DoConcurrently) or one alone (DoSynchronously). Once
    /// frozen, no operation may start: each call throws. A nested call on the same lock throws.
    /// </summary>
    public class ConcurrentLock
    {
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);
        private volatile bool _frozen;

        public T DoConcurrently<T>(Func<T> operation)
        {
            CheckNotFrozen();
            _lock.EnterReadLock();
            try
            {
                CheckNotFrozen();
                return operation();
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        public void DoConcurrently(Action operation)
        {
            DoConcurrently(() => { operation(); return true; });
        }

        public T DoSynchronously<T>(Func<T> operation)
        {
            CheckNotFrozen();
            _lock.EnterWriteLock();
            try
            {
                CheckNotFrozen();
                return operation();
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public void DoSynchronously(Action operation)
        {
            DoSynchronously(() => { operation(); return true; });
        }

        /// <summary>
        /// Stops all later operations; with waitForRunning it also waits for the running ones to end.
        /// </summary>
        public void FreezeConcurrentAccess(bool waitForRunning = false)
        {
            _frozen = true;
            if (waitForRunning && !_lock.IsReadLockHeld && !_lock.IsWriteLockHeld)
            {
                _lock.EnterWriteLock();
                _lock.ExitWriteLock();
            }
        }

        private void CheckNotFrozen()
        {
            if (_frozen)
            {
                throw new InvalidOperationException("Access is frozen: the application is shutting down.");
            }
        }
    }
}
