/*
 * Builds a scrollable page listing external system tools, one MoreItemControl row each, stacked in
 * a single-column table.
 */
using System.Windows.Forms;

using meldanix.models.externaltools;
using meldanix.models.properties;

namespace meldanix.views.pages.diagnosticsandtools
{
    /// <summary>
    /// This panel shows additional tools. It scrolls, 
    /// as the number of links may be too large to fit on a single window
    /// </summary>
    public partial class MoreAdditionalToolsPage : UserControl
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public MoreAdditionalToolsPage()
        {
            InitializeComponent();
            // Items are added before the next line reads the table's PreferredSize, so the scroll
            // area covers every row; swapping the two lines would size it for an empty table.
            AddAdditionalItems();
            AutoScrollMinSize = additionalItemTable.PreferredSize;
        }


        /// <summary>
        /// Adds the additional items.
        /// </summary>
        private void AddAdditionalItems()
        {
            // The title and description arguments are localization keys that AddItem looks up; the
            // tool constants are also accepted as IAction by ImageAndLinksControl, so a click on a
            // title runs through the action manager.
            MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\device_manager"), "Additionaltools.devicemanager.title", ExternalToolsUtility.DEVICE_MANAGER, "Additionaltools.devicemanager.desc", additionalItemTable);
            MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\control_panel"), "Additionaltools.controlpanel.title", ExternalToolsUtility.CONTROL_PANEL, "Additionaltools.controlpanel.desc", additionalItemTable);
            MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\installed_programs"), "Additionaltools.programs.title", ExternalToolsUtility.INSTALLED_PROGRAMS, "Additionaltools.programs.desc", additionalItemTable);
            MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\power_options"), "Additionaltools.poweroptions.title", ExternalToolsUtility.POWER_OPTIONS, "Additionaltools.poweroptions.desc", additionalItemTable);
            MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\security"), "Additionaltools.security.title", ExternalToolsUtility.WINDOWS_SECURITY_CENTER, "Additionaltools.security.desc", additionalItemTable);
        }
    }
}
