/*
 * Defines a view category whose logical categories come from a T instance. Construction happens
 * only through the base type's static constructor, which then registers the category with the
 * core's view categories through Initialize. When the category's Loading goal completes, each of
 * its logical categories starts loading. Add-ons for the category are found through the logical
 * category ids it holds.
 */
using System.Collections.Generic;
using PelviMex.Loader;

namespace PelviMex.Utilities
{
    [ViewCategory]
    public class ViewCategory<T> : CategoryBase<T, ViewCategory<T>, IViewCategory>, IViewCategory
        where T : IViewLogicalCategories, new()
    {
        private IViewLogicalCategories logicalCategories = null;
        private List<IProcessUniqueIdentification> logicalCategoriesIds = null;

        /// <summary>
        /// Built once by the base's static constructor: registers this category with the core's view
        /// categories and loads its logical categories when its Loading goal completes.
        /// </summary>
        public ViewCategory()
        {
            // Ids are gathered once here, in the order T lists them, and reused by both loading
            // and add-on lookup.
            logicalCategories = new T();
            logicalCategoriesIds = new List<IProcessUniqueIdentification>();
            foreach (object lc in logicalCategories.LogicalCategoryIdsTypesOrInstances)
            {
                logicalCategoriesIds.Add(new StringToIProcessUniqueIdentification(LogicalCategories.IdOf(lc)));
            }
            Initialize(Loading.CreateInstanceForCategory(this), Loaded.CreateInstanceForCategory(this),
                Core.Instance.ViewCategories.AddCategory);
            // Subscribed after Initialize, because loadingInstance is only set there.
            loadingInstance.Completed += delegate { BeginLoadingLogicalCategories(); };
        }

        private void BeginLoadingLogicalCategories()
        {
            foreach (var lcId in logicalCategoriesIds)
            {
                Core.Instance.LogicalCategories.BeginLoading(lcId);
            }
        }

        #region IViewCategory members

        /// <summary>
        /// Stored per instance, with no logic of its own.
        /// </summary>
        bool IViewCategory.IsIgnored { get; set; }

        IEnumerable<ITypeProvider> IViewCategory.GetLoadedAndSubscribeToNotLoadedAddons(AddOnLoadedEventHandler addOnLoadedHandler)
        {
            return Core.Instance.AddOnLoader.GetLoadedAndSubscribeToNotLoadedAddonsForLogicalCategoryIds(
                logicalCategoriesIds, addOnLoadedHandler);
        }

        #endregion

        #region ILabeled members

        string ILabeled.Label
        {
            // The label is read from the T instance cast to ILabeled.
            get { return (logicalCategories as ILabeled).Label; }
        }

        #endregion

        #region IProcessUniqueIdentification members

        string IProcessUniqueIdentification.Id
        {
            // The full name of T serves as the id that FindById lookups by string are matched
            // against.
            get { return typeof(T).FullName; }
        }

        #endregion
    }
}
