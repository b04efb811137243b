/*
 * Delivers the add-ons of one view category to a handler. Add-ons already loaded are passed right
 * away, and the rest are subscribed for later delivery. The two-argument overload waits for add-on
 * metadata to be loaded first, running immediately if that goal is already complete, and does not
 * start the category loading itself.
 */
using System;
using PelviMex.Utilities;
using PelviMex.Loader;

namespace PelviMex.Utilities
{
    public class ViewCategoryLoader
    {
        public static void LoadAddOnsInCategory(string viewCategoryId, AddOnLoadedEventHandler addOnLoadedHandler)
        {
            GoalEventHandler metaDataLoadedPreCallback = delegate
            {
                LoadAddOnsInCategory(viewCategoryId, addOnLoadedHandler, false);
            };

            // True means the metadata goal had already finished, so nothing was subscribed and the
            // callback must be run here.
            bool alreadyComplete = GoalBase<PelviMex.Loader.AddOnMetaDataLoaded>.Instance.IfNotCompleteSubscribe(metaDataLoadedPreCallback, null);
            if (alreadyComplete)
            {
                metaDataLoadedPreCallback(null);
            }
        }

        /// <summary>
        /// Throws when no view category has the given id. With beginLoadingCategory set, it also
        /// asks the core to load the category after handing over the add-ons.
        /// </summary>
        public static void LoadAddOnsInCategory(string viewCategoryId, AddOnLoadedEventHandler addOnLoadedHandler,
            bool beginLoadingCategory)
        {
            IViewCategory cat = Core.Instance.ViewCategories.FindById(
                new StringToIProcessUniqueIdentification(viewCategoryId));

            if (cat == null)
            {
                throw new ApplicationException(
                    "Category for " + viewCategoryId + " is null...");
            }

            // Subscribing happens in the same call that returns the loaded add-ons, so each add-on
            // reaches the handler either here or through the subscription.
            var alreadyLoadedAddOns = cat.GetLoadedAndSubscribeToNotLoadedAddons(addOnLoadedHandler);

            foreach (var addOn in alreadyLoadedAddOns)
            {
                addOnLoadedHandler(addOn);
            }

            if (beginLoadingCategory)
            {
                Core.Instance.ViewCategories.BeginLoading(cat);
            }
        }
    }
}
