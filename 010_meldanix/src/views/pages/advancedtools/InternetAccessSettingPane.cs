/*
 * Lets the user switch InternetAccess.IsAllowed through one checkbox. Beneath it sits a localized
 * description whose trailing phrase is a clickable link that runs the ShowPrivacyNotice action
 * through the action manager. Toggles raise SavableUpdated, saying whether the box differs from
 * InternetAccess.IsAllowed. Save writes the box into it, and Reset reloads the box from it.
 */
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.views.custom.utilities;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace meldanix.views.pages.advancedtools
{
    public partial class InternetAccessSettingPane : UserControl, IApplicationSettingPane
    {
        /// <summary>
        /// Synchronized makes the event's add and remove accessors lock on this instance.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<SavableUpdateEventArgs> SavableUpdated;

        protected void OnSaveableUpdated(SavableUpdateEventArgs e)
        {
            if (SavableUpdated != null) {
                SavableUpdated(this, e);
            }
        }

        public InternetAccessSettingPane()
        {
            InitializeComponent();
            Font = new SmartFont(SmartFontSize.Small_1).Font;

            int indexOfLearnMoreLink;
            int lengthOfLearnMoreLink;

            string internetDescriptionText = MeldanixLocalization.GetString("settings.InternetAccess.Description") + "  "; // Two spaces before the <Learn More> link.
            string learnMoreLink = MeldanixLocalization.GetString("settings.InternetAccess.Description.LearnMore");
            internetDescription.Text = internetDescriptionText;
            // The link starts right after the description and its two spaces, so the index must be
            // read before appending; a 13-character description becomes 15, and a 10-character
            // link phrase then spans characters 15 to 24.
            indexOfLearnMoreLink = internetDescription.Text.Length;
            lengthOfLearnMoreLink = learnMoreLink.Length;
            internetDescription.Text += learnMoreLink;

            internetDescription.Links.Add(indexOfLearnMoreLink, lengthOfLearnMoreLink);
            enableCheckbox.Text = MeldanixLocalization.GetString("settings.InternetAccess.EnableText");
            enableCheckbox.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Bold);

            // Setting Checked here can fire CheckedChanged, but nothing has subscribed to
            // SavableUpdated yet, so no event reaches a listener.
            enableCheckbox.Checked = InternetAccess.IsAllowed;
        }


        private void internetDescription_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowPrivacyNotice(true));
        }

        

        private void enableCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            OnSaveableUpdated(new SavableUpdateEventArgs(this.Savable));
        }

        #region IApplicationSettingPane Members

        public bool Savable
        {
            get 
            { 
                // True only while the box disagrees with the stored permission; toggling twice
                // returns it to false.
                return enableCheckbox.Checked != InternetAccess.IsAllowed;
            }
        }

        public void Save()
        {
            InternetAccess.IsAllowed = enableCheckbox.Checked;
        }

        public void Reset()
        {
            enableCheckbox.Checked = InternetAccess.IsAllowed;
        }
        #endregion
    }
}
