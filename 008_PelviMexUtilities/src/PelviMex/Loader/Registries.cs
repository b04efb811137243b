using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PelviMex.AddOn;

namespace PelviMex.Loader
{
    /// <summary>
    /// The goals of the core, each completed by its initializer; found by id (the goal's type name).
    /// </summary>
    public class Goals
    {
        private readonly Dictionary<string, IGoal> goals = new Dictionary<string, IGoal>();

        /// <summary>
        /// Registers the goal of this type and subscribes its completion to the initializer; a goal
        /// whose initializer is already completed completes at once.
        /// </summary>
        internal void Add(Type goalType, IGoalInitializer initializer)
        {
            GoalBase goal = (GoalBase)Get(goalType);
            initializer.Subscribe(goal.OnComplete);
            if (initializer.IsAlreadyCompleted)
            {
                goal.OnComplete();
            }
        }

        public IGoal FindById(IProcessUniqueIdentification id)
        {
            lock (this.goals)
            {
                IGoal goal;
                return this.goals.TryGetValue(id.Id, out goal) ? goal : null;
            }
        }

        /// <summary>
        /// The single instance of a goal type.
        /// </summary>
        internal IGoal Get(Type goalType)
        {
            lock (this.goals)
            {
                IGoal goal;
                if (!this.goals.TryGetValue(goalType.FullName, out goal))
                {
                    goal = (IGoal)goalType.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null, null);
                    this.goals[goal.Id] = goal;
                }
                return goal;
            }
        }

        /// <summary>
        /// Runs the action once every goal of these types is complete (at once when there are none).
        /// </summary>
        internal void WhenComplete(IEnumerable<Type> goalTypes, Action action)
        {
            List<IGoal> pending = goalTypes.Select(Get).ToList();
            int remaining = pending.Count + 1;
            GoalEventHandler oneCompleted = delegate
            {
                if (System.Threading.Interlocked.Decrement(ref remaining) == 0)
                {
                    action();
                }
            };
            foreach (IGoal goal in pending)
            {
                if (goal.IfNotCompleteSubscribe(oneCompleted))
                {
                    oneCompleted(goal);
                }
            }
            oneCompleted(null);
        }
    }

    /// <summary>
    /// The type providers of the process by id: the loaded add-ons and the framework's own providers.
    /// </summary>
    public class Providers
    {
        public const string ProxyProviderId = "PelviMex.Provider.Proxy";

        private readonly Dictionary<string, ITypeProvider> providers = new Dictionary<string, ITypeProvider>();

        public Providers()
        {
            this.providers[ProxyProviderId] = new ProxyProvider();
        }

        internal void Add(AddOnHost host)
        {
            lock (this.providers)
            {
                this.providers[host.Id] = host;
            }
        }

        public ITypeProvider FindById(IProcessUniqueIdentification id)
        {
            lock (this.providers)
            {
                ITypeProvider provider;
                return this.providers.TryGetValue(id.Id, out provider) ? provider : null;
            }
        }

        /// <summary>
        /// Wraps an object as a type provider: a loaded add-on gives its own host.
        /// </summary>
        private sealed class ProxyProvider : ITypeProvider, IInstanceWrapper<object, ITypeProvider>
        {
            public T ProvideType<T>()
            {
                return this is T ? (T)(object)this : default(T);
            }

            public ITypeProvider WrapInstance(object instance)
            {
                return Core.Instance.AddOnLoader.FindHostOf(instance) ?? new AddOnHost(instance);
            }
        }
    }

    /// <summary>
    /// The view categories (home screen pillars), registered by their single instances.
    /// </summary>
    public class ViewCategories
    {
        private readonly List<KeyValuePair<string, IViewCategory>> categories = new List<KeyValuePair<string, IViewCategory>>();
        private readonly Dictionary<IViewCategory, KeyValuePair<CategoryGoalOnComplete, CategoryGoalOnComplete>> goals =
            new Dictionary<IViewCategory, KeyValuePair<CategoryGoalOnComplete, CategoryGoalOnComplete>>();

        public void AddCategory(IViewCategory category, CategoryGoalOnComplete loadingOnComplete, CategoryGoalOnComplete loadedOnComplete)
        {
            lock (this.categories)
            {
                this.categories.Add(new KeyValuePair<string, IViewCategory>(category.Id, category));
                this.goals[category] = new KeyValuePair<CategoryGoalOnComplete, CategoryGoalOnComplete>(loadingOnComplete, loadedOnComplete);
            }
        }

        public IEnumerable<KeyValuePair<string, IViewCategory>> Get()
        {
            lock (this.categories)
            {
                return this.categories.ToList();
            }
        }

        public IViewCategory FindById(IProcessUniqueIdentification id)
        {
            lock (this.categories)
            {
                return this.categories.Where(c => c.Key == id.Id).Select(c => c.Value).FirstOrDefault();
            }
        }

        /// <summary>
        /// Completes the category's Loading goal (the category then loads its logical categories),
        /// then its Loaded goal.
        /// </summary>
        public void BeginLoading(IViewCategory category)
        {
            KeyValuePair<CategoryGoalOnComplete, CategoryGoalOnComplete> onComplete;
            lock (this.categories)
            {
                onComplete = this.goals[category];
            }
            onComplete.Key();
            onComplete.Value();
        }
    }

    /// <summary>
    /// The logical categories: loading one creates its add-ons.
    /// </summary>
    public class LogicalCategories
    {
        /// <summary>
        /// The id of a logical category given as a type (LogicalCategory&lt;T&gt;), an id or a string.
        /// </summary>
        public static string IdOf(object typeOrInstance)
        {
            if (typeOrInstance is Type)
            {
                return ((Type)typeOrInstance).FullName;
            }
            IProcessUniqueIdentification puid = typeOrInstance as IProcessUniqueIdentification;
            return puid != null ? puid.Id : typeOrInstance.ToString();
        }

        public void BeginLoading(IProcessUniqueIdentification logicalCategoryId)
        {
            Core.Instance.AddOnLoader.LoadAddOnsInLogicalCategory(logicalCategoryId.Id);
        }
    }

    /// <summary>
    /// Where an add-on assembly comes from.
    /// </summary>
    public enum AssemblyLocation
    {
        BuiltIn,
        Downloaded
    }

    /// <summary>
    /// Loads the add-ons: those compiled into the program when it is created, and those of
    /// downloaded add-on assemblies handed to it.
    /// </summary>
    public class AssemblyAndAddonLoader
    {
        public AssemblyAndAddonLoader()
        {
            Core.Instance.AddOnLoader.LoadMetaData(TypesOf(typeof(AssemblyAndAddonLoader).Assembly));
        }

        /// <summary>
        /// Loads the add-on assemblies (file names in the program's folder, or its Downloads folder)
        /// and reads their add-ons.
        /// </summary>
        public void BeginLoadingAddonsFromNewAssemblies(AssemblyLocation location, IEnumerable<string> assemblies)
        {
            foreach (string file in assemblies.ToList())
            {
                string path = System.Windows.Forms.Application.StartupPath
                    + (location == AssemblyLocation.Downloaded ? @"\Downloads\" : @"\") + file;
                try
                {
                    Core.Instance.AddOnLoader.LoadMetaData(TypesOf(Assembly.LoadFrom(path)));
                }
                catch (Exception e)
                {
                    Core.Instance.GetLogger(typeof(AssemblyAndAddonLoader)).Error("Add-on assembly " + path + " could not be loaded", e);
                }
            }
        }

        /// <summary>
        /// The assembly's types that can be loaded here (the WPF ones cannot where WPF is missing).
        /// </summary>
        private static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
