/*
 * Gives the critical alert view category a localized label and one logical category type.
 * CriticalAlertCategory binds it into the ViewCategory base through the attribute.
 */
using System;
using PelviMex.AddOns.Categories;
using PelviMex.Utilities;

namespace PelviMex.AddOns.Jaldalix
{
    public class CriticalAlert : IViewLogicalCategories, ILabeled
    {
        /// <summary>
        /// The visible string for the control.
        /// </summary>
        string ILabeled.Label
        {
            get
            {
                // NonCriticalAlert, Support and Value read this same key, so editing its text
                // changes all four labels.
                return Core.Instance.Localization.GetString("homepage.category1");
            }
        }

        /// <summary>
        /// Holds only the LogicalCategory type for CriticalAlertCategoryType, and the property
        /// below returns it.
        /// </summary>
        readonly Type[] logicalCategoriesTypes = new Type[]
        {
            typeof(LogicalCategory<CriticalAlertCategoryType>)
        };
        System.Collections.IEnumerable IViewLogicalCategories.LogicalCategoryIdsTypesOrInstances
        {
            get { return logicalCategoriesTypes; }
        }
    }

    [ViewCategory]
    public class CriticalAlertCategory : ViewCategory<CriticalAlert>
    {
    }
}
