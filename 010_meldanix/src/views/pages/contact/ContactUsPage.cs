/*
 * Builds a support contact page: a localized header with a 48-pixel icon above an embedded browser
 * showing HTML read from a file at construction.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;

using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.models.properties;
using meldanix.controllers;

namespace meldanix.views.pages.contact
{
    /// <summary>
    /// A UserControl page that companies can use to display
    /// support contact information for their users.
    /// </summary>
    public partial class ContactUsPage : UserControl
    {
        public ContactUsPage()
        {
            // Must run first, because it creates the label, picture box and browser that the lines
            // below set.
            InitializeComponent();

            titleLabel.SmartFont = new SmartFont(SmartFontSize.Header_2);
            titleLabel.Text = MeldanixLocalization.GetString("Contact.Us");
            titlePictureBox.Image = ImageManagerFactory.GetImage48("system_information");

            // The relative path resolves against the current working directory, and a missing file
            // throws here, so the page cannot be constructed.
            String content = File.ReadAllText(@"Configuration\contact.properties");

            webBrowser1.DocumentText = content;
        }
    }
}
