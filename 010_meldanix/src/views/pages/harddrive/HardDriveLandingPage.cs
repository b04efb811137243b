/*
 * Builds a hard-drive landing page. From top to bottom it shows a welcome text, a spacer, a
 * scrollable list with one row per hard drive that the asapi device iteration returns, and a row
 * of install or uninstall links picked from a registry value. Each builder appends its row to
 * mainTable by raising RowCount, so rows appear in the order the builders are called. Each device
 * row keeps its Device in a control's Tag. The Test button and the details link read that Device
 * back, look up a script specification and move to another page through the MainController action
 * manager. The resize handler fits the device list and option panels to the current widths.
 */
using System;
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.models;
using meldanix.models.externaltools;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.conditionalscripts;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.pages.harddrive;
using meldanix.views.pages.sysinfo;
using meldanix.views.pages.testing.scriptconfirmation;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Text;

namespace meldanix.views.pages.harddrive
{
    /// <summary>
    /// A care-center page whose content is built in code by the constructor; InitializeComponent
    /// sets only the name and scaling mode.
    /// </summary>
    public class HardDriveLandingPage : CareCenterPage
    {
        /// <summary>
        /// Root grid placed in ContentPanel. Each builder adds a RowStyle and places its control at
        /// the current RowCount, then increments it.
        /// </summary>
        private DoubleBufferedTableLayoutPanel mainTable;
        /// <summary>
        /// Set by whichever of AddInstallOptions or AddUinstallOptions runs, and null before that;
        /// the resize handler checks for null before using it.
        /// </summary>
        private DoubleBufferedTableLayoutPanel installOptions;
        private DoubleBufferedTableLayoutPanel leftSide;
        /// <summary>
        /// Scroll container for devicesTable, so a long drive list scrolls inside its row instead
        /// of stretching the page.
        /// </summary>
        private DoubleBufferedPanel devicesScrollingPanel;
        /// <summary>
        /// One auto-sized row per hard drive, docked to the top of the scrolling panel.
        /// </summary>
        private DoubleBufferedTableLayoutPanel devicesTable;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Win32 access-mask, view and flag values passed to the advapi32 imports below.
        /// KEY_WOW64_64KEY selects the 64-bit registry view.
        /// </summary>
        public static int KEY_QUERY_VALUE = 0x0001;
        public static int KEY_WOW64_32KEY = 0x0200;
        public static int KEY_WOW64_64KEY = 0x0100;
        public static uint RRF_RT_ANY = 0x0000ffff;
        /// <summary>
        /// Win32 predefined handle value for HKEY_LOCAL_MACHINE, typed as UIntPtr to match the
        /// first parameter of RegOpenKeyEx.
        /// </summary>
        public static UIntPtr HKEY_LOCAL_MACHINE = (UIntPtr)(0x80000002u);
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, uint options, int sam, out IntPtr phkResult);
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern long RegGetValue(IntPtr hkey, string lpSubKey, string lpValue, uint dwFlags, out IntPtr pdwType, out IntPtr pvData, ref int lpcbData);
        /// <summary>
        /// Maps to the wide-char query. ExtractRegistryString calls it twice: first with a null
        /// buffer to learn the size, then with a StringBuilder to receive the text.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int lpReserved, out uint lpType, StringBuilder lpData, ref uint lpcbData);

        public HardDriveLandingPage()
        {
            // Runs first so the designer settings (name, no auto-scaling) are in place before any
            // child controls are built.
            this.InitializeComponent();
            
            // The handler reads devicesScrollingPanel and devicesTable, which SetMainTableData
            // creates further down in this constructor.
            this.Resize += new System.EventHandler(this.HardDriveLandingPage_Resize);
            this.CreateMainTable();
            this.SetWaterMark();
            // Must follow CreateMainTable, because every row builder writes into mainTable.
            this.SetMainTableData();
        }

        private void CreateMainTable()
        {
            this.mainTable = new DoubleBufferedTableLayoutPanel();
            this.mainTable.Padding = new Padding(20);
            this.mainTable.Dock = DockStyle.Fill;
            this.mainTable.BackColor = Color.Transparent;
        }

