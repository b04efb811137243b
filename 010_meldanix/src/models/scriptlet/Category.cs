using System.Collections.Generic;

namespace meldanix.models.scriptlet
{
    /// <summary>
    /// A category of scriptlets. Its scriptlets are the xml files in scriptlets\&lt;Path&gt;\ of the
    /// install folder, or the scriptlets of a downloaded manifest loaded into it.
    /// </summary>
    public class Category
    {
        private static readonly List<Category> all_ = new List<Category>();

        public static readonly Category HealthActionItem = new Category("HealthActionItem");
        public static readonly Category SecurityActionItem = new Category("SecurityActionItem");
        public static readonly Category Diagnostics = new Category("Diagnostics");
        public static readonly Category NewsAndInformation = new Category("NewsAndInformation");
        public static readonly Category Information = new Category("Information");
        public static readonly Category Solution = new Category("Solution");
        public static readonly Category Troubleshooter = new Category("Troubleshooter");
        public static readonly Category Message = new Category("Message");
        public static readonly Category Offer = new Category("Offer");
        public static readonly Category PopupOffer = new Category("PopupOffer");
        public static readonly Category ButtonOffer = new Category("ButtonOffer");
        public static readonly Category Leaderboard = new Category("Leaderboard");
        public static readonly Category Tonopah = new Category("Tonopah");
        public static readonly Category AIBanner = new Category("AIBanner");
        public static readonly Category UBTPanel = new Category("UBTPanel");
        public static readonly Category Link = new Category("Link");
        public static readonly Category Value = new Category("evritra_value");
        public static readonly Category Accessories = new Category("evritra_accessories");

        private Category(string name)
        {
            Name = name;
            all_.Add(this);
        }

        public string Name { get; private set; }

        /// <summary>
        /// The folder under scriptlets\ that holds the category's files.
        /// </summary>
        public string Path
        {
            get { return Name; }
        }

        /// <summary>
        /// The category of the given name, or null when there is none.
        /// </summary>
        public static Category Lookup(string name)
        {
            return all_.Find(c => c.Name == name);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
