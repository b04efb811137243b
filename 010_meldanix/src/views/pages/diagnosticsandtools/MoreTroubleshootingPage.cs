using System.Windows.Forms;

using meldanix.models.properties;

namespace meldanix.views.pages.diagnosticsandtools
{
    /// <summary>
    /// This class lays out the more troubleshooting page.
    /// </summary>
    public partial class MoreTroubleshootingPage : UserControl
    {
        /// <summary>
        /// The default constructor.
        /// </summary>
        public MoreTroubleshootingPage()
        {
            InitializeComponent();
            AddTroubleshootingItems();
            // Set after the items are added so the scroll size includes them.
            AutoScrollMinSize = troubleshootingItemTable.PreferredSize;
        }

        /// <summary>
        /// Adds the troubleshooting items.
        /// </summary>
        private void AddTroubleshootingItems()
        {
            MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\help"), "Test", "", "Test", troubleshootingItemTable);
        }
    }
}
