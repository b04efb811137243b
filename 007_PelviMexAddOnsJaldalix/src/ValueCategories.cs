/*
 * Gives the value view category a localized label and one logical category type. ValueViewCategory
 * binds Value into the attributed ViewCategory base.
 */
using System;
using PelviMex.AddOns.Categories;
using PelviMex.Utilities;

namespace PelviMex.AddOns.Jaldalix
{
    public class Value : IViewLogicalCategories, ILabeled
    {
        /// <summary>
        /// The visible string for the control.
        /// </summary>
        string ILabeled.Label
        {
            get
            {
                // This key is shared with CriticalAlert, NonCriticalAlert and Support, and it is
                // looked up on every read.
                return Core.Instance.Localization.GetString("homepage.category1");
            }
        }

        /// <summary>
        /// The single entry is the LogicalCategory type closed over ValueCategoryType, and every
        /// call returns this same array.
        /// </summary>
        readonly Type[] logicalCategoriesTypes = new Type[]
        {
            typeof(LogicalCategory<ValueCategoryType>)
        };
        System.Collections.IEnumerable IViewLogicalCategories.LogicalCategoryIdsTypesOrInstances
        {
            get { return logicalCategoriesTypes; }
        }
    }

    [ViewCategory]
    public class ValueViewCategory : ViewCategory<Value>
    {
    }
}