        private void SetMainTableData()
        {
            // Resulting rows: 0 is the description, 1 is a 20-pixel spacer, 2 is the device list,
            // which takes the remaining height, and 3 is the install or uninstall options.
            this.AddDescription();
            this.AddBlankRow(20);
            this.AddDevices();
            this.AddInstallationLinks();
            // The grid is attached only after all rows exist, so it is shown fully built.
            this.ContentPanel.Controls.Add(this.mainTable);
        }

        private void AddDescription()
        {
            SmartLabel descriptionLabel = new SmartLabel();
            descriptionLabel.Name = "testDescription";
            descriptionLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            descriptionLabel.AutoSizeVertical = true;
            descriptionLabel.Text = MeldanixLocalization.GetString("LHDQT.Welcome");
            this.mainTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // Post-increment puts the label at the current row count, then raises it. On a fresh
            // table the label goes in row 0 and RowCount becomes 1.
            mainTable.Controls.Add(descriptionLabel, 0, mainTable.RowCount++);
        }

        private void AddBlankRow(int pixels)
        {
            // Adds a fixed-height row with no control. Raising RowCount makes the next builder
            // start one row further down.
            this.mainTable.RowStyles.Add(new RowStyle(SizeType.Absolute, pixels));
            this.mainTable.RowCount++;
        }

        /// <summary>
        /// Reads a string value under HKLM through the 64-bit view. It returns "" when the key
        /// cannot be opened, when the first query reports zero bytes, or when an exception is
        /// thrown.
        /// </summary>
        private static string ExtractRegistryString(string keyName, string keyValue)
        {
            string toReturn = "";

            IntPtr HKEY = IntPtr.Zero;
            IntPtr value = IntPtr.Zero;
            uint cbData = 0;
            uint type = 0;

            // The return code is ignored. Whether the open worked is judged only by whether the
            // out handle is still zero.
            HardDriveLandingPage.RegOpenKeyEx(HardDriveLandingPage.HKEY_LOCAL_MACHINE, keyName, 0, HardDriveLandingPage.KEY_QUERY_VALUE | HardDriveLandingPage.KEY_WOW64_64KEY, out HKEY);
            if (HKEY == IntPtr.Zero)
            {
                return toReturn;
            }

            try
            {
                // With a null buffer, the call only writes the value's size in bytes into cbData.
                HardDriveLandingPage.RegQueryValueEx(HKEY, keyValue, 0, out type, null, ref cbData);
                if (cbData == 0)
                {
                    // A missing value leaves cbData at 0, so the method returns "" without a
                    // second query.
                    return toReturn;
                }

                // Capacity is set in characters from a size given in bytes, so the buffer is about
                // twice what the text needs. For example, "ABC" plus its terminator is 8 bytes,
                // which gives room for 8 characters.
                StringBuilder sb = new StringBuilder((int)cbData);
                HardDriveLandingPage.RegQueryValueEx(HKEY, keyValue, 0, out type, sb, ref cbData);
                // ToString returns the text the marshaler copied back, which ends at the value's
                // terminating null.
                toReturn = sb.ToString();
            }
            catch (Exception)
            {
                toReturn = "";
            }

            return toReturn;
        }

        private void AddInstallationLinks()
        {
            // The customer ID decides which option row is shown.
            string custId = HardDriveLandingPage.ExtractRegistryString(@"SOFTWARE\PelviMex\PelviMex for Windows", "CustID");
            // Only an exact match with the fixed ID gives the uninstall/launch layout. A missing
            // key or value ("") or any other ID gives the install layout.
            if (!String.IsNullOrEmpty(custId) && (custId == "EVRITRA"))
            {
                AddUinstallOptions();
            }
            else
            {
                AddInstallOptions();
            }
        }

