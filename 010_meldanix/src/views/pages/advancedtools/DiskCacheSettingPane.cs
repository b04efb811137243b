/*
 * Shows one checkbox that edits the stored DISKSCANNER_CACHING_ALLOW flag, under a localized label
 * and description. The box starts from the stored value. Each toggle raises SavableUpdated, saying
 * whether the box now differs from that value. Save writes the box into the setting, and Reset
 * copies the setting back into the box.
 */
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.views.custom.utilities;
using System;
using System.Runtime.CompilerServices;

namespace meldanix.views.pages.advancedtools
{
    public partial class DiskCacheSettingPane : System.Windows.Forms.UserControl, IApplicationSettingPane
    {
        /// <summary>
        /// Synchronized makes the event's add and remove accessors lock on this instance.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<SavableUpdateEventArgs> SavableUpdated;

        protected void OnSaveableUpdated(SavableUpdateEventArgs e)
        {
            if (SavableUpdated != null)
            {
                SavableUpdated(this, e);
            }
        }

        public DiskCacheSettingPane()
        {
            InitializeComponent();
            Font = new SmartFont(SmartFontSize.Small_1).Font;

            string diskScanDescription = MeldanixLocalization.GetString("settings.DriveScanner.Description");
            diskscanDescription.Text = diskScanDescription;

            enableCheckbox.Text = MeldanixLocalization.GetString("settings.DriveScanner.EnableText");
            enableCheckbox.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Bold);
           
            // InitializeComponent has already wired CheckedChanged, so this line raises it when
            // the stored value is true; nothing has subscribed yet, so OnSaveableUpdated raises
            // nothing.
            enableCheckbox.Checked = RegistrySetting.DISKSCANNER_CACHING_ALLOW.BoolValue;
        }
        
        private void enableCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            OnSaveableUpdated(new SavableUpdateEventArgs(this.Savable));
        }
        
        public bool Savable
        {
            get 
            { 
                // True only while the box disagrees with the stored flag: with the flag stored as
                // true, unchecking gives true and checking again gives false.
                return (enableCheckbox.Checked != RegistrySetting.DISKSCANNER_CACHING_ALLOW.BoolValue);
            }
        }

        public void Save()
        {
            RegistrySetting.DISKSCANNER_CACHING_ALLOW.BoolValue = enableCheckbox.Checked;
        }

        public void Reset()
        {
            // If this changes the box, CheckedChanged fires and listeners get the recomputed
            // Savable.
            enableCheckbox.Checked = RegistrySetting.DISKSCANNER_CACHING_ALLOW.BoolValue;
        }
    }
}
