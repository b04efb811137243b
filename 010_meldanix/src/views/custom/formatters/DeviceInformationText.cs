/*
 * Two IDeviceSysinfoHandler implementations turn the callbacks of a device information walk into a
 * report: one writes nested HTML tables and the other writes indented plain text. Each keeps one
 * StringBuilder that grows as OnDevice, OnStringProperty, OnTableProperty and their matching exit
 * calls arrive, and ToString returns what has been built so far. The HTML writer opens its outer
 * table in the constructor and closes it, along with the optional page wrapper, on the first
 * ToString call. The text writer instead tracks device and property nesting depths, which the
 * enter and exit calls raise and lower, to indent each line.
 */
using asapi;
using DateTime = System.DateTime;
using meldanix.helpers.Utilities;
using meldanix.models.device;
using meldanix.models.properties;
using meldanix.models.sysinfo;
using meldanix.models.version;
using meldanix.views.custom.utilities;
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace meldanix.views.custom.formatters
{
    /// <summary>
    /// Emits device information as nested HTML tables. The constructor opens the outer table and
    /// the first ToString closes it, so all callbacks must come before that first ToString.
    /// </summary>
    public class DeviceInformationHTML : IDeviceSysinfoHandler
    {
        private readonly StringBuilder result = new StringBuilder();
        private readonly bool useImages;
        /// <summary>
        /// The first ToString sets this so the closing tags are appended only once; later calls
        /// return the same text plus anything appended since.
        /// </summary>
        private bool footerAdded = false;
        /// <summary>
        /// When true, the output is a full HTML document with head, title, direction div and
        /// timestamp. When false, it is only a table fragment, which is how ScriptResultHtml embeds
        /// it.
        /// </summary>
        private readonly bool bInsertUFT;
        /// <summary>
        /// Two row colors from the app settings, which property rows alternate between.
        /// </summary>
        private readonly string[] propertyBackColors;
        /// <summary>
        /// Index of the next row color. OnDevice resets it to 0, so each device's first property
        /// row gets the primary color.
        /// </summary>
        private int propertyBackColorsIdx;

        public DeviceInformationHTML(bool bInsertUFT, bool useImages)
        {
            this.bInsertUFT = bInsertUFT;
            this.useImages = useImages;
            propertyBackColors = new string[2];
            propertyBackColors.SetValue(ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_ROW_BACKCOLOR.ColorValue), 0);
            propertyBackColors.SetValue(ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_ROW_BACKCOLOR_ALT.ColorValue), 1);

            if (bInsertUFT)
            {
                result.Append(@"<html>");
                result.Append(@"<head>");
                result.Append(@"<META HTTP-EQUIV=""Content-Type"" CONTENT=""text/html; charset=UTF-8"">");
                result.Append(@"<title>");
                result.Append(MeldanixLocalization.GetString("deviceInformation"));
                result.Append(@"</title>");
                result.Append(@"</head>");
                result.Append(@"<body>");
                // The wrapper div takes its text direction from the UI language, so right-to-left
                // languages lay out in the right order.
                result.Append(@"<div style=""direction:" + ((MeldanixLocalization.IsRTLLanguage) ? "rtl" : "ltr") + @";"">");
                result.Append("<b>" + DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString() + "</b>");
                result.Append("<br>");
            }

            // Finds operating-system devices that carry an OSName property; only the first match
            // is read below.
            List<Device> sysDevices = UtilSysinfoProperty.GetProperty(DeviceCapability.OperatingSystem(), dp => dp.property("OSName") != null);

            if (sysDevices.Count > 0)
            {
                Device sysDevice = sysDevices[0];

                DeviceProperty prop = sysDevice.property("SystemName");
                // Each missing property becomes an empty string, so the marker below always
                // contains all six fields.
                string systemName = (prop == null)?"":prop.value().toString();

                prop = sysDevice.property("OSName");
                string OSName = (prop == null)?"":prop.value().toString();

                prop = sysDevice.property("ServicePack");
                string servicePack = (prop == null)?"":prop.value().toString();

                prop = sysDevice.property("BuildNumber");
                string buildNumber = (prop == null)?"": prop.value().toString();

                prop = sysDevice.property("SystemDefaultLocaleID");
                string systemDefault = (prop == null)?"": prop.value().toString();

                prop = sysDevice.property("UserDefaultLocaleID");
                string userDefault = (prop == null)?"": prop.value().toString();

                // Embeds the OS fields as a "||"-delimited list of names and values inside an HTML
                // comment, which is present in the text but not shown when rendered.
                result.Append(@"<!--||SystemName||" + systemName + @"||OSName||" + OSName + @"||ServicePack||" + servicePack + @"||BuildNumber||" + buildNumber + @"|| SystemDefaultLocale||" + systemDefault + @"||UserDefaultLocale||" + userDefault + @"||-->");
            }
            // The outer table stays open until ToString appends its closing tag.
            result.Append(@"<table cellspacing=""0"" width=""100%"">");
        }

        public DeviceInformationHTML( bool bInsertUFT )
            : this(bInsertUFT, true)
        {
        }

        public DeviceInformationHTML()
            : this(false)
        {
        }

        public void AddVersion()
        {
            result.Append("<br>");
            result.Append("<b>" + VersionUtility.GetMajorMinorBuildIDRevision() + "</b>");
            result.Append("<br>");
        }

        public override string ToString()
        {
            // This guard keeps the closing tags from being appended again on repeated calls.
            if (!footerAdded)
            {
                footerAdded = true;
                result.Append(@"</table>");
                if (bInsertUFT)
                {
                    result.Append(@"</div>");
                    result.Append(@"</body>");
                    result.Append(@"</html>");
                }
            }
            return result.ToString();
        }

        public bool OnDevice(string deviceName, string deviceGuid, string icon)
        {
            // Each device gets a row holding a nested table 99% wide. The cell aligns left for
            // right-to-left languages and right otherwise, which leaves the small gap on the start
            // side.
            result.Append(@"<tr><td align=""" + ( MeldanixLocalization.IsRTLLanguage ? "left" : "right" ) + @""" colspan=""2""><table cellspacing=""0"" width=""99%"">");
            result.Append(string.Format(@"<tr><td colspan=""2"" bgcolor={0} style=""padding:5px 5px 5px 5px;"">", AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_BODY_BACKCOLOR.StringValue));
            if (useImages)
            {
                // The image URL is built from the process's current working directory, not from
                // the document's location.
                result.Append(@"<img src=""file:///" + System.IO.Directory.GetCurrentDirectory().Replace("\\", "/") + "\n" + @"/Images/img16_16/" + icon + @".png""/>&nbsp;");
            }

            result.Append("<b>" + deviceName + "</b>");

            result.Append("</td></tr>\n");

            // Restarting the color cycle makes each device's property list begin on the primary
            // row color.
            propertyBackColorsIdx = 0;
            return true;
        }

        public bool OnExitDevice()
        {
            // Closes the nested table that OnDevice opened, so the two calls must pair for the
            // markup to balance.
            result.Append(@"</table></td></tr>");
            return true;
        }

        public bool OnStringProperty(string key, string value)
        {
            result.Append(@"<tr><td colspan=2 align=""" + ( MeldanixLocalization.IsRTLLanguage ? "left" : "right" ) + @"""><table width=""99%"" cellspacing=""0"">" + "\n");
            // The post-increment uses the current color, and the modulo below wraps the index. The
            // sequence is 0 to 1, then 1 to 2 % 2 = 0, which gives alternating rows.
            result.Append(@"<tr bgcolor=""" + propertyBackColors[propertyBackColorsIdx++] + @""" ><td style=""padding:5px 5px 5px 5px;"" width=""200"">" + key);
            // The colon is written only when a value follows it.
            if (!string.IsNullOrEmpty(value))
            {
                result.Append(": ");
            }
            result.Append(@"</td><td style=""padding:5px 5px 5px 5px;"">" + System.Web.HttpUtility.HtmlEncode(value) + @"</td></tr>" + "\n");
            propertyBackColorsIdx %= propertyBackColors.Length;
            return true;
        }

        public bool OnTableProperty(string key, Table table)
        {
            result.Append(@"<tr><td colspan=2 align=""" + ( MeldanixLocalization.IsRTLLanguage ? "left" : "right" ) + @"""><table width=""99%"" cellspacing=""0"">" + "\n");
            // Uses the same row layout as OnStringProperty, but the value cell holds the table's
            // own HTML from toHTML. A null table leaves the cell empty and writes no colon.
            result.Append(@"<tr bgcolor=""" + propertyBackColors[propertyBackColorsIdx++] + @""" ><td style=""padding:5px 5px 5px 5px;"" width=""200"">" + key);
            if (table != null)
            {
                result.Append(": ");
            }
            result.Append(@"</td><td style=""padding:5px 5px 5px 5px;"">");
            if (table != null)
            {
                result.Append(table.toHTML());
            }
            result.Append(@"</td></tr>" + "\n");
            propertyBackColorsIdx %= propertyBackColors.Length;
            return true;
        }

        public bool OnExitProperty()
        {
            // Closes the nested table that each property call opens, so every OnStringProperty or
            // OnTableProperty needs a matching OnExitProperty.
            result.Append(@"</table></td></tr>");
            return true;
        }
    }

    /// <summary>
    /// Plain-text counterpart that indents each line by Indent plus two spaces per open device
    /// level and two per open property level.
    /// </summary>
    public class DeviceInformationText : IDeviceSysinfoHandler
    {
        private readonly StringBuilder result = new StringBuilder();
        private int indent;
        private int deviceLevel;
        private int propertyLevel;

        public int Indent {
            get { return indent; }
            // Zero and positive widths are accepted; a negative width throws ApplicationException.
            set
            {
                if (value >= 0)
                    indent = value;
                else
                    throw new ApplicationException("Indent cannot be < 0");
            }
        }

        public DeviceInformationText()
        {
        }

        /// <summary>
        /// Writes a header made of the name, a dashed underline of the same length, and a
        /// timestamp. Indent is still zero during construction, so these lines start at the first
        /// column.
        /// </summary>
        public DeviceInformationText(string DisplayFilename)
        {
            result.Append("".PadLeft(Indent, ' '));
            result.AppendLine(DisplayFilename);
            result.Append("".PadLeft(Indent, ' '));
            result.AppendLine("".PadLeft(DisplayFilename.Length, '-'));
            result.Append("".PadLeft(Indent, ' '));
            result.AppendLine(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
        }

        public void AddVersion()
        {
            result.Append("".PadLeft(Indent, ' '));
            result.Append(VersionUtility.GetMajorMinorBuildIDRevision() ?? "");
        }

        public override string ToString()
        {
            return result.ToString();
        }

        public bool OnDevice(string deviceName, string deviceGuid, string icon)
        {
            result.AppendLine();
            // For example, name "Disk" and guid "42" give "Disk [42]", which is nine characters,
            // framed above and below by nine dashes.
            string deviceString = deviceName + " [" + deviceGuid + "]";
            result.Append("".PadLeft(Indent + deviceLevel * 2, ' '));
            result.AppendLine("".PadLeft(deviceString.Length, '-'));
            result.Append("".PadLeft(Indent + deviceLevel * 2, ' '));
            result.AppendLine(deviceString);
            result.Append("".PadLeft(Indent + deviceLevel * 2, ' '));
            result.AppendLine("".PadLeft(deviceString.Length, '-'));
            result.AppendLine();
            // Raising the level after the banner makes this device's properties and child devices
            // indent two more spaces.
            deviceLevel++;
            return true;
        }

        public bool OnExitDevice()
        {
            result.AppendLine("");
            result.AppendLine("");
            // Lowering the level restores the parent's indentation, so this must pair with
            // OnDevice.
            deviceLevel--;
            return true;
        }

        public bool OnStringProperty(string key, string value)
        {
            // For example, Indent 2 with one open device and one open property gives 2 + 2 + 2 = 6
            // leading spaces.
            result.Append("".PadLeft(Indent + propertyLevel * 2 + deviceLevel * 2, ' '));
            result.Append(key);
            if (!string.IsNullOrEmpty(value))
            {
                result.Append(": ");
            }
            result.AppendLine(value);
            // The property stays open until OnExitProperty, so anything reported before then nests
            // two spaces deeper.
            propertyLevel++;
            return true;
        }

        public bool OnTableProperty(string key, Table table)
        {
            // The leading newline puts a non-null table on the lines after its key, and because
            // that string is non-empty the key also gets a colon. A null table prints the key
            // alone.
            string tableString = table == null ? "" : "\n" + table.toText();
            return this.OnStringProperty(key, tableString);
        }

        public bool OnExitProperty()
        {
            propertyLevel--;
            return true;
        }

    }
}
