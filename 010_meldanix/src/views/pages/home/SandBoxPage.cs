/*
 * Builds the behaviour behind a tabbed test page. The constructor fills the icon slider, picture
 * boxes and image buttons with images, adds two GlossyButton controls and asks for solution
 * scriptlets, which are shown through OnSolutionsLoaded. The log tab splits a text sysinfo dump
 * into coloured label rows. The drive-scanner tab needs a fixed order. The Init handler
 * (button1_Click) resets state, creates both timers, builds the category table and lists ready
 * drives in the combo box on background workers. scanButton_Click then toggles a DriveStatistics
 * scan, and ScanStopped resets the UI. The update methods turn the scanner's path cache into a
 * progress value and per-category byte totals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using meldanix.apps.diskutilityapp;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.views;
using meldanix.models.sysinfo.log;
using meldanix.views.custom.controls;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers;
using meldanix.views.custom.controls.iconslider;
using meldanix.views.custom.utilities;
using System.Windows.Forms;
using System.IO;

namespace meldanix.views.pages.home
{
    /// <summary>
    /// This page has all sorts of sandboxy things.
    /// </summary>
    public partial class SandBoxPage : UserControl
    {
        /// <summary>
        /// Created by button1_Click with a 100 ms interval, started when a scan starts and stopped
        /// by ScanStopped or by the next Init.
        /// </summary>
        private Timer progressTimer;
        /// <summary>
        /// Created by button1_Click with a 1000 ms interval and started with a scan; ScanStopped
        /// leaves it running, and only the next Init stops it.
        /// </summary>
        private Timer summaryTimer;
        /// <summary>
        /// Non-null only while a scan is running, so scanButton_Click uses it to decide between
        /// starting and stopping.
        /// </summary>
        private DriveStatistics DriveScanner;
        /// <summary>
        /// Right-shift applied to byte counts so they fit the int range of the progress bar;
        /// UpdateProgressBar must use the same shift as the bar's Maximum.
        /// </summary>
        private int progressFactor = 1;
        /// <summary>
        /// Maps a category name to the file extensions counted under it; it is rebuilt by
        /// button1_Click and searched by UpdateSummary.
        /// </summary>
        private Dictionary<string, List<string>> extensionCategories = new Dictionary<string, List<string>>();
        /// <summary>
        /// Per-category byte totals; its keys must cover every key of extensionCategories, because
        /// UpdateSummary indexes it by those keys.
        /// </summary>
        private Dictionary<string, long> categorySizes = new Dictionary<string, long>();

        public SandBoxPage()
        {
            InitializeComponent();
            // Seven icons are added one at a time, and the slider shows them in the order they are
            // added.
            SlidingIcon iconTemp = new SlidingIcon();
            iconTemp.Image = ImageManager.GetImage64("webcam");
            iconSliderControl1.AddSlidingIcon(iconTemp);
            iconTemp = new SlidingIcon();
            iconTemp.Image = ImageManager.GetImage64("globe");
            iconSliderControl1.AddSlidingIcon(iconTemp);
            iconTemp = new SlidingIcon();
            iconTemp.Image = ImageManager.GetImage64("video");
            iconSliderControl1.AddSlidingIcon(iconTemp);
            iconTemp = new SlidingIcon();
            iconTemp.Image = ImageManager.GetImage64("network");
            iconSliderControl1.AddSlidingIcon(iconTemp);
            iconTemp = new SlidingIcon();
            iconTemp.Image = ImageManager.GetImage64("music_note");
            iconSliderControl1.AddSlidingIcon(iconTemp);
            iconTemp = new SlidingIcon();
            iconTemp.Image = ImageManager.GetImage64("floppy_disk");
            iconSliderControl1.AddSlidingIcon(iconTemp);
            iconTemp = new SlidingIcon();
            iconTemp.Image = ImageManager.GetImage64("akilok_red");
            iconSliderControl1.AddSlidingIcon(iconTemp);

            dynamicPictureBox1.Image = ImageManager.GetImage64("akilok_red");
            dynamicPictureBox2.Image = ImageManager.GetImage64("application_icon");
            dynamicPictureBox3.Image = ImageManager.GetImage64("akilok_green");
            dynamicPictureBox4.Image = ImageManager.GetImage64("arrow_right");
            dynamicPictureBox5.Image = ImageManager.GetImage64("warning");
            dynamicPictureBox6.Image = ImageManager.GetImage64("arrow_left");
            dynamicPictureBox7.Image = ImageManager.GetImage64("akilok_blue");
            dynamicPictureBox8.Image = ImageManager.GetImage64("help");
            dynamicPictureBox9.Image = ImageManager.GetImage64("akilok_yellow");

            regularImageButton.Image = ImageManager.GetImage32("home");
            scaledImageButton.ScaledImage = ImageManager.GetImage32("home");

            // This button starts disabled, so its Click (sb_Click) can only fire after the toggle
            // button below has enabled it.
            GlossyButton b = new GlossyButton();
            b.AutoSize = true;
            b.Size = new Size(1, 1);
            b.Padding = new Padding(8, 8, 10, 10);
            b.Location = new Point(200, 200);
            b.Image = ImageManager.GetImage32("application_icon");
            b.ImageAlign = ContentAlignment.MiddleCenter;
            b.Enabled = false;
            b.Click += new EventHandler(sb_Click);
            tabPage6.Controls.Add(b);

            GlossyButton b2 = new GlossyButton();
            b2.Text = "Enable Toggle";
            b2.AutoSize = true;
            b2.Padding = new Padding(8, 8, 10, 10);
            b2.Location = new Point(100, 100);
            // The toggle button keeps the first button in its Tag; sb2_Click reads it back from
            // there, so the two need no field.
            b2.Tag = b;
            b2.Click += new EventHandler(sb2_Click);
            tabPage6.Controls.Add(b2);

            // Solutions arrive through the OnSolutionsLoaded callback instead of a return value,
            // so the viewer is filled whenever the loader calls back.
            MainController.Instance.ScriptletLoader.LoadCategory(Category.Solution, OnSolutionsLoaded);
        }

        void sb_Click(object sender, EventArgs e)
        {
            MeldanixMessageBox.Show("Click!!");
        }

        void sb2_Click(object sender, EventArgs e)
        {
            // Both type checks must pass; a different sender, or a Tag that is not a GlossyButton,
            // makes the click do nothing.
            if (sender is GlossyButton)
            {
                GlossyButton first = sender as GlossyButton;
                if (first.Tag is GlossyButton)
                {
                    GlossyButton second = first.Tag as GlossyButton;
                    second.Enabled = !second.Enabled;
                }
            }
        }

        /// <summary>
        /// Starts the growing of the DynamicPictureBox control that spawned
        /// the event.
        /// </summary>
        /// <param name="sender">A DynamicPictureBox control.</param>
        /// <param name="e">Something.
        /// <see cref="EventArgs"/>.</param>
        private void Grow(object sender, EventArgs e)
        {
            ((DynamicPictureBox)sender).StartGrow();
        }

        /// <summary>
        /// Starts the shrinking of the DynamicPictureBox control that spawned
        /// the event.
        /// </summary>
        /// <param name="sender">A DynamicPictureBox control.</param>
        /// <param name="e">Something.
        /// <see cref="EventArgs"/>.</param>
        private void Shrink(object sender, EventArgs e)
        {
            ((DynamicPictureBox) sender).StartShrink();
        }

        private void OnOfferLoadComplete(List<ViewableScriptlet> viewableScriptlets)
        {
            int i = viewableScriptlets.Count;
        }

        /// <summary>
        /// Makes one SmallActionItem HtmlView per scriptlet and adds them to solutionViewer in list
        /// order.
        /// </summary>
        private void OnHealthActionItemLoadComplete(List<ViewableScriptlet> viewableScriptlets)
        {
            foreach (ViewableScriptlet viewableScriptlet in viewableScriptlets)
            {
                HtmlView view = new HtmlView(DisplayStyle.SmallActionItem,"SandboxPage","MainTemplate");
                view.DisplayScriptlet(viewableScriptlet);
                solutionViewer.Controls.Add(view);
            }
        }

        private ScriptletDisplayer OnSolutionsLoaded(List<ViewableScriptlet> solutions)
        {
            foreach (ViewableScriptlet viewableScriptlet in solutions)
            {
                // Only the scriptlet named exactly "BeginDiagnosis" is shown; every other solution
                // in the list is skipped.
                if (viewableScriptlet.Name == "BeginDiagnosis")
                {
                    HtmlView view = new HtmlView(DisplayStyle.Solution,"SandboxPage","MainTemplate");
                    view.DisplayScriptlet(viewableScriptlet);
                    solutionViewer.Controls.Add(view);
                }
            }
            return null;
        }

        /// <summary>
        /// When you click the button, the logsysinfo tab will fill itself
        /// up with rows of user controls. LOTS of rows.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">EventArgs.</param>
        private void fillLogSysinfoButton_Click(object sender, EventArgs e)
        {
            // Rows are zeroed here because each new label's row index comes from RowCount++ below.
            doubleBufferedTableLayoutPanel1.RowCount = 0;
            doubleBufferedTableLayoutPanel1.RowStyles.Clear();
            TextSysinfoForLogHandler handler = new TextSysinfoForLogHandler();
            SysinfoForLogIterator iterator = new SysinfoForLogIterator(handler);
            iterator.Iterate();
            Random randy = new Random();
            // Splitting on two newlines makes each blank-line-separated block one row;
            // StringSplitOptions.None keeps empty blocks, so they become empty labels.
            string[] rows = handler.ToString().Split(new string[] { Environment.NewLine + Environment.NewLine }, StringSplitOptions.None);
            foreach (string row in rows) 
            {
                SmartLabel label = new SmartLabel();
                label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                label.Width = doubleBufferedTableLayoutPanel1.Width;
                label.AutoSizeVertical = true;
                // ORing a random 24-bit colour with 0xFF000000 forces alpha to 255, so every row
                // is opaque; Next's upper bound is exclusive, so the largest value is 0xFFFFFE.
                label.BackColor = Color.FromArgb((int)(0xFF000000 | (uint)randy.Next(0xFFFFFF)));
                label.Text = row;
                doubleBufferedTableLayoutPanel1.Height += label.Height;
                // The post-increment passes the current count as the row index, then raises it;
                // the first label goes to row 0 and RowCount becomes 1.
                doubleBufferedTableLayoutPanel1.Controls.Add(label, 0, doubleBufferedTableLayoutPanel1.RowCount++);
                doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            
            // The handler is removed before the old timer stops, so a stale timer can no longer
            // call into the page after new ones are created.
            if (progressTimer != null)
            {
                progressTimer.Tick -= progressTimer_Tick;
                progressTimer.Stop();
            }

            if (summaryTimer != null)
            {
                summaryTimer.Tick -= summaryTimer_Tick;
                summaryTimer.Stop();
            }

            // Remove events associated with the Drivescanner
            if (DriveScanner != null)
            {
                // Unsubscribing before StopScan means ScanStopped is not called for the scanner
                // being discarded.
                DriveScanner.OnScanStopped -= ScanStopped;
                DriveScanner.StopScan();
                DriveScanner = null;
            }


            textBox.Text = "";
            driveComboBox.Items.Clear();
            driveComboBox.Enabled = true;
            scanButton.Text = "Start Scan";
            
            progressBar.Visible = false;
            progressPath.Visible = false;

            // Fresh timers are created on every Init; scanButton_Click starts them, so Init must
            // run before a scan can begin.
            progressTimer = new Timer();
            progressTimer.Interval = 100;
            progressTimer.Tick += progressTimer_Tick;
            
            summaryTimer = new Timer();
            summaryTimer.Interval = 1000;
            summaryTimer.Tick += summaryTimer_Tick;

            // Assigning through the indexer replaces each list, so running Init again does not add
            // duplicate extensions.
            extensionCategories["Images"] = new List<string>();
            extensionCategories["Images"].AddRange(new string[] {".jpg",".jpeg",".jpe",".gif",".png",".bmp",".pcx",".tif",".tiff",".tga",".img",".psd",".cpt"});
            extensionCategories["Audio"] = new List<string>();
            extensionCategories["Audio"].AddRange(new string[] { ".mp3", ".mp2", ".ogg", ".wav", ".au", ".ra", ".wma", ".aac", ".m4p", ".m4a" });
            extensionCategories["Video"] = new List<string>();
            extensionCategories["Video"].AddRange(new string[] { ".mpg", ".mpeg", ".mpe", ".qt", ".mov", ".avi", ".wmv", ".swf", ".tivo" });
            extensionCategories["Documents"] = new List<string>();
            extensionCategories["Documents"].AddRange(new string[] { ".doc", ".wpd", ".txt", ".rtf", ".pdf", ".xls", ".wb?", ".wq?" });
            extensionCategories["Programs"] = new List<string>();
            extensionCategories["Programs"].AddRange(new string[] { ".exe", ".dll", ".com", ".vxd", ".drv", ".sys", ".ocx", ".vbx" });
            extensionCategories["Packages"] = new List<string>();
            extensionCategories["Packages"].AddRange(new string[] { ".zip", ".gz", ".tar", ".tgz", ".taz", ".lzh", ".lha", ".arj", ".rar", ".cab", ".wad", ".pkg"});
            extensionCategories["Personal"] = new List<string>();
            extensionCategories["Personal"].AddRange(new string[] { "\\Windows\\Desktop;\\Documents and Settings" });
            extensionCategories["Program Files"] = new List<string>();
            extensionCategories["Program Files"].AddRange(new string[] { "\\Program Files" });
            extensionCategories["Windows"] = new List<string>();
            extensionCategories["Windows"].AddRange(new string[] { "\\WinNT;\\Windows" });
            extensionCategories["Raw-Photos"] = new List<string>();
            extensionCategories["Raw-Photos"].AddRange(new string[] { ".meldanix", ".crw", ".cr2", ".nef", ".raf", ".orf", ".mrw", ".dng", ".kdc", ".thm" });
            extensionCategories["Source-Code"] = new List<string>();
            extensionCategories["Source-Code"].AddRange(new string[] { ".c", ".cc", ".cpp", ".h", ".hpp", ".hxx", ".cxx", ".asm", ".pas", ".s", ".m4", ".lsp", ".86", ".java", ".l", ".y", ".scm", ".pl", ".py" });
            extensionCategories["Object-Files"] = new List<string>();
            extensionCategories["Object-Files"].AddRange(new string[] { ".obj", ".res", ".o", ".lib", ".a", ".lo", ".la", ".pdb", ".pch", ".ilk", ".idb", ".plg", ".class", ".ncb", ".map" });
            extensionCategories["Vector-Art"] = new List<string>();
            extensionCategories["Vector-Art"].AddRange(new string[] { ".ai", ".ps", ".eps", ".wmf", ".emf", ".cdr", ".cmx", ".cgm", ".svg", ".wpg" });
            extensionCategories["Web-Docs"] = new List<string>();
            extensionCategories["Web-Docs"].AddRange(new string[] { ".htm", ".html", ".xml", ".css", ".js", ".php", ".php3", ".asp", ".aspx" });
            extensionCategories["CD-DVD"] = new List<string>();
            extensionCategories["CD-DVD"].AddRange(new string[] { ".iso", ".nrg", ".mdf" });
            // Left empty on purpose: UpdateSummary adds any extension that matches no other list
            // to this key.
            extensionCategories["Unknown"] = new List<string>();
            extensionCategories["Unknown"].AddRange(new string[] { });

            // Runs after the table is built so both dictionaries hold the same set of category
            // names.
            ResetCategoryCounts();

            // One BackgroundWorker per drive checks readiness off the UI thread; drives enter the
            // combo box in the order their checks finish, not in drive order.
            foreach (DriveInfo d in DriveInfo.GetDrives())
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += worker_DoWork;
                worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                worker.RunWorkerAsync(d);
            }
        }

        /// <summary>
        /// Every category, Unknown included, gets a zero entry; a category added to
        /// extensionCategories but not here would make UpdateSummary throw KeyNotFoundException.
        /// </summary>
        private void ResetCategoryCounts()
        {
            categorySizes["Images"] = 0;
            categorySizes["Audio"] = 0;
            categorySizes["Video"] = 0;
            categorySizes["Documents"] = 0;
            categorySizes["Programs"] = 0;
            categorySizes["Packages"] = 0;
            categorySizes["Personal"] = 0;
            categorySizes["Program Files"] = 0;
            categorySizes["Windows"] = 0;
            categorySizes["Raw-Photos"] = 0;
            categorySizes["Source-Code"] = 0;
            categorySizes["Object-Files"] = 0;
            categorySizes["Vector-Art"] = 0;
            categorySizes["Web-Docs"] = 0;
            categorySizes["CD-DVD"] = 0;
            categorySizes["Unknown"] = 0;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A null result means the drive was not ready, so only ready drives reach the combo
            // box.
            DriveInfo d = e.Result as DriveInfo;
            if (d != null)
            {
                driveComboBox.Items.Add(d);
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            DriveInfo d = e.Argument as DriveInfo;
            e.Result = null;

            // Result stays null for drives reporting IsReady false, such as removable media with
            // nothing inserted.
            if (d != null && d.IsReady)
            {
                e.Result = d;
            }
        }

        private void scanButton_Click(object sender, EventArgs e)
        {
            // The combo box is filled only by Init, so a selected drive also means Init has
            // created the timers this branch starts.
            if (DriveScanner == null)
            {
                DriveInfo d = driveComboBox.SelectedItem as DriveInfo;
                if (d != null)
                {

                    // Progress is measured against used bytes, not capacity, because the scanner's
                    // tree size counts only file data.
                    long totalUsed = d.TotalSize - d.TotalFreeSpace;
                    progressFactor = 1;
                    // Shifts grow until the used size fits an int; the minimum is 1. Example:
                    // 3,298,534,883,328 used bytes is still 3,221,225,472 after >>10, above
                    // Int32.MaxValue, but 1,610,612,736 after >>11, so progressFactor becomes 11.
                    while ((totalUsed >> progressFactor) > Int32.MaxValue)
                    {
                        progressFactor++;
                    }

                    scanButton.Text = "Stop Scan";
                    driveComboBox.Enabled = false;

                    progressBar.Minimum = 0;
                    progressBar.Maximum = (int)(totalUsed >> progressFactor);
                    progressBar.Value = 0;
                    progressBar.Visible = true;

                    progressPath.Text = "";
                    progressPath.Visible = true;

                    progressTimer.Start();
                    summaryTimer.Start();

                    DriveScanner = new DriveStatistics(d);
                    // The stop handler is attached before StartScan so that a scan ending straight
                    // away still resets the UI.
                    DriveScanner.OnScanStopped += ScanStopped;

                    DriveScanner.StartScan();
                }
            }
            else
            {
                // Stopping only asks the scanner to stop; the UI resets later, when it raises
                // OnScanStopped and ScanStopped runs.
                if (DriveScanner != null) DriveScanner.StopScan();
            }
        }

        /// <summary>
        /// Restores the idle state and clears DriveScanner, so the next click of scanButton starts
        /// a new scan.
        /// </summary>
        private void ScanStopped()
        {
            progressBar.Visible = false;
            progressPath.Visible = false;
            scanButton.Text = "Start Scan";
            driveComboBox.Enabled = true;
            progressTimer.Stop();
            DriveScanner = null;
        }

        private void UpdateProgressBar(Dictionary<string, DriveStatistics.DirectoryDetail> cache)
        {
            if (DriveScanner != null)
            {
                DriveInfo d = DriveScanner.Driveinfo;
                // The cache is keyed by full directory path and must already contain the drive
                // root, or the Dictionary indexer throws KeyNotFoundException.
                DriveStatistics.DirectoryDetail detail = cache[d.RootDirectory.FullName] as DriveStatistics.DirectoryDetail;
                if (detail != null)
                {
                    // The root's total tree size is shifted by the same progressFactor as Maximum,
                    // so Value and Maximum share one scale.
                    progressBar.Value = (int)(detail.treefilesize >> progressFactor);
                }
            }
        }

        private void UpdateSummary(Dictionary<string, DriveStatistics.DirectoryDetail> cache)
        {
            if (DriveScanner != null)
            {

                StringBuilder sb = new StringBuilder();

                // Totals are rebuilt from zero on each call, so calling it again replaces the
                // figures instead of adding to them.
                ResetCategoryCounts();

                DriveInfo d = DriveScanner.Driveinfo;
                DriveStatistics.DirectoryDetail detail = cache[d.RootDirectory.FullName];
                if (detail != null)
                {
                    // The keys come from the count dictionary, but sizes are read from
                    // TreefilesizeByExtensionCategory, so that dictionary must hold every key of
                    // the count dictionary.
                    foreach (string extension in DriveScanner.TreefilecountByExtensionCategory.Keys)
                    {
                        bool found = false;

                        foreach (KeyValuePair<string, List<string>> ec in extensionCategories)
                        {
                            // List.Contains compares strings exactly and case-sensitively, so
                            // ".JPG" does not match ".jpg" and is counted under Unknown.
                            if (ec.Value.Contains(extension))
                            {
                                categorySizes[ec.Key] = categorySizes[ec.Key] + DriveScanner.TreefilesizeByExtensionCategory[extension];
                                found = true;
                                // The first category in enumeration order that lists the extension
                                // gets its bytes, so an extension is never counted twice.
                                break;
                            }
                        }

                        if (!found)
                        {
                            categorySizes["Unknown"] = categorySizes["Unknown"] + DriveScanner.TreefilesizeByExtensionCategory[extension];
                        }
                    }
                }

                // Only non-zero categories are printed, each as name, colon, tab and a formatted
                // size, such as "Images: \t1.50 MB".
                foreach (KeyValuePair<string, long> catsize in categorySizes)
                {
                    if (catsize.Value > 0)
                    {
                        sb.Append(catsize.Key);
                        sb.Append(@": ");
                        sb.Append("\t");
                        sb.AppendLine(niceBytes(catsize.Value));
                    }
                }
                 
                textBox.Text = sb.ToString();
            }
        }

        private void progressTimer_Tick(object sender, EventArgs e)
        {
            // Progress Timer
        }

        private void summaryTimer_Tick(object sender, EventArgs e)
        {
            // Summary Timer
        }

        /// <summary>
        /// Divides by 1024 until the value is below 1024, up to TB. Example: 1,572,864 gives 1536
        /// KB, which is not below 1024, then 1.5 MB, printed "1.50 MB". The ".00" format prints no
        /// leading zero, so 0 bytes prints ".00 B".
        /// </summary>
        private string niceBytes(long bytes)
        {
            double r = bytes;

            if (r < 1024) return r.ToString(".00") + " B";

            r /= 1024;
            if (r < 1024) return r.ToString(".00") + " KB";

            r /= 1024;
            if (r < 1024) return r.ToString(".00") + " MB";

            r /= 1024;
            if (r < 1024) return r.ToString(".00") + " GB";

            r /= 1024;
            return r.ToString(".00") + " TB";
        }

        private void reloadButton_Click(object sender, EventArgs e)
        {
            // Requests solution scriptlets again through the same OnSolutionsLoaded callback the
            // constructor uses, and clears the views already in solutionViewer.
            MainController.Instance.ScriptletLoader.LoadCategory(Category.Solution, OnSolutionsLoaded);
            solutionViewer.Controls.Clear();
        }

        private void sysinfoButton_Click(object sender, EventArgs e)
        {
            // Navigation goes through the controller's ActionManager, not through direct page
            // switching.
            MainController.Instance.ActionManager.Execute(new ShowSystemInformationPage());
        }

        private void button2_Click(object sender, EventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowDiskUtilityAppPage());
        }

    }
}
