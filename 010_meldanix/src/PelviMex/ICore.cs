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
    /// The services the framework gives the add-ons and the program.
    /// </summary>
    public interface ICore
    {
        IConfiguration Configuration { get; }
        ILocalization Localization { get; }
        ISystemInformation SystemInformation { get; }
        meldanix.controllers.actions.ActionFactory ActionFactory { get; }
        IActionManager ActionManager { get; }
        meldanix.controllers.ActionRegistry ActionRegistry { get; }
        IUISynchronization UISynchronization { get; }
        IInternet Internet { get; }
        IDataStore DataStore { get; }
        IApplication Application { get; }
        IAddOnInformations AddOnInformations { get; }
        IUIFramework UIFramework { get; }
        IVersionInformation VersionInformation { get; }
        AddOnLoader AddOnLoader { get; }
        ViewCategories ViewCategories { get; }
        LogicalCategories LogicalCategories { get; }
        Goals Goals { get; }
        Providers Providers { get; }
        StateManager StateManager { get; }
        DataRedistributor DataRedistributor { get; }
        CacheArchiveAgent CacheArchiveAgent { get; }
        TestFailureNotifier TestFailureNotifier { get; }
        NavigationLinksRegistry NavigationLinksRegistry { get; }
        ILog GetLogger(Type type);
        bool IsCompatiableWithVersion(int major, int minor);
    }

    /// <summary>
    /// Says how the core is built: the objects of its properties, and the goals with their initializers.
    /// </summary>
    public interface ICoreInitializer
    {
        IEnumerable<KeyValuePair<PropertyInfo, object>> PreGoalPropertyTypes { get; }
        IEnumerable<KeyValuePair<Type, IGoalInitializer>> GoalInitializers { get; }
        IEnumerable<KeyValuePair<PropertyInfo, object>> PostGoalPropertyTypes { get; }
        ILog GetLogger(Type type);
    }
}
