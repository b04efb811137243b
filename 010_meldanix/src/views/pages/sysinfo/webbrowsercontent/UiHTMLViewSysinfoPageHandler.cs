/*
 * Builds a system-information page as HTML, appending markup to one string buffer as a walker
 * reports sections, devices and properties. Callers must nest calls: HandleSection, then
 * HandleDevice and HandleProperty rows with matching EndDevice calls, then EndSection. Property
 * rows alternate between two background colours, and the alternation restarts at each section and
 * device. IterationCompleted closes the document when full page tags were requested and raises
 * OnIterationDone. The HTML property returns whatever has been built so far.
 */
using System;
using System.IO;
using System.Text;
using System.Security;
using meldanix.models.properties;
using meldanix.models.sysinfo.page;
using asapi;
using meldanix.views.widgets;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.sysinfo.webbrowsercontent
{

/**
 * This class is the html page content generator for the sysinfo.html file.
 */
	public class UiHTMLViewSysinfoPageHandler : ISysinfoPageHandler {
		public delegate void IterationDoneHandler(Object source, EventArgs args);
		private IterationDoneHandler iterationDone;
		public event IterationDoneHandler OnIterationDone {
			// Synchronized add and remove lock on the instance, so subscribers can attach or
			// detach from different threads without losing each other's delegates.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]  add {
				iterationDone += value;
			} [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]  remove {
				iterationDone -= value;
			}
		}
		/// <summary>
		/// Holds the whole page; nothing clears it, so one instance builds one page.
		/// </summary>
		private StringBuilder content = new StringBuilder();
		private bool useImages, includeHtmlBodyTags;
		/// <summary>
		/// Starts at 0 and is raised by HandleDevice before its check. With matched EndDevice
		/// calls, even the first device reaches 1 and gets the indented wrapper table.
		/// </summary>
		private int subDeviceLevel;
		private string[] propertyBackColors;
		/// <summary>
		/// Index into propertyBackColors, kept in 0..1 by the modulo in HandleProperty.
		/// </summary>
		private int propertyBackColorsIdx;

		public UiHTMLViewSysinfoPageHandler(bool useImages, bool includeHtmlBodyTags) {
			this.useImages = useImages;
			this.includeHtmlBodyTags = includeHtmlBodyTags;

			propertyBackColors = new string[2];
			// Index 0 holds the normal row colour and index 1 the alternate.
			propertyBackColors.SetValue(ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_ROW_BACKCOLOR.ColorValue), 0);
			propertyBackColors.SetValue(ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_ROW_BACKCOLOR_ALT.ColorValue), 1);

			// Without body tags the output is a fragment for embedding in another page; with them
			// it starts a full document using the configured text and background colours.
			if (includeHtmlBodyTags) {
                content.Append("<META HTTP-EQUIV=\"Content-Type\" CONTENT=\"text/html; charset=UTF-8\">\n");
				
				string colorText = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_FORECOLOR_TEXT.ColorValue);
				string colorBackground = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_BACKCOLOR.ColorValue);

				string bodyTag = String.Format("<body text={0} bgcolor={1} style=\"font-family: Arial, Helvetica, Sans-Serif; font-weight: normal;\">\n", colorText, colorBackground);
				content.Append("<html>\n");
				content.Append("<head>");
				// The PNG fix script goes in the head only when images are emitted.
				if (useImages) {
					content.Append(this.GetJavascriptPngCorrection());
				}

				content.Append("</head>\n");
				content.Append(bodyTag);
			}
		}

		/// <summary>
		/// Defaults to a complete document with html and body tags.
		/// </summary>
		public UiHTMLViewSysinfoPageHandler(bool useImages) : this (useImages, true) {}

		/// <summary>
		/// Returns an IE conditional comment that runs only in IE below version 7. It replaces each
		/// PNG image with a span using the AlphaImageLoader filter. It steps i back because
		/// replacing outerHTML removes that image from document.images.
		/// </summary>
		private string GetJavascriptPngCorrection() {
			string javascriptPngCorrection = "<!--[if lt IE 7]>\n" +
				"<script defer language=\"JavaScript\">\n" +
				"function correctPNG() \n" +
				"{\n" +
				"var arVersion = navigator.appVersion.split(\"MSIE\")\n" +
				"var version = parseFloat(arVersion[1])\n" +
				"if ((version >= 5.5) && (document.body.filters))\n" +
				"{\n" +
				"for(var i=0; i<document.images.length; i++)\n" +
				"{\n" +
				"var img = document.images[i]\n" +
				"var imgName = img.src.toUpperCase()\n" +
				"if ((imgName.substring(imgName.length-3, imgName.length) == \"PNG\") || (imgName.search(/.PNG/) > -1))\n" +
				"{\n" +
				"var imgID = (img.id) ? \"id='\" + img.id + \"' \" : \"\"\n" +
				"var imgClass = (img.className) ? \"class='\" + img.className + \"' \" : \"\"\n" +
				"var imgTitle = (img.title) ? \"title='\" + img.title + \"' \" : \"title='\" + img.alt + \"' \"\n" +
				"var imgStyle = \"display:inline-block;\" + img.style.cssText\n" +
				"if (img.align == \"left\") imgStyle = \"float:left;\" + imgStyle\n" +
				"if (img.align == \"right\") imgStyle = \"float:right;\" + imgStyle\n" +
				"if (img.parentElement.href) imgStyle = \"cursor:hand;\" + imgStyle\n" +
				"var strNewHTML = \"<span \" + imgID + imgClass + imgTitle\n" +
				"+ \" style=\\\"\" + \"width:\" + img.width + \"px; height:\" + img.height + \"px;\" + imgStyle + \";\"\n" +
				"+ \"filter:progid:DXImageTransform.Microsoft.AlphaImageLoader\"\n" +
				"+ \"(src=\\'\" + img.src + \"\\', sizingMethod='scale');\\\"></span>\"\n" +
				"img.outerHTML = strNewHTML\n" +
				"i = i-1\n" +
				"}\n" +
				"}\n" +
				"}\n" +
				"}\n" +
				"window.attachEvent(\"onload\", correctPNG);\n" +
				"</script>\n" +
				"<![endif]-->\n";
			return javascriptPngCorrection;
		}

		/// <summary>
		/// Before IterationCompleted, a full-document page still lacks its closing body and html
		/// tags.
		/// </summary>
		public String HTML {
			get {
				return this.content.ToString();
			}
		}

		/// <summary>
		/// Each call appends the closing tags again, so it must run once, after the last
		/// EndSection.
		/// </summary>
		public void IterationCompleted() {
			if (includeHtmlBodyTags) {
				content.Append("\n</body>\n</html>");
			}
			if (iterationDone != null) {
				iterationDone(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Ignores trackName and renders the same section as the two-argument overload.
		/// </summary>
		public void HandleSection(string title, string imageName, string trackName) {
			HandleSection(title, imageName);
		}

        /// <summary>
        /// Opens an outer table with a coloured header row, plus an inner table that EndSection
        /// closes. The icon is loaded from Images/img32_32 under the current directory.
        /// </summary>
        public void HandleSection(string title, string imageName)
        {
            string COLOR_ALT = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_CATEGORY_HEAD_BACKCOLOR.ColorValue);
			content.Append(string.Format("<table cellspacing=\"0\" width=\"100%\">\n<tr>\n<td colspan=\"2\">\n<table width=\"100%\" bgcolor={0} cellspacing=\"0\" cellpadding=\"5\"><tr>\n", COLOR_ALT));
			if (useImages) {
				content.Append("<td width=\"40\"><img src=\"file:///" + Directory.GetCurrentDirectory().Replace("\\", "/") + "\n" + "/Images/img32_32/" +imageName + "\"/></td>");
			}

			content.Append("<td>\n<h3>" + title + "</h3></td></tr></table>\n</td></tr>\n");
			content.Append(string.Format("<tr><td colspan=\"2\" bgcolor={0}><table cellspacing=\"0\" width=\"100%\" cellpadding=\"5\">", ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_SYSINFO_CATEGORY_BODY_BACKCOLOR.ColorValue)));
			// Restarts the alternation so the first property row of every section gets the normal
			// colour.
			propertyBackColorsIdx = 0;
		}

        public void EndSection()
        {
			// Closes the inner body table and row opened at the end of HandleSection, then the
			// outer section table.
			content.Append("</table></td></tr>");
			content.Append("</table><p><p>\n");
		}

        public void HandleDevice(String title, Device device)
        {
			++subDeviceLevel;
			if (subDeviceLevel > 0) {
				// Wraps the device in a two-column table whose empty first cell indents it.
				// EndDevice closes these tables.
				content.Append("<tr><td colspan=\"2\"><table cellspacing=\"0\" width =\"100%\"><tr><td>&nbsp;&nbsp;</td><td><table cellspacing=\"0\" width =\"100%\" cellpadding=\"5\">\n");
			}

			content.Append("<tr><td colspan=\"2\">");
            if (useImages)
            {
                content.Append("<img src=\"file:///" + Directory.GetCurrentDirectory().Replace("\\", "/") + "\n" + "/Images/img16_16/na.gif\"/>&nbsp;");
            }
			content.Append("<b style=\"font-size: 0.8em;\">" + SecurityElement.Escape(title)+ "</b>");
			content.Append("</td></tr>\n");

			// Restarts row colours so each device's first property uses the normal colour.
			propertyBackColorsIdx = 0;
		}

		public void EndDevice() {
			// Checks the level before decrementing, so it closes the same wrapper that
			// HandleDevice opened at that level.
			if (subDeviceLevel > 0) {
				content.Append("</table></td></tr></table> </td></tr>");
			}
			--subDeviceLevel;
		}

		public void HandleProperty(String key, String title, String value, String guid) {
			// Uses the current colour, then advances the index and wraps it. For example, index 0
			// yields colour 0 and becomes 1, then the next row yields colour 1 and 2 % 2 wraps to
			// 0.
			content.Append("<tr bgcolor=\"" + propertyBackColors[propertyBackColorsIdx++] + "\" style=\"font-size: 0.8em;\">" + 
				"<td width=\"200\">" + title + "</td>" +
				"<td>" + SecurityElement.Escape(value) + "</td></tr>\n");
			propertyBackColorsIdx %= propertyBackColors.Length;
		}

		/// <summary>
		/// Same row layout and colour cycling, but the cell holds the table's own HTML.
		/// </summary>
		public void HandleProperty(String key, String title, Table value, string guid) {
			content.Append("<tr bgcolor=\"" + propertyBackColors[propertyBackColorsIdx++] + "\" style=\"font-size: 0.8em;\">" + 
				"<td width=\"200\">" + title + "</td>" + 
                "<td>" + value.toHTML() + "</td></tr>\n");
			propertyBackColorsIdx %= propertyBackColors.Length;
		}

		/// <summary>
		/// Each property is written as a complete row in HandleProperty, so nothing is left to
		/// close here.
		/// </summary>
		public void EndProperty() {

		}
	}
}
