/*
 * Builds one HTML report as a string by appending markup to a single StringBuilder while a caller
 * streams data through the Handle and End methods: system-information sections, devices and
 * properties, test results with scripts and test runs, and system-event histories. Each Handle
 * call opens table markup that its matching End call closes, so calls must come in nested,
 * balanced pairs for the tables to be well formed. Two level counters track device and property
 * nesting. A two-entry colour array alternates row backgrounds and restarts at each header.
 * IterationCompleted closes the document when the constructor opened it and then raises
 * OnIterationDone.
 */
using System;
using System.IO;
using System.Text;
using asapi;
using meldanix.models.properties;
using meldanix.models.sysinfo.page;
using meldanix.models.script;
using meldanix.views.custom.utilities;
using PelviMex.Actions;

namespace meldanix.views.pages.sysinfo.webbrowsercontent
{
    public class HTMLViewSysinfoPageHandler : ISysinfoPageHandler, ITestResultPageHandler, ISystemEventsPageHanlder
    {
        #region  Fields

        /// <summary>
        /// Signature of OnIterationDone; handlers receive this instance as source and
        /// EventArgs.Empty as args.
        /// </summary>
        public delegate void IterationDoneHandler(object source, EventArgs args);
        
        /// <summary>
        /// Raised by IterationCompleted after any closing tags are appended, so subscribers that
        /// read HTML get the finished text.
        /// </summary>
        public event IterationDoneHandler OnIterationDone;

        /// <summary>
        /// Builds a new string from the buffer on every read; before IterationCompleted it holds
        /// only the markup appended so far, without the closing body and html tags.
        /// </summary>
        public string HTML { get { return content.ToString(); } }
        /// <summary>
        /// When true, section headers and devices get img tags pointing under the working
        /// directory's Images folder, and the head gets the PNG transparency script.
        /// </summary>
        private readonly bool useImages;
        private readonly StringBuilder content = new StringBuilder();
        /// <summary>
        /// Controls both the opening meta, head and body markup written by the constructor and the
        /// closing tags written by IterationCompleted.
        /// </summary>
        private readonly bool includeHtmlBodyTags;
        /// <summary>
        /// Raised by HandleDevice and lowered by EndDevice; it starts at 0, so the first device
        /// sees 1.
        /// </summary>
        private int subDeviceLevel;
        /// <summary>
        /// Raised by HandleProperty and lowered by EndProperty; it starts at 0, so the first
        /// property sees 1.
        /// </summary>
        private int subPropertyLevel;

        /// <summary>
        /// Row background colours read from app settings once, at construction: index 0 is the
        /// normal colour and index 1 the alternate.
        /// </summary>
        private readonly string[] propertyBackColors;
        /// <summary>
        /// Next index into propertyBackColors; each row uses it and then wraps it modulo 2. For
        /// example, index 0 gives the row colour 0 and becomes 1; the next row uses colour 1, and
        /// the index becomes 2 % 2 = 0.
        /// </summary>
        private int propertyBackColorsIdx;
        #endregion

        #region Methods
        /// <summary>
        /// The colours are captured here, so later changes to the settings do not affect an
        /// existing instance.
        /// </summary>
        public HTMLViewSysinfoPageHandler(bool useImages, bool includeHtmlBodyTags)
        {
            this.useImages = useImages;
            this.includeHtmlBodyTags = includeHtmlBodyTags;

            propertyBackColors = new string[2];
            propertyBackColors.SetValue(ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_ROW_BACKCOLOR.ColorValue), 0);
            propertyBackColors.SetValue(ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_ROW_BACKCOLOR_ALT.ColorValue), 1);

