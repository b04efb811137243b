/*
 * Draws a clickable grid of day status icons. Column 0 holds one localized label per entry in the
 * category list, and the next 30 columns are consecutive days ending at CurrentMonth, headed by a
 * row of day numbers. The grid is built by InitializeTable, which the Categories and CurrentMonth
 * setters both call, so changing either one rebuilds every child control. Painting reads the
 * 30-entry array for each category in ScanReportTimelineState and maps each DayState to an image.
 * Mouse clicks, header clicks, arrow keys and PickToday all raise OnDayPicked with a zero-based
 * day index and a category, and the stored selection changes only when that event has a
 * subscriber.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using meldanix.interfaces;
using meldanix.helpers;
using meldanix.helpers.Utilities;
using meldanix.models.properties;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls.carecenter
{	
	/// <summary>
	/// The control owns one DoubleBufferedTableLayoutPanel, replaced on every rebuild; its layout
	/// is row 0 for day numbers, rows 1..categories.Count for categories, and one extra trailing
	/// row that is neither painted nor counted in the control height.
	/// </summary>
	public class ScanReportTimeline : UserControl
	{
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ScanReportTimeline));
        /// <summary>
        /// Must match the 30-entry arrays made by ScanReportTimelineState.GetClearDayStates, since
        /// cell painting and mouse handling index those arrays with column - 1.
        /// </summary>
        const int numDayColumns = 30;
        /// <summary>
        /// Pixel width of every day column and height of every row, so each day cell is 23 by 23.
        /// </summary>
        const int cellDimension = 23;

        /// <summary>
        /// All is not a real row: RowIndexToCategory returns it for the header row or any unmapped
        /// row, ScanReportTimelineState has no entry for it, and CategoryToString yields an empty
        /// string for it.
        /// </summary>
        public enum Category 
        {
            SystemHealth = 1,
            SystemSecurity = 2,
            HardwareScan = 3,
            ManualDeviceTest = 4,
            HardwareProfile = 5,
            SoftwareProfile = 6,
            RestorePoint = 7,
            CriticalEvents = 8,
            Performance = 9,
            DiskHealth = 10,
            GenericAlert = 11,
            All = 12
        }
        /// <summary>
        /// Maps a category to its localized label. All, and any value outside the switch, throw
        /// inside the try; the exception is logged and an empty string is returned instead.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static string CategoryToString(Category cat)
        {
            try
            {
                switch (cat)
                {
                    case Category.SystemSecurity:
                        return MeldanixLocalization.GetString("Category.system.security");
                    case Category.SystemHealth:
                        return MeldanixLocalization.GetString("Category.system.health");
                    case Category.HardwareScan:
                        return MeldanixLocalization.GetString("Category.hardware.scan");
                    case Category.ManualDeviceTest:
                        return MeldanixLocalization.GetString("Category.manualdevice.tests");
                    case Category.SoftwareProfile:
                        return MeldanixLocalization.GetString("Category.software.changes");
                    case Category.HardwareProfile:
                        return MeldanixLocalization.GetString("Category.hardware.changes");
                    case Category.RestorePoint:
                        return MeldanixLocalization.GetString("Category.restore.points");
                    case Category.CriticalEvents:
                        return MeldanixLocalization.GetString("Category.critical.events");
                    case Category.Performance:
                        return MeldanixLocalization.GetString("Category.performance");
                    case Category.DiskHealth:
                        return MeldanixLocalization.GetString("Category.disk.health");
                    case Category.GenericAlert:
                        return MeldanixLocalization.GetString("Category.system.alert");
                    default:
                        throw new ApplicationException("Unhandled category name: " + cat);
                }
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }
            return "";
        }
        /// <summary>
        /// Ordered list of displayed categories; index i is drawn in table row i + 1.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private List<Category> categories = new List<Category>();
        /// <summary>
        /// Assigning a list rebuilds the whole table and reapplies the bold today label, so the new
        /// list is read at once. Changing the returned list in place does not rebuild anything.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
        public List<Category> Categories
        {
            get 
            {
                return categories;
            }
            set
            {
                categories = value;
                InitializeTable();
                UpdateNumberLabels(); 
            }
        }

        /// <summary>
        /// Re-raises the current selection without user input. If the selected category is no
        /// longer in the list, it falls back to All and stores that. DayState is left at its
        /// default, Clear. Nothing happens, including the repaint, when OnDayPicked has no
        /// subscriber.
        /// </summary>
        public void FireCurrentDayPicked()
        {
            if (OnDayPicked != null)
            {
                ScanReportTimelineEventArgs args = new ScanReportTimelineEventArgs();
                if (categories.Contains(selectedCategory))
                {
                    args.Category = selectedCategory;
                }
                else
                {
                    args.Category = Category.All;
                    selectedCategory = Category.All;
                }
                args.DayZeroBased = selectedDay;
                OnDayPicked(this, args);
                table.Refresh();
            }
        }

		/// <summary>
		/// The numeric values matter because ScanReportTimelineState relies on Clear being 0 in
		/// every new array. InitImageStateMap gives TestIgnored and ScriptletIgnored the same
		/// image.
		/// </summary>
		public enum DayState
		{
            Clear = 0,
            ScriptletIgnored = 1,
            Information = 2,
            Healthy = 3,
            TestIgnored = 4,
            TestInterrupted = 5,
            Medium = 6,
            Critical = 7,
		}

        /// <summary>
        /// Maps a "yyyyMMdd" date string to its zero-based day column; the map is rebuilt by
        /// AddDayNumberLabels on each table rebuild.
        /// </summary>
        public Dictionary<string, int> DatetoNumberLabels
        {
            get { return datetoNumberLabels; }
            set { datetoNumberLabels= value; }
        }

        /// <summary>
        /// Setting a new state only invalidates this control. The table cells are repainted by the
        /// table's own paint cycle.
        /// </summary>
        public ScanReportTimelineState CurrentMonthState
        {
            get { return currentMonthState; }
            set { currentMonthState = value; Invalidate(); }
        }

        /// <summary>
        /// After AddDayNumberLabels this is the label of the rightmost column (day index 29), the
        /// one the number-label updaters restyle.
        /// </summary>
        private SmartLabel lastLabel;
        private Dictionary<string, int> datetoNumberLabels;

        /// <summary>
        /// -2 means no selection: the painter compares e.Column with selectedDay + 1 = -1, which
        /// matches no column, and the Right key turns it into day 0 via Math.Max(-1, 0).
        /// </summary>
        private int selectedDay = -2;
        private Category selectedCategory = Category.All;

        /// <summary>
        /// Black placeholders; the constructor replaces all four with values from AppSetting.
        /// </summary>
        private Color regularColor = Color.FromArgb(0, 0, 0);
        private Color regularAlternateColor = Color.FromArgb(0, 0, 0);
        private Color selectedColor = Color.FromArgb(0, 0, 0);
        private Color outlineColor = Color.FromArgb(0, 0, 0);

        /// <summary>
        /// The last of the 30 displayed days; the first is 29 days earlier.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
        private DateTime currentMonth = DateTime.Now;
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 		
        private ScanReportTimelineState currentMonthState = new ScanReportTimelineState();

        /// <summary>
        /// Filled by InitImageStateMap on each table rebuild; Clear maps to null and is never
        /// drawn, because the painter skips Clear cells.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
        private Dictionary<DayState, Image> dayStateToImageMap = new Dictionary<DayState, Image>();

        private DoubleBufferedTableLayoutPanel table;
        private IContainer components = null;
        /// <summary>
        /// Like Categories, assigning this rebuilds the table so the day-number header shows the 30
        /// days ending at the new date.
        /// </summary>
        public DateTime CurrentMonth
		{
            get
            {
                return currentMonth;
            }
            set
            {
                currentMonth = value;
                InitializeTable();
                UpdateNumberLabels();
            }
		}

		/// <summary>
		/// Reads colors first, then assigns four default categories through the Categories setter,
		/// which builds the table and sizes the control. Any exception is logged and leaves the
		/// control partly built.
		/// </summary>
		public ScanReportTimeline()
		{
            try
            {
                InitializeComponent();
                regularColor = AppSetting.COLOR_SCANREPORTTIMELINE_REGULAR.ColorValue;
                regularAlternateColor = AppSetting.COLOR_SCANREPORTTIMELINE_ALTERNATE.ColorValue;
                selectedColor = AppSetting.COLOR_SCANREPORTTIMELINE_SELECTED.ColorValue;
                outlineColor = AppSetting.COLOR_SCANREPORTTIMELINE_OUTLINE.ColorValue;
                List<Category> defaultCategories = new List<Category>();
                defaultCategories.Add(Category.SystemHealth);
                defaultCategories.Add(Category.SystemSecurity);
                defaultCategories.Add(Category.HardwareScan);
                defaultCategories.Add(Category.ManualDeviceTest);
                Categories = defaultCategories;
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }
		}

        /// <summary>
        /// Rebuild order matters: the image map and row and column styles must exist before labels
        /// are added by cell position, and the table is added to Controls before its row heights
        /// are read for sizing.
        /// </summary>
        private void InitializeTable()
        {
            Controls.Clear();
            table = new DoubleBufferedTableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.CellPaint += new TableLayoutCellPaintEventHandler(table_CellPaint);
            table.MouseClick += new MouseEventHandler(table_MouseClick);
            table.MouseMove += new MouseEventHandler(table_MouseMove);
            InitImageStateMap();
            AddRows();
            AddColumns();
            AddDayNumberLabels();
            AddCategoryLabels();
            Controls.Add(table);

            // The height sums every row except the trailing extra row, plus 1 pixel for the bottom
            // outline. With 4 categories there are 6 rows, so 5 × 23 + 1 = 116.
            int[] hgts = table.GetRowHeights();
            int sum = 0;
            for (int i=0; i<table.RowCount-1; ++i)
            {
                sum += hgts[i];
            }
            sum += 1;
            Size = new Size(table.PreferredSize.Width, sum);
        }

        /// <summary>
        /// Raised with ScanReportTimelineEventArgs. Every raiser here calls it before updating
        /// selectedDay and selectedCategory.
        /// </summary>
        public event DayPickedEvent OnDayPicked;

        /// <summary>
        /// Cell coordinates in the table; -1 in either field means the point lies past the last
        /// column or row.
        /// </summary>
        private struct TablePosition
        {
            public int row;
            public int col;
        }
        /// <summary>
        /// Turns a mouse point into a cell by walking the column widths and row heights and
        /// subtracting each one until the remainder fits. Example with a 200-pixel label column: x
        /// = 230 leaves 30 after column 0, 7 after column 1, and 7 &lt; 23 gives column 2, which is
        /// day index 1.
        /// </summary>
        private TablePosition GetTablePositionFromMouseEvent(Object sender, MouseEventArgs e)
        {
            TableLayoutPanel tlp = (TableLayoutPanel)sender;
            int[] colWdts = tlp.GetColumnWidths();
            int[] rowHgts = tlp.GetRowHeights();

            int col = -1;
            // For right-to-left languages the x offset is measured from the right edge so it walks
            // the mirrored columns in the same order.
            int x = MeldanixLocalization.IsRTLLanguage ? (this.Width-e.X) : e.X;
            int colindex;
            for (colindex = 0; colindex < colWdts.Length; ++colindex)
            {
                if (x < colWdts[colindex])
                {
                    col = colindex;
                    break;
                }
                x = x - colWdts[colindex];
            }

            int row = -1;
            int y = e.Y;
            int rowindex;
            for (rowindex = 0; rowindex < rowHgts.Length; ++rowindex)
            {
                if (y < rowHgts[rowindex])
                {
                    row = rowindex;
                    break;
                }
                y = y - rowHgts[rowindex];
            }
            return new TablePosition() { col = col, row = row };
        }

        /// <summary>
        /// Row r maps to categories[r - 1] for r from 1 to categories.Count. Row 0, negative rows
        /// and rows past the list return All.
        /// </summary>
        private Category RowIndexToCategory(int rowIndex)
        {
            Category cat = Category.All;
            for (int i = 0; i < categories.Count; ++i)
            {
                if (rowIndex-1 == i)
                {
                    return categories[i];
                }
            }
            return cat;
        }

        /// <summary>
        /// Controls the dotted focus outline in the painter and whether ProcessCmdKey handles arrow
        /// keys.
        /// </summary>
        private bool hasFocus = false;
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            hasFocus = true;
            Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            hasFocus = false;
            Invalidate();			
        }
        /// <summary>
        /// Right and Left move the selected day by one column when the control has focus. Both keys
        /// are reported as handled even when the day is already at an edge, so they do not move
        /// focus. All other keys go to the base class.
        /// </summary>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool processed = false;                                              
            if (hasFocus)
            {
                switch (keyData)
                {
                    case Keys.Right:
                        if (selectedDay < numDayColumns -1)
                        {
                            ScanReportTimelineEventArgs e = new ScanReportTimelineEventArgs();
                            e.DayZeroBased = Math.Max(selectedDay + 1, 0);
                            // Row 0 maps to All, which has no state array, so keyboard moves
                            // report DayState Clear and select the whole day, not one category.
                            e.Category = RowIndexToCategory(0);
                            e.DayState = DayState.Clear;
                            if (currentMonthState.State.ContainsKey(e.Category))
                            {
                                e.DayState = currentMonthState.State[e.Category][e.DayZeroBased];
                            }
                            if (OnDayPicked != null)
                            {
                                OnDayPicked(this, e);
                                selectedDay = e.DayZeroBased;
                                selectedCategory = e.Category;
                                Invalidate();
                                table.Refresh();
                            }                            
                        }
                        processed = true;                      
                        break;                                    
                    // The selectedDay > 0 check keeps the day at 0 or higher, and it also covers
                    // the initial -2 state, in which Left does nothing.
                    case Keys.Left:
                        if (selectedDay > 0)
                        {
                            ScanReportTimelineEventArgs e = new ScanReportTimelineEventArgs();
                            e.DayZeroBased = selectedDay - 1;
                            e.Category = RowIndexToCategory(0);
                            e.DayState = DayState.Clear;
                            if (currentMonthState.State.ContainsKey(e.Category))
                            {
                                e.DayState = currentMonthState.State[e.Category][e.DayZeroBased];
                            }
                            if (OnDayPicked != null)
                            {
                                OnDayPicked(this, e);
                                selectedDay = e.DayZeroBased;
                                selectedCategory = e.Category;
                                Invalidate();
                                table.Refresh();
                            }                            
                        }
                        
                        processed = true;
                        break;
                    default:
                        break;                    
                } 
                
            }
            if (processed)
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Columns 1..30 are days, so a click on column 0 (labels) or past the grid is ignored.
        /// Rows past the category list are also rejected, but row 0 (the header) and row -1 fall
        /// through to RowIndexToCategory and become All.
        /// </summary>
        private void table_MouseClick(object sender, MouseEventArgs e)
        {
            TablePosition tpos = GetTablePositionFromMouseEvent(sender,e);
            int col = tpos.col;
            int row = tpos.row;

            if (col < 1 || col > numDayColumns || row > categories.Count)
            {
                return;
            }

            ScanReportTimelineEventArgs eargs = new ScanReportTimelineEventArgs();
            eargs.DayZeroBased = col - 1;
            eargs.Category = RowIndexToCategory(row);
            eargs.DayState = DayState.Clear;
            if (currentMonthState.State.ContainsKey(eargs.Category))
            {
                eargs.DayState = currentMonthState.State[eargs.Category][col - 1];
            }
            if (OnDayPicked != null)
            {
                OnDayPicked(this, eargs);
                selectedDay = eargs.DayZeroBased;
                selectedCategory = eargs.Category;
                Invalidate();
                table.Refresh();
            }
        }

        /// <summary>
        /// Shows a hand cursor over any day cell with a non-Clear state and over the whole header
        /// row, since clicking either raises a selection. Everything else gets the default cursor.
        /// </summary>
        private void table_MouseMove(object sender, MouseEventArgs e)
        {
            TablePosition tpos = GetTablePositionFromMouseEvent(sender, e);

            if (tpos.col < 1 || tpos.col > numDayColumns || tpos.row > categories.Count)
            {
                Cursor = Cursors.Default;
                return;
            }

            int index = tpos.col - 1;
            Category cat = RowIndexToCategory(tpos.row);
            if (currentMonthState.State.ContainsKey(cat) &&
                currentMonthState.State[cat][index] != DayState.Clear )
            {
                Cursor = Cursors.Hand;
                return;
            }
            if (tpos.row == 0)
            {
                Cursor = Cursors.Hand;
                return;
            }
            Cursor = Cursors.Default; 

        }

        /// <summary>
        /// Loads one image per DayState from the image manager; any failure is logged, and the
        /// states already set stay in the map.
        /// </summary>
        private void InitImageStateMap()
        {
            try
            {
                dayStateToImageMap[DayState.Clear] = null;
                dayStateToImageMap[DayState.Information] = ImageManagerBase<Image, ImageManagerFactory>.GetImage("historyreport\\history_report_blue");
                dayStateToImageMap[DayState.Critical] = ImageManagerBase<Image, ImageManagerFactory>.GetImage("historyreport\\history_report_red");
                dayStateToImageMap[DayState.Healthy] = ImageManagerBase<Image, ImageManagerFactory>.GetImage("historyreport\\history_report_green");
                dayStateToImageMap[DayState.Medium] = ImageManagerBase<Image, ImageManagerFactory>.GetImage("historyreport\\history_report_yellow");
                dayStateToImageMap[DayState.TestIgnored] = ImageManagerBase<Image, ImageManagerFactory>.GetImage("historyreport\\history_report_gray");
                dayStateToImageMap[DayState.TestInterrupted] = ImageManagerBase<Image, ImageManagerFactory>.GetImage("historyreport\\history_report_black");
                dayStateToImageMap[DayState.ScriptletIgnored] = ImageManagerBase<Image, ImageManagerFactory>.GetImage("historyreport\\history_report_gray");
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }
        }
        /// <summary>
        /// Puts one label per category in column 0, starting at row 1 so that row 0 stays free for
        /// the day numbers.
        /// </summary>
        private void AddCategoryLabels()
        {
            int rowint = 1;
            foreach (Category cat in categories)
            {
                SmartLabel sl = new SmartLabel();
                sl.SmartFont = new SmartFont(SmartFontSize.Small_2);
                sl.Anchor = AnchorStyles.Left;
                sl.Text = CategoryToString(cat);
                sl.BackColor = Color.Transparent;
                sl.AutoEllipsis = true;
                sl.Margin = new Padding(1, 2, 0, 2);
                sl.Dock = DockStyle.Fill;
                table.Controls.Add(sl, 0, rowint++);
            }

        }
        /// <summary>
        /// Called for each table cell. The trailing extra row is skipped. Odd category rows get the
        /// alternate color, every cell in the selected day's column gets the selected color (plus a
        /// dotted inner outline when focused), and then the outline and the status image are drawn.
        /// </summary>
        private void table_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            if (e.Row != table.RowCount-1)
            {
                // Rows 1, 3, 5 and so on are shaded, giving alternate stripes under the header;
                // even rows keep the panel background.
                if (e.Row != 0 && e.Row % 2 != 0)
                {
                    Brush brush = new SolidBrush(regularAlternateColor);
                    e.Graphics.FillRectangle(brush, e.CellBounds);
                }
            
                // Day index d lives in column d + 1, so this highlights the column in every row,
                // the header included.
                if (e.Column == selectedDay+1)
                {
                        Brush brush = new SolidBrush(selectedColor);
                        e.Graphics.FillRectangle(brush, e.CellBounds);
                        if (hasFocus)
                        {
                            Pen focusDash = new Pen(Color.Gray);
                            focusDash.DashStyle = DashStyle.Dot;
                            Rectangle rect = e.CellBounds;
                            rect.Inflate(-1, -1);
                            e.Graphics.DrawRectangle(focusDash, rect);
                        }
                }

                e.Graphics.DrawRectangle(new Pen(outlineColor), e.CellBounds);
                // The rightmost column gets an extra black line on its inner right edge to close
                // the grid border.
                if (e.Column == table.ColumnCount - 1)
                {
                    e.Graphics.DrawLine(Pens.Black, e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Y,
                        e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height);
                }


                // Column 0 holds the category labels and has no state entry, so only day columns
                // look up an image.
                if (e.Column > 0)
                {
                    PaintStatusesForCategory(RowIndexToCategory(e.Row), e);
                }
            }            
        }
        /// <summary>
        /// Draws the state image for this category and the cell's day (column - 1), inset 3 pixels
        /// on each side, so a 23-pixel cell gets a 17 by 17 image. Categories with no state array,
        /// such as All on the header row, draw nothing.
        /// </summary>
        private void PaintStatusesForCategory(Category cat, TableLayoutCellPaintEventArgs e)
        {
            if (!currentMonthState.State.ContainsKey(cat))
            {
                return;
            }
            if (currentMonthState.State[cat][e.Column-1] != DayState.Clear)
            {
                DayState ds = currentMonthState.State[cat][e.Column-1];
                e.Graphics.DrawImage(dayStateToImageMap[ds],
                    e.CellBounds.X +3, e.CellBounds.Y +3,
                    e.CellBounds.Width -6, e.CellBounds.Height-6);
            }
        }

        /// <summary>
        /// Creates the 30 header labels for the days ending at CurrentMonth. Each label shows the
        /// day of the month and carries its "yyyyMMdd" date in Tag and in datetoNumberLabels, so a
        /// header click can find its column.
        /// </summary>
        private void AddDayNumberLabels()
        {
            datetoNumberLabels = new Dictionary<string, int>();
            lastLabel = new SmartLabel();
            // Example: with CurrentMonth on the 30th, firstDay is the 1st of the same month, and
            // label i shows day i + 1.
            DateTime firstDay = CurrentMonth.AddDays(((double)numDayColumns-1) * -1);
            SmartLabel sl = null;
            for (int i=0; i<numDayColumns; ++i)
            {
                sl = new SmartLabel();
                sl.Text = Convert.ToString(firstDay.AddDays(i).Day);
                // Screens scaled above 100% get the Small_3 font size and others get Small_2. The
                // same rule is repeated wherever the label fonts are reset.
                if (meldanix.helpers.Utilities.UtilDPIFactor.getDPIFactor() > 1.0)
                {
                    sl.SmartFont = new SmartFont(SmartFontSize.Small_3);
                }
                else
                {
                    sl.SmartFont = new SmartFont(SmartFontSize.Small_2);
                }
                sl.Dock = DockStyle.Fill;
                sl.TextAlign = ContentAlignment.MiddleCenter;
                sl.Margin = new Padding(0);
                sl.AutoSize = true;
                sl.Anchor = AnchorStyles.None;
                sl.BackColor = Color.Transparent;
                String date = firstDay.AddDays(i).ToString("yyyyMMdd");
                sl.Tag = date;
                sl.Click += new EventHandler(NumberLabel_Clicked);              
                table.Controls.Add(sl, i+1, 0);            
                datetoNumberLabels.Add(date, i);
            }
            lastLabel = sl;
        }

        /// <summary>
        /// Every date key restyles lastLabel, the rightmost label: the key equal to today's date
        /// makes it bold, and each other key resets it to black with the regular font.
        /// </summary>
        public void SwitchMonthsUpdateNumberLabels(DateTime dt)
        {
            String now = System.DateTime.Now.ToString("yyyyMMdd");
            foreach (String date in datetoNumberLabels.Keys)
            {
                if (date == now)
                {
                    if (meldanix.helpers.Utilities.UtilDPIFactor.getDPIFactor() > 1.0)
                    {
                        lastLabel.SmartFont = new SmartFont(SmartFontSize.Small_3, SmartFontStyle.Bold);
                    }
                    else
                    {
                        lastLabel.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);
                    }
                }
                else
                {
                    lastLabel.SmartColor = Color.Black;
                    if (meldanix.helpers.Utilities.UtilDPIFactor.getDPIFactor() > 1.0)
                    {
                        lastLabel.SmartFont = new SmartFont(SmartFontSize.Small_3);
                    }
                    else
                    {
                        lastLabel.SmartFont = new SmartFont(SmartFontSize.Small_2);
                    }
                }
            }
        }

        /// <summary>
        /// If today's date is one of the 30 header dates, the rightmost label (lastLabel) is made
        /// bold, whichever column today is actually in. Otherwise the fonts are left as they are.
        /// </summary>
        public void UpdateNumberLabels() 
        {
            String now = System.DateTime.Now.ToString("yyyyMMdd");
            foreach (String date in datetoNumberLabels.Keys)
            {
                if (date == now)
                {
                    if (meldanix.helpers.Utilities.UtilDPIFactor.getDPIFactor() > 1.0)
                    {
                        lastLabel.SmartFont = new SmartFont(SmartFontSize.Small_3, SmartFontStyle.Bold);
                    }
                    else
                    {
                        lastLabel.SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold);
                    }
                }
            }
        }

        /// <summary>
        /// A header click selects the whole day: the column index comes from the label's Tag date,
        /// the category is All and the state is Clear.
        /// </summary>
        private void NumberLabel_Clicked(object sender, EventArgs e)
        {
            SmartLabel sl = (SmartLabel)sender;
            ScanReportTimelineEventArgs args = new ScanReportTimelineEventArgs();
            args.DayZeroBased = DatetoNumberLabels[(String)sl.Tag];
            args.Category = Category.All;
            args.DayState = DayState.Clear;
            if (OnDayPicked != null)
            {
                OnDayPicked(this, args);
                selectedDay = args.DayZeroBased;
                selectedCategory = args.Category;
                Invalidate();
                table.Refresh();
            }
        }
        /// <summary>
        /// Adds categories.Count + 2 fixed-height rows: the header, one per category, and the
        /// trailing row that the painter and sizing skip.
        /// </summary>
        private void AddRows()
        {
            RowStyle col;
            for (int i = 0; i < categories.Count + 2; ++i)
            {
                col = new RowStyle();
                col.SizeType = SizeType.Absolute;
                col.Height = cellDimension;
                table.RowStyles.Add(col);
                table.RowCount++; 
            }
        }

        /// <summary>
        /// Column 0 takes a 100% share, so the label column absorbs whatever width is left after
        /// the 30 fixed day columns.
        /// </summary>
        private void AddColumns()
        {
            ColumnStyle col = new ColumnStyle();
            col.SizeType = SizeType.Percent;
            col.Width = 100.0f;
            table.ColumnStyles.Add(col);
            table.ColumnCount++;
            for (int i = 0; i < numDayColumns; ++i)
            {
                col = new ColumnStyle();
                col.SizeType = SizeType.Absolute;
                col.Width = cellDimension;
                table.ColumnStyles.Add(col);
                table.ColumnCount++;
            }
        }

        /// <summary>
        /// Resets the window to end today (rebuilding the table) and selects index 29, the last
        /// column, which now holds today. The selection is stored only when OnDayPicked has a
        /// subscriber.
        /// </summary>
        internal void PickToday()
        {
            CurrentMonth = DateTime.Now;
            ScanReportTimelineEventArgs args = new ScanReportTimelineEventArgs();
            args.DayZeroBased = 29;
            args.Category = Category.All;
            args.DayState = DayState.Clear;
            if (OnDayPicked != null)
            {
                OnDayPicked(this, args);
                selectedDay = args.DayZeroBased;
                selectedCategory = args.Category;
                Invalidate();
                table.Refresh();
            }
        }

        /// <summary>
        /// Disposes the designer container when it exists; the table and labels are child controls
        /// released by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		/// <summary>
		/// Sets the design-time size. InitializeTable replaces it with the grid's preferred width
		/// and summed row height.
		/// </summary>
		private void InitializeComponent()
		{
            base.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "ScanReportTimeline";
            this.Size = new System.Drawing.Size(841, 193);
			base.ResumeLayout(false);
		}
	}
	
	/// <summary>
	/// Holds one 30-entry DayState array per real category, indexed by the same zero-based day as
	/// the timeline columns. All has no entry, which the timeline relies on when it checks
	/// ContainsKey before indexing.
	/// </summary>
	public class ScanReportTimelineState
	{
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ScanReportTimelineState));
        /// <summary>
        /// The public field can be replaced or edited by callers. Each array has to keep 30
        /// entries, because the timeline indexes it with day indexes 0 to 29.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
        public Dictionary<ScanReportTimeline.Category, ScanReportTimeline.DayState[]> State = new Dictionary<ScanReportTimeline.Category, ScanReportTimeline.DayState[]>();

        /// <summary>
        /// Starts every category except All with an array of Clear states, so a new state paints an
        /// empty grid.
        /// </summary>
        public ScanReportTimelineState()
        {
            try
            {
                State[ScanReportTimeline.Category.HardwareScan] = GetClearDayStates();
                State[ScanReportTimeline.Category.ManualDeviceTest] = GetClearDayStates();
                State[ScanReportTimeline.Category.SystemHealth] = GetClearDayStates();
                State[ScanReportTimeline.Category.SystemSecurity] = GetClearDayStates();
                State[ScanReportTimeline.Category.SoftwareProfile] = GetClearDayStates();
                State[ScanReportTimeline.Category.HardwareProfile] = GetClearDayStates();
                State[ScanReportTimeline.Category.RestorePoint] = GetClearDayStates();
                State[ScanReportTimeline.Category.CriticalEvents] = GetClearDayStates();
                State[ScanReportTimeline.Category.Performance] = GetClearDayStates();
                State[ScanReportTimeline.Category.DiskHealth] = GetClearDayStates();
                State[ScanReportTimeline.Category.GenericAlert] = GetClearDayStates();
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }
        }

        /// <summary>
        /// Builds a fresh 30-entry array each time, so categories never share one array, and sets
        /// every entry to Clear.
        /// </summary>
        private ScanReportTimeline.DayState[] GetClearDayStates()
        {
            ScanReportTimeline.DayState[] states = new ScanReportTimeline.DayState[30];
            for (int i = 0; i < 30; ++i)
            {
                states[i] = ScanReportTimeline.DayState.Clear;
            }
            return states;
        }

    }

    /// <summary>
    /// Payload for OnDayPicked. Category All means a whole day rather than one row, and DayState is
    /// Clear unless the raiser looked up a category's state.
    /// </summary>
    public class ScanReportTimelineEventArgs : EventArgs
    {
		    /// <summary>
		    /// Zero-based column of the 30-day window, where 0 is the oldest day and 29 is the
		    /// CurrentMonth date.
		    /// </summary>
		    public int DayZeroBased;
		    public ScanReportTimeline.Category Category;
		    public ScanReportTimeline.DayState DayState;
		
		    public ScanReportTimelineEventArgs()
		    {
                
		    }
	    }
}
