/*
 * Parameterless delegate types that produce an action, a navigation link or a string on demand.
 */
using PelviMex.Actions;
using PelviMex.AddOn;
using PelviMex.Utilities;
namespace PelviMex.AddOns.Jaldalix.Common
{
    public delegate IAction IActionDelegate();
    public delegate IViewNavigationLink IViewNavigationLinkDelegate();
    public delegate string StringDelegate();
}
