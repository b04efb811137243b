using System.ComponentModel;
using System.Windows.Forms;

using meldanix.controllers;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using System.Drawing;

namespace meldanix.views.pages.diagnosticsandtools
{
    /// <summary>
    /// This class is used to layout each of the items on the more pages
    /// </summary>
    public partial class MoreItemControl : UserControl
    {
        /// <summary>
        /// The default constructor.
        /// </summary>
        public MoreItemControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the image.
        /// </summary>
        public Image Image {
            set { 
                itemIcon.Image = value;
            }
        }

        /// <summary>
        /// Sets the description.
        /// </summary>
        public string Description {
            set { itemDescription.Text = value; }
        }

        /// <summary>
        /// Sets the title.
        /// </summary>
        public string Title {
            set { itemLink.Text = value; }
        }

        /// <summary>
        /// Sets the title link.
        /// </summary>
        public object TitleLink {
            // Accepts any object; only an IAction makes the link do anything, see
            // itemLink_Clicked.
            set { itemLink.Tag = value; }
        }

        /// <summary>
        /// Handles the Clicked event of the itemLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
        private void itemLink_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SmartLinkLabel s = (SmartLinkLabel)sender;
            // A Tag that is not an IAction, including null, makes the click do nothing.
            if (s.Tag is IAction)
            {
                IAction action = (IAction)s.Tag;
                if (action != null)
                {
                    MainController.Instance.ActionManager.Execute(action);
                }
            }
        }

        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="title">The title.</param>
        /// <param name="titlelink">The titlelink.</param>
        /// <param name="description">The description.</param>
        /// <param name="table">The table.</param>
        public static void AddItem(Image image, string title, object titlelink, string description, DoubleBufferedTableLayoutPanel table)
        {
            // Builds one row for a more page. title and description are resource keys, not display
            // text; the control goes into column 0 of the table's current last row.
            MoreItemControl aditionalItemControl = new MoreItemControl();

            aditionalItemControl.Image = image;
            aditionalItemControl.Title = MeldanixLocalization.GetString(title);
            aditionalItemControl.TitleLink = titlelink;
            aditionalItemControl.Description = MeldanixLocalization.GetString(description);
            aditionalItemControl.Padding = new Padding(5, 5, 5, 5);

            // Same row scheme as ImageAndLinksControl.AddSmartActionLink: the current last row
            // becomes AutoSize and holds the item, then a 99% filler row follows. Example: with
            // RowCount 1 the first item goes into row 0 and RowCount becomes 2.
            table.RowStyles[table.RowCount - 1] = new RowStyle(SizeType.AutoSize);
            table.Controls.Add(aditionalItemControl, 0, table.RowCount - 1);
            table.RowCount += 1;
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 99f));
        }

        /// <summary>
        /// Adds the item for I page action.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="title">The title.</param>
        /// <param name="titlelink">The titlelink.</param>
        /// <param name="description">The description.</param>
        /// <param name="table">The table.</param>
        public static void AddItemForIPageAction(Image image, string title, object titlelink, string description, DoubleBufferedTableLayoutPanel table)
        {
            // Performs the same steps as AddItem.
            MoreItemControl aditionalItemControl = new MoreItemControl();

            aditionalItemControl.Image = image;
            aditionalItemControl.Title = MeldanixLocalization.GetString(title);
            aditionalItemControl.TitleLink = titlelink;
            aditionalItemControl.Description = MeldanixLocalization.GetString(description);
            aditionalItemControl.Padding = new Padding(5, 5, 5, 5);

            table.RowStyles[table.RowCount - 1] = new RowStyle(SizeType.AutoSize);
            table.Controls.Add(aditionalItemControl, 0, table.RowCount - 1);
            table.RowCount += 1;
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 99f));
        }

    }
}
