/*
 * Rates file sharing as Alert when the operating system reports any file share and as Pass
 * otherwise, and can put the share count into localized text.
 */
using PelviMex.AddOn;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.SystemInformation;
using SysInformation = PelviMex.Utilities.SystemInformation;

namespace PelviMex.AddOns.Categories.Security
{
  [Singleton()]
  public class FileSharingAddOn : SingletonActionItemBase
  {
    public FileSharingAddOn()
    {
      Priority = 6.001470589245485;
      this.Label = "FileSharing";
    }

    [DependenciesAttribute(new System.Type[] { typeof(SystemInformationGathered) })]
    public override void OnAfterLoaded()
    {
      // Any share at all, even a single one, gives Alert; only zero shares give Pass.
      if (SysInformation.OperatingSystem.NetworkShare.GetFileShares().Count > 0)
      {
        this.Status = ActionItemStatus.Alert;
        return;
      }

      this.Status = ActionItemStatus.Pass;
    }

    /// <summary>
    /// One share gives the singular text, more than one gives the plural text with {number}
    /// replaced (3 shares put in "3"), and zero gives an empty string.
    /// </summary>
    private string ShowNumberOfShares()
    {
      int numShares = SysInformation.OperatingSystem.NetworkShare.GetFileShares().Count;
      if (numShares == 1)
      {
        return Core.Instance.Localization.GetAlternateString("scriptlets", "FileSharing.text.singleshare");
      }
      else if (numShares > 1)
      {
        return Core.Instance.Localization.GetAlternateString("scriptlets", "FileSharing.text.pluralshare").Replace("{number}", numShares.ToString());
      }
      return "";
    }
  }
}
