using System.Collections.Generic;
using System.Windows.Forms;
using asapi;

using meldanix.controllers;
using PelviMex.AddOn;
using PelviMex.SystemInformation;

namespace meldanix.models.alerts
{
    public class ScriptletCategoryResultManager
    {
        /// <summary>
        /// Lower values rank higher: red is the most urgent and gray is the starting, lowest rank.
        /// </summary>
        public enum ScriptletCategoryColor
        {
            red=1,
            indeterminate=2,
            yellow=3,
            green=4,
            blue=5,
            gray=6
        };

        /// <summary>
        /// Returns the highest-ranked colour among the statuses; red ends the scan at once, and an
        /// empty list or no matching status gives indeterminate.
        /// </summary>
        public static ScriptletCategoryColor CategoryColorFromActionItemStatuses(System.Collections.Generic.IEnumerable<ActionItemStatus> actionItemStatuses)
        {
            // start with the minimum badge color: gray
            ScriptletCategoryColor mostPriorityCategoryColor = ScriptletCategoryColor.gray;

            foreach (ActionItemStatus status in actionItemStatuses)
            {
                // find colors that have higher priority
                if (status == ActionItemStatus.CouldNotRunWarning || status == ActionItemStatus.ProbableFailure)
                {
                    mostPriorityCategoryColor = ScriptletCategoryColor.red;
                    break;
                }
                else if (status == ActionItemStatus.TestUnknown || status == ActionItemStatus.TestNotApplicable)
                {
                    // Unknown or not-applicable results set indeterminate without a rank check, so
                    // they can override yellow or green found earlier.
                    mostPriorityCategoryColor = ScriptletCategoryColor.indeterminate;
                }
                else if (mostPriorityCategoryColor > ScriptletCategoryColor.yellow && (status == ActionItemStatus.TestAbortedWarning))
                {
                    mostPriorityCategoryColor = ScriptletCategoryColor.yellow;
                }
                else if (mostPriorityCategoryColor > ScriptletCategoryColor.green && (status == ActionItemStatus.TestPassed || status == ActionItemStatus.ProbablePass))
                {
                    mostPriorityCategoryColor = ScriptletCategoryColor.green;
                }
                else if (mostPriorityCategoryColor > ScriptletCategoryColor.blue && status == ActionItemStatus.InformationOnly)
                {
                    mostPriorityCategoryColor = ScriptletCategoryColor.blue;
                }
            }

            if (mostPriorityCategoryColor == ScriptletCategoryColor.gray)
            {
                mostPriorityCategoryColor = ScriptletCategoryColor.indeterminate;
            }
            return mostPriorityCategoryColor;
        }
    }
}
