/*
 * Single facade that hands UI callers filtered lists of support messages and new messages, taken
 * from the home-page message collection. A caller passes an onReload callback with each request.
 * Callbacks are one-shot: TriggerCallbacks runs and clears its list, so a caller must request
 * again to be told of the next change. Collection events, dismiss changes and message views all
 * lead to TriggerCallbacks.
 */
using System;
using System.Collections.Generic;
using meldanix.helpers.externalinterfaces;
using meldanix.models.scriptlet.controller;
using meldanix.models.scriptlet.external;

namespace meldanix.models.messages
{
    public class SummarizableMessageEventArgs : EventArgs
    {        
        public readonly ISummarizableMessage Message;

        public SummarizableMessageEventArgs(ISummarizableMessage message)
        {
            this.Message = message;
        }
    }

    public class MessageCollectionFacade : MessageCollectionFacadeInterface
    {

        /// <summary>
        /// Created lazily under a lock taken on every access, and registered with
        /// MessageCollectionFacadeStorage once at creation, so both refer to the same instance.
        /// </summary>
        public static MessageCollectionFacadeInterface Get
        {
            get
            {
                lock (mutex_)
                {
                    if (instance_ == null)
                    {
                        instance_ = new MessageCollectionFacade();

                        // Make sure the storage object is backed by this object instance                        
                        MessageCollectionFacadeStorage.Set(instance_);
                    }

                    return instance_;
                }
            }
        }

        /// <summary>
        /// Ordinary and critical home-page message events share one handler, while scriptlet
        /// messages go to the support handler.
        /// </summary>
        private MessageCollectionFacade()
        {
            collection_.NewScriptletMessageAvailable += NewSupportMessageAvailable;
            collection_.NewMessageAvailable += NewHomePageMessageAvailable;
            collection_.NewCriticalMessageAvailable += NewHomePageMessageAvailable;
        }

        /// <summary>
        /// Support callbacks always run; new-message callbacks run only when the sender is a
        /// summarizable message that is still new.
        /// </summary>
        private void NewSupportMessageAvailable(object sender, EventArgs e)
        {
            TriggerCallbacks(supportMessageCallbacks);

            if (sender is ISummarizableMessage && (sender as ISummarizableMessage).IsNew == true)
                TriggerCallbacks(newMessageCallbacks);
        }

        private void NewHomePageMessageAvailable(object sender, HomePageMessageEventArgs e)
        {
            if (e.Message.IsNew == true)
                TriggerCallbacks(newMessageCallbacks);
        }

        /// <summary>
        /// A null onReload is not registered, which keeps TriggerCallbacks from calling a null
        /// delegate.
        /// </summary>
        public List<ISummarizableMessage> GetAllSupportMessages(ExecuteOperationDelegate onReload)
        {
            if (onReload != null)
                RegisterSupportMessageCallback(onReload);

            List<ISummarizableMessage> supportMessages = collection_.GetAllScriptletMessages();

            List<ISummarizableMessage> filteredSupportMessages = new List<ISummarizableMessage>();

            foreach (ISummarizableMessage ism in supportMessages)
            {
                if (IsMessageASupportMessage(ism) == true)
                    filteredSupportMessages.Add(ism);
            }

            return filteredSupportMessages;
        }


        /// <summary>
        /// Excludes critical messages, messages with any marketing weight, and those DismissFlag
        /// reports as set; the delegate passed there re-triggers the support callbacks.
        /// </summary>
        private bool IsMessageASupportMessage(ISummarizableMessage ism)
        {
            // Don't show critical messages

            if (ism.AlertType == MessageAlertType.Critical)
                return false;

            // Don't show marketing messages 
            if (ism.Marketing > 0)
                return false;

            // Filter dismissed

            if (DismissFlag.Get(ism.Group, "MessageCollectionFacade.Support." + ism.Name, delegate() { TriggerCallbacks(supportMessageCallbacks); }))
                return false;

            return true;
        }



        /// <summary>
        /// Merges scriptlet and home-page messages, keeps those that are new and not dismissed, and
        /// subscribes to each one's view event.
        /// </summary>
        public List<ISummarizableMessage> GetAllNewMessages(ExecuteOperationDelegate onReload)
        {
            if (onReload != null)
                RegisterNewMessageCallback(onReload);

            List<ISummarizableMessage> allMessages = collection_.GetAllScriptletMessages();
            List<HomePageMessage> homePageMessages = collection_.GetAllHomePageMessages();
            homePageMessages.ForEach((HomePageMessage m) => allMessages.Add(m));

            List<ISummarizableMessage> newMessages = new List<ISummarizableMessage>();

            foreach (ISummarizableMessage ism in allMessages)
            {
                if (IsMessageNew(ism) == true)
                {
                    string group = ism.Group;
                    string name = "MessageCollectionFacade.New." + ism.Name;

                    if (DismissFlag.Get(group, name, delegate() { TriggerCallbacks(newMessageCallbacks); }) == false)
                    {
                        newMessages.Add(ism);

                        // Subscription is keyed by Name, so a later object with an already-seen
                        // name is listed but never subscribed.
                        if (newMessageIds.Contains(ism.Name) == false)
                        {
                            ism.NewMessageViewed += NewMessageViewed;
                            newMessageIds.Add(ism.Name);
                        }
                    }
                }
            }

            return newMessages;
        }

        private void NewMessageViewed(object sender, EventArgs e)
        {
            TriggerCallbacks(newMessageCallbacks);
        }

        private bool IsMessageNew(ISummarizableMessage ism)
        {
            if (ism == null) return false;

            return ism.IsNew;
        }


        private void RegisterSupportMessageCallback(ExecuteOperationDelegate onReload)
        {
            lock (supportMessageCallbacks)
            {
                supportMessageCallbacks.Add(onReload);
            }
        }


        private void RegisterNewMessageCallback(ExecuteOperationDelegate onReload)
        {
            lock (newMessageCallbacks)
            {
                newMessageCallbacks.Add(onReload);
            }
        }

        /// <summary>
        /// Copies and clears under the lock, then invokes outside it, so a callback can re-register
        /// into the emptied list without changing the list being run.
        /// </summary>
        private void TriggerCallbacks(List<ExecuteOperationDelegate> callbacks)
        {
            List<ExecuteOperationDelegate> list;

            lock (callbacks)
            {
                list = new List<ExecuteOperationDelegate>(callbacks);
                callbacks.Clear();
            }

            list.ForEach((ExecuteOperationDelegate f) => f());
        }

        private static readonly object mutex_ = new object();
        private static MessageCollectionFacade instance_ = null;


        HomePageMessageCollection collection_ = HomePageMessageCollection.Instance;

        /// <summary>
        /// Never pruned, so it records every message name that has ever been subscribed.
        /// </summary>
        private List<string> newMessageIds = new List<string>();

        private List<ExecuteOperationDelegate> supportMessageCallbacks = new List<ExecuteOperationDelegate>();
        private List<ExecuteOperationDelegate> newMessageCallbacks = new List<ExecuteOperationDelegate>();

    }
}
