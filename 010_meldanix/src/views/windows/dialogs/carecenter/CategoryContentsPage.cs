/*
 * A user control that edits one category's file-extension list, its colour and whether it shows on
 * the chart. Each edit writes straight into the ICategoryInfo given to the second constructor and
 * then raises OnChange. Adding an extension first normalises the typed text. It then asks the
 * onAddExtension subscriber which other category owns that extension, if any. If one does, the
 * user is asked, and onMoveExtension is called before the extension is added here. The
 * parameterless constructor only builds and localises the controls, while every handler reads
 * category, which only the second constructor sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using PelviMex.DataStore;
using PelviMex.View;
using meldanix.models.properties;
using meldanix.controllers;
using meldanix.views.custom.controls;

namespace meldanix.views.windows.dialogs.carecenter
{
    public class CategoryContentsPage : UserControl
    {
        
        /// <summary>
        /// One dialog instance is shared by every colour pick on this page.
        /// </summary>
        private readonly ColorDialog colorPicker;
        /// <summary>
        /// Backing delegate for onAddExtension; the subscriber returns the name of the category
        /// that already owns an extension, or an empty string when none does.
        /// </summary>
        private PieSettingValidateExtensionEventHandler onAddExtensionHandler;
        private PieSettingMoveExtensionEventHandler onMoveExtensionHandler;
        /// <summary>
        /// Raised after each edit so the owner can react, for example by redrawing or marking
        /// settings dirty.
        /// </summary>
        public EventHandler OnChange;
        /// <summary>
        /// Readonly and set only by the ICategoryInfo constructor, and all edits are applied to it
        /// directly rather than to a copy kept here.
        /// </summary>
        private readonly ICategoryInfo category;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox extensionName;
        private Button addButton;
        private ToolTip extensionTip;
        private ListBox extensionsList;
        private Button colorButton;
        private Button removeButton;
        private Label extensionsLabel;
        private SmartCheckBox showOnChart;

        public CategoryContentsPage()
        {
            InitializeComponent();

            colorPicker = new ColorDialog();

            // Both buttons start disabled: TextChanged validation enables add, and a list
            // selection enables remove.
            addButton.Enabled = false;
            removeButton.Enabled = false;

            extensionsLabel.Text = MeldanixLocalization.GetString("drivespace.settings.label.extensions");
            addButton.Text = MeldanixLocalization.GetString("drivespace.settings.button.add");
            removeButton.Text = MeldanixLocalization.GetString("drivespace.settings.button.remove");
            extensionName.Text = MeldanixLocalization.GetString("drivespace.settings.extension.text");

            showOnChart.Text = MeldanixLocalization.GetString("drivespace.setting.check.showOnGraph");

            // This is subscribed after the placeholder text is assigned above, so that assignment
            // does not run validation, which reads category while it is still unset.
            extensionName.TextChanged += extensionName_TextChanged;
        }

        public CategoryContentsPage(ICategoryInfo category) : this()
        {
            this.category = category;
            extensionsList.Items.Clear();
            // Three-argument FromArgb gives an opaque colour from the category's red, green and
            // blue parts.
            colorButton.BackColor = System.Drawing.Color.FromArgb(category.Color.Red, category.Color.Green, category.Color.Blue);

            // The chained assignment gives all six properties the value of category.IsCustom, so
            // built-in categories show only the checkbox and a disabled colour button.
            extensionsList.Visible = removeButton.Visible = extensionName.Visible = addButton.Visible = colorButton.Enabled = extensionsLabel.Visible = category.IsCustom;
            showOnChart.Visible = true;
            showOnChart.Checked = category.IsVisible;

            if (category.IsCustom)
            {
                extensionsList.Items.AddRange(category.Extensions.ToArray());

                extensionName.ForeColor = System.Drawing.SystemColors.GrayText;
                // meant for reseting the default text value
                extensionName.Tag = "false";
            }
        }

        private void colorButton_Click(object sender, EventArgs e)
        {
            if (colorPicker.ShowDialog() == DialogResult.OK)
            {
                colorButton.BackColor = colorPicker.Color;
                // The chosen colour is written back in the category's own colour type, dropping
                // alpha.
                category.Color = new PelviMex.View.Color(colorPicker.Color.R, colorPicker.Color.G, colorPicker.Color.B);
                
                if (OnChange != null)
                    OnChange(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Validates on each keystroke: typing "*.txt" becomes "*.TXT", is trimmed to "TXT" and
        /// checked as ".TXT" against this category's list.
        /// </summary>
        private void extensionName_TextChanged(object sender, EventArgs e)
        {
            // Any text change, including clearing after an add, switches the text from placeholder
            // grey to normal.
            extensionName.ForeColor = System.Drawing.SystemColors.WindowText;

            string textToAddOrRemove = extensionName.Text.ToUpperInvariant();

            // Check whether the text-box is empty or already has the proposting extension 
            if (string.IsNullOrEmpty(textToAddOrRemove.Trim()))
            {
                addButton.Enabled = false;

                extensionTip.SetToolTip(extensionName, MeldanixLocalization.GetString("drivespace.settings.tip.newextension"));
            }
            else if (category.Extensions.Contains("." + textToAddOrRemove.Trim(new char[] { '*', '.', ' ' })))
            {
                // The duplicate case turns the box pink, and the empty branch above leaves
                // BackColor as it is, so the pink stays until a new valid extension is typed.
                addButton.Enabled = false;

                extensionTip.SetToolTip(extensionName, MeldanixLocalization.GetString("drivespace.settings.tip.extensionexists"));

                extensionName.BackColor = System.Drawing.Color.Pink;
            }
            else
            {
                addButton.Enabled = true;

                extensionTip.RemoveAll();

                extensionName.BackColor = System.Drawing.SystemColors.Window;
            }

            if (OnChange != null)
                OnChange(this, EventArgs.Empty);
        }

        private void extensionName_Click(object sender, EventArgs e)
        {
            // Only the "false" tag clears the box, and it is then set to "true" so later clicks
            // keep what the user typed.
            string extensionNameTag = extensionName.Tag as string;
            if (extensionNameTag != null && extensionNameTag.Equals("false"))
            {
                extensionName.ForeColor = System.Drawing.SystemColors.WindowText;
                // Clearing the text fires TextChanged, which disables the add button again.
                extensionName.Text = "";
                extensionName.Tag = "true";
            }
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            addNewExtensionToList();
        }

        /// <summary>
        /// Shared by the add button and the Enter key, so both paths normalise, check ownership and
        /// move extensions the same way.
        /// </summary>
        private void addNewExtensionToList()
        {
            // Get the text in Upper Invariant
            string newExtensionName = extensionName.Text.ToUpperInvariant();

            // trim any space, * or .
            newExtensionName = newExtensionName.Trim(new char[] { '*', '.', ' ' });

            // add a dot and make sure it is the only dot
            newExtensionName = "." + newExtensionName;

            // Empty means "owned by no other category", which is also the result when nobody
            // subscribed to onAddExtension.
            string oldCategory = "";
            // Check whether the given extension does exist in another category,
            if (onAddExtensionHandler != null)
            {
                // get the oldCategory which the ectension belongs to
                oldCategory = onAddExtensionHandler(this, newExtensionName);
            }

            // If there is no such extension in other categories
            if (String.IsNullOrEmpty(oldCategory))
            {
                // Add the extension into this category
                category.Extensions.Add(newExtensionName);

                // Add the extension into this UI
                extensionsList.Items.Add(newExtensionName);
                // clear the UI text box
                extensionName.Text = "";
            }
            else
            {
                // The localised message carries a {category} placeholder that is replaced with the
                // owning category's name.
                string messageText = MeldanixLocalization.GetString("drivespace.settings.tip.moveextension");
                messageText = messageText.Replace("{category}", oldCategory);
                // On NO, or with no move subscriber, the extension is not added, but the text box
                // is still cleared below.
                MELDANIXMessageBoxReturn messageResponse = MainController.Instance.ViewController.ShowMessageBox(messageText,
                    MeldanixLocalization.GetString("title"),
                    MELDANIXMessageBoxOption.YES_NO);

                // Move the extension from the old category if user chooses "YES"
                if (messageResponse == MELDANIXMessageBoxReturn.YES && onMoveExtensionHandler != null)
                {
                    // to move the extension from the old category
                    onMoveExtensionHandler(this, oldCategory, newExtensionName);

                    // Add the extension into this category
                    category.Extensions.Add(newExtensionName);
                    // Add the extension into this UI
                    extensionsList.Items.Add(newExtensionName);
                }

                // clear the UI text box
                extensionName.Text = "";
            }

            // Raised even when the user declined the move.
            if (OnChange != null)
                OnChange(this, EventArgs.Empty);
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // This relies on a selection existing, since removeButton is enabled only while
            // SelectedIndex is not -1, and the item is removed from the category by value before
            // it is removed from the list by index.
            category.Extensions.Remove((string)extensionsList.Items[extensionsList.SelectedIndex]);
            extensionsList.Items.RemoveAt(extensionsList.SelectedIndex);

            if (OnChange != null)
                OnChange(this, EventArgs.Empty);
        }

        private void extensionsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Disables remove whenever the selection is lost, for example after the selected item
            // is removed.
            removeButton.Enabled = extensionsList.SelectedIndex != -1;
        }

        private void extensionName_KeyDown(object sender, KeyEventArgs e)
        {
            // Gating on addButton.Enabled makes Enter obey the same validation as the button.
            if (e.KeyCode == Keys.Enter && addButton.Enabled)
            {
                addNewExtensionToList();
            }
        }

        private void showOnChart_CheckedChanged(object sender, EventArgs e)
        {
            // if there is a category which is hidden,
            // allow the user to show it on second run.
            category.IsVisible = showOnChart.Checked;

            // Raised for every checkbox change, including the initial Checked assignment in the
            // constructor once category is set.
            if (OnChange != null)
                OnChange(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip created with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The texts set here are replaced by localised strings in the constructor, while the
        /// "false" tag set here also puts the parameterless page into placeholder mode.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CategoryContentsPage));
            tableLayoutPanel1 = new TableLayoutPanel();
            removeButton = new Button();
            colorButton = new Button();
            extensionName = new TextBox();
            addButton = new Button();
            extensionsList = new ListBox();
            extensionsLabel = new Label();
            showOnChart = new SmartCheckBox();
            extensionTip = new ToolTip(components);
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 121F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(removeButton, 1, 2);
            tableLayoutPanel1.Controls.Add(colorButton, 1, 3);
            tableLayoutPanel1.Controls.Add(extensionName, 0, 0);
            tableLayoutPanel1.Controls.Add(addButton, 1, 0);
            tableLayoutPanel1.Controls.Add(extensionsList, 0, 2);
            tableLayoutPanel1.Controls.Add(extensionsLabel, 0, 1);
            tableLayoutPanel1.Controls.Add(showOnChart, 0, 4);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Margin = new Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 5;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(196, 328);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // removeButton
            // 
            removeButton.Location = new System.Drawing.Point(121, 54);
            removeButton.Margin = new Padding(0, 3, 0, 0);
            removeButton.Name = "removeButton";
            removeButton.Size = new System.Drawing.Size(75, 23);
            removeButton.TabIndex = 13;
            removeButton.Text = "Remove Extension";
            removeButton.UseVisualStyleBackColor = true;
            removeButton.Click += removeButton_Click;
            // 
            // colorButton
            // 
            colorButton.Anchor = AnchorStyles.None;
            colorButton.BackColor = System.Drawing.Color.PeachPuff;
            colorButton.Image = (System.Drawing.Image)resources.GetObject("colorButton.Image");
            colorButton.Location = new System.Drawing.Point(133, 166);
            colorButton.Name = "colorButton";
            colorButton.Size = new System.Drawing.Size(50, 50);
            colorButton.TabIndex = 14;
            colorButton.UseVisualStyleBackColor = false;
            colorButton.Click += colorButton_Click;
            // 
            // extensionName
            // 
            extensionName.Dock = DockStyle.Fill;
            extensionName.ForeColor = System.Drawing.SystemColors.GrayText;
            extensionName.Location = new System.Drawing.Point(3, 3);
            extensionName.Name = "extensionName";
            extensionName.Size = new System.Drawing.Size(115, 20);
            extensionName.TabIndex = 10;
            extensionName.Tag = "false";
            extensionName.Text = "New Extension";
            extensionName.Click += extensionName_Click;
            extensionName.KeyDown += extensionName_KeyDown;
            // 
            // addButton
            // 
            addButton.Anchor = AnchorStyles.Left;
            addButton.Location = new System.Drawing.Point(121, 1);
            addButton.Margin = new Padding(0);
            addButton.Name = "addButton";
            addButton.Size = new System.Drawing.Size(75, 23);
            addButton.TabIndex = 11;
            addButton.Text = "Add Extension";
            addButton.UseVisualStyleBackColor = true;
            addButton.Click += addButton_Click;
            // 
            // extensionsList
            // 
            extensionsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            extensionsList.FormattingEnabled = true;
            extensionsList.Location = new System.Drawing.Point(3, 54);
            extensionsList.Margin = new Padding(3, 3, 3, 0);
            extensionsList.Name = "extensionsList";
            tableLayoutPanel1.SetRowSpan(extensionsList, 2);
            extensionsList.Size = new System.Drawing.Size(115, 251);
            extensionsList.TabIndex = 12;
            extensionsList.SelectedIndexChanged += extensionsList_SelectedIndexChanged;
            // 
            // extensionsLabel
            // 
            extensionsLabel.Anchor = AnchorStyles.Left;
            extensionsLabel.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(extensionsLabel, 2);
            extensionsLabel.Location = new System.Drawing.Point(3, 35);
            extensionsLabel.Margin = new Padding(3, 9, 3, 3);
            extensionsLabel.Name = "extensionsLabel";
            extensionsLabel.Size = new System.Drawing.Size(119, 13);
            extensionsLabel.TabIndex = 0;
            extensionsLabel.Text = "Choose a file extension:";
            // 
            // showOnChart
            // 
            showOnChart.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            showOnChart.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(showOnChart, 2);
            showOnChart.Location = new System.Drawing.Point(3, 308);
            showOnChart.Name = "showOnChart";
            showOnChart.Oversized = false;
            showOnChart.Padding = new Padding(0, 0, 10, 0);
            showOnChart.Size = new System.Drawing.Size(190, 17);
            showOnChart.TabIndex = 15;
            showOnChart.Text = "Show on chart";
            showOnChart.UseVisualStyleBackColor = true;
            showOnChart.CheckedChanged += showOnChart_CheckedChanged;
            // 
            // extensionTip
            // 
            extensionTip.AutoPopDelay = 5000;
            extensionTip.InitialDelay = 500;
            extensionTip.ReshowDelay = 10;
            extensionTip.ShowAlways = true;
            // 
            // CategoryContentsPage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(tableLayoutPanel1);
            Name = "CategoryContentsPage";
            Size = new System.Drawing.Size(196, 328);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        public event PieSettingValidateExtensionEventHandler onAddExtension
        {
            // Synchronized locks on the instance, so concurrent subscribe and unsubscribe calls do
            // not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                onAddExtensionHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                onAddExtensionHandler -= value;
            }
        }
        /// <summary>
        /// Returns the owning category's name for an extension given in normalised ".EXT" form.
        /// </summary>
        public delegate string PieSettingValidateExtensionEventHandler(Object sender, string name);

        public event PieSettingMoveExtensionEventHandler onMoveExtension
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                onMoveExtensionHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                onMoveExtensionHandler -= value;
            }
        }
        /// <summary>
        /// Receives the category name returned by the validate handler and the normalised extension
        /// to move out of it.
        /// </summary>
        public delegate void PieSettingMoveExtensionEventHandler(object sender, string category, string extension);
    }
}
