using System;
using System.Windows.Forms;
using meldanix.models.properties;

namespace meldanix.views.windows.dialogs.carecenter
{
    /// <summary>
    /// The page of CustomizePieDialog that takes the name of a new category, or the new name of
    /// the category it was built with.
    /// </summary>
    public class AddCategoryPage : UserControl
    {
        private readonly string oldName;
        private readonly TextBox categoryName;
        private readonly Button okButton;

        public event CategoryNameValidateEventHandler onCategoryNameValidate;
        public event CategoryAddEventHandler onCategoryAdd;
        public event CategoryRenameEventHandler onCategoryRename;

        public delegate bool CategoryNameValidateEventHandler(object sender, string name);
        public delegate void CategoryAddEventHandler(object sender, string name);
        public delegate void CategoryRenameEventHandler(object sender, string name, string old);

        public AddCategoryPage() : this(null)
        {
        }

        public AddCategoryPage(string oldName)
        {
            this.oldName = oldName;
            Dock = DockStyle.Fill;

            Label label = new Label();
            label.Text = MeldanixLocalization.GetString("drivespace.settings.label.categories");
            label.Dock = DockStyle.Top;
            categoryName = new TextBox();
            categoryName.Dock = DockStyle.Top;
            categoryName.Text = oldName ?? "";
            categoryName.TextChanged += categoryName_TextChanged;
            okButton = new Button();
            okButton.Text = MeldanixLocalization.GetString(oldName == null ? "drivespace.settings.button.add" : "drivespace.settings.button.save");
            okButton.Dock = DockStyle.Top;
            okButton.Enabled = false;
            okButton.Click += okButton_Click;

            Controls.Add(okButton);
            Controls.Add(categoryName);
            Controls.Add(label);
        }

        private void categoryName_TextChanged(object sender, EventArgs e)
        {
            string name = categoryName.Text.Trim();
            okButton.Enabled = name.Length > 0 && name != oldName
                && (onCategoryNameValidate == null || onCategoryNameValidate(this, name));
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string name = categoryName.Text.Trim();
            if (oldName == null)
            {
                if (onCategoryAdd != null)
                    onCategoryAdd(this, name);
            }
            else if (onCategoryRename != null)
            {
                onCategoryRename(this, name, oldName);
            }
        }
    }
}
