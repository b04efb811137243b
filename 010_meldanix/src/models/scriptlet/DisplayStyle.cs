using System.Collections.Generic;

namespace meldanix.models.scriptlet
{
    /// <summary>
    /// The way a scriptlet is shown. A scriptlet's &lt;body style="..."&gt; element holds its HTML
    /// for that style; its plain &lt;body&gt; element serves every other style.
    /// </summary>
    public class DisplayStyle
    {
        private static readonly List<DisplayStyle> all_ = new List<DisplayStyle>();

        public static readonly DisplayStyle SmallActionItem = new DisplayStyle("SmallActionItem");
        public static readonly DisplayStyle ExpandedActionItem = new DisplayStyle("ExpandedActionItem");
        public static readonly DisplayStyle Solution = new DisplayStyle("Solution");
        public static readonly DisplayStyle Information = new DisplayStyle("Information");
        public static readonly DisplayStyle HoverPopup = new DisplayStyle("HoverPopup");
        public static readonly DisplayStyle PopupOffer = new DisplayStyle("PopupOffer");
        public static readonly DisplayStyle StatusButton = new DisplayStyle("StatusButton");
        public static readonly DisplayStyle OfferPreview = new DisplayStyle("OfferPreview");
        public static readonly DisplayStyle ExpandedOffer = new DisplayStyle("ExpandedOffer");
        public static readonly DisplayStyle MessagePreview = new DisplayStyle("MessagePreview");

        private DisplayStyle(string name)
        {
            Name = name;
            all_.Add(this);
        }

        public string Name { get; private set; }

        /// <summary>
        /// The style of the given name, or null when there is none.
        /// </summary>
        public static DisplayStyle Lookup(string name)
        {
            return all_.Find(s => s.Name == name);
        }
    }
}
