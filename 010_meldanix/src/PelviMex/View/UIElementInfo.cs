namespace PelviMex.View
{
    /// <summary>
    /// Walks a UI element's parent chain as tracking records it.
    /// </summary>
    public static class UIElementInfo
    {
        /// <summary>
        /// The nearest ancestor that matters more than a normal element (Notable or above); null at the top.
        /// </summary>
        public static IUIElementInfo GetSignificantParent(IUIElementInfo info)
        {
            IUIElementInfo parent = info.Parent;
            while (parent != null && parent.Significance <= UIElementSignificance.NORMAL)
            {
                parent = parent.Parent;
            }
            return parent;
        }
    }
}