        /// <summary>
        /// Builds the install row: a 64x64 toolbox picture in column 0, and in column 1 a
        /// description plus a link that opens the download page.
        /// </summary>
        void AddInstallOptions()
        {
            DynamicPictureBox installPictureBox = new DynamicPictureBox();
            installPictureBox.Name = "installPictureBox";
            installPictureBox.Image = ImageManager.GetImage64(@"lst_toolbox");
            installPictureBox.Size = new Size(64, 64);

            SmartLabel installDescription = new SmartLabel();
            installDescription.Name = "installDescription";
            // Both strings insert the localized parent product name through the ParentProductName
            // parameter.
            installDescription.Text = MeldanixLocalization.GetString("LHDQT.noLST", new Params("ParentProductName", MeldanixLocalization.GetString("Parent.product.name")));

            installDescription.AutoSize = true;
            installDescription.Dock = DockStyle.Fill;

            SmartLinkLabel installLink = new SmartLinkLabel();
            installLink.Text = MeldanixLocalization.GetString("LHDQT.install.fullproduct", new Params("ParentProductName", MeldanixLocalization.GetString("Parent.product.name")));
            installLink.Dock = DockStyle.Fill;
            installLink.AutoSize = true;
            
            string url = "http://web.toolbox-download.example/index.html";

            // The click is routed through the action manager as a LaunchWebPage action rather than
            // starting a browser here.
            installLink.LinkClicked += new LinkLabelLinkClickedEventHandler((a,b) =>
            {
                MainController.Instance.ActionManager.Execute(new LaunchWebPage(url));
            });

            DynamicPictureBox bootableImagePictureBox = new DynamicPictureBox();
            bootableImagePictureBox.Name = "bootableImagePictureBox";
            bootableImagePictureBox.Image = ImageManager.GetImage64(@"bootable_diagnostics_cd");
            
            SmartLinkLabel bootableLink = new SmartLinkLabel
            {
                Text = MeldanixLocalization.GetString("LHDQT.create.bootabledisk"),
                Dock = DockStyle.Fill,
                AutoSize = true
            };
            bootableLink.LinkClicked += ((a, b) => 
            { 
                MainController.Instance.ActionManager.Execute(ExternalToolsUtility.CREATE_BOOTABLE_CD); 
            });
            
            // Two-cell grid: the picture in column 0 and the text stack in column 1.
            installOptions = new DoubleBufferedTableLayoutPanel();
            installOptions.Name = "install_options";
            
            installOptions.Dock = DockStyle.Fill;
            installOptions.AutoSize = true;
            
            leftSide = new DoubleBufferedTableLayoutPanel();
            leftSide.Name = "rightside";
            leftSide.Dock = DockStyle.Fill;
            leftSide.AutoSize = true;

            leftSide.Controls.Add(installDescription);
            leftSide.Controls.Add(installLink);

            installOptions.Controls.Add(installPictureBox, 0, 0);
            installOptions.Controls.Add(leftSide, 1, 0);

            mainTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // Appended as the next mainTable row, after the device list.
            mainTable.Controls.Add(installOptions, 0, mainTable.RowCount++);

        }

