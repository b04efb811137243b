/*
 * Shows a fixed-size dialog whose only content is a browser adapter filling a double-buffered
 * panel. It exposes that adapter so other code can drive what the dialog displays. The constructor
 * builds the controls through InitializeComponent and then sets a localized window title.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.helpers.tonopah;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.views.custom.controls;

namespace meldanix.views.windows.dialogs
{
    public partial class CollectCustomerDataForRMARequest : Form
    {
        #region Members
        private RMAData m_rmaData = new RMAData();
        #endregion

        #region Properties

        /// <summary>
        /// Returns the same adapter instance that InitializeComponent created and placed inside the
        /// panel, so content loaded through it appears in this dialog.
        /// </summary>
        public IWebBrowser RMABrowser
        {
            get { return rmaBrowser; }
        }

        #endregion

        #region Init Functions

        public CollectCustomerDataForRMARequest()
        {
            InitializeComponent();            
            // Runs after InitializeComponent, so the localized title replaces whatever the
            // designer code set on the form.
            this.Text = MeldanixLocalization.GetString("CollectCustomerDataForRMARequest.title");
        }

        #endregion

        #region Event Handlers

        private void privacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        #endregion

        #region Form functions

        private void SetLocalizedTextFields() { }

        #endregion

        #region Event Handlers

        private void btnCancel_Click(object sender, EventArgs e)
        {

        }

        private void bntSubmit_Click(object sender, EventArgs e)
        {

        }

        #endregion
    }
}
