using System.Collections.Generic;
using meldanix.controllers;
using PelviMex.Actions;
using meldanix.views.helpers;

namespace PelviMex.View
{
    /// <summary>
    /// How much an element on screen matters to tracking and automation.
    /// </summary>
    public enum UIElementSignificance
    {
        Minor,
        NORMAL,
        Notable,
        Important,
        High,
        PageCrucialCustomization
    }

    /// <summary>
    /// A control's Tag holding several tags at once (action, parent, result...), found by type.
    /// </summary>
    public class ElementTagHelper
    {
        private readonly List<object> tags;

        public ElementTagHelper(object tag)
            : this(new List<object> { tag })
        {
        }

        public ElementTagHelper(List<object> tags)
        {
            this.tags = tags;
        }

        public object Element { get; private set; }

        public UIElementSignificance Significance { get; private set; }

        public static ElementTagHelper CreateFromElement(object element, UIElementSignificance significance)
        {
            return new ElementTagHelper(new List<object>()) { Element = element, Significance = significance };
        }

        public static ElementTagHelper CreateFromElement(object tag, object element)
        {
            return new ElementTagHelper(tag) { Element = element, Significance = UIElementSignificance.NORMAL };
        }

        public TTagType FindElementTag<TTagType>() where TTagType : class
        {
            foreach (object tag in tags)
            {
                if (tag is TTagType)
                {
                    return (TTagType)tag;
                }
            }
            return null;
        }

        public TTagType GetElementTag<TTagType>() where TTagType : class
        {
            return FindElementTag<TTagType>();
        }

        public void AddTag(object tag)
        {
            tags.Add(tag);
        }

        public static object GetParentOfTaggedElement(object element)
        {
            var withParent = element.FromTaggedElement<ElementTagWithParent>();
            return withParent == null ? null : withParent.Parent;
        }

        public static IAction IActionFromTaggedElement(object element)
        {
            var container = element.FromTaggedElement<ISingleActionContainer>();
            return container == null ? null : container.Action;
        }

        public static void ExecuteActionOfTaggedElement(object element)
        {
            IAction action = IActionFromTaggedElement(element);
            if (action != null)
            {
                MainController.Instance.ActionManager.Execute(action);
            }
        }
    }

    public static class ElementTagHelperExtensions
    {
        /// <summary>
        /// The tag of the given type in an element's Tag (a control, tool strip item, tree node or
        /// WPF element, read by reflection), held directly or in an ElementTagHelper.
        /// </summary>
        public static TTagType FromTaggedElement<TTagType>(this object element) where TTagType : class
        {
            var tagProp = element == null ? null : element.GetType().GetProperty("Tag");
            object tag = tagProp == null ? null : tagProp.GetValue(element, null);
            var helper = tag as ElementTagHelper;
            return helper != null ? helper.FindElementTag<TTagType>() : tag as TTagType;
        }

        public static void ExecuteActionOfTaggedElement(this object element)
        {
            ElementTagHelper.ExecuteActionOfTaggedElement(element);
        }
    }
}
