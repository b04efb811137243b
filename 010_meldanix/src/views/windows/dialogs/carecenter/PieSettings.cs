using meldanix.models.piesetting;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.windows.dialogs.carecenter
{
    /// <summary>
    /// Lists each pie category as a row of doubleBufferedTableLayoutPanel1 (name, extensions,
    /// colour button), with the header in row 0 and an empty entry row last for adding a category.
    /// OK rebuilds DiskHelper.dset.store from the rows and saves it.
    /// </summary>
    public class PieSettings : Form
    {
        #region variables

        /// <summary>
        /// Raised on OK only when colours changed and onPieCategoryUpdate was not raised.
        /// </summary>
        public event PieSettingSaveEventHandler onPieSettingUpdate;
        /// <summary>
        /// Raised on OK when a text box was edited and ValidateInput reported an update; takes
        /// precedence over onPieSettingUpdate.
        /// </summary>
        public event PieSettingSaveEventHandler onPieCategoryUpdate;
        /// <summary>
        /// Set by the OK and Cancel handlers; the form's own DialogResult property is not used for
        /// this.
        /// </summary>
        public DialogResult result;
        Dictionary<string, string> extCategories = new Dictionary<string, string>();

        #endregion

        #region constructor, destructor

        public PieSettings()
        {
            this.InitializeComponent();

            // Must run after InitializeComponent, because it replaces the designer's placeholder
            // texts such as "sliceName" and "ok".
            this.InitializeDetails();

            // Fill default input in tableLayoutPanel
            this.FillDefaultInput();

            // Imposta la stessa icona dell'applicazione
            this.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            this.RightToLeft = (meldanix.models.properties.MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft);
            this.RightToLeftLayout = meldanix.models.properties.MeldanixLocalization.IsRTLLanguage;

            // Stays disabled until tbExt_TextChanged or colorButton_Click enables it.
            this.okButton.Enabled = false;
        }


        private void InitializeDetails()
        {
            this.Text = "Modify View";
            this.sliceExtHeader.Text = "Extensions";
            this.sliceExtHeader.SmartFont = new SmartFont(SmartFontStyle.Bold);
            this.sliceNameHeader.SmartFont = new SmartFont(SmartFontStyle.Bold);
            this.sliceNameHeader.Text = "Name";
            this.sliceColor.SmartFont = new SmartFont(SmartFontStyle.Bold);
            this.sliceColor.Text = "Color";
            this.okButton.Text = "OK";
            this.cancelButton.Text = "Cancel";
        }

        #endregion

        #region method

        /// <summary>
        /// Rebuilds the pie settings from the input rows
        /// </summary>
        private bool ValidateInput()
        {
            // Becomes true when a row had a flagged edit, a row's name was blanked, or the entry
            // row added a category.
            bool updated = false;

            // Names as they were when the rows were filled, and as the rows hold them now, in row
            // order.
            List<string> oldNames = new List<string>();
            foreach (meldanix.models.piesetting.pieSetting old in meldanix.apps.diskutilityapp.DiskHelper.dset.store)
            {
                oldNames.Add(old.Category);
            }
            List<string> names = new List<string>();
            for (uint r = 1; r < doubleBufferedTableLayoutPanel1.RowCount - 1; r++)
            {
                names.Add(doubleBufferedTableLayoutPanel1.Controls.Find("sliceName_" + r, false)[0].Text);
            }

            // Old dSet can be clear
            meldanix.apps.diskutilityapp.DiskHelper.dset.store.Clear();

            this.extCategories.Clear();

            // Create a new list
            for (uint r = 1; r < doubleBufferedTableLayoutPanel1.RowCount - 1; r++)
            {
                // Only the data rows are visited: row 0 holds the headers and the last row holds
                // the unsuffixed entry controls. With 3 categories RowCount is 5, so r runs 1 to
                // 3. The suffix must equal the row index given in FillDefaultInput, or Find
                // returns no match and [0] throws.
                TextBox tbName = (TextBox)doubleBufferedTableLayoutPanel1.Controls.Find("sliceName_" + r, false)[0];
                TextBox tbExt = (TextBox)doubleBufferedTableLayoutPanel1.Controls.Find("sliceExt_" + r, false)[0];
                SmartButton btn = (SmartButton)doubleBufferedTableLayoutPanel1.Controls.Find("sliceColor_" + r, false)[0];

                // A row with an empty name is left out of the rebuilt store, which removes that
                // category.
                if (!string.IsNullOrEmpty(tbName.Text))
                {
                    // The store was cleared before the loop, so at this point it holds only the
                    // rows already processed. A renamed row keeps its new name only when no other
                    // row holds that name, so the category that has it is not the one renamed back.
                    if (meldanix.apps.diskutilityapp.DiskHelper.dset.Search(tbName.Text) == null &&
                        (tbName.Text == oldNames[(int)r - 1] || names.IndexOf(tbName.Text) == names.LastIndexOf(tbName.Text)))
                    {
                        // A read-only name marks a built-in category, so the custom flag is the
                        // inverse of ReadOnly.
                        meldanix.models.piesetting.pieSetting newPie = new meldanix.models.piesetting.pieSetting(tbName.Text, tbExt.Text, btn.BackColor.ToArgb(), !tbName.ReadOnly);

                        meldanix.apps.diskutilityapp.DiskHelper.dset.store.Add(newPie);

                        bool? catChanged = tbName.Tag as bool?;
                        bool? extChanged = tbExt.Tag as bool?;                        

                        // Tag is null until tbExt_TextChanged sets it, and "as bool?" gives null
                        // then. The test passes only when Tag is true (&& binds tighter than ||).
                        if (catChanged.GetValueOrDefault() && catChanged.HasValue || extChanged.GetValueOrDefault() && extChanged.HasValue)
                        {
                            updated = true;

                            // Cleared so the same edit is not reported again on a later save.
                            tbName.Tag = false;
                            tbExt.Tag = false;
                        }
                    }
                    else
                    {
                        // Rows are 1-based and Categories is 0-based: row 1 maps to Categories[0].
                        int value = (int)r - 1;

                        // Rows beyond the built-in list get back the name they had when the
                        // dialog opened.
                        if (value < meldanix.apps.diskutilityapp.DiskHelper.Categories.Length || value < oldNames.Count)
                        {
                            tbName.Text = value < meldanix.apps.diskutilityapp.DiskHelper.Categories.Length ? meldanix.apps.diskutilityapp.DiskHelper.Categories[value] : oldNames[value];
                            tbName.Tag = false;
                            tbExt.Tag = false;

                            meldanix.models.piesetting.pieSetting newPie = new meldanix.models.piesetting.pieSetting(tbName.Text, tbExt.Text, btn.BackColor.ToArgb(), !tbName.ReadOnly);

                            meldanix.apps.diskutilityapp.DiskHelper.dset.store.Add(newPie);
                        }

                        // Shown once for every duplicate row, which keeps its old name.
                        MeldanixMessageBox.Show("Could not change category's name - there is another category with that name.", meldanix.models.properties.MeldanixLocalization.GetString("title"), MessageBoxButtons.OK);
                    }
                }
                else
                {
                    updated = true;
                }
            }

            // The entry row always creates a custom category, and adding it counts as an update
            // even without a flagged edit.
            if (!string.IsNullOrEmpty(this.sliceName.Text))
            {
                if (meldanix.apps.diskutilityapp.DiskHelper.dset.Search(this.sliceName.Text) == null)
                {
                    meldanix.models.piesetting.pieSetting newPie = new meldanix.models.piesetting.pieSetting(this.sliceName.Text, this.sliceExt.Text, this.colorButton.BackColor.ToArgb(), true);

                    meldanix.apps.diskutilityapp.DiskHelper.dset.store.Add(newPie);

                    updated = true;

                    this.sliceName.Tag = false;
                    this.sliceExt.Tag = false;
                }
                else
                {
                    MeldanixMessageBox.Show(meldanix.models.properties.MeldanixLocalization.GetString("DiskUtilityPage.duplicate.category.message"), meldanix.models.properties.MeldanixLocalization.GetString("title"), MessageBoxButtons.OK);
                }
            }

            return updated;
        }

        /// <summary>
        /// Row indices start at 1 and the control suffixes are built from them. ValidateInput looks
        /// the controls up by the same names.
        /// </summary>
        private void FillDefaultInput()
        {
            foreach (meldanix.models.piesetting.pieSetting user in meldanix.apps.diskutilityapp.DiskHelper.dset.store)
            {
                // Add New Row and Style
                RowStyle rowStyle = new RowStyle(System.Windows.Forms.SizeType.AutoSize, 30F);
                this.doubleBufferedTableLayoutPanel1.RowStyles.Add(rowStyle);
                // Incremented before the controls are named, so RowCount - 1 is this new row's
                // index.
                this.doubleBufferedTableLayoutPanel1.RowCount += 1;

                // Populate New Row
                // Categoria
                TextBox tbName = new TextBox();
                tbName.Anchor = AnchorStyles.None;
                tbName.Size = new System.Drawing.Size(100, 20);
                tbName.Name = "sliceName_" + (this.doubleBufferedTableLayoutPanel1.RowCount - 1);
                tbName.Text = user.Category;
                tbName.ReadOnly = !user.IsCustom;
                tbName.TabStop = user.IsCustom;
                // The handler is attached after Text is set, so filling the row does not mark it
                // as changed.
                tbName.TextChanged += new EventHandler(tbExt_TextChanged);

                this.doubleBufferedTableLayoutPanel1.Controls.Add(tbName, 0, this.doubleBufferedTableLayoutPanel1.RowCount - 1);

                // Estensioni
                TextBox tbExt = new TextBox();
                tbExt.Anchor = AnchorStyles.None;                
                tbExt.Size = new System.Drawing.Size(290, 20);
                tbExt.Name = "sliceExt_" + (this.doubleBufferedTableLayoutPanel1.RowCount - 1);
                foreach (string ext in user.Extensions)
                {
                    tbExt.Text += ext;
                    tbExt.Text += "|";
                }
                // Joins the extensions with '|' and drops the trailing separator: "a","b" gives
                // "a|b", and an empty list gives "".
                tbExt.Text = tbExt.Text.TrimEnd(new char[] { '|' });
                tbExt.TextChanged += new EventHandler(tbExt_TextChanged);

                this.doubleBufferedTableLayoutPanel1.Controls.Add(tbExt, 1, this.doubleBufferedTableLayoutPanel1.RowCount - 1);

                // Colori
                SmartButton newbtn = new SmartButton();
                newbtn.Anchor = AnchorStyles.None;
                newbtn.ApplyDialogStyle = true;
                newbtn.Size = new System.Drawing.Size(30, 25);
                newbtn.UseVisualStyleBackColor = true;
                newbtn.Name = "sliceColor_" + (this.doubleBufferedTableLayoutPanel1.RowCount - 1);
                // Reverses the ToArgb conversion done in ValidateInput.
                newbtn.BackColor = Color.FromArgb(user.SliceColor);
                newbtn.Image = meldanix.models.properties.ImageManagerBase<Image, meldanix.models.properties.ImageManagerFactory>.GetImage16("data");
                newbtn.Click += new EventHandler(this.colorButton_Click);

                this.doubleBufferedTableLayoutPanel1.Controls.Add(newbtn, 2, this.doubleBufferedTableLayoutPanel1.RowCount - 1);
            }

            #region Empty Last Row

            RowStyle lastRowStyle = new RowStyle(System.Windows.Forms.SizeType.AutoSize, 30F);
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(lastRowStyle);
            this.doubleBufferedTableLayoutPanel1.RowCount += 1;

            // These entry controls are created here, not in InitializeComponent, so they stay null
            // until this method has run.
            this.sliceName = new TextBox();
            this.sliceName.Anchor = AnchorStyles.None;
            this.sliceName.Name = "sliceName";
            this.sliceName.Size = new System.Drawing.Size(100, 20);
            this.sliceName.Text = "";
            this.sliceName.TextChanged += new EventHandler(tbExt_TextChanged);

            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.sliceName, 0, this.doubleBufferedTableLayoutPanel1.RowCount - 1);

            this.sliceExt = new TextBox();
            this.sliceExt.Anchor = AnchorStyles.None;
            this.sliceExt.Name = "sliceExt";
            this.sliceExt.Size = new System.Drawing.Size(290, 20);
            this.sliceExt.TextChanged += new EventHandler(tbExt_TextChanged);

            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.sliceExt, 1, this.doubleBufferedTableLayoutPanel1.RowCount - 1);

            this.colorButton = new SmartButton();
            this.colorButton.Anchor = AnchorStyles.None;
            this.colorButton.ApplyDialogStyle = true;
            this.colorButton.Name = "colorButton";
            this.colorButton.Size = new System.Drawing.Size(30, 25);
            this.colorButton.UseVisualStyleBackColor = true;
            // Default colour offered for a new category.
            this.colorButton.BackColor = Color.Tan;
            this.colorButton.Image = meldanix.models.properties.ImageManagerBase<Image, meldanix.models.properties.ImageManagerFactory>.GetImage16("data");
            this.colorButton.Click += new EventHandler(this.colorButton_Click);

            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.colorButton, 2, this.doubleBufferedTableLayoutPanel1.RowCount - 1);
            #endregion
        }

        #endregion

        #region event handling

        /// <summary>
        /// Shared by every text box. categoryChanged is never reset here, so this body runs once
        /// per dialog and only the first box edited gets Tag = true.
        /// </summary>
        private void tbExt_TextChanged(object sender, EventArgs e)
        {
            if (!this.categoryChanged)
            {
                this.okButton.Enabled = true;
                this.categoryChanged = true;

                TextBox tbExt = sender as TextBox;
                if (tbExt != null)
                {
                    tbExt.Tag = true;
                }                
            }
        }

        /// <summary>
        /// Shared by every colour button. The single ColorDialog keeps the last colour picked, so
        /// each button opens on it. Picking the button's current colour flags nothing.
        /// </summary>
        private void colorButton_Click(object sender, EventArgs e)
        {            
            if (this.sliceColorDialog.ShowDialog() == DialogResult.OK)
            {
                if (((SmartButton)sender).BackColor == this.sliceColorDialog.Color) 
                { 
                    return; 
                }

                ((SmartButton)sender).BackColor = this.sliceColorDialog.Color;
                this.colorChanged = true;
                this.okButton.Enabled = true;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.result = DialogResult.OK;

            // Validation must come before Save, since it rebuilds the store that Save persists.
            // Save runs even when nothing was updated.
            bool result = this.ValidateInput();

            meldanix.apps.diskutilityapp.DiskHelper.dset.Save();

            // When categories changed but ValidateInput returned false, the colour event can still
            // fire through the else branch.
            if (this.categoryChanged && result != false)
            {
                if (this.onPieCategoryUpdate != null)
                {
                    this.onPieCategoryUpdate(this, EventArgs.Empty);
                }
            }
            else if (this.colorChanged && this.onPieSettingUpdate != null)
            {
                this.onPieSettingUpdate(this, EventArgs.Empty);
            }

            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.result = DialogResult.Cancel;

            this.Close();
        }
        #endregion

        #region delegates
        /// <summary>
        /// Same signature as EventHandler.
        /// </summary>
        public delegate void PieSettingSaveEventHandler(object sender, EventArgs e);
        #endregion

        #region renderer

        IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        ColorDialog sliceColorDialog;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(components);
            this.sliceNameHeader = new meldanix.views.custom.controls.SmartLabel();
            this.sliceExtHeader = new meldanix.views.custom.controls.SmartLabel();
            this.sliceColor = new meldanix.views.custom.controls.SmartLabel();
            this.sliceColorDialog = new ColorDialog();
            this.okButton = new meldanix.views.custom.controls.SmartButton();
            this.cancelButton = new meldanix.views.custom.controls.SmartButton();
            this.doubleBufferedTableLayoutPanel2 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(components);
            this.doubleBufferedTableLayoutPanel3 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(components);
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.doubleBufferedTableLayoutPanel2.SuspendLayout();
            this.doubleBufferedTableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.AutoScroll = true;
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 3;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26.54029F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 73.45971F));
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.sliceNameHeader, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.sliceExtHeader, 1, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.sliceColor, 2, 0);
            this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 1;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(496, 30);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // sliceNameHeader
            // 
            this.sliceNameHeader.ApplyDialogStyle = true;
            this.sliceNameHeader.AutoSize = true;
            this.sliceNameHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sliceNameHeader.Location = new System.Drawing.Point(3, 0);
            this.sliceNameHeader.Name = "sliceNameHeader";
            this.sliceNameHeader.Size = new System.Drawing.Size(110, 30);
            this.sliceNameHeader.TabIndex = 2;
            this.sliceNameHeader.Text = "sliceName";
            this.sliceNameHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sliceNameHeader.TitleStyle = true;
            this.sliceNameHeader.UseMnemonic = false;
            // 
            // sliceExtHeader
            // 
            this.sliceExtHeader.ApplyDialogStyle = true;
            this.sliceExtHeader.AutoSize = true;
            this.sliceExtHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sliceExtHeader.Location = new System.Drawing.Point(119, 0);
            this.sliceExtHeader.Name = "sliceExtHeader";
            this.sliceExtHeader.Size = new System.Drawing.Size(316, 30);
            this.sliceExtHeader.TabIndex = 3;
            this.sliceExtHeader.Text = "sliceExt";
            this.sliceExtHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sliceExtHeader.TitleStyle = true;
            this.sliceExtHeader.UseMnemonic = false;
            // 
            // sliceColor
            // 
            this.sliceColor.ApplyDialogStyle = true;
            this.sliceColor.AutoSize = true;
            this.sliceColor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sliceColor.Location = new System.Drawing.Point(441, 0);
            this.sliceColor.Name = "sliceColor";
            this.sliceColor.Size = new System.Drawing.Size(52, 30);
            this.sliceColor.TabIndex = 4;
            this.sliceColor.Text = "color";
            this.sliceColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sliceColor.TitleStyle = true;
            this.sliceColor.UseMnemonic = false;
            // 
            // sliceColorDialog
            // 
            this.sliceColorDialog.Color = System.Drawing.Color.Orchid;
            // 
            // okButton
            // 
            this.okButton.ApplyDialogStyle = true;
            this.okButton.Location = new System.Drawing.Point(3, 3);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(94, 29);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "ok";
            this.okButton.ToolTipText = "";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.ApplyDialogStyle = true;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(103, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(94, 29);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "cancel";
            this.cancelButton.ToolTipText = "";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // doubleBufferedTableLayoutPanel2
            // 
            this.doubleBufferedTableLayoutPanel2.ColumnCount = 1;
            this.doubleBufferedTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.doubleBufferedTableLayoutPanel3, 0, 1);
            this.doubleBufferedTableLayoutPanel2.Controls.Add(this.doubleBufferedTableLayoutPanel1, 0, 0);
            this.doubleBufferedTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedTableLayoutPanel2.Name = "doubleBufferedTableLayoutPanel2";
            this.doubleBufferedTableLayoutPanel2.RowCount = 2;
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 86.08924F));
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13.91076F));
            this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.doubleBufferedTableLayoutPanel2.Size = new System.Drawing.Size(502, 381);
            this.doubleBufferedTableLayoutPanel2.TabIndex = 3;
            // 
            // doubleBufferedTableLayoutPanel3
            // 
            this.doubleBufferedTableLayoutPanel3.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel3.Controls.Add(this.okButton, 0, 0);
            this.doubleBufferedTableLayoutPanel3.Controls.Add(this.cancelButton, 1, 0);
            this.doubleBufferedTableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.doubleBufferedTableLayoutPanel3.Location = new System.Drawing.Point(299, 331);
            this.doubleBufferedTableLayoutPanel3.Name = "doubleBufferedTableLayoutPanel3";
            this.doubleBufferedTableLayoutPanel3.RowCount = 1;
            this.doubleBufferedTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferedTableLayoutPanel3.Size = new System.Drawing.Size(200, 47);
            this.doubleBufferedTableLayoutPanel3.TabIndex = 4;
            // 
            // PieSettings
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(502, 381);
            this.Controls.Add(this.doubleBufferedTableLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PieSettings";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pie Settings";
            this.TopMost = true;
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.doubleBufferedTableLayoutPanel2.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel2.PerformLayout();
            this.doubleBufferedTableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region view variables

        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private SmartLabel sliceNameHeader;
        private TextBox sliceName;
        private TextBox sliceExt;
        private SmartButton colorButton;
        private bool colorChanged;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel2;
        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel3;
        private SmartButton okButton;
        private SmartButton cancelButton;
        private bool categoryChanged;
        private SmartLabel sliceExtHeader;
        private SmartLabel sliceColor;

        #endregion
    }
}
