using System.Collections.Generic;
using meldanix.controllers;
using meldanix.helpers.externalinterfaces;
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

        /// <summary>
        /// The Tag of an element (control, tool strip item, WPF element), read by reflection.
        /// </summary>
        private static object TagOf(object element)
        {
            var tagProp = element == null ? null : element.GetType().GetProperty("Tag");
            return tagProp == null ? null : tagProp.GetValue(element, null);
        }

        private static TTagType FindTag<TTagType>(object element) where TTagType : class
        {
            object tag = TagOf(element);
            var helper = tag as ElementTagHelper;
            return helper != null ? helper.FindElementTag<TTagType>() : tag as TTagType;
        }

        public static object GetParentOfTaggedElement(object element)
        {
            var withParent = FindTag<ElementTagWithParent>(element);
            return withParent == null ? null : withParent.Parent;
        }

        public static IAction IActionFromTaggedElement(object element)
        {
            var container = FindTag<ISingleActionContainer>(element);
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
}
