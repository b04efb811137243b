/*
 * Builds an HTML report of the device tree exposed by the asapi library when the object is
 * constructed, and returns it from ToString. The constructor writes a title header, walks the tree
 * recursively from the root device, and appends a version footer, all into one StringBuilder. Each
 * device becomes a table with a colored heading row and one row per visible property. Child
 * devices are nested, sorted by name, inside a spanning cell of the parent's table, and child
 * properties are nested the same way inside property rows. The indentation of two spaces per
 * nesting level only affects how the HTML source reads.
 */
using System;
using System.Collections.Generic;
using System.Text;

using asapi;
using DateTime = System.DateTime;

using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.models.version;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.formatters
{
    public class CompleteSysinfoHTML
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(CompleteSysinfoHTML));

        /// <summary>
        /// The two alternating property row colors, read from the app settings as HTML hex codes,
        /// and the index of the color for the next row.
        /// </summary>
        private String[] propertyBackColors;
        private int propertyBackColorsIdx;

        /// <summary>
        /// The parameterless form produces a full HTML document with html, head and body tags.
        /// </summary>
        public CompleteSysinfoHTML() : this(true) { }

        // Build HTML string
        // For each category
        //   Heading box with category name and level-sensitive background color
        //   For each device property
        //     add table row with alternating background colors

        private StringBuilder sb = new StringBuilder();

        /// <summary>
        /// Passing false yields a fragment without the head and body wrappers, starting at the h3
        /// heading.
        /// </summary>
        public CompleteSysinfoHTML(bool includeHtmlBodyTags)
        {
            this.propertyBackColors = new String[2];
            this.propertyBackColors.SetValue(
                ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_ROW_BACKCOLOR.ColorValue), 0
            );
            this.propertyBackColors.SetValue(
                ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_ROW_BACKCOLOR_ALT.ColorValue), 1
            );

            this.AddHeader(this.sb, includeHtmlBodyTags);

            // The whole device tree is read here, so the report reflects the device state at
            // construction and every later ToString call returns the same text.
            AddDevice(sb, asapi.asapicsharp.rootDevice(), 0);

            this.AddFooter(this.sb, includeHtmlBodyTags);
        }

        private void AddHeader(StringBuilder sb, bool includeHtmlBodyTags)
        {
            if (includeHtmlBodyTags)
            {
                sb.AppendLine("<META HTTP-EQUIV=\"Content-Type\" CONTENT=\"text/html; charset=UTF-8\">");
                sb.AppendLine("<html>");
                sb.AppendLine("<head>");
                sb.AppendLine("<title>");
                sb.Append(MeldanixLocalization.GetString("LogFileWindow.title"));
                sb.Append(": ");
                sb.AppendLine(MeldanixLocalization.GetString("SystemInformation.systemInformationTitle"));
                sb.AppendLine("</title>");
                sb.AppendLine("</head>");
                sb.AppendLine("<body>");
            }

            sb.Append("<h3>");
            sb.Append(MeldanixLocalization.GetString("LogFileWindow.title"));
            sb.Append(": ");
            sb.Append(MeldanixLocalization.GetString("SystemInformation.systemInformationTitle"));
            sb.AppendLine("</h3>");

            // Generation time, in the current culture's long date and long time formats.
            sb.AppendLine("<p>" + DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString() + "</p>");
        }

        private void AddFooter(StringBuilder sb, bool includeHtmlBodyTags)
        {
            // Version footer
            sb.AppendLine("<p>" + VersionUtility.GetMajorMinorBuildIDRevision() + "<p>");

            if (includeHtmlBodyTags)
            {
                sb.AppendLine("</body>");
                sb.AppendLine("</html>");
            }
        }

        protected virtual VersionUtility GetVersionUtility()
        {
            return new VersionUtility();
        }

        public override String ToString()
        {
            return sb.ToString();
        }

        /// <summary>
        /// Emits one device as a table at the given level, with properties at level + 1 and child
        /// devices at level + 2, so each generation indents four more spaces than its parent. Every
        /// tag this method opens is also closed by it.
        /// </summary>
        private void AddDevice(StringBuilder sb, asapi.Device d, int level)
        {
            // Start new category

            sb.Append("".PadLeft(level * 2));
            sb.AppendLine(String.Format(
                "<table style=\"margin:0 0 0 1em;\" width=\"100%\" bgcolor={0} cellspacing=0>",
                ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_BODY_BACKCOLOR.ColorValue)
            ));
            sb.Append("".PadLeft((level + 1) * 2));
            sb.AppendLine(String.Format("<tr bgcolor={0}>",
                ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_HEAD_BACKCOLOR.ColorValue)
            ));

            sb.Append("".PadLeft((level + 2) * 2));
            sb.AppendLine("<td colspan=2>");

            sb.Append("".PadLeft((level + 3) * 2));
            sb.AppendLine("<h2>" + d.name() + "</h2>");

            sb.Append("".PadLeft((level + 2) * 2));
            sb.AppendLine("</td>");

            sb.Append("".PadLeft((level + 1) * 2));
            sb.AppendLine("</tr>");

            // Row colors restart at the first color for each device, so every device's property
            // list begins on the same color.
            this.propertyBackColorsIdx = 0;

            asapi.DevicePropertyList props = d.topProperties();

            for (uint p = 0; p < props.size(); p++)
            {
                asapi.DeviceProperty dp = props.get(p);
                if (dp != null)
                {
                    this.AddProperty(dp, d, sb, level + 1);
                }
            }

            // When there are children, the parent's table gets one more row whose single spanning
            // cell holds the child tables.
            if (d.firstChild() != null)
            {
                // Before recursing to child items, close grid

                sb.Append("".PadLeft(level * 2));
                sb.AppendLine("<tr>");

                sb.Append("".PadLeft((level + 1) * 2));
                sb.AppendLine("<td colspan=2>");
            }

            // Sorted on names, not on devices
            SortedDictionary<String, asapi.Device> sortedDevices = new SortedDictionary<String, asapi.Device>();

            // A unique key suffix keeps devices with the same name from being skipped
            int uniqueId = 0;

            asapi.DeviceList children = d.children();
            for (uint c = 0; c < children.size(); c++)
            {
                asapi.Device childDevice = children.get(c);
                if (childDevice != null)
                {
                    string name;
                    do
                    {
                        // The counter runs across all children, so children named "USB", "Disk",
                        // "USB" get keys "USB1", "Disk2", "USB3" and are emitted as Disk, USB,
                        // USB; the do-while retries with the next number if a key is already
                        // taken.
                        name = childDevice.name() + ++uniqueId;
                    } while (sortedDevices.ContainsKey(name));
                    sortedDevices.Add(name, childDevice);
                }
            }

            // Children are rendered in key order, two levels deeper so they sit inside the
            // spanning cell and row opened above.
            foreach (Device sd in sortedDevices.Values)
            {
                this.AddDevice(sb, sd, level + 2);
            }

            if (d.firstChild() != null)
            {
                // Close grid after recursing to child items

                sb.Append("".PadLeft((level + 1) * 2));
                sb.AppendLine("</td>");

                sb.Append("".PadLeft(level * 2));
                sb.AppendLine("</tr>");
            }

            sb.Append("".PadLeft(level * 2));
            sb.AppendLine("</table>");
        }

        private void AddProperty(asapi.DeviceProperty dp, Device parent, StringBuilder sb, int level)
        {
            // Properties in the Internal category are left out together with all their child
            // properties.
            if (dp.category().isCapable(asapi.PropertyCategory.Internal()))
            {
                return;
            }

            sb.Append("".PadLeft(level * 2));
            // Rows alternate between the two colors as the index wraps 0, 1, 0, 1. The index is
            // shared with nested child properties, so a property followed by two children gets
            // colors 0, 1, 0.
            sb.AppendLine(String.Format("<tr bgcolor={0}>", this.propertyBackColors[this.propertyBackColorsIdx]));
            this.propertyBackColorsIdx = (this.propertyBackColorsIdx + 1) % this.propertyBackColors.Length;

            sb.Append("".PadLeft((level + 1) * 2));
            sb.AppendLine("<td width=200>");

            sb.Append("".PadLeft((level + 2) * 2));
            sb.AppendLine(dp.localizedName());

            sb.Append("".PadLeft((level + 1) * 2));
            sb.AppendLine("</td>");

            sb.Append("".PadLeft((level + 1) * 2));
            sb.AppendLine("<td>");

            sb.Append("".PadLeft((level + 2) * 2));
            sb.AppendLine(dp.value().toString());

            sb.Append("".PadLeft((level + 1) * 2));
            sb.AppendLine("</td>");

            sb.Append("".PadLeft(level * 2));
            sb.AppendLine("</tr>");

            // A property with children gets an extra row holding a nested table, and its children
            // are written inside it at level + 3, with the same device as context.
            if (dp.childPropertyCount() > 0)
            {
                // Before recursing to child items, close grid

                sb.Append("".PadLeft(level * 2));
                sb.AppendLine("<tr>");

                sb.Append("".PadLeft((level + 1) * 2));
                sb.AppendLine("<td colspan=2>");

                sb.Append("".PadLeft((level + 2) * 2));
                sb.AppendLine("<table style=\"margin:0 0 0 1em;\" width=\"100%\" cellspacing=0>");
            }

            // Children are fetched through the owning device, which is passed unchanged down every
            // level of the recursion.
            asapi.DevicePropertyList dpList = dp.children(parent);

            for (uint p = 0; p < dpList.size(); p++)
            {
                asapi.DeviceProperty childDp = dpList.get(p);
                this.AddProperty(childDp, parent, sb, level + 3);
            }

            if (dp.childPropertyCount() > 0)
            {
                // Close grid after recursing to child items

                sb.Append("".PadLeft((level + 2) * 2));
                sb.AppendLine("</table>");

                sb.Append("".PadLeft((level + 1) * 2));
                sb.AppendLine("</td>");

                sb.Append("".PadLeft(level * 2));
                sb.AppendLine("</tr>");
            }
        }
    }
}
