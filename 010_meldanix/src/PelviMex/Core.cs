namespace PelviMex
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using PelviMex.Actions;
    using PelviMex.DataStore;
    using PelviMex.Internet;
    using PelviMex.Loader;
    using PelviMex.SystemInformation;
    using PelviMex.View;

    /// <summary>
    /// The one core of the framework, built by Initialize from an ICoreInitializer
    /// (the program's CoreInitializer); MainController.Instance.Core is this object.
    /// </summary>
    public sealed class Core : ICore
    {
        private static readonly Version ApiVersion = typeof(Core).Assembly.GetName().Version;

        private ICoreInitializer initializer;

        public static Core Instance { get; private set; }

        private Core()
        {
        }

        /// <summary>
        /// Builds the core: the property objects first (in the initializer's order), then the goals,
        /// each subscribed to its initializer.
        /// </summary>
        public static Core Initialize(ICoreInitializer initializer)
        {
            Core core = new Core();
            core.initializer = initializer;
            Instance = core;
            core.Goals = new Goals();
            core.Providers = new Providers();
            core.AddOnLoader = new AddOnLoader();
            core.LogicalCategories = new LogicalCategories();
            core.ViewCategories = new ViewCategories();
            core.StateManager = new StateManager();
            core.DataRedistributor = new DataRedistributor();
            core.CacheArchiveAgent = new CacheArchiveAgent();
            core.TestFailureNotifier = new TestFailureNotifier();
            core.NavigationLinksRegistry = new NavigationLinksRegistry();
            foreach (KeyValuePair<PropertyInfo, object> property in initializer.PreGoalPropertyTypes)
            {
                ConstructorInfo constructor = property.Value as ConstructorInfo;
                object value = constructor != null ? constructor.Invoke(new object[0]) : property.Value;
                typeof(Core).GetProperty(property.Key.Name).SetValue(core, value, null);
            }
            foreach (KeyValuePair<Type, IGoalInitializer> goal in initializer.GoalInitializers)
            {
                core.Goals.Add(goal.Key, goal.Value);
            }
            return core;
        }

        public IConfiguration Configuration { get; private set; }
        public ILocalization Localization { get; private set; }
        public ISystemInformation SystemInformation { get; private set; }
        public meldanix.controllers.actions.ActionFactory ActionFactory { get; private set; }
        public IActionManager ActionManager { get; private set; }
        public meldanix.controllers.ActionRegistry ActionRegistry { get; private set; }
        public IUISynchronization UISynchronization { get; private set; }
        public IInternet Internet { get; private set; }
        public IDataStore DataStore { get; private set; }
        public IApplication Application { get; private set; }
        public IAddOnInformations AddOnInformations { get; private set; }
        public IUIFramework UIFramework { get; private set; }
        public IVersionInformation VersionInformation { get; private set; }
        public AddOnLoader AddOnLoader { get; private set; }
        public ViewCategories ViewCategories { get; private set; }
        public LogicalCategories LogicalCategories { get; private set; }
        public Goals Goals { get; private set; }
        public Providers Providers { get; private set; }
        public StateManager StateManager { get; private set; }
        public DataRedistributor DataRedistributor { get; private set; }
        public CacheArchiveAgent CacheArchiveAgent { get; private set; }
        public TestFailureNotifier TestFailureNotifier { get; private set; }
        public NavigationLinksRegistry NavigationLinksRegistry { get; private set; }

        public ILog GetLogger(Type type)
        {
            return this.initializer.GetLogger(type);
        }

        /// <summary>
        /// An add-on written for API major.minor runs on this framework when the majors are equal
        /// and its minor is not newer.
        /// </summary>
        public bool IsCompatiableWithVersion(int major, int minor)
        {
            return major == ApiVersion.Major && minor <= ApiVersion.Minor;
        }
    }
}