        /// <summary>
        /// Builds the row shown when the customer ID matches. It has an uninstall link and a link
        /// that starts the full program and closes this one.
        /// </summary>
        void AddUinstallOptions()
        {
            // Builds a command line made of the quoted UninstallString from the product's
            // Uninstall key, followed by " -shutdown".
            string regValueUninstallExe = "\"";
            // If the key or value is missing, this adds nothing, so the command becomes "\"\"
            // -shutdown".
            regValueUninstallExe += (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{3D289CAC-AD9F-45d9-9D36-524EB7B6C958}", "UninstallString", "");
            regValueUninstallExe += "\"";
            regValueUninstallExe += " -shutdown";

            DynamicPictureBox installPictureBox = new DynamicPictureBox();

            installPictureBox.Image = ImageManager.GetImage64(@"lst_toolbox");
            installPictureBox.Size = new Size(64, 64);

            SmartLabel installDescription = new SmartLabel();
            installDescription.Text = MeldanixLocalization.GetString("LHDQT.included", new Params("ParentProductName", MeldanixLocalization.GetString("Parent.product.name")));

            installDescription.AutoSize = true;
            installDescription.Dock = DockStyle.Fill;

            SmartLinkLabel ltLink = new SmartLinkLabel();
            ltLink.Text = MeldanixLocalization.GetString("LHDQT.uninstall");
            ltLink.Dock = DockStyle.Fill;
            ltLink.AutoSize = true;
            ltLink.LinkClicked += new LinkLabelLinkClickedEventHandler((a, b) =>
            {
                // The lambda captures the command string built above, so every click runs that
                // same command.
                MainController.Instance.ActionManager.Execute(new RunExternalToolAction(regValueUninstallExe));
            });

            SmartLinkLabel meldanixLink = new SmartLinkLabel();
            meldanixLink.Text = MeldanixLocalization.GetString("LHDQT.launch.fullversion", new Params("ParentProductName", MeldanixLocalization.GetString("Parent.product.name")));
            meldanixLink.Dock = DockStyle.Fill;
            meldanixLink.AutoSize = true;
            // Starting the full version goes through ExitApplication, which launches it and then
            // exits this program.
            meldanixLink.LinkClicked += (a,b) =>
            {
                ExitApplication();
            };

            // Same two-cell layout as the install row, under a different control name.
            installOptions = new DoubleBufferedTableLayoutPanel();
            installOptions.Name = "uninstall_options";
            installOptions.AutoSize = true;
            installOptions.Dock = DockStyle.Fill;
            
            leftSide = new DoubleBufferedTableLayoutPanel();
            leftSide.Name = "rightside";
            leftSide.Dock = DockStyle.Fill;
            leftSide.AutoSize = true;

            leftSide.Controls.Add(installDescription);
            leftSide.Controls.Add(ltLink);
            leftSide.Controls.Add(meldanixLink);

            DynamicPictureBox bootableImagePictureBox = new DynamicPictureBox();

            bootableImagePictureBox.Image = ImageManager.GetImage64(@"bootable_diagnostics_cd");
            bootableImagePictureBox.Size = new Size(64, 64);
            
            SmartLinkLabel bootableLink = new SmartLinkLabel
            {
                Text = MeldanixLocalization.GetString("LHDQT.create.bootabledisk"),
                Dock = DockStyle.Fill,
                AutoSize = true
            };
            bootableLink.LinkClicked += ((a, b) =>
            {
                var actionManager = MainController.Instance.ActionManager;
                actionManager.Execute(ExternalToolsUtility.CREATE_BOOTABLE_CD);
            });

            installOptions.Controls.Add(installPictureBox, 0, 0);
            installOptions.Controls.Add(leftSide, 1, 0);

            mainTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // Like the install row, this becomes the next mainTable row after the device list.
            mainTable.Controls.Add(installOptions, 0, mainTable.RowCount++);

        }

        /// <summary>
        /// Closes the asapi connection, then starts the program found in the registry with "-dmic"
        /// and its install folder as the working folder, then queues an exit.
        /// </summary>
        private void ExitApplication()
        {
            asapicsharp.closeConnection(true);
            string installRoot = ExtractRegistryString(@"SOFTWARE\PelviMex\PelviMex for Windows", "ProgRoot");
            string exeName = ExtractRegistryString(@"SOFTWARE\PelviMex\PelviMex for Windows", "ProgExe");
            // The path is a plain concatenation, so ProgRoot must end with a separator. For
            // example, "C:\App\" plus "run.exe" gives "C:\App\run.exe". If both values are
            // missing, the path is "".
            RunExternalToolAction action = new RunExternalToolAction(installRoot + exeName, "-dmic", installRoot, false, true);
            MainController.Instance.ActionManager.Execute(action);
            // Runs after the launch action, so the new program is started before this one exits.
            MainController.Instance.ActionManager.Execute(new ExitAction(false));
        }

        /// <summary>
        /// Builds the row label from the device name, plus " - " and the TotalCapacity value when
        /// that property exists. For example, name X with capacity V gives "X - V", and with no
        /// such property just "X".
        /// </summary>
        private string GetDeviceNameForDevice(Device d)
        {
            string toReturn = d.name();

            DeviceProperty totCapProperty = d.property("TotalCapacity");

            if (totCapProperty != null)
            {
                toReturn += " - " + totCapProperty.value().toString();
            }

            return toReturn;
        }

        /// <summary>
        /// Fills devicesTable from the asapi hard-drive iteration and puts it in a scrolling panel
        /// that takes the 100% row of mainTable.
        /// </summary>
        private void AddDevices()
        {
            this.devicesScrollingPanel = new DoubleBufferedPanel();
            this.devicesScrollingPanel.AutoScroll = true;
            this.devicesScrollingPanel.Margin = new Padding(0);
            this.devicesScrollingPanel.Dock = DockStyle.Fill;

            this.devicesTable = new DoubleBufferedTableLayoutPanel();
            this.devicesTable.Dock = DockStyle.Top;
            this.devicesTable.BackColor = Color.Transparent;
            this.devicesTable.AutoSize = true;
            this.devicesTable.Margin = new Padding(0);

            // The tracker is passed by ref and advanced by iterateDevices. The loop ends when the
            // call returns null, so if there are no drives the table stays empty.
            uint tracker = 0;
            Device d = null;

            while ((d = asapicsharp.iterateDevices(ref tracker, DeviceCapability.HardDrive())) != null)
            {
                // A new Device is built from each result. Because dd is declared inside the loop,
                // every row's Tags and closures refer to their own instance.
                Device dd = new Device(d);
                {
                    SmartButton testButton = new SmartButton();
                    testButton.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.test");
                    testButton.Click += new System.EventHandler(this.btnTest_Click);
                    // btnTest_Click reads the device back from this Tag.
                    testButton.Tag = dd;

                    SmartLabel deviceDescription = new SmartLabel();
                    deviceDescription.AutoSize = true;
                    deviceDescription.Dock = DockStyle.Fill;
                    deviceDescription.Text = GetDeviceNameForDevice(dd);
                    deviceDescription.Padding = new Padding(0);
                    deviceDescription.Margin = new Padding(0);

                    SmartLinkLabel testDetailsLink = new SmartLinkLabel();
                    testDetailsLink.Text = MeldanixLocalization.GetString("LHDQT.test.details");
                    testDetailsLink.Dock = DockStyle.Fill;
                    testDetailsLink.AutoSize = true;
                    testDetailsLink.Padding = new Padding(0);
                    testDetailsLink.Margin = new Padding(0);
                    // testDetails_LinkClicked reads the device back from this Tag.
                    testDetailsLink.Tag = dd;
                    testDetailsLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.testDetails_LinkClicked);

                    SmartLinkLabel deviceInfoLink = new SmartLinkLabel();
                    deviceInfoLink.Text = MeldanixLocalization.GetString("LHDQT.deviceinfo");
                    deviceInfoLink.Dock = DockStyle.Fill;
                    deviceInfoLink.AutoSize = true;
                    deviceInfoLink.Padding = new Padding(0);
                    deviceInfoLink.Margin = new Padding(0);
                    // Opens a modal DeviceInfoDialog for this row's device.
                    deviceInfoLink.LinkClicked += ((a, b) =>
                    {
                        DeviceInfoDialog did = new DeviceInfoDialog(dd);
                        did.ShowDialog();
                    });

                    // Row layout: the Test button in column 0. Column 1 holds a nested table with
                    // the description on top and the two links side by side below it.
                    DoubleBufferedTableLayoutPanel deviceRow = new DoubleBufferedTableLayoutPanel();
                    deviceRow.Dock = DockStyle.Fill;
                    deviceRow.AutoSize = true;
                    deviceRow.Controls.Add(testButton, 0, 0);
                    
                    DoubleBufferedTableLayoutPanel anothertable = new DoubleBufferedTableLayoutPanel();
                    anothertable.Dock = DockStyle.Fill;
                    anothertable.AutoSize = true;
                    anothertable.Padding = new Padding(0);
                    anothertable.Margin = new Padding(0);
                    deviceRow.Controls.Add(anothertable, 1, 0);

                    DoubleBufferedTableLayoutPanel anotherone = new DoubleBufferedTableLayoutPanel();
                    anotherone.AutoSize = true;
                    anotherone.Dock = DockStyle.Fill;
                    anotherone.Padding = new Padding(0);
                    anotherone.Margin = new Padding(0);

                    anotherone.Controls.Add(testDetailsLink, 0, 0);
                    anotherone.Controls.Add(deviceInfoLink, 1, 0);


                    anothertable.Controls.Add(deviceDescription, 0, 0);

                    anothertable.Controls.Add(anotherone, 0, 1);
                    // The 20-pixel bottom padding separates one drive row from the next.
                    deviceRow.Padding = new Padding(3, 3, 3, 20);
                    this.devicesTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                    this.devicesTable.Controls.Add(deviceRow, 0, this.devicesTable.RowCount++);
                }
            }

            this.devicesScrollingPanel.Controls.Add(this.devicesTable);
            // Sets the minimum scroll area to the table's preferred size, so scrollbars appear
            // when the list is larger than the panel.
            this.devicesScrollingPanel.AutoScrollMinSize = this.devicesTable.PreferredSize;
            // Percent 100 gives this row all height left after the auto-sized and fixed rows.
            this.mainTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.mainTable.Controls.Add(this.devicesScrollingPanel, 0, this.mainTable.RowCount++);
        }

