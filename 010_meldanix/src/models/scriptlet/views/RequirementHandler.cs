using System.Collections.Generic;

namespace meldanix.models.scriptlet.views
{
    /// <summary>
    /// Runs its delegate once every requirement added has been completed.
    /// </summary>
    public class RequirementHandler
    {
        private readonly List<string> pending_ = new List<string>();
        private PelviMex.ExecuteOperationDelegate onComplete_;

        public RequirementHandler(PelviMex.ExecuteOperationDelegate onComplete)
        {
            onComplete_ = onComplete;
        }

        public void Add(string requirement)
        {
            lock (pending_)
            {
                pending_.Add(requirement);
            }
        }

        public void Complete(string requirement)
        {
            PelviMex.ExecuteOperationDelegate onComplete = null;
            lock (pending_)
            {
                if (pending_.Remove(requirement) && pending_.Count == 0)
                {
                    onComplete = onComplete_;
                    onComplete_ = null;
                }
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
