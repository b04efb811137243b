using System;
using System.Collections.Generic;
using PelviMex.Actions;

namespace PelviMex.AddOn
{
    /// <summary>
    /// A software diagnostic run with a script: its name and its result.
    /// </summary>
    public interface ISoftwareDiag
    {
        string Name { get; }

        ISoftwareDiagResult Result { get; }
    }

    /// <summary>
    /// The result of a software diagnostic: the issues it looked for, in one fix session.
    /// </summary>
    public interface ISoftwareDiagResult
    {
        string SessionUUID { get; }

        IEnumerable<IIssue> GetIssues();
    }

    /// <summary>
    /// An issue a software diagnostic looks for, and the fixes for it.
    /// </summary>
    public interface IIssue
    {
        string Name { get; }

        string Description { get; }

        bool Triggers();

        IEnumerable<IFixAction> GetFixes();
    }

    /// <summary>
    /// An action that fixes an issue.
    /// </summary>
    public interface IFixAction : IAction
    {
        string Id { get; }

        string Key { get; }

        /// <summary>
        /// The fix's text, as the test results show it.
        /// </summary>
        string Text { get; }

        object Status { get; }

        DateTime TimeStamp { get; }

        string BsodKey { get; }

        string DiagnosticId { get; }

        IEnumerable<string> Parameters { get; }
    }
}
