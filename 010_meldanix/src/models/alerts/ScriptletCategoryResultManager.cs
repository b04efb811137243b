/*
 * Tracks a colour for each watched scriptlet category and tells listeners when it changes.
 * Registering a callback for a category also starts observing it; the scriptlet observer then
 * calls CategoryChanged. CategoryChanged works out the colour from the statuses of the category's
 * loaded scriptlets, tells that category's callbacks, and raises UpdateAll with a combined colour.
 * KickStart loads every watched category so the first colours arrive. The observers dictionary is
 * locked, but callbacks run outside the lock on snapshots.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using asapi;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.observers;
using Category = meldanix.models.scriptlet.Category;

using meldanix.controllers;
using PelviMex.AddOn;
using PelviMex.SystemInformation;

namespace meldanix.models.alerts
{
    public class ScriptletCategoryResultManager
    {
        /// <summary>
        /// Lower values mean more urgent, so taking Min over colours picks the most urgent one: red
        /// is 1 and gray is 6.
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

        public delegate void OnScripletChange(ScriptletCategoryColor color);

        /// <summary>
        /// Told the colour of all the watched categories together each time one of them changes.
        /// </summary>
        public event OnScripletChange UpdateAll;

        private readonly Dictionary<Category, List<OnScripletChange>> observers = new Dictionary<Category, List<OnScripletChange>>();

        /// <summary>
        /// The colour of the category's scriptlets is told to onChange each time they are loaded
        /// or evaluated again.
        /// </summary>
        public void RegisterScriptletChangeForCategory(Category category, OnScripletChange onChange)
        {
            lock (observers)
            {
                if (!observers.ContainsKey(category))
                {
                    observers[category] = new List<OnScripletChange>();
                    // Hooked only when a category is first registered, so each category has one
                    // observer here however many callbacks are added; its name joins this type's
                    // full name and the category.
                    ScriptletCategoryObserver.ObserveCategory(GetType().FullName + "." + category, category, () => CategoryChanged(category));
                }
                observers[category].Add(onChange);
            }
        }

        /// <summary>
        /// Loads the watched categories, whose observers are told their colours when done.
        /// </summary>
        public void KickStart()
        {
            List<Category> categories;
            lock (observers)
            {
                // Keys are copied so the categories load without holding the lock.
                categories = observers.Keys.ToList();
            }
            foreach (Category category in categories)
            {
                ScriptletLoader.Instance.LoadCategory(category, null);
            }
        }

        /// <summary>
        /// Uses only the scriptlets currently loaded for the category.
        /// </summary>
        private static ScriptletCategoryColor ColorOf(Category category)
        {
            return CategoryColorFromActionItemStatuses(ScriptletLoader.Instance.GetLoadedCategory(category).Select(s => s.Scriptlet.Status));
        }

        private void CategoryChanged(Category category)
        {
            List<OnScripletChange> toTell;
            List<Category> categories;
            lock (observers)
            {
                // Both lists are snapshots, so callbacks run outside the lock and may register
                // more observers without changing the lists being walked.
                toTell = observers[category].ToList();
                categories = observers.Keys.ToList();
            }
            ScriptletCategoryColor color = ColorOf(category);
            toTell.ForEach(o => o(color));
            // Copied to a local so the null check and the call use the same delegate even if a
            // handler is removed in between.
            OnScripletChange updateAll = UpdateAll;
            if (updateAll != null)
            {
                // Its listener, the alerts banner, draws red, yellow, green or gray: categories
                // without a pass, warning or failure leave it gray.
                updateAll(categories.Select(ColorOf).Where(c => c == ScriptletCategoryColor.red || c == ScriptletCategoryColor.yellow || c == ScriptletCategoryColor.green)
                    .DefaultIfEmpty(ScriptletCategoryColor.gray).Min());
            }
        }

        /// <summary>
        /// Any CouldNotRunWarning or ProbableFailure ends the walk with red. TestUnknown or
        /// TestNotApplicable sets indeterminate outright, and after that only red changes it, since
        /// yellow, green and blue are taken only when they rank above the current colour. Example:
        /// TestPassed then TestAbortedWarning gives green, then yellow. An empty sequence, or one
        /// with none of these statuses, ends as gray and is returned as indeterminate, so gray is
        /// never returned.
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
