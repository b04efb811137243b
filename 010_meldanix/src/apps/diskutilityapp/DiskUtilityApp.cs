using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.windows.dialogs.carecenter;
using meldanix.apps.diskutilityapp.PieChart;
using meldanix.apps.diskutilityapp.TreeMap;

namespace meldanix.apps.diskutilityapp
{
    /// <summary>
    /// The disk utility page: a drive selector, a scan button and a settings link, the pie chart of
    /// the active drive's categories beside the treemap of its folders, and the files of the
    /// category last clicked in the pie. Scan updates come from the provider, off the UI thread,
    /// and are posted to it.
    /// </summary>
    public class DiskUtilityApp : UserControl, IPieChartParent
    {
        private readonly DriveInfoProvider provider = new DriveInfoProvider();
        private DriveInfoCategorizer categorizer;

        private DoubleBufferedTableLayoutPanel layoutPanel;
        private ComboBox driveCombo;
        private SmartButton scanButton;
        private SmartLinkLabel settingsLink;
        private PieChartControl pieChart;
        private Treemap treemap;
        private ListView fileList;

        public DiskUtilityApp()
        {
            InitializeComponent();

            // The scan delegates must be stored before the first drive is made active, since
            // ChangeActiveDrive attaches them to its categorizer.
            provider.RegisterForScanUpdates(OnScanStarted, OnScanProgress, OnScanStopped);
            provider.RegisterForDriveUpdates(OnDriveAdded, OnDriveRemoved);
        }

