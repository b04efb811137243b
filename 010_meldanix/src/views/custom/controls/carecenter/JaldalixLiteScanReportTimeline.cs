/*
 * Draws a calendar-style grid with one row per history category and one column for each day in a
 * window of NumberOfDays days ending at Today. Setting Today, from the constructor or the previous
 * and next buttons, reloads each log for the window, rebuilds the icon PictureBoxes for days with
 * a non-clear state, rebuilds the month header and repaints. A background worker then pre-caches
 * details for those days. Clicking an icon or a grid cell selects it, draws a highlight and raises
 * CategoryEntryClicked with the cell's date and its row's log. Restore-point events from the last
 * log replace the icon in that log's row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using meldanix.models.eventdatastore;
using meldanix.views.custom.utilities;
using asapi;
using DateTime = System.DateTime;
using meldanix.models.properties;
using meldanix.controllers;
using meldanix.models.datetime;
using System.ComponentModel;
using meldanix.interfaces;
using System.Drawing.Drawing2D;
using meldanix.helpers.Utilities;

namespace meldanix.views.custom.controls.carecenter
{
    public class JaldalixLiteScanReportTimeline : UserControl
    {
        /// <summary>
        /// Raised only when the selected cell changes, or when a restore-point handler forces a
        /// reselect.
        /// </summary>
        public event CategoryHistoryLogEventHandler CategoryEntryClicked;   

        /// <summary>
        /// OddBgColor fills the header and the odd painted rows, and EvenBgColor fills the even
        /// ones, so the day-number row (painted row 0) uses EvenBgColor.
        /// </summary>
        public Color OddBgColor = Color.FromArgb(187, 220, 253);
        public Color EvenBgColor = Color.FromArgb(220, 236, 253);
        public Color SelectedItemBorderColor = Color.FromArgb(8, 117, 178);
        /// <summary>
        /// Used for the separator lines between rows and columns, so the gaps show through as grid
        /// lines.
        /// </summary>
        public Color GridBackgroundColor = Color.White;
        /// <summary>
        /// One cell plus its spacing is 23 pixels with these defaults, and 26 columns take 26 * 23
        /// + 1 = 599 pixels from the right edge.
        /// </summary>
        public int CellSize = 22;
        public int CellSpacing = 1;
        public int NumberOfDays = 26;
        public int CornerRadius = 10;
        public SmartFont LabelFont = new SmartFont(SmartFontStyle.Bold);
        public SmartFont MonthTextFont = new SmartFont(SmartFontSize.Header_3, SmartFontStyle.Bold);

        /// <summary>
        /// Passed to every log's UpdateLogs and read once for the first-run timestamp.
        /// </summary>
        private EventDataStore eventDataStore;
        private Dictionary<DayState, Image> dayStateToImageMap;
        /// <summary>
        /// List order is row order: a cell's Row is the index of its log here, and the
        /// restore-point log must stay last because its handlers address row Count - 1.
        /// </summary>
        private List<CategoryHistoryLog> historyLogs;
        /// <summary>
        /// Holds only the icon PictureBoxes, so SetupGrid can remove them without touching the
        /// buttons.
        /// </summary>
        private List<Control> gridItems;
        /// <summary>
        /// (-1, -1) means nothing is selected and suppresses the highlight.
        /// </summary>
        private RowColumnPair selectedItemCoordinates = new RowColumnPair(-1, -1);
        private DateTime today;
        /// <summary>
        /// Earliest date the previous button may page back to; set before Today so the button state
        /// can be computed.
        /// </summary>
        private DateTime firstDate;
        private string monthText;
        /// <summary>
        /// Cancellation is enabled so the paging buttons can stop a pre-cache run for the old
        /// window.
        /// </summary>
        private BackgroundWorker backgroundWorker = new BackgroundWorker() { WorkerSupportsCancellation = true };

        private IContainer components;
        private BlackGlowingButton previousButton;
        private BlackGlowingButton nextButton;

        public JaldalixLiteScanReportTimeline()
        {
            try
            {
                InitializeComponent();
                // The control paints everything itself in OnPaint, and double buffering avoids
                // flicker when the grid is invalidated.
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

                eventDataStore = new EventDataStore();
                historyLogs = new List<CategoryHistoryLog>();
                dayStateToImageMap = new Dictionary<DayState, Image>();
                gridItems = new List<Control>();

                backgroundWorker.DoWork += new DoWorkEventHandler(PreCacheData);

                // A zero first-run timestamp falls back to now, which keeps the previous button
                // disabled because no earlier page is after today.
                if (eventDataStore.firstApplicationRun().getUnixTimeStamp() == 0)
                {
                    firstDate = DateTime.Now;
                }
                else
                {
                    firstDate = DateTimeUtility.ToSystemDateTime(eventDataStore.firstApplicationRun());
                }

                // The image map and the logs must exist before Today is assigned, because its
                // setter builds the grid from them; the default today is DateTime.MinValue, so
                // this first assignment always triggers the update.
                InitImageStateMap();
                InitHistoryLogs();
                Today = DateTime.Now;
            }
            catch (Exception ex)
            {
                string var = ex.Message;
            }
        }

        /// <summary>
        /// Assigning a new date re-centres the whole view; assigning a time on the same date does
        /// nothing.
        /// </summary>
        private DateTime Today
        {
            get
            {
                return today;
            }

            set
            {
                if (today.Date != value.Date)
                {
                    // Future dates are clamped to now, so paging forward past today lands exactly
                    // on today, e.g. 20 days before today plus 26 becomes today.
                    today = value.Date > DateTime.Today ? DateTime.Now : value;
                    nextButton.Enabled = today.Date != DateTime.Today;
                    // Enabled only when the previous window's last day, Today minus NumberOfDays,
                    // is after the first-run date.
                    previousButton.Enabled = today.Date.AddDays(-NumberOfDays) > firstDate.Date;
                    // Logs are reloaded before SetupGrid because SetupGrid asks them for day
                    // states; the month text must be ready before Invalidate paints the header.
                    UpdateHistoryLogs();
                    SetupGrid();
                    UpdateMonthText();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Builds the header text by stepping month by month from the window's first day, e.g. a
        /// window from Feb 13 to Mar 10 gives February and March: Mar 13 is past Today but still in
        /// Today's month, so March is kept, and Apr 13 stops the loop.
        /// </summary>
        private void UpdateMonthText()
        {
            monthText = "";
            for (DateTime day = Today.AddDays(1 - NumberOfDays).Date, lastDay = day; day <= Today.Date || day.Month == Today.Month; day = day.AddMonths(1))
            {
                // lastDay stays the first day, so every month after the first is preceded by the
                // separator.
                if (day != lastDay)
                {
                    monthText += " / ";
                }
                monthText += day.ToString("MMMM yyyy");
            }
        }

        private void InitHistoryLogs()
        {
            historyLogs.Clear();
            historyLogs.Add(new HardwareTestsHistoryLog(MeldanixLocalization.GetString("Category.hardware.scan"), null, "hardwarescan"));
            historyLogs.Add(new HardwareTestsHistoryLog(MeldanixLocalization.GetString("Category.hardware.tests"), "hardwarescan", null));
            historyLogs.Add(new SystemChangesHistoryLog(MeldanixLocalization.GetString("Category.system.changes")));
            historyLogs.Add(new CriticalEventsHistoryLog(MeldanixLocalization.GetString("Category.critical.events")));
            historyLogs.Add(new PerformanceHistoryLog(MeldanixLocalization.GetString("Category.performance")));
            RestorePointsHistoryLog log = new RestorePointsHistoryLog(MeldanixLocalization.GetString("Category.restore.points"));
            log.RestorePointAdded += restorePointAdded;
            log.RestorePointRemoved += restorePointRemoved;
            historyLogs.Add(log);
        }

        /// <summary>
        /// Any DayState handed to AddGridItem must have an entry here, or the dictionary lookup
        /// throws; Add also throws on duplicates, so this runs only once, from the constructor.
        /// </summary>
        private void InitImageStateMap()
        {
            // Clear maps to no image, but SetupGrid never creates icons for Clear days.
            dayStateToImageMap.Add(DayState.Clear, null);
            dayStateToImageMap.Add(DayState.Information, ImageManager.GetImage(@"historyreport\history_report_blue"));
            dayStateToImageMap.Add(DayState.Critical, ImageManager.GetImage(@"historyreport\history_report_red"));
            dayStateToImageMap.Add(DayState.Healthy, ImageManager.GetImage(@"historyreport\history_report_green"));
            dayStateToImageMap.Add(DayState.Medium, ImageManager.GetImage(@"historyreport\history_report_yellow"));
            dayStateToImageMap.Add(DayState.TestIgnored, ImageManager.GetImage(@"historyreport\history_report_gray"));
            dayStateToImageMap.Add(DayState.TestInterrupted, ImageManager.GetImage(@"historyreport\history_report_black"));
            dayStateToImageMap.Add(DayState.ScriptletIgnored, ImageManager.GetImage(@"historyreport\history_report_gray"));
        }

        private void UpdateHistoryLogs()
        {
            // The window covers NumberOfDays dates ending at Today, e.g. 26 days from Today minus
            // 25.
            DateTime startDate = Today.AddDays(1 - NumberOfDays).Date;
            foreach (CategoryHistoryLog log in historyLogs)
            {
                log.UpdateLogs(eventDataStore, startDate, Today);
            }

            // RunWorkerAsync throws while the worker is still busy, for example with a cancelled
            // run that has not finished, so this timer polls every 100 ms until the worker is idle
            // and then starts the pre-cache once.
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += delegate(object sender, EventArgs a)
                          {
                              if (backgroundWorker.IsBusy)
                              {
                                  timer.Start();
                              }
                              else
                              {
                                  timer.Stop();
                                  backgroundWorker.RunWorkerAsync();
                              }
                          };
            timer.Start();
        }

        /// <summary>
        /// Rebuilds all icons for the current window: the old icons are removed from Controls
        /// first, then a PictureBox is added for each non-clear day and log pair.
        /// </summary>
        private void SetupGrid()
        {
            foreach (Control item in gridItems)
            {
                this.Controls.Remove(item);
            }
            gridItems.Clear();

            // Iterates from the oldest day to Today, so column NumberOfDays - i - 1 puts the
            // oldest day in column 0 and Today in the last column.
            for (int i = NumberOfDays - 1; i >= 0; i--)
            {
                DateTime day = Today.AddDays(-i);
                int rowNum = 0;
                foreach (CategoryHistoryLog log in historyLogs)
                {
                    DayState dayState = log.GetDayState(day);
                    if (dayState != DayState.Clear)
                    {
                        AddGridItem(
                            new RowColumnPair(rowNum, NumberOfDays - i - 1),
                            day,
                            dayState,
                            log.GetToolTip(day)
                        );
                    }
                    // Incremented for every log, including days that are clear, so the row always
                    // equals the log's index.
                    rowNum++;
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread and repeats SetupGrid's day and log walk, asking each log to
        /// pre-cache only days that have an icon.
        /// </summary>
        private void PreCacheData(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker w = sender as BackgroundWorker;
            for (int i = NumberOfDays - 1; i >= 0; i--)
            {
                DateTime day = Today - new TimeSpan(i, 0, 0, 0);
                foreach (CategoryHistoryLog log in historyLogs)
                {
                    // Cancellation is checked before every log, so a paging click stops the run
                    // within one PreCacheDay call.
                    if (w.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    DayState dayState = log.GetDayState(day);
                    if (dayState != DayState.Clear)
                    {
                        log.PreCacheDay(day, w);
                    }
                }
            }
        }

        /// <summary>
        /// Icons are 4 pixels smaller than a cell, and GetLocation insets them by 2, which centres
        /// them. The Tag keeps the grid position so OnResize can move the icon.
        /// </summary>
        private void AddGridItem(RowColumnPair rcp, DateTime day, DayState dayState, JALDALIXHistoryToolTipForm toolTipForm)
        {
            Image scanStateImage = dayStateToImageMap[dayState];
            PictureBox pb = new PictureBox()
                                {
                                    Image = scanStateImage,
                                    Height = CellSize - 4,
                                    Width = CellSize - 4,
                                    Tag = rcp,
                                    Location = GetLocation(rcp),
                                    SizeMode = PictureBoxSizeMode.StretchImage,
                                    Cursor = Cursors.Hand
                                };

            // Icon clicks go to the PictureBox rather than to this control's OnMouseUp, so they
            // select the cell here.
            pb.Click += delegate { OnGridItemClick(rcp, day, false); };
            pb.MouseEnter += delegate
                             {
                                 toolTipForm.PrettyShow(pb);
                             };
            pb.MouseLeave += delegate
                             {
                                 toolTipForm.PrettyHide(pb);
                             };

            this.Controls.Add(pb);
            gridItems.Add(pb);
        }

        /// <summary>
        /// Row + 1 skips the day-number row; e.g. row 0, column 0 with GridLeft 91 and GridTop 37
        /// gives (93, 62).
        /// </summary>
        private Point GetLocation(RowColumnPair rcp)
        {
            return new Point(GridLeft + rcp.Column * (CellSize + CellSpacing) + 2,
                GridTop + (rcp.Row + 1) * (CellSize + CellSpacing) + 2);
        }

        /// <summary>
        /// Reselecting the current cell is ignored unless forced, which the restore-point handlers
        /// use to re-raise the event after the icon changes.
        /// </summary>
        private void OnGridItemClick(RowColumnPair rcp, DateTime day, bool forceReselect)
        {
            if (!forceReselect && rcp.Row == selectedItemCoordinates.Row && rcp.Column == selectedItemCoordinates.Column) return;

            selectedItemCoordinates = rcp;
            Invalidate();

            MainController.Instance.ViewController.SetCursor(CursorTypes.WaitCursor);
            // Counts through the logs to find the one at index rcp.Row; a row past the last log
            // matches none, so no event is raised.
            int j = 0;
            foreach (CategoryHistoryLog log in historyLogs)
            {
                if (j++ == rcp.Row)
                {
                    if (CategoryEntryClicked != null)
                    {
                        CategoryEntryClicked(this, new CategoryHistoryLogEventArgs(day, log));
                    }
                    break;
                }
            }
            MainController.Instance.ViewController.SetCursor(CursorTypes.Default);
        }

        /// <summary>
        /// With the designer values this is 23 + 2 * 7 = 37: the header band sits above the grid
        /// with a margin equal to the button's top offset above and below.
        /// </summary>
        private int GridTop { get { return previousButton.Height + previousButton.Top * 2; } }
        /// <summary>
        /// The grid is right-aligned and the label column takes whatever width is left; at a width
        /// of 690 this is 690 - 598 - 1 = 91.
        /// </summary>
        private int GridLeft { get { return this.Width - NumberOfDays * (CellSize + CellSpacing) - CellSpacing; } }

        /// <summary>
        /// GridLeft depends on Width, so the previous button and every icon move on resize. Each
        /// PictureBox child's Tag is cast to RowColumnPair, so any PictureBox added to this control
        /// must carry one.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            previousButton.Left = GridLeft + 10;
            foreach (Control c in Controls)
            {
                PictureBox pbox = c as PictureBox;
                if (pbox != null)
                {
                    c.Location = GetLocation((RowColumnPair)pbox.Tag);
                }
            }
            base.OnResize(e);
        }

        /// <summary>
        /// Paints back to front: the header, then NumberOfDays columns' day numbers and separators
        /// over the Count + 1 row fills, then the selection on top. Icons are child controls and
        /// paint themselves.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                int left = GridLeft;
                int top = GridTop;

                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                DrawHeader(e.Graphics, left, top);
                for (int i = 0; i <= historyLogs.Count; i++)
                {
                    DrawRow(e.Graphics, top + i * (CellSize + CellSpacing), i, left);
                }
                for (int i = 0; i < NumberOfDays; i++)
                {
                    DrawColumn(e.Graphics, left + i * (CellSize + CellSpacing), top, Today.AddDays(i - NumberOfDays + 1).Day);
                }
                DrawSelectionRectangle(e.Graphics, left, top);
            }
            catch (Exception)
            {
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Highlights the selected cell, its day number in the top row and its label area on the
        /// left. The -3 offset undoes the 2-pixel icon inset and starts the box on the spacing line
        /// before the cell.
        /// </summary>
        private void DrawSelectionRectangle(Graphics g, int left, int top)
        {
            if (selectedItemCoordinates.Row >= 0 && selectedItemCoordinates.Column >= 0)
            {
                Pen p = new Pen(SelectedItemBorderColor, 2.0f);
                Point pointInGrid = GetLocation(selectedItemCoordinates);
                pointInGrid.Offset(-3, -3);
                g.DrawRectangle(p, pointInGrid.X, pointInGrid.Y, CellSize + 1, CellSize);
                g.DrawRectangle(p, pointInGrid.X, top, CellSize + 1, CellSize - 1);
                g.DrawRectangle(p, 0, pointInGrid.Y, left - 1, CellSize);
            }
        }

        /// <summary>
        /// Fills a band with rounded top corners over the day columns only, from x to the right
        /// edge and from y = 1 down to the grid top, then centres the month text in it.
        /// </summary>
        private void DrawHeader(Graphics g, int x, int height)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddLine(x, height - CellSpacing, x, CornerRadius + 1);
            gp.AddArc(x, 1, CornerRadius, CornerRadius, 180, 90);
            gp.AddLine(x + CornerRadius, 1, Width - CornerRadius - 1, 1);
            gp.AddArc(Width - CornerRadius - 1, 1, CornerRadius, CornerRadius, 270, 90);
            gp.AddLine(Width - 1, CornerRadius + 1, Width - 1, height - CellSpacing);

            g.FillPath(new SolidBrush(OddBgColor), gp);
            // A 3-pixel background-coloured line separates the header from the day-number row.
            g.DrawLine(new Pen(GridBackgroundColor, CellSpacing + 2), x, height - CellSpacing, Width - 1, height - CellSpacing);

            SizeF textSize = g.MeasureString(monthText, MonthTextFont.Font);
            g.DrawString(monthText, MonthTextFont.Font, Brushes.Black, x + (Width - x - textSize.Width) / 2, (height - textSize.Height) / 2);
        }

        /// <summary>
        /// Row 0 is the day-number row and gets a rounded top-left corner because the header does
        /// not extend over the label column. Row historyLogs.Count is the last row and gets rounded
        /// bottom corners. Rows 1 to Count show the label of historyLogs[row - 1].
        /// </summary>
        private void DrawRow(Graphics g, int y, int row, int textWidth)
        {
            GraphicsPath gp = new GraphicsPath();

            if (row == historyLogs.Count)
            {
                gp.AddArc(0, y + CellSize - CornerRadius, CornerRadius, CornerRadius, 90, 90);
            }
            gp.AddLine(0, row == historyLogs.Count ? y + CellSize - CornerRadius : y + CellSize, 0, row == 0 ? y + CornerRadius : y);
            if (row == 0)
            {
                gp.AddArc(0, y, CornerRadius, CornerRadius, 180, 90);
            }

            gp.AddLine(row == 0 ? CornerRadius : 0, y, Width - 1, y);
            gp.AddLine(Width - 1, y, Width - 1, row == historyLogs.Count ? y + CellSize - CornerRadius : y + CellSize);

            if (row == historyLogs.Count)
            {
                gp.AddArc(Width - CornerRadius - 1, y + CellSize - CornerRadius, CornerRadius, CornerRadius, 0, 90);
            }

            g.FillPath(new SolidBrush(row % 2 == 0 ? EvenBgColor : OddBgColor), gp);

            // Every row except the last gets a separator line along its bottom edge.
            if (row < historyLogs.Count)
            {
                g.DrawLine(new Pen(GridBackgroundColor, CellSpacing + 2), 0, y + CellSize, Width - 1, y + CellSize);
            }

            if (row > 0 && row <= historyLogs.Count)
            {
                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
                // The label is measured and drawn without wrapping, clipped to the label column,
                // whose width is GridLeft minus a 5-pixel margin.
                SizeF s = g.MeasureString(historyLogs[row - 1].LocalizedName, LabelFont.Font, textWidth - 5, sf);
                int top = (int)(y + (CellSize - s.Height) / 2);
                g.DrawString(historyLogs[row - 1].LocalizedName, LabelFont.Font, Brushes.Black, new RectangleF(5, top, textWidth - 5, s.Height), sf);
            }
        }

        /// <summary>
        /// Draws the day-of-month number centred in the top cell, then a vertical separator to the
        /// left of the column that runs through all Count + 1 rows, e.g. 7 * 23 - 1 = 160 pixels
        /// for six logs.
        /// </summary>
        private void DrawColumn(Graphics g, int x, int y, int day)
        {
            // The default font size is divided by the DPI factor.
            Font smallFont = new Font(
                SmartFont.DefaultFont.FontFamily,
                SmartFont.DefaultFont.Size / UtilDPIFactor.getDPIFactor());
            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            SizeF s = g.MeasureString(day.ToString(), smallFont, CellSize, sf);
            g.DrawString(day.ToString(),
                smallFont,
                Brushes.Black,

                new RectangleF(x + (CellSize - s.Width) / 2, y + (CellSize - s.Height) / 2, s.Width, s.Height),
                sf
            );
            g.DrawLine(new Pen(GridBackgroundColor, CellSpacing + 1), x - CellSpacing, y, x - CellSpacing, y + (CellSize + CellSpacing) * (historyLogs.Count + 1) - CellSpacing);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            RowColumnPair rcp = GetCoordinates(e.X, e.Y);
            if (rcp.Column != -1 && rcp.Row != -1)
            {
                // Column 0 is Today minus NumberOfDays - 1, matching SetupGrid's column order.
                OnGridItemClick(rcp, Today.AddDays(rcp.Column - NumberOfDays + 1), false);
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Rows are counted below the day-number row; points left of or above the grid give (-1,
        /// -1). Integer division assigns spacing pixels to the cell before them, e.g. x = GridLeft
        /// + 23 is column 1.
        /// </summary>
        private RowColumnPair GetCoordinates(int x, int y)
        {
            int left = GridLeft;
            int top = GridTop + CellSize + CellSpacing;
            // Only the left and top edges are checked, so a point below the last row gives a row
            // with no log.
            if (x < left || y < top) return new RowColumnPair(-1, -1);

            return new RowColumnPair((y - top) / (CellSize + CellSpacing), (x - left) / (CellSize + CellSpacing));
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            MainController.Instance.ViewController.SetCursor(CursorTypes.WaitCursor);
            // Cancelling lets the pre-cache timer started by the Today setter run the worker for
            // the new window once the old run stops.
            if (backgroundWorker.IsBusy)
            {
                backgroundWorker.CancelAsync();
            }
            Today = Today.AddDays(NumberOfDays);
            // The window changes, so the old selection no longer points at the same day.
            selectedItemCoordinates = new RowColumnPair(-1, -1);
            MainController.Instance.ViewController.SetCursor(CursorTypes.Default);
        }

        private void previousButton_Click(object sender, EventArgs e)
        {
            MainController.Instance.ViewController.SetCursor(CursorTypes.WaitCursor);
            if (backgroundWorker.IsBusy)
            {
                backgroundWorker.CancelAsync();
            }
            Today = Today.AddDays(-NumberOfDays);
            selectedItemCoordinates = new RowColumnPair(-1, -1);
            MainController.Instance.ViewController.SetCursor(CursorTypes.Default);
        }

        /// <summary>
        /// Locates the old icon in the restore-point row by its screen position, since Location is
        /// compared by value with GetLocation for the event's column.
        /// </summary>
        private void restorePointRemoved(object sender, RestorePointsHistoryLog.RestorePointEventArgs e)
        {
            // Remove the old icon
            RowColumnPair rcp = new RowColumnPair(historyLogs.Count - 1, e.DayIndex);
            for (int i = 0; i < gridItems.Count; i++)
            {
                if (gridItems[i].Location == GetLocation(rcp))
                {
                    Controls.Remove(gridItems[i]);
                    gridItems.RemoveAt(i);
                    break;
                }
            }

            // Add in the new one if there is one
            if (!e.UpdatedDayState)
            {
                // An Information icon is added back only when UpdatedDayState is false.
                AddGridItem(
                    rcp,
                    e.RestorePoint.Time.Date,
                    DayState.Information,
                    historyLogs[historyLogs.Count - 1].GetToolTip(e.RestorePoint.Time.Date)
                );
            }

            // Update Display
            if (selectedItemCoordinates.Row == rcp.Row && selectedItemCoordinates.Column == rcp.Column)
            {
                // The event's restore-point date is passed as the cell's day when the selected
                // cell is re-raised.
                OnGridItemClick(selectedItemCoordinates, e.RestorePoint.Time.Date, true);
            }
        }

        /// <summary>
        /// Same replacement as restorePointRemoved, except an Information icon is always added for
        /// the event's column.
        /// </summary>
        private void restorePointAdded(object sender, RestorePointsHistoryLog.RestorePointEventArgs e)
        {
            // Remove the old icon
            RowColumnPair rcp = new RowColumnPair(historyLogs.Count - 1, e.DayIndex);
            for (int i = 0; i < gridItems.Count; i++)
            {
                if (gridItems[i].Location == GetLocation(rcp))
                {
                    Controls.Remove(gridItems[i]);
                    gridItems.RemoveAt(i);
                    break;
                }
            }

            // Add in the new one as an information icon
            AddGridItem(
                rcp,
                e.RestorePoint.Time.Date,
                DayState.Information,
                historyLogs[historyLogs.Count - 1].GetToolTip(e.RestorePoint.Time.Date)
            );

            // Update Display
            if (selectedItemCoordinates.Row == rcp.Row && selectedItemCoordinates.Column == rcp.Column)
            {
                OnGridItemClick(selectedItemCoordinates, e.RestorePoint.Time.Date, true);
            }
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
        /// Creates the two paging buttons, anchored top-right, and sets a default size of 690 x
        /// 300. Auto-scaling is off, so the fixed pixel sizes stay as set. OnResize later overrides
        /// the previous button's left position.
        /// </summary>
        private void InitializeComponent()
        {
            this.nextButton = new BlackGlowingButton();
            this.previousButton = new BlackGlowingButton();
            this.SuspendLayout();

            this.nextButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nextButton.ApplyDialogStyle = true;
            this.nextButton.Location = new Point(621, 7);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new Size(55, 23);
            this.nextButton.TabIndex = 1;
            this.nextButton.Text = ">";
            this.nextButton.ToolTipText = "";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new EventHandler(this.nextButton_Click);

            this.previousButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.previousButton.ApplyDialogStyle = true;
            this.previousButton.Location = new Point(200, 7);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new Size(55, 23);
            this.previousButton.TabIndex = 0;
            this.previousButton.Text = "<";
            this.previousButton.ToolTipText = "";
            this.previousButton.UseVisualStyleBackColor = true;
            this.previousButton.Click += new EventHandler(this.previousButton_Click);

            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.previousButton);
            this.Name = "JaldalixLiteScanReportTimeline";
            this.Size = new Size(690, 300);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A mutable reference type compared field by field everywhere in this control. Row indexes
        /// historyLogs and Column 0 is the oldest day.
        /// </summary>
        private class RowColumnPair
        {
            public int Row;
            public int Column;
            public RowColumnPair(int row, int column)
            {
                Row = row;
                Column = column;
            }
        }
    }

    /// <summary>
    /// Carries the selected cell's date and the log of its row to CategoryEntryClicked handlers.
    /// </summary>
    public class CategoryHistoryLogEventArgs : EventArgs
    {
        public readonly DateTime Day;
        public readonly CategoryHistoryLog Log;
        public CategoryHistoryLogEventArgs(DateTime day, CategoryHistoryLog log)
        {
            Day = day;
            Log = log;
        }
    }
}
