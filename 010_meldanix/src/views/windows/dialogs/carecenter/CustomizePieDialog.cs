/*
 * Lets the user edit the drive space manager's file categories: one list box of category names on
 * the left and, on the right, a panel that shows one page at a time for the selected category. The
 * constructor takes the settings' category list into `categories`, fills the list box with
 * localized names and builds one CategoryContentsPage per category in `pages`. The add, rename,
 * remove, reset and extension handlers change `categories` and the list box together, and each
 * ends by calling CategoryChanged. CategoryChanged enables Save only while the settings report
 * that the list differs. Save writes the list back to the settings and closes; Cancel only closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PelviMex.DataStore;
using meldanix.controllers;
using meldanix.views.custom.controls;
using System.Drawing;
using meldanix.models.properties;

namespace meldanix.views.windows.dialogs.carecenter
{
    public sealed class CustomizePieDialog : Form
    {
        /// <summary>
        /// Set to DialogResult.OK only by the Save button; after any other close it keeps the enum
        /// default, DialogResult.None.
        /// </summary>
        public DialogResult result;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel pagePanel;
        private TableLayoutPanel tableLayoutPanel3;
        private Button saveChangesButton;
        private Button cancelButton;
        private SmartLinkLabel resetLabel;
        private TableLayoutPanel tableLayoutPanel4;
        private Panel panel1;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel1;
        private ListBox categoriesList;
        private Label CategoriesLabel;
        private SmartLinkLabel removeCategoryLink;
        private SmartLinkLabel RenameCategoryLink;
        private SmartLinkLabel addCategoryLink;

        /// <summary>
        /// Working category list, matched to list box entries by each category's Name key, not by
        /// position. FillDefaultInput replaces it with the list held by the settings.
        /// </summary>
        private List<ICategoryInfo> categories = new List<ICategoryInfo>();

        /// <summary>
        /// One contents page per category, keyed by the category object. Reset clears and rebuilds
        /// it, and removing a category drops its entry.
        /// </summary>
        private readonly Dictionary<ICategoryInfo, CategoryContentsPage> pages =
            new Dictionary<ICategoryInfo, CategoryContentsPage>();

        public delegate void PieSettingSaveEventHandler(object sender, EventArgs e);

        /// <summary>
        /// InitializeComponent must run first, because FillDefaultInput clears the list box that it
        /// creates.
        /// </summary>
        public CustomizePieDialog()
        {
            InitializeComponent();

            FillDefaultInput();

            foreach (CategoryInfo cat in categories)
            {
                categoriesList.Items.Add(
                    MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.GetLocalizedCategoryName(
                                cat.Name));
                CreateCategorySettingPage(cat);
            }

            // Raises SelectedIndexChanged, which shows the first category's page. With an empty
            // category list, index 0 is out of range and this line throws.
            categoriesList.SelectedIndex = 0;
            // Save starts disabled and is turned on only by CategoryChanged once the settings
            // report a difference.
            saveChangesButton.Enabled = false;

            // The localized texts replace the designer's default captions, so they must be set
            // after InitializeComponent.
            CategoriesLabel.Text = MeldanixLocalization.GetString("drivespace.settings.label.categories");
            resetLabel.Text = MeldanixLocalization.GetString("drivespace.settings.link.restoredefaults");
            resetLabel.SmartColor = Color.Blue;
            removeCategoryLink.Text = MeldanixLocalization.GetString("drivespace.settings.link.removecategory");
            removeCategoryLink.SmartColor = Color.Blue;
            RenameCategoryLink.Text = MeldanixLocalization.GetString("drivespace.settings.link.renamecategory");
            RenameCategoryLink.SmartColor = Color.Blue;
            addCategoryLink.Text = MeldanixLocalization.GetString("drivespace.settings.link.addcategory");
            addCategoryLink.SmartColor = Color.Blue;
            saveChangesButton.Text = MeldanixLocalization.GetString("drivespace.settings.button.save");
            cancelButton.Text = MeldanixLocalization.GetString("cancel");
            Text = MeldanixLocalization.GetString("drivespace.settings");
        }

        /// <summary>
        /// Wires the page's move-extension, add-extension and change events to this dialog.
        /// Dictionary.Add throws if the same category object is registered twice.
        /// </summary>
        private void CreateCategorySettingPage(CategoryInfo cat)
        {
            CategoryContentsPage newPage = new CategoryContentsPage(cat);
            newPage.onMoveExtension += page_onMoveExtension;
            newPage.onAddExtension += page_onAddExtension;
            newPage.OnChange += CategoryChanged;
            pages.Add(cat, newPage);
        }

        /// <summary>
        /// Re-evaluated after every edit, so Save turns back off when the edits return the list to
        /// a state the settings treat as unchanged.
        /// </summary>
        private void CategoryChanged(object sender, EventArgs e)
        {
            if (MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.CategoriesChanged(categories))
            {
                saveChangesButton.Enabled = true;
            }
            else
            {
                saveChangesButton.Enabled = false;
            }
        }

        /// <summary>
        /// Takes a category key, not a display name. Setting SelectedIndex already shows the page
        /// through the selection handler, but the explicit call still runs when the localized name
        /// is not in the list. In that case, an unknown key leaves the panel empty.
        /// </summary>
        public void SelectCategory(string key)
        {
            String category = MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.GetLocalizedCategoryName(key);

            if (categoriesList.Items.Contains(category))
            {
                categoriesList.SelectedIndex = categoriesList.Items.IndexOf(category);
            }

            ShowCategoryPanel(key);
        }

        /// <summary>
        /// Linear search by Name key. The panel is cleared before the lookup, so an unknown key
        /// leaves it empty and the link states as they were. Only categories flagged IsCustom keep
        /// Remove and Rename enabled.
        /// </summary>
        private void ShowCategoryPanel(string key)
        {
            CategoryInfo category = null;
            foreach (CategoryInfo cat in categories)
            {
                if (cat.Name == key)
                {
                    category = cat;
                    break;
                }
            }

            pagePanel.Controls.Clear();
            if (category != null && pages.ContainsKey(category))
            {
                pagePanel.Controls.Add(pages[category]);

                if (category.IsCustom)
                {
                    removeCategoryLink.Enabled = true;
                    RenameCategoryLink.Enabled = true;
                }
                else
                {
                    removeCategoryLink.Enabled = false;
                    RenameCategoryLink.Enabled = false;
                }
            }
        }

        private void FillDefaultInput()
        {
            categories = MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.Categories;
            categoriesList.Items.Clear();
        }

        /// <summary>
        /// The links are enabled first, then ShowCategoryPanel disables them again for built-in
        /// categories. The displayed, localized text is turned back into a key before the lookup.
        /// An index of -1 occurs when the add link clears the selection.
        /// </summary>
        private void categoriesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (categoriesList.SelectedIndex != -1)
            {
                removeCategoryLink.Enabled = true;
                RenameCategoryLink.Enabled = true;

                string key =
                    MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.GetCategoryNameKey(
                        categoriesList.SelectedItem.ToString());
                ShowCategoryPanel(key);
            }
            else
            {
                pagePanel.Controls.Clear();
                removeCategoryLink.Enabled = false;
                RenameCategoryLink.Enabled = false;
            }
        }

        private void addCategoryLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clearing the selection runs the handler's -1 branch, which disables Remove and
            // Rename while the add page is shown.
            categoriesList.SelectedIndex = -1;
            pagePanel.Controls.Clear();
            AddCategoryPage addPage = new AddCategoryPage();
            pagePanel.Controls.Add(addPage);
            addPage.onCategoryNameValidate += addPage_onCategoryNameValidate;
            addPage.onCategoryAdd += addPage_onCategoryAdd;
        }

        /// <summary>
        /// The new category gets a LightGoldenrodYellow ARGB color, and its page is built right
        /// away. The list box receives the raw name rather than a localized one. Selecting it
        /// routes through SelectedIndexChanged, and the final CategoryChanged enables Save.
        /// </summary>
        private void addPage_onCategoryAdd(object sender, string name)
        {
            CategoryInfo category = new CategoryInfo(name, (Color.LightGoldenrodYellow.ToArgb()), "", true, true);
            categories.Add(category);
            CreateCategorySettingPage(category);

            pagePanel.Controls.Clear();
            if (pages.ContainsKey(category))
            {
                pagePanel.Controls.Add(pages[category]);
            }

            categoriesList.Items.Add(name);
            categoriesList.SelectedIndex = categoriesList.Items.IndexOf(name);
            CategoryChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns false when the localized form of the proposed name equals an existing category's
        /// Name key, and true otherwise.
        /// </summary>
        private bool addPage_onCategoryNameValidate(object sender, string name)
        {
            foreach (ICategoryInfo cat in categories)
            {
                if (cat.Name ==
                    MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.GetLocalizedCategoryName(name)
                    )
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the extension only from the first category whose Name equals `category`, then
        /// re-checks whether Save should be enabled.
        /// </summary>
        private void page_onMoveExtension(object sender, string category, string extension)
        {
            foreach (ICategoryInfo cat in categories)
            {
                if (cat.Name == category)
                {
                    cat.Extensions.Remove(extension);
                    break;
                }
            }
            CategoryChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the Name of the first category that already lists the extension. An empty string
        /// means no category holds it.
        /// </summary>
        private string page_onAddExtension(object sender, string name)
        {
            foreach (ICategoryInfo cat in categories)
            {
                if (cat.Extensions.Contains(name))
                {
                    return cat.Name;
                }
            }
            return "";
        }

        private void saveChangesButton_Click(object sender, EventArgs e)
        {
            result = DialogResult.OK;
            StoreChanges();
            Close();
        }

        private void StoreChanges()
        {
            MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.Categories = categories;
        }

        /// <summary>
        /// Needs a selected list item, because SelectedItem is dereferenced. The category is found
        /// by converting the display text to its key, and both its list entry and its page are
        /// dropped.
        /// </summary>
        private void removeCategoryLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string key =
                MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.GetCategoryNameKey(
                    categoriesList.SelectedItem.ToString());
            ICategoryInfo itemRemoved = null;
            foreach (ICategoryInfo cat in categories)
            {
                if (cat.Name == key)
                {
                    itemRemoved = cat;
                    break;
                }
            }

            if (itemRemoved != null)
            {
                categories.Remove(itemRemoved);
                pages.Remove(itemRemoved);
            }

            categoriesList.Items.RemoveAt(categoriesList.SelectedIndex);
            CategoryChanged(this, EventArgs.Empty);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void RenameCategoryLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The rename page is seeded with the currently displayed name of the selected entry.
            AddCategoryPage addPage = new AddCategoryPage((string) categoriesList.Items[categoriesList.SelectedIndex]);
            pagePanel.Controls.Clear();
            pagePanel.Controls.Add(addPage);
            addPage.onCategoryNameValidate += addPage_onCategoryNameValidate;
            addPage.onCategoryRename += addPage_onCategoryRename;
        }

        /// <summary>
        /// `old` is a display name and is converted to a key for the lookup. The category's Name
        /// becomes the raw new name. IndexOf(old) must find the old entry, otherwise indexing at -1
        /// throws.
        /// </summary>
        private void addPage_onCategoryRename(object sender, string name, string old)
        {
            string key = MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.GetCategoryNameKey(old);
            ICategoryInfo itemRenamed = null;
            foreach (ICategoryInfo cat in categories)
            {
                if (cat.Name == key)
                {
                    itemRenamed = cat;
                    cat.Name = name;
                    break;
                }
            }
            pagePanel.Controls.Clear();
            categoriesList.Items[categoriesList.Items.IndexOf(old)] = name;
            // Reselecting runs SelectedIndexChanged, which already shows the page; the page is
            // also added explicitly below.
            categoriesList.SelectedIndex = categoriesList.Items.IndexOf(name);
            if (itemRenamed != null && pages.ContainsKey(itemRenamed))
            {
                CategoryContentsPage categoryContentsPage = pages[itemRenamed];
                pagePanel.Controls.Add(categoryContentsPage);
            }
            CategoryChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Overwrites categories in place up to the length of the default list, appends any extra
        /// defaults, then trims the surplus from the end. Example: with 7 current and 5 defaults,
        /// entries 0–4 are overwritten and RemoveAt(5) runs twice. With 3 current and 5 defaults,
        /// entries 0–2 are overwritten and defaults 3 and 4 are appended.
        /// </summary>
        private void resetLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            List<ICategoryInfo> defaultCategories =
                MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.DefaultCategories;
            for (int i = 0; i < defaultCategories.Count; i++)
            {
                if (i < categories.Count)
                {
                    categories[i].Name = defaultCategories[i].Name;
                    categories[i].Color = defaultCategories[i].Color;
                    categories[i].Extensions = defaultCategories[i].Extensions;
                    categories[i].IsVisible = defaultCategories[i].IsVisible;
                    categories[i].IsCustom = defaultCategories[i].IsCustom;
                }
                else
                {
                    categories.Add(defaultCategories[i]);
                }
            }

            if (categories.Count > defaultCategories.Count)
            {
                while (categories.Count != defaultCategories.Count)
                {
                    categories.RemoveAt(defaultCategories.Count);
                }
            }

            // Pages are rebuilt from scratch, since they were created for the previous names and
            // extensions.
            categoriesList.Items.Clear();
            pages.Clear();
            foreach (CategoryInfo cat in categories)
            {
                categoriesList.Items.Add(
                    MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.GetLocalizedCategoryName(
                                cat.Name));
                CreateCategorySettingPage(cat);
            }

            categoriesList.SelectedIndex = 0;

            CategoryChanged(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a fixed 200-pixel left column with the label, list and three links, and a right
        /// column with the reset link, the page panel and the Save/Cancel buttons. The constructor
        /// later replaces the captions set here with localized text.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel2 = new TableLayoutPanel();
            panel1 = new Panel();
            resetLabel = new SmartLinkLabel();
            pagePanel = new Panel();
            tableLayoutPanel3 = new TableLayoutPanel();
            saveChangesButton = new Button();
            cancelButton = new Button();
            tableLayoutPanel4 = new TableLayoutPanel();
            panel2 = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            CategoriesLabel = new Label();
            categoriesList = new ListBox();
            removeCategoryLink = new SmartLinkLabel();
            RenameCategoryLink = new SmartLinkLabel();
            addCategoryLink = new SmartLinkLabel();
            tableLayoutPanel2.SuspendLayout();
            panel1.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            panel2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(panel1, 0, 0);
            tableLayoutPanel2.Controls.Add(pagePanel, 0, 1);
            tableLayoutPanel2.Controls.Add(tableLayoutPanel3, 0, 2);
            tableLayoutPanel2.Location = new Point(203, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 3;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.Size = new Size(196, 413);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // panel1
            // 
            panel1.AutoSize = true;
            panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel1.Controls.Add(resetLabel);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new Size(196, 25);
            panel1.TabIndex = 0;
            // 
            // resetLabel
            // 
            resetLabel.Action = null;
            resetLabel.ApplyDialogStyle = true;
            resetLabel.AutoSize = true;
            resetLabel.LinkBehavior = LinkBehavior.HoverUnderline;
            resetLabel.Location = new Point(3, 5);
            resetLabel.Margin = new Padding(3);
            resetLabel.Name = "resetLabel";
            resetLabel.Size = new Size(165, 17);
            resetLabel.TabIndex = 4;
            resetLabel.TabStop = true;
            resetLabel.Text = "Reset to Default Settings";
            resetLabel.LinkClicked += resetLabel_LinkClicked;
            // 
            // pagePanel
            // 
            pagePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pagePanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pagePanel.Location = new Point(0, 27);
            pagePanel.Margin = new Padding(0);
            pagePanel.Name = "pagePanel";
            pagePanel.Size = new Size(196, 350);
            pagePanel.TabIndex = 0;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.Controls.Add(saveChangesButton, 0, 0);
            tableLayoutPanel3.Controls.Add(cancelButton, 1, 0);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new Point(3, 380);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Size = new Size(190, 30);
            tableLayoutPanel3.TabIndex = 0;
            // 
            // saveChangesButton
            // 
            saveChangesButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            saveChangesButton.AutoSize = true;
            saveChangesButton.Location = new Point(24, 4);
            saveChangesButton.Name = "saveChangesButton";
            saveChangesButton.Size = new Size(97, 23);
            saveChangesButton.TabIndex = 98;
            saveChangesButton.Text = "Save Changes";
            saveChangesButton.UseVisualStyleBackColor = true;
            saveChangesButton.Click += saveChangesButton_Click;
            // 
            // cancelButton
            // 
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.AutoSize = true;
            cancelButton.Location = new Point(127, 4);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(60, 23);
            cancelButton.TabIndex = 99;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += cancelButton_Click;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            tableLayoutPanel4.AutoSize = true;
            tableLayoutPanel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel4.Controls.Add(panel2, 0, 0);
            tableLayoutPanel4.Controls.Add(tableLayoutPanel2, 1, 0);
            tableLayoutPanel4.Location = new Point(3, 3);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 1;
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.Size = new Size(402, 419);
            tableLayoutPanel4.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.AutoSize = true;
            panel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel2.Controls.Add(tableLayoutPanel1);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 0);
            panel2.Margin = new Padding(0);
            panel2.Name = "panel2";
            panel2.Size = new Size(200, 419);
            panel2.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = AnchorStyles.Top;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(CategoriesLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(categoriesList, 0, 1);
            tableLayoutPanel1.Controls.Add(removeCategoryLink, 0, 2);
            tableLayoutPanel1.Controls.Add(RenameCategoryLink, 0, 3);
            tableLayoutPanel1.Controls.Add(addCategoryLink, 0, 4);
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 5;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.Size = new Size(194, 416);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // CategoriesLabel
            // 
            CategoriesLabel.Anchor = AnchorStyles.Left;
            CategoriesLabel.AutoSize = true;
            CategoriesLabel.Location = new Point(3, 8);
            CategoriesLabel.Margin = new Padding(3);
            CategoriesLabel.Name = "CategoriesLabel";
            CategoriesLabel.Size = new Size(115, 13);
            CategoriesLabel.TabIndex = 0;
            CategoriesLabel.Text = "Choose a file category:";
            // 
            // categoriesList
            // 
            categoriesList.Dock = DockStyle.Fill;
            categoriesList.FormattingEnabled = true;
            categoriesList.Location = new Point(3, 33);
            categoriesList.Name = "categoriesList";
            categoriesList.Size = new Size(188, 303);
            categoriesList.TabIndex = 0;
            categoriesList.SelectedIndexChanged += categoriesList_SelectedIndexChanged;
            // 
            // removeCategoryLink
            // 
            removeCategoryLink.Action = null;
            removeCategoryLink.Anchor = AnchorStyles.Left;
            removeCategoryLink.ApplyDialogStyle = true;
            removeCategoryLink.AutoSize = true;
            removeCategoryLink.LinkBehavior = LinkBehavior.HoverUnderline;
            removeCategoryLink.Location = new Point(3, 345);
            removeCategoryLink.Name = "removeCategoryLink";
            removeCategoryLink.Size = new Size(180, 17);
            removeCategoryLink.TabIndex = 1;
            removeCategoryLink.TabStop = true;
            removeCategoryLink.Text = "Remove Selected Category";
            removeCategoryLink.LinkClicked += removeCategoryLink_LinkClicked;
            // 
            // RenameCategoryLink
            // 
            RenameCategoryLink.Action = null;
            RenameCategoryLink.Anchor = AnchorStyles.Left;
            RenameCategoryLink.ApplyDialogStyle = true;
            RenameCategoryLink.AutoSize = true;
            RenameCategoryLink.LinkBehavior = LinkBehavior.HoverUnderline;
            RenameCategoryLink.Location = new Point(3, 370);
            RenameCategoryLink.Name = "RenameCategoryLink";
            RenameCategoryLink.Size = new Size(181, 17);
            RenameCategoryLink.TabIndex = 2;
            RenameCategoryLink.TabStop = true;
            RenameCategoryLink.Text = "Rename Selected Category";
            RenameCategoryLink.LinkClicked += RenameCategoryLink_LinkClicked;
            // 
            // addCategoryLink
            // 
            addCategoryLink.Action = null;
            addCategoryLink.Anchor = AnchorStyles.Left;
            addCategoryLink.ApplyDialogStyle = true;
            addCategoryLink.AutoSize = true;
            addCategoryLink.LinkBehavior = LinkBehavior.HoverUnderline;
            addCategoryLink.Location = new Point(3, 395);
            addCategoryLink.Name = "addCategoryLink";
            addCategoryLink.Size = new Size(125, 17);
            addCategoryLink.TabIndex = 3;
            addCategoryLink.TabStop = true;
            addCategoryLink.Text = "Add New Category";
            addCategoryLink.LinkClicked += addCategoryLink_LinkClicked;
            // 
            // CustomizePieDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(416, 429);
            Controls.Add(tableLayoutPanel4);
            MaximizeBox = false;
            Name = "CustomizePieDialog";
            ShowIcon = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Modify View";
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            panel2.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
