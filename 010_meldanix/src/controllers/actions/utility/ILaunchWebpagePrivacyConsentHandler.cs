/*
 * Answers as booleans whether a webpage or an action may launch and whether opt-in is temporary.
 */
using PelviMex;

namespace meldanix.controllers.actions.utility
{
    public interface ILaunchWebpagePrivacyConsentHandler
    {
        bool ShouldLaunchWebpage();

        bool ShouldLaunchAction(string accessDirection, ExecuteOperationDelegate action);

        bool IsTemporaryOptIn();
    }
}
