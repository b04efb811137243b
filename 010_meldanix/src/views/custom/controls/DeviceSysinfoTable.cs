/*
 * Builds a device information panel with a header row (a 48-pixel icon and the device name) above
 * a two-column table of key and value rows. A caller walks a device tree through OnDevice,
 * OnProperty and their matching exit calls, which move indentLevel up and down. The first device
 * fills the header, while nested devices and properties become new rows indented by depth.
 * propertyTable_CellPaint shades rows in alternating colors. DialogStyle swaps those colors and,
 * through BoldKeys, switches the key labels between bold and regular.
 */
using System.Drawing;
using System.Windows.Forms;
using asapi;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.views.custom.utilities;
using meldanix.views.custom.utilities.DialogStyle;
using meldanix.views.pages.sysinfo;
using System;
using System.ComponentModel;

namespace meldanix.views.custom.controls {
    /// <summary>
    /// DeviceSysinfoTable.cs
    /// This is a supporting class for the Device System Information Table.
    /// </summary>
    public class DeviceSysinfoTable : DoubleBufferedTableLayoutPanel, IDialogStyleSupported, IDeviceInfoTable {

        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DeviceSysinfoTable));
        private bool applyDialogStyle = true;

        /// <summary>
        /// Starts at -1 so that the first OnDevice raises it to 0 and fills the header rather than
        /// adding a row. For example: OnDevice(root) gives 0; OnProperty gives 1, with a 13-pixel
        /// left margin; OnExitProperty returns to 0; OnDevice(child) gives 1 and adds a device row.
        /// </summary>
        private int indentLevel = -1;
        private string icon;

        /// <summary>
        /// Row shading colors read by propertyTable_CellPaint. They start from the normal row
        /// settings and are replaced when DialogStyle changes.
        /// </summary>
        private Color oddColor;
        private Color evenColor;
        private bool dialogStyle;
        /// <summary>
        /// Only tracks the last value given to BoldKeys. The labels are still created bold by
        /// AddProperty and AddTableProperty whatever this holds.
        /// </summary>
        private bool boldKeys;

        private IContainer components;
        private SmartLabel sectionHeader;
        private DoubleBufferedTableLayoutPanel propertyTable;
        private DoubleBufferedTableLayoutPanel headertable;
        private PictureBox iconPicture;

        /// <summary>
        /// Default constructor. silly.
        /// </summary>
        public DeviceSysinfoTable()
            : this("DefaultDeviceName", "widget") {
        }

        /// <summary>
        /// Initializes a new instance of the DeviceSysinfoTable class.
        /// </summary>
        public DeviceSysinfoTable(string deviceName, string iconName) {
            // Must run first, because the DeviceName and IconName setters below write into
            // sectionHeader and iconPicture, which are created here.
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint, true);  // True sets method yourself
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);  // Enable built-in double buffering
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            DeviceName = deviceName;
            IconName = iconName;

            // grab options for even and odd colors
            oddColor = AppSetting.COLOR_TESTROW_BACKCOLOR.ColorValue;
            evenColor = AppSetting.COLOR_TESTROW_BACKCOLOR_ALT.ColorValue;

            // Header font is set after InitializeComponent, so it replaces the designer's default
            // font for the name.
            sectionHeader.SmartFont = new SmartFont(SmartFontSize.Header_3, SmartFontStyle.Bold);
        }

        #region publicproperties

        /// <summary>
        /// Gets or sets the text to be displayed as the device name.
        /// </summary>
        public string DeviceName {
            get {
                // The device name is kept only as the header label's text; there is no separate
                // field.
                return sectionHeader.Text;
            }

            set {
                sectionHeader.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the icon to be displayed next to the device name.
        /// </summary>
        public string IconName {
            get {
                return icon;
            }

            set {
                icon = value;
                // The image is looked up again on every set, so assigning the same name reloads
                // it.
                iconPicture.Image = ImageManager.GetImage48(icon);
            }
        }

        /// <summary>
        /// Adds a key, value pair to the table at the specifed indentation
        /// level.
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">The value</param>
        /// <param name="indentLevel">The indentation level</param>
        public void AddProperty(string key, string value, int indentLevel) {
            // Raises RowCount first, and the new row index is RowCount - 1. The designer starts
            // the table at RowCount 1, so the first property lands in row 1, leaving row 0 empty.
            ++propertyTable.RowCount;
            int newRow = propertyTable.RowCount;

            var keyLable = new SmartLabel();
            // Indents by 10 pixels per level. For example, level 2 gives a 23-pixel left margin.
            keyLable.Margin = new Padding(3 + (indentLevel * 10), 3, 3, 3);
            keyLable.Text = key;

            // The colon separator is added only when there is a value, so a null or empty value
            // leaves a bare heading key.
            if (!string.IsNullOrEmpty(value)) {
                keyLable.Text += ": ";
            }
            // The label fills the key column's width through its left and right anchors, while its
            // height is left to AutoSizeVertical so that long keys wrap.
            keyLable.AutoSize = false;
            keyLable.AutoSizeVertical = true;
            keyLable.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            keyLable.SmartFont = new SmartFont(SmartFontStyle.Bold);
            keyLable.BackColor = Color.Transparent;

            propertyTable.Controls.Add(keyLable, 0, newRow - 1);

            var valueLabel = new SmartLabel();
            valueLabel.AutoSizeVertical = true;
            valueLabel.Padding = new Padding(3, 3, 3, 3);
            valueLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            valueLabel.Text = value;
            valueLabel.AutoSize = false;
            valueLabel.BackColor = Color.Transparent;
            propertyTable.Controls.Add(valueLabel, 1, newRow - 1);
        }

        /// <summary>
        /// Adds a key, value pair to the table at the specifed indentation
        /// level.
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">The value</param>
        /// <param name="indentLevel">The indentation level</param>
        public void AddTableProperty(string key, string value, int indentLevel) {
        }

        /// <summary>
        /// Adds a key, value pair to the table at the specifed indentation
        /// level.
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">The value</param>
        /// <param name="indentLevel">The indentation level</param>
        public void AddTableProperty(string key, Table table, int indentLevel) {
            // Uses the same row scheme as AddProperty: increment RowCount, then fill row RowCount
            // - 1.
            ++propertyTable.RowCount;
            int newRow = propertyTable.RowCount;

            var keyLable = new SmartLabel();
            keyLable.Margin = new Padding(3 + (indentLevel * 10), 3, 3, 3);
            keyLable.Text = key;

            // A null table produces a key-only row with no colon.
            if (null != table) {
                keyLable.Text += ": ";
            }

            keyLable.AutoSize = false;
            keyLable.AutoSizeVertical = true;
            keyLable.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            keyLable.SmartFont = new SmartFont(SmartFontStyle.Bold);
            keyLable.BackColor = Color.Transparent;

            propertyTable.Controls.Add(keyLable, 0, newRow - 1);

            // With no table, the row keeps only the key label and the value column stays empty.
            if (null == table) {
                return;
            }

            var innerTable = new DoubleBufferedTableLayoutPanel();
            innerTable.BackColor = Color.Transparent;
            // The nested table reuses the same shading handler. Its e.Row counts within the nested
            // table, so its stripes restart at its own row 0.
            innerTable.CellPaint += new TableLayoutCellPaintEventHandler(propertyTable_CellPaint);
            innerTable.Dock = DockStyle.Fill;
            innerTable.AutoSize = true;

            // Row and column counts come straight from the table's unsigned getters cast to int.
            // The existing styles are cleared so that no leftover explicit style applies.
            innerTable.RowCount = (int)table.getRows();
            innerTable.RowStyles.Clear();
            innerTable.ColumnCount = (int)table.getCols();
            innerTable.ColumnStyles.Clear();

            // Each cell is placed at its own row and column with its spans, so the cell order in
            // the source table does not affect the layout.
            for (uint i = 0; i < table.getCellCount(); i++) {
                TableCell cell = table.getCellAtIndex(i);

                var innerLabel = new SmartLabel();
                innerLabel.AutoSizeVertical = true;
                innerLabel.Padding = new Padding(3, 3, 3, 3);
                innerLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;

                // Cell text is trimmed before display.
                string s = cell.getValue().toString().Trim();
                innerLabel.Text = s;

                innerLabel.AutoSize = true;
                // Gives each nested cell at least 100 pixels of width, so narrow columns stay
                // readable.
                innerLabel.MinimumSize = new Size(100, 0);
                innerLabel.BackColor = Color.Transparent;

                innerTable.Controls.Add(innerLabel, (int)cell.getColumn(), (int)cell.getRow());
                innerTable.SetColumnSpan(innerLabel, (int)cell.getColSpan());
                innerTable.SetRowSpan(innerLabel, (int)cell.getRowSpan());
            }
            // The whole nested table sits in the value column of the row reserved above.
            propertyTable.Controls.Add(innerTable, 1, newRow - 1);
        }

        public void AddDevice(string deviceName, string icon, int indentLevel) {
            // Builds a one-row, two-column panel holding a small icon and the bold device name,
            // placed as a single row of the property table.
            var t = new DoubleBufferedTableLayoutPanel();
            t.BackColor = Color.Transparent;
            t.AutoSize = true;
            t.RowCount = 1;
            t.RowStyles.Clear();
            t.RowStyles.Add(new RowStyle());
            t.ColumnCount = 2;
            t.ColumnStyles.Clear();
            t.ColumnStyles.Add(new ColumnStyle());
            t.ColumnStyles.Add(new ColumnStyle());

            var image = new PictureBox();
            image.Image = ImageManager.GetImage48(icon);
            image.SizeMode = PictureBoxSizeMode.Zoom;
            // The 48-pixel image is zoomed down into a 16 by 16 box.
            image.Size = new Size(16, 16);

            var deviceNameText = new SmartLabel();

            deviceNameText.AutoSize = true;
            deviceNameText.Text = deviceName;
            deviceNameText.SmartFont = new SmartFont(SmartFontStyle.Bold);

            t.Controls.Add(image, 0, 0);
            t.Controls.Add(deviceNameText, 1, 0);

            // The post-increment uses the current RowCount as the row index and then raises it.
            // This is the same row that AddProperty would pick: with RowCount 3, the device goes
            // to row 3 and RowCount becomes 4.
            propertyTable.Controls.Add(t, 0, propertyTable.RowCount++);
            // Spans both columns, so the device row covers the key and value cells.
            propertyTable.SetColumnSpan(t, 2);
        }

        private void propertyTable_CellPaint(object sender, TableLayoutCellPaintEventArgs e) {
            // just some light coloring for testing.
            SolidBrush evenBrush = new SolidBrush(evenColor);

            // Rows with an odd index use oddColor and even rows use evenColor. For example, row 1
            // is odd and row 2 is even.
            if (e.Row % 2 == 1) {
                evenBrush = new SolidBrush(oddColor);
            }
            e.Graphics.FillRectangle(evenBrush, e.CellBounds);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the class will draw
        /// dark backgrounds onto the ui elements.
        /// </summary>
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public bool DialogStyle {
            get {
                return dialogStyle;
            }
            set {
                // Acts only on a real change, so setting the same value again does not reload
                // colors or refonts keys.
                if (dialogStyle != value) {
                    dialogStyle = value;

                    // set everything to not bold
                    BoldKeys = !value;

                    if (dialogStyle) {
                        try {
                            // If reading a setting throws, the exception is logged and the
                            // previous colors remain.
                            oddColor = AppSetting.COLOR_TESTROW_DIALOG_BACKCOLOR.ColorValue;
                            evenColor = AppSetting.COLOR_TESTROW_DIALOG_BACKCOLOR_ALT.ColorValue;
                        }
                        catch (Exception ex) {
                            LOG.Info("Swallowed exception: " + ex);
                        }
                    }
                    else {
                        try {
                            oddColor = AppSetting.COLOR_TESTROW_BACKCOLOR.ColorValue;
                            evenColor = AppSetting.COLOR_TESTROW_BACKCOLOR_ALT.ColorValue;
                        }
                        catch (Exception ex) {
                            LOG.Info("Swallowed exception: " + ex);
                        }
                    }
                }
            }
        }

        public bool ApplyDialogStyleToChildren {
            get {
                // Always true, so the dialog style reaches the child controls as well.
                return true;
            }
        }

        public bool ApplyDialogStyle {
            get {
                return applyDialogStyle;
            }
            set {
                applyDialogStyle = value;
            }
        }

        #endregion publicproperties

        #region interfaceImplementations

        /// <summary>
        /// Each device call is expected to be paired with OnExitDevice, so that indentLevel returns
        /// to the parent's depth.
        /// </summary>
        public bool OnDevice(string deviceName, string deviceGuid, string icon) {
            indentLevel++;

            if (indentLevel > 0) {
                AddDevice(deviceName, icon, indentLevel);
            }
            else {
                DeviceName = deviceName;
                IconName = icon;
            }

            // Always returns true.
            return true;
        }

        public void AddVersion() {
            throw new ApplicationException("DeviceSysinfoUIHandler::AddVersion not implemented");
        }

        public bool OnExitDevice() {
            indentLevel--;
            return true;
        }

        public bool OnProperty(string key, string value) {
            // Increments before adding, so a property sits one level deeper than its device.
            // OnExitProperty must follow to undo the step.
            indentLevel++;
            AddProperty(key, value, indentLevel);

            return true;
        }

        public bool OnExitProperty() {
            indentLevel--;
            return true;
        }

        public bool BoldKeys {
            get {
                return boldKeys;
            }

            set {
                if (boldKeys != value) {
                    boldKeys = value;

                    if (boldKeys) {
                        // Only direct children of propertyTable in column 0 are considered. Device
                        // rows are panels rather than SmartLabels, so the cast skips them, and
                        // labels inside nested tables are left unchanged.
                        foreach (Control c in propertyTable.Controls) {
                            var position = propertyTable.GetCellPosition(c);
                            if (position.Column == 0) {
                                var keyLabel = c as SmartLabel;
                                if (keyLabel != null) {
                                    keyLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
                                }
                            }
                        }
                    }
                    else {
                        foreach (Control c in propertyTable.Controls) {
                            var position = propertyTable.GetCellPosition(c);
                            if (position.Column == 0) {
                                var keyLabel = c as SmartLabel;
                                if (keyLabel != null) {
                                    keyLabel.SmartFont = new SmartFont(SmartFontStyle.Regular);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets a caller group many Add calls under one suspended layout. It must be paired with
        /// ResumePropertyTableLayout.
        /// </summary>
        public void SuspendPropertyTableLayout() {
            propertyTable.SuspendLayout();
        }

        public void ResumePropertyTableLayout() {
            propertyTable.ResumeLayout();
        }

        #endregion interfaceImplementations

        #region Component Designer generated code

        /// <summary>
        /// propertyTable and headertable are constructed with the components container, so
        /// disposing it releases them too.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the outer one-column layout with the header table in row 0 and propertyTable in
        /// row 1; the third row style is left empty.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            sectionHeader = new SmartLabel();
            propertyTable = new DoubleBufferedTableLayoutPanel(components);
            headertable = new DoubleBufferedTableLayoutPanel(components);
            iconPicture = new PictureBox();
            headertable.SuspendLayout();
            ((ISupportInitialize)iconPicture).BeginInit();
            SuspendLayout();
            //
            // sectionHeader
            //
            sectionHeader.Anchor = AnchorStyles.Left;
            sectionHeader.ApplyDialogStyle = true;
            sectionHeader.AutoSize = true;
            sectionHeader.Location = new Point(57, 20);
            sectionHeader.Name = "sectionHeader";
            sectionHeader.Size = new Size(76, 13);
            sectionHeader.TabIndex = 0;
            sectionHeader.Text = "sectionHeader";
            sectionHeader.UseMnemonic = false;
            //
            // propertyTable
            //
            propertyTable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            propertyTable.AutoSize = true;
            propertyTable.ColumnCount = 2;
            propertyTable.ColumnStyles.Add(new ColumnStyle());
            propertyTable.ColumnStyles.Add(new ColumnStyle());
            propertyTable.Location = new Point(0, 54);
            propertyTable.Margin = new Padding(0);
            propertyTable.Name = "propertyTable";
            propertyTable.RowCount = 1;
            propertyTable.RowStyles.Add(new RowStyle());
            propertyTable.Size = new Size(200, 0);
            propertyTable.TabIndex = 0;
            propertyTable.CellPaint += new TableLayoutCellPaintEventHandler(propertyTable_CellPaint);
            //
            // headertable
            //
            headertable.AutoSize = true;
            headertable.ColumnCount = 2;
            headertable.ColumnStyles.Add(new ColumnStyle());
            headertable.ColumnStyles.Add(new ColumnStyle());
            headertable.Controls.Add(sectionHeader, 1, 0);
            headertable.Controls.Add(iconPicture, 0, 0);
            headertable.Dock = DockStyle.Fill;
            headertable.Location = new Point(0, 0);
            headertable.Margin = new Padding(0);
            headertable.Name = "headertable";
            headertable.RowCount = 2;
            headertable.RowStyles.Add(new RowStyle());
            headertable.RowStyles.Add(new RowStyle());
            headertable.Size = new Size(200, 54);
            headertable.TabIndex = 1;
            //
            // iconPicture
            //
            iconPicture.Location = new Point(3, 3);
            iconPicture.Name = "iconPicture";
            iconPicture.Size = new Size(48, 48);
            iconPicture.TabIndex = 1;
            iconPicture.TabStop = false;
            //
            // DeviceSysinfoTable
            //
            AutoSize = true;
            ColumnCount = 1;
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            Controls.Add(headertable, 0, 0);
            Controls.Add(propertyTable, 0, 1);
            Margin = new Padding(0);
            RowCount = 3;
            RowStyles.Add(new RowStyle());
            RowStyles.Add(new RowStyle());
            RowStyles.Add(new RowStyle());
            headertable.ResumeLayout(false);
            headertable.PerformLayout();
            ((ISupportInitialize)iconPicture).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Component Designer generated code
    }
}
