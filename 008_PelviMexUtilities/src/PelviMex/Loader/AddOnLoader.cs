using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using PelviMex.AddOn;
using PelviMex.Utilities;

namespace PelviMex.Loader
{
    /// <summary>
    /// Holds every add-on class the loader has read and the ones it has created. An add-on is
    /// created when one of its logical categories begins loading (or at once when it has none), and
    /// only after the goals its class depends on are complete.
    /// </summary>
    public class AddOnLoader
    {
        private readonly List<Type> addOnTypes = new List<Type>();
        private readonly Dictionary<Type, List<string>> logicalCategoryIdsOfType = new Dictionary<Type, List<string>>();
        private readonly HashSet<Type> startedTypes = new HashSet<Type>();
        private readonly HashSet<string> loadingLogicalCategoryIds = new HashSet<string>();
        private readonly Dictionary<string, AddOnHost> loadedById = new Dictionary<string, AddOnHost>();
        private readonly List<AddOnHost> loaded = new List<AddOnHost>();
        private readonly Dictionary<string, List<Action<ITypeProvider>>> additionHandlers = new Dictionary<string, List<Action<ITypeProvider>>>();
        private readonly Dictionary<string, List<AddOnLoadedEventHandler>> categoryHandlers = new Dictionary<string, List<AddOnLoadedEventHandler>>();

        /// <summary>
        /// Reads the add-on classes of the given types: registers the goals they bring, builds their
        /// view categories and notes each [Singleton] class by logical category. Classes in no
        /// logical category, or in one already loading (downloaded add-ons), are created at once.
        /// Completes AddOnMetaDataLoaded.
        /// </summary>
        internal void LoadMetaData(IEnumerable<Type> types)
        {
            List<Type> loadNow = new List<Type>();
            foreach (Type type in types)
            {
                if (type.IsAbstract || type.IsGenericTypeDefinition)
                {
                    continue;
                }
                Type goalBase = FindGenericBase(type, typeof(GoalBase<,>));
                if (goalBase != null)
                {
                    Core.Instance.Goals.Add(type, (IGoalInitializer)Activator.CreateInstance(goalBase.GetGenericArguments()[1]));
                }
                if (type.IsDefined(typeof(ViewCategoryAttribute), false))
                {
                    // The category's single instance is made by its base's static constructor.
                    Type categoryBase = FindGenericBase(type, typeof(PelviMex.Utilities.CategoryBase<,,>));
                    if (categoryBase != null)
                    {
                        RuntimeHelpers.RunClassConstructor(categoryBase.TypeHandle);
                    }
                }
                if (type.IsDefined(typeof(SingletonAttribute), false))
                {
                    List<string> ids = new List<string>();
                    foreach (LogicalCategoriesAttribute attribute in type.GetCustomAttributes(typeof(LogicalCategoriesAttribute), false))
                    {
                        foreach (Type logicalCategory in attribute.LogicalCategories)
                        {
                            ids.Add(LogicalCategories.IdOf(logicalCategory));
                        }
                    }
                    lock (this)
                    {
                        this.addOnTypes.Add(type);
                        this.logicalCategoryIdsOfType[type] = ids;
                        if (ids.Count == 0 || ids.Any(this.loadingLogicalCategoryIds.Contains))
                        {
                            loadNow.Add(type);
                        }
                    }
                }
            }
            foreach (Type type in loadNow)
            {
                BeginLoadingAddOn(type);
            }
            AddOnMetaDataLoaded.Instance.OnComplete();
        }

        /// <summary>
        /// Creates the add-ons of the logical category that are not created yet.
        /// </summary>
        internal void LoadAddOnsInLogicalCategory(string logicalCategoryId)
        {
            List<Type> types;
            lock (this)
            {
                this.loadingLogicalCategoryIds.Add(logicalCategoryId);
                types = this.addOnTypes.Where(t => this.logicalCategoryIdsOfType[t].Contains(logicalCategoryId)).ToList();
            }
            foreach (Type type in types)
            {
                BeginLoadingAddOn(type);
            }
        }

        private void BeginLoadingAddOn(Type type)
        {
            lock (this)
            {
                if (!this.startedTypes.Add(type))
                {
                    return;
                }
            }
            Core.Instance.Goals.WhenComplete(DependenciesOf(type), delegate { LoadAddOn(type); });
        }

        private void LoadAddOn(Type type)
        {
            AddOnHost host;
            ISingleton singleton;
            try
            {
                host = new AddOnHost(Activator.CreateInstance(type, true));
                singleton = host.Instance as ISingleton;
                // An add-on that refuses its host (nothing for it on this machine) stays out.
                if (singleton != null && !singleton.SetHost(host))
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Core.Instance.GetLogger(typeof(AddOnLoader)).Error("Add-on " + type.FullName + " could not be loaded", e);
                return;
            }
            List<Action<ITypeProvider>> waiting;
            List<AddOnLoadedEventHandler> categorySubscribers = new List<AddOnLoadedEventHandler>();
            lock (this)
            {
                this.loaded.Add(host);
                this.loadedById[host.Id] = host;
                if (this.additionHandlers.TryGetValue(host.Id, out waiting))
                {
                    this.additionHandlers.Remove(host.Id);
                }
                foreach (string id in this.logicalCategoryIdsOfType[type])
                {
                    List<AddOnLoadedEventHandler> handlers;
                    if (this.categoryHandlers.TryGetValue(id, out handlers))
                    {
                        categorySubscribers.AddRange(handlers.Where(h => !categorySubscribers.Contains(h)));
                    }
                }
            }
            Core.Instance.Providers.Add(host);
            if (waiting != null)
            {
                waiting.ForEach(handler => handler(host));
            }
            categorySubscribers.ForEach(handler => handler(host));
            if (singleton != null)
            {
                Core.Instance.Goals.WhenComplete(DependenciesOf(type.GetMethod("OnAfterLoaded", Type.EmptyTypes)), singleton.OnAfterLoaded);
            }
        }

