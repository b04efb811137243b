/*
 * Builds a scrolling page of script launch entries, each pairing an image, a title key and a text
 * key with a ShowScriptConfirmationPage action for one script file. Each entry goes through
 * MoreItemControl.AddItem into scriptTable; the stress test and full system test entries are
 * always added, while the background monitoring entry depends on a constructor flag.
 */
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers.actions.pagenav;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using ImageManager = meldanix.models.properties.ImageManagerBase<System.Drawing.Image, meldanix.models.properties.ImageManagerFactory>;

namespace meldanix.views.pages.diagnosticsandtools
{
    public partial class CareCenterRunScriptPage : UserControl
    {
        /// <summary>
        /// Chains to the other constructor with true, so all three entries are added.
        /// </summary>
        public CareCenterRunScriptPage() : this(true)
        {
        }
        bool includeBackgroundMonScript = true;
        public CareCenterRunScriptPage(bool includeBackgroundMonScript)
        {
            InitializeComponent();
            this.includeBackgroundMonScript = includeBackgroundMonScript;
            // Runs after the flag is assigned because it reads it; with false the page gets two
            // entries instead of three.
            AddAdditionalItems();
            // Set only after the entries exist, so the scroll area matches the filled table's
            // preferred size.
            AutoScrollMinSize = scriptTable.PreferredSize;
        }
        private void AddAdditionalItems()
        {
            if (includeBackgroundMonScript)
            {
                MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\scheduled_hardware_check"),
                "RunScriptPage.hardware.title", new ShowScriptConfirmationPage("scripts\\backgroundmon.xml", null, null),
                "RunScriptPage.hardware.text", scriptTable);
            }

            MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\system_stress_test"),
                    "RunScriptPage.stresstest.title", new ShowScriptConfirmationPage("scripts\\stresstest_evritra.xml", null, null),
                    "RunScriptPage.stresstest.text", scriptTable);

            MoreItemControl.AddItem(ImageManager.GetImage("carecenter\\tools\\full_system_test"),
                    "RunScriptPage.systemtest.title", new ShowScriptConfirmationPage("scripts\\full_evritra.xml", null, null),
                    "RunScriptPage.systemtest.text", scriptTable);
        }

    }
}
