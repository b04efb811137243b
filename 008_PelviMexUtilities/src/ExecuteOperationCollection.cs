using System.Collections.Generic;

namespace PelviMex.Utilities
{
    /// <summary>
    /// The observers of a change: each added operation runs once per Execute, in the order added.
    /// </summary>
    public class ExecuteOperationCollection
    {
        private readonly List<ExecuteOperationDelegate> operations = new List<ExecuteOperationDelegate>();

        public void Add(ExecuteOperationDelegate operation)
        {
            lock (this.operations)
            {
                this.operations.Add(operation);
            }
        }

        public void Remove(ExecuteOperationDelegate operation)
        {
            lock (this.operations)
            {
                this.operations.Remove(operation);
            }
        }

        /// <summary>
        /// Runs the operations outside the lock, so one may add or remove others.
        /// </summary>
        public void Execute()
        {
            List<ExecuteOperationDelegate> copy;
            lock (this.operations)
            {
                copy = new List<ExecuteOperationDelegate>(this.operations);
            }
            copy.ForEach(operation => operation());
        }
    }
}
