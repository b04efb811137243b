/*
 * Gives the security view category a localized label and one logical category type.
 * SecurityViewCategory binds Security into the attributed ViewCategory base.
 */
using System;
using PelviMex.AddOns.Categories;
using PelviMex.Utilities;

namespace PelviMex.AddOns.Jaldalix
{
    public class Security : IViewLogicalCategories, ILabeled
    {
        /// <summary>
        /// The visible string for the control.
        /// </summary>
        string ILabeled.Label
        {
            get
            {
                // The text is fetched from localization on every read instead of being kept in a
                // field.
                return Core.Instance.Localization.GetString("Homebutton.systemsecurity.title");
            }
        }

        /// <summary>
        /// The one entry is the LogicalCategory type closed over SecurityCategoryType, and the
        /// property below returns it.
        /// </summary>
        readonly Type[] logicalCategoriesTypes = new Type[]
        {
            typeof(LogicalCategory<SecurityCategoryType>)
        };
        System.Collections.IEnumerable IViewLogicalCategories.LogicalCategoryIdsTypesOrInstances
        {
            get { return logicalCategoriesTypes; }
        }
    }

    [ViewCategory]
    public class SecurityViewCategory : ViewCategory<Security>
    {
    }
}
