/*
 * Sets an action item's status from the operating system's restore settings once loading
 * completes, with no template or body of its own.
 */
namespace PelviMex.AddOns.Categories.Health
{
    using System;
    using PelviMex.AddOn;
    using PelviMex.AddOn.Text;
    using PelviMex.Utilities.AddOn;
    using PelviMex.Utilities.AddOn.Text;
    using PelviMex.SystemInformation;
    using PelviMex.Utilities.AddOn.Navigation;
    using SystemInformation = PelviMex.Utilities.SystemInformation;

    [Singleton]
    public class MicrosoftSystemRestoreAddOn : SingletonActionItemBase, IPriority
    {
        public MicrosoftSystemRestoreAddOn()
        {
            Priority = 2.2621749755744176;
            Label = "";
        }

        [Dependencies(typeof(SystemInformationGathered))]
        public override void OnAfterLoaded()
        {
            // Performed needs all three: the alternate setting allows enumerating restore points,
            // restore is enabled, and a last restore date other than DateTime.MinValue exists. Any
            // failing check gives Problem. Because of short-circuiting, the restore queries run
            // only when the setting allows it.
            if (CanScanSystemRestorePoints()
                && SystemInformation.OperatingSystem.SystemRestore.IsEnabled() &&
                SystemInformation.OperatingSystem.SystemRestore.LastDate() != DateTime.MinValue)
            {
                Status = ActionItemStatus.Performed;
            }
            else
            {
                Status = ActionItemStatus.Problem;
            }

        }

        private bool CanScanSystemRestorePoints()
        {
            // Only the exact string "true" enables scanning; any other value disables it.
            string tmp = Core.Instance.Configuration.GetAlternateSetting("pcdrsysinfosoftware", "EnumerateSystemRestorePoints.value");
            return tmp == "true";
        }

        private string SystemRestoreState()
        {
            return Core.Instance.Localization.GetAlternateString("scriptlets",
                SystemInformation.OperatingSystem.SystemRestore.IsEnabled()
                ? "MicrosoftSystemRestore.text.enabled"
                : "MicrosoftSystemRestore.text.disabled");
        }
    }
}
