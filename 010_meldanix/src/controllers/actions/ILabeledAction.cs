/*
 * Interface for actions that also expose a display label string.
 */
using PelviMex.Actions;

namespace meldanix.controllers.actions
{
    public interface ILabeledAction: IAction
    {
        string Label { get;}
    }
}
