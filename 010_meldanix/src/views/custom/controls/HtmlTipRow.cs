/*
 * Shows a tip written as XHTML in an embedded WebBrowser beside a small icon. The constructor
 * sends the text through three string passes in a fixed order. The body-styling pass parses the
 * text as XML, so it must see the text first. Relative image paths are made absolute next, and an
 * optional RTL wrapper adds markup outside the document root last. Once the browser finishes
 * rendering, the DocumentCompleted handler resizes it to the body's full scroll rectangle, so the
 * auto-sizing panel can fit the content without scroll bars.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;

using meldanix.models.properties;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls
{
    /// <summary>
    ///   An Html tip.  Same as GenericTipRow, except it allows for html embedded, especially
    ///   useful for mixing text and pictures.  Does not support hyperlinks!
    /// </summary>
    public class HtmlTipRow : DoubleBufferedTableLayoutPanel
    {
        private WebBrowser browser;

        /// <summary>
        ///   After we load we override the size on document complete to make
        ///   sure it shows everything.
        /// </summary>
        public HtmlTipRow(string tipText)
        {
			RowCount = 2;
            ColumnCount = 2;

            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
			this.Dock = DockStyle.Fill;
            this.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            this.browser = new WebBrowser();
            browser.DocumentText = FixRTL( FixRelativeImagePaths( FixStyleFormmating(tipText)));

            // Navigation, drag-drop, the context menu, shortcuts and scroll bars are all switched
            // off, so the browser acts as a static view of the prepared text.
            this.browser.AllowNavigation = false;
            this.browser.AllowWebBrowserDrop = false;
            this.browser.Location = new System.Drawing.Point(0, 0);
            this.browser.IsWebBrowserContextMenuEnabled = false;
            this.browser.ScrollBarsEnabled = false;
            this.browser.WebBrowserShortcutsEnabled = false;
            this.browser.Dock = DockStyle.Fill;
            this.browser.DocumentCompleted += 
                new WebBrowserDocumentCompletedEventHandler(this.browser_DocumentCompleted);

            DynamicPictureBox picture = new DynamicPictureBox();
			picture.Image = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage16("na");
			picture.Dock = DockStyle.Fill;

			// The first row style is an absolute 3 pixels and the icon goes in row 1, while the
			// browser spans rows 0 and 1. The icon therefore sits 3 pixels below the browser's top
			// edge.
			this.RowStyles.Add( new RowStyle( SizeType.Absolute, 3));
			Controls.Add(picture, 0, 1);
			
            Controls.Add(this.browser, 1, 0);
            this.SetRowSpan(this.browser, 2);
        }

		/// <summary>
		/// Sizes the browser to the rendered content.
		/// </summary>
        private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs args)
        {
            // ScrollRectangle gives the body's full content size. With scroll bars disabled and
            // overflow hidden, sizing the browser to it keeps every line visible; for example, 420
            // by 60 pixels of content yields a 420 by 60 browser.
            browser.Width = browser.Document.Body.ScrollRectangle.Width;
            browser.Height = browser.Document.Body.ScrollRectangle.Height;
        }

        private static string FixStyleFormmating(string tiptext)
        {
            string backColor = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_CPANEL_BODY_BACKCOLOR.ColorValue);
            string fontColor = ColorFormatUtility.ColorToHtmlHexCode(AppSetting.COLOR_FORECOLOR_TEXT.ColorValue);
            System.Drawing.Font font = SmartFont.DefaultFont;

            XmlDocument doc = new XmlDocument();
            // A null resolver keeps LoadXml from fetching external DTDs or entities. Text that
            // isn't well-formed XML makes LoadXml throw an XmlException.
            doc.XmlResolver = null;
            doc.LoadXml(tiptext);

            XmlElement docElt = doc.DocumentElement;
            XmlNodeList bodies = docElt.GetElementsByTagName("body");
            // Exactly one body element is required anywhere under the root; zero or two both
            // throw.
            if (bodies.Count != 1)
            {
                throw new ApplicationException("HtmlTipRow::FixStyleFormmating Missing XML Body tag");
            }
            XmlNode body = bodies.Item(0);
            XmlAttribute style = doc.CreateAttribute("style");
            string styleFormat =
                "overflow:hidden;" +
                "padding-top:0px;" +
                "padding-left:3px;" +
                "margin:0px;" +
                "font-weight:100;" +
                "font-family: " + font.FontFamily.Name + ";" +
                "font-size: " + font.SizeInPoints + "pt;" +
                "color:" + fontColor + ";" +
                "background-color:" + backColor + ";";

            style.Value = styleFormat;

            // Appending an attribute named style replaces any style attribute the body already
            // had, so an inline body style in the tip text is overwritten by these settings.
            body.Attributes.Append(style);

            return doc.InnerXml;
		}
		
		private static string ImagePathMatchEvaluator(Match m)
		{
			string dir = Directory.GetCurrentDirectory();
			dir = dir.Replace(@"\", "/");
			return m.Groups[1] + "file:///"+dir+"/"+m.Groups[2];
		}
		
		private static string FixRelativeImagePaths(string html)
		{
            Regex r = new Regex("(src=\")(?!file\\:\\/\\/\\/)(.+?\\.(gif|png|jpg)\")");
			Match m = r.Match(html);
            if (m.Success)
			{
				// At most 30 matches are rewritten; any beyond that keep their relative path.
				html = r.Replace(html, ImagePathMatchEvaluator, 30);
				m = r.Match(html);
            }
            return html;
        }

        private static string FixRTL(string html)
        {
            if (MeldanixLocalization.IsRTLLanguage)
            {
                // The wrapper goes outside whatever markup the text already has, which is why this
                // pass runs after the XML parse in FixStyleFormmating.
                html = "<div style='direction:rtl;'>" + html + "</div>";
            }

            return html;
        }

	}
}