        /// <summary>
        /// Opens the script confirmation page for the clicked row's device. If the cache has no
        /// specification for that device, the click does nothing.
        /// </summary>
        private void testDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Device d = ((Device)((SmartLinkLabel)sender).Tag);
            ScriptSpecification s = ScriptSpecificationCache.Instance.GetSpecificationByDevice(d);

            if (s != null)
            {
                MainController.Instance.ActionManager.Execute(new ShowScriptConfirmationPage(s, d, null));
            }
        }

        /// <summary>
        /// Builds a one-pass Script from the device's specification and shows the running page.
        /// Description, name, both halt rule lists and every test run spec are taken from the
        /// ScriptSpecificationControl's script.
        /// </summary>
        public void btnTest_Click(object sender, EventArgs e)
        {
           
            // The cast to Control accepts any sender whose Tag holds a Device, not only
            // SmartButton.
            Device d = ((Device)((Control)sender).Tag);
            Script script = new Script();
            script.setPasses(1);
            ScriptSpecification spec = ScriptSpecificationCache.Instance.GetSpecificationByDevice(d);
            // With no specification for the device, the click is ignored and no page changes.
            if (spec == null)
            {
                return;
            }
            ScriptSpecificationControl c = new ScriptSpecificationControl(spec, d);
            script.setDescription(c.Script.description());
            script.setName(c.Script.name());

            // The uint index runs from 0 to count-1. Items are copied in the same order, so halt
            // rules and test order match the specification.
            for (uint xx = 0; xx < c.Script.haltOnResultCount(); xx++)
            {
                script.addHaltOnResult(c.Script.haltOnResultAtIndex(xx));
            }

            for (uint xx = 0; xx < c.Script.haltOnAllResultsExceptCount(); xx++)
            {
                script.addHaltOnAllResultsExcept(c.Script.haltOnAllResultsExceptAtIndex(xx));
            }

            for (uint xx = 0; xx < c.Script.testRunSpecCount(); xx++)
            {
                script.append(c.Script.testRunSpecAtIndex(xx));
            }

            // The script and its device are wrapped in a UIScriptContainer for the running page.
            MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(script, d)));
        }

        private void SetWaterMark()
        {
            // The watermark is centered on ContentPanel behind the mainTable, which has a
            // transparent background.
            this.ContentPanel.BackgroundImage = ImageManager.GetImage(@"hdd\hdd_test_watermark");
            this.ContentPanel.BackgroundImageLayout = ImageLayout.Center;
        }

        /// <summary>
        /// Fits the device list and option panels to the new size.
        /// </summary>
        private void HardDriveLandingPage_Resize(object sender, System.EventArgs e)
        {
            // Turning AutoScroll off and back on makes the panel re-check its scrollbars for the
            // new size.
            this.devicesScrollingPanel.AutoScroll = false;
            this.devicesScrollingPanel.AutoScroll = true;
            this.devicesTable.Dock = DockStyle.Top;
            // The table width follows the scrolling panel, and the loop below matches each device
            // row to that width.
            this.devicesTable.Width = devicesScrollingPanel.Width;

            foreach (Control control in this.devicesTable.Controls)
            {
                control.Width = this.devicesTable.Width;
            }
            // installOptions and leftSide are null until an option builder has run, hence the
            // checks.
            if (installOptions != null)
            {
                installOptions.Dock = DockStyle.Fill;

                installOptions.Width = mainTable.Width;
            }
            if (leftSide != null)
            {
                leftSide.Dock = DockStyle.Fill;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HardDriveLandingPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "HardDriveLandingPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private static LinkLabelLinkClickedEventHandler lt;

        private static LinkLabelLinkClickedEventHandler lu;
    }
}
