/*
 * Builds the HTML diagnostics report for a script run by filling a template context and rendering
 * the diagnostics.html template with it. The constructor does all the work. It gathers the
 * locale-dependent font, colors, direction and titles. Then, for each unique device, it records
 * device information HTML from DeviceInformationHTML and per-test HTML from TestResultHTML, adds a
 * software-scan block, and optionally adds the system information page. The template is read and
 * processed last, and ToString returns the stored output. A null script still produces a page,
 * stamped with the current time and without script results.
 */
using asapi;
using DateTime = System.DateTime;
using PelviMex.AddOn;
using meldanix.helpers;
using meldanix.helpers.Utilities;
using meldanix.models.device;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.scriptresult;
using meldanix.models.sysinfo;
using meldanix.models.sysinfo.page;
using meldanix.models.test;
using meldanix.models.version;
using meldanix.views.pages.sysinfo.webbrowsercontent;
using meldanix.views.custom.utilities;
using PelviMex.Utilities.Numeric;
using System.Globalization;
using Meldanix.TemplateProcessor;
using System.IO;
using System.Linq;
using System.Text;
using System;
using System.Collections.Generic;

namespace meldanix.views.custom.formatters
{
    public class ScriptResultHtml
    {
        /// <summary>
        /// This is a relative path, so File.ReadAllText resolves it against the process's working
        /// directory.
        /// </summary>
        const string templateFile = "Resources\\templates\\diagnostics.html";



        /// <summary>
        /// This overload shows images and passes an empty software-diagnostics list, so the
        /// software block becomes an empty string.
        /// </summary>
        public ScriptResultHtml(Script script)
            : this(script, true, new List<ISoftwareDiag>())
        {
        }