            // Append HTML Header
            if (includeHtmlBodyTags)
            {
                // Declares UTF-8 as the page encoding; it is the first text in the buffer.
                content.Append("<META HTTP-EQUIV=\"Content-Type\" CONTENT=\"text/html; charset=UTF-8\">\n");
                content.Append("<html>\n");
                content.Append("<head>");
                // The correction script is only written when img tags will be emitted.
                if (useImages)
                {
                    content.Append(GetJavascriptPngCorrection());
                }
                content.Append("</head>\n");
                content.Append("<body>");
            }
        }

        /// <summary>
        /// Overload that always writes the full html, head and body wrapper.
        /// </summary>
        public HTMLViewSysinfoPageHandler(bool useImages) : this(useImages, true)
        {}

        #region Helper

        //Java for correcting Transparent PNG"S in IE 5.5 and 6.0
        private static string GetJavascriptPngCorrection()
        {
            // The conditional comment limits this script to browsers matching "lt IE 7". On load
            // it replaces each image whose source ends in PNG or contains .PNG with a span that
            // draws it through the AlphaImageLoader filter. It steps i back after each replacement
            // because setting outerHTML removes the img from document.images.
            string Java = "<!--[if lt IE 7]>\n"
                          + "<script defer language=\"JavaScript\">\n"
                          + "function correctPNG() \n"
                          + "{\n"
                          + "var arVersion = navigator.appVersion.split(\"MSIE\")\n"
                          + "var version = parseFloat(arVersion[1])\n"
                          + "if ((version >= 5.5) && (document.body.filters))\n"
                          + "{\n"
                          + "for(var i=0; i<document.images.length; i++)\n"
                          + "{\n"
                          + "var img = document.images[i]\n"
                          + "var imgName = img.src.toUpperCase()\n"
                          + "if ((imgName.substring(imgName.length-3, imgName.length) == \"PNG\") || (imgName.search(/.PNG/) > -1))\n"
                          + "{\n"
                          + "var imgID = (img.id) ? \"id='\" + img.id + \"' \" : \"\"\n"
                          + "var imgClass = (img.className) ? \"class='\" + img.className + \"' \" : \"\"\n"
                          + "var imgTitle = (img.title) ? \"title='\" + img.title + \"' \" : \"title='\" + img.alt + \"' \"\n"
                          + "var imgStyle = \"display:inline-block;\" + img.style.cssText\n"
                          + "if (img.align == \"left\") imgStyle = \"float:left;\" + imgStyle\n"
                          + "if (img.align == \"right\") imgStyle = \"float:right;\" + imgStyle\n"
                          + "if (img.parentElement.href) imgStyle = \"cursor:hand;\" + imgStyle\n"
                          + "var strNewHTML = \"<span \" + imgID + imgClass + imgTitle\n"
                          + "+ \" style=\\\"\" + \"width:\" + img.width + \"px; height:\" + img.height + \"px;\" + imgStyle + \";\"\n"
                          + "+ \"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader\"\n"
                          + "+ \"(src=\\'\" + img.src + \"\\', sizingMethod='scale');\\\"></span>\"\n"
                          + "img.outerHTML = strNewHTML\n"
                          + "i = i-1\n"
                          + "}\n"
                          + "}\n"
                          + "}\n"
                          + "}\n"
                          + "window.attachEvent(\"onload\", correctPNG);\n"
                          + "</script>\n"
                          + "<![endif]-->\n";
            return (Java);
        }

        #endregion
        #endregion

        #region ISysinfoPageHandler
        /// <summary>
        /// Call once at the end of a run, after every End call; the closing tags are appended only
        /// when the constructor wrote the opening ones.
        /// </summary>
        public void IterationCompleted()
        {
            if (includeHtmlBodyTags)
            {
                content.Append("\n</body>\n</html>");
            }

            if(OnIterationDone != null)
            {
                OnIterationDone(this, EventArgs.Empty);   
            }
        }

        public void HandleSection(string title, string description, string imageName, string trackName)
        {
            HandleSection(title, description, imageName);
        }

        /// <summary>
        /// Opens an outer full-width table whose first row holds a nested header table; the outer
        /// table stays open for devices and properties until EndSection.
        /// </summary>
        public void HandleSection(string title, string description, string imageName)
        {
            string bgcolor = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_HEAD_BACKCOLOR.ColorValue);
            string color = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_HEAD_FORECOLOR.ColorValue);

            content.Append(@"<table cellspacing=""0"" width=""100%"">" + "\n" + @"<tr>" + "\n" + @"<td colspan=""2"">" + "\n" + string.Format(@"<table width=""100%"" cellspacing=""0""><tr bgcolor=""{0}"" style=""color:" + color + @";"">" + "\n", bgcolor));
                
            if(useImages)
            {
                content.Append(@"<td width=""40""><img src=""file:///" + Directory.GetCurrentDirectory().Replace(@"\", "/") + "\n" + @"/Images/img32_32/" + imageName + @"""/></td>");               
            }

            content.Append(@"<td style=""vertical-align:middle;"">" + "\n" + @"<h3>" + title + @"</h3></td></tr></table>" + "\n" + @"</td></tr>" + "\n");

            // Each section starts its rows with the primary colour.
            propertyBackColorsIdx = 0;
        }

        /// <summary>
        /// Closes the outer table opened by HandleSection, so every device and property inside it
        /// must already be ended.
        /// </summary>
        public void EndSection()
        {
            content.Append("</table>\n");
        }

        public void HandleDevice(string title, Device device)
        {
            // With balanced calls the level is at least 1 after this increment, so the wrapper
            // opens for every device. Its 99% wide table is aligned right in left-to-right
            // languages and left in right-to-left ones, which indents each nesting level from the
            // leading side.
            subDeviceLevel++;
            if (subDeviceLevel > 0)
            {
                content.Append(@"<tr><td colspan=""2"" align=""" + (MeldanixLocalization.IsRTLLanguage ? "left" : "right") + @"""><table cellspacing=""0"" width =""99%"" align=""" + (MeldanixLocalization.IsRTLLanguage ? "left" : "right") + @"""><tr><td><table cellspacing=""0"" width =""100%"">" + "\n");
            }

            content.Append(@"<tr><td colspan=""2"" style=""padding:5px 5px 5px 5px;"">");
            if(useImages)
            {
                content.Append(@"<img src=""file:///" + Directory.GetCurrentDirectory().Replace(@"\", "/") + "\n" + @"/Images/img16_16/na.gif""/>&nbsp;");
            }

            // The device title passes through SecurityElement.Escape, so characters such as < and
            // & show as text.
            content.Append(@"<b>" + System.Security.SecurityElement.Escape(title) + @"</b>");
            content.Append("</td></tr>\n");

            // Restarts the row colours, so each device's properties begin with the primary colour.
            propertyBackColorsIdx = 0;
        }

        /// <summary>
        /// When the level is positive, closes the two tables, cells and rows that HandleDevice
        /// opened, in reverse order. It lowers the level afterwards, so the check sees the same
        /// value HandleDevice produced.
        /// </summary>
        public void EndDevice()
        {
            if(subDeviceLevel > 0)
            {
                content.Append(@"</table></td></tr></table> </td></tr>");
            }

            subDeviceLevel--;
        }

        /// <summary>
        /// Each property opens a nested 99% wide table that EndProperty closes, so properties
        /// handled before that EndProperty sit inside it and indent one step further.
        /// </summary>
        public void HandleProperty(string key, string title, string value, string guid, bool isDetailedInfo)
        {
            subPropertyLevel++;
            if (subPropertyLevel > 0)
            {
                content.Append(@"<tr><td colspan=2 align=""" + (MeldanixLocalization.IsRTLLanguage ? "left" : "right") + @"""><table width=""99%"" cellspacing=""0"">" + "\n");
            }

            // The row takes its colour from the current index, which the next statement wraps back
            // into 0..1; the value is escaped.
            content.Append(@"<tr bgcolor=""" + propertyBackColors[propertyBackColorsIdx++] + @""" ><td width=""200"" style=""padding:5px 5px 5px 5px;"">" + title + @"</td><td style=""padding:5px 5px 5px 5px;"">" + System.Security.SecurityElement.Escape(value) + "</td></tr>\n");

            propertyBackColorsIdx %= propertyBackColors.Length;
        }

        /// <summary>
        /// Same layout as the string overload, but the value cell holds the markup returned by the
        /// table's toHTML.
        /// </summary>
        public void HandleProperty(string key, string title, Table value, string guid, bool isDetailedInfo)
        {
            subPropertyLevel++;
            if (subPropertyLevel > 0)
            {
                content.Append(@"<tr><td colspan=2 align=""" + (MeldanixLocalization.IsRTLLanguage ? "left" : "right") + @"""><table width=""99%"" cellspacing=""0"">" + "\n");
            }

            content.Append(@"<tr bgcolor=""" + propertyBackColors[propertyBackColorsIdx++] + @""" ><td width=""200"" style=""padding:5px 5px 5px 5px;"">" + title + @"</td><td style=""padding:5px 5px 5px 5px;"">" + value.toHTML() + "</td></tr>\n");

            propertyBackColorsIdx %= propertyBackColors.Length;
        }

        /// <summary>
        /// Closes the nested table and its row opened by HandleProperty, then lowers the level.
        /// </summary>
        public void EndProperty()
        {
            if (subPropertyLevel > 0)
            {
                content.Append(@"</table></td></tr>");
            }

            subPropertyLevel--;
        }

        /// <summary>
        /// Tools add nothing to the report.
        /// </summary>
        public void HandleTool(string title, string description, string trackinId, IAction action)
        {
        }

        public bool CanHandleNonUISection { get { return true; } }

        #endregion

        #region ITestResultPageHandler implementations

        /// <summary>
        /// Opens a three-column table whose header spans all columns; scripts and test runs append
        /// rows to it until EndResults closes it.
        /// </summary>
        public void HandleResults(string title, string imageName, string trackName)
        {
            string bgcolor = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_HEAD_BACKCOLOR.ColorValue);
            string color = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_HEAD_FORECOLOR.ColorValue);
            
            content.Append(string.Format(@"<table width=""100%"" cellspacing=""0""><tr bgcolor=""{0}"" style=""color:" + color + @";"">" + "\n", bgcolor));
            content.Append(@"<td style=""vertical-align:middle;"" colspan=""3"">" + "\n" + "<h3>" + title + @"</h3></td></tr>" + "\n");

            propertyBackColorsIdx = 0;
        }

        public void EndResults()
        {
            content.Append("</table>\n");
        }

        /// <summary>
        /// Writes one row with the time in the short date and time pattern "g", the bold title and
        /// the result text. It then opens an indented nested table for the script's test runs,
        /// which EndScript closes.
        /// </summary>
        public void HandleScript(System.DateTime time, string title, TestResult result)
        {
            content.Append(@"<tr>");
            content.Append(@"<td style=""padding:5px 5px 5px 5px;"">" + System.Security.SecurityElement.Escape(time.ToString(@"g")) + @"</td>");
            content.Append(@"<td style=""padding:5px 5px 5px 5px;""><b>" + System.Security.SecurityElement.Escape(title) + @"</b></td>");
            content.Append(@"<td style=""padding:5px 5px 5px 5px;"">" + System.Security.SecurityElement.Escape(TestResultUtility.GetTestResultString(result)) + @"</td>");
            content.Append(@"</tr>" + "\n");

            content.Append(@"<tr><td colspan=3 align=""" + (MeldanixLocalization.IsRTLLanguage ? "left" : "right") + @"""><table width=""99%"" cellspacing=""0"">" + "\n");

            // Each script's test runs start with the primary colour.
            propertyBackColorsIdx = 0;
        }

        public void EndScript()
        {
            content.Append(@"</table></td></tr>");
        }

        /// <summary>
        /// Appends a three-cell row (escaped title, result text and error code) inside the table
        /// opened by HandleScript, alternating colours.
        /// </summary>
        public void HandleTestRun(string title, TestResult result, string erroCode)
        {
            content.Append(@"<tr bgcolor=""" + propertyBackColors[propertyBackColorsIdx++] + @""" ><td width=""200"" style=""padding:5px 5px 5px 5px;"">" + System.Security.SecurityElement.Escape(title) + @"</td><td style=""padding:5px 5px 5px 5px;"">" + System.Security.SecurityElement.Escape(TestResultUtility.GetTestResultString(result)) + @"</td><td style=""padding:5px 5px 5px 5px;"">" + System.Security.SecurityElement.Escape(erroCode) + "</td></tr>\n");

            propertyBackColorsIdx %= propertyBackColors.Length;
        }

        public void EndTestRun()
        {
        }

        #endregion

        #region ISystemEventsPageHanlder
        /// <summary>
        /// Opens a two-column table for system events, which EndHistory closes.
        /// </summary>
        public void HandleHistory(string title, string imageName, string trackName)
        {
            string bgcolor = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_HEAD_BACKCOLOR.ColorValue);
            string color = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_HEAD_FORECOLOR.ColorValue);

            content.Append(string.Format(@"<table width=""100%"" cellspacing=""0""><tr bgcolor=""{0}"" style=""color:" + color + @";"">" + "\n", bgcolor));
            content.Append(@"<td style=""vertical-align:middle;"" colspan=""2"">" + "\n" + "<h3>" + title + @"</h3></td></tr>" + "\n");

            propertyBackColorsIdx = 0;
        }

        public void EndHistory()
        {
            content.Append("</table>\n");
        }

        /// <summary>
        /// Each event is one row: the escaped time in the first cell, and the bold escaped type
        /// followed by the escaped message in the second.
        /// </summary>
        public void HandleSystemEvent(System.DateTime time, string type, string message)
        {
            content.Append(@"<tr bgcolor=""" + propertyBackColors[propertyBackColorsIdx++] + @""" ><td width=""200"" style=""padding:5px 5px 5px 5px;"">" + System.Security.SecurityElement.Escape(time.ToString(@"g")) + @"</td><td style=""padding:5px 5px 5px 5px;""><b>" + System.Security.SecurityElement.Escape(type) + ":</b> " + System.Security.SecurityElement.Escape(message) + "</td></tr>\n");

            propertyBackColorsIdx %= propertyBackColors.Length;
        }

        public void EndSystemEvent()
        {
        }
        #endregion
    }
}
