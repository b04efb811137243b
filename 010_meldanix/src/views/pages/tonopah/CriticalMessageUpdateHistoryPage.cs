/*
 * Shows the payloads from the Tonopah client in a table, one row per payload marked as displayed
 * to the user. The constructor writes the column headers into row 0 through LoadHeaders, then
 * LoadTable fetches every payload. For each displayed payload, GetStatus turns its status into an
 * icon name, a status text and a date string in a StatusData. AddCriticalMessageRow then places
 * these, with the title and version, in columns 0 to 4 through one Add helper per cell. The table
 * is only filled during construction.
 */
using asapi;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.datetime;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using System.Windows.Forms;

namespace meldanix.views.pages.tonopah
{
    public class CriticalMessageUpdateHistoryPage : UserControl
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(CriticalMessageUpdateHistoryPage));
        private static EventDataStore eventDataStore = new EventDataStore();

        private System.ComponentModel.IContainer components = null;
        private DoubleBufferedPanel criticalMessageMainPanel;
        private DoubleBufferedTableLayoutPanel criticalMessageTable;

        /// <summary>
        /// Headers go in before the rows because LoadTable starts writing at row 1.
        /// </summary>
        public CriticalMessageUpdateHistoryPage()
        {
      
            InitializeComponent();
            this.criticalMessageMainPanel.Dock = DockStyle.Fill;
            this.criticalMessageTable.AutoSize = true;
            LoadHeaders();
            LoadTable();
        }

        /// <summary>
        /// Hidden payloads do not use a row, so the rows stay contiguous. For example, with three
        /// payloads where the second is hidden, rows 1 and 2 are filled. Column 0 holds the status
        /// icon, under an empty header cell.
        /// </summary>
        private void LoadTable()
        {
            int currentColumn;
            int currentRow = 1;
            tonopahclient.PayloadList payloadList = MainController.Instance.Tonopah.GetAllPayloads();
            
            for (uint i = (uint)0; i < payloadList.size(); i++)
            {
                tonopahclient.Payload cmessage = payloadList.@get(i);
                StatusData sd = GetStatus(cmessage);
                currentColumn = 0;
                if (cmessage.displayedToUser())
                {
                    AddCriticalMessageRow(currentRow++, currentColumn, sd, cmessage.title(), cmessage.version());
                }
            }
        }

        /// <summary>
        /// Download and install successes take their date from the payload's matching timestamp,
        /// converted through asapi.DateTime. For ready-to-download and for every other status, date
        /// keeps the StatusData default, which is today's short date. Any status not matched above
        /// is shown as "fail" / "Failure".
        /// </summary>
        private StatusData GetStatus(tonopahclient.Payload p)
        {
            StatusData statusData = new StatusData();
            if (p.status().operatorEquals(tonopahclient.PayloadStatus.DOWNLOAD_SUCCEEDED()))
            {
                statusData.image = "circle_orange";
                statusData.status = "Downloaded";
                statusData.date = DateTimeUtility.ToSystemDate(new asapi.DateTime((int) p.lastDownloadTimestamp()));
            }
            else if (p.status().operatorEquals(tonopahclient.PayloadStatus.INSTALLATION_SUCCEEDED()))
            {
                statusData.image = "pass-2";
                statusData.status = "Installed";
                statusData.date = DateTimeUtility.ToSystemDate(new asapi.DateTime((int)p.lastInstallTimestamp()));
            }
            else if (p.status().operatorEquals(tonopahclient.PayloadStatus.READY_TO_BE_DOWNLOADED()))
            {
                statusData.image = "circle_blue";
                statusData.status = "Ready to be downloaded";
            }
            else 
            {
                statusData.image = "fail";
                statusData.status = "Failure";
            }
            return statusData;
        }

        /// <summary>
        /// Each call moves col one step after each cell, so with col 0 the cells land in columns 0
        /// to 4 in the same order as the headers.
        /// </summary>
        private void AddCriticalMessageRow(int row, int col, StatusData sd, string title, string version)
        {
            AddImage(row, col++, sd.image, this.criticalMessageTable);
            AddTitle(row, col++, title, criticalMessageTable);
            AddStatus(row, col++, sd.status, criticalMessageTable);
            AddVersion(row, col++, version, criticalMessageTable);
            AddDate(row, col++, sd.date, criticalMessageTable);
        }

        /// <summary>
        /// Builds a nested two-row table, each row at 50% height, with Reinstall on top and
        /// Rollback below, and places it in one cell. Both button handlers only show a message box.
        /// </summary>
        private void AddRollBackAndReinstallButtons(int row, int col, DoubleBufferedTableLayoutPanel table)
        {
            DoubleBufferedTableLayoutPanel buttonTable = new DoubleBufferedTableLayoutPanel();
            buttonTable.Dock = DockStyle.Fill;
            buttonTable.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            buttonTable.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            SmartButton sample = new SmartButton();
            sample.Dock = DockStyle.Fill;
            sample.Text = "Reinstall";
            sample.Click += click_reinstall;
            buttonTable.Controls.Add(sample, 0, 0);
            sample = new SmartButton();
            sample.Text = "Rollback";
            sample.Dock = DockStyle.Fill;
            sample.Click += click_rollback;
            buttonTable.Controls.Add(sample, 0, 1);
            table.Controls.Add(buttonTable, col, row);
        }

        private void click_rollback(object sender, System.EventArgs e)
        {
            MainController.Instance.ViewController.ShowMessageBox("Under Construction");
        }
        private void click_reinstall(object sender, System.EventArgs e)
        {
            MainController.Instance.ViewController.ShowMessageBox("Under Construction");
        }

        /// <summary>
        /// Loads the 32-pixel image by name and centres it in its cell with no margin or padding.
        /// </summary>
        private void AddImage(int row, int col, string s, DoubleBufferedTableLayoutPanel table)
        {
            PictureBox checkBox = new PictureBox();
            checkBox.Image = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage32(s);
            checkBox.Anchor = AnchorStyles.None;
            checkBox.Margin = new Padding(0);
            checkBox.Padding = new Padding(0);
            checkBox.SizeMode = PictureBoxSizeMode.CenterImage;
            table.Controls.Add(checkBox, col, row);
        }

        /// <summary>
        /// The title, status and version helpers build the same kind of centred, auto-sized label
        /// that stretches left to right; only the text and the cell differ.
        /// </summary>
        private void AddTitle(int row, int col, string s, DoubleBufferedTableLayoutPanel table)
        {
            SmartLabel label = new SmartLabel();
            label.Text = s;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            label.AutoSize = true;
            label.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
            table.Controls.Add(label, col, row);
        }
        private void AddStatus(int row, int col, string s, DoubleBufferedTableLayoutPanel table)
        {
            SmartLabel label = new SmartLabel();
            label.Text = s;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            label.AutoSize = true;
            label.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
            table.Controls.Add(label, col, row);
        }

        private void AddVersion(int row, int col, string s, DoubleBufferedTableLayoutPanel table) 
        {
            SmartLabel label = new SmartLabel();
            label.Text = s;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            label.AutoSize = true;
            label.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
            table.Controls.Add(label, col, row);
        }

        /// <summary>
        /// The date arrives as an already formatted string from StatusData.
        /// </summary>
        private void AddDate(int row, int col, string dt, DoubleBufferedTableLayoutPanel table)
        {
            SmartLabel label = new SmartLabel();
            label.Text = dt.ToString();
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            label.AutoSize = true;
            label.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
            table.Controls.Add(label, col, row);
        }

        /// <summary>
        /// Writes the four header labels in row 0, columns 1 to 4, leaving column 0 empty above the
        /// icons.
        /// </summary>
        private void LoadHeaders()
        {
            SmartLabel sl;
            int row = 0;
            int col = 1;

            sl = new SmartLabel();
            sl.Text = "Title";
            sl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            sl.AutoSize = true;
            sl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom);
            this.criticalMessageTable.Controls.Add(sl, col++, row);
            sl = new SmartLabel();
            sl.Text = "Status";
            sl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            sl.AutoSize = true;
            sl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom);
            this.criticalMessageTable.Controls.Add(sl, col++, row);
            sl = new SmartLabel();
            sl.Text = "Version";
            sl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            sl.AutoSize = true;
            sl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom);
            this.criticalMessageTable.Controls.Add(sl, col++, row);
            sl = new SmartLabel();
            sl.Text = "Date";
            sl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            sl.AutoSize = true;
            sl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom);
            this.criticalMessageTable.Controls.Add(sl, col++, row);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table's first column is a fixed 35 pixels for the icon. The next four share the
        /// width at 25% each, and the second row style takes the remaining height.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.criticalMessageMainPanel = new DoubleBufferedPanel(this.components);
            this.criticalMessageTable = new DoubleBufferedTableLayoutPanel(this.components);
            this.criticalMessageMainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // criticalMessageMainPanel
            // 
            this.criticalMessageMainPanel.AutoScroll = true;
            this.criticalMessageMainPanel.Controls.Add(this.criticalMessageTable);
            this.criticalMessageMainPanel.Dock = DockStyle.Fill;
            this.criticalMessageMainPanel.Location = new System.Drawing.Point(0, 0);
            this.criticalMessageMainPanel.Margin = new Padding(0);
            this.criticalMessageMainPanel.Name = "criticalMessageMainPanel";
            this.criticalMessageMainPanel.Size = new System.Drawing.Size(640, 328);
            this.criticalMessageMainPanel.TabIndex = 0;
            this.criticalMessageMainPanel.ThisThumbScroll = true;
            // 
            // criticalMessageTable
            // 
            this.criticalMessageTable.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.criticalMessageTable.CellBorderStyle = TableLayoutPanelCellBorderStyle.InsetDouble;
            this.criticalMessageTable.ColumnCount = 5;
            this.criticalMessageTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35F));
            this.criticalMessageTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.criticalMessageTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.criticalMessageTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.criticalMessageTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.criticalMessageTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.criticalMessageTable.Location = new System.Drawing.Point(3, 3);
            this.criticalMessageTable.Margin = new Padding(0);
            this.criticalMessageTable.Name = "criticalMessageTable";
            this.criticalMessageTable.RowCount = 2;
            this.criticalMessageTable.RowStyles.Add(new RowStyle());
            this.criticalMessageTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.criticalMessageTable.Size = new System.Drawing.Size(634, 100);
            this.criticalMessageTable.TabIndex = 0;
            // 
            // CriticalMessageUpdateHistoryPage
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.criticalMessageMainPanel);
            this.Name = "CriticalMessageUpdateHistoryPage";
            this.Size = new System.Drawing.Size(640, 328);
            this.criticalMessageMainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Holds one row's display values from GetStatus. The constructor sets dt to the current time
    /// and date to its short date string, so any status that does not overwrite date shows today.
    /// </summary>
    internal class StatusData
    {
        public string status;
        public string image;
        public string date;
        public System.DateTime dt= new System.DateTime();
        public StatusData(){
            dt = System.DateTime.Now;
            this.date = dt.ToShortDateString();
        }
    }



}
