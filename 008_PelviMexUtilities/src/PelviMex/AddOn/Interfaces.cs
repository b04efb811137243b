using System;
using System.Collections.Generic;
using PelviMex.Actions;
using PelviMex.AddOn.Text;

namespace PelviMex.AddOn
{
    public delegate void ActionItemStatusChangedEventHandler(ITypeProvider addOn, ActionItemStatus status);

    public delegate void IsIgnoredChangedEventHandler(ITypeProvider addOn, bool isIgnored);

    public delegate void RedrawTemplateDelegate();

    public delegate void LinksChangedEventHandler(IViewNavigationLinks links, IViewNavigationLink link);

    /// <summary>
    /// The add-on's side of hosting: the loader gives it its host, tells it when it is loaded and disposes it.
    /// </summary>
    public interface ISingleton : IDisposable
    {
        bool SetHost(IHost host);

        bool ObservationMode { get; }

        void OnAfterLoaded();
    }

    /// <summary>
    /// What the loader hands each add-on: the add-on as the rest of the program sees it, and the core.
    /// </summary>
    public interface IHost
    {
        ITypeProvider InstanceExternal { get; }

        ICore Core { get; }
    }

    public interface IView
    {
        void AddHeaderToContainer(IViewContainer viewContainer);

        void AddBodyToContainer(IViewContainer viewContainer);
    }

    public interface IPriority
    {
        double Priority { get; }

        bool OmitFromLayout { get; }
    }

    public interface IActionItem : ILabeled
    {
        ActionItemStatus Status { get; }

        event ActionItemStatusChangedEventHandler StatusChanged;
    }

    public interface IIgnoreable
    {
        bool IsIgnored { get; set; }

        event IsIgnoredChangedEventHandler IsIgnoredChanged;
    }

    /// <summary>
    /// The kind of container a view is shown in; add-ons compare its process unique id.
    /// </summary>
    public interface IViewContainerType
    {
    }

    /// <summary>
    /// Marks a type whose single instance is its identity.
    /// </summary>
    public interface ITypeIsIdentity
    {
    }

    /// <summary>
    /// A place that shows an add-on: its action item header, a view, or the template data.
    /// </summary>
    public interface IViewContainer
    {
        IViewContainerType ViewContainerType { get; }

        void SetActionItem(IActionItem actionItem);

        void SetView(IView view);

        RedrawTemplateDelegate SetTemplate(IViewTemplateData templateData);
    }

    /// <summary>
    /// A view that can ask its container to close it.
    /// </summary>
    public interface IViewCloseable
    {
        event EventHandler Close;
    }

    /// <summary>
    /// UI-neutral content of an add-on: text, lists, tables, images and navigation links.
    /// </summary>
    public interface IViewTemplateData
    {
        ITypeProvider View { get; }

        IEnumerable<IViewNavigationLink[]> NavigationLinks { get; }

        IEnumerable<IBlock> TextBlocks { get; }

        IEnumerable<IParagraph[][]> Tables { get; }

        IEnumerable<IParagraph[]> Lists { get; }

        IEnumerable<string> ImagePaths { get; }

        Type TemplateType { get; }
    }

    public interface IViewNavigationLinkStyleType
    {
    }

    public interface IViewNavigationLinksLocationType
    {
    }

    /// <summary>
    /// A button or link an add-on shows; its action goes to the action manager.
    /// </summary>
    public interface IViewNavigationLink : ILabeled
    {
        string ImagePath { get; }

        IAction Action { get; }

        string ToolTip { get; }

        ICollection<IViewNavigationLinkStyleType> SuggestedStyles { get; }

        string Name { get; }
    }

    public interface IViewNavigationLinks
    {
        IViewNavigationLinksLocationType LocationType { get; }

        ITypeProvider AddOn { get; }

        IEnumerable<IViewNavigationLink> Links { get; }

        void AddBefore(IViewNavigationLink relativeTo, IViewNavigationLink toAdd);

        void AddAfter(IViewNavigationLink relativeTo, IViewNavigationLink toAdd);

        event LinksChangedEventHandler LinkAdded;

        event LinksChangedEventHandler LinkRemoved;
    }
}

namespace PelviMex.AddOn.Text
{
    using PelviMex.View;

    public enum FontStyle
    {
        Default,
        Bold,
        Italic,
        Underline,
        Link
    }

    public enum FontSize
    {
        Default
    }

    public interface ISpan
    {
        FontSize FontSize { get; }

        FontStyle FontStyle { get; }

        string Text { get; }

        Color Color { get; }

        IAction Action { get; }
    }

    public interface IParagraph
    {
        ICollection<ISpan> Spans { get; }
    }

    public interface IBlock
    {
        ICollection<IParagraph> Paragraphs { get; }
    }
}

namespace PelviMex.View
{
    /// <summary>
    /// A text colour given as red, green and blue (0-255).
    /// </summary>
    public class Color
    {
        public Color(int red, int green, int blue)
        {
            this.Red = red;
            this.Green = green;
            this.Blue = blue;
        }

        public int Red { get; private set; }

        public int Green { get; private set; }

        public int Blue { get; private set; }
    }
}

namespace PelviMex
{
    using System.Collections;

    public interface ILabeled
    {
        string Label { get; }
    }

    /// <summary>
    /// The logical categories a view category shows: LogicalCategory&lt;T&gt; types or id objects.
    /// </summary>
    public interface IViewLogicalCategories
    {
        IEnumerable LogicalCategoryIdsTypesOrInstances { get; }
    }

    public delegate void AddOnLoadedEventHandler(ITypeProvider addOn);

    public delegate void CategoryGoalOnComplete();

    public interface ICategoryGoal : IGoal
    {
        ICategory Category { get; }
    }

    public interface ICategory
    {
        ICategoryGoal LoadingGoal { get; }

        ICategoryGoal LoadedGoal { get; }
    }

    public interface IViewCategory : ICategory, ILabeled, IProcessUniqueIdentification
    {
        bool IsIgnored { get; set; }

        IEnumerable<ITypeProvider> GetLoadedAndSubscribeToNotLoadedAddons(AddOnLoadedEventHandler addOnLoadedHandler);
    }
}

namespace PelviMex.AddOn
{
    /// <summary>
    /// An add-on's view as a UI element the program's pages can show.
    /// </summary>
    public interface IViewElement
    {
        object UIElement { get; }
    }

    /// <summary>
    /// A view that shows one item it is given (a message page shows the message).
    /// </summary>
    public interface IContainer<TContent>
    {
        TContent Content { get; set; }
    }

    /// <summary>
    /// A view that shows one of several items, chosen by its index.
    /// </summary>
    public interface IIndexed<TIndex>
    {
        TIndex CurrentIndex { get; set; }
    }
}

namespace PelviMex.Jaldalix
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An add-on that groups child add-ons.
    /// </summary>
    public interface IParent<TChild>
    {
        IEnumerable<TChild> Children { get; }

        event EventHandler ChildrenChanged;
    }
}

namespace PelviMex.AddOn
{
    /// <summary>
    /// A container of the presentation (WPF) framework, which shows an add-on's own control.
    /// </summary>
    public interface IViewContainerPresentation : IViewContainer
    {
        void SetContentControl(object content);
    }
}

namespace PelviMex.AddOn
{
    using System.Collections.Generic;

    /// <summary>
    /// An add-on that writes a summary file of add-ons and their descriptions.
    /// </summary>
    public interface ISummaryFile
    {
        void Write(Dictionary<ITypeProvider, string> entries);
    }
}
