using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PelviMex.Utilities
{
    /// <summary>
    /// The observers of a change, each under a key (an add-on's name): adding under a key replaces
    /// what it held. With isolateFailures, an operation that throws does not keep the others from
    /// running.
    /// </summary>
    public class ExecuteOperationCollection<TKey>
    {
        private readonly Dictionary<TKey, ExecuteOperationDelegate> operations = new Dictionary<TKey, ExecuteOperationDelegate>();
        private readonly bool isolateFailures;

        public ExecuteOperationCollection(bool isolateFailures)
        {
            this.isolateFailures = isolateFailures;
        }

        public void Add(TKey key, ExecuteOperationDelegate operation)
        {
            lock (operations)
            {
                operations[key] = operation;
            }
        }

        public void Remove(TKey key)
        {
            lock (operations)
            {
                operations.Remove(key);
            }
        }

        /// <summary>
        /// Runs the operations; without waitForCompletion they run on a worker thread and this
        /// returns at once.
        /// </summary>
        public void Execute(bool waitForCompletion = true)
        {
            List<ExecuteOperationDelegate> copy;
            lock (operations)
            {
                copy = operations.Values.ToList();
            }
            if (waitForCompletion)
            {
                Run(copy);
            }
            else
            {
                ThreadPool.QueueUserWorkItem(state => Run(copy));
            }
        }

        private void Run(List<ExecuteOperationDelegate> copy)
        {
            foreach (ExecuteOperationDelegate operation in copy)
            {
                try
                {
                    operation();
                }
                catch (Exception e)
                {
                    if (!isolateFailures)
                    {
                        throw;
                    }
                    Core.Instance.GetLogger(typeof(ExecuteOperationCollection<TKey>)).Error("An observer failed: " + e);
                }
            }
        }
    }
}
