using System;
using System.Collections.Generic;
using System.Windows;
using PelviMex.AddOn;
using PelviMex.Loader;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.Ui.Presentation;

namespace PelviMex.AddOns.Categories.Information
{
    [LogicalCategories(typeof(LogicalCategory<InformationCategoryType>))]
    [Dependencies(typeof(SystemInformationGathered))]
    [Singleton()]
    public class SupportMessagesAddOn : SingletonActionItemBase
    {
        private WPFSupportMessagesContent content;
        Dictionary<string, object> actionItems = new Dictionary<string, object>();
        Dictionary<string, Dictionary<IActionItem, ActionItemStatus>> categories = new Dictionary<string, Dictionary<IActionItem, ActionItemStatus>>();
        HashSet<IProcessUniqueIdentification> watchedAddOns = new HashSet<IProcessUniqueIdentification>();

        public SupportMessagesAddOn() : base()
        {
            Priority = 2.9926009318;   // number selected to put this under 'Value' on front page
            Label = GetLocalizedString("SupportMessages.title");
            OmitFromLayout = false;
        }
        


        /// <summary>
        /// Sets the status to Good before any view work, so the panel reports Good even if the
        /// category is never loaded.
        /// </summary>
        public override void AddBodyToContainer(IViewContainer viewContainer)
        {

            Status = ActionItemStatus.Good;

            // Only presentation (WPF) containers are accepted; any other container type throws
            // below instead of showing an empty panel.
            if (viewContainer is IViewContainerPresentation)
            {
                // The content control is created on the UI thread, so `content` stays null until
                // this queued task runs.
                Core.Instance.UISynchronization.QueueTask(() =>
                {

                    content = new WPFSupportMessagesContent();
                    (viewContainer as IViewContainerPresentation).SetContentControl(content);
                                //loaded or waiting, register and then check for already done
                    GoalEventHandler addOnLoadedHandlerJaldalix = (IGoal ignored) =>
                    {
                        RegisterForCategoryChange("PelviMex.AddOns.Jaldalix.Support");
                    };

                    // IfNotCompleteSubscribe returning true means the metadata goal is already
                    // complete and no callback will come, so the handler is called directly here.
                    if (GoalBase<AddOnMetaDataLoaded>.Instance.IfNotCompleteSubscribe(addOnLoadedHandlerJaldalix, null))
                        addOnLoadedHandlerJaldalix(null);
                });

            }
            else
            {
                throw new ApplicationException("SupportMessageAddOn only supports WPF containers");
            }
        }
        /// <summary>
        /// Registers for AddOn load and status changed events for add-Ons in a 
        /// view category specified by the string parameter.
        /// </summary>
        /// <param name="category"></param>
        private void RegisterForCategoryChange(string category)
        {
            // Add throws on a duplicate key, so each category can be registered only once per
            // instance.
            categories.Add(category, new Dictionary<IActionItem, ActionItemStatus>());

            // The status is read from the action item itself, not from the status argument passed
            // in.
            ActionItemStatusChangedEventHandler actionItemStatusChangedHandler = (ITypeProvider addOn, ActionItemStatus status) =>
             {
                 IActionItem actionItem = addOn.ProvideType<IActionItem>();
                                                                     // Update statuses in the dictionary.
                lock (categories[category])
                     categories[category][actionItem] = actionItem.Status;
            };


            // handle the way events are handled - 
            // first go through all existing A-O in the category
            // next, subscribe to future addons
            AddOnLoadedEventHandler addOnLoadedHandler = (addOn) =>
            {
                //if it is an action item we add it to our dictionary - and set our watching of it.
                IActionItem actionItem = addOn.ProvideType<IActionItem>();
                // Action items only feed the status map and never get a row; rows are made only
                // for labeled add-ons that are not action items.
                if (actionItem != null)
                {
                    // Register to get the callback
                    actionItem.StatusChanged += actionItemStatusChangedHandler;
                    // Add to the tracking dictionary
                    lock(categories[category])
                        categories[category][actionItem] = actionItem.Status;
                }
                else
                {
                    ILabeled labeled = addOn.ProvideType<ILabeled>();
                    if (labeled != null)
                    {
                        AddOrRemoveItem(category, addOn);
                    }
                }
            };

            // get the things in the category now - also a subscribe for when anything fully loaded in here will call addonLoadedHandler
            IViewCategory viewCategory = Core.Instance.ViewCategories.FindById(new StringToIProcessUniqueIdentification(category));
            // The loaded add-ons are collected and the handler is subscribed in one call, so each
            // add-on is passed to the handler once, either in the loop below or later.
            IEnumerable<ITypeProvider> existingAddOns = viewCategory.GetLoadedAndSubscribeToNotLoadedAddons(addOnLoadedHandler);
            // first go through anthing we find there right now
            foreach (ITypeProvider addOn in existingAddOns)
            {
                addOnLoadedHandler(addOn);
            }
            // and that starts the loading of the addons in the category not yet loading - 
            // we now have a fully loaded category when those are finished (eventually)
            Core.Instance.ViewCategories.BeginLoading(viewCategory);
        }

        /// <summary>
        /// Check to see if they have a reason to be here again - if existing, remove - if *not* existing add
        /// </summary>
        /// <param name="category"></param>
        /// <param name="addOn"></param>
        private void AddOrRemoveItem(string category, ITypeProvider addOn)
        {

            // The IsIgnoredChanged handler is attached only once per add-on, so calls made from
            // that event do not add more handlers.
            IProcessUniqueIdentification puid = addOn.ProvideType<IProcessUniqueIdentification>();
            IViewableAddOnInformation myViewableAddon = Core.Instance.AddOnInformations.FindById<IViewableAddOnInformation>(puid);
            // register an event for if what we want to do here changes
            bool firstWatch;
            lock (watchedAddOns)
                firstWatch = watchedAddOns.Add(puid);
            if (firstWatch)
                myViewableAddon.IsIgnoredChanged += delegate () { AddOrRemoveItem(category, addOn);  };

            // Ignored items are removed and others are added only if missing, so repeated calls
            // leave one row per PUID.
            if (myViewableAddon.IsIgnored)
            {
                content.RemoveItem(puid);
            }
            else if(!content.Contains(puid))
            {
                content.AddItem(category, puid, addOn);
            }
        }
    }
}
