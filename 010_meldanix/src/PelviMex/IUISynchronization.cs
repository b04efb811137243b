using meldanix.controllers;
using PelviMex.View;

namespace PelviMex
{
    /// <summary>
    /// Runs work on the UI thread.
    /// </summary>
    public interface IUISynchronization
    {
        bool IsCurrentThreadNotTheUIThread { get; }
        void QueueTask(UITaskDelegate uitaskdelegate);
        void Invoke(UITaskDelegate uitaskdelegate);
    }
}
