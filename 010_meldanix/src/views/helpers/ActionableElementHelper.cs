namespace meldanix.views.helpers
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using meldanix.controllers;
    using meldanix.helpers.externalinterfaces;
    using meldanix.interfaces;
    using meldanix.views.pages.actionitemview;
    using meldanix.views.panels;

    using PelviMex;

    using PositionedRectangle = meldanix.controllers.GAPIProvider.PositionedRectangle;
    using ScriptletElementHolder = meldanix.controllers.GAPIProvider.ScriptletElementHolder;
    using UIElementInfo = meldanix.controllers.GAPIProvider.UIElementInfo;

    /// <summary>
    /// Helps us track the UI Elements registered with GAPI, and assign IDs
    /// for ActionListener.
    /// </summary>
    public class ActionableElementHelper : ActionableElementHelperBase
    {
        /// <summary>
        /// Construct the helper object to help track the actionable elements
        /// on view.
        /// </summary>
        public ActionableElementHelper(IList actionableElements, List<List<IAction>> actionSequencesToBringIntoView)
            : base(actionableElements, actionSequencesToBringIntoView)
        {
        }

        /// <summary>
        /// Only Controls and ScriptletElementHolders are accepted; any other element type throws
        /// rather than being skipped.
        /// </summary>
        private UIElementInfo AddElementInfoToContainer(ElementContainer elementContainer, object actionableElement)
        {
            UIElementInfo uiElementInfo = null;
            if (actionableElement is Control)
            {
                // Controls get a null enable list, so by the helper's rule every action is used to
                // enable them.
                uiElementInfo = GAPIProviderHelper.CreateUIElementInfo(actionableElement as Control, null, actionSequencesToBringIntoView);
            }
            else if (actionableElement is ScriptletElementHolder)
            {
                ScriptletElementHolder scriptletHolder = actionableElement as ScriptletElementHolder;
                IGapiData scriptletElement = scriptletHolder.ScriptletElement;
                // The holder's Parent is assumed to be a ScriptletExpander; any other parent
                // leaves se null and PointToScreen throws.
                ScriptletExpander se = scriptletHolder.Parent as ScriptletExpander;
                // Scriptlet element coordinates are relative to the expander and are turned into
                // screen coordinates here.
                System.Drawing.Point point = se.PointToScreen(new System.Drawing.Point(scriptletElement.X, scriptletElement.Y));
                PositionedRectangle rect = new PositionedRectangle(point.X, point.Y,
                        scriptletElement.Width, scriptletElement.Height);
                uiElementInfo = GAPIProvider.CreateUIElementInfo(scriptletHolder, rect, null, null);
            }
            else
            {
                throw new System.Exception("ActionableElementHelper::AddElementInfoToContainer UI element is of unexpected type.");
            }

            return uiElementInfo;
        }

        /// <summary>
        /// Create the element infos from the actionable elements, and store them in the
        /// element container.
        /// </summary>
        /// <param name="elementContainer">Container to add the element infos to.</param>
        public void AddElementInfosToContainer(ElementContainer elementContainer)
        {
            // Go through each top level group
            foreach (string groupName in topLevelGroupNames)
            {
                // Every top-level group name must be a key in the dictionary, or the indexer
                // throws.
                IList actionableElements = actionableElementsByGroupName[groupName];
                // Go through each element in this top level group
                foreach (object actionableElement in actionableElements)
                {
                    // If this component has a child group, we need to check if it needs to
                    // send it's children
                    if (actionableElement is IElementInfoGroupContainer)
                    {
                        IElementInfoGroupContainer groupContainer = actionableElement as IElementInfoGroupContainer;
                        // Add this element info
                        elementContainer.AddElementInfo(groupContainer.GetGAPIProviderElementInfo(actionSequencesToBringIntoView));
                        // Check to see if this element's child group contains necessary element infos
                        string eltInfoGroupName = groupContainer.ElementInfoGroupName;
                        // The child group is sent only when it has registered elements; a
                        // container with no child group sends just itself.
                        if (eltInfoGroupName != null
                            && actionableElementsByGroupName.ContainsKey(eltInfoGroupName))
                        {
                            List<UIElementInfo> uiInfos = new List<UIElementInfo>();
                            foreach (object subElement in actionableElementsByGroupName[eltInfoGroupName])
                            {
                                // Any child of an unsupported type throws here and stops the whole
                                // pass.
                                UIElementInfo uiInfo = AddElementInfoToContainer(elementContainer, subElement);
                                uiInfos.Add(uiInfo);
                            }
                            // Child infos are added to their named group as a batch, after the
                            // parent's own info.
                            elementContainer.AddElementInfosToGroup(eltInfoGroupName, uiInfos);
                        }
                    }
                    else if (actionableElement is Control)
                    {
                        // No child group, so send it top level
                        elementContainer.AddElementInfo(GAPIProviderHelper.CreateUIElementInfo(actionableElement as Control, null,
                            actionSequencesToBringIntoView));
                    }
                }
            }
        }
    }
}