        internal IEnumerable<ITypeProvider> GetLoadedAddOns()
        {
            lock (this)
            {
                return this.loaded.Cast<ITypeProvider>().ToList();
            }
        }

        public ITypeProvider GetLoadedAddOnById(IProcessUniqueIdentification id)
        {
            lock (this)
            {
                AddOnHost host;
                return this.loadedById.TryGetValue(id.Id, out host) ? host : null;
            }
        }

        /// <summary>
        /// Runs the handler with the add-on now when it is loaded, else when it is.
        /// </summary>
        public void ExecuteOrSubscribeToAddition(IProcessUniqueIdentification id, Action<ITypeProvider> handler)
        {
            AddOnHost host;
            lock (this)
            {
                if (!this.loadedById.TryGetValue(id.Id, out host))
                {
                    if (!this.additionHandlers.ContainsKey(id.Id))
                    {
                        this.additionHandlers[id.Id] = new List<Action<ITypeProvider>>();
                    }
                    this.additionHandlers[id.Id].Add(handler);
                    return;
                }
            }
            handler(host);
        }

        /// <summary>
        /// Shows the add-on's header in the container now, and its body once the goals its
        /// AddBodyToContainer depends on are complete.
        /// </summary>
        public void AddAddOnToContainer(ITypeProvider addOn, IViewContainer container)
        {
            IView view = addOn.ProvideType<IView>();
            if (view == null)
            {
                return;
            }
            view.AddHeaderToContainer(container);
            MethodInfo body = view.GetType().GetMethod("AddBodyToContainer", new Type[] { typeof(IViewContainer) });
            Core.Instance.Goals.WhenComplete(DependenciesOf(body), delegate { view.AddBodyToContainer(container); });
        }

        /// <summary>
        /// Returns the add-ons loaded in these logical categories, and subscribes the handler to the
        /// ones loaded later.
        /// </summary>
        public IEnumerable<ITypeProvider> GetLoadedAndSubscribeToNotLoadedAddonsForLogicalCategoryIds(
            IEnumerable<IProcessUniqueIdentification> logicalCategoryIds, AddOnLoadedEventHandler addOnLoadedHandler)
        {
            List<string> ids = logicalCategoryIds.Select(id => id.Id).ToList();
            lock (this)
            {
                foreach (string id in ids)
                {
                    if (!this.categoryHandlers.ContainsKey(id))
                    {
                        this.categoryHandlers[id] = new List<AddOnLoadedEventHandler>();
                    }
                    this.categoryHandlers[id].Add(addOnLoadedHandler);
                }
                return this.loaded.Where(host => this.logicalCategoryIdsOfType[host.Instance.GetType()].Intersect(ids).Any())
                    .Cast<ITypeProvider>().ToList();
            }
        }

        /// <summary>
        /// The loaded add-on whose instance is the given object, or null.
        /// </summary>
        internal ITypeProvider FindHostOf(object instance)
        {
            lock (this)
            {
                return this.loaded.FirstOrDefault(host => ReferenceEquals(host.Instance, instance));
            }
        }

        private static IEnumerable<Type> DependenciesOf(MemberInfo member)
        {
            if (member == null)
            {
                return new Type[0];
            }
            return member.GetCustomAttributes(typeof(DependenciesAttribute), true)
                .Cast<DependenciesAttribute>().SelectMany(d => d.Goals);
        }

        private static Type FindGenericBase(Type type, Type genericDefinition)
        {
            for (Type t = type.BaseType; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == genericDefinition)
                {
                    return t;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// One loaded add-on as the rest of the program sees it: its host, its type provider and its id
    /// (the add-on's own id, else its type's full name).
    /// </summary>
    internal sealed class AddOnHost : IHost, ITypeProvider, IProcessUniqueIdentification
    {
        internal AddOnHost(object instance)
        {
            this.Instance = instance;
            IProcessUniqueIdentification puid = instance as IProcessUniqueIdentification;
            this.Id = puid != null ? puid.Id : instance.GetType().FullName;
        }

        internal object Instance { get; private set; }

        public string Id { get; private set; }

        public ITypeProvider InstanceExternal
        {
            get { return this; }
        }

        public ICore Core
        {
            get { return PelviMex.Core.Instance; }
        }

        public T ProvideType<T>()
        {
            if (this.Instance is T)
            {
                return (T)this.Instance;
            }
            if (this is T)
            {
                return (T)(object)this;
            }
            return default(T);
        }
    }
}
