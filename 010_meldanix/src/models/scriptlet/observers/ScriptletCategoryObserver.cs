using System.Collections.Generic;
using meldanix.models.scriptlet.loader;

namespace meldanix.models.scriptlet.observers
{
    /// <summary>
    /// Tells the registered delegates each time a category has been loaded or its scriptlets
    /// evaluated again.
    /// </summary>
    public static class ScriptletCategoryObserver
    {
        private static readonly Dictionary<string, KeyValuePair<Category, PelviMex.ExecuteOperationDelegate>> observers_ =
            new Dictionary<string, KeyValuePair<Category, PelviMex.ExecuteOperationDelegate>>();

        /// <summary>
        /// Registering again under the same id replaces the delegate. A new observer of a category
        /// that is already loaded is told at once.
        /// </summary>
        public static void ObserveCategory(string uniqueId, Category category, PelviMex.ExecuteOperationDelegate onChange)
        {
            bool isNew;
            lock (observers_)
            {
                isNew = !observers_.ContainsKey(uniqueId);
                observers_[uniqueId] = new KeyValuePair<Category, PelviMex.ExecuteOperationDelegate>(category, onChange);
            }
            if (isNew && onChange != null && ScriptletLoader.Instance.IsCategoryComplete(category))
            {
                onChange();
            }
        }

        internal static void CategoryChanged(Category category)
        {
            List<PelviMex.ExecuteOperationDelegate> observers = new List<PelviMex.ExecuteOperationDelegate>();
            lock (observers_)
            {
                foreach (KeyValuePair<Category, PelviMex.ExecuteOperationDelegate> observer in observers_.Values)
                {
                    if (observer.Key == category && observer.Value != null)
                    {
                        observers.Add(observer.Value);
                    }
                }
            }
            observers.ForEach(o => o());
        }
    }
}
