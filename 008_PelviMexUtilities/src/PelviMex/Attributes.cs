using System;

namespace PelviMex.AddOn
{
    /// <summary>
    /// Runs the marked add-on class (or its OnAfterLoaded/AddBodyToContainer) only once these goals are complete.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class DependenciesAttribute : Attribute
    {
        public DependenciesAttribute(params Type[] goals)
        {
            this.Goals = goals;
        }

        public Type[] Goals { get; private set; }
    }

    /// <summary>
    /// The logical categories (LogicalCategory&lt;T&gt; types) an add-on belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class LogicalCategoriesAttribute : Attribute
    {
        public LogicalCategoriesAttribute(params Type[] logicalCategories)
        {
            this.LogicalCategories = logicalCategories;
        }

        public Type[] LogicalCategories { get; private set; }
    }

    /// <summary>
    /// Whether the add-on needs the smart proxy (proxy:// links) before it is shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ProxyRequirementsAttribute : Attribute
    {
        public ProxyRequirementsAttribute(bool requiresProxy)
        {
            this.RequiresProxy = requiresProxy;
        }

        public bool RequiresProxy { get; private set; }
    }

    /// <summary>
    /// Marks an add-on class the loader creates once and hosts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class SingletonAttribute : Attribute
    {
    }
}

namespace PelviMex.Utilities
{
    /// <summary>
    /// Marks a ViewCategory&lt;T&gt; class: one pillar of the home screen.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ViewCategoryAttribute : Attribute
    {
    }

    /// <summary>
    /// The logical category named by the marker type T; its id is this type's full name.
    /// </summary>
    public class LogicalCategory<T>
    {
    }
}