        private void InitializeComponent()
        {
            layoutPanel = new DoubleBufferedTableLayoutPanel();
            driveCombo = new ComboBox();
            scanButton = new SmartButton();
            settingsLink = new SmartLinkLabel();
            pieChart = new PieChartControl(this);
            treemap = new Treemap();
            fileList = new ListView();
            layoutPanel.SuspendLayout();
            SuspendLayout();

            driveCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            driveCombo.Width = 200;
            driveCombo.SelectedIndexChanged += driveCombo_SelectedIndexChanged;

            scanButton.AutoSize = true;
            scanButton.Text = MeldanixLocalization.GetString("drivespace.button.scan");
            scanButton.Click += scanButton_Click;

            settingsLink.AutoSize = true;
            settingsLink.Anchor = AnchorStyles.Left;
            settingsLink.Text = MeldanixLocalization.GetString("drivespace.settings");
            settingsLink.LinkClicked += settingsLink_LinkClicked;

            pieChart.Dock = DockStyle.Fill;
            treemap.Dock = DockStyle.Fill;

            fileList.Dock = DockStyle.Fill;
            fileList.View = View.Details;
            fileList.FullRowSelect = true;
            fileList.Columns.Add(MeldanixLocalization.GetString("drivespace.list.name"), 200);
            fileList.Columns.Add(MeldanixLocalization.GetString("drivespace.list.size"), 80);
            fileList.Columns.Add(MeldanixLocalization.GetString("drivespace.list.date"), 120);
            fileList.Columns.Add(MeldanixLocalization.GetString("drivespace.list.folder"), 300);

            layoutPanel.Dock = DockStyle.Fill;
            layoutPanel.ColumnCount = 4;
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35F));
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 65F));
            layoutPanel.RowCount = 3;
            layoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 65F));
            layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 35F));
            layoutPanel.Controls.Add(driveCombo, 0, 0);
            layoutPanel.Controls.Add(scanButton, 1, 0);
            layoutPanel.Controls.Add(settingsLink, 2, 0);
            layoutPanel.Controls.Add(pieChart, 0, 1);
            layoutPanel.SetColumnSpan(pieChart, 3);
            layoutPanel.Controls.Add(treemap, 3, 1);
            layoutPanel.Controls.Add(fileList, 0, 2);
            layoutPanel.SetColumnSpan(fileList, 4);

            Controls.Add(layoutPanel);
            Name = "DiskUtilityApp";
            RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : RightToLeft.No;
            layoutPanel.ResumeLayout(false);
            layoutPanel.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Runs the operation now on the UI thread, or posts it there from another thread.
        /// </summary>
        private void RunOnUIThread(MethodInvoker operation)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(operation);
            }
            else
            {
                operation();
            }
        }

        #region drives

        private void OnDriveAdded(DriveInfo drive)
        {
            RunOnUIThread(delegate
            {
                foreach (DriveInfoWrapper item in driveCombo.Items)
                {
                    if (item.Drive.Name == drive.Name)
                    {
                        return;
                    }
                }
                driveCombo.Items.Add(new DriveInfoWrapper(drive));
                if (driveCombo.SelectedIndex < 0)
                {
                    driveCombo.SelectedIndex = 0;
                }
            });
        }

        private void OnDriveRemoved(DriveInfo drive)
        {
            RunOnUIThread(delegate
            {
                foreach (DriveInfoWrapper item in driveCombo.Items)
                {
                    if (item.Drive.Name == drive.Name)
                    {
                        bool wasSelected = driveCombo.SelectedItem == item;
                        driveCombo.Items.Remove(item);
                        if (wasSelected && driveCombo.Items.Count > 0)
                        {
                            driveCombo.SelectedIndex = 0;
                        }
                        return;
                    }
                }
            });
        }

        private void driveCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            DriveInfoWrapper selected = driveCombo.SelectedItem as DriveInfoWrapper;
            if (selected != null)
            {
                fileList.Items.Clear();
                treemap.Model = null;
                provider.ChangeActiveDrive(selected.Drive);
            }
        }

        #endregion

        #region scan

        private void scanButton_Click(object sender, EventArgs e)
        {
            DriveInfoWrapper selected = driveCombo.SelectedItem as DriveInfoWrapper;
            if (selected != null)
            {
                // A scan running on this drive is stopped instead.
                provider.Scan(selected.Drive);
            }
        }

        private void OnScanStarted()
        {
            RunOnUIThread(delegate
            {
                scanButton.Text = MeldanixLocalization.GetString("drivespace.button.stop");
                driveCombo.Enabled = false;
                fileList.Items.Clear();
                treemap.Model = null;
            });
        }

        private void OnScanProgress(object sender, EventArgs e)
        {
            DriveInfoCategorizer source = (DriveInfoCategorizer)sender;
            RunOnUIThread(delegate
            {
                categorizer = source;
                pieChart.SetSlices(new List<ISliceData>(source.categoryData));
                if (!source.ProcessingScanData && treemap.Model == null)
                {
                    ShowTreemap();
                }
            });
        }

        private void OnScanStopped()
        {
            RunOnUIThread(delegate
            {
                scanButton.Text = MeldanixLocalization.GetString("drivespace.button.scan");
                driveCombo.Enabled = true;
                ShowTreemap();
            });
        }

        /// <summary>
        /// The treemap shows the folders of the last scan of the active drive, once its root has
        /// been recorded.
        /// </summary>
        private void ShowTreemap()
        {
            if (categorizer != null && categorizer.GetRootFolderData() != null)
            {
                treemap.Model = new DiskTreemapEntry(categorizer.folderData, categorizer.Drive.RootDirectory.FullName);
            }
        }

        #endregion

        private void settingsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (CustomizePieDialog dialog = new CustomizePieDialog())
            {
                dialog.ShowDialog(this);
            }
        }

        #region IPieChartParent

        public DriveInfoProvider GetScanHelper()
        {
            return provider;
        }

        /// <summary>
        /// True when the active drive has a category of that name holding files.
        /// </summary>
        public bool CheckCategory(string check)
        {
            CategoryData category = FindCategory(check);
            return category != null && category.NumberFiles > 0;
        }

        /// <summary>
        /// Lists the files of the named category of the active drive.
        /// </summary>
        public void UpdateListView(string category)
        {
            fileList.BeginUpdate();
            fileList.Items.Clear();
            CategoryData data = FindCategory(category);
            if (data != null)
            {
                foreach (FileData file in data.Files)
                {
                    fileList.Items.Add(new ListViewItem(new string[] { file.DisplayName, file.NiceBytesSize, file.LastChangeDateString, file.Directory }));
                }
            }
            fileList.EndUpdate();
        }

        private CategoryData FindCategory(string name)
        {
            if (categorizer != null)
            {
                foreach (CategoryData data in categorizer.categoryData)
                {
                    if (data.Name == name)
                    {
                        return data;
                    }
                }
            }
            return null;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                provider.UnregisterForDriveUpdates(OnDriveAdded, OnDriveRemoved);
                provider.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
