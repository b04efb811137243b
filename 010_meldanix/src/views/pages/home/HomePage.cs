using System;
using System.Drawing;
using System.Windows.Forms;
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.home
{
    /// <summary>
    /// Home page of the classic and default styles, whose link panel lists the categories: the
    /// system summary (model, product, serial, operating system, processor, hard drive, memory) with
    /// links to the full system information and the system profile.
    /// </summary>
    public class HomePage : UserControl
    {
        protected readonly DoubleBufferedTableLayoutPanel contentPanel = new DoubleBufferedTableLayoutPanel();
        private readonly DoubleBufferedTableLayoutPanel summaryTable = new DoubleBufferedTableLayoutPanel();

        public HomePage()
        {
            AutoScaleMode = AutoScaleMode.None;
            AutoScroll = true;
            Name = "HomePage";

            contentPanel.AutoSize = true;
            contentPanel.ColumnCount = 1;
            contentPanel.ColumnStyles.Add(new ColumnStyle());
            contentPanel.Location = new Point(0, 0);
            contentPanel.Padding = new Padding(20);
            contentPanel.RowCount = 0;

            SmartLabel title = new SmartLabel();
            title.AutoSize = true;
            title.Margin = new Padding(3, 0, 3, 10);
            title.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontStyle.Bold);
            title.Text = MeldanixLocalization.GetString("systemInformation");
            AddRow(title);

            summaryTable.AutoSize = true;
            summaryTable.ColumnCount = 2;
            summaryTable.ColumnStyles.Add(new ColumnStyle());
            summaryTable.ColumnStyles.Add(new ColumnStyle());
            summaryTable.RowCount = 0;
            AddSummaryRow("SysinfoBand.ModelName", DeviceCapability.OEMInfo(), "HPModel");
            AddSummaryRow("SysinfoBand.ProductNumber", DeviceCapability.OEMInfo(), "HPProduct");
            AddSummaryRow("SysinfoBand.SerialNumber", DeviceCapability.OEMInfo(), "HPSerial");
            AddSummaryRow("SystemInformation.operatingSystemTitle", DeviceCapability.OperatingSystem(), "OSName");
            AddSummaryRow("processorDevice", DeviceCapability.CPU(), "Name");
            // As on the touch home page, the ATA disk size is preferred to the total capacity.
            AddSummaryRow("harddriveDevice", DeviceCapability.HardDrive(), "ATADiskSize", "TotalCapacity");
            AddSummaryRow("memoryDevice", DeviceCapability.System(), "TotalMemory");
            AddRow(summaryTable);

            AddLink(MeldanixLocalization.GetString("systemInformation"), delegate
            {
                MainController.Instance.ActionManager.Execute(new ShowSystemInformationPage());
            });
            AddLink(MeldanixLocalization.GetString("SysInfoProfiler.linkName"), delegate
            {
                MainController.Instance.ActionManager.Execute(new ShowSystemProfilePage());
            });

            Controls.Add(contentPanel);
        }

        protected void AddRow(Control control)
        {
            contentPanel.Controls.Add(control, 0, contentPanel.RowCount++);
            contentPanel.RowStyles.Add(new RowStyle());
        }

        private void AddLink(string text, EventHandler onClick)
        {
            SmartLinkLabel link = new SmartLinkLabel();
            link.AutoSize = true;
            link.LinkBehavior = LinkBehavior.HoverUnderline;
            link.Text = text;
            link.LinkClicked += delegate { onClick(this, EventArgs.Empty); };
            AddRow(link);
        }

        /// <summary>
        /// Adds a caption and the value of the first of the given properties that the first device
        /// of the capability has; the value stays empty when there is none.
        /// </summary>
        private void AddSummaryRow(string captionKey, DeviceCapability capability, params string[] propertyNames)
        {
            SmartLabel caption = new SmartLabel();
            caption.AutoSize = true;
            caption.SmartFont = new SmartFont(SmartFontStyle.Bold);
            caption.Text = MeldanixLocalization.GetString(captionKey) + ":";
            SmartLabel value = new SmartLabel();
            value.AutoSize = true;
            value.UseMnemonic = false;

            Device device = asapicsharp.firstDevice(capability);
            if (device != null)
            {
                foreach (string propertyName in propertyNames)
                {
                    DeviceProperty property = device.property(propertyName);
                    if (property != null)
                    {
                        value.Text = property.value().toString();
                        break;
                    }
                }
            }

            summaryTable.Controls.Add(caption, 0, summaryTable.RowCount);
            summaryTable.Controls.Add(value, 1, summaryTable.RowCount++);
            summaryTable.RowStyles.Add(new RowStyle());
        }
    }
}
