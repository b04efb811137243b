using System;
using System.Collections.Generic;
using System.Linq;
using PelviMex.DataStore;

namespace PelviMex.Utilities.AddOn.Messages
{
    /// <summary>
    /// A message add-on with its stored state.
    /// </summary>
    public interface IMessageWrapper
    {
        ITypeProvider AddOn { get; }

        IProcessUniqueIdentification AddOnId { get; }

        /// <summary>
        /// 1.0 for a critical message.
        /// </summary>
        double Severity { get; }

        bool IsNew();
    }

    public interface IMessageManager
    {
        event Action<IEnumerable<IMessageWrapper>> MessagesAdded;

        event Action<IEnumerable<IMessageWrapper>> MessagesRemoved;

        event ExecuteOperationDelegate NewMessageCountChanged;

        IEnumerable<IMessageWrapper> VisibleMessages { get; }

        int NewMessageCount { get; }

        void BeginLoadingMessages();
    }

    /// <summary>
    /// The messages: the add-ons of the support and alert view categories. A dismissed message is
    /// not visible; those of the critical alert category are critical.
    /// </summary>
    public class MessageManager : IMessageManager
    {
        private const string CriticalCategory = "PelviMex.AddOns.Jaldalix.CriticalAlert";
        private static readonly string[] MessageCategories =
        {
            "PelviMex.AddOns.Jaldalix.Support", "PelviMex.AddOns.Jaldalix.NonCriticalAlert", CriticalCategory
        };

        private static readonly MessageManager instance = new MessageManager();
        private readonly List<MessageWrapper> messages = new List<MessageWrapper>();
        private bool loading;

        public static IMessageManager Get
        {
            get { return instance; }
        }

        public event Action<IEnumerable<IMessageWrapper>> MessagesAdded;

        public event Action<IEnumerable<IMessageWrapper>> MessagesRemoved;

        public event ExecuteOperationDelegate NewMessageCountChanged;

        public IEnumerable<IMessageWrapper> VisibleMessages
        {
            get
            {
                lock (this.messages)
                {
                    return this.messages.Where(m => !m.Data.IsDismissed).Cast<IMessageWrapper>().ToList();
                }
            }
        }

        public int NewMessageCount
        {
            get { return VisibleMessages.Count(m => m.IsNew()); }
        }

        /// <summary>
        /// Loads the message categories once; each message add-on is added as it loads.
        /// </summary>
        public void BeginLoadingMessages()
        {
            lock (this.messages)
            {
                if (this.loading)
                {
                    return;
                }
                this.loading = true;
            }
            foreach (string category in MessageCategories)
            {
                if (Core.Instance.ViewCategories.FindById(new StringToIProcessUniqueIdentification(category)) != null)
                {
                    double severity = category == CriticalCategory ? 1.0 : 0.0;
                    ViewCategoryLoader.LoadAddOnsInCategory(category, addOn => Add(new MessageWrapper(addOn, severity)), true);
                }
            }
        }

        private void Add(MessageWrapper message)
        {
            lock (this.messages)
            {
                this.messages.Add(message);
            }
            message.Data.IsNewChanged += OnNewMessageCountChanged;
            message.Data.IsDismissedChanged += delegate
            {
                Raise(message.Data.IsDismissed ? MessagesRemoved : MessagesAdded, message);
                OnNewMessageCountChanged();
            };
            if (!message.Data.IsDismissed)
            {
                Raise(MessagesAdded, message);
                OnNewMessageCountChanged();
            }
        }

        private static void Raise(Action<IEnumerable<IMessageWrapper>> handlers, IMessageWrapper message)
        {
            if (handlers != null)
            {
                handlers(new[] { message });
            }
        }

        private void OnNewMessageCountChanged()
        {
            ExecuteOperationDelegate handlers = NewMessageCountChanged;
            if (handlers != null)
            {
                handlers();
            }
        }

        private sealed class MessageWrapper : IMessageWrapper
        {
            internal MessageWrapper(ITypeProvider addOn, double severity)
            {
                this.AddOn = addOn;
                this.AddOnId = addOn.ProvideType<IProcessUniqueIdentification>();
                this.Severity = severity;
                this.Data = Core.Instance.DataStore.GetAddOnData(this.AddOnId);
            }

            public ITypeProvider AddOn { get; private set; }

            public IProcessUniqueIdentification AddOnId { get; private set; }

            public double Severity { get; private set; }

            internal IAddOnData Data { get; private set; }

            public bool IsNew()
            {
                return this.Data.IsNew;
            }
        }
    }
}
