/*
 * Once loading completes, marks the printer sharing item as troubled when the machine has at least
 * one shared printer, and healthy otherwise. The share count comes from
 * NetworkShare.GetPrinterShares.
 */
using System;
using PelviMex.AddOn;
using PelviMex.AddOn.Text;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.SystemInformation;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.Utilities.AddOn.Text;
using PelviMex.Utilities.SystemInformation.OperatingSystem;

namespace PelviMex.AddOns.Categories.Security
{
    [SingletonAttribute]
    public class PrinterSharingAddOn : SingletonActionItemBase
    {
        #region Constructor
        public PrinterSharingAddOn()
        {
            Priority = 6.00950049196392;
            Label = "PrinterSharing";
        }
        #endregion

        #region Methods
        [Dependencies(typeof(SystemInformationGathered))]
        public override void OnAfterLoaded()
        {
            // Any share at all counts as trouble: one share gives TroubleStatus and zero gives
            // HealthyStatus.
            if (NetworkShare.GetPrinterShares().Count > 0)
            {
                Status = ActionItemStatus.TroubleStatus;
            }
            else
            {
                Status = ActionItemStatus.HealthyStatus;
            }
        }

        #region Private Methods
        /// <summary>
        /// Returns the singular text for one share, and the plural text with "{number}" replaced by
        /// the count for more than one (three shares give "3"). For none it returns an empty
        /// string.
        /// </summary>
        private string ShowNumberOfShares()
        {
            int numberOfShares = NetworkShare.GetPrinterShares().Count;

            if (numberOfShares == 1)
            {
                return Core.Instance.Localization.GetAlternateString("scriptlets", "PrinterSharing.text.singleprinter");
            }
            else if (numberOfShares > 1)
            {
                return Core.Instance.Localization.GetAlternateString("scriptlets", "PrinterSharing.text.pluralprinter").Replace("{number}", numberOfShares.ToString());
            }
            return "";
        }
        #endregion
        #endregion
    }
}