        private readonly StringBuilder _result = new StringBuilder();
        /// <summary>
        /// The heading colors are fields because both the constructor and getSoftwareDiagsHtml use
        /// them.
        /// </summary>
        private readonly string _categoryHeadingBackColor = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_HEAD_BACKCOLOR.ColorValue);
        private readonly string _categoryHeadingForeColor = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_HEAD_FORECOLOR.ColorValue);
        public ScriptResultHtml(Script script, bool useImages, List<ISoftwareDiag> swDiags)
        {
            Language language = MELDANIXLocale.getGlobalLocale().getLanguage();

            string fontStyle = "font-family: ";

            AppSetting setting;
            // The setting key comes from the language tag with hyphens replaced by underscores, so
            // "en-US" becomes "font.text.family.en_US". When that setting exists, its font is
            // listed ahead of the fixed fallbacks.
            if (AppSetting.TryGetAppSetting("font.text.family." + language.toString().Replace("-", "_"), out setting))
            {
                fontStyle += setting.StringValue + ", ";
            }

            string backgroundColor = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_BODY_BACKCOLOR.ColorValue);
            string foregroundColor = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_BODY_FORECOLOR.ColorValue);

            // With a language font X the result is "font-family: X, Segoe UI, Tahoma, Arial,
            // sans-serif;"; without one, only the fallbacks remain.
            fontStyle += "Segoe UI, Tahoma, Arial, sans-serif;";

            string direction_ltr_rtl = (MeldanixLocalization.IsRTLLanguage) ? "rtl" : "ltr";

            // The template processor looks keys up by name when rendering, so each key must match
            // a placeholder in the template file.
            ContextBase context = new ContextBase();
            context.insert("useImages", ContextFactory.buildBoolean(useImages));
            context.insert("direction_ltr_rtl", ContextFactory.buildString(direction_ltr_rtl));
            context.insert("font_style", ContextFactory.buildString(fontStyle));
            context.insert("background_color", ContextFactory.buildString(backgroundColor));
            context.insert("foreground_color", ContextFactory.buildString(foregroundColor));
            context.insert("title", ContextFactory.buildString(MeldanixLocalization.GetString("LogFileWindow.title")));
            context.insert("category_background_color", ContextFactory.buildString(_categoryHeadingBackColor));
            context.insert("category_foreground_color", ContextFactory.buildString(_categoryHeadingForeColor));
            context.insert("log_file_window_title", ContextFactory.buildString(MeldanixLocalization.GetString("LogFileWindow.title")));
            context.insert("last_scan", ContextFactory.buildString(MeldanixLocalization.GetString("last.scan")));
            context.insert("script_name", ContextFactory.buildString(GetScriptName(script)));

            var script_exists = (script != null);
            // Without a script, the current local time is shown. Otherwise the script's beginning
            // timestamp is converted to local time and formatted with the UI culture's full "F"
            // pattern.
            var script_start_time = (!script_exists) ? 
                DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString() :
                DateTimeUtility.ToSystemDateTime(script.beginningTimeStamp()).ToLocalTime().ToString("F", CultureInfo.CurrentUICulture);
            context.insert("script_start_time", ContextFactory.buildString(script_start_time));

            if (useImages)
            {
                // An absolute file URL to the log icon under the working directory, with
                // backslashes turned into slashes to form a URL path.
                var image_name = ContextFactory.buildString("file:///" + Directory.GetCurrentDirectory().Replace("\\", "/") + "/Images/img32_32/log.png");
                context.insert("image_name", image_name);
            }

            // Tells the template whether the result, device and software values were filled in.
            context.insert("script_results_available", ContextFactory.buildBoolean(script_exists));

            if (script_exists)
            {

                context.insert("script_result_overall", ContextFactory.buildString(MeldanixLocalization.GetString("overallResult")));

                // The overall result color is derived from the script's result through
                // TestResultUtility.
                var script_result_color = ColorFormatUtility.ColorToHtmlHexCode(TestResultUtility.GetColorFromTestResult(script.result()));
                context.insert("script_result_color", ContextFactory.buildString(script_result_color));

                context.insert("script_result_localized", ContextFactory.buildString(script.result().localizedName()));

                context.insert("software_diags_content_block", ContextFactory.buildString(getSoftwareDiagsHtml(swDiags)));
                context.insert("hardware_scans_title", ContextFactory.buildString(MeldanixLocalization.GetString("hardwarescans.title")));

                // Holds one dictionary per unique device, each with the device name, its device
                // information HTML and a list of test blocks.
                var devices = ContextFactory.buildIterable();
                context.insert("devices", devices);

                foreach (var device in ScriptUtility.GetUniqueDevices(script))
                {
                    var device_context = ContextFactory.buildDictionary();
                    devices.add(device_context);
                    device_context.insert("device_content_block", ContextFactory.buildString(device.name()));

                    //Device Info
                    DeviceInformationHTML deviceInformationHTML = new DeviceInformationHTML(false, useImages);
                    // Start walks the device and feeds the handler. ToString is read only
                    // afterwards, so the closing table tag ends a complete fragment.
                    DeviceSysinfoIterator infoIterator = new DeviceSysinfoIterator(device, deviceInformationHTML, true);
                    infoIterator.Start();
                    device_context.insert("content_block", ContextFactory.buildString(deviceInformationHTML.ToString()));

                    var testnames = new List<ITestNameHolder>();
                    var testResultsHTML = new List<TestResultHTML>();

                    // All test runs are rendered first and read out later, so
                    // FixTestNamesWhenDuplicates can adjust names across the whole set before any
                    // HTML is taken.
                    foreach (var testRun in ScriptUtility.GetMultiPassTestRunsForDevice(script, device))
                    {
                        var testResultHTML = new TestResultHTML(testRun);
                        TestResultIterator iter = new TestResultIterator(testRun, script, testResultHTML);
                        iter.Start();

                        testnames.Add(testResultHTML);
                        testResultsHTML.Add(testResultHTML);
                    }
                    TestUtility.FixTestNamesWhenDuplicates(testnames);

                    ContextIterable testsHTML = ContextFactory.buildIterable();
                    device_context.insert("testResultHTML", testsHTML);
                    // Each entry wraps one test's HTML under "content_block", in the order the
                    // runs were returned.
                    foreach (var testResultHTML in testResultsHTML)
                    {
                        ContextDictionary testHTML = ContextFactory.buildDictionary();
                        testHTML.insert("content_block", ContextFactory.buildString(testResultHTML.ToString()));

                        testsHTML.add(testHTML);

                    }

                }
            }

            // System information is added only when this setting is on; otherwise
            // "sysinfo_content_block" is never inserted.
            if (AppSetting.SHOW_SYSINFO_IN_SCRIPTRESULT.BoolValue)
            {
                // System Information
                HTMLViewSysinfoPageHandler pageHandler = new HTMLViewSysinfoPageHandler(useImages, false);
                SysinfoPageIterator iterator = new SysinfoPageIterator(pageHandler);
                iterator.Iterate(false);
                
                context.insert("sysinfo_content_block", ContextFactory.buildString(pageHandler.HTML));
            }

            // The version string is inserted in every case, including when the script is null.
            context.insert("full_version", ContextFactory.buildString(VersionUtility.GetMajorMinorBuildIDRevision()));
            // The template is read on each construction. If the file is missing, File.ReadAllText
            // throws and no output is stored.
            var input = File.ReadAllText(templateFile);
            var output = templateprocessorcsharp.buildOutput(input, context);

            _result.Append(output);
        }

        /// <summary>
        /// Builds rows for the software-diagnostics section and returns an empty string for an
        /// empty list. Diagnostics whose results report no issues are skipped entirely. The list
        /// must not be null, because Any is called on it.
        /// </summary>
        private string getSoftwareDiagsHtml(List<ISoftwareDiag> swDiags)
        {
            StringBuilder result = new StringBuilder();

            if (!swDiags.Any())
                return String.Empty;

            result.AppendLine(string.Format(@"<tr bgcolor=""{0}"" style=""color:" + _categoryHeadingForeColor + @";"">", _categoryHeadingBackColor));
            result.AppendLine(@"<td style=""vertical-align:middle;"" colspan=""3"">
<h3>" + MeldanixLocalization.GetString("softwarescans.title") + @"</h3></td></tr>");
            result.AppendLine(@"<tr><td colspan=""2"">");
            result.AppendLine("<table cellspacing=\"0\" width=\"100%\"><tbody>");
            result.AppendLine(@"<tr><td align=""right"" colspan=""2"">");
            result.AppendLine(@"<table cellspacing=""0"" width=""99%""><tbody>");

            string[] colors = new string[2];
            colors.SetValue(ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_ROW_BACKCOLOR.ColorValue), 0);
            colors.SetValue(ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_LOGS_ROW_BACKCOLOR_ALT.ColorValue), 1);
            // Fix rows alternate between the two colors. idx wraps by modulo and is reset after
            // each issue, so every fix list starts on the primary color.
            int idx = 0;
            foreach ( var swDiag in swDiags )
            {
                var issues = swDiag.Result.GetIssues().ToList();
                if (!issues.Any())
                    continue;
                result.Append(string.Format(@"<tr><td colspan=""2"" bgcolor={0} style=""padding:5px 5px 5px 5px;"">", AppSetting.COLOR_SYSINFO_LOGS_CATEGORY_BODY_BACKCOLOR.StringValue));
                {
                    result.Append("<b>" + swDiag.Name + "</b>");
                }
                result.AppendLine("</td></tr>\n");

                foreach ( var issue in issues )
                {
                    // A triggered issue shows the localized warning label in orange; otherwise the
                    // passed label is shown in blue.
                    bool issueTriggered = issue.Triggers();
                    string forceColor = issueTriggered ? "#ff9c3b" : "#0085c3";
                    string message = MeldanixLocalization.GetString( issueTriggered ? "scanlabel.warning" : "scanlabel.passed");

                    result.AppendLine(@"<tr><td colspan=""2"" align=""right""><table width=""98%"" cellspacing=""0""><tbody>");
                    result.AppendLine("<tr>");
                    result.AppendLine(@"<td style=""padding:5px 5px 5px 5px;""><b>" + issue.Description + "</b></td>");
                    result.AppendLine(@"<td align=""right"" style=""padding:5px 25px 5px 5px; color:" + forceColor + @""">" + message + "</td>");
                    result.AppendLine("</tr>");

                    var fixes = issue.GetFixes().ToList();
                    // An issue with no fixes closes its row here and skips the fix table.
                    if (!fixes.Any())
                    {
                        result.AppendLine("</tbody></table></td></tr>");
                        continue;
                    }

                    result.AppendLine(@"<tr><td colspan=""2"" align=""right""><table width=""98%"" cellspacing=""0""><tbody>");
                    foreach ( var fix in fixes )
                    {
                        result.AppendLine("<tr bgcolor=\"" + colors[idx++] + "\">");
                        result.AppendLine(@"<td colspan=""2"" style=""padding:5px 5px 5px 5px;"">" + fix.Text + "</td>");
                        result.AppendLine("</tr>");

                        idx %= colors.Length;
                    }

                    result.AppendLine("</tbody></table></td></tr>");

                    idx = 0;
                    result.AppendLine("</tbody></table></td></tr>");
                }
                    
            }
            // Closes the two wrapper tables that were opened before the loop.
            result.AppendLine("</tbody></table>");
            result.AppendLine("</td></tr>");
            result.AppendLine("</tbody></table>");
            result.AppendLine("</td></tr>");

            return result.ToString();
        }

        public override string ToString()
        {
            return _result.ToString();
        }

        /// <summary>
        /// The name is the device string followed by its qualifier; a null script yields an empty
        /// string.
        /// </summary>
        private static string GetScriptName(Script script)
        {
            if (script == null)
            {
                return "";
            }

            string device = ScriptUtility.GetDeviceFromScript(script);
            string var = ScriptUtility.GetScriptNameQualifier(device);
            return device + var;
        }
    }
}
